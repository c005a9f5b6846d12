using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LControl;
using Xunit;

// The host's part: a FileBrowser over a local folder, as a program subclasses it.
class LocalBrowser : FileBrowser
{
    public LocalBrowser(string root) { RootText = "root"; RootPath = root; }
    protected override void GetDrives(out LDriveInfo[] di) { di = new LDriveInfo[0]; }
    protected override void GetDirectionsAndFiles(string path, string filter, out LDirectoryInfo[] dirs, out LFileInfo[] files)
    {
        var dir = new DirectoryInfo(path);
        dirs = dir.GetDirectories().Select(d => new LDirectoryInfo(d)).ToArray();
        files = dir.GetFiles().Select(f => new LFileInfo(f)).ToArray();
    }
    protected override void GetSubDirectorys(string path, out LDirectoryInfo[] dirs)
    {
        dirs = new DirectoryInfo(path).GetDirectories().Select(d => new LDirectoryInfo(d)).ToArray();
    }
    protected override void CreateDirectory(string name) { Directory.CreateDirectory(name); }
    public ToolStripTextBox FilterBox { get { return Filter; } }
    public ToolStripButton UpButton { get { return Btn_Upwards; } }
    public ToolStripButton FilterOptionButton { get { return FilterOption; } }
    public ToolStripButton TreeButton { get { return Open_Folder; } }
}

public class FileBrowserTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "lcontrol-fb-" + Guid.NewGuid().ToString("N"));
    readonly Form form = new Form();

    public FileBrowserTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "sub", "deeper"));
        Directory.CreateDirectory(Path.Combine(root, "other"));
        File.WriteAllBytes(Path.Combine(root, "a.csv"), new byte[10]);
        File.WriteAllBytes(Path.Combine(root, "b.txt"), new byte[3000]);
        File.WriteAllBytes(Path.Combine(root, "c.txt"), new byte[1500]);
        File.WriteAllBytes(Path.Combine(root, "sub", "inner.txt"), new byte[1]);
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(root, true);
    }

    // Disposes the browser shown before: Mono's finalizer thread must not dispose controls.
    LocalBrowser Show(int type, params string[] extensions)
    {
        foreach (Control old in form.Controls.Cast<Control>().ToArray()) old.Dispose();
        var fb = new LocalBrowser(root) { Dock = DockStyle.Fill };
        fb.SetFilter(extensions.ToList());
        fb.SetType(type);
        form.Controls.Add(fb);
        form.Show();
        Application.DoEvents();
        return fb;
    }

    static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

    // Names in the file list, in order, without the desktop entry that heads every listing.
    static string[] Names(FileBrowser fb)
    {
        return Find<ListView>(fb, "FileView").Items.Cast<ListViewItem>().Select(i => i.Name).Where(n => n != "桌面").ToArray();
    }

    // Answers the next modal dialog of type T once it shows.
    static void OnDialog<T>(Action<T> answer) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (dialog == null) return;
            timer.Dispose();
            answer(dialog);
            dialog.AcceptButton.PerformClick();
        };
        timer.Start();
    }

    [Fact]
    public void ListsAndGoesIntoAndUpFolders()
    {
        LocalBrowser fb = Show(1);
        Assert.Equal(new[] { "a.csv", "b.txt", "c.txt", "other", "sub" }, Names(fb));
        Assert.False(fb.UpButton.Enabled);

        fb.CurrentPath = Path.Combine(root, "sub");
        Assert.Equal(new[] { "inner.txt", "deeper" }, Names(fb));
        fb.UpButton.PerformClick();
        Assert.Equal(root, fb.CurrentPath);

        // The folder tree opens below the browser's root and navigates on selection.
        fb.TreeButton.PerformClick();
        TreeView tree = Find<FolderBrowser>(fb, "Folder").Controls.OfType<TreeView>().First();
        tree.Nodes[0].Expand();
        tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "other");
        Assert.Equal(Path.Combine(root, "other"), fb.CurrentPath);

        // A path outside the root is refused and the view stays.
        Assert.Throws<PathNotFoundException>(() => fb.CurrentPath = Path.GetTempPath());
        Assert.Equal(Path.Combine(root, "other"), fb.CurrentPath);
    }

    [Fact]
    public void FiltersByWildcardRegularExpressionAndExtension()
    {
        LocalBrowser fb = Show(1);
        fb.FilterBox.Text = "*.txt";
        fb.RefreshCurrentDirectory();
        Assert.Equal(new[] { "b.txt", "c.txt", "other", "sub" }, Names(fb));
        // The star spans a first 't' that doesn't end the name.
        fb.FilterBox.Text = "*t";
        fb.RefreshCurrentDirectory();
        Assert.Equal(new[] { "b.txt", "c.txt", "other", "sub" }, Names(fb));

        // Regular expression, applied to folders too.
        OnDialog<LControl.Filter>(d =>
        {
            Find<ComboBox>(d, "cbKind").SelectedIndex = 1;
            Find<CheckBox>(d, "cbFileOnly").Checked = false;
        });
        fb.FilterBox.Text = "^[as]";
        fb.FilterOptionButton.PerformClick();
        Assert.Equal(new[] { "a.csv", "sub" }, Names(fb));

        Assert.Equal(new[] { "a.csv", "other", "sub" }, Names(Show(2, ".csv")));
    }

    [Fact]
    public void SortsByTheClickedColumn()
    {
        LocalBrowser fb = Show(1);
        ListView view = Find<ListView>(fb, "FileView");
        MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
        click.Invoke(view, new object[] { new ColumnClickEventArgs(2) });
        Assert.Equal(new[] { "b.txt", "c.txt", "a.csv", "other", "sub" }, Names(fb));
        click.Invoke(view, new object[] { new ColumnClickEventArgs(0) });
        Assert.Equal(new[] { "a.csv", "b.txt", "c.txt", "other", "sub" }, Names(fb));
    }

    [Fact]
    public void HandsTheChosenPathToTheHost()
    {
        var chosen = new List<string>();
        LocalBrowser fb = Show(0);
        fb.EventClickOK += p => chosen.Add(p);
        fb.CurrentPath = Path.Combine(root, "sub");
        Find<Button>(fb, "button1").PerformClick();
        Find<Button>(fb, "button2").PerformClick();
        Assert.Equal(new[] { Path.Combine(root, "sub"), "" }, chosen);

        chosen.Clear();
        fb = Show(1);
        fb.EventClickOK += p => chosen.Add(p);
        ListView view = Find<ListView>(fb, "FileView");
        ListViewItem b = view.Items["b.txt"];
        b.Focused = true;
        b.Selected = true;
        Find<Button>(fb, "button1").PerformClick();
        view.Items["c.txt"].Selected = true;
        Find<Button>(fb, "button1").PerformClick();
        string bPath = Path.Combine(root, "b.txt"), cPath = Path.Combine(root, "c.txt");
        Assert.Equal(new[] { bPath, "\"" + bPath + "\";\"" + cPath + "\";" }, chosen);

        // Save as: the current folder, the typed name and the first extension, joined the Windows way.
        chosen.Clear();
        fb = Show(3, ".txt");
        fb.EventClickOK += p => chosen.Add(p);
        Find<TextBox>(fb, "textBox1").Text = "report";
        Find<Button>(fb, "button1").PerformClick();
        Assert.Equal(new[] { root + "\\report.txt" }, chosen);
    }

    [Fact]
    public void MakesANewFolder()
    {
        LocalBrowser fb = Show(1);
        FolderNameDialog dialog = null;
        OnDialog<FolderNameDialog>(d => { dialog = d; Find<TextBox>(d, "tbName").Text = "made"; });
        var menu = (ToolStripMenuItem)typeof(FileBrowser).GetField("Menu_NewFolder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fb);
        menu.PerformClick();
        dialog.Dispose();
        Assert.True(Directory.Exists(Path.Combine(root, "made")));
        Assert.Contains("made", Names(fb));
    }
}
