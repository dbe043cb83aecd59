/*
 * Gathers everything the progress bar editor shows from a theme and a language. Five property sets
 * describe the bar, its container, its side container, its background and the filled bar. The
 * label text and the background image path are resolved for the language. The label and percentage
 * flags and the bar location are copied straight from the theme.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using static A4Survey.Helpers.LookAndFeelHelpers;

namespace A4Survey.Models
{
    public class ProgressBarEditorModel
    {
        public ProgressBarEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.ProgressBar);
            ContainerProperties = manager.GetThemeProperties(ThemeElementType.ProgressBarContainer);
            SideContainerProperties = manager.GetThemeProperties(ThemeElementType.ProgressBarSideContainer);
            BackgroundProperties = manager.GetThemeProperties(ThemeElementType.ProgressBarBackground);
            BarProperties = manager.GetThemeProperties(ThemeElementType.ProgressBarBar);
            // Both text lookups in this constructor pass an extra true argument that the other
            // editor models do not use.
            LabelText = GetTranslatableText(theme, ThemeDefaultTextItem.Progress, language, true);
            ShowLabel = theme.ProgressBarShowLabel;
            ShowPercentage = theme.ProgressBarShowPercentage;
            var bgPaddingSide = BackgroundProperties.GetPropertyValue("paddingSideValue", "inherit");
            BackgroundUrl = GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.ProgressBackgroundImage, language, true);
            // The background colour comes from the background element, and the two bar colours
            // come from the bar element, each with "inherit" as the fallback.
            BackgroundColor = BackgroundProperties.GetPropertyValue("background-color", "inherit");
            ProgressBarColor = BarProperties.GetPropertyValue("background-color", "inherit");
            ProgressBarGradientColor = BarProperties.GetPropertyValue("background-gradient-color", "inherit");
            // The start and end question values are read from the main progress bar properties.
            // They fall back to an empty string rather than "inherit".
            StartQuestion = Properties.GetPropertyValue("START_QUESTION", string.Empty);
            EndQuestion = Properties.GetPropertyValue("END_QUESTION", string.Empty);
            // Stores the enum's numeric value, so a location whose underlying value is 2 gives 2.
            ProgressBarDropDownList = (int)theme.ProgressBarLocation;
        }

        public ThemeProperties BackgroundProperties { get; set; }
        public ThemeProperties BarProperties { get; set; }
        public ThemeProperties ContainerProperties { get; set; }
        public ThemeProperties SideContainerProperties { get; set; }
        public ThemeProperties Properties { get; set; }
        public string LabelText { get; set; }
        public bool ShowLabel { get; set; }
        public bool ShowPercentage { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundUrl { get; set; }
        public string ProgressBarColor { get; set; }
        public string ProgressBarGradientColor { get; set; }
        public string StartQuestion { get; set; }
        public string EndQuestion { get; set; }
        public int ProgressBarDropDownList { get; set; }
    }
}
