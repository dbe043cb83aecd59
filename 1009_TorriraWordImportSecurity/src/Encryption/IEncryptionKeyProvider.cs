/*
 * Derives the key string that ticket encryption uses from a client-specific base value.
 */
namespace Torrira.WordImport.Security.Encryption
{
    internal interface IEncryptionKeyProvider
    {
        string Get128BytesKey(string keyBase);
    }
}
