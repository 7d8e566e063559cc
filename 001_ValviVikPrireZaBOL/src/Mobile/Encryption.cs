using System;
using System.Security.Cryptography;
using System.Text;

namespace ValviVik.PrireZa.BOL.Mobile
{
    /// <summary>
    /// Hashing of the device tokens.
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// SHA-256 hash of the ASCII bytes of a text, as upper-case hexadecimal digits.
        /// </summary>
        public static string HashAsciiString(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.ASCII.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
