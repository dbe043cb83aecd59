using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Licensing;
using Torrira.SAT.DAL.Entities;
using Torrira.SurveyEngine.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// Class to handle all basic tasks of the questionnaire management, like import, export or copy.
    /// </summary>
    public partial class QuestionnaireDataService
    {

        #region Fields

        /// <summary>
        /// Access to context elements.
        /// </summary>
        private IQuestionnaireContext context;

        /// <summary>
        /// The data table (excel file) to be used to write the system.
        /// </summary>
        private DataTable dataTable;

        /// <summary>
        /// True: Apply Security Rules.
        /// </summary>
        private bool applySecurity;

        /// <summary>
        /// The questionnaire language.
        /// </summary>
        private string language;

        /// <summary>
        /// The identifier of the questionnaire.
        /// </summary>
        private int questionnaireId;

        /// <summary>
        /// The number of questions on the import file.
        /// </summary>
        private int? questionnaireNbQuestions = null;

        /// <summary>
        /// Indicates if at least one question has an "Execution Condition".
        /// </summary>
        private bool importHasExecutionCondition = false;

        /// <summary>
        /// The assembly reference to get questionnaire actions.
        /// </summary>
        private Assembly actionAssembly;

        /// <summary>
        /// The language of the context on import
        /// </summary>
        private string defaultContextLanguage;

        /// <summary>
        /// The identifier of the default questionnaire.
        /// </summary>
        private int defaultQuestionnaireId;

        /// <summary>
        /// Validate markup.
        /// </summary>
        private bool validateHTML;

        /// <summary>
        /// For copies.
        /// </summary>
        public bool isForCopy;

        /// <summary>
        /// Total number of logic items and actions relevant when saving.
        /// </summary>
        private int nbItemsWhenLastSaved;

        private bool forExcel;

        #endregion

        #region Import Items

        /// <summary>
        /// The list of blocks of the questionnaire.
        /// </summary>
        private Dictionary<string, IBlock> questionnaireBlocks;

        /// <summary>
        /// The list of questions of the questionnaire.
        /// </summary>
        private Dictionary<string, IQuestion> questionnaireQuestions;

        /// <summary>
        /// The list of variables of the questionnaire.
        /// </summary>
        private Dictionary<string, IVariable> questionnaireVariables;

        /// <summary>
        /// The list of types of questions defined on the system.
        /// </summary>
        private Dictionary<string, IQuestionType> questionTypes;

        #endregion

        #region Export Items

        /// <summary>
        /// The list of blocks of the questionnaire.
        /// </summary>
        private Lazy<Dictionary<int, IBlock>> questionnaireExportBlocks;

        /// <summary>
        /// The list of questions of the questionnaire.
        /// </summary>
        private Lazy<Dictionary<int, IQuestion>> questionnaireExportQuestions;

        /// <summary>
        /// The list of variables of the questionnaire.
        /// </summary>
        private Lazy<Dictionary<int, IVariable>> questionnaireExportVariables;

        /// <summary>
        /// Project settings for project level variables.
        /// </summary>
        private Lazy<ProjectSettings> projectSettings;

        /// <summary>
        /// Response grid (columns selction) specific information.
        /// </summary>
        Lazy<IEnumerable<OfflineRespondentColumnDTO>> capiRespondentColumns;

        #endregion

        #region Method Arguments

        /// <summary>
        /// Highest question identifier already indexed.
        /// </summary>
        int lastIndexedQuestionId = 0;

        /// <summary>
        /// Current position of the question (whole questionnaire).
        /// </summary>
        private int currentPosition;

        /// <summary>
        /// Current position of the element in Response Grid: Selction.
        /// </summary>
        private int currentCAPIRespondentColumnPosition;

        /// <summary>
        /// Position of the current block (in a questionnaire).
        /// </summary>
        private int? currentBlockPosition = 0;

        /// <summary>
        /// True: Keep the existing questions.
        /// </summary>
        private bool useExistingQuestions = false;
        
        /// <summary>
        /// Defines if the system should go to the next question.
        /// </summary>
        private bool goToNextQuestion;

        /// <summary>
        /// True: keep existing blocks
        /// </summary>
        private bool useExistingBlocks = true;

        /// <summary>
        /// Defines the import mode (backup import, update or simple overwrite).
        /// </summary>
        private QuestionnaireImportMode importMode = QuestionnaireImportMode.Overwrite;

        /// <summary>
        /// The block being used in saving operations.
        /// </summary>
        private IBlock currentBlock;

        /// <summary>
        /// The question being saved.
        /// </summary>
        private IQuestion currentQuestion;

        /// <summary>
        /// The question type being used in the question registry.
        /// </summary>
        private IQuestionType currentQuestionType;

        /// <summary>
        /// The current randomization (question/block.
        /// </summary>
        private RandomizationData currentRandomization;

        /// <summary>
        /// True: current block has randomizations
        /// </summary>
        private bool currentBlockHasRandomizations;

        /// <summary>
        /// True: Current question is a grid.
        /// </summary>
        private bool currentQuestionIsGridQuestion;

        /// <summary>
        /// True: when importing the question is trying to import a "choice count".
        /// </summary>
        private bool currentQuestionMaxMentionIsChoiceCount = false;

        /// <summary>
        /// The current question grid.
        /// </summary>
        private GridQuestion currentGrid;

        /// <summary>
        /// The current question choice list.
        /// </summary>
        private IChoiceList currentChoiceList;
        
        /// <summary>
        /// The current question choice (or row in grid).
        /// </summary>
        private IChoice currentChoice;

        /// <summary>
        /// A reference to the parent choice (used for hierarchical choices).
        /// </summary>
        private string currentChoiceParent;

        /// <summary>
        /// The variable being imported.
        /// </summary>
        private IVariable currentVariable;

        /// <summary>
        /// The last "backup" variable name (witht the correct position).
        /// </summary>
        private string lastVariableName = string.Empty;

        /// <summary>
        /// The logic item being imported.
        /// </summary>
        private LogicItem currentSkipLogic;

        /// <summary>
        /// The action item being imported.
        /// </summary>
        private ActionItem currentAction;

        /// <summary>
        /// The action type being used in "backup import" mode.
        /// </summary>
        private Type currentActionPropertiesType;

        /// <summary>
        /// The current position of the variable being imported.
        /// </summary>
        private int currentVariablePosition = 1;
        
        /// <summary>
        /// The current style being processed (Slider Question).
        /// </summary>
        private IQuestionTypeStyle currentSliderStyle;

        /// <summary>
        /// The variables being processed on the Question Mapping Block.
        /// </summary>
        private List<MappedQuestionVariable> currentGridMappedVariables;

        #endregion

        #region Internal Items

        /// <summary>
        /// Choice settings that will be imported (otherwise they will be deprecated).
        /// </summary>
        private string[] allowedChoiceSettings = new string[] { "COLOR", "IMAGEURL", "WIDTH", "HEIGHT", "LEFT", "TOP", "ISGROUP", "TOKENTEXT", "HIGHLIGHTABLE" };

        /// <summary>
        /// Grid settings that will be imported (otherwise they will be deprecated).
        /// </summary>
        private string[] gridOpenEndSettings = new string[] { "OpenEndAnswerCode", "EnforceOpenEnd", "OpenEndHeight", "OpenEndWidth", "OpenEndSize", "OpenEndLines", "MaxOpenEndLength", "MinOpenEndLength", "OpenEndType", "OpenEndVariable", "Type", "DisplayIfDisableInstead" };

        /// <summary>
        /// All grids (usually to be set inside blocks).
        /// </summary>
        private IList<GridQuestion> questionnaireGrids;

        /// <summary>
        /// All the randomizations found (saved at the end).
        /// </summary>
        private IList<RandomizationData> questionnaireRandomizations;

        /// <summary>
        /// All the randomizations found in the block (saved at the end).
        /// </summary>
        private IList<RandomizationData> blockRandomizations;

        /// <summary>
        /// All the logic items found.
        /// </summary>
        private IList<LogicItem> questionnaireLogicItems;

        /// <summary>
        /// All the action items found.
        /// </summary>
        private IList<ActionItem> questionnaireActionItems;

        /// <summary>
        /// Use question settings.
        /// </summary>
        private IList<UseQuestionSettings> questionnaireUseQuestionSettings;

        /// <summary>
        /// Use variable settings.
        /// </summary>
        private IList<UseVariableSettings> questionnaireUseVariableSettings;

        /// <summary>
        /// Variable List Settings
        /// </summary>
        private IList<VariableListSettings> questionnaireVariableListSettings;

        /// <summary>
        /// Random pattern settings used on import (to provide ract2 compatibility).
        /// </summary>
        private readonly string[] randomizationPatternQuestionSettings = new string[] { "RandomizationPattern", "RandomizationGroupPattern", "VariableRandomizationPattern", "VariableRandomizationGroupPattern", "ColumnRandomizationPattern", "ColumnRandomizationGroupPattern", "RowRandomizationPattern", "RowRandomizationGroupPattern" };
        #endregion

        #region Limits

        /// <summary>
        /// Max number of questions (no limit if null).
        /// </summary>
        private CounterValue maxQuestionsLimit;

        /// <summary>
        /// Max number of variables (no limit if null).
        /// </summary>
        private CounterValue maxVariablesLimit;

        /// <summary>
        /// Max number of choices (no limit if null).
        /// </summary>
        private CounterValue maxChoicesLimit;

        /// <summary>
        /// Max number of actions (no limit if null).
        /// </summary>
        private CounterValue maxActionsLimit;

        #endregion

        #region Facade

        /// <summary>
        /// The panel facade.
        /// </summary>
        private Lazy<PanelFacade> panelFacade;

        #endregion

        #region Compile Logic

        /// <summary>
        /// Legacy Parser for import compatibility.
        /// </summary>
        private Lazy<ExpressionParser> exportLogicLegacyParser;

        #endregion

        /// <summary>
        /// Slider Styles
        /// </summary>
        private IList<int> sliderStyles;

        /// <summary>
        /// Regular Expressign for HTML tags
        /// </summary>
        private Regex regexHtmlTags;

        /// <summary>
        /// The constant for the maximum limit of questions to be saved in a single HQS procedure.
        /// Bigger SP could lead to HQS time out.
        /// </summary>
        private const int MAX_PENDING_QUESTIONS = 150;

        /// <summary>
        /// The constant for the maximum limit of logic items and actions to be saved in a single HQS procedure.
        /// Bigger SP could lead to HQS time out.
        /// </summary>
        private const int MAX_PENDING_LOGIC_ITEMS = 500;

        //  Related to the import structure
        public int UserId { get; set; }

        /// <summary>
        /// True : questionnaire operations held in memory (mainly for import).
        /// </summary>
        bool workInMemory = true;

        /// <summary>
        /// Import position : item.
        /// </summary>
        public const int INDEX_ITEM = 0;

        /// <summary>
        /// Import position : name.
        /// </summary>
        public const int INDEX_NAME = 1;

        /// <summary>
        /// Import position: text.
        /// </summary>
        public const int INDEX_TEXT = 2;

        /// <summary>
        /// Import position: type.
        /// </summary>
        public const int INDEX_TYPE = 3;

        /// <summary>
        /// Import position : value.
        /// </summary>
        public const int INDEX_VALUE = 4;

        /// <summary>
        /// Max characters that a Excel Cell can hold
        /// </summary>
        public const int MAX_CELL_CONTENT = 32000;

        /// <summary>
        /// Both start at the questionnaire level; during import they record the previous row kind
        /// and the enclosing parent.
        /// </summary>
        private QuestionnaireServiceKey previousItem = QuestionnaireServiceKey.QUESTIONNAIRE;
        private QuestionnaireServiceKey currentParent = QuestionnaireServiceKey.QUESTIONNAIRE;

        /// <summary>
        /// Filled in by the constructor; empty only before construction finishes.
        /// </summary>
        private string actionAssemblyNamespace = String.Empty;

        /// <summary>
        /// Shorthand overload: no security rules, in-memory work, no preset question count and no
        /// markup validation.
        /// </summary>
        public QuestionnaireDataService(IQuestionnaireContext context, int userId, bool forExcel = false) : this(context, userId, false, true, null, false, forExcel) { }

        public QuestionnaireDataService(IQuestionnaireContext context, int userId, bool applySecurity, bool workInMemory = true, int? nbQuestions = null, bool validateHTML = false, bool forExcel = false)
        {
            this.context = context;
            this.workInMemory = workInMemory;
            this.UserId = userId;
            // Assumes the context already holds a questionnaire version with survey options; a
            // null version or options throws here.
            this.questionnaireId = context.QuestionnaireVersion.Id;
            this.questionnaireNbQuestions = nbQuestions;
            // The survey's default language is captured once and is not refreshed if the version
            // changes later.
            this.language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            this.validateHTML = validateHTML;
            this.applySecurity = applySecurity;
            this.forExcel = forExcel;

            // Action types are resolved by reflection from the assembly that defines
            // QuestionActionType.
            this.actionAssembly = Assembly.GetAssembly(typeof(QuestionActionType));
            // Names are built by appending a type name to this prefix; for example, an action "X"
            // resolves to "<namespace of QuestionActionType>.Actions.X".
            this.actionAssemblyNamespace = typeof(QuestionActionType).Namespace + ".Actions.";

            // Reading the panel is deferred until first use and then cached for the life of this
            // instance.
            panelFacade = new Lazy<PanelFacade>(() =>
            {
                return DataContext.Current.Panel;
            });

            // The lazy match takes everything from '<' to the nearest '>', across line breaks, so
            // "<b>a</b>" gives two matches, "<b>" and "</b>".
            regexHtmlTags = new Regex(@"<(.|\n)*?>");
        }
        /// <summary>
        /// Initializes the global limits specified on the client's license.
        /// </summary>
        private void InitializeQuestionnaireLimits()
        {
            // Only the question limit is checked, since all four limits are set together. A null
            // counter means no limit, so when the licence returns null for questions, all four are
            // fetched again on the next call.
            if (maxQuestionsLimit == null)
            {
                maxQuestionsLimit = DataContext.Current.License.GetMaxValue(Evsano.API.Enums.Client.LicenseCounterType.MaxQuestions);
                maxVariablesLimit = DataContext.Current.License.GetMaxValue(Evsano.API.Enums.Client.LicenseCounterType.MaxQuestionVariables);
                maxChoicesLimit = DataContext.Current.License.GetMaxValue(Evsano.API.Enums.Client.LicenseCounterType.MaxQuestionChoices);
                maxActionsLimit = DataContext.Current.License.GetMaxValue(Evsano.API.Enums.Client.LicenseCounterType.MaxQuestionActions);
            }
        }

        /// <summary>
        /// Initializes all propeties values used on questionnaire save/export.
        /// </summary>
        /// <param name="version">The questionnaire version.</param>
        /// <param name="import">The type of operation: import or export.</param>
        /// <param name="usePublicContent">True: use the public content for the project settings.</param>
        private void InitializeQuestionnaireValues(IQuestionnaireVersion version, bool import, bool usePublicContent = false)
        {
            if (import)
            {
                // Existing blocks, questions, variables and types are loaded only once per
                // instance; a second import on the same instance reuses the dictionaries from the
                // first.
                if (questionnaireBlocks == null && workInMemory)
                {
                    // Names are matched case-insensitively, so "Q1" and "q1" resolve to the same
                    // block or question; duplicate names differing only in case make ToDictionary
                    // throw.
                    questionnaireBlocks = context.Blocks.GetAllBlocks(questionnaireId).ToDictionary(x => x.Name, StringComparer.InvariantCultureIgnoreCase);
                    questionnaireQuestions = context.Questions.GetAllQuestions(questionnaireId).ToDictionary(x => x.Name, StringComparer.InvariantCultureIgnoreCase);

                    EnsureVariablesDataInitializes();

                    questionTypes = context.QuestionTypes.GetQuestionTypes().ToDictionary(x => x.Name, StringComparer.InvariantCultureIgnoreCase);
                    // An empty question set yields a placeholder with Id 0, so Max never throws
                    // and indexing starts after 0; otherwise it starts after the highest existing
                    // question identifier.
                    lastIndexedQuestionId = questionnaireQuestions.Values.DefaultIfEmpty(new Question() { Id = 0 }).Max(x => x.Id);
                }
                else if (!workInMemory)
                {
                    questionnaireQuestions = new Dictionary<string, IQuestion>();
                    questionnaireVariables = new Dictionary<string, IVariable>();
                }

                // These collections are recreated on every import call, so items gathered by a
                // previous import on this instance are discarded.
                questionnaireGrids = new List<GridQuestion>();
                questionnaireLogicItems = new List<LogicItem>();
                questionnaireActionItems = new List<ActionItem>();
                questionnaireUseQuestionSettings = new List<UseQuestionSettings>();
                questionnaireUseVariableSettings = new List<UseVariableSettings>();
                questionnaireVariableListSettings = new List<VariableListSettings>();
            }
            else if(!import && questionnaireExportBlocks == null)
            {
                questionnaireExportBlocks = new Lazy<Dictionary<int, IBlock>>(() => context.Blocks.GetAllBlocks(questionnaireId).ToDictionary(x => x.Id));
                questionnaireExportQuestions = new Lazy<Dictionary<int, IQuestion>>(() => context.Questions.GetAllQuestions(questionnaireId).ToDictionary(x => x.Id));
                questionnaireExportVariables = new Lazy<Dictionary<int, IVariable>>(() => context.Variables.GetVariablesOfQuestionnnaire(questionnaireId).ToDictionary(x => x.Id));
                sliderStyles = new List<int>();
            }

            // Project settings and respondent columns are rebuilt on every call and queried only
            // when first read, using the version passed in, which may differ from the context
            // version.
            projectSettings = new Lazy<ProjectSettings>(() => { return DataContext.Current.Survey.GetProjectSettings(version.Questionnaire.Id, usePublicContent); });
            //For Respondent Selection
            capiRespondentColumns = new Lazy<IEnumerable<OfflineRespondentColumnDTO>>(() => DataContext.Current.Survey.GetOfflineRespondentColumns(version.Questionnaire.Id));
        }


        /// <summary>
        /// Ensures, in backup import mode, etc. that variables have been initialized.
        /// </summary>
        private void EnsureVariablesDataInitializes()
        {
            // Reloads when the dictionary is missing or empty, so an empty dictionary left by an
            // earlier non-memory import is refilled from the context.
            if (questionnaireVariables == null || questionnaireVariables.Count == 0)
            {
                // Unlike blocks and questions, variables are keyed with the default comparer, so
                // variable lookups by name are case-sensitive. A duplicate variable name makes
                // ToDictionary throw.
                questionnaireVariables = context.Variables.GetVariablesOfQuestionnnaire(questionnaireId).ToDictionary(x => x.Name);
            }
        }

        /// <summary>
        /// Ensures that the entity has been saved and has an identifier.
        /// </summary>
        private void EnsureEntityPersisted(IEntity entity)
        {
            // An entity with Id 0 has not been stored yet. Saving the whole context assigns
            // identifiers to every pending entity, not only this one.
            if (entity != null && entity.Id == 0)
            {
                // Security rules apply to this save exactly as configured for the service.
                context.SaveChanges(applySecurity); // force new ids
            }
        }

        /// <summary>
        /// Imports into the context's current version; by default, existing content is overwritten.
        /// </summary>
        public QuestionnaireResult Import(DataTable questionnaireTable, QuestionnaireImportMode mode = QuestionnaireImportMode.Overwrite)
        {
            return Import(questionnaireTable, context.QuestionnaireVersion, mode);
        }
    }
}
