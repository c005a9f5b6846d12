/*
 * Loads an item's edit page from the marketplace, pulls out the form values embedded in it and
 * works on them as JSON text using regular expressions. `getItemObj` repairs the SKU images and
 * clamps SKU prices, and returns the form values as a comma-joined member list. `RemainItem` wraps
 * that list in a header from `getEndHeadItem` and resubmits it through `SumitPostData1`.
 * `getItemObj1` instead collects the title, descriptions, images, video, shelf time, location and
 * parent item id into its ref parameters for relisting, and `RemainItem1` wraps it. Outcomes come
 * back as sentinel strings and "error:"-prefixed messages in `tuMessage`, which the wrapper
 * methods test by exact text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Data.Linq;

namespace DraroRo
{
    public partial class Helper2
    {

        /// <summary>
        /// 获取商品数据
        /// </summary>
        public static string getItemObj(BackgroundWorker bg, string itemid, ref string catid, ref string userid, ref string tuMessage, ref string pro, ref string city, decimal delMin, decimal delMax)
        {

            tb2.Rootobject tb1_2 = new tb2.Rootobject();
            jsonSearchSku2.Rootobject sku2 = new jsonSearchSku2.Rootobject();

            string respHtmlCode = "";
            Regex rex_tb_json = new Regex(@"\{""components"":(.((?!\}\}\};window).){0,1000000})\}\}\};window");
            // Group 1 is the body of the "formValues" object with its outer braces removed, up to
            // the first `},"__fields__"`, so the result is a list of members rather than an
            // object.
            Regex rex_formValues = new Regex(@"""formValues"":{(.((?!__fields__).){0,1000000})\},""__fields__""");
            Regex rex_tb = new Regex(tbconfig.bll.Core.cp1());
            Regex rex_jsonSearchSku = new Regex(tbconfig.bll.Core.cp2());

            // Newlines, tabs and CRs are stripped so that "." in the patterns below can match
            // across the whole page, and spaces become "___" so they survive as a marker that is
            // turned back into spaces near the end.
            respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "___").Replace("\t", "").Replace("\r", "");
            // A page saying the account may not publish items ends the call at once, with the same
            // error text both stored in `tuMessage` and returned.
            if (respHtmlCode.Contains("您当前账号无发布宝贝权限"))
            {
                tuMessage = "error:您当前账号无发布宝贝权限";
                return tuMessage;
            }

            // While the page shows the busy message, it is fetched again up to 4 times, with a 1
            // second pause after each fetch.
            int i0 = 0;
            while ((respHtmlCode.ToLower().Contains("被挤爆了") && i0 < 4))
            {
                i0++;
                respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "___").Replace("\t", "").Replace("\r", "");
                System.Threading.Thread.Sleep(1000);
            }

            // If the busy message remains after 4 retries, the method gives up with a try-later
            // error.
            if (respHtmlCode.ToLower().Contains("被挤爆了"))
            {
                tuMessage = "error:访问过于频繁，稍候再试";
                return tuMessage;
            }

            // A page without "models" is fetched up to 4 more times, each after a 2 second wait. A
            // refetch that lacks "models" but contains "login" is taken as an expired session.
            i0 = 0;
            while (!respHtmlCode.ToLower().Contains("models") && i0 < 4)
            {
                i0++;
                System.Threading.Thread.Sleep(2000);

                respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                if (!respHtmlCode.Contains("models") && respHtmlCode.Contains("login"))
                {
                    tuMessage = "error:登录过期，请重新登录！";
                    return tuMessage;
                }
            }

            // The expired-login text and the category-not-allowed text both end the call with an
            // error before any parsing is done.
            if (respHtmlCode.Contains("登录过期"))
            {
                tuMessage = "error:登录过期，请重新登录！";
                return tuMessage;
            }
            else
            {
                if (respHtmlCode.Contains("暂不允许淘宝卖家发布宝贝"))
                {
                    tuMessage = "error:淘宝官方提示该类目下，暂不允许淘宝卖家发布宝贝，请重新选择别的类目产品！";
                    return tuMessage;
                }
            }



            string responseData = "";


            #region "填写参数" +++"填写SKU"+++++++++
            // `responseData` is filled only when `rex_tb` matches the page; otherwise it stays
            // empty and the work below runs on an empty string.
            if (rex_tb.IsMatch(respHtmlCode))
            {
                Regex rex_token = new Regex(@"name=""csrf-token""content=""(.[^""]{0,100})""");
                rex_token.IsMatch(respHtmlCode);

                responseData = rex_formValues.Match(respHtmlCode).Groups[1].Value;

                string str0 = rex_tb.Match(respHtmlCode).Value.ToString();
                str0 = rex_tb.Match(str0).Groups[1].Value;

                tb2.Rootobject tb1 = JsonHelper.ToObject<DraroRo.tb2.Rootobject>(str0);

                string str1 = rex_jsonSearchSku.Match(respHtmlCode).Value.Replace(",\"shopcat\":{\"id\":\"shopcat\"", "");

                if (sku2 != null)
                {

                    jsonSearchSku2.Rootobject j0 = JsonHelper.ToObject<DraroRo.jsonSearchSku2.Rootobject>(str1);
                }

            }


            #endregion


            // Neither marker on the page means there is nothing to repair. The "无需修正" sentinel is
            // returned, and `RemainItem` checks for it by exact text.
            if (!respHtmlCode.Contains("startwaitforremain") && !respHtmlCode.Contains("startremainsku"))
            {
                return "无需修正";
            }



            // Province and city are read from the whole page, each taking the first match of up to
            // 16 characters, or empty when absent.
            Regex rex_pro = new Regex(@"""prov"":""(.[^""]{0,15})""");
            Regex rex_city = new Regex(@"""city"":""(.[^""]{0,15})""");
            pro = rex_pro.Match(respHtmlCode).Groups[1].Value;
            city = rex_city.Match(respHtmlCode).Groups[1].Value;


            // `userid` and `catid` keep the values the caller passed in when the page has no match
            // for them.
            Regex rex_userid = new Regex(@"""userId"":(\d+)");
            if (rex_userid.IsMatch(respHtmlCode)) { userid = rex_userid.Match(respHtmlCode).Groups[1].Value; }
            Regex rex_catid = new Regex(@"""catId"":(\d+)");
            if (rex_catid.IsMatch(respHtmlCode)) { catid = rex_catid.Match(respHtmlCode).Groups[1].Value; }


            // `cc` is the working copy of the form values. Every repair below rewrites it, and it
            // becomes the return value.
            string cc = responseData;
            string skuStr = "";
            string waitforremark = "";
            // The text between startremainsku and endremainsku is a URL-encoded SKU block. It is
            // kept raw in `skuStr` so that it can be cut out of `cc` later.
            Regex rex_remain_sku = new Regex(@"startremainsku(.{0,1000000})endremainsku");
            if (rex_remain_sku.IsMatch(cc))
            {
                skuStr = rex_remain_sku.Match(cc).Groups[1].Value;


                // The block is URL-decoded twice, using UTF-8 each time, to reach plain JSON text.
                waitforremark = Helper.MyUrlDeCode(Helper.MyUrlDeCode(skuStr, System.Text.Encoding.UTF8), System.Text.Encoding.UTF8);

                //对 js代码进行修改
                waitforremark = waitforremark.Replace(@"""c""", @"""customSaleProp""");
                // Each replacement matches only an exact quoted token, so `"n"` does not touch
                // `"sn"`. This expands the short keys to full names, for example `"c"` to
                // `"customSaleProp"`, and also changes any string value equal to one of these
                // tokens.
                waitforremark = waitforremark.Replace(@"""n""", @"""name""");
                waitforremark = waitforremark.Replace(@"""t""", @"""text""");
                waitforremark = waitforremark.Replace(@"""i""", @"""items""");
                waitforremark = waitforremark.Replace(@"""se""", @"""selectedSizeGroupId""");
                waitforremark = waitforremark.Replace(@"""v""", @"""value""");
                waitforremark = waitforremark.Replace(@"""sn""", @"""subName""");
                waitforremark = waitforremark.Replace(@"""r""", @"""remark""");
                waitforremark = waitforremark.Replace(@"""al""", @"""alias""");
                // These three phrases are replaced by short Latin abbreviations, but only inside
                // the decoded SKU block.
                waitforremark = waitforremark.Replace("勿拍", "WP").Replace("批发", "PF").Replace("不发货", "BFH");
            }

            Regex rex_remain = new Regex(@"startwaitforremain(.{0,1000000})endwaitforremain");
            if (rex_remain.IsMatch(cc))
            {
                try
                {
                    // Each angle-bracket tag of 5 to 1500 characters in `cc` is scanned. Only tags
                    // that carry a Start...End marker are used; each gives a model name and an
                    // image.
                    Regex rexa = new Regex(@"<(.[^<]{5,1500})>");
                    MatchCollection rma = rexa.Matches(cc);
                    foreach (Match ma in rma)
                    {
                        Regex rex_waitforremain = new Regex(@"Start(.[^""]{0,100})End");
                        if (rex_waitforremain.IsMatch(ma.Value))
                        {
                            Regex rex_img = new Regex(@"src=\\""(.[^""]{0,500})");
                            // The model name is the text between Start and End, trimmed, with the
                            // "___" space markers removed, so "Red___L" becomes "RedL".
                            string xinghao = rex_waitforremain.Match(ma.Value).Groups[1].Value.ToString().Trim().Replace("___", "");

                            string Imgvalue = rex_img.Match(ma.Value).Groups[1].Value.ToString();
                            // The src capture ends at the first quote, so the backslashes that
                            // escape that quote are trimmed off the image address.
                            while (Imgvalue.EndsWith("\\"))
                            {
                                Imgvalue = Imgvalue.Substring(0, Imgvalue.Length - 1);
                            }



                            //增加了针对已经编码好的规格相关修复
                            if (!respHtmlCode.Contains("startremainsku"))
                            {

                                // This path runs when the page has no encoded SKU block. The image
                                // is written straight into the matching value entry of the
                                // property list in `cc`.
                                Regex rex_xinghao = new Regex("{\"value\":(.{0,20}),\"text\":\"(.[^\"]{0,50})\",\"remark\":\"(.[^\"]{0,50})\"}");
                                Regex rex_xinghao1 = new Regex("{\"value\":(.{0,20}),\"text\":\"(.[^\"]{0,50})\"}");

                                bool isBreak = false;

                                if (rex_xinghao.IsMatch(cc))
                                {
                                    MatchCollection mx1 = rex_xinghao.Matches(cc);
                                    foreach (Match mx in mx1)
                                    {
                                        // An entry with a remark matches when the model name
                                        // contains both its text and its remark, after space
                                        // markers are removed. Only the first such entry is
                                        // changed.
                                        if (xinghao.Contains(mx.Groups[2].Value.Trim().Replace("___", "")) && xinghao.Contains(mx.Groups[3].Value.Trim().Replace("___", "")))
                                        {
                                            string value = mx.Groups[1].Value;
                                            string text = mx.Groups[2].Value;
                                            string remark = mx.Groups[3].Value;

                                            Regex rex_qq = new Regex(@"""value"":" + value + @",""text"":""" + text + @"""");

                                            string qq = rex_qq.Match(cc).Value;



                                            string replacestr = "{\"value\":" + value + ",\"text\":\"" + text + "\",\"remark\":\"" + remark + "\",\"img\":\"" + Imgvalue + "\"}";
                                            string details = "\"value\":" + value + ",\"text\":\"" + remark + "\",\"img\":\"" + Imgvalue + "\"";

                                            if (!string.IsNullOrEmpty(mx.Value))
                                            {
                                                // `string.Replace` changes every identical copy of
                                                // the entry text, not just this match.
                                                cc = cc.Replace(mx.Value, replacestr);
                                            }


                                            isBreak = true;
                                            break;
                                        }
                                    }
                                }

                                // Entries without a remark are tried only when no remark entry
                                // matched. They need an exact match of text to model name, for
                                // example model "RedL" with text "Red___L".
                                if (!isBreak && rex_xinghao1.IsMatch(cc))
                                {
                                    MatchCollection mx1 = rex_xinghao1.Matches(cc);
                                    foreach (Match mx in mx1)
                                    {
                                        if (xinghao == mx.Groups[2].Value.Trim().Replace("___", ""))
                                        {
                                            string value = mx.Groups[1].Value;
                                            string text = mx.Groups[2].Value;

                                            //对型号进行二次匹配
                                            string replacestr = "{\"value\":" + value + ",\"text\":\"" + text + "\",\"img\":\"" + Imgvalue + "\"}";

                                            if (!string.IsNullOrEmpty(mx.Value))
                                            {
                                                cc = cc.Replace(mx.Value, replacestr);
                                            }



                                            break;
                                        }
                                    }
                                }

                                // The marker tag is removed from `cc` whether or not any entry
                                // took its image.
                                if (!string.IsNullOrEmpty(ma.Value))
                                {
                                    cc = cc.Replace(ma.Value, "");
                                }

                            }
                            else
                            {
                                // With an encoded SKU block, the block holds `"img":"<model
                                // name>"` placeholders, and each one is swapped for the image
                                // address of the matching tag.
                                if (waitforremark.Contains("\"img\":\"" + xinghao + "\""))
                                {
                                    waitforremark = waitforremark.Replace("\"img\":\"" + xinghao + "\"", "\"img\":\"" + Imgvalue + "\"");
                                }

                            }

                        }
                    }

                    // Any exception in the image pass is swallowed, so `cc` keeps whatever changes
                    // were made before the failure.
                    cc = cc.Replace("startwaitforremain", "");
                    cc = cc.Replace("endwaitforremain", "");
                }
                catch (Exception)
                {
                }          
            }


            // A price adjustment runs only when `delMin` is positive. If `delMax` is under 100000,
            // the floor is `delMin/delMax*100` and the ceiling is 100; for example, 5 and 50 give
            // a floor of 10. Otherwise the floor is `delMin` and the ceiling is 1000000.
            if (delMin > 0)
            {
                decimal del = 0, delCeil = 1000000;
                if (delMin != 0 && delMax < 100000)
                {
                    delCeil = 100;
                    del = delMin / delMax * delCeil;
                }
                else if (delMin != 0)
                {
                    del = delMin;
                }
                else if (delMax < 100000)
                {
                    delCeil = delMax;
                }

                Regex rex_skuprice = new Regex(@"""skuPrice"":(.[^,]{0,20})");
                Regex rex_price = new Regex(@"""price"":""(.[^,]{0,20})""");
                // `cc` must contain a quoted "price" field; with no match, `decimal.Parse` throws
                // on the empty group.
                decimal pitem = decimal.Parse(rex_price.Match(cc).Groups[1].Value);
                decimal pitemBefore = pitem;
                // A SKU price below the floor is raised to the floor, and the item price follows.
                // A SKU price above the ceiling is lowered to the ceiling. For example, with a
                // floor of 10, "skuPrice":3 becomes "skuPrice":10 and the item price becomes 10.
                MatchCollection mc1 = rex_skuprice.Matches(waitforremark);
                foreach (Match ma in mc1)
                {
                    decimal skuPrice = decimal.Parse(ma.Groups[1].Value);
                    if (skuPrice < del)
                    {
                        waitforremark = waitforremark.Replace(ma.Value, @"""skuPrice"":" + del);
                        pitem = del;
                    }
                    if (skuPrice > delCeil)
                    {
                        waitforremark = waitforremark.Replace(ma.Value, @"""skuPrice"":" + delCeil);
                    }
                }

                // The item-level price is rewritten only when some SKU was raised to the floor.
                if (pitem != pitemBefore)
                {
                    cc = cc.Replace(rex_price.Match(cc).Value, @"""price"":""" + pitem + @"""");
                }


            }


            // The "re-tb-" prefix is cut to "tb-", and the "___" markers turn back into spaces.
            cc = cc.Replace("re-tb-", "tb-").Replace("___", " ");
            if (!string.IsNullOrEmpty(skuStr))
            {
                // The raw encoded block is removed from `cc`, because its decoded and repaired
                // form is appended next.
                cc = cc.Replace(skuStr, "");
            }


            // The decoded SKU block is joined to `cc` with a comma as further members, which keeps
            // the result a bare member list.
            if (cc.EndsWith("}"))
            {
                cc = cc.Substring(0, cc.Length - 2) + "," + waitforremark + "}";
            }
            else
            {
                cc = cc + "," + waitforremark;
            }


            // The first "sku" array, up to the first "]," after it, is removed from the member
            // list.
            Regex rex_sku = new Regex(@"""sku"":\[(.((?!\],).){0,1000000})\],");
            if (rex_sku.IsMatch(cc))
            {
                cc = cc.Replace(rex_sku.Match(cc).Value, "");
            }


            // Leftover markers and empty "sku" arrays are cleared, so the returned text can be
            // wrapped in braces by `RemainItem`.
            cc = cc.Replace("startremainsku", "").Replace("endremainsku", "").Replace(",\"sku\":[]", "");

            return cc;
        }



        /// <summary>
        /// Returns "1" when the repaired item is accepted. Otherwise it returns the "无需修正" sentinel
        /// or the failure message, which is also left in `tuMessage`.
        /// </summary>
        public static string RemainItem(System.ComponentModel.BackgroundWorker bg, string itemid, ref string tuMessage, decimal delMin, decimal delMax)
        {


            string userid = "", catid = "", pro = "", city = "";

            string newSKU = getItemObj(bg, itemid, ref userid, ref catid, ref tuMessage, ref pro, ref city, delMin, delMax);
            // The no-repair sentinel is copied into `tuMessage` so the caller sees it in both
            // places.
            if (newSKU == "无需修正")
            {
                tuMessage = newSKU;
                return newSKU;
            }
            // An error from `getItemObj` arrives both as the return value and in `tuMessage`, so
            // testing the prefix is enough.
            if (tuMessage.StartsWith("error:"))
            {
                return tuMessage;
            }


            // The header members and the repaired members are joined into one JSON object, for
            // example `{"auctionType":"b",...,"id":123,"price":"10",...}`.
            string head = getEndHeadItem(pro, city, userid, itemid, catid, "", "");
            string endJson = "{" + head + "," + newSKU + "}";




            // The "legalCustoms" member, with a value of up to 51 characters, is removed from the
            // request before it is sent.
            bool success ; Regex rex_legalCustoms = new Regex(@",""legalCustoms"":(.[^,]{0,50})");
            if (rex_legalCustoms.IsMatch(endJson))
            {
                endJson = endJson.Replace(rex_legalCustoms.Match(endJson).Value, "");
            }
            // A successful submit clears `tuMessage`, so a later caller sees no leftover error
            // text.
            success = SumitPostData1(endJson, userid, ref itemid, ref tuMessage, "");
            if (success)
            {
                tuMessage = "";
            }


            // While the submit fails with a white-background image complaint, one image entry is
            // dropped and the item is resubmitted.
            while (!success && tuMessage.Contains("白底图"))
            {
                // The pattern needs a leading comma, so it matches the first image entry that is
                // not the first element of its array.
                Regex rex_clear = new Regex(@",\{""url"":""(.((?!"").){0,100})""\}");
                endJson = endJson.Replace(rex_clear.Match(endJson).Value, "");


                success = SumitPostData1(endJson, userid, ref itemid, ref tuMessage, "");
                // On a success after trimming, `tuMessage` reports that the fifth main image was
                // not white-background and the images were cut to four.
                if (success) { tuMessage = "第五张主图非白底图，已改为四张"; }
            }

            if (success)
            {
                return "1";
            }

            return tuMessage;
        }

        /// <summary>
        /// 新版CF中使用
        /// </summary>
        public static string getItemObj1(ref string strVideo, ref string startTime, ref string templateID, ref string pro, ref string city, ref string parentItemID, ref string title, ref string Wdes, ref string Desc, ref List<string> listItemImages, ref Dictionary<string, string> dicSkuImages, System.ComponentModel.BackgroundWorker bg, string itemid, ref string tuMessage)
        {


            // Fetches and checks the page exactly as `getItemObj` does. It fills the ref
            // parameters instead of rewriting SKUs and returns "OK" when the data was collected.
            string respHtmlCode = "";
            Regex rex_tb_json = new Regex(@"\{""components"":(.((?!\}\}\};window).){0,1000000})\}\}\};window");
            Regex rex_formValues = new Regex(@"""formValues"":{(.((?!__fields__).){0,1000000})\},""__fields__""");
            Regex rex_tb = new Regex(tbconfig.bll.Core.cp1());
            Regex rex_jsonSearchSku = new Regex(tbconfig.bll.Core.cp2());


            respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "___").Replace("\t", "").Replace("\r", "");
            if (respHtmlCode.Contains("您当前账号无发布宝贝权限"))
            {
                tuMessage = "error:您当前账号无发布宝贝权限";
                return tuMessage;
            }

            int i0 = 0;
            while ((respHtmlCode.ToLower().Contains("被挤爆了") && i0 < 4))
            {
                i0++;
                respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "___").Replace("\t", "").Replace("\r", "");
                System.Threading.Thread.Sleep(1000);
            }

            if (respHtmlCode.ToLower().Contains("被挤爆了"))
            {
                tuMessage = "error:访问过于频繁，稍候再试";
                return tuMessage;
            }

            i0 = 0;
            while (!respHtmlCode.ToLower().Contains("models") && i0 < 4)
            {
                i0++;
                System.Threading.Thread.Sleep(2000);

                respHtmlCode = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?itemId=" + itemid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                if (!respHtmlCode.Contains("models") && respHtmlCode.Contains("login"))
                {
                    tuMessage = "error:登录过期，请重新登录！";
                    return tuMessage;
                }
            }

            if (respHtmlCode.Contains("登录过期"))
            {
                tuMessage = "error:登录过期，请重新登录！";
                return tuMessage;
            }
            else
            {
                if (respHtmlCode.Contains("暂不允许淘宝卖家发布宝贝"))
                {
                    tuMessage = "error:淘宝官方提示该类目下，暂不允许淘宝卖家发布宝贝，请重新选择别的类目产品！";
                    return tuMessage;
                }
            }


            string responseData = "";


            #region "填写参数" +++"填写SKU"+++++++++
            if (rex_tb.IsMatch(respHtmlCode))
            {
                Regex rex_token = new Regex(@"name=""csrf-token""content=""(.[^""]{0,100})""");
                rex_token.IsMatch(respHtmlCode);

                responseData = rex_formValues.Match(respHtmlCode).Groups[1].Value;

                string str0 = rex_tb.Match(respHtmlCode).Value.ToString();
                str0 = rex_tb.Match(str0).Groups[1].Value;


            }
            #endregion
            #region "处理SKU数据" +++"模拟操作"+++++++++

            // A page with the encoded SKU block is sent back to the older repair path, using the
            // "回到旧版修正" sentinel.
            if (respHtmlCode.Contains("startremainsku"))
            {
                return "回到旧版修正";
            }

            // Work is needed only when there are image markers or a "re-tb-" prefix; otherwise
            // "无需修正" is returned.
            if (!respHtmlCode.Contains("startwaitforremain") && !respHtmlCode.Contains("re-tb-"))
            {
                return "无需修正";
            }

            ///////////////////////////////cc获得原始SKU数据--提取SKU--图片替换 保存网页数据
            #region "cc获得原始SKU数据--提取SKU--图片替换 保存网页数据"


            string cc = responseData;

            // The same tag scan as in `getItemObj`, except that images are collected by model name
            // instead of being written into `cc`.
            Regex rex_remain = new Regex(@"startwaitforremain(.{0,1000000})endwaitforremain");
            if (rex_remain.IsMatch(cc))
            {
                try
                {
                    Regex rexa = new Regex(@"<(.[^<]{5,1500})>");
                    MatchCollection rma = rexa.Matches(cc);
                    foreach (Match ma in rma)
                    {
                        Regex rex_waitforremain = new Regex(@"Start(.[^""]{0,100})End");
                        if (rex_waitforremain.IsMatch(ma.Value))
                        {
                            Regex rex_img = new Regex(@"src=\\""(.[^""]{0,500})");
                            string xinghao = rex_waitforremain.Match(ma.Value).Groups[1].Value.ToString().Trim().Replace("___", "");

                            string Imgvalue = rex_img.Match(ma.Value).Groups[1].Value.ToString();
                            while (Imgvalue.EndsWith("\\"))
                            {
                                Imgvalue = Imgvalue.Substring(0, Imgvalue.Length - 1);
                            }

                            // The first image for each model name wins; later tags with the same
                            // name are ignored.
                            if (!dicSkuImages.ContainsKey(xinghao))
                            {
                                dicSkuImages.Add(xinghao, Imgvalue);
                            }

                        }
                    }

                    cc = cc.Replace("startwaitforremain", "");
                    cc = cc.Replace("endwaitforremain", "");
                }
                catch (Exception)
                {
                }
                          
            }
            #endregion

            // The "___" markers become spaces before the fields are extracted, so the title and
            // descriptions come out with real spaces.
            cc = cc.Replace("___", " ");
            // Two passes remove SKU arrays. The first pass stops at the first "],", and the second
            // takes up to 20000 characters that contain no "]".
            Regex rex_sku = new Regex(@"""sku"":\[(.((?!\],).){0,1000000})\],");
            if (rex_sku.IsMatch(cc))
            {
                cc = cc.Replace(rex_sku.Match(cc).Value, "");
            }


            cc = cc.Replace("startremainsku", "").Replace("endremainsku", "").Replace(",\"sku\":[]", "");

            
            Regex rex_sku2 = new Regex(@"""sku"":\[(.[^\]]{0,20000})\],");
            if (rex_sku2.IsMatch(cc))
            {
                cc = cc.Replace(rex_sku2.Match(cc).Value, "");
            }

            #endregion


            #region 获得描述和宝贝副图，描述图片
            /////获得描述和宝贝副图，描述图片
            Regex rex_desc = new Regex(@"""desc"":""(.((?!"","").){0,30000})"",""");
            // The description is the "desc" value, up to the next `","`.
            Desc = rex_desc.Match(cc).Groups[1].Value;

            // The wireless description keeps the inner text of its JSON array, without the
            // brackets.
            Regex rex_des = new Regex(@"wirelessDesc\"":\[(.[^\]]{0,20000})\],");
            Wdes = rex_des.Match(cc).Groups[1].Value;

            // Every `{"url":...}` object anywhere in `cc` is added whole. The list is not cleared
            // first, so entries add to whatever the caller passed in.
            Regex rex_images = new Regex(@"\{""url"":""(.((?!"").){0,100})""\}");
            MatchCollection mc_images = rex_images.Matches(cc);
            foreach (Match mi in mc_images)
            {
                listItemImages.Add(mi.Value);
            }

            // The title is the first "title" value, up to the next `","`.
            Regex rex_title = new Regex(@"""title"":""(.((?!,"").){0,200})"",""");
            title = rex_title.Match(cc).Groups[1].Value;



            #endregion



            // The parent item id is the digits after "re-tb-" if present. Failing that, it comes
            // from "outerid" with a "tb-" prefix, then a "re-" prefix (both matched on lowercased
            // text), then plain digits. Otherwise the caller's value is kept.
            Regex rex_parentItemID = new Regex(@"re-tb-(\d+)");
            Regex rex_parentItemID1 = new Regex(@"""outerid"":""tb-(\d+)");
            Regex rex_parentItemID1_2 = new Regex(@"""outerid"":""(\d+)");
            Regex rex_parentItemID2 = new Regex(@"""outerid"":""re-(\d+)");
            if (rex_parentItemID.IsMatch(cc))
            {
                parentItemID = rex_parentItemID.Match(cc).Groups[1].Value;
            }
            else if (rex_parentItemID1.IsMatch(cc.ToLower()))
            {
                parentItemID = rex_parentItemID1.Match(cc.ToLower()).Groups[1].Value;
            }
            else if (rex_parentItemID2.IsMatch(cc.ToLower()))
            {
                parentItemID = rex_parentItemID2.Match(cc.ToLower()).Groups[1].Value;
            }
            else if (rex_parentItemID1_2.IsMatch(cc))
            {
                parentItemID = rex_parentItemID1_2.Match(cc).Groups[1].Value;
            }


            Regex rex_pro = new Regex(@"""prov"":""(.[^""]{0,15})""");
            Regex rex_city = new Regex(@"""city"":""(.[^""]{0,15})""");
            // Province and city come from the whole page, not only from the form values.
            pro = rex_pro.Match(respHtmlCode).Groups[1].Value;
            city = rex_city.Match(respHtmlCode).Groups[1].Value;


            // The template id is updated only when a numeric "template" value exists.
            Regex rex_template = new Regex(@"""template"":""(\d+)""");
            if (rex_template.IsMatch(respHtmlCode)) { templateID = rex_template.Match(respHtmlCode).Groups[1].Value; }


            // Spaces are removed before matching. `startTime` receives the whole matched member,
            // key included, with the shelf time when present, for example
            // `"startTime":{"type":2,"shelfTime":1700000000}`.
            Regex rex_twoTime = new Regex(@"""startTime"":{""type"":(\d+),""shelfTime"":(\d+)}");
            Regex rex_oneTime = new Regex(@"""startTime"":{""type"":(\d+)}");

            if (rex_twoTime.IsMatch(cc.Replace(" ", "")))
            {
                startTime = rex_twoTime.Match(cc.Replace(" ", "")).Value;
            }
            else if (rex_oneTime.IsMatch(cc.Replace(" ", "")))
            {
                startTime = rex_oneTime.Match(cc.Replace(" ", "")).Value;
            }



            // `strVideo` receives the whole "imageVideo" member, key and brackets included, when
            // one exists.
            Regex rex_video = new Regex(@"""imageVideo"":\[(.((?!\],).){0,1000})\]");
            if (rex_video.IsMatch(cc))
            {
                strVideo = rex_video.Match(cc).Value;
            }


            return "OK";
        }


        /// <summary>
        /// Passes each `getItemObj1` sentinel through both as the return value and in `tuMessage`,
        /// passes errors through, and otherwise returns "OK" with the collected data in the ref
        /// parameters.
        /// </summary>
        public static string RemainItem1(ref string strVideo, ref string startTime, ref string templateID, ref string pro, ref string city, ref string parentItemID, ref string title, ref string Wdes, ref string des, ref List<string> listItemImages, ref Dictionary<string, string> dicSkuImages,System.ComponentModel.BackgroundWorker bg, string itemid, ref string tuMessage)
        {

            string getItemObj1_ = getItemObj1(ref strVideo, ref startTime, ref templateID, ref pro, ref city, ref parentItemID, ref title, ref Wdes, ref des, ref listItemImages,ref dicSkuImages,bg, itemid, ref tuMessage);
            if (getItemObj1_ == "回到旧版修正")
            {
                tuMessage = getItemObj1_;
                return getItemObj1_;
            }
            if (getItemObj1_ == "无需修正")
            {
                tuMessage = getItemObj1_;
                return getItemObj1_;
            }
            if (tuMessage.StartsWith("error:"))
            {
                return tuMessage;
            }


            return "OK";
        }



        /// <summary>
        /// Builds the fixed header members of a submit request without outer braces. The caller
        /// must add the braces, as `RemainItem` does. `userid`, `catid`, `itemid` and `quantity`
        /// are inserted unquoted, so they must be numeric text.
        /// </summary>
        public static string getEndHead(string pro, string city, string userid, string itemid, string catid, string quantity, string price)
        {
            return "\"auctionType\":\"b\",\"sevenDayDefaultValue\":3,\"location\":{\"prov\":\"" + pro + "\",\"city\":\"" + city + "\"},\"taobaoMarketTransform\":null,\"taobaoMarketClean\":null,\"commitType\":null,\"snapshotId\":null,\"xiaoxin\":null,\"skyLightRule\":null,\"foodSecuritySubmit\":null,\"ifdWarningSubmit\":false,\"fakeCreditSubmit\":false,\"userId\":" + userid + ",\"catId\":" + catid + ",\"id\":" + itemid + ",\"stuffStatus\":{\"value\":5},\"price\":\"" + price + "\",\"quantity\":" + quantity ?? "";
        }


        /// <summary>
        /// Same header as `getEndHead` without the price and quantity members; its `quantity` and
        /// `price` parameters are not used.
        /// </summary>
        public static string getEndHeadItem(string pro, string city, string userid, string itemid, string catid, string quantity, string price)
        {
            return "\"auctionType\":\"b\",\"sevenDayDefaultValue\":3,\"location\":{\"prov\":\"" + pro + "\",\"city\":\"" + city + "\"},\"taobaoMarketTransform\":null,\"taobaoMarketClean\":null,\"commitType\":null,\"snapshotId\":null,\"xiaoxin\":null,\"skyLightRule\":null,\"foodSecuritySubmit\":null,\"ifdWarningSubmit\":false,\"fakeCreditSubmit\":false,\"userId\":" + userid + ",\"catId\":" + catid + ",\"id\":" + itemid;
        }




    }



}
