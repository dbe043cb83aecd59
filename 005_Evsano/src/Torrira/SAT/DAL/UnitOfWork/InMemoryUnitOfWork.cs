/*
 * Keeps questionnaire entities in memory, with one repository per entity interface, and records
 * changes to child collections so they can be applied together. The constructor registers each
 * repository in a type-keyed dictionary and subscribes to its EntityAdded and EntityRemoved
 * events. When an entity enters or leaves a repository, those handlers walk its child collections:
 * they put the children into their own repositories or take them out, and they attach or detach a
 * CollectionChanged handler. That handler records later collection edits in two pending lists,
 * added and removed, where an opposite edit cancels an earlier one. SaveChanges applies the
 * removals, then the additions, clears both lists, marks the unit committed and rehashes each
 * field-held repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.UnitOfWork
{
    /// <summary>
    /// ClientId is fixed at zero and DefaultSecurityCheck at false. Entities reach a repository
    /// either directly through the repository properties or through the tracked child collections
    /// of entities already stored.
    /// </summary>
    public class InMemoryUnitOfWork : BaseUnitOfWork, IUnitOfWork
    {

        /// <summary>
        /// Each typed field points at the same object the _repositories dictionary holds for that
        /// interface. The property setters go through SetRepository so that the field, the
        /// dictionary entry and the event subscriptions move together.
        /// </summary>
        private IRepository<IQuestionnaireVersion> _questionnaireVersions = null;
        private IRepository<IChoice> _choices = null;
        private IRepository<IBlock> _blocks = null;
        private IRepository<ISkipLogicCondition> _skipLogicConditions = null;
        private IRepository<IQuestionsRandomization> _questionsRandomizations = null;
        private IRepository<IBlockItem> _blockItems = null;
        private IRepository<IQuestionType> _questionTypes = null;
        private IRepository<IQuestionTypeGroup> _questionTypeGroups = null;
        private IRepository<IVariable> _variables = null;
        private IRepository<IChoiceSetting> _choiceSettings = null;
        private IRepository<IQuestionSetting> _questionSettings = null;
        private IRepository<IQuestionSettingDefinition> _questionSettingDefinitions = null;
        private IRepository<IQuestionAction> _questionActions = null;
        private IRepository<ISurveyOptions> _surveyOptions = null;
        private IRepository<IMessageCode> _messageCodes = null;
        private IRepository<IQuestionnaireLanguage> _questionnaireLanguages = null;
        private IRepository<IThemeDefaultText> _themeDefaultTexts = null;
        private IRepository<ILocalizableText> _localizableTexts = null;
        private IRepository<IChoiceList> _choiceLists = null;
        private IRepository<IShortcut> _shortcuts = null;
        private IRepository<ISkipLogic> _skipLogics = null;
        private IRepository<ICategory> _categories = null;
        private IRepository<IBlocksRandomization> _blocksRandomizations = null;
        private IRepository<ITheme> _themes = null;
        private IRepository<IThemeElementProperty> _themeElementProperties = null;
        private IRepository<IQuestionTypeStyle> _questionTypeStyles = null;
        private IRepository<IQuestionTypeStyleProperty> _questionTypeStyleProperties = null;
        private IRepository<IQuestionActionProperty> _questionActionProperties = null;
        private IRepository<IQuestionnaire> _questionnaires = null;
        private IRepository<IQuestionnaireQuestionTypeStyleProperty> _questionnaireQuestionTypeStyleProperties = null;
        private IRepository<IQuestionnaireQuestionTypeStyle> _questionnaireQuestionTypeStyles = null;
        private IRepository<IDefaultMessageText> _defaultMessageTexts = null;
        private IRepository<IVariableSettingDefinition> _variableSettingDefinitions = null;
        private IRepository<IVariableSetting> _variableSettings = null;
        private IRepository<IIndexedQuestionReference> _indexedQuestionReferences = null;

        /// <summary>
        /// Keyed by entity interface type, with at most one repository per key. GetObjectRepository
        /// routes an entity to its repository by looking up the interfaces of the entity's runtime
        /// type here. The initial capacity matches the 35 repositories the constructor creates;
        /// registering more simply grows the dictionary.
        /// </summary>
        private IDictionary<Type, IRepository> _repositories = new Dictionary<Type, IRepository>(35);
        /// <summary>
        /// Pending additions and removals collected by InMemoryUnitOfWork_CollectionChanged. They
        /// stay null until first read through AddedEntities or RemovedEntities, and SaveChanges
        /// sets them back to null after applying them.
        /// </summary>
        private ICollection<IEntity> addedEntities = null;
        private ICollection<IEntity> removedEntities = null;
        /// <summary>
        /// Unlike the fields above, this one is not filled by the constructor. It stays null until
        /// InitializeNonEntityRepository or the IndexedQuestionProperties setter assigns it, and
        /// the getter returns it as is.
        /// </summary>
        private IRepository<IIndexedQuestionProperty> indexedQuestionProperties;

        /// <summary>
        /// Registers the 35 entity repositories in a fixed order. Each CreateRepository call both
        /// stores the repository in the dictionary and hooks its add and remove events, so all of
        /// them take part in cascading and change tracking from the start.
        /// </summary>
        public InMemoryUnitOfWork()
        {
            _questionnaireVersions = CreateRepository<IQuestionnaireVersion>();
            _choices = CreateRepository<IChoice>();
            _blocks = CreateRepository<IBlock>();
            _skipLogicConditions = CreateRepository<ISkipLogicCondition>();
            _questionsRandomizations = CreateRepository<IQuestionsRandomization>();
            _blockItems = CreateRepository<IBlockItem>();
            _questionTypes = CreateRepository<IQuestionType>();
            _questionTypeGroups = CreateRepository<IQuestionTypeGroup>();
            _variables = CreateRepository<IVariable>();
            _choiceSettings = CreateRepository<IChoiceSetting>();
            _questionSettings = CreateRepository<IQuestionSetting>();
            _questionSettingDefinitions = CreateRepository<IQuestionSettingDefinition>();
            _questionActions = CreateRepository<IQuestionAction>();
            _surveyOptions = CreateRepository<ISurveyOptions>();
            _messageCodes = CreateRepository<IMessageCode>();
            _questionnaireLanguages = CreateRepository<IQuestionnaireLanguage>();
            _themeDefaultTexts = CreateRepository<IThemeDefaultText>();
            _localizableTexts = CreateRepository<ILocalizableText>();
            _choiceLists = CreateRepository<IChoiceList>();
            _shortcuts = CreateRepository<IShortcut>();
            _skipLogics = CreateRepository<ISkipLogic>();
            _categories = CreateRepository<ICategory>();
            _blocksRandomizations = CreateRepository<IBlocksRandomization>();
            _themes = CreateRepository<ITheme>();
            _themeElementProperties = CreateRepository<IThemeElementProperty>();
            _questionTypeStyles = CreateRepository<IQuestionTypeStyle>();
            _questionTypeStyleProperties = CreateRepository<IQuestionTypeStyleProperty>();
            _questionActionProperties = CreateRepository<IQuestionActionProperty>();
            _questionnaires = CreateRepository<IQuestionnaire>();
            _questionnaireQuestionTypeStyleProperties = CreateRepository<IQuestionnaireQuestionTypeStyleProperty>();
            _questionnaireQuestionTypeStyles = CreateRepository<IQuestionnaireQuestionTypeStyle>();
            _defaultMessageTexts = CreateRepository<IDefaultMessageText>();
            _variableSettingDefinitions = CreateRepository<IVariableSettingDefinition>();
            _variableSettings = CreateRepository<IVariableSetting>();
            _indexedQuestionReferences = CreateRepository<IIndexedQuestionReference>();
        }

        /// <summary>
        /// Calls ReHash on every repository held in the typed fields, read at call time, so a
        /// repository swapped in through a setter is the one rehashed. IndexedQuestionProperties is
        /// not in this list. SaveChanges calls this as its last step.
        /// </summary>
        public void RefreshRepositories()
        {
            RefreshRepository<IQuestionnaireVersion>(this._questionnaireVersions);
            RefreshRepository<IChoice>(this._choices);
            RefreshRepository<IBlock>(this._blocks);
            RefreshRepository<ISkipLogicCondition>(this._skipLogicConditions);
            RefreshRepository<IQuestionsRandomization>(this._questionsRandomizations);
            RefreshRepository<IBlockItem>(this._blockItems);
            RefreshRepository<IQuestionType>(this._questionTypes);
            RefreshRepository<IQuestionTypeGroup>(this._questionTypeGroups);
            RefreshRepository<IVariable>(this._variables);
            RefreshRepository<IChoiceSetting>(this._choiceSettings);
            RefreshRepository<IQuestionSetting>(this._questionSettings);
            RefreshRepository<IQuestionSettingDefinition>(this._questionSettingDefinitions);
            RefreshRepository<IQuestionAction>(this._questionActions);
            RefreshRepository<ISurveyOptions>(this._surveyOptions);
            RefreshRepository<IMessageCode>(this._messageCodes);
            RefreshRepository<IQuestionnaireLanguage>(this._questionnaireLanguages);
            RefreshRepository<IThemeDefaultText>(this._themeDefaultTexts);
            RefreshRepository<ILocalizableText>(this._localizableTexts);
            RefreshRepository<IChoiceList>(this._choiceLists);
            RefreshRepository<IShortcut>(this._shortcuts);
            RefreshRepository<ISkipLogic>(this._skipLogics);
            RefreshRepository<ICategory>(this._categories);
            RefreshRepository<IBlocksRandomization>(this._blocksRandomizations);
            RefreshRepository<ITheme>(this._themes);
            RefreshRepository<IThemeElementProperty>(this._themeElementProperties);
            RefreshRepository<IQuestionTypeStyle>(this._questionTypeStyles);
            RefreshRepository<IQuestionTypeStyleProperty>(this._questionTypeStyleProperties);
            RefreshRepository<IQuestionActionProperty>(this._questionActionProperties);
            RefreshRepository<IQuestionnaire>(this._questionnaires);
            RefreshRepository<IQuestionnaireQuestionTypeStyleProperty>(this._questionnaireQuestionTypeStyleProperties);
            RefreshRepository<IQuestionnaireQuestionTypeStyle>(this._questionnaireQuestionTypeStyles);
            RefreshRepository<IDefaultMessageText>(this._defaultMessageTexts);
            RefreshRepository<IVariableSettingDefinition>(this._variableSettingDefinitions);
            RefreshRepository<IVariableSetting>(this._variableSettings);
            RefreshRepository<IIndexedQuestionReference>(this._indexedQuestionReferences);
        }

        /// <summary>
        /// The cast requires the repository to be an InMemoryRepository&lt;I&gt;; any other
        /// IRepository&lt;I&gt; implementation set through a property makes this throw
        /// InvalidCastException.
        /// </summary>
        private void RefreshRepository<I>(IRepository<I> repository) where I : IEntity
        {
            ((InMemoryRepository<I>)repository).ReHash();
        }

        private IRepository<I> CreateRepository<I>() where I : IEntity
        {
            IRepository repository = null;
            if (!this._repositories.TryGetValue(typeof(I), out repository))
            {
                repository = new InMemoryRepository<I>();
                this._repositories.Add(typeof(I), repository);
                ((InMemoryRepository<I>)repository).EntityAdded += InMemoryUnitOfWork_EntityAdded;
                ((InMemoryRepository<I>)repository).EntityRemoved += InMemoryUnitOfWork_EntityRemoved;
            }
            return (IRepository<I>)repository;
        }

        /// <summary>
        /// Returns null when no repository is registered for I, because casting a null reference
        /// succeeds.
        /// </summary>
        private IRepository<I> GetRepository<I>() where I : IEntity
        {
            return (IRepository<I>)GetRepository(typeof(I));
        }

        /// <summary>
        /// Null means the type is not a registered entity interface; GetObjectRepository relies on
        /// this to try the next interface.
        /// </summary>
        private IRepository GetRepository(Type _type)
        {
            IRepository repository = null;
            if (!this._repositories.TryGetValue(_type, out repository))
            {
                return null;
            }
            return repository;
        }

        private IRepository<I> SetRepository<I>(IRepository<I> repository) where I : IEntity
        {
            // The old repository is detached first, so its later adds and removals no longer
            // cascade. If the same instance is set again, the remove-then-add leaves exactly one
            // subscription.
            if (_repositories.ContainsKey(typeof(I)))
            {
                ((InMemoryRepository<I>)this._repositories[typeof(I)]).EntityAdded -= InMemoryUnitOfWork_EntityAdded;
                ((InMemoryRepository<I>)this._repositories[typeof(I)]).EntityRemoved -= InMemoryUnitOfWork_EntityRemoved;
            }
            this._repositories[typeof(I)] = repository;
            ((InMemoryRepository<I>)repository).EntityAdded += InMemoryUnitOfWork_EntityAdded;
            ((InMemoryRepository<I>)repository).EntityRemoved += InMemoryUnitOfWork_EntityRemoved;
            return repository;
        }

        /// <summary>
        /// This setter, like every repository setter below, swaps the whole repository through
        /// SetRepository. Existing entities do not follow, and the new value must be an
        /// InMemoryRepository of the matching interface.
        /// </summary>
        public IRepository<IQuestionnaireVersion> QuestionnaireVersions
        {
            get
            {
                return this._questionnaireVersions;
            }
            set
            {
                this._questionnaireVersions = SetRepository(value);
            }
        }

        public IRepository<IChoice> Choices
        {
            get
            {
                return this._choices;
            }
            set
            {
                this._choices = SetRepository(value);
            }
        }

        public IRepository<IBlock> Blocks
        {
            get
            {
                return this._blocks;
            }
            set
            {
                this._blocks = SetRepository(value);
            }
        }

        public IRepository<ISkipLogicCondition> SkipLogicConditions
        {
            get
            {
                return this._skipLogicConditions;
            }
            set
            {
                this._skipLogicConditions = SetRepository(value);
            }
        }

        public IRepository<IQuestionsRandomization> QuestionsRandomizations
        {
            get
            {
                return this._questionsRandomizations;
            }
            set
            {
                this._questionsRandomizations = SetRepository(value);
            }
        }

        public IRepository<IBlockItem> BlockItems
        {
            get
            {
                return this._blockItems;
            }
            set
            {
                this._blockItems = SetRepository(value);
            }
        }

        public IRepository<IQuestionType> QuestionTypes
        {
            get
            {
                return this._questionTypes;
            }
            set
            {
                this._questionTypes = SetRepository(value);
            }
        }

        public IRepository<IQuestionTypeGroup> QuestionTypeGroups
        {
            get
            {
                return this._questionTypeGroups;
            }
            set
            {
                this._questionTypeGroups = SetRepository(value);
            }
        }

        public IRepository<IVariable> Variables
        {
            get
            {
                return this._variables;
            }
            set
            {
                this._variables = SetRepository(value);
            }
        }

        public IRepository<IChoiceSetting> ChoiceSettings
        {
            get
            {
                return this._choiceSettings;
            }
            set
            {
                this._choiceSettings = SetRepository(value);
            }
        }

        public IRepository<IQuestionSetting> QuestionSettings
        {
            get
            {
                return this._questionSettings;
            }
            set
            {
                this._questionSettings = SetRepository(value);
            }
        }

        public IRepository<IQuestionSettingDefinition> QuestionSettingDefinitions
        {
            get
            {
                return this._questionSettingDefinitions;
            }
            set
            {
                this._questionSettingDefinitions = SetRepository(value);
            }
        }

        public IRepository<IQuestionAction> QuestionActions
        {
            get
            {
                return this._questionActions;
            }
            set
            {
                this._questionActions = SetRepository(value);
            }
        }

        public IRepository<ISurveyOptions> SurveyOptions
        {
            get
            {
                return this._surveyOptions;
            }
            set
            {
                this._surveyOptions = SetRepository(value);
            }
        }

        public IRepository<IMessageCode> MessageCodes
        {
            get
            {
                return this._messageCodes;
            }
            set
            {
                this._messageCodes = SetRepository(value);
            }
        }

        public IRepository<IQuestionnaireLanguage> QuestionnaireLanguages
        {
            get
            {
                return this._questionnaireLanguages;
            }
            set
            {
                this._questionnaireLanguages = SetRepository(value);
            }
        }

        public IRepository<IThemeDefaultText> ThemeDefaultTexts
        {
            get
            {
                return this._themeDefaultTexts;
            }
            set
            {
                this._themeDefaultTexts = SetRepository(value);
            }
        }

        public IRepository<ILocalizableText> LocalizableTexts
        {
            get
            {
                return this._localizableTexts;
            }
            set
            {
                this._localizableTexts = SetRepository(value);
            }
        }

        public IRepository<IChoiceList> ChoiceLists
        {
            get
            {
                return this._choiceLists;
            }
            set
            {
                this._choiceLists = SetRepository(value);
            }
        }

        public IRepository<IShortcut> Shortcuts
        {
            get
            {
                return this._shortcuts;
            }
            set
            {
                this._shortcuts = SetRepository(value);
            }
        }

        public IRepository<ISkipLogic> SkipLogics
        {
            get
            {
                return this._skipLogics;
            }
            set
            {
                this._skipLogics = SetRepository(value);
            }
        }

        public IRepository<ICategory> Categories
        {
            get
            {
                return this._categories;
            }
            set
            {
                this._categories = SetRepository(value);
            }
        }

        public IRepository<IBlocksRandomization> BlocksRandomizations
        {
            get
            {
                return this._blocksRandomizations;
            }
            set
            {
                this._blocksRandomizations = SetRepository(value);
            }
        }

        public IRepository<ITheme> Themes
        {
            get
            {
                return this._themes;
            }
            set
            {
                this._themes = SetRepository(value);
            }
        }

        public IRepository<IThemeElementProperty> ThemeElementProperties
        {
            get
            {
                return this._themeElementProperties;
            }
            set
            {
                this._themeElementProperties = SetRepository(value);
            }
        }

        public IRepository<IQuestionTypeStyle> QuestionTypeStyles
        {
            get
            {
                return this._questionTypeStyles;
            }
            set
            {
                this._questionTypeStyles = SetRepository(value);
            }
        }

        public IRepository<IQuestionTypeStyleProperty> QuestionTypeStyleProperties
        {
            get
            {
                return this._questionTypeStyleProperties;
            }
            set
            {
                this._questionTypeStyleProperties = SetRepository(value);
            }
        }

        public IRepository<IQuestionActionProperty> QuestionActionProperties
        {
            get
            {
                return this._questionActionProperties;
            }
            set
            {
                this._questionActionProperties = SetRepository(value);
            }
        }

        public IRepository<IQuestionnaire> Questionnaires
        {
            get
            {
                return this._questionnaires;
            }
            set
            {
                this._questionnaires = SetRepository(value);
            }
        }

        public IRepository<IQuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties
        {
            get
            {
                return this._questionnaireQuestionTypeStyleProperties;
            }
            set
            {
                this._questionnaireQuestionTypeStyleProperties = SetRepository(value);
            }
        }

        public IRepository<IQuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles
        {
            get
            {
                return this._questionnaireQuestionTypeStyles;
            }
            set
            {
                this._questionnaireQuestionTypeStyles = SetRepository(value);
            }
        }

        public IRepository<IDefaultMessageText> DefaultMessageTexts
        {
            get
            {
                return this._defaultMessageTexts;
            }
            set
            {
                this._defaultMessageTexts = SetRepository(value);
            }
        }

        public IRepository<IVariableSettingDefinition> VariableSettingDefinitions
        {
            get
            {
                return this._variableSettingDefinitions;
            }
            set
            {
                this._variableSettingDefinitions = SetRepository(value);
            }
        }

        public IRepository<IVariableSetting> VariableSettings
        {
            get
            {
                return this._variableSettings;
            }
            set
            {
                this._variableSettings = SetRepository(value);
            }
        }

        public IRepository<IIndexedQuestionReference> IndexedQuestionReferences
        {
            get
            {
                return _indexedQuestionReferences;
            }
            set
            {
                this._indexedQuestionReferences = SetRepository(value);
            }
        }

        public int ClientId
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// SaveChanges sets this to true; nothing in this class sets it back to false.
        /// </summary>
        public bool Committed { get; set; }

        /// <summary>
        /// Raised at the end of DeleteQuestionnaireVersion, DeleteQuestionnaire and
        /// EmptyQuestionnaireVersion, each time after its SaveChanges, with an empty EventArgs.
        /// </summary>
        public event ContextResetEventHandler ContextReset;

        /// <summary>
        /// Lazily creates an empty LinkedList on first read. After SaveChanges assigns null, the
        /// next read starts a fresh list, so the property itself is never null.
        /// </summary>
        ICollection<IEntity> AddedEntities
        {
            get
            {
                return addedEntities ?? (addedEntities = new LinkedList<IEntity>());
            }
            set
            {
                this.addedEntities = value;
            }
        }

        ICollection<IEntity> RemovedEntities
        {
            get
            {
                return removedEntities ?? (removedEntities = new LinkedList<IEntity>());
            }
            set
            {
                this.removedEntities = value;
            }
        }

        /// <summary>
        /// Forwards repository add events to the cascade in EntityAddedToRepository. An event whose
        /// sender is not an IRepository is ignored.
        /// </summary>
        private void InMemoryUnitOfWork_EntityAdded(object sender, InMemoryEntityEventArgs e)
        {
            if (sender is IRepository)
            {
                EntityAddedToRepository((IRepository)sender, e.Entity);
            }
        }

        /// <summary>
        /// Forwards repository remove events to the cascade in EntityRemovedFromRepository under
        /// the same sender check.
        /// </summary>
        private void InMemoryUnitOfWork_EntityRemoved(object sender, InMemoryEntityEventArgs e)
        {
            if (sender is IRepository)
            {
                EntityRemovedFromRepository((IRepository)sender, e.Entity);
            }
        }

        public bool DefaultSecurityCheck
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the pending changes and returns how many of them found a repository. Example: 2
        /// pending removals and 3 pending additions, all of registered types, give 5. Children
        /// moved by the cascades are not counted, because the handlers discard their own counts.
        /// </summary>
        public int SaveChanges()
        {
            // C# evaluates the left operand first, so removals are applied before additions. The
            // removal list is enumerated through a snapshot in RemoveEntitiesFromRepository.
            int result = this.RemoveEntitiesFromRepository(RemovedEntities) + this.AddEntitiesToRepository(AddedEntities);
            // Dropping both lists discards every recorded change, including any recorded while the
            // two lists were being applied, so the next unit of changes starts empty.
            RemovedEntities = null;
            AddedEntities = null;
            Committed = true;
            // The repositories are rehashed only after all adds and removals, so ReHash sees their
            // final contents.
            RefreshRepositories();
            return result;
        }

        public void Dispose()
        {
        }

        public IQuestionnaireVersion PublishQuestionnaire(int id, int versionId, int userId)
        {
            return null;
        }

        public IQuestionnaireVersion RestoreQuestionnaire(int id, int versionId, int userId)
        {
            return null;
        }

        /// <summary>
        /// Deletes one version in three steps: empty its contents, remove its theme and the version
        /// itself from their repositories, then save. Removing from a repository fires
        /// EntityRemoved, which cascades to the version's child collections. Because
        /// EmptyQuestionnaireVersion already saves and raises ContextReset, each call saves twice
        /// and raises ContextReset twice.
        /// </summary>
        public void DeleteQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion)
        {
            EmptyQuestionnaireVersion(_questionnaireVersion);
            // These removals go straight to the repositories rather than through a tracked
            // collection, so they take effect immediately and do not appear in the pending lists.
            Themes.Remove(_questionnaireVersion.Theme);
            QuestionnaireVersions.Remove(_questionnaireVersion);
            SaveChanges();
            ContextReset?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Deletes every version, then the questionnaire. Each version costs two SaveChanges calls
        /// and two ContextReset events, plus one more of each at the end. Example: a questionnaire
        /// with 2 versions causes 5 saves and 5 ContextReset events.
        /// </summary>
        public void DeleteQuestionnaire(IQuestionnaire _questionnaire)
        {
            // ToArray takes a snapshot, so the loop stays valid if deleting a version changes the
            // Versions collection.
            foreach (IQuestionnaireVersion questionnaireVersion in _questionnaire.Versions.ToArray<IQuestionnaireVersion>())
            {
                DeleteQuestionnaireVersion(questionnaireVersion);
            }
            Questionnaires.Remove(_questionnaire);
            SaveChanges();
            ContextReset?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Clears a version's skip logics, blocks, choice lists and shortcuts, then saves and
        /// raises ContextReset. Each loop enumerates a ToArray snapshot because removing items can
        /// change the collection being walked.
        /// </summary>
        public void EmptyQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion)
        {
            // Skip logics are taken out of their repository directly, which fires the SkipLogic
            // removal cascade for their conditions.
            foreach (ISkipLogic skipLogic in _questionnaireVersion.SkipLogics.ToArray<ISkipLogic>())
            {
                this.SkipLogics.Remove(skipLogic);
                // Clearing the back-reference after the repository removal keeps the entity from
                // still pointing at the version it left.
                skipLogic.QuestionnaireVersion = null;
            }
            // Blocks, choice lists and shortcuts are removed through the owning entity's Delete
            // methods. Any change those make to a tracked ObservableCollection is recorded by
            // InMemoryUnitOfWork_CollectionChanged and applied by the SaveChanges below.
            foreach (IBlock block in _questionnaireVersion.Blocks.ToArray<IBlock>())
            {
                _questionnaireVersion.DeleteBlock(block);
            }
            foreach (IChoiceList choiceList in _questionnaireVersion.ChoiceLists.ToArray<IChoiceList>())
            {
                _questionnaireVersion.DeleteChoiceList(choiceList);
            }
            foreach (IShortcut shortcut in _questionnaireVersion.SurveyOption.Shortcuts.ToArray<IShortcut>())
            {
                _questionnaireVersion.SurveyOption.DeleteShortcut(shortcut);
            }
            SaveChanges();
            ContextReset?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Returns the choices whose ChoiceListId is in the given ids, sorted by list id and then
        /// by Position, regardless of the order of the ids. Example: ids {7, 3} yield the choices
        /// of list 3 in position order, then those of list 7. An empty id list yields nothing.
        /// </summary>
        public IEnumerable<IChoice> GetChoices(IEnumerable<int> choiceListIds)
        {
            return from choice in this.Choices.FindWhere(choice => choiceListIds.Contains(choice.ChoiceListId))
                   orderby choice.ChoiceListId, choice.Position
                   select choice;
        }

        /// <summary>
        /// Filters choice settings by ChoiceId, in the order FindWhere returns them; an empty id
        /// list yields nothing.
        /// </summary>
        public IEnumerable<IChoiceSetting> GetChoiceSettings(IEnumerable<int> choiceIds)
        {
            return this.ChoiceSettings
                       .FindWhere(choiceSetting => choiceIds.Contains(choiceSetting.ChoiceId));
        }

        /// <summary>
        /// Only entries in the localizable-text repository whose runtime type is ChoiceText are
        /// considered; other localizable text types are skipped. Both conditions must hold.
        /// Example: choice ids {5} and languages {"en", "fr"} return the English and French texts
        /// of choice 5 only.
        /// </summary>
        public IEnumerable<IChoiceText> GetChoiceTexts(IEnumerable<int> choiceIds, IEnumerable<string> languages)
        {
            return from choiceText in this.LocalizableTexts.OfType<ChoiceText>()
                   where choiceIds.Contains(choiceText.ChoiceId) && languages.Contains(choiceText.Language)
                   select choiceText;
        }

        /// <summary>
        /// Works like GetChoiceTexts, but picks TranslatableChoiceSetting instances out of the same
        /// localizable-text repository and filters them by choice id and language.
        /// </summary>
        public IEnumerable<ITranslatableChoiceSetting> GetTranslatableChoiceSettings(IEnumerable<int> choiceIds, IEnumerable<string> languages)
        {
            return from translatableChoiceSetting in this.LocalizableTexts.OfType<TranslatableChoiceSetting>()
                   where choiceIds.Contains(translatableChoiceSetting.ChoiceId) && languages.Contains(translatableChoiceSetting.Language)
                   select translatableChoiceSetting;
        }

        /// <summary>
        /// Projects each matching choice into a DTO carrying its id, its Version and its SkipLogic.
        /// Ids with no matching choice produce no entry.
        /// </summary>
        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceSkipLogics(IEnumerable<int> choiceIds)
        {
            return from choice in this.Choices.FindWhere(choice => choiceIds.Contains(choice.Id))
                   select new ChoiceSkipLogicDTO()
                   {
                       ChoiceId = choice.Id,
                       ChoiceVersion = choice.Version,
                       SkipLogic = choice.SkipLogic
                   };
        }

        /// <summary>
        /// Uses the same DTO as GetChoiceSkipLogics but fills its SkipLogic field with the choice's
        /// DisplayLogic, so callers read both kinds from one shape.
        /// </summary>
        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceDisplayLogics(IEnumerable<int> choiceIds)
        {
            return from choice in this.Choices.FindWhere(choice => choiceIds.Contains(choice.Id))
                   select new ChoiceSkipLogicDTO()
                   {
                       ChoiceId = choice.Id,
                       ChoiceVersion = choice.Version,
                       SkipLogic = choice.DisplayLogic
                   };
        }

        /// <summary>
        /// Constructs the entity and registers it immediately, so its EntityAdded cascade runs
        /// before the caller sees it. A type whose interfaces match no registered repository makes
        /// this throw InvalidProgramException instead of returning an unregistered entity.
        /// </summary>
        public override T CreateObject<T>()
        {
            T entity = new T();
            if (!AddEntityToRepository((IEntity)entity))
            {
                throw new InvalidProgramException("Type does not exists in unit of work");
            }
            return entity;
        }

        /// <summary>
        /// Tries each interface of the object's runtime type and returns the first one with a
        /// registered repository. A type that implements none of the registered interfaces gives
        /// null, which the callers treat as a failed add or remove.
        /// </summary>
        IRepository GetObjectRepository(object _object)
        {
            foreach (var interfaceType in _object.GetType().GetInterfaces())
            {
                var repository = GetRepository(interfaceType);
                if (repository != null)
                {
                    return repository;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts how many entities found a repository. The source is enumerated directly, so it
        /// must not change while the adds and their cascades run.
        /// </summary>
        int AddEntitiesToRepository(IEnumerable<IEntity> _entities)
        {
            int result = 0;
            foreach (var entity in _entities)
            {
                result += AddEntityToRepository(entity) ? 1 : 0;
            }
            return result;
        }

        /// <summary>
        /// Returning true means a repository was found and Add was called on it; it does not report
        /// whether the repository already held the entity.
        /// </summary>
        bool AddEntityToRepository(IEntity _entity)
        {
            var repository = GetObjectRepository(_entity);
            if (repository != null)
            {
                repository.Add(_entity);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts how many entities found a repository, like AddEntitiesToRepository. ToArray
        /// copies the sequence first, so the loop stays valid if the removal cascades modify the
        /// source collection, which would otherwise throw during enumeration.
        /// </summary>
        int RemoveEntitiesFromRepository(IEnumerable<IEntity> _entities)
        {
            int result = 0;
            foreach (var entity in _entities.ToArray())
            {
                result += RemoveEntityFromRepository(entity) ? 1 : 0;
            }
            return result;
        }

        /// <summary>
        /// Mirrors AddEntityToRepository: true once Remove was called on the matching repository,
        /// and false when the entity's type has no registered repository.
        /// </summary>
        bool RemoveEntityFromRepository(IEntity _entity)
        {
            var repository = GetObjectRepository(_entity);
            if (repository != null)
            {
                repository.Remove(_entity);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs when an entity enters a repository. By concrete class, it registers the children
        /// already in the entity's collections and subscribes to those ObservableCollections so
        /// later edits land in the pending lists. Children added here come back through this
        /// handler when their repositories raise EntityAdded, so the cascade descends the tree.
        /// Only the first matching branch of the else-if chain runs. Each cast requires the
        /// collection property to actually be an ObservableCollection of that element type.
        /// </summary>
        void EntityAddedToRepository(IRepository _repository, IEntity _entity)
        {
            if (_entity is QuestionnaireVersion)
            {
                var questionnaireVersion = (QuestionnaireVersion)_entity;
                // For each child collection, the existing children are registered first and the
                // collection is subscribed afterwards, so those initial children are not also
                // recorded as pending additions.
                AddEntitiesToRepository(questionnaireVersion.Blocks);
                ((ObservableCollection<Block>)questionnaireVersion.Blocks).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(questionnaireVersion.TerminationTexts);
                ((ObservableCollection<QuestionnaireTerminationText>)questionnaireVersion.TerminationTexts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(questionnaireVersion.MessageTexts);
                ((ObservableCollection<QuestionnaireMessageText>)questionnaireVersion.MessageTexts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(questionnaireVersion.ChoiceLists);
                ((ObservableCollection<ChoiceList>)questionnaireVersion.ChoiceLists).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(questionnaireVersion.Languages);
                ((ObservableCollection<QuestionnaireLanguage>)questionnaireVersion.Languages).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is Theme)
            {
                var theme = (Theme)_entity;
                AddEntitiesToRepository(theme.ThemeTexts);
                ((ObservableCollection<ThemeText>)theme.ThemeTexts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is SkipLogic)
            {
                var skipLogic = (SkipLogic)_entity;
                AddEntitiesToRepository(skipLogic.SkipLogicConditions);
                ((ObservableCollection<SkipLogicCondition>)skipLogic.SkipLogicConditions).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is SurveyOptions)
            {
                var surveyOptions = (SurveyOptions)_entity;
                AddEntitiesToRepository(surveyOptions.Shortcuts);
                ((ObservableCollection<Shortcut>)surveyOptions.Shortcuts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is Shortcut)
            {
                var shortcut = (Shortcut)_entity;
                AddEntitiesToRepository(shortcut.ButtonTexts);
                ((ObservableCollection<ShortcutButtonText>)shortcut.ButtonTexts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is QuestionType)
            {
                // Only the subscription is made here; settings definitions already in the
                // collection are not added to any repository.
                var questionType = (QuestionType)_entity;
                ((ObservableCollection<QuestionTypeSettingDefinition>)questionType.QuestionTypeSettingDefinitions).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is Block)
            {
                var block = (Block)_entity;
                AddEntitiesToRepository(block.Items);
                ((ObservableCollection<BlockItem>)block.Items).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(block.QuestionsRandomizations);
                ((ObservableCollection<QuestionsRandomization>)block.QuestionsRandomizations).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                // Single references such as a skip logic are not in a collection, so they are
                // added directly, and a null reference is skipped.
                if (block.SkipLogic != null)
                {
                    AddEntityToRepository(block.SkipLogic);
                }
            }
            else if (_entity is Question)
            {
                var question = (Question)_entity;
                AddEntitiesToRepository(question.ShortTexts);
                ((ObservableCollection<QuestionShortText>)question.ShortTexts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(question.Texts);
                ((ObservableCollection<QuestionText>)question.Texts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(question.Titles);
                ((ObservableCollection<QuestionTitle>)question.Titles).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(question.TranslatableQuestionSettings);
                ((ObservableCollection<TranslatableQuestionSetting>)question.TranslatableQuestionSettings).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(question.Settings);
                ((ObservableCollection<QuestionSetting>)question.Settings).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                AddEntitiesToRepository(question.Variables);
                ((ObservableCollection<Variable>)question.Variables).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                if (question.AskQuestionLogic != null)
                {
                    AddEntityToRepository(question.AskQuestionLogic);
                }
                if (question.SkipQuestionLogic != null)
                {
                    AddEntityToRepository(question.SkipQuestionLogic);
                }
            }
            else if (_entity is Variable)
            {
                var variable = (Variable)_entity;
                if (variable.SkipLogic != null)
                {
                    AddEntityToRepository(variable.SkipLogic);
                }
            }
            else if (_entity is ChoiceList)
            {
                var choiceList = (ChoiceList)_entity;
                AddEntitiesToRepository(choiceList.Choices);
                ((ObservableCollection<Choice>)choiceList.Choices).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is Choice)
            {
                // The Texts collection is subscribed, but texts already present are not added at
                // this point. Only later changes to the collection are recorded.
                var choice = (Choice)_entity;
                ((ObservableCollection<ChoiceText>)choice.Texts).CollectionChanged += InMemoryUnitOfWork_CollectionChanged;
                if (choice.SkipLogic != null)
                {
                    AddEntityToRepository(choice.SkipLogic);
                }
            }
        }

        /// <summary>
        /// Reverses EntityAddedToRepository when an entity leaves a repository. For each child
        /// collection, the handler is detached before the children are removed, so changes to that
        /// collection during or after the cascade are no longer recorded in the pending lists.
        /// Removing children raises their own EntityRemoved events, so the cascade descends just as
        /// adding does.
        /// </summary>
        void EntityRemovedFromRepository(IRepository _repository, IEntity _entity)
        {
            if (_entity is QuestionnaireVersion)
            {
                var questionnaireVersion = (QuestionnaireVersion)_entity;
                ((ObservableCollection<Block>)questionnaireVersion.Blocks).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(questionnaireVersion.Blocks);
                ((ObservableCollection<QuestionnaireTerminationText>)questionnaireVersion.TerminationTexts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(questionnaireVersion.TerminationTexts);
                ((ObservableCollection<QuestionnaireMessageText>)questionnaireVersion.MessageTexts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(questionnaireVersion.MessageTexts);
                ((ObservableCollection<ChoiceList>)questionnaireVersion.ChoiceLists).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(questionnaireVersion.ChoiceLists);
                ((ObservableCollection<QuestionnaireLanguage>)questionnaireVersion.Languages).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(questionnaireVersion.Languages);
            }
            else if (_entity is Theme)
            {
                var theme = (Theme)_entity;
                ((ObservableCollection<ThemeText>)theme.ThemeTexts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(theme.ThemeTexts);
            }
            else if (_entity is SkipLogic)
            {
                var skipLogic = (SkipLogic)_entity;
                ((ObservableCollection<SkipLogicCondition>)skipLogic.SkipLogicConditions).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(skipLogic.SkipLogicConditions);
            }
            else if (_entity is SurveyOptions)
            {
                var surveyOptions = (SurveyOptions)_entity;
                ((ObservableCollection<Shortcut>)surveyOptions.Shortcuts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(surveyOptions.Shortcuts);
            }
            else if (_entity is Shortcut)
            {
                var shortcut = (Shortcut)_entity;
                ((ObservableCollection<ShortcutButtonText>)shortcut.ButtonTexts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(shortcut.ButtonTexts);
            }
            else if (_entity is QuestionType)
            {
                var questionType = (QuestionType)_entity;
                ((ObservableCollection<QuestionTypeSettingDefinition>)questionType.QuestionTypeSettingDefinitions).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
            }
            else if (_entity is Block)
            {
                var block = (Block)_entity;
                ((ObservableCollection<BlockItem>)block.Items).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(block.Items);
                ((ObservableCollection<QuestionsRandomization>)block.QuestionsRandomizations).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(block.QuestionsRandomizations);
                if (block.SkipLogic != null)
                {
                    RemoveEntityFromRepository(block.SkipLogic);
                }
            }
            else if (_entity is Question)
            {
                var question = (Question)_entity;
                ((ObservableCollection<QuestionShortText>)question.ShortTexts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.ShortTexts);
                ((ObservableCollection<QuestionText>)question.Texts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.Texts);
                ((ObservableCollection<QuestionTitle>)question.Titles).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.Titles);
                ((ObservableCollection<TranslatableQuestionSetting>)question.TranslatableQuestionSettings).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.TranslatableQuestionSettings);
                ((ObservableCollection<QuestionSetting>)question.Settings).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.Settings);
                ((ObservableCollection<Variable>)question.Variables).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(question.Variables);
                if (question.AskQuestionLogic != null)
                {
                    RemoveEntityFromRepository(question.AskQuestionLogic);
                }
                if (question.SkipQuestionLogic != null)
                {
                    RemoveEntityFromRepository(question.SkipQuestionLogic);
                }
                // After its children and logic are gone, the question's link to its block is
                // cleared.
                question.Block = null;
            }
            else if (_entity is Variable)
            {
                var variable = (Variable)_entity;
                if (variable.SkipLogic != null)
                {
                    RemoveEntityFromRepository(variable.SkipLogic);
                }
                // The variable's link back to its question is cleared once its skip logic has been
                // removed.
                variable.Question = null;
            }
            else if (_entity is ChoiceList)
            {
                var choiceList = (ChoiceList)_entity;
                ((ObservableCollection<Choice>)choiceList.Choices).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                RemoveEntitiesFromRepository(choiceList.Choices);
            }
            else if (_entity is Choice)
            {
                var choice = (Choice)_entity;
                ((ObservableCollection<ChoiceText>)choice.Texts).CollectionChanged -= InMemoryUnitOfWork_CollectionChanged;
                // Unlike the add branch, removal also takes the choice's existing texts out of
                // their repository.
                RemoveEntitiesFromRepository(choice.Texts);
                if (choice.SkipLogic != null)
                {
                    RemoveEntityFromRepository(choice.SkipLogic);
                }
            }
        }

        /// <summary>
        /// Records edits to a tracked collection as pending changes, where an opposite edit cancels
        /// an earlier one. Example: adding a choice and removing it again before SaveChanges leaves
        /// both lists without it, so nothing is applied. Removing a stored choice and adding it
        /// back likewise cancels out. Items that are not IEntity are ignored.
        /// </summary>
        void InMemoryUnitOfWork_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are handled before new ones, so a Replace notification, which fills both
            // lists, records the removal first. A Reset notification, which ObservableCollection
            // raises on Clear, carries neither list and so records nothing.
            if (e.OldItems != null)
            {
                foreach (var entity in e.OldItems.OfType<IEntity>())
                {
                    // LinkedList.Remove drops only the first matching entry, so an entity added
                    // twice needs two removals to cancel out.
                    if (!AddedEntities.Remove(entity))
                    {
                        RemovedEntities.Add(entity);
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (var entity in e.NewItems.OfType<IEntity>())
                {
                    // A pending removal of the same entity is cancelled instead of being paired
                    // with a new add.
                    if (!RemovedEntities.Remove(entity))
                    {
                        AddedEntities.Add(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Yields the dictionary's repositories lazily, in the dictionary's own order. Registering
        /// a new repository while a caller is still enumerating makes the enumeration throw.
        /// </summary>
        public IEnumerable<IRepository> Repositories
        {
            get
            {
                foreach (var repository in _repositories.Values)
                {
                    yield return repository;
                }
            }
        }

        /// <summary>
        /// Registers the IIndexedQuestionProperty repository with the same event hooks as the
        /// constructor's repositories. Calling it again reuses the existing registration.
        /// </summary>
        void InitializeNonEntityRepository()
        {
            indexedQuestionProperties = CreateRepository<IIndexedQuestionProperty>();
        }

        /// <summary>
        /// The setter goes through SetRepository like the other repository properties. The getter
        /// returns null until this property is set or InitializeNonEntityRepository runs.
        /// </summary>
        public IRepository<IIndexedQuestionProperty> IndexedQuestionProperties
        {
            get
            {
                return indexedQuestionProperties;
            }
            set
            {
                indexedQuestionProperties = SetRepository(value);
            }
        }

        public void EnableLongOperationTimeout()
        {
        }
    }
}
