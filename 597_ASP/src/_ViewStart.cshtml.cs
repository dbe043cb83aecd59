/*
 * Points views in the Settings area at that area's shared layout page; MVC runs this start page
 * before rendering those views.
 */
using System.Web;
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.UI;

namespace ASP
{
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the application instance is not global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The leading "~" resolves against the application root.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
