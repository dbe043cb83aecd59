/*
 * Keeps an in-memory graph of reporting entities, with one repository for each entity type:
 * questionnaires, questions, variables, choices, rows, columns, their texts and report
 * configurations. The constructor creates each repository through the base class, the read-only
 * properties hand those same instances to callers, and RefreshRepositories passes each one to
 * RefreshRepository. When an entity is added, the EntityAddedToRepository override also pulls the
 * entity's related objects into the repositories. It then subscribes to the entity's child
 * collections so that later edits to them reach InMemoryUnitOfWork_CollectionChanged. On removal,
 * EntityRemovedFromRepository drops those subscriptions and removes the owned child collections,
 * cascading downward only.
 */
using Lorvelin.Model.ClientReportingDatabase;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Evsano.Model.ReportingClient
{
    /// <summary>
    /// Adds the reporting-specific repositories and cascade rules on top of the shared in-memory
    /// behaviour of the base class, and satisfies IUnitOfWork through the read-only repository
    /// properties below.
    /// </summary>
    public class InMemoryUnitOfWork : Evsano.Model.InMemoryUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// One repository per entity type, assigned once in the constructor and never reassigned in
        /// this class, so each property always returns the instance created there.
        /// </summary>
        private IRepository<ReportChoice> _reportChoices;
        private IRepository<ReportChoiceText> _reportChoiceTexts;
        private IRepository<ReportQuestionnaire> _reportQuestionnaires;
        private IRepository<ReportQuestion> _reportQuestions;
        private IRepository<ReportQuestionText> _reportQuestionTexts;
        private IRepository<ReportVariable> _reportVariables;
        private IRepository<ReportConfigurationFilter> _reportConfigurationFilters;
        private IRepository<ReportConfiguration> _reportConfigurations;
        private IRepository<ReportSectionConfiguration> _reportSectionConfigurations;
        private IRepository<ReportSource> _reportSources;
        private IRepository<ReportQuestionnaireLanguage> _reportQuestionnaireLanguages;
        private IRepository<ResponseFilterCondition> _responseFilterConditions;
        private IRepository<ReportColumn> _reportColumns;
        private IRepository<ReportColumnText> _reportColumnTexts;
        private IRepository<ReportRow> _reportRows;
        private IRepository<ReportRowText> _reportRowTexts;
        private IRepository<ReportVariableText> _reportVariableTexts;
        private IRepository<ReportObjectConfiguration> _reportObjectConfigurations;

        /// <summary>
        /// The base constructor runs before this body, so CreateRepository can rely on any state
        /// the base sets up. Every field is assigned here, before any property can be read. A new
        /// entity type needs a field, a line here, a line in RefreshRepositories and a property, or
        /// it is left out of one of those paths.
        /// </summary>
        public InMemoryUnitOfWork() : base()
        {
            _reportChoices = CreateRepository<ReportChoice>();
            _reportChoiceTexts = CreateRepository<ReportChoiceText>();
            _reportQuestionnaires = CreateRepository<ReportQuestionnaire>();
            _reportQuestions = CreateRepository<ReportQuestion>();
            _reportQuestionTexts = CreateRepository<ReportQuestionText>();
            _reportVariables = CreateRepository<ReportVariable>();
            _reportConfigurationFilters = CreateRepository<ReportConfigurationFilter>();
            _reportConfigurations = CreateRepository<ReportConfiguration>();
            _reportSectionConfigurations = CreateRepository<ReportSectionConfiguration>();
            _reportSources = CreateRepository<ReportSource>();
            _reportQuestionnaireLanguages = CreateRepository<ReportQuestionnaireLanguage>();
            _responseFilterConditions = CreateRepository<ResponseFilterCondition>();
            _reportColumns = CreateRepository<ReportColumn>();
            _reportColumnTexts = CreateRepository<ReportColumnText>();
            _reportRows = CreateRepository<ReportRow>();
            _reportRowTexts = CreateRepository<ReportRowText>();
            _reportVariableTexts = CreateRepository<ReportVariableText>();
            _reportObjectConfigurations = CreateRepository<ReportObjectConfiguration>();
        }

        /// <summary>
        /// Refreshes each repository in turn. The list is explicit, so a repository created in the
        /// constructor but not named here is silently skipped on refresh.
        /// </summary>
        protected override void RefreshRepositories()
        {
            RefreshRepository(_reportChoices);
            RefreshRepository(_reportChoiceTexts);
            RefreshRepository(_reportQuestionnaires);
            RefreshRepository(_reportQuestions);
            RefreshRepository(_reportQuestionTexts);
            RefreshRepository(_reportVariables);
            RefreshRepository(_reportConfigurationFilters);
            RefreshRepository(_reportConfigurations);
            RefreshRepository(_reportSectionConfigurations);
            RefreshRepository(_reportSources);
            RefreshRepository(_reportQuestionnaireLanguages);
            RefreshRepository(_responseFilterConditions);
            RefreshRepository(_reportColumns);
            RefreshRepository(_reportColumnTexts);
            RefreshRepository(_reportRows);
            RefreshRepository(_reportRowTexts);
            RefreshRepository(_reportVariableTexts);
            RefreshRepository(_reportObjectConfigurations);
        }

        /// <summary>
        /// Each property returns the shared repository instance rather than a copy, and there is no
        /// setter, so every caller reads and writes the same in-memory set.
        /// </summary>
        public IRepository<ReportChoice> ReportChoices
        {
            get 
            {
                return _reportChoices;
            }
        }

        public IRepository<ReportChoiceText> ReportChoiceTexts
        {
            get 
            {
                return _reportChoiceTexts;
            }
        }

        public IRepository<ReportQuestionnaire> ReportQuestionnaires
        {
            get 
            {
                return _reportQuestionnaires;
            }
        }

        public IRepository<ReportQuestion> ReportQuestions
        {
            get 
            {
                return _reportQuestions;
            }
        }

        public IRepository<ReportQuestionText> ReportQuestionTexts
        {
            get 
            {
                return _reportQuestionTexts;
            }
        }

        public IRepository<ReportVariable> ReportVariables
        {
            get 
            {
                return _reportVariables;
            }
        }

        public IRepository<ReportConfigurationFilter> ReportConfigurationFilters
        {
            get 
            {
                return _reportConfigurationFilters;
            }
        }

        public IRepository<ReportConfiguration> ReportConfigurations
        {
            get 
            {
                return _reportConfigurations;
            }
        }

        public IRepository<ReportSectionConfiguration> ReportSectionConfigurations
        {
            get 
            {
                return _reportSectionConfigurations;
            }
        }

        public IRepository<ReportSource> ReportSources
        {
            get 
            {
                return _reportSources;
            }
        }

        public IRepository<ReportQuestionnaireLanguage> ReportQuestionnaireLanguages
        {
            get 
            {
                return _reportQuestionnaireLanguages;
            }
        }

        public IRepository<ResponseFilterCondition> ResponseFilterConditions
        {
            get 
            {
                return _responseFilterConditions;
            }
        }

        public IRepository<ReportColumn> ReportColumns
        {
            get 
            {
                return _reportColumns;
            }
        }

        public IRepository<ReportColumnText> ReportColumnTexts
        {
            get 
            {
                return _reportColumnTexts;
            }
        }

        public IRepository<ReportRow> ReportRows
        {
            get 
            {
                return _reportRows;
            }
        }

        public IRepository<ReportRowText> ReportRowTexts
        {
            get 
            {
                return _reportRowTexts;
            }
        }

        public IRepository<ReportVariableText> ReportVariableTexts
        {
            get 
            {
                return _reportVariableTexts;
            }
        }

        public IRepository<ReportObjectConfiguration> ReportObjectConfigurations
        {
            get 
            {
                return _reportObjectConfigurations;
            }
        }

        /// <summary>
        /// Cascades an add across the object graph. It passes single references to
        /// AddEntityToRepository and collections to AddEntitiesToRepository. It then subscribes
        /// InMemoryUnitOfWork_CollectionChanged to each child collection, so entities added to or
        /// removed from it later are seen without calling this method again.
        /// </summary>
        protected override void EntityAddedToRepository(IRepository repository, object entity)
        {
            // Only the first matching branch runs. The ReportSource branch is empty, so adding a
            // source brings in nothing else, and a type that matches no branch is stored without
            // any cascade.
            if (entity is ReportChoice)
            {
                // Each subscription casts the navigation collection to ObservableCollection of its
                // element type. If an entity's collection is any other IEnumerable type at run
                // time, the cast throws InvalidCastException and the rest of the branch is
                // skipped. Existing members are added first, and only changes made afterwards
                // arrive through CollectionChanged.
                AddEntitiesToRepository(((ReportChoice)entity).ChoiceTexts);
                ((ObservableCollection<ReportChoiceText>)((ReportChoice)entity).ChoiceTexts).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // References run both ways: a choice adds its variable, and a variable adds its
                // choices. The traversal therefore revisits entities it has already passed, and
                // whether it stops depends on how AddEntityToRepository handles an entity it
                // already holds.
                AddEntityToRepository(((ReportChoice)entity).Variable);
                AddEntityToRepository(((ReportChoice)entity).Source);
            }
            else if (entity is ReportChoiceText)
            {
                // Text entities only point back to their owner, so adding a lone text pulls in the
                // owner. That owner's branch then brings in the rest of its graph whenever the add
                // reaches this method again.
                AddEntityToRepository(((ReportChoiceText)entity).Choice);
            }
            else if (entity is ReportColumn)
            {
                // A variable can be reached through a column, a row and a question, so the same
                // variable may be offered for adding up to three times from different parents.
                AddEntitiesToRepository(((ReportColumn)entity).Variables);
                ((ObservableCollection<ReportVariable>)((ReportColumn)entity).Variables).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntityToRepository(((ReportColumn)entity).Question);
                AddEntitiesToRepository(((ReportColumn)entity).ColumnTexts);
                ((ObservableCollection<ReportColumnText>)((ReportColumn)entity).ColumnTexts).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportColumnText)
            {
                AddEntityToRepository(((ReportColumnText)entity).Column);
            }
            else if (entity is ReportConfigurationFilter)
            {
                // The filter and its configuration reference each other. The filter adds its
                // configuration here, and the configuration branch adds the filter back through
                // ReportConfigurationFilter.
                AddEntityToRepository(((ReportConfigurationFilter)entity).ReportConfiguration);
                AddEntitiesToRepository(((ReportConfigurationFilter)entity).ResponseFilterConditions);
                ((ObservableCollection<ResponseFilterCondition>)((ReportConfigurationFilter)entity).ResponseFilterConditions).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportConfiguration)
            {
                // A configuration owns two collections, its section configurations and its object
                // configurations, and holds a single filter reference. All three are followed, and
                // both collections are watched for later changes.
                AddEntitiesToRepository(((ReportConfiguration)entity).ReportSectionConfigurations);
                ((ObservableCollection<ReportSectionConfiguration>)((ReportConfiguration)entity).ReportSectionConfigurations).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntityToRepository(((ReportConfiguration)entity).ReportConfigurationFilter);
                AddEntitiesToRepository(((ReportConfiguration)entity).ReportObjectConfigurations);
                ((ObservableCollection<ReportObjectConfiguration>)((ReportConfiguration)entity).ReportObjectConfigurations).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportObjectConfiguration)
            {
                AddEntityToRepository(((ReportObjectConfiguration)entity).ReportConfiguration);
            }
            else if (entity is ReportQuestionnaireLanguage)
            {
                AddEntityToRepository(((ReportQuestionnaireLanguage)entity).Questionnaire);
            }
            else if (entity is ReportQuestionnaire)
            {
                // A questionnaire brings in its questions, its source and its languages. Each
                // language in turn points back to the questionnaire through its own branch.
                AddEntitiesToRepository(((ReportQuestionnaire)entity).Questions);
                ((ObservableCollection<ReportQuestion>)((ReportQuestionnaire)entity).Questions).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntityToRepository(((ReportQuestionnaire)entity).Source);
                AddEntitiesToRepository(((ReportQuestionnaire)entity).Languages);
                ((ObservableCollection<ReportQuestionnaireLanguage>)((ReportQuestionnaire)entity).Languages).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportQuestion)
            {
                // Example: for a question with two texts, one variable, no columns and one row,
                // this branch passes 2, 1, 0 and 1 entities to AddEntitiesToRepository. It passes
                // the questionnaire and the source singly and subscribes to all four collections,
                // including the empty Columns, so a column added later still raises
                // CollectionChanged.
                AddEntityToRepository(((ReportQuestion)entity).Questionnaire);
                AddEntitiesToRepository(((ReportQuestion)entity).QuestionTexts);
                ((ObservableCollection<ReportQuestionText>)((ReportQuestion)entity).QuestionTexts).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntitiesToRepository(((ReportQuestion)entity).Variables);
                ((ObservableCollection<ReportVariable>)((ReportQuestion)entity).Variables).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntityToRepository(((ReportQuestion)entity).Source);
                AddEntitiesToRepository(((ReportQuestion)entity).Columns);
                ((ObservableCollection<ReportColumn>)((ReportQuestion)entity).Columns).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntitiesToRepository(((ReportQuestion)entity).Rows);
                ((ObservableCollection<ReportRow>)((ReportQuestion)entity).Rows).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportQuestionText)
            {
                AddEntityToRepository(((ReportQuestionText)entity).Question);
            }
            else if (entity is ReportRow)
            {
                // A row follows its question upward and its variables and texts downward, the same
                // shape as the column branch apart from the question reference.
                AddEntityToRepository(((ReportRow)entity).Question);
                AddEntitiesToRepository(((ReportRow)entity).Variables);
                ((ObservableCollection<ReportVariable>)((ReportRow)entity).Variables).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntitiesToRepository(((ReportRow)entity).RowTexts);
                ((ObservableCollection<ReportRowText>)((ReportRow)entity).RowTexts).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportRowText)
            {
                AddEntityToRepository(((ReportRowText)entity).Row);
            }
            else if (entity is ReportSectionConfiguration)
            {
                AddEntityToRepository(((ReportSectionConfiguration)entity).ReportConfiguration);
            }
            else if (entity is ReportSource)
            {
            }
            else if (entity is ReportVariable)
            {
                // A variable has the widest fan-out here. It adds its choices and texts, and adds
                // singly the question, source, column and row that may hold it. A variable held
                // only by a question is still passed its Column and Row references as they stand.
                AddEntitiesToRepository(((ReportVariable)entity).Choices);
                ((ObservableCollection<ReportChoice>)((ReportVariable)entity).Choices).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                AddEntityToRepository(((ReportVariable)entity).Question);
                AddEntityToRepository(((ReportVariable)entity).Source);
                AddEntityToRepository(((ReportVariable)entity).Column);
                AddEntityToRepository(((ReportVariable)entity).Row);
                AddEntitiesToRepository(((ReportVariable)entity).VariableTexts);
                ((ObservableCollection<ReportVariableText>)((ReportVariable)entity).VariableTexts).CollectionChanged += new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
            }
            else if (entity is ReportVariableText)
            {
                AddEntityToRepository(((ReportVariableText)entity).Variable);
            }
            else if (entity is ResponseFilterCondition)
            {
                // A condition adds only its filter. If that add in turn comes back through this
                // method, the filter branch then adds the configuration, so one condition can pull
                // in a whole configuration graph.
                AddEntityToRepository(((ResponseFilterCondition)entity).ReportConfigurationFilter);
            }
        }

        /// <summary>
        /// Removal cascades only into the collections an entity owns. Single references such as
        /// Variable, Source, Question, or a configuration's ReportConfigurationFilter stay in their
        /// repositories. The text, language, section, object-configuration and source branches are
        /// empty, and ResponseFilterCondition has no branch at all, so removing any of those
        /// removes nothing else.
        /// </summary>
        protected override void EntityRemovedFromRepository(IRepository repository, object entity)
        {
            // Each -= builds a new delegate, which still detaches the earlier handler because
            // delegates compare equal when their target and method match. Unsubscribing comes
            // before the children are removed, and after that, edits to the removed entity's
            // collections no longer reach the handler.
            if (entity is ReportChoice)
            {
                ((ObservableCollection<ReportChoiceText>)((ReportChoice)entity).ChoiceTexts).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportChoice)entity).ChoiceTexts);
            }
            else if (entity is ReportChoiceText)
            {
            }
            else if (entity is ReportColumn)
            {
                ((ObservableCollection<ReportVariable>)((ReportColumn)entity).Variables).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // Removing a column also removes every variable in its Variables collection, even
                // if a question or row still lists that variable, because only the collection
                // being removed is consulted.
                RemoveEntitiesFromRepository(((ReportColumn)entity).Variables);
                ((ObservableCollection<ReportColumnText>)((ReportColumn)entity).ColumnTexts).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportColumn)entity).ColumnTexts);
            }
            else if (entity is ReportColumnText)
            {
            }
            else if (entity is ReportConfigurationFilter)
            {
                ((ObservableCollection<ResponseFilterCondition>)((ReportConfigurationFilter)entity).ResponseFilterConditions).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportConfigurationFilter)entity).ResponseFilterConditions);
            }
            else if (entity is ReportConfiguration)
            {
                ((ObservableCollection<ReportSectionConfiguration>)((ReportConfiguration)entity).ReportSectionConfigurations).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // The section and object configurations are removed with the configuration. The
                // filter linked through ReportConfigurationFilter is left in place, since only
                // collections are followed on removal.
                RemoveEntitiesFromRepository(((ReportConfiguration)entity).ReportSectionConfigurations);
                ((ObservableCollection<ReportObjectConfiguration>)((ReportConfiguration)entity).ReportObjectConfigurations).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportConfiguration)entity).ReportObjectConfigurations);
            }
            else if (entity is ReportObjectConfiguration)
            {
            }
            else if (entity is ReportQuestionnaireLanguage)
            {
            }
            else if (entity is ReportQuestionnaire)
            {
                ((ObservableCollection<ReportQuestion>)((ReportQuestionnaire)entity).Questions).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // The questionnaire's questions and languages are removed, while its source
                // remains in the source repository.
                RemoveEntitiesFromRepository(((ReportQuestionnaire)entity).Questions);
                ((ObservableCollection<ReportQuestionnaireLanguage>)((ReportQuestionnaire)entity).Languages).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportQuestionnaire)entity).Languages);
            }
            else if (entity is ReportQuestion)
            {
                ((ObservableCollection<ReportQuestionText>)((ReportQuestion)entity).QuestionTexts).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // All four of a question's owned collections are detached and removed: texts,
                // variables, columns and rows. The parent questionnaire and the source are left
                // untouched.
                RemoveEntitiesFromRepository(((ReportQuestion)entity).QuestionTexts);
                ((ObservableCollection<ReportVariable>)((ReportQuestion)entity).Variables).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportQuestion)entity).Variables);
                ((ObservableCollection<ReportColumn>)((ReportQuestion)entity).Columns).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportQuestion)entity).Columns);
                ((ObservableCollection<ReportRow>)((ReportQuestion)entity).Rows).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportQuestion)entity).Rows);
            }
            else if (entity is ReportQuestionText)
            {
            }
            else if (entity is ReportRow)
            {
                ((ObservableCollection<ReportVariable>)((ReportRow)entity).Variables).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // A row removes its variables and texts. As with columns, a variable shared with a
                // question or column is removed here regardless.
                RemoveEntitiesFromRepository(((ReportRow)entity).Variables);
                ((ObservableCollection<ReportRowText>)((ReportRow)entity).RowTexts).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportRow)entity).RowTexts);
            }
            else if (entity is ReportRowText)
            {
            }
            else if (entity is ReportSectionConfiguration)
            {
            }
            else if (entity is ReportSource)
            {
            }
            else if (entity is ReportVariable)
            {
                ((ObservableCollection<ReportChoice>)((ReportVariable)entity).Choices).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                // A variable removes its choices and texts only. The question, column, row and
                // source that reference it keep their own entries and their collections.
                RemoveEntitiesFromRepository(((ReportVariable)entity).Choices);
                ((ObservableCollection<ReportVariableText>)((ReportVariable)entity).VariableTexts).CollectionChanged -= new NotifyCollectionChangedEventHandler(InMemoryUnitOfWork_CollectionChanged);
                RemoveEntitiesFromRepository(((ReportVariable)entity).VariableTexts);
            }
            else if (entity is ReportVariableText)
            {
            }
        }
    }
}
