/*
 * Renders the advanced settings of a date question as a fixed series of rows, taking every value
 * from a DateQuestionAdvanceModel. Each row comes from
 * QuestionnaireStructureHelper.RenderSetValueRow, which pairs a label from Resources.Labels with
 * one model property. The rows appear in the order of the Write calls in Execute, separated by
 * literal line breaks. The last step hands two display settings to a shared partial view.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.DateQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; an explicit cast like
        /// this throws InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes straight to the response in statement order, so moving a Write call moves that
        /// row on the page.
        /// </summary>
        public override void Execute() {
            WriteLiteral("\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
    
    // The first row is the short text. The same helper call pattern repeats below with a different
    // label and property each time.
    Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DateFormat, Model.DateFormat));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.TimeFormat, Model.TimeFormat));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The label key here is MinimumValue, while the maximum row below uses MaxValue.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumValue, Model.MinValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The partial receives a new ChoiceDisplayModel built from UseS2 and DisplayOrder, not the whole
// date model, so it sees only those two values.
Write(Html.Partial("ControlsStructure/_DisplayOptions",
    new TelvoTia.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


        }
    }
}
#pragma warning restore 1591
