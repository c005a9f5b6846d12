using System;
using System.IO;
using System.Security.Cryptography;
using GalroTro.Common;
using GalroTro.Common.Hash;
using Xunit;

public class AesTests
{
    [Fact]
    public void EncryptThenDecryptGivesBackTheText()
    {
        string secret = AES.Encrypt("店群 data 123");
        Assert.NotEqual("店群 data 123", secret);
        Assert.Equal("店群 data 123", AES.Decrypt(secret));
    }

    [Fact]
    public void DecryptOfEmptyIsEmptyAndOfGarbageThrows()
    {
        Assert.Equal(string.Empty, AES.Decrypt(""));
        Assert.Equal(string.Empty, AES.Decrypt("   "));
        Assert.ThrowsAny<Exception>(() => AES.Decrypt("not base64!"));
    }
}

public class HashTests
{
    [Theory]
    [InlineData(HashType.MD5, "MD5")]
    [InlineData(HashType.SHA1, "SHA1")]
    [InlineData(HashType.RIPEMD160, "RIPEMD160")]
    [InlineData(HashType.SHA256, "SHA256")]
    [InlineData(HashType.SHA512, "SHA512")]
    public void HashOfAFileMatchesTheDigest(HashType type, string algorithm)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "hash me\n");
        using (var reference = HashAlgorithm.Create(algorithm))
        {
            string expected = BitConverter.ToString(reference.ComputeHash(File.ReadAllBytes(file))).Replace("-", "");
            Assert.Equal(expected, Compute.CreateInstance(type).HashFile(file));
        }
        File.Delete(file);
        Assert.Equal(string.Empty, Compute.CreateInstance(type).HashFile(file));
    }

    [Fact]
    public void UnsupportedHashTypeIsRefused()
    {
        var e = Assert.ThrowsAny<Exception>(() => Compute.CreateInstance((HashType)99));
        Assert.Contains("SHA512", e.Message);
    }
}

public class CodeStringTests
{
    [Fact]
    public void ByteToHexGivesTheFirstByteOrAll()
    {
        byte[] bytes = { 0x0A, 0xFF, 0x10 };
        Assert.Equal("0x0A", CodeString.ByteToHex(bytes));
        Assert.Equal("0x0A,0xFF,0x10", CodeString.ByteToHex(bytes, true));
        Assert.Equal(string.Empty, CodeString.ByteToHex(null));
    }

    [Fact]
    public void HexToByteReadsTheHexAfterThePrefix()
    {
        Assert.Equal(0xFF, CodeString.HexToByte("0xFF"));
        Assert.Equal(0, CodeString.HexToByte(""));
    }

    [Fact]
    public void RemoveCommentDropsCommentsAndRegionsButKeepsStrings()
    {
        string code = "#region Fields\nint a = 1; // one\n/* block\n comment */int b = 2;\nstring s = \"// kept\";\n#endregion\n";
        string result = CodeString.RemoveComment(code);
        Assert.DoesNotContain("one", result);
        Assert.DoesNotContain("block", result);
        Assert.DoesNotContain("region", result);
        Assert.Contains("int a = 1;", result);
        Assert.Contains("int b = 2;", result);
        Assert.Contains("\"// kept\"", result);
        result = CodeString.RemoveComment("var a = \"x\"//c\nvar b = @\"y\"/*c*/;\n");
        Assert.Equal("var a = \"x\"\nvar b = @\"y\";\n", result);
    }
}
