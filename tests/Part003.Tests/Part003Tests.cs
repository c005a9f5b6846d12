using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using WindowsFormsApplication1;
using Xunit;

// Form1's controls and handlers are private: they are reached by reflection, as the designer wires them.
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static T Get<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, Any).GetValue(o);
    }

    public static void Call(object o, string name, params object[] args)
    {
        o.GetType().GetMethod(name, Any).Invoke(o, args);
    }

    public static string[] Rows(Form1 form)
    {
        return Get<ListView>(form, "FileList").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
    }

    // Starts the form as Program.Main does and waits for its second load step (RefreshTimer).
    public static Form1 Start()
    {
        var form = new Form1();
        form.Show();
        Pump(() => Get<ComboBox>(form, "ComboResolution").Items.Count > 0);
        return form;
    }

    public static void Pump(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Drops files as a file manager does: onto the drop picture, or onto the list once it shows.
    public static void Drop(Form1 form, string handler, params string[] files)
    {
        Call(form, handler, form, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
    }

    // Answers each message box the form shows with Cancel, as a user would, and keeps "caption|text".
    public static List<string> AnswerMessageBoxes()
    {
        var seen = new List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += delegate
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                seen.Add(box.Text + "|" + box.GetType().GetField("msgbox_text", Any).GetValue(box));
                box.DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
        return seen;
    }

    public static string Run(string program, string arguments)
    {
        var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}

public class FormTests
{
    static readonly string[] Shipped = File.ReadAllLines(Path.Combine(ProjectDir(), "003_WindowsFormsApplication1/src/lang.txt"));

    static string ProjectDir()
    {
        string dir = Path.GetDirectoryName(new Uri(typeof(FormTests).Assembly.CodeBase).LocalPath);
        return Path.GetFullPath(Path.Combine(dir, "../../../.."));
    }

    [Fact]
    public void StartsWithTheShippedTextsAndTheFormats()
    {
        using (Form1 form = Ui.Start())
        {
            Assert.Equal(Shipped[20], Ui.Get<Button>(form, "BrowseButton").Text);
            Assert.Equal(Shipped[48], Ui.Get<CheckBox>(form, "CheckOption").Text);
            Label folder = Ui.Get<Label>(form, "OutputFolderLabel");
            Assert.True(folder.Visible);
            Assert.Equal(Shipped[18], folder.Text);
            Assert.Equal(Shipped[0], Ui.Get<ToolStripMenuItem>(form, "fileMenuItem").Text);
            Assert.Equal(Shipped[10], Ui.Get<ToolStripMenuItem>(form, "englishLanguageMenuItem").Text);
            Assert.Equal(new object[] { "MP4", "MOV" }, Ui.Get<ComboBox>(form, "ComboResolution").Items.Cast<object>());
            Assert.Equal(Shipped[49], Ui.Get<ComboBox>(form, "ComboQuality").Text);
            Assert.Equal(Shipped[33], Ui.Get<ComboBox>(form, "ClipLengthBox").Text);
        }
    }

    [Fact]
    public void DroppedClipsAreListedWithTheirType()
    {
        using (Form1 form = Ui.Start())
        {
            Ui.Drop(form, "OnFileListDragDrop", "/v/a.mp4", "/v/b.mov");
            Assert.False(Ui.Get<PictureBox>(form, "DropPicture").Visible);
            Ui.Drop(form, "HandleFileDrop", "/v/c.Mkv");
            Assert.Equal(new[] { "/v/a.mp4 .MP4", "/v/b.mov .MOV", "/v/c.Mkv .MKV" }, Ui.Rows(form));
        }
    }

    [Fact]
    public void ClipsAreMovedUpAndDownRemovedAndCleared()
    {
        using (Form1 form = Ui.Start())
        {
            Ui.Drop(form, "OnFileListDragDrop", "/v/a.mp4", "/v/b.mp4", "/v/c.mp4", "/v/d.mp4");
            ListView list = Ui.Get<ListView>(form, "FileList");
            list.Items[2].Selected = true;
            list.Items[3].Selected = true;
            Ui.Get<Button>(form, "ButtonAbout").PerformClick();
            Assert.Equal(new[] { "a", "c", "d", "b" }, Ui.Rows(form).Select(r => r.Substring(3, 1)));
            list.Items[2].Selected = false;
            Ui.Get<Button>(form, "ButtonSettings").PerformClick();
            Assert.Equal(new[] { "a", "d", "c", "b" }, Ui.Rows(form).Select(r => r.Substring(3, 1)));
            Ui.Get<Button>(form, "ButtonClearList").PerformClick();
            Assert.Equal(new[] { "a", "d", "b" }, Ui.Rows(form).Select(r => r.Substring(3, 1)));
            Ui.Get<Button>(form, "ButtonRemoveFile").PerformClick();
            Assert.Empty(Ui.Rows(form));
            // Two clips apart, the lower one next to the last: it goes to the bottom.
            Ui.Drop(form, "OnFileListDragDrop", "/v/a.mp4", "/v/b.mp4", "/v/c.mp4", "/v/d.mp4", "/v/e.mp4");
            list.Items[0].Selected = true;
            list.Items[3].Selected = true;
            Ui.Get<Button>(form, "ButtonSettings").PerformClick();
            Assert.Equal(new[] { "b", "c", "a", "e", "d" }, Ui.Rows(form).Select(r => r.Substring(3, 1)));
        }
    }

    [Fact]
    public void FewerThanTwoClipsGiveTheMessageAndNoRun()
    {
        using (Form1 form = Ui.Start())
        {
            Ui.Drop(form, "OnFileListDragDrop", "/v/a.mp4");
            List<string> boxes = Ui.AnswerMessageBoxes();
            Ui.Get<Button>(form, "BrowseButton").PerformClick();
            Assert.Equal(new[] { Shipped[1] + "|" + Shipped[46] }, boxes);
            Assert.True(Ui.Get<Button>(form, "BrowseButton").Enabled);
        }
    }
}

public class OutputParsingTests
{
    static void Feed(Form1 form, string handler, params string[] lines)
    {
        foreach (string line in lines)
        {
            var args = (DataReceivedEventArgs)Activator.CreateInstance(typeof(DataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { line }, null);
            Ui.Call(form, handler, null, args);
        }
    }

    [Fact]
    public void ProbeLinesGiveLengthFrameSizesAndAudio()
    {
        using (var form = new Form1())
        {
            Form1.probMode = "length";
            Form1.videoLength = 0;
            Feed(form, "ParseProbeOutput", "N/A", null);
            Assert.Equal(1, Form1.videoLength);
            Form1.videoLength = 0;
            Feed(form, "ParseProbeOutput", "2.500000", "isom", "512", null);
            Assert.Equal(2.5, Form1.videoLength);

            form.resetValues();
            Feed(form, "ParseProbeOutput", "160", "120", null);
            Form1.probMode = "width";
            Feed(form, "ParseProbeOutput", "96", "128", null);
            Assert.Equal(new[] { 160, 120, 128, 96, 96, 128, 120, 160 }, new[] { Form1.maxWidth, Form1.maxWidth_height, Form1.maxHeight, Form1.maxHeight_width, Form1.minWidth, Form1.minWidth_height, Form1.minHeight, Form1.minHeight_width });

            Form1.probMode = "stream";
            Form1.hasStream = false;
            Feed(form, "ParseProbeOutput", (string)null);
            Assert.False(Form1.hasStream);
            Feed(form, "ParseProbeOutput", "1", "aac", null);
            Assert.True(Form1.hasStream);
        }
    }

    [Fact]
    public void EncoderTimeGivesTheProgressOfTheSummedLength()
    {
        using (var form = new Form1())
        {
            ProgressBar bar = Ui.Get<ProgressBar>(form, "ConversionProgress");
            Form1.totalLength = 4;
            Feed(form, "ParseEncoderProgress", "frame=   75 fps=0.0 q=28.0 size=      0kB time=00:00:03.01 bitrate=   0.1kbits/s speed=6.02x");
            Assert.Equal(75, bar.Value);
            Feed(form, "ParseEncoderProgress", "  Duration: 00:00:02.00, start: 0.000000, bitrate: 117 kb/s", null);
            Assert.Equal(75, bar.Value);
            Feed(form, "ParseEncoderProgress", "size=38kB time=00:00:04.02 bitrate=77.4kbits/s");
            Assert.Equal(100, bar.Value);
        }
    }
}

public class MergeTests
{
    // The form runs ffmpeg.exe and ffprobe.exe from Application.StartupPath, the folder of the program
    // that was started, so each merge runs in a child mono started from this folder, which holds the
    // links. Like the README's start it runs without MONO_IOMAP.
    static void InProgramFolder(string method)
    {
        string dir = Path.GetDirectoryName(new Uri(typeof(MergeTests).Assembly.CodeBase).LocalPath);
        string host = Path.Combine(dir, "Part003.Host.exe");
        if (!File.Exists(host))
        {
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = host };
            string source = "class Host { static void Main(string[] a) { System.Reflection.Assembly.LoadFrom(a[0]).GetType(a[1]).GetMethod(a[2]).Invoke(null, null); } }";
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors.HasErrors);
        }
        var start = new ProcessStartInfo("mono", "\"" + host + "\" \"" + Path.Combine(dir, "Part003.Tests.dll") + "\" MergeJobs " + method)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.EnvironmentVariables.Remove("MONO_IOMAP");
        using (var process = Process.Start(start))
        {
            var errors = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(180000));
            Assert.True(process.ExitCode == 0, output + errors.Result);
        }
    }

    [Fact]
    public void MergesAllAtOnceIntoMp4()
    {
        InProgramFolder(nameof(MergeJobs.MergeAllAtOnce));
    }

    [Fact]
    public void MergesPairwiseIntoMov()
    {
        InProgramFolder(nameof(MergeJobs.MergePairwise));
    }
}

// What each merge test runs in its child process.
public static class MergeJobs
{
    public static void MergeAllAtOnce()
    {
        Merge(true, "MP4");
    }

    public static void MergePairwise()
    {
        Merge(false, "MOV");
    }

    // Three clips made with ffmpeg's lavfi sources: 2 s with sound, 1 s of another size without
    // sound, 1 s with sound.
    static void Merge(bool allAtOnce, string format)
    {
        string dir = Path.Combine(Path.GetTempPath(), "clips-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        // The program's settings (AppData) go there too, as "config\SyroDex_Video_Combiner" and alike.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir + "/config");
        string[] clips = { dir + "/a.mp4", dir + "/b.mp4", dir + "/c.mp4" };
        Ui.Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=2 -f lavfi -i sine=duration=2 -shortest " + clips[0]);
        Ui.Run("ffmpeg", "-v error -f lavfi -i testsrc=size=96x128:rate=25:duration=1 " + clips[1]);
        Ui.Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=1 -f lavfi -i sine=duration=1 -shortest " + clips[2]);

        using (Form1 form = Ui.Start())
        {
            Ui.Drop(form, "OnFileListDragDrop", clips);
            Ui.Get<TextBox>(form, "OutputFolderBox").Text = dir + "/out\\";
            Ui.Get<CheckBox>(form, "CheckOption").Checked = allAtOnce;
            Ui.Get<ComboBox>(form, "ComboResolution").SelectedItem = format;
            List<string> boxes = Ui.AnswerMessageBoxes();
            Ui.Get<Button>(form, "BrowseButton").PerformClick();

            // The code joins folder and name with a backslash, which is part of the file name here.
            string output = dir + "/out\\Video_Combiner." + format.ToLower();
            string probe = Ui.Run("ffprobe", "-v error -show_entries format=duration:stream=codec_name,width,height -of default=nw=1 \"" + output + "\"");
            Assert.Contains("codec_name=h264", probe);
            Assert.Contains("codec_name=aac", probe);
            Assert.Contains("width=160\nheight=120", probe);
            double length = double.Parse(probe.Split('\n').First(l => l.StartsWith("duration=")).Substring(9), CultureInfo.InvariantCulture);
            Assert.InRange(length, 3.9, 4.2);
            // Unregistered: the prompt comes before and after the run.
            string prompt = Form1.Labels[34] + "|" + Form1.Labels[42];
            Assert.Equal(new[] { prompt, prompt }, boxes);
            Assert.Equal(allAtOnce ? 3 : 0, Ui.Rows(form).Length);
            if (!allAtOnce)
            {
                // Probing drops a file that holds no clip, and one clip can't be paired.
                File.WriteAllText(dir + "/d.mp4", "no clip");
                Ui.Drop(form, "OnFileListDragDrop", clips[0], dir + "/d.mp4");
                boxes.Clear();
                Ui.Get<Button>(form, "BrowseButton").PerformClick();
                Assert.Equal(new[] { Form1.Labels[1] + "|" + Form1.Labels[46] }, boxes);
                Assert.True(Ui.Get<Button>(form, "BrowseButton").Enabled);
            }
        }
        Directory.Delete(dir, true);
    }
}
