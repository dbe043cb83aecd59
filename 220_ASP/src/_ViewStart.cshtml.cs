/*
 * Sets the shared layout for views that run this view-start page, and provides a parameterless
 * factory method that builds the page. Running the page assigns a fixed layout path.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;

    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; an application of any
        /// other type makes the cast throw.
        /// </summary>
        protected global::global_asax ApplicationInstance
        {
            get
            {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Only sets Layout; a view can still assign its own layout afterwards.
        /// </summary>
        public override void Execute()
        {
    Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    using WebMatrix.Data;
    using WebMatrix.WebData;
    using WebGrease;

    
    internal class FastObjectFactory_app_web_1mbgjf31
    {
        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_1mbgjf31()
        {
        }

        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
