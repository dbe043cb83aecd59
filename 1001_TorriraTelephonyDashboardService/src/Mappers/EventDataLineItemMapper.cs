using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

/// <summary>
/// Line item; the module and agent names come from the project and agent events the cache
/// combined into the line.
/// </summary>
public class EventDataLineItemMapper : IMapper<EventData, LineItem>
{
    private readonly IEventDataHelper helper;

    public EventDataLineItemMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }

    public LineItem Map(EventData source)
    {
        return new LineItem
        {
            Id = source.Id,
            ServerId = source.ProntoServerId,
            ItemType = source.Type,
            ModuleName = helper.GetElementValue(source, "MODULE.DIRSRVITEM.NAME"),
            AgentName = helper.GetElementValue(source, "AGENT.NAME"),
            State = (LineState)helper.GetElementValue<int>(source, "LINE.STATE"),
            Calls = helper.GetElementValue<int>(source, "LINE.TOTALCALL")
        };
    }
}
