/*
 * Turns one product record (StepTranfer) into the text payload for publishing it, uploading every
 * image the payload needs along the way. The single method runs in fixed stages: it chooses and
 * uploads main images, builds the sale-property (SKU) blocks and every property combination,
 * prices each combination with the multipliers and offsets in csvIndex, uploads the mobile and PC
 * description images, and then joins all fields into one brace-wrapped string. Uploads reuse URLs
 * already recorded in dicLocal_Remote. Each stage checks bgWW_Pic's CancellationPending flag and
 * the tuMessage text, so a cancel or a rate-limit reply stops the work early with an empty result.
 * Shared state lives in static fields of the partial Helper class and in caller-owned lists that
 * carry image rotation from one call to the next.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using DraroRo;

public static partial class Helper
{
    /// <summary>
    /// Returns the payload text on success. It returns an empty string when the run is cancelled,
    /// hits a rate-limit or expiry reply, or has an empty title or an inner exception, and "error:"
    /// plus a stack trace when the outer block fails. Problems such as a zero price or no main
    /// images are appended to the payload as "error:" markers rather than thrown. tuMessage is both
    /// written by the uploads and read to decide when to abort. listFirst_Used and listFive_Used
    /// are changed so later calls pick different images, and csvIndex price offsets are changed in
    /// place when iPriceJJ is non-zero.
    /// </summary>
    public static string LB_1688_Step2_end_upload_Json_FromUrl_JX4_New(string wdesc, string templateid, string strDateTime, bool bDelivery, List<string> priceListSku, List<string> lSubImg, bool bMain_SkuImg, bool bSaveInt, string strArea, int iUTimeSpan, string strVideo, string fl, int iHH, string strHH, string strHtml, List<string> listFirst_Used, List<string> listFive_Used, List<Sku_Name_Similar> listSku_Similar, bool bOtherBrand, List<SubProp_Item> listSubItem, DraroRo.tb.Rootobject tobj, StepTranferEntity StepTranfer, List<string> listAttr, CsvIndex csvIndex, int bPP, bool bHH, string strGroupName, bool bFourImg, ref string tuMessage, List<string> listItemImages, bool bMDesc, Dictionary<string, string> dicLocal_Remote, string filePath, int bNoDesc = 1, string strDesc = "", bool bLXFiveImage = false, bool bDesc_Delete_SJ = false, bool bSJMB_SJ = false, bool bDesc_OnlyM = false, bool bSKU_Delete_SJ = false, decimal iPriceJJ = 0, List<string> pstrFirstImg = null, List<string> pstrFiveImg = null, bool bPriceCek = false)
    {
        // rs receives strJson only after the whole inner block completes; until then it keeps the
        // empty default.
        string rs = "";
        try
        {
            Random rd = new Random();
            List<string> listStr = new List<string>
            {
           "A",
           "B",
           "C",
           "D",
           "E",
           "F",
           "G",
           "H",
           "I",
           "J",
           "K",
           "L",
           "M",
           "N",
           "O",
           "P",
           "Q",
           "R",
           "S",
           "T",
           "U",
           "V"
        };
            // Ordering by Guid.NewGuid and taking the first entry picks one letter at random from
            // A to V. rd.Next(10, 90) excludes its upper bound, so strHH1 looks like "K42", with a
            // number from 10 to 89. It serves as a suffix that breaks SKU name collisions.
            string strOne = listStr.OrderBy(x => Guid.NewGuid()).ToList()[0];
            int iNxt = rd.Next(10, 90);
            string strHH1 = strOne + iNxt.ToString();

            // strNew adds a dash and a number from 1 to 909, for example "K42-317". It replaces
            // every "##HH##" placeholder in the finished payload, so all placeholders in one call
            // receive the same value.
            string strNew = strHH1 + "-" + rd.Next(1, 910).ToString();

            // strJson stays empty unless the payload conditions further down are met; the error
            // markers are appended to it in either case.
            string strJson = "";
            // These are static fields of the partial Helper class, and every call resets them
            // before it does any other work.
            strCCGroupName = "";
            listCC.Clear();

            #region 主图
            string sFirst = "";
            // The caller's pstrFirstImg is copied with ToList, so shuffling and filtering never
            // reorder the caller's list.
            List<string> listTemp = pstrFirstImg != null ? pstrFirstImg.ToList() : null;
            // Picks the featured first image from pstrFirstImg. This runs only when that list is
            // non-empty and the item has at least one image.
            if (listTemp != null && StepTranfer.itemimages.Count > 0 && listTemp.Count != 0)
            {
                // Candidates already in listFirst_Used are excluded and the rest are shuffled.
                // When none remain, the used list is cleared and the pick starts over. Across
                // calls, each image in pstrFirstImg is therefore chosen once before any repeats:
                // three candidates give three distinct picks over three calls, and the fourth call
                // resets the list.
                listTemp = listTemp.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                if (listTemp == null || listTemp.Count == 0)
                {
                    listFirst_Used.Clear();
                    listTemp = pstrFirstImg.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                }
                // An empty-string candidate leaves sFirst empty, so no featured first image is
                // placed for this call.
                if (listTemp[0] != "")
                {
                    sFirst = listTemp[0];
                    // Recording the pick is what drives the rotation. listFirst_Used belongs to
                    // the caller and keeps its contents after the method returns.
                    listFirst_Used.Add(sFirst);
                }
            }

            string sFif = "";
            listTemp = pstrFiveImg != null ? pstrFiveImg.ToList() : null;
            // Picks the fifth-slot image from pstrFiveImg in the same random way, but only when
            // the item has more than two images.
            if (listTemp != null && StepTranfer.itemimages.Count > 2 && listTemp.Count != 0)
            {
                listTemp = listTemp.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                if (listTemp == null || listTemp.Count == 0)
                {
                    listFive_Used.Clear();
                    listTemp = pstrFiveImg.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
                }
                if (listTemp[0] != "")
                {
                    sFif = listTemp[0];
                    listFive_Used.Add(sFif);
                }
            }
            // listUpIndex starts as up to 8 other item images in random order. The two picked
            // images are excluded here so they cannot appear twice; they are placed at fixed slots
            // below.
            List<string> listUpIndex = StepTranfer.itemimages.Where(x => x != sFirst && x != sFif).OrderBy(x => Guid.NewGuid()).Take(8).ToList();
            if (sFirst != "")
            {
                // With no other item images, the featured image becomes the only entry.
                if (listUpIndex.Count == 0)
                {
                    listUpIndex.Add(sFirst);
                }
                else
                {
                    // The first-image pick always goes to index 0, and the first successful upload
                    // later becomes the major image at position 0.
                    listUpIndex.Insert(0, sFirst);
                }
            }
            // The fifth-slot pick is appended when fewer than five entries exist; otherwise it
            // overwrites index 4 and replaces the random image there. Example: 8 random images
            // plus a first pick give 9 entries, index 4 becomes sFif, and the last entries are
            // never reached because at most five uploads are kept.
            if (sFif != "")
            {
                if (listUpIndex.Count < 2)
                {
                    listUpIndex.Add(sFif);
                }
                else if (listUpIndex.Count < 5)
                {
                    listUpIndex.Add(sFif);
                }
                else
                {
                    listUpIndex[4] = sFif;
                }
            }
            #endregion

            // Adds a random price shift. iPriceJJ is the largest shift in currency units and is
            // turned into hundredths here. Example: 0.5 becomes 50, so rj.Next(50) gives 0 to 49,
            // and the parity of rj.Next(100) decides the sign. The shift therefore ranges from
            // -0.49 to +0.49. A fractional hundredth is dropped by the (int) cast.
            if (iPriceJJ != 0)
            {
                iPriceJJ = iPriceJJ * 100;
                Random rj = new Random();
                decimal p1 = rj.Next(100);
                if (p1 % 2 == 0)
                {
                    p1 = -1 * rj.Next((int)iPriceJJ);
                }
                else
                {
                    p1 = rj.Next((int)iPriceJJ);
                }

                // The same shift goes into both the regular and the lowest-price offsets, so all
                // SKUs move together. csvIndex is the caller's object, so the shifted offsets
                // remain on it after the call.
                csvIndex.ipriceJS = csvIndex.ipriceJS + p1 / 100;
                csvIndex.ipriceJS_Min = csvIndex.ipriceJS_Min + p1 / 100;
            }

            List<string> delete_Sj_Desc = new List<string>();
            if (bDesc_Delete_SJ)
            {
                // When bDesc_Delete_SJ is set, GetRandomList(2, listItemImages) supplies the
                // description image paths to leave out. Both description loops skip any path found
                // in delete_Sj_Desc.
                delete_Sj_Desc = GetRandomList(2, listItemImages);
            }

            List<string> delete_Sj_Sku = new List<string>();
            if (bSKU_Delete_SJ)
            {
                // Collects each distinct "pid:vid" attribute string across all SKU groups.
                // GetRandomList(1, listSize) then chooses the attributes whose values are left out
                // of the SKU blocks and therefore out of every property combination.
                List<string> listSize = new List<string>();
                if (StepTranfer.skulist_all != null)
                {
                    foreach (List<SkuEntity> list in StepTranfer.skulist_all)
                    {
                        foreach (SkuEntity item in list)
                        {
                            if (!listSize.Any(x => x == item.attribute))
                            {
                                listSize.Add(item.attribute);
                            }
                        }
                    }
                }
                delete_Sj_Sku = GetRandomList(1, listSize);
            }

            #region String 初始化

            string sjmb_sj = "";
            if (bSJMB_SJ)
            {
                // sjmb_sj is a random GetRandomString suffix appended to the outerId when bSJMB_SJ
                // is set. Otherwise it stays empty and the outerId is unchanged.
                sjmb_sj = GetRandomString(4, false, true, true, false, "");
            }
            // desc_sj is appended to every description variant: a span colored #ffffff that holds
            // a new GUID. Its quotes are already written as backslash-quote because the
            // description is later placed inside a JSON string. It is cleared unless bDesc_OnlyM
            // is set.
            string desc_sj = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>";
            if (!bDesc_OnlyM) desc_sj = "";
            // With csvIndex.bLink, desc_sj becomes the GUID span wrapped in a link built from
            // StepTranfer.itemid. This replaces desc_sj even when bDesc_OnlyM is false.
            if (csvIndex.bLink)
            {
                try
                {
                    desc_sj = "<a target=\\\"_blank\\\" href=\\\"https://item.taobao.com/item.htm?id=" + StepTranfer.itemid + "\\\"><span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span></a>";
                }
                catch (Exception)
                {
                    
                }
            }
            // Maps an original SKU attribute to "pid:newValueId" whenever getSkuName4 supplies a
            // new value id; only the first mapping for each attribute is stored.
            Dictionary<string, string> removeNewSkuAttr = new Dictionary<string, string>();



            #endregion
            // wdt and wTimeSpan give the scheduled start: strStartTime plus strTimeSpan seconds,
            // used when strStartType is neither "0" nor "2". DateTime is a value type, so adding
            // seconds to wdt never changes csvIndex.
            DateTime wdt = csvIndex.strStartTime;
            int wTimeSpan = csvIndex.strTimeSpan;
            #region 主图

            List<int> listTe = new List<int>();
            for (int ixxk5 = 10; ixxk5 < 999; ixxk5++)
            {
                listTe.Add(ixxk5);
            }         

            try
            {
                string title = StepTranfer.title;

                // firstImage is the same list object as listUpIndex, in the order chosen above:
                // featured image first and the fifth-slot image at index 4.
                List<string> firstImage = listUpIndex;

                string outid = StepTranfer.outid;
                List<string> cclist = new List<string>();
                string cc = "";
                // Everything below runs only for a non-empty title. An empty title ends with an
                // empty string and no error markers.
                if (title != "")
                {
                    // r2 extracts the "TB…jpg" file part of an uploaded URL, and
                    // HttpUploadFile_TDYZ_NotTD decides from that fragment whether to keep the
                    // upload. A URL with no match passes an empty string.
                    Regex r2 = new Regex(@"TB(.[^/]{1,50}).jpg");
                    // ulist holds the distinct main-image URLs and loadlist the JSON objects for
                    // multiMedia.image. A non-empty ulist is one of the three conditions for
                    // producing a payload.
                    List<string> ulist = new List<string>();
                    List<string> loadlist = new List<string>();
                    // At most five main images are kept, or four with bFourImg. iCount limits
                    // successful uploads, not attempts.
                    int iCount = 5;
                    if (bFourImg)
                    {
                        iCount = 4;
                    }
                    // Every stage checks this flag before and after slow uploads and returns an
                    // empty string instead of a partial payload.
                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }

                    // igtrr1 counts successful main images. The loop stops once it reaches iCount,
                    // so failed uploads let later candidates fill the free slots.
                    int igtrr1 = 0;
                    for (int kp = 0; kp < firstImage.Count; kp++)
                    {
                        if (igtrr1 == iCount) break;

                        string picurl = "";
                        #region 主图
                        {
                            // Empty paths are skipped without counting toward iCount.
                            if (firstImage[kp] == "")
                            {
                                continue;
                            }

                         
                            string fileFitstImgL = firstImage[kp];

                            #region  加赠品
                            // Adds the overlay only while no main image has succeeded yet, with
                            // bMain_SkuImg set. It needs at least one SKU image path and one
                            // lSubImg entry. ImageHelper.SavePropImg combines the main image with
                            // lSubImg[0] and the label "赠".
                            if (igtrr1 == 0 && bMain_SkuImg && StepTranfer.skulist_all != null)
                            {
                                List<string> skuimgs = new List<string>();
                                foreach (var subSkulist_all in StepTranfer.skulist_all)
                                {
                                    foreach (SkuEntity skuEntity in subSkulist_all)
                                    {
                                        if (!string.IsNullOrEmpty(skuEntity.imagepath))
                                        {
                                            skuimgs.Add(skuEntity.imagepath);
                                        }
                                    }
                                }
                                if (skuimgs.Count > 0 && lSubImg.Count > 0)
                                {
                                    skuimgs = skuimgs.OrderBy(x => Guid.NewGuid()).ToList();
                                    using (Bitmap bmpMainL = new Bitmap(fileFitstImgL))
                                    using (Bitmap bmpSubL = new Bitmap(lSubImg[0]))
                                    using (Image imgl = DraroRo.ImageHelper.SavePropImg(bmpMainL, bmpSubL, 0, 0, "赠", "", "1"))
                                    {
                                        // The combined image is saved next to the original with a
                                        // timestamp and "tempi" appended to the name. The cache lookup
                                        // and upload below then use this new file.
                                        string newFileNamel1 = fileFitstImgL + GetTimeStamp(DateTime.Now) + "tempi";
                                        imgl.Save(newFileNamel1);
                                        fileFitstImgL = newFileNamel1;
                                    }
                                }

                            }
                            #endregion
                            FileInfo fi = new FileInfo(fileFitstImgL);
                            // dicLocal_Remote maps "outid:fileName" to an uploaded URL. A hit
                            // reuses that URL with no upload and no HttpUploadFile_TDYZ_NotTD
                            // check. Only the file name is in the key, so files with the same name
                            // under one outid share a URL.
                            if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fi.Name))
                            {
                                picurl = dicLocal_Remote[StepTranfer.outid + ":" + fi.Name];
                            }
                            else
                            {
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                                // HttpUploadFile_JB returns the remote URL and sets cc by ref to
                                // an id kept for each image. The last argument is true only for
                                // these main-image uploads, and the fifth only for mobile
                                // description uploads.
                                picurl = HttpUploadFile_JB(fileFitstImgL, ref tuMessage, ref cc, iUTimeSpan, false, StepTranfer.catid, true);

                                // A .gif result is discarded exactly like a failed upload.
                                if (picurl.ToLower().EndsWith(".gif"))
                                {
                                    picurl = "";
                                }
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                                // The HttpUploadFile_TDYZ_NotTD check is skipped when there is
                                // only one main-image candidate, so a lone image is kept whatever
                                // that check would return.
                                if (firstImage.Count != 1)
                                {

                                    if (bgWW_Pic.CancellationPending)
                                    {
                                        break;
                                    }
                                    if (!HttpUploadFile_TDYZ_NotTD(r2.Match(picurl).Value, StepTranfer.catid, ref tuMessage))
                                    {
                                        picurl = "";
                                    }
                                    if (bgWW_Pic.CancellationPending)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // A tuMessage containing "many" stops further main-image uploads. The
                        // check after the loop returns an empty result only if the message holds
                        // the full "You Have too many request" text or "过期".
                        if (bgWW_Pic.CancellationPending || tuMessage.IndexOf("many") != -1)
                        {
                            break;
                        }

                        #endregion

                        // Every success adds cc to cclist and counts toward iCount, but a URL
                        // already in ulist is not added to loadlist a second time.
                        if (picurl != "")
                        {
                            igtrr1++;
                            cclist.Add(cc);
                            if (ulist.Contains(picurl) == false)
                            {
                                ulist.Add(picurl);
                                if (igtrr1 == 1)
                                {
                                    // The first success is the major image at position 0. Later
                                    // ones take igtrr1 - 1, so the third success gets position 2.
                                    loadlist.Add("{\"id\":\"" + cc + "\",\"url\":\"" + picurl + "\",\"major\":true,\"position\":0}");
                                }
                                else
                                {
                                    loadlist.Add("{\"id\":\"" + cc + "\",\"url\":\"" + picurl + "\",\"major\":false,\"position\":" + (igtrr1 - 1) + "}");
                                }
                            }
                        }
                        // cc is cleared so the next upload does not carry this image's id.
                        cc = "";
                    }

                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }

                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }

                    #region sku
                    // listSub2 receives each property group's "pid:vid" attributes in order, and
                    // SKUsubstringarray receives the "prop_pid":[…] JSON blocks. sstrtext collects
                    // the custom groups, those whose property id contains "-", which are emitted
                    // together under saleprop_custom.
                    List<List<string>> listSub2 = new List<List<string>>();
                    List<string> SKUsubstringarray = new List<string>();
                    List<string> sstrtext = new List<string>();

                    if (StepTranfer.skulist_all != null)
                    {
                        // getSkuName4List holds every display name used so far across all groups,
                        // so SKU names stay unique within one listing.
                        List<string> getSkuName4List = new List<string>();
                        foreach (List<SkuEntity> allList in StepTranfer.skulist_all)
                        {

                            List<string> strtext = new List<string>();
                            List<string> valueIndex = new List<string>();
                            List<string> cplist1 = new List<string>();

                            string proname = "";
                            string s1s = "";
                            string ap = "";
                            foreach (var subsku in allList)
                            {
                                // tstr1 is the source of the display name. skuName2 replaces
                                // skuName whenever the SKU has remarks.
                                string tstr1 = subsku.skuName;
                                if (!string.IsNullOrEmpty(subsku.remarks))
                                {
                                    tstr1 = subsku.skuName2;

                                }

                                bool bSingleNull = false;
                                bool bDouble = false;

                                // bSingleNull is set when the property id before the colon is
                                // 1627207, and bDouble when the value id after it contains "-". A
                                // non-empty remark is sent with "custom":false only when
                                // bSingleNull is true and bDouble is false. Every attribute must
                                // contain a colon, because index 1 is read unconditionally.
                                if (subsku.attribute.Split(new char[] { ':' })[0] == "1627207")
                                {
                                    bSingleNull = true;

                                }
                                if (subsku.attribute.Split(new char[] { ':' })[1].Contains("-"))
                                {
                                    bDouble = true;

                                }

                                // Attributes chosen in delete_Sj_Sku are skipped entirely. They
                                // get no JSON entry and no place in valueIndex, so no property
                                // combination contains them.
                                if (!delete_Sj_Sku.Any(x => x == subsku.attribute))
                                {
                                    if (!valueIndex.Contains(subsku.attribute))
                                    {
                                        valueIndex.Add(subsku.attribute);
                                    }
                                    // A "-" in the property id marks a custom property. Its values
                                    // are collected as text/value pairs in cplist1, and the
                                    // group's name and id are taken from the last such SKU.
                                    if (subsku.attribute.Split(new char[] { ':' })[0].Contains("-"))
                                    {
                                        proname = subsku.name;
                                        s1s = subsku.attribute.Split(new char[] { ':' })[0];
                                        cplist1.Add("{\"text\":\"" + tstr1 + "\", \"value\":\"" + subsku.attribute.Split(new char[] { ':' })[1] + "\"}");

                                    }

                                    else if (!string.IsNullOrEmpty(subsku.imagepath))
                                    {
                                        // SKUs with an image upload it or reuse the cached URL, so
                                        // the value carries an imgUrl.
                                        string cimg = "";
                                        FileInfo fi = new FileInfo(subsku.imagepath);
                                        if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fi.Name))
                                        {
                                            cimg = dicLocal_Remote[StepTranfer.outid + ":" + fi.Name];
                                        }
                                        else
                                        {

                                            if (bgWW_Pic.CancellationPending)
                                            {
                                                break;
                                            }
                                            cimg = HttpUploadFile_JB(subsku.imagepath, ref tuMessage, ref cc, iUTimeSpan, false, StepTranfer.catid, false);
                                            // An empty URL means the first upload failed, and it
                                            // is retried once after a one-second pause.
                                            if (cimg == "")
                                            {
                                                Thread.Sleep(1000);
                                                cimg = HttpUploadFile_JB(subsku.imagepath, ref tuMessage, ref cc, iUTimeSpan, false, StepTranfer.catid, false);
                                            }
                                            // A .gif result or a failed HttpUploadFile_TDYZ_NotTD
                                            // check clears the image URL but keeps the SKU value.
                                            if (cimg.ToLower().EndsWith(".gif"))
                                            {
                                                cimg = "";
                                            }
                                            if (!HttpUploadFile_TDYZ_NotTD(r2.Match(cimg).Value, StepTranfer.catid, ref tuMessage))
                                            {
                                                cimg = "";
                                            }
                                        }
                                        // break leaves only this group's loop. The group's
                                        // remaining values are not added, while earlier groups
                                        // keep theirs.
                                        if (tuMessage.IndexOf("many") != -1)
                                        {
                                            break;
                                        }
                                        // The id from this upload is recorded and cleared so the
                                        // next SKU image does not inherit it.
                                        cclist.Add(cc);
                                        cc = "";
                                        string[] arr = subsku.attribute.Split(new char[] { ':' });
                                        if (arr.Length >= 2)
                                        {
                                            ap = arr[0];
                                            string se = "";
                                            string attr = "";


                                            // getSkuName4 sets se, the display name, and attr, the
                                            // value id. It works from tstr1, the category and the
                                            // similar-name entries without NRemarks. When it
                                            // returns true, the JSON uses the new attr; otherwise
                                            // the original value id arr[1] is kept and the entry
                                            // is marked "custom":true.
                                            if (getSkuName4(tstr1, ref se, ref attr, StepTranfer.catid, subsku.attribute, listSku_Similar.Where(x => x.OAttribute == subsku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                            {
                                                if (!removeNewSkuAttr.ContainsKey(subsku.attribute))
                                                {
                                                    removeNewSkuAttr.Add(subsku.attribute, arr[0] + ":" + attr);
                                                }
                                                // A name already taken gets a random digit from 0 to
                                                // 8 in front. The loop then cuts two characters at a
                                                // time while GetRealLength is over 20 or the name is
                                                // still taken. Once the length is under 10 it
                                                // appends "_" plus strHH1 and stops. Example: a
                                                // taken "Red" becomes "3Red"; if that is taken too,
                                                // its length 4 is under 10, so it becomes
                                                // "3Red_K42".
                                                if (getSkuName4List.Contains(se))
                                                {
                                                    int ia = new Random().Next(0, 9);
                                                    se = ia + se;

                                                    while (GetRealLength(se) > 20 || getSkuName4List.Contains(se))
                                                    {
                                                        if (GetRealLength(se) < 10)
                                                        {
                                                            se = se + "_" + strHH1;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            se = se.Substring(0, se.Length - 2).TrimEnd(' ');
                                                        }
                                                    }


                                                }
                                                getSkuName4List.Add(se);

                                                // A source name containing "alias" sends se as the
                                                // alias with an empty text field and no remark.
                                                if (tstr1.Contains("alias"))
                                                {
                                                    strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"\",\"alias\":\"" + se + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                                else
                                                {
                                                    string strRemarks = subsku.remarks;
                                                    // When a similar-name entry for this attribute has
                                                    // NRemarks, the list is shuffled and the first
                                                    // matching NRemarks replaces the SKU's own remark,
                                                    // so repeated calls can choose different remarks.
                                                    // The parameter is reassigned to the shuffled copy,
                                                    // and the caller's list keeps its order.
                                                    if (listSku_Similar.Any(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                    {
                                                        listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                        strRemarks = listSku_Similar.First(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)).NRemarks;
                                                    }


                                                    if (bSingleNull && !bDouble && !string.IsNullOrEmpty(strRemarks))
                                                    {
                                                        strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"" + se + "\",\"remark\":\"" + strRemarks + "\",\"custom\":false,\"imgUrl\":\"" + cimg + "\"}");
                                                    }
                                                    else
                                                    {
                                                        strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"" + se + "\",\"remark\":\"" + strRemarks + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The name collision handling below matches the rule
                                                // above: a random leading digit, then trimming or
                                                // the "_" plus strHH1 suffix.
                                                if (getSkuName4List.Contains(se))
                                                {

                                                    int ia = new Random().Next(0, 9);
                                                    se = ia + se;

                                                    while (GetRealLength(se) > 20 || getSkuName4List.Contains(se))
                                                    {
                                                        if (GetRealLength(se) < 10)
                                                        {
                                                            se = se + "_" + strHH1;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            se = se.Substring(0, se.Length - 2).TrimEnd(' ');
                                                        }
                                                    }

                                                }
                                                getSkuName4List.Add(se);
                                                if (subsku.skuName.Contains("alias"))
                                                {
                                                    strtext.Add("{\"value\":\"" + arr[1] + "\",\"text\":\"\",\"alias\":\"" + se + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                                else
                                                {
                                                    // Without a new value id from getSkuName4, the
                                                    // original value id is kept and marked custom with
                                                    // the SKU's own remarks.
                                                    strtext.Add("{\"value\":\"" + arr[1] + "\",\"text\":\"" + se + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // SKUs with no image and no custom property id follow the
                                        // same naming and remark rules, with an empty imgUrl.
                                        string[] arr = subsku.attribute.Split(new char[] { ':' });
                                        if (arr.Length >= 2)
                                        {
                                            ap = arr[0];
                                            string cimg = "";

                                            string se = "";
                                            string attr = "";

                                            // This branch calls getSkuName4 with the same
                                            // arguments as the image branch above, so names and
                                            // value ids follow one rule whether or not the SKU has
                                            // an image.
                                            if (getSkuName4(tstr1, ref se, ref attr, StepTranfer.catid, subsku.attribute, listSku_Similar.Where(x => x.OAttribute == subsku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                            {
                                                if (!removeNewSkuAttr.ContainsKey(subsku.attribute))
                                                {
                                                    removeNewSkuAttr.Add(subsku.attribute, arr[0] + ":" + attr);
                                                }
                                                if (getSkuName4List.Contains(se))
                                                {
                                                    int ia = new Random().Next(0, 9);
                                                    se = ia + se;

                                                    while (GetRealLength(se) > 20 || getSkuName4List.Contains(se))
                                                    {
                                                        if (GetRealLength(se) < 10)
                                                        {
                                                            se = se + "_" + strHH1;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            se = se.Substring(0, se.Length - 2).TrimEnd(' ');
                                                        }
                                                    }

                                                }
                                                getSkuName4List.Add(se);

                                                if (subsku.skuName.Contains("alias"))
                                                {
                                                    strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"\",\"alias\":\"" + se + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                                else
                                                {
                                                    // Remark choice here also prefers a randomly picked
                                                    // NRemarks from listSku_Similar over the SKU's own
                                                    // remarks.
                                                    string strRemarks = subsku.remarks;

                                                    if (listSku_Similar.Any(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                    {
                                                        listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                        strRemarks = listSku_Similar.First(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)).NRemarks;
                                                    }
                                                    if (bSingleNull && !bDouble && !string.IsNullOrEmpty(strRemarks))
                                                    {
                                                        strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"" + se + "\",\"remark\":\"" + strRemarks + "\",\"custom\":false,\"imgUrl\":\"" + cimg + "\"}");
                                                    }
                                                    else
                                                    {
                                                        strtext.Add("{\"value\":\"" + attr + "\",\"text\":\"" + se + "\",\"remark\":\"" + strRemarks + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                    }
                                                }


                                            }
                                            else
                                            {
                                                if (getSkuName4List.Contains(se))
                                                {
                                                    int ia = new Random().Next(0, 9);
                                                    se = ia + se;

                                                    while (GetRealLength(se) > 20 || getSkuName4List.Contains(se))
                                                    {
                                                        if (GetRealLength(se) < 10)
                                                        {
                                                            se = se + "_" + strHH1;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            se = se.Substring(0, se.Length - 2).TrimEnd(' ');
                                                        }
                                                    }
                                                }
                                                getSkuName4List.Add(se);
                                                
                                                if (subsku.skuName.Contains("alias"))
                                                {
                                                    strtext.Add("{\"value\":\"" + arr[1] + "\",\"text\":\"\",\"alias\":\"" + se + "\",\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                                else
                                                {
                                                    // An unmapped value keeps its original id and is
                                                    // sent as custom, like the image branch above.
                                                    strtext.Add("{\"value\":\"" + arr[1] + "\",\"text\":\"" + se + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + cimg + "\"}");
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            if (cplist1.Count > 0)
                            {
                                // A group with custom values becomes one saleprop_custom entry,
                                // and its valueIndex joins listSub2 so those values take part in
                                // the combinations.
                                sstrtext.Add("{\"text\":\"" + proname + "\",\"value\":\"prop_" + s1s + "\",\"items\":[" + Program.Join(cplist1, ",") + "]}");
                                if (valueIndex.Count != 0)
                                {
                                    listSub2.Add(valueIndex);
                                }
                            }

                            if (strtext.Count > 0)
                            {
                                // Regular values become the group's "prop_pid" block. ap is the
                                // property id of the last SKU that reached one of the value
                                // branches.
                                SKUsubstringarray.Add("\"prop_" + ap + "\":[" + Program.Join(strtext, ",") + "]");
                                if (valueIndex.Count != 0)
                                {
                                    listSub2.Add(valueIndex);
                                }
                            }
                        }
                        if (sstrtext.Count > 0)
                        {
                            // All custom groups are sent together under the single saleprop_custom
                            // key.
                            SKUsubstringarray.Add("\"saleprop_custom\":[" + Program.Join(sstrtext, ",") + "]");
                        }
                    }

                    // priceList is the cartesian product of the groups in listSub2, one attribute
                    // list per combination. Example: colors {c1, c2} and sizes {s1, s2, s3} give 6
                    // combinations such as [c1, s2]. Only one to five groups are handled. With
                    // none, or with more than five, priceList stays empty.
                    List<List<string>> priceList = new List<List<string>>();
                    if (listSub2.Count == 1)
                    {
                        foreach (string item in listSub2[0])
                        {
                            List<string> temp = new List<string>();
                            temp.Add(item);
                            priceList.Add(temp);
                        }
                    }
                    else if (listSub2.Count == 2)
                    {
                        foreach (string item in listSub2[0])
                        {
                            foreach (string item2 in listSub2[1])
                            {
                                List<string> temp = new List<string>();
                                temp.Add(item);
                                temp.Add(item2);
                                priceList.Add(temp);
                            }
                        }
                    }
                    else if (listSub2.Count == 3)
                    {
                        foreach (string item in listSub2[0])
                        {
                            foreach (string item2 in listSub2[1])
                            {
                                foreach (string item3 in listSub2[2])
                                {
                                    List<string> temp = new List<string>();
                                    temp.Add(item);
                                    temp.Add(item2);
                                    temp.Add(item3);
                                    priceList.Add(temp);
                                }
                            }
                        }
                    }
                    else if (listSub2.Count == 4)
                    {
                        foreach (string item in listSub2[0])
                        {
                            foreach (string item2 in listSub2[1])
                            {
                                foreach (string item3 in listSub2[2])
                                {
                                    foreach (string item4 in listSub2[3])
                                    {
                                        List<string> temp = new List<string>();
                                        temp.Add(item);
                                        temp.Add(item2);
                                        temp.Add(item3);
                                        temp.Add(item4);
                                        priceList.Add(temp);
                                    }
                                }
                            }
                        }
                    }
                    else if (listSub2.Count == 5)
                    {
                        foreach (string item in listSub2[0])
                        {
                            foreach (string item2 in listSub2[1])
                            {
                                foreach (string item3 in listSub2[2])
                                {
                                    foreach (string item4 in listSub2[3])
                                    {
                                        foreach (string item5 in listSub2[4])
                                        {
                                            List<string> temp = new List<string>();
                                            temp.Add(item);
                                            temp.Add(item2);
                                            temp.Add(item3);
                                            temp.Add(item4);
                                            temp.Add(item5);
                                            priceList.Add(temp);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // source is a copy of the SKU price list that the next two loops reshape so
                    // every combination has a matching entry. decimal.Parse throws on a price that
                    // is not a number, and the inner catch turns that into an empty result.
                    List<SkuPrice> source = StepTranfer.skupriceList.ToList();
                    decimal maxprice0 = decimal.Parse(StepTranfer.priceText);
                    if (source.Count > 0)
                    {
                        // maxprice0 is the highest SKU price, or priceText when the item has no
                        // SKU prices.
                        maxprice0 = source.Max(x => decimal.Parse(x.price));
                    }
                    foreach (List<string> sub in priceList)
                    {
                        #region 非法组合

                        // A combination that contains every attribute of more than one price entry
                        // is merged. All matching entries are removed and one entry is added with
                        // the combination's attributes and the first match's stock, price and
                        // fixPrice.
                        if ((from p in source where p.listSkuAttr.All(x => sub.Contains(x)) select p).Count() > 1)
                        {
                            List<SkuPrice> skList = (from p in source where p.listSkuAttr.All(x => sub.Contains(x)) select p).ToList();
                            SkuPrice sk = new SkuPrice();
                            sk.listSkuAttr = sub;
                            sk.num = skList[0].num;
                            sk.price = skList[0].price;
                            sk.fixPrice = skList[0].fixPrice;
                            source.RemoveAll(p => p.listSkuAttr.All(x => sub.Contains(x)));
                            source.Add(sk);
                        }
                        #endregion
                    }


                    foreach (List<string> sub in priceList)
                    {
                        #region 非法组合

                        // A combination with no price entry gets one with stock "0" at maxprice0,
                        // so every combination later appears in the SKU array.
                        if (source.Any(p => p.listSkuAttr.All(x => sub.Contains(x))) == false)
                        {
                            SkuPrice sk = new SkuPrice();
                            sk.listSkuAttr = sub;
                            sk.num = "0";
                            sk.price = maxprice0.ToString();
                            source.Add(sk);
                        }
                        #endregion
                    }


                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }

                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }
                    #endregion



                    #region sku price
                    // icountque sums stock over all SKUs to give the item quantity. mxx1 becomes
                    // the listing price and follows the lowest in-stock SKU price after markup.
                    List<string> skupricearray = new List<string>();
                    int icountque = 0;
                    decimal mxx1 = 0;

                    decimal maxprice = decimal.Parse(StepTranfer.priceText);
                    decimal minprice = decimal.Parse(StepTranfer.priceText);
                    if (StepTranfer.skupriceList.Count > 0)
                    {
                        // maxprice and minprice come from the unchanged StepTranfer.skupriceList,
                        // not the reshaped source.
                        maxprice = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                        minprice = StepTranfer.skupriceList.Min(x => decimal.Parse(x.price));
                    }
                    // CC1 is the original price spread, so SKU prices 30 and 50 give 20. It is
                    // used only by the bPriceCek limit.
                    decimal CC1 = decimal.Round(maxprice - minprice, 2);

                    // basePrice seeds mxx1. It is the highest SKU price, or priceText with
                    // qualityText as stock when there are no SKU prices. A parse failure leaves it
                    // at zero.
                    decimal basePrice = 0;
                    if (StepTranfer.skupriceList.Count > 0)
                    {
                        basePrice = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                    }
                    else
                    {
                        try
                        {
                            basePrice = decimal.Parse(StepTranfer.priceText);
                            icountque = int.Parse(StepTranfer.qualityText);
                        }
                        catch
                        {
                        }
                    }
                    // The markup price * ipriceCS + ipriceJS is applied only when the result stays
                    // above zero. Example: 50 * 1.2 + 3 = 63.00.
                    if (basePrice * csvIndex.ipriceCS + csvIndex.ipriceJS > decimal.Zero)
                    {
                        basePrice = basePrice * csvIndex.ipriceCS + csvIndex.ipriceJS;
                    }
                    mxx1 = decimal.Round(basePrice, 2);

                    // a1 makes sure that only the first SKU whose price equals minprice uses the
                    // _Min multiplier and offset.
                    bool a1 = false;
                    if (source != null)
                    {
                        // With no combinations, the stock is qualityText, or 1000 when qualityText
                        // is not a number.
                        if (priceList.Count == 0)
                        {
                            try
                            {
                                icountque = int.Parse(StepTranfer.qualityText);
                            }
                            catch
                            {
                                icountque = 1000;
                            }
                        }

                        foreach (List<string> subRange in priceList)
                        {
                            if (source.Any(p => p.listSkuAttr.All(x => subRange.Contains(x))))
                            {
                                // tempsk is the first entry whose attributes are all in the
                                // combination; the merge above leaves at most one.
                                SkuPrice tempsk = source.FirstOrDefault(p => p.listSkuAttr.All(x => subRange.Contains(x)));

                                // tempstr becomes the sku_val_key: each "pid:vid" is written as
                                // "$prop_pid:vid$", with the prefix added only when missing.
                                // Example: ["10:1", "20:5"] gives "$prop_10:1$$prop_20:5$" and the
                                // entries "prop_10":{"value":"1","text":""} and
                                // "prop_20":{"value":"5","text":""}.
                                string tempstr = "";
                                List<string> SKUsubArray = new List<string>();
                                foreach (string subtemp in tempsk.listSkuAttr)
                                {
                                    string[] rTemp = subtemp.Split(new char[] { ':' });
                                    if (!rTemp[0].Contains("prop_"))
                                    {
                                        tempstr = tempstr + "$prop_" + subtemp + "$";
                                    }
                                    else
                                    {
                                        tempstr = tempstr + "$" + subtemp + "$";
                                    }
                                    SKUsubArray.Add("\"prop_" + rTemp[0] + "\":{\"value\":\"" + rTemp[1] + "\",\"text\":\"\"}");
                                }
                                // Full pricing applies only when every attribute of the entry
                                // exists in some SKU group. Otherwise the else branch below sends
                                // the SKU with quantity 0.
                                if (tempsk.listSkuAttr.All(x => StepTranfer.skulist_all.Any(y => y.Any(k => k.attribute == x))))
                                {

                                    decimal price = 0;

                                    // Example: with minprice 30, ipriceCS_Min 1.1 and ipriceJS_Min
                                    // 0, the first cheapest SKU costs 33, while the others use
                                    // ipriceCS and ipriceJS.
                                    if (decimal.Parse(tempsk.price) == minprice && a1 == false)
                                    {
                                        a1 = true;
                                        price = decimal.Parse(tempsk.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
                                    }
                                    else
                                    {
                                        price = decimal.Parse(tempsk.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    }

                                    // A non-positive marked-up price drops the offset and keeps
                                    // only the multiplier.
                                    if (price <= decimal.Zero)
                                    {
                                        price = decimal.Parse(tempsk.price) * csvIndex.ipriceCS;
                                    }


                                    // Stock is capped at 100000 per SKU, and the price is rounded
                                    // to two places before it is compared with mxx1.
                                    int num = int.Parse(tempsk.num) > 100000 ? 100000 : int.Parse(tempsk.num);
                                    price = decimal.Round(price, 2);

                                    // mxx1 starts from the first in-stock SKU when it is still
                                    // zero and then moves down to any cheaper in-stock price.
                                    // Zero-stock SKUs never lower it.
                                    if (mxx1 == decimal.Zero && num > 0)
                                    {
                                        mxx1 = decimal.Round(price, 2);
                                    }

                                    if (mxx1 > price && num > 0)
                                    {
                                        mxx1 = decimal.Round(price, 2);
                                    }

                                    if (num == 0)
                                    {
                                        #region 如果库存为0

                                        // Zero-stock SKUs are priced from the lowest price in
                                        // source with the regular markup, dropping the offset if
                                        // the result is not positive.
                                        price = source.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                        if (price <= decimal.Zero)
                                        {
                                            price = source.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS;
                                        }

                                        #endregion
                                    }

                                    // A fixPrice that can be parsed overrides every computed price
                                    // and also sets mxx1, even when stock is zero. A value that
                                    // cannot be parsed is ignored.
                                    if (!string.IsNullOrEmpty(tempsk.fixPrice))
                                    {
                                        #region 如果sku含有指定价格
                                        try
                                        {
                                            price = decimal.Parse(tempsk.fixPrice);
                                            mxx1 = price;
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        #endregion
                                    }

                                    // bPriceCek limits how far the listing price may sit below the
                                    // marked-up maximum: at most CC1. Example: max 50, min 30 (CC1
                                    // 20), ipriceCS 1.2 and ipriceJS 0 give bbb0 60. If mxx1 is
                                    // 30, the gap 30 exceeds 20, so mxx1 and this SKU's price both
                                    // become 40.
                                    if (bPriceCek)
                                    {
                                        decimal bbb0 = maxprice * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                        bbb0 = decimal.Round(bbb0, 2);
                                        if (bbb0 - mxx1 > CC1 && num > 0)
                                        {
                                            mxx1 = bbb0 - CC1;
                                            price = bbb0 - CC1;
                                            // A limited price at or below zero is replaced by 0.1.
                                            if (mxx1 <= decimal.Zero)
                                            {
                                                mxx1 = (decimal)0.1;
                                                price = (decimal)0.1;
                                            }

                                        }

                                        // Under bPriceCek, a zero-stock SKU is priced at the
                                        // marked-up maximum bbb0.
                                        if (num == 0)
                                        {
                                            price = bbb0;
                                        }
                                    }



                                    icountque = icountque + num;
                                    // bSaveInt truncates toward zero, so 39.99 becomes 39, for
                                    // both this SKU and the listing price.
                                    if (bSaveInt)
                                    {
                                        mxx1 = (int)mxx1;
                                        price = (int)price;
                                    }
                                    // Each SKU object carries sku_val_key, price, quantity and the
                                    // prop_ value entries built above.
                                    skupricearray.Add("{\"sku_val_key\":\"" + tempstr + "\",\"price\":\"" + Convert.ToString(price) + "\",\"quantity\":\"" + num + "\"," + Program.Join(SKUsubArray, ",") + "}");

                                }
                                else
                                {
                                    // SKUs whose attributes are not all in a SKU group are still
                                    // sent, with the regular markup and quantity 0. They do not
                                    // add to icountque, and only a fixPrice changes mxx1.
                                    decimal price = decimal.Parse(tempsk.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;

                                    if (!string.IsNullOrEmpty(tempsk.fixPrice))
                                    {
                                        #region 如果sku含有指定价格
                                        try
                                        {
                                            price = decimal.Parse(tempsk.fixPrice);
                                            mxx1 = price;
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        #endregion
                                    }
                                    if (price <= decimal.Zero)
                                    {
                                        price = decimal.Parse(tempsk.price) * csvIndex.ipriceCS;
                                    }

                                    if (bSaveInt)
                                    {
                                        mxx1 = (int)mxx1;
                                        price = (int)price;
                                    }

                                    skupricearray.Add("{\"sku_val_key\":\"" + tempstr + "\",\"price\":\"" + Convert.ToString(price) + "\",\"quantity\":\"" + "0" + "\"," + Program.Join(SKUsubArray, ",") + "}");

                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch runs only when source is null.
                        icountque = 1000;
                    }
                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }
                    #endregion

                    listTe.RemoveAt(0);
                    string desc = "";

                    // thfPath1 is an array copy of listItemImages, so the five-image shuffle below
                    // reorders the copy and not the caller's list.
                    string[] thfPath1 = listItemImages.ToArray();

                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }

                    if (tuMessage.IndexOf("many") != -1)
                    {
                        return "";
                    }
                    #region 描述图片初始化
                    List<string> tempMobile = new List<string>();

                    try
                    {
                        // Mobile description images come from the files in StepTranfer.wDesPath
                        // through getFiles and are then passed through SetMobileImages2.
                        getFiles(new DirectoryInfo(StepTranfer.wDesPath), ref tempMobile, false, -1);
                        if (tempMobile.Count == 0)
                        {
                            // When the folder yields no files, SetMobileImages builds the list
                            // from listItemImages instead.
                            SetMobileImages(listItemImages, ref tempMobile);
                        }
                        else
                        {
                            List<string> tempMoble2 = new List<string>();
                            SetMobileImages2(tempMobile, ref tempMoble2);
                            tempMobile = tempMoble2;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion
                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }
                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }
                    List<string> pic_Mobile = new List<string>();
                    #region 描述mobile

                    // ge counts every mobile image, including skipped ones.
                    int ge = 0;

                    foreach (string picdata1 in tempMobile)
                    {
                        ge++;
                        // Before the comparison with delete_Sj_Desc, "wdes" in the path is
                        // replaced by "des", so a path containing "wdes" is matched in its "des"
                        // form.
                        if (delete_Sj_Desc.Contains(picdata1.Replace("wdes", "des")))
                        {
                            continue;
                        }
                        string cm77 = "";
                        FileInfo fi = new FileInfo(picdata1);
                        if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fi.Name))
                        {
                            cm77 = dicLocal_Remote[StepTranfer.outid + ":" + fi.Name];
                        }
                        else
                        {
                            if (bgWW_Pic.CancellationPending)
                            {
                                break;
                            }
                            // A true fifth argument marks these as mobile description uploads. The
                            // URL is kept only if HttpUploadFile_TDYZ_NotTD accepts its "TB…jpg"
                            // part.
                            cm77 = HttpUploadFile_JB(picdata1, ref tuMessage, ref cc, iUTimeSpan, true, StepTranfer.catid, false);
                            if (cm77 != "")
                            {
                                if (HttpUploadFile_TDYZ_NotTD(r2.Match(cm77).Value, StepTranfer.catid, ref tuMessage))
                                {
                                    try
                                    {
                                        // A record in the form "outid:name@@url##" is appended to
                                        // filePath only when ge exceeds 10000.
                                        if (ge > 10000)
                                        {
                                            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.UTF8))
                                            {
                                                sw.Write(StepTranfer.outid + ":" + fi.Name + "@@" + cm77 + "##");
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    cm77 = "";
                                }
                            }
                        }

                        // A rate-limit or "过期" reply stops the loop, and the check after it
                        // returns an empty result.
                        if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                        {
                            break;
                        }

                        // Each accepted URL becomes an image entry for descForMobile and an img
                        // tag with a fixed 800px width for the PC description. Both use quotes
                        // escaped for embedding in JSON.
                        if (cm77 != "")
                        {
                            pic_Mobile.Add("{\"type\":\"image\",\"value\":\"" + cm77 + "\"}");
                            desc = desc + "<img style=\\\"width: 800.0px;\\\" src=\\\"" + cm77 + "\\\" align=\\\"absmiddle\\\">";
                        }


                    }
                    // desc_sj goes after all images, so the GUID span always ends the description.
                    desc = desc + desc_sj;
                    #endregion
                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }

                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }

                    #region 描述pc

                    // With bNoDesc 2, or with no mobile images at all, the PC description is
                    // rebuilt from the item images using max-width and the mobile-based HTML is
                    // discarded. descForMobile keeps its entries.
                    if (bNoDesc == 2 || tempMobile.Count == 0)
                    {
                        desc = "";

                        int pic_index2 = 0;

                        // bLXFiveImage shuffles only the first five item images among themselves
                        // and leaves the rest in order. For example, images 1 to 7 might become 3,
                        // 1, 5, 2, 4, 6, 7.
                        if (bLXFiveImage)
                        {
                            List<string> listTempLXFiveImage = thfPath1.Take(5).ToList();
                            listTempLXFiveImage = listTempLXFiveImage.OrderBy(x => Guid.NewGuid()).ToList();
                            for (int iFiveImage = 0; iFiveImage < listTempLXFiveImage.Count; iFiveImage++)
                            {
                                thfPath1[iFiveImage] = listTempLXFiveImage[iFiveImage];
                            }
                        }


                        foreach (string picdata1 in thfPath1)
                        {
                            pic_index2++;
                            // Unlike the mobile loop, these paths are compared with delete_Sj_Desc
                            // unchanged.
                            if (delete_Sj_Desc.Contains(picdata1))
                            {
                                continue;
                            }
                            string cm77 = "";
                            FileInfo fi = new FileInfo(picdata1);
                            // Same cache reuse as above. A cached URL skips both the upload and
                            // the HttpUploadFile_TDYZ_NotTD check.
                            if (dicLocal_Remote.ContainsKey(StepTranfer.outid + ":" + fi.Name))
                            {
                                cm77 = dicLocal_Remote[StepTranfer.outid + ":" + fi.Name];
                            }
                            else
                            {
                                if (bgWW_Pic.CancellationPending)
                                {
                                    break;
                                }
                                cm77 = HttpUploadFile_JB(picdata1, ref tuMessage, ref cc, iUTimeSpan, false, StepTranfer.catid, false);
                                // A rejected upload clears the URL so that image is left out of
                                // the description.
                                if (HttpUploadFile_TDYZ_NotTD(r2.Match(cm77).Value, StepTranfer.catid, ref tuMessage))
                                {
                                    try
                                    {
                                        // A cache record is written to filePath only when
                                        // pic_index2 exceeds 100000.
                                        if (pic_index2 > 100000)
                                        {
                                            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.UTF8))
                                            {
                                                sw.Write(StepTranfer.outid + ":" + fi.Name + "@@" + cm77 + "##");
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    cm77 = "";
                                }
                            }


                            // A rate-limit or "过期" reply ends the loop. The description keeps the
                            // images gathered so far, and the check after it returns an empty
                            // result.
                            if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                            {
                                break;
                            }

                            if (cm77 != "")
                            {

                                desc = desc + "<img style=\\\"max-width: 800.0px;\\\" src=\\\"" + cm77 + "\\\" align=\\\"absmiddle\\\">";
                            }

                        }

                        // desc_sj ends the rebuilt PC description as well.
                        desc = desc + desc_sj;
                    }
                    #endregion

                    if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    {
                        return "";
                    }

                    if (bgWW_Pic.CancellationPending)
                    {
                        return "";
                    }
                    #region 描述
                    // bNoDesc 0 uses the caller's strDesc as the whole description. When
                    // GetRealLength is under 10, a fixed greeting is appended, so the description
                    // is never empty in this mode.
                    if (bNoDesc == 0)
                    {
                        desc = strDesc;
                        if (GetRealLength(desc) < 10)
                        {
                            desc = desc + "欢迎下次光临哦...";
                        }
                        desc = desc + desc_sj;
                    }

                    // bNoDesc 1 with bLXFiveImage shuffles the first five mobile image entries in
                    // place and rebuilds desc from them.
                    if (bNoDesc == 1)
                    {
                        if (bLXFiveImage)
                        {
                            List<string> list_Desc_Mobile = pic_Mobile.Take(5).ToList();
                            list_Desc_Mobile = list_Desc_Mobile.OrderBy(x => Guid.NewGuid()).ToList();
                            for (int iFiveImage = 0; iFiveImage < list_Desc_Mobile.Count; iFiveImage++)
                            {
                                pic_Mobile[iFiveImage] = list_Desc_Mobile[iFiveImage];
                            }
                            desc = "";
                            // r3 extracts each URL, 2 to 301 characters without quotes, from the
                            // "value" field of an image entry.
                            Regex r3 = new Regex(@"""value"":""(.[^""]{1,300})""}");
                            foreach (var pic_MobileTemp in pic_Mobile)
                            {
                                if (r3.IsMatch(pic_MobileTemp))
                                {
                                    // The rebuilt tags use the same fixed 800px width as the
                                    // mobile loop, in the new order.
                                    desc = desc + "<img style=\\\"width: 800.0px;\\\" src=\\\"" + r3.Match(pic_MobileTemp).Groups[1].Value + "\\\" align=\\\"absmiddle\\\">";
                                }
                            }
                            desc = desc + desc_sj;
                        }
                    }
                    #endregion

                    // Each non-empty line of strHtml becomes a text entry placed ahead of the
                    // images in descForMobile.
                    List<string> strHtmlMobile = strHtml.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                    List<string> listTempMobile = new List<string>();
                    foreach (var sgf22 in strHtmlMobile)
                    {
                        // Quotes are escaped and stray newlines removed so the text fits inside a
                        // JSON string.
                        listTempMobile.Add("{\"type\":\"text\",\"value\":\"" + sgf22.Replace("\"", "\\\"").Replace("\n", "") + "\"}");
                    }

                    if (listTempMobile.Count > 0)
                    {
                        pic_Mobile.InsertRange(0, listTempMobile);
                    }
                    // With no SKU price entries at all, mxx1 is the marked-up priceText and the
                    // stock is qualityText. A parse failure keeps the earlier values.
                    if (source.Count == 0)
                    {
                        try
                        {
                            mxx1 = decimal.Parse(StepTranfer.priceText);
                            mxx1 = mxx1 * csvIndex.ipriceCS + csvIndex.ipriceJS;
                            if (mxx1 <= decimal.Zero)
                            {
                                mxx1 = decimal.Parse(StepTranfer.priceText) * csvIndex.ipriceCS;
                            }


                            icountque = int.Parse(StepTranfer.qualityText);
                        }
                        catch
                        {
                        }
                    }

                    // A payload is built only when the price is not negative, at least one main
                    // image was uploaded and the description is not empty. Otherwise strJson stays
                    // empty and only the error markers below are added.
                    if (mxx1 >= decimal.Zero && ulist.Count > 0 && desc != "")
                    {

                        if (bSaveInt)
                        {
                            // With bSaveInt, the listing price is truncated to an integer like the
                            // SKU prices.
                            mxx1 = (int)mxx1;
                        }

                        #region base raw
                        string catid = "";
                        // The outerId base depends on iHH: 0 gives "tb-" plus outid with quotes
                        // removed, 1 gives strHH, and any other value leaves it empty before
                        // sjmb_sj.
                        switch (iHH)
                        {
                            case 0:
                                catid = "tb-" + outid.Replace("\"", "").Replace("\"", "");
                                break;
                            case 1:
                                catid = strHH;
                                break;
                            default:
                                break;
                        }

                        string title1 = title;
                        List<string> proList = new List<string>();
                        // Every element of proList is a finished "key":value fragment joined with
                        // commas, so the caller's listAttr entries must already be in that form.
                        proList.Add("\"stuffStatus\":5");
                        proList.Add("\"title\":\"" + title1.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                        proList.AddRange(listAttr);

                        if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
                        {
                            // The qualification block is added only when StepTranfer.strCCCCode is
                            // not empty.
                            proList.Add("\"qualification\":{\"var_org_auth_tri_c_code\":\"" + StepTranfer.strCCCCode + "\"}");
                        }
                        bool bbbhavexx = false;

                        if (ulist.Count > 0)
                        {
                            // strVideo is inserted as it is after the image array, so it must be a
                            // "key":value fragment.
                            if (strVideo != "")
                            {
                                proList.Add("\"multiMedia\":{\"image\":[" + Program.Join(loadlist, ",") + "]," + strVideo + "}");
                            }
                            else
                            {
                                proList.Add("\"multiMedia\":{\"image\":[" + Program.Join(loadlist, ",") + "]}");
                            }
                        }

                        // The prop_ blocks and saleprop_custom are joined into one fragment.
                        if (SKUsubstringarray.Count > 0)
                        {
                            proList.Add(Program.Join(SKUsubstringarray, ","));
                        }

                        string outidtemp = catid + sjmb_sj;

                        // The outerId is cut to 64 GetRealLength units when GetRealLength exceeds 64.
                        if (GetRealLength(outidtemp) > 64)
                        {
                            outidtemp = CutByteString(outidtemp, 64);
                        }

                        if (bbbhavexx)
                        {
                            proList.Add("\"price\":\"" + mxx1 + "\",\"outerId\":\"" + outidtemp + "\"");
                        }
                        else
                        {
                            proList.Add("\"price\":\"" + mxx1 + "\",\"outerId\":\"" + outidtemp + "\"");

                        }
                        string txt1 = strHtml;
                        // The PC description starts with strHtml with every "img" and "src"
                        // removed, CRLF turned into <br/>, tabs and bare newlines dropped and
                        // quotes replaced by &quot;. The image HTML and desc_sj follow.
                        proList.Add("\"descForPC\":\"" + txt1.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "") + desc + "\"");

                        bool envienSp = true;
                        // The sku array is written only when SKU combinations exist. With an empty
                        // source the item is sent as a single-price listing.
                        if (source.Count == 0)
                        {
                            envienSp = false;
                        }


                        if (skupricearray.Count > 0 && envienSp)
                        {
                            proList.Add("\"sku\":[" + Program.Join(skupricearray, ",") + "]");
                        }
                        string str11 = "";
                        // strStartType "0" and "2" are passed on as they are. Any other value
                        // schedules the start at wdt plus wTimeSpan seconds, formatted "yyyy-MM-dd
                        // HH:mm:ss".
                        if (csvIndex.strStartType == "0")
                        {
                            str11 = "{\"startType\":0}";
                        }
                        else if (csvIndex.strStartType == "2")
                        {
                            str11 = "{\"startType\":2}";
                        }
                        else
                        {
                            wdt = wdt.AddSeconds(wTimeSpan);
                            str11 = "{\"startType\":1,\"settingTime\":\"" + wdt.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
                        }

                        // bDelivery adds deliverWay and a deliverTemplate written as the marker
                        // ###localState@@localCity### rather than a JSON value, so the text is not
                        // valid JSON while that marker is present.
                        if (bDelivery)
                        {
                            proList.Add("\"quantity\":" + icountque + ",\"deliverWay\":[1],\"deliverTemplate\":###" + StepTranfer.localState + "@@" + StepTranfer.localCity + "###,\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + str11 + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid);
                        }
                        else
                        {
                            proList.Add("\"quantity\":" + icountque + ",\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + str11 + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid);
                        }

                        // Any strArea other than "中国" marks the stock as held abroad in that
                        // country.
                        if (strArea != "中国")
                        {
                            proList.Add("\"purchaseLocation\":{\"isGlobalStock\":\"true\",\"globalStock\":{\"stockCountry\":\"" + strArea + "\",\"stockType\":2}},\"departurePlace\":{\"isOverseas\":\"false\"}");
                        }

                        if (pic_Mobile.Count > 0)
                        {
                            proList.Add("\"descForMobile\":[" + Program.Join(pic_Mobile, ",") + "]");
                        }


                        // fl is inserted as it is inside the shopCats array brackets.
                        if (!string.IsNullOrEmpty(fl))
                        {
                            proList.Add("\"shopCats\":[" + fl + "]");
                        }

                        // The fragments are wrapped in one pair of braces. Error markers appended
                        // later follow the closing brace.
                        strJson = "{" + Program.Join(proList, ",") + "}";
                        #endregion
                    }

                    // A zero listing price appends "error:价格为0-" to strJson, which may still hold
                    // a full payload, and writes a second payload to a daily err_ file.
                    if (mxx1 == decimal.Zero)
                    {
                        strJson += "error:价格为0-";
                        string errCatid = "";
                        switch (iHH)
                        {
                            case 0:
                                errCatid = "tb-" + outid.Replace("\"", "").Replace("\"", "");
                                break;
                            case 1:
                                errCatid = strHH;
                                break;
                            default:
                                break;
                        }

                        string errTitle = StepTranfer.title;
                        List<string> errList = new List<string>();
                        errList.Add("\"stuffStatus\":5");
                        errList.Add("\"title\":\"" + errTitle.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                        // The second payload repeats the main fields in a different order, always
                        // includes the delivery template, and adds descEditorType.
                        errList.AddRange(listAttr);
                        if (strArea != "中国")
                        {
                            errList.Add("\"purchaseLocation\":{\"isGlobalStock\":\"true\",\"globalStock\":{\"stockCountry\":\"" + strArea + "\",\"stockType\":2}},\"departurePlace\":{\"isOverseas\":\"false\"}");
                        }
                        if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
                        {
                            errList.Add("\"qualification\":{\"var_org_auth_tri_c_code\":\"" + StepTranfer.strCCCCode + "\"}");
                        }
                        if (loadlist.Count > 0)
                        {
                            if (strVideo != "")
                            {
                                errList.Add("\"multiMedia\":{\"image\":[" + Program.Join(loadlist, ",") + "]," + strVideo + "}");
                            }
                            else
                            {
                                errList.Add("\"multiMedia\":{\"image\":[" + Program.Join(loadlist, ",") + "]}");
                            }
                        }
                        if (SKUsubstringarray.Count > 0)
                        {
                            errList.Add(Program.Join(SKUsubstringarray, ","));
                        }
                        errList.Add("\"price\":\"" + mxx1 + "\",\"outerId\":\"" + errCatid + sjmb_sj + "\",\"descEditorType\":{\"pc\":0,\"mobile\":0}");
                        string errHtml = strHtml;
                        // Here single quotes are turned into backslash-quote and double quotes are
                        // left unchanged, unlike the main payload's &quot;.
                        errList.Add("\"descForPC\":\"" + errHtml.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("'", "\\\"") + desc + "\"");
                        if (skupricearray.Count > 0 && source.Count != 0)
                        {
                            errList.Add("\"sku\":[" + Program.Join(skupricearray, ",") + "]");
                        }
                        string errStartTime = "";
                        if (csvIndex.strStartType == "0")
                        {
                            errStartTime = "{\"startType\":0}";
                        }
                        else if (csvIndex.strStartType == "2")
                        {
                            errStartTime = "{\"startType\":2}";
                        }
                        else
                        {
                            wdt = wdt.AddSeconds(wTimeSpan);
                            errStartTime = "{\"startType\":1,\"settingTime\":\"" + wdt.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
                        }
                        errList.Add("\"quantity\":" + icountque + ",\"deliverWay\":[1],\"deliverTemplate\":###" + StepTranfer.localState + "@@" + StepTranfer.localCity + "###,\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + errStartTime + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid);
                        if (pic_Mobile.Count > 0)
                        {
                            errList.Add("\"descForMobile\":[" + Program.Join(pic_Mobile, ",") + "]");
                        }
                        if (!string.IsNullOrEmpty(fl))
                        {
                            errList.Add("\"shopCats\":[" + fl + "]");
                        }

                        // The file name joins year, month and day without zero padding, in the
                        // application's startup folder.
                        string errPath = Application.StartupPath + "\\err_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + ".txt";
                        try
                        {
                            if (!File.Exists(errPath))
                            {
                                File.Create(errPath).Close();
                            }
                            using (StreamWriter sw = new StreamWriter(errPath, true, Encoding.UTF8))
                            {
                                // Each zero-price payload is appended with no separator between
                                // entries. A write failure is ignored.
                                sw.Write("{" + Program.Join(errList, ",") + "}");
                            }
                        }
                        catch
                        {
                        }
                    }

                    // A tuMessage containing "容量不足" appends that error marker.
                    if (tuMessage.IndexOf("容量不足") != -1)
                    {
                        strJson += "error:容量不足-";
                    }
                    if (tuMessage.IndexOf("容量不足") != -1)
                    {
                        strJson += "error:容量不足-";
                    }
                    // No uploaded main image and an empty description each add their own marker,
                    // so the caller can find several "error:" markers after the JSON.
                    if (loadlist.Count == 0)
                    {
                        strJson += "error:主图数量为0-";
                    }
                    if (desc == "")
                    {
                        strJson += "error:描述为空！";
                    }
                }


            }
            catch (Exception exi)
            {
                // An inner failure stores the stack trace in tuMessage and returns an empty
                // string, not an error marker.
                tuMessage = exi.StackTrace;
                return "";
            }
            #endregion

            // Any "##HH##" in the assembled text, which can only come from the inputs joined into
            // it, becomes strNew.
            if (strJson.Contains("##HH##"))
            {
                strJson = strJson.Replace("##HH##", strNew);
            }
            rs = strJson;


        }
        catch (Exception exc)
        {
            // An outer failure returns "error:" plus the stack trace and also stores the trace in
            // tuMessage.
            tuMessage = exc.StackTrace;
            rs = "error:" + exc.StackTrace;
        }

        return rs;
    }
}
