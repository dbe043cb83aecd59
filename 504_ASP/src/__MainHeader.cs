/*
 * Renders a shared messaging header by writing the page header markup, built from the view's HTML
 * helper and the session of the current survey state context, followed by a line break. A separate
 * internal factory can construct new instances of this view through a private static method.
 */
namespace ASP
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using HA;
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the running application object is not a
        /// global_asax.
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
// The header is written first, so the trailing line break always follows it.
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_ykys2hia
    {
        private FastObjectFactory_app_web_ykys2hia()
        {
        }

        /// <summary>
        /// Returns a fresh view instance on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
