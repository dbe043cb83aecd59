/*
 * Adds a button for each questionnaire shortcut and themes it per page. Page_Load creates the
 * buttons with ids built from the shortcut ids. LoadTheme later finds them by the same ids to set
 * a translated label and visibility, and a click displays the page for that shortcut id through
 * the hosting SurveyPageInterview.
 */
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;
using System;
using System.Linq;
using System.Web.UI.WebControls;
using Evsano.API.Entities;
using Evsano.API;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyShortcuts : SurveyBaseControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            foreach (IShortcut shortcut in RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetShorcuts())
            {
                var shortcutButton = new Button();

                // LoadTheme rebuilds this id, e.g. Shortcut7 for shortcut 7, for FindControl, so
                // both places must build it the same way.
                string shortcutId = $"Shortcut{shortcut.Id}";
                shortcutButton.ID = shortcutId;
                shortcutButton.Text = shortcutId; // Until we set it on the Skin Changing, we need to display it so that those elements can be found
                shortcutButton.CommandArgument = shortcut.Id.ToString();

                shortcutButton.Click += Shortcut_Button_Click;
                shortcutButton.CssClass = "surveyShortcuts";

                // With UseSubmitBehavior off, the button posts back through the ASP.NET postback
                // script rather than as a form submit button.
                shortcutButton.UseSubmitBehavior = false;
                ShortcutContainer.Controls.Add(shortcutButton);
            }
        }

        protected override void LoadTheme()
        {
            // Shortcuts show only when the sequence block of the current page has DisplayShortcuts
            // set.
            bool displayShortcut = pageDefinition != null && RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceBlock(pageDefinition.BlockId).DisplayShortcuts;

            foreach (IShortcut shortcut in RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetShorcuts())
            {
                // The label language falls back from the page language to the project language to
                // the first text. A shortcut with no texts keeps its id label and stays visible.
                IShortcutButtonText buttonText = shortcut.ButtonTexts.FirstOrDefault(l => l.Language == pageDefinition.Language);

                if (buttonText == null)
                {
                    buttonText = shortcut.ButtonTexts.FirstOrDefault(l => l.Language == RespondentContext.Current.Project.Settings.Language);
                    if (buttonText == null)
                    {
                        buttonText = shortcut.ButtonTexts.FirstOrDefault();
                    }
                }

                if (buttonText != null)
                {
                    var shortcutButton = (Button)ShortcutContainer.FindControl($"Shortcut{shortcut.Id}");
                    shortcutButton.Text = buttonText.Text;
                    shortcutButton.Visible = displayShortcut;
                }
            }

            // The text alignment is the location name with Top and Bottom removed and lowercased,
            // so a value named TopLeft would give left.
            string shortcutsPosition = pageDefinition.Theme.SurveyShorcutsLocation.ToString().Replace("Top", string.Empty).Replace("Bottom", string.Empty).ToLowerInvariant();
            ShortcutContainer.Style.Add(System.Web.UI.HtmlTextWriterStyle.TextAlign, shortcutsPosition);
        }

        public void Shortcut_Button_Click(object sender, EventArgs e)
        {
            int shortcutId;

            // A non-numeric command argument is ignored.
            if (int.TryParse(((Button)sender).CommandArgument, out shortcutId))
            {
                (Page as SurveyPageInterview).DisplayPage(shortcutId);
            }
        }
    }
}
