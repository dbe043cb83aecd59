/*
 * Renders a card carousel: one card per variable with only the first one visible, followed by one
 * shared set of choice inputs taken from the first variable's choice list. Nothing is rendered
 * when there is no first variable. Each card shows an image or text and holds a hidden "cardValue"
 * input named after its variable, prefilled with that variable's first mention value. Choices
 * render as radio buttons or check boxes depending on CarrouselChoiceListAnswerType. Simulated
 * answers pick one choice at random, weighted by the given probabilities.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Enums;
using System.Web.UI;
using System.IO;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Standard
{
    public class Carrousel : BaseSimpleControl
    {
        /// <summary>
        /// Without a first variable this returns an empty string and base.Render is never called.
        /// </summary>
        public override string Render()
        {
            var variable = GetFirstVariable();

            if (variable != null)
                return base.Render();

            return string.Empty;
        }

        /// <summary>
        /// The string overload renders through the writer overload into a StringWriter and returns
        /// the collected markup.
        /// </summary>
        public override string RenderContent()
        {
            var stringWriter = new StringWriter();
            var htmlWriter = new HtmlTextWriter(stringWriter);
            RenderContent(htmlWriter);

            return stringWriter.ToString();
        }

        public override void RenderContent(System.Web.UI.HtmlTextWriter htmlWriter)
        {
            var variable = GetFirstVariable();

            // DisplayOrder is lowercased and added as a CSS class on the container. A null setting
            // adds nothing.
            var displayOrder = (Provider.GetSetting<string>("DisplayOrder") ?? string.Empty).ToLowerInvariant();

            // The StackCards value is lowercased, so "True" is written as "true".
            htmlWriter.AddAttribute("data-stackcards", Provider.GetSetting<string>("StackCards").ToLowerInvariant());
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("clearfix", "carrouselContent", displayOrder));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetValidHTMLAttribute(Provider.GetQuestionName()));
            htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Without a variable the container div is still written, only empty.
            if (variable != null)
            {
                RenderStatementList(htmlWriter);
                RenderChoiceList(htmlWriter, variable);
            }

            htmlWriter.RenderEndTag();

            // An empty "clear" div follows the container as a sibling.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Uses the first variable's choice list for all cards. Each choice gets a null current
        /// answer and the class "vertical", and an empty list emits no wrapper at all.
        /// </summary>
        protected void RenderChoiceList(System.Web.UI.HtmlTextWriter htmlWriter, IVariable variable)
        {
            var choiceWidth = Provider.GetSetting<string>("ChoiceWidth");
            var choiceHeight = Provider.GetSetting<string>("ChoiceHeight");

            if (variable.ChoiceList != null)
            {
                var choices = Provider.GetChoices(variable.ChoiceList.Id);

                if (choices.Count() > 0)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("clearfix", "choiceList"));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                    foreach (var choice in choices)
                        RenderChoice(htmlWriter, variable, choice, null, "vertical");

                    htmlWriter.RenderEndTag();
                }
            }
        }

        protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass)
        {
            // The setting is lowercased, so any casing of "radiobutton" yields radio inputs and
            // every other value yields check boxes.
            var answerTypeName = Provider.GetSetting<string>("CarrouselChoiceListAnswerType").ToLowerInvariant();
            var imageUrl = Provider.ApplyRecalls(Provider.GetTranslatableChoiceSetting(choice, "ImageUrl"));
            var choiceColor = choice.GetSetting<string>("Color");

            // Background color comes from the choice's own Color setting under the name
            // "ChoiceColor".
            RenderBackgroundColorAttribute(htmlWriter, "ChoiceColor", choiceColor);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses(cssClass, answerTypeName == "radiobutton" ? "radioButton" : "checkBox"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // The outer div already carries the classes, so the base call gets an empty CSS class
            // and only the input type.
            base.RenderChoice(htmlWriter, variable, choice, currentAnswer, string.Empty, answerTypeName == "radiobutton" ? "radio" : "checkbox");

            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag();
        }

        private void RenderStatementList(System.Web.UI.HtmlTextWriter htmlWriter)
        {
            var matrixName = Provider.GetQuestionName();
            var variables = GetVariables();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("clearfix", "statementList"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Font Awesome left and right angle icons bracket the cards as previous and next
            // arrows.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fa fa-lg fa-angle-left");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.I);
            htmlWriter.RenderEndTag();

            // Cards are numbered from 0 in variable order. RenderStatement uses the number to
            // decide visibility.
            var count = 0;
            foreach (var variable in variables)
            {
                RenderStatement(htmlWriter, variable, matrixName, "statement", count);
                count += 1;
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "fa fa-lg fa-angle-right");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.I);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        private void RenderStatement(System.Web.UI.HtmlTextWriter htmlWriter, IVariable variable, string questionName, string cssClass, int statementNumber)
        {
            var imageUrl = Provider.ApplyRecalls(Provider.GetVariableTranslatableSetting(variable, "ImageUrl"));
            var text = Provider.ApplyRecalls(Provider.GetVariableTranslatableSetting(variable, "Text"));
            var backgroundColor = Provider.GetVariableSetting<string>(variable, "Color");
            var controlName = GetValidControlName(variable);

            // With skip logic the card gets "variableif" plus whatever classes the client logic
            // renderer returns.
            if (variable.SkipLogic != null)
                cssClass = BaseControl.ConcatCssClasses(cssClass, "variableif", Logic.ClientLogicRenderer.RenderVariableIfLogic(htmlWriter, this.Provider, variable.SkipLogic));

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);

            // Only card 0 starts visible. With three variables, cards 1 and 2 get display:none.
            if (statementNumber > 0)
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");

            RenderBackgroundColorAttribute(htmlWriter, "CardColor", backgroundColor);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // An image URL takes precedence. Its title is the card text stripped of HTML, and
            // without an image the text is written as is.
            if (!string.IsNullOrWhiteSpace(imageUrl))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Evsano.Utilities.Html.StripHtmlTags(text, false, false));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                htmlWriter.RenderEndTag();

                htmlWriter.RenderEndTag();
            }
            else
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(text);
                htmlWriter.RenderEndTag();
            }

            var mentionValue = GetFirstMentionValue(variable);

            // The value is written only when a mention exists, so an unanswered card posts an
            // empty input.
            if (!string.IsNullOrEmpty(mentionValue))
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, mentionValue);

            // The hidden input uses the same control name as the card div's id.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "cardValue");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Adds exactly one mention: the choice the random selector draws from the probabilities.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            var answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
            var simulator = new Evsano.API.SurveySimulator.RandomChoiceSelector(Provider, variable, choiceProbabilities);
            var choice = simulator.GetRandomChoiceByProbabilities();

            answer.AddSimulatedMention(choice);
            return answer;
        }
    }
}
