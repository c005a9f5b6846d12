/*
 * Turns scraped product data into the JSON fragments a listing request needs. getTotal joins
 * finished fragments into the item body: title, images, attributes, price, quantity, descriptions
 * and fixed delivery and payment settings. LB_1688_Step2_end_upload_Json_FromUrl_JX4_GetSku comes
 * first and produces those fragments through its ref parameters. It groups each SKU group into
 * standard or custom sale properties, forms every combination of their values, matches each
 * combination to a price entry and writes one priced, stocked SKU object per combination, plus a
 * start-time object. It resets and reads the shared strCCGroupName, listCC and bgWW_Pic, and stops
 * early on cancellation, on the service's limit text in tuMessage, or on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using System.IO;

using System.Drawing.Imaging;


using DraroRo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public static partial class Helper
{
    /// <summary>
    /// Builds the item body by joining top-level "key":value pairs with commas inside braces. lAttr
    /// and listProp3 are inserted as ready-made fragments, and title, price, outid and desc are put
    /// between quotes as given, so they must already be valid, escaped JSON.
    /// </summary>
    public static string getTotal(List<string> lAttr, List<string> listProp3,string price,
        string quantity, string outid, string catid, string itemid, string desc, string wdes, List<string> listImages, string title,string strTempID)
    {
        List<string> dd = new List<string>();
        dd.Add("\"stuffStatus\":5");
        dd.Add("\"title\":\"" + title + "\"");
        List<string> multiMedia = new List<string>();
        // bi counts only the images whose url was found, so the first matching image becomes the
        // major one even if earlier entries had no url.
        int bi = 0;
        foreach (string li in listImages)
        {
            // Takes the url value, 1 to 500 characters long, from each image string; strings
            // without a "url" field are skipped.
            Regex yREG = new Regex("\"url\":\"(.{1,500}?)\"");
            if (yREG.IsMatch(li))
            {
                string yvalue = yREG.Match(li).Groups[1].Value;
                if (bi == 0)
                {
                    // Example: three matching images give major true, false, false, all at
                    // position 0.
                    multiMedia.Add("{\"url\":\"" + yvalue + "\",\"major\":true,\"position\":0}");
                }
                else
                {
                    multiMedia.Add("{\"url\":\"" + yvalue + "\",\"major\":false,\"position\":0}");
                }
                bi++;
            }

        }
        // The multiMedia key is left out entirely when no image yielded a url.
        if (multiMedia.Count > 0)
            dd.Add("\"multiMedia\":{\"image\":[" + Program.Join(multiMedia, ",") + "]}");
        dd.Add(Program.Join(lAttr, ","));
        dd.Add("\"price\":\"" + price + "\"");
        dd.Add("\"quantity\":" + quantity??"");
        dd.Add("\"outerId\":\"" + outid + "\"");
        dd.Add("\"catId\":" + catid??"");
        dd.Add("\"itemId\":" + itemid ?? "");
        dd.Add("\"descForPC\":\"" + desc + "\"");
        // wdes is wrapped in brackets as given, so it must be a comma-separated list of JSON
        // values, or empty for an empty array.
        dd.Add("\"descForMobile\":[" + wdes + "]");
        dd.Add(Program.Join(listProp3, ","));
        // Fixed settings: the delivery template id is inserted as an unquoted raw value, and the
        // start time here is always immediate (startType 0).
        dd.Add("\"deliverWay\":[1],\"deliverTemplate\":" + strTempID + ",\"afterSale\":{\"forceYes\":[1]},\"subStockType\":1,\"startTime\":{\"startType\":0},\"payMode\":{\"type\":1}");

        return "{" + Program.Join(dd, ",") + "}";
    }

    /// <summary>
    /// Fills strSkuAttr with the sale-property definitions, stSkuSale with the "sku" array and
    /// strDateTime with the start-time object. It returns strUpSku, which stays empty, both on
    /// success and on the early exits. Callers tell the outcomes apart through tuMessage and the
    /// ref values, and the outer catch returns "error:" plus the stack trace.
    /// </summary>
    public static string LB_1688_Step2_end_upload_Json_FromUrl_JX4_GetSku(
        ref string strSkuAttr
        , ref string stSkuSale
        , ref string strDateTime
        , Dictionary<string, string> dicLocal_Remote
        , StepTranferEntity StepTranfer
        , CsvIndex csvIndex,ref string tuMessage)
    {
        try
        {
            string strUpSku = "";
          

            // Clears the shared group name and list before building, so values from an earlier
            // product do not carry over.
            strCCGroupName = "";
            listCC.Clear();
           
            try
            {
                // listPropX collects "prop_<pid>":[...] entries, listPropMS the custom
                // sale-property groups, and list_u1 the distinct attribute strings of each group
                // that produced output; these lists feed the combination step.
                List<string> listPropX = new List<string>();
                List<string> listPropMS = new List<string>();

                List<List<string>> subRanges = new List<List<string>>();
                List<List<string>> list_u1 = new List<List<string>>();
                if (StepTranfer.skulist_all != null)
                {
                    foreach (List<SkuEntity> dic in StepTranfer.skulist_all)
                    {
                        List<string> lsubProp = new List<string>();
                        List<string> lsubProp2 = new List<string>();
                        List<string> lsubProp3 = new List<string>();

                        string strmaxvalue = "";
                        string strmaxname = "";
                        string pidallx = "";

                        // Each attribute is a "pid:vid" string; the pid decides whether the value
                        // is custom, carries an image or is plain.
                        foreach (SkuEntity subsku in dic)
                        {
                            string skuName_temp = subsku.skuName;

                            // When remarks are present, skuName2 replaces skuName as the shown
                            // text, which only the custom branch below uses.
                            if (!string.IsNullOrEmpty(subsku.remarks))
                            {
                                skuName_temp = subsku.skuName2;
                            }

                            if (!lsubProp.Contains(subsku.attribute))
                            {
                                lsubProp.Add(subsku.attribute);
                            }

                            // A pid containing '-' marks a custom sale property. The last such SKU
                            // in the group supplies the group's name and pid, and each value
                            // becomes a {text, value} item.
                            if (subsku.attribute.Split(':')[0].Contains("-"))
                            {
                                strmaxname = subsku.name;
                                strmaxvalue = subsku.attribute.Split(':')[0];
                                lsubProp2.Add("{\"text\":\"" + skuName_temp + "\", \"value\":\"" + subsku.attribute.Split(':')[1] + "\"}");
                            }
                            else if (!string.IsNullOrEmpty(subsku.imagepath))
                            {
                                string yurl = "";

                                FileInfo finfo = new FileInfo(subsku.imagepath);


                                // Finds the uploaded image URL by the local file name first;
                                // otherwise the first key contained anywhere in the full path is
                                // used.
                                if (dicLocal_Remote.ContainsKey(finfo.Name))
                                {
                                    yurl = dicLocal_Remote[finfo.Name];
                                }
                                else
                                {
                                    // On cancellation this break leaves only the current group's
                                    // SKU loop; the group is still emitted with what it has so
                                    // far, and the outer loop continues to the next group.
                                    if (bgWW_Pic.CancellationPending) break;
                                    if (dicLocal_Remote.Any(x => subsku.imagepath.Contains(x.Key)))
                                    {
                                        var d = dicLocal_Remote.First(x => subsku.imagepath.Contains(x.Key));
                                        yurl = d.Value;
                                    }

                                    // A .gif URL found by the path fallback is dropped, leaving
                                    // the value without an image.
                                    if (yurl.ToLower().EndsWith(".gif")) yurl = "";
                                }

                                // Values without a ':' are skipped here but remain in lsubProp, so
                                // they still take part in combinations.
                                var arrProps = subsku.attribute.Split(':');

                                if (arrProps.Length >= 2)
                                {
                                    pidallx = arrProps[0];

                                    string bname3 = "";

                                    // The "alias" form leaves text and alias empty. The other form
                                    // sends the remarks and flags the value as custom. bname3 is
                                    // always empty, so text is empty in both forms.
                                    if (subsku.skuName.Contains("alias"))
                                    {
                                        lsubProp3.Add("{\"value\":\"" + arrProps[1] + "\",\"text\":\"\",\"alias\":\"" + bname3 + "\",\"imgUrl\":\"" + yurl + "\"}");
                                        
                                    }
                                    else
                                    {
                                        lsubProp3.Add("{\"value\":\"" + arrProps[1] + "\",\"text\":\"" + bname3 + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + yurl + "\"}");
                                    }
                                }

                               

                            }
                            else
                            {
                                // Same two forms as the image branch, but with an empty imgUrl.
                                var arrProps = subsku.attribute.Split(':');
                                if (arrProps.Length >= 2)
                                {
                                    pidallx = arrProps[0];

                                    string bnameff = "";

                                    if (subsku.skuName.Contains("alias"))
                                        lsubProp3.Add("{\"value\":\"" + arrProps[1] + "\",\"text\":\"\",\"alias\":\"" + bnameff + "\",\"imgUrl\":\"" + "" + "\"}");
                                    else
                                        lsubProp3.Add("{\"value\":\"" + arrProps[1] + "\",\"text\":\"" + bnameff + "\",\"remark\":\"" + subsku.remarks + "\",\"custom\":true,\"imgUrl\":\"" + "" + "\"}");
                                }
                            }
                        }

                        // A group that yields custom items is described under saleprop_custom with
                        // the value "prop_<pid>".
                        if (lsubProp2.Count > 0)
                        {
                            listPropMS.Add("{\"text\":\"" + strmaxname + "\",\"value\":\"prop_" + strmaxvalue + "\",\"items\":[" + Program.Join(lsubProp2, ",") + "]}");
                            if (lsubProp.Count > 0) list_u1.Add(lsubProp);
                        }

                        if (lsubProp3.Count > 0)
                        {
                            // pidallx holds the pid of the last standard value seen, so all values
                            // in a group are filed under that one key.
                            listPropX.Add("\"prop_" + pidallx + "\":[" + Program.Join(lsubProp3, ",") + "]");
                            if (lsubProp.Count > 0) list_u1.Add(lsubProp);

                        }
                    }

                }


                if (listPropMS.Count > 0)
                    listPropX.Add("\"saleprop_custom\":[" + Program.Join(listPropMS, ",") + "]");



                // Forms the cartesian product of the groups' attribute lists, one list per
                // combination. Example: groups [a,b] and [x,y,z] give six combinations, [a,x]
                // through [b,z]. Only one to five groups are handled; with none or more than five,
                // subRanges stays empty and no SKU rows are written.
                if (list_u1.Count == 1)
                {
                    foreach (string str1 in list_u1[0])
                    {
                        List<string> nnn = new List<string>();
                        nnn.Add(str1);

                        subRanges.Add(nnn);
                    }
                }
                else if (list_u1.Count == 2)
                {
                    foreach (string str1 in list_u1[0])
                    {
                        foreach (string str2 in list_u1[1])
                        {
                            List<string> nnn = new List<string>();
                            nnn.Add(str1);
                            nnn.Add(str2);

                            subRanges.Add(nnn);
                        }
                    }
                }
                else if (list_u1.Count == 3)
                {
                    foreach (string str1 in list_u1[0])
                    {
                        foreach (string str2 in list_u1[1])
                        {
                            foreach (string str3 in list_u1[2])
                            {
                                List<string> nnn = new List<string>();
                                nnn.Add(str1);
                                nnn.Add(str2);
                                nnn.Add(str3);
                                subRanges.Add(nnn);
                            }
                        }
                    }
                }
                else if (list_u1.Count == 4)
                {
                    foreach (string str1 in list_u1[0])
                    {
                        foreach (string str2 in list_u1[1])
                        {
                            foreach (string str3 in list_u1[2])
                            {
                                foreach (string str4 in list_u1[3])
                                {
                                    List<string> nnn = new List<string>();
                                    nnn.Add(str1);
                                    nnn.Add(str2);
                                    nnn.Add(str3);
                                    nnn.Add(str4);
                                    subRanges.Add(nnn);
                                }
                            }
                        }
                    }
                }
                else if (list_u1.Count == 5)
                {
                    foreach (string str1 in list_u1[0])
                    {
                        foreach (string str2 in list_u1[1])
                        {
                            foreach (string str3 in list_u1[2])
                            {
                                foreach (string str4 in list_u1[3])
                                {
                                    foreach (string str5 in list_u1[4])
                                    {
                                        List<string> nnn = new List<string>();
                                        nnn.Add(str1);
                                        nnn.Add(str2);
                                        nnn.Add(str3);
                                        nnn.Add(str4);
                                        nnn.Add(str5);
                                        subRanges.Add(nnn);
                                    }
                                }
                            }
                        }
                    }
                }

                // ToList makes a new list, so the removals and additions below leave
                // StepTranfer.skupriceList unchanged.
                var alist = StepTranfer.skupriceList.ToList();

                // The fallback maximum is the base price text. A non-numeric priceText throws
                // here, and the catch below returns "" with the stack trace in tuMessage.
                decimal _priceMAX = decimal.Parse(StepTranfer.priceText);
                if (alist.Count > 0)
                {
                    _priceMAX = alist.Max(x => decimal.Parse(x.price));
                }

                // A price entry matches a combination when all of its attributes appear in it.
                // When several entries match one combination, they are replaced by a single entry
                // carrying the full combination and the first match's stock, price and fixed
                // price. Example: entries [c:1] and [c:1,s:2] both match [c:1,s:2] and collapse
                // into one.
                foreach (var sub in subRanges)
                {
                    if ((alist.Where(p => p.listSkuAttr.All(x => sub.Contains(x))).Count() > 1))
                    {
                        var aa1 = alist.Where(p => p.listSkuAttr.All(x => sub.Contains(x))).ToList();
                        SkuPrice saa = new SkuPrice();
                        saa.listSkuAttr = sub;
                        saa.num = aa1[0].num;
                        saa.price = aa1[0].price;
                        saa.fixPrice = aa1[0].fixPrice;

                        alist.RemoveAll(p => p.listSkuAttr.All(x => sub.Contains(x)));
                        alist.Add(saa);
                    }
                }

                // Combinations with no matching entry get stock "0" at the highest known price, so
                // each combination still gets an SKU row.
                foreach (var sub in subRanges)
                {
                    if (!(alist.Any(p => p.listSkuAttr.All(x => sub.Contains(x)))))
                    {
                        SkuPrice saa = new SkuPrice();
                        saa.listSkuAttr = sub;
                        saa.num = "0";
                        saa.price = _priceMAX.ToString();

                        alist.Add(saa);
                    }
                }



                // Stops without output when an earlier step already put the rate-limit text or the
                // other service marker into tuMessage.
                if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
                    return "";

                if (bgWW_Pic.CancellationPending) return "";



                List<string> listSku = new List<string>();
                int i_count_item = 0;
                decimal _fx = default(decimal);

                

                // priz is the lowest raw price among the original entries. The SKU at that price
                // is the one that gets the separate minimum-price multiplier and addend.
                decimal priz =  decimal.Parse(StepTranfer.priceText);

                if (StepTranfer.skupriceList.Count > 0)
                {
                    priz = StepTranfer.skupriceList.Min(x => decimal.Parse(x.price));

                }



                // price is the highest raw price. Without entries, it and the item count come from
                // the base texts, and parse failures leave both at 0.
                decimal price = default(decimal);
                if (StepTranfer.skupriceList.Count > 0)
                {
                    price = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
                }
                else
                {
                    try
                    { price = decimal.Parse(StepTranfer.priceText); i_count_item = int.Parse(StepTranfer.qualityText); }
                    catch { }
                }

                // Applies multiplier ipriceCS and addend ipriceJS, but only when the result is
                // positive. Example: 20 * 1.5 + 2 = 32.
                if (price * csvIndex.ipriceCS + csvIndex.ipriceJS > 0) price = price * csvIndex.ipriceCS + csvIndex.ipriceJS;


                // _fx starts at the adjusted highest price and is lowered below to the cheapest
                // in-stock SKU price, or overwritten by a fixed price.
                _fx = decimal.Round(price, 2);

                // bid9 ensures only the first SKU at the minimum price uses the minimum-price
                // adjustment; later SKUs at that same price use the normal one.
                bool bid9 = false;
                if (alist != null)
                {

                    if (subRanges.Count == 0)
                    {
                        // With no combinations, the total count comes from qualityText, or 1000
                        // when that text does not parse.
                        try
                        { i_count_item = int.Parse(StepTranfer.qualityText); }
                        catch
                        {

                            i_count_item = 1000;
                        }

                    }

                    {
                        foreach (var subRange in subRanges)
                        {
                            if (alist.Any(p => p.listSkuAttr.All(x => subRange.Contains(x))))
                            {
                                // Rows come from the first entry whose attributes all appear in
                                // the combination; after the merge above, that entry usually
                                // carries the full combination.
                                var all = alist.FirstOrDefault(p => p.listSkuAttr.All(x => subRange.Contains(x)));


                                string propskkey = "";
                                List<string> zl = new List<string>();
                                // Builds the SKU key and one field per property. Example:
                                // attributes ["10:3","20:7"] give key "$prop_10:3$$prop_20:7$" and
                                // fields "prop_10":{"value":"3",...}. A pid that already contains
                                // "prop_" is not prefixed again in the key, but the fields always
                                // add the prefix.
                                foreach (var y in all.listSkuAttr)
                                {
                                    var bl = y.Split(':');

                                    if (!bl[0].Contains("prop_"))

                                        propskkey += "$prop_" + y + "$";
                                    else
                                        propskkey += "$" + y + "$";

                                    zl.Add("\"prop_" + bl[0] + "\":{\"value\":\"" + (bl.Length > 1 ? bl[1] : "") + "\",\"text\":\"\"}");
                                }

                                // When every attribute of the entry appears in the scraped SKU
                                // groups, the row gets the adjusted price and its real stock.
                                // Otherwise the branch below writes stock 0.
                                if (all.listSkuAttr.All(x => StepTranfer.skulist_all.Any(y => y.Any(k => k.attribute == x))))
                                {


                                    decimal _adjustMoney2;

                                    _adjustMoney2 = default(decimal);
                                    if (decimal.Parse(all.price) == priz && !bid9 == true)
                                    {
                                        bid9 = true;
                                        _adjustMoney2 = decimal.Parse(all.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
                                    }
                                    else
                                    {
                                        _adjustMoney2 = decimal.Parse(all.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    }

                                    // When the addend pushes the price to zero or below, only the
                                    // multiplier is applied. Example: 5 * 1.2 - 10 is -4, so 6 is
                                    // used.
                                    if (_adjustMoney2 <= 0)
                                    {
                                        _adjustMoney2 = decimal.Parse(all.price) * csvIndex.ipriceCS;
                                    }




                                    // Stock is capped at 100000; a non-numeric num throws and ends
                                    // the method through the catch.
                                    int num2 = int.Parse(all.num) > 100000 ? 100000 : int.Parse(all.num);

                                    _adjustMoney2 = Math.Round(_adjustMoney2, 2);

                                    // Only in-stock SKUs can lower _fx, so the item's lead price
                                    // follows the cheapest SKU that can be bought.
                                    if (_fx == 0 && num2 > 0) _fx = Math.Round(_adjustMoney2, 2);

                                    if (_fx > _adjustMoney2 && num2 > 0)
                                    {
                                        _fx = Math.Round(_adjustMoney2, 2);
                                    }

                                    // An out-of-stock SKU is priced from the lowest price left in
                                    // alist instead of its own, using the normal adjustment.
                                    if (num2 == 0)
                                    {
                                        _adjustMoney2 = alist.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                                    
                                        if (_adjustMoney2 <= 0)
                                        {
                                            _adjustMoney2 = alist.Min(x => decimal.Parse(x.price)) * csvIndex.ipriceCS;
                                        }
                                    }

                                    // A fixed price replaces the computed one and also becomes
                                    // _fx, whatever the other SKUs cost; an unparsable fixed price
                                    // is ignored.
                                    if (!string.IsNullOrEmpty(all.fixPrice))
                                    {
                                        try
                                        {
                                            _adjustMoney2 = decimal.Parse(all.fixPrice);
                                            _fx = _adjustMoney2;
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    i_count_item = i_count_item + num2;


                                    listSku.Add("{\"sku_val_key\":\"" + propskkey + "\",\"price\":\"" + Convert.ToString(_adjustMoney2) + "\",\"quantity\":\"" + num2 + "\"," + Program.Join(zl, ",") + "}");

                                }
                                else
                                {
                                    // Entries whose attributes are not all among the scraped SKUs
                                    // are still listed, at the normal adjustment or fixed price
                                    // and with quantity 0.
                                    decimal _adjustMoney2 = decimal.Parse(all.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;

                                    if (!string.IsNullOrEmpty(all.fixPrice))
                                    {
                                        try
                                        {
                                            _adjustMoney2 = decimal.Parse(all.fixPrice);
                                            _fx = _adjustMoney2;
                                        }
                                        catch
                                        {

                                        }
                                    }

                                    // This positive-price fallback runs after the fixed-price
                                    // override, so it also covers a fixed price of zero or less.
                                    if (_adjustMoney2 <= 0)
                                    {
                                        _adjustMoney2 = decimal.Parse(all.price) * csvIndex.ipriceCS;
                                    }

                                    listSku.Add("{\"sku_val_key\":\"" + propskkey + "\",\"price\":\"" + Convert.ToString(_adjustMoney2) + "\",\"quantity\":\"0\"," + Program.Join(zl, ",") + "}");

                                }





                            }
                        }
                    }
                }
                else
                {
                    i_count_item = 1000;
                }



                // Checks cancellation again after the costly SKU loop and before any ref output is
                // written.
                if (bgWW_Pic.CancellationPending) return "";


                // alist is empty only when there were neither price entries nor combinations. In
                // that case the lead price and count come from the base texts, and parse errors
                // are swallowed.
                if (alist.Count == 0)
                {
                    try
                    {
                        _fx = decimal.Parse(StepTranfer.priceText);
                        _fx = _fx * csvIndex.ipriceCS + csvIndex.ipriceJS;
                        if (_fx <= 0)
                        {
                            _fx = decimal.Parse(StepTranfer.priceText) * csvIndex.ipriceCS;
                        }
           
                        i_count_item = int.Parse(StepTranfer.qualityText);
                    }
                    catch { }
                }

                // The ref outputs are written only when _fx is not negative; otherwise the method
                // returns with them unchanged.
                if (_fx >= 0)
                {
                    strSkuAttr = Program.Join(listPropX, ",");
                    bool bB = true;
                    // The SKU array is sent only when the source had price entries. Rows created
                    // just from combinations (all stock 0) are dropped.
                    if (StepTranfer.skupriceList.Count == 0)
                        bB = false;

                    if (listSku.Count > 0 & bB == true)
                    {
                        stSkuSale = "\"sku\":[" + Program.Join(listSku, ",") + "]";
                    }


                    //3激活延时
                    if (csvIndex.strStartType == "0")
                    {
                        // Start types 0 and 2 are passed through unchanged. Any other value
                        // schedules a start at strStartTime plus strTimeSpan seconds, formatted as
                        // "yyyy-MM-dd HH:mm:ss".
                        strDateTime = "{\"startType\":0}";
                    }
                    else if (csvIndex.strStartType == "2")
                    {
                        strDateTime = "{\"startType\":2}";
                    }
                    else
                    {
                        DateTime dt5 = csvIndex.strStartTime;
                        dt5 = dt5.AddSeconds(csvIndex.strTimeSpan);
                        strDateTime = "{\"startType\":1,\"settingTime\":\"" + dt5.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
                    }


                }

            }
            catch (Exception ee)
            {
                // Failures inside the build return "" and put only the stack trace, not the
                // message, into tuMessage.
                tuMessage = ee.StackTrace.ToString();
                return "";
            }

            return strUpSku;
        }
        catch (Exception ee)
        {
            // This outer handler is the only path that returns a non-empty string, prefixed with
            // "error:".
            tuMessage = ee.StackTrace.ToString();
            return "error:"+ee.StackTrace.ToString();
        }
    }
}
