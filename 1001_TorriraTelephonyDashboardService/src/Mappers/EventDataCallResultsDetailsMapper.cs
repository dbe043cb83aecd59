/*
 * Maps a module event into a breakdown of call results read from one MODULE.NBCALLRESULT array
 * requested with 64 slots.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataCallResultsDetailsMapper : IMapper<EventData, CallResultsDetails>
{
    private IEventDataHelper helper;
    public EventDataCallResultsDetailsMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }
    public CallResultsDetails Map(EventData source)
    {
        // Each named result reads fixed slots, and Answered and FaxTone each sum two. Total sums
        // every returned slot, so it also counts slots no named field uses and can exceed the sum
        // of the fields.
        var nbCallResult = this.helper.GetElementValues<int>(source, "MODULE.NBCALLRESULT", 64);
        return new CallResultsDetails
        {
            Answered = nbCallResult[10] + nbCallResult[20],
            Busy = nbCallResult[7],
            NoAnswer = nbCallResult[8],
            AnsMachine = nbCallResult[19],
            NoRing = nbCallResult[9],
            FaxTone = nbCallResult[18] + nbCallResult[21],
            Disconnect = nbCallResult[11],
            NoDialtone = nbCallResult[17],
            Total = nbCallResult.Sum()
        };
    }
}
