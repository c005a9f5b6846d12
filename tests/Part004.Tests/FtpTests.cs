using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LControl;
using Xunit;

// A vsftpd (Debian package, installed by .ci/run) on 127.0.0.1 and a free high port, serving a temp folder to
// anonymous with the password "secret". port_promiscuous lets PORT name the address FTPClient takes from the
// host name; delay_failed_login=0 makes the 530 arrive within Connect's 1 s read.
public class FtpServer : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "lcontrol-ftp-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;
    readonly Process server;

    public FtpServer()
    {
        Directory.CreateDirectory(Path.Combine(Root, "files", "sub"));
        Directory.CreateDirectory(Path.Combine(Root, "files", "empty"));
        Directory.CreateDirectory(Path.Combine(Root, "chroot"));
        File.WriteAllText(Path.Combine(Root, "files", "hello.txt"), "hello\n");
        File.WriteAllBytes(Path.Combine(Root, "files", "my notes.txt"), new byte[1234]);
        File.WriteAllBytes(Path.Combine(Root, "files", "sub", "inner.bin"), new byte[3000]);
        File.WriteAllText(Path.Combine(Root, "pw"), "secret\n");
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string conf = Path.Combine(Root, "vsftpd.conf");
        File.WriteAllText(conf, string.Join("\n", "listen=YES", "listen_address=127.0.0.1", "listen_port=" + Port,
            "background=NO", "anonymous_enable=YES", "anon_root=" + Path.Combine(Root, "files"),
            "secure_email_list_enable=YES", "email_password_file=" + Path.Combine(Root, "pw"), "delay_failed_login=0",
            "local_enable=NO", "write_enable=NO", "port_enable=YES", "port_promiscuous=YES", "pasv_enable=YES",
            "connect_from_port_20=NO", "seccomp_sandbox=NO", "secure_chroot_dir=" + Path.Combine(Root, "chroot")) + "\n");
        server = Process.Start(new ProcessStartInfo(File.Exists("/usr/sbin/vsftpd") ? "/usr/sbin/vsftpd" : "vsftpd", conf) { UseShellExecute = false });
        for (int i = 0; i < 50; i++)
        {
            try { using (var c = new TcpClient("127.0.0.1", Port)) return; }
            catch (SocketException) { System.Threading.Thread.Sleep(100); }
        }
        throw new Exception("vsftpd did not start");
    }

    public FTPClient Login()
    {
        var ftp = new FTPClient();
        ftp.Connect("127.0.0.1", Port, "anonymous", "secret");
        return ftp;
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
        Directory.Delete(Root, true);
    }
}

public class FtpTests : IClassFixture<FtpServer>
{
    readonly FtpServer server;
    public FtpTests(FtpServer server) { this.server = server; }

    [Theory]
    [InlineData(FTPDataTransMode.Pasv)]
    [InlineData(FTPDataTransMode.Port)]
    public void ListsFoldersInBothDataModes(FTPDataTransMode mode)
    {
        FTPClient ftp = server.Login();
        ftp.DataTransMode = mode;
        FTPFileInfoCollections list = ftp.LIST("/");
        var items = Enumerable.Range(0, list.Length).Select(i => list[i]).ToDictionary(f => f.Name);
        Assert.Equal(new[] { "empty", "hello.txt", "my notes.txt", "sub" }, items.Keys.OrderBy(k => k, StringComparer.Ordinal));
        Assert.Equal(6, items["hello.txt"].Size);
        Assert.Equal(1234, items["my notes.txt"].Size);
        Assert.False(items["my notes.txt"].IsDirectory);
        Assert.True(items["sub"].IsDirectory);

        ftp.CWD("sub");
        list = ftp.LIST("");
        Assert.Equal(1, list.Length);
        Assert.Equal("inner.bin", list[0].Name);
        Assert.Equal(3000, list[0].Size);
        ftp.Close();
    }

    [Fact]
    public void LoginAndCommandErrorsThrow()
    {
        Assert.Throws<FTPLoginFailedException>(() => new FTPClient().Connect("127.0.0.1", server.Port, "anonymous", "wrong"));
        Assert.Throws<FTPClientException>(() => new FTPClient().Connect("127.0.0.1", server.Port, "", "secret"));

        FTPClient ftp = server.Login();
        Assert.Throws<FTPStatusException>(() => ftp.CWD("/missing"));
        // An empty folder gives no listing lines, which GetFileInfo reports as an error.
        Assert.Throws<FTPNoFileInfoException>(() => ftp.LIST("/empty"));
        ftp.Close();
    }
}
