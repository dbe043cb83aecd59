using Evsano.Data.SurveyDataModel;

namespace Evsano.Model.SurveyData
{
    /// <summary>
    /// SurveyData entity types live under Evsano.Data, not Evsano.Model. Only the interface
    /// itself sits in the Model namespace.
    /// </summary>
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
        IRepository<Evsano.Data.SurveyDataModel.Historic> Historics { get; }
        IRepository<Evsano.Data.SurveyDataModel.ImportHistory> ImportHistories { get; }
        IRepository<Evsano.Data.SurveyDataModel.Installation> Installations { get; }
        IRepository<Evsano.Data.SurveyDataModel.Quota> Quotas { get; }
        IRepository<Evsano.Data.SurveyDataModel.Respondent> Respondents { get; }
        IRepository<Evsano.Data.SurveyDataModel.RespondentBlockMatrix> RespondentBlockMatrices { get; }
        /// <summary>
        /// Response here is Evsano.Data.SurveyDataModel.Response. It is a different type from the
        /// Response_Response type and from this interface's enclosing Response namespace.
        /// </summary>
        IRepository<Evsano.Data.SurveyDataModel.Response> Responses { get; }
        IRepository<Evsano.Data.SurveyDataModel.ResponseModifLog> ResponseModifLogs { get; }
        IRepository<Evsano.Data.SurveyDataModel.RespondentActivitySummary> RespondentActivitySummaries { get; }
        IRepository<Evsano.Data.SurveyDataModel.CaseAssignmentRule> CaseAssignmentRules { get; }
        IRepository<Evsano.Data.SurveyDataModel.UserQuota> UserQuotas { get; }
        /// <summary>
        /// The TextAnalytics repositories share this context, so a document and its sentences,
        /// phrases, topics and scores can be saved together.
        /// </summary>
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsDocument> TextAnalyticsDocuments { get; }
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsKeyPhrase> TextAnalyticsKeyPhrases { get; }
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsScore> TextAnalyticsScores { get; }
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsSentence> TextAnalyticsSentences { get; }
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsTopic> TextAnalyticsTopics { get; }
        IRepository<Evsano.Data.SurveyDataModel.TextAnalyticsVendorLog> TextAnalyticsVendorLogs { get; }
        IRepository<Evsano.Data.SurveyDataModel.RespondentCATI> RespondentCATIs { get; }
    }
}
