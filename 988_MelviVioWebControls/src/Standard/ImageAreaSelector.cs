/*
 * Renders an image with selectable rectangular areas over it, one per choice, each holding a
 * hidden checkbox. RenderContent writes nothing when ImageUrl is blank. Otherwise it writes a
 * relatively positioned container carrying the highlight colour and maximum answers, then the
 * image, then the areas via the overridden RenderChoiceList. Each area passes its Top, Left, Width
 * and Height settings as data attributes for ImageAreaSelector.js. Selected areas get their colour
 * as background and the selectedImageArea class. All checkboxes share the variable's control name,
 * and the inherited GetAnswerFromForm splits the posted values into mentions.
 */
namespace MelviVio.Web.Controls.Standard
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;

    public class ImageAreaSelector : BaseChoiceControl
    {
        #region Overrides
        public override string Render()
        {
            // Without a first variable the control renders nothing.
            if (this.GetFirstVariable() != null)
            {
                return base.Render();
            }

            return string.Empty;
        }

        #endregion

        #region BaseChoiceControl Implementation

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            string uri = this.Provider.GetTranslatableSetting<string>("ImageUrl");
            var variable = this.GetFirstVariable();

            // A blank image URL suppresses the whole control, including the areas.
            if (!string.IsNullOrWhiteSpace(uri))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetValidHTMLAttribute(this.Provider.GetQuestionName()));
                // Relative positioning on the container is what the areas' absolute positioning is
                // measured against.
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
                var highlightColor = this.Provider.GetSetting<string>("HighlightColor");
                if (string.IsNullOrWhiteSpace(highlightColor) == false)
                {
                    htmlWriter.AddAttribute("data-highlightcolor", highlightColor);
                }

                var maxAnswers = this.Provider.GetSetting<string>("MaxAllowedAnswers");
                if (string.IsNullOrWhiteSpace(maxAnswers) == false)
                {
                    htmlWriter.AddAttribute("data-maxanswers", maxAnswers);
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div class="imageMap">
                // Added before the img tag begins, so the width and height apply to the image and
                // not to the container.
                this.RenderWidthAttribute(htmlWriter, string.Empty);
                this.RenderHeightAttribute(htmlWriter, string.Empty);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, uri);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMapImage");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();
                this.RenderChoiceList(htmlWriter, variable);
                htmlWriter.RenderEndTag(); // </div> imageMap
            }
        }

        /// <summary>
        /// Unlike the base list, this writes no container div, no min and max attributes, no column
        /// table and no clear div. The areas go straight into the imageMap div.
        /// </summary>
        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            var currentAnswer = this.GetAnswerForRender(variable);
            if (variable.ChoiceList != null)
            {
                var choices = this.Provider.GetChoices(variable.ChoiceList.Id).ToArray();

                foreach (var choice in choices)
                {
                    this.RenderChoice(htmlWriter, variable, choice, currentAnswer, string.Empty);
                }
            }
        }

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass = "")
        {
            // Choices with an empty value produce no area.
            if (string.IsNullOrEmpty(choice.Value) == false)
            {
                bool select = this.IsChoiceSelected(choice, currentAnswer);

                string color = choice.GetSetting<string>("Color");
                var choiceCss = "area";
                this.RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity", 50);
                // Position and size settings are passed through as strings, unparsed.
                htmlWriter.AddAttribute("data-top", choice.GetSetting<string>("Top"));
                htmlWriter.AddAttribute("data-left", choice.GetSetting<string>("Left"));
                htmlWriter.AddAttribute("data-width", choice.GetSetting<string>("Width"));
                htmlWriter.AddAttribute("data-height", choice.GetSetting<string>("Height"));
                var title = this.Provider.GetChoiceTitle(choice);
                if (string.IsNullOrWhiteSpace(title) == false)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, title.Trim());
                }

                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
                this.RenderAttributeWithValue(htmlWriter, "data-color", color);

                // A selected area gets its colour as background at render time, so the selection
                // is visible without client script.
                if (select == true)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, color);
                    choiceCss = ConcatCssClasses(choiceCss, "selectedImageArea");
                }

                choiceCss = ConcatCssClasses(choiceCss, this.AddChoiceLogicCss(htmlWriter, variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, choiceCss);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
                // Every area's input shares one name, so all checked values post under that name,
                // while the id stays unique per choice.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, this.GetValidControlName(variable));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetChoiceId(variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);

                if (select == true)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                // Invisible choices still get an area, but their input is disabled.
                if (choice.Visible == false)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }

                if (choice.Exclusive)
                {
                    htmlWriter.AddAttribute("data-exclusive", "true");
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                // The input is hidden, so the area div is the only visible element.
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none"); // Hide the checkbox input on the page
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);  // Render Input
                htmlWriter.RenderEndTag();

                // A non-breaking space gives the area div content.
                htmlWriter.Write("&nbsp;");
                htmlWriter.RenderEndTag(); // Close <div class="area">
            }
        }
        #endregion

        #region BaseControl abstract implementation
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}ImageAreaSelector.js";
        }
        #endregion
    }
}
