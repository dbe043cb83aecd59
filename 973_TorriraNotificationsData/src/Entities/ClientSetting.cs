using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// Client configurations will be stored here
    /// </summary>
    public class ClientSetting
    {
        /// <summary>
        /// Holds one key and value pair of settings for a client.
        /// </summary>
        public ClientSetting()
        {
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Foreign key to the owning client.
        /// </summary>
        [Required]
        public int ClientId { get; set; } // Client_Id

        /// <summary>
        /// Key and value are both limited to 255 characters, so longer settings must be split or
        /// stored elsewhere.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Key { get; set; } // Key (length: 255)

        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Value { get; set; } // Value (length: 255)

        // Foreign keys

        /// <summary>
        /// Parent Client pointed by [ClientSetting].([ClientId]) (FK_Client_ClientSetting_Client_Id)
        /// </summary>
        public virtual Client Client { get; set; } // FK_Client_ClientSetting_Client_Id
    }

}
