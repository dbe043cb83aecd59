/*
 * Lists subscribers per event id, like the alert repository, but distributes SubscriberEmailDTO
 * records rather than bare ids.
 */
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces.Repositories
{
    public interface IEmailRepository
    {
        IEnumerable<SubscriberDTO> GetSubscribers(int eventId);

        void Distribute(IEnumerable<SubscriberEmailDTO> SubscribersEmails);
    }
}
