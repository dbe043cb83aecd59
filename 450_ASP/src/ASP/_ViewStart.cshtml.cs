/*
 * Sets the default layout for views in the Home area: this view start page runs before those views
 * and assigns the shared layout path, which an individual view can still replace.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running HttpApplication to global_asax, so it throws
                // InvalidCastException if the application instance is some other type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {

            this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
