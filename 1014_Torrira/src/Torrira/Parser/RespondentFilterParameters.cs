/*
 * Holds the criteria of a respondent filter as plain settable state: a case, a state, date ranges
 * each paired with a flag, code and interviewer collections, dialing and time-slot modes, and the
 * SQL text built from them. Each enum has an "all" member, and the field initializers and
 * constructor start at it, so a new instance restricts nothing. Reset returns the criteria it
 * touches to those values, and IsEmpty tests whether the criteria it checks still hold them. A
 * string extension below lists the ordinal, non-overlapping positions of a substring.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;
using Torrira.Common.DateAndTime;
using Torrira.Common.Sql;

namespace Torrira.Parser
{
    [Serializable]
    [Guid("D0C3A298-17AC-40b2-A8F1-DAADED4DAC7D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RespondentFilterParameters
    {
        #region Enum
        /// <summary>
        /// Members take the implicit values 0 to 8 (all is 0, missingPronto is 8), so WithResult is
        /// 9 and NoResult is 10; inserting a member before missingPronto shifts both stored
        /// numbers.
        /// </summary>
        public enum CaseEnumeration
        {
            all,
            completed,
            notCompleted,
            used,
            unused,
            completed_and_unused,
            notCompleted_and_unused,
            missing,
            missingPronto,
            // Cases the respondent filter of 003 reads back from a stored definition.
            WithResult = missingPronto + 1,
            NoResult = missingPronto + 2
        }
        /// <summary>
        /// all is 2, not 0, so the field initializer for respondentState is needed:
        /// default(RespondentStateEnum) is inactive.
        /// </summary>
        public enum RespondentStateEnum
        {
            inactive,
            active,
            all,
            // The state the survey data (003) numbers 3 (CaseStatusType.ToBeDeleted).
            ToBeDeleted = 3
        }
        /// <summary>
        /// Which exclusion list the respondent filter of 003 checks the respondents against (none,
        /// the client's, the project's or both), and by which data (e-mail, phone or both).
        /// </summary>
        public enum ExclusionListEnum
        {
            None,
            Client,
            Project,
            Both
        }
        /// <summary>
        /// All is 0, so the default value of this enum is All.
        /// </summary>
        public enum ExclusionListDataTypeEnum
        {
            All,
            Email,
            Phone,
            Both
        }
        /// <summary>
        /// Predictive, NonPredictive and Preview use the distinct bits 1, 2 and 4, and All is -1;
        /// the numbers differ from DialingModeEnum, where Preview is 3, so values cannot be cast
        /// from one enum to the other.
        /// </summary>
        public enum HistoryDialingModeEnum
        {
            None = 0,
            All = -1,
            Predictive = 1,
            NonPredictive = 2,
            Preview = 4
        }
        public enum DialingModeEnum
        {
            All = -1,
            Default = 0,
            Preview = 3
        }

        /// <summary>
        /// Inactive is 0, so an unset TimeSlotModeEnum would read as Inactive rather than All; the
        /// field initializer and Reset both set All.
        /// </summary>
        public enum TimeSlotModeEnum
        {
            All = -1,
            Active = 1,
            Inactive = 0,
            CounterFull = 2,
        }
        /// <summary>
        /// Numbering starts at 1 (Linked is 2, NotLinked is 3), so the default value 0 names no
        /// member; the constructor sets All explicitly.
        /// </summary>
        public enum LinkedToA4SEnum
        {
            All = 1,
            Linked,
            NotLinked,
        }
        /// <summary>
        /// All is -1, so Enabled gets 0, EnabledAndResetCounter 1 and Disabled 2; the default value
        /// 0 would read as Enabled, which is why the constructor sets All.
        /// </summary>
        public enum CyclePhoneNumberEnum
        {
            All = -1,
            Enabled,
            EnabledAndResetCounter,
            Disabled,
        }
        #endregion

        #region Private Vars

        /// <summary>
        /// Starts at 0, which is CaseEnumeration.all.
        /// </summary>
        private CaseEnumeration respondentCase;
        private RespondentStateEnum respondentState = RespondentStateEnum.all;

        /// <summary>
        /// Each of these four flags pairs with one DateTimeRange below; the class only stores them,
        /// and neither Reset's result nor IsEmpty depends on anything but their false reset value.
        /// </summary>
        private bool isCallbackDateTimeTreatedSeperatly = false;
        private bool isLastCallDateTimeTreadtedSeperatly = false;
        private bool isCompletedDateTimeTreatedSeperatly = false;
        private bool isLastModificationDateTimeTreatedSeperatly = false;

        private bool iscallback = false;
        private bool isnotrecoded = false;
        private bool isnotinclosedstrata = false;

        /// <summary>
        /// Ranges start as new empty DateTimeRange objects rather than null, so IsEmpty can call
        /// the Has*Info methods on them directly.
        /// </summary>
        private DateTimeRange lastcalldatetime = new DateTimeRange();
        private DateTimeRange callbackdatetime = new DateTimeRange();
        private DateTimeRange lastmodificationdatetime = new DateTimeRange();
        private DateTimeRange completedDateTime = new DateTimeRange();
        private string questionhasopenend = "";

        [Obsolete("Replaced by TimeZoneId, now uses function dbo.VX_fn_FromUTC instead of AddDate with GMTBias")]
        private double userGMTHourBias = 0;
        private int userTimeZone = 0;
        private string location = "";
        private bool ismissingrecords;
        private bool ismissingrecordspronto;
        private bool excluderecordsininterview;
        private bool excludeCapiClient;
        /// <summary>
        /// Collections are created once and, in Reset, cleared in place, so a caller holding a
        /// reference from a getter keeps seeing the live collection.
        /// </summary>
        private WhereConditionStringCollection interviewerids = new WhereConditionStringCollection();
        private WhereConditionStringCollection resultcodes = new WhereConditionStringCollection();
        private WhereConditionStringCollection languages = new WhereConditionStringCollection();
        private WhereConditionStringCollection lastCallResultCodes = new WhereConditionStringCollection();
        private ISortedListEx questionlist = new SortedListEx();
        private string finalSQLStatementWithOrWithoutEquation = string.Empty;
        private DialingModeEnum dialingMode = DialingModeEnum.All;
        private TimeSlotModeEnum timeSlotMode = TimeSlotModeEnum.All;
        private HistoryDialingModeEnum lastDialingMode = HistoryDialingModeEnum.All;
        private WhereConditionStringCollection _viewAdditionalQuestion = new WhereConditionStringCollection();

        #endregion
        #region Constructors
        /// <summary>
        /// Sets the auto-properties whose enum default would not be their "all" value, and gives
        /// keywordFilter an empty list so callers can add to it directly.
        /// </summary>
        public RespondentFilterParameters()
        {
            LinkedToA4S = LinkedToA4SEnum.All;
            CyclePhoneNumber = CyclePhoneNumberEnum.All;
            keywordFilter = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only reference; callers add questions to the returned list itself.
        /// </summary>
        public ISortedListEx QuestionList
        {
            get
            {
                return this.questionlist;
            }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public DialingModeEnum DialingMode
        {
            get { return dialingMode; }
            set { dialingMode = value; }
        }
        public TimeSlotModeEnum TimeSlotMode
        {
            get { return timeSlotMode; }
            set { timeSlotMode = value; }
        }

        /// <summary>
        /// Kept as strings, with no parsing or checking here.
        /// </summary>
        public string TimeSlotId { get; set; }
        public string TimeSlotOperator { get; set; }
        public string TimeSlotHitCount { get; set; }

        public HistoryDialingModeEnum LastDialingMode
        {
            get { return lastDialingMode; }
            set { lastDialingMode = value; }
        }

        /// <summary>
        /// The filter expression the caller parses for this filter (after the case in a lot file's *FI).
        /// </summary>
        public string Equation { get; set; }

        public CaseEnumeration RespondentCase
        {
            get { return respondentCase; }
            set { respondentCase = value; }
        }

        public RespondentStateEnum RespondentState
        {
            get { return respondentState; }
            set { respondentState = value; }
        }

        public CyclePhoneNumberEnum CyclePhoneNumber { get; set; }

        public DateTimeRange LastCallDateTime
        {
            get { return lastcalldatetime; }
            set { lastcalldatetime = value; }
        }

        public DateTimeRange CallBackDateTime
        {
            get { return callbackdatetime; }
            set { callbackdatetime = value; }
        }

        public bool IsLastCallDateTimeTreadtedSeperatly
        {
            get { return isLastCallDateTimeTreadtedSeperatly; }
            set { isLastCallDateTimeTreadtedSeperatly = value; }
        }

        public bool IsCallbackDateTimeTreatedSeperatly
        {
            get { return isCallbackDateTimeTreatedSeperatly; }
            set { isCallbackDateTimeTreatedSeperatly = value; }
        }

        public bool IsCallBack
        {
            get { return iscallback; }
            set { iscallback = value; }
        }
        public bool IsNotRecoded
        {
            get { return isnotrecoded; }
            set { isnotrecoded = value; }
        }

        public DateTimeRange LastModificationDateTime
        {
            get { return lastmodificationdatetime; }
            set { lastmodificationdatetime = value; }
        }

        public bool IsLastModificationDateTimeTreatedSeperatly
        {
            get { return isLastModificationDateTimeTreatedSeperatly; }
            set { isLastModificationDateTimeTreatedSeperatly = value; }
        }

        public DateTimeRange CompletedDateTime
        {
            get { return completedDateTime; }
            set { completedDateTime = value; }
        }

        public bool IsCompletedDateTimeTreatedSeperatly
        {
            get { return isCompletedDateTimeTreatedSeperatly; }
            set { isCompletedDateTimeTreatedSeperatly = value; }
        }

        public WhereConditionStringCollection ViewAdditionalColumns
        {
            get { return _viewAdditionalQuestion; }
            set { _viewAdditionalQuestion = value; }
        }

        public string QuestionHasOpenEnd
        {
            get { return questionhasopenend; }
            // A null assignment is stored as an empty string, so the getter never returns null.
            set
            {
                if (value == null)
                {
                    questionhasopenend = "";
                }
                else
                {
                    questionhasopenend = value;
                }
            }
        }
        public bool IsNotInClosedStrata
        {
            get { return isnotinclosedstrata; }
            set { isnotinclosedstrata = value; }
        }

        /// <summary>
        /// No setter: interviewer ids are added to the collection returned here, which Reset
        /// clears.
        /// </summary>
        public WhereConditionStringCollection InterviewerIds
        {
            get { return interviewerids; }
        }

        public WhereConditionStringCollection ResultCodes
        {
            get { return resultcodes; }
            // A null assignment is replaced by a new empty collection, so Reset's Clear and
            // IsEmpty's Count always have a collection to work on.
            set { resultcodes = value ?? new WhereConditionStringCollection(); }
        }

        public WhereConditionStringCollection LastCallResultCodes
        {
            // Recreates the collection if the field is null; Reset and IsEmpty read through this
            // getter, so they get an empty collection in that case.
            get
            {
                if (lastCallResultCodes == null)
                {
                    lastCallResultCodes = new WhereConditionStringCollection();
                    return lastCallResultCodes;
                }
                else
                {
                    return lastCallResultCodes;
                }
            }
        }

        public WhereConditionStringCollection Languages
        {
            get { return languages; }
            // Same null handling as ResultCodes: null becomes a new empty collection.
            set { languages = value ?? new WhereConditionStringCollection(); }
        }

        [Obsolete("CC3 1.9.5, Replaced by TimeZoneId, now uses function dbo.VX_fn_FromUTC instead of AddDate with GMTBias")]
        public double UserGMTHourBias
        {
            get { return userGMTHourBias; }
            set { userGMTHourBias = value; }
        }

        public int UserTimeZone
        {
            get { return userTimeZone; }
            set { userTimeZone = value; }
        }

        public LinkedToA4SEnum LinkedToA4S { get; set; }

        public List<string> keywordFilter { get; set; }
        /// <summary>
        /// null means no restriction on anonymization; IsEmpty requires null and Reset restores it.
        /// </summary>
        public bool? IsAnonymized { get; set; }

        /// <summary>
        /// Returns the criteria it lists to their initial values: enum fields to their "all"
        /// members, date ranges to new empty DateTimeRange instances, flags to false and
        /// IsAnonymized to null. Collections are cleared rather than replaced, so references
        /// obtained earlier from the getters stay valid.
        /// </summary>
        public void Reset()
        {
            respondentCase = CaseEnumeration.all;
            lastcalldatetime = new DateTimeRange();
            callbackdatetime = new DateTimeRange();
            lastmodificationdatetime = new DateTimeRange();
            completedDateTime = new DateTimeRange();
            isCallbackDateTimeTreatedSeperatly = false;
            isLastCallDateTimeTreadtedSeperatly = false;
            isLastModificationDateTimeTreatedSeperatly = false;
            isCompletedDateTimeTreatedSeperatly = false;
            iscallback = false;
            timeSlotMode = TimeSlotModeEnum.All;
            isnotrecoded = false;
            questionhasopenend = "";
            isnotinclosedstrata = false;
            excluderecordsininterview = false;
            dialingMode = DialingModeEnum.All;
            lastDialingMode = HistoryDialingModeEnum.All;
            interviewerids.Clear();
            resultcodes.Clear();
            LastCallResultCodes.Clear();
            languages.Clear();
            respondentState = RespondentStateEnum.all;
            LinkedToA4S = LinkedToA4SEnum.All;
            CyclePhoneNumber = CyclePhoneNumberEnum.All;
            IsAnonymized = null;
            ViewAdditionalColumns.Clear();
        }

        /// <summary>
        /// True only when every criterion checked here still has its initial value; for each of the
        /// two tested date ranges all four Has*Info calls must return false. For example, a filter
        /// whose only change is one code in ResultCodes yields false. Virtual, so a derived filter
        /// can add its own checks.
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                bool result = respondentCase == CaseEnumeration.all &&
                       !lastcalldatetime.HasEndDateInfo() &&
                       !lastcalldatetime.HasEndTimeInfo() &&
                       !lastcalldatetime.HasStartDateInfo() &&
                       !lastcalldatetime.HasStartTimeInfo() &&
                       !callbackdatetime.HasEndDateInfo() &&
                       !callbackdatetime.HasEndTimeInfo() &&
                       !callbackdatetime.HasStartDateInfo() &&
                       !callbackdatetime.HasStartTimeInfo() &&
                       !iscallback &&
                       timeSlotMode == TimeSlotModeEnum.All &&
                       !isnotrecoded &&
                       !isnotinclosedstrata &&
                       !ismissingrecords &&
                       !ismissingrecordspronto &&
                       interviewerids.Count() == 0 &&
                       resultcodes.Count() == 0 &&
                       LastCallResultCodes.Count() == 0 &&
                       languages.Count() == 0 &&
                       respondentState == RespondentStateEnum.all &&
                       dialingMode == DialingModeEnum.All &&
                       LastDialingMode == HistoryDialingModeEnum.All &&
                       string.IsNullOrEmpty(location) &&
                       ViewAdditionalColumns.Count() == 0 &&
                       LinkedToA4S == LinkedToA4SEnum.All &&
                       CyclePhoneNumber == CyclePhoneNumberEnum.All &&
                       IsAnonymized == null;
                return result;
            }
        }

        public bool IsMissingRecords
        {
            get { return ismissingrecords; }
            set { ismissingrecords = value; }
        }

        public bool IsMissingRecordsPronto
        {
            get { return ismissingrecordspronto; }
            set { ismissingrecordspronto = value; }
        }

        public bool ExcludeRecordsInInterview
        {
            get { return excluderecordsininterview; }
            set { excluderecordsininterview = value; }
        }

        public bool ExcludeCapiClient
        {
            get { return excludeCapiClient; }
            set { excludeCapiClient = value; }
        }

        /// <summary>
        /// Only stored here; nothing in this class builds the statement.
        /// </summary>
        public string SQLStatementWithOrWithoutEquation
        {
            get { return finalSQLStatementWithOrWithoutEquation; }
            set { finalSQLStatementWithOrWithoutEquation = value; }
        }

        #endregion
    }

    public static class StringExtension
    {
        /// <summary>
        /// Yields each start index of _value in _str using ordinal comparison, moving past each
        /// match so hits never overlap: "aaaa".AllIndexesOf("aa") yields 0 and 2, not 0, 1, 2. As
        /// an iterator it runs nothing until enumerated, so the empty-argument exception surfaces
        /// at the first MoveNext rather than at the call.
        /// </summary>
        public static IEnumerable<int> AllIndexesOf(this string _str, string _value)
        {
            if (String.IsNullOrEmpty(_value))
                throw new ArgumentException("the string to find may not be empty", "_value");
            int _index = 0;
            for (; ; )
            {
                _index = _str.IndexOf(_value, _index, StringComparison.Ordinal);
                if (_index == -1)
                    break;

                yield return _index;

                // Skipping the whole match keeps results non-overlapping; after a match at the
                // end, _index equals _str.Length and the next IndexOf returns -1, ending the loop.
                _index += _value.Length;
            }
        }
    }
}
