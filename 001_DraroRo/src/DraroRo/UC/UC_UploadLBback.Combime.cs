/*
 * Builds the option groups and price rows of one listing by merging in options taken from several
 * source listings. CombimeSku first rebuilds each price row's option list from the option groups
 * of its own listing, skipping options named in sdata2.deleteSku, and gathers options from the
 * other listings that may be borrowed. The sdata2.comType setting then picks the path: "3"
 * randomly mixes options into per-code groups up to a random count, "4" takes options and prices
 * from stepSource2, and any other value appends one borrowed option to each matching own option,
 * with a combined image and a summed price. The price rows' listSkuEntiry lists and the source
 * options' prices are written in place, so the input objects change as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;


using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLBback : UserControl
    {
        //合并父sku
        public StepTranferEntity CombimeSku(StepTranferEntity stepSource, StepTranferEntity stepSource2, List<StepTranferEntity> listEntiry_F, SkuCombime sCombime, string strAtt, String tempPath)
        {
            try
            {
                // The result is built on the entity returned by Helper.copyStepEntiry, and that
                // entity is what gets returned on success.
                StepTranferEntity stepEntity_F = Helper.copyStepEntiry(stepSource);
                // listHave remembers which borrowed option names were already used in the default
                // path, so picks rotate before repeating; listEname holds the current candidates.
                List<SkuEntity> listHave = new List<SkuEntity>(); ;
                List<SkuEntity> listEname = new List<SkuEntity>();
                // tempSkuF collects the options from the other listings that may be borrowed, each
                // with a price filled in below.
                List<SkuEntity> tempSkuF = new List<SkuEntity>();
                // skupl_f pools the price rows of all source listings and of the copy; the mixing
                // path draws from it in random order.
                List<SkuPrice> skupl_f = new List<SkuPrice>();
                // For every price row of every source, listSkuEntiry is rebuilt: from each option
                // group it takes the first option whose attribute is one of the row's attributes,
                // so a row whose two attributes fall in two groups ends with two entries, minus
                // options listed in sdata2.deleteSku under the key outid:skuName.
                foreach (StepTranferEntity item in listEntiry_F)
                {
                    foreach (SkuPrice sp in item.skupriceList)
                    {
                        skupl_f.Add(sp);
                        // Assigning a new list replaces the row's previous entries on the source
                        // object itself, so repeated calls start fresh instead of accumulating.
                        sp.listSkuEntiry = new List<SkuEntity>();
                        foreach (List<SkuEntity> itemsku in item.skulist_all)
                        {
                            if (itemsku.Any(x => sp.listSkuAttr.Any(y => y == x.attribute)))
                            {
                                SkuEntity skue = itemsku.First(x => sp.listSkuAttr.Any(y => y == x.attribute));
                                if (!sdata2.deleteSku.Contains(item.outid + ":" + skue.skuName))
                                {
                                    sp.listSkuEntiry.Add(skue);
                                }

                            }
                        }
                    }
                }

                // The same rebuild is done for the copy's own price rows, which also join the
                // pool.
                foreach (SkuPrice sp in stepEntity_F.skupriceList)
                {
                    skupl_f.Add(sp);
                    sp.listSkuEntiry = new List<SkuEntity>();
                    foreach (List<SkuEntity> itemsku in stepEntity_F.skulist_all)
                    {
                        if (itemsku.Any(x => sp.listSkuAttr.Any(y => y == x.attribute)))
                        {
                            SkuEntity skue = itemsku.First(x => sp.listSkuAttr.Any(y => y == x.attribute));
                            if (!sdata2.deleteSku.Contains(stepEntity_F.outid + ":" + skue.skuName))
                            {
                                sp.listSkuEntiry.Add(skue);
                            }

                        }
                    }
                }

                // Listings whose outid equals the copy's own are skipped, so the copy never
                // borrows its own options.
                foreach (StepTranferEntity item in listEntiry_F)
                {
                    if (item.outid != stepEntity_F.outid)
                    {
                        foreach (List<SkuEntity> itemsku in item.skulist_all)
                        {
                            foreach (SkuEntity skue in itemsku)
                            {
                                if (!sdata2.deleteSku.Contains(item.outid + ":" + skue.skuName))
                                {
                                    // Only options whose attribute holds the code strAtt followed
                                    // by a colon, or the literal 1627207, are eligible for
                                    // borrowing.
                                    if (skue.attribute.Contains(strAtt + ":") || skue.attribute.Contains("1627207"))
                                    {

                                        if (item.skupriceList.Any(x => x.listSkuAttr.Any(y => y == skue.attribute)))
                                        {

                                            // The price is written onto the source option object,
                                            // taken from the first price row that references its
                                            // attribute.
                                            skue.price = item.skupriceList.First(x => x.listSkuAttr.Any(y => y == skue.attribute)).price;
                                        }
                                        else
                                        {

                                            // With no price row for the option its price becomes
                                            // "1", so the later float sum still parses.
                                            skue.price = "1";
                                        }
                                        tempSkuF.Add(skue);
                                    }
                                }
                            }

                        }
                    }
                }

                //如果是组合
                if (sdata2.comType == "3")
                {
                    // Combination mode: listSkulist_all and spl become the copy's new option
                    // groups and price rows, and skuCode holds one option list per attribute code,
                    // the text before the first colon.
                    List<List<SkuEntity>> listSkulist_all = new List<List<SkuEntity>>();
                    List<SkuPrice> spl = new List<SkuPrice>();
                    Dictionary<string, List<SkuEntity>> skuCode = new Dictionary<string, List<SkuEntity>>();
                    List<string> listSttrCode = new List<string>();
                    foreach (List<SkuEntity> item in stepEntity_F.skulist_all)
                    {
                        foreach (SkuEntity sku in item)
                        {

                            // Codes are registered from the copy's own groups only; for example an
                            // attribute "5:12" registers key "5". Options whose code is not
                            // registered here cannot be placed in any group.
                            if (!listSttrCode.Contains(sku.attribute.Split(':')[0]))
                            {
                                listSttrCode.Add(sku.attribute.Split(':')[0]);
                                skuCode.Add(sku.attribute.Split(':')[0], new List<SkuEntity>());

                            }
                        }
                    }
                    Random ran = new Random();
                    // Random.Next excludes its upper bound, so with comCount "2" and comCount2 "5"
                    // the target is 2, 3 or 4; a second bound lower than the first throws and ends
                    // in the outer catch.
                    int count = ran.Next(int.Parse(sdata2.comCount), int.Parse(sdata2.comCount2));
                    //打散
                    int bHave = 0;
                    // Ordering by a fresh Guid per row shuffles the pool, so each call mixes a
                    // different selection; bHave counts the options placed toward the target.
                    skupl_f = skupl_f.OrderBy(x => Guid.NewGuid()).ToList();


                    //先增加本身属性
                    if (sdata2.bKeepMain)
                    {
                        // Keep-main step: for each code, each own price row contributes its first
                        // option of that code, together with every option on the rows that use it
                        // and those rows themselves.
                        foreach (SkuPrice sp in stepEntity_F.skupriceList)
                        {
                            foreach (String keyscoll in listSttrCode)
                            {
                                try
                                {
                                    // A group already holding 23 options stops this row's pass
                                    // over the remaining codes, not the outer loop; the check
                                    // after an addition does the same at 22.
                                    if (skuCode[keyscoll].Count >= 23)
                                    {
                                        break;
                                    }
                                    // First throws when the row has no option of this code, and
                                    // the empty catch below then moves on to the next code.
                                    SkuEntity skue = sp.listSkuEntiry.First(x => x.attribute.Contains(keyscoll + ":"));
                                    if (!skuCode[keyscoll].Any(x => x.attribute == skue.attribute))
                                    {
                                        // Options whose attribute contains ":-" are counted
                                        // separately, and more than 23 of them in the group also
                                        // ends this row's pass.
                                        if (skuCode[keyscoll].Where(x => x.attribute.Contains(":-")).Count() > 23)
                                        {
                                            break;
                                        }

                                        skuCode[keyscoll].Add(skue);
                                        // Every own row that uses the newly added option goes into
                                        // spl, and the options on those rows are added to their
                                        // own code groups when absent.
                                        List<SkuPrice> skup = stepEntity_F.skupriceList.Where(x => x.listSkuAttr.Any(y => y == skue.attribute)).ToList();
                                        foreach (SkuPrice sp2 in skup)
                                        {
                                            foreach (SkuEntity sp3 in sp2.listSkuEntiry)
                                            {
                                                string _scode = sp3.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                // A code missing from skuCode throws
                                                // KeyNotFoundException here; this empty catch
                                                // swallows it, so that option is simply not placed.
                                                try
                                                {
                                                    if (!skuCode[_scode].Any(x => x.attribute == sp3.attribute))
                                                    {
                                                        skuCode[_scode].Add(sp3);
                                                    }
                                                }
                                                catch { }


                                            }
                                        }
                                        spl.AddRange(skup);
                                    }

                                    if (skuCode[keyscoll].Count >= 22)
                                    {
                                        break;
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
                        // Without keep-main, the copy's own rows join the pool and compete with
                        // the other listings' rows on equal terms.
                        skupl_f.AddRange(stepEntity_F.skupriceList);

                    }

                    skupl_f = skupl_f.OrderBy(x => Guid.NewGuid()).ToList();

                    //如果需要的SKU名称
                    if (sdata2.needListSku != null && sdata2.needListSku.Count > 0)
                    {
                        // One name is drawn at random from needListSku, and only that single name
                        // is honoured per call.
                        sdata2.needListSku = sdata2.needListSku.OrderBy(x => Guid.NewGuid()).ToList();
                        string needSku = sdata2.needListSku[0];


                        foreach (StepTranferEntity item1 in listEntiry_F)
                        {
                            foreach (List<SkuEntity> itemsku in item1.skulist_all)
                            {
                                foreach (SkuEntity skue in itemsku)
                                {

                                    // In source listings the drawn name matches when it contains
                                    // the listing's itemid followed by a colon and "-:" followed
                                    // by the option's old name; for example "123:-:Red" matches
                                    // old name "Red" of item 123.
                                    if (needSku.Contains(item1.itemid + ":") && needSku.Contains("-:" + skue.skuName_Old))
                                    {
                                        SkuEntity skue2 = skue;
                                        string _scode = skue2.attribute.Split(':')[0];
                                        if (!skuCode.ContainsKey(_scode))
                                        {
                                            continue;
                                        }

                                        if (!skuCode[_scode].Any(x => x.attribute == skue2.attribute))
                                        {
                                            // A ":-" option is skipped once the group already has
                                            // 23 such options; other options are still added.
                                            if (skuCode[_scode].Where(x => x.attribute.Contains(":-")).Count() >= 23 && skue2.attribute.Contains(":-"))
                                            {
                                                continue;
                                            }
                                            skuCode[_scode].Add(skue2);
                                            List<SkuPrice> skup = skupl_f.Where(x => x.listSkuAttr.Any(y => y == skue2.attribute)).ToList();
                                            foreach (SkuPrice sp2 in skup)
                                            {
                                                foreach (SkuEntity sp3 in sp2.listSkuEntiry)
                                                {
                                                    string _scode2 = sp3.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                    try
                                                    {
                                                        if (!skuCode[_scode2].Any(x => x.attribute == sp3.attribute))
                                                        {
                                                            skuCode[_scode2].Add(sp3);
                                                        }
                                                    }
                                                    catch { }

                                                }
                                            }
                                            spl.AddRange(skup);
                                            // Each placed option counts toward the random target,
                                            // and the break ends the scan of the current option
                                            // group after one addition.
                                            bHave += 1;

                                            break;
                                        }
                                        // This check is reached only when the option was already
                                        // present; reaching the target ends the scan of this
                                        // group.
                                        if (bHave >= count)
                                        {
                                            break;
                                        }
                                    }


                                }
                            }

                        }
                        // The copy's own groups are searched with exact matching on itemid:skuName
                        // or itemid:skuName_Old instead of containment.
                        foreach (List<SkuEntity> itemsku in stepEntity_F.skulist_all)
                        {
                            foreach (SkuEntity skue in itemsku)
                            {
                                if ((stepEntity_F.itemid + ":" + skue.skuName == needSku || stepEntity_F.itemid + ":" + skue.skuName_Old == needSku))
                                {
                                    SkuEntity skue2 = skue;
                                    string _scode = skue2.attribute.Split(':')[0];

                                    if (!skuCode[_scode].Any(x => x.attribute == skue2.attribute))
                                    {
                                        if (skuCode[_scode].Where(x => x.attribute.Contains(":-")).Count() >= 23 && skue2.attribute.Contains(":-"))
                                        {
                                            continue;
                                        }
                                        skuCode[_scode].Add(skue2);
                                        List<SkuPrice> skup = skupl_f.Where(x => x.listSkuAttr.Any(y => y == skue2.attribute)).ToList();
                                        foreach (SkuPrice sp2 in skup)
                                        {
                                            foreach (SkuEntity sp3 in sp2.listSkuEntiry)
                                            {
                                                string _scode2 = sp3.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                try
                                                {
                                                    if (!skuCode[_scode2].Any(x => x.attribute == sp3.attribute))
                                                    {
                                                        skuCode[_scode2].Add(sp3);
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        spl.AddRange(skup);
                                        bHave += 1;

                                        break;
                                    }
                                    if (bHave >= count)
                                    {
                                        break;
                                    }
                                }

                            }
                        }
                    }

                    // Mixing step: walk the shuffled pool until bHave reaches the random target
                    // count.
                    foreach (SkuPrice sp in skupl_f)
                    {
                        // A row is used only if every one of its attributes carries a registered
                        // code, so rows from listings with other option types are ignored.
                        if (sp.listSkuAttr.All(x => listSttrCode.Any(y => x.Contains(y + ":"))))
                        {
                            foreach (var keyscoll in listSttrCode)
                            {
                                // Of the registered codes only 1627207 drives selection; the other
                                // groups grow only through the rows pulled in with it.
                                if (keyscoll != "1627207")
                                {
                                    continue;
                                }
                                try
                                {

                                    SkuEntity skue = sp.listSkuEntiry.First(x => x.attribute.Contains(keyscoll + ":"));
                                    // An option is added only if it is new to its group and its
                                    // row's num parses to more than zero; a non-numeric num
                                    // throws, and the empty catch skips the code.
                                    if (!skuCode[keyscoll].Any(x => x.attribute == skue.attribute) && int.Parse(sp.num) > 0)
                                    {
                                        // Here the limit for ":-" options is 24, one more than in
                                        // the earlier steps.
                                        if (skuCode[keyscoll].Where(x => x.attribute.Contains(":-")).Count() >= 24 && skue.attribute.Contains(":-"))
                                        {
                                            continue;
                                        }
                                        skuCode[keyscoll].Add(skue);
                                        List<SkuPrice> skup = skupl_f.Where(x => x.listSkuAttr.Any(y => y == skue.attribute)).ToList();
                                        foreach (SkuPrice sp2 in skup)
                                        {
                                            foreach (SkuEntity sp3 in sp2.listSkuEntiry)
                                            {
                                                string _scode = sp3.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                try
                                                {
                                                    if (!skuCode[_scode].Any(x => x.attribute == sp3.attribute))
                                                    {
                                                        skuCode[_scode].Add(sp3);
                                                    }
                                                }
                                                catch { }

                                            }
                                        }
                                        spl.AddRange(skup);
                                        // After one option is placed, the break leaves the code
                                        // loop, so the next pooled row is tried.
                                        bHave += 1;

                                        break;
                                    }
                                    if (bHave >= count)
                                    {
                                        break;
                                    }
                                }
                                catch
                                {

                                }
                            }


                        }
                        // Checking again here stops the whole pool walk, since the inner break
                        // only leaves the code loop.
                        if (bHave >= count)
                        {
                            break;
                        }
                    }

                    // Each code's list becomes one option group, and a code that gathered nothing
                    // still yields an empty group.
                    foreach (string keys in skuCode.Keys)
                    {
                        listSkulist_all.Add(skuCode[keys]);
                    }
                    stepEntity_F.skulist_all = listSkulist_all;
                    stepEntity_F.skupriceList = spl;
                }
                else if (sdata2.comType == "4")
                {
                    // Copy mode: attributes, option groups, price rows, price text and category
                    // all come from stepSource2, replacing what the copy held.
                    stepEntity_F.attributteList = stepSource2.attributteList;
                    stepEntity_F.skulist_all = stepSource2.skulist_all;
                    stepEntity_F.skupriceList = stepSource2.skupriceList;
                    stepEntity_F.priceText = stepSource2.priceText;
                    stepEntity_F.catid = stepSource2.catid;
                }
                else
                {
                    // Default mode, for comType "1" or any value other than "3" and "4": each own
                    // option with an eligible attribute gets one borrowed option appended.
                    foreach (List<SkuEntity> itemsku in stepEntity_F.skulist_all)
                    {
                        foreach (SkuEntity skue in itemsku)
                        {
                            if (skue.attribute.Contains(strAtt + ":") || skue.attribute.Contains("1627207"))
                            {
                                // Candidates are borrowed options whose name is not yet in
                                // listHave, in random order, so names are spread across own
                                // options before any repeats.
                                listEname = tempSkuF.Where(x => !listHave.Any(y => y.skuName == x.skuName)).OrderBy(x => Guid.NewGuid()).ToList();
                                // Once every name has been used, the history is cleared and all
                                // candidates return; an empty tempSkuF makes listEname[0] throw,
                                // which ends in the outer catch.
                                if (listEname.Count == 0)
                                {
                                    listHave.Clear();
                                    listEname = tempSkuF.OrderBy(x => Guid.NewGuid()).ToList();
                                }

                                //从另外一个spu中选择随机的一个属性组合

                                SkuEntity s = listEname[0];
                                listHave.Add(s);
                                // The joiner SkuName_LJF and then, unless bSkuNameAdd_fix is set,
                                // the borrowed name are appended, so "Red" with joiner "+" and
                                // borrowed "Cup" becomes "Red+Cup".
                                skue.skuName = skue.skuName + sCombime.SkuName_LJF;

                                // With an empty name joiner, the image label SkuImage_LJF is set
                                // to "赠" for comType "1" and "+" otherwise; the value stays on
                                // sCombime for later options and calls.
                                if (string.IsNullOrEmpty(sCombime.SkuName_LJF))
                                {
                                    if (sdata2.comType == "1")
                                    {
                                        sCombime.SkuImage_LJF = "赠";
                                    }
                                    else
                                    {
                                        sCombime.SkuImage_LJF = "+";
                                    }
                                }

                                if (!sCombime.bSkuNameAdd_fix)
                                {
                                    skue.skuName += s.skuName;
                                }



                                //图片叠加
                                if (skue.localimgPagh != "" && s.localimgPagh != "")
                                {
                                    string skuName = s.skuName;
                                    // The borrowed name is drawn onto the image only when
                                    // bSkuImage_AddName is set.
                                    if (!sCombime.bSkuImage_AddName)
                                    {
                                        skuName = "";
                                    }
                                    // Both images are loaded from their local paths and passed to
                                    // ImageHelper.SavePropImg together with the label and comType.
                                    using (Bitmap bmpOwn = new Bitmap(skue.localimgPagh))
                                    using (Bitmap bmpBorrowed = new Bitmap(s.localimgPagh))
                                    using (Image image = ImageHelper.SavePropImg(bmpOwn, bmpBorrowed,
                                    0, 0, sCombime.SkuImage_LJF, skuName, sdata2.comType))
                                    {
                                    //组合图片
                                    String imgCombimePath = tempPath + Helper.GetTimeStamp(DateTime.Now) + "tempi.jpg";

                                    EncoderParameter myEncoderParameter;
                                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                                    // The combined image is saved as JPEG at quality 50 under
                                    // tempPath with a timestamped name, and both image paths of
                                    // the own option are pointed at it.
                                    myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);
                                    myEncoderParameters.Param[0] = myEncoderParameter;

                                    image.Save(imgCombimePath, Helper.GetCodecInfo("image/jpeg"), myEncoderParameters);
                                    skue.localimgPagh = imgCombimePath;
                                    skue.imagepath = imgCombimePath;
                                    }
                                }

                                // Every own price row that references this option gets the
                                // borrowed price added; for example "39.9" plus "10" gives "49.9".
                                // Prices are parsed as float, so text that is not a number throws
                                // into the outer catch.
                                foreach (SkuPrice sp in stepEntity_F.skupriceList)
                                {
                                    if (sp.listSkuAttr.Any(x => x == skue.attribute))
                                    {
                                        //叠加价格
                                        sp.price = (float.Parse(sp.price) + float.Parse(s.price)).ToString();
                                    }
                                }

                            }
                        }
                    }

                }
                // Success returns the modified copy.
                return stepEntity_F;
            }
            catch (Exception ex)
            {
                // Any exception in the whole method yields a new empty StepTranferEntity instead
                // of propagating, so callers get no error detail.
                return new StepTranferEntity();
            }
        }
    }
}
