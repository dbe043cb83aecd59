/*
 * Maps a module event into agent time statistics for talking, wrap-up, pause and waiting. Each
 * statistic is built from an occurrence count, a category total and one shared overall total.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel.ModuleStatistics;

namespace Torrira.Telephony.Dashboard.Services.Mappers;

public class EventDataAgentsTimesMapper : IMapper<EventData, AgentsTimes>
{
    private IEventDataHelper helper;
    public EventDataAgentsTimesMapper(IEventDataHelper helper)
    {
        this.helper = helper;
    }

    public AgentsTimes Map(EventData source)
    {
        // Waiting has no single element. It is the sum of the AWAITTPAUSE, AWAITTCONNECT and
        // ATERMT totals here, and of their NBTIME counts below.
        var awaitPauseTTotal = this.helper.GetElementValue<double>(source, "MODULE.AWAITTPAUSE.TOTAL");
        var awaitConnectTTotal = this.helper.GetElementValue<double>(source, "MODULE.AWAITTCONNECT.TOTAL");
        var atermtTotal = this.helper.GetElementValue<double>(source, "MODULE.ATERMT.TOTAL");

        var awaitTotal = awaitPauseTTotal + awaitConnectTTotal + atermtTotal;

        var awaitPauseTNbTime = this.helper.GetElementValue<double>(source, "MODULE.AWAITTPAUSE.NBTIME");
        var awaitConnectTNbTime = this.helper.GetElementValue<double>(source, "MODULE.AWAITTCONNECT.NBTIME");
        var atermtNbTime = this.helper.GetElementValue<double>(source, "MODULE.ATERMT.NBTIME");
        var awaitNbTime = awaitPauseTNbTime + awaitConnectTNbTime + atermtNbTime;

        var atalktTotal = this.helper.GetElementValue<double>(source, "MODULE.ATALKT.TOTAL");
        var awrapTTotal = this.helper.GetElementValue<double>(source, "MODULE.AWRAPT.TOTAL");
        var apausetTotal = this.helper.GetElementValue<double>(source, "MODULE.APAUSET.TOTAL");

        // The grand total adds all six totals: the three inside awaitTotal plus talk, wrap and
        // pause. Example: talk 600, wrap 100, pause 100 and waits 150, 40 and 10 give awaitTotal
        // 200 and totalTime 1000.
        var totalTime = awaitConnectTTotal + awaitPauseTTotal + atermtTotal + atalktTotal + awrapTTotal + apausetTotal;

        // Each AgentsTimesDetails receives the count, the category total and totalTime in that
        // order. All four get the same totalTime, and Waiting passes the merged count and total
        // built above.
        var agentsTimes = new AgentsTimes()
        {
            Talking = new AgentsTimesDetails(
                this.helper.GetElementValue<double>(source, "MODULE.ATALKT.NBTIME"),
                atalktTotal,
                totalTime),

            WrapUp = new AgentsTimesDetails(
                this.helper.GetElementValue<double>(source, "MODULE.AWRAPT.NBTIME"),
                awrapTTotal,
                totalTime),

            Pause = new AgentsTimesDetails(
                 this.helper.GetElementValue<double>(source, "MODULE.APAUSET.NBTIME"),
                 apausetTotal,
                 totalTime),

            Waiting = new AgentsTimesDetails(
                awaitNbTime,
                awaitTotal,
                totalTime)
        };

        return agentsTimes;
    }
}
