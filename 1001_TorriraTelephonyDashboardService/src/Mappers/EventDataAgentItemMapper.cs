/*
 * Maps an agent event into an AgentItem, deriving elapsed times from module and agent time
 * elements and an active flag from the agent state.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataAgentItemMapper : IMapper<EventData, AgentItem>
{
    private IEventDataHelper helper;
    public EventDataAgentItemMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }

    public AgentItem Map(EventData source)
    {
        // All three times are read as integers and subtracted from MODULE.TIMEELAPSED. Example:
        // current 5000, timer start 4700 and call start 4900 give 300 in the current state and a
        // call of 100.
        var currentTime = this.helper.GetElementValue<int>(source, "MODULE.TIMEELAPSED");
        var timerStartTime = this.helper.GetElementValue<int>(source, "AGENT.TIMERSTARTTIME");
        var callStartTime = this.helper.GetElementValue<int>(source, "AGENT.CALLSTARTTIME");
        var currentStateTime = currentTime - timerStartTime;
        // A call start of zero or below is treated as no call, giving 0 instead of currentTime
        // itself.
        var callTime = callStartTime > 0 ? currentTime - callStartTime : 0;
        // AGENT.STATE is cast straight to AgentState, so a number with no matching member passes
        // through unchanged.
        var state = (AgentState)this.helper.GetElementValue<int>(source, "AGENT.STATE");
        // An agent counts as inactive only when the AGENT.~ element is present and the state is
        // NotUsed (logged out).
        var inactive = this.helper.GetElementValue<string>(source, "AGENT.~") != null
            && state == AgentState.NotUsed;

        return new AgentItem
        {
            Id = source.Id,
            ServerId = source.ProntoServerId,
            ItemType = source.Type,
            ModuleId = this.helper.GetElementValue<int>(source, "AGENT.PROJECTID"),
            ModuleName = this.helper.GetElementValue(source, "MODULE.DIRSRVITEM.NAME"),
            AgentId = this.helper.GetElementValue<int>(source, "AGENT.AGENTID"),
            AgentName = this.helper.GetElementValue<string>(source, "AGENT.NAME"),
            State = state,
            CurrentStateElapsedTime = currentStateTime,
            CallElapsedTime = callTime,
            TotalCalls = this.helper.GetElementValue<int>(source, "AGENT.TOTALCALL"),
            Active = !inactive,
        };
    }
}
