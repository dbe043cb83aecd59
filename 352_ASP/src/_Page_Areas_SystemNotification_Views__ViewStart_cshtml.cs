/*
 * Sets the default layout for views under Areas/SystemNotification/Views, so they render inside
 * the Settings area's shared layout rather than one of their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Data.Linq;
    using System.Xml.Xsl;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if the running
        /// application is of another type.
        /// </summary>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
    // This runs before each view in the area, and a view can still assign its own Layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
