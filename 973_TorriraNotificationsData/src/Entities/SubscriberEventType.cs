using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{

    /// <summary>
    /// Stores what event types they want notifications for and how they want the notifications
    /// </summary>
    public class SubscriberEventType
    {
        /// <summary>
        /// Both delivery channels start off, so a new subscription delivers nothing until enabled.
        /// </summary>
        public SubscriberEventType()
        {
            ReceiveAlert = false;
            ReceiveEmail = false;
        }

        /// <summary>
        /// One row per subscriber and event type chosen.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required]
        public int SubscriberId { get; set; } // SubscriberId

        /// <summary>
        /// Event type this subscription covers.
        /// </summary>
        [Required]
        public int EventTypeId { get; set; } // EventTypeId

        /// <summary>
        /// Available values are on the Frequency table.
        /// Null will be interpreted as 'Never'
        /// </summary>
        public int? FrequencyId { get; set; } // FrequencyId

        /// <summary>
        /// To whether or not receive the notification as an alert
        /// </summary>
        [Required]
        public bool ReceiveAlert { get; set; } // ReceiveAlert

        /// <summary>
        /// To whether or not receive the notification as an email
        /// </summary>
        [Required]
        public bool ReceiveEmail { get; set; } // ReceiveEmail

        // Foreign keys

        /// <summary>
        /// Parent EventType pointed by [SubscriberEventType].([EventTypeId]) (FK_EventType_SubscriberEventType_EventTypeId)
        /// </summary>
        public virtual EventType EventType { get; set; } // FK_EventType_SubscriberEventType_EventTypeId

        /// <summary>
        /// Parent Frequency pointed by [SubscriberEventType].([FrequencyId]) (FK_Frequency_SubscriberEventType_FrequencyId)
        /// </summary>
        public virtual Frequency Frequency { get; set; } // FK_Frequency_SubscriberEventType_FrequencyId

        /// <summary>
        /// Parent Subscriber pointed by [SubscriberEventType].([SubscriberId]) (FK_Subscriber_SubscriberEventType_SubscriberId)
        /// </summary>
        public virtual Subscriber Subscriber { get; set; } // FK_Subscriber_SubscriberEventType_SubscriberId
    }

}
