/*
 * Gives views a shared layout by setting the Layout path when this view-start page runs.
 */
using ASP;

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
                // Casts the request context's application object to global_asax, so this getter
                // throws InvalidCastException if the running application is another type.
                return (global_asax)((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            ((System.Web.WebPages.WebPageRenderingBase)this).Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
