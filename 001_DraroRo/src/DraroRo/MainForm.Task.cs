/*
 * Handles the end of a background download job in the main form. Progress reports either fill the
 * txtIgronUrl box or go into a capped message log, and the completion handler branches on the
 * chosen dispatch mode. In the three JX modes it first restores or saves raw label titles in a
 * '.titles' side file. It then passes the entity list to a modal image editor and builds a
 * schedule string: '##' separates records, and '@@' separates each record's id, title, counts,
 * schedule type, time, platform/shop/user and price. Each scheduled item's client tasks move from
 * bPP -11 to -12 in the LINQ to SQL or SQLite database. The schedule is written fresh in plain JX
 * mode or merged into the existing file in CL and Cek modes, and image temp files are then
 * removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Linq.Expressions;
using LinqToDB.Mapping;
using LinqToDB.Data;
using ImageProcessing;
using DraroRo;
using LinqToDB;
using System.Data.Linq;
using Microsoft;
using System.Management;
using System.IO.IsolatedStorage;
using Microsoft.Win32;

namespace DraroRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs on the UI thread for each ReportProgress call; percentages above 100 are clamped to
        /// 100 so the bar value stays in range.
        /// </summary>
        private void backgroundWorker_Url_Upload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //下载进度
            progressBar_Upload.Value = e.ProgressPercentage > 100 ? 100 : e.ProgressPercentage;
            if (e.UserState != null)
            {
                // A message containing 'igron:' replaces the txtIgronUrl text outright, with every
                // 'igron:' plus line break removed; all other messages go to the log.
                if (e.UserState.ToString().IndexOf("igron:") != -1)
                {
                    txtIgronUrl.Text = e.UserState.ToString().Replace("igron:\r\n", "");
                }
                else
                {
                    // The log is cleared once it passes 10000 characters, so a long run cannot
                    // grow the text box without bound; the newest message then becomes the first
                    // line.
                    if (txtUrlForUpload_Mes.Text.Length > 10000)
                    {
                        txtUrlForUpload_Mes.Text = "";
                    }
                    txtUrlForUpload_Mes.AppendText(e.UserState.ToString() + "\r\n");
                }
            }
        }

        /// <summary>
        /// Completion handler that works on listJX as the worker left it; every branch that runs to
        /// the end re-enables button27.
        /// </summary>
        private void backgroundWorker_Url_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Rad_Upload_Dispatch_JX.Checked || Rad_Upload_Dispatch_JX_CL.Checked || Rad_Upload_Dispatch_JX_Cek.Checked)
            {
                // Nothing to process: report and leave before any file or database work.
                if (listJX.Count == 0)
                {
                    txtUrlForUpload_Mes.AppendText("没有得到数据列表！\r\n");
                    progressBar_Upload.Visible = false;
                    return;
                }
                // Collects entities whose first raw label title contains '<', each as
                // 'outid@@titles' with the titles joined by '222333'; this is the format of the
                // '.titles' side file.
                List<string> ii = new List<string>();
                foreach (StepTranferEntity sub in listJX)
                {
                    if (sub.listTitles_LB_Raw != null && sub.listTitles_LB_Raw.Count > 0)
                    {
                        if (sub.listTitles_LB_Raw[0].Contains("<"))
                        {
                            ii.Add(sub.outid + "@@" + Program.Join(sub.listTitles_LB_Raw, "222333"));
                        }
                    }
                }
                // Derives the side-file path by swapping the extension; '.mxtemp2' and '.mxtemp1'
                // are replaced before '.mx', otherwise 'a.mxtemp2' would become 'a.titlestemp2'
                // instead of 'a.titles'.
                string MXPath = txtPath_TU_JX.Text.Replace(".mxtemp2", ".titles").Replace(".mxtemp1", ".titles").Replace(".mxtemp", ".titles").Replace(".mx", ".titles");
                bool bTitlesWritten = false;
                if (ii.Count > 0)
                {
                    // Only CL and Cek modes save the side file, and only when none exists yet, so
                    // the first run's raw titles are kept and later runs do not overwrite them.
                    if (Rad_Upload_Dispatch_JX_CL.Checked || Rad_Upload_Dispatch_JX_Cek.Checked)
                    {
                        if (!File.Exists(MXPath))
                        {
                            using (StreamWriter sw_TB = new StreamWriter(MXPath, true, Encoding.Unicode))
                            {
                                sw_TB.Write(Program.Join(ii, "##"));
                            }
                            bTitlesWritten = true;
                        }
                    }
                }
                // When nothing was just written, an existing side file restores listTitles_LB_Raw
                // for every 'id@@titles' record whose id matches an entity; records without
                // exactly two parts and ids absent from listJX are ignored.
                if (!bTitlesWritten && File.Exists(MXPath))
                {
                    string mxt_title = "";
                    using (StreamReader sr_TB = new StreamReader(MXPath, Encoding.Unicode))
                    {
                        mxt_title = sr_TB.ReadToEnd();
                    }
                    List<string> ls_mxt = mxt_title.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    foreach (string subm in ls_mxt)
                    {
                        List<string> subList = subm.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        if (subList.Count == 2)
                        {
                            if (listJX.Any(x => x.outid == subList[0]))
                            {
                                listJX.First(x => x.outid == subList[0]).listTitles_LB_Raw = subList[1].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            }
                        }
                    }
                }

                bool bcek = false;
                if (Rad_Upload_Dispatch_JX_Cek.Checked)
                {
                    bcek = true;
                }
                // The editor is modal, so everything after ShowDialog works on its results: edited
                // titles by id, the kept entities, ids to delete and newly added copies. Cek mode
                // is passed as bcek, and the item folder is the schedule path without its
                // extension.
                ImageProcessing.ImageProcessing3 pro_1 = new ImageProcessing.ImageProcessing3(listJX, txtPath_TU_JX.Text.Replace(".mxtemp2", "").Replace(".mx", ""), false, bcek, "");
                Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
                pro_1.ShowDialog();
                dic_ID_TItle = pro_1.dic_ID_TItle;

                // The kept list replaces listJX and the added copies join it, so the schedule
                // below covers both.
                listJX = pro_1.listEntity;
                List<string> listDelete = pro_1.listDelete;
                listJX.AddRange(pro_1.listAdd.ToArray());

                // The schedule text starts with an MD5 of strNickName as its first '##' element;
                // the merge branch later keeps this as element 0.
                string mx_base_value = Helper.GetMD5(strNickName) + "##";
                // Items are spread from 9:00 tomorrow over ten hours, or from 15:00 over eight
                // hours when there are fewer than 15, with at most one hour between items. For
                // example, 40 items give 36000/40 = 900 seconds apart, 10 items give 28800/10 =
                // 2880 seconds, and 5 items would give 5760 but are capped at 3600.
                int show_time = 60 * 60 * 10 / Math.Max(listJX.Count, 1);
                // Formats tomorrow's date with a fixed time of day and parses it back, giving
                // tomorrow at 9:00.
                DateTime dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 9:00:00"));
                if (listJX.Count < 15)
                {
                    show_time = 60 * 60 * 8 / Math.Max(listJX.Count, 1);
                    dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 15:00:00"));
                }
                if (show_time > 60 * 60)
                {
                    show_time = 60 * 60;
                }

                foreach (StepTranferEntity sub in listJX)
                {
                    string iPlat = "0";
                    string shopname = "";
                    string username = "";
                    // Finds this entity's grid row by column 1; column 3 gives the platform value,
                    // column 4 the shop and column 2 the user. Without a match the defaults '0'
                    // and empty strings are written.
                    foreach (DataGridViewRow subt in dataGridViewProduct_JX.Rows)
                    {
                        if (subt.Cells[1].Value.ToString() == sub.outid)
                        {
                            iPlat = subt.Cells[3].Value.ToString();
                            shopname = subt.Cells[4].Value.ToString();
                            username = subt.Cells[2].Value.ToString();
                            break;
                        }
                    }

                    // Entities whose platform value equals their own outid, or equals their refId
                    // when the id contains 'LB', take counts from numCS2 and numJS2; all others
                    // use numCS_URL and numSJ_URL. Record fields are id, title, two counts,
                    // schedule type, time, a third count, platform_shop-user, price and optional
                    // label titles, so 9 or 10 fields.
                    if ((iPlat == sub.outid && !sub.outid.Contains("LB")) || ( iPlat == sub.refId && sub.outid.Contains("LB")))
                    {
                        mx_base_value += sub.outid + "@@" + sub.title + "@@" + numCS2.Value + "@@" + numJS2.Value + "@@";
                    }
                    else
                    {
                        mx_base_value += sub.outid + "@@" + sub.title + "@@" + numCS_URL.Value + "@@" + numSJ_URL.Value + "@@";
                    }

                    // With radType_Url0 or radType_UrlType1, every item shares the picked time and
                    // the numUrl count, written with type 0 or 1; otherwise each item gets its own
                    // staggered time, type 1 and count 1.
                    if (radType_Url0.Checked)
                    {
                        mx_base_value += "0@@";
                        mx_base_value += datetimeUrl.Value + "@@";
                        mx_base_value += (int)numUrl.Value + "@@";
                    }
                    else if (radType_UrlType1.Checked)
                    {
                        mx_base_value += "1@@";
                        mx_base_value += datetimeUrl.Value + "@@";
                        mx_base_value += (int)numUrl.Value + "@@";
                    }
                    else
                    {
                        mx_base_value += "1@@";
                        mx_base_value += dttime + "@@";

                        // The slot advances after it is written, so the first item gets the start
                        // time itself.
                        dttime = dttime.AddSeconds(show_time);
                        // Slots that land between 12:00 and 14:59 jump to 15:00 tomorrow, and
                        // slots in the 18:00 hour jump to 19:00. Because a step is at most one
                        // hour, neither window can be stepped over; with 900-second steps, for
                        // example, the slot after 11:45 is 12:00 and is moved to 15:00.
                        if (dttime.Hour == 12 || dttime.Hour == 13 || dttime.Hour == 14)
                        {
                            dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 15:00:00"));
                        }
                        if (dttime.Hour == 18)
                        {
                            dttime = System.Convert.ToDateTime(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 19:00:00"));
                        }
                        mx_base_value += 1 + "@@";


                    }

                    mx_base_value += iPlat + "_" + shopname + "-" + username + "@@";
                    // Price falls back to '0'. Label titles joined by '222333' become a tenth
                    // field only when the list is non-empty, so a null or empty list ends the
                    // record after the price.
                    if (sub.listTitles_LB == null)
                    {
                        mx_base_value += String.IsNullOrEmpty(sub.price_yuanjia) ? "0##" : sub.price_yuanjia + "##";
                    }
                    else if (sub.listTitles_LB.Count > 0)
                    {
                        mx_base_value += String.IsNullOrEmpty(sub.price_yuanjia) ? "0@@" : sub.price_yuanjia + "@@";
                        mx_base_value += Program.Join(sub.listTitles_LB, "222333") + "##";
                    }
                    else
                    {
                        mx_base_value += String.IsNullOrEmpty(sub.price_yuanjia) ? "0##" : sub.price_yuanjia + "##";
                    }

                    // Marks this item's client tasks as processed: rows whose OfferId contains
                    // 'outid|' move from bPP -11 to -12. This goes through the LINQ to SQL context
                    // with one SubmitChanges per item, or through a single set-based update in
                    // SQLite.
                    if (!Helper.bSqlite_server)
                    {
                        foreach (ClientTask csub in Helper.db.ClientTask.Where(x => x.OfferId.Contains(sub.outid + "|") && x.bPP == -11))
                        {
                            csub.bPP = -12;
                        }
                        Helper.db.SubmitChanges();
                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(sub.outid + "|") && x.bPP == -11).Set(x => x.bPP, -12).Update();
                    }
                }
              
                // Plain JX mode deletes the source file and writes the full schedule text to the
                // '.mx' path; the writer opens in append mode.
                if (!Rad_Upload_Dispatch_JX_CL.Checked && !Rad_Upload_Dispatch_JX_Cek.Checked)
                {
                    if (File.Exists(txtPath_TU_JX.Text))
                    {
                        File.Delete(txtPath_TU_JX.Text);
                    }
                    using (StreamWriter sw_TB = new StreamWriter(txtPath_TU_JX.Text.Replace(".mxtemp2", ".mx"), true, Encoding.Unicode))
                    {
                        sw_TB.Write(mx_base_value);
                    }
                }
                else
                {
                    // CL and Cek modes rewrite the existing schedule file only when the editor
                    // changed a title, deleted items or added copies; otherwise the file is left as it was.
                    if (dic_ID_TItle.Count > 0 || pro_1.listAdd.Count > 0 || listDelete.Count > 0)
                    {
                        string mx_title = "";
                        using (StreamReader sr_TB = new StreamReader(txtPath_TU_JX.Text, Encoding.Unicode))
                        {
                            mx_title = sr_TB.ReadToEnd();
                        }
                        List<string> ls_mxt_after = mx_title.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        List<string> ls_mxt_after_last = new List<string>();
                        // Element 0, the nickname hash header, is carried over first; it has one
                        // field, so the record check below never copies it again.
                        ls_mxt_after_last.Add(ls_mxt_after[0]);
                        foreach (string sub in ls_mxt_after)
                        {

                            List<string> subList = sub.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            // Only full records with 9 or 10 fields are copied, and ids in
                            // listDelete are dropped.
                            if (subList.Count == 9 || subList.Count == 10)
                            {
                                if (!listDelete.Contains(subList[0]))
                                {
                                    string mxtemp_add = "";
                                    // A retitled record keeps fields 2 to 8 but gets the new
                                    // title. Its label titles come from the current entity rather
                                    // than the old tenth field, so if that entity has no label
                                    // titles the record ends up with 9 fields.
                                    if (dic_ID_TItle.ContainsKey(subList[0]))
                                    {
                                        mxtemp_add = subList[0] + "@@";
                                        mxtemp_add += dic_ID_TItle[subList[0]] + "@@";
                                        mxtemp_add += subList[2] + "@@";
                                        mxtemp_add += subList[3] + "@@";
                                        mxtemp_add += subList[4] + "@@";
                                        mxtemp_add += subList[5] + "@@";
                                        mxtemp_add += subList[6] + "@@";
                                        mxtemp_add += subList[7] + "@@";
                                        mxtemp_add += subList[8];

                                        if (listJX.Any(x => x.outid == subList[0]))
                                        {
                                            StepTranferEntity entity = listJX.First(x => x.outid == subList[0]);

                                            if (entity.listTitles_LB != null && entity.listTitles_LB.Count > 0)
                                            {
                                                mxtemp_add += "@@" + Program.Join(entity.listTitles_LB, "222333");
                                            }

                                        }

                                    }
                                    else
                                    {
                                        // Unchanged records are copied verbatim, including any
                                        // tenth field.
                                        mxtemp_add = sub;
                                    }

                                    ls_mxt_after_last.Add(mxtemp_add);
                                }
                            }

                            // Added copies are placed right after their source record and inherit
                            // its fields 2 to 8, so they share its counts, timing, platform and
                            // price. The block is entered only when an added entity's outid equals
                            // this record's id, and it then emits every added entity whose refId
                            // equals that id.
                            if (pro_1.listAdd.Count > 0)
                            {
                                if (pro_1.listAdd.Any(x => x.outid == subList[0]))//复制时，要加入的图片
                                {
                                    foreach (StepTranferEntity subadd in pro_1.listAdd.Where(x => x.refId == subList[0]).ToList())
                                    {
                                        string mxtemp_add = "";
                                        mxtemp_add = subadd.outid + "@@";
                                        mxtemp_add += subadd.title + "@@";
                                        mxtemp_add += subList[2] + "@@";
                                        mxtemp_add += subList[3] + "@@";
                                        mxtemp_add += subList[4] + "@@";
                                        mxtemp_add += subList[5] + "@@";
                                        mxtemp_add += subList[6] + "@@";
                                        mxtemp_add += subList[7] + "@@";
                                        mxtemp_add += subList[8];

                                        if (subadd.listTitles_LB != null && subadd.listTitles_LB.Count > 0)
                                        {
                                            mxtemp_add += "@@" + Program.Join(subadd.listTitles_LB, "222333");
                                        }
                                        ls_mxt_after_last.Add(mxtemp_add);
                                    }
                                }
                            }


                        }
                        // The merged list replaces the file: the source path is deleted and the
                        // records are joined with '##' and written to the '.mx' path.
                        if (File.Exists(txtPath_TU_JX.Text))
                        {
                            File.Delete(txtPath_TU_JX.Text);
                        }
                        using (StreamWriter sw_TB = new StreamWriter(txtPath_TU_JX.Text.Replace(".mxtemp2", ".mx"), true, Encoding.Unicode))
                        {
                            sw_TB.Write(Program.Join(ls_mxt_after_last, "##"));
                        }
                    }
                }
                pro_1.Dispose();
                txtUrlForUpload_Mes.AppendText("完成图片处理，请把文件以及同名文件夹复制到需要上传的店铺进行上传！\r\n");
                progressBar_Upload.Visible = false;

                // Collects files from the item folder through getTempiFiles and deletes each one;
                // a failed delete is ignored, so one locked file does not stop the rest.
                System.IO.DirectoryInfo di = new DirectoryInfo(txtPath_TU_JX.Text.Replace(".mxtemp2", "").Replace(".mx", ""));
                List<string> iMList = new List<string>();
                getTempiFiles(di, ref iMList, true);
                foreach (string subm in iMList)
                {
                    try
                    {
                        File.Delete(subm);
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

        /// <summary>
        /// Resets the upload panel: the input and log text, schedule path, txtIgronUrl and grid
        /// rows are cleared, and the count label shows 0.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {

            txtUrlForUpload.Text = "";
            txtUrlForUpload_Mes.Text = "";

            txtPath_TU_JX.Text = "";
            txtIgronUrl.Text = "";
            dataGridViewProduct_JX.Rows.Clear();
            labGridCount.Text = "列表数量:" + 0;

        }

        /// <summary>
        /// Maps a task state code to its display label: 0 created, 1 done, 2 failed, 3 paused; any
        /// other code gives an empty string.
        /// </summary>
        public string getStateName(int iState)
        {
            if (iState == 0)
            {
                return "创建";
            }
            if (iState == 1)
            {
                return "完成";
            }
            if (iState == 2)
            {
                return "失败";
            }
            if (iState == 3)
            {
                return "暂停";
            }
            return "";
        }
    }
}
