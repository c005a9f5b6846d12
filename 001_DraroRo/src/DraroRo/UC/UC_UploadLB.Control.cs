/*
 * The upload control's state, its constructor and its buttons. A data package is a .data file
 * beside a folder of the same name (D:\pk\shoes.data and D:\pk\shoes\). The file holds the
 * package's SourceData as JSON, the text UploadProduct writes back after a success; its strData
 * holds the package's products as a JSON list of StepTranferEntity, and each product's pictures
 * lie in <folder>\<outid>\tbi and \pro. Importing turns every product into one PInfo. The upload,
 * Bazai and CSV buttons copy the page's settings onto the packages, set the worker's mode iBazai
 * and start backgroundWorker_Url_Upload; a package with a merge type (comType) is merged into one
 * listing (modes 6 and 7) instead of being listed product by product (modes 0 and 5).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
        /// <summary>
        /// Status text that the Helper calls fill by ref.
        /// </summary>
        public static string tuMessage = "";
        /// <summary>
        /// Worker mode: 1 Bazai upload, 2 Bazai result, 5 CSV, 6 merged upload, 7 merged CSV, any
        /// other value uploads each product.
        /// </summary>
        public int iBazai = 0;
        public List<PInfo> listPInfo = new List<PInfo>();
        public SourceData sdata2 = new SourceData();
        /// <summary>
        /// The products of the package SetData2 read last, with their saved edits.
        /// </summary>
        public List<StepTranferEntity> listStep2 = new List<StepTranferEntity>();
        /// <summary>
        /// Repair mode: the worker fixes the listings in listItemIDs instead of creating new ones.
        /// </summary>
        public bool bToRemain = false;
        public bool bWaitRemain = false;
        public List<string> listItemIDs = new List<string>();
        private decimal delMin = 0m;
        private decimal delMax = 100000m;
        private decimal delMin0 = 0m;
        private decimal delMax0 = 100000m;
        private List<string> listVideo = new List<string>();
        private Dictionary<string, string> dicVideoList = new Dictionary<string, string>();
        private List<cItem> listCItemVideo = new List<cItem>();
        private List<string> theTemplateID = new List<string>();
        private string strPath_CSVFile = "";
        private List<List<string>> listResult_List = new List<List<string>>();
        private List<string> listForDelete = new List<string>();
        private int iSuccessCount = 0;
        private string strArea = "中国";

        public UC_UploadLB()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the package's settings from its .data file into sdata2 and its products into
        /// listStep2. The SKU lists are the delimited strings split on 222333, and dicSuccessList
        /// is read back from successTempList (key#####prices joined by 555666, entries ended by
        /// 222333). A file that cannot be read is reported and leaves empty settings without
        /// txtPath, so nothing is written back to it.
        /// </summary>
        public void SetData2(string path, BackgroundWorker bg)
        {
            SourceData data = new SourceData();
            List<StepTranferEntity> listStep = new List<StepTranferEntity>();
            try
            {
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    data = JsonHelper.ToObject<SourceData>(sr.ReadToEnd());
                }
                if (!string.IsNullOrEmpty(data.strData))
                {
                    listStep = JsonHelper.ToObject<List<StepTranferEntity>>(data.strData);
                }
                data.txtPath = path;
            }
            catch (Exception ex)
            {
                data = new SourceData();
                bg.ReportProgress(0, path + "——数据包读取失败:" + ex.Message);
            }
            data.deleteListSku = (data.deleteSku ?? "").Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            data.needListSku = (data.needSku ?? "").Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            data.priceListSku = (data.priceSku ?? "").Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            data.dicSuccessList = new Dictionary<string, List<string>>();
            if (!string.IsNullOrEmpty(data.successTempList))
            {
                foreach (string entry in Helper.MyUrlDeCode(data.successTempList).Split(new string[] { "222333" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = entry.Split(new string[] { "#####" }, StringSplitOptions.None);
                    if (parts.Length == 2 && !data.dicSuccessList.ContainsKey(parts[0]))
                    {
                        data.dicSuccessList.Add(parts[0], parts[1].Split(new string[] { "555666" }, StringSplitOptions.RemoveEmptyEntries).ToList());
                    }
                }
            }
            sdata2 = data;
            listStep2 = listStep ?? new List<StepTranferEntity>();
        }

        //导入数据包
        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog() { Filter = "数据包|*.data" };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                LoadPackage(ofd.FileName);
            }
        }

        /// <summary>
        /// Reads one package and lists its products on the first tab. Each product keeps its
        /// fission titles (or its title), its main and SKU pictures, its first and fifth picture
        /// picks and its plain-text description.
        /// </summary>
        public void LoadPackage(string path)
        {
            listPInfo.Clear();
            panel1.Controls.Clear();
            SetData2(path, backgroundWorker_Url_Upload);
            txtPath_TU_JX.Text = path;
            labZH.Visible = !string.IsNullOrEmpty(sdata2.comType);
            foreach (StepTranferEntity step in listStep2)
            {
                PInfo pInfo = new PInfo();
                pInfo.path = path;
                pInfo.url = step.outid;
                pInfo.fl = "";
                pInfo.listTitles = (step.listTitles_LB != null && step.listTitles_LB.Count > 0) ? step.listTitles_LB : new List<string> { step.title };
                List<string> files = new List<string>();
                Helper.getFiles(new DirectoryInfo(path.Replace(".data", "\\") + step.outid + "\\tbi"), ref files, false, -1);
                Helper.getFiles(new DirectoryInfo(path.Replace(".data", "\\") + step.outid + "\\pro"), ref files, false, -1);
                pInfo.listFiles = files;
                pInfo.strFirstImg = (string.IsNullOrEmpty(step.strFirstImg) || step.strFirstImg == "-") ? new List<string>() : new List<string> { step.strFirstImg };
                pInfo.strFiveImg = (string.IsNullOrEmpty(step.strFifImg) || step.strFifImg == "-") ? new List<string>() : new List<string> { step.strFifImg };
                pInfo.dicSkuNames_Similiar = step.dicSkuNames_Similiar ?? new Dictionary<string, List<string>>();
                pInfo.bNoDescHtml = step.bUserDesc;
                pInfo.strDescNohtml = step.desNoImg;
                listPInfo.Add(pInfo);
                panel1.Controls.Add(new Label() { AutoSize = true, Location = new System.Drawing.Point(5, 5 + 20 * (listPInfo.Count - 1)), Text = listPInfo.Count + "、" + step.outid + "  " + step.title + "（标题" + pInfo.listTitles.Count + "个，图片" + files.Count + "张）" });
            }
        }

        /// <summary>
        /// Copies the page's description, code, category and region settings onto every loaded
        /// package, then starts the worker in the given mode.
        /// </summary>
        private void StartWorker(int mode)
        {
            if (backgroundWorker_Url_Upload.IsBusy)
            {
                return;
            }
            if (listPInfo.Count == 0)
            {
                MessageBox.Show("请先导入数据包！");
                return;
            }
            foreach (PInfo pInfo in listPInfo)
            {
                pInfo.iDesc = radEmptyDes.Checked ? 0 : (radSamePic.Checked ? 1 : 2);
                pInfo.strDesc = txtdesc.Text;
                pInfo.bDesc_OnlyM = cekDesc_OnlyM.Checked;
                pInfo.bSJBM_SJ = cekSJBM.Checked;
                pInfo.iSJHH = radGDHH.Checked ? 1 : 0;
                pInfo.strHH = txtGDHH.Text;
                pInfo.fl = txtFL.Text;
            }
            strArea = groupBox11.Controls.OfType<RadioButton>().First(x => x.Checked).Text;
            iBazai = mode;
            iSuccessCount = 0;
            listResult_List.Clear();
            listForDelete.Clear();
            labSuccess.Text = "成功0个";
            backgroundWorker_Url_Upload.RunWorkerAsync();
        }

        //上传产品
        private void button5_Click(object sender, EventArgs e)
        {
            StartWorker(string.IsNullOrEmpty(sdata2.comType) ? 0 : 6);
        }

        //导出淘宝助理csv
        private void button12_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog() { Filter = "CSV|*.csv" };
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                strPath_CSVFile = sfd.FileName;
                StartWorker(string.IsNullOrEmpty(sdata2.comType) ? 5 : 7);
            }
        }

        //上传八截验证图盾
        private void button4_Click(object sender, EventArgs e)
        {
            StartWorker(1);
        }

        //获取验证结果并删除
        private void button6_Click(object sender, EventArgs e)
        {
            StartWorker(2);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            backgroundWorker_Url_Upload.CancelAsync();
        }

        /// <summary>
        /// Logs each message (the log is emptied past 10000 characters), copies successful titles
        /// into txtTitles and shows the success count.
        /// </summary>
        private void backgroundWorker_Url_Upload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                if (txtJX_UPloadMessage.Text.Length > 10000)
                {
                    txtJX_UPloadMessage.Text = "";
                }
                txtJX_UPloadMessage.AppendText(e.UserState.ToString() + "\r\n");
                Match match = Regex.Match(e.UserState.ToString(), "^裂变--(.+)--(成功|10秒等待后已上传成功)");
                if (match.Success)
                {
                    txtTitles.AppendText(match.Groups[1].Value + "\r\n");
                }
            }
            labSuccess.Text = "成功" + iSuccessCount + "个";
        }

        private void backgroundWorker_Url_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                txtJX_UPloadMessage.AppendText("产生错误:" + e.Error.Message + "\r\n");
            }
            labSuccess.Text = "成功" + iSuccessCount + "个";
            txtJX_UPloadMessage.AppendText(e.Cancelled || backgroundWorker_Url_Upload.CancellationPending ? "已停止！\r\n" : "完成！\r\n");
        }

        //运费模板：加载店铺模板
        private void button1_Click_1(object sender, EventArgs e)
        {
            Dictionary<string, string> dicTemplate = Helper.GetPage_Template();
            theTemplateID = dicTemplate.Keys.ToList();
            txtTemplate.Text = string.Join(",", dicTemplate.Values);
            if (theTemplateID.Count > 0)
            {
                radFHD_Check.Checked = true;
            }
        }

        //随机发货地：省:市#省:市
        private void btnFHD_Click(object sender, EventArgs e)
        {
            InputBox inputBox = new InputBox() { Text = "随机发货地，格式：省:市#省:市", Value = txtFHD.Text };
            if (inputBox.ShowDialog() == DialogResult.OK)
            {
                txtFHD.Text = inputBox.Value;
                radFHD_SJ.Checked = true;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            txtFHD.Text = "";
        }

        //偏远地区运费：名称:地区ID:运费#...
        private void button9_Click(object sender, EventArgs e)
        {
            InputBox inputBox = new InputBox() { Text = "偏远地区运费，格式：名称:地区ID:运费#名称:地区ID:运费", Value = txtFHD2.Text };
            if (inputBox.ShowDialog() == DialogResult.OK)
            {
                txtFHD2.Text = inputBox.Value;
            }
        }

        private void button10_Click(object sender, EventArgs e)
        {
            txtFHD2.Text = "";
        }

        /// <summary>
        /// 视频加载: one video id a line, written id:n when it is only for the n-th fission title.
        /// The worker looks up each id's interactive id (GetVideo2) before it lists.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            InputBox inputBox = new InputBox() { Text = "视频ID，一行一个（只用于第n个裂变标题时写 ID:n）", Value = string.Join("\r\n", listVideo), Multiline = true };
            if (inputBox.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            button11_Click(null, null);
            foreach (string line in inputBox.Lines.Select(x => x.Trim()).Where(x => x != "" && !dicVideoList.ContainsKey(x)))
            {
                listVideo.Add(line);
                dicVideoList.Add(line, "");
                listCItemVideo.Add(new cItem(line, line.Split(':')[0]));
            }
            txtVideo.Text = string.Join(",", listVideo);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            listVideo.Clear();
            dicVideoList.Clear();
            listCItemVideo.Clear();
            txtVideo.Text = "";
        }

        //店铺分类：加载
        private void button13_Click(object sender, EventArgs e)
        {
            comFL.Items.Clear();
            foreach (cItem shopCat in Helper.GetShopCat())
            {
                comFL.Items.Add(shopCat);
            }
        }

        private void comFL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comFL.SelectedItem != null)
            {
                txtFL.Text = ((cItem)comFL.SelectedItem).Values;
            }
        }

        private void anyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x01)  // ctrl-A
            {
                ((TextBox)sender).SelectAll();
                e.Handled = true;
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
        }

        // 编辑草稿: the combined-package editor over the package imported last.
        private void button8_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtPath_TU_JX.Text))
            {
                MessageBox.Show("请先导入数据包！");
                return;
            }
            using (ImageProcessing.ImageProcessing3_combi form = new ImageProcessing.ImageProcessing3_combi(sdata2, listStep2, txtPath_TU_JX.Text.Replace(".data", "")))
            {
                form.ShowDialog(this);
            }
        }

        private void button15_Click(object sender, EventArgs e)
        {
        }

        private void label9_Click(object sender, EventArgs e)
        {
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void backgroundWorker_Url_UploadCLImg_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundWorker_Url_UploadCLImg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker_Url_UploadCLImg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }
}
