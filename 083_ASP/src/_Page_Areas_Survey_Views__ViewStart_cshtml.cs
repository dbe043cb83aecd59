/*
 * Gives Survey area views a default layout by having Execute set the shared Survey layout path
 * before each view renders.
 */
namespace ASP {
    using System.Web.WebPages.Html;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        #line hidden

        /// <summary>
        /// Casts the running HTTP application to global_asax; the cast throws if the application is
        /// of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // A view can still replace this Layout, because view start pages run before the view.
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
