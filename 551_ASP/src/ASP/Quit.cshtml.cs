/*
 * Renders the respondent quit view as a standalone page: Execute sets no layout and writes only
 * two CRLF line breaks.
 */
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.Mvc;
using System.Web.Routing;

namespace ASP
{
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Respondent\Quit.cshtml"

 
    Layout = null;

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
        }
    }
}
