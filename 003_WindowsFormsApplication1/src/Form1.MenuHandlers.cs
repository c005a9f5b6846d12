/*
 * Menu, list and layout handlers for the main form of a file conversion tool. Files enter the
 * FileList view from an open dialog or a drag-and-drop. Each file becomes a row holding the path
 * and its upper-cased extension, and the user can reorder, remove or clear those rows. Each
 * language menu item unchecks all the others, checks itself, applies a code through updateLan and
 * saves that code with saveLan. Help and About choose their text from curLan. LayoutControls
 * places controls relative to the form size. The compatibleMode flag and LogMenuItem are flipped
 * here and read elsewhere, including by the process-ending handler that writes the log.
 */
using CCWin;
using System;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    #region Form1
    public partial class Form1 : CCWin.Skin_VS
    {
        #region Addfiles
        //添加文件
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Open()
        {
            // The drop hint is hidden as soon as the dialog is requested, even if the user then
            // cancels it.
            DropHintLabel.Visible = false;
            OpenFileDialog ofd = new OpenFileDialog();
            // The filter string follows the OpenFileDialog "description|pattern" format, so the
            // localized Labels[25] text is joined to a pattern string from the table.
            ofd.Filter = Labels[25] + StringTable.Strings.LoPYl0RoTG(2940);
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Add appends at the end of the list, so count always holds the index of the row
                // just added. Starting from 3 existing rows, the first chosen file lands at index
                // 3 and gets its subitem there.
                int count = FileList.Items.Count;
                //遍历选中的文件到节目列表
                for (int i = 0; i < ofd.FileNames.Length; i++)
                {
                    //添加文件到播放列表
                    FileList.Items.Add(ofd.FileNames[i]);
                    // Path.GetExtension keeps the leading dot, so "clip.mp4" shows as ".MP4" in
                    // the second column. A file with no extension gets an empty cell.
                    FileList.Items[count].SubItems.Add(Path.GetExtension(ofd.FileNames[i]).ToUpper());
                    count++;
                }
            }
        }
        #endregion  Addfiles

        #region MovedownAnMoveUP
        //节目向下移动
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveItemsDown(object sender, EventArgs e)
        {
            // This runs only when the last selected item is not already at the bottom. An item
            // whose index + len would pass the end of the list goes to the bottom.
            if (FileList.SelectedItems.Count > 0 && FileList.SelectedItems[FileList.SelectedItems.Count - 1].Index < FileList.Items.Count - 1)
            {
                // BeginUpdate/EndUpdate stop the view from repainting after every remove and
                // insert. The list is drawn once, after the whole block has moved.
                FileList.BeginUpdate();
                // len is read before the loop because the removals and inserts change the
                // selection collection while it is being walked.
                int len = FileList.SelectedItems.Count;
                foreach (ListViewItem item in FileList.SelectedItems)
                {
                    ListViewItem listItem = item;
                    int index = item.Index;
                    // Removing the item shifts every later item up by one, and the items are
                    // visited in list order. With two items selected at 3 and 4, they move to 4
                    // and 5, and the block keeps its order.
                    FileList.Items.RemoveAt(index);//删除原项
                    FileList.Items.Insert(Math.Min(index + len, FileList.Items.Count), listItem);//在N控下的前面位置插入项
                }
                FileList.EndUpdate();
            }
            // Focus is returned to the list even when nothing moved, so the selection stays
            // highlighted and keyboard use continues.
            FileList.Focus();//重新获取焦点
        }
        //节目向上移动
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveItemsUp(object sender, EventArgs e)
        {
            // Nothing moves when the first selected item is already at index 0. Its index - 1
            // would be -1, which is not a valid insert position.
            if (FileList.SelectedItems.Count > 0 && FileList.SelectedItems[0].Index != 0)
            {
                FileList.BeginUpdate();
                foreach (ListViewItem item in FileList.SelectedItems)
                {
                    ListViewItem listItem = item; 
                    int index = item.Index;//获取每项的索引
                    FileList.Items.RemoveAt(index);//删除原项
                    // Each selected item is removed and reinserted one slot higher. With items at
                    // 3 and 4 selected, 3 moves to 2 and then 4 moves to 3, so the block keeps its
                    // order.
                    FileList.Items.Insert(index - 1, listItem);//在上一项的前面位置插入项
                }
                FileList.EndUpdate();//结束刷新
            }
            FileList.Focus();//重新获取焦点
        }
        #endregion  MovedownAnMoveUP    

        #region Main Func
        #region Addasm
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenFileClick(object sender, EventArgs e)
        {
            // The toolbar or menu entry shares Open with any other caller, so all adding through
            // the dialog follows the same path.
            Open();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveSelectedClick(object sender, EventArgs e)
        {
            //移除选中文件
            if (FileList.Items.Count > 0)
            {
                //遍历出选中的的项，并从列表中删除对应数据项
                foreach (ListViewItem item in FileList.SelectedItems)
                {
                    // Rows are removed by reference through the selection, and the Count check
                    // skips the loop on an empty list.
                    FileList.Items.Remove(item);
                }
            }
        }

        //清空列表
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearListClick(object sender, EventArgs e)
        {
            // Any exception from Clear is swallowed, so the handler never reports a failure to the
            // user.
            try
            {
                FileList.Items.Clear();
            }
            catch
            {
            }
           
        }

        //节目向上移动
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveItemsUpSecondary(object sender, EventArgs e)
        {
            // Behaves the same as MoveItemsUp, for a second menu or button entry.
            if (FileList.SelectedItems.Count > 0 && FileList.SelectedItems[0].Index != 0)
            {
                FileList.BeginUpdate();
                foreach (ListViewItem item in FileList.SelectedItems)
                {
                    ListViewItem listItem = item; //将选中的第一个数据。把光标选中的项定位到函数内
                    int index = item.Index;//获取每项的索引
                    FileList.Items.RemoveAt(index);//删除原项
                    FileList.Items.Insert(index - 1, listItem);//在N控下的前面位置插入项
                }
                FileList.EndUpdate();//结束刷新
            }
            FileList.Focus();//重新获取焦点
        }

        //节目下移
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveItemsDownSecondary(object sender, EventArgs e)
        {
            // Behaves the same as MoveItemsDown. The guard needs the last selected item to be
            // above the bottom row.
            if (FileList.SelectedItems.Count > 0 && FileList.SelectedItems[FileList.SelectedItems.Count - 1].Index < FileList.Items.Count - 1)
            {
                FileList.BeginUpdate();
                int len = FileList.SelectedItems.Count;
                foreach (ListViewItem item in FileList.SelectedItems)
                {
                    ListViewItem listItem = item; //将选中的第一个数据。把光标选中的项定位到函数内
                    int index = item.Index;
                    FileList.Items.RemoveAt(index);//删除原项
                    FileList.Items.Insert(Math.Min(index + len, FileList.Items.Count), listItem);//在N控下的前面位置插入项
                }
                FileList.EndUpdate();
            }
            FileList.Focus();//重新获取焦点
        }

        //关闭程序
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExitClick(object sender, EventArgs e)
        {
            // Application.Exit ends the message loops of all forms, not only this one.
            Application.Exit();//关闭
        }
        #endregion addasm  

        #region Lang
        //保存启动窗体语言设置
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void saveLan(String str)
        {
            try
            {
                // The file name from the table is appended to the per-user ApplicationData folder.
                // This StreamWriter constructor overwrites any earlier file, so only the latest
                // language code is kept.
                StreamWriter sWriter = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StringTable.Strings.LoPYl0RoTG(514));

                sWriter.WriteLine(str);
                // Any failure to create or write the file is swallowed. The language already
                // applied by updateLan stays in effect for this session either way.
                sWriter.Close();
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageOne(object sender, EventArgs e)
        {
            // Unchecking all twenty language items first means only the item checked next shows a
            // mark.
            allItemUncheck();//全部设置未选中
            languageOneMenuItem.Checked = true;
            // updateLan runs before saveLan, so the interface changes even when the setting cannot
            // be saved.
            updateLan(StringTable.Strings.LoPYl0RoTG(76));
            saveLan(StringTable.Strings.LoPYl0RoTG(76));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageTwo(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            germanMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(32));
            saveLan(StringTable.Strings.LoPYl0RoTG(32));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageThree(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            chineseMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(8));
            saveLan(StringTable.Strings.LoPYl0RoTG(8));

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageFour(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            frenchMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(100));
            saveLan(StringTable.Strings.LoPYl0RoTG(100));
        }
        #endregion Lang

        #region help
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenHelpLink(object sender, EventArgs e)
        {
            // The default help address is used unless curLan equals the same code that
            // SelectLanguageThree applies, which switches to a second address.
            String url = StringTable.Strings.LoPYl0RoTG(3116);
            if(curLan == StringTable.Strings.LoPYl0RoTG(8))
            {
                url = StringTable.Strings.LoPYl0RoTG(3210);
            }
            try
            {
                // Process.Start hands the address to the shell. An exception, such as no handler
                // for the address, is ignored silently.
                Process.Start(url);
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenHelpLinkSecondary(object sender, EventArgs e)
        {
            // Same language check and fallback address as OpenHelpLink, for a second menu entry.
            String url = StringTable.Strings.LoPYl0RoTG(3116);
            if (curLan == StringTable.Strings.LoPYl0RoTG(8))
            {
                url = StringTable.Strings.LoPYl0RoTG(3210);
            }
            try
            {
                Process.Start(url);
            }
            catch
            {

            }
        }
        #endregion help

        #region Lang and options
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageFive(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            koreanMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(124));
            saveLan(StringTable.Strings.LoPYl0RoTG(124));
        }

        //全部项目未选中
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void allItemUncheck()
        {
            // Every language item is listed here, so a new language item must be added to this
            // method or it could stay checked next to another.
            chineseMenuItem.Checked = false;
            frenchMenuItem.Checked = false;
            germanMenuItem.Checked = false;
            languageOneMenuItem.Checked = false;
            koreanMenuItem.Checked = false;
            languageSixMenuItem.Checked = false;
            dutchMenuItem.Checked = false;
            greekMenuItem.Checked = false;
            traditionalChineseMenuItem.Checked = false;
            swedishMenuItem.Checked = false;
            portugueseMenuItem.Checked = false;
            turkishMenuItem.Checked = false;
            polishMenuItem.Checked = false;
            czechMenuItem.Checked = false;
            arabicMenuItem.Checked = false;
            languageSixteenMenuItem.Checked = false;
            hungarianMenuItem.Checked = false;
            finnishMenuItem.Checked = false;
            ChineseMenuItem.Checked = false;
            EnglishMenuItem.Checked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageSix(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            languageSixMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(116));
            saveLan(StringTable.Strings.LoPYl0RoTG(116));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageSeven(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            dutchMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(132));
            saveLan(StringTable.Strings.LoPYl0RoTG(132));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAboutMessage(object sender, EventArgs e)
        {
            // The About text depends on the same curLan code as the help link. Both branches share
            // the caption string, and the early return keeps the second box from also showing.
            if (curLan == StringTable.Strings.LoPYl0RoTG(8))
            {
                MessageBox.Show(this, StringTable.Strings.LoPYl0RoTG(3304), StringTable.Strings.LoPYl0RoTG(3404));
                return;
            }
            MessageBox.Show(this, StringTable.Strings.LoPYl0RoTG(3418), StringTable.Strings.LoPYl0RoTG(3404));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowInfoMessage(object sender, EventArgs e)
        {
            MessageBox.Show(this, StringTable.Strings.LoPYl0RoTG(3474), StringTable.Strings.LoPYl0RoTG(3608));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageEight(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            greekMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(68));
            saveLan(StringTable.Strings.LoPYl0RoTG(68));
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRegistrationDialog(object sender, EventArgs e)
        {
            // The dialog is modal, so this form stays blocked until frmReg closes.
            frmReg form = new frmReg();
            form.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageNine(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            traditionalChineseMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(172));
            saveLan(StringTable.Strings.LoPYl0RoTG(172));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageTen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            swedishMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(180));
            saveLan(StringTable.Strings.LoPYl0RoTG(180));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageEleven(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            portugueseMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(148));
            saveLan(StringTable.Strings.LoPYl0RoTG(148));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageTwelve(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            turkishMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(188));
            saveLan(StringTable.Strings.LoPYl0RoTG(188));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageThirteen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            polishMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(140));
            saveLan(StringTable.Strings.LoPYl0RoTG(140));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoOpClickOne(object sender, EventArgs e)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearPlaceholderText(object sender, EventArgs e)
        {
            // Clears the box only when it still shows the Labels[46] placeholder, so text the user
            // typed is kept. The colour changes to black for real input.
            if (UrlTextBox.Text == Labels[46])
            {
                UrlTextBox.Text = "";
                UrlTextBox.ForeColor = Color.Black;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoOpClickTwo(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestorePlaceholderText(object sender, EventArgs e)
        {
            // When the box is left empty, the placeholder and grey colour come back. Any other
            // text keeps black, including text equal to the placeholder that the user typed.
            if (UrlTextBox.Text == "")
            {
                UrlTextBox.Text = Labels[46];
                UrlTextBox.ForeColor = Color.Gray;
                return;
            }
            UrlTextBox.ForeColor = Color.Black;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterInputKeys(object sender, KeyPressEventArgs e)
        {
            // Only ASCII letters, digits, '.' and backspace (8) pass through. Setting Handled to
            // true drops every other character, including other control characters, spaces and
            // non-ASCII letters.
            if (((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')) ||
                 ((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == 8) || e.KeyChar == '.')//'\b'为退格键
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion Lang and options

        #region Control
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutControls()
        {
            // The form cannot be made smaller than 827 by 613. Every offset below assumes at least
            // that size.
            if (Width < 827)
            {
                Width = 827;
            }
            if (Height < 613)
            {
                Height = 613;
            }

            // Horizontal positions hang off the right edge. At the minimum width of 827,
            // FirstActionButton.Left is 753, FileList.Width is 800 and BrowseButton.Left is 579.
            FirstActionButton.Left = Width - 74;
            FileList.Width = Width - 27;
            UrlTextBox.Width = Width - 15 - UrlTextBox.Left;
            BrowseButton.Left = Width - 248;
            BrowseButton.Top = Height - 95;
            ConversionProgress.Top = Height - 38;
            // The vertical chain works upward from the progress bar, so the order of these
            // assignments matters. At height 613, ConversionProgress.Top is 575, StatusLabel.Top
            // is 555, UrlTextBox.Top is 480, FormatLabel.Top is 460 and ComboResolution.Top is
            // 427.
            StatusLabel.Top = ConversionProgress.Top - 20;
            OutputFolderLabel.Top = StatusLabel.Top - 33;
            OutputFolderBox.Top = StatusLabel.Top - 36;
            ButtonCancel.Top = BrowseButton.Top;
            // Chained assignment gives all three controls the same Top, StatusLabel.Top - 73,
            // which is 482 at the minimum height.
            durationLabel.Top = mergeCheckBox.Top = overwriteCheckBox.Top = StatusLabel.Top - 73;
            UrlTextBox.Top = StatusLabel.Top - 75;
            CheckOption.Top = StatusLabel.Top - 65;
            CustomSizeLabel.Top = FormatLabel.Top = CheckOption.Top - 30;
            CustomWidthBox.Top = CustomHeightBox.Top = ClipLengthBox.Top = FormatLabel.Top - 3;
            SeekBeforeInputCheck.Top = QualityLabel.Top = SiteLabel.Top = FormatLabel.Top - 30;
            ComboResolution.Top = ComboQuality.Top = QualityLabel.Top - 3;

            // The list fills the space above the option rows. At the minimum height, 427 - 160
            // gives FileList.Height 267, so this must run after ComboResolution.Top is set.
            FileList.Height = ComboResolution.Top - 160;
            ButtonCancel.Left = BrowseButton.Left - 90;
            // These widths depend on lefts computed just before. At width 827, ButtonCancel.Left
            // is 489, OutputFolderBox.Width is 351 and ConversionProgress.Width is 550.
            OutputFolderBox.Width = ButtonCancel.Left - 138;
            ConversionProgress.Width = BrowseButton.Left - 29;
            
            // Right-aligns the busy indicator with the progress bar's right edge and places it 28
            // pixels above the bar.
            BusyIndicator.Left = ConversionProgress.Left + ConversionProgress.Width - BusyIndicator.Width;
            BusyIndicator.Top = ConversionProgress.Top - 28;
            // The first column takes all but 105 pixels of the list width, leaving room for the
            // extension column. That is 695 at the minimum width.
            FileList.Columns[0].Width = FileList.Width - 105;

            // Centres the drop hint within the list's current size. Integer division truncates odd
            // remainders.
            DropHintLabel.Left = (FileList.Width - DropHintLabel.Width) / 2;
            DropHintLabel.Top = (FileList.Height - DropHintLabel.Height) / 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormResize(object sender, EventArgs e)
        {
            // Every resize reapplies the whole layout, and LayoutControls itself enforces the
            // minimum size.
            LayoutControls();
        }
        #endregion Control        

        #endregion Label8Main Func

        #region draginto listview1
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileDragLeave(object sender, DragEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileDragOverIgnored(object sender, DragEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFileDrop(object sender, DragEventArgs e)
        {
            // The cast expects the FileDrop format, which HandleFileDragEnter checks before
            // allowing a copy effect.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            //遍历选中的文件到节目列表
            int count = FileList.Items.Count;
            for (int i = 0; i < files.Length; i++)
            {
                //添加文件到播放列表
                FileList.Items.Add(files[i]);
                // Same index tracking as in Open: count points at the row just appended, and its
                // second column gets the upper-cased extension.
                FileList.Items[count].SubItems.Add(Path.GetExtension(files[i]).ToUpper());
                count++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFileDragEnter(object sender, DragEventArgs e)
        {
            DropHintLabel.Visible = false;
            // Only file drops get the Copy effect. Other data leaves Effect unchanged, so the drag
            // does not show as a copy.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
        #endregion draginto listview1

        #region Lang more
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageFourteen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            czechMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(16));
            saveLan(StringTable.Strings.LoPYl0RoTG(16));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageFifteen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            arabicMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(0));
            saveLan(StringTable.Strings.LoPYl0RoTG(0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageSixteen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            languageSixteenMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(24));
            saveLan(StringTable.Strings.LoPYl0RoTG(24));
        }
        #endregion Lang more

        #region Compatible100%
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleCompatibleMode(object sender, EventArgs e)
        {
            // The menu check mark and compatibleMode are flipped together, so the flag always
            // matches what the menu shows.
            if(recentFilesMenuItem.Checked)
            {
                recentFilesMenuItem.Checked = false;
                compatibleMode = false;
            }
            else
            {
                recentFilesMenuItem.Checked = true;
                compatibleMode = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleCompatibleModeSecondary(object sender, EventArgs e)
        {
            // Same toggle as ToggleCompatibleMode, for a second menu entry.
            if (recentFilesMenuItem.Checked)
            {
                recentFilesMenuItem.Checked = false;
                compatibleMode = false;
            }
            else
            {
                recentFilesMenuItem.Checked = true;
                compatibleMode = true;
            }
        }
        #endregion Compatible-soft

        #region unused
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoOpClickThree(object sender, EventArgs e)
        {
            
        }
        #endregion unused

        #region Lang last
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageSeventeen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            finnishMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(92));
            saveLan(StringTable.Strings.LoPYl0RoTG(92));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguageEighteen(object sender, EventArgs e)
        {
            allItemUncheck();//全部设置未选中
            finnishMenuItem.Checked = true;
            updateLan(StringTable.Strings.LoPYl0RoTG(108));
            saveLan(StringTable.Strings.LoPYl0RoTG(108));
        }
        #endregion Lang last

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KillConflictingProcessesAndLog(object sender, EventArgs e)
        {
            // Every running process is checked against three process names from the table. Each
            // match is ended with Kill, and a failing Kill is not caught here.
            foreach (Process p in Process.GetProcesses())
            {
                if (StringTable.Strings.LoPYl0RoTG(3630) == p.ProcessName)
                {
                    p.Kill();
                }
                if (StringTable.Strings.LoPYl0RoTG(3644) == p.ProcessName)
                {
                    p.Kill();
                }
                if (StringTable.Strings.LoPYl0RoTG(3652) == p.ProcessName)
                {
                    p.Kill();
                }
            }

            
            //writelog
            if (LogMenuItem.Checked)
            {
                // The log folder is created on first use, so the file open below has a directory
                // to write into.
                if (!Directory.Exists(StringTable.Strings.LoPYl0RoTG(780)))
                {
                    Directory.CreateDirectory(StringTable.Strings.LoPYl0RoTG(780));
                }
                // A new file is opened with Create and an existing one with Append. Both branches
                // write the same single line.
                if (!File.Exists(StringTable.Strings.LoPYl0RoTG(822)))
                {
                    FileStream fs = new FileStream(StringTable.Strings.LoPYl0RoTG(822), FileMode.Create);   //指定要写入的文件路径
                    StreamWriter sw = new StreamWriter(fs);   //创建写入流对象
                    // Each entry is a prefix, the local time in the current culture's default
                    // format, a separator and currentInputFile.
                    sw.WriteLine(StringTable.Strings.LoPYl0RoTG(880) + DateTime.Now.ToString() + StringTable.Strings.LoPYl0RoTG(3670) + currentInputFile);  //调用write方法写入字符串
                    sw.Close();   //关闭对象
                    fs.Close();   //关闭资源
                }
                else
                {
                    FileStream fs = new FileStream(StringTable.Strings.LoPYl0RoTG(822), FileMode.Append);
                    StreamWriter sw = new StreamWriter(fs);
                    sw.WriteLine(StringTable.Strings.LoPYl0RoTG(880) + DateTime.Now.ToString() + StringTable.Strings.LoPYl0RoTG(3670) + currentInputFile);
                    sw.Close();   //关闭对象
                    fs.Close();   //关闭资源
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleLoggingOption(object sender, EventArgs e)
        {
            // Flips the check mark that KillConflictingProcessesAndLog reads to decide whether to
            // write a log line.
            if(LogMenuItem.Checked)
            {
                LogMenuItem.Checked = false;
            }
            else
            {
                LogMenuItem.Checked = true;
            }
        }
    }
    #endregion Form1
}
