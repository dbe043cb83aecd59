/*
 * Sets the layout page, an app-relative path to the Library area's shared layout, for views
 * started through this view-start page.
 */
using System.Web.WebPages;
using System.Web.WebPages.Html;
using System.Web.Mvc;

namespace ASP {
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance { get { return ((global_asax)(this.Context.ApplicationInstance)); } }
        public override void Execute() {
            this.Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
