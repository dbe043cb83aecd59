/*
 * Creates instances of the import-sample editor control views, with one static method per view
 * class, each returning a new object typed as object so that all views can be handled alike. The
 * class has no fields and the methods take no input, so they share no state and can be called in
 * any order and any number of times, each call giving a distinct instance. Being private, the
 * methods can be reached from outside the class only through reflection.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    
    /// <summary>
    /// Marked internal, so only code in the same assembly can name this type, and it holds only
    /// static members.
    /// </summary>
    internal class FastObjectFactory_app_web_xd2ehxin {
        
        /// <summary>
        /// The empty private constructor stops instances from being made outside the class, and
        /// nothing inside the class creates one either.
        /// </summary>
        private FastObjectFactory_app_web_xd2ehxin() {
        }

        /// <summary>
        /// Each factory calls one view's parameterless constructor and returns the result as
        /// object, so a caller must cast it to the view's type before using it.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportAsInactiveControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportAsInactiveControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportationTypeControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportationTypeControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportStrataQuotaDefinitionsControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportStrataQuotaDefinitionsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileDelimiterControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileDelimiterControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AccessTableControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AccessTableControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__DuplicateEmailControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__DuplicateEmailControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__UpdateResponsesBaseControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__UpdateResponsesBaseControl_cshtml();
        }

        /// <summary>
        /// Builds the view whose Execute writes the AutoGenerateQuestions checkbox; its constructor
        /// is empty, so the returned page carries no model or request context until the caller
        /// supplies them.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FirstLineContainsHeaderControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FirstLineContainsHeaderControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__NumberOfCasesControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__NumberOfCasesControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportCaseHistoryControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportCaseHistoryControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ConfirmEmailControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ConfirmEmailControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileUploadControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__FileUploadControl_cshtml();
        }

        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__PINControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__PINControl_cshtml();
        }

        /// <summary>
        /// Like the other fourteen factories, this one takes no arguments and never returns null,
        /// since it returns the result of new.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__LinkPanelistTypeControl_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__LinkPanelistTypeControl_cshtml();
        }
    }
}
