/*
 * Renders the Messaging area's shared main header. Execute writes the markup that the
 * RenderPageHeader HTML helper builds from the current state-management session, then a line
 * break.
 */
namespace ASP {
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 299 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
#line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"


    /// <summary>
    /// Casts the running HttpApplication to global_asax; the explicit cast throws
    /// InvalidCastException if the application is of another type.
    /// </summary>
    protected global_asax ApplicationInstance {
        get { return (global_asax)Context.ApplicationInstance; }
    }

#line default
#line hidden

        public override void Execute() {


#line 5 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
   // The fully qualified name picks the session from A4Survey.StateManagement rather than the
   // page's own Context property used above.
   Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
// WriteLiteral emits the CRLF as-is, without HTML encoding.
WriteLiteral("\r\n");


}
}
}
