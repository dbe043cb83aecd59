/*
 * Renders the Slider advanced-editor fragment as six settings rows in a fixed order: short text,
 * minimum, maximum, custom error message, step and width. Each row pairs a Resources.Labels
 * caption with one SliderQuestionAdvanceModel property through
 * QuestionnaireStructureHelper.RenderSetValueRow. No heading or partial follows.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SliderQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__SliderAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// This is the first Model access, so a null model throws here and nothing past the opening newline
// is written.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// The range bounds are rendered without any comparison, so a minimum above the maximum is shown as
// given.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumValue, Model.MinValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxValue, Model.MaxValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// Step is the one row this editor has beyond the Numeric editor's five, and it sits between the
// error message and width.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Step, Model.Step));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_SliderAdvanceEditor.cshtml"
// Width is written last, followed by a whitespace-only literal.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");


        }
    }
}
