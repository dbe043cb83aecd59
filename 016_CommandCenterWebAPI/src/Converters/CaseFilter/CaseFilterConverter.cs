/*
 * Converts case filters between three shapes: the web API CaseFilter, the persisted CaseFilterDTO,
 * and the FilterDefinition used to run a case query. Four static Convert overloads do the work:
 * API to FilterDefinition, API to DTO, DTO back to API, and FilterDefinition back to API. None of
 * them keeps state between calls. Enum values are translated one by one through switch statements,
 * sometimes by member name and sometimes by numeric value. A value with no matching branch leaves
 * the target property as the newly created object holds it. List-like fields are comma-separated
 * strings on the API side and keyed collections inside a FilterDefinition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Common.FilterLib;
using Torrira.DTS.Adaptor;
using Torrira.Parser;
using Torrira.Service;

namespace CommandCenter.WebAPI.Converters.CaseFilter
{
    /// <summary>
    /// Holds only static conversions, so callers use CaseFilterConverter.Convert without creating
    /// an instance, and the overload is chosen by the argument types.
    /// </summary>
    public class CaseFilterConverter : DataTableConverter
    {
        /// <summary>
        /// Marker that a caller puts in the InterviewerIds string to ask for every interviewer
        /// instead of a listed set.
        /// </summary>
        private const string AllFlag = "***";
        /// <summary>
        /// Builds an executable FilterDefinition from an API filter for one project and user. It
        /// maps each enum, turns the split date and time fields into range objects, fills keyed
        /// collections from the comma strings, and adds the user's case restrictions and time zone
        /// offset. Fields of the API filter that are null or empty are skipped, so the definition
        /// keeps whatever its constructor put there.
        /// </summary>
        public static FilterDefinition Convert(int projectId, int userId, int timeZone, API.Definition.CasesFilter.CaseFilter caseFilter)
        {
            // The restriction criterion is fetched for this project and user when the definition
            // is created, so every query built from it is limited to the cases that user may
            // access.
            FilterDefinition filterDefinition = new FilterDefinition()
            {
                CaseRestrictionCriterion = new Torrira.Data.CaseRestrictionDefinition().GetUserCaseRestrictionAcces((uint)projectId, userId)
            };
            // Maps the API case type onto the query-side names, for example DueCalls becomes
            // CallBack and Pronto becomes PrioritizeSample. An API value with no branch here
            // leaves RespondentCase unset.
            switch (caseFilter.RespondentCase)
            {
                case API.Enums.CaseEnumeration.DueCalls:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.CallBack;
                    break;
                case API.Enums.CaseEnumeration.New:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.New;
                    break;
                case API.Enums.CaseEnumeration.Reminder:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.Reminder;
                    break;
                case API.Enums.CaseEnumeration.Completed:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.completed;
                    break;
                case API.Enums.CaseEnumeration.MissingRecords:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.MissingRecords;
                    break;
                case API.Enums.CaseEnumeration.Incomplete:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.Incomplete;
                    break;
                case API.Enums.CaseEnumeration.Pronto:
                    filterDefinition.RespondentCase = RespondentFilterParameters.CaseEnumeration.PrioritizeSample;
                    break;
            }
            // Both flags come from the chosen case type, not from the API filter's own
            // IsMissingRecords flags. A Pronto filter therefore gets IsMissingRecords false and
            // IsMissingRecordsPronto true.
            filterDefinition.IsMissingRecords = caseFilter.RespondentCase == API.Enums.CaseEnumeration.MissingRecords;
            filterDefinition.IsMissingRecordsPronto = caseFilter.RespondentCase == API.Enums.CaseEnumeration.Pronto;
            // Each range end is built from a date, a use-current-date switch, and a separate time.
            // The last modification and completed ranges pass false, so they never take the
            // current date.
            filterDefinition.LastCallDateTime.SetStartDate(CaseFilterHelper.GetDateInformation(caseFilter.LastCallDateTimeStartDate, caseFilter.UseCurrentDateForStartLastCall));
            filterDefinition.LastCallDateTime.SetStartTime(CaseFilterHelper.GetTimeInformation(caseFilter.LastCallDateTimeStartTime));
            filterDefinition.LastModificationDateTime.SetStartDate(CaseFilterHelper.GetDateInformation(caseFilter.LastModificationDateTimeStartDate, false));
            filterDefinition.LastModificationDateTime.SetStartTime(CaseFilterHelper.GetTimeInformation(caseFilter.LastModificationDateTimeStartDate));
            filterDefinition.LastCallDateTime.SetEndDate(CaseFilterHelper.GetDateInformation(caseFilter.LastCallDateTimeEndDate, caseFilter.UseCurrentDateForEndLastCall));
            filterDefinition.LastCallDateTime.SetEndTime(CaseFilterHelper.GetTimeInformation(caseFilter.LastCallDateTimeEndTime));
            filterDefinition.CallBackDateTime.SetStartDate(CaseFilterHelper.GetDateInformation(caseFilter.CallBackDateTimeFromDate, caseFilter.UseCurrentDateForStartCallBack));
            filterDefinition.CallBackDateTime.SetStartTime(CaseFilterHelper.GetTimeInformation(caseFilter.CallBackDateTimeFromTime));
            filterDefinition.CallBackDateTime.SetEndDate(CaseFilterHelper.GetDateInformation(caseFilter.CallBackDateTimeToDate, caseFilter.UseCurrentDateForEndCallBack));
            filterDefinition.CallBackDateTime.SetEndTime(CaseFilterHelper.GetTimeInformation(caseFilter.CallBackDateTimeToTime));
            filterDefinition.CompletedDateTime.SetStartDate(CaseFilterHelper.GetDateInformation(caseFilter.CompletedDateTimeStartDate, false));
            filterDefinition.CompletedDateTime.SetStartTime(CaseFilterHelper.GetTimeInformation(caseFilter.CompletedDateTimeStartDate));
            filterDefinition.CompletedDateTime.SetEndDate(CaseFilterHelper.GetDateInformation(caseFilter.CompletedDateTimeEndDate, false));
            filterDefinition.CompletedDateTime.SetEndTime(CaseFilterHelper.GetTimeInformation(caseFilter.CompletedDateTimeEndDate));
            // An API CaseFilter whose case type is CallBack has no branch in the switch above, so
            // that choice reaches the definition only through this flag.
            filterDefinition.IsCallBack = caseFilter.IsCallBack || caseFilter.RespondentCase == API.Enums.CaseEnumeration.CallBack;
            filterDefinition.IsNotInClosedStrata = caseFilter.IsNotInClosedStrata;
            filterDefinition.IsCallbackDateTimeTreatedSeperatly = caseFilter.IsCallbackDateTimeTreatedSeperatly;
            filterDefinition.IsLastCallDateTimeTreadtedSeperatly = caseFilter.IsLastCallDateTimeTreadtedSeperatly;
            filterDefinition.IsCompletedDateTimeTreatedSeperatly = caseFilter.IsCompletedDateTimeTreatedSeperatly;
            // Matches on the numeric value of the API enum: -1 None, 0 HasNoHits, 1 HasHit, 2
            // HasAllHits. Any other number, such as 3, sets nothing.
            switch ((int)caseFilter.TimeSlotMode)
            {
                case -1:
                    filterDefinition.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.None;
                    break;
                case 1:
                    filterDefinition.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasHit;
                    break;
                case 0:
                    filterDefinition.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasNoHits;
                    break;
                case 2:
                    filterDefinition.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasAllHits;
                    break;
            }
            // The time slot condition is copied only when all three parts are present. With an id
            // and operator but an empty hit count, none of the three is set.
            if (!string.IsNullOrEmpty(caseFilter.TimeSlotId) && !string.IsNullOrEmpty(caseFilter.TimeSlotHitCount) && !string.IsNullOrEmpty(caseFilter.TimeSlotOperator))
            {
                filterDefinition.TimeSlotId = caseFilter.TimeSlotId;
                filterDefinition.TimeSlotHitCount = caseFilter.TimeSlotHitCount;
                filterDefinition.TimeSlotOperator = caseFilter.TimeSlotOperator;
            }
            // Numeric values -1, 0 and 2 are mapped. A value of 1 has no branch and leaves
            // CyclePhoneNumber unset.
            switch ((int)caseFilter.CyclePhoneNumber)
            {
                case -1:
                    filterDefinition.CyclePhoneNumber = RespondentFilterParameters.CyclePhoneNumberEnum.None;
                    break;
                case 0:
                    filterDefinition.CyclePhoneNumber = RespondentFilterParameters.CyclePhoneNumberEnum.NotWorking;
                    break;
                case 2:
                    filterDefinition.CyclePhoneNumber = RespondentFilterParameters.CyclePhoneNumberEnum.Working;
                    break;
            }
            // Stores both the GMT bias looked up for the time zone and the raw time zone code, so
            // later steps can shift times without a second lookup.
            filterDefinition.UserGMTHourBias = InternationalService.Instance.GetTimeZoneGMTBias(timeZone);
            filterDefinition.UserTimeZone = timeZone;
            // The equation text is passed through unchanged, including null.
            filterDefinition.Equation = caseFilter.Equation;
            // Each non-empty string is parsed by CaseFilterHelper into the definition's matching
            // collection. The reverse overload joins those collections' values back with commas.
            if (!string.IsNullOrEmpty(caseFilter.Languages))
            {
                CaseFilterHelper.GetWhereConditionStringCollection(filterDefinition.Languages, caseFilter.Languages);
            }
            if (!string.IsNullOrEmpty(caseFilter.ResultCodes))
            {
                CaseFilterHelper.GetWhereConditionStringCollection(filterDefinition.ResultCodes, caseFilter.ResultCodes);
            }
            if (!string.IsNullOrEmpty(caseFilter.LastCallResultCodes))
            {
                CaseFilterHelper.GetWhereConditionStringCollection(filterDefinition.LastCallResultCodes, caseFilter.LastCallResultCodes);
            }

            // An empty or null InterviewerIds string adds no interviewer condition.
            if (!string.IsNullOrEmpty(caseFilter.InterviewerIds))
            {
                //If searching for debugger results, should not do this because the last interviewer will always be system for that specific user so they wont be able to see their debugger
                if (caseFilter.CaseFilterType != API.Enums.CaseFilterTypeEnum.Debugger && caseFilter.InterviewerIds.Contains(AllFlag))
                {
                    // Contains is a substring test, so a string such as "12,***" also selects
                    // every interviewer and drops the listed ids.
                    CaseFilterHelper.GetWhereConditionAllStringCollection(filterDefinition.InterviewerIds);
                }
                else
                {
                    CaseFilterHelper.GetWhereConditionStringCollection(filterDefinition.InterviewerIds, caseFilter.InterviewerIds);
                }
            }
            // The three respondent states map one to one by name. An unmatched value leaves
            // RespondentState unset.
            switch (caseFilter.RespondentState)
            {
                case API.Enums.RespondentStateEnum.KeepRespondentFilteredOut:
                    filterDefinition.RespondentState = RespondentFilterParameters.RespondentStateEnum.KeepRespondentFilteredOut;
                    break;
                case API.Enums.RespondentStateEnum.KeepRespondentWithFilters:
                    filterDefinition.RespondentState = RespondentFilterParameters.RespondentStateEnum.KeepRespondentWithFilters;
                    break;
                case API.Enums.RespondentStateEnum.RemoveRespondentWithFilters:
                    filterDefinition.RespondentState = RespondentFilterParameters.RespondentStateEnum.RemoveRespondentWithFilters;
                    break;
            }
            // A4S link state maps by name: Linked, NotLinked or Unknown.
            switch (caseFilter.LinkedToA4S)
            {
                case API.Enums.LinkedToA4SEnum.Linked:
                    filterDefinition.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.Linked;
                    break;
                case API.Enums.LinkedToA4SEnum.NotLinked:
                    filterDefinition.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.NotLinked;
                    break;
                case API.Enums.LinkedToA4SEnum.Unknown:
                    filterDefinition.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.Unknown;
                    break;
            }
            // Only numeric values -1, 3 and 0 are mapped, to None, Predictive and Manual. Values 1
            // and 2 leave DialingMode unset.
            switch ((int)caseFilter.DialingMode)
            {
                case -1:
                    filterDefinition.DialingMode = RespondentFilterParameters.DialingModeEnum.None;
                    break;
                case 3:
                    filterDefinition.DialingMode = RespondentFilterParameters.DialingModeEnum.Predictive;
                    break;
                case 0:
                    filterDefinition.DialingMode = RespondentFilterParameters.DialingModeEnum.Manual;
                    break;
            }
            // Unlike the current dialing mode, the last dialing mode is matched by member name,
            // including Undefined.
            switch (caseFilter.LastDialingMode)
            {
                case API.Enums.HistoryDialingModeEnum.None:
                    filterDefinition.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.None;
                    break;
                case API.Enums.HistoryDialingModeEnum.Predictive:
                    filterDefinition.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Predictive;
                    break;
                case API.Enums.HistoryDialingModeEnum.Manual:
                    filterDefinition.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Manual;
                    break;
                case API.Enums.HistoryDialingModeEnum.Undefined:
                    filterDefinition.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Undefined;
                    break;
            }
            // Extra display columns go into a keyed collection the same way as the other comma
            // lists.
            if (!string.IsNullOrEmpty(caseFilter.ViewAdditionalColumns))
            {
                CaseFilterHelper.GetWhereConditionStringCollection(filterDefinition.ViewAdditionalColumns, caseFilter.ViewAdditionalColumns);
            }

            // Null or empty keyword lists are skipped. AddRange appends, so entries already in the
            // definition's list are kept.
            if (caseFilter.KeywordFilter != null && caseFilter.KeywordFilter.Count() > 0)
                filterDefinition.keywordFilter.AddRange(caseFilter.KeywordFilter);
            // Location is copied only when non-empty, so an empty string never replaces the
            // definition's value.
            if (!string.IsNullOrEmpty(caseFilter.Location))
            {
                filterDefinition.Location = caseFilter.Location;
            }

            filterDefinition.IsAnonymized = caseFilter.IsAnonymized;
           
            return filterDefinition;
        }
        /// <summary>
        /// Builds the persisted DTO from an API filter. Most fields are copied directly, and the
        /// dialing, state, link, case and time slot enums are translated to the query-side types.
        /// The project id comes from the caller, not from the filter.
        /// </summary>
        public static CaseFilterDTO Convert(int projectId, API.Definition.CasesFilter.CaseFilter caseFilter)
        {
            // Reference fields such as KeywordFilter are shared, not cloned, so later changes to
            // the API filter's list show up in the DTO. A null keyword list becomes a new empty
            // list. CyclePhoneNumber is assigned directly here, unlike the switched enums below.
            CaseFilterDTO result = new CaseFilterDTO
            {
                FilterId = caseFilter.FilterId,
                FilterTitle = caseFilter.FilterTitle,
                ProjectId = projectId,
                QuestionList = caseFilter.QuestionList,
                Location = caseFilter.Location,
                LastCallDateTime = caseFilter.LastCallDateTime,
                LastModificationDateTimeStartDate = caseFilter.LastModificationDateTimeStartDate,
                CallBackDateTime = caseFilter.CallBackDateTime,
                CompletedDateTime = caseFilter.CompletedDateTime,
                IsLastCallDateTimeTreadtedSeperatly = caseFilter.IsLastCallDateTimeTreadtedSeperatly,
                IsCallbackDateTimeTreatedSeperatly = caseFilter.IsCallbackDateTimeTreatedSeperatly,
                IsLastModificationDateTimeTreatedSeperatly = caseFilter.IsLastModificationDateTimeTreatedSeperatly,
                IsCompletedDateTimeTreatedSeperatly = caseFilter.IsCompletedDateTimeTreatedSeperatly,
                IsCallBack = caseFilter.IsCallBack,
                IsNotRecoded = caseFilter.IsNotRecoded,
                ViewAdditionalColumns = caseFilter.ViewAdditionalColumns,
                QuestionHasOpenEnd = caseFilter.QuestionHasOpenEnd,
                IsNotInClosedStrata = caseFilter.IsNotInClosedStrata,
                InterviewerIds = caseFilter.InterviewerIds,
                ResultCodes = caseFilter.ResultCodes,
                LastCallResultCodes = caseFilter.LastCallResultCodes,
                Languages = caseFilter.Languages,
                UserTimeZone = caseFilter.UserTimeZone,
                IsMissingRecords = caseFilter.IsMissingRecords,
                IsMissingRecordsPronto = caseFilter.IsMissingRecordsPronto,
                ExcludeRecordsInInterview = caseFilter.ExcludeRecordsInInterview,
                SqlStatementWithOrWithoutEquation = caseFilter.SqlStatementWithOrWithoutEquation,
                Equation = caseFilter.Equation,
                UseCurrentDateForStartCallBack = caseFilter.UseCurrentDateForStartCallBack,
                CallBackDateTimeFromDate = caseFilter.CallBackDateTimeFromDate,
                CallBackDateTimeFromTime = caseFilter.CallBackDateTimeFromTime,
                UseCurrentDateForEndCallBack = caseFilter.UseCurrentDateForEndCallBack,
                CallBackDateTimeToDate = caseFilter.CallBackDateTimeToDate,
                CallBackDateTimeToTime = caseFilter.CallBackDateTimeToTime,
                UseCurrentDateForStartLastCall = caseFilter.UseCurrentDateForStartLastCall,
                LastCallDateTimeStartDate = caseFilter.LastCallDateTimeStartDate,
                LastCallDateTimeStartTime = caseFilter.LastCallDateTimeStartTime,
                UseCurrentDateForEndLastCall = caseFilter.UseCurrentDateForEndLastCall,
                LastCallDateTimeEndDate = caseFilter.LastCallDateTimeEndDate,
                LastCallDateTimeEndTime = caseFilter.LastCallDateTimeEndTime,
                CompletedDateTimeStartDate = caseFilter.CompletedDateTimeStartDate,
                CompletedDateTimeEndDate = caseFilter.CompletedDateTimeEndDate,
                IsValid = caseFilter.IsValid,
                Summary = caseFilter.Summary,
                Count = caseFilter.Count,
                CyclePhoneNumber = caseFilter.CyclePhoneNumber,
                KeywordFilter = caseFilter.KeywordFilter != null ? caseFilter.KeywordFilter : new List<string>()
            };

            // Same numeric mapping as in the FilterDefinition overload: -1 None, 3 Predictive, 0
            // Manual. Other values leave DialingMode as the DTO holds it.
            switch ((int)caseFilter.DialingMode)
            {
                case -1:
                    result.DialingMode = RespondentFilterParameters.DialingModeEnum.None;
                    break;
                case 3:
                    result.DialingMode = RespondentFilterParameters.DialingModeEnum.Predictive;
                    break;
                case 0:
                    result.DialingMode = RespondentFilterParameters.DialingModeEnum.Manual;
                    break;
            }
            // Last dialing mode maps by member name, four values in all.
            switch (caseFilter.LastDialingMode)
            {
                case API.Enums.HistoryDialingModeEnum.None:
                    result.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.None;
                    break;
                case API.Enums.HistoryDialingModeEnum.Predictive:
                    result.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Predictive;
                    break;
                case API.Enums.HistoryDialingModeEnum.Manual:
                    result.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Manual;
                    break;
                case API.Enums.HistoryDialingModeEnum.Undefined:
                    result.LastDialingMode = RespondentFilterParameters.HistoryDialingModeEnum.Undefined;
                    break;
            }
            // The respondent state is translated by name so the DTO stores query-side values.
            switch (caseFilter.RespondentState)
            {
                case API.Enums.RespondentStateEnum.KeepRespondentFilteredOut:
                    result.RespondentState = RespondentFilterParameters.RespondentStateEnum.KeepRespondentFilteredOut;
                    break;
                case API.Enums.RespondentStateEnum.KeepRespondentWithFilters:
                    result.RespondentState = RespondentFilterParameters.RespondentStateEnum.KeepRespondentWithFilters;
                    break;
                case API.Enums.RespondentStateEnum.RemoveRespondentWithFilters:
                    result.RespondentState = RespondentFilterParameters.RespondentStateEnum.RemoveRespondentWithFilters;
                    break;
            }
            // An A4S link value with no branch leaves the DTO's LinkedToA4S as created.
            switch (caseFilter.LinkedToA4S)
            {
                case API.Enums.LinkedToA4SEnum.Linked:
                    result.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.Linked;
                    break;
                case API.Enums.LinkedToA4SEnum.NotLinked:
                    result.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.NotLinked;
                    break;
                case API.Enums.LinkedToA4SEnum.Unknown:
                    result.LinkedToA4S = RespondentFilterParameters.LinkedToA4SEnum.Unknown;
                    break;
            }
            // Uses the same case mapping as the FilterDefinition overload. DueCalls is stored as
            // CallBack and Pronto as PrioritizeSample.
            switch (caseFilter.RespondentCase)
            {
                case API.Enums.CaseEnumeration.DueCalls:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.CallBack;
                    break;
                case API.Enums.CaseEnumeration.New:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.New;
                    break;
                case API.Enums.CaseEnumeration.Reminder:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.Reminder;
                    break;
                case API.Enums.CaseEnumeration.Completed:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.completed;
                    break;
                case API.Enums.CaseEnumeration.MissingRecords:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.MissingRecords;
                    break;
                case API.Enums.CaseEnumeration.Incomplete:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.Incomplete;
                    break;
                case API.Enums.CaseEnumeration.Pronto:
                    result.RespondentCase = RespondentFilterParameters.CaseEnumeration.PrioritizeSample;
                    break;
            }
            // Numeric time slot mapping: -1 None, 0 HasNoHits, 1 HasHit, 2 HasAllHits.
            switch ((int)caseFilter.TimeSlotMode)
            {
                case -1:
                    result.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.None;
                    break;
                case 1:
                    result.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasHit;
                    break;
                case 0:
                    result.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasNoHits;
                    break;
                case 2:
                    result.TimeSlotMode = RespondentFilterParameters.TimeSlotModeEnum.HasAllHits;
                    break;
            }
            // The three time slot parts are stored only as a complete set. If any is null or
            // empty, all three stay unset on the DTO.
            if (!string.IsNullOrEmpty(caseFilter.TimeSlotId) && !string.IsNullOrEmpty(caseFilter.TimeSlotHitCount) && !string.IsNullOrEmpty(caseFilter.TimeSlotOperator))
            {
                result.TimeSlotId = caseFilter.TimeSlotId;
                result.TimeSlotHitCount = caseFilter.TimeSlotHitCount;
                result.TimeSlotOperator = caseFilter.TimeSlotOperator;
            }
            // The filter title, summary, count and validity travel with the DTO, so a saved filter
            // can be shown without being run again.
            return result;
        }
        /// <summary>
        /// Rebuilds an API filter from a stored DTO. Scalar fields are copied and enums are
        /// translated back, mostly by numeric value.
        /// </summary>
        public static API.Definition.CasesFilter.CaseFilter Convert(int projectId, CaseFilterDTO caseFilterDto)
        {
            // Starts from a fresh API object, so any field not assigned below keeps that object's
            // initial value.
            API.Definition.CasesFilter.CaseFilter result = new API.Definition.CasesFilter.CaseFilter();

            // Reverses the case mapping: CallBack becomes DueCalls and PrioritizeSample becomes
            // Pronto.
            switch (caseFilterDto.RespondentCase)
            {
                case RespondentFilterParameters.CaseEnumeration.CallBack:
                    result.RespondentCase = API.Enums.CaseEnumeration.DueCalls;
                    break;
                case RespondentFilterParameters.CaseEnumeration.New:
                    result.RespondentCase = API.Enums.CaseEnumeration.New;
                    break;
                case RespondentFilterParameters.CaseEnumeration.Incomplete:
                    result.RespondentCase = API.Enums.CaseEnumeration.Incomplete;
                    break;
                case RespondentFilterParameters.CaseEnumeration.Reminder:
                    result.RespondentCase = API.Enums.CaseEnumeration.Reminder;
                    break;
                case RespondentFilterParameters.CaseEnumeration.completed:
                    result.RespondentCase = API.Enums.CaseEnumeration.Completed;
                    break;
                case RespondentFilterParameters.CaseEnumeration.MissingRecords:
                    result.RespondentCase = API.Enums.CaseEnumeration.MissingRecords;
                    break;
                case RespondentFilterParameters.CaseEnumeration.PrioritizeSample:
                    result.RespondentCase = API.Enums.CaseEnumeration.Pronto;
                    break;
            }

            // These flags are copied as stored. Unlike the FilterDefinition overload, the
            // missing-record flags are not recomputed from the case type.
            result.IsCallBack = caseFilterDto.IsCallBack;
            result.IsNotInClosedStrata = caseFilterDto.IsNotInClosedStrata;
            result.IsMissingRecords = caseFilterDto.IsMissingRecords;
            result.IsMissingRecordsPronto = caseFilterDto.IsMissingRecordsPronto;
            result.Location = caseFilterDto.Location;

            // The respondent state is mapped back by name. An unmatched value leaves the API
            // default.
            switch (caseFilterDto.RespondentState)
            {
                case RespondentFilterParameters.RespondentStateEnum.KeepRespondentFilteredOut:
                    result.RespondentState = API.Enums.RespondentStateEnum.KeepRespondentFilteredOut;
                    break;
                case RespondentFilterParameters.RespondentStateEnum.KeepRespondentWithFilters:
                    result.RespondentState = API.Enums.RespondentStateEnum.KeepRespondentWithFilters;
                    break;
                case RespondentFilterParameters.RespondentStateEnum.RemoveRespondentWithFilters:
                    result.RespondentState = API.Enums.RespondentStateEnum.RemoveRespondentWithFilters;
                    break;
            }

            // Date, time and use-current-date fields are copied verbatim, so the stored switches
            // survive the round trip. The FilterDefinition overload has to infer those switches
            // instead.
            result.CallBackDateTimeFromDate = caseFilterDto.CallBackDateTimeFromDate;
            result.CallBackDateTimeFromTime = caseFilterDto.CallBackDateTimeFromTime;
            result.CallBackDateTimeToDate = caseFilterDto.CallBackDateTimeToDate;
            result.CallBackDateTimeToTime = caseFilterDto.CallBackDateTimeToTime;
            result.UseCurrentDateForStartCallBack = caseFilterDto.UseCurrentDateForStartCallBack;
            result.UseCurrentDateForEndCallBack = caseFilterDto.UseCurrentDateForEndCallBack;
            result.LastCallDateTimeStartDate = caseFilterDto.LastCallDateTimeStartDate;
            result.LastCallDateTimeStartTime = caseFilterDto.LastCallDateTimeStartTime;
            result.LastCallDateTimeEndDate = caseFilterDto.LastCallDateTimeEndDate;
            result.LastCallDateTimeEndTime = caseFilterDto.LastCallDateTimeEndTime;
            result.UseCurrentDateForStartLastCall = caseFilterDto.UseCurrentDateForStartLastCall;
            result.UseCurrentDateForEndLastCall = caseFilterDto.UseCurrentDateForEndLastCall;
            result.IsCallbackDateTimeTreatedSeperatly = caseFilterDto.IsCallbackDateTimeTreatedSeperatly;
            result.IsLastCallDateTimeTreadtedSeperatly = caseFilterDto.IsLastCallDateTimeTreadtedSeperatly;
            // The comma-separated lists were saved as strings, so they pass through without any
            // parsing.
            result.InterviewerIds = caseFilterDto.InterviewerIds;
            result.ResultCodes = caseFilterDto.ResultCodes;
            result.LastCallResultCodes = caseFilterDto.LastCallResultCodes;
            result.Languages = caseFilterDto.Languages;

            // Numeric values 1 and 2 have explicit empty branches, so they leave DialingMode
            // unchanged. Only -1, 0 and 3 produce None, Manual and Predictive.
            switch ((int)caseFilterDto.DialingMode)
            {
                case -1:
                    result.DialingMode = API.Enums.DialingModeEnum.None;
                    break;
                case 0:
                    result.DialingMode = API.Enums.DialingModeEnum.Manual;
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    result.DialingMode = API.Enums.DialingModeEnum.Predictive;
                    break;
            }


            // The last dialing mode is read by number: -1 None, 1 Undefined, 2 Manual, 4
            // Predictive. Values 0 and 3 assign nothing.
            switch ((int)caseFilterDto.LastDialingMode)
            {
                case -1:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.None;
                    break;
                case 0:
                    break;
                case 1:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Undefined;
                    break;
                case 2:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Manual;
                    break;
                case 3:
                    break;
                case 4:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Predictive;
                    break;
            }
            // Numeric time slot mapping back to the API enum. Any number outside -1 to 2 is left
            // unset.
            switch ((int)caseFilterDto.TimeSlotMode)
            {
                case -1:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.None;
                    break;
                case 0:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasNoHits;
                    break;
                case 1:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasHit;
                    break;
                case 2:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasAllHits;
                    break;
            }
            // A cycle phone number value of 1 is deliberately left unassigned. -1, 0 and 2 become
            // None, NotWorking and Working.
            switch ((int)caseFilterDto.CyclePhoneNumber)
            {
                case -1:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.None;
                    break;
                case 0:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.NotWorking;
                    break;
                case 1:
                    break;
                case 2:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.Working;
                    break;
            }
            // A4S link state is read by number: 1 Linked, 2 NotLinked, 3 Unknown. Zero or any
            // other value leaves the API default.
            switch ((int)caseFilterDto.LinkedToA4S)
            {
                case 1:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.Linked;
                    break;
                case 2:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.NotLinked;
                    break;
                case 3:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.Unknown;
                    break;
            }
            // The project id comes from the caller, so the result is tied to that project whatever
            // the DTO was saved under.
            result.QuestionHasOpenEnd = caseFilterDto.QuestionHasOpenEnd;
            result.ProjectId = projectId;
            result.FilterId = caseFilterDto.FilterId;
            result.Equation = caseFilterDto.Equation;
            // The DTO's keyword list is shared as is, and a null list stays null. The API-to-DTO
            // overload substitutes an empty list instead.
            result.KeywordFilter = caseFilterDto.KeywordFilter;

            // The time slot parts are copied without the all-three-present check used in the
            // forward direction, so partial sets come back as they were stored.
            result.TimeSlotHitCount = caseFilterDto.TimeSlotHitCount;
            result.TimeSlotId = caseFilterDto.TimeSlotId;
            result.TimeSlotOperator = caseFilterDto.TimeSlotOperator;
            return result;
        }
        /// <summary>
        /// Rebuilds an API filter from a FilterDefinition. Range objects are read back into
        /// separate date and time fields, keyed collections are joined into comma strings, and
        /// several flags are derived rather than copied.
        /// </summary>
        public static API.Definition.CasesFilter.CaseFilter Convert(int projectId, FilterDefinition filterDefinition)
        {
            API.Definition.CasesFilter.CaseFilter result = new API.Definition.CasesFilter.CaseFilter();
            // The case mapping back to the API names works like the DTO overload.
            switch (filterDefinition.RespondentCase)
            {
                case RespondentFilterParameters.CaseEnumeration.Incomplete:
                    result.RespondentCase = API.Enums.CaseEnumeration.Incomplete;
                    break;
                case RespondentFilterParameters.CaseEnumeration.completed:
                    result.RespondentCase = API.Enums.CaseEnumeration.Completed;
                    break;
                case RespondentFilterParameters.CaseEnumeration.CallBack:
                    result.RespondentCase = API.Enums.CaseEnumeration.DueCalls;
                    break;
                case RespondentFilterParameters.CaseEnumeration.New:
                    result.RespondentCase = API.Enums.CaseEnumeration.New;
                    break;
                case RespondentFilterParameters.CaseEnumeration.Reminder:
                    result.RespondentCase = API.Enums.CaseEnumeration.Reminder;
                    break;
                case RespondentFilterParameters.CaseEnumeration.MissingRecords:
                    result.RespondentCase = API.Enums.CaseEnumeration.MissingRecords;
                    break;
                case RespondentFilterParameters.CaseEnumeration.PrioritizeSample:
                    result.RespondentCase = API.Enums.CaseEnumeration.Pronto;
                    break;
            }
            // IsCallBack is copied as the definition holds it, whether it came from the flag or
            // from a CallBack case type.
            result.IsCallBack = filterDefinition.IsCallBack;
            result.IsNotInClosedStrata = filterDefinition.IsNotInClosedStrata;
            // These flags are recomputed from the case type, matching how the API-to-definition
            // overload sets them.
            result.IsMissingRecords = filterDefinition.RespondentCase == RespondentFilterParameters.CaseEnumeration.MissingRecords;
            result.IsMissingRecordsPronto = filterDefinition.RespondentCase == RespondentFilterParameters.CaseEnumeration.PrioritizeSample;
            result.Location = filterDefinition.Location;

            // The respondent state is mapped back by name, three values in all.
            switch (filterDefinition.RespondentState)
            {
                case RespondentFilterParameters.RespondentStateEnum.RemoveRespondentWithFilters:
                    result.RespondentState = API.Enums.RespondentStateEnum.RemoveRespondentWithFilters;
                    break;
                case RespondentFilterParameters.RespondentStateEnum.KeepRespondentWithFilters:
                    result.RespondentState = API.Enums.RespondentStateEnum.KeepRespondentWithFilters;
                    break;
                case RespondentFilterParameters.RespondentStateEnum.KeepRespondentFilteredOut:
                    result.RespondentState = API.Enums.RespondentStateEnum.KeepRespondentFilteredOut;
                    break;
            }
            // Each range end is split back into a date part and a time part through the range's
            // accessors.
            result.CallBackDateTimeFromDate = filterDefinition.CallBackDateTime.StartDate();
            result.CallBackDateTimeFromTime = filterDefinition.CallBackDateTime.StartTime();
            result.CallBackDateTimeToDate = filterDefinition.CallBackDateTime.EndDate();
            result.CallBackDateTimeToTime = filterDefinition.CallBackDateTime.EndTime();

            // A date equal to DateTime.MaxValue is read as the marker for use-current-date. For
            // example, a stored start date of DateTime.MaxValue gives
            // UseCurrentDateForStartCallBack true, and any real date gives false.
            result.UseCurrentDateForStartCallBack = result.CallBackDateTimeFromDate == DateTime.MaxValue ? true : false;
            result.UseCurrentDateForEndCallBack = result.CallBackDateTimeToDate == DateTime.MaxValue ? true : false;
            // The last call range is split and checked the same way as the callback range.
            result.LastCallDateTimeStartDate = filterDefinition.LastCallDateTime.StartDate();
            result.LastCallDateTimeStartTime = filterDefinition.LastCallDateTime.StartTime();
            result.LastCallDateTimeEndDate = filterDefinition.LastCallDateTime.EndDate();
            result.LastCallDateTimeEndTime = filterDefinition.LastCallDateTime.EndTime();
            result.UseCurrentDateForStartLastCall = result.LastCallDateTimeStartDate == DateTime.MaxValue ? true : false;
            result.UseCurrentDateForEndLastCall = result.LastCallDateTimeEndDate == DateTime.MaxValue ? true : false;
            result.IsCallbackDateTimeTreatedSeperatly = filterDefinition.IsCallbackDateTimeTreatedSeperatly;
            result.IsLastCallDateTimeTreadtedSeperatly = filterDefinition.IsLastCallDateTimeTreadtedSeperatly;
            // The keyed collections are turned into comma-separated values. Values "5" and "7"
            // become "5,7", and an empty collection becomes an empty string.
            result.InterviewerIds = string.Join(",", filterDefinition.InterviewerIds.Values.ToArray());
            result.ResultCodes = string.Join(",", filterDefinition.ResultCodes.Values.ToArray());
            result.LastCallResultCodes = string.Join(",", filterDefinition.LastCallResultCodes.Values.ToArray());
            result.Languages = string.Join(",", filterDefinition.Languages.Values.ToArray());

            // Numeric dialing mode mapping: -1 None, 0 Manual, 3 Predictive. Other values leave
            // the API default.
            switch ((int)filterDefinition.DialingMode)
            {
                case -1:
                    result.DialingMode = API.Enums.DialingModeEnum.None;
                    break;
                case 0:
                    result.DialingMode = API.Enums.DialingModeEnum.Manual;
                    break;
                case 3:
                    result.DialingMode = API.Enums.DialingModeEnum.Predictive;
                    break;
            }

            // Same numeric reading as the DTO overload: -1 None, 1 Undefined, 2 Manual, 4
            // Predictive. Values 0 and 3 assign nothing.
            switch ((int)filterDefinition.LastDialingMode)
            {
                case -1:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.None;
                    break;
                case 2:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Manual;
                    break;
                case 1:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Undefined;
                    break;
                case 4:
                    result.LastDialingMode = API.Enums.HistoryDialingModeEnum.Predictive;
                    break;
            }
            // Numeric time slot mapping, the same four values as the other overloads.
            switch ((int)filterDefinition.TimeSlotMode)
            {
                case -1:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.None;
                    break;
                case 1:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasHit;
                    break;
                case 0:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasNoHits;
                    break;
                case 2:
                    result.TimeSlotMode = API.Enums.TimeSlotModeEnum.HasAllHits;
                    break;
            }
            // Cycle phone number maps -1, 0 and 2. Value 1 leaves the API default.
            switch ((int)filterDefinition.CyclePhoneNumber)
            {
                case -1:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.None;
                    break;
                case 0:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.NotWorking;
                    break;
                case 2:
                    result.CyclePhoneNumber = API.Enums.CyclePhoneNumberEnum.Working;
                    break;
            }
            // Unlike the DTO overload, the A4S link state is matched by member name here.
            switch (filterDefinition.LinkedToA4S)
            {
                case RespondentFilterParameters.LinkedToA4SEnum.Linked:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.Linked;
                    break;
                case RespondentFilterParameters.LinkedToA4SEnum.NotLinked:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.NotLinked;
                    break;
                case RespondentFilterParameters.LinkedToA4SEnum.Unknown:
                    result.LinkedToA4S = API.Enums.LinkedToA4SEnum.Unknown;
                    break;
            }
            // The project id comes from the caller. FilterID on the definition becomes FilterId on
            // the API object.
            result.QuestionHasOpenEnd = filterDefinition.QuestionHasOpenEnd;
            result.ProjectId = projectId;
            result.FilterId = filterDefinition.FilterID;
            result.Equation = filterDefinition.Equation;
            // Both a null list and an empty list produce a new empty list, so the result never
            // carries null keywords.
            if (filterDefinition.keywordFilter != null && filterDefinition.keywordFilter.Count > 0)
            {
                // Select then ToList makes a separate list, so editing the result does not change
                // the definition's keywords.
                result.KeywordFilter = filterDefinition.keywordFilter.Select(s => s).ToList();
            }
            else
            {
                result.KeywordFilter = new List<string>();
            }
            // The time slot parts are copied unconditionally. Whatever the definition holds, null
            // included, is returned.
            result.TimeSlotId = filterDefinition.TimeSlotId;
            result.TimeSlotHitCount = filterDefinition.TimeSlotHitCount;
            result.TimeSlotOperator = filterDefinition.TimeSlotOperator;
            return result;
        }
    }
}
