/*
 * Publishes one collected product once per generated title. It first copies the CSV layout
 * settings, points image paths at the product's local folder and merges any saved per-item edits
 * (extra SKU, price policy, image). Then, for each title, it picks a start time, freight template
 * and video, and skips titles that are already uploaded or similar to listed ones. It also gets
 * the category attribute data from Helper2.getObj, waiting while the service reports it is busy.
 * In CSV mode Helper2.GetImage_Mobile and Helper2.getTotalCSV build rows that are stored in
 * listResult_List; otherwise Helper2.getTotal builds a post body, Helper2.UploadImage fills in the
 * images and Helper2.SumitPostData1 submits it. step_cg is restored from one snapshot for every
 * title, while the attribute lists and listOldPrice are filled on the first title and reused.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;


using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using DraroRo.UC;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Microsoft.Win32;
using DraroRo.Json1;
using LinqToDB.Common;
using System.Drawing.Drawing2D;

namespace DraroRo.UC
{
	/// <summary>
	/// 淘宝类-自动上传-铺货-上传产品
	/// </summary>
	public partial class UC_UploadLB : UserControl
	{
		/// <summary>
		/// 上传产品
		/// </summary>
		/// <param name="bRetry">是否重试</param>
		/// <param name="sub">抓取的产品</param>
		/// <param name="csvindex0">csv抓取格式二模板的下标</param>
		/// <param name="step_cg">已抽取的产品</param>
		/// <param name="iProductCsv">裂变数</param>
		/// <param name="listHistory">搬家记录</param>
		/// <param name="ListItemList">已上架的标题</param>
		/// <param name="listDescList">产品详情模板</param>
		/// <param name="bCekPriceRange">价格区间</param>
		/// <param name="templateidList">模板</param>
		/// <param name="fileHistory">记录文件地址</param>
		/// <param name="Entity_2">组合款的第一个CSV对象</param>
		/// <param name="listEntity_F">组合款除了第一个CSV的所有对象</param>
		/// <param name="skuCombimeConfig">SKU组合配置信息</param>
		/// <param name="strImageAttrCode">组合SKU的组合图片属性</param>
		/// <param name="strPath">组合款的主图地址</param>
		/// <param name="bCombi">是否组合款</param>
		/// <param name="bCSV">是否csv</param>
		public void UploadProduct(
			ref bool bRetry,
			List<DateTime> listTime,
			PInfo sub,
			CsvIndex csvindex0,
			StepTranferEntity step_cg,
			int iProductCsv,
			List<string> listHistory,
			List<string> ListItemList,
			List<string> listDescList,
			bool bCekPriceRange,
			List<DraroRo.JsonTB.TemplageClss> templateidList,
			string fileHistory,
			StepTranferEntity Entity_2,
			List<StepTranferEntity> listEntity_F,
			SkuCombime skuCombimeConfig,
			string strImageAttrCode,
			string strPath,
			bool bCombi,
			bool bCSV = false)
		{
			// Works on a fresh CsvIndex so that price fields overwritten per title never change
			// the caller's csvindex0. The fields are copied one by one, so a field added to
			// CsvIndex stays at its default here unless it is added to this list.
			CsvIndex csvindex = new CsvIndex();
			csvindex.bImg_setdesc = csvindex0.bImg_setdesc;
			csvindex.bImg_settbi = csvindex0.bImg_settbi;
			csvindex.bLink = csvindex0.bLink;
			csvindex.delImg_setdesc_h1 = csvindex0.delImg_setdesc_h1;
			csvindex.delImg_setdesc_h2 = csvindex0.delImg_setdesc_h2;
			csvindex.delImg_settbi = csvindex0.delImg_settbi;
			csvindex.icateProps = csvindex0.icateProps;
			csvindex.iCatid = csvindex0.iCatid;
			csvindex.iDesc = csvindex0.iDesc;
			csvindex.iInputIDs = csvindex0.iInputIDs;
			csvindex.iInputValues = csvindex0.iInputValues;
			csvindex.iLocalCity = csvindex0.iLocalCity;
			csvindex.iLocalState = csvindex0.iLocalState;
			csvindex.iMdesc = csvindex0.iMdesc;
			csvindex.iNum = csvindex0.iNum;
			csvindex.iOut_id = csvindex0.iOut_id;
			csvindex.ipictures = csvindex0.ipictures;
			csvindex.iPrice = csvindex0.iPrice;
			csvindex.ipriceCS = csvindex0.ipriceCS;
			csvindex.ipriceCS_Min = csvindex0.ipriceCS_Min;
			csvindex.ipriceJS = csvindex0.ipriceJS;
			csvindex.ipriceJS_Min = csvindex0.ipriceJS_Min;
			csvindex.ipropAlias = csvindex0.ipropAlias;
			csvindex.iskuProps = csvindex0.iskuProps;
			csvindex.iTitle = csvindex0.iTitle;
			csvindex.ListProductSingleKey = csvindex0.ListProductSingleKey;
			csvindex.ListTitles = csvindex0.ListTitles;
			csvindex.strStartTime = csvindex0.strStartTime;
			csvindex.strStartType = csvindex0.strStartType;
			csvindex.strTimeSpan = csvindex0.strTimeSpan;
			csvindex.textHH = csvindex0.textHH;
			// Resets delMin and delMax to their starting values for this product. A price
			// rejection can later change them, and they are then passed to the body builders for
			// the following titles.
			this.delMin = this.delMin0;
			this.delMax = this.delMax0;
			// The main-image and description-image settings come from the form controls and
			// override the values just copied from csvindex0.
			csvindex.bImg_settbi = this.cekMain.Checked;
			csvindex.delImg_settbi = this.numMain.Value;
			csvindex.bImg_setdesc = this.cekDesc.Checked;
			csvindex.delImg_setdesc_h1 = this.numDescImg_height1.Value;
			csvindex.delImg_setdesc_h2 = this.numDescImg_hight2.Value;
			// This generator picks a freight template per title; RandomOut, created further down,
			// makes the item-code pieces.
			Random random = new Random();
			string strTempID = "";
			string strFreepackageDescription = "";
			// When the product is marked as having no HTML description, its plain-text description
			// is passed to the body builders; otherwise an empty string is passed.
			if (sub.bNoDescHtml)
			{
				strFreepackageDescription = sub.strDescNohtml;
			}
			//*****************价格类型变量
			decimal priceCS = csvindex.ipriceCS;
			decimal priceCS_min = csvindex.ipriceCS_Min;
			decimal priceJS = csvindex.ipriceJS;
			decimal priceJS_Min = csvindex.ipriceJS_Min;
			decimal PriceFactor = numCha.Value;
			// Folder for this product's local files: the path of its .data file with the extension
			// turned into a backslash, e.g. D:\x\123.data becomes D:\x\123\.
			string strFirstImageFilefold = sub.path.Replace(".data", "\\");


			//设置主图
			if (sub.strFirstImg != null && sub.strFirstImg.Count > 0)
			{
				// Any main-image path that contains the item id is redirected into the local
				// folder. The path is split on the item id and the last piece is kept. For
				// example, with itemid 123, C:\old\123\1.jpg splits into C:\old\ and \1.jpg and
				// becomes <folder>123\1.jpg.
				for (int xi = 0; xi < sub.strFirstImg.Count; xi++)
				{
					if (sub.strFirstImg[xi].Contains(step_cg.itemid))
					{
						List<string> listfff = sub.strFirstImg[xi].Split(new string[] { step_cg.itemid }, StringSplitOptions.RemoveEmptyEntries).ToList();
						sub.strFirstImg[xi] = strFirstImageFilefold + step_cg.itemid + listfff[listfff.Count - 1];
					}
				}
			}
			// Same redirection for the second image list, strFiveImg.
			if (sub.strFiveImg != null && sub.strFiveImg.Count > 0)
			{
				for (int xi = 0; xi < sub.strFiveImg.Count; xi++)
				{
					if (sub.strFiveImg[xi].Contains(step_cg.itemid))
					{
						List<string> listfff = sub.strFiveImg[xi].Split(new string[] { step_cg.itemid }, StringSplitOptions.RemoveEmptyEntries).ToList();
						sub.strFiveImg[xi] = strFirstImageFilefold + step_cg.itemid + listfff[listfff.Count - 1];
					}
				}
			}
			//*******替换为本地的形式
			if (listStep2 != null && listStep2.Count > 0 && listStep2.Any(x => x.outid == step_cg.itemid))
			{
				// Copies the saved edits for this item into step_cg; the first listStep2 entry
				// whose outid equals the itemid wins.
				StepTranferEntity en2 = listStep2.First(x => x.outid == step_cg.itemid);
				step_cg.strCCCCode = en2.strCCCCode;
				step_cg.eng = en2.eng;
				step_cg.gy = en2.gy;
				step_cg.strNewSku = en2.strNewSku;
				step_cg.strPricePolicy = en2.strPricePolicy;
				// A value of "-" is left as it is. Any other image path is moved into the local
				// folder like the main images, and it is cleared when no file exists there, so
				// later steps get an empty string instead of a missing file.
				if (step_cg.eng != null && step_cg.eng != "-")
				{
					if (step_cg.eng.Contains(step_cg.itemid))
					{
						List<string> listfff = step_cg.eng.Split(new string[] { step_cg.itemid }, StringSplitOptions.RemoveEmptyEntries).ToList();
						step_cg.eng = strFirstImageFilefold + step_cg.itemid + listfff[listfff.Count - 1];
					}
					if (!File.Exists(step_cg.eng))
					{
						step_cg.eng = "";
					}
				}
				// Any error while parsing the extra-SKU record is swallowed, keeping whatever SKU
				// changes were made before the error.
				try
				{
					if (!string.IsNullOrEmpty(step_cg.strNewSku))
					{
						// The record is URL-decoded as GB2312 and split on 222333, and it is
						// applied only when it has exactly six parts and the sixth is "1". Part 1
						// holds selections separated by 555666, part 2 a new SKU name, part 3 its
						// price and part 4 its stock.
						step_cg.strNewSku = Helper.MyUrlDeCode(step_cg.strNewSku, Encoding.GetEncoding("gb2312"));
						List<string> listSnew = step_cg.strNewSku.Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
						if (listSnew.Count == 6 && listSnew[5] == "1")
						{
							List<string> listtt2 = listSnew[1].Split(new string[] { "555666" }, StringSplitOptions.RemoveEmptyEntries).ToList();
							List<string> attriadd = new List<string>();
							foreach (string sdstr in listtt2)
							{
								// Each selection is split on "-:". The first piece, without the
								// 属性: prefix, is the attribute code, and the last piece is the
								// value name that is compared with the existing SKU names.
								string[] listsdstr = sdstr.Split(new string[] { "-:" }, StringSplitOptions.RemoveEmptyEntries);
								string sku_id2 = listsdstr[listsdstr.Length - 1];
								string sku_attr2 = listsdstr[0].Replace("属性:", "");
								foreach (var v2 in step_cg.skulist_all)
								{
									// For each SKU group whose first entry has this attribute
									// code, the first entry with this value name that is not yet
									// recorded is recorded. If none matches, a text value
									// code:文字-name is added to the group and recorded. attriadd
									// keeps the same value from being recorded twice.
									if (v2[0].attribute.Contains(sku_attr2 + ":"))
									{
										bool b1 = false;
										foreach (var v3 in v2)
										{
											if (v3.skuName == sku_id2 && !attriadd.Contains(v3.attribute))
											{
												attriadd.Add(v3.attribute);
												b1 = true;
												break;
											}
										}
										if (!b1 && !attriadd.Contains(sku_attr2 + ":文字-" + sku_id2))
										{
											v2.Add(new SkuEntity() { attribute = sku_attr2 + ":文字-" + sku_id2, skuName = sku_id2, skuName_Old = sku_id2, name = v2[0].name });
											attriadd.Add( sku_attr2 + ":文字-" + sku_id2);
										}
									}
								}
							}
							// When part 2 is not empty, an entry with attribute 1627207:-9999
							// carrying the new name and price goes into the first group that
							// contains 1627207. It uses pro\newsku.jpg as its image when that file
							// exists.
							if (listSnew[2] != "")
							{
								foreach (var v5 in step_cg.skulist_all)
								{
									if (v5.Any(x => x.attribute.Contains("1627207")))//尺寸属性
									{
										attriadd.Add("1627207:-9999");
										SkuEntity x = new SkuEntity();
										x.attribute = "1627207:-9999";
										x.name = v5[0].name;
										x.skuName = listSnew[2];
										x.skuName_Old = listSnew[2];
										x.price = listSnew[3];
										if (File.Exists(strFirstImageFilefold + step_cg.itemid + "\\pro\\newsku.jpg"))
										{//存在文件，就使用到SKU里图片
											x.imagepath = strFirstImageFilefold + step_cg.itemid + "\\pro\\newsku.jpg";
											x.localimgPagh = strFirstImageFilefold + step_cg.itemid + "\\pro\\newsku.jpg";
											x.fileName_md5 = "newsku.jpg";
										}
										v5.Add(x);
										break;


									}
								}
								// A price row for the recorded values plus the new value is added
								// with the given price and stock, even when no group contained
								// 1627207.
								SkuPrice model = new SkuPrice();
								model.listSkuAttr = attriadd;
								model.num = listSnew[4];
								model.price = listSnew[3];
								model.fixPrice = listSnew[3];
								step_cg.skupriceList.Add(model);
							}

						}
					}
				}
				catch
				{
				}
			}

			//*************sku设销售属性模板,主图上第一张到第五张规范化
			bool bSKU3Item_before = false;
			bool bSKU3Item_back = false;
			// When cekSKU_SJM is checked, rad_Back selects bSKU3Item_back and otherwise
			// bSKU3Item_before is set. At most one is true, and both go to the body builders.
			if (cekSKU_SJM.Checked)
			{
				if (rad_Back.Checked)
				{
					bSKU3Item_back = true;
				}
				else
				{
					bSKU3Item_before = true;
				}
			}
			//***********************Sku三图设模板变量
			Dictionary<string, string> dicAttrNameOld_NameCodeNew_Check = new Dictionary<string, string>();
			Dictionary<string, string> dicValueCodeOld_ValueCodeNew_Check = new Dictionary<string, string>();
			List<string> listAttrNameOld_Check = new List<string>();
			List<string> listAttrNameNew_Check = new List<string>();
			List<string> listPVOld_Check = new List<string>();
			List<string> listSubImg1 = new List<string>();
			List<string> listSubImg2 = new List<string>();
			List<string> listOldPrice = new List<string>();
			var listtitle1 = sub.listTitles;
			// Applies the fixed-price and SKU-deletion settings before the snapshot below is
			// taken, so every title starts with them applied.
			Helper.SetFixPrice(sdata2.priceListSku, sdata2.deleteListSku, step_cg);


			//开始循环
			StepTranferEntity oldstep = Helper.copyStepEntiry(step_cg);
			string skucheckerror = "";
			List<string> listSkuRetry = new List<string>();
			List<string> listHsatml = new List<string>();
			jsonColor2.Rootobject objtb = new jsonColor2.Rootobject();
			Json1.Rootobject json1Rootobject = new Json1.Rootobject();
			List<jsonSku.Rootobject> rootObjSku = new List<jsonSku.Rootobject>();
			List<string> retryList= new List<string>();
			Random RandomOut = new Random();
			// Item codes are one letter from A to V, chosen once per call by shuffling, followed
			// by a number from 10 to 89 and a number from 1 to 909. For example K + 42 + 517 gives
			// K42517.
			List<string> strInput2 = new List<string>() { "A","B","C", "D", "E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V" };
			List<string> strInput3 = strInput2.OrderBy(x => Guid.NewGuid()).ToList();
			string out_id_First = strInput3[0] + RandomOut.Next(10, 90);
			string out_id = out_id_First+RandomOut.Next(1, 910);
			int iPrice = 0;
			// One pass per generated title; a pass either queues a set of CSV rows or submits one
			// listing.
			foreach (string str1 in listtitle1)
			{
				try
				{
					// A price policy record is GB2312 URL-encoded and split on 222333. One with
					// four parts whose first part is "1" replaces both prices and PriceFactor for
					// this title. A number that fails to parse leaves the current values, because
					// the error is ignored.
					if (!string.IsNullOrEmpty(step_cg.strPricePolicy))
					{
						step_cg.strPricePolicy = Helper.MyUrlDeCode(step_cg.strPricePolicy, Encoding.GetEncoding("gb2312"));
						List<string> listSnew = step_cg.strPricePolicy.Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
						if (listSnew.Count == 4 && listSnew[0] == "1")
						{
							 csvindex.ipriceCS =decimal.Parse( listSnew[1]);
							 csvindex.ipriceCS_Min = csvindex.ipriceCS;
							 csvindex.ipriceJS = decimal.Parse(listSnew[2]);
							 csvindex.ipriceJS_Min = csvindex.ipriceJS;
							 PriceFactor = decimal.Parse(listSnew[3]);
						}
					}
				}
				catch
				{
				}
				// Tabs and line breaks are removed before the title is used for the checks, the
				// history and the body.
				string title =str1.Replace("\t","").Replace("\n","").Replace("\r","");
				
				// Every title starts from the snapshot.
				step_cg = Helper.copyStepEntiry(oldstep);
				// For a combined listing the other products' SKUs are merged into that fresh copy
				// each time, because the snapshot was taken before combining.
				if (bCombi)
				{
					step_cg = CombimeSku(step_cg, Entity_2, listEntity_F, skuCombimeConfig, strImageAttrCode, strPath, new Dictionary<string, string>());
				}
				// Start times are handed out round robin; with three times, titles 1 to 4 get
				// times 0, 1, 2 and 0. listTime must not be empty, or indexing it throws.
				if (iPrice >= listTime.Count)
				{
					iPrice = 0;
				}
				csvindex.strStartTime = listTime[iPrice++];
				if (templateidList.Count > 0)
				{
					// A random template supplies the template id and the shipping city and
					// province. The 市 and 省 suffixes are dropped. If the name has a character
					// followed by 族, only the text before that match is kept, e.g. 临夏回族自治州 gives
					// 临夏.
					JsonTB.TemplageClss m1 = templateidList[random.Next(templateidList.Count)];

					strTempID = m1.tempID;
					Regex regex = new Regex(@"(.{1,1})族");
					if (!string.IsNullOrEmpty(m1.city))
					{
						step_cg.localCity = m1.city.Replace("市", "").Replace("省", "");
						if (regex.IsMatch(m1.city))
						{
							string str = regex.Match(m1.city).Value + "";
							List<string> list11 = m1.city.Split(new string[] { str }, StringSplitOptions.RemoveEmptyEntries).ToList();
							step_cg.localCity = list11[0];
						}
					}
					if (!string.IsNullOrEmpty(m1.pro))
					{
						step_cg.localState = m1.pro.Replace("省", "").Replace("市", "");
						if (regex.IsMatch(m1.pro))
						{
							string str = regex.Match(m1.pro).Value + "";
							List<string> list11 = m1.pro.Split(new string[] { str }, StringSplitOptions.RemoveEmptyEntries).ToList();
							step_cg.localState = list11[0];
						}
					}
					// A province containing 新疆 becomes just 新疆. A trailing 自治区 is removed from the
					// province and a trailing 地区 from the city.
					if (step_cg.localState.Contains("新疆"))
					{
						step_cg.localState = "新疆";
					}
					if (step_cg.localState.EndsWith("自治区"))
					{
						step_cg.localState =step_cg.localState.Replace("自治区", "");
					}
					if (step_cg.localCity.EndsWith("地区"))
					{
						step_cg.localCity = step_cg.localCity.Replace("地区", "");
					}
				}
				else
				{
					// Without a template list, Helper.get_add_templateid gives a template id for
					// the product's own location. A result that is not all digits counts as
					// failure and ends the whole call, skipping the remaining titles.
					strTempID = Helper.get_add_templateid(step_cg.localCity, step_cg.localState, cekFHSC.Checked, (int)numFHSC.Value);
					Regex regex22 = new Regex(@"^\d+$");
					if (!regex22.IsMatch(strTempID))
					{
						backgroundWorker_Url_Upload.ReportProgress(100, sub.url+"-"+ step_cg.localCity + "——创建运费模板失败");
						return;
					}
				}
				string videoinfo = "";
				// Picks one video at random among entries with a non-empty value whose key has no
				// colon or ends with :iProductCsv. For example, with iProductCsv 2, keys 888 and
				// 777:2 qualify but 666:3 does not.
				if (dicVideoList.Any(x => (x.Value != "" && !x.Key.Contains(":")) || (x.Value != "" && x.Key.EndsWith(":" + iProductCsv))))
				{
					int i1 = new Random().Next(0, dicVideoList.Where(x => (x.Value != "" && !x.Key.Contains(":")) || (x.Value != "" && x.Key.EndsWith(":" + iProductCsv))).Count());
					int titemp = 0;
					foreach (var xx in dicVideoList.Where(x => (x.Value != "" && !x.Key.Contains(":")) || (x.Value != "" && x.Key.EndsWith(":" + iProductCsv))))
					{
						if (titemp == i1)
						{
							// The JSON fragment uses the value as interactiveId and the part of
							// the key before the colon as videoId.
							videoinfo = "\"imageVideo\":[{\"interactiveId\":" + xx.Value + ",\"videoId\":" + xx.Key.Split(new char[] { ':' }, StringSplitOptions.None)[0] + "}]";
							break;
						}
						titemp += 1;
					}
				}
				// With cekOnSaleTitle checked, ids of on-sale and in-stock items matching this
				// title are collected; any hit skips the title.
				listHsatml.Clear();
				if (cekOnSaleTitle.Checked)
				{
					listHsatml = Helper.getListItemID_OutID("on_sale",title);
					List<string> listHsatml2 = Helper.getListItemID_OutID("in_stock", title);
					if (listHsatml2.Count > 0)
					{
						listHsatml.AddRange(listHsatml2);
					}
				}
				// Skipped titles are only reported: they neither count as success nor set bRetry.
				if (cekStockTitle.Checked && listHistory.Count > 0 && listHistory.Contains(title))
				{
					backgroundWorker_Url_Upload.ReportProgress(100, title+"--已上传过，放弃！");
				}
				else if (listHsatml.Count>0)
				{
					backgroundWorker_Url_Upload.ReportProgress(100, sub.url+title+"——存在相似在线标题:" +Program.Join(listHsatml,"\\"));
				}
				else
				{
					// br is filled from cekBrand1 to cekBrand3 and txtBrand3 and handed to
					// Helper2.getObj.
					brand br = new brand();
					br.b1 = cekBrand1.Checked;
					br.b2 = cekBrand2.Checked;
					br.b3 = cekBrand3.Checked;
					br.s3 = txtBrand3.Text;
					try
					{
						// listOldPrice being empty is the marker for running the attribute lookup,
						// so if getObj leaves it empty the lookup runs again for the next title.
						if (listOldPrice.Count == 0)
						{
							//字典——当前产品相关属性名称垃圾码与新码
							//字典——当前产品相关属性值对应的新码
							//列出当前产品相关属性名称垃圾码
							//列出当前产品相关属性名称的新码
							//列出当前产品相关属性值垃圾码
							//列出当前产品相关属性值的新码
							bool goOn = Helper2.getObj(backgroundWorker_Url_Upload, ref dicAttrNameOld_NameCodeNew_Check, ref dicValueCodeOld_ValueCodeNew_Check, listAttrNameOld_Check, listAttrNameNew_Check, listPVOld_Check, cekSJXH.Checked, cekSJHH.Checked, br, step_cg, step_cg.catid, ref skucheckerror, ref listOldPrice, ref tuMessage, ref objtb, ref rootObjSku, ref retryList, ref listSkuRetry, ref json1Rootobject);
							// A skip notice, a frozen category, a brand error or a missing
							// publishing right ends the whole call at once.
							if (tuMessage.Contains("暂跳过该产品"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "发生错误-" + tuMessage);
								return;
							}
							if (tuMessage == "类目已被冻结")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "发生错误:" + tuMessage);
								return;
							}
							// While the service answers 挤爆了, the call is repeated up to five
							// times, 10 seconds apart. If it is still busy after that, the whole
							// call ends.
							int iwait = 0;
							while (tuMessage == "挤爆了" && iwait < 5)
							{
								iwait++;
								tuMessage = "";
								backgroundWorker_Url_Upload.ReportProgress(100, "访问过快，10秒后恢复...");
								Thread.Sleep(10000);
								goOn = Helper2.getObj(backgroundWorker_Url_Upload, ref dicAttrNameOld_NameCodeNew_Check, ref dicValueCodeOld_ValueCodeNew_Check, listAttrNameOld_Check, listAttrNameNew_Check, listPVOld_Check, cekSJXH.Checked, cekSJHH.Checked, br, step_cg, step_cg.catid, ref skucheckerror, ref listOldPrice, ref tuMessage, ref objtb, ref rootObjSku, ref retryList, ref listSkuRetry, ref json1Rootobject);
							}
							if (tuMessage == "挤爆了")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "发生错误，稍候再试:" + tuMessage);
								return;
							}
							if (tuMessage.StartsWith("error:") &&tuMessage.Contains("品牌"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "发生错误" +tuMessage);
								return;
							}
							if (tuMessage == "您当前账号无发布宝贝权限")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "您当前账号无发布宝贝权限");
								return;
							}
							// Keeps calling getObj while it returns true, and each call gets the
							// same limited busy retry.
							while (goOn)
							{
								goOn = Helper2.getObj(backgroundWorker_Url_Upload, ref dicAttrNameOld_NameCodeNew_Check, ref dicValueCodeOld_ValueCodeNew_Check, listAttrNameOld_Check, listAttrNameNew_Check, listPVOld_Check, cekSJXH.Checked, cekSJHH.Checked, br, step_cg, step_cg.catid, ref skucheckerror, ref listOldPrice, ref tuMessage, ref objtb, ref rootObjSku, ref retryList, ref listSkuRetry, ref json1Rootobject);
								iwait = 0;
								while (tuMessage == "挤爆了" && iwait < 5)
								{
									iwait++;
									tuMessage = "";
									backgroundWorker_Url_Upload.ReportProgress(100, "访问过快，10秒后恢复...");
									Thread.Sleep(10000);
									goOn = Helper2.getObj(backgroundWorker_Url_Upload, ref dicAttrNameOld_NameCodeNew_Check, ref dicValueCodeOld_ValueCodeNew_Check, listAttrNameOld_Check, listAttrNameNew_Check, listPVOld_Check, cekSJXH.Checked, cekSJHH.Checked, br, step_cg, step_cg.catid, ref skucheckerror, ref listOldPrice, ref tuMessage, ref objtb, ref rootObjSku, ref retryList, ref listSkuRetry, ref json1Rootobject);
								}
								if (tuMessage == "挤爆了")
								{
									backgroundWorker_Url_Upload.ReportProgress(100, "发生错误，稍候再试:" + tuMessage);
									return;
								}

							}

							if (tuMessage == "挤爆了")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "发生错误，稍候再试:" + tuMessage);
								return;
							}
							// An error: message from the lookup stops all remaining titles,
							// because break leaves the title loop.
							if (tuMessage.StartsWith("error:"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "错误--"+title+"--" + tuMessage);
								break;
							}
						}
						// Every key of the name dictionary not yet in listAttrNameNew_Check is
						// added there, and its value is added to listPVOld_Check in the same
						// order.
						if (dicAttrNameOld_NameCodeNew_Check.Count > 0)
						{
							foreach (var xxxx in dicAttrNameOld_NameCodeNew_Check)
							{
								if (!listAttrNameNew_Check.Contains(xxxx.Key))
								{
									listAttrNameNew_Check.Add(xxxx.Key);
									listPVOld_Check.Add(xxxx.Value);
								}
							}
						}
						// Working copies, so the per-title shuffle and anything the helpers do to
						// the lists stays out of the caller's lists.
						List<string> glist = new List<string>();
						foreach (string v4 in ListItemList)
						{
							glist.Add(v4);
						}
						List<string> listDesc = new List<string>();
						foreach (string v4 in listDescList)
						{
							listDesc.Add(v4);
						}
						tuMessage = "";
						// rp reads the number after 低于, and rp1 reads the two numbers in 在X到Y之间.
						// Both accept a sign and decimals.
						Regex rp = new Regex(@"低于([-+]?[0-9]*\.?[0-9]+)");
						Regex rp1 = new Regex(@"在([-+]?[0-9]*\.?[0-9]+)到([-+]?[0-9]*\.?[0-9]+)之间");
						List<string> image_sj = new List<string>();
						// With bMainImg_Sku_type1 set, the SKU image paths of the other products
						// in a combined listing are collected in random order and passed on as
						// image_sj.
						if (sdata2 != null && sdata2.bMainImg_Sku_type1)
						{
							//处理图片对象
							if (listEntity_F != null && listEntity_F.Count > 0)
							{
								foreach (var v1 in listEntity_F)
								{
									foreach (var v2 in v1.skulist_all)
									{
										foreach (var v3 in v2)
										{
											if (!string.IsNullOrEmpty( v3.imagepath) )
											{
												image_sj.Add(v3.imagepath);
											}
										}
									}
								}
							}
							image_sj = image_sj.OrderBy(x => Guid.NewGuid()).ToList();
						}

						// CSV mode: rows are built and kept locally, and nothing is posted.
						if (bCSV)
						{
							// The shuffled order is stored back in listVideo, so each title sees a
							// new order. The first entry matching this fission index, or having no
							// index, is looked up in listCItemVideo and written as
							// Values:{guid}:RImg;.
							listVideo = listVideo.OrderBy(x => Guid.NewGuid()).ToList();
							List<string> tempListV = listVideo.FindAll(x => x.EndsWith(":" + iProductCsv) || !x.Contains(":"));
							string strVideo = "";
							if (tempListV.Count > 0)
							{
								cItem cItem = listCItemVideo.First(x => x.Values == tempListV[0] || (tempListV[0].Contains(":") && x.Values + ":" + iProductCsv == tempListV[0]));
								strVideo = cItem.Values + ":{" + Guid.NewGuid() + "}" + ":" + cItem.RImg + ";";
							}
							List<string> listDesig1 = new List<string>();
							List<string> listDesig2 = new List<string>();
							List<string> listDesig3 = new List<string>();
							FileInfo fileinfo1 = new FileInfo(strPath_CSVFile);
							string error = "";
							// glist is reshuffled per title before GetImage_Mobile fills the three
							// lists that getTotalCSV uses.
							glist = glist.OrderBy(x => Guid.NewGuid()).ToList();
							Helper2.GetImage_Mobile(backgroundWorker_Url_Upload, csvindex, image_sj, step_cg,
								sub.iDesc, glist, listDesc,
								sub.strFirstImg, sub.strFiveImg,
								listSubImg1, listSubImg2, cekDescImageSUIJI.Checked, cekDesc_Delete_SJ.Checked,
								 ref listDesig1, ref listDesig2, ref listDesig3, ref error);
							// An error: from the image step stops all remaining titles.
							if (error.StartsWith("error:"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "产生错误" + error);
								break;
							}
							
							
							// The radBInt choice is passed as 2, 1 or 0, together with the current
							// delMin and delMax.
							List<string> listresult = Helper2.getTotalCSV(backgroundWorker_Url_Upload, json1Rootobject, cekMin.Checked,
								listDesig2,
								listDesig3,
								listDesig1,
								strVideo,
								listAttrNameOld_Check, listAttrNameNew_Check, listPVOld_Check,
								strPath_CSVFile.Replace(".csv","") +"\\",
								sdata2.deleteListSku, bSKU3Item_before,
								sub.dicSkuNames_Similiar, bSKU3Item_back, title,
								strFreepackageDescription, sub.iDesc, sub.strDesc,
								sub.bSJBM_SJ, sub.bDesc_OnlyM, PriceFactor, bCekPriceRange,
								listOldPrice, videoinfo, strArea,
								sub.fl, objtb, rootObjSku,
								skucheckerror, step_cg, step_cg.outid, csvindex,
								strTempID, cekSKU_Delete_SJ.Checked, ref error,"",radBInt2.Checked?2:(radBInt1.Checked?1:0),delMin, delMax,listSkuRetry, bWaitRemain);
							// An error from building the rows stops all remaining titles.
							if (error.Contains("error:"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "产生错误"+error);
								break;
							}
							string outid_logo3 = "";
							// Combined item code: with iSJHH 1 it is strHH without line breaks.
							// Otherwise it is tb-outid, each other item id after a dash, then
							// _priceText, e.g. tb-100-200-300_9.9. bSJBM_SJ appends a random code
							// directly.
							if (bCombi)
							{
								string strace = "";

								foreach (StepTranferEntity xr2 in listEntity_F)
								{
									strace = strace + "-" + xr2.itemid;
								}
								switch (sub.iSJHH)
								{
									case 0:
										outid_logo3 ="tb-"+step_cg.outid+strace+"_" + step_cg.priceText; break;
									case 1:
										outid_logo3 = sub.strHH.Replace("\r", "").Replace("\n", "").Replace("\t", ""); break;
									default:
										outid_logo3 = "tb-" + step_cg.outid + strace + "_" + step_cg.priceText; break;
								}
								if (sub.bSJBM_SJ)
								{
									string strInput = strInput3[0] + RandomOut.Next(10, 90);
									out_id = strInput + RandomOut.Next(1, 910);
									outid_logo3 = outid_logo3 + out_id;
								}
								try
								{
									// Cuts two characters at a time until Helper.GetRealLength is
									// at most 64; an exception during trimming is ignored.
									while (Helper.GetRealLength(outid_logo3) > 64)
									{
										outid_logo3 =outid_logo3.Substring(0, outid_logo3.Length - 2);
									}
								}
								catch
								{

								}
							}
							else
							{
								switch (sub.iSJHH)
								{
									case 0:
										outid_logo3 = "tb-" + step_cg.outid+"_" + step_cg.priceText; break;
									case 1:
										outid_logo3 = sub.strHH.Replace("\r", "").Replace("\n", "").Replace("\t", ""); break;
									default:
										outid_logo3 ="tb-" + step_cg.outid + "_" + step_cg.priceText; break;
								}
								// Single item code: tb-outid_priceText unless iSJHH is 1. bSJBM_SJ
								// appends _ and a random code such as _K42517.
								if (sub.bSJBM_SJ)
								{
									
									
									string strInput = strInput3[0] + RandomOut.Next(10, 90);
									out_id = strInput + RandomOut.Next(1, 910);
									outid_logo3 = outid_logo3 + "_" +out_id;
								}
							}
							// With bWaitRemain the code is always re-tb-outid, whatever was built
							// above.
							if (bWaitRemain)
							{
								outid_logo3 = "re-"+"tb-" + step_cg.outid;
							}
							// A code still longer than 64 by GetRealLength is cut to its first 63
							// characters.
							if (Helper.GetRealLength(outid_logo3) > 64)
							{
								outid_logo3 = outid_logo3.Substring(0, Math.Min(63, outid_logo3.Length));
							}
							// Fresh random codes for ##HH## and ##XH##; both use the same per-call
							// letter.
							string strInput1 = strInput3[0] + RandomOut.Next(10, 90);
							out_id = strInput1 + RandomOut.Next(1, 910);
							string out_id3 = strInput3[0] + RandomOut.Next(10, 90);
							out_id3 = out_id3+ RandomOut.Next(1, 910);
							
							// The placeholders are filled in every row. The rows are then queued
							// in listResult_List, and the title counts as a success without any
							// upload.
							for (int bb1 = 0; bb1 < listresult.Count; bb1++)
							{
								listresult[bb1] = listresult[bb1].Replace("##outid##", outid_logo3).Replace("##HH##", out_id).Replace("##XH##", out_id3);

							}

							listResult_List.Add(listresult);
							
							
							
							backgroundWorker_Url_Upload.ReportProgress(100, "添加-" +title + "成功...");
							// A cancellation request ends the call after this title's rows are
							// stored.
							if (backgroundWorker_Url_Upload.CancellationPending)
							{
								return;
							}
							iSuccessCount++;
						}

						else
						{
							// Upload mode. With bWaitRemain, bDesc_OnlyM is turned off on sub
							// itself, so it stays off for later titles as well.
							if (bWaitRemain)
							{
								sub.bDesc_OnlyM = false;
							}
							// getTotal builds the post body with ##outid##, ##HH## and ##XH##
							// placeholders and receives PriceFactor as the price factor.
							string dir = Helper2.getTotal(backgroundWorker_Url_Upload, json1Rootobject, cekMin.Checked,
								listSkuRetry, sdata2.deleteListSku, bSKU3Item_before,
								sub.dicSkuNames_Similiar, bSKU3Item_back, title,
								strFreepackageDescription, sub.strDesc,
								sub.bSJBM_SJ, sub.bDesc_OnlyM, PriceFactor,
								bCekPriceRange, listOldPrice, videoinfo, strArea,
								sub.fl, objtb, rootObjSku,
								skucheckerror, step_cg, step_cg.outid, csvindex,
								strTempID, cekSKU_Delete_SJ.Checked,"",sub.iDesc,
								radBInt2.Checked ? 2 : (radBInt1.Checked ? 1 : 0),
								delMin, delMax,"");
							// If tuMessage now starts with error, all remaining titles stop.
							if (tuMessage.StartsWith("error"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "错误" + tuMessage);
								break;
							}
							string outid_logo1 = "";
							// Same code rules as in CSV mode, except that the combined code joins
							// the random code with _ and the single code appends it directly. The
							// re-tb- code and the 63-character cut are not applied here.
							if (bCombi)
							{
								string strace = "";
								
								foreach (StepTranferEntity xr2 in listEntity_F)
								{
									strace = strace + "-" + xr2.itemid;
								}
								switch (sub.iSJHH)
								{
									case 0:
										outid_logo1 = "tb-" + step_cg.outid + strace + "_" + step_cg.priceText; break;
									case 1:
										outid_logo1 = sub.strHH.Replace("\r", "").Replace("\n", "").Replace("\t", ""); break;
									default:
										outid_logo1 = "tb-" + step_cg.outid + strace + "_" + step_cg.priceText; break;
								}
								if (sub.bSJBM_SJ)
								{
									string strInput = strInput3[0] + RandomOut.Next(10, 90);
									out_id = strInput + RandomOut.Next(1, 910);
									outid_logo1 = outid_logo1+ "_" + out_id;
								}
								try
								{
									while (Helper.GetRealLength(outid_logo1) >64)
									{
										outid_logo1 =outid_logo1.Substring(0, outid_logo1.Length-2);
									}
								}
								catch
								{

								}
							}
							else
							{
								switch (sub.iSJHH)
								{
									case 0:
										outid_logo1 ="tb-" + step_cg.outid + "_" + step_cg.priceText; break;
									case 1:
										outid_logo1 = sub.strHH.Replace("\r", "").Replace("\n", "").Replace("\t", ""); break;
									default:
										outid_logo1 = "tb-" + step_cg.outid + "_" + step_cg.priceText; break;
								}
								if (sub.bSJBM_SJ)
								{
									string strInput = strInput3[0] + RandomOut.Next(10, 90);
									out_id = strInput + RandomOut.Next(1, 910);
									outid_logo1 = outid_logo1+  out_id;
								}
							}
							// Each placeholder is filled, and ##HH## and ##XH## get two separate
							// random codes.
							dir = dir.Replace("##outid##", outid_logo1);
							string strInput_1 = strInput3[0] + RandomOut.Next(10, 90);
							out_id = strInput_1 + RandomOut.Next(1, 910);
							dir = dir.Replace("##HH##", out_id);
							string strInput_2 = strInput3[0] + RandomOut.Next(10, 90);
							out_id = strInput_2 + RandomOut.Next(1, 910);
							dir = dir.Replace("##XH##", out_id);
							
							tuMessage = "";
							// UploadImage returns the body with the images in place. It can also
							// return an error: text, 容量不足, 重新登录 or cancel, which are checked
							// below.
							dir = Helper2.UploadImage(csvindex, image_sj, backgroundWorker_Url_Upload, step_cg, dir,
								(int)numThread.Value,
								step_cg.catid, sub.iDesc, glist,
								listDesc, sub.strFirstImg, sub.strFiveImg,
								listSubImg1, listSubImg2, cekDescImageSUIJI.Checked, cekDesc_Delete_SJ.Checked
								);
							if (dir.StartsWith("error:"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "错误" + dir);
								break;
							}

							// All SKU image paths, the paths splitImage finds for this item, and
							// all tabs are removed from the body before it is posted.
							List<string> image = new List<string>();
							foreach (var v1 in step_cg.skulist_all)
							{
								foreach (var v2 in v1)
								{
										if(!string.IsNullOrEmpty(v2.imagepath))
									{
										image.Add(v2.imagepath);
									}
								}
							}
							foreach (string str2 in image)
							{
								dir = dir.Replace(str2, "");
							}
							List<string> ls1 =Helper2.splitImage(dir,step_cg.itemid);
							if (ls1.Count > 0) {
								foreach (string str3 in ls1)
								{
									dir = dir.Replace(str3, "");
								}
							}
							dir = dir.Replace("\t", "");

							// Each of the following outcomes stops all remaining titles.
							if (dir.StartsWith("error:"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "错误" + dir);
								break;
							}

							if (tuMessage.StartsWith("error"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "错误" + tuMessage);
								break;

							}
							if (dir == "容量不足")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "图片空间容量不足！");
								break;
							}
							if (dir == "重新登录")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "重新登录！");
								break;
							}
							if (dir == "cancel")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "取消上传！");
								break;
							}
							string productid1 = "";

							// Posts the body for the category. It returns true on success, puts
							// the new id in productid1 and the server's message in tuMessage.
							bool b = Helper2.SumitPostData1(
								dir, step_cg.catid,
								ref productid1, ref tuMessage, "");
							if (tuMessage == "重新登录")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "登录已过期，请重新登录店铺！");
								break;
							}
							if (!b&&tuMessage.Contains("安全验证失败"))
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "当前账号需要手机安全验证，请登录千牛后台商品编辑界面接收验证码验证通过后，再进行操作！");
								break;
							}
							if (dir == "cancel")
							{
								backgroundWorker_Url_Upload.ReportProgress(100, "取消上传！");
								break;
							}
							// A minimum-price rejection such as 低于5.5 sets delMin to 5.5, and the
							// next title is built with it. bRetry tells the caller a retry is
							// worthwhile. continue skips the reset at the end of the pass, and the
							// next pass restores step_cg from the snapshot anyway.
							if (!b && rp.IsMatch(tuMessage))
							{
								delMin = decimal.Parse(rp.Match(tuMessage).Groups[1].Value);
								backgroundWorker_Url_Upload.ReportProgress(100, "类目要求最低价格为:" + delMin + "，从下一标题开始");
								bRetry = true;
								continue;

							}
							else if (!b && rp1.IsMatch(tuMessage))
							{
								// A range rejection such as 在0.5到2之间 sets delMin to 0.5 and delMax
								// to 2 for the following titles.
								delMin = decimal.Parse(rp1.Match(tuMessage).Groups[1].Value);
								delMax = decimal.Parse(rp1.Match(tuMessage).Groups[2].Value);
								backgroundWorker_Url_Upload.ReportProgress(100, "类目要求最小SKU价格与最大SKU价格比例为" + delMin + "比" + delMax + "，从下一标题开始");

								bRetry = true;
								continue;

							}
							else if (b)
							{
								
								// A success saves the item's old prices once per item in
								// dicSuccessList. Every entry is re-encoded as key#####prices
								// (joined by 555666) followed by 222333, and the source data is
								// rewritten to txtPath as JSON.
								iSuccessCount++;
								backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" +title + "--成功！id=" + productid1);
								if (sdata2.txtPath != null && !sdata2.dicSuccessList.ContainsKey(step_cg.itemid))
								{
									sdata2.dicSuccessList.Add(step_cg.itemid, listOldPrice);

									string strSuccessTemp = "";
									foreach (var v in sdata2.dicSuccessList)
									{
										strSuccessTemp = strSuccessTemp + v.Key + "#####" + Program.Join(v.Value, "555666") + "222333";
									}
									sdata2.successTempList = Helper.MyUrlEnCode(strSuccessTemp);
									using (StreamWriter sw = new StreamWriter(sdata2.txtPath, false, Encoding.UTF8))
									{
										sw.Write(Helper2.removeReg(JsonHelper.ObjectToJson<SourceData>(sdata2)));
									}
								}
								try
								{
									// The title joins the history only when the history file
									// already exists. The file is then rewritten with all titles
									// joined by @@, and write errors are ignored.
									if (File.Exists(fileHistory))
									{
										listHistory.Add(title);
										using (StreamWriter sw1 = new StreamWriter(fileHistory))
										{
											sw1.Write(Program.Join(listHistory, "@@"));
										}
									}
								}
								catch
								{

								}
							}


							else
							{
								// On a white-background rejection the body is flattened to one
								// line. The first ,{"id":...,"url":...} image entry (one that is
								// not first in its list) is removed, and the body is posted once
								// more.
								if (tuMessage.Contains("白底图") || tuMessage.Contains("白底规范") )
								{
									dir = dir.Replace("\r", "").Replace("\n", "");
									Regex reThirdImage = new Regex(@",\{""id"":""(\d+)"",""url"":""(.((?!"").){0,100})""\}");

									dir = reThirdImage.Replace(dir, "", 1);
									b = Helper2.SumitPostData1(
									dir, step_cg.catid,
									ref productid1, ref tuMessage, "");
									if (b)
									{
										iSuccessCount++;
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--成功！-第五张非白底图,只传四张主图-id=" + productid1);
									}
									else
									{
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--错误！" + tuMessage);
									}

								}
								else if (tuMessage.Contains("被挤爆了") || tuMessage.Contains("请稍后再试"))
								{
									// Busy answers are retried every 10 seconds without a limit.
									// tuMessage is cleared before each post, so the loop goes on
									// only while the new post reports busy again.
									while (tuMessage.Contains("被挤爆了") || tuMessage.Contains("请稍后再试"))
									{
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--"+title+"--上传频率受限！等10秒后传...");
										Thread.Sleep(10000);
										if (tuMessage.Contains("被挤爆了") || tuMessage.Contains("请稍后再试"))
										{
											tuMessage = "";
										}
										b = Helper2.SumitPostData1(
											dir, step_cg.catid,
											ref productid1, ref tuMessage, "");
									}
									if (b)
									{
										iSuccessCount++;
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--10秒等待后已上传成功...id=" + productid1);
									}
									else
									{
										if (tuMessage.Contains("安全验证失败"))
										{
											tuMessage = "安全验证失败catid="+step_cg.catid;
										}
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--错误！" + tuMessage);
									}




								}
								else
								{
									// Unpaired SKU values stop all remaining titles; other errors
									// are reported and the next title is tried.
									if (tuMessage.Contains("SKU中的销售属性值必须成对填写"))
									{
										backgroundWorker_Url_Upload.ReportProgress(100, "错误！"+step_cg.itemid+"--上家SKU属性值缺失，需补全销售属性！");
										break;
									}
									if (tuMessage.Contains("安全验证失败"))
									{
										tuMessage = "安全验证失败catid=" + step_cg.catid;
									}
									else if (tuMessage.Contains("您本次的操作码"))
									{
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--错误！" + tuMessage);
									}
									else
									{
										backgroundWorker_Url_Upload.ReportProgress(100, "裂变--" + title + "--错误！" + tuMessage);
									}
								}
							}
						}
						// Restores the snapshot and the original prices so the next title starts
						// from the same state.
						step_cg = Helper.copyStepEntiry(oldstep);
						csvindex.ipriceCS = priceCS;
						csvindex.ipriceCS_Min = priceCS_min;
						csvindex.ipriceJS = priceJS;
						csvindex.ipriceJS_Min = priceJS_Min;
					}
					catch (Exception e)
					{
						// An exception in one title is reported with the URL, the last message and
						// the stack trace, and the loop goes on with the next title.
						backgroundWorker_Url_Upload.ReportProgress(100, sub.url + "——" +tuMessage + e.StackTrace + e);
					}
				}
			}

			// Short pause after all titles, before control returns to the caller.
			Thread.Sleep(1000);
		}
	}
}
