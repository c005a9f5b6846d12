/*
 * Builds one bulk-upload spreadsheet row for a product and appends its cells to the caller's
 * listResult, returning "OK", an empty string, or error text. It picks and orders the main images
 * and copies each one into path under a new GUID name with a ".tbi" extension. It turns the
 * grouped SKU attributes into aliases, sale-property strings and a cartesian set of variant
 * combinations, then prices each combination with the csvIndex markups and one of the bPriceCek
 * rules. Next it builds the desktop HTML description and the mobile description from image folders
 * or caller text. The caller's listFirst_Used and listFive_Used carry image rotation across calls,
 * and bgWW_Pic.CancellationPending is checked between stages so that a cancel returns an empty
 * string.
 */
#undef NONULL
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Web.Script.Serialization;
using DraroRo;
using DraroRo.tb;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Diagnostics;
using Newtonsoft.Json;

public static partial class Helper
{
	#region 上传产品(转换HTML不带属性,截止2020.3.24,还在用)

	#region 上传产品(转换HTML不上属性)
	public static string LB_1688_Step2_end_upload_Json_FromUrl_JX4_CSV(List<string> priceListSku, List<string> lSubImg, bool bMain_SkuImg, bool bSaveInt, string strArea, string strV, string fl, int iHH, string strHH, string strNoHtml, string path, List<string> listFirst_Used, List<string> listFive_Used, ref List<string> listResult, string tempID, List<Sku_Name_Similar> listSku_Similar, bool bOtherBrand, List<SubProp_Item> listSubItem, DraroRo.tb.Rootobject tobj, StepTranferEntity StepTranfer, List<string> listAttr, CsvIndex csvIndex, int bPP, bool bHH, string strGroupName, bool bFourImg, ref string tuMessage, List<string> listItemImages, bool bMDesc, Dictionary<string, string> dicLocal_Remote, string filePath, int bNoDesc = 1, string strDesc = "", bool bLXFiveImage = false, bool bDesc_Delete_SJ = false, bool bSJMB_SJ = false, bool bDesc_OnlyM = false, bool bSKU_Delete_SJ = false, decimal iPriceJJ = decimal.Zero, List<string> pstrFirstImg = null, List<string> pstrFiveImg = null, int bPriceCek = 0)
	{
		try
		{
			// Copied images are named by appending a GUID straight onto path, with no separator
			// added, so path must already end with a directory separator for the files to land
			// inside it.
			if (!Directory.Exists(path))
			{

				Directory.CreateDirectory(path);
			}
			List<string> skusArr = new List<string>();
			List<string> inputPids = new List<string>();
			List<string> saleProp = new List<string>();
			List<string> skuPrice_sku = new List<string>();
			List<string> picFlags = new List<string>();
			List<string> picList = new List<string>();
			List<string> skuPrice_Temp = new List<string>();
			List<string> listAlias = new List<string>();
			List<string> saleProp_Temp = new List<string>();

			// The random product code is one letter from A–V followed by a number from 10 to 89,
			// for example "K42". strID adds a dash and a number from 1 to 909, as in "K42-517",
			// and replaces ##HH## placeholders later on.
			Random rd1 = new Random();
			List<string> priceListLetter1 = new List<string>();
			priceListLetter1.Add("A");
			priceListLetter1.Add("B");
			priceListLetter1.Add("C");
			priceListLetter1.Add("D");
			priceListLetter1.Add("E");
			priceListLetter1.Add("F");
			priceListLetter1.Add("G");
			priceListLetter1.Add("H");
			priceListLetter1.Add("I");
			priceListLetter1.Add("J");
			priceListLetter1.Add("K");
			priceListLetter1.Add("L");
			priceListLetter1.Add("M");
			priceListLetter1.Add("N");
			priceListLetter1.Add("O");
			priceListLetter1.Add("P");
			priceListLetter1.Add("Q");
			priceListLetter1.Add("R");
			priceListLetter1.Add("S");
			priceListLetter1.Add("T");
			priceListLetter1.Add("U");
			priceListLetter1.Add("V");
			// Sorting by fresh GUIDs shuffles the letters, and taking the first item picks one at
			// random.
			string strTemp1 = priceListLetter1.OrderBy(x => Guid.NewGuid()).ToList<string>()[0];
			int ipp = rd1.Next(10, 90);
			string id = strTemp1 + ipp.ToString();

			string strID = id + "-" + rd1.Next(1, 910).ToString();

			string r = "";
			#region 设定单品首图
			//加入,添加图片方法
			strCCGroupName = "";
			listCC.Clear();
			string sFirst = "";
			//pstrFirstImg
			List<string> listItemImages_Temp = pstrFirstImg == null ? null : pstrFirstImg.ToArray().ToList<string>();
			// The first image is drawn at random from pstrFirstImg while skipping anything already
			// in the caller's listFirst_Used. Once every candidate has been used, the list is
			// cleared and the rotation starts over. This step requires StepTranfer.itemimages to
			// be non-empty.
			if (listItemImages_Temp != null && StepTranfer.itemimages.Count > 0 && listItemImages_Temp.Count != 0)
			{
				listItemImages_Temp = pstrFirstImg.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
				if (listItemImages_Temp == null || listItemImages_Temp.Count == 0)
				{
					listFirst_Used.Clear();
					listItemImages_Temp = pstrFirstImg.Where(x => !listFirst_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
				}
				if (listItemImages_Temp[0] != "")
				{
					sFirst = listItemImages_Temp[0];
					listFirst_Used.Add(sFirst);
				}
			}
			string sFif = "";
			//pstrFiveImg
			List<string> listItemImages_Temp1 = pstrFiveImg == null ? null : pstrFiveImg.ToArray().ToList<string>();
			// The fifth-slot image is drawn the same way, but only when the item has more than two
			// images. Only listFive_Used is consulted here.
			if (listItemImages_Temp1 != null && StepTranfer.itemimages.Count > 2 && listItemImages_Temp1.Count != 0)
			{
				listItemImages_Temp1 = listItemImages_Temp1.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
				if (listItemImages_Temp1 == null || listItemImages_Temp1.Count == 0)
				{
					listFive_Used.Clear();
					listItemImages_Temp1 = pstrFiveImg.Where(x => !listFive_Used.Contains(x)).OrderBy(x => Guid.NewGuid()).ToList();
				}
				if (listItemImages_Temp1[0] != "")
				{
					sFif = listItemImages_Temp1[0];
					listFive_Used.Add(sFif);
				}
			}
			// Up to ten other item images, shuffled, with both chosen images excluded so that
			// neither appears twice.
			List<string> listMainImages = StepTranfer.itemimages.Where(x => x != sFirst && x != sFif).OrderBy(x => Guid.NewGuid()).Take(10).ToList();
			// sFirst always takes index 0.
			if (sFirst != "")
			{
				if (listMainImages.Count == 0)
				{
					listMainImages.Add(sFirst);
				}
				else
				{
					listMainImages.Insert(0, sFirst);
				}
			}
			// sFif goes to index 4 when there are already five or more images, replacing whatever
			// was there, and is appended otherwise. With seven images, for example, the original
			// fifth one is dropped.
			if (sFif != "")
			{
				if (listMainImages.Count < 2)
				{
					listMainImages.Add(sFif);
				}
				else if (listMainImages.Count < 5)
				{
					listMainImages.Add(sFif);
				}
				else
				{
					listMainImages[4] = sFif;
				}
			}
			#endregion

			#region 改价
			// Random price jitter. iPriceJJ is scaled to cents, and the parity of a random number
			// picks the sign. For example, 0.5 becomes 50; an even roll then gives -ra.Next(50),
			// say -23, so -0.23 is added to both ipriceJS and ipriceJS_Min, which are mutated on
			// the caller's csvIndex.
			if (iPriceJJ != decimal.Zero)
			{
				iPriceJJ = iPriceJJ * 100;
				Random ra = new Random();
				decimal ss = ra.Next(100);
				if (ss % 2 == 0)
				{
					ss = -1 * ra.Next((int)iPriceJJ);
				}
				else
				{
					ss = ra.Next((int)iPriceJJ);
				}
				csvIndex.ipriceJS = csvIndex.ipriceJS + (ss / 100);
				csvIndex.ipriceJS_Min = csvIndex.ipriceJS_Min + (ss / 100);
			}
			#endregion


			#region  初始化
			List<string> listRR = new List<string>();
			// When bDesc_Delete_SJ is set, listRR receives images from GetRandomList, and any
			// image in it is skipped when the descriptions are built.
			if (bDesc_Delete_SJ)
			{
				listRR = GetRandomList(2, listItemImages);//随机获取主图个数,获取个数可以设置,比如-2 
			}
			#endregion
			#region  初始化
			List<string> listSRR = new List<string>();
			// Collects every distinct SKU attribute across all groups. When bSKU_Delete_SJ is set,
			// GetRandomList picks entries into listSRR, and the SKU loop skips those attributes
			// entirely.
			if (bSKU_Delete_SJ)
			{
				//获取所有的属性
				List<string> sSKUs_Has = new List<string>();
				if (StepTranfer.skulist_all != null)
				{
					foreach (var skuList in StepTranfer.skulist_all)
					{
						foreach (var subSku in skuList)
						{
							if (!sSKUs_Has.Any(x => x == subSku.attribute))
							{
								sSKUs_Has.Add(subSku.attribute);
							}
						}
					}
				}
				listSRR = GetRandomList(1, sSKUs_Has);
			}
			#endregion

			#region  获取描述尾端随机代码
			string strWDescEnd = "";
			// When bSJMB_SJ is set, a four-character GetRandomString result is appended to the
			// outer id column ta2.
			if (bSJMB_SJ)
			{
				strWDescEnd = GetRandomString(4, false, true, true, false, "");
			}
			#endregion
			string res = "";



			// The trailing description fragment is a white span holding a new GUID, and it is kept
			// only when bDesc_OnlyM is set. csvIndex.bLink replaces it with an anchor to the
			// source item page built from StepTranfer.itemid. Quotes are doubled because the text
			// goes into a quoted CSV cell.
			string strF_Desc = "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>";
			if (!bDesc_OnlyM)
			{
				strF_Desc = "";
			}
			if (csvIndex.bLink)
			{
				try
				{
					strF_Desc = "<a target=_blank href=\"\"https://item.taobao.com/item.htm?id="
						+ StepTranfer.itemid + "\"\">" + "<span style=\\\"color:#ffffff;\\\">" + Guid.NewGuid() + "</span>" + "</a>";
				}
				catch (Exception)
				{

				}
			}
			Dictionary<string, string> dicSkuQUALITY = new Dictionary<string, string>();//属性名与对应sku数量键值对
			var strTempTime = csvIndex.strStartTime;
			var strTempTimeSpan = csvIndex.strTimeSpan;
			#region  获取随机数列表
			List<int> listIndex = new List<int>();
			for (int i = 10; i < 999; i++)
			{
				listIndex.Add(i);
			}
			#endregion

			try
			{
				Dictionary<string, List<KeyValuePair<string, string>>> skulist_one = new Dictionary<string, List<KeyValuePair<string, string>>>();
				var skulist_two = StepTranfer.attributteList;
				string gettitle = StepTranfer.title;
				string getstrDesc = StepTranfer.desc;
				List<string> lImages = listMainImages;
				var lColors = StepTranfer.colorlist;
				string strOutID = StepTranfer.outid;
				// Nothing is built for an empty title, and the method then returns an empty r.
				if (gettitle != "")
				{
					Regex reg = new Regex("TB(.[^/]{1,50}).jpg");

					List<string> itemImgList = new List<string>();
					List<string> colorImgList = new List<string>();


					// Caps the main images at five, or at four when bFourImg is set.
					int iMaxImg = 5;
					if (bFourImg)
					{
						iMaxImg = 4;
					}
					#region  设置方位图片
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					int iImg = 0;
					foreach (string img in lImages)
					{
						string imgPath = img;
						// With bMain_SkuImg, the first main image is composed with lSubImg[0]
						// through ImageHelper.SavePropImg. The composite is saved beside the
						// original with a timestamp and "tempi" suffix, and that file is used in
						// place of the original. This requires at least one SKU image path and one
						// lSubImg entry; any failure silently keeps the original image.
						if (bMain_SkuImg && iImg == 0)
						{
							try
							{
								List<string> listSkuImg = new List<string>();
								foreach (var skuList in StepTranfer.skulist_all)
								{
									foreach (var subSku in skuList)
									{
										if (!string.IsNullOrEmpty(subSku.imagepath))
										{
											listSkuImg.Add(subSku.imagepath);
										}
									}
								}
								if (listSkuImg.Count > 0 && lSubImg.Count > 0)
								{
									listSkuImg = listSkuImg.OrderBy(x => Guid.NewGuid()).ToList();
									using (Bitmap bmpSrc = new Bitmap(imgPath))
									using (Bitmap bmpSub = new Bitmap(lSubImg[0]))
									using (Bitmap bmpMain = DraroRo.ImageHelper.SavePropImg(bmpSrc, bmpSub, 0, 0, "赠", "", "1"))
									{
										string tempPath = imgPath + GetTimeStamp(DateTime.Now) + "tempi";
										bmpMain.Save(tempPath);
										imgPath = tempPath;
									}
								}
							}
							catch
							{
							}
						}
						if (iImg >= iMaxImg)
						{
							break;
						}
						// A missing file is skipped without using up a slot, because iImg grows
						// only after a successful copy. iImg is also the position written into
						// each picList entry, formatted as "id:1:position:|;", and each entry is
						// paired with a "2;" in picFlags.
						if (imgPath != "" && new FileInfo(imgPath).Exists)
						{
							picFlags.Add("2;");
							string picId = Guid.NewGuid().ToString();
							File.Copy(imgPath, path + picId + ".tbi");
							if (File.Exists(path + picId + ".tbi"))
							{
								picList.Add(picId + ":1:" + iImg + ":|;");
								iImg++;
							}
						}
					}
					#endregion


					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					List<string> first_SaleProp = new List<string>();

					List<List<string>> liSku = new List<List<string>>();
					if (StepTranfer.skulist_all != null)
					{
						List<string> lSkuHas = new List<string>();

						// Each skulist_all entry is one property group. o3 holds that group's
						// distinct attributes and becomes one dimension of the combination
						// product; skusArr collects every attribute for the output cell.
						foreach (var skuList in StepTranfer.skulist_all)
						{
							List<string> o3 = new List<string>();//已经存在的
							List<string> skuedText = new List<string>();
							List<string> skuedX = new List<string>();
							string cs = "";


							foreach (var subSku in skuList)
							{
								// A SKU with remarks uses skuName2 as its name, and its attribute
								// plus remarks are recorded in skuPrice_sku.
								if (!string.IsNullOrEmpty(subSku.remarks))
								{
									subSku.skuName = subSku.skuName2;
								}
								if (!listSRR.Any(x => x == subSku.attribute))
								{
									///判断使用过没
									if (!o3.Contains(subSku.attribute))
									{
										o3.Add(subSku.attribute);
										skusArr.Add(subSku.attribute);
									}
									// An attribute whose pid part contains "-" is treated as an
									// image-only value and gets no alias.
									if (subSku.attribute.Split(':')[0].Contains("-"))//没有文字,只选择图片
									{
										string t2 = subSku.name;
										string t1 = subSku.attribute.Split(':')[0];
										skuedText.Add("{\"text\":\"" + subSku.skuName + "\", \"value\":\"" + subSku.attribute.Split(':')[1] + "\"}");
									}
									//有图片的话
									else if (!string.IsNullOrEmpty(subSku.imagepath))
									{
										string imgTemp2 = "";
										FileInfo f = new FileInfo(subSku.imagepath);
										if (f.Exists)
										{
											imgTemp2 = subSku.imagepath;
										}
										// Attributes without a "pid:value" shape are skipped.
										// Because continue comes first, such a SKU's remarks are
										// never recorded either.
										string[] arr = subSku.attribute.Split(':');
										if (arr.Length < 2)
										{
											continue;
										}
										string temp1 = arr[0];
										string skuAlias = "";
										string color = "";
										// getSkuName4 fills skuAlias and color. On success, color
										// replaces the value part in the keys written out, while
										// the false branch keeps arr[1].
										if (getSkuName4(subSku.skuName, ref skuAlias, ref color, StepTranfer.catid, subSku.attribute, listSku_Similar.Where(x => x.OAttribute == subSku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList<Sku_Name_Similar>()))
										{
											if (!dicSkuQUALITY.ContainsKey(subSku.attribute))
											{
												dicSkuQUALITY.Add(subSku.attribute, arr[0] + ":" + color);
											}
											#region  初始化变量
											// Duplicate aliases get a random digit prefix. The
											// loop then keeps working while the alias's
											// GetRealLength exceeds 20 or the alias is still
											// taken: short aliases gain "_" plus the product code,
											// and long ones lose two characters. For example, a
											// duplicate "Red" becomes "3Red", and if that is also
											// taken it becomes "3Red_K42".
											if (lSkuHas.Contains(skuAlias))
											{
												string r1 = new Random().Next(0, 9).ToString();
												skuAlias = r1 + skuAlias;
												while (skuAlias.GetRealLength() > 20 || lSkuHas.Contains(skuAlias))
												{
													if (skuAlias.GetRealLength() < 10)
													{
														skuAlias = skuAlias + "_" + id;
													}
													else
													{
														skuAlias = skuAlias.Substring(0, skuAlias.Length - 2).TrimEnd(' ');
													}
												}
											}

											lSkuHas.Add(skuAlias);
											// Names containing "alias" go to listAlias. Otherwise,
											// a color containing "-1" marks a custom value: its
											// pid is recorded once in inputPids, cs becomes
											// ";name;", and the alias is added to skuedX and
											// saleProp_Temp.
											if (subSku.skuName.Contains("alias"))
											{
												listAlias.Add(arr[0] + ":" + color + ":" + skuAlias);
											}
											else if (color.Contains("-1"))
											{
												if (!inputPids.Contains(temp1))
												{
													inputPids.Add(temp1);
													cs = ";" + subSku.name + ";";
												}
												skuedX.Add(skuAlias);
												saleProp_Temp.Add(arr[0] + ":" + color + ":" + skuAlias);
											}
											#endregion
											// The variant's own image is copied in, and its
											// picList entry uses type 2, position 0 and the
											// pid:value key.
											if (!string.IsNullOrEmpty(imgTemp2))
											{
												picFlags.Add("2;");
												Guid g = Guid.NewGuid();
												string Getrandomid = g.ToString();
												File.Copy(imgTemp2, path + Getrandomid + ".tbi");
												picList.Add(Getrandomid + ":" + "2" + ":" + "0" + ":" + temp1 + ":" + color + "|;");
											}
										}
										else
										{
											#region  初始化
											if (lSkuHas.Contains(skuAlias))
											{
												string r1 = new Random().Next(0, 9).ToString();
												skuAlias = r1 + skuAlias;
												while (skuAlias.GetRealLength() > 20 || lSkuHas.Contains(skuAlias))
												{
													if (skuAlias.GetRealLength() < 10)
													{
														skuAlias = skuAlias + "_" + id;
													}
													else
													{
														skuAlias = skuAlias.Substring(0, skuAlias.Length - 2).TrimEnd(' ');
													}
												}
											}

											lSkuHas.Add(skuAlias);
											if (subSku.skuName.Contains("alias"))
											{
												listAlias.Add(temp1 + ":" + arr[1] + ":" + skuAlias);
											}
											else if (color.Contains("-1"))
											{
												if (!inputPids.Contains(temp1))
												{
													inputPids.Add(temp1);
													cs = ";" + subSku.name + ";";
												}
												skuedX.Add(skuAlias);
												saleProp_Temp.Add(temp1 + ":" + arr[1] + ":" + skuAlias);
											}
											#endregion

											if (!string.IsNullOrEmpty(imgTemp2))
											{
												picFlags.Add("2;");
												Guid g = Guid.NewGuid();
												string Getrandomid = g.ToString();
												File.Copy(imgTemp2, path + Getrandomid + ".tbi");
												picList.Add(Getrandomid + ":" + "2" + ":" + "0" + ":" + temp1 + ":" + arr[1] + "|;");
											}
										}
									}
									else
									{
										string[] arr = subSku.attribute.Split(':');
										if (arr.Length < 2)
										{
											continue;
										}
										string temp1 = arr[0];
										string skuAlias = "";
										string color = "";
										if (getSkuName4(subSku.skuName, ref skuAlias, ref color, StepTranfer.catid, subSku.attribute, listSku_Similar.Where(x => x.OAttribute == subSku.attribute && string.IsNullOrEmpty(x.NRemarks)).ToList<Sku_Name_Similar>()))
										{
											if (!dicSkuQUALITY.ContainsKey(subSku.attribute))
											{
												dicSkuQUALITY.Add(subSku.attribute, arr[0] + ":" + color);
											}

											#region  初始化变量
											// Unlike the image branch above, these non-image
											// branches break right after appending the product
											// code, so the result is not re-checked against
											// lSkuHas.
											if (lSkuHas.Contains(skuAlias))
											{
												string r1 = new Random().Next(0, 9).ToString();
												skuAlias = r1 + skuAlias;
												while (skuAlias.GetRealLength() > 20 || lSkuHas.Contains(skuAlias))
												{
													if (skuAlias.GetRealLength() < 10)
													{
														skuAlias = skuAlias + "_" + id;
														break;
													}
													else
													{
														skuAlias = skuAlias.Substring(0, skuAlias.Length - 2).TrimEnd(' ');
													}
												}
											}


											lSkuHas.Add(skuAlias);
											if (subSku.skuName.Contains("alias"))
											{
												listAlias.Add(temp1 + ":" + color + ":" + skuAlias);
											}
											else if (color.Contains("-1"))
											{
												if (!inputPids.Contains(temp1))
												{
													inputPids.Add(temp1);
													cs = ";" + subSku.name + ";";
												}
												skuedX.Add(skuAlias);
												saleProp_Temp.Add(temp1 + ":" + color + ":" + skuAlias);
											}
											#endregion
										}
										else
										{
											#region  初始化变量
											if (lSkuHas.Contains(skuAlias))
											{
												string r1 = new Random().Next(0, 9).ToString();
												skuAlias = r1 + skuAlias;
												while (skuAlias.GetRealLength() > 20 || lSkuHas.Contains(skuAlias))
												{
													if (skuAlias.GetRealLength() < 10)
													{
														skuAlias = skuAlias + "_" + id;
														break;
													}
													else
													{
														skuAlias = skuAlias.Substring(0, skuAlias.Length - 2).TrimEnd(' ');
													}
												}
											}
											lSkuHas.Add(skuAlias);
											if (subSku.skuName.Contains("alias"))
											{
												listAlias.Add(temp1 + ":" + arr[1] + ":" + skuAlias);
											}
											else if (color.Contains("-1"))
											{
												if (!inputPids.Contains(temp1))
												{
													inputPids.Add(temp1);
													cs = ";" + subSku.name + ";";
												}
												skuedX.Add(skuAlias);
												saleProp_Temp.Add(temp1 + ":" + arr[1] + ":" + skuAlias);
											}
											#endregion
										}
									}
									if (!string.IsNullOrEmpty(subSku.remarks))
									{
										skuPrice_sku.Add(subSku.attribute + ":" + subSku.remarks);
									}
								}
							}
							// The group's custom aliases become one saleProp entry, with cs passed
							// to Join as the separator.
							if (skuedX.Count > 0)
							{
								saleProp.Add(skuedX.Join(cs));
							}
							if (o3.Count != 0)
							{
								liSku.Add(o3);
							}
						}
					}

					List<string> xml_SKU = new List<string>();


					if (xml_SKU.Count > 0)
					{
						first_SaleProp.Add(string.Concat("\"saleprop_custom\":[", xml_SKU.Join(","), "]"));
					}
					List<List<string>> result = new List<List<string>>();
					// Builds every combination of up to four groups. For example, groups of 3
					// colors and 2 sizes give 6 two-item combinations. With five or more groups,
					// result stays empty and no SKU prices are written.
					if (liSku.Count == 1)
					{
						foreach (var item in liSku[0])
						{
							List<string> goupNew = new List<string>();
							goupNew.Add(item);
							result.Add(goupNew);
						}
					}
					else if (liSku.Count == 2)
					{
						foreach (var goup in liSku[0])
						{
							foreach (var goup2 in liSku[1])
							{
								List<string> goupNew = new List<string>();
								goupNew.Add(goup);
								goupNew.Add(goup2);
								result.Add(goupNew);
							}
						}
					}
					else if (liSku.Count == 3)
					{
						foreach (var goup in liSku[0])
						{
							foreach (var goup2 in liSku[1])
							{
								foreach (var goup3 in liSku[2])
								{
									List<string> goupNew = new List<string>();
									goupNew.Add(goup);
									goupNew.Add(goup2);
									goupNew.Add(goup3);
									result.Add(goupNew);
								}
							}
						}
					}
					else if (liSku.Count == 4)
					{
						foreach (var goup in liSku[0])
						{
							foreach (var goup2 in liSku[1])
							{
								foreach (var goup3 in liSku[2])
								{
									foreach (var goup4 in liSku[3])
									{
										List<string> goupNew = new List<string>();
										goupNew.Add(goup);
										goupNew.Add(goup2);
										goupNew.Add(goup3);
										goupNew.Add(goup4);
										result.Add(goupNew);
									}
								}
							}
						}
					}

					#region SKU赋值处理

					// kk1 is the default price for combinations with no entry: the highest SKU
					// price, or priceText when the item has no SKU prices.
					List<SkuPrice> list = StepTranfer.skupriceList.ToArray().ToList<SkuPrice>();
					decimal kk1 = decimal.Parse(StepTranfer.priceText);
					if (list.Count > 0)
					{
						kk1 = list.Max(x => decimal.Parse(x.price));
					}
					foreach (var goup1 in result)
					{
						//解决单规格的问题
						int test = list.Where(p => p.listSkuAttr.All(x => goup1.Contains(x))).Count();
						if (test > 1)
						{
							List<SkuPrice> skupriceList_2 = list.Where(p => p.listSkuAttr.All(x => goup1.Contains(x))).ToList();
							SkuPrice skuPrices = new SkuPrice();
							skuPrices.listSkuAttr = goup1;
							skuPrices.num = skupriceList_2[0].num;
							skuPrices.price = skupriceList_2[0].price;
							skuPrices.fixPrice = skupriceList_2[0].fixPrice;
							list.RemoveAll(p => p.listSkuAttr.All(x => goup1.Contains(x)));
							list.Add(skuPrices);
						}
					}
					foreach (var goup1 in result)
					{
						// Combinations with no matching entry are added with stock "0" and price
						// kk1.
						if (!list.Any(p => p.listSkuAttr.All(x => goup1.Contains(x))))
						{
							SkuPrice skuPrices = new SkuPrice();
							skuPrices.listSkuAttr = goup1;
							skuPrices.num = "0";
							skuPrices.price = kk1.ToString();
							list.Add(skuPrices);
						}
					}

					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					int iSum = 0;
					//最低价格
					decimal cSXmin = 0;
					//最高价格
					decimal max = decimal.Parse(StepTranfer.priceText);
					decimal min = decimal.Parse(StepTranfer.priceText);
					if (StepTranfer.skupriceList.Count > 0)
					{
						max = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
						min = StepTranfer.skupriceList.Min(x => decimal.Parse(x.price));
					}
					decimal ba = max - min;
					decimal p_ = 0;
					if (StepTranfer.skupriceList.Count > 0)
					{
						p_ = StepTranfer.skupriceList.Max(x => decimal.Parse(x.price));
					}
					else
					{
						try
						{
							p_ = decimal.Parse(StepTranfer.priceText);
						}
						catch (Exception)
						{

						}
					}
					// The markup is applied only if the result stays positive, and the value is
					// then rounded to cents.
					if (p_ * csvIndex.ipriceCS + csvIndex.ipriceJS > 0)
					{
						p_ = p_ * csvIndex.ipriceCS + csvIndex.ipriceJS;
					}
					p_ = Decimal.Round(p_, 2);
					bool checkPrice = false;
					if (list != null)
					{
						// With no combinations, total stock is qualityText, or 1000 if that does
						// not parse.
						if (result.Count == 0)
						{
							try
							{
								iSum = int.Parse(StepTranfer.qualityText);
							}
							catch (Exception)
							{
								iSum = 1000;
							}
						}
						foreach (var subRange in result)
						{
							if (list.Any(p => p.listSkuAttr.All(x => subRange.Contains(x))))
							{
								SkuPrice cp = list.FirstOrDefault(p => p.listSkuAttr.All(x => subRange.Contains(x)));
								// Entries whose attributes all exist in skulist_all get full
								// pricing. Other entries fall to the else branch with markup only
								// and stock 0.
								if (cp.listSkuAttr.All(x => StepTranfer.skulist_all.Any(y => y.Any(k => k.attribute == x))))
								{
									decimal actP = 0;
									// Only the first entry priced at the source minimum uses the
									// _Min factors. For example, a price of 40 with ipriceCS_Min
									// 1.5 and ipriceJS_Min 2 gives 62. If the result is not
									// positive, the additive term is dropped.
									if (decimal.Parse(cp.price) == min && !checkPrice)
									{
										checkPrice = true;
										actP = decimal.Parse(cp.price) * csvIndex.ipriceCS_Min + csvIndex.ipriceJS_Min;
									}
									else
									{
										actP = decimal.Parse(cp.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
									}
									if (actP <= 0)
									{
										actP = decimal.Parse(cp.price) * csvIndex.ipriceCS;
									}

									// Stock is capped at 100000. cSXmin tracks the lowest rounded
									// price among in-stock entries and becomes the listing price.
									int iQty = int.Parse(cp.num) > 100000 ? 100000 : int.Parse(cp.num);
									actP = Decimal.Round(actP, 2);
									if (cSXmin == 0 && iQty > 0)
									{
										cSXmin = actP;
									}
									if (cSXmin > actP && iQty > 0)
									{
										cSXmin = actP;
									}

									// Out-of-stock entries are priced from the marked-up maximum
									// price.
									if (iQty == 0)
									{
										actP = max * csvIndex.ipriceCS + csvIndex.ipriceJS;
										if (actP <= 0)
										{
											actP = max * csvIndex.ipriceCS;
										}
									}
									// A parseable fixPrice overrides the computed price and also
									// becomes cSXmin, whether or not the entry is in stock.
									if (!string.IsNullOrEmpty(cp.fixPrice))
									{
										try
										{
											actP = decimal.Parse(cp.fixPrice);
											cSXmin = actP;
										}
										catch (Exception)
										{

										}
									}
									actP = Decimal.Round(actP, 2);
									cSXmin = Decimal.Round(cSXmin, 2);
									// bPriceCek 2 gives every entry the marked-up maximum price,
									// and in-stock entries set cSXmin to it. A non-positive result
									// falls back to 0.1.
									if (bPriceCek == 2)
									{
										actP = max * csvIndex.ipriceCS + csvIndex.ipriceJS;
										if (cSXmin <= 0 && iQty > 0)
										{
											cSXmin = actP;
										}
										if (iQty > 0)
										{
											cSXmin = actP;
										}

										if (cSXmin <= 0)
										{
											cSXmin = 0.1m;
											actP = 0.1m;
										}
										actP = Decimal.Round(actP, 2);
										cSXmin = Decimal.Round(cSXmin, 2);
									}
									else if (bPriceCek == 1)
									{
										// bPriceCek 1 keeps the minimum at no less than 90% of the
										// marked-up maximum, because pp*100*9/1000 equals pp*0.9.
										// For example, with pp 50, an in-stock cSXmin of 40 is
										// raised to 45.
										decimal pp = max * csvIndex.ipriceCS + csvIndex.ipriceJS;
										pp = Decimal.Round(pp, 2);
										if (cSXmin < pp * 100 * 9 / 1000 && iQty > 0)
										{
											cSXmin = pp * 100 * 9 / 1000;
											actP = pp * 100 * 9 / 1000;

											actP = Decimal.Round(actP, 2);
											cSXmin = Decimal.Round(cSXmin, 2);
											if (cSXmin <= 0)
											{
												cSXmin = 0.1m;
												actP = 0.1m;
											}
										}
									}
									else if (bPriceCek == 3)
									{
										// bPriceCek 3 keeps the gap below the marked-up maximum
										// within the source spread ba. For example, with max 60
										// and min 40, ba is 20; if pp is 75 and cSXmin is 50, both
										// are set to 55.
										decimal pp = max * csvIndex.ipriceCS + csvIndex.ipriceJS;
										if (pp - cSXmin > ba && iQty > 0)
										{
											cSXmin = pp - ba;
											actP = pp - ba;

											actP = Decimal.Round(actP, 2);
											cSXmin = Decimal.Round(cSXmin, 2);
											if (cSXmin <= 0)
											{
												cSXmin = 0.1m;
												actP = 0.1m;
											}
										}
									}
									iSum = iSum + iQty;

									// bSaveInt truncates toward zero, so 12.99 becomes 12. Each
									// entry is written as "price:qty::attr;attr;".
									if (bSaveInt)
									{
										actP = (int)actP;
										cSXmin = (int)cSXmin;
									}
									skuPrice_Temp.Add(actP + ":" + iQty + "::"
											+ cp.listSkuAttr.Join(";") + ";");
								}
								else
								{
									decimal actP = decimal.Parse(cp.price) * csvIndex.ipriceCS + csvIndex.ipriceJS;
									if (!string.IsNullOrEmpty(cp.fixPrice))
									{
										try
										{
											actP = decimal.Parse(cp.fixPrice);
											cSXmin = actP;
										}
										catch (Exception)
										{

										}
									}
									actP = Decimal.Round(actP, 2);
									cSXmin = Decimal.Round(cSXmin, 2);
									if (actP <= 0)
									{
										actP = decimal.Parse(cp.price) * csvIndex.ipriceCS;
									}
									if (bSaveInt)
									{
										actP = (int)actP;
										cSXmin = (int)cSXmin;
									}
									skuPrice_Temp.Add(actP + ":" + 0
										+ "::"
									+ cp.listSkuAttr.Join(";") + ";");
								}
							}
						}
					}
					else
					{
						iSum = 1000;
					}
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}

					listIndex.RemoveAt(0);

					#endregion

					string Desc = "";
					var images = listItemImages.ToArray();
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					List<string> wapImg = new List<string>();
					try
					{
						// Mobile images come from the files in StepTranfer.wDesPath passed through
						// SetMobileImages2. If that folder yields nothing, they come from
						// SetMobileImages applied to listItemImages. Any exception leaves wapImg
						// as it was.
						getFiles(new System.IO.DirectoryInfo(StepTranfer.wDesPath), ref wapImg, false, -1);
						if (wapImg.Count == 0)
						{
							SetMobileImages(listItemImages, ref wapImg);
						}
						else
						{
							List<string> listRemoveImages = new List<string>();
							SetMobileImages2(wapImg, ref listRemoveImages);
							wapImg = listRemoveImages;
						}
					}
					catch (Exception)
					{

					}
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					// An exception text in tuMessage containing either marker aborts the row with
					// an empty result.
					if (tuMessage.IndexOf("You Have too many request") != -1 || tuMessage.IndexOf("过期") != -1)
					{
						res = "";
						goto finish;
					}
					List<string> wapList = new List<string>();
					int iIndexM = 0;
					foreach (var img in wapImg)
					{
						iIndexM = iIndexM + 1;
						// listRR holds desktop image paths, so each mobile path is mapped back by
						// replacing "wdes" with "des" before the check.
						if (listRR.Contains(img.Replace("wdes", "des")))
						{
							continue;
						}
						string imgTemp = "";
						FileInfo f = new FileInfo(img);
						if (f.Exists)
						{
							imgTemp = img;
						}
						if (imgTemp != "")
						{
							// Existing mobile images feed both the desktop HTML and the <wapDesc>
							// list.
							wapList.Add("<img>" + img + "</img>");
							Desc += "<img style=\"width: 800.0px;\" src=\"" + imgTemp + "\" align=\"absmiddle\" />";
						}
					}
					#region  描述
					Desc += strF_Desc;
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					// Mode 2, or having no mobile images, rebuilds the description from
					// listItemImages. With bLXFiveImage, only the first five images are shuffled
					// among themselves.
					if (bNoDesc == 2 || wapImg.Count == 0)
					{

						Desc = "";
						int iIndex = 0;
						if (bLXFiveImage)
						{
							List<string> listTTa = images.Take(5).ToList<string>();
							listTTa = listTTa.OrderBy(x => Guid.NewGuid()).ToList<string>();
							for (int lirnn = 0; lirnn < listTTa.Count; lirnn++)
							{
								images[lirnn] = listTTa[lirnn];
							}
						}
						foreach (var img in images)
						{
							iIndex++;
							if (listRR.Contains(img))
							{
								continue;
							}
							string imgTemp = "";
							FileInfo f = new FileInfo(img);
							if (f.Exists)
							{
								imgTemp = img;
							}
							if (imgTemp != "")
							{
								Desc += "<img style=\"max-width: 800.0px;\" src=\"" + imgTemp + "\" align=\"absmiddle\" />";
							}
						}

						Desc += strF_Desc;
					}
					if (bgWW_Pic.CancellationPending)
					{
						res = "";
						goto finish;
					}
					// Mode 0 uses caller text. Text whose GetRealLength is under 10 gets a fixed
					// closing phrase.
					if (bNoDesc == 0)
					{
						Desc = strDesc;
						if (Desc.GetRealLength() < 10)
						{
							Desc = Desc + "欢迎下次光临哦...";
						}
						Desc += strF_Desc;
					}
					else if (bNoDesc == 1)
					{
						// Mode 1 with bLXFiveImage rewrites the description from all mobile images
						// after shuffling the first five, without the listRR or file-existence
						// filters.
						if (bLXFiveImage)
						{
							List<string> listTTa = wapImg.Take(5).ToList<string>();
							listTTa = listTTa.OrderBy(x => Guid.NewGuid()).ToList<string>();
							for (int lirnn = 0; lirnn < listTTa.Count; lirnn++)
							{
								wapImg[lirnn] = listTTa[lirnn];
							}
							Desc = "";
							foreach (var img in wapImg)
							{
								Desc += "<img style=\"width: 800.0px;\" src=\"" + img + "\" align=\"absmiddle\" />";
							}
							Desc += strF_Desc;
						}
					}
					#endregion
					// When there are no variant prices, the listing price is priceText with markup
					// and the stock is qualityText; a parse failure leaves both values as they
					// were.
					if (list.Count == 0)
					{
						#region  初始化
						try
						{
							cSXmin = decimal.Parse(StepTranfer.priceText);
							cSXmin = cSXmin * csvIndex.ipriceCS + csvIndex.ipriceJS;
							if (cSXmin <= 0)
							{
								cSXmin = decimal.Parse(StepTranfer.priceText) * csvIndex.ipriceCS;
							}
							iSum = int.Parse(StepTranfer.qualityText);
						}
						catch (Exception)
						{

						}
						#endregion
					}
					// A row is appended only when there is a positive price and a description.
					// Otherwise listResult is untouched and r carries only error text.
					if (cSXmin > 0 && Desc != "")
					{

						if (bSaveInt)
						{
							cSXmin = (int)cSXmin;
						}
						string title = StepTranfer.title;
						// Titles whose GetRealLength exceeds 60 are cut by CutByteString.
						if (title.GetRealLength() > 60)
						{
							title = CutByteString(title, 60);
						}

						Regex reg3 = new Regex("prop_(\\d+)");
						Regex regForStandard = new Regex("\"value\":\"(.[^\"]{1,100})\",\"text\":\"(.[^\"]{0,100})\"");
						Regex regForNonStandard_Source = new Regex("\"prop_(\\d+)\":\"(.[^\"]{0,100})\"");
						Regex regForNonStandard = new Regex("\"value\":\"(.[^\"]{1,100})\",\"text\":\"");
						string ta2 = "";
						// The outer id is "tb-" plus StepTranfer.outid for iHH 0, or strHH for iHH
						// 1, and stays empty for any other value. It is then suffixed and cut to
						// at most 64 GetRealLength units.
						switch (iHH)
						{
							case 0:
								ta2 = "tb-" + strOutID.Replace("\"", "")
								.Replace("\"", "");
								break;
							case 1:
								ta2 = strHH;
								break;
						}
						ta2 = ta2 + strWDescEnd;
						if (ta2.GetRealLength() > 64)
						{
							ta2 = CutByteString(ta2, 64);
						}
						//添加
						foreach (string subAttr in listAttr)
						{
							// Standard attributes add "pid:value" to skusArr. A "-1" value also
							// registers one custom pid and its text, with ##HH## replaced by
							// strID. Non-standard-source attributes always add their pid and text
							// without a duplicate check.
							if (regForStandard.IsMatch(subAttr))
							{

								string gName = reg3.Match(subAttr).Groups[1].Value;
								foreach (Match subM in regForStandard.Matches(subAttr))
								{
									if (subM.Groups[1].Value.ToString() == "-1" && !inputPids.Contains(gName))
									{

										inputPids.Add(gName);
										saleProp.Add(subM.Groups[2].Value.ToString().Replace("##HH##", strID));
									}
									skusArr.Add(gName + ":" + subM.Groups[1].Value.ToString());
								}
							}
							else if (regForNonStandard.IsMatch(subAttr))
							{
								string gName = reg3.Match(subAttr).Groups[1].Value;
								foreach (Match subM in regForNonStandard.Matches(subAttr))
								{
									skusArr.Add(gName + ":" + subM.Groups[1].Value.ToString());
								}
								continue;
							}
							else if (regForNonStandard_Source.IsMatch(subAttr))
							{
								Match mm = regForNonStandard_Source.Match(subAttr);

								inputPids.Add(mm.Groups[1].Value.ToString());

								saleProp.Add(mm.Groups[2].Value.ToString().Replace("##HH##", strID));
							}
						}
						// Column order is fixed; strings are quoted and numbers are bare.
						listResult.Add("\"" + title + "\"");
						listResult.Add(StepTranfer.catid);
						listResult.Add("\"" + fl + "\"");
						listResult.Add("1");
						listResult.Add("\"" + StepTranfer.localState + "\"");
						listResult.Add("\"" + StepTranfer.localCity + "\"");
						listResult.Add("1");
						listResult.Add(cSXmin.ToString());
						listResult.Add("\"0\"");
						listResult.Add(iSum.ToString());
						listResult.Add("7");
						listResult.Add("2");
						listResult.Add("1.67946e+34");
						listResult.Add("7.28806e-36");
						listResult.Add("0");
						listResult.Add("0");
						listResult.Add("0");
						// Start type "3" is written as "2" with an empty start time; any other
						// type writes csvIndex.strStartTime.
						if (csvIndex.strStartType == "3")
						{
							listResult.Add("2");
						}
						else
						{
							listResult.Add(csvIndex.strStartType);
						}
						listResult.Add("0");
						if (csvIndex.strStartType == "3")
						{
							
							listResult.Add("\"\"");
						}
						else
						{
							listResult.Add("\"" + csvIndex.strStartTime + "\"");
						}
						{
							// The plain text loses every "img" and "src" substring and has CRLF
							// turned into <br/> before it is prepended to the HTML description.
							string old_cc = strNoHtml.Replace("img", "").Replace("src", "").Replace("\r\n", "<br/>");
							listResult.Add("\"" + old_cc + Desc + "\"");
							listResult.Add("\"" + skusArr.Join(";") + "\"");
							listResult.Add(tempID);
							listResult.Add("0");
							listResult.Add("\"" + DateTime.Now.ToString() + "\"");
							listResult.Add("\"200\"");
							listResult.Add("\"" + picFlags.Join("") + "\"");
							listResult.Add("0");
							listResult.Add("\"" + picList.Join("") + "\"");
							listResult.Add("\"" + strV + "\"");
							listResult.Add("\"" + skuPrice_Temp.Join("") + "\"");
							listResult.Add("\"" + inputPids.Join(",") + "\"");
							listResult.Add("\"" + saleProp.Join(",") + "\"");
							listResult.Add("\"" + ta2 + "\"");
							listResult.Add("\"" + listAlias.Join(";") + "\"");
							listResult.Add("0");
							listResult.Add("0");
							listResult.Add("0");
							listResult.Add("2");
							listResult.Add(HelperGlobal.golbal_raw_nickname);
							listResult.Add("1");
							listResult.Add("195");
							listResult.Add("224");
							listResult.Add("\"\"");
							listResult.Add("");
							// Only the literal 中国 writes the 0/-1/empty triple. Any other strArea
							// writes 1/2 and the area text.
							if (strArea == "中国")
							{
								listResult.Add("0");
								listResult.Add("-1");
								listResult.Add("");
							}
							else
							{
								listResult.Add("1");
								listResult.Add("2");
								listResult.Add(strArea);
							}
							listResult.Add("1");
							listResult.Add("");
							listResult.Add("");
							listResult.Add("0");
							listResult.Add("");
							// Each non-empty text line becomes a <txt> element, followed by the
							// <img> elements from the mobile images.
							var lines = strNoHtml.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);//移除空行
							List<string> wapDesc = new List<string>();
							foreach (var line in lines)
							{
								wapDesc.Add("<txt>" + line + "</txt>");
							}



							listResult.Add("\"<wapDesc>" + wapDesc.Join("") + wapList.Join("") + "</wapDesc>\"");
							listResult.Add("");
							listResult.Add("");
							listResult.Add("1");
							listResult.Add("\"\"");
							listResult.Add("\"" + skuPrice_sku.Join(";") + "\"");
							listResult.Add("\"" + saleProp_Temp.Join(";") + "\"");
							// When strCCCCode is present, it is written inside a fixed URL-encoded
							// JSON fragment; otherwise the cell is an empty quoted string.
							if (!string.IsNullOrEmpty(StepTranfer.strCCCCode))
							{
								listResult.Add("%7B%20%22var_org_auth_tri_c_code%22%20%3A%20%22" + StepTranfer.strCCCCode + "%22%20%7D");
							}
							else
							{
								listResult.Add("\"\"");
							}
							listResult.Add("1");
							listResult.Add("");
							listResult.Add("");
							listResult.Add("");
							listResult.Add("");
							listResult.Add("");
							r = "OK";
						}

					}
					// The error suffixes are appended after "OK" or to an empty r. A zero price
					// with a description therefore returns only the price error.
					if (cSXmin == 0)
					{
						r = r + "error:价格为0-";
					}
					if (Desc == "")
					{
						r = r + "error:描述为空！";
					}
				}


			}
			catch (Exception ex)
			{
				// An inner failure stores the stack trace in tuMessage and returns an empty
				// string. The outer catch instead returns "error:" plus the trace.
				tuMessage = ex.StackTrace.ToString();
				res = "";
				goto finish;
			}
			res = r;


		finish:
			return res;
		}
		catch (Exception ex)
		{
			return "error:" + ex.StackTrace.ToString();
		}
	}
	#endregion
	#endregion
}
