/*
 * Runs before Razor views under the Survey area's Views folder and gives them that area's shared
 * layout, which a single view may still replace.
 */
namespace ASP {
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;

	[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
	public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

		public _Page_Areas_Survey_Views__ViewStart_cshtml() {
		}

		protected global_asax ApplicationInstance {
			get {
				// The cast throws if the running application object is not a global_asax.
				return ((global_asax)(Context.ApplicationInstance));
			}
		}

		public override void Execute() {
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
		}
	}
}
