/*
 * Builds the view data for one navigation bar, at the top or bottom, from a theme. For each of the
 * Back, Next, Quit, Clear and Terminate buttons it works out whether the button's container shows
 * at this position, then fills CSS display values, an image URL, label text and a tooltip that the
 * view writes out. Container visibility is computed the same way for every theme. The remaining
 * values take one of two paths: regular themes use SetButton, which reads translatable text items
 * and fills Back, Next and Quit. Module themes use SetModuleButton, which reads per-bar element
 * properties for all five buttons, and also set the bar's float and overall display. Both helpers
 * report through setter delegates, so the constructor's lambdas decide which properties each call
 * fills.
 */
using System;
using System.Linq;
using System.Web.Helpers;
using System.Web.Mvc.Html;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using A4Survey.Helpers;

namespace A4Survey.Models
{
    public class NavigationBarControlModel
    {
        #region Constructors
        /// <summary>
        /// The position is compared against each button's configured position, and for module
        /// themes it also picks the top or the bottom bar's settings.
        /// </summary>
        public NavigationBarControlModel(ITheme theme, ThemeElementDisplayPosition position, string language, bool isThumbnail = false)
        {
            // Holds the enum name, for example "Top", for the view.
            Position = position.ToString();
            // Default for regular themes. The module path overwrites it with "table" or "none".
            NavigationBarDisplay = "block";

            // Module themes can ask for a button at both positions with Both.
            // Otherwise, a button appears only at its configured position.
            bool displayBack = (theme.BackButtonVisible) && (theme.BackButtonDisplayPosition == position || theme.BackButtonDisplayPosition == ThemeElementDisplayPosition.Both);
            // Container values are "inline-block" or "none". Whether the button inside shows as a
            // label or as an image is set separately by the helpers.
            BackContainerDisplay = displayBack ? "inline-block" : "none";

            bool displayNext = (theme.NextButtonVisible) && (theme.NextButtonDisplayPosition == position || theme.NextButtonDisplayPosition == ThemeElementDisplayPosition.Both);
            NextContainerDisplay = displayNext ? "inline-block" : "none";

            bool displayQuit = (theme.QuitButtonVisible) && (theme.QuitButtonDisplayPosition == position || theme.QuitButtonDisplayPosition == ThemeElementDisplayPosition.Both);
            QuitContainerDisplay = displayQuit ? "inline-block" : "none";

            // Clear and Terminate containers are computed for every theme, though their button
            // values are filled only on the module path.
            bool displayClear = (theme.ClearButtonVisible) && (theme.ClearButtonDisplayPosition == position || theme.ClearButtonDisplayPosition == ThemeElementDisplayPosition.Both);
            ClearContainerDisplay = displayClear ? "inline-block" : "none";

            bool displayTerminate = (theme.TerminateButtonVisible) && (theme.TerminateButtonDisplayPosition == position || theme.TerminateButtonDisplayPosition == ThemeElementDisplayPosition.Both);
            TerminateContainerDisplay = displayTerminate ? "inline-block" : "none";

            //LP-2940 Wrote a single method to set the buttons, instead of repeating over and over.
            if (!theme.IsModule)
            {
                // Passes the text, image and tooltip items for this button, and lambdas that write
                // the results into the Back properties.
                SetButton(theme, theme.BackButtonType, ThemeDefaultTextItem.BackButton, ThemeDefaultTextItem.BackButtonImage, ThemeDefaultTextItem.BackTooltip,
                    display => BackButtonDisplay = display, displayImage => BackButtonImageDisplay = displayImage, imageUrl => BackButtonImageURL = imageUrl,
                    text => BackButtonText = text, tooltip => BackButtonToolTip = tooltip, language);

                SetButton(theme, theme.NextButtonType, ThemeDefaultTextItem.NextButton, ThemeDefaultTextItem.NextButtonImage, ThemeDefaultTextItem.NextTooltip,
                    display => NextButtonDisplay = display, displayImage => NextButtonImageDisplay = displayImage, imageUrl => NextButtonImageURL = imageUrl,
                    text => NextButtonText = text, tooltip => NextButtonToolTip = tooltip, language);


                SetButton(theme, theme.QuitButtonType, ThemeDefaultTextItem.QuitButton, ThemeDefaultTextItem.QuitButtonImage, ThemeDefaultTextItem.QuitTooltip,
                    display => QuitButtonDisplay = display, displayImage => QuitButtonImageDisplay = displayImage, imageUrl => QuitButtonImageURL = imageUrl,
                    text => QuitButtonText = text, tooltip => QuitButtonToolTip = tooltip, language);
            }
            else
            {
                // Any position other than Top, including Both, selects the bottom bar's element,
                // button type and container.
                var isTop = position == ThemeElementDisplayPosition.Top;
                var navbarElement = isTop ? ThemeElementType.NavigationBarTop : ThemeElementType.NavigationBarBottom;
                var navbarButtonType = isTop ? theme.NavigationBarTopType : theme.NavigationBarBottomType;
                var navbarPosition = isTop ? ThemeElementType.NavigationBarTopContainer : ThemeElementType.NavigationBarBottomContainer;
                // Reads the CSS properties of this bar's container; its "float" value becomes
                // HorizontalPosition.
                var themeProperties = new ThemeManager(theme, false).GetThemeProperties(navbarPosition);
                HorizontalPosition = themeProperties.GetPropertyValue("float");

                // "table" shows the bar. A bar that is visible but has no button container
                // displayed at this position is set back to "none", so an empty bar is not drawn.
                var visible = isTop ? theme.NavigationBarTopVisible : theme.NavigationBarBottomVisible;
                NavigationBarDisplay = visible ? "table" : "none";
                if (visible && !displayBack && !displayNext && !displayQuit && !displayClear && !displayTerminate)
                {
                    NavigationBarDisplay = "none";
                }
                // navbarElement.ToString() yields "NavigationBarTop" or "NavigationBarBottom",
                // which SetModuleButton prefixes to the item names. All five buttons share the
                // bar's single button type.
                SetModuleButton(theme, navbarButtonType, navbarElement.ToString(), ThemeDefaultTextItem.BackButton, ThemeDefaultTextItem.BackTooltip,
                    display => BackButtonDisplay = display, displayImage => BackButtonImageDisplay = displayImage, imageUrl => BackButtonImageURL = imageUrl,
                    text => BackButtonText = text, tooltip => BackButtonToolTip = tooltip, language);

                SetModuleButton(theme, navbarButtonType, navbarElement.ToString(), ThemeDefaultTextItem.NextButton, ThemeDefaultTextItem.NextTooltip,
                    display => NextButtonDisplay = display, displayImage => NextButtonImageDisplay = displayImage, imageUrl => NextButtonImageURL = imageUrl,
                    text => NextButtonText = text, tooltip => NextButtonToolTip = tooltip, language);


                SetModuleButton(theme, navbarButtonType, navbarElement.ToString(), ThemeDefaultTextItem.QuitButton, ThemeDefaultTextItem.QuitTooltip,
                    display => QuitButtonDisplay = display, displayImage => QuitButtonImageDisplay = displayImage, imageUrl => QuitButtonImageURL = imageUrl,
                    text => QuitButtonText = text, tooltip => QuitButtonToolTip = tooltip, language);

                SetModuleButton(theme, navbarButtonType, navbarElement.ToString(), ThemeDefaultTextItem.ClearButton, ThemeDefaultTextItem.ClearTooltip,
                    display => ClearButtonDisplay = display, displayImage => ClearButtonImageDisplay = displayImage, imageUrl => ClearButtonImageURL = imageUrl,
                    text => ClearButtonText = text, tooltip => ClearButtonToolTip = tooltip, language);

                SetModuleButton(theme, navbarButtonType, navbarElement.ToString(), ThemeDefaultTextItem.TerminateButton, ThemeDefaultTextItem.TerminateTooltip,
                    display => TerminateButtonDisplay = display, displayImage => TerminateButtonImageDisplay = displayImage, imageUrl => TerminateButtonImageURL = imageUrl,
                    text => TerminateButtonText = text, tooltip => TerminateButtonToolTip = tooltip, language);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null buttonType counts as a plain button. For a button, display gets "block" and
        /// displayImage gets "none"; for an image type the two values swap. The image URL, label
        /// and tooltip come from the three translatable text items.
        /// </summary>
        private void SetButton(ITheme theme, byte? buttonType, ThemeDefaultTextItem tdtiText, ThemeDefaultTextItem tdtiImage, ThemeDefaultTextItem tdtiTooltip,
            Action<string> display, Action<string> displayImage, Action<string> imageUrl, Action<string> text, Action<string> tooltip, string language)
        {
            // The fallback image URL is built from the application base URL and is used whenever
            // the theme gives no image.
            var applicationPath = ViewHelpers.GetApplicationBaseUrl();
            string fallbackImageUrl = applicationPath + "Content/Images/TorriraFav.gif";

            // Convert.ToByte turns the enum member into its numeric value, so it can be compared
            // with the byte stored on the theme.
            bool isButton = (buttonType == null || buttonType == Convert.ToByte(ThemeButtonType.Button));

            var imageUrlTranslation = LookAndFeelHelpers.GetTranslatableText(theme, tdtiImage, language, true);

            display(isButton ? "block" : "none");
            displayImage(isButton ? "none" : "block");
            // An empty or null translation of the image item falls back to the bundled image.
            imageUrl(string.IsNullOrEmpty(imageUrlTranslation) ? fallbackImageUrl : imageUrlTranslation);
            text(LookAndFeelHelpers.GetTranslatableText(theme, tdtiText, language, true));
            tooltip((LookAndFeelHelpers.GetTranslatableText(theme, tdtiTooltip, language, true)));

        }

        /// <summary>
        /// Builds the element property names by joining the bar name and the item name. Enum.Parse
        /// throws ArgumentException if that joined name is not a member of ThemeDefaultTextItem, so
        /// each bar/item pair used by the constructor must exist in the enum.
        /// </summary>
        private void SetModuleButton(ITheme theme, ThemeButtonType buttonType, string navbar, ThemeDefaultTextItem tdtiText, ThemeDefaultTextItem tdtiTooltip,
            Action<string> display, Action<string> displayImage, Action<string> imageUrl, Action<string> text, Action<string> tooltip, string language)
        {
            // Example: "NavigationBarBottom" plus "NextButton" parses to
            // NavigationBarBottomNextButton, whose property value is the label.
            var dtitText = (ThemeDefaultTextItem)Enum.Parse(typeof(ThemeDefaultTextItem), navbar + tdtiText.ToString());
            var text1 = GetModuleText(theme, dtitText);
            text(text1);
            var dtitTooltip = (ThemeDefaultTextItem)Enum.Parse(typeof(ThemeDefaultTextItem), navbar + tdtiTooltip.ToString());
            tooltip(GetModuleText(theme, dtitTooltip));

            var applicationPath = ViewHelpers.GetApplicationBaseUrl();
            string fallbackImageUrl = applicationPath + "Content/Images/TorriraFav.gif";

            var isButton = buttonType == ThemeButtonType.Button;
            // For image-type buttons, the label value doubles as the image path. The text setter
            // above still receives that same value.
            var imageUrl1 = isButton ? string.Empty : text1;
            display(isButton ? "block" : "none");
            displayImage(isButton ? "none" : "block");
            // An image path is passed through ThemeHelper.ValidateImageManagerPath. Plain buttons,
            // and image buttons with an empty value, get the fallback URL.
            imageUrl(!isButton && !string.IsNullOrEmpty(imageUrl1) ? (ThemeHelper.ValidateImageManagerPath(imageUrl1)) : fallbackImageUrl);
        }

        /// <summary>
        /// Returns the value of the theme element property whose name matches the enum member, or
        /// an empty string when there is none. SingleOrDefault throws InvalidOperationException if
        /// two properties share the name.
        /// </summary>
        private string GetModuleText(ITheme theme, ThemeDefaultTextItem element)
        {
            IThemeElementProperty themeElement = theme.ThemeElementProperties.SingleOrDefault(property => property.Name == element.ToString());

            return themeElement == null ? String.Empty : themeElement.Value;
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Container display values, "inline-block" or "none", per button at this bar's position.
        /// </summary>
        public string BackContainerDisplay { get; set; }
        public string NextContainerDisplay { get; set; }
        public string QuitContainerDisplay { get; set; }
        public string ClearContainerDisplay { get; set; }
        public string TerminateContainerDisplay { get; set; }

        /// <summary>
        /// Each button has a pair of values: ButtonDisplay and ImageDisplay hold opposite
        /// "block"/"none" values, so either the text button or the image shows. The Clear and
        /// Terminate sets stay null for regular themes.
        /// </summary>
        public string BackButtonDisplay { get; set; }
        public string BackButtonImageDisplay { get; set; }
        public string BackButtonImageURL { get; set; }
        public string BackButtonText { get; set; }
        public string BackButtonToolTip { get; set; }

        public string NextButtonDisplay { get; set; }
        public string NextButtonImageDisplay { get; set; }
        public string NextButtonImageURL { get; set; }
        public string NextButtonText { get; set; }
        public string NextButtonToolTip { get; set; }

        public string QuitButtonDisplay { get; set; }
        public string QuitButtonImageDisplay { get; set; }
        public string QuitButtonImageURL { get; set; }
        public string QuitButtonText { get; set; }
        public string QuitButtonToolTip { get; set; }

        public string ClearButtonDisplay { get; set; }
        public string ClearButtonImageDisplay { get; set; }
        public string ClearButtonImageURL { get; set; }
        public string ClearButtonText { get; set; }
        public string ClearButtonToolTip { get; set; }

        public string TerminateButtonDisplay { get; set; }
        public string TerminateButtonImageDisplay { get; set; }
        public string TerminateButtonImageURL { get; set; }
        public string TerminateButtonText { get; set; }
        public string TerminateButtonToolTip { get; set; }

        public string Position { get; set; }
        /// <summary>
        /// Set only on the module path, from the bar container's float property.
        /// </summary>
        public string HorizontalPosition { get; set; }
        /// <summary>
        /// "block" for regular themes; "table" or "none" for module themes.
        /// </summary>
        public string NavigationBarDisplay { get; set; }
        #endregion
    }
}
