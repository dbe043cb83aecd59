/*
 * Client row for one agent: id, name and module, current AgentState with time spent in it, current
 * call time, total calls and an active flag.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel
{
    public class AgentItem : Item
    {
        public int AgentId { get; set; }
        public string AgentName { get; set; }
        public int ModuleId { get; set; }
        public string ModuleName { get; set; }
        public AgentState State { get; set; }
        public int CurrentStateElapsedTime { get; set; }
        public int CallElapsedTime { get; set; }
        public int TotalCalls { get; set; }
        public bool Active { get; set; }
    }
}
