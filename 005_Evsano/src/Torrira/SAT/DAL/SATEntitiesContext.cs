#pragma warning disable 1591

namespace Torrira.SAT.DAL
{
    using System.Data.Objects;
    using Torrira.SAT.DAL.Entities;
    
    /// <summary>
    /// There are no comments for SATEntitiesContext in the schema.
    /// </summary>
    public class SATEntitiesContext : ObjectContext
    {
        /// <summary>
        /// Must match the "name=" value passed by the parameterless constructor; the "name=" form
        /// makes the provider look up the connection string entry in the application configuration
        /// file instead of treating this text as a connection string itself.
        /// </summary>
        public const string ConnectionString = "name=SATEntitiesContext";

        /// <summary>
        /// Must match the container name every constructor passes to the base class and the entity
        /// container name in the model metadata, or the typed sets below cannot be resolved.
        /// </summary>
        public const string ContainerName = "SATEntitiesContext";

        /// <summary>
        /// Initializes a new SATEntitiesContext object using the connection string found in the 'SATEntitiesContext' section of the application configuration file.
        /// </summary>
        public SATEntitiesContext() : base("name=SATEntitiesContext", "SATEntitiesContext")
        {
			// Lazy loading is switched on in every constructor, so navigation properties are
			// loaded on first access. Each access can issue its own query, and it only works while
			// this context is still open.
			this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new SATEntitiesContext object.
        /// </summary>
        public SATEntitiesContext(string connectionString) : base(connectionString, "SATEntitiesContext")
        {
			// Kept the same as the parameterless constructor so that a context behaves the same
			// whichever connection source built it.
			this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new SATEntitiesContext object.
        /// </summary>
        public SATEntitiesContext(System.Data.EntityClient.EntityConnection connection) : base(connection, "SATEntitiesContext")
        {
			// The caller supplies the connection. Lazy loading is set here as in the other
			// constructors so that loading behaviour does not depend on how the context was
			// created.
			this.ContextOptions.LazyLoadingEnabled = true;
        }

        #region ObjectSet Properties
        /// <summary>
        /// Each set below is created on first access and then cached for the life of this context.
        /// Later reads return the same ObjectSet instance.
        /// </summary>
        private ObjectSet<QuestionnaireVersion> _questionnaireVersions;
        /// <summary>
        /// There are no comments for QuestionnaireVersions in the schema.
        /// </summary>
        public ObjectSet<QuestionnaireVersion> QuestionnaireVersions
        {
            // The string passed to CreateObjectSet must be the entity set name in the model's
            // container. A name that is not in the model throws when the property is first read,
            // not when the context is built. The same rule holds for every set below.
            get { return  _questionnaireVersions  ?? (_questionnaireVersions = CreateObjectSet<QuestionnaireVersion>("QuestionnaireVersions")); }
        }
        private ObjectSet<Choice> _choices;
        /// <summary>
        /// There are no comments for Choices in the schema.
        /// </summary>
        public ObjectSet<Choice> Choices
        {
            // The cache check is a plain null-coalescing assignment without locking, and
            // ObjectContext instances are not meant to be shared across threads.
            get { return  _choices  ?? (_choices = CreateObjectSet<Choice>("Choices")); }
        }
        private ObjectSet<Block> _blocks;
        /// <summary>
        /// There are no comments for Blocks in the schema.
        /// </summary>
        public ObjectSet<Block> Blocks
        {
            get { return  _blocks  ?? (_blocks = CreateObjectSet<Block>("Blocks")); }
        }
        private ObjectSet<SkipLogicCondition> _skipLogicConditions;
        /// <summary>
        /// There are no comments for SkipLogicConditions in the schema.
        /// </summary>
        public ObjectSet<SkipLogicCondition> SkipLogicConditions
        {
            get { return  _skipLogicConditions  ?? (_skipLogicConditions = CreateObjectSet<SkipLogicCondition>("SkipLogicConditions")); }
        }
        private ObjectSet<QuestionsRandomization> _questionsRandomizations;
        /// <summary>
        /// There are no comments for QuestionsRandomizations in the schema.
        /// </summary>
        public ObjectSet<QuestionsRandomization> QuestionsRandomizations
        {
            get { return  _questionsRandomizations  ?? (_questionsRandomizations = CreateObjectSet<QuestionsRandomization>("QuestionsRandomizations")); }
        }
        private ObjectSet<BlockItem> _blockItems;
        /// <summary>
        /// There are no comments for BlockItems in the schema.
        /// </summary>
        public ObjectSet<BlockItem> BlockItems
        {
            get { return  _blockItems  ?? (_blockItems = CreateObjectSet<BlockItem>("BlockItems")); }
        }
        private ObjectSet<QuestionType> _questionTypes;
        /// <summary>
        /// There are no comments for QuestionTypes in the schema.
        /// </summary>
        public ObjectSet<QuestionType> QuestionTypes
        {
            get { return  _questionTypes  ?? (_questionTypes = CreateObjectSet<QuestionType>("QuestionTypes")); }
        }
        private ObjectSet<QuestionTypeGroup> _questionTypeGroups;
        /// <summary>
        /// There are no comments for QuestionTypeGroups in the schema.
        /// </summary>
        public ObjectSet<QuestionTypeGroup> QuestionTypeGroups
        {
            get { return  _questionTypeGroups  ?? (_questionTypeGroups = CreateObjectSet<QuestionTypeGroup>("QuestionTypeGroups")); }
        }
        private ObjectSet<Variable> _variables;
        /// <summary>
        /// There are no comments for Variables in the schema.
        /// </summary>
        public ObjectSet<Variable> Variables
        {
            // Set names follow the pluralised entity names, so renaming an entity set in the model
            // means changing the literal here as well as the property.
            get { return  _variables  ?? (_variables = CreateObjectSet<Variable>("Variables")); }
        }
        private ObjectSet<ChoiceSetting> _choiceSettings;
        /// <summary>
        /// There are no comments for ChoiceSettings in the schema.
        /// </summary>
        public ObjectSet<ChoiceSetting> ChoiceSettings
        {
            get { return  _choiceSettings  ?? (_choiceSettings = CreateObjectSet<ChoiceSetting>("ChoiceSettings")); }
        }
        private ObjectSet<QuestionSetting> _questionSettings;
        /// <summary>
        /// There are no comments for QuestionSettings in the schema.
        /// </summary>
        public ObjectSet<QuestionSetting> QuestionSettings
        {
            get { return  _questionSettings  ?? (_questionSettings = CreateObjectSet<QuestionSetting>("QuestionSettings")); }
        }
        private ObjectSet<QuestionSettingDefinition> _questionSettingDefinitions;
        /// <summary>
        /// There are no comments for QuestionSettingDefinitions in the schema.
        /// </summary>
        public ObjectSet<QuestionSettingDefinition> QuestionSettingDefinitions
        {
            get { return  _questionSettingDefinitions  ?? (_questionSettingDefinitions = CreateObjectSet<QuestionSettingDefinition>("QuestionSettingDefinitions")); }
        }
        private ObjectSet<QuestionAction> _questionActions;
        /// <summary>
        /// There are no comments for QuestionActions in the schema.
        /// </summary>
        public ObjectSet<QuestionAction> QuestionActions
        {
            get { return  _questionActions  ?? (_questionActions = CreateObjectSet<QuestionAction>("QuestionActions")); }
        }
        private ObjectSet<SurveyOptions> _surveyOptions;
        /// <summary>
        /// There are no comments for SurveyOptions in the schema.
        /// </summary>
        public ObjectSet<SurveyOptions> SurveyOptions
        {
            get { return  _surveyOptions  ?? (_surveyOptions = CreateObjectSet<SurveyOptions>("SurveyOptions")); }
        }
        private ObjectSet<MessageCode> _messageCodes;
        /// <summary>
        /// There are no comments for MessageCodes in the schema.
        /// </summary>
        public ObjectSet<MessageCode> MessageCodes
        {
            get { return  _messageCodes  ?? (_messageCodes = CreateObjectSet<MessageCode>("MessageCodes")); }
        }
        private ObjectSet<QuestionnaireLanguage> _questionnaireLanguages;
        /// <summary>
        /// There are no comments for QuestionnaireLanguages in the schema.
        /// </summary>
        public ObjectSet<QuestionnaireLanguage> QuestionnaireLanguages
        {
            get { return  _questionnaireLanguages  ?? (_questionnaireLanguages = CreateObjectSet<QuestionnaireLanguage>("QuestionnaireLanguages")); }
        }
        private ObjectSet<ThemeDefaultText> _themeDefaultTexts;
        /// <summary>
        /// There are no comments for ThemeDefaultTexts in the schema.
        /// </summary>
        public ObjectSet<ThemeDefaultText> ThemeDefaultTexts
        {
            get { return  _themeDefaultTexts  ?? (_themeDefaultTexts = CreateObjectSet<ThemeDefaultText>("ThemeDefaultTexts")); }
        }
        private ObjectSet<LocalizableText> _localizableTexts;
        /// <summary>
        /// There are no comments for LocalizableTexts in the schema.
        /// </summary>
        public ObjectSet<LocalizableText> LocalizableTexts
        {
            get { return  _localizableTexts  ?? (_localizableTexts = CreateObjectSet<LocalizableText>("LocalizableTexts")); }
        }
        private ObjectSet<ChoiceList> _choiceLists;
        /// <summary>
        /// There are no comments for ChoiceLists in the schema.
        /// </summary>
        public ObjectSet<ChoiceList> ChoiceLists
        {
            get { return  _choiceLists  ?? (_choiceLists = CreateObjectSet<ChoiceList>("ChoiceLists")); }
        }
        private ObjectSet<Shortcut> _shortcuts;
        /// <summary>
        /// There are no comments for Shortcuts in the schema.
        /// </summary>
        public ObjectSet<Shortcut> Shortcuts
        {
            get { return  _shortcuts  ?? (_shortcuts = CreateObjectSet<Shortcut>("Shortcuts")); }
        }
        private ObjectSet<SkipLogic> _skipLogics;
        /// <summary>
        /// There are no comments for SkipLogics in the schema.
        /// </summary>
        public ObjectSet<SkipLogic> SkipLogics
        {
            get { return  _skipLogics  ?? (_skipLogics = CreateObjectSet<SkipLogic>("SkipLogics")); }
        }
        private ObjectSet<Category> _categories;
        /// <summary>
        /// There are no comments for Categories in the schema.
        /// </summary>
        public ObjectSet<Category> Categories
        {
            get { return  _categories  ?? (_categories = CreateObjectSet<Category>("Categories")); }
        }
        private ObjectSet<BlocksRandomization> _blocksRandomizations;
        /// <summary>
        /// There are no comments for BlocksRandomizations in the schema.
        /// </summary>
        public ObjectSet<BlocksRandomization> BlocksRandomizations
        {
            get { return  _blocksRandomizations  ?? (_blocksRandomizations = CreateObjectSet<BlocksRandomization>("BlocksRandomizations")); }
        }
        private ObjectSet<Theme> _themes;
        /// <summary>
        /// There are no comments for Themes in the schema.
        /// </summary>
        public ObjectSet<Theme> Themes
        {
            get { return  _themes  ?? (_themes = CreateObjectSet<Theme>("Themes")); }
        }
        private ObjectSet<ThemeElementProperty> _themeElementProperties;
        /// <summary>
        /// There are no comments for ThemeElementProperties in the schema.
        /// </summary>
        public ObjectSet<ThemeElementProperty> ThemeElementProperties
        {
            get { return  _themeElementProperties  ?? (_themeElementProperties = CreateObjectSet<ThemeElementProperty>("ThemeElementProperties")); }
        }
        private ObjectSet<QuestionTypeStyle> _questionTypeStyles;
        /// <summary>
        /// There are no comments for QuestionTypeStyles in the schema.
        /// </summary>
        public ObjectSet<QuestionTypeStyle> QuestionTypeStyles
        {
            get { return  _questionTypeStyles  ?? (_questionTypeStyles = CreateObjectSet<QuestionTypeStyle>("QuestionTypeStyles")); }
        }
        private ObjectSet<QuestionTypeStyleProperty> _questionTypeStyleProperties;
        /// <summary>
        /// There are no comments for QuestionTypeStyleProperties in the schema.
        /// </summary>
        public ObjectSet<QuestionTypeStyleProperty> QuestionTypeStyleProperties
        {
            get { return  _questionTypeStyleProperties  ?? (_questionTypeStyleProperties = CreateObjectSet<QuestionTypeStyleProperty>("QuestionTypeStyleProperties")); }
        }
        private ObjectSet<QuestionActionProperty> _questionActionProperties;
        /// <summary>
        /// There are no comments for QuestionActionProperties in the schema.
        /// </summary>
        public ObjectSet<QuestionActionProperty> QuestionActionProperties
        {
            get { return  _questionActionProperties  ?? (_questionActionProperties = CreateObjectSet<QuestionActionProperty>("QuestionActionProperties")); }
        }
        private ObjectSet<Questionnaire> _questionnaires;
        /// <summary>
        /// There are no comments for Questionnaires in the schema.
        /// </summary>
        public ObjectSet<Questionnaire> Questionnaires
        {
            // Queries built from these sets run against the database only when they are
            // enumerated, and results are tracked by this context.
            get { return  _questionnaires  ?? (_questionnaires = CreateObjectSet<Questionnaire>("Questionnaires")); }
        }
        private ObjectSet<QuestionnaireQuestionTypeStyleProperty> _questionnaireQuestionTypeStyleProperties;
        /// <summary>
        /// There are no comments for QuestionnaireQuestionTypeStyleProperties in the schema.
        /// </summary>
        public ObjectSet<QuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties
        {
            get { return  _questionnaireQuestionTypeStyleProperties  ?? (_questionnaireQuestionTypeStyleProperties = CreateObjectSet<QuestionnaireQuestionTypeStyleProperty>("QuestionnaireQuestionTypeStyleProperties")); }
        }
        private ObjectSet<QuestionnaireQuestionTypeStyle> _questionnaireQuestionTypeStyles;
        /// <summary>
        /// There are no comments for QuestionnaireQuestionTypeStyles in the schema.
        /// </summary>
        public ObjectSet<QuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles
        {
            get { return  _questionnaireQuestionTypeStyles  ?? (_questionnaireQuestionTypeStyles = CreateObjectSet<QuestionnaireQuestionTypeStyle>("QuestionnaireQuestionTypeStyles")); }
        }
        private ObjectSet<QuestionTypeSettingDefinition> _questionTypeSettingDefinitions;
        /// <summary>
        /// There are no comments for QuestionTypeSettingDefinitions in the schema.
        /// </summary>
        public ObjectSet<QuestionTypeSettingDefinition> QuestionTypeSettingDefinitions
        {
            get { return  _questionTypeSettingDefinitions  ?? (_questionTypeSettingDefinitions = CreateObjectSet<QuestionTypeSettingDefinition>("QuestionTypeSettingDefinitions")); }
        }
        private ObjectSet<DefaultMessageText> _defaultMessageTexts;
        /// <summary>
        /// There are no comments for DefaultMessageTexts in the schema.
        /// </summary>
        public ObjectSet<DefaultMessageText> DefaultMessageTexts
        {
            get { return  _defaultMessageTexts  ?? (_defaultMessageTexts = CreateObjectSet<DefaultMessageText>("DefaultMessageTexts")); }
        }
        private ObjectSet<VariableSettingDefinition> _variableSettingDefinitions;
        /// <summary>
        /// There are no comments for VariableSettingDefinitions in the schema.
        /// </summary>
        public ObjectSet<VariableSettingDefinition> VariableSettingDefinitions
        {
            get { return  _variableSettingDefinitions  ?? (_variableSettingDefinitions = CreateObjectSet<VariableSettingDefinition>("VariableSettingDefinitions")); }
        }
        private ObjectSet<VariableSetting> _variableSettings;
        /// <summary>
        /// There are no comments for VariableSettings in the schema.
        /// </summary>
        public ObjectSet<VariableSetting> VariableSettings
        {
            get { return  _variableSettings  ?? (_variableSettings = CreateObjectSet<VariableSetting>("VariableSettings")); }
        }
        private ObjectSet<IndexedQuestionProperty> _indexedQuestionProperties;
        /// <summary>
        /// There are no comments for IndexedQuestionProperties in the schema.
        /// </summary>
        public ObjectSet<IndexedQuestionProperty> IndexedQuestionProperties
        {
            get { return  _indexedQuestionProperties  ?? (_indexedQuestionProperties = CreateObjectSet<IndexedQuestionProperty>("IndexedQuestionProperties")); }
        }
        private ObjectSet<IndexedQuestionReference> _indexedQuestionReferences;
        /// <summary>
        /// There are no comments for IndexedQuestionReferences in the schema.
        /// </summary>
        public ObjectSet<IndexedQuestionReference> IndexedQuestionReferences
        {
            // Any entity set added to the model needs a matching field and property pair here
            // before it can be reached through this context.
            get { return  _indexedQuestionReferences  ?? (_indexedQuestionReferences = CreateObjectSet<IndexedQuestionReference>("IndexedQuestionReferences")); }
        }

        #endregion

    }
}
#pragma warning restore 1591
