/*
 * Sets the default layout for Razor views covered by this MVC view-start page; Execute runs before
 * each such view renders, and a view can still assign its own Layout.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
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
                // A direct cast, so it throws InvalidCastException if the running application
                // instance is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The leading "~" makes the path relative to the application root.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
