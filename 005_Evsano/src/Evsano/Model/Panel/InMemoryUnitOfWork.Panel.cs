/*
 * Keeps the panel model in memory as one repository per entity type, each exposed through a
 * read-only property. The two overridden hooks keep an object graph consistent across those
 * repositories. When an entity is added, its parent references and child collections are handed to
 * the base class's add helpers, and its owned ObservableCollection children get the
 * InMemoryUnitOfWork_CollectionChanged handler attached. When an owning entity is removed, those
 * handlers are detached and the children removed. RefreshRepositories passes each existing
 * repository back to the base class's RefreshRepository without replacing it.
 */
using System.Collections.ObjectModel;


namespace Evsano.Model.Panel
{
    public class InMemoryUnitOfWork : Evsano.Model.InMemoryUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// Each field is assigned only in the constructor and never replaced, so the matching
        /// property returns the same repository instance for the life of this object, including
        /// after RefreshRepositories runs.
        /// </summary>
        private IRepository<Panelist> _panelists;
        private IRepository<Group> _groups;
        private IRepository<ActivityHistory> _activityHistories;
        private IRepository<PanelistRespondent> _panelistRespondents;
        private IRepository<PanelistSurveyResponse> _panelistSurveyResponses;
        private IRepository<Panel> _panels;
        private IRepository<AttributeDefinition> _attributeDefinitions;
        private IRepository<Sample> _samples;
        private IRepository<PanelistAttribute> _panelistAttributes;
        private IRepository<PanelistImport> _panelistImports;
        private IRepository<PanelistVersion> _panelistVersions;
        private IRepository<CustomExportQuery> _customExportQueries;
        private IRepository<PanelistFilter> _panelistFilters;
        private IRepository<AttributeChangeLog> _attributeChangeLogs;
        private IRepository<EmailInvitation> _emailInvitations;
        private IRepository<AttributeDefinitionItem> _attributeDefinitionItems;
        private IRepository<User> _users;
        private IRepository<PanelistVersionData> _panelistVersionDatas;
        private IRepository<PanelistVersionDataAttribute> _panelistVersionDataAttributes;
        private IRepository<EmailTemplate> _emailTemplates;
        private IRepository<PointsTransactions> _pointsTransactions;
        private IRepository<PanelistAttributeModifLog> _panelistAttributeModifLogs;
        private IRepository<PanelistModifLog> _panelistModifLogs;

        /// <summary>
        /// Creates every repository through the base class's CreateRepository, one per entity type
        /// listed above; the generic argument picks the entity type each repository holds.
        /// </summary>
        public InMemoryUnitOfWork()
        {
            _panelists = this.CreateRepository<Panelist>();
            _groups = this.CreateRepository<Group>();
            _activityHistories = this.CreateRepository<ActivityHistory>();
            _panelistRespondents = this.CreateRepository<PanelistRespondent>();
            _panelistSurveyResponses = this.CreateRepository<PanelistSurveyResponse>();
            _panels = this.CreateRepository<Panel>();
            _attributeDefinitions = this.CreateRepository<AttributeDefinition>();
            _samples = this.CreateRepository<Sample>();
            _panelistAttributes = this.CreateRepository<PanelistAttribute>();
            _panelistImports = this.CreateRepository<PanelistImport>();
            _panelistVersions = this.CreateRepository<PanelistVersion>();
            _customExportQueries = this.CreateRepository<CustomExportQuery>();
            _panelistFilters = this.CreateRepository<PanelistFilter>();
            _attributeChangeLogs = this.CreateRepository<AttributeChangeLog>();
            _emailInvitations = this.CreateRepository<EmailInvitation>();
            _attributeDefinitionItems = this.CreateRepository<AttributeDefinitionItem>();
            _users = this.CreateRepository<User>();
            _panelistVersionDatas = this.CreateRepository<PanelistVersionData>();
            _panelistVersionDataAttributes = this.CreateRepository<PanelistVersionDataAttribute>();
            _emailTemplates = this.CreateRepository<EmailTemplate>();
            _pointsTransactions = this.CreateRepository<PointsTransactions>();
            _panelistAttributeModifLogs = this.CreateRepository<PanelistAttributeModifLog>();
            _panelistModifLogs = this.CreateRepository<PanelistModifLog>();
        }
        /// <summary>
        /// Hands each existing repository to RefreshRepository in turn. The fields themselves are
        /// not reassigned, so references callers already hold stay valid. A new repository field
        /// has to be created in the constructor and also listed here, or it is skipped on refresh.
        /// </summary>
        protected override void RefreshRepositories()
        {
            this.RefreshRepository<Panelist>(_panelists);
            this.RefreshRepository<Group>(_groups);
            this.RefreshRepository<ActivityHistory>(_activityHistories);
            this.RefreshRepository<PanelistRespondent>(_panelistRespondents);
            this.RefreshRepository<PanelistSurveyResponse>(_panelistSurveyResponses);
            this.RefreshRepository<Panel>(_panels);
            this.RefreshRepository<AttributeDefinition>(_attributeDefinitions);
            this.RefreshRepository<Sample>(_samples);
            this.RefreshRepository<PanelistAttribute>(_panelistAttributes);
            this.RefreshRepository<PanelistImport>(_panelistImports);
            this.RefreshRepository<PanelistVersion>(_panelistVersions);
            this.RefreshRepository<CustomExportQuery>(_customExportQueries);
            this.RefreshRepository<PanelistFilter>(_panelistFilters);
            this.RefreshRepository<AttributeChangeLog>(_attributeChangeLogs);
            this.RefreshRepository<EmailInvitation>(_emailInvitations);
            this.RefreshRepository<AttributeDefinitionItem>(_attributeDefinitionItems);
            this.RefreshRepository<User>(_users);
            this.RefreshRepository<PanelistVersionData>(_panelistVersionDatas);
            this.RefreshRepository<PanelistVersionDataAttribute>(_panelistVersionDataAttributes);
            this.RefreshRepository<EmailTemplate>(_emailTemplates);
            this.RefreshRepository<PointsTransactions>(_pointsTransactions);
            this.RefreshRepository<PanelistAttributeModifLog>(_panelistAttributeModifLogs);
            this.RefreshRepository<PanelistModifLog>(_panelistModifLogs);
        }

        /// <summary>
        /// These are read-only accessors with no setters, so callers work with the repositories
        /// built in the constructor and cannot swap one out.
        /// </summary>
        public IRepository<Panelist> Panelists { get { return _panelists; } }
        public IRepository<Group> Groups { get { return _groups; } }
        public IRepository<ActivityHistory> ActivityHistories { get { return _activityHistories; } }
        public IRepository<PanelistRespondent> PanelistRespondents { get { return _panelistRespondents; } }
        public IRepository<PanelistSurveyResponse> PanelistSurveyResponses { get { return _panelistSurveyResponses; } }
        public IRepository<Panel> Panels { get { return _panels; } }
        public IRepository<AttributeDefinition> AttributeDefinitions { get { return _attributeDefinitions; } }
        public IRepository<Sample> Samples { get { return _samples; } }
        public IRepository<PanelistAttribute> PanelistAttributes { get { return _panelistAttributes; } }
        public IRepository<PanelistImport> PanelistImports { get { return _panelistImports; } }
        public IRepository<PanelistVersion> PanelistVersions { get { return _panelistVersions; } }
        public IRepository<CustomExportQuery> CustomExportQueries { get { return _customExportQueries; } }
        public IRepository<PanelistFilter> PanelistFilters { get { return _panelistFilters; } }
        public IRepository<AttributeChangeLog> AttributeChangeLogs { get { return _attributeChangeLogs; } }
        public IRepository<EmailInvitation> EmailInvitations { get { return _emailInvitations; } }
        public IRepository<AttributeDefinitionItem> AttributeDefinitionItems { get { return _attributeDefinitionItems; } }
        public IRepository<User> Users { get { return _users; } }
        public IRepository<PanelistVersionData> PanelistVersionDatas { get { return _panelistVersionDatas; } }
        public IRepository<PanelistVersionDataAttribute> PanelistVersionDataAttributes { get { return _panelistVersionDataAttributes; } }
        public IRepository<EmailTemplate> EmailTemplates { get { return _emailTemplates; } }
        public IRepository<PointsTransactions> PointsTransactions { get { return _pointsTransactions; } }
        public IRepository<PanelistAttributeModifLog> PanelistAttributeModifLogs { get { return _panelistAttributeModifLogs; } }
        public IRepository<PanelistModifLog> PanelistModifLogs { get { return _panelistModifLogs; } }


        /// <summary>
        /// Runs for an entity added to a repository and walks its references through a chain of
        /// type checks. Each branch ends in return, so at most one branch runs per entity, and a
        /// type not listed falls through with no effect. Single references go to
        /// AddEntityToRepository and collections to AddEntitiesToRepository. Owned collections are
        /// also cast to ObservableCollection&lt;T&gt; and subscribed. If such a collection is of
        /// another type, the cast gives null and += throws NullReferenceException, so those
        /// properties must hold ObservableCollection instances.
        /// </summary>
        protected override void EntityAddedToRepository(IRepository repository, object entity)
        {
            if (entity is ActivityHistory)
            {
                // A history entry owns nothing, so only its Panelist is passed on; adding the
                // entry by itself therefore also offers the owning panelist to the unit of work.
                AddEntityToRepository((entity as ActivityHistory).Panelist);
                return;
            }
            else if (entity is AttributeChangeLog)
            {
                // Change log entries carry no references that this hook follows, so nothing else
                // is added.
                return;
            }
            else if (entity is AttributeDefinitionItem)
            {
                // An item follows its parent AttributeDefinition upward; the definition's branch
                // is the one that watches the item collection.
                this.AddEntityToRepository((entity as AttributeDefinitionItem).AttributeDefinition);
                return;
            }
            else if (entity is AttributeDefinition)
            {
                // A definition links both ways: upward to its Panel, and downward to three owned
                // collections (PanelistAttributes, AttributeDefinitionItems and
                // PanelistAttributeModifLogss). Each collection's current members are added first
                // and the collection is subscribed afterwards. Members present now are therefore
                // handled by AddEntitiesToRepository, and members added later reach
                // InMemoryUnitOfWork_CollectionChanged.
                this.AddEntityToRepository((entity as AttributeDefinition).Panel);
                this.AddEntitiesToRepository((entity as AttributeDefinition).PanelistAttributes);
                ((entity as AttributeDefinition).PanelistAttributes as ObservableCollection<PanelistAttribute>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as AttributeDefinition).AttributeDefinitionItems);
                ((entity as AttributeDefinition).AttributeDefinitionItems as ObservableCollection<AttributeDefinitionItem>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as AttributeDefinition).PanelistAttributeModifLogss);
                ((entity as AttributeDefinition).PanelistAttributeModifLogss as ObservableCollection<PanelistAttributeModifLog>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                return;
            }
            else if (entity is CustomExportQuery)
            {
                // Export queries, like templates and filters below, point only to their Panel,
                // which is followed upward.
                this.AddEntityToRepository((entity as CustomExportQuery).Panel);
                return;
            }
            else if (entity is EmailInvitation)
            {
                // No references are followed for invitations; they are added alone.
                return;
            }
            else if (entity is EmailTemplate)
            {
                // Only the owning Panel is followed, and the Panel branch does not follow
                // templates back down.
                this.AddEntityToRepository((entity as EmailTemplate).Panel);
                return;
            }
            else if (entity is Group)
            {
                // Groups and panelists list each other, so the Panelists collection is added but
                // not subscribed, and panelists put into a group later raise nothing from here.
                // PanelistImports, by contrast, is both added and watched, and the group's Panel
                // is followed upward.
                this.AddEntitiesToRepository((entity as Group).Panelists);
                this.AddEntitiesToRepository((entity as Group).PanelistImports);
                ((entity as Group).PanelistImports as ObservableCollection<PanelistImport>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntityToRepository((entity as Group).Panel);
                return;
            }
            else if (entity is PanelistAttributeModifLog)
            {
                // Attribute modification logs hang off two parents, so both the
                // AttributeDefinition and the Panelist are followed.
                this.AddEntityToRepository((entity as PanelistAttributeModifLog).AttributeDefinition);
                this.AddEntityToRepository((entity as PanelistAttributeModifLog).Panelist);
                return;
            }
            else if (entity is PanelistAttribute)
            {
                // A panelist attribute joins a panelist to a definition; both ends are followed,
                // so either side is offered when only the attribute is added.
                this.AddEntityToRepository((entity as PanelistAttribute).Panelist);
                this.AddEntityToRepository((entity as PanelistAttribute).AttributeDefinition);
                return;
            }
            else if (entity is PanelistFilter)
            {
                // Filters follow their Panel; the Sample branch is what follows a sample's filter.
                this.AddEntityToRepository((entity as PanelistFilter).Panel);
                return;
            }
            else if (entity is PanelistImport)
            {
                // Imports follow both their Group and their Panel; the group branch is what
                // watches the import collection.
                this.AddEntityToRepository((entity as PanelistImport).Group);
                this.AddEntityToRepository((entity as PanelistImport).Panel);
                return;
            }
            else if (entity is PanelistModifLog)
            {
                // Per-panelist modification logs follow only their Panelist.
                this.AddEntityToRepository((entity as PanelistModifLog).Panelist);
                return;
            }
            else if (entity is PanelistRespondent)
            {
                // Respondent links follow only their Panelist.
                this.AddEntityToRepository((entity as PanelistRespondent).Panelist);
                return;
            }
            else if (entity is Panelist)
            {
                // A panelist is the largest node. Groups and Samples list panelists in turn, so
                // they are added without a subscription, as are the Panel and PanelistImport
                // single references. The seven owned collections (ActivityHistories,
                // PanelistRespondents, PanelistAttributes, PanelistSurveyResponses, Versions,
                // PanelistAttributeModifLogss and PanelistModifLogss) are each added and then
                // watched. For a panelist with two attributes, both are added now; a third
                // attribute appended later raises CollectionChanged and reaches
                // InMemoryUnitOfWork_CollectionChanged.
                this.AddEntitiesToRepository((entity as Panelist).Groups);
                this.AddEntitiesToRepository((entity as Panelist).ActivityHistories);
                ((entity as Panelist).ActivityHistories as ObservableCollection<ActivityHistory>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panelist).PanelistRespondents);
                ((entity as Panelist).PanelistRespondents as ObservableCollection<PanelistRespondent>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntityToRepository((entity as Panelist).Panel);
                this.AddEntitiesToRepository((entity as Panelist).Samples);
                this.AddEntitiesToRepository((entity as Panelist).PanelistAttributes);
                ((entity as Panelist).PanelistAttributes as ObservableCollection<PanelistAttribute>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panelist).PanelistSurveyResponses);
                ((entity as Panelist).PanelistSurveyResponses as ObservableCollection<PanelistSurveyResponse>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panelist).Versions);
                ((entity as Panelist).Versions as ObservableCollection<PanelistVersion>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntityToRepository((entity as Panelist).PanelistImport);
                this.AddEntitiesToRepository((entity as Panelist).PanelistAttributeModifLogss);
                ((entity as Panelist).PanelistAttributeModifLogss as ObservableCollection<PanelistAttributeModifLog>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panelist).PanelistModifLogss);
                ((entity as Panelist).PanelistModifLogss as ObservableCollection<PanelistModifLog>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                return;
            }
            else if (entity is PanelistSurveyResponse)
            {
                // Survey responses follow only their Panelist.
                this.AddEntityToRepository((entity as PanelistSurveyResponse).Panelist);
                return;
            }
            else if (entity is PanelistVersionDataAttribute)
            {
                // A data attribute follows its PanelistVersionData; that branch is the one that
                // watches the attribute collection.
                this.AddEntityToRepository((entity as PanelistVersionDataAttribute).PanelistVersionData);
                return;
            }
            else if (entity is PanelistVersionData)
            {
                // Version data adds and watches its attribute collection before following its
                // PanelistVersion upward.
                this.AddEntitiesToRepository((entity as PanelistVersionData).PanelistVersionDataAttributes);
                ((entity as PanelistVersionData).PanelistVersionDataAttributes as ObservableCollection<PanelistVersionDataAttribute>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntityToRepository((entity as PanelistVersionData).PanelistVersion);
                return;
            }
            else if (entity is PanelistVersion)
            {
                // A version follows both its Panelist and its PanelistVersionData, while the data
                // branch follows the version back, so adding either half of the pair offers the
                // other half too.
                this.AddEntityToRepository((entity as PanelistVersion).Panelist);
                this.AddEntityToRepository((entity as PanelistVersion).PanelistVersionData);
                return;
            }
            else if (entity is Panel)
            {
                // A panel has no parent reference here. All six owned collections are added and
                // watched, making the panel the node from which panelists, definitions, samples,
                // groups, export queries and filters are reached.
                this.AddEntitiesToRepository((entity as Panel).Panelists);
                ((entity as Panel).Panelists as ObservableCollection<Panelist>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panel).AttributeDefinitions);
                ((entity as Panel).AttributeDefinitions as ObservableCollection<AttributeDefinition>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panel).Samples);
                ((entity as Panel).Samples as ObservableCollection<Sample>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panel).Groups);
                ((entity as Panel).Groups as ObservableCollection<Group>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panel).CustomExportQueries);
                ((entity as Panel).CustomExportQueries as ObservableCollection<CustomExportQuery>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                this.AddEntitiesToRepository((entity as Panel).PanelistFilters);
                ((entity as Panel).PanelistFilters as ObservableCollection<PanelistFilter>).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                return;
            }
            else if (entity is PointsTransactions)
            {
                // Points transactions follow their Panelist, but the Panelist branch has no
                // matching collection to follow back, so transactions are offered only from this
                // side.
                this.AddEntityToRepository((entity as PointsTransactions).Panelist);
                return;
            }
            else if (entity is Sample)
            {
                // A sample's Panelists are added without a subscription, matching how the Panelist
                // branch treats Samples; its Panel and PanelistFilter are followed upward.
                this.AddEntitiesToRepository((entity as Sample).Panelists);
                this.AddEntityToRepository((entity as Sample).Panel);
                this.AddEntityToRepository((entity as Sample).PanelistFilter);
                return;
            }
        }

        /// <summary>
        /// Runs for an entity removed from a repository. Removal only flows downward through owned
        /// collections: AttributeDefinition, Group, Panelist, PanelistVersionData and Panel do work
        /// here, and every other listed type returns at once. Parents and unwatched collections are
        /// never removed by this hook, and a type not listed falls through with no effect. The same
        /// ObservableCollection&lt;T&gt; cast as in the add hook applies, so a collection of
        /// another type throws NullReferenceException on -=.
        /// </summary>
        protected override void EntityRemovedFromRepository(IRepository repository, object entity)
        {
            if (entity is ActivityHistory)
            {
                // Leaf types own no watched collections, so there is nothing to detach or cascade.
                return;
            }
            else if (entity is AttributeChangeLog)
            {
                return;
            }
            else if (entity is AttributeDefinitionItem)
            {
                return;
            }
            else if (entity is AttributeDefinition)
            {
                (((entity as AttributeDefinition).PanelistAttributes) as ObservableCollection<PanelistAttribute>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // For each owned collection, the handler is detached on the preceding line and
                // then its members are removed. This undoes the three subscriptions made when the
                // definition was added; the Panel reference is left alone.
                this.RemoveEntitiesFromRepository((entity as AttributeDefinition).PanelistAttributes);
                (((entity as AttributeDefinition).AttributeDefinitionItems) as ObservableCollection<AttributeDefinitionItem>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as AttributeDefinition).AttributeDefinitionItems);
                (((entity as AttributeDefinition).PanelistAttributeModifLogss) as ObservableCollection<PanelistAttributeModifLog>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as AttributeDefinition).PanelistAttributeModifLogss);
                return;
            }
            else if (entity is CustomExportQuery)
            {
                return;
            }
            else if (entity is EmailInvitation)
            {
                return;
            }
            else if (entity is EmailTemplate)
            {
                return;
            }
            else if (entity is Group)
            {
                (((entity as Group).PanelistImports) as ObservableCollection<PanelistImport>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // Only PanelistImports was watched, so only it is detached and cascaded; the
                // group's Panelists stay in their repository.
                this.RemoveEntitiesFromRepository((entity as Group).PanelistImports);
                return;
            }
            else if (entity is PanelistAttributeModifLog)
            {
                return;
            }
            else if (entity is PanelistAttribute)
            {
                return;
            }
            else if (entity is PanelistFilter)
            {
                return;
            }
            else if (entity is PanelistImport)
            {
                return;
            }
            else if (entity is PanelistModifLog)
            {
                return;
            }
            else if (entity is PanelistRespondent)
            {
                return;
            }
            else if (entity is Panelist)
            {
                (((entity as Panelist).ActivityHistories) as ObservableCollection<ActivityHistory>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // Mirrors the seven subscriptions from the add hook: each owned collection is
                // detached and its members removed. Groups, Samples, the Panel and PanelistImport
                // were added without subscriptions and are not removed here.
                this.RemoveEntitiesFromRepository((entity as Panelist).ActivityHistories);
                (((entity as Panelist).PanelistRespondents) as ObservableCollection<PanelistRespondent>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).PanelistRespondents);
                (((entity as Panelist).PanelistAttributes) as ObservableCollection<PanelistAttribute>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).PanelistAttributes);
                (((entity as Panelist).PanelistSurveyResponses) as ObservableCollection<PanelistSurveyResponse>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).PanelistSurveyResponses);
                (((entity as Panelist).Versions) as ObservableCollection<PanelistVersion>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).Versions);
                (((entity as Panelist).PanelistAttributeModifLogss) as ObservableCollection<PanelistAttributeModifLog>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).PanelistAttributeModifLogss);
                (((entity as Panelist).PanelistModifLogss) as ObservableCollection<PanelistModifLog>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panelist).PanelistModifLogss);
                return;
            }
            else if (entity is PanelistSurveyResponse)
            {
                return;
            }
            else if (entity is PanelistVersionDataAttribute)
            {
                return;
            }
            else if (entity is PanelistVersionData)
            {
                (((entity as PanelistVersionData).PanelistVersionDataAttributes) as ObservableCollection<PanelistVersionDataAttribute>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // Detaches and cascades the attribute collection; the PanelistVersion the data
                // belongs to stays.
                this.RemoveEntitiesFromRepository((entity as PanelistVersionData).PanelistVersionDataAttributes);
                return;
            }
            else if (entity is PanelistVersion)
            {
                return;
            }
            else if (entity is Panel)
            {
                (((entity as Panel).Panelists) as ObservableCollection<Panelist>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // Detaches all six collections watched by the add hook and hands their members to
                // RemoveEntitiesFromRepository. Removing a panel thus also takes out its
                // panelists, attribute definitions, samples, groups, export queries and filters.
                this.RemoveEntitiesFromRepository((entity as Panel).Panelists);
                (((entity as Panel).AttributeDefinitions) as ObservableCollection<AttributeDefinition>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panel).AttributeDefinitions);
                (((entity as Panel).Samples) as ObservableCollection<Sample>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panel).Samples);
                (((entity as Panel).Groups) as ObservableCollection<Group>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panel).Groups);
                (((entity as Panel).CustomExportQueries) as ObservableCollection<CustomExportQuery>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panel).CustomExportQueries);
                (((entity as Panel).PanelistFilters) as ObservableCollection<PanelistFilter>).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                this.RemoveEntitiesFromRepository((entity as Panel).PanelistFilters);
                return;
            }
            else if (entity is PointsTransactions)
            {
                return;
            }
            else if (entity is Sample)
            {
                // Removing a sample leaves its Panelists and PanelistFilter untouched.
                return;
            }
        }
   }
}
