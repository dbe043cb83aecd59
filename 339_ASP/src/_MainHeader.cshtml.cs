/*
 * Renders the shared page header for the Messaging area. The view page's Execute writes the HTML
 * built by the RenderPageHeader helper from the current state-management session, followed by a
 * line break. A factory class in the second namespace creates the page as a plain object.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;


    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;

    #line default
    #line hidden

    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;

    #line default
    #line hidden

    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {

        #line hidden

        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        #line 8 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
/// <summary>
/// Casts the running application instance to global_asax; a direct cast like this throws
/// InvalidCastException if the instance is some other type.
/// </summary>
protected global_asax ApplicationInstance
{ 
	get { return (global_asax)Context.ApplicationInstance; }
}
         

        public override void Execute() {
            
            #line 10 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// The session comes from A4Survey.StateManagement.Context.Current, not from the page's own Context
// property used above. Write HTML-encodes the value unless it is an IHtmlString.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden

// WriteLiteral emits the CRLF as-is, with no encoding.
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;

internal class FastObjectFactory_app_web_1expcjvk
{
  private FastObjectFactory_app_web_1expcjvk()
  {
  }

  /// <summary>
  /// Builds a new header page and returns it typed as object.
  /// </summary>
  private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
  {
    return (object) new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
  }
}
}
