/*
 * Builds flat view models from a theme, one class per element or control of the look-and-feel
 * settings. Most constructors wrap the given theme in a new ThemeManager and read one
 * ThemeProperties set for a ThemeElementType. They then pull single values out of it with
 * GetPropertyValue and fetch per-language text through LookAndFeelHelpers.GetTranslatableText. The
 * remaining classes only hold the values passed to their constructors. No state is shared between
 * models. The print-responses control model is the only one that derives values by branching,
 * turning the theme's button location into visibility and text alignment.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Themes;
using A4Survey.Helpers;

namespace A4Survey.Models
{

    /// <summary>
    /// Collects the language selector's style set, its background color, the selector type, the
    /// show-label flag and the label text for one language.
    /// </summary>
    public class LanguageSelectorEditorModel
    {
        public LanguageSelectorEditorModel(ITheme theme, string language)
        {
            // Each model creates its own ThemeManager and keeps it only for the constructor, so
            // the model holds the values read at construction time.
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.LanguageSelector);
            // BackgroundColor is a string taken from Properties once, so later changes made
            // through Properties are not reflected in it.
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            SelectorType = manager.CurrentTheme.LanguageSelector;
            ShowLabelCheckBox = manager.CurrentTheme.LanguageSelectorShowLabel;
            // The label comes from manager.CurrentTheme rather than from the theme argument, and
            // is picked by the given language string.
            LanguageSelectorLabel = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.LanguageSelector, language);
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public ThemeLanguageSelectorType SelectorType { get; set; }
        public bool ShowLabelCheckBox { get; set; }
        public string LanguageSelectorLabel { get; set; }
    }

    /// <summary>
    /// Holds the page background's style set, its color and a language-specific background text.
    /// </summary>
    public class PageBackgroundEditorModel
    {
        public PageBackgroundEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.PageBackground);

            // The background URL comes from translatable text, so it can differ per language,
            // while the color comes from the style set and does not.
            BackgroundUrl = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.PageBackground, language);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundUrl { get; set; }
    }

    /// <summary>
    /// Has the same shape as the page background model, but reads the Body element and the
    /// BodyBackground text item.
    /// </summary>
    public class BodyEditorModel
    {
        public BodyEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.Body);

            BackgroundUrl = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.BodyBackground, language);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundUrl { get; set; }
    }

    /// <summary>
    /// Holds the page footer's desktop values and, for themes that are not modules, a second set
    /// for the mobile footer.
    /// </summary>
    public class PageFooterEditorModel
    {
        public PageFooterEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.PageFooter);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            FooterHTML = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.PageFooter, language);

            // These two flags are read straight from the theme argument, not through the manager,
            // and are set whether or not the theme is a module.
            UsePageFooterMobile = theme.UsePageFooterMobile;
            EnableBacklink = theme.EnableBacklink;

            // When IsModule is true, MobileProperties, MobileBackgroundColor and MobileFooterHTML
            // stay null, so any consumer of this model must handle null for them.
            if (!theme.IsModule)
            {
                MobileProperties = manager.GetThemeProperties(ThemeElementType.PageFooterMobile);
                MobileBackgroundColor = MobileProperties.GetPropertyValue("background-color", "inherit");
                MobileFooterHTML = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.PageFooterMobile, language);
            }
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string FooterHTML { get; set; }

        public ThemeProperties MobileProperties { get; set; }
        public string MobileBackgroundColor { get; set; }
        public string MobileFooterHTML { get; set; }
        public bool UsePageFooterMobile { get; set; }
        public bool EnableBacklink { get; set; }
    }

    /// <summary>
    /// Mirrors the footer model for the page header, without a backlink flag.
    /// </summary>
    public class PageHeaderEditorModel
    {
        public PageHeaderEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.PageHeader);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            HeaderHTML = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.PageHeader, language);

            UsePageHeaderMobile = theme.UsePageHeaderMobile;

            // As with the footer, a module theme leaves every mobile member null.
            if (!theme.IsModule)
            {
                MobileProperties = manager.GetThemeProperties(ThemeElementType.PageHeaderMobile);
                MobileBackgroundColor = MobileProperties.GetPropertyValue("background-color", "inherit");
                MobileHeaderHTML = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.PageHeaderMobile, language);
            }
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string HeaderHTML { get; set; }

        public ThemeProperties MobileProperties { get; set; }
        public string MobileBackgroundColor { get; set; }
        public string MobileHeaderHTML { get; set; }
        public bool UsePageHeaderMobile { get; set; }
    }

    /// <summary>
    /// A single carrier used for a header or a footer, desktop or mobile. Callers supply
    /// already-read values, and IsMobile is false unless stated.
    /// </summary>
    public class PageHeaderFooterModel
    {
        public PageHeaderFooterModel(ThemeProperties properties, string backgroundColor, string html, string title, bool isMobile = false)
        {
            Properties = properties;
            BackgroundColor = backgroundColor;
            Html = html;
            Title = title;
            IsMobile = isMobile;
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string Html { get; set; }
        public string Title { get; set; }
        public bool IsMobile { get; set; }
    }
    /// <summary>
    /// Reads three element types: page setup, the content container and the content itself.
    /// </summary>
    public class PageSetupEditorModel
    {
        public PageSetupEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            // The content style set is used only to read min-height and is not kept on the model.
            ThemeProperties contentProperties = manager.GetThemeProperties(ThemeElementType.PageContent);
            ContainerProperties = manager.GetThemeProperties(ThemeElementType.PageContentContainer);
            Properties = manager.GetThemeProperties(ThemeElementType.PageSetup);
            // Unlike most models here, these GetPropertyValue calls pass only the key, with no
            // second value.
            PageSetupWidth = Properties.GetPropertyValue("width");
            PageContentWidth = ContainerProperties.GetPropertyValue("width");
            ContentMinHeight = contentProperties.GetPropertyValue("min-height");
            CenterQuestions = theme.CenterQuestions;
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties ContainerProperties { get; set; }
        public string PageSetupWidth { get; set; }
        public string PageContentWidth { get; set; }
        public string ContentMinHeight { get; set; }
        public bool CenterQuestions { get; set; }
    }

    /// <summary>
    /// Exposes only the PageTitle style set, with no derived values.
    /// </summary>
    public class SurveyTitleEditorModel
    {
        public SurveyTitleEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.PageTitle);
        }
        public ThemeProperties Properties { get; set; }
    }

    /// <summary>
    /// Turns the separator's style set into editable values: color, image, the "type" entry stored
    /// as Location, and a centered flag.
    /// </summary>
    public class SeparatorEditorModel
    {
        public SeparatorEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.Separator);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            BackgroundImage = Properties.GetPropertyValue("background-image", string.Empty);
            Location = Properties.GetPropertyValue("type", "None");
            // Centered is true only for an exact "center" result. For example, "left", "Center" or
            // "right" all give false.
            Centered = Properties.GetPropertyValue("text-align", "center") == "center";
        }
        public ThemeProperties Properties { get; set; }
        public string Location { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        public bool Centered { get; set; }
    }
    /// <summary>
    /// The caller chooses the element type, so this one class can serve any frame-like element
    /// whose properties have html, size, scroll and resizable entries.
    /// </summary>
    public class FrameEditorModel
    {
        public FrameEditorModel(ITheme theme, ThemeElementType tet)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(tet);
            Content = Properties.GetPropertyValue("html", string.Empty);
            Size = Properties.GetPropertyValue("size", string.Empty);
            Scroll = Properties.GetPropertyValue("scroll", "Auto");
            // Convert.ToBoolean parses "true" or "false" in any letter case and gives false for
            // null. Any other text throws FormatException, so a malformed stored "resizable" value
            // fails the constructor.
            Resizable = Convert.ToBoolean(Properties.GetPropertyValue("resizable", "true"));
        }
        public ThemeProperties Properties { get; set; }
        public string Scroll { get; set; }
        public string Size { get; set; }
        public string Content { get; set; }
        public bool Resizable { get; set; }
    }
    /// <summary>
    /// Combines the QuestionBlock style set in Properties with the QuestionBackground set in
    /// ContentProperties.
    /// </summary>
    public class QuestionBackgroundEditorModel
    {
        public QuestionBackgroundEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);

            Properties = manager.GetThemeProperties(ThemeElementType.QuestionBlock);
            ContentProperties = manager.GetThemeProperties(ThemeElementType.QuestionBackground);
            // With no current theme, SameAsBlockBackground stays false and
            // BackgroundSettingsDisplay stays null, but the reads below still run.
            if (manager.CurrentTheme != null)
            {
                SameAsBlockBackground = manager.CurrentTheme.QuestionBgSameAsBlock;
                // The strings are CSS display keywords. "none" hides the separate background
                // settings when the question background follows the block, and "block" shows them.
                BackgroundSettingsDisplay = (SameAsBlockBackground) ? "none" : "block";
            }
            // The color is read from the QuestionBlock set in Properties, not from
            // ContentProperties.
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            BackgroundImage = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.QuestionTextContainerBackground, language, false);
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties ContentProperties { get; set; }
        public bool SameAsBlockBackground { get; set; }
        public string BackgroundSettingsDisplay { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
    }
    /// <summary>
    /// Works like the question background model, one level up: the block background can follow the
    /// page background.
    /// </summary>
    public class QuestionBlockBackgroundEditorModel
    {
        public QuestionBlockBackgroundEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.QuestionBlockBackground);

            if (manager.CurrentTheme != null)
            {
                SameAsPageBackground = manager.CurrentTheme.QuestionBlockBgSameAsPage;
                // Same mapping as in the question background model: true gives "none", false gives
                // "block". A null theme leaves the display string null.
                BackgroundSettingsDisplay = (SameAsPageBackground) ? "none" : "block";
            }
            BackgroundWidth = Properties.GetPropertyValue("width");
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            BackgroundImage = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.QuestionBlockBackground, language, false);
        }
        public ThemeProperties Properties { get; set; }
        public bool SameAsPageBackground { get; set; }
        public string BackgroundSettingsDisplay { get; set; }
        public string BackgroundWidth { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
    }
    /// <summary>
    /// Exposes the question name style set and its container's set, with no derived values.
    /// </summary>
    public class QuestionNameEditorModel
    {
        public QuestionNameEditorModel(ITheme theme)
        {
            ThemeManager manager = new ThemeManager(theme);

            Properties = manager.GetThemeProperties(ThemeElementType.QuestionName);
            ContainerProperties = manager.GetThemeProperties(ThemeElementType.QuestionNameContainer);
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties ContainerProperties { get; set; }
    }
    public class QuestionTextEditorModel
    {
        /// <summary>
        /// The text element type can be overridden by the caller and defaults to QuestionText. The
        /// container is always QuestionContent, and the background color and image do not depend on
        /// that parameter.
        /// </summary>
        public QuestionTextEditorModel(ITheme theme, string language, ThemeElementType type = ThemeElementType.QuestionText)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(type);
            ContainerProperties = manager.GetThemeProperties(ThemeElementType.QuestionContent);
            BackgroundColor = ContainerProperties.GetPropertyValue("background-color", "inherit");
            BackgroundImage = LookAndFeelHelpers.GetTranslatableText(manager.CurrentTheme, ThemeDefaultTextItem.QuestionText, language, false);
        }
        public ThemeProperties Properties { get; set; }
        public ThemeProperties ContainerProperties { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
    }
    public class QuestionChoicesEditorModel
    {
        public QuestionChoicesEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.ChoiceText);
        }
        public ThemeProperties Properties { get; set; }
    }

    /// <summary>
    /// Carries a button name, its numeric display position and the label for the control that edits
    /// it.
    /// </summary>
    public class ButtonDisplayPositionControlModel
    {
        public ButtonDisplayPositionControlModel(string buttonName, int displayPosition, string controlLabel)
        {
            ButtonName = buttonName;
            DisplayPosition = displayPosition;
            ControlLabel = controlLabel;
        }
        public string ButtonName { get; set; }
        public int DisplayPosition { get; set; }
        public string ControlLabel { get; set; }
    }

    /// <summary>
    /// Carries a button's visibility along with the navigation bar element type it is edited under.
    /// </summary>
    public class ButtonDisplayControlModel
    {
        public ButtonDisplayControlModel(string buttonName, bool visible, string controlLabel, ThemeElementType navigationBarType)
        {
            ButtonName = buttonName;
            Visible = visible;
            ControlLabel = controlLabel;
            NavigationBarType = navigationBarType;
        }
        public string ButtonName { get; set; }
        public bool Visible { get; set; }
        public string ControlLabel { get; set; }
        public ThemeElementType NavigationBarType { get; set; }
    }

    /// <summary>
    /// Carries the caption, tooltip and title text for one button, plus whether it is in text mode.
    /// </summary>
    public class ButtonControlModel
    {
        public ButtonControlModel(string buttonName, string captionValue, string tooltipValue, bool isTextMode, string title)
        {
            ButtonName = buttonName;
            CaptionValue = captionValue;
            TooltipValue = tooltipValue;
            IsTextMode = isTextMode;
            Title = title;
        }
        public string Title { get; set; }
        public string ButtonName { get; set; }
        public string CaptionValue { get; set; }
        public string TooltipValue { get; set; }
        public bool IsTextMode { get; set; }
    }

    /// <summary>
    /// Holds the print-responses button's style set, background color and per-language caption.
    /// </summary>
    public class PrintResponsesButtonEditorModel
    {
        public PrintResponsesButtonEditorModel(ITheme theme, string language)
        {
            ThemeManager manager = new ThemeManager(theme);
            Properties = manager.GetThemeProperties(ThemeElementType.PrintResponsesButton);
            BackgroundColor = Properties.GetPropertyValue("background-color", "inherit");
            // Here the text is looked up on the theme argument directly, not on
            // manager.CurrentTheme as most other models do.
            ButtonText = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PrintResponsesButton, language);
        }
        public ThemeProperties Properties { get; set; }
        public string BackgroundColor { get; set; }
        public string ButtonText { get; set; }
    }

    public class PrintResponsesButtonControlModel
    {
        /// <summary>
        /// Works out whether the print-responses button shows in the slot given by position, and
        /// how its text aligns, from the theme's visibility flag and location.
        /// </summary>
        public PrintResponsesButtonControlModel(ITheme theme, ThemeElementDisplayPosition position, string language)
        {
            ButtonText = LookAndFeelHelpers.GetTranslatableText(theme, ThemeDefaultTextItem.PrintResponsesButton, language);
            // Position keeps the enum member name as text, for example "Top".
            Position = position.ToString();
            // Any position other than Top is treated as the bottom slot. For example, location
            // TopRight shows the button for Top and hides it for every other position, provided
            // PrintResponsesButtonVisible is true.
            if (position == ThemeElementDisplayPosition.Top)
            {
                Visible = (theme.PrintResponsesButtonVisible) && (theme.PrintResponsesButtonLocation == ThemeElementLocation.TopLeft || theme.PrintResponsesButtonLocation == ThemeElementLocation.TopCenter || theme.PrintResponsesButtonLocation == ThemeElementLocation.TopRight);
            }
            else
            {
                Visible = (theme.PrintResponsesButtonVisible) && (theme.PrintResponsesButtonLocation == ThemeElementLocation.BottomLeft || theme.PrintResponsesButtonLocation == ThemeElementLocation.BottomCenter || theme.PrintResponsesButtonLocation == ThemeElementLocation.BottomRight);
            }

            // Alignment depends only on the horizontal part of the location, so TopLeft and
            // BottomLeft both give "left". A location outside these six cases leaves TextAlign
            // null.
            switch (theme.PrintResponsesButtonLocation)
            {
                case ThemeElementLocation.TopLeft:
                case ThemeElementLocation.BottomLeft:
                    TextAlign = "left";
                    break;
                case ThemeElementLocation.TopCenter:
                case ThemeElementLocation.BottomCenter:
                    TextAlign = "center";
                    break;
                case ThemeElementLocation.TopRight:
                case ThemeElementLocation.BottomRight:
                    TextAlign = "right";
                    break;
            }
        }
        public string Position { get; set; }
        public bool Visible { get; set; }
        public string TextAlign { get; set; }
        public string ButtonText { get; set; }
    }
    /// <summary>
    /// Same shape as the button display position model, but keyed by an element name rather than a
    /// button name.
    /// </summary>
    public class ElementDisplayLocationControlModel
    {
        public ElementDisplayLocationControlModel(string elementName, int displayPosition, string controlLabel)
        {
            ElementName = elementName;
            DisplayPosition = displayPosition;
            ControlLabel = controlLabel;
        }
        public string ElementName { get; set; }
        public int DisplayPosition { get; set; }
        public string ControlLabel { get; set; }
    }
}
