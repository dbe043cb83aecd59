/*
 * Gives the survey-data side a unit of work whose Entity Framework metadata is rewritten at run
 * time, so one model can address tables in a schema the caller chooses. GetEntityConnection loads
 * the embedded SSDL and replaces the Schema attribute of each EntitySet under an EntityContainer
 * with the schema field, unless the attribute is "dbo". It then passes the edited SSDL, with the
 * unchanged CSDL and MSL, to CreateWorkspace, and puts the resulting MetadataWorkspace over a
 * plain SqlConnection. CreateContext wraps that connection in a SurveyDataContext. The
 * three-argument constructor therefore sets schema and connectionString before it reads Context,
 * then builds the eighteen repositories that the properties cast back out.
 */
namespace Evsano.Model.SurveyData
{
    using System;
    using System.Collections.Generic;
    using Evsano.Data.SurveyDataModel;
    using Evsano.Model;
    using System.Data.EntityClient;
    using System.Data.SqlClient;
    using System.Data.Objects;
    using System.Data;
    using System.Xml;
    using System.Xml.XPath;
    using System.Data.Metadata.Edm;
    using System.Data.Mapping;
    using System.Reflection;
    using System.Linq;

    /// <summary>
    ///   Entity Framework implementation of IUnitOfWork.
    /// </summary>
    public class EFUnitOfWork : Evsano.Model.EFUnitOfWork, IUnitOfWork
	{		
		
        /// <summary>
        /// Untyped, like the fields of the reporting unit of work; CreateRepositories fills all
        /// eighteen, and each property casts its own field back to IRepository&lt;T&gt;.
        /// </summary>
        private IRepository _historics;
		private IRepository _importHistories;
		private IRepository _installations;
		private IRepository _quotas;
		private IRepository _respondents;
        private IRepository _respondentBlockMatrices;
        private IRepository _responses;
        private IRepository _responseModifLogs;
        private IRepository _respondentActivitySummaries;
        private IRepository _caseAssignmentRules;
        private IRepository _userQuotas;
        private IRepository _textAnalyticsDocuments;
        private IRepository _textAnalyticsKeyPhrases;
        private IRepository _textAnalyticsScores;
        private IRepository _textAnalyticsSentences;
        private IRepository _textAnalyticsTopics;
        private IRepository _textAnalyticsVendorLogs;
        private IRepository _respondentCATIs;


        /// <summary>
        /// Schema is treated as an attribute on the UnitOfWork and not a repository.
        /// </summary>
        string schema;

        /// <summary>
        /// Runs the base type's parameterless constructor first, then sets the schema, connection
        /// string and timeout itself and calls CreateRepositories explicitly.
        /// </summary>
        public EFUnitOfWork(string connectionString, string schema, int? commandTimeout)
		{
            // Both fields are assigned before Context is first read, because CreateContext builds
            // its connection from them through GetEntityConnection.
            this.schema = schema;
            this.connectionString = connectionString;
            // A null timeout leaves the context's timeout as it is; a value is applied only when
            // one is given.
            if (commandTimeout.HasValue) { Context.CommandTimeout = commandTimeout.Value; }
            CreateRepositories();
		}

        protected override System.Data.Objects.ObjectContext CreateContext()
        {
            // The context is given a ready EntityConnection with its own metadata workspace rather
            // than a connection string, which lets each instance use a different schema.
            return new SurveyDataContext(GetEntityConnection());
        }

        /// <summary>
        /// Entity Framework connection for specific schema.
        /// </summary>
        /// <returns>Returns EntityConnection object used for specific schema.</returns>
        private EntityConnection GetEntityConnection()
        {
            // Resources come from the assembly that defines the runtime type, so a subclass
            // declared in another assembly would need to embed the same three SurveyData
            // resources.
            Assembly currentAssemely = Assembly.GetAssembly(this.GetType());
            // Build the Storage Schema Definition Language.
            XmlDocument ssdl = new XmlDocument();
            ssdl.Load(currentAssemely.GetManifestResourceStream("SurveyData.SurveyDataModel.ssdl"));

            // Pairs each child of the SSDL root with each of its own children and keeps EntitySet
            // elements directly under an EntityContainer element. XmlNode.Name includes any
            // namespace prefix, so a prefixed element would not match. The query is lazy and runs
            // in the loop below.
            var curdoc = ssdl.DocumentElement.ChildNodes
                .Cast<XmlNode>()
                .SelectMany(entityContainer => entityContainer.Cast<XmlNode>()
                , (entityContainer, entitySet) => new
                {
                    entityContainer = entityContainer,
                    entitySet = entitySet
                })
                .Where(a => a.entityContainer.Name == "EntityContainer" && a.entitySet.Name == "EntitySet")
                .Select(a => a.entitySet);
            foreach (var item in curdoc)
            {
                XmlElement xmlEn = item as XmlElement;
                if (xmlEn != null)
                {
                    // Each selected EntitySet must carry a Schema attribute, because
                    // GetAttributeNode returns null for a missing one and the .Value access then
                    // throws. Sets in dbo keep their schema; any other is redirected. For example,
                    // Schema="tmpl" becomes Schema="wave2" when this unit of work was built with
                    // schema "wave2".
                    if (xmlEn.GetAttributeNode("Schema").Value != "dbo")
                    {
                        xmlEn.GetAttributeNode("Schema").Value = this.schema;
                    }
                }
            }

            // Only the SSDL is edited: it is passed as a reader over the in-memory document, while
            // the CSDL and MSL are read straight from their resources. The store side is a plain
            // SqlConnection, so connectionString here must be a SQL Server connection string, not
            // an entity one.
            return new EntityConnection(
                CreateWorkspace(
                new XmlTextReader(currentAssemely.GetManifestResourceStream("SurveyData.SurveyDataModel.csdl"))
                , ssdl.CreateNavigator().ReadSubtree()
                , new XmlTextReader(currentAssemely.GetManifestResourceStream("SurveyData.SurveyDataModel.msl"))), new SqlConnection(this.connectionString));
        }

        /// <summary>
        /// Create a EntityContainerMapping using the specified conceptual, storage and relational schemas.
        /// </summary>
        /// <param name="conceptualReader">The XmlReader that contains the conceptual schema in its CSDL format.</param>
        /// <param name="storageReader">The XmlReader that contains the storage schema in its SSDL format.</param>
        /// <param name="mappingReader">The XmlReader that contains the mapping schema in its MSL format.</param>
        /// <returns>The EntityContainerMapping using the specified conceptual, storage and relational schemas.</returns>
        private static MetadataWorkspace CreateWorkspace(XmlReader conceptualReader, XmlReader storageReader, XmlReader mappingReader)
        {
            // The conceptual and storage collections are built first because the mapping
            // collection's constructor takes both and maps the MSL between them.
            EdmItemCollection edmItemCollection = new EdmItemCollection(new [] { conceptualReader });
            StoreItemCollection storeItemCollection = new StoreItemCollection(new [] { storageReader });
            StorageMappingItemCollection storageMappingItemCollection = new StorageMappingItemCollection(edmItemCollection, storeItemCollection, new [] { mappingReader });

            MetadataWorkspace metadataWorkspace = new MetadataWorkspace();
            // All three collections are registered so the workspace can resolve conceptual types,
            // store tables and the mapping between them when the connection is used.
            metadataWorkspace.RegisterItemCollection(edmItemCollection);
            metadataWorkspace.RegisterItemCollection(storeItemCollection);
            metadataWorkspace.RegisterItemCollection(storageMappingItemCollection);
            return metadataWorkspace;
        }

        /// <summary>
        /// Leaves schema null and does not call CreateRepositories itself, relying on the
        /// single-argument base constructor instead.
        /// </summary>
        public EFUnitOfWork(string connectionString)
            : base(connectionString)
        { }

        protected override void CreateRepositories()
        {
            // Replaced before the calls below; the capacity of 18 equals the number of
            // CreateRepository calls that follow.
            this.repositories = new System.Collections.Generic.Dictionary<Type, IRepository>(18);

            this._historics = this.CreateRepository<Historic>();
            this._importHistories = this.CreateRepository<ImportHistory>();
            this._installations = this.CreateRepository<Installation>();
            this._quotas = this.CreateRepository<Quota>();
            this._respondents = this.CreateRepository<Respondent>();
            this._respondentBlockMatrices = this.CreateRepository<RespondentBlockMatrix>();
            this._responses = this.CreateRepository<Response>();
            this._responseModifLogs = this.CreateRepository<ResponseModifLog>();
            this._respondentActivitySummaries = this.CreateRepository<RespondentActivitySummary>();
            this._caseAssignmentRules = this.CreateRepository<CaseAssignmentRule>();
            this._userQuotas = this.CreateRepository<UserQuota>();
            this._textAnalyticsDocuments = this.CreateRepository<TextAnalyticsDocument>();
            this._textAnalyticsKeyPhrases = this.CreateRepository<TextAnalyticsKeyPhrase>();
            this._textAnalyticsScores = this.CreateRepository<TextAnalyticsScore>();
            this._textAnalyticsSentences = this.CreateRepository<TextAnalyticsSentence>();
            this._textAnalyticsTopics = this.CreateRepository<TextAnalyticsTopic>();
            this._textAnalyticsVendorLogs = this.CreateRepository<TextAnalyticsVendorLog>();
            this._respondentCATIs = this.CreateRepository<RespondentCATI>();
        }
        
		/// <summary>
		/// The cast returns null until CreateRepositories has assigned the field, and throws
		/// InvalidCastException if the stored object is not an IRepository&lt;Historic&gt;. Every
		/// property below follows the same pattern.
		/// </summary>
		public IRepository<Historic> Historics
		{
			get { return (IRepository<Historic>)_historics; }
		}




		public IRepository<ImportHistory> ImportHistories
		{
			get { return (IRepository<ImportHistory>)_importHistories; }
		}




		public IRepository<Installation> Installations
		{
			get { return (IRepository<Installation>)_installations; }
		}




		public IRepository<Quota> Quotas
		{
			get { return (IRepository<Quota>)_quotas; }
		}




		public IRepository<Respondent> Respondents
		{
			get { return (IRepository<Respondent>)_respondents; }
		}

        public IRepository<RespondentBlockMatrix> RespondentBlockMatrices
        {
            get { return (IRepository<RespondentBlockMatrix>)_respondentBlockMatrices; }
        }

        public IRepository<Response> Responses
        {
            get { return (IRepository<Response>)_responses; }
        }

        public IRepository<ResponseModifLog> ResponseModifLogs
        {
            get { return (IRepository<ResponseModifLog>)_responseModifLogs; }
        }

        public IRepository<RespondentActivitySummary> RespondentActivitySummaries
        {
            get { return (IRepository<RespondentActivitySummary>)_respondentActivitySummaries; }
        }

        public IRepository<CaseAssignmentRule> CaseAssignmentRules
        {
            get { return (IRepository<CaseAssignmentRule>)_caseAssignmentRules; }
        }

        public IRepository<UserQuota> UserQuotas
        {
            get { return (IRepository<UserQuota>)_userQuotas; }
        }

        public IRepository<TextAnalyticsDocument> TextAnalyticsDocuments
        {
            get { return (IRepository<TextAnalyticsDocument>)_textAnalyticsDocuments; }
        }

        public IRepository<TextAnalyticsKeyPhrase> TextAnalyticsKeyPhrases
        {
            get { return (IRepository<TextAnalyticsKeyPhrase>)_textAnalyticsKeyPhrases; }
        }

        public IRepository<TextAnalyticsScore> TextAnalyticsScores
        {
            get { return (IRepository<TextAnalyticsScore>)_textAnalyticsScores; }
        }

        public IRepository<TextAnalyticsSentence> TextAnalyticsSentences
        {
            get { return (IRepository<TextAnalyticsSentence>)_textAnalyticsSentences; }
        }

        public IRepository<TextAnalyticsTopic> TextAnalyticsTopics
        {
            get { return (IRepository<TextAnalyticsTopic>)_textAnalyticsTopics; }
        }

        public IRepository<TextAnalyticsVendorLog> TextAnalyticsVendorLogs
        {
            get { return (IRepository<TextAnalyticsVendorLog>)_textAnalyticsVendorLogs; }
        }


        /// <summary>
        /// Last of the eighteen typed views; a new entity type needs a field, a CreateRepository
        /// call and a property like this one.
        /// </summary>
        public IRepository<RespondentCATI> RespondentCATIs
        {
            get { return (IRepository<RespondentCATI>)_respondentCATIs; }
        }

        
    }
}
