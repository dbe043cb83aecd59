/*
 * Assigns a shared layout to views under the Library area and provides a static method that builds
 * that view-start page. Warning 1591, about missing XML documentation on public members, is
 * disabled here and restored at the end. The factory method returns a new page each call.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax, so an application of any other type
        /// throws InvalidCastException here.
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
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
            // The "~/" prefix resolves from the application root, so the path does not depend on
            // where the view sits; views that set Layout themselves override it.
            this.Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

namespace __ASP
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_lt1ogqwk
    {
        /// <summary>
        /// The private constructor means no factory object can be created from outside, which
        /// leaves only its static method.
        /// </summary>
        private FastObjectFactory_app_web_lt1ogqwk()
        {
        }
        
        /// <summary>
        /// The return type is object, so callers must cast the result back to the page type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}

#pragma warning restore 1591
