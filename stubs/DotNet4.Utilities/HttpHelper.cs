/*
 * Stand-in for the outside HTTP helper library DotNet4.Utilities (HttpHelper, HttpItem,
 * HttpResult, ResultType), with only the members that 001_DraroRo calls. GetHtml really sends the
 * request with HttpWebRequest: method, cookie, referer, user agent, content type, timeouts,
 * redirects, proxy and, for POST, the post data; it returns the body as text in Html, decoded by
 * the response's charset (UTF-8 when none is given) and lower-cased when IsToLower is set.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DotNet4.Utilities
{
    public enum ResultType
    {
        String
    }

    public class HttpItem
    {
        public string URL { get; set; }
        public string Method { get; set; } = "GET";
        public string Cookie { get; set; }
        public string Referer { get; set; }
        public string Postdata { get; set; }
        public string UserAgent { get; set; }
        public string ContentType { get; set; }
        public string ProxyIp { get; set; }
        public int Timeout { get; set; } = 100000;
        public int ReadWriteTimeout { get; set; } = 30000;
        public bool IsToLower { get; set; }
        public bool Allowautoredirect { get; set; }
        public ResultType ResultType { get; set; }
    }

    public class HttpResult
    {
        public string Html { get; set; }
    }

    public class HttpHelper
    {
        public HttpResult GetHtml(HttpItem item)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.URL);
            request.Method = string.IsNullOrEmpty(item.Method) ? "GET" : item.Method.ToUpperInvariant();
            request.Timeout = item.Timeout;
            request.ReadWriteTimeout = item.ReadWriteTimeout;
            request.AllowAutoRedirect = item.Allowautoredirect;
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            if (!string.IsNullOrEmpty(item.UserAgent)) request.UserAgent = item.UserAgent;
            if (!string.IsNullOrEmpty(item.ContentType)) request.ContentType = item.ContentType;
            if (!string.IsNullOrEmpty(item.Referer)) request.Referer = item.Referer;
            if (!string.IsNullOrEmpty(item.Cookie)) request.Headers[HttpRequestHeader.Cookie] = item.Cookie;
            if (!string.IsNullOrEmpty(item.ProxyIp)) request.Proxy = new WebProxy(item.ProxyIp);
            if (request.Method == "POST" && !string.IsNullOrEmpty(item.Postdata))
            {
                byte[] data = Encoding.UTF8.GetBytes(item.Postdata);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream body = new MemoryStream())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    stream.CopyTo(body);
                }
                string html = GetEncoding(response.ContentType).GetString(body.ToArray());
                return new HttpResult { Html = item.IsToLower ? html.ToLower() : html };
            }
        }

        // The charset named in the Content-Type header, else UTF-8.
        private static Encoding GetEncoding(string contentType)
        {
            int i = (contentType ?? "").IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            if (i >= 0)
            {
                try
                {
                    return Encoding.GetEncoding(contentType.Substring(i + 8).Split(';')[0].Trim(' ', '"'));
                }
                catch (ArgumentException)
                {
                }
            }
            return Encoding.UTF8;
        }
    }
}
