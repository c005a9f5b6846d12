/*
 * Handles the review grid of collected product matches. Each row's third cell packs several
 * candidates as '@'-separated segments of 'id|price|salecount|title'. ReCheckRow unpacks a row
 * into two sets of text boxes and, when a choice is needed, opens a supplier-choice or
 * title-building dialog. The button handlers mark, delete or bulk-clear tasks, with one branch for
 * Helper.db through LINQ to SQL and one for Helper.db_sqlite through linq2db, chosen by
 * Helper.bSqlite_server. After a row is handled, RemoveRow drops it from the grid and ReCheckRow
 * moves on to the row that takes its place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Data.SQLite;
using System.Data.Linq;
using LinqToDB;

namespace DraroRo.UC
{
    public partial class UC_Data : UserControl
    {
        #region 继续搜索按钮
        /// <summary>
        /// Clears every listed task from the active database, then empties the grid and restarts
        /// backgroundWorker1. Nothing is deleted unless both confirmations are answered Yes.
        /// </summary>
        private void button55_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("注意：在数据库中彻底清除列表中存在的记录？", "特别提示！！！", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (MessageBox.Show("注意：请再次确定是否彻底清除列表中的记录？", "特别提示！！！", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var item = new
                    {
                        listid = new List<string>()
                    };
                    // Column 0 holds the task id; ids are gathered as strings so they can be
                    // matched against x.id.ToString() in one query.
                    foreach (DataGridViewRow dr in this.dataGridView2.Rows)
                    {
                        item.listid.Add(dr.Cells[0].Value.ToString());
                    }
                    if (!Helper.bSqlite_server)
                    {
                        var q = Helper.db.ClientTask.Where(x =>  (item.listid).Contains(x.id.ToString()));
                        // DeleteAllOnSubmit only queues the deletes; nothing reaches the server
                        // until SubmitChanges on the next line.
                        Helper.db.ClientTask.DeleteAllOnSubmit(q);
                        Helper.db.SubmitChanges();
                  
                        // 搜索线程2
                        this.button46.Enabled = false;
                        Helper.bgWW_CheckTitle1 = this.backgroundWorker1;
                        this.labCount.Text = "";
                        // The grid is cleared before the worker starts, so the deleted records no
                        // longer show.
                        this.dataGridView2.Rows.Clear();
                        this.txtUrlForUpload_Mes.AppendText("开始查询\r\n");
                        this.backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        var q = Helper.db_sqlite.ClientTask_sqlite.Where(x => (item.listid).Contains(x.id.ToString()));
                        // linq2db's Delete runs the DELETE at once on the filtered query, so this
                        // branch needs no SubmitChanges.
                        q.Delete();
                        // 搜索线程2
                        this.button46.Enabled = false;
                        Helper.bgWW_CheckTitle1 = this.backgroundWorker1;
                        this.labCount.Text = "";
                        this.dataGridView2.Rows.Clear();
                        this.txtUrlForUpload_Mes.AppendText("开始查询\r\n");
                        this.backgroundWorker1.RunWorkerAsync();
                    }
                }
            }

        }

        public void RemoveRow(string itemid)
        {
            var list = new List<DataGridViewRow>();
            foreach (DataGridViewRow dr in this.dataGridView2.Rows)
            {
                // Matching is by substring on column 2, so one itemid removes every row whose
                // packed candidates mention it anywhere. An empty itemid matches all rows, since
                // every string contains the empty string.
                if (dr.Cells[2].Value.ToString().Contains(itemid))
                {
                    list.Add(dr);
                }
            }

            // Rows are removed in a second pass because removing from Rows while enumerating it
            // would invalidate the enumerator.
            foreach (DataGridViewRow dr in list)
            {
                this.dataGridView2.Rows.Remove(dr);
            }
        }


        /// <summary>
        /// Marks the current row's tasks with bPP = -12, drops them from the grid and shows the row
        /// that follows.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int iRowIndex = 0;
            if (this.dataGridView2.CurrentRow != null)
            {
                string id = "";
                string itemid = "";

                // The index is kept so that ReCheckRow, after the removal, reads the row that slid
                // into this position. For example, with rows 0 to 4 and row 2 handled, the former
                // row 3 is shown next.
                iRowIndex = dataGridView2.CurrentRow.Index;
                id = this.dataGridView2.CurrentRow.Cells[0].Value.ToString();
                itemid = "";

                // Only a row with exactly two '@' segments yields an itemid, taken from the first
                // field of the first segment; '123|9.9|5|A@456|8.0|7|B' gives '123'. Otherwise
                // itemid stays empty and the task is marked by its column-0 id.
                var items = this.dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList();
                if (items.Count == 2)
                {
                    var items2 = items[0].Split('|');
                    itemid = items2[0];
                }

                if (!string.IsNullOrEmpty(itemid))
                {
                    if (!Helper.bSqlite_server)
                    {
                        // Every task whose OfferId contains the itemid is loaded and changed in
                        // memory; SubmitChanges then writes all the changes together.
                        var query_task = Helper.db.ClientTask.Where(x => x.OfferId.Contains(itemid));
                        foreach (ClientTask ct in query_task)
                        {
                            ct.bPP = -12;
                        }
                        Helper.db.SubmitChanges();

                        RemoveRow(itemid);

                    }
                    else
                    {
                        var query_task3 = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(itemid));
                        // On SQLite the same change is a single UPDATE issued directly, without
                        // loading the rows.
                        query_task3.Set(x => x.bPP, -12).Update();

                        RemoveRow(itemid);

                    }
                }
                else
                {
                    if (!Helper.bSqlite_server)
                    {
                        // Here the task is found by its numeric id; if no task has that id,
                        // nothing is changed and no row is removed.
                        var query_task2 = Helper.db.ClientTask.FirstOrDefault(u => u.id == Int32.Parse(id));
                        if (query_task2 != null)
                        {
                            query_task2.bPP = -12;
                            Helper.db.SubmitChanges();
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                        }
                    }
                    else
                    {
                        // The existence check comes first, so the update and the row removal
                        // happen only for a task that is present.
                        if (Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault(x => x.id == Int32.Parse(id)) != null)
                        {
                            var query_task = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.id == Int32.Parse(id));
                            query_task.Set(x => x.bPP, -12).Update();
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                        }
                    }
                }



            }
          
            // This runs even when no row was current, and then with index 0.
            ReCheckRow(iRowIndex);
        }


        /// <summary>
        /// Shows the row at iRowIndex in the two text-box sets. For rows with extra candidates or a
        /// missing id, it also opens a dialog for the user to decide. Any error, such as an index
        /// past the end or a first or second segment with fewer than four fields, ends the method
        /// silently through the outer catch.
        /// </summary>
        public void ReCheckRow(int iRowIndex=0)
        {
            try
            {
                if (this.dataGridView2.Rows.Count > 0)
                {
                    // Segments are split on '@' and fields on '|' in the order id, price,
                    // salecount, title. For example, '123|9.90|56|Red cup' puts 123, 9.90, 56 and
                    // Red cup into txtid1, txtprice1, txtsale1 and txttitle1.
                    var items = this.dataGridView2.Rows[iRowIndex].Cells[2].Value.ToString().Split('@').ToList();
                    var items2 = items[0].Split('|');

                    // With only one segment, neither branch runs and the boxes keep their previous
                    // values.
                    if (items.Count == 2)
                    {
                        this.txttitle1.Text = items2[3].ToString();
                        this.txtid1.Text = items2[0];
                        this.txtprice1.Text = items2[1];
                        this.txtsale1.Text = items2[2];

                        var items3 = items[1].Split('|');
                        this.txttitle2.Text = items3[3].ToString();
                        this.txtid2.Text = items3[0];
                        this.txtprice2.Text = items3[1];
                        this.txtsale2.Text = items3[2];
                    }
                    else if (items.Count > 2)
                    {
                        this.txttitle1.Text = items2[3].ToString();
                        this.txtid1.Text = items2[0];
                        this.txtprice1.Text = items2[1];
                        this.txtsale1.Text = items2[2];

                        var items3 = items[1].Split('|');
                        this.txttitle2.Text = items3[3].ToString();
                        this.txtid2.Text = items3[0];
                        this.txtprice2.Text = items3[1];
                        this.txtsale2.Text = items3[2];

                        List<SearchEntiry> drps = new List<SearchEntiry>();

                        // Segments from the third onward become the candidate list. A segment with
                        // fewer than four fields, or whose price or sale count does not parse, is
                        // skipped.
                        for (int i = 2; i < items.Count; i++)
                        {
                            try
                            {
                                var itemDrp = items[i].Split('|');
                                if (itemDrp.Length < 4)
                                {
                                    continue;
                                }
                                SearchEntiry se = new SearchEntiry();
                                se.title = itemDrp[3].ToString();
                                se.itemid = itemDrp[0];
                                se.price = decimal.Parse(itemDrp[1]);
                                se.salecount = int.Parse(itemDrp[2]);
                                drps.Add(se);
                            }
                            catch
                            {

                            }
                        }

                        // A dialog is considered only when there are candidates or only the second
                        // id is set. The inner branches further require exactly one id to be
                        // empty, which comes from an empty first field in that segment, so a row
                        // with both ids filled opens nothing.
                        if (drps.Count > 0 || (this.txtid2.Text != "" && this.txtid1.Text == ""))
                        {
                            try
                            {
                                if (this.txtid1.Text != "" && this.txtid2.Text == "")
                                {
                                    // First id without second: the user picks a supplier for the
                                    // first item from the candidates.
                                    FormCheckItem f = new FormCheckItem();
                                    f.Text = "寻找上家，顶部的是标题！！";
                                    f.setBtnText("没有合适的产品2！");

                                    var se = new SearchEntiry
                                    {
                                        title = this.txttitle1.Text,
                                        price = decimal.Parse( this.txtprice1.Text.Trim()),
                                        salecount = int.Parse(this.txtsale1.Text.Trim()),
                                        itemid = this.txtid1.Text.Trim()
                                    };
                                    f.setData(se, drps);
                                    // OK copies the chosen candidate into the second box set and
                                    // the edited title into txttitle1, then calls button50_Click.
                                    // DialogResult.No calls button1_Click_1, and any other close
                                    // does nothing.
                                    if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        this.txttitle1.Text = f.resultTitle;
                                        this.txttitle2.Text = f.resultEntity.title;
                                        this.txtprice2.Text = f.resultEntity.price.ToString();
                                        this.txtsale2.Text = f.resultEntity.salecount.ToString();
                                        this.txtid2.Text = f.resultEntity.itemid;
                                        this.button50_Click(null, null);
                                    }
                                    else if (f.DialogResult == System.Windows.Forms.DialogResult.No)
                                    {
                                        this.button1_Click_1(null, null);
                                    }
                                }
                                  else if (this.txtid2.Text != "" && this.txtid1.Text == "")
                                {
                                  
                                    // Second id without first: the second item is the supplier,
                                    // and the user builds a title from the candidate titles, which
                                    // are passed as plain strings.
                                    FormCheckItem_split f = new FormCheckItem_split();
    
                                    f.Text = "注意：组建合适的标题，"+this.txtid2.Text + "是采购的上家！！";
                                    f.setBtnText("放弃该产品！");

                                    f.setManuTitle();
                                   

                                    var se = new SearchEntiry
                                    {
                                        title = this.txttitle2.Text,
                                        price = decimal.Parse(this.txtprice2.Text.Trim()),
                                        salecount =int.Parse( this.txtsale2.Text.Trim()),
                                        itemid = this.txtid2.Text.Trim()
                                    };

                                    List<string> ls = new List<string>();
                                    foreach (var tmp in drps)
                                    {
                                        ls.Add(tmp.title);
                                    }

                                    f.setData(se, ls);
                                    // OK makes the supplier's id, price and sale count the first
                                    // item as well, with the built title, then calls
                                    // button2_Click_2. No calls button1_Click_2, which deletes the
                                    // supplier's tasks.
                                    if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        this.txttitle1.Text = f.resultTitle;
                                        this.txtprice1.Text = this.txtprice2.Text.Trim();
                                        this.txtsale1.Text = this.txtsale2.Text.Trim();
                                        this.txtid1.Text = this.txtid2.Text.Trim();
                                        this.button2_Click_2(null, null);
                                    }
                                    else if (f.DialogResult == System.Windows.Forms.DialogResult.No)
                                    {
                                        this.button1_Click_2(null, null);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // Errors in this part, such as a price box that does not parse,
                                // are shown to the user instead of being swallowed.
                                MessageBox.Show(ex.ToString());
                            }
                        }
                    }


                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Deletes every task whose OfferId contains the trimmed txtid2, calls IniTaskList_CJ with
        /// the trimmed task name, and then shows row 0 through ReCheckRow.
        /// </summary>
        private void button1_Click_2(object sender, EventArgs e)
        {
            {
                if (!Helper.bSqlite_server)
                {
                    // 从db.ClientTask中删除
                    var query_task = Helper.db.ClientTask.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim()));
                    // The match is by substring, so any OfferId containing the supplier id is
                    // queued for deletion, not only an exact match; SubmitChanges performs it.
                    Helper.db.ClientTask.DeleteAllOnSubmit(query_task);
                    Helper.db.SubmitChanges();

                    this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                }
                else
                {
                    // 从db.ClientTask中删除
                    var query_task = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim()));
                    // On SQLite the DELETE runs immediately on the filtered query.
                    query_task.Delete();

                    this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                }

            }

            // 继续搜索
            ReCheckRow();
        }
        #endregion
    }
}
