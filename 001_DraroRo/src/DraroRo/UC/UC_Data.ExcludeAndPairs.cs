/*
 * Handles the button events of a panel that marks tasks as excluded and keeps a list of product
 * pairs. To exclude a task, its bPP is set to -12. Helper.bSqlite_server decides where that write
 * goes: Helper.db through LINQ to SQL, or Helper.db_sqlite through linq2db. The task grid is then
 * refreshed through IniTaskList_CJ or RemoveRow, followed by ReCheckRow(0). Pairs typed into the
 * ID, price and title boxes go into dataGridViewProduct_JX, which is saved to and loaded from
 * .mxtemp text files that join records with '#' and fields with '|'.
 */
using LinqToDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Linq.Expressions;

namespace DraroRo.UC
{
	public partial class UC_Data : UserControl
	{
        #region button1_Click_1
        /// <summary>
        /// Excludes the task in the selected row of dataGridView2, where cell 0 holds its id and
        /// cell 2 may hold an item ID. For example, "123|x@y" gives itemid "123", so every task
        /// whose OfferId contains "123" is excluded. Without exactly one '@', itemid stays empty
        /// and only the task whose id is in cell 0 is changed.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            if (this.dataGridView2.CurrentRow != null)
            {
                string id = this.dataGridView2.CurrentRow.Cells[0].Value.ToString();
                string itemid = "";
                List<string> list = this.dataGridView2.CurrentRow.Cells[2].Value.ToString().Split(new char[]
				{
					'@'
				}).ToList<string>();
                // Only exactly two '@'-parts count: "a@b@c" splits into three parts and falls back
                // to the id path.
                if (list.Count == 2)
                {
                    string[] array = list[0].Split(new char[]
					{
						'|'
					});
                    itemid = array[0];
                }
                if (string.IsNullOrEmpty(itemid))
                {
                    ClientTask clientTask;
                    // A false flag uses tracked LINQ to SQL entities committed by SubmitChanges. A
                    // true flag uses linq2db's Set/Update, which changes matching rows with one
                    // UPDATE statement and does not load them.
                    if (!Helper.bSqlite_server)
                    {
                        clientTask = Helper.db.ClientTask.FirstOrDefault((ClientTask x) => x.id == int.Parse(id));
                        if (clientTask != null)
                        {
                            // Every exclusion path in this file writes this same -12 value to bPP,
                            // in both stores.
                            clientTask.bPP = new int?(-12);
                            // Edits to the tracked entity reach the database only here. The list
                            // is reloaded afterwards, filtered by txtTaskName1, so the grid shows
                            // the new state.
                            Helper.db.SubmitChanges();
                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                    else if (Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault((ClientTask_sqlite x) => x.id == int.Parse(id)) != null)
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where((ClientTask_sqlite x) => x.id == int.Parse(id)).Set((ClientTask_sqlite x) => x.bPP, new long?(-12L)).Update();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                }
                else if (!Helper.bSqlite_server)
                {
                    // Contains becomes a substring match, so itemid "12" also flags a task whose
                    // OfferId is "5123".
                    foreach (ClientTask clientTask2 in from x in Helper.db.ClientTask
                                                       where x.OfferId.Contains(itemid)
                                                       select x)
                    {
                        clientTask2.bPP = new int?(-12);
                    }
                    Helper.db.SubmitChanges();
                    this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                }
                else
                {
                    Helper.db_sqlite.ClientTask_sqlite.Where((ClientTask_sqlite x) => x.OfferId.Contains(itemid)).Set((ClientTask_sqlite x) => x.bPP, new long?(-12L)).Update();
                    this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                }
            }
            // Runs even when no row is selected.
            this.ReCheckRow(0);
        }
        #endregion

        #region button50_Click
        /// <summary>
        /// Adds a pair from the text boxes to dataGridViewProduct_JX. If only product 1's ID and
        /// price are filled, they are first copied into product 2, so one product can be added
        /// paired with itself.
        /// </summary>
        private void button50_Click(object sender, EventArgs e)
        {
            if (this.txtid1.Text != "" && this.txtid2.Text == "" && this.txtprice1.Text != "" && this.txtprice2.Text == "")
            {
                this.txtid2.Text = this.txtid1.Text;
                this.txtprice2.Text = this.txtprice1.Text;
            }
            // All four boxes must be non-empty once that copy is done. Otherwise a message is
            // appended to txtUrlForUpload_Mes and nothing is added.
            if (this.txtid1.Text != "" && this.txtid2.Text != "" && this.txtprice1.Text != "" && this.txtprice2.Text != "")
            {
                bool flag = true;
                // A row already using txtid1 as product 1 (cell 1), or txtid2 as product 2 (cell
                // 3), blocks the add; in that case the method does nothing and shows no message.
                foreach (DataGridViewRow dataGridViewRow in this.dataGridViewProduct_JX.Rows)
                {
                    if (dataGridViewRow.Cells[1].Value.ToString() == this.txtid1.Text.Trim() || dataGridViewRow.Cells[3].Value.ToString() == this.txtid2.Text.Trim())
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    // Column order: 0 the checkbox (set to checked), 1 ID1, 2 price1, 3 ID2, 4
                    // price2, 5 title. Cell 6 stays empty here.
                    this.dataGridViewProduct_JX.Rows.Add(new object[]
					{
						true,
						this.txtid1.Text.Trim(),
						this.txtprice1.Text.Trim(),
						this.txtid2.Text.Trim(),
						this.txtprice2.Text.Trim(),
						this.txttitle1.Text
					});
                    this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;


                    // Once the pair is listed, every task whose OfferId contains product 1's ID is
                    // excluded. RemoveRow is then called with that ID.
                    if (!Helper.bSqlite_server)
                    {
                        foreach (ClientTask clientTask in from x in Helper.db.ClientTask
                                                          where x.OfferId.Contains(this.txtid1.Text.Trim())
                                                          select x)
                        {
                            clientTask.bPP = new int?(-12);
                        }
                        Helper.db.SubmitChanges();
                        this.RemoveRow(this.txtid1.Text);
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where((ClientTask_sqlite x) => x.OfferId.Contains(this.txtid1.Text.Trim())).Set((ClientTask_sqlite x) => x.bPP, new long?(-12L)).Update();
                        this.RemoveRow(this.txtid1.Text);
                    }
                    // ReCheckRow(0) runs after the store update and RemoveRow in both branches.
                    this.ReCheckRow(0);

                    return;
                }
            }
            else
            {
                this.txtUrlForUpload_Mes.AppendText("产品1与产品2的ID及价格都不可为空！！\r\n");
            }
        }
        #endregion

        #region button51_Click
        /// <summary>
        /// Copies product 1's item-page address to the clipboard, but only when txtid1 is
        /// non-empty.
        /// </summary>
        private void button51_Click(object sender, EventArgs e)
        {
            if (this.txtid1.Text != "")
            {
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + this.txtid1.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }
        #endregion

        #region button52_Click
        private void button52_Click(object sender, EventArgs e)
        {
            // Opens product 1's item-page address with the shell's default handler.
            Process.Start("http://item.taobao.com/item.htm?id=" + this.txtid1.Text);
        }
        #endregion

        #region button54_Click
        /// <summary>
        /// Same as the product 1 copy button, using txtid2.
        /// </summary>
        private void button54_Click(object sender, EventArgs e)
        {
            if (this.txtid2.Text != "")
            {
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + this.txtid2.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }
        #endregion

        #region button53_Click
        /// <summary>
        /// Opens product 2's item-page address with the shell's default handler.
        /// </summary>
        private void button53_Click(object sender, EventArgs e)
        {
            Process.Start("http://item.taobao.com/item.htm?id=" + this.txtid2.Text);
        }
        #endregion

        #region btnOut_Click
        /// <summary>
        /// Writes the checked rows of the pair grid to a .mxtemp file. No file is created if the
        /// dialog is cancelled or the grid has no rows.
        /// </summary>
        private void btnOut_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "保存文件";
            saveFileDialog.Filter = "(*.mxtemp)|*.mxtemp";
            if (saveFileDialog.ShowDialog() == DialogResult.OK && this.dataGridViewProduct_JX.Rows.Count > 0)
            {
                FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
                List<string> list = new List<string>();
                foreach (DataGridViewRow dataGridViewRow in this.dataGridViewProduct_JX.Rows)
                {
                    try
                    {
                        // Only rows whose checkbox is true are written. A row whose cast or
                        // ToString throws is dropped by the empty catch, and the remaining rows
                        // are still written.
                        if ((bool)dataGridViewRow.Cells[0].Value)
                        {
                            // Without cell 6 a record has five fields, e.g.
                            // "111|9.9|222|8.8|title". With cell 6 it gets a sixth field.
                            if (dataGridViewRow.Cells[6].Value == null)
                            {
                                list.Add(string.Concat(new string[]
								{
									Convert.ToString(dataGridViewRow.Cells[1].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[2].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[3].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[4].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[5].Value)
								}));
                            }
                            else
                            {
                                list.Add(string.Concat(new string[]
								{
									Convert.ToString(dataGridViewRow.Cells[1].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[2].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[3].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[4].Value),
									"|",
									Convert.ToString(dataGridViewRow.Cells[5].Value),
									"|",
									dataGridViewRow.Cells[6].Value.ToString()
								}));
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Records are joined with '#', e.g. "111|9.9|222|8.8|t#333|5|444|6|u".
                // Encoding.Default is the system ANSI code page, and btnIn_Click reads the file
                // with the same encoding.
                streamWriter.Write(Program.Join(list, "#"));
                streamWriter.Flush();
                streamWriter.Close();
                fileStream.Close();
                this.txtUrlForUpload_Mes.AppendText("导出成功！\r\n");
            }
        }
        #endregion

        #region btnIn_Click
        /// <summary>
        /// Appends the records of a .mxtemp file to the pair grid, each one checked. Unlike
        /// button50_Click, it does not check for duplicates, and it leaves the task stores
        /// unchanged.
        /// </summary>
        private void btnIn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "*.mxtemp|*.mxtemp";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (StreamReader streamReader = new StreamReader(openFileDialog.FileName, Encoding.Default))
                {
                    // Splitting on '#' and then '|' reverses the export format. Records with a
                    // field count other than 4, 5 or 6, including an empty trailing one, are
                    // skipped.
                    List<string> list = streamReader.ReadToEnd().Split(new char[]
					{
						'#'
					}).ToList<string>();
                    foreach (string text in list)
                    {
                        List<string> list2 = text.Split(new char[]
						{
							'|'
						}).ToList<string>();
                        // A four-field record gets an empty title, so the grid keeps its six
                        // visible columns.
                        if (list2.Count == 4)
                        {
                            this.dataGridViewProduct_JX.Rows.Add(new object[]
							{
								true,
								list2[0],
								list2[1],
								list2[2],
								list2[3],
								""
							});
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (list2.Count == 5)
                        {
                            this.dataGridViewProduct_JX.Rows.Add(new object[]
							{
								true,
								list2[0],
								list2[1],
								list2[2],
								list2[3],
								list2[4]
							});
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (list2.Count == 6)
                        {
                            // A six-field record also fills cell 6, matching the longer form that
                            // btnOut_Click writes.
                            this.dataGridViewProduct_JX.Rows.Add(new object[]
							{
								true,
								list2[0],
								list2[1],
								list2[2],
								list2[3],
								list2[4],
								list2[5]
							});
                            this.labGridCount.Text = "列表数量:" + this.dataGridViewProduct_JX.Rows.Count;
                        }
                    }
                }
                // The success message is appended even when no record was added.
                this.txtUrlForUpload_Mes.AppendText("导入成功！\r\n");
            }
        }
        #endregion
    }
}
