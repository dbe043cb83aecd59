/*
 * Storage contract for events. It checks and resolves a type id from a type name and group name,
 * writes an event under that id, and lists types.
 */
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces
{
    public interface IEventBrokerRepository
    {
        bool DoesEventTypeExist(string typeName, string groupName);

        int GetEventTypeId(string typeName, string groupName);

        int CreateEvent(EventDTO dto, int typeId);

        IEnumerable<AlertDTO> GetEventTypes();

        /// <summary>
        /// Takes the type id and an event key, and answers with a bool.
        /// </summary>
        bool MustThrottleNewEvent(int typeId, string key);
    }
}
