/*
 * Renders the respondent Quit view as a standalone page that writes only two line breaks;
 * ApplicationInstance casts the current context's application object to the typed global_asax.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using SurveyFoundation;

namespace ASP
{
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Respondent_Quit_cshtml()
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
            // A null layout keeps any shared layout from wrapping this output.
            Layout = null;
            WriteLiteral("\r\n\r\n");
        }
    }
}
