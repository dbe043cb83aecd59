/*
 * Client row for one dialing module, plus the nested statistics types for its lines, call results,
 * agents and agent times. A new ModuleItem creates each of those four groups, and CallResults in
 * turn creates its details and answered parts, so counters can be filled without null checks.
 * AgentsTimesDetails turns a count, a summed time and a reference period into rounded totals,
 * hourly rates and averages.
 */
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;
using System;
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel
{
    public class ModuleItem : Item
    {
        /// <summary>
        /// AgentsTimes is created empty: its four entries stay null until set, since
        /// AgentsTimesDetails has no parameterless constructor.
        /// </summary>
        public ModuleItem()
        {
            Lines = new Lines();
            CallResults = new CallResults();
            Agents = new Agents();
            AgentsTimes = new AgentsTimes();
        }

        public int NumberServerId { get; set; }

        public string ModuleName { get; set; }

        public string ProjectName { get; set; }

        public ProjectState State { get; set; }

        public int TimeElapsed { get; set; }

        public ProntoModuleType Type { get; set; }

        public decimal DropRate { get; set; }

        public int AgentsLogged { get; set; }

        public int AgentsMax { get; set; }

        public int Buffer { get; set; }

        public BufferSize Size { get; set; }

        public decimal Threshold { get; set; }

        public CadenceType Cadence { get; set; }

        public decimal CadenceRate { get; set; }

        public decimal TargetDropRate { get; set; }

        public CallResults CallResults { get; set; }

        // Line Statistics
        public Lines Lines { get; set; }

        public Agents Agents { get; set; }

        public AgentsTimes AgentsTimes { get; set; }
    }
}

namespace Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics
{
    public class Agents
    {
        public int Allowed { get; set; }

        public int LoggedIn { get; set; }

        // Number agents actually on calls preview dialing is not counted
        public int PreviewCall { get; set; }

        public int Automatic { get; set; }

        // Number agents waiting for an automatic call
        public int Waiting { get; set; }

        // Number agents in manual pause
        public int Pause { get; set; }

        // Number agents doing post-call work
        public int WrapUp { get; set; }

        public int Talking { get; set; }
    }

    public class AgentsTimes
    {
        public AgentsTimesDetails WrapUp { get; set; }

        public AgentsTimesDetails Talking { get; set; }

        public AgentsTimesDetails Pause { get; set; }

        public AgentsTimesDetails Waiting { get; set; }
    }

    public class AgentsTimesDetails
    {
        private double total;

        /// <summary>
        /// value sets NbTime, totalTime sets TotalTime, and total is kept private for the derived
        /// figures.
        /// </summary>
        public AgentsTimesDetails(double value, double total, double totalTime)
        {
            this.total = total;
            NbTime = value;
            TotalTime = totalTime;
        }

        public double NbTime { get; set; }

        public double TotalTime { get; set; }

        /// <summary>
        /// Convert.ToInt64 rounds halves to even: 2.5 gives 2, 3.5 gives 4.
        /// </summary>
        public long Total => Convert.ToInt64(total);

        /// <summary>
        /// Scales total to one hour of TotalTime: 600 over 7200 gives 600*3600/7200 = 300. Zero or
        /// negative TotalTime yields 0 instead of an infinite value that Convert.ToInt64 would
        /// reject.
        /// </summary>
        public long PerHour => Convert.ToInt64(TotalTime > 0 ? (total * 3600 / TotalTime) : 0);

        /// <summary>
        /// Mean time per occurrence: total 900 over NbTime 4 gives 225; NbTime of 0 or less yields
        /// 0.
        /// </summary>
        public long Average => Convert.ToInt64(NbTime > 0 ? (total / NbTime) : 0);
    }


    public class CallResults
    {
        public CallResults()
        {
            Details = new CallResultsDetails();
            Answered = new CallResultsAnswered();
        }

        public CallResultsDetails Details { get; set; }

        public CallResultsAnswered Answered { get; set; }
    }

    public class CallResultsAnswered
    {
        public int ConnectedAgents { get; set; }

        public int ConnectedAgentsPerHour { get; set; }

        public int Dropped { get; set; }

        public int DroppedPerHour { get; set; }
    }

    public class CallResultsDetails
    {
        public int Answered { get; set; }

        public int NoAnswer { get; set; }

        public int Busy { get; set; }

        public int NoRing { get; set; }

        public int AnsMachine { get; set; }

        public int FaxTone { get; set; }

        public int Disconnect { get; set; }

        public int NoDialtone { get; set; }

        public int Total { get; set; }

        /// <summary>
        /// The part of Total outside the eight named counts: Total 100 with 40 answered, 30 no
        /// answer and 10 busy gives 20; it is negative if the named counts exceed Total.
        /// </summary>
        public int Other => Total - Answered - NoAnswer - Busy - NoRing - AnsMachine - FaxTone - Disconnect -
                            NoDialtone;
    }

    public class Lines
    {
        public int LinesUsed { get; set; }

        public int Max { get; set; }

        public int MaxConnected { get; set; }

        public int Connected { get; set; }

        public int MaxDialing { get; set; }

        public int Dialing { get; set; }

        public int Required { get; set; }

        public int MaxRequired { get; set; }

        public int Allowed { get; set; }

        public int TotalCalls { get; set; }
    }
}
