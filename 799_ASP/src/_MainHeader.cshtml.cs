/*
 * Renders the messaging area's shared main header. Execute writes the header markup built from the
 * current state-management session, then a line break. An internal factory class offers a static
 * method that builds a fresh instance of this page.
 */
namespace ASP {
    using System;
    using System.Data.Common;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey.StateManagement;
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<System.Object> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 5 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
             // The full name is needed because the page's own Context property refers to the HTTP
             // context, not the state-management one.
             Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_moe5eh1g {
        
        /// <summary>
        /// The private constructor means the factory is used only through its static method.
        /// </summary>
        private FastObjectFactory_app_web_moe5eh1g() {
        }

        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }

    }
}
