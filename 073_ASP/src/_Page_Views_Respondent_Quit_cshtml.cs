/*
 * Renders the respondent quit view as a bare page: no layout wraps it, and its only output is two
 * line breaks.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.Routing;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Views_Respondent_Quit_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax instance.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Views\Respondent\Quit.cshtml"
  
    // A null layout means the response holds only the literal below.
    Layout = null;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}
