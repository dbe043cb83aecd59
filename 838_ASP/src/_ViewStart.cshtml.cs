/*
 * Sets the default layout for Survey area views: MVC runs this view-start page before rendering
 * views beneath its folder, and Execute assigns the shared layout path.
 */
using ASP;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;

namespace ASP
{
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() : base()
        {
        }
        /// <summary>
        /// A direct cast, so it throws if the application instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

        public override void Execute()
        {




            // The leading tilde resolves against the application root.
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
