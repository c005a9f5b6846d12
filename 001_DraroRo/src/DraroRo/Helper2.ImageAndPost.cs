/*
 * Takes product images through local processing and upload, and posts forms to the shop's category
 * and publishing endpoints using the cookies and token kept in HelperGlobal. In uploadsingle,
 * image paths are either split out of a combined description string or passed in, may be rescaled
 * by ResignImg, and are then uploaded one at a time; each uploaded local path is rewritten to its
 * returned address inside that string. SumitPostData1 submits a listing and reads the new item id
 * back from the reply, writing rejected replies to a per-day err_ file beside the executable.
 * MergerImg_V stacks images into tall pages and cutDescPics cuts a tall picture into slices. Both
 * rely on the bitmap redraw helpers below, which differ in whether they dispose the Bitmap they
 * are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using Microsoft.Win32;
using System.Management;
using System.Windows.Forms;
using System.Data;
using LinqToDB;
using System.Drawing.Imaging;
using System.Drawing;
using System.Data.SQLite;
using System.Diagnostics;

namespace DraroRo
{
    public partial class Helper2
    {
        /// <summary>
        /// Uploads images and returns identifiers shaped by iType: 0 gives JSON strings with id and
        /// url, 1 and 2 give plain URLs, and 3 gives an empty list because its results are written
        /// into strTotal instead. It returns null when the loop stopped on a cancel or on the 容量不足
        /// marker, with tuMessage set to "cancel" or "容量不足". A 重新登录 marker only stops the loop, so
        /// the images uploaded so far are still returned. strTotal and tuMessage are changed in
        /// place.
        /// </summary>
        public static List<string> uploadsingle(CsvIndex csvindex, StepTranferEntity step, BackgroundWorker bg, List<string> imageList1, string catid, int iType, ref string tuMessage, ref string strTotal)
        {            
            Random random = new Random();
            List<string> imgPre = new List<string>();
            imgPre.Add("A");
            imgPre.Add("B");
            imgPre.Add("C");
            imgPre.Add("D");
            imgPre.Add("E");
            imgPre.Add("F");
            imgPre.Add("G");
            imgPre.Add("H");
            imgPre.Add("I");
            imgPre.Add("J");
            imgPre.Add("K");
            imgPre.Add("L");
            imgPre.Add("M");
            imgPre.Add("N");
            imgPre.Add("O");
            imgPre.Add("P");
            imgPre.Add("Q");
            imgPre.Add("R");
            imgPre.Add("S");
            imgPre.Add("T");
            imgPre.Add("U");
            imgPre.Add("V");
            //随机拍乱以上集合
            string pre = imgPre.OrderBy(x => Guid.NewGuid()).ToList()[0];
            string predoc = pre + (random.Next(10, 90)).ToString();
            string aftdoc = "img" + predoc + (random.Next(1, 910)).ToString() + "img";
            List<string> listNewIamges = new List<string>();
            // For iType 3 each path is still text inside strTotal, so it can later be swapped for
            // its upload address. Distinct stops a path that appears twice from being uploaded
            // twice.
            if (iType == 3)
            {
                listNewIamges = splitImage(strTotal,step.itemid);
                listNewIamges = listNewIamges.Distinct().ToList();
                //如果需要更换图片md5
                if (csvindex.bImg_settbi && listNewIamges.Count > 0)
                {
                    // ResignImg saves straight into this folder, so without it every save would
                    // fail and each image would stay unchanged.
                    if (!Directory.Exists(step.pTbiPath))
                    {
                        Directory.CreateDirectory(step.pTbiPath);
                    }
                    for (int i = 0; i < listNewIamges.Count; i++)
                    {
                        try
                        {
                            string tempFile = listNewIamges[i];
                            // The rescaled copy gets a new tick-and-GUID name in pTbiPath, so the
                            // source file itself is never overwritten.
                            string tbiPath =step.pTbiPath + "\\" +  DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";
                            Random rm = new Random();
                            int randomI = rm.Next(1, 100);
                            // Random.Next excludes its upper bound, so the step runs from 1 to
                            // delImg_settbi minus 1. A delImg_settbi below 1 makes Next throw; the
                            // catch below swallows that and leaves this image unchanged.
                            int tbiindex = rm.Next(1,(int)csvindex.delImg_settbi);
                            bool result = false;
                            //随机收缩或放大
                            if (randomI % 2 == 0)
                            {
                                // ResignImg reads the step as thousandths: with step 5, an
                                // 800-pixel-wide image becomes 796 wide here and 804 in the other
                                // branch. ResignImg disposes the Bitmap it is given when it
                                // succeeds.
                                result = ResignImg(new Bitmap(listNewIamges[i]), tbiPath, (tbiindex * -1), ImageFormat.Jpeg);
                            }
                            else
                            {
                                result = ResignImg(new Bitmap(listNewIamges[i]), tbiPath, (tbiindex), ImageFormat.Jpeg);
                            }                            
                            //操作成功处理
                            if (result && File.Exists(tbiPath))
                            {
                                // A path is substituted, both in strTotal and in the list, only
                                // when a copy was actually written; an image whose rescale failed
                                // is uploaded from its original file.
                                strTotal = strTotal.Replace(tempFile, tbiPath);
                                listNewIamges[i] = tbiPath;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else
            {
                // Other types use imageList1 as given, with no de-duplication and no rescaling.
                listNewIamges = imageList1;
            }
            //上传图片
            Dictionary<string, string> fileImages = new Dictionary<string, string>();
            // bStream (iType 0) and bImagespace (iType 2) are only passed through to
            // Helper3.HttpUploadFile_JB.
            bool bStream = false;
            if (iType == 0)
            {
                bStream = true;
            }
            bool bImagespace = false;//type区分是否来自千牛图片空间否则为阿里云、来自千牛的图片
            if (iType == 2)
            {
                bImagespace = true;
            }
            //记录未上传成功的图
            List<string> imageList = new List<string>();
            foreach (var file in listNewIamges)
            {
                string firstname = "";
                // A non-empty return is taken as the uploaded address, and firstname as the
                // image's key. The values 100 and catid are passed through as given.
                string src = helper.Helper3.HttpUploadFile_JB(bg, file, ref tuMessage, ref firstname, 100, bImagespace, catid, bStream);
                if (!string.IsNullOrEmpty(src))
                {
                    // Only the first upload for each key is kept and substituted into strTotal. A
                    // later file with the same key is uploaded, but its path stays in strTotal
                    // until the cleanup after the loop, which only runs for iType 3.
                    if (!fileImages.ContainsKey(firstname))
                    {
                        fileImages.Add(firstname, src);
                        //替换此文件为上传地址
                        strTotal = strTotal.Replace(file, src);
                    }
                }
                else
                {
                    //验证文件是否存在，若存在则记录
                    if (File.Exists(file))
                    {
                        imageList.Add(file);
                    }
                    //替换为空只针对于总大图的操作
                    if (iType == 3)
                    {
                        // In a combined description, a failed image's path is removed from the
                        // text, so strTotal never keeps that local path.
                        strTotal = strTotal.Replace(file, "");
                    }
                }
                // The markers are checked after each file, so the current file's result is
                // recorded before the loop stops. The capacity check also trims tuMessage down to
                // exactly the marker text.
                if (tuMessage.Contains("重新登录"))
                {
                    break;
                }
                if (tuMessage.Contains("容量不足"))
                {
                    tuMessage = "容量不足";
                    break;
                }

                //判断是否取消
                if (bg.CancellationPending)
                {
                    // Cancellation is checked only between files, so a running upload always
                    // finishes first.
                    tuMessage = "cancel";
                    break;
                }
            }
            if (iType == 3)
            {
                // Any local path still in strTotal, such as one whose upload key was a duplicate,
                // is cut out here.
                foreach (var tempFile in listNewIamges)
                {
                    strTotal = strTotal.Replace(tempFile, "");
                }
            }
            // Both conditions are checked again so that either stop reason yields null to the
            // caller rather than a partial list.
            if (tuMessage.Contains("容量不足"))
            {
                tuMessage = "容量不足";
                return null;
            }
            if (bg.CancellationPending)
            {
                tuMessage = "cancel";
                return null;
            }
            //转成图片标识集合
            List<string> backImgs = new List<string>();
            // Only values containing http are returned, so any other non-empty text from the
            // upload helper is dropped.
            if (iType == 0)
            {
                foreach (var item in fileImages)
                {
                    if (item.Value.Contains("http"))
                    {
                        // The JSON is joined by hand: key k1 with address U gives
                        // {"id":"k1","url":"U"}.
                        backImgs.Add("{\"id\":\"" + item.Key + "\",\"url\":\"" + item.Value + "\"}");
                    }
                }
            }
            else if (iType == 1)
            {
                foreach (var item in fileImages)
                {
                    if (item.Value.Contains("http"))
                    {
                        backImgs.Add(item.Value);
                    }
                }
            }
            else if (iType == 2)
            {
                foreach (var item in fileImages)
                {
                    if (item.Value.Contains("http"))
                    {
                        backImgs.Add(item.Value);
                    }
                }
            }
            return backImgs;
        }

        //添加淘宝分类
        public static bool AddFL(string flName)
        {
            // Creates one top-level shop category named flName. It returns true only when the
            // reply contains the success text passed to PostData; any error text PostData sets
            // goes into a local and is dropped. The name passes through Helper.MyUrlEnCode inside
            // the JSON, and the whole JSON passes through it again as the data field.
            string post = @"https://siteadmin.taobao.com/category/index.htm?action=category%2FCategoryAction&event_submit_do_save_category=true&_input_charset=utf-8 ";
            string jsonstr = "{\"items\":[{\"catId\":\"no-450\",\"catName\":\"" + Helper.MyUrlEnCode(flName, Encoding.UTF8) + "\",\"catImg\":\"\",\"isShow\":\"1\",\"type\":\"0\",\"condition\":\"\",\"childs\":[]}]}";

            // HelperGlobal.global_token is read at call time, so it has to be set before this
            // method is called.
            string extdata = "_tb_token_=" + HelperGlobal.global_token + "&action=category%2fCategoryAction&data=" + Helper.MyUrlEnCode(jsonstr, null) + "&event_submit_do_save_category=true";
            string tuMessage2="";
            return PostData(post, extdata, ref tuMessage2, "https://siteadmin.taobao.com/category/index.htm?action=category%2FCategoryAction&event_submit_do_save_category=true&_input_charset=utf-8", "siteadmin.taobao.com", "宝贝分类成功");
        }

        /// <summary>
        /// Sends postdata as a UTF-8 form body with the shared cookie string, and returns true only
        /// when the response text contains successStr. A reply without that text returns false and
        /// leaves tuMessage unchanged. Only an exception, including the WebException that
        /// GetResponse raises for an error status, writes its full text into tuMessage.
        /// </summary>
        public static bool PostData(string url, string postdata, ref string tuMessage, string refUrl, string host, string successStr)
        {
            bool bResult = false;
            try
            {
                HttpWebRequest webReq = WebRequest.Create(url) as HttpWebRequest;
                webReq.Method = "POST";
                Helper.SetHeaderValue(webReq.Headers, "Connection", "Keep-Alive");
                webReq.Headers["Cookie"] = HelperGlobal.global_cookies;
                // Turning off Expect: 100-continue makes the body go out with the headers instead
                // of waiting for an interim reply.
                webReq.ServicePoint.Expect100Continue = false;
                webReq.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8";
                webReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 9.0; Windows NT 6.1)";
                webReq.ContentType = "application/x-www-form-urlencoded; Charset=UTF-8";
                webReq.Host = host;
                webReq.Referer = refUrl;
                string postPara = postdata;
                byte[] postdatabyte = Encoding.UTF8.GetBytes(postPara);
                // ContentLength is the UTF-8 byte count rather than the character count (a Chinese
                // character counts as three), and it must be set before GetRequestStream opens the
                // stream.
                webReq.ContentLength = postdatabyte.Length;
                Stream stream = webReq.GetRequestStream();
                stream.Write(postdatabyte, 0, postdatabyte.Length);
                stream.Close();
                //开始接收返回的内容
                HttpWebResponse webResp = webReq.GetResponse() as HttpWebResponse;
                string result = new StreamReader(webResp.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                webResp.Close();
                if (result.Contains(successStr))
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                WebException wex = ex as WebException;
                if (wex != null && wex.Response != null) wex.Response.Close();
                tuMessage = ex.ToString();
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// Submits the listing form for catid, and returns true when the reply contains success and
        /// an item id can be read from it; that id is written back into itemid. An existing itemid
        /// goes into both the referer and the body, and an empty one is sent as an empty field.
        /// tuMessage receives a re-login text, a message built from the reply, or an exception's
        /// full text.
        /// </summary>
        public static bool SumitPostData1(string postdata, string catid, ref string itemid, ref string tuMessage, string refUrl = "")
        {
            bool bResult = false;
            try
            {
                HttpWebRequest webReq = WebRequest.Create("https://item.publish.taobao.com/sell/submit.htm") as HttpWebRequest;
                webReq.Method = "POST";
                Helper.SetHeaderValue(webReq.Headers, "Connection", "Keep-Alive");
                // XXSRFTOKEN and TraceID go ahead of the shared cookies. The same token, with its
                // XSRF-TOKEN= prefix removed, is also sent as the x-xsrf-token header.
                webReq.Headers["Cookie"] = XXSRFTOKEN + ";" +TraceID+";"+HelperGlobal.global_cookies;
                Helper.SetHeaderValue(webReq.Headers, "x-xsrf-token", XXSRFTOKEN.Replace("XSRF-TOKEN=",""));
                webReq.ServicePoint.Expect100Continue = false;
                webReq.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8";
                webReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 9.0; Windows NT 6.1)";
                webReq.ContentType = "application/x-www-form-urlencoded; Charset=UTF-8";
                webReq.Referer = "https://item.publish.taobao.com/sell/publish.htm?catId=" + catid + "&itemId=" + itemid??"";


                // jsonBody passes through Helper.MyUrlEnCode, while catId and itemId go in as they
                // are.
                string postPara = "catId=" + catid + "&itemId=" + itemid + "&jsonBody=" + Helper.MyUrlEnCode(postdata, null);
                byte[] postdatabyte = Encoding.UTF8.GetBytes(postPara);
                webReq.ContentLength = postdatabyte.Length;
                Stream stream = webReq.GetRequestStream();
                stream.Write(postdatabyte, 0, postdatabyte.Length);
                stream.Close();
                //开始接收返回的内容
                HttpWebResponse webResp = webReq.GetResponse() as HttpWebResponse;
                string result = new StreamReader(webResp.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                webResp.Close();
                if (result.Contains("success"))
                {
                    // A reply holding primaryId=123 sets itemid to 123. Without it, the first id=
                    // followed by digits anywhere in the reply is used; the match is
                    // case-sensitive, so it does not hit the Id inside primaryId.
                    Regex regex = new Regex(@"primaryId=(\d+)");
                    Regex regex2 = new Regex(@"id=(\d+)");
                    if (regex.IsMatch(result))
                    {
                        itemid = regex.Match(result).Groups[1].Value;
                        bResult = true;
                    }
                    else if (regex2.IsMatch(result))
                    {
                        itemid = regex2.Match(result).Groups[1].Value;
                        bResult = true;
                    }
                    else
                    {
                        // A success reply with no readable id is reported as needing a new login,
                        // and itemid is cleared.
                        tuMessage = "重新登录";
                        itemid = "";
                        bResult = false;
                    }
                }
                else
                {
                    // Only replies without success reach this check. This re-login text ends with
                    // a full-width exclamation mark, unlike the one above.
                    if (result.Contains("login"))
                    {
                        tuMessage = "重新登录！";
                        bResult = false;
                    }
                    else
                    {
                        // The daily name joins year, month and day without zero padding, so month
                        // 3 and day 7 add 37 after the year.
                        string FilePath = System.Windows.Forms.Application.StartupPath + "\\err_" + DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day + ".txt";
                        try
                        {
                            if (!File.Exists(FilePath))//验证文件是否存在，有则追加，无则创建
                            {
                                // Creating the file and closing it at once releases the handle
                                // before the StreamWriter opens it for appending.
                                File.Create(FilePath).Close();
                            }
                            using (StreamWriter sw = new StreamWriter(FilePath, true, Encoding.UTF8))
                            {
                                // Each entry is the sent body and the raw reply joined by a row of
                                // # signs, with no newline between entries.
                                sw.Write(postPara + "######################" + result);
                            }
                        }
                        catch { }
                        // Spaces are removed as well, so any message built from the reply below
                        // has lost its spaces.
                        result = result.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");//正则匹配会匹配特殊字符含有\r\n\t的字符串会认为是两行，故先去除
                        // Matches "key":"value" pairs with a key of 1 to 101 characters and a
                        // value of 1 to 301 characters. A reply with no such pair falls to the
                        // last branch.
                        Regex r = new Regex("\"(.[^\"]{0,100})\":\"(.[^\"]{0,300})\"");
                        if (r.IsMatch(result))
                        {
                            // The restricted-access text is checked before the length, so it is
                            // reported even in a long reply.
                            if (result.Contains("访问受限了"))
                            {
                                string restr = "\r\n失败,如下错误：发布页面受限了！";
                                result =restr ;
                            }
                            else if (result.Length > 500)
                            {
                                // A stripped reply longer than 500 characters is not shown; the
                                // user only gets the error file path.
                                result = "上传失败，请将以下文件复制发送给技术人员：" + FilePath;
                            }
                            else
                            {
                                // The message holds the whole stripped reply followed by each pair
                                // as key:value;. For example, "code":"E1" adds code:E1;.
                                MatchCollection ms = r.Matches(result);
                                string restr = "\r\n失败,如下错误：" + result;
                                foreach (Match m in ms)
                                {
                                    restr += m.Groups[1].Value + ":" + m.Groups[2].Value + ";";
                                }
                                result = restr;
                            }
                        }
                        else
                        {
                            // With no key-value pair in the reply, the user is only pointed to the
                            // error file.
                            result ="上传失败，请将以下文件复制发送给技术人员：" + FilePath??"";
                        }
                        tuMessage = result;
                    }
                }
            }
            catch (Exception ex)
            {
                WebException wex = ex as WebException;
                if (wex != null && wex.Response != null) wex.Response.Close();
                tuMessage = ex.ToString();
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Stacks the given images top to bottom into one or more pages, and saves page j as
        /// pItemPath with sort.jpg replaced by j.jpg, so a path ending in sort.jpg gives 0.jpg,
        /// 1.jpg and so on. Images narrower than 300 pixels are skipped, and any other width is
        /// first redrawn to 800 pixels wide through a .tempi copy. The return value is always an
        /// empty string.
        /// </summary>
        public static string MergerImg_V(List<string> files, string pItemPath, BackgroundWorker bg, int iWidth = 800)
        {
            //每个集合不能超过10000，若超过要另起一个图
            List<List<Bitmap>> imglistAll = new List<List<Bitmap>>();  //存放从文件夹获取到的所有图片
            // The first group exists before the loop, so the last-group lookups below always have
            // a group to read.
            imglistAll.Add(new List<Bitmap>());
            foreach (string filename in files)
            {
                DateTime t11 = DateTime.Now;
                Bitmap img = (Bitmap)Image.FromFile(filename);
                if (img.Width >= 300)
                {
                    string toFile = filename;
                    // Both branches write the same 800-wide copy, and only an image already
                    // exactly iWidth wide is read back from its own file. PicSized disposes img,
                    // so img is not used afterwards.
                    if (img.Width > iWidth)
                    {
                        toFile = filename + ".tempi";
                        PicSized(img, toFile, 800, ImageFormat.Jpeg, bg);
                    }else  if (img.Width < iWidth)
                    {
                        toFile = filename + ".tempi";
                        PicSized(img, toFile, 800, ImageFormat.Jpeg, bg);
                    }
                    else
                    {
                        img.Dispose();
                    }
                    Bitmap tempImg = (Bitmap)Image.FromFile(toFile);
                    // A new group starts only once the current one is already above 10000 pixels
                    // tall, so a group can end taller than that. Heights 6000, 5000 and 3000 give
                    // one group of 11000 and then a group holding the 3000.
                    if (imglistAll[imglistAll.Count - 1].Count > 0 && imglistAll[imglistAll.Count - 1].Sum(x => x.Height) > 10000)
                    {
                        List<Bitmap> tempList = new List<Bitmap>();
                        tempList.Add(tempImg);
                        imglistAll.Add(tempList);
                    }
                    else
                    {
                        imglistAll[imglistAll.Count - 1].Add(tempImg);
                    }
                    TimeSpan tempts22 = DateTime.Now - t11;
                    bg.ReportProgress(50, "分析匹配图片用时" + tempts22.TotalMilliseconds + "毫秒");
                }
                else
                {
                    img.Dispose();
                }
            }
            //对每个返回集合写入本地文件
            for (int j = 0; j < imglistAll.Count; j++)
            {
                //阶段统计
                DateTime t1 = DateTime.Now;
                //定义一个集合存放文件夹中所有图片
                Bitmap[] imgs = imglistAll[j].ToArray();
                int len_imgs = imgs.Length;                 //获取图片的个数
                // Groups other than the first always hold an image, so this returns early only
                // when every image was skipped, and then no page is saved.
                if (len_imgs == 0)
                {
                    return "";
                }
                int maxWidth = 0;                           //图片的最大宽度
                 int height = 0;                             //图片的高度
               
                for (int i = 0; i < len_imgs; i++)
                {
                    maxWidth = System.Math.Max(maxWidth, imgs[i].Width);
                    height += imgs[i].Height;
                }
                // The canvas is as wide as the widest image and as tall as all heights summed.
                // Each image is drawn at x 0, so a narrower one leaves white on its right.
                Bitmap resultImg = new Bitmap(maxWidth, height);
                //创建一个画布
                Graphics gdrawing = Graphics.FromImage(resultImg);
                gdrawing.InterpolationMode =System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                gdrawing.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gdrawing.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                gdrawing.Clear(System.Drawing.Color.White);

                int incrementY = 0;
                for (int i = 0; i < len_imgs; i++)
                {
                    // incrementY is the running sum of the earlier heights, so each image starts
                    // where the one above it ended.
                    if (i != 0)
                        incrementY = imgs[i - 1].Height + incrementY;
                    else
                        incrementY = 0;
                    gdrawing.DrawImage(imgs[i], 0, incrementY, imgs[i].Width, imgs[i].Height);
                    // 拼接图片
                }
                gdrawing.Dispose();
                // Replace acts on every sort.jpg in the path. A path without it makes every page
                // save over the same file.
                string newname = pItemPath.Replace("sort.jpg", j + ".jpg");
                resultImg.Save(newname, ImageFormat.Jpeg);                            //保存文件
                resultImg.Dispose();
                foreach (Bitmap b in imgs) { b.Dispose(); }
                TimeSpan tempts2 = DateTime.Now - t1;
                bg.ReportProgress(50, "合并图片" + newname + "用时" + tempts2.TotalMilliseconds + "毫秒");
            }
            return "";
        }

        /// <summary>
        /// 用于生成微缩图
        /// </summary>
        public static bool CompressImage(string originalFileFullName, string afterConversionFileFullName, int flag = 90, int size = 300, bool isFirst = true)
        {
            //用指定的文件创建Image 对象
            Image iSource = Image.FromFile(originalFileFullName);

            //保存icon,gif，等格式时使用，否则格式转化时出错
            ImageFormat tFormat = iSource.RawFormat;

            FileInfo info = new FileInfo(originalFileFullName);

            int sourceWidth = iSource.Width;
            int sourceHeight = iSource.Height;

            // Only images wider than 600 pixels are redrawn. The target width becomes 800 and the
            // height keeps the aspect ratio, computed in thousandths: 1200x900 gives 800x600, and
            // 700x700 gives 800x800. Narrower files are copied unchanged, so flag has no effect on
            // them.
            if (sourceWidth > 600)
            {
                sourceHeight = sourceHeight * 1000 / sourceWidth * 800 / 1000;
                sourceWidth = 800;

                int desWidth = 0;
                int desHeight = 0;
                Size ss = new Size(iSource.Width, iSource.Height);
                // desWidth and desHeight fit the source into the target box while keeping its
                // shape, and the result is centred on WhiteSmoke. For 1200x900 the else branch
                // gives 800x600. For 700x700 neither test holds, so the image keeps 700x700 and
                // sits inside a 50-pixel border on the 800x800 canvas.
                if (ss.Width > sourceHeight || ss.Width > sourceWidth)
                {
                    if ((ss.Width * sourceHeight) > (ss.Width * sourceWidth))
                    {
                        desWidth = sourceWidth;
                        desHeight = sourceWidth * ss.Height / ss.Width;
                    }
                    else
                    {
                        desHeight = sourceHeight;
                        desWidth = ss.Width * sourceHeight / ss.Height;
                    }
                }
                else
                {
                    desWidth = ss.Width;
                    desHeight = ss.Height;
                }

                Bitmap ob = new Bitmap(sourceWidth, sourceHeight);
                Graphics g = Graphics.FromImage(ob);

                g.Clear(System.Drawing.Color.WhiteSmoke);
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

                g.DrawImage(iSource, new Rectangle((sourceWidth - desWidth) / 2, (sourceHeight - desHeight) / 2, desWidth, desHeight), 0, 0, iSource.Width, iSource.Height, GraphicsUnit.Pixel);

                g.Dispose();

                //设置压缩质量
                EncoderParameters ep = new EncoderParameters();
                long[] qy = new long[1];
                // flag is the JPEG quality, 1 to 100, and it only applies when a JPEG encoder is
                // found.
                qy[0] = flag;//设置压缩的比例1-100
                EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
                ep.Param[0] = eParam;

                try
                {
                    //得到当前可用的图象编码方法
                    ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                    ImageCodecInfo jpegICIinfo = null;
                    for (int x = 0; x < arrayICI.Length; x++)
                    {
                        // The encoder is looked up by its FormatDescription text. If none matches,
                        // the bitmap is saved in the source's raw format without the quality
                        // setting.
                        if (arrayICI[x].FormatDescription.Equals("JPEG"))
                        {
                            jpegICIinfo = arrayICI[x];
                            break;
                        }
                    }
                    if (jpegICIinfo != null)
                    {
                        ob.Save(afterConversionFileFullName, jpegICIinfo, ep);//dFile是压缩后的新路径
                    }
                    else
                    {
                        ob.Save(afterConversionFileFullName, tFormat);
                    }
                    return true;
                }
                catch
                {
                    // A failed save returns false, and finally still releases both the source and
                    // the new bitmap.
                    return false;
                }
                finally
                {
                    iSource.Dispose();
                    ob.Dispose();
                }
            }
            iSource.Dispose();
            // FileInfo.CopyTo without the overwrite flag throws when the target already exists.
            info.CopyTo(afterConversionFileFullName);
            return true;
        }
        /// <summary>
        /// 按宽等比例调整图片大小
        /// </summary>
        /// <param name="picPath">原图片</param>
        /// <param name="reSizePicPath">缩放后图片路径</param>
        /// <param name="nW">缩放后图片宽度</param>
        /// <param name="format">图片格式</param>        
        public static void PicSized(Bitmap picPath, string reSizePicPath, int nW, System.Drawing.Imaging.ImageFormat format,BackgroundWorker bg)
        {
            // Redraws the bitmap at nW pixels wide with the height in proportion, removes property
            // items from the result and saves it in format. The height uses integer thousandths:
            // 1000x1500 at width 800 gives 800*1000/1000 = 800, then 800*1500/1000 = 1200. The
            // Bitmap passed in is disposed here, but when a computed side is under 1 the method
            // returns without saving or disposing anything.
            int newWidth = 0;
            int newHeight = 0;
            newWidth = nW;
            //按宽等比例缩放
            newHeight = (newWidth * 1000 / picPath.Width * picPath.Height) / 1000;
            if (newWidth < 1 || newHeight < 1)
            {
                return;
            }
            Bitmap iSource = picPath;
            Bitmap ob = new Bitmap(newWidth, newHeight);   //宽高用变量控制            
            Graphics g = Graphics.FromImage(ob);

            g.InterpolationMode =System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            g.DrawImage(iSource, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, iSource.Width, iSource.Height), GraphicsUnit.Pixel);

            //移出属性
            PropertyItem[] propItem = ob.PropertyItems;

            List<int> ls = new List<int>();
            foreach (PropertyItem item in propItem)
            {
                ls.Add(item.Id);
            }

            foreach (int id in ls)
            {
                ob.RemovePropertyItem(id);
            }

                iSource.Dispose();
                // The source is released before saving, since ob no longer depends on it once
                // DrawImage has run.
                ob.Save(reSizePicPath, format);
                g.Dispose();
                ob.Dispose();
                iSource.Dispose();
        }
        /// <summary>
        /// Scales the bitmap by P thousandths in both directions (width 1000 with P -8 gives 992,
        /// with P 8 gives 1008), removes the property items, then stores property Id 1 holding the
        /// current tick count and saves in format. It returns false when a side would fall below 1
        /// or when anything throws; on success the Bitmap passed in has been disposed.
        /// </summary>
        public static bool ResignImg(Bitmap picPath, string reSizePicPath, int P, System.Drawing.Imaging.ImageFormat format)
        {
            try
            {
                int newWidth = 0;
                int newHeight = 0;
                //按比例缩放
                newWidth = (int)picPath.Width  * (1000 + P) / 1000;
                newHeight = (int)picPath.Height  * (1000 + P) / 1000;
                if (newWidth < 1 || newHeight < 1)
                {
                    return false;
                }
                Bitmap iSource = picPath;
                Bitmap ob = new Bitmap(newWidth, newHeight);   //宽高用变量控制            
                Graphics g = Graphics.FromImage(ob);

                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                g.DrawImage(iSource, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, iSource.Width, iSource.Height), GraphicsUnit.Pixel);

                //移出属性
                PropertyItem[] propItem = ob.PropertyItems;

                List<int> ls = new List<int>();
                foreach (PropertyItem item in propItem)
                {
                    ls.Add(item.Id);
                }

                foreach (int id in ls)
                {
                    ob.RemovePropertyItem(id);
                }

                Type epType = typeof(PropertyItem);
                // PropertyItem has no public constructor, so the instance is created through
                // Activator with nonPublic set to true.
                PropertyItem instance = (PropertyItem)Activator.CreateInstance(epType, true);
                instance.Id = 0x0001;
                byte[] value = BitConverter.GetBytes(DateTime.Now.Ticks);
                instance.Value = value;
                instance.Type = 1;
                // Len has to equal the byte length of Value, which is eight for a tick count.
                instance.Len = value.Length;
                ob.SetPropertyItem(instance);
                iSource.Dispose();
                ob.Save(reSizePicPath, format);
                g.Dispose();
                ob.Dispose();
                iSource.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Cuts a picture taller than iEveryHeight into horizontal slices named after toDic, and
        /// appends each kept slice path to listResult. It returns the last kept path, an empty
        /// string when nothing was cut or kept, or text starting with error: after clearing
        /// listResult. A picture no taller than iEveryHeight is added to listResult unchanged.
        /// </summary>
        private static string cutDescPics(BackgroundWorker bg, string picPath, string toDic, int iEveryHeight, ref List<string> listResult)
        {
            //切割后的图以a.jpg、b.jpg......字母方式命名
            //先切成优选大小
            DateTime t11 = DateTime.Now;
            string extension = new FileInfo(picPath).Extension.Replace(".","");
            string onlyPath = "";
            List<string> struis = new List<string>();
            // Name table for slices after the first: k walks letters from b and i runs from 1 to
            // 19, so entry 1 is b2 and entry 19 is c1. Slice i uses entry i, giving toDic_a,
            // toDic_b2, toDic_b3 and so on.
            for (int k = 0; k < 25; k++)
            {
                for (int i = 1; i < 20; i++)
                {
                    struis.Add(Convert.ToChar(98 + k) + "" + i);
                }
            }
            string[] cfs = struis.ToArray();
            try
            {
                using (Bitmap pic = new Bitmap(picPath))
                {
                    if (pic.Height <= iEveryHeight)
                    {
                        listResult.Add(picPath);
                    }
                    else
                    {

                        int iwidth = pic.Width;
                        // sz counts whole slices plus one for the remainder. With height 2500 and
                        // iEveryHeight 1000 it is 3, giving slices 0-1000, 1000-2000 and a last
                        // slice of 500.
                        int sz = pic.Height / iEveryHeight + 1;
                        string path_a = toDic + "_a." + extension;
                        for (int i = 0; i < sz; i++)
                        {

                            string tempS = path_a;
                            if (i != 0)
                            {
                                tempS = toDic + "_" + cfs[i] + "." + extension;
                            }
                            int sY = iEveryHeight * i;//起始点
                            int now_height = iEveryHeight;//切割高度
                            //最后一张
                            if (i == sz - 1)
                            {
                                now_height = pic.Height % iEveryHeight;
                            }
                            //正好倒数第二张
                            if (i == sz - 2 && pic.Height % iEveryHeight < 80)
                            {
                                // A remainder under 80 is joined to the second-to-last slice, and
                                // i jumps past the end so no last slice is cut; height 2050 gives
                                // slice 1 from 1000 to 2050. An exact multiple such as 2000 has
                                // remainder 0 and takes this path too, so no empty slice is made.
                                now_height = iEveryHeight + pic.Height % iEveryHeight;
                                i = i + 2;
                            }
                            int sH = now_height;
                            // A slice is written only when the picture is 480 to 1242 pixels wide
                            // and the slice is 11 to 1919 pixels tall. Any other slice is left out
                            // silently, so a picture outside that width range adds nothing to
                            // listResult.
                            if (iwidth >= 480 && iwidth <= 1242 && sH < 1920 && sH > 10)
                            {
                                PicSizedY(pic, tempS, pic.Width, now_height, iwidth, sH, ImageFormat.Jpeg, sY);
                                // A written slice is kept only when Helper.Bitmap2Byte of the
                                // reloaded file returns at least 1.8. Otherwise the file is
                                // deleted, and any error from the delete is ignored.
                                if (Helper.Bitmap2Byte(new Bitmap(tempS)) >= 1.8)
                                {
                                    onlyPath = tempS;
                                    listResult.Add(onlyPath);
                                }
                                else
                                {
                                    try
                                    {
                                        File.Delete(tempS);
                                    }
                                    catch { }
                                }
                            }

                        }
                    }
                    pic.Dispose();
                }
            }
            catch (Exception ex)
            {
                listResult.Clear();
                // On any error the slices already listed are dropped from listResult, though their
                // files stay on disk.
                return "error:详情图切片过程中出错，错误如下-" + ex.StackTrace.ToString();
            }
            TimeSpan ts2 = DateTime.Now - t11;
            bg.ReportProgress(50, "切图用时" + ts2.TotalMilliseconds + "毫秒");
            return onlyPath;
        }
        /// <summary>
        /// Copies the source rectangle starting at (0, SourceY), of size SourceW by SourceH, into a
        /// new w by h bitmap and saves it; when the sizes match, as in cutDescPics, this is a plain
        /// crop. Unlike PicSized, it neither disposes the source nor removes property items, so one
        /// source bitmap can be cut many times.
        /// </summary>
        public static void PicSizedY(Bitmap picPath, string reSizePicPath,int SourceW ,int SourceH,int w, int h, System.Drawing.Imaging.ImageFormat format, int SourceY = 0)
        {
            // Sizes under 1 return without writing any file.
            if (w < 1 || h < 1)
            {
                return;
            }
            Bitmap iSource = picPath;
            Bitmap ob = new Bitmap(w,h);            
            Graphics g = Graphics.FromImage(ob);
            g.InterpolationMode =System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.DrawImage(iSource, new Rectangle(0, 0, w, h), new Rectangle(0, SourceY, SourceW, SourceH), GraphicsUnit.Pixel);
            //保存图象                                                            
            ob.Save(reSizePicPath, format);
            g.Dispose();
            ob.Dispose();
        }
    }
}
