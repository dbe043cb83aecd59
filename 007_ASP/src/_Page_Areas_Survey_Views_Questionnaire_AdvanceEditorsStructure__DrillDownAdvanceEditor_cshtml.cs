/*
 * Renders the Drill Down advanced-editor fragment, writing only a fixed heading. The
 * DrillDownSpecialQuestionModel is not consulted, so every call produces identical output.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.DrillDownSpecialQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__DrillDownAdvanceEditor_cshtml()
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


// The heading markup is emitted verbatim.
WriteLiteral("\r\n<h1>Drill Down</h1>\r\n");


        }
    }
}
