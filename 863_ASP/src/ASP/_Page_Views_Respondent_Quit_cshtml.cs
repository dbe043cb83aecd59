/*
 * Renders the Respondent Quit view with no layout page, writing only two CRLF line breaks to the
 * response.
 */
namespace ASP {
    using System.Data.Entity;
    using System.Web;
    using System.Web.Mvc;
    
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Views_Respondent_Quit_cshtml() {
        }

        /// <summary>
        /// Casts the request's application object to global_asax, which throws InvalidCastException
        /// if it is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Execute method
        ///</summary>
        public override void Execute() {
            
            #line 2 "..\..\Views\Respondent\Quit.cshtml"
  
    // A null layout keeps the page from being wrapped in a shared layout.
    Layout = null;
    
            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
        }
    }
}
