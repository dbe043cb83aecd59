/*
 * Sets the default layout for views in the SystemNotification area, with warning 1591 (missing XML
 * doc comments) switched off around the class. As a view-start page, it runs before those views
 * render.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

// The layout path points into the Settings area's shared folder, so these views share that layout.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
#pragma warning restore 1591
