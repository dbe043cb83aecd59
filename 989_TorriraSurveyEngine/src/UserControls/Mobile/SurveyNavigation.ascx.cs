/*
 * Builds the mobile survey navigation bar from Back, Next or Submit, and Quit link buttons.
 * LoadTheme asks CreateButtons which buttons apply at this position and on this page. It then
 * wraps them either in a jQuery Mobile navbar list or in plain button containers followed by a
 * clearing div, depending on the theme's MobileUseStandardButtons flag. CreateButton chooses
 * between an image and a text button for each one. When no button applies, the whole control is
 * hidden.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
    public class SurveyNavigation : SurveyBaseControl
    {
        protected PlaceHolder NavigationBarPlaceholder;
        /// <summary>
        /// Compared with each button's display position; a button whose position is Both appears in
        /// every instance of this control.
        /// </summary>
        public ThemeElementDisplayPosition ControlPosition { get; set; }

        protected override void LoadTheme()
        {
            var theme = pageDefinition.Theme;
            var buttons = CreateButtons(theme);

            if (buttons.Count() > 0)
            {
                var navigationBar = new HtmlGenericControl("div");
                navigationBar.Attributes.Add("class", "navigationBar navigationBarContainer");
                // In navbar mode each button sits in its own li inside a single ul, the structure
                // that the data-role navbar attribute lays out as a row.
                if (!theme.MobileUseStandardButtons)
                {
                    /* Create jQuery Mobile Navbar */
                    navigationBar.Attributes.Add("data-role", "navbar");
                    var list = new HtmlGenericControl("ul");
                    foreach (var button in buttons)
                    {
                        var listItem = new HtmlGenericControl("li");
                        listItem.Controls.Add(button);
                        list.Controls.Add(listItem);
                    }
                    navigationBar.Controls.Add(list);
                }
                else
                {
                    /* Create Standard Buttons */
                    foreach (var button in buttons)
                    {
                        var buttonContainer = new HtmlGenericControl("div");
                        buttonContainer.Attributes.Add("class", "buttonContainer");
                        buttonContainer.Controls.Add(button);
                        navigationBar.Controls.Add(buttonContainer);
                    }
                    // The clearing div comes after the button containers, whose buttons are
                    // floated through inline styles in standard mode.
                    var clearDiv = new HtmlGenericControl("div");
                    clearDiv.Attributes.Add("class", "clear");
                    navigationBar.Controls.Add(clearDiv);
                }
                this.NavigationBarPlaceholder.Controls.Add(navigationBar);
            }
            else
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// Returns the buttons in display order: Back, Next or Submit, then Quit. Each is added
        /// only when its theme position matches this control and the page rules allow it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Control> CreateButtons(ITheme theme)
        {
            var result = new System.Collections.Generic.List<Control>();
       
            /* check whether the Back button should display */
            var project = RespondentContext.Current.Project;
            // The session's current page definition takes priority; the control's own
            // pageDefinition is used only when that is null.
            var currentPageDefintion = RespondentContext.Current.SessionInfoProviderCurrentPageDefinition ?? pageDefinition;
            // Without a project, backward jumps count as disallowed, so no Back button is
            // produced.
            var backwardJumpAllowed = project != null ? project.Settings.AllowBackwardJumps : false;

            if (DisplayButton(theme.BackButtonDisplayPosition) && !currentPageDefintion.IsFirstPage && backwardJumpAllowed)
            {
                // A single question on the page that is not skipped and has HideBackButton set
                // removes the Back button; skipped questions are ignored.
                bool anyHideBackButtonQuestions = currentPageDefintion.Questions.Any(pageQuestion => !pageQuestion.IsSkipped && pageQuestion.Question.HideBackButton);
                if (!anyHideBackButtonQuestions)
                {
                    result.Add(CreateButton(theme, ThemeElementType.BackButton, theme.BackButton,
                        "Back_Button", "backButton", ThemeDefaultTextItem.BackButton, ThemeDefaultTextItem.BackButtonImage));
                }
            }
            if (DisplayButton(theme.NextButtonDisplayPosition))
            {
                var text = ThemeDefaultTextItem.NextButton;
                var image = ThemeDefaultTextItem.NextButtonImage;
                var cssClass = "nextButton";
                // On the last page the Next button keeps its ID and position but takes the submit
                // text and image and gets the classes "nextButton submitButton".
                if (currentPageDefintion.IsLastPage)
                {
                    text = ThemeDefaultTextItem.SubmitButton;
                    image = ThemeDefaultTextItem.SubmitButtonImage;
                    cssClass = cssClass + " submitButton";
                }
                result.Add(CreateButton(theme, ThemeElementType.NextButton, theme.NextButton,
                    "Next_Button", cssClass, text, image));
            }
            // Quit is never offered on the last page.
            if (!currentPageDefintion.IsLastPage && DisplayButton(theme.QuitButtonDisplayPosition))
            {
                result.Add(CreateButton(theme, ThemeElementType.QuitButton, theme.QuitButton,
                    "Quit_Button", "quitButton", ThemeDefaultTextItem.QuitButton, ThemeDefaultTextItem.QuitButtonImage));
            }
            return result;
        }

        private bool DisplayButton(ThemeElementDisplayPosition buttonPosition)
        {
            return buttonPosition == ThemeElementDisplayPosition.Both || buttonPosition == ControlPosition;
        }

        private string GetFloatPropertyValue(ITheme theme, ThemeElementType elementType)
        {
            var themeProperties = new ThemeProperties(theme, elementType);
            return themeProperties.GetPropertyValue("float", "center");
        }

        private Control CreateButton(ITheme theme, ThemeElementType elementType, ThemeButtonType buttonType,
            string id, string cssClass, ThemeDefaultTextItem text, ThemeDefaultTextItem image)
        {
            var button = new LinkButton() { ID = id, CssClass = cssClass };
            var imageUrl = GetTranslatableText(image, false);
            // An image is used only in standard-button mode, for an image-type button, with a
            // non-blank translated image URL; any other combination falls back to a text button.
            if (theme.MobileUseStandardButtons && buttonType == ThemeButtonType.Image && !string.IsNullOrWhiteSpace(imageUrl))
            {
                /* it is a graphical button, so use a standard button */
                var img = new Image() { ImageUrl = GetTranslatableText(image, false), AlternateText = GetTranslatableText(text, true) };
                button.Controls.Add(img);
                button.Style.Add("float", GetFloatPropertyValue(theme, elementType));
            }
            else
            {
                /* it is a text button, so use jqm */
                button.Text = GetTranslatableText(text, true);
                button.Attributes.Add("data-role", "button");
                // In standard mode the text button is also made inline and floated, like the image
                // buttons.
                if (theme.MobileUseStandardButtons)
                {
                    button.Attributes.Add("data-inline", "true");
                    button.Style.Add("float", GetFloatPropertyValue(theme, elementType));
                }
            }
            return button;
        }
    }
}
