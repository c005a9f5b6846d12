/*
 * Uploads pictures to the picture service of the logged-in shop. Its address is the appSettings key
 * upload_jb_url in App.config, because the code holds no address for it. Each upload is one
 * multipart/form-data POST carrying the file and the fields its caller passes, with the session
 * cookies from HelperGlobal. A reply holding "url" gives the uploaded address and "id" the
 * picture's key; any other reply is handed back as the message, so markers such as 容量不足 or
 * 重新登录 reach the callers that look for them. UpLoadList runs one bucket of such uploads on its
 * own thread and writes each address into a dictionary that all buckets share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DraroRo.helper
{
    public static class Helper3
    {
        /// <summary>
        /// Uploads file and returns its address, or "" when the upload failed or bg was cancelled;
        /// name receives the picture's key. iTimeSpan is the pause in milliseconds after each upload.
        /// bImagespace and bStream go to the service as the fields imagespace and stream.
        /// </summary>
        public static string HttpUploadFile_JB(BackgroundWorker bg, string file, ref string tuMessage, ref string name, int iTimeSpan, bool bImagespace, string catid, bool bStream)
        {
            if (bg != null && bg.CancellationPending)
            {
                tuMessage = "cancel";
                return "";
            }
            Dictionary<string, string> fields = new Dictionary<string, string>();
            fields.Add("catid", catid);
            fields.Add("imagespace", bImagespace ? "1" : "0");
            fields.Add("stream", bStream ? "1" : "0");
            string src = UploadReply(ConfigurationManager.AppSettings["upload_jb_url"], file, fields, HelperGlobal.global_cookies, ref tuMessage, ref name);
            Thread.Sleep(iTimeSpan);
            return src;
        }

        /// <summary>
        /// Uploads through HttpUploadFile and reads the reply: the "url" value is returned and the "id"
        /// value goes into name. A reply without an address, or an exception, is put into tuMessage
        /// and gives "".
        /// </summary>
        public static string UploadReply(string url, string file, Dictionary<string, string> fields, string cookie, ref string tuMessage, ref string name)
        {
            try
            {
                string reply = HttpUploadFile(url, file, fields, cookie);
                Match mUrl = new Regex("\"url\":\"(http[^\"]+)\"").Match(reply);
                if (!mUrl.Success)
                {
                    tuMessage = reply;
                    return "";
                }
                name = new Regex("\"id\":\"?([^\",}]+)").Match(reply).Groups[1].Value;
                return mUrl.Groups[1].Value.Replace("\\/", "/");
            }
            catch (Exception ex)
            {
                tuMessage = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Posts fields and, when file names an existing file, the file itself as one
        /// multipart/form-data body to url, and returns the reply text. cookie is sent when not
        /// empty.
        /// </summary>
        public static string HttpUploadFile(string url, string file, Dictionary<string, string> fields, string cookie)
        {
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            req.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(cookie))
            {
                req.Headers["Cookie"] = cookie;
            }
            MemoryStream body = new MemoryStream();
            StringBuilder head = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
            {
                head.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
            }
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                head.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(file) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
                body.Write(headBytes, 0, headBytes.Length);
                byte[] fileBytes = File.ReadAllBytes(file);
                body.Write(fileBytes, 0, fileBytes.Length);
                head = new StringBuilder("\r\n");
            }
            head.Append("--" + boundary + "--\r\n");
            byte[] tailBytes = Encoding.UTF8.GetBytes(head.ToString());
            body.Write(tailBytes, 0, tailBytes.Length);
            req.ContentLength = body.Length;
            using (Stream stream = req.GetRequestStream())
            {
                body.WriteTo(stream);
            }
            using (HttpWebResponse res = req.GetResponse() as HttpWebResponse)
            using (StreamReader reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// One bucket of the parallel upload in Helper2.upload: dicLocalImage maps placeholder keys to
        /// local files, and each returned address is written under its key into dicRemoveImage,
        /// which all buckets share. bComplete turns true when the bucket is done, and message keeps
        /// the last upload's message.
        /// </summary>
        public class UpLoadList
        {
            public int iType;
            public BackgroundWorker bg;
            public string catid;
            public Dictionary<string, string> dicLocalImage;
            public Dictionary<string, string> dicRemoveImage;
            public volatile bool bComplete;
            public volatile string message;

            /// <summary>
            /// Starts the bucket on a background thread and returns at once. Type 0 uploads as a
            /// stream and type 2 into the picture space, as in Helper2.uploadsingle. A capacity or
            /// re-login message, or a cancel, ends the bucket early.
            /// </summary>
            public void runThread()
            {
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        foreach (KeyValuePair<string, string> image in dicLocalImage ?? new Dictionary<string, string>())
                        {
                            string tuMessage = "";
                            string name = "";
                            string src = HttpUploadFile_JB(bg, image.Value, ref tuMessage, ref name, 100, iType == 2, catid, iType == 0);
                            lock (dicRemoveImage)
                            {
                                dicRemoveImage[image.Key] = src;
                            }
                            message = tuMessage;
                            if (tuMessage.Contains("容量不足") || tuMessage.Contains("重新登录") || tuMessage == "cancel")
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        message = ex.Message;
                    }
                    bComplete = true;
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
