/*
 * The handlers UC_Data's layout wires that its files lacked. 查询 runs IniTaskList_CJ on
 * backgroundWorker1, which reports each task as a singleItem row. 开始 fills what the package
 * worker (backgroundWorker_Url_UploadXJ) reads for the chosen mode: 1、生成数据包 writes the ticked
 * pairs as a pending list (.mxtemp1) beside the package the user names and has the worker fetch
 * their pictures into the .mx package; 2、处理图片 hands a package to the worker to read back, and
 * the completion handler opens the review and rewrites the package, as in FormData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ImageProcessing;
using LinqToDB;

namespace DraroRo.UC
{
    public partial class UC_Data : UserControl
    {
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            IniTaskList_CJ(txtTaskName1.Text.Trim());
        }

        /// <summary>
        /// Percent 1 carries a found task (id, name, OfferId) for the task grid; any other report
        /// is a message for the log.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            singleItem item = e.UserState as singleItem;
            if (e.ProgressPercentage == 1 && item != null)
            {
                dataGridView2.Rows.Add(item.id, item.title, item.idlist);
            }
            else if (e.UserState != null)
            {
                txtUrlForUpload_Mes.AppendText(e.UserState.ToString() + "\r\n");
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            labCount.Text = "共" + dataGridView2.Rows.Count + "条！";
            txtUrlForUpload_Mes.AppendText("查询完毕！\r\n");
            button46.Enabled = true;
        }

        /// <summary>
        /// 开始: see the file header. The button stays off until the completion handler turns it on.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            listTempFiles.Clear();
            listId_For_Upload.Clear();
            dic_item_itemcg.Clear();
            strNickName = txtNick_ForTaskSearch.Text.Trim();
            if (Rad_Upload_Dispatch_PL.Checked || Rad_Upload_Dispatch_JX_CL.Checked)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = Rad_Upload_Dispatch_PL.Checked ? "(*.mxtemp1)|*.mxtemp1" : "MX|*.mx";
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
                foreach (DataGridViewRow row in dataGridViewProduct_JX.Rows)
                {
                    if (Convert.ToBoolean(row.Cells[0].Value))
                    {
                        rows.Add(row);
                        listId_For_Upload.Add(row.Cells[1].Value.ToString());
                        dic_item_itemcg[row.Cells[1].Value.ToString()] = row.Cells[3].Value.ToString();
                    }
                }
                if (rows.Count == 0 || strNickName == "")
                {
                    txtUrlForUpload_Mes.AppendText(rows.Count == 0 ? "请勾选列表中的产品！\r\n" : "请选择一个分配的店铺\r\n");
                    return;
                }
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "MX|*.mx";
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                txtPath_TU_JX.Text = sfd.FileName;
                if (rad_createFile.Checked)
                {
                    listTempFiles.Add(WriteTempList(rows));
                }
            }
            button27.Enabled = false;
            progressBar_Upload.Visible = true;
            backgroundWorker_Url_UploadXJ.RunWorkerAsync();
        }

        /// <summary>
        /// Writes the pairs to the pending list named after txtPath_TU_JX (".mxtemp1") in the package
        /// layout, as FormData does (see FormData.WriteTempList).
        /// </summary>
        private string WriteTempList(List<DataGridViewRow> rows)
        {
            string path = Path.ChangeExtension(txtPath_TU_JX.Text, ".mxtemp1");
            string content = Helper.GetMD5(strNickName) + "##";
            int timeSpan = Math.Min(3600, (rows.Count < 15 ? 28800 : 36000) / rows.Count);
            DateTime Start_dt = Convert.ToDateTime(DateTime.Now.ToString(rows.Count < 15 ? "yyyy-MM-dd 15:00:00" : "yyyy-MM-dd 9:00:00"));
            int intXHD = 0;
            foreach (DataGridViewRow row in rows)
            {
                if (Convert.ToString(row.Cells[5].Value) == "")
                {
                    txtUrlForUpload_Mes.AppendText(row.Cells[1].Value + "没有标题，未加入！\r\n");
                    continue;
                }
                content += row.Cells[1].Value + "@@" + row.Cells[5].Value + "@@" + numCS_URL.Value + "@@" + numSJ_URL.Value + "@@";
                if (radType_Url0.Checked || radCKValue2.Checked)
                {
                    content += (radType_Url0.Checked ? "0@@" : "2@@") + datetimeUrl.Value + "@@" + (int)numUrl.Value + "@@";
                }
                else if (radType_UrlType1.Checked)
                {
                    content += "1@@" + datetimeUrl.Value + "@@" + (int)numUrl.Value * (intXHD++) + "@@";
                }
                else
                {
                    content += "1@@" + Start_dt + "@@1@@";
                    Start_dt = Start_dt.AddSeconds(timeSpan);
                    if (Start_dt.Hour == 12 || Start_dt.Hour == 13 || Start_dt.Hour == 14)
                    {
                        Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                    }
                    if (Start_dt.Hour == 18)
                    {
                        Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 19:00:00"));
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

        private void dataGridView2_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    this.dataGridView2.CurrentRow.Selected = false;
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    this.dataGridView2.Rows[e.RowIndex].Selected = true;
                    // Once the grid has finished with this click: ReCheckRow may remove the clicked row.
                    BeginInvoke(new Action<int>(ReCheckRow), e.RowIndex);
                }
            }
            catch { }
        }

        private void backgroundWorker_Url_UploadXJ_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar_Upload.Value = e.ProgressPercentage > 100 ? 100 : e.ProgressPercentage;//等于100时表示100%进度任务已完成
            if (e.UserState != null)
            {
                if (e.UserState.ToString().IndexOf("igron:") != -1)
                {
                    txtIgronUrl.Text = e.UserState.ToString().Replace("igron:\r\n", "");//得到有问题的商品ID
                }
                else
                {
                    if (txtUrlForUpload_Mes.Text.Length > 10000)
                    {
                        txtUrlForUpload_Mes.Text = "";
                    }
                    txtUrlForUpload_Mes.AppendText(e.UserState.ToString() + "\r\n");
                }
            }
        }

        private void backgroundWorker_Url_UploadXJ_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Rad_Upload_Dispatch_JX.Checked || Rad_Upload_Dispatch_JX_CL.Checked)
            {
                if (listJX.Count == 0)
                {
                    txtUrlForUpload_Mes.AppendText("没有得到数据列表！\r\n");
                    progressBar_Upload.Visible = false;
                    return;
                }
                List<string> lis = new List<string>();
                //需要识别新关键词的原始标题
                foreach (StepTranferEntity sub in listJX)
                {
                    if (sub.listTitles_LB_Raw != null && sub.listTitles_LB_Raw.Count > 0)
                    {
                        if (sub.listTitles_LB_Raw[0].Contains("<"))
                        {
                            lis.Add(sub.outid + "@@" + Program.Join(sub.listTitles_LB_Raw, "222333"));
                        }
                    }
                }
                string savepath = txtPath_TU_JX.Text.Replace(".mxtemp2", ".titles").Replace(".mxtemp1", ".titles").Replace(".mxtemp", ".titles").Replace(".mx", ".titles");
                //保存页面上的原始数据
                if (lis.Count > 0 && Rad_Upload_Dispatch_JX_CL.Checked && !File.Exists(savepath))
                {
                    using (StreamWriter sw = new StreamWriter(savepath, true, Encoding.Unicode))
                    {
                        sw.Write(Program.Join(lis, "##"));
                    }
                }
                else if (File.Exists(savepath))
                {
                    string content = "";
                    using (StreamReader sr = new StreamReader(savepath, Encoding.Unicode))
                    {
                        content = sr.ReadToEnd();
                    }
                    foreach (string str in content.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList())
                    {
                        List<string> subList = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        if (subList.Count == 2 && listJX.Any(x => x.outid == subList[0]))
                        {
                            StepTranferEntity subSub = listJX.First(x => x.outid == subList[0]);
                            subSub.listTitles_LB_Raw = subList[1].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        }
                    }
                }
                bool isMiareHave = false;
                ImageProcessing3 tempForm = new ImageProcessing3(listJX, txtPath_TU_JX.Text.Replace(".mxtemp2", "").Replace(".mx", ""), false, isMiareHave, "");
                Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
                tempForm.ShowDialog();
                dic_ID_TItle = tempForm.dic_ID_TItle;
                listJX = tempForm.listEntity;
                List<string> listDelete = tempForm.listDelete;
                listJX.AddRange(tempForm.listAdd.ToArray());
                string tempAllContent = Helper.GetMD5(strNickName) + "##";

                int timeSpan = 36000 / Math.Max(1, listJX.Count);
                DateTime Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 9:00:00"));
                if (listJX.Count < 15)
                {
                    timeSpan = 28800 / Math.Max(1, listJX.Count);
                    Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                }
                if (timeSpan > 3600) { timeSpan = 3600; }
                int intXHD = 0;
                foreach (StepTranferEntity sub in listJX)
                {
                    string sortValue = "0";//序号,200*200区间大小
                    string keycs = "";
                    string keydx = "";
                    foreach (DataGridViewRow subRow in dataGridViewProduct_JX.Rows)
                    {
                        if ((subRow.Cells[1].Value).ToString() == sub.outid)
                        {
                            sortValue = subRow.Cells[3].Value.ToString();
                            keycs = subRow.Cells[4].Value.ToString();
                            keydx = subRow.Cells[2].Value.ToString();
                            break;
                        }
                    }
                    tempAllContent += sub.outid + "@@" + sub.title + "@@" + numCS_URL.Value + "@@" + numSJ_URL.Value + "@@";
                    if (radType_Url0.Checked)
                    {
                        tempAllContent += "0@@";
                        tempAllContent += datetimeUrl.Value + "@@";
                        tempAllContent += (int)numUrl.Value + "@@";//后台走销量
                    }
                    else if (radType_UrlType1.Checked)
                    {
                        tempAllContent += "1@@";
                        tempAllContent += datetimeUrl.Value + "@@";
                        tempAllContent += (int)numUrl.Value * (intXHD++) + "@@";//后台走销量
                    }
                    else if (radCKValue2.Checked)
                    {
                        tempAllContent += "2@@";
                        tempAllContent += datetimeUrl.Value + "@@";
                        tempAllContent += (int)numUrl.Value + "@@";//后台走销量
                    }
                    else
                    {
                        tempAllContent += "" + 1 + "@@";
                        tempAllContent += Start_dt + "@@";//后台走销量
                        //处理时间delta的转变
                        Start_dt = Start_dt.AddSeconds(timeSpan);
                        if (Start_dt.Hour == 12 || Start_dt.Hour == 13 || Start_dt.Hour == 14)
                        { //12点-15点为中午休息时间
                            Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                        }
                        if (Start_dt.Hour == 18)
                        {
                            Start_dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 19:00:00"));
                        }
                        tempAllContent += "" + 1 + "@@";
                    }
                    tempAllContent += sortValue + "_" + keycs + "-" + keydx + "@@";
                    //得到对应商品的数据标题
                    if (sub.listTitles_LB == null)
                    {
                        tempAllContent += string.IsNullOrEmpty(sub.price_yuanjia) ? "0##" : sub.price_yuanjia + "##";
                    }
                    else if (sub.listTitles_LB.Count > 0)
                    {
                        tempAllContent += string.IsNullOrEmpty(sub.price_yuanjia) ? "0@@" : sub.price_yuanjia + "@@";
                        tempAllContent += Program.Join(sub.listTitles_LB, "222333") + "##";//加入商品描述
                    }
                    else
                    {
                        tempAllContent += string.IsNullOrEmpty(sub.price_yuanjia) ? "0##" : sub.price_yuanjia + "##";
                    }
                    {
                        if (!Helper.bSqlite_server)
                        {
                            var t = Helper.db.ClientTask;
                            foreach (var query in t.Where(x => x.OfferId.Contains(sub.outid + "|") && x.bPP == -11))
                            {
                                query.bPP = -12;
                            }
                            Helper.db.SubmitChanges();
                        }
                        else
                        {
                            var t = Helper.db_sqlite.ClientTask_sqlite;
                            t.Where(x => x.OfferId.Contains(sub.outid + "|") && x.bPP == -11).Set(x => x.bPP, -12).Update();
                        }
                    }
                }
                if (!Rad_Upload_Dispatch_JX_CL.Checked)
                {
                    if (File.Exists(txtPath_TU_JX.Text)) { File.Delete(txtPath_TU_JX.Text); }
                    using (StreamWriter sw = new StreamWriter(txtPath_TU_JX.Text.Replace(".mxtemp2", ".mx"), true, Encoding.Unicode))
                    {
                        sw.Write(tempAllContent);
                    }
                }
                else
                {
                    if (dic_ID_TItle.Count > 0 || tempForm.listAdd.Count > 0 || listDelete.Count > 0)
                    {
                        string content = "";
                        using (StreamReader sr = new StreamReader(txtPath_TU_JX.Text, Encoding.Unicode))
                        {
                            content = sr.ReadToEnd();
                        }
                        List<string> li = content.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        List<string> liNew = new List<string>();
                        liNew.Add(li[0]);
                        foreach (string str in li)
                        {
                            List<string> subList = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (subList.Count == 9 || subList.Count == 10)
                            {
                                if (!listDelete.Contains(subList[0]))
                                {
                                    string tempStr = "";
                                    if (dic_ID_TItle.ContainsKey(subList[0]))
                                    {
                                        tempStr = subList[0] + "@@";
                                        tempStr += dic_ID_TItle[subList[0]] + "@@";
                                        tempStr += subList[2] + "@@";
                                        tempStr += subList[3] + "@@";
                                        tempStr += subList[4] + "@@";
                                        tempStr += subList[5] + "@@";
                                        tempStr += subList[6] + "@@";
                                        tempStr += subList[7] + "@@";
                                        tempStr += subList[8];
                                        if (listJX.Any(x => subList[0] == x.outid))
                                        {
                                            StepTranferEntity subSub = listJX.First(x => subList[0] == x.outid);
                                            if (subSub.listTitles_LB != null && subSub.listTitles_LB.Count > 0)
                                            {
                                                tempStr += "@@" + Program.Join(subSub.listTitles_LB, "222333");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tempStr = str;
                                    }
                                    liNew.Add(tempStr);
                                }
                            }
                            if (tempForm.listAdd.Count > 0 && tempForm.listAdd.Any(x => x.outid == subList[0]))
                            {
                                foreach (StepTranferEntity lsub in tempForm.listAdd.Where(x => x.outid == subList[0]).ToList())
                                {
                                    string tempStr1 = "";
                                    tempStr1 = lsub.outid + "@@";
                                    tempStr1 += lsub.title + "@@";
                                    tempStr1 += subList[2] + "@@";
                                    tempStr1 += subList[3] + "@@";
                                    tempStr1 += subList[4] + "@@";
                                    tempStr1 += subList[5] + "@@";
                                    tempStr1 += subList[6] + "@@";
                                    tempStr1 += subList[7] + "@@";
                                    tempStr1 += subList[8];
                                    if (lsub.listTitles_LB != null && lsub.listTitles_LB.Count > 0)
                                    {
                                        tempStr1 += "@@" + Program.Join(lsub.listTitles_LB, "222333");
                                    }
                                    liNew.Add(tempStr1);
                                }
                            }
                        }
                        if (File.Exists(txtPath_TU_JX.Text)) { File.Delete(txtPath_TU_JX.Text); }
                        using (StreamWriter sw = new StreamWriter(txtPath_TU_JX.Text.Replace(".mxtemp2", ".mx"), true, Encoding.Unicode))
                        {
                            sw.Write(Program.Join(liNew, "##"));
                        }
                    }
                }
                tempForm.Dispose();
                txtUrlForUpload_Mes.AppendText("完成图片处理，请把文件以及同名文件夹复制到需要上传的店铺进行上传！\r\n");
                progressBar_Upload.Visible = false;
                DirectoryInfo dir = new DirectoryInfo(txtPath_TU_JX.Text.Replace(".mxtemp2", "").Replace(".mx", ""));
                List<string> li_temp = new List<string>();
                getTempiFiles(dir, ref li_temp, true);
                foreach (string str in li_temp)
                {
                    try
                    {
                        File.Delete(str);
                    }
                    catch { }
                }
            }
            else if (Rad_Upload_Dispatch_PL.Checked)
            {
                txtUrlForUpload_Mes.AppendText("已批量下载好图片完毕，请进行图片修改处理！\r\n");
                progressBar_Upload.Visible = false;
            }
            else
            {
                txtUrlForUpload_Mes.AppendText("完毕！\r\n");
                progressBar_Upload.Visible = false;
            }
            button27.Enabled = true;
        }

        private void button28_Click(object sender, EventArgs e)
        {
            txtUrlForUpload_Mes.Text = "";
            txtPath_TU_JX.Text = "";
            txtIgronUrl.Text = "";
            dataGridViewProduct_JX.Rows.Clear();
            labGridCount.Text = "列表数量:0";
        }    }
}
