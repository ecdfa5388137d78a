/*
 * Hashes a string with MD5 and returns the digest as 32 lowercase hex characters.
 */
using System.Text;
using System.Security.Cryptography;

namespace WELBEZO.Common
{
    public class Md5Encrypt
    {
        public static string GetMd5Hash(string input)
        {         
            MD5 md5Hasher = MD5.Create();
            // Encoding.Default sets the bytes, so the same text can hash differently where the
            // default encoding differs.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" writes two digits per byte, e.g. 10 becomes "0a".
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }
}
