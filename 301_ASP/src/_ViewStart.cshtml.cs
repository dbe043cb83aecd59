/*
 * Gives views under the Home area's Views folder a default shared layout by setting it before each
 * of them renders.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.Instrumentation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Exposes the running application object as global_asax; the explicit cast throws if it is
        /// of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The path is app-relative, and a view can still replace or clear this by setting its
            // own Layout.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
