/*
 * Sets the default layout for MVC views. Before a view renders, MVC runs this view-start page's
 * Execute method, which assigns the shared layout path; views use that layout unless they set
 * Layout themselves. A separate factory class has a private static method that returns a new
 * instance of the page.
 */
namespace ASP {
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Security.Authentication;
    using System.Security.Claims;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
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

#line default
#line hidden
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so this throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 6 "..\..\Views\_ViewStart.cshtml"
  
    // The "~" resolves to the application root, so the same path works for views in any folder.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_4lep3hfb {
        private FastObjectFactory_app_web_4lep3hfb() {
        }
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
