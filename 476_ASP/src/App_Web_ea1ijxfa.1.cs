/*
 * Sets the shared layout for views in the Project area, and supplies a static factory that builds
 * the page object doing so. The MVC view engine runs the Execute method of a _ViewStart page
 * before views under its folder, so the Layout set here applies unless a view sets its own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.DynamicData.ModelProviders;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the running application object is
        /// not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // The leading ~ makes the path relative to the application root, not the requested URL.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.DynamicData.ModelProviders;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_ea1ijxfa {
        
        /// <summary>
        /// A private constructor blocks instances; only the static member is used.
        /// </summary>
        private FastObjectFactory_app_web_ea1ijxfa() {
        }
        
        /// <summary>
        /// Each call returns a new page object, so no state is shared between requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
