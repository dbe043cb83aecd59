/*
 * Points every view under the Settings area's view folder at one shared layout. In ASP.NET MVC a
 * view-start page runs before each view in its folder and subfolders, and this one does nothing
 * but set the layout path. The page can also hand back the running HttpApplication, cast to
 * global_asax. A separate internal factory class builds instances of the page with a direct
 * constructor call rather than through reflection, so no type lookup is needed to create one.
 */
namespace ASP {
    using System.Diagnostics;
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
    
    #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line 3 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line 4 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line 5 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line 6 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.Areas.Settings;
    
    #line 7 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.Areas.Settings.Views;
    
    #line 8 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.Areas.MasterSetup.Shared;
    
    #line 9 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress;
    
    #line 10 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.DataFilters;
    
    #line 11 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.RoleAllocation;
    
    #line 12 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.RoleAuthentication;
    
    #line 13 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.DataSecurity;
    
    #line 14 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.Class;
    
    #line 15 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line 16 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Zennono.WebExpress.ExceptionHandling;
    
    #line 17 "..\..\Areas\Settings\Views\_ViewStart.cshtml"

    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;


    /// <summary>
    /// The PageVirtualPath attribute binds this class to the view-start path under
    /// Areas/Settings/Views, so it governs views in that folder tree. Views elsewhere in the
    /// application are not affected by it.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes", Justification="This attribute will not be used at runtime.")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line hidden

        /// <summary>
        /// Takes no arguments and does no setup, which lets the factory below create the page with
        /// a plain new expression.
        /// </summary>
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Exposes the current application object with its own type, so page code can reach
        /// global_asax members directly.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // This is an explicit cast, so it throws InvalidCastException if the request's
                // application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs before the requested view's own code, so a view that assigns its own Layout still
        /// overrides this default.
        /// </summary>
        public override void Execute() {
            // A path beginning with ~ is resolved from the application root, so the layout is
            // found the same way whichever view inside the area uses it.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}

namespace __ASP {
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
    using System.Web.WebPages.Html;
    
    
    /// <summary>
    /// FastObjectFactory_app_web_fpvovs01 class.
    /// This class contains methods to create objects quickly, without using Reflection.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="This class is instantiated through the FastObjectFactory.")]
    internal class FastObjectFactory_app_web_fpvovs01 {
        
        /// <summary>
        /// A private constructor keeps the factory from being instantiated; its only other member
        /// is static.
        /// </summary>
        private FastObjectFactory_app_web_fpvovs01() {
        }
        
        /// <summary>
        /// Create Method.
        /// This method creates object quickly, without using Reflection.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            // Each call returns a new page object, so no page state is carried from one request to
            // the next through this method.
            return (new ASP._Page_Areas_Settings_Views__ViewStart_cshtml());
        }
    }
}
#pragma warning restore 1591
