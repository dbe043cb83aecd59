/*
 * Base of all client rows, identified by id and server id, with ItemType telling which row kind it
 * is.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel
{
    public class Item
    {
        public int Id { get; set; }
        public int ServerId { get; set; }

        // module, number, line, acd, agent
        public EventType ItemType { get; set; }
    }
}
