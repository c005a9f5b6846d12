using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraroRo;
using ImageProcessing;
using LinqToDB;
using Xunit;

/// <summary>
/// The dialogs of 001: what each hands back to its caller. Each dialog is driven through its
/// own controls and handlers (FormDriver), as a user would, without its modal loop.
/// </summary>
public class DialogTests
{
    /// <summary>Clicks the button through its handler, answering the boxes it opens; returns the result.</summary>
    internal static DialogResult Click(Form f, string button, params object[] answers)
    {
        FormDriver.Click(f, button + "_Click", answers);
        return f.DialogResult;
    }

    [Fact]
    public void GroupDialogOpenedByMainFormAndLeftToTheFinalizersDoesNotEndTheProgram()
    {
        using (MainForm main = new MainForm())
        {
            main.Show();
            // 新建分组: save with an empty name (the box "请输入分组名称！"), then 取消. The finalizers run in no
            // fixed order, so a few rounds.
            for (int i = 0; i < 10; i++)
            {
                List<string> captions = FormDriver.Run(() => FormDriver.Call(main, "新建分组ToolStripMenuItem_Click", null, EventArgs.Empty), null,
                    "btnOK", DialogResult.OK, DialogResult.Cancel);
                Assert.Equal(new[] { "店铺分组", "", "店铺分组" }, captions);
                Application.DoEvents();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }

    [Fact]
    public void GroupDialog_InsertsTheGroup_EditUpdatesThatRow_BlankNameRefused()
    {
        var db = TestDb.Use();
        string name = "G" + Guid.NewGuid().ToString("N");
        using (FormGroup_Add f = new FormGroup_Add())
        {
            f.Inint(-1);
            FormDriver.Get<TextBox>(f, "txtSortOrder").Text = "5";
            int count = db.Groups_sqlite.Count();
            Assert.Equal(DialogResult.None, Click(f, "btnOK", DialogResult.OK));
            Assert.Equal(count, db.Groups_sqlite.Count());
            FormDriver.Get<TextBox>(f, "txtGroupName").Text = " " + name + " ";
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
        }
        Groups_sqlite row = db.Groups_sqlite.Single(x => x.GroupName == name);
        Assert.Equal("5", row.SortOrder);
        int before = db.Groups_sqlite.Count();
        using (FormGroup_Add f = new FormGroup_Add())
        {
            f.Inint((int)row.id);
            Assert.Equal(name, FormDriver.Get<TextBox>(f, "txtGroupName").Text);
            FormDriver.Get<TextBox>(f, "txtGroupName").Text = name + "x";
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
        }
        Assert.Equal(before, db.Groups_sqlite.Count());
        Assert.Equal(name + "x", db.Groups_sqlite.Single(x => x.id == row.id).GroupName);
    }

    [Fact]
    public void ShopDialog_InsertsTheShopInTheChosenGroup_EditStartsInItsOwnGroupAndUpdatesThatRow()
    {
        var db = TestDb.Use();
        string nick = "N" + Guid.NewGuid().ToString("N");
        db.Insert(new Groups_sqlite { GroupName = "first", SortOrder = "" });
        long group = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = "last", SortOrder = "zzz" });
        using (FormNick_Add f = new FormNick_Add())
        {
            f.Inint(-1, "");
            ComboBox cmb = FormDriver.Get<ComboBox>(f, "cmbGroup");
            Assert.Equal(0, cmb.SelectedIndex);
            cmb.SelectedItem = cmb.Items.Cast<KeyValuePair<long, string>>().Single(x => x.Key == group);
            FormDriver.Get<TextBox>(f, "txtNickName").Text = nick + " ";
            FormDriver.Get<TextBox>(f, "txtIP").Text = "PC1";
            FormDriver.Get<CheckBox>(f, "cekIsActive").Checked = true;
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
        }
        ShopNicks_sqlite row = db.ShopNicks_sqlite.Single(x => x.NickName == nick);
        Assert.Equal(group, row.GroupID);
        Assert.Equal("PC1", row.IP);
        Assert.True(row.IsActive);
        int before = db.ShopNicks_sqlite.Count();
        using (FormNick_Add f = new FormNick_Add())
        {
            f.Inint((int)row.id, "");
            Assert.Equal(group, ((KeyValuePair<long, string>)FormDriver.Get<ComboBox>(f, "cmbGroup").SelectedItem).Key);
            Assert.Equal("PC1", FormDriver.Get<TextBox>(f, "txtIP").Text);
            FormDriver.Get<TextBox>(f, "txtNickName").Text = nick + "x";
            FormDriver.Get<CheckBox>(f, "cekIsActive").Checked = false;
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
        }
        Assert.Equal(before, db.ShopNicks_sqlite.Count());
        row = db.ShopNicks_sqlite.Single(x => x.id == row.id);
        Assert.Equal(nick + "x", row.NickName);
        Assert.Equal(group, row.GroupID);
        Assert.False(row.IsActive);
    }

    [Fact]
    public void PickShop_HandsBackTheNickNameOfTheChosenLine_NothingWithoutAChoice()
    {
        var db = TestDb.Use();
        string nick = "N" + Guid.NewGuid().ToString("N");
        db.Insert(new ShopNicks_sqlite { NickName = nick, IP = "PC7", GroupID = 1 });
        using (FormCheckNickName f = new FormCheckNickName())
        {
            Assert.Equal(DialogResult.None, Click(f, "btnSelect", DialogResult.OK));
            Assert.Equal("", f.selectNickName);
            ListBox list = FormDriver.Get<ListBox>(f, "listBoxNick");
            list.SelectedIndex = list.Items.IndexOf("PC7-" + nick);
            Assert.Equal(DialogResult.OK, Click(f, "btnSelect"));
            Assert.Equal(nick, f.selectNickName);
        }
    }

    static DataGridViewRow CategoryRow(Form_Category_Dispatch f, string id)
    {
        return FormDriver.Get<DataGridView>(f, "dgvCategory").Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells[1].Value == id);
    }

    [Fact]
    public void CategoryDispatch_PackageMode_HandsBackTickedItemsAndIgnoresTheRest_AddsTickedCategoriesToTheShop()
    {
        var db = TestDb.Use();
        string c = Guid.NewGuid().ToString("N");
        string nick = "N" + c;
        db.Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = c + "Z", tbcategoryname = "旧", itype = 0 });
        Func<string, NewTitleMatch_Taobao> item = id => new NewTitleMatch_Taobao { itemid = id };
        var dic = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>
        {
            { new Name_Value { t1 = c + "A", t2 = "甲" }, new List<NewTitleMatch_Taobao> { item("a1"), item("a2") } },
            { new Name_Value { t1 = c + "B", t2 = "乙" }, new List<NewTitleMatch_Taobao> { item("b1") } },
            { new Name_Value { t1 = c + "C", t2 = "丙" }, new List<NewTitleMatch_Taobao> { item("c1") } },
        };
        using (Form_Category_Dispatch f = new Form_Category_Dispatch())
        {
            f.setWords(dic, nick);
            Assert.Equal(3, f.getRowCount());
            Assert.Equal(new[] { "a1", "a2", "b1", "c1" }, f.IgronItemIdList.OrderBy(x => x));
            CategoryRow(f, c + "A").Cells[0].Value = true;
            CategoryRow(f, c + "C").Cells[0].Value = true;
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
            Assert.Equal(new[] { "a1", "a2", "c1" }, f.CheckItemIdList.Select(x => x.itemid).OrderBy(x => x));
            Assert.Equal(new[] { "b1" }, f.IgronItemIdList);
        }
        var rows = db.NickCategory_sqlite.Where(x => x.nickname == nick).OrderBy(x => x.tbcategoryid).ToList();
        Assert.Equal(new[] { c + "A", c + "C", c + "Z" }, rows.Select(x => x.tbcategoryid));
        Assert.Equal(new[] { "甲", "丙", "旧" }, rows.Select(x => x.tbcategoryname));
        Assert.All(rows, x => Assert.Equal(0, x.itype));
    }

    [Fact]
    public void CategoryDispatch_TreeMode_TicksTheShopsCategories_OkLeavesExactlyTheTickedOnesOfThatType()
    {
        var db = TestDb.Use();
        string c = Guid.NewGuid().ToString("N");
        string nick = "N" + c, other = "O" + c;
        db.Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = c + "A", tbcategoryname = "甲", itype = 1 });
        db.Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = c + "B", tbcategoryname = "乙", itype = 1 });
        db.Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = c + "C", tbcategoryname = "丙", itype = 0 });
        db.Insert(new NickCategory_sqlite { nickname = other, tbcategoryid = c + "D", tbcategoryname = "丁", itype = 1 });
        using (Form_Category_Dispatch f = new Form_Category_Dispatch())
        {
            f.setWords(nick, false, 1);
            Assert.Equal(new[] { true, true, false, false }, new[] { "A", "B", "C", "D" }.Select(x => (bool)CategoryRow(f, c + x).Cells[0].Value));
            CategoryRow(f, c + "A").Cells[0].Value = false;
            CategoryRow(f, c + "D").Cells[0].Value = true;
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
        }
        Func<string, long, string[]> have = (n, t) => db.NickCategory_sqlite.Where(x => x.nickname == n && x.itype == t)
            .Select(x => x.tbcategoryid + x.tbcategoryname).ToList().OrderBy(x => x).ToArray();
        Assert.Equal(new[] { c + "B乙", c + "D丁" }, have(nick, 1));
        Assert.Equal(new[] { c + "C丙" }, have(nick, 0));
        Assert.Equal(new[] { c + "D丁" }, have(other, 1));
    }

    static SearchEntiry Item(string id, string title)
    {
        return new SearchEntiry { itemid = id, title = title, price = 9.5m, salecount = 3 };
    }

    [Fact]
    public void CheckItem_OkHandsBackTheChosenCandidateAndTheEditedTitle_ExtraButtonAnswersNo()
    {
        var list = new List<SearchEntiry> { Item("2", "候选一"), Item("3", "候选二") };
        using (FormCheckItem f = new FormCheckItem())
        {
            f.setData(Item("1", "原标题"), list);
            f.Show();
            DataGridView grid = FormDriver.Get<DataGridView>(f, "dgvItems");
            grid.CurrentCell = grid.Rows[1].Cells[0];
            FormDriver.Get<TextBox>(f, "txtTitle").Text = " 新标题 ";
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
            Assert.Same(list[1], f.resultEntity);
            Assert.Equal("新标题", f.resultTitle);
        }
        using (FormCheckItem f = new FormCheckItem())
        {
            f.setData(Item("1", "原标题"), list);
            f.setBtnText("没有合适的产品2！");
            Assert.Equal(DialogResult.No, Click(f, "btnNo"));
            Assert.Null(f.resultEntity);
        }
    }

    [Fact]
    public void CheckItemSplit_AfterSetManuTitleTheTitleIsEditable_OkHandsItBackTrimmed_EmptyRefused()
    {
        using (FormCheckItem_split f = new FormCheckItem_split())
        {
            f.setData(Item("1", "原标题"), new List<string> { "候选一", "候选二" });
            TextBox title = FormDriver.Get<TextBox>(f, "txtTitle");
            Assert.True(title.ReadOnly);
            f.setManuTitle();
            Assert.False(title.ReadOnly);
            title.Text = "  ";
            Assert.Equal(DialogResult.None, Click(f, "btnOK", DialogResult.OK));
            Assert.Equal("", f.resultTitle);
            ListBox titles = FormDriver.Get<ListBox>(f, "listBoxTitles");
            titles.SelectedIndex = 2;
            FormDriver.Call(f, "listBoxTitles_DoubleClick", titles, EventArgs.Empty);
            title.Text += " 加 ";
            Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
            Assert.Equal("候选二 加", f.resultTitle);
        }
    }

    [Fact]
    public void Login_StoresTheSessionCookiesAndTheirTbToken()
    {
        string cookies = HelperGlobal.global_cookies, token = HelperGlobal.global_token;
        try
        {
            using (TB_Login f = new TB_Login("https://delivery.taobao.com/user/template_list.htm", true))
            {
                FormDriver.Get<TextBox>(f, "txtCookies").Text = " cna=1; _tb_token_=e3a7f; x_tb_token_=no; t=9 ";
                Assert.Equal(DialogResult.OK, Click(f, "btnOK"));
            }
            Assert.Equal("cna=1; _tb_token_=e3a7f; x_tb_token_=no; t=9", HelperGlobal.global_cookies);
            Assert.Equal("e3a7f", HelperGlobal.global_token);
        }
        finally
        {
            HelperGlobal.global_cookies = cookies;
            HelperGlobal.global_token = token;
        }
    }
}

/// <summary>
/// ImageProcessing3, the review of a data package's products, as FormData's package job reads it
/// back: dic_ID_TItle, listEntity (the caller's list), listDelete and listAdd.
/// </summary>
public class ImageProcessing3Tests
{
    static StepTranferEntity Product(string outid)
    {
        return new StepTranferEntity { outid = outid, title = "标题" + outid };
    }

    static void SelectRow(ImageProcessing3 f, int row)
    {
        FormDriver.Call(f, "grid_csv_CellClick", null, new DataGridViewCellEventArgs(1, row));
    }

    [Fact]
    public void SavedTitlesFillTheTitleMap_ACopyKeepsItsSourceOutidAndItsTitleStaysOutOfTheMap()
    {
        var list = new List<StepTranferEntity> { Product("101"), Product("102") };
        using (ImageProcessing3 f = new ImageProcessing3(list, Path.GetTempPath(), false, false, ""))
        {
            SelectRow(f, 0);
            TextBox title = FormDriver.Get<TextBox>(f, "txtBoxTitle");
            Assert.Equal("标题101", title.Text);
            title.Text = " 新101 ";
            FormDriver.Get<TextBox>(f, "txtTitles").Lines = new[] { " 裂一 ", "", "裂二" };
            DialogTests.Click(f, "btnSaveTitle");
            Assert.Equal(new Dictionary<string, string> { { "101", "新101" } }, f.dic_ID_TItle);
            Assert.Equal(new[] { "裂一", "裂二" }, list[0].listTitles_LB);

            title.Text = "副本";
            DialogTests.Click(f, "btnCopy");
            StepTranferEntity copy = Assert.Single(f.listAdd);
            Assert.NotSame(list[0], copy);
            Assert.Equal("101", copy.outid);
            Assert.Equal("101", copy.refId);
            Assert.Equal("副本", copy.title);

            SelectRow(f, 2);
            title.Text = "副本2";
            DialogTests.Click(f, "btnSaveTitle");
            Assert.Equal("副本2", copy.title);
            Assert.Equal("新101", f.dic_ID_TItle["101"]);
            Assert.Equal(2, list.Count);
            Assert.Equal(DialogResult.OK, DialogTests.Click(f, "btnOK"));
        }
    }

    [Fact]
    public void DeletingAPackageProductListsItsOutidAndDropsItFromTheCallersList_DeletingACopyDoesNot()
    {
        var list = new List<StepTranferEntity> { Product("101"), Product("102") };
        using (ImageProcessing3 f = new ImageProcessing3(list, Path.GetTempPath(), false, false, ""))
        {
            SelectRow(f, 0);
            DialogTests.Click(f, "btnCopy");
            SelectRow(f, 2);
            DialogTests.Click(f, "btnDelete");
            Assert.Empty(f.listAdd);
            Assert.Empty(f.listDelete);
            Assert.Equal(2, list.Count);

            SelectRow(f, 0);
            DialogTests.Click(f, "btnDelete");
            Assert.Equal(new[] { "101" }, f.listDelete);
            Assert.Same(list, f.listEntity);
            Assert.Equal(new[] { "102" }, list.Select(x => x.outid));
            Assert.Equal("标题102", FormDriver.Get<TextBox>(f, "txtBoxTitle").Text);
        }
    }

    [Fact]
    public void ShowsThePackagesPicturesOfTheProduct_DeletingOneRemovesItsFile()
    {
        string dir = Path.Combine(TestDb.Dir, "pkg" + Guid.NewGuid().ToString("N"));
        string[] files = { "101/tbi/1.jpg", "101/tbi/2.jpg", "101/pro/1.jpg", "101/des/1.jpg", "101/des/2.mjx", "101/des/note.txt", "102/tbi/1.jpg" };
        foreach (string file in files)
        {
            string path = Path.Combine(dir, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap b = new Bitmap(4, 4)) b.Save(path, ImageFormat.Jpeg);
        }
        var list = new List<StepTranferEntity> { Product("101"), Product("102") };
        using (ImageProcessing3 f = new ImageProcessing3(list, dir, false, false, ""))
        {
            f.Show();
            SelectRow(f, 0);
            ListView pics = FormDriver.Get<ListView>(f, "listView1");
            Assert.Equal(new[] { "主图", "主图", "SKU图", "详情图", "买家秀小图(不上传)" }, pics.Items.Cast<ListViewItem>().Select(x => x.Text));
            pics.Items[1].Selected = true;
            DialogTests.Click(f, "btnDeletePic");
            Assert.False(File.Exists(Path.Combine(dir, "101/tbi/2.jpg")));
            Assert.True(File.Exists(Path.Combine(dir, "101/tbi/1.jpg")));
            Assert.Equal(4, pics.Items.Count);
        }
    }
}
