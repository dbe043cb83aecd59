/*
 * Renders the admin area's shared main header by passing the current session to
 * RenderAdminPageHeader, writing its output and then a line break.
 */
namespace ASP {
    #line 3 "..\..\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Admin_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden
        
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
            
            #line 3 "..\..\Areas\Admin\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString, so the helper's return type decides
// whether the header markup is emitted raw.
Write(Html.RenderAdminPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
