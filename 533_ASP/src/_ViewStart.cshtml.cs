/*
 * Assigns the shared layout page for every view under the Panel area's Views folder. MVC runs this
 * start page's Execute before each view there, and the Layout it sets becomes that view's default
 * wrapper unless the view assigns its own.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.SessionState;
    using System.Web.Instrumentation;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }

        /// <summary>
        /// Casts the running application object to global_asax, so the cast throws
        /// InvalidCastException if the application instance is some other type.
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
            
            #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
	// The leading "~" resolves from the application root, so this path works no matter which
	// nested folder the view sits in.
	Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
