/*
 * Searches a marketplace by keyword, one result page at a time, and reports each listing that
 * passes the filters to a BackgroundWorker. Progress percentage 0 carries a status text, 1 carries
 * an accepted StepTranferEntity, and 99 carries a URL that needs a manual check. GetUrl_BK_M uses
 * the shared Helper.bgWW_BK worker and scans flattened page text with regular expressions. It
 * skips offers already stored locally and calls GetStepEntityFromUrl and cek_YJ for each
 * candidate. GetUrl_BK_M_New uses the worker passed in, deserializes the page JSON, and calls
 * GetResponseString and GetStepEntityConfirm for per-item detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data;
using System.Data.SQLite;
using DotNet4.Utilities;
using System.ComponentModel;
using System.Web;
using Newtonsoft.Json;
using DraroRo;
using LinqToDB;
using System.Collections.Concurrent;

public static partial class Helper
{
	/// <summary>
	/// Loads the stored offer ids first, then for each keyword fetches pages until a page limit or
	/// cancellation is reached. Each listing goes through banned-word, stored-id, nickname, sales,
	/// price, shipping-time and cek_YJ checks in that order. The first check that fails ends that
	/// listing with a status message. The returned dictionary has one key for each keyword that
	/// finished without an exception.
	/// </summary>
	public static Dictionary<string, List<string>> GetUrl_BK_M(string[] lwords, Dictionary<string, string> dicCon, int iPageCount, int SaleCount2, decimal minPrice, decimal maxPrice, List<string> listNotContain,int iJXType=1,int piDRS= 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
	{
		// Keys are the processed search strings, so a keyword that repeats in lwords is searched
		// only once.
		Dictionary<string, List<string>> dicToReturn = new Dictionary<string, List<string>>();
		string nextPageToken = "";

		int icur = 0;

		nextPageToken = "";
		icur = 0;
        if (Helper.bgWW_BK != null)
        {
            Helper.bgWW_BK.ReportProgress(0, "加载已存数据...");
        }
        // Offer ids already saved with bPP below -10. Any listing whose item_id is in this list is
        // skipped before any detail request.
        List<string> listContaince = new List<string>();
        // Helper.bSqlite_server chooses which local store the ids come from, SQLite or the db2
        // connection. The filter is the same for both.
        if (Helper.bSqlite_server)
        {
            foreach (ClientTask_sqlite b in db2_sqlite.ClientTask_sqlite.Where(x => x.bPP < -10))
            {
                listContaince.Add(b.OfferId);
            }
        }
        else { 
            foreach (ClientTask b in db2.ClientTask.Where(x => x.bPP < -10))
            {
                listContaince.Add(b.OfferId);
            }
        }
        if (Helper.bgWW_BK != null)
        {
            Helper.bgWW_BK.ReportProgress(0, "加载已存数据" + listContaince.Count + "条！");
        }

        // A 1-based index of the current keyword. It appears only in progress messages, as
        // "第个N关键词".
        int icountword = 0;

		foreach (string strSearch_src in lwords)
		{
            icountword++;
            // The value returned by getSearchKeyWord, not the raw word, is used for the empty and
            // duplicate checks and for the query.
            string strSearch = getSearchKeyWord(strSearch_src);
			try
			{
				if (string.IsNullOrEmpty(strSearch)) continue;
				if (dicToReturn.ContainsKey(strSearch)) continue;
				List<string> listContaincetmp = new List<string>();
				// Example: iPageCount = 3 gives iEnd = 66, so the loop below stops once icur
				// passes 66.
				int iEnd = iPageCount * 22;
				icur = 1;
				// The page token is appended to the search URL. It starts at page 1 and is
				// advanced after each page at the bottom of the loop.
				nextPageToken = "&page=1";

				while (true)
				{
					if (icur > (iEnd))
					{
					
						if (Helper.bgWW_BK != null)
						{
							Helper.bgWW_BK.ReportProgress(0, strSearch + "取得的总页数为-" + (iEnd / 44) + ";当前采集到的页码为-" + (icur/44));
						}
						break;
					}
					// iEnd never exceeds iPageCount*44, so this second limit applies only if iEnd
					// has grown past it.
					if (icur > (iPageCount*44))
					{
						
						if (Helper.bgWW_BK != null)
						{
							Helper.bgWW_BK.ReportProgress(0, strSearch + "设定采集页数为-" + (iPageCount) + ";当前采集到的页码为-" + (icur / 44));
						}
						break;
					}
					if (Helper.bgWW_BK != null)
					{
						if (Helper.bgWW_BK.CancellationPending == true)
						{
							break;
						}
					}
						
					string strUrl = "";
					strUrl = @"https://s.m.taobao.com/search?event_submit_do_new_search_auction=1&_input_charset=utf-8&topSearch=1&atype=b&searchfrom=1&action=home%3Aredirect_app_action&from=1&q="+
						HttpUtility.UrlEncode(strSearch) + @"&sst=1&n=20&buying=buyitnow&abtest=27&wlsort=27&style=list&closeModues=nav%2Cselecthot%2Conesearch&filter=service_myf"+ nextPageToken;
					string html = "";
                    // Retries the same URL until it gets a non-empty response, half a second apart,
                    // with no retry limit. Cancellation leaves the loop with html still empty.
                    while (html == "")
                    {
                        if (Helper.bgWW_BK.CancellationPending == true)
                        {
                            break;
                        }
                        try
                        {
                            html = getHtml_AddCookies(strUrl, Encoding.UTF8);
                            // Every space is removed as well, including spaces inside titles and
                            // nicknames. All later regex and banned-word matching sees the
                            // space-free text.
                            html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        }
                        catch (Exception ewe) {
                        }
                        if (html == "")
                            System.Threading.Thread.Sleep(500);
                    }
					Regex regIfy = new Regex(@"""totalPage"":""(\d+)""");
					try
					{
					    // The page count from "totalPage" replaces iEnd only when it is smaller,
					    // so the page limit can shrink but never grow.
					    if (iEnd == iPageCount * 22) {
						    int iEnd2 = int.Parse(regIfy.Match(html).Groups[1].Value);
						    if (iEnd > iEnd2) iEnd=iEnd2;
					    }
					}
					catch (Exception es) {
						// When the page count cannot be parsed, the URL is handed over for a
						// manual check. bgolbal_cek_word is cleared, the URL is stored, and
						// progress code 99 carries the URL to the worker's handler.
						bgolbal_cek_word = false;
						strgolbal_cek_word = "totalPage";
                        golbal_cek_url = strUrl;
						if (Helper.bgWW_BK != null)
						{
							Helper.bgWW_BK.ReportProgress(99, strUrl);
						}
						// Spins with no sleep until Helper.bgolbal_cek_word becomes true or
						// cancellation is requested. Then the page text is taken from
						// golbal_cek_html instead of the fetched response.
						while (Helper.bgolbal_cek_word == false)
						{
							if (Helper.bgWW_BK != null)
							{
								if (Helper.bgWW_BK.CancellationPending == true)
								{
									break;
								}
							}
						}
						html = golbal_cek_html;
						html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
						if (Helper.bgWW_BK != null)
						{
							if (Helper.bgWW_BK.CancellationPending == true)
							{
								break;
							}
						}
					}
					// Splits the flattened JSON into chunks that each start at a "title" key and
					// run up to the next one. Each chunk is treated as one listing, and the field
					// regexes below are applied only inside it.
					Regex regMatch = new Regex(@"""title""((?!""title"").)*", RegexOptions.Multiline);
					Regex regOfferId = new Regex(@"""item_id"":""(\d+)""");
					Regex regTitles = new Regex(@"""name"":""(.[^""]{0,100})""");
					Regex regPriceText = new Regex(@"""price"":""(.[^""]{0,20})""");
					Regex regCommontCount = new Regex(@"""commentCount"":""(\d+)""");
                    Regex regNick = new Regex(@"""nick"":""(.[^""]{0,100})""");
                    foreach (Match m in regMatch.Matches(html))
					{
						if (Helper.bgWW_BK.CancellationPending == true)
						{
							break;
						}
						// A field missing from the chunk yields an empty string, not null, because
						// an unmatched group's Value is empty.
						string strRegMatch = m.Value.ToString();
                        string a = regOfferId.Match(strRegMatch).Groups[1].Value;
                        string title = regTitles.Match(strRegMatch).Groups[1].Value;
                        string strPrice = regPriceText.Match(strRegMatch).Groups[1].Value;
                        string strNick = regNick.Match(strRegMatch).Groups[1].Value;
                        // A listing is rejected when any non-empty banned word appears in its
                        // seller nickname or its title. Empty entries in listNotContain are
                        // ignored here.
                        if (listNotContain.Any(x => (strNick.Contains(x) == true || title.Contains(x) == true) && x != ""))
                        {
                            if (Helper.bgWW_BK != null)
                            {
                                Helper.bgWW_BK.ReportProgress(0, strSearch + "-" + a + "-违规词[" + listNotContain.First(x => strNick.Contains(x) == true || title.Contains(x) == true) + "]-第个" + icountword + "关键词");
                            }
                        }
                        else
                        {
                            // Listings whose id is already stored locally are dropped silently,
                            // with no progress message.
                            if (!listContaince.Contains(a))
                            {
                                string strRankscore = regCommontCount.Match(strRegMatch).Groups[1].Value;
                                // A missing comment count is treated as zero.
                                if (strRankscore == "") strRankscore = "0";
                                try
                                {
                                    // A listing is rejected as suspicious when its title contains
                                    // the first two characters of the seller nickname. Example:
                                    // nick "abcd" and title "xxabyy" gives the message
                                    // "[ab]疑似违规！". The continue moves on to the next listing.
                                    if (strNick.Length >= 2)
                                    {
                                        string strNick2 = strNick.Substring(0, 2);
                                        if (title.Contains(strNick2))
                                        {
                                            if (Helper.bgWW_BK != null)
                                            {
                                                Helper.bgWW_BK.ReportProgress(0, strSearch + "-" + a + "-[" + strNick2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icountword + "关键词");
                                            }
                                            continue;
                                        }
                                    }
                                    if (strNick.Length >= 3)
                                    {
                                        string strNick2 = strNick.Substring(0, 3);
                                        if (title.Contains(strNick2))
                                        {
                                            if (Helper.bgWW_BK != null)
                                            {
                                                Helper.bgWW_BK.ReportProgress(0, strSearch + "-" + a + "-[" + strNick2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icountword + "关键词");
                                            }
                                            continue;
                                        }
                                    }

                                    if (strNick.Length >= 4)
                                    {
                                        string strNick2 = strNick.Substring(0, 4);
                                        if (title.Contains(strNick2))
                                        {
                                            if (Helper.bgWW_BK != null)
                                            {
                                                Helper.bgWW_BK.ReportProgress(0, strSearch + "-" + a + "-[" + strNick2 + "]疑似违规！" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-第个" + icountword + "关键词");
                                            }
                                            continue;
                                        }
                                    }
                                    // decimal.Parse throws on an empty or non-numeric price. That
                                    // throw is caught below, and the listing is reported as
                                    // "条件判断出错".
                                    if (decimal.Parse(strPrice) >= minPrice
                                        && (!listNotContain.Any(x => x != "" && title.Contains(x)))
                                        )
                                    {
                                        StepTranferEntity input = new StepTranferEntity();
                                        // GetStepEntityFromUrl fetches the item's detail. A catid
                                        // that contains no digits is taken as a failed lookup,
                                        // which causes a 10-second pause and a progress message.
                                        input = GetStepEntityFromUrl(a);
                                        Regex checkNumber = new Regex(@"(\d+)");
                                        if (!checkNumber.IsMatch(input.catid))
                                        {
                                            System.Threading.Thread.Sleep(10000);
                                            if (Helper.bgWW_BK != null)
                                            {
                                                Helper.bgWW_BK.ReportProgress(0, a + "-" + input.catid);
                                            }
                                            if (input.catid.Contains("频繁"))
                                            {
                                                // While catid contains "频繁", the detail is fetched
                                                // again, 10 seconds apart, until the text no longer
                                                // appears or cancellation is requested.
                                                while (input.catid.Contains("频繁") && (Helper.bgWW_BK == null || !Helper.bgWW_BK.CancellationPending))
                                                {
                                                    System.Threading.Thread.Sleep(10000);
                                                    input = GetStepEntityFromUrl(a);
                                                }
                                            }
                                        }
                                        // The comment count from the search page overwrites
                                        // whatever the detail lookup returned.
                                        input.commontcountText = strRankscore;
                                        try
                                        {
                                            // Each numeric check has its own empty catch. A sales
                                            // or price value that cannot be parsed lets the
                                            // listing pass that check instead of rejecting it.
                                            if (decimal.Parse(input.salecountText) < SaleCount2)
                                            {
                                                if (Helper.bgWW_BK != null)
                                                {
                                                    Helper.bgWW_BK.ReportProgress(0, a + "销量过小！" + input.salecountText);
                                                }
                                                continue;
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // The detail price is checked against both bounds
                                            // again, after the earlier minPrice check on the
                                            // search-page price.
                                            if (decimal.Parse(input.priceText) < minPrice)
                                            {
                                                if (Helper.bgWW_BK != null)
                                                {
                                                    Helper.bgWW_BK.ReportProgress(0, a + "价格过小！" + input.salecountText);
                                                }
                                                continue;
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            if (decimal.Parse(input.priceText) > maxPrice)
                                            {
                                                if (Helper.bgWW_BK != null)
                                                {
                                                    Helper.bgWW_BK.ReportProgress(0, a + "价格过大！" + input.salecountText);
                                                }
                                                continue;
                                            }
                                        }
                                        catch { }
                                        //发货时间
                                        if (bFHTime == true)
                                        {
                                            // With the shipping filter on, intFHTime is in hours
                                            // and 0 means unknown. Example with iFHTime = 72: 96
                                            // is rejected as too long, 48 passes, and 0 is
                                            // rejected as unclear.
                                            if (input.intFHTime > iFHTime && input.intFHTime > 0)
                                            {
                                                if (Helper.bgWW_BK != null)
                                                {
                                                    Helper.bgWW_BK.ReportProgress(0, a + "发货时间过长！" + input.intFHTime);
                                                }
                                                continue;
                                            }
                                            if (input.intFHTime == 0)
                                            {
                                                if (Helper.bgWW_BK != null)
                                                {
                                                    Helper.bgWW_BK.ReportProgress(0, a + "发货时长不明确！" + input.intFHTime);
                                                }
                                                continue;
                                            }

                                        }
                                        // Only listings that cek_YJ approves are reported. bYJ and
                                        // iYJ are passed through so cek_YJ can apply its own
                                        // check. Percentage 1 marks the entity as an accepted
                                        // item, not a status text.
                                        if (cek_YJ(bYJ, a, iYJ) == true)
                                        {
                                            if (Helper.bgWW_BK != null)
                                            {
                                                Helper.bgWW_BK.ReportProgress(1, input);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Helper.bgWW_BK != null)
                                        {
                                            Helper.bgWW_BK.ReportProgress(0, a + "不符合条件！");
                                        }
                                    }
                                }
                                catch
                                {
                                    if (Helper.bgWW_BK != null)
                                    {
                                        Helper.bgWW_BK.ReportProgress(0, a + "条件判断出错！");
                                    }
                                }
                            }
                        }
					}
                    // Runs after every page, including pages where parsing failed, so the loop
                    // always advances.
                    icur++;
                    nextPageToken = "&page=" + icur.ToString();
				}
				// Any exception inside a keyword's page loop skips this Add. The keyword is then
				// missing from the result and can be searched again if it appears later in lwords.
				dicToReturn.Add(strSearch, listContaincetmp);
			}
			catch (Exception exxxx)
			{
				if (Helper.bgWW_BK != null)
				{
					Helper.bgWW_BK.ReportProgress(0, strSearch + "发生错误-" + exxxx.StackTrace);
				}
			}
		 
		}
		return dicToReturn;
	}

    /// <summary>
    /// Works like GetUrl_BK_M but reads each page as JSON and makes no check against locally stored
    /// ids. Every report goes through the worker passed as bg. bLH2 turns on the comment-to-sales
    /// check, bNoTmall drops items whose userType is "1", and bLH fetches confirmed-sale counts to
    /// classify each item. Nothing is returned, and results reach the caller only through
    /// bg.ReportProgress.
    /// </summary>
    public static void GetUrl_BK_M_New(bool bLH2, bool bNoTmall,bool bLH, BackgroundWorker bg, string[] lwords, Dictionary<string, string> dicCon, int iPageCount, int SaleCount2, decimal minPrice, decimal maxPrice, List<string> listNotContain, int iJXType = 1, int piDRS = 1400, bool bFHTime = false, int iFHTime = 72, bool bYJ = false, int iYJ = 10)
    {
        Dictionary<string, List<string>> dicToReturn = new Dictionary<string, List<string>>();

        int icur = 0;
        foreach (string strSearch_src in lwords)
        {
            try
            {
                string strSearch = strSearch_src;
                if (string.IsNullOrEmpty(strSearch)) continue;
                // Each keyword is added to dicToReturn when it is taken, so this check stops repeated
                // keywords from being searched again.
                if (dicToReturn.ContainsKey(strSearch)) continue;
                dicToReturn.Add(strSearch, new List<string>());
                
                int iEnd = iPageCount;
                icur = 1;
                
                // Page limit from the server. It starts at 100 and is replaced by totalPage after
                // the first page that parses. Example: iPageCount = 5 and totalPage = 3 fetch
                // pages 1 to 3.
                int iEnd_100 = 100;


                while (true)
                {
                    if (bg.CancellationPending == true)
                    {
                        break;
                    }
                    if (icur > (iEnd) || icur > iEnd_100)
                    {
                        break;
                    }
                    string strUrl = "";
                    strUrl = "http://api.s.m.taobao.com/search?q="+
                        HttpUtility.UrlEncode(strSearch) + "&search=%E6%8F%90%E4%BA%A4&tab=all&sst=1&n=20&buying=buyitnow&m=api4h5&token4h5=&abtest=13&wlsort=13&style=list&closeModues=nav%2Cselecthot%2Conesearch&page=" + icur;
                    string html = "";
                    // Retries the fetch until the response is non-empty, half a second apart.
                    // Cancellation leaves html empty, and the empty text then fails to deserialize
                    // in the try below.
                    while (html == "")
                    {
                        if (bg.CancellationPending == true)
                        {
                            break;
                        }
                        try
                        {
                            html = getHtml_NotCookies(strUrl, Encoding.UTF8);
                            html = html.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        }
                        catch (Exception ewe)
                        {
                        }
                        if (html == "")
                            System.Threading.Thread.Sleep(500);
                    }
                    // Reported once per page fetched, before parsing, so a page that later fails
                    // still appears here.
                    bg.ReportProgress(0, "关键词:" + strSearch + " 第" + icur + "页采集");
                    try
                    {
                        DraroRo.QueryJson.Rootobject tmpQuery = new DraroRo.QueryJson.Rootobject();
                        string strHtml = html;
                        tmpQuery = DraroRo.JsonHelper.ToObject<DraroRo.QueryJson.Rootobject>(strHtml);
                        // If totalPage is missing or not numeric, the exception skips this whole
                        // page and iEnd_100 keeps its previous value.
                        iEnd_100 = int.Parse(tmpQuery.totalPage);                            
                        // Keeps items within [minPrice, maxPrice] with at least SaleCount2 sold. A
                        // single item with an unparseable price or sold value throws, and the
                        // whole page is skipped.
                        List<DraroRo.QueryJson.Listitem> list2 = tmpQuery.listItem.Where(x => (decimal.Parse(x.price) >= minPrice) && (decimal.Parse(x.price) <= maxPrice) && (decimal.Parse(x.sold) >= SaleCount2)).ToList();
                        if (bNoTmall == true)
                        {
                            list2 = list2.Where(x => x.userType!="1").ToList();
                        }
                        if (listNotContain != null)
                        {
                            // Empty entries in listNotContain are ignored, since every string
                            // contains the empty string.
                            list2 = list2.Where(x => !listNotContain.Any(y => y != "" && x.title.Contains(y))).ToList();
                            list2 = list2.Where(x => !listNotContain.Any(y => y != "" && x.nick.Contains(y))).ToList();
                        }
                        if (bg.CancellationPending == true)
                        {
                            break;
                        }

                        foreach (DraroRo.QueryJson.Listitem listitem in list2)
                        {
                            StepTranferEntity input = new StepTranferEntity();
                            input.outid = listitem.item_id;
                            input.title = listitem.title;
                            input.commontcountText = listitem.commentCount;
                            input.salecountText = listitem.sold;
                            input.localCity = listitem.sellerLoc;
                            // Requests the item detail and then waits 500 ms before each next
                            // item. When the response lacks "调用成功", it waits 10 seconds and tries
                            // once more, and does not check the second response.
                            string html2 =GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22"+listitem.item_id+"%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                            System.Threading.Thread.Sleep(500);
                            if (html2.IndexOf("调用成功") == -1)
                            {
                                System.Threading.Thread.Sleep(10000);
                                html2 = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + listitem.item_id + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
                            }
                            // The title is taken from the detail entry whose itemId equals this
                            // item's id. If nothing matches, the title becomes an empty string.
                            Regex reg_cmv_get_title2 = new Regex("\"itemId\":\""+input.outid+"\",\"title\":\"(.[^\"]{1,100})\"");
                            input.title = reg_cmv_get_title2.Match(html2).Groups[1].Value;
                            // The detail embeds JSON as escaped text. Unescaping the quotes lets
                            // the shipping-time patterns below match.
                            html2 = html2.Replace("\\\"", "\"");
                            // The per-item value is reset each time, so
                            // an item with no shipping text records 0. The hours pattern is tried
                            // first. The days pattern is converted to hours, so "3日内发货" gives 72.
                            int iFHTimeItem = 0;
                            Regex regIfy3 = new Regex(@"{\""title\"":\""(\d+)小时内发货\""}",RegexOptions.IgnoreCase);
                            Regex regIfy4 = new Regex(@"{\""title\"":\""(\d+)日内发货\""}", RegexOptions.IgnoreCase);
                            if (regIfy3.IsMatch(html2) == true)
                            {
                                iFHTimeItem = int.Parse(regIfy3.Match(html2).Groups[1].Value);
                            }
                            else if (regIfy4.IsMatch(html2)==true)
                            {
                                iFHTimeItem = int.Parse(regIfy4.Match(html2).Groups[1].Value) * 24;
                            }
                            input.priceText = listitem.price;
                            input.intFHTime = iFHTimeItem;
                            if (bFHTime == true && input.intFHTime > iFHTime)
                            {
                                bg.ReportProgress(0, input.outid + "发货时间过长！" + input.intFHTime);
                                continue;
                            }
                            if (bFHTime == true && input.intFHTime == 0)
                            {
                                bg.ReportProgress(0, input.outid + "发货时长不明确！" + input.intFHTime);
                                continue;
                            }
                            if (string.IsNullOrEmpty(input.salecountText))
                            {
                                input.salecountText = "0";
                            }
                            // Confirmed count defaults to the sold count and is replaced only when
                            // bLH fetches the real value.
                            input.confirmcount = input.salecountText;
                            if (string.IsNullOrEmpty(input.commontcountText)) input.commontcountText = "0";
                            if (bLH2 == true)
                            {
                                try {
                                    int i_commontcountText = int.Parse(input.commontcountText);
                                    // Integer division is used. Example: sold 9 and comments 5
                                    // gives 9/2 = 4, which is less than 5, so the item is
                                    // rejected. An unparseable count also rejects the item.
                                    if (int.Parse(input.salecountText)/2 < i_commontcountText)
                                    {
                                        bg.ReportProgress(0, input.outid + "不符合蓝海检测条件2");
                                        continue;
                                    }
                                }
                                catch
                                {
                                    bg.ReportProgress(0, input.outid + "不符合蓝海检测条件2");
                                    continue;
                                }
                            }
                            // Defaults reported when the bLH check is off: soldcount "-" and iLH
                            // "0".
                            input.soldcount = "-";
                            input.iLH = "0";
                            if (bLH == true)
                            {
                                // GetStepEntityConfirm is given the worker, the item id and the
                                // seller's userId. Only its soldcount and confirmcount are copied
                                // back.
                                StepTranferEntity input2 = GetStepEntityConfirm(bg, input.outid, listitem.userId);
                                input.soldcount = input2.soldcount;
                                input.confirmcount = input2.confirmcount;
                                try {
                                    int i_soldcount = int.Parse(input.soldcount);
                                    int i_confirm = int.Parse(input.confirmcount);
                                    // iLH becomes "1" when unconfirmed sales exceed half the
                                    // confirmed count, and "2" otherwise. Example: sold 30 and
                                    // confirmed 18 gives 12 > 9, so "1". If either count fails to
                                    // parse, the item is not reported at all.
                                    if ((i_soldcount - i_confirm) > (i_confirm/2))
                                    {
                                        input.iLH = "1";
                                        bg.ReportProgress(1, input);
                                    }
                                    else
                                    {
                                        input.iLH = "2";
                                        bg.ReportProgress(1, input);
                                    }
                                }
                                catch {

                                }
                            }
                            else
                            {
                                bg.ReportProgress(1, input);
                            }
                        }
                    }
                    catch (Exception exm)
                    {
                    }
                    // Always advances, so a page that failed to parse is skipped rather than
                    // fetched again.
                    icur++;
                }
            }
            catch (Exception exxxx)
            {

            }
        }
    }
}
