/*
 * Talks to the shop site's web endpoints over HTTP to support a seller. It posts a new
 * shipping-fee template built from the given fees and returns the new template's id. It pages
 * through existing templates into an id-to-name map, collects item-to-category pairs from a
 * keyword search, and reads a search's total result count. The largest method walks sale-sorted
 * search pages for each keyword at 44 items per page, filters every listing, and reports survivors
 * and their shops' other items through bgWW. Requests depend on state and helpers held elsewhere
 * in the partial class, such as the cookie and token in HelperGlobal, getAgent, MyUrlEnCode and
 * getHtml_NotCookies. Most network and parsing failures are swallowed, so callers get empty
 * strings or partly filled dictionaries rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using DotNet4.Utilities;
using DraroRo;
using System.Net;
public static partial class Helper
{



    /// <summary>
    /// Posts the template form using the logged-in session and returns the templateId found in the
    /// response, or an empty string when none appears. name and addressID are URL-encoded into the
    /// form. strFee is the express start fee, listFee the destinations with their own start fee,
    /// and strStandard the piece count each fee covers. consignDate carries iFHSC only when bFHSC
    /// is true.
    /// </summary>
    public static string GetPage_Template_Add(string name, string addressID, string strFee, List<PostFee2> listFee, string strStandard, bool bFHSC, int iFHSC)
    {

        string url = "https://delivery.taobao.com/user/template_setting.htm?/user/template_setting.htm=";

        HttpWebRequest req1 = WebRequest.Create(url) as HttpWebRequest;
        req1.Method = "POST";
         // Keep-Alive goes through SetHeaderValue because HttpWebRequest treats Connection as a
         // restricted header that cannot be set directly through the Headers indexer.
         SetHeaderValue(req1.Headers, "Connection", "Keep-Alive");
        // With Expect: 100-continue off, the body is sent together with the headers instead of
        // after waiting for a 100 response.
        req1.ServicePoint.Expect100Continue = false;
        req1.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
         req1.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
        // The session cookie here and the _tb_token_ value below both come from HelperGlobal, so
        // they must already be set before this method is called.
        req1.Headers["Cookie"]= HelperGlobal.global_cookies;
        req1.Host= "delivery.taobao.com";
        req1.Referer= "https://delivery.taobao.com/user/template_setting.htm";
        req1.UserAgent= getAgent();
        StringBuilder builder = new StringBuilder();
        builder.Append("_tb_token_="+ HelperGlobal.global_token+"&");
        builder.Append("action=user/template_setting_action&");
        builder.Append("addressId="+MyUrlEnCode(addressID)+"&");
        builder.Append("auctionid=&");
        builder.Append("auctionids=&");
        builder.Append("bearFreight=0&");
        builder.Append("categoryid=&");
        string strsc = "";
        if(bFHSC)
        {
            strsc = iFHSC.ToString();
        }
        // Example: bFHSC true with iFHSC 48 sends consignDate=48. bFHSC false sends consignDate=
        // with no value.
        builder.Append("consignDate="+strsc+"&");
        builder.Append("event_submit_do_save_template=1&");
        builder.Append("forceSellerPay=&");
        builder.Append("fromType=&");

        // The shipping-method rules are JSON. Express is enabled with a start fee of strFee and an
        // add fee of 0.00, plus one rule per entry of listFee with that entry's start fee for its
        // destination. The other three methods stay unchecked. The whole document is URL-encoded
        // so it travels as one form value.
        List<string> listDetails = new List<string>();
        foreach (PostFee2 fee in listFee)
        {
            listDetails.Add("{\"addFee\":\"0.00\",\"addStandard\":\"" + strStandard + "\",\"destination\":{\"destinationIds\":[" + fee.id + "],\"destinationNames\":[\"" + fee.name + "\"]},\"startFee\":\"" + fee.fee + "\",\"startStandard\":\"" + strStandard + "\",\"wayDay\":\"\"}");
        }
        string sNormal = MyUrlEnCode("{\"checkboxGroup\":[{\"checked\":true,\"defaultFee\":false,\"disabled\":false,\"template\":{\"defaultConfig\":[{\"addonAfter\":\"{unit}内\",\"name\":\"startStandard\",\"value\":\"" + strStandard + "\"},{\"addonAfter\":\"元，\",\"name\":\"startFee\",\"value\":\"" + strFee + "\"},{\"addonAfter\":\"{unit}，\",\"label\":\"每增加\",\"name\":\"addStandard\",\"value\":\"" + strStandard + "\"},{\"addonAfter\":\"元\",\"label\":\"增加运费\",\"name\":\"addFee\",\"value\":\"0.00\"}],\"details\":[" + Program.Join(listDetails, ",") + "],\"title\":\"默认运费\"},\"title\":\"快递\",\"value\":\"-4\"},{\"checked\":false,\"defaultFee\":false,\"disabled\":false,\"template\":{\"defaultConfig\":[{\"addonAfter\":\"{unit}内\",\"name\":\"startStandard\",\"value\":\"1\"},{\"addonAfter\":\"元，\",\"name\":\"startFee\",\"value\":\"\"},{\"addonAfter\":\"{unit}，\",\"label\":\"每增加\",\"name\":\"addStandard\",\"value\":\"1\"},{\"addonAfter\":\"元\",\"label\":\"增加运费\",\"name\":\"addFee\",\"value\":\"\"}],\"title\":\"默认运费\"},\"title\":\"EMS\",\"value\":\"-7\"},{\"checked\":false,\"defaultFee\":false,\"disabled\":false,\"template\":{\"defaultConfig\":[{\"addonAfter\":\"{unit}内\",\"name\":\"startStandard\",\"value\":\"1\"},{\"addonAfter\":\"元，\",\"name\":\"startFee\",\"value\":\"\"},{\"addonAfter\":\"{unit}，\",\"label\":\"每增加\",\"name\":\"addStandard\",\"value\":\"1\"},{\"addonAfter\":\"元\",\"label\":\"增加运费\",\"name\":\"addFee\",\"value\":\"\"}],\"title\":\"默认运费\"},\"title\":\"平邮\",\"value\":\"-1\"},{\"checked\":false,\"defaultFee\":false,\"disabled\":false,\"template\":{\"defaultConfig\":[{\"addonAfter\":\"{unit}内\",\"name\":\"startStandard\",\"value\":\"1\"},{\"addonAfter\":\"元，\",\"name\":\"startFee\",\"value\":\"\"},{\"addonAfter\":\"{unit}，\",\"label\":\"每增加\",\"name\":\"addStandard\",\"value\":\"1\"},{\"addonAfter\":\"元\",\"label\":\"增加运费\",\"name\":\"addFee\",\"value\":\"\"}],\"title\":\"默认运费\"},\"title\":\"家装物流\",\"value\":\"3\"}],\"tips\":[\"除指定地区外，其余地区的运费采用“默认运费”\"],\"title\":\"运送方式：\"}");
        // The conditional free-shipping rule is fixed JSON. It is enabled for the listed
        // destinations under serviceType -4, the same value the express method uses above.
        string sPromotion = MyUrlEnCode("{\"checked\":true,\"template\":{\"details\":[{\"designated\":{\"pre\":\"1_5.00\",\"value\":\"2\"},\"destination\":{\"destinationIds\":[110000,120000,130000,140000,210000,220000,230000,310000,320000,330000,340000,350000,360000,370000,410000,420000,430000,440000,450000,460000,500000,510000,520000,530000,610000],\"destinationNames\":[\"北京,天津,河北,山西,辽宁,吉林,黑龙江,上海,江苏,浙江,安徽,福建,江西,山东,河南,湖北,湖南,广东,广西,海南,重庆,四川,贵州,云南,陕西\"]},\"serviceType\":\"-4\"}]},\"tips\":\"<img src='//img.alicdn.com/tps/i1/TB1Sw5KFVXXXXb7XFXX1xhnFFXX-23-12.png'>可选\",\"title\":\"指定条件包邮\",\"value\":\"0\"}");

        builder.Append("normalTemplate="+sNormal+"&");
        builder.Append("promotionTemplate="+sPromotion+"&");
        builder.Append("selectedPostageid=&");
        builder.Append("templateId=&");
        builder.Append("templateName="+MyUrlEnCode(name)+"&");
        builder.Append("type=&");
        builder.Append("unique=&");
        // This last field has no trailing ampersand, because every earlier Append already ends
        // with one.
        builder.Append("valuation=0");


        string document = builder.ToString();

        #region 提交发送
        // ContentLength must be the UTF-8 byte count, not the string length, because non-ASCII
        // template names take several bytes per character.
        byte[] buffer = System.Text.Encoding.UTF8.GetBytes(document);
        req1.ContentLength = buffer.Length;
        Stream stream = req1.GetRequestStream();
        stream.Write(buffer, 0, buffer.Length);
        stream.Close();
        #endregion
        #region 返回接受
        string html;
        using (HttpWebResponse res = req1.GetResponse() as HttpWebResponse)
        using (StreamReader reader = new StreamReader(res.GetResponseStream()))
        {
        html = reader.ReadToEnd();
        // The response is URL-decoded and then passed through Unicode2String before the templateId
        // pattern is matched against it.
        html = Unicode2String(MyUrlDeCode(html));

        res.Close();
        }
        #endregion

        // In this response the id is an unquoted number, so "templateId":123 yields 123. Only the
        // first match is used.
        Regex r1 = new Regex("\"templateId\":(\\d+)", RegexOptions.IgnoreCase);

        if (r1.IsMatch(html))
        {

            return r1.Match(html).Groups[1].Value;
        }
        else
            return "";
    }




    /// <summary>
    /// Returns every shipping template as id to name. It reads page 1 to learn totalPage, then
    /// requests pages 1 through totalPage. Any failure, such as a missing page count or a repeated
    /// id, ends the scan and returns whatever was collected so far.
    /// </summary>
    public static Dictionary<string,string> GetPage_Template()
    {
        Dictionary<string, string> dic1 = new Dictionary<string, string>();

        new HttpHelper();
       
        try
        {
            
            string firsthtml = GetPage_Template_AddCookies("1");

            Regex r1111 = new Regex("\"currentPage\":(\\d+),\"totalPage\":(\\d+)", RegexOptions.IgnoreCase);
            // Group 2 is totalPage. If the pattern is absent, parsing the empty group throws, and
            // the catch returns an empty dictionary.
            int iPage = int.Parse(r1111.Match(firsthtml).Groups[2].Value);

            // Page 1 is fetched again on the first pass, so with totalPage 3 the endpoint is
            // called four times in all.
            for (int i = 0; i < iPage; i++)
            {

                // Here templateId is a quoted string, unlike in the create response. The name must
                // start within 1 to 50 characters after the id and runs up to the next double
                // quote.
                Regex rPrice = new Regex("\"templateId\":\"(\\d+)\".{1,50}\"name\":\"([^\"]{1,500})", RegexOptions.IgnoreCase);


                MatchCollection mcPrice = rPrice.Matches(GetPage_Template_AddCookies((i+1).ToString()));
                foreach (Match m in mcPrice)
                {
                    // Dictionary.Add throws on a repeated id, and that ends the whole scan through
                    // the outer catch.
                    dic1.Add(m.Groups[1].Value, m.Groups[2].Value);
                }
            }
        }
        catch
        {

        }
        return dic1;
    }
    /// <summary>
    /// Adds item-id-to-category-id pairs from one search page for keyword into the caller's
    /// dictionary. The dictionary is passed by ref and may already hold entries from earlier calls.
    /// Existing item ids are kept unchanged. An empty keyword or a request failure leaves the
    /// dictionary as it was or partly filled.
    /// </summary>
    public static void GetCatetoryID_Keyword_Ini(string keyword,int iCount,ref Dictionary<string,string> dicItemID_CatID)
    {
        try
        {
            if (string.IsNullOrEmpty(keyword)) return;

            DotNet4.Utilities.HttpHelper hh = new DotNet4.Utilities.HttpHelper();
            DotNet4.Utilities.HttpItem hi;
            // The keyword is URL-encoded into the query. initiative_id joins year, month and day
            // without zero padding, unlike getProductCountFromKeyword.
            hi = new DotNet4.Utilities.HttpItem
            {
                URL = "https://s.taobao.com/search?q=" + System.Web.HttpUtility.UrlEncode(keyword) + "&js=1&stats_click=search_radio_all%3A1&initiative_id=staobaoz_" + DateTime.Now.Year +DateTime.Now.Month +DateTime.Now.Day+ "&ie=utf8"
                ,
                Method = "get",
                IsToLower = false,
                Cookie = "",
                Referer = "",
                Postdata = "",
                Timeout = 100000,

                ReadWriteTimeout = 30000,
                UserAgent = getAgent(),
                ContentType = "text/html",
                Allowautoredirect = false,
                ProxyIp = "",
                ResultType = ResultType.String,
            };



            string thtml;
            thtml = hh.GetHtml(hi).Html;
            // A pair is captured only where nid is immediately followed by category in the page's
            // JSON.
            Regex r = new Regex("\"nid\":\"(\\d+)\",\"category\":\"(\\d+)\"");

            MatchCollection ms = r.Matches(thtml);
            foreach (Match m in ms)
            {
                if(m.Groups[2].Value!="" &&m.Groups[1].Value!="")
                {
                    if(!dicItemID_CatID.ContainsKey(m.Groups[1].Value))
                    {
                        // The count is checked before adding, so entries are added while the count
                        // is below iCount. With iCount 10 the dictionary holds at most 10 entries.
                        if(dicItemID_CatID.Count < iCount)
                        dicItemID_CatID.Add(m.Groups[1].Value,m.Groups[2].Value);
                    }
                }
            }
        }
        catch
        {

        }
    }



    /// <summary>
    /// Returns the search's totalCount for keyword. By default it is given in ten-thousands with
    /// the 万 suffix, so 123456 becomes 12.3456万. bRealNum true returns the raw digits, and bToday
    /// switches to a sale-sorted search URL. An empty string is returned when no count is found.
    /// </summary>
    public static string getProductCountFromKeyword(string keyword, bool bToday = false, bool bRealNum = false)
    {
        string sold = "";
        string year = DateTime.Now.Year.ToString();

        // Month and day are zero-padded so the date part of initiative_id is always eight digits.
        string month = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string day = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        string url = "https://s.taobao.com/search?q=" + System.Web.HttpUtility.UrlEncode(keyword) + "&js=1&stats_click=search_radio_all%3A1&initiative_id=staobaoz_" + year + month + day + "&ie=utf8";
        if (bToday)
            url = "https://s.taobao.com/search?q=" + System.Web.HttpUtility.UrlEncode(keyword) + "&imgfile=&js=1&initiative_id=staobaoz_" + year + month + day + "&tab=vsearch&ie=utf8&sort=sale-desc";
        string html = "";
        // Retries until a non-empty page arrives. Exceptions are swallowed and there is no limit
        // on attempts, so unless the worker is cancelled the call blocks for as long as fetching
        // keeps failing.
        while (html == "")
        {
            try
            {
                // Stripping all whitespace lets the patterns match the JSON whatever its spacing.
                html = getHtml_NotCookies(url, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
            }
            catch
            { }
            if (html == "")
            {
                if (bgWW != null && bgWW.CancellationPending)
                    break;
                System.Threading.Thread.Sleep(10000);
            }
        }
        Regex r = new Regex("\"totalCount\":(\\d+)");
        try
        {
            // When nothing matches, the group value is an empty string, not an exception.
            sold = r.Match(html).Groups[1].Value;
        }
        catch
        {

        }
        try
        {
            // Decimal division keeps the fractional digits. If parsing fails, the raw string is
            // returned.
            if (!string.IsNullOrEmpty(sold) && !bRealNum) sold = (decimal.Parse(sold) / 10000).ToString() + "万";
        }
        catch
        {
        }
        return sold;
    }

    /// <summary>
    /// For each keyword, walks sale-sorted result pages up to iPageCount pages, capped by the
    /// search's own totalCount. Accepted listings and qualifying items from the same shop are
    /// reported through bgWW.ReportProgress(1, entity). Rejections and errors are reported with
    /// progress 0 and a text message. The keys of the returned dictionary record which keywords
    /// were processed.
    /// </summary>
    public static Dictionary<string,List<string>> GetUrl_TH(string[] lwords,TongHangCondition thCondition,TongHangCJ thCJ, int iPageCount,int SaleCount2,decimal minPrice,decimal maxPrice,List<string> listNotContain,bool bFHTime=false,int iFHTime = 72,bool bYJ = false,int iYJ = 10)
    {
        Dictionary<string, List<string>> dic1 = new Dictionary<string,List<string>>();
        HttpHelper helper = new HttpHelper();

        string year = DateTime.Now.Year.ToString();

        string month = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string day = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        string sFilter = "";
        int PageIndex = 0;
        int j;



        // Holds the ids of items already reported. It is shared across all keywords, so an item
        // found under two keywords is handled only once.
        List<string> lpid = new List<string>();


        // 1-based position of the current word, used only in progress messages. It also counts
        // words that are skipped.
        int icc = 0;
        foreach (string word in lwords)
        {

            // getSearchKeyWord transforms the raw word. An empty result skips the word, and a
            // keyword already in dic1 is not scanned again.
            string tkeyword = getSearchKeyWord(word);
            icc++;
            try
            {
               
                if(string.IsNullOrEmpty(tkeyword))
                {
                    continue;
                }

                if(dic1.ContainsKey(tkeyword))
                {
                    continue;
                }
                #region DO
                List<string> ltchttp = new List<string>();
                // j is the limit on the item offset, at 44 results per page. With iPageCount 3, j
                // is 132 and offsets 0, 44 and 88 are fetched, because the loop stops
                // once the offset reaches j.
                j = iPageCount  * 44;
                PageIndex = 0;
                sFilter = "";
                
                do
                {
                    // The do-while has no other exit: paging stops only here, when the offset
                    // reaches the limit or cancellation is requested.
                    if (PageIndex >= j || bgWW.CancellationPending)
                        break;
                    string url2 = "";
                       url2 = "https://s.taobao.com/search?q=" + System.Web.HttpUtility.UrlEncode(tkeyword) + "&imgfile=&js=1&initiative_id=staobaoz_" + year + month + day + "&ie=utf8&sort=sale-desc" + sFilter;

                    string html2 = "";
                    // Retries without limit like getProductCountFromKeyword, but leaves when
                    // cancellation is requested. In that case html2 stays empty and the page
                    // yields no matches.
                    while (html2 == "")
                    {
                        if (bgWW.CancellationPending)
                            break;
                        try
                        {
                            html2 = getHtml_NotCookies(url2, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        }
                        catch { }
                        if (html2 == "" && !bgWW.CancellationPending)
                            System.Threading.Thread.Sleep(10000);
                    }

                    Regex r = new Regex("\"totalCount\":(\\d+)");
                    try
                    {
                        // Lowering j to totalCount stops paging past the last result. With j 132
                        // and totalCount 60, offsets 0 and 44 are fetched and 88 exceeds the
                        // limit.
                        int m = int.Parse(r.Match(html2).Groups[1].Value);

                        if (j > m)
                            j = m;
                    }
                    catch
                    { }

                    // Each match runs from one samestyle key up to the next one, so each segment
                    // holds one listing's fields and the field patterns below search only inside
                    // it.
                    Regex rAll1 = new Regex("\"samestyle\"((?!\"samestyle\").)*");

                    Regex rnid = new Regex("\"nid\":\"(\\d+)\"");

                    // Titles and nicks are read up to the next double quote, at most 101
                    // characters long.
                    Regex rtitle = new Regex("\"raw_title\":\"(.[^\"]{0,100})\"");

                    Regex risTmall = new Regex("\"isTmall\":(true|false)");
                    Regex rxy = new Regex("\"sellerCredit\":(\\d+)");
                    Regex rnick = new Regex("\"nick\":\"(.[^\"]{0,100})\"");

                   MatchCollection all = rAll1.Matches(html2);

                    foreach (Match m in all)
                    {
                        if (bgWW.CancellationPending)
                            break;
                        string stringSplit = m.Value;
                        #region 查看相似位置


                        string st1 = rnid.Match(stringSplit).Groups[1].Value;
                        string title = rtitle.Match(stringSplit).Groups[1].Value;
                        string nick = rnick.Match(stringSplit).Groups[1].Value;

                        // A listing whose seller nick or title contains any non-empty entry of
                        // listNotContain is dropped. Empty entries are ignored in this test.
                        if (listNotContain.Any(x => (nick.Contains(x) || title.Contains(x)) && x != ""))
                        {
                            if (bgWW != null)
                                bgWW.ReportProgress(0, tkeyword + "-" + st1 + "-违规词[" + listNotContain.First(x => nick.Contains(x) || title.Contains(x)) + "]-第个" + icc.ToString() + "关键词");

                            continue;
                        }
                        // Items already reported, under this keyword or an earlier one, are
                        // skipped without a message.
                        if (lpid.Contains(st1))
                        {

                            continue;
                        }

                        string xy = rxy.Match(stringSplit).Groups[1].Value;

                        #region 参数判断



                        // Listings flagged isTmall are dropped silently. The seller credit must
                        // then appear in thCJ.listXY, compared as the digit string taken from the
                        // page.
                        bool bTMall = risTmall.Match(stringSplit).Groups[1].Value == "true" ? true : false;
                        if (bTMall) continue;
                        if (!thCJ.listXY.Contains(xy))
                        {
                            if (bgWW != null)
                                bgWW.ReportProgress(0, tkeyword + "-" + st1 + "-信誉[" + xy + "]-第" + icc.ToString() + "个关键词 放弃");
                            continue;
                        }


                        #region 违规词


                        try
                        {

                            // These checks drop a listing whose title contains the first 2, 3 or 4
                            // characters of the seller nick, then the same prefixes of the shop
                            // name. The Length guards keep Substring in range. For example, nick
                            // abcd with a title containing ab is dropped at the 2-character step.
                            if (nick.Length > 1)
                            {
                                string tl1 = nick.Substring(0, 2);
                                if (title.Contains(tl1))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl1 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            if (nick.Length > 2)
                            {
                                string tl1 = nick.Substring(0, 3);
                                if (title.Contains(tl1))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl1 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            if (nick.Length > 3)
                            {
                                string tl1 = nick.Substring(0, 4);
                                if (title.Contains(tl1))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl1 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            // GetShopName is looked up by the item id taken from the search
                            // result.
                            string shopName = GetShopName(st1);
                            if (shopName.Length > 1)
                            {
                                string tl2 = shopName.Substring(0, 2);
                                if (title.Contains(tl2))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            if (shopName.Length > 2)
                            {
                                string tl2 = shopName.Substring(0, 3);
                                if (title.Contains(tl2))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            if (shopName.Length > 3)
                            {
                                string tl2 = shopName.Substring(0, 4);
                                if (title.Contains(tl2))
                                {
                                    if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "[" + tl2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");
                                    continue;
                                }
                            }
                            // Like the earlier test, this one ignores empty entries, since
                            // String.Contains with an empty string is always true.
                            if (listNotContain.Any(x => x != "" && (nick.Contains(x) || shopName.Contains(x))))
                            {
                                if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "-" + st1 + "-旺旺名或店铺名疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icc.ToString() + "关键词");

                                continue;
                            }
                        #endregion

                        #region 详细信息判断
                        // Item details come from GetStepEntityFromUrl. A catid with no digits is
                        // treated as message text: it is reported after a ten-second pause, and
                        // while it contains 频繁 the item is refetched after the same pause until
                        // it clears or cancellation is requested.
                        DraroRo.StepTranferEntity stepUrlentiry = GetStepEntityFromUrl(st1);
                       
                        

                        Regex rc = new Regex("(\\d+)");
                        if (!rc.IsMatch(stepUrlentiry.catid))
                        {
                            System.Threading.Thread.Sleep(10000);
                            if (bgWW != null) bgWW.ReportProgress(0, st1 + "-" + stepUrlentiry.catid);

                            if(stepUrlentiry.catid.Contains("频繁"))
                            {
                                while(stepUrlentiry.catid.Contains("频繁") && !bgWW.CancellationPending)
                                {
                                   System.Threading.Thread.Sleep(10000);
                                   stepUrlentiry = GetStepEntityFromUrl(st1);
                                }
                            }
                        }
                        // The caller's limits apply to the searched listing as in GetUrl_JX3: its
                        // sales and price, a value that doesn't parse passing as in GetUrl_BK_M,
                        // then the ship time and the shipping fee.
                        decimal dSale, dPrice;
                        if ((decimal.TryParse(stepUrlentiry.salecountText, out dSale) && dSale < SaleCount2) || (decimal.TryParse(stepUrlentiry.priceText, out dPrice) && (dPrice < minPrice || dPrice > maxPrice)))
                        {
                            if (bgWW != null) bgWW.ReportProgress(0, st1 + "-销量或价格不符！");
                            continue;
                        }
                        if (bFHTime && (stepUrlentiry.intFHTime > iFHTime || stepUrlentiry.intFHTime == 0))
                        {
                            if (bgWW != null) bgWW.ReportProgress(0, st1 + "发货时间过长或不明确！" + stepUrlentiry.intFHTime);
                            continue;
                        }
                        if (!cek_YJ(bYJ, st1, iYJ))
                        {
                            continue;
                        }

                        List<DraroRo.StepTranferEntity> listst = new List<DraroRo.StepTranferEntity>();
                        listst.Add(stepUrlentiry);
                        // Protocol-relative shop links such as //host/path get an http: prefix. An
                        // empty link stays empty.
                        string shopUrl = GetShopUrl(st1);

                        if (!shopUrl.StartsWith("http") && shopUrl != "")
                            shopUrl = "http:" + shopUrl;

                        // The shop page is decoded with the system default code page, unlike the
                        // UTF-8 search pages.
                        string html3 = getHtml_NotCookies(shopUrl, Encoding.Default);



                        // Every id=digits in the shop page is a candidate, and only ids longer
                        // than six digits are looked up. Ids already in listst are skipped.
                        MatchCollection mcHref = new Regex("id=(\\d+)", RegexOptions.None).Matches(html3);

                        bool brrr = false;
                        foreach (Match m3 in mcHref)
                        {
                            if (m3.Groups[1].Value.Length > 6 && !listst.Any(x => x.outid == m3.Groups[1].Value))
                            {
                               DraroRo.StepTranferEntity stepT = GetStepEntityFromUrl(m3.Groups[1].Value);
                                if (!rc.IsMatch(stepT.catid))
                                {
                                    System.Threading.Thread.Sleep(10000);
                                    if (bgWW != null) bgWW.ReportProgress(0, m3.Groups[1].Value + "分析中-" + stepT.catid);

                                    // An item whose catid text contains 下架 is skipped rather than
                                    // added.
                                    if (stepT.catid.Contains("下架"))
                                    {
                                        continue;
                                    }
                                    else if (stepT.catid.Contains("频繁"))
                                    {
                                        while (stepT.catid.Contains("频繁") && !bgWW.CancellationPending)
                                        {

                                            System.Threading.Thread.Sleep(10000);
                                            stepT = GetStepEntityFromUrl(m3.Groups[1].Value);

                                        }


                                    }
                                }


                                // A banned word in any shop item's title rejects the searched
                                // listing along with the rest of the shop.
                                if (listNotContain.Any(x => x != "" && stepT.title.Contains(x)))
                                {
                                    brrr = true;
                                    break;
                                }

                                listst.Add(stepT);
                            }
                        }
                        if (brrr)
                        {
                            if (bgWW != null) bgWW.ReportProgress(0, st1 + "-包含违规词");
                            continue;
                        }
                        // When lmcount is positive, it is the minimum number of distinct rcid
                        // values across the listing and its shop items. For example, lmcount 3
                        // with rcids 50, 50, 60 gives 2 distinct values, so the listing is
                        // dropped.
                        if (thCondition.lmcount > 0)
                        {
                            List<string> lcate = new List<string>();
                            foreach (DraroRo.StepTranferEntity st in listst)
                            {
                                if (!lcate.Contains(st.rcid))
                                    lcate.Add(st.rcid);
                            }


                            if (lcate.Count < thCondition.lmcount)
                            {
                                if (bgWW != null) bgWW.ReportProgress(0, st1 + "-类目数量过小");
                                continue;
                            }
                        }
                        // dzcount works the same way, on distinct localCity values.
                        if (thCondition.dzcount > 0)
                        {
                            List<string> lAddress = new List<string>();
                            foreach (DraroRo.StepTranferEntity st in listst)
                            {
                                if (!lAddress.Contains(st.localCity))
                                    lAddress.Add(st.localCity);
                            }


                            if (lAddress.Count < thCondition.dzcount)
                            {
                                if (bgWW != null) bgWW.ReportProgress(0, st1 + "-发货地数量过小");
                                continue;
                            }
                        }
                        // Each entity in listst is reported with progress 1 and its outid is
                        // recorded in lpid, marking the searched listing and its shop items as
                        // seen; an entity already reported is skipped.
                        foreach (DraroRo.StepTranferEntity st in listst)
                        {
                            if (lpid.Contains(st.outid)) continue;
                            if (bgWW != null) bgWW.ReportProgress(1, st);
                            lpid.Add(st.outid);
                        }
                        #endregion
                        }
                        catch
                        {
                            // Any exception in the filters or detail fetches drops only this
                            // listing, and the page loop goes on.
                            if (bgWW != null) bgWW.ReportProgress(0, st1 + "条件判断出错！");
                        }
                        #endregion
                        #endregion
                    }

                    // The next page is requested through the s offset parameter, in steps of 44.
                    PageIndex += 44;
                    sFilter = "&s=" + PageIndex.ToString();
                } while (true);
                // Reached only after the paging loop breaks. The ContainsKey check earlier keeps
                // this Add from meeting a duplicate key.
                dic1.Add(tkeyword, ltchttp);
                #endregion
            }
            catch(Exception e1)
            {
                // An error for one keyword is reported with its stack trace, and the scan moves on
                // to the next word.
                if (bgWW != null) bgWW.ReportProgress(0, tkeyword + "发生错误-" + e1.StackTrace.ToString());
            }
        }

        
        
        return dic1;
    }
}
