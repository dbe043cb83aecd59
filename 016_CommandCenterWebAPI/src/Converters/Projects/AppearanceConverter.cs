using CommandCenter.API.Definition.Projects;
using static DirectoryServer.ProjectManagement.AppearanceSettings;
using static DirectoryServer.ProjectManagement.AppearanceSettings.HtmlFrame;
using static DirectoryServer.ProjectManagement.AppearanceSettings.HtmlFrameSet;
using static DirectoryServer.ProjectManagement.AppearanceSettings.HtmlProgressBar;
using static DirectoryServer.ProjectManagement.AppearanceSettings.HtmlSeparator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Torrira.Common.Collections;

namespace CommandCenter.WebAPI.Converters.Projects
{
    /// <summary>
    /// Appearance converter, to be transitionned one day.
    /// </summary>
    public class AppearanceConverter
    {
        #region Constants

        /// <summary>
        /// Element type names stored in ThemeProperty.Element; ExtractType maps most of them back
        /// to the legacy name prefixes, so a constant newly used as an element usually needs a case
        /// there too.
        /// </summary>
        public const string BACK_BUTTON_TYPE = "BackButton";

        public const string BACK_NAVIGATION_TYPE = "NavigationBackButton";

        public const string BOTTOM_FRAME_TYPE = "FrameBottom";

        public const string CHECK_BOX_TYPE = "CheckBox";

        public const string CHOICE_TEXT_TYPE = "ChoiceText";

        public const string CLEAR_BUTTON_TYPE = "ClearButton";

        public const string DROP_DOWN_TYPE = "DropDown";

        public const string EDIT_TYPE = "EditBox";

        public const string ERROR_MESSAGE_CONTAINER_TYPE = "ErrorMessageContainer";

        public const string ERROR_MESSAGE_TYPE = "ErrorMessage";

        public const string FRAME_SET_TYPE = "FrameSet";

        public const string GRID_TYPE = "Grid";

        public const string GRID_COLUMN_HEADER_TYPE = "GridColumnHeader";

        public const string GRID_ROW_HEADER_TYPE = "GridRowHeader";

        public const string GRID_ROW_TYPE = "GridRow";

        public const string GRID_ALTERNATE_ROW_TYPE = "GridAlternateRow";

        public const string LEFT_FRAME_TYPE = "FrameLeft";

        public const string MESSAGE_TEXT_TYPE = "MessageText";

        public const string NAVIGATION_BAR_BOTTOM_CONTAINER_TYPE = "NavigationBarBottomContainer";

        public const string NAVIGATION_BAR_BOTTOM_TYPE = "NavigationBarBottom";

        public const string NAVIGATION_BAR_TOP_CONTAINER_TYPE = "NavigationBarTopContainer";

        public const string NAVIGATION_BAR_TOP_TYPE = "NavigationBarTop";

        public const string NEXT_BUTTON_TYPE = "NextButton";

        public const string NEXT_NAVIGATION_TYPE = "NavigationQuitButton";

        public const string PAGE_BACKGROUND_TYPE = "PageBackground";

        public const string PAGE_FOOTER_TYPE = "PageFooter";

        public const string PAGE_HEADER_TYPE = "PageHeader";

        public const string PAGE_SETUP_TYPE = "PageSetup";

        public const string QUESTION_BACKGROUND_TYPE = "QuestionBackground";

        public const string QUESTION_NAME_CONTAINER_TYPE = "QuestionNameContainer";

        public const string QUESTION_NAME_TYPE = "QuestionName";

        public const string QUESTION_TEXT_CONTAINER_TYPE = "QuestionTextContainer";

        public const string QUESTION_TEXT_TYPE = "QuestionText";

        public const string PROGRESS_BAR_BAR_TYPE = "ProgressBarBar";

        public const string PROGRESS_BAR_BG_TYPE = "ProgressBarBackground";

        public const string PROGRESS_BAR_CONTAINER_TYPE = "ProgressBarContainer";

        public const string PROGRESS_BAR_SIDE_CONTAINER_TYPE = "ProgressBarSideContainer";

        public const string PROGRESS_BAR_TYPE = "ProgressBar";

        /// <summary>
        /// Matched as a ThemeProperty.Property value in ExtractProperty, where it is renamed
        /// PBTEXT.
        /// </summary>
        public const string PROGRESS_TEXT_KEY = "Progress";

        public const string QUIT_BUTTON_TYPE = "QuitButton";

        public const string QUIT_NAVIGATION_TYPE = "NavigationNextButton";

        public const string RADIO_BUTTON_TYPE = "RadioButton";

        public const string RECALL_TEXT_TYPE = "RecallText";

        public const string RIGHT_FRAME_TYPE = "FrameRight";

        public const string SCREEN_TEXT_TYPE = "ScreenText";

        public const string SEPARATOR_TYPE = "Separator";

        public const string SHORT_LABEL_TYPE = "ShortLabel";

        public const string TERMINATE_BUTTON_TYPE = "TerminateButton";

        public const string TERMINATE_NAVIGATION_TYPE = "NavigationTerminateButton";

        public const string TEXT_AREA_TYPE = "TextArea";

        public const string TOP_FRAME_TYPE = "FrameTop";

        /// <summary>
        /// Element name for the custom-input flag, which ConvertProperty writes as a TEXT
        /// definition holding True or False and ExtractType maps back to CUSTINPUT.
        /// </summary>
        public const string CUSTOM_INPUT = "CustomInput";

        public const string RADIO_CHECKBOX_ROW_TYPE = "RadioCheckboxRow";

        public const string RADIO_CHECKBOX_ALTERNATE_ROW_TYPE = "RadioCheckboxAlternateRow";

        public const string NAVIGATION_TOP_BUTTON = "NavigationTopButton";

        public const string NAVIGATION_BOTTOM_BUTTON = "NavigationBottomButton";

        /// <summary>
        /// Used as CSS property names under the ProgressBar element (written from PBSTARTQ and
        /// PBENDQ) and also listed as cases in ExtractType and ExtractProperty.
        /// </summary>
        public const string PROGRESS_BAR_START_QUESTION = "START_QUESTION";

        public const string PROGRESS_BAR_END_QUESTION = "END_QUESTION";

        /// <summary>
        /// CENTERED is appended to CSEP on extraction; LOCATION is both the border-location suffix
        /// tested in ConvertBorderValues and the progress-bar location key.
        /// </summary>
        public const string CENTERED_PROPERTY = "CENTERED";

        public const string CUSTOM_HEAD = "CUSTOM_HEAD";

        public const string CUSTOM_SCRIPT = "CUSTOM_SCRIPT";

        public const string IMAGE_PROPERTY = "IMAGE";

        public const string LOCATION = "LOCATION";

        public const string SHOW_PERCENTAGE = "SHOW_PERCENTAGE";

        public const string SHOW_TEXT = "SHOW_TEXT";

        public const string TEXT_PROPERTY = "TEXT";

        public const string TYPE_PROPERTY = "TYPE";

        public const string TOOLTIP_PROPERTY = "TOOLTIP";

        public const string VISIBLE_PROPERTY = "VISIBLE";

        #endregion Constants

        #region Methods

        /// <summary>
        /// Converter function.
        /// </summary>
        /// <param name="dt">The data table.</param>
        /// <returns>An ThemeApperance instance.</returns>
        public static Appearance Convert(DataTable dt)
        {
            var result = new Appearance();
            // Rows are handled in table order, which matters where two rows feed one entry, as
            // BGHPOS and BGVPOS do. A row whose name reaches no case adds nothing.
            foreach (DataRow row in dt.Rows)
            {
                // PropertyName here and PropertyValue in ConvertProperty must hold strings; a
                // DBNull value makes the cast throw.
                var name = (string)row["PropertyName"];
                ConvertProperty(result, row, name);
            }
            return result;
        }

        /// <summary>
        /// Convert a property extracted from the database to a theme appearance property.
        /// </summary>
        /// <param name="appearance">The theme appearance.</param>
        /// <param name="row">The row representing a project appearance property.</param>
        /// <param name="propertyName">THe property name.</param>
        /// <param name="topLevelProperty">The top level property.</param>
        /// <param name="useTop">Whether to use the top level property or current property when identifying.</param>
        public static void ConvertProperty(Appearance appearance, DataRow row, string propertyName, string topLevelProperty = null, bool useTop = false)
        {
            var value = (string)row["PropertyValue"];
            // Prefixes are tested in this order and the first match wins. BORDER comes first so
            // that a name left after stripping an element prefix, such as BORDERCOLOR, reaches
            // ConvertBorderValues with the outer prefix as parent. Example: BNBBORDERCOLOR strips
            // to BORDERCOLOR with top-level BNB, then to COLOR, giving a border-color rule on the
            // bottom navigation container.
            if (propertyName.StartsWith("BORDER"))
            {
                ConvertBorderValues(appearance, ExtractName(propertyName, "BORDER"), topLevelProperty, value);
            }
            else if (propertyName.StartsWith("BNB"))
            {
                // useTop is true, so the switch below keys on BNB and hands the remaining name to
                // ConvertNavigationProperty. Example: BNBBTNCOLOR recurses as BTNCOLOR with
                // top-level BNB. The ?? keeps an outer prefix if one was already stripped.
                ConvertProperty(appearance, row, ExtractName(propertyName, "BNB"), topLevelProperty ?? "BNB", true);
            }
            else if (propertyName.StartsWith("CSEP"))
            {
                // Without useTop the switch keys on the stripped suffix and the prefix only
                // chooses the element through GetElementType; CSEPCOLOR becomes a background-color
                // rule on the Separator element.
                ConvertProperty(appearance, row, ExtractName(propertyName, "CSEP"), topLevelProperty ?? "CSEP");
            }
            else if (propertyName.StartsWith("DROPDOWN"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "DROPDOWN"), topLevelProperty ?? "DROPDOWN");
            }
            else if (propertyName.StartsWith("EDIT"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "EDIT"), topLevelProperty ?? "EDIT");
            }
            else if (propertyName.StartsWith("PB"))
            {
                // PB keeps useTop so the suffix reaches ConvertProgressBarProperty, which puts the
                // prefix back; PBBGCOLOR travels as BGCOLOR with parent PB and is matched there as
                // PBBGCOLOR again.
                ConvertProperty(appearance, row, ExtractName(propertyName, "PB"), topLevelProperty ?? "PB", true);
            }
            else if (propertyName.StartsWith("TTBORDER"))
            {
                // Only TT is stripped, so the rest starts with BORDER and the recursive call takes
                // the border branch with parent TT, which GetElementType maps to Grid. TT is
                // forced here instead of keeping an outer prefix.
                ConvertProperty(appearance, row, ExtractName(propertyName, "TT"), "TT", true);
            }
            else if (propertyName.StartsWith("TNB"))
            {
                // Handled like BNB; ConvertNavigationProperty picks the top container and button
                // for any parent other than BNB.
                ConvertProperty(appearance, row, ExtractName(propertyName, "TNB"), topLevelProperty ?? "TNB", true);
            }
            else if (propertyName.StartsWith("TXTAREA"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "TXTAREA"), topLevelProperty ?? "TXTAREA");
            }
            else if (propertyName.StartsWith("LFRAME"))
            {
                // Frame prefixes only choose the element; LFRAMEWIDTH, for example, becomes a
                // width rule on FrameLeft.
                ConvertProperty(appearance, row, ExtractName(propertyName, "LFRAME"), topLevelProperty ?? "LFRAME");
            }
            else if (propertyName.StartsWith("TFRAME"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "TFRAME"), topLevelProperty ?? "TFRAME");
            }
            else if (propertyName.StartsWith("RFRAME"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "RFRAME"), topLevelProperty ?? "RFRAME");
            }
            else if (propertyName.StartsWith("BFRAME"))
            {
                ConvertProperty(appearance, row, ExtractName(propertyName, "BFRAME"), topLevelProperty ?? "BFRAME");
            }
            else
            {
                // For an unprefixed name the name itself becomes the top-level property, so a case
                // such as QHEIGHT resolves its element through GetElementType(QHEIGHT), which
                // gives QuestionBackground.
                topLevelProperty = topLevelProperty ?? propertyName;
                var appearanceName = useTop ? topLevelProperty : propertyName;
                switch (appearanceName)
                {
                    case "BNB":
                    case "TNB":
                        ConvertNavigationProperty(appearance, propertyName, value, topLevelProperty);
                        break;

                    case "CDF":
                        appearance.CSS.Add(new ThemeProperty(PAGE_BACKGROUND_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;

                    case "BGHPOS":
                    case "BGVPOS":
                        value = AppearanceConverter.GetBackgroundPosition(value);
                        // Horizontal and vertical positions arrive as separate rows and are merged
                        // into one value with the vertical word first whatever the row order.
                        // Example: BGHPOS 4 gives left, then BGVPOS 0 gives top left; in the
                        // reverse order, top and then left also end as top left.
                        // FindPropertyInStyle splits the pair again on extraction.
                        var item = appearance.CSS.FirstOrDefault(x => x.Element == PAGE_BACKGROUND_TYPE && x.Property == "background-position");
                        if (item == null)
                            appearance.CSS.Add(new ThemeProperty(PAGE_BACKGROUND_TYPE, "background-position", value));
                        else
                            item.Value = topLevelProperty == "BGVPOS" ? value + " " + item.Value : item.Value + " " + value;
                        break;

                    case "BGIMAGE":
                        appearance.Definitions.Add(new ThemeProperty(PAGE_BACKGROUND_TYPE, IMAGE_PROPERTY, value));
                        break;

                    case "CENTERED":
                        // Convert.ToBoolean accepts True or False in any case and throws for other
                        // text, unlike CUSTINPUT below, which falls back to false.
                        var centered = System.Convert.ToBoolean(value);
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "text-align", centered ? "center" : "left"));
                        break;
                    case "CUSTINPUT":
                        bool boolValue = false;
                        // An unparsable value is stored as False, so the definition text is always
                        // True or False.
                        if (!bool.TryParse(value, out boolValue))
                        {
                            boolValue = false;
                        }
                        appearance.Definitions.Add(new ThemeProperty(CUSTOM_INPUT, TEXT_PROPERTY, boolValue.ToString()));
                        break;
                    case "CBIMG":
                        appearance.Definitions.Add(new ThemeProperty(CHECK_BOX_TYPE, IMAGE_PROPERTY, value));
                        break;
                    case "RBIMG":
                        appearance.Definitions.Add(new ThemeProperty(RADIO_BUTTON_TYPE, IMAGE_PROPERTY, value));
                        break;
                    case "CONTENT":
                        // The HTML passes through SchemeHelper.FixHtmlFragments and is stored
                        // under the pseudo-property html, which ExtractProperty turns back into
                        // the prefix plus CONTENT.
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "html", SchemeHelper.FixHtmlFragments(value)));
                        break;
                    case "TTFCW":
                        // TTFCW sets the width of GridRowHeader; ExtractProperty maps a width on
                        // that element (prefix TTCBG) back to TTFCW.
                        appearance.CSS.Add(new ThemeProperty(GRID_ROW_HEADER_TYPE, "width", value));
                        break;
                    case "CCHOIX":
                        AppearanceConverter.ConvertFontValues(appearance, CHOICE_TEXT_TYPE, null, topLevelProperty, value);
                        break;
                    case "COLOR":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                    case "CEMSG":
                        AppearanceConverter.ConvertFontValues(appearance, ERROR_MESSAGE_TYPE, null, topLevelProperty, value);
                        break;
                    case "FONT":
                        // The stripped prefix chooses the element, so EDITFONT styles EditBox and
                        // TXTAREAFONT styles TextArea.
                        AppearanceConverter.ConvertFontValues(appearance, GetElementType(topLevelProperty), null, topLevelProperty, value);
                        break;

                    case "CGT":
                        AppearanceConverter.ConvertFontValues(appearance, QUESTION_TEXT_TYPE, null, topLevelProperty, value);
                        break;
                    case "CMESS":
                        AppearanceConverter.ConvertFontValues(appearance, MESSAGE_TEXT_TYPE, null, topLevelProperty, value);
                        break;
                    case "ALIASFONT":
                        AppearanceConverter.ConvertFontValues(appearance, QUESTION_NAME_TYPE, null, topLevelProperty, value);
                        break;
                    case "CREF":
                        AppearanceConverter.ConvertFontValues(appearance, RECALL_TEXT_TYPE, null, topLevelProperty, value);
                        break;
                    case "SCREENFONT":
                        AppearanceConverter.ConvertFontValues(appearance, SCREEN_TEXT_TYPE, null, topLevelProperty, value);
                        break;
                    case "CPT":
                        AppearanceConverter.ConvertFontValues(appearance, SHORT_LABEL_TYPE, null, topLevelProperty, value);
                        break;
                    case "FSLAYOUT":
                        // Legacy 0 becomes horizontal and any other value vertical.
                        appearance.CSS.Add(new ThemeProperty(FRAME_SET_TYPE, "layout", GetFrameSetLayout(value)));
                        break;
                    case "HALIGN":
                        // HALIGN sets float on QuestionBackground; on extraction a float on prefix
                        // Q is renamed with H so the row name rebuilds as HALIGN.
                        appearance.CSS.Add(new ThemeProperty(QUESTION_BACKGROUND_TYPE, "float", GetFloatValue(value)));
                        break;
                    case "HEADTAG":
                        appearance.Definitions.Add(new ThemeProperty(CUSTOM_HEAD, TEXT_PROPERTY, SchemeHelper.FixHtmlFragments(value)));
                        break;

                    case "IMAGE":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "background-image", value));
                        break;
                    case "ORBGC":
                        appearance.CSS.Add(new ThemeProperty(GRID_ROW_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                    case "PRBGC":
                        appearance.CSS.Add(new ThemeProperty(GRID_ALTERNATE_ROW_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                    case "HEIGHT":
                    case "QHEIGHT":
                        // HEIGHT takes its element from the stripped prefix, QHEIGHT from its own
                        // name (QuestionBackground).
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "height", value));
                        break;
                    case "PFOOTER":
                        appearance.Definitions.Add(new ThemeProperty(PAGE_FOOTER_TYPE, TEXT_PROPERTY, SchemeHelper.FixHtmlFragments(value)));
                        break;
                    case "PHEADER":
                        appearance.Definitions.Add(new ThemeProperty(PAGE_HEADER_TYPE, TEXT_PROPERTY, SchemeHelper.FixHtmlFragments(value)));
                        break;
                    case "PB":
                        ConvertProgressBarProperty(appearance, propertyName, value, topLevelProperty);
                        break;
                    case "BGREPEAT":
                        appearance.CSS.Add(new ThemeProperty(PAGE_BACKGROUND_TYPE, "background-repeat", GetBackgroundRepeat(value)));
                        break;
                    case "RESIZABLE":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "resizable", value));
                        break;
                    case "SCROLLING":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "scroll", GetScrollingType(value)));
                        break;
                    case "SIZE":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "size", value));
                        break;
                    case "SEPARATORLOC":
                        // The key is the lowercase type so that ExtractProperty's case-sensitive
                        // switch sends it to the separator case, apart from the navigation bar's
                        // uppercase TYPE key.
                        appearance.CSS.Add(new ThemeProperty(SEPARATOR_TYPE, TYPE_PROPERTY.ToLower(), GetSeparatorLocation(value)));
                        break;
                    case "TTCBG":
                        // TTCBG colors the row header and TTRBG the column header; ExtractType
                        // maps these two elements back to the same names.
                        appearance.CSS.Add(new ThemeProperty(GRID_ROW_HEADER_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                    case "TTRBG":
                        appearance.CSS.Add(new ThemeProperty(GRID_COLUMN_HEADER_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                    case "VALIGN":
                        // GetVerticalAlignValue returns an enum member name or middle.
                        appearance.CSS.Add(new ThemeProperty(QUESTION_BACKGROUND_TYPE, "vertical-align", GetVerticalAlignValue(value)));
                        break;
                    case "QWIDTH":
                    case "WIDTH":
                        appearance.CSS.Add(new ThemeProperty(GetElementType(topLevelProperty), "width", value));
                        break;
                    case "ODDCHOICESROWBGC":
                        // ConvertColor turns -1 into inherit, which ExtractColor reads back as -1
                        // when the row is written out again.
                        appearance.CSS.Add(new ThemeProperty(RADIO_CHECKBOX_ROW_TYPE, "background-color", ConvertColor(value)));
                        break;
                    case "PARCHOICESROWBGC":
                        appearance.CSS.Add(new ThemeProperty(RADIO_CHECKBOX_ALTERNATE_ROW_TYPE, "background-color", AppearanceConverter.ConvertColor(value)));
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a progress-bar suffix to an element and key after putting the parent in front of
        /// it. A null parent leaves propertyName as given, since null plus a string is that string,
        /// so callers pass either the full PB name or PB as parent. Names not listed add nothing.
        /// </summary>
        public static void ConvertProgressBarProperty(Appearance appearance, string propertyName, string value, string parent = null)
        {
            propertyName = parent + propertyName;
            // Only the two color entries are converted, before the switch; every other case stores
            // the value as given.
            if (propertyName == "PBBGCOLOR" || propertyName == "PBPROGRESS")
            {
                value = AppearanceConverter.ConvertColor(value);
            }
            switch (propertyName)
            {
                case "PBALIGN":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_SIDE_CONTAINER_TYPE, "vertical-align", GetVerticalAlignValue(value)));
                    break;
                case "PBBGCOLOR":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_BG_TYPE, "background-color", value));
                    break;
                case "PBFONT":
                    // The font text is split into separate CSS rules on the ProgressBar element
                    // with PB as parent.
                    AppearanceConverter.ConvertFontValues(appearance, PROGRESS_BAR_TYPE, null, parent, value);
                    break;
                case "PBHEIGHT":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_BG_TYPE, "height", value));
                    break;
                case "PBLOC":
                    appearance.Definitions.Add(new ThemeProperty(PROGRESS_BAR_TYPE, LOCATION, GetProgressBarLocationValue(value)));
                    break;
                case "PBPROGRESS":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_BAR_TYPE, "background-color", value));
                    break;
                case "PBSHOWPERCENTAGE":
                    // Show-percentage and show-text use the key constant as element, VISIBLE as
                    // property and ProgressBar as parent.
                    appearance.Definitions.Add(new ThemeProperty(SHOW_PERCENTAGE, VISIBLE_PROPERTY, value, PROGRESS_BAR_TYPE));
                    break;
                case "PBSHOWTEXT":
                    appearance.Definitions.Add(new ThemeProperty(SHOW_TEXT, VISIBLE_PROPERTY, value, PROGRESS_BAR_TYPE));
                    break;
                case "PBSTARTQ":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_TYPE, PROGRESS_BAR_START_QUESTION, value));
                    break;
                case "PBENDQ":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_TYPE, PROGRESS_BAR_END_QUESTION, value));
                    break;
                case "PBTEXT":
                    appearance.Definitions.Add(new ThemeProperty(PROGRESS_BAR_TYPE, TEXT_PROPERTY, value, PROGRESS_BAR_TYPE));
                    break;
                case "PBVISIBLE":
                    appearance.Definitions.Add(new ThemeProperty(PROGRESS_BAR_TYPE, VISIBLE_PROPERTY, value));
                    break;
                case "PBWIDTH":
                    appearance.CSS.Add(new ThemeProperty(PROGRESS_BAR_BG_TYPE, "width", value));
                    break;
            }
        }

        /// <summary>
        /// Maps a navigation-bar suffix (the name with BNB or TNB removed) to rules on the bar
        /// container or its button element. Parent BNB selects the bottom container and bottom
        /// button; any other parent, null included, selects the top ones. Button captions, tooltips
        /// and visibility become definitions keyed by the button type from GetButtonKey, with the
        /// container as parent.
        /// </summary>
        public static void ConvertNavigationProperty(Appearance appearance, string propertyName, string value, string parent = null)
        {
            if (propertyName == "BTNCOLOR" || propertyName == "COLOR")
            {
                value = ConvertColor(value);
            }
            else if (propertyName == "STYLE")
            {
                // Enum.Parse accepts a member name or a number and throws for text that is
                // neither.
                value = Enum.Parse(typeof(System.Web.UI.WebControls.BorderStyle), value).ToString();
            }
            string container = parent == "BNB" ? NAVIGATION_BAR_BOTTOM_CONTAINER_TYPE : NAVIGATION_BAR_TOP_CONTAINER_TYPE;
            string elementButton = container == NAVIGATION_BAR_BOTTOM_CONTAINER_TYPE ? NAVIGATION_BOTTOM_BUTTON : NAVIGATION_TOP_BUTTON;
            switch (propertyName)
            {
                case "ALIGN":
                    string align = GetFloatValue(value);
                    appearance.CSS.Add(new ThemeProperty(container, "float", align));
                    break;

                case "BACKBTN":
                case "NEXTBTN":
                case "QUITBTN":
                case "INTBTN":
                case "RESETBTN":
                    // Example: NEXTBTN under BNB gives a NextButton TEXT definition with parent
                    // NavigationBarBottomContainer; FindPropertyInStyle later joins the parent's
                    // BNB with NEXT to find the BNBNEXT rows.
                    appearance.Definitions.Add(new ThemeProperty(GetButtonKey(propertyName), TEXT_PROPERTY, value, container));
                    break;

                case "INTHINT":
                case "BACKHINT":
                case "NEXTHINT":
                case "QUITHINT":
                case "RESETHINT":
                    appearance.Definitions.Add(new ThemeProperty(GetButtonKey(propertyName), TOOLTIP_PROPERTY, value, container));
                    break;

                case "BACKBTNVISIBLE":
                case "NEXTBTNVISIBLE":
                case "QUITBTNVISIBLE":
                case "INTBTNVISIBLE":
                case "RESETBTNVISIBLE":
                    appearance.Definitions.Add(new ThemeProperty(GetButtonKey(propertyName), VISIBLE_PROPERTY, value, container));
                    break;

                case "BTNCOLOR":
                    appearance.CSS.Add(new ThemeProperty(elementButton, "background-color", value, container));
                    break;

                case "BTNFONT":
                    // Button fonts land on the bottom or top navigation button element, with the
                    // container as parent.
                    AppearanceConverter.ConvertFontValues(appearance, elementButton, null, container, value);
                    break;

                case "TYPE":
                    appearance.Definitions.Add(new ThemeProperty(container, TYPE_PROPERTY, value));
                    break;

                case "VISIBLE":
                    appearance.Definitions.Add(new ThemeProperty(container, VISIBLE_PROPERTY, value));
                    break;
            }
        }

        /// <summary>
        /// Extract the name of an old CC property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="key">The key.</param>
        /// <returns>The property name without its first occurrence of the key.</returns>
        public static string ExtractName(string propertyName, string key)
        {
            // Removes only the first occurrence, wherever it is; every caller tests StartsWith
            // first, so in practice this strips the prefix. Regex.Escape keeps the key literal.
            // Example: ExtractName(TTBORDERCOLOR, TT) gives BORDERCOLOR.
            var reg = new Regex(Regex.Escape(key));
            return reg.Replace(propertyName, string.Empty, 1);
        }

        /// <summary>
        /// Get the element type from the old CC properties regex.
        /// </summary>
        /// <param name="ccPropertyName">The property name.</param>
        /// <returns></returns>
        public static string GetElementType(string ccPropertyName)
        {
            // Names with no case, such as PB or an unprefixed FONT, give an empty element string.
            string result = string.Empty;
            switch (ccPropertyName)
            {
                case "CSEP":
                    result = SEPARATOR_TYPE;
                    break;

                case "TXTAREA":
                    result = TEXT_AREA_TYPE;
                    break;

                case "TT":
                    result = GRID_TYPE;
                    break;

                case "DROPDOWN":
                    result = DROP_DOWN_TYPE;
                    break;

                case "EDIT":
                    result = EDIT_TYPE;
                    break;

                case "LFRAME":
                    result = LEFT_FRAME_TYPE;
                    break;

                case "RFRAME":
                    result = RIGHT_FRAME_TYPE;
                    break;

                case "TFRAME":
                    result = TOP_FRAME_TYPE;
                    break;

                case "BFRAME":
                    result = BOTTOM_FRAME_TYPE;
                    break;

                case "TNB":
                    result = NAVIGATION_BAR_TOP_CONTAINER_TYPE;
                    break;

                case "BNB":
                    result = NAVIGATION_BAR_BOTTOM_CONTAINER_TYPE;
                    break;

                case "QHEIGHT":
                case "QWIDTH":
                    result = QUESTION_BACKGROUND_TYPE;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Convert a stored color value to Hex.
        /// </summary>
        /// <param name="value">The stored color value.</param>
        /// <returns>An hex value.</returns>
        public static string ConvertColor(string value)
        {
            // -1 marks an unset color and becomes inherit.
            var color = "inherit";
            if (value != "-1")
            {
                // Only the red, green and blue bytes of the color from AppearanceSettings.GetColor
                // are used, each as two uppercase hex digits, so R 255, G 128, B 0 gives #FF8000.
                var htmlColor = DirectoryServer.ProjectManagement.AppearanceSettings.GetColor(value);
                color = "#" + htmlColor.R.ToString("X2") + htmlColor.G.ToString("X2") + htmlColor.B.ToString("X2");
            }
            return color;
        }

        /// <summary>
        /// Convert an old CC element font style to a DIV css element.
        /// </summary>
        /// <param name="appearance">The appearance .</param>
        /// <param name="element">The element type.</param>
        /// <param name="elements">A collection of element types.</param>
        /// <param name="parent">The optional parent element.</param>
        /// <param name="value">The font style value.</param>
        public static void ConvertFontValues(Appearance appearance, string element, string[] elements, string parent, string value)
        {
            // The value is a semicolon list of KEY=VALUE pairs, for example
            // FACE=Arial;SIZE=5;BOLD=True, and each pair becomes one CSS rule: font-family Arial,
            // font-size 18pt, font-weight bold. Keys are matched case-insensitively; a key not in
            // the switch is kept as written, together with its value.
            string[] fonts = value.Split(';');
            foreach (var font in fonts)
            {
                var prop = font.Split('=');
                switch (prop[0].ToUpper())
                {
                    case "FACE":
                        prop[0] = "font-family";
                        break;

                    case "COLOR":
                        prop[0] = "color";
                        prop[1] = !string.IsNullOrEmpty(prop[1]) ? ConvertColor(prop[1]) : "";
                        break;

                    case "SIZE":
                        prop[0] = "font-size";
                        // An empty size falls back to legacy size 2 (10pt); non-numeric text makes
                        // Convert.ToInt32 throw.
                        var size = !string.IsNullOrEmpty(prop[1]) ? System.Convert.ToInt32(prop[1]) : 2;
                        prop[1] = GetSizeValue(size);
                        break;

                    case "BOLD":
                        prop[0] = "font-weight";
                        // Convert.ToBoolean needs True or False in any case here; an empty value
                        // throws.
                        prop[1] = !System.Convert.ToBoolean(prop[1]) ? "normal" : "bold";
                        break;

                    case "ITALIC":
                        prop[0] = "font-style";
                        prop[1] = !System.Convert.ToBoolean(prop[1]) ? "normal" : "italic";
                        break;

                    case "UNDERLINE":
                        prop[0] = "text-decoration";
                        prop[1] = !System.Convert.ToBoolean(prop[1]) ? "none" : "underline";
                        break;
                }

                // elements, when given, takes precedence and the rule is copied to each listed
                // element; every call in this class passes null, so element is used.
                if (elements != null)
                {
                    foreach (var e in elements)
                    {
                        appearance.CSS.Add(new ThemeProperty(e, prop[0], prop[1], parent));
                    }
                }
                else if (element != null)
                {
                    appearance.CSS.Add(new ThemeProperty(element, prop[0], prop[1], parent));
                }
            }
        }

        /// <summary>
        /// Convert an old CC element border style to a DIV css element.
        /// </summary>
        /// <param name="appearance">The appearance .</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="parent">The optionnal parent.</param>
        /// <param name="value">The border style value.</param>
        public static void ConvertBorderValues(Appearance appearance, string propertyName, string parent, string value)
        {
            // propertyName is the part after BORDER (COLOR, WIDTH, STYLE, LOCATION) and parent is
            // the prefix that chooses the element. Each value becomes border- plus the lowercase
            // name, so WIDTH 2 gives border-width 2 unchanged.
            if (propertyName == "COLOR")
            {
                value = ConvertColor(value);
            }
            else if (propertyName == LOCATION)
            {
                // LOCATION writes its own side rules and returns an empty string, so the check
                // below adds no border-location rule for it.
                value = ConvertBorderLocation(appearance, parent, value);
            }
            else if (propertyName == "STYLE")
            {
                value = GetStyle(value);
            }
            if (!string.IsNullOrEmpty(value))
            {
                appearance.CSS.Add(new ThemeProperty(GetElementType(parent), "border-" + propertyName.ToLower(), value));
            }
        }

        /// <summary>
        /// Enum.TryParse accepts a member name or any integer text; anything else gives an empty
        /// string. The result is the member name, or the bare number for an integer that names no
        /// member.
        /// </summary>
        public static string GetProgressBarLocationValue(string value)
        {
            ProgressBarLocation loc;
            var result = string.Empty;
            if (Enum.TryParse(value, out loc))
            {
                result = loc.ToString();
            }
            return result;
        }

        /// <summary>
        /// Convert an old CC font size to a css size.
        /// </summary>
        /// <param name="value">The old font size value.</param>
        /// <returns>The size.</returns>
        public static string GetSizeValue(int value)
        {
            // Legacy sizes 1 to 7 map to 8, 10, 12, 14, 18, 24 and 36 points; any other number
            // gives 10pt, the same as size 2. GetSizeValue(string) is the reverse mapping.
            var result = "10pt";
            switch (value)
            {
                case 1:
                    result = "8pt";
                    break;

                case 2:
                    result = "10pt";
                    break;

                case 3:
                    result = "12pt";
                    break;

                case 4:
                    result = "14pt";
                    break;

                case 5:
                    result = "18pt";
                    break;

                case 6:
                    result = "24pt";
                    break;

                case 7:
                    result = "36pt";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Convert an old CC border style value to a css style string.
        /// </summary>
        /// <param name="value">The old CC value.</param>
        /// <returns>The css value.</returns>
        public static string GetStyle(string value)
        {
            // Enum.Parse also accepts a number, so a stored number becomes the lowercase name of
            // that member; text that is neither a name nor a number throws.
            return Enum.Parse(typeof(HtmlBorder.BorderStyle), value).ToString().ToLower();
        }

        public static string GetSeparatorLocation(string value)
        {
            // Returns the SeparatorLocation member name; ExtractSeparatorLocation parses the name
            // back to its number.
            return Enum.Parse(typeof(SeparatorLocation), value).ToString();
        }

        public static string GetScrollingType(string value)
        {
            // Returns the ScrollingOption member name; ExtractScrollOption parses it back to its
            // number.
            return Enum.Parse(typeof(ScrollingOption), value).ToString();
        }

        /// <summary>
        /// Convert the border location old CC value to css border style properties.
        /// </summary>
        /// <param name="appearance">The appearance.</param>
        /// <param name="parent">The parent element.</param>
        /// <param name="value">The border location value.</param>
        /// <returns>The string conversion.</returns>
        public static string ConvertBorderLocation(Appearance appearance, string parent, string value)
        {
            // Legacy codes 1 to 4 keep one side and set the other three border styles to none: 1
            // keeps top, 2 right, 3 bottom, 4 left. Any other code adds nothing. The element comes
            // from the parent prefix.
            var element = GetElementType(parent);
            switch (value.Trim())
            {
                case "1":
                    appearance.CSS.Add(new ThemeProperty(element, "border-right-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-bottom-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-left-style", "none"));
                    break;

                case "2":
                    appearance.CSS.Add(new ThemeProperty(element, "border-top-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-bottom-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-left-style", "none"));
                    break;

                case "3":
                    appearance.CSS.Add(new ThemeProperty(element, "border-top-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-right-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-left-style", "none"));
                    break;

                case "4":
                    appearance.CSS.Add(new ThemeProperty(element, "border-top-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-right-style", "none"));
                    appearance.CSS.Add(new ThemeProperty(element, "border-bottom-style", "none"));
                    break;
            }
            return string.Empty;
        }

        public static string GetButtonKey(string property)
        {
            // Chooses the button type by the leading word of the suffix: NEXT, QUIT, INT
            // (TerminateButton) and RESET (ClearButton); any other start, such as BACK, gives
            // BackButton. Example: RESETHINT gives ClearButton.
            var result = BACK_BUTTON_TYPE;
            if (property.StartsWith("NEXT"))
            {
                result = NEXT_BUTTON_TYPE;
            }
            else if (property.StartsWith("QUIT"))
            {
                result = QUIT_BUTTON_TYPE;
            }
            else if (property.StartsWith("INT"))
            {
                result = TERMINATE_BUTTON_TYPE;
            }
            else if (property.StartsWith("RESET"))
            {
                result = CLEAR_BUTTON_TYPE;
            }
            return result;
        }

        /// <summary>
        /// Converter the value to a CSS align propety.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The old CC value converted to a string.</returns>
        public static string GetFloatValue(string value)
        {
            // 0 is left, 1 is right, anything else none; ExtractFloatValue maps none back to 2.
            switch (value)
            {
                case "0":
                    return "left";

                case "1":
                    return "right";

                default:
                    return "none";
            }
        }

        /// <summary>
        /// Converter the frameset layout value to a CSS align propety.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The old CC value converted to a string.</returns>
        public static string GetFrameSetLayout(string value)
        {
            // Only 0 is horizontal; every other value, empty included, is vertical.
            switch (value)
            {
                case "0":
                    return "horizontal";

                default:
                    return "vertical";
            }
        }

        /// <summary>
        /// Enum.TryParse accepts names and numbers, and the member name is returned as the enum
        /// spells it; ExtractVerticalAlignValue compares without case when reading it back.
        /// </summary>
        public static string GetVerticalAlignValue(string value)
        {
            VerticalAlignment align;
            var result = "middle";
            if (Enum.TryParse(value, out align))
            {
                // The Top member counts as "middle", like a value that fails to parse. The other
                // members are passed through by name.
                result = align == VerticalAlignment.Top ? result : align.ToString();
            }
            return result;
        }

        /// <summary>
        /// Get the background repeat value.
        /// </summary>
        /// <param name="value">The background value.</param>
        /// <returns>The string value.</returns>
        public static string GetBackgroundRepeat(string value)
        {
            // Codes 0, 1 and 2 give repeat, repeat-x and repeat-y; any other code gives no-repeat,
            // which ExtractBackgroundRepeat stores back as 3.
            var result = "no-repeat";
            switch (value.Trim())
            {
                case "1":
                    result = "repeat-x";
                    break;

                case "2":
                    result = "repeat-y";
                    break;

                case "0":
                    result = "repeat";
                    break;
            }
            return result;
        }

        public static string GetBackgroundPosition(string value)
        {
            // Codes 0, 1, 2, 4 and 5 give top, bottom, center, left and right; 3 or any other code
            // gives none. ExtractBackgroundPosition maps these words back, with none and other
            // words becoming 3.
            var result = "none";

            switch (value.Trim())
            {
                case "0":
                    result = "top";
                    break;

                case "1":
                    result = "bottom";
                    break;

                case "2":
                    result = "center";
                    break;

                case "4":
                    result = "left";
                    break;

                case "5":
                    result = "right";
                    break;
            }
            return result;
        }

        public static string ConvertToHtml(string content)
        {
            // Undoes the line-break and quote escaping of ExtractHtml: _BR_ becomes a CRLF and
            // &#34 a double quote. Null gives an empty string.
            if (content == null)
            {
                return string.Empty;
            }
            content = content.Replace("_BR_", "\r\n");
            content = content.Replace("&#34", "\"");
            return content;
        }
        /// <summary>
        /// Extract an Appearance to an styles datatable.
        /// </summary>
        /// <param name="appearance">The appearance value.</param>
        /// <returns>The styles datatable,.</returns>
        public static DataTable ExtractAppearance(Appearance appearance)
        {
            // Builds a new two-column table and adds rows, since addNew is true. Definitions are
            // written before CSS, so a CSS entry that resolves to the same row overwrites a
            // definition's value.
            var dt = new DataTable();
            dt.Columns.AddRange(new[] { new DataColumn("PropertyName"), new DataColumn("PropertyValue") });
            // FindPropertyInStyle renames and re-values each ThemeProperty in place, so the
            // Appearance comes back holding legacy names and stored values.
            foreach (var definition in appearance.Definitions)
            {
                FindPropertyInStyle(dt, definition, true);
            }

            foreach (var css in appearance.CSS)
            {
                FindPropertyInStyle(dt, css, true);
            }
            return dt;
        }
        /// <summary>
        /// Extract an Appearance to an styles projects dataset.
        /// </summary>
        /// <param name="appearance">The appearance value.</param>
        /// <param name="currentStyle">The existing project dataset.</param>
        /// <returns>The project dataset.</returns>
        public static DataSet Extract(Appearance appearance, DataSet currentStyle)
        {
            // Only the first table of the DataSet is updated, in place, and the same DataSet is
            // returned. addNew is false, so a property with no unique matching row is dropped
            // instead of added.
            var table = currentStyle.Tables[0];
            foreach (var definition in appearance.Definitions)
            {
                FindPropertyInStyle(table, definition, false);
            }

            foreach (var css in appearance.CSS)
            {
                FindPropertyInStyle(table, css, false);
            }
            return currentStyle;
        }
        /// <summary>
        /// Extract an Appearance to an styles datatable.
        /// </summary>
        /// <param name="appearance">The appearance value.</param>
        /// <param name="currentStyle">The existing style project datatable.</param>
        /// <returns>The project datatable.</returns>
        public static DataTable Extract(Appearance appearance, DataTable currentStyle)
        {
            // Same as the DataSet overload but on the given table, which is updated in place and
            // returned; the Appearance entries are rewritten to legacy names as a side effect.
            foreach (var definition in appearance.Definitions)
            {
                FindPropertyInStyle(currentStyle, definition, false);
            }

            foreach (var css in appearance.CSS)
            {
                FindPropertyInStyle(currentStyle, css, false);
            }
            return currentStyle;
        }

        public static void FindPropertyInStyle(DataTable dt, ThemeProperty tp, bool addNew)
        {
            // The element is mapped to its legacy prefix; an element with no mapping gives an
            // empty prefix.
            var elementType = AppearanceConverter.ExtractType(tp.Element);
            // Button types are qualified by their navigation bar: a NextButton with parent
            // NavigationBarBottomContainer becomes BNBNEXT, the prefix its legacy rows share
            // (BNBNEXTBTN, BNBNEXTHINT, BNBNEXTBTNVISIBLE).
            if (AppearanceConverter.IsButton(elementType) && !string.IsNullOrEmpty(tp.Parent))
            {
                var parent = ExtractType(tp.Parent);
                if (!string.IsNullOrEmpty(parent))
                {
                    elementType = parent + elementType;
                }
            }
            // A combined position such as top left is split: this entry becomes the -h part and a
            // copy with the same value is sent through first as the -v part, and
            // ExtractBackgroundPosition later picks the word each part needs.
            if (tp.Property == "background-position")
            {
                tp.Property = "background-position-h";
                FindPropertyInStyle(dt, new ThemeProperty(tp.Element, "background-position-v", tp.Value, tp.Value), addNew);
            }

            // LIKE with % on both sides is a substring match, so several rows can share one
            // prefix.
            var rows = dt.Select("PropertyName like '%" + elementType + "%'");
            // Several hits, or a single hit on an element whose value needs reshaping (row colors,
            // single-font elements, FSLAYOUT), go through ExtractProperty, which rewrites
            // tp.Property to the full legacy name; the second search then matches names ending
            // with it. Example: BNBNEXT with TEXT becomes BNBNEXTBTN, which leaves out
            // BNBNEXTBTNVISIBLE. A single hit on any other element is updated with tp.Value as it
            // stands.
            if (rows.Length > 1 || (rows.Length == 1 && (AppearanceConverter.IsRowColorProperty(elementType) || AppearanceConverter.IsFontSingleProperty(elementType) || AppearanceConverter.MustBeConvertedProperty(elementType))))
            {
                // Find the good appearance property to update
                AppearanceConverter.ExtractProperty(dt, tp, elementType, rows.Length == 1);
                // Quotes in the name are doubled for the filter syntax; a null Property searches
                // for an empty suffix.
                rows = dt.Select("PropertyName like '%" + (tp.Property ?? string.Empty).Replace("'", "''") + "'");
            }

            // Only an unambiguous match is updated; zero or several matches fall through to the
            // addNew branch.
            if (rows.Length == 1)
            {
                // Header, footer and custom-head HTML is stored in an escaped form, with line
                // breaks as _BR_ and quotes as &#34. ExtractHtml applies that form before the
                // value is written.
                if (elementType == "HEADTAG" || elementType == "PHEADER" || elementType == "PFOOTER")
                {
                    tp.Value = AppearanceConverter.ExtractHtml(tp.Value);
                }
                rows[0]["PropertyValue"] = tp.Value;
            }
            else if (addNew)
            {
                if (elementType == "HEADTAG" || elementType == "PHEADER" || elementType == "PFOOTER")
                {
                    tp.Value = AppearanceConverter.ExtractHtml(tp.Value);
                }
                // The appended row is named by the legacy prefix, not by any name ExtractProperty
                // may have built, and holds tp.Value.
                dt.Rows.Add(new[] { elementType, tp.Value });
            }
        }

        /// <summary>
        /// Extract a type for a given theme appearance element type.
        /// </summary>
        /// <param name="elementTypeName">The element type name.</param>
        /// <returns>The old CC element type.</returns>
        public static string ExtractType(string elementTypeName)
        {
            // Element names with no case give an empty string. Several elements share a prefix:
            // every progress-bar part maps to PB, navigation containers and buttons to BNB or TNB,
            // and CUSTOM_HEAD and PageSetup to HEADTAG.
            var type = string.Empty;
            switch (elementTypeName)
            {
                case BACK_BUTTON_TYPE:
                    type = "BACK";
                    break;

                case BOTTOM_FRAME_TYPE:
                    type = "BFRAME";
                    break;

                case CHECK_BOX_TYPE:
                    type = "CBIMG";
                    break;

                case CHOICE_TEXT_TYPE:
                    type = "CCHOIX";
                    break;

                case CLEAR_BUTTON_TYPE:
                    type = "RESET";
                    break;

                case DROP_DOWN_TYPE:
                    type = "DROPDOWN";
                    break;

                case EDIT_TYPE:
                    type = "EDIT";
                    break;

                case ERROR_MESSAGE_CONTAINER_TYPE:
                case ERROR_MESSAGE_TYPE:
                    type = "CEMSG";
                    break;

                case FRAME_SET_TYPE:
                    type = "FSLAYOUT";
                    break;

                case GRID_ALTERNATE_ROW_TYPE:
                    type = "PRBGC";
                    break;

                case GRID_COLUMN_HEADER_TYPE:
                    type = "TTRBG";
                    break;

                case GRID_ROW_HEADER_TYPE:
                    type = "TTCBG";
                    break;

                case GRID_ROW_TYPE:
                    type = "ORBGC";
                    break;

                case GRID_TYPE:
                    type = "TT";
                    break;

                case LEFT_FRAME_TYPE:
                    type = "LFRAME";
                    break;

                case MESSAGE_TEXT_TYPE:
                    type = "CMESS";
                    break;

                case NAVIGATION_BAR_BOTTOM_CONTAINER_TYPE:
                case NAVIGATION_BAR_BOTTOM_TYPE:
                case NAVIGATION_BOTTOM_BUTTON:
                    type = "BNB";
                    break;

                case NAVIGATION_BAR_TOP_TYPE:
                case NAVIGATION_TOP_BUTTON:
                case NAVIGATION_BAR_TOP_CONTAINER_TYPE:
                    type = "TNB";
                    break;

                case NEXT_BUTTON_TYPE:
                    type = "NEXT";
                    break;

                case PAGE_BACKGROUND_TYPE:
                    type = "BG";
                    break;

                case PAGE_FOOTER_TYPE:
                    type = "PFOOTER";
                    break;

                case PAGE_HEADER_TYPE:
                    type = "PHEADER";
                    break;

                case CUSTOM_HEAD:
                case PAGE_SETUP_TYPE:
                    type = "HEADTAG";
                    break;

                case PROGRESS_BAR_TYPE:
                case PROGRESS_BAR_BG_TYPE:
                case PROGRESS_BAR_END_QUESTION:
                case PROGRESS_BAR_BAR_TYPE:
                case PROGRESS_BAR_START_QUESTION:
                case PROGRESS_BAR_CONTAINER_TYPE:
                case PROGRESS_BAR_SIDE_CONTAINER_TYPE:
                    type = "PB";
                    break;

                case QUESTION_BACKGROUND_TYPE:
                    type = "Q";
                    break;

                case QUESTION_NAME_CONTAINER_TYPE:
                case QUESTION_NAME_TYPE:
                    type = "ALIASFONT";
                    break;

                case QUESTION_TEXT_CONTAINER_TYPE:
                case QUESTION_TEXT_TYPE:
                    type = "CGT";
                    break;

                case QUIT_BUTTON_TYPE:
                    type = "QUIT";
                    break;

                case RADIO_BUTTON_TYPE:
                    type = "RBIMG";
                    break;

                case CUSTOM_INPUT:
                    type = "CUSTINPUT";
                    break;

                case RECALL_TEXT_TYPE:
                    type = "CREF";
                    break;

                case RIGHT_FRAME_TYPE:
                    type = "RFRAME";
                    break;

                case SCREEN_TEXT_TYPE:
                    type = "SCREENFONT";
                    break;

                case SEPARATOR_TYPE:
                    type = "CSEP";
                    break;

                case SHORT_LABEL_TYPE:
                    type = "CPT";
                    break;

                case TERMINATE_BUTTON_TYPE:
                    type = "INT";
                    break;

                case TEXT_AREA_TYPE:
                    type = "TXTAREA";
                    break;

                case TOP_FRAME_TYPE:
                    type = "TFRAME";
                    break;

                case RADIO_CHECKBOX_ROW_TYPE:
                    type = "ODDCHOICESROWBGC";
                    break;

                case RADIO_CHECKBOX_ALTERNATE_ROW_TYPE:
                    type = "PARCHOICESROWBGC";
                    break;
            }

            return type;
        }

        public static void ExtractProperty(DataTable dt, ThemeProperty tp, string type, bool foundProperty)
        {
            // Rewrites tp.Property to the full legacy name and tp.Value to the stored form, chosen
            // by the CSS or definition key. foundProperty is true when the prefix search hit
            // exactly one row, and several branches then keep the name instead of adding a suffix.
            // Any exception, for example from Enum.Parse or the color converter, is logged and
            // leaves tp changed only as far as it got.
            try
            {
                switch (tp.Property)
                {
                    case "font-family":
                    case "font-weight":
                    case "text-decoration":
                    case "color":
                    case "font-size":
                    case "font-style":
                        // Row-color elements have no font row, so their font keys are left alone.
                        if (!IsRowColorProperty(type))
                        {
                            ExtractElementFontValue(dt, type, tp);
                        }
                        break;

                    case "float":
                        // Question background alignment is stored as HALIGN, so the Q prefix is
                        // swapped before the name is built.
                        if (type == "Q")
                        {
                            type = "H";
                        }

                        if (!foundProperty)
                        {
                            tp.Property = type + "ALIGN";
                        }
                        tp.Value = ExtractFloatValue(tp.Value);
                        break;

                    case "width":
                        // Example: a QuestionBackground width of 600px gives QWIDTH with value
                        // 600; text without digits gives an empty value.
                        if (!foundProperty)
                            tp.Property = type + "WIDTH";

                        // The grid row header width is stored under TTFCW, replacing any name set
                        // above.
                        if (type == "TTCBG")
                            tp.Property = "TTFCW";

                        tp.Value = ExtractIntValue(tp.Value).ToString();
                        break;

                    case IMAGE_PROPERTY:
                        // Button images are stored under the button prefix plus BTN, other images
                        // under the prefix plus IMAGE, such as BGIMAGE for the page background.
                        tp.Property = IsButton(type) ? type + "BTN" : type + IMAGE_PROPERTY;
                        break;

                    case "resizable":
                        tp.Property = type + "RESIZABLE";
                        break;

                    case SHOW_TEXT:
                        tp.Property = "PBSHOWTEXT";
                        break;

                    case "text-align":
                        if (type == "CSEP")
                        {
                            tp.Property = type + CENTERED_PROPERTY;
                            // Separator centering is stored as TRUE or FALSE under CSEPCENTERED,
                            // which Convert.ToBoolean reads back.
                            tp.Value = tp.Value.Equals("center", StringComparison.OrdinalIgnoreCase).ToString().ToUpper();
                        }
                        else
                        {
                            tp.Property = type + "ALIGN";
                            // Other text-align values are stored as float codes: left 0, right 1,
                            // anything else 2.
                            tp.Value = ExtractFloatValue(tp.Value);
                        }
                        break;

                    case SHOW_PERCENTAGE:
                        tp.Property = "PBSHOWPERCENTAGE";
                        break;

                    case "background-color":
                        // ExtractColor returns a Win32 color integer, or -1 for an unset color; -1
                        // is still written, but only the six row-color elements get a legacy name
                        // for it.
                        tp.Value = ExtractColor(tp.Value).ToString();
                        if (tp.Value != "-1")
                        {
                            if (type == "TNB" || type == "BNB")
                            {
                                // Navigation bar colors belong to the buttons, so TNB becomes
                                // TNBBTN and the name below TNBBTNCOLOR, which
                                // ConvertNavigationProperty reads as BTNCOLOR.
                                type = type + "BTN";
                            }
                            if (tp.Element == PROGRESS_BAR_BAR_TYPE)
                            {
                                tp.Property = "PBPROGRESS";
                            }
                            else if (tp.Element == PROGRESS_BAR_BG_TYPE)
                            {
                                tp.Property = "PBBGCOLOR";
                            }
                            else if (tp.Element == PAGE_BACKGROUND_TYPE)
                            {
                                tp.Property = "CDF";
                            }
                            else
                            {
                                // With a single found row the name is the prefix itself, as for
                                // ORBGC or TTCBG; otherwise COLOR is appended, as in CSEPCOLOR.
                                tp.Property = foundProperty ? type : type + "COLOR";
                            }
                        }
                        else
                        {
                            if (tp.Element == RADIO_CHECKBOX_ROW_TYPE)
                            {
                                tp.Property = "ODDCHOICESROWBGC";
                            }
                            else if (tp.Element == RADIO_CHECKBOX_ALTERNATE_ROW_TYPE)
                            {
                                tp.Property = "PARCHOICESROWBGC";
                            }
                            else if (tp.Element == GRID_ROW_TYPE)
                            {
                                tp.Property = "ORBGC";
                            }
                            else if (tp.Element == GRID_ALTERNATE_ROW_TYPE)
                            {
                                tp.Property = "PRBGC";
                            }
                            else if (tp.Element == GRID_ROW_HEADER_TYPE)
                            {
                                tp.Property = "TTCBG";
                            }
                            else if (tp.Element == GRID_COLUMN_HEADER_TYPE)
                            {
                                tp.Property = "TTRBG";
                            }
                        }
                        break;

                    case "background-image":
                        tp.Property = type + IMAGE_PROPERTY;
                        break;

                    case "background-position-h":
                        tp.Property = type + "HPOS";
                        // Both parts carry the combined value; ExtractBackgroundPosition takes the
                        // word after the space for -h (horizontal false) and the first word for
                        // -v, matching ConvertProperty's vertical-first order. Example: top left
                        // gives BGHPOS 4 and BGVPOS 0.
                        tp.Value = ExtractBackgroundPosition(tp.Value, false).ToString();

                        break;

                    case "background-position-v":
                        tp.Property = type + "VPOS";
                        tp.Value = ExtractBackgroundPosition(tp.Value, true).ToString();
                        break;

                    case "background-repeat":
                        tp.Property = type + "REPEAT";
                        tp.Value = ExtractBackgroundRepeat(tp.Value).ToString();
                        break;

                    case "border-color":
                        if (!foundProperty)
                            tp.Property = type + "BORDERCOLOR";

                        // Border colors are stored as Win32 color integers, -1 when unset.
                        tp.Value = ExtractColor(tp.Value).ToString();
                        break;

                    case "border-width":
                        if (!foundProperty)
                            tp.Property = type + "BORDERWIDTH";

                        tp.Value = ExtractIntValue(tp.Value).ToString();
                        break;

                    case "border-style":
                        {
                            if (!foundProperty)
                                tp.Property = type + "BORDERSTYLE";

                            // Only the first word of a multi-side style is kept, title-cased with
                            // en-US rules and parsed by name against HtmlBorder.BorderStyle to its
                            // number. Example: solid none becomes Solid and then that member's
                            // number; a name not in the enum throws and is logged.
                            tp.Value = tp.Value.Trim();
                            if (tp.Value.IndexOf(' ') != -1)
                            {
                                tp.Value = tp.Value.Substring(0, tp.Value.IndexOf(' '));
                            }
                            TextInfo ti = new CultureInfo("en-US", false).TextInfo;
                            tp.Value = ti.ToTitleCase(tp.Value);
                            tp.Value = ((int)Enum.Parse(typeof(HtmlBorder.BorderStyle), tp.Value)).ToString();
                            break;
                        }
                    case PROGRESS_BAR_END_QUESTION:
                        tp.Property = "PBENDQ";
                        break;

                    case "height":
                        if (!foundProperty)
                            tp.Property = type + "HEIGHT";

                        tp.Value = ExtractIntValue(tp.Value).ToString();
                        break;

                    case "layout":
                        tp.Property = "FSLAYOUT";
                        // The layout word is parsed by name against FrameSetLayout, with case, and
                        // stored as its number; a word that matches no member throws and is
                        // logged.
                        tp.Value = ExtractFrameSetLayout(tp.Value);
                        break;

                    case "scroll":
                        tp.Property = type + "SCROLLING";
                        tp.Value = ExtractScrollOption(tp.Value);
                        break;

                    case "html":
                        tp.Property = type + "CONTENT";
                        // Frame content is escaped by ExtractHtml and stored under the prefix plus
                        // CONTENT, such as LFRAMECONTENT.
                        tp.Value = ExtractHtml(tp.Value);
                        break;

                    case "size":
                        if (!foundProperty)
                            tp.Property = type + "SIZE";

                        tp.Value = ExtractIntValue(tp.Value).ToString();
                        break;

                    case "type":

                        // Only the separator uses the lowercase type key; its location name is
                        // stored as the SeparatorLocation number.
                        if (type == "CSEP")
                        {
                            tp.Property = "SEPARATORLOC";
                            tp.Value = ExtractSeparatorLocation(tp.Value);
                        }
                        break;

                    case TEXT_PROPERTY:
                        // The bare prefix is kept when a single row was found; otherwise buttons
                        // get BTN (BNBNEXTBTN) and other elements TEXT.
                        tp.Property = type;

                        if (!foundProperty)
                        {
                            tp.Property = IsButton(type) ? type + "BTN" : type + TEXT_PROPERTY;
                        }
                        break;

                    case TOOLTIP_PROPERTY:
                        // Tooltips become the prefix plus HINT, such as BNBNEXTHINT, which
                        // ConvertNavigationProperty reads as NEXTHINT.
                        tp.Property = type + "HINT";
                        break;

                    case TYPE_PROPERTY:
                        tp.Property = type + TYPE_PROPERTY;
                        // Only the exact text Image is stored as 1; every other type is 0.
                        tp.Value = tp.Value.Equals("Image") ? "1" : "0";
                        break;

                    case "vertical-align":
                        if (type == "Q")
                        {
                            type = "V";
                        }

                        if (!foundProperty)
                        {
                            tp.Property = type + "ALIGN";
                        }
                        tp.Value = ExtractVerticalAlignValue(tp.Value);
                        break;

                    case VISIBLE_PROPERTY:
                        if (type == "PB")
                        {
                            tp.Property = type + VISIBLE_PROPERTY;
                        }
                        else
                        {
                            // Buttons use BTNVISIBLE (BNBNEXTBTNVISIBLE), other elements VISIBLE
                            // (BNBVISIBLE).
                            tp.Property = IsButton(type) ? type + "BTNVISIBLE" : type + VISIBLE_PROPERTY;
                        }
                        break;

                    case PROGRESS_BAR_START_QUESTION:
                        tp.Property = "PBSTARTQ";
                        break;

                    case LOCATION:
                        tp.Property = "PBLOC";
                        // An unparsable location falls back to the number of the Left member.
                        tp.Value = ExtractProgressBarLocationValue(tp.Value);
                        break;

                    case PROGRESS_TEXT_KEY:
                        tp.Property = "PBTEXT";
                        break;
                }
            }
            catch (Exception ex)
            {
                Torrira.Common.Logging.VxLogger.Instance.LogError("Error while extracting the property of Appearance", ex);
            }
        }

        public static void ExtractElementFontValue(DataTable elementRows, string type, ThemeProperty tp)
        {
            // A legacy font is one serialized row, so a single CSS font key edits that row's text
            // instead of getting its own row. The row name grows from the prefix: single-font
            // elements keep theirs (SCREENFONT), PB, DROPDOWN, EDIT and TXTAREA add FONT (PBFONT),
            // buttons add BTN (BNBNEXTBTN), and navigation bars add both (BNBBTNFONT).
            var hasFont = !IsFontSingleProperty(type) && type.EndsWith("FONT") || HasFontKeywordProperty(type);
            bool isNavBar = IsNavBar(type);
            if (IsButton(type) | isNavBar)
            {
                type = type + "BTN";
            }

            if (hasFont | isNavBar)
            {
                type = type + "FONT";
            }

            var row = elementRows.Select("PropertyName like '%" + type + "%'");
            // Only with exactly one matching row is the existing font loaded, changed in the one
            // attribute this key covers and serialized back into tp.Value; otherwise tp.Value
            // keeps the CSS value.
            if (row.Count() == 1)
            {
                HtmlFont appearanceElementFont = new HtmlFont(type, string.Empty, new SortedListEx());
                appearanceElementFont.Load((string)row.First()["PropertyValue"]);
                switch (tp.Property)
                {
                    case "color":
                        // The color arrives as CSS text such as #FF8000 and is parsed by
                        // ColorConverter.
                        appearanceElementFont.FontColor = (Color)new ColorConverter().ConvertFromString(tp.Value);
                        break;

                    case "font-family":
                        appearanceElementFont.Face = tp.Value;
                        break;

                    case "font-size":
                        // CSS point sizes are turned back into legacy sizes 1 to 7 by
                        // GetSizeValue(string).
                        appearanceElementFont.Size = GetSizeValue(tp.Value);
                        break;

                    case "font-style":
                        appearanceElementFont.Italic = tp.Value == "italic";
                        break;

                    case "font-weight":
                        appearanceElementFont.Bold = tp.Value == "bold";
                        break;

                    case "text-decoration":
                        appearanceElementFont.Underlined = tp.Value == "underline";
                        break;
                }
                tp.Value = appearanceElementFont.ToString();
            }

            // The name is set to the built row name in every case, so FindPropertyInStyle's second
            // search matches names ending with it.
            tp.Property = type;
        }

        public static string ExtractSeparatorLocation(string value)
        {
            // Parses a SeparatorLocation name or number and stores its integer; the mirror of
            // GetSeparatorLocation.
            return ((int)Enum.Parse(typeof(SeparatorLocation), value)).ToString();
        }

        public static string ExtractScrollOption(string value)
        {
            // Mirror of GetScrollingType: name to integer; text that is neither a name nor a
            // number throws, which ExtractProperty logs.
            return ((int)Enum.Parse(typeof(ScrollingOption), value)).ToString();
        }

        public static string ExtractFrameSetLayout(string value)
        {
            return ((int)Enum.Parse(typeof(FrameSetLayout), value)).ToString();
        }

        public static string ExtractFloatValue(string value)
        {
            // left gives 0, right 1, and everything else, none and center included, 2.
            switch (value)
            {
                case "left":
                    return "0";

                case "right":
                    return "1";

                default:
                    return "2";
            }
        }

        public static string ExtractVerticalAlignValue(string value)
        {
            // Any value other than bottom or center is stored as Top. GetVerticalAlignValue
            // reads Top back as "middle".
            var result = ((int)VerticalAlignment.Top).ToString();
            if (value.Equals(VerticalAlignment.Bottom.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                result = ((int)VerticalAlignment.Bottom).ToString();
            }
            else if (value.Equals(VerticalAlignment.Center.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                result = ((int)VerticalAlignment.Center).ToString();
            }
            return result;
        }

        public static string ExtractProgressBarLocationValue(string value)
        {
            ProgressBarLocation loc;
            // Starts from the Left member's number so an unparsable value still yields a location;
            // TryParse also accepts numeric text.
            var result = ((int)ProgressBarLocation.Left).ToString();
            if (Enum.TryParse(value, out loc))
            {
                result = ((int)loc).ToString();
            }
            return result;
        }

        public static int ExtractColor(string value)
        {
            // Empty, 0 and inherit all mean unset and give -1. Otherwise ColorConverter parses the
            // CSS text and ColorTranslator.ToWin32 packs it with red in the low byte, so #FF0000
            // gives 255 and #0000FF gives 16711680.
            int result = -1;
            if (!string.IsNullOrEmpty(value) && value != "0" && value != "inherit")
            {
                var color = (Color)new ColorConverter().ConvertFromString(value);
                result = (color == Color.Empty) ? -1 : ColorTranslator.ToWin32(color);
            }

            return result;
        }

        public static string ExtractBackgroundRepeat(string value)
        {
            // Mirror of GetBackgroundRepeat; no-repeat and any unknown word give 3.
            string result = "3";
            switch (value.Trim())
            {
                case "repeat-x":
                    result = "1";
                    break;

                case "repeat-y":
                    result = "2";
                    break;

                case "repeat":
                    result = "0";
                    break;
            }
            return result;
        }

        public static string ExtractBackgroundPosition(string value, bool horizontal)
        {
            string result = "3";

            // With two words the flag takes the first word when horizontal is true and the second
            // when false; a single word serves both. Example: center gives 2 for either call, top
            // left gives 0 when true and 4 when false.
            value = value.Trim().ToLower();
            var ind = value.IndexOf(' ');
            if (ind > -1)
            {
                value = horizontal ? value.Substring(0, ind) : value.Substring(ind + 1);
            }

            switch (value.Trim())
            {
                case "left":
                    result = "4";
                    break;

                case "right":
                    result = "5";
                    break;

                case "center":
                    result = "2";
                    break;

                case "top":
                    result = "0";
                    break;

                case "bottom":
                    result = "1";
                    break;
            }
            return result;
        }

        public static int GetSizeValue(string value)
        {
            // Takes the first digit run of a CSS size and rounds it up to the next legacy step: up
            // to 8 is 1, up to 10 is 2, 12 is 3, 14 is 4, 18 is 5, 24 is 6, larger is 7. Example:
            // 16pt gives 5. Text with no digits gives 1.
            int? size = ExtractIntValue(value);
            if (size != null)
            {
                if (size <= 8)
                {
                    size = 1;
                }
                else if (size <= 10)
                {
                    size = 2;
                }
                else if (size <= 12)
                {
                    size = 3;
                }
                else if (size <= 14)
                {
                    size = 4;
                }
                else if (size <= 18)
                {
                    size = 5;
                }
                else if (size <= 24)
                {
                    size = 6;
                }
                else
                {
                    size = 7;
                }
            }
            return size == null ? 1 : size.Value;
        }

        public static int? ExtractIntValue(string value)
        {
            // -1 passes through as -1; any other text yields its first run of digits, so 120px
            // gives 120, 12.5pt gives 12 and -5 gives 5. Text without digits gives null, which
            // callers turn into an empty string through ToString.
            var dim = value == "-1" ? value : Regex.Match(value, @"\d+").Value;
            var size = 1;
            if (!int.TryParse(dim, out size))
            {
                return null;
            }
            return size;
        }

        public static string ExtractHtml(string content)
        {
            if (content == null)
            {
                return string.Empty;
            }
            // CRLF is replaced before a lone LF so a Windows line break becomes one _BR_ instead
            // of leaving a stray carriage return; quotes become &#34. ConvertToHtml undoes these
            // two substitutions.
            content = SchemeHelper.FixHtmlFragments(content);
            content = content.Replace("\r\n", "_BR_");
            content = content.Replace("\n", "_BR_");
            content = content.Replace("\"", "&#34");
            return content;
        }

        public static bool IsButton(string type)
        {
            // A suffix test, so qualified names such as BNBNEXT or TNBRESET also count as buttons.
            return type.EndsWith("BACK") || type.EndsWith("INT") || type.EndsWith("NEXT") || type.EndsWith("QUIT") || type.EndsWith("RESET");
        }

        public static bool IsNavBar(string type)
        {
            return type == "TNB" || type == "BNB";
        }

        public static bool IsFontSingleProperty(string type)
        {
            // Elements whose whole legacy row is one font string; a single match is still routed
            // through ExtractProperty so the font text is edited, not replaced.
            return type == "CCHOIX" || type == "CEMSG" || type == "ALIASFONT" || type == "CPT" || type == "CGT" || type == "CMESS" || type == "CREF" || type == "SCREENFONT";
        }

        public static bool HasFontKeywordProperty(string type)
        {
            // Prefixes whose font row is the prefix plus FONT, such as PBFONT or EDITFONT.
            return type == "PB" || type == "DROPDOWN" || type == "EDIT" || type == "TXTAREA";
        }

        public static bool IsRowColorProperty(string type)
        {
            // Elements stored as one color row named by the prefix itself; a single match is still
            // routed through ExtractProperty so the color is converted.
            return type == "ORBGC" || type == "PRBGC" || type == "TTCBG" || type == "TTRBG" || type == "ODDCHOICESROWBGC" || type == "PARCHOICESROWBGC";
        }

        public static bool MustBeConvertedProperty(string type)
        {
            // A single FSLAYOUT match is still routed through ExtractProperty so the layout word
            // is stored as its number.
            return type == "FSLAYOUT";
        }
        #endregion Methods
    }
}
