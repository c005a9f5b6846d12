/*
 * Groups pricing and listing options as settable properties: the decimal amounts dcs, djs and sjs
 * with their second variants, boolean switches, the strings fhd and fhd2, the decimal yf1, and
 * three name and pass string pairs. No defaults are set, so decimals start at zero, bools at false
 * and strings at null.
 */
namespace DraroRo
{
    public class tConfig
    {
        /// <summary>
        /// 插入打折
        /// Insert discount
        /// </summary>
        public decimal dcs
        {
            get;
            set;
        }

        /// <summary>
        /// 插入吊价
        /// Insert price
        /// </summary>
        public decimal djs { get; set; }

        /// <summary>
        /// 插入手机价
        /// Insert mobile phone price
        /// </summary>
        public decimal sjs { get; set; }

        /// <summary>
        /// 只有打折
        /// Only discount
        /// </summary>
        public bool bcs { get; set; }

        public decimal dcs2 { get; set; }

        public decimal djs2 { get; set; }

        public bool bfhd_sj { get; set; }

        public string fhd { get; set; }

        public decimal yf1 { get; set; }

        public string fhd2 { get; set; }

        public string name1 { get; set; }
        public string pass1 { get; set; }
        public string name2 { get; set; }
        public string pass2 { get; set; }
        public string name3 { get; set; }
        public string pass3 { get; set; }
        public bool bcustomfl { get; set; }
        public bool btbi { get; set; }

        public bool bdesc { get; set; }


    }
}
