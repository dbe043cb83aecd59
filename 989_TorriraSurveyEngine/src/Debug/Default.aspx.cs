using Evsano.API.Enums;
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Debuggers;
using Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls;
using Torrira.SurveyEngine.Debuggers.FlowDebuggerControls;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Defaut debug Page
	/// </summary>
	public class Default : SurveyPageInterview
	{
		protected Label Label_PreviewModeBannerMessage;
		protected Label Label_RenderTime;
		protected DebugTestMode DebugTestMode1;
		protected FlowDebugger FlowDebugger;
		protected AnswersDebugger AnswerDebugger;
		protected LogOutputDebugger LogOutputDebugger;

		/// <summary>
		/// Set when the page object is built, so the render time covers most of the page lifecycle.
		/// </summary>
		DateTime startTime = DateTime.Now;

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
		/// Raises the <see cref="E:PreRender" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Render time is shown only when debugging is enabled in configuration.
			if (System.Web.HttpContext.Current.IsDebuggingEnabled)
			{
				Label_RenderTime.Visible = true;
				// For example 1.2345 seconds shows as "1.235sec"; the format has no leading zero,
				// so anything under one second shows as ".xyzsec".
				Label_RenderTime.Text = (DateTime.Now - startTime).TotalSeconds.ToString("####.###") + "sec";
			}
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
				// The debug default page reports Preview mode; Normal overrides it with Debug.
				return ProjectMode.Preview;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Label_PreviewModeBannerMessage.Text = SurveyHttpContext.Current.Project.Messages.GetMessage(GetUserLanguage(), Evsano.API.Enums.MessageCodeType.PreviewModeMessage);
			// Posts go back to the debug page so the session stays in debug mode.
			Form.Action = ResolveUrl("~/Debug/default.aspx");
		}
		/// <summary>
		/// Initialize Desktop device for Debug mode
		/// </summary>
		public override void InitDevice()
		{
			// Forces a fixed desktop device whatever the real client is.
			RespondentContext.Current.Session.SetDevice(
				new Evsano.API.Device(Evsano.API.DeviceType.Desktop, Evsano.API.DeviceOS.Mac_OS_X, "", Evsano.API.DeviceBrowserType.Unknown, ""));
		}
		#endregion
	}
}
