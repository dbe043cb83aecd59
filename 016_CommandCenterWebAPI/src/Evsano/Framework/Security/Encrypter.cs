/*
 * Encrypts and decrypts strings with Triple DES. The key and IV are Base64 strings, taken either
 * from the "CriptoKey" and "CriptoVector" configuration entries or from the caller. Text is turned
 * into UTF-16 bytes before encryption, and the cipher bytes come back as Base64. TokenManager uses
 * the configured overloads, so its tokens only decrypt with the same configured key and vector.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Claims;
using Evsano.Framework.Security;
using Torrira.Service;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;

namespace Evsano.Framework.Security
{
    public class Encrypter
    {
        public static string Encrypt(string value)
        {
            string key = ((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoKey", "");
            string vector = ((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoVector", "");
            return Encrypt(value, key, vector);
        }

        public static string Encrypt(string value, string key, string vector)
        {
            // Null is treated like an empty string, and both still produce a ciphertext: the
            // zero-length input is padded to one full 8-byte block, which gives 12 Base64
            // characters.
            if (string.IsNullOrEmpty(value))
                value = "";

            TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
            cryptoProvider.Key = Convert.FromBase64String(key);
            cryptoProvider.IV = Convert.FromBase64String(vector);

            // UTF-16 uses two bytes per character, so "abc" becomes 6 bytes, is padded to one
            // 8-byte block and ends up as 12 Base64 characters.
            byte[] clearBytes = Encoding.Unicode.GetBytes(value);

            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(cryptoProvider.Key, cryptoProvider.IV), CryptoStreamMode.Write);
            cryptoStream.Write(clearBytes, 0, clearBytes.Length);
            // FlushFinalBlock writes the padded last block, so the memory stream must be read
            // after this call or the final block would be missing.
            cryptoStream.FlushFinalBlock();

            byte[] encryptedBytes = memoryStream.ToArray();

            cryptoStream.Close();
            memoryStream.Close();
            memoryStream = null;

            return Convert.ToBase64String(encryptedBytes);
        }
        public static string Decrypt(string value)
        {
            string key = ((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoKey", "");
            string vector = ((Torrira.Service.IConfiguration)ConfigService.Instance).GetString("CriptoVector", "");
            return Decrypt(value, key, vector);
        }
        public static string Decrypt(string value, string key, string vector)
        {
            // An empty or null input returns "" without any decryption, so Encrypt("") followed by
            // Decrypt also gives "" but by a different path.
            if (string.IsNullOrEmpty(value))
                return "";

            TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
            cryptoProvider.Key = Convert.FromBase64String(key);
            cryptoProvider.IV = Convert.FromBase64String(vector);

            // Input that is not valid Base64 throws here, and a key, IV or ciphertext that do not
            // match usually fails when the final block's padding is checked.
            byte[] bytes = Convert.FromBase64String(value);

            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(cryptoProvider.Key, cryptoProvider.IV), CryptoStreamMode.Write);

            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.FlushFinalBlock();
            byte[] decryptedBytes = memoryStream.ToArray();

            cryptoStream.Close();
            memoryStream.Close();

            // Decodes as UTF-16 to match the Encoding.Unicode used in Encrypt; a different
            // encoding here would scramble the text.
            return Encoding.Unicode.GetString(decryptedBytes);
        }
    }
}
