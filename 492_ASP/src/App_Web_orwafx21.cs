/*
 * Sets the shared layout for views in the Panel area. The view start page's Execute assigns a
 * layout path before those views render, and a static factory method in a second namespace returns
 * new instances of that page.
 */
namespace ASP {
    #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"

    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application instance to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

#line 8 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    // Views under this folder get this layout unless they assign their own Layout.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using System.Web.Profile;
    using System.Web.Configuration;
    internal class FastObjectFactory_app_web_orwafx21 {
    /// <summary>
    /// The private constructor means the class is used only through its static method.
    /// </summary>
    private FastObjectFactory_app_web_orwafx21() {
    }
    /// <summary>
    /// Returns a fresh page on each call; nothing is cached.
    /// </summary>
    private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml() {
        return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
    }
}
}
#pragma warning restore 1591
