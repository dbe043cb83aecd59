/*
 * Gives Razor views under Views a shared default layout: MVC runs this view-start page before each
 * view, and its Execute sets Layout.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    // _Page_Views__ViewStart_cshtml
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

            // A view that assigns its own Layout after this runs overrides the default.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
