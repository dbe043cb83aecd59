/*
 * Maps a module event into answered-call results: totals of agent-connected and dropped calls and
 * their hourly rates.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataCallResultsAnsweredMapper : IMapper<EventData, CallResultsAnswered>
{
    private IEventDataHelper helper;
    public EventDataCallResultsAnsweredMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }
    public CallResultsAnswered Map(EventData source)
    {
        // MODULE.TIMEELAPSED is taken as seconds. Example: 7200 s is 2 hours, so 90 connected
        // gives 45 per hour. When no time has elapsed, the raw counts are returned instead of
        // dividing by zero, and Math.Round rounds midpoints to even.
        var timeElapsed = this.helper.GetElementValue<int>(source, "MODULE.TIMEELAPSED");
        var hoursElapsed = TimeSpan.FromSeconds(timeElapsed).TotalHours;

        var nbDrop = this.helper.GetElementValue<int>(source, "MODULE.TOTALDROP");
        var connected = this.helper.GetElementValue<int>(source, "MODULE.TOTALCONNAGENT");
        return new CallResultsAnswered
        {
            ConnectedAgents = connected,
            Dropped = nbDrop,
            ConnectedAgentsPerHour = hoursElapsed > 0 ? (int)Math.Round(connected / hoursElapsed) : connected,
            DroppedPerHour = hoursElapsed > 0 ? (int)Math.Round(nbDrop / hoursElapsed) : nbDrop,
        };
    }
}
