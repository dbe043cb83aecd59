/*
 * Sets the layout page that views started through this page use, unless a view assigns its own.
 */
#pragma warning disable 1591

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
                return (global_asax)Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // The tilde makes the path relative to the application root rather than to this file's
            // folder.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
