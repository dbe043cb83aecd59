/*
 * Renders the AutoComplete advanced-editor fragment as a fixed heading only. No
 * MultipleQuestionAdvanceModel property is read.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.MultipleQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__AutoCompleteAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException when the running application object is not a
        /// global_asax instance.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {


WriteLiteral("\r\n<h1>AutoComplete</h1>\r\n");


        }
    }
}
