/*
 * Sets the default layout through an MVC view-start page, which runs before the views it governs
 * and passes its Layout on to them as their default. A factory class alongside offers a method
 * that builds a new instance of that page.
 */
namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so it throws
        /// InvalidCastException if that object is of another type.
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
            
            // Points into the Settings area's shared folder rather than this page's own area.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP
{
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;

    internal class FastObjectFactory_app_web_r3cvrtjw
    {
        private FastObjectFactory_app_web_r3cvrtjw()
        {
        }
        /// <summary>
        /// Each call returns a new page, so no state is shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
