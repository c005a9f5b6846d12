/*
 * Depending on which radio option is checked, the background worker does one of three jobs. In
 * collect mode it reads each pending ".mxtemp1" list and fetches every listed item, plus its
 * purchase source when that differs, through Helper. It queues main, colour, SKU, description and
 * review pictures into per-item folders (tbi, pro, des, cekimages), fetches any video into avi,
 * and downloads the queued pictures in parallel batches. It then appends the rewritten records to
 * the matching ".mx" file and deletes the temporary list. In load mode it parses a saved ".mx"
 * package into entities, and in build mode it filters ids, matches categories, downloads images
 * one by one and builds listing entities; both modes leave their result in listJX.
 */
using LinqToDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DraroRo.UC
{
	public partial class UC_Data : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Runs on the worker thread yet reads control state directly (radio buttons, check boxes,
		/// text boxes, grid rows), so those controls must not change while it runs. Text messages
		/// go out as the user state of ReportProgress, mostly with a percentage of 0.
		/// </summary>
		private void backgroundWorker_Url_UploadXJ_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The branches are exclusive and tried in order: collect mode first, then load mode,
			// then build mode. Build mode runs only when listId_For_Upload is not empty.
			if (Rad_Upload_Dispatch_PL.Checked || rad_createFile.Checked)
			{
				if (listTempFiles.Count > 0)
				{
					backgroundWorker_Url_UploadXJ.ReportProgress(0, "开始批量下载图片...");
					foreach (string listTempFile in listTempFiles)
					{
						backgroundWorker_Url_UploadXJ.ReportProgress(0, listTempFile + "开始下载！");
						string content = "";
						// Lists are UTF-16 text (Encoding.Unicode), and the rewritten output below
						// is written back with the same encoding.
						using (StreamReader streamReader = new StreamReader(listTempFile, Encoding.Unicode))
						{
							content = streamReader.ReadToEnd();
						}
						// Records are separated by "##" and fields by "@@". RemoveEmptyEntries
						// drops empty pieces, so "a@@b##" yields the single record "a@@b".
						List<string> records = content.Split(new string[1]
						{
							"##"
						}, StringSplitOptions.RemoveEmptyEntries).ToList();
						// The per-list folder is the temp path with its extension turned into a
						// separator, e.g. "D:\\x\\list.mxtemp1" gives "D:\\x\\list\\". Each item
						// then gets its own subfolder named after field 0.
						string path = listTempFile.Replace(".mxtemp1", "\\");
						foreach (string record in records)
						{
							// Both lists are rebuilt for every record, so downloads and duplicate
							// checks never span two items.
							List<Task> tasks = new List<Task>();
							List<Helper.singleImage> images = new List<Helper.singleImage>();
							List<string> fields = record.Split(new string[1]
							{
								"@@"
							}, StringSplitOptions.RemoveEmptyEntries).ToList();
							// A record with one field, such as a head line, is skipped. Only 9 or
							// 10 fields are processed, and any other count is silently ignored
							// here.
							if (fields.Count == 1)
							{
								continue;
							}
							if (fields.Count == 9 || fields.Count == 10)
							{
								backgroundWorker_Url_UploadXJ.ReportProgress(0, fields[0] + "开始整理图片！");
								// The purchase id is the first run of digits before an underscore
								// in field 7, e.g. "5566_12.5-20" gives "5566". When no match is
								// found the group value is empty and the record is skipped.
								string purchaseId = new Regex("(\\d+)_").Match(fields[7]).Groups[1].Value;
								if (string.IsNullOrEmpty(purchaseId))
								{
									backgroundWorker_Url_UploadXJ.ReportProgress(0, fields[0] + "获取采购ID为空！");
									continue;
								}
								// A catid of exactly "调用频繁" marks a rate-limited response. The
								// loop re-requests every 5 seconds, with no retry limit, for as
								// long as catid still contains "频繁".
								StepTranferEntity step = Helper.GetStepEntityFromUrl(fields[0]);
								if (step.catid == "调用频繁")
								{
									while (step.catid.Contains("频繁"))
									{
										backgroundWorker_Url_UploadXJ.ReportProgress(0, fields[0] + "数据获取频繁，等候5秒...");
										Thread.Sleep(5000);
										step = Helper.GetStepEntityFromUrl(fields[0]);
									}
								}
								// An item with no image list is skipped before any folder for it
								// is created.
								if (step.itemimages == null)
								{
									continue;
								}
								// The description is rebuilt as nothing but img tags for the URLs
								// Helper.GetHvtImgUrls returns, in order. The description pictures
								// below are taken again from this rebuilt string.
								string[] hvtImgUrls = Helper.GetHvtImgUrls(step.desc);
								step.desc = "";
								foreach (string str in hvtImgUrls)
								{
									step.desc = step.desc + "<img style=\"min-width: 750.0px;\" src=\"" + str + "\" align=\"absmiddle\" />";
								}
								string itemDir = path + "\\" + fields[0].ToString() + "\\";
								List<string> files = new List<string>();
								// When the listing id differs from the purchase id, the purchase
								// item's main pictures go to cekimages, and colour and SKU
								// pictures come from the purchase entity. Otherwise they come from
								// the listed item itself.
								if (fields[0] != purchaseId)
								{
									string cekDir = itemDir + "cekimages\\";
									if (!Directory.Exists(cekDir))
									{
										Directory.CreateDirectory(cekDir);
									}
									StepTranferEntity stepCg = Helper.GetStepEntityFromUrl(purchaseId);
									if (stepCg.catid == "调用频繁")
									{
										while (stepCg.catid.Contains("频繁"))
										{
											backgroundWorker_Url_UploadXJ.ReportProgress(0, purchaseId + "数据获取频繁，等候5秒...");
											Thread.Sleep(5000);
											stepCg = Helper.GetStepEntityFromUrl(purchaseId);
										}
									}
									// A delisted purchase source skips the whole record, so no
									// video, main, description or review pictures are queued for
									// it.
									if (stepCg.catid.Contains("下架"))
									{
										backgroundWorker_Url_UploadXJ.ReportProgress(0, purchaseId + "已下架...");
										continue;
									}
									try
									{
										// Images are only queued here, not downloaded. If the
										// purchase entity has no image list, the exception ends
										// the loop and whatever was already queued stays.
										for (int j = 0; j < stepCg.itemimages.Count; j++)
										{
											// The pause spaces out the DateTime.Now readings used
											// to name timestamp files.
											string localFile = cekDir + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
											Thread.Sleep(20);
											if (!images.Any((Helper.singleImage x) => x.remoteAddress == stepCg.itemimages[j]))
											{
												images.Add(new Helper.singleImage(stepCg.itemimages[j], localFile));
											}
										}
									}
									catch
									{
									}
									files.Clear();
									// Colour and SKU pictures are queued only when the pro folder
									// has no files yet, so a rerun over a filled folder fetches
									// nothing again.
									getFiles(new DirectoryInfo(itemDir + "pro\\"), ref files, false, false);
									if (files.Count == 0)
									{
										if (stepCg.colorlist != null)
										{
											for (int k = 0; k < stepCg.colorlist.Count; k++)
											{
												ColorSkuEntity colorSkuEntity = stepCg.colorlist[k];
												string colorImage = colorSkuEntity.imagepath;
												if (string.IsNullOrEmpty(colorImage))
												{
													continue;
												}
												// A picture is kept only when
												// Helper.HttpUploadFile_TDYZ_NotTD returns true;
												// otherwise its imagepath is cleared. URLs
												// containing ".SS2" are also cleared rather than
												// queued.
												if (Helper.HttpUploadFile_TDYZ_NotTD(colorImage, stepCg.catid, ref tuMessage))
												{
													if (colorImage.ToUpper().Contains(".SS2"))
													{
														colorSkuEntity.imagepath = "";
													}
													else
													{
														if (!Directory.Exists(itemDir + "pro\\"))
														{
															Directory.CreateDirectory(itemDir + "pro\\");
														}
														// The file is named after the colour name, with
														// invalid file name characters turned into '_'. Two
														// colours with the same name map to the same file
														// path.
														string colorFile = itemDir + "pro\\" + ToImageFileName(colorSkuEntity.name) + ".jpg";
														// The queue is keyed by remote URL, so a picture
														// shared by several colours, SKUs or main images is
														// queued once, under the first local path given to
														// it.
														if (!images.Any((Helper.singleImage y) => y.remoteAddress == colorSkuEntity.imagepath))
														{
															images.Add(new Helper.singleImage(colorSkuEntity.imagepath, colorFile));
														}
													}
												}
												else
												{
													colorSkuEntity.imagepath = "";
												}
											}
										}
										if (stepCg.skulist != null)
										{
											for (int l = 0; l < stepCg.skulist.Count; l++)
											{
												SkuEntity skuEntity = stepCg.skulist[l];
												string skuImage = skuEntity.imagepath;
												if (!string.IsNullOrEmpty(skuImage))
												{
													if (Helper.HttpUploadFile_TDYZ_NotTD(skuImage, step.catid, ref tuMessage))
													{
														if (skuImage.ToUpper().Contains(".SS2"))
														{
															skuEntity.imagepath = "";
															continue;
														}
														// SKU pictures share the pro folder with colour
														// pictures and are named after the SKU name.
														string skuFile = itemDir + "pro\\" + ToImageFileName(skuEntity.skuName) + ".jpg";
														if (!images.Any((Helper.singleImage y) => y.remoteAddress == skuEntity.imagepath))
														{
															images.Add(new Helper.singleImage(skuEntity.imagepath, skuFile));
														}
													}
													else
													{
														skuEntity.imagepath = "";
													}
												}
											}
										}
									}
								}
								else
								{
									// Same colour and SKU handling as above, but using the listed
									// item's own entity because it is its own purchase source.
									files.Clear();
									getFiles(new DirectoryInfo(itemDir + "pro\\"), ref files, false, false);
									if (files.Count == 0)
									{
										if (step.colorlist != null)
										{
											for (int m = 0; m < step.colorlist.Count; m++)
											{
												ColorSkuEntity colorSkuEntity = step.colorlist[m];
												string colorImage = colorSkuEntity.imagepath;
												if (string.IsNullOrEmpty(colorImage))
												{
													continue;
												}
												if (Helper.HttpUploadFile_TDYZ_NotTD(colorImage, step.catid, ref tuMessage))
												{
													if (colorImage.ToUpper().Contains(".SS2"))
													{
														colorSkuEntity.imagepath = "";
													}
													else
													{
														if (!Directory.Exists(itemDir + "pro\\"))
														{
															Directory.CreateDirectory(itemDir + "pro\\");
														}
														string colorFile = itemDir + "pro\\" + ToImageFileName(colorSkuEntity.name) + ".jpg";
														if (!images.Any((Helper.singleImage y) => y.remoteAddress == colorSkuEntity.imagepath))
														{
															images.Add(new Helper.singleImage(colorSkuEntity.imagepath, colorFile));
														}
													}
												}
												else
												{
													colorSkuEntity.imagepath = "";
												}
											}
										}
										if (step.skulist != null)
										{
											for (int n = 0; n < step.skulist.Count; n++)
											{
												SkuEntity skuEntity = step.skulist[n];
												string skuImage = skuEntity.imagepath;
												if (!string.IsNullOrEmpty(skuImage))
												{
													if (Helper.HttpUploadFile_TDYZ_NotTD(skuImage, step.catid, ref tuMessage))
													{
														if (skuImage.ToUpper().Contains(".SS2"))
														{
															skuEntity.imagepath = "";
															continue;
														}
														string skuFile = itemDir + "pro\\" + ToImageFileName(skuEntity.skuName) + ".jpg";
														if (!images.Any((Helper.singleImage y) => y.remoteAddress == skuEntity.imagepath))
														{
															images.Add(new Helper.singleImage(skuEntity.imagepath, skuFile));
														}
													}
													else
													{
														skuEntity.imagepath = "";
													}
												}
											}
										}
									}
								}
								// The avi folder is created even when the item has no video.
								if (!Directory.Exists(itemDir + "avi\\"))
								{
									Directory.CreateDirectory(itemDir + "avi\\");
								}
								if (!string.IsNullOrEmpty(step.videoRemoteUrl))
								{
									backgroundWorker_Url_UploadXJ.ReportProgress(0, fields[0] + "——下载视频中...");
									string videoFile = itemDir + "avi\\" + Helper.GetTimeStamp(DateTime.Now) + ".mp4";
									// The local video path is recorded only when
									// Helper.DownloadMp4 returns true. The video is fetched right
									// away rather than through the batch queue.
									if (Helper.DownloadMp4(step.videoRemoteUrl, videoFile))
									{
										step.videioLocalAddress = videoFile;
									}
								}
								// ".SS2" entries are removed from the main image list before
								// queuing, so indexes below refer to the filtered list.
								step.itemimages?.RemoveAll((string x) => x.ToUpper().Contains(".SS2"));
								if (!Directory.Exists(itemDir + "tbi\\"))
								{
									Directory.CreateDirectory(itemDir + "tbi\\");
								}
								files.Clear();
								getFiles(new DirectoryInfo(itemDir + "tbi\\"), ref files, false, false);
								// Main pictures are queued only when tbi is still empty. Rejected
								// URLs are blanked in place, which keeps the list the same length.
								if (files.Count == 0)
								{
									for (int i = 0; i < step.itemimages.Count; i++)
									{
										if (!Directory.Exists(itemDir + "tbi\\"))
										{
											Directory.CreateDirectory(itemDir + "tbi\\");
										}
										string imageFile = itemDir + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
										Thread.Sleep(100);
										if (Helper.HttpUploadFile_TDYZ_NotTD(step.itemimages[i], step.catid, ref tuMessage))
										{
											if (!images.Any((Helper.singleImage y) => y.remoteAddress == step.itemimages[i]))
											{
												images.Add(new Helper.singleImage(step.itemimages[i], imageFile));
											}
										}
										else
										{
											step.itemimages[i] = "";
										}
									}
								}
								files.Clear();
								// Description pictures are queued only when des has no files yet.
								// Each URL must be non-empty, accepted by the helper and free of
								// ".SS2".
								getFiles(new DirectoryInfo(itemDir + "des\\"), ref files, false, false);
								if (files.Count == 0)
								{
									string[] descImgUrls = Helper.GetHvtImgUrls(step.desc);
									for (int i = 0; i < descImgUrls.Length; i++)
									{
										string descImg = descImgUrls[i];
										// The conditions short-circuit left to right, so the
										// helper call runs before the ".SS2" test and is skipped
										// only for empty URLs.
										if (!string.IsNullOrEmpty(descImg) && Helper.HttpUploadFile_TDYZ_NotTD(descImg, step.catid, ref tuMessage) && !descImg.ToUpper().Contains(".SS2"))
										{
											if (!Directory.Exists(itemDir + "des\\"))
											{
												Directory.CreateDirectory(itemDir + "des\\");
											}
											string descFile = itemDir + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
											Thread.Sleep(100);
											if (!images.Any((Helper.singleImage y) => y.remoteAddress == descImg))
											{
												images.Add(new Helper.singleImage(descImg, descFile));
											}
										}
									}
								}
								files.Clear();
								getFiles(new DirectoryInfo(itemDir + "des\\"), ref files, false, true);
								List<CommentEntity> comments = new List<CommentEntity>();
								// Review pictures are fetched for the listed id and queued into
								// des with the ".mjx" extension. Unlike the other groups, they are
								// queued whatever des already holds.
								Helper.get_HeadPic_Commemt(fields[0], out comments);
								foreach (CommentEntity comment in comments)
								{
									foreach (string subPic in comment.listPath)
									{
										string commentFile = itemDir + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".mjx";
										Thread.Sleep(100);
										if (Helper.HttpUploadFile_TDYZ_NotTD(subPic, step.catid, ref tuMessage) && !images.Any((Helper.singleImage y) => y.remoteAddress == subPic))
										{
											images.Add(new Helper.singleImage(subPic, commentFile));
										}
									}
								}
								// Images are cut into batches of ten. Take grows by ten while Skip
								// advances by ten, so 23 images give batches of 10, 10 and 3
								// (items 0–9, 10–19 and 20–22).
								List<List<Helper.singleImage>> batches = new List<List<Helper.singleImage>>();
								int takeCount = 10;
								for (int start = 0; start < images.Count; start += 10)
								{
									List<Helper.singleImage> batch = new List<Helper.singleImage>();
									batch = images.Take(takeCount).Skip(start).ToList();
									takeCount += 10;
									batches.Add(batch);
								}
								tasks.Clear();
								for (int i = 0; i < batches.Count; i++)
								{
									Helper.DownLoadList downLoadList = new Helper.DownLoadList
									{
										listImages = batches[i]
									};
									// Tasks are created unstarted, and all of them exist before
									// any is started in the next loop.
									Task task = new Task(downLoadList.DownloadImage);
									tasks.Add(task);
								}
								for (int i = 0; i < tasks.Count; i++)
								{
									backgroundWorker_Url_UploadXJ.ReportProgress(0, fields[0] + "-在线程" + Convert.ToString(i + 1) + "下载中...");
									tasks[i].Start();
								}
								// Busy-waits until every batch task has completed, so the next
								// record starts only after this record's downloads finish.
								while (tasks.Any((Task x) => !x.IsCompleted))
								{
								}
							}
						}
						// The rewritten text starts with the first "##" segment copied verbatim.
						// Every record is then appended again under the rules below.
						string output = content.Split(new string[1]
						{
							"##"
						}, StringSplitOptions.RemoveEmptyEntries).ToList()[0];
						foreach (string line in records)
						{
							List<string> parts = line.Split(new string[1]
							{
								"@@"
							}, StringSplitOptions.RemoveEmptyEntries).ToList();
							// Records with 9 fields are re-emitted as "##" followed by each field
							// plus "@@", e.g. fields a…i give "##a@@b@@…@@i@@". Records with other
							// counts, except 10, are dropped from the output.
							if (parts.Count != 10)
							{
								if (parts.Count != 9)
								{
									continue;
								}
								output += "##";
								for (int i = 0; i < 9; i++)
								{
									output = output + parts[i] + "@@";
								}
							}
							else if (parts[9].Length < 40 && parts[9].Length > 0)
							{
								// A 10-field record whose tenth field has 1 to 39 characters gets
								// its first nine fields written out, followed by a titles field
								// joined with "222333". The load mode splits on that same marker.
								backgroundWorker_Url_UploadXJ.ReportProgress(0, parts[0] + "开始采集标题！");
								List<SearchEntiry> listSearch = new List<SearchEntiry>();
								List<string> titles = new List<string>();
								foreach (SearchEntiry search in listSearch)
								{
									if (!titles.Contains(search.title))
									{
										titles.Add(search.title);
									}
								}
								output += "##";
								for (int i = 0; i < 9; i++)
								{
									output = output + parts[i] + "@@";
								}
								output += Program.Join(titles, "222333");
							}
							else
							{
								// A 10-field record whose tenth field is 40 or more characters
								// keeps only its first nine fields.
								output += "##";
								for (int i = 0; i < 9; i++)
								{
									output = output + parts[i] + "@@";
								}
							}
						}
						try
						{
							// The ".mx" file is opened for append, so existing content stays and
							// this text is added to its end. The temp list is deleted only after
							// the write succeeds; if anything fails, the exception is swallowed
							// and the temp file stays in place.
							using (StreamWriter streamWriter = new StreamWriter(listTempFile.Replace(".mxtemp1", ".mx"), append: true, Encoding.Unicode))
							{
								streamWriter.Write(output);
							}
							System.IO.File.Delete(listTempFile);
							backgroundWorker_Url_UploadXJ.ReportProgress(0, listTempFile.Replace(".mxtemp1", ".mx") + "处理完毕！");
						}
						catch
						{
						}
					}
				}
			}
			else if (Rad_Upload_Dispatch_JX_CL.Checked)
			{
				// Load mode reads the package named in txtPath_TU_JX as UTF-16 and splits it the
				// same way as the collect mode.
				string content = "";
				using (StreamReader streamReader = new StreamReader(txtPath_TU_JX.Text, Encoding.Unicode))
				{
					content = streamReader.ReadToEnd();
				}
				List<string> records = content.Split(new string[1]
				{
					"##"
				}, StringSplitOptions.RemoveEmptyEntries).ToList();
				List<StepTranferEntity> entities = new List<StepTranferEntity>();
				foreach (string record in records)
				{
					// A record equal to HelperGlobal.global_nickname is skipped before field
					// splitting.
					if (record == HelperGlobal.global_nickname)
					{
						continue;
					}
					List<string> fields = record.Split(new string[1]
					{
						"@@"
					}, StringSplitOptions.RemoveEmptyEntries).ToList();
					if (fields.Count == 1)
					{
						continue;
					}
					if (fields.Count == 9 || fields.Count == 10)
					{
						StepTranferEntity entity = new StepTranferEntity();
						entity.title = fields[1].ToString();
						entity.outid = fields[0].ToString();
						// Group 1 gives the purchase id and group 2 the text between the
						// underscore and the first dash. For example, "5566_12.5-20" gives
						// outid_cg "5566" and priceText "12.5", while a field with no match leaves
						// both empty.
						Regex regex = new Regex("(\\d+)_([^-]{1,8})-([^-]{1,8})");
						entity.outid_cg = regex.Match(fields[7]).Groups[1].Value;
						entity.priceText = regex.Match(fields[7]).Groups[2].Value;
						if (fields.Count == 10)
						{
							List<string> titles = fields[9].Split(new string[1]
							{
								"222333"
							}, StringSplitOptions.RemoveEmptyEntries).ToList();
							if (titles != null)
							{
								// If any title contains "<", the displayed title list is left
								// empty. The raw list below still gets a copy of every title.
								if (!Program.Join(titles, "").Contains("<"))
								{
									entity.listTitles_LB = titles;
								}
								else
								{
									entity.listTitles_LB = new List<string>();
								}
							}
							entity.listTitles_LB_Raw = new List<string>();
							foreach (string title in titles)
							{
								entity.listTitles_LB_Raw.Add(title);
							}
						}
						entities.Add(entity);
					}
				}
				// The result replaces listJX entirely. Only 10-field records carry title lists;
				// 9-field records give entities without them.
				listJX = entities;
			}
			else if (listId_For_Upload.Count > 0)
			{
				// doneCount counts skipped items, for the percentages reported during packaging.
				int doneCount = 0;
				// Unless filtering is turned off, ids already uploaded by any store in this
				// store's group are removed before matching. The server database or the SQLite
				// copy is used depending on Helper.bSqlite_server.
				if (!Rad_Upload_Dispatch_JX_CL.Checked && !cek_Filter.Checked)
				{
					List<string> listNickName = new List<string>();
					backgroundWorker_Url_UploadXJ.ReportProgress(0, "清除同组店铺上传过的产品...");
					if (!Helper.bSqlite_server)
					{
						// First throws if strNickName is not in the shop table. The group's
						// nicknames, including this store's own, form the filter list.
						var groupId = (from x in Helper.db.ShopNicks
						where x.NickName == strNickName
						select x).First().GroupID;
						foreach (ShopNicks shopNick in (from x in Helper.db.ShopNicks
						where x.GroupID == groupId
						select x).ToList())
						{
							listNickName.Add(shopNick.NickName);
						}
					}
					else
					{
						var groupId = (from x in Helper.db_sqlite.ShopNicks_sqlite
						where x.NickName == strNickName
						select x).First().GroupID;
						foreach (ShopNicks_sqlite shopNick in (from x in Helper.db_sqlite.ShopNicks_sqlite
						where x.GroupID == groupId
						select x).ToList())
						{
							listNickName.Add(shopNick.NickName);
						}
					}
					// The loop walks a snapshot array, so removing ids from listId_For_Upload does
					// not disturb the iteration.
					string[] ids = listId_For_Upload.ToArray();
					int removedCount = 0;
					for (int i = 0; i < ids.Length; i++)
					{
						string sub = ids[i];
						if (!Helper.bSqlite_server)
						{
							if ((from x in Helper.db.History_Upload_1688
							where listNickName.Contains(x.nickname) && x.offerid == sub
							select x).Count() > 0)
							{
								removedCount++;
								listId_For_Upload.Remove(sub);
							}
						}
						else if ((from x in Helper.db_sqlite.History_Upload_1688_sqlite
						where listNickName.Contains(x.nickname) && x.offerid == sub
						select x).Count() > 0)
						{
							removedCount++;
							listId_For_Upload.Remove(sub);
						}
					}
					backgroundWorker_Url_UploadXJ.ReportProgress(0, "清除同组店铺产品共" + removedCount + "个");
				}
				backgroundWorker_Url_UploadXJ.ReportProgress(0, "开始进行类目匹配...");
				List<NewTitleMatch_Taobao> matches = new List<NewTitleMatch_Taobao>();
				Dictionary<Name_Value, List<NewTitleMatch_Taobao>> categoryMap = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
				int progress = 0;
				foreach (string itemId in listId_For_Upload)
				{
					progress++;
					// Progress is the share of ids processed so far, e.g. 3 of 4 gives 3*100/4 =
					// 75.
					Helper.getCategoryID_Name(itemId, ref categoryMap);
					backgroundWorker_Url_UploadXJ.ReportProgress(progress * 100 / listId_For_Upload.Count);
				}
				if (!Rad_Upload_Dispatch_JX_CL.Checked && !Rad_Upload_Dispatch_JX.Checked)
				{
					List<string> listmg = new List<string>();
					// The map is copied with fresh keys and separate lists, so RemoveAll on the
					// original lists never changes a list that is being enumerated.
					Dictionary<Name_Value, List<NewTitleMatch_Taobao>> categoryCopy = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
					foreach (KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> pair in categoryMap)
					{
						Name_Value key = new Name_Value
						{
							t1 = pair.Key.t1,
							t2 = pair.Key.t2
						};
						List<NewTitleMatch_Taobao> items = pair.Value.ToArray().ToList();
						categoryCopy.Add(key, items);
					}
					foreach (KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> entry in categoryCopy)
					{
						foreach (NewTitleMatch_Taobao sub2 in entry.Value)
						{
							if (!listmg.Any((string x) => sub2.OldTitle.Contains(x)))
							{
								continue;
							}
							KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> original = categoryMap.First((KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> x) => x.Key.t1 == entry.Key.t1 && x.Key.t2 == entry.Key.t2);
							List<NewTitleMatch_Taobao> violations = original.Value.Where((NewTitleMatch_Taobao x) => listmg.Any((string y) => x.OldTitle.Contains(y))).ToList();
							if (violations.Count > 0)
							{
								backgroundWorker_Url_UploadXJ.ReportProgress(0, "删除违规产品" + violations.Count + "条");
								original.Value.RemoveAll((NewTitleMatch_Taobao x) => listmg.Any((string y) => x.OldTitle.Contains(y)));
							}
						}
					}
					backgroundWorker_Url_UploadXJ.ReportProgress(0, "违规产品检测完毕...");
				}
				// Categories already assigned to this store (itype 0) are moved straight into
				// matches. What stays in categoryMap is only the categories the user still has to
				// decide on.
				if (!Rad_Upload_Dispatch_JX_CL.Checked)
				{
					if (!Helper.bSqlite_server)
					{
						foreach (NickCategory nickCategory in from x in Helper.db.NickCategory
						where x.nickname == strNickName && x.itype == 0
						select x)
						{
							// FirstOrDefault gives a pair with a null Key when no category id
							// matches, which is how the miss is detected.
							KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> match = categoryMap.FirstOrDefault((KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> x) => x.Key.t1 == nickCategory.tbcategoryid);
							if (match.Key != null)
							{
								matches.AddRange(match.Value);
								categoryMap.Remove(match.Key);
							}
						}
					}
					else
					{
						foreach (NickCategory_sqlite nickCategory in from x in Helper.db_sqlite.NickCategory_sqlite
						where x.nickname == strNickName && x.itype == 0
						select x)
						{
							KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> match = categoryMap.FirstOrDefault((KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> x) => x.Key.t1 == nickCategory.tbcategoryid);
							if (match.Key != null)
							{
								matches.AddRange(match.Value);
								categoryMap.Remove(match.Key);
							}
						}
					}
				}
				else
				{
					// In load mode every category group is accepted as it stands, with no dialog.
					foreach (KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> pair in categoryMap)
					{
						matches.AddRange(pair.Value);
					}
				}
				if (!Rad_Upload_Dispatch_JX_CL.Checked)
				{
					// The dialog is made, shown and disposed on the control's own thread, not on the
					// worker's.
					Invoke((MethodInvoker)delegate
					{
						Form_Category_Dispatch dispatchForm = new Form_Category_Dispatch();
						dispatchForm.setWords(categoryMap, strNickName);
						// The dialog opens only when it has rows, and its checked items are added only
						// on OK. The ignored ids are reported either way, each as "id=" plus the id.
						if (dispatchForm.getRowCount() > 0 && dispatchForm.ShowDialog() == DialogResult.OK)
						{
							matches.AddRange(dispatchForm.CheckItemIdList);
						}
						List<string> ignoredIds = new List<string>();
						foreach (string igronItemId in dispatchForm.IgronItemIdList)
						{
							ignoredIds.Add("id=" + igronItemId);
						}
						backgroundWorker_Url_UploadXJ.ReportProgress(0, "igron:\r\n" + Program.Join(ignoredIds, "\r\n"));
						dispatchForm.Dispose();
					});
				}
				List<StepTranferEntity> packages = new List<StepTranferEntity>();
				backgroundWorker_Url_UploadXJ.ReportProgress(0, "类目匹配完毕，开始制作数据包...");
				foreach (NewTitleMatch_Taobao titleMatch in matches)
				{
					// Each matched item is fetched with the same rate-limit retry as the collect
					// mode.
					StepTranferEntity step = Helper.GetStepEntityFromUrl(titleMatch.itemid);
					if (step.catid == "调用频繁")
					{
						while (step.catid.Contains("频繁"))
						{
							backgroundWorker_Url_UploadXJ.ReportProgress(0, titleMatch.itemid + "数据获取频繁，等候5秒...");
							Thread.Sleep(5000);
							step = Helper.GetStepEntityFromUrl(titleMatch.itemid);
						}
					}
					string cgId = "";
					if (!Rad_Upload_Dispatch_JX_CL.Checked)
					{
						// The purchase id is taken from column 3 of the grid row whose column 1
						// equals the item id. When no row matches, cgId stays empty.
						foreach (DataGridViewRow row in dataGridViewProduct_JX.Rows)
						{
							if (row.Cells[1].Value.ToString() == titleMatch.itemid)
							{
								cgId = row.Cells[3].Value.ToString();
								break;
							}
						}
						StepTranferEntity stepCg = Helper.GetStepEntityFromUrl(cgId);
						if (stepCg.catid == "调用频繁")
						{
							while (stepCg.catid.Contains("频繁"))
							{
								backgroundWorker_Url_UploadXJ.ReportProgress(0, cgId + "数据获取频繁，等候5秒...");
								Thread.Sleep(5000);
								stepCg = Helper.GetStepEntityFromUrl(cgId);
							}
						}
						// The listing keeps its own title and outid but takes images, description,
						// category, colours, SKUs, price and quantity text from the purchase
						// source.
						step.itemimages = stepCg.itemimages;
						step.desc = stepCg.desc;
						step.catid = stepCg.catid;
						step.colorlist = stepCg.colorlist;
						step.skulist = stepCg.skulist;
						step.priceText = stepCg.priceText;
						step.qualityText = stepCg.qualityText;
						step.skupriceList = stepCg.skupriceList;
					}
					else if (dic_item_itemcg.ContainsKey(titleMatch.itemid))
					{
						// In load mode the purchase id comes from dic_item_itemcg instead, and the
						// item's own data is kept.
						cgId = dic_item_itemcg[titleMatch.itemid];
					}
					string[] hvtImgUrls = Helper.GetHvtImgUrls(step.desc);
					step.desc = "";
					foreach (string str in hvtImgUrls)
					{
						step.desc = step.desc + "<img style=\"min-width: 750.0px;\" src=\"" + str + "\" align=\"absmiddle\" />";
					}
					// Each skip counts as done for progress; e.g. the third skip among 8 ids
					// reports 3*100/8 = 37. Delisted items, items with empty category, title or
					// description, and items with no main images are all skipped.
					if (step.catid.IndexOf("下架") != -1)
					{
						doneCount++;
						backgroundWorker_Url_UploadXJ.ReportProgress(doneCount * 100 / listId_For_Upload.Count, titleMatch.itemid + "——产品已下架!");
						continue;
					}
					// The description is empty when Helper.GetHvtImgUrls found no image URLs, so
					// an item with no description pictures is skipped here.
					if (step.catid == "" || step.title == "" || step.desc == "")
					{
						doneCount++;
						backgroundWorker_Url_UploadXJ.ReportProgress(doneCount * 100 / listId_For_Upload.Count, titleMatch.itemid + "——获取产品为空!");
						continue;
					}
					if (step.itemimages.Count == 0)
					{
						doneCount++;
						backgroundWorker_Url_UploadXJ.ReportProgress(doneCount * 100 / listId_For_Upload.Count, titleMatch.itemid + "——获取产品主图为空!");
						continue;
					}
					// The item folder sits beside the package, e.g. "D:\\x\\list.mx" with outid 42
					// gives "D:\\x\\list\\42\\".
					string itemDir = txtPath_TU_JX.Text.Replace(".mx", "") + "\\" + step.outid + "\\";
					step.itemimages.RemoveAll((string x) => x.ToUpper().Contains(".SS2"));
					if (!Directory.Exists(itemDir + "tbi\\"))
					{
						Directory.CreateDirectory(itemDir + "tbi\\");
					}
					List<string> files = new List<string>();
					files.Clear();
					getFiles(new DirectoryInfo(itemDir + "tbi\\"), ref files, false, false);
					// In this mode pictures download one at a time, and each main image entry
					// becomes its local path or "". If tbi already has files, the list keeps its
					// remote URLs.
					if (files.Count == 0)
					{
						int downloaded = 0;
						for (int i = 0; i < step.itemimages.Count; i++)
						{
							if (!Directory.Exists(itemDir + "tbi\\"))
							{
								Directory.CreateDirectory(itemDir + "tbi\\");
							}
							string imageFile = itemDir + "tbi\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
							Thread.Sleep(100);
							if (Helper.HttpUploadFile_TDYZ_NotTD(step.itemimages[i], step.catid, ref tuMessage))
							{
								if (Helper.DownloadImage(step.itemimages[i], imageFile, false))
								{
									step.itemimages[i] = imageFile;
									downloaded++;
								}
								else
								{
									step.itemimages[i] = "";
								}
							}
							else
							{
								step.itemimages[i] = "";
							}
						}
						// When no main image could be downloaded, the item is skipped. Its folders
						// stay on disk.
						if (downloaded == 0)
						{
							doneCount++;
							backgroundWorker_Url_UploadXJ.ReportProgress(doneCount * 100 / listId_For_Upload.Count, titleMatch.itemid + "——获取产品主图为空!");
							continue;
						}
					}
					files.Clear();
					getFiles(new DirectoryInfo(itemDir + "pro\\"), ref files, false, false);
					if (files.Count == 0)
					{
						if (step.colorlist != null)
						{
							for (int i = 0; i < step.colorlist.Count; i++)
							{
								ColorSkuEntity colorSkuEntity = step.colorlist[i];
								string colorImage = colorSkuEntity.imagepath;
								if (string.IsNullOrEmpty(colorImage))
								{
									continue;
								}
								if (Helper.HttpUploadFile_TDYZ_NotTD(colorImage, step.catid, ref tuMessage))
								{
									if (colorImage.ToUpper().Contains(".SS2"))
									{
										colorSkuEntity.imagepath = "";
									}
									else
									{
										if (!Directory.Exists(itemDir + "pro\\"))
										{
											Directory.CreateDirectory(itemDir + "pro\\");
										}
										string colorFile = itemDir + "pro\\" + ToImageFileName(colorSkuEntity.name) + ".jpg";
										// A successful download replaces the colour's imagepath
										// with the local file, and a failed one clears it.
										if (Helper.DownloadImage(colorSkuEntity.imagepath, colorFile, false))
										{
											colorSkuEntity.imagepath = colorFile;
										}
										else
										{
											colorSkuEntity.imagepath = "";
										}
									}
								}
								else
								{
									colorSkuEntity.imagepath = "";
								}
							}
						}
						if (step.skulist != null)
						{
							for (int i = 0; i < step.skulist.Count; i++)
							{
								SkuEntity skuEntity = step.skulist[i];
								string skuImage = skuEntity.imagepath;
								if (!string.IsNullOrEmpty(skuImage))
								{
									if (Helper.HttpUploadFile_TDYZ_NotTD(skuImage, step.catid, ref tuMessage))
									{
										if (skuImage.ToUpper().Contains(".SS2"))
										{
											skuEntity.imagepath = "";
											continue;
										}
										string skuFile = itemDir + "pro\\" + ToImageFileName(skuEntity.skuName) + ".jpg";
										// SKU pictures follow the same rule as colours: local path
										// on success, "" on failure or rejection.
										if (Helper.DownloadImage(skuEntity.imagepath, skuFile, false))
										{
											skuEntity.imagepath = skuFile;
										}
										else
										{
											skuEntity.imagepath = "";
										}
									}
									else
									{
										skuEntity.imagepath = "";
									}
								}
							}
						}
					}
					files.Clear();
					getFiles(new DirectoryInfo(itemDir + "des\\"), ref files, false, false);
					if (files.Count == 0)
					{
						string[] descImgUrls = Helper.GetHvtImgUrls(step.desc);
						foreach (string descImg in descImgUrls)
						{
							if (!string.IsNullOrEmpty(descImg) && Helper.HttpUploadFile_TDYZ_NotTD(descImg, step.catid, ref tuMessage) && !descImg.ToUpper().Contains(".SS2"))
							{
								if (!Directory.Exists(itemDir + "des\\"))
								{
									Directory.CreateDirectory(itemDir + "des\\");
								}
								string descFile = itemDir + "des\\" + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
								Thread.Sleep(100);
								// Description pictures are saved to des, but step.desc keeps the
								// remote URLs, and the download result is not checked.
								Helper.DownloadImage(descImg, descFile, false);
							}
						}
					}
					// outid_cg is set from the grid lookup or from dic_item_itemcg, and is empty
					// when neither found the item.
					step.outid_cg = cgId;
					if (step.outid != step.outid_cg)
					{
						string cekDir = itemDir + "cekimages\\";
						if (!Directory.Exists(cekDir))
						{
							Directory.CreateDirectory(cekDir);
						}
						StepTranferEntity stepCheck = Helper.GetStepEntityFromUrl(step.outid_cg);
						if (stepCheck.catid == "调用频繁")
						{
							while (stepCheck.catid.Contains("频繁"))
							{
								backgroundWorker_Url_UploadXJ.ReportProgress(0, step.outid_cg + "数据获取频繁，等候5秒...");
								Thread.Sleep(5000);
								stepCheck = Helper.GetStepEntityFromUrl(step.outid_cg);
							}
						}
						if (stepCheck.catid.Contains("下架"))
						{
							backgroundWorker_Url_UploadXJ.ReportProgress(0, step.outid_cg + "已下架...");
							// A delisted purchase source drops the whole item here, after its
							// images were already downloaded, so the folder exists but no entity
							// is added.
							continue;
						}
						try
						{
							// Each purchase image is downloaded into cekimages. If that entity has
							// no image list, the empty catch ends the loop silently.
							for (int i = 0; i < stepCheck.itemimages.Count; i++)
							{
								string cekFile = cekDir + Helper.GetTimeStamp(DateTime.Now) + ".jpg";
								Thread.Sleep(100);
								Helper.DownloadImage(stepCheck.itemimages[i], cekFile, false);
							}
						}
						catch
						{
						}
					}
					// A title typed into grid column 5 replaces the fetched title only when it is
					// longer than 10 characters.
					foreach (DataGridViewRow row in dataGridViewProduct_JX.Rows)
					{
						if (row.Cells[1].Value.ToString() == step.outid)
						{
							if (row.Cells[5].Value != null && row.Cells[5].Value.ToString().Length > 10)
							{
								step.title = row.Cells[5].Value.ToString();
							}
							break;
						}
					}
					// Only entities with a non-empty title end up in the package list.
					if (!string.IsNullOrEmpty(step.title))
					{
						packages.Add(step);
					}
				}
				// The new list replaces listJX, so earlier results are discarded even when every
				// item was skipped.
				listJX = new List<StepTranferEntity>();
				listJX = packages;
			}
		}

		/// <summary>
		/// Turns a colour or SKU name into a file name by replacing each character from
		/// Path.GetInvalidFileNameChars with '_', e.g. "Red/Blue" becomes "Red_Blue". Null or empty
		/// input is returned unchanged, so the caller's appended ".jpg" becomes the whole file
		/// name.
		/// </summary>
		private static string ToImageFileName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return name;
			}
			char[] invalid = Path.GetInvalidFileNameChars();
			StringBuilder builder = new StringBuilder(name.Length);
			foreach (char c in name)
			{
				builder.Append(Array.IndexOf(invalid, c) >= 0 ? '_' : c);
			}
			return builder.ToString();
		}
	}
}
