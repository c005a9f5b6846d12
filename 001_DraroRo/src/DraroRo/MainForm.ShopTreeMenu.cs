/*
 * Handles the shop tree's context menu: deleting an empty group or a shop account, adding a shop,
 * and refreshing. Each delete uses LINQ to SQL's DeleteOnSubmit and SubmitChanges when
 * Helper.bSqlite_server is false, or a linq2db Delete query otherwise, then rebuilds the tree with
 * IniTree.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using LinqToDB;


namespace DraroRo
{

	public partial class MainForm : System.Windows.Forms.Form
	{
		#region 店铺相关
		private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView1.SelectedNode == null) { return; }
			var tn = treeView1.SelectedNode;
			if (tn.Level == (int)TreeLevel.Group)
			{
				// Only childless groups are deleted, so no shop node is left without its group.
				if (tn.Nodes.Count > 0)
				{
					MessageBox.Show("该组有子节点，不可删除!");
					return;
				}

				if (!Helper.bSqlite_server)
				{
					var group = tn.Tag as Groups;
					// First loads the row by id from the context; it throws if no row matches.
					var my_group = Helper.db.Groups.First(x => x.id == group.id);
					Helper.db.Groups.DeleteOnSubmit(my_group);
					Helper.db.SubmitChanges();
				}
				else
				{
					var group = tn.Tag as Groups_sqlite;
					Helper.db_sqlite.Groups_sqlite.Where(x => x.id == group.id).Delete();
				}

				IniTree();
			}
			else
			{
				// Any node that is not at group level is treated as a shop account.
				if (!Helper.bSqlite_server)
				{
					var nick = tn.Tag as ShopNicks;
					var my_nick = Helper.db.ShopNicks.First(x => x.id == nick.id);

					Helper.db.ShopNicks.DeleteOnSubmit(my_nick);
					Helper.db.SubmitChanges();
				}
				else
				{
					var nick = tn.Tag as ShopNicks_sqlite;
					Helper.db_sqlite.ShopNicks_sqlite.Where(x => x.id == nick.id).Delete();
				}

				IniTree();
			}
		}

		private void 新添店铺ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormNick_Add frm = new FormNick_Add();
			frm.Inint(-1, "");
			// The tree is reloaded only when the dialog closes with OK.
			if (frm.ShowDialog() == DialogResult.OK)
			{
				IniTree();
			}
			frm.Dispose();
		}
		private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			IniTree();
		}
		#endregion
	}
}
