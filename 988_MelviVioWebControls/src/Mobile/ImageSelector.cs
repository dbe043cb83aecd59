/*
 * Renders each choice as an image tile with a hidden checkbox, so several choices can be selected.
 * The tile is an outer imageChoice div, then a choice div whose size comes from the ImageWidth and
 * ImageHeight settings. Inside it the image sits in a choiceImage wrapper when the choice has a
 * value, or directly in the choice div when it has none. The ShowChoiceText setting puts the
 * choice text above or below the image. Selected choices get the selectedImageChoice class and a
 * checked box.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class ImageSelector : BaseChoiceControl
    {

        public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("imageChoice", AddChoiceLogicCss(htmlWriter, variable, choice)));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Each call reports whether the dimension was set. They run after the imageChoice div
            // is opened, so what they queue goes onto the choice div opened below.
            bool usewidth = RenderDimensionAttribute(htmlWriter, "ImageWidth", "max-width");
            bool useheight = RenderDimensionAttribute(htmlWriter, "ImageHeight", HtmlTextWriterStyle.Height);

            string choiceText = Provider.GetChoiceText(choice);
            string showChoiceText = Provider.GetSetting<string>("ShowChoiceText");

            bool checkChoice = IsChoiceSelected(choice, answer);

            const string choiceClass = "choice";
            // With no ImageWidth, the choice div gets the fixed-width class instead.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, !usewidth ? choiceClass + " fixed-width " : choiceClass);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // The comparison is exact, so any value other than "Top" or "Bottom" shows no text at
            // all.
            if (showChoiceText == "Top")
            {
                RenderChoiceText(htmlWriter, variable, choice);
            }

            // Only a choice with a value gets the choiceImage wrapper and the checkbox. The
            // matching close below uses the same test, so the tags stay balanced.
            if (!string.IsNullOrEmpty(choice.Value))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("choiceImage", (checkChoice ? "selectedImageChoice" : string.Empty)));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute("data-role", "none");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);

                // Open-end information is queued on the checkbox together with its other
                // attributes.
                RenderHasOpenEndAttribute(htmlWriter, choice);

                if (checkChoice)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                if (choice.Exclusive)
                {
                    htmlWriter.AddAttribute("data-exclusive", "true");
                }

                // The checkbox is hidden, so the image is what the respondent taps.
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
            }

            var imageUrl = Provider.GetTranslatableChoiceSetting(choice, "ImageUrl");
            // A missing image URL becomes an empty src, not a missing attribute.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl ?? string.Empty);
            // alt and title are set only when the choice has text. A URL starting with "[" or "$"
            // is used as the alt itself, and otherwise the choice title is.
            if (!string.IsNullOrWhiteSpace(choiceText))
            {
                var altTitle = Provider.GetChoiceTitle(choice);
                if(!string.IsNullOrWhiteSpace(imageUrl) && (imageUrl.StartsWith("[") || imageUrl.StartsWith("$")))
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, imageUrl);
                else
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Alt, altTitle);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, altTitle);

            }
            // When a width or height was applied to the choice div, the image fills that dimension
            // at 100%.
            if (usewidth)
            {
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            }
            if (useheight)
            {
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
            htmlWriter.RenderEndTag();

            // Matches the choiceImage div that is opened only for choices with a value.
            if (!string.IsNullOrEmpty(choice.Value))
            {
                //close imagechoice div
                htmlWriter.RenderEndTag();
            }

            if (showChoiceText == "Bottom")
            {
                RenderChoiceText(htmlWriter, variable, choice);
            }

            //close choice container
            htmlWriter.RenderEndTag();
            //close image container
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Nothing is written when the choice text is blank. The text is trimmed, and the class is
        /// always "choiceText" whatever cssClass is passed.
        /// </summary>
        protected override void RenderChoiceText(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, string cssClass = null)
        {
            string choiceText = Provider.GetChoiceText(choice);

            if (!string.IsNullOrWhiteSpace(choiceText))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceText");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(choiceText.Trim());
                htmlWriter.RenderEndTag();
            }
        }

        #region IJavascriptDependent Members

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}ImageSelector.js", ScriptsBaseDirectory);
        }

        #endregion
    }
}
