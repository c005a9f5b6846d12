/*
 * Main window that loads its interface text for a chosen language code and lays out its controls
 * to fit those strings. updateLan stores the code in the shared static curLan and ticks one
 * language menu item. It then picks an embedded byte resource for that code, writes it to lan.ini
 * in the temp folder and reads it back, one line per entry, into the static Labels array.
 * Tooltips, menu texts, labels, combo-box items and the title are then set from fixed indices into
 * Labels, and control positions are recomputed from the new text widths. A marker file under the
 * application-data folder decides the zhuce flag, the title and whether ButtonStart is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.IO;

namespace WindowsFormsApplication1
{
    public partial class Form1 : CCWin.Skin_VS
    {
        public static string currentInputFile;
        public static string tmpPath;
        public static string tmpStatic;
        public static string OriFN;
        public static int pageTotal;
        public static string curFile;
        public static int res=0;
        /// <summary>
        /// Holds one interface string per line of the loaded language resource, indexed by
        /// zero-based line number, and is filled by updateLan. Its size is fixed at 100, so a
        /// resource longer than 100 lines throws inside updateLan's loader. The empty catch there
        /// then leaves every tooltip, caption and layout step after the loader unchanged.
        /// </summary>
        public static string[] Labels=new string[100];
        /// <summary>
        /// Static, so one ToolTip object serves every Form1 instance; each updateLan call replaces
        /// the text registered for each button.
        /// </summary>
        public static ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Language code most recently passed to updateLan; the title-bar and drop-picture choices
        /// compare it against "ENG".
        /// </summary>
        public static string curLan = "ENG";
        /// <summary>
        /// Set by updateLan from the first line of the marker file under application data; when
        /// true, ButtonStart is hidden.
        /// </summary>
        public static bool zhuce = false;
        /// <summary>
        /// Static initialisers run in textual order and tmpStatic has no initialiser, so this is
        /// built once from tmpStatic's null value and holds just the literal file name; assigning
        /// tmpStatic later does not change it.
        /// </summary>
        public static string EncoderPath = tmpStatic + "保存.winvideo";
        public static string sArg = "Save";
        public static string probeFn = "";
        public static string probeArg = "";
        public static bool compatibleMode = false;
        public static string printFileName;

        public static int filenameI;

        public static int iWidth=0;
        public static int iHeight=0;
        public static int maxWidth = 0;
        public static int maxWidth_height = 0;
        public static int minWidth = 0;
        public static int minWidth_height = 0;
        public static int maxHeight = 0;
        public static int maxHeight_width = 0;
        public static int minHeight = 0;
        public static int minHeight_width = 0;
        public static string probMode = "";

        public static double videoLength = 0.0;
        public static double totalLength = 0.0;

        public static bool first = true;

        public static bool thisWH =false;
        public static int thisWidth = 0;
        public static bool hasStream = true;

        public static frmVideo frmV;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripPanel topToolStripPanel;
        private System.Windows.Forms.ToolStripPanel rightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel bottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel leftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel contentPanel;
        private System.Windows.Forms.Button FirstActionButton;
        private System.Windows.Forms.Button ButtonAddFile;
        private System.Windows.Forms.Button ButtonRemoveFile;
        private System.Windows.Forms.Button ButtonClearList;
        private System.Windows.Forms.Button ButtonMoveUp;
        private System.Windows.Forms.ListView FileList;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader sizeColumnHeader;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItemOpen;
        private System.Windows.Forms.ToolStripSeparator fileMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateMenuItem;
        private System.Windows.Forms.Button ButtonStart;
        private System.Windows.Forms.PictureBox DropPicture;
        private System.Windows.Forms.Label OutputFolderLabel;
        private System.Windows.Forms.TextBox OutputFolderBox;
        private System.Windows.Forms.ProgressBar ConversionProgress;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Panel logoPanel;
        private System.Windows.Forms.PictureBox LogoPicture;
        private System.Windows.Forms.Label FileCountLabel;
        private System.Windows.Forms.TextBox startTimeTextBox;
        private System.Windows.Forms.Button ButtonSettings;
        private System.Windows.Forms.Button ButtonAbout;
        private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTools;
        private System.Windows.Forms.ToolStripMenuItem MenuItemLanguage;
        private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishLanguageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frenchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chineseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italianMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dutchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolsMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem greekMenuItem;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.CheckBox overwriteCheckBox;
        private System.Windows.Forms.CheckBox mergeCheckBox;
        private System.Windows.Forms.ToolStripMenuItem traditionalChineseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swedishMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portugueseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turkishMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polishMenuItem;
        private System.Windows.Forms.TextBox UrlTextBox;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.CheckBox autoOpenCheckBox;
        private CCWin.SkinControl.SkinProgressIndicator BusyIndicator;
        private System.Windows.Forms.Label DropHintLabel;
        private System.Windows.Forms.ToolStripMenuItem czechMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arabicMenuItem;
        private System.Windows.Forms.ToolStripMenuItem danishMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentFilesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finnishMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hungarianMenuItem;
        private System.Windows.Forms.CheckBox CheckOption;
        private System.Windows.Forms.ToolStripMenuItem StopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogMenuItem;
        private System.Windows.Forms.TextBox endTimeTextBox;
        private System.Windows.Forms.ToolStripMenuItem supportMenuItem;
        private System.Windows.Forms.ComboBox ComboQuality;
        private System.Windows.Forms.ComboBox ComboResolution;
        private System.Windows.Forms.Label SiteLabel;
        private System.Windows.Forms.Label QualityLabel;
        private System.Windows.Forms.Label FormatLabel;
        private System.Windows.Forms.ComboBox ClipLengthBox;
        private System.Windows.Forms.TextBox CustomWidthBox;
        private System.Windows.Forms.TextBox CustomHeightBox;
        private System.Windows.Forms.Label CustomSizeLabel;
        private System.Windows.Forms.Timer RefreshTimer;
        private System.Windows.Forms.CheckBox SeekBeforeInputCheck;
        private System.Windows.Forms.ToolStripMenuItem ChineseMenuItem;
        private System.Windows.Forms.Timer DelayTimer;
        private System.Windows.Forms.ToolStripMenuItem EnglishMenuItem;

        public Form1()
        {
            InitializeComponent();          
            // Double buffering paints the form off-screen first, which cuts flicker when many
            // controls are moved at once, as updateLan does.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Applies language code l to the whole window, so call it only after InitializeComponent
        /// has created the controls. Any exception inside the try block is swallowed. A failure
        /// part-way therefore keeps the changes made so far and skips the rest, but the drop
        /// picture at the end is still set.
        /// </summary>
        public void updateLan(string l)
        {
            try
            {
                //顶部栏语言菜单处理
                curLan = l;
                // Clears earlier ticks so that only the item matched below stays checked. The
                // codes tested are distinct, so at most one branch runs, and an unknown code
                // leaves no item checked.
                allItemUncheck();

                // Each code is tied to the specific menu-item field written in its branch;
                // renaming or reordering menu items means editing this table and the Text
                // assignments further down together.
                if (l == "FRA")
                {
                    englishLanguageMenuItem.Checked = true;
                }
                if (l == "ENG")
                {
                    chineseMenuItem.Checked = true;
                }
                if (l == "SPA")
                {
                    frenchMenuItem.Checked = true;
                }
                if (l == "ITA")
                {
                    germanMenuItem.Checked = true;
                }
                if (l == "ARA")
                {
                    koreanMenuItem.Checked = true;
                }
                if (l == "KOR")
                {
                    italianMenuItem.Checked = true;
                }
                if (l == "POR")
                {
                    dutchMenuItem.Checked = true;
                }
                if (l == "DEU")
                {
                    greekMenuItem.Checked = true;
                }
                if (l == "RUS")
                {
                    traditionalChineseMenuItem.Checked = true;
                }
                if (l == "NLD")
                {
                    swedishMenuItem.Checked = true;
                }
                if (l == "PLK")
                {
                    portugueseMenuItem.Checked = true;
                }
                if (l == "CZE")
                {
                    turkishMenuItem.Checked = true;
                }
                if (l == "PTB")
                {
                    polishMenuItem.Checked = true;
                }
                if (l == "CHS")
                {
                    czechMenuItem.Checked = true;
                }
                if (l == "CHN")
                {
                    arabicMenuItem.Checked = true;
                }
                if (l == "JPN")
                {
                    danishMenuItem.Checked = true;
                }
                if (l == "ELL")
                {
                    finnishMenuItem.Checked = true;
                }
                if (l == "HUN")
                {
                    hungarianMenuItem.Checked = true;
                }
                if (l == "DNK")
                {
                    ChineseMenuItem.Checked = true;
                }
                if (l == "FIN")
                {
                    EnglishMenuItem.Checked = true;
                }


                // Starts from the same resource used for "FRA", so a code missing from the switch
                // still loads a full string set instead of leaving temp unassigned.
                byte[] temp = VideoCombiner.Properties.Resources.ByteResource7;

                //首先决定控件上的文字
                switch (curLan)
                {
                    // Two cases fetch their bytes through a method call rather than a property;
                    // both must still return the whole resource as one byte array for the write
                    // below.
                    case "CZE":
                        temp = VideoCombiner.Properties.Resources.GetByteResource8();
                        break;
                    case "ELL":
                        temp = VideoCombiner.Properties.Resources.ByteResource9;
                        break;
                    case "HUN":
                        temp = VideoCombiner.Properties.Resources.ByteResource11;
                        break;
                    case "ENG":
                        temp = VideoCombiner.Properties.Resources.ByteResource2;
                        break;
                    case "ITA":
                        temp = VideoCombiner.Properties.Resources.ByteResource5;
                        break;
                    case "ARA":
                        temp = VideoCombiner.Properties.Resources.ByteResource13;
                        break;
                    case "SPA":
                        temp = VideoCombiner.Properties.Resources.ByteResource10;
                        break;
                    case "DEU":
                        temp = VideoCombiner.Properties.Resources.ByteResource6;
                        break;
                    case "DNK":
                        temp = VideoCombiner.Properties.Resources.ByteResource17;
                        break;
                    case "CHN":
                        temp = VideoCombiner.Properties.Resources.ByteResource1;
                        break;
                    case "CHS":
                        temp = VideoCombiner.Properties.Resources.ByteResource3;
                        break;
                    case "PLK":
                        temp = VideoCombiner.Properties.Resources.ByteResource16;
                        break;
                    case "POR":
                        temp = VideoCombiner.Properties.Resources.ByteResource14;
                        break;
                    case "KOR":
                        temp = VideoCombiner.Properties.Resources.ByteResource12;
                        break;
                    case "RUS":
                        temp = VideoCombiner.Properties.Resources.ByteResource19;
                        break;
                    case "FRA":
                        temp = VideoCombiner.Properties.Resources.ByteResource7;
                        break;
                    case "JPN":
                        temp = VideoCombiner.Properties.Resources.ByteResource4;
                        break;
                    case "PTB":
                        temp = VideoCombiner.Properties.Resources.ByteResource15;
                        break;
                    case "FIN":
                        temp = VideoCombiner.Properties.Resources.GetByteResource18();
                        break;
                    default:
                        break;
                }

                //控件字符串赋值:

                FileStream se = new FileStream(Path.GetTempPath() + "lan.ini", FileMode.Create);

                // FileMode.Create truncates any lan.ini left by an earlier call, so the file holds
                // exactly this resource's bytes. It is closed before being reopened for reading.
                se.Write(temp, 0, temp.Length);
                se.Close();
                // File.OpenText reads the file as UTF-8, so the resource bytes must be UTF-8 or
                // ASCII text for the strings to come out intact.
                StreamReader sr = File.OpenText(Path.GetTempPath() + "lan.ini");
                string str=sr.ReadLine();
                int i = 0;
                // Stores line n at Labels[n]; for example, the third line lands in Labels[2]. The
                // array is never cleared, so slots past the file's last line keep whatever an
                // earlier call put there.
                while(str!=null)
                {
                    Labels[i] = str;
                    str=sr.ReadLine();
                    i++;
                }
                sr.Close();

                // Tooltips reuse indices that the menu captions also use; for example, Labels[1]
                // is both ButtonMoveUp's tooltip and MenuItemOpen's text.
                toolTip1.SetToolTip(this.ButtonMoveUp, Labels[1]);
                toolTip1.SetToolTip(this.ButtonClearList, Labels[4]);
                toolTip1.SetToolTip(this.ButtonRemoveFile, Labels[5]);
                toolTip1.SetToolTip(this.ButtonAddFile, Labels[15]);
                toolTip1.SetToolTip(this.FirstActionButton, Labels[2]);
                toolTip1.SetToolTip(this.ButtonCancel, Labels[21]);
                toolTip1.SetToolTip(this.ButtonAbout, Labels[7]);
                toolTip1.SetToolTip(this.ButtonSettings, Labels[8]);
                toolTip1.SetToolTip(this.ButtonStart, Labels[34]);
                toolTip1.SetToolTip(this.UrlTextBox, Labels[46]);
                // For "ENG" the title is the same free string in every branch. Otherwise it
                // depends on zhuce and on today's date, formatted as an eight-digit yyyyMMdd
                // integer and compared with a fixed cut-off constant. The marker-file check below
                // sets this.Text again on every path, so this value does not survive.
                if (curLan == "ENG")
                {
                    this.Text = "WinVideo - Free";
                    if (zhuce == false)
                    {
                        if (20191231 > Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
                        {
                            this.Text = "WinVideo - Free";
                        }
                        else
                        {
                            this.Text = "WinVideo - Free";
                        }
                    }
                }
                else
                {
                    if (zhuce == true)
                    {
                        if (20191231 > Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
                        {
                            this.Text = "WinVideo - Free until 12/31/2019";
                        }
                        else
                        {
                            this.Text = "WinVideo - Version 3 Professional";
                        }
                    }
                    else
                    {
                        this.Text = "WinVideo - Free until 12/31/2019";
                    }
                }

                // The path is the application-data folder plus a fixed subfolder and file name.
                // The file's presence alone does not set zhuce; its first line must also match.
                if(File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\win-video\\dat.bdat"))
                {
                    StreamReader sr2 = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\win-video\\dat.bdat");
                    string line = "";
                    // Only the first line is examined, because both branches set line to null and
                    // end the loop after one pass. An empty file makes ReadLine return null, which
                    // fails the comparison and takes the unregistered branch.
                    while (line != null)
                    {
                        line = sr2.ReadLine();
                        // This is an exact, case-sensitive match against a fixed string, so any
                        // extra leading or trailing characters on the line make it fail.
                        if (line == "Lv6icDJ3YzloGJXMNw4uascbO0MbrNH6xRO617/Gec8=")
                        {
                            zhuce = true;
                            // Hiding ButtonStart is the visible effect of zhuce being true. The
                            // other branches show it again, so each language switch re-evaluates
                            // it.
                            this.ButtonStart.Visible = false;
                            this.Text = "WinVideo - Version 3 Professional";
                            // Tests l here but curLan elsewhere; they hold the same value because
                            // curLan was assigned from l at the start of the method.
                            if (l == "ENG")
                            {
                                this.Text = "WinVideo - Free";
                            }
                            line = null;
                        }
                        else
                        {
                            zhuce = false;
                            this.ButtonStart.Visible = true;
                            if (curLan != "ENG")
                            {
                                this.Text = "WinVideo - Free until 12/31/2019";
                            }
                            else
                            {
                                this.Text = "WinVideo - Free";
                            }
                            line = null;
                        }
                    }

                    sr2.Close();
                }
                else
                {
                    // Without the marker file the result is the same as an unmatched first line:
                    // zhuce is false, ButtonStart is shown and the title is chosen by curLan.
                    zhuce = false;
                    this.ButtonStart.Visible = true;//仍然显示注册按钮
                    if (curLan != "ENG")
                    {
                        this.Text = "WinVideo - Free until 12/31/2019";
                    }
                    else
                    {
                        this.Text = "WinVideo - Free";
                    }
                }


                // Puts the hint text into the box itself in gray as a placeholder, so
                // UrlTextBox.Text equals Labels[46] until the user replaces it.
                UrlTextBox.Text = Labels[46];
                UrlTextBox.ForeColor = Color.Gray;
                

                // Each caption is tied to a fixed line number in the resource. Inserting or
                // removing a line in any language resource shifts every caption that comes after
                // it.
                fileMenuItem.Text = Labels[0];
                MenuItemOpen.Text = Labels[1];
                saveMenuItem.Text = Labels[2];
                exitMenuItem.Text = Labels[3];
                MenuItemSave.Text = Labels[4];
                MenuItemAbout.Text = Labels[5];
                optionsMenuItem.Text = Labels[6];
                MenuItemTools.Text = Labels[7];
                MenuItemLanguage.Text = Labels[8];
                clearMenuItem.Text = Labels[9];
                englishLanguageMenuItem.Text = Labels[10];
                chineseMenuItem.Text = Labels[11];
                frenchMenuItem.Text = Labels[12];
                germanMenuItem.Text = Labels[13];
                koreanMenuItem.Text = Labels[26];
                italianMenuItem.Text = Labels[27];
                dutchMenuItem.Text = Labels[29];
                greekMenuItem.Text = Labels[30];
                traditionalChineseMenuItem.Text = Labels[40];
                swedishMenuItem.Text = Labels[41];
                portugueseMenuItem.Text = Labels[43];
                turkishMenuItem.Text = Labels[44];
                polishMenuItem.Text = Labels[45];
                DropHintLabel.Text = Labels[47];
                CheckOption.Text = Labels[48];
                SeekBeforeInputCheck.Text = Labels[60];

                SiteLabel.Text = Labels[31];
                QualityLabel.Text = Labels[24];
                FormatLabel.Text = Labels[32];
                mergeCheckBox.Text = Labels[33];
                autoOpenCheckBox.Text = Labels[24];

                helpMenuItem.Text = Labels[14];
                aboutMenuItem.Text = Labels[15];
                updateMenuItem.Text = Labels[14];

                // Column 1 gets Labels[16] and column 0 gets Labels[17], so the header order in
                // the resource is the reverse of the column order.
                FileList.Columns[1].Text = Labels[16];
                FileList.Columns[0].Text = Labels[17];
                OutputFolderLabel.Text = Labels[18];
                ButtonCancel.Text = Labels[19];
                BrowseButton.Text = Labels[20];  
                
                // Clearing before refilling keeps repeated calls from appending duplicates.
                // Resetting SelectedIndex to 0 drops the user's earlier choice on every language
                // switch. The three YUV entries are fixed text and read the same in every
                // language.
                ComboQuality.Items.Clear();
                ComboQuality.Items.Add(Labels[49]);
                ComboQuality.Items.Add(Labels[50]);
                ComboQuality.Items.Add(Labels[51]);
                ComboQuality.Items.Add(Labels[52]);
                ComboQuality.Items.Add(Labels[53]);
                ComboQuality.Items.Add(Labels[54]);
                ComboQuality.Items.Add("YUV 420 p");
                ComboQuality.Items.Add("YUV 422 p");
                ComboQuality.Items.Add("YUV 444 p");
                ComboQuality.Items.Add(Labels[55]);
                ComboQuality.Items.Add(Labels[56]);
                ComboQuality.Items.Add(Labels[57]);
                ComboQuality.SelectedIndex = 0;
                AdjustDropDownWidth(ComboQuality);

                // Same clear-and-refill pattern. Only the first entry comes from Labels; the rest
                // are fixed text, and the selection returns to that first entry.
                ClipLengthBox.Items.Clear();
                ClipLengthBox.Items.Add(Labels[33]);
                ClipLengthBox.Items.Add("20");
                ClipLengthBox.Items.Add("25");
                ClipLengthBox.Items.Add("48");
                ClipLengthBox.Items.Add("60");
                ClipLengthBox.Items.Add("24 NTSC");
                ClipLengthBox.Items.Add("Option 6");
                ClipLengthBox.SelectedIndex = 0;

                // Translated text changes label widths, so positions are recomputed from each
                // label's current Width. For example, a label at Left 10 and Width 80 puts the box
                // at 98, and with ButtonCancel at Left 400 the box gets Width 400 - 98 - 6 = 296.
                OutputFolderBox.Left = OutputFolderLabel.Left + OutputFolderLabel.Width + 8;
                OutputFolderBox.Width = ButtonCancel.Left - OutputFolderBox.Left - 6;

                // Chains the row left to right, with each control starting 5 or 10 pixels after
                // the previous control's right edge, so a wider translated QualityLabel pushes
                // everything after it rightwards.
                ComboResolution.Left = QualityLabel.Left + QualityLabel.Width + 5;
                SiteLabel.Left = ComboResolution.Left + ComboResolution.Width + 10;
                ComboQuality.Left = SiteLabel.Left + SiteLabel.Width + 5;
                SeekBeforeInputCheck.Left = ComboQuality.Left + ComboQuality.Width + 10;

                // The custom-size row starts under ComboQuality and chains the same way, so it
                // follows any shift caused by the labels above.
                CustomWidthBox.Left = ComboQuality.Left;
                CustomSizeLabel.Left = CustomWidthBox.Left + CustomWidthBox.Width + 5;
                CustomHeightBox.Left = CustomSizeLabel.Left + CustomSizeLabel.Width + 5;

                // Keeps ClipLengthBox from starting left of ComboResolution. For example,
                // FormatLabel at Left 10 and Width 40 gives 55; if ComboResolution sits at 70, the
                // box moves to 70 and takes ComboResolution's width.
                ClipLengthBox.Left = FormatLabel.Left + FormatLabel.Width + 5;
                if (ClipLengthBox.Left < ComboResolution.Left)
                {
                    ClipLengthBox.Left = ComboResolution.Left;
                    ClipLengthBox.Width = ComboResolution.Width;
                }
                else
                {
                    // Makes the right edges line up when both labels share the same Left. For
                    // example, with ComboResolution Width 120, QualityLabel Width 60 and
                    // FormatLabel Width 50, the box gets Width 130 and ends where ComboResolution
                    // ends.
                    ClipLengthBox.Width = ComboResolution.Width + QualityLabel.Width - FormatLabel.Width;
                }

                // Centres the hint from FileList's size using integer division, so odd differences
                // round down. For example, a 400x300 list and a 200x20 label give Left 100 and Top
                // 140.
                DropHintLabel.Left = (FileList.Width - DropHintLabel.Width) / 2;
                DropHintLabel.Top = (FileList.Height - DropHintLabel.Height) / 2;

            }
            catch
            {
            }

            // Runs outside the try block, so the picture follows curLan even when an exception cut
            // the text update short. "ENG" gets one embedded bitmap and every other code gets the
            // other.
            if (curLan == "ENG")
            {
                this.DropPicture.Image = VideoCombiner.Properties.Resources.BitmapResource2();
            }
            else
            {
                this.DropPicture.Image = VideoCombiner.Properties.Resources.BitmapResource1();
            }

        }
    }
}
