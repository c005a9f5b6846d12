/*
 * Builds one marketplace listing as a hand-assembled JSON string from a copied product held in a
 * StepTranferEntity. First it picks a rotating main image and a random code. Then it turns each
 * SKU group into sale-property JSON and takes the cartesian product of the groups' attribute
 * values to get every SKU combination. It fills in missing prices, applies the CsvIndex
 * multipliers and offsets, and caps stock. Title, attributes, media, description, SKU and delivery
 * fragments are then joined into the final object. Throughout, the worker's CancellationPending
 * flag and the shared tuMessage text are polled, and either one ends the method with an empty
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Windows.Forms;
using DraroRo;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using System.Diagnostics;
using System.IO.Ports;
using System.Management;
using System.Web;
using System.Data;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Web.Script.Serialization;
public static partial class Helper
{


/// <summary>
/// Returns the listing JSON, or "" when cancelled, rate-limited or on an internal exception, or
/// "error:" plus a stack trace from the outer handler. tuMessage is both read, as a status from
/// earlier steps, and written, with the stack trace on failure. listFirst_Used is changed in place
/// to rotate main images across calls, and the shared strCCGroupName and listCC are reset first.
/// Many parameters are not read by this body.
/// </summary>
public static string LB_1688_Step2_end_upload_Json_FromUrl_JX4_Test(bool bDelivery, string strImagepath, bool bSaveInt, string strArea, int iUTimeSpan, string strVideo, string fl, int iHH, string strHH, string strHtml, List<string> listFirst_Used, List<string> listFive_Used, List<Sku_Name_Similar> listSku_Similar, bool bOtherBrand, List<SubProp_Item> listSubItem, DraroRo.tb.Rootobject tobj, StepTranferEntity StepTranfer, List<string> listAttr, CsvIndex csvIndex, int bPP, bool bHH, string strGroupName, bool bFourImg, ref  string tuMessage, List<string> listItemImages, bool bMDesc, Dictionary<string, string> dicLocal_Remote, string filePath, int bNoDesc = 1, string strDesc = "", bool bLXFiveImage = false, bool bDesc_Delete_SJ = false, bool bSJMB_SJ = false, bool bDesc_OnlyM = false, bool bSKU_Delete_SJ = false, decimal iPriceJJ = 0, List<string> pstrFirstImg = null, List<string> pstrFiveImg = null, bool bPriceCek = false)
{
    string strResult;
    try
    {
        Random ran = new Random();        
        List<string> lstLetter = new List<string>();
        lstLetter.Add("A");
        lstLetter.Add("B");
        lstLetter.Add("C");
        lstLetter.Add("D");
        lstLetter.Add("E");
        lstLetter.Add("F");
        lstLetter.Add("G");
        lstLetter.Add("H");
        lstLetter.Add("I");
        lstLetter.Add("J");
        lstLetter.Add("K");
        lstLetter.Add("L");
        lstLetter.Add("M");
        lstLetter.Add("N");
        lstLetter.Add("O");
        lstLetter.Add("P");
        lstLetter.Add("Q");
        lstLetter.Add("R");
        lstLetter.Add("S");
        lstLetter.Add("T");
        lstLetter.Add("U");
        lstLetter.Add("V");

        // Shuffles the 22 letters A to V by random GUID keys and keeps the first, so every letter
        // is equally likely.
        string s = lstLetter.OrderBy(x => Guid.NewGuid()).ToList()[0];
        // Random.Next excludes its upper bound, so this is 10 to 89 and strHH1 is a letter plus
        // two digits, for example "K37".
        int iLetterDelay = ran.Next(10, 90);
        string strHH1 = (s + iLetterDelay.ToString());

        // Extends the code with a dash and a number from 1 to 909, for example "K37-512". It
        // replaces every "##HH##" marker in the finished JSON just before returning.
        string strHH2 = strHH1 + "-" + (ran.Next(1, 910)).ToString();


        strResult = "";
        // Shared static state is cleared here so values from a previous listing cannot leak into
        // this one.
        strCCGroupName = "";

        listCC.Clear();

        string strMainImage = strImagepath;

        List<string> ls_first = new List<string>();
        // Copies the caller's list, so the filtering and shuffling below never reorder
        // pstrFirstImg itself.
        ls_first = pstrFirstImg != null ? pstrFirstImg.ToList() : null;
        // A preferred main image is only chosen when candidates were passed and the product has
        // item images.
        if (ls_first != null && StepTranfer.itemimages.Count > 0 && ls_first.Count > 0)
        {

            // Drops images already used in earlier calls and shuffles the rest. For example, with
            // candidates [a,b,c] and used [a], the pick is b or c at random.
            ls_first = ls_first.Where(x => listFirst_Used.Contains(x) == false).OrderBy(x => Guid.NewGuid()).ToList();
            // Once every candidate has been used, the used list is emptied and the full set
            // becomes available again, so images rotate in cycles.
            if (ls_first == null || ls_first.Count == 0)
            {
                listFirst_Used.Clear();
                ls_first = pstrFirstImg.Where(x => listFirst_Used.Contains(x) == false).OrderBy(x => Guid.NewGuid()).ToList();
            }
            // An empty first entry leaves strMainImage at strImagepath and records nothing as
            // used.
            if (ls_first[0] != "")
            {
                strMainImage = ls_first[0];
                listFirst_Used.Add(strMainImage);
            }
           
        }



        // A fresh GUID inside a white-text span goes at the end of the description, so each
        // generated description differs. The quotes are already backslash-escaped because this
        // text is appended after the description's own quote escaping.
        string strEndText = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid().ToString() + "</span>";
        // Maps each original "pid:vid" attribute to "pid:mapped value" when getSkuName4 finds a
        // match. Only the first mapping per attribute is kept.
        Dictionary<string, string> dicSkuAttr = new Dictionary<string, string>();

        var strStartTime = csvIndex.strStartTime;
        var strTimeSpan = csvIndex.strTimeSpan;

        List<int> ranNums = new List<int>();
        for (int i = 10; i < 999; i++)
        {
            ranNums.Add(i);
        }

        try
        {
            Dictionary<string, System.Collections.Generic.List<KeyValuePair<string, string>>> dicValue = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<KeyValuePair<string, string>>>();

            var attributteList = StepTranfer.attributteList;

            string strTitle = StepTranfer.title;

            string strStepDesc = StepTranfer.desc;
            List<string> listimg = new List<string>();
            listimg.Add(strImagepath);


            var listColor = StepTranfer.colorlist;

            string strOutId = StepTranfer.outid;



            List<string> list_img_notwhite = new List<string>();
            string strLast255 = "";
            // With an empty title nothing is built, and the method returns the empty strResult,
            // after a possible "##HH##" replacement that cannot apply.
            if (strTitle != "")
            {
                Regex regex = new Regex("TB(.[^/]{1,50}).jpg");



                List<string> listSKuImages = new List<string>();
                List<string> listNew_Img_Base64 = new List<string>();

                if (bgWW_Pic.CancellationPending)
                {
                    // Cancellation is checked between stages and always returns an empty string,
                    // never a partial payload.
                    return "";
                }
                //主图
                listSKuImages.Add("{\"url\":\"" + strImagepath + "\",\"major\":true,\"position\":0}");

                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                // tuMessage is filled by other steps. A rate-limit or expiry text there aborts the
                // listing with an empty result.
                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                {
                    return "";
                }

                List<string> listSaleAttr = new List<string>();
                System.Collections.Generic.List<string> listSalePro = new System.Collections.Generic.List<string>();
                List<List<string>> list_multi_SaleAttr = new List<List<string>>();
                System.Collections.Generic.List<string> skuImages = new System.Collections.Generic.List<string>();
                List<string> listSaleProCustum = new List<string>();
                //获取自定义属性

                if (StepTranfer.skulist_all != null)
                {
                    List<string> listAllSKuName = new List<string>();
                    foreach (var skulist in StepTranfer.skulist_all)
                    {
                        List<string> listSaleItems = new List<string>();
                        List<string> listSaleValue = new List<string>();
                        List<string> listSkuCus = new List<string>();
                        string strSKuCusId = "";
                        string strSKuCusName = "";
                        string strOldCatId = "";
                        // Within one group, the loop fills listSaleValue with distinct attributes
                        // for the combination step. It also fills either listSkuCus, for custom
                        // properties, or listSaleItems, for standard ones.
                        foreach (SkuEntity subsku in skulist)
                        {
                            string singleSKuName = subsku.skuName;
                            // When remarks exist, skuName2 is used as the display name instead of
                            // skuName.
                            if (!string.IsNullOrEmpty(subsku.remarks))
                            {
                                singleSKuName = subsku.skuName2;
                            }
                            bool bnalipay = false;
                            bool bMc = false;
                            // bnalipay marks the one property id compared here and bMc marks a
                            // value id containing a dash. Together they decide whether an item is
                            // sent with "custom":false.
                            if (subsku.attribute.Split(':')[0] == "1627207")
                            {
                                bnalipay = true;
                            }
                            if (subsku.attribute.Split(':')[1].Contains("-"))
                            {
                                bMc = true;
                            }


                            if (!listSaleValue.Contains(subsku.attribute))
                            {
                                listSaleValue.Add(subsku.attribute);
                            }
                            // A dash in the property id marks a custom property. Its name and id
                            // are taken from the last such SKU in the group, and each value
                            // becomes a text/value pair.
                            if (subsku.attribute.Split(':')[0].Contains("-"))
                            {
                                strSKuCusName = subsku.name;
                                strSKuCusId = subsku.attribute.Split(':')[0];
                                listSkuCus.Add("{\"text\":\"" + singleSKuName + "\", \"value\":\"" + subsku.attribute.Split(':')[1] + "\"}");
                            }
                            else
                            {
                                // The branches with and without an image path build the same
                                // items. The image branch can stop early on a "many" status and
                                // always sends an empty imgUrl.
                                if (string.IsNullOrEmpty(subsku.imagepath))
                                {
                                    string[] attriutes = subsku.attribute.Split(':');
                                    if (attriutes.Length >= 2)
                                    {
                                        string key = attriutes[0];
                                        strOldCatId = attriutes[0];

                                        string skuName = "";
                                        string strAttr = "";
                                        string strAttr_Alias = "";

                                        // getSkuName4 returns true when it maps the name to a
                                        // known value, filling skuName and strAttr. Similar-name
                                        // entries are only passed when they carry no NRemarks.
                                        if (getSkuName4(singleSKuName, ref skuName, ref strAttr, StepTranfer.catid, subsku.attribute, listSku_Similar.Where(x => x.OAttribute == subsku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                        {
                                            if (!dicSkuAttr.ContainsKey(subsku.attribute))
                                            {
                                                dicSkuAttr.Add(subsku.attribute, attriutes[0] + ":" + strAttr);
                                            }

                                            // Display names must be unique across all groups. A
                                            // clash gets a random leading digit from 0 to 8, for
                                            // example "Blue" becoming "5Blue". The loop then trims
                                            // two characters at a time while the name is over 20
                                            // in real length or still taken. Below 10 it appends
                                            // "_" and strHH1, for example "5Blue_K37", and stops.
                                            if (listAllSKuName.Contains(skuName))
                                            {
                                                skuName = new Random().Next(0, 9) + skuName;
                                                while (GetRealLength(skuName) > 20 || listAllSKuName.Contains(skuName))
                                                {
                                                    if (GetRealLength(skuName) < 10)
                                                    {
                                                        skuName += "_" + strHH1;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        skuName = skuName.Substring(0, skuName.Length - 2).TrimEnd(' ');
                                                    }
                                                }
                                            }
                                            listAllSKuName.Add(skuName);
                                            if (subsku.skuName.Contains("alias"))
                                            {
                                                listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"\",\"alias\":\"" + skuName + "\",\"imgUrl\":\"" + strAttr_Alias + "\"}");
                                            }
                                            else
                                            {
                                                string strRemarks = subsku.remarks;
                                                // When similar entries with NRemarks exist for this
                                                // attribute, the list is shuffled and the first
                                                // match's remark is used, giving a random pick among
                                                // them. The reassignment makes a new list and leaves
                                                // the caller's list unchanged.
                                                if (listSku_Similar.Any(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                {
                                                    listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                    strRemarks = listSku_Similar.Where(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)).First().NRemarks;
                                                }
                                                // Only this combination sends "custom":false.
                                                // Otherwise the mapped value is sent without a
                                                // custom flag.
                                                if (bnalipay && !bMc && !string.IsNullOrEmpty(strRemarks))
                                                {
                                                    listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + strRemarks + "\",\"custom\":false,\"imgUrl\":\"" + strAttr_Alias + "\"}");
                                                }
                                                else
                                                {
                                                    listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + strRemarks + "\",\"imgUrl\":\"" + strAttr_Alias + "\"}");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When no mapping is found, the original value id is
                                            // kept and the item is marked "custom":true. The name
                                            // is made unique as in the mapped branch above.
                                            if (listAllSKuName.Contains(skuName))
                                            {
                                                skuName = new Random().Next(0, 9) + skuName;
                                                while (GetRealLength(skuName) > 20 || listAllSKuName.Contains(skuName))
                                                {
                                                    if (GetRealLength(skuName) < 10)
                                                    {
                                                        skuName += "_" + strHH1;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        skuName = skuName.Substring(0, skuName.Length - 2).TrimEnd(' ');
                                                    }
                                                }
                                            }
                                            listAllSKuName.Add(skuName);

                                            if (subsku.skuName.Contains("alias"))
                                            {
                                                listSaleItems.Add("{\"value\":\"" + attriutes[1] + "\",\"text\":\"\",\"alias\":\"" + skuName + "\",\"imgUrl\":\"" + strAttr_Alias + "\"}");
                                            }
                                            else
                                            {
                                                listSaleItems.Add("{\"value\":\"" + attriutes[1] + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + strAttr_Alias + "\"}");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string strHeaderUrl = "";
                                    if (tuMessage.IndexOf("many") != -1)
                                    {
                                        // Leaves the SKU loop for this group, keeping the items
                                        // built so far. The group is still emitted below.
                                        break;
                                    }
                                    // Records the previous strLast255 value and resets it for each
                                    // imaged SKU.
                                    list_img_notwhite.Add(strLast255);
                                    strLast255 = "";
                                    string[] attriutes = subsku.attribute.Split(':');
                                    if (attriutes.Length >= 2)
                                    {
                                        string key = attriutes[0];
                                        strOldCatId = attriutes[0];

                                        string skuName = "";
                                        string strAttr = "";
                                        if (getSkuName4(singleSKuName, ref skuName, ref strAttr, StepTranfer.catid, subsku.attribute, listSku_Similar.Where(x => x.OAttribute == subsku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList()))
                                        {
                                            if (!dicSkuAttr.ContainsKey(subsku.attribute))
                                            {
                                                dicSkuAttr.Add(subsku.attribute, attriutes[0] + ":" + strAttr);
                                            }

                                            if (listAllSKuName.Contains(skuName))
                                            {
                                                skuName = new Random().Next(0, 9) + skuName;
                                                while (GetRealLength(skuName) > 20 || listAllSKuName.Contains(skuName))
                                                {
                                                    if (GetRealLength(skuName) < 10)
                                                    {
                                                        skuName += "_" + strHH1;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        skuName = skuName.Substring(0, skuName.Length - 2).TrimEnd(' ');
                                                    }
                                                }
                                            }
                                            listAllSKuName.Add(skuName);
                                            // Unlike the branch without an image, this check reads
                                            // the display name (singleSKuName) instead of skuName.
                                            if (singleSKuName.Contains("alias"))
                                            {
                                                listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"\",\"alias\":\"" + skuName + "\",\"imgUrl\":\"" + strHeaderUrl + "\"}");
                                            }
                                            else
                                            {
                                                string strRemarks = subsku.remarks;
                                                if (listSku_Similar.Any(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)))
                                                {
                                                    listSku_Similar = listSku_Similar.OrderBy(x => Guid.NewGuid()).ToList();
                                                    strRemarks = listSku_Similar.Where(x => x.OAttribute == subsku.attribute && !string.IsNullOrEmpty(x.NRemarks)).First().NRemarks;
                                                }
                                                if (bnalipay && !bMc && !string.IsNullOrEmpty(strRemarks))
                                                {
                                                    listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + strRemarks + "\",\"custom\":false,\"imgUrl\":\"" + strHeaderUrl + "\"}");
                                                }
                                                else
                                                {
                                                    listSaleItems.Add("{\"value\":\"" + strAttr + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + strRemarks + "\",\"imgUrl\":\"" + strHeaderUrl + "\"}");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (listAllSKuName.Contains(skuName))
                                            {
                                                skuName = new Random().Next(0, 9) + skuName;

                                                while (GetRealLength(skuName) > 20 || listAllSKuName.Contains(skuName))
                                                {
                                                    if (GetRealLength(skuName) < 10)
                                                    {
                                                        skuName += "_" + strHH1;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        skuName = skuName.Substring(0, skuName.Length - 2).TrimEnd(' ');
                                                    }
                                                }
                                            }
                                            listAllSKuName.Add(skuName);
                                            if (subsku.skuName.Contains("alias"))
                                            {
                                                listSaleItems.Add("{\"value\":\"" + attriutes[1] + "\",\"text\":\"\",\"alias\":\"" + skuName + "\",\"imgUrl\":\"" + strHeaderUrl + "\"}");
                                            }
                                            else
                                            {
                                                listSaleItems.Add("{\"value\":\"" + attriutes[1] + "\",\"text\":\"" + skuName + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + strHeaderUrl + "\"}");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Custom groups go into "saleprop_custom". Standard groups go under the
                        // key "prop_" plus the property id of the last SKU processed. Each group's
                        // attribute list is also queued for the combination step.
                        if (listSkuCus.Count > 0)
                        {
                            listSaleProCustum.Add("{\"text\":\"" + strSKuCusName + "\",\"value\":\"prop_" + strSKuCusId + "\",\"items\":[" + DraroRo.Program.Join(listSkuCus, ",") + "]}");
                            if (listSaleValue.Count != 0)
                            {
                                list_multi_SaleAttr.Add(listSaleValue);
                            }
                        }
                        if (listSaleItems.Count > 0)
                        {
                            listSaleAttr.Add("\"prop_" + strOldCatId + "\":[" + DraroRo.Program.Join(listSaleItems, ",") + "]");
                            if (listSaleValue.Count != 0)
                            {
                                list_multi_SaleAttr.Add(listSaleValue);
                            }
                        }
                    }
                }


                if (listSaleProCustum.Count > 0)
                {
                    listSaleAttr.Add("\"saleprop_custom\":[" + DraroRo.Program.Join(listSaleProCustum, ",") + "]");
                }



                List<List<string>> listSkuValue = new List<List<string>>();

                // Builds the cartesian product of up to five groups, with the first group varying
                // slowest. For example, colours [c1,c2] and sizes [s1,s2,s3] give six
                // combinations: c1s1, c1s2, c1s3, c2s1 and so on. With zero groups or more than
                // five, listSkuValue stays empty.
                if (list_multi_SaleAttr.Count == 1)
                {
                    foreach (var item1 in list_multi_SaleAttr[0])
                    {
                        List<string> listv = new List<string>();
                        listv.Add(item1);
                        listSkuValue.Add(listv);
                    }
                }
                else if (list_multi_SaleAttr.Count == 2)
                {
                    foreach (var item1 in list_multi_SaleAttr[0])
                    {
                        foreach (var item2 in list_multi_SaleAttr[1])
                        {
                            List<string> listv = new List<string>();
                            listv.Add(item1);
                            listv.Add(item2);
                            listSkuValue.Add(listv);
                        }

                    }
                }
                else if (list_multi_SaleAttr.Count == 3)
                {
                    foreach (var item1 in list_multi_SaleAttr[0])
                    {
                        foreach (var item2 in list_multi_SaleAttr[1])
                        {
                            foreach (var item3 in list_multi_SaleAttr[2])
                            {
                                List<string> listv = new List<string>();
                                listv.Add(item1);
                                listv.Add(item2);
                                listv.Add(item3);
                                listSkuValue.Add(listv);
                            }

                        }
                    }
                }
                else if (list_multi_SaleAttr.Count == 4)
                {
                    foreach (var item1 in list_multi_SaleAttr[0])
                    {
                        foreach (var item2 in list_multi_SaleAttr[1])
                        {
                            foreach (var item3 in list_multi_SaleAttr[2])
                            {
                                foreach (var item4 in list_multi_SaleAttr[3])
                                {
                                    List<string> listv = new List<string>();
                                    listv.Add(item1);
                                    listv.Add(item2);
                                    listv.Add(item3);
                                    listv.Add(item4);
                                    listSkuValue.Add(listv);
                                }

                            }
                        }
                    }
                }
                else if (list_multi_SaleAttr.Count == 5)
                {
                    foreach (var item1 in list_multi_SaleAttr[0])
                    {
                        foreach (var item2 in list_multi_SaleAttr[1])
                        {
                            foreach (var item3 in list_multi_SaleAttr[2])
                            {
                                foreach (var item4 in list_multi_SaleAttr[3])
                                {
                                    foreach (var item5 in list_multi_SaleAttr[4])
                                    {
                                        List<string> listv = new List<string>();
                                        listv.Add(item1);
                                        listv.Add(item2);
                                        listv.Add(item3);
                                        listv.Add(item4);
                                        listv.Add(item5);
                                        listSkuValue.Add(listv);
                                    }
                                }

                            }
                        }
                    }
                }

                // Works on a copy so that merging and padding never change
                // StepTranfer.skupriceList.
                List<SkuPrice> listPriceSku1 = StepTranfer.skupriceList.ToArray().ToList();

                // The fallback price for combinations without a price entry is the highest SKU
                // price, or priceText when there are no SKU prices. priceText must parse as a
                // decimal.
                decimal divnum = decimal.Parse(StepTranfer.priceText);
                if (listPriceSku1.Count > 0)
                {
                   
                    divnum = listPriceSku1.Max(x => decimal.Parse(x.price)); //20190605  max
                }

                foreach (var sub in listSkuValue)
                {
                    // A price entry matches a combination when all of its attributes are in it.
                    // When several entries match, for example entries keyed only by colour, they
                    // are replaced by one entry carrying the full combination and the first
                    // match's stock and price.
                    if (listPriceSku1.Where(p => p.listSkuAttr.All(x => sub.Contains(x))).Count() > 1)
                    {
                        List<SkuPrice> listA = listPriceSku1.Where(p => p.listSkuAttr.All(x => sub.Contains(x))).ToList();
                        SkuPrice skuPriceC = new SkuPrice();

                        skuPriceC.listSkuAttr = sub;

                        skuPriceC.num = listA[0].num;
                        skuPriceC.price = listA[0].price;

                        listPriceSku1.RemoveAll(p => p.listSkuAttr.All(x => sub.Contains(x)));

                        listPriceSku1.Add(skuPriceC);
                    }

                }

                foreach (var sub in listSkuValue)
                {
                    // Combinations with no price entry are added with zero stock at divnum, so
                    // every combination gets a SKU row below.
                    if (!listPriceSku1.Any(p => p.listSkuAttr.All(x => sub.Contains(x))))
                    {
                        SkuPrice skuPriceDef = new SkuPrice();
                        skuPriceDef.listSkuAttr = sub;
                        skuPriceDef.num = "0";
                        skuPriceDef.price = divnum.ToString();  //20190605  divnum
                        listPriceSku1.Add(skuPriceDef);
                    }
                }


                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                {
                    return "";
                }
                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                List<string> listSkus = new List<string>();//SKU信息
                int iTolNum = 0;//数量
                decimal lowerPrice = 0;
                // max, min and their spread come from the unmerged source prices and drive the
                // bPriceCek adjustment.
                decimal max = decimal.Parse(StepTranfer.priceText);
                decimal min = decimal.Parse(StepTranfer.priceText);
                if (StepTranfer.skupriceList.Count > 0)
                {
                    max = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                    min = StepTranfer.skupriceList.Min(x => decimal.Parse(x.price));
                }

                var diff = decimal.Round(max - min, 2);


                decimal maxPrice = 0m;
                if (StepTranfer.skupriceList.Count > 0)
                {
                    maxPrice = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                }
                else
                {
                    // Parse failures are ignored here, leaving maxPrice at 0 and iTolNum at 0.
                    try
                    {
                        maxPrice = decimal.Parse(StepTranfer.priceText);
                        iTolNum = int.Parse(StepTranfer.qualityText);
                    }
                    catch { }
                }

                // The markup is applied only if it yields a positive price. For example, a maximum
                // of 50 with ipriceCS 1.2 and ipriceJS 5 gives 65. lowerPrice starts from this
                // value and is lowered by in-stock SKUs.
                if ((maxPrice * csvIndex.ipriceCS) + csvIndex.ipriceJS > 0)
                {
                    maxPrice = (maxPrice * csvIndex.ipriceCS) + csvIndex.ipriceJS;
                }
                lowerPrice = decimal.Round(maxPrice, 2);
                bool bMixUsed = false;

                if (listPriceSku1 != null)
                {
                    if (listSkuValue.Count == 0)
                    {
                        try
                        {
                            iTolNum = int.Parse(StepTranfer.qualityText);
                        }
                        catch
                        {
                            iTolNum = 1000;
                        }
                    }
                    // Each combination yields one SKU row. sku_val_key concatenates
                    // "$prop_pid:vid$" per attribute, for example "$prop_1:2$$prop_3:4$", and each
                    // attribute is also written as "prop_pid":{"value":vid}.
                    foreach (var subRange in listSkuValue)
                    {
                        if (listPriceSku1.Any(p => p.listSkuAttr.All(x => subRange.Contains(x))))
                        {
                            var subPrice = listPriceSku1.FirstOrDefault(p => p.listSkuAttr.All(x => subRange.Contains(x)));
                            string singleSkuChiled = "";
                            List<string> childAttr = new List<string>();
                            foreach (string subChild in subPrice.listSkuAttr)
                            {
                                string[] childs = subChild.Split(':');
                                if (!childs[0].Contains("prop_"))
                                {
                                    singleSkuChiled += "$prop_" + subChild + "$";
                                }
                                else
                                {
                                    singleSkuChiled += "$" + subChild + "$";
                                }
                                childAttr.Add("\"prop_" + childs[0] + "\":{\"value\":\"" + (childs.Length > 1 ? childs[1] : "") + "\",\"text\":\"\"}");
                            }
                            // Priced normally only when every attribute of the entry exists in
                            // skulist_all. Otherwise the else branch writes the marked-up price
                            // with zero stock.
                            if (subPrice.listSkuAttr.All(x => StepTranfer.skulist_all.Any(y => y.Any(k => k.attribute == x))))
                            {
                                decimal skiPrice = 0;
                                // The first SKU whose raw price equals the source minimum gets the
                                // separate Min multiplier and offset. Later SKUs at that same
                                // price get the normal markup.
                                if (decimal.Parse(subPrice.price) == min && !bMixUsed)
                                {
                                    bMixUsed = true;
                                    skiPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
                                }
                                else
                                {
                                    skiPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                }

                                // A non-positive result drops the offset and keeps only the
                                // multiplier.
                                if (skiPrice <= 0)
                                {
                                    skiPrice = decimal.Parse(subPrice.price) * csvIndex.ipriceCS;
                                }
                                // Stock is capped at 100000. num must parse as an int or the outer
                                // handler returns an error string.
                                int iQuantiy = int.Parse(subPrice.num) > 100000 ? 100000 : int.Parse(subPrice.num);
                                skiPrice = decimal.Round(skiPrice, 2);
                                // lowerPrice tracks the cheapest in-stock SKU price and becomes
                                // the listing's headline price.
                                if (lowerPrice == 0 && iQuantiy > 0)
                                {
                                    lowerPrice = decimal.Round(skiPrice, 2);
                                }
                                if (lowerPrice > skiPrice && iQuantiy > 0)
                                {
                                    lowerPrice = decimal.Round(skiPrice, 2);
                                }

                                // Out-of-stock SKUs are repriced from the cheapest entry with the
                                // normal markup, after lowerPrice was updated, so they never lower
                                // the headline price.
                                if (iQuantiy == 0)
                                {

                                    skiPrice = (listPriceSku1.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS) + csvIndex.ipriceJS;
                                    if (skiPrice <= 0)
                                    {
                                        skiPrice = (listPriceSku1.Min(x => decimal.Parse(x.price)) * (csvIndex.ipriceCS));
                                    }
                                }

                                // Keeps the marked-up spread no wider than the raw spread. With
                                // raw max 100 and min 40 (spread 60), ipriceCS 1.5 and ipriceJS 0,
                                // dMax is 150. An in-stock SKU marked down to 60 is raised to 90,
                                // with a floor of 0.01. Out-of-stock SKUs take dMax.
                                if (bPriceCek)
                                {
                                    decimal dMax = max * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    dMax = decimal.Round(dMax, 2);
                                    if (dMax - lowerPrice > diff && iQuantiy > 0)
                                    {
                                        lowerPrice = dMax - diff;
                                        skiPrice = dMax - diff;

                                        if (lowerPrice <= 0)
                                        {
                                            lowerPrice = 0.01m;
                                            skiPrice = 0.01m;
                                        }
                                    }
                                    if (iQuantiy == 0)
                                    {
                                        skiPrice = dMax;
                                    }
                                }

                                iTolNum = iTolNum + iQuantiy;
                                // The int cast truncates toward zero, so 19.99 becomes 19.
                                if (bSaveInt)
                                {
                                    lowerPrice = (int)lowerPrice;
                                    skiPrice = (int)skiPrice;
                                }
                                listSkus.Add("{\"sku_val_key\":\"" + singleSkuChiled + "\",\"price\":\"" + Convert.ToString(skiPrice) + "\",\"quantity\":\"" + iQuantiy + "\"," + DraroRo.Program.Join(childAttr, ",") + "}");
                            }
                            else
                            {
                                decimal sku_price_dev = decimal.Parse(subPrice.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                if (sku_price_dev <= 0)
                                {
                                    sku_price_dev = decimal.Parse(subPrice.price) * csvIndex.ipriceCS;
                                }
                                if (bSaveInt)
                                {
                                    lowerPrice = (int)lowerPrice;
                                    sku_price_dev = (int)sku_price_dev;
                                }
                                listSkus.Add("{\"sku_val_key\":\"" + singleSkuChiled + "\",\"price\":\"" + Convert.ToString(sku_price_dev) + "\",\"quantity\":\"0\"," + DraroRo.Program.Join(childAttr, ",") + "}");
                            }
                        }

                    }
                }
                else
                {
                    // listPriceSku1 is built with ToList above, so this branch only sets a default
                    // total of 1000.
                    iTolNum = 1000;

                }

                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                ranNums.RemoveAt(0);

                if (listItemImages.ToArray().Length == 0)
                {
                }

                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                // This check matches any status containing "many", which is broader than the full
                // rate-limit text checked elsewhere.
                if (tuMessage.IndexOf("many") != -1)
                {
                    return "";
                }
                List<string> item_new1 = new List<string>();

                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                {
                    return "";
                }

                if (bgWW_Pic.CancellationPending)
                {
                    return "";
                }
                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                {
                    return "";
                }

                // A fixed closing phrase goes before the hidden GUID span at the end of the
                // description.
                strEndText = "欢迎下次光临哦..." + strEndText;

                // Without price entries the headline price comes from priceText with markup, and
                // stock comes from qualityText. A parse failure silently keeps the earlier values.
                if (listPriceSku1.Count == 0)
                {
                    try
                    {
                        lowerPrice = decimal.Parse(StepTranfer.priceText);
                        lowerPrice = lowerPrice * csvIndex.ipriceCS + csvIndex.ipriceJS;
                        if (lowerPrice <= 0)
                        {
                            lowerPrice = decimal.Parse(StepTranfer.priceText) * csvIndex.ipriceCS;
                        }
                        iTolNum = int.Parse(StepTranfer.qualityText);
                    }
                    catch { }
                }

                // The payload is only assembled with a positive headline price and at least one
                // image. Otherwise strResult stays empty apart from the error markers below.
                if (lowerPrice > 0 && listSKuImages.Count > 0 && strEndText != "")
                {
                    if (bSaveInt)
                    {
                        lowerPrice = (int)lowerPrice;
                    }
                    string goodsStr = "";

                    // outerId is the caller's strHH. Any "##HH##" marker in it is swapped for
                    // strHH2 at the end.
                    goodsStr = strHH;

                    // Backslashes and quotes in the product title are escaped for the JSON string.
                    string brandId = EscapeJsonText(StepTranfer.title);
                    List<string> strItemInfo = new List<string>();

                    strItemInfo.Add("\"stuffStatus\":5");

                    strItemInfo.Add("\"title\":\"" + brandId + "\"");

                    // listAttr entries are ready-made "key":value fragments joined straight into
                    // the object.
                    strItemInfo.AddRange(listAttr);

                    if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
                    {
                        strItemInfo.Add("\"qualification\":{\"var_org_auth_tri_c_code\":\"" + StepTranfer.strCCCCode + "\"}");
                    }
                    //3C产品

                    Regex regexDigits = new Regex("\\d+");

                    // strVideo is a ready-made fragment placed after the image array inside
                    // multiMedia.
                    if (strVideo != "")
                    {
                        strItemInfo.Add("\"multiMedia\":{\"image\":[" + DraroRo.Program.Join(listSKuImages, ",") + "]," + strVideo + "}");
                    }
                    else
                    {
                        strItemInfo.Add("\"multiMedia\":{\"image\":[" + DraroRo.Program.Join(listSKuImages, ",") + "]}");
                    }

                    if (listSaleAttr.Count > 0)
                    {
                        strItemInfo.Add(DraroRo.Program.Join(listSaleAttr, ","));
                    }

                    strItemInfo.Add("\"price\":\"" + lowerPrice + "\",\"outerId\":\"" + goodsStr + "\"");

                    string strnewHtml = strHtml;

                    // The description is made to fit inside a JSON string. The substrings "img"
                    // and "src" are removed, CRLF becomes <br/>, tabs and bare LF are dropped, and
                    // double quotes become &quot;. CRLF is replaced before LF so line breaks
                    // survive as <br/>.
                    strItemInfo.Add("\"descForPC\":\"" + (strnewHtml.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>").Replace("\t", "").Replace("\"", "&quot;").Replace("\n", "")) + strEndText + "\"");



                    bool bNoPrice = true;
                    if (listPriceSku1.Count == 0)
                    {
                        bNoPrice = false;
                    }
                    // The sku array is written only when rows exist and there were price entries.
                    // The single & evaluates both operands.
                    if (listSkus.Count > 0 & bNoPrice)
                    {
                        strItemInfo.Add("\"sku\":[" + DraroRo.Program.Join(listSkus, ",") + "]");
                    }

                    string stringPush = "";
                    stringPush = "{\"startType\":0}";
                    if (bDelivery)
                    {
                        // With delivery on, deliverTemplate gets "###" plus the state, "@@", the
                        // city and "###", written without JSON quotes, and deliverWay is [1].
                        // Without it deliverWay is [0] and no template is written. catId is
                        // written unquoted as the last field.
                        strItemInfo.Add("\"quantity\":" + iTolNum + ",\"deliverWay\":[1],\"deliverTemplate\":###" + StepTranfer.localState + "@@" + StepTranfer.localCity + "###,\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + stringPush + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid + "");
                    }
                    else
                    {
                        strItemInfo.Add("\"quantity\":" + iTolNum + ",\"deliverWay\":[0],\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":" + stringPush + ",\"payMode\":{\"type\":1},\"catId\":" + StepTranfer.catid + "");
                    }
                    // The fragments are joined with the "," separator passed to Program.Join and
                    // wrapped in braces to form the object.
                    strResult = "{" + DraroRo.Program.Join(strItemInfo, ",") + "}";
                }
                // Error markers are appended after any payload, so callers can find "error:"
                // inside an otherwise built string.
                if (tuMessage.IndexOf("容量不足") != -1)
                {
                    strResult += "error:容量不足-";
                }
                if (tuMessage.IndexOf("容量不足") != -1)
                {
                    strResult += "error:容量不足-";
                }
                if (listSKuImages.Count == 0)
                {
                    strResult += "error:主图数量为0-";
                }
                if (strEndText == "")
                {
                    strResult += "error:描述为空！";
                }
            }
        }
        catch (Exception exw)
        {
            // Inner failures store the stack trace in tuMessage and return an empty string, unlike
            // the outer handler, which also returns it.
            tuMessage = exw.StackTrace.ToString();
            return "";
        }
        if (strResult.Contains("##HH##"))
        {
            // Every "##HH##" marker, for example in outerId, gets the same random code, such as
            // "K37-512".
            strResult = strResult.Replace("##HH##", strHH2);
        }
        return strResult;

    }
    catch (Exception ex)
    {
        tuMessage = ex.StackTrace.ToString();
        // The returned text starts with "error:" so callers can tell it from a payload, and
        // tuMessage holds the same trace.
        return "error:" + ex.StackTrace.ToString();
    }
}
}
