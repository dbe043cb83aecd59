/*
 * Renders a shared page header for views in the Messaging area. When the page runs, Execute writes
 * the markup returned by PageHeaderHelper.RenderPageHeader, given the view's Html helper and the
 * session held by A4Survey.StateManagement.Context.Current, and then a line break. The page
 * derives from WebViewPage<dynamic>, so it takes no typed model. A separate internal class in the
 * __ASP namespace has a private static method that builds a new instance of this page.
 */
namespace ASP
{
    using A4Survey.StateManagement;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey.UserInterface;
    
    
    #line 7 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using WebGrease.Css.Extensions;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.BusinessObjectsAndServices.Essential;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.A4;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.UserInterface.Essential;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Response.BusinessObjects;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.WebPages.Instrumentation;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.WebPages.Razor;
    
    #line default
    #line hidden
    using System.ComponentModel.Design;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.DynamicData;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.StatisticsPool;
    using A4Survey.ResponseSet;
    using A4Survey.Filters;
    using A4Survey.BusinessObjectsAndServices;
    using A4Survey.Response.BusinessObjects.MemoryObjects;
    using A4Survey.Response;
    using A4Survey.TaskManagement;
    using A4Survey.BusinessObjectsAndServices.Messaging;
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {

#line hidden

    /// <summary>
    /// Casts the running application object to global_asax, so reading this throws
    /// InvalidCastException if the application is of any other type.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

public override void Execute() {

 
// The session comes from the A4Survey Context rather than the view's own Session property. Write
// HTML-encodes its argument unless the value implements IHtmlString, so the helper's return type
// decides whether the header arrives as markup or as escaped text.
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));


// WriteLiteral sends the CRLF unencoded, straight after the header.
WriteLiteral("\r\n");

}
}
}

namespace __ASP
{
using System.Web.UI;

using System.Web.WebPages;

using System.Web.Mvc;
using System.Web;


internal class FastObjectFactory_app_web_jsg50g4j {
	/// <summary>
	/// The private constructor means this class is never instantiated; only its static method is
	/// meant to be called.
	/// </summary>
	private FastObjectFactory_app_web_jsg50g4j() {
	}

	/// <summary>
	/// Returns a fresh page object on each call; nothing is cached or shared between calls.
	/// </summary>
	private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
		return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
	}
}
}
