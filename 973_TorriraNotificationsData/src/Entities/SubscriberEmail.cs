using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// The emails send to the subscribers for an event will be stored in here
    /// </summary>
    public class SubscriberEmail
    {
        /// <summary>
        /// One row per email queued for a subscriber and event.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required]
        public int SubscriberId { get; set; } // SubscriberId

        [Required]
        public int EventId { get; set; } // EventId

        /// <summary>
        /// Time the email row was created.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreationDate { get; set; } // CreationDate

        /// <summary>
        /// Stays null until the email is sent.
        /// </summary>
        [DataType(DataType.DateTime)]
        public DateTime? SendDate { get; set; } // SendDate

        // Foreign keys

        /// <summary>
        /// Parent Event pointed by [SubscriberEmail].([EventId]) (FK_Event_SubscriberEmail_EventId)
        /// </summary>
        public virtual Event Event { get; set; } // FK_Event_SubscriberEmail_EventId

        /// <summary>
        /// Parent Subscriber pointed by [SubscriberEmail].([SubscriberId]) (FK_Subscriber_SubscriberEmail_SubscriberId)
        /// </summary>
        public virtual Subscriber Subscriber { get; set; } // FK_Subscriber_SubscriberEmail_SubscriberId
    }

}
