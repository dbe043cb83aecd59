/*
 * Renders a shared page header into the response. Execute passes the view's HTML helper and the
 * session from A4Survey.StateManagement.Context.Current to PageHeaderHelper.RenderPageHeader,
 * writes the result, then appends a line break.
 */
namespace ASP
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Instrumentation;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using A4Survey.StateManagement;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application instance is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            // Write HTML-encodes the helper's result unless it is an IHtmlString.
            this.Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(this.Html, A4Survey.StateManagement.Context.Current.Session));
            
            
            // WriteLiteral emits the text unencoded.
            this.WriteLiteral("\r\n");
        }
    }
}
