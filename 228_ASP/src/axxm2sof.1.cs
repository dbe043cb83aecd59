/*
 * Sets the shared layout for views under the Diagnostics area, and provides a factory method that
 * builds that start page with no arguments. The start page's Execute runs before each view it
 * applies to, so the layout it assigns becomes their default unless a view sets its own.
 */
namespace ASP
{
    #line hidden
    using System.Runtime.Versioning;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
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
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
        #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    // The leading tilde makes the path app-relative, so it resolves from the site root whatever
    // folder the rendered view sits in.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using System.Runtime.Versioning;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    


    #line default
    #line hidden
    
    internal class FastObjectFactory_app_web_s0sl5uwc {
        /// <summary>
        /// The private constructor keeps this holder from being instantiated.
        /// </summary>
        private FastObjectFactory_app_web_s0sl5uwc() {}
        /// <summary>
        /// Each call returns a new start page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
