/*
 * Rewrites a listing's variant dimensions and price rows in place so that their "key:value"
 * attribute strings fit the option configuration tree in obj. CSV_Check_FromUrl1 first flattens
 * that tree into sale groups, property groups and a colour list. It then deletes entries matched
 * by keyword, stamps fixed prices, and adds dimensions that the configuration offers but the
 * listing lacks. Its main pass gives every entry one of three things: a matched option value, a
 * fresh negative value from a shared countdown, or an "alias" or "~" suffix on its name. Price
 * rows are always updated before the entry so that both keep pointing at the same string. Finally
 * it drops every key the pass did not accept and returns the similar-name records, the
 * custom-colour flag, the advanced countdown and a group id through its ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DraroRo;

public static partial class Helper
{   
    /// <summary>
    /// Works directly on ItemEntity.skulist_all and ItemEntity.skupriceList. skulist_all holds one
    /// list of SkuEntity per dimension. Each price row's listSkuAttr holds one attribute string per
    /// dimension, so adding or renaming an attribute must touch both sides. priceListSku entries
    /// are read as a name followed by colon-separated parts ending in a price. ListDelete holds
    /// keywords tested against skuName. dicSkuName_Similar maps an old variant name to other names,
    /// and a record is built for each of those names. iStart is read and moved only when
    /// bTranferCustom and the custom-colour flag both hold.
    /// </summary>
    public static void CSV_Check_FromUrl1(List<string> priceListSku, List<string> ListDelete, List<SubProp_Item> listSubItem, DraroRo.tb.Rootobject obj, Dictionary<string, List<string>> dicSkuName_Similar, ref List<Sku_Name_Similar> listSiliar, ref StepTranferEntity ItemEntity, ref bool bCustomColor, ref int iStart, ref string CM_Group, bool bTranferCustom = false)
    {
        // Any exception that escapes the steps below lands in the outer catch, which reports it in
        // message boxes and returns. Whatever was already changed in ItemEntity and in the ref
        // parameters before the failure stays changed, because every step edits those objects in
        // place.
        try
        {
            var itemid = ItemEntity.itemid;
            string catid = ItemEntity.catid;

            #region 规格转换
            // listProps collects configuration nodes whose comid is "props". listSale collects
            // nodes whose comid is "saleProps", and the main pass matches non-colour entries
            // against those groups, their items and their options.
            List<DraroRo.tb.Item1> listProps = new List<DraroRo.tb.Item1>();
            List<DraroRo.tb.Item1> listSale = new List<DraroRo.tb.Item1>();

            // listColor gathers every colour the configuration offers, from group colour lists and
            // from sku_color options. bColorAlias records that some child of a collected node
            // carries an alias. bCustom records that a node labelled with 颜色 and with a non-null
            // custom field was seen. Together the two flags choose the branch for every 1627207
            // entry in the main pass.
            List<DraroRo.tb.Color> listColor = new List<DraroRo.tb.Color>();
            bool bColorAlias = false;
            bool bCustom = false;
            // The walk goes exactly two levels below obj.uiConfig.items and only descends where
            // items is non-null. Any exception here is swallowed, so the lists and flags keep what
            // was collected before the failure and the method carries on with them.
            try
            {

                foreach (var Item in obj.uiConfig.items)
                {
                    if (Item.items != null)
                    {
                        foreach (var sItem in Item.items)
                        {
                            if (sItem.items != null)
                            {
                                // Nodes are sorted by comid alone. A node whose comid is neither
                                // value is still scanned below for colours and aliases.
                                if (sItem.comid == "props")
                                    listProps.Add(sItem);
                                if (sItem.comid == "saleProps")
                                    listSale.Add(sItem);
                                
                                if (sItem.items != null)
                                {
                                    // Any child with a non-null alias sets the flag, whether or
                                    // not it is a colour child. Once set, the flag stays set for
                                    // every colour decision in this call.
                                    if (sItem.items.Any(m => m.alias != null))
                                    {
                                        bColorAlias = true;
                                    }
                                }
                                foreach (var subItem in sItem.items)
                                {
                                    if (subItem.groups != null)
                                    {
                                        foreach (var group in subItem.groups)
                                        {

                                            if (group.colors != null)
                                            {

                                                // Colours from every group are appended even when
                                                // the node's label does not contain 颜色; the label
                                                // test only decides bCustom. Duplicates are kept,
                                                // which does not matter because later lookups use
                                                // First or Any.
                                                listColor.AddRange(group.colors);
                                                if (subItem.custom != null && subItem.label.Contains("颜色"))
                                                {
                                                    bCustom = true;
                                                }
                                            }
                                        }

                                    }
                                }
                                // Nodes whose id, rather than comid, is "saleProps" are scanned a
                                // second time for sku_color options. Each option value is turned
                                // into a string so it can later be joined after "1627207:".
                                if (sItem.id == "saleProps")
                                {
                                    if (sItem.items != null)
                                    {
                                        foreach (var simg in sItem.items)
                                        {
                                            if (simg.type == "sku_color" && simg.options != null)
                                            {
                                                foreach (var so in simg.options)
                                                {
                                                    listColor.Add(new DraroRo.tb.Color() { text = so.text, value = so.value.ToString() });
                                                    // bCustom is set inside the option loop. A
                                                    // colour-labelled custom node with no options
                                                    // therefore never sets it through this path.
                                                    if (simg.custom != null && simg.label.Contains("颜色"))
                                                    {
                                                        bCustom = true;
                                                    }
                                                }

                                            }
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
            #endregion
            //判断是否要删除规格 ListDelete 是老数据规格的关键词列表 只要属性名包含规定关键词 就删除这个属性
            if (ListDelete.Count > 0)
            {
                // Deletion works by substring: an entry goes when its skuName contains any
                // keyword, so keyword "ab" removes an entry named "xabc". Its attribute is also
                // used to drop every price row containing it, so those variant combinations
                // disappear entirely rather than keeping a dangling value.
                foreach (var model in ItemEntity.skulist_all)
                {
                    var subModel = model;
                    // Attributes to delete are gathered first and removed afterwards. Removing
                    // from model while the foreach above is enumerating it would throw.
                    List<string> listDelete = new List<string>();
                    foreach (var sub in subModel)
                    {
                        if (ListDelete.Any(m => sub.skuName.Contains(m)))
                        {
                            listDelete.Add(sub.attribute);
                        }
                    }
                    foreach (var sub in listDelete)
                    {
                        // RemoveAll works on the attribute string, so any other entry in the same
                        // dimension carrying the same string is removed too.
                        model.RemoveAll(m => m.attribute == sub);
                        ItemEntity.skupriceList.RemoveAll(m => m.listSkuAttr.Contains(sub));
                    }
                }
            }
          

            // A priceListSku entry applies when the part before its first colon equals an entry's
            // name. Every price row containing that entry's attribute then gets the entry's last
            // non-empty colon-separated part as fixPrice. For "Size::25", the key is "Size" and
            // the non-empty parts are "Size" and "25", so fixPrice becomes "25".
            if (priceListSku.Count > 0)
            {
                //overProps规格处理 对数据进行处理
                foreach (var model in ItemEntity.skulist_all)
                {
                    foreach (var sub in model)
                    {
                        if (priceListSku.Any(m => m.Split(new char[] { ':' })[0] == sub.name))
                        {
                            foreach (var item in ItemEntity.skupriceList)
                            {
                                if (item.listSkuAttr.Any(m => m == sub.attribute))
                                {
                                    try
                                    {
                                        // Only the first priceListSku entry with that name is
                                        // used. When entries from several dimensions of one row
                                        // match, each assignment overwrites fixPrice, so the
                                        // dimension visited last wins. A failure while splitting
                                        // leaves that row's fixPrice as it was.
                                        string[] arrPrice = priceListSku.First(m => m.Split(new char[] { ':' })[0] == sub.name).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                        item.fixPrice = arrPrice[arrPrice.Length - 1];
                                    }
                                    catch { }
                                }
                            }
                        }

                    }
                }
            }


            // iStep is the countdown for the negative placeholder values handed out in the main
            // pass. Each use decrements it before building the value, so the first value issued is
            // -10001 unless the custom-transfer step below sets a lower start.
            int iStep = -10000;
            // The custom-colour flag goes back to the caller whether or not bTranferCustom is set.
            bCustomColor = bCustom;
            // Both flags must hold. They are plain bools, so the non-short-circuit & gives the
            // same result as &&.
            if (bTranferCustom & bCustomColor)
            {
                //先把属性中自实验属性改动
                foreach (var model in ItemEntity.skulist_all)
                {

                    foreach (var sub in model)
                    {
                        // Any attribute containing 1627207 anywhere, in its key or its value, is
                        // handled here. Each one gets its own key plus the next lower iStart. For
                        // example, with iStart at 0, two such entries become key:-1 and key:-2,
                        // and iStart is left at -2 for the caller's next call.
                        if (sub.attribute.Contains("1627207"))
                        {
                            // Rows are collected using the old attribute before sub.attribute
                            // changes. In the other order no rows would be found, and the rows
                            // would keep a value that no entry carries any more. Every rewrite in
                            // this method follows the same order.
                            List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                            iStart -= 1;
                            // The key is the part before the first colon of the entry's own
                            // attribute, so an unusual key that merely contains 1627207 is kept as
                            // it was.
                            string strCheck_new = sub.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0] + ":" + iStart;
                            foreach (var item in listCheck)
                            {
                                for (int i = 0; i < item.listSkuAttr.Count; i++)
                                {
                                    if (item.listSkuAttr[i] == sub.attribute)
                                    {
                                        item.listSkuAttr[i] = strCheck_new;
                                    }
                                }
                            }
                            sub.attribute = strCheck_new;
                            // The "~" suffix changes only skuName. skuName_Old, which most later
                            // lookups use, is untouched.
                            sub.skuName += "~";
                        }
                    }
                }
                // The main pass continues just below iStart so that its placeholder values never
                // repeat the ones handed out above. With iStart at -2, iStep becomes -3 and the
                // first main-pass value is -4.
                iStep = iStart - 1;
            }

            // listPropsString collects the attribute keys the main pass accepts. At the end, any
            // key of the first price row that is missing from this list is stripped from
            // everything.
            List<string> listPropsString = new List<string>();

            // listNew buffers the similar-name records and is added to listSiliar only after the
            // whole pass, so a failure inside the pass leaves listSiliar untouched.
            List<Sku_Name_Similar> listNew = new List<Sku_Name_Similar>();


            if (listColor != null && listColor.Count > 0)
            {

                // This runs when the configuration has colours but no dimension is named 颜色. It
                // adds a one-entry colour dimension built from the first colour with non-empty
                // text, and appends that attribute to every price row so each row still has one
                // value per dimension. If no colour has non-empty text, First throws and the outer
                // catch ends the method. Nothing is added when skulist_all is empty.
                if (!ItemEntity.skulist_all.Any(m => m.Any(p => p.name == "颜色")) && ItemEntity.skulist_all.Count > 0)
                {
                    DraroRo.tb.Color color1 = listColor.First(m => m.text.Length > 0);
                    string strCheck = "1627207:" + color1.value;
                    ItemEntity.skulist_all.Add(new List<SkuEntity>() { new SkuEntity() { name = "颜色", attribute = strCheck, skuName = color1.text ?? "" } });
                    foreach (var skup in ItemEntity.skupriceList)
                    {
                        skup.listSkuAttr.Add(strCheck);
                    }
                }
            }

            if (listSale.Count > 0)
            {
                // Only the first sale group is checked for a prop_69 item. The new dimension's key
                // is that id without "prop_", its name is the item's label, and its value text is
                // "1" followed by the first unit text, or empty when that lookup fails.
                if (listSale[0].items.Any(m => m.id == "prop_69"))
                {
                    string strattr = listSale[0].items.First(m => m.id == "prop_69").id.Replace("prop_", "");
                    string strName = listSale[0].items.First(m => m.id == "prop_69").label;
                    string strvalue = "";
                    try
                    {
                        strvalue = "1" + listSale[0].items.First(m => m.id == "prop_69").taoSir.units[0].text;
                    }
                    catch
                    {

                    }
                    // The presence test is a substring test, so any attribute containing "69" in
                    // either its key or its value blocks the addition. When the dimension is
                    // added, it uses the fixed value -9999, and that attribute is appended to
                    // every price row.
                    if (!ItemEntity.skulist_all.Any(m => m.Any(s => s.attribute.Contains(strattr))) && !ItemEntity.skulist_all.Any(m => m.Any(s => s.attribute.Contains("69"))) && ItemEntity.skulist_all.Count > 0)
                    {
                        string strCheck = strattr + ":" + "-9999";
                        ItemEntity.skulist_all.Add(new List<SkuEntity>() { new SkuEntity() { name = strName, attribute = strCheck, skuName = strvalue ?? "" } });
                        foreach (var skup in ItemEntity.skupriceList)
                        {
                            skup.listSkuAttr.Add(strCheck);
                        }
                    }

                }
            }
            // Every sale-group item without a comid whose key appears in no attribute gets its own
            // dimension, built from its first option. The option text becomes both skuName and
            // skuName_Old, and the attribute is appended to every row. Items without options are
            // skipped. The test is again by substring, so key "20" counts as present if any
            // attribute contains "20".
            if (listSale.Count > 0)
            {
                foreach (var LS in listSale)
                {
                    foreach (var sub in LS.items)
                    {
                        if (sub.comid == null)
                        {
                            string strcode5 = sub.id.Replace("prop_", "");
                            if (!ItemEntity.skulist_all.Any(m => m.Any(s => s.attribute.Contains(strcode5))) && ItemEntity.skulist_all.Count > 0 && sub.options != null && sub.options.Length > 0)
                            {
                                string strCheck = strcode5 + ":" + sub.options[0].value;
                                ItemEntity.skulist_all.Add(new List<SkuEntity>() { new SkuEntity() { name = sub.label, attribute = strCheck, skuName_Old = sub.options[0].text ?? "", skuName = sub.options[0].text ?? "" } });
                                foreach (var skup in ItemEntity.skupriceList)
                                {
                                    skup.listSkuAttr.Add(strCheck);
                                }
                            }
                        }
                    }
                }
            }





            // Main pass, one dimension at a time. strGroupID is reset for each dimension, so the
            // group found in one dimension never carries over to the next.
            foreach (var model in ItemEntity.skulist_all)
            {
                string strGroupID = "";
                foreach (var sub in model)
                {
                    // A failure on one entry is swallowed and only that entry is left as it
                    // stands. Rows and fields it had already rewritten before the failure keep
                    // their new values.
                    try
                    {
                        // Colour entries always have 1627207 accepted, and then exactly one branch
                        // decides their value. Name matching strips spaces and ignores case, so
                        // skuName_Old "Navy Blue" matches colour text "navyblue".
                        if (sub.attribute.Contains("1627207"))
                        {
                            if (!listPropsString.Contains("1627207"))
                            {
                                listPropsString.Add("1627207");
                            }
                            //表示该模块为客制化修改颜色 但是平台颜色属性仍然存在
                            if (bCustom && ItemEntity.bTmall && !listColor.Any(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase)))
                            {
                                iStep -= 1;
                                // With iStep at -10000, the first such entry becomes
                                // "1627207:-10001" and the next one "1627207:-10002".
                                string strCheck_new = "1627207:" + iStep;
                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                foreach (var item in listCheck)
                                {
                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                    {
                                        if (item.listSkuAttr[i] == sub.attribute)
                                        {
                                            item.listSkuAttr[i] = strCheck_new;
                                        }
                                    }
                                }
                             
                                sub.attribute = strCheck_new;
                                // One record is added per similar name, with the new attribute as
                                // both OAttribute and NValue, so each renamed name can be tied to
                                // the placeholder value.
                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                {
                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                    {
                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                    }
                                }


                            }//表示该模块不是客制化颜色但颜色属性存在
                            else if (!bCustom && !bColorAlias && ItemEntity.bTmall )
                            {
                                // Standard colours on bTmall: the entry takes the value of the
                                // colour whose text matches skuName_Old. When none matches, the
                                // fallbacks below pick a colour whose first character appears in
                                // skuName, or else the first colour.
                                DraroRo.tb.Color color1 =  listColor.FirstOrDefault(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase));
                                if (color1 == null)
                                {
                                    color1 = listColor.FirstOrDefault(m => sub.skuName.ToCharArray().ToList().Contains(m.text[0]));
                                }
                                if (color1 == null)
                                {
                                    color1 = listColor.First();
                                }
                                // remarks is skuName with the colour text and all spaces removed.
                                // For example, "Red 38" with colour "Red" gives "38", while
                                // skuName2 keeps "Red".
                                sub.remarks = sub.skuName.Replace(color1.text,"").Replace(" ","");
                                // A remark that measures over 16 by GetRealLength is cut down to
                                // its tail. Characters are prepended from the end until the kept
                                // part measures at least 15. For a 20-character remark whose
                                // characters each measure 1, the last 15 characters are kept.
                                if (GetRealLength(sub.remarks) > 16)
                                {
                                    string strNot = "";
                                    char[] arrRemarks = sub.remarks.ToCharArray();
                                    for (int k = arrRemarks.Length - 1; k >= 0; k--)
                                    {
                                        if (GetRealLength(strNot) >= 15)
                                        {
                                            break;
                                        }
                                        strNot = arrRemarks[k] + strNot;
                                    }
                                    sub.remarks = strNot;
                                }


                                sub.skuName2 = color1.text;
                             
                                // The new value is the matched colour's own value, so entries
                                // whose names only differ by spaces or case end up sharing one
                                // attribute.
                                string strCheck = "1627207:" + color1.value;
                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                foreach (var item in listCheck)
                                {
                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                    {
                                        if (item.listSkuAttr[i] == sub.attribute)
                                        {
                                            item.listSkuAttr[i] = strCheck;
                                        }
                                    }
                                }
                                sub.attribute = strCheck;

                            }

                            else if (!bCustom & bColorAlias && ItemEntity.bTmall && listColor.Any(m => m.text.Length > 0))
                            {
                                // Aliased colours on bTmall with no custom node: every colour
                                // entry maps to the first colour with text, and "alias" is
                                // appended to skuName. All such entries in the dimension therefore
                                // share one attribute value, and only their names still tell them
                                // apart.
                                DraroRo.tb.Color color1 =  listColor.First(m => m.text.Length > 0);
                                string strCheck = "1627207:" + color1.value;
                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                foreach (var item in listCheck)
                                {
                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                    {
                                        if (item.listSkuAttr[i] == sub.attribute)
                                        {
                                            item.listSkuAttr[i] = strCheck;
                                        }
                                    }
                                }
                                sub.attribute = strCheck;
                                sub.skuName = sub.skuName + "alias";
                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                {
                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                    {
                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck, NName = item, NValue = strCheck });
                                    }
                                }
                            }

                            else if (listColor.Any(m => m.text.Length > 0))
                            {
                                
                                if (bCustom && ItemEntity.bTmall && !listColor.Any(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase)))
                                {
                                    iStep -= 1;
                                    string strCheck_new = "1627207:" + iStep;
                                    List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                    foreach (var item in listCheck)
                                    {
                                        for (int i = 0; i < item.listSkuAttr.Count; i++)
                                        {
                                            if (item.listSkuAttr[i] == sub.attribute)
                                            {
                                                item.listSkuAttr[i] = strCheck_new;
                                            }
                                        }
                                    }
                                    sub.attribute = strCheck_new;
                                    if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                    {
                                        foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                        {
                                            listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                        }
                                    }
                                }
                                else
                                {
                                    if (!bColorAlias)
                                    {
                                        // This uses the same space- and case-insensitive match as
                                        // above. A name with no matching colour throws here, and
                                        // the per-entry catch leaves it unchanged.
                                        DraroRo.tb.Color color1 = listColor.First(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase));
                                        sub.remarks = sub.skuName.Replace(color1.text, "").Replace(" ", "");
                                        if (GetRealLength(sub.remarks) > 16)
                                        {
                                            string strNot = "";
                                            char[] arrRemarks = sub.remarks.ToCharArray();
                                            for (int k = arrRemarks.Length - 1; k >= 0; k--)
                                            {
                                                if (GetRealLength(strNot) >= 15)
                                                {
                                                    break;
                                                }
                                                strNot = arrRemarks[k] + strNot;
                                            }
                                            sub.remarks = strNot;
                                        }
                                        sub.skuName2 = color1.text;
                                        // For each similar name, the colour text, with and without
                                        // a trailing space, is removed to form the remark, which
                                        // is then cut by the same tail rule. For example, skuName2
                                        // "Red" and similar name "Red XL" give remark "XL". The
                                        // record uses skuName2 as OName and the unchanged
                                        // attribute as its value.
                                        if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                        {
                                            foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                            {
                                                string strRemarks = item;
                                                try
                                                {
                                                    strRemarks = item.Replace(sub.skuName2 + " ", "").Replace(sub.skuName2, "");
                                                }
                                                catch
                                                {
                                                }
                                                if (GetRealLength(strRemarks) > 16)
                                                {
                                                    string strShort = "";
                                                    char[] arrSimilar = strRemarks.ToCharArray();
                                                    for (int k = arrSimilar.Length - 1; k >= 0; k--)
                                                    {
                                                        if (GetRealLength(strShort) >= 15)
                                                        {
                                                            break;
                                                        }
                                                        strShort = arrSimilar[k] + strShort;
                                                    }
                                                    strRemarks = strShort;
                                                }
                                                listNew.Add(new Sku_Name_Similar() { NRemarks = strRemarks, OName = sub.skuName2, OAttribute = sub.attribute, NName = strRemarks, NValue = sub.attribute });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sub.skuName = sub.skuName + "alias";
                                    }
                                    // This lookup uses the current skuName, which may now end in
                                    // "alias", so it only finds dictionary keys stored in that
                                    // form.
                                    if (dicSkuName_Similar.ContainsKey(sub.skuName))
                                    {
                                        foreach (var item in dicSkuName_Similar[sub.skuName])
                                        {
                                            listNew.Add(new Sku_Name_Similar() { OName = sub.skuName, OAttribute = sub.attribute, NName = item, NValue = sub.attribute });
                                        }
                                    }
                                }
                               
                            }
                            else if (!listColor.Any(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase)))
                            {
                                iStep -= 1;
                                string strCheck_new = "1627207:" + iStep;
                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                foreach (var item in listCheck)
                                {
                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                    {
                                        if (item.listSkuAttr[i] == sub.attribute)
                                        {
                                            item.listSkuAttr[i] = strCheck_new;
                                        }
                                    }
                                }
                                sub.attribute = strCheck_new;
                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                {
                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                    {
                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                    }
                                }
                            }
                            else if (!listColor.Any(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase)) & bColorAlias)
                            {
                                sub.skuName = sub.skuName + "alias";
                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                {
                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                    {
                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = sub.attribute, NName = item, NValue = sub.attribute });
                                    }
                                }
                            }



                            else if (!listColor.Any(m => string.Equals(m.text.Replace(" ", "").ToString(), sub.skuName_Old.Replace(" ", "").ToString(), StringComparison.OrdinalIgnoreCase)))
                            {
                                iStep -= 1;
                                string strCheck_new = "1627207:" + iStep;
                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                foreach (var item in listCheck)
                                {
                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                    {
                                        if (item.listSkuAttr[i] == sub.attribute)
                                        {
                                            item.listSkuAttr[i] = strCheck_new;
                                        }
                                    }
                                }
                                sub.attribute = strCheck_new;
                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                {
                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                    {
                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                    }
                                }
                            }
                        }

                        else if (listSale.Any(m => m.items.Any(mk => (mk.alias != null && sub.skuName.Contains(mk.alias)) | (mk.values != null && mk.values.Any(ms => (ms.alias != null && sub.skuName.Contains(ms.alias)))))))
                        {
                            if (!listPropsString.Contains(sub.attribute.Split(new char[] { ':' })[0]))
                            {
                                listPropsString.Add(sub.attribute.Split(new char[] { ':' })[0]);
                            }
                            // item1 is the first matching group, but i1 only looks at item-level
                            // aliases. A match found through a value alias alone leaves i1 null,
                            // so the entry's key is accepted and nothing else changes.
                            DraroRo.tb.Item1 item1 = listSale.First(m => m.items.Any(mk => (mk.alias != null && sub.skuName.Contains(mk.alias)) | (mk.values != null && mk.values.Any(ms => (ms.alias != null && sub.skuName.Contains(ms.alias))))));
                            DraroRo.tb.Item2 i1 = item1.items.FirstOrDefault(m => m.alias != null && sub.skuName.Contains(m.alias));
                            if (i1 != null)
                            {
                                if (i1.items != null)
                                {
                                    try
                                    {
                                        // Children without options are discarded from i1.items
                                        // itself. The configuration object is therefore changed
                                        // for every later entry and later call that reads it.
                                        i1.items = i1.items.Where(m => m.options != null).ToArray();
                                        // Children without a comid decide the group: the entry
                                        // keeps its attribute, and strGroupID becomes that child's
                                        // id, except for an entry named 均码, which never sets the
                                        // group. An option whose alias is not in skuName makes
                                        // First throw, which sends the entry to the catch below.
                                        if (i1.items.Any(m => m.comid == null))
                                        {
                                            DraroRo.tb.Item3 item3 = i1.items.First(m => m.comid == null);
                                            DraroRo.tb.Option3 opt = item3.options.First(m => sub.skuName.Contains(m.alias));
                                            if (sub.skuName != "均码")
                                            {
                                                strGroupID = item3.id;
                                            }
                                        }
                                        else if (i1.items.Any(m => m.comid == "filter"))
                                        {
                                            DraroRo.tb.Item3 item3 = i1.items.First(m => m.comid == "filter");
                                            DraroRo.tb.Option3 opt = item3.options.First(m => sub.skuName.Contains(m.alias));
                                            if (sub.skuName != "均码")
                                            {
                                                strGroupID = item3.id;
                                            }

                                            if (item3 != null)
                                            {
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = item3.id;
                                                }
                                            }
                                            string strCheck = sub.attribute.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[0] + ":" + opt.value;
                                            List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                            foreach (var item in listCheck)
                                            {
                                                for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                {
                                                    if (item.listSkuAttr[i] == sub.attribute)
                                                    {
                                                        item.listSkuAttr[i] = strCheck;
                                                    }
                                                }
                                            }
                                            sub.attribute = strCheck;
                                        }
                                        else if (i1.items.Any(m => (m.custom == null)))
                                        {
                                            if (!i1.allowAlias)
                                            {
                                                DraroRo.tb.Item3 item3 = i1.items.First(m => m.custom == null);
                                                DraroRo.tb.Option3 opt = item3.options.First(m => sub.skuName.Contains(m.alias));
                                                sub.remarks = sub.skuName.Replace(opt.text, "").Replace(" ","");
                                                if (GetRealLength(sub.remarks) > 16)
                                                {
                                                    string strNot = "";
                                                    char[] arrRemarks = sub.remarks.ToCharArray();
                                                    for (int k = arrRemarks.Length - 1; k >= 0; k--)
                                                    {
                                                        if (GetRealLength(strNot) >= 15)
                                                        {
                                                            break;
                                                        }
                                                        strNot = arrRemarks[k] + strNot;
                                                    }
                                                    sub.remarks = strNot;
                                                }
                                                sub.skuName2 = opt.text;

                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = item3.id;
                                                }
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = sub.attribute, NName = item, NValue = sub.attribute });
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                DraroRo.tb.Item3 item3 = i1.items.First(m => m.custom == null);
                                                if (item3 != null)
                                                {
                                                    if (sub.skuName != "均码")
                                                    {
                                                        strGroupID = item3.id;
                                                    }
                                                }
                                                sub.skuName = sub.skuName + "alias";
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = sub.attribute, NName = item, NValue = sub.attribute });
                                                    }
                                                }
                                            }
                                        }
                                        else if (!i1.items.Any(m => m.comid == null) && i1.allowAlias)
                                        {
                                            sub.skuName = sub.skuName + "alias";
                                            if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                            {
                                                foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                {
                                                    listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = sub.attribute, NName = item, NValue = sub.attribute });
                                                }
                                            }
                                        }
                                        else if (i1.items.Any(m => m.comid == "surroundingfilter"))
                                        {
                                            DraroRo.tb.Item3 item3 = i1.items.First(m => m.comid == "surroundingfilter");
                                            DraroRo.tb.Option3 opt = item3.options.First(m => sub.skuName.Contains(m.alias));
                                            if (item3 != null)
                                            {
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = item3.id;
                                                }
                                            }
                                            string strCheck = sub.attribute.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[0] + ":" + opt.value;
                                            List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                            foreach (var item in listCheck)
                                            {
                                                for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                {
                                                    if (item.listSkuAttr[i] == sub.attribute)
                                                    {
                                                        item.listSkuAttr[i] = strCheck;
                                                    }
                                                }
                                            }
                                            sub.attribute = strCheck;

                                        }
                                        else if (i1.items.Any(m => m.comid == "tuwen"))
                                        {
                                            if (i1.options.Any(m => m.alias != null && sub.skuName.Contains(m.alias)))
                                            {
                                                sub.skuName = sub.skuName + "~";
                                            }

                                            iStep -= 1;
                                            string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                            List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                            foreach (var item in listCheck)
                                            {
                                                for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                {
                                                    if (item.listSkuAttr[i] == sub.attribute)
                                                    {
                                                        item.listSkuAttr[i] = strCheck_new;
                                                    }
                                                }
                                            }

                                            sub.attribute = strCheck_new;
                                            if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                            {
                                                foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                {
                                                    listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // In the remaining cases, a "tpl" child adds "~". The
                                            // entry then gets a fresh negative value under its own
                                            // key, and its similar names are recorded against that
                                            // value.
                                            if (i1.items.Any(m => m.comid == "tpl"))
                                            {
                                                sub.skuName = sub.skuName + "~";
                                            }
                                            else
                                            {
                                                Regex regex = new Regex("^[0-9]*$");
                                                if (regex.IsMatch(sub.skuName))
                                                {
                                                    sub.skuName = sub.skuName + "";
                                                }
                                            }
                                          
                                            iStep -= 1;
                                            string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                            List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                            foreach (var item in listCheck)
                                            {
                                                for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                {
                                                    if (item.listSkuAttr[i] == sub.attribute)
                                                    {
                                                        item.listSkuAttr[i] = strCheck_new;
                                                    }
                                                }
                                            }
                                            sub.attribute = strCheck_new;
                                            if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                            {
                                                foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                {
                                                    listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        iStep -= 1;
                                        string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                        List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                        foreach (var item in listCheck)
                                        {
                                            for (int i = 0; i < item.listSkuAttr.Count; i++)
                                            {
                                                if (item.listSkuAttr[i] == sub.attribute)
                                                {
                                                    item.listSkuAttr[i] = strCheck_new;
                                                }
                                            }
                                        }
                                        sub.attribute = strCheck_new;
                                        if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                        {
                                            foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                            {
                                                listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When i1 has no children, the outcome depends on i1.options,
                                    // mostly on their sign values and names.
                                    try
                                    {
                                        if (i1.options != null)
                                        {
                                            // This applies on bTmall when some option is signed,
                                            // and only while the dimension has no group yet or
                                            // already has i1's group. The entry then takes the
                                            // value of the first option signed "sku". Once a
                                            // different group id is set in this dimension, later
                                            // entries fall through to the branches below.
                                            if (ItemEntity.bTmall && i1.options.Any(m => m.sign != null) && (strGroupID == "" || strGroupID == i1.id))
                                            {
                                                DraroRo.tb.Option4 opt = i1.options.First(m => m.sign != null && m.sign.ToString() == "sku");
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = i1.id;
                                                }
                                                string strCheck = sub.attribute.Split(new char[] { ':' })[0] + ":" + opt.value.ToString();
                                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                                foreach (var item in listCheck)
                                                {
                                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                    {
                                                        if (item.listSkuAttr[i] == sub.attribute)
                                                        {
                                                            item.listSkuAttr[i] = strCheck;
                                                        }
                                                    }
                                                }
                                                sub.attribute = strCheck;
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck, NName = item, NValue = strCheck });
                                                    }
                                                }

                                            }
                                            else if (i1.custom == null && i1.options.Any(m => m.sign != null))
                                            {
                                                DraroRo.tb.Option4 opt = i1.options.First(m => m.sign != null && m.sign.ToString() == "sku");
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = i1.id;
                                                }
                                            }
                                            else if (i1.options.Any(m => m.sign != null && m.sign.ToString() == "ssxl_sort"))
                                            {
                                                DraroRo.tb.Option4 opt = i1.options.First(m => m.sign != null && m.sign.ToString() == "ssxl_sort");
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = i1.id;
                                                }
                                            }
                                            else if (i1.options.Any(m => m.sign != null && m.sign.ToString() == "url"))
                                            {
                                                DraroRo.tb.Option4 opt = i1.options.First(m => m.sign != null && m.sign.ToString() == "url");
                                                string strCheck = i1.id.Replace("prop_", "") + ":" + opt.value;
                                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                                foreach (var item in listCheck)
                                                {
                                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                    {
                                                        if (item.listSkuAttr[i] == sub.attribute)
                                                        {
                                                            item.listSkuAttr[i] = strCheck;
                                                        }
                                                    }
                                                }
                                                sub.attribute = strCheck;
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck, NName = item, NValue = strCheck });
                                                    }
                                                }
                                                if (sub.skuName != "均码")
                                                {
                                                    strGroupID = i1.id;
                                                }
                                            }
                                            else if (!bTranferCustom && i1.options.Any(m => m.name.Length > 0) && !i1.options.Any(m => m.sign != null) && i1.allowAlias)
                                            {
                                                sub.skuName = sub.skuName + "alias";
                                                strGroupID = i1.id;
                                            }
                                            else if (i1.options.Any(m => m.name.Length == 0 || m.sign != null))
                                            {
                                                if (i1.options.Any(m => m.sign != null))
                                                {
                                                    sub.skuName = sub.skuName + "~";
                                                }
                                                iStep -= 1;
                                                string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                                foreach (var item in listCheck)
                                                {
                                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                    {
                                                        if (item.listSkuAttr[i] == sub.attribute)
                                                        {
                                                            item.listSkuAttr[i] = strCheck_new;
                                                        }
                                                    }
                                                }
                                                sub.attribute = strCheck_new;
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                                    }
                                                }
                                            }
                                            else if (i1.options.Any(m => m.name.Length > 0) || i1.custom != null)
                                            {
                                                sub.skuName = sub.skuName;
                                                iStep -= 1;
                                                string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                                List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                                foreach (var item in listCheck)
                                                {
                                                    for (int i = 0; i < item.listSkuAttr.Count; i++)
                                                    {
                                                        if (item.listSkuAttr[i] == sub.attribute)
                                                        {
                                                            item.listSkuAttr[i] = strCheck_new;
                                                        }
                                                    }
                                                }
                                                sub.attribute = strCheck_new;
                                                if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                                {
                                                    foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                                    {
                                                        listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                                    }
                                                }
                                            }


                                        }
                                    }
                                    catch
                                    {
                                        iStep -= 1;
                                        string strCheck_new = sub.attribute.Split(new char[] { ':' })[0] + ":" + iStep;
                                        List<SkuPrice> listCheck = ItemEntity.skupriceList.Where(m => m.listSkuAttr.Contains(sub.attribute)).ToList();
                                        foreach (var item in listCheck)
                                        {
                                            for (int i = 0; i < item.listSkuAttr.Count; i++)
                                            {
                                                if (item.listSkuAttr[i] == sub.attribute)
                                                {
                                                    item.listSkuAttr[i] = strCheck_new;
                                                }
                                            }
                                        }
                                        sub.attribute = strCheck_new;
                                        if (dicSkuName_Similar.ContainsKey(sub.skuName_Old))
                                        {
                                            foreach (var item in dicSkuName_Similar[sub.skuName_Old])
                                            {
                                                listNew.Add(new Sku_Name_Similar() { OName = sub.skuName_Old, OAttribute = strCheck_new, NName = item, NValue = strCheck_new });
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        else if (listSale.Any(m => m.groupName == sub.attribute.Split(new char[] { ':' })[0]))
                        {
                            if (!listPropsString.Contains(sub.attribute.Split(new char[] { ':' })[0]))
                            {
                                listPropsString.Add(sub.attribute.Split(new char[] { ':' })[0]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }


                }
                // Entries flagged with delete_4 equal to 1 leave the dimension only after its
                // pass. Price rows are not touched here, so their attribute for that entry stays
                // in the rows.
                model.RemoveAll(m => m.delete_4 != null && m.delete_4 == 1);
                // CM_Group takes the first dimension's value and is then replaced by any later
                // dimension that set a group, so the caller gets the last group found.
                if (strGroupID != "" || model == ItemEntity.skulist_all[0])
                {
                    CM_Group = strGroupID;
                }
            }
            // listSiliar may arrive null. The new records are appended after anything it already
            // holds.
            if (listSiliar == null)
            {
                listSiliar = new List<Sku_Name_Similar>();
            }

            listSiliar.AddRange(listNew);
            // The cleanup takes the first price row's keys as the keys in play. Keys there that
            // the pass did not accept are removed from every dimension and every row. For example,
            // a first row of "10:1", "20:-10001", "30:3" with accepted keys 10 and 20 removes key
            // 30 everywhere.
            if (ItemEntity.skupriceList != null && ItemEntity.skupriceList.Count > 0)
            {
                List<string> allProps = ItemEntity.skupriceList[0].listSkuAttr.Where(m => !listPropsString.Contains(m.Split(new char[] { ':' })[0])).ToList();
                List<string> listNotInProps1 = new List<string>();
                foreach (var item in allProps)
                {

                    // Only attributes with exactly one colon are candidates for removal. Negative
                    // values such as "20:-10001" still split into two parts.
                    if (item.Split(new char[] { ':' }).Length == 2)
                    {
                        if (!listNotInProps1.Contains(item.Split(new char[] { ':' })[0]))
                        {
                            listNotInProps1.Add(item.Split(new char[] { ':' })[0]);
                        }
                    }

                }
                if (listNotInProps1.Count > 0)
                {
                    foreach (var model in ItemEntity.skulist_all)
                    {
                        // A dimension whose entries all go stays in skulist_all as an empty list.
                        model.RemoveAll(m => listNotInProps1.Contains(m.attribute.Split(new char[] { ':' })[0]));
                    }
                    foreach (var model in ItemEntity.skupriceList)
                    {
                        model.listSkuAttr.RemoveAll(m => listNotInProps1.Contains(m.Split(new char[] { ':' })[0]));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The first box shows the full exception text and the second the stack trace. The
            // method then returns normally to its caller.
            MessageBox.Show(ex.ToString());
            MessageBox.Show(ex.StackTrace.ToString());
        }    
    }
}
