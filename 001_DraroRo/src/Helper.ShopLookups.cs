/*
 * The shop-site lookups of Helper that the windows call. GetUrl_JX3 is the keyword collector of
 * MainForm's collect job: like GetUrl_TH it walks the sale-sorted search pages of each keyword,
 * checks every listing (product 1) against the filters, and for the two-product mode looks
 * through the listing's same-style page for cheaper copies (product 2) with enough sales, price
 * gap and shop rating. Each accepted pair is stored as a ClientTask row with bPP -11, which the
 * task review of MainForm, FormData and UC_Data lists, and is reported through bgWW with
 * percentage 1; messages go with percentage 0. The other lookups read the shop's categories,
 * its own listings, freight templates, shop name and address of an item, a video's interactive
 * id and long-tail keyword suggestions. Addresses the code does not hold are appSettings keys in
 * App.config (words_online_url, item_list_url, video_url) with {0} and {1} standing for the
 * values. Each page reader takes the page text, so a test can hand it one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DraroRo;
using DraroRo.UC;
using LinqToDB;

public static partial class Helper
{
    /// <summary>
    /// For each "keyword##nick" line, walks up to iPageCount search pages sorted by sales and keeps
    /// the listings with more than SaleCount1 sales priced from minPrice to maxPrice (with bToday,
    /// also at least SaleCount1_Today sales today), not Tmall when bNoTmall, free of the words in
    /// listNotContain and not stored before. iJXType 3 finds a single product; any other value
    /// pairs it with the cheaper same-style listings that GetCG_JX3 accepts. The returned
    /// dictionary maps each searched keyword to the OfferIds found for it.
    /// </summary>
    public static Dictionary<string, List<string>> GetUrl_JX3(string[] lwords, Dictionary<string, string> dicCon, bool bNoTmall, int iPageCount, int SaleCount1, int SaleCount2, int iCha, decimal minPrice, decimal maxPrice, decimal minPrice2, List<string> listNotContain, bool bToday, int iJXType = 1, int SaleCount1_Today = 0, int piDRS = 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
    {
        Dictionary<string, List<string>> dic1 = new Dictionary<string, List<string>>();
        string year = DateTime.Now.Year.ToString();
        string month = DateTime.Now.Month < 10 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
        string day = DateTime.Now.Day < 10 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString();
        // OfferIds already stored with bPP below -10, as GetUrl_BK_M loads them; a listing whose id
        // starts one of them is skipped.
        List<string> listContaince = bSqlite_server
            ? db_sqlite.ClientTask_sqlite.Where(x => x.bPP < -10).Select(x => x.OfferId).ToList()
            : db.ClientTask.Where(x => x.bPP < -10).Select(x => x.OfferId).ToList();
        List<string> lpid = new List<string>();
        int icc = 0;
        foreach (string word in lwords)
        {
            string tkeyword = getSearchKeyWord(word);
            string nick = getSearchNickName(word);
            icc++;
            try
            {
                if (string.IsNullOrEmpty(tkeyword) || dic1.ContainsKey(tkeyword))
                {
                    continue;
                }
                List<string> ltc = new List<string>();
                int j = iPageCount * 44;
                int PageIndex = 0;
                string sFilter = "";
                while (PageIndex < j && !bgWW.CancellationPending)
                {
                    string url2 = "https://s.taobao.com/search?q=" + HttpUtility.UrlEncode(tkeyword) + "&imgfile=&js=1&initiative_id=staobaoz_" + year + month + day + "&ie=utf8&sort=sale-desc" + sFilter;
                    string html2 = "";
                    while (html2 == "" && !bgWW.CancellationPending)
                    {
                        try
                        {
                            html2 = getHtml_NotCookies(url2, Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        }
                        catch { }
                        if (html2 == "" && !bgWW.CancellationPending)
                            System.Threading.Thread.Sleep(10000);
                    }
                    int iTotal;
                    if (int.TryParse(new Regex("\"totalCount\":(\\d+)").Match(html2).Groups[1].Value, out iTotal) && j > iTotal)
                    {
                        j = iTotal;
                    }
                    Dictionary<string, string> dicSame = new Dictionary<string, string>();
                    foreach (SearchEntiry p1 in GetSearchItems_JX3(html2, dicSame))
                    {
                        if (bgWW.CancellationPending)
                        {
                            break;
                        }
                        if (lpid.Contains(p1.itemid) || listContaince.Any(x => x != null && x.StartsWith(p1.itemid + "|")) || (bNoTmall && p1.bTmall))
                        {
                            continue;
                        }
                        string strBad = listNotContain.FirstOrDefault(x => x != "" && (p1.nick.Contains(x) || p1.title.Contains(x)));
                        if (strBad != null)
                        {
                            bgWW.ReportProgress(0, tkeyword + "-" + p1.itemid + "-违规词[" + strBad + "]-第" + icc + "个关键词");
                            continue;
                        }
                        if (p1.salecount <= SaleCount1 || p1.price < minPrice || p1.price > maxPrice)
                        {
                            bgWW.ReportProgress(0, p1.itemid + "-产品1销量或价格不符！");
                            continue;
                        }
                        if (bToday && Title_Today_SaleCount(p1.title, p1.itemid) < SaleCount1_Today)
                        {
                            bgWW.ReportProgress(0, p1.itemid + "-产品1今日销量过小！");
                            continue;
                        }
                        StepTranferEntity step = GetStepEntityFromUrl(p1.itemid);
                        while (step.catid.Contains("频繁") && !bgWW.CancellationPending)
                        {
                            System.Threading.Thread.Sleep(10000);
                            step = GetStepEntityFromUrl(p1.itemid);
                        }
                        if (!new Regex("(\\d+)").IsMatch(step.catid))
                        {
                            bgWW.ReportProgress(0, p1.itemid + "-" + step.catid);
                            continue;
                        }
                        if (bFHTime && (step.intFHTime > iFHTime || step.intFHTime == 0))
                        {
                            bgWW.ReportProgress(0, p1.itemid + "发货时间过长或不明确！" + step.intFHTime);
                            continue;
                        }
                        if (!cek_YJ(bYJ, p1.itemid, iYJ))
                        {
                            continue;
                        }
                        string offer = p1.itemid + "|" + p1.price + "|" + p1.salecount + "|" + p1.title;
                        if (iJXType == 3)
                        {
                            offer = offer + "@" + offer;
                        }
                        else
                        {
                            // The same-style page is asked with the login cookies, as the image
                            // search needs a logged-in account.
                            string html3 = "";
                            if (dicSame.ContainsKey(p1.itemid))
                            {
                                html3 = getHtml_AddCookies(dicSame[p1.itemid], Encoding.UTF8).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                            }
                            List<SearchEntiry> listCG = GetCG_JX3(p1, GetSearchItems_JX3(html3, null), SaleCount2, iCha, minPrice2, piDRS, listNotContain);
                            if (listCG.Count == 0)
                            {
                                bgWW.ReportProgress(0, p1.itemid + "-没有符合条件的产品2！");
                                continue;
                            }
                            foreach (SearchEntiry p2 in listCG)
                            {
                                offer = offer + "@" + p2.itemid + "|" + p2.price + "|" + p2.salecount + "|" + p2.title;
                            }
                        }
                        if (bSqlite_server)
                        {
                            db_sqlite.Insert(new ClientTask_sqlite { taskName = word, toNickName = nick, Createtime = DateTime.Now, OfferId = offer, cid = step.catid, bPP = -11 });
                        }
                        else
                        {
                            db.ClientTask.InsertOnSubmit(new ClientTask { taskName = word, toNickName = nick, Createtime = DateTime.Now, OfferId = offer, cid = step.catid, bPP = -11 });
                            db.SubmitChanges();
                        }
                        lpid.Add(p1.itemid);
                        ltc.Add(offer);
                        bgWW.ReportProgress(1, offer);
                    }
                    PageIndex += 44;
                    sFilter = "&s=" + PageIndex.ToString();
                }
                dic1.Add(tkeyword, ltc);
            }
            catch (Exception e1)
            {
                bgWW.ReportProgress(0, tkeyword + "发生错误-" + e1.StackTrace);
            }
        }
        return dic1;
    }

    /// <summary>
    /// Reads the listings of a search page whose whitespace is removed. Each listing runs from one
    /// "samestyle" key to the next, as in GetUrl_TH, or from one "nid" to the next on a page without
    /// same-style links. drs is the sum of the shop's delivery, description and service scores.
    /// When dicSame is given, it receives each listing's same-style page address by item id.
    /// </summary>
    public static List<SearchEntiry> GetSearchItems_JX3(string html, Dictionary<string, string> dicSame)
    {
        List<SearchEntiry> list = new List<SearchEntiry>();
        string key = html.Contains("\"samestyle\"") ? "samestyle" : "nid";
        Regex regex_url = new Regex("\"samestyle\":{\"url\":\"(.[^\"]{0,300})\"}");
        foreach (Match mc in new Regex("\"" + key + "\"((?!\"" + key + "\").)*").Matches(html))
        {
            string temp = mc.Value;
            SearchEntiry se = new SearchEntiry();
            se.itemid = new Regex("\"nid\":\"(\\d+)\"").Match(temp).Groups[1].Value;
            decimal price;
            if (se.itemid == "" || !decimal.TryParse(new Regex("\"view_price\":\"(.[^\"]{0,20})\"").Match(temp).Groups[1].Value, out price))
            {
                continue;
            }
            se.price = price;
            se.title = new Regex("\"raw_title\":\"(.[^\"]{0,100})\"").Match(temp).Groups[1].Value;
            se.nick = new Regex("\"nick\":\"(.[^\"]{0,100})\"").Match(temp).Groups[1].Value;
            int.TryParse(new Regex("\"view_sales\":\"(\\d+)").Match(temp).Groups[1].Value, out int salecount);
            int.TryParse(new Regex("\"comment_count\":\"(\\d+)\"").Match(temp).Groups[1].Value, out int commentcount);
            se.salecount = salecount;
            se.commentcount = commentcount;
            se.bTmall = new Regex("\"isTmall\":true").IsMatch(temp);
            foreach (string score in new string[] { "delivery", "description", "service" })
            {
                int.TryParse(new Regex("\"" + score + "\":\\[(\\d+)").Match(temp).Groups[1].Value, out int drs);
                se.drs += drs;
            }
            if (dicSame != null && regex_url.IsMatch(temp) && !dicSame.ContainsKey(se.itemid))
            {
                dicSame.Add(se.itemid, "https://s.taobao.com" + Unicode2String(regex_url.Match(temp).Groups[1].Value));
            }
            list.Add(se);
        }
        return list;
    }

    /// <summary>
    /// Picks the purchase candidates (product 2) for p1 from the listings of its same-style page:
    /// another item of another shop with at least SaleCount2 sales, a price of at least minPrice2
    /// that p1's price exceeds by iCha percent or more (high = low + iCha% × low), shop scores
    /// adding up to piDRS or more, and no word of listNotContain in title or nick. Best sellers
    /// come first.
    /// </summary>
    public static List<SearchEntiry> GetCG_JX3(SearchEntiry p1, List<SearchEntiry> listSame, int SaleCount2, int iCha, decimal minPrice2, int piDRS, List<string> listNotContain)
    {
        return listSame.Where(x => x.itemid != p1.itemid && x.nick != p1.nick
            && x.salecount >= SaleCount2 && x.price >= minPrice2 && p1.price >= x.price * (1 + iCha / 100m)
            && x.drs >= piDRS && !listNotContain.Any(y => y != "" && (x.title.Contains(y) || x.nick.Contains(y))))
            .OrderByDescending(x => x.salecount).ToList();
    }

    /// <summary>
    /// Returns the long-tail suggestions for mustin from the suggestion service at appSettings
    /// words_online_url ({0} is the word), one per line; "" when none come back.
    /// </summary>
    public static string GetWords_Online(string mustin, string notin)
    {
        string reply = "";
        try
        {
            reply = getHtml_NotCookies(string.Format(ConfigurationManager.AppSettings["words_online_url"], HttpUtility.UrlEncode(mustin)), Encoding.UTF8);
        }
        catch
        {
        }
        return GetWords_Online(reply ?? "", mustin, notin);
    }

    /// <summary>
    /// Reads the suggestion reply, a JSON list of ["word","count"] pairs, and keeps each word that
    /// contains mustin, differs from it and does not contain notin, without repeats.
    /// </summary>
    public static string GetWords_Online(string reply, string mustin, string notin)
    {
        List<string> listWord = new List<string>();
        foreach (Match m in new Regex("\\[\"([^\"]+)\"").Matches(reply))
        {
            string word = Unicode2String(m.Groups[1].Value);
            if (word.Contains(mustin) && word != mustin && (notin == "" || !word.Contains(notin)) && !listWord.Contains(word))
            {
                listWord.Add(word);
            }
        }
        return Program.Join(listWord, "\r\n");
    }

    /// <summary>
    /// Reads the shop's own categories from its category page, as name and id pairs.
    /// </summary>
    public static List<cItem> GetShopCat()
    {
        string html = "";
        try
        {
            html = getHtml_AddCookies("https://siteadmin.taobao.com/category/index.htm", Encoding.UTF8);
        }
        catch
        {
        }
        return GetShopCat(html ?? "");
    }

    /// <summary>
    /// Reads each "catId" and "catName" pair of the category page, the form that Helper2.AddFL
    /// posts, into a cItem with the URL-decoded name as Text and the id as Values.
    /// </summary>
    public static List<cItem> GetShopCat(string html)
    {
        List<cItem> listCat = new List<cItem>();
        foreach (Match m in new Regex("\"catId\":\"?(\\d+)\"?,\\s*\"catName\":\"([^\"]*)\"").Matches(html))
        {
            listCat.Add(new cItem(MyUrlDeCode(m.Groups[2].Value, Encoding.UTF8), m.Groups[1].Value));
        }
        return listCat;
    }

    /// <summary>
    /// Returns the ids of the shop's own items with the given status ("on_sale" or "in_stock") whose
    /// title matches, from the item list at appSettings item_list_url ({0} status, {1} title); an
    /// empty list when the request fails.
    /// </summary>
    public static List<string> getListItemID_OutID(string status, string title)
    {
        string html = "";
        try
        {
            html = getHtml_AddCookies(string.Format(ConfigurationManager.AppSettings["item_list_url"], status, MyUrlEnCode(title, Encoding.UTF8)), Encoding.UTF8);
        }
        catch
        {
        }
        return new Regex("\"(?:itemId|id)\":\"?(\\d{6,})").Matches(html ?? "").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
    }

    /// <summary>
    /// Returns the id of a freight template for an item sent from city: an existing template whose
    /// name starts with the city, as the upload control names the ones it makes, or else a new one
    /// made for the city's region code from REGION, with the base fee of 5.00. "" when neither works.
    /// </summary>
    public static string get_add_templateid(string city, string state, bool bFHSC, int iFHSC)
    {
        try
        {
            foreach (KeyValuePair<string, string> template in GetPage_Template())
            {
                if (template.Value.StartsWith(city))
                {
                    return template.Key;
                }
            }
            List<REGION_sqlite> regions = db_sqlite.REGION_sqlite.Where(x => (x.NAME == city + "市" || x.NAME == city) && x.LEVEL == 2).ToList();
            if (regions.Count == 0)
            {
                regions = db_sqlite.REGION_sqlite.Where(x => x.NAMEPATH.Contains(state) && x.LEVEL == 2).ToList();
            }
            if (regions.Count == 0)
            {
                return "";
            }
            return GetPage_Template_Add(city + DateTime.Now.Ticks.ToString(), regions[0].CodePath, "5.00", new List<PostFee2>(), "1", bFHSC, iFHSC);
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// The name of the shop that sells itemid, read from the item's detail feed; "" when absent.
    /// </summary>
    public static string GetShopName(string itemid)
    {
        return GetShopField(GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8), "shopName");
    }

    /// <summary>
    /// The address of the shop that sells itemid, read from the item's detail feed; it may lack the
    /// scheme, as GetUrl_TH expects. "" when absent.
    /// </summary>
    public static string GetShopUrl(string itemid)
    {
        return GetShopField(GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8), "shopUrl");
    }

    /// <summary>
    /// Reads the string value of key from a detail feed, whose escaped quotes are unescaped first.
    /// </summary>
    public static string GetShopField(string html, string key)
    {
        return new Regex("\"" + key + "\":\"([^\"]*)\"").Match((html ?? "").Replace("\\\"", "\"")).Groups[1].Value;
    }

    /// <summary>
    /// Returns the current interactive id of the shop's video videoId from the video service at
    /// appSettings video_url ({0} is the video id), or "" when the reply holds none.
    /// </summary>
    public static string GetVideo2(string videoId)
    {
        string html = getHtml_AddCookies(string.Format(ConfigurationManager.AppSettings["video_url"], videoId), Encoding.UTF8);
        return new Regex("\"interactiveId\":\"?(\\d+)").Match(html ?? "").Groups[1].Value;
    }
}
