/*
 * Builds a StepTranferEntity for one marketplace item by combining two sources: the desktop item
 * page (CCC code, Tmall flag, video ids, rcid, description URL) and the mobile getdetail JSON
 * (title, categories, images, dispatch time, seller region, attributes, SKU options and per-SKU
 * price and stock). Most fields are pulled by regex from whitespace-stripped and unescaped text
 * rather than from the typed JSON model. The region lookup reads REGION_sqlite rows through
 * Helper.db_sqlite. The description comes from the page's descUrl, or from the mobile
 * full-description service when that URL is missing or its fetch throws. Failures are reported
 * through a marker string in catid rather than by an exception.
 */
namespace DraroRo.JsonTB
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using DraroRo.JsonTB.Info3;
    using System.Threading;

    public static class Helper2
    {
        /// <summary>
        /// Returns early with a catid marker instead of throwing when the id is too short, the item
        /// is delisted, or the detail service keeps refusing. Only the entity built at the end
        /// carries the scraped data.
        /// </summary>
        public static StepTranferEntity GetStepEntityFromUrl1(string itemid)
        {
            if (itemid.Length < 5)
            {
                StepTranferEntity entity = new StepTranferEntity();
                entity.catid = "此宝贝已下架";
                return entity;
            }
            // Removing newlines, spaces, tabs and carriage returns lets the later patterns match
            // tight text, such as "tmall.com天猫" and title="…">CCC证书编号, without allowing for
            // whitespace.
            string strme = Helper.GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312"), "").Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
            Regex regexd = new Regex("此宝贝已下架");
            string cccCode = "";
            Regex regexp = new Regex("title=\"(\\d+)\">CCC证书编号");
            Regex regexp1 = new Regex("title=\"(\\d+)\">证书编号");
            // The CCC-labelled certificate number takes precedence. The plain 证书编号 label is used
            // only when no CCC match exists, and the code stays empty when neither appears.
            if (regexp.IsMatch(strme))
            {
                cccCode = regexp.Match(strme).Groups[1].Value;
            }
            else if (regexp1.IsMatch(strme))
            {
                cccCode = regexp1.Match(strme).Groups[1].Value;
            }
            bool bTmall = false;
            if (strme.Contains("tmall.com天猫"))
            {
                bTmall = true;
            }
            Regex regex = new Regex("\"videoId\":\"(\\d+)\"");
            Regex regex1 = new Regex("\"videoOwnerId\":\"(\\d+)\"");
            string videoID = "";
            string videoOwnerId = "";
            // The delisted check runs after the CCC and Tmall parsing but before any request to
            // the mobile service, so no detail call is made for a removed item.
            if (regexd.IsMatch(strme))
            {
                StepTranferEntity entity2 = new StepTranferEntity();
                entity2.catid = "此宝贝已下架";
                return entity2;
            }
            // The owner id is read only when a video id exists. If only the video id matches, the
            // owner id stays empty and the play URL built at the end has an empty owner segment.
            if (regex.IsMatch(strme))
            {
                videoID = regex.Match(strme).Groups[1].Value;
                videoOwnerId = regex1.Match(strme).Groups[1].Value;
            }
            Regex regexc = new Regex("rcid:'(\\d+)'");
            string rcid = regexc.Match(strme).Groups[1].Value;
            string strall = Helper.GetResponseString(
                "https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D",
                Encoding.UTF8, "");
            // The call waits 500 ms after the first detail request. If the reply lacks "调用成功", it
            // waits 10000 ms and retries once; a second failure returns an entity whose only
            // content is the catid "调用频繁".
            Thread.Sleep(0x1f4);
            if (strall.IndexOf("调用成功") == -1)
            {
                Thread.Sleep(0x2710);
                strall = Helper.GetResponseString(
                    "https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D",
                    Encoding.UTF8, "");
                if (strall.IndexOf("调用成功") == -1)
                {
                    StepTranferEntity entity3 = new StepTranferEntity();
                    entity3.catid = "调用频繁";
                    return entity3;
                }
            }
            DraroRo.JsonTB.Rootobject rootobject = JsonHelper.ToObject<DraroRo.JsonTB.Rootobject>(strall);
            StepTranferEntity entity4 = new StepTranferEntity();
            entity4.itemid = rootobject.data.item.itemId;
            entity4.title = rootobject.data.item.title;
            entity4.catid = rootobject.data.item.categoryId;
            entity4.rcid = rootobject.data.item.rootCategoryId;
            entity4.itemimages = rootobject.data.item.images.ToList<string>();
            // The detail reply embeds JSON inside escaped strings. Turning \" into " lets every
            // regex below match nested keys such as "priceText" and "基本信息" as plain quoted text.
            strall = strall.Replace("\\\"", "\"");
            int iHour = 0;
            // The dispatch time is stored in hours. "48小时内发货" gives 48, and "3日内发货" gives 3 × 0x18
            // = 72. The hour form is checked first, and the result is 0 when neither form matches.
            Regex regexhour = new Regex("{\"title\":\"(\\d+)小时内发货\"}", RegexOptions.IgnoreCase);
            Regex regexday = new Regex("{\"title\":\"(\\d+)日内发货\"}", RegexOptions.IgnoreCase);
            if (regexhour.IsMatch(strall))
            {
                iHour = int.Parse(regexhour.Match(strall).Groups[1].Value);
            }
            else if (regexday.IsMatch(strall))
            {
                iHour = int.Parse(regexday.Match(strall).Groups[1].Value) * 0x18;
            }
            entity4.intFHTime = iHour;
            string province = "";
            string city = "";
            // The "from" value is the seller location text, at most 21 characters, and it is
            // matched against region names after their 市/省 suffix is removed.
            string localCity = new Regex("\"from\":\"(.[^\"]{1,20})\"").Match(strall).Groups[1].Value;
            DraroRo.REGION_sqlite region_sqlite = null;
            // The loop scans every level-2 row and does not stop, so the last row whose trimmed
            // name occurs in localCity wins. For localCity "浙江杭州", the row "杭州市" gives city "杭州",
            // and removing that leaves province "浙江".
            foreach (DraroRo.REGION_sqlite region_sqliteR in (from x in Helper.db_sqlite.REGION_sqlite
                                                                         where x.LEVEL == 2
                                                                         select x).ToList<DraroRo.REGION_sqlite>())
            {
                if (localCity.Contains(region_sqliteR.NAME.Replace("市", "")))
                {
                    region_sqlite = region_sqliteR;
                }
            }
            if (region_sqlite != null)
            {
                try
                {
                    city = region_sqlite.NAME.Replace("市", "");
                    province = localCity.Replace(city, "");
                }
                catch
                {
                }
            }
            // The level-1 pass runs only if the city pass produced no province. For "上海" with a
            // row "上海市", province becomes "上海"; removing it leaves city empty, so city is set
            // equal to province. region_sqlite is reset before this loop, so a level-2 hit does
            // not survive when no level-1 row matches.
            if (province == "")
            {
                region_sqlite = null;
                foreach (DraroRo.REGION_sqlite region_sqliteS in (from x in Helper.db_sqlite.REGION_sqlite
                                                                             where x.LEVEL == 1
                                                                             select x).ToList<DraroRo.REGION_sqlite>())
                {
                    if (localCity.Contains(region_sqliteS.NAME.Replace("省", "").Replace("市", "")))
                    {
                        region_sqlite = region_sqliteS;
                    }
                }
                if (region_sqlite != null)
                {
                    try
                    {
                        province = region_sqlite.NAME.Replace("省", "").Replace("市", "");
                        city = localCity.Replace(province, "");
                        if (city == "")
                        {
                            city = province;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // When neither pass resolves a province, the fixed pair 浙江 / 温州 is used, so the
            // localState and localCity fields are never left empty.
            if (province == "")
            {
                province = "浙江";
                city = "温州";
            }
            // apiStack[0].value is itself a JSON string, so it is deserialized a second time into
            // the Info3 model. This throws if apiStack is empty.
            DraroRo.JsonTB.Info3.Rootobject rootobject1 = JsonHelper.ToObject<DraroRo.JsonTB.Info3.Rootobject>(rootobject.data.apiStack[0].value);
            entity4.commontcountText = rootobject.data.item.commentCount;
            entity4.salecountText = rootobject1.item.sellCount;
            string priceText = "0";
            string quality = "0";
            string saleCount = "0";
            string commentCount = "0";
            Regex regex2 = new Regex("\\\"priceText\\\":\\\"(.[^\"]{0,20})\\\".{1,50}\\\"quantity\\\":\\\"(.[^\"]{0,20})\\\"");
            Regex regex3 = new Regex("\\\"sellCount\\\":\\\"(.[^\"]{0,20})\\\"");
            Regex regex4 = new Regex("\"commentCount\":\"(.[^\"]{0,20})\"");
            Regex regex16 = new Regex("(.[^-]{0,20})-(.[^-]{0,20})");
            // Price, stock, sales and comment counts are taken only when both the price/quantity
            // pattern and the sellCount pattern match; otherwise all four stay "0". A range such
            // as "12.50-30.00" is cut to its lower bound "12.50".
            if (regex2.IsMatch(strall) && regex3.IsMatch(strall))
            {
                priceText = regex2.Match(strall).Groups[1].Value;
                if (regex16.IsMatch(priceText))
                {
                    priceText = regex16.Match(priceText).Groups[1].Value;
                }
                quality = regex2.Match(strall).Groups[2].Value;
                saleCount = regex3.Match(strall).Groups[1].Value;
                commentCount = regex4.Match(strall).Groups[1].Value;
            }
            entity4.qualityText = quality;
            // The "基本信息" block runs up to the first "]}]". Each {…} object inside it, up to 1000
            // characters, is one attribute record, and only its first "key":"value" pair is read.
            Regex regex5 = new Regex("\"基本信息\":\\[(((?!\\]\\}\\]).)*.{1,10})\\]\\}\\]");
            List<AttributeEntity> atrrList = new List<AttributeEntity>();
            string strdata = regex5.Match(strall).Groups[1].Value;
            MatchCollection matchs = new Regex("\\{.[^\\}]{1,1000}\\}").Matches(strdata);
            List<string> listdata = new List<string>();
            try
            {
                foreach (Match match in matchs)
                {
                    listdata.Add(match.Value);
                }
            }
            catch (Exception)
            {
            }
            Regex regex5R = new Regex("\"(.[^\"]{0,20})\":\"(.[^\"]{0,100})");
            foreach (string bItem in listdata)
            {
                Match match1 = regex5R.Match(bItem);
                string attrName = match1.Groups[1].Value;
                // A value holding several entries becomes one AttributeEntity per entry. For
                // {"材质":"棉 麻"}, two records named 材质 are produced, with values 棉 and 麻; spaces and
                // commas both separate entries and empty pieces are dropped.
                foreach (string val in match1.Groups[2].Value.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries))
                {
                    AttributeEntity entity7 = new AttributeEntity();
                    entity7.name = attrName;
                    entity7.value = val;
                    atrrList.Add(entity7);
                }
            }
            List<List<SkuEntity>> skulist_all = new List<List<SkuEntity>>();
            // Each match is one SKU property: its pid, its display name, and its values list,
            // which runs up to the next "pid". regex8 then reads each value's vid, name and
            // optional image.
            Regex regex6 = new Regex("\"pid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\",\"values\":\\[(((?!\"pid\").)*.{1,10})\\]");
            Regex regex8 = new Regex("\"vid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\"(,\"image\":\"(.[^\"]{0,200})\"|)");
            foreach (Match match2 in regex6.Matches(strall))
            {
                string name = match2.Groups[2].Value;
                string code = match2.Groups[1].Value;
                string macthString = match2.Groups[3].Value;
                List<SkuEntity> attbList = new List<SkuEntity>();
                foreach (Match match4 in regex8.Matches(macthString))
                {
                    SkuEntity item = new SkuEntity();
                    item.name = name;
                    item.skuName = match4.Groups[2].Value;
                    item.attribute = code + ":" + match4.Groups[1].Value;
                    // A pid is taken only once: when any earlier property list already holds an
                    // attribute beginning with the same "pid:", every value of the repeated block
                    // is ignored. Images containing ".SS2" are not kept. Within one property, a
                    // value repeating a name or a pid:vid pair is skipped.
                    if (!skulist_all.Any<List<SkuEntity>>(x => x.Any<SkuEntity>(y => y.attribute.Contains(code + ":"))))
                    {
                        if (!match4.Groups[4].Value.Contains(".SS2"))
                        {
                            item.imagepath = match4.Groups[4].Value;
                        }
                        if (!attbList.Any<SkuEntity>(x => x.skuName == item.skuName || x.attribute == item.attribute))
                        {
                            attbList.Add(item);
                        }
                        // For Tmall items, reading stops once a property has 0x18 (24) values.
                        // Other items keep every value.
                        if ((attbList.Count >= 0x18) && bTmall)
                        {
                            break;
                        }
                    }
                }
                if (attbList.Count > 0)
                {
                    skulist_all.Add(attbList);
                }
            }
            // This pass runs only when the first one found no property. It uses a greedy values
            // capture of up to 100000 characters instead of stopping at the next "pid", with the
            // same dedup, image and Tmall rules.
            if (skulist_all.Count == 0)
            {
                foreach (Match match5 in new Regex("\"pid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\",\"values\":\\[(.{1,100000})\\]").Matches(strall))
                {
                    string name = match5.Groups[2].Value;
                    string code = match5.Groups[1].Value;
                    string macthString = match5.Groups[3].Value;
                    List<SkuEntity> attbList = new List<SkuEntity>();
                    foreach (Match match4 in regex8.Matches(macthString))
                    {
                        SkuEntity item = new SkuEntity();
                        item.name = name;
                        item.skuName = match4.Groups[2].Value;
                        item.attribute = code + ":" + match4.Groups[1].Value;
                        if (!skulist_all.Any<List<SkuEntity>>(x => x.Any<SkuEntity>(y => y.attribute.Contains(code + ":"))))
                        {
                            if (!match4.Groups[4].Value.Contains(".SS2"))
                            {
                                item.imagepath = match4.Groups[4].Value;
                            }
                            if (!attbList.Any<SkuEntity>(x => (x.skuName == item.skuName) || (x.attribute == item.attribute)))
                            {
                                attbList.Add(item);
                            }
                            if ((attbList.Count >= 0x18) && bTmall)
                            {
                                break;
                            }
                        }
                    }
                    if (attbList.Count > 0)
                    {
                        skulist_all.Add(attbList);
                    }
                }
            }
            List<SkuPrice> priceList = new List<SkuPrice>();
            // Each skuId maps to a propPath such as "1627207:28341;20509:28315". The path is split
            // on ';' into pid:vid pairs that match the attribute strings built above.
            Regex regexskuId = new Regex("{\"skuId\":\"(\\d+)\",\"propPath\":\"(.[^\"]{1,300})\"}");
            Regex regexSkuPirce = new Regex("(\\d+)\":{\"price\":{\"priceMoney\":\"(.[^\"]{1,30})\",\"priceText\":\"(.[^\"]{1,30})\".{1,80}\"quantity\":\"(\\d+)\"");
            Regex regexSkuPirce2 = new Regex("\"(\\d+)\":{\"price\":.{1,20}\"priceText\":\"(.[^\"]{1,30})\".{1,80}\"quantity\":(\\d+)}");
            MatchCollection matchesid = regexskuId.Matches(strall);
            // Two price layouts are handled. The first has a quoted quantity and a priceMoney
            // field; the second has an unquoted quantity. The second is consulted only when the
            // first produced no match anywhere in the reply.
            MatchCollection matchesPricce1 = regexSkuPirce.Matches(strall);
            MatchCollection matchesPricce2 = regexSkuPirce2.Matches(strall);
            foreach (Match match6 in matchesid)
            {
                string id = match6.Groups[1].Value;
                string[] skuAtrr = match6.Groups[2].Value.Split(new char[] { ';' });
                List<string> listSkuAtrr = new List<string>();
                foreach (string skuAt in skuAtrr)
                {
                    listSkuAtrr.Add(skuAt);
                }
                if (matchesPricce1.Count > 0)
                {
                    foreach (Match match7 in matchesPricce1)
                    {
                        if (match7.Groups[1].Value == id)
                        {
                            SkuPrice item = new SkuPrice();
                            item.listSkuAttr = listSkuAtrr;
                            item.num = match7.Groups[4].Value;
                            item.price = match7.Groups[3].Value;
                            // Only the first price entry with the same skuId is considered. It is
                            // dropped when some stored entry's pairs all occur within this SKU's
                            // pairs, so SKUs covering the same combination keep the earliest
                            // price.
                            if (priceList.Any<SkuPrice>(x => x.listSkuAttr.All<string>(y => listSkuAtrr.Any<string>(p => p == y))))
                            {
                                break;
                            }
                            priceList.Add(item);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (Match match8 in matchesPricce2)
                    {
                        if (match8.Groups[1].Value == id)
                        {
                            SkuPrice item = new SkuPrice();
                            item.listSkuAttr = listSkuAtrr;
                            item.num = match8.Groups[3].Value;
                            item.price = match8.Groups[2].Value;
                            if (priceList.Any<SkuPrice>(x => x.listSkuAttr.All<string>(y => listSkuAtrr.Any<string>(p => p == y))))
                            {
                                break;
                            }
                            priceList.Add(item);
                            break;
                        }
                    }
                }
            }
            // The title is read from the text next to this item's own itemId, not from the typed
            // model, so an id not followed by a title gives an empty string.
            string title = new Regex("\"itemId\":\"" + itemid + "\",\"title\":\"(.[^\"]{1,100})\"").Match(strall).Groups[1].Value;
            string decs = "";
            string str9 = strme;
            Regex hopeProp = new Regex("descUrl:.{1,50}'(.[^']{50,500})'");
            Regex regex10 = new Regex("\"descUrl\":\"(.[^\"]{10,500})\"");
            // The description URL is looked for first in the page script form (descUrl: … '…',
            // 50–500 characters), then in the JSON form. A protocol-relative URL gets an "http:"
            // prefix before fetching.
            string url = hopeProp.Match(str9).Groups[1].Value;
            string str11 = "";
            if (url == "")
            {
                url = regex10.Match(str9).Groups[1].Value;
            }
            if (url != "")
            {
                if (!url.StartsWith("http"))
                {
                    url = "http:" + url;
                }
                try
                {
                    string strd = Helper.GetResponseString(url, Encoding.GetEncoding("gb2312"), "");
                    decs = strd.Replace("var desc='", "").Replace("\\\"", "\"").Replace("\\\n", "\n");
                    int idi = 0;
                    // An empty description is refetched up to five more times, sleeping 1000 ms
                    // after each attempt. Any exception during these fetches switches to the
                    // mobile full-description service instead.
                    while ((decs == "") && (idi < 5))
                    {
                        idi++;
                        strd = Helper.GetResponseString(url, Encoding.GetEncoding("gb2312"), "");
                        decs = strd.Replace("var desc='", "").Replace("\\\"", "\"").Replace("\\\n", "\n");
                        Thread.Sleep(0x3e8);
                    }
                }
                catch
                {
                    str11 = Helper.GetResponseString(
                        "https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D",
                        Encoding.UTF8, "");
                    // From the service reply, only the text between {"desc":" and the closing "}}
                    // is kept. If that is missing, the whole reply, with \" unescaped, becomes the
                    // description.
                    decs = new Regex("{\"desc\":\"(.{1,100000})\"}}").Match(str11).Groups[1].Value;
                    if (decs == "")
                    {
                        decs = str11.Replace("\\\"", "\"");
                    }
                }
            }
            else
            {
                str11 = Helper.GetResponseString(
                    "https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D",
                    Encoding.UTF8, "");
                decs = new Regex("{\"desc\":\"(.{1,100000})\"}}").Match(str11).Groups[1].Value;
                if (decs == "")
                {
                    decs = str11.Replace("\\\"", "\"");
                }
            }
            StepTranferEntity entity8 = new StepTranferEntity();
            entity8.attributteList = atrrList;
            entity8.rcid = rcid;
            entity8.skulist_all = skulist_all;
            entity8.desc = decs;
            // desNoImg is given the same text as desc. No images are removed here.
            entity8.desNoImg = decs;
            entity8.localCity = city;
            entity8.localState = province;
            entity8.outid = itemid;
            entity8.itemid = itemid;
            entity8.title = title;
            entity8.skupriceList = priceList;
            entity8.priceText = priceText;
            entity8.qualityText = quality;
            entity8.salecountText = saleCount;
            entity8.commontcountText = commentCount;
            entity8.intFHTime = iHour;
            entity8.strCCCCode = cccCode;
            entity8.bTmall = bTmall;
            // The video fields stay unset when the page had no videoId. Otherwise, the play URL is
            // built from the owner id and the video id.
            if (videoID != "")
            {
                entity8.videoID = videoID;
                entity8.videoRemoteUrl = "http://cloud.video.taobao.com/play/u/" + videoOwnerId + "/p/1/e/6/t/1/" + videoID + ".mp4";
            }
            return entity8;
        }
    }
}
