/*
 * Renders the advanced-settings panel for a file upload question: the custom error message,
 * maximum file size and accepted file types rows, in that order and always all three. There is no
 * short text row, unlike the choice, date and drill-down editors.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_FileUploadAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.FileUploadQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Two literals written back to back give three line breaks before the first row.
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_FileUploadAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_FileUploadAdvanceEditor.cshtml"
// ToString is called on MaxFileSize before it is passed on, so the row receives its text form
// rather than the value itself.
Write(Html.RenderSetValueRow(Resources.Labels.MaxFileSize, Model.MaxFileSize.ToString()));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_FileUploadAdvanceEditor.cshtml"
// AcceptedFileTypes is passed as it stands, with no splitting or formatting here.
Write(Html.RenderSetValueRow(Resources.Labels.AcceptedFileTypes, Model.AcceptedFileTypes));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n\r\n\r\n");
        }
    }
}
