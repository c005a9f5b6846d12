/*
 * The handlers MainForm's layout wires that its files lacked. On 采集产品: the seed keywords are
 * given a shop (以上关键词分配到店铺) or read from a file (临时导入), the login window opens again
 * (重新登录), and the combo-only conditions show only for 采集两款组合产品. On 类目分配\数据包制作:
 * ReCheckRow and its answers (添加采购, 删除该产品, delete the purchase source's tasks) as in
 * FormData, and 开始, which fills what the worker (MainForm.worker.cs) reads for the chosen mode:
 * 1、生成数据文件 writes the ticked pairs as a pending list (.mxtemp1) beside the package the user
 * names; 2、下载图片 hands the pending lists the user picks to the worker; 3、处理图片 and
 * 2、检查产品 hand it a package to read back for review; any other mode has it build a package from
 * the ticked pairs (给店铺分配类目: from the ids in the address box) in one go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LinqToDB;

namespace DraroRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 开始: see the file header. The button stays off until the completion handler turns it on.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            listTempFiles.Clear();
            listId_For_Upload.Clear();
            dic_item_itemcg.Clear();
            strNickName = txtNick_ForTaskSearch.Text.Trim();
            if (Rad_Upload_Dispatch_PL.Checked || Rad_Upload_Dispatch_JX_CL.Checked || Rad_Upload_Dispatch_JX_Cek.Checked)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = Rad_Upload_Dispatch_PL.Checked ? "(*.mxtemp1)|*.mxtemp1" : "MX|*.mx;*.mxtemp2";
                ofd.Multiselect = Rad_Upload_Dispatch_PL.Checked;
                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (Rad_Upload_Dispatch_PL.Checked)
                {
                    listTempFiles.AddRange(ofd.FileNames);
                }
                else
                {
                    txtPath_TU_JX.Text = ofd.FileName;
                }
            }
            else
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                if (rad_upload_DispatchCatName.Checked)
                {
                    foreach (string line in txtUrlForUpload.Lines)
                    {
                        Match m = Regex.Match(line, @"id=(\d+)");
                        string id = m.Success ? m.Groups[1].Value : line.Trim();
                        if (id != "" && !listId_For_Upload.Contains(id))
                        {
                            listId_For_Upload.Add(id);
                        }
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridViewProduct_JX.Rows)
                    {
                        if (Convert.ToBoolean(row.Cells[0].Value))
                        {
                            rows.Add(row);
                            listId_For_Upload.Add(row.Cells[1].Value.ToString());
                            dic_item_itemcg[row.Cells[1].Value.ToString()] = row.Cells[3].Value.ToString();
                        }
                    }
                }
                if (listId_For_Upload.Count == 0 || strNickName == "")
                {
                    txtUrlForUpload_Mes.AppendText(listId_For_Upload.Count == 0 ? "请勾选列表中的产品！\r\n" : "请选择一个分配的店铺\r\n");
                    return;
                }
                txtPath_TU_JX.Text = "";
                button47_Click(sender, e);
                if (txtPath_TU_JX.Text == "")
                {
                    return;
                }
                if (rad_createFile.Checked)
                {
                    txtUrlForUpload_Mes.AppendText(WriteTempList(rows) + "生成成功！\r\n");
                    return;
                }
            }
            button27.Enabled = false;
            progressBar_Upload.Visible = true;
            backgroundWorker_Url_Upload.RunWorkerAsync();
        }

        /// <summary>
        /// Writes the pairs to the pending list named after txtPath_TU_JX (".mxtemp1") in the layout
        /// the completion handler gives a package (see FormData.WriteTempList); a pair of one product
        /// with itself takes the 同产品价格 factors, and the default schedule starts tomorrow.
        /// </summary>
        private string WriteTempList(List<DataGridViewRow> rows)
        {
            string path = Path.ChangeExtension(txtPath_TU_JX.Text, ".mxtemp1");
            string content = Helper.GetMD5(strNickName) + "##";
            int show_time = Math.Min(3600, (rows.Count < 15 ? 28800 : 36000) / rows.Count);
            DateTime dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString(rows.Count < 15 ? "yyyy-MM-dd 15:00:00" : "yyyy-MM-dd 9:00:00"));
            foreach (DataGridViewRow row in rows)
            {
                if (Convert.ToString(row.Cells[5].Value) == "")
                {
                    txtUrlForUpload_Mes.AppendText(row.Cells[1].Value + "没有标题，未加入！\r\n");
                    continue;
                }
                content += row.Cells[1].Value + "@@" + row.Cells[5].Value + "@@";
                content += row.Cells[3].Value.ToString() == row.Cells[1].Value.ToString() ? numCS2.Value + "@@" + numJS2.Value + "@@" : numCS_URL.Value + "@@" + numSJ_URL.Value + "@@";
                if (radType_Url0.Checked || radType_UrlType1.Checked)
                {
                    content += (radType_Url0.Checked ? "0@@" : "1@@") + datetimeUrl.Value + "@@" + (int)numUrl.Value + "@@";
                }
                else
                {
                    content += "1@@" + dttime + "@@1@@";
                    dttime = dttime.AddSeconds(show_time);
                    if (dttime.Hour == 12 || dttime.Hour == 13 || dttime.Hour == 14)
                    {
                        dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 15:00:00"));
                    }
                    if (dttime.Hour == 18)
                    {
                        dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 19:00:00"));
                    }
                }
                content += row.Cells[3].Value + "_" + row.Cells[4].Value + "-" + row.Cells[2].Value + "@@0";
                content += (Convert.ToString(row.Cells[6].Value) == "" ? "" : "@@" + row.Cells[6].Value) + "##";
            }
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.Unicode))
            {
                sw.Write(content);
            }
            return path;
        }

        /// <summary>
        /// 添加采购: the purchase source alone becomes the pair, added like 产品加入列表.
        /// </summary>
        private void button2_Click_2(object sender, EventArgs e)
        {
            this.button50_Click(sender, e);
        }

        public void ReCheckRow(int iRowIndex = 0)
        {
            try
            {
                if (this.dataGridView2.Rows.Count > 0)
                {
                    //113704235837|175.00元|6000人付款|换零钱多个硬币币往花盆里投币祈愿许愿币钱袋子女钱罐便携少女公仔小摆件@187015883835|165.00元|22330人付款|投币电子许愿币创意许愿罐金盖时钟儿童玩具硬币钱罐女孩公仔摆件礼物@981927181481|165.00元|小于10人付款|ins网红许愿罐创意自动许愿币储蓄罐游戏机萌宠时钟儿童生日礼物@112159985523|150.00元|3000人付款|创意时钟许愿币女孩生日礼物花朵小公主玩具惊喜一分到账钱罐投币储蓄罐
                    List<string> lstPorductInfoTemp = this.dataGridView2.Rows[iRowIndex].Cells[2].Value.ToString().Split('@').ToList();
                    var ccs = lstPorductInfoTemp[0].Split('|')[1];
                    if (lstPorductInfoTemp.Count >= 2 && !string.IsNullOrEmpty(ccs))
                    {
                        decimal dprice = decimal.Parse(lstPorductInfoTemp[0].Split('|')[1]);
                        if (dprice < this.NPrice1.Value || dprice > this.Nprice2.Value)
                        {
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                            ReCheckRow();
                            return;
                        }
                    }
                    else
                    {
                        decimal dprice = decimal.Parse(lstPorductInfoTemp[1].Split('|')[1]);
                        if (dprice < this.NPrice1.Value || dprice > this.Nprice2.Value)
                        {
                            this.dataGridView2.Rows.RemoveAt(iRowIndex);
                            ReCheckRow();
                            return;
                        }
                    }

                    if (lstPorductInfoTemp.Count == 2)//只有两个默认第一个是上家，第二个是采购
                    {
                        string[] porduct1 = lstPorductInfoTemp[0].Split('|');
                        this.txttitle1.Text = porduct1[3].ToString();
                        this.txtid1.Text = porduct1[0];
                        this.txtprice1.Text = porduct1[1];
                        this.txtsale1.Text = porduct1[2];

                        string[] porduct2 = lstPorductInfoTemp[1].Split('|');
                        this.txttitle2.Text = porduct2[3].ToString();
                        this.txtid2.Text = porduct2[0];
                        this.txtprice2.Text = porduct2[1];
                        this.txtsale2.Text = porduct2[2];
                    }
                    else if (lstPorductInfoTemp.Count > 2)//弹出可选
                    {
                        string[] porduct1 = lstPorductInfoTemp[0].Split('|');
                        this.txttitle1.Text = porduct1[3].ToString();
                        this.txtid1.Text = porduct1[0];
                        this.txtprice1.Text = porduct1[1];
                        this.txtsale1.Text = porduct1[2];

                        string[] porduct2 = lstPorductInfoTemp[1].Split('|');
                        this.txttitle2.Text = porduct2[3].ToString();
                        this.txtid2.Text = porduct2[0];
                        this.txtprice2.Text = porduct2[1];
                        this.txtsale2.Text = porduct2[2];


                        List<SearchEntiry> lstCaiGou = new List<SearchEntiry>();
                        for (int i = 2; i < lstPorductInfoTemp.Count; i++)
                        {
                            try
                            {
                                string[] porduct3 = lstPorductInfoTemp[i].Split('|');
                                if (porduct3.Length < 4)
                                {
                                    continue;
                                }
                                SearchEntiry en = new SearchEntiry();
                                en.title = porduct3[3].ToString();
                                en.itemid = porduct3[0];
                                en.price = decimal.Parse(porduct3[1]);
                                en.salecount = int.Parse(porduct3[2]);
                                lstCaiGou.Add(en);
                            }
                            catch { }
                        }

                        if (lstCaiGou.Count > 0 || (this.txtid2.Text != "" && this.txtid1.Text == ""))//没有合适的就跳过去
                        {
                            try
                            {

                                if (this.txtid1.Text != "" && this.txtid2.Text == "")//无上家
                                {

                                    var Newfrm = new FormCheckItem();
                                    Newfrm.Text = "寻找上家，顶部的是标题！！";
                                    Newfrm.setBtnText("没有合适的产品2！");

                                    SearchEntiry en = new SearchEntiry();
                                    en.title = this.txttitle1.Text;
                                    en.price = decimal.Parse(this.txtprice1.Text.Trim());
                                    en.salecount = int.Parse(this.txtsale1.Text.Trim());
                                    en.itemid = this.txtid1.Text.Trim();

                                    Newfrm.setData(en, lstCaiGou);
                                    var resu = Newfrm.ShowDialog();
                                    if (resu == DialogResult.OK)
                                    {
                                        this.txttitle1.Text = Newfrm.resultTitle;
                                        this.txttitle2.Text = Newfrm.resultEntity.title;
                                        this.txtprice2.Text = Newfrm.resultEntity.price.ToString();
                                        this.txtsale2.Text = Newfrm.resultEntity.salecount.ToString();
                                        this.txtid2.Text = Newfrm.resultEntity.itemid.ToString();
                                        this.button50_Click(null, null);
                                    }
                                    else if (resu == DialogResult.No)
                                    {
                                        this.button1_Click_1(null, null);
                                    }
                                }
                                else if (this.txtid2.Text != "" && this.txtid1.Text == "")//无采购
                                {


                                    var Newfrm = new FormCheckItem_split();
                                    Newfrm.Text = "注意：组建合适的标题，" + this.txtid2.Text + "是采购的上家！！";
                                    Newfrm.setBtnText("放弃该产品！");
                                    Newfrm.setManuTitle();

                                    SearchEntiry en = new SearchEntiry();
                                    en.title = this.txttitle2.Text;
                                    en.price = decimal.Parse(this.txtprice2.Text.Trim());
                                    en.salecount = int.Parse(this.txtsale2.Text.Trim());
                                    en.itemid = this.txtid2.Text.Trim();
                                    List<string> lstCaiGou1 = new List<string>();
                                    foreach (var it in lstCaiGou)
                                    {
                                        lstCaiGou1.Add(it.title);
                                    }
                                    Newfrm.setData(en, lstCaiGou1);
                                    var resu = Newfrm.ShowDialog();
                                    if (resu == DialogResult.OK)
                                    {
                                        this.txttitle1.Text = Newfrm.resultTitle;
                                        this.txtprice1.Text = this.txtprice2.Text.Trim();
                                        this.txtsale1.Text = this.txtsale2.Text.Trim();
                                        this.txtid1.Text = this.txtid2.Text.Trim();

                                        this.button2_Click_2(null, null);//添加采购 
                                    }
                                    else if (resu == DialogResult.No)
                                    {
                                        this.button1_Click_2(null, null);
                                    }
                                }
                            }
                            catch (Exception exx)
                            {
                                MessageBox.Show(exx.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.ToString());
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            if (this.dataGridView2.CurrentRow != null)
            {
                string id = this.dataGridView2.CurrentRow.Cells[0].Value.ToString();
                string itemid = "";
                var lstAL = this.dataGridView2.CurrentRow.Cells[2].Value.ToString().Split('@').ToList();
                if (lstAL.Count == 2)
                {
                    var qqc = lstAL[0].Split('|');
                    itemid = qqc[0];
                }

                if (string.IsNullOrEmpty(itemid))//采购
                {
                    if (!Helper.bSqlite_server)
                    {
                        var tis = Helper.db.ClientTask.FirstOrDefault(x => x.id == int.Parse(id));
                        if (tis != null)
                        {
                            tis.bPP = -12;
                            Helper.db.SubmitChanges();

                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                    else
                    {
                        var it = Helper.db_sqlite.ClientTask_sqlite.FirstOrDefault(x => x.id == int.Parse(id));
                        if (it != null)
                        {
                            Helper.db_sqlite.ClientTask_sqlite.Where(x => x.id == int.Parse(id)).Set(x => x.bPP, -12).Update();

                            this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                        }
                    }
                }
                else
                {
                    if (!Helper.bSqlite_server)
                    {
                        //OfferId=产品ID，detailurl=采购ID
                        foreach (var idinfo in Helper.db.ClientTask.Where(x => x.OfferId.Contains(itemid)))
                        {
                            idinfo.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(itemid)).Set(x => x.bPP, -12).Update();

                        this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
                    }
                }
            }
            this.ReCheckRow();
        }


        private void button1_Click_2(object sender, EventArgs e)
        {
            if (!Helper.bSqlite_server)
            {
                var lstData = Helper.db.ClientTask.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim()));
                Helper.db.ClientTask.DeleteAllOnSubmit(lstData);
                Helper.db.SubmitChanges();

                this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
            }
            else
            {
                var lstData = Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(this.txtid2.Text.Trim())).Delete();
                this.IniTaskList_CJ(this.txtTaskName1.Text.Trim());
            }
            this.ReCheckRow();
        }

        private void cek_RGCG_Search_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cek_RGCG_Search.Checked)
            {
                this.txtid2.BackColor = Color.Red;
                this.txtid2.ForeColor = Color.White;
            }
            else
            {
                this.txtid2.BackColor = this.txtid1.BackColor;
                this.txtid2.ForeColor = this.txtid1.ForeColor;
            }
        }

        /// <summary>
        /// 以上关键词分配到店铺: every seed line that names no shop yet gets "##" and the shop picked
        /// in the dialog, the form 开始采集 asks for.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            FormCheckNickName f = new FormCheckNickName();
            f.ShowDialog();
            if (!string.IsNullOrEmpty(f.selectNickName))
            {
                textBoxContainWW.Lines = textBoxContainWW.Lines.Select(x => x.Trim() == "" || x.Contains("##") ? x : x.Trim() + "##" + f.selectNickName).ToArray();
            }
            f.Dispose();
        }

        /// <summary>
        /// 重新登录: opens the login window again, as 开始采集 does for the combo search.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            TB_Login tb_Login = new TB_Login("https://delivery.taobao.com/user/template_list.htm", true);
            tb_Login.ShowDialog();
        }

        /// <summary>
        /// 临时导入: adds the lines of a text file (in the encoding the exports use) to the seed keywords.
        /// </summary>
        private void button56_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "(*txt)|*.txt";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textBoxContainWW.Lines = textBoxContainWW.Lines.Concat(File.ReadAllLines(ofd.FileName, Encoding.Default)).Where(x => x.Trim() != "").ToArray();
            }
        }

        /// <summary>
        /// The product-1 and price-gap conditions only apply when two products are collected.
        /// </summary>
        private void radType1_CheckedChanged(object sender, EventArgs e)
        {
            panelproduct1.Visible = radType1.Checked;
        }

        /// <summary>
        /// Shows the list's count again, e.g. after rows were removed from the grid.
        /// </summary>
        private void labGridCount_Click(object sender, EventArgs e)
        {
            labGridCount.Text = "列表数量:" + dataGridViewProduct_JX.Rows.Count;
        }

        /// <summary>
        /// The main window: closing it also stops a running collection, as 停止采集 does.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorkerWW.IsBusy)
            {
                backgroundWorkerWW.CancelAsync();
            }
        }
    }
}
