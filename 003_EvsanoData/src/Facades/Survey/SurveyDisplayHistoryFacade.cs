/*
 * Reads, clears and adds per-respondent records of which questions were displayed, by running
 * stored procedures against the client's entity store through the private Execute helper. Each
 * public method catches any exception, logs it with the client, survey and respondent ids, and
 * does not rethrow, so a failure shows up only as an empty result or a silent no-op. Adding an
 * entry takes the session id and client address from the current HTTP request when one exists, and
 * reading collapses rows sharing question, session and address into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API.DTO;
using Evsano.Data.Facades;
using Evsano.Data.SurveyDataModel;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Performs read and write data operations for survey display history.
    /// </summary>
    public class SurveyDisplayHistoryFacade : DataContextFacade, ISurveyDisplayHistoryFacade
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SurveyDisplayHistoryFacade"/> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        public SurveyDisplayHistoryFacade(DataContext context) : base(context)
        {
        }

        /// <summary>
        /// Gets the display history for a respondent.
        /// </summary>
        /// <param name="surveyId">Id of survey</param>
        /// <param name="respondentId">Id of respondent</param>
        /// <returns>
        /// Returns an enumerable list of <see cref="SurveyDisplayHistoryDTO"/> objects.
        /// </returns>
        public IEnumerable<SurveyDisplayHistoryDTO> GetSurveyDisplayHistory(int surveyId, int respondentId)
        {
            try
            {
                // Grouping on question, session and host address keeps the last row of each group
                // in the order the procedure returned them; three rows for question 5 in one
                // session collapse to the third. Because Execute materializes its rows with
                // ToArray, database errors are raised here, inside the try, rather than later when
                // the caller enumerates.
                return Execute<SurveyDisplayHistoryDTO>("EXEC A4S_sp_GetSurveyDisplayHistory @surveyId=@p0, @respondentId=@p1", surveyId, respondentId)
                    .GroupBy(entry => new { entry.QuestionId, entry.SessionId, entry.UserHostAddress })
                    .Select(entry => entry.Last());
            }
            catch (Exception ex)
            {
                var message = string.Format("Unable to get survey display history. Client ID: {0}, Survey ID: {1}, Respondent ID: {2}",
                    ClientId, surveyId, respondentId);
                Logger.Error(ex, message);
                // On failure an empty sequence is returned, so a caller cannot tell an error from
                // a respondent with no history.
                return Enumerable.Empty<SurveyDisplayHistoryDTO>();
            }
        }

        /// <summary>
        /// Clears the display history for a respondent.
        /// </summary>
        /// <param name="surveyId">Id of survey</param>
        /// <param name="respondentId">Id of respondent</param>
        public void ResetSurveyDisplayHistoryEntry(int surveyId, int respondentId)
        {
            try
            {
                // The returned rows are discarded; Execute is called only to run the command.
                Execute<dynamic>("EXEC A4S_sp_ClearSurveyDisplayHistory @surveyId=@p0, @respondentId=@p1", surveyId, respondentId);
            }
            catch (Exception ex)
            {
                var message = string.Format("Unable to clear survey display history entry. Client ID: {0}, Survey ID: {1}, Respondent ID: {2}",
                    ClientId, surveyId, respondentId);
                // The error is logged and swallowed; the caller is not told that the history was
                // left in place.
                Logger.Error(ex, message);
            }
        }

        /// <summary>
        /// Adds a display history entry.
        /// </summary>
        /// <param name="displayHistoryEntry">Display history entry.</param>
        public void AddSurveyDisplayHistoryEntry(SurveyDisplayHistoryDTO displayHistoryEntry)
        {
            var ctx = HttpContext.Current;
            // Outside a web request, or without session state, the null-conditional chains yield
            // empty strings instead of throwing.
            var sessionId = ctx?.Session?.SessionID ?? string.Empty;
            var userHostAddress = ctx?.Request?.UserHostAddress ?? string.Empty;

            try
            {
                // Values bind positionally to @p0 through @p6, so their order here must match the
                // placeholders; DisplayType is sent as its integer value.
                Execute<dynamic>(
                    "EXEC A4S_sp_SetSurveyDisplayHistory @surveyId=@p0, @respondentId=@p1, @questionId=@p2, @questionName=@p3, @displayType=@p4, @sessionId=@p5, @userHostAddress=@p6",
                    displayHistoryEntry.SurveyId,
                    displayHistoryEntry.RespondentId,
                    displayHistoryEntry.QuestionId,
                    displayHistoryEntry.QuestionName,
                    (int)displayHistoryEntry.DisplayType,
                    sessionId,
                    userHostAddress
                );
            }
            catch (Exception ex)
            {
                var message = string.Format("Unable to add survey display history entry. Client ID: {0}, Survey ID: {1}, Respondent ID: {2}, Question ID: {3}, Question Name: {4}, Display Type: {5}, User Host Address: {6}",
                    ClientId,
                    displayHistoryEntry.SurveyId,
                    displayHistoryEntry.RespondentId,
                    displayHistoryEntry.QuestionId,
                    displayHistoryEntry.QuestionName,
                    displayHistoryEntry.DisplayType,
                    userHostAddress
                );
                Logger.Error(ex, message);
            }
        }

        /// <summary>
        /// Asks DataContext.Config for the client's entities, casts them to Model.IUnitOfWork and
        /// runs the raw command, with ToArray forcing execution before returning.
        /// </summary>
        private T[] Execute<T>(string command, params object[] parameters)
        {
            return ((Model.IUnitOfWork)DataContext.Config.GetClientEntities(ClientId))
                .ExecuteStoreQuery<T>(command, parameters)
                .ToArray();
        }
    }
}
