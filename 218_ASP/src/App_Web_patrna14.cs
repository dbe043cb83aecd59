/*
 * Sets the default layout for views in the Diagnostics area. Before such a view renders, the
 * view-start page sets the area's shared layout path. A private static factory method returns a
 * new instance of that page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Data.Linq;
    using System.Linq.Expressions;
    
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so it throws InvalidCastException
        /// if the application is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // Views in this area use this layout unless they set their own Layout.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_patrna14 {
        
        private FastObjectFactory_app_web_patrna14() {
        }
        
        /// <summary>
        /// Builds a new page on each call, with no caching.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
