/*
 * Holds the editable settings of a respondent case filter for one project and converts them to and
 * from CaseFilterDTO. Each constructor fills AvailableLanguages from
 * MultiModeContext.Current.Project, so a current project context must exist before any instance is
 * built. The parameterless and project-id constructors call Reset to set defaults and then apply
 * their own overrides. The DTO constructor copies stored values instead, and Convert builds a new
 * DTO from the current state. Read-only display properties turn the stored date and time parts
 * into short strings through GetDateFormatted. KeywordRowModel pairs a keyword with its row index
 * and an autocomplete form of the keyword.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Several settings are stored twice: RespondentCase and IsCallBack, and StrataEnum and
    /// IsNotInClosedStrata. Convert writes only the first of each pair, so a maintainer should
    /// change those.
    /// </summary>
    public class CaseFilterModel
    {                      
        public int ProjectId { get; set; }
        public int FilterId { get; set; }
        public String FilterTitle { get; set; }       
        public List<string> QuestionList { get; set; }
        public string Location { get; set; }                  
        public DialingModeEnum DialingMode { get; set; }
        public CyclePhoneNumberEnum CyclePhoneNumber { get; set; }      
        public TimeSlotModeEnum TimeSlotMode { get; set; }
        public HistoryDialingModeEnum LastDialingMode { get; set; }        
        public CaseEnumeration RespondentCase { get; set; }
        public RespondentStateEnum RespondentState { get; set; }        
        public bool IsLastCallDateTimeTreadtedSeperatly { get; set; }        
        public bool IsCallbackDateTimeTreatedSeperatly { get; set; }        
        public bool IsCallBack { get; set; }        
        public bool IsNotRecoded { get; set; }        
        public string ViewAdditionalColumns { get; set; }        
        public String QuestionHasOpenEnd { get; set; }        
        public bool IsNotInClosedStrata { get; set; }
        public StrataEnum StrataEnum { get; set; }        
        public String InterviewerIds { get; set; }        
        public String ResultCodes { get; set; }        
        public String LastCallResultCodes { get; set; }
        public String TimeSlotId { get; set; }       
        public TimeSlotFilterOperatorType TimeSlotOperator { get; set; }       
        public String TimeSlotHitCount { get; set; }        
        public string Languages { get; set; }
        /// <summary>
        /// Splits Languages on commas, so "en,fr" gives two entries. Entries are not trimmed, so
        /// "en, fr" gives " fr". Null or whitespace gives an empty array. The setter joins the
        /// array back with commas, and string.Join throws ArgumentNullException on a null array.
        /// </summary>
        public string[] LanguagesList { get { return string.IsNullOrWhiteSpace(Languages) ? new string[] { } : Languages.Split(','); } set { Languages = string.Join(",", value); } }
        public int UserTimeZone { get; set; }  
        public LinkedToA4SEnum LinkedToA4S { get; set; }
        public bool IsMissingRecords { get; set; }
        public bool IsMissingRecordsPronto { get; set; }
        public bool ExcludeRecordsInInterview { get; set; }
        public string SqlStatementWithOrWithoutEquation { get; set; }
        public string Equation { get; set; }
        public DateTime? CallBackDateTimeFromDate { get; set; }
        public DateTime? CallBackDateTimeFromTime { get; set; }
        public DateTime? CallBackDateTimeToDate { get; set; }
        public DateTime? CallBackDateTimeToTime { get; set; }
        public DateTime? LastCallDateTimeStartDate { get; set; }
        public DateTime? LastCallDateTimeStartTime { get; set; }
        public DateTime? LastCallDateTimeEndDate { get; set; }
        public DateTime? LastCallDateTimeEndTime { get; set; }
        public bool UseCurrentDateForStartCallBack { get; set; }
        public bool UseCurrentDateForEndCallBack { get; set; }
        public bool UseCurrentDateForStartLastCall { get; set; }
        public bool UseCurrentDateForEndLastCall { get; set; }
        /// <summary>
        /// Each display property is empty when its matching UseCurrentDate flag is set, so the
        /// stored value is ignored for display. Otherwise the value goes through GetDateFormatted,
        /// with isTime true for the Time properties and false for the Date properties.
        /// </summary>
        public string CallBackDateTimeFromDateDisplay => this.UseCurrentDateForStartCallBack ? string.Empty : GetDateFormatted(this.CallBackDateTimeFromDate);
        public string CallBackDateTimeFromTimeDisplay => this.UseCurrentDateForStartCallBack ? string.Empty : GetDateFormatted(this.CallBackDateTimeFromTime, true);
        public string CallBackDateTimeToDateDisplay => this.UseCurrentDateForEndCallBack ? string.Empty : GetDateFormatted(this.CallBackDateTimeToDate);
        public string CallBackDateTimeToTimeDisplay => this.UseCurrentDateForEndCallBack ? string.Empty : GetDateFormatted(this.CallBackDateTimeToTime, true);
        public string LastCallDateTimeStartDateDisplay => this.UseCurrentDateForStartLastCall ? string.Empty : GetDateFormatted(this.LastCallDateTimeStartDate);
        public string LastCallDateTimeStartTimeDisplay => this.UseCurrentDateForStartLastCall ? string.Empty : GetDateFormatted(this.LastCallDateTimeStartTime, true);
        public string LastCallDateTimeEndDateDisplay => this.UseCurrentDateForEndLastCall ? string.Empty : GetDateFormatted(this.LastCallDateTimeEndDate);
        public string LastCallDateTimeEndTimeDisplay => this.UseCurrentDateForEndLastCall ? string.Empty : GetDateFormatted(this.LastCallDateTimeEndTime, true);
        public List<string> KeywordFilter { get; set; }
        public bool ShowKeywordFilter { get; set; }
        public bool UseDateRangeSeparateTime { get; set; }
        public string Summary { get; set; }
        public CaseFilterTypeEnum CaseFilterType { get; set; }
        public bool? IsAnonymized { get; set; }
        public bool LangQuestionExists { get; set; }
        public int MaxRecords { get; set; }
        /// <summary>
        /// Builds a filter with Reset defaults. AvailableLanguages comes from GetLanguages, not
        /// GetAvailableLanguages, so LangQuestionExists stays false here.
        /// </summary>
        public CaseFilterModel()
        {
            QuestionList = new List<string>();           
            AvailableLanguages = MultiModeContext.Current.Project.GetLanguages(this.ProjectId);
            this.TimeSlotOperator = TimeSlotFilterOperatorType.Equals;
            // Reset runs after TimeSlotOperator is set, and Reset sets it to Equals again. Reset also
            // replaces KeywordFilter and Location with empty values.
            Reset();
            
        }

        /// <summary>
        /// Loads a stored filter without calling Reset. CaseFilterType, IsAnonymized, QuestionList
        /// and MaxRecords are not read from the DTO and keep their type defaults; QuestionList
        /// stays null.
        /// </summary>
        public CaseFilterModel(CaseFilterDTO caseFilterDTO)
        {
            ProjectId = caseFilterDTO.ProjectId;
            FilterId = caseFilterDTO.FilterId;
            FilterTitle = caseFilterDTO.FilterTitle;
            LanguagesDTO languagesDTO = MultiModeContext.Current.Project.GetAvailableLanguages(this.ProjectId);
            AvailableLanguages = languagesDTO.AvailableLanguages;
            this.LangQuestionExists = languagesDTO.LangQuestionExists;
            // A callback filter always loads as CallBack, whatever
            // RespondentCase was stored. Convert sets IsCallBack from that same case value, so the
            // two stay paired on a round trip.
            if (caseFilterDTO.IsCallBack)
            {
                RespondentCase = CaseEnumeration.CallBack;
                IsCallBack = true;
            }
            else
            {
                RespondentCase = caseFilterDTO.RespondentCase;
                IsCallBack = false;
            }

            TimeSlotMode = caseFilterDTO.TimeSlotMode;            
            IsNotRecoded = caseFilterDTO.IsNotRecoded;            
            QuestionHasOpenEnd = caseFilterDTO.QuestionHasOpenEnd;            
            IsNotInClosedStrata = caseFilterDTO.IsNotInClosedStrata;
            // Setting StrataEnum matters because Convert reads IsNotInClosedStrata back from
            // StrataEnum. For example, true becomes OpenOnly here and true again on save, while
            // false becomes All.
            StrataEnum = caseFilterDTO.IsNotInClosedStrata ? StrataEnum.OpenOnly : StrataEnum.All;
            ExcludeRecordsInInterview = caseFilterDTO.ExcludeRecordsInInterview;
            IsCallbackDateTimeTreatedSeperatly = caseFilterDTO.IsCallbackDateTimeTreatedSeperatly;
            IsLastCallDateTimeTreadtedSeperatly = caseFilterDTO.IsLastCallDateTimeTreadtedSeperatly;           
            DialingMode = caseFilterDTO.DialingMode;
            CyclePhoneNumber = caseFilterDTO.CyclePhoneNumber;            
            LastDialingMode = caseFilterDTO.LastDialingMode;            
            InterviewerIds = caseFilterDTO.InterviewerIds;            
            ResultCodes = caseFilterDTO.ResultCodes;            
            LastCallResultCodes = caseFilterDTO.LastCallResultCodes;           
            Languages = caseFilterDTO.Languages;            
            RespondentState = caseFilterDTO.RespondentState;          
            LinkedToA4S = caseFilterDTO.LinkedToA4S;            
            ViewAdditionalColumns = caseFilterDTO.ViewAdditionalColumns;        
            UseCurrentDateForStartCallBack = caseFilterDTO.UseCurrentDateForStartCallBack;
            CallBackDateTimeFromDate = caseFilterDTO.CallBackDateTimeFromDate;
            CallBackDateTimeFromTime = caseFilterDTO.CallBackDateTimeFromTime;
            UseCurrentDateForEndCallBack = caseFilterDTO.UseCurrentDateForEndCallBack;
            CallBackDateTimeToDate = caseFilterDTO.CallBackDateTimeToDate;
            CallBackDateTimeToTime = caseFilterDTO.CallBackDateTimeToTime;
            UseCurrentDateForStartLastCall = caseFilterDTO.UseCurrentDateForStartLastCall;
            LastCallDateTimeStartDate = caseFilterDTO.LastCallDateTimeStartDate;
            LastCallDateTimeStartTime = caseFilterDTO.LastCallDateTimeStartTime;
            LastCallDateTimeEndDate = caseFilterDTO.LastCallDateTimeEndDate;
            LastCallDateTimeEndTime = caseFilterDTO.LastCallDateTimeEndTime;
            UseCurrentDateForEndLastCall = caseFilterDTO.UseCurrentDateForEndLastCall;
            // Null text values become empty strings, and a null keyword list becomes an empty
            // list, so later code can use them without null checks.
            Equation = caseFilterDTO.Equation ?? string.Empty;
            KeywordFilter = (caseFilterDTO.KeywordFilter ?? Enumerable.Empty<string>()).ToList();
            Location = caseFilterDTO.Location ?? string.Empty;
            TimeSlotId = caseFilterDTO.TimeSlotId ?? string.Empty;
            TimeSlotHitCount = caseFilterDTO.TimeSlotHitCount ?? string.Empty;
            // The stored value is a SQL operator string that OperatorTypeMethods turns into an
            // operator. The cast keeps its numeric value, so TimeSlotFilterOperatorType and
            // OperatorType are matched by number. Convert does the reverse cast and then
            // GetSQLOperator.
            TimeSlotOperator = (TimeSlotFilterOperatorType)OperatorTypeMethods.ConvertFromSQLOperator(caseFilterDTO.TimeSlotOperator);
        }

        /// <summary>
        /// Builds a new filter for a project, with options for the date layout, keyword filtering,
        /// a starting equation and the filter type.
        /// </summary>
        public CaseFilterModel(int projectId, bool useDateRangeSeparateTime = false, bool showKeywordFilter = false, string equation = null, CaseFilterTypeEnum caseFilterType = CaseFilterTypeEnum.Browse)
        {
            ProjectId = projectId;
            LanguagesDTO languagesDTO = MultiModeContext.Current.Project.GetAvailableLanguages(projectId);
            this.LangQuestionExists = languagesDTO.LangQuestionExists;
            AvailableLanguages = languagesDTO.AvailableLanguages;
            QuestionList = new List<string>();
            KeywordFilter = new List<string>();
            UseDateRangeSeparateTime = useDateRangeSeparateTime;
            ShowKeywordFilter = showKeywordFilter;
            Location = string.Empty;
            this.TimeSlotOperator = TimeSlotFilterOperatorType.Equals;
            // Reset overwrites RespondentCase and CaseFilterType. The keyword default and the
            // caseFilterType assignment must therefore come after this call, or Reset would
            // replace them with Used and Browse.
            Reset();

            // When keyword filtering is shown, the default case becomes
            // Completed instead of Used.
            if (ShowKeywordFilter)
            {
                RespondentCase = CaseEnumeration.Completed;
            }

            // A null or empty equation leaves Equation untouched. Reset does not set it, so it
            // stays null here, and Convert then saves it as an empty string.
            if (!string.IsNullOrEmpty(equation))
            {
                Equation = equation;
            }

            CaseFilterType = caseFilterType;
        }

        /// <summary>
        /// Restores the default filter choices. It leaves ProjectId, FilterId, FilterTitle,
        /// Languages, Equation, StrataEnum, TimeSlotId, TimeSlotHitCount and all date values as
        /// they are. Only the UseCurrentDate flags are cleared, so old dates show again in the
        /// display properties.
        /// </summary>
        public void Reset()
        {            
            RespondentCase = CaseEnumeration.Used;            
            IsCallBack = false;           
            TimeSlotMode = TimeSlotModeEnum.All;            
            IsNotRecoded = false;            
            QuestionHasOpenEnd = String.Empty;            
            IsNotInClosedStrata = false;            
            ExcludeRecordsInInterview = false;            
            IsCallbackDateTimeTreatedSeperatly = false;            
            IsLastCallDateTimeTreadtedSeperatly = false;            
            DialingMode = DialingModeEnum.All;            
            CyclePhoneNumber = CyclePhoneNumberEnum.All;            
            LastDialingMode = HistoryDialingModeEnum.All;            
            InterviewerIds = string.Empty;            
            ResultCodes = string.Empty;            
            LastCallResultCodes = string.Empty;            
            RespondentState = RespondentStateEnum.All;            
            LinkedToA4S = LinkedToA4SEnum.NotLinked;            
            ViewAdditionalColumns = String.Empty;
            this.UseCurrentDateForStartCallBack = false;
            this.UseCurrentDateForEndCallBack = false;
            this.UseCurrentDateForStartLastCall = false;
            this.UseCurrentDateForEndLastCall = false;
            this.KeywordFilter = new List<string> { };
            this.Location = string.Empty;
            this.CaseFilterType = CaseFilterTypeEnum.Browse;
            this.IsAnonymized = null;
            this.TimeSlotOperator = TimeSlotFilterOperatorType.Equals;
        }

        /// <summary>
        /// Each constructor fills this from the project context. Convert does not include it.
        /// </summary>
        public IEnumerable<LanguageDTO> AvailableLanguages { get; set; }

        public CaseFilterDTO Convert()
        {
            // Some fields are derived rather than copied. IsCallBack is true only when
            // RespondentCase is CallBack, and the IsCallBack property is ignored.
            // IsNotInClosedStrata comes from StrataEnum, not from the property of the same name.
            // Null Languages and Equation become empty strings. KeywordFilter is the same list
            // instance, so changes made to it through the DTO also show up in this model.
            var dto = new CaseFilterDTO()
            {
                ProjectId = this.ProjectId,
                FilterId = this.FilterId,
                FilterTitle = this.FilterTitle,
                RespondentCase = this.RespondentCase,
                IsCallBack = RespondentCase == CaseEnumeration.CallBack,
                TimeSlotMode = this.TimeSlotMode,
                IsNotRecoded = this.IsNotRecoded,
                QuestionHasOpenEnd = this.QuestionHasOpenEnd,
                IsNotInClosedStrata = this.StrataEnum == StrataEnum.OpenOnly,
                ExcludeRecordsInInterview = this.ExcludeRecordsInInterview,
                IsCallbackDateTimeTreatedSeperatly = this.IsCallbackDateTimeTreatedSeperatly,
                IsLastCallDateTimeTreadtedSeperatly = this.IsLastCallDateTimeTreadtedSeperatly,
                DialingMode = this.DialingMode,
                CyclePhoneNumber = this.CyclePhoneNumber,
                LastDialingMode = this.LastDialingMode,
                InterviewerIds = this.InterviewerIds,
                ResultCodes = this.ResultCodes,
                LastCallResultCodes = this.LastCallResultCodes,
                Languages = this.Languages ?? "",
                RespondentState = this.RespondentState,
                LinkedToA4S = this.LinkedToA4S,
                ViewAdditionalColumns = this.ViewAdditionalColumns,
                UseCurrentDateForStartCallBack = this.UseCurrentDateForStartCallBack,
                CallBackDateTimeFromDate = this.CallBackDateTimeFromDate,
                CallBackDateTimeFromTime = this.CallBackDateTimeFromTime,
                UseCurrentDateForEndCallBack = this.UseCurrentDateForEndCallBack,
                CallBackDateTimeToDate = this.CallBackDateTimeToDate,
                CallBackDateTimeToTime = this.CallBackDateTimeToTime,
                UseCurrentDateForStartLastCall = this.UseCurrentDateForStartLastCall,
                LastCallDateTimeStartDate = this.LastCallDateTimeStartDate,
                LastCallDateTimeStartTime = this.LastCallDateTimeStartTime,
                LastCallDateTimeEndDate = this.LastCallDateTimeEndDate,
                LastCallDateTimeEndTime = this.LastCallDateTimeEndTime,
                UseCurrentDateForEndLastCall = this.UseCurrentDateForEndLastCall,
                Equation = this.Equation ?? "",
                KeywordFilter = this.KeywordFilter,
                Location = this.Location,
                IsAnonymized = this.IsAnonymized,
                CaseFilterType = this.CaseFilterType,
                TimeSlotId = this.TimeSlotId,
                TimeSlotOperator = ((OperatorType)this.TimeSlotOperator).GetSQLOperator(),
                TimeSlotHitCount = this.TimeSlotHitCount
            };

            return dto;
        }

        /// <summary>
        /// Returns an empty string for null, DateTime.MinValue, DateTime.MaxValue, or any value
        /// whose year is 1899 or 1. Otherwise it uses the current culture's short time or short
        /// date format, chosen by isTime. For example, any value in year 1899 displays as blank.
        /// </summary>
        private string GetDateFormatted(DateTime? dateTime, bool isTime = false)
        {
            return dateTime.HasValue && dateTime != DateTime.MinValue && dateTime != DateTime.MaxValue && dateTime.Value.Year != 1899 && dateTime.Value.Year != 1 ? isTime ? dateTime.Value.ToShortTimeString() : dateTime.Value.ToShortDateString() : "";

        }
    }

    /// <summary>
    /// One keyword entry shown as a row, keyed by its index.
    /// </summary>
    public class KeywordRowModel 
    {
        public int RowIndex { get; set; }
        public string Keyword { get; set; }
        public string AutoCompleteValue { get; set; }

        public KeywordRowModel(int index, string keyword)
        {
            this.RowIndex = index;
            this.Keyword = keyword;
            // The replacement is case-sensitive and hits every "OR" in the text. For example, "a
            // OR b" becomes "a , b", while "a or b" stays unchanged. A null or empty keyword gives
            // an empty string.
            AutoCompleteValue = !string.IsNullOrEmpty(this.Keyword) ? this.Keyword.Replace("OR", ",") : string.Empty;

        }
    }    

}
