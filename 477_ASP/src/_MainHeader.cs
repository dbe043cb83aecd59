/*
 * Renders a shared page header for a notification area. The view page's Execute writes the markup
 * returned by a header helper for the current session, then a line break. The page also exposes
 * the running application object under its concrete global_asax type. A separate internal factory
 * creates new instances of the page through a private static method.
 */
namespace ASP {
    using System.Resources;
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
    using A4Survey;
    using A4Survey.Common;
    using A4Survey.Common.Core;
    using A4Survey.Common.Extensions;
    using A4Survey.Common.Report;
    using A4Survey.Common.Web;
    using A4Survey.CommonExtensions;
    using A4Survey.Database;
    using A4Survey.Database.Core;
    using A4Survey.Database.Mongo;
    using A4Survey.Document.Report;
    using A4Survey.Document.Report.Models;
    using A4Survey.DomainServices;
    using A4Survey.DomainServices.Core;
    using A4Survey.FilterService;
    using A4Survey.FilterService.Services;
    using A4Survey.Localization;
    using A4Survey.Models;
    using A4Survey.Models.FairItems;
    using A4Survey.StateManagement;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden
        
        #line hidden
        
        #line hidden
        
        #line 67 "D:\Upgrades\Dev_uPgrade\EarthOS2_WA\WEB\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
      
    
    /// <summary>
    /// The explicit cast throws InvalidCastException if the running application object is not a
    /// global_asax.
    /// </summary>
    protected global_asax ApplicationInstance {
        
        get {
            
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

#line default
#line hidden

public override void Execute() {
            
            
            #line 69 "D:\Upgrades\Dev_uPgrade\EarthOS2_WA\WEB\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
           // The header depends on the session held by the state-management context, not on the
           // page's own HTTP context or model.
           Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
// Emitted unencoded after the header.
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_wm1b122q {
        
        /// <summary>
        /// The private constructor means the factory is never instantiated; its only other member
        /// is static.
        /// </summary>
        private FastObjectFactory_app_web_wm1b122q() {
        }
        
        /// <summary>
        /// Returns a fresh page object on every call, so no page state is shared between requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
