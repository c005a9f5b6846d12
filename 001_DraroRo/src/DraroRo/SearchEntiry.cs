/*
 * Holds one search result as settable properties: identifiers, title, price, counts, a bTmall flag
 * and a seller nick. No defaults are set, so strings start null and numbers zero.
 */
namespace DraroRo
{
    /// <summary>
    /// 搜索商品
    /// Search product
    /// </summary>
    public class SearchEntiry
    {
        /// <summary>
        /// 商品的ID
        /// Product ID
        /// </summary>
        public string itemid
        {
            get;
            set;
        }

        public string title
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as decimal, so prices keep exact decimal fractions without binary rounding.
        /// </summary>
        public decimal price
        {
            get;
            set;
        }

        public int commentcount
        {
            get;
            set;
        }

        public int salecount
        {
            get;
            set;
        }

        public int drs
        {
            get;
            set;
        }

        public bool bTmall
        {
            get;
            set;
        }
        public string nick
        {
            get;
            set;
        }

        public string itemid_cg
        {
            get;
            set;
        }
    }
}
