/*
 * Sets the default layout for views in the Messaging area through a view-start page, and exposes
 * the running application as the typed global_asax object. A separate factory class returns new
 * instances of that page as plain objects.
 */
namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Web;
    using global::System.Web.Security;
    using global::System.Web.UI;
    using global::System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Mvc.Async;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Messaging views get the Settings area's shared layout unless a view sets its own
            // Layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    internal class FastObjectFactory_app_web_5rrzsco1 {
        /// <summary>
        /// The private constructor keeps the factory from being instantiated; only its static
        /// method is meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_5rrzsco1() {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
