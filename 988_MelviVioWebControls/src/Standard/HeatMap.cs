/*
 * Renders an image with one absolutely positioned area div per variable over it. Each area's
 * position and size come from the variable's Top, Left, Width and Height settings, passed as data-
 * attributes. Nothing is emitted when the image URL is blank or when there is no first variable.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Enums;
using System.Web.UI;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Standard
{
    public class HeatMap : BaseChoiceControl
    {
        public override string Render()
        {
            var variable = GetFirstVariable();

            if (variable != null)
                return base.Render();

            return "";
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var imageUrl = Provider.GetTranslatableSetting<string>("ImageUrl");
            // A blank ImageUrl leaves the control with no markup at all.
            if (!string.IsNullOrWhiteSpace(imageUrl))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetValidHTMLAttribute(Provider.GetQuestionName()));
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");

                var highLightColor = Provider.GetSetting<string>("HighlightColor");

                if (!string.IsNullOrWhiteSpace(highLightColor))
                    htmlWriter.AddAttribute("data-highlightcolor", highLightColor);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // Width and height are queued before the img tag, so they apply to the image, not
                // to the container div.
                RenderWidthAttribute(htmlWriter, "");
                RenderHeightAttribute(htmlWriter, "");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMapImage");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();

                var variables = Provider.GetVariables(false, false).ToArray();

                foreach (var variable in variables)
                {
                    // Null entries are skipped rather than rendered as empty areas.
                    if (variable != null)
                        RenderArea(htmlWriter, variable);
                }
                htmlWriter.RenderEndTag();
            }
        }

        protected void RenderArea(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // The opacity style uses the "HighlightOpacity" setting name together with the value
            // 50.
            RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity", 50d);
            htmlWriter.AddAttribute("data-top", variable.GetSetting<string>("Top"));
            htmlWriter.AddAttribute("data-left", variable.GetSetting<string>("Left"));
            htmlWriter.AddAttribute("data-width", variable.GetSetting<string>("Width"));
            htmlWriter.AddAttribute("data-height", variable.GetSetting<string>("Height"));

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "area");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // A non-breaking space gives each area div some content.
            htmlWriter.Write("&nbsp;");
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Declares only HeatMap.js.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}HeatMap.js", ScriptsBaseDirectory);
        }
    }
}
