/*
 * Encrypts and decrypts byte streams with Triple DES, using one key and IV held by each instance.
 * It can also wrap the ciphertext as Base64 that is then HTML- and URL-encoded, so the result
 * travels as a plain text string. The key and IV are parsed from Base64 strings given to the
 * constructor, generated at random when those strings are empty, and replaced by random values
 * when parsing fails. DesKey and DesIV return them as Base64 again. The string methods call the
 * byte methods, so decryption works only with the key and IV that did the encryption.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using Torrira.Common.Logging;

namespace Torrira.Task.BaseLib
{
    public class CriptographyManager
    {
        private const string DELIMITER = "###";
        private byte[] desKey;
        private byte[] desIV;

        public CriptographyManager()
        {
            setDefaultValues();
        }

        /// <summary>
        /// Passing string.Empty for either argument generates that value. A null argument makes
        /// Equals throw, which lands in the catch and gives both values random replacements. A
        /// generated key is 24 bytes (32 Base64 characters) and a generated IV is 8 bytes (12
        /// characters).
        /// </summary>
        public CriptographyManager(string _desKey, string _desIV)
        {
            try
            {
                TripleDES tripleDES = new TripleDESCryptoServiceProvider();
                if (_desKey.Equals(string.Empty))
                {
                    tripleDES.GenerateKey();
                    desKey = tripleDES.Key;
                }
                else
                {
                    desKey = Convert.FromBase64String(_desKey);
                }

                if (_desIV.Equals(string.Empty))
                {
                    tripleDES.GenerateIV();
                    desIV = tripleDES.IV;
                }
                else
                {
                    desIV = Convert.FromBase64String(_desIV);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, such as text that is not valid Base64, discards both values,
                // even one that already parsed, in favour of fresh random ones.
                VxLogger.Instance.LogError("CriptographyManager constructor failed with excepton default values were set.", ex);
                setDefaultValues();
            }
        }

        public string DesKey { get => Convert.ToBase64String(desKey); }

        public string DesIV { get => Convert.ToBase64String(desIV); }

        /// <summary>
        /// Encrypts the whole stream content whatever its current position, in CBC mode with PKCS7
        /// padding by default. The output is therefore the next multiple of 8 bytes above the input
        /// length: 10 input bytes give 16, and 16 give 24. On an exception it logs and returns
        /// whatever ciphertext had been written so far, which may be empty.
        /// </summary>
        public byte[] EncryptDataDES(MemoryStream _inStream)
        {
            MemoryStream memoryStream = new MemoryStream();
            byte[] returnArray = new byte[0];
            CryptoStream encStream = null;
            try
            {
                _inStream.Position = 0;
                byte[] val = _inStream.ToArray();

                var cryptoProvider = TripleDES.Create();
                encStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(desKey, desIV), CryptoStreamMode.Write);
                encStream.Write(val, 0, val.Length);
                encStream.Flush();
                // Writes the padded last block; without it the tail of the data would never reach
                // memoryStream.
                encStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Encription failed with exception", ex);
            }
            finally
            {
                // The bytes are copied out before encStream is closed, because closing the
                // CryptoStream also closes memoryStream beneath it.
                returnArray = memoryStream.ToArray();
                if (encStream != null)
                    encStream.Close();
            }
            return returnArray;
        }

        /// <summary>
        /// Decrypts the whole stream from position 0 with a single Read call. The target buffer has
        /// the ciphertext length, which is at least the plaintext length because of padding. On an
        /// exception, for example bad padding from a wrong key, it logs and returns the buffer as
        /// it stands.
        /// </summary>
        public byte[] DecryptDataDES(MemoryStream _inStream)
        {
            CryptoStream decStream = null;
            byte[] returnArray = new byte[0];
            try
            {
                _inStream.Position = 0; 

                returnArray = new byte[_inStream.ToArray().Length];
                var cryptoProvider = TripleDES.Create();
                decStream = new CryptoStream(_inStream, cryptoProvider.CreateDecryptor(desKey, desIV), CryptoStreamMode.Read);
                decStream.Read(returnArray, 0, returnArray.Length);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Decription failed with exception", ex);
            }
            finally
            {
                // Closing decStream also closes the caller's _inStream.
                if (decStream != null)
                    decStream.Close();
            }
            return returnArray;
        }

        /// <summary>
        /// Encripts stream content to an HTML safe format.
        /// </summary>
        /// <param name="_inStream">Stream to be encripted.</param>
        /// <returns>HTML safe encripted string.</returns>
        public string EncriptDataDES_HTMLSafe(MemoryStream _inStream)
        {
            var returnString = string.Empty;
            try
            {
                // Base64 uses only letters, digits, '+', '/' and '=', so HtmlEncode leaves it
                // unchanged. UrlEncode then turns '+' into %2b, '/' into %2f and '=' into %3d.
                returnString = Convert.ToBase64String(EncryptDataDES(_inStream));
                returnString = HttpUtility.HtmlEncode(returnString);
                returnString = HttpUtility.UrlEncode(returnString);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Encription to HTML Safe format failed with exception", ex);
            }
            return returnString;
        }

        /// <summary>
        /// Decripts from HTML safe format.
        /// </summary>
        /// <param name="_inEncripted">HTML safe encripted string.</param>
        /// <returns>Byte array of decripted data.</returns>
        public byte[] DecryptDataDES_FromHTMLSafe(string _inEncripted)
        {
            var returnArray = new byte[0];
            try
            {
                // Decoding runs in the reverse order of EncriptDataDES_HTMLSafe. UrlDecode turns a
                // literal '+' into a space, so the input has to be URL-encoded text such as that
                // method produces.
                _inEncripted = HttpUtility.UrlDecode(_inEncripted);
                _inEncripted = HttpUtility.HtmlDecode(_inEncripted);

                var st = new MemoryStream(Convert.FromBase64String(_inEncripted));
                returnArray = DecryptDataDES(st);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Decription from HTML Safe format failed with exception", ex);
            }
            return returnArray;
        }

        /// <summary>
        /// Gives both key and IV new random values; it is used by the parameterless constructor and
        /// as the fallback when parsing fails.
        /// </summary>
        private void setDefaultValues()
        {
            try
            {
                TripleDES tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.GenerateKey();
                desKey = tripleDES.Key;
                tripleDES.GenerateIV();
                desIV = tripleDES.IV;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Setting of default values failed with exception", ex);
            }
        }
    }
}
