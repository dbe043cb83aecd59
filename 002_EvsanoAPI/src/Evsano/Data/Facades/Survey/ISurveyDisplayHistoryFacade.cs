/*
 * Declares reading, resetting and adding display-history entries, keyed by a survey and respondent
 * pair; adding passes the whole entry DTO.
 */
using Evsano.API.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Survey
{
    public interface ISurveyDisplayHistoryFacade
    {
        IEnumerable<SurveyDisplayHistoryDTO> GetSurveyDisplayHistory(int surveyId, int respondentId);
        void ResetSurveyDisplayHistoryEntry(int surveyId, int respondentId);
        void AddSurveyDisplayHistoryEntry(SurveyDisplayHistoryDTO displayHistoryEntry);
    }
}
