/*
 * Sets the layout that views under the Project area render inside, and adds a private static
 * factory method that builds a new instance of this view-start page.
 */
namespace ASP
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
    using System.Web.WebPages;
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// "~" resolves to the application root, and a view that assigns its own Layout after this runs
// overrides it.
Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_oqymnftw
    {
        private FastObjectFactory_app_web_oqymnftw()
        {
        }
        /// <summary>
        /// Returns a new page on each call; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
