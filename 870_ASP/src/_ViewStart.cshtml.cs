/*
 * Gives every view under the SystemNotification area's Views folder the Settings area's shared
 * layout. As a view-start page, it runs before each view in that folder, and Execute sets Layout;
 * the second class builds the page through its parameterless constructor.
 */
namespace ASP
{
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
    using _System_Web_Helpers_CAC9D105AE30BA35ED4FFD4DC517C30AA57F45068CADBF6762EA6889CC3B201B;
    using _System_Web_Optimization_99BA49F7F74D2830AB58077802DF906DE21A5283F24BE1F747F8BFB0C9B3C08B;
    using System.Web.UI.WebControls;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so a different
        /// application type throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // The path is rooted at the application, so these views use the Settings area's layout rather
    // than one in their own area.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    internal class FastObjectFactory_app_web_5d0o4l1l {
        
        #line hidden
        private FastObjectFactory_app_web_5d0o4l1l() {
        }
        /// <summary>
        /// Each call returns a new page object; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
