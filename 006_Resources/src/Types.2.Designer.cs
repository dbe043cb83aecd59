namespace Resources {
    public partial class Types {
        
        public static string FeatureTypeSMS {
            get {
                return ResourceManager.GetString("FeatureTypeSMS", resourceCulture);
            }
        }
        
        public static string FeatureTypeWebApi {
            get {
                return ResourceManager.GetString("FeatureTypeWebApi", resourceCulture);
            }
        }
        
        public static string February {
            get {
                return ResourceManager.GetString("February", resourceCulture);
            }
        }
        
        public static string FebruaryAbbr {
            get {
                return ResourceManager.GetString("FebruaryAbbr", resourceCulture);
            }
        }
        
        public static string FieldDelimiterTypeComma {
            get {
                return ResourceManager.GetString("FieldDelimiterTypeComma", resourceCulture);
            }
        }
        
        public static string FieldDelimiterTypeSemiColon {
            get {
                return ResourceManager.GetString("FieldDelimiterTypeSemiColon", resourceCulture);
            }
        }
        
        public static string FieldDelimiterTypeTab {
            get {
                return ResourceManager.GetString("FieldDelimiterTypeTab", resourceCulture);
            }
        }
        
        public static string FirstLetterCaps {
            get {
                return ResourceManager.GetString("FirstLetterCaps", resourceCulture);
            }
        }
        
        public static string ForwardAbsolute {
            get {
                return ResourceManager.GetString("ForwardAbsolute", resourceCulture);
            }
        }
        
        public static string ForwardRelative {
            get {
                return ResourceManager.GetString("ForwardRelative", resourceCulture);
            }
        }
        
        public static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        public static string FridayAbbr {
            get {
                return ResourceManager.GetString("FridayAbbr", resourceCulture);
            }
        }
        
        public static string Fridays {
            get {
                return ResourceManager.GetString("Fridays", resourceCulture);
            }
        }
        
        public static string FridayShort {
            get {
                return ResourceManager.GetString("FridayShort", resourceCulture);
            }
        }
        
        public static string FTPSecurityNone {
            get {
                return ResourceManager.GetString("FTPSecurityNone", resourceCulture);
            }
        }
        
        public static string FTPSecuritySFTP {
            get {
                return ResourceManager.GetString("FTPSecuritySFTP", resourceCulture);
            }
        }
        
        public static string FTPSecuritySSL {
            get {
                return ResourceManager.GetString("FTPSecuritySSL", resourceCulture);
            }
        }
        
        public static string Funnel {
            get {
                return ResourceManager.GetString("Funnel", resourceCulture);
            }
        }
        
        public static string GenderFemale {
            get {
                return ResourceManager.GetString("GenderFemale", resourceCulture);
            }
        }
        
        public static string GenderMale {
            get {
                return ResourceManager.GetString("GenderMale", resourceCulture);
            }
        }
        
        public static string GridColumnLogic {
            get {
                return ResourceManager.GetString("GridColumnLogic", resourceCulture);
            }
        }
        
        public static string GridColumnText {
            get {
                return ResourceManager.GetString("GridColumnText", resourceCulture);
            }
        }
        
        public static string GridOut {
            get {
                return ResourceManager.GetString("GridOut", resourceCulture);
            }
        }
        
        public static string GridRowLeftText {
            get {
                return ResourceManager.GetString("GridRowLeftText", resourceCulture);
            }
        }
        
        public static string GridRowLogic {
            get {
                return ResourceManager.GetString("GridRowLogic", resourceCulture);
            }
        }
        
        public static string GridRowRightText {
            get {
                return ResourceManager.GetString("GridRowRightText", resourceCulture);
            }
        }
        
        public static string GridRowText {
            get {
                return ResourceManager.GetString("GridRowText", resourceCulture);
            }
        }
        
        public static string GridVariableLogic {
            get {
                return ResourceManager.GetString("GridVariableLogic", resourceCulture);
            }
        }
        
        public static string HistoryDialingModeEnumAll {
            get {
                return ResourceManager.GetString("HistoryDialingModeEnumAll", resourceCulture);
            }
        }
        
        public static string HistoryDialingModeEnumNonPredictive {
            get {
                return ResourceManager.GetString("HistoryDialingModeEnumNonPredictive", resourceCulture);
            }
        }
        
        public static string HistoryDialingModeEnumPredictive {
            get {
                return ResourceManager.GetString("HistoryDialingModeEnumPredictive", resourceCulture);
            }
        }
        
        public static string HistoryDialingModeEnumPreview {
            get {
                return ResourceManager.GetString("HistoryDialingModeEnumPreview", resourceCulture);
            }
        }
        
        public static string HTML {
            get {
                return ResourceManager.GetString("HTML", resourceCulture);
            }
        }
        
        public static string Ignored {
            get {
                return ResourceManager.GetString("Ignored", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string Imported {
            get {
                return ResourceManager.GetString("Imported", resourceCulture);
            }
        }
        
        public static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        public static string Insert {
            get {
                return ResourceManager.GetString("Insert", resourceCulture);
            }
        }
        
        public static string InsertOrUpdate {
            get {
                return ResourceManager.GetString("InsertOrUpdate", resourceCulture);
            }
        }
        
        public static string IntegrationTaskStatusCompleted {
            get {
                return ResourceManager.GetString("IntegrationTaskStatusCompleted", resourceCulture);
            }
        }
        
        public static string IntegrationTaskStatusError {
            get {
                return ResourceManager.GetString("IntegrationTaskStatusError", resourceCulture);
            }
        }
        
        public static string IntegrationTaskStatusIdle {
            get {
                return ResourceManager.GetString("IntegrationTaskStatusIdle", resourceCulture);
            }
        }
        
        public static string IntegrationTaskStatusRunning {
            get {
                return ResourceManager.GetString("IntegrationTaskStatusRunning", resourceCulture);
            }
        }
        
        public static string IntegrationTaskStatusSuspended {
            get {
                return ResourceManager.GetString("IntegrationTaskStatusSuspended", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypePanelistReward {
            get {
                return ResourceManager.GetString("IntegrationTaskTypePanelistReward", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeQuotasSynchronization {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeQuotasSynchronization", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeRespondentsMaintenance {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeRespondentsMaintenance", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeRespondentsSynchronization {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeRespondentsSynchronization", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeSurveyAction {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeSurveyAction", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeSurveySynchronization {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeSurveySynchronization", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeUpdateSurveyQuestionnaire {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeUpdateSurveyQuestionnaire", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeUploadRespondents {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeUploadRespondents", resourceCulture);
            }
        }
        
        public static string IntegrationTaskTypeUserSynchronization {
            get {
                return ResourceManager.GetString("IntegrationTaskTypeUserSynchronization", resourceCulture);
            }
        }
        
        public static string Interrupted {
            get {
                return ResourceManager.GetString("Interrupted", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Address {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Address", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Address2 {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Address2", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_AppointmentDate {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_AppointmentDate", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_CaseID {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_CaseID", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_City {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_City", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Company {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Company", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Country {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Country", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Email {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Email", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_FirstName {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_FirstName", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Job_Title {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Job_Title", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_LastName {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_LastName", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Name {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Name", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Notes {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Notes", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Phone {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Phone", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_PostalCode {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_PostalCode", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_QuotaStatus {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_QuotaStatus", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_Result {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_Result", resourceCulture);
            }
        }
        
        public static string InterviewerAppointmentColumn_State {
            get {
                return ResourceManager.GetString("InterviewerAppointmentColumn_State", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Criterion {
            get {
                return ResourceManager.GetString("InterviewerQuota_Criterion", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Id {
            get {
                return ResourceManager.GetString("InterviewerQuota_Id", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_InterviewerFrequency {
            get {
                return ResourceManager.GetString("InterviewerQuota_InterviewerFrequency", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_InterviewerQuota {
            get {
                return ResourceManager.GetString("InterviewerQuota_InterviewerQuota", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Label {
            get {
                return ResourceManager.GetString("InterviewerQuota_Label", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Name {
            get {
                return ResourceManager.GetString("InterviewerQuota_Name", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_ProjectFrequency {
            get {
                return ResourceManager.GetString("InterviewerQuota_ProjectFrequency", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_ProjectQuota {
            get {
                return ResourceManager.GetString("InterviewerQuota_ProjectQuota", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_ProjectTodo {
            get {
                return ResourceManager.GetString("InterviewerQuota_ProjectTodo", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Status {
            get {
                return ResourceManager.GetString("InterviewerQuota_Status", resourceCulture);
            }
        }
        
        public static string InterviewerQuota_Stratum {
            get {
                return ResourceManager.GetString("InterviewerQuota_Stratum", resourceCulture);
            }
        }
        
        public static string InterviewerSQL {
            get {
                return ResourceManager.GetString("InterviewerSQL", resourceCulture);
            }
        }
        
        public static string InterviewStatusAll {
            get {
                return ResourceManager.GetString("InterviewStatusAll", resourceCulture);
            }
        }
        
        public static string InterviewStatusCompleted {
            get {
                return ResourceManager.GetString("InterviewStatusCompleted", resourceCulture);
            }
        }
        
        public static string InterviewStatusDropOut {
            get {
                return ResourceManager.GetString("InterviewStatusDropOut", resourceCulture);
            }
        }
        
        public static string InterviewStatusInterrupted {
            get {
                return ResourceManager.GetString("InterviewStatusInterrupted", resourceCulture);
            }
        }
        
        public static string InterviewStatusOutOfQuota {
            get {
                return ResourceManager.GetString("InterviewStatusOutOfQuota", resourceCulture);
            }
        }
        
        public static string InterviewStatusScreenedOut {
            get {
                return ResourceManager.GetString("InterviewStatusScreenedOut", resourceCulture);
            }
        }
        
        public static string InvitationScheduleNextWeek {
            get {
                return ResourceManager.GetString("InvitationScheduleNextWeek", resourceCulture);
            }
        }
        
        public static string InvitationScheduleNotScheduled {
            get {
                return ResourceManager.GetString("InvitationScheduleNotScheduled", resourceCulture);
            }
        }
        
        public static string InvitationScheduleRightNow {
            get {
                return ResourceManager.GetString("InvitationScheduleRightNow", resourceCulture);
            }
        }
        
        public static string InvitationScheduleSpecific {
            get {
                return ResourceManager.GetString("InvitationScheduleSpecific", resourceCulture);
            }
        }
        
        public static string InvitationScheduleTomorrow {
            get {
                return ResourceManager.GetString("InvitationScheduleTomorrow", resourceCulture);
            }
        }
        
        public static string IOS {
            get {
                return ResourceManager.GetString("IOS", resourceCulture);
            }
        }
        
        public static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
        
        public static string JanuaryAbbr {
            get {
                return ResourceManager.GetString("JanuaryAbbr", resourceCulture);
            }
        }
        
        public static string July {
            get {
                return ResourceManager.GetString("July", resourceCulture);
            }
        }
        
        public static string JulyAbbr {
            get {
                return ResourceManager.GetString("JulyAbbr", resourceCulture);
            }
        }
        
        public static string June {
            get {
                return ResourceManager.GetString("June", resourceCulture);
            }
        }
        
        public static string JuneAbbr {
            get {
                return ResourceManager.GetString("JuneAbbr", resourceCulture);
            }
        }
        
        public static string Language_EN {
            get {
                return ResourceManager.GetString("Language_EN", resourceCulture);
            }
        }
        
        public static string Language_ES {
            get {
                return ResourceManager.GetString("Language_ES", resourceCulture);
            }
        }
        
        public static string Language_FR {
            get {
                return ResourceManager.GetString("Language_FR", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeAllSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeAllSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeAutoTranslation {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeAutoTranslation", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeDistributions {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeDistributions", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeFileStorage {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeFileStorage", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeMobileOfflineSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeMobileOfflineSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeOfflineSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeOfflineSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeOnlineSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeOnlineSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypePanels {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypePanels", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeSampleAndQuotas {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeSampleAndQuotas", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeSentimentAnalysis {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeSentimentAnalysis", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeSimulation {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeSimulation", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeSurveyObjects {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeSurveyObjects", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeUnknown {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeUnknown", resourceCulture);
            }
        }
        
        public static string LicenseCounterCategoryTypeUsers {
            get {
                return ResourceManager.GetString("LicenseCounterCategoryTypeUsers", resourceCulture);
            }
        }
        
        public static string LicenseCounterLabelSentimentAnalysis {
            get {
                return ResourceManager.GetString("LicenseCounterLabelSentimentAnalysis", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeActiveSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterTypeActiveSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeAutoTranslation {
            get {
                return ResourceManager.GetString("LicenseCounterTypeAutoTranslation", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeCompletedSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterTypeCompletedSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeConcurrentRespondents {
            get {
                return ResourceManager.GetString("LicenseCounterTypeConcurrentRespondents", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeDocuments {
            get {
                return ResourceManager.GetString("LicenseCounterTypeDocuments", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeEmailInvitations {
            get {
                return ResourceManager.GetString("LicenseCounterTypeEmailInvitations", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeExpiration {
            get {
                return ResourceManager.GetString("LicenseCounterTypeExpiration", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeFileStorageSpace {
            get {
                return ResourceManager.GetString("LicenseCounterTypeFileStorageSpace", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeImageHeatMap {
            get {
                return ResourceManager.GetString("LicenseCounterTypeImageHeatMap", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxCaseGenerator {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxCaseGenerator", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxPanelSize {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxPanelSize", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxQuestionActions {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxQuestionActions", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxQuestionChoices {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxQuestionChoices", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxQuestions {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxQuestions", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxQuestionVariables {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxQuestionVariables", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxRespondents {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxRespondents", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxSimulatedRespondents {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxSimulatedRespondents", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxSimulations {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxSimulations", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxStrata {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxStrata", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMaxUploadFileSize {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMaxUploadFileSize", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeMobileOfflineResponses {
            get {
                return ResourceManager.GetString("LicenseCounterTypeMobileOfflineResponses", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypePanels {
            get {
                return ResourceManager.GetString("LicenseCounterTypePanels", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeResponses {
            get {
                return ResourceManager.GetString("LicenseCounterTypeResponses", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeSentimentAnalysis {
            get {
                return ResourceManager.GetString("LicenseCounterTypeSentimentAnalysis", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeTextHighlight {
            get {
                return ResourceManager.GetString("LicenseCounterTypeTextHighlight", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeTotalSurveys {
            get {
                return ResourceManager.GetString("LicenseCounterTypeTotalSurveys", resourceCulture);
            }
        }
        
        public static string LicenseCounterTypeUsers {
            get {
                return ResourceManager.GetString("LicenseCounterTypeUsers", resourceCulture);
            }
        }
        
        public static string Limo {
            get {
                return ResourceManager.GetString("Limo", resourceCulture);
            }
        }
        
        public static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }
        
        public static string LinkedConditionIs {
            get {
                return ResourceManager.GetString("LinkedConditionIs", resourceCulture);
            }
        }
        
        public static string LinkedConditionIsNot {
            get {
                return ResourceManager.GetString("LinkedConditionIsNot", resourceCulture);
            }
        }
        
        public static string LinkedToA4SEnumAll {
            get {
                return ResourceManager.GetString("LinkedToA4SEnumAll", resourceCulture);
            }
        }
        
        public static string LinkedToA4SEnumLinked {
            get {
                return ResourceManager.GetString("LinkedToA4SEnumLinked", resourceCulture);
            }
        }
        
        public static string LinkedToA4SEnumNotLinked {
            get {
                return ResourceManager.GetString("LinkedToA4SEnumNotLinked", resourceCulture);
            }
        }
        
        public static string LinkPanelistTypeDoNotLink {
            get {
                return ResourceManager.GetString("LinkPanelistTypeDoNotLink", resourceCulture);
            }
        }
        
        public static string LinkPanelistTypeLinkByEmail {
            get {
                return ResourceManager.GetString("LinkPanelistTypeLinkByEmail", resourceCulture);
            }
        }
        
        public static string LinkPanelistTypeLinkByPanelistId {
            get {
                return ResourceManager.GetString("LinkPanelistTypeLinkByPanelistId", resourceCulture);
            }
        }
        
        public static string LinkPanelistTypeLinkByPhone {
            get {
                return ResourceManager.GetString("LinkPanelistTypeLinkByPhone", resourceCulture);
            }
        }
        
        public static string LinkPanelistTypeLinkByUsername {
            get {
                return ResourceManager.GetString("LinkPanelistTypeLinkByUsername", resourceCulture);
            }
        }
        
        public static string Linux {
            get {
                return ResourceManager.GetString("Linux", resourceCulture);
            }
        }
        
        public static string LogLevelTypeAll {
            get {
                return ResourceManager.GetString("LogLevelTypeAll", resourceCulture);
            }
        }
        
        public static string LogLevelTypeDebug {
            get {
                return ResourceManager.GetString("LogLevelTypeDebug", resourceCulture);
            }
        }
        
        public static string LogLevelTypeError {
            get {
                return ResourceManager.GetString("LogLevelTypeError", resourceCulture);
            }
        }
        
        public static string LogLevelTypeInfo {
            get {
                return ResourceManager.GetString("LogLevelTypeInfo", resourceCulture);
            }
        }
        
        public static string LogLevelTypeTrace {
            get {
                return ResourceManager.GetString("LogLevelTypeTrace", resourceCulture);
            }
        }
        
        public static string LogLevelTypeWarn {
            get {
                return ResourceManager.GetString("LogLevelTypeWarn", resourceCulture);
            }
        }
        
        public static string LongTableImportFromAccess {
            get {
                return ResourceManager.GetString("LongTableImportFromAccess", resourceCulture);
            }
        }
        
        public static string LongTableImportFromExcel {
            get {
                return ResourceManager.GetString("LongTableImportFromExcel", resourceCulture);
            }
        }
        
        public static string LongTableImportFromSql {
            get {
                return ResourceManager.GetString("LongTableImportFromSql", resourceCulture);
            }
        }
        
        public static string LongTableImportFromText {
            get {
                return ResourceManager.GetString("LongTableImportFromText", resourceCulture);
            }
        }
        
        public static string LookupTableInputAccessEnumNotAllowed {
            get {
                return ResourceManager.GetString("LookupTableInputAccessEnumNotAllowed", resourceCulture);
            }
        }
        
        public static string LookupTableInputAccessEnumPrivate {
            get {
                return ResourceManager.GetString("LookupTableInputAccessEnumPrivate", resourceCulture);
            }
        }
        
        public static string LookupTableInputAccessEnumPublic {
            get {
                return ResourceManager.GetString("LookupTableInputAccessEnumPublic", resourceCulture);
            }
        }
        
        public static string Mac_OS {
            get {
                return ResourceManager.GetString("Mac_OS", resourceCulture);
            }
        }
        
        public static string Mac_OS_X {
            get {
                return ResourceManager.GetString("Mac_OS_X", resourceCulture);
            }
        }
        
        public static string Maemo {
            get {
                return ResourceManager.GetString("Maemo", resourceCulture);
            }
        }
        
        public static string March {
            get {
                return ResourceManager.GetString("March", resourceCulture);
            }
        }
        
        public static string MarchAbbr {
            get {
                return ResourceManager.GetString("MarchAbbr", resourceCulture);
            }
        }
        
        public static string MarketSightCasesExtractionTypeAll {
            get {
                return ResourceManager.GetString("MarketSightCasesExtractionTypeAll", resourceCulture);
            }
        }
        
        public static string MarketSightCasesExtractionTypeCompletedOnly {
            get {
                return ResourceManager.GetString("MarketSightCasesExtractionTypeCompletedOnly", resourceCulture);
            }
        }
        
        public static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
        
        public static string MayAbbr {
            get {
                return ResourceManager.GetString("MayAbbr", resourceCulture);
            }
        }
        
        public static string MediaTypeAudio {
            get {
                return ResourceManager.GetString("MediaTypeAudio", resourceCulture);
            }
        }
        
        public static string MediaTypeHTML {
            get {
                return ResourceManager.GetString("MediaTypeHTML", resourceCulture);
            }
        }
        
        public static string MediaTypeImage {
            get {
                return ResourceManager.GetString("MediaTypeImage", resourceCulture);
            }
        }
        
        public static string MediaTypeVideo {
            get {
                return ResourceManager.GetString("MediaTypeVideo", resourceCulture);
            }
        }
        
        public static string Meego {
            get {
                return ResourceManager.GetString("Meego", resourceCulture);
            }
        }
        
        public static string MobileAudioRecording {
            get {
                return ResourceManager.GetString("MobileAudioRecording", resourceCulture);
            }
        }
        
        public static string MobileOfflineLogTypeDebug {
            get {
                return ResourceManager.GetString("MobileOfflineLogTypeDebug", resourceCulture);
            }
        }
        
        public static string MobileOfflineLogTypeInterview {
            get {
                return ResourceManager.GetString("MobileOfflineLogTypeInterview", resourceCulture);
            }
        }
        
        public static string MobileOfflineLogTypeSync {
            get {
                return ResourceManager.GetString("MobileOfflineLogTypeSync", resourceCulture);
            }
        }
        
        public static string Modified {
            get {
                return ResourceManager.GetString("Modified", resourceCulture);
            }
        }
        
        public static string ModifLogSourceBrowse {
            get {
                return ResourceManager.GetString("ModifLogSourceBrowse", resourceCulture);
            }
        }
        
        public static string ModifLogSourceCallback {
            get {
                return ResourceManager.GetString("ModifLogSourceCallback", resourceCulture);
            }
        }
        
        public static string ModifLogTypeEnumBrowse {
            get {
                return ResourceManager.GetString("ModifLogTypeEnumBrowse", resourceCulture);
            }
        }
        
        public static string ModifLogTypeEnumCallbackAssignment {
            get {
                return ResourceManager.GetString("ModifLogTypeEnumCallbackAssignment", resourceCulture);
            }
        }
        
        public static string ModuleTypeA4S {
            get {
                return ResourceManager.GetString("ModuleTypeA4S", resourceCulture);
            }
        }
        
        public static string ModuleTypeACD {
            get {
                return ResourceManager.GetString("ModuleTypeACD", resourceCulture);
            }
        }
        
        public static string ModuleTypeCAMI {
            get {
                return ResourceManager.GetString("ModuleTypeCAMI", resourceCulture);
            }
        }
        
        public static string ModuleTypeCAPI {
            get {
                return ResourceManager.GetString("ModuleTypeCAPI", resourceCulture);
            }
        }
        
        public static string ModuleTypeCATI {
            get {
                return ResourceManager.GetString("ModuleTypeCATI", resourceCulture);
            }
        }
        
        public static string ModuleTypeCAWI {
            get {
                return ResourceManager.GetString("ModuleTypeCAWI", resourceCulture);
            }
        }
        
        public static string ModuleTypeManual {
            get {
                return ResourceManager.GetString("ModuleTypeManual", resourceCulture);
            }
        }
        
        public static string ModuleTypePronto {
            get {
                return ResourceManager.GetString("ModuleTypePronto", resourceCulture);
            }
        }
        
        public static string ModuleTypeUnknown {
            get {
                return ResourceManager.GetString("ModuleTypeUnknown", resourceCulture);
            }
        }
        
        public static string Monday {
            get {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }
        
        public static string MondayAbbr {
            get {
                return ResourceManager.GetString("MondayAbbr", resourceCulture);
            }
        }
        
        public static string Mondays {
            get {
                return ResourceManager.GetString("Mondays", resourceCulture);
            }
        }
    }
}
