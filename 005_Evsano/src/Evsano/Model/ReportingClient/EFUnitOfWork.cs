/*
 * Gives the reporting client a unit of work that opens a SQL Server context from the
 * ReportingClient model resources and exposes one typed repository per reporting entity.
 * CreateContext wraps the inherited connection string in an entity connection string and applies
 * the stored command timeout, so a timeout set before the context exists still takes effect.
 * Setting CommandTimeout later also updates a context that already exists. CreateRepositories
 * fills eighteen untyped fields, and the public properties cast them back to their generic types.
 * DetachEntities removes tracked entities from the context by type name, keeping any types the
 * caller excludes.
 */
namespace Evsano.Model.ReportingClient
{
    using System;
    using System.Collections.Generic;
    using Lorvelin.Model.ClientReportingDatabase;
    using Evsano.Model;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data;

    /// <summary>
    ///   Entity Framework implementation of IUnitOfWork.
    /// </summary>
    public class EFUnitOfWork : Evsano.Model.EFUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// Kept here as well as on the context so CreateContext can apply a value set before the
        /// context was built; null leaves the provider's default timeout in place.
        /// </summary>
        private int? commandTimeout = null;

        /// <summary>
        /// Stored untyped so CreateRepositories can assign them uniformly; each is cast back to
        /// IRepository&lt;T&gt; by its matching property.
        /// </summary>
        private IRepository _reportChoices;
        private IRepository _reportChoiceTexts;
        private IRepository _reportQuestionnaires;
        private IRepository _reportQuestions;
        private IRepository _reportQuestionTexts;
        private IRepository _reportVariables;
        private IRepository _reportConfigurationFilters;
        private IRepository _reportConfigurations;
        private IRepository _reportSectionConfigurations;
        private IRepository _reportSources;
        private IRepository _reportQuestionnaireLanguages;
        private IRepository _responseFilterConditions;
        private IRepository _reportColumns;
        private IRepository _reportColumnTexts;
        private IRepository _reportRows;
        private IRepository _reportRowTexts;
        private IRepository _reportVariableTexts;
        private IRepository _reportObjectConfigurations;


        public int? CommandTimeout
        {
            get { return commandTimeout; }
            set 
            {
                commandTimeout = value;
                // When Context yields an object, the new value applies to it at once; otherwise
                // CreateContext copies the field when the context is built.
                if (Context != null) Context.CommandTimeout = commandTimeout;
            }
        }

        /// <summary>
        /// Gets all entries for all functional areas aka tables in the database.
        /// </summary>
        private IEnumerable<ObjectStateEntry> GetAllObjectStateEntries()
        {
            // The combined flags select entries in every tracked state, so unchanged entities are
            // returned alongside pending inserts, updates and deletes.
            return Context.ObjectStateManager.GetObjectStateEntries(
                EntityState.Unchanged | EntityState.Added | EntityState.Deleted | EntityState.Modified);
        }

        /// <summary>
        /// Detaches all entities belonging to the specified functional areas.
        /// </summary>
        /// <param name="exclusions">Functional areas whose related entities need not to be detached.</param>
        public void DetachEntities(SortedSet<string> exclusions)
        {
            foreach (var entry in GetAllObjectStateEntries())
            {
                // Matching uses the entity type name, not the entity set name, compared
                // case-sensitively by the set's default comparer. For example, with exclusions
                // {"ReportConfiguration"} a tracked ReportConfiguration stays attached while a
                // tracked ReportChoice is detached, and a detached Added entity is not inserted on
                // the next save. An empty set detaches everything.
                if (!exclusions.Contains(entry.EntitySet.ElementType.Name)) 
                    Context.Detach(entry.Entity);
            }
        }

        /// <summary>
        /// Creates the Context object for the UnitOfWork
        /// </summary>
        /// <returns></returns>
        protected override System.Data.Objects.ObjectContext CreateContext() 
        {
            //One way to set provider specific settings is via the connection string only
            var entityBuilder = new System.Data.EntityClient.EntityConnectionStringBuilder
            {
                // Set the provider name.
                Provider = "System.Data.SqlClient",

                // Set the provider-specific connection string.
                ProviderConnectionString = this.connectionString,

                // Set the Metadata location.
                Metadata = @"res://*/ReportingClient.ReportingClientModel.csdl|res://*/ReportingClient.ReportingClientModel.ssdl|res://*/ReportingClient.ReportingClientModel.msl"
            };

            ReportingClientContext context = new ReportingClientContext(entityBuilder.ToString());
            // Copies the value stored by the CommandTimeout setter, so a timeout chosen before the
            // context existed is not lost.
            context.CommandTimeout = commandTimeout;
            return context;
        }

        /// <summary>
        /// Forwards only the plain provider connection string; CreateContext later reads the
        /// inherited connectionString field and wraps it.
        /// </summary>
        public EFUnitOfWork(string connectionString)
            : base(connectionString)
        { }

        protected override void CreateRepositories()
        {
            // Replaces the map before any repository is made, so anything an earlier call stored
            // in it is dropped. The capacity of 18 equals the number of CreateRepository calls
            // below; a new entity type needs a field, a call here and a property.
            this.repositories = new System.Collections.Generic.Dictionary<Type, IRepository>(18);
            
            this._reportChoices = this.CreateRepository<ReportChoice>();
            this._reportChoiceTexts = this.CreateRepository<ReportChoiceText>();
            this._reportQuestionnaires = this.CreateRepository<ReportQuestionnaire>();
            this._reportQuestions = this.CreateRepository<ReportQuestion>();
            this._reportQuestionTexts = this.CreateRepository<ReportQuestionText>();
            this._reportVariables = this.CreateRepository<ReportVariable>();
            this._reportConfigurationFilters = this.CreateRepository<ReportConfigurationFilter>();
            this._reportConfigurations = this.CreateRepository<ReportConfiguration>();
            this._reportSectionConfigurations = this.CreateRepository<ReportSectionConfiguration>();
            this._reportSources = this.CreateRepository<ReportSource>();
            this._reportQuestionnaireLanguages = this.CreateRepository<ReportQuestionnaireLanguage>();
            this._responseFilterConditions = this.CreateRepository<ResponseFilterCondition>();
            this._reportColumns = this.CreateRepository<ReportColumn>();
            this._reportColumnTexts = this.CreateRepository<ReportColumnText>();
            this._reportRows = this.CreateRepository<ReportRow>();
            this._reportRowTexts = this.CreateRepository<ReportRowText>();
            this._reportVariableTexts = this.CreateRepository<ReportVariableText>();
            this._reportObjectConfigurations = this.CreateRepository<ReportObjectConfiguration>();
        }

        
        /// <summary>
        /// The cast returns null until CreateRepositories has assigned the field. It throws
        /// InvalidCastException if the stored object does not implement
        /// IRepository&lt;ReportChoice&gt;.
        /// </summary>
        public IRepository<ReportChoice> ReportChoices
        {
            get { return (IRepository<ReportChoice>)_reportChoices; }
        }


        public IRepository<ReportChoiceText> ReportChoiceTexts
        {
            get { return (IRepository<ReportChoiceText>)_reportChoiceTexts; }
        }


        public IRepository<ReportQuestionnaire> ReportQuestionnaires
        {
            get { return (IRepository<ReportQuestionnaire>)_reportQuestionnaires; }
        }


        public IRepository<ReportQuestion> ReportQuestions
        {
            get { return (IRepository<ReportQuestion>)_reportQuestions; }
        }


        public IRepository<ReportQuestionText> ReportQuestionTexts
        {
            get { return (IRepository<ReportQuestionText>)_reportQuestionTexts; }
        }


        public IRepository<ReportVariable> ReportVariables
        {
            get { return (IRepository<ReportVariable>)_reportVariables; }
        }

        public IRepository<ReportConfigurationFilter> ReportConfigurationFilters
        {
            get { return (IRepository<ReportConfigurationFilter>)_reportConfigurationFilters; }
        }


        public IRepository<ReportConfiguration> ReportConfigurations
        {
            get { return (IRepository<ReportConfiguration>)_reportConfigurations; }
        }


        public IRepository<ReportSectionConfiguration> ReportSectionConfigurations
        {
            get { return (IRepository<ReportSectionConfiguration>)_reportSectionConfigurations; }
        }


        public IRepository<ReportSource> ReportSources
        {
            get { return (IRepository<ReportSource>)_reportSources; }
        }


        public IRepository<ReportQuestionnaireLanguage> ReportQuestionnaireLanguages
        {
            get { return (IRepository<ReportQuestionnaireLanguage>)_reportQuestionnaireLanguages; }
        }


        public IRepository<ResponseFilterCondition> ResponseFilterConditions
        {
            get { return (IRepository<ResponseFilterCondition>)_responseFilterConditions; }
        }


        public IRepository<ReportColumn> ReportColumns
        {
            get { return (IRepository<ReportColumn>)_reportColumns; }
        }


        public IRepository<ReportColumnText> ReportColumnTexts
        {
            get { return (IRepository<ReportColumnText>)_reportColumnTexts; }
        }


        public IRepository<ReportRow> ReportRows
        {
            get { return (IRepository<ReportRow>)_reportRows; }
        }


        public IRepository<ReportRowText> ReportRowTexts
        {
            get { return (IRepository<ReportRowText>)_reportRowTexts; }
        }


        public IRepository<ReportVariableText> ReportVariableTexts
        {
            get { return (IRepository<ReportVariableText>)_reportVariableTexts; }
        }


        /// <summary>
        /// As with every property here, each call returns the same instance until
        /// CreateRepositories runs again and reassigns the field.
        /// </summary>
        public IRepository<ReportObjectConfiguration> ReportObjectConfigurations
        {
            get { return (IRepository<ReportObjectConfiguration>)_reportObjectConfigurations; }
        }

        
    }
}
