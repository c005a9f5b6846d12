using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LControl;

// The host's part of a FileBrowser: it subclasses the control to feed it folders and files from the disk.
// Start: xvfb-run -a env MONO_IOMAP=all mono FileBrowserExample.exe <folder> [extension ...]
class LocalBrowser : FileBrowser
{
    public LocalBrowser(string root) { RootText = Path.GetFileName(root); RootPath = root; }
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
}

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        var form = new Form { Text = "FileBrowser", Width = 700, Height = 480 };
        var browser = new LocalBrowser(Path.GetFullPath(args.Length > 0 ? args[0] : "."));
        browser.Dock = DockStyle.Fill;
        browser.SetFilter(args.Skip(1).ToList());
        browser.SetType(1);
        browser.EventClickOK += path => { Console.WriteLine(path); form.Close(); };
        form.Controls.Add(browser);
        Application.Run(form);
    }
}
