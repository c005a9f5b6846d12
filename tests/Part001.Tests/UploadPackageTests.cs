using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DraroRo;
using DraroRo.UC;
using ImageProcessing;
using Xunit;

/// <summary>
/// The upload package windows: UC_UploadLB's package import, its worker modes that run
/// without the shop site (Bazai result without an upload, the CSV file's last step) and its merged
/// SKU pairing (CombimeSku), and ImageProcessing3_combi's restored merge settings and picture delete.
/// </summary>
public class UploadPackageTests
{
    private static string Folder()
    {
        string dir = Path.Combine(TestDb.Dir, Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(dir);
        return dir;
    }

    private static void Picture(string file, Color color)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (Bitmap bitmap = new Bitmap(40, 40))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            bitmap.Save(file, ImageFormat.Jpeg);
        }
    }

    private static string Unix(string path)
    {
        return path.Replace('\\', '/').Replace("//", "/");
    }

    /// <summary>A package X.data (its SourceData as JSON) beside its folder X/ of product pictures.</summary>
    private static string Package(string dir)
    {
        List<StepTranferEntity> products = new List<StepTranferEntity>
        {
            new StepTranferEntity { outid = "101", title = "T1", listTitles_LB = new List<string> { "L1", "L2" }, strFirstImg = "x.jpg", strFifImg = "-", desNoImg = "plain", bUserDesc = true },
            new StepTranferEntity { outid = "102", title = "T2" },
        };
        SourceData data = new SourceData { comType = "2", deleteSku = "101:a222333101:b", successTempList = "k1#####1555666222333k2#####3", strData = JsonHelper.ObjectToJson(products) };
        string file = Path.Combine(dir, "pk.data");
        File.WriteAllText(file, JsonHelper.ObjectToJson(data), Encoding.UTF8);
        Picture(Path.Combine(dir, "pk", "101", "tbi", "b.tbi"), Color.Red);
        Picture(Path.Combine(dir, "pk", "101", "tbi", "a.jpg"), Color.Red);
        File.WriteAllText(Path.Combine(dir, "pk", "101", "tbi", "c.jpg.tempi"), "");
        File.WriteAllText(Path.Combine(dir, "pk", "101", "tbi", "d.txt"), "");
        Picture(Path.Combine(dir, "pk", "101", "pro", "p.png"), Color.Blue);
        return file;
    }

    [Fact]
    public void ImportingAPackageListsEachProductWithItsTitlesAndPictures()
    {
        string dir = Folder(), file = Package(dir);
        using (UC_UploadLB uc = new UC_UploadLB())
        {
            File.WriteAllText(Path.Combine(dir, "broken.data"), "{not json", Encoding.UTF8);
            uc.LoadPackage(Path.Combine(dir, "broken.data"));
            Assert.Empty(uc.listPInfo);
            Assert.Null(uc.sdata2.txtPath);
            Assert.Contains("broken.data——数据包读取失败", FormDriver.Get<TextBox>(uc, "txtJX_UPloadMessage").Text);

            FormDriver.Click(uc, "button2_Click", file);
            Assert.Equal(new[] { "101", "102" }, uc.listPInfo.Select(x => x.url));
            PInfo first = uc.listPInfo[0];
            Assert.Equal(new[] { "L1", "L2" }, first.listTitles);
            Assert.Equal(new[] { "T2" }, uc.listPInfo[1].listTitles);
            Assert.Equal(new[] { "101/tbi/a.jpg", "101/tbi/b.tbi", "101/pro/p.png" }, first.listFiles.Select(x => Unix(x).Substring(Unix(x).Length - 13)));
            Assert.Equal(new[] { "x.jpg" }, first.strFirstImg);
            Assert.Empty(first.strFiveImg);
            Assert.True(first.bNoDescHtml);
            Assert.Equal("plain", first.strDescNohtml);
            Assert.Empty(uc.listPInfo[1].listFiles);
            Assert.Equal(file, uc.sdata2.txtPath);
            Assert.Equal(new[] { "101:a", "101:b" }, uc.sdata2.deleteListSku);
            Assert.Equal(new[] { "3" }, uc.sdata2.dicSuccessList["k2"]);
            Assert.Equal(2, FormDriver.Get<Panel>(uc, "panel1").Controls.Count);
        }
    }

    [Fact]
    public void BazaiResultWithoutAnUploadAsksForItAndDeletesNothing()
    {
        string dir = Folder(), file = Package(dir);
        using (UC_UploadLB uc = new UC_UploadLB())
        {
            uc.LoadPackage(file);
            BackgroundWorker worker = FormDriver.Get<BackgroundWorker>(uc, "backgroundWorker_Url_Upload");
            TextBox log = FormDriver.Get<TextBox>(uc, "txtJX_UPloadMessage");
            FormDriver.Run(() => FormDriver.Call(uc, "button6_Click", null, EventArgs.Empty), () => log.Text.EndsWith("完成！\r\n"));
            Assert.Equal(2, uc.iBazai);
            Assert.Contains("请先将图片上传至八载， 再进行此操作！", log.Text);
        }
        Assert.Equal(4, Directory.GetFiles(Path.Combine(dir, "pk", "101", "tbi")).Length);
    }

    [Fact]
    public void CsvExportEndsWithTheHeaderLinesAndOneTabbedLinePerListing()
    {
        string file = Path.Combine(Folder(), "out.csv");
        using (UC_UploadLB uc = new UC_UploadLB())
        {
            uc.iBazai = 5;
            FormDriver.Set(uc, "strPath_CSVFile", file);
            DoWorkEventArgs args = new DoWorkEventArgs(null);
            FormDriver.Call(uc, "backgroundWorker_Url_Upload_DoWork", null, args);
            Assert.False(File.Exists(file));
            Assert.EndsWith("获取到的记录为空，生成失败！\r\n", FormDriver.Get<TextBox>(uc, "txtJX_UPloadMessage").Text);

            FormDriver.Get<List<List<string>>>(uc, "listResult_List").AddRange(new[] { new List<string> { "a", "b" }, new List<string> { "c", "d" } });
            FormDriver.Call(uc, "backgroundWorker_Url_Upload_DoWork", null, args);
        }
        CSV csv = new CSV();
        Assert.Equal(csv.Line1[0] + "\r\n" + string.Join("\t", csv.Line2) + "\r\n" + string.Join("\t", csv.Line3) + "\r\na\tb\r\nc\td\r\n", File.ReadAllText(file, Encoding.Unicode));
    }

    [Fact]
    public void MergedSkuPairsEachMainColourWithAPartnerAndDrawsTheirImage()
    {
        string dir = Folder() + "/";
        Picture(dir + "red.jpg", Color.Red);
        Picture(dir + "cable.jpg", Color.Blue);
        Func<string, string, string, SkuEntity> sku = (attribute, name, image) => new SkuEntity { attribute = attribute, skuName = name, localimgPagh = image, imagepath = image };
        StepTranferEntity main = new StepTranferEntity
        {
            outid = "M", itemid = "M",
            skulist_all = new List<List<SkuEntity>> { new List<SkuEntity> { sku("1627207:1", "Red", dir + "red.jpg") }, new List<SkuEntity> { sku("20509:2", "S", "") } },
            skupriceList = new List<SkuPrice> { new SkuPrice { listSkuAttr = new List<string> { "1627207:1", "20509:2" }, price = "12.5", num = "5" } },
        };
        StepTranferEntity other = new StepTranferEntity
        {
            outid = "P", itemid = "P",
            skulist_all = new List<List<SkuEntity>> { new List<SkuEntity> { sku("1627207:9", "Cable", dir + "cable.jpg") } },
            skupriceList = new List<SkuPrice> { new SkuPrice { listSkuAttr = new List<string> { "1627207:9" }, price = "3", num = "1" } },
        };
        using (UC_UploadLB uc = new UC_UploadLB())
        {
            uc.sdata2 = new SourceData { comType = "1", deleteSku = "" };
            SkuCombime join = new SkuCombime { SkuName_LJF = "+", SkuImage_LJF = "+" };
            StepTranferEntity merged = uc.CombimeSku(main, null, new List<StepTranferEntity> { main, other }, join, "1627207", dir, null);

            SkuEntity red = merged.skulist_all[0][0];
            Assert.Equal("Red+Cable", red.skuName);
            Assert.Equal("S", merged.skulist_all[1][0].skuName);
            Assert.Equal(15.5f, float.Parse(merged.skupriceList[0].price));
            Assert.StartsWith(dir, red.localimgPagh);
            Assert.Equal(red.localimgPagh, red.imagepath);
            using (Image image = Image.FromFile(red.localimgPagh))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
            }
            Assert.Equal("Red", main.skulist_all[0][0].skuName);

            Assert.Null(uc.CombimeSku(main, null, new List<StepTranferEntity> { main }, join, "1627207", dir, null).outid);
        }
    }

    private static ImageProcessing3_combi Combi(SourceData data, string dir)
    {
        List<StepTranferEntity> products = new[] { "1", "2", "3" }.Select(x => new StepTranferEntity { outid = x, title = "title" + x }).ToList();
        ImageProcessing3_combi combi = null;
        FormDriver.Run(() => combi = new ImageProcessing3_combi(data, products, dir), null);
        return combi;
    }

    [Fact]
    public void CombiWindowRestoresTheMergeSettingsAndShowsTheMainProduct()
    {
        string dir = Folder();
        SourceData data = new SourceData { comType = "2", comItemID = "2", comItemID2 = "3", comCount = "30", comCount2 = "x", bKeepMain = true, priceSku = "1:S:9222333" };
        using (ImageProcessing3_combi combi = Combi(data, dir))
        {
            Assert.Equal(new[] { "title1", "title2", "title3" }, FormDriver.Get<DataGridView>(combi, "grid_csv").Rows.Cast<DataGridViewRow>().Select(x => x.Cells[1].Value));
            Assert.True(FormDriver.Get<RadioButton>(combi, "rad2").Checked);
            Assert.Equal(new decimal[] { 2, 3, 30, 24 }, new[] { "numMainProduct", "numItemID2", "numSkuCount", "numSkuCount2" }.Select(x => FormDriver.Get<NumericUpDown>(combi, x).Value));
            Assert.True(FormDriver.Get<CheckBox>(combi, "cekKeepMain").Checked);
            Assert.False(FormDriver.Get<CheckBox>(combi, "cekMainImg").Checked);
            Assert.Equal(new[] { "1:S:9" }, data.priceListSku);
            Assert.Equal("", data.needSku);
            Assert.Equal("title2", FormDriver.Get<TextBox>(combi, "txtBoxTitle").Text);
        }
        using (ImageProcessing3_combi combi = Combi(new SourceData { comItemID = "5" }, dir))
        {
            Assert.Equal(3, FormDriver.Get<NumericUpDown>(combi, "numMainProduct").Value);
            Assert.True(FormDriver.Get<RadioButton>(combi, "rad3").Checked);
            Assert.Equal(new decimal[] { 2, 22, 24 }, new[] { "numItemID2", "numSkuCount", "numSkuCount2" }.Select(x => FormDriver.Get<NumericUpDown>(combi, x).Value));
        }
    }

    [Fact]
    public void CombiWindowDeletesTheSelectedPictureAndSelectsTheNext()
    {
        string dir = Folder();
        using (ImageProcessing3_combi combi = Combi(new SourceData(), dir))
        {
            string desc = FormDriver.Get<string>(combi, "strNewDescPicPath");
            Picture(Path.Combine(desc, "a.jpg"), Color.Red);
            Picture(Path.Combine(desc, "b.jpg"), Color.Blue);
            FormDriver.Click(combi, "button7_Click_1");
            ListView pictures = FormDriver.Get<ListView>(combi, "listView1");
            Assert.Equal(2, pictures.Items.Count);
            string first = pictures.Items[0].Tag.ToString();
            Assert.NotEqual(IntPtr.Zero, pictures.Handle);
            pictures.Items[0].Selected = true;
            FormDriver.Click(combi, "btnDeletePic_Click");

            Assert.False(File.Exists(first));
            Assert.Equal(new[] { "b.jpg" }, pictures.Items.Cast<ListViewItem>().Select(x => Path.GetFileName(Unix(x.Tag.ToString()))));
            Assert.True(pictures.Items[0].Selected);
            Assert.DoesNotContain(first, FormDriver.Get<List<string>>(combi, "imagesList"));
        }
    }
}
