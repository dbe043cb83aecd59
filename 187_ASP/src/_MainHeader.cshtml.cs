/*
 * Renders the shared main header for the Messaging area's views. When the page executes, it writes
 * the markup that PageHeaderHelper.RenderPageHeader builds from the page's Html helper and the
 * session of A4Survey's current state context, then a line break. A separate internal factory
 * builds instances of the page through a private static method.
 */
namespace ASP {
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
    using A4Survey.StateManagement;
    using A4Survey.StateManagement.Persistence;
    using A4Survey.ViewModels;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {


// Write HTML-encodes the value unless it implements IHtmlString.
Write(PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");


}
    }
}
namespace __ASP {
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
    using A4Survey.StateManagement;
    using A4Survey.StateManagement.Persistence;
    using A4Survey.ViewModels;
    
    
    internal class FastObjectFactory_app_web_0aaizsg3 {
        
        private FastObjectFactory_app_web_0aaizsg3() {
        }
        
        /// <summary>
        /// Returns a new page instance on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
