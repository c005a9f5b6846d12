/*
 * Wraps the kernel32 profile functions to read and write key/value pairs in one INI file whose
 * path is fixed at construction. Writes go straight to the file; reads return the stored string,
 * or an empty string when the file, section or key is missing.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace DraroRo
{
    /// <summary>
    /// INI文件操作
    /// Implementing INI file operation
    /// </summary>
    public class IniFiles
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);



        private string inipath = "";
        public IniFiles(string path)
        {
            this.inipath = path;
        }
        /// <summary>
        /// 写值
        /// Write value
        /// </summary>
        /// <param name="Section">节点</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // Following the Win32 API, a null Value deletes the key and a null Key deletes the
            // whole section.
            WritePrivateProfileString(Section, Key, Value, this.inipath);
        }

        /// <summary>
        /// 读值
        /// Read value
        /// </summary>
        /// <param name="Section">节点</param>
        /// <param name="Key">键</param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // The buffer holds 500 characters including the terminator, so longer values come back
            // truncated.
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, this.inipath);
            return temp.ToString();
        }

        /// <summary>
        /// 是否存在配置文件
        /// </summary>
        /// <returns></returns>
        public bool ExistINIFile()
        {
            return File.Exists(this.inipath);
        }
        /// <summary>
        /// 创建一个配置文件
        /// </summary>
        public void CreateInIFile()
        {
            if (!File.Exists(this.inipath))
            {
                // File.Create returns an open stream; disposing it at once releases the handle so
                // the profile functions can open the empty file.
                File.Create(this.inipath).Dispose();
            }
        }
    }
}
