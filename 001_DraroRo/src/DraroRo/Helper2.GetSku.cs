/*
 * Converts one source product's attribute groups (step.skulist_all) and its price rows for each
 * combination (step.skupriceList) into the sale-property and SKU JSON fragments that the
 * publishing form takes, editing both lists in place. getSku runs as a single pass. It prunes
 * unwanted values and whole property groups, maps each remaining value onto an allowed value from
 * jsonC or jsonSkuList or onto a negative custom code, and shortens names. It then converts,
 * rounds and bounds prices, caps stock, and rebuilds the price rows so they match the Cartesian
 * product of the groups. Three parallel outputs are appended: listProp with full key names,
 * listProp2 with abbreviated keys and listProp3 with "prop_" keys. A failure ends the main block
 * early and is written to tumesage, and the closing block still derives the lowest in-stock price
 * and the total stock into dPrice and intNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.ComponentModel;

using Newtonsoft.Json;

using System.Drawing;
using System.Drawing.Imaging;
namespace DraroRo
{
    public partial class Helper2
    {
        /// <param name="listProp2">type2,放到td</param>
        /// <param name="intNum">输出库存</param>
        /// <param name="dPrice">输出价格</param>
        /// <param name="bInt">价格取整 0取整 1取1位 2两位</param>
        /// <param name="deMin">价格范围最小 0无限制</param>
        /// <param name="deMax">价格范围最大 100000及以上无限制</param>
        /// <param name="bCsv">是不是输出csv</param>
        static public void getSku(BackgroundWorker bg, bool bMin, Json1.Rootobject obj0, List<string> listDeleteSku, bool bDeleteSku, decimal iPriceJJ, bool bMinPiceRange, StepTranferEntity step, jsonColor2.Rootobject jsonC, List<jsonSku.Rootobject> jsonSkuList, bool bColorSJM, bool bOtherSJM_pre, Dictionary<string, List<string>> dicSimily, CsvIndex csvIndex, ref List<string> listProp, ref List<string> listProp2, ref List<string> listProp3, ref int intNum, ref decimal dPrice, int bInt, ref string tumesage, decimal deMin = 0, decimal deMax = 100000, bool bCsv = false, bool bWaitRemain = false)
        {
            // The whole pipeline sits in one try. An exception escaping any step, for example
            // decimal.Parse on a non-numeric step.priceText, skips every later step and leaves the
            // ref output lists holding whatever had already been appended. The only report of the
            // failure is the text written to tumesage.
            try
            {
                // This one Random instance serves every random name code below. ran.Next(10, 90)
                // returns 10 to 89, so a code is one letter plus two digits, for example "K47".
                Random ran = new Random();
                List<string> nList = new List<string>() { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V" };
                // Ordering by a fresh Guid shuffles the letters, so nList[0] is a random letter.
                // newRandomCode reshuffles on every call, but shortenName and the inline
                // shortening loop reuse whichever letter is first at that moment.
                nList = (from x in nList orderby Guid.NewGuid() select x).ToList();
                string sv_str = nList[0];
                int svran = ran.Next(10, 90);
                string svstrcode = sv_str + svran;
                int s_ran = ran.Next(1, 910);
                string s_strcode = svstrcode + s_ran;

                #region 删除无效规格

                // When bDeleteSku is set, each attribute group with more than two values outside
                // the cheapest in-stock combination loses exactly one of those values, chosen at
                // random. Every price row that uses the removed value is dropped with it.
                if (bDeleteSku)
                {

                    // dMin starts as the listing price and is overwritten below only when the
                    // price rows parse.
                    decimal dMin = decimal.Parse(step.priceText);
                    List<string> listWaitKeep = new List<string>();

                    if (step.skupriceList.Count > 0)
                    {
                        try
                        {
                            // Only rows with positive stock count. If no row has stock, Max throws
                            // on the empty sequence and the empty catch leaves listWaitKeep empty,
                            // so every value in every group becomes a candidate for removal.
                            decimal dMax = step.skupriceList.Where(x => decimal.Parse(x.num) > 0).Max(x => decimal.Parse(x.price));
                            dMin = step.skupriceList.Where(x => decimal.Parse(x.num) > 0).Min(x => decimal.Parse(x.price));
                            // listWaitKeep holds the attributes of the first row whose price
                            // equals the lowest in-stock price. Its values are never picked for
                            // removal, so that combination survives.
                            listWaitKeep = step.skupriceList.First(x => decimal.Parse(x.price) == dMin).listSkuAttr;
                        }
                        catch
                        {
                        }

                    }

                    foreach (var sub in step.skulist_all)
                    {
                        var close = sub.ToList();
                        List<string> listDeleteAttribute = new List<string>();

                        foreach (var sub1 in close)
                        {
                            if (!listWaitKeep.Any(x => x == sub1.attribute))
                            {
                                listDeleteAttribute.Add(sub1.attribute);
                            }
                        }

                        // Example: a group with deletable values A, B and C is shuffled and loses
                        // the first one, leaving two. A group with two or fewer deletable values
                        // is not touched.
                        if (listDeleteAttribute.Count > 2)
                        {
                            listDeleteAttribute = (from x in listDeleteAttribute orderby Guid.NewGuid() select x).ToList();
                            sub.RemoveAll(x => x.attribute == listDeleteAttribute[0]);
                            step.skupriceList.RemoveAll(x => x.listSkuAttr.Any(y => y == listDeleteAttribute[0]));
                        }
                    }
                }


                // Removes the values listed in listDeleteSku. An entry matches when it contains
                // this item's id and "-:" followed by the value's original name. Matching is by
                // substring, so an entry for a longer name that contains this name also matches.
                foreach (var sub in step.skulist_all)
                {
                    var close = sub;
                    List<string> toDelete = new List<string>();

                    foreach (var sub1 in close)
                    {
                        if (listDeleteSku.Any(x => x.Contains(step.itemid) && x.Contains("-:" + sub1.skuName_Old)))
                        {
                            toDelete.Add(sub1.attribute);
                        }
                    }

                    // The removals run in a second loop because calling RemoveAll on sub while it
                    // is being enumerated would throw.
                    foreach (var sub1 in toDelete)
                    {
                        sub.RemoveAll(x => x.attribute == sub1);
                        step.skupriceList.RemoveAll(x => x.listSkuAttr.Any(y => y == sub1));
                    }
                }
                #endregion

                #region 颜色尺码为低级属性时
                // Unless the form's customSaleProp field is "true" (any case), a group survives
                // only if its property code is 1627207, which is kept when jsonC is present, or
                // one of the jsonSkuList property names with "p-" stripped. Any other group is
                // dropped whole.
                if (obj0.__fields__ == null || obj0.__fields__.customSaleProp == null || obj0.__fields__.customSaleProp.ToLower() != "true")
                {
                    List<string> listKeep = new List<string>();
                    if (jsonC != null)
                    {
                        listKeep.Add("1627207");
                    }
                    if (jsonSkuList != null && jsonSkuList.Count > 0)
                    {
                        foreach (var sub in jsonSkuList)
                        {
                            listKeep.Add(sub.props.name.Replace("p-", ""));
                        }
                    }
                    List<string> listDeleteCode = new List<string>();
                    foreach (var sub in step.skulist_all)
                    {
                        if (sub.Count > 0)
                        {
                            // Whether a group is kept is decided by the attribute of its first
                            // value only.
                            if (listKeep.Any(x => sub[0].attribute.Contains(x + ":")))
                            { }
                            else
                            {
                                string strcode = sub[0].attribute.Split(':')[0];
                                listDeleteCode.Add(strcode);
                            }
                        }
                    }

                    // Dropping a group leaves its price rows in place but strips the dropped codes
                    // from their attribute lists. Rows that end up covering the same combination
                    // are merged further down, when rows are checked against the product of the
                    // groups.
                    step.skulist_all.RemoveAll(x => x.Any(y => listDeleteCode.Any(z => y.attribute.Contains(z + ":"))));
                    foreach (var sub in step.skupriceList)
                    {
                        sub.listSkuAttr.RemoveAll(x => listDeleteCode.Any(y => x.Contains(y + ":")));
                    }
                }
                #endregion

                #region 只保留一项属性 等待发货模式
                // In wait mode the same group filter runs again. After that each group keeps only
                // its first value, so at most one combination survives.
                if (bWaitRemain) //只保留一项属性
                {
                    List<string> listKeep1 = new List<string>();
                    if (jsonC != null)
                    {
                        listKeep1.Add("1627207");
                    }
                    if (jsonSkuList != null && jsonSkuList.Count > 0)
                    {
                        foreach (var sub in jsonSkuList)
                        {
                            listKeep1.Add(sub.props.name.Replace("p-", ""));
                        }
                    }
                    List<string> listDeleteCode = new List<string>();
                    foreach (var sub in step.skulist_all)
                    {
                        if (sub.Count > 0)
                        {
                            if (listKeep1.Any(x => sub[0].attribute.Contains(x + ":")))
                            { }
                            else
                            {
                                string strcode = sub[0].attribute.Split(':')[0];
                                listDeleteCode.Add(strcode);
                            }
                        }
                    }

                    // Same removal as in the section above: groups whose first value has a code
                    // outside listKeep1 go, and their codes are stripped from every price row.
                    step.skulist_all.RemoveAll(x => x.Any(y => listDeleteCode.Any(z => y.attribute.Contains(z + ":"))));
                    foreach (var sub in step.skupriceList)
                    {
                        sub.listSkuAttr.RemoveAll(x => listDeleteCode.Any(y => x.Contains(y + ":")));
                    }

                    // listKeep collects the first attribute of each group; the break stops the
                    // inner loop after one value.
                    List<string> listKeep = new List<string>();
                    foreach (var sub in step.skulist_all)
                    {
                        foreach (var sub1 in sub)
                        {
                            listKeep.Add(sub1.attribute);
                            break;
                        }
                    }

                    foreach (var sub in step.skulist_all)
                    {
                        sub.RemoveAll(x => !listKeep.Contains(x.attribute));
                    }

                    // A price row survives only if every attribute it lists is in listKeep. A row
                    // whose list has become empty passes All trivially.
                    step.skupriceList.RemoveAll(x => !x.listSkuAttr.All(y => listKeep.Contains(y)));

                    // Every surviving row gets usable stock and price. A non-positive value falls
                    // back to step.qualityText or step.priceText, and if that is also non-positive
                    // it becomes "1" for stock or "50" for price. An unparsable value goes
                    // straight to the fallback, and a fallback that fails to parse inside the
                    // catch throws out to the outer handler.
                    foreach (SkuPrice sub in step.skupriceList)
                    {
                        try
                        {
                            if (decimal.Parse(sub.num) <= 0)
                            {
                                sub.num = step.qualityText;
                            }

                            if (decimal.Parse(sub.num) <= 0)
                            {
                                sub.num = "1";
                            }
                        }
                        catch
                        {
                            sub.num = step.qualityText;
                            if (decimal.Parse(sub.num) <= 0)
                            {
                                sub.num = "1";
                            }
                        }



                        try
                        {
                            if (decimal.Parse(sub.price) <= 0)
                            {
                                sub.price = step.priceText;
                            }

                            if (decimal.Parse(sub.price) <= 0)
                            {
                                sub.price = "50";
                            }
                        }
                        catch
                        {
                            sub.price = step.priceText;
                            if (decimal.Parse(sub.price) <= 0)
                            {
                                sub.price = "50";
                            }
                        }
                    }
                }
                #endregion

                #region 规格值匹配
                // iCustom is decremented for every visited value and again after each custom
                // assignment. Codes handed out as strcode + ":" + iCustom are therefore negative,
                // start below -1000 and never repeat within one call.
                int iCustom = -1000;
                // listUsedName records names already given out, so that shortenName pushes later
                // duplicates apart. listHaveCode records platform values already assigned, so that
                // two entities never map to the same one. bCustomFail flags a placeholder value
                // that could not be placed.
                List<string> listUsedName = new List<string>();
                List<string> listHaveCode = new List<string>();
                bool bCustomFail = false;

                // replaceAttribute renames an entity's attribute and rewrites the same string in
                // every price row, keeping the rows linked to their values. Later steps find
                // entities only by exact attribute text. The new string is appended to the row's
                // list, so its position changes, but the lookups use Contains and All and do not
                // depend on order.
                Action<SkuEntity, string> replaceAttribute = (entityToChange, newAttribute) =>
                {
                    string strovalue = entityToChange.attribute;
                    entityToChange.attribute = newAttribute;
                    foreach (SkuPrice priceToChange in step.skupriceList)
                    {
                        if (priceToChange.listSkuAttr.Any(x => x == strovalue))
                        {
                            priceToChange.listSkuAttr.Remove(strovalue);
                            priceToChange.listSkuAttr.Add(entityToChange.attribute);
                        }
                    }
                };

                // Reshuffles nList and returns one letter plus a number from 10 to 89, for example
                // "Q52".
                Func<string> newRandomCode = () =>
                {
                    nList = (from x in nList orderby Guid.NewGuid() select x).ToList();
                    return nList[0] + ran.Next(10, 90);
                };

                // Loops while Helper.GetRealLength reports more than maxTextLength or the name is
                // already in listUsedName. A used name gets a letter-and-digits prefix plus "-".
                // Any name over three characters then loses its last two characters and trailing
                // spaces. With a limit of 6 and one unit per letter, "Navy Blue" becomes "Navy Bl"
                // and then "Navy". The result is not added to listUsedName here; callers add it
                // where they need to.
                Func<string, int, string> shortenName = (textToShorten, maxTextLength) =>
                {
                    while (Helper.GetRealLength(textToShorten) > maxTextLength || listUsedName.Contains(textToShorten))
                    {
                        if (listUsedName.Contains(textToShorten))
                        {
                            textToShorten = nList[0] + ran.Next(10, 90) + "-" + textToShorten;
                        }
                        if (textToShorten.Length > 3)
                        {
                            textToShorten = textToShorten.Substring(0, textToShorten.Length - 2).TrimEnd(' ');
                        }
                    }
                    return textToShorten;
                };

                // First pass, for placeholders only. A value of "-9999" in a 1627207 attribute
                // receives the first jsonC value not already present in its group. A value written
                // as "文字-" followed by text is matched to a jsonSkuList option with exactly that
                // text, or given a custom code when the property allows custom items.
                foreach (var sub in step.skulist_all)
                {
                    foreach (var sub1 in sub)
                    {
                        iCustom--;
                        string strcode = sub1.attribute.Split(':')[0];
                        // strvalue is the part after the first colon, with any "文字-" prefix
                        // removed, so it holds the plain text that is compared with option texts.
                        string strvalue = sub1.attribute.Split(':')[1].Replace("文字-", "");
                        if (sub1.attribute.Contains("1627207") && strvalue == "-9999")
                        {
                            try
                            {
                                if (jsonC.props.dataSource.Any(x => x.colors != null))
                                {
                                    // When jsonC's entries carry colors lists, the first entry
                                    // with a colour not yet used in this group supplies its first
                                    // unused colour value. A null jsonC, or having no free value,
                                    // throws and sets bCustomFail.
                                    string colorValue = jsonC.props.dataSource.First(x => x.colors != null && !x.colors.All(y => sub.Any(z => z.attribute.Contains(y.value.ToString())))).colors.First(y => !sub.Any(z => z.attribute.Contains(y.value.ToString()))).value.ToString();
                                    replaceAttribute(sub1, strcode + ":" + colorValue);
                                    listHaveCode.Add(colorValue);
                                }
                                else
                                {
                                    // Without colors lists, the first data-source entry whose
                                    // value is not already present in the group is used.
                                    string colorValue = jsonC.props.dataSource.First(x => !sub.Any(z => z.attribute.Contains(x.value.ToString()))).value.ToString();
                                    replaceAttribute(sub1, strcode + ":" + colorValue);
                                    listHaveCode.Add(colorValue);
                                }
                            }
                            catch
                            {
                                bCustomFail = true;
                            }
                        }

                        if (sub1.attribute.Contains(":文字-"))
                        {
                            try
                            {
                                // A property with no entry in jsonSkuList leaves the text value as
                                // it is and does not count as a failure.
                                if (jsonSkuList.Any(x => x.props != null && x.props.name.Contains(strcode)))
                                {
                                    var skuProp = jsonSkuList.First(x => x.props != null && x.props.name.Contains(strcode));
                                    if (skuProp.props.dataSource != null && skuProp.props.dataSource.Any(x => x.text == strvalue))
                                    {
                                        var source = skuProp.props.dataSource.First(x => x.text == strvalue);
                                        replaceAttribute(sub1, strcode + ":" + source.value);
                                        listHaveCode.Add(source.value.ToString());
                                    }
                                    else if (skuProp.props.maxCustomItems > 0)
                                    {
                                        // The custom code replaces the text, and the text moves
                                        // into skuName and skuName_Old so that later output still
                                        // shows it.
                                        replaceAttribute(sub1, strcode + ":" + iCustom);
                                        sub1.skuName = strvalue;
                                        sub1.skuName_Old = strvalue;
                                        iCustom--;
                                    }
                                    else
                                    {
                                        // Custom items are not allowed and no option text matches,
                                        // so the value cannot be placed.
                                        bCustomFail = true;
                                    }
                                }
                            }
                            catch
                            {
                                bCustomFail = true;
                            }
                        }
                    }
                }

                // A single failure removes every "-9999" value from the groups that hold 1627207,
                // and every "文字-" value from every group, together with their price rows, not only
                // the value that failed. The message reported through bg tells the user that
                // manual SKUs were cancelled.
                if (bCustomFail)
                {
                    bg.ReportProgress(100, step.itemid + "--此产品不可手动添加SKU,取消手动SKU");
                    foreach (var sub in step.skulist_all)
                    {
                        if (sub.Any(x => x.attribute.Contains("1627207")))
                        {
                            sub.RemoveAll(x => x.attribute.Contains("-9999"));
                            step.skupriceList.RemoveAll(x => x.listSkuAttr.Any(y => y == "1627207:-9999"));
                        }
                        if (sub.Any(x => x.attribute.Contains(":文字-")))
                        {
                            sub.RemoveAll(x => x.attribute.Contains(":文字-"));
                            step.skupriceList.RemoveAll(x => x.listSkuAttr.Any(y => y.Contains(":文字-")));
                        }
                    }
                }

                // listOld takes a snapshot of every current value after the first pass. The second
                // pass uses it so it never assigns a platform value that some entity already
                // carries.
                List<string> listOld = new List<string>();
                foreach (var sub in step.skulist_all)
                {
                    foreach (var sub1 in sub)
                    {
                        listOld.Add(sub1.attribute.Split(':')[1]);
                    }
                }

                // Second pass. Each 1627207 value is mapped onto jsonC by trying, in order: a
                // colour whose text starts its name, a free data-source entry, an alias, a custom
                // code, a name-matched colour with a short remark, and finally a remark only.
                // Other values are matched against their jsonSkuList property. Each branch ends
                // with continue, so later branches are not tried.
                foreach (var sub in step.skulist_all)
                {
                    foreach (var sub1 in sub)
                    {
                        iCustom--;
                        string strcode = sub1.attribute.Split(':')[0];
                        string strvalue = sub1.attribute.Split(':')[1];
                        if (sub1.attribute.Contains("1627207"))
                        {
                            // matchColor takes a colour whose value no entity holds and no earlier
                            // step claimed, and whose text begins skuName, for example text "Red"
                            // for skuName "Red wine". matchColorOther also accepts the value this
                            // entity already holds. matchFree takes any unused data-source entry,
                            // whatever its name.
                            Func<jsonColor2.Color, bool> matchColor = y => !listOld.Any(b => b == y.value.ToString()) && !listHaveCode.Contains(y.value.ToString()) && sub1.skuName.StartsWith(y.text);
                            Func<jsonColor2.Color, bool> matchColorOther = y => !listOld.Any(b => b != strvalue && b == y.value.ToString()) && !listHaveCode.Contains(y.value.ToString()) && sub1.skuName.StartsWith(y.text);
                            Func<jsonColor2.Datasource, bool> matchFree = x => !listOld.Any(b => b == x.value.ToString()) && !listHaveCode.Any(y => y == x.value);

                            // This group of branches applies only when jsonC.props.maxLength is 0.
                            // In it the value always ends on one of jsonC's own values, never on a
                            // custom code.
                            if (jsonC.props.maxLength == 0)
                            {
                                // Applies when the group has fewer than 24 custom values, custom
                                // items are allowed and a colour matches by name prefix. The value
                                // takes that colour, its name becomes the colour text, and the
                                // rest of the original name, with spaces removed, becomes the
                                // remark: "Red wine" with colour "Red" gives "wine". The continue
                                // also runs when the try fails, so no later branch is tried for
                                // this value.
                                if (sub.Count(x => x.attribute.Contains(":-")) < 24 && jsonC.props.maxCustomItems > 0 && jsonC.props.dataSource.Any(x => x.colors != null && x.colors.Any(matchColor)))
                                {
                                    try
                                    {
                                        var color = jsonC.props.dataSource.First(x => x.colors != null && x.colors.Any(matchColor)).colors.First(matchColor);
                                        listHaveCode.Add(color.value.ToString());
                                        string colorName = color.text;
                                        string colorRemark = sub1.skuName.Replace(colorName, "").Replace(" ", "");
                                        string colorValue = color.value.ToString();
                                        replaceAttribute(sub1, strcode + ":" + colorValue);
                                        sub1.skuName = colorName;
                                        sub1.remarks = colorRemark;
                                        listHaveCode.Add(colorValue);
                                    }
                                    catch
                                    {
                                    }
                                    continue;
                                }

                                // Like the branch above, but the colour may be the value the
                                // entity already holds. The remark may get a random code, appended
                                // when bColorSJM is set or otherwise prepended when bOtherSJM_pre
                                // is set.
                                if (jsonC.props.maxCustomItems > 0 && jsonC.props.dataSource.Any(x => x.colors != null && x.colors.Any(matchColorOther)))
                                {
                                    try
                                    {
                                        var color = jsonC.props.dataSource.First(x => x.colors != null && x.colors.Any(matchColorOther)).colors.First(matchColorOther);
                                        listHaveCode.Add(color.value.ToString());
                                        string colorName = color.text;
                                        string colorRemark = sub1.skuName.Replace(colorName, "").Replace(" ", "");
                                        if (bColorSJM)
                                        {
                                            colorRemark = colorRemark + "-" + newRandomCode();
                                        }
                                        else if (bOtherSJM_pre)
                                        {
                                            colorRemark = newRandomCode() + "-" + colorRemark;
                                        }
                                        // The remark limit is remarkMaxLength, with 0 or anything
                                        // above 30 treated as 30.
                                        int iMax = jsonC.props.remarkMaxLength;
                                        if (iMax > 30 || iMax == 0)
                                        {
                                            iMax = 30;
                                        }
                                        colorRemark = shortenName(colorRemark, iMax);
                                        string colorValue = color.value.ToString();
                                        replaceAttribute(sub1, strcode + ":" + colorValue);
                                        sub1.skuName = colorName;
                                        sub1.remarks = colorRemark;
                                        listHaveCode.Add(colorValue);
                                    }
                                    catch
                                    {
                                    }
                                    continue;
                                }

                                // Without alias support the first free entry is taken, and its own
                                // text replaces the original name, which is discarded.
                                if (!jsonC.props.hasAlias)
                                {
                                    try
                                    {
                                        var source = jsonC.props.dataSource.First(matchFree);
                                        listHaveCode.Add(source.value.ToString());
                                        string colorValue = source.value.ToString();
                                        replaceAttribute(sub1, strcode + ":" + colorValue);
                                        sub1.skuName = source.text;
                                        sub1.remarks = "";
                                        listHaveCode.Add(colorValue);
                                    }
                                    catch
                                    {
                                    }
                                    continue;
                                }
                            }

                            // With alias support, whatever maxLength is, the first free value is
                            // taken but the original name is kept. It may get a random code, is
                            // shortened to the remark limit and is marked by appending "alias".
                            // Every output below strips "alias" from text and remark.
                            if (jsonC.props.hasAlias)
                            {
                                try
                                {
                                    var source = jsonC.props.dataSource.First(matchFree);
                                    listHaveCode.Add(source.value.ToString());
                                    string aliasName = sub1.skuName;
                                    string colorValue = source.value.ToString();
                                    if (bColorSJM)
                                    {
                                        aliasName = aliasName + "-" + newRandomCode();
                                    }
                                    else if (bOtherSJM_pre)
                                    {
                                        aliasName = newRandomCode() + "-" + aliasName;
                                    }
                                    int iMax = jsonC.props.remarkMaxLength;
                                    if (iMax > 30 || iMax == 0)
                                    {
                                        iMax = 30;
                                    }
                                    aliasName = shortenName(aliasName, iMax);
                                    replaceAttribute(sub1, strcode + ":" + colorValue);
                                    sub1.skuName = aliasName + "alias";
                                    sub1.remarks = "";
                                    listHaveCode.Add(colorValue);
                                }
                                catch
                                {
                                }
                                continue;
                            }

                            // Custom branch, taken when custom items are allowed and the group has
                            // fewer than 24 custom values. The name may be swapped for a random
                            // entry from dicSimily, gets an optional random code, is shortened to
                            // maxLength (0 means 30) and receives a negative custom code. The
                            // final name is recorded so that later names are forced to differ.
                            if (jsonC.props.maxCustomItems > 0 && sub.Count(x => x.attribute.Contains(":-")) < 24)
                            {
                                if (dicSimily.Any(x => x.Key == sub1.skuName))
                                {
                                    // The similar names for this skuName are shuffled and the
                                    // first is taken, which clears any remark set earlier.
                                    sub1.skuName = (from x in dicSimily[sub1.skuName] orderby Guid.NewGuid() select x).ToList()[0];
                                    sub1.remarks = "";
                                }
                                if (bColorSJM)
                                {
                                    sub1.skuName = sub1.skuName + "-" + newRandomCode();
                                }
                                else if (bOtherSJM_pre)
                                {
                                    sub1.skuName = newRandomCode() + "-" + sub1.skuName;
                                }
                                int iMax = jsonC.props.maxLength;
                                if (iMax == 0)
                                {
                                    iMax = 30;
                                }
                                sub1.skuName = shortenName(sub1.skuName, iMax);
                                if (!jsonC.props.hasAlias && sub.Count(x => x.attribute.Contains(":-")) < 24)
                                {
                                    replaceAttribute(sub1, strcode + ":" + iCustom);
                                    iCustom--;
                                }
                                listUsedName.Add(sub1.skuName);
                                continue;
                            }

                            // Reached when the custom branch above did not apply. If custom items
                            // are allowed and a colour matches by name prefix, the value takes
                            // that colour as in the branch at 416, but the random code goes into
                            // the remark, which is capped at 16 (0 or anything above 16 becomes
                            // 16).
                            if (jsonC.props.maxCustomItems > 0 && jsonC.props.dataSource.Any(x => x.colors != null && x.colors.Any(matchColorOther)))
                            {
                                try
                                {
                                    var color = jsonC.props.dataSource.First(x => x.colors != null && x.colors.Any(matchColorOther)).colors.First(matchColorOther);
                                    listHaveCode.Add(color.value.ToString());
                                    string colorName = color.text;
                                    string colorRemark = sub1.skuName.Replace(colorName, "").Replace(" ", "");
                                    string colorValue = color.value.ToString();
                                    if (bColorSJM)
                                    {
                                        colorRemark = colorRemark + "-" + newRandomCode();
                                    }
                                    else if (bOtherSJM_pre)
                                    {
                                        colorRemark = newRandomCode() + "-" + colorRemark;
                                    }
                                    replaceAttribute(sub1, strcode + ":" + colorValue);
                                    sub1.skuName = colorName;
                                    sub1.remarks = colorRemark;
                                    int iMax = jsonC.props.remarkMaxLength;
                                    if (iMax > 16 || iMax == 0)
                                    {
                                        iMax = 16;
                                    }
                                    sub1.remarks = shortenName(sub1.remarks, iMax);
                                }
                                catch
                                {
                                }
                                continue;
                            }

                            // Last resort. The value keeps its code and name, and only the remark
                            // changes: a random similar name from dicSimily with the original name
                            // cut out, plus an optional random code. A non-empty remark is
                            // shortened to maxLength (0 means 30) and recorded as used.
                            if (dicSimily.Any(x => x.Key == sub1.skuName))
                            {
                                sub1.remarks = (from x in dicSimily[sub1.skuName] orderby Guid.NewGuid() select x).ToList()[0];
                                if (sub1.remarks.Contains(sub1.skuName))
                                {
                                    sub1.remarks = sub1.remarks.Replace(sub1.skuName, "");
                                }
                            }
                            if (bColorSJM)
                            {
                                sub1.remarks = sub1.remarks + "-" + newRandomCode();
                            }
                            else if (bOtherSJM_pre)
                            {
                                sub1.remarks = newRandomCode() + "-" + sub1.remarks;
                            }
                            if (!string.IsNullOrEmpty(sub1.remarks))
                            {
                                int iMax = jsonC.props.maxLength;
                                if (iMax == 0)
                                {
                                    iMax = 30;
                                }
                                sub1.remarks = shortenName(sub1.remarks, iMax);
                                listUsedName.Add(sub1.remarks);
                            }
                        }
                        else
                        {
                            try
                            {
                                // A value not in 1627207 is matched against the first jsonSkuList
                                // entry whose id contains its code. Without such an entry it is
                                // left unchanged, and any exception here is swallowed for this
                                // value only.
                                if (jsonSkuList.Any(x => x.id.Contains(strcode)))
                                {
                                    var skuProp = jsonSkuList.First(x => x.id.Contains(strcode));
                                    // When maxLength is 0, the value moves to the option whose
                                    // text equals the name or, failing that, to the first option
                                    // whose text contains the name. An empty name contains-matches
                                    // the first option. Nothing is rewritten when the option's
                                    // value is already the current one.
                                    if (skuProp.props.maxLength == 0)
                                    {
                                        if (skuProp.props.dataSource != null && skuProp.props.dataSource.Any(x => x.text == sub1.skuName || x.text.Contains(sub1.skuName)))
                                        {
                                            var source = skuProp.props.dataSource.Any(x => x.text == sub1.skuName)
                                                ? skuProp.props.dataSource.First(x => x.text == sub1.skuName)
                                                : skuProp.props.dataSource.First(x => x.text.Contains(sub1.skuName));
                                            if (source.value.ToString() != strvalue)
                                            {
                                                replaceAttribute(sub1, strcode + ":" + source.value);
                                            }
                                        }
                                    }
                                    else if (skuProp.props.maxCustomItems > 0 && skuProp.props.maxLength > 0 && skuProp.props.plugin != null && skuProp.props.plugin != "taoSirProp")
                                    {
                                        // This branch needs custom items allowed, a positive
                                        // maxLength and a plugin other than "taoSirProp". Names
                                        // that do not contain "尺码" or "尺寸" may be swapped for a
                                        // random similar name. The name is then matched by exact
                                        // text against subItems or dataSource, and without a match
                                        // it gets a custom code while the group has fewer than 24
                                        // custom values.
                                        if (dicSimily.Any(x => x.Key == sub1.skuName) && !sub1.name.Contains("尺码") && !sub1.name.Contains("尺寸"))
                                        {
                                            sub1.skuName = (from x in dicSimily[sub1.skuName] orderby Guid.NewGuid() select x).ToList()[0];
                                        }
                                        if (skuProp.props.dataSource == null)
                                        {
                                            if (skuProp.props.subItems != null)
                                            {
                                                // Without a top-level dataSource, options are
                                                // searched group by group in subItems. If subItems
                                                // is null as well, nothing is matched or assigned.
                                                if (skuProp.props.subItems.Any(x => x.dataSource.Any(y => y.text == sub1.skuName)))
                                                {
                                                    var source = skuProp.props.subItems.First(x => x.dataSource.Any(y => y.text == sub1.skuName)).dataSource.First(x => x.text == sub1.skuName);
                                                    if (source.value.ToString() != strvalue)
                                                    {
                                                        replaceAttribute(sub1, strcode + ":" + source.value);
                                                    }
                                                }
                                                else if (sub.Count(x => x.attribute.Contains(":-")) < 24)
                                                {
                                                    replaceAttribute(sub1, strcode + ":" + iCustom);
                                                    iCustom--;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (skuProp.props.dataSource.Any(y => y.text == sub1.skuName))
                                            {
                                                var source = skuProp.props.dataSource.First(x => x.text == sub1.skuName);
                                                if (source.value.ToString() != strvalue)
                                                {
                                                    replaceAttribute(sub1, strcode + ":" + source.value);
                                                }
                                            }
                                            else if (sub.Count(x => x.attribute.Contains(":-")) < 24)
                                            {
                                                replaceAttribute(sub1, strcode + ":" + iCustom);
                                                iCustom--;
                                            }
                                        }
                                        // Works like shortenName but gives up after six rounds, so
                                        // a name can leave this loop still too long or still a
                                        // duplicate. It is recorded in listUsedName either way.
                                        if (skuProp.props.maxLength > 0)
                                        {
                                            int iTry = 0;
                                            while (Helper.GetRealLength(sub1.skuName) > skuProp.props.maxLength || listUsedName.Contains(sub1.skuName))
                                            {
                                                if (listUsedName.Contains(sub1.skuName))
                                                {
                                                    sub1.skuName = nList[0] + ran.Next(10, 90) + "-" + sub1.skuName;
                                                }
                                                if (sub1.skuName.Length > 3)
                                                {
                                                    sub1.skuName = sub1.skuName.Substring(0, sub1.skuName.Length - 2).TrimEnd(' ');
                                                }
                                                iTry++;
                                                if (iTry > 5)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        listUsedName.Add(sub1.skuName);
                                    }
                                    else if (skuProp.props.uiType == "sequentialCombobox" && skuProp.props.plugin == "taoSirProp")
                                    {
                                        // For sequential-combobox properties that use the
                                        // "taoSirProp" plugin, every value becomes a custom code
                                        // while the group has fewer than 24 custom values.
                                        if (sub.Count(x => x.attribute.Contains(":-")) < 24)
                                        {
                                            replaceAttribute(sub1, strcode + ":" + iCustom);
                                            iCustom--;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                #endregion

                #region 规格名长度
                // Final length pass. Commas are removed from names and remarks, and each is
                // shortened to its property's maxLength and remarkMaxLength, using 30 when those
                // are 0. listUsedName is cleared and nothing adds to it here, so this pass
                // enforces length only.
                try
                {
                    listUsedName.Clear();
                    foreach (var sub in step.skulist_all)
                    {
                        foreach (var sub1 in sub)
                        {
                            if (!string.IsNullOrEmpty(sub1.skuName))
                            {
                                sub1.skuName = sub1.skuName.Replace(",", "");
                            }
                            if (!string.IsNullOrEmpty(sub1.remarks))
                            {
                                sub1.remarks = sub1.remarks.Replace(",", "");
                            }
                            iCustom--;
                            string strcode = sub1.attribute.Split(':')[0];
                            string strvalue = sub1.attribute.Split(':')[1];
                            if (sub1.attribute.Contains("1627207"))
                            {
                                // The limits come from jsonC for 1627207 values. A null jsonC
                                // throws, and the outer catch of this pass then ends it, leaving
                                // every later value as it was.
                                int iMax = 30;
                                if (jsonC.props.maxLength > 0)
                                {
                                    iMax = jsonC.props.maxLength;
                                }
                                sub1.skuName = shortenName(sub1.skuName, iMax);
                                iMax = 30;
                                if (jsonC.props.remarkMaxLength > 0)
                                {
                                    iMax = jsonC.props.remarkMaxLength;
                                }
                                try
                                {
                                    if (!string.IsNullOrEmpty(sub1.remarks))
                                    {
                                        sub1.remarks = shortenName(sub1.remarks, iMax);
                                    }
                                }
                                catch
                                {
                                }
                                continue;
                            }
                            // This lookup is outside the inner try, so a null jsonSkuList also
                            // ends the whole pass through the catch below. Values with no matching
                            // property are not shortened.
                            if (jsonSkuList.Any(x => x.id.Contains(strcode)))
                            {
                                var skuProp = jsonSkuList.First(x => x.id.Contains(strcode));
                                int iMax = 30;
                                if (skuProp.props.maxLength > 0)
                                {
                                    iMax = skuProp.props.maxLength;
                                }
                                sub1.skuName = shortenName(sub1.skuName, iMax);
                                iMax = 30;
                                if (skuProp.props.remarkMaxLength > 0)
                                {
                                    iMax = skuProp.props.remarkMaxLength;
                                }
                                try
                                {
                                    if (!string.IsNullOrEmpty(sub1.remarks))
                                    {
                                        sub1.remarks = shortenName(sub1.remarks, iMax);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion

                // Caps custom values at 24 per group. In a group with more than 24 values whose
                // attribute contains ":-", the other values and the first 24 custom ones in list
                // order are kept, and the rest are dropped. Price rows that use dropped values are
                // caught by the row check further down.
                List<string> listKeep2 = new List<string>();
                foreach (var sub in step.skulist_all)
                {
                    var close = sub.Where(x => x.attribute.Contains(":-")).ToList();
                    if (close.Count > 24)
                    {
                        List<string> listTempAdd = new List<string>();
                        foreach (var sub1 in sub)
                        {
                            if (sub1.attribute.Contains(":-"))
                            {
                                // Once 24 custom attributes have been collected for this group,
                                // further custom ones are skipped, while non-custom values are
                                // still kept.
                                if (listTempAdd.Where(x => x.Contains(":-")).Count() >= 24)
                                {
                                    continue;
                                }
                            }
                            listTempAdd.Add(sub1.attribute);
                        }
                        if (listTempAdd.Count > 0)
                        {
                            listKeep2.AddRange(listTempAdd);
                        }
                    }
                }
                if (listKeep2.Count > 0)
                {
                    foreach (var sub in step.skulist_all)
                    {
                        var close = sub.Where(x => x.attribute.Contains(":-")).ToList();
                        if (close.Count > 24)
                        {
                            // Only groups over the limit are filtered, and only against the
                            // attributes that those groups contributed.
                            sub.RemoveAll(x => !listKeep2.Any(y => y == x.attribute));
                        }
                    }
                }

                if (iPriceJJ != 0)
                {
                    // iPriceJJ is scaled to hundredths so that Random.Next works in whole cents.
                    // For example, 3 becomes 300, which gives an offset from -2.99 to 2.99 that is
                    // added to both csvIndex.ipriceJS and csvIndex.ipriceJS_Min. The int cast
                    // drops fractions of a cent, and a negative amount makes Random.Next throw
                    // into the outer catch.
                    iPriceJJ *= 100;
                    Random ranJJ = new Random();
                    decimal iran = (decimal)ranJJ.Next(100);
                    // The sign of the offset comes from the parity of a separate draw from 0 to
                    // 99: even gives negative, odd gives positive.
                    if (iran % 2 == 0)
                    {
                        iran = (decimal)(-1 * ranJJ.Next((int)iPriceJJ));
                    }
                    else
                    {
                        iran = (decimal)ranJJ.Next((int)iPriceJJ);
                    }
                    csvIndex.ipriceJS += iran / 100;
                    csvIndex.ipriceJS_Min += iran / 100;
                }

                // dMax1 and dMin1 are the highest and lowest source prices among in-stock rows.
                // They default to step.priceText when there are no rows, or when none is in stock,
                // because Max and Min then throw and the catch keeps the defaults.
                decimal dMax1 = decimal.Parse(step.priceText);
                decimal dMin1 = decimal.Parse(step.priceText);
                if (step.skupriceList.Count > 0)
                {
                    try
                    {
                        dMax1 = step.skupriceList.Where(x => decimal.Parse(x.num) > 0).Max(x => decimal.Parse(x.price));
                        dMin1 = step.skupriceList.Where(x => decimal.Parse(x.num) > 0).Min(x => decimal.Parse(x.price));
                    }
                    catch
                    {
                    }

                    foreach (var sub in step.skupriceList)
                    {
                        try
                        {
                            // Out-of-stock rows priced above the highest in-stock price are
                            // lowered to it, so no out-of-stock row exceeds dMax1.
                            if (decimal.Parse(sub.num) == 0 && decimal.Parse(sub.price) > dMax1)
                            {
                                sub.price = dMax1.ToString();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // dPriceFinal is the converted top price. For example, dMax1 40 with ipriceCS 1.5
                // and ipriceJS 2 gives 62. It anchors the price bounds below.
                decimal dPriceFinal = (csvIndex.ipriceCS * dMax1) + csvIndex.ipriceJS;
                // bxxx makes sure only one row receives the _Min conversion.
                bool bxxx = false;

                decimal iCompare = Decimal.Round(dMax1 - dMin1, 2);

                #region 库存

                #region 计算 库存

                // deRemove is the floor and deMaxFinal the ceiling applied to every converted
                // price. By default they are 0 and 1,000,000.
                decimal deRemove = 0;
                decimal deMaxFinal = 1000000;

                if (deMin != 0 && deMax < 100000)
                {

                    deMaxFinal = dPriceFinal;
                    // Both limits set: the ceiling is dPriceFinal, and the floor is the ceiling
                    // minus half of it, scaled by one minus deMin/deMax rounded to two places.
                    // With deMin 20, deMax 100 and dPriceFinal 80: 80 - (1 - 0.20) × 80 / 2 = 48,
                    // so prices end between 48 and 80.
                    deRemove = deMaxFinal - (1 - decimal.Parse((deMin / deMax).ToString("0.00"))) * deMaxFinal / 2;
                }
                else if (deMin != 0)
                {
                    // Only a minimum is set: deMin is the floor itself, and the ceiling stays at
                    // 1,000,000.
                    deRemove = deMin;
                }
                else if (deMax < 100000)
                {
                    // Only a maximum is set: deMax is the ceiling, and the floor stays at 0.
                    deMaxFinal = deMax;
                }

                if (bWaitRemain) //等待发货模式       
                {
                    // In wait mode the floor and the ceiling both equal dPriceFinal, so every row
                    // ends at the converted top price.
                    deRemove = dPriceFinal;
                    deMaxFinal = dPriceFinal;
                }
                #endregion
                #endregion

                // Distinct uses SkuPrice's Equals, which compares references unless the class
                // overrides it.
                step.skupriceList = step.skupriceList.Distinct().ToList();
                foreach (SkuPrice sub in step.skupriceList)
                {
                    if (!string.IsNullOrEmpty(sub.fixPrice))
                    {
                        // A fixPrice replaces the conversion, but it still passes through the 90%
                        // floor, the rounding and the bounds below.
                        sub.price = sub.fixPrice;
                    }
                    else if (decimal.Parse(sub.price) == dMin1 && bxxx == false && bMin)
                    {
                        // With bMin, the first row priced at dMin1 uses the separate multiplier
                        // ipriceCS_Min and offset ipriceJS_Min. Every other row, including later
                        // ones at the same price, uses ipriceCS and ipriceJS. Prices are stored as
                        // text with two decimals.
                        decimal dfff = decimal.Parse(sub.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
                        sub.price = dfff.ToString("#0.00");
                        bxxx = true;
                    }
                    else
                    {

                        decimal dfff = decimal.Parse(sub.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
                        sub.price = dfff.ToString("#0.00");
                    }

                    if (bMinPiceRange)
                    {
                        try
                        {
                            // Compares the converted price with 90% of dMax1, the unconverted top
                            // in-stock price. For example, dMax1 50 raises any price below 45 to
                            // "45.00".
                            if (decimal.Parse(sub.price) < dMax1 * 90 / 100)
                            {
                                sub.price = (dMax1 * 90 / 100).ToString("#0.00");
                            }
                        }
                        catch
                        {
                        }
                    }



                    // bInt 0 truncates toward zero through the int cast, so 12.75 becomes "12.00".
                    // bInt 1 rounds to one decimal, so 12.74 becomes "12.7". Any other value keeps
                    // two decimals.
                    switch (bInt)
                    {
                        case 0:
                            try
                            {
                                sub.price = ((int)decimal.Parse(sub.price)).ToString("#0.00");
                            }
                            catch
                            {
                            }
                            break;
                        case 1:
                            try
                            {
                                sub.price = decimal.Parse(sub.price).ToString("#0.0");
                            }
                            catch
                            {
                            }
                            break;

                        default:
                            break;
                    }

                    try
                    {
                        // The floor is applied before the ceiling, so when deRemove exceeds
                        // deMaxFinal the ceiling decides the final price.
                        if (decimal.Parse(sub.price) < deRemove)
                        {
                            sub.price = deRemove.ToString("#0.00");
                        }

                        if (decimal.Parse(sub.price) > deMaxFinal)
                        {
                            sub.price = deMaxFinal.ToString("#0.00");
                        }
                    }
                    catch
                    {
                    }

                }

                // Empty stock becomes "0". A positive row that would push the running total over
                // 1,000,000 is cut to "1000", which still counts toward the total. Stock text that
                // int.Parse rejects, such as "3.0", is skipped and left unchanged.
                int iStocksTotal = 0;
                if (step.skupriceList.Count > 0)
                {
                    foreach (SkuPrice sub in step.skupriceList)
                    {
                        try
                        {
                            if (sub.num == "")
                            {
                                sub.num = "0";
                            }
                            if (iStocksTotal + int.Parse(sub.num) > 1000000 && int.Parse(sub.num) > 0)
                            {
                                sub.num = "1000";
                            }
                            iStocksTotal = iStocksTotal + int.Parse(sub.num);
                        }
                        catch
                        {
                        }

                    }
                }

                // listRange_Price holds every combination of one value per group, in group order,
                // for one to five groups. For example, groups {S, M} and {red, blue, green} give
                // six two-item lists. With zero groups or more than five it stays empty, and the
                // row check below then removes every row.
                List<List<string>> listRange_Price = new List<List<string>>();
                int listII = step.skulist_all.Count;

                switch (listII)
                {
                    case 1:
                        foreach (var sub_0 in step.skulist_all[0])
                        {
                            var sub0 = sub_0;
                            List<string> nList0 = new List<string>();
                            nList0.Add(sub0.attribute);
                            listRange_Price.Add(nList0);
                        }
                        break;
                    case 2:
                        foreach (var sub_0 in step.skulist_all[0])
                        {
                            var sub0 = sub_0;
                            foreach (var sub_1 in step.skulist_all[1])
                            {
                                var sub1 = sub_1;

                                List<string> nList0 = new List<string>();
                                nList0.Add(sub0.attribute);
                                nList0.Add(sub1.attribute);
                                listRange_Price.Add(nList0);
                            }
                        }
                        break;
                    case 3:
                        foreach (var sub_0 in step.skulist_all[0])
                        {
                            var sub0 = sub_0;
                            foreach (var sub_1 in step.skulist_all[1])
                            {
                                var sub1 = sub_1;

                                foreach (var sub_2 in step.skulist_all[2])
                                {
                                    var sub2 = sub_2;
                                    List<string> nList0 = new List<string>();
                                    nList0.Add(sub0.attribute);
                                    nList0.Add(sub1.attribute);
                                    nList0.Add(sub2.attribute);
                                    listRange_Price.Add(nList0);
                                }
                            }
                        }
                        break;
                    case 4:
                        foreach (var sub_0 in step.skulist_all[0])
                        {
                            var sub0 = sub_0;
                            foreach (var sub_1 in step.skulist_all[1])
                            {
                                var sub1 = sub_1;

                                foreach (var sub_2 in step.skulist_all[2])
                                {
                                    var sub2 = sub_2;
                                    foreach (var sub_3 in step.skulist_all[3])
                                    {
                                        var sub3 = sub_3;
                                        List<string> nList0 = new List<string>();
                                        nList0.Add(sub0.attribute);
                                        nList0.Add(sub1.attribute);
                                        nList0.Add(sub2.attribute);
                                        nList0.Add(sub3.attribute);
                                        listRange_Price.Add(nList0);
                                    }
                                }
                            }
                        }
                        break;
                    case 5:
                        foreach (var sub_0 in step.skulist_all[0])
                        {
                            var sub0 = sub_0;
                            foreach (var sub_1 in step.skulist_all[1])
                            {
                                var sub1 = sub_1;

                                foreach (var sub_2 in step.skulist_all[2])
                                {
                                    var sub2 = sub_2;
                                    foreach (var sub_3 in step.skulist_all[3])
                                    {
                                        var sub3 = sub_3;
                                        foreach (var sub_4 in step.skulist_all[4])
                                        {
                                            var sub4 = sub_4;

                                            List<string> nList0 = new List<string>();
                                            nList0.Add(sub0.attribute);
                                            nList0.Add(sub1.attribute);
                                            nList0.Add(sub2.attribute);
                                            nList0.Add(sub3.attribute);
                                            nList0.Add(sub4.attribute);
                                            listRange_Price.Add(nList0);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }

                // NewList is the same list object as step.skupriceList, so edits made through it
                // change step's rows and remain visible after the method returns.
                var NewList = step.skupriceList;

                List<SkuPrice> DeleteList = new List<SkuPrice>(); //包含价格列表中未包含的 列表中未包含价格列表中的

                #region 除去 NewList略大的
                // A row is marked when no combination lies wholly within its attributes, or when
                // one of its attributes appears in no combination. A row that fails both tests is
                // added twice, and the second Remove simply finds nothing.
                foreach (var sub in NewList)
                {
                    if (listRange_Price.Any(x => x.All(y => sub.listSkuAttr.Contains(y))) == false)
                    {
                        DeleteList.Add(sub);
                    }

                    if (sub.listSkuAttr.All(x => listRange_Price.Any(y => y.Contains(x))) == false)
                    {
                        DeleteList.Add(sub);
                    }
                }
                if (DeleteList.Count > 0)
                {
                    foreach (var sub in DeleteList)
                    {
                        NewList.Remove(sub);
                    }
                    // Every attribute of a removed row is also taken out of its group, including
                    // values that the row shared with valid combinations. listRange_Price was
                    // built before this, so those combinations still get filler rows below, and
                    // the SKU loop then skips them because a value no longer resolves.
                    foreach (var sub in step.skulist_all)
                    {
                        sub.RemoveAll(x => DeleteList.Any(y => y.listSkuAttr.Contains(x.attribute)));
                    }
                }

                listRange_Price = listRange_Price.Distinct().ToList();
                #endregion

                if (NewList.Count > 0)
                {
                    // dPriceFinal becomes the highest converted price among the remaining rows,
                    // stocked or not, and is used as the price of the filler rows.
                    dPriceFinal = NewList.Max(x => decimal.Parse(x.price));
                }

                foreach (var sub in listRange_Price)
                {
                    // Rows whose attributes all lie within one combination are merged when there
                    // is more than one of them, typically rows left with fewer attributes after
                    // whole groups were dropped. The replacement row takes the first row's stock
                    // and price and the combination's full attribute list.
                    if (NewList.Count(x => x.listSkuAttr.All(y => sub.Contains(y))) > 1)
                    {
                        List<SkuPrice> nSkuPrice = NewList.Where(x => x.listSkuAttr.All(y => sub.Contains(y))).ToList();
                        SkuPrice skuPrice_1 = new SkuPrice();

                        skuPrice_1.listSkuAttr = sub;
                        skuPrice_1.num = nSkuPrice[0].num;
                        skuPrice_1.price = nSkuPrice[0].price;

                        NewList.RemoveAll(x => x.listSkuAttr.All(y => sub.Contains(y)));

                        NewList.Add(skuPrice_1);
                    }
                }

                foreach (var sub in listRange_Price)
                {
                    // Every combination with no covering row gets a filler row with stock "0" and
                    // price dPriceFinal, so the SKU table spans the full product of the groups.
                    if (NewList.Any(x => x.listSkuAttr.All(y => sub.Contains(y))) == false)
                    {
                        SkuPrice skuPrice_0 = new SkuPrice();
                        skuPrice_0.listSkuAttr = sub;
                        skuPrice_0.num = "0";
                        skuPrice_0.price = dPriceFinal.ToString();
                        NewList.Add(skuPrice_0);
                    }
                }

                #region 删除规格信息

                #region 

                // dicProp and dicProp2 get one "p-" key per ordinary property code, in the
                // attribute order of the first row. Codes containing "-" go to dicProp_Custom and
                // dicProp_Custom2. Keys come from NewList[0] only, so a code missing from that row
                // gets no entry, and its values are skipped below.
                Dictionary<string, List<string>> dicProp = new Dictionary<string, List<string>>();
                Dictionary<string, List<string>> dicProp2 = new Dictionary<string, List<string>>();

                if (NewList.Count > 0)
                {
                    foreach (string sub in NewList[0].listSkuAttr)
                    {
                        string strcode = sub.Split(':')[0];
                        string strvalue = sub.Split(':')[1];

                        if (!strcode.Contains("-"))
                        {
                            if (!dicProp.ContainsKey("p-" + strcode))
                            {
                                dicProp.Add("p-" + strcode, new List<string>());
                                dicProp2.Add("p-" + strcode, new List<string>());
                            }
                        }
                    }
                }

                Dictionary<string, List<code_value>> dicProp_Custom = new Dictionary<string, List<code_value>>();
                Dictionary<string, List<code_value>> dicProp_Custom2 = new Dictionary<string, List<code_value>>();
                if (NewList.Count > 0)
                {
                    foreach (string sub in NewList[0].listSkuAttr)
                    {
                        string strcode = sub.Split(':')[0];
                        string strvalue = sub.Split(':')[1];

                        if (strcode.Contains("-"))
                        {
                            if (!dicProp_Custom.ContainsKey("p-" + strcode))
                            {
                                dicProp_Custom.Add("p-" + strcode, new List<code_value>());
                                dicProp_Custom2.Add("p-" + strcode, new List<code_value>());
                            }
                        }
                    }
                }


                List<string> listOutPic = new List<string>();
                foreach (var sub in step.skulist_all)
                {
                    foreach (var sub1 in sub)
                    {
                        string strcode = "p-" + sub1.attribute.Split(':')[0];
                        string strvalue = sub1.attribute.Split(':')[1];
                        // A value containing "-wo" is reduced to its first run of digits, so
                        // "88-wo" gives "88".
                        if (strvalue.Contains("-wo"))
                        {
                            Regex reg = new Regex(@"(\d+)");
                            strvalue = reg.Match(strvalue).Value;
                        }

                        // A key containing "p--" belongs to a code that begins with "-". Both
                        // custom dictionaries receive the same entry, which is later written once
                        // with full names and once with abbreviated ones.
                        if (strcode.Contains("p--"))
                        {
                            if (dicProp_Custom.ContainsKey(strcode))
                            {
                                dicProp_Custom[strcode].Add(new code_value()
                                {
                                    pname = strcode,
                                    ptext = sub1.name,
                                    tname = sub1.skuName,
                                    tvalue = strvalue
                                });
                                dicProp_Custom2[strcode].Add(new code_value()
                                {
                                    pname = strcode,
                                    ptext = sub1.name,
                                    tname = sub1.skuName,
                                    tvalue = strvalue
                                });
                            }
                        }
                        else
                        {
                            if (dicProp.ContainsKey(strcode))
                            {
                                if (sub1.remarks == null)
                                {
                                    sub1.remarks = "";
                                }
                                // 1627207 values carry a remark and an image. The short form in
                                // dicProp2 uses fileName_md5 only when imagepath names an existing
                                // file, while the long form always writes imagepath. Values are
                                // written unquoted, as JSON numbers, and negative custom codes are
                                // valid numbers too.
                                if (sub1.attribute.Contains("1627207"))
                                {
                                    if (!string.IsNullOrEmpty(sub1.imagepath) && File.Exists(sub1.imagepath))
                                    {
                                        dicProp2[strcode].Add("{\"v\":" + strvalue + ",\"t\":\"" + sub1.skuName.Replace("alias", "") + "\",\"r\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"" + sub1.fileName_md5 + "\"}");
                                    }
                                    else
                                    {
                                        dicProp2[strcode].Add("{\"v\":" + strvalue + ",\"t\":\"" + sub1.skuName.Replace("alias", "") + "\",\"r\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"\"}");
                                    }
                                    dicProp[strcode].Add("{\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName.Replace("alias", "") + "\",\"remark\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"" + sub1.imagepath + "\"}");
                                }
                                else
                                {
                                    // Other properties carry only value and text, in long and
                                    // short key names.
                                    dicProp[strcode].Add("{\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName.Replace("alias", "") + "\"}");
                                    dicProp2[strcode].Add("{\"v\":" + strvalue + ",\"t\":\"" + sub1.skuName.Replace("alias", "") + "\"}");
                                    if (!strvalue.Contains("-"))
                                    {
                                        listOutPic.Add(strvalue);
                                    }
                                }

                            }

                        }
                    }
                }

                List<string> listNew = new List<string>();
                List<string> listNew3 = new List<string>();
                #region 规格
                foreach (var sub in dicProp)
                {
                    // A property that jsonSkuList marks as type "sizePropGroup" under the same key
                    // is wrapped in an object. It carries the text, value, subName and
                    // sizeGroupType of the selected size group from jsonSkuList beside the value
                    // array. listNew3 always uses the plain array under a "prop_" key.
                    if (jsonSkuList.Any(x => x.type == "sizePropGroup" && x.id == sub.Key))
                    {
                        Regex reg = new Regex("\"text\":\"(.((?!\").){0,30})\"");
                        var jtemp = jsonSkuList.First(x => x.type == "sizePropGroup" && x.id == sub.Key);
                        listNew.Add("\"" + sub.Key + "\":{\"selectedSizeGroupId\":{\"text\":\"" + jtemp.props.value.selectedSizeGroupId.text + "\",\"value\":\"" + jtemp.props.value.selectedSizeGroupId.value + "\",\"subName\":\"" + jtemp.props.value.selectedSizeGroupId.subName + "\",\"sizeGroupType\":\"" + jtemp.props.value.selectedSizeGroupId.sizeGroupType + "\"},\"value\":[" + Program.Join(sub.Value, ",") + "]}");
                        listNew3.Add("\"" + sub.Key.Replace("p-", "prop_") + "\":[" + Program.Join(sub.Value, ",") + "]");
                    }
                    else
                    {
                        listNew.Add("\"" + sub.Key + "\":[" + Program.Join(sub.Value, ",") + "]");
                        listNew3.Add("\"" + sub.Key.Replace("p-", "prop_") + "\":[" + Program.Join(sub.Value, ",") + "]");
                    }

                }
                #endregion

                List<string> listNew2 = new List<string>();
                #region 规格2
                foreach (var sub in dicProp2)
                {
                    // Same wrapping for listProp2, with the abbreviated names "se", "t", "v" and
                    // "sn".
                    if (jsonSkuList.Any(x => x.type == "sizePropGroup" && x.id == sub.Key))
                    {
                        Regex reg = new Regex("\"text\":\"(.((?!\").){0,30})\"");
                        var jtemp = jsonSkuList.First(x => x.type == "sizePropGroup" && x.id == sub.Key);
                        listNew2.Add("\"" + sub.Key + "\":{\"se\":{\"t\":\"" + jtemp.props.value.selectedSizeGroupId.text + "\",\"v\":\"" + jtemp.props.value.selectedSizeGroupId.value + "\",\"sn\":\"" + jtemp.props.value.selectedSizeGroupId.subName + "\",\"sizeGroupType\":\"" + jtemp.props.value.selectedSizeGroupId.sizeGroupType + "\"},\"v\":[" + Program.Join(sub.Value, ",") + "]}");
                    }
                    else
                    {
                        listNew2.Add("\"" + sub.Key + "\":[" + Program.Join(sub.Value, ",") + "]");
                    }

                }
                #endregion

                List<string> listNew7 = new List<string>();
                List<string> listNew9 = new List<string>();
                foreach (var sub in dicProp_Custom)
                {
                    // The first entry in the list supplies the property's name and label. Each
                    // entry then becomes an item with its text and value. listNew7 and listNew9
                    // are built identically.
                    code_value s9 = sub.Value[0];
                    List<string> listNew90 = new List<string>();
                    foreach (code_value s90 in sub.Value)
                    {
                        listNew90.Add("{\"text\":\"" + s90.tname + "\",\"value\":\"" + s90.tvalue + "\"}");
                    }
                    listNew9.Add("{\"name\":\"" + s9.pname + "\",\"text\":\"" + s9.ptext + "\",\"items\":[" + Program.Join(listNew90, ",") + "]}");
                    listNew7.Add("{\"name\":\"" + s9.pname + "\",\"text\":\"" + s9.ptext + "\",\"items\":[" + Program.Join(listNew90, ",") + "]}");
                }
                List<string> listNew10 = new List<string>();
                foreach (var sub in dicProp_Custom2)
                {
                    code_value s9 = sub.Value[0];
                    List<string> listNew92 = new List<string>();
                    foreach (code_value s90 in sub.Value)
                    {
                        listNew92.Add("{\"t\":\"" + s90.tname + "\",\"v\":\"" + s90.tvalue + "\"}");
                    }
                    // Abbreviated custom-property object for listProp2: "n" is the name, "t" the
                    // label and "i" the items.
                    listNew10.Add("{\"n\":\"" + s9.pname + "\",\"t\":\"" + s9.ptext + "\",\"i\":[" + Program.Join(listNew92, ",") + "]}");
                }

                // listProp3 receives the sale properties as bare "prop_" members, with "img"
                // renamed to "imgUrl". listProp and listProp2 get them wrapped in "saleProp". All
                // outputs are appended, so the caller's lists keep any earlier content.
                listProp3.Add(Program.Join(listNew3, ",").Replace("\"img\"", "\"imgUrl\""));

                listProp.Add("\"saleProp\":{" + Program.Join(listNew, ",") + "}");
                listProp2.Add("\"saleProp\":{" + Program.Join(listNew2, ",") + "}");
                // The custom-property array is emitted only when at least one custom property
                // exists: as "customSaleProp" in the long forms and as "c" in the short one.
                if (listNew9.Count > 0)
                {
                    listProp.Add("\"customSaleProp\":[" + Program.Join(listNew9, ",") + "]");
                    listProp2.Add("\"c\":[" + Program.Join(listNew10, ",") + "]");
                }

                if (listNew7.Count > 0)
                {
                    listProp3.Add("\"customSaleProp\":[" + Program.Join(listNew7, ",") + "]");
                }


                #endregion

                List<string> listProp11 = new List<string>();

                #region sku
                List<string> listProp11_2 = new List<string>();
                List<string> listProp11_3 = new List<string>();

                // Each remaining row becomes one SKU entry in three forms, after each of its
                // attribute strings is resolved back to its entity.
                foreach (SkuPrice sub in NewList)
                {
                    List<SkuEntity> sList = new List<SkuEntity>();

                    #region

                    foreach (var sub1 in sub.listSkuAttr)
                    {
                        try
                        {
                            string strcode = sub1.Split(':')[0];
                            string strvalue = sub1.Split(':')[1];
                            // The entity is found by taking the first group that holds any value
                            // with this code, then the value with exactly this attribute. A
                            // missing group or value throws, and that attribute is skipped.
                            SkuEntity skuEntity = ((from x in step.skulist_all
                                                    where x.Any(y => y.attribute.Contains(strcode + ":"))
                                                    select x).First()).Where(x => x.attribute == sub1).First();

                            sList.Add(skuEntity);
                        }
                        catch
                        {
                        }
                    }

                    #endregion
                    // A row with any unresolved attribute gets stock "0" and is left out of the
                    // SKU output.
                    if (sList.Count < sub.listSkuAttr.Count)
                    {
                        sub.num = "0";
                    }
                    else
                    {
                        string skuval = "";
                        string skuKey = "";
                        List<string> listProp3_1 = new List<string>();
                        List<string> listProp3_0 = new List<string>();
                        List<string> listProp3_0_2 = new List<string>();

                        if (sList.Count > 0)
                        {
                            foreach (var sub1 in sList)
                            {
                                string strcode = sub1.attribute.Split(':')[0];
                                string strvalue = sub1.attribute.Split(':')[1];
                                if (strvalue.Contains("-wo"))
                                {
                                    Regex reg = new Regex(@"(\d+)");
                                    strvalue = reg.Match(strvalue).Value;
                                }
                                if (sub1.remarks == null)
                                {
                                    sub1.remarks = "";
                                }
                                // 1627207 values also carry remark and image in the full form and
                                // the listProp2 form. Other values get only name, value, text and
                                // label.
                                if (sub1.attribute.Contains("1627207"))
                                {
                                    //列表显示
                                    listProp3_0.Add("\"prop_" + strcode + "\":{\"value\":\"" + strvalue + "\",\"text\":\"\"}");

                                    #region
                                    //公布的
                                    listProp3_1.Add("{\"name\":\"p-" + strcode + "\",\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName.Replace("alias", "") + "\",\"remark\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"" + sub1.imagepath + "\",\"label\":\"" + sub1.name + "\"}");

                                    //type2公布的
                                    if (!string.IsNullOrEmpty(sub1.imagepath) && File.Exists(sub1.imagepath))
                                    {
                                        // In this form the image field is the attribute with its
                                        // colon removed, so "100:5" gives "1005". It is filled
                                        // only when imagepath names an existing file.
                                        listProp3_0_2.Add("{\"name\":\"p-" + strcode + "\",\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName + "\",\"remark\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"" + sub1.attribute.Replace(":", "") + "\",\"label\":\"" + sub1.name + "\"}");
                                    }
                                    else
                                    {
                                        listProp3_0_2.Add("{\"name\":\"p-" + strcode + "\",\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName + "\",\"remark\":\"" + sub1.remarks.Replace("alias", "") + "\",\"img\":\"\",\"label\":\"" + sub1.name + "\"}");
                                    }
                                    #endregion
                                }
                                else
                                {
                                    //列表显示
                                    listProp3_0.Add("\"prop_" + strcode + "\":{\"value\":\"" + strvalue + "\",\"text\":\"\"}");

                                    #region
                                    //公布的
                                    listProp3_1.Add("{\"name\":\"p-" + strcode + "\",\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName.Replace("alias", "") + "\",\"label\":\"" + sub1.name + "\"}");

                                    //平台API的
                                    listProp3_0_2.Add("{\"name\":\"p-" + strcode + "\",\"value\":" + strvalue + ",\"text\":\"" + sub1.skuName.Replace("alias", "") + "\",\"label\":\"" + sub1.name + "\"}");

                                    #endregion
                                }

                                // skuval joins "code-value" pairs with "_" in attribute order and
                                // prefixes codes containing "-" with "p-". For example, "100:5"
                                // followed by "200:-1001" gives "100-5_200--1001".
                                if (skuval == "")
                                {
                                    if (strcode.Contains("-"))
                                    {
                                        skuval = "p-" + strcode + "-" + strvalue;
                                    }
                                    else
                                    {
                                        skuval = strcode + "-" + strvalue;
                                    }
                                }
                                else
                                {
                                    if (strcode.Contains("-"))
                                    {
                                        skuval += "_p-" + strcode + "-" + strvalue;
                                    }
                                    else
                                    {
                                        skuval += "_" + strcode + "-" + strvalue;
                                    }
                                }

                                // skuKey wraps each "code:value" in "$" signs, so the same two
                                // attributes give "$100:5$$200:-1001$".
                                skuKey += "$" + strcode + ":" + strvalue + "$";

                            }
                        }

                        List<string> listProp4 = new List<string>();
                        // Price and stock go into listProp3 as quoted strings here, but into
                        // listProp and listProp2 unquoted, so they must be numeric text at this
                        // point.
                        listProp4.Add("\"price\":\"" + sub.price + "\"");
                        listProp4.Add("\"quantity\":\"" + sub.num + "\"");

                        List<string> listPropP = new List<string>();
                        listPropP.Add("\"skuStock\":" + sub.num);
                        listPropP.Add("\"skuPrice\":" + sub.price);
                        listPropP.Add("\"skuOuterId\":\"\"");
                        //调整sku字段排序
                        try
                        {
                            // Every further field named in the form's sku sequence, other than
                            // stock, price, outer id and barcode, is added with the value "0".
                            if (obj0 != null && obj0.components != null && obj0.components.sku != null && obj0.components.sku.props != null && obj0.components.sku.props.sequence != null)
                            {
                                foreach (var sub1 in obj0.components.sku.props.sequence)
                                {
                                    if (sub1 != "skuStock" && sub1 != "skuPrice" && sub1 != "skuOuterId" && sub1 != "skuBarcode" && sub1 != "skuOuterId")
                                    {
                                        listPropP.Add("\"" + sub1 + "\":\"0\"");
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        listProp11_3.Add("{" + Program.Join(listProp4, ",") + "," + Program.Join(listProp3_0, ",") + ",\"sku_val_key\":\"" + skuKey + "\"}");
                        // listProp and listProp2 share the stock, price and extra fields and
                        // differ only in their props array. Every SKU is marked selected, with no
                        // read-only fields.
                        listProp11.Add("{" + Program.Join(listPropP, ",") + ",\"props\":[" + Program.Join(listProp3_1, ",") + "],\"action\":{\"selected\":true},\"readonlyFields\":[],\"salePropKey\":\"" + skuval + "\"}");
                        listProp11_2.Add("{" + Program.Join(listPropP, ",") + ",\"props\":[" + Program.Join(listProp3_0_2, ",") + "],\"action\":{\"selected\":true},\"readonlyFields\":[],\"salePropKey\":\"" + skuval + "\"}");
                    }
                }

                // The three SKU arrays are appended last, after the sale-property members.
                listProp.Add("\"sku\":[" + Program.Join(listProp11, ",") + "]");
                listProp2.Add("\"sku\":[" + Program.Join(listProp11_2, ",") + "]");
                listProp3.Add("\"sku\":[" + Program.Join(listProp11_3, ",") + "]");

                #endregion

                #endregion
            }

            catch (Exception ex)
            {
                // The ref output lists keep the fragments that were appended before the failure,
                // and the closing block below still runs.
                tumesage = "error:" + ex.ToString() + "==" + ex.StackTrace.ToString();
            }

            // Runs after success or failure. It finds the lowest price among in-stock rows and the
            // total stock. It edits the rows after the fragments were built, so its changes never
            // reach the JSON output.
            int intStockFinal = 0;
            decimal dPriceFinal_temp = 0;
            if (step.skupriceList.Count > 0)
            {
                foreach (SkuPrice sub in step.skupriceList)
                {
                    if (sub.num == "")
                    {
                        sub.num = "0";
                    }
                    if (sub.price == "")
                    {
                        sub.price = "0";
                    }

                    try
                    {
                        // The first in-stock row sets the running price. A later in-stock row with
                        // a lower non-zero price replaces it, while one priced 0 takes the running
                        // price and loses its stock. Rows (5, 30), (2, 0), (1, 25) as (stock,
                        // price) give dPrice 25, and the second row becomes (0, 30), so the stock
                        // total is 5 + 0 + 1 = 6.
                        if (dPriceFinal_temp == 0 && decimal.Parse(sub.num) > 0)
                        {
                            dPriceFinal_temp = decimal.Parse(sub.price);
                        }

                        if (dPriceFinal_temp > decimal.Parse(sub.price) && decimal.Parse(sub.num) > 0)
                        {
                            if (decimal.Parse(sub.price) != 0)
                            {
                                dPriceFinal_temp = decimal.Parse(sub.price);
                            }
                            else
                            {
                                sub.price = dPriceFinal_temp.ToString();
                                sub.num = "0";
                            }
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        if (sub.num == "")
                        {
                            sub.num = "0";
                        }
                        // Stock is summed after the price step, so a row zeroed just above adds
                        // nothing.
                        intStockFinal += int.Parse(sub.num);
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                try
                {
                    // Without rows, stock comes from qualityText and the price is the listing
                    // price converted through ipriceCS and ipriceJS. A parse failure leaves the
                    // values reached so far, 0 by default.
                    if (step.qualityText == "")
                    {
                        step.qualityText = "0";
                    }
                    intStockFinal = int.Parse(step.qualityText);
                    dPriceFinal_temp = csvIndex.ipriceCS * decimal.Parse(step.priceText) + csvIndex.ipriceJS;
                }
                catch
                {
                }
            }

            dPrice = dPriceFinal_temp;
            intNum = intStockFinal;
            if (step.qualityText == "")
            {
                step.qualityText = "0";
            }
            // A stock of 0 falls back to qualityText. This int.Parse is outside any try, so a
            // non-numeric qualityText ends the method with an exception to the caller.
            if (intNum == 0)
            {
                intNum = int.Parse(step.qualityText);
            }

        }
    }
}
