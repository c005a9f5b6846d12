/*
 * Looks up a marketplace item by number and pulls values out of the raw page and detail-API text
 * with regular expressions, not with an HTML or JSON parser. Each method first loads the item page
 * and returns early when that page carries the delisted notice. The two sales methods then call
 * the detail API: they wait half a second, then re-request every ten seconds until the reply
 * contains the success marker, at most nine more times. All requests go through
 * GetResponseString and block the calling thread for the whole wait.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Newtonsoft.Json;
using System;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using static System.Net.Mime.MediaTypeNames;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;


public static partial class Helper
{

    /// <summary>
    /// 根据商品编号获取商品页面中的rcid
    /// </summary>
    public static string GetRCid(string itemid)
    {
        // Newlines, spaces and tabs are stripped before matching, so the rcid pattern below needs
        // no whitespace handling between its tokens.
        string html = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        Regex regple = new Regex("此宝贝已下架");
        if (regple.IsMatch(html))
        {
            return "";
        }
        // When no rcid is present the failed match yields an empty group value, so unmatched pages
        // also return an empty string.
        Match Match = new Regex("rcid:'(\\d+)'").Match(html);
        return Match.Groups[1].Value;
    }

    /// <summary>
    /// 根据商品编号获取商品月销量
    /// </summary>
    public static int GetSaleCount(string itemid)
    {
        string html = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        Regex regple = new Regex("此宝贝已下架");
        if (regple.IsMatch(html))
        {
            return 0;
        }
        int SaleCount = 0;

        string SetCount = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8);
        Thread.Sleep(500);
        // Each reply without the success marker costs another ten-second wait and request. After
        // nine of them the last reply is parsed as it is, which gives a count of 0.
        for (int i = 1; SetCount.IndexOf("调用成功") == -1 && i < 10; i++)
        {
            Thread.Sleep(10000);
            SetCount = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8);
        }

        // As in GetSaleCount_Price, this reply is unescaped first, so the pattern also matches
        // sellCount inside an escaped JSON string.
        SetCount=SetCount.Replace("\\\"", "\"");
        Regex regSetCount = new Regex("\\\"sellCount\\\":\\\"(.[^\"]{0,20})\\\"");

        try
        {
            // The group is one character plus up to 20 non-quote characters. A missing match gives
            // an empty string, and that or any text int.Parse rejects throws, which leaves the
            // count at 0.
            SaleCount = int.Parse((regSetCount.Match(SetCount)).Groups[1].Value);
        }
        catch (Exception)
        {
            SaleCount = 0;
        }

        return SaleCount;
    }
    /// <summary>
    /// 根据商品编号获取商品月销量和价格
    /// </summary>
    public static void GetSaleCount_Price(string itemid, ref int SaleCount,ref decimal Price)
    {
        // Both ref outputs are overwritten on every path, so their incoming values are never read.
        string html = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312")).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        Regex regple = new Regex("此宝贝已下架");
        if (regple.IsMatch(html))
        {
            SaleCount = 0;
            Price = 0;
            return;
        }
        string SetCount = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8);
        Thread.Sleep(500);
        // As in GetSaleCount, at most nine more requests are made; then the "0" defaults below stay.
        for (int i = 1; SetCount.IndexOf("调用成功") == -1 && i < 10; i++)
        {
            Thread.Sleep(10000);
            SetCount = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8);
        }
        // Turning \" into " lets the quote-delimited patterns below match fields that sit inside
        // an escaped JSON string.
        SetCount=SetCount.Replace("\\\"", "\"");

        Regex regSetCount = new Regex("\\\"sellCount\\\":\\\"(.[^\"]{0,20})\\\"");
        string pricetxt = "0";
        string SaleCounttxt = "0";
        // Captures the price text and, 1 to 50 characters later, the quantity value. Both this and
        // the sellCount pattern must match, or the "0" defaults stay.
        Regex regprice = new Regex("\\\"priceText\\\":\\\"(.[^\"]{0,20})\\\".{1,50}\\\"quantity\\\":\\\"(.[^\"]{0,20})\\\"");
        Regex regAllows = new Regex("\"commentCount\":\"(.[^\"]{0,20})\"");
        Regex regpriceF = new Regex("(.[^-]{0,20})-(.[^-]{0,20})");
        if (regprice.IsMatch(SetCount) && regSetCount.IsMatch(SetCount))
        {
            pricetxt = (regprice.Match(SetCount)).Groups[1].Value;
            // A price range keeps only its lower bound; for example, "12.50-30.00" gives group 1
            // "12.50".
            if (regpriceF.IsMatch(pricetxt))
            {
                pricetxt=(regpriceF.Match(pricetxt)).Groups[1].Value;
            }
            string quantity = (regprice.Match(SetCount)).Groups[2].Value;
            SaleCounttxt = (regSetCount.Match(SetCount)).Groups[1].Value;
            string allows = regAllows.Match(SetCount).Groups[1].Value;
        }

        // If either parse throws, the catch resets both outputs to 0, so a valid count is
        // discarded when only the price fails.
        try
        {
            SaleCount = int.Parse(SaleCounttxt);
            Price = decimal.Parse(pricetxt);

        }
        catch (Exception)
        {
            SaleCount = 0;
            Price = 0;
        }


    }

}
