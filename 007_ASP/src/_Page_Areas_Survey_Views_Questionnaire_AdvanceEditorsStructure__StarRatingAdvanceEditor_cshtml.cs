/*
 * Renders the Star Rating advanced-editor fragment as a fixed heading only. Execute does not read
 * its CardSortSpecialQuestionModel, so the output never depends on the model passed.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.CardSortSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__StarRatingAdvanceEditor_cshtml()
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


WriteLiteral("\r\n<h1>Star Rating</h1>\r\n");


        }
    }
}
