/*
 * Sets the default layout for views in the Reporting area: MVC runs this start page before each
 * view in that folder, and the Layout it assigns holds unless a view sets its own.
 */
#pragma warning disable 436,279
namespace ASP {
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws if it is of another
        /// type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
            // The leading ~ resolves the path from the application root.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 436,279
