/*
 * Lazily yields up to two advanced filter conditions for a panelist history query: a date range
 * and a survey id, each only when its inputs are given.
 */
using Evsano.API;
using Evsano.API.DTO;
using System;
using System.Collections.Generic;

namespace Torrira.A4Panel.Services
{
    public class PanelistHistoryHelper
    {
        public IEnumerable<AdvancedFilterConditionDTO> GetAdvancedFilter(DateTime? startDate, DateTime? endDate, int? surveyId)
        {
            // Either bound alone is enough; a missing bound leaves Value or OtherValue null, and
            // present dates are formatted with the current culture.
            if (startDate != null || endDate != null)
            {
                yield return new AdvancedFilterConditionDTO
                {
                    Name = "DateTime",
                    Type = "datetime",
                    Value = startDate?.ToString(),
                    OtherValue = endDate?.ToString()
                };
            }

            if (surveyId != null)
            {
                // The id is written as a range with equal ends, so 42 becomes "42-42".
                yield return new AdvancedFilterConditionDTO
                {
                    Name = "SurveyId",
                    Type = "numeric",
                    Value = $"{surveyId}-{surveyId}"
                };
            }
        }
    }
}
