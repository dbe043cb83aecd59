/*
 * Turns a stored connection string into plain text: values that already read as plain pass
 * through, and the rest are decrypted with TripleDES using this class's fixed key and vector.
 */
using System;
 

namespace Torrira.WordImport.Security.Configuration
{
    public class DbConfigService
    {
        private static bool IsEncrypted(string connectionString)
        {
            // Case-sensitive prefix test; a null argument throws here before any decryption.
            return !connectionString.StartsWith("Data Source=");
        }

        public static string DecryptConnectionString(string encryptedConnectionString)
		{
            string decryptedConnctionString = encryptedConnectionString;
		    if (IsEncrypted(encryptedConnectionString))
                decryptedConnctionString = Encrypter.Decrypt(encryptedConnectionString, _EncryptionKey, _EncryptionVector);
			return decryptedConnctionString;
		}

        private static string _EncryptionKey = "CONNECTIONKEYPLACEHOLDER00000000";
        private static string _EncryptionVector = "PLACEHOLDER=";
        
    }
}
