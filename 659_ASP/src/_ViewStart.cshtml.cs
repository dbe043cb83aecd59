/*
 * Sets the shared Reporting layout as the default for views in this area; MVC runs this view start
 * page's Execute before each view's own code.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Helpers;
    using WebMatrix.Data;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Gives typed access to the running application object; the cast throws
        /// InvalidCastException if that object is not a global_asax.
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
  
    // The "~" makes the path relative to the application root; a view can still replace it by
    // assigning its own Layout, since its code runs afterwards.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
