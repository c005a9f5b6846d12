using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DraroRo;
using DraroRo.UC;
using LinqToDB;
using Xunit;

/// <summary>
/// The pair list of the data-package job (类目分配\数据包制作 in MainForm, FormData,
/// UC_Data, FormData2): adding pairs, export and import, what 开始 fills for its mode, and the
/// package steps that run without the shop site (the pending list, reading a package back for
/// review, the group's upload history). Files go to a fresh folder beside TestDb's database.
/// </summary>
public class PairListTests
{
    private static string Fresh()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    /// <summary>A fresh number: package records name products by numeric ids.</summary>
    private static string Digits()
    {
        return (Math.Abs(Guid.NewGuid().GetHashCode()) % 90000000 + 10000000).ToString();
    }

    private static string Folder()
    {
        string dir = Path.Combine(TestDb.Dir, Fresh());
        Directory.CreateDirectory(dir);
        return dir;
    }

    private static List<object[]> Pairs(object window, string grid = "dataGridViewProduct_JX")
    {
        return FormDriver.Get<DataGridView>(window, grid).Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow)
            .Select(x => x.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToList();
    }

    private static string[] Records(string file)
    {
        return File.ReadAllText(file, Encoding.Unicode).Split(new[] { "##" }, StringSplitOptions.None);
    }

    [Theory]
    [InlineData(typeof(MainForm))]
    [InlineData(typeof(FormData))]
    [InlineData(typeof(UC_Data))]
    public void ExportWritesTheTickedPairsAndImportReadsThemBack(Type windowType)
    {
        string file = Path.Combine(Folder(), "pairs.mxtemp");
        using (Control window = (Control)Activator.CreateInstance(windowType))
        {
            DataGridView grid = FormDriver.Get<DataGridView>(window, "dataGridViewProduct_JX");
            grid.Rows.Add(true, "11", "10", "12", "9", "titleA", "k1*k2");
            grid.Rows.Add(false, "31", "30", "32", "29", "titleC", "");
            grid.Rows.Add(true, "21", "20", "22", "19", "titleB");
            grid.Rows.Add(true, "51", "50", "52", "49");
            FormDriver.Click(window, "btnOut_Click", file);
        }
        Assert.Equal("11|10|12|9|titleA|k1*k2#21|20|22|19|titleB#51|50|52|49|", File.ReadAllText(file));

        File.AppendAllText(file, "#41|40|42|39#");
        using (Control window = (Control)Activator.CreateInstance(windowType))
        {
            FormDriver.Click(window, "btnIn_Click", file);
            Assert.Equal(new[]
            {
                new object[] { true, "11", "10", "12", "9", "titleA", "k1*k2" },
                new object[] { true, "21", "20", "22", "19", "titleB", null },
                new object[] { true, "51", "50", "52", "49", "", null },
                new object[] { true, "41", "40", "42", "39", "", null },
            }, Pairs(window));
            Assert.Equal("列表数量:" + FormDriver.Get<DataGridView>(window, "dataGridViewProduct_JX").Rows.Count, FormDriver.Get<Label>(window, "labGridCount").Text);
        }
    }

    [Fact]
    public void MainFormsAddPairListsItOnceAndGivesUpItsTasks()
    {
        string k = Fresh();
        long task = TestDb.Use().InsertWithInt64Identity(new ClientTask_sqlite { taskName = k, OfferId = k + "1|60|1|t@" + k + "2|50|1|u", bPP = -11, Createtime = DateTime.Now });
        using (MainForm form = new MainForm())
        {
            Func<string, TextBox> box = name => FormDriver.Get<TextBox>(form, name);
            box("txtTaskName1").Text = k;
            box("txtid1").Text = k + "1";
            box("txtprice1").Text = "60";
            box("txttitle1").Text = "title";
            FormDriver.Click(form, "button50_Click");
            box("txtid2").Text = k + "9";
            box("txtprice2").Text = "50";
            FormDriver.Click(form, "button50_Click");
            box("txtid1").Text = "";
            FormDriver.Click(form, "button50_Click");

            Assert.Equal(new[] { new object[] { true, k + "1", "60", k + "1", "60", "title", null } }, Pairs(form));
            Assert.EndsWith("产品1与产品2的ID及价格都不可为空！！\r\n", box("txtUrlForUpload_Mes").Text);
        }
        Assert.Equal(-12, TestDb.Use().ClientTask_sqlite.First(x => x.id == task).bPP);
    }

    [Fact]
    public void MainFormsStartWritesTheTickedPairsAsAPendingList()
    {
        string dir = Folder(), nick = "nick" + Fresh();
        using (MainForm form = new MainForm())
        {
            FormDriver.Get<RadioButton>(form, "rad_createFile").Checked = true;
            FormDriver.Get<TextBox>(form, "txtNick_ForTaskSearch").Text = nick;
            DataGridView grid = FormDriver.Get<DataGridView>(form, "dataGridViewProduct_JX");
            grid.Rows.Add(true, "11", "10", "12", "9", "titleA", "k1*k2");
            grid.Rows.Add(false, "31", "30", "32", "29", "titleC", "");
            grid.Rows.Add(true, "41", "40", "42", "39", "", "");
            grid.Rows.Add(true, "21", "20", "21", "20", "titleB");
            FormDriver.Click(form, "button27_Click", Path.Combine(dir, "pk.mx"));

            Assert.Equal(new[] { "11", "41", "21" }, FormDriver.Get<List<string>>(form, "listId_For_Upload"));
            Assert.Equal("12", FormDriver.Get<Dictionary<string, string>>(form, "dic_item_itemcg")["11"]);
            Assert.Contains("41没有标题，未加入！", FormDriver.Get<TextBox>(form, "txtUrlForUpload_Mes").Text);
            Func<string, decimal> num = name => FormDriver.Get<NumericUpDown>(form, name).Value;
            DateTime start = DateTime.Today.AddDays(1).AddHours(15);
            Assert.Equal(new[]
            {
                Helper.GetMD5(nick),
                "11@@titleA@@" + num("numCS_URL") + "@@" + num("numSJ_URL") + "@@1@@" + start + "@@1@@12_9-10@@0@@k1*k2",
                "21@@titleB@@" + num("numCS2") + "@@" + num("numJS2") + "@@1@@" + start.AddHours(1) + "@@1@@21_20-20@@0",
                "",
            }, Records(Path.Combine(dir, "pk.mxtemp1")));
            Assert.True(FormDriver.Get<Button>(form, "button27").Enabled);
        }
    }

    [Fact]
    public void FormDatasStartNeedsAShopThenWritesThePairsWithThePickedTime()
    {
        string dir = Folder(), nick = "nick" + Fresh();
        using (FormData form = new FormData())
        {
            DataGridView grid = FormDriver.Get<DataGridView>(form, "dataGridViewProduct_JX");
            grid.Rows.Add(true, "11", "10", "12", "9", "titleA", "");
            FormDriver.Click(form, "button27_Click");
            Assert.EndsWith("请选择一个分配的店铺\r\n", FormDriver.Get<TextBox>(form, "txtUrlForUpload_Mes").Text);

            FormDriver.Get<TextBox>(form, "txtNick_ForTaskSearch").Text = nick;
            FormDriver.Click(form, "button27_Click", Path.Combine(dir, "pk.mx"));
            Func<string, decimal> num = name => FormDriver.Get<NumericUpDown>(form, name).Value;
            Assert.Equal(new[]
            {
                Helper.GetMD5(nick),
                "11@@titleA@@" + num("numCS_URL") + "@@" + num("numSJ_URL") + "@@2@@" + FormDriver.Get<DateTimePicker>(form, "datetimeUrl").Value + "@@" + (int)num("numUrl") + "@@12_9-10@@0",
                "",
            }, Records(Path.Combine(dir, "pk.mxtemp1")));
        }
    }

    [Theory]
    [InlineData(typeof(MainForm))]
    [InlineData(typeof(FormData))]
    [InlineData(typeof(UC_Data))]
    public void ProcessStepReadsThePackageBackForReviewAndGivesUpItsTasks(Type windowType)
    {
        string dir = Folder(), k = Digits();
        string package = Path.Combine(dir, "pk.mx");
        string content = "head##" + k + "1@@title1@@1@@1@@1@@t@@1@@" + k + "2_9-10@@0##" + k + "3@@title3@@1@@1@@1@@t@@1@@" + k + "4_19-20@@0@@<b>a</b>222333plain##";
        File.WriteAllText(package, content, Encoding.Unicode);
        Directory.CreateDirectory(Path.Combine(dir, "pk", k + "1"));
        File.WriteAllText(Path.Combine(dir, "pk", k + "1", "x.jpg.tempi"), "");
        long task = TestDb.Use().InsertWithInt64Identity(new ClientTask_sqlite { taskName = k, OfferId = k + "1|60|1|t@" + k + "2|50|1|u", bPP = -11, Createtime = DateTime.Now });
        using (Control form = (Control)Activator.CreateInstance(windowType))
        {
            FormDriver.Get<RadioButton>(form, "Rad_Upload_Dispatch_JX_CL").Checked = true;
            Button start = FormDriver.Get<Button>(form, "button27");
            FormDriver.Run(() => FormDriver.Call(form, "button27_Click", null, EventArgs.Empty), () => start.Enabled, package, DialogResult.OK);

            List<StepTranferEntity> listJX = FormDriver.Get<List<StepTranferEntity>>(form, "listJX");
            Assert.Equal(new[] { k + "1|title1|" + k + "2|9", k + "3|title3|" + k + "4|19" }, listJX.Select(x => x.outid + "|" + x.title + "|" + x.outid_cg + "|" + x.priceText));
            Assert.Empty(listJX[1].listTitles_LB);
            Assert.Equal(k + "3@@<b>a</b>222333plain", File.ReadAllText(Path.Combine(dir, "pk.titles"), Encoding.Unicode));
        }
        Assert.Equal(content, File.ReadAllText(package, Encoding.Unicode));
        Assert.False(File.Exists(Path.Combine(dir, "pk", k + "1", "x.jpg.tempi")));
        Assert.Equal(-12, TestDb.Use().ClientTask_sqlite.First(x => x.id == task).bPP);
    }

    [Fact]
    public void FormData2sPackageStartDropsWhatTheShopsGroupUploaded()
    {
        string dir = Folder(), k = Fresh();
        DravelixSqlliteDB db = TestDb.Use();
        long group = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = k, SortOrder = k });
        db.Insert(new ShopNicks_sqlite { NickName = k + "a", GroupID = group, IsActive = true, IP = "1" });
        db.Insert(new ShopNicks_sqlite { NickName = k + "b", GroupID = group, IsActive = true, IP = "2" });
        db.Insert(new History_Upload_1688_sqlite { nickname = k + "b", offerid = k + "1", datetime = DateTime.Now });
        db.Insert(new History_Upload_1688_sqlite { nickname = k + "a", offerid = k + "3", datetime = DateTime.Now });
        using (FormData2 form = new FormData2())
        {
            form.AddDG_Item(k + "1", "60", k + "2", "50", "t1", "1");
            form.AddDG_Item(k + "3", "60", k + "4", "50", "t3", "2");
            Button start = FormDriver.Get<Button>(form, "button27");
            TextBox log = FormDriver.Get<TextBox>(form, "txtUrlForUpload_MesPH");
            FormDriver.Click(form, "button27_Click");
            Assert.EndsWith("请选择一个分配的店铺\r\n", log.Text);

            FormDriver.Get<TextBox>(form, "txtNick_ForTaskSearchPH").Text = k + "a";
            FormDriver.Run(() => FormDriver.Call(form, "button27_Click", null, EventArgs.Empty), () => start.Enabled, Path.Combine(dir, "pk.mxtemp2"));
            Assert.Contains("清除同组店铺产品共2个", log.Text);
            Assert.Contains("数据生成后得到0", log.Text);
            Assert.Empty(FormDriver.Get<List<string>>(form, "listId_For_Upload"));
        }
        Assert.False(File.Exists(Path.Combine(dir, "pk.mxtemp2")));
    }

    [Fact]
    public void FormData2sCheckStepReadsThePackageBackForReviewAndGivesUpItsTasks()
    {
        string dir = Folder(), k = Digits();
        string package = Path.Combine(dir, "pk.mxtemp2");
        string content = "head##" + k + "1@@title1@@1@@1@@1@@t@@1@@" + k + "2_9-10@@0##" + k + "3@@title3@@1@@1@@1@@t@@1@@" + k + "4_19-20@@0@@a222333b##";
        File.WriteAllText(package, content, Encoding.Unicode);
        long task = TestDb.Use().InsertWithInt64Identity(new ClientTask_sqlite { taskName = k, OfferId = k + "3|60|1|t@" + k + "4|50|1|u", bPP = -11, Createtime = DateTime.Now });
        using (FormData2 form = new FormData2())
        {
            FormDriver.Get<RadioButton>(form, "Rad_Upload_Dispatch_JX_CekPH").Checked = true;
            Button start = FormDriver.Get<Button>(form, "button27");
            FormDriver.Run(() => FormDriver.Call(form, "button27_Click", null, EventArgs.Empty), () => start.Enabled, package, DialogResult.OK);
            List<StepTranferEntity> listJX = FormDriver.Get<List<StepTranferEntity>>(form, "listJX");
            Assert.Equal(new[] { k + "1|title1|" + k + "2|9", k + "3|title3|" + k + "4|19" }, listJX.Select(x => x.outid + "|" + x.title + "|" + x.outid_cg + "|" + x.priceText));
            Assert.Equal(new[] { "a", "b" }, listJX[1].listTitles_LB);
        }
        Assert.Equal(content, File.ReadAllText(package, Encoding.Unicode));
        Assert.Equal(-12, TestDb.Use().ClientTask_sqlite.First(x => x.id == task).bPP);
    }
}
