/*
 * Runs as the Admin area's view-start page, giving views under that folder a shared default
 * layout.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP
{
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // A view can still assign its own Layout afterwards.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
