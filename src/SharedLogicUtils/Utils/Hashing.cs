/*
 * Hashes a string's UTF-8 bytes with SHA-256 and returns the digest as 64 lowercase hex
 * characters, two per byte; a null value throws from Encoding.UTF8.GetBytes.
 */
using System.Text;
using System.Security.Cryptography;

namespace SharedLogicUtils.Utils
{

    public static class Hashing
    {
        public static string GetSHA256(string value)
        {
            using (var hash = SHA256.Create())
            {
                byte[] result = hash.ComputeHash(Encoding.UTF8.GetBytes(value));
                StringBuilder builder = new StringBuilder(result.Length * 2);
                foreach (byte b in result)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
