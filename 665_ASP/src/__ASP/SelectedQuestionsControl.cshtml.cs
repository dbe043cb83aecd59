/*
 * Builds page objects for the extraction-editor control views, with one private static method per
 * page class that calls that class's parameterless constructor and returns the result as object.
 * The class keeps no fields and cannot be instantiated from outside, so calls share no state, may
 * come in any order, and each returns a new, distinct object. A caller must cast the result back
 * to the page type and give the page its context and model before it renders. The three page
 * classes shown in this document are typed to TaskModel and read Model in Execute.
 */
namespace __ASP {
    using ASP;
    
    
    /// <summary>
    /// Holds only static creation methods and neither caches instances nor checks what it builds,
    /// so the type named in each new expression is the only guarantee of the result's type.
    /// </summary>
    internal class FastObjectFactory_app_web_sbubij43 {
        /// <summary>
        /// Private and empty, so no code outside the class can create a factory instance, and the
        /// static methods need none.
        /// </summary>
        private FastObjectFactory_app_web_sbubij43() {
        }
        /// <summary>
        /// Returns object, so the caller casts to the page type; casting to the wrong type throws
        /// InvalidCastException.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml();
        }
        /// <summary>
        /// Each call allocates a fresh page, so two calls never return the same object and
        /// per-render state on one page cannot carry over to another.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml();
        }
        /// <summary>
        /// The DapresyFormatControl page built here reads Model.ReadOnly in Execute, so its model
        /// must be set and non-null before it renders.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml();
        }
        /// <summary>
        /// The EncodingControl page made here reads both ExtractTaskConfiguration.EncodingList and
        /// ReadOnly from its model, so a model with a null ExtractTaskConfiguration makes its
        /// Execute throw.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml();
        }
        /// <summary>
        /// Methods are private and static: they are called without a factory instance, and no code
        /// outside this class can call them by name.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml();
        }
        /// <summary>
        /// The SPSSSyntaxControl constructor is empty, so the object returned here does nothing
        /// until its context and TaskModel are set and Execute is called.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml();
        }
        /// <summary>
        /// Method names mirror the page class names, so renaming a view's page class means changing
        /// both the matching new expression and the method name here.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml();
        }
        /// <summary>
        /// Calls for different pages are independent, and the order of these methods has no effect
        /// on what any of them returns.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml();
        }
        /// <summary>
        /// A page that throws during Execute does not affect this factory, since the factory keeps
        /// no reference to the objects it returns.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml();
        }
        /// <summary>
        /// Like every method here, it takes no parameters, so the page it builds depends only on
        /// what the caller sets on it afterwards.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml();
        }
    }
}
