/*
 * Builds the JSON body of one marketplace listing from a collected item (StepTranfer) and returns
 * it as a string, or "" when work is cancelled or the upload service reports rate limiting or
 * expiry. Control runs in a fixed order: pick and order the main images, adjust the price
 * additive, upload the main images, upload SKU images while building the sale-property JSON,
 * expand the property values into SKU combinations with prices and stock, upload description
 * images, build the PC and mobile descriptions, then assemble the fields. Uploaded URLs are reused
 * through dicLocal_Remote, keyed by "outid:filename". tuMessage collects upload-service messages,
 * and the code checks it again after each upload stage. It also resets the shared strCCGroupName
 * and listCC and polls bgWW_Pic.CancellationPending throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Management;
using DraroRo;
using System.Web.Services.Description;
using System.Web.Configuration;
using LinqToDB;
using LinqToDB.SqlQuery;
using System.Windows.Forms;
using System.Data.OleDb;
public static partial class Helper
{
    /// <summary>
    /// Returns the listing as a comma-joined set of JSON fields wrapped in braces. Short
    /// "error:..." notes are appended when the price is zero, the main-image list is empty or the
    /// description is empty. It returns "" on cancellation, on a title-less item, or on an
    /// exception inside the inner block; an exception outside it yields "error:" plus the stack
    /// trace. listFirst_Used and listFive_Used are changed in place, so repeated calls rotate
    /// through the pstrFirstImg and pstrFiveImg candidates. tuMessage is both read and appended to
    /// by the upload helpers.
    /// </summary>
    public static string LB_1688_Step2_end_upload_Json_FromUrl_JX4(bool bDelivery, List<String> priceListSku, List<String> lSubImg, bool bMain_SkuImg, bool bSaveInt, string strArea, int iUTimeSpan, string strVideo, string fl, int iHH, string strHH, string strHtml, List<String> listFirst_Used, List<String> listFive_Used, List<Sku_Name_Similar> listSku_Similar, bool bOtherBrand, List<SubProp_Item> listSubItem, DraroRo.tb.Rootobject tobj, StepTranferEntity StepTranfer, List<String> listAttr, CsvIndex csvIndex, int bPP, bool bHH, string strGroupName, bool bFourImg, ref string tuMessage, List<string> listItemImages, bool bMDesc, Dictionary<string, string> dicLocal_Remote, string filePath, int bNoDesc = 1, string strDesc = "", bool bLXFiveImage = false, bool bDesc_Delete_SJ = false, bool bSJMB_SJ = false, bool bDesc_OnlyM = false, bool bSKU_Delete_SJ = false, decimal iPriceJJ = 0, List<string> pstrFirstImg = null, List<string> pstrFiveImg = null, bool bPriceCek = false)
    {
        // The outer try only guards the setup steps before the inner try; its catch returns an
        // "error:"-prefixed stack trace, unlike the inner catch, which returns "".
        try
        {
            // The letters A to V are shuffled by ordering on fresh GUIDs, and the first one
            // becomes the prefix of a random code.
            Random random = new Random();
            List<string> words = new List<string>();
            words.Add("A");
            words.Add("B");
            words.Add("C");
            words.Add("D");
            words.Add("E");
            words.Add("F");
            words.Add("G");
            words.Add("H");
            words.Add("I");
            words.Add("J");
            words.Add("K");
            words.Add("L");
            words.Add("M");
            words.Add("N");
            words.Add("O");
            words.Add("P");
            words.Add("Q");
            words.Add("R");
            words.Add("S");
            words.Add("T");
            words.Add("U");
            words.Add("V");
            List<string> randomList = words.OrderBy(x => Guid.NewGuid()).ToList();
            var randomWord = randomList[0];
            // Random.Next has an exclusive upper bound, so iRandom falls in 10..89. iRandomWord
            // looks like "K47", and it also serves as a suffix for de-duplicating SKU aliases.
            int iRandom = random.Next(10, 90);
            var iRandomWord = randomWord + iRandom.ToString();
            // outerID adds a number from 1..909, giving for example "K47-305". It is used only to
            // replace a "##HH##" marker in the final string.
            var outerID = iRandomWord + "-" + random.Next(1, 910);

            // g holds the result string; it stays "" unless the title is non-empty and the
            // assembly or error branches write to it.
            var g = "";
            // Shared static state from the partial class is reset at the start of every call, so a
            // result never carries values over from the previous item.
            strCCGroupName = "";
            listCC.Clear();

            var sFirst = "";
            // The candidates are copied so that the filtering and shuffling below never reorder
            // the caller's pstrFirstImg list.
            List<string> bFirstPic = pstrFirstImg != null ? pstrFirstImg.ToArray().ToList<string>() : null;
            //尝试读取第一张图片
            if (bFirstPic != null && StepTranfer.itemimages.Count > 0 && bFirstPic.Count != 0)
            {
                // Candidates already in listFirst_Used are dropped and the rest are shuffled. With
                // three candidates and two used, only the third stays eligible.
                bFirstPic = bFirstPic.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                // Once every candidate has been used, the used list is cleared and the full
                // candidate list is shuffled again, which starts a new rotation.
                if (bFirstPic == null || bFirstPic.Count == 0)
                {
                    listFirst_Used.Clear();
                    bFirstPic = pstrFirstImg.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                }

                // An empty-string candidate is skipped, so sFirst stays "" and no image is forced
                // into the first slot.
                if (bFirstPic[0] != "")
                {
                    sFirst = bFirstPic[0];
                    // The chosen first image is recorded so that a later call picks a different
                    // one until the rotation resets.
                    listFirst_Used.Add(sFirst);
                }
            }
            var sFif = "";
            List<string> bFifPic = pstrFiveImg != null ? pstrFiveImg.ToArray().ToList<string>() : null;
            //尝试读取第五张图片
            if (bFifPic != null && StepTranfer.itemimages.Count > 2 && bFifPic.Count != 0)
            {
                bFifPic = bFifPic.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                if (bFifPic == null || bFifPic.Count == 0)
                {
                    listFive_Used.Clear();
                    bFifPic = pstrFiveImg.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                }

                if (bFifPic[0] != "")
                {
                    sFif = bFifPic[0];
                    listFive_Used.Add(sFif);
                    
                }
            }

            // The item's own images, minus the two chosen ones, are shuffled and capped at 8. With
            // 12 item images this gives 8, and after the inserts below at most 9.
            List<String> picList = StepTranfer.itemimages.Where(x => x != sFirst && x != sFif).OrderBy(x => Guid.NewGuid()).Take(8).ToList();

            // The chosen first image always goes to index 0, ahead of the shuffled item images.
            if (sFirst != "")
            {
                if (picList.Count == 0)
                {
                    picList.Add(sFirst);
                }
                else
                {
                    picList.Insert(0, sFirst);
                }
            }

            // With fewer than five entries the fifth-slot image is simply appended. With three
            // entries it lands at index 3, so it ends up fourth.
            if (sFif != "")
            {
                if (picList.Count < 2)
                {
                    picList.Add(sFif);
                }
                else if (picList.Count < 5)
                {
                    picList.Add(sFif);
                }
                else
                {
                    // With five or more entries, index 4 is overwritten. The shuffled image that
                    // was there is dropped, and the fifth-slot image becomes the fifth main image.
                    picList[4] = sFif;
                }
            }

            // A non-zero iPriceJJ shifts the price additive by a random amount of up to ±iPriceJJ,
            // computed in hundredths.
            if (iPriceJJ != 0)
            {
                // Scaling by 100 lets the integer Random.Next work in hundredths. For example,
                // iPriceJJ = 0.5 becomes 50.
                iPriceJJ = iPriceJJ * 100;
                Random randomPriceJJ = new Random();

                decimal iRandomPrice = (decimal)randomPriceJJ.Next(100);
                // An even roll from 0..99 gives a negative shift, an odd roll a positive one. With
                // 50, an even roll and Next(50) = 23, the shift is -23, that is -0.23.
                if (iRandomPrice % 2 == 0)
                {
                    iRandomPrice = -1 * randomPriceJJ.Next((int)iPriceJJ);
                }
                else
                {
                    iRandomPrice = randomPriceJJ.Next((int)iPriceJJ);
                }
                // Both the normal and the minimum-price additives move by the same amount. Every
                // later price formula reads these csvIndex fields.
                csvIndex.ipriceJS = csvIndex.ipriceJS + iRandomPrice / 100;
                csvIndex.ipriceJS_Min = csvIndex.ipriceJS_Min + iRandomPrice / 100;
            }

            #region 记录删除的图片

            List<string> listSJ = new List<string>();

            if (bDesc_Delete_SJ)
            {
                // With bDesc_Delete_SJ, GetRandomList(2, listItemImages) selects description
                // images that the description-building loops later skip.
                listSJ = GetRandomList(2, listItemImages);
            }

            #endregion

            #region 记录删除的sku

            List<string> listSJSku = new List<string>();
            if (bSKU_Delete_SJ)
            {
                // Every distinct attribute string across all SKU groups is collected.
                // GetRandomList(1, ...) then selects the ones to leave out of the sale-property
                // and SKU building.
                List<string> listAttrAll = new List<string>();
                if (StepTranfer.skulist_all != null)
                {
                    foreach (var chiSKu in StepTranfer.skulist_all)
                    {
                        foreach (var sub in chiSKu)
                        {
                            if (!listAttrAll.Any(x => x == sub.attribute))
                            {
                                listAttrAll.Add(sub.attribute);
                            }
                        }
                    }
                }

                listSJSku = GetRandomList(1, listAttrAll);
            }

            #endregion

            #region 描述随机密码

            var sjmm = "";
            if (bSJMB_SJ)
            {
                // sjmm is a 4-character string from GetRandomString, appended to the outer id. It
                // stays "" unless bSJMB_SJ is set.
                sjmm = GetRandomString(4, false, true, true, false, "");
            }

            #endregion 

            // The backslash-escaped quotes are needed because this HTML is later embedded inside a
            // JSON string value. The white-coloured span holds a GUID that is new on every call.
            var strWZA = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>";
            // The span is kept only when bDesc_OnlyM is set; otherwise strWZA starts empty.
            if (!bDesc_OnlyM) { strWZA = ""; }
            // With csvIndex.bLink, strWZA is replaced regardless of bDesc_OnlyM. It becomes the
            // same white GUID span wrapped in a new-tab link to the item page for
            // StepTranfer.itemid.
            if (csvIndex.bLink)
            {
                try
                {
                    strWZA = "<a target=\\\"_blank\\\" href=\\\"https://item.taobao.com/item.htm?id=" + StepTranfer.itemid + "\\\"><span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span></a>";
                }
                catch (Exception)
                {

                }
            }

            // dicSku maps each original attribute ("pid:vid") to the matched "pid:value". Only the
            // first match per attribute is kept.
            Dictionary<string, string> dicSku = new Dictionary<string, string>();
            // dtStart is advanced by iTimeSpan seconds only when a scheduled start time is written
            // into the listing.
            var dtStart = csvIndex.strStartTime;
            var iTimeSpan = csvIndex.strTimeSpan;
            List<int> iListTime = new List<int>();
            for (int i = 10; i < 999; i++)
            {
                iListTime.Add(i);
            }
            // The inner try covers all uploads and assembly. Any exception there stores the stack
            // trace in tuMessage and returns "", discarding partial results.
            try
            {
                var flower = new Dictionary<string, List<KeyValuePair<string, string>>>();
                var attrs = StepTranfer.attributteList;
                var title = StepTranfer.title;
                var desc = StepTranfer.desc;
                var picurls = picList;
                var colors = StepTranfer.colorlist;
                // key is the item's outid; it becomes the "tb-" outer id when iHH is 0.
                var key = StepTranfer.outid;
                List<String> lIds = new List<string>();

                // resultIDPic is passed by ref into every upload call. It is reset to "" after
                // each use so that an id is never carried over to the next image.
                string resultIDPic = "";

                // An empty title skips all uploading and assembly, and the method returns an empty
                // g.
                if (title != "")
                {
                    // The regex pulls the "TB....jpg" file part out of an uploaded URL.
                    // HttpUploadFile_TDYZ_NotTD checks that part, and a failed check blanks the
                    // URL.
                    var regex1 = new Regex(@"TB(.[^/]{1,50}).jpg");

                    List<string> listFiles = new List<string>();
                    List<string> listDuplicate = new List<string>();

                    // At most 5 main images are kept, or 4 with bFourImg. iPicNum counts only
                    // successful uploads, so failed ones do not use up a slot.
                    var iMaxPic = 5;
                    if (bFourImg)
                    {
                        iMaxPic = 4;
                    }
                    if (bgWW_Pic.CancellationPending)
                    { return ""; }

                    #region 上传主图

                    var iPicNum = 0;
                    for (var iPic = 0; iPic < picurls.Count; iPic++)
                    {
                        if (iPicNum == iMaxPic)
                        {
                            break;
                        }
                        var bb = "";
                        // Empty entries can come from the first-image and fifth-image slots; they
                        // are skipped without counting.
                        if (picurls[iPic] == "")
                        {
                            continue;
                        }
                        var strPicPath = picurls[iPic];
                        // With bMain_SkuImg, the first main image is composited with lSubImg[0]
                        // through ImageHelper.SavePropImg. This happens only when at least one SKU
                        // has an image path and lSubImg is non-empty.
                        if (iPicNum == 0 & bMain_SkuImg && StepTranfer.skulist_all != null)
                        {
                            var listSkuImg = new List<string>();
                            foreach (var chiSkuImg in StepTranfer.skulist_all)
                            {
                                foreach (var subImg in chiSkuImg)
                                {
                                    if (!string.IsNullOrEmpty(subImg.imagepath))
                                    {
                                        listSkuImg.Add(subImg.imagepath);
                                    }
                                }
                            }
                            if (listSkuImg.Count > 0 && lSubImg.Count > 0)
                            {
                                listSkuImg = listSkuImg.OrderBy(x => Guid.NewGuid()).ToList();
                                using (Bitmap bmpSrc = new Bitmap(strPicPath))
                                using (Bitmap bmpSub = new Bitmap(lSubImg[0]))
                                using (Bitmap bmpMain = ImageHelper.SavePropImg(bmpSrc, bmpSub, 0, 0, "赠", "", "1"))
                                {
                                    // The composite is saved next to the source with a timestamp and a
                                    // "tempi" suffix. Its file name therefore differs from the
                                    // original, so it never matches a dicLocal_Remote entry and is
                                    // always uploaded.
                                    var strTempPath = strPicPath + GetTimeStamp(DateTime.Now) + "tempi";
                                    bmpMain.Save(strTempPath);
                                    strPicPath = strTempPath;
                                }
                            }
                        }

                        var fiPic = new FileInfo(strPicPath);
                        // A cached remote URL, keyed by outid plus file name, is reused without
                        // uploading and without the TB check.
                        if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fiPic.Name))
                        {
                            bb = dicLocal_Remote[StepTranfer.outid + ":" + fiPic.Name];
                        }
                        else
                        {
                            if (bgWW_Pic.CancellationPending)
                            {
                                break;
                            }
                            bb = HttpUploadFile_JB(strPicPath, ref tuMessage, ref resultIDPic, iUTimeSpan, false, StepTranfer.catid, true);
                            // GIF results are rejected by blanking the URL, which counts as a
                            // failed upload.
                            if (bb.ToLower().EndsWith(".gif"))
                            {
                                bb = "";
                            }
                            if (bgWW_Pic.CancellationPending)
                            {
                                break;
                            }
                            // The TB check is skipped when picurls holds only one image, so a
                            // single main image is accepted as uploaded.
                            if (picurls.Count != 1)
                            {
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                                if (!HttpUploadFile_TDYZ_NotTD(regex1.Match(bb).Value.ToString(), StepTranfer.catid, ref tuMessage))
                                {
                                    bb = "";
                                }
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                            }
                        }
                        // A "many" substring in tuMessage stops the main-image loop at once. The
                        // checks after the loop then return "" when the message contains the full
                        // "You Have too many request" text.
                        if (bgWW_Pic.CancellationPending || tuMessage.IndexOf("many") != -1)
                        {
                            break;
                        }
                        // lIds records the id for every successful upload. listFiles only takes
                        // URLs not seen before, so a duplicate URL still uses up a slot.
                        if (bb != "")
                        {
                            iPicNum++;
                            lIds.Add(resultIDPic);
                            if (!listDuplicate.Contains(bb))
                            {
                                listDuplicate.Add(bb);
                                // The first successful image is flagged major with position 0;
                                // later ones take position iPicNum - 1.
                                if (iPicNum == 1)
                                {
                                    listFiles.Add("{\"id\":\"" + resultIDPic + "\",\"url\":\"" + bb + "\",\"major\":true,\"position\":0}");
                                }
                                else
                                {
                                    listFiles.Add("{\"id\":\"" + resultIDPic + "\",\"url\":\"" + bb + "\",\"major\":false,\"position\":" + (iPicNum - 1).ToString() + "}");
                                }
                            }
                        }
                        resultIDPic = "";
                    }

                    #endregion

                    if (bgWW_Pic.CancellationPending)
                    { return ""; }
                    // These two tuMessage texts abort the whole build with "". The same pair is
                    // checked again after each later stage.
                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }

                    // lVal collects the "prop_<pid>" JSON arrays, mValList2 the attribute lists of
                    // each SKU group for the combination step, lReAttributevalue the aliases used
                    // so far, and listSaleCustom the custom sale-property blocks.
                    List<string> lVal = new List<string>();
                    List<List<string>> mValList2 = new List<List<string>>();
                    List<string> lReAttributevalue = new List<string>();
                    List<string> listSaleCustom = new List<string>();
                    if (StepTranfer.skulist_all != null)
                    {
                        foreach (var listsku in StepTranfer.skulist_all)
                        {

                            #region 配置区分颜色和属性

                            List<string> lvalValTemp = new List<string>();
                            var lAttributeImg = new List<string>();
                            var lAttributevalue = new List<string>();
                            string Attribute = "";
                            string attributevalue = "";
                            foreach (var sub in listsku)
                            {
                                // beizhu is the display name; an entry with remarks uses skuName2
                                // instead of skuName.
                                var beizhu = sub.skuName;
                                if (!string.IsNullOrEmpty(sub.remarks))
                                {
                                    beizhu = sub.skuName2;
                                }
                                bool bColor = false;
                                bool bSFZ = false;
                                // A pid part equal to "1627207" marks the group as bColor, and a
                                // value part containing "-" sets bSFZ. Together they decide
                                // whether a remark entry carries "custom":false.
                                if (sub.attribute.Split(':')[0] == "1627207")
                                {
                                    bColor = true;
                                }
                                if (sub.attribute.Split(':')[1].Contains("-"))
                                {
                                    bSFZ = true;
                                }
                                // Attributes selected into listSJSku are left out of the sale
                                // properties and the combination lists. Their SKU combinations
                                // then either disappear or fall back to zero stock.
                                if (!listSJSku.Any(x => x == sub.attribute))
                                {
                                    if (!lvalValTemp.Contains(sub.attribute)) { lvalValTemp.Add(sub.attribute); }
                                    // A "-" in the pid part routes the value into a custom
                                    // sale-property block with text and value only. No image is
                                    // uploaded and no alias is matched for it.
                                    if (sub.attribute.Split(':')[0].Contains("-"))
                                    {
                                        attributevalue = sub.name;
                                        Attribute = sub.attribute.Split(':')[0];
                                        lAttributevalue.Add("{\"text\":\"" + beizhu + "\", \"value\":\"" + sub.attribute.Split(':')[1] + "\"}");
                                    }
                                    else
                                    {
                                        // Values with an image path upload that image first, then
                                        // build an entry that carries imgUrl. Values without an
                                        // image follow the same matching with an empty imgUrl.
                                        if (!string.IsNullOrEmpty(sub.imagepath))
                                        {
                                            var imgUrl = "";

                                            var bbb = new FileInfo(sub.imagepath);

                                            // The SKU image is looked up in the same
                                            // outid:filename cache as the main images.
                                            if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + bbb.Name))
                                            {
                                                imgUrl = dicLocal_Remote[StepTranfer.outid + ":" + bbb.Name];
                                            }
                                            else
                                            {
                                                if (bgWW_Pic.CancellationPending)
                                                {
                                                    // This break leaves the loop over this group's
                                                    // values, not the whole build. Later stages still
                                                    // check cancellation and return "".
                                                    break;
                                                }
                                                imgUrl = HttpUploadFile_JB(sub.imagepath, ref tuMessage, ref resultIDPic, iUTimeSpan, false, StepTranfer.catid, false);
                                                // An empty upload result is retried once after one
                                                // second. A second failure leaves imgUrl empty, but
                                                // the value is still listed.
                                                if (imgUrl == "")
                                                {
                                                    Thread.Sleep(1000);
                                                    imgUrl = HttpUploadFile_JB(sub.imagepath, ref tuMessage, ref resultIDPic, iUTimeSpan, false, StepTranfer.catid, false);
                                                }
                                                if (imgUrl.ToLower().EndsWith(".gif"))
                                                {
                                                    imgUrl = "";
                                                }
                                                // Unlike the main images, SKU images always get the
                                                // TB check, even when there is only one.
                                                if (!HttpUploadFile_TDYZ_NotTD(regex1.Match(imgUrl).Value.ToString(), StepTranfer.catid, ref tuMessage))
                                                {
                                                    imgUrl = "";
                                                }
                                            }

                                            // A "many" message stops processing of this SKU group;
                                            // the groups after it are still visited.
                                            if (tuMessage.IndexOf("many") != -1)
                                            {
                                                break;
                                            }
                                            lIds.Add(resultIDPic);
                                            resultIDPic = "";
                                            var vSA = sub.attribute.Split(':');
                                            if (vSA.Count() >= 2)
                                            {
                                                var str1 = vSA[0];
                                                Attribute = vSA[0];
                                                var value = "";
                                                string attvalue = "";
                                                // getSkuName4 fills attvalue (alias text) and value
                                                // (matched value id) and returns true on a match. It
                                                // receives the similar-name entries for this
                                                // attribute that have no NRemarks.
                                                if (getSkuName4(beizhu, ref attvalue, ref value, StepTranfer.catid, sub.attribute, listSku_Similar.Where(x => x.OAttribute == sub.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                                {
                                                    //该属性还未匹配成功
                                                    if (!dicSku.ContainsKey(sub.attribute))
                                                    {
                                                        dicSku.Add(sub.attribute, vSA[0] + ":" + value);
                                                    }
                                                    // Duplicate aliases get a random leading digit.
                                                    // While the alias is still too long (GetRealLength
                                                    // over 20) or still a duplicate, two characters are
                                                    // cut from the end. Once GetRealLength drops below
                                                    // 10, "_" plus iRandomWord is appended instead. For
                                                    // example, "Red" already used becomes "3Red", and if
                                                    // that is taken too it becomes "3Red_K47".
                                                    if (lReAttributevalue.Contains(attvalue))
                                                    {
                                                        attvalue = new Random().Next(0, 9).ToString() + attvalue;
                                                        while (GetRealLength(attvalue) > 20 || lReAttributevalue.Contains(attvalue))
                                                        {
                                                            if (GetRealLength(attvalue) < 10)
                                                            {
                                                                attvalue += "_" + iRandomWord;
                                                                break;
                                                            }
                                                            attvalue = attvalue.Substring(0, attvalue.Length - 2).TrimEnd(' ');
                                                        }
                                                    }
                                                    // Every final alias is recorded, so a later value in
                                                    // any group that produces the same text gets
                                                    // changed.
                                                    lReAttributevalue.Add(attvalue);
                                                    {
                                                        // A display name containing "alias" produces an
                                                        // alias-only entry with empty text and no remark.
                                                        if (beizhu.Contains("alias"))
                                                        {
                                                            lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"\",\"alias\":\"" + attvalue + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                        }
                                                        else
                                                        {

                                                            var strRemark = sub.remarks;
                                                            // When similar-name entries with NRemarks exist for
                                                            // this attribute, the list is shuffled and one of
                                                            // their remarks is picked at random instead of the
                                                            // item's own remark.
                                                            if (listSku_Similar.Any(x => x.OAttribute == sub.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                            {
                                                                listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                                strRemark = listSku_Similar.Where(x => x.OAttribute == sub.attribute && !string.IsNullOrEmpty(x.NRemarks)).First().NRemarks;
                                                            }


                                                            // Only colour values without "-" and with a
                                                            // non-empty remark are written with "custom":false.
                                                            if (bColor && !bSFZ && !string.IsNullOrEmpty(strRemark))
                                                            {
                                                                lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + (strRemark) + "\",\"custom\":false,\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                            }
                                                            else
                                                            {
                                                                lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + (strRemark) + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a match, the raw value id from the
                                                    // attribute is used and the entry is marked
                                                    // "custom":true, after the same alias
                                                    // de-duplication.
                                                    if (lReAttributevalue.Contains(attvalue))
                                                    {
                                                        attvalue = new Random().Next(0, 9).ToString() + attvalue;
                                                        while (GetRealLength(attvalue) > 20 || lReAttributevalue.Contains(attvalue))
                                                        {
                                                            if (GetRealLength(attvalue) < 10)
                                                            {
                                                                attvalue += "_" + iRandomWord;
                                                                break;
                                                            }
                                                            attvalue = attvalue.Substring(0, attvalue.Length - 2).TrimEnd(' ');
                                                        }
                                                    }
                                                    lReAttributevalue.Add(attvalue);
                                                    if (sub.skuName.Contains("alias"))
                                                    {
                                                        lAttributeImg.Add("{\"value\":\"" + vSA[1] + "\",\"text\":\"\",\"alias\":\"" + attvalue + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                    }
                                                    else
                                                    {
                                                        lAttributeImg.Add("{\"value\":\"" + vSA[1] + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + sub.remarks + "\",\"custom\":true,\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // The no-image path mirrors the image path but always
                                            // writes imgUrl as "". Its alias check reads
                                            // sub.skuName rather than beizhu.
                                            var vSA = sub.attribute.Split(':');
                                            if (vSA.Count() >= 2)
                                            {
                                                var str1 = vSA[0];
                                                Attribute = vSA[0];
                                                var imgUrl = "";
                                                var value = "";
                                                string attvalue = "";
                                                if (getSkuName4(beizhu, ref attvalue, ref value, StepTranfer.catid, sub.attribute, listSku_Similar.Where(x => x.OAttribute == sub.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                                {
                                                    //该属性还未匹配成功
                                                    if (!dicSku.ContainsKey(sub.attribute))
                                                    {
                                                        dicSku.Add(sub.attribute, vSA[0] + ":" + value);
                                                    }
                                                    if (lReAttributevalue.Contains(attvalue))
                                                    {
                                                        attvalue = new Random().Next(0, 9).ToString() + attvalue;
                                                        while (GetRealLength(attvalue) > 20 || lReAttributevalue.Contains(attvalue))
                                                        {
                                                            if (GetRealLength(attvalue) < 10)
                                                            {
                                                                attvalue += "_" + iRandomWord;
                                                                break;
                                                            }
                                                            attvalue = attvalue.Substring(0, attvalue.Length - 2).TrimEnd(' ');
                                                        }
                                                    }
                                                    lReAttributevalue.Add(attvalue);
                                                    {
                                                        if (sub.skuName.Contains("alias"))
                                                        {
                                                            lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"\",\"alias\":\"" + attvalue + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                        }
                                                        else
                                                        {

                                                            var strRemark = sub.remarks;
                                                            if (listSku_Similar.Any(x => x.OAttribute == sub.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                            {
                                                                listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                                strRemark = listSku_Similar.Where(x => x.OAttribute == sub.attribute && !string.IsNullOrEmpty(x.NRemarks)).First().NRemarks;
                                                            }
                                                            if (bColor && !bSFZ && !string.IsNullOrEmpty(strRemark))
                                                            {
                                                                lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + (strRemark) + "\",\"custom\":false,\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                            }
                                                            else
                                                            {
                                                                lAttributeImg.Add("{\"value\":\"" + value + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + (strRemark) + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (lReAttributevalue.Contains(attvalue))
                                                    {
                                                        attvalue = new Random().Next(0, 9).ToString() + attvalue;
                                                        while (GetRealLength(attvalue) > 20 || lReAttributevalue.Contains(attvalue))
                                                        {
                                                            if (GetRealLength(attvalue) < 10)
                                                            {
                                                                attvalue += "_" + iRandomWord;
                                                                break;
                                                            }
                                                            attvalue = attvalue.Substring(0, attvalue.Length - 2).TrimEnd(' ');
                                                        }
                                                    }
                                                    lReAttributevalue.Add(attvalue);
                                                    if (sub.skuName.Contains("alias"))
                                                    {
                                                        lAttributeImg.Add("{\"value\":\"" + vSA[1] + "\",\"text\":\"\",\"alias\":\"" + attvalue + "\",\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                    }
                                                    else
                                                    {
                                                        lAttributeImg.Add("{\"value\":\"" + vSA[1] + "\",\"text\":\"" + attvalue + "\",\"remark\":\"" + sub.remarks + "\",\"custom\":true,\"imgUrl\":\"" + (imgUrl) + "\"}");
                                                    }
                                                }

                                            }
                                        }
                                    }


                                }
                            }
                            // Each group contributes to listSaleCustom and/or lVal, and each
                            // non-empty list adds the group's attribute list to mValList2 for the
                            // combinations. Attribute holds the pid of the last value processed.
                            if (lAttributevalue.Count > 0)
                            {
                                // The custom block is emitted with "prop_" before the pid and
                                // attributevalue as its heading text.
                                listSaleCustom.Add("{\"text\":\"" + attributevalue + "\",\"value\":\"prop_" + Attribute + "\",\"items\":[" + string.Join(",", lAttributevalue.ToArray()) + "]}");
                                if (lvalValTemp.Count > 0)
                                {
                                    mValList2.Add(lvalValTemp);
                                }

                            }
                            if (lAttributeImg.Count > 0)
                            {
                                {
                                    // The group becomes one "prop_<pid>": [...] field, joined
                                    // directly into the listing's top-level JSON.
                                    lVal.Add("\"prop_" + Attribute + "\":" + "[" + string.Join(",", lAttributeImg.ToArray()) + "]");
                                }

                                if (lvalValTemp.Count > 0)
                                {
                                    mValList2.Add(lvalValTemp);
                                }

                            }

                            #endregion
                        }
                    }
                    // All custom groups go under a single saleprop_custom field.
                    if (listSaleCustom.Count > 0)
                    {
                        lVal.Add("\"saleprop_custom\":[" + string.Join(",", listSaleCustom.ToArray()) + "]");
                    }

                    // lAll is the Cartesian product of the group value lists, built with fixed
                    // nesting for one to five groups. Two groups of 2 and 3 values give 6
                    // combinations. With no groups, or more than five, lAll stays empty and no SKU
                    // rows are produced.
                    var lAll = new List<List<string>>();
                    if (mValList2.Count == 1)
                    {
                        foreach (var valSub in mValList2[0])
                        {
                            var vv = new List<string>();
                            vv.Add((valSub ?? ""));
                            lAll.Add(vv);
                        }
                    }
                    else if (mValList2.Count == 2)
                    {
                        foreach (var valSop in mValList2[0])
                        {
                            foreach (var valNil in mValList2[1])
                            {
                                var vv = new List<string>();
                                vv.Add((valSop ?? ""));
                                vv.Add((valNil ?? ""));
                                lAll.Add(vv);
                            }
                        }
                    }
                    else if (mValList2.Count == 3)
                    {
                        foreach (var valSop in mValList2[0])
                        {
                            foreach (var valNil in mValList2[1])
                            {
                                foreach (var valSop33 in mValList2[2])
                                {
                                    var vv = new List<string>();
                                    vv.Add((valSop ?? ""));
                                    vv.Add((valNil ?? ""));
                                    vv.Add((valSop33 ?? ""));
                                    lAll.Add(vv);
                                }

                            }
                        }
                    }
                    else if (mValList2.Count == 4)
                    {
                        foreach (var valSop in mValList2[0])
                        {
                            foreach (var valNil in mValList2[1])
                            {
                                foreach (var valSop33 in mValList2[2])
                                {
                                    foreach (var valSop44 in mValList2[3])
                                    {
                                        var vv = new List<string>();
                                        vv.Add((valSop ?? ""));
                                        vv.Add((valNil ?? ""));
                                        vv.Add((valSop33 ?? ""));
                                        vv.Add((valSop44 ?? ""));
                                        lAll.Add(vv);
                                    }

                                }
                            }
                        }
                    }
                    else if (mValList2.Count == 5)
                    {
                        foreach (var valSop in mValList2[0])
                        {
                            foreach (var valNil in mValList2[1])
                            {
                                foreach (var valSop33 in mValList2[2])
                                {
                                    foreach (var valSop44 in mValList2[3])
                                    {
                                        foreach (var valSop55 in mValList2[4])
                                        {
                                            var vv = new List<string>();
                                            vv.Add((valSop ?? ""));
                                            vv.Add((valNil ?? ""));
                                            vv.Add((valSop33 ?? ""));
                                            vv.Add((valSop44 ?? ""));
                                            vv.Add((valSop55 ?? ""));
                                            lAll.Add(vv);
                                        }
                                    }

                                }
                            }
                        }
                    }

                    // lPriceD is a working copy, so merging and padding below leave
                    // StepTranfer.skupriceList unchanged.
                    var lPriceD = StepTranfer.skupriceList.ToArray().ToList();
                    // priceText must parse as a decimal, or the inner catch aborts the build.
                    // FormPrice becomes the highest SKU price when any exist.
                    var FormPrice = decimal.Parse(StepTranfer.priceText);
                    if (lPriceD.Count > 0)
                    {
                        FormPrice = lPriceD.Max(x => decimal.Parse(x.price));
                    }
                    foreach (var mVals in lAll)
                    {
                        // When several price rows match one combination, they collapse into one
                        // row for that combination. It takes num, price and fixPrice from the
                        // first match.
                        var iCount = lPriceD.Where(p => p.listSkuAttr.All(x => mVals.Contains(x))).Count();
                        if (iCount > 1)
                        {
                            var listPP = lPriceD.Where(p => p.listSkuAttr.All(x => mVals.Contains(x))).ToList<SkuPrice>();
                            var sPwi = new SkuPrice();
                            sPwi.listSkuAttr = mVals;
                            sPwi.num = listPP[0].num;
                            sPwi.price = listPP[0].price;
                            sPwi.fixPrice = listPP[0].fixPrice;
                            lPriceD.RemoveAll(p => p.listSkuAttr.All(x => mVals.Contains(x)));
                            lPriceD.Add(sPwi);
                        }
                    }
                    foreach (var mVals in lAll)
                    {
                        // A combination with no price row is padded with stock "0" at FormPrice
                        // (the highest price), so every combination gets a SKU entry.
                        if (!lPriceD.Any(p => p.listSkuAttr.All(x => mVals.Contains(x))))
                        {
                            var parent = new SkuPrice();
                            parent.listSkuAttr = mVals;
                            parent.num = "0";
                            parent.price = FormPrice.ToString();
                            lPriceD.Add(parent);
                        }
                    }

                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }
                    if (bgWW_Pic.CancellationPending)
                    { return ""; }

                    var newSKu = new List<string>();
                    var iBuyCount = 0;
                    decimal price = 0;

                    // FormMaxPrice and FormMinPrice span the original SKU prices. iCH is their
                    // gap, for example 20 - 15 = 5, which the bPriceCek branch keeps.
                    var FormMaxPrice = decimal.Parse(StepTranfer.priceText);
                    var FormMinPrice = decimal.Parse(StepTranfer.priceText);
                    if (StepTranfer.skupriceList.Count > 0)
                    {
                        FormMaxPrice = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                        FormMinPrice = StepTranfer.skupriceList.Min(x => decimal.Parse(x.price));
                    }
                    decimal iCH = decimal.Round(FormMaxPrice - FormMinPrice, 2);

                    // VPID_Price starts as the highest SKU price, or the item price when there are
                    // no SKUs; in that case iBuyCount is also read from qualityText.
                    decimal VPID_Price = 0;
                    if (StepTranfer.skupriceList.Count > 0)
                    {
                        VPID_Price = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                    }
                    else
                    {
                        try
                        {
                            VPID_Price = decimal.Parse(StepTranfer.priceText);
                            iBuyCount = int.Parse(StepTranfer.qualityText);
                        }
                        catch
                        {

                        }
                    }
                    // The markup (times ipriceCS plus ipriceJS) applies only if the result is
                    // positive. Price 20 with ×1.2 and +2 gives 26.
                    if (VPID_Price * csvIndex.ipriceCS + csvIndex.ipriceJS > 0)
                    {
                        VPID_Price = VPID_Price * csvIndex.ipriceCS + csvIndex.ipriceJS;
                    }

                    // price starts at the marked-up top price and is lowered below to the cheapest
                    // in-stock SKU price.
                    price = decimal.Round(VPID_Price, 2);

                    bool bMin = false;
                    if (lPriceD != null)
                    {
                        // With no combinations, stock comes from qualityText, or 1000 if that does
                        // not parse as an integer.
                        if (lAll.Count == 0)
                        {
                            try
                            {
                                iBuyCount = int.Parse(StepTranfer.qualityText);
                            }
                            catch
                            {
                                iBuyCount = 1000;
                            }
                        }
                        foreach (var subRange in lAll)
                        {
                            if (lPriceD.Any(p => p.listSkuAttr.All(x => subRange.Contains(x))))
                            {
                                // Each combination takes the first price row whose attributes are
                                // all in it; merging above leaves at most one.
                                var subPrice = lPriceD.FirstOrDefault(p => p.listSkuAttr.All(x => subRange.Contains(x)));
                                string bWlist = "";
                                List<string> iVListID = new List<string>();
                                // bWlist joins the attributes as "$prop_pid:vid$" tokens, adding
                                // "prop_" when missing. For example, "1:2" and "3:4" give
                                // "$prop_1:2$$prop_3:4$".
                                foreach (string subSkuAttr in subPrice.listSkuAttr)
                                {
                                    var vSA = subSkuAttr.Split(':');
                                    if (!vSA[0].Contains("prop_"))
                                    {
                                        bWlist = bWlist + "$" + "prop_" + subSkuAttr + "$";
                                    }
                                    else
                                    {
                                        bWlist = bWlist + "$" + subSkuAttr + "$";
                                    }

                                    // Each attribute also becomes a "prop_<pid>" field with the
                                    // value id and empty text inside the SKU object.
                                    iVListID.Add("\"prop_" + vSA[0] + "\":{\"value\":\"" + vSA[1] + "\",\"text\":\"\"}");
                                }
                                //检查属性是否存在，存在则检查数量
                                if (subPrice.listSkuAttr.All(x => StepTranfer.skulist_all.Any(y => y.Any(k => k.attribute == x))))
                                {
                                    decimal keyPrice = 0;//取得Key

                                    // Only the first SKU priced at the original minimum uses the
                                    // _Min multiplier and additive; SKUs at the same price after
                                    // it use the normal ones.
                                    if (decimal.Parse(subPrice.price) == FormMinPrice && bMin == false)
                                    {
                                        bMin = true;
                                        keyPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
                                    }
                                    else
                                    {
                                        keyPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    }

                                    // If the additive makes the price zero or negative, only the
                                    // multiplier is applied.
                                    if (keyPrice <= 0)
                                    {
                                        keyPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS;
                                    }
                                    // Stock is capped at 100000; a non-numeric num throws and
                                    // aborts the build through the inner catch.
                                    var iBuyCount2 = int.Parse(subPrice.num) > 100000 ? 100000 : int.Parse(subPrice.num);

                                    keyPrice = decimal.Round(keyPrice, 2);
                                    // The listing price follows the lowest marked-up price among
                                    // in-stock SKUs. SKUs with zero stock never lower it.
                                    if (price == 0 && iBuyCount2 > 0)
                                    {
                                        price = decimal.Round(keyPrice, 2);
                                    }
                                    if (price > keyPrice && iBuyCount2 > 0)
                                    {
                                        price = decimal.Round(keyPrice, 2);
                                    }
                                    // A zero-stock SKU is priced from the lowest price in lPriceD,
                                    // with the same markup and fallback.
                                    if (iBuyCount2 == 0)
                                    {
                                        keyPrice = lPriceD.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                        if (keyPrice <= 0)
                                        {
                                            keyPrice = lPriceD.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS;
                                        }
                                    }

                                    // A parseable fixPrice overrides both this SKU's price and the
                                    // listing price, even when it is higher. An unparseable one is
                                    // ignored.
                                    if (!string.IsNullOrEmpty(subPrice.fixPrice))
                                    {
                                        try
                                        {
                                            keyPrice = decimal.Parse(subPrice.fixPrice);
                                            price = keyPrice;
                                        }
                                        catch
                                        {
                                        }
                                    }


                                    // With bPriceCek, the gap below the marked-up top price is
                                    // capped at the original gap iCH. Top 20 and min 15 with ×1.2
                                    // and +2: newKey = 26 and iCH = 5, so an in-stock price of 14
                                    // becomes 21.
                                    if (bPriceCek)
                                    {
                                        //对比其他属性价格
                                        var newKey = FormMaxPrice * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                        newKey = decimal.Round(newKey, 2);
                                        if (newKey - price > iCH && iBuyCount2 > 0)
                                        {
                                            price = newKey - iCH;
                                            keyPrice = newKey - iCH;
                                            // The raised price is clamped to 0.1 when newKey - iCH
                                            // is not positive.
                                            if (price <= 0)
                                            {
                                                price = 0.1m;
                                                keyPrice = 0.1m;
                                            }
                                        }

                                        // Zero-stock SKUs take the marked-up top price under
                                        // bPriceCek.
                                        if (iBuyCount2 == 0)
                                        {
                                            keyPrice = newKey;
                                        }
                                    }

                                    // Listing stock is the sum of the capped SKU stocks.
                                    iBuyCount += iBuyCount2;

                                    // bSaveInt drops the decimals by casting to Int32, so 21.9
                                    // becomes 21.
                                    if (bSaveInt)
                                    {
                                        price = (Int32)(price);
                                        keyPrice = (Int32)(keyPrice);

                                    }

                                    newSKu.Add("{\"sku_val_key\":\"" + bWlist + "\",\"price\":\"" + keyPrice + "\",\"quantity\":\"" + iBuyCount2 + "\"," + string.Join(",", iVListID.ToArray()) + "}");
                                }
                                else
                                {
                                    // Rows with attributes missing from the item's groups take the
                                    // marked-up price (or fixPrice) and quantity 0, and their
                                    // stock is not added.
                                    var keyPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    if (!string.IsNullOrEmpty(subPrice.fixPrice))
                                    {
                                        try
                                        {
                                            keyPrice = decimal.Parse(subPrice.fixPrice);
                                            price = keyPrice;
                                        }
                                        catch
                                        {
                                        }
                                    }


                                    if (keyPrice <= 0)
                                    {
                                        keyPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS;
                                    }

                                    if (bSaveInt)
                                    {
                                        price = (Int32)(price);
                                        keyPrice = (Int32)(keyPrice);

                                    }
                                    newSKu.Add("{\"sku_val_key\":\"" + bWlist + "\",\"price\":\"" + keyPrice + "\",\"quantity\":\"0\"," + string.Join(",", iVListID.ToArray()) + "}");
                                }
                            }
                        }
                    }
                    else
                    {
                        iBuyCount = 1000;
                    }

                    if (bgWW_Pic.CancellationPending)
                    { return ""; }

                    iListTime.RemoveAt(0);
                    var strDescHtml = "";
                    // lImgUrls is an array copy, so the five-image shuffle later reorders only the
                    // copy and not the caller's listItemImages.
                    var lImgUrls = listItemImages.ToArray();
                    if (bgWW_Pic.CancellationPending)
                    { return ""; }
                    if (tuMessage.IndexOf("many") != -1)
                    {
                        return "";
                    }
                    // Description images come from the files under StepTranfer.wDesPath. If none
                    // are found, SetMobileImages fills the list from listItemImages; otherwise
                    // SetMobileImages2 reworks the found files. Any error leaves the list as it
                    // stands.
                    var listPicPath = new List<string>();
                    {
                        try
                        {
                            getFiles(new DirectoryInfo(StepTranfer.wDesPath), ref listPicPath, false, -1);
                            if (listPicPath.Count == 0)
                            {
                                SetMobileImages(listItemImages, ref listPicPath);
                            }
                            else
                            {
                                var listAA = new List<string>();
                                SetMobileImages2(listPicPath, ref listAA);
                                listPicPath = listAA;
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }

                    if (bgWW_Pic.CancellationPending)
                    { return ""; }
                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }
                    var lPP = new List<string>();
                    int FileNum = 0;
                    // Each description image is uploaded or taken from the cache. It feeds both
                    // the mobile description (lPP) and the PC description HTML (strDescHtml).
                    foreach (string ti in listPicPath)
                    {
                        FileNum = FileNum + 1;
                        // Paths are compared with "wdes" replaced by "des", so a file under a wdes
                        // folder is skipped when its des counterpart is in listSJ.
                        if (!listSJ.Contains(ti.Replace("wdes", "des")))
                        {
                            var bb = "";
                            var fi = new FileInfo(ti);
                            if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fi.Name))
                            {
                                bb = dicLocal_Remote[StepTranfer.outid + ":" + fi.Name];
                            }
                            else
                            {
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                                // Description uploads pass true where main and SKU uploads pass
                                // false; no GIF check is made here.
                                bb = HttpUploadFile_JB(ti, ref tuMessage, ref resultIDPic, iUTimeSpan, true, StepTranfer.catid, false);
                                if (bb != "")
                                {
                                    if (HttpUploadFile_TDYZ_NotTD(regex1.Match(bb).Value.ToString(), StepTranfer.catid, ref tuMessage))
                                    {
                                        try
                                        {
                                            // A new upload is appended to filePath as
                                            // "outid:name@@url##" only when FileNum is above
                                            // 10000.
                                            if (FileNum > 10000)
                                            {
                                                using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.UTF8))
                                                {
                                                    sw.Write(StepTranfer.outid + ":" + fi.Name + "@@" + bb + "##");
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else
                                    {
                                        bb = "";
                                    }
                                }
                            }

                            // On rate limiting or expiry the loop stops; the checks after the loop
                            // then return "".
                            if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                            {
                                break;
                            }
                            if (bb != "")
                            {
                                lPP.Add("{\"type\":\"image\",\"value\":\"" + bb + "\"}");
                                // The PC description uses each image at a fixed 800px width, with
                                // escaped quotes for the JSON string.
                                strDescHtml += "<img style=\\\"width: 800.0px;\\\" src=\\\"" + bb + "\\\" align=\\\"absmiddle\\\">";
                            }
                        }
                    }
                    // The white GUID span (or link) from strWZA is appended after the images.
                    strDescHtml += strWZA;

                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";

                    }
                    if (bgWW_Pic.CancellationPending)
                    { return ""; }
                    // With bNoDesc == 2, or when no description images were found, the PC HTML is
                    // rebuilt from the item images alone. Text is added to the PC description only
                    // later, when the descForPC field is built, and the mobile description is left
                    // as built.
                    if (bNoDesc == 2 || listPicPath.Count == 0)
                    {
                        strDescHtml = "";//最上端不加入任何图片
                        int jj = 0;
                        // bLXFiveImage shuffles the first five item images in place inside the
                        // array copy. The rest keep their order.
                        if (bLXFiveImage)
                        {
                            var iRandomAll = lImgUrls.Take(5).ToList();
                            iRandomAll = iRandomAll.OrderBy(x => Guid.NewGuid()).ToList();
                            for (int iii = 0; iii < iRandomAll.Count; iii++)
                            {
                                lImgUrls[iii] = iRandomAll[iii];
                            }

                        }
                        foreach (var fi in lImgUrls)
                        {
                            jj = jj + 1;
                            // Images selected into listSJ are skipped here as well.
                            if (!listSJ.Contains(fi))
                            {
                                var bb = "";
                                var fii = new FileInfo(fi);
                                if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fii.Name))
                                {
                                    bb = dicLocal_Remote[StepTranfer.outid + ":" + fii.Name];
                                }
                                else
                                {
                                    if (bgWW_Pic.CancellationPending)
                                    {
                                        break;
                                    }
                                    // Here the TB check runs even on an empty upload result; a
                                    // failure blanks the URL.
                                    bb = HttpUploadFile_JB(fi, ref tuMessage, ref resultIDPic, iUTimeSpan, false, StepTranfer.catid, false);

                                    if (HttpUploadFile_TDYZ_NotTD(regex1.Match(bb).Value.ToString(), StepTranfer.catid, ref tuMessage))
                                    {
                                        try
                                        {
                                            // The cache line is written only when jj is above
                                            // 100000.
                                            if (jj > 100000)
                                            {
                                                using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.UTF8))
                                                {
                                                    sw.Write(StepTranfer.outid + ":" + fii.Name + "@@" + bb + "##");
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else
                                    {
                                        bb = "";
                                    }
                                }
                                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                                {
                                    break;
                                }
                                if (bb != "")
                                {
                                    // The rebuilt HTML uses max-width instead of a fixed width.
                                    strDescHtml += "<img style=\\\"max-width: 800.0px;\\\" src=\\\"" + bb + "\\\" align=\\\"absmiddle\\\">";
                                }
                            }
                        }
                        strDescHtml += strWZA;
                    }
                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";

                    }
                    if (bgWW_Pic.CancellationPending)
                    { return ""; }
                    //统一描述
                    if (bNoDesc == 0)
                    {
                        // With bNoDesc == 0, a uniform description (strDesc) replaces the image
                        // HTML. If GetRealLength reports under 10, a fixed closing phrase is
                        // appended so that it is never empty.
                        strDescHtml = strDesc;
                        if (GetRealLength(strDescHtml) < 10)
                        {
                            strDescHtml = strDescHtml + "欢迎下次光临哦...";
                        }
                        strDescHtml += strWZA;

                    }
                    else if (bNoDesc == 1)
                    {
                        // With bNoDesc == 1 and bLXFiveImage, the first five mobile image entries
                        // are shuffled in place, and the PC HTML is rebuilt from all mobile
                        // entries in their new order.
                        if (bLXFiveImage)
                        {
                            var aa = lPP.Take(5).ToList();
                            aa = aa.OrderBy(x => Guid.NewGuid()).ToList();
                            for (int iii = 0; iii < aa.Count; iii++)
                            {
                                lPP[iii] = aa[iii];
                            }
                            strDescHtml = "";
                            // The regex takes the URL back out of each
                            // {"type":"image","value":"..."} entry; entries with longer URLs or
                            // other shapes are left out.
                            var reGetAA = new Regex(@"""value"":""(.[^""]{1,300})""}");
                            foreach (var hh in lPP)
                            {
                                if (reGetAA.IsMatch(hh))
                                {
                                    strDescHtml += "<img style=\\\"width: 800.0px;\\\" src=\\\"" + reGetAA.Match(hh).Groups[1].Value + "\\\" align=\\\"absmiddle\\\">";
                                }
                            }
                            strDescHtml += strWZA;
                        }
                    }

                    var txtInfo = strHtml;
                    // Each non-empty CRLF-separated line of strHtml becomes a mobile text block.
                    // Quotes are backslash-escaped and stray line feeds removed, so the value
                    // stays a valid JSON string.
                    var sDesc = txtInfo.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    var j = new List<string>();
                    foreach (var subDesc in sDesc)
                    {
                        j.Add("{\"type\":\"text\",\"value\":\"" + subDesc.Replace("\"", "\\\"").Replace("\n", "") + "\"}");
                    }
                    if (j.Count > 0)
                    {
                        // Text blocks go before the images, so the mobile description reads text
                        // first.
                        lPP.InsertRange(0, j);
                    }

                    // With no price rows at all, the price comes from priceText with the markup.
                    // If that is not positive, priceText times ipriceCS is used, and stock comes
                    // from qualityText; parse errors keep the earlier values.
                    if (lPriceD.Count == 0)
                    {
                        try
                        {
                            price = decimal.Parse(StepTranfer.priceText);
                            price = price * csvIndex.ipriceCS + csvIndex.ipriceJS;

                            if (price <= 0){
                                price = decimal.Parse(StepTranfer.priceText) * csvIndex.ipriceCS;
                            }
                            iBuyCount = int.Parse(StepTranfer.qualityText);
                        }
                        catch { }
                    }
                    // The listing is assembled only when there is at least one main image and a
                    // non-empty PC description.
                    if (price >= 0 && listFiles.Count > 0 && strDescHtml != "")
                    {

                        if (bSaveInt)
                        {
                            price = (Int32)(price);
                        }

                        var strID = "";
                        // iHH 0 uses "tb-" plus the outid with quotes removed, and iHH 1 uses
                        // strHH as given. Any other value leaves the outer id as just sjmm.
                        switch (iHH)
                        {
                            case 0:
                                strID = "tb-" + key.Replace("\"", "").Replace("\"", "");
                                break;
                            case 1:
                                strID = strHH;
                                break;
                        }
                        var strTitle = title;
                        var iTitle = GetRealLength(strTitle);

                        // mf collects the top-level "name":value fragments; they are joined with
                        // commas and wrapped in braces at the end.
                        var mf = new List<string>();
                        mf.Add("\"stuffStatus\":5");
                        mf.Add("\"title\":\"" + strTitle.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                        // listAttr entries are added verbatim as pre-formatted fields.
                        mf.AddRange(listAttr);
                        if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
                        {
                            mf.Add("\"qualification\":{\"var_org_auth_tri_c_code\":\"" + StepTranfer.strCCCCode + "\"}");
                        }
                        var m2 = false;

                        // strVideo, when set, is a pre-formatted fragment added next to the image
                        // array inside multiMedia.
                        if (listFiles.Count > 0)
                        {
                            if (strVideo != "")
                            {
                                mf.Add("\"multiMedia\":{\"image\":[" + string.Join(",", listFiles.ToArray()) + "]," + strVideo + "}");
                            }
                            else
                            {
                                mf.Add("\"multiMedia\":{\"image\":[" + string.Join(",", listFiles.ToArray()) + "]}");
                            }
                        }

                        // The prop_ fields from the sale-property step are added as one
                        // comma-joined fragment.
                        if (lVal.Count > 0)
                        {
                            mf.Add(string.Join(",", lVal.ToArray()));
                        }

                        var strOut_Id = (strID) + sjmm;
                        // The outer id is cut to 64 GetRealLength units when GetRealLength
                        // reports more than 64.
                        if (GetRealLength(strOut_Id) > 64)
                        {
                            strOut_Id = CutByteString(strOut_Id, 64);
                        }

                        if (m2)
                        {
                            mf.Add("\"price\":\"" + (price) + "\",\"outerId\":\"" + (strOut_Id) + "\"");
                        }
                        else
                        {
                            mf.Add("\"price\":\"" + (price) + "\",\"outerId\":\"" + (strOut_Id) + "\"");
                        }
                        var strDesc2 = strHtml;
                        // The PC description begins with strHtml, with every "img" and "src"
                        // substring removed, CRLF turned into <br/>, tabs and line feeds dropped
                        // and quotes turned into &quot;. The image HTML from strDescHtml follows.
                        mf.Add("\"descForPC\":\"" + strDesc2.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "") + (strDescHtml) + "\"");
                        var bSF = true;
                        if (lPriceD.Count == 0)
                        {
                            bSF = false;
                        }
                        // SKU entries are written only when price rows existed and at least one
                        // SKU was built.
                        if (newSKu.Count > 0 & bSF)
                        {
                            mf.Add("\"sku\":[" + string.Join(",", newSKu.ToArray()) + "]");
                        }

                        var strStart = "";
                        // Start type "0" and "2" are written as they are. Any other value
                        // schedules a start time iTimeSpan seconds after csvIndex.strStartTime,
                        // formatted as yyyy-MM-dd HH:mm:ss.
                        if (csvIndex.strStartType == "0")
                        {
                            strStart = "{\"startType\":0}";
                        }
                        else if (csvIndex.strStartType == "2")
                        {
                            strStart = "{\"startType\":2}";
                        }
                        else
                        {
                            dtStart = dtStart.AddSeconds(iTimeSpan);
                            strStart = "{\"startType\":1,\"settingTime\":\"" + dtStart.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
                        }
                        if (bDelivery)
                        {

                            // With bDelivery, deliverTemplate is written as a "###state@@city###"
                            // marker rather than a JSON value, so the string cannot be parsed as
                            // JSON while that marker remains.
                            mf.Add("\"quantity\":" + (iBuyCount) + ",\"deliverWay\":[1],\"deliverTemplate\":###" + StepTranfer.localState + "@@" + StepTranfer.localCity + "###,\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + strStart + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid + "");
                        }
                        else
                        {
                            mf.Add("\"quantity\":" + (iBuyCount) + ",\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + strStart + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid + "");
                        }


                        // Any area other than "中国" adds the global-stock purchase location with
                        // strArea as the stock country.
                        if (strArea != "中国")
                        {
                            mf.Add("\"purchaseLocation\":{\"isGlobalStock\":\"true\",\"globalStock\":{\"stockCountry\":\"" + strArea + "\",\"stockType\":2}},\"departurePlace\":{\"isOverseas\":\"false\"}");
                        }

                        if (lPP.Count > 0)
                        {
                            mf.Add("\"descForMobile\":[" + string.Join(",", lPP.ToArray()) + "]");
                        }

                        // fl is inserted as the contents of the shopCats array without any
                        // escaping.
                        if (!string.IsNullOrEmpty(fl))
                        {

                            mf.Add("\"shopCats\":[" + fl + "]");
                        }

                        // The listing JSON is produced here. Later steps can only append error
                        // notes after it.
                        g = "{" + string.Join(",", mf.ToArray()) + "}";

                    }

                    // A zero price appends the "价格为0" error note, even after a listing was
                    // assembled, and writes a copy of the listing fields to a daily error file for
                    // inspection.
                    if (price == 0)
                    {
                        g += "error:价格为0-";
                        var strID = "";
                        switch (iHH)
                        {
                            case 0:
                                strID = "tb-" + key.Replace("\"", "").Replace("\"", "");
                                break;
                            case 1:
                                strID = strHH;
                                break;
                        }
                        var strTitle = title;
                        var iTitle = GetRealLength(strTitle);

                        var mf = new List<string>();
                        mf.Add("\"stuffStatus\":5");
                        mf.Add("\"title\":\"" + strTitle.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                        mf.AddRange(listAttr);

                        if (strArea != "中国")
                        {
                            mf.Add("\"purchaseLocation\":{\"isGlobalStock\":\"true\",\"globalStock\":{\"stockCountry\":\"" + strArea + "\",\"stockType\":2}},\"departurePlace\":{\"isOverseas\":\"false\"}");
                        }
                        if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
                        {
                            mf.Add("\"qualification\":{\"var_org_auth_tri_c_code\":\"" + StepTranfer.strCCCCode + "\"}");
                        }

                        var m2 = false;

                        if (listFiles.Count > 0)
                        {
                            if (strVideo != "")
                            {
                                mf.Add("\"multiMedia\":{\"image\":[" + string.Join(",", listFiles.ToArray()) + "]," + strVideo + "}");
                            }
                            else
                            {
                                mf.Add("\"multiMedia\":{\"image\":[" + string.Join(",", listFiles.ToArray()) + "]}");
                            }
                        }

                        if (lVal.Count > 0)
                        {
                            mf.Add(string.Join(",", lVal.ToArray()));
                        }

                        if (m2)
                        {
                            mf.Add("\"price\":\"" + (price) + "\",\"outerId\":\"" + (strID + sjmm) + "\",\"descEditorType\":{\"pc\":0,\"mobile\":0}");

                        }
                        else
                        {
                            mf.Add("\"price\":\"" + (price) + "\",\"outerId\":\"" + (strID + sjmm) + "\",\"descEditorType\":{\"pc\":0,\"mobile\":0}");

                        }
                        var strDesc2 = strHtml;
                        // This copy converts single quotes to backslash-escaped double quotes
                        // instead of using &quot;.
                        mf.Add("\"descForPC\":\"" + strDesc2.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>")
                            .Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("'", "\\\"") + (strDescHtml) + "\"");
                        var bSF = true;
                        if (lPriceD.Count == 0)
                        {
                            bSF = false;
                        }
                        if (newSKu.Count > 0 & bSF)
                        {
                            mf.Add("\"sku\":[" + string.Join(",", newSKu.ToArray()) + "]");
                        }

                        var strStart = "";
                        if (csvIndex.strStartType == "0")
                        {
                            strStart = "{\"startType\":0}";
                        }
                        else if (csvIndex.strStartType == "2")
                        {
                            strStart = "{\"startType\":2}";
                        }
                        else
                        {
                            dtStart = dtStart.AddSeconds(iTimeSpan);
                            strStart = "{\"startType\":1,\"settingTime\":\"" + dtStart.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
                        }


                        // The error copy always includes the deliverTemplate marker, whatever
                        // bDelivery is set to.
                        mf.Add("\"quantity\":" + (iBuyCount) + ",\"deliverWay\":[1],\"deliverTemplate\":###" + StepTranfer.localState + "@@" + StepTranfer.localCity + "###,\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + strStart + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid + "");

                        if (lPP.Count > 0)
                        {
                            mf.Add("\"descForMobile\":[" + string.Join(",", lPP.ToArray()) + "]");
                        }

                        if (!string.IsNullOrEmpty(fl))
                        {

                            mf.Add("\"shopCats\":[" + fl + "]");
                        }

                        // The file name joins the year, month and day without zero padding, so
                        // month 3, day 5 ends in "35".
                        var strP = Application.StartupPath + "\\err_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + ".txt";

                        try
                        {
                            // The file is created first if missing and then appended to in UTF-8;
                            // any failure is ignored.
                            if (!File.Exists(strP))
                            {
                                File.Create(strP).Dispose();
                            }
                            using (StreamWriter sw = new StreamWriter(strP, true, Encoding.UTF8))
                            {
                                sw.Write("{" + string.Join(",", mf.ToArray()) + "}");
                            }
                        }
                        catch { }


                    }

                    // A "容量不足" message from the upload helpers appends an error note to g.
                    if (tuMessage.IndexOf("容量不足") != -1)
                    {
                        g += "error:容量不足-";

                    }
                    if (tuMessage.IndexOf("容量不足") != -1)
                    {
                        g += "error:容量不足-";

                    }

                    // Missing main images or an empty PC description each add their own error
                    // note. g stays "" apart from these notes when the listing was not assembled.
                    if (listFiles.Count == 0)
                    {
                        g += "error:主图数量为0-";
                    }
                    if (strDescHtml == "")
                    {
                        g += "error:描述为空！";
                    }
                }


            }
            catch (Exception ex)
            {
                // Only the stack trace is kept, without the exception message, and the partial
                // result is discarded.
                tuMessage = ex.StackTrace;
                return "";
            }

            // A "##HH##" marker in the result, which can come from strHH or listAttr, is replaced
            // with the random outerID built at the start.
            if (g.Contains("##HH##"))
            {
                g = g.Replace("##HH##", outerID);
            }

            return g;
        }
        catch (Exception ex)
        {
            // Exceptions before the inner try return "error:" plus the stack trace, which callers
            // can tell apart from the "" of the inner catch.
            tuMessage = ex.StackTrace;
            return "error:" + ex.StackTrace;
        }
    }
}
