/*
 * Sets the default layout for views in the Admin area: before such a view renders, Execute assigns
 * the admin shared layout path. A second namespace holds a private factory method that returns a
 * new instance of this start page.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 7 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
  
    // The "~" makes the path relative to the application root, and a view that sets its own Layout
    // afterwards overrides this default.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_mqqsxr04 helper class
    ///</summary>
    ///<remarks>
    ///Do not use.  Used by infrastructure.
    ///</remarks>
    internal class FastObjectFactory_app_web_mqqsxr04 {
        
        private FastObjectFactory_app_web_mqqsxr04 () {
        }

        /// <summary>
        /// Each call builds a new start page, and nothing is cached between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
