/*
 * Builds and lays out the FileBrowser's child controls and releases them on disposal.
 * InitializeComponent creates the file list and drive list views, the three image lists, the
 * right-click file menu, and the toolbar with its path combo box. It also creates the folder tree
 * and the bottom path, OK and close panel, and wires their events to handlers in the rest of the
 * class. Layout is suspended during setup and applied once at the end. Dispose frees the
 * components container, which holds the image lists and context menus created with it.
 */
using System;
using System.Windows.Forms;

namespace LControl
{
    public partial class FileBrowser
    {
        /// <summary>
        /// Container passed to the image lists and context menus at creation, so disposing it
        /// disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal; the field stays null if
            // InitializeComponent never ran.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器所要求的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("文件", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("文件夹", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("硬盘", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("可移动存储设备", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LControl.FileBrowser));
            this.FileView = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.FileKind = new System.Windows.Forms.ColumnHeader();
            this.FileSize = new System.Windows.Forms.ColumnHeader();
            this.Image32 = new System.Windows.Forms.ImageList(this.components);
            this.Image16 = new System.Windows.Forms.ImageList(this.components);
            this.Image48 = new System.Windows.Forms.ImageList(this.components);
            this.DriveView = new System.Windows.Forms.ListView();
            this.DriveName = new System.Windows.Forms.ColumnHeader();
            this.Drive_Type = new System.Windows.Forms.ColumnHeader();
            this.DirveTotalSize = new System.Windows.Forms.ColumnHeader();
            this.DriveTotalFreeSize = new System.Windows.Forms.ColumnHeader();
            this.Menu_FileOpe = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_NewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Properties = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_CopyTo = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_MoveTo = new System.Windows.Forms.ToolStripMenuItem();
            this.Btn_Upwards = new System.Windows.Forms.ToolStripButton();
            this.Open_Folder = new System.Windows.Forms.ToolStripButton();
            this.Btn_MoveTo = new System.Windows.Forms.ToolStripButton();
            this.Btn_CopyTo = new System.Windows.Forms.ToolStripButton();
            this.Btn_Delete = new System.Windows.Forms.ToolStripButton();
            this.Btn_Refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.Filter = new System.Windows.Forms.ToolStripTextBox();
            this.FilterOption = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.Menu_View_Icon = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_List = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_Details = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_View_Tile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Btn_GoTo = new System.Windows.Forms.ToolStripSplitButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_cbPath_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lab3 = new System.Windows.Forms.Label();
            this.lab2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.lab1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.cbPath = new System.Windows.Forms.ComboBoxEx();
            this.Folder = new LControl.FolderBrowser();
            this.Menu_FileOpe.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FileView
            // 
            this.FileView.AllowDrop = true;
            this.FileView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileView.BackColor = System.Drawing.Color.White;
            this.FileView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileName,
            this.FileKind,
            this.FileSize});
            listViewGroup1.Header = "文件";
            listViewGroup1.Name = "Group_File";
            listViewGroup2.Header = "文件夹";
            listViewGroup2.Name = "Group_Folder";
            this.FileView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.FileView.HideSelection = false;
            this.FileView.LabelEdit = true;
            this.FileView.LargeImageList = this.Image32;
            this.FileView.Location = new System.Drawing.Point(0, 0);
            this.FileView.Margin = new System.Windows.Forms.Padding(4);
            this.FileView.Name = "FileView";
            this.FileView.Size = new System.Drawing.Size(480, 348);
            this.FileView.SmallImageList = this.Image16;
            this.FileView.TabIndex = 15;
            this.FileView.TileSize = new System.Drawing.Size(160, 60);
            this.FileView.UseCompatibleStateImageBehavior = false;
            this.FileView.View = System.Windows.Forms.View.Details;
            this.FileView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.FileView_AfterLabelEdit);
            this.FileView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.FileView_ItemChecked);
            this.FileView.SelectedIndexChanged += new System.EventHandler(this.FileView_SelectedIndexChanged);
            // 
            // FileName
            // 
            this.FileName.Text = "文件名";
            this.FileName.Width = 150;
            // 
            // FileKind
            // 
            this.FileKind.Text = "类型";
            // 
            // FileSize
            // 
            this.FileSize.Text = "大小";
            this.FileSize.Width = 80;
            // 
            // Image32
            // 
            this.Image32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.Image32.ImageSize = new System.Drawing.Size(32, 32);
            this.Image32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Image16
            // 
            this.Image16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.Image16.ImageSize = new System.Drawing.Size(16, 16);
            this.Image16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Image48
            // 
            this.Image48.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.Image48.ImageSize = new System.Drawing.Size(48, 48);
            this.Image48.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DriveView
            // 
            this.DriveView.AllowColumnReorder = true;
            this.DriveView.BackColor = System.Drawing.Color.White;
            this.DriveView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DriveName,
            this.Drive_Type,
            this.DirveTotalSize,
            this.DriveTotalFreeSize});
            this.DriveView.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup3.Header = "硬盘";
            listViewGroup3.Name = "Local";
            listViewGroup4.Header = "可移动存储设备";
            listViewGroup4.Name = "Removable";
            this.DriveView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup3,
            listViewGroup4});
            this.DriveView.HideSelection = false;
            this.DriveView.LargeImageList = this.Image48;
            this.DriveView.Location = new System.Drawing.Point(0, 0);
            this.DriveView.Margin = new System.Windows.Forms.Padding(4);
            this.DriveView.Name = "DriveView";
            this.DriveView.Size = new System.Drawing.Size(480, 422);
            this.DriveView.SmallImageList = this.Image16;
            this.DriveView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.DriveView.TabIndex = 17;
            this.DriveView.TileSize = new System.Drawing.Size(160, 60);
            this.DriveView.UseCompatibleStateImageBehavior = false;
            this.DriveView.View = System.Windows.Forms.View.Tile;
            // 
            // DriveName
            // 
            this.DriveName.Text = "名称";
            this.DriveName.Width = 150;
            // 
            // Drive_Type
            // 
            this.Drive_Type.Text = "类型";
            this.Drive_Type.Width = 100;
            // 
            // DirveTotalSize
            // 
            this.DirveTotalSize.Text = "大小";
            this.DirveTotalSize.Width = 80;
            // 
            // DriveTotalFreeSize
            // 
            this.DriveTotalFreeSize.Text = "可用空间";
            this.DriveTotalFreeSize.Width = 80;
            // 
            // Menu_FileOpe
            // 
            this.Menu_FileOpe.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Menu_FileOpe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_Refresh,
            this.Menu_NewFolder,
            this.Menu_Properties,
            this.Menu_Separator1,
            this.Menu_Rename,
            this.Menu_Cut,
            this.Menu_Copy,
            this.Menu_Paste,
            this.Menu_Delete,
            this.toolStripSeparator3,
            this.Menu_CopyTo,
            this.Menu_MoveTo});
            this.Menu_FileOpe.Name = "Menu_FileOpe";
            this.Menu_FileOpe.Size = new System.Drawing.Size(158, 276);
            // 
            // Menu_Refresh
            // 
            this.Menu_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Refresh.Image")));
            this.Menu_Refresh.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Refresh.Name = "Menu_Refresh";
            this.Menu_Refresh.Size = new System.Drawing.Size(157, 26);
            this.Menu_Refresh.Text = "刷新";
            this.Menu_Refresh.Click += new System.EventHandler(this.Menu_Refresh_Click);
            // 
            // Menu_NewFolder
            // 
            this.Menu_NewFolder.Image = ((System.Drawing.Image)(resources.GetObject("Menu_NewFolder.Image")));
            this.Menu_NewFolder.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_NewFolder.Name = "Menu_NewFolder";
            this.Menu_NewFolder.Size = new System.Drawing.Size(157, 26);
            this.Menu_NewFolder.Text = "新建文件夹";
            this.Menu_NewFolder.Click += new System.EventHandler(this.Menu_NewFolder_Click);
            // 
            // Menu_Properties
            // 
            this.Menu_Properties.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Properties.Image")));
            this.Menu_Properties.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Properties.Name = "Menu_Properties";
            this.Menu_Properties.Size = new System.Drawing.Size(157, 26);
            this.Menu_Properties.Text = "属性";
            this.Menu_Properties.Click += new System.EventHandler(this.Menu_Properties_Click);
            // 
            // Menu_Separator1
            // 
            this.Menu_Separator1.Name = "Menu_Separator1";
            this.Menu_Separator1.Size = new System.Drawing.Size(154, 6);
            // 
            // Menu_Rename
            // 
            this.Menu_Rename.Name = "Menu_Rename";
            this.Menu_Rename.Size = new System.Drawing.Size(157, 26);
            this.Menu_Rename.Text = "重命名";
            this.Menu_Rename.Click += new System.EventHandler(this.Menu_Rename_Click);
            // 
            // Menu_Cut
            // 
            this.Menu_Cut.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Cut.Image")));
            this.Menu_Cut.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Cut.Name = "Menu_Cut";
            this.Menu_Cut.Size = new System.Drawing.Size(157, 26);
            this.Menu_Cut.Text = "剪切(&X)";
            this.Menu_Cut.Click += new System.EventHandler(this.Menu_Cut_Click);
            // 
            // Menu_Copy
            // 
            this.Menu_Copy.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Copy.Image")));
            this.Menu_Copy.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Copy.Name = "Menu_Copy";
            this.Menu_Copy.Size = new System.Drawing.Size(157, 26);
            this.Menu_Copy.Text = "复制(&C)";
            this.Menu_Copy.Click += new System.EventHandler(this.Menu_Copy_Click);
            // 
            // Menu_Paste
            // 
            this.Menu_Paste.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Paste.Image")));
            this.Menu_Paste.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Paste.Name = "Menu_Paste";
            this.Menu_Paste.Size = new System.Drawing.Size(157, 26);
            this.Menu_Paste.Text = "粘贴(&P)";
            this.Menu_Paste.Click += new System.EventHandler(this.Menu_Paste_Click);
            // 
            // Menu_Delete
            // 
            this.Menu_Delete.Image = ((System.Drawing.Image)(resources.GetObject("Menu_Delete.Image")));
            this.Menu_Delete.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_Delete.Name = "Menu_Delete";
            this.Menu_Delete.ShowShortcutKeys = false;
            this.Menu_Delete.Size = new System.Drawing.Size(157, 26);
            this.Menu_Delete.Text = "删除(&D)";
            this.Menu_Delete.Click += new System.EventHandler(this.Menu_Delete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(154, 6);
            // 
            // Menu_CopyTo
            // 
            this.Menu_CopyTo.Image = ((System.Drawing.Image)(resources.GetObject("Menu_CopyTo.Image")));
            this.Menu_CopyTo.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_CopyTo.Name = "Menu_CopyTo";
            this.Menu_CopyTo.Size = new System.Drawing.Size(157, 26);
            this.Menu_CopyTo.Text = "复制到";
            this.Menu_CopyTo.Click += new System.EventHandler(this.Menu_CopyTo_Click);
            // 
            // Menu_MoveTo
            // 
            this.Menu_MoveTo.Image = ((System.Drawing.Image)(resources.GetObject("Menu_MoveTo.Image")));
            this.Menu_MoveTo.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_MoveTo.Name = "Menu_MoveTo";
            this.Menu_MoveTo.Size = new System.Drawing.Size(157, 26);
            this.Menu_MoveTo.Text = "剪切到";
            this.Menu_MoveTo.Click += new System.EventHandler(this.Menu_MoveTo_Click);
            // 
            // Btn_Upwards
            // 
            this.Btn_Upwards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_Upwards.Enabled = false;
            this.Btn_Upwards.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Upwards.Image")));
            this.Btn_Upwards.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_Upwards.Name = "Btn_Upwards";
            this.Btn_Upwards.Size = new System.Drawing.Size(24, 24);
            this.Btn_Upwards.ToolTipText = "LControlLanguage.strTB_Upward";
            this.Btn_Upwards.Click += new System.EventHandler(this.Btn_Upwards_Click);
            // 
            // Open_Folder
            // 
            this.Open_Folder.CheckOnClick = true;
            this.Open_Folder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Open_Folder.Image = ((System.Drawing.Image)(resources.GetObject("Open_Folder.Image")));
            this.Open_Folder.ImageTransparentColor = System.Drawing.Color.White;
            this.Open_Folder.Name = "Open_Folder";
            this.Open_Folder.Size = new System.Drawing.Size(24, 24);
            this.Open_Folder.Text = "Btn_Filder";
            this.Open_Folder.ToolTipText = "文件夹";
            this.Open_Folder.Click += new System.EventHandler(this.Open_Folder_Click);
            // 
            // Btn_MoveTo
            // 
            this.Btn_MoveTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_MoveTo.Enabled = false;
            this.Btn_MoveTo.Image = ((System.Drawing.Image)(resources.GetObject("Btn_MoveTo.Image")));
            this.Btn_MoveTo.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_MoveTo.Name = "Btn_MoveTo";
            this.Btn_MoveTo.Size = new System.Drawing.Size(24, 24);
            this.Btn_MoveTo.Text = "Btn_MoveTo";
            this.Btn_MoveTo.ToolTipText = "剪切到";
            this.Btn_MoveTo.Click += new System.EventHandler(this.Btn_MoveTo_Click);
            // 
            // Btn_CopyTo
            // 
            this.Btn_CopyTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_CopyTo.Enabled = false;
            this.Btn_CopyTo.Image = ((System.Drawing.Image)(resources.GetObject("Btn_CopyTo.Image")));
            this.Btn_CopyTo.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_CopyTo.Name = "Btn_CopyTo";
            this.Btn_CopyTo.Size = new System.Drawing.Size(24, 24);
            this.Btn_CopyTo.Text = "Btn_CopyTo";
            this.Btn_CopyTo.ToolTipText = "复制到";
            this.Btn_CopyTo.Click += new System.EventHandler(this.Btn_CopyTo_Click);
            // 
            // Btn_Delete
            // 
            this.Btn_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_Delete.Enabled = false;
            this.Btn_Delete.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Delete.Image")));
            this.Btn_Delete.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_Delete.Name = "Btn_Delete";
            this.Btn_Delete.Size = new System.Drawing.Size(24, 24);
            this.Btn_Delete.Text = "Btn_Delete";
            this.Btn_Delete.Click += new System.EventHandler(this.Btn_Delete_Click);
            // 
            // Btn_Refresh
            // 
            this.Btn_Refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Refresh.Image")));
            this.Btn_Refresh.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_Refresh.Name = "Btn_Refresh";
            this.Btn_Refresh.Size = new System.Drawing.Size(24, 24);
            this.Btn_Refresh.Text = "Btn_Refresh";
            this.Btn_Refresh.Click += new System.EventHandler(this.Btn_Refresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(39, 24);
            this.toolStripLabel1.Text = "筛选";
            // 
            // Filter
            // 
            this.Filter.Name = "Filter";
            this.Filter.Size = new System.Drawing.Size(99, 27);
            // 
            // FilterOption
            // 
            this.FilterOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FilterOption.Image = ((System.Drawing.Image)(resources.GetObject("FilterOption.Image")));
            this.FilterOption.ImageTransparentColor = System.Drawing.Color.White;
            this.FilterOption.Name = "FilterOption";
            this.FilterOption.Size = new System.Drawing.Size(24, 24);
            this.FilterOption.Click += new System.EventHandler(this.FilterOption_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_View_Icon,
            this.Menu_View_List,
            this.Menu_View_Details,
            this.Menu_View_Tile});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(39, 24);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            this.toolStripSplitButton1.ToolTipText = "查看";
            // 
            // Menu_View_Icon
            // 
            this.Menu_View_Icon.BackColor = System.Drawing.SystemColors.Control;
            this.Menu_View_Icon.Image = ((System.Drawing.Image)(resources.GetObject("Menu_View_Icon.Image")));
            this.Menu_View_Icon.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_View_Icon.Name = "Menu_View_Icon";
            this.Menu_View_Icon.Size = new System.Drawing.Size(144, 26);
            this.Menu_View_Icon.Text = "图标";
            this.Menu_View_Icon.Click += new System.EventHandler(this.Menu_View_Icon_Click);
            // 
            // Menu_View_List
            // 
            this.Menu_View_List.Image = ((System.Drawing.Image)(resources.GetObject("Menu_View_List.Image")));
            this.Menu_View_List.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_View_List.Name = "Menu_View_List";
            this.Menu_View_List.Size = new System.Drawing.Size(144, 26);
            this.Menu_View_List.Text = "列表";
            this.Menu_View_List.Click += new System.EventHandler(this.Menu_View_List_Click);
            // 
            // Menu_View_Details
            // 
            this.Menu_View_Details.Image = ((System.Drawing.Image)(resources.GetObject("Menu_View_Details.Image")));
            this.Menu_View_Details.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_View_Details.Name = "Menu_View_Details";
            this.Menu_View_Details.Size = new System.Drawing.Size(144, 26);
            this.Menu_View_Details.Text = "详细信息";
            this.Menu_View_Details.Click += new System.EventHandler(this.Menu_View_Details_Click);
            // 
            // Menu_View_Tile
            // 
            this.Menu_View_Tile.Image = ((System.Drawing.Image)(resources.GetObject("Menu_View_Tile.Image")));
            this.Menu_View_Tile.ImageTransparentColor = System.Drawing.Color.White;
            this.Menu_View_Tile.Name = "Menu_View_Tile";
            this.Menu_View_Tile.Size = new System.Drawing.Size(144, 26);
            this.Menu_View_Tile.Text = "平铺";
            this.Menu_View_Tile.Click += new System.EventHandler(this.Menu_View_Tile_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowItemReorder = true;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Btn_Upwards,
            this.Open_Folder,
            this.Btn_MoveTo,
            this.Btn_CopyTo,
            this.Btn_Delete,
            this.Btn_Refresh,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.Filter,
            this.FilterOption,
            this.toolStripSeparator2,
            this.toolStripSplitButton1,
            this.toolStripSeparator4,
            this.Btn_GoTo});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(659, 27);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 7;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // Btn_GoTo
            // 
            this.Btn_GoTo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Btn_GoTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Btn_GoTo.Image = ((System.Drawing.Image)(resources.GetObject("Btn_GoTo.Image")));
            this.Btn_GoTo.ImageTransparentColor = System.Drawing.Color.White;
            this.Btn_GoTo.Name = "Btn_GoTo";
            this.Btn_GoTo.Size = new System.Drawing.Size(39, 24);
            this.Btn_GoTo.Text = "toolStripSplitButton2";
            this.Btn_GoTo.ButtonClick += new System.EventHandler(this.Btn_GoTo_ButtonClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_cbPath_Copy});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(109, 28);
            // 
            // Menu_cbPath_Copy
            // 
            this.Menu_cbPath_Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Menu_cbPath_Copy.Name = "Menu_cbPath_Copy";
            this.Menu_cbPath_Copy.Size = new System.Drawing.Size(108, 24);
            this.Menu_cbPath_Copy.Text = "复制";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lab3);
            this.panel1.Controls.Add(this.lab2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.lab1);
            this.panel1.Controls.Add(this.FileView);
            this.panel1.Controls.Add(this.DriveView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(179, 27);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 422);
            this.panel1.TabIndex = 19;
            // 
            // lab3
            // 
            this.lab3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lab3.AutoSize = true;
            this.lab3.Location = new System.Drawing.Point(301, 365);
            this.lab3.Name = "lab3";
            this.lab3.Size = new System.Drawing.Size(0, 15);
            this.lab3.TabIndex = 23;
            // 
            // lab2
            // 
            this.lab2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab2.AutoSize = true;
            this.lab2.Location = new System.Drawing.Point(7, 397);
            this.lab2.Name = "lab2";
            this.lab2.Size = new System.Drawing.Size(37, 15);
            this.lab2.TabIndex = 22;
            this.lab2.Text = "提示";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(67, 360);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(228, 25);
            this.textBox1.TabIndex = 21;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(418, 360);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(59, 40);
            this.button2.TabIndex = 20;
            this.button2.Text = "关闭";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(353, 360);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(59, 40);
            this.button1.TabIndex = 19;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lab1
            // 
            this.lab1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab1.AutoSize = true;
            this.lab1.Location = new System.Drawing.Point(7, 365);
            this.lab1.Name = "lab1";
            this.lab1.Size = new System.Drawing.Size(37, 15);
            this.lab1.TabIndex = 18;
            this.lab1.Text = "路径";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(175, 27);
            this.splitter1.Margin = new System.Windows.Forms.Padding(4);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 422);
            this.splitter1.TabIndex = 21;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // cbPath
            // 
            this.cbPath.BackColor = System.Drawing.SystemColors.Window;
            this.cbPath.DisableMouseWheel = true;
            this.cbPath.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPath.DropDownHeight = 320;
            this.cbPath.FormattingEnabled = true;
            this.cbPath.ImageList = this.Image16;
            this.cbPath.IntegralHeight = false;
            this.cbPath.Location = new System.Drawing.Point(501, 1);
            this.cbPath.Margin = new System.Windows.Forms.Padding(4);
            this.cbPath.MaxDropDownItems = 24;
            this.cbPath.Name = "cbPath";
            this.cbPath.Size = new System.Drawing.Size(105, 26);
            this.cbPath.TabIndex = 18;
            this.cbPath.SelectedIndexChanged += new System.EventHandler(this.cbPath_SelectedIndexChanged);
            // 
            // Folder
            // 
            this.Folder.Dock = System.Windows.Forms.DockStyle.Left;
            this.Folder.Location = new System.Drawing.Point(0, 27);
            this.Folder.Margin = new System.Windows.Forms.Padding(5);
            this.Folder.Name = "Folder";
            this.Folder.RootPath = "";
            this.Folder.RootText = "";
            this.Folder.SelectedPath = "";
            this.Folder.ShowHiddenDir = false;
            this.Folder.Size = new System.Drawing.Size(175, 422);
            this.Folder.TabIndex = 20;
            this.Folder.Visible = false;
            this.Folder.AfterSelect += new LControl.AfterSelectEventHandler(this.Folder_AfterSelect);
            // 
            // FileBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cbPath);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.Folder);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FileBrowser";
            this.Size = new System.Drawing.Size(659, 449);
            this.Menu_FileOpe.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        /// <summary>
        /// Members marked protected are reachable from derived browsers, which supply the file
        /// system access.
        /// </summary>
        private ColumnHeader FileName;
        private ColumnHeader FileKind;
        private ColumnHeader FileSize;
        private ColumnHeader DriveName;
        private ColumnHeader Drive_Type;
        private ColumnHeader DirveTotalSize;
        private ColumnHeader DriveTotalFreeSize;
        private ToolStripSeparator Menu_Separator1;
        protected ToolStripMenuItem Menu_CopyTo;
        protected ToolStripMenuItem Menu_MoveTo;
        protected ToolStripMenuItem Menu_Delete;
        protected ToolStripMenuItem Menu_Refresh;
        private ToolStripMenuItem Menu_NewFolder;
        private ToolStripMenuItem Menu_Cut;
        private ToolStripMenuItem Menu_Copy;
        private ToolStripMenuItem Menu_Paste;
        private ToolStripSeparator toolStripSeparator3;
        private ListView FileView;
        private ListView DriveView;
        private ContextMenuStrip Menu_FileOpe;
        protected ToolStripButton Btn_Upwards;
        protected ToolStripButton Open_Folder;
        protected ToolStripButton Btn_MoveTo;
        protected ToolStripButton Btn_CopyTo;
        protected ToolStripButton Btn_Delete;
        protected ToolStripButton Btn_Refresh;
        private ToolStripSeparator toolStripSeparator1;
        protected ToolStripLabel toolStripLabel1;
        protected ToolStripTextBox Filter;
        protected ToolStripButton FilterOption;
        private ToolStripSeparator toolStripSeparator2;
        protected ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem Menu_View_Icon;
        private ToolStripMenuItem Menu_View_List;
        private ToolStripMenuItem Menu_View_Details;
        private ToolStrip toolStrip1;
        private ComboBoxEx cbPath;
        private ToolStripSeparator toolStripSeparator4;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem Menu_cbPath_Copy;
        private Panel panel1;
        private FolderBrowser Folder;
        private Splitter splitter1;
        private ToolStripSplitButton Btn_GoTo;
        private ImageList Image16;
        private ImageList Image32;
        private ImageList Image48;
        private ToolStripMenuItem Menu_Rename;
        private ToolStripMenuItem Menu_View_Tile;
        private ToolStripMenuItem Menu_Properties;
        private Button button2;
        private Button button1;
        private Label lab1;
        private TextBox textBox1;
        private Label lab2;
        private Label lab3;
    }
}
