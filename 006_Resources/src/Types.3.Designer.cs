namespace Resources {
    public partial class Types {
        
        public static string MondayShort {
            get {
                return ResourceManager.GetString("MondayShort", resourceCulture);
            }
        }
        
        public static string Monitoring {
            get {
                return ResourceManager.GetString("Monitoring", resourceCulture);
            }
        }
        
        public static string MonthOfYearApril {
            get {
                return ResourceManager.GetString("MonthOfYearApril", resourceCulture);
            }
        }
        
        public static string MonthOfYearAugust {
            get {
                return ResourceManager.GetString("MonthOfYearAugust", resourceCulture);
            }
        }
        
        public static string MonthOfYearDecember {
            get {
                return ResourceManager.GetString("MonthOfYearDecember", resourceCulture);
            }
        }
        
        public static string MonthOfYearEmpty {
            get {
                return ResourceManager.GetString("MonthOfYearEmpty", resourceCulture);
            }
        }
        
        public static string MonthOfYearFebruary {
            get {
                return ResourceManager.GetString("MonthOfYearFebruary", resourceCulture);
            }
        }
        
        public static string MonthOfYearJanuary {
            get {
                return ResourceManager.GetString("MonthOfYearJanuary", resourceCulture);
            }
        }
        
        public static string MonthOfYearJuly {
            get {
                return ResourceManager.GetString("MonthOfYearJuly", resourceCulture);
            }
        }
        
        public static string MonthOfYearJune {
            get {
                return ResourceManager.GetString("MonthOfYearJune", resourceCulture);
            }
        }
        
        public static string MonthOfYearMarch {
            get {
                return ResourceManager.GetString("MonthOfYearMarch", resourceCulture);
            }
        }
        
        public static string MonthOfYearMay {
            get {
                return ResourceManager.GetString("MonthOfYearMay", resourceCulture);
            }
        }
        
        public static string MonthOfYearNovember {
            get {
                return ResourceManager.GetString("MonthOfYearNovember", resourceCulture);
            }
        }
        
        public static string MonthOfYearOctober {
            get {
                return ResourceManager.GetString("MonthOfYearOctober", resourceCulture);
            }
        }
        
        public static string MonthOfYearSeptember {
            get {
                return ResourceManager.GetString("MonthOfYearSeptember", resourceCulture);
            }
        }
        
        public static string NeedAction {
            get {
                return ResourceManager.GetString("NeedAction", resourceCulture);
            }
        }
        
        public static string NeedsValidation {
            get {
                return ResourceManager.GetString("NeedsValidation", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoCase {
            get {
                return ResourceManager.GetString("NoCase", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string Not_A_Device {
            get {
                return ResourceManager.GetString("Not_A_Device", resourceCulture);
            }
        }
        
        public static string NotOnline {
            get {
                return ResourceManager.GetString("NotOnline", resourceCulture);
            }
        }
        
        public static string November {
            get {
                return ResourceManager.GetString("November", resourceCulture);
            }
        }
        
        public static string NovemberAbbr {
            get {
                return ResourceManager.GetString("NovemberAbbr", resourceCulture);
            }
        }
        
        public static string October {
            get {
                return ResourceManager.GetString("October", resourceCulture);
            }
        }
        
        public static string OctoberAbbr {
            get {
                return ResourceManager.GetString("OctoberAbbr", resourceCulture);
            }
        }
        
        public static string ODBC {
            get {
                return ResourceManager.GetString("ODBC", resourceCulture);
            }
        }
        
        public static string OleDB {
            get {
                return ResourceManager.GetString("OleDB", resourceCulture);
            }
        }
        
        public static string OneTime {
            get {
                return ResourceManager.GetString("OneTime", resourceCulture);
            }
        }
        
        public static string OpenEndForCoding {
            get {
                return ResourceManager.GetString("OpenEndForCoding", resourceCulture);
            }
        }
        
        public static string OptionLastActivityTypeCurrentMonth {
            get {
                return ResourceManager.GetString("OptionLastActivityTypeCurrentMonth", resourceCulture);
            }
        }
        
        public static string OptionLastActivityTypeCustom {
            get {
                return ResourceManager.GetString("OptionLastActivityTypeCustom", resourceCulture);
            }
        }
        
        public static string OptionLastActivityTypeToday {
            get {
                return ResourceManager.GetString("OptionLastActivityTypeToday", resourceCulture);
            }
        }
        
        public static string Oracle {
            get {
                return ResourceManager.GetString("Oracle", resourceCulture);
            }
        }
        
        public static string OutgoingServerTypeAmazonSES {
            get {
                return ResourceManager.GetString("OutgoingServerTypeAmazonSES", resourceCulture);
            }
        }
        
        public static string OutgoingServerTypeExchangeOnlineSMTP {
            get {
                return ResourceManager.GetString("OutgoingServerTypeExchangeOnlineSMTP", resourceCulture);
            }
        }
        
        public static string OutgoingServerTypeSMTP {
            get {
                return ResourceManager.GetString("OutgoingServerTypeSMTP", resourceCulture);
            }
        }
        
        public static string OutOfQuota {
            get {
                return ResourceManager.GetString("OutOfQuota", resourceCulture);
            }
        }
        
        public static string PalmOS {
            get {
                return ResourceManager.GetString("PalmOS", resourceCulture);
            }
        }
        
        public static string PanelistReward {
            get {
                return ResourceManager.GetString("PanelistReward", resourceCulture);
            }
        }
        
        public static string PanelistStatusCommited {
            get {
                return ResourceManager.GetString("PanelistStatusCommited", resourceCulture);
            }
        }
        
        public static string PanelistStatusInactive {
            get {
                return ResourceManager.GetString("PanelistStatusInactive", resourceCulture);
            }
        }
        
        public static string PanelistSurveyStatusHasCompleted {
            get {
                return ResourceManager.GetString("PanelistSurveyStatusHasCompleted", resourceCulture);
            }
        }
        
        public static string PanelistSurveyStatusHasNotStarted {
            get {
                return ResourceManager.GetString("PanelistSurveyStatusHasNotStarted", resourceCulture);
            }
        }
        
        public static string PanelistSurveyStatusHasStarted {
            get {
                return ResourceManager.GetString("PanelistSurveyStatusHasStarted", resourceCulture);
            }
        }
        
        public static string PanelistVersionChangeAnonymized {
            get {
                return ResourceManager.GetString("PanelistVersionChangeAnonymized", resourceCulture);
            }
        }
        
        public static string PanelistVersionChangeCreated {
            get {
                return ResourceManager.GetString("PanelistVersionChangeCreated", resourceCulture);
            }
        }
        
        public static string PanelistVersionChangeImported {
            get {
                return ResourceManager.GetString("PanelistVersionChangeImported", resourceCulture);
            }
        }
        
        public static string PanelistVersionChangeModified {
            get {
                return ResourceManager.GetString("PanelistVersionChangeModified", resourceCulture);
            }
        }
        
        public static string ParseTextVariable {
            get {
                return ResourceManager.GetString("ParseTextVariable", resourceCulture);
            }
        }
        
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        public static string Permutation {
            get {
                return ResourceManager.GetString("Permutation", resourceCulture);
            }
        }
        
        public static string PersonalDataStatusAll {
            get {
                return ResourceManager.GetString("PersonalDataStatusAll", resourceCulture);
            }
        }
        
        public static string PersonalDataStatusAnonymized {
            get {
                return ResourceManager.GetString("PersonalDataStatusAnonymized", resourceCulture);
            }
        }
        
        public static string PersonalDataStatusAvailable {
            get {
                return ResourceManager.GetString("PersonalDataStatusAvailable", resourceCulture);
            }
        }
        
        public static string PhoneCyclingBehaviorTypeBlockCycle {
            get {
                return ResourceManager.GetString("PhoneCyclingBehaviorTypeBlockCycle", resourceCulture);
            }
        }
        
        public static string PhoneCyclingBehaviorTypeFollowPattern {
            get {
                return ResourceManager.GetString("PhoneCyclingBehaviorTypeFollowPattern", resourceCulture);
            }
        }
        
        public static string PhoneCyclingBehaviorTypeForceCycle {
            get {
                return ResourceManager.GetString("PhoneCyclingBehaviorTypeForceCycle", resourceCulture);
            }
        }
        
        public static string Pie {
            get {
                return ResourceManager.GetString("Pie", resourceCulture);
            }
        }
        
        public static string PinOptionsGenerate {
            get {
                return ResourceManager.GetString("PinOptionsGenerate", resourceCulture);
            }
        }
        
        public static string PinOptionsImport {
            get {
                return ResourceManager.GetString("PinOptionsImport", resourceCulture);
            }
        }
        
        public static string PinOptionsNoPin {
            get {
                return ResourceManager.GetString("PinOptionsNoPin", resourceCulture);
            }
        }
        
        public static string PointsOperationCredit {
            get {
                return ResourceManager.GetString("PointsOperationCredit", resourceCulture);
            }
        }
        
        public static string PointsOperationDebit {
            get {
                return ResourceManager.GetString("PointsOperationDebit", resourceCulture);
            }
        }
        
        public static string PointsSourceAPI {
            get {
                return ResourceManager.GetString("PointsSourceAPI", resourceCulture);
            }
        }
        
        public static string PointsSourceCommandCenterProject {
            get {
                return ResourceManager.GetString("PointsSourceCommandCenterProject", resourceCulture);
            }
        }
        
        public static string PointsSourceRewardAction {
            get {
                return ResourceManager.GetString("PointsSourceRewardAction", resourceCulture);
            }
        }
        
        public static string PointsSourceSurveyCompletion {
            get {
                return ResourceManager.GetString("PointsSourceSurveyCompletion", resourceCulture);
            }
        }
        
        public static string PointsSourceUserEdit {
            get {
                return ResourceManager.GetString("PointsSourceUserEdit", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string Project_ActiveSessions {
            get {
                return ResourceManager.GetString("Project_ActiveSessions", resourceCulture);
            }
        }
        
        public static string Project_AverageTime {
            get {
                return ResourceManager.GetString("Project_AverageTime", resourceCulture);
            }
        }
        
        public static string Project_CallBacks {
            get {
                return ResourceManager.GetString("Project_CallBacks", resourceCulture);
            }
        }
        
        public static string Project_Cases {
            get {
                return ResourceManager.GetString("Project_Cases", resourceCulture);
            }
        }
        
        public static string Project_Completed {
            get {
                return ResourceManager.GetString("Project_Completed", resourceCulture);
            }
        }
        
        public static string Project_DatabaseId {
            get {
                return ResourceManager.GetString("Project_DatabaseId", resourceCulture);
            }
        }
        
        public static string Project_EndDate {
            get {
                return ResourceManager.GetString("Project_EndDate", resourceCulture);
            }
        }
        
        public static string Project_EstimatedHoursLeft {
            get {
                return ResourceManager.GetString("Project_EstimatedHoursLeft", resourceCulture);
            }
        }
        
        public static string Project_ETBC {
            get {
                return ResourceManager.GetString("Project_ETBC", resourceCulture);
            }
        }
        
        public static string Project_FolderName {
            get {
                return ResourceManager.GetString("Project_FolderName", resourceCulture);
            }
        }
        
        public static string Project_FreshSample {
            get {
                return ResourceManager.GetString("Project_FreshSample", resourceCulture);
            }
        }
        
        public static string Project_Id {
            get {
                return ResourceManager.GetString("Project_Id", resourceCulture);
            }
        }
        
        public static string Project_ModulesCount {
            get {
                return ResourceManager.GetString("Project_ModulesCount", resourceCulture);
            }
        }
        
        public static string Project_Name {
            get {
                return ResourceManager.GetString("Project_Name", resourceCulture);
            }
        }
        
        public static string Project_Objective {
            get {
                return ResourceManager.GetString("Project_Objective", resourceCulture);
            }
        }
        
        public static string Project_PublishInMarketSight {
            get {
                return ResourceManager.GetString("Project_PublishInMarketSight", resourceCulture);
            }
        }
        
        public static string Project_Remaining {
            get {
                return ResourceManager.GetString("Project_Remaining", resourceCulture);
            }
        }
        
        public static string Project_SpentHours {
            get {
                return ResourceManager.GetString("Project_SpentHours", resourceCulture);
            }
        }
        
        public static string Project_StartDate {
            get {
                return ResourceManager.GetString("Project_StartDate", resourceCulture);
            }
        }
        
        public static string Project_Status {
            get {
                return ResourceManager.GetString("Project_Status", resourceCulture);
            }
        }
        
        public static string ProntoACD {
            get {
                return ResourceManager.GetString("ProntoACD", resourceCulture);
            }
        }
        
        public static string ProntoHybrid {
            get {
                return ResourceManager.GetString("ProntoHybrid", resourceCulture);
            }
        }
        
        public static string ProntoIVR {
            get {
                return ResourceManager.GetString("ProntoIVR", resourceCulture);
            }
        }
        
        public static string ProntoIVRMMInbound {
            get {
                return ResourceManager.GetString("ProntoIVRMMInbound", resourceCulture);
            }
        }
        
        public static string ProntoIVRMMOutbound {
            get {
                return ResourceManager.GetString("ProntoIVRMMOutbound", resourceCulture);
            }
        }
        
        public static string ProntoListCleaning {
            get {
                return ResourceManager.GetString("ProntoListCleaning", resourceCulture);
            }
        }
        
        public static string ProntoManual {
            get {
                return ResourceManager.GetString("ProntoManual", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeACD {
            get {
                return ResourceManager.GetString("ProntoModuleTypeACD", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeBlend {
            get {
                return ResourceManager.GetString("ProntoModuleTypeBlend", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeExpert {
            get {
                return ResourceManager.GetString("ProntoModuleTypeExpert", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeHybrid {
            get {
                return ResourceManager.GetString("ProntoModuleTypeHybrid", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeIVR {
            get {
                return ResourceManager.GetString("ProntoModuleTypeIVR", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeIVRMMInbound {
            get {
                return ResourceManager.GetString("ProntoModuleTypeIVRMMInbound", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeIVRMMOutbound {
            get {
                return ResourceManager.GetString("ProntoModuleTypeIVRMMOutbound", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeListCleaning {
            get {
                return ResourceManager.GetString("ProntoModuleTypeListCleaning", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeManual {
            get {
                return ResourceManager.GetString("ProntoModuleTypeManual", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeMonitoring {
            get {
                return ResourceManager.GetString("ProntoModuleTypeMonitoring", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeNonPredictive {
            get {
                return ResourceManager.GetString("ProntoModuleTypeNonPredictive", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypePredictive {
            get {
                return ResourceManager.GetString("ProntoModuleTypePredictive", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypePreview {
            get {
                return ResourceManager.GetString("ProntoModuleTypePreview", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeRemoteAgent {
            get {
                return ResourceManager.GetString("ProntoModuleTypeRemoteAgent", resourceCulture);
            }
        }
        
        public static string ProntoModuleTypeRemoteAgentOutbound {
            get {
                return ResourceManager.GetString("ProntoModuleTypeRemoteAgentOutbound", resourceCulture);
            }
        }
        
        public static string ProntoNonPredictive {
            get {
                return ResourceManager.GetString("ProntoNonPredictive", resourceCulture);
            }
        }
        
        public static string ProntoPredictive {
            get {
                return ResourceManager.GetString("ProntoPredictive", resourceCulture);
            }
        }
        
        public static string ProntoPreview {
            get {
                return ResourceManager.GetString("ProntoPreview", resourceCulture);
            }
        }
        
        public static string ProtocolIMAP {
            get {
                return ResourceManager.GetString("ProtocolIMAP", resourceCulture);
            }
        }
        
        public static string ProtocolPOP3 {
            get {
                return ResourceManager.GetString("ProtocolPOP3", resourceCulture);
            }
        }
        
        public static string Pyramid {
            get {
                return ResourceManager.GetString("Pyramid", resourceCulture);
            }
        }
        
        public static string QuestionAskLogicCondition {
            get {
                return ResourceManager.GetString("QuestionAskLogicCondition", resourceCulture);
            }
        }
        
        public static string QuestionColumnChoicesEliminateIfAnswered {
            get {
                return ResourceManager.GetString("QuestionColumnChoicesEliminateIfAnswered", resourceCulture);
            }
        }
        
        public static string QuestionColumnChoicesEliminateIfNotAnswered {
            get {
                return ResourceManager.GetString("QuestionColumnChoicesEliminateIfNotAnswered", resourceCulture);
            }
        }
        
        public static string QuestionColumnMaxValue {
            get {
                return ResourceManager.GetString("QuestionColumnMaxValue", resourceCulture);
            }
        }
        
        public static string QuestionColumnMinValue {
            get {
                return ResourceManager.GetString("QuestionColumnMinValue", resourceCulture);
            }
        }
        
        public static string QuestionColumnRandomizationSynchronizedWith {
            get {
                return ResourceManager.GetString("QuestionColumnRandomizationSynchronizedWith", resourceCulture);
            }
        }
        
        public static string QuestionColumnsHideIf {
            get {
                return ResourceManager.GetString("QuestionColumnsHideIf", resourceCulture);
            }
        }
        
        public static string QuestionEliminateChoicesIfAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateChoicesIfAnswered", resourceCulture);
            }
        }
        
        public static string QuestionEliminateChoicesIfNotAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateChoicesIfNotAnswered", resourceCulture);
            }
        }
        
        public static string QuestionEliminateColumnsIfAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateColumnsIfAnswered", resourceCulture);
            }
        }
        
        public static string QuestionEliminateColumnsIfNotAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateColumnsIfNotAnswered", resourceCulture);
            }
        }
        
        public static string QuestionEliminateRowsIfAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateRowsIfAnswered", resourceCulture);
            }
        }
        
        public static string QuestionEliminateRowsIfNotAnswered {
            get {
                return ResourceManager.GetString("QuestionEliminateRowsIfNotAnswered", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeAddNewCode {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeAddNewCode", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeCodeLabel {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeCodeLabel", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeErrorMessageText {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeErrorMessageText", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeLongLabel {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeLongLabel", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeMessage {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeMessage", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeScreenText {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeScreenText", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeChangeShortLabel {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeChangeShortLabel", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeActionTypeNotSet {
            get {
                return ResourceManager.GetString("QuestionnaireChangeActionTypeNotSet", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeParameterTypeId {
            get {
                return ResourceManager.GetString("QuestionnaireChangeParameterTypeId", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeParameterTypeLabel {
            get {
                return ResourceManager.GetString("QuestionnaireChangeParameterTypeLabel", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeParameterTypeLanguage {
            get {
                return ResourceManager.GetString("QuestionnaireChangeParameterTypeLanguage", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeParameterTypeMessage {
            get {
                return ResourceManager.GetString("QuestionnaireChangeParameterTypeMessage", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeStatusTypeDone {
            get {
                return ResourceManager.GetString("QuestionnaireChangeStatusTypeDone", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeStatusTypeError {
            get {
                return ResourceManager.GetString("QuestionnaireChangeStatusTypeError", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeStatusTypePending {
            get {
                return ResourceManager.GetString("QuestionnaireChangeStatusTypePending", resourceCulture);
            }
        }
        
        public static string QuestionnaireChangeStatusTypeRejected {
            get {
                return ResourceManager.GetString("QuestionnaireChangeStatusTypeRejected", resourceCulture);
            }
        }
        
        public static string QuestionnaireStateTypeEditing {
            get {
                return ResourceManager.GetString("QuestionnaireStateTypeEditing", resourceCulture);
            }
        }
        
        public static string QuestionnaireStateTypePublished {
            get {
                return ResourceManager.GetString("QuestionnaireStateTypePublished", resourceCulture);
            }
        }
        
        public static string QuestionnaireStateTypeUnknown {
            get {
                return ResourceManager.GetString("QuestionnaireStateTypeUnknown", resourceCulture);
            }
        }
        
        public static string QuestionName {
            get {
                return ResourceManager.GetString("QuestionName", resourceCulture);
            }
        }
        
        public static string QuestionPostAnswerLogic {
            get {
                return ResourceManager.GetString("QuestionPostAnswerLogic", resourceCulture);
            }
        }
        
        public static string QuestionPostAnswerLogicBranchToReference {
            get {
                return ResourceManager.GetString("QuestionPostAnswerLogicBranchToReference", resourceCulture);
            }
        }
        
        public static string QuestionPostAnswerLogicExecutionCondition {
            get {
                return ResourceManager.GetString("QuestionPostAnswerLogicExecutionCondition", resourceCulture);
            }
        }
        
        public static string QuestionPostAnswerLogicSetLoopRowVariable {
            get {
                return ResourceManager.GetString("QuestionPostAnswerLogicSetLoopRowVariable", resourceCulture);
            }
        }
        
        public static string QuestionPostAnswerLogicSetVariableValue {
            get {
                return ResourceManager.GetString("QuestionPostAnswerLogicSetVariableValue", resourceCulture);
            }
        }
        
        public static string QuestionPreLoadLogic {
            get {
                return ResourceManager.GetString("QuestionPreLoadLogic", resourceCulture);
            }
        }
        
        public static string QuestionPreloadLogicBranchToReference {
            get {
                return ResourceManager.GetString("QuestionPreloadLogicBranchToReference", resourceCulture);
            }
        }
        
        public static string QuestionPreloadLogicExecutionCondition {
            get {
                return ResourceManager.GetString("QuestionPreloadLogicExecutionCondition", resourceCulture);
            }
        }
        
        public static string QuestionPreloadLogicSetLoopRowVariable {
            get {
                return ResourceManager.GetString("QuestionPreloadLogicSetLoopRowVariable", resourceCulture);
            }
        }
        
        public static string QuestionPreloadLogicSetVariableValue {
            get {
                return ResourceManager.GetString("QuestionPreloadLogicSetVariableValue", resourceCulture);
            }
        }
        
        public static string QuestionRandomizationSynchronizedWith {
            get {
                return ResourceManager.GetString("QuestionRandomizationSynchronizedWith", resourceCulture);
            }
        }
        
        public static string QuestionRowRandomizationSynchronizedWith {
            get {
                return ResourceManager.GetString("QuestionRowRandomizationSynchronizedWith", resourceCulture);
            }
        }
        
        public static string QuestionRowsHideIf {
            get {
                return ResourceManager.GetString("QuestionRowsHideIf", resourceCulture);
            }
        }
        
        public static string QuestionSetting {
            get {
                return ResourceManager.GetString("QuestionSetting", resourceCulture);
            }
        }
        
        public static string QuestionSkipLogic {
            get {
                return ResourceManager.GetString("QuestionSkipLogic", resourceCulture);
            }
        }
        
        public static string QuestionSkipLogicCondition {
            get {
                return ResourceManager.GetString("QuestionSkipLogicCondition", resourceCulture);
            }
        }
        
        public static string QuestionText {
            get {
                return ResourceManager.GetString("QuestionText", resourceCulture);
            }
        }
        
        public static string QuestionTypesAutoComplete {
            get {
                return ResourceManager.GetString("QuestionTypesAutoComplete", resourceCulture);
            }
        }
        
        public static string QuestionTypesCardSort {
            get {
                return ResourceManager.GetString("QuestionTypesCardSort", resourceCulture);
            }
        }
        
        public static string QuestionTypesCarrousel {
            get {
                return ResourceManager.GetString("QuestionTypesCarrousel", resourceCulture);
            }
        }
        
        public static string QuestionTypesCheckBox {
            get {
                return ResourceManager.GetString("QuestionTypesCheckBox", resourceCulture);
            }
        }
        
        public static string QuestionTypesChoiceGrid {
            get {
                return ResourceManager.GetString("QuestionTypesChoiceGrid", resourceCulture);
            }
        }
        
        public static string QuestionTypesCustomQuestion {
            get {
                return ResourceManager.GetString("QuestionTypesCustomQuestion", resourceCulture);
            }
        }
        
        public static string QuestionTypesDateTimeAnswer {
            get {
                return ResourceManager.GetString("QuestionTypesDateTimeAnswer", resourceCulture);
            }
        }
        
        public static string QuestionTypesDescription {
            get {
                return ResourceManager.GetString("QuestionTypesDescription", resourceCulture);
            }
        }
        
        public static string QuestionTypesDragDropRanking {
            get {
                return ResourceManager.GetString("QuestionTypesDragDropRanking", resourceCulture);
            }
        }
        
        public static string QuestionTypesDrillDown {
            get {
                return ResourceManager.GetString("QuestionTypesDrillDown", resourceCulture);
            }
        }
        
        public static string QuestionTypesDropDownList {
            get {
                return ResourceManager.GetString("QuestionTypesDropDownList", resourceCulture);
            }
        }
        
        public static string QuestionTypesEmailAddressAnswer {
            get {
                return ResourceManager.GetString("QuestionTypesEmailAddressAnswer", resourceCulture);
            }
        }
        
        public static string QuestionTypesFileUpload {
            get {
                return ResourceManager.GetString("QuestionTypesFileUpload", resourceCulture);
            }
        }
        
        public static string QuestionTypesHeatMap {
            get {
                return ResourceManager.GetString("QuestionTypesHeatMap", resourceCulture);
            }
        }
        
        public static string QuestionTypesHybridGrid {
            get {
                return ResourceManager.GetString("QuestionTypesHybridGrid", resourceCulture);
            }
        }
        
        public static string QuestionTypesImageAreaEvaluator {
            get {
                return ResourceManager.GetString("QuestionTypesImageAreaEvaluator", resourceCulture);
            }
        }
        
        public static string QuestionTypesImageAreaSelector {
            get {
                return ResourceManager.GetString("QuestionTypesImageAreaSelector", resourceCulture);
            }
        }
        
        public static string QuestionTypesImageChoiceGrid {
            get {
                return ResourceManager.GetString("QuestionTypesImageChoiceGrid", resourceCulture);
            }
        }
        
        public static string QuestionTypesImageSelector {
            get {
                return ResourceManager.GetString("QuestionTypesImageSelector", resourceCulture);
            }
        }
        
        public static string QuestionTypesLookupTable {
            get {
                return ResourceManager.GetString("QuestionTypesLookupTable", resourceCulture);
            }
        }
        
        public static string QuestionTypesNetPromoter {
            get {
                return ResourceManager.GetString("QuestionTypesNetPromoter", resourceCulture);
            }
        }
        
        public static string QuestionTypesNumericAnswer {
            get {
                return ResourceManager.GetString("QuestionTypesNumericAnswer", resourceCulture);
            }
        }
        
        public static string QuestionTypesNumericRanking {
            get {
                return ResourceManager.GetString("QuestionTypesNumericRanking", resourceCulture);
            }
        }
        
        public static string QuestionTypesOpenEndAnswer {
            get {
                return ResourceManager.GetString("QuestionTypesOpenEndAnswer", resourceCulture);
            }
        }
        
        public static string QuestionTypesRadioButton {
            get {
                return ResourceManager.GetString("QuestionTypesRadioButton", resourceCulture);
            }
        }
        
        public static string QuestionTypesRespondentEmail {
            get {
                return ResourceManager.GetString("QuestionTypesRespondentEmail", resourceCulture);
            }
        }
        
        public static string QuestionTypesRespondentLanguage {
            get {
                return ResourceManager.GetString("QuestionTypesRespondentLanguage", resourceCulture);
            }
        }
        
        public static string QuestionTypesRespondentMetaData {
            get {
                return ResourceManager.GetString("QuestionTypesRespondentMetaData", resourceCulture);
            }
        }
        
        public static string QuestionTypesRespondentPhone {
            get {
                return ResourceManager.GetString("QuestionTypesRespondentPhone", resourceCulture);
            }
        }
        
        public static string QuestionTypesRespondentTimeZone {
            get {
                return ResourceManager.GetString("QuestionTypesRespondentTimeZone", resourceCulture);
            }
        }
        
        public static string QuestionTypesRunningTotal {
            get {
                return ResourceManager.GetString("QuestionTypesRunningTotal", resourceCulture);
            }
        }
        
        public static string QuestionTypesSecuredTemporaryVariable {
            get {
                return ResourceManager.GetString("QuestionTypesSecuredTemporaryVariable", resourceCulture);
            }
        }
        
        public static string QuestionTypesSignature {
            get {
                return ResourceManager.GetString("QuestionTypesSignature", resourceCulture);
            }
        }
        
        public static string QuestionTypesSlider {
            get {
                return ResourceManager.GetString("QuestionTypesSlider", resourceCulture);
            }
        }
        
        public static string QuestionTypesStarRatingGrid {
            get {
                return ResourceManager.GetString("QuestionTypesStarRatingGrid", resourceCulture);
            }
        }
        
        public static string QuestionTypesTextAnswer {
            get {
                return ResourceManager.GetString("QuestionTypesTextAnswer", resourceCulture);
            }
        }
        
        public static string QuestionTypesTextHighlighter {
            get {
                return ResourceManager.GetString("QuestionTypesTextHighlighter", resourceCulture);
            }
        }
        
        public static string QuestionTypesTimer {
            get {
                return ResourceManager.GetString("QuestionTypesTimer", resourceCulture);
            }
        }
        
        public static string QuestionVariableHideIf {
            get {
                return ResourceManager.GetString("QuestionVariableHideIf", resourceCulture);
            }
        }
        
        public static string QuitButtonActionsBranchTo {
            get {
                return ResourceManager.GetString("QuitButtonActionsBranchTo", resourceCulture);
            }
        }
        
        public static string QuitButtonActionsExitSurvey {
            get {
                return ResourceManager.GetString("QuitButtonActionsExitSurvey", resourceCulture);
            }
        }
    }
}
