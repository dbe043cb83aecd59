/*
 * Assigns the Settings area's shared layout whenever this view-start page executes, so views under
 * that area render inside it. A separate internal class holds a private static method that returns
 * a new instance of the page.
 */
using ASP;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

namespace ASP
{
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }

protected global_asax ApplicationInstance
{
    get
    {
        // The cast throws InvalidCastException if the running application instance is not a
        // global_asax.
        return (global_asax)Context.ApplicationInstance;
    }
}
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
// The leading tilde resolves against the application root, not the current view's folder.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_cguwqhdy
    {
        
        
        private FastObjectFactory_app_web_cguwqhdy() {}
        
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
