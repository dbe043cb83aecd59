/*
 * Converts survey appearance settings between the editor-side AppearanceDTO and the persisted
 * Theme entity. The DTO is a flat list of element/property/value/parent definitions plus CSS
 * entries. ConvertToTheme reads those definitions through small lookup helpers for visibility,
 * button position, button type and texts, then writes flags, positions, per-language texts and
 * element properties onto a new Theme. ConvertToAppearance works in the other direction. Its first
 * overload flattens an ITheme into three dictionaries: scalar values, element properties keyed by
 * element type, and texts for one language. The second overload turns those dictionaries into
 * definitions or CSS entries, using reflection on the Theme type and name matching to choose
 * element, property and parent. Both directions read Context.Current.Session.Language, so a
 * session must be present, and SetThemeText also reads from DataContext.Current.
 */
#region Imports

using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Model;
using Evsano.Resources;
using Torrira.SAT.DAL;
using Torrira.SAT.DAL.Entities;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using A4Survey.StateManagement;
using System.Web.Security.AntiXss;

#endregion

namespace A4Survey.App_Start.Converters
{
    /// <summary>
    /// The class has no instance fields; each call works only on its arguments and on the current
    /// Context, DataContext and HttpContext, so one instance can be reused for several conversions.
    /// </summary>
    public class ThemeConverter
    {

        #region Variables

        /// <summary>
        /// Keys of the flat themeValues dictionary, each naming the visibility of one button in one
        /// navigation bar. GetButtonElementType matches them exactly to pick the button element,
        /// and GetButtonVisibleProperty uses the "Top" in the name to pick the parent container.
        /// </summary>
        public const string TOP_BACK_BUTTON_VISIBLE = "TopBackButtonVisible";
        public const string BOTTOM_BACK_BUTTON_VISIBLE = "BottomBackButtonVisible";
        public const string TOP_NEXT_BUTTON_VISIBLE = "TopNextButtonVisible";
        public const string BOTTOM_NEXT_BUTTON_VISIBLE = "BottomNextButtonVisible";
        public const string TOP_QUIT_BUTTON_VISIBLE = "TopQuitButtonVisible";
        public const string BOTTOM_QUIT_BUTTON_VISIBLE = "BottomQuitButtonVisible";
        public const string TOP_CLEAR_BUTTON_VISIBLE = "TopClearButtonVisible";
        public const string BOTTOM_CLEAR_BUTTON_VISIBLE = "BottomClearButtonVisible";
        public const string TOP_TERMINATE_BUTTON_VISIBLE = "TopTerminateButtonVisible";
        public const string BOTTOM_TERMINATE_BUTTON_VISIBLE = "BottomTerminateButtonVisible";
        /// <summary>
        /// Element and property names used inside AppearanceDTO definitions. CUSTOM_HEAD is the
        /// element whose TEXT becomes Theme.HEAD. START_QUESTION and END_QUESTION are themeValues
        /// keys that ConvertThemeProperty maps onto the ProgressBar element.
        /// </summary>
        public const string CUSTOM_HEAD = "CUSTOM_HEAD";
        public const string END_QUESTION = "END_QUESTION";
        public const string IMAGE_PROPERTY = "IMAGE";
        public const string LOCATION = "LOCATION";
        public const string PROGRESS_TEXT_KEY = "PROGRESS";
        public const string SHOW_PERCENTAGE = "SHOW_PERCENTAGE";
        public const string SHOW_TEXT = "SHOW_TEXT";
        public const string START_QUESTION = "START_QUESTION";
        /// <summary>
        /// TEXT is the default property for texts and also carries the CustomInput boolean read by
        /// SetThemeBoolean. VISIBLE carries a boolean string that IsVisible reads with
        /// Convert.ToBoolean.
        /// </summary>
        public const string TEXT_PROPERTY = "TEXT";
        public const string TYPE_PROPERTY = "TYPE";
        public const string TOOLTIP_PROPERTY = "TOOLTIP";
        public const string VISIBLE_PROPERTY = "VISIBLE";

        /// <summary>
        /// Names whose values DecodeHtmlProperty HTML-decodes. The match is exact and
        /// case-sensitive, so "pageHeader" is decoded but "PageHeader" is not. A text whose key is
        /// "Progress" is decoded as well.
        /// </summary>
        private static string[] htmlProperties =
        {
            "frameLeft", "frameRight",
            "frameTop", "frameBottom",
            "pageFooter", "pageHeader",
            "pageHeaderMobile", "pageFooterMobile",
            "HEAD", "CustomCSS", "CustomJavascript",
            "Progress"
        };

        #endregion
        #region Methods

        /// <summary>
        /// Decode the html properties using htmldecode
        /// Since we don't want to call decodehtml for 1000 questions
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static object DecodeHtmlProperty(string propertyName, object value)
        {
            // Only a listed name with a non-null value is decoded. The value is turned into a
            // string first, so the result is a string for listed names and the unchanged object
            // otherwise. Example: ("pageHeader", "&lt;b&gt;") gives "<b>", while ("Other", 5)
            // returns the boxed 5 as it was.
            if (htmlProperties.Contains(propertyName) && value != null)
            {
                return HttpUtility.HtmlDecode(value.ToString());
            }

            return value;
        }

        /// <summary>
        /// Builds a new Theme from the editor definitions, scanning appearance.Definitions linearly
        /// for each lookup; appearance and its Definitions and CSS collections must be non-null. A
        /// text missing from the DTO is left unset, and a missing visibility definition makes its
        /// flag false. Most steps write distinct Theme members, but the location step reads
        /// ProgressBarVisible and the radio/checkbox step reads CustomInput, so those must stay
        /// after the lines that set them.
        /// </summary>
        public Torrira.SAT.DAL.Entities.Theme ConvertToTheme(AppearanceDTO appearance)
        {
            // Convert AppearanceDTO to Theme model
            var th = new Torrira.SAT.DAL.Entities.Theme();

            // Every text set below is stored on the theme under this session language.
            var language = Context.Current.Session.Language;

            // Page title and start text are passed no parent, so the first definition with the
            // element and TEXT property is used whatever its Parent holds.
            SetThemeText(th, appearance, ThemeDefaultTextItem.SurveyTitle, ThemeElementType.PageTitle.ToString(),
                TEXT_PROPERTY,
                language);

            SetThemeText(th, appearance, ThemeDefaultTextItem.StartText, ThemeElementType.Start.ToString(), TEXT_PROPERTY,
                language);

            // HEAD comes from the CUSTOM_HEAD element's TEXT under a null parent. GetProperty
            // HTML-encodes that value and returns an empty string when no such definition exists.
            th.HEAD = this.GetProperty(appearance, CUSTOM_HEAD, TEXT_PROPERTY);

            // Progress Bar
            th.ProgressBarVisible =
                IsVisible(appearance, ThemeElementType.ProgressBar.ToString(), null);

            // The location is looked up with no parent filter, and the first ProgressBar/LOCATION
            // definition is the one used.
            var progressBarlocationProp =
                appearance.Definitions.FirstOrDefault(x =>
                    x.Element == ThemeElementType.ProgressBar.ToString() && x.Property == LOCATION);
            // The default position is None when the bar is hidden and Top when it is visible. A
            // visible bar with a parseable LOCATION value takes that value instead, e.g. "Bottom"
            // gives Bottom. An unparseable value keeps Top, and a hidden bar stays None whatever
            // LOCATION holds.
            th.ProgressBarLocation = !th.ProgressBarVisible
                ? ThemeElementDisplayPosition.None
                : ThemeElementDisplayPosition.Top;
            if (th.ProgressBarVisible && progressBarlocationProp != null &&
                !string.IsNullOrEmpty(progressBarlocationProp.Value))
            {
                // This Enum.TryParse overload is case-sensitive, and it also accepts numeric
                // strings.
                if (Enum.TryParse(progressBarlocationProp.Value, out ThemeElementDisplayPosition progressPosition))
                {
                    th.ProgressBarLocation = progressPosition;
                }
            }

            // SHOW_TEXT and SHOW_PERCENTAGE are matched as the Element with ProgressBar as the
            // Parent, the other way round from the ProgressBar/VISIBLE lookup above. Each flag is
            // true only if such a definition holds a true boolean string.
            th.ProgressBarShowLabel = IsVisible(appearance, SHOW_TEXT,
                ThemeElementType.ProgressBar.ToString());
            th.ProgressBarShowPercentage = IsVisible(appearance, SHOW_PERCENTAGE,
                ThemeElementType.ProgressBar.ToString());

            // The progress text is stored only when a ProgressBar/TEXT definition exists;
            // otherwise the Theme keeps no progress text from this call.
            SetThemeText(th, appearance, ThemeDefaultTextItem.Progress, ThemeElementType.ProgressBar.ToString(),
                TEXT_PROPERTY,
                language);

            // Navigation bar
            th.NavigationBarTopType =
                GetButtonType(appearance, ThemeElementType.NavigationBarTopContainer.ToString());
            th.NavigationBarBottomType =
                GetButtonType(appearance, ThemeElementType.NavigationBarBottomContainer.ToString());

            // Container visibility is read from VISIBLE definitions whose Parent is null. A
            // definition with an empty-string Parent does not count, because IsVisible compares
            // Parent with ==.
            th.NavigationBarTopVisible =
                IsVisible(appearance, ThemeElementType.NavigationBarTopContainer.ToString(), null);

            th.NavigationBarBottomVisible =
                IsVisible(appearance, ThemeElementType.NavigationBarBottomContainer.ToString(), null);

            // Buttons
            th.BackButtonVisible = th.NextButtonVisible = th.QuitButtonVisible = th.ClearButtonVisible = th.TerminateButtonVisible = true;
            // All five buttons are marked visible unconditionally. Whether and where each one
            // shows is carried by its position byte instead. GetPosition derives that byte from
            // the button's VISIBLE definitions under the top and bottom containers, and it is None
            // when neither of them is true.
            th.BackButtonDisplayPositionType = (byte)GetPosition(appearance, ThemeElementType.BackButton.ToString());

            th.NextButtonDisplayPositionType =
                (byte)GetPosition(appearance, ThemeElementType.NextButton.ToString());

            th.QuitButtonDisplayPositionType =
                (byte)GetPosition(appearance, ThemeElementType.QuitButton.ToString());
            th.ClearButtonDisplayPositionType =
                (byte)GetPosition(appearance, ThemeElementType.ClearButton.ToString());
            th.TerminateButtonDisplayPositionType =
                (byte)GetPosition(appearance, ThemeElementType.TerminateButton.ToString());

            // Button tooltips and texts
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopBackButton, ThemeElementType.BackButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());

            // Button texts and tooltips are looked up per container. The same button element is
            // matched once with the top container as parent and once with the bottom container,
            // and each pairing of element and container maps to its own ThemeDefaultTextItem.
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopNextButton, ThemeElementType.NextButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());


            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopQuitButton, ThemeElementType.QuitButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopClearButton, ThemeElementType.ClearButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopTerminateButton, ThemeElementType.TerminateButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());

            // Tooltips use the TOOLTIP property of the same button element, so one button can
            // carry both a TEXT and a TOOLTIP definition under the same container.
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopBackTooltip, ThemeElementType.BackButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());

            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopNextTooltip, ThemeElementType.NextButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());


            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopQuitTooltip, ThemeElementType.QuitButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopClearTooltip, ThemeElementType.ClearButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarTopTerminateTooltip, ThemeElementType.TerminateButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarTopContainer.ToString());

            // --- BOTTOM

            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomBackButton, ThemeElementType.BackButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());

            // The bottom-bar entries mirror the top-bar ones, changing only the default-text item
            // and the parent container.
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomNextButton, ThemeElementType.NextButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());


            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomQuitButton, ThemeElementType.QuitButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomClearButton, ThemeElementType.ClearButton.ToString(), TEXT_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomTerminateButton, ThemeElementType.TerminateButton.ToString(), TEXT_PROPERTY,
               language, ThemeElementType.NavigationBarBottomContainer.ToString());

            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomBackTooltip, ThemeElementType.BackButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());

            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomNextTooltip, ThemeElementType.NextButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());


            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomQuitTooltip, ThemeElementType.QuitButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomClearTooltip, ThemeElementType.ClearButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());
            SetThemeText(th, appearance, ThemeDefaultTextItem.NavigationBarBottomTerminateTooltip, ThemeElementType.TerminateButton.ToString(), TOOLTIP_PROPERTY,
                language, ThemeElementType.NavigationBarBottomContainer.ToString());

            // Custom inputs
            th.CustomInput = SetThemeBoolean(appearance,
                ThemeElementType.CustomInput.ToString());

            // Radio buttons and check boxes follow the single CustomInput flag together; there
            // is no separate setting for each.
            th.RadioButton = th.CustomInput ? ThemeButtonType.Image : ThemeButtonType.Button;
            th.CheckBoxButton = th.CustomInput ? ThemeButtonType.Image : ThemeButtonType.Button;

            // Default Images
            SetThemeText(th, appearance, ThemeDefaultTextItem.HeaderImage, ThemeElementType.PageHeader.ToString(),
                IMAGE_PROPERTY, language);
            // Header, footer and logo images are matched with the IMAGE property on their own page
            // element, and each is set only when such a definition exists.
            SetThemeText(th, appearance, ThemeDefaultTextItem.FooterImage, ThemeElementType.PageFooter.ToString(),
                IMAGE_PROPERTY,language);
            SetThemeText(th, appearance, ThemeDefaultTextItem.Logo, ThemeElementType.PageLogo.ToString(),
                IMAGE_PROPERTY, language);

            // Tooltips are switched on for every converted theme; no definition controls this flag
            // here.
            th.TooltipsVisible = true;
            #region Fill CSS dictionary

            // All the rest of the properties can go in the CSS dictionary
            foreach (ThemePropertyDTO propertyDto in appearance.CSS)
            {
                // Each CSS entry becomes an element property if its Element names a
                // ThemeElementType; entries naming any other element are dropped without error.
                // Property name and value are copied as they are, and duplicates are all added.
                if(Enum.TryParse(propertyDto.Element, out ThemeElementType e))
                {
                    th.ThemeElementProperties.Add(new ThemeElementProperty()
                    {
                        ThemeElementType = (byte)e,
                        Name = propertyDto.Property,
                        Value = propertyDto.Value
                    });
                }
            }

            #endregion Fill CSS dictionary
            return th;
        }

        /// <summary>
        /// Set the theme texts
        /// </summary>
        /// <param name="theme"></param>
        /// <param name="appearance"></param>
        /// <param name="tdti"></param>
        /// <param name="element"></param>
        /// <param name="property"></param>
        /// <param name="language"></param>
        private void SetThemeText(Torrira.SAT.DAL.Entities.Theme theme, AppearanceDTO appearance, ThemeDefaultTextItem tdti,
            string element, string property, string language, string parent = null, Func<object> hasPropAction = null)
        {
            // A null parent matches definitions under any parent, while a given parent must match
            // exactly. The first match wins.
            var p = appearance.Definitions.FirstOrDefault(x =>
                x.Element == element && x.Property == property && (parent == null || x.Parent == parent));
            if (p == null)
            {
                //null means dont update Texts
                return;
            }

            // A missing default text means the element is not defined in the default theme table,
            // e.g. a custom element or an imported theme whose texts are not translated.
            var tdt = DataContext.Current.Theme.GetDefaultTextByItem(tdti, false);
            // In this branch the value is stored as an element property named after the text item
            // rather than as a translated text, so it is not tied to the language. Enum.Parse
            // throws if element is not a ThemeElementType name.
            if (tdt == null)
            {
                //when not found just add that elementProperty in the theme on the fly.
                theme.ThemeElementProperties.Add(new ThemeElementProperty
                {
                    ThemeElementType = (byte)(Enum.Parse(typeof(ThemeElementType), element) ),
                    Name = tdti.ToString(),
                    Value = p.Value
                });
                return;
            }

            //Handle Relative Image Paths
            var text = p.Value;
            if (property.Equals(IMAGE_PROPERTY) && !Uri.IsWellFormedUriString(text, UriKind.Absolute))
            {
                text = System.IO.Path.Combine(HttpContext.Current.Request.Url.Host, "Torrira.Image.Manager", text);
            }

            // Theme.SetThemeText receives the default-text entry found above rather than the enum
            // item, so the stored text is linked to that entry for the session language.
            theme.SetThemeText(tdt, language, p.Value);

            // if property is not empty execute hasPropAction
            if (hasPropAction != null && !string.IsNullOrEmpty(p.Value))
            {
                // The callback runs only after the text is stored, and only for a non-empty value.
                // A definition with an empty value still writes the text but skips the callback.
                hasPropAction.Invoke();
            }
        }

        /// <summary>
        /// Get the button type (html input or image) of an element
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private ThemeButtonType GetButtonType(AppearanceDTO appearance, string element)
        {
            // The match uses element and TYPE only, with no parent filter, and the first
            // definition found is the one that counts.
            var p = appearance.Definitions.FirstOrDefault(x =>
                x.Element == element && x.Property == TYPE_PROPERTY);
            // Everything except "0" and "Button" counts as an image, including an empty string. A
            // missing definition gives Button.
            if (p != null && (p.Value != "0" && p.Value != "Button"))
            {
                return ThemeButtonType.Image;
            }

            return ThemeButtonType.Button;
        }

        /// <summary>
        /// Get the position for back next quit button top and bottom
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private ThemeElementDisplayPosition GetPosition(AppearanceDTO appearance, string element)
        {
            // Both lookups pass a container name as the parent, so only VISIBLE definitions nested
            // under a container count. Example: true under the top container and false or absent
            // under the bottom gives Top. True under both gives Both, and neither gives None.
            bool isTop = IsVisible(appearance, element, ThemeElementType.NavigationBarTopContainer.ToString());
            bool isBottom = IsVisible(appearance, element, ThemeElementType.NavigationBarBottomContainer.ToString());
            var position = ThemeElementDisplayPosition.None;

            if (isTop && isBottom)
            {
                position = ThemeElementDisplayPosition.Both;
            }
            else if (isTop)
            {
                position = ThemeElementDisplayPosition.Top;
            }
            else if (isBottom)
            {
                position = ThemeElementDisplayPosition.Bottom;
            }

            return position;
        }

        /// <summary>
        /// Get if a definition value is visible (vx.target-off) -> display:none
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private bool IsVisible(AppearanceDTO appearance, string element, string parent)
        {
            // The check stops at the first definition with this element, VISIBLE, the exact parent
            // (null matches only null) and a true value. Because && short-circuits,
            // Convert.ToBoolean runs only on otherwise matching definitions. There it accepts
            // "True" or "False" in any case, treats null as false, and throws FormatException on
            // any other string such as "1".
            return appearance.Definitions.Any(x =>
                x.Element == element && x.Property == VISIBLE_PROPERTY && x.Parent == parent &&
                Convert.ToBoolean(x.Value));
        }

        /// <summary>
        /// Set a boolean setting (bit)
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private bool SetThemeBoolean(AppearanceDTO appearance, string element)
        {
            // Uses the same boolean rule as IsVisible, but reads the TEXT property with no parent
            // filter. The result is true if any such definition holds a true string;
            // ConvertToTheme uses it for the CustomInput flag.
            return appearance.Definitions.Any(x =>
                x.Element == element && x.Property == TEXT_PROPERTY && Convert.ToBoolean(x.Value));
        }

        /// <summary>
        /// Get a property
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="element"></param>
        /// <param name="property"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private string GetProperty(AppearanceDTO appearance, string element, string property, string parent = null)
        {
            // With the default null parent, only definitions whose Parent is null match.
            var p = appearance.Definitions.FirstOrDefault(x =>
                x.Element == element && x.Property == property && x.Parent == parent);
            if (p == null)
            {
                return string.Empty;
            }

            // The value is HTML-encoded before it is returned, so markup in the head text comes
            // back encoded.
            return AntiXssEncoder.HtmlEncode(p.Value , false);
        }

        /// <summary>
        /// Adds name/value under type and creates the inner dictionary on first use. The first
        /// value for a given type and name wins, and any later pair with the same type and name is
        /// ignored, so the caller's iteration order decides which value survives. Example: adding
        /// (BackButton, color, red) and then (BackButton, color, blue) keeps red.
        /// </summary>
        private void AddConvertedProperty(IDictionary<string, IDictionary<string, string>> properties, string type,
            string name, string value)
        {
            if (!properties.ContainsKey(type))
            {
                properties.Add(type, new Dictionary<string, string>() { { name, value } });
            }
            else
            {
                if (!properties[type].ContainsKey(name))
                {
                    properties[type].Add(name, value);
                }
            }
        }

        /// <summary>
        /// Flattens a theme into three dictionaries and hands them to the overload below. A null
        /// theme yields empty dictionaries, so the result has no definitions or CSS. Keys are
        /// mostly member names taken with nameof. The button-type keys and "RadioButton" are
        /// literals because they differ from the members they read.
        /// </summary>
        public AppearanceDTO ConvertToAppearance(ITheme theme, string language)
        {
            IDictionary<string, object> themeValues = new Dictionary<string, object>();
            IDictionary<string, IDictionary<string, string>> properties =
                new Dictionary<string, IDictionary<string, string>>();
            IDictionary<string, object> translatableTexts = new Dictionary<string, object>();

            if (theme != null)
            {
                // Every value except HEAD is converted to its string form here. The overload below
                // casts values to string, so any value added to this dictionary must be a string
                // or null.
                themeValues.Add(nameof(theme.BackButtonDisplayPosition), theme.BackButtonDisplayPosition.ToString());
                themeValues.Add("BackButtonType", theme.BackButton.ToString());
                themeValues.Add(nameof(theme.BackButtonVisible), theme.BackButtonVisible.ToString());
                themeValues.Add(nameof(theme.CheckBoxButton), theme.CheckBoxButton.ToString());
                themeValues.Add(nameof(theme.ClearButtonDisplayPosition), theme.ClearButtonDisplayPosition.ToString());
                themeValues.Add("ClearButtonType", theme.ClearButton.ToString());
                themeValues.Add(nameof(theme.ClearButtonVisible), theme.ClearButtonVisible.ToString());
                themeValues.Add(nameof(theme.HEAD), theme.HEAD);
                themeValues.Add(nameof(theme.NextButtonDisplayPosition), theme.NextButtonDisplayPosition.ToString());
                themeValues.Add("NextButtonType", theme.NextButton.ToString());
                themeValues.Add(nameof(theme.NextButtonVisible), theme.NextButtonVisible.ToString());
                themeValues.Add(nameof(theme.PageFooterVisible), theme.PageFooterVisible.ToString());
                themeValues.Add(nameof(theme.PageHeaderVisible), theme.PageHeaderVisible.ToString());
                themeValues.Add(nameof(theme.PageTitleVisible), theme.PageTitleVisible.ToString());
                themeValues.Add(nameof(theme.ProgressBarLocation), theme.ProgressBarLocation.ToString());
                themeValues.Add(nameof(theme.ProgressBarShowLabel), theme.ProgressBarShowLabel.ToString());
                themeValues.Add(nameof(theme.ProgressBarShowPercentage), theme.ProgressBarShowPercentage.ToString());
                themeValues.Add(nameof(theme.ProgressBarVisible), theme.ProgressBarVisible.ToString());
                themeValues.Add(nameof(theme.TooltipsVisible), theme.TooltipsVisible.ToString());
                themeValues.Add(nameof(theme.QuestionLabelVisible), theme.QuestionLabelVisible.ToString());
                themeValues.Add(nameof(theme.QuestionNameVisible), theme.QuestionNameVisible.ToString());
                themeValues.Add(nameof(theme.QuitButtonDisplayPosition), theme.QuitButtonDisplayPosition.ToString());
                themeValues.Add("QuitButtonType", theme.QuitButton.ToString());
                themeValues.Add(nameof(theme.QuitButtonVisible), theme.QuitButtonVisible.ToString());
                themeValues.Add("RadioButton", theme.RadioButtonType.ToString());
                themeValues.Add(nameof(theme.TerminateButtonDisplayPosition),
                    theme.TerminateButtonDisplayPosition.ToString());
                themeValues.Add("TerminateButtonType", theme.TerminateButton.ToString());
                themeValues.Add(nameof(theme.TerminateButtonVisible), theme.TerminateButtonVisible.ToString());

                // Properties are visited in order of element-type name, so when names repeat,
                // AddConvertedProperty keeps the earliest one in this order.
                foreach (IThemeElementProperty themeElementProperty in theme.ThemeElementProperties.OrderBy(x =>
                    ((ThemeElementType)x.ThemeElementType).ToString()))
                {
                    var elementType = (ThemeElementType)themeElementProperty.ThemeElementType;
                    var name = themeElementProperty.Name;
                    var value = themeElementProperty.Value;

                    // Back, Next and Quit properties are copied to both the top and the bottom
                    // container entries, and the button element itself gets no entry. Clear and
                    // Terminate keep their own element type. Example: a BackButton property
                    // color=red ends up under both NavigationBarTopContainer and
                    // NavigationBarBottomContainer.
                    if (elementType == ThemeElementType.BackButton || elementType == ThemeElementType.NextButton ||
                        elementType == ThemeElementType.QuitButton)
                    {
                        AddConvertedProperty(properties, ThemeElementType.NavigationBarTopContainer.ToString(), name, value);
                        elementType = ThemeElementType.NavigationBarBottomContainer;
                    }

                    AddConvertedProperty(properties, elementType.ToString(), name, value);
                }

                // Only texts in the requested language that have a linked default text are taken,
                // keyed by the default text's name. Dictionary.Add throws ArgumentException if two
                // such texts share a name.
                foreach (IThemeText themeText in theme.ThemeTexts.Where(text => text.Language == language && text.ThemeDefaultText != null))
                {
                    translatableTexts.Add(themeText.ThemeDefaultText.Name, themeText.Text);
                }
            }
            // This runs even when theme is null, so the session language is still read by the
            // overload.
            return ConvertToAppearance(themeValues, properties, translatableTexts);
        }

        /// <summary>
        /// Convert theme values, element properties and translatable texts to AppearanceDto
        /// </summary>
        /// <param name="themeValues"></param>
        /// <param name="properties"></param>
        /// <param name="translatableTexts"></param>
        /// <returns></returns>
        public AppearanceDTO ConvertToAppearance(
            IDictionary<string, object> themeValues,
            IDictionary<string, IDictionary<string, string>> properties,
            IDictionary<string, object> translatableTexts)
        {
            // Entries whose conversion yields nothing are skipped, so the DTO can hold fewer
            // definitions than themeValues has keys.
            AppearanceDTO appearance = new AppearanceDTO();

            var languageId = Context.Current.Session.Language;

            // Reflection over the concrete Theme entity, rather than ITheme, decides which keys
            // ConvertThemeProperty treats as properties.
            Type themeType = typeof(Torrira.SAT.DAL.Entities.Theme);
            foreach (KeyValuePair<string, object> entry in themeValues)
            {
                ThemePropertyDTO secondTp = null;
                // Null values are skipped without any conversion.
                var themeProperty = entry.Value != null ? ConvertThemeProperty(themeType, entry, out secondTp) : null;
                if (themeProperty != null)
                {
                    appearance.Definitions.Add(themeProperty);
                }

                if (secondTp != null)
                {
                    appearance.Definitions.Add(secondTp);
                }
            }

            foreach (KeyValuePair<string, IDictionary<string, string>> typeValues in properties)
            {
                // Each outer key must convert to a ThemeElementType, or Parse throws and the whole
                // conversion fails. CSS values are HTML-decoded only when the element name is
                // listed in htmlProperties, and every CSS entry gets a null parent.
                ThemeElementType t = Parse<ThemeElementType>(typeValues.Key);

                foreach (KeyValuePair<string, string> propertyValues in typeValues.Value)
                {
                    appearance.CSS.Add(new ThemePropertyDTO(t.ToString(), propertyValues.Key,
                            DecodeHtmlProperty(typeValues.Key, propertyValues.Value).ToString(),
                            null));
                }
            }

            foreach (KeyValuePair<string, object> translatableTextEntry in translatableTexts)
            {
                // If the key is not a ThemeDefaultTextItem name, Parse throws and the empty catch
                // swallows it. In that case tdti keeps SURVEY_BACKGROUND and property keeps the
                // raw key; otherwise property becomes the enum member's own name.
                ThemeDefaultTextItem tdti = ThemeDefaultTextItem.SURVEY_BACKGROUND;
                string @property = translatableTextEntry.Key;

                try
                {
                    tdti = Parse<ThemeDefaultTextItem>(translatableTextEntry.Key);
                    property = tdti.ToString();
                }
                catch
                {
                }

                // The defaults are element SURVEY, property TEXT and an empty parent; the tests
                // below replace them.
                ThemeElementType tet = ThemeElementType.SURVEY;
                string prop = TEXT_PROPERTY; //TEXT_PROPERTY is the default property for most texts, except for Images and tooltips
                string parent = string.Empty;

                StringComparison comp = StringComparison.OrdinalIgnoreCase;
                // The parent comes from the key's prefix, compared ignoring case, and is the
                // NavigationBarTop or NavigationBarBottom name. Keys with neither prefix keep an
                // empty parent.
                if (property.StartsWith(ThemeElementType.NavigationBarTop.ToString(), comp))
                {
                    parent = ThemeElementType.NavigationBarTop.ToString();
                }
                else if (property.StartsWith(ThemeElementType.NavigationBarBottom.ToString(), comp))
                {
                    parent = ThemeElementType.NavigationBarBottom.ToString();
                }

                // The first button whose name appears anywhere in the key, or whose tooltip suffix
                // ends the key, sets the element. Back is tested before Next, Quit, Clear and
                // Terminate. Example: "NavigationBarTopBackTooltip" contains no "BackButton" but
                // ends with "BackTooltip", so it becomes BackButton with parent NavigationBarTop.
                if (property.IndexOf(ThemeElementType.BackButton.ToString(), comp) >= 0 || property.EndsWith("BackTooltip", comp))
                {
                    tet = ThemeElementType.BackButton;
                }
                else if (property.IndexOf(ThemeElementType.NextButton.ToString(), comp) >= 0 || property.EndsWith("NextTooltip", comp))
                {
                    tet = ThemeElementType.NextButton;
                }
                else if (property.IndexOf(ThemeElementType.QuitButton.ToString(), comp) >= 0 || property.EndsWith("QuitTooltip", comp))
                {
                    tet = ThemeElementType.QuitButton;
                }
                else if (property.IndexOf(ThemeElementType.ClearButton.ToString(), comp) >= 0 || property.EndsWith("ClearTooltip", comp))
                {
                    tet = ThemeElementType.ClearButton;
                }
                else if (property.IndexOf(ThemeElementType.TerminateButton.ToString(), comp) >= 0 || property.EndsWith("TerminateTooltip", comp))
                {
                    tet = ThemeElementType.TerminateButton;
                }

                // Known items override the element chosen above. The image and button items listed
                // at the end leave it unchanged, and SURVEY_BACKGROUND or any unlisted item also
                // falls through untouched.
                switch (tdti)
                {
                    case ThemeDefaultTextItem.FooterImage:
                        tet = ThemeElementType.PageFooter;
                        break;
                    case ThemeDefaultTextItem.HeaderImage:
                        tet = ThemeElementType.PageHeader;
                        break;
                    case ThemeDefaultTextItem.StartText:
                        tet = ThemeElementType.Start;
                        break;
                    case ThemeDefaultTextItem.SurveyTitle:
                        tet = ThemeElementType.PageTitle;
                        break;
                    case ThemeDefaultTextItem.Progress:
                        tet = ThemeElementType.ProgressBar;
                        break;
                    case ThemeDefaultTextItem.Logo:
                        tet = ThemeElementType.PageLogo;
                        break;
                    case ThemeDefaultTextItem.CustomInput:
                        tet = ThemeElementType.CustomInput;
                        break;
                    case ThemeDefaultTextItem.CheckBoxImage:
                        break;
                    case ThemeDefaultTextItem.RadioButtonImage:
                        break;
                    case ThemeDefaultTextItem.BackButton:
                        break;
                    case ThemeDefaultTextItem.NextButton:
                        break;
                    case ThemeDefaultTextItem.QuitButton:
                        break;
                }

                // A key ending in "Tooltip" (case-sensitive) gives TOOLTIP. Header and footer
                // elements, keys ending in "ButtonImage", the logo and CustomInput give IMAGE, and
                // everything else keeps TEXT. Example: "HeaderImage" gives element PageHeader,
                // property IMAGE and an empty parent.
                if (property.EndsWith("Tooltip"))
                {
                    prop = TOOLTIP_PROPERTY;
                }
                else if (tet == ThemeElementType.PageHeader || tet == ThemeElementType.PageFooter)
                {
                    prop = IMAGE_PROPERTY;
                }
                else if (property.EndsWith("ButtonImage") || tet == ThemeElementType.PageLogo || tet == ThemeElementType.CustomInput)
                {
                    prop = IMAGE_PROPERTY;
                }

                // The value is cast to string, so a non-string text value throws
                // InvalidCastException. It is HTML-decoded only when the raw key is in
                // htmlProperties, as with a "Progress" text.
                appearance.Definitions.Add(new ThemePropertyDTO(tet.ToString(), prop,
                    DecodeHtmlProperty(translatableTextEntry.Key, (string)translatableTextEntry.Value).ToString(),
                    parent));
            }

            return appearance;
        }

        /// <summary>
        /// Maps one themeValues entry to a definition. Keys that are not public properties of Theme
        /// are handled by name patterns, and a key matching none of those patterns gives null. Keys
        /// that are properties get an element from the property name and a definition property from
        /// the value or the name.
        /// </summary>
        private ThemePropertyDTO ConvertThemeProperty(Type themeType, KeyValuePair<string, object> entry,
            out ThemePropertyDTO secondTp)
        {
            ThemePropertyDTO tp = null;
            // Type.GetProperty matches the name case-sensitively and finds public properties only.
            var pi = themeType.GetProperty(entry.Key);
            var type = ThemeElementType.Default;
            secondTp = null;
            if (pi == null)
            {
                // START_QUESTION and END_QUESTION become ProgressBar definitions whose property is
                // the key itself, with an empty parent.
                if (entry.Key == START_QUESTION || entry.Key == END_QUESTION)
                {
                    tp = new ThemePropertyDTO(ThemeElementType.ProgressBar.ToString(), entry.Key, (string)entry.Value, string.Empty);
                }
                else if (entry.Key.EndsWith("ButtonVisible"))
                {
                    // Keys such as TopBackButtonVisible go to GetButtonVisibleProperty, which
                    // returns null for an unrecognized button key.
                    tp = GetButtonVisibleProperty(entry.Key, (string)entry.Value);
                }
                else if (entry.Key.Equals(ThemeElementType.NavigationBarTop.ToString() + "Visible", StringComparison.OrdinalIgnoreCase))
                {
                    tp = new ThemePropertyDTO(ThemeElementType.NavigationBarTop.ToString(), VISIBLE_PROPERTY, (string)entry.Value, string.Empty);
                }
                else if (entry.Key.Equals(ThemeElementType.NavigationBarBottom.ToString() + "Visible", StringComparison.OrdinalIgnoreCase))
                {
                    tp = new ThemePropertyDTO(ThemeElementType.NavigationBarBottom.ToString(), VISIBLE_PROPERTY, (string)entry.Value, string.Empty);
                }
            }
            else
            {
                // The definition property starts as the key and the parent starts empty; no branch
                // below changes the parent.
                var elementProperty = entry.Key;
                var elementValue = DecodeHtmlProperty(elementProperty, (string)entry.Value).ToString();
                var parent = string.Empty;

                // The order matters because the tests use Contains and StartsWith. For example,
                // "ProgressBarLocation" becomes ProgressBar and "BackButtonDisplayPosition" becomes
                // BackButton. A name matching none of them stays Default.
                if (pi.Name.Contains(ThemeElementType.BackButton.ToString()))
                {
                    type = ThemeElementType.BackButton;
                }
                else if (pi.Name.Contains(ThemeElementType.ClearButton.ToString()))
                {
                    type = ThemeElementType.ClearButton;
                }
                else if (pi.Name.Contains(ThemeElementType.NextButton.ToString()))
                {
                    type = ThemeElementType.NextButton;
                }
                else if (pi.Name.Contains(ThemeElementType.ProgressBar.ToString()))
                {
                    type = ThemeElementType.ProgressBar;
                }
                else if (pi.Name.Contains(ThemeElementType.QuitButton.ToString()))
                {
                    type = ThemeElementType.QuitButton;
                }
                else if (pi.Name.Contains(ThemeElementType.TerminateButton.ToString()))
                {
                    type = ThemeElementType.TerminateButton;
                }
                else if (pi.Name.Contains(ThemeElementType.NavigationBarTop.ToString()))
                {
                    type = ThemeElementType.NavigationBarTop;
                }
                else if (pi.Name.Contains(ThemeElementType.NavigationBarBottom.ToString()))
                {
                    type = ThemeElementType.NavigationBarBottom;
                }
                else if (pi.Name.Equals(ThemeElementType.PageHeader.ToString()))
                {
                    type = ThemeElementType.PageHeader;
                }
                else if (pi.Name.StartsWith(ThemeElementType.PageFooter.ToString()))
                {
                    type = ThemeElementType.PageFooter;
                }
                else if (pi.Name.StartsWith(ThemeElementType.CustomInput.ToString()))
                {
                    type = ThemeElementType.CustomInput;
                }

                // The property name is chosen in this order. A "Button" or "Image" value makes it
                // TYPE whatever the key; then come the three progress-bar flags; HEAD keeps its
                // name but moves to the Head element; a name ending in Location becomes LOCATION.
                // Example: CheckBoxButton with value "Image" matches no element test and gives
                // (Default, TYPE, "Image").
                if (entry.Value.Equals("Button") || entry.Value.Equals("Image"))
                {
                    elementProperty = TYPE_PROPERTY;
                }
                else if (pi.Name.Equals("ProgressBarShowLabel", StringComparison.OrdinalIgnoreCase))
                {
                    elementProperty = SHOW_TEXT;
                }
                else if (pi.Name.Equals("ProgressBarShowPercentage", StringComparison.OrdinalIgnoreCase))
                {
                    elementProperty = SHOW_PERCENTAGE;
                }
                else if (pi.Name.Equals("ProgressBarVisible", StringComparison.OrdinalIgnoreCase))
                {
                    elementProperty = VISIBLE_PROPERTY;
                }
                else if (pi.Name.Equals("HEAD", StringComparison.OrdinalIgnoreCase))
                {
                    type = ThemeElementType.Head;
                }
                else if (pi.Name.EndsWith("Location"))
                {
                    elementProperty = LOCATION;
                    // Enum.Parse throws on a value that is not a ThemeElementDisplayPosition. A
                    // numeric string comes back as the member name when one has that value, and as
                    // the number otherwise.
                    elementValue = ((ThemeElementDisplayPosition)Enum.Parse(typeof(ThemeElementDisplayPosition), elementValue)).ToString();
                }

                // Other "Visible" properties produce no definition; their state travels through
                // the button-position keys instead. ProgressBar is the exception, so
                // ProgressBarVisible reaches the editor.
                if (!pi.Name.EndsWith("Visible") || type == ThemeElementType.ProgressBar)
                {
                    tp = new ThemePropertyDTO(type.ToString(), elementProperty, DecodeHtmlProperty(entry.Key, elementValue).ToString(), parent);
                }
            }
            return tp;
        }

        /// <summary>
        /// Builds a VISIBLE definition for one button in one bar. The parent defaults to the bottom
        /// container and switches to the top one when the key contains "Top". Example:
        /// "TopQuitButtonVisible" with "True" gives (QuitButton, VISIBLE, "True",
        /// NavigationBarTopContainer), while an unknown key gives null.
        /// </summary>
        private static ThemePropertyDTO GetButtonVisibleProperty(string key, string value)
        {
            ThemePropertyDTO tp = null;
            var elementType = string.Empty;
            var parent = ThemeElementType.NavigationBarBottomContainer.ToString();
            if (key.Contains("Top") && key.EndsWith("ButtonVisible"))
            {
                parent = ThemeElementType.NavigationBarTopContainer.ToString();
            }

            elementType = GetButtonElementType(key);

            if (!string.IsNullOrWhiteSpace(elementType))
            {
                tp = new ThemePropertyDTO(elementType, VISIBLE_PROPERTY, value, parent);
            }

            return tp;
        }

        /// <summary>
        /// Maps the ten exact visibility keys to their button element name, pairing each top key
        /// with its bottom key. Any other key, including one that differs only in casing, gives an
        /// empty string.
        /// </summary>
        private static string GetButtonElementType(string key)
        {
            var elementType = string.Empty;

            switch (key)
            {
                case TOP_BACK_BUTTON_VISIBLE:
                case BOTTOM_BACK_BUTTON_VISIBLE:
                    elementType = ThemeElementType.BackButton.ToString();
                    break;
                case TOP_NEXT_BUTTON_VISIBLE:
                case BOTTOM_NEXT_BUTTON_VISIBLE:
                    elementType = ThemeElementType.NextButton.ToString();
                    break;
                case TOP_QUIT_BUTTON_VISIBLE:
                case BOTTOM_QUIT_BUTTON_VISIBLE:
                    elementType = ThemeElementType.QuitButton.ToString();
                    break;
                case TOP_CLEAR_BUTTON_VISIBLE:
                case BOTTOM_CLEAR_BUTTON_VISIBLE:
                    elementType = ThemeElementType.ClearButton.ToString();
                    break;
                case TOP_TERMINATE_BUTTON_VISIBLE:
                case BOTTOM_TERMINATE_BUTTON_VISIBLE:
                    elementType = ThemeElementType.TerminateButton.ToString();
                    break;
            }

            return elementType;
        }

        /// <summary>
        /// Converts through the type's TypeDescriptor converter and throws on a string it cannot
        /// convert. The text loop in ConvertToAppearance catches that exception, but its CSS loop
        /// does not.
        /// </summary>
        public static T Parse<T>(string value)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
        }

        #endregion
    }
}
