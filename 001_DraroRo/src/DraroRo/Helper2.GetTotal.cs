/*
 * Turns one captured item plus seller settings into a listing in one of two forms. getTotal
 * returns a single JSON object string built from "key":value fragments; getTotalCSV returns the
 * ordered cells of one import row and copies images beside it as .tbi files. Both call getSku
 * first, which fills the SKU lists, total stock and price through ref parameters and reports
 * failure with an "error:" prefix; both stop when it does. Both also change shared objects they
 * are given: getTotal moves csvIndex.strStartTime forward, and getTotalCSV adds to the caller's
 * listCSVProp and listCustomID. ReplaceHtmlTag strips markup for mobile text, splitImage pulls
 * image references out of raw text, and setPermission grants every user full control of the
 * description folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;

using tbconfig;


using System.Text.RegularExpressions;
using System.Drawing;
using System.Management;
using Newtonsoft.Json;
using DraroRo.helper;
using DraroRo.Json1;
using DraroRo.jsonColor2;


namespace DraroRo
{
    public partial class Helper2
    {
        /// <summary>
        /// Builds the JSON listing by collecting "key":value fragments in litempp and wrapping the
        /// comma-joined list in braces, so each fragment must be a complete member with no trailing
        /// comma. Several values are written as marker tokens (##outid##, ##desc##, ##mobile##,
        /// ##images##) instead of real data. Failures come back as a string starting with "error:",
        /// either passed straight through from getSku or built from a caught exception, so callers
        /// must test that prefix before parsing.
        /// </summary>
        public static string getTotal(BackgroundWorker bg, DraroRo.Json1.Rootobject obj0, bool bMin, List<string> lFood, List<string> listDeleteSku, bool bSkuPreSJM, Dictionary<string, List<string>> dicSimilar,
            bool bSkuAfterSJM, string title, string strHtml, string strDesc, bool bSJMB_SJ, bool bDesc_OnlyM, decimal iPriceJJ, bool bMinPriceRange, List<string> lTemp, string strVideo,
            string strArea, string shopcatid, DraroRo.jsonColor2.Rootobject jsonC, List<DraroRo.jsonSku.Rootobject> listSku, string userid, StepTranferEntity step, string outid, CsvIndex csvIndex, string strtempid, bool bDeleteSku, string testfile = "",
            int iDesc = 0, int bInt = 0,decimal deMin=0,decimal deMax=100000,string strStartT="")
        {
            try
            {
                //总item
                List<string> litempp = new List<string>();

                //组建sku
                List<string> lSku = new List<string>();
                // Filled by getSku through ref and written into the head fragment as total stock
                // and price.
                int iStock = 0;
                decimal dePrice = 0;
                string out1 = "";

                List<string> skuValues = new List<string>();
                List<string> skuListPicMD = new List<string>();

                // Progress is always reported as 100; only the message text, prefixed with the
                // item id, changes between calls.
                bg.ReportProgress(100, step.itemid + "--开始组建SKU属性");
                getSku(bg,bMin, obj0, listDeleteSku, bDeleteSku, iPriceJJ, bMinPriceRange, step, jsonC, listSku, bSkuAfterSJM, bSkuPreSJM, dicSimilar, csvIndex,
                    ref lSku, ref skuValues, ref skuListPicMD, ref iStock, ref dePrice, bInt, ref out1,deMin,deMax);
                bg.ReportProgress(100, step.itemid + "--组建SKU属性结束");

                // getSku signals failure through out1 instead of throwing, so its message is
                // returned unchanged and no partial JSON is built.
                if (out1.Contains("error:"))
                {
                    return out1;
                }

                // The head fragment comes first, so location, user, category, stock and price
                // precede the SKU fragments in the joined object.
                string strHead = getEndHead(step.localState, step.localCity, userid, "-1", step.catid, iStock.ToString(), dePrice.ToString());
                litempp.Add(strHead);

                litempp.AddRange(lSku);

                // Food fragments are added as one entry already joined with commas, and only when
                // present, so an empty list adds no empty member that would leave a double comma.
                if (lFood.Count > 0)
                {
                    litempp.Add(Program.Join(lFood, ","));
                }

                // shopcatid is inserted raw between the brackets, so it must already be a valid
                // comma-separated JSON array body, possibly empty.
                litempp.Add("\"shopcat\":[" + shopcatid + "]");
                litempp.Add("\"descType\":{\"value\":0}");
                // The outer id is written as the literal ##outid## marker.
                litempp.Add("\"outerId\":\"##outid##\"");
                litempp.Add("\"sevenDayOptional\":1");


                // DateTime is a value type, so dStartTime is a copy; it and csvIndex.strStartTime
                // are advanced by the same span below and stay equal.
                DateTime dStartTime = csvIndex.strStartTime;
                int i2 = csvIndex.strTimeSpan;

                string strStartTime = "";
                // Start types "0" and "2" produce fixed objects with no shelf time; every other
                // value is treated as a scheduled start.
                if (csvIndex.strStartType == "0") //即时
                {
                    strStartTime = "{\"type\":0}";
                }
                else if (csvIndex.strStartType == "2")//仓库中
                {
                    strStartTime = "{\"type\":2}";
                }
                else
                {
                    // csvIndex is shared across items, so each scheduled item starts strTimeSpan
                    // seconds after the previous one. With a stored start of 10:00 and a span of
                    // 60, the first call lists at 10:01 and the next at 10:02.
                    dStartTime = dStartTime.AddSeconds(i2);
                    csvIndex.strStartTime = csvIndex.strStartTime.AddSeconds(i2);
                    strStartTime = "{\"type\":1,\"shelfTime\":\"" + Helper.GetTimeStamp(dStartTime) + "\"}";
                }

                // A non-empty strStartT replaces the computed startTime member and is added as-is,
                // so it must be a complete "startTime":... fragment. The csvIndex start time has
                // still been advanced above.
                if(!string.IsNullOrEmpty(strStartT))
                {
                    litempp.Add(strStartT);
                }
                else
                {
                    litempp.Add("\"startTime\":" + strStartTime ?? "");
                }
               
                litempp.Add("\"video\":[],\"subStock\":{\"value\":1}");
                litempp.Add("\"title\":\"" + title + "\"");

                litempp.Add("\"tbExtractWay\":{\"value\":[\"2\"],\"template\":\"" + strtempid + "\"}");
                litempp.Add("\"vipDiscount\":{\"value\":-1}");
                litempp.Add("\"wirelessDescType\":{\"value\":0}");

                // Any area other than the literal 中国 is written as a stock country with the area
                // text as its value; 中国 gets the plain stock option. Both branches add the same
                // paymentMode member.
                if (strArea != "中国")
                {
                    litempp.Add("\"globalStock\":{\"value\":\"globalStock_1\",\"globalStock_1\":{\"country\":{\"value\":\"" + strArea + "\"},\"stockType\":{\"value\":4674}}},\"departurePlace\":{\"value\":0}, \"paymentMode\": {\"value\": \"buyNow\",\"o2oPay\": {\"o2oPayTailReduce\": {\"value\": \"noDiscount\"}}}");

                }
                else
                {
                    litempp.Add("\"globalStock\":{\"value\":\"globalStock_0\"},\"paymentMode\": {\"value\": \"buyNow\",\"o2oPay\": {\"o2oPayTailReduce\": {\"value\": \"noDiscount\"}}}");

                }

                // strVideo is added unmodified and must be a full JSON member; an empty string
                // adds nothing.
                if (strVideo != "")
                {
                    litempp.Add(strVideo);
                }

                litempp.Add("\"imageVideoType\":{\"value\":0}");
                litempp.Add("\"sizeTemplate\":{\"isShow\":false}");
                litempp.Add("\"sizeTemplate\":{\"isShow\":false}");

                // lTemp holds the category property members joined inside catProp, so an empty
                // list yields an empty object.
                litempp.Add("\"catProp\":{" + Program.Join(lTemp, ",") + "}");

                if (bSJMB_SJ)
                    Helper.GetRandomString(4, false, true, true, false, "");

                // The description suffix is a white-coloured span holding a new GUID. Its quotes
                // are written as \" because the text ends up inside a JSON string value.
                string strGuid = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>";
                if (!bDesc_OnlyM)
                {
                    strGuid = "";
                }

                // bLink overrides bDesc_OnlyM: even when the span was cleared, a link to the item
                // page built from step.itemid wraps a fresh GUID span.
                if (csvIndex.bLink)
                {
                    strGuid = "<a target=\\\"_blank\\\" href=\\\"https://item.taobao.com/item.htm?id=" + step.itemid + "\\\"><span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span></a>";
                }


                List<string> dM = new List<string>();
                // Each non-empty CRLF-separated line of strHtml becomes one mobile text block.
                // Lines split only by a bare \n stay in one block, and that \n is removed below.
                List<string> s1 = strHtml.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string> sList = new List<string>();
                foreach (string s in s1)
                {
                    // Tags and &...; entities are stripped first, then quotes are escaped so the
                    // text can sit in a JSON string. For example, the line <p>Say "hi"</p> becomes
                    // {"type":"text","value":"Say \"hi\""}.
                    sList.Add("{\"type\":\"text\",\"value\":\"" + Helper2.ReplaceHtmlTag(s).Replace("\"", "\\\"").Replace("\n", "") + "\"}");
                }
                if (sList.Count > 0)
                {
                    dM.InsertRange(0, sList);
                }


                // The plain Replace calls remove the letters img and src wherever they occur, not
                // only in tags: <img src="a.jpg"> becomes < =&quot;a.jpg&quot;>. Quotes become
                // &quot; so they cannot end the JSON string.
                string strHTML_True = strHtml.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "");
                // iDesc 0 uses strDesc with the same line-break and quote handling; any other
                // value uses the processed strHtml. In both cases the ##desc## marker sits between
                // the text and the GUID suffix.
                if (iDesc == 0)
                {
                    litempp.Add("\"desc\":\"" + strDesc.Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "") + "##desc##" + strGuid + "\"");
                }
                else
                {
                    litempp.Add("\"desc\":\"" + strHTML_True + "##desc##" + strGuid + "\"");
                }
                // With a test file, the mobile description holds only the text blocks and the main
                // images point to testfile; otherwise the ##mobile## and ##images## markers are
                // written.
                if (testfile == "")
                    dM.Add("##mobile##");

                litempp.Add("\"wirelessDesc\":[" + Program.Join(dM, ",") + "]");
                if (testfile != "")
                {
                    litempp.Add("\"images\":[{\"url\":\"" + testfile + "\"}]");
                }
                else
                {
                    litempp.Add("\"images\":[##images##]");
                }
                // For example, the fragments "a":1 and "b":2 join to {"a":1,"b":2}.
                return "{" + Program.Join(litempp, ",") + "}";
            }
            catch (Exception ex)
            {
                // The full exception text, stack included, is returned behind the same "error:"
                // prefix getSku uses, so one prefix check covers both failure paths.
                return "error:" + ex.ToString();
            }
        }

        /// <summary>
        /// Builds one CSV import row as a list of cell strings whose positions are fixed by the
        /// order of the Add calls, so inserting or removing a cell shifts every later column.
        /// Images are copied into path under new GUID names with the .tbi extension, and the row
        /// refers to them by those names. Returns null when getSku leaves an "error:" message in
        /// tuMessage and an empty list when any exception is thrown; callers must treat both as
        /// failure. The caller's listCSVProp and listCustomID are extended in place, while
        /// listCustomName0 is copied first.
        /// </summary>
        public static List<string> getTotalCSV(BackgroundWorker bg, DraroRo.Json1.Rootobject obj0, bool bMin, List<string> ListdescForMobile, List<string> listDescForPC,
            List<string> itemimages, string strV, List<string> listCSVProp, List<string> listCustomID, List<string> listCustomName0, string path, List<string> listDeleteSku, bool bSkuPreSJM,
            Dictionary<string, List<string>> dicSimilar,
            bool bSkuAfterSJM, string title, string strHtml, int iDesc, string strDesc, bool bSJMB_SJ, bool bDesc_OnlyM, decimal iPriceJJ, bool bMinPriceRange, List<string> lTemp, string strVideo,
            string strArea, string shopcatid, DraroRo.jsonColor2.Rootobject jsonC, List<DraroRo.jsonSku.Rootobject> listSku, string userid, StepTranferEntity step, string outid, CsvIndex csvIndex, string strtempid, bool bDeleteSku,ref string tuMessage, string testfile="", int bInt = 0,decimal delMin=0,decimal delMax=100000,List<string> lFood=null, bool bWaitRemain = false)
        {
            try
            {
                // path is later concatenated directly with file names, so it must end with a
                // directory separator for the copies to land inside it.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }


                List<string> listPicList = new List<string>();
                //组建sku
                List<string> skuValues = new List<string>();
                int iStock = 0;
                decimal dePrice = 0;


                // Copying keeps the caller's list unchanged while this item's custom names are
                // appended to the local copy.
                List<string> listCustomName = new List<string>();
                foreach (string s in listCustomName0)
                {
                    listCustomName.Add(s);
                }

                // Maps each SKU image's fileName_md5 to its path. Only images whose file exists
                // are included, and the first path for a given key is kept. The map is used to
                // build the hidden wait block when bWaitRemain is set.
                Dictionary<string, string> md5s = new Dictionary<string, string>();

                //把sku的加进去
                foreach (List<SkuEntity> eachSkuGroup in step.skulist_all)
                {
                    foreach (SkuEntity se in eachSkuGroup)
                    {
                        if (!string.IsNullOrEmpty(se.imagepath) && File.Exists(se.imagepath))
                        {
                            if (!md5s.ContainsKey(se.fileName_md5))
                                md5s.Add(se.fileName_md5, se.imagepath);
                        }
                    }
                }

                List<string> skuListPicMD = new List<string>();
                List<string> skuPriceList = new List<string>();
                // On this path the SKU strings land in skuValues and listPicList and any error
                // message lands in tuMessage; the extra true and bWaitRemain arguments are passed
                // only here.
                getSku(bg,bMin, obj0, listDeleteSku, bDeleteSku, iPriceJJ, bMinPriceRange, step, jsonC, listSku, bSkuAfterSJM, bSkuPreSJM, dicSimilar, csvIndex,
                    ref skuValues, ref listPicList, ref skuListPicMD, ref iStock, ref dePrice, bInt, ref tuMessage, delMin, delMax,true,bWaitRemain);
                // Returning null at this point happens before any main or SKU image is copied, so
                // no .tbi files are left for this item.
                if (tuMessage.Contains("error:"))
                {
                    return null;
                }

                List<string> itemImages = new List<string>();
                List<string> hotAreaList = new List<string>();
                List<string> listINoneCustom = new List<string>();
                List<string> baobeigl = new List<string>();
                List<string> itemSkuProp = new List<string>();

                int i3 = 0;
                // At most five main images are copied. Empty paths and missing files are skipped
                // without counting, so later images can fill the five slots.
                foreach (string imgPath in itemimages)
                {
                    if (i3 >= 5)
                    {
                        break;
                    }

                    if (imgPath == "")
                        continue;
                    if (!new FileInfo(imgPath).Exists)
                        continue;

                    // "2;" is appended before the copy and kept even if the copy produced no file;
                    // the hot-area entry and the index below are added only when it did.
                    itemImages.Add("2;");
                    string imageGuid = Guid.NewGuid().ToString();
                    File.Copy(imgPath, path + imageGuid + ".tbi");
                    if (File.Exists(path + imageGuid + ".tbi"))
                    {
                        // The index counts only copied images. For the inputs "", a.jpg and b.jpg,
                        // with both files present, the entries are guid:1:0:|; and guid:1:1:|;.
                        hotAreaList.Add(imageGuid + ":1:" + i3 + ":|;");
                        i3++;
                    }
                }


                #region  CSV

                string strEx = "";
                bool bGoon = true;
                // With bWaitRemain, the SKU section is skipped only when jsonC.props exists and is
                // not required; a null jsonC or null props keeps it.
                if (bWaitRemain)
                {
                    if (jsonC != null && jsonC.props != null && !jsonC.props.required)
                    {
                        bGoon = false;
                    }
                    else
                    {
                        bGoon = true;
                    }
                }

                if (bGoon)
                {
                    // Every SKU attribute is added once to the caller's listCSVProp, which later
                    // fills the property cell joined by semicolons.
                    if (step.skulist_all != null)
                    {
                        foreach (List<SkuEntity> eachSkuGroup in step.skulist_all)
                        {

                            foreach (SkuEntity se in eachSkuGroup)
                            {
                                if (!listCSVProp.Contains(se.attribute))
                                {
                                    listCSVProp.Add(se.attribute);
                                }
                            }
                        }
                    }

                    foreach (SkuPrice sp in step.skupriceList)
                    {
                        // A parseable fixPrice wins over price. Parse and ToString use the current
                        // culture, so "012.5" becomes 12.5, and text that fails to parse falls
                        // back to price.
                        if (!string.IsNullOrEmpty(sp.fixPrice))
                        {
                            try
                            {
                                // Each price entry reads price:num::attr;attr;. For example, price
                                // 9.9, num 5 and the attributes p1:v1 and p2:v2 give
                                // 9.9:5::p1:v1;p2:v2;.
                                skuPriceList.Add(decimal.Parse(sp.fixPrice).ToString() + ":" + sp.num + "::" + Program.Join(sp.listSkuAttr, ";") + ";");
                            }
                            catch
                            {
                                skuPriceList.Add(sp.price + ":" + sp.num + "::" + Program.Join(sp.listSkuAttr, ";") + ";");
                            }
                        }
                        else
                        {
                            skuPriceList.Add(sp.price + ":" + sp.num + "::" + Program.Join(sp.listSkuAttr, ";") + ";");
                        }
                    }


                    if (step.skulist_all != null)
                    {
                        // Each group is handled on its own. strSProp ends up as the property id of
                        // the group's last parsed SKU, and strSProp1 is set only when this group
                        // first adds a property id to listCustomID.
                        foreach (List<SkuEntity> eachSkuGroup in step.skulist_all)
                        {
                            List<String> vids = new List<string>();
                            string strSProp = "";
                            List<string> skuPicVids = new List<string>();
                            string strSProp1 = "";

                            //先遍历一次
                            foreach (SkuEntity se in eachSkuGroup)
                            {
                                if (!vids.Contains(se.attribute))
                                {
                                    vids.Add(se.attribute);
                                }

                                if (!string.IsNullOrEmpty(se.imagepath))
                                {
                                    string strImageP = "";
                                    FileInfo fi = new FileInfo(se.imagepath);
                                    if (fi.Exists)
                                    {
                                        strImageP = se.imagepath;
                                    }
                                    // attribute is read as id:value; entries with fewer than two
                                    // parts are skipped entirely, including their remarks.
                                    string[] sa = se.attribute.Split(new char[] { ':' });
                                    if (sa.Length < 2)
                                        continue;
                                    string strSKUC1 = sa[0];
                                    strSProp = strSKUC1;

                                    string strSkuName = se.skuName;
                                    string strVal = sa[1];
                                    // A skuName containing alias goes to the alias cell as
                                    // id:value:name and is not treated as a custom value.
                                    if (se.skuName.Contains("alias"))
                                    {
                                        baobeigl.Add(strSProp + ":" + sa[1] + ":" + strSkuName);
                                    }
                                    else
                                    {
                                        // A value containing -1 marks a custom SKU value: its name
                                        // is collected for the custom-name cell, and id:value:name
                                        // goes to the SKU property cell.
                                        if (strVal.Contains("-1"))
                                        {
                                            // The property id is listed once across all groups and
                                            // all calls sharing listCustomID; the ;name; separator
                                            // is set only that first time.
                                            if (!listCustomID.Contains(strSProp))
                                            {
                                                listCustomID.Add(strSProp);
                                                strSProp1 = ";" + se.name + ";";
                                            }

                                            skuPicVids.Add(strSkuName);

                                            itemSkuProp.Add(strSProp + ":" + sa[1] + ":" + strSkuName);
                                        }
                                    }


                                    // Only an image whose file existed is copied. When bWaitRemain
                                    // is set, no SKU image is copied here; the images appear in
                                    // the hidden wait block instead.
                                    if (!string.IsNullOrEmpty(strImageP))
                                    {

                                        if (!bWaitRemain)
                                        {
                                            itemImages.Add("2;");
                                            string tbiName = Guid.NewGuid().ToString();

                                            //在这随机生成1张图片的jpg出来
                                            if (csvIndex.bImg_settbi)
                                            {
                                                // With bImg_settbi, ResignImg writes a JPEG copy
                                                // into step.pTbiPath using a random offset. That
                                                // copy replaces the source only when ResignImg
                                                // reports success and the file exists.
                                                if (!System.IO.Directory.Exists(step.pTbiPath))
                                                {
                                                    System.IO.Directory.CreateDirectory(step.pTbiPath);
                                                }

                                                string strSourceImg = strImageP;
                                                string strTargetImg = step.pTbiPath + "\\" + System.DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";
                                                System.Random rd = new System.Random();
                                                int t1 = rd.Next(1, 100);
                                                // Random.Next excludes its upper bound, so a
                                                // delImg_settbi of 10 gives offsets 1 to 9 and a
                                                // value of 1 always gives 1. A value below 1 makes
                                                // Next throw, and the outer catch then returns an
                                                // empty list.
                                                int t2 = rd.Next(1, (int)csvIndex.delImg_settbi);

                                                bool bR = false;
                                                // An even t1 negates the offset, so the sign is
                                                // chosen at random with roughly even odds.
                                                if (t1 % 2 == 0)
                                                {
                                                    bR = ResignImg(new Bitmap(strSourceImg), strTargetImg, t2 * -1, System.Drawing.Imaging.ImageFormat.Jpeg);
                                                }
                                                else
                                                {
                                                    bR = ResignImg(new Bitmap(strSourceImg), strTargetImg, t2, System.Drawing.Imaging.ImageFormat.Jpeg);
                                                }
                                                if (bR && File.Exists(strTargetImg))
                                                {
                                                    strImageP = strTargetImg;
                                                }
                                            }

                                            File.Copy(strImageP, path + tbiName + ".tbi");

                                            // The hot-area entry ties the copied file to the SKU
                                            // value as guid:2:0:id:value|;, using 2 and 0 where
                                            // main images use 1 and a running index.
                                            hotAreaList.Add(tbiName + ":2:0:" + strSProp + ":" + sa[1] + "|;");
                                        }
                                    }
                                }
                                else
                                {
                                    // SKUs without an image path get the same alias and
                                    // custom-value handling, with no file copy.
                                    string[] sa123 = se.attribute.Split(new char[] { ':' });
                                    if (sa123.Length < 2)
                                        continue;
                                    string strSKUC123 = sa123[0];
                                    strSProp = strSKUC123;

                                    string strSkuName = se.skuName;
                                    string strV123 = sa123[1];
                                    if (se.skuName.Contains("alias"))
                                    {
                                        baobeigl.Add(strSProp + ":" + sa123[1] + ":" + strSkuName);
                                    }
                                    else
                                    {
                                        if (strV123.Contains("-1"))
                                        {
                                            if (!listCustomID.Contains(strSProp))
                                            {
                                                listCustomID.Add(strSProp);
                                                strSProp1 = ";" + se.name + ";";
                                            }


                                            skuPicVids.Add(strSkuName);

                                            itemSkuProp.Add(strSProp + ":" + sa123[1] + ":" + strSkuName);
                                        }
                                    }
                                }

                                // Remarks are collected as attribute:remarks for a later cell,
                                // whether or not the SKU was an alias or a custom value.
                                if (!string.IsNullOrEmpty(se.remarks))
                                {
                                    listINoneCustom.Add(se.attribute + ":" + se.remarks);
                                }
                            }

                            // Custom names are joined with the ;name; separator, so red and blue
                            // under Color give red;Color;blue. If the property id was already in
                            // listCustomID, the separator stays empty and the names run together.
                            if (skuPicVids.Count > 0)
                            {
                                listCustomName.Add(Program.Join(skuPicVids, strSProp1));
                            }
                        }
                    }
                }
                else
                {
                    strEx = "";
                }

                #endregion



                // Leading cells hold title, category, shop category, location, price and stock,
                // followed by constants written as-is.
                List<string> s1 = new List<string>();
                s1.Add("\"" + title + "\"");
                s1.Add(step.catid);
                s1.Add("\"" + shopcatid + "\"");
                s1.Add("1");
                s1.Add("\"" + step.localState + "\"");
                s1.Add("\"" + step.localCity + "\"");
                s1.Add("1");
                s1.Add(dePrice.ToString());
                s1.Add("\"0\"");
                s1.Add(iStock.ToString());
                s1.Add("7");
                s1.Add("2");
                s1.Add("1.67946e+34");
                s1.Add("7.28806e-36");
                s1.Add("0");
                s1.Add("0");
                s1.Add("0");


                // Start type "3" is written as type 2 with an empty time. Any other type is
                // written with csvIndex.strStartTime, which is formatted by DateTime.ToString in
                // the current culture and not advanced here.
                if (csvIndex.strStartType == "3")
                {
                    s1.Add("2");
                }
                else
                {
                    s1.Add(csvIndex.strStartType);
                }

                s1.Add("0");
                if (csvIndex.strStartType == "3")
                {
                    s1.Add("\"\"");
                }
                else
                {
                    s1.Add("\"" + csvIndex.strStartTime + "\"");
                }
                // Only the letters img and src and CRLF line breaks are changed here; the PC image
                // tags appended below keep their own markup.
                string s9 = strHtml.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>");

                if (bSJMB_SJ)
                    Helper.GetRandomString(4, false, true, true, false, "");

                string strGuid = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>";
                if (!bDesc_OnlyM)
                {
                    strGuid = "";
                }

                if (csvIndex.bLink)
                {
                    strGuid = "<a target=\"_blank\" href=\"https://item.taobao.com/item.htm?id=" + step.itemid + "\"><span style=\"color:#ffffff;\">" + Guid.NewGuid() + "</span></a>";
                }



                //所有图片加进去
                foreach (string se in listDescForPC)
                {
                    // Each PC image is appended after the text as an img tag capped at 750 px
                    // wide.
                    s9 += "<img style=\"max-width: 750.0px;\" src=\"" + se + "\" align=\"absmiddle\">";
                }


                string strWait = "";
                // The wait block is built only when bWaitRemain is set and at least one SKU image
                // file exists. Its start and end markers bracket the block, and each image carries
                // its md5 key in its id and name as Start{key}End.
                if (bWaitRemain && md5s.Count > 0)
                {
                    strWait += "<div style='display:none;' >startwaitforremain";
                    foreach (KeyValuePair<string, string> kv in md5s)
                    {
                        if (csvIndex.bImg_settbi)
                        {
                            if (!System.IO.Directory.Exists(step.pTbiPath))
                            {
                                System.IO.Directory.CreateDirectory(step.pTbiPath);
                            }

                            string strSourceImg = kv.Value;
                            string strTargetImg = step.pTbiPath + "\\" + System.DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";
                            System.Random rd = new System.Random();
                            int t1 = rd.Next(1, 100);
                            int t2 = rd.Next(1, (int)csvIndex.delImg_settbi);

                            bool bR = false;
                            if (t1 % 2 == 0)
                            {
                                bR = ResignImg(new Bitmap(strSourceImg), strTargetImg, t2 * -1, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            else
                            {
                                bR = ResignImg(new Bitmap(strSourceImg), strTargetImg, t2, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            if (bR && File.Exists(strTargetImg))
                            {
                                // The images are zero width and point at a local file path: the
                                // resigned copy when one was made, otherwise the original.
                                strWait += "<img id=\"Start" + kv.Key + "End\" name=\"Start" + kv.Key + "End\" style=\"width:0px;\" src=\"" + strTargetImg + "\" align=\"absmiddle\">";
                            }
                            else
                            {
                                strWait += "<img id=\"Start" + kv.Key + "End\" name=\"Start" + kv.Key + "End\" style=\"width:0px;\" src=\"" + kv.Value + "\" align=\"absmiddle\">";
                            }
                        }
                        else
                        {
                            strWait += "<img id=\"Start" + kv.Key + "End\" name=\"Start" + kv.Key + "End\" style=\"width:0px;\" src=\"" + kv.Value + "\" align=\"absmiddle\">";
                        }

                    }
                    strWait += "endwaitforremain</div>";
                }

                strWait += strEx;
                // The long description is either strDesc or s9, followed by the GUID suffix and
                // the wait block, all in one quoted cell.
                if (iDesc == 0)
                {
                    s1.Add("\"" + strDesc.Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "") +
                        strGuid + strWait + "\"");
                }
                else
                {
                    s1.Add("\"" + s9 + strGuid + strWait + "\"");
                }


                // listCSVProp holds the caller's entries plus every SKU attribute added above.
                s1.Add("\"" + Program.Join(listCSVProp, ";") + "\"");
                s1.Add(strtempid);
                s1.Add("0");
                s1.Add("\"" + System.DateTime.Now.ToString() + "\"");
                s1.Add("\"200\"");
                s1.Add("\"" + Program.Join(itemImages, "") + "\"");
                s1.Add("0");

                s1.Add("\"" + Program.Join(hotAreaList, "") + "\"");
                s1.Add("\"" + strV + "\"");
                s1.Add("\"" + Program.Join(skuPriceList, "") + "\"");

                s1.Add("\"" + Program.Join(listCustomID, ",") + "\"");
                // Custom names include the caller's listCustomName0 entries first, then the names
                // gathered per SKU group.
                s1.Add("\"" + Program.Join(listCustomName, ",") + "\"");
                // The outer id cell holds the ##outid## marker rather than a value.
                s1.Add("\"##outid##\"");
                s1.Add("\"" + Program.Join(baobeigl, ";") + "\"");
                s1.Add("0");
                s1.Add("0");
                s1.Add("0");
                s1.Add("2");
                // HelperGlobal.golbal_raw_nickname is written unquoted.
                s1.Add(HelperGlobal.golbal_raw_nickname);
                s1.Add("1");
                s1.Add("195");
                s1.Add("224");


                List<string> lFoodValue = new List<string>();
                // lFood may be null here; both null and empty give an empty food cell.
                if( lFood!=null && lFood.Count>0)
                {
                    foreach (string fd in lFood)
                    {
                        // Entries mentioning qualification are dropped; all others, including the
                        // date entries handled below, are kept as they are.
                        if (!fd.Contains("qualification"))
                        {
                            lFoodValue.Add(fd);
                        }

                        // A date range key:start,end also yields separate start and end entries.
                        // For "foodProduceDate":"A,B" the parts are "foodProduceDate" and "A,B",
                        // the quotes stay attached until the join below removes them, and
                        // product_date_end:B and product_date_start:A are added.
                        if (fd.Contains("foodProduceDate"))
                        {
                            // A value containing another colon splits into more than two parts and
                            // produces no extra entries.
                            List<string> fdValues = fd.Split(new char[] {':' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if(fdValues.Count==2)
                            {
                                List<string> lName = fdValues[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                if(lName.Count==2)
                                {
                                    lFoodValue.Add("product_date_end:" + lName[1]);
                                    lFoodValue.Add("product_date_start:" + lName[0]);
                                }
                            }
                        }


                        if (fd.Contains("foodStockDate"))
                        {
                            List<string> fdValues = fd.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (fdValues.Count == 2)
                            {
                                List<string> lName = fdValues[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                if (lName.Count == 2)
                                {
                                    lFoodValue.Add("stock_date_end:" + lName[1]);
                                    lFoodValue.Add("stock_date_start:" + lName[0]);
                                }
                            }
                        }
                    }
                }

                // All quotes are removed after the semicolon join. The Replace calls then rename
                // keys by substring, so foodPeriod:180 becomes period:180.
                string strood0 = Program.Join(lFoodValue, ";").Replace("\"", "");

                strood0 = strood0.Replace("foodAdditive", "food_additive");
                strood0 = strood0.Replace("foodFactoryContact", "contact");
                strood0 = strood0.Replace("foodFactoryName", "factory");
                strood0 = strood0.Replace("foodFactorySite", "factory_site");
                strood0 = strood0.Replace("foodMix", "mix");
                strood0 = strood0.Replace("foodPeriod", "period");
                strood0 = strood0.Replace("foodPlanStorage", "plan_storage");
                strood0 = strood0.Replace("foodPrdLicense", "prd_license_no");
                strood0 = strood0.Replace("foodSupplier", "supplier");

                s1.Add("\"" + strood0.Replace("\"","") + "\"");
                s1.Add("");
                // 中国 writes 0, -1 and an empty cell; any other area writes 1, 2 and the area text.
                if (strArea == "中国")
                {
                    s1.Add("0");
                    s1.Add("-1");
                    s1.Add("");
                }
                else
                {
                    s1.Add("1");
                    s1.Add("2");
                    s1.Add(strArea);
                }

                s1.Add("1");
                s1.Add("");
                s1.Add("");
                s1.Add("0");
                s1.Add("");
                

                // Mobile text is tag-stripped strHtml split into CRLF lines, each wrapped in
                // <txt>. Each mobile image follows, wrapped in <img>, and all of it goes inside
                // one <wapDesc> cell.
                List<string> listMobile = Helper2.ReplaceHtmlTag(strHtml, 0).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
               
                List<string> desclist = new List<string>();
                foreach (string d in listMobile)
                {
                    desclist.Add("<txt>" + d + "</txt>");
                }

                List<string> desclist1 = new List<string>();
                foreach (string s in ListdescForMobile)
                {
                    desclist1.Add("<img>" + s + "</img>");
                }

                //描述就这报
                s1.Add("\"<wapDesc>" + Program.Join(desclist, "") + Program.Join(desclist1, "") + "</wapDesc>\"");
                s1.Add("");
                s1.Add("");
                s1.Add("1");
                s1.Add("\"\"");
                // Remarks and custom SKU property triples each fill one cell, joined by
                // semicolons.
                s1.Add("\"" + Program.Join(listINoneCustom, ";") + "\"");
                s1.Add("\"" + Program.Join(itemSkuProp, ";") + "\""); //增加sku属性对应的值


                //新版淘宝的csv加入这几个参数，不然点击发布的时候提示必填项没填（国标码 createCategory category-param=）
                List<string> custPics = new List<string>();
                // A code of "-" counts as absent, as do null and empty.
                if( !string.IsNullOrEmpty(step.strCCCCode) && step.strCCCCode !="-")
                {
                    custPics.Add("\"var_org_auth_tri_c_code\":\"" + step.strCCCCode + "\"");
                }
                if (!string.IsNullOrEmpty(step.gy) && step.gy != "-")
                {
                    custPics.Add("\"var_auth_indu_cer_code\":\"" + step.gy + "\"");
                }
                // step.eng is a local file that gets uploaded. Only a non-empty returned URL is
                // added, and the upload's message goes into the caller's tuMessage.
                if( !string.IsNullOrEmpty(step.eng) && File.Exists(step.eng))
                {
                  
                    string outnull = "";
                    string pURI = Helper3.HttpUploadFile_JB(bg, step.eng, ref tuMessage, ref outnull, 500, false, "", false);

                    if (!string.IsNullOrEmpty(pURI))
                    {
                        custPics.Add("\"var_eng_ef_mark_image_1\":\"" + pURI + "\"");

                    }
                }

                // The certification members are wrapped in braces and URL-encoded into a single
                // cell; when there are none, the cell is an empty quoted string.
                if(custPics.Count >0)
                {
                    s1.Add("\"" + Helper.MyUrlEnCode("{" + Program.Join(custPics, ",") + "}", null) + "\"");
                }
                else
                {
                    s1.Add("\"" + "" + "\"");
                }

                s1.Add("1");
                s1.Add("");
                s1.Add("");
                s1.Add("");
                s1.Add("");
                s1.Add("");

                return s1;

            }
            catch (Exception ex)
            {
                // The exception is discarded; the empty list separates this case from the null
                // returned for a getSku error.
                return new List<string>();
            }
        }

        /// <summary>
        /// Removes every &lt;...&gt; tag, then every &amp;...; entity, which is dropped rather than
        /// decoded, and truncates to length characters when length is positive.
        /// "&lt;b&gt;A&amp;amp;B&lt;/b&gt;" gives "AB", and with length 1 gives "A".
        /// </summary>
        public static string ReplaceHtmlTag(string html, int length = 0)
        {
            string strText = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]+>", "");
            strText = System.Text.RegularExpressions.Regex.Replace(strText, "&[^;]+;", "");

            if (length > 0 && strText.Length > length)
                return strText.Substring(0, length);

            return strText;
        }


        public static List<string> splitImage(string strTotal, string itemid)
        {
            List<string> images = new List<string>();

            // Matches a double quote, then up to 1001 characters of which all but the first are
            // not quotes, then any one character followed by jpg. Group 1 is the text between the
            // quote and that last character.
            Regex regex2 = new Regex("\"(.((?!\").){0,1000}).jpg");
            foreach (Match match in regex2.Matches(strTotal))
            {
                // Relative references are always kept; ones starting with http are kept only when
                // they contain itemid. For "//x/a.jpg" the result is //x/a.jpg.
                if (!match.Groups[1].Value.StartsWith("http") || match.Groups[1].Value.Contains(itemid))
                {
                    images.Add(match.Groups[1] + ".jpg");
                }
            }
            // GIF matches follow the same rule and are appended after all JPG results; duplicates
            // are kept.
            Regex regex3 = new Regex("\"(.((?!\").){0,1000}).gif");
            foreach (Match match in regex3.Matches(strTotal))
            {
                if (!match.Groups[1].Value.StartsWith("http") || match.Groups[1].Value.Contains(itemid))
                {
                    images.Add(match.Groups[1] + ".gif");
                }
            }

            return images;
        }

        /// <summary>
        /// Adds an allow rule granting userName full control and writes it back; any failure, such
        /// as a missing folder, is swallowed.
        /// </summary>
        private static void SetFolderPermission(string folderPath, string userName)
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(folderPath);
                System.Security.AccessControl.DirectorySecurity accessControl = info.GetAccessControl();
                accessControl.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(userName,
                    System.Security.AccessControl.FileSystemRights.FullControl,
                    System.Security.AccessControl.AccessControlType.Allow));
                info.SetAccessControl(accessControl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Grants Everyone full control of the step's PC and mobile description folders; failures
        /// are silent.
        /// </summary>
        public static void setPermission(StepTranferEntity step, CsvIndex csvndex)
        {
            SetFolderPermission(step.tDescPath, "Everyone");
            SetFolderPermission(step.tWDescPath, "Everyone");
        }
    }
}
