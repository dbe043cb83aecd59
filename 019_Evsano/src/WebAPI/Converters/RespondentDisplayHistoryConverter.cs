/*
 * Wraps survey display-history entries into a result holding their Web API projections and a
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.WebAPI.Models.Results;

namespace Evsano.WebAPI.Converters
{
    public static class RespondentDisplayHistoryConverter
    {
        public static RespondentDisplayHistoryResult Convert(IEnumerable<SurveyDisplayHistoryDTO> displayHistoryEntries)
        {
            // Select is deferred. Count() below enumerates the source once, and Items keeps the
            // unevaluated query, so each later enumeration of Items runs the projection over the
            // source again.
            var items = displayHistoryEntries.Select((entry) => new RespondentDisplayHistoryItemResult
            {
                Id = entry.Id,
                SurveyId = entry.SurveyId,
                RespondentId = entry.RespondentId,
                QuestionId = entry.QuestionId,
                QuestionName = entry.QuestionName,
                DisplayType = entry.DisplayType,
                CreatedOn = entry.CreatedOn,
                SessionId = entry.SessionId,
                UserHostAddress = entry.UserHostAddress
            });
            return new RespondentDisplayHistoryResult()
            {
                Items = items,
                Count = items.Count()
            };
        }
    }
}
