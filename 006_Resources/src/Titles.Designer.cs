namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Resource class that the code reads and whose generated file was not in the first commit: one entry for each name read.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Titles {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Titles() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.Titles.Titles", typeof(Titles).Assembly);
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
        
        public static string AbortTasks {
            get {
                return ResourceManager.GetString("AbortTasks", resourceCulture);
            }
        }
        
        public static string AccessAdvancedAnalytics {
            get {
                return ResourceManager.GetString("AccessAdvancedAnalytics", resourceCulture);
            }
        }
        
        public static string AccessSurvey {
            get {
                return ResourceManager.GetString("AccessSurvey", resourceCulture);
            }
        }
        
        public static string ActivateAllPanelists {
            get {
                return ResourceManager.GetString("ActivateAllPanelists", resourceCulture);
            }
        }
        
        public static string ActivateCases {
            get {
                return ResourceManager.GetString("ActivateCases", resourceCulture);
            }
        }
        
        public static string ActivateFilteredPanelists {
            get {
                return ResourceManager.GetString("ActivateFilteredPanelists", resourceCulture);
            }
        }
        
        public static string ActivateFolder {
            get {
                return ResourceManager.GetString("ActivateFolder", resourceCulture);
            }
        }
        
        public static string ActivateQuestionnaire {
            get {
                return ResourceManager.GetString("ActivateQuestionnaire", resourceCulture);
            }
        }
        
        public static string ActivateRespondents {
            get {
                return ResourceManager.GetString("ActivateRespondents", resourceCulture);
            }
        }
        
        public static string ActivateSelectedPanelists {
            get {
                return ResourceManager.GetString("ActivateSelectedPanelists", resourceCulture);
            }
        }
        
        public static string AddCustomExport {
            get {
                return ResourceManager.GetString("AddCustomExport", resourceCulture);
            }
        }
        
        public static string AddEmailTemplate {
            get {
                return ResourceManager.GetString("AddEmailTemplate", resourceCulture);
            }
        }
        
        public static string AddMention {
            get {
                return ResourceManager.GetString("AddMention", resourceCulture);
            }
        }
        
        public static string AddRow {
            get {
                return ResourceManager.GetString("AddRow", resourceCulture);
            }
        }
        
        public static string AddSurveyTemplate {
            get {
                return ResourceManager.GetString("AddSurveyTemplate", resourceCulture);
            }
        }
        
        public static string AddUserGroup {
            get {
                return ResourceManager.GetString("AddUserGroup", resourceCulture);
            }
        }
        
        public static string AdditionalOptions {
            get {
                return ResourceManager.GetString("AdditionalOptions", resourceCulture);
            }
        }
        
        public static string AdvancedAnalytics {
            get {
                return ResourceManager.GetString("AdvancedAnalytics", resourceCulture);
            }
        }
        
        public static string AdvancedSettings {
            get {
                return ResourceManager.GetString("AdvancedSettings", resourceCulture);
            }
        }
        
        public static string Analyze {
            get {
                return ResourceManager.GetString("Analyze", resourceCulture);
            }
        }
        
        public static string AnonymizeAllPanelists {
            get {
                return ResourceManager.GetString("AnonymizeAllPanelists", resourceCulture);
            }
        }
        
        public static string AnonymizeFilteredPanelists {
            get {
                return ResourceManager.GetString("AnonymizeFilteredPanelists", resourceCulture);
            }
        }
        
        public static string AnonymizeRespondents {
            get {
                return ResourceManager.GetString("AnonymizeRespondents", resourceCulture);
            }
        }
        
        public static string AnonymizeSelectedPanelists {
            get {
                return ResourceManager.GetString("AnonymizeSelectedPanelists", resourceCulture);
            }
        }
        
        public static string Appearance {
            get {
                return ResourceManager.GetString("Appearance", resourceCulture);
            }
        }
        
        public static string ApplyChanges {
            get {
                return ResourceManager.GetString("ApplyChanges", resourceCulture);
            }
        }
        
        public static string AutoAdvance {
            get {
                return ResourceManager.GetString("AutoAdvance", resourceCulture);
            }
        }
        
        public static string AutoTranslate {
            get {
                return ResourceManager.GetString("AutoTranslate", resourceCulture);
            }
        }
        
        public static string BlocksCount {
            get {
                return ResourceManager.GetString("BlocksCount", resourceCulture);
            }
        }
        
        public static string BringBackToServer {
            get {
                return ResourceManager.GetString("BringBackToServer", resourceCulture);
            }
        }
        
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        public static string CallBackAssignmentSelection {
            get {
                return ResourceManager.GetString("CallBackAssignmentSelection", resourceCulture);
            }
        }
        
        public static string CallBackAssignmentSelectionAll {
            get {
                return ResourceManager.GetString("CallBackAssignmentSelectionAll", resourceCulture);
            }
        }
        
        public static string CallBackAssignmentSelectionSelected {
            get {
                return ResourceManager.GetString("CallBackAssignmentSelectionSelected", resourceCulture);
            }
        }
        
        public static string CancelLastWave {
            get {
                return ResourceManager.GetString("CancelLastWave", resourceCulture);
            }
        }
        
        public static string CaseAssignmentRules {
            get {
                return ResourceManager.GetString("CaseAssignmentRules", resourceCulture);
            }
        }
        
        public static string CaseListings {
            get {
                return ResourceManager.GetString("CaseListings", resourceCulture);
            }
        }
        
        public static string ChangeQuestionMultiToSingle {
            get {
                return ResourceManager.GetString("ChangeQuestionMultiToSingle", resourceCulture);
            }
        }
        
        public static string ClearCAPIRespondentSynchronizationHistory {
            get {
                return ResourceManager.GetString("ClearCAPIRespondentSynchronizationHistory", resourceCulture);
            }
        }
        
        public static string ClearLogs {
            get {
                return ResourceManager.GetString("ClearLogs", resourceCulture);
            }
        }
        
        public static string ClearResponse {
            get {
                return ResourceManager.GetString("ClearResponse", resourceCulture);
            }
        }
        
        public static string Clients {
            get {
                return ResourceManager.GetString("Clients", resourceCulture);
            }
        }
        
        public static string CompletedSurveyTermination {
            get {
                return ResourceManager.GetString("CompletedSurveyTermination", resourceCulture);
            }
        }
        
        public static string ConfirmAbortSimulation {
            get {
                return ResourceManager.GetString("ConfirmAbortSimulation", resourceCulture);
            }
        }
        
        public static string ConfirmCommitImportation {
            get {
                return ResourceManager.GetString("ConfirmCommitImportation", resourceCulture);
            }
        }
        
        public static string ConfirmCommitImportationTitle {
            get {
                return ResourceManager.GetString("ConfirmCommitImportationTitle", resourceCulture);
            }
        }
        
        public static string ConfirmDeletePanelistImport {
            get {
                return ResourceManager.GetString("ConfirmDeletePanelistImport", resourceCulture);
            }
        }
        
        public static string ConfirmUpdatePanelistsResolutionTitle {
            get {
                return ResourceManager.GetString("ConfirmUpdatePanelistsResolutionTitle", resourceCulture);
            }
        }
        
        public static string CopyCallbackRulesFrom {
            get {
                return ResourceManager.GetString("CopyCallbackRulesFrom", resourceCulture);
            }
        }
        
        public static string CopySelectedQuestion {
            get {
                return ResourceManager.GetString("CopySelectedQuestion", resourceCulture);
            }
        }
        
        public static string CopySelectedQuestions {
            get {
                return ResourceManager.GetString("CopySelectedQuestions", resourceCulture);
            }
        }
        
        public static string DailyTracking {
            get {
                return ResourceManager.GetString("DailyTracking", resourceCulture);
            }
        }
        
        public static string DeactivateAllPanelists {
            get {
                return ResourceManager.GetString("DeactivateAllPanelists", resourceCulture);
            }
        }
        
        public static string DeactivateCases {
            get {
                return ResourceManager.GetString("DeactivateCases", resourceCulture);
            }
        }
        
        public static string DeactivateFilteredPanelists {
            get {
                return ResourceManager.GetString("DeactivateFilteredPanelists", resourceCulture);
            }
        }
        
        public static string DeactivateRespondents {
            get {
                return ResourceManager.GetString("DeactivateRespondents", resourceCulture);
            }
        }
        
        public static string DeactivateSelectedPanelists {
            get {
                return ResourceManager.GetString("DeactivateSelectedPanelists", resourceCulture);
            }
        }
        
        public static string DefaultSurveyTermination {
            get {
                return ResourceManager.GetString("DefaultSurveyTermination", resourceCulture);
            }
        }
        
        public static string DeleteAction {
            get {
                return ResourceManager.GetString("DeleteAction", resourceCulture);
            }
        }
        
        public static string DeleteAllFiles {
            get {
                return ResourceManager.GetString("DeleteAllFiles", resourceCulture);
            }
        }
        
        public static string DeleteAllPanelists {
            get {
                return ResourceManager.GetString("DeleteAllPanelists", resourceCulture);
            }
        }
        
        public static string DeleteAllStrata {
            get {
                return ResourceManager.GetString("DeleteAllStrata", resourceCulture);
            }
        }
        
        public static string DeleteBlock {
            get {
                return ResourceManager.GetString("DeleteBlock", resourceCulture);
            }
        }
        
        public static string DeleteCaseFilter {
            get {
                return ResourceManager.GetString("DeleteCaseFilter", resourceCulture);
            }
        }
        
        public static string DeleteCases {
            get {
                return ResourceManager.GetString("DeleteCases", resourceCulture);
            }
        }
        
        public static string DeleteCategory {
            get {
                return ResourceManager.GetString("DeleteCategory", resourceCulture);
            }
        }
        
        public static string DeleteChoices {
            get {
                return ResourceManager.GetString("DeleteChoices", resourceCulture);
            }
        }
        
        public static string DeleteClient {
            get {
                return ResourceManager.GetString("DeleteClient", resourceCulture);
            }
        }
        
        public static string DeleteContact {
            get {
                return ResourceManager.GetString("DeleteContact", resourceCulture);
            }
        }
        
        public static string DeleteCustomProperties {
            get {
                return ResourceManager.GetString("DeleteCustomProperties", resourceCulture);
            }
        }
        
        public static string DeleteDashboardFilter {
            get {
                return ResourceManager.GetString("DeleteDashboardFilter", resourceCulture);
            }
        }
        
        public static string DeleteDistribution {
            get {
                return ResourceManager.GetString("DeleteDistribution", resourceCulture);
            }
        }
        
        public static string DeleteDistributionList {
            get {
                return ResourceManager.GetString("DeleteDistributionList", resourceCulture);
            }
        }
        
        public static string DeleteEmail {
            get {
                return ResourceManager.GetString("DeleteEmail", resourceCulture);
            }
        }
        
        public static string DeleteFile {
            get {
                return ResourceManager.GetString("DeleteFile", resourceCulture);
            }
        }
        
        public static string DeleteFilteredPanelists {
            get {
                return ResourceManager.GetString("DeleteFilteredPanelists", resourceCulture);
            }
        }
        
        public static string DeleteImage {
            get {
                return ResourceManager.GetString("DeleteImage", resourceCulture);
            }
        }
        
        public static string DeleteIncomingMailConfig {
            get {
                return ResourceManager.GetString("DeleteIncomingMailConfig", resourceCulture);
            }
        }
        
        public static string DeleteItems {
            get {
                return ResourceManager.GetString("DeleteItems", resourceCulture);
            }
        }
        
        public static string DeleteLookupTable {
            get {
                return ResourceManager.GetString("DeleteLookupTable", resourceCulture);
            }
        }
        
        public static string DeleteNotifications {
            get {
                return ResourceManager.GetString("DeleteNotifications", resourceCulture);
            }
        }
        
        public static string DeleteOutgoingMailConfig {
            get {
                return ResourceManager.GetString("DeleteOutgoingMailConfig", resourceCulture);
            }
        }
        
        public static string DeleteOutgoingSMSConfig {
            get {
                return ResourceManager.GetString("DeleteOutgoingSMSConfig", resourceCulture);
            }
        }
        
        public static string DeletePageBreak {
            get {
                return ResourceManager.GetString("DeletePageBreak", resourceCulture);
            }
        }
        
        public static string DeleteQuestion {
            get {
                return ResourceManager.GetString("DeleteQuestion", resourceCulture);
            }
        }
        
        public static string DeleteQuestionnaireFolder {
            get {
                return ResourceManager.GetString("DeleteQuestionnaireFolder", resourceCulture);
            }
        }
        
        public static string DeleteRole {
            get {
                return ResourceManager.GetString("DeleteRole", resourceCulture);
            }
        }
        
        public static string DeleteSample {
            get {
                return ResourceManager.GetString("DeleteSample", resourceCulture);
            }
        }
        
        public static string DeleteScheme {
            get {
                return ResourceManager.GetString("DeleteScheme", resourceCulture);
            }
        }
        
        public static string DeleteSelectedPanelists {
            get {
                return ResourceManager.GetString("DeleteSelectedPanelists", resourceCulture);
            }
        }
        
        public static string DeleteSkipLogic {
            get {
                return ResourceManager.GetString("DeleteSkipLogic", resourceCulture);
            }
        }
        
        public static string DeleteStrata {
            get {
                return ResourceManager.GetString("DeleteStrata", resourceCulture);
            }
        }
        
        public static string DeleteStyle {
            get {
                return ResourceManager.GetString("DeleteStyle", resourceCulture);
            }
        }
        
        public static string DeleteTitle {
            get {
                return ResourceManager.GetString("DeleteTitle", resourceCulture);
            }
        }
        
        public static string DeleteTitles {
            get {
                return ResourceManager.GetString("DeleteTitles", resourceCulture);
            }
        }
        
        public static string DetailedAnswers {
            get {
                return ResourceManager.GetString("DetailedAnswers", resourceCulture);
            }
        }
        
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }
        
        public static string DisplaySettings {
            get {
                return ResourceManager.GetString("DisplaySettings", resourceCulture);
            }
        }
        
        public static string Distribute {
            get {
                return ResourceManager.GetString("Distribute", resourceCulture);
            }
        }
        
        public static string DistributionHistory {
            get {
                return ResourceManager.GetString("DistributionHistory", resourceCulture);
            }
        }
        
        public static string DropOutsAnalysis {
            get {
                return ResourceManager.GetString("DropOutsAnalysis", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditBlock {
            get {
                return ResourceManager.GetString("EditBlock", resourceCulture);
            }
        }
        
        public static string EditClient {
            get {
                return ResourceManager.GetString("EditClient", resourceCulture);
            }
        }
        
        public static string EditCustomExport {
            get {
                return ResourceManager.GetString("EditCustomExport", resourceCulture);
            }
        }
        
        public static string EditDetails {
            get {
                return ResourceManager.GetString("EditDetails", resourceCulture);
            }
        }
        
        public static string EditFile {
            get {
                return ResourceManager.GetString("EditFile", resourceCulture);
            }
        }
        
        public static string EditRoles {
            get {
                return ResourceManager.GetString("EditRoles", resourceCulture);
            }
        }
        
        public static string EditUserGroup {
            get {
                return ResourceManager.GetString("EditUserGroup", resourceCulture);
            }
        }
        
        public static string EditingEmailTemplate {
            get {
                return ResourceManager.GetString("EditingEmailTemplate", resourceCulture);
            }
        }
        
        public static string EditingSurveyTemplate {
            get {
                return ResourceManager.GetString("EditingSurveyTemplate", resourceCulture);
            }
        }
        
        public static string EmailDistributionStatus {
            get {
                return ResourceManager.GetString("EmailDistributionStatus", resourceCulture);
            }
        }
        
        public static string EmailSentFilterDay {
            get {
                return ResourceManager.GetString("EmailSentFilterDay", resourceCulture);
            }
        }
        
        public static string EmailSentFilterHour {
            get {
                return ResourceManager.GetString("EmailSentFilterHour", resourceCulture);
            }
        }
        
        public static string ErrorDetails {
            get {
                return ResourceManager.GetString("ErrorDetails", resourceCulture);
            }
        }
        
        public static string ExecuteSampleMode {
            get {
                return ResourceManager.GetString("ExecuteSampleMode", resourceCulture);
            }
        }
        
        public static string ExecuteTaskScheduler {
            get {
                return ResourceManager.GetString("ExecuteTaskScheduler", resourceCulture);
            }
        }
        
        public static string ExportAllSurveys {
            get {
                return ResourceManager.GetString("ExportAllSurveys", resourceCulture);
            }
        }
        
        public static string ExportPanelists {
            get {
                return ResourceManager.GetString("ExportPanelists", resourceCulture);
            }
        }
        
        public static string ExportResponses {
            get {
                return ResourceManager.GetString("ExportResponses", resourceCulture);
            }
        }
        
        public static string ExportedFilesBrowser {
            get {
                return ResourceManager.GetString("ExportedFilesBrowser", resourceCulture);
            }
        }
        
        public static string ExtendedRules {
            get {
                return ResourceManager.GetString("ExtendedRules", resourceCulture);
            }
        }
        
        public static string FeatureAccess {
            get {
                return ResourceManager.GetString("FeatureAccess", resourceCulture);
            }
        }
        
        public static string Features {
            get {
                return ResourceManager.GetString("Features", resourceCulture);
            }
        }
        
        public static string FileDuplicate {
            get {
                return ResourceManager.GetString("FileDuplicate", resourceCulture);
            }
        }
        
        public static string FileDuplicates {
            get {
                return ResourceManager.GetString("FileDuplicates", resourceCulture);
            }
        }
        
        public static string FilesFor {
            get {
                return ResourceManager.GetString("FilesFor", resourceCulture);
            }
        }
        
        public static string FilesForCaseId {
            get {
                return ResourceManager.GetString("FilesForCaseId", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string FindAndReplaceCode {
            get {
                return ResourceManager.GetString("FindAndReplaceCode", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string ImageHeatMapDashboard {
            get {
                return ResourceManager.GetString("ImageHeatMapDashboard", resourceCulture);
            }
        }
        
        public static string ImageSelector {
            get {
                return ResourceManager.GetString("ImageSelector", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportChoices {
            get {
                return ResourceManager.GetString("ImportChoices", resourceCulture);
            }
        }
        
        public static string ImportSample {
            get {
                return ResourceManager.GetString("ImportSample", resourceCulture);
            }
        }
        
        public static string ImportTemplate {
            get {
                return ResourceManager.GetString("ImportTemplate", resourceCulture);
            }
        }
        
        public static string ImportationHistory {
            get {
                return ResourceManager.GetString("ImportationHistory", resourceCulture);
            }
        }
        
        public static string ImportationReport {
            get {
                return ResourceManager.GetString("ImportationReport", resourceCulture);
            }
        }
        
        public static string ImportedWithErrors {
            get {
                return ResourceManager.GetString("ImportedWithErrors", resourceCulture);
            }
        }
        
        public static string ImportedWithoutError {
            get {
                return ResourceManager.GetString("ImportedWithoutError", resourceCulture);
            }
        }
        
        public static string InactiveSurvey {
            get {
                return ResourceManager.GetString("InactiveSurvey", resourceCulture);
            }
        }
        
        public static string IncomingMailConfigProperties {
            get {
                return ResourceManager.GetString("IncomingMailConfigProperties", resourceCulture);
            }
        }
        
        public static string InterruptedSurveyTermination {
            get {
                return ResourceManager.GetString("InterruptedSurveyTermination", resourceCulture);
            }
        }
        
        public static string Interviewers {
            get {
                return ResourceManager.GetString("Interviewers", resourceCulture);
            }
        }
        
        public static string InterviewersCustomColumns {
            get {
                return ResourceManager.GetString("InterviewersCustomColumns", resourceCulture);
            }
        }
        
        public static string LoginPageMessageEditor {
            get {
                return ResourceManager.GetString("LoginPageMessageEditor", resourceCulture);
            }
        }
        
        public static string LookAndFeel {
            get {
                return ResourceManager.GetString("LookAndFeel", resourceCulture);
            }
        }
        
        public static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        public static string LookupTableProperties {
            get {
                return ResourceManager.GetString("LookupTableProperties", resourceCulture);
            }
        }
        
        public static string Looping {
            get {
                return ResourceManager.GetString("Looping", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string MessagesTranslation {
            get {
                return ResourceManager.GetString("MessagesTranslation", resourceCulture);
            }
        }
        
        public static string MfaCodeEmailSubject {
            get {
                return ResourceManager.GetString("MfaCodeEmailSubject", resourceCulture);
            }
        }
        
        public static string ModificationLog {
            get {
                return ResourceManager.GetString("ModificationLog", resourceCulture);
            }
        }
        
        public static string ModifyQuestionnaire {
            get {
                return ResourceManager.GetString("ModifyQuestionnaire", resourceCulture);
            }
        }
        
        public static string MoveSelectedQuestions {
            get {
                return ResourceManager.GetString("MoveSelectedQuestions", resourceCulture);
            }
        }
        
        public static string MultimediaGallery {
            get {
                return ResourceManager.GetString("MultimediaGallery", resourceCulture);
            }
        }
        
        public static string MyLibrary {
            get {
                return ResourceManager.GetString("MyLibrary", resourceCulture);
            }
        }
        
        public static string NewClient {
            get {
                return ResourceManager.GetString("NewClient", resourceCulture);
            }
        }
        
        public static string NewFile {
            get {
                return ResourceManager.GetString("NewFile", resourceCulture);
            }
        }
        
        public static string NewIncomingMailConfig {
            get {
                return ResourceManager.GetString("NewIncomingMailConfig", resourceCulture);
            }
        }
        
        public static string NewMessage {
            get {
                return ResourceManager.GetString("NewMessage", resourceCulture);
            }
        }
        
        public static string NewSystemModuleBlend {
            get {
                return ResourceManager.GetString("NewSystemModuleBlend", resourceCulture);
            }
        }
        
        public static string NewSystemModuleMonitoring {
            get {
                return ResourceManager.GetString("NewSystemModuleMonitoring", resourceCulture);
            }
        }
        
        public static string NewSystemModuleRemoteAgent {
            get {
                return ResourceManager.GetString("NewSystemModuleRemoteAgent", resourceCulture);
            }
        }
        
        public static string NewWorkflow {
            get {
                return ResourceManager.GetString("NewWorkflow", resourceCulture);
            }
        }
        
        public static string NotificationSettings {
            get {
                return ResourceManager.GetString("NotificationSettings", resourceCulture);
            }
        }
        
        public static string NpsDashboard {
            get {
                return ResourceManager.GetString("NpsDashboard", resourceCulture);
            }
        }
        
        public static string Offline {
            get {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }
        
        public static string OnlineConnections {
            get {
                return ResourceManager.GetString("OnlineConnections", resourceCulture);
            }
        }
        
        public static string OpenEndSettings {
            get {
                return ResourceManager.GetString("OpenEndSettings", resourceCulture);
            }
        }
        
        public static string Outgoing {
            get {
                return ResourceManager.GetString("Outgoing", resourceCulture);
            }
        }
        
        public static string OverrideTaskScheduler {
            get {
                return ResourceManager.GetString("OverrideTaskScheduler", resourceCulture);
            }
        }
        
        public static string OverwriteCaseFilter {
            get {
                return ResourceManager.GetString("OverwriteCaseFilter", resourceCulture);
            }
        }
        
        public static string OverwriteEmailTemplate {
            get {
                return ResourceManager.GetString("OverwriteEmailTemplate", resourceCulture);
            }
        }
        
        public static string OverwriteExistingFile {
            get {
                return ResourceManager.GetString("OverwriteExistingFile", resourceCulture);
            }
        }
        
        public static string OverwriteScheme {
            get {
                return ResourceManager.GetString("OverwriteScheme", resourceCulture);
            }
        }
        
        public static string Panel {
            get {
                return ResourceManager.GetString("Panel", resourceCulture);
            }
        }
        
        public static string PanelDuplicate {
            get {
                return ResourceManager.GetString("PanelDuplicate", resourceCulture);
            }
        }
        
        public static string PanelDuplicates {
            get {
                return ResourceManager.GetString("PanelDuplicates", resourceCulture);
            }
        }
        
        public static string PanelSetup {
            get {
                return ResourceManager.GetString("PanelSetup", resourceCulture);
            }
        }
        
        public static string PanelSurveys {
            get {
                return ResourceManager.GetString("PanelSurveys", resourceCulture);
            }
        }
        
        public static string Panelists {
            get {
                return ResourceManager.GetString("Panelists", resourceCulture);
            }
        }
        
        public static string Panels {
            get {
                return ResourceManager.GetString("Panels", resourceCulture);
            }
        }
        
        public static string ParticipationSummary {
            get {
                return ResourceManager.GetString("ParticipationSummary", resourceCulture);
            }
        }
        
        public static string PasswordResetConfirmation {
            get {
                return ResourceManager.GetString("PasswordResetConfirmation", resourceCulture);
            }
        }
        
        public static string PasswordResetRequest {
            get {
                return ResourceManager.GetString("PasswordResetRequest", resourceCulture);
            }
        }
        
        public static string PendingChanges {
            get {
                return ResourceManager.GetString("PendingChanges", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveyFolders {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveyFolders", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveys {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveys", resourceCulture);
            }
        }
        
        public static string PersonallyIdentifiableInformation {
            get {
                return ResourceManager.GetString("PersonallyIdentifiableInformation", resourceCulture);
            }
        }
        
        public static string PreviewSurvey {
            get {
                return ResourceManager.GetString("PreviewSurvey", resourceCulture);
            }
        }
        
        public static string PrintSurvey {
            get {
                return ResourceManager.GetString("PrintSurvey", resourceCulture);
            }
        }
        
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        public static string ProjectsAssignment {
            get {
                return ResourceManager.GetString("ProjectsAssignment", resourceCulture);
            }
        }
        
        public static string PropertieSystemModuleBlend {
            get {
                return ResourceManager.GetString("PropertieSystemModuleBlend", resourceCulture);
            }
        }
        
        public static string PropertieSystemModuleMonitoring {
            get {
                return ResourceManager.GetString("PropertieSystemModuleMonitoring", resourceCulture);
            }
        }
        
        public static string PropertieSystemModuleRemoteAgent {
            get {
                return ResourceManager.GetString("PropertieSystemModuleRemoteAgent", resourceCulture);
            }
        }
        
        public static string QualityControl {
            get {
                return ResourceManager.GetString("QualityControl", resourceCulture);
            }
        }
        
        public static string QuestionRename {
            get {
                return ResourceManager.GetString("QuestionRename", resourceCulture);
            }
        }
        
        public static string Questionnaire {
            get {
                return ResourceManager.GetString("Questionnaire", resourceCulture);
            }
        }
        
        public static string QuestionnaireChanges {
            get {
                return ResourceManager.GetString("QuestionnaireChanges", resourceCulture);
            }
        }
        
        public static string QuestionsCount {
            get {
                return ResourceManager.GetString("QuestionsCount", resourceCulture);
            }
        }
        
        public static string QuestionsRandomizations {
            get {
                return ResourceManager.GetString("QuestionsRandomizations", resourceCulture);
            }
        }
        
        public static string QuitButtonBehavior {
            get {
                return ResourceManager.GetString("QuitButtonBehavior", resourceCulture);
            }
        }
        
        public static string QuotaMetClosed {
            get {
                return ResourceManager.GetString("QuotaMetClosed", resourceCulture);
            }
        }
        
        public static string Quotas {
            get {
                return ResourceManager.GetString("Quotas", resourceCulture);
            }
        }
        
        public static string RandomizeBlocks {
            get {
                return ResourceManager.GetString("RandomizeBlocks", resourceCulture);
            }
        }
        
        public static string RecomputeCounters {
            get {
                return ResourceManager.GetString("RecomputeCounters", resourceCulture);
            }
        }
        
        public static string RecomputeTimeZones {
            get {
                return ResourceManager.GetString("RecomputeTimeZones", resourceCulture);
            }
        }
        
        public static string RecordedSessions {
            get {
                return ResourceManager.GetString("RecordedSessions", resourceCulture);
            }
        }
        
        public static string RecycleBin {
            get {
                return ResourceManager.GetString("RecycleBin", resourceCulture);
            }
        }
        
        public static string Reindex {
            get {
                return ResourceManager.GetString("Reindex", resourceCulture);
            }
        }
        
        public static string RejectChanges {
            get {
                return ResourceManager.GetString("RejectChanges", resourceCulture);
            }
        }
        
        public static string RemoveGroupsFromRole {
            get {
                return ResourceManager.GetString("RemoveGroupsFromRole", resourceCulture);
            }
        }
        
        public static string Reporting {
            get {
                return ResourceManager.GetString("Reporting", resourceCulture);
            }
        }
        
        public static string ResetAllDistribution {
            get {
                return ResourceManager.GetString("ResetAllDistribution", resourceCulture);
            }
        }
        
        public static string ResetAppearance {
            get {
                return ResourceManager.GetString("ResetAppearance", resourceCulture);
            }
        }
        
        public static string ResetCases {
            get {
                return ResourceManager.GetString("ResetCases", resourceCulture);
            }
        }
        
        public static string ResetProjectData {
            get {
                return ResourceManager.GetString("ResetProjectData", resourceCulture);
            }
        }
        
        public static string ResetQuestionDistribution {
            get {
                return ResourceManager.GetString("ResetQuestionDistribution", resourceCulture);
            }
        }
        
        public static string ResetRespondentLocation {
            get {
                return ResourceManager.GetString("ResetRespondentLocation", resourceCulture);
            }
        }
        
        public static string RespondentFilter {
            get {
                return ResourceManager.GetString("RespondentFilter", resourceCulture);
            }
        }
        
        public static string RespondentStatus {
            get {
                return ResourceManager.GetString("RespondentStatus", resourceCulture);
            }
        }
        
        public static string RestoreChanges {
            get {
                return ResourceManager.GetString("RestoreChanges", resourceCulture);
            }
        }
        
        public static string RestoreSurveyEdit {
            get {
                return ResourceManager.GetString("RestoreSurveyEdit", resourceCulture);
            }
        }
        
        public static string RestoreSurveyFolders {
            get {
                return ResourceManager.GetString("RestoreSurveyFolders", resourceCulture);
            }
        }
        
        public static string RestoreSurveyVersion {
            get {
                return ResourceManager.GetString("RestoreSurveyVersion", resourceCulture);
            }
        }
        
        public static string RestoreSurveys {
            get {
                return ResourceManager.GetString("RestoreSurveys", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string Rules {
            get {
                return ResourceManager.GetString("Rules", resourceCulture);
            }
        }
        
        public static string SampleAvailability {
            get {
                return ResourceManager.GetString("SampleAvailability", resourceCulture);
            }
        }
        
        public static string SampleDistribution {
            get {
                return ResourceManager.GetString("SampleDistribution", resourceCulture);
            }
        }
        
        public static string SampleProvider {
            get {
                return ResourceManager.GetString("SampleProvider", resourceCulture);
            }
        }
        
        public static string Samples {
            get {
                return ResourceManager.GetString("Samples", resourceCulture);
            }
        }
        
        public static string SaveFilter {
            get {
                return ResourceManager.GetString("SaveFilter", resourceCulture);
            }
        }
        
        public static string ScreenedOutSurveyTermination {
            get {
                return ResourceManager.GetString("ScreenedOutSurveyTermination", resourceCulture);
            }
        }
        
        public static string SelectProject {
            get {
                return ResourceManager.GetString("SelectProject", resourceCulture);
            }
        }
        
        public static string SendEmailInvitation {
            get {
                return ResourceManager.GetString("SendEmailInvitation", resourceCulture);
            }
        }
        
        public static string SentimentAnalysisDashboard {
            get {
                return ResourceManager.GetString("SentimentAnalysisDashboard", resourceCulture);
            }
        }
        
        public static string ServerStatistics {
            get {
                return ResourceManager.GetString("ServerStatistics", resourceCulture);
            }
        }
        
        public static string SmsDistributionStatus {
            get {
                return ResourceManager.GetString("SmsDistributionStatus", resourceCulture);
            }
        }
        
        public static string StartedSurveyFilterDay {
            get {
                return ResourceManager.GetString("StartedSurveyFilterDay", resourceCulture);
            }
        }
        
        public static string StartedSurveyFilterHour {
            get {
                return ResourceManager.GetString("StartedSurveyFilterHour", resourceCulture);
            }
        }
        
        public static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }
        
        public static string StopFolder {
            get {
                return ResourceManager.GetString("StopFolder", resourceCulture);
            }
        }
        
        public static string StopQuestionnaire {
            get {
                return ResourceManager.GetString("StopQuestionnaire", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string SurveyProgressionBar {
            get {
                return ResourceManager.GetString("SurveyProgressionBar", resourceCulture);
            }
        }
        
        public static string SurveyReaccess {
            get {
                return ResourceManager.GetString("SurveyReaccess", resourceCulture);
            }
        }
        
        public static string SurveySettings {
            get {
                return ResourceManager.GetString("SurveySettings", resourceCulture);
            }
        }
        
        public static string SurveySettingsAccess {
            get {
                return ResourceManager.GetString("SurveySettingsAccess", resourceCulture);
            }
        }
        
        public static string SurveyShortcuts {
            get {
                return ResourceManager.GetString("SurveyShortcuts", resourceCulture);
            }
        }
        
        public static string SurveyVersionHistory {
            get {
                return ResourceManager.GetString("SurveyVersionHistory", resourceCulture);
            }
        }
        
        public static string Surveys {
            get {
                return ResourceManager.GetString("Surveys", resourceCulture);
            }
        }
        
        public static string SyncTaskScheduler {
            get {
                return ResourceManager.GetString("SyncTaskScheduler", resourceCulture);
            }
        }
        
        public static string SynchronizePanelDataHistory {
            get {
                return ResourceManager.GetString("SynchronizePanelDataHistory", resourceCulture);
            }
        }
        
        public static string SystemDefaultOutgoingConfiguration {
            get {
                return ResourceManager.GetString("SystemDefaultOutgoingConfiguration", resourceCulture);
            }
        }
        
        public static string SystemModuleNew {
            get {
                return ResourceManager.GetString("SystemModuleNew", resourceCulture);
            }
        }
        
        public static string SystemModuleProperties {
            get {
                return ResourceManager.GetString("SystemModuleProperties", resourceCulture);
            }
        }
        
        public static string TakeSurvey {
            get {
                return ResourceManager.GetString("TakeSurvey", resourceCulture);
            }
        }
        
        public static string TerminatedSurveyFilterDay {
            get {
                return ResourceManager.GetString("TerminatedSurveyFilterDay", resourceCulture);
            }
        }
        
        public static string TerminatedSurveyFilterHour {
            get {
                return ResourceManager.GetString("TerminatedSurveyFilterHour", resourceCulture);
            }
        }
        
        public static string TestFilter {
            get {
                return ResourceManager.GetString("TestFilter", resourceCulture);
            }
        }
        
        public static string TestQuestionnaire {
            get {
                return ResourceManager.GetString("TestQuestionnaire", resourceCulture);
            }
        }
        
        public static string TestSurvey {
            get {
                return ResourceManager.GetString("TestSurvey", resourceCulture);
            }
        }
        
        public static string TextHighlighterDashboard {
            get {
                return ResourceManager.GetString("TextHighlighterDashboard", resourceCulture);
            }
        }
        
        public static string TimeoutWarningPopUp {
            get {
                return ResourceManager.GetString("TimeoutWarningPopUp", resourceCulture);
            }
        }
        
        public static string Translate {
            get {
                return ResourceManager.GetString("Translate", resourceCulture);
            }
        }
        
        public static string TranslateQuestions {
            get {
                return ResourceManager.GetString("TranslateQuestions", resourceCulture);
            }
        }
        
        public static string UnflagCompleted {
            get {
                return ResourceManager.GetString("UnflagCompleted", resourceCulture);
            }
        }
        
        public static string UnsavedChanges {
            get {
                return ResourceManager.GetString("UnsavedChanges", resourceCulture);
            }
        }
        
        public static string UserActions {
            get {
                return ResourceManager.GetString("UserActions", resourceCulture);
            }
        }
        
        public static string UserQuotas {
            get {
                return ResourceManager.GetString("UserQuotas", resourceCulture);
            }
        }
        
        public static string UserTracking {
            get {
                return ResourceManager.GetString("UserTracking", resourceCulture);
            }
        }
        
        public static string ValidateSampleDNC {
            get {
                return ResourceManager.GetString("ValidateSampleDNC", resourceCulture);
            }
        }
        
        public static string VariablesAndReferences {
            get {
                return ResourceManager.GetString("VariablesAndReferences", resourceCulture);
            }
        }
        
        public static string VideoSelector {
            get {
                return ResourceManager.GetString("VideoSelector", resourceCulture);
            }
        }
        
        public static string ViewQuestionnaire {
            get {
                return ResourceManager.GetString("ViewQuestionnaire", resourceCulture);
            }
        }
        
        public static string ViewResponsesOptions {
            get {
                return ResourceManager.GetString("ViewResponsesOptions", resourceCulture);
            }
        }
        
        public static string WebSurvey {
            get {
                return ResourceManager.GetString("WebSurvey", resourceCulture);
            }
        }
        
        public static string WorkflowProperties {
            get {
                return ResourceManager.GetString("WorkflowProperties", resourceCulture);
            }
        }
        
        public static string interviewersAssignment {
            get {
                return ResourceManager.GetString("interviewersAssignment", resourceCulture);
            }
        }
    }
}
