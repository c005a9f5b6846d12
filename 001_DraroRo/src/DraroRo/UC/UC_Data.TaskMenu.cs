/*
 * Sets bPP to -12 on matching tasks in the store chosen by Helper.bSqlite_server: the LINQ to SQL
 * context Helper.db or the linq2db context Helper.db_sqlite. After each write, IniTaskList_CJ
 * reloads the list using the trimmed text of txtTaskName1 as its filter.
 */
using LinqToDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraroRo.UC
{
	public partial class UC_Data : UserControl
	{
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (dataGridView2.CurrentRow != null)
            {
                string id = dataGridView2.CurrentRow.Cells[0].Value.ToString();
                string itemid = "";
                // An item id is taken only when the third cell splits into exactly two parts on
                // '@'. For example, "A|B@C" gives "A".
                List<string> list = dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList() as List<string>;
                if (list.Count == 2)
                {
                    string[] array = list[0].Split('|');
                    itemid = array[0];
                }
                // If no item id was found, the row's first cell is parsed as an int, which throws
                // on non-numeric text. The list reloads only if a task with that id exists.
                if (string.IsNullOrEmpty(itemid))
                {
                    if (!Helper.bSqlite_server)
                    {
                        ClientTask clientTask = Helper.db.ClientTask.FirstOrDefault((ClientTask x) => x.id == int.Parse(id));
                        if (clientTask != null)
                        {
                            clientTask.bPP = -12;
                            Helper.db.SubmitChanges();
                            IniTaskList_CJ(txtTaskName1.Text.Trim());
                        }
                    }
                    else if (Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault((ClientTask_sqlite x) => x.id == (long)int.Parse(id)) != null)
                    {
                        // Issues one UPDATE statement without loading the rows, after the
                        // existence check above.
                        Helper.db_sqlite.ClientTask_sqlite.Where((ClientTask_sqlite x) => x.id == (long)int.Parse(id)).Set((ClientTask_sqlite x) => x.bPP, -12L).Update();
                        IniTaskList_CJ(txtTaskName1.Text.Trim());
                    }
                }
                else if (!Helper.bSqlite_server)
                {
                    // Contains matches any OfferId that holds itemid as a substring, so several
                    // tasks may change.
                    foreach (ClientTask item in Helper.db.ClientTask.Where((ClientTask x) => x.OfferId.Contains(itemid)))
                    {
                        item.bPP = -12;
                    }
                    // All changes tracked from the loop are saved together in one SubmitChanges
                    // call.
                    Helper.db.SubmitChanges();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
                else
                {
                    Helper.db_sqlite.ClientTask_sqlite.Where((ClientTask_sqlite x) => x.OfferId.Contains(itemid)).Set((ClientTask_sqlite x) => x.bPP, -12L).Update();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
            }
        }
    }
}
