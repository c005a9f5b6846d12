using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DraroRo;
using LinqToDB;
using Xunit;

/// <summary>
/// The local helpers of Helper (src/Helper.Local.cs), one test per group of rules.
/// </summary>
public class LocalHelperTests : IDisposable
{
    private readonly string dir = Path.Combine(TestDb.Dir, Guid.NewGuid().ToString("N"));

    public LocalHelperTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    private string Picture(string name, int width, int height)
    {
        string path = Path.Combine(dir, name);
        using (Bitmap bitmap = new Bitmap(width, height))
        {
            bitmap.Save(path, ImageFormat.Jpeg);
        }
        return path;
    }

    [Fact]
    public void LengthsCountWideCharsTwice()
    {
        Assert.Equal(6, Helper.GetRealLength("ab中文"));
        Assert.Equal(5, "ＸＬ码a".Substring(1).GetRealLength());
        Assert.Equal(0, Helper.GetRealLength(null));
        Assert.Equal("中文", Helper.CutByteString("中文", 5));
        Assert.Equal("ab中", Helper.CutByteString("ab中文c", 5));
    }

    [Fact]
    public void RandomPickOfMoreItemsThanTheSourceHoldsDistinctEndsEmpty()
    {
        var pick = System.Threading.Tasks.Task.Run(() => Helper.GetRandomList(2, new List<string> { "a", "a", "a" }));
        Assert.True(pick.Wait(5000));
        Assert.Empty(pick.Result);
    }

    [Fact]
    public void HashesAreLowercaseMd5OfTheUtf8TextAndTheShortFormIsItsMiddle()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Helper.MD5("abc", 32));
        Assert.Equal("3cd24fb0d6963f7d", Helper.MD5("abc", 16));
        Assert.Equal("a7bac2239fcdcb3a067903d8077c4a07", Helper.GetMD5("中文"));
        Assert.Matches("^[0-9a-f]{32}$", Helper.MD2("a.jpg"));
    }

    [Fact]
    public void UrlCodingKeepsOnlyUnreservedCharsInTheGivenEncodingAndDecodesBack()
    {
        Encoding gbk = Encoding.GetEncoding("gbk");
        Assert.Equal("a%20b%2F%E4%B8%AD-_.~", Helper.MyUrlEnCode("a b/中-_.~"));
        Assert.Equal("%D6%D0", Helper.MyUrlEnCode("中", gbk));
        Assert.Equal("中", Helper.MyUrlDeCode("%D6%D0", gbk));
        Assert.Equal("中 a", Helper.MyUrlDeCode(Helper.MyUrlDeCode("%25E4%25B8%25AD+a", Encoding.UTF8), Encoding.UTF8));
        Assert.Equal("中文x\\n", Helper.Unicode2String("\\u4e2d\\u6587x\\n"));
    }

    [Fact]
    public void FileWalkAddsThePicturesButNoTempiCopiesAndSubfoldersOnlyWhenAsked()
    {
        foreach (string name in new[] { "a.jpg", "B.PNG", "c.txt", "d.tempi.jpg", "e.TBI", "sub/f.gif" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
            File.WriteAllText(Path.Combine(dir, name), "");
        }
        List<string> files = new List<string> { "kept" };
        Helper.getFiles(new DirectoryInfo(dir), ref files, false);
        Assert.Equal(new[] { "B.PNG", "a.jpg", "e.TBI", "kept" }, files.Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
        files.Clear();
        Helper.getFiles(new DirectoryInfo(dir), ref files, true, -1);
        Assert.Contains(Path.Combine(dir, "sub", "f.gif"), files);
        Assert.Equal(4, files.Count);
        Helper.getFiles(new DirectoryInfo(Path.Combine(dir, "missing")), ref files);
        Assert.Equal(4, files.Count);
    }

    [Fact]
    public void MobilePicturesAreThoseThatFitTheMobileDescriptionAndAFolderComesInNameOrder()
    {
        string fits = Picture("1623000000002.jpg", 1242, 1919);
        string smallest = Picture("1623000000001.jpg", 480, 11);
        List<string> images = new List<string>
        {
            fits,
            Picture("w1.jpg", 1243, 500),
            Picture("h1.jpg", 750, 1920),
            Picture("w2.jpg", 479, 500),
            Picture("h2.jpg", 750, 10),
            smallest,
            Path.Combine(dir, "missing.jpg"),
        };
        File.WriteAllText(Path.Combine(dir, "bad.jpg"), "not a picture");
        images.Add(Path.Combine(dir, "bad.jpg"));
        List<string> mobile = new List<string>();
        Helper.SetMobileImages(images, ref mobile);
        Assert.Equal(new[] { fits, smallest }, mobile);
        mobile = new List<string>();
        Helper.SetMobileImages2(images, ref mobile);
        Assert.Equal(new[] { smallest, fits }, mobile);
    }

    [Fact]
    public void CategoryLookupGroupsItemsUnderTheirCategoryIdAndItsStoredName()
    {
        string cid = new Random().Next(100000000, 999999999).ToString();
        TestDb.Use().Insert(new TBCategory_sqlite { cid = cid, name = "连衣裙" });
        using (LocalService site = new LocalService())
        {
            // The item page, the detail feed (categoryId 1 for item 600000003) and the description.
            site.Answer = path =>
            {
                string itemid = Regex.Match(path, @"itemNumId%22%3A%22(\d+)").Groups[1].Value;
                if (!path.Contains("getdetail"))
                {
                    return path.Contains("getItemFullDesc") ? "{\"data\":{\"desc\":\"<p>d</p>\"}}" : "<html></html>";
                }
                return "{\"ret\":[\"SUCCESS::调用成功\"],\"item\":{\"itemId\":\"" + itemid + "\",\"title\":\"裙" + itemid + "\",\"categoryId\":\"" + (itemid == "600000003" ? "1" : cid)
                    + "\"},\"price\":{\"priceText\":\"59.00-69.00\",\"quantity\":\"100\"},\"sellCount\":\"5\"}";
            };
            LocalSite.Route(site);
            try
            {
                Dictionary<Name_Value, List<NewTitleMatch_Taobao>> categories = new Dictionary<Name_Value, List<NewTitleMatch_Taobao>>();
                foreach (string itemid in new[] { "600000001", "600000002", "600000003", "600000001", "123" })
                {
                    Helper.getCategoryID_Name(itemid, ref categories);
                }
                Assert.Equal(new[] { cid + "=连衣裙", "1=" }, categories.Keys.Select(x => x.t1 + "=" + x.t2));
                Assert.Equal(new[] { "600000001|连衣裙|裙600000001|59.00", "600000002|连衣裙|裙600000002|59.00" },
                    categories.Values.First().Select(x => x.itemid + "|" + x.catname + "|" + x.OldTitle + "|" + x.pricetext));
                Assert.Equal("600000003", categories.Values.Last().Single().itemid);
            }
            finally
            {
                LocalSite.Route(null);
            }
        }
    }
}
