/*
 * Renders an HTML fragment for a custom question's advanced editor: an outer container holding a
 * label from the resource strings and an editable element filled with the model's custom error
 * message. Markup goes out in document order, so tags opened and closed across separate calls must
 * stay balanced.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CustomQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__CustomAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so any other application type
        /// throws an InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 4 "..\..\Views\Questionnaire\AdvanceEditors\_CustomAdvanceEditor.cshtml"
// Write, unlike WriteLiteral, HTML-encodes the label text unless it is already an HTML string.
Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 5 "..\..\Views\Questionnaire\AdvanceEditors\_CustomAdvanceEditor.cshtml"
                                                                                                                                                    // The stored message passes through the same
                                                                                                                                                    // encoding Write call before it lands inside the
                                                                                                                                                    // editable element.
                                                                                                                                                    Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
// Closes the editable element, the control container and the outer QuestionDivision element opened
// earlier.
WriteLiteral("</div>\r\n    </div>   \r\n</div>\r\n\r\n");

        }
    }
}
