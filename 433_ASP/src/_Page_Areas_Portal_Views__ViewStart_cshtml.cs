/*
 * Makes Portal area views render inside the site-wide shared layout by setting Layout when the
 * view-start page executes.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

 
    // The tilde path resolves from the application root, not from the Portal area's Views folder.
    Layout = "~/Views/Shared/_Layout.cshtml"; 

        }
    }
}
