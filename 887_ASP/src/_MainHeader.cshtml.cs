/*
 * Renders the admin area's shared page header by writing the markup that
 * Html.RenderAdminPageHeader builds from the current state-management session, followed by a line
 * break. The factory class below offers static methods that each construct a fresh instance of one
 * admin shared view page.
 */
namespace ASP
{
	using A4Survey;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.WebPages;
	using System.Web.WebPages.Instrumentation;
	using System.Web.Security;
    
    #line 1 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 2 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 3 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 4 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 5 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using Evsano.ViewLayouts;
    
    #line default
    #line hidden
    
    #line 6 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
    using Evsano.ViewLayouts.UIComponents;
    
    #line default
    #line hidden
    
	public class _Page_Areas_Admin_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
	{
		public _Page_Areas_Admin_Views_Shared__MainHeader_cshtml()
		{
		}
		/// <summary>
		/// Throws InvalidCastException if the running application instance is not a global_asax.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				return ((global_asax)(Context.ApplicationInstance));
			}
		}
		public override void Execute()
		{
            
            #line 14 "C:\inetpub\wwwroot\A4Survey\Areas\Admin\Views\Shared\_MainHeader.cshtml"
// The full namespace is needed because a bare Context inside this class resolves to the page's own
// HTTP context property. Write HTML-encodes the result unless it is an IHtmlString.
Write(Html.RenderAdminPageHeader(A4Survey.StateManagement.Context.Current.Session ));

            
            #line default
            #line hidden
// WriteLiteral emits the text unencoded, so the header always ends with a CRLF.
WriteLiteral("\r\n");

		}
	}
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_2qchnt54
    {
        /// <summary>
        /// The private constructor blocks instantiation, since every member is static.
        /// </summary>
        private FastObjectFactory_app_web_2qchnt54()
        {
        }
        /// <summary>
        /// Each creator returns the page typed as object, so callers must cast it back.
        /// </summary>
        static object Create_ASP__Page_Areas_Admin_Views_Shared__Layout_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Shared__Layout_cshtml();
        }
        static object Create_ASP__Page_Areas_Admin_Views_Shared__LicenseEditor_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Shared__LicenseEditor_cshtml();
        }
        static object Create_ASP__Page_Areas_Admin_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
