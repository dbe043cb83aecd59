/*
 * Provides a unit of work over an Entity Framework ObjectContext for the SAT questionnaire model.
 * Each build of the context registers one lazily created EFRepository per entity class in a
 * dictionary. Typed properties and GetRepository read from that dictionary. Publishing, restoring,
 * emptying and deleting questionnaires call stored procedures directly and then refresh or detach
 * the affected entities. Emptying and deleting also rebuild the whole context and raise
 * ContextReset. Bulk read methods call stored procedures filtered by id lists, this unit's version
 * and languages, and a SavingChanges handler drops some pending relationship deletions before each
 * save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;
using Evsano.Framework.Configuration;
using Evsano.Framework.DataAccessLayer;
using Torrira.Diagnostic;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Repositories;
using Block = Torrira.SAT.DAL.Entities.Block;
using Choice = Torrira.SAT.DAL.Entities.Choice;
using Questionnaire = Torrira.SAT.DAL.Entities.Questionnaire;
using QuestionAction = Torrira.SAT.DAL.Entities.QuestionAction;
using Shortcut = Torrira.SAT.DAL.Entities.Shortcut;
using Theme = Torrira.SAT.DAL.Entities.Theme;
using Variable = Torrira.SAT.DAL.Entities.Variable;

namespace Torrira.SAT.DAL.UnitOfWork {
    /// <summary>
    /// Holds one SATEntitiesContext at a time. Each EFRepository receives the context that exists
    /// when it is first used. After ContextReset, callers should fetch repositories again through
    /// the properties rather than keep the old instances.
    /// </summary>
    public class EFUnitOfWork : BaseUnitOfWork, IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Each field caches the Lazy stored in _repositories for one entity class, so the typed
        /// properties skip the dictionary lookup. They are reassigned whenever the context is
        /// rebuilt.
        /// </summary>
        private Lazy<IRepository> _questionnaireVersions;
        private Lazy<IRepository> _choices;
        private Lazy<IRepository> _blocks;
        private Lazy<IRepository> _skipLogicConditions;
        private Lazy<IRepository> _questionsRandomizations;
        private Lazy<IRepository> _blockItems;
        private Lazy<IRepository> _questionTypes;
        private Lazy<IRepository> _questionTypeGroups;
        private Lazy<IRepository> _variables;
        private Lazy<IRepository> _choiceSettings;
        private Lazy<IRepository> _questionSettings;
        private Lazy<IRepository> _questionSettingDefinitions;
        private Lazy<IRepository> _questionActions;
        private Lazy<IRepository> _surveyOptions;
        private Lazy<IRepository> _messageCodes;
        private Lazy<IRepository> _questionnaireLanguages;
        private Lazy<IRepository> _themeDefaultTexts;
        private Lazy<IRepository> _localizableTexts;
        private Lazy<IRepository> _choiceLists;
        private Lazy<IRepository> _shortcuts;
        private Lazy<IRepository> _skipLogics;
        private Lazy<IRepository> _categories;
        private Lazy<IRepository> _blocksRandomizations;
        private Lazy<IRepository> _themes;
        private Lazy<IRepository> _themeElementProperties;
        private Lazy<IRepository> _questionTypeStyles;
        private Lazy<IRepository> _questionTypeStyleProperties;
        private Lazy<IRepository> _questionActionProperties;
        private Lazy<IRepository> _questionnaires;
        private Lazy<IRepository> _questionnaireQuestionTypeStyleProperties;
        private Lazy<IRepository> _questionnaireQuestionTypeStyles;
        private Lazy<IRepository> _defaultMessageTexts;
        private Lazy<IRepository> _variableSettingDefinitions;
        private Lazy<IRepository> _variableSettings;
        private Lazy<IRepository> _indexedQuestionReferences;
        /// <summary>
        /// The current context. It is null between DisposeContext and CreateContext and after
        /// Dispose, and members that use it then throw a NullReferenceException.
        /// </summary>
        private SATEntitiesContext context;

        private void CreateRepositories() {
            // A fresh dictionary is made on every context build, so no Lazy, and no repository
            // bound to the old context, survives a reset. This is also why
            // CreateNonEntityRepositories must run after this method.
            _repositories = new Dictionary<Type, Lazy<IRepository>>(37);
            // Registration is keyed by the concrete class T, while each property casts to
            // IRepository of the interface I. GetRepository looks entries up by the same class
            // key.
            _questionnaireVersions = CreateRepository<IQuestionnaireVersion, QuestionnaireVersion>();
            _choices = CreateRepository<IChoice, Choice>();
            _blocks = CreateRepository<IBlock, Block>();
            _skipLogicConditions = CreateRepository<ISkipLogicCondition, SkipLogicCondition>();
            _questionsRandomizations = CreateRepository<IQuestionsRandomization, QuestionsRandomization>();
            _blockItems = CreateRepository<IBlockItem, BlockItem>();
            _questionTypes = CreateRepository<IQuestionType, QuestionType>();
            _questionTypeGroups = CreateRepository<IQuestionTypeGroup, QuestionTypeGroup>();
            _variables = CreateRepository<IVariable, Variable>();
            _choiceSettings = CreateRepository<IChoiceSetting, ChoiceSetting>();
            _questionSettings = CreateRepository<IQuestionSetting, QuestionSetting>();
            _questionSettingDefinitions = CreateRepository<IQuestionSettingDefinition, QuestionSettingDefinition>();
            _questionActions = CreateRepository<IQuestionAction, QuestionAction>();
            _surveyOptions = CreateRepository<ISurveyOptions, SurveyOptions>();
            _messageCodes = CreateRepository<IMessageCode, MessageCode>();
            _questionnaireLanguages = CreateRepository<IQuestionnaireLanguage, QuestionnaireLanguage>();
            _themeDefaultTexts = CreateRepository<IThemeDefaultText, ThemeDefaultText>();
            _localizableTexts = CreateRepository<ILocalizableText, LocalizableText>();
            _choiceLists = CreateRepository<IChoiceList, ChoiceList>();
            _shortcuts = CreateRepository<IShortcut, Shortcut>();
            _skipLogics = CreateRepository<ISkipLogic, SkipLogic>();
            _categories = CreateRepository<ICategory, Category>();
            _blocksRandomizations = CreateRepository<IBlocksRandomization, BlocksRandomization>();
            _themes = CreateRepository<ITheme, Theme>();
            _themeElementProperties = CreateRepository<IThemeElementProperty, ThemeElementProperty>();
            _questionTypeStyles = CreateRepository<IQuestionTypeStyle, QuestionTypeStyle>();
            _questionTypeStyleProperties = CreateRepository<IQuestionTypeStyleProperty, QuestionTypeStyleProperty>();
            _questionActionProperties = CreateRepository<IQuestionActionProperty, QuestionActionProperty>();
            _questionnaires = CreateRepository<IQuestionnaire, Questionnaire>();
            _questionnaireQuestionTypeStyleProperties = CreateRepository<IQuestionnaireQuestionTypeStyleProperty, QuestionnaireQuestionTypeStyleProperty>();
            _questionnaireQuestionTypeStyles = CreateRepository<IQuestionnaireQuestionTypeStyle, QuestionnaireQuestionTypeStyle>();
            _defaultMessageTexts = CreateRepository<IDefaultMessageText, DefaultMessageText>();
            _variableSettingDefinitions = CreateRepository<IVariableSettingDefinition, VariableSettingDefinition>();
            _variableSettings = CreateRepository<IVariableSetting, VariableSetting>();
            _indexedQuestionReferences = CreateRepository<IIndexedQuestionReference, IndexedQuestionReference>();
        }

        /// <summary>
        /// Returns the Lazy already registered for T, or registers a new one. The EFRepository
        /// itself is built only on the first Value access, and it reads the context field and
        /// Version at that moment, not when the Lazy is created.
        /// </summary>
        private Lazy<IRepository> CreateRepository<I, T>()
            where I : IEntity
            where T : class, I {
            Lazy<IRepository> _rep = null;
            if (!_repositories.TryGetValue(typeof(T), out _rep)) {
                _rep = new Lazy<IRepository>(() => new EFRepository<I, T>(context, Version));
                _repositories.Add(typeof(T), _rep);
            }
            return _rep;
        }

        private IRepository<I> GetRepository<I, T>()
            where I : IEntity
            where T : class, I {
            // Casts the untyped result. If nothing is registered for T or any of its base classes,
            // the result is null rather than an exception.
            return (IRepository<I>)GetRepository(typeof(T));
        }

        /// <summary>
        /// Tries the exact type first, then walks up the base-type chain. For a class deriving from
        /// Choice, it finds Choice's repository after one step. Reaching System.Object, whose
        /// BaseType is null, ends the search with null. A hit forces that repository to be created.
        /// </summary>
        private IRepository GetRepository(Type _type) {
            Lazy<IRepository> _rep = null;
            if (_repositories.TryGetValue(_type, out _rep)) {
                return _rep.Value;
            }
            if (_type.BaseType != null) {
                return GetRepository(_type.BaseType);
            }
            return null;
        }

        /// <summary>
        /// Each property creates its repository on first read and returns that same instance until
        /// the next context reset.
        /// </summary>
        public IRepository<IQuestionnaireVersion> QuestionnaireVersions { get { return (IRepository<IQuestionnaireVersion>)_questionnaireVersions.Value; } }
        public IRepository<IChoice> Choices { get { return (IRepository<IChoice>)_choices.Value; } }
        public IRepository<IBlock> Blocks { get { return (IRepository<IBlock>)_blocks.Value; } }
        public IRepository<ISkipLogicCondition> SkipLogicConditions { get { return (IRepository<ISkipLogicCondition>)_skipLogicConditions.Value; } }
        public IRepository<IQuestionsRandomization> QuestionsRandomizations { get { return (IRepository<IQuestionsRandomization>)_questionsRandomizations.Value; } }
        public IRepository<IBlockItem> BlockItems { get { return (IRepository<IBlockItem>)_blockItems.Value; } }
        public IRepository<IQuestionType> QuestionTypes { get { return (IRepository<IQuestionType>)_questionTypes.Value; } }
        public IRepository<IQuestionTypeGroup> QuestionTypeGroups { get { return (IRepository<IQuestionTypeGroup>)_questionTypeGroups.Value; } }
        public IRepository<IVariable> Variables { get { return (IRepository<IVariable>)_variables.Value; } }
        public IRepository<IChoiceSetting> ChoiceSettings { get { return (IRepository<IChoiceSetting>)_choiceSettings.Value; } }
        public IRepository<IQuestionSetting> QuestionSettings { get { return (IRepository<IQuestionSetting>)_questionSettings.Value; } }
        public IRepository<IQuestionSettingDefinition> QuestionSettingDefinitions { get { return (IRepository<IQuestionSettingDefinition>)_questionSettingDefinitions.Value; } }
        public IRepository<IQuestionAction> QuestionActions { get { return (IRepository<IQuestionAction>)_questionActions.Value; } }
        public IRepository<ISurveyOptions> SurveyOptions { get { return (IRepository<ISurveyOptions>)_surveyOptions.Value; } }
        public IRepository<IMessageCode> MessageCodes { get { return (IRepository<IMessageCode>)_messageCodes.Value; } }
        public IRepository<IQuestionnaireLanguage> QuestionnaireLanguages { get { return (IRepository<IQuestionnaireLanguage>)_questionnaireLanguages.Value; } }
        public IRepository<IThemeDefaultText> ThemeDefaultTexts { get { return (IRepository<IThemeDefaultText>)_themeDefaultTexts.Value; } }
        public IRepository<ILocalizableText> LocalizableTexts { get { return (IRepository<ILocalizableText>)_localizableTexts.Value; } }
        public IRepository<IChoiceList> ChoiceLists { get { return (IRepository<IChoiceList>)_choiceLists.Value; } }
        public IRepository<IShortcut> Shortcuts { get { return (IRepository<IShortcut>)_shortcuts.Value; } }
        public IRepository<ISkipLogic> SkipLogics { get { return (IRepository<ISkipLogic>)_skipLogics.Value; } }
        public IRepository<ICategory> Categories { get { return (IRepository<ICategory>)_categories.Value; } }
        public IRepository<IBlocksRandomization> BlocksRandomizations { get { return (IRepository<IBlocksRandomization>)_blocksRandomizations.Value; } }
        public IRepository<ITheme> Themes { get { return (IRepository<ITheme>)_themes.Value; } }
        public IRepository<IThemeElementProperty> ThemeElementProperties { get { return (IRepository<IThemeElementProperty>)_themeElementProperties.Value; } }
        public IRepository<IQuestionTypeStyle> QuestionTypeStyles { get { return (IRepository<IQuestionTypeStyle>)_questionTypeStyles.Value; } }
        public IRepository<IQuestionTypeStyleProperty> QuestionTypeStyleProperties { get { return (IRepository<IQuestionTypeStyleProperty>)_questionTypeStyleProperties.Value; } }
        public IRepository<IQuestionActionProperty> QuestionActionProperties { get { return (IRepository<IQuestionActionProperty>)_questionActionProperties.Value; } }
        public IRepository<IQuestionnaire> Questionnaires {
            get {
                return (IRepository<IQuestionnaire>)_questionnaires.Value;
            }
        }
        public IRepository<IQuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties { get { return (IRepository<IQuestionnaireQuestionTypeStyleProperty>)_questionnaireQuestionTypeStyleProperties.Value; } }
        public IRepository<IQuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles { get { return (IRepository<IQuestionnaireQuestionTypeStyle>)_questionnaireQuestionTypeStyles.Value; } }
        public IRepository<IDefaultMessageText> DefaultMessageTexts { get { return (IRepository<IDefaultMessageText>)_defaultMessageTexts.Value; } }
        public IRepository<IVariableSettingDefinition> VariableSettingDefinitions { get { return (IRepository<IVariableSettingDefinition>)_variableSettingDefinitions.Value; } }
        public IRepository<IVariableSetting> VariableSettings { get { return (IRepository<IVariableSetting>)_variableSettings.Value; } }
        public IRepository<IIndexedQuestionReference> IndexedQuestionReferences { get { return (IRepository<IIndexedQuestionReference>)_indexedQuestionReferences.Value; } }

        /// <summary>
        /// Set only by the constructors; the one-argument constructor leaves it at 0.
        /// </summary>
        public int ClientId { get; private set; }

        public EFUnitOfWork(string connectionString)
            : this(connectionString, default(int), default(int)) {
        }

        private string connectionString;
        /// <summary>
        /// Maps each registered entity class to its Lazy repository. CreateRepositories swaps in a
        /// new map on every context build.
        /// </summary>
        private IDictionary<Type, Lazy<IRepository>> _repositories = new Dictionary<Type, Lazy<IRepository>>(35);

        /// <summary>
        /// Version must be assigned before CreateContext runs, because the repository factories and
        /// stored procedure calls read it.
        /// </summary>
        public EFUnitOfWork(string connectionString, int clientId, int version) {
            ClientId = clientId;
            this.connectionString = connectionString;
            Version = version;

            CreateContext();
        }

        /// <summary>
        /// Unsubscribes the SavingChanges handler before disposing, so the old context keeps no
        /// reference back to this unit of work. When context is already null, only the null
        /// assignment runs.
        /// </summary>
        private void DisposeContext() {
            if (context != null) {
                context.SavingChanges -= FixCascadeDeleteForSingularAssociations;
                context.Dispose();
            }

            context = null;
        }

        private void CreateContext() {
            string connectionString = string.Format(@"metadata=res://*/SAT.SATEntities.csdl|res://*/SAT.SATEntities.ssdl|res://*/SAT.SATEntities.msl;provider=System.Data.SqlClient;provider connection string="";{0}""", this.connectionString);

            context = new SATEntitiesContext(connectionString);
            // Navigation properties load on first access, which issues extra queries through this
            // context.
            context.ContextOptions.LazyLoadingEnabled = true;
            // Every SaveChanges on this context first runs
            // FixCascadeDeleteForSingularAssociations.
            context.SavingChanges += FixCascadeDeleteForSingularAssociations;
            CreateRepositories();
            // Must follow CreateRepositories, which replaces the dictionary that this registration
            // is added to.
            CreateNonEntityRepositories();
        }

        /// <summary>
        /// Cached Lazy for IndexedQuestionProperty. It lives in the same dictionary as the entity
        /// repositories, so it is also yielded by Repositories.
        /// </summary>
        private Lazy<IRepository> indexedQuestionProperties;

        private void CreateNonEntityRepositories() {
            indexedQuestionProperties = CreateRepository<IIndexedQuestionProperty, IndexedQuestionProperty>();
        }

        /// <summary>
        /// Raised after EmptyQuestionnaireVersion, DeleteQuestionnaireVersion or
        /// DeleteQuestionnaire has rebuilt the context. Subscribers stay attached across resets
        /// because the event belongs to this object, not to the context.
        /// </summary>
        public event ContextResetEventHandler ContextReset;

        /// <summary>
        /// Disposing discards any tracked changes not yet saved. Entities and repositories obtained
        /// before the reset belong to the disposed context, and the event lets their holders reload
        /// them.
        /// </summary>
        private void ResetContext() {
            DisposeContext();
            CreateContext();

            if (ContextReset != null) {
                ContextReset(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sets the command timeout for all later commands on this context to the configured
        /// SqlLongOperationTimeout in seconds, or 900 when it is not configured. The setting lasts
        /// until the context is rebuilt.
        /// </summary>
        public void EnableLongOperationTimeout() {
            context.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout",
                900); // 900 seconds == 15 minutes
        }

        private int Version { get; set; }

        public void Dispose() {
            DisposeContext();
        }

        /// <summary>
        /// Always true for this implementation.
        /// </summary>
        public bool DefaultSecurityCheck { get { return true; } }

        /// <summary>
        /// Raises SavingChanges, which runs the cascade fix, then writes all pending changes. The
        /// return value is the number of objects that were Added, Modified or Deleted when the save
        /// began.
        /// </summary>
        public int SaveChanges() {
            return context.SaveChanges();
        }

        /// <summary>
        /// Creates the entity through the context, then passes it to Add on the repository
        /// registered for T or its nearest registered base class. When no repository matches,
        /// GetRepository returns null and the Add call throws a NullReferenceException.
        /// </summary>
        public override T CreateObject<T>() {
            T result = context.CreateObject<T>();
            GetRepository(typeof(T)).Add(result);
            return result;
        }

        /// <summary>
        /// Publishes a questionnaire
        /// </summary> 
        /// <param name="id">The id of the questionnaire to publish.</param> 
        /// <param name="versionId">The version the new version should get.</param> 
        /// <param name="userId">The id of the user who is publishing the questionnaire.</param> 
        /// <returns>Returns the newly published questionnaire version.</returns> 
        public IQuestionnaireVersion PublishQuestionnaire(int id, int versionId, int userId) {
            try {
                // Loading the questionnaire through the repository makes the context track it,
                // which the Refresh after the procedure requires.
                IQuestionnaire questionnaire = Questionnaires.FindById(id);

                // Counts the version rows before publishing, so the code can check afterwards that
                // exactly one was added. For example, 3 existing versions must become 4.
                int oldCount = context.QuestionnaireVersions.Where(qv => qv.Id == id).Select(qv => qv.Version).Count();

                // The procedure reports bit flags through this output parameter. If it is left
                // NULL, the int cast below throws, and the catch logs and rethrows that exception.
                SqlParameter pErrorFlags = new SqlParameter("@errorFlags", SqlDbType.Int) {
                    Direction = ParameterDirection.Output
                };
                // Publishing can run long, so the long timeout (the config value or 900 seconds)
                // is set here. It stays in force for later commands on this context.
                context.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                context.ExecuteStoreCommand("EXEC VX_sp_PublishQuestionnaire @iQuestionnaireId, @iVersion, @iUserId, @errorFlags output"
                    , new object[]{
                        new SqlParameter("@iQuestionnaireId", id),
                        new SqlParameter("@iVersion", versionId),
                        new SqlParameter("@iUserId", userId), 
                        pErrorFlags });
                // StoreWins overwrites the tracked questionnaire with the database values the
                // procedure changed, discarding local edits to it. This happens before the error
                // flags are checked.
                context.Refresh(RefreshMode.StoreWins, questionnaire);

                // Flag 2 aborts here with an exception; flag 1 is only logged.
                HandlePublishQuestionnaireErrors(id, versionId, userId, (int)pErrorFlags.Value);

                // If the count did not grow by exactly one, for example when the procedure added
                // no row or more than one, the call fails with a generic message token.
                if (oldCount + 1 != context.QuestionnaireVersions.Where(_qv => _qv.Id == id).Select(_qv => _qv.Version).Count())
                    throw new Exception("##ErrorPublishingQuestionnaire##");

                //  we select an existing version from the database in here because, 
                //     the stored procedure do not return any value back, so we get 
                //     the data we need from the database.

                return context.QuestionnaireVersions
                    .Where(qv => qv.Id == id)
                    .OrderByDescending(qv => qv.Version)
                    .First();
            } catch (Exception _ex) {
                // Every failure, including the flag and count checks, is logged here and rethrown
                // with its original stack trace.
                Logger.Error(_ex);
                throw;
            }
        }

        /// <summary>
        /// Tests each bit on its own. For errorFlags 3, the bit-1 message is logged and then the
        /// bit-2 exception is thrown. Any other bits are ignored.
        /// </summary>
        private void HandlePublishQuestionnaireErrors(int id, int versionId, int userId, int errorFlags) {
            if ((errorFlags & 0x00000001) == 0x00000001) {
                Logger.Error(new Exception(string.Format("The publication of the questionnaire {0} also published other questionnaire.", id)));
            }

            if ((errorFlags & 0x00000002) == 0x00000002) {
                throw new PublishQuestionnaireAlreadyInProgressException();
            }
        }

        /// <summary>
        /// Uses the same procedure-call pattern and shared flag handling as PublishQuestionnaire,
        /// but without the version count check. It returns the version numbered 0 for the
        /// questionnaire, and First throws InvalidOperationException if that row is missing.
        /// </summary>
        public IQuestionnaireVersion RestoreQuestionnaire(int id, int versionId, int userId) {
            try {
                IQuestionnaire questionnaire = Questionnaires.FindById(id);

                SqlParameter pErrorFlags = new SqlParameter("@errorFlags", SqlDbType.Int) {
                    Direction = ParameterDirection.Output
                };
                context.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                context.ExecuteStoreCommand("EXEC VX_sp_RestoreQuestionnaireVersion @iQuestionnaireId, @iVersion, @iUserId, @errorFlags output"
                    , new object[]{
                        new SqlParameter("@iQuestionnaireId", id),
                        new SqlParameter("@iVersion", versionId),
                        new SqlParameter("@iUserId", userId), 
                        pErrorFlags });
                // As in publishing, the tracked questionnaire takes the database values left by
                // the procedure, before any flag can throw.
                context.Refresh(RefreshMode.StoreWins, questionnaire);

                HandlePublishQuestionnaireErrors(id, versionId, userId, (int)pErrorFlags.Value);

                //  we select an existing version from the database in here because, 
                //     the stored procedure do not return any value back, so we get 
                //     the data we need from the database.

                return context.QuestionnaireVersions
                    .Where(qv => qv.Id == id && qv.Version == 0)
                    .First();
            } catch (Exception _ex) {
                Logger.Error(_ex);
                throw;
            }
        }

        /// <summary>
        /// Passes the version's Id and Version through the {0} and {1} placeholders, which become
        /// command parameters. The passed object must be tracked by this context for Refresh, and
        /// the reset afterwards drops every other unsaved change.
        /// </summary>
        public void EmptyQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion) {
            context.ExecuteStoreCommand("EXEC VX_sp_EmptyQuestionnaireVersion {0}, {1}", _questionnaireVersion.Id, _questionnaireVersion.Version);
            context.Refresh(RefreshMode.StoreWins, _questionnaireVersion);

            //  reset the context so that all objects that where deleted are fetched again from the database.
            ResetContext();
        }

        public void DeleteQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion) {
            context.ExecuteStoreCommand("EXEC VX_sp_DeleteQuestionnaireVersion {0}, {1}", _questionnaireVersion.Id, _questionnaireVersion.Version);
            // Detaching stops the context from tracking the row the procedure already removed,
            // before the context is thrown away.
            context.ObjectStateManager.ChangeObjectState(_questionnaireVersion, EntityState.Detached);

            //  reset the context so that all objects that where deleted are fetched again from the database.
            ResetContext();
        }

        /// <summary>
        /// Same pattern for a whole questionnaire: the procedure deletes it in the database, the
        /// object is detached, and the reset drops every other cached entity.
        /// </summary>
        public void DeleteQuestionnaire(IQuestionnaire _questionnaire) {
            context.ExecuteStoreCommand("EXEC VX_sp_DeleteQuestionnaire {0}", _questionnaire.Id);
            context.ObjectStateManager.ChangeObjectState(_questionnaire, EntityState.Detached);

            //  reset the context so that all objects that where deleted are fetched again from the database.
            ResetContext();
        }

        #region Questionnaire Tasks

        /// <summary>
        /// Sends the id list and this unit's Version to the procedure and materializes each row as
        /// a Choice. The returned ObjectResult can be enumerated only once, so callers that need
        /// the rows twice must copy them.
        /// </summary>
        public IEnumerable<IChoice> GetChoices(IEnumerable<int> choiceListIds) {
            return context.ExecuteStoreQuery<Choice>(
                "EXEC VX_sp_GetChoices @choiceListIds, @version",
                IdListSqlParameter.Create("@choiceListIds", choiceListIds),
                new SqlParameter("@version", Version));
        }

        /// <summary>
        /// Same pattern as GetChoices, keyed by choice ids and materialized as ChoiceSetting.
        /// </summary>
        public IEnumerable<IChoiceSetting> GetChoiceSettings(IEnumerable<int> choiceIds) {
            return context.ExecuteStoreQuery<ChoiceSetting>(
                "EXEC VX_sp_GetChoiceSettings @choiceIds, @version",
                IdListSqlParameter.Create("@choiceIds", choiceIds),
                new SqlParameter("@version", Version));
        }

        /// <summary>
        /// Adds a language-list parameter to the choice ids and version, and materializes rows as
        /// ChoiceText.
        /// </summary>
        public IEnumerable<IChoiceText> GetChoiceTexts(IEnumerable<int> choiceIds, IEnumerable<string> languages) {
            return context.ExecuteStoreQuery<ChoiceText>(
                "EXEC VX_sp_GetChoiceTexts @choiceIds, @version, @languages",
                IdListSqlParameter.Create("@choiceIds", choiceIds),
                new SqlParameter("@version", Version),
                LanguageListSqlParameter.Create("@languages", languages));
        }

        /// <summary>
        /// Same parameters as GetChoiceTexts, materialized as TranslatableChoiceSetting.
        /// </summary>
        public IEnumerable<ITranslatableChoiceSetting> GetTranslatableChoiceSettings(IEnumerable<int> choiceIds, IEnumerable<string> languages) {
            return context.ExecuteStoreQuery<TranslatableChoiceSetting>(
                "EXEC VX_sp_GetTranslatableChoiceSettings @choiceIds, @version, @languages",
                IdListSqlParameter.Create("@choiceIds", choiceIds),
                new SqlParameter("@version", Version),
                LanguageListSqlParameter.Create("@languages", languages));
        }

        /// <summary>
        /// Rows arrive as ExportChoiceSkipLogicDTO. Enumerate, run over the query's enumerator,
        /// converts each one to a ChoiceSkipLogicDTO with FromExport.
        /// </summary>
        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceSkipLogics(IEnumerable<int> choiceIds) {
            return context.ExecuteStoreQuery<ExportChoiceSkipLogicDTO>(
                "EXEC VX_sp_GetChoiceSkipLogics @choiceIds, @version",
                    IdListSqlParameter.Create("@choiceIds", choiceIds),
                    new SqlParameter("@version", Version))
                .GetEnumerator()
                .Enumerate(ChoiceSkipLogicDTO.FromExport);
        }

        /// <summary>
        /// Identical to GetChoiceSkipLogics except for the procedure called.
        /// </summary>
        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceDisplayLogics(IEnumerable<int> choiceIds) {
            return context.ExecuteStoreQuery<ExportChoiceSkipLogicDTO>(
                "EXEC VX_sp_GetChoiceDisplayLogics @choiceIds, @version",
                    IdListSqlParameter.Create("@choiceIds", choiceIds),
                    new SqlParameter("@version", Version))
                .GetEnumerator()
                .Enumerate(ChoiceSkipLogicDTO.FromExport);
        }

        /// <summary>
        /// Reading Value on each entry creates every registered repository, including the
        /// IndexedQuestionProperty one. The dictionary is read when iteration starts, not when the
        /// property is read.
        /// </summary>
        public IEnumerable<IRepository> Repositories {
            get {
                foreach (var value in _repositories.Values) {
                    yield return value.Value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Same lazy pattern as the entity repository properties, but registered by
        /// CreateNonEntityRepositories.
        /// </summary>
        public IRepository<IIndexedQuestionProperty> IndexedQuestionProperties { get { return (IRepository<IIndexedQuestionProperty>)indexedQuestionProperties.Value; } }

        /// <summary>
        /// All singular relationships are marked as "Delete Cascade" and there is one part of the code 
        /// which will alter the key of the entity which loads a child. So, after that, when the context will
        /// try to delete the child, we will get a key not found exception, so the following code
        /// will attempt to fix that issue. When both the parent and the child is being deleted,
        /// we remove the Deletion tracking for child and leave it for the parent, the idea behind this is,
        /// when we try to delete the childern of a given parent entity .. if the parent entity is deleted
        /// the childern will automatically get deleted as well, and since this child association is singular, 
        /// we are good to go.
        /// </summary>
        public void FixCascadeDeleteForSingularAssociations(
            object sender,
            EventArgs args) {
            // Runs before every save. Only deleted relationship entries are examined, and only for
            // associations where neither end has multiplicity Many, meaning one-to-one or
            // one-to-zero-or-one.
            foreach (var entry in context.ObjectStateManager.GetObjectStateEntries(
                EntityState.Deleted).Where(
                    e => e.IsRelationship &&
                         AssociationIsSingular(e))) {
                // A relationship deletion is kept out of the save when one end cascades deletes
                // and that end's entity is tracked and deleted while the other end is not. For
                // example, if end 0 cascades and is deleted while end 1 is Unchanged, the entry is
                // accepted. If both ends are deleted, neither branch matches and the entry is left
                // for SaveChanges.
                if ((IsDeleteCascade(entry, 0) &&
                    (EndIsPresentAndDeleted(entry, 0) &&
                     !EndIsPresentAndDeleted(entry, 1))) ||
                    (IsDeleteCascade(entry, 1) &&
                     (EndIsPresentAndDeleted(entry, 1) &&
                      !EndIsPresentAndDeleted(entry, 0)))) {
                    // Calling AcceptChanges on a Deleted entry removes it from the state manager,
                    // so no delete for this relationship is sent.
                    entry.AcceptChanges();
                }
            }
        }

        private bool IsDeleteCascade(
            ObjectStateEntry entry,
            int index) {
            // Field 0 or 1 of a relationship record describes one association end. The
            // DeleteBehavior in its metadata tells whether the model marks that end as cascading
            // deletes.
            return ((AssociationEndMember)((IExtendedDataRecord)entry.OriginalValues)
                .DataRecordInfo.FieldMetadata [index].FieldType).DeleteBehavior ==
                   OperationAction.Cascade;
        }

        private bool EndIsPresentAndDeleted(
            ObjectStateEntry entry,
            int index) {
            // OriginalValues at index 0 or 1 of a relationship entry holds that end's EntityKey.
            // An entity the context does not track counts as not deleted.
            ObjectStateEntry end = null;
            if (!context.ObjectStateManager.TryGetObjectStateEntry(
                entry.OriginalValues [index], out end)) {
                return false;
            }
            return end.State == EntityState.Deleted;
        }

        private bool AssociationIsSingular(
            ObjectStateEntry entry) {
            // Both ends must be non-Many, so a one-to-many association is never changed by the
            // fix.
            var info = ((IExtendedDataRecord)entry.OriginalValues).DataRecordInfo;
            return EndIsSingular(info, 0) && EndIsSingular(info, 1);
        }

        private bool EndIsSingular(
            DataRecordInfo dataRecordInfo, int index) {
            // Multiplicity One or ZeroOrOne counts as singular.
            return ((AssociationEndMember)dataRecordInfo.FieldMetadata [index].FieldType)
                       .RelationshipMultiplicity !=
                   RelationshipMultiplicity.Many;
        }
    }
}
