namespace Evsano.Data.Reports
{
    /// <summary>
    /// Explicit values, so existing numbers must stay as they are when members are added.
    /// </summary>
    public enum ReportConfigurationType
    {
        SurveyStatus = 0,
        QuickResult = 1,
        QuickResultV5 = 2,
        Participation = 3,
        Report = 4,
        // The analytics dashboards' own results settings (the language they show) that the portal's analytics
        // controllers keep per user and survey (new value).
        AdvancedAnalytics = 5,
    }

    /// <summary>
    /// Explicit values; QuickResult sections come first, then SurveyStatus sections.
    /// </summary>
    public enum ReportSectionConfigurationType
    {
        QuickResultQuestion = 0,
        QuickResultQuestionSection = 1,
        SurveyStatusSummary = 2,
        SurveyStatusDropOut = 3,
        SurveyStatusEmails = 4,
        SurveyStatusDailyTracking = 5,
        SurveyStatusDevices = 6,
    }

    public enum GroupType
    {
        None,
        Rows,
        Columns,
    }

    /// <summary>
    /// Chooses how much of the survey an export covers.
    /// </summary>
    public enum ExportSettings
    {
        AllQuestions, // Export all questions in the survey
        SelectedQuestions // Export only those selected
    }

    public enum ChartType
    {
        None,
        Pie,
        Column,
        Bar
    }

    /// <summary>
    /// Chooses whether frequencies are counted per respondent or per response.
    /// </summary>
    public enum FrequencyBase
    {
        Respondent,
        Response,
    }

    /// <summary>
    /// Byte-backed, so values must stay within 0 to 255.
    /// </summary>
    public enum DateFilterType : byte
    {
        None = 0,
        Today = 1,
        Yesterday = 2,
        CurrentWeek = 3,
        CurrentMonth = 4,
        Custom = 5,
    }

    /// <summary>
    /// All = 0 means no filtering on status.
    /// </summary>
    public enum InterviewStatus : byte
    {
        All = 0,
        Completed = 1,
        DropOut = 2,
        ScreenedOut = 3,
        Interrupted = 4,
        OutOfQuota = 5,
    }
}
