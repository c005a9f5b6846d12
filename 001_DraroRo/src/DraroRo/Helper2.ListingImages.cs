/*
 * Builds the image lists for one product listing and collects its variant properties for the
 * spreadsheet. GetImage_Mobile decides between two sources for the description images. It either
 * reads a ready folder or merges, resizes and re-slices the description pictures through the step
 * folders. It then applies optional shuffling and random removal, and picks the list of main
 * pictures. Main-picture selection keeps state across calls through the caller's listFirst_Used
 * and listFive_Used, so the same first and fifth pictures are not reused until every candidate has
 * been used. SetCSV walks step.skulist_all and appends property ids, names and raw attributes to
 * the lists the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security;
using System.Management;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web.Script.Serialization;
using System.Media;

namespace DraroRo
{   
    public partial class Helper2
    {
        public static string XXSRFTOKEN = "";
        public static string TraceID = "";

        /// <summary>
        /// Fills four outputs through ref parameters: MobileList, PCList, the ordered main pictures
        /// in itemlist, and tuMessage. Any exception is caught at the end, so the outputs assigned
        /// before the failure are kept and tuMessage gets the error text. bNoDesc controls both the
        /// extra slicing of desktop pictures and how the mobile and desktop lists are assigned.
        /// </summary>
        public static void GetImage_Mobile(BackgroundWorker bg, CsvIndex csvindex, List<string> lSubImg,
        StepTranferEntity step, int bNoDesc, List<string> listItemImages, List<string> listDescImage0,
        List<string> pstrFirstImg, List<string> pstrFiveImg, List<string> listFirst_Used, List<string> listFive_Used, bool bFiveLX, bool bDeleteSJ,
        ref List<string> itemlist, ref List<string> MobileList, ref List<string> PCList, ref string tuMessage)
        {
            try
            {
                // Used only for the random removal further down; the other random choices create
                // their own generators or shuffle by Guid.
                Random random = new Random();
                List<string> lImage = new List<string>();
                List<string> lPM = new List<string>();
                // lPM is a copy, so the later shuffle, removal and replacement never change the
                // caller's listDescImage0.
                foreach (var inc in listDescImage0) { lPM.Add(inc); }

                if (!csvindex.bImg_setdesc)
                {
                    //主图跟详情一致
                    if (!string.IsNullOrEmpty(step.wDesPath))
                    {
                        // The mobile list comes straight from the wDesPath folder. If that folder
                        // gives nothing, it is built from the description pictures instead.
                        // Otherwise the found files are passed through SetMobileImages2 into a
                        // fresh list.
                        Helper.getFiles(new DirectoryInfo(step.wDesPath), ref lImage);
                        if (lImage.Count == 0)
                        {
                            Helper.SetMobileImages(lPM, ref lImage);
                        }
                        else
                        {
                            List<string> lImage2 = new List<string>();
                            Helper.SetMobileImages2(lImage, ref lImage2);
                            lImage = lImage2;
                        }
                    }
                }
                else
                {
                    if (lPM.Count > 0)
                    {
                        #region 添加详情宝贝图

                        // All four work folders must exist before the merge, resize and slice
                        // steps write into them.
                        if (!Directory.Exists(step.tDescPath)) { Directory.CreateDirectory(step.tDescPath); }
                        if (!Directory.Exists(step.pDescPath)) { Directory.CreateDirectory(step.pDescPath); }
                        if (!Directory.Exists(step.tWDescPath)) { Directory.CreateDirectory(step.tWDescPath); }
                        if (!Directory.Exists(step.pWDescPath)) { Directory.CreateDirectory(step.pWDescPath); }

                        try
                        {
                            // A 0.jpg in the folder is treated as proof that the folder was
                            // already filled, so a second run reuses it instead of merging again.
                            // The 800 width is for the desktop set.
                            if (!File.Exists(step.tDescPath + "\\0.jpg"))
                            {
                                MergerImg_V(lPM, step.tDescPath + @"\sort.jpg", bg, 800);
                            }
                            lImage.Clear();

                            if (lImage.Count == 0)
                            {
                                if (!File.Exists(step.tWDescPath + "\\0.jpg"))
                                {
                                    List<string> l2 = new List<string>();
                                    Helper.getFiles(new DirectoryInfo(step.tDescPath), ref l2);

                                    foreach (var pic in l2)
                                    {
                                        DateTime star = System.DateTime.Now;
                                        try
                                        {
                                            using (Bitmap ho = new Bitmap(pic))
                                            {
                                                FileInfo fi = new FileInfo(pic);
                                                // Each merged desktop piece is resized to a 620
                                                // width into the mobile folder under the same file
                                                // name. A picture that fails is reported and
                                                // skipped, and the others still go through.
                                                PicSized(ho, step.tWDescPath + "\\" + fi.Name, 620, System.Drawing.Imaging.ImageFormat.Jpeg, bg);
                                                TimeSpan sys = DateTime.Now - star;
                                                bg.ReportProgress(50, "适配图片" + step.tWDescPath + @"\" + fi.Name + "用时" + sys.TotalMilliseconds + "毫秒");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            bg.ReportProgress(50, "适配图片" + pic + "出错" + ex.ToString());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!File.Exists(step.tWDescPath + "\\0.jpg"))
                                {
                                    MergerImg_V(lImage, step.tWDescPath + @"\sort.jpg", bg, 620);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // If merging or resizing throws, the mobile list falls back to the
                            // same wDesPath logic used when bImg_setdesc is off.
                            if (!string.IsNullOrEmpty(step.wDesPath))
                            {
                                Helper.getFiles(new DirectoryInfo(step.wDesPath), ref lImage);
                                if (lImage.Count == 0)
                                {
                                    Helper.SetMobileImages(listDescImage0, ref lImage);
                                }
                                else
                                {
                                    List<string> lImage2 = new List<string>();
                                    Helper.SetMobileImages2(lImage, ref lImage2);
                                    lImage = lImage2;
                                }
                            }
                        }
                            // Desktop pieces are re-sliced only when bNoDesc is 0. When at least
                            // one slice succeeds, the new slices replace lPM; otherwise lPM keeps
                            // the original description pictures.
                            if (File.Exists(step.tDescPath + "\\0.jpg") && bNoDesc == 0)
                            {
                                List<string> l = new List<string>();
                                Helper.getFiles(new DirectoryInfo(step.tDescPath), ref l);
                                List<string> listProp = new List<string>();
                                l = l.OrderBy(x => PieceNumber(x)).ThenBy(x => x, StringComparer.Ordinal).ToList();
                                foreach (var pic in l)
                                {
                                    try
                                    {
                                        // The pause spaces out both the time-seeded new Random()
                                        // and the DateTime.Now.Ticks prefix of the output name, so
                                        // consecutive pictures get different slice heights and
                                        // file names.
                                        Thread.Sleep(50);
                                        // The slice height comes from Random.Next, whose upper
                                        // bound is exclusive: with h1 = 600 and h2 = 900 it lies
                                        // in 600..899. If h1 is greater than h2, Next throws, and
                                        // the empty catch skips that picture.
                                        int iMinRandom = new Random().Next((int)csvindex.delImg_setdesc_h1, (int)csvindex.delImg_setdesc_h2);
                                        cutDescPics(bg, pic, step.pDescPath + "\\" + DateTime.Now.Ticks, iMinRandom, ref listProp);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (listProp.Count > 0)
                                {
                                    lPM = listProp;
                                }

                            }
                            if (File.Exists(step.tWDescPath + "\\0.jpg"))
                            {
                                List<string> l = new List<string>();
                                Helper.getFiles(new DirectoryInfo(step.tWDescPath), ref l);
                                List<string> listProp = new List<string>();

                                // Numbered pieces are sorted by their number, so "2.jpg" comes
                                // before "10.jpg".
                                l = l.OrderBy(x => PieceNumber(x)).ThenBy(x => x, StringComparer.Ordinal).ToList();

                                foreach (var pic in l)
                                {
                                    try
                                    {
                                        Thread.Sleep(50);
                                        int iMinRandom = new Random().Next((int)csvindex.delImg_setdesc_h1, (int)csvindex.delImg_setdesc_h2);
                                        cutDescPics(bg, pic, step.pWDescPath + "\\" + DateTime.Now.Ticks, iMinRandom, ref listProp);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // If no mobile slice was produced, the code falls back to the
                                // wDesPath folder so the mobile list is not left empty.
                                if (listProp.Count > 0)
                                {
                                    lImage = listProp;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(step.wDesPath))
                                    {
                                        Helper.getFiles(new DirectoryInfo(step.wDesPath), ref lImage);
                                        if (lImage.Count == 0)
                                        {
                                            Helper.SetMobileImages(listDescImage0, ref lImage);
                                        }
                                        else
                                        {
                                            List<string> lImage2 = new List<string>();
                                            Helper.SetMobileImages2(lImage, ref lImage2);
                                            lImage = lImage2;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(step.wDesPath))
                                {
                                    Helper.getFiles(new DirectoryInfo(step.wDesPath), ref lImage);
                                    if (lImage.Count == 0)
                                    {
                                        Helper.SetMobileImages(listDescImage0, ref lImage);
                                    }
                                    else
                                    {
                                        List<string> lImage2 = new List<string>();
                                        Helper.SetMobileImages2(lImage, ref lImage2);
                                        lImage = lImage2;
                                    }
                                }
                            }
                        #endregion
                    }
                }
                // Only the first five positions are shuffled; ordering by a fresh Guid gives a
                // random order. With eight pictures, positions 0 to 4 are permuted and positions 5
                // to 7 stay as they were. Lists shorter than five shuffle everything they have.
                if (bFiveLX)
                {
                    //5图乱序
                    List<string> s = lPM.Take(5).ToList();
                    s = s.OrderBy(x => Guid.NewGuid()).ToList();
                    for (int i = 0; i < s.Count; i++)
                    {
                        lPM[i] = s[i];
                    }

                    List<string> s2 = lImage.Take(5).ToList();
                    s2 = s2.OrderBy(x => Guid.NewGuid()).ToList();
                    for (int i = 0; i < s2.Count; i++)
                    {
                        lImage[i] = s2[i];
                    }
                }

                if (bDeleteSJ)
                {
                    if (lPM.Count > 0)
                    {
                        // Random.Next's upper bound is exclusive, so the index lies in 0..Count-2.
                        // The last picture is removed only when it is the only one.
                        int isj = random.Next(0, lPM.Count - 1);
                        lPM.RemoveAt(isj);
                    }
                    if (lImage.Count > 0)
                    {
                        int isj = random.Next(0, lImage.Count - 1);
                        lImage.RemoveAt(isj);
                    }
                }


                // With mode 0 the desktop list is empty. With mode 1 both outputs refer to the
                // same list instance. With mode 2 desktop gets lPM. Any other value leaves
                // MobileList and PCList as the caller passed them.
                if (bNoDesc == 0)
                {
                    MobileList = lImage;
                    PCList = new List<string>();
                }
                else if (bNoDesc == 1)
                {
                    MobileList = lImage;
                    PCList = lImage;
                }
                else if (bNoDesc == 2)
                {
                    MobileList = lImage;
                    PCList = lPM;
                }


                #region 计算主图

                string sFirst = "";//1第一
                // A copy is taken so that filtering and shuffling never touch pstrFirstImg.
                List<string> strFirstImg = pstrFirstImg.ToArray().ToList();
                if (strFirstImg != null && listItemImages.Count > 0 && strFirstImg.Count != 0)
                {
                    strFirstImg = strFirstImg.Where(x => (!listFirst_Used.Contains(x)))
                        .OrderBy(x => Guid.NewGuid()).ToList();
                    // When every candidate has been used, the used list is cleared and all
                    // candidates are eligible again. Because pstrFirstImg is non-empty here, index
                    // 0 always exists afterwards. An empty-string pick leaves sFirst empty and
                    // marks nothing as used.
                    if (strFirstImg == null || strFirstImg.Count == 0)
                    {
                        listFirst_Used.Clear();
                        strFirstImg = pstrFirstImg.Where(x => (!listFirst_Used.Contains(x))).OrderBy(x => Guid.NewGuid()).ToList();
                    }
                    if (strFirstImg[0] != "")
                    {
                        sFirst = strFirstImg[0];
                        listFirst_Used.Add(sFirst);
                    }
                }


                string sFif = "";//5第五
                List<string> strFiveImg = pstrFiveImg.ToArray().ToList();
                // A fifth picture is chosen only when there are more than two item images. It
                // follows the same used-list rotation as the first picture.
                if (strFiveImg != null && listItemImages.Count > 2 && strFiveImg.Count != 0)
                {
                    strFiveImg = strFiveImg.Where(x => (!listFive_Used.Contains(x)))
                        .OrderBy(x => Guid.NewGuid()).ToList();
                    if (strFiveImg == null || strFiveImg.Count == 0)
                    {
                        listFive_Used.Clear();
                        strFiveImg = pstrFiveImg.Where(x => (!listFive_Used.Contains(x))).OrderBy(x => Guid.NewGuid()).ToList();
                    }
                    if (strFiveImg[0] != "")
                    {
                        sFif = strFiveImg[0];
                        listFive_Used.Add(sFif);
                    }
                }
                // Removes duplicates and every remaining fifth candidate, not only the chosen one,
                // along with the chosen first and fifth pictures. It then keeps a random seven.
                List<string> newlist = listItemImages
                    //去除与第五张一样的图片
                    .Distinct().Where(x => !strFiveImg.Any(y => x == y))
                    //不能与第一张第五张一样
                    .Where(x => x != sFirst && x != sFif)
                    .OrderBy(x => Guid.NewGuid()).Take(7).ToList();
                // The first picture always goes to the front, so the list can reach eight entries.
                if (sFirst != "")
                {
                    if (newlist.Count == 0)
                    {
                        newlist.Add(sFirst);
                    }
                    else
                    {
                        newlist.Insert(0, sFirst);
                    }
                }
                // The fifth picture is appended while the list has fewer than five entries.
                // Otherwise it overwrites index 4. With the first plus seven others, the picture
                // at index 4 is replaced. With three entries it becomes the fourth.
                if (sFif != "")
                {
                    if (newlist.Count < 2)
                    {
                        newlist.Add(sFif);
                    }
                    else
                    {
                        if (newlist.Count < 5)
                        {
                            newlist.Add(sFif);
                        }
                        else
                        {
                            newlist[4] = sFif;
                        }
                    }
                }

                itemlist = newlist;
                #endregion

                #region 乱序导出主图
                // A random sub-image is used with ImageHelper.SavePropImg on the first main
                // picture along with the "赠" text. The result is saved next to the source under a
                // timestamped name and replaces entry 0.
                if (lSubImg != null && lSubImg.Count > 0 && itemlist.Count > 0)
                {
                    lSubImg = lSubImg.OrderBy(x => Guid.NewGuid()).ToList();
                    string simg = itemlist[0];
                    //增加赠
                    using (Bitmap srcBmp = new Bitmap(simg))
                    using (Bitmap subBmp = new Bitmap(lSubImg[0]))
                    using (System.Drawing.Bitmap bitmap = ImageHelper.SavePropImg(srcBmp, subBmp,
                        0, 0, "赠", "", "1"))
                    {
                        string strFile = simg + Helper.GetTimeStamp(DateTime.Now) + "tempi";
                        bitmap.Save(strFile);
                        simg = strFile;
                    }

                    itemlist[0] = simg;
                }

                #region 天币
                if (csvindex.bImg_settbi)
                {
                    if (!Directory.Exists(step.pTbiPath)) { Directory.CreateDirectory(step.pTbiPath); }

                    for (int i = 0; i < itemlist.Count; i++)
                    {
                        try
                        {
                            string temppath = step.pTbiPath + "\\" + DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ".jpg";

                            // For each picture, an odd or even draw from 1..99 picks the sign. The
                            // angle is drawn from 1 up to delImg_settbi - 1. If delImg_settbi is
                            // below 1, Next throws, and the catch keeps that picture unchanged.
                            Random r2 = new Random();
                            int i2 = r2.Next(1, 100);
                            int irand = r2.Next(1, (int)csvindex.delImg_settbi);

                            bool b = false;
                            if (i2 % 2 == 0)
                            {
                                b = ResignImg(new Bitmap(itemlist[i]), temppath,
                                irand * -1, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            else
                            {
                                b = ResignImg(new Bitmap(itemlist[i]), temppath,
                                irand, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }

                            // The entry is replaced only when ResignImg reports success and the
                            // new file actually exists. Otherwise the original path stays.
                            if (b)
                            {
                                if (File.Exists(temppath))
                                {
                                    itemlist[i] = temppath;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                tuMessage = "error:" + ex.ToString();
            }
        }

        private static int PieceNumber(string path)
        {
            int n;
            return int.TryParse(Path.GetFileNameWithoutExtension(path), out n) ? n : int.MaxValue;
        }

        /// <summary>
        /// Results come back by appending to listCSVProp, listCPropID and listCPropName; the
        /// returned list is always empty. listItemImage, listMdescList, listDescImage and path are
        /// not read here.
        /// </summary>
        public static List<string> SetCSV(List<string> listItemImage, List<string> listMdescList,
            List<string> listDescImage, List<string> listCSVProp, List<string> listCPropID,
            List<string> listCPropName, StepTranferEntity step, string path)
        {
            List<string> list = new List<string>();

            List<string> listRemarks = new List<string>();
            List<string> listSkuName = new List<string>();
            foreach (var kds in step.skulist_all)
            {
                string id = "";
                List<string> csvprop = new List<string>();
                string name = "";
                // Each group's id and name end up as the values from its last entry. Every raw
                // attribute is added to listCSVProp whether or not its value contains "-".
                foreach (var kd in kds)//配置项0
                {
                    name = kd.name;
                    // kd.attribute is split on ':' with empty parts dropped. If fewer than two
                    // parts remain, indexing [1] throws, and nothing in this method catches it.
                    string attribute = kd.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    string value = kd.attribute.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[1];

                    string gg = kd.skuName;
                    string bz = kd.remarks;

                    id = attribute;
                    if (value.Contains("-") && !string.IsNullOrEmpty(bz))
                    {
                        listRemarks.Add(kd.attribute + ":" + bz);
                    }
                    if (value.Contains("-") && !string.IsNullOrEmpty(gg))
                    {
                        listSkuName.Add(kd.attribute + ":" + gg);
                    }
                    // Only entries whose value contains "-" contribute their skuName to the
                    // group's joined name.
                    if (value.Contains("-"))
                    {
                        csvprop.Add(gg);
                    }
                    listCSVProp.Add(kd.attribute);
                }
                // A group adds an id and joined name only if at least one of its entries had a "-"
                // value. The skuNames are joined with the separator ";" + name + ";".
                if (csvprop.Count > 0)
                {
                    listCPropID.Add(id);
                    listCPropName.Add(Program.Join(csvprop, ";" + name + ";"));
                }
            }

            return list;
        }
    }
}
