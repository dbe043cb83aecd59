/*
 * Sets the shared layout for views in the Library area: Execute assigns the layout path, which
 * applies to each view this start page runs before.
 */
namespace ASP {
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

    public _Page_Areas_Library_Views__ViewStart_cshtml()
    {
    }

    protected global_asax ApplicationInstance
    {
        get
        {
            // Casts the context's application object to global_asax; any other type raises
            // InvalidCastException.
            return (global_asax)Context.ApplicationInstance;
        }
    }
        
        public override void Execute() {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml"
;
        }
    }
}
