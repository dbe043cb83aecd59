/*
 * Renders the File Upload advanced-editor fragment: one short-text settings row from
 * QuestionnaireStructureHelper, then a fixed heading.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.MultipleQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__FileUploadAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_FileUploadAdvanceEditor.cshtml"
// ShortText is the only model property read, so a null model throws here and the heading is never
// written.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
// Here the heading follows the row, and no display-options partial is rendered.
WriteLiteral("\r\n<h1>File Upload</h1>\r\n");


        }
    }
}
