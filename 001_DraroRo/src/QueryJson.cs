/*
 * The search reply that GetUrl_BK_M_New reads: the page count and one entry per listed item with
 * its id, title, seller, price, sales, comment count, location and seller type. Plain data.
 */
namespace DraroRo.QueryJson
{
    public class Rootobject
    {
        public string totalPage { get; set; }
        public Listitem[] listItem { get; set; }
    }

    public class Listitem
    {
        public string item_id { get; set; }
        public string title { get; set; }
        public string nick { get; set; }
        public string price { get; set; }
        public string sold { get; set; }
        public string commentCount { get; set; }
        public string sellerLoc { get; set; }
        public string userId { get; set; }
        public string userType { get; set; }
    }
}
