using Evsano.API.Enums;
using System;
using System.Web.UI;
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
	public class Mobile : SurveyPageInterview
	{
		protected Label Label_PreviewModeBannerMessage;
		protected Label Label_PreviewMode;
		protected Label Label_RenderTime;
		protected DebugTestMode DebugTestMode1;
		protected HiddenField TimeZoneId;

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

		#region Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// Set before base.OnLoad so the base page renders with the mobile renderer.
			UseMobilePageRenderer = true;
			base.OnLoad(e);
			// Preview pages reuse the test mode banner message.
			Label_PreviewModeBannerMessage.Text = SurveyHttpContext.Current.Project.Messages.GetMessage(GetUserLanguage(), Evsano.API.Enums.MessageCodeType.PreviewModeMessage);
			Label_PreviewMode.Text = "MOBILE";
			// Posts go back to the mobile preview page so the preview stays in mobile mode.
			Form.Action = ResolveUrl("~/Preview/mobile.aspx");
		}

		/// <summary>
		/// Initialize device
		/// </summary>
		public override void InitDevice()
		{
			// Forces a phone device whatever the real client is.
			RespondentContext.Current.Session.SetDevice(
				new Evsano.API.Device(Evsano.API.DeviceType.Smartphone, Evsano.API.DeviceOS.Unknown, "", Evsano.API.DeviceBrowserType.Unknown, ""));
		}
		#endregion
	}
}
