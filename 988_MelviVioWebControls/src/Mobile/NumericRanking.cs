/*
 * Renders a choice list as a ranking in which the respondent types a number beside each choice,
 * and reads those numbers back as mentions. RenderContent stores the display order and opens a
 * wrapper carrying the answer limit and a validation message. RenderAvailableChoices fills
 * displayedChoices and calls RenderChoice for each choice, which writes the label and the input in
 * the order given by LabelsPosition. GetAnswerFromForm reuses displayedChoices if a render has
 * already set it, and otherwise loads the choice list. The vertical header row depends on
 * displayOrder, so RenderContent has to run before RenderChoice.
 */
namespace MelviVio.Web.Controls.Mobile;

using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;

public class NumericRanking : BaseChoiceControl
{
    /// <summary>
    /// Holds the lower-cased DisplayOrder setting. It is empty until RenderContent runs, and it
    /// serves both as a CSS class and as the switch for the header row.
    /// </summary>
    private string displayOrder = string.Empty;
    /// <summary>
    /// Holds the choices of the last render, so that posting walks the same choices and control
    /// names that were shown.
    /// </summary>
    private IEnumerable<IChoice> displayedChoices;

    public override void RenderContent(HtmlTextWriter htmlWriter)
    {

        var variable = GetFirstVariable();

        if (variable != null && variable.ChoiceList != null)
        {
            // A missing setting becomes an empty string, so the later comparisons never see null.
            displayOrder = (Provider.GetSetting<string>("DisplayOrder") ?? string.Empty).ToLowerInvariant();

            var position = Provider.GetSetting<string>("LabelsPosition");
            // Only an exact, case-sensitive "Left" puts labels first. Any other value puts the
            // input first.
            var leftLabels = position == "Left";

            // Example: the settings "Vertical" and "Left" give the classes "vertical left
            // numericRanking".
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(displayOrder, position.ToLower(), "numericRanking"));

            var maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
            // The answer limit is exposed to client script only when the setting has a value.
            if (maxAllowedAnswers.HasValue)
                htmlWriter.AddAttribute("data-maxAnswers", maxAllowedAnswers.ToString());

            var customErrorMessage = Provider.GetTranslatableSetting<string>("CustomErrorMessage");
            if (string.IsNullOrEmpty(customErrorMessage))
            {
                // Without a custom message, the default message is used with its {min} placeholder
                // replaced by 1.
                customErrorMessage = Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.NumericRanking_TotalShouldBeOne)
                    .Replace("{min}", "1");
            }
            htmlWriter.AddAttribute("data-client-validation", customErrorMessage);

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderAvailableChoices(htmlWriter, variable, leftLabels);

            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag();
        }
    }

    protected override Evsano.API.Answer GetAnswerFromForm(IVariable variable)
    {
        var answer = new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix);

        displayedChoices = displayedChoices ?? Provider.GetChoices(variable.ChoiceList.Id);
        foreach (var choice in displayedChoices)
        {
            var choiceControlName = GetChoiceName(variable, choice);
            var formValue = GetFormValue(choiceControlName);
            var position = 0;
            // Blank or non-integer entries are skipped. Example: "2" typed for choice "A" adds a
            // mention with the number 2 and the code "A".
            if (!string.IsNullOrEmpty(formValue) && int.TryParse(formValue, out position))
            {
                answer.AddMention(position, choice.Value, null);
            }
        }
        return answer;
    }


    protected void RenderAvailableChoices(HtmlTextWriter htmlWriter, IVariable variable, bool leftLabels)
    {
        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "numericOptionsList");
        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

        if (variable != null && variable.ChoiceList != null)
        {
            displayedChoices = Provider.GetChoices(variable.ChoiceList.Id);
            var answer = GetAnswerForRender(variable);
            var maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
            // Example: with MaxAllowedAnswers 3 and three stored mentions, every item is rendered
            // with the disabled class.
            var shouldDisable = maxAllowedAnswers.HasValue && answer != null && answer.GetMentions().Count() >= maxAllowedAnswers.Value;
            // The flag is true only for the first choice, so the header row is written at most
            // once.
            bool isFirstChoice = true;
            foreach (var choice in displayedChoices)
            {
                RenderChoice(htmlWriter, variable, choice, answer, leftLabels, isFirstChoice, shouldDisable);
                isFirstChoice = false;
            }
        }

        htmlWriter.RenderEndTag();
    }



    protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer, bool leftLabel, bool isFirstChoice, bool disabled)
    {
        // The display order is compared case-insensitively with the enum name. The header item is
        // only written when at least one of the two header texts is non-empty.
        if (displayOrder.Equals(DisplayOrder.Vertical.ToString(), StringComparison.OrdinalIgnoreCase) & isFirstChoice)
        {
            var labelsHeader = Provider.GetTranslatableSetting<string>("LabelsHeader");
            var answersHeader = Provider.GetTranslatableSetting<string>("AnswersHeader");
            if (!string.IsNullOrEmpty(labelsHeader) || !string.IsNullOrEmpty(answersHeader))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "rankingItem header choiceContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                // The two header texts swap sides with the label position, so each header stays
                // above its column.
                var leftHeader = leftLabel ? labelsHeader : answersHeader;
                var rightHeader = leftLabel ? answersHeader : labelsHeader;

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(leftHeader);
                htmlWriter.RenderEndTag();

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "answerHeader");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(rightHeader);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }
        string liClass = "rankingItem";
        if (disabled)
        {
            liClass += " disabled";
        }

        liClass = ConcatCssClasses(liClass, AddChoiceLogicCss(htmlWriter, variable, choice));
        var headerClass = string.Empty;
        // A choice with an empty code is a section header. It gets "choiceHeader1" only when its
        // Position is the lowest in the whole choice list, and "choiceHeader" otherwise. Example:
        // positions 1 to 4 with the header at 3 give "choiceHeader".
        if (string.IsNullOrEmpty(choice.Value))
        {
            headerClass = choice.Position == choice.ChoiceList.Choices.Min(x => x.Position) ? "choiceHeader1" : "choiceHeader";
            liClass = ConcatCssClasses(liClass, headerClass);
        }
        else
        {
            // On this branch headerClass is still empty, so only "choiceContainer" is added.
            liClass = ConcatCssClasses(liClass, "choiceContainer", headerClass);
        }

        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, liClass);
        htmlWriter.AddAttribute("data-choicevalue", choice.Value);
        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

        if (leftLabel)
        {
            RenderRankingLabel(htmlWriter, choice);
            RenderRankingInput(htmlWriter, variable, choice, currentAnswer);
        }
        else
        {
            RenderRankingInput(htmlWriter, variable, choice, currentAnswer);
            RenderRankingLabel(htmlWriter, choice);
        }

        htmlWriter.RenderEndTag();
    }

    /// <summary>
    /// A null choice text is written as an empty string. Header choices get an extra "header"
    /// class.
    /// </summary>
    private void RenderRankingLabel(HtmlTextWriter htmlWriter, IChoice choice)
    {
        var choiceText = Provider.GetChoiceText(choice) ?? string.Empty;
        var labelClass = "textDiv choiceText";
        if (string.IsNullOrEmpty(choice.Value))
        {
            labelClass += " header";
        }
        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, labelClass);
        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
        htmlWriter.Write(choiceText);
        htmlWriter.RenderEndTag();
    }

    private void RenderRankingInput(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer)
    {
        // Header choices have no code, so they get no input.
        if (!string.IsNullOrEmpty(choice.Value))
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputDiv");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderWidthAttribute(htmlWriter, string.Empty);
            RenderHeightAttribute(htmlWriter, string.Empty);
            // The min and max attributes come from the MinValue and MaxValue settings.
            RenderAttributeWithValue(htmlWriter, "min", Provider.GetSetting<string>("MinValue"));
            RenderAttributeWithValue(htmlWriter, "max", Provider.GetSetting<string>("MaxValue"));

            htmlWriter.AddAttribute("data-variable", GetValidHTMLAttribute(variable.Name));
            htmlWriter.AddAttribute("data-matrix", Provider.CurrentMatrix.ToString());

            // The same name serves as both name and id, and GetAnswerFromForm reads the posted
            // value back under it.
            var name = GetChoiceName(variable, choice);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, name);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetChoiceTitle(choice));

            var mention = GetMentionForChoice(choice, currentAnswer);
            // When a mention is found for this choice, its Value prefills the input. Otherwise the
            // input renders empty.
            if (mention != null)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, mention.Value.ToString());
            }
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            RenderAttributeWithValue(htmlWriter, "inputmode", "numeric");

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("NumericAnswer".ToFirstCharLower(), "editBox", "rankingItem"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }
    }

    public override IEnumerable<string> GetJavascriptPrerequisites()
    {
        yield return string.Format("{0}NumericRanking.js", ScriptsBaseDirectory);
    }
}
