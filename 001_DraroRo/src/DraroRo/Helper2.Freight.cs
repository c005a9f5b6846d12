/*
 * Reads a supplier item's delivery fees into a YF. Each of YF's request addresses asks the item's
 * freight for one destination group; the fee found in the reply is written over the ##yf##
 * placeholders of the group's template, and the normal address gives strNormal. A group whose
 * reply shows no fee keeps its placeholders, so getFHD2's readers drop it.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace DraroRo
{
    public partial class Helper2
    {
        /// <summary>
        /// Asks every freight address of a new YF for itemid and fills in the fees found.
        /// </summary>
        public static YF getYF(string itemid)
        {
            YF yf = new YF();
            yf.strNormal = setYF(yf.strNormal, yf.urlNormal, itemid);
            yf.str香港 = setYF(yf.str香港, yf.url香港, itemid);
            yf.str新疆 = setYF(yf.str新疆, yf.url新疆, itemid);
            yf.str西藏 = setYF(yf.str西藏, yf.url西藏, itemid);
            yf.str内蒙 = setYF(yf.str内蒙, yf.url内蒙, itemid);
            yf.str海外 = setYF(yf.str海外, yf.url海外, itemid);
            yf.str宁夏陕甘肃 = setYF(yf.str宁夏陕甘肃, yf.url宁夏陕甘肃, itemid);
            yf.str黑龙江吉林辽宁 = setYF(yf.str黑龙江吉林辽宁, yf.url黑龙江吉林辽宁, itemid);
            yf.str云南贵州 = setYF(yf.str云南贵州, yf.url云南贵州, itemid);
            yf.str广西四川重庆 = setYF(yf.str广西四川重庆, yf.url广西四川重庆, itemid);
            return yf;
        }

        /// <summary>
        /// Requests url for itemid and puts the fee it shows into every ##yf## of template; a failed
        /// request or a reply without a fee leaves template as it was.
        /// </summary>
        public static string setYF(string template, string url, string itemid)
        {
            try
            {
                string fee = getYF_Fee(Helper.GetResponseString(url.Replace("##itemid##", itemid).Replace("##tick##", Helper.GetTimeStamp().ToString()), Encoding.GetEncoding("gb2312")));
                if (fee != "")
                {
                    return template.Replace("##yf##", fee);
                }
            }
            catch
            {
            }
            return template;
        }

        /// <summary>
        /// Reads the express fee from a delivery-fee reply: the first amount after 快递, as in
        /// "快递 12.00", or 0.00 when the reply says 免运费 instead; "" when it shows neither.
        /// </summary>
        public static string getYF_Fee(string reply)
        {
            Match m = new Regex("快递[^\\d\"]{0,10}(\\d+(\\.\\d+)?)").Match(reply ?? "");
            if (m.Success)
            {
                return m.Groups[1].Value;
            }
            return (reply ?? "").Contains("免运费") ? "0.00" : "";
        }
    }
}
