/*
 * Maps a module event into agent head counts. Most counts come straight from MODULE.AGENTS
 * elements, and Waiting and Automatic are derived.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataAgentsMapper : IMapper<EventData, Agents>
{
    private IEventDataHelper helper;
    public EventDataAgentsMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }

    public Agents Map(EventData source)
    {
        // Waiting adds the NBTERMINATECALL agents to the NBWAITING ones, and Automatic is the
        // logged-in total minus previewing agents. Example: total 10, previewing 3, waiting 4 and
        // terminating 2 give LoggedIn 10, Automatic 7 and Waiting 6.
        var termCalls = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBTERMINATECALL");
        var waitings = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBWAITING");
        var total = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.TOTAL");
        var previewingAgents = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBPREVIEWCALL");
        return new Agents
        {
            Allowed = this.helper.GetElementValue<int>(source, "MODULE.MAXAGENTS"),
            Talking = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBCONNECTED"),
            PreviewCall = previewingAgents,
            Pause = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBPAUSED"),
            WrapUp = this.helper.GetElementValue<int>(source, "MODULE.AGENTS.NBWRAPUP"),
            LoggedIn = total,
            Waiting = waitings + termCalls,
            Automatic = total - previewingAgents,
        };
    }
}
