/*
 * Renders the advanced-settings panel for a drill-down question as just two rows, short text and
 * custom error message, with no conditions. Both rows read Model, so a null model fails on the
 * first one.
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
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DrillDownAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DrillDownQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            WriteLiteral("\r\n");
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DrillDownAdvanceEditor.cshtml"
         Write(Html.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));
            
            #line default
            #line hidden
            // The literal holds trailing spaces and two line breaks between the rows.
            WriteLiteral("   \r\n\r\n");
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DrillDownAdvanceEditor.cshtml"
// This is the last write; no closing line break follows, unlike most of the other editors.
Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
        }
    }
}
