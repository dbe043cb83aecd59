/*
 * Builds and defines the page for the Respondent Quit view. The factory method returns a new page
 * instance on each call. The page runs with an untyped model, turns off any layout, and writes
 * only two line breaks to the response.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_aaodiz2c {
        
        /// <summary>
        /// The private constructor blocks instances, so the class is reached only through its
        /// static member.
        /// </summary>
        private FastObjectFactory_app_web_aaodiz2c() {
        }
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            #line 1 "..\..\TAOT\Views\Respondent\Quit.cshtml"
            return new ASP._Page_Views_Respondent_Quit_cshtml();
            #line default
        }
    }
}

namespace ASP {
    #line 2 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    
    
    #line 1 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 3 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 4 "..\..\TAOT\Views\Respondent\Quit.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    /// <summary>
    /// The dynamic model type means no model members are checked at build time.
    /// </summary>
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden
        
        public _Page_Views_Respondent_Quit_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\TAOT\Views\Respondent\Quit.cshtml"
  
    // A null Layout keeps this output from being wrapped in a shared layout page.
    Layout = null;

            
            #line default
            #line hidden
// These two CRLF pairs are the whole rendered body.
WriteLiteral("\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
