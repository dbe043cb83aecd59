/*
 * Meets the display-history facade contract by writing each added entry to the trace log. Reading
 * and resetting history are not supported and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Evsano.API.DTO;
using Evsano.Data.Facades;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public class SurveyDisplayTraceLogFacade : DataContextFacade, ISurveyDisplayHistoryFacade
    {
        public SurveyDisplayTraceLogFacade(DataContext context) : base(context)
        {
        }

        public IEnumerable<SurveyDisplayHistoryDTO> GetSurveyDisplayHistory(int surveyId, int respondentId)
        {
            throw new NotSupportedException();
        }

        public void ResetSurveyDisplayHistoryEntry(int surveyId, int respondentId)
        {
            throw new NotSupportedException();
        }

        public void AddSurveyDisplayHistoryEntry(SurveyDisplayHistoryDTO displayHistoryEntry)
        {
            // HttpContext.Current is null outside a web request. The null-conditional chain then
            // logs empty session and host fields instead of throwing.
            var ctx = HttpContext.Current;
            // ClientId comes from the base facade. Each entry becomes a single trace line.
            Logger.Trace($"Survey display history, Client ID: {ClientId}, Survey ID: {displayHistoryEntry.SurveyId}, Respondent ID: {displayHistoryEntry.RespondentId}, Question ID: {displayHistoryEntry.QuestionId}, Question Name: {displayHistoryEntry.QuestionName}, Display Type: {displayHistoryEntry.DisplayType}, Session ID: {ctx?.Session?.SessionID ?? string.Empty}, User Host Address: {ctx?.Request?.UserHostAddress ?? string.Empty}");
        }
    }
}
