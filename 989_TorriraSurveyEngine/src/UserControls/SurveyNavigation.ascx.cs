/*
 * Builds the back, next and quit buttons of one navigation bar from the page theme. Each button
 * exists as both a text button and an image button inside a container. LoadTheme picks one control
 * per button and shows it only when the theme's display position is Both or matches this bar's
 * ControlPosition. ChangeButtonsStates then adjusts the chosen controls for the first page, the
 * last page and the back-jump rules, and clicks are forwarded to the hosting SurveyPageInterview.
 */
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Web;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyNavigation : SurveyBaseControl
    {
        public ThemeElementDisplayPosition ControlPosition { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The bar class gets the position's enum name appended, so each position can be styled
            // separately.
            NavigationBar.Attributes.Add("class", $"navigationBar navigationBar{ControlPosition.ToString()}");
        }

        protected override void LoadTheme()
        {
            IProject project = RespondentContext.Current.Project;
            ITheme theme = pageDefinition.Theme;

            // Each DisplayButton call returns whichever control it made visible, and
            // ChangeButtonsStates then adjusts those chosen controls.
            ChangeButtonsStates(
                DisplayButton(project, ThemeElementType.BackButton, theme.BackButton, theme.BackButtonDisplayPosition, Back_Button, Back_ImageButton, Back_Button_Container, ThemeDefaultTextItem.BackButton, ThemeDefaultTextItem.BackTooltip, ThemeDefaultTextItem.BackButtonImage),
                DisplayButton(project, ThemeElementType.NextButton, theme.NextButton, theme.NextButtonDisplayPosition, Next_Button, Next_ImageButton, Next_Button_Container, ThemeDefaultTextItem.NextButton, ThemeDefaultTextItem.NextTooltip, ThemeDefaultTextItem.NextButtonImage),
                DisplayButton(project, ThemeElementType.QuitButton, theme.QuitButton, theme.QuitButtonDisplayPosition, Quit_Button, Quit_ImageButton, Quit_Button_Container, ThemeDefaultTextItem.QuitButton, ThemeDefaultTextItem.QuitTooltip, ThemeDefaultTextItem.QuitButtonImage)
            );
        }

        private WebControl DisplayButton(IProject project, ThemeElementType elementType, ThemeButtonType buttonType, ThemeElementDisplayPosition displayPosition, Button button, ImageButton imageButton, HtmlGenericControl buttonContainer, ThemeDefaultTextItem text, ThemeDefaultTextItem tooltip, ThemeDefaultTextItem image)
        {
            // The float style comes from the theme properties for this element type, defaulting to
            // center when none is set.
            string position = new ThemeProperties(pageDefinition.Theme, elementType).GetPropertyValue("float", "center");
            string buttonText = GetTranslatableText(text);
            string buttonTooltip = GetTranslatableText(tooltip);
            string buttonImage = GetTranslatableText(image, false);
            // A button shows on this bar only when its theme position is Both or equals
            // ControlPosition; otherwise its container and both controls are hidden.
            bool displayControl = displayPosition == ThemeElementDisplayPosition.Both || displayPosition == ControlPosition;

            buttonContainer.Visible = displayControl;

            // The image button is used only for image-type buttons with a non-blank image URL; an
            // image type without an image falls back to the text button.
            if (buttonType == ThemeButtonType.Image && !string.IsNullOrWhiteSpace(buttonImage))
            {
                button.Visible = false;

                imageButton.Visible = displayControl;
                imageButton.ImageUrl = buttonImage;
                imageButton.AlternateText = buttonText;
                imageButton.ToolTip = buttonTooltip;
                imageButton.Style.Add("float", position);

                return imageButton;
            }
            else
            {
                imageButton.Visible = false;

                button.Visible = displayControl;
                button.Text = buttonText;
                button.ToolTip = buttonTooltip;
                button.Style.Add("float", position);

                return button;
            }
        }

        private void ChangeButtonsStates(WebControl backButton, WebControl nextButton, WebControl quitButton)
        {
            // Pressing Enter in the form triggers whichever next control was chosen, text or
            // image.
            Page.Form.DefaultButton = nextButton.UniqueID;
            RespondentContext context = RespondentContext.Current;

            // The page definition from the session info provider takes precedence over this
            // control's own.
            PageDefinition localPageDefinition = context.SessionInfoProviderCurrentPageDefinition ?? pageDefinition;

            if (localPageDefinition != null)
            {
                // On the first page back is hidden; on the last page next becomes a submit button
                // and quit is hidden. A page that is both first and last gets only the first-page
                // treatment.
                if (localPageDefinition.IsFirstPage)
                {
                    // First page, no back button
                    backButton.Visible = false;
                }
                //If this is the last page, there is no need to display the quit button
                else if (localPageDefinition.IsLastPage)
                {
                    if (nextButton is Button)
                    {
                        (nextButton as Button).Text = GetTranslatableText(ThemeDefaultTextItem.SubmitButton);
                        (nextButton as Button).ToolTip = GetTranslatableText(ThemeDefaultTextItem.SubmitTooltip);
                        (nextButton as Button).CssClass = "submitButton nextButton";
                    }
                    else if (nextButton is ImageButton)
                    {
                        var imgnextButton = (nextButton as ImageButton);
                        var finishImageUrl = GetTranslatableText(ThemeDefaultTextItem.SubmitButtonImage, false);
                        // A blank submit image keeps the current next image URL.
                        if (!string.IsNullOrWhiteSpace(finishImageUrl))
                        {
                            imgnextButton.ImageUrl = finishImageUrl;
                        }
                        imgnextButton.ToolTip = GetTranslatableText(ThemeDefaultTextItem.SubmitTooltip);
                        imgnextButton.CssClass = "submitButton nextButton";
                    }
                    quitButton.Visible = false;
                }
            }

            // Back is also hidden when the project forbids backward jumps, or when any question on
            // the page that is not skipped has HideBackButton set, e.g. one such question among
            // five.
            if (context.Project != null && !context.Project.Settings.AllowBackwardJumps || localPageDefinition.Questions.Any(pageQuestion => !pageQuestion.IsSkipped && pageQuestion.Question.HideBackButton))
            {
                /* Back button is hidden */
                backButton.Visible = false;
            }
        }

        /// <summary>
        /// Each click handler casts Page to SurveyPageInterview, so these buttons work only on that
        /// page type.
        /// </summary>
        protected void Back_Button_Click(object sender, EventArgs e)
        {
            (Page as SurveyPageInterview).DisplayPreviousPage();
        }

        protected void Next_Button_Click(object sender, EventArgs e)
        {
            (Page as SurveyPageInterview).DisplayNextPage();
        }

        protected void Quit_Button_Click(object sender, EventArgs e)
        {
            (Page as SurveyPageInterview).QuitSurvey();
        }
    }
}
