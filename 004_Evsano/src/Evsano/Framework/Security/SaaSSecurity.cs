/*
 * Checks whether an add-on assembly sitting beside the running assembly can be loaded, and offers
 * an AES routine that decrypts an incoming message. Validate gets the file location from
 * GetAssemblyPath.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Evsano.Framework.Security
{
    public class SaaSSecurity
    {
        private const string AssemblyFileName = "Evsano.SaaS.dll";

        public const string IsSaaSSettingKey = "IsSaaS";

        public byte[] PublicKey { get; private set; }

        /// <summary>
        /// Any exception while loading, such as a missing or unreadable file, is caught and
        /// reported as false.
        /// </summary>
        internal bool Validate()
        {
            try
            {
                var assembly = Assembly.LoadFrom(GetAssemblyPath());

                var type = assembly.GetType("Evsano.SaaS.Security");

                return true;
            }
            catch { }

            return false;
        }

        private string GetAssemblyPath()
        {
            var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var localPath = Uri.UnescapeDataString(uriBuilder.Path);
            return $"{System.IO.Path.GetDirectoryName(localPath)}\\{AssemblyFileName}";
        }

        public void Receive(byte[] encryptedMessage, byte[] iv)
        {
            using (Aes aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = null;
                aesAlg.IV = iv;
                using (System.IO.MemoryStream msDecrypt = new System.IO.MemoryStream())
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, aesAlg.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    csDecrypt.Write(encryptedMessage, 0, encryptedMessage.Length);
                    // Closing flushes the final block and removes padding before the memory stream
                    // is read. ToArray still works on a closed MemoryStream.
                    csDecrypt.Close();
                    var decrypted = Encoding.UTF8.GetString(msDecrypt.ToArray());

                    return;
                }
            }
        }
    }
}
