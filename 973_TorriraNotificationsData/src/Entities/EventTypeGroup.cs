using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Groupes of notification type categories
    /// </summary>
    public class EventTypeGroup
    {
        /// <summary>
        /// A group only collects event types; the settings grid sorts by the group name by default.
        /// </summary>
        public EventTypeGroup()
        {
            EventTypes = new List<EventType>();
        }

        [Required]
        public int Id { get; set; } // Id (Primary key)

        /// <summary>
        /// Group display name, up to 1000 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(1000)]
        [StringLength(1000)]
        public string Name { get; set; } // Name (length: 1000)
        // Reverse navigation
        public virtual ICollection<EventType> EventTypes { get; set; } // EventType.FK_EventType_EventTypeGroup_GroupId
    }

}
