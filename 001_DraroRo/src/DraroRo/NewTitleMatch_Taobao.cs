/*
 * Holds one listing's id, category, price text and its title before and after retitling, all as
 * unchecked strings.
 */
namespace DraroRo
{
    public class NewTitleMatch_Taobao
    {
        public string itemid { get; set; }
        public string catid { get; set; }
        public string catname { get; set; }
        public string pricetext { get; set; }
        public string OldTitle { get; set; }
        public string NewTitle { get; set; }
    }
}
