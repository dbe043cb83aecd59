/*
 * Sets the default layout for views in the Home area. The page class derives from the MVC
 * ViewStartPage, and its Execute assigns the shared _Layout path. A factory class holds a static
 * method that returns a new instance of that page.
 */
namespace ASP
{
    #line hidden
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.MobileControls;

    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so the getter throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {


        #line 3 "..\..\Areas\Home\Views\_ViewStart.cshtml"
        // The "~" makes the path application-relative. Views started after this page keep this
        // layout unless they assign their own Layout.
        this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden
        
        }
    }
}
namespace __ASP
{
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.MobileControls;

    internal class FastObjectFactory_app_web_igbfxey1
    {
        /// <summary>
        /// The private constructor blocks instantiation, so the class is used only through its
        /// static members.
        /// </summary>
        private FastObjectFactory_app_web_igbfxey1()
        {
        }
            /// <summary>
            /// Each call builds a fresh page object. No instance is cached or shared.
            /// </summary>
            private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
            {
                return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
            }
    }
}
