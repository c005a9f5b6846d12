/*
 * The shared state of Helper and the helpers that work on local values only: the worker slots the
 * windows hand in, the fields of the manual-check hand-over (a method that meets a check page
 * publishes golbal_cek_url, reports 99 and waits until other code puts the checked page into
 * golbal_cek_html and sets bgolbal_cek_word), text lengths, hashes, time stamps, url coding, file
 * walks, the choice of mobile description pictures, loose text comparison, keyword lines of the
 * form keyword##shopnick, a category's stored colour setup, and the category lookup that puts each
 * item under its category id and the name the local database gives it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using DraroRo;

public static partial class Helper
{
    /// <summary>
    /// The workers of the running jobs, set by the windows before a job starts: bgWW for the same-
    /// shop collector, bgWW_BK for the hot-item collector, bgWW_Pic for the package builders,
    /// bgWW_Title for the title checks and bgWW_CheckTitle1 for the title-count check.
    /// </summary>
    public static BackgroundWorker bgWW = null;
    public static BackgroundWorker bgWW_BK = null;
    public static BackgroundWorker bgWW_Pic = null;
    public static BackgroundWorker bgWW_Title = null;
    public static BackgroundWorker bgWW_CheckTitle1 = null;

    /// <summary>
    /// The manual-check hand-over. bgolbal_cek_word is volatile because the waiting worker spins on
    /// it while another thread sets it.
    /// </summary>
    public static string golbal_cek_url = "";
    public static string golbal_cek_html = "";
    public static string golbal_cek_html_last = "";
    public static volatile bool bgolbal_cek_word = false;
    public static string strgolbal_cek_word = "";
    /// <summary>
    /// Cookies won on the check page; getHtml_AddCookies2 sends them after the session cookies.
    /// </summary>
    public static string global_cookie_query = "";

    /// <summary>
    /// When each shop nick was last checked; the upload worker clears bClient_Check when the time
    /// is too old.
    /// </summary>
    public static Dictionary<string, DateTime> listNick_Time = new Dictionary<string, DateTime>();
    public static bool bClient_Check = false;

    /// <summary>
    /// One picture to fetch: its remote address and the local file it is saved as.
    /// </summary>
    public class singleImage
    {
        public string remoteAddress;
        public string localAddress;

        public singleImage(string remoteAddress, string localAddress)
        {
            this.remoteAddress = remoteAddress;
            this.localAddress = localAddress;
        }
    }

    /// <summary>
    /// A batch of pictures that one Task downloads, one after the other.
    /// </summary>
    public class DownLoadList
    {
        public List<singleImage> listImages = new List<singleImage>();

        public void DownloadImage()
        {
            foreach (singleImage image in listImages)
            {
                Helper.DownloadImage(image.remoteAddress, image.localAddress, false);
            }
        }
    }

    /// <summary>
    /// The length the shop counts: 2 for each char above 255, 1 for the others, as CutByteString
    /// counts. "ab中文" gives 6; null gives 0.
    /// </summary>
    public static int GetRealLength(this string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        int length = 0;
        foreach (char c in str)
        {
            length += c > 255 ? 2 : 1;
        }
        return length;
    }

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC, as text; the callers name files with it, so two calls
    /// give different names once a millisecond has passed.
    /// </summary>
    public static string GetTimeStamp()
    {
        return GetTimeStamp(DateTime.Now);
    }

    public static string GetTimeStamp(DateTime time)
    {
        return ((long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString();
    }

    /// <summary>
    /// MD5 of the UTF-8 text in lowercase hex: code 32 gives all 32 digits, code 16 the middle 16
    /// (digits 9 to 24).
    /// </summary>
    public static string MD5(string str, int code)
    {
        StringBuilder builder = new StringBuilder();
        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
        {
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? "")))
            {
                builder.Append(b.ToString("x2"));
            }
        }
        return code == 16 ? builder.ToString().Substring(8, 16) : builder.ToString();
    }

    /// <summary>
    /// The 32-digit MD5 that heads a package file for a nick.
    /// </summary>
    public static string GetMD5(string str)
    {
        return MD5(str, 32);
    }

    /// <summary>
    /// The 32-digit MD5 that names a SKU picture file kept from an earlier package.
    /// </summary>
    public static string MD2(string str)
    {
        return MD5(str, 32);
    }

    /// <summary>
    /// The installed encoder for mimeType, e.g. "image/jpeg", or null when there is none.
    /// </summary>
    public static ImageCodecInfo GetCodecInfo(string mimeType)
    {
        foreach (ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders())
        {
            if (encoder.MimeType == mimeType)
            {
                return encoder;
            }
        }
        return null;
    }

    /// <summary>
    /// The size in KB of the picture saved as JPEG. A thin or empty sliver packs into very few
    /// bytes, which is how cutDescPics drops it (a white 750x1000 slice still gives about 12).
    /// The bitmap is disposed, so its file can be deleted after.
    /// </summary>
    public static double Bitmap2Byte(Bitmap bitmap)
    {
        using (bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.Length / 1024.0;
            }
        }
    }

    /// <summary>
    /// Appends to files the full paths of the pictures in rootDir (gif, jpg, jpeg, png and tbi,
    /// any case), in name order, skipping every path that contains ".tempi". bSub walks the
    /// subfolders too, each folder's own files first. iMax stops adding once files holds iMax
    /// entries; -1 reads all. A missing folder adds nothing.
    /// </summary>
    public static void getFiles(DirectoryInfo rootDir, ref List<string> files, bool bSub = false, int iMax = -1)
    {
        if (!rootDir.Exists)
        {
            return;
        }
        string[] extensions = { ".gif", ".jpg", ".jpeg", ".png", ".tbi" };
        foreach (FileInfo file in rootDir.GetFiles().OrderBy(x => x.Name))
        {
            if (iMax >= 0 && files.Count >= iMax)
            {
                return;
            }
            if (!file.FullName.ToLower().Contains(".tempi") && extensions.Contains(file.Extension.ToLower()))
            {
                files.Add(file.FullName);
            }
        }
        if (bSub)
        {
            foreach (DirectoryInfo dir in rootDir.GetDirectories())
            {
                getFiles(dir, ref files, bSub, iMax);
            }
        }
    }

    /// <summary>
    /// Appends to mobileImages, in the given order, each picture of images that exists and fits the
    /// mobile description: 480 to 1242 pixels wide and 11 to 1919 high, the bounds cutDescPics
    /// cuts to. A file that cannot be read as a picture is left out.
    /// </summary>
    public static void SetMobileImages(List<string> images, ref List<string> mobileImages)
    {
        foreach (string path in images)
        {
            try
            {
                if (!File.Exists(path))
                {
                    continue;
                }
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (Image image = Image.FromStream(stream, false, false))
                    {
                        if (image.Width >= 480 && image.Width <= 1242 && image.Height > 10 && image.Height < 1920)
                        {
                            mobileImages.Add(path);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// The files of a mobile description folder come in file-system order: they are sorted by path
    /// (0.jpg, 1.jpg, ... as they were made) and then chosen as SetMobileImages does.
    /// </summary>
    public static void SetMobileImages2(List<string> files, ref List<string> mobileImages)
    {
        SetMobileImages(files.OrderBy(x => x, StringComparer.Ordinal).ToList(), ref mobileImages);
    }

    /// <summary>
    /// The text as compared loosely: full-width forms made half-width, lower case, and spaces and
    /// punctuation dropped, so "ＸＬ 码" and "xl码" agree.
    /// </summary>
    private static string LooseText(string str)
    {
        StringBuilder builder = new StringBuilder();
        foreach (char c in (str ?? "").Normalize(NormalizationForm.FormKC).ToLowerInvariant())
        {
            if (char.IsLetterOrDigit(c))
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// True when the two texts are the same once width, case, spaces and punctuation are ignored.
    /// </summary>
    public static bool bSameString(string value, string text)
    {
        return LooseText(value) == LooseText(text);
    }

    /// <summary>
    /// The looser test: the same as bSameString, or one loose text holds the other, so "蓝" finds
    /// "藏青蓝". An empty loose text only matches another empty one.
    /// </summary>
    public static bool bSame(string value, string text)
    {
        string a = LooseText(value);
        string b = LooseText(text);
        if (a == "" || b == "")
        {
            return a == b;
        }
        return a.Contains(b) || b.Contains(a);
    }

    /// <summary>
    /// The keyword of a line "keyword##shopnick", trimmed; a line without ## is all keyword.
    /// </summary>
    public static string getSearchKeyWord(string line)
    {
        int index = (line ?? "").IndexOf("##");
        return (index == -1 ? line ?? "" : line.Substring(0, index)).Trim();
    }

    /// <summary>
    /// The shop nick of a line "keyword##shopnick", trimmed; empty when the line has no ##.
    /// </summary>
    public static string getSearchNickName(string line)
    {
        int index = (line ?? "").IndexOf("##");
        return index == -1 ? "" : line.Substring(index + 2).Trim();
    }

    /// <summary>
    /// Every marked piece of text, start and end marks included, in order: "红bb1dd色bb2dd" with
    /// "bb" and "dd" gives bb1dd and bb2dd. An unclosed mark gives nothing.
    /// </summary>
    public static List<string> GetItems(string text, string start, string end)
    {
        List<string> items = new List<string>();
        foreach (Match m in new Regex(Regex.Escape(start) + "(.*?)" + Regex.Escape(end), RegexOptions.Singleline).Matches(text ?? ""))
        {
            items.Add(m.Value);
        }
        return items;
    }

    /// <summary>
    /// URL-encodes the text's bytes in encoding (UTF-8 when null): letters, digits and - _ . ~ stay,
    /// every other byte becomes %XX in upper case, so "a b/中" gives a%20b%2F%E4%B8%AD.
    /// </summary>
    public static string MyUrlEnCode(string str, Encoding encoding = null)
    {
        StringBuilder builder = new StringBuilder();
        foreach (byte b in (encoding ?? Encoding.UTF8).GetBytes(str ?? ""))
        {
            char c = (char)b;
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
            {
                builder.Append(c);
            }
            else
            {
                builder.Append('%').Append(b.ToString("X2"));
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Decodes %XX sequences (and + as a space) into text of encoding, UTF-8 when null.
    /// </summary>
    public static string MyUrlDeCode(string str, Encoding encoding = null)
    {
        return HttpUtility.UrlDecode(str ?? "", encoding ?? Encoding.UTF8);
    }

    /// <summary>
    /// Turns each \uXXXX escape into its char, so "\u4e2d\u6587" gives 中文; other text stays.
    /// </summary>
    public static string Unicode2String(string source)
    {
        return new Regex(@"\\u([0-9a-fA-F]{4})").Replace(source ?? "", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }

    /// <summary>
    /// A user agent for a page request: one of clsUserAgent.lstAgent at random, or a desktop
    /// browser's when that list is empty.
    /// </summary>
    public static string getAgent()
    {
        lock (agentRandom)
        {
            if (clsUserAgent.lstAgent.Count > 0)
            {
                return clsUserAgent.lstAgent[agentRandom.Next(clsUserAgent.lstAgent.Count)];
            }
        }
        return "Mozilla/5.0 (Windows NT 10.0; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/70.0.3538.102 Safari/537.36";
    }

    /// <summary>
    /// A fresh agent for an item-page request: getAgent's with another browser build number, so
    /// repeated requests do not all look the same.
    /// </summary>
    public static string getAgent_Img()
    {
        string build;
        lock (agentRandom)
        {
            build = agentRandom.Next(60, 80) + ".0." + agentRandom.Next(3000, 4000) + "." + agentRandom.Next(10, 200);
        }
        return new Regex(@"Chrome/[\d.]+").Replace(getAgent(), "Chrome/" + build);
    }

    private static readonly Random agentRandom = new Random();

    /// <summary>
    /// Sets a header that WebHeaderCollection refuses through its indexer, such as Connection, by
    /// the collection's own unchecked add.
    /// </summary>
    public static void SetHeaderValue(System.Net.WebHeaderCollection header, string name, string value)
    {
        System.Reflection.MethodInfo add = typeof(System.Net.WebHeaderCollection).GetMethod("AddWithoutValidate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string), typeof(string) }, null);
        add.Invoke(header, new object[] { name, value });
    }

    /// <summary>
    /// The stored colour setup of category strCID (ProductCCConfig in the local database): k1
    /// gets its property code, b1 whether the property takes custom values. A category with no
    /// stored row, or with a code that is not a number, leaves both as they were.
    /// </summary>
    public static void CSV_Check_Pre(string strCID, ref int k1, ref bool b1)
    {
        ProductCCConfig_sqlite config = db_sqlite.ProductCCConfig_sqlite.FirstOrDefault(x => x.catid == strCID);
        int code;
        if (config != null && int.TryParse(config.code, out code))
        {
            k1 = code;
            b1 = config.bcustom == true;
        }
    }

    /// <summary>
    /// Puts the item under its category: the item's catid comes from its page, the category name
    /// from the local TBCategory table (empty when the table lacks it). Items of one catid share
    /// one key; an item already listed, or one whose page gives no category (delisted), adds
    /// nothing.
    /// </summary>
    public static void getCategoryID_Name(string itemid, ref Dictionary<Name_Value, List<NewTitleMatch_Taobao>> dicCategory)
    {
        StepTranferEntity step = GetStepEntityFromUrl(itemid);
        while (step.catid != null && step.catid.Contains("频繁"))
        {
            Thread.Sleep(5000);
            step = GetStepEntityFromUrl(itemid);
        }
        if (step.catid == null || !Regex.IsMatch(step.catid, @"^\d+$"))
        {
            return;
        }
        string catid = step.catid;
        KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>> entry = dicCategory.FirstOrDefault(x => x.Key.t1 == catid);
        if (entry.Key == null)
        {
            TBCategory_sqlite category = db_sqlite.TBCategory_sqlite.FirstOrDefault(x => x.cid == catid);
            entry = new KeyValuePair<Name_Value, List<NewTitleMatch_Taobao>>(new Name_Value { t1 = catid, t2 = category == null ? "" : category.name }, new List<NewTitleMatch_Taobao>());
            dicCategory.Add(entry.Key, entry.Value);
        }
        if (!entry.Value.Any(x => x.itemid == itemid))
        {
            entry.Value.Add(new NewTitleMatch_Taobao { itemid = itemid, catid = catid, catname = entry.Key.t2, pricetext = step.priceText, OldTitle = step.title ?? "" });
        }
    }
}
