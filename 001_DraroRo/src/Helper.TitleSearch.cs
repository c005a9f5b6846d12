/*
 * Collects best-selling listing titles from marketplace search pages and judges single titles
 * against live search results. The search methods share one pattern: build a search URL, refetch
 * until the body is non-empty, and strip all whitespace so the regexes can match keys without
 * spaces. The page is then cut into per-listing chunks and fields are read from each chunk. When
 * the page lacks the expected count field, a method sets bgolbal_cek_word to false and publishes
 * the URL or title through progress code 99 on a BackgroundWorker. It then spins until something
 * else sets bgolbal_cek_word to true and continues with golbal_cek_html. GetTitle_ForLB_M and
 * GetTitle_ForLB gather titles across keywords into one shared list, while the other methods each
 * inspect a single search.
 */




using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DotNet4.Utilities;

public static partial class Helper
{
    /// <summary>
    /// Pages through mobile search results for each keyword and returns the titles of listings that
    /// pass the sales, price, exclusion and length rules. All keywords feed one list, so iCount
    /// caps the total across keywords, not each keyword. bg is polled for cancellation between
    /// pages; bgWW_Title carries progress and the fallback wait.
    /// </summary>
    public static List<string> GetTitle_ForLB_M(BackgroundWorker bg, string[] lwords,  int iCount, int SaleCount1,  decimal minPrice, decimal maxPrice, List<string> listNotContain)
    {
        // Shared by every keyword; its itemid values also drop a listing that was already taken
        // under an earlier keyword.
        List<DraroRo.SearchEntiry> listEntiry = new List<DraroRo.SearchEntiry>();
        HttpHelper hh = new HttpHelper();
        string t1 = DateTime.Now.Year.ToString();
        string t2 = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string t3 = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        string sort = "";
        int page = 0;
        // A reversed range is widened upward from minPrice: min 80 and max 30 give the range 80 to
        // 130, tested later as 80 <= price < 130.
        if (minPrice > maxPrice)
            maxPrice = minPrice + 50;
        string sprice = "&filter=reserve_price[" + minPrice.ToString() + "," + maxPrice.ToString() + "]";

        List<string> lsAllLog = new List<string>();
        int iCount_CurAll = 0;

        List<string> lsAdd = new List<string>();
        int iCount_Adding = 0;

        foreach (var w in lwords)
        {

            // Keywords that getSearchKeyWord turns into null or empty are skipped by the check
            // below.
            string word = getSearchKeyWord(w);
            iCount_CurAll = iCount_CurAll + 1;
            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                List<string> listCurEntiry = new List<string>();
                page = 1;
                sort = "&page=1";
                // Ends on cancellation, after page 100, or once iCount titles are held; each
                // keyword starts again at page 1.
                while (true)
                {
                    if (bg.CancellationPending)
                    {
                        break;
                    }
                    if (page > 100 || listEntiry.Count >= iCount)
                    {
                        break;
                    }
                    string url = "https://s.m.taobao.com/search?event_submit_do_new_search_auction=1&_input_charset=utf-8&topSearch=1&atype=b&searchfrom=1&action=home%3Aredirect_app_action&from=1&q=" + HttpUtility.UrlEncode(word) + "&sst=1&n=20&buying=buyitnow&abtest=27&wlsort=27&style=list&closeModues=nav%2Cselecthot%2Conesearch&filter=service_myf" + sort;
                    string html = "";
                    // A fetch that throws or returns empty is retried at once with no limit. The
                    // cancellation of bg is checked before every attempt.
                    while (html == "" && !bg.CancellationPending)
                    {
                        try
                        {
                            // Removing spaces lets the regexes match keys such as "price":"
                            // exactly, but it also removes the spaces inside every title that is
                            // returned.
                            html = getHtml_AddCookies(url, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                            if (bg.CancellationPending)
                            {
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (bg.CancellationPending)
                    {
                        break;
                    }
                    Regex regex_tatalPage = new Regex("\"totalPage\":\"(\\d+)\"");
                    try
                    {
                        // The parse only succeeds when the response carries a numeric totalPage
                        // field; a missing field throws and sends control to the catch.
                        int totalPage = int.Parse(regex_tatalPage.Match(html).Groups[1].Value);
                    }
                    catch
                    {
                        // The wait below needs bgolbal_cek_word to be false first, so that a true
                        // value can only come from whoever answers progress code 99.
                        bgolbal_cek_word = false;
                        strgolbal_cek_word = "totalPage";
                        golbal_cek_url = url;
                        golbal_cek_html_last = golbal_cek_url;

                        if (bgWW_Title != null)
                        {
                            bgWW_Title.ReportProgress(99, golbal_cek_url);
                        }

                        // Busy-waits until bgolbal_cek_word becomes true or bgWW_Title is
                        // cancelled; a null bgWW_Title leaves only the flag to end the wait.
                        while (!(bgolbal_cek_word) && (bgWW_Title == null || !(bgWW_Title.CancellationPending)))
                        {
                        }
                        // The page handed back in golbal_cek_html replaces the fetched one and is
                        // stripped the same way.
                        html = golbal_cek_html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        if (bgWW_Title != null && bgWW_Title.CancellationPending)
                        {
                            // Cancellation during the wait leaves the page loop for this keyword.
                            break;
                        }
                    }


                    // Each match runs from one "title" key up to just before the next, so every
                    // chunk holds the fields of one listing.
                    Regex regex_title = new Regex("\"title\"((?!\"title\").)*");
                    Regex regex_itemid = new Regex("\"item_id\":\"(\\d+)\"");
                    Regex regex_category = new Regex("\"category\":\"(\\d+)\"");
                    // Captures one character plus up to 100 non-quote characters; a longer name
                    // fails to match and yields an empty string.
                    Regex regex_qname = new Regex("\"name\":\"(.[^\"]{0,100})\"");
                    Regex regex_price = new Regex("\"price\":\"(.[^\"]{0,20})\"");
                    Regex regex_salecount = new Regex("\"sold\":\"(\\d+)");
                    Regex regex_comCount = new Regex("\"commentCount\":\"(\\d+)\"");
                    Regex regex_nick = new Regex("\"nick\":\"(.[^\"]{0,100})\"");

                    MatchCollection mcs = regex_title.Matches(html);


                    Regex regexIsMall = new Regex("\"isTmall\":false");
                    foreach (Match mc in mcs)
                    {
                        string temp = mc.Value.ToString();
                        string itemid = regex_itemid.Match(temp).Groups[1].Value;

                        string title = regex_qname.Match(temp).Groups[1].Value;
                        string price = regex_price.Match(temp).Groups[1].Value;
                        string nick = regex_nick.Match(temp).Groups[1].Value;
                        // An excluded word found in either the shop nick or the title drops the
                        // listing. Empty entries in listNotContain are skipped.
                        if (listNotContain.Any(x => x != "" && (nick.Contains(x) || title.Contains(x))))
                        {
                            continue;
                        }
                        string xuliang = "";
                        string salecount = regex_salecount.Match(temp).Groups[1].Value;
                        string comCount = regex_comCount.Match(temp).Groups[1].Value;
                        try
                        {
                            // Sales must be strictly above SaleCount1, and the price lies in the
                            // half-open range [minPrice, maxPrice). GetRealLength of the title
                            // must exceed 40, and the itemid must be new. An empty or non-numeric
                            // sold or price value throws inside the try and the listing is
                            // skipped.
                            if (decimal.Parse(salecount) > SaleCount1
                                && decimal.Parse(price) >= minPrice && decimal.Parse(price) < maxPrice
                                && !listNotContain.Any(x => x != "" && title.Contains(x))
                                && GetRealLength(title) > 40
                                && !listEntiry.Any(x => x.itemid == itemid))
                            {

                                // After 301 additions every later qualifying listing breaks out
                                // here. The page loop still advances, so at most 301 titles are
                                // ever collected.
                                if (iCount_Adding > 300)
                                {
                                    break;
                                }
                                iCount_Adding = iCount_Adding + 1;
                                DraroRo.SearchEntiry se = new DraroRo.SearchEntiry();
                                se.itemid = itemid;
                                se.price = decimal.Parse(price);
                                se.salecount = int.Parse(salecount);
                                se.title = title;
                                listEntiry.Add(se);

                                // Reaching iCount leaves this page's listings; the check at the
                                // top of the page loop then ends the keyword, and every later
                                // keyword as well.
                                if (listEntiry.Count >= iCount)
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    page = page + 1;
                    sort = "&page=" + page;

                    if (bgWW_Title != null)
                    {
                        // The message reads as "page N, M titles", with N the page just processed
                        // and M the running total across keywords.
                        bgWW_Title.ReportProgress(0, "第" + (page - 1) + "页，" + listEntiry.Count + "个标题");
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        // Titles come back in collection order, one per distinct itemid.
        List<string> listTitle = new List<string>();
        foreach (DraroRo.SearchEntiry se in listEntiry)
        {
            listTitle.Add(se.title);
        }

        return listTitle;
    }

    /// <summary>
    /// Desktop counterpart of GetTitle_ForLB_M. It pages by item offset with results sorted by
    /// sales, uses totalCount as the probe field, and keeps only listings marked "isTmall":false.
    /// It applies no title-length rule and checks no worker for cancellation except bgWW_Title
    /// during fetch retries and the fallback wait.
    /// </summary>
    public static List<string> GetTitle_ForLB(string[] lwords,  int iCount, int SaleCount1,  decimal minPrice, decimal maxPrice, List<string> listNotContain )
    {
        List<DraroRo.SearchEntiry> listEntiry = new List<DraroRo.SearchEntiry>();
        HttpHelper hh = new HttpHelper();
        string t1 = DateTime.Now.Year.ToString();
        string t2 = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string t3 = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        string sort = "";
        int page = 0;
        if (minPrice > maxPrice)
            maxPrice = minPrice + 50;
            string sprice = "&filter=reserve_price[" + minPrice.ToString() + "," + maxPrice.ToString() + "]";

        List<string> lsAllLog = new List<string>();
        int iCount_CurAll = 0;

        List<string> lsAdd = new List<string>();
        int iCount_Adding = 0;

        foreach (var w in lwords)
        {

            string word = getSearchKeyWord(w);
            iCount_CurAll = iCount_CurAll + 1;
            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                List<string> listCurEntiry = new List<string>();
                // page holds an item offset, not a page number: 0, 44, 88 and so on, sent as &s=.
                page = 0;
                sort = "";
                while (true)
                {
                    // Offsets run from 0 to 1980, since 2024 exceeds 2000, so at most 46 pages are
                    // read per keyword.
                    if (page > 2000 || listEntiry.Count >= iCount)
                    {
                        break;
                    }
                    // The word is URL-encoded here, as in the URL handed to the fallback below.
                    // sprice also asks the server for the price range, and the local check
                    // repeats that test.
                    string url = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(word) + "&imgfile=&js=1&initiative_id=staobaoz_" + t1 + t2 + t3 + "&ie=utf8&sort=sale-desc" + sort + sprice;
                    string html = "";
                    while (html == "" && (bgWW_Title == null || !bgWW_Title.CancellationPending))
                    {
                        try
                        {
                            // Fetched without cookies and retried without limit while the body is
                            // empty or the call throws.
                            html = getHtml_NotCookies(url, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        }
                        catch
                        {

                        }
                    }
                    if (bgWW_Title != null && bgWW_Title.CancellationPending) break;

                    Regex regex_tatalPage = new Regex("\"totalCount\":(\\d+)");
                    try
                    {
                        int totalPage = int.Parse(regex_tatalPage.Match(html).Groups[1].Value);
                    }
                    catch
                    {
                        bgolbal_cek_word = false;
                        strgolbal_cek_word = "totalCount";
                        // Rebuilt from the same offset and price filter, so the fallback reloads
                        // the very page that failed.
                        golbal_cek_url = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(word) + "&imgfile=&js=1&initiative_id=staobaoz_" + t1 + t2 + t3 + "&ie=utf8&sort=sale-desc" + sort + sprice;
                        golbal_cek_html_last = golbal_cek_url;

                        if (bgWW_Title != null)
                        {
                            bgWW_Title.ReportProgress(99, golbal_cek_url);
                        }

                        while (!(bgolbal_cek_word) && (bgWW_Title == null || !(bgWW_Title.CancellationPending)))
                        {
                        }
                        html = golbal_cek_html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        if (bgWW_Title != null && bgWW_Title.CancellationPending)
                        {
                            break;
                        }
                    }

                    // Listings are cut at each "samestyle" key, so a chunk runs from one listing's
                    // samestyle field up to the next one.
                    Regex regex_title1 = new Regex("\"nid\"((?!\"nid\").)*");
                    Regex regex_title = new Regex("\"samestyle\"((?!\"samestyle\").)*");
                    Regex regex_url = new Regex("\"samestyle\":{\"url\":\"(.[^\"]{0,300})\"}");
                    Regex regex_itemid = new Regex("\"nid\":\"(\\d+)\"");
                    Regex regex_category = new Regex("\"category\":\"(\\d+)\"");
                    Regex regex_raw_title = new Regex("\"raw_title\":\"(.[^\"]{0,100})\"");
                    Regex regex_price = new Regex("\"view_price\":\"(.[^\"]{0,20})\"");
                    Regex regex_xuliang = new Regex("\"view_sales\":\"今日(\\d+)人付款");
                    Regex regex_salecount = new Regex("\"view_sales\":\"(\\d+)");
                    Regex regex_comCount = new Regex("\"comment_count\":\"(\\d+)\"");
                    Regex regex_isTmall = new Regex("\"isTmall\":(true|false)");
                    Regex regex_sellerCredit = new Regex("\"sellerCredit\":(\\d+)");
                    Regex regex_shippingscore = new Regex("\"delivery\":\\[(\\d+)");
                    Regex regex_description = new Regex("\"description\":\\[(\\d+)");
                    Regex regex_service = new Regex("\"service\":\\[(\\d+)");
                    Regex regex_picurl = new Regex("\"pic_url\":\"(.[^\"]{0,100})\"");
                    Regex regex_nick = new Regex("\"nick\":\"(.[^\"]{0,100})\"");
                    Regex regex_title33 = new Regex("\"title\":\"(.[^\"]{0,1000})\",\"raw_title\"");

                    MatchCollection mcs = regex_title.Matches(html);


                    Regex regex_isTmall2 = new Regex("\"isTmall\":false");
                    foreach (Match mc in mcs)
                    {
                        string temp = mc.Value.ToString();
                        // Only chunks containing "isTmall":false are processed; a chunk without
                        // that field is skipped as well.
                        if (regex_isTmall2.IsMatch(temp))
                        {
                            string url1 = "https://s.taobao.com" + Unicode2String(regex_url.Match(temp).Groups[1].Value);
                            string itemid = regex_itemid.Match(temp).Groups[1].Value;

                            string sCateGory = regex_category.Match(temp).Groups[1].Value;
                            string title = regex_raw_title.Match(temp).Groups[1].Value;
                            string price = regex_price.Match(temp).Groups[1].Value;
                            string xuliang = "";
                            string nick = regex_nick.Match(temp).Groups[1].Value;
                            // The shop nick and the raw title are both checked against the
                            // excluded words before any numbers are parsed.
                            if (listNotContain.Any(x => x != "" && (nick.Contains(x) || title.Contains(x))))
                            {
                                continue;
                            }
                            string comCount = regex_comCount.Match(temp).Groups[1].Value;
                            string salecount = regex_salecount.Match(temp).Groups[1].Value;
                            string picurl = regex_picurl.Match(temp).Groups[1].Value;
                            if (!picurl.StartsWith("http") && picurl != "")
                            {
                                picurl = "http:" + picurl;
                            }

                            try
                            {
                                // Same sales, price, exclusion and duplicate rules as the mobile
                                // search, without the GetRealLength limit.
                                if (decimal.Parse(salecount) > SaleCount1
                                    && decimal.Parse(price) >= minPrice && decimal.Parse(price) < maxPrice
                                    && !listNotContain.Any(x => x != "" && title.Contains(x))
                                    && !listEntiry.Any(x => x.itemid == itemid))
                                {

                                    // Caps the total at 301 entries across all keywords and pages,
                                    // as in GetTitle_ForLB_M.
                                    if (iCount_Adding > 300)
                                    {
                                        break;
                                    }
                                    iCount_Adding = iCount_Adding + 1;
                                    DraroRo.SearchEntiry se = new DraroRo.SearchEntiry();
                                    se.itemid = itemid;
                                    se.price =decimal.Parse(price);
                                    se.salecount = int.Parse(salecount);
                                    se.title = title;
                                    listEntiry.Add(se);

                                    if (listEntiry.Count >= iCount)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    // The step of 44 matches the page size assumed by the offset parameter.
                    page = page + 44;
                    sort = "&s=" + page;

                    if (bgWW_Title != null)
                    {
                        // Because page was already advanced, page / 44 gives the number of the
                        // page just read: offset 44 reports page 1.
                        bgWW_Title.ReportProgress(0, "第" + page / 44 + "页，" + listEntiry.Count + "个标题");
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        List<string> listTitle = new List<string>();
        foreach (DraroRo.SearchEntiry se in listEntiry)
        {
            listTitle.Add(se.title);
        }

        return listTitle;
    }

    /// <summary>
    /// Searches for pTitle and finds the listing whose raw_title equals it. It returns the plain
    /// text segments of that listing's marked-up title that also occur in pTitle, each followed by
    /// "&lt;". It returns an empty string when no listing chunk exists or none matches.
    /// </summary>
    public static string GetTitle_ForLB_CheckTitle(string pTitle)
    {
        Regex regex_title = new Regex("\"samestyle\"((?!\"samestyle\").)*");
        Regex regex_raw_title = new Regex("\"title\":\"(.[^\"]{0,1000})\",\"raw_title\"");
        Regex regex_raw_title2 = new Regex("\"raw_title\":\"(.[^\"]{0,100})\"");
        HttpHelper hh = new HttpHelper();

        string t1 = DateTime.Now.Year.ToString();
        string t2 = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string t3 = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        Regex regex_tatalPage = new Regex("\"totalCount\":(\\d+)");

        // Default sort rather than sorting by sales, and no price filter.
        string url = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(pTitle) + "&imgfile=&js=1&initiative_id=staobaoz_" + t1 + t2 + t3 + "&ie=utf8&sort=default";
        string html = "";
        while (html == "" && (bgWW_Title == null || !bgWW_Title.CancellationPending))
        {
            try
            {
                // The fetch uses cookies and the default encoding of getHtml_AddCookies, and
                // repeats, 10 seconds apart, while the result is empty or throws.
                html = getHtml_AddCookies(url).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
            }
            catch
            {

            }
            if (html == "" && (bgWW_Title == null || !bgWW_Title.CancellationPending))
                System.Threading.Thread.Sleep(10000);
        }
        try
        {
            int totalPage = int.Parse(regex_tatalPage.Match(html).Groups[1].Value);
        }
        catch
        {
            bgolbal_cek_word = false;
            strgolbal_cek_word = "totalCount";
            golbal_cek_url = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(pTitle) + "&imgfile=&js=1&initiative_id=staobaoz_" + t1 + t2 + t3 + "&ie=utf8&sort=default";
            golbal_cek_html_last = golbal_cek_url;

            if (bgWW_Title != null)
            {
                // Unlike the list searches, the progress payload here is the title itself, not the
                // URL.
                bgWW_Title.ReportProgress(99, pTitle);
            }

            // After this wait, golbal_cek_html is used even if bgWW_Title was cancelled, because
            // no cancellation check follows.
            while (!(bgolbal_cek_word) && (bgWW_Title == null || !(bgWW_Title.CancellationPending)))
            {
            }
            html = golbal_cek_html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
        }

        MatchCollection mcs = regex_title.Matches(html);
        if (mcs.Count == 0)
        {
            return "";
        }
        string rtitle = "";
        foreach (Match mc in mcs)
        {
            string strraw_title = regex_raw_title2.Match(mc.Value).Groups[1].Value;
            // strraw_title comes from the whitespace-stripped page, so only a pTitle with no
            // spaces can be equal to it.
            if (strraw_title == pTitle)
            {
                // If several chunks match, the last one wins.
                rtitle = regex_raw_title.Match(mc.Value).Groups[1].Value;
            }
        }
        if (rtitle == "")
        {
            return "";
        }
        List<string> lsTitle = rtitle.Split(new string[] { "<", ">", "\\u003c", "\\u003e" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        string ltitle = "";
        foreach (string s in lsTitle)
        {
            // Only pieces found inside pTitle survive. With pTitle abcd the example yields ab<cd<,
            // although a tag piece would also pass if pTitle happened to contain its text.
            if (pTitle.Contains(s))
            {
                ltitle = ltitle + s + "<";
            }
        }
        return ltitle;
    }

    /// <summary>
    /// Returns true when the title looks saturated: more than 6 result pages, or a similar listing
    /// that has sold and is priced above intPrice. It also returns true when sold listings on page
    /// 1 spread beyond 10% on both sides of intPrice, or when any parse fails. bToday is not read.
    /// </summary>
    public static bool TitleCount_TooMany(string title,decimal intPrice,bool bToday=false)
    {
        bool bstop = false;

        string t1 = DateTime.Now.Year.ToString();
        string t2 = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string t3 = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();

        // Mobile search with the title URL-encoded, page 1 only.
        string url = "https://s.m.taobao.com/search?q=" + HttpUtility.UrlEncode(title) + "&search=%E6%8F%90%E4%BA%A4&tab=all&sst=1&n=20&buying=buyitnow&m=api4h5&abtest=3&wlsort=3&page=1";
        string html = "";
        while (html == "" && (bgWW_CheckTitle1 == null || !bgWW_CheckTitle1.CancellationPending))
        {
            try
            {
                html = getHtml_NotCookies(url, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
            }
            catch
            {

            }
            if (html == "" && (bgWW_CheckTitle1 == null || !bgWW_CheckTitle1.CancellationPending))
                System.Threading.Thread.Sleep(10000);
        }

        Regex regex_tatalPage = new Regex("\"totalPage\":\"(\\d+)\"");
        try
        {
            int totalPage = int.Parse(regex_tatalPage.Match(html).Groups[1].Value);

        }
        catch (Exception ex)
        {
            bgolbal_cek_word = false;
            strgolbal_cek_word = "totalPage";
            golbal_cek_url = url;
            golbal_cek_html_last = golbal_cek_url;

            if (bgWW_CheckTitle1 != null)
            {
                // The fallback runs on bgWW_CheckTitle1 here, not bgWW_Title.
                bgWW_CheckTitle1.ReportProgress(99, url);
            }

            while (!(bgolbal_cek_word) && (bgWW_CheckTitle1 == null || !(bgWW_CheckTitle1.CancellationPending)))
            {
            }
            html = golbal_cek_html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
            if (bgWW_CheckTitle1 != null && bgWW_CheckTitle1.CancellationPending)
            {
                // Cancellation during the wait counts as too many, so a cancelled check never
                // reports the title as open.
                return true;
            }
        }
        Regex regex_tatalPage2 = new Regex("\"totalPage\":\"(\\d+)\"");
        try
        {
            // Parsed again from the current html, which may now be golbal_cek_html; if that still
            // lacks totalPage, the catch below returns true.
            int totalPage1 = int.Parse(regex_tatalPage2.Match(html).Groups[1].Value);
            // More than 6 pages of results is enough to call the title crowded without looking at
            // the listings.
            if (totalPage1 > 6)
            {
                bstop = true;
            }
            else
            {
                Regex regex_title = new Regex("\"title\"((?!\"title\").)*");
                Regex regex_itemid = new Regex("\"item_id\":\"(\\d+)\"");
                Regex regex_category = new Regex("\"category\":\"(\\d+)\"");
                Regex regex_qname = new Regex("\"name\":\"(.[^\"]{0,100})\"");
                Regex regex_price = new Regex("\"price\":\"(.[^\"]{0,20})\"");
                Regex regex_salecount = new Regex("\"sold\":\"(\\d+)");
                Regex regex_comCount = new Regex("\"commentCount\":\"(\\d+)\"");
                Regex regex_nick = new Regex("\"nick\":\"(.[^\"]{0,100})\"");

                MatchCollection mcs = regex_title.Matches(html);


                List<DraroRo.SearchEntiry> se = new List<DraroRo.SearchEntiry>();

                foreach (Match mc in mcs)
                {
                    // The listing loop watches bgWW, a different worker from the one used in the
                    // wait above.
                    if (bgWW != null && bgWW.CancellationPending)
                    {
                        break;
                    }

                    string temp = mc.Value.ToString();
                    string itemid = regex_itemid.Match(temp).Groups[1].Value;

                    string title1 = regex_qname.Match(temp).Groups[1].Value;
                    string price = regex_price.Match(temp).Groups[1].Value;
                    string xuliang = "";
                    string salecount = regex_salecount.Match(temp).Groups[1].Value;
                    string comCount = regex_comCount.Match(temp).Groups[1].Value;
                    // The match works both ways by containment. A chunk with an empty name counts
                    // as a match because every string contains the empty string.
                    if (title == title1 || title.Contains(title1) || title1.Contains(title))
                    {
                        // A similar listing priced above intPrice with at least one sale settles
                        // the answer at once. An empty or bad price or sold value throws, and the
                        // outer catch returns true.
                        if (decimal.Parse(price) > intPrice && int.Parse(salecount) > 0)
                        {
                            bstop = true;
                            break;
                        }
                    }
                    // Only listings with sales are kept for the price-spread test.
                    if (int.Parse(salecount) > 0)
                    {
                        DraroRo.SearchEntiry se2 = new DraroRo.SearchEntiry();
                        se2.title = title1;
                        se2.price =decimal.Parse(price);

                        se2.itemid = itemid;

                        se.Add(se2);
                    }
                }
                if (!bstop)
                {
                    // Both sides are strict. With intPrice 100, sold listings at 120 and at 80
                    // give true, while 105 and 95 do not, since neither exceeds 110 or falls below
                    // 90.
                    if (se.Any(x => x.price > intPrice * (decimal)(1.1)) && se.Any(x => x.price < intPrice *(decimal) (0.9)))
                    {
                        bstop = true;
                    }
                }
            }
        }
        catch
        {
            // Any parse failure, whether in the page count or in a listing's price or sales, is
            // treated as too many.
            bstop = true;
        }

        return bstop;
    }

    /// <summary>
    /// Searches for the title and returns the "today N people paid" figure of the listing whose nid
    /// equals pitemid. It returns 0 when that listing is absent, lacks the figure, or anything
    /// throws.
    /// </summary>
    public static int Title_Today_SaleCount(string title, string pitemid)//搜索 获取标题今天销量
    {
        int intSaleCount_Today = 0;
        string year = DateTime.Now.Year.ToString();
        string month = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string day = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();

        // The title is URL-encoded into the URL. Unlike the other searches, this one has no
        // fallback when the count field is missing.
        string url = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(title) + "&js=1&stats_click=search_radio_all%3A1&initiative_id=staobaoz_" + year + month + day + "&tab=vsearch&ie=utf8";
        string html = "";
        while (html == "" && (bgWW == null || !bgWW.CancellationPending))
        {
            try
            {
                html = getHtml_NotCookies(url, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
            }
            catch
            {

            }
            if (html == "" && (bgWW == null || !bgWW.CancellationPending))
                System.Threading.Thread.Sleep(10000);
        }


        try
        {
            Regex regex_tatalPage = new Regex("\"totalCount\":(\\d+)");
            Regex regex_title1 = new Regex("\"nid\"((?!\"nid\").)*");
            Regex regex_title = new Regex("\"samestyle\"((?!\"samestyle\").)*");
            Regex regex_url = new Regex("\"samestyle\":{\"url\":\"(.[^\"]{0,300})\"}");
            Regex regex_itemid = new Regex("\"nid\":\"(\\d+)\"");
            Regex regex_category = new Regex("\"category\":\"(\\d+)\"");
            Regex regex_raw_title = new Regex("\"raw_title\":\"(.[^\"]{0,100})\"");
            Regex regex_price = new Regex("\"view_price\":\"(.[^\"]{0,20})\"");
            // Matches a sales text that starts with today's buyer count and captures only its
            // number; a listing showing total sales instead captures an empty string.
            Regex regex_xuliang = new Regex("\"view_sales\":\"今日(\\d+)人付款");
            Regex regex_salecount = new Regex("\"view_sales\":\"(\\d+)");
            Regex regex_comCount = new Regex("\"comment_count\":\"(\\d+)\"");
            Regex regex_isTmall = new Regex("\"isTmall\":(true|false)");
            Regex regex_sellerCredit = new Regex("\"sellerCredit\":(\\d+)");
            Regex regex_shippingscore = new Regex("\"delivery\":\\[(\\d+)");
            Regex regex_description = new Regex("\"description\":\\[(\\d+)");
            Regex regex_service = new Regex("\"service\":\\[(\\d+)");
            Regex regex_picurl = new Regex("\"pic_url\":\"(.[^\"]{0,100})\"");

            MatchCollection mcs = regex_title.Matches(html);

            
            Regex regex_isTmall2 = new Regex("\"isTmall\":false");
            List<DraroRo.SearchEntiry> se = new List<DraroRo.SearchEntiry>();

            foreach (Match mc in mcs)
            {
                // bgWW is read with no null check, so it must be assigned before the call; if it
                // is null, the exception lands in the catch and 0 is returned.
                if (bgWW.CancellationPending)
                {
                    break;
                }

                string temp = mc.Value.ToString();
                string itemid = regex_itemid.Match(temp).Groups[1].Value;
                string xuliang = "";
                xuliang = regex_xuliang.Match(temp).Groups[1].Value;
                if (itemid == pitemid)
                {
                    // A matching listing without today's figure makes int.Parse throw, giving 0.
                    // If the item appears more than once, the last chunk decides.
                    intSaleCount_Today = int.Parse(xuliang);
                }
            }
        }
        catch
        {
            // Every failure, including a parse error or the null bgWW case, collapses to a sale
            // count of 0.
            intSaleCount_Today = 0;
        }

        return intSaleCount_Today;
    }

}
