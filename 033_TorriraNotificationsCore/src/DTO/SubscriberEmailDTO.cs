/*
 * Links a subscriber id to an event id, with a creation time and a SendDate that may be null.
 */
using System;

namespace Torrira.Notifications.Core.DTO
{
    public class SubscriberEmailDTO
    {
        public int Id { get; set; }

        public int SubscriberId { get; set; }

        public int EventId { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime? SendDate { get; set; }
    }
}
