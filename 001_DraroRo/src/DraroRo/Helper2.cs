/*
 * Finds a marketplace brand code for a category by posting brand-name queries and picking a
 * candidate from the JSON reply. getBrand_new tries up to three modes in a fixed order, running
 * each only while no code has been found, and calls getBrand1 for every lookup. It stores the mode
 * that decided the result in finalType and appends a note to tuMessage for each mode that found
 * nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Net.Http;



namespace DraroRo
{
    public partial class Helper2
    {

        /// <summary>
        /// Returns the brand code, an empty string when nothing matched, or "error:" plus the
        /// exception text if any step throws. When bCustom is true, the first mode that finds
        /// nothing sets finalType to its number and returns empty at once, so later modes never
        /// run.
        /// </summary>
        public static string getBrand_new(brand bran, bool bCustom, string catid, string keyword, List<string> listMayBe, ref int finalType, ref string tuMessage)
        {
            string brandCode = "";
            // Drops the keyword from the hint list so it is not also used as a hint. List.Remove
            // takes out only its first occurrence.
            listMayBe.Remove(keyword);

            try
            {
                // Runs when b1 is set, and also when none of b1, b2 or b3 is set, so at least one
                // mode is always tried.
                if ((bran.b1 == true) || (bran.b1 == false && bran.b2 == false && bran.b3 == false))  //无品牌//如果所有选项均未打上勾， 则按此模式处理
                {
                    // Passing "other" as strHaveTo means a candidate counts only if its text also
                    // contains that word. The second call retries with the other written form.
                    brandCode = getBrand1(catid, "其他", new List<string>(), "other");
                    if (brandCode == "")
                    {
                        brandCode = getBrand1(catid, "其它", new List<string>(), "other");
                    }

                    if (bCustom == true && brandCode == "")
                    {
                        finalType = 1;
                        return "";
                    }

                    if (brandCode == "")
                    {
                        tuMessage += "该类目品牌无其他选项;";
                    }
                    else
                    {
                        finalType = 1;
                    }
                }
                // Guarded by an empty brandCode, so an earlier success wins. For example, with b1
                // and b2 both set and the generic brand found, the keyword query never runs.
                if (bran.b2 == true && brandCode == "")//复制原标题
                {
                    // Passes the caller's hints, so candidates that contain one of them are
                    // preferred.
                    brandCode = getBrand1(catid, keyword, listMayBe, "");

                    if (bCustom == true && brandCode == "")
                    {
                        finalType = 2;
                        return "";
                    }

                    if (brandCode == "")
                    {
                        tuMessage += "淘宝中无对应的原品牌;";
                    }
                    else
                    {
                        finalType = 2;
                    }
                }
                // The chosen brand is tried only when s3 is non-empty.
                if (bran.b3 == true && brandCode == "" && !string.IsNullOrEmpty(bran.s3))  //指定品牌
                {
                    brandCode = getBrand1(catid, bran.s3, new List<string>(), "");

                    if (bCustom == true && brandCode == "")
                    {
                        finalType = 3;
                        return "";
                    }

                    if (brandCode == "")
                    {
                        tuMessage += "淘宝中无对应的指定品牌;";
                    }
                    else
                    {
                        finalType = 3;
                    }
                }
                return brandCode;
            }
            catch (Exception ex)
            {
                return "error:" + ex.ToString();
            }

        }
        /// <summary>
        /// Returns the matched candidate's value as text, or empty when nothing matches. Hints are
        /// tried first: exact text plus a hint, then text containing the keyword plus a hint.
        /// Otherwise the same exact-then-contains pair is tried, and the text must also contain
        /// strHaveTo when it is non-empty. Matching is case-sensitive, and First takes the earliest
        /// candidate in reply order.
        /// </summary>
        public static string getBrand1(string catid, string keyword, List<string> listMayBe, string strHaveTo = "")
        {
            string postdata = "keyword=" + Helper.MyUrlEnCode(keyword) + "&pid=p-20000&queryType=query";
            string post1url = "https://item.publish.taobao.com/sell/asyncOpt.htm?optType=taobaoBrandQuery&queryType=query&catId=" + catid ?? "";
            string post1res = PostData1(postdata, post1url, @"https://item.publish.taobao.com/sell/publish.htm?catId=" + catid);
            // Posts again, after a short pause, until the reply contains "success" or "data", up
            // to a limited number of retries.
            int retries = 0;
            while (!post1res.Contains("success") && !post1res.Contains("data") && retries < 5)
            {
                retries++;
                System.Threading.Thread.Sleep(1000);
                post1res = PostData1(postdata, post1url, @"https://item.publish.taobao.com/sell/publish.htm?catId=" + catid);
            }
            jsonSearchBrand2.Rootobject oo = JsonHelper.ToObject<jsonSearchBrand2.Rootobject>(post1res);////序列化
            string brand = "";
            if (listMayBe.Count > 0)
            {
                if (oo.data.dataSource.Any(x => x.text == keyword && listMayBe.Any(y => x.text.Contains(y))))//全词匹配
                {
                    brand = oo.data.dataSource.First(x => x.text == keyword && listMayBe.Any(y => x.text.Contains(y))).value + "";
                }
                else if (oo.data.dataSource.Any(x => x.text.Contains(keyword) && listMayBe.Any(y => x.text.Contains(y))))//部分含有
                {
                    brand = oo.data.dataSource.First(x => x.text.Contains(keyword) && listMayBe.Any(y => x.text.Contains(y))).value + "";
                }
            }
            if (brand == "")
            {
                if (strHaveTo == "")
                {
                    if (oo.data.dataSource.Any(x => x.text == keyword))
                    {
                        brand = oo.data.dataSource.First(x => x.text == keyword).value + "";
                    }
                    else if (oo.data.dataSource.Any(x => x.text.Contains(keyword)))
                    {
                        brand = oo.data.dataSource.First(x => x.text.Contains(keyword)).value + "";
                    }
                }
                else
                {
                    if (oo.data.dataSource.Any(x => x.text == keyword && x.text.Contains(strHaveTo)))
                    {
                        brand = oo.data.dataSource.First(x => x.text == keyword && x.text.Contains(strHaveTo)).value + "";
                    }
                    else if (oo.data.dataSource.Any(x => x.text.Contains(keyword) && x.text.Contains(strHaveTo)))
                    {
                        brand = oo.data.dataSource.First(x => x.text.Contains(keyword) && x.text.Contains(strHaveTo)).value + "";
                    }
                }
            }

            return brand;
        }
        /// <summary>
        /// Sends postdata, URL-encoded as the jsonBody field, to the property check for catid and
        /// returns the raw reply unparsed.
        /// </summary>
        public static string getCheckPost(string catid, string postdata)
        {
            string c3pid = catid;
            string checkpost = "https://item.publish.taobao.com/sell/asyncOpt.htm?optType=taobaoCatProp&catId=" + c3pid + "&requiredKey=title-foodPrdLicense";
            string post2res = PostData1("jsonBody=" + Helper.MyUrlEnCode(postdata), checkpost, @"https://item.publish.taobao.com/sell/publish.htm?catId=" + catid);
            return post2res;
        }

    }
}
