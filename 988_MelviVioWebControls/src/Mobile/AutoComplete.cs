/*
 * Renders a choice variable as a client-filtered list of selectable items with a hidden input that
 * holds the current value, and turns the posted value back into an answer. RenderChoiceList writes
 * the list and one item per choice through RenderChoice, then the hidden input through
 * RenderAutoCompleteValue, whose value comes from GetAutoCompleteValue. On post, GetAnswerFromForm
 * reads that hidden field. When the InvalidAsOpenEnd setting is on, text matching no choice code
 * is stored as an open-end mention under the OpenEndAnswerCode setting. When a stored mention
 * carries that code, GetAutoCompleteValue shows its open-end text instead of the code.
 */
namespace MelviVio.Web.Controls.Mobile;

using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

public class AutoComplete : BaseChoiceControl
{
    protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
    {
        if (variable.ChoiceList != null)
        {
            // The choices are materialised once, so the count check and the loop work on the same
            // list. An empty list renders nothing, not even the short label or the hidden input.
            var choices = Provider.GetChoices(variable.ChoiceList.Id).ToList();

            if (choices.Count() > 0)
            {
                RenderQuestionShortLabel(htmlWriter);

                htmlWriter.AddAttribute("data-role", "listview");
                htmlWriter.AddAttribute("data-icon", "check");
                htmlWriter.AddAttribute("data-inset", "true");
                htmlWriter.AddAttribute("data-filter", "true");
                htmlWriter.AddAttribute("data-filter-reveal", "true");
                htmlWriter.AddAttribute("data-filter-placeholder", string.Empty);
                // The boolean setting is written as "True" or "False", so client script can tell
                // whether free text that matches no choice is kept.
                htmlWriter.AddAttribute("data-invalidasopenend", Provider.GetSetting<bool>("InvalidAsOpenEnd").ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

                var answer = GetAnswerForRender(variable);

                choices.ForEach(choice =>
                {
                    RenderChoice(htmlWriter, variable, choice, answer);
                });

                htmlWriter.RenderEndTag();

                // The hidden input is rendered after the list is closed, so it is a sibling of the
                // list rather than one of its items.
                RenderAutoCompleteValue(htmlWriter, variable, answer);
            }
        }
    }

    /// <summary>
    /// Attributes queue on the writer until RenderBeginTag, so the base attributes from
    /// RenderAttributes, the hidden type, the value and the search option all land on the same
    /// input tag.
    /// </summary>
    private void RenderAutoCompleteValue(HtmlTextWriter htmlWriter, IVariable variable, Evsano.API.Answer answer)
    {
        var searchOption = Provider.GetSetting<AutoCompleteSearchOption>("SearchOption");
        RenderAttributes(htmlWriter, variable);
        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, GetAutoCompleteValue(variable, answer));
        htmlWriter.AddAttribute("data-searchoption", searchOption.ToString());
        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
        htmlWriter.RenderEndTag();
    }

    /// <summary>
    /// Example: with OpenEndAnswerCode "99", a stored first mention "99" with open end "Paris"
    /// yields "Paris", and a mention "3" yields "3". With no answer, or a null result, the first
    /// choice marked Default is used. Otherwise the method returns null.
    /// </summary>
    private string GetAutoCompleteValue(IVariable variable, Evsano.API.Answer answer)
    {
        Mention mention = null;
        string value = null;
        if (answer != null && !answer.IsEmpty)
        {
            var OpenQuery = Provider.GetSetting<string>("OpenEndAnswerCode");
            mention = answer.GetFirstMention();
            if (mention !=null)
                value = mention.Value.Equals(OpenQuery, StringComparison.CurrentCultureIgnoreCase) ? mention.OpenEnd : mention.Value;
        }
        if (value == null)
        {
            var defaultChoice = Provider.GetChoices(variable.ChoiceList.Id)
                .FirstOrDefault(c => c.Default);
            if (defaultChoice != null)
            {
                value = defaultChoice.Value;
            }
        }
        return value;
    }

    public override void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer answer)
    {
        // Choices with an empty code produce no list item.
        if (!string.IsNullOrEmpty(choice.Value))
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("autocomplete-item", AddChoiceLogicCss(htmlWriter, variable, choice)));
            // The choice code is carried on the item. GetAnswerFromForm compares posted text
            // against these codes.
            htmlWriter.AddAttribute("data-value", choice.Value);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.A);
            htmlWriter.Write(Provider.GetChoiceText(choice));
            htmlWriter.RenderEndTag();
            htmlWriter.RenderEndTag();
        }
    }

    protected override Evsano.API.Answer GetAnswerFromForm(IVariable variable)
    {
        var openEnd = Provider.GetSetting<bool>("InvalidAsOpenEnd");
        var answer = new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
        var formValue = GetFormValue(GetValidControlName(variable));
        if (!string.IsNullOrWhiteSpace(formValue))
        {
            var choices = Provider.GetChoices(variable.ChoiceListId.Value);
            // Example: with codes "1" and "2" and InvalidAsOpenEnd on, posting "Rome" stores a
            // mention under the open-end code, or "0" if that setting is blank, with "Rome" as its
            // text. Posting "1", or any text while the setting is off, goes through
            // AddMentionToAnswer.
            if (openEnd && !choices.Any(c => c.Value.Equals(formValue, StringComparison.InvariantCultureIgnoreCase)))
            {
                var openEndAnswerCode = Provider.GetSetting<string>("OpenEndAnswerCode");
                if (string.IsNullOrWhiteSpace(openEndAnswerCode))
                    openEndAnswerCode = "0";
                answer.AddMention(openEndAnswerCode, formValue);
            }
            else
                AddMentionToAnswer(variable, answer, formValue);
        }
        // A blank or whitespace-only post returns an answer with no mentions rather than null.
        return answer;
    }

    public override IEnumerable<string> GetJavascriptPrerequisites()
    {
        yield return string.Format("{0}AutoComplete.js", ScriptsBaseDirectory);
    }

}
