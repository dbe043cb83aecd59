/*
 * Razor view-start page for the Library area's views: ASP.NET MVC runs it before each view there,
 * and its Execute picks the shared layout those views render inside unless a view chooses
 * otherwise.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden

    
    
    
    
    
    
    using System.Web;

    using System.Web.Helpers;

    using System.Web.Mvc;

    using System.Web.Mvc.Ajax;

    using System.Web.Mvc.Async;

    using System.Web.Mvc.Html;

    using System.Web.Optimization;

    using System.Web.Routing;

    using System.Web.Security;

    using System.Web.UI;

    using System.Web.WebPages;

    using umbraco;

    using umbraco.BusinessLogic;

    using umbraco.MacroEngines;

    using umbraco.cms.presentation;

    using umbraco.cms.presentation.template;

    using Umbraco.Core;

    using Umbraco.Core.Configuration;

    using Umbraco.Core.Media;

    using Umbraco.Web;

    using Umbraco.Web.Mvc;

    using Umbraco.Web.Routing;

    using Umbraco.Web.Template;

    using umbraco.presentation.preview;

    #line hidden

    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
				// The cast throws InvalidCastException if the running application object is not a
				// global_asax.
				return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // View-start code runs before the view body, so a view that assigns Layout itself
            // replaces this path.
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
