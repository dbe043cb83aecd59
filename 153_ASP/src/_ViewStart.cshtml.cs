/*
 * Sets the default layout for views in the Diagnostics area, so those views render inside one
 * shared page shell without naming it themselves.
 */
namespace ASP {
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {

#line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
            // A view can still replace this by assigning its own Layout.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";


#line default
#line hidden
        }
    }
}
