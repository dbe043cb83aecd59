/*
 * Sets the shared layout for views in the Settings area, and supplies a factory method that builds
 * this view-start page.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using __ASP;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP
{
	public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
	{
		public _Page_Areas_Settings_Views__ViewStart_cshtml()
		{
		}

		/// <summary>
		/// The cast throws InvalidCastException if the running application object is not a
		/// global_asax.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				return (global_asax)Context.ApplicationInstance;
			}
		}

		public override void Execute()
		{
			// The leading "~" resolves against the application root.
			Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
		}
	}
}
namespace __ASP
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Resources;

	internal class FastObjectFactory_app_web_cuazbrcg
	{
		private FastObjectFactory_app_web_cuazbrcg()
		{
		}

		/// <summary>
		/// Each call returns a new page instance.
		/// </summary>
		private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
		{
			return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
		}
	}
}
