/*
 * Assigns each loggable object kind a fixed integer, from Unknown at 0 through Survey at 30, with
 * no gaps.
 */
namespace Evsano.Model.ClientDatabase
{
    /// <summary>
    /// The kinds of objects whose activity can be logged to the ChangeLog table.
    /// </summary>
    public enum ChangeLogObjectType
    {
        /// <summary>
        /// Unknown is 0, the default value of any enum, so an uninitialised value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Questionnaire = 1,
        Block = 2,
        Question = 3,
        Distribution = 4,
        SampleImportation = 5,
        ResultsExtraction = 6,
        Quotas = 7,
        ViewEditResponses = 8,
        Simulation = 9,
        SurveyCustomProperty = 10,
        Translation = 11,
        CaseAssignmentRules = 12,
        UserQuota = 13,
        Respondent = 14,
        /// <summary>
        /// Distinct from CaseAssignmentRules at 12; likewise ViewEditResponses at 8 and
        /// Responses_ViewEdit at 29 are separate values.
        /// </summary>
        CaseAssignmentRule = 15,
        DistributionEmailInvitation = 16,
        EmailDistribution = 17,
        EmailInvitation = 18,
        ExportJob = 19,
        ExportTask = 20,
        GenericTask = 21,
        ImportJob = 22,
        ImportTask = 23,
        LogicCheckJob = 24,
        Overview = 25,
        Project = 26,
        Property = 27,
        Response = 28,
        Responses_ViewEdit = 29,
        Survey = 30,
    }
}
