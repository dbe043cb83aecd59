/*
 * Renders a choice variable as a drag-and-drop ranking inside one div: a list of choices not yet
 * picked, a list of picked choices in answer order, and a hidden input whose comma-separated value
 * carries the ranking back to the server. RenderSelectedChoices builds that value string and hands
 * it to RenderValueField. On postback GetAnswerFromForm splits the value and keeps only values
 * found in the choice list, in the order they were submitted. A MaxAllowedAnswers setting is
 * passed to the client and disables the remaining available items once reached.
 * ShouldRenderChoiceValue hides an invisible choice matching the soft-prompt code when answers are
 * soft-prompted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Enums;
using System.Web.UI;
using Evsano.API.Entities;
using Evsano.API.SurveySimulator;

namespace MelviVio.Web.Controls.Standard
{
    public class DragDropRanking : BaseChoiceControl
    {
        public override void RenderContent(System.Web.UI.HtmlTextWriter htmlWriter)
        {
            // Nothing is rendered when there is no first variable or it has no choice list.
            IVariable variable = GetFirstVariable();
            if (variable != null && variable.ChoiceList != null)
            {
                // The lower-cased DisplayOrder setting is combined with "dragDropRanking" to form
                // the wrapper's classes.
                string displayOrder = (Provider.GetSetting<string>("DisplayOrder") ?? string.Empty).ToLowerInvariant();
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(displayOrder, "dragDropRanking"));
                
                int? maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
                if (maxAllowedAnswers.HasValue)
                {
                    // The limit is exposed as data-maxAnswers for the client script.
                    htmlWriter.AddAttribute("data-maxAnswers", maxAllowedAnswers.ToString());
                }

                // HtmlTextWriter applies pending attributes to the next begin tag, so the class
                // and data-maxAnswers added above land on this div.
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                RenderAvailableChoices(htmlWriter, variable);
                // The selected list must be rendered before the hidden field because it returns
                // the field's value, which ends with a trailing comma, e.g. "3,1,".
                string value = RenderSelectedChoices(htmlWriter, variable);
                RenderValueField(htmlWriter, variable, value);
                RenderClearDiv(htmlWriter);
                htmlWriter.RenderEndTag();
            }
        }
       
        #region Overrides

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            //Get Answers
            Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
            string value = GetFormValue(GetValidControlName(variable));
            if (value != null)
            {
                // RemoveEmptyEntries drops the empty part left by the trailing comma, so "3,1,"
                // yields 3 then 1.
                string[] values = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < values.Length; i++)
                {
                    if (variable.ChoiceList != null)
                    {
                        //if sortable then keep the order as in the page
                        IChoice ichoice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == values[i]);
                        if (ichoice != null)
                        {
                            answer.AddMention(ichoice.Value, null);
                        }
                    }
                }
            }
            return answer;
        }

        /// <summary>
        /// Lists every choice from Provider.GetChoices that IsChoiceSelected does not report as
        /// part of the current answer.
        /// </summary>
        protected void RenderAvailableChoices(System.Web.UI.HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderBackgroundColorAttribute(htmlWriter, "ChoiceListColor", null);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dragDropChoiceList dragDropList");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);

            if (variable != null && variable.ChoiceList != null)
            {
                IEnumerable<IChoice> choices = Provider.GetChoices(variable.ChoiceList.Id);
                Answer answer = GetAnswerForRender(variable);

                int? maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
                // With MaxAllowedAnswers 3 and three mentions, every remaining available item is
                // rendered disabled; without the setting or an answer nothing is disabled.
                bool disabled = maxAllowedAnswers.HasValue &&
                                answer != null &&
                                answer.GetMentions().Count() >= maxAllowedAnswers.Value;
                foreach (var choice in choices)
                {
                    if (!IsChoiceSelected(choice, answer))
                    {
                        RenderChoice(htmlWriter, variable, choice, disabled);
                    }
                }
            }

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Mentions are rendered in answer order, and only rendered ones are added to the returned
        /// value, so a mention rejected by ShouldRenderChoiceValue is neither shown nor
        /// resubmitted.
        /// </summary>
        protected string RenderSelectedChoices(System.Web.UI.HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderMinMaxAnswersAttributes(htmlWriter);

            RenderBackgroundColorAttribute(htmlWriter, "AnswerListColor", null);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dragDropAnswerList dragDropList");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
            string value = string.Empty;

            if (variable != null && variable.ChoiceList != null)
            {
                Answer answer = GetAnswerForRender(variable);
                if (answer != null)
                {
                    List<Mention> mentions = answer.GetMentions().ToList();
                    if (mentions != null)
                    {
                        foreach (Mention mention in mentions)
                        {
                            // The choice is null when the mention's value is not in the list;
                            // ShouldRenderChoiceValue returns false in that case.
                            IChoice choice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == mention.Value);
                            if (ShouldRenderChoiceValue(variable, choice))
                            {
                                // Picked items are never rendered disabled.
                                RenderChoice(htmlWriter, variable, choice, false);
                                value = value + mention.Value + ",";
                            }
                        }
                    }
                }
            }

            htmlWriter.RenderEndTag();
            return value;
        }
        protected void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, bool disabled)
        {
            // A choice with an empty value renders nothing; otherwise data-choicevalue carries the
            // value the client script needs to build the hidden field.
            if (!string.IsNullOrEmpty(choice.Value))
            {
                string css = "dragDropItem";
                if (disabled)
                {
                    css += " disabled";
                }
                css = ConcatCssClasses(css, AddChoiceLogicCss(htmlWriter, variable, choice));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, css);
                htmlWriter.AddAttribute("data-choicevalue", choice.Value);
                RenderWidthAttribute(htmlWriter, "");
                RenderHeightAttribute(htmlWriter, "");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Li);

                string choiceText = Provider.GetChoiceText(choice) ?? string.Empty;
                string imageUrl = Provider.GetTranslatableChoiceSetting(choice, "ImageUrl");
                // An ImageUrl setting replaces the text with an image titled by the choice title;
                // otherwise the choice text is written in a text div.
                if (!string.IsNullOrWhiteSpace(imageUrl))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "imageDiv");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, imageUrl);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title, Provider.GetChoiceTitle(choice, null));
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    htmlWriter.RenderEndTag();
                    htmlWriter.RenderEndTag();
                }
                else
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textDiv");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    htmlWriter.Write(choiceText);
                    htmlWriter.RenderEndTag();
                }

                htmlWriter.RenderEndTag();
            }
        }
        protected void RenderValueField(HtmlTextWriter htmlWriter, IVariable variable, string value)
        {
            // The input is named with the control name so that GetAnswerFromForm finds it through
            // GetFormValue.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(variable));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dragDropValue");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            RenderAttributeWithValue(htmlWriter, HtmlTextWriterAttribute.Value, value);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();
        }
        #endregion
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return string.Format("{0}DragDropRanking.js", ScriptsBaseDirectory);
        }

        protected override bool ShouldRenderChoiceValue(IVariable variable, IChoice choice)
        {
            // A null choice is hidden, and so is an invisible choice whose value matches
            // SoftPromptChoiceCode, ignoring case, under SoftPrompt or AlwaysSoft; every other
            // choice is rendered, including invisible ones.
            if (choice == null)
                return false;

            //only hide the choice when the page is Soft prompted
            //The choice from the Hidden Choices field will be appended to its parent choices

            if (!choice.Visible)
            {
                if (Provider.AnswerRequired == AnswerRequired.SoftPrompt ||
                    Provider.AnswerRequired == AnswerRequired.AlwaysSoft)
                {
                    var hiddenInSoftPrompt = Provider.GetSetting<string>("SoftPromptChoiceCode");
                    if (hiddenInSoftPrompt != null &&
                        hiddenInSoftPrompt.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
       
    }
}
