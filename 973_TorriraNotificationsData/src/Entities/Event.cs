using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Events raised by Torrira system will be stored here
    /// </summary>
    public class Event
    {
        /// <summary>
        /// Key defaults to an empty string so the required column is never null when no key is
        /// given.
        /// </summary>
        public Event()
        {
            this.Key = "";
            SubscriberAlerts = new List<SubscriberAlert>();
            SubscriberEmails = new List<SubscriberEmail>();
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Time the event was recorded.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreationDate { get; set; } // CreationDate

        [Required]
        public int EventTypeId { get; set; } // EventTypeId

        /// <summary>
        /// Event payload text, limited to 400 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(400)]
        [StringLength(400)]
        public string Data { get; set; } // Data (length: 400)

        /// <summary>
        /// Client that raised the event.
        /// </summary>
        [Required]
        public int ClientId { get; set; } // ClientId

        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Key { get; set; } // Key (length: 255)

        // Reverse navigation
        public virtual ICollection<SubscriberAlert> SubscriberAlerts { get; set; } // SubscriberAlert.FK_Event_SubscriberAlert_EventId
        /// <summary>
        /// The alerts and emails produced for this event are its children and reference it by
        /// EventId.
        /// </summary>
        public virtual ICollection<SubscriberEmail> SubscriberEmails { get; set; } // SubscriberEmail.FK_Event_SubscriberEmail_EventId

        // Foreign keys

        /// <summary>
        /// Parent EventType pointed by [Event].([EventTypeId]) (FK_EventType_Event_EventTypeId)
        /// </summary>
        public virtual EventType EventType { get; set; } // FK_EventType_Event_EventTypeId
    }

}
