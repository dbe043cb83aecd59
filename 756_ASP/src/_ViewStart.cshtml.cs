/*
 * Sets the layout that views in the SystemNotification area render inside. ASP.NET MVC runs this
 * start page before each view under that folder, and its Execute points Layout at the Settings
 * area's shared layout. A separate internal class holds a static method that returns a new
 * instance of the page.
 */
namespace ASP
{
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.DynamicData;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using StackExchange.Profiling;
    
    #line 1 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
    using StackExchange.Profiling.Mvc;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
            // The layout comes from another area, so these views share the Settings shell. A
            // single view can still assign its own Layout, because view start runs first.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
            
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_5bz4fnnm {
        
        /// <summary>
        /// The private constructor means the class is never instantiated, and only its static
        /// method is used.
        /// </summary>
        private FastObjectFactory_app_web_5bz4fnnm() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
