/*
 * Builds the client's module item from one cached module event. Scalar fields come from the
 * event's named elements through the helper, and each statistics block comes from its own injected
 * mapper run on the same event. The agents block is mapped once and reused for the logged-in and
 * maximum counts. The drop rate is worked out last, from the lines and answered blocks already on
 * the item.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

/// <summary>
/// Module item built from the module's own elements and the statistics mappers.
/// </summary>
public class EventDataModuleItemMapper : IMapper<EventData, ModuleItem>
{
    private readonly IEventDataHelper helper;
    private readonly IMapper<EventData, Lines> linesMapper;
    private readonly IMapper<EventData, Agents> agentsMapper;
    private readonly IMapper<EventData, AgentsTimes> agentsTimesMapper;
    private readonly IMapper<EventData, CallResultsDetails> detailsMapper;
    private readonly IMapper<EventData, CallResultsAnswered> answeredMapper;

    public EventDataModuleItemMapper(IEventDataHelper helper, IMapper<EventData, Lines> linesMapper,
        IMapper<EventData, Agents> agentsMapper, IMapper<EventData, AgentsTimes> agentsTimesMapper,
        IMapper<EventData, CallResultsDetails> detailsMapper, IMapper<EventData, CallResultsAnswered> answeredMapper)
    {
        this.helper = helper;
        this.linesMapper = linesMapper;
        this.agentsMapper = agentsMapper;
        this.agentsTimesMapper = agentsTimesMapper;
        this.detailsMapper = detailsMapper;
        this.answeredMapper = answeredMapper;
    }

    public ModuleItem Map(EventData source)
    {
        // Mapped before the item is built, so one result feeds AgentsLogged, AgentsMax and Agents
        // rather than three separate mappings.
        var agents = agentsMapper.Map(source);
        var item = new ModuleItem
        {
            Id = source.Id,
            ServerId = source.ProntoServerId,
            ItemType = source.Type,
            NumberServerId = source.NumberServerId,
            ModuleName = helper.GetElementValue(source, "MODULE.DIRSRVITEM.NAME"),
            ProjectName = helper.GetProjectName(source, "MODULE.DIRSRVITEM.PATH"),
            State = (ProjectState)helper.GetElementValue<int>(source, "MODULE.STATE"),
            Type = (ProntoModuleType)helper.GetElementValue<int>(source, "MODULE.TYPE"),
            TimeElapsed = helper.GetElementValue<int>(source, "MODULE.TIMEELAPSED"),
            AgentsLogged = agents.LoggedIn,
            AgentsMax = agents.Allowed,
            Lines = linesMapper.Map(source),
            Agents = agents,
            AgentsTimes = agentsTimesMapper.Map(source),
            CallResults = new CallResults { Details = detailsMapper.Map(source), Answered = answeredMapper.Map(source) }
        };

        // Same rule as the ACD queues: dropped over all calls, to two places, and 0 with no calls.
        if (item.Lines.TotalCalls > 0)
        {
            // The cast to decimal keeps this from being integer division. For example, 3 dropped
            // of 40 calls gives 0.075, rounded to 0.08. decimal.Round rounds a midpoint to the
            // even digit, so 0.125 becomes 0.12.
            item.DropRate = decimal.Round((decimal)item.CallResults.Answered.Dropped / item.Lines.TotalCalls, 2);
        }

        return item;
    }
}
