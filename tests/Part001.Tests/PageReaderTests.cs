using System.Collections.Generic;
using System.Linq;
using DraroRo;
using DraroRo.UC;
using Xunit;

/// <summary>
/// The readers of Helper and Helper2 that take a page's text, each on text written here.
/// </summary>
public class PageReaderTests
{
    private static SearchEntiry Item(string itemid, string nick, decimal price, int salecount, int drs, string title = "裙")
    {
        return new SearchEntiry { itemid = itemid, nick = nick, price = price, salecount = salecount, drs = drs, title = title };
    }

    [Fact]
    public void SearchPageListingsAreReadWithScoresAndSameStylePages()
    {
        string page = "{\"auctions\":["
            + "{\"samestyle\":{\"url\":\"/search?type=samestyle\\u0026nid=111\"},\"nid\":\"111\",\"raw_title\":\"夏季连衣裙\",\"view_price\":\"59.00\",\"nick\":\"店A\",\"view_sales\":\"1200人付款\",\"comment_count\":\"300\",\"shopcard\":{\"delivery\":[480,1],\"description\":[490,1],\"service\":[470,1],\"isTmall\":true}},"
            + "{\"samestyle\":{\"url\":\"/search?nid=222\"},\"nid\":\"222\",\"raw_title\":\"碎花裙\",\"view_price\":\"39.50\",\"nick\":\"店B\",\"view_sales\":\"80人付款\",\"shopcard\":{\"isTmall\":false}},"
            + "{\"samestyle\":{\"url\":\"/search?nid=333\"},\"nid\":\"333\",\"raw_title\":\"无价\",\"nick\":\"店C\"}]}";
        Dictionary<string, string> dicSame = new Dictionary<string, string>();
        List<SearchEntiry> items = Helper.GetSearchItems_JX3(page, dicSame);
        Assert.Equal(new[] { "111", "222" }, items.Select(x => x.itemid));
        SearchEntiry first = items[0];
        Assert.Equal(new object[] { 59.00m, "夏季连衣裙", "店A", 1200, 300, 1440, true }, new object[] { first.price, first.title, first.nick, first.salecount, first.commentcount, first.drs, first.bTmall });
        Assert.Equal(new object[] { 39.50m, 80, 0, 0, false }, new object[] { items[1].price, items[1].salecount, items[1].commentcount, items[1].drs, items[1].bTmall });
        Assert.Equal("https://s.taobao.com/search?type=samestyle&nid=111", dicSame["111"]);
        Assert.Equal(2, dicSame.Count);

        // A same-style page has no samestyle keys: its listings are cut at each nid.
        string samePage = "[{\"nid\":\"444\",\"view_price\":\"20.00\",\"nick\":\"店D\"},{\"nid\":\"555\",\"view_price\":\"25.00\",\"nick\":\"店E\"}]";
        Assert.Equal(new[] { "444:店D", "555:店E" }, Helper.GetSearchItems_JX3(samePage, null).Select(x => x.itemid + ":" + x.nick));
    }

    [Fact]
    public void PurchaseCandidatesMeetEveryRuleAndBestSellersComeFirst()
    {
        SearchEntiry p1 = Item("1", "店A", 100m, 500, 1450);
        List<SearchEntiry> same = new List<SearchEntiry>
        {
            Item("2", "店B", 80m, 50, 1450),
            Item("3", "店C", 50m, 500, 1400),
            Item("1", "店D", 50m, 500, 1450),          // the same item
            Item("4", "店A", 50m, 500, 1450),          // the same shop
            Item("5", "店E", 50m, 9, 1450),            // too few sales
            Item("6", "店F", 4m, 500, 1450),           // under the lowest price
            Item("7", "店G", 84m, 500, 1450),          // not 20 % cheaper
            Item("8", "店H", 50m, 500, 1399),          // shop scores too low
            Item("9", "店I", 50m, 500, 1450, "仿款裙"), // banned word in the title
            Item("10", "仿品店", 50m, 500, 1450),       // banned word in the nick
        };
        List<SearchEntiry> picked = Helper.GetCG_JX3(p1, same, 10, 20, 5m, 1400, new List<string> { "", "仿" });
        Assert.Equal(new[] { "3", "2" }, picked.Select(x => x.itemid));
    }

    [Fact]
    public void OnlineWordsKeepLongerWordsWithoutTheExcludedOneOnce()
    {
        string reply = "{\"result\":[[\"连衣裙夏\",\"120\"],[\"连衣裙\",\"99\"],[\"\\u8fde\\u8863\\u88d9女\",\"5\"],[\"连衣裙夏\",\"3\"],[\"半身裙\",\"1\"],[\"连衣裙儿童\",\"2\"]]}";
        Assert.Equal("连衣裙夏\r\n连衣裙女", Helper.GetWords_Online(reply, "连衣裙", "儿童"));
        Assert.Equal("连衣裙夏\r\n连衣裙女\r\n连衣裙儿童", Helper.GetWords_Online(reply, "连衣裙", ""));
    }

    [Fact]
    public void ShopCategoriesAreReadAsDecodedNameAndId()
    {
        string page = "{\"cats\":[{\"catId\":\"123\",\"catName\":\"%E5%A4%8F%E8%A3%85\"},{\"catId\":456, \"catName\":\"new\"}]}";
        Assert.Equal(new[] { "夏装=123", "new=456" }, Helper.GetShopCat(page).Select(x => x.Text + "=" + x.Values));
    }

    [Fact]
    public void ShopFieldIsReadFromTheEscapedDetailFeed()
    {
        string feed = "{\"data\":{\"apiStack\":\"{\\\"seller\\\":{\\\"shopName\\\":\\\"店A\\\",\\\"shopUrl\\\":\\\"//shop1.taobao.com\\\"}}\"}}";
        Assert.Equal("店A", Helper.GetShopField(feed, "shopName"));
        Assert.Equal("//shop1.taobao.com", Helper.GetShopField(feed, "shopUrl"));
        Assert.Equal("", Helper.GetShopField(feed, "sellerId"));
        Assert.Equal("", Helper.GetShopField(null, "shopName"));
    }

    [Fact]
    public void DeliveryFeeIsTheExpressAmountOrZeroWhenFree()
    {
        Assert.Equal("12.00", Helper2.getYF_Fee("<span>快递: 12.00</span> EMS 20.00"));
        Assert.Equal("0.00", Helper2.getYF_Fee("<span>快递 免运费</span>"));
        Assert.Equal("", Helper2.getYF_Fee("EMS 20.00"));
    }

    [Fact]
    public void DescriptionImagesAreReadExceptLinkedOnes()
    {
        string desc = "<p><img src=\"https://img.x/a.jpg\"/><IMG alt=1 src='//img.x/c.gif' ></p>"
            + "<a href=\"https://img.x/b.jpg\"><img src=\"https://img.x/b.jpg\"></a><img src=\"https://img.x/a.jpg\">";
        Assert.Equal(new[] { "https://img.x/a.jpg", "//img.x/c.gif", "https://img.x/a.jpg" }, Helper.GetHvtImgUrls(desc));
        Assert.Empty(Helper.GetHvtImgUrls(null));
    }

    [Fact]
    public void ItemImagesKeepRelativeOnesAndOnlyTheItemsOwnAddresses()
    {
        string total = "{\"a\":\"//img.x/1.jpg\",\"b\":\"https://img.x/555/2.jpg\",\"c\":\"https://img.x/999/3.jpg\",\"d\":\"//img.x/4.gif\"}";
        Assert.Equal(new[] { "//img.x/1.jpg", "https://img.x/555/2.jpg", "//img.x/4.gif" }, Helper2.splitImage(total, "555"));
    }

    [Fact]
    public void DescriptionTextLosesTagsAndEntities()
    {
        Assert.Equal("夏装A", Helper2.ReplaceHtmlTag("<p>夏装<b>A</b>&nbsp;</p>"));
        Assert.Equal("夏", Helper2.ReplaceHtmlTag("<p>夏装</p>", 1));
    }
}
