/*
 * Hashes keyBase's UTF-16 bytes with MD5 and returns the 16-byte digest as Base64, which Encrypter
 * decodes into a valid TripleDES key.
 */
using System.Security.Cryptography;
using System.Text;

namespace Torrira.WordImport.Security.Encryption
{
    internal class MD5EncryptionKeyProvider : IEncryptionKeyProvider
    {
        public string Get128BytesKey(string keyBase)
        {
            var m = new MD5CryptoServiceProvider();
            return System.Convert.ToBase64String(m.ComputeHash(Encoding.Unicode.GetBytes(keyBase)));
        }
    }
}
