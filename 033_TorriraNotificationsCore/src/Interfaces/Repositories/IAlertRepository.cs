/*
 * Lists the subscribers for an event id, and distributes that event id to a given set of
 * subscriber ids.
 */
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces.Repositories
{
    public interface IAlertRepository
    {
        IEnumerable<SubscriberDTO> GetSubscribers(int eventId);

        void Distribute(IEnumerable<int> subscriberIds, int eventId);
    }
}
