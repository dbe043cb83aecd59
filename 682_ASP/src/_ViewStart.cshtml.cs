/*
 * Assigns the shared layout to views: as a view-start page, Execute runs ahead of each view under
 * its folder and sets the Layout path.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;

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
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
        // The leading "~" makes the path relative to the application root.
        Layout = "~/Views/Shared/_Layout.cshtml";
        
        }
    }
}
