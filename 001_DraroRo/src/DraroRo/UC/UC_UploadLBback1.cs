/*
 * Builds one variant set for an upload listing from a main listing, a second listing and a list of
 * source listings, steered by the mode and limits held in sdata2. CombimeSku first links every
 * price row of all listings to the variant entities its attribute codes name, leaves out variants
 * listed in sdata2.deleteSku, and gathers partner candidates from the other listings. Mode "3"
 * rebuilds the dimensions and price rows from a capped, shuffled mix of main and foreign variants.
 * Mode "4" takes over the second listing's variant data. Any other mode pairs each main variant
 * with a partner and merges their names, images and prices into the main variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Business.Entity;
using System.Data;
using Business;
using System.Drawing;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using Helper;
using Business.XHXC;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using AutoPrice;
namespace DraroRo.UC
{
    public partial class UC_UploadLBback1 : UserControl
    {
        
        //合并SKU
        public StepTranferEntity CombimeSku(StepTranferEntity stepSource, StepTranferEntity stepSource2, List<StepTranferEntity> listEntiry_F, SkuCombime sCombime,string strAtt, string tempPath)
        { 
            try
            {          

                //源stepSource
                StepTranferEntity stepNow = Helper.copyStepEntiry(stepSource);

                //打散后集合 例如[颜色：a1,型号：x1] [颜色：b1,型号：i1] [C13,18] 
                List<SkuEntity> listShareSkuEntity = new List<SkuEntity>();

                // Pool of partner variants from the listings other than the main one; the loop
                // over listEntiry_F below fills it and the pairing mode draws from it.
                List<SkuEntity> listShareSkuEntity_Sample = new List<SkuEntity>();

                //打散后集合里面有选择性的sku  方便循环
                List<SkuEntity> listShareSkuEntity_Sample_Copy = new List<SkuEntity>();

                // Every price row of the source listings and of the main listing, each linked to
                // its variant entities; mode 3 shuffles this pool and picks whole rows from it.
                List<SkuPrice> list_AllShareSkuPrice = new List<SkuPrice>();

                // First pass: each price row of each source listing gets a fresh listSkuEntiry.
                // From every variant dimension it holds the first entity whose attribute appears
                // in the row's listSkuAttr. The SkuPrice objects of the source listings are
                // changed in place.
                foreach (StepTranferEntity sSource in listEntiry_F)
                {
                    foreach (SkuPrice sPrice in sSource.skupriceList)
                    {

                        list_AllShareSkuPrice.Add(sPrice);

                        // A new list replaces any earlier links, so running the method again on
                        // the same listings does not stack entries.
                        sPrice.listSkuEntiry = new List<SkuEntity>();
                        List<SkuEntity> listSku = new List<SkuEntity>();

                        foreach (List<SkuEntity> listSkuList in sSource.skulist_all)
                        {
                            // A dimension adds at most one entity per row, because First takes the
                            // earliest match even when several entities of that dimension appear
                            // in listSkuAttr.
                            if (listSkuList.Any(x => sPrice.listSkuAttr.Any(y => y == x.attribute)))
                            {
                                SkuEntity sEntity = listSkuList.First(x => sPrice.listSkuAttr.Any(y => y == x.attribute));

                                // Deleted variants are keyed as outid:skuName, so outid A100 and
                                // name Red give A100:Red. They stay out of the row's links, but
                                // the row itself is still pooled.
                                if (!sdata2.deleteSku.Contains(sSource.outid + ":" + sEntity.skuName))
                                {
                                    sPrice.listSkuEntiry.Add(sEntity);
                                }

                            }
                        }


                    }
                }
                // The main listing's price rows are linked the same way, so mode 3 can reach each
                // row's entities by attribute code.
                foreach (SkuPrice sPrice in stepNow.skupriceList)
                {

                    list_AllShareSkuPrice.Add(sPrice);

                    sPrice.listSkuEntiry = new List<SkuEntity>();
                    List<SkuEntity> listSku = new List<SkuEntity>();

                    foreach (List<SkuEntity> listSkuList in stepNow.skulist_all)
                    {
                        if (listSkuList.Any(x => sPrice.listSkuAttr.Any(y => y == x.attribute)))
                        {
                            SkuEntity sEntity = listSkuList.First(x => sPrice.listSkuAttr.Any(y => y == x.attribute));

                            if (!sdata2.deleteSku.Contains(stepNow.outid + ":" + sEntity.skuName))
                            {
                                sPrice.listSkuEntiry.Add(sEntity);
                            }
                        }
                    }


                }

                // Collects partner candidates: every variant that is not deleted, in a listing
                // other than the main one, whose attribute contains strAtt followed by a colon or
                // contains 1627207.
                foreach (StepTranferEntity sSource in listEntiry_F)
                {
                    // Listings with the main listing's outid are skipped, so the main listing
                    // never partners with itself even when listEntiry_F includes it.
                    if (sSource.outid == stepNow.outid)
                    {
                        continue;
                    }
                    foreach (List<SkuEntity> listSku in sSource.skulist_all)
                    {

                        foreach (SkuEntity sEntity in listSku)
                        {
                            if (sdata2.deleteSku.Contains(sSource.outid + ":" + sEntity.skuName))
                            {
                                continue;
                            }

                            // Contains matches anywhere in the attribute text, so strAtt "10"
                            // matches both "10:5" and "110:5".
                            if (sEntity.attribute.Contains(strAtt + ":") || sEntity.attribute.Contains("1627207"))
                            {
                                // The partner's price comes from the first price row of its own
                                // listing that lists its attribute. It is written onto the entity,
                                // and the pairing mode later adds it to main prices.
                                if (sSource.skupriceList.Any(x => x.listSkuAttr.Any(y => y == sEntity.attribute)))
                                {
                                    sEntity.price = sSource.skupriceList.First(x => x.listSkuAttr.Any(y => y == sEntity.attribute)).price;
                                }
                                else
                                {
                                    // With no matching price row the partner counts as price 1, so
                                    // pairing still adds 1 to each main price.
                                    sEntity.price = "1";
                                }
                                listShareSkuEntity_Sample.Add(sEntity);
                            }
                        }
                    }
                }

                // Mode 3 rebuilds the variant dimensions. Each key of listFirst_Sample is an
                // attribute code of a main dimension, the text before the first colon. Every
                // chosen entity goes into its key's bucket, and every chosen row goes into
                // newSkuPrice_S.
                if (sdata2.comType == "3")
                {
                    List<List<SkuEntity>> lsetFirst = new List<List<SkuEntity>>();
                    List<SkuPrice> newSkuPrice_S = new List<SkuPrice>();
                    // An entity whose code is not a key raises KeyNotFoundException, which the
                    // inner catches absorb, so dimensions that exist only in foreign listings are
                    // dropped.
                    Dictionary<string, List<SkuEntity>> listFirst_Sample = new Dictionary<string, List<SkuEntity>>();
                    List<string> listSttrCode = new List<string>();
                    foreach (List<SkuEntity> se in stepNow.skulist_all)
                    {
                        foreach (SkuEntity sde in se)
                        {
                            // Codes are kept in first-seen order, so attributes "10:1", "10:2" and
                            // "20:7" give keys 10 and 20.
                            if (!listSttrCode.Contains(sde.attribute.Split(':')[0]))
                            {
                                listSttrCode.Add(sde.attribute.Split(':')[0]);
                                listFirst_Sample.Add(sde.attribute.Split(':')[0], new List<SkuEntity>());
                            }
                        }
                    }
                    // Sets the target number of extra picks. Random.Next excludes its upper bound,
                    // so comCount "2" and comCount2 "5" yield 2, 3 or 4. Non-numeric values, or a
                    // lower bound above the upper one, throw and end in the outer catch.
                    int nCount2 = new Random().Next(int.Parse(sdata2.comCount), int.Parse(sdata2.comCount2));
                    // Counts picks made by the needListSku and pool passes below; the bKeepMain
                    // pass does not count toward it.
                    int nCounts = 0;
                    // Ordering by fresh Guids shuffles the pool, so repeated runs pick different
                    // rows.
                    list_AllShareSkuPrice = list_AllShareSkuPrice.OrderBy(x => Guid.NewGuid()).ToList();
                    // With bKeepMain, main rows are taken first so the main listing's variants
                    // remain. Otherwise the main rows join the shared pool and compete with
                    // foreign ones.
                    if (sdata2.bKeepMain)
                    {
                        foreach (SkuPrice sk in stepNow.skupriceList)
                        {
                            foreach (string sKey in listSttrCode)
                            {
                                try
                                {
                                    // A full bucket of 23 ends only the key loop, so the next
                                    // price row is still tried, starting again from the first key.
                                    if (listFirst_Sample[sKey].Count >= 23)
                                    {
                                        break;
                                    }
                                    // First throws when the row has no entity for this code; the
                                    // catch below then moves on to the next key.
                                    SkuEntity seFirstInter = sk.listSkuEntiry.First(x => x.attribute.Contains(sKey + ":"));
                                    if (!listFirst_Sample[sKey].Any(x => x.attribute == seFirstInter.attribute))
                                    {
                                        // A separate cap applies to attributes whose value starts
                                        // with a minus sign, that is, attribute text containing
                                        // ":-".
                                        if (listFirst_Sample[sKey].Where(x => x.attribute.Contains(":-")).Count() > 23)
                                        {
                                            break;
                                        }
                                        listFirst_Sample[sKey].Add(seFirstInter);


                                        // Every main row that shares the new entity is taken
                                        // whole. Each of its other entities goes into its own
                                        // bucket, so the kept dimensions match the kept rows.
                                        List<SkuPrice> listSkuPrice = stepNow.skupriceList.Where(x => x.listSkuAttr.Any(y => y == seFirstInter.attribute)).ToList();
                                        foreach (SkuPrice sp in listSkuPrice)
                                        {
                                            foreach (SkuEntity sp2 in sp.listSkuEntiry)
                                            {
                                                string strFirst = sp2.attribute.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                try
                                                {
                                                    if (!listFirst_Sample[strFirst].Any(x => x.attribute == sp2.attribute))
                                                    {
                                                        listFirst_Sample[strFirst].Add(sp2);
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        newSkuPrice_S.AddRange(listSkuPrice);

                                    }
                                    // This lower cap is checked after adding, so a bucket that
                                    // reaches 22 stops before the 23 limit above.
                                    if (listFirst_Sample[sKey].Count >= 22)
                                    {
                                        break;
                                    }

                                }
                                catch { }

                            }
                        }
                    }
                    else
                    {
                        // Main rows not already in the pool are appended here so the later passes can pick them.
                        list_AllShareSkuPrice.AddRange(stepNow.skupriceList.Where(x => !list_AllShareSkuPrice.Contains(x)).ToList());
                    }

                    // The pool is shuffled again so the appended main rows land at random
                    // positions too.
                    list_AllShareSkuPrice = list_AllShareSkuPrice.OrderBy(x => Guid.NewGuid()).ToList();
                    // Forced combinations: one entry of sdata2.needListSku is chosen at random,
                    // and its matching variants are added before the random fill.
                    if (sdata2.needListSku != null && sdata2.needListSku.Count > 0)
                    {

                        sdata2.needListSku = sdata2.needListSku.OrderBy(x => Guid.NewGuid()).ToList();
                        // strLJF_1 is matched as text. A foreign variant matches when it contains
                        // the listing's itemid plus a colon and also "-:" plus the variant's
                        // skuName_Old. A main variant matches when it equals itemid:skuName or
                        // itemid:skuName_Old.
                        string strLJF_1 = sdata2.needListSku[0];

                        foreach (StepTranferEntity sSource in listEntiry_F)
                        {
                            foreach (List<SkuEntity> listSku in sSource.skulist_all)
                            {
                                foreach (SkuEntity sEntity in listSku)
                                {
                                    if (strLJF_1.Contains(sSource.itemid + ":") && strLJF_1.Contains("-:" + sEntity.skuName_Old))
                                    {
                                        SkuEntity seFirstInter = sEntity;
                                        string strFirst = seFirstInter.attribute.Split(':')[0];
                                        // A variant whose attribute is already in its bucket is
                                        // not added again and does not count toward nCounts.
                                        if (!listFirst_Sample[strFirst].Any(x => x.attribute == seFirstInter.attribute))
                                        {
                                            // A minus-valued attribute is skipped once its bucket
                                            // already holds 23 of them; other attributes are not
                                            // capped here.
                                            if (listFirst_Sample[strFirst].Where(x => x.attribute.Contains(":-")).Count() >= 23 && seFirstInter.attribute.Contains(":-"))
                                            {
                                                continue;
                                            }
                                            listFirst_Sample[strFirst].Add(seFirstInter);


                                            // Rows come from the whole pool, so a row of any
                                            // listing that mentions this attribute is added, and
                                            // its entities go into buckets.
                                            List<SkuPrice> listSkuPrice = list_AllShareSkuPrice.Where(x => x.listSkuAttr.Any(y => y == seFirstInter.attribute)).ToList();
                                            foreach (SkuPrice sp in listSkuPrice)
                                            {
                                                foreach (SkuEntity sp2 in sp.listSkuEntiry)
                                                {
                                                    string strFirst2 = sp2.attribute.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                    try
                                                    {
                                                        if (!listFirst_Sample[strFirst2].Any(x => x.attribute == sp2.attribute))
                                                        {
                                                            listFirst_Sample[strFirst2].Add(sp2);
                                                        }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            newSkuPrice_S.AddRange(listSkuPrice);
                                            // One forced variant counts as one pick. The break
                                            // then leaves only the current dimension's entity
                                            // loop, so other dimensions and listings are still
                                            // scanned.
                                            nCounts++;
                                            break;
                                        }
                                        // This check is reached only for variants already present,
                                        // since an added variant breaks out above. It also leaves
                                        // only the entity loop.
                                        if (nCounts >= nCount2)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }


                        //主产品
                        foreach (List<SkuEntity> listSku in stepNow.skulist_all)
                        {

                            // Applies the same forced-variant step to the main listing, but with
                            // an exact comparison instead of a substring search.
                            foreach (SkuEntity sEntity in listSku)
                            {
                                if ((stepNow.itemid + ":" + sEntity.skuName) == strLJF_1 || (stepNow.itemid + ":" + sEntity.skuName_Old) == strLJF_1)
                                {
                                    SkuEntity seFirstInter = sEntity;
                                    string strFirst = seFirstInter.attribute.Split(':')[0];
                                    if (!listFirst_Sample[strFirst].Any(x => x.attribute == seFirstInter.attribute))
                                    {
                                        if (listFirst_Sample[strFirst].Where(x => x.attribute.Contains(":-")).Count() >= 23 && seFirstInter.attribute.Contains(":-"))
                                        {
                                            continue;
                                        }

                                        listFirst_Sample[strFirst].Add(seFirstInter);


                                        List<SkuPrice> listSkuPrice = list_AllShareSkuPrice.Where(x => x.listSkuAttr.Any(y => y == seFirstInter.attribute)).ToList();
                                        foreach (SkuPrice sp in listSkuPrice)
                                        {
                                            foreach (SkuEntity sp2 in sp.listSkuEntiry)
                                            {
                                                string strFirst2 = sp2.attribute.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                try
                                                {
                                                    if (!listFirst_Sample[strFirst2].Any(x => x.attribute == sp2.attribute))
                                                    {
                                                        listFirst_Sample[strFirst2].Add(sp2);
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        newSkuPrice_S.AddRange(listSkuPrice);
                                        nCounts++;
                                        break;
                                    }
                                    if (nCounts >= nCount2)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Random fill: walks the shuffled pool and takes rows until nCounts reaches
                    // nCount2.
                    foreach (SkuPrice p in list_AllShareSkuPrice)
                    {
                        // A row is skipped if any of its attribute codes lies outside the main
                        // dimensions. With keys 10 and 20, a row listing "10:1" and "20:7" passes,
                        // but a row listing "30:2" does not.
                        if (p.listSkuAttr.All(x => listSttrCode.Any(y => x.Contains(y + ":"))))
                        {
                            foreach (string sKey in listSttrCode)
                            {
                                // Only the 1627207 dimension drives this pass. A row is picked
                                // through its entity for that code, and its other entities follow.
                                if (sKey != "1627207")
                                {
                                    continue;
                                }
                                try
                                {
                                    SkuEntity seFirstInter = p.listSkuEntiry.First(x => x.attribute.Contains(sKey + ":"));
                                    // A row adds its entity only when the attribute is new to the
                                    // bucket and num parses to more than zero. A non-numeric num
                                    // throws, and the catch skips the row.
                                    if (!listFirst_Sample[sKey].Any(x => x.attribute == seFirstInter.attribute) && int.Parse(p.num) > 0)
                                    {

                                        // In this pass the cap for minus-valued attributes is 24,
                                        // one more than in the earlier passes.
                                        if (listFirst_Sample[sKey].Where(x => x.attribute.Contains(":-")).Count() >= 24 && seFirstInter.attribute.Contains(":-"))
                                        {
                                            continue;
                                        }

                                        listFirst_Sample[sKey].Add(seFirstInter);

                                        List<SkuPrice> listSkuPrice = list_AllShareSkuPrice.Where(x => x.listSkuAttr.Any(y => y == seFirstInter.attribute)).ToList();
                                        foreach (SkuPrice sp in listSkuPrice)
                                        {
                                            foreach (SkuEntity sp2 in sp.listSkuEntiry)
                                            {
                                                string strFirst = sp2.attribute.Split(new char[1] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                try
                                                {
                                                    if (!listFirst_Sample[strFirst].Any(x => x.attribute == sp2.attribute))
                                                    {
                                                        listFirst_Sample[strFirst].Add(sp2);
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        newSkuPrice_S.AddRange(listSkuPrice);
                                        nCounts++;
                                        // After one pick the key loop ends, and the check after it
                                        // decides whether the next row is tried.
                                        break;
                                    }


                                    if (nCounts >= nCount2)
                                    {
                                        break;
                                    }
                                }
                                catch { }
                            }
                        }

                        if (nCounts >= nCount2)
                        {
                            break;
                        }
                    }
                    // The buckets become the new dimensions in the order the dictionary enumerates
                    // its keys; an empty bucket still becomes an empty dimension.
                    foreach (string s1 in listFirst_Sample.Keys)
                    {
                        lsetFirst.Add(listFirst_Sample[s1]);

                    }
                    stepNow.skulist_all = lsetFirst;

                    // Only rows picked above remain. Main rows that bKeepMain, needListSku or the
                    // fill did not pick are no longer in the listing.
                    stepNow.skupriceList = newSkuPrice_S;
                }
                else if (sdata2.comType == "4")
                {
                    // Mode 4: stepNow takes the attribute list, dimensions, price rows, price text
                    // and category of stepSource2, and keeps all its other fields.
                    stepNow.attributteList = stepSource2.attributteList;
                    stepNow.skulist_all = stepSource2.skulist_all;
                    stepNow.skupriceList = stepSource2.skupriceList;
                    stepNow.priceText = stepSource2.priceText;
                    stepNow.catid = stepSource2.catid;
                }
                else
                {
                    // Pairing mode: every main variant matching strAtt or 1627207 gets one partner
                    // from the pool, and their name, image and price are merged.
                    foreach (List<SkuEntity> listSku in stepNow.skulist_all)
                    {
                        foreach (SkuEntity sEntity in listSku)
                        {
                            if (sEntity.attribute.Contains(strAtt + ":") || sEntity.attribute.Contains("1627207"))
                            {
                                // Partners not yet used in this round are compared by skuName and
                                // reshuffled; once all are used, the round restarts. With 3
                                // partners and 5 main variants, the first 3 get distinct partners
                                // and the last 2 draw from a fresh round.
                                listShareSkuEntity_Sample_Copy = listShareSkuEntity_Sample.Where(x => !listShareSkuEntity.Any(y => y.skuName == x.skuName)).OrderBy(x => Guid.NewGuid()).ToList();
                                if (listShareSkuEntity_Sample_Copy.Count == 0)
                                {
                                    listShareSkuEntity.Clear();
                                    listShareSkuEntity_Sample_Copy = listShareSkuEntity_Sample.OrderBy(x => Guid.NewGuid()).ToList();
                                }
                                // An empty partner pool makes this index throw, and the method
                                // then returns the empty entity from the outer catch.
                                SkuEntity sEntity_Share = listShareSkuEntity_Sample_Copy[0];
                                listShareSkuEntity.Add(sEntity_Share);
                                // The new name is the main name, then SkuName_LJF, then the
                                // partner's name unless bSkuNameAdd_fix is set. "Red" with "+" and
                                // "Cable" gives "Red+Cable".
                                sEntity.skuName = sEntity.skuName + sCombime.SkuName_LJF;
                                // With no SkuName_LJF, the mark drawn on the combined image
                                // depends on the mode: the character 赠 in mode 1, a plus sign
                                // otherwise.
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
                                    sEntity.skuName += sEntity_Share.skuName;
                                }
                                // A combined image is made only when both variants have a local
                                // image path; otherwise the main image stays as it is.
                                if (sEntity.localimgPagh != "")
                                {
                                    if (sEntity_Share.localimgPagh != "")
                                    {
                                        string _bottomText = sEntity_Share.skuName;
                                        // The partner's name is printed under the image only when
                                        // bSkuImage_AddName is set.
                                        if (!sCombime.bSkuImage_AddName)
                                        {
                                            _bottomText = "";
                                        }
                                        string tempPath_Images_1;
                                        using (Bitmap bmpMain = new Bitmap(sEntity.localimgPagh))
                                        using (Bitmap bmpShare = new Bitmap(sEntity_Share.localimgPagh))
                                        using (Image maxqian_ = ImageHelper.SavePropImg(bmpMain, bmpShare, 0, 0, sCombime.SkuImage_LJF, _bottomText, sdata2.comType))
                                        {


                                        // The file name is tempPath joined directly to a timestamp,
                                        // a unique suffix and "tempi.jpg", so tempPath needs its
                                        // trailing separator.
                                        tempPath_Images_1 = tempPath + Helper.GetTimeStamp(DateTime.Now) + Guid.NewGuid().ToString("N") + "tempi.jpg";
                                        System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                                        // The image is saved as JPEG at quality 50, using the
                                        // codec found for image/jpeg.
                                        EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);
                                        myEncoderParameters.Param[0] = myEncoderParameter;
                                        maxqian_.Save(tempPath_Images_1, Helper.GetCodecInfo("image/jpeg"), myEncoderParameters);
                                        }
                                        // Both the local path and imagepath now point at the new
                                        // file, so later steps use the combined image.
                                        sEntity.localimgPagh = tempPath_Images_1;
                                        sEntity.imagepath = tempPath_Images_1;
                                    }
                                }

                                // Every main price row containing this variant gets the partner's
                                // price added, so "39.9" plus "5" becomes "44.9". float.Parse
                                // follows the current culture and throws on text that is not a
                                // number.
                                foreach (SkuPrice sPrice in stepNow.skupriceList)
                                {
                                    if (sPrice.listSkuAttr.Any(x => x == sEntity.attribute))
                                    {
                                        sPrice.price = (float.Parse(sPrice.price) + float.Parse(sEntity_Share.price)).ToString();
                                    }
                                }
                            }
                        }
                    }
                }



                // Returns stepNow as changed by the chosen mode.
                return stepNow;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, such as bad numbers, an empty partner pool or an
                // unreadable image, returns a new empty StepTranferEntity; the exception is not
                // passed on.
                return new StepTranferEntity();
            }

        }

    }


}
