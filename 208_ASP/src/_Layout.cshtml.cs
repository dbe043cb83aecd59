/*
 * Sets the shared layout for views in the Library area: the view-start page's Execute assigns the
 * layout path, and a separate factory class has a static method that constructs that page.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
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
    
    #line default
    #line hidden

    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// Casts the current request's application instance to global_asax, so a mismatched
        /// application type throws InvalidCastException.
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
            
            #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // Views that run after this view-start page use this layout unless they set their own.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using System.Collections.Concurrent;
    using System.Web;
    using System.Web.WebPages;
    
    internal class FastObjectFactory_app_web_xanmmzdu
    {
        /// <summary>
        /// Private constructor, so the class is only reached through its static members.
        /// </summary>
        private FastObjectFactory_app_web_xanmmzdu() {
        }
        
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
