/*
 * Sets the shared layout that views under the Panel area's Views folder start with before they
 * render.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // Views can still replace this layout by assigning their own Layout.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
