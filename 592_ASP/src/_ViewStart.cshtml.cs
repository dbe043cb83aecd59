/*
 * Sets the default layout for views in the Library area: MVC runs Execute before each such view,
 * and the Layout assignment makes that view render inside the shared Library layout unless the
 * view sets its own.
 */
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
    using Library.Admin_Panel_ASP.MVC.NET;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// This is a direct cast, so a request whose application instance isn't global_asax throws
        /// InvalidCastException.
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

            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // The ~ resolves against the application root.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden

        }
    }
}
