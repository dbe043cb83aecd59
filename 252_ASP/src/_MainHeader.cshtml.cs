/*
 * Renders the Messaging area's shared header by writing what Html.RenderPageHeader returns for the
 * current session, followed by a line break; a private static factory method creates instances of
 * this page class.
 */
namespace ASP {
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application to global_asax; an application instance of any
                // other type throws InvalidCastException here.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
       // Write HTML-encodes its argument unless the helper returns an IHtmlString.
       Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    /// <summary>Encapsulates the construction of new objects.</summary>
    internal class FastObjectFactory_app_web_0fbx4luh
    {
        private FastObjectFactory_app_web_0fbx4luh() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new global::ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
