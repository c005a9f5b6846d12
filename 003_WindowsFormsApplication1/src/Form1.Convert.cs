/*
 * Combines the clips in FileList into one video by running ffprobe and ffmpeg from the application
 * folder on background threads, while the UI thread pumps events until each thread ends. The click
 * handler first probes every clip's duration and drops clips that report none. It then probes each
 * clip's size, duration and audio and builds a filter graph that scales all clips to one target
 * size and concatenates their video and audio. With CheckOption on, all clips go through a single
 * ffmpeg run; otherwise clips are merged two at a time, each result replacing the first list entry
 * until one entry remains. Values pass to RunProbe and RunEncoder through shared fields such as
 * probMode, probeArg, sArg, videoLength and hasStream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
	public partial class Form1 : CCWin.Skin_VS
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConvertButton_Click(object sender, EventArgs e)
		{
			// Combining needs at least two clips, so a shorter list ends the click with a message
			// before any state is touched.
			if(FileList.Items.Count<2)
            {
                MessageBox.Show(this, Form1.Labels[46], Form1.Labels[1]);
                return;
            }

            // The prompt appears only on the first click while zhuce is false, because first is
            // cleared here. OK opens frmReg and ends the click without converting; Cancel goes on
            // to convert.
            if (zhuce == false && first == true)
            {
                first = false;
                if (MessageBox.Show(Form1.Labels[42], Form1.Labels[34], MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    frmReg f = new frmReg();
                    f.ShowDialog();

                    return;
                }
            }

            // Resets the size and length fields that the probes fill, so values from an earlier
            // run cannot leak into this one. 1024x768 stays the target size only if the size
            // switch below matches no case.
            totalLength = 0;
            iWidth = 1024;
            iHeight = 768;
            maxWidth = 0;
            maxWidth_height = 0;
            minWidth = 0;
            minWidth_height = 0;
            maxHeight = 0;
            maxHeight_width = 0;
            minHeight = 0;
            minHeight_width = 0;
            probMode = "get_video_size";
            videoLength = 0;
            totalLength = 0;
            thisWH = false;
            thisWidth = 0;

            string outWH = "";
            // Controls are disabled for the whole run; both the end of the run and the catch
            // re-enable them.
            allDisabled();
            BusyIndicator.Visible = true;
            StopMenuItem.Visible = true;

            try
            {
            string formtitle = this.Text;
            int i = 0;

            ConversionProgress.Maximum=FileList.Items.Count;
            if (!Directory.Exists(OutputFolderBox.Text))
            {
                Directory.CreateDirectory(OutputFolderBox.Text);
            }

            if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner"))
            {
                Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner");
            }

            // A trailing backslash is removed here and added back before the output name is built,
            // so the folder text ends in exactly one backslash at that point.
            if(OutputFolderBox.Text.Substring(OutputFolderBox.Text.Length-1,1)=="\\")
            {
                OutputFolderBox.Text = OutputFolderBox.Text.Substring(0, OutputFolderBox.Text.Length - 1);
                Directory.CreateDirectory(OutputFolderBox.Text);
            }

            ConversionProgress.Value = i;
            StatusLabel.Text = Labels[22] + " : " + i + "/" + ConversionProgress.Maximum + "";
            this.Text = formtitle + " - " + Labels[22];
            currentInputFile = FileList.Items[i].Text;

            // When logging is on, a timestamped line naming the first clip in the list is written
            // to Log.txt in the application data folder. The file is created if missing and
            // appended to otherwise.
            if (LogMenuItem.Checked)
            {
                if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner"))
                {
                    Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner");
                }
                if (File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt") == false)
                {
                    FileStream fs = new FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt", FileMode.Create);
                    StreamWriter w = new StreamWriter(fs);
                    w.WriteLine("[" + System.DateTime.Now.ToString() + "] " + currentInputFile);
                    w.Close();
                    fs.Close();
                }
                else
                {
                    FileStream fs = new FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt", FileMode.Append);
                    StreamWriter w = new StreamWriter(fs);
                    w.WriteLine("[" + System.DateTime.Now.ToString() + "] " + currentInputFile);
                    w.Close();
                    fs.Close();
                }
            }

            EncoderPath = Application.StartupPath.ToString() + "\\ffmpeg.exe";

            // With CheckOption off, -y lets ffmpeg overwrite the numbered intermediate files that
            // the pairwise passes reuse.
            if (CheckOption.Checked)
            {
                sArg = "";
            }
            else
            {
                sArg = "-y";
            }

            string combine = "";
            string audio = "";

            // First pass over the list: each clip's duration is probed so that unusable clips can
            // be dropped before the filter graph is built.
            while (i < FileList.Items.Count)
            {
                this.StatusLabel.Text = Form1.Labels[58] + " - " + (i + 1).ToString();
                    videoLength = 0;
                    probeFn = Application.StartupPath.ToString() + "\\ffprobe.exe";
                    probMode = "length";
                    probeArg = " -select_streams v:0 -show_entries stream=duration \"" + FileList.Items[i].Text + "\"";
                    Thread pt0 = new Thread(new ThreadStart(RunProbe));
                    pt0.Start();
                    // Waits for the probe thread while pumping messages, so the window still
                    // repaints. videoLength is read only after the thread has ended.
                    while (pt0.IsAlive == true)
                    {
                        Application.DoEvents();
                        Application.DoEvents();
                        Application.DoEvents();
                    }

                    // A clip whose probe yields no positive length is removed and i is not
                    // advanced, so the next clip, now shifted into slot i, is probed next. For
                    // example, if clip 1 of [a, b, c] fails, the list becomes [a, c] and index 1
                    // now refers to c.
                    if (videoLength <= 0)
                    {
                        FileList.Items.RemoveAt(i);
                    }
                    else
                    {
                        totalLength = totalLength + videoLength;
                        ConversionProgress.Maximum = FileList.Items.Count;
                        if (i <= ConversionProgress.Maximum)
                        {
                            ConversionProgress.Value = i;
                        }
                        Application.DoEvents();
                        i++;
                    }

            }
            Application.DoEvents();

            // Probing may have dropped clips. The pairwise passes need two, so fewer left gives
            // the same message as at the start, through the catch below.
            if (!CheckOption.Checked && FileList.Items.Count < 2)
            {
                throw new Exception(Form1.Labels[46]);
            }

            // CheckOption on feeds every clip into one concat. Off, each pass takes only the first
            // two entries, the earlier result and the next clip.
            int iC = FileList.Items.Count;

            if(CheckOption.Checked==false)
            {
                iC = 2;
            }

            string outfile;
            string outext;
            bool combinedAtOnce = false;

                do
                {

                    // Builds, for clips 0 to iC-1, the -i inputs, the per-clip filter chains in
                    // combine and the concat input pairs in audio.
                    for (i = 0; i < iC; i++)
                    {
                        this.StatusLabel.Text = Form1.Labels[59] + " - " + (i + 1).ToString();
                        ConversionProgress.Maximum = FileList.Items.Count;
                        if (i < ConversionProgress.Maximum)
                        {
                            ConversionProgress.Value = i + 1;
                        }
                        

                        // For each clip, probe its size, then its duration, then whether it has
                        // audio. The size probe feeds the max/min fields used by the size switch
                        // below; the duration gives a clip without audio its length of silence.
                        probMode = "width";
                        probeFn = Application.StartupPath.ToString() + "\\ffprobe.exe";
                        probeArg = " -select_streams v:0 -show_entries stream=width,height \"" + FileList.Items[i].Text + "\"";
                        Thread pt = new Thread(new ThreadStart(RunProbe));
                        pt.Start();
                        while (pt.IsAlive == true)
                        {
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                        }

                        videoLength = 0;
                        probMode = "length";
                        probeFn = Application.StartupPath.ToString() + "\\ffprobe.exe";
                        probeArg = " -select_streams v:0 -show_format -show_entries format=duration \"" + FileList.Items[i].Text + "\"";
                        pt = new Thread(new ThreadStart(RunProbe));
                        pt.Start();
                        while (pt.IsAlive == true)
                        {
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                        }
                        
                        hasStream = false;

                        probMode = "stream";
                        probeFn = Application.StartupPath.ToString() + "\\ffprobe.exe";
                        probeArg = " -show_streams -select_streams a -loglevel error \"" + FileList.Items[i].Text + "\"";
                        pt = new Thread(new ThreadStart(RunProbe));
                        pt.Start();
                        while (pt.IsAlive == true)
                        {
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                            Application.DoEvents();
                        }



                        sArg = sArg + " -i \"" + FileList.Items[i].Text + "\"";
                        // While zhuce is false, two drawtext overlays are appended to every clip's
                        // chain and shown from second 5 to second 10. They use iWidth and iHeight
                        // as they stand now; on the first pass that is 1024x768, which gives font
                        // size 341 and y = 384.
                        if (zhuce == false)
                        {
                            String mySkinPath;
                            mySkinPath = Application.StartupPath;
                            // Escapes the path for the filter graph: backslashes are doubled and
                            // each colon gets an escaped backslash in front. For example, C:\App
                            // becomes C\\:\\App.
                            mySkinPath = mySkinPath.Replace("\\", "\\\\");
                            mySkinPath = mySkinPath.Replace(":", "\\\\:");

                            outWH = ",drawtext=fontsize=" + Convert.ToInt32((iWidth / 3)) + ":fontcolor=white:box=1:boxcolor=black@0.6:boxborderw=5:x=(w-text_w)/2:y=" + Convert.ToInt32((iHeight / 2)) +
                            ":fontfile='" + mySkinPath + "\\\\skin\\\\blue\\\\font\\\\times.ttf':text='SyroDex Video Combiner':enable='between(t,5,10)',drawtext=fontsize=" + Convert.ToInt32((iWidth / 30)) +
                            ":fontcolor=white:box=1:boxcolor=black@0.6:boxborderw=5:x=(w-text_w)/2:y=(h-text_h)/2:text='www.syrodex.example':enable='between(t,5,10)'";
                        }

                        // Both chains use two placeholders that are replaced by the target width
                        // and height after the size switch. For clip 0 at 1280x720 with the option
                        // checked, the result is
                        // [0:v]scale=1280:720,setsar=1,setpts=PTS-STARTPTS[v0]; setpts restarts
                        // each clip's timestamps at zero before concat.
                        if (!SeekBeforeInputCheck.Checked)
                        {
                            combine = combine + "" +
                                "[" + i + ":v]scale=――:——,crop=――:——,setpts=PTS-STARTPTS,scale=――:——,setsar=1" + outWH + "[v" + i + "];";
                        }
                        else
                        {
                            combine = combine + "" +
                                "[" + i + ":v]scale=――:——,setsar=1,setpts=PTS-STARTPTS" + outWH + "[v" + i + "];";
                        }
                        // The audio string lists each clip's video and audio labels in order, such
                        // as [v0][0:a][v1][a1], which is the input order that concat expects.
                        if (hasStream)
                        {
                            audio = audio + "[v" + i + "][" + i + ":a]";
                        }
                        else
                        {
                            // A clip without audio is paired with silence as long as the clip.
                            combine = combine + "anullsrc,atrim=duration=" + videoLength + "[a" + i + "];";
                            audio = audio + "[v" + i + "][a" + i + "]";
                        }
                    }

                // Picks the target size from the probed extremes. An index outside 0 to 11, such
                // as -1 when nothing is selected, matches no case and leaves the previous iWidth
                // and iHeight in place.
                int iWidthHeight = ComboQuality.SelectedIndex;
                switch (iWidthHeight)
                {
                    case 0: // By max width
                        Form1.iWidth = Form1.maxWidth;
                        Form1.iHeight = Form1.maxWidth_height;
                        break;
                    case 1: // By max height
                        Form1.iWidth = Form1.maxHeight_width;
                        Form1.iHeight = Form1.maxHeight;
                        break;
                    case 2: // by max width and height
                        Form1.iWidth = Form1.maxWidth;
                        Form1.iHeight = Form1.maxHeight;
                        break;
                    case 3: // by min width
                        Form1.iWidth = Form1.minWidth;
                        Form1.iHeight = Form1.minWidth_height;
                        break;
                    case 4: // by min height
                        Form1.iWidth = Form1.minHeight_width;
                        Form1.iHeight = Form1.minHeight;
                        break;
                    case 5: // by min width and height
                        Form1.iWidth = Form1.minWidth;
                        Form1.iHeight = Form1.minHeight;
                        break;
                    case 6: // 16:9
                        Form1.iWidth = Form1.maxWidth;
                            // The products are integer divisions, so the value is already whole
                            // before Math.Floor. With maxWidth 1920 this gives 1080, case 7 gives
                            // 1536, and case 8 gives 3413 - 2 = 3411.
                            Form1.iHeight = Convert.ToInt32(Math.Floor(Convert.ToDecimal(maxWidth * 9 / 16)));
                            break;
                    case 7:
                        Form1.iWidth = Form1.maxWidth;
                        Form1.iHeight = Convert.ToInt32(Math.Floor(Convert.ToDecimal(maxWidth * 4 / 5)));
                        break;
                    case 8:
                        Form1.iWidth = Form1.maxWidth;
                        Form1.iHeight = Convert.ToInt32(Math.Floor(Convert.ToDecimal(maxWidth * 16 / 9))) - 2;
                        break;
                    case 9:
                        Form1.iWidth = Form1.maxWidth;
                        Form1.iHeight = Form1.maxWidth;
                        break;
                    case 10:
                        Form1.iWidth = Form1.maxHeight;
                        Form1.iHeight = Form1.maxHeight;
                        break;
                    case 11: // set width by user
                        // Non-numeric text throws, and the outer catch ends the run with a message.
                        // Values below 1 fall back to 1280x720.
                        Form1.iWidth = Convert.ToInt32(CustomWidthBox.Text);
                        Form1.iHeight = Convert.ToInt32(CustomHeightBox.Text);
                        if (Form1.iWidth < 1)
                        {
                            Form1.iWidth = 1280;
                        }
                        if (Form1.iHeight < 1)
                        {
                            Form1.iHeight = 720;
                        }
                        break;
                }


                // Replaces the width and height placeholders in every chain at once; this must run
                // after the switch, because the chains are built before the size is known.
                combine = combine.Replace("――", Form1.iWidth.ToString());
                combine = combine.Replace("——", Form1.iHeight.ToString());

                sArg = sArg + " -filter_complex \"";


                if (OutputFolderBox.Text.Substring(OutputFolderBox.Text.Length - 1, 1) != "\\")
                {
                    OutputFolderBox.Text = OutputFolderBox.Text + "\\";
                }

                // Output naming: with CheckOption off and 4 clips, the passes write
                // Video_Combiner4, then Video_Combiner3, and the last pass, with two entries,
                // writes plain Video_Combiner.
                outfile = OutputFolderBox.Text + "Video_Combiner";

                if (!CheckOption.Checked)
                {
                    outfile = OutputFolderBox.Text + "Video_Combiner" + FileList.Items.Count;

                    if(FileList.Items.Count==2)
                    {
                        outfile = OutputFolderBox.Text + "Video_Combiner";
                    }

                }

                outext = "." + ComboResolution.Text.ToLower();

                int ckf = 1;
                if (CheckOption.Checked)
                {
                    // With CheckOption on, the name is never overwritten: if Video_Combiner
                    // exists, Video_Combiner1 is tried next, then Video_Combiner2, and so on.
                    while (File.Exists(outfile + outext) == true)
                    {
                        outfile = OutputFolderBox.Text + "Video_Combiner" + ckf.ToString();
                        ckf++;
                    }
                }

                string sizeChangeTo = "";
                // Entry 0 adds no bitrate option. Any other entry is parsed as kbit/s, so "2000"
                // adds -b:v 2000k; text that is not a number throws and ends in the catch.
                if (ClipLengthBox.SelectedIndex != 0)
                {
                    if (Convert.ToInt32(ClipLengthBox.Text) > 0)
                    {
                        sizeChangeTo = "  -b:v " + Convert.ToInt32(ClipLengthBox.Text) + "k";
                    }
                    else
                    {
                        sizeChangeTo = "";
                    }

                }



                // MP4 and MOV name the codecs and container explicitly; other extensions leave
                // ffmpeg to choose from the file name. concat=n=iC takes iC video/audio pairs and
                // yields [ov] and [oa], which become the output streams.
                if (ComboResolution.Text == "MP4")
                {
                    sArg = sArg + combine + audio + "concat=n=" + (iC + "").ToString() + ":v=1:a=1[ov][oa]\" -map \"[ov]\" -map \"[oa]\" " + sizeChangeTo + " -vcodec libx264 -max_muxing_queue_size 1024 -acodec aac -f mp4  \"" + outfile + outext + "\"";
                }
                else if (ComboResolution.Text == "MOV")
                {
                    sArg = sArg + combine + audio + "concat=n=" + (iC + "").ToString() + ":v=1:a=1[ov][oa]\" -map \"[ov]\" -map \"[oa]\" " + sizeChangeTo + " -vcodec libx264  -max_muxing_queue_size 1024  -acodec aac -f mov \"" + outfile + outext + "\"";
                }
                else
                {
                    sArg = sArg + combine + audio + "concat=n=" + (iC + "").ToString() + ":v=1:a=1[ov][oa]\" -map \"[ov]\" -map \"[oa]\" " + sizeChangeTo + "\"" + outfile + outext + "\"";
                }

                // RunEncoder reads the finished sArg; the loop waits for it the same way as for
                // the probes.
                Thread thrd = new Thread(new ThreadStart(RunEncoder));

                thrd.Start();
                while (thrd.IsAlive == true)
                {
                    Application.DoEvents();
                    Application.DoEvents();
                    Application.DoEvents();
                    Application.DoEvents();
                    Application.DoEvents();
                    Application.DoEvents();
                }

                // One combined run is all that CheckOption needs, so the pass loop is left here
                // and the list is kept.
                if (CheckOption.Checked)
                {
                    combinedAtOnce = true;
                    break;
                }

                    // The first entry now stands for the merged result and the second entry is
                    // removed. The file named with the count plus 2 is the previous pass's output,
                    // now merged into this one, so it is deleted; a failed delete is ignored.
                    FileList.Items[0].Text = OutputFolderBox.Text + "Video_Combiner" + FileList.Items.Count + outext;
                    FileList.Items.RemoveAt(1);

                    if (File.Exists(OutputFolderBox.Text + "Video_Combiner" + (FileList.Items.Count + 2) + outext))
                    {
                        try
                        {
                            File.Delete(OutputFolderBox.Text + "Video_Combiner" + (FileList.Items.Count + 2) + outext);
                        }
                        catch
                        {

                        }
                    }

                    // The argument and graph strings are reset so that the next pass builds them
                    // from scratch.
                    if (CheckOption.Checked)
                    {
                        sArg = "";
                    }
                    else
                    {
                        sArg = "-y";
                    }

                    combine = "";
                    audio = "";

                } while (FileList.Items.Count > 1);

                if (!combinedAtOnce)
                {
                    this.FileList.Items.Clear();
                }

            allEnabled();
            resetValues();

            StatusLabel.Text = Labels[28]; 
            this.Text = formtitle;
            ConversionProgress.Value = ConversionProgress.Maximum;
            BusyIndicator.Visible = false;

            // With CheckOption on, an output of 10240 bytes or less turns the option off, starts
            // DelayTimer and returns early, so the folder is not opened, nothing is logged and
            // there is no prompt. A missing file falls through to the normal finish.
            if (CheckOption.Checked)
            {
                try
                {
                    FileInfo fi = new FileInfo(outfile + outext);
                    if (fi.Length <= 1024 * 10)
                    {
                        CheckOption.Checked = false;
                        DelayTimer.Enabled = true;
                        return;
                    }
                }
                catch
                {

                }
            }

            try
            {
                // Opens the output folder in the shell; a failure is ignored.
                Process.Start(OutputFolderBox.Text);
            }
            catch
            {

            }          

            if (LogMenuItem.Checked)
            {
                
                if (!Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner"))
                {
                    Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner");
                }
                if (File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt") == false)
                {
                    FileStream fs = new FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt", FileMode.Create);
                    StreamWriter w = new StreamWriter(fs);
                    w.WriteLine("[" + System.DateTime.Now.ToString() + "] Combined " + currentInputFile);
                    w.Close();
                    fs.Close();
                }
                else
                {
                    FileStream fs = new FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\Log.txt", FileMode.Append);
                    StreamWriter w = new StreamWriter(fs);
                    w.WriteLine("[" + System.DateTime.Now.ToString() + "] Combined " + currentInputFile);
                    w.Close();
                    fs.Close();
                }
            }

            // While zhuce is false, the same offer as at the start appears after every run, not
            // just the first.
            if (zhuce == false)
            { 
                if (MessageBox.Show(Form1.Labels[42], Form1.Labels[34], MessageBoxButtons.OKCancel) == DialogResult.OK)
                { 
                    frmReg f = new frmReg();
                    f.ShowDialog();
                }
            }

            if (LogMenuItem.Checked)
            {
                MessageBox.Show("Log file has been saved as Log.txt in AppData folder.");
            }
            }
            catch (Exception ex)
            {
                // A failed run, such as an empty output folder or a non-numeric custom size, gives
                // back the controls and shows why.
                allEnabled();
                BusyIndicator.Visible = false;
                MessageBox.Show(this, ex.Message, Form1.Labels[1]);
            }
        }

		/// <summary>
		/// An empty handler; raising it has no effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NoOpHandler(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Removes entries from the front until the list is empty; any exception stops the loop
		/// silently.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClearListButton_Click(object sender, EventArgs e)
		{
			try{
           while(this.FileList.Items.Count>0)
            {
                this.FileList.Items.RemoveAt(0);
            }
  }
            catch
            {
            }
		}
        

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void IdleHandler(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Frees the logo image and its picture box when the form closes; an error, such as a
		/// missing image, is ignored so that closing goes on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisposeLogoOnClose(object sender, FormClosingEventArgs e)
		{
			try{
            LogoPicture.Image.Dispose();
            LogoPicture.Dispose();
  }
            catch
            {

            }
		}

		/// <summary>
		/// Stores the chosen folder with a trailing backslash and saves it as the only line of
		/// setting1.ini in the application data folder, replacing that file. A failed write leaves
		/// the text box set; cancelling the dialog changes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BrowseOutputFolder_Click(object sender, EventArgs e)
		{
			try{
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                if (fd.SelectedPath.LastIndexOf("\\") == fd.SelectedPath.Length - 1)
                {
                    OutputFolderBox.Text = fd.SelectedPath;
                }
                else
                {
                    OutputFolderBox.Text = fd.SelectedPath + "\\";
                }
                try
                {
                    StreamWriter sw = new StreamWriter(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SyroDex_Video_Combiner\\setting1.ini");
                    sw.WriteLine(OutputFolderBox.Text);
                    sw.Close();
                }
                catch
                {
                }
            }
  }
            catch
            {
            }
		}
	}
}
