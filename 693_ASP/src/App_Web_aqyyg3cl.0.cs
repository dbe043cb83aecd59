/*
 * Makes every view in the Project area render inside the area's shared layout. The ViewStartPage
 * subclass sets the layout path when Execute runs, and a separate static factory method builds new
 * instances of that page.
 */
using ASP;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

namespace ASP
{
    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)Context.ApplicationInstance);
            }
        }

        public override void Execute()
        {
            // The leading "~" resolves the path from the application root.
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using ASP;

    internal class FastObjectFactory_app_web_aqyyg3cl
    {
        /// <summary>
        /// Because this constructor is private, the factory is used only through its static method.
        /// </summary>
        private FastObjectFactory_app_web_aqyyg3cl()
        {
        }

        /// <summary>
        /// Each call builds a fresh page and returns it typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }

    }
}
#pragma warning restore 1591
