/*
 * Renders the Grid advanced-editor fragment as a single fixed heading written verbatim. The
 * GridChoiceSpecialQuestionModel is typed, but no member of it is read.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.GridChoiceSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__GridAdvanceEditor_cshtml()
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


WriteLiteral("\r\n<h1>Grid</h1>\r\n");


        }
    }
}
