/*
 * Converts one raw event of the Pronto event client into the cache's EventData. The server name
 * decides the source, and it decides which of the two server-id fields gets the event's ProntoId;
 * the other field stays 0. GetEventType classifies the struct type, and each element of the event
 * is written into Elements under its name.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;

namespace Torrira.Telephony.Dashboard.Services;

using ProntoEventClient = Torrira.ProntoEventClient.ProntoEventClient;

/// <summary>
/// Turns an event of the Pronto event driver into the cache's event: its structure type gives the
/// event type, the server it came from gives the source, and its name/value list the elements.
/// </summary>
public class ProntoEventDataMapper : IProntoEventEventDataMapper<ProntoEventClient.Event, EventData>
{
    public EventData Map(ProntoEventClient.Event prontoEvent, string serverName)
    {
        // Only the exact number-server name counts as the number server; any other name is treated
        // as a Pronto server.
        var fromNumberServer = serverName == ProntoEventClient.NUMBER_SERVER;
        var data = new EventData
        {
            Source = fromNumberServer ? EventSource.Number : EventSource.Pronto,
            Type = GetEventType(prontoEvent.StructType),
            Id = (int)prontoEvent.Index,
            ProntoServerId = fromNumberServer ? 0 : prontoEvent.ProntoId,
            NumberServerId = fromNumberServer ? prontoEvent.ProntoId : 0,
            Updated = DateTime.UtcNow
        };

        foreach (var element in prontoEvent.ElementList)
        {
            data.Elements[element.Name] = element.Value;
        }

        return data;
    }

    /// <summary>
    /// The tests run in order. The number-server struct is checked first, so it becomes Number even
    /// if its value falls inside the project range.
    /// </summary>
    private static EventType GetEventType(uint structType)
    {
        if (structType == ProntoEventClient.PSE_STRUCT_PJT_NUMBER_SERVER)
        {
            return EventType.Number;
        }

        // Any other value from PSE_STRUCT_PJT to PSE_STRUCT_PJT_MANUAL, both ends included, is a
        // Module. Values not listed in the switch become Unknown.
        if (structType >= ProntoEventClient.PSE_STRUCT_PJT && structType <= ProntoEventClient.PSE_STRUCT_PJT_MANUAL)
        {
            return EventType.Module;
        }

        return structType switch
        {
            ProntoEventClient.PSE_STRUCT_AGENT => EventType.Agent,
            ProntoEventClient.PSE_STRUCT_LINE => EventType.Line,
            ProntoEventClient.PSE_STRUCT_ACD => EventType.ACD,
            _ => EventType.Unknown
        };
    }
}
