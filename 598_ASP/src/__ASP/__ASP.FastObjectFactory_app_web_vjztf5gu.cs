/*
 * Maps page types to constructor calls: every private static Create method builds a new instance
 * of one ASP page class and returns it as object, which gives each page the same parameterless,
 * object-returning shape. The methods share no state and cache nothing, so each call yields a
 * separate page object. The private constructor leaves the class usable only through its static
 * members. The set includes the IncludeQuotasControl and UseSequentialNumberingControl pages,
 * whose Execute methods each write a single checkbox bound to the task's extract configuration.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    /// <summary>
    /// Holds only static factory methods, and being internal it cannot be reached from outside its
    /// assembly.
    /// </summary>
    internal class FastObjectFactory_app_web_vjztf5gu {
        
        /// <summary>
        /// Private and empty, so no instance can be made from outside; the static methods need
        /// none.
        /// </summary>
        private FastObjectFactory_app_web_vjztf5gu() {
        }

        /// <summary>
        /// Returns a fresh page on every call, typed as object, so a caller must cast it to the
        /// page or a base type before calling Execute.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SpssVersionControl_cshtml();
        }

        /// <summary>
        /// This relies on the page class having a public parameterless constructor, as every Create
        /// method here does.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml();
        }

        /// <summary>
        /// Takes no arguments and touches no shared field itself, so calls do not affect one
        /// another through this method.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeOpenEndsControl_cshtml();
        }

        /// <summary>
        /// The method name is Create_ followed by the page's full type name with the dot replaced
        /// by an underscore, so ASP._Page_..._TripleSControl_cshtml becomes
        /// Create_ASP__Page_..._TripleSControl_cshtml.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml();
        }

        /// <summary>
        /// Nothing is cached, so two calls return two distinct objects that share no page state.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml();
        }

        /// <summary>
        /// Model and Html are not set here, and the Execute methods shown for other pages read both
        /// before writing anything.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml();
        }

        /// <summary>
        /// Builds the page whose Execute writes the checkbox bound to
        /// ExtractTaskConfiguration.IncludeTimeQuotas under the IncludeQuotas label.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StripHtmlFromLabelsControl_cshtml();
        }

        /// <summary>
        /// Static, so it is called on the class itself; no factory object is needed.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DichotomizedMultipleControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallHistoryControl_cshtml();
        }

        /// <summary>
        /// If the page's constructor throws, the exception passes straight to the caller, since
        /// nothing here catches it.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml();
        }

        /// <summary>
        /// Builds the page whose Execute writes the checkbox bound to
        /// ExtractTaskConfiguration.UseSEQSequentialNumbering.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__CaseFilterControl_cshtml();
        }

        /// <summary>
        /// The new expression names the page type directly, so renaming that type needs the
        /// matching change here.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml();
        }

        /// <summary>
        /// Because the result is object, a wrong cast fails with InvalidCastException at the
        /// caller; this method cannot check the intended type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MaxRecWidthControl_cshtml();
        }

        /// <summary>
        /// The result is never null, since a new expression either returns an object or throws.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__FieldDelimiterControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml();
        }

        /// <summary>
        /// Allocates a new page each call, and from then on the object belongs to the caller alone.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml();
        }

        /// <summary>
        /// AllowRenumbering and RenumberCaseIds below are separate page types, and each method
        /// returns only its own type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SelectedQuestionsControl_cshtml();
        }

        /// <summary>
        /// The order of these methods carries no meaning; none calls another.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__LanguageControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml();
        }

        /// <summary>
        /// Adding a page to this set means adding another method of the same shape: private,
        /// static, parameterless and returning object from a plain new.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml() {
            return new ASP._Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml();
        }
    }
}
