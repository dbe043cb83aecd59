using Evsano.API.Enums;
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Debuggers;
using Torrira.SurveyEngine.BLL;

namespace Torrira.SurveyEngine.Test
{
	/// <summary>
	/// Defaut test Page
	/// </summary>
	public class Default : SurveyPageInterview
	{
		protected Label Label_PreviewModeBannerMessage;
		protected Label Label_TestMode;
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
				return ProjectMode.Test;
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
		/// Raises the <see cref="E:PreInit" /> event.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			// The mobile renderer and master page must be set in PreInit, because the master page
			// can no longer change after that.
			if (MobileSurveyPageInterview.IsMobileSupported || SERequest.IsMobileModeEnforced)
			{
				UseMobilePageRenderer = true;
				MasterPageFile = "~/MobileTemplate.Master";
			}
		}

		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Label_TestMode.Text = Web.Resources.Labels.TestMode;
			Label_PreviewModeBannerMessage.Text = SurveyHttpContext.Current.Project.Messages.GetMessage(GetUserLanguage(), Evsano.API.Enums.MessageCodeType.PreviewModeMessage);
			// Posts go back to the test page, so the respondent stays in test mode after
			// submitting.
			Form.Action = "../Test/default.aspx";
		}

		/// <summary>
		/// Initialize Desktop device for test mode
		/// </summary>
		public override void InitDevice()
		{
			//Don't do anything because the device is explicitly set in test mode.
		}

		#endregion
	}
}
