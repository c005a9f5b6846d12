/*
 * The shop-search reply that GetUrl_BK_M_New3 and GetUrl_BK_M_New_title read: data holds the page
 * count and one entry per item with id, comment count, location, seller, sales figures and shown
 * price. Plain data.
 */
namespace DraroRo.JsonTB.JsonInfo9
{
    public class Rootobject
    {
        public Data data { get; set; }
    }

    public class Data
    {
        public string totalPage { get; set; }
        public Itemsarray[] itemsArray { get; set; }
    }

    public class Itemsarray
    {
        public string item_id { get; set; }
        public string commentCount { get; set; }
        public string location { get; set; }
        public string nick { get; set; }
        public string userId { get; set; }
        public string userType { get; set; }
        public string realSales { get; set; }
        public string sameCount { get; set; }
        public string sold { get; set; }
        public Priceshow priceShow { get; set; }
    }

    public class Priceshow
    {
        public string price { get; set; }
    }
}
