/*
 * Builds shortened variant names and codes for product listings from attribute text, and includes
 * helpers for remark text, random strings and random picks from lists. The getSkuName methods read
 * an attribute of the form "left:right". They take the code from the right part and trim the
 * display name to a length limit. getSkuName2 first fills the shared listCC cache from SQLite rows
 * for the category, so its result depends on listCC and strCCGroupName from earlier calls.
 * DeleteProp removes a category's property rows, using either SQL Server or SQLite depending on
 * bSqlite_client.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;

#endregion

public static partial class Helper
{
    public static bool getSkuName(string oriName, ref string tName, ref string tCode, string sRCid, string strAttrbute = "-")
    {
        if (oriName.Contains("alias"))
        {
            oriName = oriName.Replace("alias", "");
        }
        // Only the branch where the attribute has exactly two parts and its left part has no "-"
        // sets this to true. For example, "20509:28314" returns true with tCode "28314", "-1:abc"
        // returns false with tCode "abc", and the default "-" leaves tCode unchanged.
        bool b = false;
        string[] strArray = strAttrbute.Split(new[]
        {
            ':'
        });
        if (strArray.Length == 2)
        {
            if (strArray[0].Contains("-"))
            {
                tName = oriName.Replace(",", "");
                // Each pass drops the last two characters, then any trailing spaces, until
                // GetRealLength reports 30 or less.
                while (GetRealLength(tName) > 30)
                {
                    tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                    {
                        ' '
                    });
                }
                tCode = strArray[1];
            }
            else
            {
                b = true;
                tName = oriName.Replace(",", "");
                while (GetRealLength(tName) > 30)
                {
                    tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                    {
                        ' '
                    });
                }
                tCode = strArray[1];
            }
        }
        else
        {
            tName = oriName.Replace(",", "");
            while (GetRealLength(tName) > 30)
            {
                tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                {
                    ' '
                });
            }
        }
        return b;
    }

    public static bool getSkuName4(string oriName, ref string tName, ref string tCode, string sRCid, string strAttrbute, List<DraroRo.Sku_Name_Similar> listSimilar)
    {
        // When similar names are supplied, the list is put in random order and its first entry
        // replaces the original name, so repeated calls can give different names.
        if (listSimilar != null && listSimilar.Count > 0)
        {
            listSimilar = listSimilar.OrderBy(x => Guid.NewGuid()).ToList();
            listSimilar = listSimilar.OrderBy(x => Guid.NewGuid()).ToList();
            oriName = listSimilar[0].NName;
        }
        if (oriName.Contains("alias"))
        {
            oriName = oriName.Replace("alias", "");
        }
        bool b = false;
        string[] strArray = strAttrbute.Split(new[]
        {
            ':'
        });
        if (strArray.Length == 2)
        {
            if (strArray[0].Contains("-"))
            {
                tName = oriName.Replace(",", "");
                while (GetRealLength(tName) > 30)
                {
                    tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                    {
                        ' '
                    });
                }
                tCode = strArray[1];
            }
            else
            {
                b = true;
                tName = oriName.Replace(",", "");
                while (GetRealLength(tName) > 30)
                {
                    tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                    {
                        ' '
                    });
                }
                tCode = strArray[1];
            }
        }
        else
        {
            tName = oriName.Replace(",", "");
            while (GetRealLength(tName) > 30)
            {
                tName = tName.Substring(0, tName.Length - 2).TrimEnd(new char[]
                {
                    ' '
                });
            }
        }
        return b;
    }

    public static bool getSkuName2(DraroRo.tb.Rootobject tobj, string oriName, ref string tName, ref string tCode, string sRCid, string strAttrbute = "-")
    {
        // listCC is only loaded while it is empty, and only if this category has a row whose value
        // name equals oriName. Later calls reuse whatever was cached, even for a different
        // category.
        if (listCC.Count == 0)
        {
            if (db_sqlite.PropNameCode_sqlite.Count(x => x.PCatetoryId == sRCid && x.Pvaluename == oriName) > 0)
            {
                foreach (DraroRo.PropNameCode_sqlite current2 in db_sqlite.PropNameCode_sqlite.Where(x => x.PCatetoryId == sRCid))
                {
                    // Once strCCGroupName is set, other rows are kept only if they belong to that
                    // group, have Pname "颜色", or have the requested value name.
                    if (string.IsNullOrEmpty(strCCGroupName) || current2.GroupName == strCCGroupName || current2.Pname == "颜色" || current2.Pvaluename == oriName)
                    {
                        Helper.cc tcc = new Helper.cc();
                        tcc.pname = current2.Pname;
                        tcc.pcode = current2.Pcode;
                        tcc.pvaluecode = current2.Pvaluecode;
                        tcc.pvaluename = current2.Pvaluename;
                        tcc.pcatid = current2.PCatetoryId;
                        tcc.groupname = current2.GroupName;
                        tcc.ptype = current2.PropType;
                        // Rows are deduplicated by value name, so when two rows share a value
                        // name, the first row's code is the one kept.
                        if (!listCC.Any(x => x.pvaluename == tcc.pvaluename))
                        {
                            listCC.Add(tcc);
                        }
                        if (string.IsNullOrEmpty(strCCGroupName))
                        {
                            // The first accepted row fixes the group, so every later row in the
                            // loop is filtered by it.
                            strCCGroupName = current2.GroupName;
                        }
                    }
                }
            }
        }
        // Without a "-" in the attribute, the name is returned as given and tCode is left
        // untouched.
        if (strAttrbute.IndexOf("-") == -1)
        {
            tName = oriName;
            return false;
        }
        if (listCC.Any((Helper.cc x) => x.pvaluename == oriName))
        {
            tName = oriName;
            tCode = listCC.First((Helper.cc x) => x.pvaluename == oriName).pvaluecode;
            return true;
        }
        // An unmatched name has these separator and quote characters removed, is cut to 28 by
        // CutByteString, and gets an empty code, so the result is false.
        string blankString = oriName.Replace(";", "").Replace(",", "").Replace("\"", "").Replace("'", "");
        if (GetRealLength(blankString) > 28)
        {
            blankString = CutByteString(blankString, 28);
        }
        tName = blankString;
        tCode = "";
        return false;
    }

    public static string getRemarks(string oriName, string valuecode)
    {
        // A value code that contains "-" yields no remark at all. Otherwise the name is cleaned
        // like in getSkuName2 (with ":" also removed) and cut to 14.
        if (valuecode.IndexOf("-") != -1)
        {
            return "";
        }
        string blankString = oriName.Replace(";", "").Replace(",", "").Replace("\"", "").Replace("'", "").Replace(":", "");
        if (GetRealLength(blankString) > 14)
        {
            blankString = CutByteString(blankString, 14);
        }
        return blankString;
    }

    public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom)
    {
        // The Random instance is seeded from four bytes from a cryptographic generator, so calls
        // made close together get different sequences.
        byte[] data =new byte[4];
        System.Security.Cryptography.RandomNumberGenerator.Create().GetBytes(data);
        int seed = BitConverter.ToInt32(data, 0);
        Random random = new Random(seed);
        // Starting from null means a length of 0 returns null, not an empty string.
        string getRandStr = null;
        // custom goes first in the character pool, and each flag appends its set. The pool must
        // not be empty, because Substring(0, 1) on an empty pool fails.
        string str2 = custom;
        if (useNum)
        {
            str2 = str2 + "0123456789";
        }
        if (useLow)
        {
            str2 = str2 + "abcdefghijklmnopqrstuvwxyz";
        }
        if (useUpp)
        {
            str2 = str2 + "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        }
        if (useSpe)
        {
            str2 = str2 + "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";
        }
        for (int i = 0; i < length; i++)
        {
            getRandStr = getRandStr + str2.Substring(random.Next(0, str2.Length), 1);
        }
        return getRandStr;
    }

    public static List<string> GetRandomList(int iGetCount, List<string> listSource)
    {
        List<string> list2 = new List<string>();
        Random random = new Random();
        // Asking for as many distinct items as the source holds, or more, returns an empty list.
        if (iGetCount >= listSource.Distinct().Count())
        {
            list2 = new List<string>();
        }
        else
        {
            // Indexes are drawn until the requested number of distinct values has been collected,
            // and values already picked are skipped.
            while (list2.Count != iGetCount)
            {
                int index = random.Next(listSource.Count);
                if (!list2.Contains(listSource[index]))
                {
                    list2.Add(listSource[index]);
                }
            }
        }
        return list2;
    }

    public static void DeleteProp(string catid)
    {
        // With bSqlite_client false, the SQL Server context marks the category's rows and deletes
        // them on SubmitChanges. Otherwise, the linq2db Delete extension removes the matching
        // SQLite rows directly.
        if (!bSqlite_client)
        {
            IQueryable<DraroRo.PropNameCode> queryable =
                db2.PropNameCode.Where(x => x.PCatetoryId == catid);
            db2.PropNameCode.DeleteAllOnSubmit(queryable);
            db2.SubmitChanges();
        }
        else
        {
            db2_sqlite.PropNameCode_sqlite.Where(x => x.PCatetoryId == catid).Delete();
        }
    }
}
