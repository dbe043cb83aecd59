/*
 * Turns a theme's element properties into CSS text in one of three forms: a standard layout, a
 * mobile layout, or a template preview scoped under a guid class. Render sets IsMobile and picks
 * RenderStandard or RenderMobile. Both of those group the theme's properties by element type and
 * turn each group into a name-to-value dictionary through GetThemeElementProperties and
 * AdjustValue. They then adjust some element types and write rule blocks with GenerateCssRules or
 * its gradient variant. Every path ends in AdjustBackgroundImageStyles, which splices background
 * images held as translatable theme texts into matching blocks or appends new ones, using IsMobile
 * as left by the last Render call.
 */
namespace Evsano.API.Themes
{
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Drawing;
    using System.Threading;

    public class ThemeRenderer
    {
        /// <summary>
        /// Holds the element properties, theme texts and flags. Each render method reads it at call
        /// time, so it can be swapped between calls.
        /// </summary>
        public ITheme CurrentTheme { get; set; }
        /// <summary>
        /// Preferred language for GetTranslatableValue. Only the constructor falls back to
        /// DefaultLanguage on null; the setter stores whatever it is given.
        /// </summary>
        public string Language { get; set; }
        public string DefaultLanguage { get; set; }
        /// <summary>
        /// Written by Render before any CSS is built and read by AdjustBackgroundImageStyles to
        /// choose between .mobile and .standard star-rating selectors. TemplateRender leaves it as
        /// it was, which is false until Render runs.
        /// </summary>
        public bool IsMobile { get; set; }

        public ThemeRenderer(ITheme theme, string language, string defaultLanguage)
        {
            CurrentTheme = theme;
            // A null language falls back to the default, so the first lookup in
            // GetTranslatableValue still compares against a concrete language.
            Language = language ?? defaultLanguage;
            DefaultLanguage = defaultLanguage;
        }

        /// <summary>
        /// Desktop output wrapped in a style element.
        /// </summary>
        public virtual string Render()
        {
            return Render(false);
        }

        public virtual string Render(bool isMobile, bool addTags = true)
        {
            // With addTags the CSS is wrapped in a style element of class themeStyle. Otherwise
            // the format string is just the placeholder, so the raw CSS comes back. The CSS is
            // passed as a format argument, so braces inside it are not parsed as placeholders.
            string returnVal = addTags ? "<style type='text/css' class='themeStyle'>\n{0}\n</style>" : "{0}";

            // Must be set before either path runs, because both end in
            // AdjustBackgroundImageStyles, which reads it.
            IsMobile = isMobile;
            var css = string.Empty;

            if (isMobile)
            {
                css = RenderMobile();
            }
            else
            {
                css = RenderStandard();
            }

            return string.Format(returnVal, css);
        }

        /// <summary>
        /// Builds desktop CSS. Mobile header and footer types are skipped. Each other element-type
        /// group becomes one rule under GetStandardSelector, except TableBorder, which uses a fixed
        /// grid-item selector and may add a table rule. foundMathJaxCenter records whether a
        /// QuestionText group was seen, so question centering is added once after the loop if it is
        /// still missing.
        /// </summary>
        private string RenderStandard()
        {
            var css = string.Empty;
            var foundMathJaxCenter = false;

            if (CurrentTheme != null)
            {
                // The grouping key is the byte element type, and the Select returns each group
                // unchanged. Groups come out in the order each type first appears in
                // ThemeElementProperties, so the rule order follows the stored property order.
                foreach (var elementGroup in CurrentTheme.ThemeElementProperties.Where(property => property.ThemeElementType != (byte)ThemeElementType.PageHeaderMobile && property.ThemeElementType != (byte)ThemeElementType.PageFooterMobile).GroupBy(property => property.ThemeElementType).Select(elementProperties => elementProperties))
                {
                    IDictionary<string, string> elementProperties = GetThemeElementProperties(elementGroup);
                    ThemeElementType themeElementType = (ThemeElementType)elementGroup.Key;

                    if (themeElementType == ThemeElementType.TableBorder)
                    {
                        // border-collapse and border-spacing go on the table rather than on grid
                        // items, so they are moved into their own rule and removed before the
                        // gridItem rule is built. For example, collapse, 2px spacing and color
                        // #000 give ".standard table.grid { border-collapse:
                        // collapse;border-spacing: 2px;}" followed by ".standard .grid .gridItem {
                        // border-color: #000; }".
                        if (elementProperties.ContainsKey("border-collapse")) // missing this style causes the grids in the Notification Editor to recolor at random locations
                        {
                            css += ".standard table.grid { border-collapse: " + elementProperties["border-collapse"] + ";";
                            elementProperties.Remove("border-collapse");

                            // Spacing is pulled out only when collapse is present. Otherwise it
                            // stays in the gridItem rule.
                            if (elementProperties.ContainsKey("border-spacing")) // In some cases, this is being set to "0px" and no longer displays the grid border style right.
                            {
                                css += "border-spacing: " + elementProperties["border-spacing"] + ";";
                                elementProperties.Remove("border-spacing");
                            }

                            css += "}";
                        }

                        // A value of "default", matched in any case, is replaced by inset.
                        // Removing before adding keeps the key once, since Add would throw on an
                        // existing key.
                        if (elementProperties.ContainsKey("border-style") && elementProperties["border-style"].Equals("default", StringComparison.OrdinalIgnoreCase))
                        {
                            elementProperties.Remove("border-style");
                            elementProperties.Add("border-style", "inset");
                        }

                        // Doubled braces are format escapes for literal CSS braces.
                        css += string.Format(".standard .grid .gridItem {{ {0} }} \n", GenerateCssRules(elementProperties));
                    }
                    else
                    {
                        var selector = GetStandardSelector(themeElementType);

                        // If back/next/quit is Outline, ensure the focus ring is rendered
                        // properly by forcing the text color to be the default color
                        if ((themeElementType == ThemeElementType.BackButton && ShouldAdjustOutlineFocus(CurrentTheme.BackButtonType)) ||
                            (themeElementType == ThemeElementType.NextButton && ShouldAdjustOutlineFocus(CurrentTheme.NextButtonType)) ||
                            (themeElementType == ThemeElementType.QuitButton && ShouldAdjustOutlineFocus(CurrentTheme.QuitButtonType)))
                        {
                            // Overrides any configured text color. ShouldAdjustOutlineFocus is
                            // true for any button type that is set and is not Regular.
                            elementProperties["color"] = "initial";
                        }

                        // Only MultiRowOption with a background color takes this branch. The
                        // appended !important makes the row background win over other rules at the
                        // same selector.
                        if (themeElementType == ThemeElementType.MultiRowOption && elementProperties.ContainsKey("background-color"))
                        {
                            elementProperties["background-color"] = elementProperties["background-color"] + " !important";
                        }
                        else if (themeElementType == ThemeElementType.TopTexts || themeElementType == ThemeElementType.PageHeader || themeElementType == ThemeElementType.PageFooter)
                        {
                            // For top texts, header and footer, line-height is forced to the
                            // height, which AdjustValue has already given a unit. For example, a
                            // stored height of 40 yields "height: 40px; line-height: 40px;".
                            if (elementProperties.ContainsKey("height"))
                            {
                                if (elementProperties.ContainsKey("line-height"))
                                {
                                    elementProperties["line-height"] = elementProperties["height"];
                                }
                                else
                                {
                                    elementProperties.Add("line-height", elementProperties["height"]);
                                }
                            }
                        }
                        else if (themeElementType == ThemeElementType.QuestionText)
                        {
                            // Set whenever a QuestionText group exists, even if centering is not
                            // applied here, so the fallback rule after the loop is not written as
                            // well.
                            foundMathJaxCenter = true;

                            // An explicit alignment other than none or inherits wins over
                            // CenterQuestions.
                            if (CurrentTheme.CenterQuestions && (!elementProperties.ContainsKey("text-align") || elementProperties["text-align"] == "none" || elementProperties["text-align"] == "inherits"))
                            {
                                elementProperties["text-align"] = "center";
                            }
                        }
                        else if (themeElementType == ThemeElementType.StarSliderTextAreaScrollBar)
                        {
                            // The scroll bar keeps only a minimum height, defaulting to 20px when
                            // none is configured.
                            if (elementProperties.ContainsKey("height"))
                            {
                                elementProperties.Remove("height");
                            }

                            if (!elementProperties.ContainsKey("min-height"))
                            {
                                elementProperties["min-height"] = "20px";
                            }
                        }

                        // Not part of the else-if chain above, so it is checked for every type. It
                        // only acts on NotTableColumnHeading.
                        if (themeElementType == ThemeElementType.NotTableColumnHeading)
                        {
                            if (!elementProperties.ContainsKey("font-weight"))
                            {
                                elementProperties.Add("font-weight", "normal");
                            }

                            if (elementProperties.ContainsKey("width") && !elementProperties.ContainsKey("min-width"))
                            {
                                // Copies the width into min-width, so the column keeps the
                                // configured width as its minimum.
                                elementProperties.Add("min-width", elementProperties["width"]);
                            }
                        }

                        var cssRules = string.Empty;

                        // A gradient is produced only for ProgressBar and DataTablesHeader, and
                        // only when a non-blank gradient color is set. The progress bar runs left
                        // to right and the table header top to bottom.
                        if (themeElementType == ThemeElementType.ProgressBar || themeElementType == ThemeElementType.DataTablesHeader)
                        {
                            if (elementProperties.ContainsKey("background-gradient-color") && !string.IsNullOrWhiteSpace(elementProperties["background-gradient-color"]))
                            {
                                GradientDirection direction = themeElementType == ThemeElementType.ProgressBar ? GradientDirection.LeftRight : GradientDirection.TopBottom;
                                cssRules = GenerateCssRulesWithGradient(elementProperties, direction);
                            }
                            else
                            {
                                cssRules = GenerateCssRules(elementProperties);
                            }
                        }
                        else
                        {
                            cssRules = GenerateCssRules(elementProperties);
                        }

                        // For example, a TextInput group with color red becomes ".standard
                        // .textInput { color: red; }".
                        css += string.Format("{0} {{ {1} }} \n", selector, cssRules);
                    }
                }
            }

            // Background images come from theme texts rather than element properties. They are
            // merged only after all rules exist, so InsertBackgroundImageInStyle can find and
            // extend the matching blocks. Empty guid class and thumbnail prefix give unscoped
            // selectors and plain image URLs.
            css = AdjustBackgroundImageStyles(css, string.Empty, string.Empty);

            // Fallback centering, used when the theme asks for centered questions but had no
            // QuestionText properties to carry it.
            if (!foundMathJaxCenter && CurrentTheme.CenterQuestions)
            {
                css += string.Format("{0} {{ text-align: center; }} \n", GetStandardSelector(ThemeElementType.QuestionText));
            }

            return css;
        }

        /*
         * Bootstrap 4 rather have its own default active colours,
         * so we don't want to override with our base color
         * unless the background style isn't the standard style
         */ 
        private bool ShouldAdjustOutlineFocus(byte? buttonType)
        {
            // Null means no button type was chosen. Regular gives false; any other set value gives
            // true.
            return (buttonType != null && 
                buttonType != Convert.ToByte(ThemeButtonType.Regular));
        }

        /// <summary>
        /// Builds mobile CSS. width, height and float are dropped from every element, and only one
        /// of each header/footer pair is rendered, chosen by UsePageHeaderMobile and
        /// UsePageFooterMobile. Each group gets a class from GetElementClassName and a selector
        /// shape chosen per type. Control-specific types first get an extra rule under their
        /// desktop selector.
        /// </summary>
        private string RenderMobile()
        {
            var css = string.Empty;

            if (CurrentTheme != null)
            {
                // By default the mobile-specific header is excluded and the standard one is used;
                // the theme flag swaps the roles. Either survivor is written under the pageHeader
                // class, because GetElementClassName maps the mobile types onto the standard
                // names.
                var excludeHeader = ThemeElementType.PageHeaderMobile;
                if (CurrentTheme.UsePageHeaderMobile)
                {
                    excludeHeader = ThemeElementType.PageHeader;
                }

                var excludeFooter = ThemeElementType.PageFooterMobile;
                if (CurrentTheme.UsePageFooterMobile)
                {
                    excludeFooter = ThemeElementType.PageFooter;
                }

                // group by theme element type so we have properties for each type in a separate group
                foreach (var elementGroup in CurrentTheme.ThemeElementProperties.Where(property =>
                    property.Name != "width" &&
                    property.Name != "height" &&
                    property.Name != "float" &&
                    property.ThemeElementType != (int)excludeHeader &&
                    property.ThemeElementType != (int)excludeFooter).GroupBy(property => property.ThemeElementType).Select(elementProperties => elementProperties))
                {
                    // a grouped list of properties
                    IDictionary<string, string> elementProperties = GetThemeElementProperties(elementGroup);

                    // element type
                    ThemeElementType themeElementType = (ThemeElementType)elementGroup.Key;

                    // get the jquery mobile style name for the element
                    var elementClassName = GetElementClassName(themeElementType);

                    // check if it is a control-specific CSS as they will have their own class
                    if (themeElementType.IsControlSpecific())
                    {
                        // add its specific css at the end
                        css += GetStandardSelector(themeElementType) + " { " + GenerateCssRules(elementProperties) + " } \n";
                    }

                    // create CSS selector
                    switch (themeElementType)
                    {
                        // Navigation-style buttons. Standard buttons get one flat rule.
                        case ThemeElementType.BackButton:
                        case ThemeElementType.NextButton:
                        case ThemeElementType.QuitButton:
                        case ThemeElementType.PageLoadSelectLanguageConfirmOkButton:
                        case ThemeElementType.SocialsButton:
                            if (CurrentTheme.MobileUseStandardButtons)
                            {
                                css += "." + elementClassName + " { " + GenerateCssRules(elementProperties) + " } \n";
                            }
                            else
                            {
                                // Otherwise four state rules share the same properties, shaded at
                                // lightness 1.0 for up, 0.8 for hover and 0.4 for down and active.
                                // The pressed states reverse the gradient direction.
                                css += string.Format(".{0}.ui-btn-up-c {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.TopBottom, 1.0));
                                css += string.Format(".{0}.ui-btn-hover-c {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.TopBottom, 0.8));
                                css += string.Format(".{0}.ui-btn-down-c {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.BottomTop, 0.4));
                                css += string.Format(".{0}.ui-btn-active {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.BottomTop, 0.4));
                            }
                            break;
                        case ThemeElementType.ListDivider:
                            // The list divider's look is reused for select menus, with the same
                            // 1.0, 0.8 and 0.4 shading as the buttons.
                            css += string.Format(".{0}, .ui-select .ui-btn-up-c {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.TopBottom, 1.0));
                            css += string.Format(".ui-select .ui-btn-hover-c {{ {0} }} \n", GenerateCssRulesWithGradient(elementProperties, GradientDirection.TopBottom, 0.8));
                            css += string.Format(".ui-select .ui-btn-down-c {{ {0} }} \n", GenerateCssRulesWithGradient(elementProperties, GradientDirection.BottomTop, 0.4));
                            break;
                        case ThemeElementType.Body:
                            // ConvertToCamelCase turns Body into "body", and no dot is added, so
                            // this rule targets the body element itself.
                            // AdjustBackgroundImageStyles later looks for exactly "body {".
                            css += string.Format("{0} {{ {1} }} \n", elementClassName, GenerateCssRules(elementProperties));
                            break;
                        case ThemeElementType.PageHeader:
                        case ThemeElementType.PageFooter:
                        case ThemeElementType.Selection:
                        case ThemeElementType.OptionHighlight:
                        case ThemeElementType.PageHeaderMobile:
                        case ThemeElementType.PageFooterMobile:
                            // Mobile header and footer land here under the same class as the
                            // standard ones, so whichever variant survived the filter styles the
                            // page.
                            css += string.Format(".{0} {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.TopBottom, 1.0));
                            break;
                        case ThemeElementType.ProgressBar:
                            css += string.Format(".{0} {{ {1} }} \n", elementClassName, GenerateCssRulesWithGradient(elementProperties, GradientDirection.LeftRight, 1.0));
                            break;
                        case ThemeElementType.RadioButton:
                            if (elementProperties.ContainsKey("color"))
                            {
                                // Appended !important makes the radio label color win over other
                                // rules, but only when a color is set.
                                elementProperties["color"] = elementProperties["color"] + " !important";
                            }

                            // Uses fixed selectors for radio and checkbox labels and ignores the
                            // element class name.
                            css += string.Format(".ui-radio label, .ui-checkbox label {{ {0} }} \n", GenerateCssRules(elementProperties));
                            break;
                        case ThemeElementType.StarRatingTextInputBackground:
                        case ThemeElementType.StarRatingTextInputLarge:
                            css += string.Format(".mobile .{0} {{ {1} }} \n", elementClassName, GenerateCssRules(elementProperties));
                            break;
                        case ThemeElementType.PageText:
                            css += string.Format(".mobile .{0} {{ {1} }} \n", elementClassName, GenerateCssRules(elementProperties));
                            break;
                        case ThemeElementType.RadioButtonUnselected:
                        case ThemeElementType.RadioButtonSelected:
                        case ThemeElementType.CheckBoxSelected:
                            // Styles the :before pseudo-element of the choice class rather than
                            // the element itself.
                            css += string.Format(".{0}:before {{ {1} }} \n", elementClassName, GenerateCssRules(elementProperties));
                            break;
                        default:
                            css += string.Format(".{0} {{ {1} }} \n", elementClassName, GenerateCssRules(elementProperties));
                            break;
                    }
                }
            }

            // Same background-image merge as the standard path. IsMobile is true here, so
            // star-rating selectors use .mobile.
            css = AdjustBackgroundImageStyles(css, string.Empty, string.Empty);

            return css;
        }

        /// <summary>
        /// Maps mobile header and footer onto their standard counterparts, then lower-cases the
        /// first letter of the enum name. PageHeaderMobile gives pageHeader; ProgressBar gives
        /// progressBar.
        /// </summary>
        private string GetElementClassName(ThemeElementType themeElementType)
        {
            if (themeElementType == ThemeElementType.PageHeaderMobile) { themeElementType = ThemeElementType.PageHeader; }
            if (themeElementType == ThemeElementType.PageFooterMobile) { themeElementType = ThemeElementType.PageFooter; }

            return ConvertToCamelCase(themeElementType.ToString());
        }

        /// <summary>
        /// Builds name-to-value pairs for one element, skipping null or empty values and passing
        /// the rest through AdjustValue. ToDictionary throws ArgumentException if a group holds two
        /// properties with the same name. Afterwards, background settings the theme marks as
        /// inherited and setup-only keys are removed.
        /// </summary>
        private IDictionary<string, string> GetThemeElementProperties(IGrouping<byte, IThemeElementProperty> elementGroup)
        {
            IDictionary<string, string> elementProperties = elementGroup.Where(x => !string.IsNullOrEmpty(x.Value)).ToDictionary(property => property.Name, (property) => AdjustValue(property));

            // check question block and question background colors
            if (CurrentTheme.QuestionBgSameAsBlock && elementGroup.Key == (int)ThemeElementType.QuestionTextContainerBackground)
            {
                // The question container emits no background color of its own when it is meant to
                // match the block.
                elementProperties.Remove("background-color");
            }

            if (CurrentTheme.QuestionBlockBgSameAsPage && elementGroup.Key == (int)ThemeElementType.QuestionBlockBackground)
            {
                // Both color and image are dropped for the block. AdjustBackgroundImageStyles
                // checks the same flag before adding the block's theme-text image.
                elementProperties.Remove("background-color");
                elementProperties.Remove("background-image");
            }

            // definitions used to initialize a theme should not be part of the element properties output
            if (elementProperties.ContainsKey("borderStyleValue"))
            {
                elementProperties.Remove("borderStyleValue");
            }

            if (elementProperties.ContainsKey("paddingSize"))
            {
                elementProperties.Remove("paddingSize");
            }

            if (elementProperties.ContainsKey("paddingSideValue"))
            {
                elementProperties.Remove("paddingSideValue");
            }

            return elementProperties;
        }

        /// <summary>
        /// Builds a preview stylesheet scoped under a guid class. Properties are sorted by element
        /// type and walked once; a new ".guid .className {" block opens whenever the type changes
        /// and the previous one closes. font-size, height and width are left out, and values are
        /// written raw, with no AdjustValue and none of the per-type changes of the render methods.
        /// </summary>
        public string TemplateRender(string guid, string urlMakeThumbnail)
        {
            // Tracks the element type of the rule group currently open.
            byte themeElementKey = 0;
            string ruleGroup = string.Empty;
            // Unlike Render, this style element has no class and is always added.
            string css = "<style type='text/css'>";

            if (CurrentTheme != null)
            {
                // convert an unsorted collection of theme element properties into sorted, grouped rules
                foreach (var themeElementProperty in CurrentTheme.ThemeElementProperties.OrderBy(x => x.ThemeElementType))
                {
                    // if we detect a new element type/key, close off the last rule group and start a new one
                    if (!themeElementKey.Equals(themeElementProperty.ThemeElementType))
                    {
                        // close off the last rule group
                        if (!string.IsNullOrEmpty(ruleGroup))
                        {
                            css += ruleGroup + " } \n";
                        }

                        // create a new group
                        themeElementKey = themeElementProperty.ThemeElementType;

                        // build opening tag
                        var elementType = ((ThemeElementType)themeElementProperty.ThemeElementType).ToString();
                        var className = ConvertToCamelCase(elementType);
                        // For example, guid "abc" and ProgressBar open ".abc .progressBar { ".
                        ruleGroup = "." + guid + " ." + className + " { ";
                    }

                    // find the template-specific properties
                    if (IsTemplateElement(themeElementProperty.Name))
                    {
                        // Values are copied verbatim, so stored sizes get no px unit and image
                        // paths get no url() wrapping here.
                        ruleGroup += themeElementProperty.Name + ": " + themeElementProperty.Value + "; ";
                    }
                }

                // close the final rule group
                css += ruleGroup + " } \n";
            }

            // Trailing space lets AdjustBackgroundImageStyles build descendant selectors such as
            // ".abc body {".
            string groupStyle = "." + guid + " ";

            // urlMakeThumbnail is put in front of every image path, so the preview loads images
            // through that URL.
            css = AdjustBackgroundImageStyles(css, groupStyle, urlMakeThumbnail);

            return css + "</style>";
        }

        public bool IsTemplateElement(string name)
        {
            // Excludes size-related properties from template output.
            return (name != "font-size" && name != "height" && name != "width");
        }

        /// <summary>
        /// Normalizes one stored value. Size-like names get px when no px or % is present.
        /// Background images not already in url(' form go through
        /// ThemeHelper.ValidateImageManagerPath and are wrapped in url('...'). Callers in this
        /// class pass only non-empty values, since GetThemeElementProperties filters them first.
        /// </summary>
        protected string AdjustValue(IThemeElementProperty prop)
        {
            string val = prop.Value;

            // Substring matches, so border-width, max-width and padding-left all qualify. Any name
            // containing min-height also contains height.
            if (prop.Name.IndexOf("width") != -1 ||
                prop.Name.IndexOf("min-height") != -1 ||
                prop.Name.IndexOf("height") != -1 ||
                prop.Name.IndexOf("border-radius") != -1 ||
                prop.Name.IndexOf("border-spacing") != -1 ||
                prop.Name.IndexOf("padding") != -1 ||
                prop.Name.IndexOf("margin") != -1)
            {
                // For example, 10 becomes 10px, while 50%, 12px and All are unchanged.
                if (val != "All" && val.IndexOf("px") == -1 && val.IndexOf("%") == -1)
                {
                    val += "px"; // Width / height / border-radius / padding / margin require pixels (or any other unit of measure).
                }
            }
            else if (string.Compare(prop.Name, "background-image", StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    string.Compare(val, "none", StringComparison.InvariantCultureIgnoreCase) != 0 &&
                    string.Compare(val, "inherits", StringComparison.InvariantCultureIgnoreCase) != 0 && !val.StartsWith("url('", StringComparison.InvariantCultureIgnoreCase))
            {
                val = ThemeHelper.ValidateImageManagerPath(val);
                val = "url('" + val + "')"; // Needs to ensure url(assets/logo.png) is properly converted to url('notificationemail/3bd52108b03a47c097b951a36dea2c49/asetts/logo.png')
            }

            return val;
        }

        /// <summary>
        /// Adds images stored as translatable theme texts to rule blocks in a fixed order: body,
        /// page, question block, question background, question text, progress bar, then five
        /// star-rating images. guidClass prefixes every selector for template previews. Any lookup
        /// that returns no text leaves css untouched, and the question block and question
        /// background images are skipped when the theme says they match their parent.
        /// </summary>
        protected string AdjustBackgroundImageStyles(string css, string guidClass, string urlMakeThumbnail)
        {
            string item = string.Empty;
            // The leading and trailing spaces make these descendant selectors. With an empty
            // guidClass, a star selector starts " .standard .starRating".
            string controlType = (IsMobile) ? " .mobile " : " .standard ";

            // Get body background image and insert into css
            string backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.BodyBackground, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                // The item includes the opening brace and is matched as exact text. It only merges
                // into a block written as "body {", which is how both render paths write the Body
                // rule; otherwise a new block is appended.
                item = guidClass + "body {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get page background image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.PageBackground, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + ".pageBackground {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get question block background image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.QuestionBlockBackground, urlMakeThumbnail);

            // Mirrors the flag in GetThemeElementProperties, so a block set to match the page gets
            // neither a color nor an image of its own.
            if (!CurrentTheme.QuestionBlockBgSameAsPage && !string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + ".questionBlock {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get question background image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.QuestionTextContainerBackground, urlMakeThumbnail);

            if (!CurrentTheme.QuestionBgSameAsBlock && !string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + ".questionBackground {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get questionText background image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.QuestionText, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + ".questionTextContainer {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get progress bar image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.ProgressBar, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + ".progressBarBar {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage);
            }

            // Get getStarRating's off image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.StarOff, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + controlType + ".starRating > .star.off > a {";
                // The extra declarations ride in the image string, so they land in the same block
                // right after background-image, zeroing the size and position.
                css = InsertBackgroundImageInStyle(css, item, backgroundImage + "; width: 0px; height: 0px; background-position: 0px 0px;");
            }

            // Get getStarRating's on image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.StarOn, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + controlType + ".starRating > .star.on > a {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage + "; width: 0px; height: 0px; background-position: 0px 0px;");
            }

            // Get getStarRating's hover image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.StarHover, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + controlType + ".starRating > .star.hover > a {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage + "; width: 0px; height: 0px; background-position: 0px 0px;");
            }

            // Get getStarRating's clear off image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.StarClearOff, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + controlType + ".starRating > .clearRating.off {";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage + "; width: 0px; height: 0px; background-position: 0px 0px;");
            }

            // Get getStarRating's clear hover image and insert into css
            backgroundImage = GetBackgroundImage(ThemeDefaultTextItem.StarClearHover, urlMakeThumbnail);

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                item = guidClass + controlType + ".starRating > .clearRating.hover { ";
                css = InsertBackgroundImageInStyle(css, item, backgroundImage + "; width: 0px; height: 0px; background-position: 0px 0px;");
            }

            return css;
        }

        /// <summary>
        /// Finds the first occurrence of item. If there is none, a new block is appended. Otherwise
        /// the block up to its first closing brace is rebuilt with "; background-image:..." before
        /// the brace. For example, css "body { color: red; } \n" with item "body {" and image
        /// url("x.png") becomes "body { color: red; ; background-image:url("x.png") } \n".
        /// </summary>
        private string InsertBackgroundImageInStyle(string css, string item, string backgroundImage)
        {
            string backgroundImageStyle = "background-image:" + backgroundImage;
            int index = css.IndexOf(item);

            if (index == -1)
            {
                //If item not found create a new one
                css = css + item + backgroundImageStyle + " }\n";
            }
            else
            {
                //If item found, append the background image to its rules
                int indexEnd = css.IndexOf("}", index) + 1; // include ending tag in substring
                // itemLength - 1 cuts off the closing brace, which is added back after the new
                // declaration.
                int itemLength = indexEnd - index;
                string backgroundImageNewStyle = css.Substring(index, itemLength - 1) + "; ";

                css = css.Substring(0, index) + backgroundImageNewStyle + backgroundImageStyle + " }" + css.Substring(indexEnd);
            }

            return css;
        }

        /// <summary>
        /// Looks up the theme text named after the enum member. If found, the path is validated and
        /// wrapped as url("prefix + path") in double quotes, with urlMakeThumbnail as the prefix.
        /// No text gives an empty string, which callers take to mean no image.
        /// </summary>
        protected string GetBackgroundImage(ThemeDefaultTextItem type, string urlMakeThumbnail)
        {
            string backgroundImage = GetTranslatableValue(type.ToString());

            if (!string.IsNullOrEmpty(backgroundImage))
            {
                backgroundImage = ThemeHelper.ValidateImageManagerPath(backgroundImage);
                backgroundImage = "url(\"" + urlMakeThumbnail + backgroundImage + "\")";
            }

            return backgroundImage;
        }

        protected string ConvertToCamelCase(string text)
        {
            // Lower-cases only the first character. Callers pass enum names, and text[0] needs at
            // least one character.
            return text[0].ToString().ToLowerInvariant() + text.Substring(1);
        }

        /// <summary>
        /// Tries Language first, then DefaultLanguage, taking the first matching text in each pass.
        /// Texts without a ThemeDefaultText are ignored, and an empty string means neither language
        /// had one.
        /// </summary>
        public string GetTranslatableValue(string name)
        {
            // attempt to find the theme text
            var themeText =
                CurrentTheme.ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Name == name && x.Language == Language) ??
                CurrentTheme.ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Name == name && x.Language == DefaultLanguage);

            if (themeText == null)
            {
                return string.Empty;
            }

            return themeText.Text;
        }

        private string GenerateCssRules(IDictionary<string, string> properties)
        {
            // For example, color red and margin 4px give "color: red; margin: 4px;", in the
            // dictionary's enumeration order. An empty dictionary gives an empty string.
            return String.Join(" ", properties.Select(property => property.Key + ": " + property.Value + ";"));
        }

        /// <summary>
        /// Produces a gradient only when a non-blank background-color exists and no
        /// background-image does; otherwise it falls back to plain rules. backgroundColorLightness
        /// shades the base color, which the mobile button states use for hover and pressed looks.
        /// </summary>
        private string GenerateCssRulesWithGradient(IDictionary<string, string> properties, GradientDirection direction, double backgroundColorLightness = 1.0)
        {
            string cssRules = string.Empty;

            if (properties.ContainsKey("background-color") && !string.IsNullOrWhiteSpace(properties["background-color"]) && !properties.ContainsKey("background-image"))
            {
                Color backgroundColor = ChangeColorLightness(ParseColor(properties["background-color"]), backgroundColorLightness);
                Color gradientStartColor = backgroundColor;
                Color gradientEndColor = backgroundColor;

                // With a gradient color, both ends are shaded by the same factor and the gradient
                // runs from the base color to that color.
                if (properties.ContainsKey("background-gradient-color") && !string.IsNullOrWhiteSpace(properties["background-gradient-color"]))
                {
                    gradientEndColor = ChangeColorLightness(ParseColor(properties["background-gradient-color"]), backgroundColorLightness);
                }
                else
                {
                    // Without one, a gradient is made up from a lighter (1.3) to a darker (0.7)
                    // version of the already shaded base.
                    gradientStartColor = ChangeColorLightness(backgroundColor, 1.3);
                    gradientEndColor = ChangeColorLightness(backgroundColor, 0.7);
                }

                string backgroundColorValue = GetColorHexCode(backgroundColor);
                string gradientStartColorValue = GetColorHexCode(gradientStartColor);
                string gradientEndColorValue = GetColorHexCode(gradientEndColor);

                cssRules = String.Format("background-color: {0}; {1}", backgroundColorValue, GenerateBackgroundImageGradient(direction, gradientStartColorValue, gradientEndColorValue));
                // The other properties are joined with "; " and no trailing semicolon, right after
                // the gradient text, which already ends in "; ". The two color keys are left out
                // because they are already in the output.
                cssRules += String.Join("; ", properties.Where(property => property.Key != "background-color" && property.Key != "background-gradient-color").Select(property => property.Key + ": " + property.Value));
            }
            else
            {
                cssRules = GenerateCssRules(properties);
            }

            return cssRules;
        }

        /// <summary>
        /// Writes the same two-color gradient in several vendor syntaxes plus a legacy filter. The
        /// old webkit form takes start and end points as x y pairs, so vertical gradients fix x at
        /// left and vary y, while horizontal ones fix y at top and vary x. The filter's
        /// GradientType is 0 for vertical and 1 for horizontal.
        /// </summary>
        private string GenerateBackgroundImageGradient(GradientDirection direction, string startColor, string endColor)
        {
            StringBuilder gradientBuilder = new StringBuilder();

            string linearDirection, startDirection, endDirection, startDirection2, endDirection2;
            int microsoftFilterGradientSetting;

            switch (direction)
            {
                case GradientDirection.TopBottom:
                    linearDirection = startDirection = "top";
                    endDirection = "bottom";
                    startDirection2 = endDirection2 = "left";
                    microsoftFilterGradientSetting = 0;
                    break;
                case GradientDirection.BottomTop:
                    linearDirection = startDirection = "bottom";
                    endDirection = "top";
                    microsoftFilterGradientSetting = 0;
                    startDirection2 = endDirection2 = "left";
                    break;
                case GradientDirection.RightLeft:
                    linearDirection = startDirection2 = "right";
                    endDirection2 = "left";
                    startDirection = endDirection = "top";
                    microsoftFilterGradientSetting = 1;
                    break;
                default:
                    // Handles LeftRight and any other value not matched above.
                    linearDirection = startDirection2 = "left";
                    endDirection2 = "right";
                    startDirection = endDirection = "top";
                    microsoftFilterGradientSetting = 1;
                    break;
            }

            gradientBuilder.AppendFormat("background-image: -webkit-gradient(linear, {0} {1}, {2} {3}, from({4}), to({5})); ", startDirection2, startDirection, endDirection2, endDirection, startColor, endColor);
            gradientBuilder.AppendFormat("background-image: -webkit-linear-gradient({0}, {1}, {2}); ", linearDirection, startColor, endColor);
            gradientBuilder.AppendFormat("background-image: -moz-linear-gradient({0}, {1}, {2}); ", linearDirection, startColor, endColor);
            gradientBuilder.AppendFormat("background-image: -ms-linear-gradient({0}, {1}, {2}); ", linearDirection, startColor, endColor);
            gradientBuilder.AppendFormat("background-image: -o-linear-gradient({0}, {1}, {2}); ", linearDirection, startColor, endColor);
            gradientBuilder.AppendFormat("background-image: linear-gradient({0}, {1}, {2}); ", linearDirection, startColor, endColor);
            gradientBuilder.AppendFormat("filter: progid:DXImageTransform.Microsoft.gradient(GradientType={0}, StartColorStr='{1}', EndColorStr='{2}'); ", microsoftFilterGradientSetting, startColor, endColor);

            return gradientBuilder.ToString();
        }

        /// <summary>
        /// Each channel c maps to x = factor*c/(256-c), then back through 256*x/(x+1), floored, so
        /// results stay within 0 to 255. Factor 1 keeps c roughly the same: 128 gives x=1 and 128.
        /// Factor 2 on 128 gives x=2 and 170. Factor 0 gives black, and negative factors are
        /// clamped to 0. Alpha is kept.
        /// </summary>
        private Color ChangeColorLightness(Color color, double factor)
        {
            factor = Math.Max(factor, 0.0);

            // Adjust the color by the given factor. The math here was ported from a LightenDarken() function.

            var rgbF = 0d;
            int rd = color.R;
            rgbF = factor * rd / (256 - rd);
            rd = (int)(Math.Floor(256 * rgbF / (rgbF + 1)));
            int gn = color.G;
            rgbF = factor * gn / (256 - gn);
            gn = (int)(Math.Floor(256 * rgbF / (rgbF + 1)));
            int bl = color.B;
            rgbF = factor * bl / (256 - bl);
            bl = (int)(Math.Floor(256 * rgbF / (rgbF + 1)));

            return Color.FromArgb(color.A, rd, gn, bl);
        }

        /// <summary>
        /// Alpha 0 gives "transparent". Partial alpha gives rgba with alpha scaled to 0–1, so 128
        /// gives about 0.502. Full alpha gives hex, for example (240,240,240) as #F0F0F0. The
        /// invariant culture keeps the decimal point a dot.
        /// </summary>
        private string GetColorHexCode(Color color)
        {
            string code;

            if (color.A == 0)
            {
                // Either the color was set to transparent, or we weren't able to parse the rgba value,
                // in either case just return 'transparent' so the value is valid in CSS
                code = "transparent";
            }
            else if (color.A < 255)
            {
                // Color has an alpha, we need to output in rgba format - see:
                // http://stackoverflow.com/a/11068350 
                code = String.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", color.R, color.G, color.B, color.A / 255.0f);
            }
            else
            {
                code = String.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            }

            return code;
        }

        /// <summary>
        /// Starts from ".{0}" with the camel-cased enum name and overrides it per type. For
        /// example, TextInput gives ".standard .textInput", Body gives "body", and
        /// HighlightedOption uses fixed hover selectors that ignore the name.
        /// </summary>
        private string GetStandardSelector(ThemeElementType themeElementType)
        {
            string property = ConvertToCamelCase(themeElementType.ToString());
            string selector = ".{0}";

            switch (themeElementType)
            {
                // Card sort
                case ThemeElementType.Card: selector = ".cardSort.standard .{0}"; break;
                case ThemeElementType.Bucket: selector = ".cardSort.standard .bucketList .{0}"; break;
                // Drag & Drop
                case ThemeElementType.DragAndDropOptionBucket: selector = ".dragDropRanking.standard .{0}"; break;
                case ThemeElementType.DragAndDropListBackSide: selector = ".dragDropRanking.standard .dragDropList .{0}"; break;
                case ThemeElementType.DragAndDrop: selector = ".dragDropRanking.standard .{0}"; break;
                // Question text
                case ThemeElementType.QuestionText:
                    // Output depends on the calling thread: the rtl prefix is used only when its
                    // UI culture is right-to-left.
                    if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        selector = "html[dir=rtl] .{0}";
                    }
                    break;
                case ThemeElementType.HighlightedOption: selector = ".standard .choiceList div.choice:hover, .standard .numericOptionsList li.rankingItem:hover"; break;
                case ThemeElementType.DateTime:
                case ThemeElementType.Numeric: selector = ".{0}.standard input"; break;
                case ThemeElementType.Body: selector = "body"; break;
                case ThemeElementType.DataTablesValidationError:
                case ThemeElementType.DataTablesTitle:
                case ThemeElementType.DataTablesReadOnly:
                case ThemeElementType.DataTablesRequired:
                case ThemeElementType.DataTablesHeader:
                case ThemeElementType.DataTablesFooter: selector = ".question-table .dataTables_wrapper .dataTable .{0}"; break;
                case ThemeElementType.StandardListBorder:
                case ThemeElementType.TextInput:
                case ThemeElementType.TableBorder:
                case ThemeElementType.RadioButton:
                case ThemeElementType.PageText:
                case ThemeElementType.PageTextPopup:
                case ThemeElementType.DropDown:
                case ThemeElementType.ListBox:
                case ThemeElementType.PageMessageDisplay:
                case ThemeElementType.QuestionErrorMessage: selector = ".standard .{0}"; break;
                case ThemeElementType.CheckBoxSelected: selector = ".{0} .choiceImageOverlay"; break;
                case ThemeElementType.RadioButtonSelected:
                case ThemeElementType.RadioButtonUnselected: selector = ".choiceImage.{0} .choiceImageOverlay"; break;
                case ThemeElementType.MultiRowOption:
                case ThemeElementType.NotTableCaption:
                case ThemeElementType.NotTableColumnHeading:
                case ThemeElementType.NotTableFooter:
                case ThemeElementType.NotTableHeader:
                case ThemeElementType.NotTableRowHeading: selector = ".standard .grid .{0}"; break;
                case ThemeElementType.SummaryGridScroller: selector = ".{0}"; break; // needed because there's a '.standard #smmaryGridDiv2' in the CSS that overrides the background color
            }

            return string.Format(selector, property);
        }

        /// <summary>
        /// Tries HTML notation first. When FromHtml throws, a regex accepts rgba with integer
        /// channels and an alpha of one digit plus up to three decimals after "." or ",", with no
        /// spaces. For example, "rgba(240,240,240,0.95)" gives alpha (int)242.25 = 242. Anything
        /// else, including channels above 255 that make FromArgb throw, yields Color.Transparent,
        /// which GetColorHexCode writes as transparent.
        /// </summary>
        private Color ParseColor(string color)
        {
            var value = Color.Transparent;

            // Try to convert from HTML notation (e.g. "#F0F0F0")
            try
            {
                value = System.Drawing.ColorTranslator.FromHtml(color);
            }
            catch (Exception)
            {
                // Try to convert from RGBA (e.g. "rgba(240,240,240,0.95);")
                try
                {
                    var regex = new Regex(@"^rgba\((?<r>\d+),(?<g>\d+),(?<b>\d+),(?<a>[0-9]([.,][0-9]{1,3})?)\)$", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                    var match = regex.Match(color);

                    if (match.Success)
                    {
                        int r = int.Parse(match.Groups["r"].Value);
                        int g = int.Parse(match.Groups["g"].Value);
                        int b = int.Parse(match.Groups["b"].Value);
                        float a = float.Parse(match.Groups["a"].Value);
                        value = System.Drawing.Color.FromArgb((int)(255.0f * a), r, g, b);
                    }
                }
                catch (Exception)
                {
                }
            }

            return value;
        }
    }
}
