/*
 * Before each view under the Settings area renders, this sets those views to share one layout page
 * unless a view picks its own.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// The cast throws if the running application object is not of the global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
  
    // Views may still change Layout themselves.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
