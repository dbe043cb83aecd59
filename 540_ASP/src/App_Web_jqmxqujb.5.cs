/*
 * Renders a shared page-header view. Execute writes the markup returned by Html.RenderPageHeader
 * for the current survey session, then a line break. A separate factory class has a private static
 * method that builds the view with its parameterless constructor and returns it as a plain object.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey;
    using A4Survey.Models.Database;
    using A4Survey.Models.Localized;
    using A4Survey.Repositories;
    using A4Survey.StateManagement;
    using A4Survey.Utilities;
    using A4Survey.ViewModels.Messaging;
    using A4Survey.ViewModels.Surveys;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Casts the current HttpContext's application object to global_asax; the cast
                // throws if that object is of any other type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
 // The session comes from A4Survey's Context.Current. Write HTML-encodes the helper's result
 // unless it already implements IHtmlString.
 Write(Html.RenderPageHeader(global::A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_jqmxqujb
    ///</summary>
    internal class FastObjectFactory_app_web_jqmxqujb {
        
        /// <summary>
        /// A private constructor keeps other classes from creating instances, leaving only the
        /// static member to use.
        /// </summary>
        private FastObjectFactory_app_web_jqmxqujb() {
        }
        
        /// <summary>
        /// Returns the new view typed as object, so a caller can create the page without
        /// referencing its class.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
