/*
 * Holds the criteria for selecting respondent cases in one project as a serializable data
 * contract, along with a few result fields (IsValid, Summary, Count). Most criteria are plain
 * values: enums, comma-free strings of ids or codes, and nullable dates. Callback, last-call,
 * last-modification and completion times appear in two forms. One is a DateTimeRange, paired with
 * an "is treated separately" flag. The other is separate nullable date and time parts, paired with
 * "use current date" flags for each end. Every member marked DataMember travels on the wire,
 * including the private ones.
 */
using CommandCenter.API.Enums;
using Torrira.Common.Collections;
using Torrira.Common.DateAndTime;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CasesFilter
{
    [DataContract]
    public class CaseFilter
    {
        [DataMember]
        public int FilterId { get; set; }

        [DataMember]
        public string FilterTitle { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        /// <summary>
        /// The question list uses the ISortedListEx collection type from
        /// Torrira.Common.Collections.
        /// </summary>
        [DataMember]
        public ISortedListEx QuestionList { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public DialingModeEnum DialingMode { get; set; }

        [DataMember]
        public TimeSlotModeEnum TimeSlotMode { get; set; }

        /// <summary>
        /// The time-slot id, operator and hit count are all carried as strings, so any numeric
        /// meaning is parsed by whatever consumes the filter.
        /// </summary>
        [DataMember]
        public string TimeSlotId { get; set; }

        [DataMember]
        public string TimeSlotOperator { get; set; }

        [DataMember]
        public string TimeSlotHitCount { get; set; }

        [DataMember]
        public HistoryDialingModeEnum LastDialingMode { get; set; }

        [DataMember]
        public CaseEnumeration RespondentCase { get; set; }

        [DataMember]
        public RespondentStateEnum RespondentState { get; set; }

        /// <summary>
        /// Here the last-call window is a DateTimeRange, while the LastCallDateTimeStart/End pairs
        /// below hold the same window as separate nullable date and time parts.
        /// </summary>
        [DataMember]
        public DateTimeRange LastCallDateTime { get; set; }

        [DataMember]
        public DateTimeRange CallBackDateTime { get; set; }

        [DataMember]
        public bool IsLastCallDateTimeTreadtedSeperatly { get; set; }

        [DataMember]
        public bool IsCallbackDateTimeTreatedSeperatly { get; set; }

        [DataMember]
        public bool IsCallBack { get; set; }

        [DataMember]
        public bool IsNotRecoded { get; set; }

        [DataMember]
        public string ViewAdditionalColumns { get; set; }

        [DataMember]
        public string QuestionHasOpenEnd { get; set; }

        [DataMember]
        public bool IsNotInClosedStrata { get; set; }

        [DataMember]
        public string InterviewerIds { get; set; }

        [DataMember]
        public string ResultCodes { get; set; }

        [DataMember]
        public string LastCallResultCodes { get; set; }

        [DataMember]
        public string Languages { get; set; }

        [DataMember]
        public int UserTimeZone { get; set; }

        [DataMember]
        public bool IsMissingRecords { get; set; }

        [DataMember]
        public bool IsMissingRecordsPronto { get; set; }

        [DataMember]
        public bool ExcludeRecordsInInterview { get; set; }

        /// <summary>
        /// This string is stored on the contract exactly as it arrives, next to the separate
        /// Equation text.
        /// </summary>
        [DataMember]
        public string SqlStatementWithOrWithoutEquation { get; set; }

        [DataMember]
        public string Equation { get; set; }

        /// <summary>
        /// Each end of the callback and last-call windows is split into a date part and a time
        /// part, both nullable. A null part means that part is not given, and the UseCurrentDate
        /// flag for that end sits beside the pair.
        /// </summary>
        [DataMember]
        public bool UseCurrentDateForStartCallBack { get; set; }

        [DataMember]
        public DateTime? CallBackDateTimeFromDate { get; set; }

        [DataMember]
        public DateTime? CallBackDateTimeFromTime { get; set; }

        [DataMember]
        public bool UseCurrentDateForEndCallBack { get; set; }

        [DataMember]
        public DateTime? CallBackDateTimeToDate { get; set; }

        [DataMember]
        public DateTime? CallBackDateTimeToTime { get; set; }

        [DataMember]
        public bool UseCurrentDateForStartLastCall { get; set; }

        [DataMember]
        public DateTime? LastCallDateTimeStartDate { get; set; }

        [DataMember]
        public DateTime? LastCallDateTimeStartTime { get; set; }

        [DataMember]
        public bool UseCurrentDateForEndLastCall { get; set; }

        [DataMember]
        public DateTime? LastCallDateTimeEndDate { get; set; }

        [DataMember]
        public DateTime? LastCallDateTimeEndTime { get; set; }

        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public string Summary { get; set; }

        /// <summary>
        /// Count is 64-bit, so case counts above int.MaxValue still fit.
        /// </summary>
        [DataMember]
        public Int64 Count { get; set; }

        [DataMember]
        public CyclePhoneNumberEnum CyclePhoneNumber { get; set; }

        [DataMember]
        public IEnumerable<string> KeywordFilter { get; set; }

        /// <summary>
        /// This property has no DataMember attribute, so serialization leaves it out, and because
        /// it is private no other class can set it.
        /// </summary>
        private BrowseActionTypesEnum ActionType { get; set; }

        /// <summary>
        /// DataContractSerializer includes private members marked DataMember, so Selection, State,
        /// NumberOfCases and AgentId travel on the wire even though other code cannot read them.
        /// </summary>
        [DataMember]
        private BrowseSelectionEnum Selection { get; set; }

        [DataMember]
        private BrowseStateEnum State { get; set; }

        [DataMember]
        private int NumberOfCases { get; set; }

        [DataMember]
        private int AgentId { get; set; }

        /// <summary>
        /// The nullable bool gives three states: true, false, or null when not set.
        /// </summary>
        [DataMember]
        public bool? IsAnonymized { get; set; }

        [DataMember]
        public int MaxRecords { get; set; }

        [DataMember]
        public CaseFilterTypeEnum CaseFilterType { get; set; }

        [DataMember]
        public DateTime? LastModificationDateTimeStartDate { get; set; }

        [DataMember]
        public bool IsLastModificationDateTimeTreatedSeperatly { get; set; }

        [DataMember]
        public DateTimeRange CompletedDateTime { get; set; }

        [DataMember]
        public bool IsCompletedDateTimeTreatedSeperatly { get; set; }

        [DataMember]
        public DateTime? CompletedDateTimeStartDate { get; set; }

        [DataMember]
        public DateTime? CompletedDateTimeEndDate { get; set; }

        /// <summary>
        /// The initializer only runs when the object is built with new. DataContractSerializer does
        /// not run initializers while deserializing, so a payload without this member leaves the
        /// enum's zero value.
        /// </summary>
        [DataMember]
        public LinkedToA4SEnum LinkedToA4S { get; set; } = LinkedToA4SEnum.All;
    }
}
