/*
 * Reports a background job's progress into a log box and, when the job ends, runs the follow-up
 * selected by the dispatch radio buttons. In the two JX modes it stores or restores the entities'
 * raw titles through a ".titles" sidecar file and opens ImageProcessing3 as a modal dialog to edit
 * them. It then builds one '##'-separated task record per entity from form values and grid data,
 * and resets matching database tasks. Finally it writes or rebuilds the task file and deletes the
 * files that getTempiFiles collects. listJX is shared between the job and this completion handler
 * and is replaced by the dialog's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ImageProcessing;
using System.Drawing.Imaging;
using LinqToDB;

namespace DraroRo
{
    public partial class FormData : Form
    {
        private void backgroundWorker_Url_Upload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamps the bar to 100, since ProgressBar.Value throws for values above its Maximum.
            progressBar_Upload.Value = e.ProgressPercentage > 100 ? 100 : e.ProgressPercentage;//等于100时表示100%进度任务已完成
            if (e.UserState != null)
            {
                // Messages carrying the "igron:" marker replace the ignored-ID box instead of
                // going to the log.
                if (e.UserState.ToString().IndexOf("igron:") != -1)
                {
                    txtIgronUrl.Text = e.UserState.ToString().Replace("igron:\r\n", "");//得到有问题的商品ID
                }
                else
                {
                    // Clearing the log once it passes 10000 characters keeps its size bounded
                    // during long jobs.
                    if (txtUrlForUpload_Mes.Text.Length > 10000)
                    {
                        txtUrlForUpload_Mes.Text = "";
                    }
                    txtUrlForUpload_Mes.AppendText(e.UserState.ToString() + "\r\n");
                }
            }
        }

        private void backgroundWorker_Url_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Rad_Upload_Dispatch_JX.Checked || Rad_Upload_Dispatch_JX_CL.Checked)
            {
                // An empty list stops here, before the dialog, the schedule division and any file
                // writes.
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
                            // Each saved line is outid@@titles, with titles joined by "222333";
                            // only entities whose first raw title contains "<" are saved.
                            lis.Add(sub.outid + "@@" + Program.Join(sub.listTitles_LB_Raw, "222333"));
                        }
                    }
                }
                // ".mxtemp2" and ".mxtemp1" are replaced before ".mxtemp" and ".mx"; otherwise
                // "a.mxtemp2" would become "a.titlestemp2".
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
                        // Entries that do not split into exactly an id and a title list, or whose
                        // id is not in listJX, are skipped; the Any check also guarantees First
                        // finds a match.
                        if (subList.Count == 2 && listJX.Any(x => x.outid == subList[0]))
                        {
                            StepTranferEntity subSub = listJX.First(x => x.outid == subList[0]);
                            subSub.listTitles_LB_Raw = subList[1].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        }
                    }
                }
                bool isMiareHave = false;
                // The image folder path is the data file path with ".mxtemp2" and ".mx" removed.
                ImageProcessing3 tempForm = new ImageProcessing3(listJX, txtPath_TU_JX.Text.Replace(".mxtemp2", "").Replace(".mx", ""), false, isMiareHave, "");
                Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
                // ShowDialog blocks, so the dialog's results below are read only after the user
                // closes it.
                tempForm.ShowDialog();
                dic_ID_TItle = tempForm.dic_ID_TItle;
                listJX = tempForm.listEntity;
                List<string> listDelete = tempForm.listDelete;
                listJX.AddRange(tempForm.listAdd.ToArray());
                string tempAllContent = Helper.GetMD5(strNickName) + "##";

                int timeSpan = 36000 / Math.Max(1, listJX.Count);
                // Formats today's date with a fixed hour and parses it back, which gives today at
                // 9:00 in the current culture.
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
                    // Grid column 1 holds the outid; columns 3, 4 and 2 supply the sort value and
                    // the two keys. Without a matching row the defaults give "0_-".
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
                    // Record layout: outid, title, numCS, numSJ, mode, time, count, sort key,
                    // price and optional titles. This makes 9 fields, or 10 with titles, which is
                    // what the CL rebuild below checks for.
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
                        // The post-increment makes the counts 0, n, 2n and so on; with numUrl = 5
                        // the first three items get 0, 5 and 10.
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
                        // Default mode: each item gets the next slot time, mode 1 and count 1, and
                        // the time advances by timeSpan.
                        tempAllContent += "" + 1 + "@@";
                        tempAllContent += Start_dt + "@@";//后台走销量
                        //处理时间delta的转变
                        Start_dt = Start_dt.AddSeconds(timeSpan);
                        // Any slot landing in hours 12 to 14 jumps to 15:00, and hour 18 jumps to
                        // 19:00. With 900 s steps from 9:00, 11:45 is followed by 15:00 rather
                        // than 12:00.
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
                        // Marks this product's tasks in state -11 as -12. The match is a substring
                        // test on outid followed by "|", so any OfferId containing that text
                        // counts.
                        if (!Helper.bSqlite_server)
                        {
                            // LINQ to SQL path: the tracked rows are changed in memory, and
                            // SubmitChanges sends the updates once per entity.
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
                            // linq2db path: Set plus Update issues one set-based UPDATE, with no
                            // rows loaded.
                            t.Where(x => x.OfferId.Contains(sub.outid + "|") && x.bPP == -11).Set(x => x.bPP, -12).Update();
                        }
                    }
                }
                // In non-CL modes the whole file is rewritten from the records built above, under
                // the name with ".mxtemp2" changed to ".mx".
                if (!Rad_Upload_Dispatch_JX_CL.Checked)
                {
                    // Deleting first matters because the writer appends; when the target name
                    // equals the source name, the new content must not follow the old.
                    if (File.Exists(txtPath_TU_JX.Text)) { File.Delete(txtPath_TU_JX.Text); }
                    using (StreamWriter sw = new StreamWriter(txtPath_TU_JX.Text.Replace(".mxtemp2", ".mx"), true, Encoding.Unicode))
                    {
                        sw.Write(tempAllContent);
                    }
                }
                else
                {
                    // The CL rebuild runs only if the dialog changed titles, deleted or added
                    // entities; otherwise the existing file is left as it is.
                    if (dic_ID_TItle.Count > 0 || tempForm.listAdd.Count > 0 || listDelete.Count > 0)
                    {
                        string content = "";
                        using (StreamReader sr = new StreamReader(txtPath_TU_JX.Text, Encoding.Unicode))
                        {
                            content = sr.ReadToEnd();
                        }
                        List<string> li = content.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        List<string> liNew = new List<string>();
                        // The first entry is the hash header. It has one field, so the count check
                        // keeps it from being copied a second time.
                        liNew.Add(li[0]);
                        foreach (string str in li)
                        {
                            List<string> subList = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (subList.Count == 9 || subList.Count == 10)
                            {
                                // Ids the dialog deleted are dropped; ids without an edited title
                                // keep their line unchanged.
                                if (!listDelete.Contains(subList[0]))
                                {
                                    string tempStr = "";
                                    if (dic_ID_TItle.ContainsKey(subList[0]))
                                    {
                                        // Rebuilds the line with the edited title and keeps fields
                                        // 2 to 8 by position. The old titles field is replaced by
                                        // the entity's current titles, if it has any.
                                        tempStr = subList[0] + "@@";
                                        tempStr += dic_ID_TItle[subList[0]] + "@@";
                                        //start date
                                        tempStr += subList[2] + "@@";
                                        //cishu
                                        tempStr += subList[3] + "@@";
                                        tempStr += subList[4] + "@@";
                                        tempStr += subList[5] + "@@";
                                        //sort
                                        tempStr += subList[6] + "@@";
                                        //keylr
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
                            // Added entities are inserted right after the line whose id they
                            // share, copying that line's fields 2 to 8 with their own title and
                            // titles.
                            if (tempForm.listAdd.Count > 0 && tempForm.listAdd.Any(x => x.outid == subList[0]))
                            {
                                foreach (StepTranferEntity lsub in tempForm.listAdd.Where(x => x.outid == subList[0]).ToList())
                                {
                                    string tempStr1 = "";
                                    tempStr1 = lsub.outid + "@@";
                                    tempStr1 += lsub.title + "@@";
                                    //start date
                                    tempStr1 += subList[2] + "@@";
                                    //cishu
                                    tempStr1 += subList[3] + "@@";
                                    tempStr1 += subList[4] + "@@";
                                    tempStr1 += subList[5] + "@@";
                                    //sort
                                    tempStr1 += subList[6] + "@@";
                                    //keylr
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
                        // Same delete-then-append order as above, so the rebuilt list replaces the
                        // old content.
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
                // The folder passed is the image folder derived from the data file path, the same
                // one given to the dialog.
                getTempiFiles(dir, ref li_temp, true);
                foreach (string str in li_temp)
                {
                    // Each delete is tried on its own, so one locked or missing file does not stop
                    // the rest from being removed.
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
            // Reached by every branch except the empty-list return at the top.
            button27.Enabled = true;
        }

        /// <summary>
        /// Clears the log, the path, the ignored-ID box and the grid, and resets the count label to
        /// zero.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            txtUrlForUpload_Mes.Text = "";
            txtPath_TU_JX.Text = "";
            txtIgronUrl.Text = "";
            dataGridViewProduct_JX.Rows.Clear();
            labGridCount.Text = "列表数量:0";
        }

        /// <summary>
        /// Maps states 0 to 3 to their labels; any other value gives an empty string.
        /// </summary>
        public string getStateName(int iState)
        {
            if (iState == 0)
                return "创建";
            if (iState == 1)
                return "完成";
            if (iState == 2)
                return "失败";
            if (iState == 3)
                return "暂停";
            return "";
        }

    }
}
