/*
 * Builds the mobile HTML markup for a survey question and returns it as a string. Render writes
 * into an HtmlTextWriter over a StringWriter in a fixed order: client logic, an outer div, the
 * header, a questionContent div with the control body, errors and the footer. RenderHeader opens a
 * questionContainer div that only RenderFooter closes, so the two must stay paired. Choice lists
 * become a fieldset of inputs with labels, or option elements, with states taken from the current
 * answer and client-side hide/display logic. Numeric values are reformatted to the user's culture
 * unless they match a choice value.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    /// <summary>
    /// Subclasses supply the question body through RenderContent and may override the virtual hooks
    /// here to change labels, choices or the footer.
    /// </summary>
    public abstract class BaseSimpleControl : BaseControl
    {
        public override string ScriptsBaseDirectory => "controls/mobile/";

        /// <summary>
        /// Three divs are nested here: the outer header div, the questionContainer div opened by
        /// RenderHeader, and the questionContent div. Each RenderEndTag closes the innermost open
        /// tag.
        /// </summary>
        public override string Render()
        {
            StringWriter stringWriter = new StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);

            // Render client-side JavaScript logic
            RenderClientLogic(htmlWriter);

            // Attributes added to the writer are queued and go on the next RenderBeginTag, so each
            // AddAttribute must come right before the tag it belongs to.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetQuestionHeaderDivId());
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderHeader(htmlWriter);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionContent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            RenderContent(htmlWriter);
            RenderClearDiv(htmlWriter);
            htmlWriter.RenderEndTag();

            RenderErrors(htmlWriter);

            RenderFooter(htmlWriter);
            // This closes the outer div, because RenderFooter has already closed the
            // questionContainer div.
            htmlWriter.RenderEndTag();

            return stringWriter.ToString();
        }

        protected override void RenderHeader(HtmlTextWriter htmlWriter)
        {
            // Question Name
            string questionName = Provider.GetQuestionName();

            // The name is written only when the provider enables it and the text is not blank; an
            // all-space name writes nothing.
            if (Provider.IsQuestionNameRendered && !string.IsNullOrWhiteSpace(questionName))
            {
                RenderText(htmlWriter, HtmlTextWriterTag.H3, questionName, "questionName", "questionNameContainer");
            }

            // Question Container
            htmlWriter.AddAttribute("data-questiontype", GetQuestionTypeAttribute());
            // This div stays open when the method returns and is closed by RenderFooter.
            // Overriding one of the two without the other unbalances the markup.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("questionContainer", "mobile"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Question Label
            string questionText = Provider.GetText();

            if (Provider.IsQuestionLabelRendered && !string.IsNullOrWhiteSpace(questionText))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("questionText", "questionTextContainer"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                RenderQuestionLabel(htmlWriter, questionText);

                htmlWriter.RenderEndTag();
            }
        }

        protected virtual void RenderQuestionShortLabel(HtmlTextWriter htmlWriter)
        {
            string shortText = Provider.GetShortText();

            if (!string.IsNullOrWhiteSpace(shortText))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionLabelContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("questionText", "simpleQuestion"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                htmlWriter.Write(shortText);
                htmlWriter.RenderEndTag();

                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// With a first variable and no short text, the question text becomes a label bound to the
        /// control name that RenderAttributes uses as id, so the label points at that input. If
        /// short text exists or there is no variable, the text is written as is.
        /// </summary>
        protected virtual void RenderQuestionLabel(HtmlTextWriter htmlWriter, string questionText)
        {
            IVariable variable = GetFirstVariable();
            if (variable != null && string.IsNullOrWhiteSpace(Provider.GetShortText()))
            {
                RenderLabel(htmlWriter, questionText, GetValidControlName(variable));
            }
            else
            {
                htmlWriter.Write(questionText);
            }
        }

        /// <summary>
        /// The label uses the short text, even when it is blank, and points at the same control
        /// name that RenderAttributes writes.
        /// </summary>
        protected virtual void RenderVariableLabel(HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderLabel(htmlWriter, Provider.GetShortText(), GetValidControlName(variable));
        }

        /// <summary>
        /// The first RenderEndTag closes the questionContainer div from RenderHeader; the clear div
        /// then lands outside it.
        /// </summary>
        protected override void RenderFooter(HtmlTextWriter htmlWriter)
        {
            htmlWriter.RenderEndTag();
            RenderClearDiv(htmlWriter);
        }

        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // Name and id get the same value, which keeps labels built from GetValidControlName
            // matched to this element.
            string controlName = GetValidControlName(variable);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
        }

        protected override void RenderError(HtmlTextWriter htmlWriter, string message)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
            // The alert role lets assistive technology announce the message when it appears.
            htmlWriter.AddAttribute("role", "alert");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.Write(message);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// If there is no choice list, or the provider returns no choices, nothing is written, not
        /// even an empty fieldset.
        /// </summary>
        protected virtual void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.ChoiceList != null)
            {
                List<IChoice> choices = Provider.GetChoices(variable.ChoiceList.Id).ToList();

                if (choices.Count > 0)
                {
                    // The lowercased DisplayOrder setting becomes the fieldset's data-type.
                    string displayOrder = Provider.GetSetting<string>("DisplayOrder").ToLowerInvariant();

                    htmlWriter.AddAttribute("data-role", "controlgroup");
                    htmlWriter.AddAttribute("data-type", displayOrder.ToLowerInvariant());
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                    RenderMinMaxAnswersAttributes(htmlWriter);
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);

                    // The answer is looked up once and shared by every choice so that each one can
                    // decide whether it is selected.
                    Answer currentAnswer = GetAnswerForRender(variable);
                    choices.ForEach(choice => RenderChoice(htmlWriter, variable, choice, currentAnswer));

                    htmlWriter.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// The public overload always renders radio inputs; other input types go through the
        /// protected overload.
        /// </summary>
        public virtual void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            RenderChoice(htmlWriter, variable, choice, currentAnswer, "radio");
        }

        protected virtual void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string choiceType)
        {
            string questionType = variable.Question.Type.Name;

            // A choice with an empty value is dropped unless the question type is CheckBox,
            // RadioButton or DropDownList. For example, an empty-value choice on a TextBox
            // question writes nothing.
            if (!String.IsNullOrEmpty(choice.Value) || questionType == "CheckBox" || questionType == "RadioButton" || questionType == "DropDownList")
            {
                // An option element is used only for "option" with a value, or for DropDownList.
                // An empty-value CheckBox choice with "option" falls to RenderInputChoice, which
                // writes only its text.
                if (choiceType == "option" && (!String.IsNullOrEmpty(choice.Value) || questionType == "DropDownList"))
                {
                    RenderOptionChoice(htmlWriter, variable, choice, currentAnswer);
                }
                else
                {
                    RenderInputChoice(htmlWriter, variable, choice, currentAnswer, choiceType);
                }
            }
        }

        /// <summary>
        /// An input is written only for a non-empty value. Empty-value choices get just the text
        /// element, which RenderChoiceText turns into a disabled-looking button.
        /// </summary>
        protected virtual void RenderInputChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string choiceType)
        {
            // Render input
            bool softChoice = false;
            if (!String.IsNullOrEmpty(choice.Value))
            {
                string controlName = GetValidChoiceControlName(variable);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, choiceType);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
                RenderHasOpenEndAttribute(htmlWriter, choice);

                if (!choice.Visible)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }

                if (IsChoiceSelected(choice, currentAnswer))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                if (choice.Exclusive)
                    htmlWriter.AddAttribute("data-exclusive", "true");

                // Soft-prompt choices get a marker class and skip all hide/display logic below.
                softChoice = Provider.IsSoftPromptChoice(variable, choice.Value);
                if (softChoice)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "softPromptChoice");
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
            }

            // Render label
            htmlWriter.AddAttribute("data-choice-position", choice.Position.ToString());

            String logicCssClass = String.Empty;
            if (!softChoice)
            {
                if (choice.SkipLogic != null)
                {
                    // Logic counts only when it is native syntax with non-empty text, or when it
                    // has at least one condition.
                    if ((choice.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.NativeSyntax && !String.IsNullOrEmpty(choice.SkipLogic.Syntax))
                        || choice.SkipLogic.SkipLogicConditions.Count() > 0)
                    {
                        logicCssClass = Logic.ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, choice.SkipLogic);
                    }
                }
                if (choice.DisplayLogic != null)
                {
                    if ((choice.DisplayLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.NativeSyntax && !String.IsNullOrEmpty(choice.DisplayLogic.Syntax))
                        || choice.DisplayLogic.SkipLogicConditions.Count() > 0)
                    {
                        // Display logic adds "displayif" and its own class after any hide-if
                        // class, so both can apply to the same label.
                        logicCssClass = ConcatCssClasses(logicCssClass, "displayif", Logic.ClientLogicRenderer.RenderDisplayIfLogic(htmlWriter, Provider, choice.DisplayLogic));
                    }
                }
            }

            RenderChoiceText(htmlWriter, variable, choice, logicCssClass);
        }

        protected virtual void RenderOptionChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, choice));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
            RenderHasOpenEndAttribute(htmlWriter, choice);

            // An option is disabled when its choice is hidden or has no value, so it shows but
            // cannot be chosen.
            if (!choice.Visible || String.IsNullOrEmpty(choice.Value))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            if (IsChoiceSelected(choice, currentAnswer))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
            }

            htmlWriter.AddAttribute("data-choice-position", choice.Position.ToString());
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, AddChoiceLogicCss(htmlWriter, variable, choice));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            // HTML tags are stripped because an option element holds only text.
            htmlWriter.Write(Html.StripHtmlTags(Provider.GetChoiceText(choice), true, true));
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Writes a placeholder option with an empty value, using the theme's DropdownEmptyAnswer
        /// text; GetChoiceId is given null since there is no choice.
        /// </summary>
        protected virtual void RenderEmptyOptionChoice(HtmlTextWriter htmlWriter, IVariable variable)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, null));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, String.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(GetThemeText("DropdownEmptyAnswer"));
            htmlWriter.RenderEndTag();
        }

        protected virtual void RenderChoiceText(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, string cssClass = "")
        {
            String questionText = Provider.GetChoiceText(choice);
            cssClass = ConcatCssClasses("choiceText", cssClass);

            if (String.IsNullOrWhiteSpace(questionText))
            {
                questionText = "&nbsp;"; // Added so the button gets appropriate height
            }

            // With no value there is no input to label, so the text becomes an anchor styled as a
            // disabled button. It still gets the same for attribute as a label.
            if (String.IsNullOrEmpty(choice.Value))
            {
                htmlWriter.AddAttribute("href", "#");
                htmlWriter.AddAttribute("data-role", "button");
                cssClass += " ui-state-disabled";
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.For, GetChoiceId(variable, choice));
            htmlWriter.RenderBeginTag(String.IsNullOrEmpty(choice.Value) ? HtmlTextWriterTag.A : HtmlTextWriterTag.Label);
            htmlWriter.Write(questionText);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Always throws, so callers must not ask mobile controls for simulated answers.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            throw new NotImplementedException("Mobile controls do not provide simulated data. Use Standard controls.");
        }

        protected override string ConvertNumericToUserLanguage(string value)
        {
            IVariable variable = GetFirstVariable();
            // Values that are blank or match a choice value are returned unchanged, so coded
            // answers are never reformatted as numbers.
            if (string.IsNullOrWhiteSpace(value) || (variable.ChoiceList != null && variable.ChoiceList.GetByValue(value) != null))
            {
                return value;
            }
            decimal decValue = 0;
            var numberOfDecimals = Provider.GetSetting<int?>("NumberOfDecimals");
            // A missing NumberOfDecimals gives "F0". For example, "3.14159" with 2 decimals gives
            // "F2" and then "3.14", or "3,14" in a culture with a comma decimal separator.
            string formatString = String.Format("F{0}", numberOfDecimals == null ? 0 : numberOfDecimals);
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out decValue))
            {
                return decValue.ToString(formatString, Culture); // when formatting while using user culture it uses the localized decimal symbol
            }
            // This is reached only when parsing fails, so it formats the default 0 with the
            // thread's current culture, for example "0.00" under "F2".
            return decValue.ToString(formatString);
        }

        /// <summary>
        /// Writes the translated LeftLabel in a leftLabel div and returns whatever RenderText
        /// reports.
        /// </summary>
        public virtual bool RenderLeftControls(HtmlTextWriter htmlWriter)
        {
            String leftLabel = Provider.GetTranslatableSetting<String>("LeftLabel");
            return RenderText(htmlWriter, HtmlTextWriterTag.Div, leftLabel, "leftLabel");
        }

        /// <summary>
        /// Writes the translated RightLabel in a rightLabel div and returns whatever RenderText
        /// reports.
        /// </summary>
        public virtual bool RenderRightControls(HtmlTextWriter htmlWriter)
        {
            String rightLabel = Provider.GetTranslatableSetting<String>("RightLabel");
            return RenderText(htmlWriter, HtmlTextWriterTag.Div, rightLabel, "rightLabel");
        }
    }
}
