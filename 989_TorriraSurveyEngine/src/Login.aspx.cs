using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Resources;

namespace Torrira.SurveyEngine
{
	/// <summary>
	/// Login page of a survey (~/Login.aspx; the mobile login derives from it): where
	/// SELoginProvider sends a respondent whose survey asks for a password or a PIN. It shows the PIN
	/// and password fields, the error after a failed try (the "lf" parameter), and sends the entries
	/// back to the survey with the survey token it was given ("st", PIN "p", password "w"); the
	/// survey checks them.
	/// </summary>
	public class Login : LocalizablePage
	{
		protected Label Title_SurveyAccess;
		protected Label Label_EnterPin;
		protected TextBox PinTextBox;
		protected Panel Panel_Pin;
		protected Label Label_Password;
		protected TextBox PasswordTextBox;
		protected Panel Panel_Password;
		protected Label Label_ErrorMessage;
		protected PlaceHolder MetaPlaceHolder;
		protected HtmlForm form1;
		protected Button LoginButton;

		public string SocialMediaTitle { get { return SERequest.SocialMediaTitle; } }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (LoginButton != null)
			{
				LoginButton.Click += LoginButton_Click;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Title_SurveyAccess.Text = Labels.SurveyAccess;
			Label_EnterPin.Text = Labels.EnterPIN;
			Label_Password.Text = Labels.Password;
			Label_ErrorMessage.Text = ErrorMessages.InvalidRespondentPin;
			Label_ErrorMessage.Visible = SERequest.AuthentificationFailed;
		}

		protected void LoginButton_Click(object sender, EventArgs e)
		{
			string url = string.Format("{0}?{1}={2}&{3}={4}&{5}={6}",
				ResolveUrl("~/Default.aspx"),
				SurveyEngineRequest.Query.Parameters.SurveyToken, HttpUtility.UrlEncode(Request[SurveyEngineRequest.Query.Parameters.SurveyToken] ?? string.Empty),
				SurveyEngineRequest.Query.Parameters.RespondentPIN, HttpUtility.UrlEncode(PinTextBox.Text ?? string.Empty),
				SurveyEngineRequest.Query.Parameters.SurveyPassword, HttpUtility.UrlEncode(PasswordTextBox.Text ?? string.Empty));
			Response.Redirect(url, false);
			Context.ApplicationInstance.CompleteRequest();
		}
	}
}
