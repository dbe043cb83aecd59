/*
 * Renders a star-rating widget as a div carrying data- attributes (star count from MaxValue, parts
 * per star from SplitStarIn), plus one hidden input per variable, for StarRating.js. The extra
 * class "starRating" plus the id of the first Simple variable is built the same way in
 * RenderQuestionCss and RenderContent. The per-question CSS, which swaps the star and clear-rating
 * images, therefore targets only this widget. Simulation draws a random value within the star
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Standard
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
            yield return string.Format("{0}StarRating.js", ScriptsBaseDirectory);
        }

        /// <summary>
        /// Returns null when no variable is Simple, and an empty string when none of the five image
        /// settings is set. Each URL that is set adds one rule under .starRating{id}: stars in the
        /// off, on and hover states, and the clear-rating element in the off and hover states.
        /// </summary>
        public override string RenderQuestionCss()
        {
            string containerIdentifier = Provider.GetVariables()
                .Where(variable => variable.VariableTypeEnum == VariableType.Simple)
                .Select(variable => string.Format("starRating{0}", variable.Id))
                .FirstOrDefault();

            if (containerIdentifier != null)
            {
                List<string> outputRules = new List<string>();

                string imageUrl = Provider.GetTranslatableSetting<string>("ImageUrl");
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    // Braces are doubled to escape string.Format. This first rule fills the
                    // property names from arguments {2} and {3}, producing the same text as the
                    // literal form used by the other rules.
                    outputRules.Add(string.Format(".{0} > .star.off > a {{ {2}: url('{1}'); width: 0px; height: 0px; {3}: 0px 0px; }}", 
                        containerIdentifier,
                        imageUrl,
                        "background-image",
                        "background-position"));
                }

                string selectedImageUrl = Provider.GetTranslatableSetting<string>("SelectedImageUrl");
                if (!string.IsNullOrEmpty(selectedImageUrl))
                {
                    outputRules.Add(string.Format(".{0} > .star.on > a {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}",
                        containerIdentifier,
                        selectedImageUrl));
                }

                string highlightedImageUrl = Provider.GetTranslatableSetting<string>("HighlightedImageUrl");
                if (!string.IsNullOrEmpty(highlightedImageUrl))
                {
                    outputRules.Add(string.Format(".{0} > .star.hover > a {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}",
                        containerIdentifier,
                        highlightedImageUrl));
                }

                string clearRatingUrl = Provider.GetTranslatableSetting<string>("ClearRatingUrl");
                if (!string.IsNullOrEmpty(clearRatingUrl))
                {
                    outputRules.Add(string.Format(".{0} > .clearRating.off {{ background-image: url('{1}'); width: 0px; height: 0px; background-position: 0px 0px; }}",
                            containerIdentifier,
                            clearRatingUrl));
                }

                string clearRatingHoverImageUrl = Provider.GetTranslatableSetting<string>("ClearRatingHoverImageUrl");
                if (!string.IsNullOrEmpty(clearRatingHoverImageUrl))
                {
                    // Unlike the other four rules, the clear-rating hover rule sets no width or
                    // height.
                    outputRules.Add(string.Format(".{0} > .clearRating.hover {{ background-image: url('{1}'); background-position: 0px 0px; }}",
                            containerIdentifier,
                            clearRatingHoverImageUrl));
                }

                // Rules are joined with newlines; rules whose settings were empty are simply left
                // out.
                return string.Join("\n", outputRules);
            }

            return null;
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            // Falls back to an empty string so ConcatCssClasses still gets a value when no Simple
            // variable exists. In that case the div has no per-question class, and
            // RenderQuestionCss returns null.
            string containerIdentifier = Provider.GetVariables()
                .Where(variable => variable.VariableTypeEnum == VariableType.Simple)
                .Select(variable => string.Format("starRating{0}", variable.Id))
                .FirstOrDefault() ?? string.Empty;

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("initializable starRating", containerIdentifier));

            // Both data attributes are optional and are omitted when their setting has no value.
            int? numStars = Provider.GetSetting<int?>("MaxValue");
            if (numStars.HasValue)
            {
                htmlWriter.AddAttribute("data-num-stars", numStars.Value.ToString());
            }
            
            int? numStarParts = Provider.GetSetting<int?>("SplitStarIn");
            if (numStarParts.HasValue)
            {
                htmlWriter.AddAttribute("data-num-star-parts", numStarParts.Value.ToString());
            }
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Every variable, not only Simple ones, gets a hidden starRatingValue input named by
            // its control name. The input is pre-filled only when the answer exists, is not empty
            // and its first mention has a value.
            foreach (IVariable variable in Provider.GetVariables())
            {
                Answer answer = GetAnswerForRender(variable);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "starRatingValue");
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


        /// <summary>
        /// Random.Next excludes its upper bound, so with the defaults of 5 stars and 1 part the
        /// value falls in 0..4, and with 5 stars split in 2 it falls in 0..9.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            int randomValue = GetSimulationRandom(variable).Next(0,
                (Provider.GetSetting<int?>("MaxValue") ?? 5) * (Provider.GetSetting<int?>("SplitStarIn") ?? 1));

            return new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, randomValue.ToString());
        }
    }
}
