/*
 * Sets the default layout for views in the Reporting area: Execute assigns that area's shared
 * layout path before those views render, and a private static method creates new instances of this
 * start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Helpers;
    using System.Web.WebPages;

    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
}

/// <summary>
/// Casts the current request's application object to global_asax, so it throws if the application
/// instance is of another type.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}

public override void Execute() {
        
        #line 2 "C:\xampp\AttendanceSystem\Areas\Reporting\Views\_ViewStart.cshtml"
// The leading ~ resolves against the application root; a view can still replace this layout by
// assigning its own.
Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden

}
}
}
namespace __ASP {
    internal class FastObjectFactory_app_web_o0xwhpmy {
        
        /// <summary>
        /// The private constructor and static member mean the class is never instantiated.
        /// </summary>
        private FastObjectFactory_app_web_o0xwhpmy() {
        }
        
        /// <summary>
        /// Create an object of type 'ASP._Page_Areas_Reporting_Views__ViewStart_cshtml'.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            // Each call builds a fresh instance; nothing is cached.
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
