/*
 * Prepares a product's variants for relisting. First, variants whose "itemid:skuName" key is in
 * the delete list are dropped. Each remaining variant's "code:value" attribute is then rewritten
 * using one of three sources: a code-to-value dictionary, a colour data source, or a running
 * custom-value counter. Every matching entry in the price attribute lists is rewritten the same
 * way, so prices stay tied to their variants. The counter iStart is passed by ref and goes down by
 * one for each custom value assigned. New custom values are added to dicCode_Value, so later
 * variants and calls can reuse them by name.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using DraroRo;

namespace DraroRo
{
	public partial class Helper2
	{
        /// <summary>
        /// Mutates step.skulist_all, step.skupriceList, dicCode_Value and iStart in place and
        /// returns nothing; the removal pass must finish before remapping so deleted variants never
        /// touch price entries.
        /// </summary>
        public static void setSku_ForCombiName(Dictionary<string, List<code_value>> dicCode_Value, List<string> listDeleteSku, StepTranferEntity step, jsonColor2.Rootobject jsonC, List<jsonSku.Rootobject> jsonSkuList, ref int iStart)
        {
            foreach (List<SkuEntity> list in step.skulist_all)
            {
                // Matching is exact on the string itemid + ":" + skuName, so a delete entry must
                // carry the item id prefix.
                list.RemoveAll((SkuEntity x) => listDeleteSku.Contains(step.itemid + ":" + x.skuName));
            }
            foreach (List<SkuEntity> list in step.skulist_all)
            {
                foreach (SkuEntity skuEntity in list)
                {
                    // For attribute "20509:28314", strCode is "20509" and strValue is "28314"; an
                    // attribute with no colon makes the [1] index below throw.
                    string strCode = skuEntity.attribute.Split(new char[]
                    {
                        ':'
                    }, StringSplitOptions.RemoveEmptyEntries)[0];
                    string strValue = skuEntity.attribute.Split(new char[]
                    {
                        ':'
                    }, StringSplitOptions.RemoveEmptyEntries)[1];
                    // Attributes containing the text 1627207 take the colour path and never reach
                    // the dictionary or custom-value branches below.
                    if (skuEntity.attribute.Contains("1627207"))
                    {
                        // The custom numbering runs only when custom items are allowed and aliases
                        // are off. It happens before the colour lookup, which can overwrite the
                        // attribute again.
                        if (jsonC.props.maxCustomItems > 0 && !jsonC.props.hasAlias)
                        {
                            string sku = skuEntity.attribute;
                            // With iStart = 5 the attribute becomes "code:5", and the counter then
                            // drops to 4 for the next custom value.
                            skuEntity.attribute = strCode + ":" + iStart;
                            // The price entry is updated by removing the old attribute and
                            // appending the new one, so the attribute order in listSkuAttr
                            // changes.
                            foreach (SkuPrice skuPrice in step.skupriceList)
                            {
                                List<string> listSkuAttr = skuPrice.listSkuAttr;
                                if (listSkuAttr.Any((string x) => x == sku))
                                {
                                    listSkuAttr.Remove(sku);
                                    listSkuAttr.Add(skuEntity.attribute);
                                }
                            }
                            iStart--;
                        }
                        // The check requires non-null colors on a data source. The First calls on
                        // the next line then find the same data source, because they use the same
                        // name test.
                        bool flag = jsonC.props.dataSource != null && jsonC.props.dataSource.Any((jsonColor2.Datasource x) => x.colors != null && x.colors.Any((jsonColor2.Color y) => y.text == skuEntity.skuName));
                        if (flag)
                        {
                            // Takes the first colour whose text equals the variant name, even if
                            // several data sources contain it.
                            jsonColor2.Color color = jsonC.props.dataSource.First((jsonColor2.Datasource x) => x.colors != null && x.colors.Any((jsonColor2.Color y) => y.text == skuEntity.skuName)).colors.First((jsonColor2.Color x) => x.text == skuEntity.skuName);
                            string sku = skuEntity.attribute;
                            skuEntity.attribute = strCode + ":" + color.value;
                            foreach (SkuPrice skuPrice2 in step.skupriceList)
                            {
                                List<string> listSkuAttr2 = skuPrice2.listSkuAttr;
                                if (listSkuAttr2.Any((string x) => x == sku))
                                {
                                    listSkuAttr2.Remove(sku);
                                    listSkuAttr2.Add(skuEntity.attribute);
                                }
                            }
                        }
                    }
                    else if (dicCode_Value.ContainsKey(strCode) && dicCode_Value[strCode].Any((code_value x) => x.tname == skuEntity.skuName || x.tname == skuEntity.skuName + "~"))
                    {
                        // A stored name may carry a trailing "~", so both the plain and the
                        // suffixed name are accepted. The variant then takes the stored name,
                        // including the suffix.
                        code_value code_value = dicCode_Value[strCode].First((code_value x) => x.tname == skuEntity.skuName || x.tname == skuEntity.skuName + "~");
                        string sku = skuEntity.attribute;
                        skuEntity.attribute = strCode + ":" + code_value.tvalue;
                        skuEntity.skuName = code_value.tname;
                        foreach (SkuPrice skuPrice3 in step.skupriceList)
                        {
                            List<string> listSkuAttr3 = skuPrice3.listSkuAttr;
                            if (listSkuAttr3.Any((string x) => x == sku))
                            {
                                listSkuAttr3.Remove(sku);
                                listSkuAttr3.Add(skuEntity.attribute);
                            }
                        }
                    }
                    else if (jsonSkuList.Any((jsonSku.Rootobject x) => x.id.Contains(strCode)))
                    {
                        // The match is a substring test on the id, so the first entry whose id
                        // contains strCode wins.
                        jsonSku.Rootobject rootobject = jsonSkuList.First((jsonSku.Rootobject x) => x.id.Contains(strCode));
                        // When custom items are not allowed for this code, the variant keeps its
                        // original attribute unchanged.
                        if (rootobject.props.maxCustomItems > 0)
                        {
                            string sku = skuEntity.attribute;
                            skuEntity.attribute = strCode + ":" + iStart;
                            // A "~" is appended when the name clashes with a predefined sub-item
                            // label, which keeps the custom value distinct from that label.
                            if (rootobject.props.subItems != null && rootobject.props.subItems.Any((jsonSku.Subitem x) => x.label == skuEntity.skuName))
                            {
                                skuEntity.skuName += "~";
                            }
                            foreach (SkuPrice skuPrice4 in step.skupriceList)
                            {
                                List<string> listSkuAttr4 = skuPrice4.listSkuAttr;
                                if (listSkuAttr4.Any((string x) => x == sku))
                                {
                                    listSkuAttr4.Remove(sku);
                                    listSkuAttr4.Add(skuEntity.attribute);
                                }
                            }
                            // The new value is recorded under its code, so a later variant with
                            // the same name is matched by the dictionary branch instead of taking
                            // another number.
                            if (dicCode_Value.ContainsKey(strCode))
                            {
                                dicCode_Value[strCode].Add(new code_value
                                {
                                    code = strCode,
                                    tvalue = iStart.ToString(),
                                    tname = skuEntity.skuName
                                });
                            }
                            else
                            {
                                dicCode_Value.Add(strCode, new List<code_value>
                                {
                                    new code_value
                                    {
                                        code = strCode,
                                        tvalue = iStart.ToString(),
                                        tname = skuEntity.skuName
                                    }
                                });
                            }
                            iStart--;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns "" on success or "error:" plus the exception text. The totals come back through
        /// strPrice and strNum, which are set only when no exception occurs.
        /// </summary>
        public static string getTotalSku(ref List<string> listProp3, ref string strPrice, ref string strNum, BackgroundWorker bg, Json1.Rootobject obj0, bool bMin, List<string> lFood, List<string> listDeleteSku, bool bSkuPreSJM, Dictionary<string, List<string>> dicSimilar, bool bSkuAfterSJM, string title, string strHtml, string strDesc, bool bSJMB_SJ, bool bDesc_OnlyM, decimal iPriceJJ, bool bMinPriceRange, List<string> lTemp, string strVideo, string strArea, string shopcatid, jsonColor2.Rootobject jsonC, List<jsonSku.Rootobject> listSku, string userid, StepTranferEntity step, string outid, CsvIndex csvIndex, string strtempid, bool bDeleteSku, string testfile = "", int iDesc = 0, int bInt = 0, decimal deMin = 0m, decimal deMax = 100000m, string strStartT = "")
        {
            string strResult;
            try
            {
                List<string> listResult = new List<string>();
                int iNum = 0;

                decimal dePrice=default(decimal);
                string abcxxx = "";
                List<string> vvvv = new List<string>();
                // Progress is reported with percentage 100 and a message carrying the item id; the
                // same pattern marks the end of the variant step.
                bg.ReportProgress(100, step.itemid + "--开始组建SKU属性");
                // listResult, vvvv and abcxxx collect outputs from getSku that this method does
                // not return. listProp3 is passed on by ref, so the caller sees its changes.
                Helper2.getSku(bg, bMin, obj0, listDeleteSku, bDeleteSku, iPriceJJ, bMinPriceRange, step, jsonC, listSku, bSkuAfterSJM, bSkuPreSJM, dicSimilar, csvIndex, ref listResult, ref vvvv, ref listProp3, ref iNum, ref dePrice, bInt, ref abcxxx, deMin, deMax, false, false);
                bg.ReportProgress(100, step.itemid + "--组建SKU属性结束");
                // dePrice and iNum hold what getSku produced and are converted to text for the
                // caller.
                strPrice = dePrice.ToString();
                strNum = iNum.ToString();

                strResult = "";
            }
            catch (Exception ex)
            {
                // Any failure, including one inside getSku, is caught here, so this method does
                // not throw to its caller.
                strResult = "error:" + ex.ToString();
            }
            return strResult;
        }

    }
}
