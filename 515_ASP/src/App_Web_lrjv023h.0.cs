/*
 * Sets a default layout for the views it applies to. Execute assigns the shared layout path, so
 * those views render inside that layout unless they set their own. A separate factory class holds
 * a static method that builds a new instance of this start page.
 */
namespace ASP {
    #line 1 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 3 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
    using Domain;
    
    #line default
    #line hidden
    
    #line 4 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
    using Domain.Entities.Identity;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    
    #line 5 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
    using WebPages.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; an explicit cast like
        /// this throws InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {

#line 6 "d:\AhrefsCredit\AhrefsCredit\Home\Views\_ViewStart.cshtml"
  
    // The "~" makes the path relative to the application root, so it resolves the same from any
    // view folder.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_lrjv023h class.
    /// This class is used to pre-compile bin-deployed pages.
    /// </summary>
    internal class FastObjectFactory_app_web_lrjv023h {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; its only other member
        /// is static.
        /// </summary>
        private FastObjectFactory_app_web_lrjv023h() {
        }
        /// <summary>
        /// Returns a new start page on each call, typed as object.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
