/*
 * Symmetric TripleDES helpers that exchange Base64 text. Encrypt turns UTF-16 text into Base64
 * ciphertext and Decrypt reverses it. Both take the key and IV as Base64 strings, so both sides
 * must use the same pair.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Torrira.WordImport.Security
{
    public class Encrypter
    {
        public static string Encrypt(string value, string key, string vector)
        {
            // Null is treated as empty, and empty input still yields one padded block of
            // ciphertext.
            if (string.IsNullOrEmpty(value)) value = string.Empty;

            byte[] buffer = System.Text.Encoding.Unicode.GetBytes(value);

            string returnValue = string.Empty;
              
            TripleDESCryptoServiceProvider cryptoService = new TripleDESCryptoServiceProvider();
            // The key must decode to 16 or 24 bytes and the IV to 8 bytes, or these setters throw.
            cryptoService.Key = System.Convert.FromBase64String(key);
            cryptoService.IV = System.Convert.FromBase64String(vector);
             

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cStream = new CryptoStream(ms, cryptoService.CreateEncryptor(cryptoService.Key, cryptoService.IV), CryptoStreamMode.Write))
                {
                    cStream.Write(buffer, 0, buffer.Length);
                    // Writes the final padded block; reading ms before this would miss it.
                    cStream.FlushFinalBlock();
                    returnValue = Convert.ToBase64String(ms.ToArray());
                }
            }
            return returnValue;
        }

        public static string Decrypt(string value, string key, string vector)
        {
            // Null or empty input returns empty without any decryption.
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // Input that is not Base64 throws here.
            byte[] buffer = Convert.FromBase64String(value);
             string returnValue = string.Empty;

               TripleDESCryptoServiceProvider cryptoService = new TripleDESCryptoServiceProvider();
               cryptoService.Key = System.Convert.FromBase64String(key);
               cryptoService.IV = System.Convert.FromBase64String(vector);
              

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cStream = new CryptoStream(ms, cryptoService.CreateDecryptor(cryptoService.Key, cryptoService.IV), CryptoStreamMode.Write))
                {
                    cStream.Write(buffer, 0, buffer.Length);
                    cStream.FlushFinalBlock();
                    // The plaintext bytes are read as UTF-16, matching Encrypt's encoding.
                    returnValue = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }

            return returnValue;
        }

    } 
}
