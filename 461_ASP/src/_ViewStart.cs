/*
 * Makes views in the Home area use a shared layout: the view-start page's Execute assigns the
 * layout path, and a private static factory method builds a new instance of that page.
 */
namespace ASP
{
using System.Web.UI;
using System.Web.Security;
using System.Web.SessionState;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Web;
using System.Web.Caching;
using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using WebGrease;
using YaYu;

    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running application to global_asax; the cast throws if the application
                // is of another type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    // The leading tilde makes the path resolve from the application root.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_3vcvpagg
    {
        private FastObjectFactory_app_web_3vcvpagg() { }
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
