/*
 * Renders the Custom advanced-editor fragment as one fixed heading. The SpecialQuestionModel is
 * never read, so the output does not vary with the model.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.SpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CustomAdvanceEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// This is the only output step, with no branches and no model access.
        /// </summary>
        public override void Execute()
        {


WriteLiteral("\r\n<h1>Custom</h1>\r\n");


        }
    }
}
