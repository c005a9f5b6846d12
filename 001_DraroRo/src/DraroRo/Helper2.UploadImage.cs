/*
 * Turns one product's local pictures into uploaded links and a filled listing template.
 * UploadImage builds the mobile and desktop detail image lists from the step folders, optionally
 * shuffles their first five or drops one at random, and uploads them according to bNoDesc. It then
 * picks main images from rotating first and fifth pools, whose used lists persist across calls,
 * optionally badges and tilts them, and uploads those. upload spreads a list across iThread
 * workers, tags each image with a placeholder key and reads the returned links from a dictionary
 * all workers share; type 3 instead scans the filled template for local images and swaps them in
 * place. UploadImage_Remain fills the same template from text already prepared, with no upload.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Xml.Linq;
using DraroRo.helper;

namespace DraroRo
{
    public partial class Helper2
    {
        /// <summary>
        /// Returns the filled pTotal on success, or one of cancel, 容量不足 or 重新登录 when an upload
        /// stage reports it, or error: plus the exception text when anything throws. listFirst_Used
        /// and listFive_Used are changed in place, so a caller that keeps them between products
        /// rotates through the pools.
        /// </summary>
        public static string UploadImage(CsvIndex csvindex, List<string> lSubImg, System.ComponentModel.BackgroundWorker bg, StepTranferEntity step, string pTotal, int iThread, string catid, int bNoDesc, List<string> listItemImages, List<string> listDescImage0, List<string> pstrFirstImg, List<string> pstrFiveImg, List<string> listFirst_Used, List<string> listFive_Used,bool bFiveLX,bool bDeleteSJ)
        {

            try
            {
                // One generator serves both random removals below, so the two draws in this call
                // come from the same sequence.
                Random rnd = new Random();
           
                // mobleImage collects the JSON image entries for ##mobile##.
                List<string> mobleImage = new List<string>();
                // pcImage holds the local mobile detail image paths that are uploaded as type 2.
                List<string> pcImage = new List<string>();
                List<string> imageW = new List<string>();
                // imageW is a copy of listDescImage0, so the later shuffles, removals and
                // replacements never change the caller's list.
                foreach (string x in listDescImage0)
                {
                    imageW.Add(x);
                }
                //生成详情图片
                if (!csvindex.bImg_setdesc)
                {
                    // With detail regeneration off, pcImage comes from the files in wDesPath,
                    // passed through SetMobileImages2, or from SetMobileImages over imageW when
                    // that folder has no files.
                    if (!string.IsNullOrEmpty(step.wDesPath))
                    {
                        Helper.getFiles(new DirectoryInfo(step.wDesPath), ref pcImage, false);
                        if (pcImage.Count == 0)
                        {
                            Helper.SetMobileImages(imageW, ref pcImage);
                        }
                        else
                        {
                            List<string> outImageList = new List<string>();
                            Helper.SetMobileImages2(pcImage, ref outImageList);
                            pcImage = outImageList;
                        }
                    }
                }
                else
                {
                    //详情图
                    if (imageW.Count > 0)
                    {
                        // All four working folders are created before any file is written into
                        // them; CreateDirectory runs only when a folder is missing.
                        if (!Directory.Exists(step.tDescPath))
                        {
                            Directory.CreateDirectory(step.tDescPath);
                        }
                        if (!Directory.Exists(step.pDescPath))
                        {
                            Directory.CreateDirectory(step.pDescPath);
                        }
                        if (!Directory.Exists(step.tWDescPath))
                        {
                            Directory.CreateDirectory(step.tWDescPath);
                        }
                        if (!Directory.Exists(step.pWDescPath))
                        {
                            Directory.CreateDirectory(step.pWDescPath);
                        }

                        try
                        {
                            // The presence of 0.jpg in tDescPath decides whether MergerImg_V runs
                            // at width 800, so an item that already has its files is not merged
                            // again.
                            if (!File.Exists(step.tDescPath + "\\0.jpg"))
                            {
                                //图片合成
                                Helper2.MergerImg_V(imageW, step.tDescPath + "\\sort.jpg", bg, 800);
                            }
                            // pcImage is emptied so the mobile list is rebuilt only from files
                            // made in this step, never mixed with earlier entries.
                            pcImage.Clear();
                            if (pcImage.Count == 0)
                            {
                                // Unless tWDescPath already has a 0.jpg, every file in tDescPath
                                // goes through PicSized at width 750 into tWDescPath under the
                                // same name; a failing file is reported through bg and skipped, so
                                // the rest still run.
                                if (!File.Exists(step.tWDescPath + "\\0.jpg"))
                                {
                                    List<string> deftImgList = new List<string>();
                                    DirectoryInfo di = new DirectoryInfo(step.tDescPath);
                                    Helper.getFiles(di, ref deftImgList, false);
                                    foreach (var def in deftImgList)
                                    {
                                        DateTime n1 = DateTime.Now;
                                        try
                                        {
                                            using (Bitmap map = new Bitmap(def))
                                            {
                                                FileInfo myInfo = new FileInfo(def);
                                               
                                                Helper2.PicSized(map, step.tWDescPath + "\\" + myInfo.Name, 750, ImageFormat.Jpeg, bg);

                                                TimeSpan t1 = DateTime.Now - n1;

                                                bg.ReportProgress(50, ("适配图片" + step.tWDescPath + "\\" + myInfo.Name + "用时" + t1.TotalMilliseconds + "毫秒"));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            bg.ReportProgress(50, ("适配图片" + def.ToString() + "出错" + ex.ToString()));
                                        }

                                    }
                                   
                                }
                            }
                            else
                            {
                                if (!File.Exists(step.tWDescPath + "\\0.jpg"))
                                {
                                    //压缩,适配宽度
                                    Helper2.MergerImg_V(pcImage, step.tWDescPath + "\\sort.jpg", bg, 750);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // If any step above throws, pcImage falls back to the wDesPath files
                            // or, when that folder is empty, to SetMobileImages over the caller's
                            // original listDescImage0.
                            if (!string.IsNullOrEmpty(step.wDesPath))
                            {
                                Helper.getFiles(new DirectoryInfo(step.wDesPath), ref pcImage, false);
                                if (pcImage.Count == 0)
                                {
                                    Helper.SetMobileImages(listDescImage0, ref pcImage);
                                }
                                else
                                {
                                    List<string> outImageList = new List<string>();
                                    Helper.SetMobileImages2(pcImage, ref outImageList);
                                    pcImage = outImageList;
                                }
                            }
                        }
                        // Files in tDescPath are cut into pieces under a fresh pDescPath
                        // subfolder, and imageW switches to those pieces only if at least one was
                        // produced; this runs only when bNoDesc is 0.
                        if (File.Exists(step.tDescPath + "\\0.jpg") && bNoDesc == 0)
                        {
                            List<string> deftImgList = new List<string>();
                            DirectoryInfo di = new DirectoryInfo(step.tDescPath);
                            Helper.getFiles(di, ref deftImgList, false);
                            List<string> NewImageList = new List<string>();
                            deftImgList = deftImgList.OrderBy(x => PieceNumber(x)).ThenBy(x => x, StringComparer.Ordinal).ToList();
                            foreach (var def in deftImgList)
                            {
                                try
                                {
                                    // The 50 ms pause keeps DateTime.Now.Ticks and the time-seeded
                                    // Random from repeating between files, so each file gets its
                                    // own output folder and its own height draw.
                                    Thread.Sleep(50);
                                    Random m2 = new Random();
                                    // The height runs from delImg_setdesc_h1 up to but not
                                    // including delImg_setdesc_h2, e.g. 800 and 1000 give 800 to
                                    // 999; if h1 is above h2, Next throws and the empty catch
                                    // skips the file.
                                    int random = m2.Next((int)csvindex.delImg_setdesc_h1, (int)csvindex.delImg_setdesc_h2);
                                    cutDescPics(bg, def, step.pDescPath + "\\" + DateTime.Now.Ticks, random, ref NewImageList);
                                }
                                catch
                                {

                                }

                            }
                            if (NewImageList.Count > 0)
                            {
                                imageW = NewImageList;
                            }
                        }
                        // The mobile side repeats the cut on the 750-wide files in tWDescPath; if
                        // no piece is produced, pcImage uses the same wDesPath or SetMobileImages
                        // fallback as above.
                        if (File.Exists(step.tWDescPath + "\\0.jpg"))
                        {

                            List<string> deftImgList = new List<string>();
                            DirectoryInfo di = new DirectoryInfo(step.tWDescPath);
                            Helper.getFiles(di, ref deftImgList, false);
                            List<string> NewImageList = new List<string>();
                            // Sorting by piece number makes the files get cut, and their pieces
                            // listed, in numeric order ("2.jpg" before "10.jpg").
                            deftImgList = deftImgList.OrderBy(x => PieceNumber(x)).ThenBy(x => x, StringComparer.Ordinal).ToList();
                            foreach (var def in deftImgList)
                            {
                                try
                                {
                                    Thread.Sleep(50);
                                    Random m2 = new Random();
                                    int random = m2.Next((int)csvindex.delImg_setdesc_h1, (int)csvindex.delImg_setdesc_h2);
                                    cutDescPics(bg, def, step.pWDescPath + "\\" + DateTime.Now.Ticks, random, ref NewImageList);
                                }
                                catch
                                {

                                }

                            }
                            if (NewImageList.Count > 0)
                            {
                                pcImage = NewImageList;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(step.wDesPath))
                                {
                                    Helper.getFiles(new DirectoryInfo(step.wDesPath), ref pcImage, false);
                                    if (pcImage.Count == 0)
                                    {
                                        Helper.SetMobileImages(listDescImage0, ref pcImage);
                                    }
                                    else
                                    {
                                        List<string> outImageList = new List<string>();
                                        Helper.SetMobileImages2(pcImage, ref outImageList);
                                        pcImage = outImageList;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a 0.jpg in tWDescPath, the same fallback builds pcImage.
                            if (!string.IsNullOrEmpty(step.wDesPath))
                            {
                                Helper.getFiles(new DirectoryInfo(step.wDesPath), ref pcImage, false);
                                if (pcImage.Count == 0)
                                {
                                    Helper.SetMobileImages(listDescImage0, ref pcImage);
                                }
                                else
                                {
                                    List<string> outImageList = new List<string>();
                                    Helper.SetMobileImages2(pcImage, ref outImageList);
                                    pcImage = outImageList;
                                }
                            }
                        }
                    }
                }
                // Only the first five entries are shuffled and written back in place; e.g. with
                // eight images, positions 0 to 4 get a new order and positions 5 to 7 keep theirs.
                if (bFiveLX && imageW != null && imageW.Count > 0)
                {
                    try
                    {

                        //详情五张序列
                        List<string> newimageW = imageW.Take(5).ToList();
                        newimageW = newimageW.OrderBy(x => Guid.NewGuid()).ToList();
                        for (int i = 0; i < newimageW.Count; i++)
                        {
                            imageW[i] = newimageW[i];
                        }

                        // pcImage gets its own independent shuffle of its first five, so the
                        // mobile order does not follow the desktop order.
                        List<string> newpc = pcImage.Take(5).ToList().OrderBy(x => Guid.NewGuid()).ToList();
                        for (int j = 0; j < newpc.Count; j++)
                        {
                            pcImage[j] = newpc[j];
                        }
                    }
                    catch (Exception ex)
                    { }
                }
                //随机删除一张详情图
                if (bDeleteSJ && imageW != null && imageW.Count > 0)
                {
                    try
                    {

                        if (imageW.Count > 0)
                        {

                            // Next excludes its upper bound, so the index runs from 0 to Count
                            // minus 2; with four images it is 0, 1 or 2, and with one image
                            // Next(0, 0) returns 0 and that image is removed.
                            int i = rnd.Next(0, imageW.Count - 1);
                            imageW.RemoveAt(i);
                            
                        }
                        if (pcImage.Count > 0)
                        {

                            // pcImage is trimmed the same way, with its own draw.
                            int j = rnd.Next(0, pcImage.Count - 1);
                            pcImage.RemoveAt(j);
                        }
                    }
                    catch (Exception ex)
                    {
                        return "error:" + ex.ToString() + ex.StackTrace;
                    }
                }
                // tuMessage receives the status of each upload; strMobile is the text passed for
                // types 0 to 2, and its content is not read again here.
                string tuMessage = "";
                string strMobile = "";
                string strDesc = "";
                //移动端详情图片
                if (bNoDesc == 0)
                {
                    // Mode 0 uploads only the mobile images and turns each link into a JSON image
                    // entry; strDesc stays empty.
                    List<string> pic0 = upload(csvindex, step, bg, pcImage, iThread, catid, 2, ref tuMessage, ref strMobile);
                    if (tuMessage == "重新登录")
                    {
                        return "重新登录";
                    }
                    if (tuMessage == "容量不足")
                    {
                        return "容量不足";
                    }
                    if (tuMessage == "cancel")
                    { return "cancel"; }
                    foreach (var x in pic0)
                    {
                        mobleImage.Add("{\"type\":\"image\",\"value\":\"" + x + "\"}");
                    }
                }
                else if (bNoDesc == 1)
                {
                    // Mode 1 uploads the mobile images once and uses each link both as a JSON
                    // entry and as a 750 px img tag for ##desc##, with quotes escaped by
                    // backslashes to suit the template text.
                    List<string> pic0 = upload(csvindex, step, bg, pcImage, iThread, catid, 2, ref tuMessage, ref strMobile);
                    if (tuMessage == "重新登录")
                    {
                        return "重新登录";
                    }
                    if (tuMessage == "容量不足")
                    {
                        return "容量不足";
                    }
                    if (tuMessage == "cancel")
                    { return "cancel"; }
                    foreach (var x in pic0)
                    {
                        mobleImage.Add("{\"type\":\"image\",\"value\":\"" + x + "\"}");
                        strDesc = strDesc + "<img style=\\\"width: 750.0px;\\\" src=\\\"" + x + "\\\" align=\\\"absmiddle\\\">";
                    }
                }
                else if (bNoDesc == 2)
                {
                    // Mode 2 uploads the mobile images for ##mobile##, then uploads imageW
                    // separately as type 1 for the img tags in ##desc##; that second upload checks
                    // the same statuses. Any other bNoDesc value uploads no detail images and leaves
                    // both placeholders empty.
                    List<string> pic0 = upload(csvindex, step, bg, pcImage, iThread, catid, 2, ref tuMessage, ref strMobile);
                    if (tuMessage == "重新登录")
                    {
                        return "重新登录";
                    }
                    if (tuMessage == "容量不足")
                    {
                        return "容量不足";
                    }
                    if (tuMessage == "cancel")
                    { return "cancel"; }
                    foreach (var x in pic0)
                    {
                        mobleImage.Add("{\"type\":\"image\",\"value\":\"" + x + "\"}");
                    }
                    {
                        List<string> imageSrcList = upload(csvindex, step, bg, imageW, iThread, catid, 1, ref tuMessage, ref strMobile);

                        if (tuMessage == "cancel")
                        { return "cancel"; }
                        if (tuMessage == "重新登录" || tuMessage == "容量不足")
                        { return tuMessage; }
                        foreach (var x in imageSrcList)
                        {
                            strDesc = strDesc + "<img style=\\\"width: 750.0px;\\\" src=\\\"" + x + "\\\" align=\\\"absmiddle\\\">";
                        }
                    }
                }

                //上传主图
                string sFirst = "";
                // The first main image is a shuffled pick from pstrFirstImg that skips entries
                // already in listFirst_Used; once every entry is used, the list is cleared and the
                // whole pool is open again. Example: with pool A, B and A used, B is picked; on
                // the next call both are used, so the list is cleared and either can come.
                List<string> tempFirstP = pstrFirstImg.ToList();
                if (tempFirstP != null && listItemImages.Count > 0 && tempFirstP.Count != 0)
                {
                    tempFirstP = tempFirstP.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                    if (tempFirstP == null || tempFirstP.Count == 0)
                    {
                        listFirst_Used.Clear();
                        tempFirstP = pstrFirstImg.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                    }
                    // An empty pool entry is never used as the first image, and it is not added to
                    // the used list.
                    if (tempFirstP[0] != "")
                    {
                        sFirst = tempFirstP[0];
                        listFirst_Used.Add(sFirst);
                    }
                }

                string sFif = "";
                List<string> strFiveImg = pstrFiveImg.ToList();
                // The fifth image rotates the same way over pstrFiveImg and listFive_Used, but
                // only when there are at least three item images.
                if (strFiveImg != null && listItemImages.Count > 2 && strFiveImg.Count != 0)
                {
                    strFiveImg = strFiveImg.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();

                    if (strFiveImg == null || strFiveImg.Count == 0)
                    {
                        listFive_Used.Clear();
                        strFiveImg = pstrFiveImg.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                    }
                    if (strFiveImg[0] != "")
                    {
                        sFif = strFiveImg[0];
                        listFive_Used.Add(sFif);
                    }
                }

                // strFiveImg here is the filtered, shuffled pool after a pick, or the full pool
                // copy otherwise; item images equal to any of its entries are left out, along with
                // duplicates.
                List<string> listIT = listItemImages.Where(x => !strFiveImg.Any(y => x == y)).Distinct().ToList();//不包含五张图片序列
                List<string> list01 = new List<string>();
                // Above seven candidates, the first and fifth picks are removed before a random
                // seven are taken; otherwise all candidates are only shuffled.
                if (listIT.Count > 7)
                {
                    list01 = listIT.Where(x => x != sFirst && x != sFif).OrderBy(x => Guid.NewGuid()).ToList().Take(7).ToList();

                }
                else
                {
                    list01 = listIT.OrderBy(x => Guid.NewGuid()).ToList();
                }
                // The first pick always goes to index 0.
                if (sFirst != "")
                {
                    if (list01.Count == 0)
                    {
                        list01.Add(sFirst);
                    }
                    else
                    {

                        list01.Insert(0, sFirst);
                    }
                }
                // The fifth pick is appended when the list has fewer than five items, and
                // otherwise overwrites index 4. E.g. with the first pick plus seven others, the
                // item at index 4 is replaced; with three images, it becomes the fourth.
                if (sFif != "")
                {
                    if (list01.Count < 2)
                    {
                        list01.Add(sFif);
                    }
                    else
                    {
                        if (list01.Count < 5)
                        {
                            list01.Add(sFif);
                        }
                        else
                        {
                            list01[4] = sFif;
                        }
                    }
                }
                List<string> imageSrcsList2 = new List<string>();
                //添加赠品角标
                if (lSubImg != null && lSubImg.Count > 0 && list01.Count > 0)
                {
                    //随机赠品角标
                    lSubImg = lSubImg.OrderBy(x => Guid.NewGuid()).ToList();
                    // One gift badge, chosen by shuffling lSubImg, goes with the image at index 0
                    // into SavePropImg. The returned bitmap is saved beside the original under a
                    // timestamp and tempi suffix, and that file takes index 0.
                    string zImg = list01[0];
                    string ttt = zImg + Helper.GetTimeStamp(DateTime.Now) + "tempi";
                    using (Bitmap zBitmap = new Bitmap(zImg))
                    using (Bitmap subBitmap = new Bitmap(lSubImg[0]))
                    using (Bitmap returnBitmap2 = ImageHelper.SavePropImg(zBitmap, subBitmap, 0, 0, "赠", "", "1"))
                    {
                        returnBitmap2.Save(ttt);
                    }
                    zImg = ttt;

                    list01[0] = zImg;

                }
                //主图插入角标2020-09-26
                if (csvindex.bImg_settbi)
                {


                    // For each main image the tilt size n is drawn from 1 to delImg_settbi minus
                    // 1, and an even m makes it negative; e.g. delImg_settbi 5 with m 42 gives a
                    // value from -4 to -1. Each output goes to a tick-and-GUID-named jpg in pTbiPath.
                    if (!Directory.Exists(step.pTbiPath))
                    {
                        Directory.CreateDirectory(step.pTbiPath);
                    }
                    for (int i = 0; i < list01.Count; i++)
                    {
                       
                        {
                            try
                            {
                                string pt1 = step.pTbiPath + "\\" + DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";

                                Random r1 = new Random();
                                int m, n;
                                m = r1.Next(1, 100);
                                n = r1.Next(1, (int)csvindex.delImg_settbi);
                                bool re = false;
                                if (m % 2 == 0)
                                {
                                    re = ResignImg(new Bitmap(list01[i]), pt1, n * -1, ImageFormat.Jpeg);
                                }
                                else
                                {
                                    re = ResignImg(new Bitmap(list01[i]), pt1, n, ImageFormat.Jpeg);
                                }
                                bool t3 = File.Exists(pt1);
                                // A slot takes the tilted file only if ResignImg returns true and
                                // the file exists; otherwise, or on any exception, the original
                                // path stays.
                                if (re && t3)
                                {

                                    list01[i] = pt1;
                                }
                            }
                            catch { }
                        }
                    }

                }
           
                // Main images are uploaded as type 0; each status is checked here, and at most
                // five links are kept.
                List<string> pic4 = upload(csvindex, step, bg, list01, iThread, catid, 0, ref tuMessage, ref strMobile);
                if (tuMessage == "cancel")
                { return "cancel"; }
                if (tuMessage == "重新登录" || tuMessage == "容量不足")
                { return tuMessage; }
                if (pic4.Count > 5)
                {
                    pic4 = pic4.Take(5).ToList();
                }

                imageSrcsList2.AddRange(pic4);

                // ##desc## gets the img tags, ##mobile## the comma-joined JSON entries and
                // ##images## up to five main image links.
                string result = pTotal;
                result = result.Replace("##desc##", strDesc);
                // Remove drops at most one empty entry from each list before joining.
                mobleImage.Remove("");
                result = result.Replace("##mobile##", Program.Join(mobleImage, ","));
                imageSrcsList2.Remove("");
                if (imageSrcsList2.Count > 5)
                {
                    result = result.Replace("##images##", Program.Join(imageSrcsList2.Take(5).ToList(), ","));
                }
                else
                {
                    result = result.Replace("##images##", Program.Join(imageSrcsList2.ToList(), ","));
                }
                // A last type 3 call with an empty list works on result itself through the ref
                // argument. With iThread above 1, this uploads the local images still named in the
                // text and replaces them with links before result is returned.
                upload(csvindex, step, bg, new List<string>(), iThread, catid, 3, ref tuMessage, ref result);
                if (tuMessage == "cancel")
                { return "cancel"; }
                if (tuMessage == "容量不足")
                {
                    return "容量不足";
                }
                if (tuMessage == "重新登录")
                {
                    return "重新登录";
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown inside an upload stage, ends the call with
                // error: and the exception text.
                return "error:" + ex.ToString() + ex.StackTrace;
            }
        }

        //生成剩余
        public static string UploadImage_Remain(System.ComponentModel.BackgroundWorker bg, StepTranferEntity step, string pTotal, string desc, string wdes, List<string> listItemImages,Dictionary<string,string> dicSkuImages)
        {
            // The template is filled with text the caller already has. When wdes is empty, the
            // form ,##mobile## is removed first so no stray comma stays behind, then any bare
            // ##mobile## is cleared; e.g. x,##mobile## becomes x.
            try
            {
                string result = pTotal;
                result = result.Replace("##desc##", desc);


                //只要移动端详情页图片
                if (string.IsNullOrEmpty(wdes))
                {
                    result = result.Replace(",##mobile##", wdes);
                    result = result.Replace("##mobile##", wdes);
                }
                else
                {
                    result = result.Replace("##mobile##", wdes);
                }
                // ##images## gets every item image, joined with commas, with no cap of five.
                result = result.Replace("##images##", Program.Join(listItemImages, ","));
                return result;

            }
            catch (Exception ex)
            {
                return "error:" + ex.ToString() + ex.StackTrace;
            }
        }
       
        // 0:主图 1:宝贝详情 2:移动端详情 3:remain
        public static List<string> upload(CsvIndex csvindex,StepTranferEntity step, System.ComponentModel.BackgroundWorker bg,List<string> imageList1, int iThread, string catid, int iType, ref string tuMessage, ref string strTotal)
        {
            // With one thread, the whole job goes to uploadsingle. Otherwise images are spread
            // over iThread workers and the links are read back once all of them finish. Returns
            // the links for types 0 to 2, an empty list for type 3, and null after cancel, low
            // storage or re-login, with tuMessage telling which.
            if (iThread == 1)
            {
                return uploadsingle(csvindex,step, bg, imageList1, catid, iType, ref tuMessage, ref strTotal);
            }
            else
            {


                // A letter from A to V, chosen by shuffling, becomes the prefix of every
                // placeholder key in this call.
                Random rd = new Random();
                List<string> list1 = new List<string>();
                list1.Add("A");
                list1.Add("B");
                list1.Add("C");
                list1.Add("D");
                list1.Add("E");
                list1.Add("F");
                list1.Add("G");
                list1.Add("H");
                list1.Add("I");
                list1.Add("J");
                list1.Add("K");
                list1.Add("L");
                list1.Add("M");
                list1.Add("N");
                list1.Add("O");
                list1.Add("P");
                list1.Add("Q");
                list1.Add("R");
                list1.Add("S");
                list1.Add("T");
                list1.Add("U");
                list1.Add("V");
                List<string> list = list1;
                list = list.OrderBy(x => Guid.NewGuid()).ToList();
                string p1 = list[0];

                int j = 0;
                List<string> imageList = new List<string>();
                // Type 3 ignores imageList1 and takes the local image paths that splitImage finds
                // in strTotal for this item id, with duplicates removed.
                if (iType == 3)
                {
                    imageList = splitImage(strTotal, step.itemid);
                    imageList = imageList.Distinct().ToList();
                    // If tilting is on, each found image is tilted as for the main images, and a
                    // successful copy replaces its source path both in strTotal and in imageList.
                    if (csvindex.bImg_settbi && imageList.Count > 0)
                    {


                        if (!Directory.Exists(step.pTbiPath))
                        {
                            Directory.CreateDirectory(step.pTbiPath);
                        }
                        for (int i = 0; i < imageList.Count; i++)
                        {
                            try
                            {
                                string t1 = imageList[i];
                                string pt1 = step.pTbiPath + "\\" + DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";

                                Random r1 = new Random();
                                int m, n;
                                m = r1.Next(1, 100);
                                n = r1.Next(1, (int)csvindex.delImg_settbi);
                                bool re = false;
                                if (m % 2 == 0)
                                {
                                    re = ResignImg(new Bitmap(imageList[i]), pt1, n * -1, ImageFormat.Jpeg);
                                }
                                else
                                {
                                    re = ResignImg(new Bitmap(imageList[i]), pt1, n, ImageFormat.Jpeg);
                                }
                                bool t3 = File.Exists(pt1);
                                if (re && t3)
                                {
                                    strTotal = strTotal.Replace(t1, pt1);
                                    imageList[i] = pt1;
                                }
                            }
                            catch { }
                        }
                    }

                }
                else
                {
                    imageList = imageList1;
                }
                Dictionary<string, string>[] imageFile = new Dictionary<string, string>[iThread];
                Dictionary<string, string> strout = new Dictionary<string, string>();

                // a is the bucket size, rounded up: 10 images and 3 threads give 3 plus 1, so 4.
                int a = imageList.Count/iThread;
                if (imageList.Count % iThread!= 0)
                {
                    a = a+1;
                }
                // Each key is img, the letter, two digits from 10 to 89, a number from 1 to 909
                // and img again; on a clash a timestamp is added and new keys are drawn until
                // strout has none like it.
                foreach (var a1 in imageList)
                {
                    string p11 = p1;

                    string p3, p4;
                    p3 = p11 + rd.Next(10, 90).ToString();
                    p4 = "img" + p3 + rd.Next(1, 910).ToString() + "img";
                   

                    while (strout.ContainsKey(p4))
                    {
                        p4 = "img" + p3 + rd.Next(1, 910).ToString() + Helper.GetTimeStamp(DateTime.Now) + "img";
                    }
                    // Images go to bucket j%a while j cycles from 0 to iThread minus 1. With 10
                    // images, 3 threads and a equal to 4, j%a equals j and the buckets get 4, 3
                    // and 3 images; with 2 images and 3 threads, a is 1, so both go to bucket 0.
                    if (imageFile[j] == null)
                    {
                        imageFile[j] = new Dictionary<string, string>();
                    }
                    imageFile[j%a].Add(p4, a1);

                    // Each key starts in strout with an empty value, and every occurrence of the
                    // local path in strTotal is swapped for its key.
                    strout.Add(p4, "");
                    strTotal = strTotal.Replace(a1, p4);
                    j++;
                    if (j > iThread - 1)
                    {
                        j = 0;
                    }
                }

                // Each worker gets its own bucket, the upload type, bg and catid, plus the same
                // strout instance as dicRemoveImage.
                List<DraroRo.helper.Helper3.UpLoadList> listul = new List<DraroRo.helper.Helper3.UpLoadList>();
                for (int i = 0; i < imageFile.Length; i++)
                {
                    DraroRo.helper.Helper3.UpLoadList a2 = new DraroRo.helper.Helper3.UpLoadList();
                    a2.iType = iType;
                    a2.bg = bg;
                    a2.catid = catid;
                    a2.dicLocalImage = imageFile[i];
                    a2.dicRemoveImage = strout;
                    listul.Add(a2);
                }
                // Cancel is checked before the workers start and again right after runThread has
                // been called on all of them.
                if (bg.CancellationPending)
                {
                    tuMessage = "cancel";
                    return null;
                }
                listul.ForEach(x => x.runThread());
                if (bg.CancellationPending)
                {
                    tuMessage = "cancel";
                    return null;
                }
                // The loop waits until every worker sets bComplete, turning any worker message
                // containing 容量不足 or 重新登录 into tuMessage; if both appear, 重新登录 is set last and
                // wins.
                while (listul.Any(x => !x.bComplete))
                {
                    if (listul.Any(x => !string.IsNullOrEmpty(x.message) && x.message.Contains("容量不足")))
                    {
                        tuMessage = "容量不足";
                    }
                    if (listul.Any(x => !string.IsNullOrEmpty(x.message) && x.message.Contains("重新登录")))
                    {
                        tuMessage = "重新登录";
                    }
                }
                // Low storage and re-login return null without collecting any links.
                if (tuMessage.Contains("容量不足"))
                {
                    return null;
                }
                if (tuMessage.Contains("重新登录"))
                {
                    return null;
                }
                if (bg.CancellationPending)
                {
                    tuMessage = "cancel";
                    return null;
                }
                List<string> result = new List<string>();
                // Types 0, 1 and 2 keep only values containing http, in the enumeration order of
                // strout; a key with no link is dropped from the result.
                switch (iType)
                {
                    case 0:
                        foreach (var x in strout)
                        {
                            if (x.Value.Contains("http"))
                            { result.Add(x.Value); }

                        }
                        break;
                    case 1:
                        foreach (var x in strout)
                        {
                            if (x.Value.Contains("http"))
                            { result.Add(x.Value); }
                        }
                        break;
                    case 2:
                        foreach (var x in strout)
                        {
                            if (x.Value.Contains("http"))
                            { result.Add(x.Value); }
                        }
                        break;
                    // Type 3 writes each link over its key in strTotal, or removes the key when no
                    // link came back.
                    case 3:
                        foreach (var x in strout)
                        {
                            if (x.Value.Contains("http"))
                            {
                                strTotal = strTotal.Replace(x.Key, x.Value);
                            }
                            else
                            {
                                strTotal = strTotal.Replace(x.Key, "");
                            }

                        }
                        break;
                }
                // Any path from imageList still present in strTotal is then removed, so no local
                // path stays in the returned text.
                if(iType ==3)
                {
                    foreach(var x in imageList)
                    {
                        strTotal = strTotal.Replace(x, "");
                    }
                }
                return result;
            }

        }
    }
}
