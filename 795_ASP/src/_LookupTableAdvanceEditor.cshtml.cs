/*
 * Renders the advanced-settings panel for a lookup table question: error message, column filters
 * toggle, page size and a combined sort order row. Every row is always written, in that order.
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
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_LookupTableAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// Typed to LookupTableQuestionAdvanceModel; same ApplicationInstance cast as the other
    /// editors.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.LookupTableQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_LookupTableAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_LookupTableAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.EnableColumnFilters, Model.EnableColumnFilters));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_LookupTableAdvanceEditor.cshtml"
// ToString is called on PageSize before it is passed on, so the row gets its text form.
Write(Html.RenderSetValueRow(Resources.Labels.PageSize, Model.PageSize.ToString()));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_LookupTableAdvanceEditor.cshtml"
// Column and direction are joined with one space into a single value. For example, column Name and
// direction Asc give "Name Asc". If a string part is null, concatenation treats it as empty, so a
// missing column yields " Asc" with the leading space kept.
Write(Html.RenderSetValueRow(Resources.Labels.SortOrder, Model.SortColumn + " " + Model.SortDirection));
            
            #line default
            #line hidden
            // Two literals in a row close the panel with four line breaks.
            WriteLiteral("\r\n\r\n");
            WriteLiteral("\r\n\r\n");
        }
    }
}
