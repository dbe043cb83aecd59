/*
 * Contract for respondent quota bookkeeping: finding the strata a respondent belongs to, raising
 * or lowering quota counters (optionally for one variable), collecting dependent quota ids, and
 * recalculating counters for given quotas, survey and user.
 */
using System.Collections.Generic;

namespace Evsano.Data {
    public interface ICalculateQuotas {
        List<int> BelongsToStrata(SurveyDataModel.Respondent respondent);
        void DecrementQuotaCounters(SurveyDataModel.Respondent respondent, string variable = null);
        void IncrementQuotaCounters(SurveyDataModel.Respondent respondent, string variable = null);
        List<int> GetQuotasDependecies(List<SurveyDataModel.Respondent> respondents);
        List<int> GetQuotasDependecies(SurveyDataModel.Respondent respondent, string variableName = null);
        void UpdateQuotasCounters(List<int> quotaIds, int surveyId, int userId);
    }
}
