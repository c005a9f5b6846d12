/*
 * Static helpers for the listing workflow, in three groups. The first group reads a category's
 * attribute form: a Rootobject whose uiConfig.items nest down through Item, Item1, Item2 and
 * Item3. Only sections whose comid is "props" are inspected, either to append default values for
 * required attributes or to judge the group "wrap_20000". Cek_ChildProps requests sub-attribute
 * data through getHtml_AddCookies and regex-parses it into the caller's SubProp_Item list.
 * SetFixPrice edits an item's variant lists in place, removing listed variants first and then
 * setting fixed prices on the price rows that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;
using DraroRo;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;
using Newtonsoft.Json;
using DraroRo.tb;
using System.Data.SQLite;
using LinqToDB.Mapping;
using LinqToDB;
using System.Security.Policy;
using Image = System.Drawing.Image;
using System.Drawing;
using ParameterExpression = System.Linq.Expressions.ParameterExpression;
using tbconfig;
public static partial class Helper
{
    /// <summary>
    /// 检查必填的属性
    /// </summary>
    public static List<string> Cek_EmptyProps(DraroRo.tb.Rootobject obj, List<string> listAttr)
    {
        // Labels collected in the first pass over a group and removed again once a default has
        // been appended for them.
        List<string> listZeroAttr = new List<string>();

        List<DraroRo.tb.Item1> listProp = new List<DraroRo.tb.Item1>();
        List<DraroRo.tb.Item1> listsaleProp = new List<DraroRo.tb.Item1>();
        List<DraroRo.tb.Color> tbColorList = new List<DraroRo.tb.Color>();

        // Walks the form tree, skipping any level whose items are null, and keeps every section
        // whose comid is "props".
        foreach (DraroRo.tb.Item item in obj.uiConfig.items)
        {
            if (item.items != null)
            {
                foreach (DraroRo.tb.Item1 subItem in item.items)
                {
                    if (subItem.items != null)
                    {
                        if (subItem.comid == "props")
                        {
                            listProp.Add(subItem);
                        }
                        if (subItem.comid == "saleProps")
                        {
                            listsaleProp.Add(subItem);
                        }



                        foreach (DraroRo.tb.Item2 k1 in subItem.items)
                        {
                            if (k1.groups != null)
                            {
                                foreach (DraroRo.tb.Group k2 in k1.groups)
                                {
                                    if (k2.colors != null)
                                        tbColorList.AddRange(k2.colors);
                                }
                            } 
                        }
                    }
                }
            }
        }

        // Each Item2 group is handled on its own with two passes: the first finds required
        // attributes that have no value yet, and the second fills them in.
        foreach (DraroRo.tb.Item1 subItem11 in listProp)
        {
            if (subItem11.items != null)
            {
                foreach (DraroRo.tb.Item2 k1 in subItem11.items)
                {
                     

                    if (k1.items != null)
                    {
                        bool b1 = false;
                        foreach (DraroRo.tb.Item3 k2 in k1.items)
                        {
                            // An attribute counts as unset when it is required, has options, no
                            // entry in listAttr is its id or starts with its id and ":", and its
                            // label does not contain "品牌". So id "p1" is not treated as set if
                            // listAttr holds only "p10:x".
                            if (k2.options != null && k2.required == true && listAttr.Any(x => x == k2.id || x.StartsWith(k2.id + ":")) == false && k2.label.Contains("品牌") == false)
                            {

                                b1 = true;
                                listZeroAttr.Add(k2.label);
                            }
                        }

                        // Every label added in the first pass also meets the second pass's
                        // conditions, so each one is removed again as its default is appended. If
                        // two attributes share a label, the first of them in the group receives
                        // the default.
                        if (b1)
                        {
                            foreach (DraroRo.tb.Item3 k2 in k1.items)
                            {
                                if (k2.options != null && k2.required == true && listZeroAttr.Contains(k2.label))
                                {
                                    // The default is the first option, written as "id:value"; for
                                    // example, id "p1" with options[0].value "v1" appends "p1:v1"
                                    // to the caller's listAttr, which the caller sees.
                                    listAttr.Add(k2.id + ":" + k2.options[0].value);
                                    listZeroAttr.Remove(k2.label);
                                }
                            }
                        }

                    }



                }
            }
        }

        // listAttr has been extended in place by this point, so callers read both the returned
        // labels and the grown list.
        return listZeroAttr;
    }
    /// <summary>
    /// Returns false only when the group "wrap_20000" holds a required attribute that has no custom
    /// entry and no option value of 29534. If no such group exists, it returns true.
    /// </summary>
    public static bool Cek_HaveOtherBrand(DraroRo.tb.Rootobject obj)
    {
        bool b1 = true;
        List<DraroRo.tb.Item1> listProp = new List<DraroRo.tb.Item1>();
        List<DraroRo.tb.Item1> listsaleProp = new List<DraroRo.tb.Item1>();
        List<DraroRo.tb.Color> tbColorList = new List<DraroRo.tb.Color>();

        foreach (DraroRo.tb.Item item in obj.uiConfig.items)
        {
            if (item.items != null)
            {
                foreach (DraroRo.tb.Item1 subItem in item.items)
                {
                    if (subItem.items != null)
                    {
                        if (subItem.comid == "props")
                        {
                            listProp.Add(subItem);
                        }
                        if (subItem.comid == "saleProps")
                        {
                            listsaleProp.Add(subItem);
                        }



                        foreach (DraroRo.tb.Item2 k1 in subItem.items)
                        {
                            if (k1.groups != null)
                            {
                                foreach (DraroRo.tb.Group k2 in k1.groups)
                                {
                                    if (k2.colors != null)
                                        tbColorList.AddRange(k2.colors);
                                }
                            }
                        }
                    }
                }
            }
        }

        // The flag is cleared once an attribute of "wrap_20000" has been judged. It is only
        // checked at the start of each props section, so every attribute in the current section is
        // still evaluated, and the last one decides b1.
        bool bWaiPin = true;
        foreach (DraroRo.tb.Item1 subItem11 in listProp)
        {

            if (bWaiPin == false)
                break;

            if (subItem11.items != null)
            {
                foreach (DraroRo.tb.Item2 k1 in subItem11.items)
                {

                    if (k1.id == "wrap_20000")
                    {
                        if (k1.items != null)
                        {
                            foreach (DraroRo.tb.Item3 k2 in k1.items)
                            {
                                if (k2.required == true)
                                {

                                    // A required attribute offering option value 29534 yields
                                    // true, and continue skips the custom and required tests below
                                    // for that attribute.
                                    if (k2.options != null && k2.options.Any(x => ((object)x.value).ToString() == "29534"))
                                    {
                                        b1 = true;
                                        bWaiPin = false;
                                        continue;
                                    }




                                }
                                // Required with a custom entry, or not required, yields true.
                                // Required without either yields false.
                                if (k2.required == true && k2.custom != null)
                                {
                                    b1 = true;
                                    bWaiPin = false;
                                }
                                else if (k2.required == false)
                                {
                                    b1 = true;
                                    bWaiPin = false;
                                }
                                else if (k2.required == true)
                                {
                                    b1 = false;
                                    bWaiPin = false;
                                }
                            }
                        }
                    }
                }
            }
        }


        return b1;
    }


    /// <summary>
    /// Appends sub-attribute entries to listSubItem and never clears it, so repeated calls add
    /// duplicates. There are three sources: one request per async datum in listAnsy, and two fixed
    /// requests for pid 20000.
    /// </summary>
    public static void Cek_ChildProps(string global_catid, string strHtml, ref List<SubProp_Item> listSubItem, List<DraroRo.tbAnsy.Rootobject> listAnsy)
    {

        string bid = global_catid;
        // Stripping newlines, spaces, tabs and carriage returns lets the regexes match compact
        // JSON without allowing for whitespace. Spaces inside labels are lost as well.
        string strNoEnterHtml = strHtml.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

        // Group 1 is the numeric prop id, group 2 is a label of up to 21 characters, group 5 is
        // the required flag, and group 8 is the body of the options array. The (?!"id") lookaheads
        // keep a match from running into the next property object.
        Regex reg1 = new Regex("\"id\":\"prop_(\\d+)\",\"label\":\"(.[^\"]{0,20})\"(.((?!\"id\").){0,1000})required\":(false|true)(.((?!\"id\").){1,500})options\":\\[(.[^\\]]{1,20000})\\]");
        // Captures each option's numeric value in group 1 and its text in group 2 from within one
        // options body.
        Regex reg4 = new Regex("\"value\":\"(\\d+)\",\"text\":\"(.[^\"]{0,20})\"");

        if (listAnsy != null)
        {
            foreach (DraroRo.tbAnsy.Rootobject RootObj in listAnsy)
            {
                if (RootObj.data != null)
                {
                    foreach (DraroRo.tbAnsy.Datum datum in RootObj.data)
                    {
                        if (datum.async != null)
                        {
                            // Waits 100 ms before each request, so consecutive requests to the
                            // marketplace are spaced apart.
                            Thread.Sleep(100);


                            // The category id, together with the datum's subProps pid and vid,
                            // selects which sub-attribute form the endpoint returns.
                            string url = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId="
          + bid + "&pid=" + datum.async.subProps.param.pid + "&vid=" + datum.async.subProps.param.vid + "&module=subProps";

                            string strHtml3 = Helper.getHtml_AddCookies(url);
                            string nohtml = strHtml3.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                            foreach (Match item in reg1.Matches(nohtml))
                            {
                                string valname = item.Groups[2].Value;
                                string valcode = item.Groups[1].Value;

                                // Group 8 of reg1 holds only this property's options, so reg4
                                // matches stay scoped to it.
                                string scrPart = item.Groups[8].Value;

                                foreach (Match item1 in reg4.Matches(scrPart))
                                {
                                    // One entry per option: parentid is "prop_" plus the datum's
                                    // value, and code carries the "prop_" prefix.
                                    listSubItem.Add(new SubProp_Item()
                                  {
                                      parentid = "prop_" + datum.value,
                                      name = valname,
                                      code = "prop_" + valcode,

                                      valuename = item1.Groups[2].Value,
                                      valuecode = item1.Groups[1].Value
                                  });
                                }


                                // The test runs on the raw response, so one occurrence of "custom"
                                // anywhere adds a custom entry for every matched property. This
                                // entry's code has no "prop_" prefix.
                                if (strHtml3.Contains("custom"))
                                {
                                    listSubItem.Add(new SubProp_Item()
                                    {
                                        parentid = "prop_" + datum.value,
                                        name = valname,
                                        code = valcode,

                                        valuename = valname,
                                        valuecode = valcode,
                                        bCustom = true
                                    });

                                }



                            }

                        }
                    }
                }
            }
        }

        Thread.Sleep(100);
        //------------------------------------------------
        string strHtmlChild = Helper.getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId="
            + bid + "&pid=20000&data={%22value%22%3A%22-1%22%2C%22text%22%3A%22other%22}&module=subProps");
        // Captures every id and label pair in the response to the request for pid 20000 with value
        // -1, text "other".
        Regex r1 = new Regex("\"id\":\"(.[^\"]{0,20})\",\"label\":\"(.[^\"]{0,20})\",");
        foreach (Match item in r1.Matches(strHtmlChild.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "")))
        {
            string p = "20000";
            string c = "20000";

            string valname = item.Groups[2].Value;
            string valcode = item.Groups[1].Value;

            // Entries are added only when the whole response mentions "custom". Name and code are
            // fixed to "20000", and the matched id and label become the value fields.
            if (strHtmlChild.Contains("custom"))
            {
                listSubItem.Add(new SubProp_Item()
                {
                    parentid = "20000",
                    name = p,
                    code = c,
                    valuename = valname,
                    valuecode = valcode,
                    bCustom = true
                });
            }
        }


        Thread.Sleep(100);
        //------------------------------------------------
        string strHtmlChild1 = Helper.getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId="
            + bid + "&pid=20000&vid=29534&module=subProps");
        Regex r2 = new Regex("\"id\":\"(.[^\"]{0,20})\",\"label\":\"(.[^\"]{0,20})\",");
        foreach (Match item in r2.Matches(strHtmlChild1.Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "")))
        {
            string p = "20000";
            string c = "20000";

            string valname = item.Groups[2].Value;
            string valcode = item.Groups[1].Value;

            if (strHtmlChild1.Contains("custom"))
            {
                // Same parsing for the request with vid 29534, except that parentid is
                // "prop_29534".
                listSubItem.Add(new SubProp_Item()
                {
                    parentid = "prop_29534",
                    name = p,
                    code = c,
                    valuename = valname,
                    valuecode = valcode,
                    bCustom = true
                });
            }
        }
    }

    /// <summary>
    /// Looks up the category's stored property rows in SQL Server or in SQLite, depending on
    /// bSqlite_client, then calls CSV_Check_Pre for the same category id.
    /// </summary>
    public static void PropCheck(string strCID)
    {
        // The lambdas capture the category id through this anonymous object.
        var cidP = new { strCID = strCID };
        if (bSqlite_client == false)
        {
            if (db.PropNameCode.Where(x => x.PCatetoryId == cidP.strCID).ToList().Count != 0)
            {
                var findObjs = db.PropNameCode.Where(x => x.PCatetoryId == cidP.strCID && x.PropType == "color").ToList();
            }
        }
        else
        {
            if (db_sqlite.PropNameCode_sqlite.Where(x => x.PCatetoryId == cidP.strCID).ToList().Count != 0)
            {
                var findObjs = db_sqlite.PropNameCode_sqlite.Where(x => x.PCatetoryId == cidP.strCID && x.PropType == "color").ToList();
            }
        }

        int k1 = 0;
        bool b1 = false;

        // Both ref arguments start at zero and false, and their values after the call are not read
        // here.
        CSV_Check_Pre(cidP.strCID, ref k1, ref b1);
    }
    /// <summary>
    /// Gathers the "props" sections of the form. Any exception while walking the tree is swallowed.
    /// </summary>
    public static void Get_Check_NecessageProp(DraroRo.tb.Rootobject obj)
    {
        List<DraroRo.tb.Item1> listProp = new List<DraroRo.tb.Item1>();

        try
        {
            foreach (DraroRo.tb.Item item in obj.uiConfig.items)
            {
                if (item.items != null)
                {
                    foreach (DraroRo.tb.Item1 subItem in item.items)
                    {
                        if (subItem.comid == "props")
                        {
                            listProp.Add(subItem);
                        }
                    }
                }
            }



        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Each entry in the two string lists is matched against an item by substring. Deletion runs
    /// before pricing, so removed variants receive no price. Any exception is swallowed, and
    /// changes made before it remain in place.
    /// </summary>
    public static void SetFixPrice(List<string> priceListSku, List<string> ListDelete, StepTranferEntity ItemEntity)
    {
        try
        {
            // A variant is deleted when an entry contains both the item id and "-:" followed by
            // the variant's skuName_Old.
            if (ListDelete != null && ListDelete.Count > 0)  //删除的
            {
                foreach (List<SkuEntity> ListItem in ItemEntity.skulist_all)
                {
                    // Attributes are collected first and removed afterwards, because removing from
                    // ListItem while enumerating it with foreach would throw.
                    List<string> deleteAttr = new List<string>();
                    foreach (SkuEntity sub in ListItem)
                    {
                        if (ListDelete.Any(x => x.Contains(ItemEntity.itemid) && x.Contains("-:" + sub.skuName_Old)))
                        {
                            deleteAttr.Add(sub.attribute);
                        }
                    }

                    foreach (string sub in deleteAttr)
                    {
                        // Each removed attribute also drops every price row whose listSkuAttr
                        // contains it, so no price row refers to a deleted variant.
                        ListItem.RemoveAll(x => x.attribute == sub);

                        ItemEntity.skupriceList.RemoveAll(x => x.listSkuAttr.Any(y => y == sub));
                    }
                }
            }
            if (priceListSku != null && priceListSku.Count > 0)
            {
                foreach (List<SkuEntity> ListItem in ItemEntity.skulist_all)
                {
                    List<string> fixPriceAttr = new List<string>();
                    foreach (SkuEntity sub in ListItem)
                    {
                        // An entry applies when it contains "itemid:skuName_Old", or when it
                        // contains both "itemid:属性" and "-:skuName_Old:". The item id is also
                        // matched by substring, so "12" matches "123:...".
                        if (priceListSku.Any(x => x.Contains(ItemEntity.itemid + ":" + sub.skuName_Old) || x.Contains(ItemEntity.itemid + ":属性") && x.Contains("-:" + sub.skuName_Old + ":")))
                        {
                            foreach (SkuPrice subPrice in ItemEntity.skupriceList)
                            {
                                if (subPrice.listSkuAttr.Any(x => x == sub.attribute))
                                {
                                    try
                                    {
                                        // The lookup repeats the test but accepts ":skuName_Old:"
                                        // without the "-", and the first matching entry wins.
                                        // Splitting on ':' with empty parts dropped leaves the
                                        // price as the last field.
                                        string[] a1 = priceListSku.First(x => x.Contains(ItemEntity.itemid + ":" + sub.skuName_Old) || x.Contains(ItemEntity.itemid + ":属性") && x.Contains(":" + sub.skuName_Old + ":")).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                        // For example, "123:Red:59.9" splits into "123", "Red" and
                                        // "59.9", so fixPrice becomes "59.9" on every price row
                                        // that includes the variant's attribute. If the lookup
                                        // fails, that row is skipped.
                                        subPrice.fixPrice = a1[a1.Length - 1];
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
             
        }
        catch (Exception ex)
        {
        }
    }
}
