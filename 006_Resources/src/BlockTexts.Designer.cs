namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Resource class that the code reads and whose generated file was not in the first commit: one entry for each name read.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BlockTexts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal BlockTexts() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.BlockTexts.BlockTexts", typeof(BlockTexts).Assembly);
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
        
        public static string ActivateAllPanelists {
            get {
                return ResourceManager.GetString("ActivateAllPanelists", resourceCulture);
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
        
        public static string AffectQuotas {
            get {
                return ResourceManager.GetString("AffectQuotas", resourceCulture);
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
        
        public static string ApplyQuestionnaireChanges {
            get {
                return ResourceManager.GetString("ApplyQuestionnaireChanges", resourceCulture);
            }
        }
        
        public static string AutoTranslateMessages {
            get {
                return ResourceManager.GetString("AutoTranslateMessages", resourceCulture);
            }
        }
        
        public static string AutoTranslateSurvey {
            get {
                return ResourceManager.GetString("AutoTranslateSurvey", resourceCulture);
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
        
        public static string CancelLastWave {
            get {
                return ResourceManager.GetString("CancelLastWave", resourceCulture);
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
        
        public static string ConfirmAbortSimulation {
            get {
                return ResourceManager.GetString("ConfirmAbortSimulation", resourceCulture);
            }
        }
        
        public static string CopyCallbackRulesFrom {
            get {
                return ResourceManager.GetString("CopyCallbackRulesFrom", resourceCulture);
            }
        }
        
        public static string DNCRespondents {
            get {
                return ResourceManager.GetString("DNCRespondents", resourceCulture);
            }
        }
        
        public static string DeactivateAllPanelists {
            get {
                return ResourceManager.GetString("DeactivateAllPanelists", resourceCulture);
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
        
        public static string DefaultOutgoingMailConfirmation {
            get {
                return ResourceManager.GetString("DefaultOutgoingMailConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAllCases {
            get {
                return ResourceManager.GetString("DeleteAllCases", resourceCulture);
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
        
        public static string DeleteContacts {
            get {
                return ResourceManager.GetString("DeleteContacts", resourceCulture);
            }
        }
        
        public static string DeleteContext {
            get {
                return ResourceManager.GetString("DeleteContext", resourceCulture);
            }
        }
        
        public static string DeleteCustomProperties {
            get {
                return ResourceManager.GetString("DeleteCustomProperties", resourceCulture);
            }
        }
        
        public static string DeleteDashboardCustomFilterMsgFirstHalf {
            get {
                return ResourceManager.GetString("DeleteDashboardCustomFilterMsgFirstHalf", resourceCulture);
            }
        }
        
        public static string DeleteDashboardCustomFilterMsgSecondHalf {
            get {
                return ResourceManager.GetString("DeleteDashboardCustomFilterMsgSecondHalf", resourceCulture);
            }
        }
        
        public static string DeleteDistribution {
            get {
                return ResourceManager.GetString("DeleteDistribution", resourceCulture);
            }
        }
        
        public static string DeleteDistributionLists {
            get {
                return ResourceManager.GetString("DeleteDistributionLists", resourceCulture);
            }
        }
        
        public static string DeleteEmail {
            get {
                return ResourceManager.GetString("DeleteEmail", resourceCulture);
            }
        }
        
        public static string DeleteFilter {
            get {
                return ResourceManager.GetString("DeleteFilter", resourceCulture);
            }
        }
        
        public static string DeleteFilteredCases {
            get {
                return ResourceManager.GetString("DeleteFilteredCases", resourceCulture);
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
        
        public static string DeleteStrata {
            get {
                return ResourceManager.GetString("DeleteStrata", resourceCulture);
            }
        }
        
        public static string DeleteTaskWarning {
            get {
                return ResourceManager.GetString("DeleteTaskWarning", resourceCulture);
            }
        }
        
        public static string ExecuteTaskScheduler {
            get {
                return ResourceManager.GetString("ExecuteTaskScheduler", resourceCulture);
            }
        }
        
        public static string ImportFile {
            get {
                return ResourceManager.GetString("ImportFile", resourceCulture);
            }
        }
        
        public static string ImportLookAndFeelInstructions {
            get {
                return ResourceManager.GetString("ImportLookAndFeelInstructions", resourceCulture);
            }
        }
        
        public static string ImportPanelistInstructions {
            get {
                return ResourceManager.GetString("ImportPanelistInstructions", resourceCulture);
            }
        }
        
        public static string ImportQuestionnaireInstructions {
            get {
                return ResourceManager.GetString("ImportQuestionnaireInstructions", resourceCulture);
            }
        }
        
        public static string ImportTranslationInstructions {
            get {
                return ResourceManager.GetString("ImportTranslationInstructions", resourceCulture);
            }
        }
        
        public static string MfaCodeEmailBody {
            get {
                return ResourceManager.GetString("MfaCodeEmailBody", resourceCulture);
            }
        }
        
        public static string MfaLabel {
            get {
                return ResourceManager.GetString("MfaLabel", resourceCulture);
            }
        }
        
        public static string NbrOfRecordAssigned {
            get {
                return ResourceManager.GetString("NbrOfRecordAssigned", resourceCulture);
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
        
        public static string OverwriteScheme {
            get {
                return ResourceManager.GetString("OverwriteScheme", resourceCulture);
            }
        }
        
        public static string PINMaskHelp {
            get {
                return ResourceManager.GetString("PINMaskHelp", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveyFolder {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveyFolder", resourceCulture);
            }
        }
        
        public static string PermanentlyDeleteSurveys {
            get {
                return ResourceManager.GetString("PermanentlyDeleteSurveys", resourceCulture);
            }
        }
        
        public static string PortalEmailInvitationBody {
            get {
                return ResourceManager.GetString("PortalEmailInvitationBody", resourceCulture);
            }
        }
        
        public static string PortalEmailInvitationConfirmation {
            get {
                return ResourceManager.GetString("PortalEmailInvitationConfirmation", resourceCulture);
            }
        }
        
        public static string PortalEmailInvitationSubject {
            get {
                return ResourceManager.GetString("PortalEmailInvitationSubject", resourceCulture);
            }
        }
        
        public static string QuestionRenameContainsMultiVariables {
            get {
                return ResourceManager.GetString("QuestionRenameContainsMultiVariables", resourceCulture);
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
        
        public static string ReindexQuotas {
            get {
                return ResourceManager.GetString("ReindexQuotas", resourceCulture);
            }
        }
        
        public static string RejectQuestionnaireChanges {
            get {
                return ResourceManager.GetString("RejectQuestionnaireChanges", resourceCulture);
            }
        }
        
        public static string RemoveGroupsFromRole {
            get {
                return ResourceManager.GetString("RemoveGroupsFromRole", resourceCulture);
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
        
        public static string RespondentStatus {
            get {
                return ResourceManager.GetString("RespondentStatus", resourceCulture);
            }
        }
        
        public static string RestoreSurveyFolder {
            get {
                return ResourceManager.GetString("RestoreSurveyFolder", resourceCulture);
            }
        }
        
        public static string RestoreSurveys {
            get {
                return ResourceManager.GetString("RestoreSurveys", resourceCulture);
            }
        }
        
        public static string SendConfirmationLinkSuccessMessageForPanelists {
            get {
                return ResourceManager.GetString("SendConfirmationLinkSuccessMessageForPanelists", resourceCulture);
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
        
        public static string SurveyNotActivated {
            get {
                return ResourceManager.GetString("SurveyNotActivated", resourceCulture);
            }
        }
        
        public static string SurveyNotActivatedAnalyze {
            get {
                return ResourceManager.GetString("SurveyNotActivatedAnalyze", resourceCulture);
            }
        }
        
        public static string SyncTaskScheduler {
            get {
                return ResourceManager.GetString("SyncTaskScheduler", resourceCulture);
            }
        }
        
        public static string TestFilterMessage {
            get {
                return ResourceManager.GetString("TestFilterMessage", resourceCulture);
            }
        }
        
        public static string TimeoutWarningPopUp {
            get {
                return ResourceManager.GetString("TimeoutWarningPopUp", resourceCulture);
            }
        }
        
        public static string TranslationDesync {
            get {
                return ResourceManager.GetString("TranslationDesync", resourceCulture);
            }
        }
        
        public static string UndiscardPendingChanges {
            get {
                return ResourceManager.GetString("UndiscardPendingChanges", resourceCulture);
            }
        }
        
        public static string UnflagCompleted {
            get {
                return ResourceManager.GetString("UnflagCompleted", resourceCulture);
            }
        }
        
        public static string UnsavedChangesForLogic {
            get {
                return ResourceManager.GetString("UnsavedChangesForLogic", resourceCulture);
            }
        }
        
        public static string UnsavedChangesQuestionnaire {
            get {
                return ResourceManager.GetString("UnsavedChangesQuestionnaire", resourceCulture);
            }
        }
        
        public static string UpdateExistingPanelistInstructions {
            get {
                return ResourceManager.GetString("UpdateExistingPanelistInstructions", resourceCulture);
            }
        }
        
        public static string UploadCasesToA4S {
            get {
                return ResourceManager.GetString("UploadCasesToA4S", resourceCulture);
            }
        }
        
        public static string UseListUnsubscribeHeaderInfo {
            get {
                return ResourceManager.GetString("UseListUnsubscribeHeaderInfo", resourceCulture);
            }
        }
        
        public static string ValidateDNC {
            get {
                return ResourceManager.GetString("ValidateDNC", resourceCulture);
            }
        }
    }
}
