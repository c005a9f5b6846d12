/*
 * Scrapes one marketplace listing by item number into a StepTranferEntity. The product page gives
 * the certificate number, the shop-type flag and the video ids. A JSON detail feed gives the
 * category, seller location, price, stock, sales, images, attributes and SKU variants with their
 * prices. A second page fetch finds the description address. The seller location is split into
 * state and city by matching it against REGION rows from db or db_sqlite, chosen by
 * bSqlite_client, and failures come back as marker text in catid instead of a category id.
 * GetStepEntityTitle applies the same page and video rules but returns only the title and a video
 * link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO.Compression;
using System.Threading;
using System.Text.RegularExpressions;


using LinqToDB;
using LinqToDB.Data;


using System.Web;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static partial class Helper
{
    /// <summary>
    /// Makes a fixed sequence of network calls. The early returns set only catid, so callers must
    /// check catid before trusting any other field.
    /// </summary>
    public static DraroRo.StepTranferEntity GetStepEntityFromUrl(string itemid)
    {
        // Ids shorter than five characters get the same off-shelf marker as a withdrawn listing,
        // and no request is made.
        if (itemid.Length < 5)
        {
            return new DraroRo.StepTranferEntity { catid = "此宝贝已下架"};
        }
        // Newlines, tabs and spaces are removed so that the page regexes can match across what
        // were separate lines. Every page pattern below assumes this compact form.
        string strHtml = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        Regex regex_Err = new Regex(@"此宝贝已下架");
        string strCCC = "";
        // The certificate number is the digits in the title attribute just before the label. The
        // CCC-labelled form is tried first and the plain label second, so strCCC stays empty when
        // neither appears.
        Regex regex_CCC = new Regex(@"title=""(\d+)"">CCC证书编号");
        Regex regex_CCC2 = new Regex(@"title=""(\d+)"">证书编号");
        if (regex_CCC.IsMatch(strHtml))
        {
            strCCC = regex_CCC.Match(strHtml).Groups[1].Value.ToString();
        }
        else if(regex_CCC2.IsMatch(strHtml))
        {
            strCCC = regex_CCC2.Match(strHtml).Groups[1].Value.ToString();
        }

        Boolean bTmall = false;
        // The tmall.com marker decides which JSON keys hold the video id and the owner id below.
        if (strHtml.Contains("tmall.com天猫"))
        {
            bTmall = true;
        }

        string videoID = "";
        string strVideoOwnerId = "";

        if (!bTmall)
        {
            Regex regex_Video = new Regex(@"""videoId"":""(\d+)""");
            Regex regex_videoOwnerId = new Regex(@"""videoOwnerId"":""(\d+)""");
            // Both branches return the same off-shelf marker before any feed request is made.
            if (regex_Err.IsMatch(strHtml))
            {
                return new DraroRo.StepTranferEntity { catid = "此宝贝已下架" };
            }

            // The owner id is read only when a video id exists. A failed Match gives an empty
            // string in Groups, not null.
            if (regex_Video.IsMatch(strHtml))
            {
                videoID = regex_Video.Match(strHtml).Groups[1].Value;
                strVideoOwnerId = regex_videoOwnerId.Match(strHtml).Groups[1].Value;
            }
        }
        else
        {
            // This shop type uses a differently spelled video key and takes the seller's userId as
            // the owner.
            Regex regex_Video = new Regex(@"""imgVedioID"":""(\d+)""");
            Regex regex_videoOwnerId = new Regex(@"""userId"":""(\d+)""");
            if (regex_Err.IsMatch(strHtml))
            {
                return new DraroRo.StepTranferEntity { catid = "此宝贝已下架" };
            }

            if (regex_Video.IsMatch(strHtml))
            {
                videoID = regex_Video.Match(strHtml).Groups[1].Value;
                strVideoOwnerId = regex_videoOwnerId.Match(strHtml).Groups[1].Value;
            }

        }

        // rcid comes from the page script and is empty when the pattern misses.
        string rcid = new Regex(@"rcid:'(\d+)'").Match(strHtml).Groups[1].Value;

        // The item id is URL-encoded into the data parameter. This feed is the source for nearly
        // every field below.
        string strTestData = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D");
        // The half-second pause follows every feed call, including successful ones.
        Thread.Sleep(500);
        // A second failure ends the method with the rate-limit marker in catid, so at most two
        // feed calls are made.
        if (strTestData.IndexOf("调用成功") == -1)//请求出错 休息十秒再请求
        {
            Thread.Sleep(10 * 1000);
            strTestData = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D");
            if (strTestData.IndexOf("调用成功") == -1)
            {
                return new DraroRo.StepTranferEntity { catid = "调用频繁" };
            }
        }
        // Escaped quotes are unescaped so that nested JSON strings can be matched with plain-quote
        // patterns, which every feed regex below expects.
        strTestData = strTestData.Replace("\\\"", "\"");
        // Dispatch time is kept in hours. An hours label of 48 gives 48, a days label of 3 gives 3
        // * 24 = 72, and with neither label the value stays 0.
        int intFHTime = 0;
        Regex regex_FH = new Regex(@"{""title"":""(\d+)小时内发货""}", RegexOptions.IgnoreCase);
        Regex regex_FH2 = new Regex(@"{""title"":""(\d+)日内发货""}", RegexOptions.IgnoreCase);
        if (regex_FH.IsMatch(strTestData))
        {
            intFHTime = int.Parse(regex_FH.Match(strTestData).Groups[1].Value);
        }
        else if (regex_FH2.IsMatch(strTestData))
        {
            intFHTime = int.Parse(regex_FH2.Match(strTestData).Groups[1].Value) * 24;
        }

        // Brand entries are matched as name/value pairs with a value of 1 to 20 characters.
        MatchCollection BrandNodes= new Regex(@"{""name"":""品牌"",""value"":"".{1,20}""}", RegexOptions.IgnoreCase).Matches(strTestData);
        Boolean bOtherBrand = false;
        // bOtherBrand becomes true only when the feed has neither warning phrase and some brand
        // value is a generic placeholder such as other, description, details or self-owned brand.
        // If either phrase is present it stays false whatever the brand is.
        if (strTestData.IndexOf("盗图")==-1 && strTestData.IndexOf("必究") == -1)
        {
            foreach (Match BrandNode in BrandNodes)
            {
                if (BrandNode.Value.IndexOf("描述") != -1 || BrandNode.Value.IndexOf("详情") != -1 ||
                    BrandNode.Value.ToLower().IndexOf("other") != -1 || BrandNode.Value.IndexOf("其他") != -1 || BrandNode.Value.IndexOf("其它") != -1
                    || BrandNode.Value.IndexOf("qita") != -1 || BrandNode.Value.IndexOf("othe") != -1
                    || BrandNode.Value.IndexOf("自主品牌") != -1)
                {
                    bOtherBrand = true;
                }

            }
        }

        // The feed's categoryId becomes catid on success and is empty when absent.
        string strCatId = new Regex(@"""categoryId"":""(\d+)""").Match(strTestData).Groups[1].Value;
        string strState = "";
        string strCity = "";
        // strLocal is the seller's origin text, a province followed by a city as in the trailing
        // example.
        string strLocal = new Regex(@"""from"":""(.[^""]{1,20})""").Match(strTestData).Groups[1].Value; //浙江温州

        // Both branches run the same two-pass lookup. Only the table they read differs.
        if (!bSqlite_client)
        {
            DraroRo.REGION sp = null;
            // Level-2 rows are tried as cities: the city suffix is stripped before the containment
            // test, and the last matching row in list order wins. The state is what remains of
            // strLocal, so 浙江温州 minus 温州 leaves 浙江.
            foreach (DraroRo.REGION x in db.REGION.Where(x => x.LEVEL == 2).ToList())
            {
                if (strLocal.Contains(x.NAME.Replace("市", "")))
                {
                    sp = x;
                }
            }
            if (sp != null)
            {
                try
                {
                    strCity = sp.NAME.Replace("市", "");
                    strState = strLocal.Replace(strCity, "");
                }
                catch
                {
                }
            }

            // The province pass runs only when the city pass produced no state. For example,
            // strLocal 上海 matches city row 上海市, and removing 上海 leaves an empty state.
            if (strState == "")
            {
                foreach (DraroRo.REGION x in db.REGION.Where(x => x.LEVEL == 1).ToList())
                {
                    if (strLocal.Contains(x.NAME.Replace("省", "").Replace("市", "")))
                    {
                        sp = x;
                    }
                }

                if (sp != null && sp.LEVEL == 1)
                {
                    try
                    {
                        strState = sp.NAME.Replace("省", "").Replace("市", "");
                        strCity = strLocal.Replace(strState, "");
                        // A municipality name uses up all of strLocal, so the city copies the
                        // state. 上海 gives 上海 for both.
                        if (strCity == "")
                        {
                            strCity = strState;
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
            DraroRo.REGION_sqlite sp = null;
            // This runs the same city pass against the sqlite table, with identical suffix
            // stripping and last-match-wins order.
            foreach (DraroRo.REGION_sqlite x in db_sqlite.REGION_sqlite.Where(x => x.LEVEL == 2).ToList())
            {
                if (strLocal.Contains(x.NAME.Replace("市", "")))
                {
                    sp = x;
                }
            }
            if (sp != null)
            {
                try
                {
                    strCity = sp.NAME.Replace("市", "");
                    strState = strLocal.Replace(strCity, "");
                }
                catch
                {
                }
            }

            // This is the same province fallback, triggered by an empty state.
            if (strState == "")
            {
                foreach (DraroRo.REGION_sqlite x in db_sqlite.REGION_sqlite.Where(x => x.LEVEL == 1).ToList())
                {
                    if (strLocal.Contains(x.NAME.Replace("省", "").Replace("市", "")))
                    {
                        sp = x;
                    }
                }
                if (sp != null && sp.LEVEL == 1)
                {
                    try
                    {
                        strState = sp.NAME.Replace("省", "").Replace("市", "");
                        strCity = strLocal.Replace(strState, "");
                        if (strCity == "")
                        {
                            strCity = strState;
                        }
                    }
                    catch
                    {
                    }
                }

            }
        }

        // When no region matched, a fixed default location is used, so state and city always end
        // up non-empty.
        if (strState == "")
        {
            strState = "浙江";
            strCity = "温州";
        }


        // These fields stay at the text 0 unless both the price/stock pattern and the sales
        // pattern match.
        string priceText = "0";
        string qualityText = "0";
        string salecountText = "0";
        string commontcountText = "0";

        // Price and stock are captured together, with quantity required within 50 characters after
        // priceText, so both come from the same block.
        Regex priceRegex = new Regex(@"\""priceText\""\:\""(.[^""]{0,20})\"".{1,50}""quantity\""\:\""(.[^""]{0,20})\""");
        Regex salecountRegex = new Regex(@"""sellCount"":""(.[^""]{0,20})""");
        Regex PinglunRegex = new Regex(@"""commentCount"":""(.[^""]{0,20})""");

        Regex selplusRegex = new Regex(@"(.[^-]{0,20})-(.[^-]{0,20})");
        if (priceRegex.IsMatch(strTestData) && salecountRegex.IsMatch(strTestData))
        {
            priceText = priceRegex.Match(strTestData).Groups[1].Value;

            // A price range keeps only its lower bound, so 19.90-39.90 gives 19.90.
            if(selplusRegex.IsMatch(priceText))
            {
                priceText = selplusRegex.Match(priceText).Groups[1].Value;
            }

            qualityText = priceRegex.Match(strTestData).Groups[2].Value;
            salecountText = salecountRegex.Match(strTestData).Groups[1].Value;
            // The comment count has no guard of its own, so if it is missing here it becomes an
            // empty string rather than 0.
            commontcountText = PinglunRegex.Match(strTestData).Groups[1].Value;
        }


        //图片
        List<string> ItemImages = new List<string>();


        // Images come from the first images array, at most 1000 characters long. Every quoted
        // string inside it counts as one image URL.
        Regex regex_ImgBlock = new Regex(@"""images"":\[(.[^\]]{1,1000})\]");
        Regex regex_EveryImage = new Regex(@"""(.[^""]{1,100})""");
        string strBlock = regex_ImgBlock.Match(strTestData).Groups[1].Value;
        foreach (Match EveryImg in regex_EveryImage.Matches(strBlock))
        {
            // URLs containing .SS2 are left out.
            if (!EveryImg.Groups[1].Value.Contains(".SS2"))
            {
                ItemImages.Add(EveryImg.Groups[1].Value);
            }
        }

        //属性
        Regex regex_Attr = new Regex(@"""基本信息"":\[(.[^\]]{1,1000})\]");
        List<DraroRo.AttributeEntity> listAttr = new List<DraroRo.AttributeEntity>();
        // Each brace-delimited object inside the basic-info array holds one attribute.
        string attribute_json = regex_Attr.Match(strTestData).Groups[1].Value;
        MatchCollection attributeStatusNodesCollection = new Regex(@"\{.[^\}]{1,500}\}").Matches(attribute_json);
        List<String> attributeStatusJsonList = new List<String>();
        try
        {
            foreach (Match attributeNode in attributeStatusNodesCollection)
            {
                attributeStatusJsonList.Add(attributeNode.Value);
            }
        }
        catch (Exception)
        {
        }

        // Only the first key/value pair of each object is read. Its value is split on spaces and
        // commas into separate entries under the same name, so a value of red,blue gives two
        // entries.
        Regex regex_attr_values = new Regex(@"""(.[^""]{0,20})"":""(.[^""]{0,100})");
        foreach (String x in attributeStatusJsonList)
        {
            Match match2 = regex_attr_values.Match(x);
            string strattrname = match2.Groups[1].Value;
            foreach (string strvalue in match2.Groups[2].Value.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                listAttr.Add(new DraroRo.AttributeEntity { name = strattrname, value = strvalue });
            }
        }



        //SKU处理
        List<DraroRo.ColorSkuEntity> skucolors = new List<DraroRo.ColorSkuEntity>();
        List<DraroRo.SkuEntity> skus = new List<DraroRo.SkuEntity>();

        // Each SKU group has a pid, a name and a values array. Inside it each value has a vid, a
        // name and an optional image, and group 4 is empty when the image is missing because of
        // the empty alternative.
        Regex RegexSkuCategory = new Regex(@"""pid"":""(\d+)"",""name"":""(.[^""]{0,40})"",""values"":\[(.[^\]]{1,10000})\]");

        Regex RegexValue = new Regex(@"""vid"":""(\d+)"",""name"":""(.[^""]{0,40})""(,""image"":""(.[^""]{0,200})""|)");

        MatchCollection cates = RegexSkuCategory.Matches(strTestData);
        foreach (Match cate in cates)
        {
            string catename = cate.Groups[2].Value;
            string cateid = cate.Groups[1].Value;

            string blockvalue = cate.Groups[3].Value;

            // Values of this pid go to skucolors. Every other pid goes to skus, with the group
            // name kept in sku.name.
            if (cateid == "1627207")//颜色sku
            {
                foreach (Match m in RegexValue.Matches(blockvalue))
                {
                    DraroRo.ColorSkuEntity subcolor = new DraroRo.ColorSkuEntity();
                    subcolor.name = m.Groups[2].Value;
                    // attribute uses the pid:vid form found in the propPath entries, which lets
                    // the SkuPrice rows be joined back to colours and options.
                    subcolor.attribute = "1627207" + ":" + m.Groups[1].Value;

                    //图片
                    if (!m.Groups[4].Value.Contains(".SS2"))
                    {
                        // imagepath stays unset for .SS2 images.
                        subcolor.imagepath = m.Groups[4].Value;
                    }
                    // A colour is skipped when its name or attribute is already listed, so the
                    // first occurrence wins.
                    if (!skucolors.Any(x => (x.name == subcolor.name) || (x.attribute == subcolor.attribute)))
                    {
                        skucolors.Add(subcolor);
                    }
                }
            }
            else
            {
                foreach (Match m in RegexValue.Matches(blockvalue))
                {

                    DraroRo.SkuEntity sku = new DraroRo.SkuEntity();
                    sku.name = catename;
                    sku.skuName = m.Groups[2].Value;

                    sku.attribute = cateid + ":" + m.Groups[1].Value;

                    //图片
                    if (!m.Groups[4].Value.Contains(".SS2"))
                    {
                        sku.imagepath = m.Groups[4].Value;
                    }

                    // Deduplication by option name spans all non-colour groups. The same value
                    // text under two different groups is therefore kept only once.
                    if (!skus.Any(x => (x.skuName == sku.skuName) || (x.attribute == sku.attribute)))
                    {
                        skus.Add(sku);
                    }
                }
            }
        }


        List<DraroRo.SkuPrice> skuPrices = new List<DraroRo.SkuPrice>();
        // Each row maps a skuId to its propPath, for example pid:vid;pid:vid.
        Regex regex_SkuRow = new Regex(@"{""skuId"":""(\d+)"",""propPath"":""(.[^""]{1,60})""}");
        // With quantity quoted, the price text is in group 3 and the stock in group 4.
        Regex regex_SkuPriceRow = new Regex(@"(\d+)"":{""price"":{""priceMoney"":""(.[^""]{1,30})"",""priceText"":""(.[^""]{1,30})"".{1,80}""quantity"":""(\d+)""");

        // With quantity as a bare number, the price text is in group 2 and the stock in group 3.
        Regex regex_SkuPriceRow2 = new Regex("\"(\\d+)\"" + @":{""price"":.{1,20}""priceText"":""(.[^""]{1,30})"".{1,80}""quantity"":(\d+)}");

        MatchCollection skusCollection = regex_SkuRow.Matches(strTestData);
        MatchCollection priceCollection = regex_SkuPriceRow.Matches(strTestData);
        MatchCollection priceCollection2 = regex_SkuPriceRow2.Matches(strTestData);
        foreach (Match x in skusCollection)
        {
            string csv = x.Groups[1].Value;
            // propPath is split on semicolons. The part holding the colour pid becomes color_vid
            // and any other part becomes sku_vid, so when there are several non-colour parts only
            // the last one is kept.
            string[] two_vid = x.Groups[2].Value.Split(';');
            string color_vid = "";
            string sku_vid = "";

            foreach (string y in two_vid)
            {
                if (y.IndexOf("1627207") != -1)
                {
                    color_vid = y;
                }
                else
                {
                    sku_vid = y;
                }
            }
            // The quoted-quantity shape is used whenever it matched at least one row. A feed
            // with no such rows falls back to the bare-number shape.
            if (priceCollection.Count > 0)
            {
                foreach (Match z in priceCollection)
                {
                    // Rows are joined on skuId and the first match wins. A SKU without a price row
                    // is left out of skuPrices.
                    if (z.Groups[1].Value == csv)
                    {
                        DraroRo.SkuPrice skuP = new DraroRo.SkuPrice();
                        skuP.color_attribute = color_vid;
                        skuP.sku_attribute = sku_vid;
                        skuP.num = z.Groups[4].Value;
                        skuP.price = z.Groups[3].Value;

                        skuPrices.Add(skuP);
                        break;
                    }
                }
            }
            else
            {
                foreach (Match z in priceCollection2)
                {
                    if (z.Groups[1].Value == csv)
                    {
                        DraroRo.SkuPrice skuP = new DraroRo.SkuPrice();
                        skuP.color_attribute = color_vid;
                        skuP.sku_attribute = sku_vid;
                        skuP.num = z.Groups[3].Value;
                        skuP.price = z.Groups[2].Value;

                        skuPrices.Add(skuP);
                        break;
                    }
                }
            }
        }

        //文字描述
        string itemTitle = new Regex("\"itemId\":\"" + itemid + "\",\"title\":\"(.[^\"]{1,100})\"").Match(strTestData).Groups[1].Value;


        string desc = "";

        // The page is fetched again, without the gb2312 argument, to find the description address.
        // The script form needing at least 50 characters is tried first, then the quoted JSON
        // form.
        string strHtmlSource = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        Regex regex_mininfo = new Regex(@"descUrl:.{1,50}'(.[^']{50,500})'");
        Regex regex_mininfo2 = new Regex(@"""descUrl"":""(.[^""]{10,500})""");
        string DetailAddress = regex_mininfo.Match(strHtmlSource).Groups[1].Value;
        string strDesc = "";

        if (DetailAddress == "")
        {
            DetailAddress = regex_mininfo2.Match(strHtmlSource).Groups[1].Value;
        }

        if (DetailAddress != "")
        {
            // Protocol-relative addresses are given an http: prefix.
            if (!DetailAddress.StartsWith("http"))
            {
                DetailAddress = "http:" + DetailAddress;
            }
            try
            {
                strDesc = GetResponseString(DetailAddress);
                // The script prefix is removed and escaped quotes and line breaks are unescaped,
                // which leaves the HTML body.
                desc = strDesc.Replace("var desc='", "").Replace(@"\""", @"""").Replace("\\\n", "\n");

                int i = 0;
                // An empty description is fetched again up to five more times, one second apart.
                while (desc == "" && i < 5)
                {
                    i++;
                    strDesc = GetResponseString(DetailAddress);
                    desc = strDesc.Replace("var desc='", "").Replace(@"\""", @"""").Replace("\\\n", "\n");
                    Thread.Sleep(1000);
                }

            }
            catch
            {
                // If any fetch throws, the mobile full-description feed is used instead. Its desc
                // value is extracted, and when that pattern misses, the whole reply with quotes
                // unescaped is kept.
                strDesc = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D");
                desc = new Regex(@"{""desc"":""(.{1,100000})""}}").Match(strDesc).Groups[1].Value;
                if (desc == "")
                {
                    desc = strDesc.Replace(@"\""", @"""");
                }
            }
        }
        else
        {
            // Without a description address, the same mobile-feed fallback is used directly.
            strDesc = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D");
            desc = new Regex(@"{""desc"":""(.{1,100000})""}}").Match(strDesc).Groups[1].Value;
            if (desc == "")
            {
                desc = strDesc.Replace(@"\""", @"""");
            }
        }



        // On success catid holds the category id, which is how callers tell this result apart from
        // the marker returns.
        DraroRo.StepTranferEntity entity = new DraroRo.StepTranferEntity();
        entity.attributteList = listAttr;
        entity.catid = strCatId;
        entity.rcid = rcid;
        entity.colorlist = skucolors;
        entity.desc = desc;
        entity.localCity = strCity;
        entity.localState = strState;
        entity.outid = itemid;
        entity.skulist = skus;
        entity.title = itemTitle;
        entity.skupriceList = skuPrices;
        entity.itemimages = ItemImages;
        entity.priceText = priceText;
        entity.qualityText = qualityText;
        entity.salecountText = salecountText;
        entity.commontcountText = commontcountText;
        entity.bOtherBrand = bOtherBrand;
        entity.intFHTime = intFHTime;
        entity.strCCCCode = strCCC;
        entity.bTmall = bTmall;
        // The video fields are set only when a video id was found.
        if(videoID != null && videoID != "")
        {
            entity.videoID = videoID;
            // The link is built from the owner id and the video id. Owner 12 with video 34 ends in
            // /u/12/p/1/e/6/t/1/34.mp4.
            entity.videoRemoteUrl = "http://cloud.video.taobao.com/play/u/" + strVideoOwnerId + "/p/1/e/6/t/1/" + videoID + ".mp4";
        }
        return entity;
    }

    /// <summary>
    /// Returns just the listing title. When a video is found, its link is written to strVideoUrl;
    /// otherwise the ref value is left as passed in.
    /// </summary>
    public static string GetStepEntityTitle(string itemid,ref string strVideoUrl)
    {
        // Short ids return an empty title and no request is made.
        if (itemid.Length < 5)
        {
            return "";
        }
        int intTestTimes = 0;
        string strHtml = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        
        // Empty replies are retried up to five times with a one-second pause after each, so the
        // page is fetched at most six times.
        while(strHtml == "" && intTestTimes < 5)
        {
            intTestTimes += 1;
            strHtml = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
            Thread.Sleep(1000);
        }

        // The title is the text inside the title tag before the site suffix. The second suffix
        // also marks the shop type used for the video keys.
        Regex reg_Title = new Regex(@"<title>(.[^""]{1,100})-淘宝网</title>");
        Regex reg_Title_Tmall = new Regex(@"<title>(.[^""]{1,100})-tmall.com天猫</title>");

        //视频
        string videoID = "";
        string strVideoOwnerId = "";

        if (!reg_Title_Tmall.IsMatch(strHtml))
        {
            Regex regex_Video = new Regex(@"""videoId"":""(\d+)""");
            Regex regex_videoOwnerId = new Regex(@"""videoOwnerId"":""(\d+)""");

            if (regex_Video.IsMatch(strHtml))
            {
                videoID = regex_Video.Match(strHtml).Groups[1].Value;
                strVideoOwnerId = regex_videoOwnerId.Match(strHtml).Groups[1].Value;
            }
            if(videoID!="")
            {
                strVideoUrl = "http://cloud.video.taobao.com/play/u/" + strVideoOwnerId + "/p/1/e/6/t/1/" + videoID + ".mp4";

            }
            
        }
        else
        {
            Regex regex_Video = new Regex(@"""imgVedioID"":""(\d+)""");
            Regex regex_videoOwnerId = new Regex(@"""userId"":""(\d+)""");

            if (regex_Video.IsMatch(strHtml))
            {
                videoID = regex_Video.Match(strHtml).Groups[1].Value;
                strVideoOwnerId = regex_videoOwnerId.Match(strHtml).Groups[1].Value;
            }
            if (videoID != "")
            {
                strVideoUrl = "http://cloud.video.taobao.com/play/u/" + strVideoOwnerId + "/p/1/e/6/t/1/" + videoID + ".mp4";

            }

        }

        // The ordinary suffix is tried first. If neither matches, for example because every fetch
        // came back empty, the result is an empty string.
        if (reg_Title.IsMatch(strHtml))
        {
            return reg_Title.Match(strHtml).Groups[1].Value;
        }
        else if (reg_Title_Tmall.IsMatch(strHtml))
        {
            return reg_Title_Tmall.Match(strHtml).Groups[1].Value;
        }

        return "";
    }
}
