/*
 * Renders the advanced-settings panel for a date question as an unconditional sequence of
 * label/value rows: short text, date and time formats, minimum and maximum, error message, width,
 * then the shared display options partial. No branching happens, so every row always appears, and
 * Model must be non-null because each row reads it.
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
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// Typed to DateQuestionAdvanceModel; the same casting ApplicationInstance pattern as the other
    /// editors.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DateQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Rows are written strictly in source order, separated by literal line breaks, some of
        /// which carry extra spaces.
        /// </summary>
        public override void Execute() {
            WriteLiteral("\r\n");
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
         Write(Html.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));
            
            #line default
            #line hidden
            WriteLiteral("\r\n    \r\n");
            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The date format and time format rows sit next to each other and are each shown with their own
// label.
Write(Html.RenderSetValueRow(Resources.Labels.DateFormat, Model.DateFormat));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.TimeFormat, Model.TimeFormat));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The minimum and maximum values are shown as two separate rows, minimum first; the view does not
// compare them.
Write(Html.RenderSetValueRow(Resources.Labels.MinimumValue, Model.MinValue));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));
            
            #line default
            #line hidden
            WriteLiteral("\r\n    \r\n");
            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(Html.RenderSetValueRow(Resources.Labels.Width, Model.Width));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// Unlike the choice editor, null is passed for the column count and false for the fourth argument;
// UseS2 and DisplayOrder come from the model as there.
Write(Html.Partial("ControlsStructure/_DisplayOptions", new ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder, null, false, false)));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
        }
    }
}
