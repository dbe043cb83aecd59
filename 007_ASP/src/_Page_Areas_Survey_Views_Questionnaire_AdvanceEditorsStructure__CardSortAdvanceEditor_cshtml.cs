/*
 * Renders the Card Sort advanced-editor fragment, a single static heading that ignores the
 * CardSortSpecialQuestionModel.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.CardSortSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__CardSortAdvanceEditor_cshtml()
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


// WriteLiteral passes the text through without HTML encoding, so the h1 tags reach the response as
// markup.
WriteLiteral("\r\n<h1>Card Sort</h1>\r\n");


        }
    }
}
