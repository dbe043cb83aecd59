/*
 * Publishes an event as in-app alerts: it gets the event's subscribers from the repository and
 * records the event against their ids in one batch call.
 */
using System.Linq;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces.Repositories;
using Torrira.Notifications.Core.Interfaces.Services;

namespace Torrira.Notifications.Services
{
    public class AlertService : IPublishService
    {
        private IAlertRepository repository;

        public AlertService(IAlertRepository repository)
        {
            this.repository = repository;
        }

        public void Distribute(EventDTO evt)
        {
            var subscribers = repository.GetSubscribers(evt.Id);

            // With no subscribers, the batch call is skipped.
            if (subscribers.Count() == 0)
                return;

            var subscriberIds = subscribers.Select(x => x.Id);
            repository.Distribute(subscriberIds, evt.Id);
        }
    }
}
