/*
 * Sets the shared Admin layout as the default layout for views run under this view-start page,
 * before each view executes.
 */
using System.Web;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
