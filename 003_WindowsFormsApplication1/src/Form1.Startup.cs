/*
 * Sets up Form1 on load and handles several of its events. On load it shows all controls, centres
 * the drop hint over the file list, and reads a registration marker and a saved output folder from
 * files under the user's application data folder. It also stops any processes with a fixed name,
 * creates the video dialog and fills the format combo. Dropped files go into the list with their
 * upper-cased extension as a second column. The menu handlers switch and save the interface
 * language, and a delay timer starts the conversion once.
 */
using CCWin;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
	public partial class Form1 : Skin_VS
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowVideoDialog(object sender, EventArgs e)
		{
			// The repeated DoEvents calls let queued messages such as repaints run before the
			// modal dialog blocks; frmV is created in OnFormLoad2.
			Application.DoEvents();
			Application.DoEvents();
			Application.DoEvents();
			Application.DoEvents();
			Application.DoEvents();
			frmV.ShowDialog(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateCustomSizeFields(object sender, EventArgs e)
		{
			// Only the last quality entry enables the custom width and height boxes; any other
			// entry disables and clears them.
			if (ComboQuality.SelectedIndex == ComboQuality.Items.Count - 1)
			{
				CustomWidthBox.Enabled = true;
				CustomHeightBox.Enabled = true;
				CustomWidthBox.Text = "x";
				CustomHeightBox.Text = "c";
			}
			else
			{
				CustomWidthBox.Enabled = false;
				CustomHeightBox.Enabled = false;
				CustomWidthBox.Text = "";
				CustomHeightBox.Text = "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFileListDragDrop(object sender, DragEventArgs e)
		{
			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
			// The index starts at the list's current count, so each added row gets its extension
			// column; with two existing rows, the first dropped file is row 2. Path.GetExtension
			// keeps the dot, so "a.mp4" gives ".MP4".
			int count = FileList.Items.Count;
			for (int i = 0; i < array.Length; i++)
			{
				FileList.Items.Add(array[i]);
				FileList.Items[count].SubItems.Add(Path.GetExtension(array[i]).ToUpper());
				count++;
			}
			DropPicture.Visible = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFileListDragEnter(object sender, DragEventArgs e)
		{
			DropHintLabel.Visible = false;
			// Copy is offered only for file drops; for other data the effect is left unchanged.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void allShow()
		{
			FileList.Visible = true;
			DropHintLabel.Visible = true;
			FileCountLabel.Visible = true;
			FormatLabel.Visible = true;
			ClipLengthBox.Visible = true;
			ComboResolution.Visible = true;
			QualityLabel.Visible = true;
			SiteLabel.Visible = true;
			SeekBeforeInputCheck.Visible = true;
			ComboQuality.Visible = true;
			OutputFolderLabel.Visible = true;
			ConversionProgress.Visible = true;
			StatusLabel.Visible = true;
			ButtonCancel.Visible = true;
			BrowseButton.Visible = true;
			OutputFolderBox.Visible = true;
			ButtonMoveUp.Visible = true;
			ButtonClearList.Visible = true;
			ButtonRemoveFile.Visible = true;
			ButtonAbout.Visible = true;
			ButtonSettings.Visible = true;
			ButtonAddFile.Visible = true;
			FirstActionButton.Visible = true;
			CheckOption.Visible = true;
			CustomSizeLabel.Visible = true;
			CustomWidthBox.Visible = true;
			CustomHeightBox.Visible = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormLoad2(object sender, EventArgs e)
		{
			RefreshTimer.Enabled = false;
			allShow();
			DropHintLabel.BackColor = Color.Transparent;
			// Parenting the label to FileList makes Left and Top relative to the list; a 400-wide
			// list and a 100-wide label give Left 150.
			DropHintLabel.Parent = FileList;
			DropHintLabel.Left = (FileList.Width - DropHintLabel.Width) / 2;
			DropHintLabel.Top = (FileList.Height - DropHintLabel.Height) / 2;
			UrlTextBox.ForeColor = Color.Gray;
			if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\rpc\\hjrmr.xml"))
			{
				StreamReader streamReader = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\rpc\\hjrmr.xml");
				string text = "";
				// Every pass sets text to null, so only the first line is compared. A match marks
				// the copy registered, hides ButtonStart and drops the trial suffix from the
				// title. Any other line, or an empty file whose first ReadLine is null, selects
				// the trial state.
				while (text != null)
				{
					text = streamReader.ReadLine();
					if (text == "7c256aada4d824bf938ac4f663896931")
					{
						zhuce = true;
						ButtonStart.Visible = false;
						base.Text = "MP4视频合并器";
						if (curLan == "us")
						{
							base.Text = "MP4 VideoCombiner";
						}
						text = null;
						continue;
					}
					zhuce = false;
					ButtonStart.Visible = true;
					if (curLan != "us")
					{
						base.Text = "MP4视频合并器-试用版";
					}
					else
					{
						base.Text = "MP4 VideoCombiner-TRY";
					}
					text = null;
				}
				streamReader.Close();
			}
			else
			{
				zhuce = false;
				ButtonStart.Visible = true;
				if (curLan != "us")
				{
					base.Text = "MP4视频合并器-试用版";
				}
				else
				{
					base.Text = "MP4 VideoCombiner-TRY";
				}
			}
			if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\rpc\\hjrmr.ini"))
			{
				StreamReader streamReader2 = File.OpenText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\rpc\\hjrmr.ini");
				// Only the first line of the ini file is used as the output folder.
				string text2 = streamReader2.ReadLine();
				streamReader2.Close();
				OutputFolderBox.Text = text2;
			}
			// A trailing backslash is added, so "C:\out" becomes "C:\out\"; an empty box stays
			// empty.
			if (OutputFolderBox.Text.Length > 0 && OutputFolderBox.Text.Substring(OutputFolderBox.Text.Length - 1, 1) != "\\")
			{
				OutputFolderBox.Text += "\\";
			}
			try
			{
				Process[] processesByName = Process.GetProcessesByName("cmd-greaterynew");
				for (int i = 0; i < processesByName.Length; i++)
				{
					processesByName[i].Kill();
				}
			}
			catch
			{
			}
			frmV = new frmVideo();
			ComboResolution.Items.Add("MP4");
			ComboResolution.Items.Add("MOV");
			// Index 0 selects MP4 as the default format.
			ComboResolution.SelectedIndex = 0;
			LayoutControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEmptyHandler(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnChineseMenuClick(object sender, EventArgs e)
		{
			allItemUncheck();
			ChineseMenuItem.Checked = true;
			// The Chinese menu item uses the "tw" code; updateLan applies it and saveLan stores
			// it.
			updateLan("tw");
			saveLan("tw");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDelayTimerTick(object sender, EventArgs e)
		{
			// The timer is disabled before the call so the conversion starts only once per enable.
			DelayTimer.Enabled = false;
			ConvertButton_Click(this, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEnglishMenuClick(object sender, EventArgs e)
		{
			allItemUncheck();
			EnglishMenuItem.Checked = true;
			updateLan("us");
			saveLan("us");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// NivheAGOcL is released only on an explicit dispose, before the base class disposes.
			if (disposing && NivheAGOcL != null)
			{
				NivheAGOcL.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
