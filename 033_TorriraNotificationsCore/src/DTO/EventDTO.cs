/*
 * Carries one event's fields. The parameterless constructor leaves every property for setters to
 * fill, while the other constructor fills five of them from caller-supplied values.
 */
using Evsano.API.DTO;
using System;

namespace Torrira.Notifications.Core.DTO
{
    public class EventDTO
    {
        /// <summary>
        /// Only Id and TypeName carry DataTableSearchable from Evsano.API.DTO; the other properties
        /// do not.
        /// </summary>
        [DataTableSearchable]
        public int Id { get; set; }

        public string ClientName { get; set; }

        public DateTime CreationDate { get; set; }

        public string Data { get; set; }

        public string GroupName { get; set; }

        public DateTime? ReadDate { get; set; }

        [DataTableSearchable]
        public string TypeName { get; set; }

        public string Key { get; set; }

        public EventDTO()
        {
        }

        /// <summary>
        /// Id, CreationDate and ReadDate stay at their defaults here: zero, DateTime.MinValue and
        /// null.
        /// </summary>
        public EventDTO(string clientName, string data, string groupName, string typeName, string key)
        {
            ClientName = clientName;
            Data = data;
            GroupName = groupName;
            TypeName = typeName;
            Key = key;
        }
    }
}
