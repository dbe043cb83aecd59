/*
 * Sets the shared layout for views in the Admin area before they render, and offers a private
 * static factory method that builds this start page. The ApplicationInstance property casts the
 * current request's application object to global_asax.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        
        #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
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
            
            #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
  
    // Admin views that run this start page use this layout unless they set their own Layout
    // afterward.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    using ASP;
    
    
    internal class FastObjectFactory_app_web_11yf4cer
    {
        private FastObjectFactory_app_web_11yf4cer()
        {
        }
        
        /// <summary>
        /// Each call returns a new page instance; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml()
        {
            return new _Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
