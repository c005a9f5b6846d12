/*
 * Runs keyword searches against the marketplace's mobile search one results page at a time. Each
 * listing goes through price, sales, shop-type, excluded-word, video and comment-ratio filters
 * before its detail data is fetched for shipping time, title, location and sales. The two product
 * collectors pass every surviving item to the BackgroundWorker with ReportProgress code 1 and send
 * text status messages with code 0. When a response contains 滑动 they send code 99 with a URL, then
 * spin until the shared static flag bgolbal_cek_word is set. The title collector instead gathers
 * distinct titles into a list it returns, and ReplaceHtmlTag strips markup from text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DraroRo;

public static partial class Helper
{
    /// <summary>
    /// Scans each keyword in lwords through the mobile search page URL and reports qualifying items
    /// as StepTranferEntity objects via bg.ReportProgress(1, item). Pages run from 0 up to
    /// iPageCount inclusive and never past the totalPage the response gives, so iPageCount 2
    /// requests pages 0, 1 and 2. bg must not be null, because the loop condition reads
    /// bg.CancellationPending before any null check. An exception that escapes the page's item loop
    /// only ends that page, while one raised elsewhere ends the current keyword and moves to the
    /// next.
    /// </summary>
    public static void GetUrl_BK_M_New2(bool bLH2, bool bNoTmall, bool bLH, BackgroundWorker bg, string[] lwords, Dictionary<string, string> dicCon, int iPageCount, int SaleCount2, decimal minPrice, decimal maxPrice, List<string> listNotContain, int iJXType = 1, int piDRS = 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
    {

        Dictionary<string, List<string>> doneListByPage = new Dictionary<string, List<string>>();
        DotNet4.Utilities.HttpHelper http1 = new DotNet4.Utilities.HttpHelper();

        int iPage = 1;
        List<string> listOut = new List<string>();
        foreach (var word in lwords)
        {
            try
            {
                // Null or empty keywords are skipped without any request.
                if (String.IsNullOrEmpty(word))
                    continue;
                if (doneListByPage.ContainsKey(word))
                {
                    continue;
                }
                List<string> doneurls = new List<string>();
                int ipage1 = iPageCount;
                iPage = 0;
                // Starts as a ceiling of 200 and is replaced by the response's totalPage once a
                // page parses, so paging ends at whichever of iPageCount and totalPage comes
                // first.
                int allPage = 200;
                while ((!bg.CancellationPending && !(iPage > ipage1)) && !(iPage > allPage))
                {
                    string url = "";
                    // The keyword is URL-encoded; the query asks for sale-sorted list results, 20
                    // per page, and page carries the zero-based counter.
                    url = "https://s.m.taobao.com/search?&sort=_sale&event_submit_do_new_search_auction=1&_input_charset=utf-8&topSearch=1&atype=b&searchfrom=1&action=home%3Aredirect_app_action&from=1&q=" + System.Web.HttpUtility.UrlEncode(word) + "&sst=1&n=20&buying=buyitnow&abtest=27&wlsort=27&style=list&closeModues=nav%2Cselecthot%2Conesearch&filter=service_myf&page=" + iPage;
                    string html = "";
                    // Retries the same request half a second apart until it returns non-empty text
                    // or cancellation is requested; exceptions are swallowed and simply lead to
                    // another attempt.
                    while (true)
                    {
                        if (bg.CancellationPending)
                        {
                            break;
                        }
                        try
                        {
                            html = getHtml_AddCookies2(url, Encoding.UTF8);
                            // All whitespace, ordinary spaces included, is removed before parsing,
                            // so text values such as titles also lose their spaces.
                            html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                            if (html != "")
                                break;
                        }
                        catch
                        {

                        }
                        System.Threading.Thread.Sleep(500);
                    }

                    // A response containing 滑动 is treated as blocked: the shared static fields are
                    // reset and the URL is published so that whatever handles progress code 99 can
                    // act on it and set bgolbal_cek_word to true.
                    if (html.Contains("滑动"))
                    {
                        global_cookie_query = "";
                        // Cleared before the report so the wait below cannot end on a flag left
                        // over from an earlier block.
                        bgolbal_cek_word = false;
                        strgolbal_cek_word = word;
                        Regex regUrl = new Regex("\"url\":\"(.[^\"]{1,10000})\"");
                        golbal_cek_url = url;
                        if (bg != null)
                        {
                            // Progress code 99 carries the blocked URL rather than a status
                            // message.
                            bg.ReportProgress(99, golbal_cek_url);
                        }
                        // Busy-waits with no sleep until bgolbal_cek_word becomes true or
                        // cancellation is requested, keeping this thread running at full speed
                        // while it waits.
                        while (true)
                        {

                            if (bg != null && bg.CancellationPending)
                                break;

                            if (bgolbal_cek_word == true)
                                break;
                        }


                        // Fetched once more after the wait, with no further test for a block or an
                        // empty answer.
                        html = getHtml_AddCookies2(url, Encoding.UTF8);
                        html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                    }



                    // Pages are reported one-based, so internal page 0 shows as page 1.
                    bg.ReportProgress(0, "关键词:" + word + " 第" + (iPage + 1) + "页采集");
                    // Deserialization sits outside the inner try blocks, so a page that cannot be
                    // parsed ends the whole keyword through the per-keyword catch.
                    DraroRo.JsonTB.info33.Rootobject ri = JsonHelper.ToObject<DraroRo.JsonTB.info33.Rootobject>(html);
                    try
                    {
                        // If totalPage is missing or not an integer, allPage keeps its previous
                        // value.
                        allPage = int.Parse(ri.totalPage);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // This break leaves the page loop, not just the item loop.
                        if (bg.CancellationPending)
                        {
                            break;
                        }
                        foreach (DraroRo.JsonTB.info33.Itemsarray list in ri.itemsArray)
                        {
                            // With bNoTmall set, listings whose userType is "1" are skipped
                            // without any report.
                            if (!bNoTmall || (!(list.userType == "1")))
                            {
                                Regex reg = new Regex(@"(\d+)");
                                string nickname;
                                string userID;
                                StepTranferEntity item = new StepTranferEntity();
                                item.outid = list.item_id;
                                item.title = list.title;
                                item.commontcountText = list.commentCount;
                                item.priceText = list.priceShow.price;
                                item.salecountText = list.sold;
                                item.localCity = list.location;
                                nickname = list.nick;
                                userID = list.userId;
                                // A comment count with no digit at all is normalised to "0"; text
                                // that has digits but other characters too still fails int.Parse
                                // in the comment-ratio test and rejects the item there.
                                if (!reg.IsMatch(item.commontcountText))
                                {
                                    item.commontcountText = "0";
                                }
                                // An item is dropped silently when its title or seller nick
                                // contains any excluded word; empty strings in listNotContain
                                // are ignored, since they would match everything.
                                if (listNotContain != null &&
                                listNotContain.Any(x => { return x != "" && (item.title.Contains(x) || nickname.Contains(x)); }))
                                {

                                }
                                else
                                {
                                    // Price bounds are inclusive; a price decimal.Parse cannot
                                    // read throws into the catch around the item loop, which
                                    // abandons the rest of the page.
                                    if (decimal.Parse(item.priceText) < minPrice || decimal.Parse(item.priceText) > maxPrice)
                                    {
                                        bg.ReportProgress(0, item.outid + "价格范围不符合");
                                        continue;
                                    }

                                    // The sold figure from the search list decides the sales
                                    // threshold here, before any detail request is made.
                                    if (String.IsNullOrEmpty(item.salecountText))
                                        item.salecountText = "0";
                                    if (decimal.Parse(item.salecountText) < SaleCount2)
                                    {
                                        bg.ReportProgress(0, item.outid + "销量不符合");
                                        continue;
                                    }
                                    else
                                    {
                                        // Detail lookup for this item id through the h5 API; the
                                        // pause after it spaces out consecutive requests.
                                        string str8 = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + item.outid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                                        System.Threading.Thread.Sleep(500);
                                        // When 调用成功 is absent from the answer, the call waits 10
                                        // seconds and retries once; the retried answer is used
                                        // whatever it contains.
                                        if (str8.IndexOf("调用成功") == -1)
                                        {
                                            System.Threading.Thread.Sleep(10000);
                                            str8 = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + item.outid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                                        }
                                        // Unescapes embedded quotes so the regexes below can match
                                        // JSON that is nested as a string.
                                        str8 = str8.Replace("\\\"", "\"");
                                        // Replaces the list title with the title paired to this
                                        // itemId in the detail data (1 to 101 characters); when
                                        // nothing matches, Groups[1].Value is empty, so the title
                                        // becomes an empty string.
                                        Regex rt = new Regex("\"itemId\":\"" + item.outid + "\",\"title\":\"(.[^\"]{1,100})\"");
                                        item.title = rt.Match(str8).Groups[1].Value;
                                        // iFHTimeItem holds this item's shipping promise in
                                        // hours; 0 means neither pattern matched.
                                        int iFHTimeItem = 0;
                                        Regex reg22 = new Regex("{\"title\":\"(\\d+)小时内发货\"}", RegexOptions.IgnoreCase);

                                        Regex reg27 = new Regex("{\"title\":\"(\\d+)日内发货\"}", RegexOptions.IgnoreCase);
                                        // The hours pattern is tried first; a days figure is
                                        // converted, so a promise of 3 days becomes 72 hours.
                                        if (reg22.IsMatch(str8))
                                        {
                                            iFHTimeItem = int.Parse(reg22.Match(str8).Groups[1].Value);

                                        }
                                        else
                                        {
                                            if (reg27.IsMatch(str8))
                                            {
                                                iFHTimeItem = int.Parse(reg27.Match(str8).Groups[1].Value) * 24;
                                            }
                                        }
                                        item.priceText = item.priceText;
                                        item.intFHTime = iFHTimeItem;
                                        if (bFHTime == true && item.intFHTime > iFHTime)
                                        {
                                            bg.ReportProgress(0, item.outid + "发货时间过长！" + item.intFHTime);
                                            continue;
                                        }
                                        if (bFHTime == true && item.intFHTime == 0)
                                        {
                                            bg.ReportProgress(0, item.outid + "发货时长不明确！" + item.intFHTime);
                                            continue;
                                        }
                                        if (String.IsNullOrEmpty(item.salecountText))
                                            item.salecountText = "0";
                                        // confirmcount defaults to the sold figure and is replaced
                                        // only when bLH fetches real counts.
                                        item.confirmcount = item.salecountText;
                                        if (String.IsNullOrEmpty(item.commontcountText))
                                            item.commontcountText = "0";
                                        // Keeps the item only if half its sales, using integer
                                        // division, is at least its comment count: sales 9 and
                                        // comments 5 give 4 < 5, so it is rejected, while sales 10
                                        // and comments 5 pass. Counts that int.Parse rejects also
                                        // reject the item.
                                        if (bLH2)
                                        {
                                            try
                                            {
                                                int iCom = int.Parse(item.commontcountText);
                                                int iSale = int.Parse(item.salecountText);
                                                if (iSale / 2 < iCom)
                                                {
                                                    bg.ReportProgress(0, item.outid + "不符合蓝海检测条件2");
                                                    continue;
                                                }
                                            }
                                            catch
                                            {
                                                bg.ReportProgress(0, item.outid + "不符合蓝海检测条件2");
                                                continue;
                                            }
                                        }
                                        // Values shown when the confirmation check is off:
                                        // soldcount "-" and iLH "0".
                                        item.soldcount = "-";
                                        item.iLH = "0";
                                        if (bLH == true)
                                        {

                                            // GetStepEntityConfirm supplies soldcount and
                                            // confirmcount for this item and seller, overwriting
                                            // the list-derived values.
                                            StepTranferEntity newitem = GetStepEntityConfirm(bg, item.outid, userID);
                                            item.soldcount = newitem.soldcount;
                                            item.confirmcount = newitem.confirmcount;
                                            try
                                            {
                                                int iSold = int.Parse(item.soldcount);
                                                int iConfirm = int.Parse(item.confirmcount);
                                                // iLH becomes "1" when sold exceeds confirmed by
                                                // more than half the confirmed count, otherwise "2":
                                                // sold 100 and confirmed 60 give 40 > 30, so "1";
                                                // sold 80 and confirmed 60 give 20 > 30, false, so
                                                // "2".
                                                if (iSold - iConfirm > iConfirm / 2)
                                                {
                                                    item.iLH = "1";
                                                    bg.ReportProgress(1, item);
                                                }
                                                else
                                                {
                                                    item.iLH = "2";
                                                    bg.ReportProgress(1, item);
                                                }
                                            }
                                            catch
                                            {
                                                // Counts that cannot be parsed drop the item without
                                                // a report.
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // Without bLH, every item that reaches this point is
                                            // reported.
                                            bg.ReportProgress(1, item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // The page advances even when the item loop stopped part-way through an
                    // exception.
                    iPage++;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Performs the same scan as GetUrl_BK_M_New2, but search pages come from getOnlineDataAA with
    /// a JSON parameter string and run from 1 to iPageCount. The cheap price and shop-type filters
    /// run before the per-item requests. Title, video presence, location, sales and shipping time
    /// all come from per-item requests, and with bVideo set, items whose GetStepEntityTitle call
    /// yields no imgurl are dropped.
    /// </summary>
    public static void GetUrl_BK_M_New3(bool bVideo, bool bLH2, bool bNoTmall, bool bLH, BackgroundWorker bg, string[] lwords, Dictionary<string, string> dicCon, int iPageCount, int SaleCount2, decimal minPrice, decimal maxPrice, List<string> listNotContain, int iJXType = 1, int piDRS = 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
    {

        Dictionary<string, List<string>> doneListByPage = new Dictionary<string, List<string>>();
        DotNet4.Utilities.HttpHelper http1 = new DotNet4.Utilities.HttpHelper();

        int iPage = 0;
        List<string> listOut = new List<string>();
        // PostDataAA is started on a background task and never awaited, so the scan begins without
        // waiting for it.
        System.Threading.Tasks.Task.Factory.StartNew(() =>
        {
            PostDataAA();
        });
        foreach (var word in lwords)
        {
            try
            {
                if (String.IsNullOrEmpty(word))
                    continue;
                if (doneListByPage.ContainsKey(word))
                {
                    continue;
                }
                List<string> doneurls = new List<string>();
                int ipage1 = iPageCount;
                iPage = 1;
                int allPage = 200;
                // Same stop rules as GetUrl_BK_M_New2: cancellation, iPageCount or the reported
                // totalPage, with the counter starting at 1.
                while ((!bg.CancellationPending && !(iPage > ipage1)) && !(iPage > allPage))
                {
                    string url = "", html = "";
                    while (true)
                    {
                        if (bg.CancellationPending)
                        {
                            break;
                        }
                        try
                        {
                            // The keyword is placed into the JSON string as is; the request asks
                            // for results sorted by sales, ten per page, with start_price 1 and
                            // end_price 3000, while minPrice and maxPrice are applied locally
                            // below.
                            html = getOnlineDataAA("{\"n\":\"10\",\"page\":" + iPage + ",\"q\":\"" + word + "\",\"apptimestamp\":\"##tstamp##\",\"info\":\"wifi\",\"sort\":\"_sale\",\"style\":\"list\",\"network\":\"wifi\",\"showspu\":\"false\",\"sputips\":\"off\",\"subtype\":\"shade_recommand\",\"areaCode\":\"CN\",\"needTabs\":\"false\",\"referrer\":\"com.taobao.taobao\",\"sversion\":\"5.8\",\"itemfields\":\"commentCount,newDsr\",\"schemaType\":\"all\",\"setting_on\":\"imgBanners,userdoc,tbcode,pricerange,localshop,smartTips,firstCat,dropbox,realsale,insertTexts,tabs\",\"editionCode\":\"CN\",\"filterEmpty\":\"true\",\"filterUnused\":\"true\",\"new_shopstar\":\"true\",\"search_action\":\"initiative\",\"homePageVersion\":\"v54\",\"searchFramework\":\"false\",\"search_wap_mall\":\"false\",\"filter\":\"service_myf\",\"start_price\":1,\"end_price\":3000}", word);
                            if (html != "")
                                break;
                        }
                        catch
                        {

                        }
                    }

                    // Handles a response containing 滑动 as GetUrl_BK_M_New2 does: reset the shared
                    // statics, report code 99, busy-wait on bgolbal_cek_word, then fetch once
                    // more.
                    if (html.Contains("滑动"))
                    {
                        global_cookie_query = "";
                        bgolbal_cek_word = false;
                        strgolbal_cek_word = word;
                        Regex regUrl = new Regex("\"url\":\"(.[^\"]{1,10000})\"");
                        url = regUrl.Match(html).Groups[1].Value;
                        golbal_cek_url = url;
                        if (bg != null)
                        {
                            bg.ReportProgress(99, golbal_cek_url);
                        }
                        while (true)
                        {

                            if (bg != null && bg.CancellationPending)
                                break;

                            if (bgolbal_cek_word == true)
                                break;
                        }


                        html = getOnlineDataAA("{\"n\":\"10\",\"page\":" + iPage + ",\"q\":\"" + word + "\",\"apptimestamp\":\"##tstamp##\",\"info\":\"wifi\",\"sort\":\"_sale\",\"style\":\"list\",\"network\":\"wifi\",\"showspu\":\"false\",\"sputips\":\"off\",\"subtype\":\"shade_recommand\",\"areaCode\":\"CN\",\"needTabs\":\"false\",\"referrer\":\"com.taobao.taobao\",\"sversion\":\"5.8\",\"itemfields\":\"commentCount,newDsr\",\"schemaType\":\"all\",\"setting_on\":\"imgBanners,userdoc,tbcode,pricerange,localshop,smartTips,firstCat,dropbox,realsale,insertTexts,tabs\",\"editionCode\":\"CN\",\"filterEmpty\":\"true\",\"filterUnused\":\"true\",\"new_shopstar\":\"true\",\"search_action\":\"initiative\",\"homePageVersion\":\"v54\",\"searchFramework\":\"false\",\"search_wap_mall\":\"false\",\"filter\":\"service_myf\",\"start_price\":1,\"end_price\":3000}", word);
                        html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                    }



                    // iPage starts at 1 here, so the page number is reported as it stands.
                    bg.ReportProgress(0, "关键词:" + word + " 第" + (iPage) + "页采集");
                    // Removes the callback( wrapper and one trailing parenthesis; Replace removes
                    // every occurrence of callback(, not only the leading one.
                    html = html.Replace("callback(", "");
                    if (html.EndsWith(")"))
                    {
                        html = html.Substring(0, html.Length - 1);
                    }

                    DraroRo.JsonTB.JsonInfo9.Rootobject ri = new DraroRo.JsonTB.JsonInfo9.Rootobject();
                    try
                    {
                        // A page that fails to deserialize is skipped and the counter advanced, so
                        // one bad page does not end the keyword.
                        ri = JsonHelper.ToObject<DraroRo.JsonTB.JsonInfo9.Rootobject>(html);
                    }
                    catch (Exception ex)
                    {
                        iPage++;
                        continue;
                    }


                    try
                    {
                        // totalPage sits under data in this response; an unreadable value keeps
                        // the previous ceiling.
                        allPage = int.Parse(ri.data.totalPage);
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (bg.CancellationPending)
                        {
                            break;
                        }
                        foreach (DraroRo.JsonTB.JsonInfo9.Itemsarray list in ri.data.itemsArray)
                        {
                            // Entries without an item_id are ignored without a report.
                            if (list.item_id != null)
                            {
                                Regex reg = new Regex(@"(\d+)");
                                string nickname;
                                string userID;
                                StepTranferEntity item = new StepTranferEntity();
                                item.outid = list.item_id.ToString();
                                item.title = "";
                                item.commontcountText = list.commentCount;
                                item.priceText = list.priceShow.price;
                                item.localCity = list.location;

                                // With bNoTmall set, entries whose userType is "1" are reported
                                // and dropped.
                                if (bNoTmall && (list.userType == "1"))
                                {
                                    bg.ReportProgress(0, item.outid + "天猫产品放弃");
                                }
                                else
                                {
                                    // Price is checked before any per-item request, so
                                    // out-of-range items cost no extra traffic.
                                    if (decimal.Parse(item.priceText) < minPrice || decimal.Parse(item.priceText) > maxPrice)
                                    {
                                        bg.ReportProgress(0, item.outid + "价格范围不符合");
                                        continue;
                                    }
                                    if (bg.CancellationPending)
                                    {
                                        // Inside the item loop this break only ends the current
                                        // page; the while condition then stops the scan.
                                        break;
                                    }
                                    nickname = list.nick;
                                    userID = list.userId;
                                    // A comment count with no digit is normalised to "0" before
                                    // the comment-ratio test.
                                    if (!reg.IsMatch(item.commontcountText))
                                    {
                                        item.commontcountText = "0";
                                    }
                                    var imgurl = "";
                                    // GetStepEntityTitle returns the item title and fills imgurl;
                                    // an empty imgurl counts as no video when bVideo is set.
                                    var title = GetStepEntityTitle(item.outid, ref imgurl);
                                    if (String.IsNullOrEmpty(imgurl) && bVideo == true)
                                    {
                                        bg.ReportProgress(0, item.outid + "不包含视频");
                                    }
                                    else
                                    {
                                        // When no title comes back, item.title stays empty, so the
                                        // exclusion test below in effect checks only the seller
                                        // nick.
                                        if (!String.IsNullOrEmpty(title))
                                        {
                                            item.title = title;
                                        }
                                        if (listNotContain != null &&
                                        listNotContain.Any(x => { return x != "" && (item.title.Contains(x) || nickname.Contains(x)); }))
                                        {

                                        }
                                        else
                                        {
                                            if (bg.CancellationPending)
                                            {
                                                break;
                                            }
                                            // Same detail request, pause and single retry after 10
                                            // seconds as in GetUrl_BK_M_New2.
                                            string html22 = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + item.outid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                                            System.Threading.Thread.Sleep(500);
                                            if (html22.IndexOf("调用成功") == -1)
                                            {
                                                System.Threading.Thread.Sleep(10000);
                                                html22 = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + item.outid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                                            }
                                            html22 = html22.Replace("\\\"", "\"");
                                            int iFHTimeItem = 0;
                                            Regex reg22 = new Regex("{\"title\":\"(\\d+)小时内发货\"}", RegexOptions.IgnoreCase);

                                            Regex reg27 = new Regex("{\"title\":\"(\\d+)日内发货\"}", RegexOptions.IgnoreCase);
                                            if (reg22.IsMatch(html22))
                                            {
                                                iFHTimeItem = int.Parse(reg22.Match(html22).Groups[1].Value);

                                            }
                                            else
                                            {
                                                if (reg27.IsMatch(html22))
                                                {
                                                    iFHTimeItem = int.Parse(reg27.Match(html22).Groups[1].Value) * 24;
                                                }
                                            }
                                            item.priceText = item.priceText;
                                            item.intFHTime = iFHTimeItem;
                                            if (bFHTime == true && item.intFHTime > iFHTime)
                                            {
                                                bg.ReportProgress(0, item.outid + "发货时间过长！" + item.intFHTime);
                                                continue;
                                            }
                                            if (bFHTime == true && item.intFHTime == 0)
                                            {
                                                bg.ReportProgress(0, item.outid + "发货时长不明确！" + item.intFHTime);
                                                continue;
                                            }
                                            // The detail data's from field (1 to 11 characters)
                                            // overrides the location taken from the search list.
                                            Regex reg65 = new Regex(@"\""from\"":\""(.[^""]{0,10})\""");
                                            if (reg65.IsMatch(html22))
                                            {
                                                item.localCity = reg65.Match(html22).Groups[1].Value;
                                            }
                                            // sellCount from the detail data is the only source of
                                            // salecountText in this method, so the sales threshold
                                            // uses the detail figure.
                                            Regex reg75 = new Regex(@"\""sellCount\"":\""(.[^""]{0,20})\""");
                                            if (reg75.IsMatch(html22))
                                            {
                                                string salecount = reg75.Match(html22).Groups[1].Value;

                                                item.salecountText = salecount;
                                            }
                                            // A sellCount that decimal.Parse cannot read throws
                                            // here, and the catch around the item loop then ends
                                            // the page.
                                            if (String.IsNullOrEmpty(item.salecountText))
                                                item.salecountText = "0";
                                            if (decimal.Parse(item.salecountText) < SaleCount2)
                                            {
                                                bg.ReportProgress(0, item.outid + "销量不符合");
                                                continue;
                                            }
                                            else
                                            {
                                                if (bg.CancellationPending)
                                                {
                                                    break;
                                                }
                                                if (String.IsNullOrEmpty(item.salecountText))
                                                    item.salecountText = "0";
                                                item.confirmcount = item.salecountText;
                                                if (String.IsNullOrEmpty(item.commontcountText))
                                                    item.commontcountText = "0";
                                                // iLH starts at "0" and becomes "1" or "2" only when
                                                // the confirmation check runs; this method gives
                                                // soldcount no default.
                                                item.iLH = "0";
                                                // Same comment-ratio rule as GetUrl_BK_M_New2: half
                                                // the sales, with integer division, must be at least
                                                // the comment count.
                                                if (bLH2)
                                                {
                                                    try
                                                    {
                                                        int iCom = int.Parse(item.commontcountText);
                                                        int iSale = int.Parse(item.salecountText);
                                                        if (iSale / 2 < iCom)
                                                        {
                                                            bg.ReportProgress(0, item.outid + "不符合蓝海检测条件2");
                                                            continue;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        bg.ReportProgress(0, item.outid + "不符合蓝海检测条件2");
                                                        continue;
                                                    }
                                                }
                                                if (bg.CancellationPending)
                                                {
                                                    break;
                                                }
                                                // Same sold-versus-confirmed classification as
                                                // GetUrl_BK_M_New2; counts that cannot be parsed
                                                // drop the item silently.
                                                if (bLH == true)
                                                {

                                                    StepTranferEntity newitem = GetStepEntityConfirm(bg, item.outid, userID);
                                                    item.soldcount = newitem.soldcount;
                                                    item.confirmcount = newitem.confirmcount;
                                                    try
                                                    {
                                                        int iSold = int.Parse(item.soldcount);
                                                        int iConfirm = int.Parse(item.confirmcount);
                                                        if (iSold - iConfirm > iConfirm / 2)
                                                        {
                                                            item.iLH = "1";
                                                            bg.ReportProgress(1, item);
                                                        }
                                                        else
                                                        {
                                                            item.iLH = "2";
                                                            bg.ReportProgress(1, item);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    bg.ReportProgress(1, item);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                    // The page advances whether or not the item loop finished.
                    iPage++;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Collects distinct titles from getOnlineDataAA search pages and returns every collected title
    /// across all keywords, in the order found. Progress goes only to bgTitle with code 0, and no
    /// code-1 items are reported. A title already collected under an earlier keyword is not counted
    /// again, so a keyword whose results overlap can yield fewer than iCount new titles.
    /// </summary>
    public static List<string> GetUrl_BK_M_New_title(int iCount, System.ComponentModel.BackgroundWorker bgTitle, string[] lwords, int iPageCount, int SaleCount2, decimal minPrice, decimal maxPrice, List<string> listNotContain, int iJXType = 1, int piDRS = 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
    {
        Dictionary<string, List<string>> doneListByPage = new Dictionary<string, List<string>>();
        // Shared across all keywords: it is both the duplicate check and the list that is
        // returned.
        List<string> doneTitles = new List<string>();
        DotNet4.Utilities.HttpHelper http1 = new DotNet4.Utilities.HttpHelper();

        int iPage = 1;
        List<string> listOut = new List<string>();
        int iCount0 = 0;
        System.Threading.Tasks.Task.Factory.StartNew(() =>
        {
            PostDataAA();
        });
        foreach (var word in lwords)
        {
            // The per-keyword count restarts for each keyword, so iCount applies to each keyword
            // separately.
            iCount0 = 0;
            try
            {
                if (String.IsNullOrEmpty(word))
                    continue;
                if (doneListByPage.ContainsKey(word))
                {
                    continue;
                }
                List<string> doneurls = new List<string>();
                int ipage1 = iPageCount;
                iPage = 1;
                int allPage = 200;
                // Paging stops once iCount titles have been added for this keyword; the count is
                // tested only between pages, so one page can push it past iCount.
                while ((!bgTitle.CancellationPending && !(iPage > ipage1)) && !(iPage > allPage) && iCount0 < iCount)
                {
                    string url = "https://s.m.taobao.com/search?&sort=_sale&event_submit_do_new_search_auction=1&_input_charset=utf-8&topSearch=1&atype=b&searchfrom=1&action=home%3Aredirect_app_action&from=1&q=" + System.Web.HttpUtility.UrlEncode(word) + "&sst=1&n=20&buying=buyitnow&abtest=27&wlsort=27&style=list&closeModues=nav%2Cselecthot%2Conesearch&filter=service_myf&page=" + iPage;
                    string html = "";
                    while (true)
                    {
                        if (bgTitle.CancellationPending)
                        {
                            break;
                        }
                        try
                        {
                            html = getOnlineDataAA("{\"n\":\"10\",\"page\":" + iPage + ",\"q\":\"" + word + "\",\"apptimestamp\":\"##tstamp##\",\"info\":\"wifi\",\"sort\":\"_sale\",\"style\":\"list\",\"network\":\"wifi\",\"showspu\":\"false\",\"sputips\":\"off\",\"subtype\":\"shade_recommand\",\"areaCode\":\"CN\",\"needTabs\":\"false\",\"referrer\":\"com.taobao.taobao\",\"sversion\":\"5.8\",\"itemfields\":\"commentCount,newDsr\",\"schemaType\":\"all\",\"setting_on\":\"imgBanners,userdoc,tbcode,pricerange,localshop,smartTips,firstCat,dropbox,realsale,insertTexts,tabs\",\"editionCode\":\"CN\",\"filterEmpty\":\"true\",\"filterUnused\":\"true\",\"new_shopstar\":\"true\",\"search_action\":\"initiative\",\"homePageVersion\":\"v54\",\"searchFramework\":\"false\",\"search_wap_mall\":\"false\",\"filter\":\"service_myf\",\"start_price\":1,\"end_price\":3000}", word);
                            // Each request that returns without throwing is followed by a
                            // one-second pause; this method has no 滑动 check.
                            System.Threading.Thread.Sleep(1000);
                            if (html != "")
                                break;
                        }
                        catch
                        {

                        }
                    }


                    // Strips the callback( wrapper and one trailing parenthesis before
                    // deserializing.
                    html = html.Replace("callback(", "");
                    if (html.EndsWith(")"))
                    {
                        html = html.Substring(0, html.Length - 1);
                    }
                    DraroRo.JsonTB.JsonInfo9.Rootobject ri = new DraroRo.JsonTB.JsonInfo9.Rootobject();
                    try
                    {
                        ri = JsonHelper.ToObject<DraroRo.JsonTB.JsonInfo9.Rootobject>(html);
                    }
                    catch (Exception ex)
                    {
                        // A page that fails to deserialize is skipped and the counter advanced.
                        iPage++;
                        continue;
                    }
                    try
                    {
                        allPage = int.Parse(ri.data.totalPage);
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (bgTitle.CancellationPending)
                        {
                            break;
                        }
                        foreach (DraroRo.JsonTB.JsonInfo9.Itemsarray list in ri.data.itemsArray)
                        {
                            if (list.item_id != null)
                            {
                                Regex reg = new Regex(@"(\d+)");
                                string nickname;
                                string userID;
                                StepTranferEntity item = new StepTranferEntity();
                                item.outid = list.item_id.ToString();
                                item.title = "";
                                item.commontcountText = list.commentCount;
                                item.priceText = list.priceShow.price;
                                // sameCount is the sales figure kept when realSales contains no
                                // digits.
                                item.salecountText = list.sameCount;
                                item.localCity = list.location;
                                // The first pattern takes digits at the end of realSales, with an
                                // optional leading +, or a decimal at its start; the match Value
                                // keeps any +, which decimal.Parse accepts. For "1.5万" the second
                                // alternative yields "1.5", which the 万 step turns into 15000. The
                                // cast to int truncates, so "1.23456万" gives 12345.
                                if (Regex.IsMatch(list.realSales, @"[+]{0,1}(\d+)$|^[+]{0,1}(\d+\.\d+)"))
                                {
                                    item.salecountText = Regex.Match(list.realSales, @"[+]{0,1}(\d+)$|^[+]{0,1}(\d+\.\d+)").Value;
                                    // The 万 test appends to item.soldcount, which this method
                                    // assigns only further down from list.sold.
                                    if (list.realSales.Contains(item.soldcount + "万"))
                                    {
                                        item.salecountText = Convert.ToString((int)(decimal.Parse(item.salecountText) * 10000));
                                    }
                                    item.confirmcount = item.salecountText;
                                }
                                else if (Regex.IsMatch(list.realSales, @"(\d+)"))
                                {
                                    item.salecountText = Regex.Match(list.realSales, @"(\d+)").Value;
                                    if (list.realSales.Contains(item.soldcount + "万"))
                                    {
                                        item.salecountText = Convert.ToString((int)(decimal.Parse(item.salecountText) * 10000));
                                    }
                                    item.confirmcount = item.salecountText;
                                }

                                // soldcount takes the raw sold text from the list entry.
                                item.soldcount = list.sold;
                                nickname = list.nick;
                                userID = list.userId;
                                if (bgTitle.CancellationPending)
                                {
                                    break;
                                }
                                // The title is still empty here, so this pass in effect screens on
                                // the seller nick; titles are screened again once fetched.
                                if (listNotContain != null &&
                                            listNotContain.Any(x => { return x != "" && (item.title.Contains(x) || nickname.Contains(x)); }))
                                {

                                }
                                else
                                {
                                    // Only a null or empty string is mapped to "0" before the
                                    // numeric checks.
                                    if (String.IsNullOrEmpty(item.salecountText))
                                    {
                                        item.salecountText = "0";
                                    }
                                    // Price bounds and the sales threshold are inclusive; only
                                    // items passing all three tests cost a title request.
                                    if (decimal.Parse(item.priceText) >= minPrice && decimal.Parse(item.priceText) <= maxPrice && decimal.Parse(item.salecountText) >= SaleCount2)
                                    {
                                        var imgurl = "";
                                        // An empty result keeps the empty title, which is then
                                        // collected once like any other title.
                                        var title = GetStepEntityTitle(item.outid, ref imgurl);
                                        if (title != "")
                                        {
                                            item.title = title;
                                        }
                                        // Adds the title only if it contains no excluded word and
                                        // has not been collected before; the per-keyword count
                                        // rises only for such new titles.
                                        if ((listNotContain == null || !listNotContain.Any(x => { return x != "" && item.title.Contains(x); })) && !doneTitles.Contains(item.title))
                                        {
                                            iCount0++;
                                            doneTitles.Add(item.title);
                                        }
                                    }
                                    else
                                    {
                                        // Rejected items are reported with the price and sales
                                        // text that failed the test.
                                        bgTitle.ReportProgress(0, item.outid + "不符合条件,价格=" + item.priceText + ",销量=" + item.salecountText);
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                    // Reports the page with the running total of titles across all keywords so
                    // far.
                    bgTitle.ReportProgress(0, "关键词:" + word + " 第" + (iPage) + "页采集,共" + doneTitles.Count + "个标题");
                    iPage++;
                }
            }
            catch (Exception ex)
            {

            }
        }

        // After cancellation the titles gathered up to that point are still returned.
        return doneTitles;
    }

    /// <summary>
    /// Turns encoded angle brackets into real ones, removes anything shaped like a tag, then
    /// deletes every remaining &amp;...; entity rather than decoding it. For example
    /// "&amp;lt;b&amp;gt;Hi&amp;amp;Yo&amp;lt;/b&amp;gt;" becomes
    /// "&lt;b&gt;Hi&amp;amp;Yo&lt;/b&gt;", then "Hi&amp;amp;Yo", then "HiYo"; with length 3 the
    /// result is "HiY". html must not be null, as Replace is called on it directly.
    /// </summary>
    public static string ReplaceHtmlTag(string html, int length = 0)
    {
        html = html.Replace("&lt;", "<").Replace("&gt;", ">");
        // Decoding first means encoded tags are stripped too; plain text between a < and the next
        // >, as in "a<b and c>d", is removed as well, giving "ad".
        string strText = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]+>", "");
        // Entities are dropped rather than translated, so "&amp;" and "&nbsp;" vanish from the
        // text.
        strText = System.Text.RegularExpressions.Regex.Replace(strText, "&[^;]+;", "");

        // A length of 0 or less, or text already short enough, leaves the result untruncated.
        if (length > 0 && strText.Length > length)
            return strText.Substring(0, length);

        return strText;
    }
}
