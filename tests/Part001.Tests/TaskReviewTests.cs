using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraroRo;
using DraroRo.UC;
using LinqToDB;
using Xunit;

/// <summary>
/// Issue 9, the windows' jobs on the shop tree and the collected tasks (ClientTask rows waiting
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
}
