/*
 * Quota and strata handling for a survey: parse strata expressions, initialize and calculate
 * quotas, look up strata by id or variable, update strata for a variable, check a respondent's
 * quotas and decrement online counters.
 */
using Evsano.API.SurveyEngine;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    public interface IQuestionnaireQuota
    {
        void ParseStrataExpressions(IQuestionnaireDataProvider questionnaireDataProvider);
        /// <summary>
        /// clearSessionStrata defaults to true.
        /// </summary>
        void InitializeQuotas(bool clearSessionStrata = true);
        List<int> GetStratumIds();
        Stratum GetStratum(int id);
        IEnumerable<Stratum> GetStratums(IEnumerable<int> ids);
        int GetStrataCount();
        int GetStrataCount(string variableName);
        bool HasStrataAssociation(string variableName);
        bool UpdateStrata(string variableName);
        bool AreQuotasMetOrClosed(IRespondentStrata respondentStrata);
        void CalculateQuotas();
        void DecrementOnlineCounters();
    }
}
