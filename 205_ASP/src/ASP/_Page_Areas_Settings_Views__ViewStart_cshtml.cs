/*
 * Sets the shared layout for views in the Settings area by assigning Layout when the view-start
 * page runs.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
			/// <summary>
			/// The explicit cast throws if the application instance is not a global_asax.
			/// </summary>
			protected global_asax ApplicationInstance
			{
				get
				{
					return ((global_asax)(Context.ApplicationInstance));
				}
			}
        
        public override void Execute() {
            
        #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
            // The leading ~ resolves the path from the application root.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
