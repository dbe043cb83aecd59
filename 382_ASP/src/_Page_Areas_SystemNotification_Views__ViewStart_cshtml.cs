/*
 * Sets the layout for views in the SystemNotification area's Views folder, which MVC runs this
 * start page ahead of, so they render inside the Settings area's shared layout.
 */
namespace ASP
{
	using System.Runtime.CompilerServices;
	using System.Web;
	using System.Web.Routing;
	using global::System.Web.WebPages;
	using global::System.Web.Mvc;
	using global::System.Web.Mvc.Ajax;
	using global::System.Web.Mvc.Html;
	using global::System.Web.Optimization;
	using global::System.Web.UI;
	
	#line 1 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
	using System.Web.Mvc;
	
	#line default
	#line hidden
	
	#line 5 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
	using Microsoft.AspNet.Identity;
	
	#line default
	#line hidden
	
	#line 6 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
	using Microsoft.AspNet.Identity.EntityFramework;
	
	#line default
	#line hidden
	
	public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
	{
		/// <summary>
		/// Casts the request's application object to global_asax, so access throws
		/// InvalidCastException if it is another type.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				return ((global_asax)(this.Context.ApplicationInstance));
			}
		}
public override void Execute()
{

	#line 3 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
   // App-relative path into another area, so these views share the Settings layout.
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
}
}
}
