/*
 * Hashes a file's contents with a chosen algorithm and returns the digest as uppercase
 * hexadecimal. CreateInstance maps a HashType to a nested hasher. Each hasher returns an empty
 * string when the file does not exist; otherwise it creates and disposes its algorithm and hands
 * it to the shared HashData. HashData streams the file read-only into ComputeHash and formats the
 * resulting bytes through ByteArrayToHexString.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace GalroTro.Common.Hash
{
    public class Compute
    {
        /// <summary>
        /// Each call returns a new hasher. A value outside the five enum members, such as one cast
        /// from an integer, throws a plain Exception.
        /// </summary>
        public static ICompute CreateInstance(HashType hashType)
        {
            ICompute compute = null;
            switch (hashType)
            {
                case HashType.MD5:
                    compute = new ComputeMD5();
                    break;
                case HashType.SHA1:
                    compute = new ComputeSha1();
                    break;
                case HashType.RIPEMD160:
                    compute = new ComputeRIPEMD160();
                    break;
                case HashType.SHA256:
                    compute = new ComputeSHA256();
                    break;
                case HashType.SHA512:
                    compute = new ComputeSHA512();
                    break;
                default:
                    throw new Exception("只支持MD5、SHA1、RIPEMD160、SHA256、SHA512算法");
            }
            return compute;
        }


        class ComputeMD5 : ICompute
        {
            public string HashFile(string fileName)
            {
                // A missing file gives an empty string rather than an exception, so callers must
                // check for it.
                if (!File.Exists(fileName))
                    return string.Empty;

                using (HashAlgorithm algorithm = MD5.Create())
                {
                    return HashData(fileName, algorithm);
                }
            }
        }

        class ComputeSha1 : ICompute
        {
            public string HashFile(string fileName)
            {
                if (!File.Exists(fileName))
                    return string.Empty;

                using (HashAlgorithm algorithm = System.Security.Cryptography.SHA1.Create())
                {
                    return HashData(fileName, algorithm);
                }
            }
        }


        class ComputeRIPEMD160 : ICompute
        {
            public string HashFile(string fileName)
            {
                if (!File.Exists(fileName))
                    return string.Empty;

                using (HashAlgorithm algorithm = RIPEMD160.Create())
                {
                    return HashData(fileName, algorithm);
                }
            }
        }


        class ComputeSHA256 : ICompute
        {
            public string HashFile(string fileName)
            {
                if (!File.Exists(fileName))
                    return string.Empty;

                using (HashAlgorithm algorithm = SHA256.Create())
                {
                    return HashData(fileName, algorithm);
                }
            }
        }


        class ComputeSHA512 : ICompute
        {
            public string HashFile(string fileName)
            {
                if (!File.Exists(fileName))
                    return string.Empty;

                using (HashAlgorithm algorithm = SHA512.Create())
                {
                    return HashData(fileName, algorithm);
                }
            }
        }

        private static string HashData(string fileName, HashAlgorithm algorithm)
        {
            // ComputeHash reads the stream to its end, and the stream is closed before the digest
            // is returned.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return ByteArrayToHexString(algorithm.ComputeHash(stream));
            }
        }

        private static string ByteArrayToHexString(byte[] buf)
        {
            // BitConverter yields text such as "0A-FF", and removing the dashes gives "0AFF". The
            // result has two characters per digest byte, for example 32 for MD5 and 64 for SHA256.
            return BitConverter.ToString(buf).Replace("-", "");
        }



    }
}
