/*
 * Makes every view in the SystemNotification area use the Settings area's shared layout, by
 * setting Layout when the view-start page runs. A factory class holds a private static method that
 * builds a new instance of that page and returns it as an object.
 */
#pragma warning disable 1591

namespace ASP
{
    using ASP;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException if the running application object is not a
        /// global_asax.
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
            
            #line 3 "C:\WEB\Ixlatec_App\Ixlatec_App\Areas\SystemNotification\Views\_ViewStart.cshtml"
  
    // The "~" path is resolved from the application root, so these views borrow a layout that
    // lives in another area's Shared folder.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

namespace __ASP {
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Handlers;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Its private constructor blocks instances, so its one static method is called without an
    /// object.
    /// </summary>
    internal class FastObjectFactory_app_web_bxwxreuh
    {
        private FastObjectFactory_app_web_bxwxreuh()
        {
        }
        /// <summary>
        /// Returns a fresh page on each call; instances are never shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            object result = new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
            return result;
        }
    }
}

#pragma warning restore 1591
