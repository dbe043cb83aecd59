using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using System.Security.Permissions;

namespace Evsano.Framework.Security
{
    /// <summary>
    /// Helper class for hashing passwords
    /// 
    /// Password hashing References:
    /// 
    /// http://stackoverflow.com/questions/18252023/how-to-store-salted-password-in-database
    /// http://stackoverflow.com/questions/1002473/does-net-framework-4-0-have-an-sha512-implementation
    /// http://stackoverflow.com/questions/8591975/sha512managed-instance-or-sha512cryptoserviceprovider-instance
    /// </summary>
    public static class SecureHashing
    {
        /// <summary>
        /// get random bytes
        /// </summary>
        public static byte[] GenerateSalt(int saltLength)
        {
            byte[] salt = new byte[saltLength];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetNonZeroBytes(salt);
            }
            return salt;
        }

        /// <summary>
        /// concatentate password bytes with salt bytes and return hashed byte[]
        /// </summary>
        public static byte[] HashPasswordWithSalt(string password, byte[] salt)
        {
            // length in bytes of the hash, thus 64 bytes = 512 bits
            var concatPasswordandSalt = Encoding.Unicode.GetBytes(password);
            List<byte> concat = new List<byte>();
            concat.AddRange(concatPasswordandSalt);
            concat.AddRange(salt);
            return HashWithSHA512(concat);
        }

        /// <summary>
        /// hashing method for sha512.  
        /// uses a SHA512Managed instance; on FIPS compliant machines it throws,
        /// so we catch the exception and use a SHA512CryptoServiceProvider instance
        /// </summary>
        public static byte[] HashWithSHA512(IEnumerable<byte> bytes)
        {
            bool useCryptoServiceProvider = false;
            byte[] retValue = null;
            try
            {
                using (var hashAlgorithm = new SHA512Managed())
                {
                    retValue = hashAlgorithm.ComputeHash(bytes.ToArray());
                }
                
            } catch ( System.InvalidOperationException )
            {
                useCryptoServiceProvider = true;
            }

            if (useCryptoServiceProvider)
            {
                using (var saltChecker = new SHA512CryptoServiceProvider())
                {
                    retValue = saltChecker.ComputeHash(bytes.ToArray());
                }
            }
            return retValue;
            
        }

        /// <summary>
        /// Requirements:
        /// (1)  password for guest-user must be null
        /// (2) password of logged in user must be provided and must match the logged in user's existing password
        /// </summary>
        public static bool PasswordsAreEqual(byte[] currentPassword, byte[] currentSalt, string newPassword)
        {
            //  handle guest-user case
            if ((currentPassword == null && String.IsNullOrEmpty(newPassword)))
            {
                return true;
            }
            else if ((currentPassword != null && currentSalt != null && !String.IsNullOrEmpty(newPassword)))
            {
                byte[] testHash = HashPasswordWithSalt(newPassword, currentSalt);
                return currentPassword.SequenceEqual<byte>(testHash);
            }

            //all other cases are invalid
            return false;
        }
    }
}
