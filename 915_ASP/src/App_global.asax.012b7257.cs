/*
 * Renders the Respondent Quit view as two blank lines with no layout page, and a private static
 * factory method constructs new instances of that view.
 */
namespace ASP {
    /// <summary>
    ///_Page_Views_Respondent_Quit_cshtml
    ///</summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application instance to global_asax, so a different
                // application type throws InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line hidden

        public override void Execute() {

    // A null layout means the output is only the literal below.
    Layout = null;

WriteLiteral("\r\n\r\n");

        }
    }
}

namespace __ASP {
    
    internal class FastObjectFactory_app_web_xmpmxwlq {
        
        private FastObjectFactory_app_web_xmpmxwlq() {
        }

        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml()
        {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
#pragma warning restore 1591
