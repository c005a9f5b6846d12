/*
 * The program class. Join glues a list into one string with a separator; the code calls it both
 * as Program.Join(list, sep) and as the extension list.Join(sep).
 */
using System.Collections.Generic;

namespace DraroRo
{
    public static partial class Program
    {
        /// <summary>
        /// Joins the entries in list order with separator between them, e.g. a, b, c with "," gives
        /// "a,b,c". An empty list gives an empty string.
        /// </summary>
        public static string Join<T>(this IEnumerable<T> list, string separator)
        {
            return string.Join(separator, list);
        }
    }
}
