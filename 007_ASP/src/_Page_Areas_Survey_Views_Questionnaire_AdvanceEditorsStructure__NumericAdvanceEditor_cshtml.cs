/*
 * Renders the Numeric advanced-editor fragment as five settings rows in a fixed order: short text,
 * minimum, maximum, custom error message and width. Each row comes from
 * QuestionnaireStructureHelper.RenderSetValueRow with a Resources.Labels caption. There is no
 * heading and no display-options partial.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.NumericQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__NumericAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// A null NumericQuestionAdvanceModel throws NullReferenceException here, after only the leading
// newline has been written.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// MinValue and MaxValue are passed to the helper as they are, and this code does not check that
// the minimum is at most the maximum.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumValue, Model.MinValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_NumericAdvanceEditor.cshtml"
// Width is the last row, matching its position in the Slider and Text editors.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


        }
    }
}
