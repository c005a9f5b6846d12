/*
 * Converts between bytes and "0x"-prefixed hex text, and strips comments and region directives
 * from C# source text. RemoveComment walks the text once, skipping over regular and verbatim
 * string literals so comment markers inside them survive, and deletes line and block comments in
 * place. It then removes the #region and #endregion directives with their labels and collapses
 * blank lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GalroTro.Common
{
    public class CodeString
    {
        public static string ByteToHex(byte[] bytes)
        {
            return ByteToHex(bytes, false);
        }

        /// <summary>
        /// With isall true every byte is formatted, so {0x0A, 0xFF} gives "0x0A,0xFF"; otherwise
        /// only the first byte is, giving "0x0A". A null array gives an empty string, while an
        /// empty array with isall false throws on bytes[0].
        /// </summary>
        public static string ByteToHex(byte[] bytes, bool isall = false)
        {
            List<string> list = new List<string>();
            var result = string.Empty;
            if (bytes != null)
            {
                if (isall)
                {
                    var plist = bytes.ToList().Select(m => string.Format("0x{0}", m.ToString("X2"))).ToList();
                    return string.Join(",", plist);
                }
                else
                {
                    result = string.Format("0x{0}", bytes[0].ToString("X2"));
                }

            }
            return result;
        }

        public static byte HexToByte(string hexString)
        {
            byte result = 0;
            if (!string.IsNullOrEmpty(hexString))
            {
                // The first two characters are dropped as the prefix, so "0x1F" yields 31. Strings
                // shorter than two characters throw, and values above FF overflow.
                result = Convert.ToByte(hexString.Substring(2), 16);
            }
            return result;
        }

        public static string RemoveComment(string s)
        {
            string result = string.Empty;
            string Regex1 = @"//(.*)";
            string Regex2 = @"(?<!/)/\*([^*/]|\*(?!/)|/(?<!\*))*((?=\*/))(\*/)";
            string Regex3 = @"((?<!\\)\""([^\""\\]|(\\.))*\"")";
            string Regex4 = "@(\"([^\"]*)\")(\"([^\"]*)\")*";
            Regex RegexObj1 = new Regex(Regex1, RegexOptions.Compiled);
            Regex RegexObj2 = new Regex(Regex2, RegexOptions.Multiline | RegexOptions.Compiled);
            Regex RegexObj3 = new Regex(Regex3, RegexOptions.Multiline | RegexOptions.Compiled);
            Regex RegexObj4 = new Regex(Regex4, RegexOptions.Multiline | RegexOptions.Compiled);
            Match matchResults = null;
            // s must not be null, since its Length is read here.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\"')
                {
                    // Match searches from i onward, and i jumps to the literal's last character so
                    // the loop resumes just after it.
                    matchResults = RegexObj3.Match(s, i);
                    if (matchResults.Success)
                    {
                        i = matchResults.Index + matchResults.Length - 1;
                    }
                }
                else if (s[i] == '@')
                {
                    matchResults = RegexObj4.Match(s, i);
                    if (matchResults.Success)
                    {
                        i = matchResults.Index + matchResults.Length - 1;
                    }
                }
                else if (s[i] == '/')
                {
                    matchResults = RegexObj1.Match(s, i);
                    // The index check rejects a match found later in the text, since only a
                    // comment starting at i is removed. The line comment pattern stops before the
                    // newline, so the newline stays.
                    if (matchResults.Success && matchResults.Index == i)
                    {
                        s = s.Remove(matchResults.Index, matchResults.Length);
                        // After the removal a new character sits at i, so stepping back lets the
                        // loop examine it.
                        i--;
                    }
                    else
                    {
                        matchResults = RegexObj2.Match(s, i);
                        if (matchResults.Success && matchResults.Index == i)
                        {
                            s = s.Remove(matchResults.Index, matchResults.Length);
                            i--;
                        }
                    }
                }
            }
            // Drops the label text after each #region up to the line break. The next line does the
            // same for #endregion, and the two after it remove the keywords themselves.
            s = Regex.Replace(s, @"(?<=(#region))[.\s\S]*?(?=([\n]))", "");
            s = Regex.Replace(s, @"(?<=(#endregion))[.\s\S]*?(?=([\n]))", "");
            s = Regex.Replace(s, @"#region", "");
            s = Regex.Replace(s, @"#endregion", "");
            // Any whitespace run ending in a newline becomes one newline, so "x;  \r\n\r\ny"
            // becomes "x;\ny". This removes trailing spaces, blank lines and carriage returns.
            s = Regex.Replace(s, @"(\s+\n)+", m => "\n");

            return s;
        }
    }
}
