/*
 * Sets up a Windows Forms screen for splitting product titles into keywords, collecting files from
 * folder trees and scheduling uploads. The constructor reads two app settings into static switches
 * on Helper and presets the scheduled upload time. Title splitting runs titles through WordSpliter
 * and then splits them again on what it found, so leftover text also becomes keywords. The file
 * walkers recurse through DirectoryInfo trees and add full paths to a caller-owned list passed by
 * ref. That lets several calls build up one list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;    
using DraroRo;
using System.Net.Sockets;
using System.Data.SQLite;
using System.Management;
using Screen = System.Windows.Forms.Screen;

namespace DraroRo
{
    public partial class FormData : Form
    {
        private const int SKIP_LINES = 3;
        private bool bDispatch;
        private int iAfterTime;
        private int iSuccess;
        private int iFalse;
        private int iSuccess_csv;
        private int iFalse_csv;
        private IContainer components;
        private TextBox txtUrlForUpload_Mes;
        private Button button27;
        private ProgressBar progressBar_Upload;
        private BackgroundWorker backgroundWorker_Url_UploadXJ;
        private NumericUpDown numSJ_URL;
        private Label label4;
        private NumericUpDown numCS_URL;
        private Label label15;
        private Label label40;
        private Button button28;
        private Label label49;
        private NumericUpDown numUrl;
        private Label label52;
        private DateTimePicker datetimeUrl;
        private RadioButton radType_UrlType1;
        private RadioButton radType_Url0;
        private Label label53;
        private TextBox txtIgronUrl;
        private GroupBox groupBox3;
        private DataGridView dataGridView2;
        private Button button46;
        private TextBox txtTaskName1;
        private Label label77;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewTextBoxColumn idlist;
        private ContextMenuStrip contextMenuStrip1XJ;
        private ToolStripMenuItem toolStripMenuItem1;
        private RadioButton Rad_Upload_Dispatch_JX;
        private Button button47;
        private TextBox txtPath_TU_JX;
        private Label label88;
        private TextBox txtid1;
        private Label label87;
        private TextBox txttitle1;
        private Label label89;
        private TextBox txtprice1;
        private Label label91;
        private TextBox txtsale2;
        private Label label92;
        private TextBox txtprice2;
        private Label label93;
        private TextBox txtid2;
        private Label label94;
        private TextBox txttitle2;
        private Label label90;
        private TextBox txtsale1;
        private Button button50;
        private Button button53;
        private Button button54;
        private Button button52;
        private Button button51;
        private RadioButton rad_UrlType1_AllDay;
        private DataGridView dataGridViewProduct_JX;
        private RadioButton Rad_Upload_Dispatch_JX_CL;
        private Button button55;
        private Button button60;
        private TextBox txtNick_ForTaskSearch;
        private Button btnOut;
        private Button btnIn;
        private CheckBox cek_RGCG_Search;
        private Label labCount;
        private Button button1;
        private RadioButton Rad_Upload_Dispatch_PL;
        private RadioButton rad_createFile;
        private NumericUpDown Nprice2;
        private Label label8;
        private Label label7;
        private NumericUpDown NPrice1;
        private Label labGridCount;
        private CheckBox cek_Filter;
        private DataGridViewCheckBoxColumn cekID;
        private DataGridViewTextBoxColumn id1;
        private DataGridViewTextBoxColumn price1;
        private DataGridViewTextBoxColumn id2;
        private DataGridViewTextBoxColumn price2;
        private DataGridViewTextBoxColumn coltitle;
        private DataGridViewTextBoxColumn colKword;
        private Label label1;
        private Label label2;
        private CheckBox cek_NOClass;
        private RadioButton radCKValue2;

        public FormData()
        {
            // Designer setup must come first because the time preset below writes to datetimeUrl,
            // which InitializeComponent creates.
            InitializeComponent(); 
            //如果在sqlite_client设置为0，表示禁用相关访问本地数据库逻辑
            if (ConfigurationSettings.AppSettings["sqlite_client"].ToString() == "0")
            {
                Helper.bSqlite_client = false;
            }
            else
            {
                Helper.bSqlite_client = true;
            }

            if (ConfigurationSettings.AppSettings["sqlite_server"].ToString() == "0")
            {
                Helper.bSqlite_server = false;
            }
            else
            {
                Helper.bSqlite_server = true;
            }

           
            bindCombShop();

            // Hour + 10 passes 23 from 14:00 on. For example, at 15:00 the picker gets 11:00 the
            // next day (20 hours ahead), while at 09:00 it gets 19:00 the same day (10 hours
            // ahead).
            if (((System.DateTime.Now.Hour + 10) > 23 || (System.DateTime.Now.Hour + 10) < 8))
            {
                this.datetimeUrl.Value = System.DateTime.Now.AddHours(20);
            }
            else
            {
                this.datetimeUrl.Value = System.DateTime.Now.AddHours(10);
            }
        }
       



        /// <summary>
        /// The first separator set includes the ASCII space, the full-width space and tab. The
        /// second set leaves those out, so splitting with it keeps phrases that contain spaces
        /// together.
        /// </summary>
        private char[] spliter = new char[] { ',', ' ', '　', '，', '、', '\n', '；', ';', '\r', '\t', '\\', '|' };
        private char[] spliter1 = new char[] { ',', '，', '、', '\n', '；', ';', '\\', '|', '\r' };

        /// <summary>
        /// Matches a run of dots, letters, digits, underscores or hyphens ending in a colon, such
        /// as "abc-1:".
        /// </summary>
        Regex tbi_key = new Regex(@"[\.a-zA-Z0-9_-]{1,}:");

        private void bindCombShop()
        {
        }
        public List<string[]> needToLB = new List<string[]>();
        Dictionary<string, string[]> ranresult = new Dictionary<string, string[]>();
        private List<string> result = new List<string>();
        private List<string> resultYJ = new List<string>();
        private Dictionary<string, List<string>> brandsList = new Dictionary<string, List<string>>();
        private string strNickName = "";
        private List<StepTranferEntity> ListRows1688 = new List<StepTranferEntity>();

        private List<Name_Value> listAttributeMatch = new List<Name_Value>();
        private List<Name_Value> listCCMatch = new List<Name_Value>();
        /// <summary>
        /// Builds one flat keyword list shared by all titles, not one list per title. A keyword is
        /// kept only if its trimmed form is at least 2 characters and not already present. The
        /// result keeps growing across the loop, so each later title is also split by the keywords
        /// found in earlier titles.
        /// </summary>
        public List<string> ShowWords(List<string> ranresult)
        {

            List<string> result = new List<string>();
            foreach (string strTitle in ranresult)
            {
                List<string> words = new List<string>();
                string tmpTitle = strTitle;




                var wordsTemp = WordSpliter.GetKeywordList(tmpTitle);
                foreach (string wordCut in wordsTemp)
                {
                    if (!result.Contains(wordCut.Trim()) && wordCut.Trim().Length >= 2)
                    {
                        result.Add(wordCut);
                    }
                }
                // The title is split on every keyword collected so far, so the text between known
                // keywords also becomes entries. For example, with keywords "AB" and "CD", the
                // title "ABxyCD" leaves "xy" (kept) and "ABxCD" leaves "x" (dropped, length 1).
                if (result.Count > 0)
                {
                    foreach (string wordCut in tmpTitle.Split(result.ToArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!result.Contains(wordCut.Trim()) && wordCut.Trim().Length >= 2)
                        {
                            result.Add(wordCut.Trim());
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns each distinct title mapped to its own word list. A title that appears twice
        /// keeps only its first entry. The list hash is shared across all titles, so a word already
        /// given to an earlier title is not repeated for later ones. splitList is changed in place:
        /// every match of reg is appended to it and stays there for later titles and for the
        /// caller.
        /// </summary>
        public Dictionary<string, List<string>> ShowWords(List<string> ranresult, List<string> splitList, Regex reg)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            int iIndex = 0;
            List<string> hash = new List<string>();
            foreach (string strTitle in ranresult)
            {
                List<string> words = new List<string>();
                string tmpTitle = strTitle;
                // Each item from Helper.GetItems is compiled as a regex, and all of its matches
                // are removed from the working copy of the title. The replace count equals the
                // match count, so every match goes.
                foreach (string item in Helper.GetItems(tmpTitle, "bb", "dd"))
                {
                    try
                    {
                        Regex regNew = new Regex(item);
                        tmpTitle = regNew.Replace(tmpTitle, "", regNew.Matches(tmpTitle).Count);
                    }
                    catch (Exception exp)
                    {
                        // If an item is not a valid pattern, the whole working title is cleared.
                        // That title then gets only the separators not yet used by earlier titles.
                        tmpTitle = "";
                    }
                }

                foreach (Match item in reg.Matches(tmpTitle))
                {
                    if (!splitList.Contains(item.Value))
                    {
                        splitList.Add(item.Value);
                    }
                }


                // The split keeps empty pieces so indexes line up with separators; the empty
                // pieces are skipped before being passed to WordSpliter.
                string[] titles = tmpTitle.Split(splitList.ToArray(), StringSplitOptions.None);

                List<string> wordsTemp = new List<string>();
                foreach (string item in titles)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        wordsTemp.AddRange(WordSpliter.GetKeywordList(item));
                    }
                }
                // Keywords contained in a longer, different keyword are dropped. For example, with
                // "AB" and "ABC" only "ABC" remains. The loops run over a snapshot array so
                // wordsTemp can be changed safely during the loops.
                if (wordsTemp.Count > 0)
                {
                    string[] array = wordsTemp.ToArray();
                    foreach (string item in array)
                    {
                        foreach (string item2 in array)
                        {
                            if (item != item2 && item.Contains(item2))
                            {
                                wordsTemp.Remove(item2);
                            }
                        }
                    }
                    foreach (string wordCut in wordsTemp)
                    {
                        if (!string.IsNullOrEmpty(wordCut) && !hash.Contains(wordCut.Trim()) && !words.Contains(wordCut))
                        {
                            hash.Add(wordCut);
                            words.Add(wordCut);
                        }

                    }
                }

                // The separators themselves are added as words, but only the first title that
                // reaches this point gets them, because hash is shared.
                foreach (string item in splitList)
                {
                    if (!hash.Contains(item) && !words.Contains(item))
                    {
                        hash.Add(item);
                        words.Add(item);
                    }
                }
                // This last split uses everything collected so far, so any leftover text between
                // known words is recorded as its own trimmed word.
                foreach (string wordCut in tmpTitle.Split(hash.ToArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!hash.Contains(wordCut.Trim()) && !words.Contains(wordCut))
                    {
                        hash.Add(wordCut.Trim());
                        words.Add(wordCut.Trim());
                    }
                }
                iIndex++;
                if (!result.ContainsKey(strTitle))
                {
                    result.Add(strTitle, words);
                }
            }
            return result;
        }
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Ctrl+C as handled stops the key from being processed further by the form's
            // controls.
            if (e.Control && e.KeyCode == Keys.C)
            {
                e.Handled = true;
            }
        }
        private void button8_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Without bMJX, it collects gif, jpg, jpeg, png and tbi files (extension checked
        /// case-insensitively) and skips any path that contains ".tempi" anywhere. With bMJX, it
        /// instead takes any path containing ".mjx" as a substring, not only as the extension. A
        /// missing root adds nothing and raises no error.
        /// </summary>
        private void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false, bool bMJX = false)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] subDir = rootDir.GetDirectories();
                foreach (FileInfo item in rootDir.GetFiles())
                {
                    if (bMJX)
                    {
                        if (item.FullName.ToLower().Contains(".mjx"))
                        {
                            files.Add(item.FullName);
                        }
                    }
                    else
                    {
                        if (!item.FullName.ToLower().Contains(".tempi"))
                        {
                            if (item.Extension.ToLower() == ".gif" || item.Extension.ToLower() == ".jpg" || item.Extension.ToLower() == ".jpeg" || item.Extension.ToLower() == ".png" || item.Extension.ToLower() == ".tbi")
                            {

                                files.Add(item.FullName);
                            }
                        }



                    }
                }

                if (bSub)
                {
                    foreach (DirectoryInfo item in subDir)
                    {
                        getFiles(item, ref files, bSub, bMJX);
                    }
                }
            }
        }

        /// <summary>
        /// Takes image or .tbi files only when their full path contains a folder named tbi, tbiback
        /// or pro (case-insensitive). Any ancestor folder with one of these names counts, so files
        /// deep under such a folder qualify. Unlike the other walkers, this one recurses by
        /// default.
        /// </summary>
        private void getTBIFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = true)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] subDir = rootDir.GetDirectories();
                foreach (FileInfo item in rootDir.GetFiles())
                {

                    if (item.FullName.ToLower().Contains("\\tbi\\") || item.FullName.ToLower().Contains("\\tbiback\\") || item.FullName.ToLower().Contains("\\pro\\"))
                    {
                        if (item.Extension.ToLower() == ".gif" || item.Extension.ToLower() == ".jpg" || item.Extension.ToLower() == ".jpeg" || item.Extension.ToLower() == ".png" || item.Extension.ToLower() == ".tbi")
                        {
                            files.Add(item.FullName);
                        }
                    }

                }

                if (bSub)
                {
                    foreach (DirectoryInfo item in subDir)
                    {
                        getTBIFiles(item, ref files, bSub);
                    }
                }
            }
        }
        /// <summary>
        /// Collects exactly the paths that getFiles excludes in image mode, meaning any full path
        /// that contains ".tempi".
        /// </summary>
        private void getTempiFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] subDir = rootDir.GetDirectories();
                foreach (FileInfo item in rootDir.GetFiles())
                {
                    if (item.FullName.ToLower().Contains(".tempi"))
                    {
                        files.Add(item.FullName);
                    }
                }

                if (bSub)
                {
                    foreach (DirectoryInfo item in subDir)
                    {
                        getTempiFiles(item, ref files, bSub);
                    }
                }
            }
        }
        /// <summary>
        /// Copies every .tbi file in the tree flat into ToDir and records each name with ".tbi"
        /// removed. For example, "img.tbi" is recorded as "img".
        /// </summary>
        private void getTbiFilesNoExtension(DirectoryInfo rootDir, string ToDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                if (!Directory.Exists(ToDir))
                {
                    Directory.CreateDirectory(ToDir);
                }
                DirectoryInfo[] subDir = rootDir.GetDirectories();
                foreach (FileInfo item in rootDir.GetFiles())
                {
                    string NameForTbi = item.Name;
                    if (item.Extension.ToLower() == ".tbi")
                    {
                        // ToDir is joined to the file name by plain concatenation, so it must end
                        // with a path separator. An existing target is never overwritten. When two
                        // subfolders hold the same file name, only the first is copied, but the
                        // name is recorded twice.
                        if ((!File.Exists(ToDir + NameForTbi)))
                        {
                            item.CopyTo(ToDir + NameForTbi);
                        }
                        files.Add(Regex.Replace(NameForTbi, @"\.tbi", "", RegexOptions.IgnoreCase));
                    }
                }

                if (bSub)
                {
                    foreach (DirectoryInfo item in subDir)
                    {
                        getTbiFilesNoExtension(item, ToDir, ref files, bSub);
                    }
                }
            }
        }

        private string CopyTbiFilesNoExtension(string oldPath, string oldTbi, string newPath = "")
        {
            return oldTbi;
        }
       

        private Dictionary<string, List<string>> dicMulTitles = new Dictionary<string, List<string>>();
        string tuMessage = "";


        private void anyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Ctrl+A arrives in KeyPress as character code 1. Marking it handled keeps that
            // control character out of the text box after the text is selected.
            if (e.KeyChar == 1)
            {
                ((TextBoxBase)(TextBox)sender).SelectAll();
                e.Handled = true;
            }
        }
        private System.Collections.Generic.List<string> listColor_Global = new List<string>();
        private System.Collections.Generic.List<string> listCC_Global = new List<string>();
        private System.Collections.Generic.List<string> listAttribute_Global = new List<string>();
        private string strFilePath1688_LB = "";

       
        /// <summary>
        /// The keys are arrays, which compare by reference. A lookup finds an entry only with the
        /// same array instance used when it was added, not with an equal copy.
        /// </summary>
        private Dictionary<string[], string[]> dicSaveData = new Dictionary<string[], string[]>();

        

      
        private List<string> OriLink_CQ = new List<string>();
        private List<string> ResultCQ = new List<string>();
       
        string filePath = "";


        System.Collections.Generic.List<string> list_upload = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string[]> ListUpload_CSV = new System.Collections.Generic.List<string[]>();
        string global_cid = "";
        System.Collections.Generic.List<string> listId_For_Upload = new List<string>();

        Dictionary<string, string> dic_item_itemcg = new Dictionary<string, string>();
        /// <summary>
        /// Captures the leading digits before an underscore. For example, "123_a" gives group 1 =
        /// "123".
        /// </summary>
        Regex reg_cg = new Regex(@"(\d+)_");

        private System.Collections.Generic.List<string> listTempFiles = new List<string>();


        List<StepTranferEntity> listJX = new List<StepTranferEntity>();

        /// <summary>
        /// 吻合的词
        /// </summary>
        List<string> ResultWW = new List<string>();
    }
}
