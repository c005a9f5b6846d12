using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraroRo;
using LinqToDB;
using LinqToDB.Data;
using Xunit;

/// <summary>
/// The data layer on the temporary SQLite file of TestDb, read back through MainForm's own
/// queries. Each test writes rows under its own fresh names, so other tests' rows do not matter.
/// </summary>
public class DataLayerTests
{
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    private static string Fresh()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    [Fact]
    public void FirstOpenCreatesTheFileWithTheSchemaAndTheRegionRows()
    {
        DravelixSqlliteDB db = TestDb.Use();
        Assert.True(File.Exists(TestDb.DbFile));
        List<string> tables = db.Query<string>("SELECT name FROM sqlite_master WHERE type = 'table'").ToList();
        foreach (string table in new[] { "ClientTask", "Groups", "History_Upload_1688", "NickCategory", "TBTrade", "ProductCCConfig", "PropNameCode", "REGION", "ShopNicks", "TBCategory" })
        {
            Assert.Contains(table, tables);
        }
        Assert.Contains(db.REGION_sqlite.Where(x => x.LEVEL == 2).ToList(), x => x.NAME == "杭州市" && x.NAMEPATH == "浙江省,杭州市");
    }

    [Fact]
    public void GroupsAndShopsWrittenAsEntitiesMakeMainFormsTree()
    {
        string name = Fresh();
        DravelixSqlliteDB db = TestDb.Use();
        long second = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = name + "-B", SortOrder = "zz" + name + "2" });
        long first = db.InsertWithInt64Identity(new Groups_sqlite { GroupName = name + "-A", SortOrder = "zz" + name + "1" });
        db.Insert(new ShopNicks_sqlite { NickName = name + "shop", GroupID = second, IsActive = true, IP = "10.0.0.2" });
        using (MainForm form = new MainForm())
        {
            List<TreeNode> groups = Field<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Where(x => x.Text.StartsWith(name)).ToList();
            Assert.Equal(new[] { name + "-A", name + "-B" }, groups.Select(x => x.Text));
            Assert.Equal(first, ((Groups_sqlite)groups[0].Tag).id);
            Assert.Empty(groups[0].Nodes);
            TreeNode shop = Assert.Single(groups[1].Nodes.Cast<TreeNode>());
            Assert.Equal("10.0.0.2-" + name + "shop", shop.Text);
            Assert.Equal(second, ((ShopNicks_sqlite)shop.Tag).GroupID);
        }
    }

    [Fact]
    public void TaskQueryKeepsTheShopsCategoriesKeywordAndBannedWords()
    {
        string nick = "nick" + Fresh();
        DravelixSqlliteDB db = TestDb.Use();
        db.Insert(new NickCategory_sqlite { nickname = nick, tbcategoryid = "50010850", tbcategoryname = "连衣裙", itype = 0 });
        Func<string, string, string, string, long, long> task = (taskName, cid, color, offer, bPP) => db.InsertWithInt64Identity(new ClientTask_sqlite
        {
            taskName = taskName, cid = cid, color_global = color, OfferId = offer, bPP = bPP, Createtime = DateTime.Now
        });
        long found = task("夏装 " + nick, "50010850", null, "111|1@222|2", -11);
        long byColor = task("夏装 " + nick, "1", "50010850", "333|1@444|2", -11);
        task("夏装 " + nick, "1", null, "555|1@666|2", -11);            // not a category of the shop
        task("冬装 " + nick, "50010850", null, "777|1@888|2", -11);     // without the keyword
        task("夏装 " + nick, "50010850", null, "999|1@banned|2", -11);  // holds a banned word
        task("夏装 " + nick, "50010850", null, "121|1@212|2", -12);     // already given up
        using (MainForm form = new MainForm())
        {
            Field<TextBox>(form, "txtNick_ForTaskSearch").Text = nick;
            Field<TextBox>(form, "txtNotContain").Lines = new[] { "banned" };
            form.IniTaskList_CJ("夏装");
            List<string> ids = Field<DataGridView>(form, "dataGridView2").Rows.Cast<DataGridViewRow>().Select(x => x.Cells[0].Value.ToString()).ToList();
            Assert.Equal(new[] { found.ToString(), byColor.ToString() }.OrderBy(x => x), ids.OrderBy(x => x));
        }
    }

    [Fact]
    public void GivingUpAProductDeletesEveryTaskWithItsOfferId()
    {
        string offer = Fresh();
        DravelixSqlliteDB db = TestDb.Use();
        db.Insert(new ClientTask_sqlite { taskName = "t", OfferId = "1|1@" + offer + "|2", bPP = -11, Createtime = DateTime.Now });
        db.Insert(new ClientTask_sqlite { taskName = "t", OfferId = offer + "|3", bPP = -13, Createtime = DateTime.Now });
        long kept = db.InsertWithInt64Identity(new ClientTask_sqlite { taskName = "t", OfferId = "2|1@" + Fresh() + "|2", bPP = -11, Createtime = DateTime.Now });
        using (MainForm form = new MainForm())
        {
            Field<TextBox>(form, "txtid2").Text = " " + offer + " ";
            typeof(MainForm).GetMethod("button1_Click_2", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }
        Assert.Empty(db.ClientTask_sqlite.Where(x => x.OfferId.Contains(offer)).ToList());
        Assert.Single(db.ClientTask_sqlite.Where(x => x.id == kept).ToList());
    }

    [Fact]
    public void ShopKeywordCollectionThatFailsIsNotReportedAsDone()
    {
        TestDb.Use();
        using (MainForm form = new MainForm())
        {
            typeof(MainForm).GetMethod("backgroundWorkerWW_RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new System.ComponentModel.RunWorkerCompletedEventArgs(null, new IOException("磁盘已满"), false) });
            Assert.Equal("产生错误:磁盘已满\r\n", Field<TextBox>(form, "textBoxMessageWW").Text);
            Assert.True(Field<Button>(form, "buttonCJWW").Enabled);
        }
    }
}
