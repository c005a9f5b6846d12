using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraroRo;
using DraroRo.UC;
using LinqToDB;
using Xunit;

/// <summary>
/// The windows' jobs on the shop tree and the collected tasks (ClientTask rows waiting
/// with bPP -11): MainForm's tree menu, and the review of the task list in MainForm, FormData,
/// UC_Data and FormData2 (query, give up a product, purge), on the temporary SQLite file. Each
/// test names its tasks with a fresh keyword and queries by it, so other tests' rows do not count.
/// </summary>
public class TaskReviewTests
{
    private static string Fresh()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    /// <summary>A waiting task, newer than those added before it.</summary>
    private static long Task(string taskName, string offerId, long bPP = -11, string cid = null)
    {
        System.Threading.Thread.Sleep(5);
        return TestDb.Use().InsertWithInt64Identity(new ClientTask_sqlite { taskName = taskName, OfferId = offerId, bPP = bPP, cid = cid, Createtime = DateTime.Now });
    }

    private static long? State(long id)
    {
        ClientTask_sqlite task = TestDb.Use().ClientTask_sqlite.FirstOrDefault(x => x.id == id);
        return task == null ? (long?)null : task.bPP;
    }

    private static List<string> Rows(object window, string grid, int cell = 0)
    {
        return FormDriver.Get<DataGridView>(window, grid).Rows.Cast<DataGridViewRow>().Select(x => Convert.ToString(x.Cells[cell].Value)).ToList();
    }

    private static void SelectRow(object window, string id)
    {
        DataGridView grid = FormDriver.Get<DataGridView>(window, "dataGridView2");
        grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(x => x.Cells[0].Value.ToString() == id).Cells[0];
    }

    /// <summary>
    /// A left click on the grid's second row, raised through the grid's own mouse handlers (as a click on
    /// the screen), on a shown window; then the messages it posted are handled.
    /// </summary>
    private static void ClickSecondRow(object window)
    {
        DataGridView grid = FormDriver.Get<DataGridView>(window, "dataGridView2");
        System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(1, 1, false);
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0);
        FormDriver.Call(grid, "OnMouseDown", click);
        FormDriver.Call(grid, "OnMouseUp", click);
        Application.DoEvents();
    }

    [Fact]
    public void ClickingARowThatReCheckRowDropsLeavesTheReviewWindowWithTheRowsKept()
    {
        string k = Fresh();
        long dear = Task(k + " a", k + "3|150|5|x@" + k + "4|149|3|y");
        long kept = Task(k + " b", k + "1|60|5|x@" + k + "2|59|3|y");
        using (MainForm main = new MainForm())
        using (FormData form = new FormData())
        {
            foreach (Form window in new Form[] { main, form })
            {
                window.Show();
                FormDriver.Get<TextBox>(window, "txtTaskName1").Text = k;
                NumericUpDown highest = FormDriver.Get<NumericUpDown>(window, "Nprice2");
                decimal price = highest.Value;
                highest.Value = 200;
                FormDriver.Click(window, "button46_Click");
                Assert.Equal(new[] { kept, dear }.Select(x => x.ToString()), Rows(window, "dataGridView2"));
                highest.Value = price;
                ClickSecondRow(window);
                Assert.True(window.Visible);
                Assert.Equal(new[] { kept.ToString() }, Rows(window, "dataGridView2"));
                Assert.Equal(k + "1", FormDriver.Get<TextBox>(window, "txtid1").Text);
            }
        }
    }

    [Fact]
    public void MainFormsTreeMenuDeletesAnEmptyGroupAndAShopButNotAGroupWithShops()
    {
        string name = Fresh();
        DravelixSqlliteDB db = TestDb.Use();
        long empty = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = name + "-A", SortOrder = "zz" + name + "1" });
        long full = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = name + "-B", SortOrder = "zz" + name + "2" });
        long shop = db.InsertWithInt64Identity(new ShopNicks_sqlite { NickName = name, GroupID = full, IsActive = true, IP = "127.0.0.1" });
        using (MainForm form = new MainForm())
        {
            TreeView tree = FormDriver.Get<TreeView>(form, "treeView1");
            Func<string, TreeNode> node = text => tree.Nodes.Cast<TreeNode>().SelectMany(x => x.Nodes.Cast<TreeNode>().Concat(new[] { x })).First(x => x.Text == text);

            tree.SelectedNode = node(name + "-B");
            Assert.Single(FormDriver.Run(() => FormDriver.Call(form, "删除ToolStripMenuItem_Click", null, EventArgs.Empty), null, DialogResult.OK));
            Assert.Equal(1, db.Groups_sqlite.Count(x => x.id == full));

            tree.SelectedNode = node("127.0.0.1-" + name);
            FormDriver.Click(form, "删除ToolStripMenuItem_Click");
            tree.SelectedNode = node(name + "-A");
            FormDriver.Click(form, "删除ToolStripMenuItem_Click");

            Assert.Equal(0, db.ShopNicks_sqlite.Count(x => x.id == shop));
            Assert.Equal(0, db.Groups_sqlite.Count(x => x.id == empty));
            Assert.Equal(new[] { name + "-B" }, tree.Nodes.Cast<TreeNode>().Where(x => x.Text.StartsWith(name)).Select(x => x.Text));
            Assert.Empty(node(name + "-B").Nodes);
        }
    }

    [Fact]
    public void MainFormsDeleteMenuGivesUpTheRowsProductOrElseTheRowAlone()
    {
        string k = Fresh();
        long pair = Task(k + " a", k + "1|60|5|x@" + k + "2|59|3|y");
        long sameProduct = Task("other " + Fresh(), "9|60|1|z@" + k + "1|60|2|w");
        long three = Task(k + " b", k + "3|60|5|x@" + k + "4|59|3|y@" + k + "5|58|1|z");
        long rest = Task(k + " c", k + "6|60|5|x@" + k + "7|59|3|y");
        using (MainForm form = new MainForm())
        {
            FormDriver.Get<TextBox>(form, "txtTaskName1").Text = k;
            FormDriver.Click(form, "button46_Click");
            Assert.Equal(new[] { rest, three, pair }.Select(x => x.ToString()), Rows(form, "dataGridView2"));
            SelectRow(form, pair.ToString());
            FormDriver.Click(form, "toolStripMenuItem1_Click");
            SelectRow(form, three.ToString());
            FormDriver.Click(form, "toolStripMenuItem1_Click");
            Assert.Equal(new[] { rest.ToString() }, Rows(form, "dataGridView2"));
        }
        Assert.Equal(new long?[] { -12, -12, -12, -11 }, new[] { pair, sameProduct, three, rest }.Select(State));
    }

    [Fact]
    public void MainFormsPurgeAsksTwiceThenDeletesExactlyTheListedTasks()
    {
        string k = Fresh();
        long a = Task(k + " a", "1|60|1|a@2|60|1|b");
        long b = Task(k + " b", "3|60|1|a@4|60|1|b");
        long givenUp = Task(k + " c", "5|60|1|a@6|60|1|b", -12);
        long unlisted = Task("other " + Fresh(), "7|60|1|a@8|60|1|b");
        using (MainForm form = new MainForm())
        {
            FormDriver.Get<TextBox>(form, "txtTaskName1").Text = k;
            FormDriver.Click(form, "button46_Click");
            FormDriver.Click(form, "button55_Click", DialogResult.Yes, DialogResult.No);
            Assert.Equal(new long?[] { -11, -11 }, new[] { a, b }.Select(State));
            FormDriver.Click(form, "button55_Click", DialogResult.Yes, DialogResult.Yes);
            Assert.Empty(Rows(form, "dataGridView2"));
        }
        Assert.Equal(new long?[] { null, null, -12, -11 }, new[] { a, b, givenUp, unlisted }.Select(State));
    }

    [Fact]
    public void FormDatasReviewSkipsPairsOutOfThePriceRangeAndGivingUpOneShowsTheNext()
    {
        string k = Fresh();
        long far = Task(k + " far", k + "1|100|1|title1@" + k + "2|90|1|title2");
        long mid = Task(k + " mid", k + "3|60|2|title3@" + k + "4|45|3|title4");
        long dear = Task(k + " dear", k + "5|130|1|title5@" + k + "6|120|1|title6");
        using (FormData form = new FormData())
        {
            FormDriver.Get<TextBox>(form, "txtTaskName1").Text = k;
            FormDriver.Click(form, "button46_Click");
            Assert.Equal(3, Rows(form, "dataGridView2").Count);
            FormDriver.Get<NumericUpDown>(form, "Nprice2").Value = 120;
            form.ReCheckRow(0);
            Assert.Equal(new[] { mid.ToString(), far.ToString() }, Rows(form, "dataGridView2"));
            Assert.Equal(new[] { k + "3", "60", "2", "title3", k + "4", "45", "3", "title4" },
                new[] { "txtid1", "txtprice1", "txtsale1", "txttitle1", "txtid2", "txtprice2", "txtsale2", "txttitle2" }.Select(x => FormDriver.Get<TextBox>(form, x).Text));

            SelectRow(form, mid.ToString());
            FormDriver.Click(form, "button1_Click_1");
            Assert.Equal(new[] { far.ToString() }, Rows(form, "dataGridView2"));
            Assert.Equal(k + "1", FormDriver.Get<TextBox>(form, "txtid1").Text);
        }
        Assert.Equal(new long?[] { -11, -12, -11 }, new[] { far, mid, dear }.Select(State));
    }

    [Fact]
    public void UcDatasQueryRunsOnItsWorkerAndItsGiveUpAndPurgeWorkOnTheList()
    {
        string k = Fresh();
        long cheap = Task(k + " a", k + "1|60|1|ta@" + k + "2|40|1|tb");
        long dear = Task(k + " b", k + "3|500|1|tc@" + k + "4|60|1|td");
        long sameFirst = Task(k + " c", k + "5|500|1|te@" + k + "5|60|1|tf");
        using (UC_Data uc = new UC_Data())
        {
            Button query = FormDriver.Get<Button>(uc, "button46");
            Func<bool> done = () => query.Enabled && !FormDriver.Get<System.ComponentModel.BackgroundWorker>(uc, "backgroundWorker1").IsBusy;
            FormDriver.Get<TextBox>(uc, "txtTaskName1").Text = k;
            FormDriver.Run(() => FormDriver.Call(uc, "button46_Click", null, EventArgs.Empty), done);
            Assert.Equal(new[] { sameFirst.ToString(), cheap.ToString() }, Rows(uc, "dataGridView2"));
            Assert.Equal("共2条！", FormDriver.Get<Label>(uc, "labCount").Text);

            SelectRow(uc, sameFirst.ToString());
            FormDriver.Click(uc, "button1_Click");
            Assert.Equal(new[] { cheap.ToString() }, Rows(uc, "dataGridView2"));
            Assert.Equal(k + "1", FormDriver.Get<TextBox>(uc, "txtid1").Text);

            FormDriver.Run(() => FormDriver.Call(uc, "button55_Click", null, EventArgs.Empty), done, DialogResult.Yes, DialogResult.Yes);
            Assert.Empty(Rows(uc, "dataGridView2"));
        }
        Assert.Equal(new long?[] { null, -11, -12 }, new[] { cheap, dear, sameFirst }.Select(State));
    }

    [Fact]
    public void FormData2sQueryListsTheShopsWaitingPairsInItsCategoriesAndPriceRange()
    {
        string k = Fresh(), nick = "nick" + Fresh();
        TestDb.Use().Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = "C" + k, tbcategoryname = "c", itype = 0 });
        string name = k + " " + nick;
        long waiting = Task(name, k + "1|100|1|title1@" + k + "2|80|1|t", -11, "C" + k);
        long rgcg = Task(name, k + "3|150|1|title3@" + k + "4|80|1|t", -13, "C" + k);
        long otherCategory = Task(name, k + "5|100|1|title5@" + k + "6|80|1|t", -11, "X" + k);
        Task(name, k + "7|500|1|t@" + k + "8|80|1|t", -11, "C" + k);
        Task(name, k + "9|100|1|t", -11, "C" + k);
        Task(name, k + "10|100|1|t@" + k + "11|80|1|t", -12, "C" + k);
        Task(k + " nick" + Fresh(), k + "12|100|1|t@" + k + "13|80|1|t", -11, "C" + k);
        using (FormData2 form = new FormData2())
        {
            FormDriver.Get<TextBox>(form, "txtNick_ForTaskSearchPH").Text = nick;
            FormDriver.Get<TextBox>(form, "txtKeywordPH").Text = k;
            FormDriver.Click(form, "button1_Click");
            DataGridView grid = FormDriver.Get<DataGridView>(form, "dataGridViewProduct_JXPH");
            Assert.Equal(new object[] { true, k + "3", "150", k + "4", "80", "title3", rgcg.ToString() }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(x => x.Value));
            Assert.Equal(new[] { rgcg.ToString(), waiting.ToString() }, Rows(form, "dataGridViewProduct_JXPH", 6));

            FormDriver.Get<CheckBox>(form, "cek_NOClassPH").Checked = true;
            FormDriver.Click(form, "button1_Click");
            Assert.Equal(new[] { otherCategory.ToString(), rgcg.ToString(), waiting.ToString() }, Rows(form, "dataGridViewProduct_JXPH", 6));
        }
    }
}
