/*
 * The shop-search reply that GetUrl_BK_M_New2 reads: the page count and one entry per item with
 * id, title, comment count, sales, location, seller and shown price. Plain data.
 */
namespace DraroRo.JsonTB.info33
{
    public class Rootobject
    {
        public string totalPage { get; set; }
        public Itemsarray[] itemsArray { get; set; }
    }

    public class Itemsarray
    {
        public string item_id { get; set; }
        public string title { get; set; }
        public string commentCount { get; set; }
        public string sold { get; set; }
        public string location { get; set; }
        public string nick { get; set; }
        public string userId { get; set; }
        public string userType { get; set; }
        public Priceshow priceShow { get; set; }
    }

    public class Priceshow
    {
        public string price { get; set; }
    }
}
