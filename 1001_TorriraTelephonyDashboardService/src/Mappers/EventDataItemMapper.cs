using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

/// <summary>
/// Maps a cached event to the client item of its type. Number-server events only feed their
/// modules and map to null, so callers drop them.
/// </summary>
public class EventDataItemMapper : IMapper<EventData, Item>
{
    private readonly IMapper<EventData, ModuleItem> moduleMapper;
    private readonly IMapper<EventData, LineItem> lineMapper;
    private readonly IMapper<EventData, AcdItem> acdMapper;
    private readonly IMapper<EventData, AgentItem> agentMapper;

    public EventDataItemMapper(IMapper<EventData, ModuleItem> moduleMapper, IMapper<EventData, LineItem> lineMapper,
        IMapper<EventData, AcdItem> acdMapper, IMapper<EventData, AgentItem> agentMapper)
    {
        this.moduleMapper = moduleMapper;
        this.lineMapper = lineMapper;
        this.acdMapper = acdMapper;
        this.agentMapper = agentMapper;
    }

    public Item Map(EventData source)
    {
        return source.Type switch
        {
            EventType.Module => moduleMapper.Map(source),
            EventType.Line => lineMapper.Map(source),
            EventType.ACD => acdMapper.Map(source),
            EventType.Agent => agentMapper.Map(source),
            _ => null
        };
    }
}
