/*
 * Shows an image with one absolutely positioned area per variable, placed from that variable's
 * Top, Left, Width and Height settings. Each area holds a hidden select of the variable's choices.
 * An area's background takes the Color setting of a selected choice, and each option carries its
 * color for the script. Render outputs nothing at all when there is no first variable. The layout
 * needs ImageMap.js and ImageAreaEvaluator.js.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class ImageAreaEvaluator : BaseSimpleControl
    {

        #region BaseSimpleControl Members

        public override string Render()
        {
            string result = string.Empty;

            // With no first variable the base rendering is skipped and an empty string is
            // returned.
            if (GetFirstVariable() != null)
            {
                result = base.Render();
            }

            return result;
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            // When the translated ImageUrl is blank, nothing is written, not even the container
            // div.
            string imageUrl = Provider.GetTranslatableSetting<string>("ImageUrl");

            if (!string.IsNullOrWhiteSpace(imageUrl))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, Provider.GetQuestionName());
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // These are called after the container div is opened and before the img, so
                // anything they queue on the writer goes onto the img.
                RenderWidthAttribute(htmlWriter);
                RenderHeightAttribute(htmlWriter);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMapImage");
                // An empty alt is written on purpose, so the img always carries the attribute.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();

                // Null entries are filtered out, and each remaining variable is passed to
                // RenderArea in provider order.
                Provider.GetVariables(false).Where(v => v != null).ToList().ForEach(variable =>
                {
                    RenderArea(htmlWriter, variable);
                });

                htmlWriter.RenderEndTag();
            }
        }

        protected void RenderArea(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // A variable with no choices produces no area at all.
            List<IChoice> choices = Provider.GetChoices(variable.ChoiceList.Id).ToList();
            if (choices != null && choices.Count() > 0)
            {
                // The opacity style is queued first, so it ends up on the area div opened below.
                RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity");

                // The position and size settings are passed through as strings, without parsing or
                // checks.
                htmlWriter.AddAttribute("data-top", variable.GetSetting<string>("Top"));
                htmlWriter.AddAttribute("data-left", variable.GetSetting<string>("Left"));
                htmlWriter.AddAttribute("data-width", variable.GetSetting<string>("Width"));
                htmlWriter.AddAttribute("data-height", variable.GetSetting<string>("Height"));

                Answer answer = GetAnswerForRender(variable);
                foreach (IChoice choice in choices)
                {
                    // Every selected choice queues its own Color as a background style on the
                    // area. With no selection, no background is set.
                    if (IsChoiceSelected(choice, answer))
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, choice.GetSetting<string>("Color"));
                    }
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "area");
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // The select is written inside the area div, so the script can find an area's
                // choices through the area.
                RenderChoiceList(htmlWriter, variable, choices, answer);

                htmlWriter.RenderEndTag();
            }
        }

        protected void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable, List<IChoice> choices, Answer answer)
        {
            // The choice list is hidden and only carries the answer. data-role "none" keeps the
            // select a plain element.
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Name and id share the control name, so the value posts under that name and the
            // script can address the select by id.
            var name = GetValidControlName(variable);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, name);
            htmlWriter.AddAttribute("data-role", "none");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);

            // The empty option comes first, so an area with no saved answer posts an empty value.
            RenderEmptyOptionChoice(htmlWriter, variable);

            choices.ForEach(choice =>
            {
                RenderChoice(htmlWriter, variable, choice, answer);
            });

            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        protected override void RenderEmptyOptionChoice(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // The translated variable Text is the option's label, and when it is blank the
            // variable's Name setting is used instead.
            string choiceText = Provider.GetVariableTranslatableSetting(variable, "Text");

            if (string.IsNullOrWhiteSpace(choiceText))
            {
                choiceText = variable.GetSetting<string>("Name");
            }

            // Its value is empty, so picking it posts no choice value.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(choiceText);
            htmlWriter.RenderEndTag();
        }

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            // data-color is queued before the base writes the option tag, so each option carries
            // its choice's color for the script.
            string color = choice.GetSetting<string>("Color");
            RenderAttributeWithValue(htmlWriter, "data-color", color);

            base.RenderChoice(htmlWriter, variable, choice, currentAnswer, "option");
        }

        #endregion

        #region IJavascriptDependent Members

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}ImageMap.js", ScriptsBaseDirectory);
            yield return string.Format("{0}ImageAreaEvaluator.js", ScriptsBaseDirectory);
        }

        #endregion
    }
}
