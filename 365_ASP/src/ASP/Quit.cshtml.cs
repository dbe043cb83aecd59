/*
 * Renders the Respondent Quit view as a standalone page. Execute sets Layout to null so that no
 * shared layout wraps the output, and then writes two CRLF line breaks as the whole response body.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;

    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        #line hidden

        public _Page_Views_Respondent_Quit_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // This direct cast throws InvalidCastException if the running application instance
                // is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            #line 2 "..\..\Views\Respondent\Quit.cshtml"
            
            Layout = null;

#line default
#line hidden

            WriteLiteral("\r\n\r\n");

        }
    }
}
