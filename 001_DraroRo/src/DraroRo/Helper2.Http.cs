/*
 * The small requests of the publish form: PostData1 posts a query to the form's async service with
 * the session, getCheckHead builds the body of the property check from the fragments collected so
 * far, and removeReg strips line breaks and tabs from a text before it is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DraroRo
{
    public partial class Helper2
    {
        /// <summary>
        /// Posts postdata as a UTF-8 form to url from refUrl, with the XSRF token and trace cookie
        /// of the last publish page ahead of the shared cookies, as SumitPostData1 does, and
        /// returns the reply, or "" when the request fails.
        /// </summary>
        public static string PostData1(string postdata, string url, string refUrl)
        {
            try
            {
                HttpWebRequest webReq = WebRequest.Create(url) as HttpWebRequest;
                webReq.Method = "POST";
                Helper.SetHeaderValue(webReq.Headers, "Connection", "Keep-Alive");
                webReq.Headers["Cookie"] = XXSRFTOKEN + ";" + TraceID + ";" + HelperGlobal.global_cookies;
                Helper.SetHeaderValue(webReq.Headers, "x-xsrf-token", XXSRFTOKEN.Replace("XSRF-TOKEN=", ""));
                webReq.ServicePoint.Expect100Continue = false;
                webReq.Accept = "application/json, text/plain, */*";
                webReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 9.0; Windows NT 6.1)";
                webReq.ContentType = "application/x-www-form-urlencoded; Charset=UTF-8";
                webReq.Referer = refUrl;
                byte[] postdatabyte = Encoding.UTF8.GetBytes(postdata);
                webReq.ContentLength = postdatabyte.Length;
                using (Stream stream = webReq.GetRequestStream())
                {
                    stream.Write(postdatabyte, 0, postdatabyte.Length);
                }
                using (HttpWebResponse webResp = webReq.GetResponse() as HttpWebResponse)
                {
                    return new StreamReader(webResp.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The JSON body of the property check: the seller, category and item ids (unquoted, as
        /// getEndHeadItem writes them) followed by the fragments in lTemp, e.g.
        /// {"userId":1,"catId":2,"id":0,"p-20000":{...}}.
        /// </summary>
        public static string getCheckHead(string userid, string catid, string itemid, List<string> lTemp)
        {
            List<string> members = new List<string> { "\"userId\":" + userid, "\"catId\":" + catid, "\"id\":" + itemid };
            members.AddRange(lTemp);
            return "{" + Program.Join(members, ",") + "}";
        }

        /// <summary>
        /// The text without carriage returns, line feeds and tabs, so a saved template is one line.
        /// </summary>
        public static string removeReg(string str)
        {
            return Regex.Replace(str ?? "", "[\r\n\t]", "");
        }
    }
}
