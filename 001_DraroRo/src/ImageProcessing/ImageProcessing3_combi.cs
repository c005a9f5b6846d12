/*
 * Window that collects products to be merged and restores the merge settings for them. The
 * constructor builds the controls, fills a grid with one row per product, and copies the main
 * product number, merge type, second item number, variant counts and the two flags from string
 * fields of the caller's settings object into the controls, using fixed defaults when a field is
 * empty. The add helpers show thumbnails in two ListView/ImageList pairs. Each first copies the
 * picture into a tempi folder under the working folder and loads that copy. ThumImageByMultiple
 * writes a scaled-down copy of an image. getFiles gathers picture and video files from a folder
 * while skipping the tempi copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraroRo;
using CSharpWin_JD.CaptureImage;

namespace ImageProcessing
{
    public partial class ImageProcessing3_combi : System.Windows.Forms.Form
    {
        /// <summary>
        /// The constructor replaces this with the caller's psdata object, then fills its
        /// priceListSku and needListSku lists from the delimited string fields.
        /// </summary>
        public DraroRo.SourceData sdata = new DraroRo.SourceData();//用于从上级窗口传进产
        private ImageProcessing3_selectPic selectPic = null;
        private UImageProcessing3_sku editSku = null;
        /// <summary>
        /// The constructor assigns the caller's list itself, not a new list, so the caller sees any
        /// change made to it through this field.
        /// </summary>
        public List<DraroRo.StepTranferEntity> listEntity = new List<DraroRo.StepTranferEntity>();
        public string dicPath;
        private System.Windows.Forms.FolderBrowserDialog fBDlg;
        private System.Windows.Forms.OpenFileDialog oDlg;
        private System.Windows.Forms.SaveFileDialog sDlg;
        public List<String> listDelete = new List<string>();
        Point PBblur = new Point(0, 0);
        bool bMain = false;
        bool bCheckMain = false;
        /// <summary>
        /// tempiPath becomes the working folder's "tempi" subfolder in the constructor, and every add
        /// helper writes its copies there; bcropMode starts true, and DrawStart only acts while it
        /// is set.
        /// </summary>
        string tempiPath = ""; bool bcropMode = true; bool MouseIsDown;
        /// <summary>
        /// Crop rectangle in client coordinates; DrawStart resets it to zero size at the press
        /// point.
        /// </summary>
        private Rectangle MouseRect = Rectangle.Empty;
        CaptureImageTool capture = new CaptureImageTool();
        Point ptJP = new Point(0, 0);
        List<string> imagesList = new List<string>();
        List<string> imagesListTempi = new List<string>();
        private int iTimes = 0;
        private string strcekimages = "";
        private string strAVIPath = "";
        private string strPartPath = "";
        private string strDicTemp = "";
        private string strBackItemPicPath = "";
        private string strNewItemPicPath = "";
        private string strNewDescPicPath = "";
        private string strNewWDescPicPath = "";
        private string strProPicPath = "";
        private int iCurrentRow = -1;
        private string strCurrentOutID = "";
        private List<string> item_picList = new List<string>();
        private List<string> props_picList = new List<string>();
        private List<string> desc_picList = new List<string>();
        private List<string> part_picList = new List<string>();
        private List<string> wirddesc_picList = new List<string>();
        private List<string> item_picList_new = new List<string>();
        private List<string> item_picList_back = new List<string>();
        private List<string> mp4List = new List<string>();
        private List<string> item_cekimages_list = new List<string>();
        private string strDicRoot = "";
        private string strCurrentDesc = "";
        public List<string> listChangeTitle = new List<string>();
        public List<string> listKeyWord_CZ = new List<string>() { "皮" };
        private DraroRo.StepTranferEntity theOne;
        public Dictionary<string, string> dic_ID_TItle = new Dictionary<string, string>();
        private string prePicPath = "";
        private string strCurrentPicType = "";
        private string strCurrentProductPic = "";
        public bool bVideo;
        private ImageProcessingSingleImage singleImage = new ImageProcessingSingleImage();
        private List<string> listTitle_LB = new List<string>();
        private List<string> listLB_KW = new List<string>();
        public List<DraroRo.StepTranferEntity> listAdd = new List<DraroRo.StepTranferEntity>();
        private System.ComponentModel.IContainer components;

        #region 初始化 ImageProcessing3_combi(DraroRo.SourceData psdata, List<DraroRo.StepTranferEntity> pEntityList, string pdic_path,bool pMain=false,bool pbCheckMain=false)

        /// <summary>
        /// Runs a regex over an escaped copy of the text to decide whether it contains any
        /// "&gt;text&lt;" runs. It then walks the matches in the original string and gathers each
        /// non-blank inner text, trimmed, into tttText. A null argument makes the first Replace
        /// throw, and the catch then returns an empty string.
        /// </summary>
        public string setText(string tHtml)
        {
            try
            {
                // Captures the characters between a closing angle bracket and the next opening
                // one, excluding angle brackets, for example "b" from "<a>b</a>".
                System.Text.RegularExpressions.Regex hh = new System.Text.RegularExpressions.Regex(">(.[^<>]*)<");
                string aa = tHtml.Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("'", "\\\"").Replace("&nbsp;", "");

                string tttText = "";
                if (hh.IsMatch(aa))
                {
                    foreach (System.Text.RegularExpressions.Match aaa in hh.Matches(tHtml))
                    {
                        // The inner text is tested after removing line breaks, tabs and &nbsp;, so
                        // runs holding only whitespace are skipped.
                        if (!string.IsNullOrEmpty(aaa.Groups[1].Value) && aaa.Groups[1].Value.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "").Trim() != "")
                        {
                            tttText += aaa.Groups[1].Value.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "").Trim() + "\r\n";
                        }
                    }

                }
                else
                {
                    tttText = tHtml;
                }

                return tttText;
            }
            catch
            {
                return "";
            }
        }



        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBoxTitle;
        private System.Windows.Forms.TextBox textBoxLink;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridView grid_csv;
        private System.Windows.Forms.TextBox txtLocal;
        private System.Windows.Forms.Label labPICSCount;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 上移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 下移ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 选中ToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Url_Upload;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFirst;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtFifth;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem 设为第一张主图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 设为第五张主图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 设为第一张主图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设为第五张主图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设为主图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 合并图片ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 纵向合并图片ToolStripMenuItem;
        private System.Windows.Forms.TextBox txtTitles;
        private System.Windows.Forms.DataGridView dv_SkuNames;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label labLabMobileLength;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.DataGridViewTextBoxColumn HadEdit;
        private System.Windows.Forms.DataGridViewTextBoxColumn thetitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn title;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem1;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ToolStripMenuItem 替换主图或详情图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 替换外部图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 替换主图或详情图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 替换外部图片ToolStripMenuItem;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numMainProduct;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.GroupBox gp111;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rad1;
        private System.Windows.Forms.RadioButton rad3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rad2;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.NumericUpDown numSkuCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numSkuCount2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numItemID2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton rad4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox cekKeepMain;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numCount;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.CheckBox cekMainImg;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cekSKU;
        private System.Windows.Forms.DataGridViewTextBoxColumn itemid;
        private System.Windows.Forms.DataGridViewTextBoxColumn 原名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn newNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn cekPrice;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cekNeedSku;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.CheckBox cekNoDesc;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox txtgy;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.TextBox txteng;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txt3c;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// Sets up the form for the given products and working folder, then loads the saved merge
        /// options from psdata; pMain and pbCheckMain are also passed on to the two child editors.
        /// </summary>
        public ImageProcessing3_combi(DraroRo.SourceData psdata, List<DraroRo.StepTranferEntity> pEntityList, string pdic_path, bool pMain = false, bool pbCheckMain = false)
        {


            try
            {
                // Must run first, because every later step uses designer controls such as
                // tabPage2, imageList1, grid_csv and the radio buttons.
                InitializeComponent();
                // Both child editors receive the same product list and folder; only editSku is
                // placed on the form here, docked to fill tabPage2.
                selectPic = new ImageProcessing3_selectPic(pEntityList, pdic_path, pMain, pbCheckMain);
                editSku = new UImageProcessing3_sku(pEntityList, pdic_path, pMain, pbCheckMain);
                editSku.Dock = System.Windows.Forms.DockStyle.Fill;
                tabPage2.Controls.Add(editSku);


                bCheckMain = pbCheckMain;
                // The folder is created if it is missing, so the add helpers can copy files into
                // it without checking again. Its path takes the system's separator, because the
                // add helpers load their copies with Image.FromFile.
                tempiPath = Path.Combine(pdic_path, "tempi") + Path.DirectorySeparatorChar;
                if (!Directory.Exists(tempiPath))
                {
                    Directory.CreateDirectory(tempiPath);
                }


                // In check-main mode the thumbnails in listView1 are enlarged to 200 by 200
                // pixels.
                if (bCheckMain)
                {
                    imageList1.ImageSize = new Size(200, 200);
                }

                listEntity = pEntityList;

                dicPath = pdic_path;
                // These handlers are attached to the form itself, so they receive mouse events
                // only on its bare client area, not on child controls.
                this.MouseDown += new MouseEventHandler(this.frmMain_MouseDown);
                this.MouseMove += new MouseEventHandler(this.frmMain_MouseMove);
                this.MouseUp += new MouseEventHandler(this.frmMain_MouseUp);
                this.fBDlg = new FolderBrowserDialog();
                txtLocal.SendToBack();

                bMain = pMain;
                //编辑图片

                this.oDlg = new OpenFileDialog();
                this.oDlg.RestoreDirectory = true;
                this.oDlg.InitialDirectory = "C:\\";
                this.oDlg.FilterIndex = 1;
                // The same four-format filter is used for opening and saving, and FilterIndex 1
                // makes jpg the starting choice.
                this.oDlg.Filter = "jpg Files (*.jpg)|*.jpg|gif Files (*.gif)|*.gif|png Files (*.png)|*.png |bmp Files (*.bmp)|*.bmp";

                this.sDlg = new SaveFileDialog();
                this.sDlg.RestoreDirectory = true;
                this.sDlg.InitialDirectory = "C:\\";
                this.sDlg.FilterIndex = 1;
                this.sDlg.Filter = "jpg Files (*.jpg)|*.jpg|gif Files (*.gif)|*.gif|png Files (*.png)|*.png |bmp Files (*.bmp)|*.bmp";

                foreach (StepTranferEntity stepEntity in listEntity)
                {

                    // Each row shows the status text "未改", the title and the outid. The row keeps
                    // its entity in Tag so later code can go from a grid row back to its product.
                    int iR = grid_csv.Rows.Add("未改", stepEntity.title, stepEntity.outid);
                    grid_csv.Rows[iR].Selected = false;
                    grid_csv.Rows[iR].Tag = stepEntity;


                }

                sdata = psdata;

                if (!string.IsNullOrEmpty(sdata.priceSku))
                {
                    // The string is split on the literal "222333" with empty pieces dropped, so
                    // "S222333M" gives the list S, M, and a trailing delimiter adds no empty
                    // entry.
                    sdata.priceListSku = sdata.priceSku.Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                else
                {
                    // An empty or null field is normalised to an empty string and an empty list,
                    // so later readers of these fields never meet null.
                    sdata.priceSku = "";
                    sdata.priceListSku = new List<string>();
                }

                if (!string.IsNullOrEmpty(sdata.needSku))
                {
                    sdata.needListSku = sdata.needSku.Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                else
                {
                    sdata.needSku = "";
                    sdata.needListSku = new List<string>();
                }

                // With no saved main product the first product is chosen. A saved number is
                // restored, clamped to the row count, so "5" with three rows gives 3. A non-numeric
                // value makes int.Parse throw, and the outer catch then shows the error and skips
                // all later settings.
                if (string.IsNullOrEmpty(sdata.comItemID))
                {
                    numMainProduct.Value = 1; ;
                }
                else
                {
                    if (int.Parse(sdata.comItemID) > grid_csv.Rows.Count)
                    {
                        numMainProduct.Value = grid_csv.Rows.Count;
                    }
                    else
                    {
                        numMainProduct.Value = int.Parse(sdata.comItemID);
                    }
                }

                // Codes "1" to "4" select the matching radio button; any other value, including
                // null, falls to the default and selects rad3.
                switch (sdata.comType)
                {
                    case "1":
                        rad1.Checked = true;
                        break;
                    case "2":
                        rad2.Checked = true;
                        break;
                    case "3":
                        rad3.Checked = true;
                        break;
                    case "4":
                        rad4.Checked = true;
                        break;
                    default:
                        rad3.Checked = true;
                        break;
                }
                // Defaults to the second product. Unlike the counts below, this parse has no local
                // catch, so a bad value ends the constructor early through the outer catch.
                if (string.IsNullOrEmpty(sdata.comItemID2))
                {
                    numItemID2.Value = 2;
                }
                else
                {
                    numItemID2.Value = decimal.Parse(sdata.comItemID2);
                }

                if (sdata.bKeepMain)
                {
                    cekKeepMain.Checked = true;
                }
                else
                {
                    cekKeepMain.Checked = false;
                }

                if (sdata.bMainImg_Sku_type1)
                {
                    cekMainImg.Checked = true;
                }
                else
                {
                    cekMainImg.Checked = false;
                }

                // An empty value gives 22, and a value decimal.Parse rejects also falls back to
                // 22. Setting NumericUpDown.Value outside the control's Minimum..Maximum throws as
                // well, and the inner catch handles that the same way.
                if (string.IsNullOrEmpty(sdata.comCount))
                {
                    numSkuCount.Value = 22;
                }
                else
                {
                    try
                    {
                        numSkuCount.Value = decimal.Parse(sdata.comCount);
                    }
                    catch
                    {
                        numSkuCount.Value = 22;
                    }
                }

                // Same pattern as the first count, with 24 as the default for both the empty and
                // the failing case.
                if (string.IsNullOrEmpty(sdata.comCount2))
                {
                    numSkuCount2.Value = 24;
                }
                else
                {
                    try
                    {
                        numSkuCount2.Value = decimal.Parse(sdata.comCount2);
                    }
                    catch
                    {
                        numSkuCount2.Value = 24;
                    }
                }





                // Runs the button's handler only after every option has been restored, so it works
                // on the loaded values rather than on designer defaults.
                button7_Click_1(null, null);

            }
            catch (Exception ex)
            {
                // Any failure during construction is shown as the full exception text; the form
                // still opens with whatever steps had completed.
                MessageBox.Show(ex.ToString());
            }

        }
        #endregion
        #region 限制快捷键



        /// <summary>
        /// Casts sender to TextBox, so it should only be attached to TextBox controls; any other
        /// sender throws InvalidCastException.
        /// </summary>
        private void anyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In KeyPress, Ctrl+A arrives as the control character 0x01 rather than as the letter
            // a.
            if (e.KeyChar == 0x01)  // ctrl-A
            {
                ((TextBox)sender).SelectAll();
                e.Handled = true;       // Eat this char.
            }

        }


        #endregion

        private void ImageProcessing_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Attached to the form's MouseUp event in the constructor.
        /// </summary>
        private void frmMain_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Attached to the form's MouseMove event in the constructor.
        /// </summary>
        private void frmMain_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Attached to the form's MouseDown event in the constructor.
        /// </summary>
        private void frmMain_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void ResizeToRectangle(Point p)
        {
        }

        private void DrawRectangle()
        {
        }

        /// <summary>
        /// Starts a drag selection only when bcropMode is set. It captures the mouse so the form
        /// keeps receiving moves outside its controls, and keeps the cursor inside the client area.
        /// </summary>
        private void DrawStart(Point StartPoint)
        {
            if (bcropMode)
            {
                this.Capture = true;
                // Cursor.Clip takes screen coordinates, so the client rectangle is converted
                // first. The clip stays in force for the whole desktop until Cursor.Clip is set
                // again.
                Cursor.Clip = this.RectangleToScreen(new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
                MouseRect = new Rectangle(StartPoint.X, StartPoint.Y, 0, 0);
            }
        }


        /// <summary>
        /// Loads the image straight from the given path, so GDI+ keeps that file locked while the
        /// image lives. The ImageList key and the item Tag are both the path.
        /// </summary>
        private void addListItem_2(string filepath)
        {
            try
            {
                System.Drawing.Image image = System.Drawing.Image.FromFile(filepath);
                imageList2.Images.Add(filepath, image);
                // The item's image index is Count - 1, which points at the image added just before
                // it.
                ListViewItem item = new ListViewItem("", imageList2.Images.Count - 1);
                item.Tag = filepath;
                listView2.Items.Add(item);
            }
            catch
            {
                if (File.Exists(filepath))
                {
                    File.Exists(filepath);

                }
            }
        }
        /// <summary>
        /// Adds a thumbnail to listView2 from a copy of the file rather than the file itself, so
        /// the original stays unlocked and can be moved, replaced or deleted. strtype becomes the
        /// caption, and iBackColor picks the highlight.
        /// </summary>
        private void addListItem2(string filepath, string strtype, int iBackColor = 0)
        {
            try
            {
                // The copy gets a timestamp name in the tempi folder. If that name is already
                // taken, the method waits 50 ms and builds one new name, and it checks only once.
                string tamp = tempiPath + Helper.GetTimeStamp() + ".tempi";

                if (File.Exists(tamp))
                {
                    Thread.Sleep(50);
                    tamp = tempiPath + Helper.GetTimeStamp() + ".tempi";
                }

                // File.Copy without overwrite throws when the target exists, which sends control
                // to the catch block's second attempt.
                File.Copy(filepath, tamp);
                Image image = Image.FromFile(tamp);
                // The ImageList key and the Tag stay the original path, not the tempi copy, so
                // later code works with the user's file.
                imageList2.Images.Add(filepath, image);
                ListViewItem item = new ListViewItem(strtype, imageList2.Images.Count - 1);
                item.Tag = filepath;

                // 1 gives yellow with black text, 3 red with white, 4 green with white; 0, 2 and
                // any other value keep the default colours.
                switch (iBackColor)
                {
                    case 1:
                        {
                            item.BackColor = System.Drawing.Color.Yellow;
                            item.ForeColor = System.Drawing.Color.Black;
                        }
                        break;
                    case 3:
                        {
                            item.BackColor = System.Drawing.Color.Red;
                            item.ForeColor = System.Drawing.Color.White;


                        }
                        break;
                    case 4:
                        {
                            item.BackColor = System.Drawing.Color.Green;
                            item.ForeColor = System.Drawing.Color.White;

                        }
                        break;
                    default:
                        break;
                }

                listView2.Items.Add(item);
            }
            catch (Exception ex)
            {

                // Retries the whole copy, load and add sequence once with a fresh timestamp name.
                // If that also fails, the error is swallowed and no item is added.
                try
                {

                    string tamp = tempiPath + Helper.GetTimeStamp() + ".tempi";

                    if (File.Exists(tamp))
                    {
                        Thread.Sleep(50);
                        tamp = tempiPath + Helper.GetTimeStamp() + ".tempi";
                    }

                    File.Copy(filepath, tamp);
                    Image image = Image.FromFile(tamp);
                    imageList2.Images.Add(filepath, image);
                    ListViewItem item = new ListViewItem(strtype, imageList2.Images.Count - 1);
                    item.Tag = filepath;

                    switch (iBackColor)
                    {
                        case 1:
                            {
                                item.BackColor = System.Drawing.Color.Yellow;
                                item.ForeColor = System.Drawing.Color.Black;
                            }
                            break;
                        case 3:
                            {
                                item.BackColor = System.Drawing.Color.Red;
                                item.ForeColor = System.Drawing.Color.White;


                            }
                            break;
                        case 4:
                            {
                                item.BackColor = System.Drawing.Color.Green;
                                item.ForeColor = System.Drawing.Color.White;

                            }
                            break;
                        default:
                            break;
                    }

                    listView2.Items.Add(item);
                }
                catch (Exception ex1)
                {

                }
            }

        }
        /// <summary>
        /// Same as addListItem2 but for listView1 and imageList1, which is the list enlarged in
        /// check-main mode. The copy in the tempi folder is loaded so the source file is not
        /// locked.
        /// </summary>
        private void addListItem(string filepath, string strtype, int iBackColor = 0)
        {
            string tampi = tempiPath + Helper.GetTimeStamp() + ".tempi";
            try
            {
                if (File.Exists(tampi))
                {
                    Thread.Sleep(50);
                    tampi = tempiPath + Helper.GetTimeStamp() + ".tempi";
                }

                File.Copy(filepath, tampi);
                System.Drawing.Image image = System.Drawing.Image.FromFile(tampi);
                imageList1.Images.Add(filepath, image);
                ListViewItem item = new ListViewItem(strtype, imageList1.Images.Count - 1);
                item.Tag = filepath;

                switch (iBackColor)
                {
                    case 1:
                        {
                            item.BackColor = System.Drawing.Color.Yellow;
                            item.ForeColor = System.Drawing.Color.Black;
                        }
                        break;
                    case 3:
                        {
                            item.BackColor = System.Drawing.Color.Red;
                            item.ForeColor = System.Drawing.Color.White;


                        }
                        break;
                    case 4:
                        {
                            item.BackColor = System.Drawing.Color.Green;
                            item.ForeColor = System.Drawing.Color.White;

                        }
                        break;
                    default:
                        break;
                }

                listView1.Items.Add(item);
            }
            catch (Exception ex)
            {

                // On failure a half-size image is written next to the source as the source path
                // plus a timestamp and ".tempi". That image is then shown and tagged with its own
                // path, and getFiles skips it because of that suffix.
                try
                {
                    string tampi2 = filepath + Helper.GetTimeStamp() + ".tempi";

                    if (File.Exists(tampi2))
                    {
                        Thread.Sleep(50);
                        tampi2 = filepath + Helper.GetTimeStamp() + ".tempi";
                    }

                    if (ThumImageByMultiple(tampi, 2, tampi2))
                    {
                        Image image = Image.FromFile(tampi2);
                        imageList1.Images.Add(tampi2, image);
                        ListViewItem item = new ListViewItem(strtype, imageList1.Images.Count - 1);
                        item.Tag = tampi2;
                        switch (iBackColor)
                        {
                            case 1:
                                {
                                    item.BackColor = System.Drawing.Color.Yellow;
                                    item.ForeColor = System.Drawing.Color.Black;
                                }
                                break;
                            case 3:
                                {
                                    item.BackColor = System.Drawing.Color.Red;
                                    item.ForeColor = System.Drawing.Color.White;


                                }
                                break;
                            case 4:
                                {
                                    item.BackColor = System.Drawing.Color.Green;
                                    item.ForeColor = System.Drawing.Color.White;

                                }
                                break;
                            default:
                                break;
                        }

                        listView1.Items.Add(item);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }

        /// <summary>
        /// Shrinks an image by an integer factor in both directions and saves it to outputFile. For
        /// example, 800×600 with multiple 2 gives 400×300, and odd sizes round down, so 801 becomes
        /// 400. It returns false instead of throwing on any failure, such as a missing or
        /// unreadable source.
        /// </summary>
        public static bool ThumImageByMultiple(string sourceFile, int multiple, string outputFile)
        {
            System.Drawing.Bitmap bitmap = null;
            Bitmap newBitmap = null;
            Graphics g = null;
            try
            {

                //从文件取得图片对象，并使用流中嵌入的颜色管理信息 
                bitmap = new System.Drawing.Bitmap(sourceFile);
                //get image code info 
                ImageCodecInfo CodecInfo = GetEncoderInfo("image/jpeg");

                //缩小自定义尺寸 
                float fWidth = bitmap.Width;
                float fHeight = bitmap.Height;
                // The int casts truncate, so a factor larger than a side length yields a zero
                // size, the Bitmap constructor throws, and the method returns false.
                newBitmap = new Bitmap((int)(fWidth / multiple), (int)(fHeight / multiple));
                g = Graphics.FromImage(newBitmap);
                g.DrawImage(bitmap, 0, 0, fWidth / multiple, fHeight / multiple);

                // The source bitmap is disposed before saving, so outputFile may be the same path
                // as sourceFile without a lock conflict.
                bitmap.Dispose();
                g.Dispose();
                // ' Save resized picture 
                newBitmap.Save(outputFile);

                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
            finally
            {
                if (g != null) g.Dispose();
                if (bitmap != null) bitmap.Dispose();
                if (newBitmap != null) newBitmap.Dispose();
            }
        }

        /// <summary>
        /// Scans the installed GDI+ encoders for an exact MIME type match, for example
        /// "image/jpeg", and returns null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Appends to the caller's list the full paths of files whose extension is gif, jpg, jpeg,
        /// png, tbi, mjx, mp4 or avi, compared without regard to case. The list must already exist,
        /// and entries are only ever added. A missing folder adds nothing.
        /// </summary>
        private void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false)
        {

            if (rootDir.Exists)
            {
                //绑定文件
                DirectoryInfo[] dirInfos = rootDir.GetDirectories();
                FileInfo[] fileInfos = rootDir.GetFiles();

                foreach (FileInfo file in fileInfos)
                {
                    // Any path containing ".tempi", in any case and anywhere in the full path, is
                    // skipped. That excludes the copies made by the add helpers, and also every
                    // file under a folder whose name contains ".tempi".
                    if (file.FullName.ToLower().Contains(".tempi"))
                    {

                    }
                    else
                    {
                        if (file.Extension.ToLower() == ".gif" || file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".jpeg" || file.Extension.ToLower() == ".png" || file.Extension.ToLower() == ".tbi" || file.Extension.ToLower() == ".mjx" || file.Extension.ToLower() == ".mp4" || file.Extension.ToLower() == ".avi")
                        {
                            files.Add(file.FullName);
                        }
                    }

                }
                // Subfolders are visited only when bSub is true. Each folder's own files are
                // listed before those of its subfolders, depth first, in the order the file system
                // returns them.
                if (bSub)
                {
                    //处理文件夹的逻辑
                    foreach (DirectoryInfo dir in dirInfos)
                    {
                        this.getFiles(dir, ref files, bSub);
                    }
                }

            } //end if 

        }
        #region

        private void ImageProcessing_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {

        }
        #endregion

        private void ImageProcessing_Load(object sender, EventArgs e)
        {


        }

        private void ImageProcessing_DragDrop(object sender, DragEventArgs e)
        {

        }

        #region 使用BitmapData和指针实现图片背景替换




        /// <summary>
        /// IsPixelFormatIndexed reports true for all six entries: the truly indexed 1, 4 and 8 bpp
        /// formats plus Undefined, DontCare and Format16bppArgb1555.
        /// </summary>
        private static PixelFormat[] indexedPixelFormats = {
                                      PixelFormat.Undefined,
                                      PixelFormat.DontCare,
                                      PixelFormat.Format16bppArgb1555,
                                      PixelFormat.Format1bppIndexed,
                                      PixelFormat.Format4bppIndexed,
                                      PixelFormat.Format8bppIndexed
                               };

        /// <summary>
        /// Linear check of the given format against indexedPixelFormats using Equals; any format
        /// not in the array gives false.
        /// </summary>
        private static bool IsPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            foreach (PixelFormat pf in indexedPixelFormats)
            {
                if (pf.Equals(imgPixelFormat)) return true;
            }

            return false;
        }
        #endregion

        private void listView1_DoubleClick(object sender, EventArgs e)
        {

        }
    }
}
