/*
 * Makes every view in the Messaging area render inside the Settings area's shared layout, by
 * assigning that layout path when the view start page executes. A separate factory class with a
 * private constructor holds a static method that builds new instances of this start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using WebMatrix.Data;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
            
            #line default
            #line hidden
            
            #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
// MVC runs the view start page before each view, so a view that assigns its own Layout overrides
// this value.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_rja5ydci {
        
        private FastObjectFactory_app_web_rja5ydci() {
        }
        
        /// <summary>
        /// Each call builds a new instance, so no state carries over between requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
