/*
 * Runs before each view in the Diagnostics area's views folder renders and sets the shared layout
 * those views use.
 */
namespace ASP
{
    #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"

#line default
#line hidden

    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            

#line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    // Views can still override this by setting Layout themselves.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
