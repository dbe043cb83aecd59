/*
 * View models for the survey editor's MVC pages: the survey list and recycle bin, the survey and
 * folder dialogs, and the questionnaire editor with its print, structure, block, question and grid
 * panels. Most classes are filled by constructors that copy values from DTOs or questionnaire
 * interfaces. Several also read the current request's state while being built: permissions,
 * licence features and client settings through DataContext.Current, and the user, client, language
 * and time zone through Context.Current.Session. Those constructors therefore need a current data
 * context and session. In the questionnaire editor, a QuestionnaireEditorResult carries a block id
 * and a block-item id. QuestionnaireBlockModel and QuestionnaireQuestionModel compare those ids
 * with their own to decide which panels start expanded, and turn that choice into CSS class
 * strings for the views.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using A4Survey.Helpers;
using A4Survey.StateManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Evsano.Model.ClientDatabase;
using Evsano.Data;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.BLL;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls;
using Evsano.Framework.Configuration;

using TelvoTia.Areas.Survey.Models;

namespace A4Survey.Areas.Survey.Models
{
    #region Survey

    /// <summary>
    /// The survey list page (Survey/Home Index), written from the survey home controller: the root folder, the
    /// active surveys count, whether the folder tree shows, the user's rights, the MarketSight links, the recycle bin
    /// and the expiring licence notice.
    /// </summary>
    public class MySurveysModel
    {
        public int RootFolderId { get; set; }
        public int ActiveSurveysCount { get; set; }
        public bool DisplayFoldersTree { get; set; }
        public bool CanCreateSurveys { get; set; }
        public bool CanManagePermissions { get; set; }
        public bool CanDeleteSurveys { get; set; }
        public bool CanAccessMarketSight { get; set; }
        public bool MarketSightEnabled { get; set; }
        public bool RecybleBinEnabled { get; set; }
        public string ExpiringLicenseMessage { get; set; }
        public bool HasExpirationNotification { get; set; }
    }

    /// <summary>
    /// The survey recycle bin page (Survey/Home SurveyRecycleBin), written from the survey home controller.
    /// </summary>
    public class SurveyRecycleBinModel
    {
        public bool DisplayFoldersTree { get; set; }
        public bool CanManagePermissions { get; set; }
    }

    /// <summary>
    /// Create-survey form. Besides the survey fields it carries Source, id and name pairs for a
    /// template and for a copy source, and the CopyData flag.
    /// </summary>
    public class CreateSurveyModel
    {
        public CreateSurveyModel() { }

        /// <summary>
        /// Copies the survey's id, folder, name, offline, MarketSight, status and UseS2 values.
        /// Description, user groups and the template and copy-source fields keep their defaults.
        /// </summary>
        public CreateSurveyModel(SurveyDTO survey)
        {
            Id = survey.Id;
            FolderId = survey.FolderId;
            Name = survey.Name;
            IsOffline = survey.IsOffline;
            PublishInMarketSight = survey.PublishInMarketSight;
            Status = survey.Status;
            UseS2 = survey.UseS2;
        }

        public int Id { get; set; }
        public int FolderId { get; set; }
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Read from the current licence on every access and never stored, so a posted form cannot
        /// set it. Rendering it needs DataContext.Current.
        /// </summary>
        public bool HasOfflinePermission { get { return DataContext.Current.License.HasFeature(Evsano.API.Enums.Client.FeatureType.Offline); } }
        public bool IsOffline { get; set; }
        public bool CanPublishInMarketSight { get; set; }
        public bool PublishInMarketSight { get; set; }
        public bool UseS2 { get; set; }
        public int Status { get; set; }
        public List<int> UserGroups { get; set; }
        /// <summary>
        /// Autocomplete-facing form of UserGroups. The getter formats the list through
        /// AutoCompleteHelper. The setter parses the posted string and replaces UserGroups with a
        /// new list, so binding either property overwrites the other's value.
        /// </summary>
        public string UserGroupsJson
        {
            get { return AutoCompleteHelper.ToString(UserGroups); }
            set { UserGroups = AutoCompleteHelper.FromString(value).ToList(); }
        }

        public SurveySource Source { get; set; }
        public string TemplateName { get; set; }
        public int TemplateId { get; set; }
        public string CopyFromName { get; set; }
        public int CopyFromId { get; set; }
        public bool CopyData { get; set; }

        /// <summary>
        /// Feature toggle read from the client configuration on each access. A client without the
        /// EnableSurveyTemplates setting gets false.
        /// </summary>
        public bool IsSurveyTemplatesEnabled { get { return DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnableSurveyTemplates.ToString(), false); } }
        public bool HasViewSurveyTemplateLibraryPermission { get; set; }
    }

    /// <summary>
    /// The survey properties dialog (Survey/Home SurveyProperties), written from the survey home controller, which
    /// builds it from a survey, its user groups and its custom properties and saves what it posts back.
    /// </summary>
    public class SurveyModel
    {
        /// <summary>
        /// Parameterless constructor that lets MVC model binding create the posted form.
        /// </summary>
        public SurveyModel() { }

        public SurveyModel(SurveyDTO survey, IEnumerable<int> userGroups, IEnumerable<SurveyPropertyDTO> properties)
        {
            Id = survey.Id;
            FolderId = survey.FolderId;
            Name = survey.Name;
            Description = survey.Description;
            // Takes StatusEnum, so Status here is the nullable enum, while CreateSurveyModel keeps
            // the raw int status.
            Status = survey.StatusEnum;
            IsOffline = survey.IsOffline;
            PublishInMarketSight = survey.PublishInMarketSight;
            UseS2 = survey.UseS2;
            // Null-conditional copies: a null user group or property sequence leaves the list null
            // rather than empty, so views must allow null.
            UserGroups = userGroups?.ToList();
            Properties = properties?.ToList();
        }

        public int Id { get; set; }
        public int FolderId { get; set; }
        [Required]
        public string Name { get; set; }
        public string Description { get; set; }
        public SurveyStatus? Status { get; set; }
        public bool IsOffline { get; set; }
        public bool PublishInMarketSight { get; set; }
        public bool UseS2 { get; set; }
        public List<int> UserGroups { get; set; }
        public List<SurveyPropertyDTO> Properties { get; set; }
        public bool CanBeModified { get; set; }
        public bool CanPublishInMarketSight { get; set; }
    }

    /// <summary>
    /// The move-to-folder dialog (Survey/Home MoveToFolder), which the controller hands to its view as bound. No
    /// file shows its members.
    /// </summary>
    public class MoveItemsModel
    {
    }

    /// <summary>
    /// Folder create and edit form. Its CreatedOn and ModifiedOn are expressed in the session
    /// user's time zone.
    /// </summary>
    public class SurveyFolderModel
    {
        /// <summary>
        /// A new folder starts Active. Every other member keeps its default, so ParentId is 0 until
        /// it is set.
        /// </summary>
        public SurveyFolderModel() 
        {
            Status = SurveyFolderStatus.Active;
        }

        public SurveyFolderModel(SurveyFolderDTO folder)
        {
            Id = folder.Id;
            ParentId = folder.ParentId;
            Name = folder.Name;
            DefaultThemeId = folder.DefaultThemeId;
            PublicDefaultTheme = folder.PublicDefaultTheme;
            CreatedBy = folder.CreatedBy;
            ModifiedBy = folder.ModifiedBy;

            // Stored timestamps are converted from UTC to the session time zone for display. A
            // missing date stays null instead of becoming a converted default value.
            if (folder.CreatedOn.HasValue)
                CreatedOn = TimeZoneInfo.ConvertTimeFromUtc(folder.CreatedOn.Value, Context.Current.Session.TimeZone);

            if (folder.ModifiedOn.HasValue)
                ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(folder.ModifiedOn.Value, Context.Current.Session.TimeZone);
        }

        public int Id { get; set; }
        public int ParentId { get; set; }
        [Required]
        public string Name { get; set; }
        public int? DefaultThemeId { get; set; }
        public string DefaultThemeName { get; set; }
        public bool PublicDefaultTheme { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public bool CanBeModified { get; set; }
        public SurveyFolderStatus Status { get; set; }
    }

    #endregion

    #region Questionnaire

    public class UpdateSurveySchemaModel
    {
        /// <summary>
        /// Parameterless constructor that lets MVC model binding create the posted model.
        /// </summary>
        public UpdateSurveySchemaModel()
        {

        }

        public UpdateSurveySchemaModel(int surveyId,string returnUrl)
        {
            SurveyId = surveyId;
            ReturnUrl = returnUrl;
        }

        public int SurveyId { get; set; }
        public string ReturnUrl { get; set; }
    }


    /// <summary>
    /// Top-level model of the questionnaire editor page. It holds the blocks, the JSON strings the
    /// page script reads, the saved editor configuration, and the nested question selector and
    /// change-type models.
    /// </summary>
    public class QuestionnaireModel
    {
        /// <summary>
        /// Used when no questionnaire is given. SetProperties then checks the modify permission
        /// against QuestionnaireId 0.
        /// </summary>
        public QuestionnaireModel()
        {
            SetProperties();
        }

        public QuestionnaireModel(int questionnaireId, bool useS2, IEnumerable<IBlock> blocks, string jsonInitialData, UserPageConfiguration configuration, string openEndTypes, string rowTypes)
        {
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Raised to Int32.MaxValue so that large initial data does not exceed
            // JavaScriptSerializer's default length limit, which would throw.
            serializer.MaxJsonLength = Int32.MaxValue;

            QuestionnaireId = questionnaireId;
            UseS2 = useS2;
            // jsonInitialData is already a string, so serializing it yields a quoted, escaped JSON
            // string literal. For example, abc becomes "abc" with the quotes.
            InitialData = serializer.Serialize(jsonInitialData);
            Blocks = blocks;
            // The user's stored page settings are JSON. Deserializing them gives the BlockId and
            // BlockItemId that the block and question models compare to decide which panels open.
            Configuration = Newtonsoft.Json.JsonConvert.DeserializeObject<QuestionnaireEditorResult>(configuration.Settings);
            EditorConfig = System.Web.Helpers.Json.Encode(TorriraSerializer.SerializeUserPageConfiguration(configuration));
            // Json.Encode on a string produces a JSON string literal, so OpenEndTypes and RowTypes
            // hold quoted text rather than the raw values.
            OpenEndTypes = System.Web.Helpers.Json.Encode(openEndTypes);
            RowTypes = System.Web.Helpers.Json.Encode(rowTypes);

            SelectorModel = new QuestionSelectorModel(questionnaireId);
            ChangeTypeModel = new ChangeQuestionTypeModel(questionnaireId, useS2);
            // Runs last so that the permission check sees the QuestionnaireId assigned above.
            SetProperties();
        }

        private void SetProperties()
        {
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, QuestionnaireId, Context.Current.Session.User.Id);
            HasAdvanceLogicAccess = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);
            // Row limit for inline editing of choice lists, taken from application configuration.
            // 200 is the fallback passed to GetInt.
            ChoiceListMaxRowCount = ConfigManager.ApplicationConfig.GetInt("ChoiceListMaxRowCountForInlineEdit", 200);

        }

        public int QuestionnaireId { get; private set; }
        public IEnumerable<IBlock> Blocks { get; private set; }
        public string InitialData { get; private set; }
        public QuestionnaireEditorResult Configuration { get; private set; }
        public string EditorConfig { get; set; }
        public string OpenEndTypes { get; private set; }
        public string RowTypes { get; private set; }
        public QuestionSelectorModel SelectorModel { get; private set; }
        public ChangeQuestionTypeModel ChangeTypeModel { get; private set; }
        public bool HasAdvanceLogicAccess { get; private set; }
        public bool CanModify { get; set; }
        public int ChoiceListMaxRowCount { get; set; }
        public bool UseS2 { get; set; }
    }

    public class HistoryModel
    {
        public int SurveyId { get; set; }
    }

    /// <summary>
    /// Holds the import Data text, the Overwrite flag and LastCode exactly as given. No parsing
    /// happens here.
    /// </summary>
    public class ImportChoicesModel
    {
        public ImportChoicesModel() { }
        public ImportChoicesModel(string data, bool overwrite, int lastCode)
        {
            Data = data;
            Overwrite = overwrite;
            LastCode = lastCode;
        }

        public string Data { get; set; }
        public bool Overwrite { get; set; }
        public int LastCode { get; set; }
    }

    public class QuestionnairePrintModel
    {
        /// <summary>
        /// Builds the print list from a copy of the questions. Right after each qualifying Net
        /// Promoter question it inserts a synthetic text question for the feedback. A question
        /// qualifies when its HasFeedbackQuestion setting is "True" and it has an open-end
        /// variable.
        /// </summary>
        public QuestionnairePrintModel(IEnumerable<IQuestion> questions, string style)
        {
            var qs = questions.ToList();
            var i = 0;
            // The loop walks the original sequence while inserts go into the copy, so i must track
            // the current question's position in qs. Example: for [N, B] with N qualifying, N sits
            // at 0 and its feedback F is inserted at 1, giving [N, F, B]. i then becomes 1 and
            // then 2, which is B's index.
            foreach (var q in questions)
            {
                if (q.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.NetPromoter.ToString())
                {
                    // String == is ordinal and case-sensitive, so a stored value of true or TRUE
                    // adds no feedback question.
                    if (q.Settings.Any(x => x.QuestionSettingDefinition.Name == "HasFeedbackQuestion" && x.Value == "True"))
                    {
                        if (q.Variables.Any(x => x.HasOpenEnd))
                        {
                            var npsFeedbackQuestion = CreateNpsFeedbackQuestion(q);
                            qs.Insert(i + 1, npsFeedbackQuestion);
                            // Steps past the inserted question so that the next insert lands after
                            // the right question.
                            i++;
                        }
                    }
                }
                i++;
            }
            
            Questions = qs;
            Style = style;
        }

        /// <summary>
        /// Duplicates the open-end variable of the provided NPS question to create a new feedback question.
        /// </summary>
        private IQuestion CreateNpsFeedbackQuestion(IQuestion q)
        {
            // The new question is named after the first setting whose definition name contains
            // Variable and whose value is not empty.
            var variableName = q.Settings.FirstOrDefault(x => x.QuestionSettingDefinition.Name.Contains("Variable") && !string.IsNullOrEmpty(x.Value)).Value;
            var questionText = Resources.InlineTexts.DefaultFeedbackQuestion;
            // Built in memory only: a Text-type question with the default feedback wording, the
            // NPS question's manager assembly, the TextAnswer manager class and the NPS question's
            // block. Its Variables holds the NPS question's first open-end variable. The caller
            // only calls this when such a variable exists, so the null branch is not reached from
            // there.
            var question = new Question()
            {
                Name = variableName,
                Texts = new LocalizableTextCollection<QuestionText>()
                {
                    new QuestionText{ Text = questionText }
                },
                Type = new QuestionType()
                {
                    Name = Evsano.Model.SAT.Enums.QuestionTypes.Text.ToString(),
                    ManagerAssemblyName = q.Type.ManagerAssemblyName,
                    ManagerClassName = "MelviVio.Web.Controls.Manager.TextAnswer"
                },

                Block = (Block)((IBlockItem)q).Block,
                Variables = q.Variables.Any(x => x.HasOpenEnd) ? new Collection<Variable>() { (Variable)q.Variables.Where(x => x.HasOpenEnd).ElementAt(0) } : null
            };

            return question;
        }

        public IEnumerable<IQuestion> Questions { get; private set; }
        public string Style { get; private set; }
    }

    public class QuestionnairePrintStructureModel
    {
        /// <summary>
        /// Without options it falls back to a set that shows everything except page breaks and
        /// question check boxes. These are the same values the parameterless options constructor
        /// sets.
        /// </summary>
        public QuestionnairePrintStructureModel(IQuestionnaireVersion questionnaire, IEnumerable<IBlock> blocks, int[] questions, bool includeLayout, QuestionnaireBlockStructureOptionsModel options)
        {
            QuestionnaireVersion = questionnaire;
            Blocks = blocks;
            Questions = questions;
            IncludeLayout = includeLayout;
            Options = options ?? new QuestionnaireBlockStructureOptionsModel()
            {
                DisplayQuestionnaireSettings = true,
                DisplayBlockSettings = true,
                DisplayChoices = true,
                DisplayColumnsAndRows = true,
                DisplaySkipLogic = true,
                DisplayAdvanceLogic = true,
                DisplayPageBreaks = false,
                DisplayReferences = true,
                DisplaySettings = true,
                DisplayText = true,
                DisplayVariables = true,
                DisplayQuestionCheckBox = false
            };
        }

        public string Name { get; private set; }
        public string CompletionQuestion { get; private set; }
        public bool InputRequired { get; private set; }
        public bool AutomaticDataCleaning { get; private set; }
        public bool QuotasActive { get; private set; }
        public string ProgressBarStart { get; private set; }
        public string ProgressBarEnd { get; private set; }
        public string BranchToBehavior { get; private set; }
        public string Languages { get; private set; }

        public int[] Questions { get; private set; }
        public bool IncludeLayout { get; private set; }
        public IQuestionnaireVersion QuestionnaireVersion { get; private set; }
        public IEnumerable<IBlock> Blocks { get; private set; }
        public QuestionnaireBlockStructureOptionsModel Options { get; private set; }
    }

    public class QuestionnaireStructureModel
    {
        /// <summary>
        /// Resolves, at construction, the questionnaire-level settings the structure view shows as
        /// display text: input and data-cleaning settings, survey options, languages and quota
        /// state.
        /// </summary>
        public QuestionnaireStructureModel(IQuestionnaireVersion questionnaire, QuestionnaireBlockStructureOptionsModel options)
        {
            Options = options;

            Name = questionnaire.Questionnaire.Name;

            // Project settings are looked up with the version's own Id, whereas the quota settings
            // below are indexed by the parent questionnaire's Id.
            var inputSetting = DataContext.Current.Survey.GetProjectSettings(questionnaire.Id, false);

            InputRequired = inputSetting.InputRequired;

            AutomaticDataCleaning = inputSetting.AutomaticDataCleaning;

            var so = questionnaire.SurveyOption;

            // Unset question references show the localized None label instead of a name.
            CompletionQuestion = so.CompletionQuestion != null ? so.CompletionQuestion.Name : Resources.Labels.None;

            ProgressBarStart = so.ProgressionStartQuestion != null ? so.ProgressionStartQuestion.Name : Resources.Labels.None;

            ProgressBarEnd = so.ProgressionEndQuestion != null ? so.ProgressionEndQuestion.Name : Resources.Labels.None;

            // When set, the text is the BranchTo resource, a space and the target question's name,
            // e.g. the resource text followed by " Q12". When unset, the localized Default label
            // is shown.
            BranchToBehavior = so.QuitButtonBranchToQuestion != null ? Resources.Types.BranchTo + " " + so.QuitButtonBranchToQuestion.Name : Resources.Labels.Default;

            // Joined with commas and no spaces: for languages A and B the result is "A,B".
            Languages = string.Join(",", questionnaire.Languages.Select(x => x.Language));

            Randomizations = so.BlocksRandomizations;

            Shortcuts = so.Shortcuts;

            var quotaSettings = DataContext.Current.Quota[questionnaire.Questionnaire.Id].GetSettings();

            // Null quota settings do not compare equal to true, so a questionnaire without quota
            // settings reports quotas as inactive.
            QuotasActive = (quotaSettings?.Active == true);
        }

        public string Name { get; private set; }
        public string CompletionQuestion { get; private set; }
        public bool InputRequired { get; private set; }
        public bool AutomaticDataCleaning { get; private set; }
        public bool QuotasActive { get; private set; }
        public string ProgressBarStart { get; private set; }
        public string ProgressBarEnd { get; private set; }
        public string BranchToBehavior { get; private set; }
        public string Languages { get; private set; }
        public IEnumerable<IBlocksRandomization> Randomizations { get; private set; }
        public IEnumerable<IShortcut> Shortcuts { get; private set; }
        public QuestionnaireBlockStructureOptionsModel Options { get; private set; }
    }

    /// <summary>
    /// Per-block panel of the editor. It decides whether the block's questions load and show
    /// expanded, and carries the question count and modify permission.
    /// </summary>
    public class QuestionnaireBlockModel
    {
        public QuestionnaireBlockModel(IBlock block, QuestionnaireEditorResult configuration)
        {
            Block = block;
            Configuration = configuration;
            // True when there is no saved editor configuration, or when the saved BlockId is this
            // block's id. For a configuration with BlockId 7, only block 7 starts loaded.
            LoadQuestions = Block != null && (Configuration == null || Configuration.BlockId == Block.Id);
            // Counts only items that are questions; other kinds of block item are left out.
            NmbQuestions = Block.Items.Where(x => x is IQuestion).Count();
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, block.QuestionnaireId, Context.Current.Session.User.Id);
        }

        public IBlock Block { get; set; }

        /// <summary>
        /// DOM id of the panel: block 42 gives blockPanel42, and a null block gives blockPanel0.
        /// </summary>
        public string BlockId
        {
            get
            {
                if (Block == null)
                    return "blockPanel0";
                else
                    return "blockPanel" + Block.Id;
            }
        }

        public QuestionnaireEditorResult Configuration { get; private set; }

        public bool LoadQuestions { get; set; }

        /// <summary>
        /// These CSS helpers follow LoadQuestions. A loaded block gets "loaded expanded", an empty
        /// ShowQuestionsClass and a hidden HideQuestionsClass. An unloaded block gets the reverse,
        /// so exactly one of the two elements is hidden.
        /// </summary>
        public string LoadedState
        {
            get
            {
                if (!LoadQuestions)
                    return string.Empty;
                return "loaded expanded";
            }
        }

        public string ShowQuestionsClass
        {
            get
            {
                if (!LoadQuestions)
                    return "hidden";
                return string.Empty;
            }
        }

        public string HideQuestionsClass
        {
            get
            {
                if (LoadQuestions)
                    return "hidden";
                return string.Empty;
            }
        }

        public int NmbQuestions { get; set; }

        public bool CanModify { get; set; }
    }

    public class QuestionnaireBlockStructureOptionsModel
    {
        /// <summary>
        /// Every display toggle defaults to on except question check boxes, S1 settings, advanced
        /// settings and page breaks, which stay false.
        /// </summary>
        public QuestionnaireBlockStructureOptionsModel()
        {
            DisplayQuestionnaireSettings = true;
            DisplayBlockSettings = true;
            DisplayChoices = true;
            DisplayColumnsAndRows = true;
            DisplaySkipLogic = true;
            DisplayAdvanceLogic = true;
            DisplayReferences = true;
            DisplaySettings = true;
            DisplayText = true;
            DisplayVariables = true;
            DisplayQuestionCheckBox = false;
            DisplayS1Settings = false;
        }

        public bool DisplayQuestionnaireSettings { get; set; }
        public bool DisplayBlockSettings { get; set; }
        public bool DisplayAdvanceLogic { get; set; }
        public bool DisplaySkipLogic { get; set; }
        public bool DisplayChoices { get; set; }
        public bool DisplayVariables { get; set; }
        public bool DisplayReferences { get; set; }
        public bool DisplayText { get; set; }
        public bool DisplayColumnsAndRows { get; set; }
        public bool DisplaySettings { get; set; }
        public bool DisplayAdvancedSettings { get; set; }
        public bool DisplayPageBreaks { get; set; }
        public bool DisplayQuestionCheckBox { get; set; }
        public bool DisplayS1Settings { get; set; }
    }
    public class QuestionnaireBlockStructureModel
    {
        /// <summary>
        /// Takes a snapshot of the block's theme, looping and question-randomization settings at
        /// construction. Unlike the other structure models, it leaves Options null when none is
        /// passed.
        /// </summary>
        public QuestionnaireBlockStructureModel(IBlock block, int[] openQuestions = null, QuestionnaireBlockStructureOptionsModel options = null)
        {
            Block = block;
            OpenQuestions = openQuestions;
            Options = options;
            DefaultTheme = block.UseDefaultTheme;
            LoopingEnabled = block.EnableLooping;
            MaxLoopSize = block.MaxLoopSize;
            Randomizations = block.QuestionsRandomizations;
        }

        public IBlock Block { get; set; }
        public int[] OpenQuestions { get; set; }
        public QuestionnaireBlockStructureOptionsModel Options { get; set; }
        public bool DefaultTheme { get; private set; }
        public bool LoopingEnabled { get; private set; }
        public int MaxLoopSize { get; private set; }
        public IEnumerable<IQuestionsRandomization> Randomizations { get; private set; }
    }

    public class QuestionnaireQuestionModel
    {
        /// <summary>
        /// The seven question types whose editor allows switching type. They are compared as
        /// type-name strings.
        /// </summary>
        private static readonly IEnumerable<string> interchangeableQuestionTypes = new string[] { Evsano.Model.SAT.Enums.QuestionTypes.ChoiceList.ToString(), Evsano.Model.SAT.Enums.QuestionTypes.ChoiceGrid.ToString(), Evsano.Model.SAT.Enums.QuestionTypes.HybridGrid.ToString(), 
        Evsano.Model.SAT.Enums.QuestionTypes.IntegerList.ToString(), Evsano.Model.SAT.Enums.QuestionTypes.YesNo.ToString(), 
        Evsano.Model.SAT.Enums.QuestionTypes.LabelScaleGrid.ToString(), Evsano.Model.SAT.Enums.QuestionTypes.Scale.ToString() };
               

        public QuestionnaireQuestionModel(IBlockItem blockItem, QuestionnaireEditorResult configuration, bool openQuestion = false)
        {
            BlockItem = blockItem;
            // && binds tighter than ||, so the question opens when openQuestion is set or when a
            // saved configuration's BlockItemId equals this item's id.
            QuestionOpened = openQuestion || BlockItem != null && configuration != null && configuration.BlockItemId == BlockItem.Id;

            var question = blockItem as IQuestion;
            // Block items that are not questions leave QuestionType and LogicBanners null and the
            // type flags false.
            if (question != null)
            {
                QuestionType = question.Type.Name;
                AllowChangeQuestionType = interchangeableQuestionTypes.Contains(QuestionType);
                LogicBanners = new QuestionnaireQuestionLogicModel(null, question);
                IsSecuredTemporaryVariable = QuestionType == Evsano.Model.SAT.Enums.QuestionTypes.SecuredTemporaryVariable.ToString();
                // Carrousel, HeatMap and TextHighlighter questions are flagged as beta.
                IsBetaQuestion = QuestionType == Evsano.Model.SAT.Enums.QuestionTypes.Carrousel.ToString() 
                    || QuestionType == Evsano.Model.SAT.Enums.QuestionTypes.HeatMap.ToString() 
                    || QuestionType == Evsano.Model.SAT.Enums.QuestionTypes.TextHighlighter.ToString();
            }

            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, BlockItem.Block.QuestionnaireId, Context.Current.Session.User.Id);
            HasAdvancedLogic = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);
        }

        public IBlockItem BlockItem { get; set; }

        /// <summary>
        /// Same id scheme as the block panel: item 15 gives blockItemPanel15, and a null item gives
        /// blockItemPanel0.
        /// </summary>
        public string BlockItemId
        {
            get
            {
                if (BlockItem == null)
                    return "blockItemPanel0";
                return "blockItemPanel" + BlockItem.Id;
            }
        }

        public bool QuestionOpened { get; set; }

        /// <summary>
        /// OpenQuestionClass and CloseQuestionClass are complementary, so exactly one of them is
        /// hidden. LoadedQuestionClass adds "loaded" only when the question is opened.
        /// </summary>
        public string OpenQuestionClass
        {
            get
            {
                if (!QuestionOpened)
                    return "hidden";
                return string.Empty;
            }
        }

        public string LoadedQuestionClass
        {
            get
            {
                if (!QuestionOpened)
                    return string.Empty;
                return "loaded";
            }
        }

        public string CloseQuestionClass
        {
            get
            {
                if (QuestionOpened)
                    return "hidden";
                return string.Empty;
            }
        }

        public QuestionnaireQuestionLogicModel LogicBanners { get; set; }

        public bool AllowChangeQuestionType { get; set; }
        public bool CanModify { get; set; }
        public bool HasAdvancedLogic { get; set; }
        public bool IsSecuredTemporaryVariable { get; set; }
        public string QuestionType { get; set; }
        public bool IsBetaQuestion { get; set; }
    }

    /// <summary>
    /// Data for the NPS preview panel: the question plus its survey's UseS2 flag and default
    /// language, fixed at construction.
    /// </summary>
    public class BlockItemPanelNpsPreviewModel
    {
        /// <summary>
        /// Walks from the question's block up to the questionnaire version and the questionnaire to
        /// read both values.
        /// </summary>
        public BlockItemPanelNpsPreviewModel(IQuestion question)
        {
            this.Question = question;
            UseS2 = ((IBlockItem)question).Block.Questionnaire.Questionnaire.UseS2;
            Language = ((IBlockItem)question).Block.Questionnaire.SurveyOption.DefaultLanguage;
        }

        /// <summary>
        /// Takes the same two values from an already built questionnaire context instead of walking
        /// up from the question's block.
        /// </summary>
        public BlockItemPanelNpsPreviewModel(IQuestion question, IQuestionnaireContext context)
        {
            this.Question = question;
            UseS2 = context.UseS2;
            Language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
        }

        public IQuestion Question { get; }
        public bool UseS2 { get; }
        public string Language { get; }
    }

    public class QuestionnaireQuestionStructureModel
    {
        public QuestionnaireQuestionStructureModel(IBlockItem blockItem, bool openQuestion = false, QuestionnaireBlockStructureOptionsModel options = null)
        {
            BlockItem = blockItem;
            QuestionOpened = openQuestion;
            // Uses the session language, not the questionnaire's default language that the NPS
            // preview and the grid panel use.
            Language = Context.Current.Session.Language;
            QuestionnaireId = blockItem.Block.QuestionnaireId;

            if (options != null)
                Options = options;
            else
            {
                // This fallback differs from the parameterless option defaults by turning page
                // breaks on.
                Options = new QuestionnaireBlockStructureOptionsModel()
                {
                    DisplayQuestionnaireSettings = true,
                    DisplayBlockSettings = true,
                    DisplayChoices = true,
                    DisplayColumnsAndRows = true,
                    DisplaySkipLogic = true,
                    DisplayAdvanceLogic = true,
                    DisplayPageBreaks = true,
                    DisplayReferences = true,
                    DisplaySettings = true,
                    DisplayText = true,
                    DisplayVariables = true
                };
            };
        }

        public IBlockItem BlockItem { get; set; }

        public string BlockItemId
        {
            get
            {
                if (BlockItem == null)
                    return "blockItemPanel0";
                return "blockItemPanel" + BlockItem.Id;
            }
        }

        public int QuestionnaireId { get; set; }

        public bool QuestionOpened { get; set; }

        public string OpenQuestionClass
        {
            get
            {
                if (!QuestionOpened)
                    return "hidden";
                return string.Empty;
            }
        }

        public string CloseQuestionClass
        {
            get
            {
                if (QuestionOpened)
                    return "hidden";
                return string.Empty;
            }
        }

        public string Language { get; set; }

        public QuestionnaireBlockStructureOptionsModel Options { get; set; }
    }

    public class QuestionRowsColumnsPanelModel
    {
        public QuestionRowsColumnsPanelModel(IQuestion question)
        {
            // Builds a questionnaire context for the session's client and user only to read the
            // default language. The grid wrapper then resolves the question's rows and columns in
            // that language.
            var context = ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, ((IBlockItem)question).Block.QuestionnaireId, Context.Current.Session.User.Id, false);

            var gridWrapper = new GridWrapper(new DefaultControlDataProvider(question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage));

            Rows = gridWrapper.Rows;
            Columns = gridWrapper.Columns;

            // Each flag compares the type name with a different enum name, so at most one of the
            // three is true.
            IsHybridGrid = question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.HybridGrid.ToString();
            IsChoiceGrid = question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.ChoiceGrid.ToString();
            IsImageChoiceGrid = question.Type.Name == Evsano.Model.SAT.Enums.QuestionTypes.ImageChoiceGrid.ToString();
        }

        public IEnumerable<Row> Rows { get; set; }
        public IEnumerable<Column> Columns { get; set; }
        public bool IsHybridGrid { get; set; }
        public bool IsChoiceGrid { get; set; }
        public bool IsImageChoiceGrid { get; set; }
        /// <summary>
        /// Not set by the constructor; it stays null unless assigned afterwards.
        /// </summary>
        public QuestionRandomizationModel ColumnRandomization { get; set; }
    }

    #endregion


}
