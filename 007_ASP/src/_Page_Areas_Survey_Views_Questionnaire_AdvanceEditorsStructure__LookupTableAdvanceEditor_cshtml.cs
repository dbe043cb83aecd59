/*
 * Renders the Lookup Table advanced-editor fragment as one fixed heading. Execute takes no data
 * from the LookupTableSpecialQuestionModel, so the output is identical for any model value, null
 * included.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.LookupTableSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__LookupTableAdvanceEditor_cshtml()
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


WriteLiteral("\r\n<h1>Lookup Table</h1>\r\n");


        }
    }
}
