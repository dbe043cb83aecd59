using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// The notification type categories
    /// </summary>
    public class EventType
    {
        /// <summary>
        /// Primary key of the event type.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id (Primary key)

        [Required(AllowEmptyStrings = true)]
        [MaxLength(1000)]
        [StringLength(1000)]
        public string Name { get; set; } // Name (length: 1000)

        /// <summary>
        /// Every event type belongs to exactly one group.
        /// </summary>
        [Required]
        public int GroupId { get; set; } // GroupId

        // Reverse navigation
        public virtual ICollection<Event> Events { get; set; } // Event.FK_EventType_Event_EventTypeId
        /// <summary>
        /// Subscriptions that choose this event type, each with its own delivery choices.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<SubscriberEventType> SubscriberEventTypes { get; set; } // SubscriberEventType.FK_EventType_SubscriberEventType_EventTypeId

        // Foreign keys

        /// <summary>
        /// Parent EventTypeGroup pointed by [EventType].([GroupId]) (FK_EventType_EventTypeGroup_GroupId)
        /// </summary>
        public virtual EventTypeGroup EventTypeGroup { get; set; } // FK_EventType_EventTypeGroup_GroupId

        /// <summary>
        /// Child collections start empty so new types can be used before saving.
        /// </summary>
        public EventType()
        {
            Events = new List<Event>();
            SubscriberEventTypes = new List<SubscriberEventType>();
        }
    }

}
