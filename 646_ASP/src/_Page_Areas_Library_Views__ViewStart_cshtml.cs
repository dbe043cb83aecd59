/*
 * Assigns one shared layout to the Library area's views, since this start page runs before each
 * view in that folder.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws if the application object is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
