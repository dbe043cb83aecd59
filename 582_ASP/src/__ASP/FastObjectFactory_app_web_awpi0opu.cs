/*
 * Gathers one private static creation method per editor view class in the ASP namespace. Each
 * method calls that view's parameterless constructor and returns the new page typed as object. The
 * class has no fields and no shared state, and no method depends on another. Every call allocates
 * a fresh page, so two calls never hand back the same object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Marked internal, so only code in the same assembly can name the class. Its members are
    /// private static, so from outside the class they can be reached only through reflection.
    /// </summary>
    internal class FastObjectFactory_app_web_awpi0opu {
        
        /// <summary>
        /// The empty private constructor stops instances from being created with new outside the
        /// class. An instance would hold nothing anyway, since the class has no fields.
        /// </summary>
        private FastObjectFactory_app_web_awpi0opu() {
        }
        
        /// <summary>
        /// Each method name is Create_ plus the full type name, with the namespace dot written as
        /// an underscore. ASP._Page_…_StripHtmlFromLabelsControl_cshtml therefore becomes
        /// Create_ASP__Page_…_StripHtmlFromLabelsControl_cshtml, which is where the double
        /// underscore after ASP comes from.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml();
        }
        
        /// <summary>
        /// Like every method here, this one takes no arguments. That shape only works because the
        /// view's constructor needs none.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml();
        }
        
        /// <summary>
        /// The page is returned without setting any property or calling Execute, so nothing is
        /// rendered here. Output is produced only when a caller later runs Execute on the returned
        /// page.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml();
        }
        
        /// <summary>
        /// Creates the IncludeHeader view, whose constructor is empty, so creating it does no work.
        /// Its Execute reads Model.ReadOnly, so the page must receive a TaskModel before it
        /// renders.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml();
        }
        
        /// <summary>
        /// The view type name is used exactly as it stands, COSI included. The method name mirrors
        /// it character for character, apart from the namespace separator.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml();
        }
        
        /// <summary>
        /// A separate object is allocated on each call. A page keeps per-render data such as its
        /// model, so one shared instance would mix data between renders.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml();
        }
        
        /// <summary>
        /// The return type is object rather than a view base class, so nothing checks here that the
        /// created type is a view. A wrong type surfaces only at the caller's cast.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml();
        }
        
        /// <summary>
        /// Creates the TripleS view, which has an empty constructor and renders a single checkbox
        /// bound to ExtractTaskConfiguration.TripleS. Like the IncludeHeader view, it needs a
        /// non-null Model to render.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml();
        }
        
        /// <summary>
        /// The new expression names the view type directly. If the view class is renamed without
        /// updating this line, the build fails.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml();
        }
        
        /// <summary>
        /// There is no try/catch, so any exception thrown by a view constructor goes straight to
        /// whoever invoked the creation method.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml();
        }
        
        /// <summary>
        /// The methods are not sorted by name, so the method for a new view can be added anywhere
        /// in the class, as long as it follows the same naming pattern.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml();
        }
    }
}
