/*
 * Sets the default layout for MVC views. The view-start page runs before the views it covers and
 * assigns the shared layout path, so those views render inside that layout unless they assign
 * their own. A separate factory class builds new instances of the page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using VARTruckEntry;
    
    #line 7 "..\..\Views\_ViewStart.cshtml"
    using VARTruckEntry.Areas.Truck.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_ViewStart.cshtml"
    using VARTruckEntry.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_ViewStart.cshtml"
    using VARTruckEntry.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\_ViewStart.cshtml"
    using VARTruckEntry.TempModels;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\_ViewStart.cshtml"
    using WebMatrix.Data;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\_ViewStart.cshtml"
    using WebMatrix.WebData;
    
    #line default
    #line hidden
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

/// <summary>
/// Casts the running application object to global_asax, so the cast throws InvalidCastException if
/// the application is of another type.
/// </summary>
protected global_asax ApplicationInstance
{
    get
    {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
public override void Execute()
{


#line 2 "..\..\Views\_ViewStart.cshtml"
  
    // The leading tilde resolves the path from the application root rather than from the current
    // view's folder.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden


}
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_1huscohy
    {
        private FastObjectFactory_app_web_1huscohy()
        {
        }

        /// <summary>
        /// Returns a fresh page instance on each call.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
