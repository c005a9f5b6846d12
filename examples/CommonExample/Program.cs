using System;
using System.IO;
using System.Text;
using GalroTro.Common;
using GalroTro.Common.Hash;

// A user of 005's library: the first argument names the job, the result is printed.
// Start: mono CommonExample.exe aes-encrypt TEXT | aes-decrypt TEXT | hash MD5|SHA1|RIPEMD160|SHA256|SHA512 FILE
//        | strip-comments FILE | hex TEXT
static class Program
{
    static int Main(string[] args)
    {
        try
        {
            switch (args.Length == 0 ? "" : args[0])
            {
                case "aes-encrypt": Console.WriteLine(AES.Encrypt(args[1])); break;
                case "aes-decrypt": Console.WriteLine(AES.Decrypt(args[1])); break;
                case "hash":
                    HashType type;
                    if (!Enum.TryParse(args[1], out type) || !Enum.IsDefined(typeof(HashType), type)) type = (HashType)(-1);
                    Console.WriteLine(Compute.CreateInstance(type).HashFile(args[2]));
                    break;
                case "strip-comments": Console.Write(CodeString.RemoveComment(File.ReadAllText(args[1]))); break;
                case "hex": Console.WriteLine(CodeString.ByteToHex(Encoding.UTF8.GetBytes(args[1]), true)); break;
                default:
                    Console.Error.WriteLine("usage: CommonExample aes-encrypt TEXT | aes-decrypt TEXT | hash TYPE FILE | strip-comments FILE | hex TEXT");
                    return 2;
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
