/*
 * Holds string constants naming report datasets, tables and columns, plus one general value. Plain
 * names are used as they stand, while entries with {0} or {1} are composite format patterns
 * completed per question or per choice. Several constants in different groups share the same
 * string value, so they are interchangeable at run time.
 */
namespace Evsano.BLL.Reporting
{
    /// <summary>
    /// Members are const, so their values are compiled into every referencing assembly; a changed
    /// value reaches other assemblies only when they are rebuilt.
    /// </summary>
    public static class ReportSettings
    {
        /// <summary>
        /// Dataset names; the table and column constants below name the parts inside them.
        /// </summary>
        public const string DATASET_SURVEYSTATUS = "SurveyStatus";
        public const string DATASET_QUICKRESULTS = "QuickResults";
        public const string DATASET_OFFLINEACTIVITY = "OfflineActivity";
        public const string DATASET_PANEL_IMPORTATION_OUTCOME = "PanelImportationOutcome";

        /// <summary>
        /// Table names; TABLE_DROPOUT has the same value, "DropOut", as COLUMN_DROPOUT.
        /// </summary>
        public const string TABLE_SUMMARY = "Summary";
        public const string TABLE_DROPOUT = "DropOut";
        public const string TABLE_EMAILS = "Emails";
        public const string TABLE_SMS = "Sms";
        public const string TABLE_DAILY_TRACKING = "DailyTracking";
        public const string TABLE_DEVICES = "Devices";
        /// <summary>
        /// Formatting with a question key such as Q5 gives "Q5_DETAILS"; the stats pattern likewise
        /// gives "Q5_STATS".
        /// </summary>
        public const string TABLE_QUESTION_DETAILS = "{0}_DETAILS";
        public const string TABLE_QUESTION_STATS = "{0}_STATS";
        /// <summary>
        /// Takes two values, e.g. Q5 and Age give "Q5_Age_DETAILS"; the NPS pattern gives
        /// "Q5_Age_NPS".
        /// </summary>
        public const string TABLE_QUESTION_VARIABLE = "{0}_{1}_DETAILS";
        public const string TABLE_QUESTION_NPS = "{0}_{1}_NPS";
        public const string TABLE_IMPORTATION_SUMMARY = "ImportationSummary";
        public const string TABLE_IMPORTATION_STATISTICS = "ImportationStatistics";
        public const string TABLE_IMPORTATION_NO_ERRORS = "ImportationNoErrors";
        public const string TABLE_IMPORTATION_WITH_ERRORS = "ImportationWithErrors";
        public const string TABLE_IMPORTATION_FILE_DUPLICATE = "ImportationFileDuplicate";
        public const string TABLE_IMPORTATION_PANEL_DUPLICATE = "ImportationPanelDuplicate";
        /// <summary>
        /// The offline constants use PascalCase names, but their values are plain strings like the
        /// rest.
        /// </summary>
        public const string TableOfflineDailyTracking = "OfflineDailyTracking";
        public const string TableOfflineUserTracking = "OfflineUserTracking";

        /// <summary>
        /// Column names; several values repeat in the offline groups further down.
        /// </summary>
        public const string COLUMN_RANK = "Rank";
        public const string COLUMN_NB_OF_RESPONSES = "NbOfResponses";
        public const string COLUMN_ANSWER = "Answer";
        public const string COLUMN_ANSWER_FREQUENCIES = "AnswerFrequencies";
        public const string COLUMN_AVG_MAIL_COMPLETED = "AvgMailCompleted";
        public const string COLUMN_AVG_MAIL_RESPONSE = "AvgMailResponse";
        public const string COLUMN_AVG_RANKING = "AvgRanking";
        public const string COLUMN_BOUNCED_RATE = "BouncedRate";
        public const string COLUMN_CASE_FREQUENCIES = "CaseFrequencies";
        public const string COLUMN_CASES_PERCENTAGE = "CasesPercentage";
        /// <summary>
        /// Formatting with a choice number, e.g. 3, gives "Choice3" and "ChoicePercentage3" for the
        /// pair.
        /// </summary>
        public const string COLUMN_CHOICE = "Choice{0}";
        public const string COLUMN_CHOICE_PERCENTAGE = "ChoicePercentage{0}";
        public const string COLUMN_COMPLETE_RATE = "CompleteRate";
        /// <summary>
        /// Its value "AvgCompletionTime" is the same as ColumnAvgCompletionTime in the offline
        /// group, so both name one column.
        /// </summary>
        public const string COLUMN_COMPLETE_TIME = "AvgCompletionTime";
        public const string COLUMN_COMPLETED = "Completed";
        public const string COLUMN_CUMULATIVE_PERCENTAGE = "CumulativePercentage";
        public const string COLUMN_DATE = "Date";
        public const string COLUMN_DROPOUT = "DropOut";
        public const string COLUMN_ELEMENT = "Element";
        public const string COLUMN_EMAIL = "Email";
        public const string COLUMN_ERROR = "Error";
        public const string COLUMN_FIRST_NAME = "FirstName";
        public const string COLUMN_FREQUENCY = "Frequency";
        public const string COLUMN_IMPORT_STATUS = "ImportStatus";
        public const string COLUMN_INTERRUPTED = "Interrupted";
        public const string COLUMN_LAST_NAME = "LastName";
        public const string COLUMN_MAX_VALUE = "MaxValue";
        public const string COLUMN_MEAN = "Mean";
        public const string COLUMN_MIN_VALUE = "MinValue";
        public const string COLUMN_NAME = "Name";
        public const string COLUMN_PARTICIPATION_RATE = "ParticipationRate";
        public const string COLUMN_PERCENTAGE = "Percentage";
        public const string COLUMN_POSITION = "Position";
        public const string COLUMN_QUOTAMET = "QuotaMet";
        public const string COLUMN_RESPONSES = "Responses";
        public const string COLUMN_RESPONSES_PERCENTAGE = "ResponsesPercentage";
        public const string COLUMN_ROW_TEXT = "RowText";
        public const string COLUMN_SCREENEDOUT = "ScreenedOut";
        public const string COLUMN_STDDEV = "StdDev";
        public const string COLUMN_SURVEY_SESSIONS = "SurveySessions";
        public const string COLUMN_TOTAL_BOUNCED = "TotalBounced";
        public const string COLUMN_TOTAL_COMPLETED = "TotalCompleted";
        public const string COLUMN_TOTAL_INVITATIONS = "TotalInvitations";
        public const string COLUMN_TOTAL_RESPONDENTS = "TotalRespondents";
        public const string COLUMN_TOTAL_SAMPLE = "TotalSample";
        public const string COLUMN_TOTAL_SENT = "TotalSent";
        public const string COLUMN_TOTAL_SURVEY_SESSIONS = "TotalSurveySessions";
        public const string COLUMN_VALUE = "Value";
        public const string COLUMN_VARIABLE = "Variable";
        public const string COLUMN_VARIANCE = "Variance";
        public const string COLUMN_DEVICETYPE = "DeviceType";
        public const string COLUMN_OSVERSION = "OsVersion";

        public const string COLUMN_TOTAL_COMPLETED_PERCENTAGE = "TotalCompletedPercentage";
        /// <summary>
        /// Has the same value, "CompletionRate", as ColumnCompletionRate in the offline daily
        /// tracking group.
        /// </summary>
        public const string COLUMN_COMPLETION_RATE = "CompletionRate";

        //Offline daily trackin
        public const string ColumnCompletedObjective = "CompletedObjective";
        /// <summary>
        /// Objective and date-range columns belonging to the offline daily tracking table.
        /// </summary>
        public const string ColumnRemainingObjective = "RemainingObjective";
        public const string ColumnStartDate = "StartDate";
        public const string ColumnEndDate = "EndDate";
        public const string ColumnTotalDays = "TotalDays";
        public const string ColumnNumberOfCasesClientDevices = "NumberOfCasesClientDevices";
        public const string ColumnNumberOfCasesNotDispatched = "NumberOfCasesNotDispatched";
        public const string ColumnReceivedCases = "ReceivedCases";
        public const string ColumnCompletedCases = "CompletedCases";
        /// <summary>
        /// Same value as COLUMN_COMPLETE_TIME above.
        /// </summary>
        public const string ColumnAvgCompletionTime = "AvgCompletionTime";
        public const string ColumnNumberOfUsers = "NumberOfUsers";
        public const string ColumnCompletionRate = "CompletionRate";
        /// <summary>
        /// Averages of completed cases, each computed per user, per day or per hour.
        /// </summary>
        public const string ColumnAvgCompletedUser = "AvgCompletedUser";
        public const string ColumnAvgCompletedDay = "AvgCompletedDay";
        public const string ColumnAvgCompletedHour = "AvgCompletedHour";

        //Offline user tracking
        public const string ColumnAppointments = "Appointments";
        /// <summary>
        /// Columns for the offline user tracking table, alongside the appointments column.
        /// </summary>
        public const string ColumnToDo = "ToDo";
        public const string ColumnUser = "User";

        //NPS
        public const string COLUMN_NPS = "NPS";
        /// <summary>
        /// Counts per NPS group come first, followed by the matching percentage columns.
        /// </summary>
        public const string COLUMN_DETRACTORS = "Detractors";
        public const string COLUMN_PROMOTERS = "Promoters";
        public const string COLUMN_NEUTRALS = "Neutrals";
        public const string COLUMN_PERCENTAGE_DETRACTORS = "PercentageDetractors";
        public const string COLUMN_PERCENTAGE_PROMOTERS = "PercentagePromoters";
        public const string COLUMN_PERCENTAGE_NEUTRALS = "PercentageNeutrals";

        /// <summary>
        /// A non-empty marker string, distinct from any column name in this class.
        /// </summary>
        public const string GENERAL_NA = "NotApplicable";
    }
}
