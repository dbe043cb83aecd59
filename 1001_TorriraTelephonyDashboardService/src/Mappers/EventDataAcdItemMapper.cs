/*
 * Maps an ACD event into an AcdItem, reading counters from ACD elements and deriving SLA and
 * drop-rate ratios.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataAcdItemMapper : IMapper<EventData, AcdItem>
{
    private IEventDataHelper helper;
    public EventDataAcdItemMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }

    public AcdItem Map(EventData source)
    {
        var item = new AcdItem
        {
            Id = source.Id,
            ServerId = source.ProntoServerId,
            ItemType = source.Type,
            ModuleName = this.helper.GetElementValue(source, "ACD.DIRSRVITEM.NAME"),
            ProjectName = this.helper.GetProjectName(source, "ACD.DIRSRVITEM.PATH"),
            TimeElapsed = this.helper.GetElementValue<int>(source, "ACD.TIMEELAPSED"),
            Calls = this.helper.GetElementValue<int>(source, "ACD.TOTALCALL"),
            Drop = this.helper.GetElementValue<int>(source, "ACD.TOTALDROP"),
            Connected = this.helper.GetElementValue<int>(source, "ACD.TOTALCONNECTED"),
            AgentsWaiting = this.helper.GetElementValue<int>(source, "ACD.AGENTS.NBWAITING"),
        };

        // These are read as decimal so the ratios below use decimal division rather than integer
        // division.
        var droppedBeforeSla = this.helper.GetElementValue<decimal>(source, "ACD.NBDROPEDBEFORESLA");
        var connectedBeforeSla = this.helper.GetElementValue<decimal>(source, "ACD.NBCONNECTEDBEFORESLA");

        // Ratios are set only when Calls is positive, which avoids division by zero; otherwise Sla
        // and DropRate stay as initialized. Example: Calls 200, dropped-before-SLA 10,
        // connected-before-SLA 150 and Drop 30 give Sla 160/200 = 0.80 and DropRate 0.15. Results
        // are rounded to two places with decimal.Round's default to-even midpoint rule.
        if (item.Calls > 0)
        {
            item.Sla = decimal.Round((droppedBeforeSla + connectedBeforeSla) / item.Calls, 2);
            item.DropRate = decimal.Round((decimal)item.Drop / item.Calls, 2);
        }

        return item;
    }
}
