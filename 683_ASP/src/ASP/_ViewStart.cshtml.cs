/*
 * Sets the default layout for views in the Reporting area. When the page runs, Execute assigns the
 * shared Reporting layout path so those views render inside it.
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
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Exposes the running application object typed as global_asax. The cast throws
        /// InvalidCastException if the context's application instance is of another type.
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
            
            #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The leading ~ makes the path app-relative, so the layout resolves from the application root.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
