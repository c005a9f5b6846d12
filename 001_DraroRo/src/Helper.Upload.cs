/*
 * The uploads of Helper to outside services whose addresses the code does not hold; each address is
 * an appSettings key in App.config (upload_tdyz_url, upload_jb_url, bazai_upload_url,
 * bazai_check_url). All go through DraroRo.helper.Helper3.HttpUploadFile as one multipart POST and
 * read a JSON reply. HttpUploadFile_TDYZ_NotTD asks the image-shield check whether a picture is
 * free to use; HttpUploadFile_JB puts a picture into the shop's picture space; the Bazai pair
 * uploads a picture to the Bazai image shield and later asks which pictures it protects. A
 * missing address or a failed request gives the failure value each caller tests for, with the
 * reason in tuMessage.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using DraroRo;
using DraroRo.helper;

public static partial class Helper
{
    /// <summary>
    /// Returns true when the image-shield check answers "td":false for pic, a local file (sent as
    /// the file) or a picture address or name (sent as the field url). Any other reply, such as a
    /// rate-limit or expiry text, goes into tuMessage and gives false, as does an empty pic.
    /// </summary>
    public static bool HttpUploadFile_TDYZ_NotTD(string pic, string catid, ref string tuMessage)
    {
        if (string.IsNullOrEmpty(pic))
        {
            return false;
        }
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields.Add("catid", catid);
        fields.Add("url", pic);
        try
        {
            string reply = Helper3.HttpUploadFile(ConfigurationManager.AppSettings["upload_tdyz_url"], pic, fields, "");
            if (new Regex("\"td\":\\s*(false|0)").IsMatch(reply))
            {
                return true;
            }
            if (!new Regex("\"td\":\\s*(true|1)").IsMatch(reply))
            {
                tuMessage = reply;
            }
        }
        catch (Exception ex)
        {
            tuMessage = ex.Message;
        }
        return false;
    }

    /// <summary>
    /// Uploads file into the shop's picture space on the bgWW_Pic job and returns its address, or ""
    /// on failure; cc receives the picture id. bMobile marks mobile description pictures and bMain
    /// main pictures, sent as the fields mobile and main.
    /// </summary>
    public static string HttpUploadFile_JB(string file, ref string tuMessage, ref string cc, int iUTimeSpan, bool bMobile, string catid, bool bMain)
    {
        if (bgWW_Pic != null && bgWW_Pic.CancellationPending)
        {
            tuMessage = "cancel";
            return "";
        }
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields.Add("catid", catid);
        fields.Add("mobile", bMobile ? "1" : "0");
        fields.Add("main", bMain ? "1" : "0");
        string src = Helper3.UploadReply(ConfigurationManager.AppSettings["upload_jb_url"], file, fields, HelperGlobal.global_cookies, ref tuMessage, ref cc);
        System.Threading.Thread.Sleep(iUTimeSpan);
        return src;
    }

    /// <summary>
    /// Uploads file to the Bazai image shield for the logged-in shop and returns the picture id the
    /// reply gives as "id", or "" with the reply or error in tuMessage.
    /// </summary>
    public static string HttpUploadFile_BAZAI_GetID(string file, ref string tuMessage)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields.Add("nick", HelperGlobal.global_nickname);
        try
        {
            string reply = Helper3.HttpUploadFile(ConfigurationManager.AppSettings["bazai_upload_url"], file, fields, "");
            string id = new Regex("\"id\":\"?([^\",}]+)").Match(reply).Groups[1].Value;
            if (id == "")
            {
                tuMessage = reply;
            }
            return id;
        }
        catch (Exception ex)
        {
            tuMessage = ex.Message;
            return "";
        }
    }

    /// <summary>
    /// Asks the Bazai image shield which pictures of the logged-in shop it protects. Each JSON object
    /// of the reply is returned as one string, holding the id of one protected picture; a failed
    /// request gives an empty list.
    /// </summary>
    public static List<string> GetNeedDeletePic_FromBazai()
    {
        List<string> listPic = new List<string>();
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields.Add("nick", HelperGlobal.global_nickname);
        try
        {
            string reply = Helper3.HttpUploadFile(ConfigurationManager.AppSettings["bazai_check_url"], "", fields, "");
            foreach (Match m in new Regex("\\{[^{}]*\\}").Matches(reply))
            {
                listPic.Add(m.Value);
            }
        }
        catch
        {
        }
        return listPic;
    }
}
