/*
 * A serializable record for a database server with an encrypted password, referenced by Client
 * through three id/reference pairs. It decrypts the password lazily on first read.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class DatabaseServer
    {
        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        [DataMember]
        public virtual string ServerName { get; set; }

        [DataMember]
        public virtual string EncryptedPassword { get; set; }

        private string password;

        /// <summary>
        /// Caches the first non-empty Decrypt result. A null or empty result is retried on each
        /// read.
        /// </summary>
        public string Password
        {
            get
            {
                if (string.IsNullOrEmpty(password))
                {
                    password = Torrira.Util.Encrypter.Decrypt(EncryptedPassword);
                }
                return password;
            }
        }
    }
}
