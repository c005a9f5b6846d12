/*
 * Collects product image and package file paths from folder trees into lists the caller supplies,
 * and handles two buttons: one picks an assigned shop through a dialog, and the other starts a
 * background search. Each collector scans one directory and filters its files by path text or
 * extension. It appends matches to the shared ref list and, when bSub is true, recurses into every
 * subfolder with that same list, so matches build up parent folder first. getTbiFilesNoExtension
 * also copies each .tbi file it finds into a target folder. The search button clears the results
 * grid before it starts backgroundWorker1 asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Web;

namespace DraroRo.UC
{
    public partial class UC_Data : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton radCKValue2;
        private System.Windows.Forms.CheckBox cek_Filter;
        private System.Windows.Forms.RadioButton rad_createFile;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.RadioButton Rad_Upload_Dispatch_PL;
        private System.Windows.Forms.RadioButton Rad_Upload_Dispatch_JX_CL;
        private System.Windows.Forms.RadioButton Rad_Upload_Dispatch_JX;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Button button47;
        private System.Windows.Forms.TextBox txtPath_TU_JX;
        private System.Windows.Forms.CheckBox cek_NOClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private System.Windows.Forms.DataGridViewTextBoxColumn idlist;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1XJ;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Url_UploadXJ;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtIgronUrl;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Label labGridCount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cekID;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.NumericUpDown Nprice2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtUrlForUpload_Mes;
        private System.Windows.Forms.NumericUpDown NPrice1;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ProgressBar progressBar_Upload;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.NumericUpDown numCS_URL;
        private System.Windows.Forms.Label labCount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numSJ_URL;
        private System.Windows.Forms.Button btnIn;
        private System.Windows.Forms.RadioButton radType_Url0;
        private System.Windows.Forms.RadioButton radType_UrlType1;
        private System.Windows.Forms.Button button60;
        private System.Windows.Forms.DateTimePicker datetimeUrl;
        private System.Windows.Forms.TextBox txtNick_ForTaskSearch;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Button button55;
        private System.Windows.Forms.NumericUpDown numUrl;
        private System.Windows.Forms.DataGridView dataGridViewProduct_JX;
        private System.Windows.Forms.DataGridViewTextBoxColumn id1;
        private System.Windows.Forms.DataGridViewTextBoxColumn price1;
        private System.Windows.Forms.DataGridViewTextBoxColumn id2;
        private System.Windows.Forms.DataGridViewTextBoxColumn price2;
        private System.Windows.Forms.DataGridViewTextBoxColumn coltitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKword;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.CheckBox cek_RGCG_Search;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.RadioButton rad_UrlType1_AllDay;
        private System.Windows.Forms.Button button53;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button54;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Button button52;
        private System.Windows.Forms.TextBox txtTaskName1;
        private System.Windows.Forms.Button button51;
        private System.Windows.Forms.Button button46;
        private System.Windows.Forms.Button button50;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.TextBox txtsale2;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.TextBox txtprice2;
        private System.Windows.Forms.TextBox txttitle1;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.TextBox txtid2;
        private System.Windows.Forms.TextBox txtid1;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.TextBox txttitle2;
        private System.Windows.Forms.TextBox txtprice1;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.TextBox txtsale1;
        private System.Windows.Forms.TextBox txtTimeUp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numCount;
        private System.Windows.Forms.CheckBox cekJP;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;

        public UC_Data()
        {
            // Must run before anything else in the control, because the click handlers below read
            // and write the grid, the text boxes and backgroundWorker1.
            InitializeComponent();
        }

        List<string> listId_For_Upload = new List<string>();

        string tuMessage = "";

       Dictionary<string, string> dic_item_itemcg = new Dictionary<string, string>();

        //取出分类的正则
        Regex reg_cg = new Regex(@"(\d+)_");

        List<string> listTempFiles = new List<string>();

        string strNickName = "";

        /// <summary>
        /// Appends matching full paths to files and never clears it, so repeated calls with one
        /// list add up and can hold duplicates. With bMJX set, it keeps any path containing ".mjx";
        /// otherwise it keeps image and .tbi files.
        /// </summary>
        private void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false, bool bMJX = false)
        {
            // A missing root folder adds nothing and throws nothing, so callers get back the list
            // unchanged.
            if (rootDir.Exists)
            {
                // Subfolders are read up front but used only when bSub is true.
                DirectoryInfo[] arrDir = rootDir.GetDirectories();

                FileInfo[] arrFile = rootDir.GetFiles();
                foreach (var f in arrFile)
                {
                    if (bMJX)
                    {
                        // The match is on the whole lower-cased path, not the extension, so
                        // "x.MJX" matches, and so does any file under a folder whose name contains
                        // ".mjx".
                        if (f.FullName.ToLower().Contains(".mjx"))
                        {
                            files.Add(f.FullName);
                        }
                    }
                    else
                    {
                        // The .tempi test runs before the extension test and also checks the full
                        // path, so an image such as "a.tempi.jpg", or any file under a folder
                        // named with ".tempi", is skipped.
                        if (f.FullName.ToLower().Contains(".tempi"))
                        {
                            continue;
                        }
                        else
                        {
                            // The extension is compared after lower-casing, so "A.JPG" and "b.Png"
                            // are kept.
                            if (f.Extension.ToLower() == ".gif" || f.Extension.ToLower() == ".jpg" || f.Extension.ToLower() == ".jpeg" || f.Extension.ToLower() == ".png" || f.Extension.ToLower() == ".tbi")
                            {
                                files.Add(f.FullName);
                            }
                        }
                    }
                }

                if (bSub)
                {
                    foreach (DirectoryInfo dir in arrDir)
                    {
                        getFiles(dir, ref files, bSub, bMJX);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps image and .tbi files only when their full path passes through a folder named tbi,
        /// tbiback or pro, in any case. The root folder counts too, so starting inside "...\tbi\"
        /// keeps every image below it. It recurses by default.
        /// </summary>
        private void getTBIFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = true)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] arrDir = rootDir.GetDirectories();

                FileInfo[] arrFile = rootDir.GetFiles();
                foreach (var f in arrFile)
                {
                    // The backslashes on both sides make these match whole folder names only:
                    // "\tbi\" matches "D:\x\TBI\a.jpg" but not "D:\x\tbi2\a.jpg".
                    if (f.FullName.ToLower().Contains("\\tbi\\") || f.FullName.ToLower().Contains("\\tbiback\\") || f.FullName.ToLower().Contains("\\pro\\"))
                    {
                        if (f.Extension.ToLower() == ".gif" || f.Extension.ToLower() == ".jpg" || f.Extension.ToLower() == ".jpeg" || f.Extension.ToLower() == ".png" || f.Extension.ToLower() == ".tbi")
                        {
                            files.Add(f.FullName);
                        }
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo dir in arrDir)
                    {
                        getTBIFiles(dir, ref files, bSub);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers every file whose lower-cased full path contains ".tempi", which is the same set
        /// getFiles leaves out in its image mode.
        /// </summary>
        private void getTempiFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] arrDir = rootDir.GetDirectories();

                FileInfo[] arrFile = rootDir.GetFiles();
                foreach (var f in arrFile)
                {
                    if (f.FullName.ToLower().Contains(".tempi"))
                    {
                        files.Add(f.FullName);
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo dir in arrDir)
                    {
                        getTempiFiles(dir, ref files, bSub);
                    }
                }
            }
        }

        //取出文件名，不带格式
        private void getTbiFilesNoExtension(DirectoryInfo rootDir,string ToDir,ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                // The target folder is created on the first call even if the source has no .tbi
                // files, and later recursive calls find it already there.
                if (!Directory.Exists(ToDir))
                {
                    Directory.CreateDirectory(ToDir);
                }


                DirectoryInfo[] arrDir = rootDir.GetDirectories();

                FileInfo[] arrFile = rootDir.GetFiles();
                foreach (var f in arrFile)
                {
                    if (f.Extension.ToLower() == ".tbi")
                    {
                        // ToDir is joined to the file name by plain concatenation, so it must end
                        // with a path separator: "D:\out\" with "12_a.tbi" gives
                        // "D:\out\12_a.tbi", but "D:\out" would give "D:\out12_a.tbi".
                        if (!File.Exists(ToDir+f.Name))
                        {
                            // CopyTo without overwrite; the Exists check above keeps the first
                            // copy of a name and leaves any file already there untouched.
                            f.CopyTo(ToDir + f.Name);
                        }
                        // For example, "12_a.tbi" is recorded as "12_a".
                        files.Add(Path.GetFileNameWithoutExtension(f.Name));
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo dir in arrDir)
                    {
                        getTbiFilesNoExtension(dir,ToDir, ref files, bSub);
                    }
                }
            }
        }

        #region 搜索下架任务

        List<StepTranferEntity> listJX= new List<StepTranferEntity>();

        #endregion

        /// <summary>
        /// 通过客户端选择店铺，然后加载类目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button60_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so the choice below is read only after the user closes it.
            FormCheckNickName frm = new FormCheckNickName();
            frm.ShowDialog();
            // Declared locally, so the class field strNickName is left unchanged by this handler.
            string strNickName=frm.selectNickName;
            frm.Dispose();
            // An empty choice also clears any shop picked earlier from the text box, so later
            // steps never see a stale shop name.
            if (strNickName!= "")
            {
                txtNick_ForTaskSearch.Text = strNickName;

                txtUrlForUpload_Mes.AppendText("已选择" + strNickName + "下的类目\r\n");
            }
            else
            {
                txtNick_ForTaskSearch.Text = "";

                txtUrlForUpload_Mes.AppendText("请选择一个分配的店铺\r\n");
            }
        }

        /// <summary>
        /// Disabling the button first stops a second click from calling RunWorkerAsync while the
        /// worker is busy, which BackgroundWorker rejects with an InvalidOperationException.
        /// </summary>
        private void button46_Click(object sender, EventArgs e)
        {
            button46.Enabled = false;

            // The worker is stored in Helper.bgWW_CheckTitle1 before the run starts, so any code
            // that reads that field during the run gets this control's worker.
            Helper.bgWW_CheckTitle1 = backgroundWorker1;
            labCount.Text = "";
            // The old count and rows are cleared on the UI thread before the worker starts, so
            // results from an earlier search do not mix with the new ones.
            dataGridView2.Rows.Clear();

            txtUrlForUpload_Mes.AppendText("开始查询\r\n");

            backgroundWorker1.RunWorkerAsync();
        }
    }
}
