/*
 * Assigns a shared layout to Razor views through a view-start page whose Execute sets the Layout
 * path, and exposes the running application typed as global_asax.
 */
using System.Web;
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
                // The explicit cast throws InvalidCastException if the context's application
                // object is not a global_asax.
                return (global_asax)((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            ((System.Web.WebPages.WebPageRenderingBase)this).Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
