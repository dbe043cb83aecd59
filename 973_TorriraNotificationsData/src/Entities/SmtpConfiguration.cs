using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// These are the smtp server configurations
    /// </summary>
    public class SmtpConfiguration
    {

        /// <summary>
        /// Mail server settings that several clients may share.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string ServerAddress { get; set; } // ServerAddress (length: 255)

        /// <summary>
        /// Port on the mail server, used together with UseSsl.
        /// </summary>
        [Required]
        public int Serverport { get; set; } // Serverport

        [Required]
        public bool UseSsl { get; set; } // UseSsl

        /// <summary>
        /// UserName and Password may be null for servers that take no credentials; each is limited
        /// to 255 characters.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string UserName { get; set; } // UserName (length: 255)

        [MaxLength(255)]
        [StringLength(255)]
        public string Password { get; set; } // Password (length: 255)

        // Reverse navigation

        /// <summary>
        /// Child Clients where [Client].[SmtpConfigurationId] point to this entity (FK_Client_SmtpConfiguration_SmtpConfigurationId)
        /// </summary>
        public virtual ICollection<Client> Clients { get; set; } // Client.FK_Client_SmtpConfiguration_SmtpConfigurationId
        /// <summary>
        /// Clients starts empty so new configurations can be assigned before saving.
        /// </summary>
        public SmtpConfiguration()
        {
            Clients = new List<Client>();
        }
    }

}
