/*
 * Exposes the reporting model to Entity Framework as an ObjectContext with one lazily created
 * ObjectSet per entity type. Every constructor names the same entity container and turns lazy
 * loading on. They differ only in how the connection is given: the named configuration entry, an
 * explicit connection string or an existing EntityConnection. Each set property creates its
 * ObjectSet on first read and returns the cached one afterwards, so all queries and changes
 * through one context instance share the same sets and change tracking.
 */
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

namespace Lorvelin.Model.ClientReportingDatabase
{
    public class ReportingClientContext : ObjectContext
    {
        /// <summary>
        /// Same text as the literal in the parameterless constructor; the constructors do not read
        /// these constants, so a rename must change both places.
        /// </summary>
        public const string ConnectionString = "name=ReportingClientContext";
        public const string ContainerName = "ReportingClientContext";

        #region Constructors
    
        /// <summary>
        /// The "name=" form tells Entity Framework to look up the connection string entry of that
        /// name in the application configuration.
        /// </summary>
        public ReportingClientContext()
            : base("name=ReportingClientContext", "ReportingClientContext")
        {
            // With lazy loading on, reading a navigation property such as ReportVariable.Question
            // can query for the related entity; this relies on the entity properties being virtual
            // so proxies can override them.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// The string may be a full entity connection string or a "name=" reference; the container
        /// name stays fixed either way.
        /// </summary>
        public ReportingClientContext(string connectionString)
            : base(connectionString, "ReportingClientContext")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public ReportingClientContext(EntityConnection connection)
            : base(connection, "ReportingClientContext")
        {
            // The option belongs to this instance's ContextOptions, so each constructor sets it
            // itself.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion
    
        #region ObjectSet Properties
    
        public ObjectSet<ReportChoice> ReportChoices
        {
            // The name passed to CreateObjectSet must match an entity set in the container;
            // because creation is deferred, a mismatch only fails on the first read of this
            // property.
            get { return _reportChoices  ?? (_reportChoices = CreateObjectSet<ReportChoice>("ReportChoices")); }
        }
        /// <summary>
        /// Null until ReportChoices is first read; every set property below follows the same
        /// pattern.
        /// </summary>
        private ObjectSet<ReportChoice> _reportChoices;
    
        public ObjectSet<ReportChoiceText> ReportChoiceTexts
        {
            get { return _reportChoiceTexts  ?? (_reportChoiceTexts = CreateObjectSet<ReportChoiceText>("ReportChoiceTexts")); }
        }
        private ObjectSet<ReportChoiceText> _reportChoiceTexts;
    
        public ObjectSet<ReportQuestionnaire> ReportQuestionnaires
        {
            get { return _reportQuestionnaires  ?? (_reportQuestionnaires = CreateObjectSet<ReportQuestionnaire>("ReportQuestionnaires")); }
        }
        private ObjectSet<ReportQuestionnaire> _reportQuestionnaires;
    
        public ObjectSet<ReportQuestion> ReportQuestions
        {
            get { return _reportQuestions  ?? (_reportQuestions = CreateObjectSet<ReportQuestion>("ReportQuestions")); }
        }
        private ObjectSet<ReportQuestion> _reportQuestions;
    
        public ObjectSet<ReportQuestionText> ReportQuestionTexts
        {
            get { return _reportQuestionTexts  ?? (_reportQuestionTexts = CreateObjectSet<ReportQuestionText>("ReportQuestionTexts")); }
        }
        private ObjectSet<ReportQuestionText> _reportQuestionTexts;
    
        public ObjectSet<ReportVariable> ReportVariables
        {
            get { return _reportVariables  ?? (_reportVariables = CreateObjectSet<ReportVariable>("ReportVariables")); }
        }
        private ObjectSet<ReportVariable> _reportVariables;
    
        public ObjectSet<ReportConfigurationFilter> ReportConfigurationFilters
        {
            get { return _reportConfigurationFilters  ?? (_reportConfigurationFilters = CreateObjectSet<ReportConfigurationFilter>("ReportConfigurationFilters")); }
        }
        private ObjectSet<ReportConfigurationFilter> _reportConfigurationFilters;
    
        public ObjectSet<ReportConfiguration> ReportConfigurations
        {
            get { return _reportConfigurations  ?? (_reportConfigurations = CreateObjectSet<ReportConfiguration>("ReportConfigurations")); }
        }
        private ObjectSet<ReportConfiguration> _reportConfigurations;
    
        public ObjectSet<ReportSectionConfiguration> ReportSectionConfigurations
        {
            get { return _reportSectionConfigurations  ?? (_reportSectionConfigurations = CreateObjectSet<ReportSectionConfiguration>("ReportSectionConfigurations")); }
        }
        private ObjectSet<ReportSectionConfiguration> _reportSectionConfigurations;
    
        public ObjectSet<ReportSource> ReportSources
        {
            get { return _reportSources  ?? (_reportSources = CreateObjectSet<ReportSource>("ReportSources")); }
        }
        private ObjectSet<ReportSource> _reportSources;
    
        public ObjectSet<ReportQuestionnaireLanguage> ReportQuestionnaireLanguages
        {
            get { return _reportQuestionnaireLanguages  ?? (_reportQuestionnaireLanguages = CreateObjectSet<ReportQuestionnaireLanguage>("ReportQuestionnaireLanguages")); }
        }
        private ObjectSet<ReportQuestionnaireLanguage> _reportQuestionnaireLanguages;
    
        public ObjectSet<ResponseFilterCondition> ResponseFilterConditions
        {
            get { return _responseFilterConditions  ?? (_responseFilterConditions = CreateObjectSet<ResponseFilterCondition>("ResponseFilterConditions")); }
        }
        private ObjectSet<ResponseFilterCondition> _responseFilterConditions;
    
        public ObjectSet<ReportColumn> ReportColumns
        {
            get { return _reportColumns  ?? (_reportColumns = CreateObjectSet<ReportColumn>("ReportColumns")); }
        }
        private ObjectSet<ReportColumn> _reportColumns;
    
        public ObjectSet<ReportColumnText> ReportColumnTexts
        {
            get { return _reportColumnTexts  ?? (_reportColumnTexts = CreateObjectSet<ReportColumnText>("ReportColumnTexts")); }
        }
        private ObjectSet<ReportColumnText> _reportColumnTexts;
    
        public ObjectSet<ReportRow> ReportRows
        {
            get { return _reportRows  ?? (_reportRows = CreateObjectSet<ReportRow>("ReportRows")); }
        }
        private ObjectSet<ReportRow> _reportRows;
    
        public ObjectSet<ReportRowText> ReportRowTexts
        {
            get { return _reportRowTexts  ?? (_reportRowTexts = CreateObjectSet<ReportRowText>("ReportRowTexts")); }
        }
        private ObjectSet<ReportRowText> _reportRowTexts;
    
        /// <summary>
        /// Texts of variables are exposed as their own set, so they can be queried without going
        /// through ReportVariables.
        /// </summary>
        public ObjectSet<ReportVariableText> ReportVariableTexts
        {
            get { return _reportVariableTexts  ?? (_reportVariableTexts = CreateObjectSet<ReportVariableText>("ReportVariableTexts")); }
        }
        private ObjectSet<ReportVariableText> _reportVariableTexts;
    
        public ObjectSet<ReportObjectConfiguration> ReportObjectConfigurations
        {
            get { return _reportObjectConfigurations  ?? (_reportObjectConfigurations = CreateObjectSet<ReportObjectConfiguration>("ReportObjectConfigurations")); }
        }
        private ObjectSet<ReportObjectConfiguration> _reportObjectConfigurations;

        #endregion
    }
}
