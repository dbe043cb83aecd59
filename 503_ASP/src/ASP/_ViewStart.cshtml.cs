/*
 * Sets the layout for views in the Admin area: running Execute assigns the admin shared layout
 * path, so views started under it render inside that page. ApplicationInstance returns the current
 * request's application object typed as global_asax.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden

        #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
        protected global_asax ApplicationInstance
        
        #line default
        #line hidden
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
            // The leading tilde resolves from the application root.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
