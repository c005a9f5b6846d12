/*
 * Builds the list of JSON key and value fragments that fill a listing's attribute form. It reads
 * the form's field groups from obj and matches each field to ItemEntity.attributteList, by label
 * for field names and by value for option texts. It then writes one fragment for each chosen
 * value. A first pass adds default attributes for required fields the product lacks, which the
 * later passes can then match by name. A second pass handles the field whose id contains 13021751,
 * the wrap_20000 group when bOtherBrand is set, and every other wrap_ group and prop_ field; a
 * third pass handles wrap_20000 again when bOtherBrand is false. Where a chosen option has
 * dependent sub-fields, the marketplace's get_data service is asked for them, and random codes
 * made once at the start are written into sub-fields that need free text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraroRo.tb;
using DraroRo;
using System.Text.RegularExpressions;

public static partial class Helper
{
    /// <summary>
    /// Returns fragments such as "prop_1":{"value":"2","text":"Red"}, "prop_1":[...] or
    /// "prop_1":"Red;Size;K37", each a key and a JSON value with no enclosing braces. obj gives the
    /// form layout. ItemEntity gives catid, bTmall and attributteList, which is changed in place by
    /// the first pass. bOtherBrand chooses which of the two wrap_20000 handlers runs, and tuMessage
    /// carries an error text back to the caller.
    /// </summary>
    public static List<string> CSV_Check_Attribute_Csv(DraroRo.tb.Rootobject obj, DraroRo.StepTranferEntity ItemEntity, List<Helper.SubProp_Item> listSubItem, bool bOtherBrand, ref string tuMessage)
    {
        // Cleared on entry so no text from an earlier call survives. Only the wrap_20000 handler
        // for a required child without a custom setting, and the catch at the end, put a
        // non-empty text here.
        tuMessage = "";
        // Read once and used in most get_data URLs. The deeper subProps URLs read ItemEntity.catid
        // again, which holds the same value because nothing in this method writes catid.
        var entityCatid = ItemEntity.catid;
        // Fragments are kept in the order they are produced. The same key can occur more than
        // once, for example a field written first as an option object and then as a value;pairs
        // string.
        List<string> ret = new List<string>();
        // One try wraps the whole method. The first exception, such as First finding no match, an
        // index into an empty options array or Any on a null array, ends the work, returns only
        // what ret already holds and leaves "error:" and its message in tuMessage.
        try
        {
            // Groups whose comid is props; every pass below walks only this list, in the order the
            // form declares it.
            List<Item1> listProp = new List<Item1>();
            // Groups whose comid is saleProps are gathered here by the same walk as listProp.
            List<Item1> listSaleProp = new List<Item1>();
            // Every non-null colors array found in any kept group's fields is appended here,
            // duplicates included.
            List<DraroRo.tb.Color> listColor = new List<DraroRo.tb.Color>();

            // Walks three levels of obj.uiConfig.items: a top entry, its groups, and each group's
            // fields. A top entry with null items is skipped.
            foreach (var oitem in obj.uiConfig.items)
            {
                if (oitem.items != null)
                {
                    foreach (var item in oitem.items)
                    {
                        // A group with null items is neither listed nor scanned for colors, so
                        // every group in listProp can be iterated without a null check.
                        if (item.items != null)
                        {
                            // The two comid tests are independent of the color scan: a group
                            // matching neither is still searched for color groups below.
                            if (item.comid == "props")
                            {
                                listProp.Add(item);
                            }

                            if (item.comid == "saleProps")
                            {
                                listSaleProp.Add(item);
                            }

                            foreach (var subitem in item.items)
                            {
                                // Only fields that carry groups are scanned; within them, groups
                                // with null colors are passed over.
                                if (subitem.groups != null)
                                {
                                    //获取颜色组
                                    foreach (var zgroup in subitem.groups)
                                    {
                                        if (zgroup.colors != null)
                                        {
                                            listColor.AddRange(zgroup.colors);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // One Random instance serves both numbers drawn below, while the letter is chosen by a
            // separate Guid shuffle.
            Random random = new Random();
            // The letters A through V, twenty-two in all, from which the first character of the
            // model code is drawn.
            List<string> listVAllPrefix = new List<string>();
            listVAllPrefix.Add("A");
            listVAllPrefix.Add("B");
            listVAllPrefix.Add("C");
            listVAllPrefix.Add("D");
            listVAllPrefix.Add("E");
            listVAllPrefix.Add("F");
            listVAllPrefix.Add("G");
            listVAllPrefix.Add("H");
            listVAllPrefix.Add("I");
            listVAllPrefix.Add("J");
            listVAllPrefix.Add("K");
            listVAllPrefix.Add("L");
            listVAllPrefix.Add("M");
            listVAllPrefix.Add("N");
            listVAllPrefix.Add("O");
            listVAllPrefix.Add("P");
            listVAllPrefix.Add("Q");
            listVAllPrefix.Add("R");
            listVAllPrefix.Add("S");
            listVAllPrefix.Add("T");
            listVAllPrefix.Add("U");
            listVAllPrefix.Add("V");

            // Ordering by a fresh Guid for each element shuffles the list, and element 0 of the
            // shuffle is the chosen letter.
            string vPrefix1 = listVAllPrefix.OrderBy(x => Guid.NewGuid()).ToList()[0];

            // Next treats its upper bound as exclusive, so iPrefix runs from 10 to 89 and always
            // has two digits.
            int iPrefix = random.Next(10, 90);

            // The short code is one letter and two digits, for example K37. It is paired with the
            // labels of dependent sub-fields throughout the method.
            string vPrefix = vPrefix1 + iPrefix.ToString();

            // The long code adds a dash and a number from 1 to 909, for example K37-512. It fills
            // the 13021751 field in its required case, custom sub-fields with no attribute, and
            // the subProp_ items of one lookup. Both codes are made once per call, so every field
            // filled in this call gets the same codes.
            string vPrefixDATAsdasdAA = vPrefix + "-" + random.Next(1, 910).ToString();

            //第一个，判断商品必填
            foreach (var item in listProp)
            {
                // First pass: each required field that has no attribute of the same label gets a
                // default attribute taken from a first option. Later passes match attributes by
                // name, so this is what lets them find a value for such fields. The defaults are
                // added to the caller's list.
                foreach (var sub in item.items)
                {
                    //如果输入框必输，却不在ck系统里
                    if (!sub.id.Contains("13021751") && sub.id != "wrap_20000")
                    {
                        // Only required fields get a default. An optional field without a product
                        // value is still absent when the later passes run.
                        if (sub.required)
                        {
                            // Matching is by exact label, so a field the product already names
                            // keeps the product's value and is not touched here.
                            if (!ItemEntity.attributteList.Any(x => x.name == sub.label))
                            {
                                //判断是否wrap开头
                                if (sub.id.StartsWith("wrap_"))
                                {
                                    //找到第一个运费值
                                    foreach (var q in sub.items)
                                    {
                                        // For a wrap_ group the default comes from the first child
                                        // that has at least one option. The attribute is named
                                        // after the group's label, while its value is that child's
                                        // first option text.
                                        if (q.options != null)
                                        {
                                            if (q.options.Length > 0)
                                            {
                                                ItemEntity.attributteList.Add(new AttributeEntity()
                                                {
                                                    name = sub.label,
                                                    value = q.options[0].text,
                                                });
                                                // Leaves the child loop after the first default, so
                                                // a group gets at most one new attribute. A group
                                                // whose children all lack options gets none.
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (sub.id.StartsWith("prop_"))
                                {
                                    // A prop_ field is given its first option's text. A field
                                    // without options, or with an empty array, receives no default
                                    // in this pass.
                                    if (sub.options != null)
                                    {
                                        if (sub.options.Length > 0)
                                        {
                                            ItemEntity.attributteList.Add(new AttributeEntity()
                                            {
                                                name = sub.label,
                                                value = sub.options[0].text,
                                            });
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //品牌判断
            foreach (var item in listProp)
            {
                // Second pass over the same groups. Each field is routed to one of four branches:
                // the field whose id contains 13021751, the wrap_20000 group, any other wrap_
                // group, or any other prop_ field. A field whose id has neither prefix and matches
                // neither special id gets no fragment.
                foreach (var sub in item.items)
                {
                    // This field never reads the product's attributes. It is written either as the
                    // literal ##HH## or as the long random code, and only the required, async and
                    // custom settings decide which.
                    if (sub.id.Contains("13021751"))
                    {
                        // With children, only the first child's settings count; any further
                        // children of this field are ignored.
                        if (sub.items != null)
                        {
                            // Indexing [0] assumes a non-empty items array; an empty one throws
                            // and ends the method through the outer catch.
                            if (sub.items[0].required)
                            {
                                // A required first child with a custom setting and no async source
                                // gets ##HH##. Any other required case, including one with no
                                // custom setting, gets the long code, for example K37-512.
                                if (sub.items[0].async == null && sub.items[0].custom != null)
                                {
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                                else
                                {
                                    ret.Add("\"prop_13021751\":\"" + vPrefixDATAsdasdAA + "\"");
                                }
                            }
                            else
                            {
                                // When the first child is optional, both tests reduce to custom
                                // being set: with custom it gets ##HH##, without it no fragment is
                                // written.
                                if (sub.items[0].required == false && sub.items[0].custom != null && sub.items[0].async == null)
                                {
                                    //不是必须，但不之前公开
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                                else if (sub.items[0].required == false && sub.items[0].custom != null)
                                {
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                            }
                        }
                        else
                        {
                            // Without children the field's own settings decide. A required field
                            // always gets ##HH##, whatever custom or async hold.
                            if (sub.required)
                            {
                                ret.Add("\"prop_13021751\":\"##HH##\"");
                            }
                            else
                            {
                                // An optional field gets ##HH## only when custom is set, whatever
                                // async holds. async is tested for null before getDeliveryParams
                                // is read, so the middle test only runs with a non-null async.
                                if (sub.required == false && sub.custom != null && sub.async == null)
                                {
                                    //不是必须，但不之前公开
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                                else if (sub.required == false && sub.custom != null && sub.async.getDeliveryParams == null)
                                {
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                                else if (sub.required == false && sub.custom != null)
                                {
                                    ret.Add("\"prop_13021751\":\"##HH##\"");
                                }
                            }
                        }

                        //判断品牌打标，如果非必须、也不公开，允许设置自定义品牌
                    }
                    else
                    {
                        //如果是品牌或者产地
                        if (sub.id == "wrap_20000")
                        {
                            //输入框类型的，如有prop有配置，将从配置中寻值
                            if (sub.items != null && bOtherBrand == true)
                            {
                                // Runs only when bOtherBrand is true; otherwise the third pass
                                // handles this group. A required child with an option of value
                                // 29534 takes the first path. Any child that did not take it and
                                // has a custom setting takes the second path. A required child
                                // with neither sets the error text.
                                foreach (var subSub in sub.items)
                                {
                                    // Optional children skip the 29534 test entirely and can reach
                                    // only the custom-value path below.
                                    if (subSub.required)
                                    {
                                        // A required child without options skips the 29534 test
                                        // and can still reach the custom-value path below.
                                        if (subSub.options != null && subSub.options.Any(x => x.value.ToString() == "29534"))
                                        {
                                            // Holds label and value pairs for dependent
                                            // sub-fields. They end up after the literal other/其他
                                            // in a prop_20000 string fragment.
                                            var subListOhter = new List<string>();

                                            //有异步获取
                                            if (subSub.async != null)
                                            {
                                                // Asks for module=subProps with pid set to the child
                                                // id minus its wrap_ or prop_ prefix, so prop_123
                                                // becomes 123, and vid fixed to 29534.
                                                string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "29534" + "&module=subProps");
                                                // A parse failure or a missing member in the
                                                // response is caught here. That only skips the
                                                // sub-field fill; the prop_20000 fragments below are
                                                // still written.
                                                try
                                                {
                                                    // The text returned by getHtml_AddCookies is parsed
                                                    // as tbSubResult.Rootobject. A null result, a null
                                                    // data or a null items list each skip the fill
                                                    // without an exception.
                                                    tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                    if (objSUb != null)
                                                    {
                                                        if (objSUb.data != null)
                                                        {
                                                            if (objSUb.data.items != null)
                                                            {
                                                                // The response is read in a fixed order, and only
                                                                // the first branch that applies runs. First, items
                                                                // whose id contains subProp_ are each paired with
                                                                // the short code. Next, the first required item
                                                                // without options is paired with it. Otherwise the
                                                                // items are matched against the product's
                                                                // attributes.
                                                                if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                                {
                                                                    // Pairs go in as label then value, so two subProp_
                                                                    // items give four entries, for example Model, K37,
                                                                    // Code, K37, all with the same short code.
                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                    {
                                                                        subListOhter.Add(subSubSub.label);
                                                                        subListOhter.Add(vPrefix);
                                                                    }
                                                                }
                                                                else if (objSUb.data.items.Any(x => (x.options == null || (x.options != null && x.options.Count() == 0)) && x.required == true))
                                                                {
                                                                    // In this copy an empty options array counts the
                                                                    // same as a null one. Most later copies test only
                                                                    // for null, so an item with an empty array does not
                                                                    // qualify there.
                                                                    tbSubResult.Item cek2 = objSUb.data.items.First(x => (x.options == null || (x.options != null && x.options.Count() == 0)) && x.required == true);
                                                                    subListOhter.Add(cek2.label);
                                                                    subListOhter.Add(vPrefix);
                                                                }
                                                                else
                                                                {
                                                                    // Keeps the returned items whose label names one of
                                                                    // the product's attributes, in response order.
                                                                    var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                                    // When no returned item is named by an attribute,
                                                                    // the first item that accepts custom text is filled.
                                                                    // It takes the attribute of its label if one exists,
                                                                    // and otherwise the literal 见描述. With no such item
                                                                    // nothing is added.
                                                                    if (listBeFind.Count == 0)
                                                                    {
                                                                        if (objSUb.data.items.Any(x => x.custom != null))
                                                                        {
                                                                            var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                            var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                            if (liest111.Count > 0)
                                                                            {
                                                                                subListOhter.Add(firstItem.label);
                                                                                subListOhter.Add(liest111[0].value + "");
                                                                            }
                                                                            else
                                                                            {
                                                                                subListOhter.Add(firstItem.label);
                                                                                subListOhter.Add("见描述");
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        foreach (var sub_kk in listBeFind)
                                                                        {
                                                                            // Options are chosen by comparing their text with
                                                                            // the values of all attributes, not only the one
                                                                            // named after sub_kk. Any attribute value equal to
                                                                            // an option's text selects that option, and several
                                                                            // options can be selected.
                                                                            var subBeFind = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                            if (subBeFind.Count > 0)
                                                                            {
                                                                                // Each selected option becomes its own fragment
                                                                                // under sub_kk.id, so a field with two selected
                                                                                // options yields two fragments with the same key.
                                                                                foreach (var subZbeFind in subBeFind)
                                                                                {
                                                                                    //只允许有值
                                                                                    ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                                    // An option that names its own subProps pid and vid
                                                                                    // leads one level deeper. The pid is used as given,
                                                                                    // without removing a prefix.
                                                                                    if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                                    {
                                                                                        // vHtml and objSUb are overwritten here, which is
                                                                                        // harmless for the enclosing loop because listBeFind
                                                                                        // was copied to a list before the loop began.
                                                                                        vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                        objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                                                        if (objSUb != null)
                                                                                        {
                                                                                            if (objSUb.data != null)
                                                                                            {
                                                                                                if (objSUb.data.items != null)
                                                                                                {
                                                                                                    // At the deeper level an item is kept when one of
                                                                                                    // its option texts equals an attribute name, not a
                                                                                                    // value. Every option of a kept item is then
                                                                                                    // written, not only the one that matched.
                                                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                                    {
                                                                                                        if (subSubSub.options != null)
                                                                                                        {
                                                                                                            foreach (var subSubSubOption in subSubSub.options)
                                                                                                            {
                                                                                                                ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }

                                                                                        //传入这两参数就调接口取下级
                                                                                    }
                                                                                }

                                                                                // Moves on to the next sub-field. The custom and
                                                                                // required fallbacks below therefore apply only to a
                                                                                // sub-field with no selected option.
                                                                                continue;
                                                                            }
                                                                            else
                                                                            {
                                                                                // A sub-field that accepts custom text gets a -1
                                                                                // entry, the form used throughout this method for
                                                                                // text not taken from the option list.
                                                                                if (sub_kk.custom != null)
                                                                                {
                                                                                    // The long code is the default, and it is replaced
                                                                                    // by the value of the attribute named after the
                                                                                    // sub-field when one exists.
                                                                                    var findInAliasvalue = vPrefixDATAsdasdAA;

                                                                                    if (ItemEntity.attributteList.Any(x => x.name == sub_kk.label))
                                                                                    {
                                                                                        var findInAlias = ItemEntity.attributteList.First(x => x.name == sub_kk.label);

                                                                                        findInAliasvalue = findInAlias.value;
                                                                                    }

                                                                                    ret.Add("\"" + sub_kk.id + "\":{\"value\":-1,\"text\":\"" + findInAliasvalue + "\"}");
                                                                                }
                                                                                else if (sub_kk.required)
                                                                                {
                                                                                    // A required sub-field with no usable match falls
                                                                                    // back to its first option, and an optional one is
                                                                                    // left out. An empty options array leaves even a
                                                                                    // required sub-field unwritten.
                                                                                    if (sub_kk.options != null)
                                                                                    {
                                                                                        if (sub_kk.options.Length > 0)
                                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + sub_kk.options[0].value + "\",\"text\":\"" + sub_kk.options[0].text + "\"}");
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
                                                catch
                                                {
                                                }
                                            }

                                            // The prop_20000 object with value 29534 and empty
                                            // text is written whether or not the lookup ran. When
                                            // pairs were collected, a second prop_20000 fragment
                                            // follows as a string beginning with other/其他.
                                            if (sub.custom == null)
                                            {
                                                ret.Add("\"prop_20000\":{\"value\":\"29534\",\"text\":\"\"}");
                                                if (subListOhter.Count > 0)
                                                {
                                                    // The string is other/其他 followed by the pairs, for
                                                    // example other/其他;Model;K37 when Program.Join
                                                    // separates Model and K37 with a semicolon.
                                                    ret.Add("\"prop_20000\":\"other/其他;" + Program.Join(subListOhter, ";") + "\"");
                                                }
                                            }
                                            else
                                            {
                                                // This branch is chosen by the group's custom
                                                // setting, not the child's. It differs from the one
                                                // above only in the doubled separator after
                                                // other/其他, which leaves an empty segment before the
                                                // pairs.
                                                ret.Add("\"prop_20000\":{\"value\":\"29534\",\"text\":\"\"}");
                                                if (subListOhter.Count > 0)
                                                {
                                                    ret.Add("\"prop_20000\":\"other/其他;;" + Program.Join(subListOhter, ";") + "\"");
                                                }
                                            }

                                            // Skips the custom-value path below for this child, so
                                            // a child offering 29534 never also receives the 其他品牌
                                            // string.
                                            continue;
                                        }
                                    }

                                    // Custom-value path for any child, required or optional, that
                                    // did not take the 29534 path. Its prop_20000 string starts
                                    // with 其他品牌 and gathers sub-field pairs from up to two
                                    // lookups.
                                    if (subSub.custom != null)
                                    {
                                        // The first entry is fixed, so the fragment written at the
                                        // end of this path always has at least one segment.
                                        List<string> listOhter = new List<string>();

                                        //先设置prop_20000
                                        listOhter.Add("其他品牌");

                                        //有异步获取
                                        if (subSub.async != null)
                                        {
                                            // The first lookup runs only if the option query
                                            // supplies parameters. vParam stays empty when
                                            // optionQuery or its param is null.
                                            string vParam = "";

                                            if (subSub.async.optionQuery != null)
                                            {
                                                // A throw while reading the query settings is
                                                // swallowed here, so the second lookup below still
                                                // runs.
                                                try
                                                {
                                                    if (subSub.async.optionQuery.param != null)
                                                    {
                                                        var param2 = subSub.async.optionQuery.param;

                                                        // pid is left empty when the query has none, for
                                                        // example catId=50&module=m&pid= with a null pid.
                                                        vParam = "catId=" + param2.catId + "&module=" + param2.module + "&pid=" + (param2.pid == null ? "" : param2.pid);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            string vHtml = "";

                                            if (!string.IsNullOrEmpty(vParam))
                                            {
                                                // The option query's own catId, module and pid
                                                // replace the subProps form used elsewhere.
                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&" + vParam);

                                                try
                                                {
                                                    tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                    if (objSUb != null)
                                                    {
                                                        if (objSUb.data != null)
                                                        {
                                                            if (objSUb.data.items != null)
                                                            {
                                                                // Same reading order as on the 29534 path. Here the
                                                                // required-without-options test looks only for null
                                                                // options, so an item with an empty array falls
                                                                // through to attribute matching.
                                                                if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                                {
                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                    {
                                                                        listOhter.Add(subSubSub.label);
                                                                        listOhter.Add(vPrefix);
                                                                    }
                                                                }
                                                                else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                                {
                                                                    tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                    listOhter.Add(cek2.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                                else
                                                                {
                                                                    var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                    if (listBeFind.Count == 0)
                                                                    {
                                                                        // The first custom item takes the matching attribute
                                                                        // value or the literal 见描述, exactly as on the 29534
                                                                        // path.
                                                                        if (objSUb.data.items.Any(x => x.custom != null))
                                                                        {
                                                                            var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                            var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                            if (liest111.Count > 0)
                                                                            {
                                                                                listOhter.Add(firstItem.label);
                                                                                listOhter.Add(liest111[0].value + "");
                                                                            }
                                                                            else
                                                                            {
                                                                                listOhter.Add(firstItem.label);
                                                                                listOhter.Add("见描述");
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // A matched sub-field writes each selected option
                                                                        // into ret. Unlike the 29534 path, a sub-field with
                                                                        // no selected option gets no custom or required
                                                                        // fallback.
                                                                        foreach (var sub_kk in listBeFind)
                                                                        {
                                                                            var subBeFind = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                            foreach (var subZbeFind in subBeFind)
                                                                            {
                                                                                //只允许有值
                                                                                ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                                // The deeper call keeps the pid and vid as given
                                                                                // and, like the other copies, writes every option of
                                                                                // an item whose options name an attribute.
                                                                                if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                                {
                                                                                    vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                    objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                                                    if (objSUb != null)
                                                                                    {
                                                                                        if (objSUb.data != null)
                                                                                        {
                                                                                            if (objSUb.data.items != null)
                                                                                            {
                                                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                                {
                                                                                                    if (subSubSub.options != null)
                                                                                                    {
                                                                                                        foreach (var subSubSubOption in subSubSub.options)
                                                                                                        {
                                                                                                            ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            // The second lookup always runs when async is set,
                                            // whatever the first one returned. It uses subProps
                                            // for the child id without its prefix and an empty
                                            // vid, and its pairs come after those of the first
                                            // lookup, so a label can appear twice in the final
                                            // string.
                                            vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "" + "&module=subProps");

                                            // Caught separately from the first lookup, so a
                                            // failure here keeps the pairs the first lookup
                                            // already added.
                                            try
                                            {
                                                tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                if (objSUb != null)
                                                {
                                                    if (objSUb.data != null)
                                                    {
                                                        if (objSUb.data.items != null)
                                                        {
                                                            // Reads this response with the same three-way order,
                                                            // adding to the same listOhter.
                                                            if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                            {
                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                {
                                                                    listOhter.Add(subSubSub.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                            }
                                                            else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                            {
                                                                tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                listOhter.Add(cek2.label);
                                                                listOhter.Add(vPrefix);
                                                            }
                                                            else
                                                            {
                                                                // The attribute match for the second lookup reuses
                                                                // the name listBeFind in a new scope; nothing from
                                                                // the first lookup's matching is carried over.
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                if (listBeFind.Count == 0)
                                                                {
                                                                    // 见描述 is again the fallback text for the first
                                                                    // custom item.
                                                                    if (objSUb.data.items.Any(x => x.custom != null))
                                                                    {
                                                                        var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                        var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                        if (liest111.Count > 0)
                                                                        {
                                                                            listOhter.Add(firstItem.label);
                                                                            listOhter.Add(liest111[0].value + "");
                                                                        }
                                                                        else
                                                                        {
                                                                            listOhter.Add(firstItem.label);
                                                                            listOhter.Add("见描述");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Selected options and their deeper levels go
                                                                    // straight into ret as separate fragments, while
                                                                    // only the pairs from the first two reading branches
                                                                    // go into the string.
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        var subBeFind = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                        foreach (var subZbeFind in subBeFind)
                                                                        {
                                                                            //只允许有值
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                            {
                                                                                                if (subSubSub.options != null)
                                                                                                {
                                                                                                    foreach (var subSubSubOption in subSubSub.options)
                                                                                                    {
                                                                                                        ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }

                                                                                //传入这两参数就调接口取下级
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Written even when no lookup added pairs, so prop_20000
                                        // can be just 其他品牌. When async is null this is the only
                                        // fragment this path writes.
                                        ret.Add("\"prop_20000\":\"" + Program.Join(listOhter, ";") + "\"");
                                    }
                                    else if (subSub.required)
                                    {
                                        // A required child with no custom setting that did not
                                        // take the 29534 path reports an error through tuMessage.
                                        // Nothing is written for it, and the loop still goes on to
                                        // the next child.
                                        tuMessage = "error:不前类目不支持自定义品牌，放弃上传";
                                    }
                                }
                            }
                        }
                        else if (sub.id.StartsWith("wrap_"))
                        {
                            // Any other wrap_ group: each child is matched on its own label. The
                            // handling depends first on whether the child has options, then on the
                            // child's or the group's type, then on matches and settings.
                            foreach (var subSub in sub.items)
                            {
                                // Attributes named after the child, in list order; entry 0 is used
                                // wherever a single value is needed.
                                var subBeFind = ItemEntity.attributteList.Where(x => x.name == subSub.label).ToList();

                                // A child without options is a free-text field and is filled only
                                // when it is required.
                                if (subSub.options == null)
                                {
                                    if (subSub.required)
                                    {
                                        // The product's value is written as a plain string. With
                                        // no attribute no direct fragment is written, though the
                                        // lookup below may still run.
                                        if (subBeFind.Count > 0)
                                        {
                                            ret.Add("\"" + subSub.id + "\":\"" + EscapeJsonText(subBeFind[0].value) + "\"");
                                        }

                                        // Pairs from the lookup are written after the child's
                                        // value in a second fragment under the same id.
                                        List<string> subListOhter = new List<string>();

                                        //有异步获取
                                        if (subSub.async != null)
                                        {
                                            // vid is empty because a text field has no chosen
                                            // option.
                                            string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "" + "&module=subProps");

                                            // Any failure inside the lookup is swallowed here, so
                                            // the direct fragment above stays in ret.
                                            try
                                            {
                                                tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                if (objSUb != null)
                                                {
                                                    if (objSUb.data != null)
                                                    {
                                                        if (objSUb.data.items != null)
                                                        {
                                                            // Same three-way reading order, with the short code
                                                            // as the value of subProp_ items and of the first
                                                            // required item without options.
                                                            if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                            {
                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                {
                                                                    subListOhter.Add(subSubSub.label);
                                                                    subListOhter.Add(vPrefix);
                                                                }
                                                            }
                                                            else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                            {
                                                                tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                subListOhter.Add(cek2.label);
                                                                subListOhter.Add(vPrefix);
                                                            }
                                                            else
                                                            {
                                                                // Returned items are again matched to attributes by
                                                                // label.
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                                if (listBeFind.Count == 0)
                                                                {
                                                                    // In this copy there is no 见描述 fallback: the first
                                                                    // custom item is filled only when an attribute
                                                                    // carries its label, and otherwise nothing is added.
                                                                    if (objSUb.data.items.Any(x => x.custom != null))
                                                                    {
                                                                        var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                        var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                        if (liest111.Count > 0)
                                                                        {
                                                                            subListOhter.Add(firstItem.label);
                                                                            subListOhter.Add(liest111[0].value + "");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        // Options are selected by value against all
                                                                        // attributes and written under the sub-field's id,
                                                                        // followed by their deeper level.
                                                                        List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                        foreach (var subZbeFind in listGoudOption)
                                                                        {
                                                                            //只允许有值
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            // The deeper subProps call uses the option's pid as
                                                                            // given.
                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                            {
                                                                                                if (subSubSub.options != null)
                                                                                                {
                                                                                                    foreach (var subSubSubOption in subSubSub.options)
                                                                                                    {
                                                                                                        ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }

                                                                            //传入这两参数就调接口取下级
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            //查找请求，找到：有subProp_的，有required的
                                        }

                                        // The combined fragment reads subBeFind[0], so it is
                                        // written only when the product has an attribute for this
                                        // label.
                                        if (subListOhter.Count > 0 && subBeFind.Count > 0)
                                        {
                                            // The key repeats the child id, so the child can
                                            // appear twice: once as value and once as value;pairs,
                                            // for example "wrap_7":"Steel" then
                                            // "wrap_7":"Steel;Grade;K37".
                                            ret.Add("\"" + subSub.id + "\":\"" + EscapeJsonText(subBeFind[0].value + ";" + Program.Join(subListOhter, ";")) + "\"");
                                        }
                                    }
                                }
                                else
                                {
                                    // listOptionFind holds the child's options whose text equals a
                                    // matched attribute value, in option order.
                                    List<DraroRo.tb.Option3> listOptionFind = subSub.options.Where(x => subBeFind.Any(y => y.value == x.text)).ToList();

                                    // subNotFind holds the matched attributes whose value equals
                                    // no option text. For example, values Red and Teal against
                                    // options Red and Blue give listOptionFind [Red] and
                                    // subNotFind [Teal].
                                    var subNotFind = (from aixTemp in subBeFind let subNotFind2temp = subSub.options.Any(y => y.text == aixTemp.value) where !subNotFind2temp select aixTemp).ToList();

                                    // Multi-select children are written as a JSON array. It holds
                                    // every found option, or failing that a single -1 entry with
                                    // the first unmatched value; with neither, the array is empty:
                                    // [].
                                    if (subSub.type == "checkbox_props" || subSub.type == "pop_multiple")
                                    {
                                        //多个值
                                        List<string> listTStr = new List<string>();
                                        if (listOptionFind.Count > 0)
                                        {
                                            foreach (var ooo in listOptionFind)
                                            {
                                                listTStr.Add("{\"value\":\"" + ooo.value + "\",\"text\":\"" + ooo.text + "\"}");
                                            }
                                        }
                                        else if (subNotFind.Count > 0)
                                        {
                                            // Only the first unmatched value is used, even when
                                            // the product has several.
                                            listTStr.Add("{\"value\":-1,\"text\":\"" + subNotFind[0].value + "\"}");
                                        }
                                        else
                                        {
                                            foreach (var ooo in listOptionFind)
                                            {
                                                listTStr.Add("{\"value\":\"" + ooo.value + "\",\"text\":\"" + ooo.text + "\"}");
                                            }
                                        }

                                        ret.Add("\"" + subSub.id + "\":[" + Program.Join(listTStr, ",") + "]");
                                    }
                                    else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                    {
                                        //亚克力100%亚克力
                                        List<DraroRo.AttributeEntity> okList = subBeFind.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                        // Content mode is chosen by the group's type, not the
                                        // child's. Each attribute value containing one of the
                                        // group's option texts becomes that option's value plus a
                                        // percentage, written under the group id. allNumber sums
                                        // the percentages so the last one can make the total 100.
                                        var allNumber = 0;

                                        // The first run of digits in the value is taken as the
                                        // percentage. A value with no digits, or a number too
                                        // large for Int32, makes Parse throw, and the caught throw
                                        // leaves the default of 10.
                                        Regex r = new Regex("(\\d+)");

                                        List<string> listoKk = new List<string>();
                                        for (var i = 0; i < okList.Count; i++)
                                        {
                                            var sub33 = okList[i];
                                            // sub44 is the first group option whose text occurs in
                                            // the value, so when two option texts both occur,
                                            // their order in the options array decides.
                                            var sub44 = sub.options.First(x => sub33.value.Contains(x.text));

                                            var tIntNumber = 10;
                                            try
                                            {
                                                tIntNumber = Int32.Parse(r.Match(sub33.value).Groups[1].Value);
                                            }
                                            catch
                                            {
                                            }

                                            allNumber += tIntNumber;

                                            // Worked examples. Values of 60 and 30 sum to 90, so
                                            // the last becomes 30 + 10 = 40. Values of 70 and 50
                                            // sum to 120, so the last becomes 50 - 20 = 30. A
                                            // single value without digits becomes 10 + 90 = 100.
                                            if (i == okList.Count - 1)
                                            {
                                                if (allNumber != 100)
                                                {
                                                    tIntNumber += (100 - allNumber);
                                                }
                                            }
                                            // The option value and the number are concatenated
                                            // with no separator, so option value 11 and 40 give
                                            // 1140%. The entries are passed to Program.Join with a
                                            // space.
                                            listoKk.Add(sub44.value + tIntNumber.ToString() + "%");
                                        }

                                        ret.Add("\"" + sub.id + "\":\"" + Program.Join(listoKk, " ") + "\"");
                                    }
                                    else if (subSub.type == "prop_needcontent")
                                    {
                                        // Content-text mode keeps attributes whose value contains
                                        // one of the child's option texts. Only those values
                                        // holding the ##content## marker are then used.
                                        List<AttributeEntity> okList = subBeFind.Where(x => subSub.options.Any(y => x.value.Contains(y.text))).ToList();

                                        List<string> listT = new List<string>();
                                        foreach (var issT in okList)
                                        {
                                            if (issT.value.IndexOf("##content##") != -1)
                                            {
                                                // The split yields option text and content, for
                                                // example Cotton##content##80% gives option Cotton
                                                // with content 80%.
                                                var listContent = issT.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                                // RemoveEmptyEntries drops blank parts, so a value
                                                // with an empty side or with the marker twice, which
                                                // gives three parts, is skipped.
                                                if (listContent.Count == 2)
                                                {
                                                    // First throws when no option text equals the part
                                                    // before the marker, and the outer catch then ends
                                                    // the method.
                                                    var subBT = subSub.options.First(x => x.text == listContent[0]);
                                                    listT.Add("{\"value\":\"" + subBT.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                                }
                                            }
                                        }

                                        // The key puts prop_ in front of the child id. The array
                                        // is empty when no kept value carried the marker in a
                                        // two-part form.
                                        ret.Add("\"prop_" + subSub.id + "\":[" + Program.Join(listT, ",") + "]");
                                    }
                                    else if (listOptionFind.Count > 0)
                                    {
                                        // A single-select child with a found option: only the
                                        // first found option is written, followed by its dependent
                                        // sub-fields.
                                        ret.Add("\"" + subSub.id + "\":{\"value\":\"" + listOptionFind[0].value + "\",\"text\":\"" + listOptionFind[0].text + "\"}");

                                        // Pairs collected here go after the option's text in a
                                        // string fragment under the child id.
                                        List<string> listOhter = new List<string>();

                                        //有异步获取
                                        if (listOptionFind[0].async != null || subSub.async != null)
                                        {
                                            // The sub-fields are looked up when either the chosen
                                            // option or the child has an async source. vid is the
                                            // chosen option's value, so the service answers for
                                            // that choice.
                                            string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listOptionFind[0].value + "&module=subProps");
                                            try
                                            {
                                                tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                if (objSUb != null)
                                                {
                                                    if (objSUb.data != null)
                                                    {
                                                        if (objSUb.data.items != null)
                                                        {
                                                            // The usual reading order, pairing subProp_ items
                                                            // and the first required item without options with
                                                            // the short code.
                                                            if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                            {
                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                {
                                                                    listOhter.Add(subSubSub.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                            }
                                                            else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                            {
                                                                tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                listOhter.Add(cek2.label);
                                                                listOhter.Add(vPrefix);
                                                            }
                                                            else
                                                            {
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                if (listBeFind.Count == 0)
                                                                {
                                                                    // With no returned item named by an attribute, the
                                                                    // first custom item is filled only from an attribute
                                                                    // with its label; there is no 见描述 here.
                                                                    if (objSUb.data.items.Any(x => x.custom != null))
                                                                    {
                                                                        var firstItem = objSUb.data.items.First(x => x.custom != null);
                                                                        var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                        if (liest111.Count > 0)
                                                                        {
                                                                            listOhter.Add(firstItem.label);
                                                                            listOhter.Add(liest111[0].value + "");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        // For each matched sub-field, options are selected
                                                                        // by value against all attributes.
                                                                        List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                        // A matched sub-field with no selected option is
                                                                        // handled here. A custom sub-field adds its label
                                                                        // and the product's value, and a required one with
                                                                        // options writes its first option; either case ends
                                                                        // the loop over listBeFind through break, so later
                                                                        // sub-fields are not visited.
                                                                        if (listGoudOption.Count == 0)
                                                                        {
                                                                            // findInAlias is never null, because listBeFind only
                                                                            // holds items whose label names an attribute.
                                                                            var findInAlias = ItemEntity.attributteList.FirstOrDefault(x => x.name == sub_kk.label);
                                                                            if (sub_kk.custom != null)
                                                                            {
                                                                                listOhter.Add(sub_kk.label);
                                                                                listOhter.Add(findInAlias.value);
                                                                                break;
                                                                            }

                                                                            // An optional sub-field, or a required one with no
                                                                            // options, is passed over, and the loop continues
                                                                            // with the next sub-field.
                                                                            if (!sub_kk.required || sub_kk.options == null || sub_kk.options.Length == 0)
                                                                            {
                                                                                continue;
                                                                            }

                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + sub_kk.options[0].value + "\",\"text\":\"" + sub_kk.options[0].text + "\"}");
                                                                            break;
                                                                        }

                                                                        // Each selected option is written as its own
                                                                        // fragment and may open a deeper level.
                                                                        foreach (var subZbeFind in listGoudOption)
                                                                        {
                                                                            //第二层
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            // In this copy wrap_ and prop_ are removed from the
                                                                            // deeper pid before the call.
                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            var listSubSubFind = objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList();
                                                                                            // When no deeper item has an option text equal to an
                                                                                            // attribute name, a second attempt compares
                                                                                            // attribute values with option texts through bSame.
                                                                                            if (listSubSubFind.Count > 0)
                                                                                            {
                                                                                                foreach (var subSubSub in listSubSubFind)
                                                                                                {
                                                                                                    if (subSubSub.options != null)
                                                                                                    {
                                                                                                        foreach (var subSubSubOption in subSubSub.options)
                                                                                                        {
                                                                                                            ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                //前端页面对应有些不一致，如果找不到，再次尝试判断
                                                                                                var listRequired = objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => bSame(k.value, y.text)))).ToList();
                                                                                                // Only required items are kept for this second
                                                                                                // attempt.
                                                                                                listRequired = listRequired.Where(x => x.required).ToList();

                                                                                                // Only the first required item is used, and within
                                                                                                // it only its first option that bSame matches is
                                                                                                // written. The break after the item ends the loop
                                                                                                // even when that item wrote nothing.
                                                                                                foreach (var requiredItem in listRequired)
                                                                                                {
                                                                                                    if (requiredItem.options != null)
                                                                                                    {
                                                                                                        foreach (var requiredOption in requiredItem.options)
                                                                                                        {
                                                                                                            if (ItemEntity.attributteList.Any(x => bSame(x.value, requiredOption.text)))
                                                                                                            {
                                                                                                                ret.Add("\"" + requiredItem.id + "\":{\"value\":\"" + requiredOption.value + "\",\"text\":\"" + requiredOption.text + "\"}");
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }

                                                                                //传入这两参数就调接口取下级
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            //查找请求，找到：有subProp_的，有required的
                                        }

                                        // The child gets a second, string fragment: the found
                                        // option's text followed by the sub-field pairs, for
                                        // example "wrap_7":"Red;Shade;K37".
                                        if (listOhter.Count > 0)
                                        {
                                            ret.Add("\"" + subSub.id + "\":\"" + listOptionFind[0].text + ";" + Program.Join(listOhter, ";") + "\"");
                                        }
                                    }
                                    else if (subSub.custom != null && subNotFind.Count > 0)
                                    {
                                        // No option matched, but the child accepts custom text, so
                                        // the first unmatched value is written as a -1 entry. When
                                        // bTmall is set, the text is first shortened so that
                                        // GetRealLength of it stays at or below 28.
                                        if (ItemEntity.bTmall)
                                        {
                                            string subText1 = subNotFind[0].value;
                                            string subText3 = "";
                                            if (GetRealLength(subText1) > 28)
                                            {
                                                // Characters are tried in order and kept while
                                                // GetRealLength of the kept text plus the next
                                                // character stays within 28. A character that would
                                                // exceed it is dropped, but a later one can still be
                                                // added because the loop does not stop.
                                                foreach (var ssk in subText1.ToCharArray())
                                                {
                                                    if (GetRealLength(subText3 + ssk) <= 28)
                                                    {
                                                        subText3 += ssk;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                subText3 = subText1;
                                            }

                                            // With bTmall set, only the shortened text is written
                                            // and no lookup follows.
                                            ret.Add("\"" + subSub.id + "\":{\"value\":-1,\"text\":\"" + subText3 + "\"}");
                                        }
                                        else
                                        {
                                            // Without bTmall the full unmatched value is written,
                                            // again with no lookup.
                                            ret.Add("\"" + subSub.id + "\":{\"value\":-1,\"text\":\"" + subNotFind[0].value + "\"}");
                                        }
                                    }
                                    else if (subSub.required)
                                    {
                                        // A required child with no usable option or custom
                                        // setting. With bTmall set, the first option is written;
                                        // an empty options array makes that index throw, which
                                        // ends the method.
                                        if (ItemEntity.bTmall)
                                        {
                                            ret.Add("\"" + subSub.id + "\":{\"value\":\"" + subSub.options[0].value + "\",\"text\":\"" + subSub.options[0].text + "\"}");
                                        }
                                        else if (subNotFind.Count > 0)
                                        {
                                            // Without bTmall the first unmatched value becomes a
                                            // -1 entry. A required child whose attributes all
                                            // matched nothing and that has no product value writes
                                            // nothing.
                                            ret.Add("\"" + subSub.id + "\":{\"value\":-1,\"text\":\"" + subNotFind[0].value + "\"}");

                                            List<string> list1 = new List<string>();

                                            if (subSub.async != null)
                                            {
                                                // In this copy pid is the child id with its prefix
                                                // kept, and vid is -1, the same value written in the
                                                // entry above.
                                                string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id + "&vid=" + "-1" + "&module=subProps");

                                                try
                                                {
                                                    tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                    if (objSUb != null)
                                                    {
                                                        if (objSUb.data != null)
                                                        {
                                                            if (objSUb.data.items != null)
                                                            {
                                                                // Returned items are matched by label before the
                                                                // subProp_ test, and that test then looks only at
                                                                // those matched items.
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                if (listBeFind.Any(x => x.id.Contains("subProp_")))
                                                                {
                                                                    // When a matched item has a subProp_ id, every
                                                                    // subProp_ item of the full response is paired with
                                                                    // the long code, not the short one.
                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                    {
                                                                        list1.Add(subSubSub.label);
                                                                        list1.Add(vPrefixDATAsdasdAA);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Without that match, matched sub-fields write their
                                                                    // selected options straight into ret. This copy has
                                                                    // no required-without-options or custom fallback.
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                        foreach (var subZbeFind in listGoudOption)
                                                                        {
                                                                            //第二层
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                            {
                                                                                                if (subSubSub.options != null)
                                                                                                {
                                                                                                    foreach (var subSubSubOption in subSubSub.options)
                                                                                                    {
                                                                                                        ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }

                                                                                //传入这两参数就调接口取下级
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            // The -1 entry is followed by a string fragment
                                            // holding the same unmatched text and the pairs.
                                            if (list1.Count > 0)
                                            {
                                                ret.Add("\"" + subSub.id + "\":\"" + subNotFind[0].value + ";" + Program.Join(list1, ";") + "\"");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (sub.id.StartsWith("prop_"))
                        {
                            // A prop_ field is matched by its own label. The rules mirror those
                            // for wrap_ children but apply to the field itself, with the
                            // differences noted below.
                            var subBeFind = ItemEntity.attributteList.Where(x => x.name == sub.label).ToList();
                            // Field without options: the product's value is written whenever
                            // present. Unlike a wrap_ child, it does not have to be required.
                            if (sub.options == null)
                            {
                                if (subBeFind.Count > 0)
                                {
                                    // For measureProps the first attribute whose value holds a
                                    // digit is preferred, so see picture and length 2cm give
                                    // length 2cm. Without any digit the first value is used.
                                    if (sub.type == "measureProps")
                                    {
                                        Regex regInt = new Regex(@"(\d+)");
                                        //长2cm
                                        if (subBeFind.Any(x => regInt.IsMatch(x.value)))
                                        {
                                            var firstSub = subBeFind.First(x => regInt.IsMatch(x.value));
                                            ret.Add("\"" + sub.id + "\":\"" + EscapeJsonText(firstSub.value) + "\"");
                                        }
                                        else
                                        {
                                            ret.Add("\"" + sub.id + "\":\"" + EscapeJsonText(subBeFind[0].value) + "\"");
                                        }
                                    }
                                    else
                                    {
                                        ret.Add("\"" + sub.id + "\":\"" + EscapeJsonText(subBeFind[0].value) + "\"");
                                    }
                                }

                                // Lookup pairs are added only when the field has an async source.
                                List<string> listOhter = new List<string>();

                                //有异步获取
                                if (sub.async != null)
                                {
                                    // vid is empty for a text field.
                                    string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "" + "&module=subProps");

                                    try
                                    {
                                        tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                        if (objSUb != null)
                                        {
                                            if (objSUb.data != null)
                                            {
                                                if (objSUb.data.items != null)
                                                {
                                                    // The usual three-way reading, with the short code
                                                    // for subProp_ items and for the first required item
                                                    // without options.
                                                    if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                        {
                                                            listOhter.Add(subSubSub.label);
                                                            listOhter.Add(vPrefix);
                                                        }
                                                    }
                                                    else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                    {
                                                        tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                        listOhter.Add(cek2.label);
                                                        listOhter.Add(vPrefix);
                                                    }
                                                    else
                                                    {
                                                        var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                        // No 见描述 fallback in this copy, so a custom item
                                                        // without a matching attribute adds nothing.
                                                        if (listBeFind.Count == 0)
                                                        {
                                                            if (objSUb.data.items.Any(x => x.custom != null))
                                                            {
                                                                var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                if (liest111.Count > 0)
                                                                {
                                                                    listOhter.Add(firstItem.label);
                                                                    listOhter.Add(liest111[0].value + "");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (var sub_kk in listBeFind)
                                                            {
                                                                // subBeFind2 keeps the field's own subBeFind intact
                                                                // for the combined fragment at the end.
                                                                var subBeFind2 = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                foreach (var subZbeFind in subBeFind2)
                                                                {
                                                                    //只允许有值
                                                                    ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                    if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                    {
                                                                        // The deeper pid has its prefix removed in this
                                                                        // copy.
                                                                        vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                        objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                        if (objSUb != null)
                                                                        {
                                                                            if (objSUb.data != null)
                                                                            {
                                                                                if (objSUb.data.items != null)
                                                                                {
                                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                    {
                                                                                        if (subSubSub.options != null)
                                                                                        {
                                                                                            foreach (var subSubSubOption in subSubSub.options)
                                                                                            {
                                                                                                ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        //传入这两参数就调接口取下级
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    //查找请求，找到：有subProp_的，有required的
                                }

                                // The combined fragment reads subBeFind[0], so it is written only
                                // when the product has a value for this label.
                                if (listOhter.Count > 0 && subBeFind.Count > 0)
                                {
                                    ret.Add("\"" + sub.id + "\":\"" + EscapeJsonText(subBeFind[0].value + ";" + Program.Join(listOhter, ";")) + "\"");
                                }
                            }
                            else
                            {
                                // listBeFind compares values with option texts through
                                // bSameString. listNoBeFind uses exact equality, so an attribute
                                // matched only by bSameString is listed in both, as a found option
                                // and as an unmatched value.
                                List<DraroRo.tb.Option4> listBeFind = sub.options.Where(x => subBeFind.Any(y => bSameString(y.value, x.text))).ToList();
                                var listNoBeFind = subBeFind.Where(x => !sub.options.Any(y => y.text == x.value)).ToList();

                                // Multi-select field: found options, else one -1 entry; an empty
                                // array when neither exists.
                                if (sub.type == "checkbox_props" || sub.type == "pop_multiple")
                                {
                                    //多个值
                                    List<string> listTStr = new List<string>();
                                    if (listBeFind.Count > 0)
                                    {
                                        foreach (var ooo in listBeFind)
                                        {
                                            listTStr.Add("{\"value\":\"" + ooo.value + "\",\"text\":\"" + ooo.text + "\"}");
                                        }
                                    }
                                    else if (listNoBeFind.Count > 0)
                                    {
                                        // Only the first unmatched value is written.
                                        listTStr.Add("{\"value\":-1,\"text\":\"" + listNoBeFind[0].value + "\"}");
                                    }

                                    ret.Add("\"" + sub.id + "\":[" + Program.Join(listTStr, ",") + "]");
                                }
                                else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                {
                                    //亚克力100%亚克力
                                    List<DraroRo.AttributeEntity> okList = subBeFind.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                    // The same percentage rule as for wrap_ groups, using this
                                    // field's own options and id.
                                    var allNumber = 0;

                                    Regex r = new Regex("(\\d+)");

                                    List<string> listoKk = new List<string>();
                                    // For example, two matched values of 40 and 40 sum to 80, so
                                    // the last becomes 60.
                                    for (var i = 0; i < okList.Count; i++)
                                    {
                                        var sub33 = okList[i];
                                        var sub44 = sub.options.First(x => sub33.value.Contains(x.text));

                                        var tIntNumber = 10;
                                        try
                                        {
                                            tIntNumber = Int32.Parse(r.Match(sub33.value).Groups[1].Value);
                                        }
                                        catch
                                        {
                                        }

                                        allNumber += tIntNumber;

                                        if (i == okList.Count - 1)
                                        {
                                            if (allNumber != 100)
                                            {
                                                tIntNumber += (100 - allNumber);
                                            }
                                        }
                                        listoKk.Add(sub44.value + tIntNumber.ToString() + "%");
                                    }

                                    ret.Add("\"" + sub.id + "\":\"" + Program.Join(listoKk, " ") + "\"");
                                }
                                else if (sub.type == "prop_needcontent")
                                {
                                    // Only values holding the ##content## marker in a two-part
                                    // form contribute, as for wrap_ children.
                                    List<AttributeEntity> okList = subBeFind.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                    List<string> listT = new List<string>();
                                    foreach (var issT in okList)
                                    {
                                        if (issT.value.IndexOf("##content##") != -1)
                                        {
                                            var listContent = issT.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                            if (listContent.Count == 2)
                                            {
                                                // First throws when no option text equals the part
                                                // before the marker, which ends the method.
                                                var subBT = sub.options.First(x => x.text == listContent[0]);
                                                listT.Add("{\"value\":\"" + subBT.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                            }
                                        }
                                    }
                                    // The key again puts an extra prop_ in front of the field id.
                                    ret.Add("\"prop_" + sub.id + "\":[" + Program.Join(listT, ",") + "]");
                                }
                                else if (listBeFind.Count > 0)
                                {
                                    // Single-select with a found option: the first found option is
                                    // written, and its sub-fields are always looked up, with no
                                    // async check in this branch.
                                    ret.Add("\"" + sub.id + "\":{\"value\":\"" + listBeFind[0].value + "\",\"text\":\"" + listBeFind[0].text + "\"}");

                                    List<string> listOhter = new List<string>();

                                    // vid is the found option's value, so option value 123 on
                                    // field prop_456 asks for pid=456&vid=123.
                                    string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listBeFind[0].value + "&module=subProps");

                                    try
                                    {
                                        tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                        if (objSUb != null)
                                        {
                                            if (objSUb.data != null)
                                            {
                                                if (objSUb.data.items != null)
                                                {
                                                    // The usual three-way reading; pairs go into
                                                    // listOhter for the string fragment.
                                                    if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                        {
                                                            listOhter.Add(subSubSub.label);
                                                            listOhter.Add(vPrefix);
                                                        }
                                                    }
                                                    else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                    {
                                                        tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                        listOhter.Add(cek2.label);
                                                        listOhter.Add(vPrefix);
                                                    }
                                                    else
                                                    {
                                                        // listSubBeFind holds the returned items matched by
                                                        // label, kept apart from the field's own listBeFind,
                                                        // which the fragment below still reads.
                                                        var listSubBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                        if (listSubBeFind.Count == 0)
                                                        {
                                                            if (objSUb.data.items.Any(x => x.custom != null))
                                                            {
                                                                var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                if (liest111.Count > 0)
                                                                {
                                                                    listOhter.Add(firstItem.label);
                                                                    listOhter.Add(liest111[0].value + "");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // There is no custom or required fallback here: a
                                                            // sub-field with no selected option writes nothing.
                                                            foreach (var sub_kk in listSubBeFind)
                                                            {
                                                                List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                foreach (var subZbeFind in listGoudOption)
                                                                {
                                                                    //第二层
                                                                    ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                    // The deeper pid is stripped of its prefix, as in
                                                                    // the other prop_ copies.
                                                                    if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                    {
                                                                        vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                        objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                        if (objSUb != null)
                                                                        {
                                                                            if (objSUb.data != null)
                                                                            {
                                                                                if (objSUb.data.items != null)
                                                                                {
                                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                    {
                                                                                        if (subSubSub.options != null)
                                                                                        {
                                                                                            foreach (var subSubSubOption in subSubSub.options)
                                                                                            {
                                                                                                ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        //传入这两参数就调接口取下级
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // The string fragment starts with the found option's text,
                                    // followed by the pairs.
                                    if (listOhter.Count > 0)
                                    {
                                        ret.Add("\"" + sub.id + "\":\"" + listBeFind[0].text + ";" + Program.Join(listOhter, ";") + "\"");
                                    }
                                }
                                else if (sub.custom != null && listNoBeFind.Count > 0)
                                {
                                    // No found option, but the field accepts custom text and the
                                    // product has an unmatched value: a -1 entry is written and no
                                    // lookup follows.
                                    ret.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + listNoBeFind[0].value + "\"}");
                                }
                                else if (ItemEntity.bTmall)
                                {
                                    // With bTmall set, a field with nothing found and no custom
                                    // use gets its first option even when it is optional; an empty
                                    // options array throws.
                                    ret.Add("\"" + sub.id + "\":{\"value\":\"" + sub.options[0].value + "\",\"text\":\"" + sub.options[0].text + "\"}");
                                }
                                else if (listNoBeFind.Count > 0)
                                {
                                    // Without bTmall, the first unmatched value goes out as -1.
                                    // Sub-fields for vid -1 are then looked up unconditionally,
                                    // with the prefix stripped from pid in this copy.
                                    ret.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + listNoBeFind[0].value + "\"}");

                                    List<string> list1 = new List<string>();

                                    string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "-1" + "&module=subProps");
                                    try
                                    {
                                        tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                        if (objSUb != null)
                                        {
                                            if (objSUb.data != null)
                                            {
                                                if (objSUb.data.items != null)
                                                {
                                                    // Unlike the wrap_ -1 lookup, this one uses the full
                                                    // three-way reading and pairs subProp_ items with
                                                    // the short code.
                                                    if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                        {
                                                            list1.Add(subSubSub.label);
                                                            list1.Add(vPrefix);
                                                        }
                                                    }
                                                    else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                    {
                                                        tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                        list1.Add(cek2.label);
                                                        list1.Add(vPrefix);
                                                    }
                                                    else
                                                    {
                                                        // listBeFind2 avoids the field-level listBeFind,
                                                        // which holds options rather than response items.
                                                        var listBeFind2 = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                        if (listBeFind2.Count == 0)
                                                        {
                                                            if (objSUb.data.items.Any(x => x.custom != null))
                                                            {
                                                                var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                if (liest111.Count > 0)
                                                                {
                                                                    list1.Add(firstItem.label);
                                                                    list1.Add(liest111[0].value + "");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Selected options are written straight into ret,
                                                            // and each may open a deeper level.
                                                            foreach (var sub_kk in listBeFind2)
                                                            {
                                                                List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                foreach (var subZbeFind in listGoudOption)
                                                                {
                                                                    //第二层
                                                                    ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                    if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                    {
                                                                        vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                        objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                        if (objSUb != null)
                                                                        {
                                                                            if (objSUb.data != null)
                                                                            {
                                                                                if (objSUb.data.items != null)
                                                                                {
                                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                    {
                                                                                        if (subSubSub.options != null)
                                                                                        {
                                                                                            foreach (var subSubSubOption in subSubSub.options)
                                                                                            {
                                                                                                ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        //传入这两参数就调接口取下级
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // The -1 entry is followed by a string fragment with the same
                                    // unmatched text and the pairs.
                                    if (list1.Count > 0)
                                    {
                                        ret.Add("\"" + sub.id + "\":\"" + listNoBeFind[0].value + ";" + Program.Join(list1, ";") + "\"");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Third pass, run only when bOtherBrand is false. It fills the wrap_20000 group from
            // the product's own attributes and asks the service to search when no option matches.
            if (!bOtherBrand)
            {
                foreach (var item in listProp)
                {
                    foreach (var sub in item.items)
                    {
                        if (sub.id == "wrap_20000")
                        {
                            // Each child is matched on its own label, as for other wrap_ groups.
                            foreach (var subSub in sub.items)
                            {
                                var subBeFind = ItemEntity.attributteList.Where(x => x.name == subSub.label).ToList();

                                // Text children are filled only when required; optional ones write
                                // nothing.
                                if (subSub.options == null)
                                {
                                    if (subSub.required)
                                    {
                                        // The product's value is written as a plain string under
                                        // the child id.
                                        if (subBeFind.Count > 0)
                                        {
                                            ret.Add("\"" + subSub.id + "\":\"" + EscapeJsonText(subBeFind[0].value) + "\"");
                                        }

                                        //有异步获取
                                        if (subSub.async != null)
                                        {
                                            // The lookup uses an empty vid. There is no combined
                                            // value;pairs fragment in this pass.
                                            string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + "" + "&module=subProps");

                                            try
                                            {
                                                tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                if (objSUb != null)
                                                {
                                                    if (objSUb.data != null)
                                                    {
                                                        if (objSUb.data.items != null)
                                                        {
                                                            // Here each subProp_ item becomes its own fragment
                                                            // with the short code as its value, for example
                                                            // "subProp_5":"K37", instead of a pair in a string.
                                                            if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                            {
                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                {
                                                                    ret.Add("\"" + subSubSub.id + "\":\"" + vPrefix + "\"");
                                                                }
                                                            }
                                                            else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                            {
                                                                // The first required item without options is also
                                                                // written directly with the short code.
                                                                tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                ret.Add("\"" + cek2.id + "\":\"" + vPrefix + "\"");
                                                            }
                                                            else
                                                            {
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                                if (listBeFind.Count == 0)
                                                                {
                                                                    // The first custom item is written only when an
                                                                    // attribute carries its label, as a plain string
                                                                    // under the item's id.
                                                                    if (objSUb.data.items.Any(x => x.custom != null))
                                                                    {
                                                                        var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                        var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                        if (liest111.Count > 0)
                                                                        {
                                                                            ret.Add("\"" + firstItem.id + "\":\"" + liest111[0].value + "" + "\"");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                        // When no option text equals an attribute value, a
                                                                        // looser test keeps options whose text contains any
                                                                        // attribute value, so Blue selects Navy Blue.
                                                                        if (listGoudOption.Count == 0)
                                                                        {
                                                                            //前端页面对应有些不一致，如果找不到，再次尝试判断
                                                                            listGoudOption = (sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => y.text.Contains(k.value)))).ToList();
                                                                        }

                                                                        // Each selected option is written as its own
                                                                        // fragment and may open a deeper level, with the pid
                                                                        // used as given.
                                                                        foreach (var subZbeFind in listGoudOption)
                                                                        {
                                                                            //只允许有值
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                            {
                                                                                                if (subSubSub.options != null)
                                                                                                {
                                                                                                    foreach (var subSubSubOption in subSubSub.options)
                                                                                                    {
                                                                                                        ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }

                                                                            //传入这两参数就调接口取下级
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            //查找请求，找到：有subProp_的，有required的
                                        }
                                    }
                                }
                                else
                                {
                                    // Exact text match first.
                                    List<DraroRo.tb.Option3> listOptionFind = subSub.options.Where(x => subBeFind.Any(y => y.value == x.text)).ToList();
                                    if (listOptionFind.Count == 0)
                                    {
                                        // Then options whose text contains one of the child's
                                        // matched values.
                                        listOptionFind = subSub.options.Where(x => subBeFind.Any(y => x.text.Contains(y.value))).ToList();
                                    }

                                    // With still no option but a product value, the service is
                                    // asked to search: module=query, mode=search, pid=20000, and q
                                    // set to the first value, URL-encoded.
                                    if (listOptionFind.Count == 0 && subBeFind.Count > 0)
                                    {
                                        string vSearch = Uri.EscapeDataString(subBeFind[0].value ?? "");
                                        // Newlines, spaces, tabs and carriage returns are removed
                                        // from the whole response before matching, so the option
                                        // texts found also lose their spaces.
                                        string vSearchHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + entityCatid + "&module=query&q=" + vSearch + "&mode=search").Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                                        // Each match of "value":"digits","text":"..." gives one
                                        // option. Its text is 1 to 21 characters with no quote
                                        // after the first.
                                        Regex regOption = new Regex("\"value\":\"(\\d+)\",\"text\":\"(.((?!\").){0,20})\"");
                                        // Every match is added, in response order, so the first
                                        // search result becomes the chosen option below.
                                        if (regOption.IsMatch(vSearchHtml))
                                        {
                                            foreach (Match mOption in regOption.Matches(vSearchHtml))
                                            {
                                                // Only text and value are set on these options, so
                                                // their sub-fields are looked up only when the child
                                                // itself has async.
                                                DraroRo.tb.Option3 newOption = new DraroRo.tb.Option3();
                                                newOption.text = mOption.Groups[2].Value;
                                                newOption.value = mOption.Groups[1].Value;
                                                listOptionFind.Add(newOption);
                                            }
                                        }
                                    }

                                    // Reached with options from any of the three searches.
                                    // subNotFind still compares exactly, so a value matched only
                                    // by the looser test or the search is also listed there.
                                    if (listOptionFind.Count > 0)
                                    {
                                        var subNotFind = (from aixTemp in subBeFind let subNotFind2temp = subSub.options.Any(y => y.text == aixTemp.value) where !subNotFind2temp select aixTemp).ToList();

                                        // Multi-select children write every option found,
                                        // including all search results.
                                        if (subSub.type == "checkbox_props" || subSub.type == "pop_multiple")
                                        {
                                            //多个值
                                            List<string> listTStr = new List<string>();
                                            if (listOptionFind.Count > 0)
                                            {
                                                foreach (var ooo in listOptionFind)
                                                {
                                                    listTStr.Add("{\"value\":\"" + ooo.value + "\",\"text\":\"" + ooo.text + "\"}");
                                                }
                                            }
                                            else if (subNotFind.Count > 0)
                                            {
                                                listTStr.Add("{\"value\":-1,\"text\":\"" + subNotFind[0].value + "\"}");
                                            }

                                            ret.Add("\"" + subSub.id + "\":[" + Program.Join(listTStr, ",") + "]");
                                        }
                                        else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                        {
                                            //亚克力100%亚克力
                                            List<DraroRo.AttributeEntity> okList = subBeFind.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                            // Same percentage rule keyed on the group's type and
                                            // options, written under the group id.
                                            var allNumber = 0;

                                            Regex r = new Regex("(\\d+)");

                                            List<string> listoKk = new List<string>();
                                            for (var i = 0; i < okList.Count; i++)
                                            {
                                                var sub33 = okList[i];
                                                var sub44 = sub.options.First(x => sub33.value.Contains(x.text));

                                                var tIntNumber = 10;
                                                try
                                                {
                                                    tIntNumber = Int32.Parse(r.Match(sub33.value).Groups[1].Value);
                                                }
                                                catch
                                                {
                                                }

                                                allNumber += tIntNumber;

                                                if (i == okList.Count - 1)
                                                {
                                                    if (allNumber != 100)
                                                    {
                                                        tIntNumber += (100 - allNumber);
                                                    }
                                                }
                                                listoKk.Add(sub44.value + tIntNumber.ToString() + "%");
                                            }

                                            ret.Add("\"" + sub.id + "\":\"" + Program.Join(listoKk, " ") + "\"");
                                        }
                                        else if (subSub.type == "prop_needcontent")
                                        {
                                            // Same ##content## handling, with the extra prop_ in
                                            // front of the child id.
                                            List<AttributeEntity> okList = subBeFind.Where(x => subSub.options.Any(y => x.value.Contains(y.text))).ToList();

                                            List<string> listT = new List<string>();
                                            foreach (var issT in okList)
                                            {
                                                if (issT.value.IndexOf("##content##") != -1)
                                                {
                                                    var listContent = issT.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                                    if (listContent.Count == 2)
                                                    {
                                                        var subBT = subSub.options.First(x => x.text == listContent[0]);
                                                        listT.Add("{\"value\":\"" + subBT.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                                    }
                                                }
                                            }

                                            ret.Add("\"prop_" + subSub.id + "\":[" + Program.Join(listT, ",") + "]");
                                        }
                                        else
                                        {
                                            // Single-select: the first found option is written
                                            // under the child id, followed by its dependent
                                            // sub-fields.
                                            ret.Add("\"" + subSub.id + "\":{\"value\":\"" + listOptionFind[0].value + "\",\"text\":\"" + listOptionFind[0].text + "\"}");

                                            // Pairs gathered here end up in a prop_20000 string
                                            // rather than under the child id.
                                            List<string> listOhter = new List<string>();

                                            //有异步获取
                                            if (listOptionFind[0].async != null || subSub.async != null)
                                            {
                                                // vid is the chosen option's value, which may come
                                                // from the search results.
                                                string vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listOptionFind[0].value + "&module=subProps");
                                                try
                                                {
                                                    tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                    if (objSUb != null)
                                                    {
                                                        if (objSUb.data != null)
                                                        {
                                                            if (objSUb.data.items != null)
                                                            {
                                                                // The usual three-way reading, pairing subProp_
                                                                // items and the first required item without options
                                                                // with the short code.
                                                                if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                                {
                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                    {
                                                                        listOhter.Add(subSubSub.label);
                                                                        listOhter.Add(vPrefix);
                                                                    }
                                                                }
                                                                else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                                {
                                                                    tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                    listOhter.Add(cek2.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                                else
                                                                {
                                                                    // Matched sub-fields in this pass add label and text
                                                                    // pairs to the string instead of writing their own
                                                                    // fragments.
                                                                    var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                    if (listBeFind.Count == 0)
                                                                    {
                                                                        if (objSUb.data.items.Any(x => x.custom != null))
                                                                        {
                                                                            var firstItem = objSUb.data.items.First(x => x.custom != null);
                                                                            var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                            if (liest111.Count > 0)
                                                                            {
                                                                                listOhter.Add(firstItem.label);
                                                                                listOhter.Add(liest111[0].value + "");
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        foreach (var sub_kk in listBeFind)
                                                                        {
                                                                            List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                            // A sub-field with no selected option follows the
                                                                            // same rules as in the wrap_ copy, but here each
                                                                            // case adds to the pairs, and each break ends the
                                                                            // loop over listBeFind.
                                                                            if (listGoudOption.Count == 0)
                                                                            {
                                                                                // Never null, because listBeFind only holds items
                                                                                // whose label names an attribute.
                                                                                var findInAlias = ItemEntity.attributteList.FirstOrDefault(x => x.name == sub_kk.label);
                                                                                if (sub_kk.custom != null)
                                                                                {
                                                                                    listOhter.Add(sub_kk.label);
                                                                                    listOhter.Add(findInAlias.value);
                                                                                    break;
                                                                                }

                                                                                // Optional sub-fields, and required ones without
                                                                                // options, are skipped.
                                                                                if (!sub_kk.required || sub_kk.options == null || sub_kk.options.Length == 0)
                                                                                {
                                                                                    continue;
                                                                                }

                                                                                // A required sub-field adds its label with its first
                                                                                // option's value, not its text.
                                                                                listOhter.Add(sub_kk.label);
                                                                                listOhter.Add(sub_kk.options[0].value);
                                                                                break;
                                                                            }

                                                                            // Each selected option adds the sub-field label and
                                                                            // the option text as a pair.
                                                                            foreach (var subZbeFind in listGoudOption)
                                                                            {
                                                                                //第二层
                                                                                listOhter.Add(sub_kk.label);
                                                                                listOhter.Add(subZbeFind.text);

                                                                                if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                                {
                                                                                    // The deeper pid is stripped of its prefix in this
                                                                                    // copy.
                                                                                    vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                    objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);
                                                                                    if (objSUb != null)
                                                                                    {
                                                                                        if (objSUb.data != null)
                                                                                        {
                                                                                            if (objSUb.data.items != null)
                                                                                            {
                                                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                                {
                                                                                                    if (subSubSub.options != null)
                                                                                                    {
                                                                                                        foreach (var subSubSubOption in subSubSub.options)
                                                                                                        {
                                                                                                            // Every option of a deeper item whose options name
                                                                                                            // an attribute is added as a label and text pair.
                                                                                                            listOhter.Add(subSubSub.label);
                                                                                                            listOhter.Add(subSubSubOption.text);
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }

                                                                                    //传入这两参数就调接口取下级
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                //查找请求，找到：有subProp_的，有required的
                                            }

                                            // The key is the fixed prop_20000, whatever the child
                                            // id, and its text is the chosen option's text
                                            // followed by the pairs.
                                            if (listOhter.Count > 0)
                                            {
                                                ret.Add("\"prop_20000\":\"" + listOptionFind[0].text + ";" + Program.Join(listOhter, ";") + "\"");
                                            }
                                        }
                                    }
                                    else if (subSub.custom != null)
                                    {
                                        // No option found even after the search, but the child
                                        // accepts custom text. The prop_20000 string starts with
                                        // the literal 无 and gathers pairs as on the bOtherBrand
                                        // custom path. A child with neither an option nor custom
                                        // writes nothing and sets no error.
                                        List<string> listOhter = new List<string>();

                                        //先设置prop_20000
                                        listOhter.Add("无");

                                        //有异步获取
                                        if (subSub.async != null)
                                        {
                                            // The first lookup runs only when the option query
                                            // supplies param, with pid empty when the query has
                                            // none.
                                            string vParam = "";

                                            if (subSub.async.optionQuery != null)
                                            {
                                                try
                                                {
                                                    if (subSub.async.optionQuery.param != null)
                                                    {
                                                        var param2 = subSub.async.optionQuery.param;

                                                        vParam = "catId=" + param2.catId + "&module=" + param2.module + "&pid=" + (param2.pid == null ? "" : param2.pid);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            string vHtml = "";

                                            if (!string.IsNullOrEmpty(vParam))
                                            {
                                                // The first lookup is built from the option query's
                                                // own settings.
                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&" + vParam);

                                                try
                                                {
                                                    tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                    if (objSUb != null)
                                                    {
                                                        if (objSUb.data != null)
                                                        {
                                                            if (objSUb.data.items != null)
                                                            {
                                                                // The usual three-way reading, with 见描述 as the
                                                                // fallback for the first custom item.
                                                                if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                                {
                                                                    foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                    {
                                                                        listOhter.Add(subSubSub.label);
                                                                        listOhter.Add(vPrefix);
                                                                    }
                                                                }
                                                                else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                                {
                                                                    tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                    listOhter.Add(cek2.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                                else
                                                                {
                                                                    var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                    if (listBeFind.Count == 0)
                                                                    {
                                                                        if (objSUb.data.items.Any(x => x.custom != null))
                                                                        {
                                                                            var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                            var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                            if (liest111.Count > 0)
                                                                            {
                                                                                listOhter.Add(firstItem.label);
                                                                                listOhter.Add(liest111[0].value + "");
                                                                            }
                                                                            else
                                                                            {
                                                                                listOhter.Add(firstItem.label);
                                                                                listOhter.Add("见描述");
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Selected options of matched sub-fields go straight
                                                                        // into ret, with their deeper levels.
                                                                        foreach (var sub_kk in listBeFind)
                                                                        {
                                                                            List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                            foreach (var subZbeFind in listGoudOption)
                                                                            {
                                                                                //只允许有值
                                                                                ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                                if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                                {
                                                                                    vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                    objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                                                    if (objSUb != null)
                                                                                    {
                                                                                        if (objSUb.data != null)
                                                                                        {
                                                                                            if (objSUb.data.items != null)
                                                                                            {
                                                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                                {
                                                                                                    if (subSubSub.options != null)
                                                                                                    {
                                                                                                        foreach (var subSubSubOption in subSubSub.options)
                                                                                                        {
                                                                                                            ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            // The second lookup runs whenever async is set:
                                            // subProps for the child id without its prefix and an
                                            // empty vid, appending to the same pairs.
                                            vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + entityCatid + "&pid=" + subSub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");

                                            try
                                            {
                                                tbSubResult.Rootobject objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                if (objSUb != null)
                                                {
                                                    if (objSUb.data != null)
                                                    {
                                                        if (objSUb.data.items != null)
                                                        {
                                                            // Same reading order for the second response.
                                                            if (objSUb.data.items.Any(x => x.id.Contains("subProp_")))
                                                            {
                                                                foreach (var subSubSub in objSUb.data.items.Where(x => x.id.Contains("subProp_")).ToList())
                                                                {
                                                                    listOhter.Add(subSubSub.label);
                                                                    listOhter.Add(vPrefix);
                                                                }
                                                            }
                                                            else if (objSUb.data.items.Any(x => x.options == null && x.required == true))
                                                            {
                                                                tbSubResult.Item cek2 = objSUb.data.items.First(x => x.options == null && x.required == true);
                                                                listOhter.Add(cek2.label);
                                                                listOhter.Add(vPrefix);
                                                            }
                                                            else
                                                            {
                                                                var listBeFind = objSUb.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                                if (listBeFind.Count == 0)
                                                                {
                                                                    if (objSUb.data.items.Any(x => x.custom != null))
                                                                    {
                                                                        var firstItem = objSUb.data.items.First(x => x.custom != null);

                                                                        var liest111 = ItemEntity.attributteList.Where(x => x.name == firstItem.label).ToList();
                                                                        if (liest111.Count > 0)
                                                                        {
                                                                            listOhter.Add(firstItem.label);
                                                                            listOhter.Add(liest111[0].value + "");
                                                                        }
                                                                        else
                                                                        {
                                                                            // 见描述 is the fallback here too.
                                                                            listOhter.Add(firstItem.label);
                                                                            listOhter.Add("见描述");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // As in the first lookup, selected options and their
                                                                    // deeper levels are written as separate fragments.
                                                                    foreach (var sub_kk in listBeFind)
                                                                    {
                                                                        List<DraroRo.tbSubResult.Option> listGoudOption = sub_kk.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();

                                                                        foreach (var subZbeFind in listGoudOption)
                                                                        {
                                                                            //只允许有值
                                                                            ret.Add("\"" + sub_kk.id + "\":{\"value\":\"" + subZbeFind.value + "\",\"text\":\"" + EscapeJsonText(subZbeFind.text) + "\"}");

                                                                            if (subZbeFind.async != null && subZbeFind.async.subProps != null && subZbeFind.async.subProps.param != null)
                                                                            {
                                                                                vHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subZbeFind.async.subProps.param.pid + "&vid=" + subZbeFind.async.subProps.param.vid + "&module=subProps");
                                                                                objSUb = JsonHelper.ToObject<tbSubResult.Rootobject>(vHtml);

                                                                                if (objSUb != null)
                                                                                {
                                                                                    if (objSUb.data != null)
                                                                                    {
                                                                                        if (objSUb.data.items != null)
                                                                                        {
                                                                                            foreach (var subSubSub in objSUb.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                            {
                                                                                                if (subSubSub.options != null)
                                                                                                {
                                                                                                    foreach (var subSubSubOption in subSubSub.options)
                                                                                                    {
                                                                                                        ret.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Written even with no pairs, giving just 无.
                                        ret.Add("\"prop_20000\":\"" + Program.Join(listOhter, ";") + "\"");
                                    }
                                }
                            }
                        }

                        // Reset for every field. This pass runs only with bOtherBrand false, where
                        // the error text cannot have been set, so a run without an exception
                        // ends with tuMessage empty.
                        tuMessage = "";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            tuMessage = "error:" + ex.Message;
        }

        // Reached both after normal completion and after an exception; only tuMessage tells
        // which happened.
        return ret;
    }

    private static string EscapeJsonText(string value)
    {
        return value == null ? value : value.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
}
