/*
 * Builds the attribute entries for one product upload by walking a category form's common-property
 * groups and matching each field against the product's collected name/value attributes. Options
 * are matched by their text. Multi-selects become arrays, and material fields become percentage
 * lists that sum to 100. Unmatched required fields fall back to free text (value -1), the first
 * option or a generated code. Fields that declare dependent sub-fields trigger cookie-carrying
 * lookups against the upload container endpoint, and the returned sub-fields are filled the same
 * way. When bOtherBrand is false, a second pass handles the wrap_20000 group with a live search,
 * and brand errors are reported through tuMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using DraroRo;
using tb = DraroRo.tb;
using tbSubResult = DraroRo.tbSubResult;

public static partial class Helper
{
    // 新版，未自动设置类目的，可用
    public static List<string> CSV_Check_Attribute(tb.Rootobject obj, DraroRo.StepTranferEntity ItemEntity, List<SubProp_Item> listSubItem, bool bOtherBrand, ref string tuMessage)
    {
        // tuMessage is cleared on entry and is only ever set again to a text that begins with
        // error:. An empty value on return therefore means no such condition was met. The
        // caller's ItemEntity is read throughout and is also changed by the pre-fill step below.
        tuMessage = "";
        string outid = ItemEntity.outid;
        string catid = ItemEntity.catid;
        // The result list holds one JSON member fragment per entry, such as
        // "prop_1":{"value":"2","text":"x"}, with no surrounding braces or separators. Entries are
        // appended in the order fields are visited. Nothing here checks whether a key was already
        // written.
        List<string> CSV_Attribute = new List<string>();
        // An exception that no inner handler catches lands in the outer catch, which puts
        // "error:" and its message in tuMessage. The method then returns whatever entries were
        // appended before the failure, so a partial list is a possible outcome.
        try
        {
            // Only groups whose comid is props are walked by the two passes below. Each such group
            // holds the Item2 fields that are routed by id further down.
            List<tb.Item1> listCommonProps = new List<tb.Item1>();
            List<tb.Item1> listSaleProps = new List<tb.Item1>();
            List<tb.Color> listColor = new List<tb.Color>();

            // This flag is set when any group has a child with id customProps. It decides whether
            // optional measureProps values go into a shared customProps array instead of under
            // their own key.
            bool bExistCustomProps = false;

            // A null uiConfig or items collection throws straight into the outer catch, which
            // yields an empty result and an error text.
            foreach (tb.Item item in obj.uiConfig.items)
            {
                if (item.items != null)
                {
                    foreach (tb.Item1 item1 in item.items)
                    {
                        // The check runs before the null test on item1.items, so a customProps
                        // entry counts even when it has no children of its own.
                        if (item1.id == "customProps")
                        {
                            bExistCustomProps = true;
                        }

                        // Groups without child items are skipped here, so they never reach
                        // listCommonProps even when their comid is props.
                        if (item1.items != null)
                        {
                            // One group can only land in listCommonProps through its comid. A
                            // group that appears twice in the form is walked twice.
                            if (item1.comid == "props") listCommonProps.Add(item1);
                            if (item1.comid == "saleProps") listSaleProps.Add(item1);

                            var hasAliasColors = item1.items != null && item1.items.Any(x => x.allowAlias && x.label.Contains("颜色"));

                            foreach (tb.Item2 item2 in item1.items)
                            {
                                if (item2.groups != null)
                                {
                                    foreach (tb.Group sub in item2.groups)
                                    {
                                        if (sub.colors != null)
                                        {
                                            listColor.AddRange(sub.colors);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Random r = new Random();

            List<string> listLetter = new List<string>();
            listLetter.Add("A");
            listLetter.Add("B");
            listLetter.Add("C");
            listLetter.Add("D");
            listLetter.Add("E");
            listLetter.Add("F");
            listLetter.Add("G");
            listLetter.Add("H");
            listLetter.Add("I");
            listLetter.Add("J");
            listLetter.Add("K");
            listLetter.Add("L");
            listLetter.Add("M");
            listLetter.Add("N");
            listLetter.Add("O");
            listLetter.Add("P");
            listLetter.Add("Q");
            listLetter.Add("R");
            listLetter.Add("S");
            listLetter.Add("T");
            listLetter.Add("U");
            listLetter.Add("V");

            // code1 is one letter from A to V. It is picked by ordering the list by fresh Guids
            // and taking the first element. Random.Next(10, 90) then adds a number from 10 to 89,
            // giving codes such as K47. code stays the same for the whole call, so every field
            // filled from it gets identical text.
            string code1 = listLetter.OrderBy(x => Guid.NewGuid()).ToList()[0];
            int iRand = r.Next(10, 90);
            string code = code1 + iRand.ToString();

            // rand2 appends a second number from 1 to 909, for example K47-312. Only the -1
            // sub-field lookup for generic wrap_ children in the first pass writes it.
            iRand = r.Next(1, 910);
            string rand2 = code + "-" + iRand.ToString();

            // 首先找出必填的字段，使用Jsonstr的其中的，与CSV_Attribute不同的
            // 需要设置的属性
            foreach (tb.Item1 item1 in listCommonProps)
            {
                // This is the pre-fill step. For each required field whose label has no attribute
                // yet, the first offered option text is added to ItemEntity.attributteList, so the
                // matching pass below then finds an exact option match. The added entries stay in
                // the caller's entity after the method returns.
                foreach (tb.Item2 sub in item1.items)
                {

                    // 型号的IGNORE
                    if (sub.id.Contains("13021751"))
                    {

                    }
                    else if (sub.id == "wrap_20000")
                    {

                    }
                    else if (sub.required && !ItemEntity.attributteList.Any(x => x.name == sub.label))
                    {
                        // For a wrap_ field, the value is the first option of the first child that
                        // has any options. The new entry is named after the outer field's label,
                        // not the child's label.
                        if (sub.id.StartsWith("wrap_"))
                        {
                            foreach (tb.Item3 sub1 in sub.items)
                            {
                                if (sub1.options != null && sub1.options.Length > 0)
                                {
                                    // The option text is stored, not its value, because the
                                    // matching pass compares attribute values against option
                                    // texts.
                                    ItemEntity.attributteList.Add(new AttributeEntity() { name = sub.label, value = sub1.options[0].text });
                                    // Leaving the child loop after one value means only one entry
                                    // is added per wrap_ field.
                                    break;
                                }
                            }
                        }
                        else if (sub.id.StartsWith("prop_"))
                        {
                            // prop_ fields use their own option list. A required prop_ field
                            // without options gets nothing here.
                            if (sub.options != null && sub.options.Length > 0)
                            {
                                ItemEntity.attributteList.Add(new AttributeEntity() { name = sub.label, value = sub.options[0].text });
                                // Moves on to the group's next field, so later required fields
                                // of the same group are still pre-filled.
                                continue;
                            }
                        }
                    }
                }
            }
            // Holds {name,value} objects for optional measureProps fields when the form declared
            // customProps. They are written once, at the end, as a single customProps array.
            List<string> common_props_othes = new List<string>();

            List<string> CustoProp = new List<string>();

            // 上面的准备完了，开始设置属性
            foreach (tb.Item1 item1 in listCommonProps)
            {
                // First pass. Each field is routed by id in this order: ids containing 13021751,
                // the wrap_20000 group, other wrap_ groups, then prop_ fields. An id that matches
                // none of these produces no entry.
                foreach (tb.Item2 sub in item1.items)
                {
                    // The key written here is always prop_13021751, whatever the exact id. The
                    // value is either the literal ##HH## marker or the generated code plus -123
                    // (K47-123 for code K47). Which one is used depends on the required, custom
                    // and async flags.
                    if (sub.id.Contains("13021751"))
                    {
                        // When the field has children, only the first child's flags decide.
                        // Required with no async and a custom block gives ##HH##, and any other
                        // required child gives code-123. A non-required child with custom set
                        // gives ##HH## whatever its async, and a non-required child without custom
                        // writes nothing.
                        if (sub.items != null && sub.items.Length > 0)
                        {
                            if (sub.items[0].required)
                            {
                                if (sub.items[0].async == null && sub.items[0].custom != null)
                                {
                                    CSV_Attribute.Add("\"prop_13021751\":\"##HH##\"");
                                }
                                else
                                {
                                    CSV_Attribute.Add("\"prop_13021751\":\"" + code + "-123" + "\"");
                                }
                            }
                            else if (!sub.items[0].required && sub.items[0].custom != null && sub.items[0].async == null)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"##HH##\"");
                            }
                            else if (!sub.items[0].required && sub.items[0].custom != null)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"##HH##\"");
                            }
                        }
                        else
                        {
                            // Without children, the field's own flags decide. Required gives
                            // code-123. Optional with custom and no async gives ##HH##, and
                            // optional with custom and an async block lacking getDeliveryParams
                            // gives code-123. Any other optional field with custom gives ##HH##,
                            // and an optional field without custom writes nothing.
                            if (sub.required)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"" + code + "-123" + "\"");
                            }
                            else if (!sub.required && sub.custom != null && sub.async == null)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"##HH##\"");
                            }
                            else if (!sub.required && sub.custom != null && sub.async.getDeliveryParams == null)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"" + code + "-123" + "\"");
                            }
                            else if (!sub.required && sub.custom != null)
                            {
                                CSV_Attribute.Add("\"prop_13021751\":\"##HH##\"");
                            }
                        }
                    }
                    else if (sub.id == "wrap_20000") // 品牌
                    {
                        // This block only runs when bOtherBrand is true and the group has
                        // children. When bOtherBrand is false, the second pass further down
                        // handles the group. Every child is tried in turn, and several children
                        // can each add entries.
                        if (sub.items != null & bOtherBrand)
                        {
                            foreach (tb.Item3 sub1 in sub.items)
                            {
                                // A required child that offers an option with value 29534 gets
                                // that value. The option value is compared through ToString; a
                                // child without options skips this test.
                                if (sub1.required && sub1.options != null && sub1.options.Any(x => x.value.ToString() == "29534"))
                                {
                                        // Without a custom block on the group, the value is
                                        // written as a {value,text} object with empty text. With
                                        // one, it is written as a bare string.
                                        if (sub.custom == null)
                                            CSV_Attribute.Add("\"prop_20000\":{\"value\":\"29534\",\"text\":\"\"}");
                                        else
                                            CSV_Attribute.Add("\"prop_20000\":\"29534\"");

                                        // Dependent sub-fields for that choice are fetched with
                                        // vid=29534. The pid is the child's id with wrap_ and
                                        // prop_ removed, so prop_123 becomes pid=123.
                                        if (sub1.async != null)
                                        {
                                            // getHtml_AddCookies returns the reply body as a
                                            // string. Every lookup in this method uses the same
                                            // container endpoint with catId, pid, vid and
                                            // module=subProps.
                                            String strRecommandHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=29534&module=subProps");

                                            try
                                            {


                                                // JsonHelper.ToObject parses the reply. If the reply
                                                // does not have the expected shape, obj1 is null or
                                                // the call throws into the empty catch below, and
                                                // nothing further is added for this child.
                                                tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml);

                                                if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                {
                                                    // Three outcomes are tried, and the first one that
                                                    // applies wins. Returned items whose id contains
                                                    // subProp_ are all filled with code. Otherwise the
                                                    // first required item without options gets code.
                                                    // Otherwise items are matched to the product's
                                                    // attributes by label.
                                                    if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                        foreach (var i in showItems)
                                                        {
                                                            // Every subProp_ item gets the same text, for
                                                            // example "subProp_5":"K47", so these entries carry
                                                            // no product data.
                                                            CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                        }
                                                        // continue moves on to the next child of the
                                                        // wrap_20000 group, skipping the label matching
                                                        // below.
                                                        continue;
                                                    }
                                                    else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                    {
                                                        // Only the first required option-less item is
                                                        // filled. Any other items of that kind in the same
                                                        // reply get no entry.
                                                        tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                        CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                    }
                                                    else
                                                    {
                                                        // Keeps the returned items whose label equals some
                                                        // attribute name. Attribute order plays no part; the
                                                        // items keep reply order.
                                                        List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                        // When no label matched, the first item that carries
                                                        // a custom block is written as a plain string. Its
                                                        // value is the attribute with that item's label if
                                                        // one exists, otherwise 见描述. If no item has a custom
                                                        // block, nothing is written.
                                                        if (listSubSub.Count == 0)
                                                        {
                                                            if (obj1.data.items.Any(x => x.custom != null))
                                                            {
                                                                tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                                List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                                if (list.Count > 0)
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                                }
                                                                else
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (tbSubResult.Item subSub in listSubSub)
                                                            {
                                                                // For each matched sub-field, every option whose
                                                                // text equals the value of any attribute is written,
                                                                // whatever that attribute's name. Comparison is
                                                                // exact, so 红色 does not match an option 红.
                                                                var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                if (listSubSubOption.Count > 0)
                                                                {
                                                                    foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                    {
                                                                        // Each matching option becomes its own entry under
                                                                        // the same sub-field id. A sub-field with two
                                                                        // matching options therefore produces two entries
                                                                        // with one key.
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                        // An option that names its own subProps parameters
                                                                        // triggers one more lookup with that option's pid
                                                                        // and vid. Nesting stops at this level.
                                                                        if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                        {
                                                                            strRecommandHtml = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                            tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml);
                                                                            if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                            {
                                                                                // A third-level item is kept when any of its option
                                                                                // texts equals an attribute name. All of its options
                                                                                // are then written, not only the matching one.
                                                                                foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                {
                                                                                    if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                    {
                                                                                        foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                        {
                                                                                            CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // When no option of the sub-field matches, a custom
                                                                    // sub-field gets free text with value -1. The text
                                                                    // comes from the attribute with the same label, or
                                                                    // is code when there is none. A required sub-field
                                                                    // with options instead gets its first option.
                                                                    if (subSub.custom != null)
                                                                    {
                                                                        string sText = code;
                                                                        if (ItemEntity.attributteList.Any(x => x.name == subSub.label))
                                                                        {
                                                                            AttributeEntity attributeObj = ItemEntity.attributteList.First(x => x.name == subSub.label);
                                                                            sText = attributeObj.value;
                                                                        }

                                                                        // With no attribute for the label this writes, for
                                                                        // example, {"value":-1,"text":"K47"}.
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":-1,\"text\":\"" + sText + "\"}");
                                                                    }
                                                                    else if (subSub.required && subSub.options != null && subSub.options.Length > 0)
                                                                    {
                                                                        // The first option is a fallback that only applies
                                                                        // when the sub-field is required and not custom. An
                                                                        // optional one writes nothing.
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSub.options[0].value + "\",\"text\":\"" + subSub.options[0].text + "\"}");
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
                                }
                                else if (sub1.custom != null)
                                {
                                    // A child that lacks the 29534 option but has a custom block
                                    // gets the fixed text 其他品牌 under prop_20000, whatever the
                                    // child's own id is.
                                    CSV_Attribute.Add("\"prop_20000\":\"其他品牌\"");

                                    if (sub1.async != null) // 品牌 
                                    {
                                        // Up to two lookups follow. The first is built from
                                        // optionQuery.param when present; the second, vid-less one
                                        // always runs unless the first hits the subProp_ branch.
                                        string url = "";
                                        // 子品牌
                                        if (sub1.async.optionQuery != null)
                                        {
                                            try
                                            {
                                                if (sub1.async.optionQuery.param != null)
                                                {
                                                    // The query string reads catId, module and pid from
                                                    // the param block, with pid left empty when it is
                                                    // null, for example catId=1&module=m&pid=. A failure
                                                    // while reading the block is swallowed and leaves
                                                    // url empty.
                                                    url = "catId=" + sub1.async.optionQuery.param.catId + "&module=" + sub1.async.optionQuery.param.module + "&pid=" + (sub1.async.optionQuery.param.pid == null ? "" : sub1.async.optionQuery.param.pid);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        string strRecommandHtml1 = "";
                                        // An empty url skips this lookup entirely, and control
                                        // goes straight to the vid-less request below.
                                        if (!string.IsNullOrEmpty(url))
                                        {
                                            // Here the endpoint is called with only the
                                            // optionQuery parameters. catId comes from the form's
                                            // param block rather than from ItemEntity.
                                            strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&" + url);

                                            try
                                            {
                                                tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                {
                                                    if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                        foreach (var i in showItems)
                                                        {
                                                            CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                        }
                                                        // This continue jumps to the next child, so the
                                                        // vid-less lookup further down is never made for a
                                                        // child whose optionQuery reply had subProp_ items.
                                                        continue;
                                                    }
                                                    else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                    {
                                                        tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                        CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                    }
                                                    else
                                                    {
                                                        // The label match uses attribute names, while the
                                                        // option match inside it uses attribute values. A
                                                        // sub-field therefore needs both a named attribute
                                                        // and a value equal to one of its option texts.
                                                        List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                        if (listSubSub.Count == 0)
                                                        {
                                                            if (obj1.data.items.Any(x => x.custom != null))
                                                            {
                                                                tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                                List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                                if (list.Count > 0)
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                                }
                                                                else
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (tbSubResult.Item subSub in listSubSub)
                                                            {
                                                                // subSub.options is used directly, so a matched
                                                                // sub-field whose options are null throws here and
                                                                // ends this lookup through its catch.
                                                                var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                if (listSubSubOption.Count > 0)
                                                                {
                                                                    foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                    {
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                        if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                        {
                                                                            // The nested request reuses strRecommandHtml1, so
                                                                            // the outer reply text is gone by the time the next
                                                                            // sub-field is processed. The parsed obj1 is
                                                                            // unaffected.
                                                                            strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                            tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                            if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                            {
                                                                                foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                {
                                                                                    if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                    {
                                                                                        foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                        {
                                                                                            CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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

                                        // This is the second lookup for a custom child: subProps
                                        // for the child's stripped id with vid left empty. It runs
                                        // even when the first lookup already wrote entries, so the
                                        // same sub-field can receive entries from both.
                                        var tt = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");
                                        try
                                        {
                                            // The reply is parsed into a fresh obj1 scoped to this
                                            // try, separate from the one in the optionQuery block.
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(tt);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // As in the optionQuery block, continue leaves this
                                                    // child once subProp_ items have been written.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    // The code value is written as a plain string here,
                                                    // not as a {value,text} object.
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    // This branch does not have the fallback that, in
                                                    // the 29534 block, writes a custom sub-field's text
                                                    // or a required sub-field's first option when no
                                                    // option matched.
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                            }
                                                            else
                                                            {
                                                                // 见描述 is written as plain text. It is the only
                                                                // constant value placed into sub-fields besides
                                                                // code.
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        // tt is overwritten by the nested reply; obj12 keeps
                                                                        // the parsed result apart from obj1.
                                                                        tt = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj12 = JsonHelper.ToObject<tbSubResult.Rootobject>(tt);
                                                                        if (obj12 != null && obj12.data != null && obj12.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj12.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                }
                                else if (sub.required && sub1.required)
                                {
                                    // Reached only when the child has neither the 29534 option nor
                                    // a custom block, and both the group and the child are
                                    // required. Nothing is written for that child. The message
                                    // survives to the return, because the reset in the second pass
                                    // only runs when bOtherBrand is false.
                                    tuMessage = "error:不前类目不支持自定义品牌，放弃上传";
                                }
                            }
                        }
                    }
                    else if (sub.id.StartsWith("wrap_"))
                    {
                        // For a generic wrap_ group, each child is matched on its own label
                        // against the attributes. Children are handled independently, so one group
                        // can produce several keys.
                        foreach (tb.Item3 sub1 in sub.items)
                        {
                            // listSame holds every attribute whose name equals the child's label,
                            // in source order. Wherever a single value is needed, [0] is used.
                            List<AttributeEntity> listSame = ItemEntity.attributteList.Where(x => x.name == sub1.label).ToList();

                            // Option-less children are text inputs. Only required ones are
                            // written, using the first matching attribute value; optional ones
                            // write nothing and are not looked up.
                            if (sub1.options == null)
                            {
                                if (sub1.required)
                                {
                                    if (listSame.Count > 0)
                                    {
                                        // The value is written without escaping, so a quote inside
                                        // an attribute value ends up inside the JSON fragment as
                                        // it is.
                                        CSV_Attribute.Add("\"" + sub1.id + "\":\"" + listSame[0].value + "\"");

                                    }

                                    // Still inside the required branch, a child that declares
                                    // async gets a vid-less subProps lookup, even when no value
                                    // was written above.
                                    if (sub1.async != null)
                                    {
                                        String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");
                                        try
                                        {
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // continue moves to the next child of this wrap_
                                                    // group.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    // The first required option-less sub-field gets the
                                                    // generated code, for example "prop_7":"K47".
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        // In this branch nothing is written when no
                                                        // attribute carries the custom item's label.
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            // Matching options are written in the sub-field's
                                                            // option order, not in attribute order.
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                }
                            }
                            else
                            {
                                // 所有的选项
                                List<tb.Option3> listMatchOption = sub1.options.Where(x => listSame.Any(y => y.value == x.text)).ToList();

                                // Exact text matching found nothing and the child takes no custom
                                // text, so a looser comparison through bSame is tried.
                                if (sub1.custom == null && listMatchOption.Count == 0)
                                {
                                    // 优化下相同的匹配
                                    listMatchOption = sub1.options.Where(x => listSame.Any(y => bSame(y.value, x.text))).ToList();
                                    // With exactly one source value, only the first loose hit is
                                    // kept, so a single value never fills several options. With
                                    // two or more source values, every loose hit stays.
                                    if (listSame.Count == 1 && listMatchOption.Count > 0)
                                    {
                                        List<tb.Option3> listOne = new List<tb.Option3>();
                                        listOne.Add(listMatchOption[0]);
                                        listMatchOption = listOne;
                                    }
                                }

                                // Multi-select children write an array. It holds all matched
                                // options, or, when none matched, the first source value that
                                // equals no option text as a {value:-1} entry. When neither
                                // exists, an empty array [] is written.
                                if (sub1.type == "checkbox_props" || sub1.type == "pop_multiple")
                                {
                                    List<string> strList = new List<string>();
                                    if (listMatchOption.Count > 0)
                                    {
                                        foreach (tb.Option3 op in listMatchOption)
                                        {
                                            // Option value and text are quoted as strings whatever
                                            // the value's type in the form.
                                            strList.Add("{\"value\":\"" + op.value + "\",\"text\":\"" + op.text + "\"}");
                                        }
                                    }
                                    else
                                    {
                                        List<AttributeEntity> other = listSame.Where(x => !sub1.options.Any(y => y.text == x.value)).ToList();
                                        if (other.Count > 0)
                                        {
                                            strList.Add("{\"value\":-1,\"text\":\"" + other[0].value + "\"}");
                                        }
                                        else
                                        {
                                            foreach (tb.Option3 op in listMatchOption)
                                            {
                                                strList.Add("{\"value\":\"" + op.value + "\",\"text\":\"" + op.text + "\"}");
                                            }
                                        }
                                    }

                                    // The pieces are joined by Program.Join with a comma inside
                                    // the brackets. A single match gives, for example,
                                    // "id":[{"value":"1","text":"a"}].
                                    CSV_Attribute.Add("\"" + sub1.id + "\":[" + Program.Join(strList, ",") + "]");
                                }
                                else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                {
                                    // Keeps attribute values that contain any option text, for
                                    // example 棉80% contains 棉.
                                    List<AttributeEntity> list = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();


                                    int sumContent = 0;
                                    // The percentage is taken from the first run of digits in each
                                    // value.
                                    Regex cntRegex = new Regex(@"(\d+)");
                                    List<string> strList = new List<string>();
                                    for (int i = 0; i < list.Count; i++)
                                    {
                                        AttributeEntity item = list[i];
                                        // The option chosen is the first in form order whose text
                                        // occurs in the value. When one option text contains
                                        // another, form order decides which one is picked.
                                        tb.Option4 option4 = sub.options.First(x => item.value.Contains(x.text));

                                        // For a value without digits, int.Parse of the empty group
                                        // throws, and the catch keeps this default of 10.
                                        int num = 10;

                                        try
                                        {
                                            num = int.Parse(cntRegex.Match(item.value).Groups[1].Value);
                                        }
                                        catch
                                        {
                                        }

                                        sumContent += num;
                                        // The last entry absorbs the difference so the contents
                                        // sum to 100. For 棉80% and 涤纶15%, the sum reaches 95, and
                                        // the last becomes 15 + 100 - 95 = 20, giving 80 and 20. A
                                        // single digit-less value becomes 10 + 100 - 10 = 100. A
                                        // sum above 100 lowers the last entry, so 70 and 50 become
                                        // 70 and 30.
                                        if (i == list.Count - 1 && sumContent != 100)
                                        {
                                            num = num + 100 - sumContent;
                                        }

                                        // Each piece is {"content":"80","value":"<option value>"},
                                        // with content as a string, in the order of the matching
                                        // attributes.
                                        strList.Add("{\"content\":\"" + num + "\",\"value\":\"" + option4.value + "\"}");
                                    }

                                    CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");

                                }
                                else if (sub1.type == "prop_needcontent")
                                {
                                    // Values are expected as option text, then ##content##, then
                                    // the content, for example X##content##Y.
                                    List<AttributeEntity> list = listSame.Where(x => sub1.options.Any(y => x.value.Contains(y.text))).ToList();

                                    List<string> strList = new List<string>();
                                    foreach (AttributeEntity item in list)
                                    {
                                        if (item.value.IndexOf("##content##") != -1)
                                        {
                                            // Splitting drops empty parts, so X##content## yields
                                            // one part and is skipped by the count check.
                                            List<string> listContent = item.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                            if (listContent.Count == 2)
                                            {
                                                // The first part must equal an option text exactly.
                                                // Otherwise First throws, and control leaves through
                                                // the outer catch with the entries built so far.
                                                tb.Option3 option = sub1.options.First(x => x.text == listContent[0]);

                                                strList.Add("{\"value\":\"" + option.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                            }
                                        }
                                    }

                                    // The key is the child id with prop_ put in front of it.
                                    CSV_Attribute.Add("\"prop_" + sub1.id + "\":[" + Program.Join(strList, ",") + "]");


                                }
                                else if (listMatchOption.Count > 0)
                                {
                                    // For a single-select child with a match, the first matched
                                    // option is written. Dependent sub-fields are then fetched,
                                    // with vid set to that option's value, when either the option
                                    // or the child declares async.
                                    CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":\"" + listMatchOption[0].value + "\",\"text\":\"" + listMatchOption[0].text + "\"}");

                                    if (listMatchOption[0].async != null || sub1.async != null)
                                    {
                                        // 请求子属性
                                        string strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listMatchOption[0].value + "&module=subProps");
                                        try
                                        {
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // continue skips the rest of this child's handling
                                                    // and goes to the next child.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            // Attributes of every name are searched for the
                                                            // option text, not only the one whose name matched
                                                            // the label.
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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

                                }
                                else if (sub1.custom != null && listSame.Count > 0)
                                {
                                    // 自定义，需要考虑天猫的限制和各种情况
                                    if (ItemEntity.bTmall)
                                    {
                                        // For bTmall items, free text is shortened when
                                        // GetRealLength exceeds 28. Characters are appended one at
                                        // a time while GetRealLength of the prefix stays at most
                                        // 28, so the longest fitting prefix is kept.
                                        string s1 = listSame[0].value;
                                        string s2 = "";
                                        if (GetRealLength(s1) > 28)
                                        {
                                            foreach (char s22 in s1.ToCharArray())
                                            {
                                                if (GetRealLength(s2 + s22.ToString()) <= 28)
                                                {
                                                    s2 = s2 + s22.ToString();
                                                    continue;
                                                }
                                                // Stops at the first character that would push the
                                                // length past 28. Later, shorter characters are not
                                                // tried.
                                                break;
                                            }
                                        }
                                        else s2 = s1;

                                        // Free text is always written with value -1 and the
                                        // possibly shortened text.
                                        CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + s2 + "\"}");
                                    }
                                    else
                                    {
                                        // Items without bTmall write the first source value uncut.
                                        CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + listSame[0].value + "\"}");
                                    }
                                }
                                else if (sub1.required)
                                {
                                    
                                    // This is a required child with nothing matched. For bTmall,
                                    // the first offered option is written regardless of the
                                    // product's value. Otherwise the first source value goes in as
                                    // free text, and nothing is written when there is none.
                                    if (ItemEntity.bTmall)
                                    {
                                        CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":\"" + sub1.options[0].value + "\",\"text\":\"" + sub1.options[0].text + "\"}");
                                    }
                                    else if (listSame.Count > 0)
                                    {
                                        // 非天猫，非找分类保险，何以设置为-1
                                        CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + listSame[0].value + "\"}");

                                        // 请求子属性
                                        if (sub1.async != null)
                                        {
                                            // Here pid is sub1.id as it stands, and vid is -1,
                                            // matching the free-text value just written.
                                            String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id + "&vid=-1&module=subProps");
                                            try
                                            {
                                                tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                {
                                                    // Reply items are first narrowed to those whose
                                                    // label names an attribute.
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                    // Only if one of the narrowed items is a subProp_
                                                    // item are all subProp_ items from the full reply
                                                    // written, each with rand2 (for example K47-312),
                                                    // before moving to the next child.
                                                    if (listSubSub.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                        foreach (var i in showItems)
                                                        {
                                                            CSV_Attribute.Add("\"" + i.id + "\":\"" + rand2 + "\"");
                                                        }
                                                        continue;
                                                    }


                                                    // No fallback is written here for a sub-field whose
                                                    // options do not match any attribute value.
                                                    foreach (tbSubResult.Item subSub in listSubSub)
                                                    {
                                                        var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                        if (listSubSubOption.Count > 0)
                                                        {
                                                            foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                            {
                                                                CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                {
                                                                    strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                    tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                    if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                    {
                                                                        // At this level, third-level items are kept when an
                                                                        // option text equals an attribute value, not an
                                                                        // attribute name.
                                                                        foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.value == y.text))).ToList())
                                                                        {
                                                                            if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                            {
                                                                                foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                {
                                                                                    CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                    }
                                }
                            }
                        }
                    }
                    else if (sub.id.StartsWith("prop_")) // 属性option 、、是否有下一级
                    {
                        // prop_ fields carry their options directly. listSame is every attribute
                        // whose name equals the field's label.
                        List<AttributeEntity> listSame = ItemEntity.attributteList.Where(x => x.name == sub.label).ToList();

                        // Option-less prop_ fields are text inputs. A field without a matching
                        // attribute writes no value but can still be looked up below.
                        if (sub.options == null)
                        {
                            if (listSame.Count > 0)
                            {
                                // measureProps fields prefer the first value containing a digit.
                                // When the form has customProps and the field is optional, the
                                // value goes to customProps instead of under the field's own key.
                                if (sub.type == "measureProps")
                                {
                                    Regex regInt = new Regex(@"(\d+)");
                                    if (listSame.Any(x => regInt.IsMatch(x.value)))
                                    {
                                        AttributeEntity attribute1 = listSame.First(x => regInt.IsMatch(x.value));

                                        if (bExistCustomProps && !sub.required)
                                        {
                                            // The customProps entry uses listSame[0], which need
                                            // not be the digit-bearing attribute1 picked above.
                                            common_props_othes.Add("{\"name\":\"" + sub.label + "\",\"value\":\"" + listSame[0].value + "\"}");
                                        }
                                        else
                                            CSV_Attribute.Add("\"" + sub.id + "\":\"" + attribute1.value + "\"");
                                    }
                                    else if (bExistCustomProps && !sub.required)
                                    {
                                        // No value has a digit, but the same customProps routing
                                        // applies to the first value.
                                        common_props_othes.Add("{\"name\":\"" + sub.label + "\",\"value\":\"" + listSame[0].value + "\"}");
                                    }
                                    else
                                        CSV_Attribute.Add("\"" + sub.id + "\":\"" + listSame[0].value + "\"");
                                }
                                else
                                    CSV_Attribute.Add("\"" + sub.id + "\":\"" + listSame[0].value + "\"");
                            }

                            // The vid-less lookup runs whether or not a value was written above.
                            if (sub.async != null)
                            {
                                String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");
                                try
                                {
                                    tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                    if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                    {
                                        if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                        {
                                            var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                            foreach (var i in showItems)
                                            {
                                                CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                            }
                                            // Here continue moves on to the next field of the
                                            // group, since this branch is not inside a child loop.
                                            continue;
                                        }
                                        else if (obj1.data.items.Any(x => x.options == null && x.required))
                                        {
                                            tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                            // The entry is a plain string holding code.
                                            CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                        }
                                        else
                                        {
                                            // The reply's items are matched by label against
                                            // attribute names, exactly as for wrap_ children.
                                            List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                            if (listSubSub.Count == 0)
                                            {
                                                if (obj1.data.items.Any(x => x.custom != null))
                                                {
                                                    tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                    List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                    if (list.Count > 0)
                                                    {
                                                        CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                    }
                                                    else
                                                    {
                                                        CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                foreach (tbSubResult.Item subSub in listSubSub)
                                                {
                                                    var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                    if (listSubSubOption.Count > 0)
                                                    {
                                                        foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                        {
                                                            CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                            if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                            {
                                                                strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                {
                                                                    foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                    {
                                                                        if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                        {
                                                                            foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                            {
                                                                                CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                        }
                        else
                        {
                            // 所有的选项
                            List<tb.Option4> listMatchOption = sub.options.Where(x => listSame.Any(y => y.value == x.text)).ToList();


                            // When the first info text contains the character 3, at most three
                            // exact matches are kept, in option order. A null or empty info array
                            // throws into this catch, and the list is left as it is.
                            try
                            {
                                if (sub.info[0].text.Contains("3"))
                                {
                                    listMatchOption = listMatchOption.Take(3).ToList();
                                }
                            }
                            catch
                            {
                            }

                            // list holds the source values that equal no option text. These are
                            // the candidates for free-text (-1) entries.
                            List<AttributeEntity> list = listSame.Where(x => !sub.options.Any(y => y.text == x.value)).ToList();

                            // Multi-select prop_ fields have no bSame retry. Without matches, only
                            // the first unmatched value is used, and an empty array is written
                            // when there is none.
                            if (sub.type == "checkbox_props" || sub.type == "pop_multiple")
                            {
                                List<string> strList = new List<string>();
                                if (listMatchOption.Count > 0)
                                {
                                    foreach (tb.Option4 op in listMatchOption)
                                    {
                                        strList.Add("{\"value\":\"" + op.value + "\",\"text\":\"" + op.text + "\"}");
                                    }
                                }
                                else if (list.Count > 0)
                                {
                                    strList.Add("{\"value\":-1,\"text\":\"" + list[0].value + "\"}");
                                }



                                CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");
                            }
                            else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                            {
                                // Same percentage handling as for wrap_ groups, here on the
                                // field's own options and id.
                                List<AttributeEntity> list1 = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                int sumContent = 0;
                                Regex cntRegex = new Regex(@"(\d+)");
                                List<string> strList = new List<string>();
                                for (int i = 0; i < list1.Count; i++)
                                {
                                    AttributeEntity item = list1[i];
                                    tb.Option4 option4 = sub.options.First(x => item.value.Contains(x.text));

                                    int num = 10;

                                    try
                                    {
                                        // Only the first digit run counts, so 棉80%聚酯20% yields 80
                                        // for that single value.
                                        num = int.Parse(cntRegex.Match(item.value).Groups[1].Value);
                                    }
                                    catch
                                    {
                                    }

                                    sumContent += num;
                                    if (i == list1.Count - 1 && sumContent != 100)
                                    {
                                        num = num + 100 - sumContent;
                                    }

                                    strList.Add("{\"content\":\"" + num + "\",\"value\":\"" + option4.value + "\"}");
                                }

                                CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");
                            }
                            else if (sub.type == "prop_needcontent")
                            {
                                // The ##content## split and the prop_ key prefix work as for wrap_
                                // children.
                                List<AttributeEntity> list1 = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                List<string> strList = new List<string>();
                                foreach (AttributeEntity item in list1)
                                {
                                    if (item.value.IndexOf("##content##") != -1)
                                    {
                                        List<string> listContent = item.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                        if (listContent.Count == 2)
                                        {
                                            // An exact option text is needed, otherwise First
                                            // throws into the outer catch.
                                            tb.Option4 option = sub.options.First(x => x.text == listContent[0]);

                                            strList.Add("{\"value\":\"" + option.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                        }
                                    }
                                }

                                CSV_Attribute.Add("\"prop_" + sub.id + "\":[" + Program.Join(strList, ",") + "]");


                            }
                            else if (listMatchOption.Count > 0)
                            {
                                // For a single-select with a match, the first matched option is
                                // written.
                                CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":\"" + listMatchOption[0].value + "\",\"text\":\"" + listMatchOption[0].text + "\"}");
                                // A lookup happens only when the matched option itself has async.
                                // The field's own async is not consulted here.
                                if (listMatchOption[0].async != null)
                                {
                                    // 请求子属性
                                    String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listMatchOption[0].value + "&module=subProps");
                                    try
                                    {
                                        tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                        if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                        {
                                            if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                            {
                                                var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                foreach (var i in showItems)
                                                {
                                                    CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                }
                                                // This continue leaves the current field for the
                                                // next one in the group.
                                                continue;
                                            }
                                            else if (obj1.data.items.Any(x => x.options == null && x.required))
                                            {
                                                tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                            }
                                            else
                                            {
                                                // The sub-field matching from here on is the same
                                                // scheme used for wrap_ children.
                                                List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                if (listSubSub.Count == 0)
                                                {
                                                    if (obj1.data.items.Any(x => x.custom != null))
                                                    {
                                                        tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                        List<AttributeEntity> list11 = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                        if (list11.Count > 0)
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"" + list11[0].value.ToString() + "\"");
                                                        }
                                                        else
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    foreach (tbSubResult.Item subSub in listSubSub)
                                                    {
                                                        var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                        if (listSubSubOption.Count > 0)
                                                        {
                                                            foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                            {
                                                                CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                {
                                                                    strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                    tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                    if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                    {
                                                                        foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                        {
                                                                            if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                            {
                                                                                foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                {
                                                                                    CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                            }
                            else if (sub.custom != null && list.Count > 0)
                            {
                                // A custom field with an unmatched value takes that value as free
                                // text. Unlike wrap_ children, the text is not shortened for
                                // bTmall here.
                                CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + list[0].value + "\"}");
                            }
                            else if (ItemEntity.bTmall)
                            {
                                // 天猫且未找到，可能是自定义，设定一个
                                CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":\"" + sub.options[0].value + "\",\"text\":\"" + sub.options[0].text + "\"}");
                            }
                            else if (list.Count > 0)
                            {
                                // 非天猫，无品牌处理
                                CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + list[0].value + "\"}");

                                // For free text without custom, the value is written with -1, and
                                // sub-fields are then requested with vid=-1.
                                String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=-1&module=subProps");
                                try
                                {
                                    tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                    if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                    {
                                        if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                        {
                                            var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                            foreach (var i in showItems)
                                            {
                                                CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                            }
                                            // continue moves to the next field of the group.
                                            continue;
                                        }
                                        else if (obj1.data.items.Any(x => x.options == null && x.required))
                                        {
                                            tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                            CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                        }
                                        else
                                        {
                                            List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                            if (listSubSub.Count == 0)
                                            {
                                                if (obj1.data.items.Any(x => x.custom != null))
                                                {
                                                    tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                    List<AttributeEntity> list1 = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                    if (list1.Count > 0)
                                                    {
                                                        CSV_Attribute.Add("\"" + item.id + "\":\"" + list1[0].value.ToString() + "\"");
                                                    }
                                                    else
                                                    {
                                                        CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                foreach (tbSubResult.Item subSub in listSubSub)
                                                {
                                                    var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                    if (listSubSubOption.Count > 0)
                                                    {
                                                        foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                        {
                                                            CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                            if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                            {
                                                                strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                {
                                                                    foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                    {
                                                                        if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                        {
                                                                            foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                            {
                                                                                CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                            else if (sub.custom != null)
                            {
                                // 自定义，直接设置品牌
                                CSV_Attribute.Add("\"prop_20000\":\"" + listSame[0].value + "\"");

                                // The dependent lookups here mirror those of a custom wrap_20000
                                // child: an optional optionQuery request, then a vid-less subProps
                                // request for the field's stripped id.
                                if (sub.async != null) // 品牌 
                                {
                                    string url = "";
                                    // 子品牌
                                    if (sub.async.optionQuery != null)
                                    {
                                        try
                                        {
                                            if (sub.async.optionQuery.param != null)
                                            {
                                                // catId and module come from the form's param block,
                                                // and a null pid is sent as an empty value.
                                                url = "catId=" + sub.async.optionQuery.param.catId + "&module=" + sub.async.optionQuery.param.module + "&pid=" + (sub.async.optionQuery.param.pid == null ? "" : sub.async.optionQuery.param.pid);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    string strRecommandHtml1 = "";
                                    // Without a url, only the vid-less request below is made.
                                    if (!string.IsNullOrEmpty(url))
                                    {
                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&" + url);

                                        try
                                        {
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // continue ends this field, so the vid-less request
                                                    // is skipped.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list1 = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list1.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list1[0].value.ToString() + "\"");
                                                            }
                                                            else
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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

                                    // The reply is written into the same strRecommandHtml1
                                    // variable as before, since the earlier reply is no longer
                                    // needed.
                                    strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");
                                    try
                                    {
                                        tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                        if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                        {
                                            if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                            {
                                                var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                foreach (var i in showItems)
                                                {
                                                    CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                }
                                                // subProp_ items found by this request end the
                                                // field's handling.
                                                continue;
                                            }
                                            else if (obj1.data.items.Any(x => x.options == null && x.required))
                                            {
                                                tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                            }
                                            else
                                            {
                                                List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                if (listSubSub.Count == 0)
                                                {
                                                    if (obj1.data.items.Any(x => x.custom != null))
                                                    {
                                                        tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                        List<AttributeEntity> list1 = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                        if (list1.Count > 0)
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"" + list1[0].value.ToString() + "\"");
                                                        }
                                                        else
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    foreach (tbSubResult.Item subSub in listSubSub)
                                                    {
                                                        var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                        if (listSubSubOption.Count > 0)
                                                        {
                                                            foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                            {
                                                                CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                {
                                                                    strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                    tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                    if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                    {
                                                                        foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                        {
                                                                            if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                            {
                                                                                foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                {
                                                                                    CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                            }
                        }
                    }
                }
            }

            // The second pass runs only when bOtherBrand is false. The wrap_20000 group is matched
            // against the product's own value, with a containment retry and a live search. prop_
            // fields are visited again, and their entries are added after those of the first pass.
            if (!bOtherBrand)
            {
                // 没有找到品牌就自动选择一个
                foreach (tb.Item1 item1 in listCommonProps)
                {
                    foreach (tb.Item2 sub in item1.items)
                    {
                        if (sub.id == "wrap_20000") // 品牌
                        {
                            foreach (tb.Item3 sub1 in sub.items)
                            {
                                // listSame is every attribute named like the child's label.
                                List<AttributeEntity> listSame = ItemEntity.attributteList.Where(x => x.name == sub1.label).ToList();

                                // Option-less brand children behave like generic wrap_ text
                                // inputs: they write a required value, then run a vid-less lookup
                                // when async is set.
                                if (sub1.options == null)
                                {
                                    if (sub1.required)
                                    {
                                        if (listSame.Count > 0)
                                        {
                                            CSV_Attribute.Add("\"" + sub1.id + "\":\"" + listSame[0].value + "\"");

                                        }

                                        if (sub1.async != null)
                                        {
                                            String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");
                                            try
                                            {
                                                tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                {
                                                    if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                        foreach (var i in showItems)
                                                        {
                                                            CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                        }
                                                        // continue skips to the next child of the brand
                                                        // group.
                                                        continue;
                                                    }
                                                    else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                    {
                                                        tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                        CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                    }
                                                    else
                                                    {
                                                        List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                        if (listSubSub.Count == 0)
                                                        {
                                                            if (obj1.data.items.Any(x => x.custom != null))
                                                            {
                                                                tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                                List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                                if (list.Count > 0)
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (tbSubResult.Item subSub in listSubSub)
                                                            {
                                                                var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                if (listSubSubOption.Count > 0)
                                                                {
                                                                    foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                    {
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                        if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                        {
                                                                            strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                            tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                            if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                            {
                                                                                foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                {
                                                                                    if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                    {
                                                                                        foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                        {
                                                                                            CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // When no option matched, a custom sub-field gets
                                                                    // the attribute with its label, or code, as free
                                                                    // text with value -1.
                                                                    if (subSub.custom != null)
                                                                    {
                                                                        string sText = code;
                                                                        if (ItemEntity.attributteList.Any(x => x.name == subSub.label))
                                                                        {
                                                                            AttributeEntity attributeObj = ItemEntity.attributteList.First(x => x.name == subSub.label);
                                                                            sText = attributeObj.value;
                                                                        }

                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":-1,\"text\":\"" + sText + "\"}");
                                                                    }
                                                                    else if (subSub.required && subSub.options != null && subSub.options.Length > 0)
                                                                    {
                                                                        // A required sub-field falls back to its first
                                                                        // option.
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSub.options[0].value + "\",\"text\":\"" + subSub.options[0].text + "\"}");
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
                                    }
                                }
                                else
                                {

                                    // 所有的选项
                                    List<tb.Option3> listMatchOption = sub1.options.Where(x => listSame.Any(y => y.value == x.text)).ToList();
                                    // When exact text matching fails, options whose text contains
                                    // a source value are tried. For example, source ABC matches
                                    // option ABC/abc. This is the reverse direction of the first
                                    // pass's material check, where the value contains the option
                                    // text.
                                    if (listMatchOption.Count == 0)
                                    {
                                        listMatchOption = sub1.options.Where(x => listSame.Any(y => x.text.Contains(y.value))).ToList();
                                    }
                                    // If there is still no match, a live search is made.
                                    if (listMatchOption.Count == 0)
                                    {
                                        // listSame[0] needs at least one attribute with the
                                        // child's label; with none, the exception reaches the
                                        // outer catch.
                                        string title = listSame[0].value;

                                        // The first source value is sent as q in a query-mode
                                        // search for pid 20000 in this category. Newlines, tabs,
                                        // carriage returns and all spaces are removed from the
                                        // reply, so the pattern can match compactly. Spaces inside
                                        // texts disappear as well.
                                        String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + ItemEntity.catid + "&module=query&q=" + Uri.EscapeDataString(title ?? "") + "&mode=search").Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                                        // Each "value":"digits","text":"..." pair becomes a
                                        // candidate option. The text group takes 1 to 21
                                        // characters and must be followed by a quote, so pairs
                                        // with longer texts are not captured.
                                        Regex reg = new Regex("\"value\":\"(\\d+)\",\"text\":\"(.((?!\").){0,20})\"");
                                        if (reg.IsMatch(strRecommandHtml1))
                                        {
                                            // Matches are added in reply order. The single-select
                                            // branch below writes the first one.
                                            foreach (Match m in reg.Matches(strRecommandHtml1))
                                            {
                                                // The candidate has only text and value set, so its
                                                // async is left at its default and the lookup below
                                                // depends on sub1.async.
                                                tb.Option3 attr = new tb.Option3();
                                                attr.text = m.Groups[2].Value.ToString();
                                                attr.value = m.Groups[1].Value.ToString();
                                                listMatchOption.Add(attr);
                                            }
                                        }
                                    }

                                    // listOther holds the source values that equal no option text.
                                    // Search hits do not change it, because it is computed against
                                    // the form's own options.
                                    List<AttributeEntity> listOther = listSame.Where(x => !sub1.options.Any(y => y.text == x.value)).ToList();


                                    // A multi-select writes every match, including all search
                                    // hits, or else the first unmatched value as free text.
                                    if (sub1.type == "checkbox_props" || sub1.type == "pop_multiple")
                                    {
                                        List<string> strList = new List<string>();
                                        if (listMatchOption.Count > 0)
                                        {
                                            foreach (tb.Option3 op in listMatchOption)
                                            {
                                                strList.Add("{\"value\":\"" + op.value + "\",\"text\":\"" + op.text + "\"}");
                                            }
                                        }
                                        else if (listOther.Count > 0)
                                        {
                                            strList.Add("{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");
                                        }

                                        CSV_Attribute.Add("\"" + sub1.id + "\":[" + Program.Join(strList, ",") + "]");
                                    }
                                    else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                    {
                                        List<AttributeEntity> list = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();


                                        int sumContent = 0;
                                        Regex cntRegex = new Regex(@"(\d+)");
                                        List<string> strList = new List<string>();
                                        for (int i = 0; i < list.Count; i++)
                                        {
                                            AttributeEntity item = list[i];
                                            tb.Option4 option4 = sub.options.First(x => item.value.Contains(x.text));

                                            int num = 10;

                                            try
                                            {
                                                num = int.Parse(cntRegex.Match(item.value).Groups[1].Value);
                                            }
                                            catch
                                            {
                                            }

                                            sumContent += num;
                                            if (i == list.Count - 1 && sumContent != 100)
                                            {
                                                num = num + 100 - sumContent;
                                            }

                                            strList.Add("{\"content\":\"" + num + "\",\"value\":\"" + option4.value + "\"}");
                                        }

                                        CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");

                                    }
                                    else if (sub1.type == "prop_needcontent")
                                    {
                                        List<AttributeEntity> list = listSame.Where(x => sub1.options.Any(y => x.value.Contains(y.text))).ToList();

                                        List<string> strList = new List<string>();
                                        foreach (AttributeEntity item in list)
                                        {
                                            if (item.value.IndexOf("##content##") != -1)
                                            {
                                                List<string> listContent = item.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                                if (listContent.Count == 2)
                                                {
                                                    tb.Option3 option = sub1.options.First(x => x.text == listContent[0]);

                                                    strList.Add("{\"value\":\"" + option.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                                }
                                            }
                                        }

                                        CSV_Attribute.Add("\"prop_" + sub1.id + "\":[" + Program.Join(strList, ",") + "]");


                                    }
                                    else if (listMatchOption.Count > 0)
                                    {
                                        // This writes the first match, whether it is exact,
                                        // contained or found by the search. For example, a search
                                        // hit with value 99 and text ABC gives
                                        // {"value":"99","text":"ABC"}.
                                        CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":\"" + listMatchOption[0].value + "\",\"text\":\"" + listMatchOption[0].text + "\"}");
                                        // The lookup's vid is the chosen value, so a search hit's
                                        // value is passed straight to the subProps request.
                                        if (listMatchOption[0].async != null || sub1.async != null)
                                        {
                                            // 请求子属性
                                            string strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listMatchOption[0].value + "&module=subProps");
                                            try
                                            {
                                                tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                {
                                                    if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                    {
                                                        var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                        foreach (var i in showItems)
                                                        {
                                                            CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                        }
                                                        // continue moves to the next brand child.
                                                        continue;
                                                    }
                                                    else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                    {
                                                        tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                        CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                    }
                                                    else
                                                    {
                                                        List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                        if (listSubSub.Count == 0)
                                                        {
                                                            if (obj1.data.items.Any(x => x.custom != null))
                                                            {
                                                                tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                                List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                                if (list.Count > 0)
                                                                {
                                                                    CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (tbSubResult.Item subSub in listSubSub)
                                                            {
                                                                var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                                if (listSubSubOption.Count > 0)
                                                                {
                                                                    foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                    {
                                                                        CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                        if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                        {
                                                                            strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                            tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                            if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                            {
                                                                                foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                                {
                                                                                    if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                    {
                                                                                        foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                        {
                                                                                            CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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

                                    }
                                    else if (sub1.custom != null && listOther.Count > 0)
                                    {
                                        // 自定义，需要考虑天猫的限制和各种情况

                                        if (ItemEntity.bTmall)
                                        {
                                            // The same 28-unit shortening is applied to the first
                                            // unmatched value.
                                            string s1 = listOther[0].value;
                                            string s2 = "";
                                            if (GetRealLength(s1) > 28)
                                            {
                                                foreach (char s22 in s1.ToCharArray())
                                                {
                                                    if (GetRealLength(s2 + s22.ToString()) <= 28)
                                                    {
                                                        s2 = s2 + s22.ToString();
                                                        continue;
                                                    }
                                                    break;
                                                }
                                            }
                                            else s2 = s1;

                                            CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + s2 + "\"}");
                                        }
                                        else
                                        {
                                            // Items without bTmall write the unmatched value as it
                                            // is.
                                            CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");
                                        }
                                    }
                                    else if (sub1.required)
                                    {

                                        // bTmall with no match sets this error and writes nothing
                                        // for the child. The reset at the end of the group
                                        // preserves this one message.
                                        if (ItemEntity.bTmall)
                                        {
                                            tuMessage = "error:该天猫产品在淘宝没有对应的品牌";
                                        }
                                        else if (listOther.Count > 0)
                                        {
                                            // 非天猫，非找分类保险，何以设置为-1
                                            CSV_Attribute.Add("\"" + sub1.id + "\":{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");

                                            // 请求子属性
                                            if (sub1.async != null)
                                            {
                                                String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub1.id + "&vid=-1&module=subProps");
                                                try
                                                {
                                                    tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                    if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                                    {
                                                        List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();
                                                        // Only when a label-matched reply item is a subProp_
                                                        // item are all subProp_ items written, here with
                                                        // code rather than rand2.
                                                        if (listSubSub.Any(x => x.id.Contains("subProp_")))
                                                        {
                                                            var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                            foreach (var i in showItems)
                                                            {
                                                                CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                            }
                                                            // continue leaves this child after the subProp_
                                                            // entries.
                                                            continue;
                                                        }
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            // Third-level items are kept by comparing option
                                                                            // texts with attribute values.
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.value == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                        }
                                    }
                                }
                            }


                        }
                        else if (sub.id.StartsWith("prop_"))
                        {
                            // prop_ fields are handled a second time with the same label lookup.
                            List<AttributeEntity> listSame = ItemEntity.attributteList.Where(x => x.name == sub.label).ToList();

                            // Without options, only measureProps fields write a value in this
                            // pass. They use the first digit-bearing value, or the customProps
                            // routing for optional fields when the form has customProps.
                            if (sub.options == null)
                            {
                                if (listSame.Count > 0)
                                {
                                    if (sub.type == "measureProps")
                                    {
                                        Regex regInt = new Regex(@"(\d+)");
                                        if (listSame.Any(x => regInt.IsMatch(x.value)))
                                        {
                                            AttributeEntity attribute1 = listSame.First(x => regInt.IsMatch(x.value));

                                            if (bExistCustomProps && !sub.required)
                                            {
                                                common_props_othes.Add("{\"name\":\"" + sub.label + "\",\"value\":\"" + listSame[0].value + "\"}");
                                            }
                                            else
                                                CSV_Attribute.Add("\"" + sub.id + "\":\"" + attribute1.value + "\"");
                                        }

                                    }
                                }

                                // The vid-less lookup runs for option-less fields whether or not a
                                // value was written.
                                if (sub.async != null)
                                {

                                    String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=&module=subProps");

                                    try
                                    {
                                        tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                        if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                        {
                                            if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                            {
                                                var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                foreach (var i in showItems)
                                                {
                                                    CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                }
                                                // continue moves to the next field.
                                                continue;
                                            }
                                            else if (obj1.data.items.Any(x => x.options == null && x.required))
                                            {
                                                tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                            }
                                            else
                                            {
                                                List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                if (listSubSub.Count == 0)
                                                {
                                                    if (obj1.data.items.Any(x => x.custom != null))
                                                    {

                                                        // The first custom reply item gets the attribute
                                                        // with its label, or 见描述.
                                                        tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                        List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                        if (list.Count > 0)
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                        }
                                                        else
                                                        {
                                                            CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    foreach (tbSubResult.Item subSub in listSubSub)
                                                    {
                                                        var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                        if (listSubSubOption.Count > 0)
                                                        {
                                                            foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                            {
                                                                CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                {
                                                                    strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                    tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                    if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                    {
                                                                        foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                        {
                                                                            if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                            {
                                                                                foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                {
                                                                                    CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                            }
                            else
                            {
                                // 所有的选项
                                List<tb.Option4> listMatchOption = sub.options.Where(x => listSame.Any(y => y.value == x.text)).ToList();


                                // The same three-match cap applies as in the first pass.
                                try
                                {
                                    if (sub.info[0].text.Contains("3"))
                                    {
                                        listMatchOption = listMatchOption.Take(3).ToList();
                                    }
                                }
                                catch
                                {
                                }


                                // listOther holds source values with no exact option text, used
                                // for free-text entries.
                                List<AttributeEntity> listOther = listSame.Where(x => !sub.options.Any(y => y.text == x.value)).ToList();

                                // Multi-select handling here matches the first pass for prop_
                                // fields.
                                if (sub.type == "checkbox_props" || sub.type == "pop_multiple")
                                {
                                    List<string> strList = new List<string>();
                                    if (listMatchOption.Count > 0)
                                    {
                                        foreach (tb.Option4 op in listMatchOption)
                                        {
                                            strList.Add("{\"value\":\"" + op.value + "\",\"text\":\"" + op.text + "\"}");
                                        }
                                    }
                                    else if (listOther.Count > 0)
                                    {
                                        strList.Add("{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");
                                    }

                                    CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");
                                }
                                else if (sub.type == "material_content" || sub.type == "prop_needContentNumber")
                                {
                                    // Percentages are computed the same way, with the last entry
                                    // adjusted to make 100.
                                    List<AttributeEntity> list = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();


                                    int sumContent = 0;
                                    Regex cntRegex = new Regex(@"(\d+)");
                                    List<string> strList = new List<string>();
                                    for (int i = 0; i < list.Count; i++)
                                    {
                                        AttributeEntity item = list[i];
                                        tb.Option4 option4 = sub.options.First(x => item.value.Contains(x.text));

                                        int num = 10;

                                        try
                                        {
                                            num = int.Parse(cntRegex.Match(item.value).Groups[1].Value);
                                        }
                                        catch
                                        {
                                        }

                                        sumContent += num;
                                        if (i == list.Count - 1 && sumContent != 100)
                                        {
                                            num = num + 100 - sumContent;
                                        }

                                        strList.Add("{\"content\":\"" + num + "\",\"value\":\"" + option4.value + "\"}");
                                    }

                                    CSV_Attribute.Add("\"" + sub.id + "\":[" + Program.Join(strList, ",") + "]");
                                }
                                else if (sub.type == "prop_needcontent")
                                {
                                    // Values in the ##content## form are written with the prop_
                                    // key prefix.
                                    List<AttributeEntity> list = listSame.Where(x => sub.options.Any(y => x.value.Contains(y.text))).ToList();

                                    List<string> strList = new List<string>();
                                    foreach (AttributeEntity item in list)
                                    {
                                        if (item.value.IndexOf("##content##") != -1)
                                        {
                                            List<string> listContent = item.value.Split(new string[] { "##content##" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                            if (listContent.Count == 2)
                                            {
                                                tb.Option4 option = sub.options.First(x => x.text == listContent[0]);

                                                strList.Add("{\"value\":\"" + option.value + "\",\"content\":\"" + listContent[1] + "\"}");
                                            }
                                        }
                                    }

                                    CSV_Attribute.Add("\"prop_" + sub.id + "\":[" + Program.Join(strList, ",") + "]");


                                }
                                else
                                {
                                    if (listMatchOption.Count > 0)
                                    {
                                        // Unlike the first pass, the lookup after a match always
                                        // runs, whether or not the option has async.
                                        CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":\"" + listMatchOption[0].value + "\",\"text\":\"" + listMatchOption[0].text + "\"}");
                                        String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + listMatchOption[0].value + "&module=subProps");
                                        try
                                        {
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // continue moves to the next field.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                            }
                                                            else
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        // The nested pid has wrap_ and prop_ removed here,
                                                                        // as the field ids have elsewhere.
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    else if (sub.custom != null && listOther.Count > 0)
                                    {
                                        // A custom field takes the first unmatched value as free
                                        // text.
                                        CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");
                                    }
                                    else if (ItemEntity.bTmall)
                                    {
                                        // bTmall without a match writes the first offered option.
                                        CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":\"" + sub.options[0].value + "\",\"text\":\"" + sub.options[0].text + "\"}");
                                    }
                                    else if (listOther.Count > 0)
                                    {
                                        // Otherwise the unmatched value is written with -1, and
                                        // sub-fields are requested with vid=-1.
                                        CSV_Attribute.Add("\"" + sub.id + "\":{\"value\":-1,\"text\":\"" + listOther[0].value + "\"}");

                                        String strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + sub.id.Replace("wrap_", "").Replace("prop_", "") + "&vid=-1&module=subProps");
                                        try
                                        {
                                            tbSubResult.Rootobject obj1 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                            if (obj1 != null && obj1.data != null && obj1.data.items != null)
                                            {
                                                if (obj1.data.items.Any(x => x.id.Contains("subProp_")))
                                                {
                                                    var showItems = obj1.data.items.Where(x => x.id.Contains("subProp_")).ToList();
                                                    foreach (var i in showItems)
                                                    {
                                                        CSV_Attribute.Add("\"" + i.id + "\":\"" + code + "\"");
                                                    }
                                                    // continue leaves this field after its subProp_
                                                    // entries.
                                                    continue;
                                                }
                                                else if (obj1.data.items.Any(x => x.options == null && x.required))
                                                {
                                                    tbSubResult.Item subFirst = obj1.data.items.First(x => x.options == null && x.required);
                                                    CSV_Attribute.Add("\"" + subFirst.id + "\":\"" + code + "\"");
                                                }
                                                else
                                                {
                                                    List<tbSubResult.Item> listSubSub = obj1.data.items.Where(x => ItemEntity.attributteList.Any(k => k.name == x.label)).ToList();

                                                    if (listSubSub.Count == 0)
                                                    {
                                                        if (obj1.data.items.Any(x => x.custom != null))
                                                        {
                                                            tbSubResult.Item item = obj1.data.items.First(x => x.custom != null);
                                                            List<AttributeEntity> list = ItemEntity.attributteList.Where(x => x.name == item.label).ToList();
                                                            if (list.Count > 0)
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"" + list[0].value.ToString() + "\"");
                                                            }
                                                            else
                                                            {
                                                                CSV_Attribute.Add("\"" + item.id + "\":\"见描述\"");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (tbSubResult.Item subSub in listSubSub)
                                                        {
                                                            var listSubSubOption = subSub.options.Where(y => ItemEntity.attributteList.Any(k => k.value == y.text)).ToList();
                                                            if (listSubSubOption.Count > 0)
                                                            {
                                                                foreach (tbSubResult.Option subSubOption2 in listSubSubOption)
                                                                {
                                                                    CSV_Attribute.Add("\"" + subSub.id + "\":{\"value\":\"" + subSubOption2.value + "\",\"text\":\"" + subSubOption2.text + "\"}");
                                                                    if (subSubOption2.async != null && subSubOption2.async.subProps != null && subSubOption2.async.subProps.param != null)
                                                                    {
                                                                        // As in the matched branch, the nested pid is
                                                                        // stripped before the request.
                                                                        strRecommandHtml1 = getHtml_AddCookies("https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&catId=" + ItemEntity.catid + "&pid=" + subSubOption2.async.subProps.param.pid.Replace("wrap_", "").Replace("prop_", "") + "&vid=" + subSubOption2.async.subProps.param.vid + "&module=subProps");
                                                                        tbSubResult.Rootobject obj2 = JsonHelper.ToObject<tbSubResult.Rootobject>(strRecommandHtml1);
                                                                        if (obj2 != null && obj2.data != null && obj2.data.items != null)
                                                                        {
                                                                            foreach (tbSubResult.Item subSubSub in obj2.data.items.Where(x => x.options != null && x.options.Any(y => ItemEntity.attributteList.Any(k => k.name == y.text))).ToList())
                                                                            {
                                                                                if (subSubSub.options != null && subSubSub.options.Length > 0)
                                                                                {
                                                                                    foreach (tbSubResult.Option subSubSubOption in subSubSub.options)
                                                                                    {
                                                                                        CSV_Attribute.Add("\"" + subSubSub.id + "\":{\"value\":\"" + subSubSubOption.value + "\",\"text\":\"" + subSubSubOption.text + "\"}");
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
                                }
                            }
                        }

                    }

                    // This runs after each group. Any message except the bTmall brand error is
                    // cleared, so that error, once set, is the only message from this pass that
                    // reaches the caller.
                    if (tuMessage != "error:该天猫产品在淘宝没有对应的品牌")
                    {
                        tuMessage = "";
                    }
                }
            }

            // customProps is written once, as an array of {name,value} objects. It is written only
            // when the form declared customProps and at least one optional measureProps value was
            // routed there.
            if (bExistCustomProps && common_props_othes.Count > 0)
            {
                CSV_Attribute.Add("\"customProps\":[" + Program.Join(common_props_othes, ",") + "]");
            }
        }
        catch (Exception ex)
        {
            tuMessage = "error:" + ex.Message;
        }

        // Entries come back in append order. An empty list means nothing matched, or, with an
        // error text in tuMessage, the form could not be read before the first entry.
        return CSV_Attribute;
    }
}
