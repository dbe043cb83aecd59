using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.Notifications.Data.Entities
{
    /// <summary>
    /// Table that stores the different subscriber statuses
    /// </summary>
    public class Status
    {
        /// <summary>
        /// Lookup row for a subscriber status, referenced by Subscriber.Status.
        /// </summary>
        [Required]
        public int Id { get; set; } // Id

        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Name { get; set; } // Name (length: 255)

        /// <summary>
        /// Subscribers currently in this status.
        /// </summary>
        public virtual ICollection<Subscriber> Subscribers { get; set; }
        public Status()
        {
            Subscribers = new List<Subscriber>();
        }
    }

}
