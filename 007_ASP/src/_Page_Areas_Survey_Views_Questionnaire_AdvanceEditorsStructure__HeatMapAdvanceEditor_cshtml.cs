/*
 * Renders the Heat Map advanced-editor fragment. It writes short text, custom error message and
 * width rows from QuestionnaireStructureHelper, then a fixed heading, then the display-options
 * partial. It follows the Choice editor's layout step for step, differing only in the heading text
 * and in taking a HeatMapAdvanceModel.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.HeatMapAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml()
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


            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
// Each row takes a Resources.Labels entry as its caption and the matching model value. A null
// model throws at the first such access.
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.Width, Model.Width));

            
            #line default
            #line hidden
WriteLiteral("\r\n<h1>Heat Map</h1>\r\n");


            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
// Html.Partial renders ControlsStructure/_DisplayOptions synchronously into a string that Write
// emits unencoded.
Write(Html.Partial("ControlsStructure/_DisplayOptions", new TelvoTia.Areas.Survey.Models.ChoiceDisplayModel(Model.UseS2, Model.DisplayOrder)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
