/*
 * Runs the background job behind a product-listing form, in one of three modes chosen by radio
 * buttons. In file-making mode it takes the ticked grid rows and drops ids that any shop in the
 * current nickname's group already uploaded. It then fetches each product, queues its main, SKU,
 * description and review images for parallel download, and appends one "##"-ended record per
 * product, with prices and a listing schedule, to the path in txtPath_TU_JXPH. In read-back mode
 * it parses such a file into listJX instead. Otherwise it dedupes listId_For_Upload, groups the
 * ids by category, puts preferred categories first, lets the user pick from the rest in a dialog,
 * then downloads images one by one into listJX.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Management;
using LinqToDB;

namespace DraroRo
{
    public partial class FormData2 : Form
    {
        /// <summary>
        /// Makes a name usable as a file name by replacing every character that
        /// Path.GetInvalidFileNameChars reports with an underscore, so "Red/Blue" becomes
        /// "Red_Blue". Null or empty input comes back unchanged, and callers then build a path that
        /// ends in just ".jpg". Distinct names that differ only in such characters map to the same
        /// file name.
        /// </summary>
        private static string ToImageFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread and reads the form's controls directly from there.
        /// All progress text goes through backgroundWorker_Url_UploadPH.ReportProgress. Results
        /// leave through listJX, listId_For_Upload, the ClientTask table and, in file-making mode,
        /// the appended file.
        /// </summary>
        private void backgroundWorker_Url_Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            // File-making mode. The else branch either reads a file back or builds listJX from
            // listId_For_Upload.
            if (rad_CreateFile_PLPH.Checked == true)
            {
                //listId_For_Upload获得要制作的AliId 的list

                #region 处理掉重复，删除店铺组已上传的数据

                listId_For_Upload.Clear();
                // Holds one SearchEntiry per ticked row. It is the work list for the download loop
                // and later supplies the purchase id and price for each output record, so an entry
                // removed here never reaches the file.
                List<SearchEntiry> ListUsefulEntity = new List<SearchEntiry>();
                // Collects ids found delisted while fetching. After the file is built, their
                // ClientTask rows get the same bPP update as the written products.
                List<string> listIdJunDelete = new List<string>();

                // Column layout this loop relies on: cell 0 is the tick box and must hold a bool,
                // cell 1 the item id, cell 2 a price text that decimal.Parse accepts, cell 3 the
                // purchase id and cell 5 a title.
                foreach (DataGridViewRow item in dataGridViewProduct_JXPH.Rows)
                {
                    if ((bool)item.Cells[0].Value == true)
                    {
                        SearchEntiry sub = new SearchEntiry();
                        sub.title = item.Cells[5].Value.ToString();
                        sub.itemid = item.Cells[1].Value.ToString();
                        sub.itemid_cg = item.Cells[3].Value.ToString();
                        sub.price = decimal.Parse(item.Cells[2].Value.ToString());
                        ListUsefulEntity.Add(sub);
                        // listId_For_Upload mirrors ListUsefulEntity by item id. The dedupe below
                        // removes from both, and its Count is the progress denominator.
                        listId_For_Upload.Add(item.Cells[1].Value.ToString());
                    }
                }

                // With nothing ticked the job ends here: no file is written and listJX keeps its
                // previous value.
                if (ListUsefulEntity.Count == 0)
                {
                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, "没有数据...");
                    return;
                }
                else
                {
                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, ListUsefulEntity.Count + "条数据待处理！");
                }


                // Counts products rejected as delisted or empty. It gives the progress percentage
                // end*100/listId_For_Upload.Count.
                int end = 0;

                #region 预处理去重

                int count_delete = 0;

                this.backgroundWorker_Url_UploadPH.ReportProgress(0, "清除同组店铺上传过的产品...");
                List<string> listNickName = new List<string>();
                // Collects every nickname that shares a GroupID with strNickName, using the SQL
                // Server context or the SQLite one as Helper.bSqlite_server selects. First
                // requires strNickName to exist in the shop table. The same two-way database
                // choice repeats for every database access below.
                if (Helper.bSqlite_server == false)
                {
                    ShopNicks nick = Helper.db.ShopNicks.First(x => x.NickName == strNickName);
                    foreach (var sub in Helper.db.ShopNicks.Where(x => x.GroupID == nick.GroupID).ToList())
                    {
                        listNickName.Add(sub.NickName);
                    }
                }
                else
                {
                    ShopNicks_sqlite nick = Helper.db_sqlite.ShopNicks_sqlite.First(x => x.NickName == strNickName);
                    foreach (var sub in Helper.db_sqlite.ShopNicks_sqlite.Where(x => x.GroupID == nick.GroupID).ToList())
                    {
                        listNickName.Add(sub.NickName);
                    }
                }

                // Iterates over an array copy because matching ids are removed from
                // listId_For_Upload inside the loop, and removing from a List while foreach walks
                // it throws.
                string[] arr_temp_000 = listId_For_Upload.ToArray();

                foreach (string sub in arr_temp_000)
                {
                    if (Helper.bSqlite_server == false)
                    {
                        // An id counts as already uploaded when any group nickname has a history
                        // row with that offer id. It is then dropped from both lists and counted
                        // in count_delete.
                        if (Helper.db.History_Upload_1688.Count(x => listNickName.Contains(x.nickname) && x.offerid == sub) > 0)
                        {
                            count_delete++;
                            listId_For_Upload.Remove(sub);
                            ListUsefulEntity.RemoveAll(x => x.itemid == sub);
                        }
                    }
                    else
                    {
                        if (Helper.db_sqlite.History_Upload_1688_sqlite.Count(x => listNickName.Contains(x.nickname) && x.offerid == sub) > 0)
                        {
                            count_delete++;
                            listId_For_Upload.Remove(sub);
                            ListUsefulEntity.RemoveAll(x => x.itemid == sub);
                        }
                    }

                }

                this.backgroundWorker_Url_UploadPH.ReportProgress(0, "清除同组店铺产品共" + count_delete + "个");
                #endregion

                #endregion

                this.backgroundWorker_Url_UploadPH.ReportProgress(0, "制作数据包...");


                // Finished products collected for output. The loop stops early once this list
                // reaches numFileProductCountPH.
                List<StepTranferEntity> k = new List<StepTranferEntity>();

                foreach (SearchEntiry aliid in ListUsefulEntity)
                {
                    // Both lists are rebuilt for each product, so each product's images are
                    // deduplicated and fully downloaded before the next product is fetched.
                    List<Task> taskList = new List<Task>();//表示线程
                    List<Helper.singleImage> _listSingleImg = new List<Helper.singleImage>();//所有图片用的链表




                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, aliid.itemid + "图片下载中...");
                    // Fetches the supplier product. GetStepEntityFromUrl reports rate limiting and
                    // delisting through text in catid, which the checks below test.
                    StepTranferEntity step = Helper.GetStepEntityFromUrl(aliid.itemid);//采到数据，存到变量

                    // Per-product folder beside the output file. With txtPath_TU_JXPH
                    // "D:\out\a.mxtemp2" and item 123 it is "D:\out\a\123\", which later holds the
                    // tbi, pro, des, avi and cekimages subfolders.
                    string directoryName = txtPath_TU_JXPH.Text.Replace(".mxtemp2", "") + "\\" + aliid.itemid + "\\";//定义文件路径
                    if (!Directory.Exists(directoryName))//如果文件路径不存在
                    {
                        Directory.CreateDirectory(directoryName);//创建文件夹
                    }


                    // Retries every 5 seconds while catid still contains the rate-limit marker.
                    // There is no limit on attempts, so a source that stays limited holds this
                    // worker in the loop.
                    if (step.catid == "调用频繁")
                    {
                        while (step.catid.Contains("频繁"))
                        {
                            this.backgroundWorker_Url_UploadPH.ReportProgress(0, aliid.itemid + "数据获取频繁，等候5秒...");
                            Thread.Sleep(5000);
                            step = Helper.GetStepEntityFromUrl(aliid.itemid);//重新采集
                        }
                    }

                    // A title from the grid replaces the fetched one. An empty grid title keeps
                    // the fetched title.
                    if (!string.IsNullOrEmpty(aliid.title))
                    {
                        step.title = aliid.title;
                    }

                    List<string> listFilesExist = new List<string>();//用来接收是否有文件的list

                    // Keeps the grid's purchase id on the entity. The record writer below reads
                    // the purchase id from ListUsefulEntity instead.
                    step.outid_cg = aliid.itemid_cg;
                    #region 下载SKU\DESC图片


                    #region 下载CG图片

                    // Purchase source: images come from the purchase product step_cg, fetched with
                    // the same retry, while title, description and main images still come from
                    // step. step_cg itself is never added to the output.
                    if (aliid.itemid != aliid.itemid_cg)//不相同为采购，相同为自由
                    {
                        string cekDirectory = directoryName + "cekimages\\";
                        if (!Directory.Exists(cekDirectory))
                        {
                            Directory.CreateDirectory(cekDirectory);
                        }

                        StepTranferEntity step_cg = Helper.GetStepEntityFromUrl(aliid.itemid_cg);//采到数据，存到变量
                        if (step_cg.catid == "调用频繁")
                        {
                            while (step_cg.catid.Contains("频繁"))
                            {
                                this.backgroundWorker_Url_UploadPH.ReportProgress(0, aliid.itemid_cg + "数据获取频繁，等候5秒...");
                                Thread.Sleep(5000);
                                step_cg = Helper.GetStepEntityFromUrl(aliid.itemid_cg);//重新采集
                            }
                        }


                        // A delisted purchase product skips this item entirely with continue: it
                        // is not counted in end, not added to listIdJunDelete and not written.
                        if (step_cg.catid.Contains("下架"))
                        {
                            this.backgroundWorker_Url_UploadPH.ReportProgress(0, aliid.itemid_cg + "已下架...");
                            continue;
                        }
                        else
                        {

                            // Any exception while queuing these images ends the queuing for this
                            // product and is swallowed. Processing goes on with the SKU images.
                            try
                            {
                                //写入图片队列
                                for (int i = 0; i < step_cg.itemimages.Count; i++)
                                {
                                    // Names are built by GetTimeStamp from the current time, and
                                    // the 100 ms pause spaces successive calls apart.
                                    string allFilename = cekDirectory + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                    Thread.Sleep(100);

                                    // The queue is deduplicated by remote URL, so an image seen
                                    // earlier keeps its first local name and is downloaded once.
                                    if (!_listSingleImg.Any(x => x.remoteAddress == step_cg.itemimages[i]))
                                    {
                                        _listSingleImg.Add(new Helper.singleImage(step_cg.itemimages[i], allFilename));
                                    }
                                }
                            }
                            catch
                            {
                            }


                            #region SKU图片下载端口

                            // SKU images are queued only when the pro folder holds no files yet. A
                            // rerun over an existing folder keeps what is on disk and leaves the
                            // image paths as fetched.
                            listFilesExist.Clear();
                            getFiles(new DirectoryInfo(directoryName + "pro\\"), ref listFilesExist, false, false);//检测对应目录下有没有文件
                            if (listFilesExist.Count == 0)//如果为0 ，执行下载
                            {
                                if (step_cg.colorlist != null)//如果得到的数值不为空
                                {

                                    for (int i = 0; i < step_cg.colorlist.Count; i++)//从开头读到结尾
                                    {
                                        ColorSkuEntity subcolor = step_cg.colorlist[i];
                                        string imgTemp = subcolor.imagepath;
                                        if (!string.IsNullOrEmpty(imgTemp))
                                        {
                                            // Each colour image must pass
                                            // HttpUploadFile_TDYZ_NotTD for the catid, with its
                                            // message landing in tuMessage, and must not contain
                                            // any of the three excluded URL patterns. Otherwise
                                            // its imagepath is cleared so it is not used later.
                                            if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step_cg.catid, ref this.tuMessage))
                                            {
                                                if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                {
                                                    subcolor.imagepath = "";
                                                }
                                                else
                                                {
                                                    if (!Directory.Exists(directoryName + "pro\\"))
                                                    {
                                                        Directory.CreateDirectory(directoryName + "pro\\");
                                                    }

                                                    // Colour images are saved under the sanitized colour
                                                    // name, so "Red/Blue" becomes pro\Red_Blue.jpg. Two
                                                    // colours with the same name share one file.
                                                    string allFilename = directoryName + "pro\\" + ToImageFileName(subcolor.name) + ".jpg";

                                                    if (!_listSingleImg.Any(y => y.remoteAddress == subcolor.imagepath))
                                                    {
                                                        _listSingleImg.Add(new Helper.singleImage(subcolor.imagepath, allFilename));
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

                                // SKU images follow the same check and pattern rules as colour
                                // images and are named by skuName.
                                if (step_cg.skulist != null)
                                {

                                    for (int i = 0; i < step_cg.skulist.Count; i++)
                                    {
                                        SkuEntity subcolor = step_cg.skulist[i];

                                        string imgTemp = subcolor.imagepath;
                                        if (!string.IsNullOrEmpty(imgTemp))
                                        {
                                            if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step.catid, ref this.tuMessage))//此处为step.catid
                                            {
                                                if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                {
                                                    subcolor.imagepath = "";
                                                }
                                                else
                                                {
                                                    string allFilename = directoryName + "pro\\" + ToImageFileName(subcolor.skuName) + ".jpg";

                                                    if (!_listSingleImg.Any(y => y.remoteAddress == subcolor.imagepath))
                                                    {
                                                        _listSingleImg.Add(new Helper.singleImage(subcolor.imagepath, allFilename));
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
                            #endregion
                        }

                    }

                    #endregion


                    #region 获取主图描述

                    //获取所有的desc图片
                    string[] descUrls = Helper.GetHvtImgUrls(step.desc);
                    // Replaces the description with just its image URLs, each wrapped in an img
                    // tag with a minimum width of 750px. When GetHvtImgUrls finds none, desc
                    // becomes empty and the product is rejected as empty below.
                    step.desc = "";
                    foreach (string sub in descUrls)
                    {
                        step.desc += "<img style=\"min-width: 750.0px;\" src=\"" + sub + "\" align=\"absmiddle\" />";
                    }

                    #endregion

                    #endregion

                    // Delisted products are counted for progress and remembered in listIdJunDelete
                    // for the ClientTask update. Nothing is downloaded for them, though their
                    // folder was already created above.
                    if (step.catid.IndexOf("下架") != -1)
                    {
                        end++;
                        this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, aliid.itemid + "——产品已下架!");
                        listIdJunDelete.Add(aliid.itemid);
                    }
                    else
                    {

                        // An empty catid, title or rebuilt desc rejects the product. Unlike
                        // delisted ones, these are not added to listIdJunDelete.
                        if (step.catid == "" || step.title == "" || step.desc == "")
                        {
                            end++;
                            this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, aliid.itemid + "——获取产品为空!");


                        }
                        else
                        {
                            if (step.itemimages.Count == 0)
                            {
                                end++;
                                this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, aliid.itemid + "——获取产品主图为空!");

                            }
                            else
                            {
                                // Drops main images whose URL matches an excluded pattern. This
                                // runs after the count check, so the list can still end up empty
                                // here.
                                step.itemimages.RemoveAll(x => x.ToUpper().Contains(".SS2") || x.Contains("!!0-item_pic") || x.Contains("XXXXXXXXXXX_!!"));

                                if (!Directory.Exists(directoryName + "tbi\\"))
                                {
                                    Directory.CreateDirectory(directoryName + "tbi\\");
                                }

                                // Main images are queued only when tbi has no files, so a rerun
                                // reuses what is already on disk.
                                listFilesExist.Clear();
                                getFiles(new DirectoryInfo(directoryName + "tbi\\"), ref listFilesExist, false, false);

                                //创建视频目录
                                if (!Directory.Exists(directoryName + "avi\\"))
                                {
                                    Directory.CreateDirectory(directoryName + "avi\\");
                                }

                                #region 视频下载
                                // The video downloads synchronously, and its local path is stored
                                // only on success. A failed download leaves videioLocalAddress as
                                // fetched.
                                if (!String.IsNullOrEmpty(step.videoRemoteUrl))
                                {
                                    this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, aliid.itemid + "——下载视频中...");
                                    string str_videioLocalAddress = directoryName + "avi\\" + Helper.GetTimeStamp(DateTime.Now) + ".mp4";
                                    if (Helper.DownloadMp4(step.videoRemoteUrl, str_videioLocalAddress))
                                    {
                                        step.videioLocalAddress = str_videioLocalAddress;
                                    }
                                }
                                #endregion

                                if (listFilesExist.Count == 0)
                                {

                                    for (int i = 0; i < step.itemimages.Count; i++)
                                    {
                                        if (!Directory.Exists(directoryName + "tbi\\"))
                                        {
                                            Directory.CreateDirectory(directoryName + "tbi\\");
                                        }//交到队列前先定义文件名！！！！！！！

                                        // A main image that fails the HttpUploadFile_TDYZ_NotTD
                                        // check is blanked in place rather than removed, so
                                        // step.itemimages keeps its length and indexes. Passing
                                        // images keep their remote URL, since the queue downloads
                                        // them to the chosen file.
                                        string allFilename = directoryName + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                        Thread.Sleep(100);


                                        if (Helper.HttpUploadFile_TDYZ_NotTD(step.itemimages[i], step.catid, ref this.tuMessage))
                                        {

                                            if (!_listSingleImg.Any(y => y.remoteAddress == step.itemimages[i]))
                                            {
                                                _listSingleImg.Add(new Helper.singleImage(step.itemimages[i], allFilename));
                                            }

                                        }
                                        else
                                        {
                                            step.itemimages[i] = "";
                                        }
                                    }

                                }
                                #region 如果数据来源不是从CG，那么素材视频、颜色、SKU、视频都需要获取
                                // Free source, where the grid id equals the purchase id: step
                                // itself supplies the colour and SKU images, using the same rules
                                // and pro folder as the purchase branch above.
                                if (aliid.itemid == aliid.itemid_cg)
                                {

                                    #region SKU图片下载端口

                                    listFilesExist.Clear();
                                    getFiles(new DirectoryInfo(directoryName + "pro\\"), ref listFilesExist, false, false);
                                    if (listFilesExist.Count == 0)
                                    {
                                        if (step.colorlist != null)
                                        {

                                            for (int i = 0; i < step.colorlist.Count; i++)
                                            {
                                                ColorSkuEntity subcolor = step.colorlist[i];
                                                string imgTemp = subcolor.imagepath;
                                                if (!string.IsNullOrEmpty(imgTemp))
                                                {
                                                    if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step.catid, ref this.tuMessage))
                                                    {
                                                        if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                        {
                                                            subcolor.imagepath = "";
                                                        }
                                                        else
                                                        {
                                                            if (!Directory.Exists(directoryName + "pro\\"))
                                                            {
                                                                Directory.CreateDirectory(directoryName + "pro\\");
                                                            }


                                                            string allFilename = directoryName + "pro\\" + ToImageFileName(subcolor.name) + ".jpg";

                                                            if (!_listSingleImg.Any(y => y.remoteAddress == subcolor.imagepath))
                                                            {
                                                                _listSingleImg.Add(new Helper.singleImage(subcolor.imagepath, allFilename));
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
                                        if (step.skulist != null)
                                        {

                                            for (int i = 0; i < step.skulist.Count; i++)
                                            {
                                                SkuEntity subcolor = step.skulist[i];
                                                string imgTemp = subcolor.imagepath;
                                                if (!string.IsNullOrEmpty(imgTemp))
                                                {
                                                    if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step.catid, ref this.tuMessage))
                                                    {
                                                        if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                        {
                                                            subcolor.imagepath = "";
                                                        }
                                                        else
                                                        {

                                                            string allFilename = directoryName + "pro\\" + ToImageFileName(subcolor.skuName) + ".jpg";

                                                            if (!_listSingleImg.Any(y => y.remoteAddress == subcolor.imagepath))
                                                            {
                                                                _listSingleImg.Add(new Helper.singleImage(subcolor.imagepath, allFilename));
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
                                    #endregion

                                }
                                #endregion

                                #region desc内容图片下载端口

                                // Description images are taken again from the rebuilt desc tags
                                // and queued only when des has no files. Images that fail the
                                // check or match an excluded pattern are skipped without changing
                                // desc.
                                listFilesExist.Clear();
                                getFiles(new DirectoryInfo(directoryName + "des\\"), ref listFilesExist, false, false);
                                if (listFilesExist.Count == 0)
                                {
                                    string[] descUrl1s = Helper.GetHvtImgUrls(step.desc);
                                    for (int i = 0; i < descUrl1s.Length; i++)
                                    {
                                        string imgurl = descUrl1s[i];
                                        if (!string.IsNullOrEmpty(imgurl))
                                        {

                                            if (Helper.HttpUploadFile_TDYZ_NotTD(imgurl, step.catid, ref this.tuMessage) && !imgurl.ToUpper().Contains(".SS2") && !imgurl.Contains("!!0-item_pic") && !imgurl.Contains("XXXXXXXXXXX_!!"))
                                            {
                                                if (!Directory.Exists(directoryName + "des\\"))
                                                {
                                                    Directory.CreateDirectory(directoryName + "des\\");
                                                }
                                                string allFilename = directoryName + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                                Thread.Sleep(100);


                                                if (!_listSingleImg.Any(y => y.remoteAddress == imgurl))
                                                {
                                                    _listSingleImg.Add(new Helper.singleImage(imgurl, allFilename));
                                                }
                                            }

                                        }
                                    }
                                }
                                #endregion

                                #region 图片详情下载及上传端口
                                listFilesExist.Clear();
                                getFiles(new DirectoryInfo(directoryName + "des\\"), ref listFilesExist, false, true);
                                List<CommentEntity> listComment = new List<CommentEntity>();
                                // Review images from get_HeadPic_Commemt for step.outid are queued
                                // into des under timestamp names with the .mjx extension, after
                                // the same check, so they share the folder with description
                                // images.
                                Helper.get_HeadPic_Commemt(step.outid, out listComment);


                                foreach (CommentEntity subCom in listComment)
                                {


                                    foreach (var subPic0 in subCom.listPath)
                                    {
                                        string allFilename = directoryName + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".mjx";
                                        Thread.Sleep(100);

                                        if (Helper.HttpUploadFile_TDYZ_NotTD(subPic0, step.catid, ref this.tuMessage))
                                        {
                                            if (!_listSingleImg.Any(y => y.remoteAddress == subPic0))
                                            {
                                                _listSingleImg.Add(new Helper.singleImage(subPic0, allFilename));
                                            }
                                        }
                                    }

                                }

                                #endregion



                                List<List<Helper.singleImage>> listOtherOpptions = new List<List<Helper.singleImage>>();//做多个list集合

                                // Splits the queue into chunks of ten with Take(cycH).Skip(i). For
                                // 25 images: i=0 takes 10 and skips 0 (items 0-9), i=10 takes 20
                                // and skips 10 (items 10-19), i=20 takes 30 and skips 20 (items
                                // 20-24). An empty queue gives no chunks and no tasks.
                                int cycH = 10;//每次完成多少个
                                for (int i = 0; i < _listSingleImg.Count; i += 10)//循环，直到文件加载结束
                                {

                                    List<Helper.singleImage> subListSingleImage = new List<Helper.singleImage>();//开始后，创建链表存储


                                    subListSingleImage = _listSingleImg.Take(cycH).Skip(i).ToList();//take(cycH)=10，从集合PICLITS获取10个，Skip(i),跳过i个，每次拿完增加i的值

                                    cycH = cycH + 10;//每次拿10+10次后加10

                                    listOtherOpptions.Add(subListSingleImage);//多个list集合和
                                }


                                #region 线程代码
                                taskList.Clear();
                                for (int i = 0; i < listOtherOpptions.Count; i++)//循环listOtherOpptions的数量，直到循环结束
                                {
                                    // One Task per chunk runs DownLoadList.DownloadImage over that
                                    // chunk. The tasks are created unstarted so they can all be
                                    // started together below.
                                    Task task_Pic3800 = new Task(new Helper.DownLoadList() { listImages = listOtherOpptions[i] }.DownloadImage);//合加的每个list传到DownloadImage方法的URL里面去
                                    taskList.Add(task_Pic3800);
                                }
                                #endregion



                                for (int i = 0; i < taskList.Count; i++)
                                {
                                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, aliid.itemid + "-在线程" + Convert.ToString(i + 1) + "下载中...");
                                    taskList[i].Start();//开启线程
                                }

                                // Spins until every task has finished, keeping this thread busy
                                // the whole time. Exceptions thrown inside the tasks are not
                                // examined here.
                                while (taskList.Any(x => x.IsCompleted == false))//获取taskList直到不满足表达式
                                {
                                }

                                // Only products with a title are written. The limit is checked
                                // after each addition, so a limit of 5 stops the loop as soon as
                                // the fifth product is added, and later ticked items are never
                                // fetched.
                                if (!string.IsNullOrEmpty(step.title))//step.title是否为空！
                                {
                                    k.Add(step);
                                }
                                if (k.Count >= (int)numFileProductCountPH.Value)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // listJX exposes the products built by this run to the rest of the form.
                this.listJX = new List<StepTranferEntity>();
                listJX = k;

                // With no usable product the job ends before writing. Nothing is appended and no
                // ClientTask row changes, including those for delisted ids.
                if (listJX.Count == 0)
                {
                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, "数据生成后得到0");
                    return;
                }
                // The file starts with a header entry holding the MD5 of strNickName. It has no
                // "@@", which lets the reader below skip it.
                string result = Helper.GetMD5(strNickName) + "##";
                // Automatic schedule: ten hours from 9:00 are spread over the products, or eight
                // hours from 15:00 when there are fewer than 15, with a cap of one hour. For 20
                // products, 36000/20 gives 1800 s. For 5, 28800/5 gives 5760 s, capped to 3600.
                // For 100 it gives 360 s. listJX.Count is at least 1 here, so the divisor is never
                // zero.
                int timeSpan = 3600 * 10 / listJX.Count;//产品上架时间间隔

                DateTime shangjiaTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 9:00:00"));
                if (listJX.Count < 15)
                {
                    timeSpan = 3600 * 8 / listJX.Count;//产品上架时间间隔
                    shangjiaTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                }

                if (timeSpan > 3600)
                {
                    timeSpan = 3600;
                }


                int indexFirst = 0;
                foreach (StepTranferEntity subStep in listJX)
                {
                    string headPic = "0";
                    string price = "";
                    string pricetimo = "";
                    // Each product must have a ticked grid entity with the same item id, or First
                    // throws. That entity supplies the purchase id (headPic) and the one price
                    // used for both price fields.
                    SearchEntiry entity = ListUsefulEntity.First(x => x.itemid == subStep.outid);
                    headPic = entity.itemid_cg;
                    decimal price_match_decimal = entity.price;
                    pricetimo = price_match_decimal.ToString();
                    price_match_decimal = entity.price;
                    price = price_match_decimal.ToString();
                    // Chooses which pair of numeric inputs fills fields 2 and 3. It uses numCS2PH
                    // and numJS2PH when the purchase id equals the product's own id, or its refId
                    // when the id contains "LB", and otherwise numCS_URLPH and numSJ_URLPH.
                    if ((headPic == subStep.outid && !subStep.outid.Contains("LB")) || (headPic == subStep.refId && subStep.outid.Contains("LB")))
                    {
                        result += subStep.outid + "@@" + subStep.title + "@@" + numCS2PH.Value + "@@" + numJS2PH.Value + "@@";
                    }
                    else
                    {
                        result += subStep.outid + "@@" + subStep.title + "@@" + numCS_URLPH.Value + "@@" + numSJ_URLPH.Value + "@@";
                    }

                    // Fields 4 to 6 are the listing mode, time and interval. The radio buttons
                    // decide them, and the reader below does not parse them.
                    if (radType_Url0PH.Checked == true)//立即上架
                    {
                        result += "0" + "@@";//上架方式
                        result += datetimeUrlPH.Value + "@@";//上架时间
                        result += ((int)numUrlPH.Value).ToString() + "@@";//上架间隔
                    }
                    else if (radType_UrlType1PH.Checked == true)//定时循环上架
                    {
                        result += "1" + "@@";//上架方式
                        result += datetimeUrlPH.Value + "@@";//上架时间
                        // Cyclic mode staggers products by index: with numUrlPH at 30, the
                        // intervals written are 0, 30, 60 and so on. indexFirst advances only in
                        // this mode.
                        result += ((int)numUrlPH.Value * (indexFirst++)) + "@@";//上架间隔
                    }
                    else if (radCKValue2PH.Checked == true)//自选上架时间
                    {
                        result += "2" + "@@";//上架方式
                        result += datetimeUrlPH.Value + "@@";//上架时间
                        result += ((int)numUrlPH.Value).ToString() + "@@";//上架间隔
                    }
                    else
                    {
                        //自动均匀上架
                        result += "1" + "@@";//上架方式
                        // Even mode writes the current slot, then advances it by timeSpan. A slot
                        // landing in hours 12 to 14 moves to 15:00 today, and one landing in hour
                        // 18 moves to 19:00 today. With 20 products at 1800 s the slots run 9:00,
                        // 9:30 up to 11:30; then 12:00 becomes 15:00, the slots run on to 17:30,
                        // and 18:00 becomes 19:00.
                        result += shangjiaTime + "@@";//上架时间
                        shangjiaTime = shangjiaTime.AddSeconds(timeSpan);
                        if (shangjiaTime.Hour == 12 || shangjiaTime.Hour == 13 || shangjiaTime.Hour == 14)//午间休息
                        {
                            shangjiaTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 15:00:00"));
                        }
                        if (shangjiaTime.Hour == 18)//禁止夜晚加载
                        {
                            shangjiaTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 19:00:00"));
                        }




                        result += 1 + "@@";//上架间隔无意义
                    }


                    // Field 7 joins the purchase id and the price twice, as in "456_19.90-19.90".
                    // The reader's regex takes the id and the first price, and matches only prices
                    // of one to eight characters without a hyphen.
                    result += headPic + "_" + price + "-" + pricetimo + "@@";

                    // Field 8 is price_yuanjia, or "0" when it is empty. A non-empty listTitles_LB
                    // adds a tenth field joined with "222333", giving the 9- or 10-field records
                    // the reader accepts. "##" ends the record.
                    if (subStep.listTitles_LB == null)
                    {
                        result += String.IsNullOrEmpty(subStep.price_yuanjia) ? "0" + "##" : subStep.price_yuanjia + "##";
                    }
                    else
                    {
                        if (subStep.listTitles_LB.Count > 0)
                        {
                            result += String.IsNullOrEmpty(subStep.price_yuanjia) ? "0" + "@@" : subStep.price_yuanjia + "@@";
                            result += Program.Join(subStep.listTitles_LB, "222333") + "##";
                        }
                        else
                        {
                            result += String.IsNullOrEmpty(subStep.price_yuanjia) ? "0" + "##" : subStep.price_yuanjia + "##";
                        }
                    }


                    // Changes this product's ClientTask rows from bPP -13 or -11 to -12. The "|"
                    // after the id keeps "12|" from matching a row for "123|". SQL Server edits
                    // tracked rows and submits once per product, while SQLite issues a single
                    // update statement.
                    if (Helper.bSqlite_server == false)
                    {
                        foreach (var sub in Helper.db.ClientTask.Where(x => x.OfferId.Contains(subStep.outid + "|")))
                        {
                            if (sub.bPP == -13 || sub.bPP == -11)
                            {
                                sub.bPP = -12;
                            }
                        }
                        Helper.db.SubmitChanges();

                    }
                    else
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(subStep.outid + "|")).Where(x => x.bPP == -13 || x.bPP == -11).Set(x => x.bPP, -12).Update();
                    }



                }

                // Delisted ids get the same bPP change as written products, once for each id.
                if (Helper.bSqlite_server == false)
                {
                    foreach (string junId in listIdJunDelete)
                    {
                        foreach (var sub in Helper.db.ClientTask.Where(x => x.OfferId.Contains(junId + "|")).Where(x => x.OfferId.Contains(junId + "|")))
                        {
                            if (sub.bPP == -13 || sub.bPP == -11)
                            {
                                sub.bPP = -12;
                            }
                        }
                        Helper.db.SubmitChanges();

                    }
                }
                else
                {
                    foreach (string junId in listIdJunDelete)
                    {
                        Helper.db_sqlite.ClientTask_sqlite.Where(x => x.OfferId.Contains(junId + "|")).Where(x => x.bPP == -13 || x.bPP == -11).Set(x => x.bPP, -12).Update();
                    }
                }


                // Appends in UTF-16 (Encoding.Unicode), so each run adds another header and its
                // records to the same file. The reader uses the same encoding.
                using (StreamWriter sw = new StreamWriter(this.txtPath_TU_JXPH.Text, true, Encoding.Unicode))
                {
                    sw.Write(result);
                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, this.txtPath_TU_JXPH.Text + "生成成功！");
                }
            }
            else
            {

                
                // Read-back mode: parses the file into listJX and returns without touching the
                // database or downloading anything.
                if (Rad_Upload_Dispatch_JX_CekPH.Checked == true)
                {
                    string str_list_AliRawID = "";
                    using (StreamReader sr = new StreamReader(this.txtPath_TU_JXPH.Text, Encoding.Unicode))
                    {
                        str_list_AliRawID = sr.ReadToEnd();
                    }

                    // Splitting on "##" with empty entries removed yields the header entries plus
                    // one entry per product record.
                    List<string> list_ALiRawID = str_list_AliRawID.Split(new string[] { "##" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                    List<StepTranferEntity> step_listTemp = new List<StepTranferEntity>();

                    foreach (string k in list_ALiRawID)
                    {
                        // Skips an entry equal to HelperGlobal.global_nickname. The MD5 header has
                        // no "@@", so the single-field check skips it anyway.
                        if (k == HelperGlobal.global_nickname)
                        {
                            continue;
                        }
                        List<string> subList_Raw = k.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                        if (subList_Raw.Count == 1)
                        {
                            continue;
                        }

                        // Only records with 9 or 10 fields are kept. Fields 2 to 6 and field 8 are
                        // not read back.
                        if (subList_Raw.Count == 9 || subList_Raw.Count == 10)
                        {
                            StepTranferEntity subEntity = new StepTranferEntity();
                            subEntity.title = subList_Raw[1].ToString();
                            subEntity.outid = subList_Raw[0].ToString();
                            // From a field 7 like "456_19.90-19.90", group 1 gives outid_cg "456"
                            // and group 2 gives priceText "19.90". A field that does not match
                            // leaves both empty.
                            Regex reg = new Regex(@"(\d+)_([^-]{1,8})-([^-]{1,8})");
                            subEntity.outid_cg = reg.Match(subList_Raw[7]).Groups[1].Value;
                            subEntity.priceText = reg.Match(subList_Raw[7]).Groups[2].Value;

                            if (subList_Raw.Count == 10)
                            {
                                List<string> temp_ListAll = subList_Raw[9].Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                if (temp_ListAll != null)
                                {
                                    // Field 9 becomes listTitles_LB unless any part contains "<",
                                    // in which case listTitles_LB is empty. listTitles_LB_Raw
                                    // always keeps every part.
                                    if (Program.Join(temp_ListAll, "").Contains("<") == false)
                                    {
                                        subEntity.listTitles_LB = temp_ListAll;
                                    }
                                    else
                                    {
                                        subEntity.listTitles_LB = new List<string>();
                                    }

                                }

                                subEntity.listTitles_LB_Raw = new List<string>();

                                foreach (var subs in temp_ListAll)
                                {
                                    subEntity.listTitles_LB_Raw.Add(subs);
                                }


                            }

                            step_listTemp.Add(subEntity);
                        }
                    }

                    this.listJX = step_listTemp;

                    return;
                }

                // Category mode works on listId_For_Upload as it was filled elsewhere. With no ids
                // nothing happens and listJX is unchanged.
                if (listId_For_Upload.Count > 0)
                {
                    // Progress counter for rejected products, as in file-making mode. The
                    // denominator is listId_For_Upload.Count after the dedupe.
                    int end = 0;


                    if (Rad_Upload_Dispatch_JX_CekPH.Checked == false)
                    {
                        #region 处理掉重复，删除店铺组已上传的数据
                        // Same group dedupe as in file-making mode, but only listId_For_Upload is
                        // filtered because this mode has no grid entities.
                        this.backgroundWorker_Url_UploadPH.ReportProgress(0, "清除同组店铺上传过的产品...");
                        List<string> listNickName = new List<string>();

                        if (Helper.bSqlite_server == false)
                        {
                            ShopNicks nick = Helper.db.ShopNicks.First(x => x.NickName == strNickName);
                            foreach (var sub in Helper.db.ShopNicks.Where(x => x.GroupID == nick.GroupID).ToList())
                            {
                                listNickName.Add(sub.NickName);
                            }
                        }
                        else
                        {
                            ShopNicks_sqlite nick = Helper.db_sqlite.ShopNicks_sqlite.First(x => x.NickName == strNickName);
                            foreach (var sub in Helper.db_sqlite.ShopNicks_sqlite.Where(x => x.GroupID == nick.GroupID).ToList())
                            {
                                listNickName.Add(sub.NickName);
                            }
                        }


                        // Array copy again, because ids are removed from the list during the loop.
                        string[] arr_temp_000 = listId_For_Upload.ToArray();

                        int count_delete = 0;
                        foreach (string sub in arr_temp_000)
                        {
                            if (Helper.bSqlite_server == false)
                            {
                                if (Helper.db.History_Upload_1688.Count(x => listNickName.Contains(x.nickname) && x.offerid == sub) > 0)
                                {
                                    count_delete++;
                                    listId_For_Upload.Remove(sub);
                                }
                            }
                            else
                            {
                                if (Helper.db_sqlite.History_Upload_1688_sqlite.Count(x => listNickName.Contains(x.nickname) && x.offerid == sub) > 0)
                                {
                                    count_delete++;
                                    listId_For_Upload.Remove(sub);
                                }
                            }

                        }
                        this.backgroundWorker_Url_UploadPH.ReportProgress(0, "清除同组店铺产品共" + count_delete + "个");
                        #endregion
                    }


                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, "开始进行类目匹配...");
                    List<NewTitleMatch_Taobao> entityRead = new List<NewTitleMatch_Taobao>();

                    // Maps a Name_Value key with t1 and t2 to the items grouped under it.
                    // Helper.getCategoryID_Name adds each id's entry through the ref parameter,
                    // and t1 is compared with NickCategory.tbcategoryid below.
                    Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dic_category_items = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
                    #region 标题匹配，取得队形队列
                    int count_listId = 0;
                    foreach (string item in listId_For_Upload)
                    {
                        count_listId++;
                        Helper.getCategoryID_Name(item, ref dic_category_items);
                        // Progress here is the share of ids matched so far; the 3rd of 12 ids
                        // reports 25.
                        this.backgroundWorker_Url_UploadPH.ReportProgress(count_listId * 100 / listId_For_Upload.Count);
                    }

                    if (Rad_Upload_Dispatch_JX_CekPH.Checked == false)
                    {
                        List<string> listmg2 = new List<string>();

                        // Works over a copy with new keys and copied value lists, so items can be
                        // removed from the original lists while the copy is enumerated. The
                        // original entry is found again by t1 and t2, not by the copied key
                        // object.
                        Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dic_category_items_temp = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();

                        foreach (var item in dic_category_items)
                        {
                            Name_Value key = new Name_Value() { t1 = item.Key.t1, t2 = item.Key.t2 };
                            List<NewTitleMatch_Taobao> value = item.Value.ToList();
                            dic_category_items_temp.Add(key, value);
                        }

                        foreach (var sub in dic_category_items_temp)
                        {
                            foreach (var sub0 in sub.Value)
                            {

                                // A title containing any word in listmg2 marks its category. All
                                // such items in that category are removed at once and reported, so
                                // later matches in the same category find none left.
                                if (listmg2.Any(x => sub0.OldTitle.Contains(x)))//排除违禁品
                                {
                                    var foundItem = dic_category_items.First(x => x.Key.t1 == sub.Key.t1 && x.Key.t2 == sub.Key.t2);

                                    var foundItemValue = foundItem.Value.Where(x => listmg2.Any(y => x.OldTitle.Contains(y))).ToList();
                                    if (foundItemValue.Count > 0)
                                    {
                                        this.backgroundWorker_Url_UploadPH.ReportProgress(0, "删除违规产品"
                                            + foundItemValue.Count + "条");
                                        foundItem.Value.RemoveAll(x => listmg2.Any(y => x.OldTitle.Contains(y)));
                                    }


                                }
                            }

                        }

                        this.backgroundWorker_Url_UploadPH.ReportProgress(0, "违规产品检测完毕...");
                    }


                    #endregion


                    if (Rad_Upload_Dispatch_JX_CekPH.Checked == false)//如果不勾选
                    {
                        #region 优先上传
                        #region 先上加载产品
                        // Moves whole categories listed in NickCategory for this nickname with
                        // itype 0 into entityRead first, in the order the query returns them. It
                        // removes them from dic_category_items so the dialog shows only the rest.
                        if (Helper.bSqlite_server == false)
                        {
                            foreach (var sub in Helper.db.NickCategory.Where(x=>x.nickname== strNickName
                                &&x.itype==0).ToList())
                            {
                                // FirstOrDefault on the dictionary returns a default pair whose
                                // Key is null when no category matches.
                                var found = dic_category_items.FirstOrDefault(x => x.Key.t1 == sub.tbcategoryid);
                                if (found.Key != null)
                                {
                                    entityRead.AddRange(found.Value);
                                    dic_category_items.Remove(found.Key);
                                }
                            }
                        }
                        else
                        {
                            foreach (var sub in Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == strNickName
                                        && x.itype == 0).ToList())
                            {
                                var found = dic_category_items.FirstOrDefault(x => x.Key.t1 == sub.tbcategoryid);
                                if (found.Key != null)
                                {
                                    entityRead.AddRange(found.Value);
                                    dic_category_items.Remove(found.Key);
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        foreach (var sub in dic_category_items)
                        {
                            entityRead.AddRange(sub.Value);
                        }



                    }
                    #endregion




                    if (Rad_Upload_Dispatch_JX_CekPH.Checked == false)//未选中删除重新上架会弹窗
                    {
                        // The remaining categories go to Form_Category_Dispatch, which is shown
                        // only if it has rows. When the user confirms, the items it reports as
                        // checked are appended after the preferred ones.
                        // The dialog is made, shown and disposed on the window's own thread, not on the
                        // worker's.
                        Invoke((MethodInvoker)delegate
                        {
                            Form_Category_Dispatch fr_cate = new Form_Category_Dispatch();
                            fr_cate.setWords(dic_category_items, this.strNickName);

                            if (fr_cate.getRowCount() > 0)
                            {
                                if (fr_cate.ShowDialog() == DialogResult.OK)
                                {
                                    entityRead.AddRange(fr_cate.CheckItemIdList);
                                }
                            }



                            // IgronItemIdList is reported as "id=" lines even when the dialog was not
                            // shown or was cancelled.
                            List<string> temp_listJunDelete = new List<string>();
                            //剩下队列遍历
                            foreach (string sub in fr_cate.IgronItemIdList)
                            {
                                temp_listJunDelete.Add("id=" + sub);
                            }

                            this.backgroundWorker_Url_UploadPH.ReportProgress(0,
                                "igron:\r\n" + Program.Join(temp_listJunDelete, "\r\n"));
                            fr_cate.Dispose();
                        });




                    }

                    #region 数据制作

                    // Unlike file-making mode, this loop has no product count limit and downloads
                    // images one at a time.
                    List<StepTranferEntity> k = new List<StepTranferEntity>();
                    this.backgroundWorker_Url_UploadPH.ReportProgress(0, "类目匹配完毕，开始制作数据包...");


                    foreach (NewTitleMatch_Taobao subId in entityRead)
                    {



                        StepTranferEntity step = Helper.GetStepEntityFromUrl(subId.itemid);


                        // Same 5-second retry on the rate-limit marker as in file-making mode,
                        // again with no limit on attempts.
                        if (step.catid == "调用频繁")
                        {
                            while (step.catid.Contains("频繁"))
                            {
                                this.backgroundWorker_Url_UploadPH.ReportProgress(0, subId.itemid + "数据获取频繁，等候5秒...");
                                Thread.Sleep(5000);
                                step = Helper.GetStepEntityFromUrl(subId.itemid);//重新采集
                            }
                        }


                        // The purchase id comes from the dic_item_itemcg field when it holds this
                        // item id; otherwise it stays empty.
                        string outid_cg = "";

                        if (dic_item_itemcg.ContainsKey(subId.itemid))
                        {
                            outid_cg = dic_item_itemcg[subId.itemid];
                        }

                        #region 获取主图描述
                        //获取所有的desc图片
                        string[] descUrls = Helper.GetHvtImgUrls(step.desc);
                        step.desc = "";
                        foreach (string sub in descUrls)
                        {
                            step.desc += "<img style=\"min-width: 750.0px;\" src=\"" + sub + "\" align=\"absmiddle\" />";
                        }

                        #endregion







                        // Delisted, empty and imageless products are counted for progress and
                        // skipped. No ClientTask row changes in this mode.
                        if (step.catid.IndexOf("下架") != -1)
                        {
                            end++;
                            this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, subId.itemid + "——产品已下架!");

                        }
                        else
                        {
                            if (step.catid == "" || step.title == "" || step.desc == "")
                            {
                                end++;
                                this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, subId.itemid + "——获取产品为空!");


                            }
                            else
                            {
                                if (step.itemimages.Count == 0)
                                {
                                    end++;
                                    this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, subId.itemid + "——获取产品主图为空!");

                                }
                                else
                                {
                                    #region 下载图片模块

                                    // The folder is the path with ".mx" removed, plus step.outid:
                                    // "D:\out\a.mx" with id 123 gives "D:\out\a\123\". A
                                    // ".mxtemp2" path becomes "D:\out\atemp2\123\".
                                    string folder = txtPath_TU_JXPH.Text.Replace(".mx", "") + "\\" + step.outid + "\\";

                                    step.itemimages.RemoveAll(x => x.ToUpper().Contains(".SS2") || x.Contains("!!0-item_pic") || x.Contains("XXXXXXXXXXX_!!"));

                                    if (!Directory.Exists(folder + "tbi\\"))
                                    {
                                        Directory.CreateDirectory(folder + "tbi\\");
                                    }

                                    List<string> listFilesExist = new List<string>();
                                    listFilesExist.Clear();
                                    getFiles(new DirectoryInfo(folder + "tbi\\"), ref listFilesExist, false, false);
                                    // Main images are downloaded one by one, and only when tbi is
                                    // empty. Each successful download replaces its URL with the
                                    // local path, and each failed one becomes an empty string. If
                                    // tbi already had files, the URLs stay remote.
                                    if (listFilesExist.Count == 0)
                                    {

                                        int caozuo = 0;
                                        for (int i = 0; i < step.itemimages.Count; i++)
                                        {
                                            if (!Directory.Exists(folder + "tbi\\"))
                                            {
                                                Directory.CreateDirectory(folder + "tbi\\");
                                            }//交到队列前先定义文件名！！！！！！！

                                            string allFilename = folder + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                            Thread.Sleep(100);


                                            if (Helper.HttpUploadFile_TDYZ_NotTD(step.itemimages[i], step.catid, ref this.tuMessage))
                                            {
                                                if (Helper.DownloadImage(step.itemimages[i], allFilename, false))
                                                {
                                                    step.itemimages[i] = allFilename;
                                                    caozuo++;


                                                }
                                                else
                                                {
                                                    step.itemimages[i] = "";
                                                }
                                            }
                                            else
                                            {
                                                step.itemimages[i] = "";
                                            }
                                        }
                                        // When none of the main images downloaded, the product is
                                        // skipped with continue, even though it passed the earlier
                                        // checks.
                                        if (caozuo == 0)
                                        {
                                            end++;
                                            this.backgroundWorker_Url_UploadPH.ReportProgress(end * 100 / listId_For_Upload.Count, subId.itemid + "——获取产品主图为空!");
                                            continue;
                                        }

                                    }

                                    listFilesExist.Clear();
                                    getFiles(new DirectoryInfo(folder + "pro\\"), ref listFilesExist, false, false);
                                    // Colour and SKU images are downloaded straight into pro under
                                    // sanitized names. Their imagepath switches to the local file,
                                    // or is cleared on any failure.
                                    if (listFilesExist.Count == 0)
                                    {
                                        if (step.colorlist != null)
                                        {

                                            for (int i = 0; i < step.colorlist.Count; i++)
                                            {
                                                ColorSkuEntity subcolor = step.colorlist[i];
                                                string imgTemp = subcolor.imagepath;
                                                if (!string.IsNullOrEmpty(imgTemp))
                                                {
                                                    if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step.catid, ref this.tuMessage))
                                                    {
                                                        if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                        {
                                                            subcolor.imagepath = "";
                                                        }
                                                        else
                                                        {
                                                            if (!Directory.Exists(folder + "pro\\"))
                                                            {
                                                                Directory.CreateDirectory(folder + "pro\\");
                                                            }


                                                            string allFilename = folder + "pro\\" + ToImageFileName(subcolor.name) + ".jpg";


                                                            if (Helper.DownloadImage(subcolor.imagepath, allFilename, false))
                                                            {
                                                                subcolor.imagepath = allFilename;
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
                                        if (step.skulist != null)
                                        {

                                            for (int i = 0; i < step.skulist.Count; i++)
                                            {
                                                SkuEntity subcolor = step.skulist[i];
                                                string imgTemp = subcolor.imagepath;
                                                if (!string.IsNullOrEmpty(imgTemp))
                                                {
                                                    if (Helper.HttpUploadFile_TDYZ_NotTD(imgTemp, step.catid, ref this.tuMessage))
                                                    {
                                                        if (imgTemp.ToUpper().Contains(".SS2") || imgTemp.Contains("!!0-item_pic") || imgTemp.Contains("XXXXXXXXXXX_!!"))
                                                        {
                                                            subcolor.imagepath = "";
                                                        }
                                                        else
                                                        {

                                                            string allFilename = folder + "pro\\" + ToImageFileName(subcolor.skuName) + ".jpg";

                                                            if (Helper.DownloadImage(subcolor.imagepath, allFilename, false))
                                                            {
                                                                subcolor.imagepath = allFilename;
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

                                    listFilesExist.Clear();
                                    getFiles(new DirectoryInfo(folder + "des\\"), ref listFilesExist, false, false);
                                    // Description images are saved under timestamp names in des,
                                    // but desc keeps the remote URLs, and the download result is
                                    // ignored.
                                    if (listFilesExist.Count == 0)
                                    {
                                        string[] descUrl1s = Helper.GetHvtImgUrls(step.desc);
                                        for (int i = 0; i < descUrl1s.Length; i++)
                                        {
                                            string imgurl = descUrl1s[i];
                                            if (!string.IsNullOrEmpty(imgurl))
                                            {

                                                if (Helper.HttpUploadFile_TDYZ_NotTD(imgurl, step.catid, ref this.tuMessage) && !imgurl.ToUpper().Contains(".SS2") && !imgurl.Contains("!!0-item_pic") && !imgurl.Contains("XXXXXXXXXXX_!!"))
                                                {
                                                    if (!Directory.Exists(folder + "des\\"))
                                                    {
                                                        Directory.CreateDirectory(folder + "des\\");
                                                    }
                                                    string allFilename = folder + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
                                                    Thread.Sleep(100);
                                                    Helper.DownloadImage(imgurl, allFilename, false);
                                                }

                                            }
                                        }
                                    }

                                    #endregion

                                    // outid_cg is set only after the images are handled, so a
                                    // product skipped above never gets it.
                                    step.outid_cg = outid_cg;

                                    if (!string.IsNullOrEmpty(step.title))
                                    {
                                        k.Add(step);
                                    }

                                }


                            }
                        }
                    }

                    // The category-mode result replaces listJX. Nothing is written to a file in
                    // this mode.
                    this.listJX = new List<StepTranferEntity>();
                    listJX = k;


                    #endregion



                }
            }
        }
    }
}
