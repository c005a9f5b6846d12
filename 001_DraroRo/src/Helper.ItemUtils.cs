/*
 * Static helpers that copy a listing record, fetch sold and confirmed counts, write scraped
 * per-variant stock into edit rows, gather image file names for an item, pull image links from
 * description HTML and trim text to a byte budget. copyStepEntiry gives a caller a record whose
 * SKU and price lists can be edited without touching the source. The fetching methods build
 * request URLs from an item id and read values out of the replies with regular expressions rather
 * than a JSON parser. GetStepEntityConfirm shares the global verification fields
 * (global_cookie_query, bgolbal_cek_word, strgolbal_cek_word, golbal_cek_url) with code elsewhere,
 * which must set the flag before the method can go on. The two GetNewSkuEdit methods fill new_num
 * on SkuEdit rows the caller passes by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Management;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Net.Mime;
using System.Web;


using DraroRo;

using System.Web.Script.Serialization;
using System.Net.NetworkInformation;
using System.Web.Configuration;

public static partial class Helper
{
    /// <summary>
    /// Builds a new record whose SKU groups, SKU entities, price rows and their string lists are
    /// new lists holding new objects, so edits to the copy's lists leave the source alone. Other
    /// fields, including attributteList and itemimages, are assigned by reference and stay shared.
    /// skulist_all and skupriceList on the source must not be null, because both are walked with
    /// foreach.
    /// </summary>
    public static StepTranferEntity copyStepEntiry(StepTranferEntity stepSource)
    {
        StepTranferEntity newstep = new StepTranferEntity();
        newstep.wDesPath = stepSource.wDesPath;
        newstep.tDescPath = stepSource.tDescPath;
        newstep.pDescPath = stepSource.pDescPath;
        newstep.tWDescPath = stepSource.tWDescPath;
        newstep.pWDescPath = stepSource.pWDescPath;
        newstep.pTbiPath = stepSource.pTbiPath;
        newstep.attributteList = stepSource.attributteList;
        newstep.catid = stepSource.catid;
        newstep.rcid = stepSource.rcid;
        newstep.strPricePolicy = stepSource.strPricePolicy;
        // Two-level copy: each inner group becomes a new list of new SkuEntity objects whose
        // fields are copied one by one.
        List<List<SkuEntity>> listsku = new List<List<SkuEntity>>();
        foreach (List<SkuEntity> skusub in stepSource.skulist_all)
        {
            List<SkuEntity> skusubEnty = new List<SkuEntity>();
            foreach (SkuEntity skuEnity in skusub)
            {
                SkuEntity copySku = new SkuEntity();
                copySku.attribute = skuEnity.attribute;
                copySku.imagepath = skuEnity.imagepath;
                copySku.localimgPagh = skuEnity.localimgPagh;
                copySku.name = skuEnity.name;
                copySku.price = skuEnity.price;
                copySku.remarks = skuEnity.remarks;
                copySku.skuName = skuEnity.skuName;
                copySku.skuName2 = skuEnity.skuName2;
                copySku.skuName_Old = skuEnity.skuName_Old;
                copySku.tbicode = skuEnity.tbicode;
                copySku.fileName_md5 = skuEnity.fileName_md5;

                skusubEnty.Add(copySku);
            }
            listsku.Add(skusubEnty);
        }

        newstep.strCCCCode = stepSource.strCCCCode;
        newstep.eng = stepSource.eng;
        newstep.gy = stepSource.gy;
        newstep.skulist_all = listsku;
        newstep.desc = stepSource.desc;
        newstep.desNoImg = stepSource.desNoImg;
        newstep.localCity = stepSource.localCity;
        newstep.localState = stepSource.localState;
        newstep.outid = stepSource.outid;
        newstep.itemid = stepSource.itemid;
        newstep.title = stepSource.title;
        List<SkuPrice> listskuprice = new List<SkuPrice>();
        foreach(SkuPrice price_old in stepSource.skupriceList)
        {
            SkuPrice  price_new = new SkuPrice();
            price_new.color_attribute = price_old.color_attribute;
            price_new.fixPrice = price_old.fixPrice;
            // A null string list stays null in the copy rather than becoming empty, so null checks
            // give the same answer on both records.
            if (price_old.listSkuAttr != null)
            {
                price_new.listSkuAttr = new List<string>();
                foreach (string sub in price_old.listSkuAttr)
                {
                    price_new.listSkuAttr.Add(sub);
                }
            }
            if (price_old.listSkuAttrName != null)
            {
                price_new.listSkuAttrName = new List<string>();
                foreach (string sub in price_old.listSkuAttrName)
                {
                    price_new.listSkuAttrName.Add(sub);
                }
            }
            if (price_old.listSkuEntiry != null)
            {
                price_new.listSkuEntiry = new List<SkuEntity>();
                // Each nested SkuEntity is rebuilt field by field, so the copy's price rows never
                // point at the source's entities.
                foreach (SkuEntity skuEnity in price_old.listSkuEntiry)
                {
                    SkuEntity copySku = new SkuEntity();
                    copySku.attribute = skuEnity.attribute;
                    copySku.imagepath = skuEnity.imagepath;
                    copySku.localimgPagh = skuEnity.localimgPagh;
                    copySku.name = skuEnity.name;
                    copySku.price = skuEnity.price;
                    copySku.remarks = skuEnity.remarks;
                    copySku.skuName = skuEnity.skuName;
                    copySku.skuName2 = skuEnity.skuName2;
                    copySku.skuName_Old = skuEnity.skuName_Old;
                    copySku.tbicode = skuEnity.tbicode;
                    copySku.fileName_md5 = skuEnity.fileName_md5;

                    price_new.listSkuEntiry.Add(copySku);
                }
            }

            price_new.num = price_old.num;
            price_new.price = price_old.price;
            price_new.sku_attribute = price_old.sku_attribute;
            listskuprice.Add(price_new);
        }

        newstep.skupriceList = listskuprice;
        newstep.itemimages = stepSource.itemimages;
        newstep.priceText = stepSource.priceText;
        newstep.qualityText = stepSource.qualityText;
        newstep.salecountText = stepSource.salecountText;
        newstep.commontcountText = stepSource.commontcountText;
        newstep.bOtherBrand = stepSource.bOtherBrand;
        newstep.intFHTime = stepSource.intFHTime;
        newstep.strCCCCode = stepSource.strCCCCode;

        newstep.bTmall = stepSource.bTmall;
        newstep.videoID = stepSource.videoID;
        newstep.videoRemoteUrl = stepSource.videoRemoteUrl;

        return newstep;
    }
    /// <summary>
    /// Returns a record with only confirmcount and soldcount filled from the detail service reply.
    /// An id shorter than five characters, or a cancelled worker, gives an empty record. A count
    /// missing from the reply leaves its field unset.
    /// </summary>
    public static StepTranferEntity GetStepEntityConfirm(BackgroundWorker bg,string itemid,string sellerID)
    {
        if (itemid.Length < 5)
        {
            return new StepTranferEntity();
        }
        // The timestamp and the fixed fragment after it open the query string; itemId is appended
        // directly after the trailing '&'.
        string timesTamp = GetTimeStamp().ToString() + "_818&callback=jsonp819&";

        // Newlines, spaces, tabs and carriage returns are stripped from the reply, which is why
        // the patterns below expect no whitespace, as in "confirmGoodsCount":"12".
        string htmlnew = getHtml_AddCookies_Confirm("https://detailskip.taobao.com/service/getData/1/p1/item/detail/sib.htm?" + timesTamp
             + "itemId=" + itemid + "&sellerId=" + sellerID + "&modules=qrcode,viewer,price,duty,xmpPromotion,activity,fqg,zjys,couponActivity,soldQuantity,originalPrice,tradeContract", "https://item.taobao.com/item.htm?id=579582320810?id=" + itemid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");


        // Both patterns need the count as quoted digits; group 1 holds the digits.
        Regex creconfirmgoodsCount = new Regex("\"confirmGoodsCount\":\"(\\d+)\"");
        Regex regconfirmgoodsCount = new Regex("\"soldTotalCount\":\"(\\d+)\"");

        // A reply without a confirm count that still names the service host is handled as a
        // verification page. Its url field is captured into golbal_cek_url and passed to the
        // worker's ProgressChanged handler with progress 99.
        if (!creconfirmgoodsCount.IsMatch(htmlnew) && htmlnew.Contains("detailskip.taobao.com"))
        {
            // The shared cookie query and flag are cleared before reporting, so the loop below
            // waits for a new signal set outside this method.
            global_cookie_query = "";
            bgolbal_cek_word = false;
            strgolbal_cek_word = "smToken";
            Regex cekwordregex = new Regex("\"url\":\"(.[^\"]{1,10000})\"");
            golbal_cek_url = cekwordregex.Match(htmlnew).Groups[1].Value;
            if (bg != null)
                bg.ReportProgress(99, golbal_cek_url);
            // Spins until other code sets bgolbal_cek_word to true or the worker is cancelled;
            // with a null worker only the flag can end it.
            while (bgolbal_cek_word == false)
            {
                if (bg != null && bg.CancellationPending)
                {
                    break;
                }
            }
            // The same request is sent once more; if this reply still lacks the counts, the fields
            // are left unset.
            htmlnew = getHtml_AddCookies_Confirm("https://detailskip.taobao.com/service/getData/1/p1/item/detail/sib.htm?" + timesTamp
             + "itemId=" + itemid + "&sellerId=" + sellerID + "&modules=qrcode,viewer,price,duty,xmpPromotion,activity,fqg,zjys,couponActivity,soldQuantity,originalPrice,tradeContract", "https://item.taobao.com/item.htm?id=579582320810?id=" + itemid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
        }
        
        // A cancellation during the wait returns an empty record instead of parsing the second
        // reply.
        if (bg != null && bg.CancellationPending)
        {
            return new StepTranferEntity();
        }

        StepTranferEntity steppack = new StepTranferEntity();

        if (creconfirmgoodsCount.IsMatch(htmlnew))
        {
            steppack.confirmcount = creconfirmgoodsCount.Match(htmlnew).Groups[1].Value;
        }
        if (regconfirmgoodsCount.IsMatch(htmlnew))
        {
            steppack.soldcount = regconfirmgoodsCount.Match(htmlnew).Groups[1].Value;
        }

        return steppack;
        
    }
    /// <summary>
    /// Writes each variant's stock (SkuPrice.num) into new_num of the matching SkuEdit row. With an
    /// empty strsku, rows are matched directly on the variant's cleaned color and size names.
    /// Otherwise strsku maps row names to scraped names and is used to find the row. With no colors
    /// and no sizes, totalnum_new gets qualityText parsed as an integer (0 if that fails) and the
    /// rows are left untouched.
    /// </summary>
    public static void GetNewSkuEdit(StepTranferEntity step, string strsku, ref List<SkuEdit> skueditlist_New, ref int totalnum_new)
    {
        if (string.IsNullOrEmpty(strsku))
        {
            if (step.colorlist.Count == 0 && step.skulist.Count == 0)
            {
                try
                {
                    totalnum_new = int.Parse(step.qualityText);
                }
                catch
                {
                    totalnum_new = 0;
                }
            }
            else
            {
                // Set to -1 whenever the record has colors or sizes, in place of a parsed total.
                totalnum_new = -1;
                foreach (SkuPrice sub in step.skupriceList)
                {
                    string colorname = "";
                    string skuname = "";
                    // Names are cleaned by removing newlines, spaces, tabs, carriage returns, '~',
                    // the full-width '：' and '+'. An attribute with no match in the list leaves
                    // that part empty.
                    if (step.colorlist.Any(x => x.attribute == sub.color_attribute))
                    {
                        colorname = step.colorlist.FirstOrDefault(x => x.attribute == sub.color_attribute).name.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "");
                    }

                    if (step.skulist.Any(x => x.attribute == sub.sku_attribute))
                    {
                        skuname = step.skulist.FirstOrDefault(x => x.attribute == sub.sku_attribute).skuName.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "");
                    }

                    // A row matches if its name is the two parts joined in either order, with or
                    // without '/'. For color Red and size XL it accepts Red/XL, XL/Red, XLRed or
                    // RedXL, and only the first such row is updated.
                    if (skueditlist_New.Any(x => x.color_sku_name == (colorname + "/" + skuname) || x.color_sku_name == (skuname + "/" + colorname) || x.color_sku_name == skuname + colorname || x.color_sku_name == colorname + skuname))
                    {
                        SkuEdit skeu = skueditlist_New.FirstOrDefault(x => x.color_sku_name == (colorname + "/" + skuname) || x.color_sku_name == (skuname + "/" + colorname) || x.color_sku_name == skuname + colorname || x.color_sku_name == colorname + skuname);
                        // A variant whose color or size name contains 批 gets stock "0" instead of
                        // its scraped count.
                        if (colorname.Contains("批") || skuname.Contains("批"))
                        {
                            skeu.new_num = "0";
                        }
                        else
                        {
                            skeu.new_num = sub.num;
                        }
                    }

                }
            }
        }
        else   //比较
        {
            // strsku holds entries separated by @@@, each split on ### into two parts, e.g. A###B.
            // The first part is the key compared with row names and the second is the value
            // compared with scraped names. Entries that do not split into exactly two parts are
            // skipped, and a later entry with the same cleaned key is ignored.
            List<string> listSkuAll = strsku.Split(new string[] { "@@@" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Dictionary<string, string> skunewdir = new Dictionary<string, string>();
            foreach (string suball in listSkuAll)
            {
                List<string> itemsub = suball.Split(new string[] { "###" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (itemsub.Count == 2)
                {
                    if (!skunewdir.ContainsKey(itemsub[0].Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "")))
                    {
                        skunewdir.Add(itemsub[0].Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", ""), itemsub[1].Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", ""));
                    }
                }
            }



            if (step.colorlist.Count == 0 && step.skulist.Count == 0)
            {
                try
                {
                    totalnum_new = int.Parse(step.qualityText);
                }
                catch
                {
                    totalnum_new = 0;
                }
            }
            else
            {
                totalnum_new = -1;
                foreach (SkuPrice sub in step.skupriceList)
                {
                    string colorname = "";
                    string skuname = "";
                    if (step.colorlist.Any(x => x.attribute == sub.color_attribute))
                    {
                        colorname = step.colorlist.FirstOrDefault(x => x.attribute == sub.color_attribute).name.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "");
                    }

                    if (step.skulist.Any(x => x.attribute == sub.sku_attribute))
                    {
                        skuname = step.skulist.FirstOrDefault(x => x.attribute == sub.sku_attribute).skuName.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "");
                    }
                    string stroldsku = "";
                    // Scraped names are compared with the mapping's values in the same four join
                    // orders, and the key of the first hit becomes the row name to look for.
                    if (skunewdir.Any(x => x.Value == (colorname + "/" + skuname) || x.Value == (skuname + "/" + colorname) || x.Value == skuname + colorname || x.Value == colorname + skuname))
                    {
                        stroldsku = skunewdir.FirstOrDefault(x => x.Value == (colorname + "/" + skuname) || x.Value == (skuname + "/" + colorname) || x.Value == skuname + colorname || x.Value == colorname + skuname).Key;
                    }

                    // Here row names are cleaned the same way before comparing. An empty key or no
                    // matching row means this variant updates nothing.
                    if (!string.IsNullOrEmpty(stroldsku) && skueditlist_New.Any(x => x.color_sku_name.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "") == stroldsku))
                    {
                        skueditlist_New.FirstOrDefault(x => x.color_sku_name.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("~", "").Replace("：", "").Replace("+", "") == stroldsku).new_num = sub.num;
                    }

                }

            }
        }
    }
    /// <summary>
    /// For each SkuEdit row, finds the price rows whose every attribute name occurs in the row's
    /// color_sku_name and copies the largest num among them into new_num. Rows with no such price
    /// row keep their value. When there are no price rows and no edit rows, totalnum_new gets
    /// qualityText parsed as an integer, or 0.
    /// </summary>
    public static void GetNewSkuEdit_New(StepTranferEntity stepNew, ref List<SkuEdit> skueditlist_New, ref int totalnum_new)
    {
        if (stepNew.skupriceList.Count == 0)
        {
            if (skueditlist_New.Count == 0)
            {
                try
                {
                    totalnum_new = int.Parse(stepNew.qualityText);
                }
                catch
                {
                    totalnum_new = 0;
                }
            }
            else
            {
                foreach (SkuEdit sub in skueditlist_New)
                {
                    if (stepNew.skupriceList.Any(x => x.listSkuAttrName.All(y => sub.color_sku_name.Contains(y))))
                    {
                        // num must parse as a float and listSkuAttrName must not be null, or this
                        // throws. Example: for a row named Red/XL, price rows named [Red, XL] with
                        // num 5 and [Red] with num 8 both match, and 8 wins. A price row with an
                        // empty name list matches every row.
                        SkuPrice newsub = stepNew.skupriceList.Where(x => x.listSkuAttrName.All(y => sub.color_sku_name.Contains(y))).ToList().OrderByDescending(x => float.Parse(x.num)).ToList()[0];
                        sub.new_num = newsub.num;
                    }
                }
            }
        }
        else
        {
            // Matching is by substring, so a short attribute name such as L also matches inside
            // XL.
            foreach (SkuEdit sub in skueditlist_New)
            {
                if (stepNew.skupriceList.Any(x => x.listSkuAttrName.All(y => sub.color_sku_name.Contains(y))))
                {
                    SkuPrice newsub = stepNew.skupriceList.Where(x => x.listSkuAttrName.All(y => sub.color_sku_name.Contains(y))).ToList().OrderByDescending(x => float.Parse(x.num)).ToList()[0];
                    sub.new_num = newsub.num;
                }
            }
        }
        
    }
    /// <summary>
    /// Collects image file names (the text between a '/' and the extension) for an item from three
    /// places: the detail API's main and variant images, then the full description, then the
    /// description text service. Duplicates are dropped and the order of first appearance is kept.
    /// The thread sleeps between calls, and the last stage repeats until it succeeds, so a call can
    /// block for a long time.
    /// </summary>
    public static List<string> GetImagesFromUrl(string itemid)
    {
        List<string> dirimgs = new List<string>();
        string htmlnew = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");

        Thread.Sleep(500);
        // Retries the detail request up to nine more times while the marker 调用成功 is missing. The
        // waits are 10 s, 20 s and so on up to 90 s, 450 s in all.
        for (int i = 1; (htmlnew.IndexOf("调用成功") == -1) && i < 10; i++)
        {
            Thread.Sleep(10000 * i);
            htmlnew = GetResponseString("https://h5api.m.taobao.com/h5/mtop.taobao.detail.getdetail/6.0/?data=%7B%22itemNumId%22%3A%22" + itemid + "%22%2C%22exParams%22%3A%22%7B%5C%22id%5C%22%3A%5C%2245238613371%5C%22%7D%22%7D", Encoding.UTF8, "");
        }
        // Escaped quotes become plain quotes so the patterns can read JSON nested inside string
        // values.
        htmlnew = htmlnew.Replace("\\\"", "\"");
        // The first images array, up to 1000 characters, is read, and each quoted entry of up to
        // 100 characters in it is taken as an image link.
        Regex reggetimages = new Regex("\"images\":\\[(.[^\\]]{1,1000})\\]");
        Regex reggetimages_each = new Regex("\"(.[^\"]{1,100})\"");

        string row_images = reggetimages.Match(htmlnew).Groups[1].Value;
        foreach (Match subimages in reggetimages_each.Matches(row_images))
        {
            if (!dirimgs.Contains(subimages.Groups[1].Value))
            {
                dirimgs.Add(subimages.Groups[1].Value);
            }
        }


        // Each property block gives its pid, its name and its values array. Each value's optional
        // image field (group 4) is collected; the group is empty when the value has no image.
        Regex regdetail = new Regex("\"pid\":\"(\\d+)\",\"name\":\"(.[^\"]{0,40})\",\"values\":\\[(.[^\\]]{1,10000})\\]");
        Regex regdetail_each2 = new Regex("\"vid\":\"(\\d+)\",\"name\":\"(.[^\"]{0,40})\"(,\"image\":\"(.[^\"]{0,200})\"|)");
        foreach (Match aa in regdetail.Matches(htmlnew))
        {
            string pidsub = aa.Groups[1].Value;
            string valuessub = aa.Groups[3].Value;
            if (pidsub == "1627207")
            {
                foreach (Match subdetail in regdetail_each2.Matches(valuessub))
                {
                    if (!dirimgs.Contains(subdetail.Groups[4].Value))
                    {
                        dirimgs.Add(subdetail.Groups[4].Value);
                    }

                }
            }
            else
            {
                foreach (Match subdetail in regdetail_each2.Matches(valuessub))
                {
                    if (!dirimgs.Contains(subdetail.Groups[4].Value))
                    {
                        dirimgs.Add(subdetail.Groups[4].Value);
                    }

                }
            }
        }

        // Group 1 is the text between a '/' and the extension; for /TB1abcdefgh.jpg it is
        // TB1abcdefgh. From the detail API, only names that contain TB and are longer than 10
        // characters are kept.
        Regex regmatchdelimg = new Regex("/(.[^/]{1,100}).(jpg|jpeg|gif|png)");
        List<string> dirimgs_new = new List<string>();
        foreach (string strsub in dirimgs)
        {
            Match matchtmp = regmatchdelimg.Match(strsub);
            if (!dirimgs_new.Contains(matchtmp.Groups[1].Value) && matchtmp.Groups[1].Value.Contains("TB") && matchtmp.Groups[1].Value.Length > 10)
            {
                dirimgs_new.Add(matchtmp.Groups[1].Value);
            }
        }

        // If the full-description reply lacks the marker, the method waits 10 s and fetches the
        // item page. It reads the descUrl value (50 to 500 characters in single quotes), adds
        // http: when there is no scheme, and fetches that page. If this fetch fails, the earlier
        // reply is scanned instead.
        htmlnew = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemFullDesc/4.9/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D", Encoding.UTF8, "");


        if (htmlnew.IndexOf("调用成功") == -1)
        {
            Thread.Sleep(10000);
            string htmlmain = GetResponseString("https://item.taobao.com/item.htm?id=" + itemid, Encoding.UTF8, "").Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
            Regex regmaindesc = new Regex("descUrl:.{1,50}'(.[^']{50,500})'");
            string descBig = regmaindesc.Match(htmlmain).Groups[1].Value;
            if (!descBig.StartsWith("http"))
            {
                descBig = "http:" + descBig;
            }
            try
            {
                htmlnew = GetResponseString(descBig, Encoding.UTF8, "");
            }
            catch
            {

            }

        }


        // Names from the description only need to contain TB; the length check applied to detail
        // images is not used here.
        foreach (Match substr in regmatchdelimg.Matches(htmlnew))
        {
            if (!dirimgs_new.Contains(substr.Groups[1].Value) && substr.Groups[1].Value.Contains("TB"))
            {
                dirimgs_new.Add(substr.Groups[1].Value);
            }
        }



        htmlnew = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemDescx/4.1/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D", Encoding.UTF8, "");
        // Repeats every 10 s, with no limit, until the reply holds the marker.
        for (; htmlnew.IndexOf("调用成功") == -1; )
        {
            Thread.Sleep(10000);
            htmlnew = GetResponseString("https://hws.m.taobao.com/cache/mtop.wdetail.getItemDescx/4.1/?data=%7B%22item_num_id%22%3A%22" + itemid + "%22%7D", Encoding.UTF8, "");
        }
        foreach (Match substr in regmatchdelimg.Matches(htmlnew))
        {
            if (!dirimgs_new.Contains(substr.Groups[1].Value) && substr.Groups[1].Value.Contains("TB"))
            {
                dirimgs_new.Add(substr.Groups[1].Value);
            }
        }

        dirimgs_new.Remove("");
        return dirimgs_new;
    }
    /// <summary>
    /// Returns the src values of img tags in document order, repeats included, except any src found
    /// inside an anchor tag whose text holds img exactly once. Null or empty input gives an empty
    /// array.
    /// </summary>
    public static string[] GetHvtImgUrls(string sHtmlText)
    {
        if (string.IsNullOrEmpty(sHtmlText))
        {
            return new string[] { };
        }
        sHtmlText = sHtmlText.Replace("\"\"", "\"");
        sHtmlText = sHtmlText.Replace("file:///", "");
        // src may be double-quoted, single-quoted or bare; the captured value ends at whitespace,
        // a quote or an angle bracket.
        Regex r = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);
        MatchCollection m = r.Matches(sHtmlText);
        List<string> imgUrls = new List<string>();


        // Matches only the opening a tag with a quoted href, and the whole tag text is kept, not
        // just the href.
        string strSpanUrlRegex = "<a([\\s]+|[\\s]+[^<>]+[\\s]+)href=(\"(?<href>[^<>\"']*)\"|'(?<href>[^<>\"']*)')[^<>]*>";

        Regex regspanurl = new Regex(strSpanUrlRegex);
        MatchCollection mtemp = regspanurl.Matches(sHtmlText);
        List<string> hrefList = new List<string>();
        try
        {
            foreach (Match item in mtemp)
            {
                // Counts occurrences of img in the lowercased tag; tags with zero, two or more are
                // not kept.
                if (new Regex("img").Matches(item.Value.ToLower()).Count == 1)
                {
                    hrefList.Add(item.Value);
                }
            }
        }
        catch (Exception)
        {

        }

        foreach (Match match in m)
        {
            // A src is dropped if any kept anchor tag contains it as a substring.
            if (!hrefList.Any(x => x.Contains(match.Groups["imgUrl"].Value)))
                imgUrls.Add(match.Groups["imgUrl"].Value);
        }
        return imgUrls.ToArray();
    }
    /// <summary>
    /// Splits the text on '&lt;' and '&gt;' and returns each piece that contains a backslash and
    /// names an existing file, e.g. C:\a.jpg taken from &lt;p&gt;C:\a.jpg&lt;/p&gt;. Null input
    /// throws.
    /// </summary>
    public static string[] GetHvMobileImgUrls(string MobileText)
    {
        string[] imgarray = MobileText.Split(new char[] { '>', '<' }, StringSplitOptions.RemoveEmptyEntries);
        List<string> listdir = new List<string>();
        foreach (string subarray in imgarray)
        {
            if (subarray.IndexOf("\\") != -1 && File.Exists(subarray))
            {
                listdir.Add(subarray);
            }
        }

        return listdir.ToArray();
    }
    /// <summary>
    /// Shortens str to fit len units, counting 2 for each char above 255 and 1 for others, and
    /// never cuts through a wide char. A string whose Encoding.Default byte count is at most len is
    /// returned whole; null or empty input gives an empty string.
    /// </summary>
    public static String CutByteString(String str, int len)
    {
        string ret = string.Empty;
        if (string.IsNullOrEmpty(str))
        {
            return ret;
        }
        int i = Encoding.Default.GetByteCount(str);
        int j = str.Length;
        int k = 0, h = j;
        if (i > len)
        {
            // Example: len 5 and "ab中文c": a=1, b=2, 中=4, 文=6, which is over 5, so h=3 and the
            // result is "ab中". When the count lands exactly on len, that char is kept.
            for (int mo = 0; mo < j; mo++)
            {
                if (Convert.ToInt32(str.ToCharArray()[mo]) > 255)
                    k += 2;
                else
                    k++;
                if (k > len)
                {
                    h = mo;
                    break;
                }
                else if (k == len)
                {
                    h = mo + 1;
                    break;
                }
            }
            if (h >= 0)
                ret = str.Substring(0, h);
        }
        else
        {
            ret = str;
        }
        return ret;
    }
}
