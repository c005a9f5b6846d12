/*
 * Runs the background upload job of the listing control and branches on iBazai. Mode 1 sends every
 * package image to the image host and logs the returned IDs in a sidecar file. Mode 2 reads that
 * log back and deletes the local images the host reports as protected. Modes 6 and 7 merge several
 * packages into one listing, and every other mode lists each package on its own. The listing modes
 * first prepare shipping templates and video links, then either repair the IDs in listItemIDs
 * (when bToRemain is set) or create listings through UploadProduct; modes 5 and 7 end by writing
 * the gathered rows to a tab-separated CSV file. All results leave as ReportProgress messages, the
 * static tuMessage carries status text between helper calls, and cancellation is polled between
 * the slow steps.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
        /// <summary>
        /// Runs on the worker thread of backgroundWorker_Url_Upload. It only reads control values
        /// and reports every outcome as a ReportProgress message, never through e.Result. Exactly
        /// one branch runs: mode 1, mode 2, modes 6 and 7, or everything else. Only the last two
        /// can fall through to the CSV step at the end, and most of their early exits are plain
        /// returns that skip it.
        /// </summary>
        private void backgroundWorker_Url_Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            // Refreshes the shared Helper.bClient_Check flag from the time recorded for the
            // current nickname. A record older than one day clears the flag and removes the
            // record, and a newer one sets the flag. With no record the flag keeps its earlier
            // value. Example: recorded 09:00 yesterday, now 10:00 today, so the cut-off is 10:00
            // yesterday; the record is older and the flag is cleared.
            if (Helper.listNick_Time.ContainsKey(HelperGlobal.global_nickname))
            {
                DateTime dateTime = Helper.listNick_Time[HelperGlobal.global_nickname];
                if (dateTime < DateTime.Now.AddDays(-1.0))
                {
                    Helper.bClient_Check = false;
                    Helper.listNick_Time.Remove(HelperGlobal.global_nickname);
                }
                else
                {
                    Helper.bClient_Check = true;
                }
            }
            // Mode 1 sends every image of every loaded package to the image host and logs the
            // returned picture IDs so that mode 2 can match them later. Nothing is listed in the
            // store in this mode, and it always returns before the CSV step.
            if (this.iBazai == 1)
            {
                // Paths are collected package by package in listPInfo order. A path that appears
                // in two packages is uploaded twice and logged twice.
                List<string> listAllFiles = new List<string>();
                foreach (PInfo pInfo in this.listPInfo)
                {
                    listAllFiles.AddRange(pInfo.listFiles);
                }
                int successCount = 0;
                int failCount = 0;
                foreach (string file in listAllFiles)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    // tuMessage is static and filled by ref, so it is emptied before each upload.
                    // Otherwise a failure message could show error text left by an earlier file.
                    UC_UploadLB.tuMessage = "";
                    // Success is judged only by a non-empty reply. Any non-empty string counts as
                    // a picture ID and is logged as it is.
                    string picID = Helper.HttpUploadFile_BAZAI_GetID(file, ref UC_UploadLB.tuMessage);
                    if (picID != "")
                    {
                        // Appends one record per success to the sidecar file, which is the package
                        // path with .data turned into .bazai1. The file is opened in append mode,
                        // so repeated runs add to it, and it is written in UTF-16 through
                        // Encoding.Unicode. Each record has the form path#ID@; for example,
                        // C:\p\a.jpg with ID 42 adds C:\p\a.jpg#42@. Mode 2 splits on @ and # and
                        // reads with the same encoding, so the separators and encoding must change
                        // together.
                        using (StreamWriter streamWriter = new StreamWriter(this.txtPath_TU_JX.Text.Replace(".data", ".bazai1").Replace(".data", ".bazai1"), true, Encoding.Unicode))
                        {
                            streamWriter.Write(file + "#" + picID + "@");
                        }
                        this.backgroundWorker_Url_Upload.ReportProgress(0, file + "上传成功！");
                        successCount++;
                    }
                    else
                    {
                        // The failure text joins the file path, whatever the upload helper left in
                        // tuMessage, and a fixed hint that the shop may not have the image service
                        // enabled.
                        this.backgroundWorker_Url_Upload.ReportProgress(0, string.Concat(new string[]
                        {
                            file,
                            "上传失败！可能原因：1、",
                            UC_UploadLB.tuMessage,
                            ";2、店铺未开通八载，请登录www.bazai.com开通"
                        }));
                        failCount++;
                    }
                }
                // Summary after all files. The counts include repeats when a path was uploaded
                // more than once.
                this.backgroundWorker_Url_Upload.ReportProgress(0, successCount + "个上传成功；" + failCount + "个上传失败！");
                if (successCount > 0)
                {
                    // Shown only when at least one image went up. It advises waiting a minute
                    // before running the mode 2 check, which asks the host about those pictures.
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "请1分钟后检测数据！");
                }
                return;
            }
            // Mode 2 reads back the IDs logged by mode 1, asks the host which pictures it lists,
            // and removes the matching local image files. It always returns before the CSV step.
            if (this.iBazai == 2)
            {
                string content = "";
                // Without the sidecar there is no path-to-ID map to match against, so the run
                // stops and asks for an upload first.
                if (!File.Exists(this.txtPath_TU_JX.Text.Replace(".data", ".bazai1")))
                {
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "请先将图片上传至八载， 再进行此操作！");
                    return;
                }
                using (StreamReader streamReader = new StreamReader(this.txtPath_TU_JX.Text.Replace(".data", ".bazai1"), Encoding.Unicode))
                {
                    content = streamReader.ReadToEnd();
                }
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (string entry in content.Split(new char[]
                {
                    '@'
                }))
                {
                    string[] parts = entry.Split(new char[]
                    {
                        '#'
                    });
                    if (parts.Length == 2 && !dictionary.ContainsKey(parts[0]))
                    {
                        dictionary.Add(parts[0], parts[1]);
                    }
                }
                // Each string returned by Helper.GetNeedDeletePic_FromBazai is searched for every
                // logged ID. One string can therefore select several files, but an ID only counts
                // when no letter or digit touches it: ID 12 does not match a string holding 123.
                foreach (string protectedPic in Helper.GetNeedDeletePic_FromBazai())
                {
                    foreach (KeyValuePair<string, string> keyValuePair in Enumerable.ToList<KeyValuePair<string, string>>(Enumerable.Where<KeyValuePair<string, string>>(dictionary, (KeyValuePair<string, string> x) => Regex.IsMatch(protectedPic, "(?<![0-9A-Za-z])" + Regex.Escape(x.Value) + "(?![0-9A-Za-z])"))))
                    {
                        // listForDelete is an instance field. This method appends to it and does
                        // not clear it first.
                        this.listForDelete.Add(keyValuePair.Key);
                    }
                }
                // The reported count is the size of listForDelete, which can hold a path more than
                // once when several host strings match the same ID.
                if (this.listForDelete.Count > 0)
                {
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "得到" + this.listForDelete.Count + "个有保护的图片！即将删除...");
                    foreach (string file in this.listForDelete)
                    {
                        // Each file is deleted on its own and any exception is ignored, so one
                        // locked file does not stop the rest. A failed delete leaves no trace in
                        // the log.
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "无图盾存在");
                }
                // The sidecar is removed whether or not anything matched. The next mode 2 run
                // therefore needs a new mode 1 upload to have IDs to compare.
                if (File.Exists(this.txtPath_TU_JX.Text.Replace(".data", ".bazai1")))
                {
                    File.Delete(this.txtPath_TU_JX.Text.Replace(".data", ".bazai1"));
                }
                return;
            }
            // Modes 6 and 7 merge all loaded packages into one listing. sdata2.comItemID picks the
            // main package by 1-based position. When comType is 4, the package at comItemID2
            // supplies the category, attributes and SKU data. The SKUs of the remaining packages
            // are merged in. Mode 7 differs from 6 only in the CSV flag passed to UploadProduct
            // and in the CSV step at the end.
            if (this.iBazai == 6 || this.iBazai == 7)
            {
                // One SkuCombime instance is shared by every UploadProduct or RemainProduct call
                // in this branch.
                SkuCombime skuCombime = new SkuCombime();
                List<DraroRo.JsonTB.TemplageClss> listTemplates = new List<DraroRo.JsonTB.TemplageClss>();
                // With radFHD_SJ, new shipping templates are created on the store from two text
                // boxes before any item is touched. With radFHD_Check, the chosen existing
                // template IDs are used. With neither, listTemplates stays empty and a template is
                // derived from the item further down.
                if (this.radFHD_SJ.Checked)
                {
                    // txtFHD2 holds extra-fee entries as name:id:fee separated by #. Empty pieces
                    // are removed, so only entries with exactly three non-empty parts are used.
                    // Example: A:1:5#B:2:8#C:3 gives two fees, because C:3 has two parts and is
                    // dropped.
                    List<PostFee2> listPostFee = new List<PostFee2>();
                    foreach (string feeEntry in this.txtFHD2.Text.Split(new char[]
                    {
                        '#'
                    }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] feeParts = feeEntry.Split(new char[]
                        {
                            ':'
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (feeParts.Length == 3)
                        {
                            PostFee2 postFee = new PostFee2();
                            postFee.name = feeParts[0];
                            postFee.id = feeParts[1];
                            postFee.fee = feeParts[2];
                            listPostFee.Add(postFee);
                        }
                    }
                    // txtFHD holds origin pairs as province:city separated by #. Each pair with
                    // exactly two non-empty parts leads to one template-creation request on the
                    // store.
                    foreach (string fhdEntry in this.txtFHD.Text.Split(new char[]
                    {
                        '#'
                    }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] arrFHD1 = fhdEntry.Split(new char[]
                        {
                            ':'
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (arrFHD1.Length == 2)
                        {
                            // Looks up the region in the local SQLite table. It first tries a
                            // city-level row (LEVEL 2) whose NAME is the city with the 市 suffix
                            // added or the city as typed. If there is none, it takes any LEVEL 2
                            // row whose NAMEPATH contains the province text. Queryable.Count runs
                            // the query, and ToList runs it again to take the first row.
                            IQueryable<REGION_sqlite> regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => (x.NAME == arrFHD1[1] + "市" || x.NAME == arrFHD1[1]) && x.LEVEL == 2);
                            if (Queryable.Count<REGION_sqlite>(regions) == 0)
                            {
                                regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => x.NAMEPATH.Contains(arrFHD1[0]) && x.LEVEL == 2);
                            }
                            // Without a region match, the code path falls back to the first key of
                            // the template dictionary stored for the raw nickname. The indexer
                            // throws if that nickname has no entry, and First throws if its
                            // dictionary is empty. This code runs before the try block, so such an
                            // exception leaves DoWork, and BackgroundWorker passes it to
                            // RunWorkerCompleted as e.Error.
                            string codePath = "";
                            if (Queryable.Count<REGION_sqlite>(regions) > 0)
                            {
                                codePath = Enumerable.ToList<REGION_sqlite>(regions)[0].CodePath;
                            }
                            else
                            {
                                codePath = Enumerable.First<KeyValuePair<string, string>>(HelperGlobal.global_dicTemplate[HelperGlobal.golbal_raw_nickname]).Key;
                            }
                            // The template name is the city plus DateTime.Now.Ticks, so two pairs
                            // with the same city still get distinct names. The base fee is numYF1
                            // and the parsed extra fees are attached. The last two arguments carry
                            // the cekFHSC option and the numFHSC count.
                            string newTemplateID = Helper.GetPage_Template_Add(arrFHD1[1] + DateTime.Now.Ticks.ToString(), codePath, this.numYF1.Value.ToString(), listPostFee, "1", this.cekFHSC.Checked, (int)this.numFHSC.Value);
                            // Only an all-digit reply counts as a new template ID. Any other reply
                            // is treated as error text and the pair is dropped without a message,
                            // so listTemplates can end up empty.
                            Regex regex = new Regex("^\\d+$");
                            if (regex.IsMatch(newTemplateID))
                            {
                                listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                                {
                                    tempID = newTemplateID,
                                    pro = arrFHD1[0],
                                    city = arrFHD1[1]
                                });
                            }
                        }
                    }
                }
                else if (this.radFHD_Check.Checked)
                {
                    // Existing template IDs from theTemplateID are used as they are. Province and
                    // city are left blank because no lookup is made.
                    listTemplates.Clear();
                    foreach (string tempID in this.theTemplateID)
                    {
                        listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                        {
                            tempID = tempID,
                            pro = "",
                            city = ""
                        });
                    }
                }
                // Video links are refreshed only when dicVideoList already has entries. The keys
                // walked are those of listVideo, and each new value is written under its full key.
                if (this.dicVideoList.Count > 0)
                {
                    try
                    {
                        foreach (string videoKey in this.listVideo)
                        {
                            // GetVideo2 receives the text before the first colon of the key, and
                            // an empty reply keeps the old value. A key made only of colons yields
                            // no parts, so indexing [0] throws; that, like any other failure, ends
                            // the refresh for the remaining keys.
                            string video = Helper.GetVideo2(videoKey.Split(new char[]
                            {
                                ':'
                            }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            if (!string.IsNullOrEmpty(video))
                            {
                                this.dicVideoList[videoKey] = video;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // progressCount counts packages that end early (delisted or zero price). The
                // percentage is progressCount × 100 / listPInfo.Count using integer division, so 1
                // of 3 gives 33.
                int progressCount = 0;
                try
                {
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "开始获取产品类目");
                    // listEntities is checked as a cache of fetched item data keyed by itemid.
                    // mainItem, secondItem and listOtherItems collect the per-package results,
                    // attrKey keeps an attribute key for UploadProduct, and outIDs joins every
                    // kept package's outid.
                    List<StepTranferEntity> listEntities = new List<StepTranferEntity>();
                    int itemIndex = 0;
                    PInfo mainInfo = new PInfo();
                    List<StepTranferEntity> listOtherItems = new List<StepTranferEntity>();
                    StepTranferEntity mainItem = new StepTranferEntity();
                    StepTranferEntity secondItem = new StepTranferEntity();
                    string attrKey = "";
                    string outIDs = "";
                    foreach (PInfo pInfo in this.listPInfo)
                    {
                        // A package is a .data file with a sibling folder of the same name, and
                        // replacing .data with a backslash gives that folder. Example:
                        // D:\pk\shoes.data gives D:\pk\shoes\, and the SKU images sit under
                        // D:\pk\shoes\<url>\pro.
                        string path = pInfo.path.Replace(".data", "\\");
                        // SetData2 runs for each package before sdata2.comItemID and comItemID2
                        // are read at the end of this iteration.
                        this.SetData2(pInfo.path, this.backgroundWorker_Url_Upload);
                        // itemIndex counts packages from 1 in listPInfo order and is compared with
                        // the 1-based positions in sdata2. It is raised before any skip, so a
                        // delisted package still uses up its position number.
                        itemIndex++;
                        StepTranferEntity stepTranferEntity = new StepTranferEntity();
                        string itemID = pInfo.url;
                        int retryCount = 0;
                        if (Enumerable.Any<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID))
                        {
                            retryCount++;
                            stepTranferEntity = Enumerable.FirstOrDefault<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID);
                        }
                        else
                        {
                            // A fresh fetch reports failure through catid. Text containing the
                            // delisted marker skips the package, and the exact rate-limit marker
                            // starts the retry loop.
                            stepTranferEntity = Helper.GetStepEntityFromUrl1(itemID, false, null);
                            if (stepTranferEntity.catid.IndexOf("下架") != -1)
                            {
                                // A delisted package counts toward progress and is left out of
                                // mainItem, listOtherItems and outIDs.
                                progressCount++;
                                this.backgroundWorker_Url_Upload.ReportProgress(progressCount * 100 / this.listPInfo.Count, itemID + "——产品已下架!");
                                continue;
                            }
                            if (stepTranferEntity.catid == "调用频繁")
                            {
                                // Retries with the second argument true, sleeping 10 seconds
                                // first, at most 10 times. Example: if the limit clears on the
                                // third retry, this package has waited 30 seconds.
                                while (stepTranferEntity.catid.Contains("频繁") && retryCount < 10)
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "调用频繁,等10秒...！");
                                    Thread.Sleep(10000);
                                    retryCount++;
                                    stepTranferEntity = Helper.GetStepEntityFromUrl1(itemID, true, null);
                                }
                                // If the item is still limited after the retries, the package is
                                // skipped with tuMessage set to the rate-limit marker and no
                                // progress message, so it is absent from the merge.
                                if (stepTranferEntity.catid.Contains("频繁"))
                                {
                                    UC_UploadLB.tuMessage = "调用频繁";
                                    continue;
                                }
                            }
                        }
                        List<string> listProFiles = new List<string>();
                        // Lists the files of this package's pro folder. The SKU image matching
                        // below searches only these paths.
                        Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\pro"), ref listProFiles, false, -1);
                        // For every SKU that had an image, the remote image reference is dropped
                        // and replaced by a local file from pro when one is found. A SKU with no
                        // local match keeps an empty imagepath and localimgPagh.
                        foreach (List<SkuEntity> skuList in stepTranferEntity.skulist_all)
                        {
                            foreach (SkuEntity subcolor in skuList)
                            {
                                if (!string.IsNullOrEmpty(subcolor.imagepath))
                                {
                                    // attrKey takes the text before the first colon of the SKU's
                                    // attribute and is overwritten by each SKU that has an image.
                                    // After the loop it holds the key of the last such SKU of the
                                    // last package processed. Example: an attribute of 10:20 gives
                                    // 10.
                                    attrKey = subcolor.attribute.Split(new char[]
                                    {
                                        ':'
                                    }, StringSplitOptions.RemoveEmptyEntries)[0];
                                    string imagePathOld = subcolor.imagepath;
                                    subcolor.imagepath = "";
                                    subcolor.localimgPagh = "";
                                    // First lookup: a pro path containing 6: followed by
                                    // Helper.MD5(skuName_Old, 16) and .jpg.
                                    string skuImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => x.IndexOf("6:" + Helper.MD5(subcolor.skuName_Old, 16) + ".jpg") != -1);
                                    if (string.IsNullOrEmpty(skuImage))
                                    {
                                        // Second lookup: a path containing the 6_!!0-item_pic.jpg:
                                        // prefix followed by the same 16 form. When such a file is
                                        // found and exists on disk, it is copied to a path where
                                        // that form is replaced by Helper.MD5(skuName_Old, 32),
                                        // and the copy is used.
                                        string oldImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => x.IndexOf("6_!!0-item_pic.jpg:" + Helper.MD5(subcolor.skuName_Old, 16)) != -1);
                                        if (!string.IsNullOrEmpty(oldImage) && File.Exists(oldImage))
                                        {
                                            skuImage = oldImage.Replace(Helper.MD5(subcolor.skuName_Old, 16), Helper.MD5(subcolor.skuName_Old, 32));
                                            File.Copy(oldImage, skuImage);
                                        }
                                    }
                                    if (string.IsNullOrEmpty(skuImage))
                                    {
                                        // Third lookup: a file named by 32 lowercase hex
                                        // characters plus .jpg whose path also contains a
                                        // Helper.MD2 value. A hit is copied beside itself under
                                        // the 32 form of Helper.MD5 of skuName_Old plus .jpg, and
                                        // the copy is used.
                                        string hashImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => Regex.IsMatch(x, "([0-9a-z]{32}).jpg$") && x.IndexOf(Helper.MD2(imagePathOld.Substring(imagePathOld.Length - 5, 5))) != -1);
                                        if (!string.IsNullOrEmpty(hashImage) && File.Exists(hashImage))
                                        {
                                            FileInfo fileInfo = new FileInfo(hashImage);
                                            skuImage = hashImage.Replace(fileInfo.Name, Helper.MD5(subcolor.skuName_Old, 32) + ".jpg");
                                            File.Copy(hashImage, skuImage);
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(skuImage))
                                    {
                                        // Both path fields get the local file, and fileName_md5
                                        // gets its bare file name without the folder.
                                        subcolor.imagepath = skuImage;
                                        subcolor.localimgPagh = skuImage;
                                        FileInfo fileInfo2 = new FileInfo(skuImage);
                                        subcolor.fileName_md5 = fileInfo2.Name;
                                    }
                                }
                            }
                        }
                        // Copies the package's dicSkuNames_Similiar onto the fetched entity before
                        // it is filed as the main item or as another item.
                        stepTranferEntity.dicSkuNames_Similiar = pInfo.dicSkuNames_Similiar;
                        // Filing is by position. comItemID and comItemID2 are 1-based indexes
                        // parsed with int.Parse, which throws on non-numeric text and sends the
                        // run to the outer catch. Example: comItemID 2 and comItemID2 3 with three
                        // packages make package 2 the main item, packages 1 and 3 other items, and
                        // package 3 also secondItem.
                        if (itemIndex == int.Parse(this.sdata2.comItemID))
                        {
                            mainItem = stepTranferEntity;
                            mainInfo = pInfo;
                        }
                        else
                        {
                            listOtherItems.Add(stepTranferEntity);
                        }
                        if (itemIndex == int.Parse(this.sdata2.comItemID2))
                        {
                            secondItem = stepTranferEntity;
                        }
                        // outIDs joins every kept package's outid with a trailing dash, the main
                        // package included: outids A, B and C give A-B-C-. It later becomes the
                        // outid of the uploaded entity.
                        outIDs = outIDs + stepTranferEntity.outid + "-";
                    }
                    if (mainInfo != null)
                    {
                        // Reloads the settings for the main package, because the loop's last
                        // SetData2 call used the last package, which need not be the main one.
                        string mainPath = mainInfo.path.Replace(".data", "\\");
                        this.SetData2(mainInfo.path, this.backgroundWorker_Url_Upload);
                        // skuIndex is passed by ref to every setSku_ForCombiName call, so the
                        // numbering continues from one item to the next instead of restarting.
                        int skuIndex = -1100;
                        // With cekSkuMain unchecked, listFiles loses every path containing 6:, the
                        // naming used for SKU images in pro. Those images then count neither as
                        // main pictures nor as start slots.
                        if (!this.cekSkuMain.Checked)
                        {
                            mainInfo.listFiles.RemoveAll((string x) => x.IndexOf("6:") != -1);
                        }
                        // When the package has no first-image list, it is rebuilt from listFiles
                        // minus strFiveImg. strFiveImg is created empty when null so that Contains
                        // does not throw.
                        if (mainInfo.strFirstImg == null || mainInfo.strFirstImg.Count == 0)
                        {
                            if (mainInfo.strFiveImg == null)
                            {
                                mainInfo.strFiveImg = new List<string>();
                            }
                            mainInfo.strFirstImg = new List<string>();
                            foreach (string file in mainInfo.listFiles)
                            {
                                if (!mainInfo.strFiveImg.Contains(file))
                                {
                                    mainInfo.strFirstImg.Add(file);
                                }
                            }
                        }
                        // Cancellation check before the slow store calls begin.
                        if (this.backgroundWorker_Url_Upload.CancellationPending)
                        {
                            return;
                        }
                        // startType goes into csvIndex.strStartType: 0 for start now, 1 for
                        // scheduled times, and 2 for the radCKValue2ND option.
                        int startType = 0;
                        List<DateTime> listStartTime = new List<DateTime>();
                        // One start time is prepared per slot, and the slot count is the larger of
                        // the title count and the image count: 3 titles and 5 images give 5 slots.
                        int slotCount = (mainInfo.listTitles.Count > mainInfo.listFiles.Count) ? mainInfo.listTitles.Count : mainInfo.listFiles.Count;
                        // Time windows typed in txtTimeUp, keyed by start time. When two lines
                        // share a start time, only the first is kept.
                        Dictionary<DateTime, DateTime> dicTimeRange = new Dictionary<DateTime, DateTime>();
                        try
                        {
                            // Each line matching H:M-H:M is checked; the pattern is unanchored and
                            // only its first match is used. Hours must be at most 24, minutes at
                            // most 60, and the end hour not before the start hour. Both ends are
                            // placed on the day chosen in dateTimePickerAllDay, so 9:00-11:30
                            // gives a window of two and a half hours. Any exception while parsing
                            // ends the loop through the empty catch and keeps the windows read so
                            // far.
                            Regex regexTime = new Regex("(\\d+):(\\d+)-(\\d+):(\\d+)");
                            string[] lines = this.txtTimeUp.Lines;
                            for (int k = 0; k < lines.Length; k++)
                            {
                                string line = lines[k];
                                if (regexTime.IsMatch(line))
                                {
                                    Match match = regexTime.Match(line);
                                    int startHour = int.Parse(match.Groups[1].Value);
                                    int startMinute = int.Parse(match.Groups[2].Value);
                                    int endHour = int.Parse(match.Groups[3].Value);
                                    int endMinute = int.Parse(match.Groups[4].Value);
                                    if (startHour <= 24 && endHour <= 24 && startMinute <= 60 && endMinute <= 60 && endHour >= startHour)
                                    {
                                        DateTime rangeStart = DateTime.Parse(string.Concat(new object[]
                                        {
                                            this.dateTimePickerAllDay.Value.Year,
                                            "-",
                                            this.dateTimePickerAllDay.Value.Month.ToString(),
                                            "-",
                                            this.dateTimePickerAllDay.Value.Day,
                                            " ",
                                            startHour,
                                            ":",
                                            startMinute,
                                            ":00"
                                        }));
                                        DateTime rangeEnd = DateTime.Parse(string.Concat(new object[]
                                        {
                                            this.dateTimePickerAllDay.Value.Year,
                                            "-",
                                            this.dateTimePickerAllDay.Value.Month.ToString(),
                                            "-",
                                            this.dateTimePickerAllDay.Value.Day,
                                            " ",
                                            endHour,
                                            ":",
                                            endMinute,
                                            ":00"
                                        }));
                                        if (!dicTimeRange.ContainsKey(rangeStart))
                                        {
                                            dicTimeRange.Add(rangeStart, rangeEnd);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Adds up the length of all windows in seconds and lists the window
                        // starts. Overlapping windows have their shared time counted in each.
                        int totalseconds = 0;
                        // With no valid window line, the earliest start and the latest end both
                        // fall back to the current time.
                        DateTime timeStart = (dicTimeRange.Count > 0) ? Enumerable.Min<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key) : DateTime.Now;
                        DateTime maxS = (dicTimeRange.Count > 0) ? Enumerable.Max<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Value) : timeStart;
                        List<DateTime> times = new List<DateTime>();
                        foreach (KeyValuePair<DateTime, DateTime> range in dicTimeRange)
                        {
                            TimeSpan timeSpan = range.Value - range.Key;
                            totalseconds += (int)timeSpan.TotalSeconds;
                            times.Add(range.Key);
                        }
                        // Integer division: 14400 seconds over 5 slots gives a step of 2880
                        // seconds.
                        int stepseconds = totalseconds / slotCount;
                        if (this.radType_Url0.Checked)
                        {
                            // Option 0: every slot starts now.
                            startType = 0;
                            for (int i = 0; i < slotCount; i++)
                            {
                                listStartTime.Add(DateTime.Now);
                            }
                        }
                        else if (this.radType_UrlType1.Checked)
                        {
                            // Fixed interval from datetimeUrl: with numUrl set to 60, the slots
                            // are t, t+60 s, t+120 s and so on.
                            startType = 1;
                            DateTime value = this.datetimeUrl.Value;
                            for (int j = 0; j < slotCount; j++)
                            {
                                listStartTime.Add(value.AddSeconds((double)((int)this.numUrl.Value * j)));
                            }
                        }
                        else if (this.radCKValue2ND.Checked)
                        {
                            // Option 2 also starts every slot now; only startType 2 tells it apart
                            // from option 0.
                            startType = 2;
                            for (int l = 0; l < slotCount; l++)
                            {
                                listStartTime.Add(DateTime.Now);
                            }
                        }
                        else
                        {
                            // Spreads the slots evenly over the windows and jumps the gaps between
                            // them. Example: windows 9:00-11:00 and 14:00-16:00 with 4 slots give
                            // a step of 3600 seconds. The slots are 9:00 and 10:00; then 11:00
                            // lies in no window, because window ends are excluded, and is before
                            // the latest end of 16:00, so it jumps to 14:00, followed by 15:00.
                            startType = 1;
                            for (int m = 0; m < slotCount; m++)
                            {
                                listStartTime.Add(timeStart);
                                timeStart = timeStart.AddSeconds((double)stepseconds);
                                // The jump goes to the earliest window start after the current
                                // time. Once a time reaches the latest window end, it is no longer
                                // moved.
                                if (!Enumerable.Any<KeyValuePair<DateTime, DateTime>>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key < timeStart && timeStart < x.Value) && timeStart < maxS)
                                {
                                    foreach (DateTime rangeStartTime in Enumerable.OrderBy<DateTime, DateTime>(times, (DateTime x) => x))
                                    {
                                        if (rangeStartTime > timeStart)
                                        {
                                            timeStart = rangeStartTime;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Only the first slot is used for the main item's csvIndex; the full list
                        // still goes to UploadProduct.
                        int timeIndex = 0;
                        // With no images left there is no main picture, so the whole job returns,
                        // which also skips the CSV step.
                        if (mainInfo.listFiles.Count == 0)
                        {
                            this.backgroundWorker_Url_Upload.ReportProgress(0, mainInfo.url + "主图为空");
                            return;
                        }
                        // The first title and the first image become the listing's title and main
                        // picture.
                        string mainTitle = mainInfo.listTitles[0];
                        string mainPic = mainInfo.listFiles[0];
                        this.backgroundWorker_Url_Upload.ReportProgress(0, mainInfo.url + "开始分析...");
                        this.backgroundWorker_Url_Upload.ReportProgress(0, mainInfo.url + "开始上传！");
                        // The main item is fetched again by URL rather than taken from mainItem.
                        // The steps below edit uploadEntity for title, images and paths, while the
                        // SKU merge further down reads mainItem.
                        StepTranferEntity uploadEntity = new StepTranferEntity();
                        string mainItemID = mainInfo.url;
                        int retryTimes = 0;
                        if (Enumerable.Any<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == mainItemID))
                        {
                            retryTimes++;
                            uploadEntity = Enumerable.FirstOrDefault<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == mainItemID);
                        }
                        else
                        {
                            uploadEntity = Helper.GetStepEntityFromUrl1(mainItemID, false, null);
                            // A delisted main item ends the whole job, unlike in the package loop,
                            // where it only skipped one package.
                            if (uploadEntity.catid.IndexOf("下架") != -1)
                            {
                                progressCount++;
                                this.backgroundWorker_Url_Upload.ReportProgress(progressCount * 100 / this.listPInfo.Count, mainItemID + "——产品已下架!");
                                return;
                            }
                            // Same retry of 10 attempts at 10-second intervals as in the loop; if
                            // the limit persists, the job returns with tuMessage set.
                            if (uploadEntity.catid == "调用频繁")
                            {
                                while (uploadEntity.catid.Contains("频繁") && retryTimes < 10)
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "调用频繁,等10秒...！");
                                    Thread.Sleep(10000);
                                    retryTimes++;
                                    uploadEntity = Helper.GetStepEntityFromUrl1(mainItemID, true, null);
                                }
                                if (uploadEntity.catid.Contains("频繁"))
                                {
                                    UC_UploadLB.tuMessage = "调用频繁";
                                    return;
                                }
                            }
                        }
                        // Zero-price guard. priceText must parse as a decimal, or the outer catch
                        // ends the run. A price of 0 or less is accepted only when skupriceList
                        // has entries. Example: 0 with two SKU prices continues, and 0 with none
                        // stops the job.
                        if (decimal.Parse(uploadEntity.priceText) <= 0m && uploadEntity.skupriceList.Count == 0)
                        {
                            progressCount++;
                            // Percentage as before, except that a result of exactly 50 is reported
                            // as 51.
                            int progress = (progressCount * 100 / this.listPInfo.Count == 50) ? 51 : (progressCount * 100 / this.listPInfo.Count);
                            this.backgroundWorker_Url_Upload.ReportProgress(progress, mainItemID + "——产品价格为0!");
                            return;
                        }
                        // The package title replaces the fetched title.
                        uploadEntity.title = mainTitle;
                        List<string> listItemImages = new List<string>();
                        List<string> listMainProFiles = new List<string>();
                        List<string> listDesFiles = new List<string>();
                        List<string> listWDesFiles = new List<string>();
                        // Listing images are gathered in the order tbi, then pro when cekSkuMain
                        // is checked, then tbiback. They are then sorted by full path, so the
                        // folder order does not survive. pro, des and wdes are also read in full
                        // into their own lists for SKU and description work.
                        Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\tbi"), ref listItemImages, false, 100);
                        if (this.cekSkuMain.Checked)
                        {
                            Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\pro"), ref listItemImages, false, 100);
                        }
                        Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\tbiback"), ref listItemImages, false, 100);
                        Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\pro"), ref listMainProFiles, false, -1);
                        Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\des"), ref listDesFiles, false, -1);
                        Helper.getFiles(new DirectoryInfo(mainPath + mainInfo.url + "\\wdes"), ref listWDesFiles, false, -1);
                        // wdes is read before it is created when it does not exist, so a fresh
                        // package gets an empty list and an empty folder.
                        if (!Directory.Exists(mainPath + mainInfo.url + "\\wdes"))
                        {
                            Directory.CreateDirectory(mainPath + mainInfo.url + "\\wdes");
                        }
                        listItemImages = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listItemImages, (string x) => x));
                        listDesFiles = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listDesFiles, (string x) => x));
                        listWDesFiles = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listWDesFiles, (string x) => x));
                        // Same local SKU image matching as in the package loop, now on the freshly
                        // fetched main entity and against the main package's pro files.
                        foreach (List<SkuEntity> skuList in uploadEntity.skulist_all)
                        {
                            foreach (SkuEntity subcolor in skuList)
                            {
                                if (!string.IsNullOrEmpty(subcolor.imagepath))
                                {
                                    string imagePathOld = subcolor.imagepath;
                                    subcolor.imagepath = "";
                                    subcolor.localimgPagh = "";
                                    string skuImage = Enumerable.FirstOrDefault<string>(listMainProFiles, (string x) => x.IndexOf("6:" + Helper.MD5(subcolor.skuName_Old, 16) + ".jpg") != -1);
                                    if (string.IsNullOrEmpty(skuImage))
                                    {
                                        string oldImage = Enumerable.FirstOrDefault<string>(listMainProFiles, (string x) => x.IndexOf("6_!!0-item_pic.jpg:" + Helper.MD5(subcolor.skuName_Old, 16)) != -1);
                                        if (!string.IsNullOrEmpty(oldImage) && File.Exists(oldImage))
                                        {
                                            skuImage = oldImage.Replace(Helper.MD5(subcolor.skuName_Old, 16), Helper.MD5(subcolor.skuName_Old, 32));
                                            File.Copy(oldImage, skuImage);
                                        }
                                    }
                                    if (string.IsNullOrEmpty(skuImage))
                                    {
                                        string hashImage = Enumerable.FirstOrDefault<string>(listMainProFiles, (string x) => Regex.IsMatch(x, "([0-9a-z]{32}).jpg$") && x.IndexOf(Helper.MD2(imagePathOld.Substring(imagePathOld.Length - 5, 5))) != -1);
                                        if (!string.IsNullOrEmpty(hashImage) && File.Exists(hashImage))
                                        {
                                            FileInfo fileInfo3 = new FileInfo(hashImage);
                                            skuImage = hashImage.Replace(fileInfo3.Name, Helper.MD5(subcolor.skuName_Old, 32) + ".jpg");
                                            File.Copy(hashImage, skuImage);
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(skuImage))
                                    {
                                        subcolor.imagepath = skuImage;
                                        subcolor.localimgPagh = skuImage;
                                        FileInfo fileInfo4 = new FileInfo(skuImage);
                                        subcolor.fileName_md5 = fileInfo4.Name;
                                    }
                                }
                            }
                        }
                        // The sorted gallery becomes itemimages, and slot 0 is overwritten with
                        // the main picture rather than inserted before it. [a, b, c] becomes
                        // [main, b, c], and an empty gallery becomes [main].
                        uploadEntity.itemimages = listItemImages;
                        if (uploadEntity.itemimages.Count == 0)
                        {
                            uploadEntity.itemimages.Add(mainPic);
                        }
                        else
                        {
                            uploadEntity.itemimages[0] = mainPic;
                        }
                        // flag stays false and is handed to UploadProduct unchanged.
                        bool flag = false;
                        // tuMessage still holds text left by earlier helper calls in this run. An
                        // incomplete-attributes note or a do-not-upload note stops the job with a
                        // progress report.
                        if (UC_UploadLB.tuMessage.IndexOf("属性不全") != -1)
                        {
                            progressCount++;
                            int progress = (progressCount * 100 / this.listPInfo.Count == 50) ? 51 : (progressCount * 100 / this.listPInfo.Count);
                            this.backgroundWorker_Url_Upload.ReportProgress(progress, mainInfo.url + "——属性不全，放弃上传!");
                            return;
                        }
                        if (UC_UploadLB.tuMessage.IndexOf("不上传") != -1)
                        {
                            progressCount++;
                            int progress = (progressCount * 100 / this.listPInfo.Count == 50) ? 51 : (progressCount * 100 / this.listPInfo.Count);
                            this.backgroundWorker_Url_Upload.ReportProgress(progress, mainInfo.url + UC_UploadLB.tuMessage);
                            return;
                        }
                        // Pricing and timing settings for this listing. The Min values copy the
                        // main values when cekMin is unchecked, the first start slot is taken, and
                        // numUrl is stored as the interval.
                        CsvIndex csvIndex = new CsvIndex();
                        csvIndex.bLink = this.cekLink.Checked;
                        csvIndex.ipriceCS = this.numCS_URL.Value;
                        csvIndex.ipriceJS = this.numSJ_URL.Value;
                        csvIndex.ipriceCS_Min = (this.cekMin.Checked ? this.numCS_Min.Value : this.numCS_URL.Value);
                        csvIndex.ipriceJS_Min = (this.cekMin.Checked ? this.numJS_Min.Value : this.numSJ_URL.Value);
                        csvIndex.strStartType = startType.ToString();
                        csvIndex.strStartTime = listStartTime[timeIndex++];
                        csvIndex.strTimeSpan = (int)this.numUrl.Value;
                        // Swaps identities: itemid becomes the fetched outid, which names the item
                        // folder under the main package, and outid becomes the joined list of all
                        // package outids.
                        uploadEntity.itemid = uploadEntity.outid;
                        uploadEntity.outid = outIDs;
                        // Working folders under the item folder: wdes plus several tempi
                        // subfolders. tdes and twdes are emptied next.
                        uploadEntity.wDesPath = mainPath + uploadEntity.itemid + "\\wdes";
                        uploadEntity.tDescPath = mainPath + uploadEntity.itemid + "\\tempi\\tdes";
                        uploadEntity.pDescPath = mainPath + uploadEntity.itemid + "\\tempi\\pdes";
                        uploadEntity.tWDescPath = mainPath + uploadEntity.itemid + "\\tempi\\twdes";
                        uploadEntity.pWDescPath = mainPath + uploadEntity.itemid + "\\tempi\\pwdes";
                        uploadEntity.pTbiPath = mainPath + uploadEntity.itemid + "\\tempi\\ptbi";
                        // Old tdes and twdes output is removed before a new run. If a folder
                        // cannot be deleted, a new name with a timestamp suffix is used instead,
                        // so stale files are not mixed in.
                        if (Directory.Exists(uploadEntity.tDescPath))
                        {
                            try
                            {
                                Directory.Delete(uploadEntity.tDescPath, true);
                            }
                            catch
                            {
                                uploadEntity.tDescPath = string.Concat(new string[]
                                {
                                    mainPath,
                                    uploadEntity.itemid,
                                    "\\tempi\\tdes",
                                    Helper.GetTimeStamp(DateTime.Now)
                                });
                            }
                        }
                        if (Directory.Exists(uploadEntity.tWDescPath))
                        {
                            try
                            {
                                Directory.Delete(uploadEntity.tWDescPath, true);
                            }
                            catch
                            {
                                uploadEntity.tWDescPath = string.Concat(new string[]
                                {
                                    mainPath,
                                    uploadEntity.itemid,
                                    "\\tempi\\twdes",
                                    Helper.GetTimeStamp(DateTime.Now)
                                });
                            }
                        }
                        // Reads the per-seller upload record, nickname.txt in the package folder,
                        // creating it empty if it does not exist. Records are split on ## and each
                        // record on @@; only two-part records count, and the first key wins.
                        // Example: k1@@v1##k2@@v2## gives two entries.
                        Dictionary<string, string> dicUploaded = new Dictionary<string, string>();
                        string uploadedFile = mainPath + HelperGlobal.golbal_raw_nickname + ".txt";
                        if (!File.Exists(uploadedFile))
                        {
                            using (StreamWriter streamWriter2 = new StreamWriter(uploadedFile))
                            {
                                streamWriter2.Write("");
                            }
                        }
                        string uploadedText = "";
                        using (StreamReader streamReader2 = new StreamReader(uploadedFile, Encoding.UTF8))
                        {
                            uploadedText = streamReader2.ReadToEnd();
                        }
                        foreach (string uploadedEntry in Enumerable.ToList<string>(uploadedText.Split(new string[]
                        {
                            "##"
                        }, StringSplitOptions.RemoveEmptyEntries)))
                        {
                            List<string> uploadedParts = Enumerable.ToList<string>(uploadedEntry.Split(new string[]
                            {
                                "@@"
                            }, StringSplitOptions.RemoveEmptyEntries));
                            if (uploadedParts.Count == 2 && !dicUploaded.ContainsKey(uploadedParts[0]))
                            {
                                dicUploaded.Add(uploadedParts[0], uploadedParts[1]);
                            }
                        }
                        Random random = new Random();
                        string templateID = "";
                        // When templates were prepared, one is picked at random. Otherwise one is
                        // requested for the item's origin city and province.
                        if (listTemplates.Count > 0)
                        {
                            templateID = listTemplates[random.Next(listTemplates.Count)].tempID;
                        }
                        else
                        {
                            // get_add_templateid receives the item's location and the cekFHSC and
                            // numFHSC options. An all-digit reply is added to listTemplates;
                            // anything else stops the job with a failure message.
                            templateID = Helper.get_add_templateid(uploadEntity.localCity, uploadEntity.localState, this.cekFHSC.Checked, (int)this.numFHSC.Value);
                            Regex regexID = new Regex("^\\d+$");
                            if (regexID.IsMatch(templateID))
                            {
                                listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                                {
                                    tempID = templateID,
                                    pro = uploadEntity.localState,
                                    city = uploadEntity.localCity
                                });
                            }
                            else
                            {
                                this.backgroundWorker_Url_Upload.ReportProgress(100, mainInfo.url + "-" + uploadEntity.localCity + "——创建运费模板失败");
                                return;
                            }
                        }
                        // Cancellation check before the long getObj call.
                        if (this.backgroundWorker_Url_Upload.CancellationPending)
                        {
                            return;
                        }
                        // With comType 4, the main item takes its attributes, category, SKU lists
                        // and SKU prices from the second chosen package.
                        if (this.sdata2.comType == "4")
                        {
                            mainItem.attributteList = secondItem.attributteList;
                            mainItem.catid = secondItem.catid;
                            mainItem.skulist_all = secondItem.skulist_all;
                            mainItem.skupriceList = secondItem.skupriceList;
                        }
                        // Output holders that Helper2.getObj fills, either through ref or by
                        // adding to the lists passed in.
                        string desText = "";
                        List<string> listDesImages = new List<string>();
                        List<string> listDesLinks = new List<string>();
                        DraroRo.jsonColor2.Rootobject colorRoot = new DraroRo.jsonColor2.Rootobject();
                        List<DraroRo.jsonSku.Rootobject> listSkuRoot = new List<DraroRo.jsonSku.Rootobject>();
                        DraroRo.Json1.Rootobject json1Root = new DraroRo.Json1.Rootobject();
                        List<string> listSkuValues = new List<string>();
                        List<string> listForm = new List<string>();
                        List<string> isKFCustom = new List<string>();
                        List<string> listWL = new List<string>();
                        Dictionary<string, string> sDForm = new Dictionary<string, string>();
                        Dictionary<string, string> sDWL = new Dictionary<string, string>();
                        // Brand options from the three check boxes and the custom brand text.
                        brand brand = new brand();
                        brand.b1 = this.cekBrand1.Checked;
                        brand.b2 = this.cekBrand2.Checked;
                        brand.b3 = this.cekBrand3.Checked;
                        brand.s3 = this.txtBrand3.Text;
                        // getObj is fed the freshly fetched entity and its catid. Its status comes
                        // back through the static tuMessage, which is checked next.
                        Helper2.getObj(this.backgroundWorker_Url_Upload, ref sDForm, ref sDWL, listForm, isKFCustom, listWL, this.cekSJXH.Checked, this.cekSJHH.Checked, brand, uploadEntity, uploadEntity.catid, ref desText, ref listDesImages, ref UC_UploadLB.tuMessage, ref colorRoot, ref listSkuRoot, ref listSkuValues, ref listDesLinks, ref json1Root);
                        // Status outcomes: a skip-product note, a frozen category or lack of
                        // publish permission ends the job; a busy note is retried first.
                        if (UC_UploadLB.tuMessage.Contains("暂跳过该产品"))
                        {
                            this.backgroundWorker_Url_Upload.ReportProgress(100, "发生错误-" + UC_UploadLB.tuMessage);
                            return;
                        }
                        if (UC_UploadLB.tuMessage == "类目已被冻结")
                        {
                            this.backgroundWorker_Url_Upload.ReportProgress(100, "发生错误:" + UC_UploadLB.tuMessage);
                            return;
                        }
                        int busyRetry = 0;
                        // Busy retries: tuMessage is cleared, the job sleeps 10 seconds and calls
                        // getObj again with the same holders, up to 5 times. A run that stays busy
                        // waits 50 seconds in all and then stops.
                        while (UC_UploadLB.tuMessage == "挤爆了" && busyRetry < 5)
                        {
                            busyRetry++;
                            UC_UploadLB.tuMessage = "";
                            this.backgroundWorker_Url_Upload.ReportProgress(100, "访问过快，10秒后恢复...");
                            Thread.Sleep(10000);
                            Helper2.getObj(this.backgroundWorker_Url_Upload, ref sDForm, ref sDWL, listForm, isKFCustom, listWL, this.cekSJXH.Checked, this.cekSJHH.Checked, brand, uploadEntity, uploadEntity.catid, ref desText, ref listDesImages, ref UC_UploadLB.tuMessage, ref colorRoot, ref listSkuRoot, ref listSkuValues, ref listDesLinks, ref json1Root);
                        }
                        if (UC_UploadLB.tuMessage == "挤爆了")
                        {
                            this.backgroundWorker_Url_Upload.ReportProgress(100, "发生错误，稍候再试:" + UC_UploadLB.tuMessage);
                            return;
                        }
                        if (UC_UploadLB.tuMessage == "您当前账号无发布宝贝权限")
                        {
                            this.backgroundWorker_Url_Upload.ReportProgress(100, "您当前账号无发布宝贝权限");
                            return;
                        }
                        // dicSkuCombi is shared by all setSku_ForCombiName calls. The main item
                        // goes first and the others follow in package order, each with
                        // sdata2.deleteListSku and the colour and SKU data returned by getObj.
                        Dictionary<string, List<code_value>> dicSkuCombi = new Dictionary<string, List<code_value>>();
                        Helper2.setSku_ForCombiName(dicSkuCombi, this.sdata2.deleteListSku, mainItem, colorRoot, listSkuRoot, ref skuIndex);
                        for (int n = 0; n < listOtherItems.Count; n++)
                        {
                            StepTranferEntity otherItem = listOtherItems[n];
                            Helper2.setSku_ForCombiName(dicSkuCombi, this.sdata2.deleteListSku, otherItem, colorRoot, listSkuRoot, ref skuIndex);
                        }
                        // Temp root beside the main package: D:\pk\shoes.data gives
                        // D:\pk\shoes\tempi\, which is created when it does not exist.
                        string tempDir = mainInfo.path.Replace(".data", "\\tempi\\");
                        if (!Directory.Exists(tempDir))
                        {
                            Directory.CreateDirectory(tempDir);
                        }
                        // mainItem gets the same folder layout as uploadEntity, built from its own
                        // itemid. Here the old tdes and twdes are deleted with no fallback name,
                        // so a locked folder throws into the outer catch.
                        mainItem.wDesPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\wdes";
                        mainItem.tDescPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\tempi\\tdes";
                        mainItem.pDescPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\tempi\\pdes";
                        mainItem.tWDescPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\tempi\\twdes";
                        mainItem.pWDescPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\tempi\\pwdes";
                        mainItem.pTbiPath = mainInfo.path.Replace(".data", "\\") + mainItem.itemid + "\\tempi\\ptbi";
                        if (Directory.Exists(mainItem.tDescPath))
                        {
                            Directory.Delete(mainItem.tDescPath, true);
                        }
                        if (Directory.Exists(mainItem.tWDescPath))
                        {
                            Directory.Delete(mainItem.tWDescPath, true);
                        }
                        // When bToRemain is set, no listing is created; every ID in listItemIDs is
                        // repaired using the merged data instead.
                        if (this.bToRemain)
                        {
                            // A custom shop category is added by name, and the store's category
                            // list is then searched for the same text to store its Values on the
                            // main package. With no match, fl keeps its earlier value.
                            if (this.radFLCustom.Checked && this.txtFLName.Text != "")
                            {
                                Helper2.AddFL(this.txtFLName.Text);
                                foreach (cItem shopCat in Helper.GetShopCat())
                                {
                                    if (shopCat.Text == this.txtFLName.Text)
                                    {
                                        mainInfo.fl = shopCat.Values;
                                        break;
                                    }
                                }
                            }
                            // Start times are reused in a cycle: with 3 slots and 5 IDs, the slots
                            // used are 0, 1, 2, 0, 1.
                            int remainIndex = 0;
                            foreach (string remainItemID in this.listItemIDs)
                            {
                                // delMin and delMax are reset from their saved values for every
                                // item, because the helpers below take them as arguments.
                                this.delMin = this.delMin0;
                                this.delMax = this.delMax0;
                                UC_UploadLB.tuMessage = "";
                                string cid = "";
                                string spsid = "";
                                string spid = "";
                                string imageKey = "";
                                string skuKey = "";
                                string colorKey = "";
                                string searchKey = "";
                                string itemImages = "";
                                string sku1Key = "";
                                DateTime startTime = DateTime.Now;
                                if (remainIndex >= listStartTime.Count)
                                {
                                    remainIndex = 0;
                                }
                                startTime = listStartTime[remainIndex++];
                                List<string> skuNames = new List<string>();
                                Dictionary<string, string> skuOption = new Dictionary<string, string>();
                                // RemainItem1 returns OK, a request to use the older repair route,
                                // or another value. On OK, the ref strings carry the parent ID
                                // (cid), keys, image and SKU data, which are passed on to
                                // RemainProduct.
                                string remainResult = Helper2.RemainItem1(ref sku1Key, ref skuKey, ref colorKey, ref searchKey, ref itemImages, ref cid, ref spsid, ref spid, ref imageKey, ref skuNames, ref skuOption, this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage);
                                // Cancellation leaves the repair loop, and the cancellation check
                                // after the branches then returns before the CSV step.
                                if (this.backgroundWorker_Url_Upload.CancellationPending)
                                {
                                    break;
                                }
                                // Any other result is reported with the text RemainItem1 left in
                                // tuMessage.
                                if (remainResult != "OK" && remainResult != "回到旧版修正")
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(100, remainItemID + "--" + UC_UploadLB.tuMessage);
                                }
                                else if (remainResult == "回到旧版修正")
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "开始修正" + remainItemID + "...");
                                    UC_UploadLB.tuMessage = "";
                                    // Older repair route. RemainItem receives delMin and delMax
                                    // and returns 1 for success, 0 for failure, text starting with
                                    // error:, or other text that is reported as it is.
                                    string fixResult = Helper2.RemainItem(this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage, this.delMin, this.delMax);
                                    // The call is repeated ten seconds apart while the result is
                                    // not 1 and contains the busy marker, until cancellation.
                                    while (fixResult != "1" && fixResult.Contains("挤爆了") && !this.backgroundWorker_Url_Upload.CancellationPending)
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "过程中过于频繁，系统自动等待十秒后再试...");
                                        Thread.Sleep(10000);
                                        fixResult = Helper2.RemainItem(this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage, this.delMin, this.delMax);
                                    }
                                    if (fixResult.StartsWith("error:"))
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "出错" + fixResult);
                                    }
                                    else if (fixResult == "1")
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, string.Concat(new string[]
                                        {
                                            "修正",
                                            remainItemID,
                                            "成功！",
                                            UC_UploadLB.tuMessage
                                        }));
                                    }
                                    else if (fixResult == "0")
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "失败！");
                                    }
                                    else
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, remainItemID + "-" + fixResult);
                                    }
                                    if (this.backgroundWorker_Url_Upload.CancellationPending)
                                    {
                                        return;
                                    }
                                    // A 2-second pause follows each older-route repair before the
                                    // next ID.
                                    Thread.Sleep(2000);
                                }
                                else if (mainItem.itemid == cid)
                                {
                                    // Only a listing whose parent ID equals the main item's itemid
                                    // is repaired with the merged data; any other ID gets a
                                    // not-main message.
                                    List<string> listHistory = new List<string>();
                                    try
                                    {
                                        // History is the union of nickname_his2.txt, which is
                                        // created empty when it does not exist, and
                                        // nickname_his.txt, which is read only if present. They
                                        // are joined with @@ and split on @@ with empty pieces
                                        // dropped. Example: his2 holding a@@b and his holding c
                                        // give [a, b, c]; an empty his2 gives @@c and so [c]. Any
                                        // failure leaves the list empty or partial.
                                        string dataPath = mainInfo.path;
                                        string historyFile = dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his2.txt";
                                        if (!File.Exists(historyFile))
                                        {
                                            try
                                            {
                                                File.Create(historyFile).Dispose();
                                                using (StreamWriter streamWriter3 = new StreamWriter(historyFile))
                                                {
                                                    streamWriter3.Write("");
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        string historyText = "";
                                        try
                                        {
                                            using (StreamReader streamReader3 = new StreamReader(historyFile, Encoding.UTF8))
                                            {
                                                historyText = streamReader3.ReadToEnd();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (File.Exists(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt"))
                                        {
                                            try
                                            {
                                                using (StreamReader streamReader4 = new StreamReader(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt", Encoding.UTF8))
                                                {
                                                    historyText = historyText + "@@" + streamReader4.ReadToEnd();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        listHistory = Enumerable.ToList<string>(historyText.Split(new string[]
                                        {
                                            "@@"
                                        }, StringSplitOptions.RemoveEmptyEntries));
                                    }
                                    catch
                                    {
                                    }
                                    this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + uploadEntity.itemid + "开始修正");
                                    // Up to three attempts. The first always runs. A second runs
                                    // only when the first failed and set bRetry. A third runs
                                    // after 100 ms, with bRetry reset, whenever the earlier ones
                                    // failed. Example: the first fails without setting bRetry, so
                                    // the second is skipped and the third runs.
                                    bool bRetry = false;
                                    bool bSuccess = this.RemainProduct(ref bRetry, sku1Key, skuKey, colorKey, searchKey, itemImages, spsid, imageKey, spid, skuNames, skuOption, remainItemID, startTime, mainInfo, csvIndex, mainItem, itemIndex, listHistory, listItemImages, listDesFiles, false, listTemplates, secondItem, listOtherItems, skuCombime, attrKey, cid, true, false);
                                    if (!bSuccess && bRetry)
                                    {
                                        bSuccess = this.RemainProduct(ref bRetry, sku1Key, skuKey, colorKey, searchKey, itemImages, spsid, imageKey, spid, skuNames, skuOption, remainItemID, startTime, mainInfo, csvIndex, mainItem, itemIndex, listHistory, listItemImages, listDesFiles, false, listTemplates, secondItem, listOtherItems, skuCombime, attrKey, cid, true, false);
                                    }
                                    if (!bSuccess)
                                    {
                                        Thread.Sleep(100);
                                        bRetry = false;
                                        bSuccess = this.RemainProduct(ref bRetry, sku1Key, skuKey, colorKey, searchKey, itemImages, spsid, imageKey, spid, skuNames, skuOption, remainItemID, startTime, mainInfo, csvIndex, mainItem, itemIndex, listHistory, listItemImages, listDesFiles, false, listTemplates, secondItem, listOtherItems, skuCombime, attrKey, cid, true, false);
                                    }
                                    if (bSuccess)
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + uploadEntity.itemid + "修正成功");
                                    }
                                    else
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + uploadEntity.itemid + "修正失败");
                                    }
                                }
                                else
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(100, "id=" + remainItemID + "对应的上家链接不是主品，无法修正");
                                }
                            }
                        }
                        else
                        {
                            // Upload route for the merged listing. bCsv is true only in mode 7 and
                            // is passed on to UploadProduct.
                            bool bCsv = false;
                            if (this.iBazai == 7)
                            {
                                bCsv = true;
                            }
                            List<string> listHistory = new List<string>();
                            // historyFile keeps the his2 path, so UploadProduct receives it along
                            // with the parsed history entries.
                            string historyFile = "";
                            try
                            {
                                string dataPath = mainInfo.path;
                                historyFile = dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his2.txt";
                                if (!File.Exists(historyFile))
                                {
                                    try
                                    {
                                        File.Create(historyFile).Dispose();
                                        using (StreamWriter streamWriter4 = new StreamWriter(historyFile))
                                        {
                                            streamWriter4.Write("");
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                string historyText = "";
                                try
                                {
                                    using (StreamReader streamReader5 = new StreamReader(historyFile, Encoding.UTF8))
                                    {
                                        historyText = streamReader5.ReadToEnd();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                if (File.Exists(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt"))
                                {
                                    try
                                    {
                                        using (StreamReader streamReader6 = new StreamReader(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt", Encoding.UTF8))
                                        {
                                            historyText = historyText + "@@" + streamReader6.ReadToEnd();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                listHistory = Enumerable.ToList<string>(historyText.Split(new string[]
                                {
                                    "@@"
                                }, StringSplitOptions.RemoveEmptyEntries));
                            }
                            catch
                            {
                            }
                            bool bUploaded = false;
                            // For a new listing, delMin is 0 and delMax is 100000, in place of the
                            // saved values used for repairs.
                            this.delMin = 0m;
                            this.delMax = 100000m;
                            if (this.radFLCustom.Checked && this.txtFLName.Text != "")
                            {
                                Helper2.AddFL(this.txtFLName.Text);
                                foreach (cItem shopCat in Helper.GetShopCat())
                                {
                                    if (shopCat.Text == this.txtFLName.Text)
                                    {
                                        mainInfo.fl = shopCat.Values;
                                        break;
                                    }
                                }
                            }
                            // When no template was prepared, the supplier's own shipping setup is
                            // copied. getYF gives a fee string in the same name:id:fee#... form
                            // and a base fee strNormal, and the item's province and city form a
                            // single origin pair.
                            if (listTemplates.Count == 0)
                            {
                                this.backgroundWorker_Url_Upload.ReportProgress(0, uploadEntity.itemid + "-匹配上家运费模板...");
                                try
                                {
                                    YF yF = Helper2.getYF(uploadEntity.itemid);
                                    string fHD = yF.getFHD2();
                                    List<PostFee2> listSupplierFee = new List<PostFee2>();
                                    foreach (string feeEntry in fHD.Split(new char[]
                                    {
                                        '#'
                                    }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        string[] feeParts = feeEntry.Split(new char[]
                                        {
                                            ':'
                                        }, StringSplitOptions.RemoveEmptyEntries);
                                        if (feeParts.Length == 3)
                                        {
                                            PostFee2 postFee2 = new PostFee2();
                                            postFee2.name = feeParts[0];
                                            postFee2.id = feeParts[1];
                                            postFee2.fee = feeParts[2];
                                            listSupplierFee.Add(postFee2);
                                        }
                                    }
                                    // The origin string is state:city with no #, so the loop runs
                                    // at most once. An empty state or city leaves a single part,
                                    // and no template is made.
                                    foreach (string fhdEntry in (uploadEntity.localState + ":" + uploadEntity.localCity).Split(new char[]
                                    {
                                        '#'
                                    }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        string[] arrFHD1 = fhdEntry.Split(new char[]
                                        {
                                            ':'
                                        }, StringSplitOptions.RemoveEmptyEntries);
                                        if (arrFHD1.Length == 2)
                                        {
                                            IQueryable<REGION_sqlite> regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => (x.NAME == arrFHD1[1] + "市" || x.NAME == arrFHD1[1]) && x.LEVEL == 2);
                                            if (Queryable.Count<REGION_sqlite>(regions) == 0)
                                            {
                                                regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => x.NAMEPATH.Contains(arrFHD1[0]) && x.LEVEL == 2);
                                            }
                                            string codePath = "";
                                            if (Queryable.Count<REGION_sqlite>(regions) > 0)
                                            {
                                                codePath = Enumerable.ToList<REGION_sqlite>(regions)[0].CodePath;
                                            }
                                            else
                                            {
                                                codePath = Enumerable.First<KeyValuePair<string, string>>(HelperGlobal.global_dicTemplate[HelperGlobal.golbal_raw_nickname]).Key;
                                            }
                                            // Same creation call as in the seller-defined case,
                                            // but with the supplier's base fee in place of numYF1.
                                            string newTemplateID = Helper.GetPage_Template_Add(arrFHD1[1] + DateTime.Now.Ticks.ToString(), codePath, yF.strNormal, listSupplierFee, "1", this.cekFHSC.Checked, (int)this.numFHSC.Value);
                                            Regex regexID = new Regex("^\\d+$");
                                            if (regexID.IsMatch(newTemplateID))
                                            {
                                                listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                                                {
                                                    tempID = newTemplateID,
                                                    pro = arrFHD1[0],
                                                    city = arrFHD1[1]
                                                });
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // Any failure while copying the supplier setup was swallowed
                                // above. An empty list here is only reported, with a message
                                // announcing an automatic template that has the same origin.
                                if (listTemplates.Count == 0)
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, uploadEntity.itemid + "-上家运费模板匹配失败，系统自动添加一个同发货地的模板...");
                                }
                            }
                            // UploadProduct receives the main package and merged item, all start
                            // slots, the galleries, the templates, the history path, the second
                            // and other items, SkuCombime, attrKey, tempDir and the CSV flag.
                            // bUploaded comes back by ref.
                            this.UploadProduct(ref bUploaded, listStartTime, mainInfo, csvIndex, mainItem, itemIndex, listHistory, listItemImages, listDesFiles, flag, listTemplates, historyFile, secondItem, listOtherItems, skuCombime, attrKey, tempDir, true, bCsv);
                            if (this.backgroundWorker_Url_Upload.CancellationPending)
                            {
                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the merged branch is reported with its full text, and
                    // execution then continues to the CSV step.
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "产生错误：" + ex.ToString());
                }
            }
            else
            {
                // All remaining modes list each package on its own, and mode 5 also sets the CSV
                // flag. Templates and videos are prepared the same way as in the merged branch,
                // and this part also runs before the try block.
                List<DraroRo.JsonTB.TemplageClss> listTemplates = new List<DraroRo.JsonTB.TemplageClss>();
                if (this.radFHD_SJ.Checked)
                {
                    List<PostFee2> listPostFee = new List<PostFee2>();
                    foreach (string feeEntry in this.txtFHD2.Text.Split(new char[]
                    {
                        '#'
                    }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] feeParts = feeEntry.Split(new char[]
                        {
                            ':'
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (feeParts.Length == 3)
                        {
                            PostFee2 postFee3 = new PostFee2();
                            postFee3.name = feeParts[0];
                            postFee3.id = feeParts[1];
                            postFee3.fee = feeParts[2];
                            listPostFee.Add(postFee3);
                        }
                    }
                    foreach (string fhdEntry in this.txtFHD.Text.Split(new char[]
                    {
                        '#'
                    }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] arrFHD1 = fhdEntry.Split(new char[]
                        {
                            ':'
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (arrFHD1.Length == 2)
                        {
                            IQueryable<REGION_sqlite> regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => (x.NAME == arrFHD1[1] + "市" || x.NAME == arrFHD1[1]) && x.LEVEL == 2);
                            if (Queryable.Count<REGION_sqlite>(regions) == 0)
                            {
                                regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => x.NAMEPATH.Contains(arrFHD1[0]) && x.LEVEL == 2);
                            }
                            string codePath = "";
                            if (Queryable.Count<REGION_sqlite>(regions) > 0)
                            {
                                codePath = Enumerable.ToList<REGION_sqlite>(regions)[0].CodePath;
                            }
                            else
                            {
                                codePath = Enumerable.First<KeyValuePair<string, string>>(HelperGlobal.global_dicTemplate[HelperGlobal.golbal_raw_nickname]).Key;
                            }
                            string newTemplateID = Helper.GetPage_Template_Add(arrFHD1[1] + DateTime.Now.Ticks.ToString(), codePath, this.numYF1.Value.ToString(), listPostFee, "1", this.cekFHSC.Checked, (int)this.numFHSC.Value);
                            Regex regex5 = new Regex("^\\d+$");
                            if (regex5.IsMatch(newTemplateID))
                            {
                                listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                                {
                                    tempID = newTemplateID,
                                    city = arrFHD1[1],
                                    pro = arrFHD1[0]
                                });
                            }
                        }
                    }
                }
                else if (this.radFHD_Check.Checked)
                {
                    listTemplates.Clear();
                    foreach (string tempID in this.theTemplateID)
                    {
                        listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                        {
                            tempID = tempID,
                            pro = "",
                            city = ""
                        });
                    }
                }
                // listVideo and dicVideoList are instance state, so the refreshed links are shared
                // by every item of this run.
                if (this.dicVideoList.Count > 0)
                {
                    try
                    {
                        foreach (string videoKey in this.listVideo)
                        {
                            string video2 = Helper.GetVideo2(videoKey.Split(new char[]
                            {
                                ':'
                            }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            if (!string.IsNullOrEmpty(video2))
                            {
                                this.dicVideoList[videoKey] = video2;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // progressCount and the percentage use listPInfo.Count even in repair mode, where
                // the loop walks listItemIDs instead.
                int progressCount = 0;
                this.backgroundWorker_Url_Upload.ReportProgress(0, "开始获取产品类目");
                try
                {
                    List<StepTranferEntity> listEntities = new List<StepTranferEntity>();
                    int itemIndex = 0;
                    // Repair mode without merging: each listed ID is matched to the package whose
                    // URL equals its parent ID.
                    if (this.bToRemain)
                    {
                        DateTime timeStart = default(DateTime);
                        List<DateTime> listStartTime = new List<DateTime>();
                        int startType = 0;
                        // Slots are counted by listed IDs here, one per repair, rather than by
                        // titles and images.
                        int count = this.listItemIDs.Count;
                        Dictionary<DateTime, DateTime> dicTimeRange = new Dictionary<DateTime, DateTime>();
                        try
                        {
                            Regex regexTime = new Regex("(\\d+):(\\d+)-(\\d+):(\\d+)");
                            string[] lines = this.txtTimeUp.Lines;
                            for (int k = 0; k < lines.Length; k++)
                            {
                                string line = lines[k];
                                if (regexTime.IsMatch(line))
                                {
                                    Match match = regexTime.Match(line);
                                    int startHour = int.Parse(match.Groups[1].Value);
                                    int startMinute = int.Parse(match.Groups[2].Value);
                                    int endHour = int.Parse(match.Groups[3].Value);
                                    int endMinute = int.Parse(match.Groups[4].Value);
                                    if (startHour <= 24 && endHour <= 24 && startMinute <= 60 && endMinute <= 60 && endHour >= startHour)
                                    {
                                        DateTime rangeStart = DateTime.Parse(string.Concat(new object[]
                                        {
                                            this.dateTimePickerAllDay.Value.Year,
                                            "-",
                                            this.dateTimePickerAllDay.Value.Month.ToString(),
                                            "-",
                                            this.dateTimePickerAllDay.Value.Day,
                                            " ",
                                            startHour,
                                            ":",
                                            startMinute,
                                            ":00"
                                        }));
                                        DateTime rangeEnd = DateTime.Parse(string.Concat(new object[]
                                        {
                                            this.dateTimePickerAllDay.Value.Year,
                                            "-",
                                            this.dateTimePickerAllDay.Value.Month.ToString(),
                                            "-",
                                            this.dateTimePickerAllDay.Value.Day,
                                            " ",
                                            endHour,
                                            ":",
                                            endMinute,
                                            ":00"
                                        }));
                                        if (!dicTimeRange.ContainsKey(rangeStart))
                                        {
                                            dicTimeRange.Add(rangeStart, rangeEnd);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        int totalSeconds = 0;
                        timeStart = (dicTimeRange.Count > 0) ? Enumerable.Min<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key) : DateTime.Now;
                        DateTime maxS = (dicTimeRange.Count > 0) ? Enumerable.Max<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Value) : timeStart;
                        List<DateTime> times = new List<DateTime>();
                        foreach (KeyValuePair<DateTime, DateTime> range in dicTimeRange)
                        {
                            TimeSpan timeSpan2 = range.Value - range.Key;
                            totalSeconds += (int)timeSpan2.TotalSeconds;
                            times.Add(range.Key);
                        }
                        // Example: two windows of 3600 seconds and 4 IDs give a step of 1800
                        // seconds.
                        int stepSeconds = totalSeconds / count;
                        if (this.radType_Url0.Checked)
                        {
                            startType = 0;
                            for (int i = 0; i < count; i++)
                            {
                                listStartTime.Add(DateTime.Now);
                            }
                        }
                        else if (this.radType_UrlType1.Checked)
                        {
                            startType = 1;
                            DateTime value3 = this.datetimeUrl.Value;
                            for (int j = 0; j < count; j++)
                            {
                                listStartTime.Add(value3.AddSeconds((double)((int)this.numUrl.Value * j)));
                            }
                        }
                        else if (this.radCKValue2ND.Checked)
                        {
                            startType = 2;
                            for (int l = 0; l < count; l++)
                            {
                                listStartTime.Add(DateTime.Now);
                            }
                        }
                        else
                        {
                            startType = 1;
                            for (int m = 0; m < count; m++)
                            {
                                listStartTime.Add(timeStart);
                                timeStart = timeStart.AddSeconds((double)stepSeconds);
                                if (!Enumerable.Any<KeyValuePair<DateTime, DateTime>>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key < timeStart && timeStart < x.Value) && timeStart < maxS)
                                {
                                    foreach (DateTime rangeStartTime in Enumerable.OrderBy<DateTime, DateTime>(times, (DateTime x) => x))
                                    {
                                        if (rangeStartTime > timeStart)
                                        {
                                            timeStart = rangeStartTime;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        int timeIndex = 0;
                        // The custom shop category is resolved once, before the loop, and applied
                        // to each matched package.
                        string flName = "";
                        if (this.radFLCustom.Checked && this.txtFLName.Text != "")
                        {
                            Helper2.AddFL(this.txtFLName.Text);
                            foreach (cItem shopCat in Helper.GetShopCat())
                            {
                                if (shopCat.Text == this.txtFLName.Text)
                                {
                                    flName = shopCat.Values;
                                    break;
                                }
                            }
                        }
                        foreach (string remainItemID in this.listItemIDs)
                        {
                            this.delMin = this.delMin0;
                            this.delMax = this.delMax0;
                            // A new CsvIndex is made for each ID, each with its own start slot.
                            CsvIndex csvIndex2 = new CsvIndex();
                            csvIndex2.bLink = this.cekLink.Checked;
                            csvIndex2.ipriceCS = this.numCS_URL.Value;
                            csvIndex2.ipriceJS = this.numSJ_URL.Value;
                            csvIndex2.ipriceCS_Min = (this.cekMin.Checked ? this.numCS_Min.Value : this.numCS_URL.Value);
                            csvIndex2.ipriceJS_Min = (this.cekMin.Checked ? this.numJS_Min.Value : this.numSJ_URL.Value);
                            csvIndex2.strStartType = startType.ToString();
                            DateTime strStartTime = DateTime.Now;
                            // Wraps the slot index once every slot has been used, as in the merged
                            // repair loop.
                            if (timeIndex >= listStartTime.Count)
                            {
                                timeIndex = 0;
                            }
                            strStartTime = listStartTime[timeIndex++];
                            csvIndex2.strStartTime = strStartTime;
                            csvIndex2.strTimeSpan = (int)this.numUrl.Value;
                            UC_UploadLB.tuMessage = "";
                            string parentID = "";
                            string spsid2 = "";
                            string spid2 = "";
                            string imageKey2 = "";
                            string skuKey2 = "";
                            List<string> skuNames2 = new List<string>();
                            Dictionary<string, string> skuOption2 = new Dictionary<string, string>();
                            string colorKey2 = "";
                            string searchKey2 = "";
                            string itemImages2 = "";
                            string sku1Key2 = "";
                            // parentID comes back through ref and selects the package used below.
                            string remainResult = Helper2.RemainItem1(ref sku1Key2, ref skuKey2, ref colorKey2, ref searchKey2, ref itemImages2, ref parentID, ref spsid2, ref spid2, ref imageKey2, ref skuNames2, ref skuOption2, this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage);
                            if (remainResult != "OK" && remainResult != "回到旧版修正")
                            {
                                this.backgroundWorker_Url_Upload.ReportProgress(100, remainItemID + "--" + UC_UploadLB.tuMessage);
                            }
                            else if (remainResult == "回到旧版修正")
                            {
                                this.backgroundWorker_Url_Upload.ReportProgress(0, "开始修正" + remainItemID + "...");
                                UC_UploadLB.tuMessage = "";
                                string fixResult = Helper2.RemainItem(this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage, this.delMin, this.delMax);
                                while (fixResult != "1" && fixResult.Contains("挤爆了") && !this.backgroundWorker_Url_Upload.CancellationPending)
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "过程中过于频繁，系统自动等待十秒后再试...");
                                    Thread.Sleep(10000);
                                    fixResult = Helper2.RemainItem(this.backgroundWorker_Url_Upload, remainItemID, ref UC_UploadLB.tuMessage, this.delMin, this.delMax);
                                }
                                if (fixResult.StartsWith("error:"))
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "出错" + fixResult);
                                }
                                else if (fixResult == "1")
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, string.Concat(new string[]
                                    {
                                        "修正",
                                        remainItemID,
                                        "成功！",
                                        UC_UploadLB.tuMessage
                                    }));
                                }
                                else if (fixResult == "0")
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, "修正" + remainItemID + "失败！");
                                }
                                else
                                {
                                    this.backgroundWorker_Url_Upload.ReportProgress(0, remainItemID + "-" + fixResult);
                                }
                                if (this.backgroundWorker_Url_Upload.CancellationPending)
                                {
                                    return;
                                }
                                Thread.Sleep(2000);
                            }
                            else if (Enumerable.Any<PInfo>(this.listPInfo, (PInfo x) => x.url == parentID))
                            {
                                // Takes the first package whose url equals parentID, applies the
                                // resolved category to it when there is one, and loads that
                                // package's settings.
                                PInfo remainInfo = Enumerable.First<PInfo>(this.listPInfo, (PInfo x) => x.url == parentID);
                                if (!string.IsNullOrEmpty(flName))
                                {
                                    remainInfo.fl = flName;
                                }
                                this.SetData2(remainInfo.path, this.backgroundWorker_Url_Upload);
                                StepTranferEntity remainEntity = new StepTranferEntity();
                                string itemID = remainInfo.url;
                                int retryCount = 0;
                                // listEntities is filled below, so a second ID with the same
                                // parent reuses the first fetch instead of calling the store
                                // again.
                                if (Enumerable.Any<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID))
                                {
                                    retryCount++;
                                    remainEntity = Enumerable.FirstOrDefault<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID);
                                }
                                else
                                {
                                    remainEntity = Helper.GetStepEntityFromUrl1(itemID, false, null);
                                    if (remainEntity.catid.IndexOf("下架") != -1)
                                    {
                                        progressCount++;
                                        this.backgroundWorker_Url_Upload.ReportProgress(progressCount * 100 / this.listPInfo.Count, itemID + "——产品已下架!");
                                        // A delisted or still rate-limited parent skips only this
                                        // ID.
                                        continue;
                                    }
                                    if (remainEntity.catid == "调用频繁")
                                    {
                                        while (remainEntity.catid.Contains("频繁") && retryCount < 10)
                                        {
                                            this.backgroundWorker_Url_Upload.ReportProgress(0, "调用频繁,等10秒...！");
                                            Thread.Sleep(10000);
                                            retryCount++;
                                            remainEntity = Helper.GetStepEntityFromUrl1(itemID, true, null);
                                        }
                                        if (remainEntity.catid.Contains("频繁"))
                                        {
                                            UC_UploadLB.tuMessage = "调用频繁";
                                            continue;
                                        }
                                    }
                                    // Only a successful fetch is cached; delisted or still-limited
                                    // items are fetched again for a later ID.
                                    listEntities.Add(remainEntity);
                                }
                                // A zero-price parent is reported and the ID is skipped; the loop
                                // goes on with the next ID.
                                if (decimal.Parse(remainEntity.priceText) <= 0m && remainEntity.skupriceList.Count == 0)
                                {
                                    progressCount++;
                                    int progress = (progressCount * 100 / this.listPInfo.Count == 50) ? 51 : (progressCount * 100 / this.listPInfo.Count);
                                    this.backgroundWorker_Url_Upload.ReportProgress(progress, itemID + "——产品价格为0!");
                                }
                                else
                                {
                                    // Only the 32-hex lookup is done here, without the copy step
                                    // used for new listings, so a hit is used under its own name.
                                    List<string> listProFiles = new List<string>();
                                    Helper.getFiles(new DirectoryInfo(remainInfo.path.Replace(".data", "\\") + remainInfo.url + "\\pro"), ref listProFiles, false, -1);
                                    foreach (List<SkuEntity> skuList in remainEntity.skulist_all)
                                    {
                                        foreach (SkuEntity subcolor in skuList)
                                        {
                                            if (!string.IsNullOrEmpty(subcolor.imagepath))
                                            {
                                                string imagePathOld = subcolor.imagepath;
                                                subcolor.imagepath = "";
                                                subcolor.localimgPagh = "";
                                                string skuImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => Regex.IsMatch(x, "([0-9a-z]{32}).jpg$") && x.IndexOf(Helper.MD2(imagePathOld.Substring(imagePathOld.Length - 5, 5))) != -1);
                                                if (!string.IsNullOrEmpty(skuImage))
                                                {
                                                    subcolor.imagepath = skuImage;
                                                    subcolor.localimgPagh = skuImage;
                                                    FileInfo fileInfo5 = new FileInfo(skuImage);
                                                    subcolor.fileName_md5 = fileInfo5.Name;
                                                }
                                            }
                                        }
                                    }
                                    // Cancellation breaks out of the ID loop.
                                    if (this.backgroundWorker_Url_Upload.CancellationPending)
                                    {
                                        break;
                                    }
                                    // History is read from the matched package's folder, in the
                                    // same way as in the merged repair.
                                    List<string> listHistory = new List<string>();
                                    string historyFile = "";
                                    try
                                    {
                                        string dataPath = remainInfo.path;
                                        historyFile = dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his2.txt";
                                        if (!File.Exists(historyFile))
                                        {
                                            try
                                            {
                                                File.Create(historyFile).Dispose();
                                                using (StreamWriter streamWriter5 = new StreamWriter(historyFile))
                                                {
                                                    streamWriter5.Write("");
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        string historyText = "";
                                        try
                                        {
                                            using (StreamReader streamReader7 = new StreamReader(historyFile, Encoding.UTF8))
                                            {
                                                historyText = streamReader7.ReadToEnd();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (File.Exists(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt"))
                                        {
                                            try
                                            {
                                                using (StreamReader streamReader8 = new StreamReader(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt", Encoding.UTF8))
                                                {
                                                    historyText = historyText + "@@" + streamReader8.ReadToEnd();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        listHistory = Enumerable.ToList<string>(historyText.Split(new string[]
                                        {
                                            "@@"
                                        }, StringSplitOptions.RemoveEmptyEntries));
                                    }
                                    catch
                                    {
                                    }
                                    this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + remainEntity.itemid + "开始修正");
                                    bool bRetry = false;
                                    // Attempts as in the merged repair, but with empty galleries,
                                    // no second or other items, no SkuCombime and no attrKey, and
                                    // without the 100 ms pause. The third attempt runs whenever
                                    // the first two failed.
                                    bool bSuccess = this.RemainProduct(ref bRetry, sku1Key2, skuKey2, colorKey2, searchKey2, itemImages2, spsid2, imageKey2, spid2, skuNames2, skuOption2, remainItemID, strStartTime, remainInfo, csvIndex2, remainEntity, itemIndex, listHistory, new List<string>(), new List<string>(), false, listTemplates, null, null, null, "", parentID, false, false);
                                    if (!bSuccess && bRetry)
                                    {
                                        bSuccess = this.RemainProduct(ref bRetry, sku1Key2, skuKey2, colorKey2, searchKey2, itemImages2, spsid2, imageKey2, spid2, skuNames2, skuOption2, remainItemID, strStartTime, remainInfo, csvIndex2, remainEntity, itemIndex, listHistory, new List<string>(), new List<string>(), false, listTemplates, null, null, null, "", parentID, false, false);
                                    }
                                    if (!bSuccess)
                                    {
                                        bSuccess = this.RemainProduct(ref bRetry, sku1Key2, skuKey2, colorKey2, searchKey2, itemImages2, spsid2, imageKey2, spid2, skuNames2, skuOption2, remainItemID, strStartTime, remainInfo, csvIndex2, remainEntity, itemIndex, listHistory, new List<string>(), new List<string>(), false, listTemplates, null, null, null, "", parentID, false, false);
                                    }
                                    if (bSuccess)
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + remainEntity.itemid + "修正成功");
                                    }
                                    else
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(22, "id=" + remainEntity.itemid + "修正失败");
                                    }
                                }
                            }
                            else
                            {
                                // No loaded package has this parent ID, so the ID cannot be
                                // repaired from the loaded data.
                                this.backgroundWorker_Url_Upload.ReportProgress(100, "id=" + remainItemID + "数据包中没有对应的上家，无法修正");
                            }
                        }
                    }
                    else
                    {
                        // Per-package upload: each package is prepared and listed on its own.
                        foreach (PInfo pInfo in this.listPInfo)
                        {
                            string path = pInfo.path.Replace(".data", "\\");
                            this.SetData2(pInfo.path, this.backgroundWorker_Url_Upload);
                            // itemIndex is passed to UploadProduct as this package's 1-based
                            // position.
                            itemIndex++;
                            if (!this.cekSkuMain.Checked)
                            {
                                // Same removal of SKU images from listFiles when cekSkuMain is
                                // unchecked, applied to each package.
                                pInfo.listFiles.RemoveAll((string x) => x.IndexOf("6:") != -1);
                            }
                            if (pInfo.strFirstImg == null || pInfo.strFirstImg.Count == 0)
                            {
                                if (pInfo.strFiveImg == null)
                                {
                                    pInfo.strFiveImg = new List<string>();
                                }
                                pInfo.strFirstImg = new List<string>();
                                foreach (string file in pInfo.listFiles)
                                {
                                    if (!pInfo.strFiveImg.Contains(file))
                                    {
                                        pInfo.strFirstImg.Add(file);
                                    }
                                }
                            }
                            if (this.backgroundWorker_Url_Upload.CancellationPending)
                            {
                                return;
                            }
                            int startType = 0;
                            List<DateTime> listStartTime = new List<DateTime>();
                            // Start slots are rebuilt for every package, so each package starts
                            // again at the earliest window start or at datetimeUrl.
                            int slotCount = (pInfo.listTitles.Count > pInfo.listFiles.Count) ? pInfo.listTitles.Count : pInfo.listFiles.Count;
                            Dictionary<DateTime, DateTime> dicTimeRange = new Dictionary<DateTime, DateTime>();
                            try
                            {
                                Regex regexTime = new Regex("(\\d+):(\\d+)-(\\d+):(\\d+)");
                                string[] lines = this.txtTimeUp.Lines;
                                for (int k = 0; k < lines.Length; k++)
                                {
                                    string line = lines[k];
                                    if (regexTime.IsMatch(line))
                                    {
                                        Match match = regexTime.Match(line);
                                        int startHour = int.Parse(match.Groups[1].Value);
                                        int startMinute = int.Parse(match.Groups[2].Value);
                                        int endHour = int.Parse(match.Groups[3].Value);
                                        int endMinute = int.Parse(match.Groups[4].Value);
                                        if (startHour <= 24 && endHour <= 24 && startMinute <= 60 && endMinute <= 60 && endHour >= startHour)
                                        {
                                            DateTime rangeStart = DateTime.Parse(string.Concat(new object[]
                                            {
                                                this.dateTimePickerAllDay.Value.Year,
                                                "-",
                                                this.dateTimePickerAllDay.Value.Month.ToString(),
                                                "-",
                                                this.dateTimePickerAllDay.Value.Day,
                                                " ",
                                                startHour,
                                                ":",
                                                startMinute,
                                                ":00"
                                            }));
                                            DateTime rangeEnd = DateTime.Parse(string.Concat(new object[]
                                            {
                                                this.dateTimePickerAllDay.Value.Year,
                                                "-",
                                                this.dateTimePickerAllDay.Value.Month.ToString(),
                                                "-",
                                                this.dateTimePickerAllDay.Value.Day,
                                                " ",
                                                endHour,
                                                ":",
                                                endMinute,
                                                ":00"
                                            }));
                                            if (!dicTimeRange.ContainsKey(rangeStart))
                                            {
                                                dicTimeRange.Add(rangeStart, rangeEnd);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            int totalSeconds = 0;
                            DateTime timeStart = (dicTimeRange.Count > 0) ? Enumerable.Min<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key) : DateTime.Now;
                            DateTime maxS = (dicTimeRange.Count > 0) ? Enumerable.Max<KeyValuePair<DateTime, DateTime>, DateTime>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Value) : timeStart;
                            List<DateTime> times = new List<DateTime>();
                            foreach (KeyValuePair<DateTime, DateTime> range in dicTimeRange)
                            {
                                TimeSpan timeSpan3 = range.Value - range.Key;
                                totalSeconds += (int)timeSpan3.TotalSeconds;
                                times.Add(range.Key);
                            }
                            // As in the merged branch, 3 titles and 5 images give 5 slots, and
                            // 14400 seconds of windows give a step of 2880 seconds.
                            int stepSeconds = totalSeconds / slotCount;
                            if (this.radType_Url0.Checked)
                            {
                                startType = 0;
                                for (int i = 0; i < slotCount; i++)
                                {
                                    listStartTime.Add(DateTime.Now);
                                }
                            }
                            else if (this.radType_UrlType1.Checked)
                            {
                                startType = 1;
                                DateTime value5 = this.datetimeUrl.Value;
                                for (int j = 0; j < slotCount; j++)
                                {
                                    listStartTime.Add(value5.AddSeconds((double)((int)this.numUrl.Value * j)));
                                }
                            }
                            else if (this.radCKValue2ND.Checked)
                            {
                                startType = 2;
                                for (int l = 0; l < slotCount; l++)
                                {
                                    listStartTime.Add(DateTime.Now);
                                }
                            }
                            else
                            {
                                startType = 1;
                                for (int m = 0; m < slotCount; m++)
                                {
                                    listStartTime.Add(timeStart);
                                    timeStart = timeStart.AddSeconds((double)stepSeconds);
                                    if (!Enumerable.Any<KeyValuePair<DateTime, DateTime>>(dicTimeRange, (KeyValuePair<DateTime, DateTime> x) => x.Key < timeStart && timeStart < x.Value) && timeStart < maxS)
                                    {
                                        foreach (DateTime rangeStartTime in Enumerable.OrderBy<DateTime, DateTime>(times, (DateTime x) => x))
                                        {
                                            if (rangeStartTime > timeStart)
                                            {
                                                timeStart = rangeStartTime;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            int timeIndex = 0;
                            // An empty gallery skips only this package; the loop goes on.
                            if (pInfo.listFiles.Count == 0)
                            {
                                this.backgroundWorker_Url_Upload.ReportProgress(0, pInfo.url + "主图为空");
                            }
                            else
                            {
                                string firstTitle = pInfo.listTitles[0];
                                string firstPic = pInfo.listFiles[0];
                                this.backgroundWorker_Url_Upload.ReportProgress(0, pInfo.url + "开始分析...");
                                this.backgroundWorker_Url_Upload.ReportProgress(0, pInfo.url + "开始上传...");
                                StepTranferEntity itemEntity = new StepTranferEntity();
                                string itemID = pInfo.url;
                                int retryCount = 0;
                                if (Enumerable.Any<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID))
                                {
                                    retryCount++;
                                    itemEntity = Enumerable.FirstOrDefault<StepTranferEntity>(listEntities, (StepTranferEntity x) => x.itemid == itemID);
                                }
                                else
                                {
                                    itemEntity = Helper.GetStepEntityFromUrl1(itemID, false, null);
                                    if (itemEntity.catid.IndexOf("下架") != -1)
                                    {
                                        progressCount++;
                                        this.backgroundWorker_Url_Upload.ReportProgress(progressCount * 100 / this.listPInfo.Count, itemID + "——产品已下架!");
                                        // Here delisted and still-limited items skip to the next
                                        // package instead of ending the job.
                                        continue;
                                    }
                                    if (itemEntity.catid == "调用频繁")
                                    {
                                        while (itemEntity.catid.Contains("频繁") && retryCount < 10)
                                        {
                                            this.backgroundWorker_Url_Upload.ReportProgress(0, "调用频繁,等10秒...！");
                                            Thread.Sleep(10000);
                                            retryCount++;
                                            itemEntity = Helper.GetStepEntityFromUrl1(itemID, true, null);
                                        }
                                        if (itemEntity.catid.Contains("频繁"))
                                        {
                                            UC_UploadLB.tuMessage = "调用频繁";
                                            continue;
                                        }
                                    }
                                }
                                // A zero-price item is reported and skipped without ending the
                                // job, unlike in the merged branch.
                                if (decimal.Parse(itemEntity.priceText) <= 0m && itemEntity.skupriceList.Count == 0)
                                {
                                    progressCount++;
                                    int progress = (progressCount * 100 / this.listPInfo.Count == 50) ? 51 : (progressCount * 100 / this.listPInfo.Count);
                                    this.backgroundWorker_Url_Upload.ReportProgress(progress, itemID + "——产品价格为0!");
                                }
                                else
                                {
                                    itemEntity.title = firstTitle;
                                    List<string> listItemImages = new List<string>();
                                    List<string> listProFiles = new List<string>();
                                    List<string> listDesFiles = new List<string>();
                                    List<string> listWDesFiles = new List<string>();
                                    // Same gallery order as for the merged listing: tbi, optional
                                    // pro, tbiback, then sorted by path.
                                    Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\tbi"), ref listItemImages, false, 100);
                                    if (this.cekSkuMain.Checked)
                                    {
                                        Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\pro"), ref listItemImages, false, 100);
                                    }
                                    Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\tbiback"), ref listItemImages, false, 100);
                                    Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\pro"), ref listProFiles, false, -1);
                                    Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\des"), ref listDesFiles, false, -1);
                                    Helper.getFiles(new DirectoryInfo(path + pInfo.url + "\\wdes"), ref listWDesFiles, false, -1);
                                    if (!Directory.Exists(path + pInfo.url + "\\wdes"))
                                    {
                                        Directory.CreateDirectory(path + pInfo.url + "\\wdes");
                                    }
                                    listItemImages = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listItemImages, (string x) => x));
                                    listDesFiles = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listDesFiles, (string x) => x));
                                    listWDesFiles = Enumerable.ToList<string>(Enumerable.OrderBy<string, string>(listWDesFiles, (string x) => x));
                                    foreach (List<SkuEntity> skuList in itemEntity.skulist_all)
                                    {
                                        foreach (SkuEntity subcolor in skuList)
                                        {
                                            if (!string.IsNullOrEmpty(subcolor.imagepath))
                                            {
                                                string imagePathOld = subcolor.imagepath;
                                                subcolor.imagepath = "";
                                                subcolor.localimgPagh = "";
                                                string skuImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => x.IndexOf("6:" + Helper.MD5(subcolor.skuName_Old, 16) + ".jpg") != -1);
                                                if (string.IsNullOrEmpty(skuImage))
                                                {
                                                    string oldImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => x.IndexOf("6_!!0-item_pic.jpg:" + Helper.MD5(subcolor.skuName_Old, 16)) != -1);
                                                    if (!string.IsNullOrEmpty(oldImage) && File.Exists(oldImage))
                                                    {
                                                        skuImage = oldImage.Replace(Helper.MD5(subcolor.skuName_Old, 16), Helper.MD5(subcolor.skuName_Old, 32));
                                                        File.Copy(oldImage, skuImage);
                                                    }
                                                }
                                                if (string.IsNullOrEmpty(skuImage))
                                                {
                                                    string hashImage = Enumerable.FirstOrDefault<string>(listProFiles, (string x) => Regex.IsMatch(x, "([0-9a-z]{32}).jpg$") && x.IndexOf(Helper.MD2(imagePathOld.Substring(imagePathOld.Length - 5, 5))) != -1);
                                                    if (!string.IsNullOrEmpty(hashImage) && File.Exists(hashImage))
                                                    {
                                                        FileInfo fileInfo6 = new FileInfo(hashImage);
                                                        skuImage = hashImage.Replace(fileInfo6.Name, Helper.MD5(subcolor.skuName_Old, 32) + ".jpg");
                                                        File.Copy(hashImage, skuImage);
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(skuImage))
                                                {
                                                    subcolor.imagepath = skuImage;
                                                    subcolor.localimgPagh = skuImage;
                                                    FileInfo fileInfo7 = new FileInfo(skuImage);
                                                    subcolor.fileName_md5 = fileInfo7.Name;
                                                }
                                            }
                                        }
                                    }
                                    // Slot 0 of the gallery is replaced by this package's first
                                    // image, or the picture is added when the gallery is empty.
                                    itemEntity.itemimages = listItemImages;
                                    if (itemEntity.itemimages.Count == 0)
                                    {
                                        itemEntity.itemimages.Add(firstPic);
                                    }
                                    else
                                    {
                                        itemEntity.itemimages[0] = firstPic;
                                    }
                                    bool flag = false;
                                    // Only the first slot of this package's list is stored in
                                    // csvIndex; UploadProduct receives the full list.
                                    CsvIndex csvIndex = new CsvIndex();
                                    csvIndex.bLink = this.cekLink.Checked;
                                    csvIndex.ipriceCS = this.numCS_URL.Value;
                                    csvIndex.ipriceJS = this.numSJ_URL.Value;
                                    csvIndex.ipriceCS_Min = (this.cekMin.Checked ? this.numCS_Min.Value : this.numCS_URL.Value);
                                    csvIndex.ipriceJS_Min = (this.cekMin.Checked ? this.numJS_Min.Value : this.numSJ_URL.Value);
                                    csvIndex.strStartType = startType.ToString();
                                    csvIndex.strStartTime = listStartTime[timeIndex++];
                                    csvIndex.strTimeSpan = (int)this.numUrl.Value;
                                    // itemid becomes the fetched outid, which names the item
                                    // folder, and outid becomes this package's URL.
                                    itemEntity.itemid = itemEntity.outid;
                                    itemEntity.outid = pInfo.url;
                                    itemEntity.wDesPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\wdes";
                                    itemEntity.tDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\tdes";
                                    itemEntity.pDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\pdes";
                                    itemEntity.tWDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\twdes";
                                    itemEntity.pWDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\pwdes";
                                    itemEntity.pTbiPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\ptbi";
                                    if (Directory.Exists(itemEntity.tDescPath))
                                    {
                                        try
                                        {
                                            Directory.Delete(itemEntity.tDescPath, true);
                                        }
                                        catch
                                        {
                                            itemEntity.tDescPath = string.Concat(new string[]
                                            {
                                                path,
                                                itemEntity.itemid,
                                                "\\tempi\\tdes",
                                                Helper.GetTimeStamp(DateTime.Now)
                                            });
                                        }
                                    }
                                    if (Directory.Exists(itemEntity.tWDescPath))
                                    {
                                        try
                                        {
                                            Directory.Delete(itemEntity.tWDescPath, true);
                                        }
                                        catch
                                        {
                                            itemEntity.tWDescPath = string.Concat(new string[]
                                            {
                                                path,
                                                itemEntity.itemid,
                                                "\\tempi\\twdes",
                                                Helper.GetTimeStamp(DateTime.Now)
                                            });
                                        }
                                    }
                                    // Upload record of this package, parsed in the same ## and @@
                                    // form as for the merged listing.
                                    Dictionary<string, string> already = new Dictionary<string, string>();
                                    string uploadedFile = pInfo.path.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + ".txt";
                                    if (!File.Exists(uploadedFile))
                                    {
                                        using (StreamWriter streamWriter6 = new StreamWriter(uploadedFile))
                                        {
                                            streamWriter6.Write("");
                                        }
                                    }
                                    string uploadedText = "";
                                    using (StreamReader streamReader9 = new StreamReader(uploadedFile, Encoding.UTF8))
                                    {
                                        uploadedText = streamReader9.ReadToEnd();
                                    }
                                    foreach (string uploadedEntry in Enumerable.ToList<string>(uploadedText.Split(new string[]
                                    {
                                        "##"
                                    }, StringSplitOptions.RemoveEmptyEntries)))
                                    {
                                        List<string> uploadedParts = Enumerable.ToList<string>(uploadedEntry.Split(new string[]
                                        {
                                            "@@"
                                        }, StringSplitOptions.RemoveEmptyEntries));
                                        if (uploadedParts.Count == 2 && !already.ContainsKey(uploadedParts[0]))
                                        {
                                            already.Add(uploadedParts[0], uploadedParts[1]);
                                        }
                                    }
                                    // Resets the working paths to their standard names and clears
                                    // tdes and twdes again just before the upload.
                                    itemEntity.wDesPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\wdes";
                                    itemEntity.tDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\tdes";
                                    itemEntity.pDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\pdes";
                                    itemEntity.tWDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\twdes";
                                    itemEntity.pWDescPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\pwdes";
                                    itemEntity.pTbiPath = pInfo.path.Replace(".data", "\\") + itemEntity.itemid + "\\tempi\\ptbi";
                                    if (Directory.Exists(itemEntity.tDescPath))
                                    {
                                        try
                                        {
                                            Directory.Delete(itemEntity.tDescPath, true);
                                        }
                                        catch
                                        {
                                            itemEntity.tDescPath = string.Concat(new string[]
                                            {
                                                path,
                                                itemEntity.itemid,
                                                "\\tempi\\tdes",
                                                Helper.GetTimeStamp(DateTime.Now)
                                            });
                                        }
                                    }
                                    if (Directory.Exists(itemEntity.tWDescPath))
                                    {
                                        try
                                        {
                                            Directory.Delete(itemEntity.tWDescPath, true);
                                        }
                                        catch
                                        {
                                            itemEntity.tWDescPath = string.Concat(new string[]
                                            {
                                                path,
                                                itemEntity.itemid,
                                                "\\tempi\\twdes",
                                                Helper.GetTimeStamp(DateTime.Now)
                                            });
                                        }
                                    }
                                    // bCsv is true only in mode 5.
                                    bool bCsv = false;
                                    if (this.iBazai == 5)
                                    {
                                        bCsv = true;
                                    }
                                    List<string> listHistory = new List<string>();
                                    string historyFile = "";
                                    try
                                    {
                                        string dataPath = pInfo.path;
                                        historyFile = dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his2.txt";
                                        if (!File.Exists(historyFile))
                                        {
                                            try
                                            {
                                                File.Create(historyFile).Dispose();
                                                using (StreamWriter streamWriter7 = new StreamWriter(historyFile))
                                                {
                                                    streamWriter7.Write("");
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        string historyText = "";
                                        try
                                        {
                                            using (StreamReader streamReader10 = new StreamReader(historyFile, Encoding.UTF8))
                                            {
                                                historyText = streamReader10.ReadToEnd();
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        if (File.Exists(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt"))
                                        {
                                            try
                                            {
                                                using (StreamReader streamReader11 = new StreamReader(dataPath.Replace(".data", "\\") + HelperGlobal.golbal_raw_nickname + "_his.txt", Encoding.UTF8))
                                                {
                                                    historyText = historyText + "@@" + streamReader11.ReadToEnd();
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        listHistory = Enumerable.ToList<string>(historyText.Split(new string[]
                                        {
                                            "@@"
                                        }, StringSplitOptions.RemoveEmptyEntries));
                                    }
                                    catch
                                    {
                                    }
                                    bool bUploaded = false;
                                    // Same fixed range as for a merged upload: delMin 0 and delMax
                                    // 100000.
                                    this.delMin = 0m;
                                    this.delMax = 100000m;
                                    if (this.radFLCustom.Checked && this.txtFLName.Text != "")
                                    {
                                        Helper2.AddFL(this.txtFLName.Text);
                                        foreach (cItem shopCat in Helper.GetShopCat())
                                        {
                                            if (shopCat.Text == this.txtFLName.Text)
                                            {
                                                pInfo.fl = shopCat.Values;
                                                break;
                                            }
                                        }
                                    }
                                    // listTemplates lives across packages. Once one package has a
                                    // template, later packages reuse the list instead of copying
                                    // their own supplier's setup.
                                    if (listTemplates.Count == 0)
                                    {
                                        this.backgroundWorker_Url_Upload.ReportProgress(0, itemEntity.itemid + "-匹配上家运费模板...");
                                        try
                                        {
                                            YF yF2 = Helper2.getYF(itemEntity.itemid);
                                            string fHD2 = yF2.getFHD2();
                                            List<PostFee2> listSupplierFee = new List<PostFee2>();
                                            foreach (string feeEntry in fHD2.Split(new char[]
                                            {
                                                '#'
                                            }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                string[] feeParts = feeEntry.Split(new char[]
                                                {
                                                    ':'
                                                }, StringSplitOptions.RemoveEmptyEntries);
                                                if (feeParts.Length == 3)
                                                {
                                                    PostFee2 postFee4 = new PostFee2();
                                                    postFee4.name = feeParts[0];
                                                    postFee4.id = feeParts[1];
                                                    postFee4.fee = feeParts[2];
                                                    listSupplierFee.Add(postFee4);
                                                }
                                            }
                                            foreach (string fhdEntry in (itemEntity.localState + ":" + itemEntity.localCity).Split(new char[]
                                            {
                                                '#'
                                            }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                string[] arrFHD1 = fhdEntry.Split(new char[]
                                                {
                                                    ':'
                                                }, StringSplitOptions.RemoveEmptyEntries);
                                                if (arrFHD1.Length == 2)
                                                {
                                                    IQueryable<REGION_sqlite> regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => (x.NAME == arrFHD1[1] + "市" || x.NAME == arrFHD1[1]) && x.LEVEL == 2);
                                                    if (Queryable.Count<REGION_sqlite>(regions) == 0)
                                                    {
                                                        regions = Queryable.Where<REGION_sqlite>(Helper.db_sqlite.REGION_sqlite, (REGION_sqlite x) => x.NAMEPATH.Contains(arrFHD1[0]) && x.LEVEL == 2);
                                                    }
                                                    string codePath = "";
                                                    if (Queryable.Count<REGION_sqlite>(regions) > 0)
                                                    {
                                                        codePath = Enumerable.ToList<REGION_sqlite>(regions)[0].CodePath;
                                                    }
                                                    else
                                                    {
                                                        codePath = Enumerable.First<KeyValuePair<string, string>>(HelperGlobal.global_dicTemplate[HelperGlobal.golbal_raw_nickname]).Key;
                                                    }
                                                    string newTemplateID = Helper.GetPage_Template_Add(arrFHD1[1] + DateTime.Now.Ticks.ToString(), codePath, yF2.strNormal, listSupplierFee, "1", this.cekFHSC.Checked, (int)this.numFHSC.Value);
                                                    Regex regex8 = new Regex("^\\d+$");
                                                    if (regex8.IsMatch(newTemplateID))
                                                    {
                                                        listTemplates.Add(new DraroRo.JsonTB.TemplageClss
                                                        {
                                                            tempID = newTemplateID,
                                                            pro = arrFHD1[0],
                                                            city = arrFHD1[1]
                                                        });
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        if (listTemplates.Count == 0)
                                        {
                                            this.backgroundWorker_Url_Upload.ReportProgress(0, itemEntity.itemid + "-上家运费模板匹配失败，系统自动添加一个同发货地的模板...");
                                        }
                                    }
                                    // No second or other items, no SkuCombime, no attrKey and an
                                    // empty tempDir are passed here.
                                    this.UploadProduct(ref bUploaded, listStartTime, pInfo, csvIndex, itemEntity, itemIndex, listHistory, listItemImages, listDesFiles, flag, listTemplates, historyFile, null, null, null, "", "", false, bCsv);
                                    if (this.backgroundWorker_Url_Upload.CancellationPending)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the whole package loop, not just the current package, and
                    // is reported with its full text.
                    this.backgroundWorker_Url_Upload.ReportProgress(0, "产生错误:" + ex.ToString());
                }
            }
            // Cancellation skips the CSV step.
            if (this.backgroundWorker_Url_Upload.CancellationPending)
            {
                return;
            }
            // CSV output for modes 5 and 7, built from listResult_List, which this method only
            // reads; each row is a list of cell texts.
            if (this.iBazai == 5 || this.iBazai == 7)
            {
                this.backgroundWorker_Url_Upload.ReportProgress(0, this.strPath_CSVFile + "开始生成...");
                if (this.listResult_List.Count > 0)
                {
                    if (this.listResult_List.Count > 0)
                    {
                        // Rows are joined with tabs and each ends with CRLF. Example: row [a, b]
                        // becomes a, a tab, b and then CRLF.
                        string csvText = "";
                        foreach (List<string> row in this.listResult_List)
                        {
                            csvText += Program.Join(row, "\t");
                            csvText += "\r\n";
                        }
                        // FileMode.Create replaces any existing file at strPath_CSVFile. The text
                        // is written in UTF-16 through Encoding.Unicode and is flushed before both
                        // streams are closed.
                        FileStream stream = new FileStream(this.strPath_CSVFile, FileMode.Create);
                        StreamWriter streamWriter8 = new StreamWriter(stream, Encoding.Unicode);
                        CSV cSV = new CSV();
                        // Three header lines from a new CSV instance come before the data:
                        // Line1[0] as it is, then Line2 and Line3 joined with tabs, each followed
                        // by CRLF.
                        csvText = string.Concat(new string[]
                        {
                            cSV.Line1[0],
                            "\r\n",
                            Program.Join(cSV.Line2, "\t"),
                            "\r\n",
                            Program.Join(cSV.Line3, "\t"),
                            "\r\n",
                            csvText
                        });
                        streamWriter8.Write(csvText);
                        streamWriter8.Flush();
                        streamWriter8.Close();
                        stream.Close();
                        this.backgroundWorker_Url_Upload.ReportProgress(0, this.strPath_CSVFile + "生成成功！");
                        return;
                    }
                    this.backgroundWorker_Url_Upload.ReportProgress(0, this.strPath_CSVFile + "生成失败！");
                    return;
                }
                // With no rows, nothing is written and any existing file is left untouched.
                this.backgroundWorker_Url_Upload.ReportProgress(0, this.strPath_CSVFile + "获取到的记录为空，生成失败！");
            }
        }
    }
}
