/*
 * Queues notifications in arrival order and hands each one out once, removing it as it is read.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;

namespace Torrira.Telephony.Dashboard.Services.Caches
{
    /// <inheritdoc cref="ICache{T}"/>
    public class NotificationsCache : ICache<NotificationData>
    {
        private ConcurrentQueue<NotificationData> notifications;

        /// <summary>
        /// Create a new instance of <see cref="NotificationsCache"/>
        /// </summary>
        public NotificationsCache()
        {
            notifications = new ConcurrentQueue<NotificationData>();
        }

        /// <inheritdoc/>
        public void Add(NotificationData evt)
        {
            notifications.Enqueue(evt);
        }

        /// <inheritdoc/>
        public IEnumerable<NotificationData> GetAll()
        {
            while (notifications.TryDequeue(out NotificationData notificationData))
            {
                // The loop is lazy: nothing is dequeued until the result is enumerated.
                // Enumerating empties the queue, and items enqueued during enumeration are also
                // yielded.
                yield return notificationData;
            }
        }
    }
}
