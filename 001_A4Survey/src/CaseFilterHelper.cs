/*
 * Builds an HTML summary of a project's case filter, counts the cases a filter matches, and
 * formats a time slot's days and hours as a tooltip. GetCaseFilterSummary reads the project's
 * interviewers, result codes and languages from MultiModeContext.Current. It adds one "label:
 * value" span for each criterion that is set, joins the spans with commas, and may prefix the list
 * with a respondent count. Values that come from the filter model pass through Encode before
 * insertion, while resource labels and enum labels are inserted as they are.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Projects;
using Evsano.Data;

namespace A4Survey
{
    public class CaseFilterHelper
    {
        /// <summary>
        /// Gets the case filter summary.
        /// </summary>
        /// <param name="caseFilter">The case filter.</param>
        /// <param name="respondentCount">The respondent count.</param>
        /// <returns></returns>
        public static string GetCaseFilterSummary(Areas.Project.Models.CaseFilterModel caseFilter, int? respondentCount = null)
        {
            // Each active criterion adds one HTML fragment here, and they are joined with ", "
            // near the end of the method.
            IList<string> itemFilters = new List<string>();
            // The interviewer list is fetched only to turn the IDs in InterviewerIds into display
            // names.
            IList<Evsano.API.Projects.DTO.InterviewerDTO> interviewers = MultiModeContext.Current.CallBack[caseFilter.ProjectId].GetInterviewers(true).ToList();
            // The two pseudo-entries are inserted at index 0 one after the other, so "NULL"
            // (unassigned) ends up first and "***" (all) second. This lets those special IDs
            // resolve to labels like real interviewers.
            interviewers.Insert(0, new Evsano.API.Projects.DTO.InterviewerDTO() { Id = "***", Name = Resources.Labels.All });
            interviewers.Insert(0, new Evsano.API.Projects.DTO.InterviewerDTO() { Id = "NULL", Name = Resources.Labels.UnassignedCases });

            // The result codes are fetched once and reused to name both the case result codes and
            // the last call result codes.
            IList<Evsano.API.Projects.DTO.ResultCodeDTO> resultCodeList = MultiModeContext.Current.CallBack[caseFilter.ProjectId].GetResultCodes().ToList();

            // This writes to the caller's model as a side effect, and the language lookup below
            // depends on this value.
            caseFilter.AvailableLanguages = MultiModeContext.Current.Project.GetLanguages(caseFilter.ProjectId);

            // Shared template for a single criterion, where {0} is the resource label and {1} is
            // the value, already encoded by the caller where needed.
            var format = "<span class=\"filter-item\"><span>{0}</span>: <span class=\"filter-value\">{1}</span></span>";

            if (!string.IsNullOrWhiteSpace(caseFilter.InterviewerIds))
            {
                string[] interviewers1 = caseFilter.InterviewerIds.Split(',');
                // Names come out in the order of the interviewers list, not the order of the
                // selected IDs. IDs with no match and entries with an empty Name are skipped, so
                // the value can be empty.
                var interviewerName = string.Join(",", interviewers.Where(x => !string.IsNullOrEmpty(x.Name) && interviewers1.Contains(x.Id)).Select(s => s.Name));
                itemFilters.Add(string.Format(format, Resources.Labels.BelongingTo, Encode(interviewerName)));
            }
            if (!string.IsNullOrWhiteSpace(caseFilter.Equation))
            {
                itemFilters.Add(string.Format(format, Resources.Labels.CaseFilter, Encode(caseFilter.Equation)));
            }

            // These three enum criteria are added on every call, even when the other criteria are
            // unset.
            itemFilters.Add(string.Format(format, Resources.Labels.CaseStatus, EnumHelper.GetEnumLabel(caseFilter.RespondentCase)));
            itemFilters.Add(string.Format(format, Resources.Labels.CaseActiveStatus, EnumHelper.GetEnumLabel(caseFilter.RespondentState)));
            itemFilters.Add(string.Format(format, Resources.Labels.Strata, EnumHelper.GetEnumLabel(caseFilter.StrataEnum)));

            if (!string.IsNullOrWhiteSpace(caseFilter.Languages))
            {
                // Each ID gets a leading comma, and an ID with no matching language is shown as
                // the raw ID. For example, "en,xx" where only en has the name English builds
                // ",English,xx", and Remove(0,1) below strips the first comma to give
                // "English,xx".
                string languages = caseFilter.Languages.Split(',').Aggregate("", (current, language) => current + string.Format(",{0}", caseFilter.AvailableLanguages.FirstOrDefault(x => x.Id == language)?.Name ?? language));
                itemFilters.Add(string.Format(format, Resources.Labels.Language, Encode(languages.Remove(0,1))));
            }

            var callBackDateString = string.Empty;
            var callBackTimeString = string.Empty;
            // When separate date and time handling is on and both the from date and the to time
            // have display text, the times are left out of the from and to parts. They appear
            // instead in a "between … and …" tail built below.
            bool hideCallTimeFromDate = caseFilter.IsCallbackDateTimeTreatedSeperatly && !string.IsNullOrEmpty(caseFilter.CallBackDateTimeFromDateDisplay) && !string.IsNullOrEmpty(caseFilter.CallBackDateTimeToTimeDisplay);

            // The "today" option replaces both the entered from date and the from time.
            if (caseFilter.UseCurrentDateForStartCallBack)
            {
                callBackDateString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.From, Resources.Labels.Today);
            }
            else
            {
                if (!string.IsNullOrEmpty(caseFilter.CallBackDateTimeFromDateDisplay))
                {
                    callBackDateString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.From, Encode(caseFilter.CallBackDateTimeFromDateDisplay));
                }
                if (!string.IsNullOrWhiteSpace(caseFilter.CallBackDateTimeFromTimeDisplay) && !hideCallTimeFromDate)
                {
                    callBackDateString += string.Format(" - <span class=\"filter-value\">{0}</span>", Encode(caseFilter.CallBackDateTimeFromTimeDisplay));
                }

            }
            if (caseFilter.UseCurrentDateForEndCallBack)
            {
                callBackTimeString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.To, Resources.Labels.Today);
            }
            else
            {
                if (!string.IsNullOrEmpty(caseFilter.CallBackDateTimeToDateDisplay))
                {
                    callBackTimeString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.To, Encode(caseFilter.CallBackDateTimeToDateDisplay));
                }
                if (!string.IsNullOrEmpty(caseFilter.CallBackDateTimeToTimeDisplay) && !hideCallTimeFromDate)
                {
                    callBackTimeString += string.Format(" - <span class=\"filter-value\">{0}</span>", Encode(caseFilter.CallBackDateTimeToTimeDisplay));
                }
            }
            // The callback item is added only if at least one side produced text. With no dates,
            // no times and neither "today" option, it is left out.
            if (callBackDateString.Length + callBackTimeString.Length > 0)
            {
                // The tail depends only on hideCallTimeFromDate. For example, times 08:00 and
                // 17:00 give " <Between label> 08:00 <and label in lower case> 17:00".
                var callbackTimeTooltip = hideCallTimeFromDate ? string.Format(" {0} <span class=\"filter-value\">{1}</span> {2} <span class=\"filter-value\">{3}</span>", Resources.Labels.Between, Encode(caseFilter.CallBackDateTimeFromTimeDisplay), Resources.Labels.And.ToLower(), Encode(caseFilter.CallBackDateTimeToTimeDisplay)) : string.Empty;
                itemFilters.Add(string.Format("<span class=\"filter-item\"><span>{0}</span>: <span>{1}</span> <span>{2}</span>{3}</span>", Resources.Labels.Callback, callBackDateString, callBackTimeString, callbackTimeTooltip));
            }

            if (!string.IsNullOrWhiteSpace(caseFilter.ResultCodes))
            {
                // Same comma-prefix and Remove(0,1) pattern as for languages. An unknown code is
                // shown as its raw ID.
                string resultCodes = caseFilter.ResultCodes.Split(',').Aggregate("", (current, resultCode) => current + string.Format(",{0}", resultCodeList.FirstOrDefault(x => x.Id == resultCode)?.Name ?? resultCode));
                itemFilters.Add(string.Format(format, Resources.Labels.CaseResult, Encode(resultCodes.Remove(0,1))));
            }

            if (!string.IsNullOrWhiteSpace(caseFilter.LastCallResultCodes))
            {
                string resultCodes = caseFilter.LastCallResultCodes.Split(',').Aggregate("", (current, resultCode) => current + string.Format(",{0}", resultCodeList.FirstOrDefault(x => x.Id == resultCode)?.Name ?? resultCode));
                itemFilters.Add(string.Format(format, Resources.Labels.LastCallResult, Encode(resultCodes.Remove(0,1))));
            }

            var startCallString = "";
            var endCallString = "";
            // Mirrors the callback logic above, but here the time-range tail requires both the
            // start date and the end date to have display text.
            bool hideSeparateCallTime = caseFilter.IsLastCallDateTimeTreadtedSeperatly && !string.IsNullOrEmpty(caseFilter.LastCallDateTimeStartDateDisplay) && !string.IsNullOrEmpty(caseFilter.LastCallDateTimeEndDateDisplay);
            // The "today" option replaces both the entered start date and the start time.
            if (caseFilter.UseCurrentDateForStartLastCall)
            {
                startCallString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.From, Resources.Labels.Today);
            }
            else
            {
                if (!string.IsNullOrEmpty(caseFilter.LastCallDateTimeStartDateDisplay))
                {
                    startCallString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.From, Encode(caseFilter.LastCallDateTimeStartDateDisplay));
                }
                if (!string.IsNullOrEmpty(caseFilter.LastCallDateTimeStartTimeDisplay) && !hideSeparateCallTime)
                {
                    startCallString += string.Format(" - <span class=\"filter-value\">{0}</span>", Encode(caseFilter.LastCallDateTimeStartTimeDisplay));
                }
            }
            if (caseFilter.UseCurrentDateForEndLastCall)
            {
                endCallString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.To, Resources.Labels.Today);
            }
            else
            {
                if (!string.IsNullOrEmpty(caseFilter.LastCallDateTimeEndDateDisplay))
                {
                    endCallString = string.Format("<span>{0}</span> <span class=\"filter-value\">{1}</span>", Resources.Labels.To, Encode(caseFilter.LastCallDateTimeEndDateDisplay));
                }
                if (!string.IsNullOrEmpty(caseFilter.LastCallDateTimeEndTimeDisplay) && !hideSeparateCallTime)
                {
                    endCallString += string.Format(" - <span class=\"filter-value\">{0}</span>", Encode(caseFilter.LastCallDateTimeEndTimeDisplay));
                }
            }

            // Added only when the start or end part has text, and the between tail is appended
            // whenever hideSeparateCallTime is true.
            if (startCallString.Length + endCallString.Length > 0)
            {
                var lastCallTooltip = hideSeparateCallTime ? string.Format(" {0} <span class=\"filter-value\">{1}</span> {2} <span class=\"filter-value\">{3}</span>", Resources.Labels.Between, Encode(caseFilter.LastCallDateTimeStartTimeDisplay), Resources.Labels.And.ToLower(), Encode(caseFilter.LastCallDateTimeEndTimeDisplay)) : string.Empty;
                itemFilters.Add(string.Format("<span class=\"filter-item\"><span>{0}</span>: <span>{1}</span> <span>{2}</span>{3}</span>", Resources.Labels.LastCall,
                                              startCallString, endCallString, lastCallTooltip));
            }

            // A value of -1 cast to the enum means no selection, so the criterion is omitted.
            // LastDialingMode below uses its All member for the same purpose.
            if (caseFilter.DialingMode != (DialingModeEnum) (-1))
            {
                itemFilters.Add(string.Format(format, Resources.Labels.DialingMode, EnumHelper.GetEnumLabel(caseFilter.DialingMode)));
            }
            if (caseFilter.LastDialingMode != HistoryDialingModeEnum.All)
            {
                itemFilters.Add(string.Format(format, Resources.Labels.LastDialingMode, EnumHelper.GetEnumLabel(caseFilter.LastDialingMode)));
            }
            if (caseFilter.CyclePhoneNumber != (CyclePhoneNumberEnum) (-1))
            {
                itemFilters.Add(string.Format(format, Resources.Labels.CyclePhoneNumber, EnumHelper.GetEnumLabel(caseFilter.CyclePhoneNumber)));
            }
            if (!string.IsNullOrEmpty(caseFilter.Location))
            {
                itemFilters.Add(string.Format(format, Resources.Labels.Location, Encode(caseFilter.Location)));
            }

            // A null or empty keyword list adds nothing. Otherwise the keywords are joined with ",
            // " and then encoded as a single value.
            if (caseFilter.KeywordFilter != null && caseFilter.KeywordFilter.Count > 0)
            {
                itemFilters.Add(string.Format(format, Resources.Labels.Keywords, Encode(string.Join(", ", caseFilter.KeywordFilter))));
            }

            if (caseFilter.TimeSlotMode != (TimeSlotModeEnum)(-1))
            {
                itemFilters.Add(string.Format(format, Resources.Labels.TimeSlotStatus, EnumHelper.GetEnumLabel(caseFilter.TimeSlotMode)));
            }

            // The counter criterion needs both a slot ID and a hit count. The ID "current" is
            // shown with the Current label instead of "<Id label># <id>".
            if (!string.IsNullOrEmpty(caseFilter.TimeSlotId) && !string.IsNullOrEmpty(caseFilter.TimeSlotHitCount))
            {
                string slotIdString = (caseFilter.TimeSlotId == "current") ? Resources.Labels.Current : (Resources.Labels.Id) + "# " + caseFilter.TimeSlotId;
                // The resource key is built from a fixed prefix plus the operator's string form.
                // If the key is missing, ResourceManager.GetString returns null and the
                // concatenation below shows nothing for the operator.
                string operatorString = Resources.Types.ResourceManager.GetString("TimeSlotFilterOperatorType" + caseFilter.TimeSlotOperator, Resources.Types.Culture);
                string timeSlotCounterString = slotIdString + " " + operatorString + " " + caseFilter.TimeSlotHitCount;

                itemFilters.Add(string.Format(format, Resources.Labels.TimeSlotCounter, Encode(timeSlotCounterString)));
            }
            var caseFilterSnippetString = string.Join(", ", itemFilters);

            var maxRecordString = string.Empty;
            // With a Max filter and a known count, a count above MaxRecords is capped for display
            // and marked. For example, 500 respondents with MaxRecords 100 gives "100 <Cases
            // label> <b>(MAX)</b> (…)".
            if (caseFilter.CaseFilterType == CaseFilterTypeEnum.Max && respondentCount != null)
            {
                if (caseFilter.MaxRecords < respondentCount)
                {
                    maxRecordString = " <b>(" + Resources.Labels.Max.ToUpper() + ")</b>";
                    respondentCount = caseFilter.MaxRecords;
                }
            }
            // Without a count, the summary holds only the joined criteria. With a count, the
            // criteria go inside parentheses after it.
            if (respondentCount != null)
            {
                caseFilterSnippetString = string.Format("{0} {1}{2} ({3})", respondentCount, Resources.Labels.Cases, maxRecordString, caseFilterSnippetString);
            }

            return "<div class=\"filter-summary\">" + caseFilterSnippetString + "</div>";
        }

        /// <summary>
        /// Gets the case count.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="caseFilter">The case filter.</param>
        /// <returns></returns>
        public static int GetCaseCount(int projectId, Areas.Project.Models.CaseFilterModel caseFilter)
        {
            int caseCount = 0;
            // The model is converted to a DTO and passed to the project's ValidateCaseFilter. The
            // Count on the returned DTO is taken as the number of cases, and a null result gives
            // 0.
            Evsano.API.Projects.DTO.CaseFilterDTO caseFilterConverted = MultiModeContext.Current.CaseFilter[projectId].ValidateCaseFilter(caseFilter.Convert());
            if (caseFilterConverted != null)
            {
                // Count is cast to int before it is returned.
                caseCount = (int)caseFilterConverted.Count;
            }
            return caseCount;
        }

        public static string GetTimeSlotTooltip(Evsano.API.Projects.DTO.TimeSlotDTO timeSlot)
        {
            // Day1 to Day7 map to Sunday through Saturday, so the abbreviations come out in week
            // order starting on Sunday.
            List<string> dates = new List<string>();

            if (timeSlot.Day1) { dates.Add(Resources.Types.SundayAbbr); }
            if (timeSlot.Day2) { dates.Add(Resources.Types.MondayAbbr); }
            if (timeSlot.Day3) { dates.Add(Resources.Types.TuesdayAbbr); }
            if (timeSlot.Day4) { dates.Add(Resources.Types.WednesdayAbbr); }
            if (timeSlot.Day5) { dates.Add(Resources.Types.ThursdayAbbr); }
            if (timeSlot.Day6) { dates.Add(Resources.Types.FridayAbbr); }
            if (timeSlot.Day7) { dates.Add(Resources.Types.SaturdayAbbr); }

            // Returns two divs, the selected days and then "From start To end". If no day is set,
            // the first div is empty.
            return "<div>" + string.Join(", ", dates) + "</div>" + "<div>" + Resources.Labels.From + " " + timeSlot.StartTimeFormatted + " " + Resources.Labels.To + " " + timeSlot.EndTimeFormatted + "</div>";
        }

        /// <summary>
        /// HTML-encodes user-supplied filter values before they are placed into the summary markup.
        /// </summary>
        private static string Encode(string value)
        {
            return System.Web.HttpUtility.HtmlEncode(value);
        }
    }
}
