/*
 * Hosts the main window. The constructor reads two app settings into Helper's backend flags and
 * then builds a tree of groups and shops. The tree and the edit and new-group menu handlers
 * re-query either the LINQ to SQL contexts or the linq2db SQLite contexts, depending on
 * Helper.bSqlite_server. Two ShowWords overloads turn keyword phrases into word lists that stay
 * unique across a whole batch, using WordSpliter. Recursive folder walkers append matching file
 * paths to a list the caller owns. Every tree node keeps its database entity in Tag, so the
 * backend flag must not change between building the tree and handling a menu click.
 */
namespace DraroRo
{
	using LinqToDB;
	using LinqToDB.Mapping;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Configuration;
	using System.Data.Linq;
	using System.Data.OleDb;
	using System.Data.SQLite;
	using System.Data.SqlClient;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Management;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Web;
	using System.Windows.Forms;


	public partial class MainForm : Form
    {
        private const int SKIP_LINES = 3;
        private bool bDispatch;
        private int iAfterTime;
        private int iSuccess;
        private int iFalse;
        private int iSuccess_csv;
        private int iFalse_csv;
        private int iTimeTick;
        private string[] xywords;
        private IContainer components;
        /// <summary>
        /// Separators that include space, tab and the full-width space, so splitting with them
        /// breaks a phrase into single terms.
        /// </summary>
        private char[] spliter = new char[] { ',', ' ', '\x3000', '，', '、', '\n', '；', ';', '\r', '\t', '\\', '|' };
        /// <summary>
        /// Same idea as spliter but without space and tab, so multi-word phrases stay whole and
        /// only list punctuation and line breaks separate entries.
        /// </summary>
        private char[] spliter1 = new char[] { ',', '，', '、', '\n', '；', ';', '\\', '|', '\r' };
        /// <summary>
        /// Matches a run of dots, ASCII letters, digits, underscores or hyphens that ends in a
        /// colon; the colon is part of the match.
        /// </summary>
        private Regex tbi_key = new Regex("[\\.a-zA-Z0-9_-]{1,}:");
        private List<string> listColor_Global = new List<string>();
        public List<string[]> needToLB = new List<string[]>();
        private List<StepTranferEntity> ListRows1688 = new List<StepTranferEntity>();
        private List<string> resultYJ = new List<string>();
        private Dictionary<string, string[]> ranresult = new Dictionary<string, string[]>();
        private Dictionary<string, List<string>> brandsList = new Dictionary<string, List<string>>();
        private string strNickName = "";
        private List<string> result = new List<string>();
        private List<Name_Value> listAttributeMatch = new List<Name_Value>();
        private List<Name_Value> listCCMatch = new List<Name_Value>();
        private List<string> listAttribute_Global = new List<string>();
        private List<string> listCC_Global = new List<string>();
        private string strFilePath1688_LB = "";
        private Dictionary<string, List<string>> dicMulTitles = new Dictionary<string, List<string>>();
        private string tuMessage = "";
        /// <summary>
        /// Keyed by string arrays, so lookups use array reference identity: two arrays with equal
        /// contents are different keys.
        /// </summary>
        private Dictionary<string[], string[]> dicSaveData = new Dictionary<string[], string[]>();
        private List<string> OriLink_CQ = new List<string>();
        private List<string> ResultCQ = new List<string>();
        private string filePath = "";
        private List<string> list_upload = new List<string>();
        private List<string[]> ListUpload_CSV = new List<string[]>();
        private string global_cid = "";
        private List<string> listId_For_Upload = new List<string>();
        private Dictionary<string, string> dic_item_itemcg = new Dictionary<string, string>();
        /// <summary>
        /// Captures the run of digits that comes right before an underscore, in group 1.
        /// </summary>
        private Regex reg_cg = new Regex("(\\d+)_");
        private List<string> listTempFiles = new List<string>();
        private List<StepTranferEntity> listJX = new List<StepTranferEntity>();
        private string lastMessage = "";
        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        private int iPage_Last_Temp =1;
        private List<string> ResultWW = new List<string>();
        private List<string> titles = new List<string>();
        private TabControl tabControl1;
        private ToolTip toolTip2;
        private TabPage tabPage11;
        private TreeView treeView1;
        private ContextMenuStrip contextMenu_Group;
        private ToolStripMenuItem 新建分组ToolStripMenuItem;
        private ToolStripMenuItem 编辑ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ToolStripMenuItem 新添店铺ToolStripMenuItem;
        private ToolStripMenuItem 刷新ToolStripMenuItem;
        private TabPage tabPage12;
        private TextBox txtUrlForUpload_Mes;
        private TextBox txtUrlForUpload;
        private Button button27;
        private ProgressBar progressBar_Upload;
        private BackgroundWorker backgroundWorker_Url_Upload;
        private NumericUpDown numSJ_URL;
        private Label label4;
        private NumericUpDown numCS_URL;
        private Label label15;
        private Label label40;
        private Button button28;
        private System.Windows.Forms.Timer timerPictures;
        private ContextMenuStrip contextMenuTaskList;
        private ToolStripMenuItem 删除ToolStripMenuItem1;
        private System.Windows.Forms.Timer timer1;
        private Label label49;
        private NumericUpDown numUrl;
        private Label label52;
        private DateTimePicker datetimeUrl;
        private RadioButton radType_UrlType1;
        private RadioButton radType_Url0;
        private Label label53;
        private TextBox txtIgronUrl;
        private GroupBox groupBox3;
        private RadioButton rad_upload_DispatchCatName;
        private ToolStripMenuItem 重新开始ToolStripMenuItem;
        private ToolStripMenuItem 暂停ToolStripMenuItem;
        private ToolStripMenuItem 重新分配类目ToolStripMenuItem1;
        private TabPage tabPage16;
        private BackgroundWorker backgroundWorkerWW;
        private TextBox textBoxMessageWW;
        private Button buttonCJWW;
        private TextBox textBoxContainWW;
        private Label label61;
        private Button button40;
        private TextBox textBoxResultWW;
        private Label label64;
        private Label label62;
        private Button button42;
        private ToolStripMenuItem 重新分配1688产品类目ToolStripMenuItem;
        private Button button45;
        private TextBox txtAutoSaveWW;
        private DataGridView dataGridView2;
        private Button button46;
        private TextBox txtTaskName1;
        private Label label77;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewTextBoxColumn idlist;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private RadioButton Rad_Upload_Dispatch_JX;
        private Label label78;
        private Button button47;
        private TextBox txtPath_TU_JX;
        private GroupBox groupBox4;
        private Button button48;
        private Label label79;
        private Label label80;
        private TextBox txtOnlineLongNot;
        private TextBox txtOnlineLong;
        private Button button49;
        private TextBox textBox1;
        private GroupBox groupBox5;
        private Label label84;
        private Label label83;
        private NumericUpDown numericUpDownPageCount_JX;
        private NumericUpDown numericUpDownSingleSaleCount_JX2;
        private Label label82;
        private NumericUpDown numericUpDownSingleSaleCount_JX1;
        private Label label81;
        private NumericUpDown numericUpDown_JX_Cha;
        private Label label85;
        private NumericUpDown numericUpDownPrice_JX;
        private Label label88;
        private TextBox txtid1;
        private Label label87;
        private TextBox txttitle1;
        private Label label86;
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
        private Label label95;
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
        private Button button56;
        private GroupBox groupBox6;
        private Label labProductCountFromKeyword;
        private Button button57;
        private Label label96;
        private TextBox txtProductCountKeyword;
        private Button button58;
        private Button button59;
        private Button button60;
        private TextBox txtNick_ForTaskSearch;
        private Button btnOut;
        private Button btnIn;
        private CheckBox cekKeyWord_Out;
        private CheckBox cek_Today;
        private CheckBox cek_RGCG_Search;
        private Label labCount;
        private ToolTip toolTip1;
        private Button button1;
        private TextBox txtNotContain;
        private System.Windows.Forms.Label label3;
        private Label label5;
        private NumericUpDown numericUpDownPrice_JX2;
        private RadioButton Rad_Upload_Dispatch_PL;
        private NumericUpDown Nprice2;
        private Label label8;
        private Label label7;
        private NumericUpDown NPrice1;
        private NumericUpDown num_totalp;
        private CheckBox cek_totalp;
        private NumericUpDown num_totalp2;
        private System.Windows.Forms.Label label9;
        private Button button3;
        private System.Windows.Forms.Label label1;
        private RadioButton rad_createFile;
        private NumericUpDown num_salecount1_today;
        private RadioButton Rad_Split_Files;
        private Label labGridCount;
        private Label label10;
        private NumericUpDown numericUpDownMaxPrice_JX;
        private Button button4;
        private NumericUpDown numJS2;
        private Label label11;
        private NumericUpDown numCS2;
        private Label label12;
        private Label label13;
        private DataGridViewCheckBoxColumn cekID;
        private DataGridViewTextBoxColumn id1;
        private DataGridViewTextBoxColumn price1;
        private DataGridViewTextBoxColumn id2;
        private DataGridViewTextBoxColumn price2;
        private DataGridViewTextBoxColumn coltitle;
        private DataGridViewTextBoxColumn colKword;
        private RadioButton Rad_Upload_Dispatch_JX_Cek;
        private RadioButton rad_CreateFile_PL;
        private Label label14;
        private NumericUpDown numFileProductCount;
        private Label label16;
        private NumericUpDown numDRS;
        private RadioButton radType3;
        private RadioButton radType1;
        private RadioButton rad_Upload_Bazai;
        private Label label18;
        private Label label17;
        private RadioButton rad_Down_Bazai;
        private CheckBox cek_Filter;
        private NumericUpDown phPrice2;
        private Label label19;
        private Label label20;
        private NumericUpDown phPrice1;
        private Panel panelproduct1;
        private Label label6;

        /// <summary>
        /// InitializeComponent must run first so the tree and date controls exist. Both backend
        /// flags must be set before IniTree, because IniTree reads Helper.bSqlite_server to choose
        /// its data source.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
            // Only the exact value "0" selects false; any other value, including an empty one,
            // selects true. The setting must exist, because calling ToString on a missing (null)
            // entry throws.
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
            this.bindCombShop();
            this.IniTree();
            // Adding 10 to the hour means the first test can never pass, so only the second one
            // decides. Example: at hour 15, 15 + 10 = 25 is above 0x17 (23), so the picker is set
            // 20 hours ahead. At hour 9, 19 is in range, so it is set 10 hours ahead.
            if ((DateTime.Now.Hour + 10) < 8 || (DateTime.Now.Hour + 10) > 0x17)
            {
                this.datetimeUrl.Value = DateTime.Now.AddHours(20);
            }
            else
            {
                this.datetimeUrl.Value = DateTime.Now.AddHours(10);
            }
        }

        private void anyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 1 is what a TextBox receives for Ctrl+A. Marking it handled stops the
            // TextBox from processing the character further after the text is selected.
            if (e.KeyChar == '\x0001')
            {
                ((TextBox)sender).SelectAll();
                e.Handled = true;
            }
        }

        private void bindCombShop()
        {
        }

        private string CopyTbiFilesNoExtension(string oldPath, string oldTbi, string newPath = "")
        {
            return oldTbi;
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Ctrl+C as handled, so any handler that checks Handled treats the keystroke as
            // used up.
            if (e.Control && e.KeyCode == Keys.C)
            {
                e.Handled = true;
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds one list of words that is unique across all the phrases. Words from earlier
        /// phrases are still in the list while later phrases are split, so each word appears only
        /// once in the result, in the order it was first found. An empty input returns an empty
        /// list.
        /// </summary>
        public List<string> ShowWords(List<string> ranresult)
        {
            List<string> list = new List<string>();
            foreach (string str in ranresult)
            {
                List<string> list2 = new List<string>();
                var keywordList = WordSpliter.GetKeywordList(str);
                foreach (string str2 in keywordList)
                {
                    // The duplicate and length checks use the trimmed keyword, but the untrimmed
                    // keyword is what gets stored. Keywords shorter than two characters after
                    // trimming are dropped.
                    if (!(list.Contains(str2.Trim()) || (str2.Trim().Length < 2)))
                    {
                        list.Add(str2);
                    }
                }
                if (list.Count > 0)
                {
                    // Removes every word collected so far from the phrase and keeps what is left
                    // over. Example: if the list holds "red" and "dress", splitting "red silk
                    // dress" leaves " silk ", which is stored as "silk". Leftovers shorter than
                    // two characters are dropped.
                    foreach (string str3 in str.Split(list.ToArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (((str3 != null) && !list.Contains(str3.Trim())) && (str3.Trim().Length >= 2))
                        {
                            list.Add(str3.Trim());
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Maps each distinct phrase to the words it adds that no earlier phrase has already added,
        /// so every word is listed under the first phrase that produces it. splitList belongs to
        /// the caller and is changed: every regex match found in any phrase is added to it and
        /// stays there for later phrases and later calls.
        /// </summary>
        public Dictionary<string, List<string>> ShowWords(List<string> ranresult, List<string> splitList, Regex reg)
        {
            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            int num = 0;
            List<string> list2 = new List<string>();
            foreach (string str in ranresult)
            {
                List<string> list3 = new List<string>();
                string text = str;
                // Each item from Helper.GetItems is used as a regex pattern, and all of its
                // matches are deleted from the phrase. The count passed to Replace equals the
                // number of matches, so none are left. If a pattern is not a valid regex, the
                // constructor throws and the whole phrase becomes empty. That phrase then yields
                // only separators not yet used.
                foreach (string str2 in Helper.GetItems(text, "bb", "dd"))
                {
                    try
                    {
                        Regex regex = new Regex(str2);
                        text = regex.Replace(text, "", regex.Matches(text).Count);
                    }
                    catch
                    {
                        text = "";
                    }
                }
                // Text matched by the caller's regex becomes an extra separator, so it is cut out
                // of this phrase and of every later one.
                foreach (Match match in reg.Matches(text))
                {
                    if (!splitList.Contains(match.Value))
                    {
                        splitList.Add(match.Value);
                    }
                }

                List<string> list4 = new List<string>();
                // StringSplitOptions.None keeps empty pieces, which the null-or-empty check then
                // skips. Each remaining piece goes through WordSpliter.
                foreach (string str3 in text.Split(splitList.ToArray(), StringSplitOptions.None))
                {
                    if (!string.IsNullOrEmpty(str3))
                    {
                        list4.AddRange(WordSpliter.GetKeywordList(str3));
                    }
                }
                // Loops over a snapshot array so that list4 can be changed during the loop. Any
                // word that is contained in a different, longer word is removed, keeping the
                // longer one. Example: with "cotton" and "cotton dress", "cotton" is removed.
                // Remove takes out only the first occurrence, so a word that appears twice keeps
                // one copy.
                string[] strArray2 = list4.ToArray();
                foreach (string str4 in strArray2)
                {
                    foreach (string str5 in strArray2)
                    {
                        if ((str4 != str5) && str4.Contains(str5))
                        {
                            list4.Remove(str5);
                        }
                    }
                }

                // list2 holds every word from all phrases so far, and list3 holds only this
                // phrase's words. A word is added to both only if neither already has it, which
                // keeps the batch-wide uniqueness.
                foreach (string str6 in list4)
                {
                    if (!string.IsNullOrEmpty(str6) && !list2.Contains(str6.Trim()) && !list3.Contains(str6))
                    {
                        list2.Add(str6);
                        list3.Add(str6);
                    }
                }

                // Separators are added as words too. Because splitList is shared, the first phrase
                // processed gets every separator passed in plus its own regex matches, and later
                // phrases get only separators that are new to them.
                foreach (string str8 in splitList)
                {
                    if (!list2.Contains(str8) && !list3.Contains(str8))
                    {
                        list2.Add(str8);
                        list3.Add(list2.Last());
                    }
                }
                
                // Splitting by every word collected so far leaves only text that no keyword or
                // separator covered. Those fragments are trimmed and added as words of their own.
                foreach (string str3 in text.Split(list2.ToArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!list2.Contains(str3.Trim()) && !list3.Contains(str3))
                    {
                        list2.Add(str3.Trim());
                        list3.Add(str3.Trim());
                    }
                }
                
                num++;
                // When a phrase appears more than once, only its first word list is stored. The
                // words from the repeat were already in list2, so nothing is lost.
                if (!dictionary.ContainsKey(str))
                {
                    dictionary.Add(str, list3);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Appends matching paths to the caller's list; nothing is removed and nothing is
        /// de-duplicated. If rootDir does not exist, the method returns without adding anything and
        /// without throwing.
        /// </summary>
        private void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false, bool bMJX = false)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] directories = rootDir.GetDirectories();
                foreach (FileInfo info in rootDir.GetFiles())
                {
                    
                    // In .mjx mode, any file whose full path contains ".mjx" is taken. The image
                    // extension filter is not applied in this mode.
                    if (bMJX)
                    {
                        if (info.FullName.ToLower().Contains(".mjx"))
                        {
                            files.Add(info.FullName);
                        }
                    }
                    else if (!info.FullName.ToLower().Contains(".tempi"))
                    {
                        if (((info.Extension.ToLower() == ".gif") || (info.Extension.ToLower() == ".jpg")) || ((info.Extension.ToLower() == ".jpeg") || (info.Extension.ToLower() == ".png")) || ((info.Extension.ToLower() == ".tbi")))
                        {
                            files.Add(info.FullName);
                        }
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo info2 in directories)
                    {
                        // The recursive call passes bMJX on, so subfolders are searched in the
                        // same mode as the top folder.
                        this.getFiles(info2, ref files, bSub, bMJX);
                    }
                }
            }
        }

        /// <summary>
        /// Recurses by default. A file qualifies only if its full path contains a tbi, tbiback or
        /// pro folder (matched case-insensitively with backslashes on both sides) and its extension
        /// is an image type or .tbi. Because the whole path is tested, files in any depth below
        /// such a folder also qualify.
        /// </summary>
        private void getTBIFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = true)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] directories = rootDir.GetDirectories();
                foreach (FileInfo info in rootDir.GetFiles())
                {
                    if ((info.FullName.ToLower().Contains(@"\tbi\") || info.FullName.ToLower().Contains(@"\tbiback\")) || info.FullName.ToLower().Contains(@"\pro\"))
                    {
                        if (((info.Extension.ToLower() == ".gif") || (info.Extension.ToLower() == ".jpg")) || ((info.Extension.ToLower() == ".jpeg") || (info.Extension.ToLower() == ".png")) || ((info.Extension.ToLower() == ".tbi")))
                        {
                            files.Add(info.FullName);
                        }
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo info2 in directories)
                    {


                        this.getTBIFiles(info2, ref files, bSub);
                    }
                }
            }
        }

        /// <summary>
        /// Collects every file whose full path, in lower case, contains ".tempi", whatever its
        /// extension. Subfolders are searched only when bSub is true.
        /// </summary>
        private void getTempiFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                DirectoryInfo[] directories = rootDir.GetDirectories();
                foreach (FileInfo info in rootDir.GetFiles())
                {
                    if (info.FullName.ToLower().Contains(".tempi"))
                    {
                        files.Add(info.FullName);
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo info2 in directories)
                    {


                        this.getTempiFiles(info2, ref files, bSub);
                    }
                }
            }
        }

        /// <summary>
        /// Copies every .tbi file into one flat folder and records each file name with ".tbi"
        /// removed. ToDir is joined to the name by plain concatenation, so it must end with a path
        /// separator. The folder is created whenever rootDir exists, even if no .tbi files turn up.
        /// </summary>
        private void getTbiFilesNoExtension(DirectoryInfo rootDir, string ToDir, ref List<string> files, bool bSub = false)
        {
            if (rootDir.Exists)
            {
                if (!Directory.Exists(ToDir))
                {
                    Directory.CreateDirectory(ToDir);
                }
                DirectoryInfo[] directories = rootDir.GetDirectories();
                foreach (FileInfo info in rootDir.GetFiles())
                {
                    string name = info.Name;
                    if (info.Extension.ToLower() == ".tbi")
                    {
                        // A file that already exists in ToDir is never overwritten. Same-named
                        // files from different subfolders leave only the first copy, but each one
                        // still adds its name to the list.
                        if (!File.Exists(ToDir + name))
                        {
                            info.CopyTo(ToDir + name);
                        }
                        // Every ".tbi" in the name is removed, in any case, not just the final
                        // extension.
                        files.Add(Regex.Replace(name, @"\.tbi", "", RegexOptions.IgnoreCase));
                    }
                }
                if (bSub)
                {
                    foreach (DirectoryInfo info2 in directories)
                    {
                        this.getTbiFilesNoExtension(info2, ToDir, ref files, bSub);
                    }
                }
            }
        }

        /// <summary>
        /// Passes -1 as the id to the group dialog. The tree is rebuilt only when the dialog
        /// returns OK; Cancel leaves it as it was.
        /// </summary>
        private void 新建分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormGroup_Add add = new FormGroup_Add();
            add.Inint(-1);
            if (add.ShowDialog() == DialogResult.OK)
            {
                this.IniTree();
            }
            add.Dispose();
        }

        /// <summary>
        /// Clears the tree and rebuilds it from whichever store Helper.bSqlite_server selects.
        /// Groups become root nodes in SortOrder, and each group's shops become child nodes. Each
        /// node holds its entity in Tag, and the type of that entity depends on the backend. Shops
        /// whose GroupID matches no group never appear.
        /// </summary>
        public void IniTree()
        {
            this.treeView1.Nodes.Clear();
            if (!Helper.bSqlite_server)
            {
                // The groups come from Helper.db and the shops from a separate context,
                // Helper.db2. This lets shop queries run while the group query is still being
                // read.
                Table<Groups> groups = Helper.db.Groups;
                var value = from x in groups orderby x.SortOrder select x;
                using (var value2 = value.GetEnumerator())
                {
                    while (value2.MoveNext())
                    {
                        var sub = value2.Current;
                        TreeNode node = new TreeNode
                        {
                            Text = sub.GroupName,
                            Tag = sub
                        };
                        Table<ShopNicks> shopNicks = Helper.db2.ShopNicks;
                        // Runs one shop query per group, filtered on GroupID equal to the group's
                        // id, and reads it into a list before building the child nodes.
                        var valueChild = from x in shopNicks where x.GroupID == sub.id select x;
                        foreach (ShopNicks info3 in valueChild.ToList<ShopNicks>())
                        {
                            TreeNode node2 = new TreeNode
                            {
                                Text = info3.IP + "-" + info3.NickName,
                                Tag = info3
                            };
                            node.Nodes.Add(node2);
                        }
                        this.treeView1.Nodes.Add(node);
                    }
                }
            }
            else
            {
                // The same tree built through linq2db, using Helper.db_sqlite for groups and
                // Helper.db2_sqlite for shops. The _sqlite entity types stored in Tag here are
                // what the edit handler casts back to when the SQLite flag is set.
                LinqToDB.ITable<Groups_sqlite> groups_sqlite = Helper.db_sqlite.Groups_sqlite;
                var source2 = from x in groups_sqlite orderby x.SortOrder select x;
                using (var iterator2 = source2.GetEnumerator())
                {
                    while (iterator2.MoveNext())
                    {
                        var sub = iterator2.Current;
                        TreeNode node3 = new TreeNode
                        {
                            Text = sub.GroupName,
                            Tag = sub
                        };
                        LinqToDB.ITable<ShopNicks_sqlite> shopNicks_sqlite = Helper.db2_sqlite.ShopNicks_sqlite;
                        var valueChild = from x in shopNicks_sqlite
                                        where x.GroupID == sub.id
                                        select x;
                        foreach (ShopNicks_sqlite info4 in valueChild.ToList<ShopNicks_sqlite>())
                        {
                            TreeNode node4 = new TreeNode
                            {
                                Text = info4.IP + "-" + info4.NickName,
                                Tag = info4
                            };
                            node3.Nodes.Add(node4);
                        }
                        this.treeView1.Nodes.Add(node3);
                    }
                }
            }
            // Expanding every node after the rebuild keeps all shops visible without extra clicks.
            this.treeView1.ExpandAll();
        }

        /// <summary>
        /// Does nothing when no node is selected. Level 0 nodes are groups and deeper nodes are
        /// shops, which matches how IniTree builds the tree. The Tag cast must use the same backend
        /// flag that built the tree, or it throws InvalidCastException.
        /// </summary>
        private void 编辑ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeView1.SelectedNode != null)
            {
                TreeNode selectedNode = this.treeView1.SelectedNode;
                if (selectedNode.Level == 0)
                {
                    if (!Helper.bSqlite_server)
                    {
                        Groups tag = (Groups)selectedNode.Tag;
                        FormGroup_Add add = new FormGroup_Add();
                        add.Inint(tag.id);
                        if (add.ShowDialog() == DialogResult.OK)
                        {
                            this.IniTree();
                        }
                        add.Dispose();
                    }
                    else
                    {
                        Groups_sqlite tag = (Groups_sqlite)selectedNode.Tag;
                        FormGroup_Add add = new FormGroup_Add();
                        // The SQLite group's id is cast to int before it is passed to the dialog.
                        add.Inint((int)tag.id);
                        if (add.ShowDialog() == DialogResult.OK)
                        {
                            this.IniTree();
                        }
                        add.Dispose();
                    }
                }
                else if (!Helper.bSqlite_server)
                {
                    ShopNicks info = (ShopNicks)selectedNode.Tag;
                    FormNick_Add add2 = new FormNick_Add();
                    // Opens the shop dialog with the shop's id and an empty second argument. The
                    // tree is rebuilt only when the dialog returns OK.
                    add2.Inint(info.id, "");
                    if (add2.ShowDialog() == DialogResult.OK)
                    {
                        this.IniTree();
                    }
                    add2.Dispose();
                }
                else
                {
                    ShopNicks_sqlite info = (ShopNicks_sqlite)selectedNode.Tag;
                    FormNick_Add add2 = new FormNick_Add();
                    // The SQLite shop's id is cast to int in the same way as the group id above
                    // before it is passed to the dialog.
                    add2.Inint((int)info.id, "");
                    if (add2.ShowDialog() == DialogResult.OK)
                    {
                        this.IniTree();
                    }
                    add2.Dispose();
                }
            }
        }
    }
}
