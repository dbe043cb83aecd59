/*
 * Renders a mobile star-rating question as a div that carries its configuration in data
 * attributes, with one hidden input per variable holding its current value. It also emits
 * per-question CSS that swaps in custom star and clear-rating images. Both the CSS and the div use
 * the class starRating{id} of the first Char variable, which ties the rules to this question's
 * markup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Mobile
{
    public class StarRating : BaseSimpleControl
    {
        public override bool SupportQuestionCss
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Only StarRating.js is listed; base-class scripts are not included.
            yield return string.Format("{0}StarRating.js", ScriptsBaseDirectory);
        }


        public override string RenderQuestionCss()
        {
            // With no Char variable there is no class to target, so null is returned and no CSS is
            // written.
            var cssClass = Provider.GetVariables(false, false)
                .Where(variable => variable.VariableTypeEnum == VariableType.Char)
                .Select(variable => string.Format("starRating{0}", variable.Id))
                .FirstOrDefault();

            if (cssClass != null)
            {
                var cssRules = new List<string>();

                // Each image rule is added only for a non-empty setting, so if none are set the
                // result is an empty string. Example: with only SelectedImageUrl set and variable
                // id 7, the single rule targets .starRating7 > .star.on > a.
                var image = Provider.GetTranslatableSetting<string>("ImageUrl");
                if (!string.IsNullOrEmpty(image))
                {
                    cssRules.Add(string.Format(".{0} > .star.off > a {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}", cssClass, image));
                }

                var selectedImage = Provider.GetTranslatableSetting<string>("SelectedImageUrl");
                if (!string.IsNullOrEmpty(selectedImage))
                {
                    cssRules.Add(string.Format(".{0} > .star.on > a {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}", cssClass, selectedImage));
                }
                var highlightedImage = Provider.GetTranslatableSetting<string>("HighlightedImageUrl");
                if (!string.IsNullOrEmpty(highlightedImage))
                {
                    cssRules.Add(string.Format(".{0} > .star.hover > a {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}", cssClass, highlightedImage));
                }

                var clearRatingImage = Provider.GetTranslatableSetting<string>("ClearRatingUrl");
                if (!string.IsNullOrEmpty(clearRatingImage))
                {
                    cssRules.Add(string.Format(".{0} > .clearRating.off {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}", cssClass, clearRatingImage));
                }

                var clearRatingHoverImage = Provider.GetTranslatableSetting<string>("ClearRatingHoverImageUrl");
                if (!string.IsNullOrEmpty(clearRatingHoverImage))
                {
                    cssRules.Add(string.Format(".{0} > .clearRating.hover {{ background-image: url('{1}'); background-position: 0px 0px; }}", cssClass, clearRatingHoverImage));
                }

                return string.Join("\n", cssRules);
            }

            return null;
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            // Falls back to an empty string so the div still gets its base classes when no Char
            // variable exists.
            var cssClass = Provider.GetVariables(false, false)
                .Where(variable => variable.VariableTypeEnum == VariableType.Char)
                .Select(variable => string.Format("starRating{0}", variable.Id))
                .FirstOrDefault() ?? string.Empty;

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("initializable starRating", cssClass));

            // Example: MaxValue 5 and SplitStarIn 2 give data-num-stars="5" and
            // data-num-star-parts="2"; an unset setting leaves its attribute out.
            var maxValue = Provider.GetSetting<int?>("MaxValue");
            if (maxValue.HasValue)
            {
                htmlWriter.AddAttribute("data-num-stars", maxValue.Value.ToString());
            }

            var splitStarIn = Provider.GetSetting<int?>("SplitStarIn");
            if (splitStarIn.HasValue)
            {
                htmlWriter.AddAttribute("data-num-star-parts", splitStarIn.Value.ToString());
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Every variable, not only Char ones, gets a hidden input named after it. The value is
            // written only when the answer's first mention is non-empty, so an unanswered
            // variable's input has no value attribute.
            foreach (var variable in Provider.GetVariables(false, false))
            {
                var answer = GetAnswerForRender(variable);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
                if (answer != null && !answer.IsEmpty && !string.IsNullOrEmpty(answer.GetFirstMention().Value))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, answer.GetFirstMention().Value);
                }
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
            }
            htmlWriter.RenderEndTag();
        }
    }
}
