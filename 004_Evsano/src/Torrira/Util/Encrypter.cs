/*
 * Encrypts and decrypts strings with TripleDES, taking a base64 key and IV either as arguments or
 * from one of two configuration pairs. The plaintext is encoded as UTF-16 and the ciphertext is
 * returned as base64. Text encrypted with one key pair decrypts only with the same pair, for
 * example EncryptForCommandCenter with DecryptFromCommandCenter.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;


namespace Torrira.Util
{
	public class Encrypter
	{
        /// <summary>
        /// Uses the "CriptoKey" and "CriptoVector" configuration entries. Decrypt without extra
        /// arguments reads the same pair.
        /// </summary>
        public static string Encrypt(string _value)
        {
            return Encrypt(_value, Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CriptoKey", ""), Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CriptoVector", ""));
        }

        /// <summary>
        /// Uses the separate "CommandCenter_CryptoKey" and "CommandCenter_CryptoVector" pair, so
        /// its output can be read only by DecryptFromCommandCenter.
        /// </summary>
        public static string EncryptForCommandCenter(string _value)
        {
            return Encrypt(_value, Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CommandCenter_CryptoKey", ""), Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CommandCenter_CryptoVector", ""));
        }

        public static string Encrypt(string _value, string _key, string _vector)
        {
            if (string.IsNullOrEmpty(_value))
            {
                // Null becomes empty input. The cipher still emits one padded block, so the result
                // is a non-empty string, while Decrypt returns "" for empty input.
                _value = "";
            }

            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            // The key must decode to a size TripleDES accepts (16 or 24 bytes), and the IV to 8
            // bytes. Otherwise the setter throws.
            DES.Key = Convert.FromBase64String(_key);
            DES.IV = Convert.FromBase64String(_vector);

            // UTF-16LE encoding; Decrypt uses the same encoding to turn the bytes back into text.
            byte[] temp = UnicodeEncoding.Unicode.GetBytes(_value);
            MemoryStream stream = new MemoryStream();
            CryptoStream encStream = new CryptoStream(stream, DES.CreateEncryptor(DES.Key, DES.IV), CryptoStreamMode.Write);
            encStream.Write(temp, 0, temp.Length);
            // Writes the final padded block. Reading the MemoryStream before this call would miss
            // the tail of the ciphertext.
            encStream.FlushFinalBlock();

            byte[] byteTemp = stream.ToArray();
            encStream.Close();
            stream.Close();
            stream = null;
            return Convert.ToBase64String(byteTemp);
        }

        public static string Decrypt(string _value)
        {
            return Decrypt(_value, Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CriptoKey", ""), Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CriptoVector", ""));
        }

        public static string DecryptFromCommandCenter(string _value)
        {
            return Decrypt(_value, Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CommandCenter_CryptoKey", ""), Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString("CommandCenter_CryptoVector", ""));
        }

        public static string Decrypt(string _value, string _key, string _vector)
        {
            if (string.IsNullOrEmpty(_value))
            {
                // Empty input returns "" before the key or IV is parsed.
                return "";
            }

            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            DES.Key = Convert.FromBase64String(_key);
            DES.IV = Convert.FromBase64String(_vector);

            byte[] temp = Convert.FromBase64String(_value);
            MemoryStream stream = new MemoryStream();
            CryptoStream encStream = new CryptoStream(stream, DES.CreateDecryptor(DES.Key, DES.IV), CryptoStreamMode.Write);
            encStream.Write(temp, 0, temp.Length);
            // Strips the padding. A wrong key or IV, or altered ciphertext, typically fails here
            // with a CryptographicException.
            encStream.FlushFinalBlock();

            byte[] byteTemp = stream.ToArray();
            encStream.Close();
            stream.Close();

            return UnicodeEncoding.Unicode.GetString(byteTemp);
        }
	}
}
