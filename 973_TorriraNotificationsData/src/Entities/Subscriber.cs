using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Torrira subscribers will be stored here
    /// </summary>
    public class Subscriber
    {
        /// <summary>
        /// New subscribers default to language "EN" and status 1 so the required columns hold valid
        /// values.
        /// </summary>
        public Subscriber()
        {
            Lang = "EN";
            Status = 1;
            SubscriberAlerts = new List<SubscriberAlert>();
            SubscriberEmails = new List<SubscriberEmail>();
            SubscriberEventTypes = new List<SubscriberEventType>();
        }

        /// <summary>
        /// Primary key of the subscriber.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Usually the ResearcherId/OnlineUserId from the table [Acuity].dbo.[User]
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(200)]
        [StringLength(200)]
        public string ExternalId { get; set; } // ExternalId (length: 200)

        /// <summary>
        /// Client the subscriber belongs to.
        /// </summary>
        [Required]
        public int ClientId { get; set; } // ClientId

        /// <summary>
        /// Email is optional; it may be null when the subscriber only receives alerts.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string Email { get; set; } // Email (length: 255)

        /// <summary>
        /// usually EN or FR
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(2)]
        [StringLength(2)]
        public string Lang { get; set; } // Lang (length: 2)

        /// <summary>
        /// Default will be 1, which is the approved status.
        /// The Status table defines the other available statuses
        /// </summary>
        [Required]
        public int Status { get; set; } // Status

        // Reverse navigation

        /// <summary>
        /// Child SubscriberAlerts where [SubscriberAlert].[SubscriberId] point to this entity (FK_Subscriber_SubscriberAlert_SubscriberId)
        /// </summary>
        public virtual ICollection<SubscriberAlert> SubscriberAlerts { get; set; }

        /// <summary>
        /// Child SubscriberEmails where [SubscriberEmail].[SubscriberId] point to this entity (FK_Subscriber_SubscriberEmail_SubscriberId)
        /// </summary>
        public virtual System.Collections.Generic.ICollection<SubscriberEmail> SubscriberEmails { get; set; }

        /// <summary>
        /// Child SubscriberEventTypes where [SubscriberEventType].[SubscriberId] point to this entity (FK_Subscriber_SubscriberEventType_SubscriberId)
        /// </summary>
        public virtual System.Collections.Generic.ICollection<SubscriberEventType> SubscriberEventTypes { get; set; }

        // Foreign keys

        /// <summary>
        /// Parent Client pointed by [Subscriber].([ClientId]) (FK_Client_Subscriber_ClientId)
        /// </summary>
        public virtual Client Client { get; set; } // FK_Client_Subscriber_ClientId

        /// <summary>
        /// Parent Status pointed by [Subscriber].([Status]) (FK_Status_Subscriber_Status)
        /// </summary>
        public virtual Status Status_Status { get; set; } // FK_Status_Subscriber_Status
    }

}
