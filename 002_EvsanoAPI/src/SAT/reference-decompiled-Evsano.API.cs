/*
 * Declares the contracts, enumerations and constants that the survey platform's data access,
 * variable handling, scheduling, settings, survey engine, text analytics, themes, questionnaire
 * definition API and reporting code use, with no method bodies anywhere. IUnitOfWork groups one
 * typed repository per entity kind behind a single SaveChanges, client id and context-reset event.
 * The respondent interfaces share one addressing scheme: an answer is located by respondent id,
 * variable name or IVariable, and an integer matrix. Settings and respondent contracts build by
 * inheritance, so ISurveySettingsAndOptions extends ISurveyProjectSettings and ISurveyRespondent
 * extends IRespondent. Every enumeration member has an explicit value, several enums are backed by
 * byte or short, and two are bit flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.API.Settings;
using Evsano.API.SurveySimulator;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;

namespace Evsano.API.SAT
{
	/// <summary>
	/// Disposable, so holders own the repositories it exposes for as long as they keep it and
	/// should end that with Dispose; changes made through any repository share the one SaveChanges
	/// below.
	/// </summary>
	public interface IUnitOfWork : IDisposable
	{
		IRepository<IQuestionnaireVersion> QuestionnaireVersions { get; }

		IRepository<IChoice> Choices { get; }

		IRepository<IBlock> Blocks { get; }

		IRepository<ISkipLogicCondition> SkipLogicConditions { get; }

		IRepository<IQuestionsRandomization> QuestionsRandomizations { get; }

		IRepository<IBlockItem> BlockItems { get; }

		IRepository<IQuestionType> QuestionTypes { get; }

		IRepository<IQuestionTypeGroup> QuestionTypeGroups { get; }

		IRepository<IVariable> Variables { get; }

		IRepository<IChoiceSetting> ChoiceSettings { get; }

		IRepository<IQuestionSetting> QuestionSettings { get; }

		IRepository<IQuestionSettingDefinition> QuestionSettingDefinitions { get; }

		IRepository<IQuestionAction> QuestionActions { get; }

		IRepository<ISurveyOptions> SurveyOptions { get; }

		IRepository<IMessageCode> MessageCodes { get; }

		IRepository<IQuestionnaireLanguage> QuestionnaireLanguages { get; }

		IRepository<IThemeDefaultText> ThemeDefaultTexts { get; }

		IRepository<ILocalizableText> LocalizableTexts { get; }

		IRepository<IChoiceList> ChoiceLists { get; }

		IRepository<IShortcut> Shortcuts { get; }

		IRepository<ISkipLogic> SkipLogics { get; }

		IRepository<ICategory> Categories { get; }

		IRepository<IBlocksRandomization> BlocksRandomizations { get; }

		IRepository<ITheme> Themes { get; }

		IRepository<IThemeElementProperty> ThemeElementProperties { get; }

		IRepository<IQuestionTypeStyle> QuestionTypeStyles { get; }

		IRepository<IQuestionTypeStyleProperty> QuestionTypeStyleProperties { get; }

		IRepository<IQuestionActionProperty> QuestionActionProperties { get; }

		IRepository<IQuestionnaire> Questionnaires { get; }

		IRepository<IQuestionnaireQuestionTypeStyleProperty> QuestionnaireQuestionTypeStyleProperties { get; }

		IRepository<IQuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles { get; }

		IRepository<IDefaultMessageText> DefaultMessageTexts { get; }

		IRepository<IVariableSettingDefinition> VariableSettingDefinitions { get; }

		IRepository<IVariableSetting> VariableSettings { get; }

		IRepository<IIndexedQuestionReference> IndexedQuestionReferences { get; }

		/// <summary>
		/// Read-only, so one unit of work is bound to a single client for its whole lifetime.
		/// </summary>
		int ClientId { get; }

		bool DefaultSecurityCheck { get; }

		/// <summary>
		/// Returns an int result to the caller, so callers can inspect what the save reported
		/// rather than getting nothing back.
		/// </summary>
		int SaveChanges();

		/// <summary>
		/// The class, IEntity and new() constraints restrict T to concrete entity classes with a
		/// public parameterless constructor; interface types such as IChoice cannot be passed here.
		/// </summary>
		T CreateObject<T>() where T : class, IEntity, new();

		/// <summary>
		/// Non-generic view of the repositories, useful where code must walk every repository
		/// without knowing each entity type.
		/// </summary>
		IEnumerable<IRepository> Repositories { get; }

		/// <summary>
		/// Publish and restore take the same id, version and user triple and both return the
		/// resulting questionnaire version.
		/// </summary>
		IQuestionnaireVersion PublishQuestionnaire(int id, int version, int userId);

		IQuestionnaireVersion RestoreQuestionnaire(int id, int version, int userId);

		/// <summary>
		/// Takes an existing version object rather than ids, unlike the publish and restore calls
		/// above.
		/// </summary>
		void EmptyQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion);

		void DeleteQuestionnaireVersion(IQuestionnaireVersion _questionnaireVersion);

		void DeleteQuestionnaire(IQuestionnaire _questionnaire);

		/// <summary>
		/// Each batch lookup takes a set of ids, so one call can serve many choice lists or
		/// choices; an empty id set is a valid argument.
		/// </summary>
		IEnumerable<IChoice> GetChoices(IEnumerable<int> choiceListIds);

		IEnumerable<IChoiceSetting> GetChoiceSettings(IEnumerable<int> choiceIds);

		/// <summary>
		/// Filters by both choice ids and a set of language codes; texts for languages not in the
		/// set are outside the request.
		/// </summary>
		IEnumerable<IChoiceText> GetChoiceTexts(IEnumerable<int> choiceIds, IEnumerable<string> languages);

		IEnumerable<ITranslatableChoiceSetting> GetTranslatableChoiceSettings(IEnumerable<int> choiceIds, IEnumerable<string> languages);

		/// <summary>
		/// Skip logics and display logics share one DTO type and the same choice-id input, so they
		/// are fetched by two parallel calls.
		/// </summary>
		IEnumerable<ChoiceSkipLogicDTO> GetChoiceSkipLogics(IEnumerable<int> choiceIds);

		IEnumerable<ChoiceSkipLogicDTO> GetChoiceDisplayLogics(IEnumerable<int> choiceIds);

		IRepository<IIndexedQuestionProperty> IndexedQuestionProperties { get; }

		/// <summary>
		/// Raised through ContextResetEventHandler; subscribers that cache entities from this unit
		/// of work can use it to drop them.
		/// </summary>
		event ContextResetEventHandler ContextReset;

		/// <summary>
		/// Takes no arguments and returns nothing, so it changes the timeout state of this unit of
		/// work for the calls that follow.
		/// </summary>
		void EnableLongOperationTimeout();
	}

	/// <summary>
	/// Extends the generic entity facade for IVariable with variable-specific lookups, renames,
	/// settings and drop-down feeds.
	/// </summary>
	public interface IVariableFacade : IEntityFacade<IVariable>
	{
		/// <summary>
		/// All three flags default to false, so a call with no arguments asks for every variable
		/// without filtering or eager loading.
		/// </summary>
		IEnumerable<IVariable> GetAllVariables(bool onlyWithChoices = false, bool eagerLoad = false, bool onlyActiveVariables = false);

		/// <summary>
		/// excludeOffline defaults to true while the other filters default to false, so offline
		/// variables are left out unless a caller passes false.
		/// </summary>
		DataTableResultDTO<VariableDTO> GetVariablesForTable(DataTableParamsDTO tableParams, string language, bool includeSystemVariables = false, bool onlySystem = false, bool onlyOpenEnds = false, bool excludeOffline = true);

		IEnumerable<IVariable> GetVariablesOfQuestionnnaire(int questionnaireId);

		/// <summary>
		/// sortNames defaults to false, so callers needing ordered names must ask for it.
		/// </summary>
		IEnumerable<string> GetVariableNamesByQuestionnnaireId(int questionnaireId, bool sortNames = false);

		IVariable CreateVariable(IQuestion question, VariableType type);

		/// <summary>
		/// This overload adds an explicit name; data type falls back to VariableDataType.Text and
		/// name uniqueness is checked unless validateUniqueName is false.
		/// </summary>
		IVariable CreateVariable(IQuestion question, VariableType type, string name, VariableDataType dataType = VariableDataType.Text, bool validateUniqueName = true);

		/// <summary>
		/// Takes the variable id alongside the name so a lookup can tell a variable's own name
		/// apart from another variable's.
		/// </summary>
		bool CheckVariableNameExists(int variableId, string name);

		void ValidateVariableName(string name);

		void RenameVariable(IVariable variable, string newName);

		/// <summary>
		/// Takes a language as well as the new name, so the rename depends on the language passed.
		/// </summary>
		void RenameQuestionUnderlyingVariables(IQuestion question, string newQuestionName, string language);

		void ChangeVariableType(IVariable variable, VariableType type);

		void ChangeVariableDataType(IVariable variable, VariableDataType dataType);

		/// <summary>
		/// Three overloads: a single name, a batch of names, and a name scoped to one questionnaire
		/// id.
		/// </summary>
		IVariable GetByName(string name);

		IEnumerable<IVariable> GetByName(IEnumerable<string> name);

		IVariable GetByName(int questionnaireId, string name);

		/// <summary>
		/// Returns the name and reports the linked question id through a nullable out value, so
		/// callers must handle null.
		/// </summary>
		string GetName(int variableId, out int? questionId);

		/// <summary>
		/// Nullable result, so a name with no matching question yields null instead of throwing by
		/// contract.
		/// </summary>
		int? GetQuestionIdByName(int questionnaireId, string name);

		IChoiceList GetChoiceListById(int choiceListId);

		IVariableSkipLogic CreateSkipLogic(IVariable variable);

		IVariableSettingDefinition GetSettingDefinition(string name);

		/// <summary>
		/// Generic value type lets one method store settings of any type; SetTranslatableSetting
		/// below is the string-only, per-language form.
		/// </summary>
		IVariableSetting SetSetting<T>(IVariable variable, string name, T value);

		ITranslatableVariableSetting SetTranslatableSetting(IVariable variable, string language, string name, string value);

		IEnumerable<IVariable> GetSimulableVariables(int questionnaireId);

		/// <summary>
		/// Both width lookups default to 255 through defaultMaxWidth and defaultWidth.
		/// </summary>
		int GetVariableCodeWidthForExtraction(IVariable variable, string language, int defaultMaxWidth = 255);

		int GetVariableOpenEndsLength(IVariable variable, string language, int defaultWidth = 255);

		string GetVariableOpenEndAnswerCode(IVariable variable, string language);

		/// <summary>
		/// language defaults to null, so the untranslated setting is read when none is given.
		/// </summary>
		T GetVariableSetting<T>(IVariable variable, string setting, string language = null);

		/// <summary>
		/// Returns a non-generic IEnumerable, so callers get no element type from the signature and
		/// must know the shape they receive.
		/// </summary>
		IEnumerable GetVariablesForDropDown(bool onlyWithChoices = false, IEnumerable<string> systemVariables = null, bool filterPIIs = false);

		IEnumerable GetVariablesForDropDownWithoutDetails(bool onlyWithChoices = false, bool filterPIIs = false);

		IEnumerable<string> GetOpenEndedVariables();

		IEnumerable GetVariablesForPipingEditor(bool includeSurvey, bool includeSystem, bool includeDistribution, bool smsDistribution);

		/// <summary>
		/// ValueLabelDTO&lt;string&gt; pairs each choice value with its label; language is optional
		/// and defaults to null.
		/// </summary>
		IEnumerable<ValueLabelDTO<string>> GetChoicesForDropDown(string name, string language = null);

		bool CanHaveOpenEnd(IVariable variable);
	}

	/// <summary>
	/// Stored as byte, so every value must stay within 0 to 255.
	/// </summary>
	public enum IntegrityCheckType : byte
	{
		RaiseException = 0,
		List = 1,
		Resolve = 2,
		None = 3,
		NonNecessaryVariables = 4,
		/// <summary>
		/// Normal and Integrity alias RaiseException (0), and Verify and Conflicts alias List (1);
		/// a switch cannot list two aliases of one value as separate cases, and ToString on 0 or 1
		/// may print any of the names sharing that value.
		/// </summary>
		Normal = RaiseException,
		Integrity = RaiseException,
		Verify = List,
		Conflicts = List,
		Reimport = 5,
		Simulate = 6
	}

	/// <summary>
	/// Member names are lower case, so ToString yields "open" and "closed" exactly as written;
	/// renaming them changes that text.
	/// </summary>
	public enum NodeState
	{
		open = 0,
		closed = 1
	}
}

namespace Evsano.API.Schedule
{
	/// <summary>
	/// None is 0, so an unset field of this type reads as None.
	/// </summary>
	public enum ScheduleFileNameType : byte
	{
		None = 0,
		Same = 1,
		CurrentDate = 2,
		HighestNumber = 3
	}

	public enum ScheduleForType : byte
	{
		Export = 0,
		Import = 1,
		Email = 2,
		PanelSample = 3
	}

	/// <summary>
	/// Once here is 4 while ScheduleType.Once is 1, so converting between the two enums by numeric
	/// value gives the wrong member.
	/// </summary>
	public enum ScheduleFrequence : byte
	{
		None = 0,
		Daily = 1,
		Weekly = 2,
		Monthly = 3,
		Once = 4
	}

	public enum ScheduleType : byte
	{
		None = 0,
		Once = 1,
		Recurring = 2,
		Permanent = 3
	}
}

namespace Evsano.API.Security
{
	/// <summary>
	/// Pairs a replace action with a flag reporting whether personal information is already
	/// replaced, so callers can check before acting again.
	/// </summary>
	public interface IObfuscatable
	{
		void ReplacePersonalDataWithPlaceholder();

		bool IsPersonalInformationObfuscated { get; }
	}
}

namespace Evsano.API.Services
{
	/// <summary>
	/// Const strings are copied into every assembly that references them at compile time, so
	/// changing a value needs those callers rebuilt too.
	/// </summary>
	public static class ServiceName
	{
		public const string TaskServer = "Torrira Task Server";

		public const string EmailServer = "Torrira Email Server";
	}

	/// <summary>
	/// Values run 0 to 5 with Default as 0, the value an unset field takes.
	/// </summary>
	public enum ServiceTaskType
	{
		Default = 0,
		Email = 1,
		SMS = 2,
		EmailQueueTaskType = 3,
		MainQueueTaskType = 4,
		Torrira40CATQueueTaskType = 5,
	}
}

namespace Evsano.API.Settings
{
	/// <summary>
	/// Always is 0, so an unset option reads as Always rather than Off (4) or Never (2).
	/// </summary>
	public enum AllowSaveNContinueOptions
	{
		Always = 0,
		NotCompleted = 1,
		Never = 2,
		NoCookie = 3,
		Off = 4,
		DisplayCompletionHints = 5,
		OnlyCompleted = 6
	}

	/// <summary>
	/// Create is 0, so an unset action reads as Create.
	/// </summary>
	public enum AuditLogAction
	{
		Create = 0,
		Update = 1,
		Delete = 2,
	}

	/// <summary>
	/// Bit flags backed by short: SmartPhone is 1, Tablet is 2, and All equals their bitwise OR, 3,
	/// so HasFlag(Tablet) is true for All.
	/// </summary>
	[Flags]
	public enum DeviceTypeSupport : short
	{
		None = 0,
		SmartPhone = 1,
		Tablet = 2,
		All = 3
	}

	/// <summary>
	/// Bit flags: DisableAll (3) is DisableSmartPhone (1) OR DisableTablet (2), and Normal (0)
	/// means no bits set.
	/// </summary>
	[Flags]
	public enum GridRenderingOptions
	{
		Normal = 0,
		DisableSmartPhone = 1,
		DisableTablet = 2,
		DisableAll = 3
	}

	public enum MobileOfflineLogType
	{
		Debug = 0,
		Sync = 1,
		Interview = 2
	}

	/// <summary>
	/// Byte-backed; ExitSurvey is 0 and so the default.
	/// </summary>
	public enum QuitButtonActions : byte
	{
		ExitSurvey = 0,
		BranchTo = 1,
		Disabled = 2
	}

	public enum QuotaMetOrCloseActions
	{
		DoNothing = 0,
		DisplayMessageAndExit = 1,
		RedirectToUrl = 2,
		RedirectWithForwarding = 3,
	}

	/// <summary>
	/// Values are not in declaration order: Pin is 4 and Preview 5 while Custom is 99 and Open 100,
	/// so Enum.GetValues lists them as 0, 1, 2, 3, 4, 5, 99, 100.
	/// </summary>
	public enum SurveyAccessModes
	{
		OpenAccess = 0,
		InvitationOnly = 1,
		Test = 2,
		SAML = 3,
		Custom = 99,
		Open = 100,
		Pin = 4,
		Preview = 5
	}

	/// <summary>
	/// Byte-backed; ByBlock is 0 and so the default, ahead of Enabled and Disabled.
	/// </summary>
	public enum SurveyAutoAdvanceModes : byte
	{
		ByBlock = 0,
		Enabled = 1,
		Disabled = 2
	}

	public enum SurveyReaccessActions
	{
		DoNothing = 0,
		DisplayMessage = 1,
		RedirectToUrl = 2,
		FromTopWithNewRecord = 3,
	}

	/// <summary>
	/// Byte-backed; None is 0, and EndMessageAndRedirect (3) is a separate value, not a flag
	/// combination of 1 and 2.
	/// </summary>
	public enum TerminationActions : byte
	{
		None = 0,
		DisplayMessage = 1,
		RedirectToUrl = 2,
		EndMessageAndRedirect = 3,
	}
}

namespace Evsano.API.SurveyControls
{
	/// <summary>
	/// The provider, answer set and device are settable, so a validator is primed with state before
	/// the validation calls that use it.
	/// </summary>
	public interface ISurveyAnswerValidator
	{
		IControlDataProvider Provider { get; set; }

		IEnumerable<Answer> Answers { get; set; }

		Device Device { get; set; }

		bool HasAnswerValues(IVariable variable, Answer answer);

		bool AreOpenEndsValid(IVariable variable, Answer answer);

		bool IsAnswerRequired(IVariable variable);

		bool IsSoftPrompt(IVariable variable);

		bool IsVariableOpenEnd(IVariable variable);

		/// <summary>
		/// Pre- and post-validation take no arguments and rely on the primed Answers, while
		/// ValidateAnswer checks one variable and answer pair.
		/// </summary>
		IEnumerable<AnswerError> PreValidateAnswer();

		IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer);

		IEnumerable<AnswerError> PostValidateAnswer();
	}
}

namespace Evsano.API.SurveyEngine
{
	public static class Constants
	{
		/// <summary>
		/// A const int, copied into referencing assemblies at compile time like any constant.
		/// </summary>
		public const int UserId = 999999;
	}

	/// <summary>
	/// Success is 0 and Error is 99, leaving a gap after 4, so numeric range checks on this enum
	/// must allow for it.
	/// </summary>
	public enum CreatePanelistResult
	{
		Success = 0,
		Duplicate = 1,
		LicenseMaxPanelSize = 2,
		MissingRequiredAttribute = 3,
		RespondentAlreadyLinked = 4,
		Error = 99
	}

	public interface IClientSettings
	{
		bool IsActive { get; }

		bool DisableRespondentIpPersistence { get; }
	}

	/// <summary>
	/// Both members key the cache by client id, questionnaire id and version; CacheJson also
	/// returns a string and userId defaults to 0.
	/// </summary>
	public interface ICompiledQuestionnaireCache
	{
		string GetJson(int clientId, int questionnaireId, int version);

		string CacheJson(int clientId, int questionnaireId, int version, int userId = 0);
	}

	/// <summary>
	/// Separate type and size checks sit beside the combined Validate, and GetMaxFileSize exposes
	/// the size limit as an int.
	/// </summary>
	public interface IFileUploadValidator
	{
		bool Validate(FileUploadInfo fileInfo);

		bool ValidateType(FileUploadInfo fileInfo);

		bool ValidateSize(FileUploadInfo fileInfo);

		void SendFileStorageLicenseNotification();

		int GetMaxFileSize();
	}

	/// <summary>
	/// Execute and ExecuteAdvanced return a bool outcome, Compute returns a double from the same
	/// logic syntax and question inputs.
	/// </summary>
	public interface ILogicProvider
	{
		bool Execute(ISkipLogic logic, IQuestion question);

		bool ExecuteAdvanced(string logicSyntax, IQuestion question);

		double Compute(string logicSyntax, IQuestion question);

		/// <summary>
		/// The compiled-logic getters take a question id or a skip logic and return
		/// CompiledClientSideLogic.
		/// </summary>
		CompiledClientSideLogic GetHideIfLogic(int questionId);

		CompiledClientSideLogic GetDisplayIfLogic(int questionId);

		CompiledClientSideLogic GetCompiledLogic(ISkipLogic skipLogic);
	}

	public interface ILoginProvider
	{
		string RedirectToLogin(SurveyToken surveyToken, bool loginFailed);
	}

	public interface INormalExpressionEvaluator
	{
		bool Evaluate(int surveyId, int respondentId, string expression);
	}

	/// <summary>
	/// Read-only, so a panel's import options and required-fields count cannot be changed through
	/// this view.
	/// </summary>
	public interface IPanel
	{
		int Id { get; }

		string Name { get; }

		ImportAutoResolveOptions ImportAutoResolveOptions { get; }

		ImportDuplicateOptions ImportDuplicateOptions { get; }

		int RequiredFields { get; }
	}

	public interface IPanelist
	{
		int PanelistId { get; }

		int SampleId { get; }

		/// <summary>
		/// Nullable and settable, so a panelist may carry no points at all, unlike the required ids
		/// above.
		/// </summary>
		int? Points { get; set; }
	}

	public interface IProjectBase
	{
		ISurveyProjectSettings BaseSettings { get; }
	}

	/// <summary>
	/// Read and write are keyed by the same client and survey ids; GetProjectState returns null
	/// when it has no state to give.
	/// </summary>
	public interface IProjectCache
	{
		SurveyStatus? GetProjectState(int clientId, int surveyId);

		void CacheProjectState(int clientId, int surveyId, SurveyStatus state);
	}

	public interface IRecallEvaluator
	{
		string TransformRecalls(string _value);

		/// <summary>
		/// The optional callback maps a string and a RecallMode to a RecallMode;
		/// addVariableNameIfBlankValue defaults to false.
		/// </summary>
		string TransformRecalls(string _value, RecallMode _mode, Func<string, RecallMode, RecallMode> getRecallMode = null, bool addVariableNameIfBlankValue = false);

		T ConvertAndTransformRecalls<T>(string _value, RecallMode _mode);
	}

	/// <summary>
	/// Two overloads resolve a survey control from a data provider or from a question type.
	/// </summary>
	public interface IRenderingEngine
	{
		ISurveyControl GetSurveyControl(IControlDataProvider provider);

		ISurveyControl GetSurveyControl(IQuestionType questionType);
	}

	public interface IRespondent
	{
		int Id { get; }

		int CommandCenterId { get; }

		string Language { get; set; }

		string TimeZone { get; set; }

		bool IsActive { get; }

		bool IsNew { get; }

		bool IsBlocked { get; }

		bool IsCompleted { get; }

		int LastCompletedQuestion { get; set; }

		string LastCompletedQuestionName { get; set; }

		DispositionCode DispositionCode { get; }

		void SetDispositionCode(DispositionCode dispositionCode);

		/// <summary>
		/// Pin, Email, Phone and Appointment have no setter; they change only through their
		/// Set...Value methods, unlike Language and TimeZone.
		/// </summary>
		string Pin { get; }

		void SetPinValue(string newPin);

		string Email { get; }

		void SetEmailValue(string newEmail);

		string Phone { get; }

		void SetPhoneValue(string newphone);

		DateTime Appointment { get; }

		void SetAppointmentValue(DateTime appointment);

		int AccessCount { get; set; }

		/// <summary>
		/// Nullable, so a respondent outside any simulation carries null.
		/// </summary>
		int? SimulationId { get; set; }

		DateTime? AccessExpiration { get; set; }

		IRespondentHistory Historic { get; set; }
	}

	public interface IRespondentDataManager
	{
		IRespondentDataProvider DataProvider { get; }

		/// <summary>
		/// One factory takes a mask for generated pins, the other an explicit pin; GetRespondent is
		/// likewise overloaded on id or pin.
		/// </summary>
		ISurveyRespondent NewRespondent(string autoGeneratePinMask);

		ISurveyRespondent NewRespondentWithPin(string pin);

		ISurveyRespondent GetRespondent(int id, bool readLastHistory);

		ISurveyRespondent GetRespondent(string pin, bool readLastHistory);

		void UpdateRespondent(ISurveyRespondent respondent);

		/// <summary>
		/// The displayed and traversed updates take a matrix and a list of ids or names, so one
		/// call records a whole batch at that matrix.
		/// </summary>
		void UpdateRespondentDisplayedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds);

		void UpdateRespondentDisplayedVariables(ISurveyRespondent respondent, int matrix, List<string> variableNames);

		void UpdateRespondentTraversedQuestions(ISurveyRespondent respondent, int matrix, List<int> questionsIds);

		IEnumerable<IRespondentDisplayedQuestion> GetRespondentDisplayedQuestions(ISurveyRespondent respondent);

		IEnumerable<IRespondentDisplayedVariable> GetRespondentDisplayedVariables(ISurveyRespondent respondent);

		void UpdateRespondentOnlineStatus(ISurveyRespondent respondent, bool isOnline);

		void UpdateRespondentDispositionOnly(ISurveyRespondent respondent);

		void CreateNewRespondentHistory(ISurveyRespondent respondent, Device device, int distributionId);

		Answer GetAnswer(int respondentId, IVariable variable, int matrix);

		/// <summary>
		/// isS1AnswerDebugger defaults to false, so a plain call passes only the respondent id.
		/// </summary>
		AnswerCollection GetAnswers(int respondentId, bool isS1AnswerDebugger = false);

		void SetAnswer(ISurveyRespondent respondent, Answer answer);

		void RemoveAnswers(ISurveyRespondent respondent, AnswerInfo[] answersToRemove);

		/// <summary>
		/// Nullable, so a block with no stored matrix yields null.
		/// </summary>
		int? GetBlockMatrix(int respondentId, int blockId);

		void SetBlockMatrix(int respondentId, int blockId, int value);

		void UpdateRespondentGeoLoc(int respondentId, decimal longitude, decimal latitude);

		string GetRespondentGeoLoc(int respondentId);

		void UpdateRespondentPanelistId(int respondentId, int panelistId);

		/// <summary>
		/// The three position lookups share the respondent, item id and matrix shape and return an
		/// int position.
		/// </summary>
		int GetRespondentQuestionDisplayOrderPosition(int respondentId, int questionId, int matrix);

		int GetRespondentBlockRandomizationPosition(int respondentId, int blockId, int matrix);

		int GetRespondentQuestionRandomizationPosition(int respondentId, int questionId, int matrix);

		void UpdateRespondentQuestionsDisplayOrder(int respondentId, RespondentDisplayOrder displayOrder);
	}

	/// <summary>
	/// Answers are read by respondent, variable name and matrix, but RemoveAnswer takes no matrix,
	/// so removal is keyed by respondent and name alone.
	/// </summary>
	public interface IRespondentDataManagerCache
	{
		Answer GetAnswer(int _respondentId, string _variableName, int _matrix);

		void RemoveAnswer(int _respondentId, string _variableName);

		void CacheAnswer(int _respondentId, Answer _anwer);
	}

	public interface IRespondentDataProvider
	{
		/// <summary>
		/// The matrix argument defaults to 0, so a plain call passes 0.
		/// </summary>
		AnswerCollection GetAnswers(int securedTemporaryVariableAnswersMatrix = 0);

		Answer GetAnswer(string variableName, int matrix);

		void SetAnswers(AnswerCollection collection);

		/// <summary>
		/// isSecuredTemporaryVariable defaults to false, so ordinary answers need no extra
		/// argument.
		/// </summary>
		void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false);

		void Clear();

		/// <summary>
		/// Two Clear overloads: one with no arguments, one scoped to a variable name and matrix.
		/// </summary>
		void Clear(string variableName, int matrix);
	}

	public interface IRespondentDisplayedQuestion
	{
		int QuestionId { get; set; }

		int Matrix { get; set; }
	}

	public interface IRespondentDisplayedVariable
	{
		string VariableName { get; set; }

		int Matrix { get; set; }
	}

	public interface IRespondentHistory
	{
		int LogCount { get; set; }

		DateTime AccessDate { get; set; }

		DateTime PreviousAccessDate { get; set; }

		string StartQuestion { get; set; }

		string LastCompletedQuestion { get; set; }

		DispositionCode DispositionCode { get; set; }

		string LastDisplayedQuestionName { get; set; }

		int DistributionId { get; set; }
	}

	/// <summary>
	/// Inherits the full int collection API, so strata can be added, removed and counted, with
	/// BelongsToStratum as a membership test.
	/// </summary>
	public interface IRespondentStrata : ICollection<int>, IEnumerable<int>, IEnumerable
	{
		bool BelongsToStratum(int stratum);
	}

	/// <summary>
	/// Writes into a caller-supplied TextWriter and returns nothing, so the caller owns the writer
	/// and its disposal.
	/// </summary>
	public interface ISurveyCompiler
	{
		void Compile(TextWriter writer, int clientId, int questionnaireId, int version, int userId);
	}

	public interface ISurveyContext
	{
		SurveyEngineVersion Version { get; }

		void Redirect(string url, bool terminateSession);

		/// <summary>
		/// The disposition code is nullable and optional, so ExitSurvey() passes null.
		/// </summary>
		void ExitSurvey(DispositionCode? dispositionCode = null);

		IRespondentDataProvider RespondentDataProvider { get; }

		void Clear();

		void SAMLAuthenticate();

		void SwitchVersion(SurveyEngineVersion version);
	}

	public interface ISurveyControl
	{
		void Initialize(IControlDataProvider provider);

		string Render();

		string RenderContent();

		Answer GetAnswer(IVariable variable);

		/// <summary>
		/// Takes the choice probabilities alongside the variable, so a simulated answer depends on
		/// the weights the caller passes.
		/// </summary>
		Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities);
	}

	public interface ISurveyProjectSettings : IProjectSettings
	{
		int Id { get; }

		int ClientId { get; }

		int Version { get; }

		string Name { get; }

		string Description { get; }

		ProjectMode Mode { get; }

		bool DisableBackwardBranching { get; set; }

		string Language { get; set; }

		string TerminationUrl { get; set; }

		/// <summary>
		/// Messages are fetched per language through methods, while the matching URLs are single
		/// properties.
		/// </summary>
		string GetTerminationMessage(string language);

		SurveyAccessModes SurveyAccessMode { get; set; }

		string QuotaMetOrCloseRedirectUrl { get; }

		string InactiveSurveyUrl { get; set; }

		string GetInactiveSurveyMessage(string language);

		string SurveyReaccessUrl { get; set; }

		string GetSurveyReaccessMessage(string language);
	}

	/// <summary>
	/// The PinChanged, EmailChanged, PhoneChanged and AppointmentChanged flags mirror the four
	/// fields that IRespondent exposes only through setter methods.
	/// </summary>
	public interface ISurveyRespondent : IRespondent
	{
		string IpAddress { get; set; }

		string UserAgent { get; set; }

		string HttpReferrer { get; set; }

		bool HasLicenseTicket { get; set; }

		bool RetakesSurveyWithoutLicenseTicket { get; set; }

		int? LicenseAcquiredSession { get; set; }

		DateTime? ModifiedDate { get; }

		IEnumerable<Answer> CurrentAnswers { get; }

		void AddAnswer(Answer answer);

		bool PinChanged { get; }

		bool EmailChanged { get; }

		bool PhoneChanged { get; }

		bool AppointmentChanged { get; }
	}

	public interface ISurveySettingsAndOptions : ISurveyProjectSettings, IProjectSettings
	{
		ITerminationFacade Termination { get; }

		bool IsSAMLAuthentication { get; }

		string SAMLAttributeName { get; }

		int StartQuestionId { get; }

		/// <summary>
		/// Each device class pairs a TerminationActions value with its own redirect URL.
		/// </summary>
		TerminationActions UnknownDeviceHandling { get; }

		string UnknownDeviceRedirectURL { get; }

		TerminationActions UnsupportedDeviceHandling { get; }

		string UnsupportedDeviceRedirectURL { get; }

		TerminationActions MobileDeviceHandling { get; }

		string MobileDeviceRedirectURL { get; }

		TerminationActions TabletDeviceHandling { get; }

		string TabletDeviceRedirectURL { get; }

		GridRenderingOptions GridRenderingOptions { get; }

		DeviceTypeSupport SupportedDeviceTypes { get; }

		bool CollectRespondentGeoLocation { get; }

		int ResumeQuestionCompletedId { get; }

		int ResumeQuestionNotCompletedId { get; }

		bool ExecuteAdvancedActionsOnResume { get; }

		int? Points { get; }

		QuitButtonActions QuitButtonAction { get; }

		int QuitButtonBranchToQuestionId { get; }

		bool AutoSynchronizePanelData { get; }

		string AutoSynchronizePanelDataExclusionFilter { get; }

		bool CleanCallingQuestionOnPreloadBranching { get; }

		bool SaveRespondentQuestionsDisplayOrder { get; }

		bool SaveRespondentRandomizationPosition { get; }

		string DefaultViewedUnansweredQuestionCode { get; }

		SurveyAutoAdvanceModes SurveyAutoAdvanceMode { get; }

		string[] ViewResponsesExcludedVariableNames { get; }

		string GetTerminationValue(string language);

		string GetQuotaMetOrClosedValue(string language);
	}

	public interface ISurveyTokenFactory
	{
		SurveyToken FromRequestParam(string requestParamToken);
	}

	public interface ITerminationFacade
	{
		Termination GetTermination(DispositionCode code, string language);

		/// <summary>
		/// Returns the termination and reports the disposition code through a nullable out value.
		/// </summary>
		Termination GetTerminationByQuestion(int questionId, string language, out DispositionCode? dispositionCode);
	}

	public interface ITimeZoneProvider
	{
		DateTime GetBrowserDateTime();
	}
}

namespace Evsano.API.Surveys.Enums
{
	/// <summary>
	/// Values run contiguously from 0 to 34, and Unknown as 0 is what an unset key reads as.
	/// </summary>
	public enum SurveySettingKey
	{
		Unknown = 0,
		InputRequired = 1,
		AllowBackwardJumps = 2,
		SurveyTitle = 3,
		TerminationAction = 4,
		TerminationMessage = 5,
		TerminationUrl = 6,
		QuotaMetOrCloseAction = 7,
		QuotaMetOrCloseMessage = 8,
		QuotaMetOrCloseUrl = 9,
		InactiveSurveyAction = 10,
		InactiveSurveyMessage = 11,
		InactiveSurveyUrl = 12,
		SurveyReaccessAction = 13,
		SurveyReaccessMessage = 14,
		SurveyReaccessUrl = 15,
		SurveyAccessMode = 16,
		SurveyIsPasswordProtected = 17,
		SurveyPassword = 18,
		SurveyLoginPageUrl = 19,
		SurveyAutoGeneratePinMask = 20,
		PreventSurveyIndexing = 21,
		SurveyStartDate = 22,
		SurveyEndDate = 23,
		SessionTimeout = 24,
		MaxActiveSessions = 25,
		AllowSaveNContinue = 26,
		AutomaticDataCleaning = 27,
		AllowLowerCaseInOpenEnds = 28,
		AutoCheckOpenEnds = 29,
		IsCompleted = 30,
		ResumeQuestionCompletedId = 31,
		ResumeQuestionNotCompletedId = 32,
		CustomSurveyIdentifier = 33,
		CustomDomain = 34
	}
}

namespace Evsano.API.TextAnalytics
{
	public interface ITextAnalyticsProvider
	{
		IEnumerable<TextAnalyticsDocument> Analyze(IEnumerable<TextAnalyticsInput> documents);
	}

	/// <summary>
	/// Positive is 0, so an unset sentiment reads as Positive.
	/// </summary>
	public enum TextAnalyticsSentimentType
	{
		Positive = 0,
		Neutral = 1,
		Negative = 2,
		Mixed = 3
	}
}

namespace Evsano.API.Themes
{
	/// <summary>
	/// None is 3, not 0, so an unset value of this type is PublicLibrary rather than None.
	/// </summary>
	public enum ThemePreviewZoneSource
	{
		PublicLibrary = 0,
		MyLibrary = 1,
		RecentTemplates = 2,
		None = 3
	}
}

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
	/// <summary>
	/// Internal, unlike the public IElementWithSettings, though both pair a name with a
	/// string-to-object dictionary.
	/// </summary>
	internal interface IElementWithProperties
	{
		string Name { get; set; }

		IDictionary<string, object> Properties { get; set; }
	}

	public interface IElementWithSettings
	{
		string Name { get; set; }

		IDictionary<string, object> Settings { get; set; }
	}

	public interface ISkippable
	{
		string SkipLogic { get; set; }

		string DisplayLogic { get; set; }
	}

	/// <summary>
	/// Nested dictionaries keyed by string at both levels, with string texts at the inner level.
	/// </summary>
	public interface ITranslatable
	{
		IDictionary<string, IDictionary<string, string>> TranslatedTexts { get; set; }
	}
}

namespace Evsano.BLL.Reporting
{
	/// <summary>
	/// Writes the image into a stream the caller supplies and owns; chart type is passed as a plain
	/// int.
	/// </summary>
	public interface IChartProvider
	{
		void OutputChartToMemoryStream(DataTable datasource, string labelField, int chartType, int height, int width, MemoryStream outImageStream);
	}
}

namespace Evsano.Data
{
	/// <summary>
	/// GET is 0, so an unset method reads as GET.
	/// </summary>
	public enum HttpRequestMethod
	{
		GET = 0,
		POST = 1,
		PUT = 2,
		PATCH = 3,
		DELETE = 4,

		/// <summary>
		/// The OPTIONS method, which the call-a-URL action editor offers; the survey engine sends the name as the verb.
		/// </summary>
		OPTIONS = 5
	}
}
