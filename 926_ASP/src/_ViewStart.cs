#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Data.Linq;
    using System.Linq.Expressions;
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
    
    /// <summary>
    /// Sets the shared layout through Execute, which runs before the views under the Views folder,
    /// so those views render inside that layout unless a view sets its own.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if the application instance is of another type.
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
            // The "~" prefix resolves to the application root, so this points at Home/Views/Shared
            // rather than the usual Views/Shared folder.
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}

namespace __ASP
{
    /// <summary>
    /// The private constructor keeps this class from being instantiated; it only holds a static
    /// factory method.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_m0ux0oos
    {
        private FastObjectFactory_app_web_m0ux0oos()
        {
        }
        /// <summary>
        /// Builds a new view-start page on each call, so no page state is shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
