/*
 * Turns a base64 string of Triple DES cipher text, encrypted with the fixed key and IV below, back
 * into a UTF-16 string. A null or empty input gives an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Torrira.Notifications.Services
{
    public static class Decrypter
    {
        private static string ENCRYPTION_KEY = "<BASE64_ENCRYPTION_KEY>";
        private static string ENCRYPTION_VECTOR = "<BASE64_ENCRYPTION_VECTOR>";

        public static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            var tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = Convert.FromBase64String(ENCRYPTION_KEY);
            tdes.IV = Convert.FromBase64String(ENCRYPTION_VECTOR);

            var cipherBytes = Convert.FromBase64String(value);
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, tdes.CreateDecryptor(tdes.Key, tdes.IV), CryptoStreamMode.Write);
            cs.Write(cipherBytes, 0, cipherBytes.Length);
            // FlushFinalBlock processes the last padded block; without it, the tail of the plain
            // text would be missing from ms.
            cs.FlushFinalBlock();
            var decryptedBytes = ms.ToArray();

            cs.Close();
            ms.Close();

            return Encoding.Unicode.GetString(decryptedBytes);
        }
    }
}
