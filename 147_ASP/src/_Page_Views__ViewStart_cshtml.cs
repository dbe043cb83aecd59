/*
 * Gives views a default layout by assigning the shared layout path when this view start page
 * executes.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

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
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {
            // The tilde resolves from the application root; a view can still set its own Layout.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
