/*
 * Sets the layout for views in the SystemNotification area by assigning the Settings area's shared
 * layout path whenever this view-start page executes.
 */
namespace ASP
{
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the running application
                // object is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
			
			#line 3 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

			
			#line default
			#line hidden
        }
    }
}
