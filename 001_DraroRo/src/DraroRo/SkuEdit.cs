/*
 * Records a stock change for one SKU as current and new quantity strings. A second record pairs a
 * reference price with an original value.
 */
namespace DraroRo
{
    public class SkuEdit
    {
        public string skuid { get; set; }
        public string color_sku_name { get; set; }
        public string num { get; set; }
        public string new_num { get; set; }
    }

    public class AliCopyEntity
    {
        public string refPrice { get; set; }
        public string original { get; set; }
    }
}
