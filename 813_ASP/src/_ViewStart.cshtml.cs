/*
 * A Razor view-start page that sets the shared layout for the Settings area's views, and exposes
 * the running application object through a typed property.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    /// <summary>
    /// Page_Areas_Settings_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// ApplicationInstance
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        public override void Execute()
        {
    // The leading "~" makes the path relative to the application root. A view can still set its
    // own Layout to override this one.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
