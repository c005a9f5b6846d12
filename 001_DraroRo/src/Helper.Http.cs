/*
 * The page requests of Helper, all through HttpWebRequest. The names tell what a request carries:
 * GetResponseString and getHtml_NotCookies go out without a session; the AddCookies ones send the
 * logged-in session in HelperGlobal.global_cookies (the 2 and Confirm forms add the cookies won on
 * a check page, global_cookie_query), as GetPage_Template_Add does. A failed request gives an
 * empty string, which the callers treat as "try again". Pictures and videos are saved to files by
 * DownloadImage and DownloadMp4. get_HeadPic_Commemt reads an item's reviews with pictures,
 * cek_YJ its shipping price.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DraroRo;
using Newtonsoft.Json.Linq;

public static partial class Helper
{
    /// <summary>
    /// GETs url (POSTs postdata when it is not null) and returns the reply read in encoding, or ""
    /// when the request fails. cookie and referer are sent when not empty; an empty agent takes
    /// getAgent's. setCookies receives the name=value pairs of the reply's Set-Cookie headers.
    /// </summary>
    private static string RequestPage(string url, Encoding encoding, string cookie, string referer, string agent, string postdata, out string setCookies)
    {
        setCookies = "";
        try
        {
            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
            req.Method = postdata == null ? "GET" : "POST";
            req.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            req.UserAgent = string.IsNullOrEmpty(agent) ? getAgent() : agent;
            req.Timeout = 30000;
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(cookie))
            {
                req.Headers["Cookie"] = cookie;
            }
            if (!string.IsNullOrEmpty(referer))
            {
                req.Referer = referer;
            }
            if (postdata != null)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(postdata);
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = buffer.Length;
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
            }
            using (HttpWebResponse res = req.GetResponse() as HttpWebResponse)
            {
                // Several Set-Cookie headers arrive joined by commas; a pair starts the header or
                // follows a comma, so the comma inside an expires date starts none.
                string header = res.Headers["Set-Cookie"] ?? "";
                setCookies = string.Join("; ", new Regex(@"(?:^|,)\s*([^=;,\s]+=[^;,]*)").Matches(header).Cast<Match>().Select(m => m.Groups[1].Value));
                using (StreamReader reader = new StreamReader(res.GetResponseStream(), encoding ?? Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// A public page, read in encoding (UTF-8 by default), with agent as user agent when given.
    /// </summary>
    public static string GetResponseString(string url, Encoding encoding = null, string agent = "")
    {
        string setCookies;
        return RequestPage(url, encoding, "", "", agent, null, out setCookies);
    }

    /// <summary>
    /// A page read without any cookie.
    /// </summary>
    public static string getHtml_NotCookies(string url, Encoding encoding)
    {
        string setCookies;
        return RequestPage(url, encoding, "", "", "", null, out setCookies);
    }

    /// <summary>
    /// A page read with the logged-in session.
    /// </summary>
    public static string getHtml_AddCookies(string url, Encoding encoding = null)
    {
        string setCookies;
        return RequestPage(url, encoding, HelperGlobal.global_cookies, "", "", null, out setCookies);
    }

    /// <summary>
    /// A page read with the session and the cookies of the last passed check page.
    /// </summary>
    public static string getHtml_AddCookies2(string url, Encoding encoding)
    {
        string setCookies;
        return RequestPage(url, encoding, SessionWithQuery(), "", "", null, out setCookies);
    }

    /// <summary>
    /// A detail-service reply read with the session and check-page cookies, from the item page
    /// referer.
    /// </summary>
    public static string getHtml_AddCookies_Confirm(string url, string referer)
    {
        string setCookies;
        return RequestPage(url, Encoding.UTF8, SessionWithQuery(), referer, "", null, out setCookies);
    }

    private static string SessionWithQuery()
    {
        return string.IsNullOrEmpty(global_cookie_query) ? HelperGlobal.global_cookies : HelperGlobal.global_cookies + "; " + global_cookie_query;
    }

    /// <summary>
    /// The publish page, read with the session. The XSRF-TOKEN cookie it sets goes to
    /// Helper2.XXSRFTOKEN and its trace cookie to Helper2.TraceID, both as name=value, for the
    /// submits that follow (Helper2.SumitPostData1, Helper2.PostData1).
    /// </summary>
    public static string getHtml_AddCookies_TraceID(string url)
    {
        string setCookies;
        string html = RequestPage(url, Encoding.UTF8, HelperGlobal.global_cookies, "", "", null, out setCookies);
        foreach (string pair in setCookies.Split(new[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (pair.StartsWith("XSRF-TOKEN="))
            {
                Helper2.XXSRFTOKEN = pair;
            }
            else if (pair.ToLower().Contains("trace"))
            {
                Helper2.TraceID = pair;
            }
        }
        return html;
    }

    /// <summary>
    /// One page of the seller's shipping templates, with the session; GetPage_Template reads its
    /// currentPage, totalPage and templateId/name pairs.
    /// </summary>
    public static string GetPage_Template_AddCookies(string page)
    {
        string setCookies;
        return RequestPage("https://delivery.taobao.com/user/template_list.htm?currentPage=" + page, Encoding.UTF8, HelperGlobal.global_cookies, "https://delivery.taobao.com/user/template_list.htm", "", null, out setCookies);
    }

    /// <summary>
    /// Opens a mobile search session before a scan: posts to the mobile search page with the
    /// session and keeps the cookies it sets in global_cookie_query, which getOnlineDataAA and
    /// getHtml_AddCookies2 then send. Returns the reply.
    /// </summary>
    public static string PostDataAA()
    {
        string setCookies;
        string html = RequestPage("https://s.m.taobao.com/search", Encoding.UTF8, HelperGlobal.global_cookies, "https://s.m.taobao.com/", getAgent_Img(), "event_submit_do_new_search_auction=1&_input_charset=utf-8", out setCookies);
        if (setCookies != "")
        {
            global_cookie_query = setCookies;
        }
        return html;
    }

    /// <summary>
    /// One page of the mobile search API. data is the query as a JSON object; its ##tstamp## is
    /// replaced by the time stamp and each member is sent as a query parameter. word, the keyword,
    /// makes the referer. Returns the JSON reply.
    /// </summary>
    public static string getOnlineDataAA(string data, string word)
    {
        StringBuilder query = new StringBuilder("http://api.s.m.taobao.com/search?m=api4h5");
        foreach (JProperty property in JObject.Parse(data.Replace("##tstamp##", GetTimeStamp())).Properties())
        {
            query.Append("&" + property.Name + "=" + MyUrlEnCode(property.Value.ToString()));
        }
        string setCookies;
        return RequestPage(query.ToString(), Encoding.UTF8, SessionWithQuery(), "https://s.m.taobao.com/h5?q=" + MyUrlEnCode(word), "", null, out setCookies);
    }

    /// <summary>
    /// Saves the picture at url (a //host address gets https:) as the file path and returns true
    /// when bytes arrived. An existing file is kept, and counts as saved, unless bCover is set. A
    /// failed download leaves no file behind.
    /// </summary>
    public static bool DownloadImage(string url, string path, bool bCover)
    {
        if (File.Exists(path) && !bCover)
        {
            return true;
        }
        try
        {
            HttpWebRequest req = WebRequest.Create(url.StartsWith("//") ? "https:" + url : url) as HttpWebRequest;
            req.UserAgent = getAgent();
            req.Timeout = 60000;
            using (HttpWebResponse res = req.GetResponse() as HttpWebResponse)
            {
                using (Stream source = res.GetResponseStream())
                {
                    using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        source.CopyTo(file);
                    }
                }
            }
            if (new FileInfo(path).Length > 0)
            {
                return true;
            }
        }
        catch
        {
        }
        try
        {
            File.Delete(path);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Saves the video at url as the file path, always fetching it afresh.
    /// </summary>
    public static bool DownloadMp4(string url, string path)
    {
        return DownloadImage(url, path, true);
    }

    /// <summary>
    /// The item's reviews from its detail data (the rate list), each with avatar, text, SKU text
    /// and pictures; listPath holds the pictures as https addresses and strPicPath the first.
    /// Reviews without pictures are left out. A failed request gives an empty list.
    /// </summary>
    public static void get_HeadPic_Commemt(string itemid, out List<CommentEntity> listComment)
    {
        listComment = new List<CommentEntity>();
        string json = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%7D", Encoding.UTF8);
        int start = json.IndexOf('{');
        int end = json.LastIndexOf('}');
        if (start == -1 || end < start)
        {
            return;
        }
        try
        {
            JToken rateList = JObject.Parse(json.Substring(start, end - start + 1)).SelectToken("data.rate.rateList");
            if (rateList == null)
            {
                return;
            }
            foreach (JToken rate in rateList)
            {
                List<string> pictures = (rate["images"] ?? new JArray()).Select(x => x.ToString()).Where(x => x != "").Select(x => x.StartsWith("//") ? "https:" + x : x).ToList();
                if (pictures.Count == 0)
                {
                    continue;
                }
                string head = (string)rate["headPic"] ?? "";
                listComment.Add(new CommentEntity
                {
                    strHeadPath = head.StartsWith("//") ? "https:" + head : head,
                    strContent = (string)rate["content"] ?? "",
                    strSKU = (string)rate["skuInfo"] ?? "",
                    strPicPath = pictures[0],
                    listPath = pictures
                });
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The shipping-price check of the hot-item scan: with bYJ off every item passes; with it on,
    /// the item passes only when its delivery fee (the YF service address, default area) is at
    /// most iYJ yuan. A reply that says 免运费 or 包邮 is a fee of 0; a reply with no fee in it fails.
    /// </summary>
    public static bool cek_YJ(bool bYJ, string itemid, int iYJ)
    {
        if (!bYJ)
        {
            return true;
        }
        string html = GetResponseString(new YF().urlNormal.Replace("##itemid##", itemid).Replace("##tick##", GetTimeStamp()), Encoding.GetEncoding("gbk"));
        if (html.Contains("免运费") || html.Contains("包邮"))
        {
            return true;
        }
        List<decimal> fees = new Regex("\"(?:money|fee|postFee|postage)[^\"]*\"\\s*:\\s*\"?(\\d+(?:\\.\\d+)?)", RegexOptions.IgnoreCase).Matches(html).Cast<Match>().Select(m => decimal.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        return fees.Count > 0 && fees.Max() <= iYJ;
    }
}
