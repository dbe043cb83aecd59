/*
 * Defines a Razor view-start page whose only work is to assign a default layout path, plus a
 * factory that builds new instances of that page. The page exposes the running application object
 * cast to its global_asax type, and the factory returns each new page typed as object.
 */
namespace ASP
{
    using System.Data.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Principal;
    using System.Timers;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebSockets;
    using System.Web.WebPages.Html;
    using System.Web.Helpers;
    using WebMatrix.Data;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Net.Http;
    using System.Web.WebPages.Scope;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax, so reading this throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Razor runs a view-start page before the views it covers, so the Layout set here is their
        /// default, and a view that assigns its own Layout replaces it.
        /// </summary>
        public override void Execute()
        {
// The path points into the Settings area's shared folder, so views under this page render inside
// that layout.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    using System.Data.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Principal;
    using System.Timers;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebSockets;
    using System.Web.WebPages.Html;
    using System.Web.Helpers;
    using WebMatrix.Data;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Net.Http;
    using System.Web.WebPages.Scope;
    
    /// <summary>
    /// The private constructor means no instances of this class are created, so its static creator
    /// serves as the only member.
    /// </summary>
    internal class FastObjectFactory_app_web_pii40yyb
    {
        private FastObjectFactory_app_web_pii40yyb()
        {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
            // Each call builds a fresh page instance.
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
