/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, and carries the
 * ciphertext as Base64 text. Both methods build the key from the same fixed UTF-8 string, so
 * output from Encrypt is meant to be passed to Decrypt. They handle failure differently: Encrypt
 * returns null on any error, while Decrypt lets exceptions reach the caller.
 */
using System.Security.Cryptography;
using System.Text;
using System;

namespace GalroTro.Common
{
    public class AES
    {
        public static string Encrypt(string toEncrypt)
        {
            // The key string's UTF-8 byte length must be 16, 24 or 32, or setting Key throws. It
            // must also match the string in Decrypt.
            string _Key = "YOUR_16BYTE_KEY!";
            try
            {
                byte[] key = Encoding.UTF8.GetBytes(_Key);
                byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
                using (RijndaelManaged rDel = new RijndaelManaged())
                {
                    rDel.Key = key;
                    rDel.Mode = CipherMode.ECB;
                    rDel.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform cTransform = rDel.CreateEncryptor())
                    {
                        // PKCS7 always adds padding, so 5 input bytes give one 16-byte block and
                        // 16 input bytes give 32. Sixteen bytes encode as 24 Base64 characters.
                        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
                    }
                }
            }
            catch
            {
                // A null input or an unusable key ends up here and yields null instead of an
                // exception.
                return null;
            }
        }


        public static string Decrypt(string toDecrypt)
        {
            string _Key = "YOUR_16BYTE_KEY!";

            if (string.IsNullOrEmpty(toDecrypt))
            {
                return string.Empty;
            }

            try
            {
                // Whitespace-only input is also treated as empty.
                if (string.IsNullOrEmpty(toDecrypt.Trim()))
                {
                    return string.Empty;
                }
                byte[] key = Encoding.UTF8.GetBytes(_Key);
                // Input that is not valid Base64 throws FormatException here, and the exception
                // propagates to the caller.
                byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
                using (RijndaelManaged rDel = new RijndaelManaged())
                {
                    rDel.Key = key;
                    rDel.Mode = CipherMode.ECB;
                    rDel.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform cTransform = rDel.CreateDecryptor())
                    {
                        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                        return Encoding.UTF8.GetString(resultArray);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
