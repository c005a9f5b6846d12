using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void LauncherStartsBigUpdateFromItsOwnFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "launcher-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string mark = Path.Combine(dir, "mark.txt");
        string launcher = Path.Combine(dir, "点我修复.exe");
        string built = Path.GetDirectoryName(new System.Uri(typeof(LauncherTests).Assembly.CodeBase).LocalPath);
        File.Copy(Path.Combine(built, "点我修复.exe"), launcher);

        // A small BigUpdate.exe that leaves a mark when it runs.
        var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, "BigUpdate.exe") };
        string source = "class P { static void Main() { System.IO.File.WriteAllText(@\"" + mark + "\", \"started\"); } }";
        var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
        Assert.False(result.Errors.HasErrors);

        var start = new ProcessStartInfo("mono", "\"" + launcher + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetTempPath() };
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var process = Process.Start(start))
            Assert.True(process.WaitForExit(30000));
        for (int i = 0; i < 100 && !File.Exists(mark); i++)
            System.Threading.Thread.Sleep(200);
        Assert.Equal("started", File.ReadAllText(mark));
        Directory.Delete(dir, true);
    }
}
