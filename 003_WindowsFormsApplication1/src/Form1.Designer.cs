using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CCWin;
using CCWin.SkinControl;
using VideoCombiner;
using VideoCombiner.Properties;


namespace WindowsFormsApplication1
{
    public partial class Form1 : Skin_VS
    {
        /// <summary>
        /// Builds every control with layout suspended until all are added; most controls start
        /// hidden, leaving the menu and drop picture visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.topToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.rightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.bottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.leftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.contentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.FirstActionButton = new System.Windows.Forms.Button();
            this.ButtonAddFile = new System.Windows.Forms.Button();
            this.ButtonRemoveFile = new System.Windows.Forms.Button();
            this.ButtonClearList = new System.Windows.Forms.Button();
            this.ButtonMoveUp = new System.Windows.Forms.Button();
            this.FileList = new System.Windows.Forms.ListView();
            this.sizeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.fileMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单个转换 = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swedishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.koreanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageSixMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dutchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greekMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traditionalChineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.portugueseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turkishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.czechMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arabicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageSixteenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finnishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hungarianMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChineseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.updateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.DropPicture = new System.Windows.Forms.PictureBox();
            this.Lbl_Tip = new System.Windows.Forms.Label();
            this.OutputFolderBox = new System.Windows.Forms.TextBox();
            this.ConversionProgress = new System.Windows.Forms.ProgressBar();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.logoPanel = new System.Windows.Forms.Panel();
            this.startTimeTextBox = new System.Windows.Forms.TextBox();
            this.LogoPicture = new System.Windows.Forms.PictureBox();
            this.FileCountLabel = new System.Windows.Forms.Label();
            this.ButtonSettings = new System.Windows.Forms.Button();
            this.ButtonAbout = new System.Windows.Forms.Button();
            this.durationLabel = new System.Windows.Forms.Label();
            this.overwriteCheckBox = new System.Windows.Forms.CheckBox();
            this.mergeCheckBox = new System.Windows.Forms.CheckBox();
            this.UrlTextBox = new System.Windows.Forms.TextBox();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.autoOpenCheckBox = new System.Windows.Forms.CheckBox();
            this.BusyIndicator = new CCWin.SkinControl.SkinProgressIndicator();
            this.DropHintLabel = new System.Windows.Forms.Label();
            this.CheckOption = new System.Windows.Forms.CheckBox();
            this.endTimeTextBox = new System.Windows.Forms.TextBox();
            this.ComboQuality = new System.Windows.Forms.ComboBox();
            this.ComboResolution = new System.Windows.Forms.ComboBox();
            this.SiteLabel = new System.Windows.Forms.Label();
            this.QualityLabel = new System.Windows.Forms.Label();
            this.FormatLabel = new System.Windows.Forms.Label();
            this.ClipLengthBox = new System.Windows.Forms.ComboBox();
            this.CustomWidthBox = new System.Windows.Forms.TextBox();
            this.CustomHeightBox = new System.Windows.Forms.TextBox();
            this.CustomSizeLabel = new System.Windows.Forms.Label();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SeekBeforeInputCheck = new System.Windows.Forms.CheckBox();
            this.DelayTimer = new System.Windows.Forms.Timer(this.components);
            this.EnglishMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DropPicture)).BeginInit();
            this.logoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // topToolStripPanel
            // 
            this.topToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.topToolStripPanel.Name = StringTable.Strings.Get(3800);
            this.topToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.topToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.topToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // rightToolStripPanel
            // 
            this.rightToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.rightToolStripPanel.Name = StringTable.Strings.Get(3844);
            this.rightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.rightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.rightToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // bottomToolStripPanel
            // 
            this.bottomToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.bottomToolStripPanel.Name = StringTable.Strings.Get(3882);
            this.bottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.bottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.bottomToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // leftToolStripPanel
            // 
            this.leftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.leftToolStripPanel.Name = StringTable.Strings.Get(3924);
            this.leftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.leftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.leftToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.Size = new System.Drawing.Size(827, 533);
            // 
            // FirstActionButton
            // 
            this.FirstActionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_movedown.BackgroundImage")));
            this.FirstActionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.FirstActionButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_movedown.Image")));
            this.FirstActionButton.Location = new System.Drawing.Point(753, 74);
            this.FirstActionButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.FirstActionButton.Name = "btn_movedown";
            this.FirstActionButton.Size = new System.Drawing.Size(59, 55);
            this.FirstActionButton.TabIndex = 16;
            this.FirstActionButton.UseVisualStyleBackColor = true;
            this.FirstActionButton.Visible = false;
            this.FirstActionButton.Click += new System.EventHandler(this.OnExitClick);
            // 
            // ButtonAddFile
            // 
            this.ButtonAddFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_moveup.BackgroundImage")));
            this.ButtonAddFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonAddFile.Image = ((System.Drawing.Image)(resources.GetObject("btn_moveup.Image")));
            this.ButtonAddFile.Location = new System.Drawing.Point(312, 74);
            this.ButtonAddFile.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonAddFile.Name = "btn_moveup";
            this.ButtonAddFile.Size = new System.Drawing.Size(59, 55);
            this.ButtonAddFile.TabIndex = 15;
            this.ButtonAddFile.UseVisualStyleBackColor = true;
            this.ButtonAddFile.Visible = false;
            this.ButtonAddFile.Click += new System.EventHandler(this.OpenHelpLink);
            // 
            // ButtonRemoveFile
            // 
            this.ButtonRemoveFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_top.BackgroundImage")));
            this.ButtonRemoveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonRemoveFile.Image = ((System.Drawing.Image)(resources.GetObject("btn_top.Image")));
            this.ButtonRemoveFile.Location = new System.Drawing.Point(133, 74);
            this.ButtonRemoveFile.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonRemoveFile.Name = "btn_top";
            this.ButtonRemoveFile.Size = new System.Drawing.Size(59, 55);
            this.ButtonRemoveFile.TabIndex = 13;
            this.ButtonRemoveFile.UseVisualStyleBackColor = true;
            this.ButtonRemoveFile.Visible = false;
            this.ButtonRemoveFile.Click += new System.EventHandler(this.ClearListButton_Click);
            // 
            // ButtonClearList
            // 
            this.ButtonClearList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_open.BackgroundImage")));
            this.ButtonClearList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonClearList.Image = ((System.Drawing.Image)(resources.GetObject("btn_open.Image")));
            this.ButtonClearList.Location = new System.Drawing.Point(72, 74);
            this.ButtonClearList.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonClearList.Name = "btn_open";
            this.ButtonClearList.Size = new System.Drawing.Size(59, 55);
            this.ButtonClearList.TabIndex = 12;
            this.ButtonClearList.UseVisualStyleBackColor = true;
            this.ButtonClearList.Visible = false;
            this.ButtonClearList.Click += new System.EventHandler(this.OnRemoveSelectedClick);
            // 
            // ButtonMoveUp
            // 
            this.ButtonMoveUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_del.BackgroundImage")));
            this.ButtonMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("btn_del.Image")));
            this.ButtonMoveUp.Location = new System.Drawing.Point(11, 74);
            this.ButtonMoveUp.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonMoveUp.Name = "btn_del";
            this.ButtonMoveUp.Size = new System.Drawing.Size(59, 55);
            this.ButtonMoveUp.TabIndex = 11;
            this.ButtonMoveUp.UseVisualStyleBackColor = true;
            this.ButtonMoveUp.Visible = false;
            this.ButtonMoveUp.Click += new System.EventHandler(this.HandleOpenClick);
            // 
            // FileList
            // 
            this.FileList.AllowDrop = true;
            this.FileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.sizeColumnHeader, this.nameColumnHeader});
            this.FileList.FullRowSelect = true;
            this.FileList.GridLines = true;
            this.FileList.HideSelection = false;
            this.FileList.Location = new System.Drawing.Point(11, 144);
            this.FileList.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.FileList.Name = "lvw_List";
            this.FileList.Size = new System.Drawing.Size(799, 263);
            this.FileList.TabIndex = 10;
            this.FileList.UseCompatibleStateImageBehavior = false;
            this.FileList.View = System.Windows.Forms.View.Details;
            this.FileList.Visible = false;
            this.FileList.SelectedIndexChanged += new System.EventHandler(this.NoOpHandler);
            this.FileList.Click += new System.EventHandler(this.IdleHandler);
            this.FileList.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleFileDrop);
            this.FileList.DragEnter += new System.Windows.Forms.DragEventHandler(this.HandleFileDragEnter);
            // 
            // sizeColumnHeader
            // 
            this.sizeColumnHeader.Text = "文件名";
            this.sizeColumnHeader.Width = 700;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "文件大小";
            this.nameColumnHeader.Width = 100;
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.fileMenuItem, this.exitMenuItem, this.optionsMenuItem, this.clearMenuItem, this.helpMenuItem});
            this.mainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mainMenuStrip.Location = new System.Drawing.Point(8, 39);
            this.mainMenuStrip.Name = "menu1";
            this.mainMenuStrip.Size = new System.Drawing.Size(811, 24);
            this.mainMenuStrip.TabIndex = 19;
            this.mainMenuStrip.Text = "menu1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.MenuItemOpen, this.fileMenuSeparator, this.saveMenuItem});
            this.fileMenuItem.Name = "file";
            this.fileMenuItem.Size = new System.Drawing.Size(40, 20);
            this.fileMenuItem.Text = "文件名";
            // 
            // MenuItemOpen
            // 
            this.MenuItemOpen.Name = "open_file";
            this.MenuItemOpen.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            this.MenuItemOpen.Size = new System.Drawing.Size(156, 22);
            this.MenuItemOpen.Text = "打开网页";
            this.MenuItemOpen.Click += new System.EventHandler(this.OpenFileClick);
            // 
            // fileMenuSeparator
            // 
            this.fileMenuSeparator.Name = "toolStripSeparator1";
            this.fileMenuSeparator.Size = new System.Drawing.Size(153, 6);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "exit";
            this.saveMenuItem.Size = new System.Drawing.Size(156, 22);
            this.saveMenuItem.Text = "退出";
            this.saveMenuItem.Click += new System.EventHandler(this.ExitClick);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.MenuItemSave, this.MenuItemAbout, this.recentFilesMenuItem, this.StopMenuItem, this.LogMenuItem, this.supportMenuItem});
            this.exitMenuItem.Name = "video";
            this.exitMenuItem.Size = new System.Drawing.Size(43, 20);
            this.exitMenuItem.Text = "视频";
            // 
            // MenuItemSave
            // 
            this.MenuItemSave.Name = "add";
            this.MenuItemSave.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemSave.Size = new System.Drawing.Size(252, 22);
            this.MenuItemSave.Text = "添加视频文件 或 文件夹";
            this.MenuItemSave.Click += new System.EventHandler(this.RemoveSelectedClick);
            // 
            // MenuItemAbout
            // 
            this.MenuItemAbout.Name = "list_del";
            this.MenuItemAbout.Size = new System.Drawing.Size(252, 22);
            this.MenuItemAbout.Text = "删除视频文件";
            this.MenuItemAbout.Click += new System.EventHandler(this.ClearListClick);
            // 
            // recentFilesMenuItem
            // 
            this.recentFilesMenuItem.Name = "clearlist";
            this.recentFilesMenuItem.Size = new System.Drawing.Size(252, 22);
            this.recentFilesMenuItem.Text = "同上，推荐使用，不用确认";
            this.recentFilesMenuItem.Visible = false;
            this.recentFilesMenuItem.Click += new System.EventHandler(this.ToggleCompatibleMode);
            // 
            // StopMenuItem
            // 
            this.StopMenuItem.Name = StringTable.Strings.Get(5108);
            this.StopMenuItem.Size = new System.Drawing.Size(252, 22);
            this.StopMenuItem.Text = StringTable.Strings.Get(5128);
            this.StopMenuItem.Visible = false;
            this.StopMenuItem.Click += new System.EventHandler(this.KillConflictingProcessesAndLog);
            // 
            // LogMenuItem
            // 
            this.LogMenuItem.Name = "list_refresh";
            this.LogMenuItem.Size = new System.Drawing.Size(252, 22);
            this.LogMenuItem.Text = "刷新信息";
            this.LogMenuItem.Click += new System.EventHandler(this.ToggleLoggingOption);
            // 
            // supportMenuItem
            // 
            this.supportMenuItem.Name = StringTable.Strings.Get(5224);
            this.supportMenuItem.Size = new System.Drawing.Size(252, 22);
            this.supportMenuItem.Text = StringTable.Strings.Get(5276);
            this.supportMenuItem.Visible = false;
            this.supportMenuItem.Click += new System.EventHandler(this.ShowVideoDialog);
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.MenuItemTools, this.MenuItemLanguage});
            this.optionsMenuItem.Name = "合并ToolStripMenuItem";
            this.optionsMenuItem.Size = new System.Drawing.Size(52, 20);
            this.optionsMenuItem.Text = "编码";
            // 
            // MenuItemTools
            // 
            this.MenuItemTools.Name = "单个合并";
            this.MenuItemTools.ShortcutKeys = System.Windows.Forms.Keys.Up | System.Windows.Forms.Keys.Control;
            this.MenuItemTools.Size = new System.Drawing.Size(221, 22);
            this.MenuItemTools.Text = "编码 选中(Ctrl + 右键 + 中键)";
            this.MenuItemTools.Click += new System.EventHandler(this.MoveItemsUpSecondary);
            // 
            // MenuItemLanguage
            // 
            this.MenuItemLanguage.Name = "合并所有";
            this.MenuItemLanguage.ShortcutKeys = System.Windows.Forms.Keys.Down | System.Windows.Forms.Keys.Control;
            this.MenuItemLanguage.Size = new System.Drawing.Size(221, 22);
            this.MenuItemLanguage.Text = "编码 全部(Ctrl + 中键)";
            this.MenuItemLanguage.Click += new System.EventHandler(this.MoveItemsDownSecondary);
            // 
            // clearMenuItem
            // 
            this.clearMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.单个转换,
            this.frenchMenuItem,
            this.germanMenuItem,
            this.swedishMenuItem,
            this.koreanMenuItem,
            this.languageSixMenuItem,
            this.dutchMenuItem,
            this.greekMenuItem,
            this.chineseMenuItem,
            this.traditionalChineseMenuItem,
            this.portugueseMenuItem,
            this.turkishMenuItem,
            this.polishMenuItem,
            this.czechMenuItem,
            this.arabicMenuItem,
            this.languageSixteenMenuItem,
            this.finnishMenuItem,
            this.hungarianMenuItem,
            this.ChineseMenuItem,
            this.EnglishMenuItem});
            this.clearMenuItem.Name = "编码ToolStripMenuItem";
            this.clearMenuItem.Size = new System.Drawing.Size(82, 20);
            this.clearMenuItem.Text = "解码 格式";
            this.clearMenuItem.Click += new System.EventHandler(this.NoOpClickThree);
            // 
            // 单个转换
            // 
            this.单个转换.Checked = true;
            this.单个转换.CheckState = System.Windows.Forms.CheckState.Checked;
            this.单个转换.Name = "单个转换";
            this.单个转换.Size = new System.Drawing.Size(152, 22);
            this.单个转换.Text = "解码 为单个MP4";
            this.单个转换.ToolTipText = "解码 为单个MP4";
            this.单个转换.Click += new System.EventHandler(this.SelectLanguageOne);
            // 
            // frenchMenuItem
            // 
            this.frenchMenuItem.Name = "转换所有";
            this.frenchMenuItem.Size = new System.Drawing.Size(152, 22);
            this.frenchMenuItem.Text = "解码 为多个MP4";
            this.frenchMenuItem.ToolTipText = "不推荐";
            this.frenchMenuItem.Click += new System.EventHandler(this.SelectLanguageFour);
            // 
            // germanMenuItem
            // 
            this.germanMenuItem.Name = StringTable.Strings.Get(5672);
            this.germanMenuItem.Size = new System.Drawing.Size(152, 22);
            this.germanMenuItem.Text = StringTable.Strings.Get(5696);
            this.germanMenuItem.Click += new System.EventHandler(this.SelectLanguageTwo);
            // 
            // swedishMenuItem
            // 
            this.swedishMenuItem.Name = StringTable.Strings.Get(5714);
            this.swedishMenuItem.Size = new System.Drawing.Size(152, 22);
            this.swedishMenuItem.Text = StringTable.Strings.Get(5730);
            this.swedishMenuItem.Visible = false;
            this.swedishMenuItem.Click += new System.EventHandler(this.SelectLanguageTen);
            // 
            // koreanMenuItem
            // 
            this.koreanMenuItem.Name = StringTable.Strings.Get(5740);
            this.koreanMenuItem.Size = new System.Drawing.Size(152, 22);
            this.koreanMenuItem.Text = StringTable.Strings.Get(5762);
            this.koreanMenuItem.Click += new System.EventHandler(this.SelectLanguageFive);
            // 
            // languageSixMenuItem
            // 
            this.languageSixMenuItem.Name = StringTable.Strings.Get(5772);
            this.languageSixMenuItem.Size = new System.Drawing.Size(152, 22);
            this.languageSixMenuItem.Text = StringTable.Strings.Get(5798);
            this.languageSixMenuItem.Click += new System.EventHandler(this.SelectLanguageSix);
            // 
            // dutchMenuItem
            // 
            this.dutchMenuItem.Name = StringTable.Strings.Get(5818);
            this.dutchMenuItem.Size = new System.Drawing.Size(152, 22);
            this.dutchMenuItem.Text = StringTable.Strings.Get(5840);
            this.dutchMenuItem.Click += new System.EventHandler(this.SelectLanguageSeven);
            // 
            // greekMenuItem
            // 
            this.greekMenuItem.Name = StringTable.Strings.Get(5854);
            this.greekMenuItem.Size = new System.Drawing.Size(152, 22);
            this.greekMenuItem.Text = StringTable.Strings.Get(5876);
            this.greekMenuItem.Click += new System.EventHandler(this.SelectLanguageEight);
            // 
            // chineseMenuItem
            // 
            this.chineseMenuItem.Name = StringTable.Strings.Get(5896);
            this.chineseMenuItem.Size = new System.Drawing.Size(152, 22);
            this.chineseMenuItem.Text = StringTable.Strings.Get(5922);
            this.chineseMenuItem.Click += new System.EventHandler(this.SelectLanguageThree);
            // 
            // traditionalChineseMenuItem
            // 
            this.traditionalChineseMenuItem.Name = StringTable.Strings.Get(5934);
            this.traditionalChineseMenuItem.Size = new System.Drawing.Size(152, 22);
            this.traditionalChineseMenuItem.Text = StringTable.Strings.Get(5950);
            this.traditionalChineseMenuItem.Click += new System.EventHandler(this.SelectLanguageNine);
            // 
            // portugueseMenuItem
            // 
            this.portugueseMenuItem.Name = StringTable.Strings.Get(5962);
            this.portugueseMenuItem.Size = new System.Drawing.Size(152, 22);
            this.portugueseMenuItem.Text = StringTable.Strings.Get(5978);
            this.portugueseMenuItem.Click += new System.EventHandler(this.SelectLanguageEleven);
            // 
            // turkishMenuItem
            // 
            this.turkishMenuItem.Name = StringTable.Strings.Get(6000);
            this.turkishMenuItem.Size = new System.Drawing.Size(152, 22);
            this.turkishMenuItem.Text = StringTable.Strings.Get(6016);
            this.turkishMenuItem.Click += new System.EventHandler(this.SelectLanguageTwelve);
            // 
            // polishMenuItem
            // 
            this.polishMenuItem.Name = StringTable.Strings.Get(6034);
            this.polishMenuItem.Size = new System.Drawing.Size(152, 22);
            this.polishMenuItem.Text = StringTable.Strings.Get(6050);
            this.polishMenuItem.Click += new System.EventHandler(this.SelectLanguageThirteen);
            // 
            // czechMenuItem
            // 
            this.czechMenuItem.Name = StringTable.Strings.Get(6066);
            this.czechMenuItem.Size = new System.Drawing.Size(152, 22);
            this.czechMenuItem.Text = StringTable.Strings.Get(6082);
            this.czechMenuItem.Click += new System.EventHandler(this.SelectLanguageFourteen);
            // 
            // arabicMenuItem
            // 
            this.arabicMenuItem.Name = StringTable.Strings.Get(6096);
            this.arabicMenuItem.Size = new System.Drawing.Size(152, 22);
            this.arabicMenuItem.Text = StringTable.Strings.Get(6112);
            this.arabicMenuItem.Click += new System.EventHandler(this.SelectLanguageFifteen);
            // 
            // languageSixteenMenuItem
            // 
            this.languageSixteenMenuItem.Name = StringTable.Strings.Get(6130);
            this.languageSixteenMenuItem.Size = new System.Drawing.Size(152, 22);
            this.languageSixteenMenuItem.Text = StringTable.Strings.Get(6146);
            this.languageSixteenMenuItem.Click += new System.EventHandler(this.SelectLanguageSixteen);
            // 
            // finnishMenuItem
            // 
            this.finnishMenuItem.Name = StringTable.Strings.Get(6160);
            this.finnishMenuItem.Size = new System.Drawing.Size(152, 22);
            this.finnishMenuItem.Text = StringTable.Strings.Get(6176);
            this.finnishMenuItem.Click += new System.EventHandler(this.SelectLanguageSeventeen);
            // 
            // hungarianMenuItem
            // 
            this.hungarianMenuItem.Name = StringTable.Strings.Get(6190);
            this.hungarianMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hungarianMenuItem.Text = StringTable.Strings.Get(6206);
            this.hungarianMenuItem.Click += new System.EventHandler(this.SelectLanguageEighteen);
            // 
            // ChineseMenuItem
            // 
            this.ChineseMenuItem.Name = StringTable.Strings.Get(6222);
            this.ChineseMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ChineseMenuItem.Text = StringTable.Strings.Get(6238);
            this.ChineseMenuItem.Click += new System.EventHandler(this.OnChineseMenuClick);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.aboutMenuItem, this.languageMenuItem, this.toolsMenuSeparator, this.updateMenuItem});
            this.helpMenuItem.Name = "帮助ToolStripMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(56, 20);
            this.helpMenuItem.Text = "选项";
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "关于ToolStripMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(136, 22);
            this.aboutMenuItem.Text = "关于……";
            this.aboutMenuItem.Click += new System.EventHandler(this.OpenHelpLinkSecondary);
            // 
            // languageMenuItem
            // 
            this.languageMenuItem.Name = "清空列表ToolStripMenuItem";
            this.languageMenuItem.Size = new System.Drawing.Size(136, 22);
            this.languageMenuItem.Text = "清空列表…";
            this.languageMenuItem.Visible = false;
            this.languageMenuItem.Click += new System.EventHandler(this.ShowInfoMessage);
            // 
            // toolsMenuSeparator
            // 
            this.toolsMenuSeparator.Name = "queue_end";
            this.toolsMenuSeparator.Size = new System.Drawing.Size(133, 6);
            // 
            // updateMenuItem
            // 
            this.updateMenuItem.Name = StringTable.Strings.Get(6456);
            this.updateMenuItem.Size = new System.Drawing.Size(136, 22);
            this.updateMenuItem.Text = "选项";
            this.updateMenuItem.Click += new System.EventHandler(this.ShowAboutMessage);
            // 
            // ButtonStart
            // 
            this.ButtonStart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_import.BackgroundImage")));
            this.ButtonStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonStart.Image = ((System.Drawing.Image)(resources.GetObject("btn_import.Image")));
            this.ButtonStart.Location = new System.Drawing.Point(373, 74);
            this.ButtonStart.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.ButtonStart.Name = "btn_import";
            this.ButtonStart.Size = new System.Drawing.Size(59, 55);
            this.ButtonStart.TabIndex = 20;
            this.ButtonStart.UseVisualStyleBackColor = true;
            this.ButtonStart.Visible = false;
            this.ButtonStart.Click += new System.EventHandler(this.ShowRegistrationDialog);
            // 
            // DropPicture
            // 
            this.DropPicture.Image = ((System.Drawing.Image)(global::VideoCombiner.Properties.Resources.BitmapResource1()));
            this.DropPicture.Location = new System.Drawing.Point(6, 73);
            this.DropPicture.Name = "pbx_Drag";
            this.DropPicture.Size = new System.Drawing.Size(815, 537);
            this.DropPicture.TabIndex = 22;
            this.DropPicture.TabStop = false;
            this.DropPicture.Click += new System.EventHandler(this.OnOpenMenuClick);
            this.DropPicture.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFileListDragDrop);
            this.DropPicture.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFileListDragEnter);
            // 
            // Lbl_Tip
            // 
            this.Lbl_Tip.AutoSize = true;
            this.Lbl_Tip.Location = new System.Drawing.Point(11, 522);
            this.Lbl_Tip.Name = "Lbl_Tip";
            this.Lbl_Tip.Size = new System.Drawing.Size(113, 14);
            this.Lbl_Tip.TabIndex = 23;
            this.Lbl_Tip.Text = "输出目录:        ";
            this.Lbl_Tip.Visible = false;
            // 
            // OutputFolderBox
            // 
            this.OutputFolderBox.Location = new System.Drawing.Point(133, 519);
            this.OutputFolderBox.Name = "txtOutputDir";
            this.OutputFolderBox.Size = new System.Drawing.Size(351, 22);
            this.OutputFolderBox.TabIndex = 24;
            this.OutputFolderBox.Text = "D:\\Test";
            this.OutputFolderBox.Visible = false;
            // 
            // ConversionProgress
            // 
            this.ConversionProgress.Location = new System.Drawing.Point(14, 575);
            this.ConversionProgress.Name = "barProgressBar";
            this.ConversionProgress.Size = new System.Drawing.Size(550, 23);
            this.ConversionProgress.TabIndex = 25;
            this.ConversionProgress.Visible = false;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_openOutputDir.BackgroundImage")));
            this.ButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonCancel.Location = new System.Drawing.Point(489, 518);
            this.ButtonCancel.Name = "btn_openOutputDir";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 26;
            this.ButtonCancel.Text = "浏览…";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Visible = false;
            this.ButtonCancel.Click += new System.EventHandler(this.BrowseOutputFolder_Click);
            // 
            // BrowseButton
            // 
            this.BrowseButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_cancelWork.BackgroundImage")));
            this.BrowseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BrowseButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.BrowseButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_cancelWork.Image")));
            this.BrowseButton.Location = new System.Drawing.Point(579, 518);
            this.BrowseButton.Name = "btn_cancelWork";
            this.BrowseButton.Size = new System.Drawing.Size(234, 81);
            this.BrowseButton.TabIndex = 27;
            this.BrowseButton.Text = "停止处理";
            this.BrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Visible = false;
            this.BrowseButton.Click += new System.EventHandler(this.ConvertButton_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.StatusLabel.Location = new System.Drawing.Point(14, 556);
            this.StatusLabel.Name = "lblInfo";
            this.StatusLabel.Size = new System.Drawing.Size(550, 16);
            this.StatusLabel.TabIndex = 28;
            this.StatusLabel.Text = "提示信息";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.StatusLabel.Visible = false;
            // 
            // logoPanel
            // 
            this.logoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.logoPanel.Controls.Add(this.startTimeTextBox);
            this.logoPanel.Controls.Add(this.LogoPicture);
            this.logoPanel.Location = new System.Drawing.Point(11375, 144);
            this.logoPanel.Name = "panel1";
            this.logoPanel.Size = new System.Drawing.Size(437, 322);
            this.logoPanel.TabIndex = 29;
            this.logoPanel.Visible = false;
            // 
            // startTimeTextBox
            // 
            this.startTimeTextBox.Location = new System.Drawing.Point(1, 1);
            this.startTimeTextBox.Multiline = true;
            this.startTimeTextBox.Name = "progress_text";
            this.startTimeTextBox.Size = new System.Drawing.Size(1299, 1187);
            this.startTimeTextBox.TabIndex = 31;
            // 
            // LogoPicture
            // 
            this.LogoPicture.Location = new System.Drawing.Point(-1, -1);
            this.LogoPicture.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.LogoPicture.Name = "pbx_Log";
            this.LogoPicture.Size = new System.Drawing.Size(447, 322);
            this.LogoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LogoPicture.TabIndex = 19;
            this.LogoPicture.TabStop = false;
            this.LogoPicture.Visible = false;
            // 
            // FileCountLabel
            // 
            this.FileCountLabel.Location = new System.Drawing.Point(488, 93);
            this.FileCountLabel.Name = "Label1";
            this.FileCountLabel.Size = new System.Drawing.Size(209, 18);
            this.FileCountLabel.TabIndex = 30;
            this.FileCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FileCountLabel.Visible = false;
            // 
            // ButtonSettings
            // 
            this.ButtonSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_view_log.BackgroundImage")));
            this.ButtonSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonSettings.Image = ((System.Drawing.Image)(resources.GetObject("btn_view_log.Image")));
            this.ButtonSettings.Location = new System.Drawing.Point(251, 74);
            this.ButtonSettings.Name = "btn_view_log";
            this.ButtonSettings.Size = new System.Drawing.Size(59, 55);
            this.ButtonSettings.TabIndex = 35;
            this.ButtonSettings.UseVisualStyleBackColor = true;
            this.ButtonSettings.Visible = false;
            this.ButtonSettings.Click += new System.EventHandler(this.MoveItemsDown);
            // 
            // ButtonAbout
            // 
            this.ButtonAbout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_clear_log.BackgroundImage")));
            this.ButtonAbout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonAbout.Image = ((System.Drawing.Image)(resources.GetObject("btn_clear_log.Image")));
            this.ButtonAbout.Location = new System.Drawing.Point(192, 74);
            this.ButtonAbout.Name = "btn_clear_log";
            this.ButtonAbout.Size = new System.Drawing.Size(59, 55);
            this.ButtonAbout.TabIndex = 34;
            this.ButtonAbout.UseVisualStyleBackColor = true;
            this.ButtonAbout.Visible = false;
            this.ButtonAbout.Click += new System.EventHandler(this.MoveItemsUp);
            // 
            // durationLabel
            // 
            this.durationLabel.AutoSize = true;
            this.durationLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.durationLabel.Location = new System.Drawing.Point(810, 482);
            this.durationLabel.Name = "txt_ffmpegArg";
            this.durationLabel.Size = new System.Drawing.Size(126, 14);
            this.durationLabel.TabIndex = 36;
            this.durationLabel.Text = "转码压缩高级选项";
            this.durationLabel.Visible = false;
            // 
            // overwriteCheckBox
            // 
            this.overwriteCheckBox.AutoSize = true;
            this.overwriteCheckBox.Location = new System.Drawing.Point(997, 482);
            this.overwriteCheckBox.Name = "rdoBackUp";
            this.overwriteCheckBox.Size = new System.Drawing.Size(127, 18);
            this.overwriteCheckBox.TabIndex = 37;
            this.overwriteCheckBox.Text = "合并视频时备份";
            this.overwriteCheckBox.UseVisualStyleBackColor = true;
            this.overwriteCheckBox.Visible = false;
            // 
            // mergeCheckBox
            // 
            this.mergeCheckBox.AutoSize = true;
            this.mergeCheckBox.Location = new System.Drawing.Point(1189, 482);
            this.mergeCheckBox.Name = "rdo_shutdown";
            this.mergeCheckBox.Size = new System.Drawing.Size(168, 18);
            this.mergeCheckBox.TabIndex = 38;
            this.mergeCheckBox.Text = "任务完成后退出程序";
            this.mergeCheckBox.UseVisualStyleBackColor = true;
            this.mergeCheckBox.Visible = false;
            // 
            // UrlTextBox
            // 
            this.UrlTextBox.Location = new System.Drawing.Point(1439, 481);
            this.UrlTextBox.MaxLength = 32;
            this.UrlTextBox.Name = "txtBackDir";
            this.UrlTextBox.Size = new System.Drawing.Size(172, 22);
            this.UrlTextBox.TabIndex = 39;
            this.UrlTextBox.Text = "合并视频时备份目录";
            this.UrlTextBox.Visible = false;
            this.UrlTextBox.Click += new System.EventHandler(this.ClearPlaceholderText);
            this.UrlTextBox.TextChanged += new System.EventHandler(this.NoOpClickOne);
            this.UrlTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FilterInputKeys);
            this.UrlTextBox.Leave += new System.EventHandler(this.RestorePlaceholderText);
            this.UrlTextBox.MouseLeave += new System.EventHandler(this.NoOpClickTwo);
            // 
            // autoOpenCheckBox
            // 
            this.autoOpenCheckBox.AutoSize = true;
            this.autoOpenCheckBox.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.autoOpenCheckBox.Location = new System.Drawing.Point(814, 422);
            this.autoOpenCheckBox.Name = "cbxDelSourFile";
            this.autoOpenCheckBox.Size = new System.Drawing.Size(312, 18);
            this.autoOpenCheckBox.TabIndex = 40;
            this.autoOpenCheckBox.Text = "删除合并的旧文件  (清空空间，建议处理大量视频时选中)";
            this.autoOpenCheckBox.UseVisualStyleBackColor = true;
            this.autoOpenCheckBox.Visible = false;
            // 
            // BusyIndicator
            // 
            this.BusyIndicator.AutoStart = true;
            this.BusyIndicator.BackColor = System.Drawing.Color.Transparent;
            this.BusyIndicator.Location = new System.Drawing.Point(540, 547);
            this.BusyIndicator.Name = "mprogressBar";
            this.BusyIndicator.Percentage = 20F;
            this.BusyIndicator.Size = new System.Drawing.Size(24, 24);
            this.BusyIndicator.TabIndex = 41;
            this.BusyIndicator.Text = "mprogressBar";
            this.BusyIndicator.Visible = false;
            // 
            // DropHintLabel
            // 
            this.DropHintLabel.AutoSize = true;
            this.DropHintLabel.Location = new System.Drawing.Point(334, 280);
            this.DropHintLabel.Name = "lblResTips";
            this.DropHintLabel.Size = new System.Drawing.Size(150, 14);
            this.DropHintLabel.TabIndex = 43;
            this.DropHintLabel.Text = "未连接 选填 载入数据";
            this.DropHintLabel.Visible = false;
            // 
            // CheckOption
            // 
            this.CheckOption.AutoSize = true;
            this.CheckOption.Checked = true;
            this.CheckOption.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckOption.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.CheckOption.Location = new System.Drawing.Point(14, 487);
            this.CheckOption.Name = "chkWmpForce";
            this.CheckOption.Size = new System.Drawing.Size(228, 18);
            this.CheckOption.TabIndex = 44;
            this.CheckOption.Text = "合并所有能兼容WinDows的视频";
            this.CheckOption.UseVisualStyleBackColor = true;
            this.CheckOption.Visible = false;
            this.CheckOption.CheckedChanged += new System.EventHandler(this.ToggleCompatibleModeSecondary);
            // 
            // endTimeTextBox
            // 
            this.endTimeTextBox.Location = new System.Drawing.Point(480, 67);
            this.endTimeTextBox.Multiline = true;
            this.endTimeTextBox.Name = "txt_freespace";
            this.endTimeTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.endTimeTextBox.Size = new System.Drawing.Size(224, 74);
            this.endTimeTextBox.TabIndex = 45;
            this.endTimeTextBox.Visible = false;
            // 
            // ComboQuality
            // 
            this.ComboQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboQuality.FormattingEnabled = true;
            this.ComboQuality.Location = new System.Drawing.Point(432, 420);
            this.ComboQuality.Name = "cmb_Res";
            this.ComboQuality.Size = new System.Drawing.Size(176, 22);
            this.ComboQuality.TabIndex = 46;
            this.ComboQuality.Visible = false;
            this.ComboQuality.SelectedIndexChanged += new System.EventHandler(this.UpdateCustomSizeFields);
            // 
            // ComboResolution
            // 
            this.ComboResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboResolution.FormattingEnabled = true;
            this.ComboResolution.Location = new System.Drawing.Point(124, 420);
            this.ComboResolution.Name = "cmb_Speed";
            this.ComboResolution.Size = new System.Drawing.Size(203, 22);
            this.ComboResolution.TabIndex = 47;
            this.ComboResolution.Visible = false;
            // 
            // SiteLabel
            // 
            this.SiteLabel.AutoSize = true;
            this.SiteLabel.Location = new System.Drawing.Point(341, 424);
            this.SiteLabel.Name = "lblResolution";
            this.SiteLabel.Size = new System.Drawing.Size(85, 14);
            this.SiteLabel.TabIndex = 48;
            this.SiteLabel.Text = "视频分辨率：";
            this.SiteLabel.Visible = false;
            // 
            // QualityLabel
            // 
            this.QualityLabel.AutoSize = true;
            this.QualityLabel.Location = new System.Drawing.Point(14, 426);
            this.QualityLabel.Name = "txtFPS";
            this.QualityLabel.Size = new System.Drawing.Size(104, 14);
            this.QualityLabel.TabIndex = 49;
            this.QualityLabel.Text = "视频帧率(FPS)：";
            this.QualityLabel.Visible = false;
            // 
            // FormatLabel
            // 
            this.FormatLabel.AutoSize = true;
            this.FormatLabel.Location = new System.Drawing.Point(14, 460);
            this.FormatLabel.Name = "lblBitRate";
            this.FormatLabel.Size = new System.Drawing.Size(99, 14);
            this.FormatLabel.TabIndex = 50;
            this.FormatLabel.Text = "视频比特率：";
            this.FormatLabel.Visible = false;
            // 
            // ClipLengthBox
            // 
            this.ClipLengthBox.FormattingEnabled = true;
            this.ClipLengthBox.Location = new System.Drawing.Point(113, 457);
            this.ClipLengthBox.Name = "cmb_fps";
            this.ClipLengthBox.Size = new System.Drawing.Size(195, 22);
            this.ClipLengthBox.TabIndex = 51;
            this.ClipLengthBox.Visible = false;
            // 
            // CustomWidthBox
            // 
            this.CustomWidthBox.Enabled = false;
            this.CustomWidthBox.Location = new System.Drawing.Point(432, 457);
            this.CustomWidthBox.Name = "txt_bitrate";
            this.CustomWidthBox.Size = new System.Drawing.Size(48, 22);
            this.CustomWidthBox.TabIndex = 52;
            this.CustomWidthBox.Visible = false;
            // 
            // CustomHeightBox
            // 
            this.CustomHeightBox.Enabled = false;
            this.CustomHeightBox.Location = new System.Drawing.Point(510, 457);
            this.CustomHeightBox.Name = "txt_fpsup";
            this.CustomHeightBox.Size = new System.Drawing.Size(48, 22);
            this.CustomHeightBox.TabIndex = 53;
            this.CustomHeightBox.Visible = false;
            // 
            // CustomSizeLabel
            // 
            this.CustomSizeLabel.AutoSize = true;
            this.CustomSizeLabel.Location = new System.Drawing.Point(480, 461);
            this.CustomSizeLabel.Name = "lblSpeed";
            this.CustomSizeLabel.Size = new System.Drawing.Size(15, 14);
            this.CustomSizeLabel.TabIndex = 54;
            this.CustomSizeLabel.Text = "+";
            this.CustomSizeLabel.Visible = false;
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 500;
            this.RefreshTimer.Tick += new System.EventHandler(this.OnFormLoad2);
            // 
            // SeekBeforeInputCheck
            // 
            this.SeekBeforeInputCheck.AutoSize = true;
            this.SeekBeforeInputCheck.Location = new System.Drawing.Point(626, 422);
            this.SeekBeforeInputCheck.Name = "chkIsFullScreen";
            this.SeekBeforeInputCheck.Size = new System.Drawing.Size(98, 18);
            this.SeekBeforeInputCheck.TabIndex = 55;
            this.SeekBeforeInputCheck.Text = "一切合并满屏";
            this.SeekBeforeInputCheck.UseVisualStyleBackColor = true;
            this.SeekBeforeInputCheck.Visible = false;
            // 
            // DelayTimer
            // 
            this.DelayTimer.Interval = 500;
            this.DelayTimer.Tick += new System.EventHandler(this.OnDelayTimerTick);
            // 
            // EnglishMenuItem
            // 
            this.EnglishMenuItem.Name = StringTable.Strings.Get(8094);
            this.EnglishMenuItem.Size = new System.Drawing.Size(152, 22);
            this.EnglishMenuItem.Text = StringTable.Strings.Get(8110);
            this.EnglishMenuItem.Click += new System.EventHandler(this.OnEnglishMenuClick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CaptionBackColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(104)))), ((int)(((byte)(192)))));
            this.CaptionBackColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(95)))), ((int)(((byte)(160)))), ((int)(((byte)(255)))));
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ClientSize = new System.Drawing.Size(827, 616);
            this.Controls.Add(this.DropPicture);
            this.Controls.Add(this.CustomSizeLabel);
            this.Controls.Add(this.CustomHeightBox);
            this.Controls.Add(this.CustomWidthBox);
            this.Controls.Add(this.ClipLengthBox);
            this.Controls.Add(this.FormatLabel);
            this.Controls.Add(this.QualityLabel);
            this.Controls.Add(this.SiteLabel);
            this.Controls.Add(this.ComboResolution);
            this.Controls.Add(this.ComboQuality);
            this.Controls.Add(this.endTimeTextBox);
            this.Controls.Add(this.CheckOption);
            this.Controls.Add(this.DropHintLabel);
            this.Controls.Add(this.BusyIndicator);
            this.Controls.Add(this.autoOpenCheckBox);
            this.Controls.Add(this.UrlTextBox);
            this.Controls.Add(this.mergeCheckBox);
            this.Controls.Add(this.overwriteCheckBox);
            this.Controls.Add(this.durationLabel);
            this.Controls.Add(this.ButtonSettings);
            this.Controls.Add(this.FileCountLabel);
            this.Controls.Add(this.ButtonAbout);
            this.Controls.Add(this.ButtonStart);
            this.Controls.Add(this.FirstActionButton);
            this.Controls.Add(this.ButtonAddFile);
            this.Controls.Add(this.ButtonRemoveFile);
            this.Controls.Add(this.ButtonClearList);
            this.Controls.Add(this.ButtonMoveUp);
            this.Controls.Add(this.FileList);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.OutputFolderBox);
            this.Controls.Add(this.Lbl_Tip);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.logoPanel);
            this.Controls.Add(this.ConversionProgress);
            this.Controls.Add(this.SeekBeforeInputCheck);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenuStrip;
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "Form1";
            this.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.Text = "加州鸽子快乐工具箱  J≈ tools  v1.4.0.2";
            this.TitleColor = System.Drawing.Color.White;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisposeLogoOnClose);
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.Shown += new System.EventHandler(this.OnEmptyHandler);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnFileDragOverIgnored);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnFileDragLeave);
            this.Resize += new System.EventHandler(this.OnFormResize);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DropPicture)).EndInit();
            this.logoPanel.ResumeLayout(false);
            this.logoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
