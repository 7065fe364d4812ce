using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FT.GenericBL
{
    public static class GenericMethods
    {
        // AES-256-CBC with PKCS7 padding, the key the SHA-256 of the key string; 'E' gives Base64 of
        // a random IV followed by the cipher text, 'D' takes that back to the text.
        public static string AESEncodeDecode(string text, char mode, string key)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                if (mode == 'E')
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                    return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
                }
                byte[] data = Convert.FromBase64String(text);
                aes.IV = data.Take(16).ToArray();
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
            }
        }

        // The value encrypted with the site's query-string key, escaped for a query string.
        public static string EncryptQueryString(string value)
        {
            return Uri.EscapeDataString(AESEncodeDecode(value, 'E', ConfigurationManager.AppSettings["QUERYSTRING_KEY"]));
        }

        // Every character replaced by the next one.
        public static string EncodeToNextChar(string value)
        {
            return new string(value.Select(c => (char)(c + 1)).ToArray());
        }
    }
}
