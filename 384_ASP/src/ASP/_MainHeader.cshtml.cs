/*
 * Renders the shared main header of the SystemNotification area. Execute writes the output of the
 * RenderNotificationPageHeader helper, given the session held by
 * A4Survey.StateManagement.Context.Current, and then a line break. The page has no fixed model
 * type, and ApplicationInstance exposes the running application typed as ASP.global_asax.
 */
namespace ASP
{
    using System.Drawing.Imaging;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.StateManagement;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.Mvc.Html;


    
    #line 1 "/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml"
    
public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
{
    public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
    {
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // The explicit cast throws InvalidCastException if the application instance is not an
            // ASP.global_asax.
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    public override void Execute()
    {

    
    #line 9 "/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml"
 // Write HTML-encodes its argument unless it is an IHtmlString, so the helper's return type
 // decides whether its markup reaches the page as HTML.
 Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

    
    #line default
    #line hidden
WriteLiteral("\r\n");

    }
}
}
