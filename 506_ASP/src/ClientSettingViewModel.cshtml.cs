/*
 * Renders an editor for a client setting: hidden fields carry its Id and Key through a form post,
 * followed by a dropdown that binds Value to the choices in AllowedValues.
 */
namespace ASP
{
	using System.Web.Mvc;
	using System.Web.Mvc.Html;
	using A4Survey.Areas.Admin.ViewModels;
	using A4Survey.Helpers;

	[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
	public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
	{
		public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
		{
		}

		protected global_asax ApplicationInstance {
			get {
				// The direct cast throws InvalidCastException if the running application object is
				// not global_asax.
				return ((global_asax)(Context.ApplicationInstance));
			}
		}

		public override void Execute()
		{
			Write(Html.HiddenFor(x => x.Id));

			WriteLiteral("\r\n");

			Write(Html.HiddenFor(x => x.Key));

			WriteLiteral("\r\n");

			// Model must not be null here, since AllowedValues and Key are read from it directly.
			Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));
		}
	}
}
