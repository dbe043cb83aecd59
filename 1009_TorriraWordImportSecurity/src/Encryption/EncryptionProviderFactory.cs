/*
 * Picks the key provider: the MD5-based one, or the template-based one if constructing the MD5
 * provider throws.
 */
using System;
 
 

namespace Torrira.WordImport.Security.Encryption
{
    internal static class EncryptionProviderFactory
    {
        internal static IEncryptionKeyProvider Create()
        {
            try
            {
                return new MD5EncryptionKeyProvider();
            }
            catch (Exception)
            {
                return new GenericEncryptionKeyProvider();
            }
        }
    }
}
