/*
 * Renders each choice-list variable as a visible search text box, a hidden input carrying the
 * coded value, and a hidden select holding every choice, then reads the posted coded value back
 * into an answer. Settings are read once per render and written as data- attributes on each text
 * box. The box is prefilled from the variable's first stored mention, or else from the list's
 * default choice. On post back only the hidden input is read. A value that matches no choice
 * becomes an open-end mention when InvalidAsOpenEnd is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Standard
{
    public class AutoComplete : DropDown
    {
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var invalidAsOpenEnd = Provider.GetSetting<bool>("InvalidAsOpenEnd");
            var showDropDown = Provider.GetSetting<bool>("ShowDropDown");
            // With ShowDropDown on, the minimum search length is forced to "0" whatever
            // MinSearchLength holds.
            var minsearchLength = showDropDown ? "0" : Provider.GetSetting<string>("MinSearchLength");
            var maxResults = Provider.GetSetting<string>("MaxResults");
            var searchOption = Provider.GetSetting<AutoCompleteSearchOption>("SearchOption");

            // Blank settings fall back to "0" so these data- attributes are never empty; an unset
            // MaxResults gives data-maxresults="0".
            if (string.IsNullOrWhiteSpace(minsearchLength))
                minsearchLength = "0";

            if (string.IsNullOrWhiteSpace(maxResults))
                maxResults = "0";

            // One outer div wraps the controls of all variables and is closed only after the loop.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            var dataSource = Provider.GetVariables(false, false);

            // Variables without a choice list are skipped and emit no markup.
            foreach (var variable in dataSource)
            {
                if (variable.ChoiceList != null)
                {
                    var mention = GetFirstMention(variable);
                    // The default choice is looked up for every variable but is used only when
                    // there is no mention.
                    var defaultChoice = Provider.GetDefaultChoice(variable.ChoiceListId.Value);
                    string value = null, textbox = null;

                    // If there's a mention in the answer for this variable, then we need to get the choice selected in the
                    // dropdown to render
                    if (mention != null)
                    {
                        var choice = variable.ChoiceList.GetByValue(mention.Value);
                        if (choice != null)
                        {
                            // The shown text is the choice text with HTML stripped. It is blanked
                            // only for a hidden default choice, which keeps its coded value in the
                            // hidden input while the box looks empty.
                            textbox = choice.Visible || !choice.Default ? Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(choice), false, false) : string.Empty;
                            value = mention.Value;
                        }
                        else if (invalidAsOpenEnd)
                        {
                            // A stored value outside the list is shown and kept as raw open-end
                            // text. Without InvalidAsOpenEnd both fields stay null.
                            textbox = mention.OpenEnd;
                            value = mention.OpenEnd;
                        }
                    }
                    else if (defaultChoice != null)
                    {
                        // With no mention the list's default choice prefills the box. If there is
                        // none either, both fields stay null.
                        textbox = Evsano.Utilities.Html.StripHtmlTags(Provider.GetChoiceText(defaultChoice), false, false);
                        value = defaultChoice.Value;
                    }

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "autoComplete");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                    // For a control name "Q1" the text box gets id "Q1_text" and name
                    // "Q1_display". The hidden input uses "Q1" itself, which is the name
                    // GetAnswerFromForm reads.
                    var variableName = GetValidControlName(variable);
                    var textboxName = string.Format("{0}_text", variableName);
                    var textboxDisplayName = string.Format("{0}_display", variableName);

                    // These attributes are queued after the wrapper div has begun, so they land on
                    // the text input, not on the div.
                    RenderWidthAttribute(htmlWriter, "");
                    htmlWriter.AddAttribute("data-minsearchlength", minsearchLength);
                    htmlWriter.AddAttribute("data-maxresults", maxResults);
                    htmlWriter.AddAttribute("data-maxresultsmessage", GetThemeText("AutoCompleteMaxResults"));
                    htmlWriter.AddAttribute("data-searchoption", searchOption.ToString());

                    // The attribute is emitted only when the setting is true and is absent
                    // otherwise.
                    if (invalidAsOpenEnd)
                        htmlWriter.AddAttribute("data-invalidasopenend", "true");

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, textboxName);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, textboxDisplayName);
                    // Turns off the browser's own form-history suggestions on this box.
                    htmlWriter.AddAttribute("autocomplete", "off");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "editBox");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetTitle());
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, textbox);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                    htmlWriter.RenderEndTag();

                    // The optional button is a span with a nested image span, placed inside the
                    // autoComplete div after the text box.
                    if (showDropDown == true)
                    {
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "autoCompleteButton");
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);

                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "autoCompleteButtonImage");
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                        htmlWriter.RenderEndTag();

                        htmlWriter.RenderEndTag();
                    }

                    // Closes the autoComplete div, so the hidden input and the choice list follow
                    // it as siblings.
                    htmlWriter.RenderEndTag();

                    RenderAttributes(htmlWriter, variable);

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "autoCompleteValue");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, variableName);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, variableName);

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, value);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                    htmlWriter.RenderEndTag();

                    RenderChoiceList(htmlWriter, variable);
                }
            }
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Emits nothing for an empty list. Otherwise every choice goes into a select inside a div
        /// hidden with display:none, each rendered with the current answer and the class "choice".
        /// </summary>
        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            var choices = Provider.GetChoices(variable.ChoiceList.Id);

            if (choices.Count() > 0)
            {
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);

                var currentAnswer = GetAnswerForRender(variable);

                foreach (var choice in choices)
                    RenderChoice(htmlWriter, variable, choice, currentAnswer, "choice");

                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// A blank posted value returns an answer with no mention. Matching is case-insensitive, so
        /// a posted "abc" counts as choice "ABC" and goes through AddMentionToAnswer. With
        /// InvalidAsOpenEnd off, unmatched values take that path too.
        /// </summary>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var invalidAsOpenEnd = Provider.GetSetting<bool>("InvalidAsOpenEnd");
            var answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix);
            var value = GetFormValue(GetValidControlName(variable));

            if (!string.IsNullOrWhiteSpace(value))
            {
                var choices = Provider.GetChoices(variable.ChoiceListId.Value);

                if (invalidAsOpenEnd && !choices.Any(c => c.Value.Equals(value, System.StringComparison.InvariantCultureIgnoreCase)))
                {
                    // An unmatched value is stored under OpenEndAnswerCode, or under "0" when that
                    // is blank, with the posted text as the open end.
                    var openEndCode = Provider.GetSetting<string>("OpenEndAnswerCode");

                    if (string.IsNullOrWhiteSpace(openEndCode))
                        openEndCode = "0";

                    answer.AddMention(openEndCode, value);
                }
                else
                {
                    AddMentionToAnswer(variable, answer, value);
                }
            }

            return answer;
        }

        /// <summary>
        /// Declares only AutoComplete.js. No base-class scripts are added here.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}AutoComplete.js", ScriptsBaseDirectory);
        }
    }
}
