/*
 * Renders the Image Area advanced-editor fragment as one fixed heading in the page output. Execute
 * never reads the ImageAreaSelectorSpecialQuestionModel, so every model value, null included,
 * gives the same markup.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.ImageAreaSelectorSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__ImageAreaSelectorAdvanceEditor_cshtml()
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


WriteLiteral("\r\n<h1>Image Area</h1>\r\n");


        }
    }
}
