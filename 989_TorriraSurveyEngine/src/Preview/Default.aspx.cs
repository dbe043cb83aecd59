using Evsano.API.Enums;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Debuggers;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Preview
{
	/// <summary>
	/// Defaut preview Page
	/// </summary>
	public class Default : SurveyPageInterview
	{
		protected Label Label_PreviewModeBannerMessage;
		protected Label Label_PreviewMode;
		protected Label Label_RenderTime;
		protected DebugTestMode DebugTestMode1;
		protected HiddenField TimeZoneId;

		#region Overridden Methods
		/// <summary>
		/// Redirects to the collected URL if required, or close survey
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		protected override bool RedirectOnPOST()
		{
			return false;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the Survey Mode from Page
		/// by default its to the value Production mode.
		/// </summary>
		/// <value>The survey mode from page.</value>
		public override ProjectMode PageSurveyMode
		{
			get
			{
				return ProjectMode.Preview;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Raises the <see cref="E:PreInit" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected override void OnPreInit(EventArgs e)
		{
			// Unlike the test page, this never switches to the mobile renderer or master page.
			base.OnPreInit(e);
		}

		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Label_PreviewModeBannerMessage.Text = SurveyHttpContext.Current.Project.Messages.GetMessage(GetUserLanguage(), Evsano.API.Enums.MessageCodeType.PreviewModeMessage);
			Label_PreviewMode.Text = Web.Resources.Labels.PreviewMode;
			// Posts go back to the desktop preview page so the session stays in preview.
			Form.Action = ResolveUrl("~/Preview/default.aspx");
		}

		/// <summary>
		/// Initialize Desktop device for preview mode
		/// </summary>
		public override void InitDevice()
		{
			// Forces a fixed desktop device whatever the real client is.
			RespondentContext.Current.Session.SetDevice(
				new Evsano.API.Device(Evsano.API.DeviceType.Desktop, Evsano.API.DeviceOS.Mac_OS_X ,"", Evsano.API.DeviceBrowserType.Unknown, ""));
		}
		#endregion
	}
}
