/*
 * Builds the line statistics of a module event by reading one integer element per Lines property
 * through the event-data helper.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services;

public class EventDataLinesMapper : IMapper<EventData, Lines>
{
    private IEventDataHelper helper;

    public EventDataLinesMapper(
        IEventDataHelper helper)
    {
        this.helper = helper;
    }

    /// <summary>
    /// Each property maps to exactly one MODULE element with no derived arithmetic, so renaming an
    /// element only needs the matching string here. Allowed reads MODULE.MAXLINES while Max reads
    /// MODULE.LINES.MAXTOTAL; these are distinct elements.
    /// </summary>
    public Lines Map(EventData source)
    {
        return new Lines
        {
            TotalCalls = this.helper.GetElementValue<int>(source, "MODULE.TOTALCALL"),
            Allowed = this.helper.GetElementValue<int>(source, "MODULE.MAXLINES"),
            LinesUsed = this.helper.GetElementValue<int>(source, "MODULE.LINES.TOTAL"),
            Max = this.helper.GetElementValue<int>(source, "MODULE.LINES.MAXTOTAL"),
            MaxConnected = this.helper.GetElementValue<int>(source, "MODULE.LINES.MAXCONNECTED"),
            Connected = this.helper.GetElementValue<int>(source, "MODULE.LINES.NBCONNECTED"),
            MaxDialing = this.helper.GetElementValue<int>(source, "MODULE.LINES.MAXDIALING"),
            Dialing = this.helper.GetElementValue<int>(source, "MODULE.LINES.NBDIALING"),
            Required = this.helper.GetElementValue<int>(source, "MODULE.LINES.REQUIRED"),
            MaxRequired = this.helper.GetElementValue<int>(source, "MODULE.LINES.MAXREQUIRED"),
        };
    }
}
