using Evsano.API;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    /// <summary>
    /// Quota manager that reads quota data but never changes counters or quota state. Useful where
    /// answers must not alter live quotas.
    /// </summary>
    public class ReadOnlyQuotaDataManager : QuotaDataManager
    {
        public ReadOnlyQuotaDataManager(ISurveyProjectSettings projectInfo) : base(projectInfo) { }
        public override void UpdateStrataCounters(IRespondent respondent, IRespondentStrata increment, IRespondentStrata decrement, bool quotasEnabled)
        {
            //don't update counters in read only mode
        }
        public override void CalculateQuotas(IRespondent respondent, IRespondentStrata strata)
        {
            //don't calculate quotas in read only mode
        }
        public override void IncrementOnlineCounters(IRespondentStrata strata, bool incrementUsedCounters)
        {
            //don't increment quota counters in read only mode
        }
        public override void DecrementOnlineCounters(IRespondentStrata strata)
        {
            //don't decrement quota counters in read only mode
        }
    }
}
