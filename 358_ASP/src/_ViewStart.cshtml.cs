/*
 * Sets a default layout path for MVC views rendered under this view-start page, and exposes the
 * running application object as its typed global_asax instance.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.WebPages.Html;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace ASP
{
    using System.Resources;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;

    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// This runs before the view's own code, so a view can still override the Layout set here.
        /// </summary>
        public override void Execute()
        {
            
            #line 1 "Views\_ViewStart.cshtml"
 
    // The tilde resolves from the application root, so the layout file must exist at
    // Home/Views/Shared. Views that don't set their own Layout break if it moves.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
