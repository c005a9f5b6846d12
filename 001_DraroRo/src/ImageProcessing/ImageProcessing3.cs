/*
 * Modal review of a data package's products before the package is written, built on the pattern of
 * ImageProcessing3_combi. The grid lists one row per product (status, title, outid); clicking a row
 * shows its title, its spin-off titles (one per line) and the pictures the package holds for it
 * under <dicPath>\<outid>\: main (tbi), SKU (pro) and description (des) images. The caller reads
 * back:
 * - listEntity: its own list, less the removed products;
 * - listDelete: the outids of the removed products;
 * - dic_ID_TItle: outid -> title for every product whose titles were saved here;
 * - listAdd: copies made here, each with the outid and refId of its source, so it is listed once
 *   more under its own title with the source's pictures.
 * In check mode (pbCheckMain) the thumbnails are larger and at most 11 description images show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraroRo;
using Newtonsoft.Json;

namespace ImageProcessing
{
    public partial class ImageProcessing3 : Form
    {
        /// <summary>
        /// The caller's own list, so removals made here change it too.
        /// </summary>
        public List<StepTranferEntity> listEntity = new List<StepTranferEntity>();
        public List<string> listDelete = new List<string>();
        public List<StepTranferEntity> listAdd = new List<StepTranferEntity>();
        public Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
        public string dicPath;
        bool bCheckMain = false;
        private int iCurrentRow = -1;

        /// <summary>
        /// pMain and the last argument ("" at every call) are not read.
        /// </summary>
        public ImageProcessing3(List<StepTranferEntity> pEntityList, string pdic_path, bool pMain, bool pbCheckMain, string s)
        {
            InitializeComponent();
            bCheckMain = pbCheckMain;
            if (bCheckMain)
            {
                imageList1.ImageSize = new Size(200, 200);
            }
            listEntity = pEntityList;
            dicPath = pdic_path;
            foreach (StepTranferEntity stepEntity in listEntity)
            {
                int iR = grid_csv.Rows.Add("未改", stepEntity.title, stepEntity.outid);
                grid_csv.Rows[iR].Tag = stepEntity;
            }
        }

        private void grid_csv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                iCurrentRow = e.RowIndex;
                ShowCurrentPics();
            }
        }

        /// <summary>
        /// Shows the product at iCurrentRow, or an empty view when it is -1.
        /// </summary>
        private void ShowCurrentPics()
        {
            imageList1.Images.Clear();
            listView1.Items.Clear();
            txtBoxTitle.Text = "";
            txtTitles.Text = "";
            textBoxLink.Text = "";
            labPICSCount.Text = "";
            if (iCurrentRow == -1) return;
            StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
            txtBoxTitle.Text = entity.title;
            if (entity.listTitles_LB != null)
                txtTitles.Lines = entity.listTitles_LB.ToArray();
            if (entity.outid.Contains("LB"))
                textBoxLink.Text = entity.outid + "-裂变标题，无明确上家";
            else
                textBoxLink.Text = "http://item.taobao.com/item.htm?id=" + entity.outid;

            string strItemPath = Path.Combine(dicPath, entity.outid.Replace("\"", ""));
            List<string> item_picList = getFiles(Path.Combine(strItemPath, "tbi"));
            List<string> props_picList = getFiles(Path.Combine(strItemPath, "pro"));
            List<string> desc_picList = getFiles(Path.Combine(strItemPath, "des"));
            foreach (string pic in item_picList) addListItem(pic, "主图");
            foreach (string pic in props_picList) addListItem(pic, "SKU图");
            int page = 0;
            foreach (string pic in desc_picList)
            {
                if (bCheckMain)
                {
                    if (pic.Contains(".mjx")) continue;
                    if (++page > 11) break;
                }
                addListItem(pic, pic.Contains(".mjx") ? "买家秀小图(不上传)" : "详情图");
            }
            labPICSCount.Text = "主图：" + item_picList.Count + "  SKU图：" + props_picList.Count + " 详情图：" + desc_picList.Count;
        }

        /// <summary>
        /// The picture files of one folder, sorted by path; a missing folder gives none.
        /// </summary>
        private List<string> getFiles(string path)
        {
            string[] extensions = { ".gif", ".jpg", ".jpeg", ".png", ".tbi", ".mjx" };
            if (!Directory.Exists(path)) return new List<string>();
            return Directory.GetFiles(path).Where(x => extensions.Contains(Path.GetExtension(x).ToLower())).OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Adds a thumbnail read from memory, so the file stays free to delete; the item's Tag is the
        /// file's path. A file that is no picture is skipped.
        /// </summary>
        private void addListItem(string filepath, string strtype)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(filepath)))
                using (Image image = Image.FromStream(ms))
                {
                    imageList1.Images.Add(filepath, new Bitmap(image));
                }
                ListViewItem item = new ListViewItem(strtype, imageList1.Images.Count - 1);
                item.Tag = filepath;
                listView1.Items.Add(item);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the title and spin-off titles to the current product. For a product of the package
        /// the title is also recorded in dic_ID_TItle, so the caller rewrites its record.
        /// </summary>
        private void btnSaveTitle_Click(object sender, EventArgs e)
        {
            if (iCurrentRow == -1) return;
            StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
            entity.title = txtBoxTitle.Text.Trim();
            entity.listTitles_LB = txtTitles.Lines.Select(x => x.Trim()).Where(x => x != "").ToList();
            if (!listAdd.Contains(entity))
            {
                dic_ID_TItle[entity.outid] = entity.title;
                grid_csv.Rows[iCurrentRow].Cells[0].Value = "已改";
            }
            grid_csv.Rows[iCurrentRow].Cells[1].Value = entity.title;
        }

        /// <summary>
        /// Adds a copy of the current product under the title in the title box.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (iCurrentRow == -1) return;
            StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
            StepTranferEntity copy = JsonConvert.DeserializeObject<StepTranferEntity>(JsonConvert.SerializeObject(entity));
            copy.refId = listAdd.Contains(entity) ? entity.refId : entity.outid;
            copy.title = txtBoxTitle.Text.Trim();
            copy.listTitles_LB = txtTitles.Lines.Select(x => x.Trim()).Where(x => x != "").ToList();
            listAdd.Add(copy);
            int iR = grid_csv.Rows.Add("复制", copy.title, copy.outid);
            grid_csv.Rows[iR].Tag = copy;
        }

        /// <summary>
        /// Removes the current product: a copy made here is simply dropped; a product of the package
        /// leaves listEntity and its outid goes to listDelete. The next row is shown.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (iCurrentRow == -1) return;
            StepTranferEntity entity = (StepTranferEntity)grid_csv.Rows[iCurrentRow].Tag;
            if (!listAdd.Remove(entity))
            {
                listEntity.Remove(entity);
                listDelete.Add(entity.outid);
            }
            grid_csv.Rows.RemoveAt(iCurrentRow);
            if (iCurrentRow > grid_csv.Rows.Count - 1)
            {
                iCurrentRow = -1;
            }
            ShowCurrentPics();
        }

        /// <summary>
        /// Deletes the file of the selected picture from the package.
        /// </summary>
        private void btnDeletePic_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                string strDeletefile = listView1.SelectedItems[0].Tag.ToString();
                if (File.Exists(strDeletefile))
                {
                    File.Delete(strDeletefile);
                }
                ShowCurrentPics();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
