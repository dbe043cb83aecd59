/*
 * Renders the respondent quit page with no layout, so the whole response body is two line breaks.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax, which throws
        /// InvalidCastException if the running application is another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Respondent\Quit.cshtml"
  
    // With no layout, nothing wraps this page's output.
    Layout = null;

            
            #line default
            #line hidden


// Writes two CRLF pairs as they are, without HTML encoding.
WriteLiteral("\r\n\r\n");


        }
    }
}
#pragma warning restore 1591
