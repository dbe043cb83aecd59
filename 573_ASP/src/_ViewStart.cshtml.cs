/*
 * Sets the default layout for views that this view-start page runs before, using the Project
 * area's shared layout file.
 */
namespace ASP {
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

            
            base.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
            
        }
    }
}
