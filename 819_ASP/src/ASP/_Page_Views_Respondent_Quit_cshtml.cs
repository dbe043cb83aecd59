/*
 * Renders the Respondent Quit view as a standalone page. Its output is only two line breaks, and
 * it also exposes the running application as global_asax.
 */
namespace ASP {
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mail;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Views_Respondent_Quit_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application instance to global_asax. If the running application is
        /// some other type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Views\Respondent\Quit.cshtml"
            
            #line default
            #line hidden
            
            #line 2 "..\..\Views\Respondent\Quit.cshtml"
             
            // With Layout set to null, no shared layout page wraps this view, so the response
            // holds only what Execute writes below.
            Layout = null;


            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

        }
    }
}
