/*
 * Builds the view data for editing one survey navigation or clear button in a theme. The
 * constructor creates a ThemeManager over the theme and reads the style properties for the
 * requested element type. A switch on that type then picks which default text items supply the
 * caption, tooltip and image paths for the given language. The chosen ThemeButtonType becomes two
 * display strings, so that only one of the plain button or the image variant is shown. All members
 * are plain settable properties that the constructor fills once.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
	public class ButtonEditorModel
	{
        /// <summary>
        /// type selects the button. navigation is optional, and when it is null
        /// NavigationProperties stays null. A type that the switch does not handle keeps the
        /// starting values set below.
        /// </summary>
        public ButtonEditorModel(ITheme theme, ThemeElementType type, ThemeElementType? navigation, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(type);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");

            if (navigation.HasValue)
            {
                NavigationProperties = manager.GetThemeProperties(navigation.Value);
            }

            // These starting values survive only for an unhandled type. The two text items stay at
            // the enum's zero value and the button type stays Image, so such a button shows its
            // image view while every image selector stays null.
            ThemeDefaultTextItem hoverBaseItem = default(ThemeDefaultTextItem);
            ThemeDefaultTextItem baseItem = default(ThemeDefaultTextItem);
            ThemeButtonType buttonType = ThemeButtonType.Image;

            switch (type)
            {
                case ThemeElementType.BackButton:
                    hoverBaseItem = ThemeDefaultTextItem.BackTooltip;
                    baseItem = ThemeDefaultTextItem.BackButton;
                    // A null type in the theme falls back to Button. The Next, Quit, Clear and
                    // Terminate cases below use the same rule.
                    buttonType = theme.BackButtonType == null ? ThemeButtonType.Button : (ThemeButtonType)theme.BackButtonType;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.BackButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.BackButtonHoverImage, language);
                    break;
                case ThemeElementType.NextButton:
                    // Only this case sets IsNextButton and the four Submit properties. For every
                    // other type they remain false or null, so a view must check IsNextButton
                    // before using them.
                    IsNextButton = true;
                    hoverBaseItem = ThemeDefaultTextItem.NextTooltip;
                    baseItem = ThemeDefaultTextItem.NextButton;
                    buttonType = theme.NextButtonType == null ? ThemeButtonType.Button : (ThemeButtonType)theme.NextButtonType;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.NextButtonImage, language);
                    SubmitImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.SubmitButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.NextButtonHoverImage, language);
                    SubmitHoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.SubmitButtonHoverImage, language);
                    SubmitButtonCaptionText = GetTranslatableText(theme, ThemeDefaultTextItem.SubmitButton, language);
                    SubmitButtonTooltipText = GetTranslatableText(theme, ThemeDefaultTextItem.SubmitTooltip, language);
                    break;
                case ThemeElementType.QuitButton:
                    hoverBaseItem = ThemeDefaultTextItem.QuitTooltip;
                    baseItem = ThemeDefaultTextItem.QuitButton;
                    buttonType = theme.QuitButtonType == null ? ThemeButtonType.Button : (ThemeButtonType)theme.QuitButtonType;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.QuitButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.QuitButtonHoverImage, language);
                    break;
                case ThemeElementType.ClearButton:
                    hoverBaseItem = ThemeDefaultTextItem.ClearTooltip;
                    baseItem = ThemeDefaultTextItem.ClearButton;
                    buttonType = theme.ClearButtonType == null ? ThemeButtonType.Button : (ThemeButtonType)theme.ClearButtonType;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.ClearButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.ClearButtonImage, language);
                    break;             
                case ThemeElementType.TerminateButton:
                    hoverBaseItem = ThemeDefaultTextItem.TerminateTooltip;
                    baseItem = ThemeDefaultTextItem.TerminateButton;
                    buttonType = theme.TerminateButtonType == null ? ThemeButtonType.Button : (ThemeButtonType)theme.TerminateButtonType;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.TerminateButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.TerminateButtonImage, language);
                    break;
                case ThemeElementType.QuestionClearButton:
                    hoverBaseItem = ThemeDefaultTextItem.QuestionClearTooltip;
                    baseItem = ThemeDefaultTextItem.QuestionClearButton;
                    // Unlike the other cases, this value is taken straight from the theme, with no
                    // null fallback.
                    buttonType = theme.QuestionClearButton;
                    DefaultImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.QuestionClearButtonImage, language);
                    HoverImageSelector = GetTranslatableText(theme, ThemeDefaultTextItem.QuestionClearButtonHoverImage, language);
                    break;
            }

            this.ButtonType = buttonType;
            // Button gives ButtonDisplay "block" and ImageDisplay "none", and Image gives the
            // reverse. Any other ThemeButtonType value makes both "none".
            this.ButtonDisplay = buttonType.Equals(ThemeButtonType.Button) ? "block" : "none";
            this.ImageDisplay = buttonType.Equals(ThemeButtonType.Image) ? "block" : "none";
            // These lookups run after the switch because baseItem and hoverBaseItem are known only
            // once a case has been chosen.
            ButtonCaptionText = GetTranslatableText(theme, baseItem, language);
            ButtonTooltipText = GetTranslatableText(theme, hoverBaseItem, language);
            // The suffix is appended to the enum name, so NextButton yields "NextButtonHover".
            ImageHoverContainerDataItem = type.ToString() + "Hover";
        }

        public ThemeProperties Properties { get; set; }
        /// <summary>
        /// Null unless a navigation element type was passed to the constructor.
        /// </summary>
        public ThemeProperties NavigationProperties { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// Caption text resolved for the language given to the constructor. It does not follow
        /// later language changes.
        /// </summary>
        public string ButtonCaptionText { get; set; }
        public string ButtonTooltipText { get; set; }
        public ThemeButtonType ButtonType { get; set; }
        public string ButtonDisplay { get; set; }
        public string ImageDisplay { get; set; }
        public string ImageHoverContainerDataItem { get; set; }
        public bool IsNextButton { get; set; }
        public string DefaultImageSelector { get; set; }
        public string HoverImageSelector { get; set; }
        public string SubmitImageSelector { get; set; }
        public string SubmitHoverImageSelector { get; set; }
        public string SubmitButtonCaptionText { get; set; }
        public string SubmitButtonTooltipText { get; set; }
    }
}
