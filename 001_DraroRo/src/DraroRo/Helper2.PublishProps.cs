/*
 * Builds the property payload for publishing one item into one category. getObj first obtains the
 * category's publish-form definition: when lTemp is empty it scrapes the publish page, and
 * otherwise it posts the fragments already in lTemp through getCheckHead and getCheckPost. It then
 * walks every category property, matches it against the source attributes in step.attributteList,
 * and writes each result four ways: a JSON fragment in lTemp keyed "p-…", the same fragment in the
 * local list c keyed "prop_…", a pid:valueId pair in listCSVProp, and display text in dicHave and
 * dicPID_PName, where child properties are chained onto their parent's entry. Food fields and
 * qualification certificates are then added to listFood, and leftover attributes may become custom
 * properties. The ref collections carry over between calls, so anything already in lTemp or
 * listFood is skipped; failures return false with a reason in tuMessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class Helper2
    {

        /// <summary>
        /// Returns pp, which holds the result of the last property branch that set it: true when a
        /// value was written, false when nothing was written since the reset or when a required
        /// select had no option at all. Early false returns always set tuMessage. Besides the ref
        /// parameters, the method appends to listCSVProp, listProps and listFood in place. userid
        /// is written on the page path and read on the post path. bSJXH and bSJHH switch model and
        /// article-number fields to the ##XH## and ##HH## placeholders.
        /// </summary>
        public static bool getObj(BackgroundWorker bg, ref Dictionary<string, string> dicPID_PName, ref Dictionary<string, string> dicHave, List<string> listCSVProp, List<string> listCPID, List<string> listCPName, bool bSJXH, bool bSJHH, brand bran, StepTranferEntity step, string catid, ref string userid, ref List<string> lTemp, ref string tuMessage, ref jsonColor2.Rootobject jsonC, ref List<jsonSku.Rootobject> listSku, ref List<string> listProps, ref List<string> listFood, ref Json1.Rootobject obj11)
        {

            // Receives the same fragments as lTemp, but with "p-" replaced by "prop_" in the key,
            // so "p-20000" is written as "prop_20000".
            List<string> c = new List<string>();
            // Reset to false again just before the property pass. Each branch that writes a field
            // sets it to true.
            var pp = false;
            string json = "", html = "";
            // These start as empty instances. Each one is replaced only when its JSON is found and
            // parsed, so a skipped parse leaves the empty object in place rather than null.
            Json1.Rootobject obj1 = new Json1.Rootobject();
            tb2.Rootobject obj2 = new tb2.Rootobject();

            jsonSearchSku2.Rootobject objSku = new jsonSearchSku2.Rootobject();

            // Matches from {"components": up to the first }}};window. The tempered dot cannot run
            // past that marker and caps the body at 1,000,000 characters. Removing ";window" from
            // the match leaves {"components":…}}}, which is one complete JSON object.
            Regex regexComponents = new Regex("\\{\"components\":(.((?!\\}\\}\\};window).){0,1000000})\\}\\}\\};window");
            // These patterns come from tbconfig.bll.Core. Group 1 of a regexJ1 match is the JSON
            // parsed into tb2.Rootobject, and the whole regexTB2 match, after a cut, is parsed as
            // the SKU object.
            Regex regexJ1 = new Regex(tbconfig.bll.Core.cp1());
            Regex regexTB2 = new Regex(tbconfig.bll.Core.cp2());

            // An empty lTemp marks the first call for this item, and the form is read from the
            // publish page. On later calls the fragments gathered so far are posted and the form
            // is read from the reply.
            if (lTemp.Count == 0)
            {
                bg.ReportProgress(100, step.itemid + "--读取发布属性...");
                // Newlines, spaces, tabs and carriage returns are all stripped. Every Contains
                // check and regex below is therefore written without spaces, and any text taken
                // from the page loses its inner spaces too.
                html = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?catId=" + catid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                // The page says the account has no permission to publish items. This fails at once
                // without retrying.
                if (html.Contains("您当前账号无发布宝贝权限"))
                {
                    tuMessage = "您当前账号无发布宝贝权限";
                    return false;
                }
                // The page says the category is frozen. The item is abandoned.
                if (html.Contains("类目已被冻结"))
                {
                    tuMessage = "类目已被冻结";

                    return false;
                }
                // Up to five reloads, two seconds apart, while the page lacks "models" (checked
                // case-insensitively here). Each bad page is appended to the daily error file
                // before the reload.
                int k = 0; ;
                while (!html.ToLower().Contains("models") && k < 5)
                {
                    bg.ReportProgress(100, step.itemid + "--重新读取发布属性...");
                    // One log file per day in the application folder. The name joins year, month
                    // and day as plain numbers without padding. The writer appends, so the file
                    // keeps growing through the day.
                    string ff = Application.StartupPath + @"\err_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + ".txt";
                    try
                    {
                        if (!System.IO.File.Exists(ff))
                        {
                            // Create returns an open stream. Disposing it at once releases the
                            // file before the StreamWriter opens it in append mode. Logging errors
                            // are swallowed so that they never stop the retry.
                            System.IO.File.Create(ff).Dispose();
                        }
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(ff, true, System.Text.Encoding.UTF8))
                        {
                            sw.Write(html + "######################");
                        }

                    }
                    catch { }
                    k++;
                    System.Threading.Thread.Sleep(2000);
                    html = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?catId=" + catid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");
                    // A reload that still has no "models" (case-sensitive here) but mentions login
                    // is treated as an expired session. The sentinel text replaces html so that
                    // the check after the loop turns it into the login error.
                    if (!html.Contains("models") && html.Contains("login"))
                    {
                        html = "error:登录过期，请重新登录！或查看该账号是否有发布权限";
                        break;
                    }
                }
                // The login sentinel, or a page that itself contains this text, ends the call with
                // the login-or-permission message.
                if (html.Contains("登录过期"))
                {
                    tuMessage = "error:登录过期，请重新登录！或查看该账号是否有发布权限";
                    return false;
                }
                // The page says sellers of this kind may not publish in this category. The item is
                // rejected with advice to choose another category.
                if (html.Contains("暂不允许淘宝卖家发布宝贝"))
                {
                    tuMessage = "error:淘宝官方提示该类目下，暂不允许淘宝卖家发布宝贝，请重新选择别的类目产品！";
                    return false;
                }
                // Nothing is parsed unless regexJ1 matches. Without a match, obj1, obj2 and objSku
                // stay as the empty instances created above, and obj11 is left as the caller
                // passed it.
                if (regexJ1.IsMatch(html))
                {
                    try
                    {
                        // obj1 and obj11 are parsed separately from the same text, so they are
                        // independent objects. obj1 drives the food pass, and obj11 goes back to
                        // the caller.
                        string str1 = regexComponents.Match(html).Value.Replace(";window", "");
                        obj1 = JsonHelper.ToObject<Json1.Rootobject>(str1);
                        obj11 = JsonHelper.ToObject<Json1.Rootobject>(str1);
                        // regexJ1 runs twice: once over the page, then again over its own match
                        // text. Group 1 of the second match is the JSON for obj2.
                        string str = regexJ1.Match(html).Value.ToString();
                        json = regexJ1.Match(str).Groups[1].Value;
                        obj2 = JsonHelper.ToObject<tb2.Rootobject>(json);
                        // Both component objects receive the __fields__ block from obj2. The
                        // custom-property step later reads that block through obj2.
                        obj11.__fields__ = obj2.__fields__;
                        obj1.__fields__ = obj2.__fields__;
                        // The fragment ,"shopcat":{"id":"shopcat" is cut out of the regexTB2 match
                        // before it is parsed as the SKU object.
                        objSku = JsonHelper.ToObject<jsonSearchSku2.Rootobject>(regexTB2.Match(html).Value.Replace(",\"shopcat\":{\"id\":\"shopcat\"", ""));
                    }
                    catch
                    {
                        // Any exception in the parse above triggers one fresh page load and a
                        // second attempt with exactly the same steps. A second failure is
                        // swallowed, and whatever was assigned before it stays in place.
                        html = Helper.getHtml_AddCookies_TraceID("https://item.publish.taobao.com/sell/publish.htm?catId=" + catid).Replace("\n", "").Replace(" ", "").Replace("\t", "").Replace("\r", "");

                        if (regexJ1.IsMatch(html))
                        {
                            try
                            {
                                string str1 = regexComponents.Match(html).Value.Replace(";window", "");
                                obj1 = JsonHelper.ToObject<Json1.Rootobject>(str1);
                                obj11 = JsonHelper.ToObject<Json1.Rootobject>(str1);
                                string str = regexJ1.Match(html).Value.ToString();
                                json = regexJ1.Match(str).Groups[1].Value;
                                obj2 = JsonHelper.ToObject<tb2.Rootobject>(json);
                                obj11.__fields__ = obj2.__fields__;
                                obj1.__fields__ = obj2.__fields__;
                                objSku = JsonHelper.ToObject<jsonSearchSku2.Rootobject>(regexTB2.Match(html).Value.Replace(",\"shopcat\":{\"id\":\"shopcat\"", ""));
                            }
                            catch { }
                        }
                    }
                }

                // The seller's numeric userId is read from the page. On later calls for this item,
                // which take the post path, it is passed to getCheckHead through the ref
                // parameter.
                string patternJ2 = "\"userId\":(\\d+)";
                Regex regexJ12 = new Regex(patternJ2);
                if (regexJ12.IsMatch(html))
                {
                    userid = regexJ12.Match(html).Groups[1].Value;
                }
                // For every SKU property, its label is added to listProps, which later keeps those
                // attributes out of the custom properties. Its option block is also parsed.
                if (objSku != null)
                {
                    try
                    {
                        foreach (jsonSearchSku2.Datasource d in objSku.props.dataSource)
                        {
                            listProps.Add(d.label);
                            // Captures the body of "name":{…}, from the whole page: up to 30,000
                            // characters that contain no "id" sequence. The body is then rewrapped
                            // in braces so it parses as an object.
                            Regex p2 = new Regex("\"" + d.name + "\":\\{(.((?!\"id\").){0,30000})\\},");
                            // A name equal to tbconfig.bll.Core.cp() fills jsonC; every other SKU
                            // property is appended to listSku. Any failure ends the loop silently
                            // and keeps the entries already added.
                            if (d.name == tbconfig.bll.Core.cp())
                            {
                                jsonC = JsonHelper.ToObject<jsonColor2.Rootobject>("{" + p2.Match(html).Groups[1].Value + "}");
                            }
                            else
                            {
                                listSku.Add(JsonHelper.ToObject<jsonSku.Rootobject>("{" + p2.Match(html).Groups[1].Value + "}"));
                            }
                        }
                    }
                    catch { }
                }
            }
            else
            {
                // Post path: getCheckHead builds the request body from userid, catid, "0" and the
                // lTemp fragments, and getCheckPost sends it for this category.
                string p = getCheckHead(userid, catid, "0", lTemp);
                string postret = getCheckPost(catid, p);
                // A reply with success false and the operating-too-fast message is retried every
                // ten seconds. This first wait has no upper bound.
                while (postret.Contains("\"success\":false") && postret.Contains("操作速度太快"))
                {
                    bg.ReportProgress(100, step.itemid + "--操作过快,等十秒...");
                    System.Threading.Thread.Sleep(10 * 1000);
                    postret = getCheckPost(catid, p);
                }
                // Counts ten-second waits and other error replies across the whole retry loop
                // below. Ten of them abandon the item.
                int i = 0;
                // Keeps posting until the reply contains formValues, globalMessage or models, any
                // of which is accepted as a form reply.
                while (!postret.Contains("formValues") && !postret.Contains("globalMessage") && !postret.Contains("models"))
                {
                    // While the current reply is a too-fast reply, each pass waits ten seconds and
                    // adds one to i. When i reaches 10, the skip message is set and the outer loop
                    // ends.
                    while (postret.Contains("\"success\":false") && postret.Contains("操作速度太快") && i < 10)
                    {
                        i++;
                        bg.ReportProgress(100, step.itemid + "--操作过快,等十秒...");
                        System.Threading.Thread.Sleep(10 * 1000);
                        postret = getCheckPost(catid, p);
                    }
                    if (i >= 10)
                    {
                        tuMessage = "获取发布界面出错是，暂跳过该产品";
                        break;
                    }

                    // Half-second pause and a progress note. The unexpected reply is then logged
                    // to the same daily error file as on the page path.
                    i++;
                    System.Threading.Thread.Sleep(500);
                    bg.ReportProgress(100, step.itemid + "--再次读取发布界面出错,重新读取中...");
                    string ff = Application.StartupPath + @"\err_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + ".txt";
                    try
                    {
                        if (!System.IO.File.Exists(ff))
                        {
                            System.IO.File.Create(ff).Dispose();
                        }
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(ff, true, System.Text.Encoding.UTF8))
                        {
                            sw.Write(postret + "######################");
                        }

                    }
                    catch { }
                    // A server-overloaded reply stops the retries. The message set here becomes a
                    // false return just after the branch.
                    if (postret.Contains("挤爆了"))
                    {
                        tuMessage = "挤爆了";
                        break;
                    }
                    postret = getCheckPost(catid, p);
                }
                // The whole reply is parsed as the components object. obj2 and objSku come from
                // regex matches inside the reply, as on the page path, but without the nested
                // second regexJ1 pass. obj11 and the SKU outputs are not refreshed on this path.
                obj1 = JsonHelper.ToObject<Json1.Rootobject>(postret);
                obj2 = JsonHelper.ToObject<tb2.Rootobject>(regexJ1.Match(postret).Groups[1].Value);
                objSku = JsonHelper.ToObject<jsonSearchSku2.Rootobject>(regexTB2.Match(postret).Value.Replace(",\"shopcat\":{\"id\":\"shopcat\"", ""));

            }
            // Only the two post-loop messages abort here. Any other text in tuMessage is cleared
            // next, so the property pass starts with an empty message.
            if (tuMessage == "获取发布界面出错是，暂跳过该产品")
            {
                return false;
            }
            if (tuMessage == "挤爆了")
            {
                return false;
            }
            tuMessage = "";
            pp = false;

            #region 类目属性
            // Category-property pass. Each entry of catProp.dataSource is one form field with a
            // name such as p-20000 or p-20000-…, a label, a uiType, a required flag, an optional
            // parent and an option list (dataSource of text/value pairs).
            if (obj2 != null && obj2.catProp != null && obj2.catProp.dataSource != null)
            {
                foreach (tb2.Datasource sub in obj2.catProp.dataSource)
                {
                    // Collects the source attributes whose name equals the field label. Several
                    // entries mean a multi-value attribute; most branches use only lAttr[0].
                    List<AttributeEntity> lAttr = step.attributteList.Where(x => x.name == sub.label).ToList();
                    // A field already present in lTemp is skipped. This is a substring test, so a
                    // fragment written for p-20000-5 also makes p-20000 count as present.
                    if (!lTemp.Any(x => x.Contains(sub.name)))
                    {
                        // A required field with no source value gets a default, so the form can
                        // still be completed. Optional unmatched fields are left out.
                        if (lAttr.Count == 0 && sub.required)
                        {
                            AttributeEntity d = new AttributeEntity();
                            d.name = sub.label;


                            // An age-related label (containing 年龄) is never defaulted. The item is
                            // skipped with a message naming the attribute the source item lacks.
                            if (sub.label.Contains("年龄"))
                            {
                                tuMessage = "上家缺少属性：" + sub.label + "，暂跳过该产品";
                                return false;
                            }
                            // Free-text and combobox fields default to 无 (none); every other type
                            // takes the text of its first option. A missing or empty option list
                            // throws, the exception is swallowed, and d is left without a value.
                            if (sub.uiType == "input" || sub.uiType == "combobox")
                            {
                                d.value = "无";
                            }
                            else
                            {
                                try
                                {
                                    d.name = sub.label;
                                    d.value = sub.dataSource[0].text;
                                }
                                catch { }
                            }
                            // The default is added only to this local list; step.attributteList is
                            // left unchanged.
                            lAttr.Add(d);
                        }
                    }
                    // Write the field only if there is a value and it is still absent from lTemp.
                    // The fragment shape depends on uiType: an object {"text":…,"value":…}, a
                    // plain string, or an array.
                    if (lAttr.Count > 0 && !lTemp.Any(x => x.Contains(sub.name)))
                    {
                        switch (sub.uiType)
                        {

                            case "combobox":
                                // p-20000 is resolved through getBrand_new, which receives the
                                // first value and all values in listNN. It returns an id, plus
                                // intMark, which selects the text to write. An id beginning with
                                // error: aborts the item with that message.
                                if (sub.name == "p-20000")
                                {
                                    string brandid = "";
                                    tuMessage = "";
                                    int intMark = 0;
                                    List<string> listNN = new List<string>();
                                    foreach (AttributeEntity a in lAttr)
                                    {
                                        listNN.Add(a.value);
                                    }
                                    brandid = getBrand_new(bran, true, catid, lAttr[0].value, listNN, ref intMark, ref tuMessage);
                                    if (brandid.StartsWith("error:"))
                                    {
                                        tuMessage = brandid;
                                        return false;
                                    }
                                    // For a combobox an empty id is allowed. intMark 1 writes 其他品牌
                                    // with value -1, and intMark 2 writes the source text with
                                    // value -1. Neither adds to listCSVProp, and any other intMark
                                    // writes nothing for the field.
                                    if (brandid == "")
                                    {
                                        if (intMark == 1)
                                        {
                                            brandid = "-1";
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + "其他品牌" + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + "其他品牌" + "\",\"value\":" + brandid + "}");

                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), "其他品牌");
                                            }
                                            // Only a field without a parent records itself in
                                            // dicPID_PName. Child fields append to their parent's
                                            // entry instead.
                                            if (string.IsNullOrEmpty(sub.parent))
                                            {
                                                if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                                {
                                                    dicPID_PName.Add(sub.name.Replace("p-", ""), "其他品牌");
                                                }
                                            }
                                        }
                                        else if (intMark == 2)
                                        {
                                            brandid = "-1";
                                            if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                        }
                                    }
                                    else
                                    {
                                        // With an id, intMark chooses the text: 1 writes other/其他,
                                        // 2 the source value, 3 bran.s3. The id is written as the
                                        // value, and listCSVProp gets 20000:<id>. intMark 1 never
                                        // touches dicPID_PName.
                                        if (intMark == 1)
                                        {
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), "other/其他");
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + "other/其他" + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + "other/其他" + "\",\"value\":" + brandid + "}");
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);
                                        }
                                        else if (intMark == 2)
                                        {
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);

                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                        }
                                        else if (intMark == 3)
                                        {
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), bran.s3);
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + bran.s3 + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + bran.s3 + "\",\"value\":" + brandid + "}");
                                        }
                                    }
                                    // Set even when intMark matched none of the cases, in which
                                    // case nothing was written for the field.
                                    pp = true;
                                }
                                else if (sub.label == "型号" && bSJXH)
                                {

                                    lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + "##XH##" + "\",\"value\":-1}");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + "##XH##" + "\",\"value\":-1}");
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), "##XH##");
                                    }
                                    // Child-field pattern used throughout. Append ;label;value to
                                    // the parent's dicPID_PName entry; if there is none, create it
                                    // from the parent's dicHave text; if the parent is in neither,
                                    // record nothing. E.g. dicHave["20000"]="X" and no entry yet
                                    // gives dicPID_PName["20000"]="X;型号;##XH##".
                                    if (!string.IsNullOrEmpty(sub.parent))
                                    {
                                        if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                        {
                                            dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";型号;##XH##";
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";型号;##XH##");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.name.Replace("p-", ""), "##XH##");
                                        }
                                    }
                                    pp = true;
                                }
                                else if (sub.label == "货号" && bSJHH)
                                {
                                    lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + "##HH##" + "\",\"value\":-1}");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + "##HH##" + "\",\"value\":-1}");
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), "##HH##");
                                    }
                                    if (!string.IsNullOrEmpty(sub.parent))
                                    {
                                        if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                        {
                                            dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";货号;##HH##";
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";货号;##HH##");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.name.Replace("p-", ""), "##HH##");
                                        }
                                    }
                                    pp = true;
                                }
                                else
                                {
                                    // Other comboboxes match option text exactly against the first
                                    // source value, with no partial fallback. A null option list
                                    // counts as no match.
                                    List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == lAttr[0].value).ToList();
                                    if (add.Count > 0)
                                    {
                                        // Under p-20000- only the trailing id is kept. E.g.
                                        // p-20000-123 with option value 7 writes 123:7 to
                                        // listCSVProp, and 123 is the key added to dicHave.
                                        if (sub.name.Contains("p-20000-"))
                                        {
                                            listCSVProp.Add(sub.name.Replace("p-20000-", "") + ":" + add[0].value);
                                        }
                                        else
                                        {
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + add[0].value);
                                        }
                                        lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + add[0].text + "\",\"value\":" + add[0].value + "}");
                                        c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + add[0].text + "\",\"value\":" + add[0].value + "}");
                                        if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            if (sub.name.Contains("p-20000-"))
                                            {
                                                dicHave.Add(sub.name.Replace("p-20000-", ""), add[0].text);
                                            }
                                            else
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), add[0].text);
                                            }

                                        }
                                        pp = true;
                                    }
                                    else
                                    {
                                        {
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            if (!string.IsNullOrEmpty(sub.parent))
                                            {
                                                if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                                {
                                                    dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[0].value;
                                                }
                                                else
                                                {
                                                    if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                                    {
                                                        dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[0].value);
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                                {
                                                    dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                                }
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":-1}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":-1}");
                                            pp = true;
                                        }

                                    }
                                }

                                // A label with a full-width colon under a parent is also recorded
                                // under the first digit run after p- in the field's own name, e.g.
                                // 20000 for p-20000-123. This is in addition to the entries
                                // written above.
                                if (sub.label.Contains("：") && sub.parent != null)
                                {
                                    string pidid = new Regex("p-(\\d+)").Match(sub.name).Groups[1].Value;
                                    List<string> ss = sub.label.Split(new char[] { '：' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    // A two-part label A：B appends label;value;A;value. Any other
                                    // split appends only label;value.
                                    if (ss.Count == 2)
                                    {
                                        if (dicPID_PName.ContainsKey(pidid))
                                        {
                                            dicPID_PName[pidid] = dicPID_PName[pidid] + ";" + sub.label + ";" + lAttr[0].value + ";" + ss[0] + ";" + lAttr[0].value;
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(pidid))
                                            {
                                                dicPID_PName.Add(pidid, dicHave[pidid] + ";" + sub.label + ";" + lAttr[0].value + ";" + ss[0] + ";" + lAttr[0].value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (dicPID_PName.ContainsKey(pidid))
                                        {
                                            dicPID_PName[pidid] = dicPID_PName[pidid] + ";" + sub.label + ";" + lAttr[0].value;
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(pidid))
                                            {
                                                dicPID_PName.Add(pidid, dicHave[pidid] + ";" + sub.label + ";" + lAttr[0].value);
                                            }
                                        }
                                    }
                                }
                                break;
                            case "select":
                                // The select brand path makes the same call with false as the
                                // second argument. Here an empty id is fatal, and the message
                                // getBrand_new left in tuMessage is appended to the error.
                                if (sub.name == "p-20000")
                                {

                                    string brandid = "";
                                    tuMessage = "";
                                    int intMark = 0;
                                    List<string> listNN = new List<string>();
                                    foreach (AttributeEntity a in lAttr)
                                    {
                                        listNN.Add(a.value);
                                    }
                                    brandid = getBrand_new(bran, false, catid, lAttr[0].value, listNN, ref intMark, ref tuMessage);
                                    if (brandid.StartsWith("error:"))
                                    {
                                        tuMessage = brandid;
                                        return false;
                                    }
                                    if (brandid == "")
                                    {
                                        tuMessage = "error:品牌出现以下问题-" + tuMessage;
                                        return false;
                                    }
                                    else
                                    {
                                        // intMark 1, 2 and 3 pick other/其他, the source value or
                                        // bran.s3 as in the combobox case. Every kept case adds
                                        // the id to listCSVProp and sets pp.
                                        if (intMark == 1)
                                        {
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), "other/其他");
                                            }
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + "other/其他" + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + "other/其他" + "\",\"value\":" + brandid + "}");
                                            pp = true;
                                        }
                                        else if (intMark == 2)
                                        {
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            if (sub.parent != null)
                                            {
                                                // For a child field, the CSV key is the last '-'
                                                // segment: p-20000-123 splits into p, 20000 and 123,
                                                // and 123 is used.
                                                string[] ss = sub.name.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                                                listCSVProp.Add(ss[ss.Length - 1] + ":" + brandid);
                                            }
                                            else
                                            {
                                                listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + lAttr[0].value + "\",\"value\":" + brandid + "}");
                                            pp = true;
                                        }
                                        else if (intMark == 3)
                                        {
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), bran.s3);
                                            }
                                            if (sub.parent != null)
                                            {
                                                string[] ss = sub.name.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                                                listCSVProp.Add(ss[ss.Length - 1] + ":" + brandid);
                                            }
                                            else
                                            {
                                                listCSVProp.Add(sub.name.Replace("p-", "") + ":" + brandid);
                                            }
                                            lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + bran.s3 + "\",\"value\":" + brandid + "}");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + bran.s3 + "\",\"value\":" + brandid + "}");
                                            pp = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Tries an exact option text first. Failing that, it takes
                                    // options whose text contains the source value, e.g. source
                                    // Red matches an option Dark Red. The first hit is used.
                                    List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == lAttr[0].value).ToList();
                                    if (add.Count == 0)
                                    {
                                        add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text.Contains(lAttr[0].value)).ToList();
                                    }
                                    if (add.Count > 0)
                                    {
                                        if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicHave.Add(sub.name.Replace("p-", ""), add[0].text);
                                        }
                                        // A parent, even an empty string, switches the CSV key to
                                        // the last '-' segment of the name. Without a parent, only
                                        // the p- prefix is removed.
                                        if (sub.parent != null)
                                        {
                                            string[] ss = sub.name.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                                            listCSVProp.Add(ss[ss.Length - 1] + ":" + add[0].value);
                                        }
                                        else
                                        {
                                            listCSVProp.Add(sub.name.Replace("p-", "") + ":" + add[0].value);
                                        }
                                        lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + add[0].text + "\",\"value\":" + add[0].value + "}");
                                        c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + add[0].text + "\",\"value\":" + add[0].value + "}");
                                        pp = true;
                                    }
                                    else
                                    {
                                        // A required select with no match falls back to its first
                                        // option. Optional unmatched selects write nothing.
                                        if (sub.required)
                                        {
                                            if (sub.dataSource != null && sub.dataSource.Length > 0)
                                            {
                                                if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                                {
                                                    dicHave.Add(sub.name.Replace("p-", ""), sub.dataSource[0].text);
                                                }
                                                if (sub.parent != null)
                                                {
                                                    string[] ss = sub.name.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                                                    listCSVProp.Add(ss[ss.Length - 1] + ":" + sub.dataSource[0].value);
                                                }
                                                else
                                                {
                                                    listCSVProp.Add(sub.name.Replace("p-", "") + ":" + sub.dataSource[0].value);
                                                }
                                                lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + sub.dataSource[0].text + "\",\"value\":" + sub.dataSource[0].value + "}");
                                                c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + sub.dataSource[0].text + "\",\"value\":" + sub.dataSource[0].value + "}");
                                                pp = true;
                                            }
                                            else
                                            {
                                                // With no options at all, the error is recorded and
                                                // pp set false, but the loop carries on with the
                                                // remaining fields.
                                                tuMessage = "error:缺少属性-" + sub.label + "-在上家没有值";
                                                pp = false;
                                            }
                                        }
                                    }
                                }
                                break;
                            case "input":
                                // An article-number input, found by name p-13021751 or label 货号,
                                // gets ##HH## as a plain string when bSJHH is on.
                                if ((sub.name == "p-13021751" || sub.label == "货号") && bSJHH)
                                {
                                    lTemp.Add("\"" + sub.name + "\":\"##HH##\"");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"##HH##\"");
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), "##HH##");
                                    }
                                    if (!string.IsNullOrEmpty(sub.parent))
                                    {
                                        if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                        {
                                            dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";##HH##";
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";##HH##");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.name.Replace("p-", ""), "##HH##");
                                        }
                                    }
                                    pp = true;
                                }
                                else if (sub.label == "型号" && bSJXH)
                                {
                                    lTemp.Add("\"" + sub.name + "\":\"##XH##\"");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"##XH##\"");
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), "##XH##");
                                    }
                                    if (!string.IsNullOrEmpty(sub.parent))
                                    {
                                        // The parent key is the first digit run after p- in the
                                        // parent name when there is one; otherwise it is the
                                        // parent name with p- removed.
                                        Regex regex11 = new Regex("p-(\\d+)");
                                        string pidd = sub.parent.Replace("p-", "");
                                        if (regex11.IsMatch(sub.parent))
                                        {
                                            pidd = regex11.Match(sub.parent).Groups[1].Value;
                                        }
                                        if (dicPID_PName.ContainsKey(pidd))
                                        {
                                            dicPID_PName[pidd] = dicPID_PName[pidd] + ";" + sub.label + ";##XH##";
                                        }
                                        else
                                        {
                                            if (dicHave.ContainsKey(pidd))
                                            {
                                                dicPID_PName.Add(pidd, dicHave[pidd] + ";" + sub.label + ";##XH##");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.name.Replace("p-", ""), "##XH##");
                                        }
                                    }
                                    pp = true;
                                }
                                else
                                {
                                    // Any other input takes the first source value as written.
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                    }
                                    if (!string.IsNullOrEmpty(sub.parent))
                                    {
                                        Regex regex11 = new Regex("p-(\\d+)");
                                        string pidd = sub.parent.Replace("p-", "");
                                        if (regex11.IsMatch(sub.parent))
                                        {
                                            pidd = regex11.Match(sub.parent).Groups[1].Value;
                                        }
                                        // A label with an ASCII colon gets the same two-part
                                        // treatment as the full-width colon on comboboxes: A:B
                                        // appends label;value;A;value.
                                        if (sub.label.Contains(":"))
                                        {
                                            List<string> ss = sub.label.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                            if (ss.Count == 2)
                                            {
                                                if (dicPID_PName.ContainsKey(pidd))
                                                {
                                                    dicPID_PName[pidd] = dicPID_PName[pidd] + ";" + sub.label + ";" + lAttr[0].value + ";" + ss[0] + ";" + lAttr[0].value;
                                                }
                                                else
                                                {
                                                    if (dicHave.ContainsKey(pidd))
                                                    {
                                                        dicPID_PName.Add(pidd, dicHave[pidd] + ";" + sub.label + ";" + lAttr[0].value + ";" + ss[0] + ";" + lAttr[0].value);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (dicPID_PName.ContainsKey(pidd))
                                                {
                                                    dicPID_PName[pidd] = dicPID_PName[pidd] + ";" + sub.label + ";" + lAttr[0].value;
                                                }
                                                else
                                                {
                                                    if (dicHave.ContainsKey(pidd))
                                                    {
                                                        dicPID_PName.Add(pidd, dicHave[pidd] + ";" + sub.label + ";" + lAttr[0].value);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (dicPID_PName.ContainsKey(pidd))
                                            {
                                                dicPID_PName[pidd] = dicPID_PName[pidd] + ";" + sub.label + ";" + lAttr[0].value;
                                            }
                                            else
                                            {
                                                if (dicHave.ContainsKey(pidd))
                                                {
                                                    dicPID_PName.Add(pidd, dicHave[pidd] + ";" + sub.label + ";" + lAttr[0].value);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                        }
                                    }
                                    lTemp.Add("\"" + sub.name + "\":\"" + lAttr[0].value + "\"");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"" + lAttr[0].value + "\"");
                                    pp = true;
                                }
                                break;
                            case "material":
                                // Each material entry carries its share, e.g. cotton60%. The first
                                // digit run is the percentage, and the text before it is the
                                // material name.
                                Regex regexMaterial = new Regex("(\\d+)");
                                List<string> listMaterial = new List<string>();
                                List<string> listMaterialText = new List<string>();
                                int total = 0;
                                for (int m = 0; m < lAttr.Count; m++)
                                {
                                    AttributeEntity act = lAttr[m];
                                    // An entry with no digits throws in int.Parse, the exception
                                    // is swallowed, and the entry counts as 10 percent.
                                    int percent = 10;
                                    try
                                    {
                                        percent = int.Parse(regexMaterial.Match(act.value).Groups[1].Value);
                                    }
                                    catch { }
                                    total += percent;
                                    // The last entry absorbs the difference so the shares total
                                    // 100. E.g. 60, 30, 5 sum to 95, so the last becomes
                                    // 5+100-95=10. With 70, 50, 10 the last becomes -20 and is
                                    // dropped by the positive check.
                                    if (m == lAttr.Count - 1 && total != 100)
                                    {
                                        percent = percent + 100 - total;
                                    }
                                    // A single entry is always 100 percent, whatever number it
                                    // carries.
                                    if (lAttr.Count == 1)
                                    {
                                        percent = 100;
                                    }
                                    if (percent > 0)
                                    {
                                        // The name comes from splitting on the number string and
                                        // taking the first piece. E.g. cotton60% split on 60 gives
                                        // cotton.
                                        listMaterial.Add("{\"content\":\"" + percent + "\",\"value\":\"" + act.value.Split(new string[] { regexMaterial.Match(act.value).Groups[1].Value }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() + "\"}");
                                        listMaterialText.Add(act.value);
                                    }
                                }
                                // dicHave keeps only the first entry's text. dicPID_PName gets
                                // every kept entry joined with spaces through Program.Join.
                                if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                {
                                    dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                }
                                if (!string.IsNullOrEmpty(sub.parent))
                                {
                                    if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                    {
                                        dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + Program.Join(listMaterialText, " ");
                                    }
                                    else
                                    {
                                        if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                        {
                                            dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + Program.Join(listMaterialText, " "));
                                        }
                                    }
                                }
                                else
                                {
                                    if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicPID_PName.Add(sub.name.Replace("p-", ""), Program.Join(listMaterialText, " "));
                                    }
                                }
                                // Written as an array such as
                                // [{"content":"60","value":"cotton"},{"content":"40","value":"silk"}].
                                lTemp.Add("\"" + sub.name + "\":[" + Program.Join(listMaterial, ",") + "]");
                                c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":[" + Program.Join(listMaterial, ",") + "]");
                                pp = true;
                                break;
                            // The date range is written as the source string. In dicPID_PName each
                            // comma becomes 至, so a,b is shown as a至b.
                            case "rangepicker":
                                if (lAttr.Count > 0)
                                {
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"" + lAttr[0].value + "\"");
                                    lTemp.Add("\"" + sub.name + "\":\"" + lAttr[0].value + "\"");
                                    if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[0].value.Replace(",", "至"));
                                    }
                                }
                                break;
                            case "taoSirProp":
                                Regex regexNN = new Regex("(\\d+)");
                                Regex regexNN1 = new Regex("(\\d+).(\\d+)");
                                try
                                {
                                    // First choice is a source entry containing the field's unit
                                    // text sub.uints.value, e.g. 500ml for unit ml. It is written
                                    // as a plain string.
                                    if (sub.uints != null && sub.uints.value != null && lAttr.Any(x => x.value.Contains(sub.uints.value)))
                                    {
                                        AttributeEntity add = lAttr.First(x => x.value.Contains(sub.uints.value));
                                        if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                        {
                                            dicHave.Add(sub.name.Replace("p-", ""), add.value);
                                        }
                                        if (!string.IsNullOrEmpty(sub.parent))
                                        {
                                            if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                            {
                                                dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + add.value;
                                            }
                                            else
                                            {
                                                if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                                {
                                                    dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + add.value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.name.Replace("p-", ""), add.value);
                                            }
                                        }
                                        lTemp.Add("\"" + sub.name + "\":\"" + add.value + "\"");
                                        c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"" + add.value + "\"");
                                        pp = true;
                                    }
                                    else
                                    {
                                    // Otherwise, for a required field, a first value containing
                                    // any digit is written as it is.
                                    if (sub.required)
                                    {
                                        if (regexNN.IsMatch(lAttr[0].value) || regexNN1.IsMatch(lAttr[0].value))
                                        {
                                            if (regexNN1.IsMatch(lAttr[0].value))
                                            {
                                                regexNN = regexNN1;
                                            }
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                            }
                                            if (!string.IsNullOrEmpty(sub.parent))
                                            {
                                                if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                                {
                                                    dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[0].value;
                                                }
                                                else
                                                {
                                                    if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                                    {
                                                        dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[0].value);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                                {
                                                    dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[0].value);
                                                }
                                            }
                                            lTemp.Add("\"" + sub.name + "\":\"" + lAttr[0].value + "\"");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"" + lAttr[0].value + "\"");
                                            pp = true;
                                            // This break leaves the switch, so the second-value
                                            // check below does not run.
                                            break;
                                        }
                                    }
                                    // Next, a second source entry containing digits is tried, for
                                    // required and optional fields alike. An exception anywhere in
                                    // this case is swallowed and the field stays unwritten.
                                    if (lAttr.Count >= 2)
                                    {
                                        if (regexNN.IsMatch(lAttr[1].value) || regexNN1.IsMatch(lAttr[1].value))
                                        {
                                            if (regexNN1.IsMatch(lAttr[1].value))
                                            {
                                                regexNN = regexNN1;
                                            }
                                            if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicHave.Add(sub.name.Replace("p-", ""), lAttr[1].value);
                                            }
                                            if (!string.IsNullOrEmpty(sub.parent))
                                            {
                                                if (dicPID_PName.ContainsKey(sub.parent.Replace("p-", "")))
                                                {
                                                    dicPID_PName[sub.parent.Replace("p-", "")] = dicPID_PName[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[1].value;
                                                }
                                                else
                                                {
                                                    if (dicHave.ContainsKey(sub.parent.Replace("p-", "")))
                                                    {
                                                        dicPID_PName.Add(sub.parent.Replace("p-", ""), dicHave[sub.parent.Replace("p-", "")] + ";" + sub.label + ";" + lAttr[1].value);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                                {
                                                    dicPID_PName.Add(sub.name.Replace("p-", ""), lAttr[1].value);
                                                }
                                            }
                                            lTemp.Add("\"" + sub.name + "\":\"" + lAttr[1].value + "\"");
                                            c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":\"" + lAttr[1].value + "\"");
                                            pp = true;
                                            break;
                                        }
                                    }
                                    }
                                }
                                catch { }
                                break;
                            case "checkbox":
                                List<string> tempLis = new List<string>();
                                int kk = -1;
                                for (int i = 0; i < lAttr.Count; i++)
                                {
                                    AttributeEntity a = lAttr[i];
                                    // A value may list several options joined by +. An option
                                    // matches when its text equals the whole value or any piece,
                                    // and otherwise when its text contains the whole value.
                                    List<string> listSkuName = a.value.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == a.value || listSkuName.Any(y => y == x.text)).ToList();
                                    if (add.Count == 0)
                                    {
                                        add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text.Contains(a.value) || listSkuName.Any(y => y == x.text)).ToList();
                                    }
                                    // Only the first matching option per entry is written. An
                                    // option already recorded in listCSVProp for this pid is not
                                    // added again.
                                    if (add.Count > 0 && !listCSVProp.Any(x => x.Contains(sub.name.Replace("p-", "") + ":" + add[0].value)))
                                    {
                                        tempLis.Add("{\"text\":\"" + add[0].text + "\",\"value\":\"" + add[0].value + "\"}");
                                        listCSVProp.Add(sub.name.Replace("p-", "") + ":" + add[0].value);
                                    }
                                }
                                // If nothing matched, the first entry with no exact option match
                                // is written as a custom option with value -1 and noted in
                                // dicPID_PName. The break stops after that one entry.
                                if (tempLis.Count == 0)
                                {
                                    for (int q = 0; q < lAttr.Count; q++)
                                    {
                                        AttributeEntity a = lAttr[q];
                                        List<string> listSkuName = a.value.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                        List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == a.value || listSkuName.Any(y => y == x.text)).ToList();
                                        if (add.Count <= 0)
                                        {
                                            tempLis.Add("{\"text\":\"" + a.value + "\",\"value\":\"" + kk + "\"}".ToString());
                                            kk--;
                                            if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.name.Replace("p-", ""), a.value);
                                            }
                                            else
                                            {
                                                dicPID_PName[sub.name.Replace("p-", "")] = dicPID_PName[sub.name.Replace("p-", "")] + " " + a.value;
                                            }
                                            break;
                                        }
                                    }
                                }
                                // The array is written even when empty, and pp becomes true either
                                // way.
                                lTemp.Add("\"" + sub.name + "\":[" + string.Join(",", tempLis) + "]");
                                c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":[" + string.Join(",", tempLis) + "]");
                                pp = true;
                                break;
                            case "carCascadeProp":
                                // Same matching as checkbox, but without the partial fallback or
                                // the duplicate check; the custom fallback is identical.
                                List<string> tempLis1 = new List<string>();
                                int mmm = -1;
                                for (int i = 0; i < lAttr.Count; i++)
                                {
                                    AttributeEntity a = lAttr[i];
                                    List<string> listSkuName = a.value.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == a.value || listSkuName.Any(y => y == x.text)).ToList();
                                    if (add.Count > 0)
                                    {
                                        tempLis1.Add("{\"text\":\"" + add[0].text + "\",\"value\":\"" + add[0].value + "\"}");
                                        listCSVProp.Add(sub.name.Replace("p-", "") + ":" + add[0].value);
                                    }
                                }
                                if (tempLis1.Count == 0)
                                {
                                    for (int j = 0; j < lAttr.Count; j++)
                                    {
                                        AttributeEntity a = lAttr[j];
                                        List<string> listSkuName = a.value.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                        List<tb2.Datasource1> add = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == a.value || listSkuName.Any(y => y == x.text)).ToList();
                                        if (add.Count <= 0)
                                        {
                                            tempLis1.Add("{\"text\":\"" + a.value + "\",\"value\":\"" + mmm + "\"}".ToString());
                                            mmm--;
                                            if (!dicPID_PName.ContainsKey(sub.name.Replace("p-", "")))
                                            {
                                                dicPID_PName.Add(sub.name.Replace("p-", ""), a.value);
                                            }
                                            else
                                            {
                                                dicPID_PName[sub.name.Replace("p-", "")] = dicPID_PName[sub.name.Replace("p-", "")] + " " + a.value;
                                            }
                                            break;
                                        }

                                    }
                                }
                                lTemp.Add("\"" + sub.name + "\":[" + string.Join(",", tempLis1) + "]");
                                c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":[" + string.Join(",", tempLis1) + "]");
                                pp = true;
                                break;
                            default:
                                // Any other uiType: exact text match only. An unmatched value
                                // writes nothing and leaves pp as it was.
                                List<tb2.Datasource1> add11 = sub.dataSource == null ? new List<tb2.Datasource1>() : sub.dataSource.Where(x => x.text == lAttr[0].value).ToList();

                                if (add11.Count > 0)
                                {
                                    if (!dicHave.ContainsKey(sub.name.Replace("p-", "")))
                                    {
                                        dicHave.Add(sub.name.Replace("p-", ""), add11[0].text);
                                    }
                                    listCSVProp.Add(sub.name.Replace("p-", "") + ":" + add11[0].value);
                                    lTemp.Add("\"" + sub.name + "\":{\"text\":\"" + add11[0].text + "\",\"value\":" + add11[0].value + "}");
                                    c.Add("\"" + sub.name.Replace("p-", "prop_") + "\":{\"text\":\"" + add11[0].text + "\",\"value\":" + add11[0].value + "}");
                                    pp = true;
                                }
                                break;
                        }
                    }
                }
            }
            #endregion
            #region 食品类
            // Food and qualification pass over obj1.components. Each present component is written
            // once per item, keyed by its component id in listFood, with the value of the source
            // attribute whose name equals the component's label.
            if (obj1 != null && obj1.components != null)
            {
                // The additive field is filled with the placeholder 暂空 when the source has no
                // matching attribute, whether or not it is required.
                if (obj1.components.foodAdditive != null)
                {
                    string id = obj1.components.foodAdditive.id;
                    string label = obj1.components.foodAdditive.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodAdditive.id + "\":\"" + cek[0].value + "\"");
                        }
                        else
                        {
                            listFood.Add("\"" + obj1.components.foodAdditive.id + "\":\"暂空\"");
                        }
                    }
                }

                if (obj1.components.foodDesignCode != null)
                {
                    string id = obj1.components.foodDesignCode.id;
                    string label = obj1.components.foodDesignCode.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodDesignCode.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                // This component is looked up by props.name rather than props.label.
                if (obj1.components.foodExtend != null)
                {
                    string id = obj1.components.foodExtend.id;
                    string label = obj1.components.foodExtend.props.name;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodExtend.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodFactoryContact != null)
                {
                    string id = obj1.components.foodFactoryContact.id;
                    string label = obj1.components.foodFactoryContact.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodFactoryContact.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodFactoryName != null)
                {
                    string id = obj1.components.foodFactoryName.id;
                    string label = obj1.components.foodFactoryName.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodFactoryName.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodFactorySite != null)
                {
                    string id = obj1.components.foodFactorySite.id;
                    string label = obj1.components.foodFactorySite.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodFactorySite.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }
                if (obj1.components.foodMix != null)
                {
                    string id = obj1.components.foodMix.id;
                    string label = obj1.components.foodMix.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodMix.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodPeriod != null)
                {
                    string id = obj1.components.foodPeriod.id;
                    string label = obj1.components.foodPeriod.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodPeriod.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodPlanStorage != null)
                {
                    string id = obj1.components.foodPlanStorage.id;
                    string label = obj1.components.foodPlanStorage.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodPlanStorage.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodPrdLicense != null)
                {
                    string id = obj1.components.foodPrdLicense.id;
                    string label = obj1.components.foodPrdLicense.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodPrdLicense.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }

                if (obj1.components.foodProduceDate != null)
                {
                    string id = obj1.components.foodProduceDate.id;
                    string label = obj1.components.foodProduceDate.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodProduceDate.id + "\":\"" + cek[0].value + "\"");
                        }
                    }
                }
                // The stock date uses its own attribute when one is present.
                if (obj1.components.foodStockDate != null)
                {
                    string id = obj1.components.foodStockDate.id;
                    string label = obj1.components.foodStockDate.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodStockDate.id + "\":\"" + cek[0].value + "\"");
                        }
                        else
                        {
                            // If the stock date is required and has no value, it reuses the value
                            // of the production-date attribute.
                            if (obj1.components.foodStockDate.props.required && obj1.components.foodProduceDate != null)
                            {
                                string label1 = obj1.components.foodProduceDate.props.label;
                                List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label1).ToList();
                                if (cek.Count > 0)
                                {
                                    listFood.Add("\"" + obj1.components.foodStockDate.id + "\":\"" + cek[0].value + "\"");
                                }
                            }
                        }
                    }
                }

                if (obj1.components.foodSupplier != null)
                {
                    string id = obj1.components.foodSupplier.id;
                    string label = obj1.components.foodSupplier.props.label;
                    if (!listFood.Any(x => x.Contains(id)))
                    {
                        if (step.attributteList.Any(x => x.name == label))
                        {
                            List<AttributeEntity> cek = step.attributteList.Where(x => x.name == label).ToList();
                            listFood.Add("\"" + obj1.components.foodSupplier.id + "\":\"" + cek[0].value + "\"");
                        }
                        else
                        {
                            // A required supplier with no source value gets the placeholder 暂空; an
                            // optional one is left out.
                            if (obj1.components.foodSupplier.props.required)
                            {
                                listFood.Add("\"" + obj1.components.foodSupplier.id + "\":\"暂空\"");
                            }
                        }
                    }
                }

                // Qualification certificates are collected into one "qualification" array, written
                // at most once per item.
                if (obj1.components.qualification != null)
                {
                    if (!listFood.Any(x => x.Contains("qualification")))
                    {
                        if (obj1.components.qualification.props.dataSource != null)
                        {
                            if (obj1.components.qualification.props.dataSource.requiredModule != null)
                            {
                                if (obj1.components.qualification.props.dataSource.requiredModule.items != null)
                                {
                                    List<string> oupt1 = new List<string>();
                                    foreach (var sk in obj1.components.qualification.props.dataSource.requiredModule.items)
                                    {
                                        // Each item is turned to text and spaces are removed.
                                        // Name, uiType, label and required are then read by regex,
                                        // each capped at 31 characters.
                                        string sd = sk.ToString();
                                        string ss = sd.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                                        Regex regexqq = new Regex("\"name\":\"(.((?!\").){0,30})\"");
                                        Regex regexqq1 = new Regex("\"uiType\":\"(.((?!\").){0,30})\"");
                                        Regex regexqq2 = new Regex("\"label\":\"(.((?!\").){0,30})\"");
                                        Regex regexqq3 = new Regex("\"required\":(true|false)");
                                        string anem = regexqq.Match(ss).Groups[1].Value;
                                        string uity = regexqq1.Match(ss).Groups[1].Value;
                                        string labe = regexqq2.Match(ss).Groups[1].Value;
                                        string isque = regexqq3.Match(ss).Groups[1].Value;
                                        // An image certificate uploads the file in step.eng
                                        // through helper.Helper3.HttpUploadFile_JB and uses the
                                        // returned string as the value. A capacity message from
                                        // the upload aborts the item.
                                        if (uity == "image")
                                        {
                                            string cccpic = "";
                                            if (!string.IsNullOrEmpty(step.eng))
                                            {
                                                string cccReplace = "";
                                                cccpic = helper.Helper3.HttpUploadFile_JB(bg, step.eng, ref tuMessage, ref cccReplace, 500, false, "", false);
                                                if (tuMessage.Contains("容量不足"))
                                                {
                                                    tuMessage = "error:容量不足无法上上传" + labe;
                                                    return false;
                                                }
                                            }
                                            if (cccpic != "")
                                            {
                                                oupt1.Add("{\"key\":\"" + anem + "\",\"type\":\"" + uity + "\",\"value\":\"" + cccpic + "\"}");
                                            }
                                            // A required certificate left empty sets an error and
                                            // stops this loop. The check after the loop turns the
                                            // error into a false return.
                                            if (cccpic == "" && isque == "true")
                                            {
                                                tuMessage = "error:" + labe + "为空值，不可上传！";
                                                break;
                                            }

                                        }
                                        else if (labe.ToLower().Contains("3c"))
                                        {
                                            string cccpic = step.strCCCCode;
                                            if (cccpic != "")
                                            {
                                                oupt1.Add("{\"key\":\"" + anem + "\",\"type\":\"" + uity + "\",\"value\":\"" + cccpic + "\"}");
                                            }
                                            if (cccpic == "" && isque == "true")
                                            {
                                                tuMessage = "error:" + labe + "为空值，不可上传！";
                                                break;
                                            }

                                        }
                                        else if (labe.ToLower().Contains("工业"))
                                        {
                                            string cccpic = step.gy;
                                            if (cccpic != "")
                                            {
                                                oupt1.Add("{\"key\":\"" + anem + "\",\"type\":\"" + uity + "\",\"value\":\"" + cccpic + "\"}");
                                            }
                                            if (cccpic == "" && isque == "true")
                                            {
                                                tuMessage = "error:" + labe + "为空值，不可上传！";
                                                break;
                                            }
                                        }
                                    }

                                    // Returns false for any error: text in tuMessage, including
                                    // one left by the upload call.
                                    if (tuMessage.Contains("error:"))
                                    {
                                        return false;
                                    }
                                    // The array is written only when at least one certificate has
                                    // a value, and only if no qualification entry exists yet.
                                    if (oupt1.Count > 0)
                                    {
                                        if (!listFood.Any(x => x.Contains("qualification")))
                                        {
                                            listFood.Add("\"qualification\":[" + string.Join(",", oupt1) + "]");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            #endregion
            // A snapshot of the SKU labels, used by the custom-property filter below.
            List<string> listPropTemp = listProps.ToList();
            #region 个性化属性

            if (obj2 != null)
            {
                // Custom properties are added only when the form allows them
                // (__fields__.customItemProp is "true"), none are in lTemp yet, and pp ended the
                // property pass false.
                if (!string.IsNullOrEmpty(obj2.__fields__.customItemProp) && obj2.__fields__.customItemProp.ToLower() == "true")
                {
                    if (!lTemp.Any(x => x.Contains("customItemProp")))
                    {
                        if (!pp)
                        {
                            // Candidates are source attributes whose name is neither a
                            // category-property label nor a SKU label. A null catProp makes the
                            // predicate false, so there are no candidates.
                            List<AttributeEntity> cek = step.attributteList.Where(x =>
                                obj2.catProp != null && !obj2.catProp.dataSource.Any(y => y.label == x.name) &&
                                !listPropTemp.Any(k => k == x.name)).ToList();

                            if (cek.Count > 0)
                            {
                                // At most the first five candidates are kept. Each becomes one
                                // custom property with a single item of value -1.
                                cek = cek.Take(5).ToList();
                                List<string> oupt = new List<string>();
                                foreach (AttributeEntity sub in cek)
                                {
                                    // Each entry is named customItemProps_ followed by the current
                                    // tick count plus the number of entries already added.
                                    DateTime dt = DateTime.Now;
                                    string da = (dt.Ticks + oupt.Count).ToString();
                                    // Skips an attribute whose name already appears in an earlier
                                    // entry; this is a substring test over the whole JSON text.
                                    if (!oupt.Any(x => x.Contains(sub.name)))
                                    {
                                        oupt.Add("{\"name\":\"customItemProps_" + da + "\",\"text\":\"" + sub.name + "\",\"items\":[{\"text\":\"" + sub.value + "\",\"value\":-1}]}");
                                    }
                                }
                                if (oupt.Count > 0)
                                {
                                    lTemp.Add("\"customItemProp\":[" + string.Join(",", oupt) + "]");
                                    c.Add("\"customItemProp\":[" + string.Join(",", oupt) + "]");
                                }
                            }
                        }
                    }
                }
            }

            #endregion
            // Returns pp as it stands after the property pass. The food and custom-property steps
            // never change it.
            return pp;
        }
    }
}
