using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// The alerts send to the subscribers for an event will be stored in here
    /// </summary>
    public class SubscriberAlert
    {
        /// <summary>
        /// New alerts start with status 1.
        /// </summary>
        public SubscriberAlert()
        {
            this.Status = 1;
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Subscriber who receives the alert.
        /// </summary>
        [Required]
        public int SubscriberId { get; set; } // SubscriberId

        /// <summary>
        /// Event the alert was created for.
        /// </summary>
        [Required]
        public int EventId { get; set; } // EventId

        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreationDate { get; set; } // CreationDate

        /// <summary>
        /// Default is always 1 - Unread
        /// </summary>
        [Required]
        public int Status { get; set; } // Status

        /// <summary>
        /// Stays null until the alert is read.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? ReadDate { get; set; } // ReadDate

        // Foreign keys

        /// <summary>
        /// Parent Event pointed by [SubscriberAlert].([EventId]) (FK_Event_SubscriberAlert_EventId)
        /// </summary>
        public virtual Event Event { get; set; } // FK_Event_SubscriberAlert_EventId

        /// <summary>
        /// Parent Subscriber pointed by [SubscriberAlert].([SubscriberId]) (FK_Subscriber_SubscriberAlert_SubscriberId)
        /// </summary>
        public virtual Subscriber Subscriber { get; set; } // FK_Subscriber_SubscriberAlert_SubscriberId
    }

}
