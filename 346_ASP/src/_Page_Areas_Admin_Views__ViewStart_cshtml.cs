/*
 * Sets the shared layout for Admin-area Razor views; MVC runs this start page before views in its
 * folder, and Execute assigns the Admin _Layout page.
 */
namespace ASP
{
    using ASP;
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
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so the cast throws if the running
        /// application is another type.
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
    // A view can still replace this by assigning Layout itself.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
