/*
 * Renders the advanced-settings panel for an image-area-faces question. Execute writes one
 * labelled row per model setting through QuestionnaireStructureHelper.RenderSetValueRow, taking
 * each label text from the Labels resources. It then renders the shared _EliminateIf partial for
 * the model's EliminateIf value. Rows come out in the order of the Write calls, with a single line
 * break between them.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
    using TelvoTia.Areas.Survey.Models;
    
    #line default
    #line hidden
    using A4Survey.Helpers;
    using Resources;
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaFacesAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.ImageAreaFaceQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaFacesAdvanceEditor_cshtml()  {
        }
        /// <summary>
        /// Gives the view typed access to the running application object. The direct cast throws if
        /// Context.ApplicationInstance is of another type, rather than yielding null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Write HTML-encodes its argument unless that argument is an IHtmlString, while
        /// WriteLiteral emits text unchanged. Each row therefore shows up as markup only if
        /// RenderSetValueRow returns such a value.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 4 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 6 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
// Width and height pass the model's no-unit values, so these two rows get whatever bare value
// those properties hold.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.Width, Model.WidthValueNoUnit));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 10 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.Height, Model.HeightValueNoUnit));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 12 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.HighlightAreaColor, Model.HighlightColor));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Labels.HighlightAreaOpacity, Model.HighlightOpacity));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 16 "/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_ImageAreaFacesAdvanceEditor.cshtml"
// Html.Partial passes Model.EliminateIf as the partial's model. If that value is null, standard
// MVC hands the partial the parent's view data model instead.
Write(Html.Partial("ControlsStructure/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
// Trailing line breaks after the partial are emitted verbatim and add only whitespace to the
// output.
WriteLiteral("\r\n\r\n\r\n\r\n");

        }
    }
}
