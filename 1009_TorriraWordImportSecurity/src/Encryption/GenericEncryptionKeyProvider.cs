/*
 * Builds a key by overwriting the start of a fixed template with keyBase's characters; for
 * example, "42" replaces the first two. A keyBase longer than the template throws.
 */
namespace Torrira.WordImport.Security.Encryption
{
    internal class GenericEncryptionKeyProvider : IEncryptionKeyProvider
    {
        const string encryptionkey = "ENCRYPTIONKEYPLACEHOLDER00000000";
        public string Get128BytesKey(string keyBase)
        {
            char[] key = encryptionkey.ToCharArray();
            for (int i = 0; i < keyBase.Length; i++)
            {
                key[i] = keyBase[i];
            }
            return new string(key);
        }
    }
}
