/*
 * Sets the layout for views in the Settings area: before such a view runs, Execute points Layout
 * at the Settings shared layout, so the view renders inside it unless the view sets its own.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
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
    using BRINETRO;
    
    #line default
    #pragma warning restore 1591
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws
        /// InvalidCastException if it is another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The "~" prefix makes this path relative to the application root.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
        }
    }
}

#pragma warning restore 1591
