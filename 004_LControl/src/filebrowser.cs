/*
 * Implements a file and drive browser control whose listings and file operations come from
 * overridable methods; the base versions return null or do nothing. Navigation runs through the
 * CurrentPath setter into SetCurrentPath and DisplayFiles. These fill DriveView for a computer
 * root or FileView for folders, then sync cbPath, the folder tree and the Up button.
 * HandleSelIndexChanged and HandleFolderAfterSelect mute the combo box and tree handlers while
 * code updates them, so those updates do not navigate again. iType decides whether files are
 * listed and how textBox1, lab2 and the OK button build the path given to EventClickOK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;


namespace LControl
{
	/// <summary>
	/// Receives the chosen path from the OK button, or an empty string from the close button.
	/// </summary>
	public delegate void delClickOK(string file_path);

	public partial class FileBrowser : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Mode switch read across the class: 0 picks a directory (textBox1 mirrors the current
		/// path), 1 and 2 list files and put the selection into textBox1, 3 takes a file name in
		/// textBox1 with the directory shown in lab2.
		/// </summary>
		public int iType = 0;

		/// <summary>
		/// Stores the caller's list itself, not a copy, so later changes to it affect the next
		/// listing; call this before SetType(3), which reads its first entry.
		/// </summary>
		public void SetFilter(List<string> listF)
		{
			listFilter = listF;

		}
		/// <summary>
		/// Sets the mode and the matching label texts. Mode 3 takes the first filter as the default
		/// extension shown in lab3, so listFilter must hold at least one entry, since First throws
		/// on an empty list. Other modes list the filters joined by semicolons, e.g. [".txt",
		/// ".csv"] gives ".txt;.csv;".
		/// </summary>
		public void SetType(int iT)
		{
			this.iType = iT;
			if (this.iType == 0)
			{
				lab2.Text = "请选择路径";
			}
			else if (this.iType == 3)
			{
				lab1.Text = "文件名";
				lab2.Text = "路径";
				lab3.Text = listFilter.First();
			}
			else
			{
				string sr = "";
				foreach (string s in listFilter)
				{
					sr += s + ";";
				}
				lab2.Text = "选择类型:" + sr;
			}
		}
		/// <summary>
		/// Raised by button1_Click with the built path and by button2_Click with an empty string.
		/// </summary>
		public event delClickOK EventClickOK;
		#region

		[Description("更改选定的路径时发生")]
		[Category("行为")]
		[Browsable(true)]
		public event FileDoubleClickDele FileDoubleClick;

		#endregion

		#region
		/// <summary>
		/// Match method for the toolbar filter text (none, wildcard or regex); FilterOption_Click
		/// updates it by reference through the Filter dialog.
		/// </summary>
		private CmpType CmpType;//文件过滤方式
		/// <summary>
		/// When true, the filter text is applied to files only and every non-hidden folder stays
		/// visible.
		/// </summary>
		private bool FileOnly;
		#endregion
			/// <summary>
			/// Allowed file extensions for modes 1 and 2, compared case-insensitively with
			/// LFileInfo.Extension; an empty list shows all files.
			/// </summary>
			public List<string> listFilter=new List<string>();


		#region 成员变量

		/// <summary>
		/// Custom items added through AddCustomFileOperationMenu, enabled and disabled with the
		/// selection in FileView_MouseUp.
		/// </summary>
		private System.Collections.ArrayList FileOpeMenuList;
			/// <summary>
			/// Cut or copy buffer: snapshots of the items selected when Cut or Copy was chosen;
			/// Paste is enabled only while it is non-empty.
			/// </summary>
			private ItemInfo[] FileList;
			private bool	IsCut;	// 是否剪切


			private bool		_ShowHiddenFile;

			private NodeKind	RootNodeKind;
			/// <summary>
			/// Set false while SetcbPathText writes cbPath, so the SelectedIndexChanged handler
			/// does not navigate in response.
			/// </summary>
			private bool		HandleSelIndexChanged = true;
			/// <summary>
			/// Set false while code moves the folder tree's selection, so Folder_AfterSelect does
			/// not navigate back.
			/// </summary>
			private bool		HandleFolderAfterSelect = true;
			private string		_RootText = "";
			private LPath		_RootPath = new LPath("");
			private string		_CurrentPath = "";
		#endregion

		#region 构造函数
		public FileBrowser()
		{
			// LCID 2052 is Chinese (PRC); every other culture falls back to English resource
			// strings.
			if(System.Threading.Thread.CurrentThread.CurrentCulture.LCID == 2052)				// Chinese(PRC)
			{
				LControl_Language.Culture = new System.Globalization.CultureInfo("zh-CN");			// 简体中文	
			}
			else
			{
				LControl_Language.Culture = new System.Globalization.CultureInfo("en-US");			// 英文	
			}

			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Insertion order fixes the image indexes used later: 0 file, 1 folder, 2 disk, and in
			// Image16 also 3 computer for the combo box root.
			Image16.Images.Add(LResource.file16);
			Image16.Images.Add(LResource.folder16);
			Image16.Images.Add(LResource.disk16);
			Image16.Images.Add(LResource.computer16);

			Image32.Images.Add(LResource.file32);
			Image32.Images.Add(LResource.folder32);
			Image32.Images.Add(LResource.disk32);

			Image48.Images.Add(LResource.file48);
			Image48.Images.Add(LResource.folder48);
			Image48.Images.Add(LResource.disk48);

			// Runs after InitializeComponent so the designer texts are replaced by the localized
			// ones.
			InitLanguage();

			// Both views start hidden; DisplayFiles shows whichever one matches the path being
			// displayed.
			FileView.Visible = false;
			DriveView.Visible = false;

			CmpType = CmpType.Wildcard;
			FileOnly = true;

			FileOpeMenuList = new ArrayList();

			toolStrip1.Resize += new EventHandler(this.ToolBar_Resize);
			FileView.KeyDown +=new KeyEventHandler(this.FileView_KeyDown);
			Filter.KeyUp +=new KeyEventHandler(this.Filter_KeyUp);
			Filter.KeyDown += new KeyEventHandler(this.Filter_KeyDown);
			FileView.Click += new EventHandler(this.FileView_Click);
			FileView.DoubleClick += new EventHandler(this.FileView_DoubleClick);
			FileView.MouseUp += new MouseEventHandler(this.FileView_MouseUp);
			FileView.DragDrop += new DragEventHandler(this.FileView_DrapDrop);
			FileView.DragLeave += new EventHandler(this.FileView_DragLeave);
			FileView.ColumnClick += new ColumnClickEventHandler(this.FileView_ColumnClick);
			FileView.DragOver +=new DragEventHandler(this.FileView_DrapOver);

			// Sort by column 0 ascending at first; the column click handlers replace these
			// comparers.
			FileView.ListViewItemSorter = new FileViewItemCompare(0, SortOrder.Ascending);
			DriveView.ListViewItemSorter = new DriveViewComparer(0, SortOrder.Ascending);
			DriveView.ColumnClick += new ColumnClickEventHandler(this.DriveView_ColumnClick);
			DriveView.DoubleClick += new EventHandler(this.DriveView_DoubleClick);

			cbPath.SelectionChangeCommitted += new EventHandler(cbPath_SelectionChangeCommitted);
			cbPath.DropDown += new EventHandler(cbPath_DropDown);
			cbPath.KeyUp += new KeyEventHandler(this.cbPath_KeyUp);
			cbPath.KeyDown += new KeyEventHandler(this.cbPath_KeyDown);

			// The folder tree pulls its drives and subfolders through this control's overridable
			// listing methods.
			Folder.GetAllDriveDele = new GetAllDriveDelegate(this.GetDrives);
			Folder.GetSubDirectoryDele = new GetSubDirectoryDelegate(this.GetSubDirectorys);
			// iType is still its initial 0 here, so the path prompt is set; SetType replaces the
			// labels later.
			if (this.iType == 0)
			{
				lab2.Text = "请选择路径";
			} else if (this.iType == 3)
			{
				lab1.Text = "文件名";
				lab2.Text = "请选择路径";
			}
		}
		#endregion
		/// <summary>
		/// A single click on a folder item navigates into it; clicks on file items do nothing here.
		/// </summary>
		private void FileView_Click(object sender, EventArgs e)
		{
			
			
			if (FileView.FocusedItem != null)
			{
				try
				{
					ItemInfo ii = (ItemInfo)(FileView.FocusedItem).Tag;
					if (ii.Type == FileType.Folder)
					{
						this.CurrentPath = ((LDirectoryInfo)ii.Info).FullName;

					}
				}
				catch(Exception err)
				{
					MessageBox.Show(this, err.Message, LControl_Language.strErr1);
				}
			}
		}
		
		#region 界面语言
		/// <summary>
		/// Group headers are addressed by index: DriveView group 0 is fixed drives and 1 removable,
		/// FileView group 0 is files and 1 folders.
		/// </summary>
		private void InitLanguage()
		{
			DriveView.Groups[0].Header = LControl_Language.strDriveView_Fixed;
			DriveView.Groups[1].Header = LControl_Language.strDriveView_Removable;

			DriveName.Text = LControl_Language.strDriveView_Name;
			Drive_Type.Text = LControl_Language.strType;
			DirveTotalSize.Text = LControl_Language.strTotalSize;
			DriveTotalFreeSize.Text = LControl_Language.strTotalFreeSize;

			FileView.Groups[0].Header = LControl_Language.strFile;
			FileView.Groups[1].Header = LControl_Language.strFolder ;

			FileName.Text = LControl_Language.strFileView_Name;
			FileKind.Text = LControl_Language.strType;
			FileSize.Text = LControl_Language.strFileView_Size;

			Menu_Copy.Text = LControl_Language.strMenu_Copy;
			Menu_CopyTo.Text = LControl_Language.strMenu_CopyTo;
			Menu_Cut.Text = LControl_Language.strMenu_Cut;
			Menu_MoveTo.Text = LControl_Language.strMenu_MoveTo;
			Menu_Paste.Text = LControl_Language.strMenu_Paste;
			Menu_Delete.Text = LControl_Language.strMenu_Delete;
			Menu_Refresh.Text = LControl_Language.strMenu_Refresh;
			Menu_NewFolder.Text = LControl_Language.strMenu_NewFolder;

			Btn_CopyTo.Text = LControl_Language.strTB_CopyTo;
			Btn_CopyTo.ToolTipText = LControl_Language.strTB_CopyTo;
			Btn_MoveTo.Text = LControl_Language.strTB_MoveTo;
			Btn_MoveTo.ToolTipText = LControl_Language.strTB_MoveTo;
			Btn_Upwards.Text = LControl_Language.strTB_Upward;
			Btn_Upwards.ToolTipText = LControl_Language.strTB_Upward;
			Btn_Delete.Text = LControl_Language.strTB_Delete;
			Btn_Delete.ToolTipText = LControl_Language.strTB_Delete;
			Btn_Refresh.Text = LControl_Language.strTB_Refresh;
			Btn_Refresh.ToolTipText = LControl_Language.strTB_Refresh;

			Open_Folder.Text = LControl_Language.strTB_Folder;
			Open_Folder.ToolTipText = LControl_Language.strTB_Folder;
			Btn_GoTo.Text = LControl_Language.strTB_GoTo;
			Btn_GoTo.ToolTipText = LControl_Language.strTB_GoTo;

			toolStripLabel1.Text = LControl_Language.strTB_Filter;
			toolStripLabel1.ToolTipText = LControl_Language.strTB_Filter;
			FilterOption.Text = LControl_Language.strTB_Property;
			FilterOption.ToolTipText = LControl_Language.strTB_Property;

			toolStripSplitButton1.Text = LControl_Language.strTB_View;
			toolStripSplitButton1.ToolTipText = LControl_Language.strTB_View;
			Menu_View_Details.Text = LControl_Language.strTM_Detail;
			Menu_View_List.Text = LControl_Language.strTM_List;
			Menu_View_Icon.Text = LControl_Language.strTM_Icon;
		}
		#endregion

		#region 事件处理函数
		/// <summary>
		/// The Delete key passes copies of the selected items to Delete, then relists; any failure
		/// is shown in a message box.
		/// </summary>
		private void FileView_KeyDown(object sender, KeyEventArgs e)
		{
			Keys key = e.KeyCode;

			if(key == Keys.Delete)
			{
				// 删除选择的目录或文件
				ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
				int i = 0;
				foreach(ListViewItem lvItem in FileView.SelectedItems)
				{
					Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
				}
				try
				{
					this.Delete(Files);

					RefreshCurrentDirectory();
				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
				}
			}
		}

		/// <summary>
		/// The view menu changes whichever list is visible, and each mode setter relists the items.
		/// </summary>
		private void Menu_View_Icon_Click(object sender, EventArgs e)
		{
			if(FileView.Visible == true)
			{
				this.FolderViewMode = View.LargeIcon;
			}
			if(DriveView.Visible == true)
			{
				this.DriveViewMode = View.LargeIcon;
			}
		}

		private void Menu_View_List_Click(object sender, EventArgs e)
		{
			if(FileView.Visible == true)
			{
				this.FolderViewMode = View.List;
			}
			if(DriveView.Visible == true)
			{
				this.DriveViewMode = View.List;
			}
		}

		private void Menu_View_Details_Click(object sender, EventArgs e)
		{
			if(FileView.Visible == true)
			{
				this.FolderViewMode = View.Details;
			}
			if(DriveView.Visible == true)
			{
				this.DriveViewMode = View.Details;
			}
		}

		private void Menu_View_Tile_Click(object sender, EventArgs e)
		{
			if(FileView.Visible == true)
			{
				this.FolderViewMode = View.Tile;
			}
			if(DriveView.Visible == true)
			{
				this.DriveViewMode = View.Tile;
			}
		}
		/// <summary>
		/// Flips the direction on every header click, whichever column was clicked before. Toggling
		/// ShowGroups off and on re-lays out the grouped items so the new order shows.
		/// </summary>
		private void FileView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try
			{
				if(((FileViewItemCompare)FileView.ListViewItemSorter).Sorting == SortOrder.Ascending)
				{
					FileView.ListViewItemSorter = new FileViewItemCompare(e.Column, SortOrder.Descending);
				}
				else
				{
					FileView.ListViewItemSorter = new FileViewItemCompare(e.Column, SortOrder.Ascending);
				}

				FileView.ShowGroups = false;
				FileView.ShowGroups = true;
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}

		private void FileView_DoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Toolbar copy, move and delete follow the selection. On right click the built-in and
		/// custom menu items are enabled only with a selection, and Paste only when the cut/copy
		/// buffer holds items. The menu then opens at the click point in screen coordinates.
		/// </summary>
		private void FileView_MouseUp(object sender, MouseEventArgs e)
		{

			if(FileView.SelectedItems.Count != 0)
			{
				Btn_CopyTo.Enabled = true;
				Btn_MoveTo.Enabled = true;
				Btn_Delete.Enabled = true;
			}
			else
			{
				Btn_CopyTo.Enabled = false;
				Btn_MoveTo.Enabled = false;
				Btn_Delete.Enabled = false;
			}

			// 单击鼠标右键的浮动菜单
			if(e.Button == MouseButtons.Right)
			{
				Point ptPointClicked;
				if(FileView.SelectedItems.Count == 0)
				{
					Menu_CopyTo.Enabled = false;
					Menu_MoveTo.Enabled = false;
					Menu_Delete.Enabled = false;
					Menu_Copy.Enabled = false;
					Menu_Cut.Enabled = false;
					Menu_Rename.Enabled = false;
					Menu_Properties.Enabled = false;
					foreach(object obj in FileOpeMenuList)
					{
						((ToolStripItem)obj).Enabled = false;
					}
				}
				else
				{
					Menu_CopyTo.Enabled = true;
					Menu_MoveTo.Enabled = true;
					Menu_Delete.Enabled = true;
					Menu_Copy.Enabled = true;
					Menu_Cut.Enabled = true;
					Menu_Rename.Enabled = true;
					Menu_Properties.Enabled = true;
					foreach(object obj in FileOpeMenuList)
					{
						((ToolStripItem)obj).Enabled = true;
					}
				}

				if(this.FileList == null || FileList.Length == 0)
				{
					Menu_Paste.Enabled = false;
				}
				else
				{
					Menu_Paste.Enabled = true;
				}

				ptPointClicked = FileView.PointToScreen(new Point(e.X, e.Y));
				Menu_FileOpe.Show(ptPointClicked.X, ptPointClicked.Y);
			}
		}

		/// <summary>
		/// Only file-list drops get the Copy effect; other data keeps the default effect, so it
		/// cannot be dropped.
		/// </summary>
		private void FileView_DrapOver(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void FileView_DragLeave(object sender, EventArgs e)
		{

		}

		// 拖放功能，从外部拷贝文件到当前目录
		private void FileView_DrapDrop(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				try
				{
					// The FileDrop format carries full paths, which go to the overridable
					// DrapFiles before the listing is rebuilt.
					string[] Files = (string[])e.Data.GetData(DataFormats.FileDrop);
					this.DrapFiles(Files);
					
					RefreshCurrentDirectory();
				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strFolder);
				}
			}
		}

		private void DriveView_DoubleClick(object sender, EventArgs e)
		{
			if(DriveView.FocusedItem != null)
			{
				try
				{
					// The desktop entry is recognized by the item name given to it in
					// DisplayFiles. Drive items are named like "C:", so "\\" is appended to form
					// "C:\\".
					if(DriveView.FocusedItem.Name=="桌面")
					{
						this.CurrentPath = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)+"\\";
					}
					else 
					{
						this.CurrentPath = DriveView.FocusedItem.Name + "\\";
								
					}

				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErr1);
				}
			}
		}

		/// <summary>
		/// Same toggle and regrouping as the file list's column click, using the drive comparer.
		/// </summary>
		private void DriveView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if(((DriveViewComparer)DriveView.ListViewItemSorter).Sorting == SortOrder.Ascending)
			{
				DriveView.ListViewItemSorter = new DriveViewComparer(e.Column, SortOrder.Descending);
			}
			else
			{
				DriveView.ListViewItemSorter = new DriveViewComparer(e.Column, SortOrder.Ascending);
			}

			DriveView.ShowGroups = false;
			DriveView.ShowGroups = true;
		}

		#endregion

		#region 工具栏按钮事件处理函数
		private void Btn_Upwards_Click(object sender, EventArgs e)
		{
			try
			{
				Upward();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}

		// 过滤
		private void FilterOption_Click(object sender, System.EventArgs e)
		{
			
			Filter filter = new Filter(CmpType, FileOnly);
			filter.GetFilterOption(this, ref CmpType, ref FileOnly);
			RefreshCurrentDirectory();
		}

		// 设置过滤参数
		private void Filter_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.Return)
				{
					e.Handled = true;

					RefreshCurrentDirectory();
				}
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}

		}
		// 设置过滤参数
		private void Filter_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}

		}

		/// <summary>
		/// Walks up from the current path one level at a time while the root is still a parent of
		/// it, according to LPath.IsParent. Each level is tried as the new current path, and a
		/// level that fails to display is skipped. For example, with root D:\data and current
		/// D:\data\x\y it tries D:\data\x, then D:\data. If no level displays, it throws.
		/// </summary>
		private void Upward()
		{
			LPath Path = new LPath(_CurrentPath);

			while(_RootPath.IsParent(Path))
			{
				Path.Upward();
				try
				{
					CurrentPath = Path.Path;
					return;
				}
				catch(Exception)
				{
					continue;
				}
			}

			throw new Exception(LControl_Language.strRefreshErr);
		}

		private void Btn_MoveTo_Click(object sender, EventArgs e)
		{
			// Copies of the selected items' info are handed over, so the list can be rebuilt
			// without affecting the array.
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			this.MoveTo(Files);

			RefreshCurrentDirectory();

		}

		private void Btn_CopyTo_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			this.CopyTo(Files);
		}

		private void Btn_Delete_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			try
			{
				this.Delete(Files);

				RefreshCurrentDirectory();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}

		// 文件操作菜单回调
		private void Menu_Custom_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			// The clicked custom item is passed as sender so an override can tell which command
			// was chosen.
			CustomOperation(sender, Files);
		}

		// CopyTo菜单回调
		private void Menu_CopyTo_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			this.CopyTo(Files);
		}

		// MoveTo菜单回调
		private void Menu_MoveTo_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			this.MoveTo(Files);

			RefreshCurrentDirectory();
		}

		// Delete菜单回调
		private void Menu_Delete_Click(object sender, EventArgs e)
		{
			ItemInfo[] Files = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				Files[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			try
			{
				this.Delete(Files);

				RefreshCurrentDirectory();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}

		// Refresh菜单回调
		private void Menu_Refresh_Click(object sender, EventArgs e)
		{
			try
			{
				RefreshCurrentDirectory();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}

		private void Btn_Refresh_Click(object sender, EventArgs e)
		{
			try
			{
				RefreshCurrentDirectory();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}
		#endregion

		/// <summary>
		/// Rebuilds the path drop-down as an indented tree: the root at level 0, its children at
		/// 10, and the current path's deeper folders at 20, 30 and so on. For a computer root with
		/// current path C:\a\b this gives the root, every drive at 10, then a at 20 and b at 30
		/// under C:. Drive names are cut to two characters and compared case-insensitively with the
		/// path's first node. Errors are swallowed, so the list may stop part way.
		/// </summary>
		private void RefreshDropDownList()
		{	//步骤：建立cbPath的下拉列表
			// 先清空，再赋值
			try
			{
				cbPath.Items.Clear();

				LDriveInfo[] driveList;

				switch(this.RootNodeKind)
				{
					case NodeKind.Computer:
					{
						// Image index 3 is the computer icon, 2 the disk and 1 the folder,
						// following the order Image16 was filled in the constructor.
						cbPath.Items.Add(new ComboBoxExItem(0, _RootText, _RootPath.Path, 3, _RootPath.Path));

						LPath path = new LPath(_CurrentPath);
						LPathNode[] nodesPath=path.Nodes;//获取当前文件路径中文件夹名字

						GetDrives(out driveList);

						foreach(LDriveInfo di in driveList)
						{
							cbPath.Items.Add(new ComboBoxExItem(10, di.VolumeLabel + "("+di.Name.Remove(2)+")", di.Name, 2, di.Name));
							if((nodesPath.Length!=0) && (string.Compare(di.Name.Remove(2), nodesPath[0].Value, true) == 0))
							{
								int iLv = 20;
								for(int i = 1; i < nodesPath.Length; ++i)
								{
									cbPath.Items.Add(new ComboBoxExItem(iLv, nodesPath[i].Value, nodesPath[i].FullPath, 1, nodesPath[i].FullPath));
									iLv+=10;
								}
							}

						}
						break;
					}
					case NodeKind.Folder:
					{
						cbPath.Items.Add(new ComboBoxExItem(0, _RootText, _RootPath.Path, 1, _RootPath.Path));
						LPath path = new LPath(_CurrentPath);
						LPathNode[] nodesPath=path.Nodes;	
						LDirectoryInfo[] dirList;
						GetSubDirectorys(_RootPath.Path, out dirList);
						foreach(LDirectoryInfo di in dirList)
						{

							cbPath.Items.Add(new ComboBoxExItem(10,di.Name, di.FullName, 1, di.FullName));
							// nodesPath[_RootPath.Length] is the path node just below the root, so
							// only the child on the current path's branch gets its deeper folders
							// listed.
							if((nodesPath.Length > _RootPath.Length) && (string.Compare(di.Name, nodesPath[_RootPath.Length].Value,true) == 0))
							{
								int iLv = 20;
								for(int i = _RootPath.Length + 1; i < nodesPath.Length; ++i)
								{
									cbPath.Items.Add(new ComboBoxExItem(iLv, nodesPath[i].Value, nodesPath[i].FullPath, 1, nodesPath[i].FullPath));
									iLv+=10;
								}
							}

						}
						break;
					}
				}
			}
			catch(Exception)
			{
			}
		}
		#region 浏览目录树
		private void Open_Folder_Click(object sender, EventArgs e)
		{
			// Showing the tree sets its selection, which must not trigger navigation, so its
			// handler is muted until the end.
			HandleFolderAfterSelect = false;

			try
			{
				if(Open_Folder.Checked)
				{
					splitter1.Visible = true;
					Folder.Visible = true;
					Folder.SelectedPath = _CurrentPath;
				}
				else
				{
					Folder.Visible = false;
					splitter1.Visible = false;
				}
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErr1);
			}
			HandleFolderAfterSelect = true;
		}
		#endregion

		#region 新建文件夹
		// 新建文件夹
		private void Menu_NewFolder_Click(object sender, EventArgs e)
		{
			FolderNameDialog fnd = new FolderNameDialog();

			if(fnd.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					// The new folder is created directly inside the current path and the listing
					// is rebuilt so it appears.
					CreateDirectory(_CurrentPath + "\\" + fnd.FolderName);
					RefreshCurrentDirectory();
				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
				}
			}
		}
		#endregion

		#region 剪切、拷贝、粘贴文件/文件夹
		// 剪切
		private void Menu_Cut_Click(object sender, EventArgs e)
		{
			FileList = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				FileList[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			IsCut = true;
		}

		// 拷贝
		private void Menu_Copy_Click(object sender, EventArgs e)
		{
			FileList = new ItemInfo[FileView.SelectedItems.Count];
			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				FileList[i++] = new ItemInfo((ItemInfo)lvItem.Tag);
			}
			IsCut = false;
		}

		// 粘贴
		private void Menu_Paste_Click(object sender, EventArgs e)
		{
			// The buffer is kept after pasting, and the listing is not rebuilt here.
			Paste(FileList, _CurrentPath, IsCut);
		}
		#endregion

		#region 地址工具条changed
		//地址工具条尺寸重新布局
		private void ToolBar_Resize(object sender, System.EventArgs e)
		{
			// cbPath is not a toolbar item; it is placed over the gap between toolStripSeparator4
			// and the right-aligned Btn_GoTo. For example, separator right edge 300 and GoTo left
			// edge 600 give Left 301 and Width 298. The box is hidden if the gap is under 25
			// pixels.
			if(Btn_GoTo.Bounds.Left - toolStripSplitButton1.Bounds.Right >= 25)	// 至少装得下一个下拉列表框
			{
				cbPath.Left = toolStripSeparator4.Bounds.Right + 1;
				cbPath.Width = Btn_GoTo.Bounds.Left - toolStripSeparator4.Bounds.Right - 2;
				cbPath.Visible = true;
			}
			else
			{
				cbPath.Visible = false;
			}
		}

		private void cbPath_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(HandleSelIndexChanged)
			{
				// Clearing the items raises this event with no selection, hence the null check.
				if(cbPath.SelectedItem != null)		// cbPath.Items.Clear时触发SelectedIndexChanged事件
				{
					try
					{
						CurrentPath = (string)((ComboBoxExItem)cbPath.SelectedItem).Tag;
					}
					catch(System.Exception error)
					{
						MessageBox.Show(this, error.Message, LControl_Language.strErr1);
					}
				}
			}
		}

		private void cbPath_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// The drop-down list is rebuilt every time it opens, so it reflects the current path.
		/// </summary>
		private void cbPath_DropDown(object sender, EventArgs e)
		{
			try
			{
				RefreshDropDownList();
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
			}
		}
		/// <summary>
		/// Enter in the path box navigates to the typed text; KeyDown has already suppressed the
		/// key press so it has no default effect.
		/// </summary>
		private void cbPath_KeyUp(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Return)
			{
				// Enter 键的默认功能阻止
				e.Handled=true;
				e.SuppressKeyPress=true;
				try
				{
					CurrentPath = cbPath.Text;
				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
				}
			}
		}
		private void cbPath_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Return)
			{
				e.Handled=true;
				e.SuppressKeyPress=true;
			}
		}
		#endregion

		#region 设置工具条上的当前路径
		/// <summary>
		/// Writes the path box without navigating, and mirrors the path into lab2 in mode 3 or
		/// textBox1 in mode 0, where it is the value the OK button checks.
		/// </summary>
		private void SetcbPathText(string text)
		{
			HandleSelIndexChanged = false;
			try
			{
				cbPath.Text = text;
				if (this.iType == 3)
				{
					this.lab2.Text = text;
				}
				else if(this.iType==0)
				{
					this.textBox1.Text = text;
				}
			}
			catch(Exception)
			{
			}
			HandleSelIndexChanged = true;
		}
		#endregion
		
		#region 属性
		/// <summary>
		/// The view is filled before any state changes, so if DisplayFiles throws, _CurrentPath
		/// keeps the old value and the path box is reset to it. The Up button is enabled only when
		/// the root is a parent of the new path.
		/// </summary>
		private void SetCurrentPath(NodeKind kind, LPath rPath, LPath Path)
		{
			try
			{
				DisplayFiles(kind, rPath, Path);

				_CurrentPath = Path.Path;
					
				SetcbPathText(_CurrentPath);

				HandleFolderAfterSelect = false;
				if(Folder.Visible)
				{
					Folder.SelectedPath = _CurrentPath;
				}
				HandleFolderAfterSelect = true;
					
				if(rPath.IsParent(Path))
				{
					Btn_Upwards.Enabled = true;
				}
				else
				{
					Btn_Upwards.Enabled = false;
				}
			}
			catch(Exception)
			{
				SetcbPathText(_CurrentPath);
				throw;
			}
		}

		/// <summary>
		/// Shows the drive list when a computer root itself is shown, the folder list when the path
		/// is the root or below it, and throws PathNotFoundException otherwise. Tile view gets
		/// items with only the name text, other views get one text per column.
		/// </summary>
		private void DisplayFiles(NodeKind kind, LPath rPath, LPath Path)
		{
			string[] strList;
			LDirectoryInfo lDirectionInfo;
			ListViewItem lvItem;

			if(kind == NodeKind.Computer && Path == rPath)
			{
				DriveView.Items.Clear();

				#region 桌面

				// A failure to build the desktop entry is ignored so the drive list still appears.
				try
				{
					strList = new string[3];
					lDirectionInfo = new LDirectoryInfo(
						new DirectoryInfo(Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory))
						);
					lvItem = null;
					if(DriveView.View != View.Tile)
					{

						strList[0] = "桌面";
						strList[1] = LControl_Language.strFolder;
						strList[2] = "";
						lvItem = new ListViewItem(strList, DriveView.Groups[0]);
					}
					else
					{
						lvItem = new ListViewItem("桌面", DriveView.Groups[0]);
					}
					lvItem.ImageIndex = 1;
					lvItem.Tag = new ItemInfo(FileType.Folder, lDirectionInfo);
					lvItem.Name = "桌面";
					DriveView.Items.Add(lvItem);
				}
				catch
				{

				}
				#endregion


				#region 枚举分区

				try
				{
					LDriveInfo[] driveList;

					// 枚举分区
					GetDrives(out driveList);

					DriveView.Visible = true;
					FileView.Visible = false;

					strList = new string[4];
					string strGroupName = "";

					foreach(LDriveInfo di in driveList)
					{
						strList[0] = di.VolumeLabel + " (" + di.Name.Remove(2)+ ")";
						strList[1] = LDriveInfo.DriveTypeToString(di.DriveType);

						if(di.DriveType == DriveType.Fixed)
						{
							// Sizes are shown in GB with up to two decimals, e.g. 500107862016
							// bytes / 1073741824 gives "465.76 GB". Removable drives get no size
							// texts.
							decimal dec = (decimal)di.TotalSize/(1024*1024*1024);
							strList[2] = dec.ToString("##0.0#") +" GB";
							dec = (decimal)di.TotalFreeSpace/(1024*1024*1024);
							strList[3] = dec.ToString("##0.0#") + " GB";

							strGroupName = "Local";
						}
						else
						{
							strList[2] = "";
							strList[3] = "";

							strGroupName = "Removable";
						}
						lvItem = null;
						if(DriveView.View != View.Tile)
						{
							lvItem = new ListViewItem(strList, DriveView.Groups[strGroupName]);
						}
						else
						{
							lvItem = new ListViewItem(strList[0], DriveView.Groups[strGroupName]);
						}
						lvItem.ImageIndex = 2;
						// The tag keeps the drive info, whose Name is then cut to two characters
						// (e.g. "C:") and used as the item name that DriveView_DoubleClick reads.
						lvItem.Tag = di;
						di.Name = di.Name.Remove(2);
						lvItem.Name = di.Name;
						DriveView.Items.Add(lvItem);
					}
				}
				catch(Exception)
				{
					throw;
				}
				#endregion
			}
			else if(Path == rPath || rPath.IsParent(Path))
			{
				FileView.Items.Clear();

				#region 桌面

				try
				{
					strList = new string[3];
					LDirectoryInfo di = new LDirectoryInfo(new DirectoryInfo(Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory)));
					// The desktop shortcut is left out when the desktop itself is being shown.
					if(Path.Path != di.FullName)
					{
						lvItem = null;
						if(FileView.View != View.Tile)
						{

							strList[0] = "桌面";
							strList[1] = LControl_Language.strFolder;
							strList[2] = "";
							lvItem = new ListViewItem(strList, FileView.Groups[1]);
						}
						else
						{
							lvItem = new ListViewItem("桌面", FileView.Groups[1]);
						}
						lvItem.ImageIndex = 1;
						lvItem.Tag = new ItemInfo(FileType.Folder, di);
						lvItem.Name = "桌面";
						FileView.Items.Add(lvItem);
					}
				}
				catch
				{
					
				}

				#endregion
				try
				{
					LDirectoryInfo[] dirList;
					LFileInfo[] fileList;
					// 枚举目录和文件
					GetDirectionsAndFiles(Path.Path, Filter.Text, out dirList, out fileList);

					FileView.Visible = true;
					DriveView.Visible = false;

					strList = new string[3];

					FileView.SuspendLayout();

					#region 显示目录
					if(dirList != null)
					{
						foreach(LDirectoryInfo di in dirList)
						{
							bool Visible = true;
							try
							{
								// A folder is hidden when the filter applies to folders (FileOnly
								// false) and its name fails the chosen match, or when it is hidden
								// and hidden items are off. If the test throws, e.g. on an invalid
								// regex, the folder stays visible.
								if(	Filter.Text != ""	&&	// 有过滤类型，且为文件夹的符合过滤条件或者文件和文件夹都要显示，且是通配符型或者是正则表达式型的
									!FileOnly	&&
									(	(CmpType == CmpType.None && di.Name != Filter.Text)					||
									(CmpType == CmpType.Wildcard && !Wildcard.CompareString(di.Name, Filter.Text))		||
									(CmpType == CmpType.RegularExp && !Regex.IsMatch(di.Name, Filter.Text))
									)
									||
									(!_ShowHiddenFile && 
									(di.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)	// 隐藏文件夹不显示
									)
								{
									Visible = false;	// 不可见
								}
								else
								{
									Visible = true;
								}
							}
							catch(Exception)
							{
							}

							if(Visible)
							{
								lvItem = null;
								if(FileView.View != View.Tile)
								{
									strList[0] = di.Name;
									strList[1] = LControl_Language.strFolder;
									strList[2] = "";
									lvItem = new ListViewItem(strList, FileView.Groups[1]);
								}
								else
								{
									lvItem = new ListViewItem(di.Name, FileView.Groups[1]);
								}
								lvItem.ImageIndex = 1;
								lvItem.Tag = new ItemInfo(FileType.Folder, di);
								lvItem.Name = di.Name;

								FileView.Items.Add(lvItem);
							}
						}
					}
					#endregion



					#region 显示文件
					// Files are listed only in modes 1 and 2; in modes 0 and 3 the list holds
					// folders only.
					if(iType == 1 || iType == 2)
					{
						if(fileList != null)
						{
							foreach(LFileInfo fi in fileList)
							{
								// A file must first have one of the allowed extensions, unless the
								// list is empty, and then pass the same filter and hidden tests as
								// folders.
								if (listFilter.Count==0 || listFilter.FindAll(x => x.ToLower() == fi.Extension.ToLower()).Count > 0) {
									bool Visible = true;
									try
									{
										if (Filter.Text != "" && // 有过滤类型，且为文件的符合过滤条件或者文件和文件夹都要显示，且是通配符型或者是正则表达式型的
											((CmpType == CmpType.None && fi.Name != Filter.Text) ||
											(CmpType == CmpType.Wildcard && !Wildcard.CompareString(fi.Name, Filter.Text)) ||
											(CmpType == CmpType.RegularExp && !Regex.IsMatch(fi.Name, Filter.Text)))
											||
											(!_ShowHiddenFile &&
											(fi.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)	// 隐藏文件不显示
											)
										{
											Visible = false;	// 不可见
										}
										else
										{
											Visible = true;
										}
									}
									catch (Exception)
									{
									}

									if (Visible)
									{
										lvItem = null;
										if (FileView.View != View.Tile)
										{
											strList[0] = fi.Name;
											strList[1] = LControl_Language.strFile;
											// Sizes are whole KB rounded down with a minimum of 1:
											// 500 bytes shows "1 KB", 5000 bytes "4 KB", 1500000
											// bytes "1,464 KB".
											long l = fi.Length / 1024;
											if (l == 0)
											{
												l++;
											}
											strList[2] = l.ToString("###,###,##0") + " KB";
											lvItem = new ListViewItem(strList, FileView.Groups[0]);
										}
										else
										{
											lvItem = new ListViewItem(fi.Name, FileView.Groups[0]);
										}
										lvItem.ImageIndex = 0;
										lvItem.Tag = new ItemInfo(FileType.File, fi);
										lvItem.Name = fi.Name;
										FileView.Items.Add(lvItem);
									}
								}
							}
						}
					}
					#endregion
					FileView.ResumeLayout();
				}
				catch(Exception)
				{
					throw;
				}
			}
			else
			{
				throw new PathNotFoundException(LControl_Language.strInvalidPath);
			}

			return;

		}
		#endregion		

		#region 事件：Folder_AfterSelect
		/// <summary>
		/// Only selections made by the user in the tree navigate; errors are shown and the current
		/// path is kept.
		/// </summary>
		private void Folder_AfterSelect(object sender, FolderBrowserEventArgs e)
		{
			if(HandleFolderAfterSelect)
			{
				try
				{
					CurrentPath = e.Path;
				}
				catch(System.Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErr1);
				}
			}
		}
		#endregion

		#region 覆盖UserControl的OnLoad函数
		/// <summary>
		/// The CurrentPath setter displays nothing until the control is created, so the path stored
		/// earlier is applied here; at design time nothing is listed.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			if(!this.DesignMode)
			{
				this.CurrentPath = _CurrentPath;	// 显示一个默认目录
			}

			base.OnLoad(e);
		}
		#endregion

		/// <summary>
		/// The items are copied to an array first because adding a ToolStripItem to another strip
		/// removes it from its old owner, which would change menu.Items while it is read. Every
		/// item must be a ToolStripMenuItem for the cast below. The items go into FileOpeMenuList
		/// so right clicks enable them with the selection.
		/// </summary>
		public void AddCustomFileOperationMenu(ContextMenuStrip menu)
		{
			ToolStripItem[] menuItems = new ToolStripItem[menu.Items.Count];
			menu.Items.CopyTo(menuItems, 0);

			// 加到右键菜单
			Menu_FileOpe.Items.AddRange(menuItems);

			FileOpeMenuList.AddRange(menuItems);

			foreach(ToolStripItem obj in menuItems)
			{
				((ToolStripMenuItem)obj).Click+=  new EventHandler(this.Menu_Custom_Click);
			}

		}
		/// <summary>
		/// Each item is inserted at the separator's current index, which pushes the separator down,
		/// so the items keep their order above it. These items are not enabled or disabled with the
		/// selection.
		/// </summary>
		public void AddCustomMenu(ContextMenuStrip menu)
		{
			ToolStripItem[] menuItems = new ToolStripItem[menu.Items.Count];
			menu.Items.CopyTo(menuItems, 0);

			// 加到右键菜单
			foreach(ToolStripItem menuItem in menuItems)
			{
				Menu_FileOpe.Items.Insert(Menu_FileOpe.Items.IndexOf(Menu_FileOpe.Items["Menu_Separator1"]), menuItem);
			}
		}

		#region 属性
		[Category("外观")]
		[Description("指定显示在转到按钮下的快捷菜单")]
		[Browsable(true)]
		public  ToolStripDropDown GoToMenu
		{
			get
			{
				return Btn_GoTo.DropDown;
			}
			set
			{
				Btn_GoTo.DropDown = value;
			}
		}

		#endregion
		/// <summary>
		/// On failure the error is shown and the browser tries to move up to a parent that can be
		/// displayed, showing a second message if that fails too.
		/// </summary>
		public void RefreshCurrentDirectory()
		{
			try
			{
				DisplayFiles(RootNodeKind, _RootPath, new LPath(_CurrentPath));
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErrCap);
				try
				{
					Upward();
				}
				catch(System.Exception error2)
				{
					MessageBox.Show(this, error2.Message, LControl_Language.strErrCap);
				}
			}
		}

		#region 属性
		[Category("外观")]
		[Description("设置当前目录")]
		[Browsable(true)]
		public string CurrentPath
		{
			get
			{
				return _CurrentPath;
			}
			// Null is ignored and an empty string means the root. At design time the path is only
			// checked to lie within the root. At run time it is displayed only once the control is
			// created, and a display failure throws before _CurrentPath is stored.
			set
			{
				if(value != null)
				{
					LPath Path;

					if(value == "")
					{
						Path = _RootPath;
					}
					else
					{
						Path = new LPath(value);
					}

					if(this.DesignMode)
					{
						if(_RootPath != Path && !_RootPath.IsParent(Path))
						{
							throw new Exception(LControl_Language.strDesignTip1);
						}
					}
					else
					{
						if(this.Created)
						{
							SetCurrentPath(RootNodeKind, _RootPath, Path);
						}
					}

					_CurrentPath = Path.Path;
				}
			}
		}

		[Category("外观")]
		[Description("是否显示隐藏文件")]
		[Browsable(true)]
		public bool ShowHiddenFile
		{
			get
			{
				return _ShowHiddenFile;
			}
			// The folder tree gets the same setting, and the listing is rebuilt at run time so
			// hidden items appear or vanish.
			set
			{
				Folder.ShowHiddenDir = value;
				_ShowHiddenFile = value;

				if(this.Created && !this.DesignMode)
				{
					RefreshCurrentDirectory();
				}
			}
		}

		[Category("外观")]
		[Description("根目录名称")]
		[Browsable(true)]
		protected string RootText
		{
			get
			{
				return _RootText;
			}
			set
			{
				_RootText = value;
				Folder.RootText = _RootText;
			}
		}

		[Category("外观")]
		[Description("根路径")]
		[Browsable(true)]
		protected string RootPath
		{
			get
			{
				return _RootPath.Path;
			}
			// An empty root means the computer with its drives; any other value is a folder root.
			// At run time the new root is displayed first, and _RootPath and RootNodeKind change
			// only if that succeeds. Before creation or in the designer the values are just
			// stored.
			set
			{
				if(this.Created && !this.DesignMode)
				{
					// 新选择的根节点

					NodeKind kind;
					if(value == "")
					{
						kind = NodeKind.Computer;
					}
					else
					{
						kind = NodeKind.Folder;
					}
					LPath newPath = new LPath(value);
					SetCurrentPath(kind, newPath, newPath);
					Folder.RootPath = value;
					_RootPath = newPath;
					RootNodeKind = kind;
				}
				else
				{
					// 设计时和构造时
					_RootPath = new LPath(value);
					Folder.RootPath = value;
					if(value == "")
					{
						RootNodeKind = NodeKind.Computer;
					}
					else
					{
						RootNodeKind = NodeKind.Folder;
					}
				}
			}
		}

		[Category("外观")]
		[Description("文件夹浏览方式")]
		[Browsable(true)]
		public View FolderViewMode
		{
			get
			{
				return FileView.View;
			}
			// Tile view uses the 48 pixel images and the other views 32 pixel. Switching to tile
			// resets the sort column to 0 because tile items carry only the name text. The list is
			// rebuilt because the item layout depends on the view.
			set
			{
				if(value != FileView.View)
				{
					if(value == View.Tile)
					{
						FileView.LargeImageList = Image48;
					}
					else
					{
						FileView.LargeImageList = Image32;
					}
					FileView.View = value;
					if(this.Created && !this.DesignMode)
					{
						if(FileView.ListViewItemSorter != null && value == View.Tile)
						{
							((FileViewItemCompare)FileView.ListViewItemSorter).Column = 0;
						}
						RefreshCurrentDirectory();
					}
				}
			}
		}

		[Category("外观")]
		[Description("分区浏览方式")]
		[Browsable(true)]
		public View DriveViewMode
		{
			get
			{
				return DriveView.View;
			}
			set
			{
				if(value != DriveView.View)
				{
					if(value == View.Tile)
					{
						DriveView.LargeImageList = Image48;
					}
					else
					{
						DriveView.LargeImageList = Image32;
					}
					DriveView.View = value;
					if(this.Created && !this.DesignMode)
					{
						RefreshCurrentDirectory();
					}
				}
			}
		}

		#endregion

		#region 派生类实现

		#region 获得分区信息
		// 获得磁盘
		protected virtual void GetDrives(out LDriveInfo[] di)
		{
			// Overrides must supply the drives; with the base null the computer root listing
			// cannot be filled and the display fails.
			di = null;
		}
		#endregion

		#region 获得目录和文件
		// 获得path路径下的列表
		protected virtual void GetDirectionsAndFiles(string path, string filter, out LDirectoryInfo[] Dirs, out LFileInfo[] Files)
		{
			// Overrides return the folders and files at path; null arrays are skipped by
			// DisplayFiles.
			Dirs = null;

			Files = null;
		}
		#endregion

		#region 枚举子目录
		protected virtual void GetSubDirectorys(string path, out LDirectoryInfo[] Dirs)
		{
			Dirs = null;
		}
		#endregion

		#region 新建文件夹
		protected virtual void CreateDirectory(string name)
		{
			
		}
		#endregion

		#region 剪切、拷贝、粘贴文件/文件夹
		protected virtual void Paste(ItemInfo[] SrcFiles, string path, bool cut)
		{

		}
		#endregion

		#region 移动文件或文件夹
		protected virtual void MoveTo(ItemInfo[] Files)
		{

		}
		#endregion

		#region 拷贝文件或文件夹
		protected virtual void CopyTo(ItemInfo[] Files)
		{
		}
		#endregion

		#region 删除文件或文件夹
		protected virtual void Delete(ItemInfo[] Files)
		{
		}
		#endregion

		#region 文件操作菜单插入菜单项的回调
		protected virtual void CustomOperation(object sender, ItemInfo[] Files)
		{
		}
		#endregion

		#region 文件双击回调
		// 文件双击回调
		protected void OnFileDoubleClick(LFileInfo file)
		{
			// Puts the file's full path into the result box, but only in the file modes 1 and 2.
			if (iType == 1 || iType == 2)
			{
				this.textBox1.Text = file.FullName;
			}
		}
		#endregion

		#region 拖放文件
		// 拖放文件
		protected virtual void DrapFiles(string[] Files)
		{
		}
		#endregion

		#region 重命名文件
		protected virtual void RenameFile(LFileInfo fi, string name)
		{
			
		}
		#endregion

		#region 重命名目录
		protected virtual void RenameDirectory(LDirectoryInfo di, string name)
		{
			
		}
		#endregion

		#region 查看属性
		protected virtual void GetProperties(string[] Files)
		{
		}
		#endregion

		#endregion

		#region 转到
		/// <summary>
		/// Navigates to whatever text is in the path box.
		/// </summary>
		private void Btn_GoTo_ButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				CurrentPath = cbPath.Text;
			}
			catch(System.Exception error)
			{
				MessageBox.Show(this, error.Message, LControl_Language.strErr1);
			}
		}
		#endregion

		private void Menu_Rename_Click(object sender, EventArgs e)
		{
		}

		private void FileView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// A null label means the edit was cancelled, and an unchanged or empty name is
			// ignored. The edit is always cancelled so the item keeps its old text; after a
			// successful rename the relisting shows the new name.
			if(e.Label != null && e.Label != "" && e.Label != FileView.SelectedItems[0].Name)
			{
				try
				{
					ItemInfo ii = FileView.SelectedItems[0].Tag as ItemInfo;
					if(ii.Type == FileType.Folder)
					{
						RenameDirectory((LDirectoryInfo)ii.Info, e.Label);
					}
					else
					{
						RenameFile((LFileInfo)ii.Info, e.Label);
					}
					RefreshCurrentDirectory();
				}
				catch(Exception error)
				{
					MessageBox.Show(this, error.Message, LControl_Language.strErr1);
				}
				e.CancelEdit = true;
			}
			else
			{
				e.CancelEdit = true;
			}
		}

		private void Menu_Properties_Click(object sender, EventArgs e)
		{
			// Collects the full path of every selected file and folder for the overridable
			// GetProperties.
			string[] files = new string[FileView.SelectedItems.Count];

			int i = 0;
			foreach(ListViewItem lvItem in FileView.SelectedItems)
			{
				ItemInfo ii = (ItemInfo)lvItem.Tag;
				if(ii.Type == FileType.File)
				{
					files[i] = ((LFileInfo)ii.Info).FullName;
				}
				else
				{
					files[i] = ((LDirectoryInfo)ii.Info).FullName;
				}
				++i;
			}

			GetProperties(files);
		}

		private void FileView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing when textBox1 is empty. Mode 0 raises the event only for an existing
		/// directory. Mode 3 joins lab2 and the name and appends the first filter unless the name
		/// already ends with one, comparing case-sensitively. For example, "D:\out" with "report"
		/// and [".txt"] gives "D:\out\report.txt", and an existing file stops with a message. Other
		/// modes pass textBox1 as it is.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(this.textBox1.Text))
			{
				if(this.iType==0)
				{
					if (Directory.Exists(this.textBox1.Text) && this.EventClickOK != null)
					{
						this.EventClickOK(this.textBox1.Text);
					}
				}
				else if(this.iType==3)
				{
					if (Directory.Exists(this.lab2.Text) && !File.Exists(this.lab2.Text + "\\" + this.textBox1.Text) && this.listFilter.Count > 0)
					{
						string sResul = this.lab2.Text + "\\" + this.textBox1.Text;
						if (!this.listFilter.Any(x => sResul.EndsWith(x)))
						{
							sResul += this.listFilter.First();
						}
						if (File.Exists(sResul))
						{
							MessageBox.Show(sResul + "已存在，请填写新的文件名。");
							return;
						}
						if (this.EventClickOK != null)
						{
							this.EventClickOK(sResul);
						}
					}
				}
				else if (this.EventClickOK != null)
				{
					this.EventClickOK(this.textBox1.Text);
				}
			}
		}

		/// <summary>
		/// The empty string tells the handler that no path was chosen.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if(this.EventClickOK!=null)
			{
				this.EventClickOK("");
			}
		}

		/// <summary>
		/// In the file modes one selected file puts its full path in textBox1, and a single
		/// selected folder leaves it unchanged. Several selections give quoted paths each followed
		/// by a semicolon, e.g. "D:\a.txt";"D:\b.txt"; with folders skipped.
		/// </summary>
		private void FileView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.iType==2 || this.iType == 1)
			{
				if (FileView.SelectedItems.Count == 1)
				{
					ListViewItem lvItem = FileView.SelectedItems[0];
					try
					{
						if (((ItemInfo)lvItem.Tag).Type != FileType.Folder)
						{
							LFileInfo fi = (LFileInfo)(((ItemInfo)lvItem.Tag).Info);
							this.textBox1.Text = fi.FullName;
						}
					}
					catch (System.Exception error)
					{
						MessageBox.Show(this, error.Message, LControl_Language.strErr1);
					}
				}
				else if (FileView.SelectedItems.Count > 1)
				{
					this.textBox1.Text = "";
					string sResul = "";
					foreach (ListViewItem lvItem in FileView.SelectedItems)
					{
						try
						{
							ItemInfo il = (ItemInfo)lvItem.Tag;
							if (il.Type != FileType.Folder)
							{
								LFileInfo fi = (LFileInfo)(il.Info);
								sResul += "\"" + fi.FullName + "\";";
							}
						}
						catch (System.Exception error)
						{
							MessageBox.Show(this, error.Message, LControl_Language.strErr1);
						}
					}
					this.textBox1.Text = sResul;
				}
			}
		}
	}
}
