/*
 * Sets the shared layout for views in the Project area and provides a factory method that builds
 * new instances of that start page. The start page runs before those views render, so the layout
 * it assigns becomes their default.
 */
using System.Security;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Async;
using System.Web.Mvc.Filters;
using System.Web.Mvc.Html;
using System.Web.Management;
using System.Web.UI;
using System.Web.Security;
using System.Web.SessionState;
using System.Configuration.Provider;
#pragma warning disable 219, 414, 649, 1591, 0169

namespace ASP
{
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
                return (global_asax)this.Context.ApplicationInstance;
            }
        }

        public override void Execute()
        {

    
    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // Views in this area use this layout unless they assign their own Layout.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP
{
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;

    internal class FastObjectFactory_app_web_epqi45pv
    {
        /// <summary>
        /// The private constructor means the class is only reached through its static member.
        /// </summary>
        private FastObjectFactory_app_web_epqi45pv() { }
        /// <summary>
        /// Each call returns a fresh page object; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }

    }
}
#pragma warning restore 1591
