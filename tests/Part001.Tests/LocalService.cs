using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A local HTTP service on 127.0.0.1 for the tests: answers each request with Answer(path and
/// query) when Answer is set, else with the next queued reply ("" when none is left), and keeps
/// each request's body and Cookie header.
/// </summary>
public sealed class LocalService : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    public readonly string Url;
    public readonly Queue<string> Replies = new Queue<string>();
    public Func<string, string> Answer;
    public readonly List<string> Bodies = new List<string>();
    public readonly List<string> Cookies = new List<string>();

    public LocalService()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                Bodies.Add(reader.ReadToEnd());
            }
            Cookies.Add(context.Request.Headers["Cookie"]);
            string text = Answer != null ? Answer(context.Request.Url.PathAndQuery) : Replies.Count > 0 ? Replies.Dequeue() : "";
            byte[] reply = Encoding.UTF8.GetBytes(text);
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}

/// <summary>
/// Sends the requests that the code makes to the shop site's fixed https addresses to the
/// LocalService in Target instead, as http://127.0.0.1:port/host/path?query; with no Target they
/// fail at once, so no test reaches the network.
/// </summary>
public sealed class LocalSite : IWebRequestCreate
{
    public static LocalService Target;

    static LocalSite()
    {
        foreach (string host in new[] { "item.taobao.com", "h5api.m.taobao.com", "hws.m.taobao.com" })
        {
            WebRequest.RegisterPrefix("https://" + host + "/", new LocalSite());
        }
    }

    /// <summary>Makes sure the addresses are routed (the static constructor has run).</summary>
    public static void Route(LocalService target)
    {
        Target = target;
    }

    public WebRequest Create(Uri uri)
    {
        LocalService target = Target;
        if (target == null)
        {
            throw new WebException("no shop site in the tests");
        }
        return WebRequest.Create(target.Url + uri.Host + uri.PathAndQuery);
    }
}
