/*
 * Renders the advanced-settings panel for an image area selector question: short text, error
 * message, width and height, highlight colour and opacity, then the eliminate-if partial. Every
 * part is written unconditionally in that order. It ends by writing several blank lines.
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
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// Typed to ImageAreaSelectorQuestionAdvanceModel; reads Model on its first statement, so a
    /// null model fails immediately.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ImageAreaSelectorQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// No leading line break is written before the first row, unlike the choice and date
        /// editors.
        /// </summary>
        public override void Execute() {
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            // Width and height come from WidthValueNoUnit and HeightValueNoUnit, not the
            // WidthValue and HeightValue properties read by the choice and grid editors.
            Write(Html.RenderSetValueRow(Resources.Labels.Width, Model.WidthValueNoUnit));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.Height, Model.HeightValueNoUnit));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            // Highlight colour and opacity are passed as they stand, with no range check or
            // conversion here.
            Write(Html.RenderSetValueRow(Resources.Labels.HighlightAreaColor, Model.HighlightColor));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.HighlightAreaOpacity, Model.HighlightOpacity));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ImageAreaSelectorAdvanceEditor.cshtml"
            // The same eliminate-if partial as the choice editor, given this model's EliminateIf
            // value.
            Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));
            
            #line default
            #line hidden
            // Only whitespace: eight line breaks close the panel.
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");
        }
    }
}
