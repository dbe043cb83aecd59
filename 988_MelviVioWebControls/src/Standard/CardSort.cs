/*
 * Renders a card-sorting question. Every non-carrier variable becomes a card with a hidden input
 * for its value, and the first variable's choices become buckets. RenderContent wraps cards and
 * buckets in one container, and its DisplayOrder setting decides which comes first. Cards are tied
 * by their translatable Group setting to cardGroup divs, one per distinct group plus a trailing
 * default group. Group ids are built from the question name and the group's index in a shared
 * list. Client behaviour is loaded from CardSort.js. A simulated answer always holds exactly one
 * choice picked by probability.
 */
namespace MelviVio.Web.Controls.Standard
{
    using System.IO;
    using System.Linq;
    using System.Web.UI;
    using System.Collections.Generic;

    using MelviVio.Web.Controls.Logic;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.Utilities;
    using Evsano.API.SurveySimulator;

    public class CardSort : BaseSimpleControl
    {
        public override string Render()
        {
            // Without a first variable the control renders nothing at all.
            if (this.GetFirstVariable() != null)
            {
                return base.Render();
            }
            else
            {
                return string.Empty;
            }
        }

        public override string RenderContent()
        {
            // Renders into an in-memory writer so the markup can be returned as a string.
            var result = new StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(result);
            this.RenderContent(htmlWriter);
            return result.ToString();
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var variable = this.GetFirstVariable();
            // A missing DisplayOrder setting becomes empty, which later selects the buckets-first
            // layout.
            string displayOrder = this.Provider.GetSetting<string>("DisplayOrder") ?? string.Empty;
            var displayOrderCss = displayOrder.ToLowerInvariant();
            // Every attribute added from here to the next begin tag, including the lower-cased
            // StackCards value, lands on the container div.
            htmlWriter.AddAttribute("data-stackcards", this.Provider.GetSetting<string>("StackCards").ToLowerInvariant());
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("clearfix", "cardSortContent", displayOrderCss));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetValidHTMLAttribute(this.Provider.GetQuestionName()));
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            if (variable != null)
            {
                // Only "vertical" puts the cards before the buckets. Any other value, including
                // empty, puts the buckets first.
                if (displayOrderCss == "vertical")
                {
                    this.RenderCardList(htmlWriter);
                    this.RenderChoiceList(htmlWriter, variable);
                }
                else
                {
                    this.RenderChoiceList(htmlWriter, variable);
                    this.RenderCardList(htmlWriter);
                }
            }

            // Closes the container first, so the clear div that follows is its sibling rather than
            // its child.
            htmlWriter.RenderEndTag();
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();
        }

        protected void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // These settings are read only to add the data-haswidth and data-hasheight flags. The
            // dimensions themselves are applied inside RenderChoice.
            var choiceWidth = this.Provider.GetSetting<string>("ChoiceWidth");
            var choiceHeight = this.Provider.GetSetting<string>("ChoiceHeight");
            if (variable.ChoiceList != null)
            {
                var choices = this.Provider.GetChoices(variable.ChoiceList.Id);
                // No choices means no bucketList div is written.
                if (choices.Count() > 0)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("clearfix", "bucketList"));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
                    foreach (var choice in choices)
                    {
                        this.RenderChoice(htmlWriter, variable, choice, choiceWidth, choiceHeight);
                    }

                    htmlWriter.RenderEndTag(); // Close <div class="bucketList">
                }
            }
        }

        protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, string choiceWidth, string choiceHeight)
        {
            // The colour and dimension attributes added here all attach to the bucket div begun
            // below.
            this.RenderBackgroundColorAttribute(htmlWriter, "ChoiceColor", choice.GetSetting<string>("Color"));
            this.RenderDimensionAttribute(htmlWriter, "ChoiceWidth", HtmlTextWriterStyle.Width, string.Empty);
            this.RenderDimensionAttribute(htmlWriter, "ChoiceHeight", HtmlTextWriterStyle.Height, string.Empty);
            if (string.IsNullOrWhiteSpace(choiceWidth) == false)
            {
                htmlWriter.AddAttribute("data-haswidth", "true");
            }

            if (string.IsNullOrWhiteSpace(choiceHeight) == false)
            {
                htmlWriter.AddAttribute("data-hasheight", "true");
            }

            // The class joins "bucket" with the CSS returned by AddChoiceLogicCss. That method
            // also receives the writer while the bucket's attributes are still pending.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("bucket", this.AddChoiceLogicCss(htmlWriter, variable, choice)));
            // The choice value is carried on the bucket as data-value.
            htmlWriter.AddAttribute("data-value", choice.Value);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "headerText");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            htmlWriter.Write(this.Provider.GetChoiceText(choice));
            htmlWriter.RenderEndTag(); // Close <div class="headerText">
            htmlWriter.RenderEndTag(); // Close <div class="bucket">
        }

        private void RenderCardList(HtmlTextWriter htmlWriter)
        {
            var questionName = this.Provider.GetQuestionName();
            var variables = this.Provider.GetVariables(false, false);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("clearfix", "cardList"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            // Groups are the distinct, non-blank Group values, in variable order. Their list index
            // forms the group id: values "A", "B", "A" and "" give ["A", "B"].
            var groups = variables.Select(v => this.Provider.GetVariableTranslatableSetting(v, "Group")).Where(g => !string.IsNullOrWhiteSpace(g)).Distinct().ToList();
            // Cards are emitted from the last variable to the first, and carrier variables are
            // skipped. Group names are still collected from every variable.
            var cardVariables = variables.Reverse().Where(v => v.VariableTypeEnum != VariableType.Carrier);
            foreach (var variable in cardVariables)
            {
                this.RenderCard(htmlWriter, variable, questionName, groups);
            }

            // Group containers follow all cards inside the same cardList div.
            this.RenderGroups(htmlWriter, questionName, groups);
            htmlWriter.RenderEndTag(); // Close <div class="cardList">
        }

        private void RenderCard(HtmlTextWriter htmlWriter, IVariable variable, string questionName, List<string> groups)
        {
            var group = this.Provider.GetVariableTranslatableSetting(variable, "Group");
            var imageUrl = this.Provider.ApplyRecalls(this.Provider.GetVariableTranslatableSetting(variable, "ImageUrl"));
            var text = this.Provider.ApplyRecalls(this.Provider.GetVariableTranslatableSetting(variable, "Text"));
            var color = this.Provider.GetVariableSetting<string>(variable, "Color");
            // A card with no group gets no data-group attribute.
            if (string.IsNullOrWhiteSpace(group) == false && groups != null && groups.Count > 0)
            {
                // The id is the group's index in the shared list. For example, group "B" in ["A",
                // "B"] gives "Q_1" when the question name is Q.
                htmlWriter.AddAttribute("data-group", $"{questionName}_{groups.IndexOf(group)}");
            }

            this.RenderWidthAttribute(htmlWriter, "100px");
            this.RenderHeightAttribute(htmlWriter, "100px");
            var questionCss = "card";
            // RenderVariableIfLogic receives the writer before the card div begins, so anything it
            // adds goes onto that div.
            if (variable.SkipLogic != null)
            {
                questionCss = ConcatCssClasses(questionCss, "variableif", ClientLogicRenderer.RenderVariableIfLogic(htmlWriter, this.Provider, variable.SkipLogic));
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, questionCss);
            this.RenderBackgroundColorAttribute(htmlWriter, "CardColor", color);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            // An image URL takes precedence over text. The text is then used only as the image
            // title, with its HTML tags stripped.
            if (string.IsNullOrWhiteSpace(imageUrl) == false)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Html.StripHtmlTags(text));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag(); // End Image
                htmlWriter.RenderEndTag(); // End <div class="imageDiv"
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
                htmlWriter.Write(text);
                htmlWriter.RenderEndTag(); // End <div class="textDiv">
            }

            // The variable's current first mention pre-fills the hidden input. Without one, the
            // input has no value attribute.
            var answerMention = this.GetFirstMentionValue(variable);
            if (!string.IsNullOrEmpty(answerMention))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, answerMention);
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, this.GetValidControlName(variable));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "cardValue");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input); // Begin Input
            htmlWriter.RenderEndTag(); // End Input
            htmlWriter.RenderEndTag(); // End <div class="card">
        }

        private void RenderGroups(HtmlTextWriter htmlWriter, string questionName, List<string> groups)
        {
            // Each group div uses the same "{question}_{index}" id that RenderCard writes into
            // data-group.
            for (var i = 0; i < groups.Count; i++)
            {
                this.RenderGroup(htmlWriter, $"{questionName}_{i}", groups[i]);
            }

            // The default group always comes last and shows only a non-breaking space.
            this.RenderGroup(htmlWriter, $"{questionName}_default");
        }

        private void RenderGroup(HtmlTextWriter htmlWriter, string groupName, string groupText = "&nbsp;")
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "cardGroup");
            htmlWriter.AddAttribute("data-group", groupName);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "headerText");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); // Begin <div> container
            htmlWriter.Write(groupText);
            htmlWriter.RenderEndTag(); // Close <div class="headerText">
            htmlWriter.RenderEndTag(); // Close <div class="cardGroup">
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}CardSort.js";
        }

        /// <summary>
        /// Gets Answer randomly based on choices abreviation/probability procentage
        /// </summary>
        /// <param name="variable">instance of <see cref="IVariable" /></param>
        /// <param name="choiceProbabilities">List of Choice Manipulations</param>
        /// <returns>Answer with the randomly selected choice</returns>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            // Get answer based on statistics
            var answer = new Answer(variable.Id, variable.Name, this.Provider.CurrentMatrix, false);
            // The answer is built from the variable's id and name and the current matrix. Unlike
            // BaseChoiceControl, there is no fallback when the selected choice is empty.
            var randomChoiceSelector = new RandomChoiceSelector(this.Provider, variable, choiceProbabilities);
            var selectedChoice = randomChoiceSelector.GetRandomChoiceByProbabilities();
            answer.AddSimulatedMention(selectedChoice);

            return answer;
        }
    }
}
