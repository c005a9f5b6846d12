/*
 * Loads one marketplace listing by item number and turns it into a DraroRo.StepTranferEntity.
 * It first downloads the desktop item page, which supplies the delisted check, the certificate
 * number, the shop type, the video ids and rcid. It then calls a mobile detail JSON endpoint,
 * which supplies the shipping time, the generic-brand flag, the category, the seller location,
 * prices, images, attributes, variant groups, per-SKU prices and the title. Last, it fetches the
 * description and a list of description captions. Everything is parsed with regular expressions on
 * raw text, and the result is returned in one entity. Failures come back either as a sentinel
 * catid or as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Security.Cryptography;
using System.Media;
using System.Data;

using System.Management;

public static partial class Helper
{
    /// <summary>
    /// bNewAgent makes getAgent_Img supply the third argument of the item-page request. bg, when
    /// given, gets a progress message only if the detail call fails twice. Callers must read catid
    /// as a status when it holds the delisted or too-frequent text, and must also handle a null
    /// return.
    /// </summary>
    public static DraroRo.StepTranferEntity GetStepEntityFromUrl1(string itemid, bool bNewAgent = false, BackgroundWorker bg = null)
    {
        try
        {
            // Ids shorter than five characters are reported as delisted without any network call.
            // A null itemid throws here, and the outer handler catches it.
            if (itemid.Length < 5)
            {
                return new DraroRo.StepTranferEntity() { catid = "此宝贝已下架" };
            }
            else
            {
                string ip = "";

                if (bNewAgent)
                {
                    ip = getAgent_Img();
                }

                // Newlines, spaces, tabs and carriage returns are stripped so the page patterns
                // below can match across what were separate lines. This is why none of those
                // patterns contain spaces.
                string response = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.GetEncoding("gb2312"),ip).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                // The delisted marker is built once, but it is tested inside each shop-type
                // branch, after the shop type is known.
                Regex ss_1 = new Regex("此宝贝已下架");


                string zs = "";

                // The CCC certificate label is tried first, then the generic certificate-number
                // label. zs stays empty when neither appears.
                Regex zs_1 = new Regex("title=\"(\\d+)\">CCC证书编号");
                Regex zs_2 = new Regex("title=\"(\\d+)\">证书编号");
                if (zs_1.IsMatch(response))
                {
                    zs = zs_1.Match(response).Groups[1].Value.ToString();
                }
                else if (zs_2.IsMatch(response))
                {
                    zs = zs_2.Match(response).Groups[1].Value.ToString();
                }

                //天猫与淘宝分开解析
                bool bIsTmall = false;
                
                // The shop-type marker decides which JSON keys hold the video id and the owner id.
                // The result is also returned as bTmall.
                if (response.Contains("tmall.com天猫"))
                {
                    bIsTmall = true;
                }

                string videoID="";
                string videoUrl="";

                if (!bIsTmall)
                {
                    // The two shop types name their video fields differently: videoId and
                    // videoOwnerId here, imgVedioID and userId in the other branch.
                    Regex re_video = new Regex("\"videoId\":\"(\\d+)\"");
                    Regex re_owner = new Regex("\"videoOwnerId\":\"(\\d+)\"");//videoOwnerId

                    if (ss_1.IsMatch(response))
                    {
                        return new DraroRo.StepTranferEntity() { catid = "此宝贝已下架" };
                    }

                    if (re_video.IsMatch(response))
                    {
                        videoID = re_video.Match(response).Groups[1].Value;
                        // Group 1 is the numeric owner id only. It is later spliced as it stands
                        // into the video URL.
                        videoUrl = re_owner.Match(response).Groups[1].Value;
                    }

                }
                else
                {
                    Regex re_video =  new Regex("\"imgVedioID\":\"(\\d+)\"");
                    Regex re_owner = new Regex("\"userId\":\"(\\d+)\"");//videoOwnerId

                    if (ss_1.IsMatch(response))
                    {
                        return new DraroRo.StepTranferEntity() { catid = "此宝贝已下架" };
                    }

                    if (re_video.IsMatch(response))
                    {
                        videoID = re_video.Match(response).Groups[1].Value;
                        videoUrl = re_owner.Match(response).Groups[1].Value;
                    }

                }

                // A failed Match yields an empty Groups[1].Value, so rcid is "" when the page has
                // no rcid entry. The same holds for every optional field below.
                string rcid = new Regex("rcid:'(\\d+)'").Match(response).Groups[1].Value;
                // The item id appears twice in the URL-encoded data parameter, once inside
                // exParams and once as itemNumId. The third argument is a mobile browser string.
                // The half-second pause spaces this call from the following requests.
                string jsonstr = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?jsv=2.4.8&appKey=APP_KEY_PLACEHOLDER&t=" + GetTimeStamp(DateTime.Now) + "&sign=SIGN_PLACEHOLDER&api=mtop.taobao.detail.getdetail&v=6.0&ttid=2016%40taobao_h5_2.0.0&isSec=0&ecode=0&AntiFlood=true&AntiCreep=true&H5Request=true&type=jsonp&dataType=jsonp&callback=mtopjsonp1&data=%7B%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%22" + itemid + "%5C%22%2C%5C%22spm%5C%22%3A%5C%220.0.0.0.dh4uYv%5C%22%2C%5C%22abtest%5C%22%3A%5C%2223%5C%22%2C%5C%22rn%5C%22%3A%5C%22b37c1a83b7ba8f1dab722c1fd1342fe1%5C%22%2C%5C%22sid%5C%22%3A%5C%22SESSION_ID_PLACEHOLDER%5C%22%7D%22%2C%22itemNumId%22%3A%22" + itemid + "%22%7D", Encoding.UTF8, "Mozilla/5.0 (iPhone; CPU iPhone OS 11_0_1 like Mac OS X) AppleWebKit/604.1.38 (KHTML, like Gecko) Version/11.0 Mobile/15A402 Safari/604.1171116112305");
                Thread.Sleep(500);

                // Success is judged only by the presence of the success text in the reply. On
                // failure there is one retry after ten seconds. If the retry also fails, the raw
                // reply is logged and the "too frequent" sentinel is returned.
                if (jsonstr.IndexOf("调用成功") == -1)
                {
                    Thread.Sleep(10000);
                    jsonstr = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?jsv=2.4.8&appKey=APP_KEY_PLACEHOLDER&t=" + GetTimeStamp(DateTime.Now) + "&sign=SIGN_PLACEHOLDER&api=mtop.taobao.detail.getdetail&v=6.0&ttid=2016%40taobao_h5_2.0.0&isSec=0&ecode=0&AntiFlood=true&AntiCreep=true&H5Request=true&type=jsonp&dataType=jsonp&callback=mtopjsonp1&data=%7B%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%22" + itemid + "%5C%22%2C%5C%22spm%5C%22%3A%5C%220.0.0.0.dh4uYv%5C%22%2C%5C%22abtest%5C%22%3A%5C%2223%5C%22%2C%5C%22rn%5C%22%3A%5C%22b37c1a83b7ba8f1dab722c1fd1342fe1%5C%22%2C%5C%22sid%5C%22%3A%5C%22SESSION_ID_PLACEHOLDER%5C%22%7D%22%2C%22itemNumId%22%3A%22" + itemid + "%22%7D", Encoding.UTF8, "Mozilla/5.0 (iPhone; CPU iPhone OS 11_0_1 like Mac OS X) AppleWebKit/604.1.38 (KHTML, like Gecko) Version/11.0 Mobile/15A402 Safari/604.1171116112305");

                    if (jsonstr.IndexOf("调用成功") == -1)
                    {
                        if (bg != null)
                        {
                            bg.ReportProgress(0, "获取产品信息失败...");
                        }
                        // The log name joins the unpadded year, month and day numbers, so there is
                        // one append-only file per day next to the executable.
                        string path_1 = Application.StartupPath + "\\err_" + System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + ".txt";
                        try
                        {
                            if (!File.Exists(path_1))
                            {
                                // The FileStream from File.Create is disposed at once so its
                                // handle is closed before StreamWriter reopens the file in append
                                // mode. Any logging error is swallowed so the sentinel is still
                                // returned.
                                File.Create(path_1).Dispose();
                            }
                            using (StreamWriter sw_8 = new StreamWriter(path_1, true, Encoding.UTF8))
                            {
                                sw_8.Write(jsonstr + "######################");
                            }
                        }
                        catch
                        {
                        }
                        return new DraroRo.StepTranferEntity() { catid = "调用频繁" };
                    }
                }

                // The detail JSON embeds its data as an escaped string. Turning \" into " lets the
                // following patterns match plain quoted keys.
                jsonstr = jsonstr.Replace("\\\"", "\"");
                int outtime = 0;

                // Hours are taken as they are, and days are multiplied by 24. For example, "3日内发货"
                // gives 72. outtime stays 0 when neither form appears.
                Regex re_out = new Regex("{\"title\":\"(\\d+)小时内发货\"}", RegexOptions.IgnoreCase);
                Regex re_out_day = new Regex("{\"title\":\"(\\d+)日内发货\"}", RegexOptions.IgnoreCase);

                if (re_out.IsMatch(jsonstr))
                {
                    outtime = int.Parse(re_out.Match(jsonstr).Groups[1].Value);
                }
                else if (re_out_day.IsMatch(jsonstr))
                {
                    outtime = int.Parse(re_out_day.Match(jsonstr).Groups[1].Value) * 24;
                }

                // This collects every brand property whose value is 1 to 20 characters long.
                Regex re_pp = new Regex("{\"name\":\"品牌\",\"value\":\".{1,20}\"}", RegexOptions.IgnoreCase);
                MatchCollection mc_pp = re_pp.Matches(jsonstr);

                bool bOtherBrand = false;
                // When the JSON contains either image-theft warning word, the brand scan is
                // skipped entirely and bOtherBrand stays false.
                if (jsonstr.IndexOf("盗图") == -1 && jsonstr.IndexOf("必究") == -1)
                {

                    foreach (Match m_pp in mc_pp)
                    {
                        // A single brand value containing any placeholder word (other, 其他, 其它,
                        // qita, 描述, 详情, 自主品牌) is enough to flag the listing as generic-brand. Only
                        // "other" is compared case-insensitively.
                        if (m_pp.Value.IndexOf("描述") != -1 || m_pp.Value.IndexOf("详情") != -1 || m_pp.Value.ToLower().IndexOf("other") != -1 || m_pp.Value.IndexOf("其他") != -1 || m_pp.Value.IndexOf("其它") != -1 || m_pp.Value.IndexOf("qita") != -1 || m_pp.Value.IndexOf("othe") != -1 || m_pp.Value.IndexOf("自主品牌") != -1)
                        {
                            bOtherBrand = true;
                        }
                    }

                }

                string cat = new Regex("\"categoryId\":\"(\\d+)\"").Match(jsonstr).Groups[1].Value;//分类

                //地区信息处理
                string state = "";
                string city = "";

                // The seller location is the "from" text, 2 to 21 characters long.
                string str_loc = new Regex("\"from\":\"(.[^\"]{1,20})\"").Match(jsonstr).Groups[1].Value;
                DraroRo.REGION_sqlite region = null;
                // Level-2 rows are scanned in full, and the last contained name wins. With a
                // location such as 浙江温州 and a row 温州市, city becomes 温州 and state becomes the
                // remainder, 浙江.
                foreach (var reg in db_sqlite.REGION_sqlite.Where(x => x.LEVEL == 2).ToList())
                {
                    if (str_loc.Contains(reg.NAME.Replace("市", "")))//省会，直辖市
                    {
                        region = reg;
                    }
                }
                if (region != null)
                {
                    try
                    {
                        city = region.NAME.Replace("市", "");
                        // When the location holds only the city name, the remainder is empty, so
                        // the level-1 lookup below runs.
                        state = str_loc.Replace(city, "");
                    }
                    catch
                    {
                    }
                }

                if (state == "")
                {
                    // If no level-1 name is contained, region keeps any earlier level-2 match, but
                    // only a level-1 row's name is used as the state.
                    foreach (var reg in db_sqlite.REGION_sqlite.Where(x => x.LEVEL == 1).ToList())
                    {
                        if (str_loc.Contains(reg.NAME.Replace("省", "").Replace("市", "")))//省会，直辖市
                        {
                            region = reg;
                        }
                    }
                    if (region != null && region.LEVEL == 1)
                    {
                        try
                        {
                            state = region.NAME.Replace("省", "").Replace("市", "");
                            // For a municipality such as 北京, removing the state leaves nothing, so
                            // city repeats the state.
                            city = str_loc.Replace(state, "");
                            if (city == "")
                            {
                                city = state;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // If no region matches at all, a fixed state and city are used so these fields are
                // never empty.
                if (state == "")
                {
                    state = "浙江";
                    city = "温州";
                }

                //价格
                string price = "0";
                string quantity = "0";
                string saleCount = "0";
                string commentCount = "0";

                // Price and quantity are taken only when they sit within 50 characters of each
                // other and a sellCount field also exists. Otherwise price, quantity, sales and
                // comments all stay "0".
                Regex re_price = new Regex("\\\"priceText\\\":\\\"(.[^\"]{0,20})\\\".{1,50}\\\"quantity\\\":\\\"(.[^\"]{0,20})\\\"");
                Regex re_count = new Regex("\\\"sellCount\\\":\\\"(.[^\"]{0,20})\\\"");
                Regex re_fx = new Regex("\"commentCount\":\"(.[^\"]{0,20})\"");
                Regex re_dt = new Regex("(.[^-]{0,20})-(.[^-]{0,20})");

                if (re_price.IsMatch(jsonstr) && re_count.IsMatch(jsonstr))
                {
                    price = re_price.Match(jsonstr).Groups[1].Value;

                    // A range price keeps its lower end: "12.50-30.00" becomes "12.50".
                    if (re_dt.IsMatch(price))
                    {
                        price = re_dt.Match(price).Groups[1].Value;
                    }

                    quantity = re_price.Match(jsonstr).Groups[2].Value;
                    saleCount = re_count.Match(jsonstr).Groups[1].Value;
                    // This field is not part of the guard above, so it can become "" when absent.
                    commentCount = re_fx.Match(jsonstr).Groups[1].Value;
                }


                //产品主图
                List<string> itemimages = new List<string>();
                // Only the first images array is read, capped at 1000 characters. Each quoted
                // string of up to 100 characters inside it is added in page order.
                Regex re_img = new Regex("\"images\":\\[(.[^\\]]{1,1000})\\]");
                Regex re_img_1 = new Regex("\"(.[^\"]{1,100})\"");
                string re_img_2 = re_img.Match(jsonstr).Groups[1].Value;
                foreach (Match m in re_img_1.Matches(re_img_2))
                {
                    itemimages.Add(m.Groups[1].Value);
                }

                //属性
                Regex re_attr = new Regex("\"基本信息\":\\[(((?!\\]\\}\\]).)*.{1,10})\\]\\}\\]");

                List<DraroRo.AttributeEntity> listAtrribute = new List<DraroRo.AttributeEntity>();
                var str_attr = re_attr.Match(jsonstr).Groups[1].Value;

                // Each {...} object inside the group is one attribute, and objects over 1000
                // characters are skipped.
                MatchCollection mc_attr = new Regex("\\{.[^\\}]{1,1000}\\}").Matches(str_attr);

                List<string> listAttrString = new List<string>();
                try
                {
                    foreach (Match ma in mc_attr)
                    {
                        listAttrString.Add(ma.Value);
                    }
                }
                catch (Exception)
                {

                }

                // Only the first key-value pair of each object is read. The value stops at the
                // next quote and is capped at 100 characters.
                Regex re_attrde = new Regex("\"(.[^\"]{0,20})\":\"(.[^\"]{0,100})");


                foreach (string s0 in listAttrString)
                {
                    Match m_attr = re_attrde.Match(s0);
                    var attrname = m_attr.Groups[1].Value;
                    var attrvalue = m_attr.Groups[2].Value;

                    if (attrname.Contains("日期"))
                    {
                        // Date attributes are kept as one entry: 年 and 月 become "-", 日 is dropped,
                        // and 至 becomes a comma separating the two ends of a range.
                        attrvalue = attrvalue.Replace("至", ",").Replace("年", "-").Replace("月", "-").Replace("日", "").Replace(" ", "");
                        listAtrribute.Add(new DraroRo.AttributeEntity() { name = attrname, value = attrvalue });
                    }
                    else
                    {
                        // Other values are split on spaces and commas into separate entries with
                        // the same name. For example, "红色,蓝色" yields two attributes.
                        foreach (string s1 in attrvalue.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            listAtrribute.Add(new DraroRo.AttributeEntity() { name = attrname, value = s1 });
                        }
                    }

                }


                //组合框中的信息
                List<List<DraroRo.SkuEntity>> listml = new List<List<DraroRo.SkuEntity>>();
                // One match is one variant group: its pid, its display name, and its values array
                // up to the next "pid".
                Regex re_lml = new Regex("\"pid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\",\"values\":\\[(((?!\"pid\").)*.{1,10})\\]");//(((?!"pid").)*.{1,10}")$
                // Each value has a vid and a name. The image is optional, and when absent group 4
                // is "", so imagepath becomes "".
                Regex re_lml2 = new Regex("\"vid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\"(,\"image\":\"(.[^\"]{0,200})\"|)");

                MatchCollection mc_lml = re_lml.Matches(jsonstr);
                foreach (Match m in mc_lml)
                {
                    var lmlname = m.Groups[2].Value;
                    var lmlcode = m.Groups[1].Value;
                    var lmlstring = m.Groups[3].Value;

                    List<DraroRo.SkuEntity> listsku = new List<DraroRo.SkuEntity>();
                    foreach (Match m1 in re_lml2.Matches(lmlstring))
                    {
                        DraroRo.SkuEntity sku = new DraroRo.SkuEntity();
                        sku.name = lmlname;
                        sku.skuName = m1.Groups[2].Value;
                        sku.skuName_Old = sku.skuName;
                        // attribute is "pid:vid", the same form used in the SKU propPath strings
                        // matched below.
                        sku.attribute = lmlcode + ":" + m1.Groups[1].Value;
                        // A value is dropped when an earlier group already used this pid, so a
                        // repeated pid keeps only its first group. The current group is not yet in
                        // listml, so this never filters within one group.
                        if (!listml.Any(x => x.Any(y => y.attribute.Contains(lmlcode + ":"))))//过滤'适用'
                        {
                            sku.imagepath = m1.Groups[4].Value;
                            // Within a group, a value is dropped when its display name or its
                            // pid:vid pair already appears.
                            if (!listsku.Any(x => x.skuName == sku.skuName || x.attribute == sku.attribute))//去掉重复
                            {
                                listsku.Add(sku);
                            }
                        }
                    }
                    if (listsku.Count > 0)
                    {
                        listml.Add(listsku);
                    }
                }

                // This fallback runs only when the strict pattern produced no groups. Its greedy
                // values capture can take up to 100000 characters in one match.
                if (listml.Count == 0)
                {
                    MatchCollection mc_lml1 = new Regex("\"pid\":\"(.[^\"]{0,40})\",\"name\":\"(.[^\"]{0,40})\",\"values\":\\[(.{1,100000})\\]").Matches(jsonstr);
                    foreach (Match m in mc_lml1)
                    {
                        var lmlname = m.Groups[2].Value;
                        var lmlcode = m.Groups[1].Value;
                        var lmlstring = m.Groups[3].Value;

                        List<DraroRo.SkuEntity> listsku = new List<DraroRo.SkuEntity>();
                        foreach (Match m1 in re_lml2.Matches(lmlstring))
                        {

                            DraroRo.SkuEntity sku = new DraroRo.SkuEntity();
                            sku.name = lmlname;
                            sku.skuName = m1.Groups[2].Value;
                            sku.skuName_Old = sku.skuName;
                            sku.attribute = lmlcode + ":" + m1.Groups[1].Value;
                            if (!listml.Any(x => x.Any(y => y.attribute.Contains(lmlcode + ":"))))//过滤'适用'
                            {
                                sku.imagepath = m1.Groups[4].Value;
                                if (!listsku.Any(x => x.skuName == sku.skuName || x.attribute == sku.attribute))//去掉重复
                                {
                                    listsku.Add(sku);
                                }
                            }
                        }
                        if (listsku.Count > 0)
                        {
                            listml.Add(listsku);
                        }
                    }
                }








                //通过selectid获取属性组合对应的价格

                List<DraroRo.SkuPrice> skuPriceList = new List<DraroRo.SkuPrice>();

                /* {"skuId":"4193027296","propPath":"1627207:32291", "1627207:32292", "1627207:32293", "1627207: 32299"}*/
                Regex re_p0 = new Regex("{\"skuId\":\"(\\d+)\",\"propPath\":\"(.[^\"]{1,300})\"}");
                // This price form has quantity as a quoted string and reads price from priceText,
                // not priceMoney.
                Regex re_p3 = new Regex("(\\d+)\":{\"price\":{\"priceMoney\":\"(.[^\"]{0,30})\",\"priceText\":\"(.[^\"]{0,30})\".{0,80}\"quantity\":\"(\\d+)\"");
                // This alternate form has an unquoted quantity. It is consulted only when the
                // first form matched nothing anywhere in the JSON.
                Regex re_p4 = new Regex("\"(\\d+)\":{\"price\":.{0,20}\"priceText\":\"(.[^\"]{0,30})\".{0,80}\"quantity\":(\\d+)}");

                MatchCollection mc_p0 = re_p0.Matches(jsonstr);

                MatchCollection mc_p3 = re_p3.Matches(jsonstr);
                MatchCollection mc_p4 = re_p4.Matches(jsonstr);

                foreach (Match m_p0 in mc_p0)
                {
                    if (m_p0 != null)
                    {

                        var skuId = m_p0.Groups[1].Value;
                        // propPath is split on ';' into pid:vid pairs, one per variant dimension.
                        var strSKUIds = m_p0.Groups[2].Value.Split(new char[] { ';' });

                        List<string> listSkuAtrr = new List<string>();
                        List<string> listRealAttrName = new List<string>();
                        foreach (var s0 in strSKUIds)
                        {
                            listSkuAtrr.Add(s0);

                            // Display names are collected only for pairs found in listml, with "+"
                            // and spaces removed. Unknown pairs keep their ids in listSkuAtrr but
                            // get no name.
                            if (listml.Any(x => x.Any(y => y.attribute == s0)))
                            {
                                var r1 = listml.First(x => x.Any(y => y.attribute == s0)).First(z => z.attribute == s0);
                                listRealAttrName.Add(r1.skuName.Replace("+", "").Replace(" ",""));
                            }

                        }

                        if (mc_p3.Count > 0)
                        {
                            foreach (Match m_p3 in mc_p3)
                            {
                                if (m_p3.Groups[1].Value == skuId)
                                {
                                    DraroRo.SkuPrice skuPri = new DraroRo.SkuPrice();
                                    skuPri.listSkuAttr = listSkuAtrr;
                                    skuPri.num = m_p3.Groups[4].Value;
                                    skuPri.price = m_p3.Groups[3].Value;
                                    skuPri.listSkuAttrName = listRealAttrName;
                                    // The SKU is skipped when an existing entry's pairs are all
                                    // contained in this SKU's pairs. Either way, only the first
                                    // price match for the skuId is used.
                                    if (skuPriceList.Any(x => x.listSkuAttr.All(y => listSkuAtrr.Any(p => p == y))))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        skuPriceList.Add(skuPri);
                                    }
                                    break;
                                }

                            }
                        }
                        else
                        {
                            foreach (Match m_p4 in mc_p4)
                            {
                                if (m_p4.Groups[1].Value == skuId)
                                {
                                    DraroRo.SkuPrice skuPri = new DraroRo.SkuPrice();
                                    skuPri.listSkuAttr = listSkuAtrr;
                                    skuPri.num = m_p4.Groups[3].Value;
                                    skuPri.price = m_p4.Groups[2].Value;
                                    skuPri.listSkuAttrName = listRealAttrName;
                                    if (skuPriceList.Any(x => x.listSkuAttr.All(y => listSkuAtrr.Any(p => p == y))))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        skuPriceList.Add(skuPri);
                                    }

                                    break;
                                }

                            }
                        }
                    }
                }

                //产品标题
                string title = new Regex("\"itemId\":\"" + itemid + "\",\"title\":\"(.[^\"]{1,100})\"").Match(jsonstr).Groups[1].Value;

                string desc = "";
                string get = response;

                //详情,两种详情
                Regex re_detail_1 = new Regex("descUrl:.{1,50}'(.[^']{50,500})'");
                Regex re_detail_2 = new Regex("\"descUrl\":\"(.[^\"]{10,500})\"");
                string str_detail = re_detail_1.Match(get).Groups[1].Value;
                string strScriptRs = "";
                if (str_detail == "")
                {
                    str_detail = re_detail_2.Match(get).Groups[1].Value;
                }

                if (str_detail != "")
                {
                    // A protocol-relative URL is given the http: scheme.
                    if (!str_detail.StartsWith("http"))
                    {
                        str_detail = "http:" + str_detail;
                    }

                    try
                    {
                        strScriptRs = GetResponseString(str_detail, Encoding.GetEncoding("gb2312"));

                        // The script wrapper prefix is removed and escaped quotes and line breaks
                        // are undone. Any trailing characters after the text are kept.
                        desc = strScriptRs.Replace("var desc='", "").Replace("\\\"", "\"").Replace("\\\n", "\n");

                        int t = 0;


                        // An empty description is retried up to five more times, with a one-second
                        // pause after each try.
                        while (desc == "" && t < 5)
                        {
                            t++;

                            strScriptRs = GetResponseString(str_detail, Encoding.GetEncoding("gb2312"));
                            desc = strScriptRs.Replace("var desc='", "").Replace("\\\"", "\"").Replace("\\\n", "\n");
                            Thread.Sleep(1000);
                        }

                    }
                    catch
                    {
                        // When the description request throws, the mobile full-description
                        // endpoint is used instead. If its desc field is not found, the whole
                        // reply, with quotes unescaped, becomes the description.
                        strScriptRs = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D", Encoding.UTF8);

                        desc = new Regex("{\"desc\":\"(.{1,100000})\"}}").Match(strScriptRs).Groups[1].Value;

                        if (desc == "")
                        {
                            desc = strScriptRs.Replace("\\\"", "\"");
                        }
                    }

                }
                else
                {
                    // The same mobile fallback is used when the page exposes no description URL at
                    // all.
                    strScriptRs = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D", Encoding.UTF8);

                    desc = new Regex("{\"desc\":\"(.{1,100000})\"}}").Match(strScriptRs).Groups[1].Value;

                    if (desc == "")
                    {
                        desc = strScriptRs.Replace("\\\"", "\"");
                    }



                }


                #region 详情类别
                List<string> listWDes = new List<string>();


                try
                {
                    // Each caption is the text between '>' and '</img>' in the description API
                    // reply. An empty reply is retried once after ten seconds. Any failure leaves
                    // listWDes empty without aborting the load.
                    string strontest = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdesc/6.0/?jsv=2.5.0&appKey=APP_KEY_PLACEHOLDER&api=mtop.taobao.detail.getdesc&v=6.0&type=jsonp&dataType=jsonp&callback=mtopjsonp3&data=%7B\"id\"%3A\"" + itemid + "\"%2C\"type\"%3A\"0\"%7D", Encoding.UTF8, "");
                    if (strontest == "")
                    {
                        Thread.Sleep(10000);
                        strontest = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdesc/6.0/?jsv=2.5.0&appKey=APP_KEY_PLACEHOLDER&api=mtop.taobao.detail.getdesc&v=6.0&type=jsonp&dataType=jsonp&callback=mtopjsonp3&data=%7B\"id\"%3A\"" + itemid + "\"%2C\"type\"%3A\"0\"%7D", Encoding.UTF8, "");
                    }
                    foreach (Match m in new Regex("\\>(.[^\\>]{1,10000})\\</img\\>").Matches(strontest))
                    {
                        listWDes.Add(m.Groups[1].Value);
                    }
                }
                catch
                {
                }


                #endregion

                // desc and desNoImg both receive the same text, and outid and itemid are both the
                // requested item number.
                DraroRo.StepTranferEntity r = new DraroRo.StepTranferEntity();
                r.attributteList = listAtrribute;
                r.catid = cat;
                r.rcid = rcid;
                r.skulist_all = listml;
                r.desc = desc;
                r.desNoImg = desc;

                r.localCity = city;
                r.localState = state;
                r.outid = itemid;
                r.itemid = itemid;
                r.title = title;
                r.skupriceList = skuPriceList;
                r.itemimages = itemimages;
                r.priceText = price;
                r.qualityText = quantity;
                r.salecountText = saleCount;
                r.commontcountText = commentCount;
                r.bOtherBrand = bOtherBrand;
                r.intFHTime = outtime;
                r.strCCCCode = zs;
                r.bTmall = bIsTmall;
                r.listWDes = listWDes;
                // The video URL is set only when a video id was found, and it joins the owner
                // match text and the id into a fixed path.
                if (videoID != "")
                {
                    r.videoID = videoID;
                    r.videoRemoteUrl ="http://cloud.video.taobao.com/play/u/" + videoUrl + "/p/1/e/6/t/1/" + videoID + ".mp4";
                }


                return r;

            }
        }
        catch (Exception ex)
        {
            // Any unhandled exception is shown in a modal dialog and turned into a null return,
            // separate from the sentinel catid results.
            MessageBox.Show(ex.ToString());
            return null;
        }

    }
}
