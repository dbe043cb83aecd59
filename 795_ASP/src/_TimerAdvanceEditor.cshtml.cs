/*
 * Holds the advanced-settings page for a timer question, which writes nothing but a single line
 * break. The model type is declared but never read.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey;
    
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TimerAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TimerQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__TimerAdvanceEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Model is never touched, so this page renders the same way even when the model is null.
        /// </summary>
        public override void Execute() {
            WriteLiteral("\r\n");
        }
    }
}
