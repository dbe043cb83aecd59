/*
 * Contract for quota data: loading strata, looking up a stratum by id, adjusting online and strata
 * counters for a respondent's strata, calculating quotas, and reporting whether quotas are enabled
 * or met or closed.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public interface IQuotaDataManager
    {
        StrataCollection GetStrata();
        void IncrementOnlineCounters(IRespondentStrata strata, bool incrementUsedCounters);
        void DecrementOnlineCounters(IRespondentStrata strata);
        void UpdateStrataCounters(IRespondent respondent, IRespondentStrata increment, IRespondentStrata decrement, bool quotasActive);
        void CalculateQuotas(IRespondent respondent, IRespondentStrata strata);
        bool AreQuotasMetOrClosed(IRespondentStrata strata);
        bool AreQuotasEnabled();
        Stratum GetStratum(int id);
    }
}
