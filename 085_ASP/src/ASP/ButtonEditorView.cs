/*
 * Renders the HTML for a theme editor's button settings as an MVC view page bound to a
 * ButtonEditorModel. Execute writes the markup in a fixed order: a button column (type selector,
 * colours, caption and tooltip, image pickers), a font column and a border column. Static markup
 * goes out through WriteLiteral, model and resource values through Write, and shared controls
 * through Html.Partial with small control models built from the model. Parts of the output depend
 * on the model: the float-position control appears only when NavigationProperties is set, and the
 * submit-button fields appear only when IsNextButton is true. WriteOptionalAttribute emits
 * attributes that may be absent.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Models;
using Evsano.API.Enums;

namespace ASP
{
    /// <summary>
    /// The page's whole output is built in Execute, so everything inside its columns must be
    /// written in document order for the div nesting to close correctly.
    /// </summary>
    public class ButtonEditorView : WebViewPage<ButtonEditorModel>
    {
        public override void Execute()
        {
            // Opens the button column, its wrapper and the property container; these three divs
            // are closed at the end of the image section and after the optional submit section.
            WriteLiteral("<div class=\"column flex-section\">\r\n    <h3>");
            Write(Resources.Labels.Button);
            WriteLiteral("</h3>\r\n    <div class=\"wrapper\">\r\n\r\n        <div class=\"v-editPropertyContainer\">\r\n");
            WriteLiteral("            <div class=\"ui-control-container\">\r\n                <div class=\"left label\">\r\n                    ");
            Write(Resources.Labels.ButtonType);
            WriteLiteral("\r\n                </div>\r\n                <div class=\"field\">\r\n                    <select class=\"v-editDropdown\">\r\n");
            WriteLiteral("                        <option value=\"Button\" ");
            // The option whose value is "Button" is selected for ThemeButtonType.PlainText. For
            // any other button type, neither option gets the attribute and the browser shows the
            // first option.
            Write(Model.ButtonType == ThemeButtonType.PlainText ? "selected=\"selected\"" : string.Empty);
            WriteLiteral(">");
            Write(Resources.Labels.Button);
            WriteLiteral("</option>\r\n                        <option value=\"Image\" ");
            Write(Model.ButtonType == ThemeButtonType.Image ? "selected=\"selected\"" : string.Empty);
            WriteLiteral(">");
            Write(Resources.Labels.Image);
            WriteLiteral("</option>\r\n                    </select>\r\n");
            // This hidden marker is written whether or not either option was selected, and it
            // shares the field div with the select.
            WriteLiteral("                    <input type=\"hidden\" class=\"v-cssProperty\" value=\"buttonType\" /> \r\n                </div>\r\n            </div>\r\n\r\n");
            WriteLiteral("            <div class=\"v-moduleExcluded\">\r\n");

            // When NavigationProperties is null, the float-position partial is skipped entirely,
            // but the background colour picker below is still written inside the same
            // v-moduleExcluded div.
            if (Model.NavigationProperties != null)
            {
                WriteLiteral("                <div class=\"v-mobileExcluded\">\r\n                    ");
                // The partial's result is HTML markup, so Write outputs it without encoding,
                // unlike plain strings passed to Write.
                Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_FloatPositionControl.cshtml", new FloatPositionControlModel(Model.NavigationProperties, "floatAlign", null, false, false)));
                WriteLiteral("\r\n                </div>\r\n");
            }

            WriteLiteral("                ");
            Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.BackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));
            WriteLiteral("\r\n            </div>\r\n\r\n");

            WriteLiteral("            <div class=\"\">\r\n                <div class=\"ui-control-container\">\r\n                    <div class=\"left label\">\r\n                        ");
            Write(Resources.Labels.Caption);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"field\">\r\n                        <input type=\"text\" class=\"v-buttonCaption v-buttonText\"");
            // Caption and tooltip use the helper, so a null text leaves the input with no value
            // attribute, while an empty string still writes value="".
            WriteOptionalAttribute("value", Model.ButtonCaptionText);
            WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n");
            WriteLiteral("                <div class=\"ui-control-container\">\r\n                    <div class=\"left label\">\r\n                        ");
            Write(Resources.Labels.Tooltip);
            WriteLiteral("\r\n                    </div>\r\n                    <div class=\"field\">\r\n                        <input type=\"text\" class=\"v-buttonTooltip v-buttonText\"");
            WriteOptionalAttribute("value", Model.ButtonTooltipText);
            WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n");

            // The display style is taken verbatim from ImageDisplay, so the model decides whether
            // the image pickers start visible. The same value is reused for the submit image
            // section so both sections start in the same state.
            WriteLiteral("            <div class=\"v-buttonTypeSection v-buttonImageSection\" style=\"display:");
            Write(Model.ImageDisplay);
            WriteLiteral(";\">    \r\n\r\n");
            WriteLiteral("                <div class=\"ui-control-container v-imageContainer\" data-item=\"buttonDefault\">\r\n                    <div class=\"left label\">");
            Write(Resources.Labels.ButtonDefaultImage);
            WriteLiteral("</div>\r\n                    <div class=\"field v-imageSelector\">\r\n                        <input type=\"text\" data-name=\"ImageUrl\" class=\"imageSelector v-imageSelectorText withUpdate\"");
            // The same selector text fills both value and title, so the full text remains visible
            // on hover when the input is too narrow to show it.
            WriteOptionalAttribute("value", Model.DefaultImageSelector);
            WriteOptionalAttribute("title", Model.DefaultImageSelector);
            WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n\r\n");

            // Unlike the default-image container's fixed data-item, this one takes its data-item
            // from the model. If ImageHoverContainerDataItem is null, Write emits nothing and the
            // attribute is left empty.
            WriteLiteral("                <div class=\"ui-control-container v-imageContainer v-moduleExcluded v-mobileExcluded v-hoverImage\" data-item=\"");
            Write(Model.ImageHoverContainerDataItem);
            WriteLiteral("\">\r\n                    <div class=\"left label\">");
            Write(Resources.Labels.ButtonHoverImage);
            WriteLiteral("</div>\r\n                    <div class=\"field v-imageSelector\">\r\n                        <input type=\"text\" data-name=\"ImageUrl\" class=\"imageSelector v-imageSelectorText\"");
            WriteOptionalAttribute("value", Model.HoverImageSelector);
            WriteOptionalAttribute("title", Model.HoverImageSelector);
            // The final closing div here ends the property container opened at the top, so the
            // submit section below sits beside it inside the wrapper.
            WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n");

            // Submit-button caption, tooltip and image fields are written only for a next button;
            // for other buttons this whole section, including its image pickers, is absent from
            // the page.
            if (Model.IsNextButton)
            {
                WriteLiteral("        <div class=\"v-submitSection v-moduleExcluded\">\r\n            \r\n            <div class=\"v-submitText\">\r\n");
                WriteLiteral("                <div class=\"ui-control-container\">\r\n                    <div class=\"left label\">\r\n                        ");
                Write(Resources.Labels.LastQuestionCaption);
                WriteLiteral("\r\n                    </div>\r\n                    <div class=\"field\">\r\n                        <input type=\"text\" class=\"v-buttonCaption v-buttonText v-submit\"");
                WriteOptionalAttribute("value", Model.SubmitButtonCaptionText);
                WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n\r\n");

                WriteLiteral("                <div class=\"ui-control-container\">\r\n                    <div class=\"left label\">\r\n                        ");
                Write(Resources.Labels.LastQuestionTooltip);
                WriteLiteral("\r\n                    </div>\r\n                    <div class=\"field\">\r\n                        <input type=\"text\" class=\"v-buttonTooltip v-buttonText v-submit\"");
                WriteOptionalAttribute("value", Model.SubmitButtonTooltipText);
                WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n");

                // This section has an extra v-submitImage class but otherwise mirrors the default
                // image section, and shares its ImageDisplay value.
                WriteLiteral("            <div class=\"v-buttonTypeSection v-buttonImageSection v-submitImage \" style=\"display:");
                Write(Model.ImageDisplay);
                WriteLiteral(";\">    \r\n");
                WriteLiteral("                <div class=\"ui-control-container\">\r\n                    <div class=\"left label\">");
                Write(Resources.Labels.LastQuestionButtonDefaultImage);
                WriteLiteral("</div>\r\n                    <div class=\"field v-imageSelector\">\r\n                        <input type=\"text\" data-name=\"ImageUrl\" class=\"imageSelector v-imageSelectorText\"");
                WriteOptionalAttribute("value", Model.SubmitImageSelector);
                WriteOptionalAttribute("title", Model.SubmitImageSelector);
                WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n\r\n");

                WriteLiteral("                <div class=\"ui-control-container v-hoverImage\">\r\n                    <div class=\"left label\">");
                Write(Resources.Labels.LastQuestionButtonHoverImage);
                WriteLiteral("</div>\r\n                    <div class=\"field v-imageSelector\">\r\n                        <input type=\"text\" data-name=\"ImageUrl\" class=\"imageSelector v-imageSelectorText\"");
                WriteOptionalAttribute("value", Model.SubmitHoverImageSelector);
                WriteOptionalAttribute("title", Model.SubmitHoverImageSelector);
                WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n            </div>            \r\n        </div>\r\n");
            }

            // Closes the wrapper and the button column in both the next-button and the plain case,
            // because the submit section closes all of its own divs before this point.
            WriteLiteral("    </div>\r\n</div>\r\n\r\n");

            WriteLiteral("<div class=\"column v-moduleExcluded flex-section\">\r\n    <h3>");
            Write(Resources.Labels.Font);
            WriteLiteral("</h3>\r\n    <div class=\"wrapper\">\r\n        ");
            // Font and border controls both receive the same Model.Properties object, each through
            // its own control model.
            Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_FontControl.cshtml", new FontControlModel(Model.Properties)));
            WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");

            WriteLiteral("<div class=\"column v-moduleExcluded flex-section-double\">\r\n    <h3>");
            Write(Resources.Labels.Border);
            WriteLiteral("</h3>\r\n    <div class=\"wrapper\">\r\n        ");
            Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderControl.cshtml", new BorderControlModel(Model.Properties)));
            WriteLiteral("\r\n    </div>\r\n</div>");
        }

        /// <summary>
        /// Writes a leading space, then name="value", or nothing at all when value is null. For
        /// example, name "title" with value "Next" produces ` title="Next"`. The value passes
        /// through Write, so a plain string is HTML-encoded, while the name and quotes go out
        /// unencoded through WriteLiteral. Callers must pass a fixed, valid attribute name.
        /// </summary>
        private void WriteOptionalAttribute(string name, object value)
        {
            // Only null suppresses the attribute. An empty string or a whitespace string still
            // produces an attribute with that value.
            if (value == null)
            {
                return;
            }

            WriteLiteral(" " + name + "=\"");
            Write(value);
            WriteLiteral("\"");
        }
    }
}
