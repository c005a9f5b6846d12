using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using LinqToDB;
using System.Data.Common;
using System.Diagnostics;
using System.Data.SQLite;
using LinqToDB.Mapping;

namespace DraroRo
{
    public partial class MainForm : Form
    {
        private void button50_Click(object sender, EventArgs e)
        {
            if (txtid1.Text != "" && txtid2.Text == "" && txtprice1.Text != "" && txtprice2.Text == "")
            {
                txtid2.Text = txtid1.Text;
                txtprice2.Text = txtprice1.Text;
            }
            if (txtid1.Text != "" && txtid2.Text != "" && txtprice1.Text != "" && txtprice2.Text != "")
            {
                bool bAdd = true;
                foreach (DataGridViewRow item in dataGridViewProduct_JX.Rows)
                {
                    if (item.Cells[1].Value.ToString() == txtid1.Text.Trim() || item.Cells[3].Value.ToString() == txtid2.Text.Trim())
                    {
                        bAdd = false;
                        break;
                    }
                }
                if (bAdd)
                {
                    dataGridViewProduct_JX.Rows.Add(true, txtid1.Text.Trim() ,txtprice1.Text.Trim(), txtid2.Text.Trim(), txtprice2.Text.Trim(),txttitle1.Text);
                    labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
                    if (!Helper.bSqlite_server)
                    {
                        foreach (var item in Helper.db.ClientTask.Where(x => x.OfferId.Contains(txtid1.Text.Trim())))
                        {
                            item.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                        IniTaskList_CJ(txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(txtid1.Text.Trim())).Set(x => x.bPP, -12).Update();
                        IniTaskList_CJ(txtTaskName1.Text.Trim());
                    }
                    ReCheckRow(0);
                }
            }
            else
            {
                txtUrlForUpload_Mes.AppendText("产品1与产品2的ID及价格都不可为空！！\r\n");
            }

        }

        private void button51_Click(object sender, EventArgs e)
        {
            if (txtid1.Text != "")
            {
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + txtid1.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }

        private void button54_Click(object sender, EventArgs e)
        {
            if (txtid2.Text != "")
            {
                Clipboard.SetDataObject("http://item.taobao.com/item.htm?id=" + txtid2.Text);
                this.txtUrlForUpload_Mes.AppendText("已复制网址\r\n");
            }
        }



        private void button52_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://item.taobao.com/item.htm?id=" + txtid1.Text);
        }

        private void button53_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://item.taobao.com/item.htm?id=" + txtid2.Text);
        }

        private void Rad_Upload_Dispatch_JX_CheckedChanged(object sender, EventArgs e)
        {
            if (rad_upload_DispatchCatName.Checked)
            {
                this.btnOut.Visible = false;
                this.btnIn.Visible = false;
                this.dataGridViewProduct_JX.Visible = false;
                this.txtUrlForUpload.Visible = true;
            }
            else
            {
                this.btnOut.Visible = true;
                this.btnIn.Visible = true;
                this.dataGridViewProduct_JX.Visible = true;
                this.txtUrlForUpload.Visible = false;
            }
        }





        public void InsertImage(System.Drawing.Bitmap bmap, string oripath, string imagePath, int xPosition, int yPosition)
        {
            Graphics g = Graphics.FromImage(bmap);
            if (!String.IsNullOrEmpty(imagePath))
            {
                Bitmap image = (Bitmap)System.Drawing.Image.FromFile(imagePath);
                Rectangle rect = new Rectangle(xPosition, yPosition, image.Width, image.Height);
                g.DrawImage(image, rect);
                image.Dispose();
            }
            g.Dispose();
            bmap.Save(oripath);
        }
        private Bitmap BpmForInsertBG(string oripath)
        {

            string path = oripath + ".tempi";
            if (!File.Exists(path))
            {
                File.Copy(oripath, path);
            }
            return (Bitmap)System.Drawing.Image.FromFile(path);
        }

        private void button55_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("注意：在数据库中彻底清除列表中存在的记录？", "特别提示！！！", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes &&
                MessageBox.Show("注意：请再次确定是否彻底清除列表中的记录？", "特别提示！！！", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                List<string> listid = new List<string>();
                foreach (DataGridViewRow item in dataGridView2.Rows)
                {
                    listid.Add(item.Cells[0].Value.ToString());
                }
                if (!Helper.bSqlite_server)
                {
                    var tasklist = (from x in Helper.db.ClientTask where (listid.Contains(x.id.ToString())) select x);
                    Helper.db.ClientTask.DeleteAllOnSubmit(tasklist);
                    Helper.db.SubmitChanges();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
                else
                {
                    var tasklist =Helper.db_sqlite.ClientTask_sqlite.Where(x => (listid.Contains(x.id.ToString()))).Delete();
                    IniTaskList_CJ(txtTaskName1.Text.Trim());
                }
            }
        }

        private void button57_Click(object sender, EventArgs e)
        {
            if (txtProductCountKeyword.Text == "")
            {
                return;
            }
            labProductCountFromKeyword.Text = "正在进行查看...";
            labProductCountFromKeyword.Text = "该词在淘宝的产品数为:" + Helper.getProductCountFromKeyword(txtProductCountKeyword.Text.Trim());
        }

        private void button58_Click(object sender, EventArgs e)
        {
            if (txtProductCountKeyword.Text == "")
            {
                return;
            }
            if (!textBoxContainWW.Lines.Contains(txtProductCountKeyword.Text))
            {
                textBoxContainWW.AppendText(txtProductCountKeyword.Text + "\r\n");
            }
        }

        private void button59_Click(object sender, EventArgs e)
        {
            if (txtProductCountKeyword.Text == "")
            {
                return;
            }
            labProductCountFromKeyword.Text = "正在进行查看...";
            labProductCountFromKeyword.Text = "该词今日发现产品数为:" + Helper.getProductCountFromKeyword(txtProductCountKeyword.Text.Trim(),true);
        }

        private void button60_Click(object sender, EventArgs e)
        {
            var f = new FormCheckNickName();
            f.ShowDialog();
            var str = f.selectNickName;
            f.Dispose();
            if (str!="")
            {
                this.txtNick_ForTaskSearch.Text = str;
                this.txtUrlForUpload_Mes.AppendText("已选择" + str + "下的类目\r\n");
            }
            else
            {
                this.txtNick_ForTaskSearch.Text = "";
                this.txtUrlForUpload_Mes.AppendText("请选择一个分配的店铺\r\n");
            }
        }

        private void btnOut_Click(object sender, EventArgs e)
        {
            var sfd = new SaveFileDialog();
            sfd.Title = "保存文件";
            sfd.Filter = "(*.mxtemp)|*.mxtemp";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (dataGridViewProduct_JX.Rows.Count>0)
                {
                    FileStream fs = new FileStream(sfd.FileName, FileMode.Create);
                    StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.Default);
                    List<string> trecord = new List<string>();
                    foreach (DataGridViewRow item in dataGridViewProduct_JX.Rows)
                    {
                        try
                        {

                            if ((bool)item.Cells[0].Value)
                            {
                                if (item.Cells[6].Value==null)
                                {
                                    trecord.Add(Convert.ToString(item.Cells[1].Value) + "|" + Convert.ToString(item.Cells[2].Value) + "|" + Convert.ToString(item.Cells[3].Value) + "|" + Convert.ToString(item.Cells[4].Value)+"|"+Convert.ToString(item.Cells[5].Value));
                                }
                                else
                                {
                                    trecord.Add(Convert.ToString(item.Cells[1].Value) + "|" + Convert.ToString(item.Cells[2].Value) + "|" + Convert.ToString(item.Cells[3].Value) + "|" + Convert.ToString(item.Cells[4].Value) + "|" + Convert.ToString(item.Cells[5].Value)+"|"+item.Cells[6].Value.ToString());
                                }
                            }
                        }
                        catch { }
                    }
                    writer.Write(Program.Join(trecord, "#"));
                    writer.Flush();
                    writer.Close();
                    fs.Close();
                    this.txtUrlForUpload_Mes.AppendText("导出成功！\r\n");
                }
            }
        }

        private void btnIn_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.Filter = "*.mxtemp|*.mxtemp";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                using (StreamReader sr = new StreamReader(ofd.FileName, Encoding.Default))
                {

                    foreach (var str in sr.ReadToEnd().Split('#').ToList())
                    {
                        List<string> li = str.Split('|').ToList();
                        if (li.Count == 4)
                        {
                            dataGridViewProduct_JX.Rows.Add(true, li[0], li[1], li[2], li[3],"");
                            labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (li.Count == 5)
                        {
                            dataGridViewProduct_JX.Rows.Add(true, li[0], li[1], li[2], li[3],li[4]);
                            labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
                        }
                        else if (li.Count == 6)
                        {
                            dataGridViewProduct_JX.Rows.Add(true, li[0], li[1], li[2], li[3], li[4],li[5]);
                            labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
                        }
                    }

                }
                this.txtUrlForUpload_Mes.AppendText("导入成功！\r\n");
            }
        }

        private void Rad_Upload_Dispatch_JX_CL_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
        }


    }
}
