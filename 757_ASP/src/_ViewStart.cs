/*
 * Sets the shared layout for the admin area's views. Its Execute assigns a layout path that MVC
 * applies to views that run after this view-start page. A second namespace holds a factory whose
 * static method builds a new instance of that page.
 */
namespace ASP {
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Xml.XPath;
    using AdminPanel;
    using AdminPanel.Areas.Admin.Models;
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if the running
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 3 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
            // The "~" path resolves from the application root, and a view can still replace this
            // layout by setting Layout itself.
            this.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Xml.XPath;
    using AdminPanel;
    using AdminPanel.Areas.Admin.Models;
    
    
    internal class FastObjectFactory_app_web_e1y0a1t2 {
        
        /// <summary>
        /// The private constructor means the class is never instantiated and is used only through
        /// its static method.
        /// </summary>
        private FastObjectFactory_app_web_e1y0a1t2() {
        }
        
        /// <summary>
        /// Each call returns a new page object, so no page state is shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
