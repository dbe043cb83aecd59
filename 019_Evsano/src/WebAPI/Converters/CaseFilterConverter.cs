/*
 * Translates respondent filters in both directions between the data-layer RespondentFilter and the
 * Web API CaseFilter definition. Disposition and device lists are enums on the API side. On the
 * data side they are strings holding each value's byte number. The last-activity range is a
 * nullable DateTimeRange on the data side and separate Begin and End values on the API side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.WebAPI.Definition;
using Evsano.Data.Respondent;
using Torrira.Util;

namespace Evsano.WebAPI.Converters
{
    public static class CaseFilterConverter
    {
        /// <summary>
        /// Dispositions, Languages, Devices and Samples are read without null checks, so respFilter
        /// and each of those lists must be non-null. Disposition and device strings go through
        /// EnumHelper.SafeParse with NoRespond and Computer supplied as the fallback values. Sample
        /// strings pass through Convert.ToInt32, e.g. "42" becomes 42.
        /// </summary>
        public static API.WebAPI.Definition.CaseFilter ConvertToCaseFilterDefinition(RespondentFilter respFilter)
        {
            CaseFilter caseFilterDefinition = new CaseFilter
            {
                Id = respFilter.FilterId,
                DispositionResults = new List<API.Enums.DispositionCode>(respFilter.Dispositions.Select((o) => EnumHelper.SafeParse(o, API.Enums.DispositionCode.NoRespond))),
                EmailStatus = respFilter.EmailStatus,
                SMSStatus = respFilter.SMSStatus,
                LastActivity = new LastActivityFilter() { UseCurrentDate = respFilter.UseCurrentDateForLastCall },
                Languages = new List<string>(respFilter.Languages),
                Devices = new List<DeviceType>(respFilter.Devices.Select((o) => EnumHelper.SafeParse(o, DeviceType.Computer))),
                Samples = new List<int>(respFilter.Samples.Select(x => Convert.ToInt32(x))),
                Expression = respFilter.Equation
            };
            // LastActivity is always created above, so only Begin and End depend on whether a
            // stored range exists.
            if (respFilter.LastCallDateTimeRange != null)
            {
                caseFilterDefinition.LastActivity.Begin = respFilter.LastCallDateTimeRange.StartDate;
                caseFilterDefinition.LastActivity.End = respFilter.LastCallDateTimeRange.EndDate;
            }
            return caseFilterDefinition;
        }

        /// <summary>
        /// With a null definition the result carries only the client and survey ids, leaving every
        /// filter criterion at its default.
        /// </summary>
        public static RespondentFilter ConvertToDataFilter(int clientId, int surveyId, CaseFilter caseFilterDefinition)
        {
            RespondentFilter filter;
            if (caseFilterDefinition is not null)
            {
                // Enum entries are written as their byte value in decimal text, e.g. a member with
                // value 3 becomes "3". A null DispositionResults, Devices or Samples list stays
                // null, whereas a null Languages list becomes an empty list.
                filter = new RespondentFilter
                {
                    ClientId = clientId,
                    ProjectId = surveyId,
                    FilterId = caseFilterDefinition.Id,
                    Dispositions = caseFilterDefinition.DispositionResults is not null ? new List<string>(caseFilterDefinition.DispositionResults.Select((o) => ((byte)o).ToString())) : null,
                    EmailStatus = caseFilterDefinition.EmailStatus,
                    SMSStatus = caseFilterDefinition.SMSStatus,
                    Languages = caseFilterDefinition.Languages is not null ? new List<string>(caseFilterDefinition.Languages) : new List<string>(),
                    Devices = caseFilterDefinition.Devices is not null ? new List<string>(caseFilterDefinition.Devices.Select((o) => ((byte)o).ToString())) : null,
                    Samples = caseFilterDefinition.Samples is not null ? new List<string>(caseFilterDefinition.Samples.Select((o) => o.ToString())) : null,
                    UserId = caseFilterDefinition.UserId,
                    Equation = caseFilterDefinition.Expression
                };
                if (caseFilterDefinition.LastActivity is not null)
                {
                    filter.UseCurrentDateForLastCall = caseFilterDefinition.LastActivity.UseCurrentDate;
                    // A range is built only when at least one bound is set, so with both bounds
                    // null LastCallDateTimeRange stays unset while UseCurrentDate is still copied.
                    if (caseFilterDefinition.LastActivity.Begin is not null || caseFilterDefinition.LastActivity.End is not null)
                    {
                        filter.LastCallDateTimeRange = new DateTimeRange(caseFilterDefinition.LastActivity.Begin, caseFilterDefinition.LastActivity.End);
                    }
                }
            }
            else
            {
                filter = new RespondentFilter
                {
                    ClientId = clientId,
                    ProjectId = surveyId
                };
            }
            return filter;
        }
    }
}
