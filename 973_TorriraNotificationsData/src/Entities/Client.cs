using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Torrira Clients that connect will be stored here
    /// </summary>
    public class Client
    {
        /// <summary>
        /// Primary key of the client account.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Name { get; set; } // Name (length: 255)

        /// <summary>
        /// Every client must point to one mail server configuration; several clients may share the
        /// same one.
        /// </summary>
        [Required]
        public int SmtpConfigurationId { get; set; } // SmtpConfigurationId

        // Reverse navigation

        /// <summary>
        /// Child ClientSettings where [ClientSetting].[Client_Id] point to this entity (FK_Client_ClientSetting_Client_Id)
        /// </summary>
        public virtual System.Collections.Generic.ICollection<ClientSetting> ClientSettings { get; set; } // ClientSetting.FK_Client_ClientSetting_Client_Id

        /// <summary>
        /// Child Frequencies where [Frequency].[Client_Id] point to this entity (FK_Client_Frequency_Client_Id)
        /// </summary>
        public virtual System.Collections.Generic.ICollection<Frequency> Frequencies { get; set; } // Frequency.FK_Client_Frequency_Client_Id
        public virtual System.Collections.Generic.ICollection<Subscriber> Subscribers { get; set; }

        // Foreign keys

        /// <summary>
        /// Parent SmtpConfiguration pointed by [Client].([SmtpConfigurationId]) (FK_Client_SmtpConfiguration_SmtpConfigurationId)
        /// </summary>
        public virtual SmtpConfiguration SmtpConfiguration { get; set; } // FK_Client_SmtpConfiguration_SmtpConfigurationId
        /// <summary>
        /// Collections start empty so callers can add children without null checks before the
        /// entity is saved.
        /// </summary>
        public Client()
        {

            ClientSettings = new List<ClientSetting>();
            Frequencies = new List<Frequency>();
            Subscribers = new List<Subscriber>();
        }
    }

}
