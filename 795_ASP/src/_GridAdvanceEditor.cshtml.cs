/*
 * Renders the advanced-settings panel for a grid question from a GridQuestionAdvanceModel. Two
 * flags, IsChoiceGrid and IsImageChoiceGrid, decide which rows appear: either flag adds the custom
 * error and inverse rendering rows, and only the image flag adds the image size and zoom rows.
 * Axis highlighting and selection, repeat headers, column widths, two eliminate-if partials and
 * two randomization partials are always written. When both flags are false, only those shared
 * parts appear.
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
    
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using A4Survey;
    
    /// <summary>
    /// Typed to GridQuestionAdvanceModel; the same ApplicationInstance cast as the other editor
    /// pages.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.GridQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// No leading line break is written, so the panel starts directly with the first row or,
        /// for a plain grid, with a line break and the axis rows.
        /// </summary>
        public override void Execute() {
            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
             // Trace: a choice grid (IsChoiceGrid true, IsImageChoiceGrid false) gets this row; an
             // image choice grid gets it too; a grid with both flags false skips it.
             if (Model.IsChoiceGrid || Model.IsImageChoiceGrid) {
                
            #line default
            #line hidden
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));
                
            #line default
            #line hidden
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                                                                                                            
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            // Written for every grid type, whatever the two flags are.
            Write(Html.RenderSetValueRow(Resources.Labels.EnableAxisHighlighting, Model.EnableAxisHighlighting));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.EnableAxisSelection, Model.EnableAxisSelection));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            // ToString is called on RepeatHeaders before it is passed on, so the row gets its text
            // form.
            Write(Html.RenderSetValueRow(Resources.Labels.RepeatHeaders, Model.RepeatHeaders.ToString()));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n\r\n");
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
             // Image width, image height and zoom-on-hover form one block: all three appear, or
             // none do. The WidthValue and HeightValue properties are the same ones the choice
             // editor uses for image selectors.
             if (Model.IsImageChoiceGrid) {
                
            #line default
            #line hidden
            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.ImageWidth, Model.WidthValue));
                
            #line default
            #line hidden
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.ImageHeight, Model.HeightValue));
                
            #line default
            #line hidden
            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.OnHoverZoom, Model.ZoomHover));
                
            #line default
            #line hidden
            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
             // Uses the same condition as the custom error row above, so inverse rendering and the
             // error message always appear or vanish together.
             if (Model.IsChoiceGrid || Model.IsImageChoiceGrid) {
                
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
                Write(Html.RenderSetValueRow(Resources.Labels.InverseRendering, Model.InverseRendering));
                
            #line default
            #line hidden
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            }
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            // Default and first column widths are shown for every grid type, as two separate rows.
            Write(Html.RenderSetValueRow(Resources.Labels.DefaultColumnsWidth, Model.DefaultColumnsWidth));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            Write(Html.RenderSetValueRow(Resources.Labels.FirstColumnWidth, Model.FirstColumnWidth));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            // The shared eliminate-if partial is rendered twice, rows first, then columns, each
            // with its own model object. The two calls differ only in the model passed.
            Write(Html.Partial("ControlsStructure/_EliminateIf", Model.RowEliminateIf));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 30 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            Write(Html.Partial("ControlsStructure/_EliminateIf", Model.ColumnEliminateIf));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            // The randomization partial also appears twice, but columns come before rows here, the
            // reverse of the eliminate-if order above.
            Write(Html.Partial("ControlsStructure/_RandomizationOptions", Model.ColumnRandomization));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_GridAdvanceEditor.cshtml"
            Write(Html.Partial("ControlsStructure/_RandomizationOptions", Model.RowRandomization));
            
            #line default
            #line hidden
            
        }
    }
}
