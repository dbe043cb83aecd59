/*
 * Renders a background image with absolutely positioned area divs over it, one per variable that
 * has choices. Each area is placed by the variable's Top, Left, Width and Height settings and
 * tinted by the Color setting of the selected choice. Render returns an empty string when there is
 * no first variable, and RenderContent writes nothing when the translatable ImageUrl setting is
 * blank.
 */
namespace MelviVio.Web.Controls.Mobile;

using Evsano.API;
using Evsano.API.Entities;
using Logic;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

public class HeatMap : BaseChoiceControl
{
    public override string Render()
    {
        var res = string.Empty;
        if (GetFirstVariable() != null)
        {
            res = base.Render();
        }
        return res;
    }
    public override void RenderContent(HtmlTextWriter htmlWriter)
    {
        var imagePath = Provider.GetTranslatableSetting<string>("ImageUrl");
        if (!string.IsNullOrWhiteSpace(imagePath))
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
            // The container id is the question name, and its relative position lets the absolute
            // areas sit over the image.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, Provider.GetQuestionName());
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderWidthAttribute(htmlWriter, string.Empty);
            RenderHeightAttribute(htmlWriter, string.Empty);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imagePath);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMapImage");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlWriter.RenderEndTag();
            // Null entries in the variable list are skipped before an area is rendered for each
            // remaining variable.
            Provider.GetVariables(false, false)
                .Where(v => v != null)
                .ToList()
                .ForEach(variable => RenderArea(htmlWriter, variable));

            htmlWriter.RenderEndTag();
        }
    }

    protected void RenderArea(HtmlTextWriter htmlWriter, IVariable variable)
    {
        var choices = Provider.GetChoices(variable.ChoiceList.Id).ToList();
        if (choices != null && choices.Count() > 0)
        {
            // This style is queued here and only written when the area div opens below, together
            // with the data attributes and background added in between.
            RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity", 50);

            // The position settings are copied unchanged as strings into data attributes.
            htmlWriter.AddAttribute("data-top", variable.GetSetting<string>("Top"));
            htmlWriter.AddAttribute("data-left", variable.GetSetting<string>("Left"));
            htmlWriter.AddAttribute("data-width", variable.GetSetting<string>("Width"));
            htmlWriter.AddAttribute("data-height", variable.GetSetting<string>("Height"));

            var currentAnswer = GetAnswerForRender(variable);
            // Each selected choice adds its Color as the background color. When nothing is
            // selected, the area gets no background.
            choices.ForEach(choice =>
            {
                if (IsChoiceSelected(choice, currentAnswer))
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, choice.GetSetting<string>("Color"));
                }
            });

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "area");
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();
        }
    }

    public override IEnumerable<string> GetJavascriptPrerequisites()
    {
        yield return string.Format("{0}ImageMap.js", ScriptsBaseDirectory);
        yield return string.Format("{0}HeatMap.js", ScriptsBaseDirectory);
    }
}
