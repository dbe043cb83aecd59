/*
 * Renders the shared messaging header as a Razor view page: Execute writes the header markup built
 * from the current session, then a line break, and a private static factory method creates new
 * instances of the page.
 */
namespace ASP
{
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running application object to global_asax, so the cast throws if the
                // application is of any other type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// The header depends on the current session, so its output can differ per user.
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Expressions;
    
    
    internal class FastObjectFactory_app_web_vrs1h5e3
    {
        
        private FastObjectFactory_app_web_vrs1h5e3()
        {
        }
        
        /// <summary>
        /// Builds a fresh page instance on every call, with no caching.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
