/*
 * Sets the layout for views under the Settings area: this start page runs before each such view
 * and assigns its Layout to the shared Settings layout file. A private static method in the second
 * namespace builds new instances of the page class.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

#line 3 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
  
    // A view that assigns its own Layout later replaces this value.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_y1hcao5d
    ///</summary>
    internal class FastObjectFactory_app_web_y1hcao5d {
        
        private FastObjectFactory_app_web_y1hcao5d() {
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
