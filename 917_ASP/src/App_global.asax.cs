/*
 * Runs as an MVC view-start page, assigning the shared layout that the views it applies to render
 * inside.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP {
	public class _Page_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage {
		
		
		public _Page_Views__ViewStart_cshtml() {
		}
		
		protected global_asax ApplicationInstance {
			get {
				// The cast throws InvalidCastException if the application instance is not a
				// global_asax.
				return (global_asax)Context.ApplicationInstance;
			}
		}
		
		public override void Execute() {
			Layout = "~/Home/Views/Shared/_Layout.cshtml";
		}
	}
}
