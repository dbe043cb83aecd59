/*
 * Declares SurveyDataLog, which labels survey data actions from 0 to 22 with Description text, and
 * SurveySource, with members Empty, Template and Copy.
 */
using System.ComponentModel;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Values run without gaps from 0 to 22, each fixed explicitly, so inserting a member elsewhere
    /// does not shift the others. A new member needs 23 or above to stay unique.
    /// </summary>
    public enum SurveyDataLog
    {
        /// <summary>
        /// Description text comes from System.ComponentModel and is independent of the member name,
        /// so renaming a member leaves its text unchanged.
        /// </summary>
        [Description("View respondents list")]
        RespondentGrid = 0,
        [Description("Export respondents to file")]
        RespondentExport = 1,
        [Description("View respondent response")]
        ViewRespondentResponses = 2,
        [Description("View respondent responses modification log")]
        ViewRespondentModification = 3,
        [Description("View respondent properties")]
        ViewRespondentProperties = 4,
        [Description("View respondent activity history")]
        ViewRespondentActivityHistory = 5,
        [Description("View respondent quota status")]
        ViewRespondentQuotaStatus = 6,
        [Description("Save respondent properties")]
        SaveRespondentProperties = 7,
        [Description("Update respondent response")]
        UpdateResponse = 8,
        [Description("Cleared respondent response")]
        ClearResponse = 9,
        [Description("View survey find and replace")]
        ViewFindAndReplace = 10,
        [Description("Replace survey responses values")]
        ReplaceResponses = 11,
        [Description("View survey results")]
        ViewSurveyResult = 12,
        [Description("Export survey results")]
        ExportSurveyResults = 13,
        [Description("Print survey results")]
        PrintSurveyResults = 14,
        [Description("View distribution summary")]
        DistributionSummary = 15,
        [Description("View distribution status")]
        ViewDistributionStatus = 16,
        [Description("View distribution SMS status")]
        ViewSMSDistributionStatus = 17,
        [Description("Export distribution email bounces")]
        ExportBounces = 18,
        [Description("Export undelivered SMS report")]
        SMSExportUndelivered = 19,
        [Description("Anonymize survey responses")]
        AnonymizeRespondents = 20,
        [Description("Export email distribution status history")]
        ExportEmailDistributionRespondentsFile = 21,
        [Description("Export SMS distribution status history")]
        ExportSMSDistributionRespondentsFile = 22


    }

    /// <summary>
    /// Empty is 0, so an unset SurveySource defaults to Empty.
    /// </summary>
    public enum SurveySource
    {
        Empty = 0,
        Template = 1,
        Copy = 2
    }
}
