/*
 * Sets the shared layout for views under the SystemNotification settings views, and provides a
 * factory method that builds that view-start page. The class in the ASP namespace runs ahead of
 * those views, and its Execute assigns Layout, which they then use as their default. The factory
 * in the __ASP namespace returns a new instance of that page on each call.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using Microsoft.AspNet.Identity;
    using ELMEVEX.Application;
    using ELMEVEX.Application.Models;
    
    #line 2 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
    using ELMEVEX.Application.Classes;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
    using ELMEVEX.Application.Areas.HumanResources.Controllers;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Deriving from ViewStartPage makes MVC run this page before views in its folder, which is how
    /// its Layout value reaches them.
    /// </summary>
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes no output; its only effect is setting Layout.
        /// </summary>
        public override void Execute() {
            
            #line 1 "..\..\Areas\Settings\Views\SystemNotification\_ViewStart.cshtml"
  
    // The "~" path resolves from the application root, and a view can still override it by setting
    // its own Layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_vprdtr3q class.
    ///</summary>
    internal class FastObjectFactory_app_web_vprdtr3q {
        /// <summary>
        /// The private constructor blocks instances, so only the static member is used.
        /// </summary>
        private FastObjectFactory_app_web_vprdtr3q() {
        }

        /// <summary>
        /// Returns a new page on every call, typed as object, so callers must cast it.
        /// </summary>
        private static System.Object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }

        
        #line default
        #line hidden
    }
}
