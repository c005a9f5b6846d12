/*
 * Holds, for each group of provinces that share one delivery fee, a request address for looking up
 * that fee and a region template, and joins the templates into one freight text. Each address
 * pairs with the template that has the same suffix. A template is a list of name:code:##yf##
 * entries separated by #.
 */
namespace DraroRo
{
    public class YF
    {
        /// <summary>
        /// Reads the fields as they stand when called, so any group whose fee was written into its
        /// str field first shows that fee. Groups left untouched keep ##yf##. Joining with # keeps
        /// one separator between groups, e.g. str云南贵州 then str广西四川重庆 gives
        /// "贵州省:520000:##yf###广西壮族自治区…".
        /// </summary>
        public string getFHD2()
        {
            return str香港 + "#" + str新疆 + "#" + str西藏 + "#" + str内蒙 + "#" + str宁夏陕甘肃 + "#" + str海外 + "#" + str黑龙江吉林辽宁 + "#" + str云南贵州 + "#" + str广西四川重庆;
        }

        /// <summary>
        /// ##itemid## and ##tick## are literal text, and the caller must substitute them before the
        /// address is requested.
        /// </summary>
        public string urlNormal = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=370102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        /// <summary>
        /// Template with no region entries, holding only the fee placeholder.
        /// </summary>
        public string strNormal = "##yf##";
        public string url香港 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=810101&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        /// <summary>
        /// Fill ##yf## before splitting on #. A placeholder followed by the separator reads
        /// ##yf###, so splitting first would cut the placeholder apart.
        /// </summary>
        public string str香港 = "香港特别行政区:810000:##yf###台湾省:710000:##yf###澳门特别行政区:820000:##yf##";
        public string url新疆 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=650102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str新疆 = "新疆维吾尔自治区:650000:##yf##";
        public string url西藏 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=540102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str西藏 = "西藏自治区:540000:##yf##";
        public string url内蒙 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=150102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str内蒙 = "内蒙古自治区:150000:##yf###海南省:460000:##yf##";
        public string url海外 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=990100&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str海外 = "海外:990100:##yf##";
        public string url宁夏陕甘肃 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=610102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str宁夏陕甘肃 = "宁夏回族自治区:640000:##yf###陕西省:610000:##yf###甘肃省:620000:##yf###青海省:630000:##yf##";
        public string url黑龙江吉林辽宁 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=230102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str黑龙江吉林辽宁 = "黑龙江省:230000:##yf###吉林省:220000:##yf###辽宁省:210000:##yf##";
        public string url云南贵州 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=530102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str云南贵州 = "云南省:530000:##yf###贵州省:520000:##yf##";
        public string url广西四川重庆 = "https://detailskip.taobao.com/json/deliveryFee.htm?areaId=450102&itemId=##itemid##&_ksTS=##tick##_2102&callback=jsonp211";
        public string str广西四川重庆 = "广西壮族自治区:450000:##yf###四川省:510000:##yf###重庆市:500000:##yf##";
    }
}
