/*
 * Runs the main form's startup, its file-list helpers and the two external-process calls behind a
 * conversion. RunProbe starts probeFn and sends every output line to ParseProbeOutput, which uses
 * probMode as a small state machine to record the duration, the width and height extremes or
 * whether a stream exists. RunEncoder starts EncoderPath with sArg and sends every line to
 * ParseEncoderProgress, which turns the time= value into a percentage of totalLength for the
 * status label and progress bar. Both calls block their caller until the process exits.
 * resetValues is needed before a width/height probe series, because zeros mean "not yet seen" and
 * probMode must start at width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace WindowsFormsApplication1
{
    public partial class Form1 : CCWin.Skin_VS
    {
        #region 窗体加载

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void OnFormLoad(object e, EventArgs l)
        {
            DropPicture.AllowDrop = true;

            // Tips stay up for 5000 ms and appear or reappear after 20 ms.
            toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 20;
            toolTip1.ReshowDelay = 20;
            // 默认启用该提示框
            toolTip1.ShowAlways = true;

            //初始化任务栏调度控件
            BusyIndicator.Visible = false;
            
            // Labels must exist before anything indexes it, such as the Labels[22] text in
            // ParseEncoderProgress; valid indexes are 0 to 60.
            Labels = new string[61];

            // The language choice is kept under the roaming AppData folder, and only the first
            // line of the file is read as the language code.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Video Editor\Language File\lang.txt"))
            {
                StreamReader sr = File.OpenText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Video Editor\Language File\lang.txt");
                String file = sr.ReadLine();
                // The reader is closed before updateLan runs, so the file handle is released even
                // if updateLan fails.
                sr.Close();

                updateLan(file);
            }
            else
            {
                // With no saved choice, the UI starts in en-US.
                updateLan("en-US");
            }

            DropPicture.Location = new Point(6 , 73 );
            DropPicture.Visible = true ;

            RefreshTimer.Enabled = true;
        }

        #endregion

        #region 方法定义

        /// <summary>
        /// 获取指定行的文本。
        /// </summary>
        /// <param name="itemIndex">行索引。</param>
        public string getLVItem(int itemIndex)
        {
            // An index outside 0..Count-1 makes the Items indexer throw rather than return null.
            return FileList.Items[itemIndex].Text;
        }

        /// <summary>
        /// 获取文件个数。
        /// </summary>
        /// <returns>文件个数</returns>
        public int getLVItemCount()
        {
            return FileList.Items.Count;
        }



        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="e"></param>
        /// <param name="l"></param>
        private void OnExitClick(object e, EventArgs l)
        {
            Application.Exit();
        }

        /// <summary>
        /// 打开文件事件。
        /// </summary>
        /// <param name="e">对象。</param>
        /// <param name="l">参数。</param>
        private void OnOpenMenuClick(object e, EventArgs l)
        {

            //隐藏拖拽提示区域
            DropPicture.Visible = false;

            HandleOpenClick(this, l);
        }

        /// <summary>
        /// 判断字符串中是否含中文字符
        /// </summary>
        /// <param name="strInput">输入字符串</param>
        /// <returns>true：含中文，false：没有中文</returns>
        public static bool CheckExistUnicode(string strInput)
        {
            // A null input throws here; an empty one returns false before any encoding work.
            int iLengthOld = strInput.Length;
            if (iLengthOld == 0)
            {
                return false;
            }
            // Compares the character count with the byte count in the system's default code page.
            // Example: "ab" gives 2 chars and 2 bytes, so false; on a double-byte code page "中文"
            // gives 2 chars and 4 bytes, so true.
            int iLengthNew = System.Text.Encoding.Default.GetBytes(strInput).Length;
            if (iLengthOld != iLengthNew)//包含unicode
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="e"></param>
        /// <param name="l"></param>
        private void HandleOpenClick(object e, EventArgs l)
        {
            Open();
        }

        /// <summary>
        /// 删除文件。
        /// </summary>
        /// <param name="e">对象。</param>
        /// <param name="l">参数。</param>
        private void OnRemoveSelectedClick(object e, EventArgs l)
        {
            // Only the selected rows are removed; unselected rows keep their order.
            if (FileList.Items.Count > 0)
            {
                foreach (ListViewItem info in FileList.SelectedItems)
                {
                    FileList.Items.Remove(info);
                }
            }
        }

        /// <summary>
        /// 转换调用程序捕获输出内容事件。
        /// </summary>
        /// <param name="e">对象。</param>
        /// <param name="l">参数。</param>
        private void ParseEncoderProgress(object e, DataReceivedEventArgs l)
        {
            try
            {
                // DataReceived handlers run on a worker thread, and turning off this check lets
                // them set StatusLabel and ConversionProgress directly without an
                // InvalidOperationException.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                string data = l.Data;

                string t = "";

                //14:55:01
                if (data == null || data == "")
                {
                    // Data is null when the stream closes, and blank lines carry no progress.
                    return;
                }
                else
                {
                    // Copies the characters after the last "time=" up to the next space. Example:
                    // "frame=9 time=00:01:30.00 bitrate=1k" yields "00:01:30.00".
                    for (int i = data.LastIndexOf("time=") + 5; i < data.Length; i++)
                    {
                        if (data.Substring(i, 1) != " ")
                        {
                            t += data.Substring(i, 1);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Hours and minutes must be integers and seconds may be fractional; a line
                    // that does not split into three convertible parts throws, and the catch drops
                    // it.
                    string[] times = t.Split(':');
                    // The time after "time=" is divided by totalLength; seconds may have a
                    // fraction, such as "01.50". Example: 00:01:30 against a total of 180 gives 50.
                    decimal tt = (decimal)(((Convert.ToInt32(times[0]) * 3600) + (Convert.ToInt32(times[1]) * 60) + Convert.ToDouble(times[2])) / totalLength * 100);

                    // Capping at 100 keeps Value within Maximum, because a ProgressBar throws when
                    // Value is above its Maximum.
                    if (tt >= 100)
                    {
                        tt = 100;
                        StatusLabel.Text = Labels[22] + " 100%";
                    }
                    else
                    {
                        // Shows two decimals. Example: 33.3333 is shown as "33.33%".
                        StatusLabel.Text = Labels[22] + " " + Math.Round(tt, 2).ToString() + "%";
                    }

                    ConversionProgress.Maximum = 100;
                    // The cast truncates, so 49.9 shows as 49 on the bar while the label reads
                    // 49.9%.
                    ConversionProgress.Value = (int)tt;
                }
            }
            catch
            {
                // Any line that can't be parsed is dropped, leaving the label and bar at their
                // last values.
                return;
            }
        }

        /// <summary>
        /// 转换调用程序发送探测视频捕获输出内容事件。
        /// </summary>
        /// <param name="e">对象。</param>
        /// <param name="l">参数。</param>
        private void ParseProbeOutput(object e, DataReceivedEventArgs l)
        {
            try
            {
                // Same cross-thread setting as ParseEncoderProgress, because these lines also
                // arrive on a worker thread.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                int i = 0;

                double l2 = 0;

                #region 探测模式为长度

                // Only the first positive duration is kept; any later line returns at once.
                if (probMode == "length")
                {
                    if (videoLength > 0)
                    {
                        return;
                    }

                    if (l.Data.ToString() == "N/A")
                    {
                        videoLength = 1;
                    }

                    // Lines that are not numbers, such as error text from the redirected error
                    // stream, throw here and are ignored.
                    l2 = Convert.ToDouble(l.Data);
                    if (l2 <= 0)
                    {
                        return;
                    }

                    if (videoLength <= 0)
                    {
                        videoLength = l2;
                    }

                    return;
                }

                #endregion

                #region 探测模式为视频宽度

                else if (probMode == "width")
                {
                    // Each probe prints a width line followed by a height line, so a positive
                    // width switches the state to height for the next line.
                    i = Convert.ToInt32(l.Data);
                    if (i <= 0)
                    {
                        return;
                    }
                    else
                    {
                        // The width is remembered so the height line that follows it in the same
                        // probe can be paired with it.
                        thisWidth = i;
                        // probMode stays at height after this; only resetValues sets it back to
                        // width.
                        probMode = "height";
                    }


                    //最大宽度
                    if (maxWidth == 0)
                    {
                        // Zero means no width has been seen yet. A new extreme width gets -1 as
                        // its paired height, so the height line that follows fills it in. Example:
                        // widths 1280 then 640 leave maxWidth 1280 and minWidth 640, each paired
                        // with its own height.
                        maxWidth = i;
                        maxWidth_height = -1;
                    }
                    else if (maxWidth < i)
                    {
                        maxWidth = i;
                        maxWidth_height = -1;
                    }

                    //最小宽度
                    if (minWidth == 0)
                    {
                        minWidth = i;
                        minWidth_height = -1;
                    }
                    else if (minWidth > i)
                    {
                        minWidth = i;
                        minWidth_height = -1;
                    }
                }//end-width

                #endregion

                #region 探测模式为视频高度

                else if (probMode == "height")
                {
                    // Non-positive heights are skipped, so the -1 markers stay until a valid
                    // height arrives.
                    i = Convert.ToInt32(l.Data);
                    if (i <= 0)
                    {
                        return;
                    }

                    // Fills the height of any width that was just recorded as a new extreme.
                    if (minWidth_height == -1)
                    {
                        minWidth_height = i;
                    }
                    if (maxWidth_height == -1)
                    {
                        maxWidth_height = i;
                    }

                    //高度
                    //最大高度
                    if (maxHeight == 0)
                    {
                        // Heights are tracked like widths, but each stores the current thisWidth
                        // as its partner directly, since the width line has already arrived.
                        maxHeight = i;
                        maxHeight_width = thisWidth;
                    }
                    else if (maxHeight < i)
                    {
                        maxHeight = i;
                        maxHeight_width = thisWidth;
                    }

                    //最小高度
                    if (minHeight == 0)
                    {
                        minHeight = i;
                        minHeight_width = thisWidth;
                    }
                    else if (minHeight > i)
                    {
                        minHeight = i;
                        minHeight_width = thisWidth;
                    }
                }

                #endregion

                #region 探测模式为是否存在视频流

                else if (probMode == "stream")
                {
                    // hasStream latches: after the first non-null line, later lines, including the
                    // closing null, can't clear it.
                    if (hasStream)
                    {
                        return;
                    }

                    // Data is null only when the stream closes, so hasStream stays false when the
                    // probe printed nothing on that stream.
                    if (l.Data == null)
                    {
                        hasStream = false;
                    }
                    else
                    { 
                        hasStream = true; 
                    }

                    
                }
                #endregion

                // Lets the form handle pending messages; length mode and rejected values return
                // before this line.
                Application.DoEvents();
            }
            catch
            {
                // Bad or unexpected lines are dropped and leave the recorded values as they were.
                return;
            }
        }

        /// <summary>
        /// 界面禁用
        /// </summary>
        public void allDisabled()
        {
            // allEnabled switches this same set of controls back on, so a control added to one
            // method belongs in the other too.
            ClipLengthBox.Enabled = false;
            ComboResolution.Enabled = false;
            ComboQuality.Enabled = false;
            ButtonMoveUp.Enabled = false;
            ButtonClearList.Enabled = false;
            ButtonRemoveFile.Enabled = false;
            ButtonAbout.Enabled = false;
            ButtonSettings.Enabled = false;
            BrowseButton.Enabled = false;
            ButtonAddFile.Enabled = false;
            ButtonStart.Enabled = false;
            ButtonCancel.Enabled = false;
            CheckOption.Enabled = false;

            MenuItemOpen.Enabled = false;
            MenuItemSave.Enabled = false;
            MenuItemAbout.Enabled = false;
            MenuItemTools.Enabled = false;
            MenuItemLanguage.Enabled = false;
        }

        /// <summary>
        /// 界面启用
        /// </summary>
        public void allEnabled()
        {
            ClipLengthBox.Enabled = true;
            CheckOption.Enabled = true;
            ComboResolution.Enabled = true;
            ComboQuality.Enabled = true;
            ButtonMoveUp.Enabled = true;
            ButtonClearList.Enabled = true;
            ButtonRemoveFile.Enabled = true;
            ButtonAddFile.Enabled = true;
            ButtonStart.Enabled = true;
            ButtonAbout.Enabled = true;
            ButtonSettings.Enabled = true;
            BrowseButton.Enabled = true;
            ButtonCancel.Enabled = true;

            MenuItemOpen.Enabled = true;
            MenuItemSave.Enabled = true;
            MenuItemAbout.Enabled = true;
            MenuItemTools.Enabled = true;
            MenuItemLanguage.Enabled = true;
        }

        /// <summary>
        /// 调用转换程序
        /// </summary>
        private void RunEncoder()
        {
            // Both streams feed ParseEncoderProgress, so a time= line is read whichever stream
            // carries it.
            Process process = new Process();
            process.StartInfo.FileName = EncoderPath;
            process.StartInfo.Arguments = sArg;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.EnableRaisingEvents = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.RedirectStandardError = true;
            process.OutputDataReceived += new DataReceivedEventHandler(ParseEncoderProgress);
            process.ErrorDataReceived += new DataReceivedEventHandler(ParseEncoderProgress);
            process.StartInfo.CreateNoWindow = true;
            // The handlers are attached before Start, and the Begin*ReadLine calls must follow
            // Start, because they throw on a process that has not started.
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Blocks the calling thread; with no timeout it also waits for the redirected streams
            // to finish, so every line reaches the handler before this returns.
            process.WaitForExit();
        }

        /// <summary>
        /// 发送探测命令
        /// </summary>
        private void RunProbe()
        {
            Process process = new Process();
            process.StartInfo.FileName = probeFn;
            // The fixed options limit logging to errors and print bare values without keys, one
            // per line, which is the form ParseProbeOutput converts. probeArg is joined with no
            // separator, so it must begin with a space.
            process.StartInfo.Arguments = "-v error -of default=nw=1:nk=1" + probeArg;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.EnableRaisingEvents = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.RedirectStandardError = true;
            process.OutputDataReceived += new DataReceivedEventHandler(ParseProbeOutput);
            process.ErrorDataReceived += new DataReceivedEventHandler(ParseProbeOutput);
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();
        }

        /// <summary>
        /// 打印请求字符串
        /// </summary>
        private void PrintFile()
        {
            // Uses the shell's "print" verb on printFileName, so the file's registered print
            // handler does the work.
            Process.Start(new ProcessStartInfo(printFileName) { Verb = "print", Arguments = "this is argument...", CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden });
        }


        /// <summary>
        /// 设置下拉框宽度
        /// </summary>
        /// <param name="e"></param>
        private void AdjustDropDownWidth(object e)
        {
            Graphics g = null;
            Font font = null;

            try
            {
                ComboBox senderComboBox = null;
                // Works for a plain ComboBox or the ComboBox inside a ToolStripComboBox; any other
                // sender leaves things unchanged.
                if (e is ComboBox)
                    senderComboBox = (ComboBox)e;
                else
                {
                    if (e is ToolStripComboBox)
                    {
                        senderComboBox = ((ToolStripComboBox)e).ComboBox;
                    }
                    else
                        return;
                }

                // Starting from the control's own width keeps the drop-down from ever being
                // narrower than the box.
                int width = senderComboBox.Width;
                g = senderComboBox.CreateGraphics();
                font = senderComboBox.Font;

                //检查items中最大的宽度  
                int vertScrollBarWidth =
                 (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                 ? SystemInformation.VerticalScrollBarWidth : 0;

                // The scrollbar width is added only when the list has more items than
                // MaxDropDownItems and so will scroll. Example: box 120, widest item 150, 12 items
                // against 8 shown, scrollbar 17 gives 167.
                int newWidth;
                foreach (object s in senderComboBox.Items)
                {
                    if (s != null)
                    {
                        newWidth = (int)g.MeasureString(s.ToString().Trim(), font).Width
                         + vertScrollBarWidth;
                        if (width < newWidth)
                        {
                            width = newWidth;
                        }
                    }
                }
                // If measuring throws, the catch returns before this line and DropDownWidth keeps
                // its old value.
                senderComboBox.DropDownWidth = width;
                return;
            }
            catch
            { return; }
            finally
            {
                // The Graphics from CreateGraphics is disposed on every path, success or
                // exception.
                if (g != null)
                    g.Dispose();
            }

        }

        
        /// <summary>
        /// 重置查询值
        /// </summary>
        public void resetValues()
        {
            // Falls back to a 1024×768 size before any probe result is known.
            iWidth = 1024;
            iHeight = 768;

            // Zero is the "not yet seen" value that ParseProbeOutput checks for, so all extremes
            // and their partners must be cleared before a new series.
            maxWidth = 0;
            maxWidth_height = 0;
            minWidth = 0;
            minWidth_height = 0;
            maxHeight = 0;
            maxHeight_width = 0;
            minHeight = 0;
            minHeight_width = 0;

            // The first line of the next probe is read as a width.
            probMode = "width";

            thisWH = false;

            thisWidth = 0;

            hasStream = false;
        }


        #endregion
        

    }
}
