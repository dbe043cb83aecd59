/*
 * Runs before each view in the Messaging area and assigns the layout those views render inside.
 */
namespace ASP {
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
    using System.Web.WebPages.Html;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casting the current application object to global_asax throws InvalidCastException if it
        /// is any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

#line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
// The path points into the Settings area, so Messaging views use that layout unless a view sets
// its own Layout.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
