using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraroRo;
using DraroRo.helper;
using Xunit;

/// <summary>
/// The uploads (Helper.Upload.cs, helper/Helper3.cs) against a local service on 127.0.0.1, whose
/// address the test puts into the appSettings key that each upload reads.
/// </summary>
public class UploadTests : IDisposable
{
    private readonly LocalService service;
    private readonly string picture;
    private readonly List<string> keys = new List<string>();
    private readonly string cookies = HelperGlobal.global_cookies, nickname = HelperGlobal.global_nickname;
    private readonly string token = HelperGlobal.global_token, rawNickname = HelperGlobal.golbal_raw_nickname;

    public UploadTests()
    {
        service = new LocalService();
        picture = Path.Combine(TestDb.Dir, Guid.NewGuid().ToString("N") + ".jpg");
        File.WriteAllText(picture, "JPEGBYTES");
    }

    public void Dispose()
    {
        foreach (string key in keys)
        {
            SetAppSetting(key, "");
        }
        HelperGlobal.global_cookies = cookies;
        HelperGlobal.global_nickname = nickname;
        HelperGlobal.global_token = token;
        HelperGlobal.golbal_raw_nickname = rawNickname;
        service.Dispose();
        File.Delete(picture);
    }

    /// <summary>
    /// Points an appSettings key at the service for this test. Mono builds ConfigurationManager.AppSettings
    /// afresh from the configuration it keeps on each read, so the value is set there.
    /// </summary>
    private void Use(string key)
    {
        keys.Add(key);
        SetAppSetting(key, service.Url);
    }

    private static void SetAppSetting(string key, string value)
    {
        object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Configuration config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(system, null);
        config.AppSettings.Settings[key].Value = value;
    }

    private static string Field(string name, string value)
    {
        return "name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
    }

    [Fact]
    public void ImageShieldCheckPassesOnlyWhenTdIsFalse()
    {
        string tuMessage = "";
        Assert.False(Helper.HttpUploadFile_TDYZ_NotTD(picture, "50010850", ref tuMessage));
        Assert.NotEqual("", tuMessage);   // no address set: the failure path, with the reason

        Use("upload_tdyz_url");
        service.Replies.Enqueue("{\"td\":false}");
        service.Replies.Enqueue("{\"td\":true}");
        service.Replies.Enqueue("访问过于频繁");
        tuMessage = "";
        Assert.True(Helper.HttpUploadFile_TDYZ_NotTD(picture, "50010850", ref tuMessage));
        Assert.Contains(Field("catid", "50010850"), service.Bodies[0]);
        Assert.Contains("filename=\"" + Path.GetFileName(picture) + "\"", service.Bodies[0]);
        Assert.Contains("JPEGBYTES", service.Bodies[0]);
        Assert.False(Helper.HttpUploadFile_TDYZ_NotTD(picture, "50010850", ref tuMessage));
        Assert.Equal("", tuMessage);
        Assert.False(Helper.HttpUploadFile_TDYZ_NotTD(picture, "50010850", ref tuMessage));
        Assert.Equal("访问过于频繁", tuMessage);
        Assert.False(Helper.HttpUploadFile_TDYZ_NotTD("", "50010850", ref tuMessage));
        Assert.Equal(3, service.Bodies.Count);
    }

    [Fact]
    public void PictureSpaceUploadGivesTheAddressAndIdWithTheSessionCookie()
    {
        Use("upload_jb_url");
        HelperGlobal.global_cookies = "_tb_token_=abc; cookie2=x";
        service.Replies.Enqueue("{\"url\":\"http:\\/\\/img.local\\/a.jpg\",\"id\":\"77\"}");
        service.Replies.Enqueue("{\"msg\":\"图片空间容量不足\"}");
        string tuMessage = "", cc = "";
        Assert.Equal("http://img.local/a.jpg", Helper.HttpUploadFile_JB(picture, ref tuMessage, ref cc, 0, true, "50010850", false));
        Assert.Equal("77", cc);
        Assert.Equal("_tb_token_=abc; cookie2=x", service.Cookies[0]);
        Assert.Contains(Field("mobile", "1"), service.Bodies[0]);
        Assert.Contains(Field("main", "0"), service.Bodies[0]);
        Assert.Equal("", Helper.HttpUploadFile_JB(picture, ref tuMessage, ref cc, 0, false, "50010850", true));
        Assert.Contains("容量不足", tuMessage);
    }

    [Fact]
    public void UploadBucketWritesEachAddressUnderItsKeyAndStopsWhenTheSpaceIsFull()
    {
        Use("upload_jb_url");
        service.Replies.Enqueue("{\"url\":\"http://img.local/1.jpg\",\"id\":\"1\"}");
        service.Replies.Enqueue("图片空间容量不足");
        service.Replies.Enqueue("{\"url\":\"http://img.local/3.jpg\",\"id\":\"3\"}");
        Helper3.UpLoadList bucket = new Helper3.UpLoadList
        {
            iType = 2,
            catid = "50010850",
            dicLocalImage = new Dictionary<string, string> { { "##1##", picture }, { "##2##", picture }, { "##3##", picture } },
            dicRemoveImage = new Dictionary<string, string>()
        };
        bucket.runThread();
        for (int i = 0; i < 100 && !bucket.bComplete; i++)
        {
            Thread.Sleep(50);
        }
        Assert.True(bucket.bComplete);
        Assert.Equal(new Dictionary<string, string> { { "##1##", "http://img.local/1.jpg" }, { "##2##", "" } }, bucket.dicRemoveImage);
        Assert.Equal("图片空间容量不足", bucket.message);
        Assert.Contains(Field("imagespace", "1"), service.Bodies[0]);
        Assert.Contains(Field("stream", "0"), service.Bodies[0]);
    }

    [Fact]
    public void BazaiShieldGivesThePictureIdForTheSignedInNickAndListsTheProtectedPictures()
    {
        Use("bazai_upload_url");
        Use("bazai_check_url");
        using (TB_Login login = new TB_Login("https://delivery.taobao.com/user/template_list.htm", true))
        {
            // the session's nick cookie: the shop's name \u-escaped, then url-encoded
            FormDriver.Get<TextBox>(login, "txtCookies").Text = "_tb_token_=e3; _nk_=%5Cu5E97%5Cu94FAA; t=9";
            Assert.Equal(DialogResult.OK, DialogTests.Click(login, "btnOK"));
        }
        Assert.Equal("%5Cu5E97%5Cu94FAA", HelperGlobal.golbal_raw_nickname);
        service.Replies.Enqueue("{\"code\":0,\"id\":9001}");
        service.Replies.Enqueue("{\"code\":1,\"msg\":\"未授权\"}");
        service.Replies.Enqueue("{\"data\":[{\"id\":\"9001\",\"url\":\"a.jpg\"},{\"id\":\"9002\"}]}");
        string tuMessage = "";
        Assert.Equal("9001", Helper.HttpUploadFile_BAZAI_GetID(picture, ref tuMessage));
        Assert.Contains(Field("nick", "店铺A"), service.Bodies[0]);
        Assert.Equal("", Helper.HttpUploadFile_BAZAI_GetID(picture, ref tuMessage));
        Assert.Contains("未授权", tuMessage);
        Assert.Equal(new[] { "{\"id\":\"9001\",\"url\":\"a.jpg\"}", "{\"id\":\"9002\"}" }, Helper.GetNeedDeletePic_FromBazai());
    }
}
