/*
 * Renders the messaging area's shared main header: Execute writes the markup from the
 * RenderPageHeader helper for the current session, then a line break. A second namespace holds a
 * factory whose static method builds that view class.
 */
namespace ASP {
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Mvc.Routing;
    using System.Web.WebPages;
    using ASP;
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\MainHeader.cshtml"
    using A4Survey.Orgnization.BussinessLogics;
    
    #line default
    #line hidden
    using A4Survey.Orgnization.Entities;
    using A4Survey.Orgnization.Enums;
    using A4Survey.StateManagement;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {

protected global_asax ApplicationInstance {
    get {
        // The cast throws InvalidCastException if the running application object is not a
        // global_asax.
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute() {

            
            #line 5 "..\..\Areas\Messaging\Views\Shared\MainHeader.cshtml"
// The name is fully qualified because the page has its own Context property, which points to the
// HTTP context.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral emits the CRLF without HTML encoding.
WriteLiteral("\r\n");

}
    }
}
namespace __ASP {
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    internal class FastObjectFactory_app_web_rj0iffcy {
        /// <summary>
        /// The private constructor stops the factory from being instantiated.
        /// </summary>
        private FastObjectFactory_app_web_rj0iffcy() {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
