/*
 * Sets the default layout for Razor views under the Home views folder. The view-start page runs
 * before those views, and its Execute assigns the shared layout path, which a view can still
 * replace by setting its own Layout. A separate internal factory has a private static method that
 * builds a new instance of that page. Its private constructor means no factory object is ever
 * created.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    #line 1 "..\..\Home\Views\_ViewStart.cshtml"
    [System.Web.WebPages.PageVirtualPathAttribute("~/Home/Views/_ViewStart.cshtml")]
    
    #line default
    #line hidden
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Home\Views\_ViewStart.cshtml"
  
    // Views this start page applies to render inside the shared layout unless they set Layout
    // themselves.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    #line 1 "..\..\Home\Views\_ViewStart.cshtml"
    [System.Web.WebPages.PageVirtualPathAttribute("~/Home/Views/_ViewStart.cshtml")]
    
    #line default
    #line hidden
    
    internal class FastObjectFactory_app_web_nnmy2uts {
        private FastObjectFactory_app_web_nnmy2uts() {
        }
        /// <summary>
        /// Returns a new page object on each call, so no page state is shared between uses.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
