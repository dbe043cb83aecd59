/*
 * Shows an image with one absolutely positioned area per choice of the first variable. Each area
 * is a div with a hidden checkbox, placed from the choice's Top, Left, Width and Height settings.
 * A selected choice gets the selectedImageArea class, a checked box and its Color as background.
 * The MaxAllowedAnswers setting is passed to the script as data-maxanswers. Render outputs nothing
 * when there is no first variable.
 */
using Evsano.API;
using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class ImageAreaSelector : BaseChoiceControl
    {

        #region BaseSimpleControl members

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
            string imageUrl = Provider.GetTranslatableSetting<string>("ImageUrl");
            IVariable variable = GetFirstVariable();

            // When the translated ImageUrl is blank, nothing is written.
            if (!string.IsNullOrWhiteSpace(imageUrl))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageMap");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, Provider.GetQuestionName());
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");

                string maxAllowedAnswers = Provider.GetSetting<string>("MaxAllowedAnswers");
                // data-maxanswers is written only when the setting is not blank, and its text goes
                // out unchanged.
                if (!string.IsNullOrWhiteSpace(maxAllowedAnswers))
                {
                    htmlWriter.AddAttribute("data-maxanswers", maxAllowedAnswers);
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // These are called after the container div is opened and before the img, so what
                // they queue goes onto the img.
                RenderWidthAttribute(htmlWriter);
                RenderHeightAttribute(htmlWriter);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();

                // The areas follow the img inside the same relatively positioned div, so their
                // absolute positions are measured from the image container.
                RenderChoiceList(htmlWriter, variable);

                htmlWriter.RenderEndTag();
            }
        }

        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // The answer is looked up once and shared by every choice's selected check.
            Answer answer = GetAnswerForRender(variable);

            // A variable without a choice list gets no areas, only the image.
            if (variable.ChoiceList != null)
            {
                Provider.GetChoices(variable.ChoiceList.Id).ToList().ForEach(choice =>
                {
                    RenderChoice(htmlWriter, variable, choice, answer);
                });
            }
        }

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            // A choice with an empty value gets no area and no checkbox.
            if (!string.IsNullOrEmpty(choice.Value))
            {
                bool checkChoice = IsChoiceSelected(choice, currentAnswer);
                string color = choice.GetSetting<string>("Color");

                RenderAttributeWithValue(htmlWriter, "data-color", color);
                // The color and opacity are queued as data for the script, whether or not the
                // choice is selected.
                RenderOpacityStyleAttribute(htmlWriter, "HighlightOpacity");

                htmlWriter.AddAttribute("data-top", choice.GetSetting<string>("Top"));
                htmlWriter.AddAttribute("data-left", choice.GetSetting<string>("Left"));
                htmlWriter.AddAttribute("data-width", choice.GetSetting<string>("Width"));
                htmlWriter.AddAttribute("data-height", choice.GetSetting<string>("Height"));

                // Example: a selected choice with no choice logic gets the classes "area
                // selectedImageArea". AddChoiceLogicCss also receives the writer, so it can queue
                // attributes of its own.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("area",
                                                                                        (checkChoice ? "selectedImageArea" : string.Empty),
                                                                                        AddChoiceLogicCss(htmlWriter, variable, choice)));

                // RenderAttributeWithValue is used because the title may be empty.
                RenderAttributeWithValue(htmlWriter, HtmlTextWriterAttribute.Title, Provider.GetChoiceTitle(choice));

                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
                // The background color is inline only for a choice that is already selected. Other
                // choices get only the data-color value.
                if (checkChoice)
                {
                    htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, color);
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // Every checkbox shares the variable's control name, so several selected values
                // post under one name. The id is unique per choice.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
                if (checkChoice)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                // data-exclusive tells the script that this choice must not be combined with
                // others.
                if (choice.Exclusive)
                {
                    htmlWriter.AddAttribute("data-exclusive", "true");
                }

                htmlWriter.AddAttribute("data-role", "none");
                // The checkbox is hidden, so the area div is what the respondent taps.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();

                // Closes the area div opened above.
                htmlWriter.RenderEndTag();
            }
        }

        #endregion

        #region IJavascriptDependent Members

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}ImageMap.js", ScriptsBaseDirectory);
            yield return string.Format("{0}ImageAreaSelector.js", ScriptsBaseDirectory);
        }

        #endregion
    }
}
