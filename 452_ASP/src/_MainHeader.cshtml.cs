/*
 * Renders the shared page header for the SystemNotification area. Execute asks the Html helper
 * RenderNotificationPageHeader for the header markup, passing it the session held by
 * A4Survey.StateManagement.Context.Current, and writes that markup to the response followed by a
 * line break. The second namespace holds a factory class whose single static method builds a new
 * instance of this page class.
 */
namespace ASP {
    using A4Survey;
    using System.Web;
    using A4Survey.Extensions;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Exceptions;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Contracts;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Core;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using MongoDB.Bson;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using MongoDB.Driver;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.PublicSite;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.ViewModels;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.ActionFilters;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Mvc;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DAL;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden

    /// <summary>
    /// The page is typed to object as its model, but Execute never reads the model, so any model
    /// value passed in leaves the output unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        /// <summary>
        /// Casts the current HttpContext's application instance to global_asax, so this throws
        /// InvalidCastException if the running application object is of some other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// The header depends only on the current session from Context.Current, so the same session gives
// the same header on every page that includes this partial. Write HTML-encodes the helper's result
// unless that result is an IHtmlString.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
// WriteLiteral emits the CRLF exactly as written, without encoding, after the header markup.
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_hc4a4xcc class.
    ///This class contains compiled FastObjectFactory code.
    ///</summary>
    internal class FastObjectFactory_app_web_hc4a4xcc {
        
        /// <summary>
        /// The private constructor means callers cannot create this class; they use only its static
        /// member.
        /// </summary>
        private FastObjectFactory_app_web_hc4a4xcc() {
        }
        /// <summary>
        /// Returns a new page object on every call, so no page instance is cached or shared between
        /// requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
