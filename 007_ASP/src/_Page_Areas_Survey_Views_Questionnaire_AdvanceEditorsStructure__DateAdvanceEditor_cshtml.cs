/*
 * Renders the Date advanced-editor fragment as seven settings rows in a fixed order: short text,
 * date format, time format, minimum, maximum, custom error message and width. The shared
 * display-options partial follows the rows. Each row pairs a Resources.Labels caption with one
 * DateQuestionAdvanceModel property and is produced by
 * QuestionnaireStructureHelper.RenderSetValueRow. Unlike the Choice and Heat Map editors, no
 * heading is written.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.DateQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DateAdvanceEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {


WriteLiteral("\r\n");


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// Model is first dereferenced here, so a null model throws NullReferenceException once only the
// leading newline has been written.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
// The whitespace literals between rows only separate the markup in the response and carry no model
// data.
WriteLiteral("\r\n    \r\n");


            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// Date format and time format are shown as two separate rows, each from its own model property.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DateFormat, Model.DateFormat));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.TimeFormat, Model.TimeFormat));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The caption and property names differ here, MinimumValue against MinValue, and the pairing is
// fixed only by argument position.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumValue, Model.MinValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_DateAdvanceEditor.cshtml"
// The display options come from a ChoiceDisplayModel built from UseS2 and DisplayOrder, the same
// construction the Choice and Heat Map editors use.
Write(Html.Partial("ControlsStructure/_DisplayOptions", new TelvoTia.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


        }
    }
}
