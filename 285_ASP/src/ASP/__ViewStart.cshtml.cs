/*
 * Sets the default layout for MVC views. When the view-start page runs, Execute stores the path of
 * the shared layout in Layout. The ApplicationInstance property gives typed access to the running
 * application object.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;

#line 1 "..\..\Views\_ViewStart.cshtml"
using System.Web.Mvc;

#line default
#line hidden
#line 2 "..\..\Views\_ViewStart.cshtml"

#line default
#line hidden
#line 3 "..\..\Views\_ViewStart.cshtml"
using System.Web.WebPages;

#line default
#line hidden

namespace ASP {
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Views__ViewStart_cshtml()
        {
        }


        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)Context.ApplicationInstance);
            }
        }
        public override void Execute() {


            // An app-relative path (leading ~); a view that sets its own Layout replaces this
            // value.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
