/*
 * Gives the Survey area's views a default layout, and holds a factory that builds that start page
 * with a direct constructor call. Warning 1591, about missing XML doc comments on public members,
 * is switched off for the whole file and restored at its end.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
/// <summary>
/// Casts Context.ApplicationInstance to global_asax, so reading this throws InvalidCastException if
/// the running application object is of another type.
/// </summary>
protected global_asax ApplicationInstance
{
    get
    {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
/// <summary>
/// Runs before each view in the area, so every Survey view gets this shared layout unless the view
/// assigns its own Layout.
/// </summary>
public override void Execute()
{
            
            #line 2 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden
}
    }
}
namespace __ASP {
    using System.Collections.Concurrent;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    
    
    /// <summary>
    /// FastObjectFactory_app_web_vphmk1gd class.
    /// Allows instantiating _Page_Areas_Survey_Views__ViewStart_cshtml class without using reflection.
    /// </summary>
    internal class FastObjectFactory_app_web_vphmk1gd
    {
        private FastObjectFactory_app_web_vphmk1gd() {}
        /// <summary>
        /// Returns a new start page on each call, typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
