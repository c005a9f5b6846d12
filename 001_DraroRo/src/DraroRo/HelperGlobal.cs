/*
 * Holds process-wide static state that any part of the program can read or overwrite: login flags,
 * identity and session strings, and a nested template dictionary keyed first by an outer string,
 * then by an inner one. Every field is static and mutable, with no locking around it.
 */
using LinqToDB;
using LinqToDB.DataProvider.SQLite;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Dynamic;
using System.Management;
using System.Net.NetworkInformation;
using System.Security;
using System.Web.Security;

namespace DraroRo
{
    /// <summary>
    /// 全局变量
    /// Global variables
    /// </summary>
    public class HelperGlobal
    {
        public static string global_token = "";
        public static string global_cookies = "";
        public static string global_nickname = "";
        public static string golbal_raw_nickname = "";
        public static string userid = "";
        public static string ver = "";
        public static bool bComputer = false;
        public static string finger = "";
        public static bool bLogin = false;
        public static string loginID = "";
        public static string titleMes = "";

        /// <summary>
        /// Starts empty rather than null, so callers can add entries without creating it first.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> global_dicTemplate = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The dialogs' font, one instance for the whole run. A font of each dialog's own would be freed by
        /// its finalizer, and Mono's finalizer of an undisposed dialog, or of a message box shown over it,
        /// lays that dialog out again with the freed font (a fatal GDI+ error).
        /// </summary>
        public static readonly System.Drawing.Font global_dialogFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
    }
}
