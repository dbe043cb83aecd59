/*
 * Renders the shared page header for the SystemNotification area. Execute passes the session from
 * the current StateManager<SessionState> context to the RenderNotificationPageHeader helper,
 * writes the helper's result, then writes a line break. A separate internal factory class holds a
 * private static method that builds a new instance of the page. Warning 1591, for missing XML
 * comments on public members, is switched off here and restored at the end of the file.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using A4Survey.StateManagement;
    using System.Data.Entity;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey_DataAccess;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Maverick.IO;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Maverick.IO.Utility;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Maverick.Serialization;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Maverick.Web;
    
    #line default
    #line hidden
    using System.Data.Entity;
    using System.Web.Configuration;
    using System.Web.Compilation;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.WebPages.Instrumentation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line hidden
    /// <summary>
    /// The model type is object, and the page never reads its model.
    /// </summary>
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // An explicit cast: it throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    
#line 27 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
                                                       // Write HTML-encodes its argument unless the
                                                       // argument is an IHtmlString, so the helper's return
                                                       // type decides whether its markup reaches the
                                                       // response as markup or as escaped text.
                                                       Write(Html.RenderNotificationPageHeader(StateManager<SessionState>.Context.Current.Session));

    
#line default
#line hidden
// WriteLiteral emits the CRLF without encoding, after the header.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    /// <summary>
    /// Class containing all pre application start methods.  It is used to improve startup performance.
    /// </summary>
    internal class FastObjectFactory_app_web_dyrt2fic
    {
        
        /// <summary>
        /// The private constructor stops the class being instantiated, so only its static members
        /// are used.
        /// </summary>
        private FastObjectFactory_app_web_dyrt2fic()
        {
        }
        
        /// <summary>
        /// Used to quickly create an object of type "ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml"
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            // Builds a new page object on every call, with nothing cached.
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
