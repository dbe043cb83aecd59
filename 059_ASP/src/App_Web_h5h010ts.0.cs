/*
 * Sets the default layout for MVC views and provides a way to create the page that does so.
 * Execute assigns the shared layout path to the page's Layout property. ApplicationInstance gives
 * typed access to the running application object. The factory in the second namespace builds a
 * fresh start page on each call and returns it as a plain object.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    using System.Web.UI.WebControls.Ajax;
    using System.Web.WebPages;
    
    using Zaltebex_;
    
    using Zaltebex_.Models;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the current application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // Views run after this start page use this layout unless they assign their own Layout.
    Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.DynamicData;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    using System.Web.UI.WebControls.Ajax;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_h5h010ts {
        private FastObjectFactory_app_web_h5h010ts() {
        }
        /// <summary>
        /// Each call returns a new, separate instance.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            System.Web.WebPages.WebPageBase fastObject = new ASP._Page_Views__ViewStart_cshtml();
            return fastObject;
        }
    }
}
