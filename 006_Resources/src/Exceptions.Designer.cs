namespace Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Resource class that the code reads and whose generated file was not in the first commit: one entry for each name read.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Exceptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Exceptions() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evsano.Resources.Exceptions.Exceptions", typeof(Exceptions).Assembly);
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
        
        public static string AccountLocked {
            get {
                return ResourceManager.GetString("AccountLocked", resourceCulture);
            }
        }
        
        public static string AccountLockedPeriod {
            get {
                return ResourceManager.GetString("AccountLockedPeriod", resourceCulture);
            }
        }
        
        public static string BlockSkipLogicConflict {
            get {
                return ResourceManager.GetString("BlockSkipLogicConflict", resourceCulture);
            }
        }
        
        public static string DeleteBlockRandomizationConflict {
            get {
                return ResourceManager.GetString("DeleteBlockRandomizationConflict", resourceCulture);
            }
        }
        
        public static string DeleteBlockShortcutConflict {
            get {
                return ResourceManager.GetString("DeleteBlockShortcutConflict", resourceCulture);
            }
        }
        
        public static string DeleteComputeVariableConflict {
            get {
                return ResourceManager.GetString("DeleteComputeVariableConflict", resourceCulture);
            }
        }
        
        public static string DeleteEntityRandomizationConflict {
            get {
                return ResourceManager.GetString("DeleteEntityRandomizationConflict", resourceCulture);
            }
        }
        
        public static string DeleteEntitySynchronizedWithConflict {
            get {
                return ResourceManager.GetString("DeleteEntitySynchronizedWithConflict", resourceCulture);
            }
        }
        
        public static string DeleteQuestionnaireConflict {
            get {
                return ResourceManager.GetString("DeleteQuestionnaireConflict", resourceCulture);
            }
        }
        
        public static string DuplicateColumnHeader {
            get {
                return ResourceManager.GetString("DuplicateColumnHeader", resourceCulture);
            }
        }
        
        public static string DuplicateDefaultActivationEmailTemplate {
            get {
                return ResourceManager.GetString("DuplicateDefaultActivationEmailTemplate", resourceCulture);
            }
        }
        
        public static string DuplicateDefaultResetPasswordEmailTemplate {
            get {
                return ResourceManager.GetString("DuplicateDefaultResetPasswordEmailTemplate", resourceCulture);
            }
        }
        
        public static string DuplicateIVariable {
            get {
                return ResourceManager.GetString("DuplicateIVariable", resourceCulture);
            }
        }
        
        public static string DuplicatePINWarning {
            get {
                return ResourceManager.GetString("DuplicatePINWarning", resourceCulture);
            }
        }
        
        public static string DuplicateVariableNames {
            get {
                return ResourceManager.GetString("DuplicateVariableNames", resourceCulture);
            }
        }
        
        public static string DuplicatedName {
            get {
                return ResourceManager.GetString("DuplicatedName", resourceCulture);
            }
        }
        
        public static string DuplicatedProperty {
            get {
                return ResourceManager.GetString("DuplicatedProperty", resourceCulture);
            }
        }
        
        public static string FolderDoesNotExist {
            get {
                return ResourceManager.GetString("FolderDoesNotExist", resourceCulture);
            }
        }
        
        public static string FolderHasActiveSurveys {
            get {
                return ResourceManager.GetString("FolderHasActiveSurveys", resourceCulture);
            }
        }
        
        public static string FolderNotEmpty {
            get {
                return ResourceManager.GetString("FolderNotEmpty", resourceCulture);
            }
        }
        
        public static string HoursLength {
            get {
                return ResourceManager.GetString("HoursLength", resourceCulture);
            }
        }
        
        public static string InsufficientPoints {
            get {
                return ResourceManager.GetString("InsufficientPoints", resourceCulture);
            }
        }
        
        public static string InvalidActionPropertyFormula {
            get {
                return ResourceManager.GetString("InvalidActionPropertyFormula", resourceCulture);
            }
        }
        
        public static string InvalidAttributeNameKeyword {
            get {
                return ResourceManager.GetString("InvalidAttributeNameKeyword", resourceCulture);
            }
        }
        
        public static string InvalidAttributeNameSyntax {
            get {
                return ResourceManager.GetString("InvalidAttributeNameSyntax", resourceCulture);
            }
        }
        
        public static string InvalidDomain {
            get {
                return ResourceManager.GetString("InvalidDomain", resourceCulture);
            }
        }
        
        public static string InvalidEmail {
            get {
                return ResourceManager.GetString("InvalidEmail", resourceCulture);
            }
        }
        
        public static string InvalidFileFormat {
            get {
                return ResourceManager.GetString("InvalidFileFormat", resourceCulture);
            }
        }
        
        public static string ItemInRecycleBin {
            get {
                return ResourceManager.GetString("ItemInRecycleBin", resourceCulture);
            }
        }
        
        public static string ItemNotFound {
            get {
                return ResourceManager.GetString("ItemNotFound", resourceCulture);
            }
        }
        
        public static string LastLoginAttempt {
            get {
                return ResourceManager.GetString("LastLoginAttempt", resourceCulture);
            }
        }
        
        public static string LastLoginAttempt_Code {
            get {
                return ResourceManager.GetString("LastLoginAttempt_Code", resourceCulture);
            }
        }
        
        public static string LastLoginAttempt_UsernameOrPassword {
            get {
                return ResourceManager.GetString("LastLoginAttempt_UsernameOrPassword", resourceCulture);
            }
        }
        
        public static string MarketSightJobFailed {
            get {
                return ResourceManager.GetString("MarketSightJobFailed", resourceCulture);
            }
        }
        
        public static string MaximumRequestSizeExceeded {
            get {
                return ResourceManager.GetString("MaximumRequestSizeExceeded", resourceCulture);
            }
        }
        
        public static string MaximumSizeOfArrayElementExceeded {
            get {
                return ResourceManager.GetString("MaximumSizeOfArrayElementExceeded", resourceCulture);
            }
        }
        
        public static string MinutesLength {
            get {
                return ResourceManager.GetString("MinutesLength", resourceCulture);
            }
        }
        
        public static string MoveQuestionRandomizationConflict {
            get {
                return ResourceManager.GetString("MoveQuestionRandomizationConflict", resourceCulture);
            }
        }
        
        public static string PanelWithPanelists {
            get {
                return ResourceManager.GetString("PanelWithPanelists", resourceCulture);
            }
        }
        
        public static string PanelistBulkError {
            get {
                return ResourceManager.GetString("PanelistBulkError", resourceCulture);
            }
        }
        
        public static string PanelistMissingColumns {
            get {
                return ResourceManager.GetString("PanelistMissingColumns", resourceCulture);
            }
        }
        
        public static string PanelistMissingRequiredFields {
            get {
                return ResourceManager.GetString("PanelistMissingRequiredFields", resourceCulture);
            }
        }
        
        public static string PanelistNoImportedData {
            get {
                return ResourceManager.GetString("PanelistNoImportedData", resourceCulture);
            }
        }
        
        public static string PanelistPrivateProperty {
            get {
                return ResourceManager.GetString("PanelistPrivateProperty", resourceCulture);
            }
        }
        
        public static string PanelistUnknown {
            get {
                return ResourceManager.GetString("PanelistUnknown", resourceCulture);
            }
        }
        
        public static string PanelistUnknownProperty {
            get {
                return ResourceManager.GetString("PanelistUnknownProperty", resourceCulture);
            }
        }
        
        public static string PasswordConfirmationDoNotMatch {
            get {
                return ResourceManager.GetString("PasswordConfirmationDoNotMatch", resourceCulture);
            }
        }
        
        public static string PasswordRequired {
            get {
                return ResourceManager.GetString("PasswordRequired", resourceCulture);
            }
        }
        
        public static string PermissionDenied {
            get {
                return ResourceManager.GetString("PermissionDenied", resourceCulture);
            }
        }
        
        public static string PublishQuestionnaireAlreadyInProgress {
            get {
                return ResourceManager.GetString("PublishQuestionnaireAlreadyInProgress", resourceCulture);
            }
        }
        
        public static string QuestionActionConflict {
            get {
                return ResourceManager.GetString("QuestionActionConflict", resourceCulture);
            }
        }
        
        public static string QuestionSettingValidation {
            get {
                return ResourceManager.GetString("QuestionSettingValidation", resourceCulture);
            }
        }
        
        public static string QuestionnaireFolderNotEmpty {
            get {
                return ResourceManager.GetString("QuestionnaireFolderNotEmpty", resourceCulture);
            }
        }
        
        public static string QuestionnaireLocked {
            get {
                return ResourceManager.GetString("QuestionnaireLocked", resourceCulture);
            }
        }
        
        public static string QuestionnaireNoQuestionFound {
            get {
                return ResourceManager.GetString("QuestionnaireNoQuestionFound", resourceCulture);
            }
        }
        
        public static string QuestionnairePublishFailed {
            get {
                return ResourceManager.GetString("QuestionnairePublishFailed", resourceCulture);
            }
        }
        
        public static string QuestionnairePublishFailedLocked {
            get {
                return ResourceManager.GetString("QuestionnairePublishFailedLocked", resourceCulture);
            }
        }
        
        public static string SimulationTaskIsRunning {
            get {
                return ResourceManager.GetString("SimulationTaskIsRunning", resourceCulture);
            }
        }
        
        public static string SkipLogicInvalidSyntax {
            get {
                return ResourceManager.GetString("SkipLogicInvalidSyntax", resourceCulture);
            }
        }
        
        public static string SkipLogicMissingLeftParenthesis {
            get {
                return ResourceManager.GetString("SkipLogicMissingLeftParenthesis", resourceCulture);
            }
        }
        
        public static string SkipLogicMissingOperator {
            get {
                return ResourceManager.GetString("SkipLogicMissingOperator", resourceCulture);
            }
        }
        
        public static string SkipLogicMissingRightParenthesis {
            get {
                return ResourceManager.GetString("SkipLogicMissingRightParenthesis", resourceCulture);
            }
        }
        
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        public static string UserUnauthorized {
            get {
                return ResourceManager.GetString("UserUnauthorized", resourceCulture);
            }
        }
        
        public static string VariableNameDifferent {
            get {
                return ResourceManager.GetString("VariableNameDifferent", resourceCulture);
            }
        }
    }
}
