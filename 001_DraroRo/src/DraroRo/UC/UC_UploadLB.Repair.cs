/*
 * Repairs one listing that is already in the shop (repair mode, bToRemain). Helper2.RemainItem1
 * has read the listing's edit page: its video, start time, freight template, origin, title,
 * descriptions, main images and the SKU pictures it keeps as hidden images. The listing is built
 * again from the package's fresh product data (merged with the other packages when bCombi), with
 * the same page options as a new upload, and posted under its own id with those page values put
 * back through Helper2.UploadImage_Remain. The SKU pictures point at the shop's copies named by
 * fileName_md5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
        /// <summary>
        /// 修正产品. Returns true when the shop accepts the repaired listing. A busy reply or a
        /// price rule rejection (低于X, 在X到Y之间) sets bRetry, the rule also setting delMin and
        /// delMax for the next attempt.
        /// </summary>
        public bool RemainProduct(ref bool bRetry, string strVideo, string strStartTime, string strTemplateID, string pro, string city, string title, string desc, string wdes, List<string> listItemImages, Dictionary<string, string> dicSkuImages, string itemid, DateTime startTime, PInfo sub, CsvIndex csvIndex, StepTranferEntity step_cg, int iProductCsv, List<string> listHistory, List<string> listMainImages, List<string> listDescList, bool bCekPriceRange, List<DraroRo.JsonTB.TemplageClss> templateidList, StepTranferEntity Entity_2, List<StepTranferEntity> listEntity_F, SkuCombime skuCombimeConfig, string strImageAttrCode, string parentItemID, bool bCombi, bool bCSV)
        {
            bRetry = false;
            tuMessage = "";
            csvIndex.strStartTime = startTime;
            StepTranferEntity step = Helper.copyStepEntiry(step_cg);
            if (bCombi)
            {
                step = CombimeSku(step, Entity_2, listEntity_F, skuCombimeConfig, strImageAttrCode, "", dicSkuImages);
            }
            Helper.SetFixPrice(sdata2.priceListSku, sdata2.deleteListSku, step);
            step.localState = pro;
            step.localCity = city;
            if (string.IsNullOrEmpty(strTemplateID) && templateidList.Count > 0)
            {
                strTemplateID = templateidList[new Random().Next(templateidList.Count)].tempID;
            }
            Dictionary<string, string> dicAttrName = new Dictionary<string, string>();
            Dictionary<string, string> dicValueCode = new Dictionary<string, string>();
            List<string> listOldPrice = new List<string>();
            List<string> listSkuRetry = new List<string>();
            List<string> retryList = new List<string>();
            string skucheckerror = "";
            jsonColor2.Rootobject objtb = new jsonColor2.Rootobject();
            List<jsonSku.Rootobject> rootObjSku = new List<jsonSku.Rootobject>();
            Json1.Rootobject json1Rootobject = new Json1.Rootobject();
            brand br = new brand();
            br.b1 = cekBrand1.Checked;
            br.b2 = cekBrand2.Checked;
            br.b3 = cekBrand3.Checked;
            br.s3 = txtBrand3.Text;
            Helper2.getObj(backgroundWorker_Url_Upload, ref dicAttrName, ref dicValueCode, new List<string>(), new List<string>(), new List<string>(), cekSJXH.Checked, cekSJHH.Checked, br, step, step.catid, ref skucheckerror, ref listOldPrice, ref tuMessage, ref objtb, ref rootObjSku, ref retryList, ref listSkuRetry, ref json1Rootobject);
            if (tuMessage.Contains("挤爆了") || tuMessage.StartsWith("error:") || tuMessage.Contains("暂跳过该产品") || tuMessage == "类目已被冻结" || tuMessage == "您当前账号无发布宝贝权限")
            {
                bRetry = tuMessage.Contains("挤爆了");
                backgroundWorker_Url_Upload.ReportProgress(100, itemid + "--" + tuMessage);
                return false;
            }
            // The description stays the page's: with iDesc 1 and no html, ##desc## stands alone.
            string dir = Helper2.getTotal(backgroundWorker_Url_Upload, json1Rootobject, cekMin.Checked,
                listSkuRetry, sdata2.deleteListSku, cekSKU_SJM.Checked && !rad_Back.Checked,
                sub.dicSkuNames_Similiar, cekSKU_SJM.Checked && rad_Back.Checked, title,
                "", sub.strDesc, sub.bSJBM_SJ, sub.bDesc_OnlyM, numCha.Value,
                bCekPriceRange, listOldPrice, strVideo, strArea, sub.fl, objtb, rootObjSku,
                skucheckerror, step, step.outid, csvIndex, strTemplateID, cekSKU_Delete_SJ.Checked, "", 1,
                radBInt2.Checked ? 2 : (radBInt1.Checked ? 1 : 0), delMin, delMax, strStartTime);
            if (dir.StartsWith("error:"))
            {
                backgroundWorker_Url_Upload.ReportProgress(100, itemid + "--错误" + dir);
                return false;
            }
            Random random = new Random();
            string out_id = ((char)('A' + random.Next(22))).ToString() + random.Next(10, 90) + random.Next(1, 910);
            dir = dir.Replace("\"id\":-1", "\"id\":" + itemid).Replace("##outid##", "tb-" + parentItemID).Replace("##HH##", out_id).Replace("##XH##", out_id);
            foreach (List<SkuEntity> group in step.skulist_all)
            {
                foreach (SkuEntity sku in group.Where(x => !string.IsNullOrEmpty(x.imagepath)))
                {
                    dir = dir.Replace(sku.imagepath, (sku.fileName_md5 != null && dicSkuImages.ContainsKey(sku.fileName_md5)) ? dicSkuImages[sku.fileName_md5] : "");
                }
            }
            dir = Helper2.UploadImage_Remain(backgroundWorker_Url_Upload, step, dir, desc, wdes, listItemImages, dicSkuImages).Replace("\t", "");
            if (dir.StartsWith("error:"))
            {
                backgroundWorker_Url_Upload.ReportProgress(100, itemid + "--错误" + dir);
                return false;
            }
            string productid = itemid;
            bool b = Helper2.SumitPostData1(dir, step.catid, ref productid, ref tuMessage, "");
            Regex rp = new Regex(@"低于([-+]?[0-9]*\.?[0-9]+)");
            Regex rp1 = new Regex(@"在([-+]?[0-9]*\.?[0-9]+)到([-+]?[0-9]*\.?[0-9]+)之间");
            if (!b && rp.IsMatch(tuMessage))
            {
                delMin = decimal.Parse(rp.Match(tuMessage).Groups[1].Value);
                bRetry = true;
            }
            else if (!b && rp1.IsMatch(tuMessage))
            {
                delMin = decimal.Parse(rp1.Match(tuMessage).Groups[1].Value);
                delMax = decimal.Parse(rp1.Match(tuMessage).Groups[2].Value);
                bRetry = true;
            }
            else if (!b)
            {
                bRetry = tuMessage.Contains("被挤爆了") || tuMessage.Contains("请稍后再试");
            }
            backgroundWorker_Url_Upload.ReportProgress(100, "修正--" + itemid + (b ? "--成功！" : "--错误！" + tuMessage));
            return b;
        }
    }
}
