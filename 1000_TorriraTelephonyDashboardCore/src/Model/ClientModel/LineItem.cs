/*
 * Client row for one line: module, LineState, last CallResult, number, station, agent, call count,
 * and an elapsed time that may be null.
 */
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel
{
    public class LineItem : Item
    {
        public string ModuleName { get; set; }

        public LineState State { get; set; }

        public CallResult LastResult { get; set; }

        public string PhoneNumber { get; set; }

        public int StationNumber { get; set; }

        public string AgentName { get; set; }

        public int Calls { get; set; }

        public int? TimeElapsed { get; set; }
    }
}
