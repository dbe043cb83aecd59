/*
 * Runs ahead of views in the Library area and assigns the layout page that wraps their rendered
 * output.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using ASP;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the application object is not
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The tilde resolves against the application root, so the path holds wherever the view
            // lives.
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
