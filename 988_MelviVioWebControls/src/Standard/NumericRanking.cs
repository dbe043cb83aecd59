/*
 * Renders a numeric ranking question: a styled div with a list that has one text input per choice,
 * where respondents type a number. It reads those numbers back from the posted form into an
 * answer. RenderContent reads the layout settings into the displayOrder field and then calls
 * RenderAvailableChoices. That method loads the choices into displayedChoices and calls
 * RenderChoice for each one. GetAnswerFromForm later reuses displayedChoices, if it was set, and
 * reads each input under the same name GetChoiceName produced during rendering. Choices with an
 * empty value act as header rows and get a label but no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

using Evsano.API;
using Evsano.API.SurveySimulator;
using Evsano.API.Entities;
using Evsano.API.SurveyControls;

namespace MelviVio.Web.Controls.Standard
{
    public class NumericRanking : BaseChoiceControl
    {
        /// <summary>
        /// Lowercased DisplayOrder setting, set by RenderContent and compared by RenderChoice; it
        /// stays empty until RenderContent has run past its null checks.
        /// </summary>
        private string displayOrder = string.Empty;
        /// <summary>
        /// Choice list loaded by RenderAvailableChoices and reused by GetAnswerFromForm, so the
        /// posted values are read for the same choices that were rendered; it is null until one of
        /// them loads it.
        /// </summary>
        private IEnumerable<IChoice> displayedChoices;
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var variable = GetFirstVariable();

            // Without a variable or choice list, nothing at all is written, not even the outer
            // div.
            if ((variable != null) && (variable.ChoiceList != null))
            {
                this.displayOrder = (Provider.GetSetting<string>("DisplayOrder") ?? string.Empty).ToLowerInvariant();
                var labelsPosition = Provider.GetSetting<string>("LabelsPosition");
                // Only the exact string "Left" puts labels before inputs; any other value,
                // including "left", places inputs first.
                var leftLabel = labelsPosition == "Left";

                // HtmlTextWriter queues attributes until the next RenderBeginTag, so this class
                // and the data attributes below all land on the div opened further down.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(this.displayOrder, labelsPosition.ToLower(), "numericRanking"));

                // data-maxAnswers is emitted only when the setting exists; otherwise the attribute
                // is absent rather than empty.
                var maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
                if (maxAllowedAnswers != null)
                {
                    htmlWriter.AddAttribute("data-maxAnswers", maxAllowedAnswers.ToString());
                }

                var displayErrorMessage = Provider.GetTranslatableSetting<string>("CustomErrorMessage");
                if (string.IsNullOrEmpty(displayErrorMessage))
                {
                    // Without a custom message, the default minimum-answers text is used with its
                    // {min} placeholder replaced by "1".
                    displayErrorMessage = Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.SysMsgNumRankingMinAnswerMsg).Replace("{min}", 1.ToString());
                }

                htmlWriter.AddAttribute("data-client-validation", displayErrorMessage);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                this.RenderAvailableChoices(htmlWriter, variable, leftLabel);

                this.RenderClearDiv(htmlWriter);

                htmlWriter.RenderEndTag();

            }
        }

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
            // If this instance has already rendered, the rendered choice list is reused; otherwise
            // the choices are fetched fresh from the provider.
            this.displayedChoices = this.displayedChoices ?? Provider.GetChoices(variable.ChoiceList.Id);
            foreach (var choice in this.displayedChoices)
            {
                var choiceValue = this.GetFormValue(this.GetChoiceName(variable, choice));
                int mentionValue = 0;
                // Empty or non-integer inputs are skipped, so such a choice adds no mention; "3"
                // typed for a choice adds mention value 3 paired with that choice's value.
                if (!string.IsNullOrEmpty(choiceValue) && int.TryParse(choiceValue, out mentionValue))
                {
                    answer.AddMention(mentionValue, choice.Value);
                }
            }
            return answer;
        }

        protected void RenderAvailableChoices(HtmlTextWriter htmlWriter, IVariable variable, bool leftLabels)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "numericOptionsList");
            // The ul is always written, even when the variable or its choice list is null, in
            // which case it stays empty.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
            if ((variable != null) && (variable.ChoiceList != null))
            {
                this.displayedChoices = Provider.GetChoices(variable.ChoiceList.Id);
                var currentAnswer = this.GetAnswerForRender(variable);

                var maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
                // Disabling applies only when a maximum is set and the saved answer already has
                // that many mentions. For example, with a maximum of 3 and 3 mentions, every item
                // renders with the disabled class.
                var disabled = maxAllowedAnswers != null && currentAnswer != null && currentAnswer.GetMentions().Count() >= maxAllowedAnswers;

                var isFirstChoice = true;
                foreach (var choice in this.displayedChoices)
                {
                    // isFirstChoice is true only on the first pass, which lets RenderChoice emit
                    // the optional header row once before the first item.
                    RenderChoice(htmlWriter, variable, choice, currentAnswer, leftLabels, isFirstChoice, disabled);
                    isFirstChoice = false;
                }
            }
            htmlWriter.RenderEndTag();
        }

        protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, bool leftLabel, bool isFirstChoice, bool disabled)
        {
            // The header row appears only in horizontal display order; the comparison ignores case
            // because displayOrder was lowercased.
            if (this.displayOrder.Equals(WebControlSettings.DisplayOrder.Horizontal.ToString(), System.StringComparison.OrdinalIgnoreCase) & isFirstChoice)
            {
                var labelsHeader = Provider.GetTranslatableSetting<string>("LabelsHeader");
                var answersHeader = Provider.GetTranslatableSetting<string>("AnswersHeader");
                if ((!string.IsNullOrEmpty(labelsHeader) || !string.IsNullOrEmpty(answersHeader)))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "rankingItem header choiceContainer");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                    // The header cells follow the same left or right order as the label and input
                    // columns below, so each header sits above its column. The CSS classes stay
                    // tied to position, not to the content.
                    var firstHeader = leftLabel ? labelsHeader : answersHeader;
                    var secondHeader = leftLabel ? answersHeader : labelsHeader;

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textDiv");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    htmlWriter.Write(firstHeader);
                    htmlWriter.RenderEndTag(); // </div>

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "answerHeader");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    htmlWriter.Write(secondHeader);
                    htmlWriter.RenderEndTag(); // </div>

                    htmlWriter.RenderEndTag(); // </li>

                }
            }
            var cssClass = "rankingItem";
            if (disabled)
            {
                cssClass += " disabled";
            }
            // Classes returned for choice logic are merged into this item's class list.
            var logicCss = this.AddChoiceLogicCss(htmlWriter, variable, choice);
            cssClass = ConcatCssClasses(cssClass, logicCss);
            var headerCss = string.Empty;
            // A choice with an empty value is treated as a header row. It gets choiceHeader1 when
            // its Position is the smallest in its choice list, and choiceHeader otherwise.
            if (string.IsNullOrEmpty(choice.Value))
            {
                headerCss = (choice.Position == choice.ChoiceList.Choices.Min(x => x.Position)) ? "choiceHeader1" : "choiceHeader";
                cssClass = ConcatCssClasses(cssClass, headerCss);
            }
            else
            {
                // headerCss is always empty on this branch, so only choiceContainer is added.
                cssClass = ConcatCssClasses(cssClass, "choiceContainer", headerCss);
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.AddAttribute("data-choicevalue", choice.Value);

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
            if (leftLabel)
            {
                this.RenderRankingLabel(htmlWriter, choice);
                this.RenderRankingInput(htmlWriter, variable, choice, currentAnswer);
            }
            else
            {
                this.RenderRankingInput(htmlWriter, variable, choice, currentAnswer);
                this.RenderRankingLabel(htmlWriter, choice);
            }
            htmlWriter.RenderEndTag();
        }

        private void RenderRankingLabel(HtmlTextWriter htmlWriter, IChoice choice)
        {
            // A null choice text is written as an empty label.
            var choiceText = Provider.GetChoiceText(choice) ?? string.Empty;
            var cssClass = "textDiv choiceText";
            if (string.IsNullOrEmpty(choice.Value))
            {
                cssClass = cssClass + " header";
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.Write(choiceText);
            htmlWriter.RenderEndTag();
        }

        private void RenderRankingInput(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            // Header choices with an empty value get no input, so they never produce form values.
            if (!string.IsNullOrEmpty(choice.Value))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                this.RenderWidthAttribute(htmlWriter, string.Empty);
                this.RenderHeightAttribute(htmlWriter, string.Empty);

                // The min and max attributes come straight from the MinValue and MaxValue
                // settings.
                this.RenderAttributeWithValue(htmlWriter, "min", Provider.GetSetting<string>("MinValue"));
                this.RenderAttributeWithValue(htmlWriter, "max", Provider.GetSetting<string>("MaxValue"));

                htmlWriter.AddAttribute("data-variable", GetValidHTMLAttribute(variable.Name));
                htmlWriter.AddAttribute("data-matrix", Provider.CurrentMatrix.ToString());

                var choiceName = this.GetChoiceName(variable, choice);
                // The same generated name serves as both name and id. GetAnswerFromForm reads the
                // posted value back under this name.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, choiceName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, choiceName);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetChoiceTitle(choice));

                // A mention already saved for this choice pre-fills the input, so earlier entries
                // reappear when the page is rendered again.
                var mention = this.GetMentionForChoice(choice, currentAnswer);
                if (mention != null)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, mention.Value.ToString());
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("NumericAnswer".ToFirstCharLower(), "editBox", "rankingItem"));

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");

                RenderAttributeWithValue(htmlWriter, "inputmode", "numeric");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);

                // This closes the input, and the next RenderEndTag closes the surrounding
                // inputDiv.
                htmlWriter.RenderEndTag(); // </input>

                htmlWriter.RenderEndTag();
            }
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // One script path is yielded, built from ScriptsBaseDirectory.
            yield return $"{this.ScriptsBaseDirectory}NumericRanking.js";
        }
    }
}
