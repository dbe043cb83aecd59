namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The half of Labels that Labels.Designer.cs leaves out: ResourceManager, Culture and the entries the code reads.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Labels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Labels() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.Labels.Labels", typeof(Labels).Assembly);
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
        
        public static string A4SID {
            get {
                return ResourceManager.GetString("A4SID", resourceCulture);
            }
        }
        
        public static string AbnormalDisconnectionCount {
            get {
                return ResourceManager.GetString("AbnormalDisconnectionCount", resourceCulture);
            }
        }
        
        public static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }
        
        public static string AbortSimulation {
            get {
                return ResourceManager.GetString("AbortSimulation", resourceCulture);
            }
        }
        
        public static string AbortTask {
            get {
                return ResourceManager.GetString("AbortTask", resourceCulture);
            }
        }
        
        public static string Absolute {
            get {
                return ResourceManager.GetString("Absolute", resourceCulture);
            }
        }
        
        public static string AbsoluteDate {
            get {
                return ResourceManager.GetString("AbsoluteDate", resourceCulture);
            }
        }
        
        public static string Accept {
            get {
                return ResourceManager.GetString("Accept", resourceCulture);
            }
        }
        
        public static string AcceptAll {
            get {
                return ResourceManager.GetString("AcceptAll", resourceCulture);
            }
        }
        
        public static string AcceptAllAsMerge {
            get {
                return ResourceManager.GetString("AcceptAllAsMerge", resourceCulture);
            }
        }
        
        public static string AcceptAllAsNew {
            get {
                return ResourceManager.GetString("AcceptAllAsNew", resourceCulture);
            }
        }
        
        public static string AcceptAsMerge {
            get {
                return ResourceManager.GetString("AcceptAsMerge", resourceCulture);
            }
        }
        
        public static string AcceptAsNew {
            get {
                return ResourceManager.GetString("AcceptAsNew", resourceCulture);
            }
        }
        
        public static string AcceptedFileTypes {
            get {
                return ResourceManager.GetString("AcceptedFileTypes", resourceCulture);
            }
        }
        
        public static string AccessExpiration {
            get {
                return ResourceManager.GetString("AccessExpiration", resourceCulture);
            }
        }
        
        public static string AccessExpirationDate {
            get {
                return ResourceManager.GetString("AccessExpirationDate", resourceCulture);
            }
        }
        
        public static string AccessFile {
            get {
                return ResourceManager.GetString("AccessFile", resourceCulture);
            }
        }
        
        public static string AccessPhoneNumber {
            get {
                return ResourceManager.GetString("AccessPhoneNumber", resourceCulture);
            }
        }
        
        public static string AccessTable {
            get {
                return ResourceManager.GetString("AccessTable", resourceCulture);
            }
        }
        
        public static string Achievement {
            get {
                return ResourceManager.GetString("Achievement", resourceCulture);
            }
        }
        
        public static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }
        
        public static string ActionMessage {
            get {
                return ResourceManager.GetString("ActionMessage", resourceCulture);
            }
        }
        
        public static string Actions {
            get {
                return ResourceManager.GetString("Actions", resourceCulture);
            }
        }
        
        public static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }
        
        public static string ActivateAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActivateCases {
            get {
                return ResourceManager.GetString("ActivateCases", resourceCulture);
            }
        }
        
        public static string ActivateDeactivate {
            get {
                return ResourceManager.GetString("ActivateDeactivate", resourceCulture);
            }
        }
        
        public static string ActivateFilteredCases {
            get {
                return ResourceManager.GetString("ActivateFilteredCases", resourceCulture);
            }
        }
        
        public static string ActivateFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActivateProject {
            get {
                return ResourceManager.GetString("ActivateProject", resourceCulture);
            }
        }
        
        public static string ActivateSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("ActivateSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string ActivateSurvey {
            get {
                return ResourceManager.GetString("ActivateSurvey", resourceCulture);
            }
        }
        
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        public static string ActiveTasks {
            get {
                return ResourceManager.GetString("ActiveTasks", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddAndNew {
            get {
                return ResourceManager.GetString("AddAndNew", resourceCulture);
            }
        }
        
        public static string AddAttributes {
            get {
                return ResourceManager.GetString("AddAttributes", resourceCulture);
            }
        }
        
        public static string AddChoice {
            get {
                return ResourceManager.GetString("AddChoice", resourceCulture);
            }
        }
        
        public static string AddCode {
            get {
                return ResourceManager.GetString("AddCode", resourceCulture);
            }
        }
        
        public static string AddCodeToQuestion {
            get {
                return ResourceManager.GetString("AddCodeToQuestion", resourceCulture);
            }
        }
        
        public static string AddCondition {
            get {
                return ResourceManager.GetString("AddCondition", resourceCulture);
            }
        }
        
        public static string AddDNC {
            get {
                return ResourceManager.GetString("AddDNC", resourceCulture);
            }
        }
        
        public static string AddEditMultiple {
            get {
                return ResourceManager.GetString("AddEditMultiple", resourceCulture);
            }
        }
        
        public static string AddEditRows {
            get {
                return ResourceManager.GetString("AddEditRows", resourceCulture);
            }
        }
        
        public static string AddEditRowsAndColumns {
            get {
                return ResourceManager.GetString("AddEditRowsAndColumns", resourceCulture);
            }
        }
        
        public static string AddFile {
            get {
                return ResourceManager.GetString("AddFile", resourceCulture);
            }
        }
        
        public static string AddFromOtherSelection {
            get {
                return ResourceManager.GetString("AddFromOtherSelection", resourceCulture);
            }
        }
        
        public static string AddFromVariableChoices {
            get {
                return ResourceManager.GetString("AddFromVariableChoices", resourceCulture);
            }
        }
        
        public static string AddGroup {
            get {
                return ResourceManager.GetString("AddGroup", resourceCulture);
            }
        }
        
        public static string AddIcon {
            get {
                return ResourceManager.GetString("AddIcon", resourceCulture);
            }
        }
        
        public static string AddImage {
            get {
                return ResourceManager.GetString("AddImage", resourceCulture);
            }
        }
        
        public static string AddInterviewers {
            get {
                return ResourceManager.GetString("AddInterviewers", resourceCulture);
            }
        }
        
        public static string AddMention {
            get {
                return ResourceManager.GetString("AddMention", resourceCulture);
            }
        }
        
        public static string AddMultiple {
            get {
                return ResourceManager.GetString("AddMultiple", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerAutomaticallyAssignCodes {
            get {
                return ResourceManager.GetString("AddMultipleAnswerAutomaticallyAssignCodes", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerAutomaticallyAssignNames {
            get {
                return ResourceManager.GetString("AddMultipleAnswerAutomaticallyAssignNames", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerManuallyAssignCodes {
            get {
                return ResourceManager.GetString("AddMultipleAnswerManuallyAssignCodes", resourceCulture);
            }
        }
        
        public static string AddMultipleAnswerManuallyAssignNames {
            get {
                return ResourceManager.GetString("AddMultipleAnswerManuallyAssignNames", resourceCulture);
            }
        }
        
        public static string AddMultipleChoice {
            get {
                return ResourceManager.GetString("AddMultipleChoice", resourceCulture);
            }
        }
        
        public static string AddNewMediaFile {
            get {
                return ResourceManager.GetString("AddNewMediaFile", resourceCulture);
            }
        }
        
        public static string AddRow {
            get {
                return ResourceManager.GetString("AddRow", resourceCulture);
            }
        }
        
        public static string AddTemplate {
            get {
                return ResourceManager.GetString("AddTemplate", resourceCulture);
            }
        }
        
        public static string AddToLibrary {
            get {
                return ResourceManager.GetString("AddToLibrary", resourceCulture);
            }
        }
        
        public static string AddToRole {
            get {
                return ResourceManager.GetString("AddToRole", resourceCulture);
            }
        }
        
        public static string AddValueToRecordNumber {
            get {
                return ResourceManager.GetString("AddValueToRecordNumber", resourceCulture);
            }
        }
        
        public static string AddVariable {
            get {
                return ResourceManager.GetString("AddVariable", resourceCulture);
            }
        }
        
        public static string AddVariables {
            get {
                return ResourceManager.GetString("AddVariables", resourceCulture);
            }
        }
        
        public static string AdditionalRecipients {
            get {
                return ResourceManager.GetString("AdditionalRecipients", resourceCulture);
            }
        }
        
        public static string Adjust {
            get {
                return ResourceManager.GetString("Adjust", resourceCulture);
            }
        }
        
        public static string AdminEmail {
            get {
                return ResourceManager.GetString("AdminEmail", resourceCulture);
            }
        }
        
        public static string AdminPassword {
            get {
                return ResourceManager.GetString("AdminPassword", resourceCulture);
            }
        }
        
        public static string AdvanceAutomatically {
            get {
                return ResourceManager.GetString("AdvanceAutomatically", resourceCulture);
            }
        }
        
        public static string Advanced {
            get {
                return ResourceManager.GetString("Advanced", resourceCulture);
            }
        }
        
        public static string AdvancedLogic {
            get {
                return ResourceManager.GetString("AdvancedLogic", resourceCulture);
            }
        }
        
        public static string AdvancedOptions {
            get {
                return ResourceManager.GetString("AdvancedOptions", resourceCulture);
            }
        }
        
        public static string AdvancedSettings {
            get {
                return ResourceManager.GetString("AdvancedSettings", resourceCulture);
            }
        }
        
        public static string AgentName {
            get {
                return ResourceManager.GetString("AgentName", resourceCulture);
            }
        }
        
        public static string Agents {
            get {
                return ResourceManager.GetString("Agents", resourceCulture);
            }
        }
        
        public static string Alias {
            get {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AllChanges {
            get {
                return ResourceManager.GetString("AllChanges", resourceCulture);
            }
        }
        
        public static string AllDistributions {
            get {
                return ResourceManager.GetString("AllDistributions", resourceCulture);
            }
        }
        
        public static string AllFilteredCases {
            get {
                return ResourceManager.GetString("AllFilteredCases", resourceCulture);
            }
        }
        
        public static string AllHistories {
            get {
                return ResourceManager.GetString("AllHistories", resourceCulture);
            }
        }
        
        public static string AllLogs {
            get {
                return ResourceManager.GetString("AllLogs", resourceCulture);
            }
        }
        
        public static string AllModules {
            get {
                return ResourceManager.GetString("AllModules", resourceCulture);
            }
        }
        
        public static string AllMultimediaGallery {
            get {
                return ResourceManager.GetString("AllMultimediaGallery", resourceCulture);
            }
        }
        
        public static string AllNotifications {
            get {
                return ResourceManager.GetString("AllNotifications", resourceCulture);
            }
        }
        
        public static string AllOpenEnds {
            get {
                return ResourceManager.GetString("AllOpenEnds", resourceCulture);
            }
        }
        
        public static string AllPanelSurveys {
            get {
                return ResourceManager.GetString("AllPanelSurveys", resourceCulture);
            }
        }
        
        public static string AllRoles {
            get {
                return ResourceManager.GetString("AllRoles", resourceCulture);
            }
        }
        
        public static string AllSentiments {
            get {
                return ResourceManager.GetString("AllSentiments", resourceCulture);
            }
        }
        
        public static string AllStatistics {
            get {
                return ResourceManager.GetString("AllStatistics", resourceCulture);
            }
        }
        
        public static string AllStrata {
            get {
                return ResourceManager.GetString("AllStrata", resourceCulture);
            }
        }
        
        public static string AllSurveyReports {
            get {
                return ResourceManager.GetString("AllSurveyReports", resourceCulture);
            }
        }
        
        public static string AllSurveys {
            get {
                return ResourceManager.GetString("AllSurveys", resourceCulture);
            }
        }
        
        public static string AllText {
            get {
                return ResourceManager.GetString("AllText", resourceCulture);
            }
        }
        
        public static string AllUnsubscribeContacts {
            get {
                return ResourceManager.GetString("AllUnsubscribeContacts", resourceCulture);
            }
        }
        
        public static string AllUserGroups {
            get {
                return ResourceManager.GetString("AllUserGroups", resourceCulture);
            }
        }
        
        public static string AllUsers {
            get {
                return ResourceManager.GetString("AllUsers", resourceCulture);
            }
        }
        
        public static string Allow {
            get {
                return ResourceManager.GetString("Allow", resourceCulture);
            }
        }
        
        public static string AllowRenumbering {
            get {
                return ResourceManager.GetString("AllowRenumbering", resourceCulture);
            }
        }
        
        public static string AllowRespondentToAddCustomChoice {
            get {
                return ResourceManager.GetString("AllowRespondentToAddCustomChoice", resourceCulture);
            }
        }
        
        public static string AllowRnumbering {
            get {
                return ResourceManager.GetString("AllowRnumbering", resourceCulture);
            }
        }
        
        public static string AllowSampleCreation {
            get {
                return ResourceManager.GetString("AllowSampleCreation", resourceCulture);
            }
        }
        
        public static string AllowTestQuestionnaire {
            get {
                return ResourceManager.GetString("AllowTestQuestionnaire", resourceCulture);
            }
        }
        
        public static string AlternateRowColor {
            get {
                return ResourceManager.GetString("AlternateRowColor", resourceCulture);
            }
        }
        
        public static string Always {
            get {
                return ResourceManager.GetString("Always", resourceCulture);
            }
        }
        
        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        public static string Anonymize {
            get {
                return ResourceManager.GetString("Anonymize", resourceCulture);
            }
        }
        
        public static string AnonymizeAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string AnonymizeCase {
            get {
                return ResourceManager.GetString("AnonymizeCase", resourceCulture);
            }
        }
        
        public static string AnonymizeCases {
            get {
                return ResourceManager.GetString("AnonymizeCases", resourceCulture);
            }
        }
        
        public static string AnonymizeFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string AnonymizeSelectedCases {
            get {
                return ResourceManager.GetString("AnonymizeSelectedCases", resourceCulture);
            }
        }
        
        public static string AnonymizeSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("AnonymizeSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string Anonymized {
            get {
                return ResourceManager.GetString("Anonymized", resourceCulture);
            }
        }
        
        public static string AnonymousRespondentInput {
            get {
                return ResourceManager.GetString("AnonymousRespondentInput", resourceCulture);
            }
        }
        
        public static string Answer {
            get {
                return ResourceManager.GetString("Answer", resourceCulture);
            }
        }
        
        public static string AnswerCode {
            get {
                return ResourceManager.GetString("AnswerCode", resourceCulture);
            }
        }
        
        public static string AnswerIs {
            get {
                return ResourceManager.GetString("AnswerIs", resourceCulture);
            }
        }
        
        public static string AnswerListColor {
            get {
                return ResourceManager.GetString("AnswerListColor", resourceCulture);
            }
        }
        
        public static string AnswerRequired {
            get {
                return ResourceManager.GetString("AnswerRequired", resourceCulture);
            }
        }
        
        public static string AnswersHeader {
            get {
                return ResourceManager.GetString("AnswersHeader", resourceCulture);
            }
        }
        
        public static string AnyInterviewer {
            get {
                return ResourceManager.GetString("AnyInterviewer", resourceCulture);
            }
        }
        
        public static string ApiKeyLocation {
            get {
                return ResourceManager.GetString("ApiKeyLocation", resourceCulture);
            }
        }
        
        public static string ApiKeyName {
            get {
                return ResourceManager.GetString("ApiKeyName", resourceCulture);
            }
        }
        
        public static string ApiKeyValue {
            get {
                return ResourceManager.GetString("ApiKeyValue", resourceCulture);
            }
        }
        
        public static string Application {
            get {
                return ResourceManager.GetString("Application", resourceCulture);
            }
        }
        
        public static string ApplicationMode {
            get {
                return ResourceManager.GetString("ApplicationMode", resourceCulture);
            }
        }
        
        public static string Applied {
            get {
                return ResourceManager.GetString("Applied", resourceCulture);
            }
        }
        
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        public static string ApplyFilter {
            get {
                return ResourceManager.GetString("ApplyFilter", resourceCulture);
            }
        }
        
        public static string AppointmentDate {
            get {
                return ResourceManager.GetString("AppointmentDate", resourceCulture);
            }
        }
        
        public static string Appointments {
            get {
                return ResourceManager.GetString("Appointments", resourceCulture);
            }
        }
        
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        public static string Areas {
            get {
                return ResourceManager.GetString("Areas", resourceCulture);
            }
        }
        
        public static string AskLogic {
            get {
                return ResourceManager.GetString("AskLogic", resourceCulture);
            }
        }
        
        public static string AssignInterviewer {
            get {
                return ResourceManager.GetString("AssignInterviewer", resourceCulture);
            }
        }
        
        public static string AssignUser {
            get {
                return ResourceManager.GetString("AssignUser", resourceCulture);
            }
        }
        
        public static string AssignUserGroups {
            get {
                return ResourceManager.GetString("AssignUserGroups", resourceCulture);
            }
        }
        
        public static string AssignedVariables {
            get {
                return ResourceManager.GetString("AssignedVariables", resourceCulture);
            }
        }
        
        public static string Assignments {
            get {
                return ResourceManager.GetString("Assignments", resourceCulture);
            }
        }
        
        public static string AssociateAcdModule {
            get {
                return ResourceManager.GetString("AssociateAcdModule", resourceCulture);
            }
        }
        
        public static string AssociatedProject {
            get {
                return ResourceManager.GetString("AssociatedProject", resourceCulture);
            }
        }
        
        public static string At {
            get {
                return ResourceManager.GetString("At", resourceCulture);
            }
        }
        
        public static string AttachResponses {
            get {
                return ResourceManager.GetString("AttachResponses", resourceCulture);
            }
        }
        
        public static string Attribute {
            get {
                return ResourceManager.GetString("Attribute", resourceCulture);
            }
        }
        
        public static string Attributes {
            get {
                return ResourceManager.GetString("Attributes", resourceCulture);
            }
        }
        
        public static string AudioRecording {
            get {
                return ResourceManager.GetString("AudioRecording", resourceCulture);
            }
        }
        
        public static string AuthenticationId {
            get {
                return ResourceManager.GetString("AuthenticationId", resourceCulture);
            }
        }
        
        public static string AuthenticationMethod {
            get {
                return ResourceManager.GetString("AuthenticationMethod", resourceCulture);
            }
        }
        
        public static string AuthenticationToken {
            get {
                return ResourceManager.GetString("AuthenticationToken", resourceCulture);
            }
        }
        
        public static string AuthenticationTokenGrid {
            get {
                return ResourceManager.GetString("AuthenticationTokenGrid", resourceCulture);
            }
        }
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        public static string AutoAdvance {
            get {
                return ResourceManager.GetString("AutoAdvance", resourceCulture);
            }
        }
        
        public static string AutoClean {
            get {
                return ResourceManager.GetString("AutoClean", resourceCulture);
            }
        }
        
        public static string AutoFieldMapping {
            get {
                return ResourceManager.GetString("AutoFieldMapping", resourceCulture);
            }
        }
        
        public static string AutoFormatting {
            get {
                return ResourceManager.GetString("AutoFormatting", resourceCulture);
            }
        }
        
        public static string AutoGenerateQuestions {
            get {
                return ResourceManager.GetString("AutoGenerateQuestions", resourceCulture);
            }
        }
        
        public static string AutoPageBreak {
            get {
                return ResourceManager.GetString("AutoPageBreak", resourceCulture);
            }
        }
        
        public static string AutoTranslate {
            get {
                return ResourceManager.GetString("AutoTranslate", resourceCulture);
            }
        }
        
        public static string Automatic {
            get {
                return ResourceManager.GetString("Automatic", resourceCulture);
            }
        }
        
        public static string AutomaticCallBlending {
            get {
                return ResourceManager.GetString("AutomaticCallBlending", resourceCulture);
            }
        }
        
        public static string AutomaticNewCaseDelivery {
            get {
                return ResourceManager.GetString("AutomaticNewCaseDelivery", resourceCulture);
            }
        }
        
        public static string AverageMailPerCompleted {
            get {
                return ResourceManager.GetString("AverageMailPerCompleted", resourceCulture);
            }
        }
        
        public static string AverageMailPerResponse {
            get {
                return ResourceManager.GetString("AverageMailPerResponse", resourceCulture);
            }
        }
        
        public static string AverageRanking {
            get {
                return ResourceManager.GetString("AverageRanking", resourceCulture);
            }
        }
        
        public static string AverageSmsPerCompleted {
            get {
                return ResourceManager.GetString("AverageSmsPerCompleted", resourceCulture);
            }
        }
        
        public static string AverageSmsPerResponse {
            get {
                return ResourceManager.GetString("AverageSmsPerResponse", resourceCulture);
            }
        }
        
        public static string AvgCompletedDay {
            get {
                return ResourceManager.GetString("AvgCompletedDay", resourceCulture);
            }
        }
        
        public static string AvgCompletedHour {
            get {
                return ResourceManager.GetString("AvgCompletedHour", resourceCulture);
            }
        }
        
        public static string AvgCompletedUser {
            get {
                return ResourceManager.GetString("AvgCompletedUser", resourceCulture);
            }
        }
        
        public static string AvgCompletionTime {
            get {
                return ResourceManager.GetString("AvgCompletionTime", resourceCulture);
            }
        }
        
        public static string AvgResponseTime {
            get {
                return ResourceManager.GetString("AvgResponseTime", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string BackButton {
            get {
                return ResourceManager.GetString("BackButton", resourceCulture);
            }
        }
        
        public static string BackToTop {
            get {
                return ResourceManager.GetString("BackToTop", resourceCulture);
            }
        }
        
        public static string Background {
            get {
                return ResourceManager.GetString("Background", resourceCulture);
            }
        }
        
        public static string BackgroundColor {
            get {
                return ResourceManager.GetString("BackgroundColor", resourceCulture);
            }
        }
        
        public static string BackgroundImage {
            get {
                return ResourceManager.GetString("BackgroundImage", resourceCulture);
            }
        }
        
        public static string BackgroundRepeat {
            get {
                return ResourceManager.GetString("BackgroundRepeat", resourceCulture);
            }
        }
        
        public static string Basedon {
            get {
                return ResourceManager.GetString("Basedon", resourceCulture);
            }
        }
        
        public static string Basic {
            get {
                return ResourceManager.GetString("Basic", resourceCulture);
            }
        }
        
        public static string BatchSize {
            get {
                return ResourceManager.GetString("BatchSize", resourceCulture);
            }
        }
        
        public static string BatchWaitingPeriod {
            get {
                return ResourceManager.GetString("BatchWaitingPeriod", resourceCulture);
            }
        }
        
        public static string BelongingTo {
            get {
                return ResourceManager.GetString("BelongingTo", resourceCulture);
            }
        }
        
        public static string BetaQuestion {
            get {
                return ResourceManager.GetString("BetaQuestion", resourceCulture);
            }
        }
        
        public static string Between {
            get {
                return ResourceManager.GetString("Between", resourceCulture);
            }
        }
        
        public static string BinaryData {
            get {
                return ResourceManager.GetString("BinaryData", resourceCulture);
            }
        }
        
        public static string Block {
            get {
                return ResourceManager.GetString("Block", resourceCulture);
            }
        }
        
        public static string BlockIsEmpty {
            get {
                return ResourceManager.GetString("BlockIsEmpty", resourceCulture);
            }
        }
        
        public static string BlockName {
            get {
                return ResourceManager.GetString("BlockName", resourceCulture);
            }
        }
        
        public static string Blocked {
            get {
                return ResourceManager.GetString("Blocked", resourceCulture);
            }
        }
        
        public static string Body {
            get {
                return ResourceManager.GetString("Body", resourceCulture);
            }
        }
        
        public static string Border {
            get {
                return ResourceManager.GetString("Border", resourceCulture);
            }
        }
        
        public static string BorderColor {
            get {
                return ResourceManager.GetString("BorderColor", resourceCulture);
            }
        }
        
        public static string BorderStyle {
            get {
                return ResourceManager.GetString("BorderStyle", resourceCulture);
            }
        }
        
        public static string BorderWidth {
            get {
                return ResourceManager.GetString("BorderWidth", resourceCulture);
            }
        }
        
        public static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }
        
        public static string BottomFrame {
            get {
                return ResourceManager.GetString("BottomFrame", resourceCulture);
            }
        }
        
        public static string BounceRate {
            get {
                return ResourceManager.GetString("BounceRate", resourceCulture);
            }
        }
        
        public static string Bounced {
            get {
                return ResourceManager.GetString("Bounced", resourceCulture);
            }
        }
        
        public static string BranchRules {
            get {
                return ResourceManager.GetString("BranchRules", resourceCulture);
            }
        }
        
        public static string BranchToSelected {
            get {
                return ResourceManager.GetString("BranchToSelected", resourceCulture);
            }
        }
        
        public static string BreakdownTimeInterval {
            get {
                return ResourceManager.GetString("BreakdownTimeInterval", resourceCulture);
            }
        }
        
        public static string BringBackToServer {
            get {
                return ResourceManager.GetString("BringBackToServer", resourceCulture);
            }
        }
        
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string BrowserLanguage {
            get {
                return ResourceManager.GetString("BrowserLanguage", resourceCulture);
            }
        }
        
        public static string Button {
            get {
                return ResourceManager.GetString("Button", resourceCulture);
            }
        }
        
        public static string ButtonDefaultImage {
            get {
                return ResourceManager.GetString("ButtonDefaultImage", resourceCulture);
            }
        }
        
        public static string ButtonHoverImage {
            get {
                return ResourceManager.GetString("ButtonHoverImage", resourceCulture);
            }
        }
        
        public static string ButtonType {
            get {
                return ResourceManager.GetString("ButtonType", resourceCulture);
            }
        }
        
        public static string By {
            get {
                return ResourceManager.GetString("By", resourceCulture);
            }
        }
        
        public static string ByInvitationOnly {
            get {
                return ResourceManager.GetString("ByInvitationOnly", resourceCulture);
            }
        }
        
        public static string CATIModule {
            get {
                return ResourceManager.GetString("CATIModule", resourceCulture);
            }
        }
        
        public static string COSIFormat {
            get {
                return ResourceManager.GetString("COSIFormat", resourceCulture);
            }
        }
        
        public static string Cadence {
            get {
                return ResourceManager.GetString("Cadence", resourceCulture);
            }
        }
        
        public static string CadenceRate {
            get {
                return ResourceManager.GetString("CadenceRate", resourceCulture);
            }
        }
        
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        public static string CalculateAll {
            get {
                return ResourceManager.GetString("CalculateAll", resourceCulture);
            }
        }
        
        public static string CalculateAllPositions {
            get {
                return ResourceManager.GetString("CalculateAllPositions", resourceCulture);
            }
        }
        
        public static string CalculateCounters {
            get {
                return ResourceManager.GetString("CalculateCounters", resourceCulture);
            }
        }
        
        public static string CalculatePositions {
            get {
                return ResourceManager.GetString("CalculatePositions", resourceCulture);
            }
        }
        
        public static string CalculateSelected {
            get {
                return ResourceManager.GetString("CalculateSelected", resourceCulture);
            }
        }
        
        public static string CallCount {
            get {
                return ResourceManager.GetString("CallCount", resourceCulture);
            }
        }
        
        public static string CallDate {
            get {
                return ResourceManager.GetString("CallDate", resourceCulture);
            }
        }
        
        public static string CallProgressAnalysis {
            get {
                return ResourceManager.GetString("CallProgressAnalysis", resourceCulture);
            }
        }
        
        public static string Callback {
            get {
                return ResourceManager.GetString("Callback", resourceCulture);
            }
        }
        
        public static string CallbackDate {
            get {
                return ResourceManager.GetString("CallbackDate", resourceCulture);
            }
        }
        
        public static string CallbackRule {
            get {
                return ResourceManager.GetString("CallbackRule", resourceCulture);
            }
        }
        
        public static string CallbackRules {
            get {
                return ResourceManager.GetString("CallbackRules", resourceCulture);
            }
        }
        
        public static string CallbackType {
            get {
                return ResourceManager.GetString("CallbackType", resourceCulture);
            }
        }
        
        public static string CallingQuestion {
            get {
                return ResourceManager.GetString("CallingQuestion", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelImport {
            get {
                return ResourceManager.GetString("CancelImport", resourceCulture);
            }
        }
        
        public static string CancelLastWave {
            get {
                return ResourceManager.GetString("CancelLastWave", resourceCulture);
            }
        }
        
        public static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        public static string CardColor {
            get {
                return ResourceManager.GetString("CardColor", resourceCulture);
            }
        }
        
        public static string CardRandomizationOptions {
            get {
                return ResourceManager.GetString("CardRandomizationOptions", resourceCulture);
            }
        }
        
        public static string Cards {
            get {
                return ResourceManager.GetString("Cards", resourceCulture);
            }
        }
        
        public static string Case {
            get {
                return ResourceManager.GetString("Case", resourceCulture);
            }
        }
        
        public static string CaseActiveStatus {
            get {
                return ResourceManager.GetString("CaseActiveStatus", resourceCulture);
            }
        }
        
        public static string CaseCount {
            get {
                return ResourceManager.GetString("CaseCount", resourceCulture);
            }
        }
        
        public static string CaseFilter {
            get {
                return ResourceManager.GetString("CaseFilter", resourceCulture);
            }
        }
        
        public static string CaseFilterDetails {
            get {
                return ResourceManager.GetString("CaseFilterDetails", resourceCulture);
            }
        }
        
        public static string CaseId {
            get {
                return ResourceManager.GetString("CaseId", resourceCulture);
            }
        }
        
        public static string CaseMode {
            get {
                return ResourceManager.GetString("CaseMode", resourceCulture);
            }
        }
        
        public static string CaseResult {
            get {
                return ResourceManager.GetString("CaseResult", resourceCulture);
            }
        }
        
        public static string CaseRetrieval {
            get {
                return ResourceManager.GetString("CaseRetrieval", resourceCulture);
            }
        }
        
        public static string CaseStatus {
            get {
                return ResourceManager.GetString("CaseStatus", resourceCulture);
            }
        }
        
        public static string Cases {
            get {
                return ResourceManager.GetString("Cases", resourceCulture);
            }
        }
        
        public static string CasesPercent {
            get {
                return ResourceManager.GetString("CasesPercent", resourceCulture);
            }
        }
        
        public static string Category {
            get {
                return ResourceManager.GetString("Category", resourceCulture);
            }
        }
        
        public static string CatiId {
            get {
                return ResourceManager.GetString("CatiId", resourceCulture);
            }
        }
        
        public static string CellHideIf {
            get {
                return ResourceManager.GetString("CellHideIf", resourceCulture);
            }
        }
        
        public static string Center {
            get {
                return ResourceManager.GetString("Center", resourceCulture);
            }
        }
        
        public static string CenterBottom {
            get {
                return ResourceManager.GetString("CenterBottom", resourceCulture);
            }
        }
        
        public static string CenterCenter {
            get {
                return ResourceManager.GetString("CenterCenter", resourceCulture);
            }
        }
        
        public static string CenterTop {
            get {
                return ResourceManager.GetString("CenterTop", resourceCulture);
            }
        }
        
        public static string ChangeCategory {
            get {
                return ResourceManager.GetString("ChangeCategory", resourceCulture);
            }
        }
        
        public static string ChangeQuestionType {
            get {
                return ResourceManager.GetString("ChangeQuestionType", resourceCulture);
            }
        }
        
        public static string Charts {
            get {
                return ResourceManager.GetString("Charts", resourceCulture);
            }
        }
        
        public static string Choice {
            get {
                return ResourceManager.GetString("Choice", resourceCulture);
            }
        }
        
        public static string ChoiceColor {
            get {
                return ResourceManager.GetString("ChoiceColor", resourceCulture);
            }
        }
        
        public static string ChoiceDisplayIf {
            get {
                return ResourceManager.GetString("ChoiceDisplayIf", resourceCulture);
            }
        }
        
        public static string ChoiceHeight {
            get {
                return ResourceManager.GetString("ChoiceHeight", resourceCulture);
            }
        }
        
        public static string ChoiceListColor {
            get {
                return ResourceManager.GetString("ChoiceListColor", resourceCulture);
            }
        }
        
        public static string ChoiceRandomizationOptions {
            get {
                return ResourceManager.GetString("ChoiceRandomizationOptions", resourceCulture);
            }
        }
        
        public static string ChoiceSkipIf {
            get {
                return ResourceManager.GetString("ChoiceSkipIf", resourceCulture);
            }
        }
        
        public static string ChoiceWidth {
            get {
                return ResourceManager.GetString("ChoiceWidth", resourceCulture);
            }
        }
        
        public static string Choices {
            get {
                return ResourceManager.GetString("Choices", resourceCulture);
            }
        }
        
        public static string Choose {
            get {
                return ResourceManager.GetString("Choose", resourceCulture);
            }
        }
        
        public static string ChooseCSVFile {
            get {
                return ResourceManager.GetString("ChooseCSVFile", resourceCulture);
            }
        }
        
        public static string ChooseFile {
            get {
                return ResourceManager.GetString("ChooseFile", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearAll {
            get {
                return ResourceManager.GetString("ClearAll", resourceCulture);
            }
        }
        
        public static string ClearAnswerHighlightedImage {
            get {
                return ResourceManager.GetString("ClearAnswerHighlightedImage", resourceCulture);
            }
        }
        
        public static string ClearAnswerImage {
            get {
                return ResourceManager.GetString("ClearAnswerImage", resourceCulture);
            }
        }
        
        public static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }
        
        public static string ClearPositions {
            get {
                return ResourceManager.GetString("ClearPositions", resourceCulture);
            }
        }
        
        public static string ClickCountVariableName {
            get {
                return ResourceManager.GetString("ClickCountVariableName", resourceCulture);
            }
        }
        
        public static string ClickToEdit {
            get {
                return ResourceManager.GetString("ClickToEdit", resourceCulture);
            }
        }
        
        public static string Client {
            get {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }
        
        public static string ClientId {
            get {
                return ResourceManager.GetString("ClientId", resourceCulture);
            }
        }
        
        public static string ClientName {
            get {
                return ResourceManager.GetString("ClientName", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string ClosedStrataRule {
            get {
                return ResourceManager.GetString("ClosedStrataRule", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string CollectMode {
            get {
                return ResourceManager.GetString("CollectMode", resourceCulture);
            }
        }
        
        public static string Colon {
            get {
                return ResourceManager.GetString("Colon", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string ColorPalette {
            get {
                return ResourceManager.GetString("ColorPalette", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string ColumnEliminationIfVariablesAnswered {
            get {
                return ResourceManager.GetString("ColumnEliminationIfVariablesAnswered", resourceCulture);
            }
        }
        
        public static string ColumnEliminationIfVariablesNotAnswered {
            get {
                return ResourceManager.GetString("ColumnEliminationIfVariablesNotAnswered", resourceCulture);
            }
        }
        
        public static string ColumnHeaderSettings {
            get {
                return ResourceManager.GetString("ColumnHeaderSettings", resourceCulture);
            }
        }
        
        public static string ColumnHideIf {
            get {
                return ResourceManager.GetString("ColumnHideIf", resourceCulture);
            }
        }
        
        public static string ColumnRandomization {
            get {
                return ResourceManager.GetString("ColumnRandomization", resourceCulture);
            }
        }
        
        public static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }
        
        public static string Combine {
            get {
                return ResourceManager.GetString("Combine", resourceCulture);
            }
        }
        
        public static string CombineTopicsMessage {
            get {
                return ResourceManager.GetString("CombineTopicsMessage", resourceCulture);
            }
        }
        
        public static string CombineTopicsTitle {
            get {
                return ResourceManager.GetString("CombineTopicsTitle", resourceCulture);
            }
        }
        
        public static string Comma {
            get {
                return ResourceManager.GetString("Comma", resourceCulture);
            }
        }
        
        public static string Command {
            get {
                return ResourceManager.GetString("Command", resourceCulture);
            }
        }
        
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        public static string Commit {
            get {
                return ResourceManager.GetString("Commit", resourceCulture);
            }
        }
        
        public static string Common {
            get {
                return ResourceManager.GetString("Common", resourceCulture);
            }
        }
        
        public static string CommonFeedbackLabel {
            get {
                return ResourceManager.GetString("CommonFeedbackLabel", resourceCulture);
            }
        }
        
        public static string Compact {
            get {
                return ResourceManager.GetString("Compact", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        
        public static string CompletedCases {
            get {
                return ResourceManager.GetString("CompletedCases", resourceCulture);
            }
        }
        
        public static string CompletedRespondent {
            get {
                return ResourceManager.GetString("CompletedRespondent", resourceCulture);
            }
        }
        
        public static string CompletionRate {
            get {
                return ResourceManager.GetString("CompletionRate", resourceCulture);
            }
        }
        
        public static string CompressFiles {
            get {
                return ResourceManager.GetString("CompressFiles", resourceCulture);
            }
        }
        
        public static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture);
            }
        }
        
        public static string ConditionalTemplates {
            get {
                return ResourceManager.GetString("ConditionalTemplates", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmCode {
            get {
                return ResourceManager.GetString("ConfirmCode", resourceCulture);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }
        
        public static string ConfirmedOn {
            get {
                return ResourceManager.GetString("ConfirmedOn", resourceCulture);
            }
        }
        
        public static string Confortable {
            get {
                return ResourceManager.GetString("Confortable", resourceCulture);
            }
        }
        
        public static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string ConnectedOn {
            get {
                return ResourceManager.GetString("ConnectedOn", resourceCulture);
            }
        }
        
        public static string ConnectionCount {
            get {
                return ResourceManager.GetString("ConnectionCount", resourceCulture);
            }
        }
        
        public static string ConnectionString {
            get {
                return ResourceManager.GetString("ConnectionString", resourceCulture);
            }
        }
        
        public static string ConnectionTime {
            get {
                return ResourceManager.GetString("ConnectionTime", resourceCulture);
            }
        }
        
        public static string Consecutive {
            get {
                return ResourceManager.GetString("Consecutive", resourceCulture);
            }
        }
        
        public static string ContactSupport {
            get {
                return ResourceManager.GetString("ContactSupport", resourceCulture);
            }
        }
        
        public static string Contains {
            get {
                return ResourceManager.GetString("Contains", resourceCulture);
            }
        }
        
        public static string Content {
            get {
                return ResourceManager.GetString("Content", resourceCulture);
            }
        }
        
        public static string ControlItems {
            get {
                return ResourceManager.GetString("ControlItems", resourceCulture);
            }
        }
        
        public static string ControlType {
            get {
                return ResourceManager.GetString("ControlType", resourceCulture);
            }
        }
        
        public static string ConvertToAge {
            get {
                return ResourceManager.GetString("ConvertToAge", resourceCulture);
            }
        }
        
        public static string ConvertToLabels {
            get {
                return ResourceManager.GetString("ConvertToLabels", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CopyExtractionFrom {
            get {
                return ResourceManager.GetString("CopyExtractionFrom", resourceCulture);
            }
        }
        
        public static string CopyFrom {
            get {
                return ResourceManager.GetString("CopyFrom", resourceCulture);
            }
        }
        
        public static string CopyImportationFrom {
            get {
                return ResourceManager.GetString("CopyImportationFrom", resourceCulture);
            }
        }
        
        public static string CopyOf {
            get {
                return ResourceManager.GetString("CopyOf", resourceCulture);
            }
        }
        
        public static string CopyStrataDefFrom {
            get {
                return ResourceManager.GetString("CopyStrataDefFrom", resourceCulture);
            }
        }
        
        public static string CopyToBlock {
            get {
                return ResourceManager.GetString("CopyToBlock", resourceCulture);
            }
        }
        
        public static string Cosi {
            get {
                return ResourceManager.GetString("Cosi", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string Counter {
            get {
                return ResourceManager.GetString("Counter", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CreateDashboard {
            get {
                return ResourceManager.GetString("CreateDashboard", resourceCulture);
            }
        }
        
        public static string CreatePanel {
            get {
                return ResourceManager.GetString("CreatePanel", resourceCulture);
            }
        }
        
        public static string CreatePanelistDefinition {
            get {
                return ResourceManager.GetString("CreatePanelistDefinition", resourceCulture);
            }
        }
        
        public static string CreateUpdate {
            get {
                return ResourceManager.GetString("CreateUpdate", resourceCulture);
            }
        }
        
        public static string CreatedBy {
            get {
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
        
        public static string CreatedOn {
            get {
                return ResourceManager.GetString("CreatedOn", resourceCulture);
            }
        }
        
        public static string Criterion {
            get {
                return ResourceManager.GetString("Criterion", resourceCulture);
            }
        }
        
        public static string CumulativePercentage {
            get {
                return ResourceManager.GetString("CumulativePercentage", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentQuestion {
            get {
                return ResourceManager.GetString("CurrentQuestion", resourceCulture);
            }
        }
        
        public static string CurrentRecord {
            get {
                return ResourceManager.GetString("CurrentRecord", resourceCulture);
            }
        }
        
        public static string CurrentValue {
            get {
                return ResourceManager.GetString("CurrentValue", resourceCulture);
            }
        }
        
        public static string CurrentVersion {
            get {
                return ResourceManager.GetString("CurrentVersion", resourceCulture);
            }
        }
        
        public static string CursorPositionWhenNoValue {
            get {
                return ResourceManager.GetString("CursorPositionWhenNoValue", resourceCulture);
            }
        }
        
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        public static string CustomConditioningGroup {
            get {
                return ResourceManager.GetString("CustomConditioningGroup", resourceCulture);
            }
        }
        
        public static string CustomErrorMessage {
            get {
                return ResourceManager.GetString("CustomErrorMessage", resourceCulture);
            }
        }
        
        public static string CustomFeedbackLabel {
            get {
                return ResourceManager.GetString("CustomFeedbackLabel", resourceCulture);
            }
        }
        
        public static string CustomHeaders {
            get {
                return ResourceManager.GetString("CustomHeaders", resourceCulture);
            }
        }
        
        public static string CustomHighlightedImage {
            get {
                return ResourceManager.GetString("CustomHighlightedImage", resourceCulture);
            }
        }
        
        public static string CustomImage {
            get {
                return ResourceManager.GetString("CustomImage", resourceCulture);
            }
        }
        
        public static string CustomPropertyName {
            get {
                return ResourceManager.GetString("CustomPropertyName", resourceCulture);
            }
        }
        
        public static string CustomSelectedImage {
            get {
                return ResourceManager.GetString("CustomSelectedImage", resourceCulture);
            }
        }
        
        public static string CustomSurveyEngineURL {
            get {
                return ResourceManager.GetString("CustomSurveyEngineURL", resourceCulture);
            }
        }
        
        public static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }
        
        public static string CustomizeModuleAppearance {
            get {
                return ResourceManager.GetString("CustomizeModuleAppearance", resourceCulture);
            }
        }
        
        public static string CustomizeSelectedTheme {
            get {
                return ResourceManager.GetString("CustomizeSelectedTheme", resourceCulture);
            }
        }
        
        public static string CyclePhoneNumber {
            get {
                return ResourceManager.GetString("CyclePhoneNumber", resourceCulture);
            }
        }
        
        public static string DNC {
            get {
                return ResourceManager.GetString("DNC", resourceCulture);
            }
        }
        
        public static string DNIS {
            get {
                return ResourceManager.GetString("DNIS", resourceCulture);
            }
        }
        
        public static string Daily {
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        public static string DapresyDataFormat {
            get {
                return ResourceManager.GetString("DapresyDataFormat", resourceCulture);
            }
        }
        
        public static string DapresyFormat {
            get {
                return ResourceManager.GetString("DapresyFormat", resourceCulture);
            }
        }
        
        public static string DashboardExport {
            get {
                return ResourceManager.GetString("DashboardExport", resourceCulture);
            }
        }
        
        public static string DashboardFilter {
            get {
                return ResourceManager.GetString("DashboardFilter", resourceCulture);
            }
        }
        
        public static string Dashed {
            get {
                return ResourceManager.GetString("Dashed", resourceCulture);
            }
        }
        
        public static string DataEntryModeWithWarning {
            get {
                return ResourceManager.GetString("DataEntryModeWithWarning", resourceCulture);
            }
        }
        
        public static string DataFieldName {
            get {
                return ResourceManager.GetString("DataFieldName", resourceCulture);
            }
        }
        
        public static string DataSourceName {
            get {
                return ResourceManager.GetString("DataSourceName", resourceCulture);
            }
        }
        
        public static string DataSourceType {
            get {
                return ResourceManager.GetString("DataSourceType", resourceCulture);
            }
        }
        
        public static string DatabaseId {
            get {
                return ResourceManager.GetString("DatabaseId", resourceCulture);
            }
        }
        
        public static string DatabaseName {
            get {
                return ResourceManager.GetString("DatabaseName", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateFormat {
            get {
                return ResourceManager.GetString("DateFormat", resourceCulture);
            }
        }
        
        public static string DateOfBirth {
            get {
                return ResourceManager.GetString("DateOfBirth", resourceCulture);
            }
        }
        
        public static string DateSent {
            get {
                return ResourceManager.GetString("DateSent", resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DaysSinceCompletion {
            get {
                return ResourceManager.GetString("DaysSinceCompletion", resourceCulture);
            }
        }
        
        public static string DaysSinceLastActivity {
            get {
                return ResourceManager.GetString("DaysSinceLastActivity", resourceCulture);
            }
        }
        
        public static string DaysSinceLastEmail {
            get {
                return ResourceManager.GetString("DaysSinceLastEmail", resourceCulture);
            }
        }
        
        public static string DaysSinceLastSampled {
            get {
                return ResourceManager.GetString("DaysSinceLastSampled", resourceCulture);
            }
        }
        
        public static string Deactivate {
            get {
                return ResourceManager.GetString("Deactivate", resourceCulture);
            }
        }
        
        public static string DeactivateAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeactivateCases {
            get {
                return ResourceManager.GetString("DeactivateCases", resourceCulture);
            }
        }
        
        public static string DeactivateFilteredCases {
            get {
                return ResourceManager.GetString("DeactivateFilteredCases", resourceCulture);
            }
        }
        
        public static string DeactivateFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeactivateSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeactivateSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultColumnsWidth {
            get {
                return ResourceManager.GetString("DefaultColumnsWidth", resourceCulture);
            }
        }
        
        public static string DefaultStatus {
            get {
                return ResourceManager.GetString("DefaultStatus", resourceCulture);
            }
        }
        
        public static string DefaultValue {
            get {
                return ResourceManager.GetString("DefaultValue", resourceCulture);
            }
        }
        
        public static string DefinitionWizard {
            get {
                return ResourceManager.GetString("DefinitionWizard", resourceCulture);
            }
        }
        
        public static string Delay {
            get {
                return ResourceManager.GetString("Delay", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteAll {
            get {
                return ResourceManager.GetString("DeleteAll", resourceCulture);
            }
        }
        
        public static string DeleteAllPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteAndRemoveCases {
            get {
                return ResourceManager.GetString("DeleteAndRemoveCases", resourceCulture);
            }
        }
        
        public static string DeleteCase {
            get {
                return ResourceManager.GetString("DeleteCase", resourceCulture);
            }
        }
        
        public static string DeleteCases {
            get {
                return ResourceManager.GetString("DeleteCases", resourceCulture);
            }
        }
        
        public static string DeleteColumn {
            get {
                return ResourceManager.GetString("DeleteColumn", resourceCulture);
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
        
        public static string DeleteFilteredPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteFilteredPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteRespondent {
            get {
                return ResourceManager.GetString("DeleteRespondent", resourceCulture);
            }
        }
        
        public static string DeleteRow {
            get {
                return ResourceManager.GetString("DeleteRow", resourceCulture);
            }
        }
        
        public static string DeleteSelectedPanelistsConfirmation {
            get {
                return ResourceManager.GetString("DeleteSelectedPanelistsConfirmation", resourceCulture);
            }
        }
        
        public static string DeleteSelection {
            get {
                return ResourceManager.GetString("DeleteSelection", resourceCulture);
            }
        }
        
        public static string DeleteSurvey {
            get {
                return ResourceManager.GetString("DeleteSurvey", resourceCulture);
            }
        }
        
        public static string DeleteTopicsHeader {
            get {
                return ResourceManager.GetString("DeleteTopicsHeader", resourceCulture);
            }
        }
        
        public static string DeletedBy {
            get {
                return ResourceManager.GetString("DeletedBy", resourceCulture);
            }
        }
        
        public static string DeletionDate {
            get {
                return ResourceManager.GetString("DeletionDate", resourceCulture);
            }
        }
        
        public static string Delivered {
            get {
                return ResourceManager.GetString("Delivered", resourceCulture);
            }
        }
        
        public static string DeliveryThroughput {
            get {
                return ResourceManager.GetString("DeliveryThroughput", resourceCulture);
            }
        }
        
        public static string Density {
            get {
                return ResourceManager.GetString("Density", resourceCulture);
            }
        }
        
        public static string Deny {
            get {
                return ResourceManager.GetString("Deny", resourceCulture);
            }
        }
        
        public static string DeploySurvey {
            get {
                return ResourceManager.GetString("DeploySurvey", resourceCulture);
            }
        }
        
        public static string DeployedBy {
            get {
                return ResourceManager.GetString("DeployedBy", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DesiredDropRate {
            get {
                return ResourceManager.GetString("DesiredDropRate", resourceCulture);
            }
        }
        
        public static string Destination {
            get {
                return ResourceManager.GetString("Destination", resourceCulture);
            }
        }
        
        public static string DestinationFileName {
            get {
                return ResourceManager.GetString("DestinationFileName", resourceCulture);
            }
        }
        
        public static string DetailedAnswers {
            get {
                return ResourceManager.GetString("DetailedAnswers", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string Detractors {
            get {
                return ResourceManager.GetString("Detractors", resourceCulture);
            }
        }
        
        public static string DetractorsPercentage {
            get {
                return ResourceManager.GetString("DetractorsPercentage", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DeviceBrowser {
            get {
                return ResourceManager.GetString("DeviceBrowser", resourceCulture);
            }
        }
        
        public static string DeviceOSVersion {
            get {
                return ResourceManager.GetString("DeviceOSVersion", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string DialingMode {
            get {
                return ResourceManager.GetString("DialingMode", resourceCulture);
            }
        }
        
        public static string DichotomizedMultiple {
            get {
                return ResourceManager.GetString("DichotomizedMultiple", resourceCulture);
            }
        }
        
        public static string Dimensions {
            get {
                return ResourceManager.GetString("Dimensions", resourceCulture);
            }
        }
        
        public static string DisConnect {
            get {
                return ResourceManager.GetString("DisConnect", resourceCulture);
            }
        }
        
        public static string DisableAutoCollapse {
            get {
                return ResourceManager.GetString("DisableAutoCollapse", resourceCulture);
            }
        }
        
        public static string DisableChoice {
            get {
                return ResourceManager.GetString("DisableChoice", resourceCulture);
            }
        }
        
        public static string DisableColumns {
            get {
                return ResourceManager.GetString("DisableColumns", resourceCulture);
            }
        }
        
        public static string DisableForSurvey {
            get {
                return ResourceManager.GetString("DisableForSurvey", resourceCulture);
            }
        }
        
        public static string DisableRespondentIpPersistence {
            get {
                return ResourceManager.GetString("DisableRespondentIpPersistence", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string DisplayAllSelectedAndUnselectedTabs {
            get {
                return ResourceManager.GetString("DisplayAllSelectedAndUnselectedTabs", resourceCulture);
            }
        }
        
        public static string DisplayAmazonSESInformation {
            get {
                return ResourceManager.GetString("DisplayAmazonSESInformation", resourceCulture);
            }
        }
        
        public static string DisplayCalendar {
            get {
                return ResourceManager.GetString("DisplayCalendar", resourceCulture);
            }
        }
        
        public static string DisplayFrom {
            get {
                return ResourceManager.GetString("DisplayFrom", resourceCulture);
            }
        }
        
        public static string DisplayGridLines {
            get {
                return ResourceManager.GetString("DisplayGridLines", resourceCulture);
            }
        }
        
        public static string DisplayMessage {
            get {
                return ResourceManager.GetString("DisplayMessage", resourceCulture);
            }
        }
        
        public static string DisplayMobileSettingsOnly {
            get {
                return ResourceManager.GetString("DisplayMobileSettingsOnly", resourceCulture);
            }
        }
        
        public static string DisplayName {
            get {
                return ResourceManager.GetString("DisplayName", resourceCulture);
            }
        }
        
        public static string DisplayNoAnswer {
            get {
                return ResourceManager.GetString("DisplayNoAnswer", resourceCulture);
            }
        }
        
        public static string DisplayOptions {
            get {
                return ResourceManager.GetString("DisplayOptions", resourceCulture);
            }
        }
        
        public static string DisplayOrder {
            get {
                return ResourceManager.GetString("DisplayOrder", resourceCulture);
            }
        }
        
        public static string DisplaySeparateParts {
            get {
                return ResourceManager.GetString("DisplaySeparateParts", resourceCulture);
            }
        }
        
        public static string DisplayShortcuts {
            get {
                return ResourceManager.GetString("DisplayShortcuts", resourceCulture);
            }
        }
        
        public static string DisplayTextBox {
            get {
                return ResourceManager.GetString("DisplayTextBox", resourceCulture);
            }
        }
        
        public static string DisplayUntil {
            get {
                return ResourceManager.GetString("DisplayUntil", resourceCulture);
            }
        }
        
        public static string DisplayWhenSelected {
            get {
                return ResourceManager.GetString("DisplayWhenSelected", resourceCulture);
            }
        }
        
        public static string DispositionCode {
            get {
                return ResourceManager.GetString("DispositionCode", resourceCulture);
            }
        }
        
        public static string Distribution {
            get {
                return ResourceManager.GetString("Distribution", resourceCulture);
            }
        }
        
        public static string DistributionName {
            get {
                return ResourceManager.GetString("DistributionName", resourceCulture);
            }
        }
        
        public static string Distributions {
            get {
                return ResourceManager.GetString("Distributions", resourceCulture);
            }
        }
        
        public static string DoImport {
            get {
                return ResourceManager.GetString("DoImport", resourceCulture);
            }
        }
        
        public static string DoNotUseCookies {
            get {
                return ResourceManager.GetString("DoNotUseCookies", resourceCulture);
            }
        }
        
        public static string DontAskAgainDays {
            get {
                return ResourceManager.GetString("DontAskAgainDays", resourceCulture);
            }
        }
        
        public static string DontRenameVariables {
            get {
                return ResourceManager.GetString("DontRenameVariables", resourceCulture);
            }
        }
        
        public static string DontSave {
            get {
                return ResourceManager.GetString("DontSave", resourceCulture);
            }
        }
        
        public static string Dot {
            get {
                return ResourceManager.GetString("Dot", resourceCulture);
            }
        }
        
        public static string Dotted {
            get {
                return ResourceManager.GetString("Dotted", resourceCulture);
            }
        }
        
        public static string Double {
            get {
                return ResourceManager.GetString("Double", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DownloadAll {
            get {
                return ResourceManager.GetString("DownloadAll", resourceCulture);
            }
        }
        
        public static string DownloadFile {
            get {
                return ResourceManager.GetString("DownloadFile", resourceCulture);
            }
        }
        
        public static string DownloadResponses {
            get {
                return ResourceManager.GetString("DownloadResponses", resourceCulture);
            }
        }
        
        public static string DropOuts {
            get {
                return ResourceManager.GetString("DropOuts", resourceCulture);
            }
        }
        
        public static string DuplicateCodeBehavior {
            get {
                return ResourceManager.GetString("DuplicateCodeBehavior", resourceCulture);
            }
        }
        
        public static string DuplicateEmails {
            get {
                return ResourceManager.GetString("DuplicateEmails", resourceCulture);
            }
        }
        
        public static string DuplicatePhoneNumbersOption {
            get {
                return ResourceManager.GetString("DuplicatePhoneNumbersOption", resourceCulture);
            }
        }
        
        public static string DuplicateRecordNumbersOption {
            get {
                return ResourceManager.GetString("DuplicateRecordNumbersOption", resourceCulture);
            }
        }
        
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        public static string Dynamic {
            get {
                return ResourceManager.GetString("Dynamic", resourceCulture);
            }
        }
        
        public static string Each {
            get {
                return ResourceManager.GetString("Each", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditBackButton {
            get {
                return ResourceManager.GetString("EditBackButton", resourceCulture);
            }
        }
        
        public static string EditCardSort {
            get {
                return ResourceManager.GetString("EditCardSort", resourceCulture);
            }
        }
        
        public static string EditCellLogic {
            get {
                return ResourceManager.GetString("EditCellLogic", resourceCulture);
            }
        }
        
        public static string EditCheckBox {
            get {
                return ResourceManager.GetString("EditCheckBox", resourceCulture);
            }
        }
        
        public static string EditChoice {
            get {
                return ResourceManager.GetString("EditChoice", resourceCulture);
            }
        }
        
        public static string EditChoiceText {
            get {
                return ResourceManager.GetString("EditChoiceText", resourceCulture);
            }
        }
        
        public static string EditChoices {
            get {
                return ResourceManager.GetString("EditChoices", resourceCulture);
            }
        }
        
        public static string EditClearButton {
            get {
                return ResourceManager.GetString("EditClearButton", resourceCulture);
            }
        }
        
        public static string EditColumn {
            get {
                return ResourceManager.GetString("EditColumn", resourceCulture);
            }
        }
        
        public static string EditColumnLogic {
            get {
                return ResourceManager.GetString("EditColumnLogic", resourceCulture);
            }
        }
        
        public static string EditDistribution {
            get {
                return ResourceManager.GetString("EditDistribution", resourceCulture);
            }
        }
        
        public static string EditDragDropRanking {
            get {
                return ResourceManager.GetString("EditDragDropRanking", resourceCulture);
            }
        }
        
        public static string EditDropDown {
            get {
                return ResourceManager.GetString("EditDropDown", resourceCulture);
            }
        }
        
        public static string EditEditBox {
            get {
                return ResourceManager.GetString("EditEditBox", resourceCulture);
            }
        }
        
        public static string EditErrorMessage {
            get {
                return ResourceManager.GetString("EditErrorMessage", resourceCulture);
            }
        }
        
        public static string EditGrid {
            get {
                return ResourceManager.GetString("EditGrid", resourceCulture);
            }
        }
        
        public static string EditImage {
            get {
                return ResourceManager.GetString("EditImage", resourceCulture);
            }
        }
        
        public static string EditImageArea {
            get {
                return ResourceManager.GetString("EditImageArea", resourceCulture);
            }
        }
        
        public static string EditImageButton {
            get {
                return ResourceManager.GetString("EditImageButton", resourceCulture);
            }
        }
        
        public static string EditLanguageSelector {
            get {
                return ResourceManager.GetString("EditLanguageSelector", resourceCulture);
            }
        }
        
        public static string EditLogic {
            get {
                return ResourceManager.GetString("EditLogic", resourceCulture);
            }
        }
        
        public static string EditLongTable {
            get {
                return ResourceManager.GetString("EditLongTable", resourceCulture);
            }
        }
        
        public static string EditMultiple {
            get {
                return ResourceManager.GetString("EditMultiple", resourceCulture);
            }
        }
        
        public static string EditNavigationBar {
            get {
                return ResourceManager.GetString("EditNavigationBar", resourceCulture);
            }
        }
        
        public static string EditNextButton {
            get {
                return ResourceManager.GetString("EditNextButton", resourceCulture);
            }
        }
        
        public static string EditOpenEnd {
            get {
                return ResourceManager.GetString("EditOpenEnd", resourceCulture);
            }
        }
        
        public static string EditPageBackground {
            get {
                return ResourceManager.GetString("EditPageBackground", resourceCulture);
            }
        }
        
        public static string EditPageBody {
            get {
                return ResourceManager.GetString("EditPageBody", resourceCulture);
            }
        }
        
        public static string EditPageFooter {
            get {
                return ResourceManager.GetString("EditPageFooter", resourceCulture);
            }
        }
        
        public static string EditPageHeader {
            get {
                return ResourceManager.GetString("EditPageHeader", resourceCulture);
            }
        }
        
        public static string EditPageSetup {
            get {
                return ResourceManager.GetString("EditPageSetup", resourceCulture);
            }
        }
        
        public static string EditPageTitle {
            get {
                return ResourceManager.GetString("EditPageTitle", resourceCulture);
            }
        }
        
        public static string EditPermissions {
            get {
                return ResourceManager.GetString("EditPermissions", resourceCulture);
            }
        }
        
        public static string EditPositions {
            get {
                return ResourceManager.GetString("EditPositions", resourceCulture);
            }
        }
        
        public static string EditProgressBar {
            get {
                return ResourceManager.GetString("EditProgressBar", resourceCulture);
            }
        }
        
        public static string EditProperties {
            get {
                return ResourceManager.GetString("EditProperties", resourceCulture);
            }
        }
        
        public static string EditQuestionBackground {
            get {
                return ResourceManager.GetString("EditQuestionBackground", resourceCulture);
            }
        }
        
        public static string EditQuestionBlockBackground {
            get {
                return ResourceManager.GetString("EditQuestionBlockBackground", resourceCulture);
            }
        }
        
        public static string EditQuestionChoices {
            get {
                return ResourceManager.GetString("EditQuestionChoices", resourceCulture);
            }
        }
        
        public static string EditQuestionName {
            get {
                return ResourceManager.GetString("EditQuestionName", resourceCulture);
            }
        }
        
        public static string EditQuestionText {
            get {
                return ResourceManager.GetString("EditQuestionText", resourceCulture);
            }
        }
        
        public static string EditQuestionnaire {
            get {
                return ResourceManager.GetString("EditQuestionnaire", resourceCulture);
            }
        }
        
        public static string EditQuitButton {
            get {
                return ResourceManager.GetString("EditQuitButton", resourceCulture);
            }
        }
        
        public static string EditRadioButton {
            get {
                return ResourceManager.GetString("EditRadioButton", resourceCulture);
            }
        }
        
        public static string EditResponses {
            get {
                return ResourceManager.GetString("EditResponses", resourceCulture);
            }
        }
        
        public static string EditRow {
            get {
                return ResourceManager.GetString("EditRow", resourceCulture);
            }
        }
        
        public static string EditRowLogic {
            get {
                return ResourceManager.GetString("EditRowLogic", resourceCulture);
            }
        }
        
        public static string EditSchedule {
            get {
                return ResourceManager.GetString("EditSchedule", resourceCulture);
            }
        }
        
        public static string EditSentimentPerformance {
            get {
                return ResourceManager.GetString("EditSentimentPerformance", resourceCulture);
            }
        }
        
        public static string EditSettings {
            get {
                return ResourceManager.GetString("EditSettings", resourceCulture);
            }
        }
        
        public static string EditStarRating {
            get {
                return ResourceManager.GetString("EditStarRating", resourceCulture);
            }
        }
        
        public static string EditSurveyShortcut {
            get {
                return ResourceManager.GetString("EditSurveyShortcut", resourceCulture);
            }
        }
        
        public static string EditTerminateButton {
            get {
                return ResourceManager.GetString("EditTerminateButton", resourceCulture);
            }
        }
        
        public static string EditTextArea {
            get {
                return ResourceManager.GetString("EditTextArea", resourceCulture);
            }
        }
        
        public static string EditTopicsHeaderTitle {
            get {
                return ResourceManager.GetString("EditTopicsHeaderTitle", resourceCulture);
            }
        }
        
        public static string EditUsers {
            get {
                return ResourceManager.GetString("EditUsers", resourceCulture);
            }
        }
        
        public static string EditablePreCode {
            get {
                return ResourceManager.GetString("EditablePreCode", resourceCulture);
            }
        }
        
        public static string ElapsedDays {
            get {
                return ResourceManager.GetString("ElapsedDays", resourceCulture);
            }
        }
        
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        public static string EliminateChoicesIfVariablesAnswered {
            get {
                return ResourceManager.GetString("EliminateChoicesIfVariablesAnswered", resourceCulture);
            }
        }
        
        public static string EliminateChoicesIfVariablesNotAnswered {
            get {
                return ResourceManager.GetString("EliminateChoicesIfVariablesNotAnswered", resourceCulture);
            }
        }
        
        public static string EliminationExcludedFields {
            get {
                return ResourceManager.GetString("EliminationExcludedFields", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailAddresses {
            get {
                return ResourceManager.GetString("EmailAddresses", resourceCulture);
            }
        }
        
        public static string EmailCC {
            get {
                return ResourceManager.GetString("EmailCC", resourceCulture);
            }
        }
        
        public static string EmailFrom {
            get {
                return ResourceManager.GetString("EmailFrom", resourceCulture);
            }
        }
        
        public static string EmailInvitation {
            get {
                return ResourceManager.GetString("EmailInvitation", resourceCulture);
            }
        }
        
        public static string EmailReplyTo {
            get {
                return ResourceManager.GetString("EmailReplyTo", resourceCulture);
            }
        }
        
        public static string EmailStatus {
            get {
                return ResourceManager.GetString("EmailStatus", resourceCulture);
            }
        }
        
        public static string EmailTo {
            get {
                return ResourceManager.GetString("EmailTo", resourceCulture);
            }
        }
        
        public static string EmbedQuestion {
            get {
                return ResourceManager.GetString("EmbedQuestion", resourceCulture);
            }
        }
        
        public static string EmptyPipingText {
            get {
                return ResourceManager.GetString("EmptyPipingText", resourceCulture);
            }
        }
        
        public static string EnableAutoAdvance {
            get {
                return ResourceManager.GetString("EnableAutoAdvance", resourceCulture);
            }
        }
        
        public static string EnableAxisHighlighting {
            get {
                return ResourceManager.GetString("EnableAxisHighlighting", resourceCulture);
            }
        }
        
        public static string EnableAxisSelection {
            get {
                return ResourceManager.GetString("EnableAxisSelection", resourceCulture);
            }
        }
        
        public static string EnableByBlockSetting {
            get {
                return ResourceManager.GetString("EnableByBlockSetting", resourceCulture);
            }
        }
        
        public static string EnableColumnFilters {
            get {
                return ResourceManager.GetString("EnableColumnFilters", resourceCulture);
            }
        }
        
        public static string EnableForSurvey {
            get {
                return ResourceManager.GetString("EnableForSurvey", resourceCulture);
            }
        }
        
        public static string EnableLooping {
            get {
                return ResourceManager.GetString("EnableLooping", resourceCulture);
            }
        }
        
        public static string EnableNavigation {
            get {
                return ResourceManager.GetString("EnableNavigation", resourceCulture);
            }
        }
        
        public static string EnableSoftPrompting {
            get {
                return ResourceManager.GetString("EnableSoftPrompting", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string EncloseValuesInDoubleQuotes {
            get {
                return ResourceManager.GetString("EncloseValuesInDoubleQuotes", resourceCulture);
            }
        }
        
        public static string Encoding {
            get {
                return ResourceManager.GetString("Encoding", resourceCulture);
            }
        }
        
        public static string EndDate {
            get {
                return ResourceManager.GetString("EndDate", resourceCulture);
            }
        }
        
        public static string EndDateTime {
            get {
                return ResourceManager.GetString("EndDateTime", resourceCulture);
            }
        }
        
        public static string EndQuestion {
            get {
                return ResourceManager.GetString("EndQuestion", resourceCulture);
            }
        }
        
        public static string EnforceValidation {
            get {
                return ResourceManager.GetString("EnforceValidation", resourceCulture);
            }
        }
        
        public static string EnglishMessage {
            get {
                return ResourceManager.GetString("EnglishMessage", resourceCulture);
            }
        }
        
        public static string EnglishTitle {
            get {
                return ResourceManager.GetString("EnglishTitle", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorCode {
            get {
                return ResourceManager.GetString("ErrorCode", resourceCulture);
            }
        }
        
        public static string ErrorCount {
            get {
                return ResourceManager.GetString("ErrorCount", resourceCulture);
            }
        }
        
        public static string ErrorLabel {
            get {
                return ResourceManager.GetString("ErrorLabel", resourceCulture);
            }
        }
        
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        public static string Every {
            get {
                return ResourceManager.GetString("Every", resourceCulture);
            }
        }
        
        public static string EveryFem {
            get {
                return ResourceManager.GetString("EveryFem", resourceCulture);
            }
        }
        
        public static string Exact {
            get {
                return ResourceManager.GetString("Exact", resourceCulture);
            }
        }
        
        public static string ExcelFile {
            get {
                return ResourceManager.GetString("ExcelFile", resourceCulture);
            }
        }
        
        public static string ExcludeColumnsFromElimination {
            get {
                return ResourceManager.GetString("ExcludeColumnsFromElimination", resourceCulture);
            }
        }
        
        public static string ExcludePanelistsInSample {
            get {
                return ResourceManager.GetString("ExcludePanelistsInSample", resourceCulture);
            }
        }
        
        public static string ExcludeRowsFromElimination {
            get {
                return ResourceManager.GetString("ExcludeRowsFromElimination", resourceCulture);
            }
        }
        
        public static string ExcludeStatementsFromElimination {
            get {
                return ResourceManager.GetString("ExcludeStatementsFromElimination", resourceCulture);
            }
        }
        
        public static string ExcludeStopWords {
            get {
                return ResourceManager.GetString("ExcludeStopWords", resourceCulture);
            }
        }
        
        public static string ExcludedVariables {
            get {
                return ResourceManager.GetString("ExcludedVariables", resourceCulture);
            }
        }
        
        public static string Exclusive {
            get {
                return ResourceManager.GetString("Exclusive", resourceCulture);
            }
        }
        
        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }
        
        public static string ExecuteNow {
            get {
                return ResourceManager.GetString("ExecuteNow", resourceCulture);
            }
        }
        
        public static string ExistingPanelist {
            get {
                return ResourceManager.GetString("ExistingPanelist", resourceCulture);
            }
        }
        
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        public static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportAllFieldsHiddenAndRemoved {
            get {
                return ResourceManager.GetString("ExportAllFieldsHiddenAndRemoved", resourceCulture);
            }
        }
        
        public static string ExportBounces {
            get {
                return ResourceManager.GetString("ExportBounces", resourceCulture);
            }
        }
        
        public static string ExportExcelHeader {
            get {
                return ResourceManager.GetString("ExportExcelHeader", resourceCulture);
            }
        }
        
        public static string ExportJPEGHeader {
            get {
                return ResourceManager.GetString("ExportJPEGHeader", resourceCulture);
            }
        }
        
        public static string ExportPDFHeader {
            get {
                return ResourceManager.GetString("ExportPDFHeader", resourceCulture);
            }
        }
        
        public static string ExportPNGHeader {
            get {
                return ResourceManager.GetString("ExportPNGHeader", resourceCulture);
            }
        }
        
        public static string ExportPanelist {
            get {
                return ResourceManager.GetString("ExportPanelist", resourceCulture);
            }
        }
        
        public static string ExportResponses {
            get {
                return ResourceManager.GetString("ExportResponses", resourceCulture);
            }
        }
        
        public static string ExportTask {
            get {
                return ResourceManager.GetString("ExportTask", resourceCulture);
            }
        }
        
        public static string ExportToCSV {
            get {
                return ResourceManager.GetString("ExportToCSV", resourceCulture);
            }
        }
        
        public static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        public static string ExportUndelivered {
            get {
                return ResourceManager.GetString("ExportUndelivered", resourceCulture);
            }
        }
        
        public static string Expression {
            get {
                return ResourceManager.GetString("Expression", resourceCulture);
            }
        }
        
        public static string ExpressionType {
            get {
                return ResourceManager.GetString("ExpressionType", resourceCulture);
            }
        }
        
        public static string ExtractAllQuestions {
            get {
                return ResourceManager.GetString("ExtractAllQuestions", resourceCulture);
            }
        }
        
        public static string ExtractTask {
            get {
                return ResourceManager.GetString("ExtractTask", resourceCulture);
            }
        }
        
        public static string ExtractTimeZoneFromAreaCode {
            get {
                return ResourceManager.GetString("ExtractTimeZoneFromAreaCode", resourceCulture);
            }
        }
        
        public static string Extraction {
            get {
                return ResourceManager.GetString("Extraction", resourceCulture);
            }
        }
        
        public static string FacebookDistribution {
            get {
                return ResourceManager.GetString("FacebookDistribution", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        public static string Field {
            get {
                return ResourceManager.GetString("Field", resourceCulture);
            }
        }
        
        public static string FieldDelimiter {
            get {
                return ResourceManager.GetString("FieldDelimiter", resourceCulture);
            }
        }
        
        public static string FieldMapping {
            get {
                return ResourceManager.GetString("FieldMapping", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileDelimiter {
            get {
                return ResourceManager.GetString("FileDelimiter", resourceCulture);
            }
        }
        
        public static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", resourceCulture);
            }
        }
        
        public static string FileSizeKB {
            get {
                return ResourceManager.GetString("FileSizeKB", resourceCulture);
            }
        }
        
        public static string Filename {
            get {
                return ResourceManager.GetString("Filename", resourceCulture);
            }
        }
        
        public static string FilesCount {
            get {
                return ResourceManager.GetString("FilesCount", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string Filtered {
            get {
                return ResourceManager.GetString("Filtered", resourceCulture);
            }
        }
        
        public static string FilteredCases {
            get {
                return ResourceManager.GetString("FilteredCases", resourceCulture);
            }
        }
        
        public static string FindAll {
            get {
                return ResourceManager.GetString("FindAll", resourceCulture);
            }
        }
        
        public static string FindAndReplace {
            get {
                return ResourceManager.GetString("FindAndReplace", resourceCulture);
            }
        }
        
        public static string FindWhat {
            get {
                return ResourceManager.GetString("FindWhat", resourceCulture);
            }
        }
        
        public static string First {
            get {
                return ResourceManager.GetString("First", resourceCulture);
            }
        }
        
        public static string FirstCase {
            get {
                return ResourceManager.GetString("FirstCase", resourceCulture);
            }
        }
        
        public static string FirstClickVariableName {
            get {
                return ResourceManager.GetString("FirstClickVariableName", resourceCulture);
            }
        }
        
        public static string FirstColumnWidth {
            get {
                return ResourceManager.GetString("FirstColumnWidth", resourceCulture);
            }
        }
        
        public static string FirstInterview {
            get {
                return ResourceManager.GetString("FirstInterview", resourceCulture);
            }
        }
        
        public static string FirstLineContainsHeader {
            get {
                return ResourceManager.GetString("FirstLineContainsHeader", resourceCulture);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
            }
        }
        
        public static string FirstNameGrid {
            get {
                return ResourceManager.GetString("FirstNameGrid", resourceCulture);
            }
        }
        
        public static string Fixed {
            get {
                return ResourceManager.GetString("Fixed", resourceCulture);
            }
        }
        
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }
        
        public static string FollowCursorBottom {
            get {
                return ResourceManager.GetString("FollowCursorBottom", resourceCulture);
            }
        }
        
        public static string FollowCursorLeft {
            get {
                return ResourceManager.GetString("FollowCursorLeft", resourceCulture);
            }
        }
        
        public static string FollowCursorRight {
            get {
                return ResourceManager.GetString("FollowCursorRight", resourceCulture);
            }
        }
        
        public static string FollowCursorTop {
            get {
                return ResourceManager.GetString("FollowCursorTop", resourceCulture);
            }
        }
        
        public static string Font {
            get {
                return ResourceManager.GetString("Font", resourceCulture);
            }
        }
        
        public static string Formula {
            get {
                return ResourceManager.GetString("Formula", resourceCulture);
            }
        }
        
        public static string FrenchMessage {
            get {
                return ResourceManager.GetString("FrenchMessage", resourceCulture);
            }
        }
        
        public static string FrenchTitle {
            get {
                return ResourceManager.GetString("FrenchTitle", resourceCulture);
            }
        }
        
        public static string Freq {
            get {
                return ResourceManager.GetString("Freq", resourceCulture);
            }
        }
        
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        public static string FrequencyPeriod {
            get {
                return ResourceManager.GetString("FrequencyPeriod", resourceCulture);
            }
        }
        
        public static string Frequent {
            get {
                return ResourceManager.GetString("Frequent", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string FullSize {
            get {
                return ResourceManager.GetString("FullSize", resourceCulture);
            }
        }
        
        public static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneratePIN {
            get {
                return ResourceManager.GetString("GeneratePIN", resourceCulture);
            }
        }
        
        public static string GoTo {
            get {
                return ResourceManager.GetString("GoTo", resourceCulture);
            }
        }
        
        public static string GoalsCompleted {
            get {
                return ResourceManager.GetString("GoalsCompleted", resourceCulture);
            }
        }
        
        public static string GridChoicePrefix {
            get {
                return ResourceManager.GetString("GridChoicePrefix", resourceCulture);
            }
        }
        
        public static string GridColumnLabels {
            get {
                return ResourceManager.GetString("GridColumnLabels", resourceCulture);
            }
        }
        
        public static string GridColumnPrefix {
            get {
                return ResourceManager.GetString("GridColumnPrefix", resourceCulture);
            }
        }
        
        public static string GridHideIf {
            get {
                return ResourceManager.GetString("GridHideIf", resourceCulture);
            }
        }
        
        public static string GridLinesInterval {
            get {
                return ResourceManager.GetString("GridLinesInterval", resourceCulture);
            }
        }
        
        public static string GridRowLabels {
            get {
                return ResourceManager.GetString("GridRowLabels", resourceCulture);
            }
        }
        
        public static string GridRowPrefix {
            get {
                return ResourceManager.GetString("GridRowPrefix", resourceCulture);
            }
        }
        
        public static string Groove {
            get {
                return ResourceManager.GetString("Groove", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string GroupBy {
            get {
                return ResourceManager.GetString("GroupBy", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string HTMLContent {
            get {
                return ResourceManager.GetString("HTMLContent", resourceCulture);
            }
        }
        
        public static string HalfOpen {
            get {
                return ResourceManager.GetString("HalfOpen", resourceCulture);
            }
        }
        
        public static string HalfStars {
            get {
                return ResourceManager.GetString("HalfStars", resourceCulture);
            }
        }
        
        public static string Header {
            get {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }
        
        public static string HeatMapImageLabel {
            get {
                return ResourceManager.GetString("HeatMapImageLabel", resourceCulture);
            }
        }
        
        public static string HeatMapImageSetting {
            get {
                return ResourceManager.GetString("HeatMapImageSetting", resourceCulture);
            }
        }
        
        public static string HeatmapOriginalImage {
            get {
                return ResourceManager.GetString("HeatmapOriginalImage", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        public static string Hide {
            get {
                return ResourceManager.GetString("Hide", resourceCulture);
            }
        }
        
        public static string HideAddressesToRecipients {
            get {
                return ResourceManager.GetString("HideAddressesToRecipients", resourceCulture);
            }
        }
        
        public static string HideBackArrow {
            get {
                return ResourceManager.GetString("HideBackArrow", resourceCulture);
            }
        }
        
        public static string HideCursor {
            get {
                return ResourceManager.GetString("HideCursor", resourceCulture);
            }
        }
        
        public static string HideIf {
            get {
                return ResourceManager.GetString("HideIf", resourceCulture);
            }
        }
        
        public static string HideQuestionNavigator {
            get {
                return ResourceManager.GetString("HideQuestionNavigator", resourceCulture);
            }
        }
        
        public static string HideTableByDefault {
            get {
                return ResourceManager.GetString("HideTableByDefault", resourceCulture);
            }
        }
        
        public static string HideTableHeader {
            get {
                return ResourceManager.GetString("HideTableHeader", resourceCulture);
            }
        }
        
        public static string HideTablePageNavigation {
            get {
                return ResourceManager.GetString("HideTablePageNavigation", resourceCulture);
            }
        }
        
        public static string Highlight {
            get {
                return ResourceManager.GetString("Highlight", resourceCulture);
            }
        }
        
        public static string HighlightAreaColor {
            get {
                return ResourceManager.GetString("HighlightAreaColor", resourceCulture);
            }
        }
        
        public static string HighlightAreaOpacity {
            get {
                return ResourceManager.GetString("HighlightAreaOpacity", resourceCulture);
            }
        }
        
        public static string HighlightPerformance {
            get {
                return ResourceManager.GetString("HighlightPerformance", resourceCulture);
            }
        }
        
        public static string History {
            get {
                return ResourceManager.GetString("History", resourceCulture);
            }
        }
        
        public static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }
        
        public static string Hour {
            get {
                return ResourceManager.GetString("Hour", resourceCulture);
            }
        }
        
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        public static string HoursPlu {
            get {
                return ResourceManager.GetString("HoursPlu", resourceCulture);
            }
        }
        
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        public static string IfConditionIsMet {
            get {
                return ResourceManager.GetString("IfConditionIsMet", resourceCulture);
            }
        }
        
        public static string IfNotCompleted {
            get {
                return ResourceManager.GetString("IfNotCompleted", resourceCulture);
            }
        }
        
        public static string IfUserEnters {
            get {
                return ResourceManager.GetString("IfUserEnters", resourceCulture);
            }
        }
        
        public static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }
        
        public static string IgnoreAll {
            get {
                return ResourceManager.GetString("IgnoreAll", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageFromLibrary {
            get {
                return ResourceManager.GetString("ImageFromLibrary", resourceCulture);
            }
        }
        
        public static string ImageHeight {
            get {
                return ResourceManager.GetString("ImageHeight", resourceCulture);
            }
        }
        
        public static string ImageUrl {
            get {
                return ResourceManager.GetString("ImageUrl", resourceCulture);
            }
        }
        
        public static string ImageWidth {
            get {
                return ResourceManager.GetString("ImageWidth", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportAsInactiveSample {
            get {
                return ResourceManager.GetString("ImportAsInactiveSample", resourceCulture);
            }
        }
        
        public static string ImportBlankResponse {
            get {
                return ResourceManager.GetString("ImportBlankResponse", resourceCulture);
            }
        }
        
        public static string ImportCallHistory {
            get {
                return ResourceManager.GetString("ImportCallHistory", resourceCulture);
            }
        }
        
        public static string ImportCaseHistory {
            get {
                return ResourceManager.GetString("ImportCaseHistory", resourceCulture);
            }
        }
        
        public static string ImportExport {
            get {
                return ResourceManager.GetString("ImportExport", resourceCulture);
            }
        }
        
        public static string ImportFromCSV {
            get {
                return ResourceManager.GetString("ImportFromCSV", resourceCulture);
            }
        }
        
        public static string ImportHistory {
            get {
                return ResourceManager.GetString("ImportHistory", resourceCulture);
            }
        }
        
        public static string ImportIntoGroup {
            get {
                return ResourceManager.GetString("ImportIntoGroup", resourceCulture);
            }
        }
        
        public static string ImportLoopMentionMapping {
            get {
                return ResourceManager.GetString("ImportLoopMentionMapping", resourceCulture);
            }
        }
        
        public static string ImportNew {
            get {
                return ResourceManager.GetString("ImportNew", resourceCulture);
            }
        }
        
        public static string ImportPanelists {
            get {
                return ResourceManager.GetString("ImportPanelists", resourceCulture);
            }
        }
        
        public static string ImportRule {
            get {
                return ResourceManager.GetString("ImportRule", resourceCulture);
            }
        }
        
        public static string ImportStatus {
            get {
                return ResourceManager.GetString("ImportStatus", resourceCulture);
            }
        }
        
        public static string ImportStrataQuotaDefinitions {
            get {
                return ResourceManager.GetString("ImportStrataQuotaDefinitions", resourceCulture);
            }
        }
        
        public static string ImportTask {
            get {
                return ResourceManager.GetString("ImportTask", resourceCulture);
            }
        }
        
        public static string ImportTimeSlots {
            get {
                return ResourceManager.GetString("ImportTimeSlots", resourceCulture);
            }
        }
        
        public static string Importation {
            get {
                return ResourceManager.GetString("Importation", resourceCulture);
            }
        }
        
        public static string ImportationId {
            get {
                return ResourceManager.GetString("ImportationId", resourceCulture);
            }
        }
        
        public static string ImportationType {
            get {
                return ResourceManager.GetString("ImportationType", resourceCulture);
            }
        }
        
        public static string Imported {
            get {
                return ResourceManager.GetString("Imported", resourceCulture);
            }
        }
        
        public static string ImportedBy {
            get {
                return ResourceManager.GetString("ImportedBy", resourceCulture);
            }
        }
        
        public static string ImportedOn {
            get {
                return ResourceManager.GetString("ImportedOn", resourceCulture);
            }
        }
        
        public static string ImportedPanelist {
            get {
                return ResourceManager.GetString("ImportedPanelist", resourceCulture);
            }
        }
        
        public static string InInterview {
            get {
                return ResourceManager.GetString("InInterview", resourceCulture);
            }
        }
        
        public static string InPercent {
            get {
                return ResourceManager.GetString("InPercent", resourceCulture);
            }
        }
        
        public static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        public static string IncludeCallBackSettings {
            get {
                return ResourceManager.GetString("IncludeCallBackSettings", resourceCulture);
            }
        }
        
        public static string IncludeCallHistory {
            get {
                return ResourceManager.GetString("IncludeCallHistory", resourceCulture);
            }
        }
        
        public static string IncludeCallbackSetting {
            get {
                return ResourceManager.GetString("IncludeCallbackSetting", resourceCulture);
            }
        }
        
        public static string IncludeFieldOptions {
            get {
                return ResourceManager.GetString("IncludeFieldOptions", resourceCulture);
            }
        }
        
        public static string IncludeFiles {
            get {
                return ResourceManager.GetString("IncludeFiles", resourceCulture);
            }
        }
        
        public static string IncludeHeader {
            get {
                return ResourceManager.GetString("IncludeHeader", resourceCulture);
            }
        }
        
        public static string IncludeLabel {
            get {
                return ResourceManager.GetString("IncludeLabel", resourceCulture);
            }
        }
        
        public static string IncludeLabels {
            get {
                return ResourceManager.GetString("IncludeLabels", resourceCulture);
            }
        }
        
        public static string IncludeOpenEnds {
            get {
                return ResourceManager.GetString("IncludeOpenEnds", resourceCulture);
            }
        }
        
        public static string IncludeQuotas {
            get {
                return ResourceManager.GetString("IncludeQuotas", resourceCulture);
            }
        }
        
        public static string IncludeRolesAndAssignments {
            get {
                return ResourceManager.GetString("IncludeRolesAndAssignments", resourceCulture);
            }
        }
        
        public static string IncludeRolesInfo {
            get {
                return ResourceManager.GetString("IncludeRolesInfo", resourceCulture);
            }
        }
        
        public static string IncludeSelectedQuestions {
            get {
                return ResourceManager.GetString("IncludeSelectedQuestions", resourceCulture);
            }
        }
        
        public static string IncludeTimeSlots {
            get {
                return ResourceManager.GetString("IncludeTimeSlots", resourceCulture);
            }
        }
        
        public static string InclusionFormula {
            get {
                return ResourceManager.GetString("InclusionFormula", resourceCulture);
            }
        }
        
        public static string IncomingMailbox {
            get {
                return ResourceManager.GetString("IncomingMailbox", resourceCulture);
            }
        }
        
        public static string IncrementQuestion {
            get {
                return ResourceManager.GetString("IncrementQuestion", resourceCulture);
            }
        }
        
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        public static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }
        
        public static string InputHeight {
            get {
                return ResourceManager.GetString("InputHeight", resourceCulture);
            }
        }
        
        public static string InputVariableName {
            get {
                return ResourceManager.GetString("InputVariableName", resourceCulture);
            }
        }
        
        public static string InputWidth {
            get {
                return ResourceManager.GetString("InputWidth", resourceCulture);
            }
        }
        
        public static string InsertStratumAbove {
            get {
                return ResourceManager.GetString("InsertStratumAbove", resourceCulture);
            }
        }
        
        public static string InsertStratumBelow {
            get {
                return ResourceManager.GetString("InsertStratumBelow", resourceCulture);
            }
        }
        
        public static string InsertVariable {
            get {
                return ResourceManager.GetString("InsertVariable", resourceCulture);
            }
        }
        
        public static string Inset {
            get {
                return ResourceManager.GetString("Inset", resourceCulture);
            }
        }
        
        public static string InsufficientData {
            get {
                return ResourceManager.GetString("InsufficientData", resourceCulture);
            }
        }
        
        public static string Integrations {
            get {
                return ResourceManager.GetString("Integrations", resourceCulture);
            }
        }
        
        public static string IntegrationsEnableSalesforce {
            get {
                return ResourceManager.GetString("IntegrationsEnableSalesforce", resourceCulture);
            }
        }
        
        public static string IntegrationsEnableTorriraIntelligence {
            get {
                return ResourceManager.GetString("IntegrationsEnableTorriraIntelligence", resourceCulture);
            }
        }
        
        public static string Interrupted {
            get {
                return ResourceManager.GetString("Interrupted", resourceCulture);
            }
        }
        
        public static string InterviewDays {
            get {
                return ResourceManager.GetString("InterviewDays", resourceCulture);
            }
        }
        
        public static string InterviewStarted {
            get {
                return ResourceManager.GetString("InterviewStarted", resourceCulture);
            }
        }
        
        public static string Interviewer {
            get {
                return ResourceManager.GetString("Interviewer", resourceCulture);
            }
        }
        
        public static string InterviewerId {
            get {
                return ResourceManager.GetString("InterviewerId", resourceCulture);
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
        
        public static string InvalidAnswerAsOpenEnd {
            get {
                return ResourceManager.GetString("InvalidAnswerAsOpenEnd", resourceCulture);
            }
        }
        
        public static string InvalidResponses {
            get {
                return ResourceManager.GetString("InvalidResponses", resourceCulture);
            }
        }
        
        public static string InverseRendering {
            get {
                return ResourceManager.GetString("InverseRendering", resourceCulture);
            }
        }
        
        public static string InvitedCompleted {
            get {
                return ResourceManager.GetString("InvitedCompleted", resourceCulture);
            }
        }
        
        public static string InvitedNotCompleted {
            get {
                return ResourceManager.GetString("InvitedNotCompleted", resourceCulture);
            }
        }
        
        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }
        
        public static string IsEnabled {
            get {
                return ResourceManager.GetString("IsEnabled", resourceCulture);
            }
        }
        
        public static string IsRead {
            get {
                return ResourceManager.GetString("IsRead", resourceCulture);
            }
        }
        
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        public static string ItemId {
            get {
                return ResourceManager.GetString("ItemId", resourceCulture);
            }
        }
        
        public static string IvrmmServer {
            get {
                return ResourceManager.GetString("IvrmmServer", resourceCulture);
            }
        }
        
        public static string JSONPath {
            get {
                return ResourceManager.GetString("JSONPath", resourceCulture);
            }
        }
        
        public static string JavaSupport {
            get {
                return ResourceManager.GetString("JavaSupport", resourceCulture);
            }
        }
        
        public static string Join {
            get {
                return ResourceManager.GetString("Join", resourceCulture);
            }
        }
        
        public static string KeepOnClient {
            get {
                return ResourceManager.GetString("KeepOnClient", resourceCulture);
            }
        }
        
        public static string Keywords {
            get {
                return ResourceManager.GetString("Keywords", resourceCulture);
            }
        }
        
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        public static string LabelsHeader {
            get {
                return ResourceManager.GetString("LabelsHeader", resourceCulture);
            }
        }
        
        public static string LabelsPosition {
            get {
                return ResourceManager.GetString("LabelsPosition", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string LargeSize {
            get {
                return ResourceManager.GetString("LargeSize", resourceCulture);
            }
        }
        
        public static string Last6Months {
            get {
                return ResourceManager.GetString("Last6Months", resourceCulture);
            }
        }
        
        public static string LastAccessed {
            get {
                return ResourceManager.GetString("LastAccessed", resourceCulture);
            }
        }
        
        public static string LastActivity {
            get {
                return ResourceManager.GetString("LastActivity", resourceCulture);
            }
        }
        
        public static string LastCall {
            get {
                return ResourceManager.GetString("LastCall", resourceCulture);
            }
        }
        
        public static string LastCallResult {
            get {
                return ResourceManager.GetString("LastCallResult", resourceCulture);
            }
        }
        
        public static string LastCase {
            get {
                return ResourceManager.GetString("LastCase", resourceCulture);
            }
        }
        
        public static string LastClickVariableName {
            get {
                return ResourceManager.GetString("LastClickVariableName", resourceCulture);
            }
        }
        
        public static string LastConnectionDateGrid {
            get {
                return ResourceManager.GetString("LastConnectionDateGrid", resourceCulture);
            }
        }
        
        public static string LastConnectionStatus {
            get {
                return ResourceManager.GetString("LastConnectionStatus", resourceCulture);
            }
        }
        
        public static string LastDialingMode {
            get {
                return ResourceManager.GetString("LastDialingMode", resourceCulture);
            }
        }
        
        public static string LastEditBy {
            get {
                return ResourceManager.GetString("LastEditBy", resourceCulture);
            }
        }
        
        public static string LastEditOn {
            get {
                return ResourceManager.GetString("LastEditOn", resourceCulture);
            }
        }
        
        public static string LastExecutionResult {
            get {
                return ResourceManager.GetString("LastExecutionResult", resourceCulture);
            }
        }
        
        public static string LastInterview {
            get {
                return ResourceManager.GetString("LastInterview", resourceCulture);
            }
        }
        
        public static string LastModifiedBy {
            get {
                return ResourceManager.GetString("LastModifiedBy", resourceCulture);
            }
        }
        
        public static string LastModifiedByGrid {
            get {
                return ResourceManager.GetString("LastModifiedByGrid", resourceCulture);
            }
        }
        
        public static string LastModifiedOn {
            get {
                return ResourceManager.GetString("LastModifiedOn", resourceCulture);
            }
        }
        
        public static string LastMonth {
            get {
                return ResourceManager.GetString("LastMonth", resourceCulture);
            }
        }
        
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        public static string LastNameGrid {
            get {
                return ResourceManager.GetString("LastNameGrid", resourceCulture);
            }
        }
        
        public static string LastQuestion {
            get {
                return ResourceManager.GetString("LastQuestion", resourceCulture);
            }
        }
        
        public static string LastQuestionButtonDefaultImage {
            get {
                return ResourceManager.GetString("LastQuestionButtonDefaultImage", resourceCulture);
            }
        }
        
        public static string LastQuestionButtonHoverImage {
            get {
                return ResourceManager.GetString("LastQuestionButtonHoverImage", resourceCulture);
            }
        }
        
        public static string LastQuestionCaption {
            get {
                return ResourceManager.GetString("LastQuestionCaption", resourceCulture);
            }
        }
        
        public static string LastQuestionTooltip {
            get {
                return ResourceManager.GetString("LastQuestionTooltip", resourceCulture);
            }
        }
        
        public static string LastRequest {
            get {
                return ResourceManager.GetString("LastRequest", resourceCulture);
            }
        }
        
        public static string LastRespondent {
            get {
                return ResourceManager.GetString("LastRespondent", resourceCulture);
            }
        }
        
        public static string LastRun {
            get {
                return ResourceManager.GetString("LastRun", resourceCulture);
            }
        }
        
        public static string LastRunDateTime {
            get {
                return ResourceManager.GetString("LastRunDateTime", resourceCulture);
            }
        }
        
        public static string LastUpdate {
            get {
                return ResourceManager.GetString("LastUpdate", resourceCulture);
            }
        }
        
        public static string LastWeek {
            get {
                return ResourceManager.GetString("LastWeek", resourceCulture);
            }
        }
        
        public static string LastYear {
            get {
                return ResourceManager.GetString("LastYear", resourceCulture);
            }
        }
        
        public static string Layout {
            get {
                return ResourceManager.GetString("Layout", resourceCulture);
            }
        }
        
        public static string LearnMore {
            get {
                return ResourceManager.GetString("LearnMore", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftBottom {
            get {
                return ResourceManager.GetString("LeftBottom", resourceCulture);
            }
        }
        
        public static string LeftCenter {
            get {
                return ResourceManager.GetString("LeftCenter", resourceCulture);
            }
        }
        
        public static string LeftFrame {
            get {
                return ResourceManager.GetString("LeftFrame", resourceCulture);
            }
        }
        
        public static string LeftLabel {
            get {
                return ResourceManager.GetString("LeftLabel", resourceCulture);
            }
        }
        
        public static string LeftTop {
            get {
                return ResourceManager.GetString("LeftTop", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string LessPopular {
            get {
                return ResourceManager.GetString("LessPopular", resourceCulture);
            }
        }
        
        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        public static string LicenceNotificationThreshold {
            get {
                return ResourceManager.GetString("LicenceNotificationThreshold", resourceCulture);
            }
        }
        
        public static string LicensePackage {
            get {
                return ResourceManager.GetString("LicensePackage", resourceCulture);
            }
        }
        
        public static string LiftStratumRestriction {
            get {
                return ResourceManager.GetString("LiftStratumRestriction", resourceCulture);
            }
        }
        
        public static string Lines {
            get {
                return ResourceManager.GetString("Lines", resourceCulture);
            }
        }
        
        public static string LinesAssignment {
            get {
                return ResourceManager.GetString("LinesAssignment", resourceCulture);
            }
        }
        
        public static string LinkColor {
            get {
                return ResourceManager.GetString("LinkColor", resourceCulture);
            }
        }
        
        public static string LinkToSurvey {
            get {
                return ResourceManager.GetString("LinkToSurvey", resourceCulture);
            }
        }
        
        public static string LinkedPanelists {
            get {
                return ResourceManager.GetString("LinkedPanelists", resourceCulture);
            }
        }
        
        public static string LinkedSamples {
            get {
                return ResourceManager.GetString("LinkedSamples", resourceCulture);
            }
        }
        
        public static string LinkedTo {
            get {
                return ResourceManager.GetString("LinkedTo", resourceCulture);
            }
        }
        
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string Lock {
            get {
                return ResourceManager.GetString("Lock", resourceCulture);
            }
        }
        
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        public static string LogId {
            get {
                return ResourceManager.GetString("LogId", resourceCulture);
            }
        }
        
        public static string LogIn {
            get {
                return ResourceManager.GetString("LogIn", resourceCulture);
            }
        }
        
        public static string LogOff {
            get {
                return ResourceManager.GetString("LogOff", resourceCulture);
            }
        }
        
        public static string LoggedInRespondentInput {
            get {
                return ResourceManager.GetString("LoggedInRespondentInput", resourceCulture);
            }
        }
        
        public static string LoginAccountPageTitle {
            get {
                return ResourceManager.GetString("LoginAccountPageTitle", resourceCulture);
            }
        }
        
        public static string LoginDateTime {
            get {
                return ResourceManager.GetString("LoginDateTime", resourceCulture);
            }
        }
        
        public static string LoginTime {
            get {
                return ResourceManager.GetString("LoginTime", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        public static string LogoAlignment {
            get {
                return ResourceManager.GetString("LogoAlignment", resourceCulture);
            }
        }
        
        public static string LogoutTime {
            get {
                return ResourceManager.GetString("LogoutTime", resourceCulture);
            }
        }
        
        public static string LongLabel {
            get {
                return ResourceManager.GetString("LongLabel", resourceCulture);
            }
        }
        
        public static string LongTable {
            get {
                return ResourceManager.GetString("LongTable", resourceCulture);
            }
        }
        
        public static string LongTables {
            get {
                return ResourceManager.GetString("LongTables", resourceCulture);
            }
        }
        
        public static string LookAndFeel {
            get {
                return ResourceManager.GetString("LookAndFeel", resourceCulture);
            }
        }
        
        public static string LookupTable {
            get {
                return ResourceManager.GetString("LookupTable", resourceCulture);
            }
        }
        
        public static string LookupTableAddChoiceButtonLabel {
            get {
                return ResourceManager.GetString("LookupTableAddChoiceButtonLabel", resourceCulture);
            }
        }
        
        public static string LookupTableAll {
            get {
                return ResourceManager.GetString("LookupTableAll", resourceCulture);
            }
        }
        
        public static string LookupTableNameGrid {
            get {
                return ResourceManager.GetString("LookupTableNameGrid", resourceCulture);
            }
        }
        
        public static string LookupTableNameTitle {
            get {
                return ResourceManager.GetString("LookupTableNameTitle", resourceCulture);
            }
        }
        
        public static string LookupTableSelected {
            get {
                return ResourceManager.GetString("LookupTableSelected", resourceCulture);
            }
        }
        
        public static string LookupTableUnselected {
            get {
                return ResourceManager.GetString("LookupTableUnselected", resourceCulture);
            }
        }
        
        public static string Loop {
            get {
                return ResourceManager.GetString("Loop", resourceCulture);
            }
        }
        
        public static string LoopQuestions {
            get {
                return ResourceManager.GetString("LoopQuestions", resourceCulture);
            }
        }
        
        public static string LoopTo {
            get {
                return ResourceManager.GetString("LoopTo", resourceCulture);
            }
        }
        
        public static string MSILine {
            get {
                return ResourceManager.GetString("MSILine", resourceCulture);
            }
        }
        
        public static string MakeHidden {
            get {
                return ResourceManager.GetString("MakeHidden", resourceCulture);
            }
        }
        
        public static string MakePublic {
            get {
                return ResourceManager.GetString("MakePublic", resourceCulture);
            }
        }
        
        public static string MakeVisible {
            get {
                return ResourceManager.GetString("MakeVisible", resourceCulture);
            }
        }
        
        public static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        public static string ManageCategories {
            get {
                return ResourceManager.GetString("ManageCategories", resourceCulture);
            }
        }
        
        public static string ManageCustomFields {
            get {
                return ResourceManager.GetString("ManageCustomFields", resourceCulture);
            }
        }
        
        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }
        
        public static string Margin {
            get {
                return ResourceManager.GetString("Margin", resourceCulture);
            }
        }
        
        public static string MarginWidth {
            get {
                return ResourceManager.GetString("MarginWidth", resourceCulture);
            }
        }
        
        public static string MarkAsRead {
            get {
                return ResourceManager.GetString("MarkAsRead", resourceCulture);
            }
        }
        
        public static string MarkAsUnRead {
            get {
                return ResourceManager.GetString("MarkAsUnRead", resourceCulture);
            }
        }
        
        public static string MarketSightBaseUrl {
            get {
                return ResourceManager.GetString("MarketSightBaseUrl", resourceCulture);
            }
        }
        
        public static string MarketSightClientId {
            get {
                return ResourceManager.GetString("MarketSightClientId", resourceCulture);
            }
        }
        
        public static string MarketSightClientSecret {
            get {
                return ResourceManager.GetString("MarketSightClientSecret", resourceCulture);
            }
        }
        
        public static string MarketSightId {
            get {
                return ResourceManager.GetString("MarketSightId", resourceCulture);
            }
        }
        
        public static string Mask {
            get {
                return ResourceManager.GetString("Mask", resourceCulture);
            }
        }
        
        public static string MatchCase {
            get {
                return ResourceManager.GetString("MatchCase", resourceCulture);
            }
        }
        
        public static string MatchWholeWord {
            get {
                return ResourceManager.GetString("MatchWholeWord", resourceCulture);
            }
        }
        
        public static string Matrix {
            get {
                return ResourceManager.GetString("Matrix", resourceCulture);
            }
        }
        
        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        public static string MaxAgents {
            get {
                return ResourceManager.GetString("MaxAgents", resourceCulture);
            }
        }
        
        public static string MaxAllowedAnswers {
            get {
                return ResourceManager.GetString("MaxAllowedAnswers", resourceCulture);
            }
        }
        
        public static string MaxBorderSize {
            get {
                return ResourceManager.GetString("MaxBorderSize", resourceCulture);
            }
        }
        
        public static string MaxCodedAnswers {
            get {
                return ResourceManager.GetString("MaxCodedAnswers", resourceCulture);
            }
        }
        
        public static string MaxConcurrentConnections {
            get {
                return ResourceManager.GetString("MaxConcurrentConnections", resourceCulture);
            }
        }
        
        public static string MaxFileSize {
            get {
                return ResourceManager.GetString("MaxFileSize", resourceCulture);
            }
        }
        
        public static string MaxLength {
            get {
                return ResourceManager.GetString("MaxLength", resourceCulture);
            }
        }
        
        public static string MaxLines {
            get {
                return ResourceManager.GetString("MaxLines", resourceCulture);
            }
        }
        
        public static string MaxLoopSize {
            get {
                return ResourceManager.GetString("MaxLoopSize", resourceCulture);
            }
        }
        
        public static string MaxRecordSize {
            get {
                return ResourceManager.GetString("MaxRecordSize", resourceCulture);
            }
        }
        
        public static string MaxResponseTime {
            get {
                return ResourceManager.GetString("MaxResponseTime", resourceCulture);
            }
        }
        
        public static string MaxResults {
            get {
                return ResourceManager.GetString("MaxResults", resourceCulture);
            }
        }
        
        public static string MaxSize {
            get {
                return ResourceManager.GetString("MaxSize", resourceCulture);
            }
        }
        
        public static string MaxTimeBeforeDrop {
            get {
                return ResourceManager.GetString("MaxTimeBeforeDrop", resourceCulture);
            }
        }
        
        public static string MaxValue {
            get {
                return ResourceManager.GetString("MaxValue", resourceCulture);
            }
        }
        
        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        public static string MaximumLength {
            get {
                return ResourceManager.GetString("MaximumLength", resourceCulture);
            }
        }
        
        public static string MaximumNumberOfLines {
            get {
                return ResourceManager.GetString("MaximumNumberOfLines", resourceCulture);
            }
        }
        
        public static string MaximumRecordWidth {
            get {
                return ResourceManager.GetString("MaximumRecordWidth", resourceCulture);
            }
        }
        
        public static string MaximumValue {
            get {
                return ResourceManager.GetString("MaximumValue", resourceCulture);
            }
        }
        
        public static string Mean {
            get {
                return ResourceManager.GetString("Mean", resourceCulture);
            }
        }
        
        public static string MediumSize {
            get {
                return ResourceManager.GetString("MediumSize", resourceCulture);
            }
        }
        
        public static string Mention {
            get {
                return ResourceManager.GetString("Mention", resourceCulture);
            }
        }
        
        public static string MergeCells {
            get {
                return ResourceManager.GetString("MergeCells", resourceCulture);
            }
        }
        
        public static string MergeLeftLabel {
            get {
                return ResourceManager.GetString("MergeLeftLabel", resourceCulture);
            }
        }
        
        public static string MergeMultipleMentionOpenEnds {
            get {
                return ResourceManager.GetString("MergeMultipleMentionOpenEnds", resourceCulture);
            }
        }
        
        public static string MergeRightLabel {
            get {
                return ResourceManager.GetString("MergeRightLabel", resourceCulture);
            }
        }
        
        public static string MergeSelection {
            get {
                return ResourceManager.GetString("MergeSelection", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        public static string Mfa {
            get {
                return ResourceManager.GetString("Mfa", resourceCulture);
            }
        }
        
        public static string MfaCodeNotReceived {
            get {
                return ResourceManager.GetString("MfaCodeNotReceived", resourceCulture);
            }
        }
        
        public static string MfaResendCode {
            get {
                return ResourceManager.GetString("MfaResendCode", resourceCulture);
            }
        }
        
        public static string Middle {
            get {
                return ResourceManager.GetString("Middle", resourceCulture);
            }
        }
        
        public static string MiddleLabel {
            get {
                return ResourceManager.GetString("MiddleLabel", resourceCulture);
            }
        }
        
        public static string MinLength {
            get {
                return ResourceManager.GetString("MinLength", resourceCulture);
            }
        }
        
        public static string MinRequiredAnswers {
            get {
                return ResourceManager.GetString("MinRequiredAnswers", resourceCulture);
            }
        }
        
        public static string MinSearchLength {
            get {
                return ResourceManager.GetString("MinSearchLength", resourceCulture);
            }
        }
        
        public static string MinValue {
            get {
                return ResourceManager.GetString("MinValue", resourceCulture);
            }
        }
        
        public static string MinimumLength {
            get {
                return ResourceManager.GetString("MinimumLength", resourceCulture);
            }
        }
        
        public static string MinimumNumberOfLines {
            get {
                return ResourceManager.GetString("MinimumNumberOfLines", resourceCulture);
            }
        }
        
        public static string MinimumValue {
            get {
                return ResourceManager.GetString("MinimumValue", resourceCulture);
            }
        }
        
        public static string Mins {
            get {
                return ResourceManager.GetString("Mins", resourceCulture);
            }
        }
        
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        public static string Mobile {
            get {
                return ResourceManager.GetString("Mobile", resourceCulture);
            }
        }
        
        public static string ModifiedBy {
            get {
                return ResourceManager.GetString("ModifiedBy", resourceCulture);
            }
        }
        
        public static string ModifiedOn {
            get {
                return ResourceManager.GetString("ModifiedOn", resourceCulture);
            }
        }
        
        public static string Modify {
            get {
                return ResourceManager.GetString("Modify", resourceCulture);
            }
        }
        
        public static string ModifyCases {
            get {
                return ResourceManager.GetString("ModifyCases", resourceCulture);
            }
        }
        
        public static string ModifyDisposition {
            get {
                return ResourceManager.GetString("ModifyDisposition", resourceCulture);
            }
        }
        
        public static string ModifyDistribution {
            get {
                return ResourceManager.GetString("ModifyDistribution", resourceCulture);
            }
        }
        
        public static string ModifyObjective {
            get {
                return ResourceManager.GetString("ModifyObjective", resourceCulture);
            }
        }
        
        public static string ModifyPointsTransactions {
            get {
                return ResourceManager.GetString("ModifyPointsTransactions", resourceCulture);
            }
        }
        
        public static string ModifyQuota {
            get {
                return ResourceManager.GetString("ModifyQuota", resourceCulture);
            }
        }
        
        public static string ModifyQuotaDefinition {
            get {
                return ResourceManager.GetString("ModifyQuotaDefinition", resourceCulture);
            }
        }
        
        public static string ModifyQuotas {
            get {
                return ResourceManager.GetString("ModifyQuotas", resourceCulture);
            }
        }
        
        public static string ModifyRespondent {
            get {
                return ResourceManager.GetString("ModifyRespondent", resourceCulture);
            }
        }
        
        public static string ModifyRespondentStatus {
            get {
                return ResourceManager.GetString("ModifyRespondentStatus", resourceCulture);
            }
        }
        
        public static string ModifySelected {
            get {
                return ResourceManager.GetString("ModifySelected", resourceCulture);
            }
        }
        
        public static string ModifyStatus {
            get {
                return ResourceManager.GetString("ModifyStatus", resourceCulture);
            }
        }
        
        public static string ModifySurvey {
            get {
                return ResourceManager.GetString("ModifySurvey", resourceCulture);
            }
        }
        
        public static string Module {
            get {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }
        
        public static string ModuleId {
            get {
                return ResourceManager.GetString("ModuleId", resourceCulture);
            }
        }
        
        public static string ModuleName {
            get {
                return ResourceManager.GetString("ModuleName", resourceCulture);
            }
        }
        
        public static string ModuleNameGrid {
            get {
                return ResourceManager.GetString("ModuleNameGrid", resourceCulture);
            }
        }
        
        public static string Modules {
            get {
                return ResourceManager.GetString("Modules", resourceCulture);
            }
        }
        
        public static string Monitor {
            get {
                return ResourceManager.GetString("Monitor", resourceCulture);
            }
        }
        
        public static string Monitoring {
            get {
                return ResourceManager.GetString("Monitoring", resourceCulture);
            }
        }
        
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        public static string Monthly {
            get {
                return ResourceManager.GetString("Monthly", resourceCulture);
            }
        }
        
        public static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string MoreDetails {
            get {
                return ResourceManager.GetString("MoreDetails", resourceCulture);
            }
        }
        
        public static string MorePopular {
            get {
                return ResourceManager.GetString("MorePopular", resourceCulture);
            }
        }
        
        public static string MoreSettings {
            get {
                return ResourceManager.GetString("MoreSettings", resourceCulture);
            }
        }
        
        public static string Move {
            get {
                return ResourceManager.GetString("Move", resourceCulture);
            }
        }
        
        public static string MoveAfter {
            get {
                return ResourceManager.GetString("MoveAfter", resourceCulture);
            }
        }
        
        public static string MoveBefore {
            get {
                return ResourceManager.GetString("MoveBefore", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveTo {
            get {
                return ResourceManager.GetString("MoveTo", resourceCulture);
            }
        }
        
        public static string MoveToBlock {
            get {
                return ResourceManager.GetString("MoveToBlock", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string MultiLine {
            get {
                return ResourceManager.GetString("MultiLine", resourceCulture);
            }
        }
        
        public static string MultipleStrata {
            get {
                return ResourceManager.GetString("MultipleStrata", resourceCulture);
            }
        }
        
        public static string NPS {
            get {
                return ResourceManager.GetString("NPS", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NavigationBarBottom {
            get {
                return ResourceManager.GetString("NavigationBarBottom", resourceCulture);
            }
        }
        
        public static string NavigationBarTop {
            get {
                return ResourceManager.GetString("NavigationBarTop", resourceCulture);
            }
        }
        
        public static string NavigationItems {
            get {
                return ResourceManager.GetString("NavigationItems", resourceCulture);
            }
        }
        
        public static string NbCalls {
            get {
                return ResourceManager.GetString("NbCalls", resourceCulture);
            }
        }
        
        public static string NbOfDaysAfterDistributionSent {
            get {
                return ResourceManager.GetString("NbOfDaysAfterDistributionSent", resourceCulture);
            }
        }
        
        public static string NbOfResponses {
            get {
                return ResourceManager.GetString("NbOfResponses", resourceCulture);
            }
        }
        
        public static string NbRingBeforeNoAnswer {
            get {
                return ResourceManager.GetString("NbRingBeforeNoAnswer", resourceCulture);
            }
        }
        
        public static string Negative {
            get {
                return ResourceManager.GetString("Negative", resourceCulture);
            }
        }
        
        public static string Negatives {
            get {
                return ResourceManager.GetString("Negatives", resourceCulture);
            }
        }
        
        public static string NetPromoterScore {
            get {
                return ResourceManager.GetString("NetPromoterScore", resourceCulture);
            }
        }
        
        public static string Neutral {
            get {
                return ResourceManager.GetString("Neutral", resourceCulture);
            }
        }
        
        public static string Neutrals {
            get {
                return ResourceManager.GetString("Neutrals", resourceCulture);
            }
        }
        
        public static string Never {
            get {
                return ResourceManager.GetString("Never", resourceCulture);
            }
        }
        
        public static string NeverCompleted {
            get {
                return ResourceManager.GetString("NeverCompleted", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewCallbackDate {
            get {
                return ResourceManager.GetString("NewCallbackDate", resourceCulture);
            }
        }
        
        public static string NewCrossTabReport {
            get {
                return ResourceManager.GetString("NewCrossTabReport", resourceCulture);
            }
        }
        
        public static string NewItem {
            get {
                return ResourceManager.GetString("NewItem", resourceCulture);
            }
        }
        
        public static string NewList {
            get {
                return ResourceManager.GetString("NewList", resourceCulture);
            }
        }
        
        public static string NewOfflineActivityReport {
            get {
                return ResourceManager.GetString("NewOfflineActivityReport", resourceCulture);
            }
        }
        
        public static string NewOpenEndReport {
            get {
                return ResourceManager.GetString("NewOpenEndReport", resourceCulture);
            }
        }
        
        public static string NewQuotasReport {
            get {
                return ResourceManager.GetString("NewQuotasReport", resourceCulture);
            }
        }
        
        public static string NewRecord {
            get {
                return ResourceManager.GetString("NewRecord", resourceCulture);
            }
        }
        
        public static string NewWorkflow {
            get {
                return ResourceManager.GetString("NewWorkflow", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string NextButton {
            get {
                return ResourceManager.GetString("NextButton", resourceCulture);
            }
        }
        
        public static string NextInterviewer {
            get {
                return ResourceManager.GetString("NextInterviewer", resourceCulture);
            }
        }
        
        public static string NextQuestion {
            get {
                return ResourceManager.GetString("NextQuestion", resourceCulture);
            }
        }
        
        public static string NextRun {
            get {
                return ResourceManager.GetString("NextRun", resourceCulture);
            }
        }
        
        public static string NextRunDate {
            get {
                return ResourceManager.GetString("NextRunDate", resourceCulture);
            }
        }
        
        public static string NextRunTime {
            get {
                return ResourceManager.GetString("NextRunTime", resourceCulture);
            }
        }
        
        public static string NextSchedule {
            get {
                return ResourceManager.GetString("NextSchedule", resourceCulture);
            }
        }
        
        public static string NextStep {
            get {
                return ResourceManager.GetString("NextStep", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoActiveFilter {
            get {
                return ResourceManager.GetString("NoActiveFilter", resourceCulture);
            }
        }
        
        public static string NoAnswerLabel {
            get {
                return ResourceManager.GetString("NoAnswerLabel", resourceCulture);
            }
        }
        
        public static string NoAnswerValue {
            get {
                return ResourceManager.GetString("NoAnswerValue", resourceCulture);
            }
        }
        
        public static string NoFileChosen {
            get {
                return ResourceManager.GetString("NoFileChosen", resourceCulture);
            }
        }
        
        public static string NoItemsFound {
            get {
                return ResourceManager.GetString("NoItemsFound", resourceCulture);
            }
        }
        
        public static string NoRepeat {
            get {
                return ResourceManager.GetString("NoRepeat", resourceCulture);
            }
        }
        
        public static string NoTracking {
            get {
                return ResourceManager.GetString("NoTracking", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoneSelection {
            get {
                return ResourceManager.GetString("NoneSelection", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NotRecoded {
            get {
                return ResourceManager.GetString("NotRecoded", resourceCulture);
            }
        }
        
        public static string NotRecodedCaseCount {
            get {
                return ResourceManager.GetString("NotRecodedCaseCount", resourceCulture);
            }
        }
        
        public static string NotScheduled {
            get {
                return ResourceManager.GetString("NotScheduled", resourceCulture);
            }
        }
        
        public static string NotSelected {
            get {
                return ResourceManager.GetString("NotSelected", resourceCulture);
            }
        }
        
        public static string NotSpecified {
            get {
                return ResourceManager.GetString("NotSpecified", resourceCulture);
            }
        }
        
        public static string NotUpdatedRespondents {
            get {
                return ResourceManager.GetString("NotUpdatedRespondents", resourceCulture);
            }
        }
        
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        public static string NpsDashboardResults {
            get {
                return ResourceManager.GetString("NpsDashboardResults", resourceCulture);
            }
        }
        
        public static string NpsDistribution {
            get {
                return ResourceManager.GetString("NpsDistribution", resourceCulture);
            }
        }
        
        public static string NpsResults {
            get {
                return ResourceManager.GetString("NpsResults", resourceCulture);
            }
        }
        
        public static string NpsScore {
            get {
                return ResourceManager.GetString("NpsScore", resourceCulture);
            }
        }
        
        public static string NpsTrend {
            get {
                return ResourceManager.GetString("NpsTrend", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberOfCases {
            get {
                return ResourceManager.GetString("NumberOfCases", resourceCulture);
            }
        }
        
        public static string NumberOfCasesClientDevices {
            get {
                return ResourceManager.GetString("NumberOfCasesClientDevices", resourceCulture);
            }
        }
        
        public static string NumberOfCasesOnServer {
            get {
                return ResourceManager.GetString("NumberOfCasesOnServer", resourceCulture);
            }
        }
        
        public static string NumberOfColumns {
            get {
                return ResourceManager.GetString("NumberOfColumns", resourceCulture);
            }
        }
        
        public static string NumberOfCompletedSurveys {
            get {
                return ResourceManager.GetString("NumberOfCompletedSurveys", resourceCulture);
            }
        }
        
        public static string NumberOfDecimals {
            get {
                return ResourceManager.GetString("NumberOfDecimals", resourceCulture);
            }
        }
        
        public static string NumberOfEmailsSent {
            get {
                return ResourceManager.GetString("NumberOfEmailsSent", resourceCulture);
            }
        }
        
        public static string NumberOfMobileOfflineUsers {
            get {
                return ResourceManager.GetString("NumberOfMobileOfflineUsers", resourceCulture);
            }
        }
        
        public static string NumberOfParticipations {
            get {
                return ResourceManager.GetString("NumberOfParticipations", resourceCulture);
            }
        }
        
        public static string NumberOfRecordsToImport {
            get {
                return ResourceManager.GetString("NumberOfRecordsToImport", resourceCulture);
            }
        }
        
        public static string NumberOfSamples {
            get {
                return ResourceManager.GetString("NumberOfSamples", resourceCulture);
            }
        }
        
        public static string NumberOfSmsSent {
            get {
                return ResourceManager.GetString("NumberOfSmsSent", resourceCulture);
            }
        }
        
        public static string NumberOfSurveys {
            get {
                return ResourceManager.GetString("NumberOfSurveys", resourceCulture);
            }
        }
        
        public static string NumberOfTimesUsed {
            get {
                return ResourceManager.GetString("NumberOfTimesUsed", resourceCulture);
            }
        }
        
        public static string NumberServer {
            get {
                return ResourceManager.GetString("NumberServer", resourceCulture);
            }
        }
        
        public static string NumberofDays {
            get {
                return ResourceManager.GetString("NumberofDays", resourceCulture);
            }
        }
        
        public static string Numbers {
            get {
                return ResourceManager.GetString("Numbers", resourceCulture);
            }
        }
        
        public static string OS {
            get {
                return ResourceManager.GetString("OS", resourceCulture);
            }
        }
        
        public static string Objective {
            get {
                return ResourceManager.GetString("Objective", resourceCulture);
            }
        }
        
        public static string Offline {
            get {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }
        
        public static string OfflineUser {
            get {
                return ResourceManager.GetString("OfflineUser", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string OnHoverZoom {
            get {
                return ResourceManager.GetString("OnHoverZoom", resourceCulture);
            }
        }
        
        public static string OnStart {
            get {
                return ResourceManager.GetString("OnStart", resourceCulture);
            }
        }
        
        public static string Once {
            get {
                return ResourceManager.GetString("Once", resourceCulture);
            }
        }
        
        public static string Online {
            get {
                return ResourceManager.GetString("Online", resourceCulture);
            }
        }
        
        public static string OnlineInterviewers {
            get {
                return ResourceManager.GetString("OnlineInterviewers", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenAccess {
            get {
                return ResourceManager.GetString("OpenAccess", resourceCulture);
            }
        }
        
        public static string OpenEnd {
            get {
                return ResourceManager.GetString("OpenEnd", resourceCulture);
            }
        }
        
        public static string OpenEndAnswerCode {
            get {
                return ResourceManager.GetString("OpenEndAnswerCode", resourceCulture);
            }
        }
        
        public static string OpenEndAnswers {
            get {
                return ResourceManager.GetString("OpenEndAnswers", resourceCulture);
            }
        }
        
        public static string OpenEndDisplayColumn {
            get {
                return ResourceManager.GetString("OpenEndDisplayColumn", resourceCulture);
            }
        }
        
        public static string OpenEndDisplayIf {
            get {
                return ResourceManager.GetString("OpenEndDisplayIf", resourceCulture);
            }
        }
        
        public static string OpenEndDisplayIfUseDisable {
            get {
                return ResourceManager.GetString("OpenEndDisplayIfUseDisable", resourceCulture);
            }
        }
        
        public static string OpenEndFieldSize {
            get {
                return ResourceManager.GetString("OpenEndFieldSize", resourceCulture);
            }
        }
        
        public static string OpenEndHeight {
            get {
                return ResourceManager.GetString("OpenEndHeight", resourceCulture);
            }
        }
        
        public static string OpenEndMaxLength {
            get {
                return ResourceManager.GetString("OpenEndMaxLength", resourceCulture);
            }
        }
        
        public static string OpenEndMinLength {
            get {
                return ResourceManager.GetString("OpenEndMinLength", resourceCulture);
            }
        }
        
        public static string OpenEndRequired {
            get {
                return ResourceManager.GetString("OpenEndRequired", resourceCulture);
            }
        }
        
        public static string OpenEndRowTitle {
            get {
                return ResourceManager.GetString("OpenEndRowTitle", resourceCulture);
            }
        }
        
        public static string OpenEndType {
            get {
                return ResourceManager.GetString("OpenEndType", resourceCulture);
            }
        }
        
        public static string OpenEndVariable {
            get {
                return ResourceManager.GetString("OpenEndVariable", resourceCulture);
            }
        }
        
        public static string OpenEndWidth {
            get {
                return ResourceManager.GetString("OpenEndWidth", resourceCulture);
            }
        }
        
        public static string OpenSSHPrivateKey {
            get {
                return ResourceManager.GetString("OpenSSHPrivateKey", resourceCulture);
            }
        }
        
        public static string OperatingSystem {
            get {
                return ResourceManager.GetString("OperatingSystem", resourceCulture);
            }
        }
        
        public static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        public static string OptIn {
            get {
                return ResourceManager.GetString("OptIn", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }
        
        public static string OriginatingPhoneNumber {
            get {
                return ResourceManager.GetString("OriginatingPhoneNumber", resourceCulture);
            }
        }
        
        public static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        public static string Outbound {
            get {
                return ResourceManager.GetString("Outbound", resourceCulture);
            }
        }
        
        public static string OutdatedStrata {
            get {
                return ResourceManager.GetString("OutdatedStrata", resourceCulture);
            }
        }
        
        public static string OutgoingSMSConfiguration {
            get {
                return ResourceManager.GetString("OutgoingSMSConfiguration", resourceCulture);
            }
        }
        
        public static string OutlineColor {
            get {
                return ResourceManager.GetString("OutlineColor", resourceCulture);
            }
        }
        
        public static string OutlineSize {
            get {
                return ResourceManager.GetString("OutlineSize", resourceCulture);
            }
        }
        
        public static string Outset {
            get {
                return ResourceManager.GetString("Outset", resourceCulture);
            }
        }
        
        public static string Overall {
            get {
                return ResourceManager.GetString("Overall", resourceCulture);
            }
        }
        
        public static string OverallSentimentPerformance {
            get {
                return ResourceManager.GetString("OverallSentimentPerformance", resourceCulture);
            }
        }
        
        public static string OverrideWindowsChanges {
            get {
                return ResourceManager.GetString("OverrideWindowsChanges", resourceCulture);
            }
        }
        
        public static string Overwrite {
            get {
                return ResourceManager.GetString("Overwrite", resourceCulture);
            }
        }
        
        public static string OverwriteData {
            get {
                return ResourceManager.GetString("OverwriteData", resourceCulture);
            }
        }
        
        public static string PDF {
            get {
                return ResourceManager.GetString("PDF", resourceCulture);
            }
        }
        
        public static string PIN {
            get {
                return ResourceManager.GetString("PIN", resourceCulture);
            }
        }
        
        public static string Padding {
            get {
                return ResourceManager.GetString("Padding", resourceCulture);
            }
        }
        
        public static string PaddingWidth {
            get {
                return ResourceManager.GetString("PaddingWidth", resourceCulture);
            }
        }
        
        public static string PageBreak {
            get {
                return ResourceManager.GetString("PageBreak", resourceCulture);
            }
        }
        
        public static string PageFooter {
            get {
                return ResourceManager.GetString("PageFooter", resourceCulture);
            }
        }
        
        public static string PageHeader {
            get {
                return ResourceManager.GetString("PageHeader", resourceCulture);
            }
        }
        
        public static string PageSize {
            get {
                return ResourceManager.GetString("PageSize", resourceCulture);
            }
        }
        
        public static string Panel {
            get {
                return ResourceManager.GetString("Panel", resourceCulture);
            }
        }
        
        public static string PanelAttributes {
            get {
                return ResourceManager.GetString("PanelAttributes", resourceCulture);
            }
        }
        
        public static string PanelId {
            get {
                return ResourceManager.GetString("PanelId", resourceCulture);
            }
        }
        
        public static string PanelName {
            get {
                return ResourceManager.GetString("PanelName", resourceCulture);
            }
        }
        
        public static string PanelPerformance {
            get {
                return ResourceManager.GetString("PanelPerformance", resourceCulture);
            }
        }
        
        public static string Panelist {
            get {
                return ResourceManager.GetString("Panelist", resourceCulture);
            }
        }
        
        public static string PanelistAttributesFilter {
            get {
                return ResourceManager.GetString("PanelistAttributesFilter", resourceCulture);
            }
        }
        
        public static string PanelistCompleted {
            get {
                return ResourceManager.GetString("PanelistCompleted", resourceCulture);
            }
        }
        
        public static string PanelistId {
            get {
                return ResourceManager.GetString("PanelistId", resourceCulture);
            }
        }
        
        public static string PanelistNotCompleted {
            get {
                return ResourceManager.GetString("PanelistNotCompleted", resourceCulture);
            }
        }
        
        public static string PanelistParticipated {
            get {
                return ResourceManager.GetString("PanelistParticipated", resourceCulture);
            }
        }
        
        public static string PanelistParticipationRate {
            get {
                return ResourceManager.GetString("PanelistParticipationRate", resourceCulture);
            }
        }
        
        public static string PanelistResponseRate {
            get {
                return ResourceManager.GetString("PanelistResponseRate", resourceCulture);
            }
        }
        
        public static string PanelistWithConfirmationDate {
            get {
                return ResourceManager.GetString("PanelistWithConfirmationDate", resourceCulture);
            }
        }
        
        public static string PanelistWithoutConfirmationDate {
            get {
                return ResourceManager.GetString("PanelistWithoutConfirmationDate", resourceCulture);
            }
        }
        
        public static string Panelists {
            get {
                return ResourceManager.GetString("Panelists", resourceCulture);
            }
        }
        
        public static string PanelistsFilter {
            get {
                return ResourceManager.GetString("PanelistsFilter", resourceCulture);
            }
        }
        
        public static string Parent {
            get {
                return ResourceManager.GetString("Parent", resourceCulture);
            }
        }
        
        public static string ParseTextVariableInto {
            get {
                return ResourceManager.GetString("ParseTextVariableInto", resourceCulture);
            }
        }
        
        public static string Participation {
            get {
                return ResourceManager.GetString("Participation", resourceCulture);
            }
        }
        
        public static string ParticipationRate {
            get {
                return ResourceManager.GetString("ParticipationRate", resourceCulture);
            }
        }
        
        public static string Passives {
            get {
                return ResourceManager.GetString("Passives", resourceCulture);
            }
        }
        
        public static string PassivesPecentage {
            get {
                return ResourceManager.GetString("PassivesPecentage", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Pattern {
            get {
                return ResourceManager.GetString("Pattern", resourceCulture);
            }
        }
        
        public static string PauseTime {
            get {
                return ResourceManager.GetString("PauseTime", resourceCulture);
            }
        }
        
        public static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }
        
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        public static string PendingAndRunning {
            get {
                return ResourceManager.GetString("PendingAndRunning", resourceCulture);
            }
        }
        
        public static string PercentPeriod {
            get {
                return ResourceManager.GetString("PercentPeriod", resourceCulture);
            }
        }
        
        public static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }
        
        public static string PercentageOfTotal {
            get {
                return ResourceManager.GetString("PercentageOfTotal", resourceCulture);
            }
        }
        
        public static string PermanentlyDelete {
            get {
                return ResourceManager.GetString("PermanentlyDelete", resourceCulture);
            }
        }
        
        public static string PermanentlyDeletedDate {
            get {
                return ResourceManager.GetString("PermanentlyDeletedDate", resourceCulture);
            }
        }
        
        public static string Permutation {
            get {
                return ResourceManager.GetString("Permutation", resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        public static string PhoneAgentInput {
            get {
                return ResourceManager.GetString("PhoneAgentInput", resourceCulture);
            }
        }
        
        public static string PhoneCyclingBehavior {
            get {
                return ResourceManager.GetString("PhoneCyclingBehavior", resourceCulture);
            }
        }
        
        public static string PhoneFieldName {
            get {
                return ResourceManager.GetString("PhoneFieldName", resourceCulture);
            }
        }
        
        public static string PhoneNumberLengthGrid {
            get {
                return ResourceManager.GetString("PhoneNumberLengthGrid", resourceCulture);
            }
        }
        
        public static string PhoneStatus {
            get {
                return ResourceManager.GetString("PhoneStatus", resourceCulture);
            }
        }
        
        public static string PhoneTemplate {
            get {
                return ResourceManager.GetString("PhoneTemplate", resourceCulture);
            }
        }
        
        public static string PhoneTemplateMenu {
            get {
                return ResourceManager.GetString("PhoneTemplateMenu", resourceCulture);
            }
        }
        
        public static string PhoneTemplateRule {
            get {
                return ResourceManager.GetString("PhoneTemplateRule", resourceCulture);
            }
        }
        
        public static string PhoneTemplateRules {
            get {
                return ResourceManager.GetString("PhoneTemplateRules", resourceCulture);
            }
        }
        
        public static string PhoneTemplates {
            get {
                return ResourceManager.GetString("PhoneTemplates", resourceCulture);
            }
        }
        
        public static string PlaceCopy {
            get {
                return ResourceManager.GetString("PlaceCopy", resourceCulture);
            }
        }
        
        public static string PointTransactions {
            get {
                return ResourceManager.GetString("PointTransactions", resourceCulture);
            }
        }
        
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        public static string Popular {
            get {
                return ResourceManager.GetString("Popular", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortalUserGroup {
            get {
                return ResourceManager.GetString("PortalUserGroup", resourceCulture);
            }
        }
        
        public static string PortalUserGroups {
            get {
                return ResourceManager.GetString("PortalUserGroups", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Positive {
            get {
                return ResourceManager.GetString("Positive", resourceCulture);
            }
        }
        
        public static string Positives {
            get {
                return ResourceManager.GetString("Positives", resourceCulture);
            }
        }
        
        public static string PostAnswerActions {
            get {
                return ResourceManager.GetString("PostAnswerActions", resourceCulture);
            }
        }
        
        public static string PreAssignInterviewer {
            get {
                return ResourceManager.GetString("PreAssignInterviewer", resourceCulture);
            }
        }
        
        public static string PreCode {
            get {
                return ResourceManager.GetString("PreCode", resourceCulture);
            }
        }
        
        public static string PreLoadActions {
            get {
                return ResourceManager.GetString("PreLoadActions", resourceCulture);
            }
        }
        
        public static string Premium {
            get {
                return ResourceManager.GetString("Premium", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string PreviewAction {
            get {
                return ResourceManager.GetString("PreviewAction", resourceCulture);
            }
        }
        
        public static string PreviewImportation {
            get {
                return ResourceManager.GetString("PreviewImportation", resourceCulture);
            }
        }
        
        public static string PreviewMode {
            get {
                return ResourceManager.GetString("PreviewMode", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        public static string PreviousStep {
            get {
                return ResourceManager.GetString("PreviousStep", resourceCulture);
            }
        }
        
        public static string PreviousValue {
            get {
                return ResourceManager.GetString("PreviousValue", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintResponses {
            get {
                return ResourceManager.GetString("PrintResponses", resourceCulture);
            }
        }
        
        public static string PrintResponsesButton {
            get {
                return ResourceManager.GetString("PrintResponsesButton", resourceCulture);
            }
        }
        
        public static string Priority {
            get {
                return ResourceManager.GetString("Priority", resourceCulture);
            }
        }
        
        public static string PriorityAction {
            get {
                return ResourceManager.GetString("PriorityAction", resourceCulture);
            }
        }
        
        public static string Private {
            get {
                return ResourceManager.GetString("Private", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string Professional {
            get {
                return ResourceManager.GetString("Professional", resourceCulture);
            }
        }
        
        public static string ProgressBarColor {
            get {
                return ResourceManager.GetString("ProgressBarColor", resourceCulture);
            }
        }
        
        public static string ProgressBarGradientColor {
            get {
                return ResourceManager.GetString("ProgressBarGradientColor", resourceCulture);
            }
        }
        
        public static string Progression {
            get {
                return ResourceManager.GetString("Progression", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectFolder {
            get {
                return ResourceManager.GetString("ProjectFolder", resourceCulture);
            }
        }
        
        public static string ProjectId {
            get {
                return ResourceManager.GetString("ProjectId", resourceCulture);
            }
        }
        
        public static string ProjectName {
            get {
                return ResourceManager.GetString("ProjectName", resourceCulture);
            }
        }
        
        public static string ProjectStatus {
            get {
                return ResourceManager.GetString("ProjectStatus", resourceCulture);
            }
        }
        
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        public static string Promoters {
            get {
                return ResourceManager.GetString("Promoters", resourceCulture);
            }
        }
        
        public static string PromotersPecentage {
            get {
                return ResourceManager.GetString("PromotersPecentage", resourceCulture);
            }
        }
        
        public static string ProntoModuleType {
            get {
                return ResourceManager.GetString("ProntoModuleType", resourceCulture);
            }
        }
        
        public static string ProntoServer {
            get {
                return ResourceManager.GetString("ProntoServer", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        public static string PropertyId {
            get {
                return ResourceManager.GetString("PropertyId", resourceCulture);
            }
        }
        
        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        public static string Provider {
            get {
                return ResourceManager.GetString("Provider", resourceCulture);
            }
        }
        
        public static string ProviderNumberGrid {
            get {
                return ResourceManager.GetString("ProviderNumberGrid", resourceCulture);
            }
        }
        
        public static string PublicLibrary {
            get {
                return ResourceManager.GetString("PublicLibrary", resourceCulture);
            }
        }
        
        public static string Publicize {
            get {
                return ResourceManager.GetString("Publicize", resourceCulture);
            }
        }
        
        public static string PublicizeChoice {
            get {
                return ResourceManager.GetString("PublicizeChoice", resourceCulture);
            }
        }
        
        public static string Publish {
            get {
                return ResourceManager.GetString("Publish", resourceCulture);
            }
        }
        
        public static string PublishInTorriraAnalytics {
            get {
                return ResourceManager.GetString("PublishInTorriraAnalytics", resourceCulture);
            }
        }
        
        public static string QuantumAxix {
            get {
                return ResourceManager.GetString("QuantumAxix", resourceCulture);
            }
        }
        
        public static string QuantumAxiz {
            get {
                return ResourceManager.GetString("QuantumAxiz", resourceCulture);
            }
        }
        
        public static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }
        
        public static string QuestionClearButton {
            get {
                return ResourceManager.GetString("QuestionClearButton", resourceCulture);
            }
        }
        
        public static string QuestionItems {
            get {
                return ResourceManager.GetString("QuestionItems", resourceCulture);
            }
        }
        
        public static string QuestionName {
            get {
                return ResourceManager.GetString("QuestionName", resourceCulture);
            }
        }
        
        public static string QuestionType {
            get {
                return ResourceManager.GetString("QuestionType", resourceCulture);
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
        
        public static string QuestionnaireFolder {
            get {
                return ResourceManager.GetString("QuestionnaireFolder", resourceCulture);
            }
        }
        
        public static string QuestionnaireNoQuestionFound {
            get {
                return ResourceManager.GetString("QuestionnaireNoQuestionFound", resourceCulture);
            }
        }
        
        public static string QuestionnaireSection {
            get {
                return ResourceManager.GetString("QuestionnaireSection", resourceCulture);
            }
        }
        
        public static string Questionnaires {
            get {
                return ResourceManager.GetString("Questionnaires", resourceCulture);
            }
        }
        
        public static string Questions {
            get {
                return ResourceManager.GetString("Questions", resourceCulture);
            }
        }
        
        public static string QuickResults {
            get {
                return ResourceManager.GetString("QuickResults", resourceCulture);
            }
        }
        
        public static string Quit {
            get {
                return ResourceManager.GetString("Quit", resourceCulture);
            }
        }
        
        public static string QuitButton {
            get {
                return ResourceManager.GetString("QuitButton", resourceCulture);
            }
        }
        
        public static string Quota {
            get {
                return ResourceManager.GetString("Quota", resourceCulture);
            }
        }
        
        public static string QuotaBuffer {
            get {
                return ResourceManager.GetString("QuotaBuffer", resourceCulture);
            }
        }
        
        public static string QuotaMetClosed {
            get {
                return ResourceManager.GetString("QuotaMetClosed", resourceCulture);
            }
        }
        
        public static string QuotaPeriod {
            get {
                return ResourceManager.GetString("QuotaPeriod", resourceCulture);
            }
        }
        
        public static string QuotaRecalculationRequired {
            get {
                return ResourceManager.GetString("QuotaRecalculationRequired", resourceCulture);
            }
        }
        
        public static string QuotaStatus {
            get {
                return ResourceManager.GetString("QuotaStatus", resourceCulture);
            }
        }
        
        public static string QuotasSchedule {
            get {
                return ResourceManager.GetString("QuotasSchedule", resourceCulture);
            }
        }
        
        public static string Randomization {
            get {
                return ResourceManager.GetString("Randomization", resourceCulture);
            }
        }
        
        public static string RandomlySelectedCases {
            get {
                return ResourceManager.GetString("RandomlySelectedCases", resourceCulture);
            }
        }
        
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        public static string RankingMaxAnswers {
            get {
                return ResourceManager.GetString("RankingMaxAnswers", resourceCulture);
            }
        }
        
        public static string RankingMinAnswers {
            get {
                return ResourceManager.GetString("RankingMinAnswers", resourceCulture);
            }
        }
        
        public static string Rare {
            get {
                return ResourceManager.GetString("Rare", resourceCulture);
            }
        }
        
        public static string ReIndex {
            get {
                return ResourceManager.GetString("ReIndex", resourceCulture);
            }
        }
        
        public static string ReactivateSurvey {
            get {
                return ResourceManager.GetString("ReactivateSurvey", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string ReadOn {
            get {
                return ResourceManager.GetString("ReadOn", resourceCulture);
            }
        }
        
        public static string Reanalyze {
            get {
                return ResourceManager.GetString("Reanalyze", resourceCulture);
            }
        }
        
        public static string RecalledText {
            get {
                return ResourceManager.GetString("RecalledText", resourceCulture);
            }
        }
        
        public static string Received {
            get {
                return ResourceManager.GetString("Received", resourceCulture);
            }
        }
        
        public static string ReceivedCases {
            get {
                return ResourceManager.GetString("ReceivedCases", resourceCulture);
            }
        }
        
        public static string ReceivedDate {
            get {
                return ResourceManager.GetString("ReceivedDate", resourceCulture);
            }
        }
        
        public static string ReceivedMessage {
            get {
                return ResourceManager.GetString("ReceivedMessage", resourceCulture);
            }
        }
        
        public static string ReceivedMessages {
            get {
                return ResourceManager.GetString("ReceivedMessages", resourceCulture);
            }
        }
        
        public static string Recipients {
            get {
                return ResourceManager.GetString("Recipients", resourceCulture);
            }
        }
        
        public static string Recode {
            get {
                return ResourceManager.GetString("Recode", resourceCulture);
            }
        }
        
        public static string RecodeFromCodeList {
            get {
                return ResourceManager.GetString("RecodeFromCodeList", resourceCulture);
            }
        }
        
        public static string RecomputeCounters {
            get {
                return ResourceManager.GetString("RecomputeCounters", resourceCulture);
            }
        }
        
        public static string Record {
            get {
                return ResourceManager.GetString("Record", resourceCulture);
            }
        }
        
        public static string RecordId {
            get {
                return ResourceManager.GetString("RecordId", resourceCulture);
            }
        }
        
        public static string RecordNo {
            get {
                return ResourceManager.GetString("RecordNo", resourceCulture);
            }
        }
        
        public static string RecordedSessions {
            get {
                return ResourceManager.GetString("RecordedSessions", resourceCulture);
            }
        }
        
        public static string RecurTheLastDayOfTheMonth {
            get {
                return ResourceManager.GetString("RecurTheLastDayOfTheMonth", resourceCulture);
            }
        }
        
        public static string Recurrence {
            get {
                return ResourceManager.GetString("Recurrence", resourceCulture);
            }
        }
        
        public static string RecurrenceType {
            get {
                return ResourceManager.GetString("RecurrenceType", resourceCulture);
            }
        }
        
        public static string Recycle {
            get {
                return ResourceManager.GetString("Recycle", resourceCulture);
            }
        }
        
        public static string RecycleBin {
            get {
                return ResourceManager.GetString("RecycleBin", resourceCulture);
            }
        }
        
        public static string RedirectToURL {
            get {
                return ResourceManager.GetString("RedirectToURL", resourceCulture);
            }
        }
        
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        public static string Referer {
            get {
                return ResourceManager.GetString("Referer", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshDistributionStatus {
            get {
                return ResourceManager.GetString("RefreshDistributionStatus", resourceCulture);
            }
        }
        
        public static string Region {
            get {
                return ResourceManager.GetString("Region", resourceCulture);
            }
        }
        
        public static string Reject {
            get {
                return ResourceManager.GetString("Reject", resourceCulture);
            }
        }
        
        public static string Rejected {
            get {
                return ResourceManager.GetString("Rejected", resourceCulture);
            }
        }
        
        public static string RejectedConnectionCount {
            get {
                return ResourceManager.GetString("RejectedConnectionCount", resourceCulture);
            }
        }
        
        public static string RemainingObjective {
            get {
                return ResourceManager.GetString("RemainingObjective", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveFromRole {
            get {
                return ResourceManager.GetString("RemoveFromRole", resourceCulture);
            }
        }
        
        public static string RemoveItem {
            get {
                return ResourceManager.GetString("RemoveItem", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string RenameVariables {
            get {
                return ResourceManager.GetString("RenameVariables", resourceCulture);
            }
        }
        
        public static string Repeat {
            get {
                return ResourceManager.GetString("Repeat", resourceCulture);
            }
        }
        
        public static string RepeatHeaders {
            get {
                return ResourceManager.GetString("RepeatHeaders", resourceCulture);
            }
        }
        
        public static string RepeatX {
            get {
                return ResourceManager.GetString("RepeatX", resourceCulture);
            }
        }
        
        public static string RepeatY {
            get {
                return ResourceManager.GetString("RepeatY", resourceCulture);
            }
        }
        
        public static string ReplaceAll {
            get {
                return ResourceManager.GetString("ReplaceAll", resourceCulture);
            }
        }
        
        public static string ReplaceEmptyValues {
            get {
                return ResourceManager.GetString("ReplaceEmptyValues", resourceCulture);
            }
        }
        
        public static string ReplaceEmptyWithMinus9999And9998 {
            get {
                return ResourceManager.GetString("ReplaceEmptyWithMinus9999And9998", resourceCulture);
            }
        }
        
        public static string ReplaceInSelection {
            get {
                return ResourceManager.GetString("ReplaceInSelection", resourceCulture);
            }
        }
        
        public static string ReplaceWith {
            get {
                return ResourceManager.GetString("ReplaceWith", resourceCulture);
            }
        }
        
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        public static string Reports {
            get {
                return ResourceManager.GetString("Reports", resourceCulture);
            }
        }
        
        public static string RequestCount {
            get {
                return ResourceManager.GetString("RequestCount", resourceCulture);
            }
        }
        
        public static string RequestDuration {
            get {
                return ResourceManager.GetString("RequestDuration", resourceCulture);
            }
        }
        
        public static string RequestMode {
            get {
                return ResourceManager.GetString("RequestMode", resourceCulture);
            }
        }
        
        public static string RequestModeInformation {
            get {
                return ResourceManager.GetString("RequestModeInformation", resourceCulture);
            }
        }
        
        public static string RequestResponse {
            get {
                return ResourceManager.GetString("RequestResponse", resourceCulture);
            }
        }
        
        public static string RequestStatusCode {
            get {
                return ResourceManager.GetString("RequestStatusCode", resourceCulture);
            }
        }
        
        public static string RequestTimeout {
            get {
                return ResourceManager.GetString("RequestTimeout", resourceCulture);
            }
        }
        
        public static string RequestToken {
            get {
                return ResourceManager.GetString("RequestToken", resourceCulture);
            }
        }
        
        public static string RequiredFields {
            get {
                return ResourceManager.GetString("RequiredFields", resourceCulture);
            }
        }
        
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        public static string ResetAllDistribution {
            get {
                return ResourceManager.GetString("ResetAllDistribution", resourceCulture);
            }
        }
        
        public static string ResetCase {
            get {
                return ResourceManager.GetString("ResetCase", resourceCulture);
            }
        }
        
        public static string ResetCases {
            get {
                return ResourceManager.GetString("ResetCases", resourceCulture);
            }
        }
        
        public static string ResetLocation {
            get {
                return ResourceManager.GetString("ResetLocation", resourceCulture);
            }
        }
        
        public static string ResetPasswordPageTitle {
            get {
                return ResourceManager.GetString("ResetPasswordPageTitle", resourceCulture);
            }
        }
        
        public static string ResetPositions {
            get {
                return ResourceManager.GetString("ResetPositions", resourceCulture);
            }
        }
        
        public static string Respondent {
            get {
                return ResourceManager.GetString("Respondent", resourceCulture);
            }
        }
        
        public static string RespondentFilter {
            get {
                return ResourceManager.GetString("RespondentFilter", resourceCulture);
            }
        }
        
        public static string RespondentId {
            get {
                return ResourceManager.GetString("RespondentId", resourceCulture);
            }
        }
        
        public static string ResponseModificationsLog {
            get {
                return ResourceManager.GetString("ResponseModificationsLog", resourceCulture);
            }
        }
        
        public static string ResponsePopUpDelete {
            get {
                return ResourceManager.GetString("ResponsePopUpDelete", resourceCulture);
            }
        }
        
        public static string ResponsePopUpText {
            get {
                return ResourceManager.GetString("ResponsePopUpText", resourceCulture);
            }
        }
        
        public static string ResponsePopUpTitle {
            get {
                return ResourceManager.GetString("ResponsePopUpTitle", resourceCulture);
            }
        }
        
        public static string Responses {
            get {
                return ResourceManager.GetString("Responses", resourceCulture);
            }
        }
        
        public static string ResponsesFilter {
            get {
                return ResourceManager.GetString("ResponsesFilter", resourceCulture);
            }
        }
        
        public static string ResponsesPercent {
            get {
                return ResourceManager.GetString("ResponsesPercent", resourceCulture);
            }
        }
        
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        public static string Restricted {
            get {
                return ResourceManager.GetString("Restricted", resourceCulture);
            }
        }
        
        public static string RestrictedPinAccess {
            get {
                return ResourceManager.GetString("RestrictedPinAccess", resourceCulture);
            }
        }
        
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        public static string ResultCode {
            get {
                return ResourceManager.GetString("ResultCode", resourceCulture);
            }
        }
        
        public static string ResultSequence {
            get {
                return ResourceManager.GetString("ResultSequence", resourceCulture);
            }
        }
        
        public static string ResultsAndStatistics {
            get {
                return ResourceManager.GetString("ResultsAndStatistics", resourceCulture);
            }
        }
        
        public static string ReviewTime {
            get {
                return ResourceManager.GetString("ReviewTime", resourceCulture);
            }
        }
        
        public static string Ridge {
            get {
                return ResourceManager.GetString("Ridge", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightBottom {
            get {
                return ResourceManager.GetString("RightBottom", resourceCulture);
            }
        }
        
        public static string RightCenter {
            get {
                return ResourceManager.GetString("RightCenter", resourceCulture);
            }
        }
        
        public static string RightFrame {
            get {
                return ResourceManager.GetString("RightFrame", resourceCulture);
            }
        }
        
        public static string RightLabel {
            get {
                return ResourceManager.GetString("RightLabel", resourceCulture);
            }
        }
        
        public static string RightTop {
            get {
                return ResourceManager.GetString("RightTop", resourceCulture);
            }
        }
        
        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        public static string RollbackTopicCombinationConfirmation {
            get {
                return ResourceManager.GetString("RollbackTopicCombinationConfirmation", resourceCulture);
            }
        }
        
        public static string RollbackTopicCombinationHeader {
            get {
                return ResourceManager.GetString("RollbackTopicCombinationHeader", resourceCulture);
            }
        }
        
        public static string RollbackTopicCombinationSuccess {
            get {
                return ResourceManager.GetString("RollbackTopicCombinationSuccess", resourceCulture);
            }
        }
        
        public static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        public static string Row {
            get {
                return ResourceManager.GetString("Row", resourceCulture);
            }
        }
        
        public static string RowAnswerRequired {
            get {
                return ResourceManager.GetString("RowAnswerRequired", resourceCulture);
            }
        }
        
        public static string RowColor {
            get {
                return ResourceManager.GetString("RowColor", resourceCulture);
            }
        }
        
        public static string RowCount {
            get {
                return ResourceManager.GetString("RowCount", resourceCulture);
            }
        }
        
        public static string RowDisableRandomization {
            get {
                return ResourceManager.GetString("RowDisableRandomization", resourceCulture);
            }
        }
        
        public static string RowEliminationIfVariablesAnswered {
            get {
                return ResourceManager.GetString("RowEliminationIfVariablesAnswered", resourceCulture);
            }
        }
        
        public static string RowEliminationIfVariablesNotAnswered {
            get {
                return ResourceManager.GetString("RowEliminationIfVariablesNotAnswered", resourceCulture);
            }
        }
        
        public static string RowHeaderSettings {
            get {
                return ResourceManager.GetString("RowHeaderSettings", resourceCulture);
            }
        }
        
        public static string RowHideIf {
            get {
                return ResourceManager.GetString("RowHideIf", resourceCulture);
            }
        }
        
        public static string RowRandomization {
            get {
                return ResourceManager.GetString("RowRandomization", resourceCulture);
            }
        }
        
        public static string RowType {
            get {
                return ResourceManager.GetString("RowType", resourceCulture);
            }
        }
        
        public static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        public static string Rule {
            get {
                return ResourceManager.GetString("Rule", resourceCulture);
            }
        }
        
        public static string RunType {
            get {
                return ResourceManager.GetString("RunType", resourceCulture);
            }
        }
        
        public static string SAML {
            get {
                return ResourceManager.GetString("SAML", resourceCulture);
            }
        }
        
        public static string SAMLAllowUnsolicitedAuthnResponse {
            get {
                return ResourceManager.GetString("SAMLAllowUnsolicitedAuthnResponse", resourceCulture);
            }
        }
        
        public static string SAMLContextAttribute {
            get {
                return ResourceManager.GetString("SAMLContextAttribute", resourceCulture);
            }
        }
        
        public static string SAMLEnable {
            get {
                return ResourceManager.GetString("SAMLEnable", resourceCulture);
            }
        }
        
        public static string SAMLIdpEntityId {
            get {
                return ResourceManager.GetString("SAMLIdpEntityId", resourceCulture);
            }
        }
        
        public static string SAMLLoadMetadata {
            get {
                return ResourceManager.GetString("SAMLLoadMetadata", resourceCulture);
            }
        }
        
        public static string SAMLMetadataLocation {
            get {
                return ResourceManager.GetString("SAMLMetadataLocation", resourceCulture);
            }
        }
        
        public static string SAMLMetadataUrl {
            get {
                return ResourceManager.GetString("SAMLMetadataUrl", resourceCulture);
            }
        }
        
        public static string SAMLOverrideSigningCertificateSettings {
            get {
                return ResourceManager.GetString("SAMLOverrideSigningCertificateSettings", resourceCulture);
            }
        }
        
        public static string SAMLSignInUrl {
            get {
                return ResourceManager.GetString("SAMLSignInUrl", resourceCulture);
            }
        }
        
        public static string SAMLSignOutUrl {
            get {
                return ResourceManager.GetString("SAMLSignOutUrl", resourceCulture);
            }
        }
        
        public static string SAMLSigningAlgorithm {
            get {
                return ResourceManager.GetString("SAMLSigningAlgorithm", resourceCulture);
            }
        }
        
        public static string SAMLSigningBehavior {
            get {
                return ResourceManager.GetString("SAMLSigningBehavior", resourceCulture);
            }
        }
        
        public static string SAMLSigningCertificateSerialNumber {
            get {
                return ResourceManager.GetString("SAMLSigningCertificateSerialNumber", resourceCulture);
            }
        }
        
        public static string SAMLSigningCertificateStoreLocation {
            get {
                return ResourceManager.GetString("SAMLSigningCertificateStoreLocation", resourceCulture);
            }
        }
        
        public static string SAMLSigningCertificateStoreName {
            get {
                return ResourceManager.GetString("SAMLSigningCertificateStoreName", resourceCulture);
            }
        }
        
        public static string SAMLSpEntityId {
            get {
                return ResourceManager.GetString("SAMLSpEntityId", resourceCulture);
            }
        }
        
        public static string SAMLUserIdAttribute {
            get {
                return ResourceManager.GetString("SAMLUserIdAttribute", resourceCulture);
            }
        }
        
        public static string SAMLValidateCertificates {
            get {
                return ResourceManager.GetString("SAMLValidateCertificates", resourceCulture);
            }
        }
        
        public static string SAMLValidationCertificate {
            get {
                return ResourceManager.GetString("SAMLValidationCertificate", resourceCulture);
            }
        }
        
        public static string SAMLValidationCertificatePassword {
            get {
                return ResourceManager.GetString("SAMLValidationCertificatePassword", resourceCulture);
            }
        }
        
        public static string SAMLX509SigningCertificate {
            get {
                return ResourceManager.GetString("SAMLX509SigningCertificate", resourceCulture);
            }
        }
        
        public static string SAMLX509SigningCertificatePassword {
            get {
                return ResourceManager.GetString("SAMLX509SigningCertificatePassword", resourceCulture);
            }
        }
        
        public static string SAS {
            get {
                return ResourceManager.GetString("SAS", resourceCulture);
            }
        }
        
        public static string SF_Integration {
            get {
                return ResourceManager.GetString("SF_Integration", resourceCulture);
            }
        }
        
        public static string SF_Workflows {
            get {
                return ResourceManager.GetString("SF_Workflows", resourceCulture);
            }
        }
        
        public static string SMSDistribution {
            get {
                return ResourceManager.GetString("SMSDistribution", resourceCulture);
            }
        }
        
        public static string SPSS {
            get {
                return ResourceManager.GetString("SPSS", resourceCulture);
            }
        }
        
        public static string SPSSCompatibleWith20 {
            get {
                return ResourceManager.GetString("SPSSCompatibleWith20", resourceCulture);
            }
        }
        
        public static string SPSSSyntax {
            get {
                return ResourceManager.GetString("SPSSSyntax", resourceCulture);
            }
        }
        
        public static string SQLQuery {
            get {
                return ResourceManager.GetString("SQLQuery", resourceCulture);
            }
        }
        
        public static string SQLServerResult {
            get {
                return ResourceManager.GetString("SQLServerResult", resourceCulture);
            }
        }
        
        public static string SQLStatement {
            get {
                return ResourceManager.GetString("SQLStatement", resourceCulture);
            }
        }
        
        public static string SameAsPage {
            get {
                return ResourceManager.GetString("SameAsPage", resourceCulture);
            }
        }
        
        public static string SameInterviewer {
            get {
                return ResourceManager.GetString("SameInterviewer", resourceCulture);
            }
        }
        
        public static string SameRules {
            get {
                return ResourceManager.GetString("SameRules", resourceCulture);
            }
        }
        
        public static string Sample {
            get {
                return ResourceManager.GetString("Sample", resourceCulture);
            }
        }
        
        public static string SampleGroup {
            get {
                return ResourceManager.GetString("SampleGroup", resourceCulture);
            }
        }
        
        public static string SampleLoadDayOfWeek {
            get {
                return ResourceManager.GetString("SampleLoadDayOfWeek", resourceCulture);
            }
        }
        
        public static string SampleMode {
            get {
                return ResourceManager.GetString("SampleMode", resourceCulture);
            }
        }
        
        public static string Sas {
            get {
                return ResourceManager.GetString("Sas", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAndNext {
            get {
                return ResourceManager.GetString("SaveAndNext", resourceCulture);
            }
        }
        
        public static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        public static string SaveFilter {
            get {
                return ResourceManager.GetString("SaveFilter", resourceCulture);
            }
        }
        
        public static string Schedule {
            get {
                return ResourceManager.GetString("Schedule", resourceCulture);
            }
        }
        
        public static string ScheduleContinue {
            get {
                return ResourceManager.GetString("ScheduleContinue", resourceCulture);
            }
        }
        
        public static string ScheduleDay {
            get {
                return ResourceManager.GetString("ScheduleDay", resourceCulture);
            }
        }
        
        public static string ScheduleEndDateLabel {
            get {
                return ResourceManager.GetString("ScheduleEndDateLabel", resourceCulture);
            }
        }
        
        public static string ScheduleEveryday {
            get {
                return ResourceManager.GetString("ScheduleEveryday", resourceCulture);
            }
        }
        
        public static string ScheduleEveryweek {
            get {
                return ResourceManager.GetString("ScheduleEveryweek", resourceCulture);
            }
        }
        
        public static string ScheduleId {
            get {
                return ResourceManager.GetString("ScheduleId", resourceCulture);
            }
        }
        
        public static string ScheduleName {
            get {
                return ResourceManager.GetString("ScheduleName", resourceCulture);
            }
        }
        
        public static string ScheduleOn {
            get {
                return ResourceManager.GetString("ScheduleOn", resourceCulture);
            }
        }
        
        public static string ScheduleTimeZoneId {
            get {
                return ResourceManager.GetString("ScheduleTimeZoneId", resourceCulture);
            }
        }
        
        public static string ScheduleType {
            get {
                return ResourceManager.GetString("ScheduleType", resourceCulture);
            }
        }
        
        public static string ScheduleWeekdays {
            get {
                return ResourceManager.GetString("ScheduleWeekdays", resourceCulture);
            }
        }
        
        public static string ScheduledDateTime {
            get {
                return ResourceManager.GetString("ScheduledDateTime", resourceCulture);
            }
        }
        
        public static string SchedulerService {
            get {
                return ResourceManager.GetString("SchedulerService", resourceCulture);
            }
        }
        
        public static string Schemes {
            get {
                return ResourceManager.GetString("Schemes", resourceCulture);
            }
        }
        
        public static string ScoreFormula {
            get {
                return ResourceManager.GetString("ScoreFormula", resourceCulture);
            }
        }
        
        public static string ScreenOut {
            get {
                return ResourceManager.GetString("ScreenOut", resourceCulture);
            }
        }
        
        public static string ScreenText {
            get {
                return ResourceManager.GetString("ScreenText", resourceCulture);
            }
        }
        
        public static string ScriptName {
            get {
                return ResourceManager.GetString("ScriptName", resourceCulture);
            }
        }
        
        public static string Scroll {
            get {
                return ResourceManager.GetString("Scroll", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchBarForAllColumns {
            get {
                return ResourceManager.GetString("SearchBarForAllColumns", resourceCulture);
            }
        }
        
        public static string SearchBrowse {
            get {
                return ResourceManager.GetString("SearchBrowse", resourceCulture);
            }
        }
        
        public static string SearchByCaseID {
            get {
                return ResourceManager.GetString("SearchByCaseID", resourceCulture);
            }
        }
        
        public static string SearchByQuestion {
            get {
                return ResourceManager.GetString("SearchByQuestion", resourceCulture);
            }
        }
        
        public static string SearchCases {
            get {
                return ResourceManager.GetString("SearchCases", resourceCulture);
            }
        }
        
        public static string SearchCategory {
            get {
                return ResourceManager.GetString("SearchCategory", resourceCulture);
            }
        }
        
        public static string SearchChangeLogs {
            get {
                return ResourceManager.GetString("SearchChangeLogs", resourceCulture);
            }
        }
        
        public static string SearchChanges {
            get {
                return ResourceManager.GetString("SearchChanges", resourceCulture);
            }
        }
        
        public static string SearchChoices {
            get {
                return ResourceManager.GetString("SearchChoices", resourceCulture);
            }
        }
        
        public static string SearchCodes {
            get {
                return ResourceManager.GetString("SearchCodes", resourceCulture);
            }
        }
        
        public static string SearchComments {
            get {
                return ResourceManager.GetString("SearchComments", resourceCulture);
            }
        }
        
        public static string SearchCustomProperties {
            get {
                return ResourceManager.GetString("SearchCustomProperties", resourceCulture);
            }
        }
        
        public static string SearchDistributionLists {
            get {
                return ResourceManager.GetString("SearchDistributionLists", resourceCulture);
            }
        }
        
        public static string SearchDistributions {
            get {
                return ResourceManager.GetString("SearchDistributions", resourceCulture);
            }
        }
        
        public static string SearchEmailInvitations {
            get {
                return ResourceManager.GetString("SearchEmailInvitations", resourceCulture);
            }
        }
        
        public static string SearchEmailTemplates {
            get {
                return ResourceManager.GetString("SearchEmailTemplates", resourceCulture);
            }
        }
        
        public static string SearchExportPanelists {
            get {
                return ResourceManager.GetString("SearchExportPanelists", resourceCulture);
            }
        }
        
        public static string SearchExportResponses {
            get {
                return ResourceManager.GetString("SearchExportResponses", resourceCulture);
            }
        }
        
        public static string SearchExpression {
            get {
                return ResourceManager.GetString("SearchExpression", resourceCulture);
            }
        }
        
        public static string SearchExtractions {
            get {
                return ResourceManager.GetString("SearchExtractions", resourceCulture);
            }
        }
        
        public static string SearchFiles {
            get {
                return ResourceManager.GetString("SearchFiles", resourceCulture);
            }
        }
        
        public static string SearchFilter {
            get {
                return ResourceManager.GetString("SearchFilter", resourceCulture);
            }
        }
        
        public static string SearchFolders {
            get {
                return ResourceManager.GetString("SearchFolders", resourceCulture);
            }
        }
        
        public static string SearchHistories {
            get {
                return ResourceManager.GetString("SearchHistories", resourceCulture);
            }
        }
        
        public static string SearchImportPanelists {
            get {
                return ResourceManager.GetString("SearchImportPanelists", resourceCulture);
            }
        }
        
        public static string SearchImportSamples {
            get {
                return ResourceManager.GetString("SearchImportSamples", resourceCulture);
            }
        }
        
        public static string SearchImportation {
            get {
                return ResourceManager.GetString("SearchImportation", resourceCulture);
            }
        }
        
        public static string SearchInterviewers {
            get {
                return ResourceManager.GetString("SearchInterviewers", resourceCulture);
            }
        }
        
        public static string SearchItem {
            get {
                return ResourceManager.GetString("SearchItem", resourceCulture);
            }
        }
        
        public static string SearchLogs {
            get {
                return ResourceManager.GetString("SearchLogs", resourceCulture);
            }
        }
        
        public static string SearchLongTables {
            get {
                return ResourceManager.GetString("SearchLongTables", resourceCulture);
            }
        }
        
        public static string SearchMessages {
            get {
                return ResourceManager.GetString("SearchMessages", resourceCulture);
            }
        }
        
        public static string SearchModules {
            get {
                return ResourceManager.GetString("SearchModules", resourceCulture);
            }
        }
        
        public static string SearchMultimediaFiles {
            get {
                return ResourceManager.GetString("SearchMultimediaFiles", resourceCulture);
            }
        }
        
        public static string SearchNotifications {
            get {
                return ResourceManager.GetString("SearchNotifications", resourceCulture);
            }
        }
        
        public static string SearchOnlineConnections {
            get {
                return ResourceManager.GetString("SearchOnlineConnections", resourceCulture);
            }
        }
        
        public static string SearchOpenEnd {
            get {
                return ResourceManager.GetString("SearchOpenEnd", resourceCulture);
            }
        }
        
        public static string SearchOpenEndsCoding {
            get {
                return ResourceManager.GetString("SearchOpenEndsCoding", resourceCulture);
            }
        }
        
        public static string SearchOption {
            get {
                return ResourceManager.GetString("SearchOption", resourceCulture);
            }
        }
        
        public static string SearchOutgoingMailConfig {
            get {
                return ResourceManager.GetString("SearchOutgoingMailConfig", resourceCulture);
            }
        }
        
        public static string SearchOutgoingSMSConfig {
            get {
                return ResourceManager.GetString("SearchOutgoingSMSConfig", resourceCulture);
            }
        }
        
        public static string SearchPanelists {
            get {
                return ResourceManager.GetString("SearchPanelists", resourceCulture);
            }
        }
        
        public static string SearchPhoneTemplates {
            get {
                return ResourceManager.GetString("SearchPhoneTemplates", resourceCulture);
            }
        }
        
        public static string SearchPortalUserGroups {
            get {
                return ResourceManager.GetString("SearchPortalUserGroups", resourceCulture);
            }
        }
        
        public static string SearchProjects {
            get {
                return ResourceManager.GetString("SearchProjects", resourceCulture);
            }
        }
        
        public static string SearchQuestionnaires {
            get {
                return ResourceManager.GetString("SearchQuestionnaires", resourceCulture);
            }
        }
        
        public static string SearchQuestions {
            get {
                return ResourceManager.GetString("SearchQuestions", resourceCulture);
            }
        }
        
        public static string SearchRequestLogs {
            get {
                return ResourceManager.GetString("SearchRequestLogs", resourceCulture);
            }
        }
        
        public static string SearchRespondents {
            get {
                return ResourceManager.GetString("SearchRespondents", resourceCulture);
            }
        }
        
        public static string SearchRoles {
            get {
                return ResourceManager.GetString("SearchRoles", resourceCulture);
            }
        }
        
        public static string SearchRules {
            get {
                return ResourceManager.GetString("SearchRules", resourceCulture);
            }
        }
        
        public static string SearchSMSDistributions {
            get {
                return ResourceManager.GetString("SearchSMSDistributions", resourceCulture);
            }
        }
        
        public static string SearchSamples {
            get {
                return ResourceManager.GetString("SearchSamples", resourceCulture);
            }
        }
        
        public static string SearchSessions {
            get {
                return ResourceManager.GetString("SearchSessions", resourceCulture);
            }
        }
        
        public static string SearchStatistics {
            get {
                return ResourceManager.GetString("SearchStatistics", resourceCulture);
            }
        }
        
        public static string SearchStrata {
            get {
                return ResourceManager.GetString("SearchStrata", resourceCulture);
            }
        }
        
        public static string SearchSurveyFolders {
            get {
                return ResourceManager.GetString("SearchSurveyFolders", resourceCulture);
            }
        }
        
        public static string SearchSurveyReportFolders {
            get {
                return ResourceManager.GetString("SearchSurveyReportFolders", resourceCulture);
            }
        }
        
        public static string SearchSurveyReports {
            get {
                return ResourceManager.GetString("SearchSurveyReports", resourceCulture);
            }
        }
        
        public static string SearchSurveySessions {
            get {
                return ResourceManager.GetString("SearchSurveySessions", resourceCulture);
            }
        }
        
        public static string SearchSurveys {
            get {
                return ResourceManager.GetString("SearchSurveys", resourceCulture);
            }
        }
        
        public static string SearchSurveysLookupTables {
            get {
                return ResourceManager.GetString("SearchSurveysLookupTables", resourceCulture);
            }
        }
        
        public static string SearchTaskHistory {
            get {
                return ResourceManager.GetString("SearchTaskHistory", resourceCulture);
            }
        }
        
        public static string SearchTaskSchedules {
            get {
                return ResourceManager.GetString("SearchTaskSchedules", resourceCulture);
            }
        }
        
        public static string SearchTasks {
            get {
                return ResourceManager.GetString("SearchTasks", resourceCulture);
            }
        }
        
        public static string SearchTemplate {
            get {
                return ResourceManager.GetString("SearchTemplate", resourceCulture);
            }
        }
        
        public static string SearchTopics {
            get {
                return ResourceManager.GetString("SearchTopics", resourceCulture);
            }
        }
        
        public static string SearchUnsubscribeContacts {
            get {
                return ResourceManager.GetString("SearchUnsubscribeContacts", resourceCulture);
            }
        }
        
        public static string SearchUserGroups {
            get {
                return ResourceManager.GetString("SearchUserGroups", resourceCulture);
            }
        }
        
        public static string SearchUsers {
            get {
                return ResourceManager.GetString("SearchUsers", resourceCulture);
            }
        }
        
        public static string SearchWords {
            get {
                return ResourceManager.GetString("SearchWords", resourceCulture);
            }
        }
        
        public static string SearchWorkflows {
            get {
                return ResourceManager.GetString("SearchWorkflows", resourceCulture);
            }
        }
        
        public static string SecondToAction {
            get {
                return ResourceManager.GetString("SecondToAction", resourceCulture);
            }
        }
        
        public static string SecureAccess {
            get {
                return ResourceManager.GetString("SecureAccess", resourceCulture);
            }
        }
        
        public static string SecurePlaceholder {
            get {
                return ResourceManager.GetString("SecurePlaceholder", resourceCulture);
            }
        }
        
        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        public static string Segment {
            get {
                return ResourceManager.GetString("Segment", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectAction {
            get {
                return ResourceManager.GetString("SelectAction", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectAllRows {
            get {
                return ResourceManager.GetString("SelectAllRows", resourceCulture);
            }
        }
        
        public static string SelectBlock {
            get {
                return ResourceManager.GetString("SelectBlock", resourceCulture);
            }
        }
        
        public static string SelectEncoding {
            get {
                return ResourceManager.GetString("SelectEncoding", resourceCulture);
            }
        }
        
        public static string SelectEnterNewScheme {
            get {
                return ResourceManager.GetString("SelectEnterNewScheme", resourceCulture);
            }
        }
        
        public static string SelectItem {
            get {
                return ResourceManager.GetString("SelectItem", resourceCulture);
            }
        }
        
        public static string SelectOperator {
            get {
                return ResourceManager.GetString("SelectOperator", resourceCulture);
            }
        }
        
        public static string SelectProviderVariable {
            get {
                return ResourceManager.GetString("SelectProviderVariable", resourceCulture);
            }
        }
        
        public static string SelectQuestion {
            get {
                return ResourceManager.GetString("SelectQuestion", resourceCulture);
            }
        }
        
        public static string SelectQuestionToAnalyze {
            get {
                return ResourceManager.GetString("SelectQuestionToAnalyze", resourceCulture);
            }
        }
        
        public static string SelectQuestionType {
            get {
                return ResourceManager.GetString("SelectQuestionType", resourceCulture);
            }
        }
        
        public static string SelectQuestions {
            get {
                return ResourceManager.GetString("SelectQuestions", resourceCulture);
            }
        }
        
        public static string SelectRow {
            get {
                return ResourceManager.GetString("SelectRow", resourceCulture);
            }
        }
        
        public static string SelectSurvey {
            get {
                return ResourceManager.GetString("SelectSurvey", resourceCulture);
            }
        }
        
        public static string SelectTemplate {
            get {
                return ResourceManager.GetString("SelectTemplate", resourceCulture);
            }
        }
        
        public static string SelectValue {
            get {
                return ResourceManager.GetString("SelectValue", resourceCulture);
            }
        }
        
        public static string SelectValueLabel {
            get {
                return ResourceManager.GetString("SelectValueLabel", resourceCulture);
            }
        }
        
        public static string SelectVariable {
            get {
                return ResourceManager.GetString("SelectVariable", resourceCulture);
            }
        }
        
        public static string SelectVariables {
            get {
                return ResourceManager.GetString("SelectVariables", resourceCulture);
            }
        }
        
        public static string Selected {
            get {
                return ResourceManager.GetString("Selected", resourceCulture);
            }
        }
        
        public static string SelectedItem {
            get {
                return ResourceManager.GetString("SelectedItem", resourceCulture);
            }
        }
        
        public static string SelectedItemLimit {
            get {
                return ResourceManager.GetString("SelectedItemLimit", resourceCulture);
            }
        }
        
        public static string SelectedItems {
            get {
                return ResourceManager.GetString("SelectedItems", resourceCulture);
            }
        }
        
        public static string SelectedItemsLimit {
            get {
                return ResourceManager.GetString("SelectedItemsLimit", resourceCulture);
            }
        }
        
        public static string SelectionEditor {
            get {
                return ResourceManager.GetString("SelectionEditor", resourceCulture);
            }
        }
        
        public static string SelectionHasBeenDefined {
            get {
                return ResourceManager.GetString("SelectionHasBeenDefined", resourceCulture);
            }
        }
        
        public static string Selections {
            get {
                return ResourceManager.GetString("Selections", resourceCulture);
            }
        }
        
        public static string SelectionsCount {
            get {
                return ResourceManager.GetString("SelectionsCount", resourceCulture);
            }
        }
        
        public static string SemiColon {
            get {
                return ResourceManager.GetString("SemiColon", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string SendBackToServer {
            get {
                return ResourceManager.GetString("SendBackToServer", resourceCulture);
            }
        }
        
        public static string SendConfirmation {
            get {
                return ResourceManager.GetString("SendConfirmation", resourceCulture);
            }
        }
        
        public static string SendConfirmationLink {
            get {
                return ResourceManager.GetString("SendConfirmationLink", resourceCulture);
            }
        }
        
        public static string SendDate {
            get {
                return ResourceManager.GetString("SendDate", resourceCulture);
            }
        }
        
        public static string SendRequestTo {
            get {
                return ResourceManager.GetString("SendRequestTo", resourceCulture);
            }
        }
        
        public static string SendTestEmail {
            get {
                return ResourceManager.GetString("SendTestEmail", resourceCulture);
            }
        }
        
        public static string SenderDisplayName {
            get {
                return ResourceManager.GetString("SenderDisplayName", resourceCulture);
            }
        }
        
        public static string SenderEmailAddress {
            get {
                return ResourceManager.GetString("SenderEmailAddress", resourceCulture);
            }
        }
        
        public static string SenderName {
            get {
                return ResourceManager.GetString("SenderName", resourceCulture);
            }
        }
        
        public static string Sent {
            get {
                return ResourceManager.GetString("Sent", resourceCulture);
            }
        }
        
        public static string SentMessage {
            get {
                return ResourceManager.GetString("SentMessage", resourceCulture);
            }
        }
        
        public static string SentMessages {
            get {
                return ResourceManager.GetString("SentMessages", resourceCulture);
            }
        }
        
        public static string Sentiment {
            get {
                return ResourceManager.GetString("Sentiment", resourceCulture);
            }
        }
        
        public static string SentimentAnalysis {
            get {
                return ResourceManager.GetString("SentimentAnalysis", resourceCulture);
            }
        }
        
        public static string SentimentPerformance {
            get {
                return ResourceManager.GetString("SentimentPerformance", resourceCulture);
            }
        }
        
        public static string SentimentTrend {
            get {
                return ResourceManager.GetString("SentimentTrend", resourceCulture);
            }
        }
        
        public static string Sentiments {
            get {
                return ResourceManager.GetString("Sentiments", resourceCulture);
            }
        }
        
        public static string Separator {
            get {
                return ResourceManager.GetString("Separator", resourceCulture);
            }
        }
        
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        public static string ServerAddress {
            get {
                return ResourceManager.GetString("ServerAddress", resourceCulture);
            }
        }
        
        public static string ServerAddressGrid {
            get {
                return ResourceManager.GetString("ServerAddressGrid", resourceCulture);
            }
        }
        
        public static string ServerName {
            get {
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        public static string ServerPort {
            get {
                return ResourceManager.GetString("ServerPort", resourceCulture);
            }
        }
        
        public static string ServerPortGrid {
            get {
                return ResourceManager.GetString("ServerPortGrid", resourceCulture);
            }
        }
        
        public static string ServerType {
            get {
                return ResourceManager.GetString("ServerType", resourceCulture);
            }
        }
        
        public static string ServerTypeGrid {
            get {
                return ResourceManager.GetString("ServerTypeGrid", resourceCulture);
            }
        }
        
        public static string SessionDuration {
            get {
                return ResourceManager.GetString("SessionDuration", resourceCulture);
            }
        }
        
        public static string SessionStarted {
            get {
                return ResourceManager.GetString("SessionStarted", resourceCulture);
            }
        }
        
        public static string Sessions {
            get {
                return ResourceManager.GetString("Sessions", resourceCulture);
            }
        }
        
        public static string SetAccessExpirationDate {
            get {
                return ResourceManager.GetString("SetAccessExpirationDate", resourceCulture);
            }
        }
        
        public static string SetAppointmentDate {
            get {
                return ResourceManager.GetString("SetAppointmentDate", resourceCulture);
            }
        }
        
        public static string SetOutgoingMailConfigurationAsSurveyDefault {
            get {
                return ResourceManager.GetString("SetOutgoingMailConfigurationAsSurveyDefault", resourceCulture);
            }
        }
        
        public static string SetPanelistDataDefinition {
            get {
                return ResourceManager.GetString("SetPanelistDataDefinition", resourceCulture);
            }
        }
        
        public static string SetSelectionHidden {
            get {
                return ResourceManager.GetString("SetSelectionHidden", resourceCulture);
            }
        }
        
        public static string SetSelectionPrivate {
            get {
                return ResourceManager.GetString("SetSelectionPrivate", resourceCulture);
            }
        }
        
        public static string SetSelectionPublic {
            get {
                return ResourceManager.GetString("SetSelectionPublic", resourceCulture);
            }
        }
        
        public static string SetSelectionVisible {
            get {
                return ResourceManager.GetString("SetSelectionVisible", resourceCulture);
            }
        }
        
        public static string SetVariables {
            get {
                return ResourceManager.GetString("SetVariables", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Shared {
            get {
                return ResourceManager.GetString("Shared", resourceCulture);
            }
        }
        
        public static string ShortLabel {
            get {
                return ResourceManager.GetString("ShortLabel", resourceCulture);
            }
        }
        
        public static string ShortText {
            get {
                return ResourceManager.GetString("ShortText", resourceCulture);
            }
        }
        
        public static string Show {
            get {
                return ResourceManager.GetString("Show", resourceCulture);
            }
        }
        
        public static string ShowChoiceText {
            get {
                return ResourceManager.GetString("ShowChoiceText", resourceCulture);
            }
        }
        
        public static string ShowCurrentValue {
            get {
                return ResourceManager.GetString("ShowCurrentValue", resourceCulture);
            }
        }
        
        public static string ShowDropDown {
            get {
                return ResourceManager.GetString("ShowDropDown", resourceCulture);
            }
        }
        
        public static string ShowEditor {
            get {
                return ResourceManager.GetString("ShowEditor", resourceCulture);
            }
        }
        
        public static string ShowIf {
            get {
                return ResourceManager.GetString("ShowIf", resourceCulture);
            }
        }
        
        public static string ShowLabel {
            get {
                return ResourceManager.GetString("ShowLabel", resourceCulture);
            }
        }
        
        public static string ShowPercentage {
            get {
                return ResourceManager.GetString("ShowPercentage", resourceCulture);
            }
        }
        
        public static string ShowQuestionNavigator {
            get {
                return ResourceManager.GetString("ShowQuestionNavigator", resourceCulture);
            }
        }
        
        public static string Simulated {
            get {
                return ResourceManager.GetString("Simulated", resourceCulture);
            }
        }
        
        public static string Simulation {
            get {
                return ResourceManager.GetString("Simulation", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string SizeAndAlignment {
            get {
                return ResourceManager.GetString("SizeAndAlignment", resourceCulture);
            }
        }
        
        public static string SkipLogic {
            get {
                return ResourceManager.GetString("SkipLogic", resourceCulture);
            }
        }
        
        public static string SmallSize {
            get {
                return ResourceManager.GetString("SmallSize", resourceCulture);
            }
        }
        
        public static string Solid {
            get {
                return ResourceManager.GetString("Solid", resourceCulture);
            }
        }
        
        public static string SortOrder {
            get {
                return ResourceManager.GetString("SortOrder", resourceCulture);
            }
        }
        
        public static string SortSample {
            get {
                return ResourceManager.GetString("SortSample", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        public static string SplitBlock {
            get {
                return ResourceManager.GetString("SplitBlock", resourceCulture);
            }
        }
        
        public static string SqlDatabaseFile {
            get {
                return ResourceManager.GetString("SqlDatabaseFile", resourceCulture);
            }
        }
        
        public static string SqlServer {
            get {
                return ResourceManager.GetString("SqlServer", resourceCulture);
            }
        }
        
        public static string StackCards {
            get {
                return ResourceManager.GetString("StackCards", resourceCulture);
            }
        }
        
        public static string StackTrace {
            get {
                return ResourceManager.GetString("StackTrace", resourceCulture);
            }
        }
        
        public static string StandardDeviation {
            get {
                return ResourceManager.GetString("StandardDeviation", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        public static string StartDateTime {
            get {
                return ResourceManager.GetString("StartDateTime", resourceCulture);
            }
        }
        
        public static string StartNumberingAt {
            get {
                return ResourceManager.GetString("StartNumberingAt", resourceCulture);
            }
        }
        
        public static string StartNumberingRespondentAt {
            get {
                return ResourceManager.GetString("StartNumberingRespondentAt", resourceCulture);
            }
        }
        
        public static string StartQuestion {
            get {
                return ResourceManager.GetString("StartQuestion", resourceCulture);
            }
        }
        
        public static string StartSimulation {
            get {
                return ResourceManager.GetString("StartSimulation", resourceCulture);
            }
        }
        
        public static string StartSurvey {
            get {
                return ResourceManager.GetString("StartSurvey", resourceCulture);
            }
        }
        
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        public static string Starter {
            get {
                return ResourceManager.GetString("Starter", resourceCulture);
            }
        }
        
        public static string StartsAt {
            get {
                return ResourceManager.GetString("StartsAt", resourceCulture);
            }
        }
        
        public static string StartsWith {
            get {
                return ResourceManager.GetString("StartsWith", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string StatementEliminationIfVariablesAnswered {
            get {
                return ResourceManager.GetString("StatementEliminationIfVariablesAnswered", resourceCulture);
            }
        }
        
        public static string StatementEliminationIfVariablesNotAnswered {
            get {
                return ResourceManager.GetString("StatementEliminationIfVariablesNotAnswered", resourceCulture);
            }
        }
        
        public static string StatementRandomizationOptions {
            get {
                return ResourceManager.GetString("StatementRandomizationOptions", resourceCulture);
            }
        }
        
        public static string Statements {
            get {
                return ResourceManager.GetString("Statements", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string Step {
            get {
                return ResourceManager.GetString("Step", resourceCulture);
            }
        }
        
        public static string StepValue {
            get {
                return ResourceManager.GetString("StepValue", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string StopProject {
            get {
                return ResourceManager.GetString("StopProject", resourceCulture);
            }
        }
        
        public static string StopSurvey {
            get {
                return ResourceManager.GetString("StopSurvey", resourceCulture);
            }
        }
        
        public static string Stopped {
            get {
                return ResourceManager.GetString("Stopped", resourceCulture);
            }
        }
        
        public static string StoreResultTo {
            get {
                return ResourceManager.GetString("StoreResultTo", resourceCulture);
            }
        }
        
        public static string Strata {
            get {
                return ResourceManager.GetString("Strata", resourceCulture);
            }
        }
        
        public static string Stratum {
            get {
                return ResourceManager.GetString("Stratum", resourceCulture);
            }
        }
        
        public static string StripHTMLLabels {
            get {
                return ResourceManager.GetString("StripHTMLLabels", resourceCulture);
            }
        }
        
        public static string StudyLanguage {
            get {
                return ResourceManager.GetString("StudyLanguage", resourceCulture);
            }
        }
        
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        public static string Succeeded {
            get {
                return ResourceManager.GetString("Succeeded", resourceCulture);
            }
        }
        
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        public static string Supervisor {
            get {
                return ResourceManager.GetString("Supervisor", resourceCulture);
            }
        }
        
        public static string Survey {
            get {
                return ResourceManager.GetString("Survey", resourceCulture);
            }
        }
        
        public static string SurveyAccess {
            get {
                return ResourceManager.GetString("SurveyAccess", resourceCulture);
            }
        }
        
        public static string SurveyAutoAdvance {
            get {
                return ResourceManager.GetString("SurveyAutoAdvance", resourceCulture);
            }
        }
        
        public static string SurveyDataFilter {
            get {
                return ResourceManager.GetString("SurveyDataFilter", resourceCulture);
            }
        }
        
        public static string SurveyFolder {
            get {
                return ResourceManager.GetString("SurveyFolder", resourceCulture);
            }
        }
        
        public static string SurveyId {
            get {
                return ResourceManager.GetString("SurveyId", resourceCulture);
            }
        }
        
        public static string SurveyItems {
            get {
                return ResourceManager.GetString("SurveyItems", resourceCulture);
            }
        }
        
        public static string SurveyName {
            get {
                return ResourceManager.GetString("SurveyName", resourceCulture);
            }
        }
        
        public static string SurveyNameGrid {
            get {
                return ResourceManager.GetString("SurveyNameGrid", resourceCulture);
            }
        }
        
        public static string SurveyObjective {
            get {
                return ResourceManager.GetString("SurveyObjective", resourceCulture);
            }
        }
        
        public static string SurveyResult {
            get {
                return ResourceManager.GetString("SurveyResult", resourceCulture);
            }
        }
        
        public static string SurveyRetentionPeriodSetting {
            get {
                return ResourceManager.GetString("SurveyRetentionPeriodSetting", resourceCulture);
            }
        }
        
        public static string SurveySessions {
            get {
                return ResourceManager.GetString("SurveySessions", resourceCulture);
            }
        }
        
        public static string SurveySessionsCount {
            get {
                return ResourceManager.GetString("SurveySessionsCount", resourceCulture);
            }
        }
        
        public static string SurveyStartingMonth {
            get {
                return ResourceManager.GetString("SurveyStartingMonth", resourceCulture);
            }
        }
        
        public static string SurveyStatus {
            get {
                return ResourceManager.GetString("SurveyStatus", resourceCulture);
            }
        }
        
        public static string Surveys {
            get {
                return ResourceManager.GetString("Surveys", resourceCulture);
            }
        }
        
        public static string SynchResult {
            get {
                return ResourceManager.GetString("SynchResult", resourceCulture);
            }
        }
        
        public static string SynchronizationDate {
            get {
                return ResourceManager.GetString("SynchronizationDate", resourceCulture);
            }
        }
        
        public static string SynchronizeNewQuestions {
            get {
                return ResourceManager.GetString("SynchronizeNewQuestions", resourceCulture);
            }
        }
        
        public static string SynchronizePanelData {
            get {
                return ResourceManager.GetString("SynchronizePanelData", resourceCulture);
            }
        }
        
        public static string SynchronizeQuotas {
            get {
                return ResourceManager.GetString("SynchronizeQuotas", resourceCulture);
            }
        }
        
        public static string SynchronizeReporting {
            get {
                return ResourceManager.GetString("SynchronizeReporting", resourceCulture);
            }
        }
        
        public static string SynchronizeUsers {
            get {
                return ResourceManager.GetString("SynchronizeUsers", resourceCulture);
            }
        }
        
        public static string SynchronizeWithWindows {
            get {
                return ResourceManager.GetString("SynchronizeWithWindows", resourceCulture);
            }
        }
        
        public static string Synchronized {
            get {
                return ResourceManager.GetString("Synchronized", resourceCulture);
            }
        }
        
        public static string SystemModules {
            get {
                return ResourceManager.GetString("SystemModules", resourceCulture);
            }
        }
        
        public static string TLS {
            get {
                return ResourceManager.GetString("TLS", resourceCulture);
            }
        }
        
        public static string Tab {
            get {
                return ResourceManager.GetString("Tab", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TableName {
            get {
                return ResourceManager.GetString("TableName", resourceCulture);
            }
        }
        
        public static string TalkTime {
            get {
                return ResourceManager.GetString("TalkTime", resourceCulture);
            }
        }
        
        public static string TalkToAnsweringMachine {
            get {
                return ResourceManager.GetString("TalkToAnsweringMachine", resourceCulture);
            }
        }
        
        public static string TargetUrl {
            get {
                return ResourceManager.GetString("TargetUrl", resourceCulture);
            }
        }
        
        public static string TargetVariableName {
            get {
                return ResourceManager.GetString("TargetVariableName", resourceCulture);
            }
        }
        
        public static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        public static string TaskClassName {
            get {
                return ResourceManager.GetString("TaskClassName", resourceCulture);
            }
        }
        
        public static string TaskHistory {
            get {
                return ResourceManager.GetString("TaskHistory", resourceCulture);
            }
        }
        
        public static string TaskId {
            get {
                return ResourceManager.GetString("TaskId", resourceCulture);
            }
        }
        
        public static string TaskSchedule {
            get {
                return ResourceManager.GetString("TaskSchedule", resourceCulture);
            }
        }
        
        public static string TaskSchedules {
            get {
                return ResourceManager.GetString("TaskSchedules", resourceCulture);
            }
        }
        
        public static string TaskTitle {
            get {
                return ResourceManager.GetString("TaskTitle", resourceCulture);
            }
        }
        
        public static string TaskWillRun {
            get {
                return ResourceManager.GetString("TaskWillRun", resourceCulture);
            }
        }
        
        public static string TasksHistory {
            get {
                return ResourceManager.GetString("TasksHistory", resourceCulture);
            }
        }
        
        public static string TelephonyId {
            get {
                return ResourceManager.GetString("TelephonyId", resourceCulture);
            }
        }
        
        public static string TelephonyModule {
            get {
                return ResourceManager.GetString("TelephonyModule", resourceCulture);
            }
        }
        
        public static string TelephonyServer {
            get {
                return ResourceManager.GetString("TelephonyServer", resourceCulture);
            }
        }
        
        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        public static string TemplateTitle {
            get {
                return ResourceManager.GetString("TemplateTitle", resourceCulture);
            }
        }
        
        public static string TenantID {
            get {
                return ResourceManager.GetString("TenantID", resourceCulture);
            }
        }
        
        public static string TerminateSurvey {
            get {
                return ResourceManager.GetString("TerminateSurvey", resourceCulture);
            }
        }
        
        public static string TerminateSurveyAction {
            get {
                return ResourceManager.GetString("TerminateSurveyAction", resourceCulture);
            }
        }
        
        public static string TerminateSurveyActionDisposition {
            get {
                return ResourceManager.GetString("TerminateSurveyActionDisposition", resourceCulture);
            }
        }
        
        public static string TerminateSurveyActionMessage {
            get {
                return ResourceManager.GetString("TerminateSurveyActionMessage", resourceCulture);
            }
        }
        
        public static string TerminateSurveyActionURL {
            get {
                return ResourceManager.GetString("TerminateSurveyActionURL", resourceCulture);
            }
        }
        
        public static string TerminatedOn {
            get {
                return ResourceManager.GetString("TerminatedOn", resourceCulture);
            }
        }
        
        public static string Test {
            get {
                return ResourceManager.GetString("Test", resourceCulture);
            }
        }
        
        public static string TestConnection {
            get {
                return ResourceManager.GetString("TestConnection", resourceCulture);
            }
        }
        
        public static string TestMode {
            get {
                return ResourceManager.GetString("TestMode", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextAlignment {
            get {
                return ResourceManager.GetString("TextAlignment", resourceCulture);
            }
        }
        
        public static string TextAnalysisDashboardResults {
            get {
                return ResourceManager.GetString("TextAnalysisDashboardResults", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_FileName {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_FileName", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_Frequency {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_Frequency", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_FrequencyCategory {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_FrequencyCategory", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_NumberOfNegative {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_NumberOfNegative", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_NumberOfNeutral {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_NumberOfNeutral", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_NumberOfPositive {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_NumberOfPositive", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_OpenEndAnswerSheet {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_OpenEndAnswerSheet", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_QuestionName {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_QuestionName", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_Response {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_Response", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_Sentiment {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_Sentiment", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_SurveyID {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_SurveyID", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_SurveyName {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_SurveyName", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_Topic {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_Topic", resourceCulture);
            }
        }
        
        public static string TextAnalysisExcelExport_TopicSheetName {
            get {
                return ResourceManager.GetString("TextAnalysisExcelExport_TopicSheetName", resourceCulture);
            }
        }
        
        public static string TextBox {
            get {
                return ResourceManager.GetString("TextBox", resourceCulture);
            }
        }
        
        public static string TextContent {
            get {
                return ResourceManager.GetString("TextContent", resourceCulture);
            }
        }
        
        public static string TextEditor {
            get {
                return ResourceManager.GetString("TextEditor", resourceCulture);
            }
        }
        
        public static string TextFile {
            get {
                return ResourceManager.GetString("TextFile", resourceCulture);
            }
        }
        
        public static string TextFormat {
            get {
                return ResourceManager.GetString("TextFormat", resourceCulture);
            }
        }
        
        public static string TextHighlightAddHighlight {
            get {
                return ResourceManager.GetString("TextHighlightAddHighlight", resourceCulture);
            }
        }
        
        public static string TextHighlightCombine {
            get {
                return ResourceManager.GetString("TextHighlightCombine", resourceCulture);
            }
        }
        
        public static string TextHighlightExportCountFor {
            get {
                return ResourceManager.GetString("TextHighlightExportCountFor", resourceCulture);
            }
        }
        
        public static string TextHighlightExportNoOfHighlightsFor {
            get {
                return ResourceManager.GetString("TextHighlightExportNoOfHighlightsFor", resourceCulture);
            }
        }
        
        public static string TextHighlightExportPecentageFor {
            get {
                return ResourceManager.GetString("TextHighlightExportPecentageFor", resourceCulture);
            }
        }
        
        public static string TextHighlightExportPercentageHighlightsFor {
            get {
                return ResourceManager.GetString("TextHighlightExportPercentageHighlightsFor", resourceCulture);
            }
        }
        
        public static string TextHighlightExportPercentageHighlightsWithin {
            get {
                return ResourceManager.GetString("TextHighlightExportPercentageHighlightsWithin", resourceCulture);
            }
        }
        
        public static string TextHighlightExportReportExecutedOn {
            get {
                return ResourceManager.GetString("TextHighlightExportReportExecutedOn", resourceCulture);
            }
        }
        
        public static string TextHighlightExportReportNoOfResponsesFor {
            get {
                return ResourceManager.GetString("TextHighlightExportReportNoOfResponsesFor", resourceCulture);
            }
        }
        
        public static string TextHighlightRemoveHighlight {
            get {
                return ResourceManager.GetString("TextHighlightRemoveHighlight", resourceCulture);
            }
        }
        
        public static string TextHighlightUngroup {
            get {
                return ResourceManager.GetString("TextHighlightUngroup", resourceCulture);
            }
        }
        
        public static string TextHighlighter {
            get {
                return ResourceManager.GetString("TextHighlighter", resourceCulture);
            }
        }
        
        public static string TextHighlighterResults {
            get {
                return ResourceManager.GetString("TextHighlighterResults", resourceCulture);
            }
        }
        
        public static string TextHighlights {
            get {
                return ResourceManager.GetString("TextHighlights", resourceCulture);
            }
        }
        
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        public static string Theme_PageTitle {
            get {
                return ResourceManager.GetString("Theme_PageTitle", resourceCulture);
            }
        }
        
        public static string Then {
            get {
                return ResourceManager.GetString("Then", resourceCulture);
            }
        }
        
        public static string ThisMonth {
            get {
                return ResourceManager.GetString("ThisMonth", resourceCulture);
            }
        }
        
        public static string ThisWeek {
            get {
                return ResourceManager.GetString("ThisWeek", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }
        
        public static string TimeSlot {
            get {
                return ResourceManager.GetString("TimeSlot", resourceCulture);
            }
        }
        
        public static string TimeSlotCounter {
            get {
                return ResourceManager.GetString("TimeSlotCounter", resourceCulture);
            }
        }
        
        public static string TimeSlotStatus {
            get {
                return ResourceManager.GetString("TimeSlotStatus", resourceCulture);
            }
        }
        
        public static string TimeToComplete {
            get {
                return ResourceManager.GetString("TimeToComplete", resourceCulture);
            }
        }
        
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        public static string TimeoutWarningPopUp {
            get {
                return ResourceManager.GetString("TimeoutWarningPopUp", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string ToDo {
            get {
                return ResourceManager.GetString("ToDo", resourceCulture);
            }
        }
        
        public static string ToDoPeriod {
            get {
                return ResourceManager.GetString("ToDoPeriod", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string ToggleAdvancedFilter {
            get {
                return ResourceManager.GetString("ToggleAdvancedFilter", resourceCulture);
            }
        }
        
        public static string ToggleMultiEdit {
            get {
                return ResourceManager.GetString("ToggleMultiEdit", resourceCulture);
            }
        }
        
        public static string Toolbox {
            get {
                return ResourceManager.GetString("Toolbox", resourceCulture);
            }
        }
        
        public static string Tooltip {
            get {
                return ResourceManager.GetString("Tooltip", resourceCulture);
            }
        }
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        public static string TopFrame {
            get {
                return ResourceManager.GetString("TopFrame", resourceCulture);
            }
        }
        
        public static string Topic {
            get {
                return ResourceManager.GetString("Topic", resourceCulture);
            }
        }
        
        public static string TopicTableHeader {
            get {
                return ResourceManager.GetString("TopicTableHeader", resourceCulture);
            }
        }
        
        public static string Topics {
            get {
                return ResourceManager.GetString("Topics", resourceCulture);
            }
        }
        
        public static string TorriraAnalytics {
            get {
                return ResourceManager.GetString("TorriraAnalytics", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalActiveDays {
            get {
                return ResourceManager.GetString("TotalActiveDays", resourceCulture);
            }
        }
        
        public static string TotalBounced {
            get {
                return ResourceManager.GetString("TotalBounced", resourceCulture);
            }
        }
        
        public static string TotalCases {
            get {
                return ResourceManager.GetString("TotalCases", resourceCulture);
            }
        }
        
        public static string TotalInvitations {
            get {
                return ResourceManager.GetString("TotalInvitations", resourceCulture);
            }
        }
        
        public static string TotalProcessedRespondents {
            get {
                return ResourceManager.GetString("TotalProcessedRespondents", resourceCulture);
            }
        }
        
        public static string TotalResponses {
            get {
                return ResourceManager.GetString("TotalResponses", resourceCulture);
            }
        }
        
        public static string TotalSample {
            get {
                return ResourceManager.GetString("TotalSample", resourceCulture);
            }
        }
        
        public static string TotalSent {
            get {
                return ResourceManager.GetString("TotalSent", resourceCulture);
            }
        }
        
        public static string TotalSize {
            get {
                return ResourceManager.GetString("TotalSize", resourceCulture);
            }
        }
        
        public static string TotalTimeVariableName {
            get {
                return ResourceManager.GetString("TotalTimeVariableName", resourceCulture);
            }
        }
        
        public static string TrackAll {
            get {
                return ResourceManager.GetString("TrackAll", resourceCulture);
            }
        }
        
        public static string TrackVariables {
            get {
                return ResourceManager.GetString("TrackVariables", resourceCulture);
            }
        }
        
        public static string TransferOnAnsIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnAnsIVRScriptName", resourceCulture);
            }
        }
        
        public static string TransferOnAnsMachineIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnAnsMachineIVRScriptName", resourceCulture);
            }
        }
        
        public static string TransferOnDropIVRScriptName {
            get {
                return ResourceManager.GetString("TransferOnDropIVRScriptName", resourceCulture);
            }
        }
        
        public static string Translate {
            get {
                return ResourceManager.GetString("Translate", resourceCulture);
            }
        }
        
        public static string TranslateMessages {
            get {
                return ResourceManager.GetString("TranslateMessages", resourceCulture);
            }
        }
        
        public static string TranslateQuestions {
            get {
                return ResourceManager.GetString("TranslateQuestions", resourceCulture);
            }
        }
        
        public static string TranslateScreens {
            get {
                return ResourceManager.GetString("TranslateScreens", resourceCulture);
            }
        }
        
        public static string Trial {
            get {
                return ResourceManager.GetString("Trial", resourceCulture);
            }
        }
        
        public static string TripleS {
            get {
                return ResourceManager.GetString("TripleS", resourceCulture);
            }
        }
        
        public static string TripleSXML {
            get {
                return ResourceManager.GetString("TripleSXML", resourceCulture);
            }
        }
        
        public static string TwitterDistribution {
            get {
                return ResourceManager.GetString("TwitterDistribution", resourceCulture);
            }
        }
        
        public static string TwoFactorAuthentication {
            get {
                return ResourceManager.GetString("TwoFactorAuthentication", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string UnRead {
            get {
                return ResourceManager.GetString("UnRead", resourceCulture);
            }
        }
        
        public static string UnassignedCases {
            get {
                return ResourceManager.GetString("UnassignedCases", resourceCulture);
            }
        }
        
        public static string Undelivered {
            get {
                return ResourceManager.GetString("Undelivered", resourceCulture);
            }
        }
        
        public static string UnflagCompleted {
            get {
                return ResourceManager.GetString("UnflagCompleted", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }
        
        public static string Unlock {
            get {
                return ResourceManager.GetString("Unlock", resourceCulture);
            }
        }
        
        public static string Unrestricted {
            get {
                return ResourceManager.GetString("Unrestricted", resourceCulture);
            }
        }
        
        public static string Unselect {
            get {
                return ResourceManager.GetString("Unselect", resourceCulture);
            }
        }
        
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        public static string Unused {
            get {
                return ResourceManager.GetString("Unused", resourceCulture);
            }
        }
        
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        public static string UpdateCodes {
            get {
                return ResourceManager.GetString("UpdateCodes", resourceCulture);
            }
        }
        
        public static string UpdateDashboardHeader {
            get {
                return ResourceManager.GetString("UpdateDashboardHeader", resourceCulture);
            }
        }
        
        public static string UpdateExisting {
            get {
                return ResourceManager.GetString("UpdateExisting", resourceCulture);
            }
        }
        
        public static string UpdateExistingQuestions {
            get {
                return ResourceManager.GetString("UpdateExistingQuestions", resourceCulture);
            }
        }
        
        public static string UpdateNames {
            get {
                return ResourceManager.GetString("UpdateNames", resourceCulture);
            }
        }
        
        public static string UpdateNow {
            get {
                return ResourceManager.GetString("UpdateNow", resourceCulture);
            }
        }
        
        public static string UpdateSelectedQuestions {
            get {
                return ResourceManager.GetString("UpdateSelectedQuestions", resourceCulture);
            }
        }
        
        public static string UpdateUnselectedQuestions {
            get {
                return ResourceManager.GetString("UpdateUnselectedQuestions", resourceCulture);
            }
        }
        
        public static string UpdateVariablesWithResult {
            get {
                return ResourceManager.GetString("UpdateVariablesWithResult", resourceCulture);
            }
        }
        
        public static string UpdateWith {
            get {
                return ResourceManager.GetString("UpdateWith", resourceCulture);
            }
        }
        
        public static string Updated {
            get {
                return ResourceManager.GetString("Updated", resourceCulture);
            }
        }
        
        public static string UpdatedRespondents {
            get {
                return ResourceManager.GetString("UpdatedRespondents", resourceCulture);
            }
        }
        
        public static string Upload {
            get {
                return ResourceManager.GetString("Upload", resourceCulture);
            }
        }
        
        public static string UploadCompleted {
            get {
                return ResourceManager.GetString("UploadCompleted", resourceCulture);
            }
        }
        
        public static string UploadFile {
            get {
                return ResourceManager.GetString("UploadFile", resourceCulture);
            }
        }
        
        public static string UploadToA4S {
            get {
                return ResourceManager.GetString("UploadToA4S", resourceCulture);
            }
        }
        
        public static string Url {
            get {
                return ResourceManager.GetString("Url", resourceCulture);
            }
        }
        
        public static string UseAutomaticCallDisposition {
            get {
                return ResourceManager.GetString("UseAutomaticCallDisposition", resourceCulture);
            }
        }
        
        public static string UseCatiScreenModel {
            get {
                return ResourceManager.GetString("UseCatiScreenModel", resourceCulture);
            }
        }
        
        public static string UseChoiceTexts {
            get {
                return ResourceManager.GetString("UseChoiceTexts", resourceCulture);
            }
        }
        
        public static string UseDefaultLookAndFeel {
            get {
                return ResourceManager.GetString("UseDefaultLookAndFeel", resourceCulture);
            }
        }
        
        public static string UseDichotomization {
            get {
                return ResourceManager.GetString("UseDichotomization", resourceCulture);
            }
        }
        
        public static string UseExclusionList {
            get {
                return ResourceManager.GetString("UseExclusionList", resourceCulture);
            }
        }
        
        public static string UseListUnsubscribeHeader {
            get {
                return ResourceManager.GetString("UseListUnsubscribeHeader", resourceCulture);
            }
        }
        
        public static string UseMobileOfflineApp {
            get {
                return ResourceManager.GetString("UseMobileOfflineApp", resourceCulture);
            }
        }
        
        public static string UseS2 {
            get {
                return ResourceManager.GetString("UseS2", resourceCulture);
            }
        }
        
        public static string UseSEQSequentialNumbering {
            get {
                return ResourceManager.GetString("UseSEQSequentialNumbering", resourceCulture);
            }
        }
        
        public static string UseSSL {
            get {
                return ResourceManager.GetString("UseSSL", resourceCulture);
            }
        }
        
        public static string UseSample {
            get {
                return ResourceManager.GetString("UseSample", resourceCulture);
            }
        }
        
        public static string UseSequenceNumbering {
            get {
                return ResourceManager.GetString("UseSequenceNumbering", resourceCulture);
            }
        }
        
        public static string UseStandardButtons {
            get {
                return ResourceManager.GetString("UseStandardButtons", resourceCulture);
            }
        }
        
        public static string UseStartNumberingRespondent {
            get {
                return ResourceManager.GetString("UseStartNumberingRespondent", resourceCulture);
            }
        }
        
        public static string UseThisTemplate {
            get {
                return ResourceManager.GetString("UseThisTemplate", resourceCulture);
            }
        }
        
        public static string UseTripleS {
            get {
                return ResourceManager.GetString("UseTripleS", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string UserAgent {
            get {
                return ResourceManager.GetString("UserAgent", resourceCulture);
            }
        }
        
        public static string UserCompleted {
            get {
                return ResourceManager.GetString("UserCompleted", resourceCulture);
            }
        }
        
        public static string UserGroupMenu {
            get {
                return ResourceManager.GetString("UserGroupMenu", resourceCulture);
            }
        }
        
        public static string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        public static string UserQuota {
            get {
                return ResourceManager.GetString("UserQuota", resourceCulture);
            }
        }
        
        public static string UserToDo {
            get {
                return ResourceManager.GetString("UserToDo", resourceCulture);
            }
        }
        
        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }
        
        public static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }
        
        public static string ValidateCode {
            get {
                return ResourceManager.GetString("ValidateCode", resourceCulture);
            }
        }
        
        public static string ValidateDNC {
            get {
                return ResourceManager.GetString("ValidateDNC", resourceCulture);
            }
        }
        
        public static string ValidateImport {
            get {
                return ResourceManager.GetString("ValidateImport", resourceCulture);
            }
        }
        
        public static string ValidateMfaPageTitle {
            get {
                return ResourceManager.GetString("ValidateMfaPageTitle", resourceCulture);
            }
        }
        
        public static string ValidateWithDoNotCallList {
            get {
                return ResourceManager.GetString("ValidateWithDoNotCallList", resourceCulture);
            }
        }
        
        public static string ValidationMask {
            get {
                return ResourceManager.GetString("ValidationMask", resourceCulture);
            }
        }
        
        public static string ValidityPeriod {
            get {
                return ResourceManager.GetString("ValidityPeriod", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueType {
            get {
                return ResourceManager.GetString("ValueType", resourceCulture);
            }
        }
        
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        public static string VariableIf {
            get {
                return ResourceManager.GetString("VariableIf", resourceCulture);
            }
        }
        
        public static string VariableName {
            get {
                return ResourceManager.GetString("VariableName", resourceCulture);
            }
        }
        
        public static string Variables {
            get {
                return ResourceManager.GetString("Variables", resourceCulture);
            }
        }
        
        public static string Variance {
            get {
                return ResourceManager.GetString("Variance", resourceCulture);
            }
        }
        
        public static string Verb {
            get {
                return ResourceManager.GetString("Verb", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VersionHistory {
            get {
                return ResourceManager.GetString("VersionHistory", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string VideoFromLibrary {
            get {
                return ResourceManager.GetString("VideoFromLibrary", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string ViewActivityHistory {
            get {
                return ResourceManager.GetString("ViewActivityHistory", resourceCulture);
            }
        }
        
        public static string ViewAssociatedProjects {
            get {
                return ResourceManager.GetString("ViewAssociatedProjects", resourceCulture);
            }
        }
        
        public static string ViewChangeLog {
            get {
                return ResourceManager.GetString("ViewChangeLog", resourceCulture);
            }
        }
        
        public static string ViewCode {
            get {
                return ResourceManager.GetString("ViewCode", resourceCulture);
            }
        }
        
        public static string ViewCrossTab {
            get {
                return ResourceManager.GetString("ViewCrossTab", resourceCulture);
            }
        }
        
        public static string ViewDetail {
            get {
                return ResourceManager.GetString("ViewDetail", resourceCulture);
            }
        }
        
        public static string ViewDistribution {
            get {
                return ResourceManager.GetString("ViewDistribution", resourceCulture);
            }
        }
        
        public static string ViewDistributionSummary {
            get {
                return ResourceManager.GetString("ViewDistributionSummary", resourceCulture);
            }
        }
        
        public static string ViewEdit {
            get {
                return ResourceManager.GetString("ViewEdit", resourceCulture);
            }
        }
        
        public static string ViewEditDistribution {
            get {
                return ResourceManager.GetString("ViewEditDistribution", resourceCulture);
            }
        }
        
        public static string ViewFiles {
            get {
                return ResourceManager.GetString("ViewFiles", resourceCulture);
            }
        }
        
        public static string ViewHistory {
            get {
                return ResourceManager.GetString("ViewHistory", resourceCulture);
            }
        }
        
        public static string ViewLogs {
            get {
                return ResourceManager.GetString("ViewLogs", resourceCulture);
            }
        }
        
        public static string ViewNotes {
            get {
                return ResourceManager.GetString("ViewNotes", resourceCulture);
            }
        }
        
        public static string ViewOfflineActivity {
            get {
                return ResourceManager.GetString("ViewOfflineActivity", resourceCulture);
            }
        }
        
        public static string ViewQuickResults {
            get {
                return ResourceManager.GetString("ViewQuickResults", resourceCulture);
            }
        }
        
        public static string ViewQuota {
            get {
                return ResourceManager.GetString("ViewQuota", resourceCulture);
            }
        }
        
        public static string ViewQuotaStatus {
            get {
                return ResourceManager.GetString("ViewQuotaStatus", resourceCulture);
            }
        }
        
        public static string ViewQuotasReport {
            get {
                return ResourceManager.GetString("ViewQuotasReport", resourceCulture);
            }
        }
        
        public static string ViewReport {
            get {
                return ResourceManager.GetString("ViewReport", resourceCulture);
            }
        }
        
        public static string ViewRespondent {
            get {
                return ResourceManager.GetString("ViewRespondent", resourceCulture);
            }
        }
        
        public static string ViewResponses {
            get {
                return ResourceManager.GetString("ViewResponses", resourceCulture);
            }
        }
        
        public static string ViewResults {
            get {
                return ResourceManager.GetString("ViewResults", resourceCulture);
            }
        }
        
        public static string ViewStatus {
            get {
                return ResourceManager.GetString("ViewStatus", resourceCulture);
            }
        }
        
        public static string ViewSurveyStatus {
            get {
                return ResourceManager.GetString("ViewSurveyStatus", resourceCulture);
            }
        }
        
        public static string ViewTaskHistory {
            get {
                return ResourceManager.GetString("ViewTaskHistory", resourceCulture);
            }
        }
        
        public static string Visible {
            get {
                return ResourceManager.GetString("Visible", resourceCulture);
            }
        }
        
        public static string WaitingTime {
            get {
                return ResourceManager.GetString("WaitingTime", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WaveID {
            get {
                return ResourceManager.GetString("WaveID", resourceCulture);
            }
        }
        
        public static string WebSpace {
            get {
                return ResourceManager.GetString("WebSpace", resourceCulture);
            }
        }
        
        public static string WebsitePopup {
            get {
                return ResourceManager.GetString("WebsitePopup", resourceCulture);
            }
        }
        
        public static string Weeks {
            get {
                return ResourceManager.GetString("Weeks", resourceCulture);
            }
        }
        
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        public static string Whisper {
            get {
                return ResourceManager.GetString("Whisper", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string With {
            get {
                return ResourceManager.GetString("With", resourceCulture);
            }
        }
        
        public static string WordCloud {
            get {
                return ResourceManager.GetString("WordCloud", resourceCulture);
            }
        }
        
        public static string WordImportSurveyStructureAlreadyExisting {
            get {
                return ResourceManager.GetString("WordImportSurveyStructureAlreadyExisting", resourceCulture);
            }
        }
        
        public static string WordPerformance {
            get {
                return ResourceManager.GetString("WordPerformance", resourceCulture);
            }
        }
        
        public static string Workflow {
            get {
                return ResourceManager.GetString("Workflow", resourceCulture);
            }
        }
        
        public static string WorkflowItem {
            get {
                return ResourceManager.GetString("WorkflowItem", resourceCulture);
            }
        }
        
        public static string WorkflowItems {
            get {
                return ResourceManager.GetString("WorkflowItems", resourceCulture);
            }
        }
        
        public static string WorkflowName {
            get {
                return ResourceManager.GetString("WorkflowName", resourceCulture);
            }
        }
        
        public static string Workflows {
            get {
                return ResourceManager.GetString("Workflows", resourceCulture);
            }
        }
        
        public static string Workstation {
            get {
                return ResourceManager.GetString("Workstation", resourceCulture);
            }
        }
        
        public static string Portals {
            get {
                return ResourceManager.GetString("Portals", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string AllProjectReports {
            get {
                return ResourceManager.GetString("AllProjectReports", resourceCulture);
            }
        }
        
        public static string SearchProjectReports {
            get {
                return ResourceManager.GetString("SearchProjectReports", resourceCulture);
            }
        }
        
        public static string SearchProjectReportFolders {
            get {
                return ResourceManager.GetString("SearchProjectReportFolders", resourceCulture);
            }
        }
        
        public static string PortalName {
            get {
                return ResourceManager.GetString("PortalName", resourceCulture);
            }
        }
        
        public static string ItemType {
            get {
                return ResourceManager.GetString("ItemType", resourceCulture);
            }
        }
        
        public static string ItemName {
            get {
                return ResourceManager.GetString("ItemName", resourceCulture);
            }
        }
        
        public static string SubscriberType {
            get {
                return ResourceManager.GetString("SubscriberType", resourceCulture);
            }
        }
        
        public static string SubscriberName {
            get {
                return ResourceManager.GetString("SubscriberName", resourceCulture);
            }
        }
        
        public static string SearchProjectPublish {
            get {
                return ResourceManager.GetString("SearchProjectPublish", resourceCulture);
            }
        }
        
        public static string ValidPeriodFrom {
            get {
                return ResourceManager.GetString("ValidPeriodFrom", resourceCulture);
            }
        }
        
        public static string ValidPeriodTo {
            get {
                return ResourceManager.GetString("ValidPeriodTo", resourceCulture);
            }
        }
        
        public static string Both {
            get {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }
        
        public static string LanguageSelector {
            get {
                return ResourceManager.GetString("LanguageSelector", resourceCulture);
            }
        }
        
        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }
        
        public static string ProgressBar {
            get {
                return ResourceManager.GetString("ProgressBar", resourceCulture);
            }
        }
        
        public static string QuestionText {
            get {
                return ResourceManager.GetString("QuestionText", resourceCulture);
            }
        }
        
        public static string Shortcut {
            get {
                return ResourceManager.GetString("Shortcut", resourceCulture);
            }
        }
        
        public static string Tooltips {
            get {
                return ResourceManager.GetString("Tooltips", resourceCulture);
            }
        }
        
        public static string PNG {
            get {
                return ResourceManager.GetString("PNG", resourceCulture);
            }
        }
        
        public static string JPEG {
            get {
                return ResourceManager.GetString("JPEG", resourceCulture);
            }
        }
        
        public static string Excel {
            get {
                return ResourceManager.GetString("Excel", resourceCulture);
            }
        }
    }
}
