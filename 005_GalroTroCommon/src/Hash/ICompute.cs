/*
 * Names the supported hash algorithms and the one file-hashing method every hasher exposes.
 */
namespace GalroTro.Common.Hash
{
    public enum HashType
    {
        MD5,
        SHA1,
        RIPEMD160,
        SHA256,
        SHA512
    }

    public interface ICompute
    {
        string HashFile(string fileName);
    }
}
