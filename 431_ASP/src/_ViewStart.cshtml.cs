/*
 * Sets the page layout for views in the Settings area; when MVC runs this start page ahead of
 * those views, Execute assigns the area's shared layout.
 */
#pragma warning disable 1591

namespace ASP
{
    using global::System;
    using global::System.Web;
    using global::System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application instance is not global_asax.
                return (global_asax)Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
  
    // The "~" makes the path relative to the application root.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
