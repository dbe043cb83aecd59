/*
 * Sets the default layout for views in the Library area, since MVC runs a view start page before
 * the views in its folder.
 */
namespace ASP {
	#line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
	
	#line default
	#line hidden
	/// <summary>
	/// _Page_Areas_Library_Views__ViewStart_cshtml
	/// </summary>
	public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
		
		#line default
		#line hidden
		
		/// <summary>
		/// ApplicationInstance
		/// </summary>
		protected global_asax ApplicationInstance {
			get {
				// A direct cast, so this throws if the running application is not a global_asax.
				return ((global_asax)(this.Context.ApplicationInstance));
			}
		}
		
		/// <summary>
		/// Execute
		/// </summary>
		public override void Execute() {
			
			#line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
			
	// A view can still replace this by setting its own Layout.
	Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
		}
	}
}
