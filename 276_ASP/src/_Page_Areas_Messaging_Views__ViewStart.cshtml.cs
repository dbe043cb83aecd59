/*
 * Sets the layout for views that run this start page to the Settings area's shared layout, and
 * provides a static method that builds a new instance of that start page.
 */
namespace ASP
{
    #line hidden

    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // Views started through this page use this layout unless they set their own.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
#line hidden

    internal class FastObjectFactory_app_web_ityro4lc
    {
        /// <summary>
        /// The private constructor stops instances of this class from being created.
        /// </summary>
        private FastObjectFactory_app_web_ityro4lc() { }

        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() { return new global::ASP._Page_Areas_Messaging_Views__ViewStart_cshtml(); }

    }
}
