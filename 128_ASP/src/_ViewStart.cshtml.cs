/*
 * Sets the layout that views in the Panel area render inside: Execute assigns an
 * application-relative layout path each time the page runs. A separate static method builds
 * instances of the page class directly.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

#line hidden
namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
public override void Execute() {
            
            #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves against the application root, not this view's folder.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_p11yf4xx
    {
        private FastObjectFactory_app_web_p11yf4xx()
        {
        }
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
