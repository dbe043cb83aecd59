/*
 * Points every view under the Diagnostics area at a shared layout: the start page's Execute sets
 * Layout before those views render. A small internal factory builds new instances of the start
 * page through a static method, and a typed accessor exposes the running application object.
 */
namespace ASP
{
    using System.Configuration.Internal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.WebHost;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the context's application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    
    #line 2 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
// The "~" prefix makes the layout path relative to the application root.
Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden
    
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_io425ku0
    {
        
        /// <summary>
        /// The private constructor keeps outside code from creating the factory.
        /// </summary>
        private FastObjectFactory_app_web_io425ku0()
        {
        }
        
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
