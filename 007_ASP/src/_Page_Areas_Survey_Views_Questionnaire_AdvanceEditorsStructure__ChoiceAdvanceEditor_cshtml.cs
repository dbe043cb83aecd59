/*
 * Renders the Choice advanced-editor fragment. It writes three value rows built by
 * QuestionnaireStructureHelper for short text, custom error message and width, then a fixed
 * heading, then the shared display-options partial. The output order is exactly the call order in
 * Execute. Each row reads Model directly, so a null model fails at the first row.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.MultipleQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ChoiceAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString, so how this row appears depends on
// the type the helper returns.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n<h1>Choice</h1>\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_ChoiceAdvanceEditor.cshtml"
// The partial gets a new ChoiceDisplayModel made from Model.UseS2 and Model.DisplayOrder. Its
// MvcHtmlString result is written without re-encoding.
Write(Html.Partial("ControlsStructure/_DisplayOptions", new TelvoTia.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
