/*
 * Loads the product row selected in grid_csv into the form: its title, spin-off titles,
 * description text, SKU table, link text, and the images kept in per-product folders under
 * dicPath. ShowCurrentPics and clickOperation both read the row at iCurrentRow and clear every
 * shared list, ImageList and ListView. They then rebuild the folder paths from the product id,
 * create missing folders, collect files with getFiles and add list items by image kind. The
 * toolbar, grid and delete handlers change iCurrentRow or the files on disk, then call one of the
 * two loaders to redraw. GetHtmlDesc and GetHvtImgUrls extract image sources from description HTML
 * and rewrite them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using tbconfig.bll;
using DraroRo;


namespace ImageProcessing
{
    public partial class ImageProcessing3_combi : Form
    {
        /// <summary>
        /// Rebuilds the whole view for the product at iCurrentRow; the SKU grid is marked from
        /// sdata. Any exception is caught and shown in a message box, so a partly filled view can
        /// remain after an error.
        /// </summary>
        private void ShowCurrentPics()
        {
            try
            {
                // All shared lists and both ImageList/ListView pairs are emptied before the early
                // return below. Switching products therefore never leaves items from the previous
                // one, and with no row selected the view ends up blank.
                item_picList_back.Clear();
                item_picList.Clear();
                item_picList_new.Clear();
                props_picList.Clear();
                desc_picList.Clear();
                part_picList.Clear();
                wirddesc_picList.Clear();
                imageList2.Images.Clear();
                listView2.Items.Clear();

                item_cekimages_list.Clear();
                mp4List.Clear();
                imageList1.Images.Clear();
                listView1.Items.Clear();

                if (iCurrentRow == -1) return;
                // Each grid row carries its StepTranferEntity in Tag. theOne is set to the same
                // entity, and the null checks below read it.
                StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
                theOne = entity;
                txtBoxTitle.Text = entity.title;

                // A null title list leaves the box unchanged, so it may still hold the previous
                // product's lines.
                if (theOne.listTitles_LB != null)
                    txtTitles.Lines = theOne.listTitles_LB.ToArray();

                // If the titles box still holds its prompt text after loading, the product title
                // is used instead.
                if (txtTitles.Text == "请录入裂变标题")
                    txtTitles.Text = entity.title;

                // A stored "-" means no value and shows as an empty box; a null value leaves the
                // box as it was.
                if (theOne.strFirstImg != null)
                    txtFirst.Text = entity.strFirstImg == "-" ? "" : entity.strFirstImg;
                if (theOne.strFifImg != null)
                    txtFifth.Text = entity.strFifImg == "-" ? "" : entity.strFifImg;

                txtDesc.Text = setText(entity.desNoImg);

                dv_SkuNames.Rows.Clear();

                // The loop walks every row of grid_csv, not only the current one, so dv_SkuNames
                // lists the SKUs of all loaded products, each tagged with its outid in column 1.
                foreach (DataGridViewRow dgrow in grid_csv.Rows)
                {
                    StepTranferEntity subSku1 = (StepTranferEntity)dgrow.Tag;
                    if (subSku1.listSkuNames != null)
                        foreach (var sku1 in subSku1.listSkuNames)
                        {
                            // A SKU entry is split on "**" with empty parts dropped. For example,
                            // "Red**S**M" gives ["Red","S","M"]; the first part is the SKU name
                            // and any further parts go to column 3 in the branch below. An entry
                            // made only of separators gives an empty list, and the exception from
                            // listSku[0] is caught at the end of the method.
                            List<string> listSku = sku1.Split(new string[] { "**" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            if (listSku.Count == 1)
                            {
                                int rowIndex = dv_SkuNames.Rows.Add();
                                // sdata keys have the form outid:skuName. A SKU listed in
                                // deleteSku gets column 0 unchecked; every other SKU is checked.
                                if (sdata.deleteSku.Contains(subSku1.outid + ":" + listSku[0]))
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = false;
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = true;
                                // Column 5 is checked when the key outid:skuName appears in
                                // needListSku.
                                if (sdata.needListSku.Contains(subSku1.outid + ":" + listSku[0]))
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = true;
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = false;
                                // Price entries are matched by prefix against the key
                                // outid:skuName:, and the price is whatever remains after that key
                                // is removed. For outid 123 and SKU Red, the entry "123:Red:59"
                                // gives 59. When several entries start with the key, First takes the
                                // earliest; with no match, column 4 is left empty.
                                if (sdata.priceListSku.Any(x => x.StartsWith(subSku1.outid + ":" + listSku[0] + ":")))
                                    dv_SkuNames.Rows[rowIndex].Cells[4].Value = sdata.priceListSku.First(x => x.StartsWith(subSku1.outid + ":" + listSku[0] + ":")).Replace(subSku1.outid + ":" + listSku[0] + ":", "");
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[4].Value = "";
                                dv_SkuNames.Rows[rowIndex].Cells[1].Value = subSku1.outid;
                                dv_SkuNames.Rows[rowIndex].Cells[2].Value = listSku[0];
                            }
                            else
                            {
                                // Multi-part SKUs fill the same columns as single ones, plus
                                // column 3 for the extra parts.
                                int rowIndex = dv_SkuNames.Rows.Add();
                                if (sdata.needListSku.Contains(subSku1.outid + ":" + listSku[0]))
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = true;
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = false;

                                if (sdata.priceListSku.Any(x => x.StartsWith(subSku1.outid + ":" + listSku[0] + ":")))
                                    dv_SkuNames.Rows[rowIndex].Cells[4].Value = sdata.priceListSku.First(x => x.StartsWith(subSku1.outid + ":" + listSku[0] + ":")).Replace(subSku1.outid + ":" + listSku[0] + ":", "");
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[4].Value = "";

                                if (sdata.deleteSku.Contains(subSku1.outid + ":" + listSku[0]))
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = false;
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = true;
                                // Column 5 is written twice in this branch, and this later write
                                // from needSku is the value that stays: a SKU in needSku ends up
                                // unchecked, any other checked.
                                if (sdata.needSku.Contains(subSku1.outid + ":" + listSku[0]))
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = false;
                                else
                                    dv_SkuNames.Rows[rowIndex].Cells[5].Value = true;

                                dv_SkuNames.Rows[rowIndex].Cells[1].Value = subSku1.outid;
                                dv_SkuNames.Rows[rowIndex].Cells[2].Value = listSku[0];
                                // Parts after the first are gathered and passed to
                                // DraroRo.Program.Join with the same "**" separator; for
                                // ["Red","S","M"], column 3 receives the join of "S" and "M".
                                List<string> mortgage = new List<string>();
                                for (int i = 1; i <= listSku.Count - 1; i++)
                                {
                                    mortgage.Add(listSku[i]);
                                }
                                dv_SkuNames.Rows[rowIndex].Cells[3].Value = DraroRo.Program.Join(mortgage, "**");
                            }
                        }

                }


                string strOutId = entity.outid;
                // An outid containing "LB" gets only a note saying the product has spin-off titles
                // and no definite source listing. Any other id is placed into a Taobao item page
                // address.
                if (strOutId.Contains("LB"))
                    textBoxLink.Text = strOutId + "-裂变标题，无明确上家";
                else
                    textBoxLink.Text = "http://item.taobao.com/item.htm?id=" + strOutId;

                // Double quotes are stripped from the id because it becomes part of folder paths,
                // and Windows does not allow that character in paths.
                strCurrentOutID = strOutId.Replace("\"", "");

                // Each product folder path is the root string from Core.etp123("1"), plus the
                // product id, plus a per-kind suffix from Core.etp123; the returned strings are
                // used exactly as given.
                DirectoryInfo dicPhoteRoot = new DirectoryInfo(dicPath);
                //图片根目录
                strDicRoot = dicPhoteRoot.FullName + Core.etp123("1");
                strDicTemp = dicPhoteRoot.FullName + Core.etp123("2");

                strNewDescPicPath = strDicRoot + strCurrentOutID + Core.etp123("3");
                strPartPath = strDicRoot + strCurrentOutID + Core.etp123("4");
                strBackItemPicPath = strDicRoot + strCurrentOutID + Core.etp123("5");
                strNewItemPicPath = strDicRoot + strCurrentOutID + Core.etp123("6");
                strNewWDescPicPath = strDicRoot + strCurrentOutID + Core.etp123("7");
                strProPicPath = strDicRoot + strCurrentOutID + Core.etp123("8");
                strAVIPath = strDicRoot + strCurrentOutID + Core.etp123("9");
                strcekimages = strDicRoot + strCurrentOutID + "\\cekimages\\";

                // Missing folders are created so that each getFiles call below has an existing
                // folder to read.
                if (!Directory.Exists(strDicRoot + strCurrentOutID + "\\cekimages\\"))
                {
                    Directory.CreateDirectory(strDicRoot + strCurrentOutID + "\\cekimages\\");
                }

                if (!Directory.Exists(strAVIPath)) { Directory.CreateDirectory(strAVIPath); }
                if (!Directory.Exists(strDicTemp)) { Directory.CreateDirectory(strDicTemp); }
                if (!Directory.Exists(strNewDescPicPath)) { Directory.CreateDirectory(strNewDescPicPath); }
                if (!Directory.Exists(strPartPath)) { Directory.CreateDirectory(strPartPath); }
                if (!Directory.Exists(strBackItemPicPath)) { Directory.CreateDirectory(strBackItemPicPath); }
                if (!Directory.Exists(strNewItemPicPath)) { Directory.CreateDirectory(strNewItemPicPath); }
                if (!Directory.Exists(strNewWDescPicPath)) { Directory.CreateDirectory(strNewWDescPicPath); }

                // getFiles fills the list passed by ref with the files found in one folder; every
                // call here passes false as the last argument.
                getFiles(new DirectoryInfo(strDicRoot + strCurrentOutID + "\\cekimages\\"), ref item_cekimages_list, false);

                getFiles(new DirectoryInfo(strProPicPath), ref props_picList, false);

                getFiles(new DirectoryInfo(strNewItemPicPath), ref item_picList_new, false);
                getFiles(new DirectoryInfo(strBackItemPicPath), ref item_picList_back, false);

                getFiles(new DirectoryInfo(strNewDescPicPath), ref desc_picList, false);
                getFiles(new DirectoryInfo(strPartPath), ref part_picList, false);
                getFiles(new DirectoryInfo(strNewWDescPicPath), ref wirddesc_picList, false);
                getFiles(new DirectoryInfo(strAVIPath), ref mp4List, false);

                // imagesList combines main, SKU and PC detail images in that order. btnDeletePic
                // keeps it in step when a file is removed.
                imagesList.Clear();
                imagesList.AddRange(item_picList_new.ToArray());
                imagesList.AddRange(props_picList.ToArray());
                imagesList.AddRange(desc_picList.ToArray());

                // With bCheckMain set, slices and backup main images are skipped, and only main,
                // SKU and a capped number of detail images are shown.
                if (!bCheckMain)
                {
                    // Each list is sorted by full path, so display order follows file names within
                    // each folder.
                    foreach (var pic in part_picList.OrderBy(x => x))
                    {
                        string typeName = "图片切片";
                        //图片类型
                        if (pic.Contains("400400")) typeName = "400*400";
                        if (pic.Contains("400800")) typeName = "400*800";
                        if (pic.Contains("7501000")) typeName = "750*1000";
                        // addListItem and addListItem2 take the path, a label and a kind number: 0
                        // for buyer-show thumbnails, 1 for slices and backup main images, 2 for
                        // main, 3 for SKU and 4 for detail images.
                        addListItem(pic, typeName, 1);
                    }

                    foreach (var pic in item_picList_back.OrderBy(x => x))
                    {
                        if (File.Exists(pic))
                        {
                            addListItem2(pic, "裂变备用主图", 1);
                        }
                    }

                }


                foreach (var pic in item_picList_new.OrderBy(x => x))
                {
                    addListItem2(pic, "主图", 2);
                }

                foreach (var pic in props_picList.OrderBy(x => x))
                {
                    addListItem2(pic, "SKU图", 3);
                }


                if (!bCheckMain)
                {
                    foreach (var pic in desc_picList.OrderBy(x => x))
                    {
                        // A path containing ".mjx" marks a buyer-show thumbnail, which is labelled
                        // as not uploaded and given kind 0.
                        if (pic.Contains(".mjx"))
                            addListItem(pic, "买家秀小图(不上传)", 0);
                        else
                            addListItem(pic, "详情图", 4);
                    }

                    foreach (var pic in wirddesc_picList.OrderBy(x => x))
                    {
                        addListItem(pic, "详情图（手机）", 4);
                    }

                    // The counts come from the lists, so they report files found in the folders
                    // rather than items added.
                    labPICSCount.Text = "主图：" + item_picList_new.Count + "  SKU图：" + props_picList.Count + " PC详情图：" + desc_picList.Count;
                }
                else
                {
                    // page counts only the detail images that are added, skipping missing files
                    // and .mjx files. The limit test comes after the add, so the loop stops after
                    // the 11th image, giving at most 11.
                    int page = 0;
                    foreach (var pic in desc_picList.OrderBy(x => x))
                    {
                        if (File.Exists(pic) && !pic.Contains(".mjx"))
                        {
                            page = page + 1;
                            addListItem(pic, "详情图", 4);
                            if (page > 10)//防止多页面函数，阻拦
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including stack trace, is shown to the user.
                MessageBox.Show(ex.ToString());
            }

        }


        #region

        public string GetHtmlDesc(string sHtmlText)
        {
            //匹配img图片的url
            string sOutText = sHtmlText.ToLower().Replace("\"\"", "\"");

            Regex regexImg = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);
            sOutText = sOutText.Replace("file:///", "");
            sOutText = sOutText.Replace("宝贝描述增加字符", "");

            string[] arrImgs = GetHvtImgUrls(sOutText);
            foreach (string str in arrImgs)
            {
                if (str.ToLower().IndexOf(".png") != -1)
                {
                    // A copy is made only when the source exists and the target does not, so an
                    // existing copy is never overwritten. The text is rewritten even when no copy
                    // was made.
                    if (File.Exists(str) && !File.Exists(str.ToLower().Replace(".png", "1.jpg")))
                    {
                        File.Copy(str, str.ToLower().Replace(".png", "1.jpg"));
                    }
                    // String.Replace swaps every occurrence, so a source used in several tags is
                    // rewritten everywhere.
                    sOutText = sOutText.Replace(str, str.ToLower().Replace(".png", "1.jpg"));
                }
                else if (str.ToLower().IndexOf(".gif") != -1)
                {
                    if (File.Exists(str) && !File.Exists(str.ToLower().Replace(".gif", "1.jpg")))
                    {
                        File.Copy(str, str.ToLower().Replace(".gif", "1.jpg"));
                    }
                    sOutText = sOutText.Replace(str, str.ToLower().Replace(".gif", "1.jpg"));
                }
            }
            return sOutText;
        }

        public string[] GetHvtImgUrls(string sHtmlText)
        {
            sHtmlText = sHtmlText.ToLower().Replace("\"\"", "\"");
            sHtmlText = sHtmlText.Replace("file:///", "");
            // The imgUrl group skips an optional quote and whitespace after "=", then captures up
            // to the first whitespace, quote or angle bracket. For example, <img class=x
            // src='A.jpg'> yields a.jpg once lowercased.
            Regex regexImg = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);
            MatchCollection imgmc = regexImg.Matches(sHtmlText);
            int ilen = 0;
            // The array is sized by the match count and filled in match order.
            string[] sImgUrls = new string[imgmc.Count];
            foreach (Match m in imgmc)
            {
                //匹配文件名
                sImgUrls[ilen++] = m.Groups["imgUrl"].Value;
            }
            return sImgUrls;
        }

        /// <summary>
        /// Removes the selected product from listEntity and the grid, and records its outid in
        /// listDelete.
        /// </summary>
        private void toolStripButton8_Click_1(object sender, EventArgs e)
        {
            strCurrentPicType = "";
            if (iCurrentRow != -1)
            {
                StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;

                listEntity.Remove(entity);
                listDelete.Add(entity.outid);
                grid_csv.Rows.RemoveAt(iCurrentRow);

                // After RemoveAt the following rows move up one place, so the same index now
                // points at the next product. When the removed row was the last, iCurrentRow
                // becomes -1 and ShowCurrentPics clears the lists and views, because no row is
                // selected.
                if (iCurrentRow <= grid_csv.Rows.Count - 1)
                {
                    clickOperation();
                }
                else
                {
                    iCurrentRow = -1;
                    ShowCurrentPics();

                }
            }

        }

        /// <summary>
        /// Reloads the current product, defaulting to the first row when none is selected; an empty
        /// grid does nothing.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid_csv.Rows.Count > 0)
                {
                    if (iCurrentRow == -1)
                    {
                        iCurrentRow = 0;
                    }
                    clickOperation();
                }
            }
            catch
            {
                // If clickOperation throws, ShowCurrentPics is tried for the same row.
                if (grid_csv.Rows.Count > 0)
                {
                    if (iCurrentRow == -1)
                    {
                        iCurrentRow = 0;
                    }
                    ShowCurrentPics();
                }
            }
        }

        private void ImageProcessing_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void ImageProcessing_Click(object sender, EventArgs e)
        {

        }

        private void btnStopAuto_Click(object sender, EventArgs e)
        {
        }

        #endregion

        private void ImageProcessing_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void grid_piclist_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {
        }

        private void setCCText()
        {
        }

        private void grid_csv_Click(object sender, EventArgs e)
        {
        }

        private void grid_csv_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The row shown comes from numMainProduct, a 1-based number turned into a grid index, so a
        /// value of 3 selects row 2. A value beyond the grid raises an exception inside
        /// ShowCurrentPics, which is shown in a message box.
        /// </summary>
        private void grid_csv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            strCurrentPicType = "";
            iCurrentRow = e.RowIndex;
            iCurrentRow = (int)this.numMainProduct.Value - 1;
            ShowCurrentPics();
        }

        private void grid_piclist_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void grid_piclist_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
        /// <summary>
        /// Deletes the file of the first selected image from disk and removes its ListView item. It
        /// also removes the path from imagesList, item_picList_new and desc_picList, since the
        /// item's Tag holds the path. If the file is already gone, nothing changes, not even the
        /// list item.
        /// </summary>
        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                string strDeletefile = listView1.SelectedItems[0].Tag.ToString();
                int intindex = listView1.SelectedItems[0].Index;
                if (File.Exists(strDeletefile))
                {
                    File.Delete(strDeletefile);
                    listView1.Items.RemoveAt(intindex);
                    imagesList.Remove(strDeletefile);
                    item_picList_new.Remove(strDeletefile);
                    desc_picList.Remove(strDeletefile);
                    // The item that moved into the freed position is selected, so repeated clicks
                    // delete images one after another; after the last item, nothing is selected.
                    if (listView1.Items.Count > intindex)
                        listView1.Items[intindex].Selected = true;
                    setImageIndex();//刷新图
                }
            }
        }

        /// <summary>
        /// Sets each ListView item's ImageIndex to the position, in the matching ImageList, of the
        /// image keyed by the item's Tag. Looking up by key each time keeps pictures correct after
        /// images are added or removed. An item whose key is absent keeps its current index.
        /// </summary>
        public void setImageIndex()
        {
            for (int a = 0; a < listView1.Items.Count; a++)
            {
                string tag = listView1.Items[a].Tag.ToString();
                int index = imageList1.Images.IndexOfKey(tag);
                if (index >= 0)
                    listView1.Items[a].ImageIndex = index;
            }

            for (int a = 0; a < listView2.Items.Count; a++)
            {
                string tag = listView2.Items[a].Tag.ToString();
                int index = imageList2.Images.IndexOfKey(tag);
                if (index >= 0)
                    listView2.Items[a].ImageIndex = index;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs the same loading steps as ShowCurrentPics, with these differences: it also fills
        /// cekNoDesc, txt3c, txteng and txtgy, lowercases the root and temp paths, and lists the
        /// cekimages folder through addListItem_2. It adds only files that still exist, and it
        /// checks every SKU row without reading sdata. When iCurrentRow is -1 nothing happens at
        /// all, so the previous view stays on screen.
        /// </summary>
        private void clickOperation()
        {
            try
            {
                if (iCurrentRow != -1)
                {
                    StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
                    theOne = entity;


                    item_picList_back.Clear();
                    item_picList.Clear();
                    item_picList_new.Clear();
                    props_picList.Clear();
                    desc_picList.Clear();
                    wirddesc_picList.Clear();
                    part_picList.Clear();

                    imageList1.Images.Clear();
                    mp4List.Clear();

                    imageList2.Images.Clear();

                    listView2.Items.Clear();

                    item_cekimages_list.Clear();

                    listView1.Items.Clear();

                    txtBoxTitle.Text = entity.title;
                    if (theOne.strFirstImg != null)
                        txtFirst.Text = entity.strFirstImg == "-" ? "" : entity.strFirstImg;
                    if (theOne.strFifImg != null)
                        txtFifth.Text = entity.strFifImg == "-" ? "" : entity.strFifImg;
                    if (theOne.listTitles_LB != null)
                        txtTitles.Lines = theOne.listTitles_LB.ToArray();

                    cekNoDesc.Checked = entity.bUserDesc;

                    // As with the image fields, a stored "-" is shown as an empty box.
                    txt3c.Text = entity.strCCCCode == "-" ? "" : entity.strCCCCode;
                    txteng.Text = entity.eng == "-" ? "" : entity.eng;
                    txtgy.Text = entity.gy == "-" ? "" : entity.gy;
                    txtDesc.Text = setText(entity.desNoImg);

                    if (txtTitles.Text == "请录入裂变标题")
                        txtTitles.Text = entity.title;

                    dv_SkuNames.Rows.Clear();

                    // Both branches fill only columns 0 to 2 here, so the price, flag and
                    // extra-part columns stay empty.
                    foreach (DataGridViewRow dgrow in grid_csv.Rows)
                    {
                        StepTranferEntity subSku1 = (StepTranferEntity)dgrow.Tag;
                        if (subSku1.listSkuNames != null)
                            foreach (var sku1 in subSku1.listSkuNames)
                            {
                                List<string> listSku = sku1.Split(new string[] { "**" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                if (listSku.Count == 1)
                                {
                                    int rowIndex = dv_SkuNames.Rows.Add();
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = true;
                                    dv_SkuNames.Rows[rowIndex].Cells[1].Value = subSku1.outid;
                                    dv_SkuNames.Rows[rowIndex].Cells[2].Value = listSku[0];
                                }
                                else
                                {
                                    int rowIndex = dv_SkuNames.Rows.Add();
                                    dv_SkuNames.Rows[rowIndex].Cells[0].Value = true;
                                    dv_SkuNames.Rows[rowIndex].Cells[1].Value = subSku1.outid;
                                    dv_SkuNames.Rows[rowIndex].Cells[2].Value = listSku[0];
                                }
                            }

                    }

                    string strOutId = entity.outid;
                    if (strOutId.Contains("LB"))
                        textBoxLink.Text = strOutId + "裂变标题，无明确上家";
                    else
                        textBoxLink.Text = "http://item.taobao.com/item.htm?id=" + strOutId;

                    strCurrentOutID = strOutId.Replace("\"", "");

                    DirectoryInfo dicPhoteRoot = new DirectoryInfo(dicPath);
                    strDicRoot = dicPhoteRoot.FullName + Core.etp123("1");
                    // Only the root and temp prefixes are lowercased; the product id and the
                    // suffixes appended below keep their case.
                    strDicRoot = strDicRoot.ToLower();
                    strDicTemp = dicPhoteRoot.FullName + Core.etp123("2");
                    strDicTemp = strDicTemp.ToLower();
                    strNewDescPicPath = strDicRoot + strCurrentOutID + Core.etp123("3");
                    strPartPath = strDicRoot + strCurrentOutID + Core.etp123("4");
                    strBackItemPicPath = strDicRoot + strCurrentOutID + Core.etp123("5");
                    strNewItemPicPath = strDicRoot + strCurrentOutID + Core.etp123("6");
                    strNewWDescPicPath = strDicRoot + strCurrentOutID + Core.etp123("7");
                    strProPicPath = strDicRoot + strCurrentOutID + Core.etp123("8");
                    strAVIPath = strDicRoot + strCurrentOutID + Core.etp123("9");
                    strcekimages = strDicRoot + strCurrentOutID + "\\cekimages\\";

                    if (!Directory.Exists(strDicRoot + strCurrentOutID + "\\cekimages\\"))
                    {
                        Directory.CreateDirectory(strDicRoot + strCurrentOutID + "\\cekimages\\");
                    }

                    if (!Directory.Exists(strAVIPath)) { Directory.CreateDirectory(strAVIPath); }
                    if (!Directory.Exists(strDicTemp)) { Directory.CreateDirectory(strDicTemp); }

                    if (!Directory.Exists(strBackItemPicPath)) { Directory.CreateDirectory(strBackItemPicPath); }
                    if (!Directory.Exists(strNewDescPicPath)) { Directory.CreateDirectory(strNewDescPicPath); }
                    if (!Directory.Exists(strPartPath)) { Directory.CreateDirectory(strPartPath); }
                    if (!Directory.Exists(strNewItemPicPath)) { Directory.CreateDirectory(strNewItemPicPath); }
                    if (!Directory.Exists(strNewWDescPicPath)) { Directory.CreateDirectory(strNewWDescPicPath); }


                    getFiles(new DirectoryInfo(strDicRoot + strCurrentOutID + "\\cekimages\\"), ref item_cekimages_list, false);

                    // Images from the cekimages folder are listed first, one item per existing
                    // file.
                    foreach (var pic in item_cekimages_list.OrderBy(x => x))
                    {
                        if (File.Exists(pic))
                        {
                            addListItem_2(pic);
                        }
                    }

                    getFiles(new DirectoryInfo(strProPicPath), ref props_picList, false);
                    getFiles(new DirectoryInfo(strNewItemPicPath), ref item_picList_new, false);
                    getFiles(new DirectoryInfo(strBackItemPicPath), ref item_picList_back, false);
                    getFiles(new DirectoryInfo(strNewDescPicPath), ref desc_picList, false);
                    getFiles(new DirectoryInfo(strNewWDescPicPath), ref wirddesc_picList, false);
                    getFiles(new DirectoryInfo(strPartPath), ref part_picList, false);

                    getFiles(new DirectoryInfo(strAVIPath), ref mp4List, false);


                    imagesList.Clear();
                    imagesList.AddRange(item_picList_new.ToArray());
                    imagesList.AddRange(props_picList.ToArray());
                    imagesList.AddRange(desc_picList.ToArray());

                    if (!bCheckMain)
                    {
                        foreach (var pic in part_picList.OrderBy(x => x))
                        {
                            if (File.Exists(pic))
                            {
                                //图片类型
                                string typeName = "图片切片";
                                // The 400*400, 400*800 and 750*1000 tags are checked here; other slices
                                // keep the default label.
                                if (pic.Contains("400400")) typeName = "400*400";
                                if (pic.Contains("400800")) typeName = "400*800";
                                if (pic.Contains("7501000")) typeName = "750*1000";

                                addListItem(pic, typeName, 1);
                            }
                        }

                        foreach (var pic in item_picList_back.OrderBy(x => x))
                        {
                            if (File.Exists(pic))
                            {
                                addListItem2(pic, "裂变备用主图", 1);
                            }
                        }
                    }

                    foreach (var pic in item_picList_new.OrderBy(x => x))
                    {
                        if (File.Exists(pic))
                        {
                            addListItem2(pic, "主图", 2);
                        }
                    }

                    foreach (var pic in props_picList.OrderBy(x => x))
                    {
                        if (File.Exists(pic))
                        {
                            addListItem2(pic, "SKU图", 3);
                        }
                    }


                    if (!bCheckMain)
                    {
                        foreach (var pic in desc_picList.OrderBy(x => x))
                        {
                            if (File.Exists(pic))
                            {
                                if (pic.Contains(".mjx"))
                                    addListItem(pic, "买家秀小图(不上传)", 0);
                                else
                                    addListItem(pic, "详情图", 4);
                            }
                        }

                        foreach (var pic in wirddesc_picList.OrderBy(x => x))
                        {
                            if (File.Exists(pic))
                            {
                                addListItem(pic, "详情图(手机)", 4);
                            }
                        }

                        // As above, the counts reflect list sizes, so files skipped by the
                        // File.Exists checks are still counted.
                        labPICSCount.Text = "主图：" + item_picList_new.Count + "  SKU图：" + props_picList.Count + " 详情图：" + desc_picList.Count;
                    }
                    else
                    {
                        // The counter is raised after each add and tested afterwards, so again at
                        // most 11 detail images are added, and .mjx or missing files are skipped.
                        int page = 0;
                        foreach (var pic in desc_picList.OrderBy(x => x))
                        {
                            if (File.Exists(pic) && !pic.Contains(".mjx"))
                            {
                                addListItem(pic, "详情图", 4);
                                page = page + 1;
                                if (page > 10)//防止多页面函数，阻拦
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are caught here, so the catch in toolStripButton9_Click runs only when
                // something outside this try fails.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
