/*
 * Sets the shared layout for views under Areas/Diagnostics/Views before each one renders, and
 * provides a static factory that builds this start page.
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
    using System.Web.SessionState;

    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
            // The leading ~ resolves from the application root; a view that sets its own Layout
            // replaces this value.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
            
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    
    internal class FastObjectFactory_app_web_mhvguxix {
        private FastObjectFactory_app_web_mhvguxix() { }
        /// <summary>
        /// Returns a fresh page on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
