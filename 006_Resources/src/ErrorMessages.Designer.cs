namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Resource class that the code reads and whose generated file was not in the first commit: one entry for each name read.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ErrorMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ErrorMessages() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.ErrorMessages.ErrorMessages", typeof(ErrorMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AccessNotAuthorized {
            get {
                return ResourceManager.GetString("AccessNotAuthorized", resourceCulture);
            }
        }
        
        public static string ActionError {
            get {
                return ResourceManager.GetString("ActionError", resourceCulture);
            }
        }
        
        public static string ActiveInterviewers {
            get {
                return ResourceManager.GetString("ActiveInterviewers", resourceCulture);
            }
        }
        
        public static string AddQuestionRequiresBlock {
            get {
                return ResourceManager.GetString("AddQuestionRequiresBlock", resourceCulture);
            }
        }
        
        public static string AlertDeleteAllTopics {
            get {
                return ResourceManager.GetString("AlertDeleteAllTopics", resourceCulture);
            }
        }
        
        public static string AlertErrorOccured {
            get {
                return ResourceManager.GetString("AlertErrorOccured", resourceCulture);
            }
        }
        
        public static string AlertUndefinedAction {
            get {
                return ResourceManager.GetString("AlertUndefinedAction", resourceCulture);
            }
        }
        
        public static string AllFieldsRequired {
            get {
                return ResourceManager.GetString("AllFieldsRequired", resourceCulture);
            }
        }
        
        public static string ApplyFilterError {
            get {
                return ResourceManager.GetString("ApplyFilterError", resourceCulture);
            }
        }
        
        public static string AreaIsRequired {
            get {
                return ResourceManager.GetString("AreaIsRequired", resourceCulture);
            }
        }
        
        public static string AtLeastOneQuestion {
            get {
                return ResourceManager.GetString("AtLeastOneQuestion", resourceCulture);
            }
        }
        
        public static string AtleastOneChoiceIsRequired {
            get {
                return ResourceManager.GetString("AtleastOneChoiceIsRequired", resourceCulture);
            }
        }
        
        public static string AttributeEmpty {
            get {
                return ResourceManager.GetString("AttributeEmpty", resourceCulture);
            }
        }
        
        public static string BlockNameRequired {
            get {
                return ResourceManager.GetString("BlockNameRequired", resourceCulture);
            }
        }
        
        public static string BrowserDoesNotSupportVideos {
            get {
                return ResourceManager.GetString("BrowserDoesNotSupportVideos", resourceCulture);
            }
        }
        
        public static string CantRetreiveSelectedVersion {
            get {
                return ResourceManager.GetString("CantRetreiveSelectedVersion", resourceCulture);
            }
        }
        
        public static string CSVIgnoredValue {
            get {
                return ResourceManager.GetString("CSVIgnoredValue", resourceCulture);
            }
        }
        
        public static string CSVInvalidField {
            get {
                return ResourceManager.GetString("CSVInvalidField", resourceCulture);
            }
        }
        
        public static string CSVInvalidFieldValue {
            get {
                return ResourceManager.GetString("CSVInvalidFieldValue", resourceCulture);
            }
        }
        
        public static string CSVRequiredFieldMissing {
            get {
                return ResourceManager.GetString("CSVRequiredFieldMissing", resourceCulture);
            }
        }
        
        public static string CSVRequiredFieldsMissing {
            get {
                return ResourceManager.GetString("CSVRequiredFieldsMissing", resourceCulture);
            }
        }
        
        public static string CSVRequiredFieldsValuesMissing {
            get {
                return ResourceManager.GetString("CSVRequiredFieldsValuesMissing", resourceCulture);
            }
        }
        
        public static string CalculateAllOperationNotPossible {
            get {
                return ResourceManager.GetString("CalculateAllOperationNotPossible", resourceCulture);
            }
        }
        
        public static string CalculateAllPositionsRequired {
            get {
                return ResourceManager.GetString("CalculateAllPositionsRequired", resourceCulture);
            }
        }
        
        public static string CannotDeleteSystemUser {
            get {
                return ResourceManager.GetString("CannotDeleteSystemUser", resourceCulture);
            }
        }
        
        public static string CannotDeleteSystemUserGroup {
            get {
                return ResourceManager.GetString("CannotDeleteSystemUserGroup", resourceCulture);
            }
        }
        
        public static string CardIsRequired {
            get {
                return ResourceManager.GetString("CardIsRequired", resourceCulture);
            }
        }
        
        public static string CategoryDeleteContainsItems {
            get {
                return ResourceManager.GetString("CategoryDeleteContainsItems", resourceCulture);
            }
        }
        
        public static string CategoryIsRequired {
            get {
                return ResourceManager.GetString("CategoryIsRequired", resourceCulture);
            }
        }
        
        public static string CategoryRequired {
            get {
                return ResourceManager.GetString("CategoryRequired", resourceCulture);
            }
        }
        
        public static string ChoiceCodeDuplicate {
            get {
                return ResourceManager.GetString("ChoiceCodeDuplicate", resourceCulture);
            }
        }
        
        public static string ChoiceCodeDuplicateIn {
            get {
                return ResourceManager.GetString("ChoiceCodeDuplicateIn", resourceCulture);
            }
        }
        
        public static string ChoiceCodeIsRequired {
            get {
                return ResourceManager.GetString("ChoiceCodeIsRequired", resourceCulture);
            }
        }
        
        public static string ChoiceIsRequired {
            get {
                return ResourceManager.GetString("ChoiceIsRequired", resourceCulture);
            }
        }
        
        public static string ColumnInvalidSyntax {
            get {
                return ResourceManager.GetString("ColumnInvalidSyntax", resourceCulture);
            }
        }
        
        public static string ConfirmCodeIsInvalid {
            get {
                return ResourceManager.GetString("ConfirmCodeIsInvalid", resourceCulture);
            }
        }
        
        public static string ContactInfoRequired {
            get {
                return ResourceManager.GetString("ContactInfoRequired", resourceCulture);
            }
        }
        
        public static string CopyNumberRequired {
            get {
                return ResourceManager.GetString("CopyNumberRequired", resourceCulture);
            }
        }
        
        public static string CouldNotUpdateItem {
            get {
                return ResourceManager.GetString("CouldNotUpdateItem", resourceCulture);
            }
        }
        
        public static string CriterionRequired {
            get {
                return ResourceManager.GetString("CriterionRequired", resourceCulture);
            }
        }
        
        public static string CurrentInvalidCriterion {
            get {
                return ResourceManager.GetString("CurrentInvalidCriterion", resourceCulture);
            }
        }
        
        public static string CurrentPasswordDoNotMatch {
            get {
                return ResourceManager.GetString("CurrentPasswordDoNotMatch", resourceCulture);
            }
        }
        
        public static string DashboardSameSentimentColorError {
            get {
                return ResourceManager.GetString("DashboardSameSentimentColorError", resourceCulture);
            }
        }
        
        public static string DeleteErrorRoleHasQuotas {
            get {
                return ResourceManager.GetString("DeleteErrorRoleHasQuotas", resourceCulture);
            }
        }
        
        public static string DeletePanelImportationStatusError {
            get {
                return ResourceManager.GetString("DeletePanelImportationStatusError", resourceCulture);
            }
        }
        
        public static string DeployExportError {
            get {
                return ResourceManager.GetString("DeployExportError", resourceCulture);
            }
        }
        
        public static string DescriptionRequired {
            get {
                return ResourceManager.GetString("DescriptionRequired", resourceCulture);
            }
        }
        
        public static string DetractorsLowerThanPromoters {
            get {
                return ResourceManager.GetString("DetractorsLowerThanPromoters", resourceCulture);
            }
        }
        
        public static string DeviceRegistrationFailed {
            get {
                return ResourceManager.GetString("DeviceRegistrationFailed", resourceCulture);
            }
        }
        
        public static string DirectionErrorMessage {
            get {
                return ResourceManager.GetString("DirectionErrorMessage", resourceCulture);
            }
        }
        
        public static string DisableAllDatesError {
            get {
                return ResourceManager.GetString("DisableAllDatesError", resourceCulture);
            }
        }
        
        public static string DisableDateInvalid {
            get {
                return ResourceManager.GetString("DisableDateInvalid", resourceCulture);
            }
        }
        
        public static string DistributionRequired {
            get {
                return ResourceManager.GetString("DistributionRequired", resourceCulture);
            }
        }
        
        public static string DropdownIsRequired {
            get {
                return ResourceManager.GetString("DropdownIsRequired", resourceCulture);
            }
        }
        
        public static string DuplicateIncomingMailConfig {
            get {
                return ResourceManager.GetString("DuplicateIncomingMailConfig", resourceCulture);
            }
        }
        
        public static string DuplicateItem {
            get {
                return ResourceManager.GetString("DuplicateItem", resourceCulture);
            }
        }
        
        public static string DuplicateName {
            get {
                return ResourceManager.GetString("DuplicateName", resourceCulture);
            }
        }
        
        public static string DuplicatePIN {
            get {
                return ResourceManager.GetString("DuplicatePIN", resourceCulture);
            }
        }
        
        public static string DuplicatePINGeneration {
            get {
                return ResourceManager.GetString("DuplicatePINGeneration", resourceCulture);
            }
        }
        
        public static string DuplicateRoleName {
            get {
                return ResourceManager.GetString("DuplicateRoleName", resourceCulture);
            }
        }
        
        public static string DuplicateVariableNames {
            get {
                return ResourceManager.GetString("DuplicateVariableNames", resourceCulture);
            }
        }
        
        public static string DuplicatedColumn {
            get {
                return ResourceManager.GetString("DuplicatedColumn", resourceCulture);
            }
        }
        
        public static string EmailAddressInvalid {
            get {
                return ResourceManager.GetString("EmailAddressInvalid", resourceCulture);
            }
        }
        
        public static string EmailAlreadyExist {
            get {
                return ResourceManager.GetString("EmailAlreadyExist", resourceCulture);
            }
        }
        
        public static string EmailInvalid {
            get {
                return ResourceManager.GetString("EmailInvalid", resourceCulture);
            }
        }
        
        public static string EmailListInvalid {
            get {
                return ResourceManager.GetString("EmailListInvalid", resourceCulture);
            }
        }
        
        public static string EmptyCode {
            get {
                return ResourceManager.GetString("EmptyCode", resourceCulture);
            }
        }
        
        public static string EmptyName {
            get {
                return ResourceManager.GetString("EmptyName", resourceCulture);
            }
        }
        
        public static string EmptyOpenEndVariableName {
            get {
                return ResourceManager.GetString("EmptyOpenEndVariableName", resourceCulture);
            }
        }
        
        public static string EmptySentiment {
            get {
                return ResourceManager.GetString("EmptySentiment", resourceCulture);
            }
        }
        
        public static string EmptyVariableNames {
            get {
                return ResourceManager.GetString("EmptyVariableNames", resourceCulture);
            }
        }
        
        public static string EndDateRequired {
            get {
                return ResourceManager.GetString("EndDateRequired", resourceCulture);
            }
        }
        
        public static string EndDateSmallerThanStartDate {
            get {
                return ResourceManager.GetString("EndDateSmallerThanStartDate", resourceCulture);
            }
        }
        
        public static string EnterFilterName {
            get {
                return ResourceManager.GetString("EnterFilterName", resourceCulture);
            }
        }
        
        public static string ErrorHasOccurred {
            get {
                return ResourceManager.GetString("ErrorHasOccurred", resourceCulture);
            }
        }
        
        public static string ErrorWithResetToken {
            get {
                return ResourceManager.GetString("ErrorWithResetToken", resourceCulture);
            }
        }
        
        public static string ErrorWithSpecifiedAccount {
            get {
                return ResourceManager.GetString("ErrorWithSpecifiedAccount", resourceCulture);
            }
        }
        
        public static string EveryDaysRequired {
            get {
                return ResourceManager.GetString("EveryDaysRequired", resourceCulture);
            }
        }
        
        public static string EveryHoursRequired {
            get {
                return ResourceManager.GetString("EveryHoursRequired", resourceCulture);
            }
        }
        
        public static string EveryMonthsRequired {
            get {
                return ResourceManager.GetString("EveryMonthsRequired", resourceCulture);
            }
        }
        
        public static string EveryWeeksRequired {
            get {
                return ResourceManager.GetString("EveryWeeksRequired", resourceCulture);
            }
        }
        
        public static string ExceedHundredPercent {
            get {
                return ResourceManager.GetString("ExceedHundredPercent", resourceCulture);
            }
        }
        
        public static string ExcelColumnLmitMaxExceeded {
            get {
                return ResourceManager.GetString("ExcelColumnLmitMaxExceeded", resourceCulture);
            }
        }
        
        public static string ExportError {
            get {
                return ResourceManager.GetString("ExportError", resourceCulture);
            }
        }
        
        public static string FailedSendingEmail {
            get {
                return ResourceManager.GetString("FailedSendingEmail", resourceCulture);
            }
        }
        
        public static string FailedSendingEmailToSomeUsers {
            get {
                return ResourceManager.GetString("FailedSendingEmailToSomeUsers", resourceCulture);
            }
        }
        
        public static string FieldIsRequired {
            get {
                return ResourceManager.GetString("FieldIsRequired", resourceCulture);
            }
        }
        
        public static string FileNameAlreadyExists {
            get {
                return ResourceManager.GetString("FileNameAlreadyExists", resourceCulture);
            }
        }
        
        public static string FileRequired {
            get {
                return ResourceManager.GetString("FileRequired", resourceCulture);
            }
        }
        
        public static string FileSizeLimitError {
            get {
                return ResourceManager.GetString("FileSizeLimitError", resourceCulture);
            }
        }
        
        public static string FilterAlreadyExists {
            get {
                return ResourceManager.GetString("FilterAlreadyExists", resourceCulture);
            }
        }
        
        public static string FilterHasNoResponses {
            get {
                return ResourceManager.GetString("FilterHasNoResponses", resourceCulture);
            }
        }
        
        public static string FilterNameCreatedSuccessfully {
            get {
                return ResourceManager.GetString("FilterNameCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string FilterNameDeletedSuccessfully {
            get {
                return ResourceManager.GetString("FilterNameDeletedSuccessfully", resourceCulture);
            }
        }
        
        public static string FilterNameUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("FilterNameUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string GroupWithUsers {
            get {
                return ResourceManager.GetString("GroupWithUsers", resourceCulture);
            }
        }
        
        public static string HighlightableWordIsRequired {
            get {
                return ResourceManager.GetString("HighlightableWordIsRequired", resourceCulture);
            }
        }
        
        public static string HttpRequestValidationException {
            get {
                return ResourceManager.GetString("HttpRequestValidationException", resourceCulture);
            }
        }
        
        public static string IVRScriptFolderAccessDenied {
            get {
                return ResourceManager.GetString("IVRScriptFolderAccessDenied", resourceCulture);
            }
        }
        
        public static string ImportSample_PanelistAlreadyAdded {
            get {
                return ResourceManager.GetString("ImportSample_PanelistAlreadyAdded", resourceCulture);
            }
        }
        
        public static string ImportSample_PanelistNotFound {
            get {
                return ResourceManager.GetString("ImportSample_PanelistNotFound", resourceCulture);
            }
        }
        
        public static string ImportUserCompletedWithErrors {
            get {
                return ResourceManager.GetString("ImportUserCompletedWithErrors", resourceCulture);
            }
        }
        
        public static string IncomingEmailConfigMissing {
            get {
                return ResourceManager.GetString("IncomingEmailConfigMissing", resourceCulture);
            }
        }
        
        public static string IncorrectFileFormatForImport {
            get {
                return ResourceManager.GetString("IncorrectFileFormatForImport", resourceCulture);
            }
        }
        
        public static string InsufficientPoints {
            get {
                return ResourceManager.GetString("InsufficientPoints", resourceCulture);
            }
        }
        
        public static string InvalidCallBackDate {
            get {
                return ResourceManager.GetString("InvalidCallBackDate", resourceCulture);
            }
        }
        
        public static string InvalidCriterion {
            get {
                return ResourceManager.GetString("InvalidCriterion", resourceCulture);
            }
        }
        
        public static string InvalidCustomSyntax {
            get {
                return ResourceManager.GetString("InvalidCustomSyntax", resourceCulture);
            }
        }
        
        public static string InvalidDateRange {
            get {
                return ResourceManager.GetString("InvalidDateRange", resourceCulture);
            }
        }
        
        public static string InvalidDefaultValue {
            get {
                return ResourceManager.GetString("InvalidDefaultValue", resourceCulture);
            }
        }
        
        public static string InvalidDirectoryServerName {
            get {
                return ResourceManager.GetString("InvalidDirectoryServerName", resourceCulture);
            }
        }
        
        public static string InvalidEmail {
            get {
                return ResourceManager.GetString("InvalidEmail", resourceCulture);
            }
        }
        
        public static string InvalidEmailErrors {
            get {
                return ResourceManager.GetString("InvalidEmailErrors", resourceCulture);
            }
        }
        
        public static string InvalidExpression {
            get {
                return ResourceManager.GetString("InvalidExpression", resourceCulture);
            }
        }
        
        public static string InvalidFileFormat {
            get {
                return ResourceManager.GetString("InvalidFileFormat", resourceCulture);
            }
        }
        
        public static string InvalidFileFormatForQuestionnaire {
            get {
                return ResourceManager.GetString("InvalidFileFormatForQuestionnaire", resourceCulture);
            }
        }
        
        public static string InvalidFileFormatForTranslation {
            get {
                return ResourceManager.GetString("InvalidFileFormatForTranslation", resourceCulture);
            }
        }
        
        public static string InvalidFileName {
            get {
                return ResourceManager.GetString("InvalidFileName", resourceCulture);
            }
        }
        
        public static string InvalidFileType {
            get {
                return ResourceManager.GetString("InvalidFileType", resourceCulture);
            }
        }
        
        public static string InvalidFilterExpression {
            get {
                return ResourceManager.GetString("InvalidFilterExpression", resourceCulture);
            }
        }
        
        public static string InvalidLanguageErrors {
            get {
                return ResourceManager.GetString("InvalidLanguageErrors", resourceCulture);
            }
        }
        
        public static string InvalidLogin {
            get {
                return ResourceManager.GetString("InvalidLogin", resourceCulture);
            }
        }
        
        public static string InvalidManualDialing {
            get {
                return ResourceManager.GetString("InvalidManualDialing", resourceCulture);
            }
        }
        
        public static string InvalidMfa {
            get {
                return ResourceManager.GetString("InvalidMfa", resourceCulture);
            }
        }
        
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        public static string InvalidPhone {
            get {
                return ResourceManager.GetString("InvalidPhone", resourceCulture);
            }
        }
        
        public static string InvalidPhoneErrors {
            get {
                return ResourceManager.GetString("InvalidPhoneErrors", resourceCulture);
            }
        }
        
        public static string InvalidPhoneNumber {
            get {
                return ResourceManager.GetString("InvalidPhoneNumber", resourceCulture);
            }
        }
        
        public static string InvalidPositionInCustomSyntax {
            get {
                return ResourceManager.GetString("InvalidPositionInCustomSyntax", resourceCulture);
            }
        }
        
        public static string InvalidQuestionChoice {
            get {
                return ResourceManager.GetString("InvalidQuestionChoice", resourceCulture);
            }
        }
        
        public static string InvalidQuestionNameKeyword {
            get {
                return ResourceManager.GetString("InvalidQuestionNameKeyword", resourceCulture);
            }
        }
        
        public static string InvalidTime {
            get {
                return ResourceManager.GetString("InvalidTime", resourceCulture);
            }
        }
        
        public static string InvalidTimeZoneErrors {
            get {
                return ResourceManager.GetString("InvalidTimeZoneErrors", resourceCulture);
            }
        }
        
        public static string InvalidValueErrors {
            get {
                return ResourceManager.GetString("InvalidValueErrors", resourceCulture);
            }
        }
        
        public static string ItemNotFound {
            get {
                return ResourceManager.GetString("ItemNotFound", resourceCulture);
            }
        }
        
        public static string LegacyParserErrorCode9 {
            get {
                return ResourceManager.GetString("LegacyParserErrorCode9", resourceCulture);
            }
        }
        
        public static string LicenseViolation {
            get {
                return ResourceManager.GetString("LicenseViolation", resourceCulture);
            }
        }
        
        public static string LineAssignmentTypeRequired {
            get {
                return ResourceManager.GetString("LineAssignmentTypeRequired", resourceCulture);
            }
        }
        
        public static string LinkedSurveyNotFound {
            get {
                return ResourceManager.GetString("LinkedSurveyNotFound", resourceCulture);
            }
        }
        
        public static string LogicConditionIsRequired {
            get {
                return ResourceManager.GetString("LogicConditionIsRequired", resourceCulture);
            }
        }
        
        public static string LogicEmptyVariable {
            get {
                return ResourceManager.GetString("LogicEmptyVariable", resourceCulture);
            }
        }
        
        public static string LogicRequired {
            get {
                return ResourceManager.GetString("LogicRequired", resourceCulture);
            }
        }
        
        public static string LogicValue {
            get {
                return ResourceManager.GetString("LogicValue", resourceCulture);
            }
        }
        
        public static string LogicVariable {
            get {
                return ResourceManager.GetString("LogicVariable", resourceCulture);
            }
        }
        
        public static string LoginContextIsMissing {
            get {
                return ResourceManager.GetString("LoginContextIsMissing", resourceCulture);
            }
        }
        
        public static string LongTableCreationErrors {
            get {
                return ResourceManager.GetString("LongTableCreationErrors", resourceCulture);
            }
        }
        
        public static string LongTableWrongDelimitor {
            get {
                return ResourceManager.GetString("LongTableWrongDelimitor", resourceCulture);
            }
        }
        
        public static string MandatoryColumn {
            get {
                return ResourceManager.GetString("MandatoryColumn", resourceCulture);
            }
        }
        
        public static string MappingError {
            get {
                return ResourceManager.GetString("MappingError", resourceCulture);
            }
        }
        
        public static string MarketSightLastSynchDate {
            get {
                return ResourceManager.GetString("MarketSightLastSynchDate", resourceCulture);
            }
        }
        
        public static string MarketSightSynchronizationFailed {
            get {
                return ResourceManager.GetString("MarketSightSynchronizationFailed", resourceCulture);
            }
        }
        
        public static string MaxAllowedAnswersHigherThanCards {
            get {
                return ResourceManager.GetString("MaxAllowedAnswersHigherThanCards", resourceCulture);
            }
        }
        
        public static string MaxCodeLengthExceeded {
            get {
                return ResourceManager.GetString("MaxCodeLengthExceeded", resourceCulture);
            }
        }
        
        public static string MaxFieldLengthExceeded {
            get {
                return ResourceManager.GetString("MaxFieldLengthExceeded", resourceCulture);
            }
        }
        
        public static string MaxRequiredAnswersLowerThanMin {
            get {
                return ResourceManager.GetString("MaxRequiredAnswersLowerThanMin", resourceCulture);
            }
        }
        
        public static string MaxRespondentColumnsExceeded {
            get {
                return ResourceManager.GetString("MaxRespondentColumnsExceeded", resourceCulture);
            }
        }
        
        public static string MaxTextHighlightTokensExceeded {
            get {
                return ResourceManager.GetString("MaxTextHighlightTokensExceeded", resourceCulture);
            }
        }
        
        public static string MaxValueLowerThanMinValue {
            get {
                return ResourceManager.GetString("MaxValueLowerThanMinValue", resourceCulture);
            }
        }
        
        public static string MaxValueRequired {
            get {
                return ResourceManager.GetString("MaxValueRequired", resourceCulture);
            }
        }
        
        public static string MediaTypeRequired {
            get {
                return ResourceManager.GetString("MediaTypeRequired", resourceCulture);
            }
        }
        
        public static string MfaResendCodeError {
            get {
                return ResourceManager.GetString("MfaResendCodeError", resourceCulture);
            }
        }
        
        public static string MinimumListCountException {
            get {
                return ResourceManager.GetString("MinimumListCountException", resourceCulture);
            }
        }
        
        public static string MinRequiredAnswersHigherThanCards {
            get {
                return ResourceManager.GetString("MinRequiredAnswersHigherThanCards", resourceCulture);
            }
        }
        
        public static string MinValueRequired {
            get {
                return ResourceManager.GetString("MinValueRequired", resourceCulture);
            }
        }
        
        public static string MissingActionProperty {
            get {
                return ResourceManager.GetString("MissingActionProperty", resourceCulture);
            }
        }
        
        public static string MissingColumnErrors {
            get {
                return ResourceManager.GetString("MissingColumnErrors", resourceCulture);
            }
        }
        
        public static string MissingFileInArchive {
            get {
                return ResourceManager.GetString("MissingFileInArchive", resourceCulture);
            }
        }
        
        public static string ModuleIsRequired {
            get {
                return ResourceManager.GetString("ModuleIsRequired", resourceCulture);
            }
        }
        
        public static string MonthDayRequired {
            get {
                return ResourceManager.GetString("MonthDayRequired", resourceCulture);
            }
        }
        
        public static string MonthRequired {
            get {
                return ResourceManager.GetString("MonthRequired", resourceCulture);
            }
        }
        
        public static string MorphSameQuestionTypes {
            get {
                return ResourceManager.GetString("MorphSameQuestionTypes", resourceCulture);
            }
        }
        
        public static string MustSelectSurvey {
            get {
                return ResourceManager.GetString("MustSelectSurvey", resourceCulture);
            }
        }
        
        public static string NameAlreadyExists {
            get {
                return ResourceManager.GetString("NameAlreadyExists", resourceCulture);
            }
        }
        
        public static string NameInvalidSyntax {
            get {
                return ResourceManager.GetString("NameInvalidSyntax", resourceCulture);
            }
        }
        
        public static string NameRequired {
            get {
                return ResourceManager.GetString("NameRequired", resourceCulture);
            }
        }
        
        public static string NewPasswordSameAsCurrent {
            get {
                return ResourceManager.GetString("NewPasswordSameAsCurrent", resourceCulture);
            }
        }
        
        public static string NoAnswerValueRequired {
            get {
                return ResourceManager.GetString("NoAnswerValueRequired", resourceCulture);
            }
        }
        
        public static string NoFilterConfigurationChosen {
            get {
                return ResourceManager.GetString("NoFilterConfigurationChosen", resourceCulture);
            }
        }
        
        public static string NoFilterSelected {
            get {
                return ResourceManager.GetString("NoFilterSelected", resourceCulture);
            }
        }
        
        public static string NoLicensesForImageHeatMapDashboardCreation {
            get {
                return ResourceManager.GetString("NoLicensesForImageHeatMapDashboardCreation", resourceCulture);
            }
        }
        
        public static string NoLicensesForImageHeatMapDashboardUpdate {
            get {
                return ResourceManager.GetString("NoLicensesForImageHeatMapDashboardUpdate", resourceCulture);
            }
        }
        
        public static string NoPanel {
            get {
                return ResourceManager.GetString("NoPanel", resourceCulture);
            }
        }
        
        public static string NoQuestionToPreview {
            get {
                return ResourceManager.GetString("NoQuestionToPreview", resourceCulture);
            }
        }
        
        public static string NumberOfRecordsToImportLess {
            get {
                return ResourceManager.GetString("NumberOfRecordsToImportLess", resourceCulture);
            }
        }
        
        public static string OutgoingEmailConfigMissing {
            get {
                return ResourceManager.GetString("OutgoingEmailConfigMissing", resourceCulture);
            }
        }
        
        public static string OverwriteTemplate {
            get {
                return ResourceManager.GetString("OverwriteTemplate", resourceCulture);
            }
        }
        
        public static string PINMaskGenerationError {
            get {
                return ResourceManager.GetString("PINMaskGenerationError", resourceCulture);
            }
        }
        
        public static string PINMaskTooRestrictive {
            get {
                return ResourceManager.GetString("PINMaskTooRestrictive", resourceCulture);
            }
        }
        
        public static string PanelDuplicateUserName {
            get {
                return ResourceManager.GetString("PanelDuplicateUserName", resourceCulture);
            }
        }
        
        public static string PasswordConfirmationDoNotMatch {
            get {
                return ResourceManager.GetString("PasswordConfirmationDoNotMatch", resourceCulture);
            }
        }
        
        public static string PermissionDenied {
            get {
                return ResourceManager.GetString("PermissionDenied", resourceCulture);
            }
        }
        
        public static string PinMaskIsRequired {
            get {
                return ResourceManager.GetString("PinMaskIsRequired", resourceCulture);
            }
        }
        
        public static string QuestionHasNoResponses {
            get {
                return ResourceManager.GetString("QuestionHasNoResponses", resourceCulture);
            }
        }
        
        public static string QuestionNameInvalidSyntax {
            get {
                return ResourceManager.GetString("QuestionNameInvalidSyntax", resourceCulture);
            }
        }
        
        public static string QuestionNameIsRequired {
            get {
                return ResourceManager.GetString("QuestionNameIsRequired", resourceCulture);
            }
        }
        
        public static string QuestionSettingsStartEndQuestionsBadSequence {
            get {
                return ResourceManager.GetString("QuestionSettingsStartEndQuestionsBadSequence", resourceCulture);
            }
        }
        
        public static string QuestionnaireSettingsInvalidItems {
            get {
                return ResourceManager.GetString("QuestionnaireSettingsInvalidItems", resourceCulture);
            }
        }
        
        public static string QuotasInPercentWithoutObjective {
            get {
                return ResourceManager.GetString("QuotasInPercentWithoutObjective", resourceCulture);
            }
        }
        
        public static string QuotasParserChoiceNotRecognized {
            get {
                return ResourceManager.GetString("QuotasParserChoiceNotRecognized", resourceCulture);
            }
        }
        
        public static string QuotasParserMismatchedToken {
            get {
                return ResourceManager.GetString("QuotasParserMismatchedToken", resourceCulture);
            }
        }
        
        public static string QuotasParserMissingToken {
            get {
                return ResourceManager.GetString("QuotasParserMissingToken", resourceCulture);
            }
        }
        
        public static string QuotasParserNoViableAltException {
            get {
                return ResourceManager.GetString("QuotasParserNoViableAltException", resourceCulture);
            }
        }
        
        public static string QuotasParserQuestionNotRecognized {
            get {
                return ResourceManager.GetString("QuotasParserQuestionNotRecognized", resourceCulture);
            }
        }
        
        public static string QuotasParserRecognitionException {
            get {
                return ResourceManager.GetString("QuotasParserRecognitionException", resourceCulture);
            }
        }
        
        public static string QuotasParserUnwantedTokenException {
            get {
                return ResourceManager.GetString("QuotasParserUnwantedTokenException", resourceCulture);
            }
        }
        
        public static string RandomizeEndQuestionError {
            get {
                return ResourceManager.GetString("RandomizeEndQuestionError", resourceCulture);
            }
        }
        
        public static string RandomizeQuestionSynchronized {
            get {
                return ResourceManager.GetString("RandomizeQuestionSynchronized", resourceCulture);
            }
        }
        
        public static string RandomizeStartQuestionError {
            get {
                return ResourceManager.GetString("RandomizeStartQuestionError", resourceCulture);
            }
        }
        
        public static string RangeValidation {
            get {
                return ResourceManager.GetString("RangeValidation", resourceCulture);
            }
        }
        
        public static string RequestTimeoutExecUrl {
            get {
                return ResourceManager.GetString("RequestTimeoutExecUrl", resourceCulture);
            }
        }
        
        public static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        
        public static string RowValueIsEmpty {
            get {
                return ResourceManager.GetString("RowValueIsEmpty", resourceCulture);
            }
        }
        
        public static string RowValueIsInvalid {
            get {
                return ResourceManager.GetString("RowValueIsInvalid", resourceCulture);
            }
        }
        
        public static string SelectedVersionDeployError {
            get {
                return ResourceManager.GetString("SelectedVersionDeployError", resourceCulture);
            }
        }
        
        public static string SF_Integration_Connectivity_Error {
            get {
                return ResourceManager.GetString("SF_Integration_Connectivity_Error", resourceCulture);
            }
        }
        
        public static string SF_Integration_Error_AccountType_Selection_Required {
            get {
                return ResourceManager.GetString("SF_Integration_Error_AccountType_Selection_Required", resourceCulture);
            }
        }
        
        public static string SF_Integration_Error_Disconnecting_Integration {
            get {
                return ResourceManager.GetString("SF_Integration_Error_Disconnecting_Integration", resourceCulture);
            }
        }
        
        public static string SF_Integration_Error_Resetting_Status {
            get {
                return ResourceManager.GetString("SF_Integration_Error_Resetting_Status", resourceCulture);
            }
        }
        
        public static string SF_Integration_InValid_SF_Instance_Url {
            get {
                return ResourceManager.GetString("SF_Integration_InValid_SF_Instance_Url", resourceCulture);
            }
        }
        
        public static string SF_Integration_Integration_Error {
            get {
                return ResourceManager.GetString("SF_Integration_Integration_Error", resourceCulture);
            }
        }
        
        public static string SMSConnectionError {
            get {
                return ResourceManager.GetString("SMSConnectionError", resourceCulture);
            }
        }
        
        public static string SMSProviderNumberInUse {
            get {
                return ResourceManager.GetString("SMSProviderNumberInUse", resourceCulture);
            }
        }
        
        public static string ScheduleMinDays {
            get {
                return ResourceManager.GetString("ScheduleMinDays", resourceCulture);
            }
        }
        
        public static string SelectOneDay {
            get {
                return ResourceManager.GetString("SelectOneDay", resourceCulture);
            }
        }
        
        public static string SelectSyncWithValue {
            get {
                return ResourceManager.GetString("SelectSyncWithValue", resourceCulture);
            }
        }
        
        public static string SelectedFileTooLarge {
            get {
                return ResourceManager.GetString("SelectedFileTooLarge", resourceCulture);
            }
        }
        
        public static string SessionTimeoutOccured {
            get {
                return ResourceManager.GetString("SessionTimeoutOccured", resourceCulture);
            }
        }
        
        public static string SetPanelistActionMissingAttribute {
            get {
                return ResourceManager.GetString("SetPanelistActionMissingAttribute", resourceCulture);
            }
        }
        
        public static string SetPanelistActionNoAttribute {
            get {
                return ResourceManager.GetString("SetPanelistActionNoAttribute", resourceCulture);
            }
        }
        
        public static string ShortcutBlockRequired {
            get {
                return ResourceManager.GetString("ShortcutBlockRequired", resourceCulture);
            }
        }
        
        public static string ShortcutCaptionRequired {
            get {
                return ResourceManager.GetString("ShortcutCaptionRequired", resourceCulture);
            }
        }
        
        public static string SkipReferenceCondition {
            get {
                return ResourceManager.GetString("SkipReferenceCondition", resourceCulture);
            }
        }
        
        public static string SomethingWentWrong {
            get {
                return ResourceManager.GetString("SomethingWentWrong", resourceCulture);
            }
        }
        
        public static string StartOrEndBlockRequired {
            get {
                return ResourceManager.GetString("StartOrEndBlockRequired", resourceCulture);
            }
        }
        
        public static string StatementIsRequired {
            get {
                return ResourceManager.GetString("StatementIsRequired", resourceCulture);
            }
        }
        
        public static string StrataRequired {
            get {
                return ResourceManager.GetString("StrataRequired", resourceCulture);
            }
        }
        
        public static string SubjectRequired {
            get {
                return ResourceManager.GetString("SubjectRequired", resourceCulture);
            }
        }
        
        public static string SurveyIsAlreadyLinked {
            get {
                return ResourceManager.GetString("SurveyIsAlreadyLinked", resourceCulture);
            }
        }
        
        public static string SurveyIsInRecycleBin {
            get {
                return ResourceManager.GetString("SurveyIsInRecycleBin", resourceCulture);
            }
        }
        
        public static string SurveyMoveExist {
            get {
                return ResourceManager.GetString("SurveyMoveExist", resourceCulture);
            }
        }
        
        public static string TXTPositionCalculationRequired {
            get {
                return ResourceManager.GetString("TXTPositionCalculationRequired", resourceCulture);
            }
        }
        
        public static string TableIsRequired {
            get {
                return ResourceManager.GetString("TableIsRequired", resourceCulture);
            }
        }
        
        public static string TableNameInvalidSyntax {
            get {
                return ResourceManager.GetString("TableNameInvalidSyntax", resourceCulture);
            }
        }
        
        public static string TemplateAvailableForS2 {
            get {
                return ResourceManager.GetString("TemplateAvailableForS2", resourceCulture);
            }
        }
        
        public static string TexthighlighterLimitReached {
            get {
                return ResourceManager.GetString("TexthighlighterLimitReached", resourceCulture);
            }
        }
        
        public static string TooManyStrataGenerated {
            get {
                return ResourceManager.GetString("TooManyStrataGenerated", resourceCulture);
            }
        }
        
        public static string UnableToCommunicateWithCCAPI {
            get {
                return ResourceManager.GetString("UnableToCommunicateWithCCAPI", resourceCulture);
            }
        }
        
        public static string UnableToConnectToProjectDatabase {
            get {
                return ResourceManager.GetString("UnableToConnectToProjectDatabase", resourceCulture);
            }
        }
        
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        public static string UniqueRequired {
            get {
                return ResourceManager.GetString("UniqueRequired", resourceCulture);
            }
        }
        
        public static string UnknownPanelistErrors {
            get {
                return ResourceManager.GetString("UnknownPanelistErrors", resourceCulture);
            }
        }
        
        public static string UnsubscribeError {
            get {
                return ResourceManager.GetString("UnsubscribeError", resourceCulture);
            }
        }
        
        public static string UrlIsInvalid {
            get {
                return ResourceManager.GetString("UrlIsInvalid", resourceCulture);
            }
        }
        
        public static string UrlRequired {
            get {
                return ResourceManager.GetString("UrlRequired", resourceCulture);
            }
        }
        
        public static string UsernameAlreadyExist {
            get {
                return ResourceManager.GetString("UsernameAlreadyExist", resourceCulture);
            }
        }
        
        public static string ValueRequired {
            get {
                return ResourceManager.GetString("ValueRequired", resourceCulture);
            }
        }
        
        public static string VariableInvalidSyntax {
            get {
                return ResourceManager.GetString("VariableInvalidSyntax", resourceCulture);
            }
        }
        
        public static string VariableNameIsRequired {
            get {
                return ResourceManager.GetString("VariableNameIsRequired", resourceCulture);
            }
        }
        
        public static string ViewResponsesPreviewMode {
            get {
                return ResourceManager.GetString("ViewResponsesPreviewMode", resourceCulture);
            }
        }
        
        public static string VisibleCategoryIsRequired {
            get {
                return ResourceManager.GetString("VisibleCategoryIsRequired", resourceCulture);
            }
        }
        
        public static string VisibleRowRequired {
            get {
                return ResourceManager.GetString("VisibleRowRequired", resourceCulture);
            }
        }
        
        public static string WeekDayRequired {
            get {
                return ResourceManager.GetString("WeekDayRequired", resourceCulture);
            }
        }
        
        public static string WordCountLimitErrorMessage {
            get {
                return ResourceManager.GetString("WordCountLimitErrorMessage", resourceCulture);
            }
        }
        
        public static string WrongFileExtension {
            get {
                return ResourceManager.GetString("WrongFileExtension", resourceCulture);
            }
        }
        
        public static string XMLWrongFileExtension {
            get {
                return ResourceManager.GetString("XMLWrongFileExtension", resourceCulture);
            }
        }
        
        public static string ZIPSlipError {
            get {
                return ResourceManager.GetString("ZIPSlipError", resourceCulture);
            }
        }
        
        public static string InvalidResultsSequence {
            get {
                return ResourceManager.GetString("InvalidResultsSequence", resourceCulture);
            }
        }
        
        public static string UnitDelayRequired {
            get {
                return ResourceManager.GetString("UnitDelayRequired", resourceCulture);
            }
        }
        
        public static string UniqueDNIS {
            get {
                return ResourceManager.GetString("UniqueDNIS", resourceCulture);
            }
        }
        
        public static string PasswordMinimumLength {
            get {
                return ResourceManager.GetString("PasswordMinimumLength", resourceCulture);
            }
        }
        
        public static string PasswordDigitsAndLetters {
            get {
                return ResourceManager.GetString("PasswordDigitsAndLetters", resourceCulture);
            }
        }
        
        public static string PasswordUpperAndLowerCase {
            get {
                return ResourceManager.GetString("PasswordUpperAndLowerCase", resourceCulture);
            }
        }
        
        public static string PasswordUsedRecently {
            get {
                return ResourceManager.GetString("PasswordUsedRecently", resourceCulture);
            }
        }
        
        public static string PasswordChangedTooRecently {
            get {
                return ResourceManager.GetString("PasswordChangedTooRecently", resourceCulture);
            }
        }
        
        public static string CreateDashboardPermissionDenied {
            get {
                return ResourceManager.GetString("CreateDashboardPermissionDenied", resourceCulture);
            }
        }
        
        public static string NoPermissionForDashboardUpdate {
            get {
                return ResourceManager.GetString("NoPermissionForDashboardUpdate", resourceCulture);
            }
        }
        
        public static string CreateDashboardLimitReached {
            get {
                return ResourceManager.GetString("CreateDashboardLimitReached", resourceCulture);
            }
        }
        
        public static string ErrorWhileUpdatingDashboard {
            get {
                return ResourceManager.GetString("ErrorWhileUpdatingDashboard", resourceCulture);
            }
        }
        
        public static string QuestionResponsesAnalysisInProgress {
            get {
                return ResourceManager.GetString("QuestionResponsesAnalysisInProgress", resourceCulture);
            }
        }
        
        public static string DashboardCreationAndRetryError {
            get {
                return ResourceManager.GetString("DashboardCreationAndRetryError", resourceCulture);
            }
        }
        
        public static string ErrorAnalysingTopicsNeedtoReenableAgain {
            get {
                return ResourceManager.GetString("ErrorAnalysingTopicsNeedtoReenableAgain", resourceCulture);
            }
        }
        
        public static string ViewDashboardPermissionDenied {
            get {
                return ResourceManager.GetString("ViewDashboardPermissionDenied", resourceCulture);
            }
        }
    }
}
