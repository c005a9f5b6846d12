/*
 * Event handlers on a form that manage a grid of queued tasks (dataGridView2), a grid of paired
 * products (dataGridViewProduct_JX), product links and image overlays. Every task write goes
 * either to the database server through LINQ to SQL (Helper.db, then SubmitChanges) or to the
 * local SQLite file through linq2db (Helper.db_sqlite, with Set/Update or Delete), depending on
 * Helper.bSqlite_server. After each write, the task grid is reloaded by IniTaskList_CJ using the
 * trimmed task-name filter text. Restarting a task means setting its bPP to -12. Status text is
 * appended to a message box, one CRLF-terminated line at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using System.Web;
using System.Diagnostics;
using System.Data.Linq;
using LinqToDB;
using Microsoft.Win32;
namespace DraroRo
{
    public partial class FormData : System.Windows.Forms.Form
    {
        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        //dataGridView2右键选中
        private void dataGridView2_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A right click moves the selection to the clicked row. Header cells report index
                // -1 and are skipped.
                if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    this.dataGridView2.CurrentRow.Selected = false;
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left click on a header gives RowIndex -1, so Rows[-1] throws, the empty
                    // catch swallows it, and ReCheckRow is not called.
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                    // Once the grid has finished with this click: ReCheckRow may remove the clicked row.
                    BeginInvoke(new Action<int>(ReCheckRow), e.RowIndex);
                }
            }
            catch { }
        }

        private void button46_Click(object sender, EventArgs e)
        {
            labCount.Text = "";
            IniTaskList_CJ(this.txtTaskName1.Text.Trim());
        }

        //列表-重启任务
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.dataGridView2.CurrentRow != null)
            {
                // Acts on CurrentRow. Column 0 is the task id and column 2 is the offer text.
                string id = dataGridView2.CurrentRow.Cells[0].Value.ToString();
                string itemid = "";

                // An item id is taken only when the offer text splits on '@' into exactly two
                // parts. It is the text before the first '|' of the first part, so "123|x@y" gives
                // "123". Any other shape leaves itemid empty.
                var offerPart = dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList();
                if (offerPart.Count == 2)
                {
                    var offerFirst = offerPart[0].Split('|');
                    itemid = offerFirst[0];
                }

                // With no item id, only the single task whose id matches the row is restarted.
                // Int32.Parse throws if the id is not numeric.
                if (string.IsNullOrEmpty(itemid))
                {
                    if (Helper.bSqlite_server == false)
                    {
                        ClientTask ct = Helper.db.ClientTask.FirstOrDefault(x => x.id == Int32.Parse(id));
                        if (ct != null)
                        {
                            ct.bPP = -12;
                            Helper.db.SubmitChanges();
                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                    else
                    {
                        // SQLite ids are long, so the parsed int is widened. The lookup comes
                        // first so the grid is reloaded only when the row exists.
                        ClientTask_sqlite ct = Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault(x => x.id == (long)Int32.Parse(id));
                        if (ct != null)
                        {
                            Helper.db_sqlite.ClientTask_sqlite.Where(x => x.id == (long)Int32.Parse(id)).Set(x => x.bPP, (long)-12).Update();
                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                    return;
                }
                else
                {
                    // With an item id, every task whose OfferId contains it as a substring is
                    // restarted, so "12" also matches "123".
                    if (Helper.bSqlite_server == false)
                    {
                        // LINQ to SQL loads and tracks each matching row and writes them all on
                        // SubmitChanges. The SQLite branch sends a single UPDATE instead.
                        var query = Helper.db.ClientTask.Where(x => x.OfferId.Contains(itemid));
                        foreach (var ct in query)
                        {
                            ct.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(itemid)).Set(x => x.bPP, (long)-12).Update();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                }

            }
        }

        private void tabPage12_Click(object sender, EventArgs e)
        {
        }

        private void button47_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.Filter = "MX|*.mx";
            SaveFileDialog saveFileDialog = saveFileDialog1;
            saveFileDialog.Filter = "MX|*.mx";
            // Only picks a .mx path and stores it in txtPath_TU_JX. Nothing is written here.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtPath_TU_JX.Text = saveFileDialog.FileName;
            }
        }

        private void textBox8_TextChanged(object sender, EventArgs e)
        {
        }

        private void label89_Click(object sender, EventArgs e)
        {

        }

        //添加产品
        private void button50_Click(object sender, EventArgs e)
        {
            // If only product 1 is filled in, product 2 copies its id and price, so a product can
            // be paired with itself.
            if (this.txtid1.Text != "" && this.txtid2.Text == "" && this.txtprice1.Text != "" && this.txtprice2.Text == "")
            {
                this.txtid2.Text = this.txtid1.Text;
                this.txtprice2.Text = this.txtprice1.Text;
            }
            if (this.txtid1.Text != "" && this.txtid2.Text != "" && this.txtprice1.Text != "" && this.txtprice2.Text != "")
            {
                bool bCanAdd = true;
                // Rejects the pair if id1 already appears in column 1 or id2 in column 3 of any
                // row. The comparison uses the trimmed text, matching the trimmed stored values.
                foreach (DataGridViewRow dgvr in this.dataGridViewProduct_JX.Rows)
                {
                    if (dgvr.Cells[1].Value.ToString() == this.txtid1.Text.Trim() || dgvr.Cells[3].Value.ToString() == this.txtid2.Text.Trim())
                    {
                        bCanAdd = false;
                        break;
                    }
                }
                if (bCanAdd)
                {
                    // Column order is: check flag (true), id1, price1, id2, price2, title. The
                    // title is the only value not trimmed.
                    this.dataGridViewProduct_JX.Rows.Add(new object[]
                    {
                        true,
                        this.txtid1.Text.Trim(),
                        this.txtprice1.Text.Trim(),
                        this.txtid2.Text.Trim(),
                        this.txtprice2.Text.Trim(),
                        this.txttitle1.Text

                    });
                    labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;

                    // Adding a pair also restarts every task whose OfferId contains id1, the same
                    // way the menu restart does.
                    if (Helper.bSqlite_server == false)
                    {
                        var query = Helper.db.ClientTask.Where(x => x.OfferId.Contains(this.txtid1.Text.Trim()));
                        foreach (var ct in query)
                        {
                            ct.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(this.txtid1.Text.Trim())).Set(x => x.bPP, (long)-12).Update();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    // Runs after the reload, so row 0 refers to the refreshed task grid.
                    this.ReCheckRow(0);
                }
            }
            else
            {
                this.txtUrlForUpload_Mes.AppendText("产品1与产品2的ID及价格都不可为空！！\r\n");
            }
        }

        //复制
        private void button51_Click(object sender, EventArgs e)
        {
            if (this.txtid1.Text != "")
            {
                // The link is the fixed item-page address with the id appended.
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + this.txtid1.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }
        private void button54_Click(object sender, EventArgs e)//复制2
        {
            if (this.txtid2.Text != "")
            {
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + this.txtid2.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }

        private void button52_Click(object sender, EventArgs e)
        {
            // Opens the link in the default browser. An empty id still opens the bare address.
            Process.Start("http://item.taobao.com/item.htm?id=" + this.txtid1.Text);
        }

        private void button53_Click(object sender, EventArgs e)
        {
            Process.Start("http://item.taobao.com/item.htm?id=" + this.txtid2.Text);
        }

        private void Rad_Upload_Dispatch_JX_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on any change of the radio button, checked or unchecked, and only ever hides
            // these controls.
            this.btnOut.Visible = false;
            this.btnIn.Visible = false;
            this.dataGridViewProduct_JX.Visible = false;
        }

        /// <summary>
        /// Draws the image at its natural size with its top-left corner at (xPosition, yPosition),
        /// then saves bmap to oripath. An empty imagePath saves bmap unchanged.
        /// </summary>
        public void InsertImage(Bitmap bmap, string oripath, string imagePath, int xPosition, int yPosition)
        {
            using (Graphics g = Graphics.FromImage(bmap))
            {
                if (!string.IsNullOrEmpty(imagePath))
                {
                    using (Bitmap image = (Bitmap)Bitmap.FromFile(imagePath))
                    {
                        Rectangle rect = new Rectangle(xPosition, yPosition, image.Width, image.Height);
                        g.DrawImage(image, rect);
                    }
                }
            }
            bmap.Save(oripath);
        }

        private Bitmap BpmForInsertBG(string oripath)
        {
            // Image.FromFile keeps its file open. Loading from this copy leaves oripath free, so
            // InsertImage can save over it.
            string tempPath = oripath + ".tempi";
            // The copy is made only once. Later calls reuse it, so it keeps the first version of
            // oripath even if that file has since been overwritten.
            if (!File.Exists(tempPath))
            {
                File.Copy(oripath, tempPath);
            }
            return (Bitmap)Bitmap.FromFile(tempPath);
        }

        //清除列表中的数据
        private void button55_Click(object sender, EventArgs e)
        {
            string tips = "注意：在数据库中彻底清除列表中存在的记录？";
            // Two separate Yes answers are needed before anything is deleted.
            DialogResult Result = MessageBox.Show(tips, "特别提示！！！", MessageBoxButtons.YesNo);
            if (Result == DialogResult.Yes)
            {
                tips = "注意：请再次确定是否彻底清除列表中的记录？";
                Result = MessageBox.Show(tips, "特别提示！！！", MessageBoxButtons.YesNo);
                if (Result == DialogResult.Yes)
                {
                    var jsonObj = new
                    {
                        listid = new List<string>()
                    };

                    // Collects the id of every row in the grid, not just the selected rows.
                    foreach (DataGridViewRow dgvr in this.dataGridView2.Rows)
                    {
                        jsonObj.listid.Add(dgvr.Cells[0].Value.ToString());
                    }

                    if (Helper.bSqlite_server == false)
                    {
                        // Ids are compared as text against each record's id turned into a string.
                        var query = Helper.db.ClientTask.Where(x => jsonObj.listid.Contains(x.id.ToString()));
                        Helper.db.ClientTask.DeleteAllOnSubmit(query);
                        Helper.db.SubmitChanges();
                        IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        // linq2db deletes the matching rows in one statement, without loading them
                        // first.
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => jsonObj.listid.Contains(x.id.ToString())).Delete();
                        IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                }
            }

        }

        //弹出保存账户名
        private void button60_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so selectNickName is read only after it closes. An empty value
            // clears the shop filter.
            FormCheckNickName fCNN = new FormCheckNickName();
            fCNN.ShowDialog();
            string userNickName = fCNN.selectNickName;
            fCNN.Dispose();
            if (userNickName != "")
            {
                this.txtNick_ForTaskSearch.Text = userNickName;
                this.txtUrlForUpload_Mes.AppendText("已选择" + userNickName + "下的类目\r\n");
            }
            else
            {
                this.txtNick_ForTaskSearch.Text = "";
                this.txtUrlForUpload_Mes.AppendText("请选择一个分配的店铺\r\n");
            }
        }


    }
}
