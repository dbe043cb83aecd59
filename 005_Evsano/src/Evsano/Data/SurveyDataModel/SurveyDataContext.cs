/*
 * Entity Framework object context for the survey database, through which the survey entities are
 * queried and changed. Each constructor gets its connection a different way: a named configuration
 * entry, a given connection string, or an existing EntityConnection. All three pass the same
 * container name and turn on lazy loading. Each entity set is exposed as an ObjectSet that is
 * created on first access and then cached in a private field for the life of this context
 * instance. Because every set belongs to the same context, entities read or added through any of
 * them are tracked together until changes are saved.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System.Data.Objects;
    using System.Data.EntityClient;

    public class SurveyDataContext : ObjectContext
    {
        /// <summary>
        /// The "name=" form makes EntityClient look up a connection string entry with this name in
        /// the application configuration, rather than treating the text as a connection string.
        /// </summary>
        public const string ConnectionString = "name=SurveyDataContext";
        /// <summary>
        /// Must match the entity container in the model, since CreateObjectSet resolves each set
        /// name such as "Responses" inside this container.
        /// </summary>
        public const string ContainerName = "SurveyDataContext";
    
        #region Constructors
    
        /// <summary>
        /// Fails at construction if the configuration has no entry named SurveyDataContext.
        /// </summary>
        public SurveyDataContext()
            : base(ConnectionString, ContainerName)
        {
            // With lazy loading on, virtual navigation properties such as Response.Respondent can
            // be filled on first read, but only while this context is still open.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Takes either a full entity connection string or another "name=" entry, so a caller can
        /// point the same model at a different database.
        /// </summary>
        public SurveyDataContext(string connectionString)
            : base(connectionString, ContainerName)
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Uses a connection built by the caller, for example one shared with other code, instead
        /// of creating one from a string.
        /// </summary>
        public SurveyDataContext(EntityConnection connection)
            : base(connection, ContainerName)
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        #endregion
    
        #region ObjectSet Properties
    
        public ObjectSet<Historic> Historics
        {
            // The ?? creates the set on first read and returns the cached instance on every later
            // read. Each new context builds its own sets, so sets from different contexts are not
            // interchangeable.
            get { return _historics  ?? (_historics = CreateObjectSet<Historic>("Historics")); }
        }

    	public ObjectSet<ImportHistory> ImportHistories
        {
            // Same cache-on-first-access pattern; the string passed to CreateObjectSet must match
            // the entity set name in the model, or creation fails the first time the property is
            // read.
            get { return _importHistories  ?? (_importHistories = CreateObjectSet<ImportHistory>("ImportHistories")); }
        }
        private ObjectSet<ImportHistory> _importHistories;
    
        public ObjectSet<Installation> Installations
        {
            get { return _installations  ?? (_installations = CreateObjectSet<Installation>("Installations")); }
        }
        private ObjectSet<Installation> _installations;

    	public ObjectSet<Quota> Quotas
        {
            get { return _quotas  ?? (_quotas = CreateObjectSet<Quota>("Quotas")); }
        }

    	public ObjectSet<Respondent> Respondents
        {
            // Respondent entities read from this set are what Response.Respondent links to, and
            // the fixup in Response keeps their Responses collections in step.
            get { return _respondents  ?? (_respondents = CreateObjectSet<Respondent>("Respondents")); }
        }
    
        public ObjectSet<RespondentBlockMatrix> RespondentBlockMatrices
        {
            get { return _respondentBlockMatrices  ?? (_respondentBlockMatrices = CreateObjectSet<RespondentBlockMatrix>("RespondentBlockMatrices")); }
        }
        private ObjectSet<RespondentBlockMatrix> _respondentBlockMatrices;
    
        public ObjectSet<Response> Responses
        {
            // Responses added here through the Respondent link are attached to this same context,
            // so one save writes both sides.
            get { return _responses  ?? (_responses = CreateObjectSet<Response>("Responses")); }
        }

    	public ObjectSet<ResponseModifLog> ResponseModifLogs
        {
            get { return _responseModifLogs  ?? (_responseModifLogs = CreateObjectSet<ResponseModifLog>("ResponseModifLogs")); }
        }

    	public ObjectSet<RespondentActivitySummary> RespondentActivitySummaries
        {
            get { return _respondentActivitySummaries  ?? (_respondentActivitySummaries = CreateObjectSet<RespondentActivitySummary>("RespondentActivitySummaries")); }
        }

        public ObjectSet<CaseAssignmentRule> CaseAssignmentRules
        {
            get { return _caseAssignmentRules ?? (_caseAssignmentRules = CreateObjectSet<CaseAssignmentRule>("CaseAssignmentRules")); }
        }

        public ObjectSet<UserQuota> UserQuotas
        {
            get { return _userQuotas ?? (_userQuotas = CreateObjectSet<UserQuota>("UserQuotas")); }
        }
        /// <summary>
        /// The TextAnalytics sets that follow all use the same lazy creation, one cached field
        /// each.
        /// </summary>
        public ObjectSet<TextAnalyticsDocument> TextAnalyticsDocuments
        {
            get { return _textAnalyticsDocuments ?? (_textAnalyticsDocuments = CreateObjectSet<TextAnalyticsDocument>("TextAnalyticsDocuments")); }
        }

        public ObjectSet<TextAnalyticsKeyPhrase> TextAnalyticsKeyPhrases
        {
            get { return _textAnalyticsKeyPhrases ?? (_textAnalyticsKeyPhrases = CreateObjectSet<TextAnalyticsKeyPhrase>("TextAnalyticsKeyPhrases")); }
        }

        public ObjectSet<TextAnalyticsScore> TextAnalyticsScores
        {
            get { return _textAnalyticsScores ?? (_textAnalyticsScores = CreateObjectSet<TextAnalyticsScore>("TextAnalyticsScores")); }
        }

        public ObjectSet<TextAnalyticsSentence> TextAnalyticsSentences
        {
            get { return _textAnalyticsSentences ?? (_textAnalyticsSentences = CreateObjectSet<TextAnalyticsSentence>("TextAnalyticsSentences")); }
        }

        public ObjectSet<TextAnalyticsTopic> TextAnalyticsTopics
        {
            get { return _textAnalyticsTopics ?? (_textAnalyticsTopics = CreateObjectSet<TextAnalyticsTopic>("TextAnalyticsTopics")); }
        }

        public ObjectSet<TextAnalyticsVendorLog> TextAnalyticsVendorLogs
        {
            get { return _textAnalyticsVendorLogs ?? (_textAnalyticsVendorLogs = CreateObjectSet<TextAnalyticsVendorLog>("TextAnalyticsVendorLogs")); }
        }

        #endregion

        /// <summary>
        /// These backing fields stay null until their matching property is first read, and are then
        /// reused for as long as this context lives.
        /// </summary>
        private ObjectSet<Historic> _historics;
    	private ObjectSet<Quota> _quotas;
    	private ObjectSet<Respondent> _respondents;
    	private ObjectSet<Response> _responses;
        private ObjectSet<ResponseModifLog> _responseModifLogs;
        private ObjectSet<RespondentActivitySummary> _respondentActivitySummaries;
        private ObjectSet<CaseAssignmentRule> _caseAssignmentRules;
        private ObjectSet<UserQuota> _userQuotas;
        private ObjectSet<TextAnalyticsDocument> _textAnalyticsDocuments;
        private ObjectSet<TextAnalyticsKeyPhrase> _textAnalyticsKeyPhrases;
        private ObjectSet<TextAnalyticsScore> _textAnalyticsScores;
        private ObjectSet<TextAnalyticsSentence> _textAnalyticsSentences;
        private ObjectSet<TextAnalyticsTopic> _textAnalyticsTopics;
        private ObjectSet<TextAnalyticsVendorLog> _textAnalyticsVendorLogs;
        private ObjectSet<RespondentCATI> _respondentCATIs;

        /// <summary>
        /// Its backing field is declared just above, with the other cached sets.
        /// </summary>
        public ObjectSet<RespondentCATI> RespondentCATIs
        {
            get { return _respondentCATIs ?? (_respondentCATIs = CreateObjectSet<RespondentCATI>("RespondentCATIs")); }
        }
    }
}
