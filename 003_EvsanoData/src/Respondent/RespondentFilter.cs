/*
 * Holds the criteria for selecting survey respondents and turns them into SQL Server query text.
 * Callers set properties such as dispositions, languages, date ranges, email and SMS status, an
 * equation and offline assignment, then ask for a row, id-only, count or quota query.
 * GenerateFilterDefinition copies the criteria into a FilterDefinition, and a cached
 * SqlFilterGenerator turns it into the base query. GenerateSQLQuery(fields) then adds
 * activity-summary conditions, question columns and an optional raw WHERE clause around that
 * query. LoadFilterDefinition runs the conversion in reverse, so a filter can be rebuilt from a
 * DataSet or FilterDefinition XML, while ToXMLString and CreateObject round-trip the object itself
 * through XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Evsano.Framework.Utilities;
using Torrira.Common.DateAndTime;
using Torrira.Common.Sql;
using Torrira.Diagnostic;
using Torrira.Parser;
using Torrira.Util;
using Torrira.Common.Collections;

namespace Evsano.Data.Respondent
{
    /// <summary>
    /// Class related to the survey filters.
    /// It contains all properties related to the filters.
    /// </summary>
    [Serializable]
    public class RespondentFilter
    {
        #region Private variables

        private bool createdByUser = false;

        private int filterId = 0;

        private int clientId = 0;

        private int projectId = 0;

        /// <summary>
        /// Default language handed to the equation parser in TestFilter. The seven-argument
        /// constructor keeps "EN" when it is given a null or empty language.
        /// </summary>
        private string questionnaireDefaultLanguage = "EN";

        /// <summary>
        /// Only the keys are read by this class: GetSelectedQuestionsSQL adds one output column for
        /// each questionnaire variable whose name is a key, and the values are never consulted
        /// here.
        /// </summary>
        private Torrira.Util.SerializableDictionary<string, object> questionAlias = new SerializableDictionary<string, object>();

        /// <summary>
        /// Raw SQL condition that GenerateSQLQuery(fields) applies to the generated query by
        /// wrapping it as a derived table. Text that begins with OR or AND gets "1=1 " in front so
        /// the WHERE stays well formed.
        /// </summary>
        private string additionnalSqlWhereClause = string.Empty;

        private string name = string.Empty;

        /// <summary>
        /// Used to work out "today" for the relative last-activity options and passed to the SQL
        /// generator. FindSystemTimeZoneById throws TimeZoneNotFoundException for an id the system
        /// does not know.
        /// </summary>
        private TimeZoneInfo userTimeZone = TimeZoneInfo.FindSystemTimeZoneById("UTC");

        /// <summary>
        /// When true, giving Equation a non-empty value with a positive client id runs TestFilter
        /// straight away, so a bad equation throws from the setter. The parameterless, schema-flag
        /// and FilterDefinition constructors leave it false, so loading and deserializing skip that
        /// check.
        /// </summary>
        private bool testFilters = false;

        private bool useSchemaName = false;

        private Evsano.API.Enums.CaseFilterType caseFilter;

        /// <summary>
        /// Disposition codes stored as the string form of their integer values. Both the Case
        /// setter and the Dispositions setter add to this list instead of replacing it; only a null
        /// assignment to Dispositions resets it.
        /// </summary>
        private List<string> callResultFilter = new List<string>();

        private List<string> dispositionsFilter = new List<string>();

        private List<string> emailDistributionStatusesFilter = new List<string>();

        private List<string> languageFilter = new List<string>();

        private string equationFilter = string.Empty;

        /// <summary>
        /// Active is treated as "no state filter": IsEmpty requires it, and ToString only prints
        /// the state when it differs.
        /// </summary>
        private Evsano.API.Enums.CaseStatusType stateFilter = Evsano.API.Enums.CaseStatusType.Active;

        /// <summary>
        /// Read by GenerateFilterDefinition only when optionLastActivityType is Manual. With any
        /// other option, the last-call range is computed from the current date in the user's time
        /// zone.
        /// </summary>
        private Torrira.Util.DateTimeRange lastCallDateRangeFilter = new Torrira.Util.DateTimeRange();

        private bool useCurrentDateForLastCallFilter = false;

        private Evsano.API.Enums.OptionLastActivityType optionLastActivityType = Evsano.API.Enums.OptionLastActivityType.Manual;

        private Evsano.API.Enums.EmailStatus emailStatusFilter = Evsano.API.Enums.EmailStatus.None;

        /// <summary>
        /// A bound of -1 means open-ended. ConvertToNumberRange turns a null range into -1/-1, and
        /// GenerateSQLQuery(fields) adds no condition when neither bound is zero or above.
        /// </summary>
        private Evsano.Framework.Utilities.Range<int> emailNumberSentRange;

        private Evsano.Framework.Utilities.Range<int> smsNumberSentRange;

        private Evsano.API.Enums.SMSStatus smsStatusFilter = Evsano.API.Enums.SMSStatus.None;

        private Evsano.API.Enums.OnlineType onlineStatusFilter;

        private List<string> devices = new List<string>();

        private List<string> samples = new List<string>();

        /// <summary>
        /// Integer lists such as this one reach the FilterDefinition as strings, through the
        /// generic ConvertToWhereCollection calling ToString on each item.
        /// </summary>
        private List<int> terminatedSurveyDispositions = new List<int>();
        private List<int> emailSentDistributions = new List<int>();

        private List<int> emailReceivedDistributions = new List<int>();

        private List<int> emailNotReceivedDistributions = new List<int>();

        /// <summary>
        /// Location and assignment only add SQL conditions when IsOfflineSurvey is true. Their
        /// default, All, adds nothing.
        /// </summary>
        private Evsano.API.Enums.RespondentLocation location = Evsano.API.Enums.RespondentLocation.All;

        private Evsano.API.Enums.RespondentAssignment assignment = Evsano.API.Enums.RespondentAssignment.All;

        /// <summary>
        /// Built by the seven-argument constructor, or lazily by GetQueryGenerator, and then
        /// reused. Each GetQueryGenerator call pushes a freshly generated FilterDefinition into it,
        /// so property changes made since the last query are picked up.
        /// </summary>
        private SqlFilterGenerator queryGenerator = null;

        private List<string> users = new List<string>();

        private Torrira.Util.DateTimeRange lastModificationDateRangeFilter = new Torrira.Util.DateTimeRange();

        private Torrira.Util.DateTimeRange completedOnDateTimeRange = new Torrira.Util.DateTimeRange();

        /// <summary>
        /// Text put in front of question column aliases when AddSuffixToQuestions is set; it
        /// changes only the alias, not the RpsQuestion value being queried.
        /// </summary>
        public const string QUESTION_SUFFIX_TEXT = "VARIABLE_";

        #endregion Private variables

        #region Properties

        /// <summary>
        /// When true, GetSelectedQuestionsSQL names each question column with QUESTION_SUFFIX_TEXT
        /// in front, e.g. variable Q1 becomes [VARIABLE_Q1], and its open-end column becomes
        /// [VARIABLE_Q1.OpenEnd], while the lookup still uses RpsQuestion='Q1'.
        /// </summary>
        public bool AddSuffixToQuestions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [created by user].
        /// </summary>
        /// <value><c>true</c> if [created by user]; otherwise, <c>false</c>.</value>
        public bool CreatedByUser
        {
            get { return createdByUser; }
            set { createdByUser = value; }
        }

        /// <summary>
        /// Gets or sets the default language of the questionnaire.
        /// </summary>
        public string QuestionnaireDefaultLanguage
        {
            get { return questionnaireDefaultLanguage; }
            set { questionnaireDefaultLanguage = value; }
        }

        /// <summary>
        /// Client identified.
        /// </summary>
        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        /// <summary>
        /// Project identifier.
        /// </summary>
        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        /// <summary>
        /// Filter identifier.
        /// </summary>
        public int FilterId
        {
            get { return filterId; }
            set { filterId = value; }
        }

        /// <summary>
        /// Filter name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// User timezone (timezone id)
        /// </summary>
        public string UserTimeZoneId
        {
            get { return userTimeZone.Id; }
            // Looks the id up on every set, so an unknown id throws and the previous zone is kept.
            set { userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(value); }
        }

        /// <summary>
        /// User timezone
        /// </summary>
        public TimeZoneInfo UserTimeZone
        {
            get { return userTimeZone; }
        }

        /// <summary>
        /// Sets the user timezone
        /// </summary>
        /// <param name="timeZone">The time zone to set</param>
        public void SetUserTimeZone(TimeZoneInfo timeZone)
        {
            // Assigns the object as given, without the id lookup that UserTimeZoneId performs.
            userTimeZone = timeZone;
        }

        /// <summary>
        /// Gets or sets the question alias
        /// </summary>
        public SerializableDictionary<string, object> QuestionAlias
        {
            get { return questionAlias; }
            set { questionAlias = value; }
        }

        /// <summary>
        /// Gets or sets the additionnal where sql clause
        /// </summary>
        public string AdditionnalSqlWhereClause
        {
            get { return additionnalSqlWhereClause; }
            set { additionnalSqlWhereClause = value; }
        }

        /// <summary>
        /// Gets the filter last call date time range
        /// </summary>
        /// <returns><see cref="Torrira.Common.DateAndTime.DateTimeRange"/></returns>
        public Torrira.Common.DateAndTime.DateTimeRange GetLastCallDateTimeRange()
        {
            // Builds a new range object on every call from the stored LastCallDateTimeRange, and
            // returns an empty range when neither end is set. It ignores OptionLastActivityType,
            // unlike GenerateFilterDefinition.
            return ConvertToDateTimeRange(LastCallDateTimeRange);
        }
        /// <summary>
        /// Read only when a SqlFilterGenerator is constructed. Once queryGenerator exists,
        /// GetQueryGenerator just swaps its filter definition, so a later change to this flag does
        /// not reach the cached generator.
        /// </summary>
        public bool UseSchemaName
        {
            get { return useSchemaName; }
            set { useSchemaName = value; }
        }

        #endregion Properties

        #region RespondentFilterProperties

        /// <summary>
        /// Personal data status.
        /// </summary>
        public Evsano.API.Enums.PersonalDataStatus PersonalDataStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Case.
        /// </summary>
        public Evsano.API.Enums.CaseFilterType Case
        {
            get { return caseFilter; }
            set
            {
                // Each assignment appends the matching disposition codes to dispositionsFilter
                // without clearing it. Setting Incomplete and then WithResult leaves the five
                // incomplete codes twice plus Completed once. All, and any value not listed,
                // appends nothing.
                switch (value)
                {
                    case Evsano.API.Enums.CaseFilterType.NoResult:
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.NoResult).ToString());
                        break;

                    case Evsano.API.Enums.CaseFilterType.Completed:
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Completed).ToString());
                        break;

                    case Evsano.API.Enums.CaseFilterType.Incomplete:
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Dropped).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.ScreenedOut).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Interrupted).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.OutOfQuota).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Reset).ToString());
                        break;

                    case Evsano.API.Enums.CaseFilterType.WithResult:
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Completed).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Dropped).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.ScreenedOut).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Interrupted).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.OutOfQuota).ToString());
                        dispositionsFilter.Add(((int)Evsano.API.Enums.DispositionCode.Reset).ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Call result.
        /// </summary>
        public List<string> CallResult
        {
            get { return callResultFilter; }
            set { callResultFilter = value; }
        }

        /// <summary>
        /// Disposition.
        /// </summary>
        public List<string> Dispositions
        {
            get { return dispositionsFilter; }
            set
            {
                // A non-null list is merged: only values not already present are added, so
                // assigning ["1","2"] to a filter holding ["2"] gives ["2","1"]. Assigning null is
                // the only way to clear the list through this setter.
                if (value != null)
                {
                    foreach (var val in value)
                    {
                        if (!dispositionsFilter.Contains(val))
                        {
                            dispositionsFilter.Add(val);
                        }
                    }
                }
                else
                {
                    dispositionsFilter = new List<string>();
                }
            }
        }

        /// <summary>
        /// Email distribution statuses.
        /// </summary>
        public List<string> EmailDistributionStatuses
        {
            get { return emailDistributionStatusesFilter; }
            set
            {
                // Same merge-or-reset rule as Dispositions: new values are appended if absent, and
                // null replaces the list with an empty one.
                if (value != null)
                {
                    foreach (var val in value)
                    {
                        if (!emailDistributionStatusesFilter.Contains(val))
                        {
                            emailDistributionStatusesFilter.Add(val);
                        }
                    }
                }
                else
                {
                    emailDistributionStatusesFilter = new List<string>();
                }
            }
        }

        /// <summary>
        /// Language code.
        /// </summary>
        public List<string> Languages
        {
            get { return languageFilter; }
            set { languageFilter = value; }
        }

        /// <summary>
        /// Equation.
        /// </summary>
        public string Equation
        {
            get { return equationFilter; }
            set
            {
                // The value is stored before validation runs, so if TestFilter throws, the filter
                // still holds the rejected equation.
                equationFilter = value;

                // Validation needs a non-empty value, a positive client id and testFilters.
                // TestFilter also checks the project id, so a filter with client id 5 and project
                // id 0 stores the equation unparsed.
                if (!string.IsNullOrEmpty(value) && clientId > 0 && testFilters)
                {
                    this.TestFilter();
                }
            }
        }

        /// <summary>
        /// Last call date and time.
        /// </summary>
        public Torrira.Util.DateTimeRange LastCallDateTimeRange
        {
            get { return lastCallDateRangeFilter; }
            set { lastCallDateRangeFilter = value; }
        }

        /// <summary>
        /// State.
        /// </summary>
        public Evsano.API.Enums.CaseStatusType State
        {
            get { return stateFilter; }
            set { stateFilter = value; }
        }

        /// <summary>
        /// Last call date.
        /// </summary>
        public bool UseCurrentDateForLastCall
        {
            get { return useCurrentDateForLastCallFilter; }
            set { useCurrentDateForLastCallFilter = value; }
        }

        /// <summary>
        /// Optionm Last call date.
        /// </summary>
        [XmlElement(ElementName = "OptionLastActivityType")]
        public Evsano.API.Enums.OptionLastActivityType OptionLastActivityType
        {
            get { return optionLastActivityType; }
            set { optionLastActivityType = value; }
        }

        /// <summary>
        /// Email history status.
        /// </summary>
        [XmlElement(ElementName = "EmailHistoryStatus")]
        public Evsano.API.Enums.EmailStatus EmailStatus
        {
            get { return emailStatusFilter; }
            set { emailStatusFilter = value; }
        }

        /// <summary>
        /// Number of emails sent.
        /// </summary>
        public Evsano.Framework.Utilities.Range<int> EmailNumberSentRange
        {
            get { return emailNumberSentRange; }
            set { emailNumberSentRange = value; }
        }

        /// <summary>
        /// Number of SMS sent.
        /// </summary>
        public Evsano.Framework.Utilities.Range<int> SMSNumberSentRange
        {
            get { return smsNumberSentRange; }
            set { smsNumberSentRange = value; }
        }

        /// <summary>
        /// SMS history status.
        /// </summary>
        [XmlElement(ElementName = "SMSHistoryStatus")]
        public Evsano.API.Enums.SMSStatus SMSStatus
        {
            get { return smsStatusFilter; }
            set { smsStatusFilter = value; }
        }

        /// <summary>
        /// Online status.
        /// </summary>
        public Evsano.API.Enums.OnlineType OnlineStatus
        {
            get { return onlineStatusFilter; }
            set { onlineStatusFilter = value; }
        }

        public List<string> Devices
        {
            get { return devices; }
            set
            {
                // A null assignment becomes an empty list, so Devices itself is never null after a
                // set; GenerateFilterDefinition and IsEmpty accept either form.
                if (value != null)
                {
                    devices = value;
                }
                else
                {
                    devices = new List<string>();
                }
            }
        }

        public List<string> Samples
        {
            get { return samples; }
            set { samples = value; }
        }

        public List<int> TerminatedSurveyDispositions
        {
            get { return terminatedSurveyDispositions; }
            set { terminatedSurveyDispositions = value; }
        }

        public DayRange TerminatedSurveyRange { get; set; }
        public DayRange StartedSurveyRange { get; set; }

        public List<int> EmailSentDistributions
        {
            get { return emailSentDistributions; }
            set { emailSentDistributions = value; }
        }

        public DayRange EmailSentRange { get; set; }

        public List<int> EmailReceivedDistributions
        {
            get { return emailReceivedDistributions; }
            set { emailReceivedDistributions = value; }
        }

        public List<int> EmailNotReceivedDistributions
        {
            get { return emailNotReceivedDistributions; }
            set { emailNotReceivedDistributions = value; }
        }

        /// <summary>
        /// Gates the Location and Assignment conditions in GenerateSQLQuery(fields); when false,
        /// both settings are ignored.
        /// </summary>
        public bool IsOfflineSurvey { get; set; } = false;

        public Evsano.API.Enums.RespondentLocation Location
        {
            get { return location; }
            set { location = value; }
        }

        public Evsano.API.Enums.RespondentAssignment Assignment
        {
            get { return assignment; }
            set { assignment = value; }
        }

        public List<string> Users
        {
            get { return users; }
            set { users = value; }
        }

        /// <summary>
        /// Copied into the FilterDefinition by GenerateFilterDefinition and read back by
        /// LoadFilterDefinition.
        /// </summary>
        public int UserId { get; set; }

        public Evsano.API.Enums.ExclusionListType ExclusionListType { get; set; }

        public Evsano.API.Enums.ExclusionListDataType ExclusionListDataType { get; set; }

        public bool ExclusionListCurrentSurvey { get; set; }

        /// <summary>
        /// Sanitize rewrites the Name and Value of each entry in place; GenerateFilterDefinition
        /// passes the list reference through unchanged.
        /// </summary>
        public List<CustomFieldCondition> ExclusionListCustomFields { get; set; }

        /// <summary>
        /// Last modification date and time.
        /// </summary>
        public Torrira.Util.DateTimeRange LastModificationDateTimeRange
        {
            get { return lastModificationDateRangeFilter; }
            set { lastModificationDateRangeFilter = value; }
        }

        /// <summary>
        /// Completed on date and Time Filter
        /// </summary>
        public Torrira.Util.DateTimeRange CompletedOnDateTimeRange
        {
            get { return completedOnDateTimeRange; }
            set { completedOnDateTimeRange = value; }
        }

        #endregion RespondentFilterProperties

        #region Constructors

        /// <summary>
        /// Parameterless constructor used by XmlSerializer. It creates no query generator and
        /// leaves the ids at zero and testFilters false, so Equation is stored without parsing.
        /// </summary>
        public RespondentFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RespondentFilter"/> class.
        /// </summary>
        public RespondentFilter(bool useSchemaName)
        {
            // Only sets the schema flag; the generator is created later by GetQueryGenerator,
            // which then reads this flag.
            this.useSchemaName = useSchemaName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RespondentFilter"/> class.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="projectId">The project id.</param>
        public RespondentFilter(int clientId, int projectId)
            : this(clientId, projectId, "EN", new SerializableDictionary<string, object>(), string.Empty, TimeZoneInfo.FindSystemTimeZoneById("UTC"), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RespondentFilter"/> class.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="projectId">The project id.</param>
        public RespondentFilter(int clientId, int projectId, bool testFilters)
            : this(clientId, projectId, "EN", new SerializableDictionary<string, object>(), string.Empty, TimeZoneInfo.FindSystemTimeZoneById("UTC"), testFilters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RespondentFilter"/> class.
        /// </summary>
        /// <param name="_clientId">The client id.</param>
        /// <param name="_projectId">The project id.</param>
        /// <param name="_questionnaireDefaultLanguage">The _questionnaire default language.</param>
        /// <param name="_questionAlias">The _question alias.</param>
        public RespondentFilter(int _clientId, int _projectId, string _questionnaireDefaultLanguage, SerializableDictionary<string, object> _questionAlias, string _additionnalSqlWhereClause, TimeZoneInfo _userTimeZone, bool _testFilters)
        {
            this.createdByUser = false;
            this.clientId = _clientId;
            this.projectId = _projectId;
            if (!string.IsNullOrEmpty(_questionnaireDefaultLanguage))
            {
                this.questionnaireDefaultLanguage = _questionnaireDefaultLanguage;
            }
            this.questionAlias = _questionAlias;
            this.additionnalSqlWhereClause = _additionnalSqlWhereClause;
            this.userTimeZone = _userTimeZone;
            this.testFilters = _testFilters;
            // The generator starts with a null filter definition; GetQueryGenerator supplies a
            // real one before any query is produced. useSchemaName still holds its field default
            // here, because no parameter of this constructor sets it.
            queryGenerator = new SqlFilterGenerator(_clientId, _projectId, _questionnaireDefaultLanguage, null, userTimeZone, useSchemaName); 
        }

        internal RespondentFilter(FilterDefinition _filterDefinition)
        {
            // Instances built this way have client id 0 and testFilters false, so the Equation
            // assignment inside LoadFilterDefinition does not trigger TestFilter.
            LoadFilterDefinition(_filterDefinition);
        }

        #endregion Constructors

        #region Methods

        #region FilterDefinition related Conversion

        /// <summary>
        /// Generates a filter definition
        /// </summary>
        /// <returns><see cref="FilterDefinition"/></returns>
        private FilterDefinition GenerateFilterDefinition()
        {
            // Copies the current property values into a new FilterDefinition for the SQL
            // generator. List properties become where-collections, nullable ranges become -1
            // bounded ranges, and the API enums are mapped to their parser counterparts.
            FilterDefinition filterDefinition = new FilterDefinition();

            filterDefinition.Equation = this.Equation;
            filterDefinition.ProjectID = this.ProjectId;
            filterDefinition.ResultCodes = ConvertToWhereCollection(this.CallResult);
            filterDefinition.Dispositions = ConvertToWhereCollection(this.Dispositions);
            filterDefinition.EmailDistributionStatuses = ConvertToWhereCollection(this.EmailDistributionStatuses);
            filterDefinition.Languages = ConvertToWhereCollection(this.Languages);
            filterDefinition.Devices = ConvertToWhereCollection(this.Devices);
            filterDefinition.Samples = ConvertToWhereCollection(this.Samples);
            filterDefinition.UserTimeZone = this.UserTimeZone;
            // Always "all": case filtering reaches the generator through the Dispositions list
            // that the Case setter fills, not through this field.
            filterDefinition.RespondentCase = Torrira.Parser.RespondentFilterParameters.CaseEnumeration.all;

            if (this.optionLastActivityType != Evsano.API.Enums.OptionLastActivityType.Manual)
            {
                // Today's date in the user's time zone, not the server's. Near midnight, this can
                // be a different calendar day from the UTC date.
                DateTime currentDate = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, this.UserTimeZone).Date;

                if (this.optionLastActivityType == Evsano.API.Enums.OptionLastActivityType.LastMonth)
                {
                    // LastMonth means from the first day of the current month up to today, e.g. on
                    // day 17 the range runs from day 1 to day 17 of that month. Any other
                    // non-Manual option uses today alone.
                    filterDefinition.LastCallDateTime.SetStartDate(new DateTime(currentDate.Year, currentDate.Month, 1));
                }
                else
                {
                    filterDefinition.LastCallDateTime.SetStartDate(currentDate);
                }

                filterDefinition.LastCallDateTime.SetEndDate(currentDate);
            }
            else
            {
                filterDefinition.LastCallDateTime = ConvertToDateTimeRange(this.LastCallDateTimeRange);
            }

            // Only the three listed states are mapped; any other value leaves the
            // FilterDefinition's own default state in place.
            switch (this.State)
            {
                case Evsano.API.Enums.CaseStatusType.Active:

                    filterDefinition.RespondentState = Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.active;

                    break;

                case Evsano.API.Enums.CaseStatusType.ToBeDeleted:

                    filterDefinition.RespondentState = Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.ToBeDeleted;

                    break;

                case Evsano.API.Enums.CaseStatusType.Inactive:

                    filterDefinition.RespondentState = Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.inactive;

                    break;
            }

            // Exclusion list type and data type are mapped case by case; values not listed leave
            // the FilterDefinition defaults unchanged.
            switch (this.ExclusionListType)
            {
                case Evsano.API.Enums.ExclusionListType.Client:

                    filterDefinition.ExclusionList = Torrira.Parser.RespondentFilterParameters.ExclusionListEnum.Client;

                    break;

                case Evsano.API.Enums.ExclusionListType.Both:

                    filterDefinition.ExclusionList = Torrira.Parser.RespondentFilterParameters.ExclusionListEnum.Both;

                    break;

                case Evsano.API.Enums.ExclusionListType.Project:

                    filterDefinition.ExclusionList = Torrira.Parser.RespondentFilterParameters.ExclusionListEnum.Project;

                    break;
            }

            switch (ExclusionListDataType)
            {
                case Evsano.API.Enums.ExclusionListDataType.Both:

                    filterDefinition.ExclusionListDataType = Torrira.Parser.RespondentFilterParameters.ExclusionListDataTypeEnum.Both;

                    break;

                case Evsano.API.Enums.ExclusionListDataType.Email:

                    filterDefinition.ExclusionListDataType = Torrira.Parser.RespondentFilterParameters.ExclusionListDataTypeEnum.Email;

                    break;

                case Evsano.API.Enums.ExclusionListDataType.Phone:

                    filterDefinition.ExclusionListDataType = Torrira.Parser.RespondentFilterParameters.ExclusionListDataTypeEnum.Phone;

                    break;
            }

            filterDefinition.ExclusionListCurrentSurvey = ExclusionListCurrentSurvey;

            filterDefinition.ExclusionListCustomFields = ExclusionListCustomFields;

            // Day ranges are rebuilt through ConvertToNumberDayRange, so an unset range arrives as
            // -1/-1 with the DayRangeType whose underlying value is 0, never as null.
            filterDefinition.TerminatedSurveyDispositions = ConvertToWhereCollection(TerminatedSurveyDispositions);
            filterDefinition.TerminatedSurveyRange = ConvertToNumberDayRange(TerminatedSurveyRange);
            filterDefinition.StartedSurveyRange = ConvertToNumberDayRange(StartedSurveyRange);

            filterDefinition.EmailSentDistributions = ConvertToWhereCollection(EmailSentDistributions);
            filterDefinition.EmailSentRange = ConvertToNumberDayRange(EmailSentRange);

            filterDefinition.EmailReceivedDistributions = ConvertToWhereCollection(EmailReceivedDistributions);

            filterDefinition.EmailNotReceivedDistributions = ConvertToWhereCollection(EmailNotReceivedDistributions);

            // Users are passed to the generator here; GenerateSQLQuery(fields) relies on this when
            // Assigned is chosen with a non-empty user list and adds no OfflineUserId condition of
            // its own.
            filterDefinition.Users = ConvertToWhereCollection(this.users);

            filterDefinition.UserId = this.UserId;

            // Sent-count ranges go into the definition as well as driving the ActivitySummary
            // conditions built in GenerateSQLQuery(fields).
            filterDefinition.EmailNumberSentRange = ConvertToNumberRange(EmailNumberSentRange);

            filterDefinition.SMSNumberSentRange = ConvertToNumberRange(SMSNumberSentRange);

            filterDefinition.LastModificationDateTime = ConvertToDateTimeRange(LastModificationDateTimeRange);

            filterDefinition.CompletedOn = ConvertToDateTimeRange(CompletedOnDateTimeRange);

            return filterDefinition;
        }

        /// <summary>
        /// Converts a list in a where condition collection to be read by the generator
        /// </summary>
        /// <param name="conditionList">The <see cref="List{string}"/></param>
        /// <returns>A <see cref="WhereConditionStringCollection"/></returns>
        private Torrira.Common.Sql.WhereConditionStringCollection ConvertToWhereCollection(List<string> conditionList)
        {
            // Non-generic entry point for string lists; each value is copied as is.
            return ConvertToWhereCollection<string>(conditionList);
        }

        private Torrira.Common.Sql.WhereConditionStringCollection ConvertToWhereCollection<T>(List<T> conditionList)
        {
            // A null or empty list gives an empty collection rather than null, so the generator
            // always receives an object.
            if (conditionList == null || conditionList.Count == 0)
            {
                return new WhereConditionStringCollection();
            }

            WhereConditionStringCollection whereConditionStringCollection = new WhereConditionStringCollection();
            foreach (T condition in conditionList)
            {
                // Each item is added through ToString, e.g. the integer 42 becomes "42" and a
                // string passes unchanged.
                whereConditionStringCollection.Add(condition.ToString());
            }

            return whereConditionStringCollection;
        }

        /// <summary>
        /// Converts a wherecondition string collection into a string list
        /// </summary>
        /// <param name="_collection">
        /// The <see cref="WhereConditionStringCollection" />to convert
        /// </param>
        /// <returns>A <see cref="List{string}"/></returns>
        private List<string> ConvertFromWhereCollection(Torrira.Common.Sql.WhereConditionStringCollection _collection)
        {
            if (_collection == null && _collection.Count() == 0)
            {
                return null;
            }

            // Reverse of ConvertToWhereCollection, used by LoadFilterDefinition: each stored value
            // is turned back into its string form in a new list.
            List<string> results = new List<string>();

            foreach (object condition in _collection.Values)
            {
                results.Add(condition.ToString());
            }

            return results;
        }

        /// <summary>
        /// Converts a dateTimeRange from <see cref="Torrira.Util.DateTimeRange"/> to <see cref="Torrira.Common.DateAndTime.DateTimeRange"/>
        /// </summary>
        /// <param name="_dateTimeRange"></param>
        /// <returns></returns>
        private Torrira.Common.DateAndTime.DateTimeRange ConvertToDateTimeRange(Torrira.Util.DateTimeRange _dateTimeRange)
        {
            // A null range, or one with neither end set, becomes an empty range with no date or
            // time information.
            if (_dateTimeRange == null || (!_dateTimeRange.StartDate.HasValue && !_dateTimeRange.EndDate.HasValue))
            {
                return new Torrira.Common.DateAndTime.DateTimeRange();
            }

            Torrira.Common.DateAndTime.DateTimeRange result = new Torrira.Common.DateAndTime.DateTimeRange();

            if (_dateTimeRange.StartDate.HasValue)
            {
                // The same DateTime feeds both the date part and the time part, e.g. a start of
                // 14:30 on some day becomes start date that day and start time 14:30.
                result.SetStartDate(_dateTimeRange.StartDate.Value);
                result.SetStartTime(_dateTimeRange.StartDate.Value);
            }

            if (_dateTimeRange.EndDate.HasValue)
            {
                result.SetEndDate(_dateTimeRange.EndDate.Value);
                result.SetEndTime(_dateTimeRange.EndDate.Value);
            }

            return result;
        }

        /// <summary>
        /// converts a datetimeRange from <see cref="Torrira.Common.DateAndTime.DateTimeRange"/> to <see cref="Torrira.Util.DateTimeRange"/>
        /// </summary>
        /// <param name="_dateAndTimeRange"></param>
        /// <returns></returns>
        private Torrira.Util.DateTimeRange ConvertFromDateTimeRange(Torrira.Common.DateAndTime.DateTimeRange _dateAndTimeRange)
        {
            // Reverse of ConvertToDateTimeRange; a missing or entirely empty range becomes a range
            // with both ends null.
            if (_dateAndTimeRange == null || (!_dateAndTimeRange.HasStartDateInfo() && !_dateAndTimeRange.HasEndDateInfo()))
            {
                return new Torrira.Util.DateTimeRange();
            }

            Torrira.Util.DateTimeRange result = new Torrira.Util.DateTimeRange();

            if (_dateAndTimeRange.HasStartDateInfo())
            {
                result.StartDate = _dateAndTimeRange.StartDate();
            }

            if (_dateAndTimeRange.HasStartTimeInfo())
            {
                // Rebuilds the start from its date plus the hour, minute and second of the time
                // part, so fractions of a second are dropped, e.g. a time of 09:15:30.250 gives
                // 09:15:30.
                result.StartDate = new DateTime(result.StartDate.Value.Year, result.StartDate.Value.Month, result.StartDate.Value.Day, _dateAndTimeRange.StartTime().Hour, _dateAndTimeRange.StartTime().Minute, _dateAndTimeRange.StartTime().Second);
            }

            if (_dateAndTimeRange.HasEndDateInfo())
            {
                result.EndDate = _dateAndTimeRange.EndDate();
            }

            if (_dateAndTimeRange.HasEndTimeInfo())
            {
                // End is merged the same way as the start: date from the date part, hour, minute
                // and second from the time part.
                result.EndDate = new DateTime(result.EndDate.Value.Year, result.EndDate.Value.Month, result.EndDate.Value.Day, _dateAndTimeRange.EndTime().Hour, _dateAndTimeRange.EndTime().Minute, _dateAndTimeRange.EndTime().Second);
            }

            return result;
        }

        /// <summary>
        /// Converts an <see cref="ISortedListEx"/> into an <see cref="SerializableDictionary{string, object}"/>
        /// </summary>
        /// <param name="_sortableList">The sorted list to convert</param>
        /// <returns>A new <see cref="SerializableDictionary{string, object}"/> containing the list values</returns>
        private SerializableDictionary<string,object> ConvertFromSortableList(ISortedListEx _sortableList)
        {
            // Copies each entry with its key turned into a string; a null or empty list gives an
            // empty dictionary.
            if (_sortableList == null || _sortableList.Count == 0)
            {
                return new SerializableDictionary<string, object>();
            }

            SerializableDictionary<string, object> result = new SerializableDictionary<string, object>();

            foreach (object key in _sortableList.Keys)
            {
                result.Add(key.ToString(), _sortableList[key]);
            }
            return result;
        }

        /// <summary>
        /// Converts a range from <see cref="Evsano.Framework.Utilities.Range{int}"/> to <see cref="Torrira.Common.DateAndTime.NumberRange"/>
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private NumberRange ConvertToNumberRange(Evsano.Framework.Utilities.Range<int> range)
        {
            // A null range becomes -1/-1, the open-ended marker; otherwise both bounds are copied
            // unchanged, including negative ones.
            return new NumberRange
            {
                Minimum = range != null ? range.Minimum : -1,
                Maximum = range != null ? range.Maximum : -1
            };
        }

        private DayRange ConvertToNumberDayRange(DayRange range)
        {
            // Uses null-conditional access so that a missing range, or a missing inner
            // NumberRange, gives -1 bounds; a missing DayRangeType becomes the enum value whose
            // underlying number is 0.
            return new DayRange()
            {
                Range = new NumberRange()
                {
                    Minimum = range?.Range?.Minimum ?? -1,
                    Maximum = range?.Range?.Maximum ?? -1
                },
                DayRangeType = (Evsano.API.Enums.DayRangeType)(range?.DayRangeType ?? 0)
            };
        }

        /// <summary>
        /// Loads a filter defintion into properties
        /// </summary>
        /// <param name="filterDefinition"><see cref="FilterDefinition"/></param>
        private void LoadFilterDefinition(FilterDefinition filterDefinition)
        {
            // Equation is assigned first, through its setter; with client id 0, as in the
            // FilterDefinition constructor, no parsing takes place.
            this.Equation = filterDefinition.Equation;
            this.ProjectId = filterDefinition.ProjectID;
            this.QuestionAlias = ConvertFromSortableList(filterDefinition.QuestionList);
            // Lists come back through ConvertFromWhereCollection. Devices passes through its
            // setter, which turns a null into an empty list, while CallResult, Languages, Samples
            // and users take whatever the conversion returns.
            this.CallResult = ConvertFromWhereCollection(filterDefinition.ResultCodes);
            this.Languages = ConvertFromWhereCollection(filterDefinition.Languages);
            this.LastCallDateTimeRange = ConvertFromDateTimeRange(filterDefinition.LastCallDateTime);
            this.Devices = ConvertFromWhereCollection(filterDefinition.Devices);
            this.Samples = ConvertFromWhereCollection(filterDefinition.Samples);
            // Assigns the field directly, which has the same effect as the Users property setter.
            this.users = ConvertFromWhereCollection(filterDefinition.Users);

            this.userTimeZone = filterDefinition.UserTimeZone;

            // Case is set through its setter, so completed, notCompleted, WithResult and NoResult
            // append their disposition codes to the list, while "all" maps to All and appends
            // nothing.
            switch (filterDefinition.RespondentCase)
            {
                case Torrira.Parser.RespondentFilterParameters.CaseEnumeration.all:

                    this.Case = Evsano.API.Enums.CaseFilterType.All;

                    break;

                case Torrira.Parser.RespondentFilterParameters.CaseEnumeration.completed:

                    this.Case = Evsano.API.Enums.CaseFilterType.Completed;

                    break;

                case Torrira.Parser.RespondentFilterParameters.CaseEnumeration.notCompleted:

                    this.Case = Evsano.API.Enums.CaseFilterType.Incomplete;

                    break;

                case Torrira.Parser.RespondentFilterParameters.CaseEnumeration.WithResult:

                    this.Case = Evsano.API.Enums.CaseFilterType.WithResult;

                    break;

                case Torrira.Parser.RespondentFilterParameters.CaseEnumeration.NoResult:

                    this.Case = Evsano.API.Enums.CaseFilterType.NoResult;

                    break;
            }

            // Only the three known states are mapped; anything else keeps the current State, which
            // defaults to Active.
            switch (filterDefinition.RespondentState)
            {
                case Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.active:

                    this.State = Evsano.API.Enums.CaseStatusType.Active;

                    break;

                case Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.ToBeDeleted:

                    this.State = Evsano.API.Enums.CaseStatusType.ToBeDeleted;

                    break;

                case Torrira.Parser.RespondentFilterParameters.RespondentStateEnum.inactive:

                    this.State = Evsano.API.Enums.CaseStatusType.Inactive;

                    break;
            }
            this.UserId = filterDefinition.UserId;
        }

        public DataSet GetFilterDefinitionDataSet()
        {
            // Serializes the current criteria by generating a FilterDefinition and letting it
            // build the DataSet.
            FilterDefinition filDef = GenerateFilterDefinition();
            return filDef.GetFilterDefinitionDataSet();
        }

        public void LoadFromDataSet(DataSet _dataset)
        {
            // Reverse of GetFilterDefinitionDataSet: the DataSet is loaded into a new
            // FilterDefinition, whose values are then copied onto this instance.
            FilterDefinition filDef = new FilterDefinition();
            filDef.LoadFromDataSet(_dataset);

            LoadFilterDefinition(filDef);
        }

        #endregion FilterDefinition related Conversion

        /// <summary>
        /// Gets the query generator.
        /// </summary>
        /// <returns><see cref="SqlFilterGenerator"/></returns>
        private SqlFilterGenerator GetQueryGenerator()
        {
            // A new definition is generated on every call, so the generator always reflects the
            // present property values.
            FilterDefinition filterDef = GenerateFilterDefinition();
            if (queryGenerator == null)
            {
                // First use creates the generator, with the schema flag as it stands now; later
                // calls keep that generator and replace only its filter definition.
                queryGenerator = new SqlFilterGenerator(clientId, ProjectId, QuestionnaireDefaultLanguage, filterDef, UserTimeZone, useSchemaName);
            }
            else
            {
                queryGenerator.SetFilterDefinition(filterDef);
            }
            return queryGenerator;;
        }

        /// <summary>
        /// Tests if a filter is not empty
        /// </summary>
        public void TestFilter()
        {
            // Skipped entirely unless both ids are positive, so a filter without a client or
            // project never reports an equation error.
            if (clientId > 0 && projectId > 0)
            {
                try
                {
                    EquationParser equationParser = new EquationParser(clientId, projectId, questionnaireDefaultLanguage);
                    equationParser.ParseEquation(equationFilter);
                    if (equationParser.HasError)
                    {
                        // A parse error is thrown here and then caught just below, so callers only
                        // ever see InvalidFilterExpressionException.
                        throw new RespondentFilterException(equationParser.ParsingErrorMessage);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including errors from creating or running the parser, is logged
                    // as a warning and rethrown wrapped, with the equation text and the original
                    // exception attached.
                    Logger.Warning(ex.ToString());
                    throw new Evsano.API.Exceptions.InvalidFilterExpressionException(equationFilter, Evsano.Resources.ErrorMessages.InvalidFilterExpression, ex);
                }
            }
        }

        /// <summary>
        /// Generates the SQL query for the filter.
        /// </summary>
        /// <returns>SQL query</returns>
        public string GenerateSQLQueryWithIdsOnly()
        {
            // Passes -1 for no row limit and selects only ResRespondent, without the respondent
            // field list or question columns.
            return this.GenerateSQLQuery(-1, false, true);
        }

        /// <summary>
        /// Generates the SQL query for the filter.
        /// </summary>
        /// <returns>SQL query</returns>
        public string GenerateSQLQuery(int _maxNbRecords = -1)
        {
            // A limit of -1, or any value of zero or below, returns every matching row; a positive
            // value wraps the query in SELECT TOP.
            return this.GenerateSQLQuery(_maxNbRecords, false, false);
        }

        /// <summary>
        /// Generates the count SQL query.
        /// </summary>
        /// <returns>SQL query</returns>
        public string GenerateCountSQLQuery()
        {
            // The count is taken over the query built from the respondent fields only, since
            // question columns do not change the number of rows.
            return this.GenerateSQLQuery(-1, true, false);
        }

        /// <summary>
        /// Generates the SQL query for a quota.
        /// </summary>
        /// <returns></returns>
        public string GenerateSQLQueryForQuotas()
        {
            // One row per offline user: number of respondents, how many are active or completed
            // (NULL counted as 0), and how many have a call count above zero.
            string[] fields = new string[] {
                "resps.OfflineUserId",
                "COUNT(resps.ResRespondent) AS [Sample]",
                "SUM(CONVERT(INT,ISNULL(resps.ResActive,0))) AS [Active]",
                "SUM(CONVERT(INT,ISNULL(resps.ResCompleted,0))) AS [Completed]",
                "SUM(CASE WHEN ISNULL(resps.ResCallCount,0)>0 THEN 1 ELSE 0 END) AS [Used]"
            };

            // Goes straight to the generator with no extra conditions, so the email, SMS,
            // personal-data, location and additional-clause conditions added by
            // GenerateSQLQuery(fields) do not apply to quota counts.
            string query = GetQueryGenerator().GetFilteredRespondentQuery(fields, Enumerable.Empty<string>(), true);

            // The GROUP BY is appended to the generated text, so OfflineUserId, the only
            // non-aggregated column, must be the grouping key.
            return string.Format("{0} GROUP BY resps.OfflineUserId", query);
        }

        #region Where condition builder's methods

        /// <summary>
        /// Generates the SQL query for the specified field.
        /// This is used by the where condition editor.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <returns>SQL query</returns>

        public string GenerateSQLQuery(IEnumerable<string> fields)
        {
            // Extra conditions are collected here and passed to the generator with the field list;
            // the generator itself is built from GenerateFilterDefinition.
            ICollection<string> additionalConditions = new LinkedList<string>();
            // Valid and NonValid test the same EmailStatus code in opposite directions, as do Sent
            // and NonSent with another code; None and any other value add no email condition.
            if (this.EmailStatus == Evsano.API.Enums.EmailStatus.Email_Valid)
            {
                additionalConditions.Add("ActivitySummary.EmailStatus <> 5");
            }
            else if (this.EmailStatus == Evsano.API.Enums.EmailStatus.Email_NonValid)
            {
                additionalConditions.Add("ActivitySummary.EmailStatus = 5");
            }
            else if (this.EmailStatus == Evsano.API.Enums.EmailStatus.Email_NonSent)
            {
                additionalConditions.Add("ActivitySummary.EmailStatus = 3");
            }
            else if (this.EmailStatus == Evsano.API.Enums.EmailStatus.Email_Sent)
            {
                additionalConditions.Add("ActivitySummary.EmailStatus <> 3");
            }

            // Anonymous keeps only anonymized rows and NonAnonymous only the others; any other
            // PersonalDataStatus adds no condition.
            if (PersonalDataStatus.Equals(Evsano.API.Enums.PersonalDataStatus.Anonymous))
            {
                additionalConditions.Add("IsAnonymized = 1");
            }

            if (PersonalDataStatus.Equals(Evsano.API.Enums.PersonalDataStatus.NonAnonymous))
            {
                additionalConditions.Add("IsAnonymized = 0");
            }

            // The sent-count range is skipped when it is null or when NonValid is chosen. It is
            // also skipped when neither bound is zero or above, e.g. -1/-1 means no count filter.
            if (this.EmailNumberSentRange != null && this.EmailStatus != Evsano.API.Enums.EmailStatus.Email_NonValid)
            {
                if ((this.EmailNumberSentRange.Minimum >= 0) || (this.EmailNumberSentRange.Maximum >= 0))
                {
                    // A minimum of 0 also admits respondents with no recorded count: 0/5 gives "is
                    // null or between 0 and 5", 2/5 gives "between 2 and 5", -1/3 gives "is null
                    // or <= 3", 4/-1 gives ">= 4", and 0/-1 falls through to ">= 0".
                    if ((this.EmailNumberSentRange.Minimum == 0) && (this.EmailNumberSentRange.Maximum != -1))
                    {
                        additionalConditions.Add(string.Format("(ActivitySummary.EmailNumberSent is null or ActivitySummary.EmailNumberSent between {0} and {1}) ", this.EmailNumberSentRange.Minimum, this.EmailNumberSentRange.Maximum));
                    }
                    else if ((this.EmailNumberSentRange.Minimum != -1) && (this.EmailNumberSentRange.Maximum != -1))
                    {
                        additionalConditions.Add(string.Format("ActivitySummary.EmailNumberSent between {0} and {1} ", this.EmailNumberSentRange.Minimum, this.EmailNumberSentRange.Maximum));
                    }
                    else if (this.EmailNumberSentRange.Minimum == -1)
                    {
                        additionalConditions.Add(string.Format("(ActivitySummary.EmailNumberSent is null or ActivitySummary.EmailNumberSent <= {0} )", this.EmailNumberSentRange.Maximum));
                    }
                    else if (this.EmailNumberSentRange.Maximum == -1)
                    {
                        additionalConditions.Add(string.Format("ActivitySummary.EmailNumberSent >= {0} ", this.EmailNumberSentRange.Minimum));
                    }
                }
            }
            // Same bound rules as the email count, applied to ActivitySummary.SMSNumberSent and
            // skipped when NonValid is chosen.
            if (this.SMSNumberSentRange != null && this.SMSStatus != Evsano.API.Enums.SMSStatus.Sms_NonValid)
            {
                if ((this.SMSNumberSentRange.Minimum >= 0) || (this.SMSNumberSentRange.Maximum >= 0))
                {
                    if ((this.SMSNumberSentRange.Minimum == 0) && (this.SMSNumberSentRange.Maximum != -1))
                    {
                        additionalConditions.Add(string.Format("(ActivitySummary.SMSNumberSent is null or ActivitySummary.SMSNumberSent between {0} and {1}) ", this.SMSNumberSentRange.Minimum, this.SMSNumberSentRange.Maximum));
                    }
                    else if ((this.SMSNumberSentRange.Minimum != -1) && (this.SMSNumberSentRange.Maximum != -1))
                    {
                        additionalConditions.Add(string.Format("(ActivitySummary.SMSNumberSent between {0} and {1}) ", this.SMSNumberSentRange.Minimum, this.SMSNumberSentRange.Maximum));
                    }
                    else if (this.SMSNumberSentRange.Minimum == -1)
                    {
                        additionalConditions.Add(string.Format("(ActivitySummary.SMSNumberSent is null or ActivitySummary.SMSNumberSent <= {0} )", this.SMSNumberSentRange.Maximum));
                    }
                    else if (this.SMSNumberSentRange.Maximum == -1)
                    {
                        additionalConditions.Add(string.Format("ActivitySummary.SMSNumberSent >= {0} ", this.SMSNumberSentRange.Minimum));
                    }
                }
            }
            // Valid and NonValid test one PhoneStatus code in opposite directions, and Sent and
            // NonSent test another; None adds nothing.
            if (this.SMSStatus == Evsano.API.Enums.SMSStatus.Sms_Valid)
            {
                additionalConditions.Add("ActivitySummary.PhoneStatus <> 3");
            }
            else if (this.SMSStatus == Evsano.API.Enums.SMSStatus.Sms_NonValid)
            {
                additionalConditions.Add("ActivitySummary.PhoneStatus = 3");
            }
            else if (this.SMSStatus == Evsano.API.Enums.SMSStatus.Sms_NonSent)
            {
                additionalConditions.Add("ActivitySummary.PhoneStatus = 1");
            }
            else if (this.SMSStatus == Evsano.API.Enums.SMSStatus.Sms_Sent)
            {
                additionalConditions.Add("ActivitySummary.PhoneStatus <> 1");
            }
            // Any OnlineStatus other than Offline or Online leaves ResOnline unfiltered.
            if (this.OnlineStatus == Evsano.API.Enums.OnlineType.Offline)
            {
                additionalConditions.Add("ResOnline=0");
            }
            else if (this.OnlineStatus == Evsano.API.Enums.OnlineType.Online)
            {
                additionalConditions.Add("ResOnline=1");
            }

            // Location and assignment conditions are only added for offline surveys; for other
            // surveys these settings have no effect.
            if (IsOfflineSurvey)
            {
                if (Location == Evsano.API.Enums.RespondentLocation.Offline)
                {
                    additionalConditions.Add("Location=0");
                }
                else if (Location == Evsano.API.Enums.RespondentLocation.Online)
                {
                    additionalConditions.Add("Location=1");
                }

                if (Assignment == Evsano.API.Enums.RespondentAssignment.Unassigned)
                {
                    additionalConditions.Add("OfflineUserId IS NULL");
                }
                else if (Assignment == Evsano.API.Enums.RespondentAssignment.Assigned)
                {
                    // With specific users chosen, no condition is added here, because those users
                    // reach the generator through the Users collection of the filter definition.
                    if (Users == null || Users.Count == 0)
                    {
                        additionalConditions.Add("OfflineUserId IS NOT NULL");
                    }
                }
            }

            // The generated query already contains the filter definition and the extra conditions;
            // the raw additional clause is applied afterwards around it.
            string sql = GetQueryGenerator().GetFilteredRespondentQuery(fields, additionalConditions);

            string addSqlCondition = null;
            // For example, " or ResSeed = 1" becomes "1=1  or ResSeed = 1", while "ResSeed = 1" is
            // used unchanged. Only a leading OR or AND followed by a space is detected, so a word
            // such as "ORDER" does not count.
            if (!string.IsNullOrEmpty(AdditionnalSqlWhereClause))
            {
                if ((AdditionnalSqlWhereClause.TrimStart().StartsWith("OR ", StringComparison.InvariantCultureIgnoreCase))
                  || (AdditionnalSqlWhereClause.TrimStart().StartsWith("AND ", StringComparison.InvariantCultureIgnoreCase)))
                {
                    // This is done for the case where the user add a filter with an OR
                    // We need a valid sql condition between the "WHERE" and the "OR": similar to 1=1
                    addSqlCondition = "1=1 " + AdditionnalSqlWhereClause;
                }
                else
                {
                    addSqlCondition = AdditionnalSqlWhereClause;
                }
            }

            if (addSqlCondition != null)
            {
                // Table must be named otherwise the condition AdditionnalSqlWhereClause will not work with the additionnal columns returned
                // by a custom query because of possible conflicts in th select clause.
                return string.Format("SELECT * FROM ({0}) AS tbl WHERE {1}", sql, addSqlCondition);
            }
            else
            {
                return sql;
            }
        }

        /// <summary>
        /// Generates the SQL query for the filter.
        /// </summary>
        /// <param name="maxNbRecords">The max nb records.</param>
        /// <param name="countOnly">if set to <c>true</c> [count only].</param>
        /// <returns>SQL query</returns>
        private string GenerateSQLQuery(int maxNbRecords, bool countOnly, bool respondentIdsOnly)
        {
            // The count query selects the respondent fields only and counts the rows of the full
            // query, additional clause included.
            if (countOnly)
            {
                string query = GenerateSQLQuery(GetRespondentFields());
                return string.Format("SELECT COUNT(*) FROM ({0}) AS cnt", query);
            }
            else
            {
                string query;
                if (!respondentIdsOnly)
                {
                    // Row queries list the fixed respondent columns first, followed by one or two
                    // columns per aliased question.
                    query = GenerateSQLQuery(GetRespondentFields().Concat(this.GetSelectedQuestionsSQL()));
                }
                else
                {
                    // The id-only query keeps the same WHERE logic but selects only the respondent
                    // id.
                    query = GenerateSQLQuery(new[] { "ResRespondent" });
                }

                if (maxNbRecords > 0)
                {
                    // E.g. a limit of 50 gives "SELECT TOP 50 * FROM (...) as res"; there is no
                    // ORDER BY, so which rows are returned is left to the database.
                    return string.Format("SELECT TOP {0} * FROM ({1}) as res ", maxNbRecords, query);
                }
                else
                {
                    return query;
                }
            }
        }

        /// <summary>
        /// Gets the concatenated fields of the respondents.
        /// </summary>
        /// <returns><see cref="string"/></returns>
        private IEnumerable<string> GetRespondentFields()
        {
            // Fixed respondent columns, some renamed: [modified] is exposed as Modified,
            // ModifiedBy is a constant empty string, and IsSimulatedRespondent is 1 whenever
            // SimulationId is above zero.
            return new[]{ "ResRespondent",
                                            "ResPIN AS BaseRspPin",
                                            "ResDisposition",
                                            "ResBlocked",
                                            "ResSeed",
                                            "ResCompleted",
                                            "ResActive",
                                            "ResEmail",
                                            "ResPhone",
                                            "ResTimeZone",
                                            "ResPIN",
                                            "ResLanguageCode",
                                            "IsAnonymized",
                                            "ResOnline AS IsRespondentOnline",
                                            "Location",
                                            "OfflineUserId",
                                            "OfflineUUID",
                                            "ResLastCallDate",
                                            "ResLastCompQuestName",
                                            "[modified] as Modified",
                                            " '' as ModifiedBy",
                                            "ActivitySummary.EmailStatus EH",
                                            "ActivitySummary.PhoneStatus PH",
                                            "ISNULL(ActivitySummary.Duration, 0) as TotalDuration",
                                            "ActivitySummary.Date AS HistoricLastCallDate",
                                            "CASE WHEN [SimulationId] > 0 THEN 1 ELSE 0 END AS [IsSimulatedRespondent]",
                                            "ActivitySummary.DeviceType AS DeviceType",
                                            "ActivitySummary.[DeviceOs]",
                                            "ActivitySummary.[DeviceOsVersion]",
                                            "ActivitySummary.[DeviceBrowser]",
                                            "ActivitySummary.[DeviceBrowserVersion]",
                                            "SampleId",
                                            "AppointmentDate",
                                            "AccessExpirationDate",
                                            "ActivitySummary.CompletedOn",
                                            "PanelistId"};
        }

        /// <summary>
        /// Gets the concatenated fields of the selected questions in the filter,
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> GetSelectedQuestionsSQL()
        {
            // Returns nothing when QuestionAlias is null or empty, so row queries then contain
            // only the respondent fields.
            ICollection<string> ret = new LinkedList<string>();

            // Handle question aliased
            if (this.QuestionAlias != null && this.QuestionAlias.Count > 0)
            {
                // All questions
                var questionVariable = DataContext.Config.GetQuestionnaireDataEntities(this.clientId)
                    .Variables
                    .GetQueryable()
                    .Where(v => v.Question.Block != null && v.Question.Block.QuestionnaireId == this.projectId && this.QuestionAlias.Keys.Contains(v.Name))
                    .OrderBy(v => v.Question.Block.Position)
                    .ThenBy(v => v.Question.Position);

                // The variables come from the client's questionnaire configuration, restricted to
                // blocks of this project and to names present in QuestionAlias, and ordered by
                // block position and then question position, so the columns follow questionnaire
                // order and not dictionary order.
                foreach (var questionVar in questionVariable.ToList())
                {
                    string questionName = questionVar.Name;
                    int maxMention = questionVar.MaxMention;

                    if (!string.IsNullOrWhiteSpace(questionName))
                    {
                        {
                            // With both ids positive, responses are read from the project's own
                            // schema, e.g. client 12 and project 34 give
                            // "[Survey_12_34].Response"; otherwise the Response table is left
                            // unqualified.
                            string projectPrefix = this.clientId > 0 && this.projectId > 0 ? string.Format("[Survey_{0}_{1}].", this.clientId, this.projectId) : string.Empty;
                            // Only the alias can carry the prefix; the lookup value stays the
                            // plain variable name.
                            string questionnameOriginal = this.AddSuffixToQuestions ? $"{QUESTION_SUFFIX_TEXT}{questionName}" : questionName;
                            //if question has mentions get all the attempts seperated by space
                            if (maxMention <= 1)
                            {
                                // A single-mention question takes the first matrix cell at mention
                                // 1. Quotes in the name are doubled for the SQL literal and ] is
                                // doubled inside the bracketed alias, e.g. Q'1] becomes 'Q''1' and
                                // [Q'1]]].
                                ret.Add(string.Format("ISNULL((SELECT TOP 1 RpsContent FROM {0}Response WITH(NOLOCK) WHERE RpsQuestion='{1}' AND RpsRespondent=resps.ResRespondent AND RpsMatrix=1 AND RpsMention=1), '') AS [{2}]",
                                     projectPrefix, questionName.Replace("'", "''"), questionnameOriginal.Replace("]", "]]")));
                            }
                            else
                            {
                                // Multi-mention answers are joined in RpsMention order: FOR XML
                                // PATH concatenates " a b c" and STUFF removes the first
                                // character, giving "a b c". A missing answer becomes an empty
                                // string.
                                ret.Add(string.Format("ISNULL(STUFF( (SELECT ' ' + RpsContent FROM {0}Response WITH(NOLOCK) WHERE RpsQuestion='{1}' AND RpsRespondent=resps.ResRespondent and RpsMatrix=1 ORDER BY RpsMention FOR XML PATH('')), 1, 1, ''), '') AS [{2}]",
                               projectPrefix, questionName.Replace("'", "''"), questionnameOriginal.Replace("]", "]]")));
                            }
                            // Questions with an open end get a second column named after the first
                            // with ".OpenEnd" appended, read from RpsOpened under the same mention
                            // rule.
                            if (questionVar.HasOpenEnd)
                            {
                                questionnameOriginal += ".OpenEnd";
                                if (maxMention <= 1)
                                {
                                    ret.Add(string.Format("ISNULL((SELECT TOP 1 RpsOpened FROM {0}Response WITH(NOLOCK) WHERE RpsQuestion='{1}' AND RpsRespondent=resps.ResRespondent AND RpsMatrix=1 AND RpsMention=1), '') AS [{2}]",
                                         projectPrefix, questionName.Replace("'", "''"), questionnameOriginal.Replace("]", "]]")));
                                }
                                else
                                {
                                    ret.Add(string.Format("ISNULL(STUFF( (SELECT ' ' + RpsOpened FROM {0}Response WITH(NOLOCK) WHERE RpsQuestion='{1}' AND RpsRespondent=resps.ResRespondent and RpsMatrix=1 ORDER BY RpsMention FOR XML PATH('')), 1, 1, ''), '') AS [{2}]",
                                   projectPrefix, questionName.Replace("'", "''"), questionnameOriginal.Replace("]", "]]")));
                                }
                            }

                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sanitize all fields for possible malicious scripting
        /// </summary>
        public void Sanitize()
        {
            // Each custom field's name and value are rewritten in place through InputSanitizer.
            if (ExclusionListCustomFields != null)
            {
                foreach (CustomFieldCondition t in ExclusionListCustomFields)
                {
                    t.Name = InputSanitizer.SanitizeString(t.Name);
                    t.Value = InputSanitizer.SanitizeString(t.Value);
                }
            }

            // This goes through the Equation setter, so when testFilters is on and the ids are
            // positive, the sanitized equation is parsed again and can throw.
            Equation = InputSanitizer.SanitizeString(Equation);

            if (Languages != null)
            {
                // Replaces the list with a new sanitized copy, so references obtained earlier from
                // Languages keep the old values.
                Languages = Languages.Select(x => InputSanitizer.SanitizeString(x)).ToList();
            }
        }

        #endregion Where condition builder's methods

        #region Play methods

        /// <summary>
        /// Returns the current filter resume
        /// </summary>
        /// <returns><see cref="string"/></returns>
        public override string ToString()
        {
            // Disposition result
            string filterResume = "##EditorField_DispositionResults## " + this.GetDispositionCode() + "\r\n";

            // Email history status
            filterResume = filterResume + "##Global_EmailStatus##: ##Global_" + this.EmailStatus.ToString() + "##\r\n";

            // SMS history status
            if (DataContext.Current.License.HasFeature(Evsano.API.Enums.Client.FeatureType.SMS_REMINDERS))
            {
                // The SMS status line is only included when the current license has the SMS
                // reminder feature.
                filterResume = filterResume + "##Global_PhoneStatus##: ##Global_" + this.SMSStatus.ToString() + "##\r\n";
            }

            // Language
            if (this.Languages.Count > 0)
            {
                filterResume = filterResume + "##Global_FilterByLanguage##: ##Global_Yes##" + "\r\n";
            }

            // CallResult
            if (this.CallResult.Count > 0)
            {
                filterResume = filterResume + "##Global_FilterByCallResult##: ##Global_Yes##" + "\r\n";
            }

            // Patterns come from the current UI culture, so the summary formats dates the way the
            // user's culture does.
            var timePattern = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortTimePattern;
            var datePattern = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern;
            datePattern = datePattern + " " + timePattern;

            // Last call date
            if (this.UseCurrentDateForLastCall)
            {
                // When the current day is used, only times are printed, because the date is always
                // today; e.g. a start-only range prints "After" followed by its start time.
                filterResume = filterResume + "##Global_LastActivity##: ##Global_CurrentDay##" + " ";
                if (this.LastCallDateTimeRange.StartDate.HasValue && !this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_After##" + " " + this.LastCallDateTimeRange.StartDate.Value.ToString(timePattern);
                }
                else if (!this.LastCallDateTimeRange.StartDate.HasValue && this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_Before##" + " " + this.LastCallDateTimeRange.EndDate.Value.ToString(timePattern);
                }
                else if (this.LastCallDateTimeRange.StartDate.HasValue && this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_Between##" + " " + this.LastCallDateTimeRange.StartDate.Value.ToString(timePattern);
                    filterResume = filterResume + " ##Global_And## " + this.LastCallDateTimeRange.EndDate.Value.ToString(timePattern);
                }
                filterResume = filterResume + "\r\n";
            }
            else if (this.LastCallDateTimeRange.StartDate.HasValue || this.LastCallDateTimeRange.EndDate.HasValue)
            {
                // A stored range prints with full date and time: a start only gives "After", an
                // end only "Before", and both give "Between ... And ...".
                filterResume = filterResume + "##Global_LastActivity##: ";
                if (this.LastCallDateTimeRange.StartDate.HasValue && !this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_After##" + " " + this.LastCallDateTimeRange.StartDate.Value.ToString(datePattern);
                }
                else if (!this.LastCallDateTimeRange.StartDate.HasValue && this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_Before##" + " " + this.LastCallDateTimeRange.EndDate.Value.ToString(datePattern);
                }
                else if (this.LastCallDateTimeRange.StartDate.HasValue && this.LastCallDateTimeRange.EndDate.HasValue)
                {
                    filterResume = filterResume + "##Global_Between##" + " " + this.LastCallDateTimeRange.StartDate.Value.ToString(datePattern);
                    filterResume = filterResume + " ##Global_And## " + this.LastCallDateTimeRange.EndDate.Value.ToString(datePattern);
                }
                filterResume = filterResume + "\r\n";
            }

            // Equation
            if (!string.IsNullOrEmpty(this.Equation))
            {
                // The equation is printed as stored, unlike the languages and call results, which
                // only report that a filter is present.
                filterResume = filterResume + "##Global_Equation##: " + this.Equation + "\r\n";
            }

            // State
            if (this.State != Evsano.API.Enums.CaseStatusType.Active)
            {
                // The state line is left out for Active, the default.
                filterResume = filterResume + "##Global_State##: ##Global_" + this.State.ToString() + "##\r\n";
            }

            // The ##...## tokens are returned as is; this method does not resolve them into text.
            return filterResume;
        }

        /// <summary>
        /// Gets the disposition code.
        /// </summary>
        /// <returns><see cref="string"/></returns>
        public string GetDispositionCode()
        {
            // Builds a comma-separated list of label tokens for the chosen dispositions, with
            // duplicates removed, in the order they first appear in the list.
            Evsano.API.Enums.DispositionCode currentDisposition = Evsano.API.Enums.DispositionCode.NoResult;
            string dispoCode = string.Empty;

            foreach (string disposition in this.Dispositions.Distinct())
            {
                // Enum.TryParse accepts numeric strings such as the ones the Case setter stores,
                // as well as member names; strings that fail to parse are skipped.
                if (Enum.TryParse<Evsano.API.Enums.DispositionCode>(disposition, out currentDisposition))
                {
                    if (!string.IsNullOrEmpty(dispoCode))
                    {
                        dispoCode = dispoCode + ", ";
                    }
                    switch (currentDisposition)
                    {
                        case Evsano.API.Enums.DispositionCode.NoResult:

                            dispoCode = dispoCode + "##Label_NoResult##";

                            break;

                        case Evsano.API.Enums.DispositionCode.Completed:

                            dispoCode = dispoCode + "##Label_Completed##";

                            break;

                        case Evsano.API.Enums.DispositionCode.Dropped:

                            dispoCode = dispoCode + "##Label_DroppedOut##";

                            break;

                        case Evsano.API.Enums.DispositionCode.ScreenedOut:

                            dispoCode = dispoCode + "##Label_ScreenedOut##";

                            break;

                        case Evsano.API.Enums.DispositionCode.Interrupted:

                            dispoCode = dispoCode + "##Label_Interrupted##";

                            break;

                        case Evsano.API.Enums.DispositionCode.OutOfQuota:

                            dispoCode = dispoCode + "##Label_QuotaMetOrClosed##";

                            break;

                        case Evsano.API.Enums.DispositionCode.Reset:

                            dispoCode = dispoCode + "##Label_Resetted##";

                            break;
                    }
                }
            }

            // An empty result, whether from no dispositions or none parsing, is shown as "All".
            if (string.IsNullOrEmpty(dispoCode))
            {
                dispoCode = dispoCode + "##Global_All##";
            }

            return dispoCode;
        }

        /// <summary>
        /// Returns an empty filter
        /// </summary>
        /// <returns><see cref="bool"/></returns>
        public bool IsEmpty()
        {
            // True only when every listed criterion is at its default. Ranges, users, exclusion
            // lists, personal-data status and the offline settings are not checked, so a filter
            // using only those still counts as empty.
            return (this.Dispositions == null || this.Dispositions.Count <= 0)
                    && (this.Case == Evsano.API.Enums.CaseFilterType.All)
                    && (this.EmailStatus == Evsano.API.Enums.EmailStatus.None)
                    && (this.SMSStatus == Evsano.API.Enums.SMSStatus.None)
                      && (this.Languages.Count <= 0)
                      && (this.CallResult.Count <= 0)
                      && (!this.UseCurrentDateForLastCall)
                      && (!this.LastCallDateTimeRange.StartDate.HasValue)
                      && (!this.LastCallDateTimeRange.EndDate.HasValue)
                      && string.IsNullOrEmpty(this.Equation)
                      && (this.State == Evsano.API.Enums.CaseStatusType.Active)
                      && (this.Devices == null || this.Devices.Count <= 0)
                      && this.Samples.Count <= 0;
        }

        /// <summary>
        /// XML serialization.
        /// </summary>
        /// <returns>A string serialized.</returns>
        public string ToXMLString()
        {
            // Serializes the object through XmlSerializer for its runtime type into an in-memory
            // UTF-8 stream.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            XmlTextWriter xmlOut = new XmlTextWriter(stream, Encoding.UTF8);
            XmlSerializer serializer = new XmlSerializer(GetType());

            serializer.Serialize(xmlOut, this);

            stream = (System.IO.MemoryStream)xmlOut.BaseStream;

            // The Case element is removed from the output. Deserializing it would run the Case
            // setter, which would append disposition codes again on top of the serialized
            // Dispositions list.
            return System.Text.RegularExpressions.Regex.Replace(new UTF8Encoding().GetString(stream.ToArray()), "<Case>(.)+</Case>", string.Empty);
        }

        /// <summary>
        /// Create a new object of type 'RespondentFilter' using the XML string.
        /// </summary>
        /// <param name="xmlString">The XML string.</param>
        /// <param name="type">The type.</param>
        /// <returns>Object RespondentFilter</returns>
        public static RespondentFilter CreateObject(string xmlString, string type)
        {
            // The type string must equal the full type name given by
            // typeof(RespondentFilter).ToString(); any other value is treated as FilterDefinition
            // XML.
            if (type == typeof(RespondentFilter).ToString())
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream(new UTF8Encoding().GetBytes(xmlString));
                XmlTextWriter xmlOut = new XmlTextWriter(stream, Encoding.UTF8);
                XmlSerializer serializer = new XmlSerializer(typeof(RespondentFilter));

                // Deserialization goes through the parameterless constructor, so testFilters is
                // false and the equation is not parsed while the object is rebuilt.
                return serializer.Deserialize(stream) as RespondentFilter;
            }
            else
            {
                // Other XML is read as a FilterDefinition and converted through the internal
                // constructor, which fills the properties through LoadFilterDefinition.
                var filterDef = new FilterDefinition();
                filterDef.SetFilterDefinitionFromXML(xmlString);
                return new RespondentFilter(filterDef);
            }
        } 
        #endregion Play methods

        #endregion Methods
    }
}
