/*
 * Client row for an ACD queue: module and project names, elapsed time, call, drop and connected
 * counts, waiting agents, drop rate and SLA.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel
{
    public class AcdItem : Item
    {
        public string ModuleName { get; set; }
        public string ProjectName { get; set; }
        public int TimeElapsed { get; set; }
        public int Calls { get; set; }
        public int Drop { get; set; }
        public decimal DropRate { get; set; }
        public int Connected { get; set; }
        public int AgentsWaiting { get; set; }
        public decimal Sla { get; set; }
    }
}
