namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Resource class that the code reads and whose generated file was not in the first commit: one entry for each name read.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class InlineTexts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal InlineTexts() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.InlineTexts.InlineTexts", typeof(InlineTexts).Assembly);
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
        
        public static string AbortTasksConfirmation {
            get {
                return ResourceManager.GetString("AbortTasksConfirmation", resourceCulture);
            }
        }
        
        public static string ActionPointsReward {
            get {
                return ResourceManager.GetString("ActionPointsReward", resourceCulture);
            }
        }
        
        public static string ActivateAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActivateFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActivateRespondents {
            get {
                return ResourceManager.GetString("ActivateRespondents", resourceCulture);
            }
        }
        
        public static string ActivateSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActiveSurvey {
            get {
                return ResourceManager.GetString("ActiveSurvey", resourceCulture);
            }
        }
        
        public static string ActiveSurveys {
            get {
                return ResourceManager.GetString("ActiveSurveys", resourceCulture);
            }
        }
        
        public static string AddLinkedAnswersInstruction {
            get {
                return ResourceManager.GetString("AddLinkedAnswersInstruction", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerInstruction {
            get {
                return ResourceManager.GetString("AddMultipleAnswerInstruction", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerInstructionAutomatically {
            get {
                return ResourceManager.GetString("AddMultipleAnswerInstructionAutomatically", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerInstructionManually {
            get {
                return ResourceManager.GetString("AddMultipleAnswerInstructionManually", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerInstructionNamesAutomatically {
            get {
                return ResourceManager.GetString("AddMultipleAnswerInstructionNamesAutomatically", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerInstructionNamesManually {
            get {
                return ResourceManager.GetString("AddMultipleAnswerInstructionNamesManually", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerSelectInstruction {
            get {
                return ResourceManager.GetString("AddMultipleAnswerSelectInstruction", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerSelectInstructionNames {
            get {
                return ResourceManager.GetString("AddMultipleAnswerSelectInstructionNames", resourceCulture);
            }
        }
        
        public static string AddQuestionToLibrary {
            get {
                return ResourceManager.GetString("AddQuestionToLibrary", resourceCulture);
            }
        }
        
        public static string AddToDNCConfirmation {
            get {
                return ResourceManager.GetString("AddToDNCConfirmation", resourceCulture);
            }
        }
        
        public static string AllowSaveNContinue {
            get {
                return ResourceManager.GetString("AllowSaveNContinue", resourceCulture);
            }
        }
        
        public static string AnonymizeAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string AnonymizeFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string AnonymizeRespondentsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeRespondentsConfirmation", resourceCulture);
            }
        }
        
        public static string AnonymizeSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string Arial {
            get {
                return ResourceManager.GetString("Arial", resourceCulture);
            }
        }
        
        public static string AutoCompleteLimitedResults {
            get {
                return ResourceManager.GetString("AutoCompleteLimitedResults", resourceCulture);
            }
        }
        
        public static string AutoDeleteTransferedCases {
            get {
                return ResourceManager.GetString("AutoDeleteTransferedCases", resourceCulture);
            }
        }
        
        public static string AutoGeneratePIN {
            get {
                return ResourceManager.GetString("AutoGeneratePIN", resourceCulture);
            }
        }
        
        public static string AutoRenameVariables {
            get {
                return ResourceManager.GetString("AutoRenameVariables", resourceCulture);
            }
        }
        
        public static string AutoRenameVariablesByName {
            get {
                return ResourceManager.GetString("AutoRenameVariablesByName", resourceCulture);
            }
        }
        
        public static string AutoRenameVariablesByTexts {
            get {
                return ResourceManager.GetString("AutoRenameVariablesByTexts", resourceCulture);
            }
        }
        
        public static string AxisColorsWarningMessage {
            get {
                return ResourceManager.GetString("AxisColorsWarningMessage", resourceCulture);
            }
        }
        
        public static string BlockContainsSkipLogic {
            get {
                return ResourceManager.GetString("BlockContainsSkipLogic", resourceCulture);
            }
        }
        
        public static string BlockThemeOverriden {
            get {
                return ResourceManager.GetString("BlockThemeOverriden", resourceCulture);
            }
        }
        
        public static string BlockTotal {
            get {
                return ResourceManager.GetString("BlockTotal", resourceCulture);
            }
        }
        
        public static string BranchDestinationHelp {
            get {
                return ResourceManager.GetString("BranchDestinationHelp", resourceCulture);
            }
        }
        
        public static string BringBackToServer {
            get {
                return ResourceManager.GetString("BringBackToServer", resourceCulture);
            }
        }
        
        public static string BrowseCaseUpdated {
            get {
                return ResourceManager.GetString("BrowseCaseUpdated", resourceCulture);
            }
        }
        
        public static string CalculateUpdated {
            get {
                return ResourceManager.GetString("CalculateUpdated", resourceCulture);
            }
        }
        
        public static string CardHideIf {
            get {
                return ResourceManager.GetString("CardHideIf", resourceCulture);
            }
        }
        
        public static string CaseID {
            get {
                return ResourceManager.GetString("CaseID", resourceCulture);
            }
        }
        
        public static string CategoryHideIf {
            get {
                return ResourceManager.GetString("CategoryHideIf", resourceCulture);
            }
        }
        
        public static string ChangeQuestionGridToMultiConfirmation {
            get {
                return ResourceManager.GetString("ChangeQuestionGridToMultiConfirmation", resourceCulture);
            }
        }
        
        public static string ChangeQuestionMultiToSingleCheck {
            get {
                return ResourceManager.GetString("ChangeQuestionMultiToSingleCheck", resourceCulture);
            }
        }
        
        public static string ChangeQuestionMultiToSingleConfirmation {
            get {
                return ResourceManager.GetString("ChangeQuestionMultiToSingleConfirmation", resourceCulture);
            }
        }
        
        public static string ChangeQuestionType {
            get {
                return ResourceManager.GetString("ChangeQuestionType", resourceCulture);
            }
        }
        
        public static string CheckConfirmDeletePanelistImport {
            get {
                return ResourceManager.GetString("CheckConfirmDeletePanelistImport", resourceCulture);
            }
        }
        
        public static string ChoiceListShared {
            get {
                return ResourceManager.GetString("ChoiceListShared", resourceCulture);
            }
        }
        
        public static string ChoseWhenToSendIt {
            get {
                return ResourceManager.GetString("ChoseWhenToSendIt", resourceCulture);
            }
        }
        
        public static string ClearResponseConfirmation {
            get {
                return ResourceManager.GetString("ClearResponseConfirmation", resourceCulture);
            }
        }
        
        public static string ClickToActivate {
            get {
                return ResourceManager.GetString("ClickToActivate", resourceCulture);
            }
        }
        
        public static string ColorTheme {
            get {
                return ResourceManager.GetString("ColorTheme", resourceCulture);
            }
        }
        
        public static string ColumnHideIf {
            get {
                return ResourceManager.GetString("ColumnHideIf", resourceCulture);
            }
        }
        
        public static string Command {
            get {
                return ResourceManager.GetString("Command", resourceCulture);
            }
        }
        
        public static string CompletedSurveysExpirationMessage {
            get {
                return ResourceManager.GetString("CompletedSurveysExpirationMessage", resourceCulture);
            }
        }
        
        public static string CompletedTerminateAction {
            get {
                return ResourceManager.GetString("CompletedTerminateAction", resourceCulture);
            }
        }
        
        public static string ConfirmCommitImportation {
            get {
                return ResourceManager.GetString("ConfirmCommitImportation", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteMessageDynamic {
            get {
                return ResourceManager.GetString("ConfirmDeleteMessageDynamic", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteMessageGeneric {
            get {
                return ResourceManager.GetString("ConfirmDeleteMessageGeneric", resourceCulture);
            }
        }
        
        public static string ConfirmDeletePanelistImport {
            get {
                return ResourceManager.GetString("ConfirmDeletePanelistImport", resourceCulture);
            }
        }
        
        public static string ConfirmOverwriteFile {
            get {
                return ResourceManager.GetString("ConfirmOverwriteFile", resourceCulture);
            }
        }
        
        public static string ConfirmRecomputeTimeZones {
            get {
                return ResourceManager.GetString("ConfirmRecomputeTimeZones", resourceCulture);
            }
        }
        
        public static string ConfirmRenameUnderlyingVariables {
            get {
                return ResourceManager.GetString("ConfirmRenameUnderlyingVariables", resourceCulture);
            }
        }
        
        public static string ConfirmUpdatePanelistsResolution {
            get {
                return ResourceManager.GetString("ConfirmUpdatePanelistsResolution", resourceCulture);
            }
        }
        
        public static string ConfirmVersionRestore {
            get {
                return ResourceManager.GetString("ConfirmVersionRestore", resourceCulture);
            }
        }
        
        public static string ConfirmationValidateDNC {
            get {
                return ResourceManager.GetString("ConfirmationValidateDNC", resourceCulture);
            }
        }
        
        public static string ConnectionFailed {
            get {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }
        
        public static string ConnectionSuccessful {
            get {
                return ResourceManager.GetString("ConnectionSuccessful", resourceCulture);
            }
        }
        
        public static string CopyActionsFrom {
            get {
                return ResourceManager.GetString("CopyActionsFrom", resourceCulture);
            }
        }
        
        public static string CopyCallbackRulesConfirmation {
            get {
                return ResourceManager.GetString("CopyCallbackRulesConfirmation", resourceCulture);
            }
        }
        
        public static string CopyDistribution {
            get {
                return ResourceManager.GetString("CopyDistribution", resourceCulture);
            }
        }
        
        public static string CopyDistributionList {
            get {
                return ResourceManager.GetString("CopyDistributionList", resourceCulture);
            }
        }
        
        public static string CopyFromExistingSurvey {
            get {
                return ResourceManager.GetString("CopyFromExistingSurvey", resourceCulture);
            }
        }
        
        public static string CopyRulesFrom {
            get {
                return ResourceManager.GetString("CopyRulesFrom", resourceCulture);
            }
        }
        
        public static string CopyStrata {
            get {
                return ResourceManager.GetString("CopyStrata", resourceCulture);
            }
        }
        
        public static string CourierNew {
            get {
                return ResourceManager.GetString("CourierNew", resourceCulture);
            }
        }
        
        public static string CreateDashboard {
            get {
                return ResourceManager.GetString("CreateDashboard", resourceCulture);
            }
        }
        
        public static string CreateDashboardConfirmation {
            get {
                return ResourceManager.GetString("CreateDashboardConfirmation", resourceCulture);
            }
        }
        
        public static string CreateFilterMessage {
            get {
                return ResourceManager.GetString("CreateFilterMessage", resourceCulture);
            }
        }
        
        public static string CreateNewTemplate {
            get {
                return ResourceManager.GetString("CreateNewTemplate", resourceCulture);
            }
        }
        
        public static string CreateReminderInvitation {
            get {
                return ResourceManager.GetString("CreateReminderInvitation", resourceCulture);
            }
        }
        
        public static string CreatedOn {
            get {
                return ResourceManager.GetString("CreatedOn", resourceCulture);
            }
        }
        
        public static string CustomCondGrp {
            get {
                return ResourceManager.GetString("CustomCondGrp", resourceCulture);
            }
        }
        
        public static string CustomCondition {
            get {
                return ResourceManager.GetString("CustomCondition", resourceCulture);
            }
        }
        
        public static string CustomConditionExample {
            get {
                return ResourceManager.GetString("CustomConditionExample", resourceCulture);
            }
        }
        
        public static string CustomTheme {
            get {
                return ResourceManager.GetString("CustomTheme", resourceCulture);
            }
        }
        
        public static string DashboardCreated {
            get {
                return ResourceManager.GetString("DashboardCreated", resourceCulture);
            }
        }
        
        public static string DashboardRunningStatus {
            get {
                return ResourceManager.GetString("DashboardRunningStatus", resourceCulture);
            }
        }
        
        public static string DashboardSuccess {
            get {
                return ResourceManager.GetString("DashboardSuccess", resourceCulture);
            }
        }
        
        public static string DashboardUpdateAvailable {
            get {
                return ResourceManager.GetString("DashboardUpdateAvailable", resourceCulture);
            }
        }
        
        public static string DataTableEditAlreadyActive {
            get {
                return ResourceManager.GetString("DataTableEditAlreadyActive", resourceCulture);
            }
        }
        
        public static string DataTableEmptyTable {
            get {
                return ResourceManager.GetString("DataTableEmptyTable", resourceCulture);
            }
        }
        
        public static string DataTableInfo {
            get {
                return ResourceManager.GetString("DataTableInfo", resourceCulture);
            }
        }
        
        public static string DataTableInfoEmpty {
            get {
                return ResourceManager.GetString("DataTableInfoEmpty", resourceCulture);
            }
        }
        
        public static string DataTableInfoFiltered {
            get {
                return ResourceManager.GetString("DataTableInfoFiltered", resourceCulture);
            }
        }
        
        public static string DataTableLengthMenu {
            get {
                return ResourceManager.GetString("DataTableLengthMenu", resourceCulture);
            }
        }
        
        public static string DataTableZeroRecords {
            get {
                return ResourceManager.GetString("DataTableZeroRecords", resourceCulture);
            }
        }
        
        public static string DataViz {
            get {
                return ResourceManager.GetString("DataViz", resourceCulture);
            }
        }
        
        public static string DeactivateAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeactivateExistingLicenses {
            get {
                return ResourceManager.GetString("DeactivateExistingLicenses", resourceCulture);
            }
        }
        
        public static string DeactivateFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeactivateRespondents {
            get {
                return ResourceManager.GetString("DeactivateRespondents", resourceCulture);
            }
        }
        
        public static string DeactivateSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DefaultFeedbackQuestion {
            get {
                return ResourceManager.GetString("DefaultFeedbackQuestion", resourceCulture);
            }
        }
        
        public static string DefaultSurveyTermination {
            get {
                return ResourceManager.GetString("DefaultSurveyTermination", resourceCulture);
            }
        }
        
        public static string DeleteAllCasesConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllCasesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAllFilesConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllFilesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAllStrataConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllStrataConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteBlockCheck {
            get {
                return ResourceManager.GetString("DeleteBlockCheck", resourceCulture);
            }
        }
        
        public static string DeleteBlockConfirmation {
            get {
                return ResourceManager.GetString("DeleteBlockConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteCallbackRulesConfirmation {
            get {
                return ResourceManager.GetString("DeleteCallbackRulesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteCaseFilter {
            get {
                return ResourceManager.GetString("DeleteCaseFilter", resourceCulture);
            }
        }
        
        public static string DeleteCasesConfirmation {
            get {
                return ResourceManager.GetString("DeleteCasesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteCategoryConfirmation {
            get {
                return ResourceManager.GetString("DeleteCategoryConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteCheckboxConfirmationDynamic {
            get {
                return ResourceManager.GetString("DeleteCheckboxConfirmationDynamic", resourceCulture);
            }
        }
        
        public static string DeleteCheckboxConfirmationGeneric {
            get {
                return ResourceManager.GetString("DeleteCheckboxConfirmationGeneric", resourceCulture);
            }
        }
        
        public static string DeleteChoicesConfirmation {
            get {
                return ResourceManager.GetString("DeleteChoicesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteChoicesConflicts {
            get {
                return ResourceManager.GetString("DeleteChoicesConflicts", resourceCulture);
            }
        }
        
        public static string DeleteContactsConfirmation {
            get {
                return ResourceManager.GetString("DeleteContactsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteContextConfirmation {
            get {
                return ResourceManager.GetString("DeleteContextConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteCustomPropertiesConfirmation {
            get {
                return ResourceManager.GetString("DeleteCustomPropertiesConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteDashboardCustomFilterCheckBoxMsg {
            get {
                return ResourceManager.GetString("DeleteDashboardCustomFilterCheckBoxMsg", resourceCulture);
            }
        }
        
        public static string DeleteDistributionCheck {
            get {
                return ResourceManager.GetString("DeleteDistributionCheck", resourceCulture);
            }
        }
        
        public static string DeleteDistributionListCheck {
            get {
                return ResourceManager.GetString("DeleteDistributionListCheck", resourceCulture);
            }
        }
        
        public static string DeleteFileConfirmation {
            get {
                return ResourceManager.GetString("DeleteFileConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteImageConfirmation {
            get {
                return ResourceManager.GetString("DeleteImageConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteIncomingMailConfigConfirmation {
            get {
                return ResourceManager.GetString("DeleteIncomingMailConfigConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteItem {
            get {
                return ResourceManager.GetString("DeleteItem", resourceCulture);
            }
        }
        
        public static string DeleteItemConflicts {
            get {
                return ResourceManager.GetString("DeleteItemConflicts", resourceCulture);
            }
        }
        
        public static string DeleteItemsConfirmation {
            get {
                return ResourceManager.GetString("DeleteItemsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteLookupTableConfirmation {
            get {
                return ResourceManager.GetString("DeleteLookupTableConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteNotificationsConfirmation {
            get {
                return ResourceManager.GetString("DeleteNotificationsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteOutgoingMailConfigConfirmation {
            get {
                return ResourceManager.GetString("DeleteOutgoingMailConfigConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteOutgoingSMSConfigConfirmation {
            get {
                return ResourceManager.GetString("DeleteOutgoingSMSConfigConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteQuestionCheck {
            get {
                return ResourceManager.GetString("DeleteQuestionCheck", resourceCulture);
            }
        }
        
        public static string DeleteQuestionConfirmation {
            get {
                return ResourceManager.GetString("DeleteQuestionConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteQuestionsConfirmation {
            get {
                return ResourceManager.GetString("DeleteQuestionsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteRoleConfirmation {
            get {
                return ResourceManager.GetString("DeleteRoleConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteScheme {
            get {
                return ResourceManager.GetString("DeleteScheme", resourceCulture);
            }
        }
        
        public static string DeleteSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteStrataCompledted {
            get {
                return ResourceManager.GetString("DeleteStrataCompledted", resourceCulture);
            }
        }
        
        public static string DeleteStrataConfirmation {
            get {
                return ResourceManager.GetString("DeleteStrataConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteTablesConflicts {
            get {
                return ResourceManager.GetString("DeleteTablesConflicts", resourceCulture);
            }
        }
        
        public static string DeleteTopicsConfirmation {
            get {
                return ResourceManager.GetString("DeleteTopicsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteWithConflictsNote {
            get {
                return ResourceManager.GetString("DeleteWithConflictsNote", resourceCulture);
            }
        }
        
        public static string DeleteWorkflowConfirmation {
            get {
                return ResourceManager.GetString("DeleteWorkflowConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteWorkflowItemConfirmation {
            get {
                return ResourceManager.GetString("DeleteWorkflowItemConfirmation", resourceCulture);
            }
        }
        
        public static string DetractorsFeedbackQuestion {
            get {
                return ResourceManager.GetString("DetractorsFeedbackQuestion", resourceCulture);
            }
        }
        
        public static string DeviceRegistrationCompleted {
            get {
                return ResourceManager.GetString("DeviceRegistrationCompleted", resourceCulture);
            }
        }
        
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        public static string DiskStorageExpirationMessage {
            get {
                return ResourceManager.GetString("DiskStorageExpirationMessage", resourceCulture);
            }
        }
        
        public static string DisplayMessage {
            get {
                return ResourceManager.GetString("DisplayMessage", resourceCulture);
            }
        }
        
        public static string DistributionList {
            get {
                return ResourceManager.GetString("DistributionList", resourceCulture);
            }
        }
        
        public static string DoNothing {
            get {
                return ResourceManager.GetString("DoNothing", resourceCulture);
            }
        }
        
        public static string EditEmailInvitationFor {
            get {
                return ResourceManager.GetString("EditEmailInvitationFor", resourceCulture);
            }
        }
        
        public static string EditExtractionFor {
            get {
                return ResourceManager.GetString("EditExtractionFor", resourceCulture);
            }
        }
        
        public static string EditSMSDistributionFor {
            get {
                return ResourceManager.GetString("EditSMSDistributionFor", resourceCulture);
            }
        }
        
        public static string EditYourMessage {
            get {
                return ResourceManager.GetString("EditYourMessage", resourceCulture);
            }
        }
        
        public static string EmailAddresses {
            get {
                return ResourceManager.GetString("EmailAddresses", resourceCulture);
            }
        }
        
        public static string EmailInvitationsExpirationMessage {
            get {
                return ResourceManager.GetString("EmailInvitationsExpirationMessage", resourceCulture);
            }
        }
        
        public static string EnableLegacyBrowserWarning {
            get {
                return ResourceManager.GetString("EnableLegacyBrowserWarning", resourceCulture);
            }
        }
        
        public static string EndQuestion {
            get {
                return ResourceManager.GetString("EndQuestion", resourceCulture);
            }
        }
        
        public static string ExitSurveyNDisplayMessage {
            get {
                return ResourceManager.GetString("ExitSurveyNDisplayMessage", resourceCulture);
            }
        }
        
        public static string ExitSurveyNRedirect {
            get {
                return ResourceManager.GetString("ExitSurveyNRedirect", resourceCulture);
            }
        }
        
        public static string ExportExcelDescription {
            get {
                return ResourceManager.GetString("ExportExcelDescription", resourceCulture);
            }
        }
        
        public static string ExportExcelLoadText {
            get {
                return ResourceManager.GetString("ExportExcelLoadText", resourceCulture);
            }
        }
        
        public static string ExportHeatMapPdfDescription {
            get {
                return ResourceManager.GetString("ExportHeatMapPdfDescription", resourceCulture);
            }
        }
        
        public static string ExportImageLoadText {
            get {
                return ResourceManager.GetString("ExportImageLoadText", resourceCulture);
            }
        }
        
        public static string ExportJPEGDescription {
            get {
                return ResourceManager.GetString("ExportJPEGDescription", resourceCulture);
            }
        }
        
        public static string ExportPDFDescription {
            get {
                return ResourceManager.GetString("ExportPDFDescription", resourceCulture);
            }
        }
        
        public static string ExportPNGDescription {
            get {
                return ResourceManager.GetString("ExportPNGDescription", resourceCulture);
            }
        }
        
        public static string FileWillBeGenerated {
            get {
                return ResourceManager.GetString("FileWillBeGenerated", resourceCulture);
            }
        }
        
        public static string FilesNotIncludeImported {
            get {
                return ResourceManager.GetString("FilesNotIncludeImported", resourceCulture);
            }
        }
        
        public static string FilterCreated {
            get {
                return ResourceManager.GetString("FilterCreated", resourceCulture);
            }
        }
        
        public static string FilterCreationSuccessMessage {
            get {
                return ResourceManager.GetString("FilterCreationSuccessMessage", resourceCulture);
            }
        }
        
        public static string FilterDateSelectionAlert {
            get {
                return ResourceManager.GetString("FilterDateSelectionAlert", resourceCulture);
            }
        }
        
        public static string FilterDeleted {
            get {
                return ResourceManager.GetString("FilterDeleted", resourceCulture);
            }
        }
        
        public static string FilterDeletionSuccessMessage {
            get {
                return ResourceManager.GetString("FilterDeletionSuccessMessage", resourceCulture);
            }
        }
        
        public static string FilterNoSelectionAlert {
            get {
                return ResourceManager.GetString("FilterNoSelectionAlert", resourceCulture);
            }
        }
        
        public static string FilterUpdated {
            get {
                return ResourceManager.GetString("FilterUpdated", resourceCulture);
            }
        }
        
        public static string FolderDeletedInfos {
            get {
                return ResourceManager.GetString("FolderDeletedInfos", resourceCulture);
            }
        }
        
        public static string FollowingElementsModified {
            get {
                return ResourceManager.GetString("FollowingElementsModified", resourceCulture);
            }
        }
        
        public static string FromDateSelectionAlert {
            get {
                return ResourceManager.GetString("FromDateSelectionAlert", resourceCulture);
            }
        }
        
        public static string Frozen {
            get {
                return ResourceManager.GetString("Frozen", resourceCulture);
            }
        }
        
        public static string GenerateNameUsing {
            get {
                return ResourceManager.GetString("GenerateNameUsing", resourceCulture);
            }
        }
        
        public static string GenerateNameUsingAlphabetical {
            get {
                return ResourceManager.GetString("GenerateNameUsingAlphabetical", resourceCulture);
            }
        }
        
        public static string GenerateNameUsingColumnRow {
            get {
                return ResourceManager.GetString("GenerateNameUsingColumnRow", resourceCulture);
            }
        }
        
        public static string GenerateNameUsingRowColumn {
            get {
                return ResourceManager.GetString("GenerateNameUsingRowColumn", resourceCulture);
            }
        }
        
        public static string Georgia {
            get {
                return ResourceManager.GetString("Georgia", resourceCulture);
            }
        }
        
        public static string HeatMapImageAlt {
            get {
                return ResourceManager.GetString("HeatMapImageAlt", resourceCulture);
            }
        }
        
        public static string HeatmapOriginalImageAlt {
            get {
                return ResourceManager.GetString("HeatmapOriginalImageAlt", resourceCulture);
            }
        }
        
        public static string HelpLearnAnalyze {
            get {
                return ResourceManager.GetString("HelpLearnAnalyze", resourceCulture);
            }
        }
        
        public static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }
        
        public static string ImportChoices {
            get {
                return ResourceManager.GetString("ImportChoices", resourceCulture);
            }
        }
        
        public static string ImportExportQuestionInformation {
            get {
                return ResourceManager.GetString("ImportExportQuestionInformation", resourceCulture);
            }
        }
        
        public static string ImportFileConfirmation {
            get {
                return ResourceManager.GetString("ImportFileConfirmation", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultIgnoredRow {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultIgnoredRow", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultIgnoredRows {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultIgnoredRows", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultImportedRow {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultImportedRow", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultImportedRows {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultImportedRows", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultInvalidRow {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultInvalidRow", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultInvalidRows {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultInvalidRows", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelResultSucess {
            get {
                return ResourceManager.GetString("ImportLookAndFeelResultSucess", resourceCulture);
            }
        }
        
        public static string ImportQuestionnaireErrorMessage {
            get {
                return ResourceManager.GetString("ImportQuestionnaireErrorMessage", resourceCulture);
            }
        }
        
        public static string ImportQuestionnaireJsonSuccessMessage {
            get {
                return ResourceManager.GetString("ImportQuestionnaireJsonSuccessMessage", resourceCulture);
            }
        }
        
        public static string ImportQuestionnaireSuccessMessage {
            get {
                return ResourceManager.GetString("ImportQuestionnaireSuccessMessage", resourceCulture);
            }
        }
        
        public static string ImportTranslationLanguageResult {
            get {
                return ResourceManager.GetString("ImportTranslationLanguageResult", resourceCulture);
            }
        }
        
        public static string InactiveSurveyAction {
            get {
                return ResourceManager.GetString("InactiveSurveyAction", resourceCulture);
            }
        }
        
        public static string IncludeAllRelatedSurveys {
            get {
                return ResourceManager.GetString("IncludeAllRelatedSurveys", resourceCulture);
            }
        }
        
        public static string InterruptedTerminateAction {
            get {
                return ResourceManager.GetString("InterruptedTerminateAction", resourceCulture);
            }
        }
        
        public static string Kellys {
            get {
                return ResourceManager.GetString("Kellys", resourceCulture);
            }
        }
        
        public static string LicenseExpirationMessage {
            get {
                return ResourceManager.GetString("LicenseExpirationMessage", resourceCulture);
            }
        }
        
        public static string LoadDashboard {
            get {
                return ResourceManager.GetString("LoadDashboard", resourceCulture);
            }
        }
        
        public static string LoadingActionText {
            get {
                return ResourceManager.GetString("LoadingActionText", resourceCulture);
            }
        }
        
        public static string LoginPageUrl {
            get {
                return ResourceManager.GetString("LoginPageUrl", resourceCulture);
            }
        }
        
        public static string LongTableCreationSuccess {
            get {
                return ResourceManager.GetString("LongTableCreationSuccess", resourceCulture);
            }
        }
        
        public static string LoopQuestionsDesc {
            get {
                return ResourceManager.GetString("LoopQuestionsDesc", resourceCulture);
            }
        }
        
        public static string LoopingContent {
            get {
                return ResourceManager.GetString("LoopingContent", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string MaxSurveysExpirationMessage {
            get {
                return ResourceManager.GetString("MaxSurveysExpirationMessage", resourceCulture);
            }
        }
        
        public static string MediaAddedSuccessfully {
            get {
                return ResourceManager.GetString("MediaAddedSuccessfully", resourceCulture);
            }
        }
        
        public static string MediaUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("MediaUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string ModifySentiment {
            get {
                return ResourceManager.GetString("ModifySentiment", resourceCulture);
            }
        }
        
        public static string MoonriseKingdom {
            get {
                return ResourceManager.GetString("MoonriseKingdom", resourceCulture);
            }
        }
        
        public static string MoveQuestionTo {
            get {
                return ResourceManager.GetString("MoveQuestionTo", resourceCulture);
            }
        }
        
        public static string NameYourInvitation {
            get {
                return ResourceManager.GetString("NameYourInvitation", resourceCulture);
            }
        }
        
        public static string NameYourSurvey {
            get {
                return ResourceManager.GetString("NameYourSurvey", resourceCulture);
            }
        }
        
        public static string NeverExpires {
            get {
                return ResourceManager.GetString("NeverExpires", resourceCulture);
            }
        }
        
        public static string NewEmailInvitationFor {
            get {
                return ResourceManager.GetString("NewEmailInvitationFor", resourceCulture);
            }
        }
        
        public static string NewExtractionFor {
            get {
                return ResourceManager.GetString("NewExtractionFor", resourceCulture);
            }
        }
        
        public static string NewSMSDistributionFor {
            get {
                return ResourceManager.GetString("NewSMSDistributionFor", resourceCulture);
            }
        }
        
        public static string NewSurveyFromTemplate {
            get {
                return ResourceManager.GetString("NewSurveyFromTemplate", resourceCulture);
            }
        }
        
        public static string NoDataDescription {
            get {
                return ResourceManager.GetString("NoDataDescription", resourceCulture);
            }
        }
        
        public static string NoDataToDisplay {
            get {
                return ResourceManager.GetString("NoDataToDisplay", resourceCulture);
            }
        }
        
        public static string NoSurveys {
            get {
                return ResourceManager.GetString("NoSurveys", resourceCulture);
            }
        }
        
        public static string NoTemplateAlertDescription {
            get {
                return ResourceManager.GetString("NoTemplateAlertDescription", resourceCulture);
            }
        }
        
        public static string NoTemplateAlertHeader {
            get {
                return ResourceManager.GetString("NoTemplateAlertHeader", resourceCulture);
            }
        }
        
        public static string NoTemplateSearchAlertDescription {
            get {
                return ResourceManager.GetString("NoTemplateSearchAlertDescription", resourceCulture);
            }
        }
        
        public static string NoTemplateSearchAlertHeader {
            get {
                return ResourceManager.GetString("NoTemplateSearchAlertHeader", resourceCulture);
            }
        }
        
        public static string NpsExportExcelConfirmationMsg {
            get {
                return ResourceManager.GetString("NpsExportExcelConfirmationMsg", resourceCulture);
            }
        }
        
        public static string OpenSans {
            get {
                return ResourceManager.GetString("OpenSans", resourceCulture);
            }
        }
        
        public static string OverwriteChoices {
            get {
                return ResourceManager.GetString("OverwriteChoices", resourceCulture);
            }
        }
        
        public static string OverwriteEmailTemplateConfirmation {
            get {
                return ResourceManager.GetString("OverwriteEmailTemplateConfirmation", resourceCulture);
            }
        }
        
        public static string OverwriteFile {
            get {
                return ResourceManager.GetString("OverwriteFile", resourceCulture);
            }
        }
        
        public static string OverwriteFileCheck {
            get {
                return ResourceManager.GetString("OverwriteFileCheck", resourceCulture);
            }
        }
        
        public static string PH_AgentNotOnline {
            get {
                return ResourceManager.GetString("PH_AgentNotOnline", resourceCulture);
            }
        }
        
        public static string PH_CannotLoginProject {
            get {
                return ResourceManager.GetString("PH_CannotLoginProject", resourceCulture);
            }
        }
        
        public static string PH_ConferenceAlreadyJoin {
            get {
                return ResourceManager.GetString("PH_ConferenceAlreadyJoin", resourceCulture);
            }
        }
        
        public static string PH_ConferenceAlreadyWhisper {
            get {
                return ResourceManager.GetString("PH_ConferenceAlreadyWhisper", resourceCulture);
            }
        }
        
        public static string PH_ConferenceModeUnknown {
            get {
                return ResourceManager.GetString("PH_ConferenceModeUnknown", resourceCulture);
            }
        }
        
        public static string PH_ConferencePlayConflict {
            get {
                return ResourceManager.GetString("PH_ConferencePlayConflict", resourceCulture);
            }
        }
        
        public static string PH_ConfirmORA {
            get {
                return ResourceManager.GetString("PH_ConfirmORA", resourceCulture);
            }
        }
        
        public static string PH_HttpError {
            get {
                return ResourceManager.GetString("PH_HttpError", resourceCulture);
            }
        }
        
        public static string PH_IRANotice {
            get {
                return ResourceManager.GetString("PH_IRANotice", resourceCulture);
            }
        }
        
        public static string PH_IRAPleaseCall {
            get {
                return ResourceManager.GetString("PH_IRAPleaseCall", resourceCulture);
            }
        }
        
        public static string PH_LocalStationWrongLocation {
            get {
                return ResourceManager.GetString("PH_LocalStationWrongLocation", resourceCulture);
            }
        }
        
        public static string PH_MonitoringStopDenied {
            get {
                return ResourceManager.GetString("PH_MonitoringStopDenied", resourceCulture);
            }
        }
        
        public static string PH_NoConferenceResource {
            get {
                return ResourceManager.GetString("PH_NoConferenceResource", resourceCulture);
            }
        }
        
        public static string PH_NoServerFound {
            get {
                return ResourceManager.GetString("PH_NoServerFound", resourceCulture);
            }
        }
        
        public static string PH_ORANotice {
            get {
                return ResourceManager.GetString("PH_ORANotice", resourceCulture);
            }
        }
        
        public static string PH_Reason {
            get {
                return ResourceManager.GetString("PH_Reason", resourceCulture);
            }
        }
        
        public static string PH_SUPAcessDenied {
            get {
                return ResourceManager.GetString("PH_SUPAcessDenied", resourceCulture);
            }
        }
        
        public static string PH_SUPBeep {
            get {
                return ResourceManager.GetString("PH_SUPBeep", resourceCulture);
            }
        }
        
        public static string PH_SUPCommandNotSupported {
            get {
                return ResourceManager.GetString("PH_SUPCommandNotSupported", resourceCulture);
            }
        }
        
        public static string PH_SUPExtensionWrong {
            get {
                return ResourceManager.GetString("PH_SUPExtensionWrong", resourceCulture);
            }
        }
        
        public static string PH_SUPInternalError {
            get {
                return ResourceManager.GetString("PH_SUPInternalError", resourceCulture);
            }
        }
        
        public static string PH_SUPInvalidAgentId {
            get {
                return ResourceManager.GetString("PH_SUPInvalidAgentId", resourceCulture);
            }
        }
        
        public static string PH_SUPIraWaiting {
            get {
                return ResourceManager.GetString("PH_SUPIraWaiting", resourceCulture);
            }
        }
        
        public static string PH_SUPNoRemotePhoneNumber {
            get {
                return ResourceManager.GetString("PH_SUPNoRemotePhoneNumber", resourceCulture);
            }
        }
        
        public static string PH_SUPNotASuppervisor {
            get {
                return ResourceManager.GetString("PH_SUPNotASuppervisor", resourceCulture);
            }
        }
        
        public static string PH_SUPNotRegistered {
            get {
                return ResourceManager.GetString("PH_SUPNotRegistered", resourceCulture);
            }
        }
        
        public static string PH_SUPORAWaiting {
            get {
                return ResourceManager.GetString("PH_SUPORAWaiting", resourceCulture);
            }
        }
        
        public static string PH_SUPProjectDenied {
            get {
                return ResourceManager.GetString("PH_SUPProjectDenied", resourceCulture);
            }
        }
        
        public static string PH_SUPProjectWrong {
            get {
                return ResourceManager.GetString("PH_SUPProjectWrong", resourceCulture);
            }
        }
        
        public static string PH_SUPProntoDialerNotAvailable {
            get {
                return ResourceManager.GetString("PH_SUPProntoDialerNotAvailable", resourceCulture);
            }
        }
        
        public static string PH_SUPReloginPart1 {
            get {
                return ResourceManager.GetString("PH_SUPReloginPart1", resourceCulture);
            }
        }
        
        public static string PH_SUPReloginPart2 {
            get {
                return ResourceManager.GetString("PH_SUPReloginPart2", resourceCulture);
            }
        }
        
        public static string PH_SUPSupervisorNotSignon {
            get {
                return ResourceManager.GetString("PH_SUPSupervisorNotSignon", resourceCulture);
            }
        }
        
        public static string PH_SUPSupervisorProjectNotFound {
            get {
                return ResourceManager.GetString("PH_SUPSupervisorProjectNotFound", resourceCulture);
            }
        }
        
        public static string PH_SUPValidateAccessCodeOrPIN {
            get {
                return ResourceManager.GetString("PH_SUPValidateAccessCodeOrPIN", resourceCulture);
            }
        }
        
        public static string PH_SUPValidatePIN {
            get {
                return ResourceManager.GetString("PH_SUPValidatePIN", resourceCulture);
            }
        }
        
        public static string PH_SUPrequestTimeoutPart1 {
            get {
                return ResourceManager.GetString("PH_SUPrequestTimeoutPart1", resourceCulture);
            }
        }
        
        public static string PH_SUPrequestTimeoutPart2 {
            get {
                return ResourceManager.GetString("PH_SUPrequestTimeoutPart2", resourceCulture);
            }
        }
        
        public static string PH_SUPrequestTimeoutPart3 {
            get {
                return ResourceManager.GetString("PH_SUPrequestTimeoutPart3", resourceCulture);
            }
        }
        
        public static string PH_TCPServerDownPart1 {
            get {
                return ResourceManager.GetString("PH_TCPServerDownPart1", resourceCulture);
            }
        }
        
        public static string PH_TCPServerDownPart2 {
            get {
                return ResourceManager.GetString("PH_TCPServerDownPart2", resourceCulture);
            }
        }
        
        public static string PanelistPointTransactionExecutionStatusMessage {
            get {
                return ResourceManager.GetString("PanelistPointTransactionExecutionStatusMessage", resourceCulture);
            }
        }
        
        public static string PassivesFeedbackQuestion {
            get {
                return ResourceManager.GetString("PassivesFeedbackQuestion", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveyFoldersConfirmation {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveyFoldersConfirmation", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveysConfirmation {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveysConfirmation", resourceCulture);
            }
        }
        
        public static string PreviewYourMessage {
            get {
                return ResourceManager.GetString("PreviewYourMessage", resourceCulture);
            }
        }
        
        public static string ProgressBarEndQuestionInfo {
            get {
                return ResourceManager.GetString("ProgressBarEndQuestionInfo", resourceCulture);
            }
        }
        
        public static string ProgressBarStartQuestionInfo {
            get {
                return ResourceManager.GetString("ProgressBarStartQuestionInfo", resourceCulture);
            }
        }
        
        public static string PromotersFeedbackQuestion {
            get {
                return ResourceManager.GetString("PromotersFeedbackQuestion", resourceCulture);
            }
        }
        
        public static string PublishToFTP {
            get {
                return ResourceManager.GetString("PublishToFTP", resourceCulture);
            }
        }
        
        public static string QuestionAddedToLibrary {
            get {
                return ResourceManager.GetString("QuestionAddedToLibrary", resourceCulture);
            }
        }
        
        public static string QuestionnaireTotal {
            get {
                return ResourceManager.GetString("QuestionnaireTotal", resourceCulture);
            }
        }
        
        public static string QuestionsAddedToLibrary {
            get {
                return ResourceManager.GetString("QuestionsAddedToLibrary", resourceCulture);
            }
        }
        
        public static string QuestionsSelectorRecordLookUp {
            get {
                return ResourceManager.GetString("QuestionsSelectorRecordLookUp", resourceCulture);
            }
        }
        
        public static string QuotaMetClosedAction {
            get {
                return ResourceManager.GetString("QuotaMetClosedAction", resourceCulture);
            }
        }
        
        public static string QuotasInactive {
            get {
                return ResourceManager.GetString("QuotasInactive", resourceCulture);
            }
        }
        
        public static string QuotasStatusCompleted {
            get {
                return ResourceManager.GetString("QuotasStatusCompleted", resourceCulture);
            }
        }
        
        public static string QuotasSynchronized {
            get {
                return ResourceManager.GetString("QuotasSynchronized", resourceCulture);
            }
        }
        
        public static string RandomizationPositionForBlock {
            get {
                return ResourceManager.GetString("RandomizationPositionForBlock", resourceCulture);
            }
        }
        
        public static string RandomizationPositionForQuestion {
            get {
                return ResourceManager.GetString("RandomizationPositionForQuestion", resourceCulture);
            }
        }
        
        public static string RandomizationPositionForVariable {
            get {
                return ResourceManager.GetString("RandomizationPositionForVariable", resourceCulture);
            }
        }
        
        public static string RecomputeCounters {
            get {
                return ResourceManager.GetString("RecomputeCounters", resourceCulture);
            }
        }
        
        public static string RecomputeTimeZoneSuccess {
            get {
                return ResourceManager.GetString("RecomputeTimeZoneSuccess", resourceCulture);
            }
        }
        
        public static string RedirectRespondent {
            get {
                return ResourceManager.GetString("RedirectRespondent", resourceCulture);
            }
        }
        
        public static string ReindexUpdated {
            get {
                return ResourceManager.GetString("ReindexUpdated", resourceCulture);
            }
        }
        
        public static string RelativePositionForVariable {
            get {
                return ResourceManager.GetString("RelativePositionForVariable", resourceCulture);
            }
        }
        
        public static string RelativePositionForVariableChoice {
            get {
                return ResourceManager.GetString("RelativePositionForVariableChoice", resourceCulture);
            }
        }
        
        public static string ReportError {
            get {
                return ResourceManager.GetString("ReportError", resourceCulture);
            }
        }
        
        public static string ResetAppearance {
            get {
                return ResourceManager.GetString("ResetAppearance", resourceCulture);
            }
        }
        
        public static string ResetCasesConfirmation {
            get {
                return ResourceManager.GetString("ResetCasesConfirmation", resourceCulture);
            }
        }
        
        public static string ResetProjectData {
            get {
                return ResourceManager.GetString("ResetProjectData", resourceCulture);
            }
        }
        
        public static string ResetProjectDataSuccess {
            get {
                return ResourceManager.GetString("ResetProjectDataSuccess", resourceCulture);
            }
        }
        
        public static string ResetRespondentLocation {
            get {
                return ResourceManager.GetString("ResetRespondentLocation", resourceCulture);
            }
        }
        
        public static string RespondentOnDevice {
            get {
                return ResourceManager.GetString("RespondentOnDevice", resourceCulture);
            }
        }
        
        public static string RespondentOnline {
            get {
                return ResourceManager.GetString("RespondentOnline", resourceCulture);
            }
        }
        
        public static string RespondentStatus {
            get {
                return ResourceManager.GetString("RespondentStatus", resourceCulture);
            }
        }
        
        public static string RespondentSummaryFor {
            get {
                return ResourceManager.GetString("RespondentSummaryFor", resourceCulture);
            }
        }
        
        public static string ResponsesForCase {
            get {
                return ResourceManager.GetString("ResponsesForCase", resourceCulture);
            }
        }
        
        public static string RestoreSurveyFoldersConfirmation {
            get {
                return ResourceManager.GetString("RestoreSurveyFoldersConfirmation", resourceCulture);
            }
        }
        
        public static string RestoreSurveysConfirmation {
            get {
                return ResourceManager.GetString("RestoreSurveysConfirmation", resourceCulture);
            }
        }
        
        public static string RestoreVersion {
            get {
                return ResourceManager.GetString("RestoreVersion", resourceCulture);
            }
        }
        
        public static string RoleCreated {
            get {
                return ResourceManager.GetString("RoleCreated", resourceCulture);
            }
        }
        
        public static string SAMLAttribute {
            get {
                return ResourceManager.GetString("SAMLAttribute", resourceCulture);
            }
        }
        
        public static string SF_Integration_Account_Details {
            get {
                return ResourceManager.GetString("SF_Integration_Account_Details", resourceCulture);
            }
        }
        
        public static string SF_Integration_Choose_SF_Account {
            get {
                return ResourceManager.GetString("SF_Integration_Choose_SF_Account", resourceCulture);
            }
        }
        
        public static string SF_Integration_Connection_Successful {
            get {
                return ResourceManager.GetString("SF_Integration_Connection_Successful", resourceCulture);
            }
        }
        
        public static string SF_Integration_Disconnect_Confirmation_Body {
            get {
                return ResourceManager.GetString("SF_Integration_Disconnect_Confirmation_Body", resourceCulture);
            }
        }
        
        public static string SF_Integration_Disconnect_Confirmation_Title {
            get {
                return ResourceManager.GetString("SF_Integration_Disconnect_Confirmation_Title", resourceCulture);
            }
        }
        
        public static string SF_Integration_Disconnected_Successfully {
            get {
                return ResourceManager.GetString("SF_Integration_Disconnected_Successfully", resourceCulture);
            }
        }
        
        public static string SF_Integration_InstanceType {
            get {
                return ResourceManager.GetString("SF_Integration_InstanceType", resourceCulture);
            }
        }
        
        public static string SF_Integration_InstanceUrl {
            get {
                return ResourceManager.GetString("SF_Integration_InstanceUrl", resourceCulture);
            }
        }
        
        public static string SF_Integration_Prod_Account {
            get {
                return ResourceManager.GetString("SF_Integration_Prod_Account", resourceCulture);
            }
        }
        
        public static string SF_Integration_Sandbox_Account {
            get {
                return ResourceManager.GetString("SF_Integration_Sandbox_Account", resourceCulture);
            }
        }
        
        public static string SaveUnsavedChanges {
            get {
                return ResourceManager.GetString("SaveUnsavedChanges", resourceCulture);
            }
        }
        
        public static string SavedChangeSuccess {
            get {
                return ResourceManager.GetString("SavedChangeSuccess", resourceCulture);
            }
        }
        
        public static string SavedTemplate {
            get {
                return ResourceManager.GetString("SavedTemplate", resourceCulture);
            }
        }
        
        public static string ScheduleSummary {
            get {
                return ResourceManager.GetString("ScheduleSummary", resourceCulture);
            }
        }
        
        public static string ScheduleSummaryShort {
            get {
                return ResourceManager.GetString("ScheduleSummaryShort", resourceCulture);
            }
        }
        
        public static string SchemeLoadingComplete {
            get {
                return ResourceManager.GetString("SchemeLoadingComplete", resourceCulture);
            }
        }
        
        public static string ScreenedOutTerminateAction {
            get {
                return ResourceManager.GetString("ScreenedOutTerminateAction", resourceCulture);
            }
        }
        
        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        public static string SelectExistingTemplate {
            get {
                return ResourceManager.GetString("SelectExistingTemplate", resourceCulture);
            }
        }
        
        public static string SelectFileForImport {
            get {
                return ResourceManager.GetString("SelectFileForImport", resourceCulture);
            }
        }
        
        public static string SendAllEmailsAtOnce {
            get {
                return ResourceManager.GetString("SendAllEmailsAtOnce", resourceCulture);
            }
        }
        
        public static string SendAllSMSAtOnce {
            get {
                return ResourceManager.GetString("SendAllSMSAtOnce", resourceCulture);
            }
        }
        
        public static string SendEmailsInBatches {
            get {
                return ResourceManager.GetString("SendEmailsInBatches", resourceCulture);
            }
        }
        
        public static string SendSMSInBatches {
            get {
                return ResourceManager.GetString("SendSMSInBatches", resourceCulture);
            }
        }
        
        public static string SpiritedAway {
            get {
                return ResourceManager.GetString("SpiritedAway", resourceCulture);
            }
        }
        
        public static string StartBlock {
            get {
                return ResourceManager.GetString("StartBlock", resourceCulture);
            }
        }
        
        public static string StartQuestion {
            get {
                return ResourceManager.GetString("StartQuestion", resourceCulture);
            }
        }
        
        public static string StopWords {
            get {
                return ResourceManager.GetString("StopWords", resourceCulture);
            }
        }
        
        public static string StopwordLibrary {
            get {
                return ResourceManager.GetString("StopwordLibrary", resourceCulture);
            }
        }
        
        public static string StratumOutdated {
            get {
                return ResourceManager.GetString("StratumOutdated", resourceCulture);
            }
        }
        
        public static string SuccessQuestionnaireImportation {
            get {
                return ResourceManager.GetString("SuccessQuestionnaireImportation", resourceCulture);
            }
        }
        
        public static string SuccessTemplateCreation {
            get {
                return ResourceManager.GetString("SuccessTemplateCreation", resourceCulture);
            }
        }
        
        public static string SuccessTranslateMessages {
            get {
                return ResourceManager.GetString("SuccessTranslateMessages", resourceCulture);
            }
        }
        
        public static string SuccessTranslateQuestions {
            get {
                return ResourceManager.GetString("SuccessTranslateQuestions", resourceCulture);
            }
        }
        
        public static string SurveyAccess {
            get {
                return ResourceManager.GetString("SurveyAccess", resourceCulture);
            }
        }
        
        public static string SurveyExpiration {
            get {
                return ResourceManager.GetString("SurveyExpiration", resourceCulture);
            }
        }
        
        public static string SurveyIsCompleted {
            get {
                return ResourceManager.GetString("SurveyIsCompleted", resourceCulture);
            }
        }
        
        public static string SurveyLanguages {
            get {
                return ResourceManager.GetString("SurveyLanguages", resourceCulture);
            }
        }
        
        public static string SurveyLastActivatedOn {
            get {
                return ResourceManager.GetString("SurveyLastActivatedOn", resourceCulture);
            }
        }
        
        public static string SurveyLastStoppedOn {
            get {
                return ResourceManager.GetString("SurveyLastStoppedOn", resourceCulture);
            }
        }
        
        public static string SurveyNotActivated {
            get {
                return ResourceManager.GetString("SurveyNotActivated", resourceCulture);
            }
        }
        
        public static string SurveyPassword {
            get {
                return ResourceManager.GetString("SurveyPassword", resourceCulture);
            }
        }
        
        public static string SurveyReaccessAction {
            get {
                return ResourceManager.GetString("SurveyReaccessAction", resourceCulture);
            }
        }
        
        public static string TaskScheduleOverrideWindowsChanges {
            get {
                return ResourceManager.GetString("TaskScheduleOverrideWindowsChanges", resourceCulture);
            }
        }
        
        public static string TaskScheduleSyncTooltip {
            get {
                return ResourceManager.GetString("TaskScheduleSyncTooltip", resourceCulture);
            }
        }
        
        public static string TaskScheduleSynchronizeWithWindows {
            get {
                return ResourceManager.GetString("TaskScheduleSynchronizeWithWindows", resourceCulture);
            }
        }
        
        public static string TaskServiceStopped {
            get {
                return ResourceManager.GetString("TaskServiceStopped", resourceCulture);
            }
        }
        
        public static string TerminateAction {
            get {
                return ResourceManager.GetString("TerminateAction", resourceCulture);
            }
        }
        
        public static string TextAnalysis_TopicBatchNoTopics {
            get {
                return ResourceManager.GetString("TextAnalysis_TopicBatchNoTopics", resourceCulture);
            }
        }
        
        public static string TextAnalysis_TopicBatchUpdateError {
            get {
                return ResourceManager.GetString("TextAnalysis_TopicBatchUpdateError", resourceCulture);
            }
        }
        
        public static string TextAnalysis_TopicBatchUpdateInProgress {
            get {
                return ResourceManager.GetString("TextAnalysis_TopicBatchUpdateInProgress", resourceCulture);
            }
        }
        
        public static string TextHighlighterExportExcelConfirmationMsg {
            get {
                return ResourceManager.GetString("TextHighlighterExportExcelConfirmationMsg", resourceCulture);
            }
        }
        
        public static string TimesNewRoman {
            get {
                return ResourceManager.GetString("TimesNewRoman", resourceCulture);
            }
        }
        
        public static string ToDateSelectionAlert {
            get {
                return ResourceManager.GetString("ToDateSelectionAlert", resourceCulture);
            }
        }
        
        public static string TwilioDefaultMessage {
            get {
                return ResourceManager.GetString("TwilioDefaultMessage", resourceCulture);
            }
        }
        
        public static string TwilioHelpMessage {
            get {
                return ResourceManager.GetString("TwilioHelpMessage", resourceCulture);
            }
        }
        
        public static string TwilioStartMessage {
            get {
                return ResourceManager.GetString("TwilioStartMessage", resourceCulture);
            }
        }
        
        public static string TwilioStopMessage {
            get {
                return ResourceManager.GetString("TwilioStopMessage", resourceCulture);
            }
        }
        
        public static string UnableToAutoTranslate {
            get {
                return ResourceManager.GetString("UnableToAutoTranslate", resourceCulture);
            }
        }
        
        public static string UnflagCompletedConfirmation {
            get {
                return ResourceManager.GetString("UnflagCompletedConfirmation", resourceCulture);
            }
        }
        
        public static string UnsavedChanges {
            get {
                return ResourceManager.GetString("UnsavedChanges", resourceCulture);
            }
        }
        
        public static string UnsavedFindAndReplaceChanges {
            get {
                return ResourceManager.GetString("UnsavedFindAndReplaceChanges", resourceCulture);
            }
        }
        
        public static string UnsubscribeEmail {
            get {
                return ResourceManager.GetString("UnsubscribeEmail", resourceCulture);
            }
        }
        
        public static string UnsubscribeEmailConfirm {
            get {
                return ResourceManager.GetString("UnsubscribeEmailConfirm", resourceCulture);
            }
        }
        
        public static string UnsubscribePhone {
            get {
                return ResourceManager.GetString("UnsubscribePhone", resourceCulture);
            }
        }
        
        public static string UnsubscribePhoneConfirm {
            get {
                return ResourceManager.GetString("UnsubscribePhoneConfirm", resourceCulture);
            }
        }
        
        public static string UpdateDashboard {
            get {
                return ResourceManager.GetString("UpdateDashboard", resourceCulture);
            }
        }
        
        public static string UpdateDashboardDescription {
            get {
                return ResourceManager.GetString("UpdateDashboardDescription", resourceCulture);
            }
        }
        
        public static string UpdateDashboardNoDataAlert {
            get {
                return ResourceManager.GetString("UpdateDashboardNoDataAlert", resourceCulture);
            }
        }
        
        public static string UpdateDashboardNoResponses {
            get {
                return ResourceManager.GetString("UpdateDashboardNoResponses", resourceCulture);
            }
        }
        
        public static string UpdatePanelistSuccessMessage {
            get {
                return ResourceManager.GetString("UpdatePanelistSuccessMessage", resourceCulture);
            }
        }
        
        public static string UpdatedResponsesMessage {
            get {
                return ResourceManager.GetString("UpdatedResponsesMessage", resourceCulture);
            }
        }
        
        public static string UploadCasesTask {
            get {
                return ResourceManager.GetString("UploadCasesTask", resourceCulture);
            }
        }
        
        public static string UploadCasesToA4SConfirmation {
            get {
                return ResourceManager.GetString("UploadCasesToA4SConfirmation", resourceCulture);
            }
        }
        
        public static string UseSampleProvider {
            get {
                return ResourceManager.GetString("UseSampleProvider", resourceCulture);
            }
        }
        
        public static string UserGroupCreated {
            get {
                return ResourceManager.GetString("UserGroupCreated", resourceCulture);
            }
        }
        
        public static string ValidPeriod {
            get {
                return ResourceManager.GetString("ValidPeriod", resourceCulture);
            }
        }
        
        public static string ValidateDNCSamplesSuccess {
            get {
                return ResourceManager.GetString("ValidateDNCSamplesSuccess", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string ViewEmailInvitationFor {
            get {
                return ResourceManager.GetString("ViewEmailInvitationFor", resourceCulture);
            }
        }
        
        public static string ViewErrorDetails {
            get {
                return ResourceManager.GetString("ViewErrorDetails", resourceCulture);
            }
        }
        
        public static string ViewSMSDistributionFor {
            get {
                return ResourceManager.GetString("ViewSMSDistributionFor", resourceCulture);
            }
        }
        
        public static string WordCloudSettings {
            get {
                return ResourceManager.GetString("WordCloudSettings", resourceCulture);
            }
        }
        
        public static string WordCountLimit {
            get {
                return ResourceManager.GetString("WordCountLimit", resourceCulture);
            }
        }
        
        public static string WordSettings {
            get {
                return ResourceManager.GetString("WordSettings", resourceCulture);
            }
        }
        
        public static string ImportedItems {
            get {
                return ResourceManager.GetString("ImportedItems", resourceCulture);
            }
        }
        
        public static string DashboardNoResponseUpdateStatus {
            get {
                return ResourceManager.GetString("DashboardNoResponseUpdateStatus", resourceCulture);
            }
        }
    }
}
