/*
 * Sets the default layout for views in the Panel area and provides a static method that builds the
 * page doing so. ASP.NET MVC runs a ViewStartPage's Execute before the views it applies to, so the
 * layout set here applies unless a view sets its own.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Configuration;
    using global_asax = global::ASP.global_asax;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The leading "~" resolves against the application root, not this folder.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_de2zbjhy {
        /// <summary>
        /// With only a private constructor, the class can't be instantiated from outside and exists
        /// just for its static method.
        /// </summary>
        private FastObjectFactory_app_web_de2zbjhy() {
        }
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
