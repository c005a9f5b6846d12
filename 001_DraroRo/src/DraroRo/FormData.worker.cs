/*
 * Prepares product data for upload in one of three modes chosen by radio buttons, running on a
 * background worker that reports text and percentages through backgroundWorker_Url_UploadXJ. The
 * first mode reads each temporary ".mxtemp1" record file and fetches every item's details. It
 * queues the item's main, colour, SKU, description and comment images, downloads them in parallel
 * tasks of up to ten, then writes the records into an ".mx" file and deletes the temporary one.
 * The second mode only parses an existing ".mx" file into StepTranferEntity objects. The third
 * filters candidate ids against the shop group's upload history, matches categories (the user
 * picks the rest in a dialog on the window thread), downloads each item's images synchronously and
 * builds the entity list; the second and third modes both end by replacing listJX.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Threading;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace DraroRo
{
    public partial class FormData : Form
    {
        /// <summary>
        /// Uploadworker DoWork.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_Url_Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            // First mode: each file in listTempFiles is handled completely, downloads included,
            // before the next one is opened, and the return at the end of this block keeps the
            // other two modes from running in the same call.
            if (Rad_Upload_Dispatch_PL.Checked)
            {
                // With no temp files nothing is reported and the method still returns at the end
                // of this block.
                if (listTempFiles.Count > 0)
                {
                    // Progress messages in this mode always pass 0 as the percentage, so only the
                    // text changes.
                    backgroundWorker_Url_UploadXJ.ReportProgress(0, "开始批量下载图片...");
                    foreach (string sub0 in listTempFiles)
                    {
                        backgroundWorker_Url_UploadXJ.ReportProgress(0, sub0 + "开始下载！");
                        string tempFCont = "";
                        // Temp files are read as UTF-16 (Encoding.Unicode), and the ".mx" output
                        // below is appended in the same encoding, so both sides agree.
                        using (StreamReader str = new StreamReader(sub0, Encoding.Unicode))
                        {
                            tempFCont = str.ReadToEnd();
                        }
                        // Records are separated by "##" and fields inside a record by "@@".
                        // RemoveEmptyEntries drops empty pieces, so an empty field vanishes and
                        // lowers the field count, which can push a record out of the 9- or
                        // 10-field check below.
                        List<string> listItemUtlCont = tempFCont.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // Image folders sit beside the temp file: "C:\jobs\a.mxtemp1" gives
                        // "C:\jobs\a\", and each item then gets its own subfolder named after its
                        // field 0.
                        string itemsDirTemp = sub0.Replace(".mxtemp1", "\\");
                        foreach (string sub1 in listItemUtlCont)
                        {
                            // Both lists belong to one record: temp_imgs gathers every (remote
                            // URL, local path) pair queued for this item, and listTask_imgs holds
                            // the tasks that download them at the end of the record.
                            List<Task> listTask_imgs = new List<Task>();
                            List<Helper.singleImage> temp_imgs = new List<Helper.singleImage>();
                            List<string> line1 = sub1.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            // A segment without "@@" splits into a single field and is skipped.
                            // Only records with exactly 9 or 10 fields are processed; any other
                            // count is ignored without a message.
                            if (line1.Count != 1)
                            {
                                if (line1.Count == 9 || line1.Count == 10)
                                {
                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "开始整理图片！");
                                    // Field 7 carries a second id before an underscore; for
                                    // "12345_9.9-100" the capture is "12345". A field with no
                                    // digits followed by "_" gives an empty string, and the record
                                    // is skipped with a message.
                                    string strcid = Regex.Match(line1[7], @"(\d+)_").Groups[1].Value;
                                    if (string.IsNullOrEmpty(strcid))
                                    {
                                        backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "获取采购ID为空！");
                                        continue;
                                    }

                                    // Field 0 is the item's own id. A catid equal to "调用频繁" marks
                                    // a too-frequent call. The wait loop is entered only on that
                                    // exact value, then refetches every five seconds for as long
                                    // as catid still contains "频繁", with no limit on retries.
                                    StepTranferEntity step_dw = Helper.GetStepEntityFromUrl(line1[0]);
                                    if (step_dw.catid == "调用频繁")
                                    {
                                        while (step_dw.catid.Contains("频繁"))
                                        {
                                            backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "数据获取频繁，等候5秒...");
                                            Thread.Sleep(5000);
                                            step_dw = Helper.GetStepEntityFromUrl(line1[0]);
                                        }
                                    }

                                    // Without a main-image list nothing more is done for the
                                    // record: no folders are made, and no video or images are
                                    // fetched.
                                    if (step_dw.itemimages != null)
                                    {

                                        // The description is rebuilt to hold only images. Each URL
                                        // returned by Helper.GetHvtImgUrls becomes one img tag
                                        // with a 750px minimum width, and the old HTML is
                                        // discarded; with no URLs desc ends up empty.
                                        string[] imgsHvt = Helper.GetHvtImgUrls(step_dw.desc);
                                        step_dw.desc = "";
                                        foreach (string h in imgsHvt)
                                        {
                                            step_dw.desc += "<img style=\"min-width: 750.0px;\" src=\"" + h + "\" align=\"absmiddle\" />";
                                        }
                                        // Per-item folder. The subfolders pro (colour and SKU
                                        // images), tbi (main images), des (description and comment
                                        // images), avi (video) and cekimages all hang off it.
                                        string tpath = itemsDirTemp + "\\" + line1[0] + "\\";
                                        List<string> listFiles = new List<string>();

                                        // When field 0 and the id from field 7 differ, the second
                                        // item is fetched too. Its main images go to cekimages,
                                        // and its colour and SKU lists are used instead of the
                                        // first item's; when the ids match, the item's own colours
                                        // and SKUs are used.
                                        if (line1[0] != strcid)
                                        {
                                            string path1 = tpath + "cekimages\\";
                                            if (!Directory.Exists(path1))
                                            {
                                                Directory.CreateDirectory(path1);
                                            }
                                            // The second item gets the same wait-and-refetch
                                            // treatment for a too-frequent call as the first.
                                            StepTranferEntity step_cg = Helper.GetStepEntityFromUrl(strcid);
                                            if (step_cg.catid == "调用频繁")
                                            {
                                                while (step_cg.catid.Contains("频繁"))
                                                {
                                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, strcid + "数据获取频繁，等候5秒...");
                                                    Thread.Sleep(5000);
                                                    step_cg = Helper.GetStepEntityFromUrl(strcid);
                                                }
                                            }

                                            // A delisted second item ends the whole record with
                                            // continue, so the first item's video, main,
                                            // description and comment images are not fetched
                                            // either.
                                            if (step_cg.catid.Contains("下架"))
                                            {
                                                backgroundWorker_Url_UploadXJ.ReportProgress(0, strcid + "已下架...");
                                                continue;
                                            }

                                            // Any exception while queuing the second item's main
                                            // images, for example from a null itemimages list, is
                                            // swallowed and keeps whatever was queued up to that
                                            // point.
                                            try
                                            {
                                                int inti = 0;

                                                while (inti < step_cg.itemimages.Count)
                                                {
                                                    // File names come from the current time through
                                                    // Helper.GetTimeStamp; the short pause puts the next
                                                    // image's name at a later moment.
                                                    string path2 = path1 + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                                    System.Threading.Thread.Sleep(20);

                                                    // A URL already queued for this record keeps its
                                                    // first local path and is not queued a second time;
                                                    // the same test guards every queue step below.
                                                    if (!temp_imgs.Any(x => x.remoteAddress == step_cg.itemimages[inti]))
                                                    {
                                                        temp_imgs.Add(new Helper.singleImage(step_cg.itemimages[inti], path2));
                                                    }
                                                    inti++;
                                                }
                                            }
                                            catch
                                            {

                                            }

                                            listFiles.Clear();
                                            // Colour and SKU images are queued only when getFiles
                                            // finds no files under pro, so a pro folder that
                                            // already holds files gets nothing new queued.
                                            getFiles(new DirectoryInfo(tpath + "pro\\"), ref listFiles, false, false);
                                            if (listFiles.Count == 0)
                                            {
                                                if (step_cg.colorlist != null)
                                                {
                                                    for (int i = 0; i < step_cg.colorlist.Count; i++)
                                                    {
                                                        ColorSkuEntity subcolor = step_cg.colorlist[i];
                                                        string subcolorPath = subcolor.imagepath;
                                                        if (!string.IsNullOrEmpty(subcolorPath))
                                                        {
                                                            // A colour image is queued only when
                                                            // Helper.HttpUploadFile_TDYZ_NotTD returns true for
                                                            // it; otherwise the entry's imagepath is blanked.
                                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, step_cg.catid, ref tuMessage))
                                                            {
                                                                // URLs containing ".SS2" (in any case),
                                                                // "!!0-item_pic" or "XXXXXXXXXXX_!!" are never
                                                                // downloaded and get their imagepath cleared. The
                                                                // main and description images below use the same
                                                                // filter.
                                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                                {
                                                                    subcolor.imagepath = "";
                                                                }
                                                                else
                                                                {
                                                                    if (!Directory.Exists(tpath + "pro\\"))
                                                                    {
                                                                        Directory.CreateDirectory(tpath + "pro\\");
                                                                    }
                                                                    // Colour images are saved under pro with the
                                                                    // colour's name plus ".jpg" instead of a timestamp
                                                                    // name.
                                                                    string locapath1 = tpath + "pro\\" + subcolor.name + ".jpg";
                                                                    if (!temp_imgs.Any(y => y.remoteAddress == subcolor.imagepath))
                                                                    {
                                                                        temp_imgs.Add(new Helper.singleImage(subcolor.imagepath, locapath1));
                                                                    }

                                                                }
                                                            }
                                                            else
                                                            {
                                                                subcolor.imagepath = "";
                                                            }


                                                        }
                                                    }
                                                }
                                                // SKU images follow the same check and filter as
                                                // colour images but are named after skuName.
                                                if (step_cg.skulist != null)
                                                {
                                                    for (int i = 0; i < step_cg.skulist.Count; i++)
                                                    {
                                                        SkuEntity subcolor = step_cg.skulist[i];
                                                        string subcolorPath = subcolor.imagepath;
                                                        if (!string.IsNullOrEmpty(subcolorPath))
                                                        {
                                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, step_dw.catid, ref tuMessage))
                                                            {
                                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                                {
                                                                    subcolor.imagepath = "";
                                                                }
                                                                else
                                                                {
                                                                    string locapath1 = tpath + "pro\\" + subcolor.skuName + ".jpg";

                                                                    if (!temp_imgs.Any(y => y.remoteAddress == subcolor.imagepath))
                                                                    {
                                                                        temp_imgs.Add(new Helper.singleImage(subcolor.imagepath, locapath1));
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                subcolor.imagepath = "";
                                                            }


                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Same item on both sides: the colour and SKU images
                                            // come from the item itself, under the same
                                            // empty-pro-folder rule.
                                            listFiles.Clear();
                                            getFiles(new DirectoryInfo(tpath + "pro\\"), ref listFiles, false, false);
                                            if (listFiles.Count == 0)
                                            {
                                                if (step_dw.colorlist != null)
                                                {
                                                    for (int i = 0; i < step_dw.colorlist.Count; i++)
                                                    {
                                                        ColorSkuEntity subcolor = step_dw.colorlist[i];
                                                        string subcolorPath = subcolor.imagepath;
                                                        if (!string.IsNullOrEmpty(subcolorPath))
                                                        {
                                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, step_dw.catid, ref tuMessage))
                                                            {
                                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                                {
                                                                    subcolor.imagepath = "";
                                                                }
                                                                else
                                                                {
                                                                    if (!Directory.Exists(tpath + "pro\\"))
                                                                    {
                                                                        Directory.CreateDirectory(tpath + "pro\\");
                                                                    }
                                                                    string locapath1 = tpath + "pro\\" + subcolor.name + ".jpg";

                                                                    if (!temp_imgs.Any(y => y.remoteAddress == subcolor.imagepath))
                                                                    {
                                                                        temp_imgs.Add(new Helper.singleImage(subcolor.imagepath, locapath1));
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                subcolor.imagepath = "";
                                                            }


                                                        }
                                                    }
                                                }
                                                if (step_dw.skulist != null)
                                                {
                                                    for (int i = 0; i < step_dw.skulist.Count; i++)
                                                    {
                                                        SkuEntity subcolor = step_dw.skulist[i];
                                                        string subcolorPath = subcolor.imagepath;
                                                        if (!string.IsNullOrEmpty(subcolorPath))
                                                        {
                                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, step_dw.catid, ref tuMessage))
                                                            {
                                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                                {
                                                                    subcolor.imagepath = "";
                                                                }
                                                                else
                                                                {
                                                                    string locapath1 = tpath + "pro\\" + subcolor.skuName + ".jpg";

                                                                    if (!temp_imgs.Any(y => y.remoteAddress == subcolor.imagepath))
                                                                    {
                                                                        temp_imgs.Add(new Helper.singleImage(subcolor.imagepath, locapath1));
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                subcolor.imagepath = "";
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // The avi folder is created for every record that gets
                                        // this far, even when the item has no video.
                                        if (!Directory.Exists(tpath + "avi\\"))
                                        {
                                            Directory.CreateDirectory(tpath + "avi\\");
                                        }
                                        if (!string.IsNullOrEmpty(step_dw.videoRemoteUrl))
                                        {
                                            backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "——下载视频中...");
                                            string locaavipath = tpath + "avi\\" + Helper.GetTimeStamp(DateTime.Now) + ".mp4";
                                            // The video is downloaded right away, outside the
                                            // parallel image tasks. Its local path is stored on
                                            // the entity only when Helper.DownloadMp4 reports
                                            // success.
                                            if (Helper.DownloadMp4(step_dw.videoRemoteUrl, locaavipath))
                                            {
                                                step_dw.videioLocalAddress = locaavipath;
                                            }
                                        }
                                        //主图
                                        if (step_dw.itemimages != null)
                                        {
                                            // Filtered main-image URLs are removed from the list
                                            // rather than blanked, so the indexes used below refer
                                            // to the filtered list.
                                            step_dw.itemimages.RemoveAll(x => x.ToUpper().Contains(".SS2") || x.Contains("!!0-item_pic") || x.Contains("XXXXXXXXXXX_!!"));
                                        }
                                        if (!Directory.Exists(tpath + "tbi\\"))
                                        {
                                            Directory.CreateDirectory(tpath + "tbi\\");
                                        }
                                        listFiles.Clear();
                                        getFiles(new DirectoryInfo(tpath + "tbi\\"), ref listFiles, false, false);
                                        // Main images are queued only when tbi has no files. A URL
                                        // that fails the check is blanked in place rather than
                                        // removed, which keeps the positions of the rest.
                                        if (listFiles.Count == 0)
                                        {
                                            int i = 0;
                                            // step_dw.itemimages cannot be null here because of
                                            // the check at the top of this block.
                                            while (i < step_dw.itemimages.Count)
                                            {
                                                if (!Directory.Exists(tpath + "tbi\\"))
                                                {
                                                    Directory.CreateDirectory(tpath + "tbi\\");
                                                }
                                                string path2 = tpath + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                                System.Threading.Thread.Sleep(100);
                                                // Each main image is checked against the item's
                                                // catid; only a true result queues it under a
                                                // timestamp name in tbi.
                                                if (Helper.HttpUploadFile_TDYZ_NotTD(step_dw.itemimages[i], step_dw.catid, ref tuMessage))
                                                {
                                                    if (!temp_imgs.Any(y => y.remoteAddress == step_dw.itemimages[i]))
                                                    {
                                                        temp_imgs.Add(new Helper.singleImage(step_dw.itemimages[i], path2));
                                                    }

                                                }
                                                else
                                                {
                                                    step_dw.itemimages[i] = "";
                                                }

                                                i++;
                                            }
                                        }
                                        //描述
                                        listFiles.Clear();
                                        getFiles(new DirectoryInfo(tpath + "des\\"), ref listFiles, false, false);
                                        // Description images are queued only when des has no
                                        // files. Each non-empty URL from the rebuilt desc that
                                        // passes the check and the name filter is queued; desc
                                        // itself keeps pointing at the remote URLs.
                                        if (listFiles.Count == 0)
                                        {
                                            string[] imags = Helper.GetHvtImgUrls(step_dw.desc);
                                            for (int i = 0; i < imags.Length; i++)
                                            {
                                                string sub = imags[i];
                                                if (!string.IsNullOrEmpty(sub))
                                                {
                                                    if (Helper.HttpUploadFile_TDYZ_NotTD(sub, step_dw.catid, ref tuMessage) && !sub.ToUpper().Contains(".SS2") && !sub.Contains("!!0-item_pic") && !sub.Contains("XXXXXXXXXXX_!!"))
                                                    {
                                                        if (!Directory.Exists(tpath + "des\\"))
                                                        {
                                                            Directory.CreateDirectory(tpath + "des\\");
                                                        }
                                                        string tpath1 = tpath + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                                        System.Threading.Thread.Sleep(100);
                                                        if (!temp_imgs.Any(y => y.remoteAddress == sub))
                                                        {
                                                            temp_imgs.Add(new Helper.singleImage(sub, tpath1));
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        #region comment & headpic
                                        listFiles.Clear(); getFiles(new DirectoryInfo(tpath + "des\\"), ref listFiles, false, true);

                                        List<CommentEntity> listCt = new List<CommentEntity>();
                                        // Comments fetched for field 0 supply their pictures.
                                        // These are queued under des with an ".mjx" extension
                                        // instead of ".jpg".
                                        Helper.get_HeadPic_Commemt(line1[0], out listCt);
                                        foreach (CommentEntity citem in listCt)
                                        {
                                            foreach (string subPic0 in citem.listPath)
                                            {
                                                string path0Loca = tpath + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".mjx";
                                                System.Threading.Thread.Sleep(100);
                                                // A comment picture is queued only when the check
                                                // passes and its URL was not already queued from
                                                // this record's main, colour, SKU or description
                                                // images.
                                                if (Helper.HttpUploadFile_TDYZ_NotTD(subPic0, step_dw.catid, ref tuMessage) && !temp_imgs.Any(y => y.remoteAddress == subPic0))
                                                {
                                                    temp_imgs.Add(new Helper.singleImage(subPic0, path0Loca));
                                                }
                                            }
                                        }
                                        #endregion
                                        #region 批量下载图片
                                        // Batches of ten: num is the end index and i the start, so
                                        // Take(num).Skip(i) yields items i to num-1. For 23 queued
                                        // images the batches hold items 0–9, 10–19 and 20–22,
                                        // giving three tasks.
                                        List<List<Helper.singleImage>> listper = new List<List<Helper.singleImage>>();
                                        ;
                                        int num = 10;
                                        for (int i = 0; i < temp_imgs.Count; i += 10)
                                        {
                                            List<Helper.singleImage> subi = new List<Helper.singleImage>();
                                            subi = temp_imgs.Take(num).Skip(i).ToList();
                                            num += 10;
                                            listper.Add(subi);
                                        }
                                        // Each batch gets its own Helper.DownLoadList and an
                                        // unstarted Task bound to that list's DownloadImage, so no
                                        // two tasks share a list.
                                        listTask_imgs.Clear();
                                        for (int i = 0; i < listper.Count; i++)
                                        {
                                            List<Helper.singleImage> sub = listper[i];
                                            Helper.DownLoadList dl = new Helper.DownLoadList();
                                            dl.listImages = sub;
                                            Task task = new Task(dl.DownloadImage);
                                            listTask_imgs.Add(task);
                                        }
                                        // The tasks are started one by one with a progress line
                                        // whose thread number counts from 1. The worker then loops
                                        // on IsCompleted until every task has finished, so the
                                        // next record never overlaps this one's downloads.
                                        for (int i = 0; i < listTask_imgs.Count; i++)
                                        {
                                            backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "-在线程" + Convert.ToString(i + 1) + "下载中...");
                                            listTask_imgs[i].Start();
                                        }
                                        while (listTask_imgs.Any(x => ! x.IsCompleted));
                                        #endregion
                                    }

                                }

                            }

                        }
                        // The output starts with the file's first segment, copied unchanged.
                        // Take(1)...[0] needs at least one segment, so an empty temp file throws
                        // here and the exception leaves DoWork.
                        string outLine = listItemUtlCont.Take(1).ToList()[0];
                        // Every 9- or 10-field record is appended again as "##" followed by its
                        // first nine fields, each ending in "@@". Segments of any other size are
                        // left out of the output.
                        foreach (string sub1 in listItemUtlCont)
                        {
                            List<string> line1 = sub1.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (line1.Count == 10)
                            {
                                // Field 9 is treated as a label list only when it has 1 to 39
                                // characters. A longer 10-field record is written back without a
                                // tenth field.
                                if (line1[9].Length < 40 && line1[9].Length > 0)
                                {
                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, line1[0] + "开始采集标题！");
                                    // Labels separated by "*" are split, and the price and
                                    // quantity parts of field 7 are read; for "12345_9.9-100" the
                                    // two captures are "9.9" and "100".
                                    List<String> listLbsSrc = line1[9].Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    Regex rex = new Regex(@"_([^-]{1,8})-([^-]{1,8})");
                                    string listPrice0 = rex.Match(line1[7]).Groups[1].Value;
                                    string listQuality0 = rex.Match(line1[7]).Groups[2].Value;
                                    List<SearchEntiry> listSearch = new List<SearchEntiry>();

                                    List<string> listLbTmp = new List<string>();
                                    // Titles are collected from listSearch without duplicates and
                                    // become field 9, joined by "222333", the separator the second
                                    // mode splits on.
                                    foreach (SearchEntiry sub5 in listSearch)
                                    {
                                        if (!listLbTmp.Contains(sub5.title))
                                        {
                                            listLbTmp.Add(sub5.title);
                                        }
                                    }
                                    outLine += "##";
                                    for (int j = 0; j < 9; j++)
                                    {
                                        outLine += line1[j] + "@@";
                                    }
                                    outLine += Program.Join(listLbTmp, "222333");
                                }
                                else
                                {
                                    outLine += "##";
                                    for (int j = 0; j < 9; j++)
                                    {
                                        outLine += line1[j] + "@@";
                                    }
                                }
                            }
                            else if (line1.Count == 9)
                            {
                                outLine += "##";
                                for (int j = 0; j < 9; j++)
                                {
                                    outLine += line1[j] + "@@";
                                }
                            }


                        }

                        // The rebuilt text is appended to the ".mx" file with the same base name,
                        // which is created if missing. The temp file is deleted only after the
                        // write succeeds; any error is swallowed and leaves the temp file in
                        // place.
                        try
                        {
                            using (StreamWriter str = new StreamWriter(sub0.Replace(".mxtemp1", ".mx"), true, Encoding.Unicode))
                            {
                                str.Write(outLine);
                            }

                            File.Delete(sub0);
                            backgroundWorker_Url_UploadXJ.ReportProgress(0, sub0 + "处理完毕！");
                        }
                        catch
                        {
                        }
                    }

                }

                return;
            }

            // Second mode: parses the ".mx" file named in txtPath_TU_JX without fetching anything
            // online, builds one entity per 9- or 10-field record, and returns.
            if (Rad_Upload_Dispatch_JX_CL.Checked)
            {
                string tempFCont = "";
                using (StreamReader str = new StreamReader(txtPath_TU_JX.Text, Encoding.Unicode))
                {
                    tempFCont = str.ReadToEnd();
                }
                List<string> listItemUtlCont = tempFCont.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // "D:\p\job.mx" maps to the folder "D:\p\job\", matching the item folders the
                // third mode builds.
                string itemsDirTemp = txtPath_TU_JX.Text.Replace(".mx", "\\");

                List<StepTranferEntity> listcat = new List<StepTranferEntity>();
                foreach (string sub1 in listItemUtlCont)
                {
                    // The segment equal to the global nickname is skipped; any other segment
                    // without "@@" falls out at the field-count check.
                    if (sub1 == HelperGlobal.global_nickname)
                    {
                        continue;
                    }
                    List<string> line1 = sub1.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    if (line1.Count != 1)
                    {
                        if (line1.Count == 9 || line1.Count == 10)
                        {
                            // Only fields 0, 1, 7 and 9 are read into the entity.
                            StepTranferEntity ss = new StepTranferEntity();
                            ss.title = line1[1].ToString();
                            ss.outid = line1[0].ToString();
                            // One regex splits field 7 into the second id and the price part:
                            // "12345_9.9-100" gives outid_cg "12345" and priceText "9.9". A field
                            // that does not match leaves both empty.
                            Regex rex = new Regex(@"(\d+)_([^-]{1,8})-([^-]{1,8})");
                            ss.outid_cg = rex.Match(line1[7]).Groups[1].Value;
                            ss.priceText = rex.Match(line1[7]).Groups[2].Value;
                            if (line1.Count == 10)
                            {
                                // Field 9 holds titles joined by "222333". If any title contains
                                // "<", the usable list is set empty, while listTitles_LB_Raw still
                                // keeps every split title. Split followed by ToList never returns
                                // null, so the null test always passes.
                                List<string> listtitle3 = line1[9].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                if (listtitle3 != null)
                                {
                                    if (!Program.Join(listtitle3, "").Contains("<"))
                                    {
                                        ss.listTitles_LB = listtitle3;
                                    }
                                    else
                                    {
                                        ss.listTitles_LB = new List<string>();
                                    }
                                }
                                ss.listTitles_LB_Raw = new List<string>();
                                foreach (string x in listtitle3)
                                {
                                    ss.listTitles_LB_Raw.Add(x);
                                }
                            }
                            listcat.Add(ss);
                        }
                    }

                }
                // listJX is replaced, not merged, with the entities parsed from the file.
                this.listJX = listcat;

                return;
            }
            // Third mode works on listId_For_Upload; when that list is empty the method ends
            // without touching listJX.
            if (listId_For_Upload.Count > 0)
            {
                int ji = 0;
                if (!Rad_Upload_Dispatch_JX_CL.Checked)
                {
                    // Unless cek_Filter is checked, ids already uploaded by any shop in the same
                    // group as strNickName are dropped. Helper.bSqlite_server picks which database
                    // context is queried.
                    if (!cek_Filter.Checked)
                    {
                        backgroundWorker_Url_UploadXJ.ReportProgress(0, "清除同组店铺上传过的产品...");
                        List<string> listNickName = new List<string>();
                        if (!Helper.bSqlite_server)
                        {
                            ShopNicks nick = Helper.db.ShopNicks.First(x => x.NickName == strNickName);
                            // The group comes from the first ShopNicks row for strNickName, which
                            // throws if there is none. Every nickname with the same GroupID,
                            // strNickName included, is collected.
                            listNickName = (from x in Helper.db.ShopNicks where x.GroupID == nick.GroupID select x.NickName).ToList();
                        }
                        else
                        {
                            ShopNicks_sqlite nick = Helper.db_sqlite.ShopNicks_sqlite.First(x => x.NickName == strNickName);
                            listNickName = (from x in Helper.db_sqlite.ShopNicks_sqlite where x.GroupID == nick.GroupID select x.NickName).ToList();
                        }

                        int intidel1 = 0;
                        // The loop walks a ToArray copy, so ids can be removed from
                        // listId_For_Upload during the loop without breaking enumeration.
                        foreach (string sub in listId_For_Upload.ToArray())
                        {
                            if (!Helper.bSqlite_server)
                            {
                                // An id is removed when the history holds at least one row with
                                // that offer id under any nickname of the group; each removal is
                                // counted for the report.
                                if (Helper.db.History_Upload_1688.Where(x => listNickName.Contains(x.nickname) && x.offerid == sub).Count() > 0)
                                {
                                    intidel1 += 1;
                                    listId_For_Upload.Remove(sub);
                                }
                            }
                            else
                            {
                                if (Helper.db_sqlite.History_Upload_1688_sqlite.Where(x => listNickName.Contains(x.nickname) && x.offerid == sub).Count() > 0)
                                {
                                    intidel1 += 1;
                                    listId_For_Upload.Remove(sub);
                                }
                            }




                        }
                        backgroundWorker_Url_UploadXJ.ReportProgress(0, "清除同组店铺产品共" + intidel1 + "个");
                    }

                }



                backgroundWorker_Url_UploadXJ.ReportProgress(0, "开始进行类目匹配...");
                // iii collects the matches that will be packaged: automatic category matches, all
                // of dic0, or items picked in the dialog.
                List<NewTitleMatch_Taobao> iii = new List<NewTitleMatch_Taobao>();

                // dic0 groups matches under a Name_Value key whose t1 is compared with category
                // ids below. Helper.getCategoryID_Name fills it through ref, one call per
                // remaining id.
                Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dic0 = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
                int tip0 = 0;
                foreach (string subpro in listId_For_Upload)
                {
                    tip0++;
                    Helper.getCategoryID_Name(subpro, ref dic0);

                    // Progress is the share of ids processed, using integer division: the third of
                    // eight ids reports 3*100/8 = 37.
                    backgroundWorker_Url_UploadXJ.ReportProgress(tip0 * 100 / listId_For_Upload.Count);



                }


                #region 屏蔽
                // Removes matches whose OldTitle contains any word in listmg2. dic0_bak copies
                // every key and list first, so the loop walks the copies while RemoveAll shrinks
                // the original lists in dic0, found by t1 and t2.
                if (!Rad_Upload_Dispatch_JX_CL.Checked && !Rad_Upload_Dispatch_JX.Checked)
                {
                    List<string> listmg2 = new List<string>();
                    Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dic0_bak = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
                    foreach (var sub0 in dic0)
                    {
                        Name_Value nn = new Name_Value() { t1 = sub0.Key.t1, t2 = sub0.Key.t2 };
                        var vt = sub0.Value.ToArray().ToList();
                        dic0_bak.Add(nn, vt);
                    }
                    foreach (var sub1 in dic0_bak)
                    {
                        foreach (var sub in sub1.Value)
                        {

                            if (listmg2.Any(x => sub.OldTitle.Contains(x)))
                            {
                                KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> one2 =
                                        dic0.First(x => x.Key.t1 == sub1.Key.t1 && x.Key.t2 == sub1.Key.t2);
                                List<NewTitleMatch_Taobao> thisv2 = one2.Value.Where(x => listmg2.Any(y => x.OldTitle.Contains(y))).ToList();
                                if (thisv2.Count > 0)
                                {
                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, "删除违规产品" + thisv2.Count + "条");
                                    one2.Value.RemoveAll(x => listmg2.Any(y => x.OldTitle.Contains(y)));


                                }

                            }

                        }
                    }

                    backgroundWorker_Url_UploadXJ.ReportProgress(0, "违规产品检测完毕...");
                }
                #endregion



                if (!Rad_Upload_Dispatch_JX_CL.Checked)
                {
                    //超类匹配
                    if (!Helper.bSqlite_server)
                    {
                        // Matches in categories the shop has rows for with itype 0 are taken
                        // directly. For each such row, the first dic0 entry with that category id
                        // as t1 moves into iii and leaves dic0, so only the remaining categories
                        // reach the dialog.
                        foreach (var subcat in Helper.db.NickCategory.Where(x => x.nickname == strNickName && x.itype == 0))
                        {
                            var v = dic0.FirstOrDefault(x => x.Key.t1 == subcat.tbcategoryid);
                            // FirstOrDefault returns a default pair when nothing matches, which
                            // the key test rules out.
                            if (v.Key != null)
                            {
                                iii.AddRange(v.Value);

                                dic0.Remove(v.Key);

                            }
                        }
                    }
                    else
                    {
                        foreach (var subcat in Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == strNickName && x.itype == 0))
                        {
                            var v = dic0.FirstOrDefault(x => x.Key.t1 == subcat.tbcategoryid);
                            if (v.Key != null)
                            {
                                iii.AddRange(v.Value);

                                dic0.Remove(v.Key);

                            }
                        }
                    }

                }
                else
                {
                    // In this case every match in dic0 goes into iii with no category lookup.
                    foreach (KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> kvp in dic0)
                    {
                        iii.AddRange(kvp.Value);
                    }
                }





                if (!Rad_Upload_Dispatch_JX_CL.Checked)
                {
                    // The dialog is made, shown and disposed on the window's own thread, not on the
                    // worker's.
                    Invoke((MethodInvoker)delegate
                    {
                        // The dialog receives the categories still in dic0. It is shown only if it
                        // has rows, and its checked items are added only on OK. Invoke blocks the
                        // worker until the delegate returns.
                        Form_Category_Dispatch seld = new Form_Category_Dispatch();

                        seld.setWords(dic0, strNickName);
                        if (seld.getRowCount() > 0)
                        {
                            if (seld.ShowDialog() == DialogResult.OK)
                            {
                                iii.AddRange(seld.CheckItemIdList);
                            }
                        }
                        // Ignored ids are reported as "id=..." lines after "igron:", whether or
                        // not the dialog was shown.
                        List<string> listrr = new List<string>();
                        foreach (string sub0 in seld.IgronItemIdList)
                        {
                            listrr.Add("id=" + sub0);
                        }
                        backgroundWorker_Url_UploadXJ.ReportProgress(0, "igron:\r\n" + Program.Join(listrr, "\r\n"));
                        seld.Dispose();
                    });
                }
                {

                    // This block runs in every case. It fetches each matched item, builds its
                    // folders and images, and collects the finished entities in listcat.
                    List<StepTranferEntity> listcat = new List<StepTranferEntity>();
                    backgroundWorker_Url_UploadXJ.ReportProgress(0, "类目匹配完毕，开始制作数据包...");

                    foreach (NewTitleMatch_Taobao subpro in iii)
                    {
                        // Same wait-and-refetch rule for a too-frequent call as in the first mode.
                        StepTranferEntity gt = Helper.GetStepEntityFromUrl(subpro.itemid);
                        if (gt.catid == "调用频繁")
                        {
                            while (gt.catid.Contains("频繁"))
                            {
                                backgroundWorker_Url_UploadXJ.ReportProgress(0, subpro.itemid + "数据获取频繁，等候5秒...");
                                Thread.Sleep(5000);
                                gt = Helper.GetStepEntityFromUrl(subpro.itemid);
                            }
                        }


                        // sourceId0 stays empty when no grid row or map entry matches.
                        string sourceId0 = "";
                        if (!Rad_Upload_Dispatch_JX_CL.Checked)
                        {
                            // The grid row whose column 1 equals the item id gives the source id
                            // in column 3. The source's images, description, category, colours,
                            // SKUs, prices and quantity then replace the matched item's, while
                            // title and outid stay from the matched item.
                            foreach (DataGridViewRow s in dataGridViewProduct_JX.Rows)
                            {
                                if (s.Cells[1].Value.ToString() == subpro.itemid)
                                {
                                    sourceId0 = s.Cells[3].Value.ToString();
                                    break;
                                }
                            }

                            StepTranferEntity gtt = Helper.GetStepEntityFromUrl(sourceId0);
                            if (gtt.catid == "调用频繁")
                            {
                                while (gtt.catid.Contains("频繁"))
                                {
                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, sourceId0 + "数据获取频繁，等候5秒...");
                                    Thread.Sleep(5000);
                                    gtt = Helper.GetStepEntityFromUrl(sourceId0);
                                }
                            }
                            gt.itemimages = gtt.itemimages;
                            gt.desc = gtt.desc;
                            gt.catid = gtt.catid;
                            gt.colorlist = gtt.colorlist;
                            gt.skulist = gtt.skulist;
                            gt.priceText = gtt.priceText;
                            gt.qualityText = gtt.qualityText;
                            gt.skupriceList = gtt.skupriceList;
                        }
                        else
                        {
                            // Here the source id comes from dic_item_itemcg, and the fetched
                            // item's own data is kept as it is.
                            if (dic_item_itemcg.ContainsKey(subpro.itemid))
                            {
                                sourceId0 = dic_item_itemcg[subpro.itemid];
                            }
                        }

                        string[] imgsHuv0 = Helper.GetHvtImgUrls(gt.desc);
                        gt.desc = "";
                        foreach (string h in imgsHuv0)
                        {
                            gt.desc += "<img style=\"min-width: 750.0px;\" src=\"" + h + "\" align=\"absmiddle\" />";
                        }
                        // Checks run in this order: delisted category, then empty catid, title or
                        // rebuilt desc, then no main images. Each failure leaves the item out,
                        // increments ji and reports ji*100/listId_For_Upload.Count; the second
                        // skip out of five ids reports 40.
                        if (gt.catid.IndexOf("下架") != -1)
                        {
                            ji++;
                            backgroundWorker_Url_UploadXJ.ReportProgress(ji * 100 / listId_For_Upload.Count,
                                        subpro.itemid + "——产品已下架!");
                        }
                        else if (gt.catid == "" || gt.title == "" || gt.desc == "")
                        {
                            ji++;
                            backgroundWorker_Url_UploadXJ.ReportProgress(ji * 100 / listId_For_Upload.Count,
                                        subpro.itemid + "——获取产品为空!");
                        }
                        else if (gt.itemimages.Count == 0)
                        {
                            ji++;
                            backgroundWorker_Url_UploadXJ.ReportProgress(ji * 100 / listId_For_Upload.Count,
                                        subpro.itemid + "——获取产品主图为空!");
                        }
                        else
                        {
                            // The item folder is the ".mx" path without its extension plus outid:
                            // "D:\p\job.mx" with outid "555" gives "D:\p\job\555\".
                            string tpath = txtPath_TU_JX.Text.Replace(".mx", "") + "\\" + gt.outid + "\\";
                            // Filtered URLs are removed before downloading, so the loop below
                            // never tries them.
                            gt.itemimages.RemoveAll(x => x.ToUpper().Contains(".SS2") || x.Contains("!!0-item_pic") || x.Contains("XXXXXXXXXXX_!!"));

                            if (!Directory.Exists(tpath + "tbi\\"))
                            {
                                Directory.CreateDirectory(tpath + "tbi\\");
                            }
                            List<string> listFiles = new List<string>();
                            listFiles.Clear();
                            getFiles(new DirectoryInfo(tpath + "tbi\\"), ref listFiles, false, false);
                            // Unlike the first mode, images are downloaded synchronously here and
                            // the entity's entries are rewritten. This runs only when tbi has no
                            // files; otherwise the remote URLs stay in itemimages.
                            if (listFiles.Count == 0)
                            {
                                int ert = 0;
                                for (int i = 0; i < gt.itemimages.Count; i++)
                                {
                                    if (!Directory.Exists(tpath + "tbi\\"))
                                    {
                                        Directory.CreateDirectory(tpath + "tbi\\");
                                    }
                                    string path2 = tpath + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                    System.Threading.Thread.Sleep(100);
                                    // Both the check and Helper.DownloadImage must succeed for an
                                    // entry to become its local path; any other outcome blanks it.
                                    if (Helper.HttpUploadFile_TDYZ_NotTD(gt.itemimages[i], gt.catid, ref tuMessage))
                                    {
                                        if (Helper.DownloadImage(gt.itemimages[i], path2, false))
                                        {
                                            gt.itemimages[i] = path2;
                                            ert++;
                                        }
                                        else
                                        {
                                            gt.itemimages[i] = "";
                                        }
                                    }
                                    else
                                    {
                                        gt.itemimages[i] = "";
                                    }
                                }
                                // ert counts successful downloads; when none succeeded, the item
                                // is reported and skipped with continue.
                                if (ert == 0)
                                {
                                    ji++;
                                    backgroundWorker_Url_UploadXJ.ReportProgress(ji * 100 / listId_For_Upload.Count,
                                                        subpro.itemid + "——获取产品主图为空!");
                                    continue;
                                }
                            }
                            listFiles.Clear();
                            getFiles(new DirectoryInfo(tpath + "pro\\"), ref listFiles, false, false);
                            // Colour and SKU images follow the first mode's check and filter. Each
                            // imagepath ends as the local file path after a successful
                            // Helper.DownloadImage, or as "" after any rejection or failure.
                            if (listFiles.Count == 0)
                            {
                                if (gt.colorlist != null)
                                {
                                    for (int i = 0; i < gt.colorlist.Count; i++)
                                    {
                                        ColorSkuEntity subcolor = gt.colorlist[i];
                                        string subcolorPath = subcolor.imagepath;
                                        if (!string.IsNullOrEmpty(subcolorPath))
                                        {
                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, gt.catid, ref tuMessage))
                                            {
                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                {
                                                    subcolor.imagepath = "";
                                                }
                                                else
                                                {
                                                    if (!Directory.Exists(tpath + "pro\\"))
                                                    {
                                                        Directory.CreateDirectory(tpath + "pro\\");
                                                    }
                                                    string locapath1 = tpath + "pro\\" + subcolor.name + ".jpg";
                                                    if (Helper.DownloadImage(subcolor.imagepath, locapath1, false))
                                                    {
                                                        subcolor.imagepath = locapath1;
                                                    }
                                                    else
                                                    {
                                                        subcolor.imagepath = "";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                subcolor.imagepath = "";
                                            }


                                        }
                                    }
                                }
                                if (gt.skulist != null)
                                {
                                    for (int i = 0; i < gt.skulist.Count; i++)
                                    {
                                        SkuEntity subcolor = gt.skulist[i];
                                        string subcolorPath = subcolor.imagepath;
                                        if (!string.IsNullOrEmpty(subcolorPath))
                                        {
                                            if (Helper.HttpUploadFile_TDYZ_NotTD(subcolorPath, gt.catid, ref tuMessage))
                                            {
                                                if (subcolorPath.ToUpper().Contains(".SS2") || subcolorPath.Contains("!!0-item_pic") || subcolorPath.Contains("XXXXXXXXXXX_!!"))
                                                {
                                                    subcolor.imagepath = "";
                                                }
                                                else
                                                {

                                                    // SKU images are saved under pro with the SKU name
                                                    // as the file name.
                                                    string locapath1 = tpath + "pro\\" + subcolor.skuName + ".jpg";
                                                    if (Helper.DownloadImage(subcolor.imagepath, locapath1, false))
                                                    {
                                                        subcolor.imagepath = locapath1;
                                                    }
                                                    else
                                                    {
                                                        subcolor.imagepath = "";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                subcolor.imagepath = "";
                                            }

                                        }
                                    }
                                }
                            }

                            listFiles.Clear();
                            getFiles(new DirectoryInfo(tpath + "des\\"), ref listFiles, false, false);
                            if (listFiles.Count == 0)
                            {
                                // Description images are saved to des with timestamp names while
                                // desc keeps the remote URLs; the result of each download is not
                                // checked.
                                string[] imags = Helper.GetHvtImgUrls(gt.desc);
                                foreach (string sub in imags)
                                {
                                    if (!string.IsNullOrEmpty(sub))
                                    {
                                        if (Helper.HttpUploadFile_TDYZ_NotTD(sub, gt.catid, ref tuMessage) && !sub.ToUpper().Contains(".SS2") && !sub.Contains("!!0-item_pic") && !sub.Contains("XXXXXXXXXXX_!!"))
                                        {
                                            if (!Directory.Exists(tpath + "des\\"))
                                            {
                                                Directory.CreateDirectory(tpath + "des\\");
                                            }
                                            string willpath = tpath + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                            System.Threading.Thread.Sleep(100);
                                            Helper.DownloadImage(sub, willpath, false);

                                        }

                                    }

                                }
                            }


                            // The source id is recorded on the entity. When it differs from outid,
                            // the source's main images are downloaded into cekimages.
                            gt.outid_cg = sourceId0;



                            if (gt.outid != gt.outid_cg)
                            {
                                string path1 = tpath + "cekimages\\";
                                if (!Directory.Exists(path1))
                                {
                                    Directory.CreateDirectory(path1);
                                }
                                // The source is refetched with the same wait loop for a
                                // too-frequent call.
                                StepTranferEntity gtc = Helper.GetStepEntityFromUrl(gt.outid_cg);
                                if (gtc.catid == "调用频繁")
                                {
                                    while (gtc.catid.Contains("频繁"))
                                    {
                                        backgroundWorker_Url_UploadXJ.ReportProgress(0, gt.outid_cg + "数据获取频繁，等候5秒...");
                                        Thread.Sleep(5000);
                                        gtc = Helper.GetStepEntityFromUrl(gt.outid_cg);
                                    }
                                }
                                // A delisted source drops the item from listcat, even though its
                                // own images are already on disk.
                                if (gtc.catid.Contains("下架"))
                                {
                                    backgroundWorker_Url_UploadXJ.ReportProgress(0, gt.outid_cg + "已下架...");
                                    continue;
                                }

                                // Errors here are swallowed, so a null image list or a failing
                                // download only stops the copying into cekimages.
                                try
                                {
                                    for (int i = 0; i < gtc.itemimages.Count; i++)
                                    {
                                        string path1_loca = path1 + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                        System.Threading.Thread.Sleep(100);
                                        Helper.DownloadImage(gtc.itemimages[i], path1_loca, false);
                                    }
                                }
                                catch
                                {

                                }
                            }


                            // The grid row for outid can supply a new title from column 5. It
                            // replaces the fetched title only when longer than ten characters; a
                            // null or shorter value keeps the fetched one.
                            foreach (DataGridViewRow s in dataGridViewProduct_JX.Rows)
                            {
                                if (s.Cells[1].Value.ToString() == gt.outid)
                                {
                                    if (s.Cells[5].Value == null)
                                    {
                                        break;
                                    }
                                    if (s.Cells[5].Value.ToString().Length <= 10)
                                    {
                                        break;
                                    }
                                    gt.title = s.Cells[5].Value.ToString();
                                    break;
                                }
                            }
                            // Only entities with a non-empty title are kept.
                            if (!string.IsNullOrEmpty(gt.title))
                            {
                                listcat.Add(gt);
                            }


                        }
                    }
                    listJX = new List<StepTranferEntity>();
                    // listJX ends up holding only the entities that passed every check in this
                    // pass.
                    this.listJX = listcat;
                }



            }
        }

    }
}
