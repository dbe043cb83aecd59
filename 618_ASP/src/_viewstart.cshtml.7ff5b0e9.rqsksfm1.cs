/*
 * Sets the layout page for Razor views in the Library area: Execute assigns Layout before those
 * views render, and ApplicationInstance gives typed access to the running application object.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    using System.Dynamic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {

        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }

#line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
protected global_asax ApplicationInstance {
    get {
        // The explicit cast throws InvalidCastException if the application instance is not a
        // global_asax.
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}

        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // The leading ~ resolves to the application root, so this path works at any view folder depth.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
