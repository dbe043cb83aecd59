/*
 * Renders the Text advanced-editor fragment as seven settings rows in a fixed order: short text,
 * text format, minimum and maximum lines, minimum and maximum length, custom error message and
 * width. Each row is built by QuestionnaireStructureHelper.RenderSetValueRow from a
 * Resources.Labels caption and one TextQuestionAdvanceModel property. Each row is written with
 * Write, which HTML-encodes anything that is not an IHtmlString. No heading or partial is written.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TextQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TextAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// A null model throws NullReferenceException at this first property read, after only the leading
// newline has been written.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// TextFormat is the second row, directly after short text.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.TextFormat, Model.TextFormat));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// LinesMin and LinesMax appear under the minimum and maximum number-of-lines captions. The pair is
// shown as given, with no check that the minimum is not above the maximum.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumNumberOfLines, Model.LinesMin));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaximumNumberOfLines, Model.LinesMax));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// LengthMin and LengthMax appear under the MinimumLength and MaximumLength captions and are also
// passed straight through.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MinimumLength, Model.LengthMin));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaximumLength, Model.LengthMax));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_TextAdvanceEditor.cshtml"
// Width closes the row sequence, as in the Date, Numeric and Slider editors.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


        }
    }
}
