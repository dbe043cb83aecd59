/*
 * Entry contract that takes a new EventDTO and lists event types as AlertDTO items.
 */
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces
{
    public interface IEventBroker
    {
        void CreateNotification(EventDTO dto);

        IEnumerable<AlertDTO> GetEventTypes();
    }
}
