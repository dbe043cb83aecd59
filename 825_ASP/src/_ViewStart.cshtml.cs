/*
 * Runs before the views under its folder render and sets their default layout; a view that assigns
 * its own Layout overrides it.
 */
namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Throws InvalidCastException if the running application object is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance => (global_asax)((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
        public override void Execute()
        {
            ((System.Web.WebPages.WebPageRenderingBase)this).Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
