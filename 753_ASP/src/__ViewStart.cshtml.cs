/*
 * Sets the default layout for views: Execute assigns the shared layout path when this view-start
 * page runs ahead of each view.
 */
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application object
                // is not a global_asax.
                return (global_asax)((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
