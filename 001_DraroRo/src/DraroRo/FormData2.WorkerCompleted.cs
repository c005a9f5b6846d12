/*
 * Handles the upload worker's progress and completion for this form, then turns reviewed items
 * into an upload schedule file. Progress reports move the bar and add lines to a capped log. On
 * completion in dispatch mode, raw title lists are saved to, or restored from, a ".titles" file
 * next to the chosen data file. The items then go through a modal image/title review dialog, which
 * returns edited titles, deletions and additions. Each item becomes a "##"-separated record with
 * count, timing and price fields, and its matching ClientTask rows move from bPP -11 to -12 in
 * either the SQL or SQLite store. The records are then written to a ".mx" file, the temporary
 * files in the item folder are removed, and small handlers cover clearing, hiding on close, shop
 * selection and grid rows.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Data.Linq;
using LinqToDB;

namespace DraroRo
{
    public partial class FormData2 : Form
    {
        /// <summary>
        /// Runs on the UI thread for each ReportProgress call; a non-null UserState is treated as a
        /// log message.
        /// </summary>
        private void backgroundWorker_Url_Upload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Percentages above 100 are capped at 100 so the bar's value stays in range.
            progressBar_UploadPH.Value = e.ProgressPercentage > 100 ? 100 : e.ProgressPercentage;
            if (e.UserState != null)
            {
                // Once the log passes 10,000 characters it is emptied, so the box never grows
                // without bound and the new message starts a fresh log.
                if (txtUrlForUpload_MesPH.Text.Length > 10000)
                {
                    txtUrlForUpload_MesPH.Text = "";
                }
                txtUrlForUpload_MesPH.AppendText(e.UserState.ToString() + "\r\n");
            }
        }

        private void backgroundWorker_Url_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only the dispatch mode does the review-and-schedule work; any other mode just
            // reports completion.
            if (Rad_Upload_Dispatch_JX_CekPH.Checked)
            {
                if (listJX.Count == 0)
                {
                    txtUrlForUpload_MesPH.AppendText("没有得到数据列表！\r\n");
                    progressBar_UploadPH.Visible = false;
                    return;
                }


                // Collects each entity whose first raw title contains "<" as "outid@@titles joined
                // by 222333", e.g. outid "A1" with ["<x>","y"] gives "A1@@<x>222333y".
                List<string> list_JJX = new List<string>();
                foreach (StepTranferEntity entity in listJX)
                {
                    if (entity.listTitles_LB_Raw != null && entity.listTitles_LB_Raw.Count > 0 && entity.listTitles_LB_Raw[0].Contains("<"))
                    {
                        list_JJX.Add(entity.outid + "@@" + Program.Join(entity.listTitles_LB_Raw, "222333"));
                    }
                }


                // Replacements run from longest extension to shortest; if ".mx" went first,
                // "job.mxtemp2" would become "job.titlestemp2" instead of "job.titles".
                string str_titlesPath = this.txtPath_TU_JXPH.Text.Replace(".mxtemp2",".titles").Replace(".mxtemp1", ".titles").Replace(".mxtemp", ".titles").Replace(".mx", ".titles");


                // On the first run the titles file is created; on later runs an existing file is
                // read back instead, so the same raw title lists are reused rather than
                // overwritten.
                if (list_JJX.Count > 0 && Rad_Upload_Dispatch_JX_CekPH.Checked && !File.Exists(str_titlesPath))
                {
                    using (StreamWriter sw = new StreamWriter(str_titlesPath, true, Encoding.Unicode))
                    {
                        sw.Write(Program.Join(list_JJX, "##"));
                    }
                }
                else if(File.Exists(str_titlesPath))
                {
                    string str_titlestxt = "";
                    using (StreamReader sr = new StreamReader(str_titlesPath, Encoding.Unicode))
                    {
                          str_titlestxt= sr.ReadToEnd();
                    }
                    // Rows that don't split into exactly two parts are skipped, and only the first
                    // entity with a matching outid gets the restored list.
                    var docrows = str_titlestxt.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                    foreach (string str in docrows)
                    {
                        var subList = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                        if (subList.Count == 2)
                        {
                            if(listJX.Any(x=>x.outid==subList[0]))
                            {
                                listJX.First(x => x.outid == subList[0]).listTitles_LB_Raw = subList[1].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();

                            }
                            
                        }
                    }
                }


                 // Ends up true whenever this code runs, because the enclosing branch already
                 // requires the same radio button.
                 bool bLimtTitle = false;
                if (this.Rad_Upload_Dispatch_JX_CekPH.Checked)
                {
                    bLimtTitle = true;
                }

                // The dialog gets the entity list and the data path with ".mxtemp2" or ".mx"
                // removed, e.g. "D:\job.mxtemp2" becomes "D:\job"; the same folder is cleaned of
                // temp files at the end.
                ImageProcessing.ImageProcessing3 if3 = new ImageProcessing.ImageProcessing3(listJX, this.txtPath_TU_JXPH.Text.Replace(".mxtemp2", "").Replace(".mx", ""), false, bLimtTitle, "");

                Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
                // ShowDialog blocks until the review closes; only then are its edited list, title
                // map, deletions and additions read back.
                if3.ShowDialog();
                dic_ID_TItle = if3.dic_ID_TItle;
                listJX = if3.listEntity;
                List<string> listDelete = if3.listDelete;

                // Added items join listJX, so they also get schedule records and have their tasks
                // marked below.
                listJX.AddRange(if3.listAdd.ToArray());


                // The first record is a header holding only the MD5 of strNickName; item records
                // follow, each ending in "##".
                string strdbResult = Helper.GetMD5(strNickName) + "##";



                // Seconds between staggered start times. Ten hours from 9:00 are spread over the
                // items, or eight hours from 15:00 when there are fewer than 15, capped at one
                // hour. For example, 20 items give 1800 s, 10 items give 2880 s, and 5 items give
                // 5760 s, capped to 3600.
                int rr = 36000 / Math.Max(listJX.Count, 1);
                DateTime dd = (Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 9:00:00")));
                if (listJX.Count < 15)
                {
                    rr = 28800 / Math.Max(listJX.Count, 1);
                    dd = (Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00")));
                }
                if (rr > 3600)
                {
                    rr = 3600;
                }

                foreach (StepTranferEntity entity in listJX)
                {


                    string strOldId = "0";
                    string yuansku1 = "";
                    string yuansku2 ="";
                    

                    // An entity whose outid (non-"LB" ids) or refId ("LB" ids) equals strOldId
                    // takes the numCS2PH/numJS2PH counts; otherwise it takes
                    // numCS_URLPH/numSJ_URLPH.
                    if ((strOldId == entity.outid && !entity.outid.Contains("LB")) ||
                        (strOldId == entity.refId && entity.outid.Contains("LB")))
                    {
                        strdbResult = strdbResult + entity.outid + "@@" + entity.title + "@@" + numCS2PH.Value + "@@" + numJS2PH.Value + "@@";
                    }
                    else
                    {
                        strdbResult = strdbResult + entity.outid + "@@" + entity.title + "@@" + numCS_URLPH.Value + "@@" + numSJ_URLPH.Value + "@@";
                    }


                    // Next come a type code, a start time and a count. Modes 0, 1 and 2 give every
                    // item the same picker time and numUrlPH count; the fallback mode uses type 1,
                    // a staggered time and a count of 1.
                    if (this.radType_Url0PH.Checked)
                    {
                        strdbResult = strdbResult + "0@@";
                        strdbResult = strdbResult + this.datetimeUrlPH.Value + "@@";
                        strdbResult = strdbResult + (int)(this.numUrlPH.Value) + "@@";
                    }
                    else if (this.radType_UrlType1PH.Checked)
                    {
                        strdbResult = strdbResult + "1@@";
                        strdbResult = strdbResult + this.datetimeUrlPH.Value + "@@";
                        strdbResult = strdbResult + (int)(this.numUrlPH.Value) + "@@";
                    }
                    else if (this.radCKValue2PH.Checked)
                    {
                        strdbResult = strdbResult + "2@@";
                        strdbResult = strdbResult + this.datetimeUrlPH.Value + "@@";
                        strdbResult = strdbResult + (int)(this.numUrlPH.Value) + "@@";
                    }
                    else
                    {
                        strdbResult = strdbResult + "1@@";
                        strdbResult = strdbResult + dd + "@@";
                        // After stepping forward, times that land in hours 12–14 jump to 15:00 and
                        // hour 18 jumps to 19:00. For example, 11:30 + 3600 s gives 12:30, which
                        // becomes 15:00. Both jumps use today's date.
                        dd = dd.AddSeconds(rr);
                        if (dd.Hour == 12 || dd.Hour == 13 || dd.Hour == 14)
                        {
                            dd = (Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00")));
                        }
                        if (dd.Hour == 18)
                        {
                            dd = (Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 19:00:00")));
                        }

                        strdbResult = strdbResult + 1 + "@@";
                    }


                    

                    // With the values set above, this field is always "0_-".
                    strdbResult = strdbResult + strOldId + "_"+yuansku1+"-"+yuansku2+"@@";

                    // A null or empty price is written as "0". Items with LB titles get a tenth
                    // field of those titles joined by 222333; the rest end after nine fields. This
                    // is why the rewrite below accepts 9 or 10 parts.
                    if (entity.listTitles_LB == null)
                    {
                        strdbResult += string.IsNullOrEmpty(entity.price_yuanjia) ? "0##" : entity.price_yuanjia + "##";
                    }
                    else if (entity.listTitles_LB.Count > 0)
                    {
                        strdbResult += string.IsNullOrEmpty(entity.price_yuanjia) ? "0@@" : entity.price_yuanjia + "@@";
                        strdbResult = strdbResult + Program.Join(entity.listTitles_LB, "222333") + "##";
                    }
                    else
                    {
                        strdbResult += string.IsNullOrEmpty(entity.price_yuanjia) ? "0##" : entity.price_yuanjia + "##";
                    }

                    // Marks tasks whose OfferId contains "outid|" and whose bPP is -11 as -12. The
                    // LINQ to SQL path loads the rows and submits once per entity, while the
                    // linq2db path sends one set-based update without loading them.
                    if (!Helper.bSqlite_server)
                    {
                        IQueryable<ClientTask> crmbusiness = from c in Helper.db.ClientTask
                                                             where c.OfferId.Contains(entity.outid + "|") && c.bPP == -11
                                                             select c;
                        foreach (ClientTask taskbussiness in crmbusiness)
                        {
                            taskbussiness.bPP = -12;
                        }
                        Helper.db.SubmitChanges();

                    }
                    else
                    {
                        LinqToDB.ITable<ClientTask_sqlite> tt = Helper.db_sqlite.ClientTask_sqlite;
                        IQueryable<ClientTask_sqlite> crmbusiness = from c in tt
                                                             where c.OfferId.Contains(entity.outid + "|") && c.bPP == -11
                                                                    select c;

                                crmbusiness.Set(x => x.bPP, -12).Update();
                        

                    }

                }


                if (!Rad_Upload_Dispatch_JX_CekPH.Checked)
                {
                    if (File.Exists(this.txtPath_TU_JXPH.Text))
                    {
                        File.Delete(this.txtPath_TU_JXPH.Text);
                    }
                    // Appends to the path with ".mxtemp2" changed to ".mx", so an existing .mx
                    // file at that path gains these records at its end.
                    using (StreamWriter sw = new StreamWriter(this.txtPath_TU_JXPH.Text.Replace(".mxtemp2",".mx"), true, Encoding.Unicode))
                    {
                        sw.Write(strdbResult);
                    }
                }
                else
                {
                    // The existing data file is rebuilt only when the dialog changed titles,
                    // deleted items or added items; otherwise the file is left as it was.
                    if (dic_ID_TItle.Count > 0 || if3.listAdd.Count > 0 || listDelete.Count > 0)
                    {
                        string docresult = "";
                        using (StreamReader sr = new StreamReader(this.txtPath_TU_JXPH.Text, Encoding.Unicode))
                        {
                            docresult = sr.ReadToEnd();
                        }
                        var docrows = docresult.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                        var docrows2 = new List<string>();
                        // The header row is copied first. In the loop it splits into a single
                        // part, so it fails the 9/10-field check and matches no added item.
                        docrows2.Add(docrows[0]);
                        foreach (string str in docrows)
                        {
                            var subList = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                            // Rows with ids in listDelete are dropped. Rows with a new title are
                            // rebuilt with that title and their fields 2–8, plus the entity's
                            // current LB titles as a tenth field. All other rows are copied
                            // unchanged.
                            if (subList.Count == 9||subList.Count==10)
                            {
                                if (!listDelete.Contains(subList[0]))
                                {
                                    string strResult = "";

                                    if (dic_ID_TItle.ContainsKey(subList[0]))
                                    {
                                        strResult = subList[0] + "@@";
                                        strResult = strResult + dic_ID_TItle[subList[0]] + "@@";
                                        strResult = strResult + subList[2] + "@@";
                                        strResult = strResult + subList[3] + "@@";
                                        strResult = strResult + subList[4] + "@@";
                                        strResult = strResult + subList[5] + "@@";
                                        strResult = strResult + subList[6] + "@@";
                                        strResult = strResult + subList[7] + "@@";
                                        strResult += subList[8];

                                        if (listJX.Any(x => x.outid == subList[0]))
                                        {
                                            StepTranferEntity ssss = listJX.First(x => x.outid == subList[0]);
                                            if (ssss.listTitles_LB != null && ssss.listTitles_LB.Count > 0)
                                            {
                                                strResult = strResult + "@@" + Program.Join(ssss.listTitles_LB, "222333");
                                            }
                                        }

                                    }
                                    else
                                    {
                                        strResult = str;
                                    }

                                    docrows2.Add(strResult);
                                }

                            }

                            // Added items are placed directly after their source row. If any added
                            // item's outid equals this row's id, every added item whose refId
                            // equals it is written with fields 2–8 copied from the row. This check
                            // runs even for rows dropped by listDelete.
                            if (if3.listAdd.Count > 0)
                            {
                                if (if3.listAdd.Any(x => x.outid == subList[0]))
                                {
                                    foreach (StepTranferEntity entity in if3.listAdd.Where(x => x.refId == subList[0]).ToList())
                                    {
                                        string strResult = "";

                                        strResult = entity.outid + "@@";
                                        strResult = strResult + entity.title + "@@";
                                        strResult = strResult + subList[2] + "@@";
                                        strResult = strResult + subList[3] + "@@";
                                        strResult = strResult + subList[4] + "@@";
                                        strResult = strResult + subList[5] + "@@";
                                        strResult = strResult + subList[6] + "@@";
                                        strResult = strResult + subList[7] + "@@";
                                        strResult += subList[8];

                                        if (entity.listTitles_LB != null && entity.listTitles_LB.Count > 0)
                                        {
                                            strResult = strResult + "@@" + Program.Join(entity.listTitles_LB, "222333");
                                        }
                                        docrows2.Add(strResult);
                                    }
                                }
                            }
                            

                        }

                        // The source file is deleted before the rebuilt rows are written to its
                        // ".mx" path. When both paths are the same, this recreates the file
                        // instead of appending to it.
                        if (File.Exists(this.txtPath_TU_JXPH.Text))
                        {
                            File.Delete(this.txtPath_TU_JXPH.Text);
                        }
                        using (StreamWriter sw = new StreamWriter(this.txtPath_TU_JXPH.Text.Replace(".mxtemp2",".mx"), true, Encoding.Unicode))
                        {
                            sw.Write(Program.Join(docrows2, "##"));
                        }
                    }

                }


                // The messages tell the user processing is done and ask them to copy the file and
                // its same-named folder to the shop that will upload.
                if3.Dispose();
                txtUrlForUpload_MesPH.AppendText("完成图片处理，请把文件以及同名文件夹复制到需要上传的店铺进行上传！\r\n");
                progressBar_UploadPH.Visible = false;
                DirectoryInfo di = new DirectoryInfo(this.txtPath_TU_JXPH.Text.Replace(".mxtemp2", "").Replace(".mx", ""));
                List<string> listFi = new List<string>();
                // Deletes every file that getTempiFiles collects under the item folder. Each
                // failure is ignored, so one locked file doesn't stop the rest from being removed.
                getTempiFiles(di, ref listFi, true);
                foreach (string strfile in listFi)
                {
                    try
                    {
                        File.Delete(strfile);
                    }
                    catch { }
                }

            }
            else
            {
                txtUrlForUpload_MesPH.AppendText("完毕！\r\n");
                progressBar_UploadPH.Visible = false;
            }
            // Re-enables the start button on every completion path that reaches here.
            button27.Enabled = true;
        }

        /// <summary>
        /// Clears both the log and the selected data path, so the next run must pick a file again.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            txtUrlForUpload_MesPH.Text = "";
            txtPath_TU_JXPH.Text = "";
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Cancelling the close and hiding the form keeps this instance and its state alive, so it
        /// can be shown again later.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        private void rad_CreateFile_PL_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void label14_Click(object sender, EventArgs e)
        {

        }

        private void numFileProductCount_ValueChanged(object sender, EventArgs e)
        {

        }

        private void phPrice2_ValueChanged(object sender, EventArgs e)
        {

        }

       

        private void label19_Click(object sender, EventArgs e)
        {

        }

        private void phPrice1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label20_Click(object sender, EventArgs e)
        {

        }

        private void cek_NOClass_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void label53_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a modal shop picker. An empty selection clears the nickname field and logs a
        /// prompt to choose a shop; otherwise the chosen name is stored and logged.
        /// </summary>
        private void button60_Click(object sender, EventArgs e)
        {
            FormCheckNickName form = new FormCheckNickName();
            form.ShowDialog();
            string str = form.selectNickName;
            form.Dispose();
            if (str != "")
            {
                txtNick_ForTaskSearchPH.Text = str;
                txtUrlForUpload_MesPH.AppendText("已选择" + str + "下的类目\r\n");
            }
            else
            {
                txtNick_ForTaskSearchPH.Text = "";
                txtUrlForUpload_MesPH.AppendText("请选择一个分配的店铺\r\n");
            }
        }
        /// <summary>
        /// Adds one row that starts checked in column 0, then fills columns 1–6 in argument order,
        /// so the grid's column layout must match this order.
        /// </summary>
        public void AddDG_Item(string id1, string price1, string id2, string price2, string title, string id)
        {
            int p = dataGridViewProduct_JXPH.Rows.Add();
            dataGridViewProduct_JXPH.Rows[p].Cells[0].Value = true;
            dataGridViewProduct_JXPH.Rows[p].Cells[1].Value = id1;
            dataGridViewProduct_JXPH.Rows[p].Cells[2].Value = price1;
            dataGridViewProduct_JXPH.Rows[p].Cells[3].Value = id2;
            dataGridViewProduct_JXPH.Rows[p].Cells[4].Value = price2;
            dataGridViewProduct_JXPH.Rows[p].Cells[5].Value = title;
            dataGridViewProduct_JXPH.Rows[p].Cells[6].Value = id;
        }

    }
}
