/*
 * Sets the default layout for views in the Library area. Execute runs as the view-start page and
 * assigns the shared layout path. ApplicationInstance returns the current request's application
 * object as global_asax.
 */
namespace ASP {
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using MIS_DorvoVel;
    using System.Web.Optimization;
    using System.Web.Script.Serialization;
    using System.Web.UI.WebControls;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the application instance is not
                // a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The leading ~ resolves from the application root, and views in this area use this
            // layout unless they assign their own.
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
