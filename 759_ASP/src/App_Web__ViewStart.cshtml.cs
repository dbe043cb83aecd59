/*
 * Gives every Razor view in the Diagnostics area a default layout page; MVC runs this start page
 * before each such view, so a view keeps the layout unless it sets its own.
 */
namespace ASP {
    using System.Resources;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        /// <summary>
        /// Casts the current request's application object to global_asax; a different application
        /// type makes the cast throw.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            // The leading "~" resolves from the application root.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
