/*
 * Builds one listing's variant set out of the main listing and a pool of other listings, in one of
 * three ways chosen by sdata2.comType. First, every price entry in the pool is linked to the
 * variants it refers to, and candidate partner variants are collected from the other listings.
 * Mode "3" rebuilds the variant groups from a shuffled pool under size limits, mode "4" takes
 * another listing's variants unchanged, and any other mode pairs each main variant with a partner.
 * Pairing renames the variant, renders a composite JPEG and adds the partner's price. Any
 * exception makes the method return an empty entity instead of a partial result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
        /// <summary>
        /// Returns a new entity built from stepSource. stepSource is the main listing, stepSource1
        /// is used only by mode "4", and listEntiry_F0 is the pool of other listings. strAtt is the
        /// attribute code whose variants get partners. tempPath is a folder prefix for composite
        /// images. dicSkuImages, when not empty, restricts mode "3" to variants whose image path
        /// contains one of its keys.
        /// </summary>
        public StepTranferEntity CombimeSku(StepTranferEntity stepSource, StepTranferEntity stepSource1, List<StepTranferEntity> listEntiry_F0, SkuCombime sCombime, string strAtt, string tempPath, Dictionary<string, string> dicSkuImages)
        {
            try
            {
                // All later edits go to this copy, whose variant groups and price list are
                // replaced or changed before it is returned.
                StepTranferEntity result = Helper.copyStepEntiry(stepSource);
                StepTranferEntity alternate = new StepTranferEntity();
                // If copying stepSource1 throws, for example when it is null, alternate stays the
                // freshly constructed entity, and only mode "4" reads it.
                try
                {
                    alternate = Helper.copyStepEntiry(stepSource1);
                }
                catch
                {
                }
                // Copies of the pool listings. Their prices get variant links and their variants
                // get prices written into them below.
                List<StepTranferEntity> copies = new List<StepTranferEntity>();
                foreach (StepTranferEntity source in listEntiry_F0)
                {
                    StepTranferEntity item = Helper.copyStepEntiry(source);
                    copies.Add(item);
                }
                // listHave holds partners already used in pairing mode, so the same partner name
                // is reused only after every candidate has been used once.
                List<SkuEntity> listHave = new List<SkuEntity>();
                // candidateSkus collects partner variants from the other listings, each carrying a
                // price. availableSkus is the shuffled subset not yet used.
                List<SkuEntity> candidateSkus = new List<SkuEntity>();
                List<SkuEntity> availableSkus = new List<SkuEntity>();
                // allPrices pools every price entry from the other listings and the main listing,
                // and the mode "3" selection draws from it.
                List<SkuPrice> allPrices = new List<SkuPrice>();
                foreach (StepTranferEntity entity in copies)
                {
                    foreach (SkuPrice price in entity.skupriceList)
                    {
                        allPrices.Add(price);
                        // Links each price entry to its variants: for every variant group, the
                        // first variant whose attribute string appears in the price's listSkuAttr.
                        // The list is rebuilt from scratch here.
                        price.listSkuEntiry = new List<SkuEntity>();
                        foreach (List<SkuEntity> group in entity.skulist_all)
                        {
                            if (group.Any((SkuEntity x) => price.listSkuAttr.Any((string y) => y == x.attribute)))
                            {
                                SkuEntity skuEntity = group.First((SkuEntity x) => price.listSkuAttr.Any((string y) => y == x.attribute));
                                // A variant whose image path contains any dicSkuImages key is
                                // linked even when sdata2.deleteSku lists it. Otherwise a variant
                                // listed as "outid:skuName" in deleteSku is left out of the
                                // price's links.
                                if (dicSkuImages != null && skuEntity.imagepath != null && dicSkuImages.Any((KeyValuePair<string, string> x) => skuEntity.imagepath.Contains(x.Key)))
                                {
                                    price.listSkuEntiry.Add(skuEntity);
                                }
                                else if (!sdata2.deleteSku.Contains(entity.outid + ":" + skuEntity.skuName))
                                {
                                    price.listSkuEntiry.Add(skuEntity);
                                }
                            }
                        }
                    }
                }
                // Does the same linking for the main listing's prices and adds them to the pool,
                // with deleteSku keyed by the main listing's outid.
                foreach (SkuPrice price in result.skupriceList)
                {
                    allPrices.Add(price);
                    price.listSkuEntiry = new List<SkuEntity>();
                    foreach (List<SkuEntity> group in result.skulist_all)
                    {
                        if (group.Any((SkuEntity x) => price.listSkuAttr.Any((string y) => y == x.attribute)))
                        {
                            SkuEntity skuEntity = group.First((SkuEntity x) => price.listSkuAttr.Any((string y) => y == x.attribute));
                            if (dicSkuImages != null && skuEntity.imagepath != null && dicSkuImages.Any((KeyValuePair<string, string> x) => skuEntity.imagepath.Contains(x.Key)))
                            {
                                price.listSkuEntiry.Add(skuEntity);
                            }
                            else if (!sdata2.deleteSku.Contains(result.outid + ":" + skuEntity.skuName))
                            {
                                price.listSkuEntiry.Add(skuEntity);
                            }
                        }
                    }
                }
                foreach (StepTranferEntity entity in copies)
                {
                    // Listings with the same outid as the main listing are skipped, so a main
                    // variant never gets a partner from its own listing.
                    if (!(entity.outid == result.outid))
                    {
                        foreach (List<SkuEntity> group in entity.skulist_all)
                        {
                            foreach (SkuEntity sku in group)
                            {
                                if (!sdata2.deleteSku.Contains(entity.outid + ":" + sku.skuName))
                                {
                                    // Only variants whose attribute contains strAtt followed by
                                    // ":" or contains "1627207" become partners. Variants listed
                                    // in deleteSku are excluded.
                                    if (sku.attribute.Contains(strAtt + ":") || sku.attribute.Contains("1627207"))
                                    {
                                        if (entity.skupriceList.Any((SkuPrice x) => x.listSkuAttr.Any((string y) => y == sku.attribute)))
                                        {
                                            // The partner's price is taken from the first price
                                            // entry that refers to its attribute. When no price
                                            // refers to it, the price falls back to "1", so the
                                            // later float addition still parses.
                                            sku.price = entity.skupriceList.First((SkuPrice x) => x.listSkuAttr.Any((string y) => y == sku.attribute)).price;
                                        }
                                        else
                                        {
                                            sku.price = "1";
                                        }
                                        candidateSkus.Add(sku);
                                    }
                                }
                            }
                        }
                    }
                }
                // Mode "3" rebuilds the variant groups and the price list from a shuffled
                // selection, then returns early.
                if (sdata2.comType == "3")
                {
                    // groupsByAttr maps each attribute code, the text before the first ":", to the
                    // variants chosen for it. At the end, each list becomes one variant group.
                    // selectedPrices gathers the price entries that go with the chosen variants.
                    List<List<SkuEntity>> skuGroups = new List<List<SkuEntity>>();
                    List<SkuPrice> selectedPrices = new List<SkuPrice>();
                    Dictionary<string, List<SkuEntity>> groupsByAttr = new Dictionary<string, List<SkuEntity>>();
                    List<string> listSttrCode = new List<string>();
                    foreach (List<SkuEntity> group in result.skulist_all)
                    {
                        foreach (SkuEntity sku in group)
                        {
                            // Collects the distinct attribute codes of the main listing. A variant
                            // attribute "p:-5" gives the code "p". Only these codes get groups, so
                            // variants of other codes are dropped by the lookups below.
                            if (!listSttrCode.Contains(sku.attribute.Split(new char[]
                            {
                                ':'
                            })[0]))
                            {
                                listSttrCode.Add(sku.attribute.Split(new char[]
                                {
                                    ':'
                                })[0]);
                                groupsByAttr.Add(sku.attribute.Split(new char[]
                                {
                                    ':'
                                })[0], new List<SkuEntity>());
                            }
                        }
                    }
                    // Picks how many extra variants to add. Random.Next excludes its upper bound,
                    // so comCount "2" and comCount2 "5" give 2, 3 or 4, and equal bounds give that
                    // value. Non-numeric text, or an upper bound below the lower one, throws, and
                    // the method returns an empty entity.
                    int targetCount = new Random().Next(int.Parse(sdata2.comCount), int.Parse(sdata2.comCount2));
                    int addedCount = 0;
                    // OrderBy with a new Guid per element shuffles the pool, so each call draws
                    // variants in a different order.
                    allPrices = allPrices.OrderBy((SkuPrice x) => Guid.NewGuid()).ToList<SkuPrice>();
                    // Image-driven selection. Only variants whose image path contains one of the
                    // dicSkuImages keys are taken.
                    if (dicSkuImages != null && dicSkuImages.Count > 0)
                    {
                        // The groups are emptied and then recreated lazily below, so a code gets a
                        // list only once a price reaches it.
                        groupsByAttr.Clear();
                        foreach (SkuPrice price in result.skupriceList)
                        {
                            foreach (string sttrCode in listSttrCode)
                            {
                                try
                                {
                                    if (!groupsByAttr.ContainsKey(sttrCode))
                                    {
                                        groupsByAttr.Add(sttrCode, new List<SkuEntity>());
                                    }
                                    // First throws when this price has no variant of the code. The
                                    // catch below then skips that code for this price only.
                                    SkuEntity skuEntity = price.listSkuEntiry.First((SkuEntity x) => x.attribute.Contains(sttrCode + ":"));
                                    // A main-listing variant is taken once, and only when its
                                    // image matches a key. Every main-listing price that refers to
                                    // it is then taken too, along with the other variants those
                                    // prices link to.
                                    if (!groupsByAttr[sttrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute) && skuEntity.imagepath != null && dicSkuImages.Any((KeyValuePair<string, string> x) => skuEntity.imagepath.Contains(x.Key)))
                                    {
                                        groupsByAttr[sttrCode].Add(skuEntity);
                                        List<SkuPrice> matchedPrices = (from x in result.skupriceList
                                                                        where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                        select x).ToList<SkuPrice>();
                                        foreach (SkuPrice matched in matchedPrices)
                                        {
                                            foreach (SkuEntity related in matched.listSkuEntiry)
                                            {
                                                string key = related.attribute.Split(new char[]
                                                {
                                                    ':'
                                                }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                // Indexing a code with no group throws
                                                // KeyNotFoundException. The empty catch then drops
                                                // that linked variant and keeps the rest.
                                                try
                                                {
                                                    if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                    {
                                                        groupsByAttr[key].Add(related);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        // Prices whose num is exactly "0" are dropped from the
                                        // selection, but their variants stay in the groups.
                                        matchedPrices.RemoveAll((SkuPrice x) => x.num == "0");
                                        selectedPrices.AddRange(matchedPrices);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // Reshuffles the pool before drawing extra variants from it, so the draw
                        // order no longer follows the main-listing pass.
                        allPrices = allPrices.OrderBy((SkuPrice x) => Guid.NewGuid()).ToList<SkuPrice>();
                        foreach (SkuPrice price in allPrices)
                        {
                            // Only prices whose every attribute uses one of the main listing's
                            // codes are considered, so a drawn variant never brings in a price
                            // that has no group.
                            if (price.listSkuAttr.All((string x) => listSttrCode.Any((string y) => x.Contains(y + ":"))))
                            {
                                foreach (string sttrCode in listSttrCode)
                                {
                                    // The double negation means only the code "1627207" takes part
                                    // in drawing extra variants.
                                    if (!(sttrCode != "1627207"))
                                    {
                                        try
                                        {
                                            SkuEntity skuEntity = price.listSkuEntiry.First((SkuEntity x) => x.attribute.Contains(sttrCode + ":"));
                                            // A new variant is drawn only when it is not already
                                            // in the group, its price has a positive num, and its
                                            // image path matches a dicSkuImages key. int.Parse
                                            // throwing on num is caught below and skips the price.
                                            if (!groupsByAttr[sttrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute) && int.Parse(price.num) > 0 && skuEntity.imagepath != null && dicSkuImages.Any((KeyValuePair<string, string> x) => skuEntity.imagepath.Contains(x.Key)))
                                            {
                                                // Once the group holds 24 variants whose attribute
                                                // contains ":-", further ":-" variants are skipped.
                                                // Other variants can still be added.
                                                if (groupsByAttr[sttrCode].Where((SkuEntity x) => x.attribute.Contains(":-")).Count<SkuEntity>() >= 24 && skuEntity.attribute.Contains(":-"))
                                                {
                                                    continue;
                                                }
                                                groupsByAttr[sttrCode].Add(skuEntity);
                                                List<SkuPrice> matchedPrices = (from x in allPrices
                                                                                where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                                select x).ToList<SkuPrice>();
                                                foreach (SkuPrice matched in matchedPrices)
                                                {
                                                    foreach (SkuEntity related in matched.listSkuEntiry)
                                                    {
                                                        string key = related.attribute.Split(new char[]
                                                        {
                                                            ':'
                                                        }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                        try
                                                        {
                                                            // If the group already holds a different variant
                                                            // with the same name, the matched prices are
                                                            // rewritten to point at that variant's attribute
                                                            // instead of adding a duplicate name. attrList is
                                                            // the price's own list, so the Remove and Add change
                                                            // the stored price.
                                                            if (groupsByAttr[key].Any((SkuEntity x) => x.attribute != related.attribute && x.skuName == related.skuName))
                                                            {
                                                                SkuEntity sameName = groupsByAttr[key].First((SkuEntity x) => x.attribute != related.attribute && x.skuName == related.skuName);
                                                                string stroldattr = related.attribute;
                                                                foreach (SkuPrice other in matchedPrices)
                                                                {
                                                                    List<string> attrList = other.listSkuAttr;
                                                                    if (attrList.Any((string x) => x == stroldattr))
                                                                    {
                                                                        attrList.Remove(stroldattr);
                                                                        attrList.Add(sameName.attribute);
                                                                    }
                                                                }
                                                            }
                                                            else if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                            {
                                                                groupsByAttr[key].Add(related);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                matchedPrices.RemoveAll((SkuPrice x) => x.num == "0");
                                                selectedPrices.AddRange(matchedPrices);
                                                // Each drawn variant counts once toward targetCount,
                                                // and the break moves on to the next price.
                                                addedCount++;
                                                break;
                                            }
                                            // Reached only when this price's variant was not
                                            // added. The count check is repeated after the code
                                            // loop to stop the walk over prices.
                                            if (addedCount >= targetCount)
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
                            if (addedCount >= targetCount)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without image keys, bKeepMain first fills the groups from the main
                        // listing's own variants. Otherwise the main listing's prices are only
                        // added to the pool.
                        if (sdata2.bKeepMain)
                        {
                            foreach (SkuPrice price in result.skupriceList)
                            {
                                foreach (string sttrCode in listSttrCode)
                                {
                                    try
                                    {
                                        // These breaks leave the code loop for the current price
                                        // only, so the walk continues with the next price. A group
                                        // stops taking main variants at 23 entries before adding,
                                        // or 22 after adding, and at more than 23 ":-" entries.
                                        if (groupsByAttr[sttrCode].Count >= 23)
                                        {
                                            break;
                                        }
                                        SkuEntity skuEntity = price.listSkuEntiry.First((SkuEntity x) => x.attribute.Contains(sttrCode + ":"));
                                        if (!groupsByAttr[sttrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute))
                                        {
                                            if (groupsByAttr[sttrCode].Where((SkuEntity x) => x.attribute.Contains(":-")).Count<SkuEntity>() > 23)
                                            {
                                                break;
                                            }
                                            groupsByAttr[sttrCode].Add(skuEntity);
                                            List<SkuPrice> matchedPrices = (from x in result.skupriceList
                                                                            where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                            select x).ToList<SkuPrice>();
                                            foreach (SkuPrice matched in matchedPrices)
                                            {
                                                foreach (SkuEntity related in matched.listSkuEntiry)
                                                {
                                                    string key = related.attribute.Split(new char[]
                                                    {
                                                        ':'
                                                    }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                    try
                                                    {
                                                        if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                        {
                                                            groupsByAttr[key].Add(related);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            // Unlike the image-driven branch, no prices with num
                                            // "0" are removed here.
                                            selectedPrices.AddRange(matchedPrices);
                                        }
                                        if (groupsByAttr[sttrCode].Count >= 22)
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
                            // The main listing's prices were already pooled at the start, so only
                            // those not yet in the pool are added.
                            allPrices.AddRange(result.skupriceList.Where((SkuPrice x) => !allPrices.Contains(x)).ToList<SkuPrice>());
                        }
                        allPrices = allPrices.OrderBy((SkuPrice x) => Guid.NewGuid()).ToList<SkuPrice>();
                        // needListSku names required variants. One entry is picked at random after
                        // a shuffle, and that variant is added before the random fill.
                        if (sdata2.needListSku != null && sdata2.needListSku.Count > 0)
                        {
                            sdata2.needListSku = (from x in sdata2.needListSku
                                                  orderby Guid.NewGuid()
                                                  select x).ToList<string>();
                            string needSkuSign = sdata2.needListSku[0];
                            foreach (StepTranferEntity entity in copies)
                            {
                                foreach (List<SkuEntity> group in entity.skulist_all)
                                {
                                    foreach (SkuEntity sku in group)
                                    {
                                        // A pool variant matches when the entry contains the
                                        // listing's itemid followed by ":" and "-:" followed by
                                        // the variant's old name.
                                        if (needSkuSign.Contains(entity.itemid + ":") && needSkuSign.Contains("-:" + sku.skuName_Old))
                                        {
                                            SkuEntity skuEntity = sku;
                                            string attrCode = skuEntity.attribute.Split(new char[]
                                            {
                                                ':'
                                            })[0];
                                            // A required variant whose code has no group is skipped.
                                            if (!groupsByAttr.ContainsKey(attrCode))
                                            {
                                                continue;
                                            }
                                            if (!groupsByAttr[attrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute))
                                            {
                                                if (groupsByAttr[attrCode].Where((SkuEntity x) => x.attribute.Contains(":-")).Count<SkuEntity>() >= 23 && skuEntity.attribute.Contains(":-"))
                                                {
                                                    continue;
                                                }
                                                groupsByAttr[attrCode].Add(skuEntity);
                                                List<SkuPrice> matchedPrices = (from x in allPrices
                                                                                where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                                select x).ToList<SkuPrice>();
                                                foreach (SkuPrice matched in matchedPrices)
                                                {
                                                    foreach (SkuEntity related in matched.listSkuEntiry)
                                                    {
                                                        string key = related.attribute.Split(new char[]
                                                        {
                                                            ':'
                                                        }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                        try
                                                        {
                                                            if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                            {
                                                                groupsByAttr[key].Add(related);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                selectedPrices.AddRange(matchedPrices);
                                                addedCount++;
                                                // Each break leaves only the innermost group loop,
                                                // so one required entry can add one variant per
                                                // group of each pool listing.
                                                break;
                                            }
                                            if (addedCount >= targetCount)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            foreach (List<SkuEntity> group in result.skulist_all)
                            {
                                foreach (SkuEntity sku in group)
                                {
                                    // In the main listing, the entry must equal itemid plus ":"
                                    // plus the current or old variant name exactly, rather than
                                    // just contain it.
                                    if (result.itemid + ":" + sku.skuName == needSkuSign || result.itemid + ":" + sku.skuName_Old == needSkuSign)
                                    {
                                        SkuEntity skuEntity = sku;
                                        string attrCode = skuEntity.attribute.Split(new char[]
                                        {
                                            ':'
                                        })[0];
                                        if (!groupsByAttr[attrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute))
                                        {
                                            if (groupsByAttr[attrCode].Where((SkuEntity x) => x.attribute.Contains(":-")).Count<SkuEntity>() >= 23 && skuEntity.attribute.Contains(":-"))
                                            {
                                                continue;
                                            }
                                            groupsByAttr[attrCode].Add(skuEntity);
                                            List<SkuPrice> matchedPrices = (from x in allPrices
                                                                            where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                            select x).ToList<SkuPrice>();
                                            foreach (SkuPrice matched in matchedPrices)
                                            {
                                                foreach (SkuEntity related in matched.listSkuEntiry)
                                                {
                                                    string key = related.attribute.Split(new char[]
                                                    {
                                                        ':'
                                                    }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                    try
                                                    {
                                                        if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                        {
                                                            groupsByAttr[key].Add(related);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            selectedPrices.AddRange(matchedPrices);
                                            addedCount++;
                                            break;
                                        }
                                        if (addedCount >= targetCount)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Fills up with random "1627207" variants like the image-driven fill, with
                        // the same cap of 24 ":-" entries but without the image-key condition,
                        // until addedCount reaches targetCount.
                        foreach (SkuPrice price in allPrices)
                        {
                            if (price.listSkuAttr.All((string x) => listSttrCode.Any((string y) => x.Contains(y + ":"))))
                            {
                                foreach (string sttrCode in listSttrCode)
                                {
                                    if (!(sttrCode != "1627207"))
                                    {
                                        try
                                        {
                                            SkuEntity skuEntity = price.listSkuEntiry.First((SkuEntity x) => x.attribute.Contains(sttrCode + ":"));
                                            if (!groupsByAttr[sttrCode].Any((SkuEntity x) => x.attribute == skuEntity.attribute) && int.Parse(price.num) > 0)
                                            {
                                                if (groupsByAttr[sttrCode].Where((SkuEntity x) => x.attribute.Contains(":-")).Count<SkuEntity>() >= 24 && skuEntity.attribute.Contains(":-"))
                                                {
                                                    continue;
                                                }
                                                groupsByAttr[sttrCode].Add(skuEntity);
                                                List<SkuPrice> matchedPrices = (from x in allPrices
                                                                                where x.listSkuAttr.Any((string y) => y == skuEntity.attribute)
                                                                                select x).ToList<SkuPrice>();
                                                foreach (SkuPrice matched in matchedPrices)
                                                {
                                                    foreach (SkuEntity related in matched.listSkuEntiry)
                                                    {
                                                        string key = related.attribute.Split(new char[]
                                                        {
                                                            ':'
                                                        }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                        try
                                                        {
                                                            if (!groupsByAttr[key].Any((SkuEntity x) => x.attribute == related.attribute))
                                                            {
                                                                groupsByAttr[key].Add(related);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                selectedPrices.AddRange(matchedPrices);
                                                addedCount++;
                                                break;
                                            }
                                            if (addedCount >= targetCount)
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
                            if (addedCount >= targetCount)
                            {
                                break;
                            }
                        }
                    }
                    // Each code's list becomes one variant group, including lists left empty.
                    foreach (string attrKey in groupsByAttr.Keys)
                    {
                        skuGroups.Add(groupsByAttr[attrKey]);
                    }
                    // The main listing's groups and prices are replaced outright by the selection,
                    // so variants that were not selected disappear from the result.
                    result.skulist_all = skuGroups;
                    result.skupriceList = selectedPrices;
                    return result;
                }
                // Mode "4" keeps the main listing's other fields but takes attributes, variant
                // groups, prices, price text and category from alternate.
                if (sdata2.comType == "4")
                {
                    result.attributteList = alternate.attributteList;
                    result.skulist_all = alternate.skulist_all;
                    result.skupriceList = alternate.skupriceList;
                    result.priceText = alternate.priceText;
                    result.catid = alternate.catid;
                    return result;
                }
                // Pairing mode, including "1": every main variant of code strAtt, or containing
                // "1627207", gets one partner from candidateSkus.
                foreach (List<SkuEntity> group in result.skulist_all)
                {
                    foreach (SkuEntity sku in group)
                    {
                        if (sku.attribute.Contains(strAtt + ":") || sku.attribute.Contains("1627207"))
                        {
                            // Candidates whose name is not yet in listHave are shuffled. When all
                            // have been used, listHave is cleared and the whole pool is eligible
                            // again. With no candidates at all, indexing at [0] throws and the
                            // method returns an empty entity.
                            availableSkus = (from x in candidateSkus
                                             where !listHave.Any((SkuEntity y) => y.skuName == x.skuName)
                                             orderby Guid.NewGuid()
                                             select x).ToList<SkuEntity>();
                            if (availableSkus.Count == 0)
                            {
                                listHave.Clear();
                                availableSkus = (from x in candidateSkus
                                                 orderby Guid.NewGuid()
                                                 select x).ToList<SkuEntity>();
                            }
                            SkuEntity partner = availableSkus[0];
                            listHave.Add(partner);
                            // Builds the name as variant name, then join text, then partner name.
                            // "Red" with join "+" and partner "Cable" becomes "Red+Cable". With
                            // bSkuNameAdd_fix set, only the join text is appended.
                            sku.skuName += sCombime.SkuName_LJF;
                            // When the join text is empty, the image mark is set according to the
                            // mode: "赠" for mode "1" and "+" otherwise. The mark is passed to the
                            // image renderer below.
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
                                sku.skuName += partner.skuName;
                            }
                            // A composite image is made only when bToRemain is false and both
                            // variants have a non-empty local image path. bSkuImage_AddName
                            // decides whether the partner's name is passed for drawing.
                            if (!bToRemain && sku.localimgPagh != "" && partner.localimgPagh != "")
                            {
                                string overlayName = partner.skuName;
                                if (!sCombime.bSkuImage_AddName)
                                {
                                    overlayName = "";
                                }
                                using (Bitmap skuImage = new Bitmap(sku.localimgPagh))
                                using (Bitmap partnerImage = new Bitmap(partner.localimgPagh))
                                using (Bitmap bitmap = ImageHelper.SavePropImg(skuImage, partnerImage, 0, 0, sCombime.SkuImage_LJF, overlayName, sdata2.comType))
                                {
                                    // tempPath is joined without a separator, so it must already end
                                    // with one for the file to land inside that folder.
                                    string imagePath = tempPath + Helper.GetTimeStamp(DateTime.Now) + Guid.NewGuid().ToString("N") + "tempi.jpg";
                                    EncoderParameters encoderParameters = new EncoderParameters(1);
                                    // Saves as JPEG at quality 50 through the codec found for
                                    // "image/jpeg".
                                    EncoderParameter encoderParameter = new EncoderParameter(Encoder.Quality, 50L);
                                    encoderParameters.Param[0] = encoderParameter;
                                    bitmap.Save(imagePath, Helper.GetCodecInfo("image/jpeg"), encoderParameters);
                                    // Both paths now point at the composite, so later steps upload it
                                    // instead of the original image.
                                    sku.localimgPagh = imagePath;
                                    sku.imagepath = imagePath;
                                }
                            }
                            foreach (SkuPrice price in result.skupriceList)
                            {
                                if (price.listSkuAttr.Any((string x) => x == sku.attribute))
                                {
                                    // Every price entry that refers to this variant gets the
                                    // partner's price added. With "12.5" and "3" the result is
                                    // "15.5". float.Parse uses the current culture, so the decimal
                                    // separator must match it.
                                    price.price = (float.Parse(price.price) + float.Parse(partner.price)).ToString();
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Any exception in any mode ends here, and callers receive an empty entity instead
                // of a partly merged one.
                return new StepTranferEntity();
            }
        }
    }
}
