/*
 * Plain data holders: a template record with an id, province and city, and one row of a product
 * list as public string fields plus an int index.
 */
namespace DraroRo.JsonTB
{
    public class TemplageClss
    {
        public string tempID { get; set; }

        public string pro { get; set; }

        public string city { get; set; }
    }

    /// <summary>
    /// Each row carries id, title, sales, price, stock, status, operation result, image and upload
    /// time as text. Only iIndex is numeric.
    /// </summary>
    public class product
    {
        public int iIndex;
        public string id;
        public string title;
        public string sale;
        public string price;
        public string bm;
        public string stock;
        public string onlinestatus;
        public string status;
        public string operesult;
        public string imageUrl;
        public string uptime;
        public string fks;
        public string lll;
        public string zfs;
    }
}
