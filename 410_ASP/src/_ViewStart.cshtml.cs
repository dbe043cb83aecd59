/*
 * Runs before views of the Settings area and points them at that area's shared layout page. A
 * separate internal factory class builds new instances of this view-start page.
 */
namespace ASP
{
    using Microsoft.Web.Infrastructure.DynamicValidationHelper;
    using System.Runtime.CompilerServices;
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
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so a differently typed
        /// application instance makes the getter throw an invalid cast exception.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // An app-relative path that the runtime resolves when rendering.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_duuhxwo4
    {
        private FastObjectFactory_app_web_duuhxwo4()
        {
        }
        /// <summary>
        /// Returns a fresh page on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
