using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	/// <summary>
	/// Class SurveyShortcuts.
	/// </summary>
	/// <seealso cref="System.Web.UI.UserControl" />
	public class SurveyShortcuts : SurveyBaseControl
	{
		protected HtmlGenericControl ShortcutContainer;

		#region UserControl Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Shortcut links are rebuilt on every request, postbacks included, so the Click
			// handler can be found again when the postback is processed.
			IShortcut[] shortcuts = RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetShorcuts().ToArray();
			if (shortcuts.Length > 0)
			{
				foreach (IShortcut shortcut in shortcuts)
				{
					//main container
					var li = new HtmlGenericControl("li");
					var shortcutctrl = new LinkButton();
					// The ID "Shortcut{Id}" is the key LoadTheme uses with FindControl, so both
					// formats must stay the same.
					string linkLabel = string.Format("Shortcut{0}", shortcut.Id);
					shortcutctrl.ID = linkLabel;
					// The label starts as the ID and only gets a translated text in LoadTheme.
					shortcutctrl.Text = linkLabel;
					// The shortcut id travels as the command argument and is parsed back to an int
					// on click.
					shortcutctrl.CommandArgument = shortcut.Id.ToString();
					shortcutctrl.Click += Shortcut_Button_Click;
					shortcutctrl.CssClass = "surveyShortcuts";

					li.Controls.Add(shortcutctrl);
					ShortcutContainer.Controls.Add(li);
				}
			}
			else
				ShortcutContainer.Visible = false;
		}
		#endregion

		/// <summary>
		/// Loads the theme.
		/// </summary>
		protected override void LoadTheme()
		{
			IShortcut[] shortcuts = RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetShorcuts().ToArray();

			//Find if DisplayShortcut is activated
			bool showShortcut = pageDefinition != null && RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceBlock(pageDefinition.BlockId).DisplayShortcuts;

			//Update every shortcut label and display property
			foreach (IShortcut shortcut in shortcuts)
			{
				// Text lookup order is page language, then project default language, then the
				// first text available.
				var shortcutTextInRespondentLanguage = shortcut.ButtonTexts.FirstOrDefault(l => l.Language == pageDefinition.Language);
				if (shortcutTextInRespondentLanguage == null)
				{
					shortcutTextInRespondentLanguage = shortcut.ButtonTexts.FirstOrDefault(l => l.Language == RespondentContext.Current.Project.Settings.Language);
					if (shortcutTextInRespondentLanguage == null)
						shortcutTextInRespondentLanguage = shortcut.ButtonTexts.FirstOrDefault();
				}

				// A shortcut with no button text keeps its ID as its label and its default
				// visibility.
				if (shortcutTextInRespondentLanguage != null)
				{
					var ctrl = (LinkButton)ShortcutContainer.FindControl(string.Format("Shortcut{0}", shortcut.Id));
					//Set the text
					ctrl.Text = shortcutTextInRespondentLanguage.Text;
					//Set the visibility
					ctrl.Visible = showShortcut;
				}
			}
		}
	

		/// <summary>
		/// Handles the Click event of the Shortcut_Button control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		public void Shortcut_Button_Click(object sender, EventArgs e)
		{
			// A command argument that does not parse as an int leaves the page where it is.
			int sequenceID = 0;
			//Check if it's an int
			if (int.TryParse(((LinkButton)sender).CommandArgument, out sequenceID))
			{
				//Move to page
				((SurveyPageInterview)Page).DisplayPage(sequenceID);
			}
		}
	}
}
