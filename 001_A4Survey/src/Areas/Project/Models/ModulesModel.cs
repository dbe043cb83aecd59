/*
 * View models for a project's modules and its questionnaire screens. The Pronto, CAWI, CAPI and
 * CATI module models each have a constructor that copies one property group of a ModuleDTO into
 * flat properties. Each also has a Convert method that builds a DTO back from the posted values.
 * The parameterless constructors set form defaults for new modules. Lists of users, groups and
 * search questions travel as comma-separated strings while being edited and are split again on
 * Convert. Validation comes from data annotations, plus IValidatableObject where cross-field
 * checks are needed.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;


namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Form model for the remote-agent settings, bound to and from the ProntoRemoteAgentModule part
    /// of a module DTO.
    /// </summary>
    public class ProntoRemoteAgentModel : IValidatableObject
    {
        public bool SecureAccess { get; set; }

        public string ValidateCode { get; set; }

        public string AccessPhoneNumber { get; set; }

        public int PairedRemoteOutbound { get; set; }

        public string ConnectionMessage { get; set; }

        public string DisconnectionMessage { get; set; }

        public bool DefaultRemoteProject { get; set; }


        /// <summary>
        /// Parameterless constructor, so a model binder can create an empty instance before filling
        /// it from posted values.
        /// </summary>
        public ProntoRemoteAgentModel()
        {
        }

        /// <summary>
        /// Reads moduleDto.ProntoProperties.ProntoRemoteAgentModule seven times, so both
        /// moduleDto.ProntoProperties and ProntoRemoteAgentModule must be non-null or a
        /// NullReferenceException is thrown.
        /// </summary>
        public ProntoRemoteAgentModel(ModuleDTO moduleDto)
        {
            SecureAccess = moduleDto.ProntoProperties.ProntoRemoteAgentModule.SecureAccess;
            ValidateCode = moduleDto.ProntoProperties.ProntoRemoteAgentModule.ValidateCode;
            AccessPhoneNumber = moduleDto.ProntoProperties.ProntoRemoteAgentModule.AccessPhoneNumber;
            PairedRemoteOutbound = moduleDto.ProntoProperties.ProntoRemoteAgentModule.PairedRemoteOutbound;
            ConnectionMessage = moduleDto.ProntoProperties.ProntoRemoteAgentModule.ConnectionMessage;
            DisconnectionMessage = moduleDto.ProntoProperties.ProntoRemoteAgentModule.DisconnectionMessage;
            DefaultRemoteProject = moduleDto.ProntoProperties.ProntoRemoteAgentModule.DefaultRemoteProject;
        }

        /// <summary>
        /// Builds a new DTO from only the secure-access flag, the validation code and the access
        /// phone number; nothing else on the model is read here.
        /// </summary>
        public ProntoRemoteAgentModuleDTO Convert()
        {
            return new ProntoRemoteAgentModuleDTO
            {
                SecureAccess = SecureAccess,
                ValidateCode = ValidateCode,
                AccessPhoneNumber = AccessPhoneNumber
            };
        }

        /// <summary>
        /// Object-level validation adds no errors, so only the property attributes can reject this
        /// model.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }


    /// <summary>
    /// Form model for the monitoring settings; same shape as the remote-agent model, limited to the
    /// secure-access flag and validation code.
    /// </summary>
    public class ProntoMonitoringModel : IValidatableObject
    {
        public bool SecureAccess { get; set; }

        public string ValidateCode { get; set; }


        public ProntoMonitoringModel()
        {
        }

        /// <summary>
        /// Requires moduleDto.ProntoProperties.ProntoMonitoringModule to be non-null, as both
        /// assignments dereference it.
        /// </summary>
        public ProntoMonitoringModel(ModuleDTO moduleDto)
        {
            SecureAccess = moduleDto.ProntoProperties.ProntoMonitoringModule.SecureAccess;
            ValidateCode = moduleDto.ProntoProperties.ProntoMonitoringModule.ValidateCode;
        }

        /// <summary>
        /// Copies both properties into a fresh DTO, so converting a model built from a DTO gives
        /// back the same two values.
        /// </summary>
        public ProntoMonitoringModuleDTO Convert()
        {
            return new ProntoMonitoringModuleDTO
            {
                SecureAccess = SecureAccess,
                ValidateCode = ValidateCode
            };
        }

        /// <summary>
        /// Returns an empty sequence, so no cross-field rule is applied.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            return Enumerable.Empty<ValidationResult>();
        }
    }

    /// <summary>
    /// Data for the questionnaire list view: the folder collection plus flags that the view reads
    /// to show the tree and creation actions.
    /// </summary>
    public class QuestionnairesModel
    {
        public IEnumerable<Evsano.API.DTO.FolderDTO> Folders { get; set; }
        public bool DisplayFoldersTree { get; set; }
        public bool CanCreateChild { get; set; }
        public bool CanCreateFolder { get; set; }
    }

    public class EditQuestionnaireModel
    {
        public EditQuestionnaireModel()
        {
        }

        /// <summary>
        /// Copies only the identity, name and folder from the questionnaire DTO; the parameterless
        /// constructor serves binding of the posted edit form.
        /// </summary>
        public EditQuestionnaireModel(Evsano.API.MultiMode.DTO.MultiModeQuestionnaireDTO questionnaireDto)
        {
            Id = questionnaireDto.Id;
            Name = questionnaireDto.Name;
            FolderId = questionnaireDto.FolderId;
        }

        public int Id { get; set; }
        /// <summary>
        /// The name must be present and must also pass the DirectoryServerName attribute check
        /// before the model is valid.
        /// </summary>
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public int FolderId { get; set; }
    }

    public class UpdateQuestionnaireModel
    {
        public int QuestionnaireId { get; set; }
        /// <summary>
        /// Required on a posted file: if no file is uploaded the property binds to null and the
        /// model fails validation.
        /// </summary>
        [Required]
        public System.Web.HttpPostedFileBase QueFile { get; set; }
        public UpdateQuestionnaireModel()
        {}
    }


    public class EditQuestionnaireFolderModel
    {
        public EditQuestionnaireFolderModel()
        {
        }

        /// <summary>
        /// Takes the folder's id, name and parent id so the edit form starts from the stored
        /// values.
        /// </summary>
        public EditQuestionnaireFolderModel(Evsano.API.DTO.FolderDTO folderDto)
        {
            Id = folderDto.Id;
            Name = folderDto.Name;
            ParentId = folderDto.ParentId;
        }

        public int Id { get; set; }
        /// <summary>
        /// Same two checks as the questionnaire name: required, plus the DirectoryServerName
        /// attribute.
        /// </summary>
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public int ParentId { get; set; }
    }

    public class IncludeFilesModel
    {
        public int QuestionnaireId { get; set; }
        public string QuestionnaireName { get; set; }
        public bool CanUpload { get; set; }
    }

    public class UploadIncludeFilesModel
    {
        public int QuestionnaireId { get; set; }
        /// <summary>
        /// One entry per uploaded file; the sequence is whatever the binder collects for this field
        /// name.
        /// </summary>
        public IEnumerable<System.Web.HttpPostedFileBase> IncludeFiles { get; set; }
    }

    #region Questionnaire Messages Translate
    /// <summary>
    /// Translation view model for questionnaire messages; it has no parameterless constructor, so
    /// it is always built through this constructor with every value supplied.
    /// </summary>
    public class QuestionnaireMessagesTranslateModel : A4Survey.Models.BaseTranslateModel
    {
        /// <summary>
        /// The questionnaire id and both language codes go into members inherited from
        /// BaseTranslateModel, while the language list and name are kept here.
        /// </summary>
        public QuestionnaireMessagesTranslateModel(int questionnaireId, string referenceLanguage, string translateLanguage,
            IEnumerable<SelectListItem> supportedLanguages, string name)
        {
            QuestionnaireId = questionnaireId;
            ReferenceLanguageCode = referenceLanguage;
            TranslateLanguageCode = translateLanguage;
            SupportedLanguages = supportedLanguages;
            Name = name;
        }
        public IEnumerable<SelectListItem> SupportedLanguages { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// One message row pairing the reference text with its translation, keyed by Id.
    /// </summary>
    public class TranslatableMessageModel
    {
        public int Id { get; set; }
        public string Reference { get; set; }
        public string Translation { get; set; }
    }
    #endregion

    #region Questionnaire variables
    public class QuestionnaireVariablesTranslateModel : A4Survey.Models.BaseTranslateModel
    {
        /// <summary>
        /// Same pattern as the message model, with the selected variable and the list of variables
        /// added for choosing which variable to translate.
        /// </summary>
        public QuestionnaireVariablesTranslateModel(int questionnaireId, string variable, string referenceLanguage, string translateLanguage,
            IEnumerable<SelectListItem> variables, IEnumerable<SelectListItem> supportedLanguages, string name)
        {
            QuestionnaireId = questionnaireId;
            ReferenceLanguageCode = referenceLanguage;
            TranslateLanguageCode = translateLanguage;
            Variable = variable;
            Variables = variables;
            SupportedLanguages = supportedLanguages;
            Name = name;
        }

        public string Variable { get; set; }
        public IEnumerable<SelectListItem> Variables { get; set; }
        public IEnumerable<SelectListItem> SupportedLanguages { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Reference and translated text side by side for a variable's message, short label and long
    /// label, plus one entry per answer choice.
    /// </summary>
    public class TranslatableVariableModel
    {
        public string ReferenceMessage { get; set; }
        public string TranslationMessage { get; set; }
        public string ReferenceShortLabel { get; set; }
        public string TranslationShortLabel { get; set; }
        public string ReferenceLongLabel { get; set; }
        public string TranslationLongLabel { get; set; }
        public IEnumerable<TranslatableChoiceModel> Choices { get; set; }
    }

    /// <summary>
    /// One answer choice, identified by Code, with its reference and translated text.
    /// </summary>
    public class TranslatableChoiceModel
    {
        public string Code { get; set; }
        public string Reference { get; set; }
        public string Translation { get; set; }
    }
    #endregion

    #region Questionnaire Screens
    /// <summary>
    /// Unlike the other translate models there is no constructor here, so the caller sets every
    /// property, inherited ones included.
    /// </summary>
    public class QuestionnaireScreensTranslateModel : A4Survey.Models.BaseTranslateModel
    {
        public int ScreenId { get; set; }
        public IEnumerable<SelectListItem> Screens { get; set; }
        public IEnumerable<SelectListItem> SupportedLanguages { get; set; }
        public string Name { get; set; }
    }

    public class TranslatableScreenModel
    {
        public string ReferenceText { get; set; }
        public string TranslationText { get; set; }
    }
    #endregion

    public class QuestionnaireChangesModel
    {
        public int QuestionnaireId { get; set; }
        public string QuestionnaireName { get; set; }
    }

    public class AssociatedProjectsModel
    {
        public int QuestionnaireId { get; set; }
        public string QuestionnaireName { get; set; }
    }


    public class SynchHistoryModel
    {
        public int ProjectId { get; set; }
        public string ModuleId { get; set; }
        public int InterviewerId { get; set; }
    }

    /// <summary>
    /// Holds the interviewer statistics custom columns for editing.
    /// </summary>
    public class InterviewersCustomColumnsModel
    {
        public IEnumerable<StatisticsInterviewerCustomColumnDTO> CustomColumns { get; set; }

        /// <summary>
        /// Returns a new DTO with every member at its default on each call, for use as a blank row.
        /// </summary>
        public StatisticsInterviewerCustomColumnDTO GetCustomColumnEmptyTemplate()
        {
            return new StatisticsInterviewerCustomColumnDTO();
        }
    }

    /// <summary>
    /// Fields shared by the CAWI, CAPI and CATI models; each derived constructor sets Type to its
    /// own module kind.
    /// </summary>
    public class ModuleModel
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        /// <summary>
        /// The required-field message text is looked up in the ErrorMessages resources under
        /// RequiredField; the name must also pass DirectoryServerName.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        [DirectoryServerName]
        public string Name { get; set; }
        public ModuleType Type { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Nullable so a form can post no questionnaire; every Convert in this file turns null into
        /// 0.
        /// </summary>
        public int? QuestionnaireId { get; set; }
        public string QuestionnaireName { get; set; }
        public int ProjectQuestionnaireId { get; set; }
        public string ProjectQuestionnaireName { get; set; }
        /// <summary>
        /// Of the three module constructors, only the CAPI one fills StatusId and Status; read-only
        /// state is derived separately.
        /// </summary>
        public int StatusId { get; set; }
        public Evsano.API.Enums.SurveyStatus Status { get; set; }
        public bool CanModify { get; set; }
        public bool CanAssignUsers { get; set; }
    }

    public class CawiModel : ModuleModel
    {
        /// <summary>
        /// Copies the CAWI property group and the shared module fields. moduleDto.CAWIProperties
        /// must be non-null, and so must Language, because of the ToLower call below.
        /// </summary>
        public CawiModel(ModuleDTO moduleDto)
        {
            Type = ModuleType.CAWI;
            AppearanceVersion = moduleDto.CAWIProperties.AppearanceVersion;
            ExitURL = moduleDto.CAWIProperties.ExitURL;
            InheritExitURL = moduleDto.CAWIProperties.InheritExitURL;
            InterviewSampleMode = moduleDto.CAWIProperties.InterviewSampleMode;
            Language = moduleDto.CAWIProperties.Language;
            // Looks up the display name under "Name_" plus the lowercased code, so "EN" reads key
            // "Name_en"; ResourceManager.GetString gives null when the key is missing.
            LanguageName = Languages.ResourceManager.GetString("Name_" + Language.ToLower());
            Username = moduleDto.CAWIProperties.Username;
            Password = moduleDto.CAWIProperties.Password;
            QuestionnaireId = moduleDto.QuestionnaireId;
            QuestionnaireName = moduleDto.QuestionnaireName;
            ProjectQuestionnaireId = moduleDto.ProjectQuestionnaireId;
            ProjectQuestionnaireName = moduleDto.ProjectQuestionnaireName;
            Id = moduleDto.Id;
            Name = moduleDto.Name;
            WebStoreId = moduleDto.CAWIProperties.WebStoreId;
            WebStoreName = moduleDto.CAWIProperties.WebStoreName;
            SoftPrompting = moduleDto.CAWIProperties.SoftPrompting;
            StartPageURL = moduleDto.CAWIProperties.StartPageURL;
            // A module is locked for editing once it has been saved (Id above 0) and its status is
            // anything but NotOnline; with Id 0 it stays editable whatever the status.
            IsReadOnly = Id > 0 && moduleDto.StatusEnum != Evsano.API.Enums.SurveyStatus.NotOnline;

        }


        /// <summary>
        /// Defaults for a new CAWI module: soft prompting on.
        /// </summary>
        public CawiModel()
        {
            SoftPrompting = true;
            Type = ModuleType.CAWI;
        }

        /// <summary>
        /// Builds a ModuleDTO with a new CAWIModule. Null strings for exit URL, language, password,
        /// start page and user name become "", and a null QuestionnaireId becomes 0. WebStoreName
        /// and LanguageName are display values and are not sent.
        /// </summary>
        public ModuleDTO Convert()
        {
            return new ModuleDTO
            {
                Id = this.Id,
                Name = this.Name,
                Type = (int)ModuleType.CAWI,
                QuestionnaireId = this.QuestionnaireId.GetValueOrDefault(),
                CAWIProperties = new CAWIModule()
                {
                    AppearanceVersion = AppearanceVersion,
                    ExitURL = this.ExitURL ?? "",
                    InheritExitURL = this.InheritExitURL,
                    InterviewSampleMode = this.InterviewSampleMode,
                    Language = this.Language ?? "",
                    Password = this.Password ?? "",
                    SoftPrompting = this.SoftPrompting,
                    StartPageURL = this.StartPageURL ?? "",
                    Username = this.Username ?? "",
                    WebStoreId = this.WebStoreId
                }
            };
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public int WebStoreId { get; set; }
        /// <summary>
        /// The store name is required even though only WebStoreId reaches the DTO, so the form must
        /// post the name too.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string WebStoreName { get; set; }
        public SampleMode InterviewSampleMode { get; set; }
        public string Language { get; set; }
        public string LanguageName { get; set; }
        public string StartPageURL { get; set; }
        public string ExitURL { get; set; }
        public bool InheritExitURL { get; set; }
        public int AppearanceVersion { get; set; }
        public bool SoftPrompting { get; set; }
        /// <summary>
        /// Builds a new SelectList on each read from anonymous items whose Value and Label
        /// properties are named as the value and text fields. It offers four sample modes,
        /// including restricted PIN access.
        /// </summary>
        public SelectList InterviewSampleModeSelectList
        {
            get
            {
                return new SelectList(new[]
                {
                    new { Value = SampleMode.NewRecord, Label = Labels.NewRecord },
                    new { Value = SampleMode.RestrictedPinAccess, Label = Labels.RestrictedPinAccess },
                    new { Value = SampleMode.Test, Label = Labels.Test },
                    new { Value = SampleMode.UseSample, Label = Labels.UseSample }
                }, "Value", "Label");
            }
        }
    }

    /// <summary>
    /// Form model for CAPI modules; users and groups are edited as one comma-separated string.
    /// </summary>
    public class CAPIModel : ModuleModel
    {
        /// <summary>
        /// dto.CAPIProperties must be non-null, and so must its UsersOrGroups collection, since
        /// string.Join throws ArgumentNullException on a null sequence.
        /// </summary>
        public CAPIModel(ModuleDTO dto)
        {
            Type = ModuleType.CAPI;
            AppearanceVersion = dto.CAPIProperties.AppearanceVersion;
            QuestionnaireId = dto.QuestionnaireId;
            QuestionnaireName = dto.QuestionnaireName;
            ProjectQuestionnaireId = dto.ProjectQuestionnaireId;
            ProjectQuestionnaireName = dto.ProjectQuestionnaireName;
            Id = dto.Id;
            Name = dto.Name;
            UseCatiScreenModel = dto.CAPIProperties.UseCatiScreenModel;
            AllowTestQuestionnaire = dto.CAPIProperties.AllowTestQuestionnaire;
            AllowSampleCreation = dto.CAPIProperties.AllowSampleCreation;
            DispatchedCases = dto.CAPIProperties.DispatchedCases;
            // Joins the ids with commas, so ids 3 and 7 become "3,7"; an empty collection gives
            // "".
            UsersOrGroups = string.Join(",", dto.CAPIProperties.UsersOrGroups);
            StatusId = dto.Status;
            // Status is the numeric StatusId cast to the SurveyStatus enum, so the two always
            // agree after this constructor.
            Status = (Evsano.API.Enums.SurveyStatus)StatusId;

            // Same lock rule as CAWI: saved modules are read-only unless their status is
            // NotOnline.
            IsReadOnly = Id > 0 && dto.StatusEnum != Evsano.API.Enums.SurveyStatus.NotOnline;

        }

        /// <summary>
        /// Defaults for a new CAPI module: CATI screen model and test questionnaires allowed.
        /// </summary>
        public CAPIModel()
        {
            UseCatiScreenModel = true;
            AllowTestQuestionnaire = true;
            Type = ModuleType.CAPI;
        }

        /// <summary>
        /// Creates the DTO and then writes into its CAPIProperties. That object must already exist
        /// after ModuleDTO construction, since it is not created here.
        /// </summary>
        public ModuleDTO Convert()
        {
            var module = new ModuleDTO
            {
                Id = this.Id,
                Name = this.Name,
                Type = (int)ModuleType.CAPI,
                QuestionnaireId = this.QuestionnaireId.GetValueOrDefault()
            };
            module.CAPIProperties.AppearanceVersion = AppearanceVersion;
            module.CAPIProperties.AllowSampleCreation = AllowSampleCreation;
            module.CAPIProperties.AllowTestQuestionnaire = AllowTestQuestionnaire;
            module.CAPIProperties.UseCatiScreenModel = UseCatiScreenModel;
            // Split and Select are lazy, so int.Parse runs only when the sequence is enumerated.
            // "3,7" yields 3 and 7, and surrounding spaces are accepted, but "" or "3,,7" throw
            // FormatException at that point rather than here. A null string gives a null sequence.
            module.CAPIProperties.UsersOrGroups = UsersOrGroups?.Split(',')?.Select(x => int.Parse(x));

            return module;
        }

        public bool UseCatiScreenModel { get; set; }
        public bool AllowTestQuestionnaire { get; set; }
        public bool AllowSampleCreation { get; set; }
        public int DispatchedCases { get; set; }
        public int AppearanceVersion { get; set; }
        public string UsersOrGroups { get; set; }
    }

    /// <summary>
    /// Form model for CATI modules; besides the property attributes it checks the context pool
    /// bounds.
    /// </summary>
    public class CATIModel : ModuleModel, IValidatableObject
    {
        /// <summary>
        /// moduleDto.CATIProperties must be non-null, as must Language, SearchQuestions and
        /// UsersOrGroups, because of the ToLower and string.Join calls.
        /// </summary>
        public CATIModel(ModuleDTO moduleDto)
        {
            AppearanceVersion = moduleDto.CATIProperties.AppearanceVersion;
            QuestionnaireId = moduleDto.QuestionnaireId;
            QuestionnaireName = moduleDto.QuestionnaireName;
            ProjectQuestionnaireId = moduleDto.ProjectQuestionnaireId;
            ProjectQuestionnaireName = moduleDto.ProjectQuestionnaireName;
            Id = moduleDto.Id;
            Name = moduleDto.Name;
            Type = ModuleType.CATI;
            WebStoreId = moduleDto.CATIProperties.WebStoreId;
            WebStoreName = moduleDto.CATIProperties.WebStoreName;
            InterviewSampleMode = moduleDto.CATIProperties.InterviewSampleMode;
            Language = moduleDto.CATIProperties.Language;
            // Same resource lookup as CAWI: code "FR" reads "Name_fr", and a missing key leaves
            // LanguageName null.
            LanguageName = Languages.ResourceManager.GetString("Name_" + Language.ToLower());
            CaseRetrieval = moduleDto.CATIProperties.CaseRetrieval;
            DataEntryMode = moduleDto.CATIProperties.DataEntryMode;
            UseCATILayout = moduleDto.CATIProperties.UseCATILayout;
            AssociateAcdProjectId = moduleDto.CATIProperties.AssociateAcdProjectId;
            AssociateAcdProjectName = moduleDto.CATIProperties.AssociateAcdProjectName;
            SoftPrompting = moduleDto.CATIProperties.SoftPrompting;
            AutomaticNewCaseDelivery = moduleDto.CATIProperties.AutomaticNewCaseDelivery;
            // Search questions are joined with commas, so ["Q1","Q2"] becomes "Q1,Q2"; Convert
            // splits them on the same separator.
            SearchQuestions = string.Join(",", moduleDto.CATIProperties.SearchQuestions);
            UsersOrGroups = string.Join(",", moduleDto.CATIProperties.UsersOrGroups);
            MinContextPoolSize = moduleDto.CATIProperties.MinContextPoolSize;
            MaxContextPoolSize = moduleDto.CATIProperties.MaxContextPoolSize;

            // Read-only once saved unless the status is NotOnline, as in the other module models.
            IsReadOnly = Id > 0 && moduleDto.StatusEnum != Evsano.API.Enums.SurveyStatus.NotOnline;

        }

        /// <summary>
        /// Defaults for a new CATI module: CATI layout and soft prompting on.
        /// </summary>
        public CATIModel()
        {
            UseCATILayout = true;
            SoftPrompting = true;
            Type = ModuleType.CATI;
        }

        /// <summary>
        /// Like the CAPI version, it fills the CATIProperties object that the new ModuleDTO must
        /// already hold, and sends 0 for a missing questionnaire.
        /// </summary>
        public ModuleDTO Convert()
        {
            var module = new ModuleDTO
            {
                Id = this.Id,
                Name = this.Name,
                Type = (int)ModuleType.CATI,
                QuestionnaireId = this.QuestionnaireId.GetValueOrDefault(),
            };
            module.CATIProperties.AppearanceVersion = AppearanceVersion;
            module.CATIProperties.WebStoreId = this.WebStoreId;
            module.CATIProperties.CaseRetrieval = this.CaseRetrieval;
            module.CATIProperties.InterviewSampleMode = InterviewSampleMode;
            // An unset language is sent as "" rather than null.
            module.CATIProperties.Language = Language ?? "";
            module.CATIProperties.DataEntryMode = DataEntryMode;
            module.CATIProperties.UseCATILayout = UseCATILayout;
            // No associated ACD project is sent as 0.
            module.CATIProperties.AssociateAcdProjectId = AssociateAcdProjectId.GetValueOrDefault();
            module.CATIProperties.SoftPrompting = SoftPrompting;
            // Splits without trimming, so "Q1, Q2" gives "Q1" and " Q2"; a null string stays null.
            module.CATIProperties.SearchQuestions = SearchQuestions != null ? SearchQuestions.Split(',') : null;
            // Lazy parse as in the CAPI model: a malformed entry throws only when the ids are
            // enumerated.
            module.CATIProperties.UsersOrGroups = UsersOrGroups?.Split(',')?.Select(x => int.Parse(x));
            module.CATIProperties.AutomaticNewCaseDelivery = this.AutomaticNewCaseDelivery;
            module.CATIProperties.MinContextPoolSize = MinContextPoolSize;
            module.CATIProperties.MaxContextPoolSize = MaxContextPoolSize;

            return module;
        }

        /// <summary>
        /// Cross-field check run through IValidatableObject; it yields at most one error.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Equal bounds pass; for example min 5 and max 3 fails, while 5 and 5 is valid.
            if(MaxContextPoolSize < MinContextPoolSize)
            {
                // The error is attached to the MaxContextPoolSize member, so it is reported
                // against that field rather than the whole form.
                yield return new ValidationResult(ErrorMessages.MaxValueLowerThanMinValue, new[] { "MaxContextPoolSize" });
            }
        }

        public int AppearanceVersion { get; set; }
        public int WebStoreId { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string WebStoreName { get; set; }
        public SampleMode InterviewSampleMode { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// The display name is required, so a posted form must carry it even though only the
        /// language code is sent in the DTO.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string LanguageName { get; set; }
        public CaseRetrievalOption CaseRetrieval { get; set; }
        public bool DataEntryMode { get; set; }
        public bool UseCATILayout { get; set; }
        public int? AssociateAcdProjectId { get; set; }
        public string AssociateAcdProjectName { get; set; }
        public bool SoftPrompting { get; set; }
        public string SearchQuestions { get; set; }
        public bool AutomaticNewCaseDelivery { get; set; }
        public string UsersOrGroups { get; set; }
        /// <summary>
        /// Three sample modes, without the restricted PIN access option found in the CAWI list; a
        /// new list is built on each read.
        /// </summary>
        public SelectList InterviewSampleModeSelectList
        {
            get
            {
                return new SelectList(new[]
                {
                    new { Value = SampleMode.NewRecord, Label = Labels.NewRecord },
                    new { Value = SampleMode.Test, Label = Labels.Test },
                    new { Value = SampleMode.UseSample, Label = Labels.UseSample }
                }, "Value", "Label");
            }
        }
        /// <summary>
        /// One entry for each of the three case-retrieval options, with the same Value and Label
        /// field names as the sample-mode list.
        /// </summary>
        public SelectList CaseRetrievalSelectList
        {
            get
            {
                return new SelectList(new[]
                {
                    new { Value = CaseRetrievalOption.Blocked, Label = Labels.Blocked },
                    new { Value = CaseRetrievalOption.Restricted, Label = Labels.Restricted },
                    new { Value = CaseRetrievalOption.Unrestricted, Label = Labels.Unrestricted }
                }, "Value", "Label");
            }

        }
        /// <summary>
        /// Validate requires this to be no greater than MaxContextPoolSize; both values are copied
        /// to the DTO unchanged.
        /// </summary>
        public int MinContextPoolSize { get; set; }
        public int MaxContextPoolSize { get; set; }
    }
}
