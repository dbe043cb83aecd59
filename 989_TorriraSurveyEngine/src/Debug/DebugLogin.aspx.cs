using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	///     DebugLogin page allows user to DebugMode
	/// </summary>
	public class DebugLogin : DebugPage
	{
		protected TextBox TextBoxLogin;
		protected Button ButtonLogin;

		/// <summary>
		///     Gets a value indicating whether [validate debug authentification].
		/// </summary>
		/// <value><c>true</c> if [validate debug authentification]; otherwise, <c>false</c>.</value>
		protected override bool ValidateDebugAuthentification
		{
			get
			{
				// Returns false so the login page can be reached before the debug user is
				// authenticated.
				return false;
			}
		}
		#region Events
		/// <summary>
		/// Handles the Click event of the ButtonLogin control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void ButtonLogin_Click(object sender, EventArgs e)
		{
			// After more than five attempts the response ends before the password is checked.
			if (SecurityLoginAttempt > 5)
				Response.End();

			// Counted before the check, so a successful login also counts as an attempt.
			IncreaseLoginAttempt();
			if (TextBoxLogin.Text == SurveyEngineDebugPassword)
			{
				IsDebugUser = true;
				Server.Transfer("Debug.aspx");
			}
			else
			{
				TextBoxLogin.Text = "";
				// The warning is logged once, when the count reaches exactly five.
				if (SecurityLoginAttempt == 5)
				{
					//Register to warning log...
					Diagnostic.Logger.Warning("User fail to authenticate to debug session more than 5 times. IP : {0}", Request.UserHostAddress);
				}
			}
		}
		#endregion
	}
}
