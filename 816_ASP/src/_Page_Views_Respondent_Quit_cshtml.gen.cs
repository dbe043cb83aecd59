/*
 * Renders the Respondent Quit view as a bare page with no layout, writing only two CRLF line
 * breaks, while a separate static factory method builds a new page instance on each call.
 */
#pragma warning disable 1591

namespace __ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    using System.Web.SessionState;
    
    using System.Web.WebPages;
    internal class FastObjectFactory_app_web_yvuq1jjg
    {
        /// <summary>
        /// The private constructor lets only code inside this class create an instance.
        /// </summary>
        private FastObjectFactory_app_web_yvuq1jjg()
        {
        }

        #pragma warning disable 1591
        [return: global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2201")]
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml()
        {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }

    #pragma warning restore 1591
}
namespace ASP
{
    #line hidden
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        
        #line hidden
        
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        #pragma warning disable 1998

        public override void Execute()
        {

    // With no layout, the response holds just what Execute writes and is not wrapped in a shared
    // page.
    Layout = null;

WriteLiteral("\r\n\r\n");


        }
    }
}
#pragma warning restore 1591
