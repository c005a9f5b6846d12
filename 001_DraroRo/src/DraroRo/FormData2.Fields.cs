/*
 * The rest of FormData2: the fields of the controls its InitializeComponent creates, the state the
 * worker and its completion handler share, the constructor, and the handlers the layout wires.
 * 查询 fills the pair grid from the collected tasks (ClientTask) still waiting (bPP -11 or -13);
 * 开始 picks the package file for the chosen mode and starts the worker. The file walkers and key
 * handlers are those of FormData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormData2 : Form
    {
        private IContainer components;
        private NumericUpDown numJS2PH;
        private Label label11;
        private NumericUpDown numCS2PH;
        private Label label12;
        private Label label13;
        private RadioButton rad_UrlType1_AllDayPH;
        private GroupBox groupBox3;
        private RadioButton rad_CreateFile_PLPH;
        private RadioButton Rad_Upload_Dispatch_JX_CekPH;
        private Button button27;
        private Button button28;
        private TextBox txtKeywordPH;
        private Label label2;
        private CheckBox cek_NOClassPH;
        private NumericUpDown phPrice2PH;
        private Label label19;
        private Label label20;
        private NumericUpDown phPrice1PH;
        private Label label14;
        private NumericUpDown numFileProductCountPH;
        private Label label53;
        private Label label49;
        private NumericUpDown numUrlPH;
        private Label label52;
        private DateTimePicker datetimeUrlPH;
        private RadioButton radType_UrlType1PH;
        private RadioButton radType_Url0PH;
        private NumericUpDown numSJ_URLPH;
        private Label label4;
        private NumericUpDown numCS_URLPH;
        private Label label15;
        private Label label40;
        private TextBox txtUrlForUpload_MesPH;
        private BackgroundWorker backgroundWorker_Url_UploadPH;
        private Label label1;
        private ProgressBar progressBar_UploadPH;
        private TextBox txtPath_TU_JXPH;
        private DataGridView dataGridViewProduct_JXPH;
        private DataGridViewCheckBoxColumn cekID;
        private DataGridViewTextBoxColumn id1;
        private DataGridViewTextBoxColumn price1;
        private DataGridViewTextBoxColumn id2;
        private DataGridViewTextBoxColumn price2;
        private DataGridViewTextBoxColumn coltitle;
        private DataGridViewTextBoxColumn colKword;
        private ContextMenuStrip contextMenuStrip1PH;
        private ToolStripMenuItem toolStripMenuItem1;
        private Label label3;
        private Button button1;
        private Button button60;
        private TextBox txtNick_ForTaskSearchPH;
        private RadioButton radCKValue2PH;

        List<StepTranferEntity> listJX = new List<StepTranferEntity>();
        List<string> listId_For_Upload = new List<string>();
        Dictionary<string, string> dic_item_itemcg = new Dictionary<string, string>();
        string strNickName = "";
        string tuMessage = "";

        public FormData2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询: lists the waiting tasks as product pairs, newest first and at most 1000. A task's
        /// OfferId holds its products as "id|price|sales|title" joined by '@': the first is product 1,
        /// the second product 2 (the purchase source). With a shop chosen, only its tasks in its
        /// categories count (all categories when 忽略类目限制 is ticked); the keyword must be in the
        /// task name, and product 1's price within the price range. Tasks with fewer than two
        /// products or an unreadable price are left out.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string nick = txtNick_ForTaskSearchPH.Text.Trim();
            string keyword = txtKeywordPH.Text.Trim();
            List<string> listCatID = new List<string>();
            if (nick != "")
            {
                listCatID = Helper.bSqlite_server ? Helper.db_sqlite.NickCategory_sqlite.Where(x => x.nickname == nick).Select(x => x.tbcategoryid).Distinct().ToList()
                    : Helper.db.NickCategory.Where(x => x.nickname == nick).Select(x => x.tbcategoryid).Distinct().ToList();
            }
            bool bAllCat = nick == "" || cek_NOClassPH.Checked;
            List<string[]> tasks = new List<string[]>();
            if (!Helper.bSqlite_server)
            {
                foreach (ClientTask t in Helper.db.ClientTask.Where(x => (x.bPP == -11 || x.bPP == -13) && x.taskName.Contains(keyword) && x.taskName.Contains(nick) && (bAllCat || listCatID.Contains(x.color_global) || listCatID.Contains(x.cid))).OrderByDescending(x => x.Createtime).Take(1000))
                {
                    tasks.Add(new string[] { t.id.ToString(), t.OfferId });
                }
            }
            else
            {
                foreach (ClientTask_sqlite t in Helper.db_sqlite.ClientTask_sqlite.Where(x => (x.bPP == -11 || x.bPP == -13) && x.taskName.Contains(keyword) && x.taskName.Contains(nick) && (bAllCat || listCatID.Contains(x.color_global) || listCatID.Contains(x.cid))).OrderByDescending(x => x.Createtime).Take(1000))
                {
                    tasks.Add(new string[] { t.id.ToString(), t.OfferId });
                }
            }
            dataGridViewProduct_JXPH.Rows.Clear();
            foreach (string[] t in tasks)
            {
                try
                {
                    List<string[]> products = t[1].Split('@').Select(x => x.Split('|')).ToList();
                    decimal price = decimal.Parse(products[0][1]);
                    if (products.Count >= 2 && price >= phPrice1PH.Value && price <= phPrice2PH.Value)
                    {
                        AddDG_Item(products[0][0], products[0][1], products[1][0], products[1][1], products[0][3], t[0]);
                    }
                }
                catch { }
            }
            txtUrlForUpload_MesPH.AppendText("查询到" + dataGridViewProduct_JXPH.Rows.Count + "条\r\n");
        }

        /// <summary>
        /// 开始: 批量数据包 appends the ticked rows' products to a .mxtemp2 package the user names
        /// (the worker drops what the shop's group already uploaded, so a shop must be chosen);
        /// 检查产品 reads such a package back for review. The button stays off until the worker ends.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            strNickName = txtNick_ForTaskSearchPH.Text.Trim();
            FileDialog fd = new OpenFileDialog();
            if (rad_CreateFile_PLPH.Checked)
            {
                if (strNickName == "")
                {
                    txtUrlForUpload_MesPH.AppendText("请选择一个分配的店铺\r\n");
                    return;
                }
                fd = new SaveFileDialog() { OverwritePrompt = false };
            }
            fd.Filter = "(*.mxtemp2)|*.mxtemp2";
            if (fd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            txtPath_TU_JXPH.Text = fd.FileName;
            button27.Enabled = false;
            progressBar_UploadPH.Visible = true;
            backgroundWorker_Url_UploadPH.RunWorkerAsync();
        }

        /// <summary>
        /// 删除: takes the current row off the list to upload.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (dataGridViewProduct_JXPH.CurrentRow != null)
            {
                dataGridViewProduct_JXPH.Rows.Remove(dataGridViewProduct_JXPH.CurrentRow);
            }
        }

        /// <summary>
        /// Adds image and .tbi files (no ".tempi" copies) to files, or with bMJX any path holding
        /// ".mjx"; bSub walks the subfolders too. A missing folder adds nothing.
        /// </summary>
        private void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false, bool bMJX = false)
        {
            if (rootDir.Exists)
            {
                foreach (FileInfo item in rootDir.GetFiles())
                {
                    string ext = item.Extension.ToLower();
                    if (bMJX ? item.FullName.ToLower().Contains(".mjx") : !item.FullName.ToLower().Contains(".tempi") && (ext == ".gif" || ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".tbi"))
                    {
                        files.Add(item.FullName);
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo item in rootDir.GetDirectories())
                    {
                        getFiles(item, ref files, bSub, bMJX);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the paths holding ".tempi", the temporary image copies the review leaves behind.
        /// </summary>
        private void getTempiFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                foreach (FileInfo item in rootDir.GetFiles())
                {
                    if (item.FullName.ToLower().Contains(".tempi"))
                    {
                        files.Add(item.FullName);
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo item in rootDir.GetDirectories())
                    {
                        getTempiFiles(item, ref files, bSub);
                    }
                }
            }
        }

        private void anyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Ctrl+A arrives as character 1: select all instead of typing it.
            if (e.KeyChar == 1)
            {
                ((TextBox)sender).SelectAll();
                e.Handled = true;
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                e.Handled = true;
            }
        }
    }
}
