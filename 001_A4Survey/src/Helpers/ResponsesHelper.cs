/*
 * Builds the HTML editor for one survey variable's stored answers as a single string.
 * ResponseEditor writes the variable's label and opens a content div tagged with the question
 * type. It then picks one renderer from the variable type, question type and data type; each
 * renderer appends its inputs to the shared StringBuilder and returns the responses it could not
 * place. The choice, open-end and auto-complete renderers all go through RenderChoices, and the
 * continuous renderer appends a choice list after its text box. After the content div closes, any
 * collected invalid values are listed below it.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Utilities;
using Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using Torrira.SAT.BLL;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Helpers
{
    public static class ResponsesHelper
    {
        /// <summary>
        /// Returns markup whose elements carry v- prefixed classes and data attributes such as
        /// data-type, data-variabletype and data-answercode. The responses are the stored mentions
        /// for this variable, and language selects the translated label and choice texts.
        /// </summary>
        public static MvcHtmlString ResponseEditor(int clientId, int userId, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            // Starts as an empty list so that the LookupTable and Base64 branches, which collect
            // nothing, still hand RenderInvalidResponses a non-null sequence.
            IEnumerable<ResponseMentionDTO> invalidResponses = new List<ResponseMentionDTO>();
            StringBuilder sb = new StringBuilder();

            string variableText = GetVariableText(clientId, userId, variable, language);

            // A blank label, such as a grid variable whose row is not found, writes no label div.
            if (!string.IsNullOrWhiteSpace(variableText))
            {
                sb.AppendFormat("<div class=\"variable-text\">{0}</div>", variableText);
            }

            IQuestionType questionType = variable.Question.Type;

            sb.AppendFormat("<div class=\"v-questionContent question-content\" data-type=\"{0}\">", questionType.Name);


            // Special rendering depending on variable and question type
            if (variable.VariableTypeEnum == VariableType.Normal ||
                (variable.VariableTypeEnum == VariableType.Data &&
                (questionType.Name == "RespondentLanguage" ||
                 questionType.Name == "RespondentTimeZone")))
            {
                // Normal variables, and Data variables of the RespondentLanguage and
                // RespondentTimeZone types, are answered by choosing. The first matching test
                // below wins, so a grid question with an open end goes to the open-end renderer
                // rather than the plain choice list.
                if (questionType.Name == "OpenEndAnswer" ||
                    (((questionType.QuestionTypeGroup.Name == "GridTypes")) && variable.HasOpenEnd))
                {
                    invalidResponses = RenderOpenEndVariable(sb, clientId, userId, variable, responses, language);
                }
                else if (questionType.Name == "DragDropRanking" || questionType.Name == "NumericRanking")
                {
                    invalidResponses = RenderDragDropRanking(sb, variable, responses, language);
                }
                else if (questionType.Name == "AutoComplete")
                {
                    invalidResponses = RenderAutoCompleteVariable(sb, variable, responses, language);
                }
                else if (questionType.Name == "TextHighlighter")
                {
                    // TextHighlighter lists only the choices marked Highlightable.
                    invalidResponses = RenderChoiceList(sb, variable, responses, language, true);
                }
                else
                {
                    invalidResponses = RenderChoiceList(sb, variable, responses, language);
                }
            }
            else if (questionType.Name == "LookupTable")
            {
                // Lookup tables take several free-text mentions, one text box each, and nothing is
                // reported as invalid for them.
                RenderMultiMentionContinuousVariable(sb, variable, responses, language);
            }
            else if (variable.DataTypeEnum == VariableDataType.Base64)
            {
                // Base64 data is shown as an image rather than as an editable field.
                RenderBase64Image(sb, responses);
            }
            else if (questionType.Name == "NetPromoter" && variable.HasOpenEnd)
            {
                invalidResponses = RenderOpenEndVariable(sb, clientId, userId, variable, responses, language);
            }
            else
            {
                // Every remaining case is a single free-text answer, validated by its data type.
                invalidResponses = RenderContinuousVariable(sb, variable, responses, language);
            }

            sb.Append("</div>");

            // Runs after the content div is closed. A null list, which the choice-based renderers
            // return when the variable has no choice list, renders nothing.
            RenderInvalidResponses(invalidResponses, sb);
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// Grid questions take the left label of the row that GridWrapper finds for the variable;
        /// other questions use the translated Text setting. HTML tags are stripped from either
        /// result.
        /// </summary>
        private static string GetVariableText(int clientId, int userId, IVariable variable, string language)
        {
            string variableText = string.Empty;

            // The questionnaire context is opened only for this lookup and is disposed by the
            // using block before the text is returned.
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(clientId, variable.Question.Block.QuestionnaireId, userId, false))
            {
                if (variable.Question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    VariableRow row = new GridWrapper(context, variable.Question, language).FindRowOfVariable(variable);

                    if (row != null)
                    {
                        variableText = row.LeftLabel;
                    }
                }
                else
                {
                    variableText = variable.GetTranslatableSetting("Text", language);
                }
            }

            return Html.StripHtmlTags(variableText, false, false);
        }

        /// <summary>
        /// Looks up the value that marks an open-end answer. For grid questions it is the
        /// AnswerCode of the OpenEnd setting on the variable's row; otherwise it is the question's
        /// AnswerCode setting.
        /// </summary>
        private static string GetOpenEndAnswerCode(int clientId, int userId, IVariable variable, string language)
        {
            string answerCode = null;
            using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(clientId, variable.Question.Block.QuestionnaireId, userId, false))
            {
                if (variable.Question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    VariableRow row = new GridWrapper(context, variable.Question, language).FindRowOfVariable(variable);
                    // The null-conditional leaves openEndSettings null when no row is found, so
                    // that case falls through to the default.
                    OpenEndSettings openEndSettings = row?.GetRowSettingValue<OpenEndSettings>("OpenEnd");
                    if (openEndSettings != null)
                    {
                        answerCode = Convert.ToString(openEndSettings.AnswerCode);
                    }
                }
                else
                {
                    answerCode = variable.Question.GetSetting<string>("AnswerCode");
                }
            }

            // With no row, no OpenEnd setting or no AnswerCode setting, the code is "0", so
            // callers always get a non-null string.
            return answerCode ?? "0";
        }

        /// <summary>
        /// Renders one select per rank position, from 1 to the number of choices, and presets the
        /// select at position i to the value of the mention numbered i. For example, with choices
        /// A, B and C and a mention 2 holding B, the second of three selects shows B and the other
        /// two start blank. Returns null when the variable has no choice list.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderDragDropRanking(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            IList<ResponseMentionDTO> invalidResponses = null;
            IChoiceList choiceList = variable.ChoiceList;

            if (choiceList != null)
            {
                // The drag drop list consists of modified select elements
                sb.Append("<div class=\"v-dragDropRanking\">");

                for (int i = 1; i <= choiceList.Choices.Count(); i++)
                {
                    string value = string.Empty;

                    // Find the corresponding mention
                    ResponseMentionDTO mention = responses.FirstOrDefault(m => m.Mention == i);

                    if (mention != null)
                    {
                        // A mention with a null value is treated like a missing one and leaves the
                        // blank option selected.
                        value = mention.Value ?? string.Empty;
                    }

                    sb.AppendFormat("<div class=\"\" data-position=\"{0}\"><span># {0}</span>", i);

                    sb.AppendFormat("<select>", i);
                    sb.Append("<option></option>");

                    foreach (IChoice choice in choiceList.Choices)
                    {
                        string choiceText = Html.StripHtmlTags(choice.GetText(language), false, false);
                        // Preselection here ignores case, while the invalid check below compares
                        // values exactly.
                        sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", choice.Value, value.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase) ? "selected" : string.Empty, choiceText);
                    }

                    sb.Append("</select></div>");
                }

                sb.Append("</div>");

                // The invalid responses are the ones where there is a value and the value is not one of the choices
                invalidResponses = responses.Where(r => !string.IsNullOrEmpty(r.Value) && !choiceList.Choices.Any(c => c.Value == r.Value)).ToList();
            }

            return invalidResponses;
        }

        /// <summary>
        /// Renders a single text box or text area for the first mention, validates it by data type,
        /// then appends the variable's choice list. If the first value matches a choice, ignoring
        /// case, the box stays empty and that answer is left to the appended choice list.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderContinuousVariable(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            ResponseMentionDTO firstMention = responses.FirstOrDefault();
            IList<ResponseMentionDTO> invalidResponses = null;
            IChoiceList choiceList = variable.ChoiceList;
            string questionType = variable.Question.Type.Name;
            string value = string.Empty;
            string variableSettings = string.Empty;
            bool isMultiLine = variable.Question.GetSetting<bool>("MultiLine");
            string dateType = variable.Question.GetSetting<string>("Type");
            // The date and time formats default to yy-MM-dd and hh:mm when the question does not
            // set them.
            string dateFormat = variable.Question.GetSetting<string>("DateFormat") ?? "yy-MM-dd";
            string timeFormat = variable.Question.GetSetting<string>("TimeFormat") ?? "hh:mm";

            // A continuous variable always has one free text answer
            if (firstMention != null)
            {
                // Keep only those mentions for validation
                invalidResponses = responses.Where(r => r.Mention != firstMention.Mention).ToList();

                // If no choice list was found or a choice list that doesn't have the value of the mention
                if (choiceList == null || !choiceList.Choices.Any(c => c.Value.Equals(firstMention.Value, StringComparison.InvariantCultureIgnoreCase)))
                {
                    // From here on, value is set to null when validation fails, which leaves the
                    // box empty, and the failing mention joins the invalid list alongside any
                    // extra mentions.
                    value = firstMention.Value;

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        if (variable.DataTypeEnum == VariableDataType.Number)
                        {
                            // Any number style is accepted under the invariant culture, so a value
                            // such as 1e3 or (5) passes, while text like abc fails.
                            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double dblValue))
                            {
                                // The resulting value is not a valid number
                                // so we will clear it out and indicate the value was invalid
                                value = null;
                                invalidResponses.Add(firstMention);
                            }
                        }
                        else if (variable.DataTypeEnum == VariableDataType.Date)
                        {
                            // TryParseDate is given DateTime.MinValue as its fallback, and any
                            // result equal to that value is treated as a failed parse.
                            DateTime dateValue = DateTimeAnswerConverter.TryParseDate(value, dateType, dateFormat, timeFormat, DateTime.MinValue);

                            if (dateValue == DateTime.MinValue)
                            {
                                // The resulting value is not a valid date
                                // so we will clear it out and indicate the value was invalid
                                value = null;
                                invalidResponses.Add(firstMention);
                            }
                        }
                        else
                        {
                            // The email and phone checks apply only to their own question types;
                            // other text answers are kept as typed.
                            if (questionType == "EmailAddressAnswer" || questionType == "RespondentEmail")
                            {
                                var validEmail = Validator.ValidateEmail(firstMention.Value, false);
                                if (!validEmail)
                                {
                                    value = null;
                                    invalidResponses.Add(firstMention);
                                }
                            }

                            if (questionType == "RespondentPhone")
                            {
                                var validPhoneNumber = Validator.ValidatePhone(firstMention.Value);
                                if (!validPhoneNumber)
                                {
                                    value = null;
                                    invalidResponses.Add(firstMention);
                                }
                            }
                        }
                    }
                }
            }

            // Numbers carry their decimal count in data-m-dec, and dates carry their formats. The
            // date format is reshaped: yy-MM-dd becomes y-MM-dd and then y-mm-dd after
            // lower-casing, while yyyy-MM-dd becomes yy-mm-dd.
            if (variable.DataTypeEnum == VariableDataType.Number)
            {
                int numberOfDecimals = variable.Question.GetSetting<int>("NumberOfDecimals");
                variableSettings = $"data-m-dec=\"{numberOfDecimals}\"";
            }
            else if (variable.DataTypeEnum == VariableDataType.Date)
            {
                variableSettings = $"data-timeformat='{timeFormat}' data-dateformat='{dateFormat.Replace("yy", "y").ToLowerInvariant()}' data-datetype='{dateType}'";
            }

            string type = string.Empty;

            // In the template, {0} is the encoded value, {1} the data type, {2} the question type
            // and {3} the settings attributes. The text area puts the value between its tags; the
            // input puts it in its value attribute.
            if (isMultiLine)
            {
                type = "<textarea data-variabletype=\"{1}\" data-questiontype=\"{2}\" {3}>{0}</textarea>";
            }
            else
            {
                type = "<input type=\"text\" value=\"{0}\" data-variabletype=\"{1}\" data-questiontype=\"{2}\" {3} />";
            }

            sb.Append("<div class=\"v-textAnswer\">");
            sb.Append("<div class=\"v-continuousVariable\">");
            sb.AppendFormat(type, HttpUtility.HtmlEncode(value), variable.DataTypeEnum.ToString(), questionType, variableSettings);
            sb.Append("<div class=\"v-errorMessage error-message\"></div></div></div>");

            // The choice list's own invalid responses are discarded; only those found above are
            // returned.
            RenderChoiceList(sb, variable, responses, language);
            return invalidResponses;
        }

        /// <summary>
        /// Renders several text boxes for a lookup table. MaxAllowedAnswers fixes the count when it
        /// is set; otherwise the count is the larger of MinRequiredAnswers (default 1) and the
        /// number of responses. For example, no maximum, a minimum of 2 and 3 responses give 3
        /// boxes, while a maximum of 5 gives 5 boxes whatever the responses are.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderMultiMentionContinuousVariable(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            string questionType = variable.Question.Type.Name;
            string valueStr = string.Empty;
            int? minMention = variable.Question.GetSetting<int?>("MinRequiredAnswers");
            int? maxMention = variable.Question.GetSetting<int?>("MaxAllowedAnswers");
            int numMentions = 1;
            string type = "<input type=\"text\" value=\"{0}\" data-variabletype=\"{1}\" data-questiontype=\"{2}\" />";

            if (!maxMention.HasValue)
            {
                numMentions = Math.Max((minMention.HasValue ? minMention.Value : 1), responses.Count());
            }
            else
            {
                numMentions = maxMention.Value;
            }

            for (int i = 0; i != numMentions; i++)
            {
                // Responses fill the boxes in their enumeration order, not by mention number, and
                // boxes beyond the stored responses start empty.
                valueStr = responses.Count() > i ? responses.ElementAt(i).Value : string.Empty;

                sb.Append("<div class=\"v-textAnswer\">");
                sb.Append("<div class=\"v-continuousVariable\">");
                sb.AppendFormat(type, HttpUtility.HtmlEncode(valueStr), variable.DataTypeEnum.ToString(), questionType);
            }

            return Enumerable.Empty<ResponseMentionDTO>();
        }

        /// <summary>
        /// Shows the open-end text in a text area tied to the answer code, followed by a radio for
        /// that code and then the ordinary choices.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderOpenEndVariable(StringBuilder sb, int clientId, int userId, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            string answerCode = GetOpenEndAnswerCode(clientId, userId, variable, language);

            // We always show the first mention as the open end since it's the one for typing in the open end
            ResponseMentionDTO openEndMention = responses.FirstOrDefault();
            string openEnd = string.Empty;

            // The text is shown only when the first mention holds the answer code; a first mention
            // choosing any other value leaves the area empty.
            if (openEndMention != null && openEndMention.Value == answerCode)
            {
                openEnd = openEndMention.OpenEnd;
            }

            sb.AppendFormat("<div class=\"v-openEndVariable\" data-answercode=\"{0}\"><textarea rows=\"8\">{1}</textarea></div>", answerCode, HttpUtility.HtmlEncode(openEnd));
            sb.Append("<div class=\"v-choiceList choice-list\">");

            // The normal open end question type has a dedicated radio button for adding the value of the open end
            sb.AppendFormat("<div class=\"choice\"><label><input class=\"h-choice\" type=\"radio\" value=\"{0}\" name=\"{1}\" {2} /><span class=\"choice-value\">({0})</span></label></div>",
                answerCode, variable.Name, !string.IsNullOrWhiteSpace(openEnd) ? "checked" : string.Empty);

            // Passing the answer code keeps it out of the invalid list, and ignoreChoiceOpenEnd
            // suppresses each choice's own open-end box so that only the one above is shown.
            IEnumerable<ResponseMentionDTO> invalidResponses = RenderChoices(sb, variable, responses, language, openEndAnswerCode: answerCode, ignoreChoiceOpenEnd: true);
            sb.Append("</div>");

            return invalidResponses;
        }

        /// <summary>
        /// Renders the auto-complete choices as a plain list. When InvalidAsOpenEnd is set, an
        /// extra Others radio with its own text area is appended, using OpenEndAnswerCode or "0".
        /// When it is not set, the open-end code is null and no extra value is exempt from the
        /// invalid check.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderAutoCompleteVariable(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language)
        {
            bool invalidAsOpenEnd = variable.Question.GetSetting<bool>("InvalidAsOpenEnd");
            string openEndAnswerCode = invalidAsOpenEnd ? variable.Question.GetSetting<string>("OpenEndAnswerCode") ?? "0" : null;

            sb.Append("<div class=\"v-choiceList choice-list\">");

            IEnumerable<ResponseMentionDTO> invalidResponses = RenderChoices(sb, variable, responses, language, openEndAnswerCode: openEndAnswerCode, ignoreChoiceOpenEnd: true);

            if (invalidAsOpenEnd)
            {
                string openEndValue = string.Empty;
                bool checkedOpenEndValue = false;
                ResponseMentionDTO openEndMention = responses.FirstOrDefault();

                // The Others radio is checked, and its text area enabled, only when the first
                // mention holds the open-end code.
                if (openEndMention != null && openEndMention.Value == openEndAnswerCode)
                {
                    openEndValue = openEndMention.OpenEnd;
                    checkedOpenEndValue = true;
                }

                sb.AppendFormat("<div class=\"choice\"><label><input class=\"h-choice h-hasOpenEnd\" type=\"radio\" value=\"{0}\" name=\"{1}\" {2} />{3} <span class=\"choice-value\">({0})</span></label>",
                    openEndAnswerCode, variable.Name, checkedOpenEndValue ? "checked" : string.Empty, Labels.Others);

                sb.AppendFormat("<div class=\"openend\"><textarea class=\"v-openEnd\" data-choicevalue=\"{0}\" {1}>{2}</textarea></div></div>",
                    openEndAnswerCode, !checkedOpenEndValue ? "disabled=\"disabled\"" : string.Empty, HttpUtility.HtmlEncode(openEndValue));
            }

            sb.Append("</div>");

            return invalidResponses;
        }

        private static IEnumerable<ResponseMentionDTO> RenderChoiceList(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language, bool settingHighlightable = false)
        {
            sb.Append("<div class=\"v-choiceList choice-list\">");
            IEnumerable<ResponseMentionDTO> invalidResponses = RenderChoices(sb, variable, responses, language, settingHighlightable: settingHighlightable);
            sb.Append("</div>");

            return invalidResponses;
        }

        /// <summary>
        /// Writes one radio or checkbox per choice, checked when some response has exactly that
        /// value. It returns the responses whose non-empty value matches no choice and is not
        /// openEndAnswerCode; for example, with choices 1 and 2, answer code 0 and responses 2, 0
        /// and 7, only 7 is returned. Returns null when the variable has no choice list.
        /// </summary>
        private static IEnumerable<ResponseMentionDTO> RenderChoices(StringBuilder sb, IVariable variable, IEnumerable<ResponseMentionDTO> responses, string language, string openEndAnswerCode = null, bool ignoreChoiceOpenEnd = false, bool settingHighlightable = false)
        {
            IChoiceList choiceList = variable.ChoiceList;

            IEnumerable<ResponseMentionDTO> invalidResponses = null;

            if (choiceList != null)
            {
                // The invalid responses are the ones where there is a value and the value is not one of the choices
                invalidResponses = responses.Where(r => !string.IsNullOrEmpty(r.Value) && r.Value != openEndAnswerCode && !choiceList.Choices.Any(c => c.Value == r.Value)).ToList();

                bool isCarrouselCheckBox = variable.Question.Type.Name == "Carrousel" &&
                    variable.Question?.GetSetting<string>("CarrouselChoiceListAnswerType") == ColumnType.CheckBox.ToString();

                // Checkboxes are used when more than one mention is allowed or when a Carrousel
                // question is set to check-box answers; otherwise radios are used.
                bool checkBoxes = variable.MaxMention > 1 | isCarrouselCheckBox;
                string inputType = "radio";

                if (checkBoxes)
                {
                    inputType = "checkbox";
                }

                IEnumerable<IChoice> choices = choiceList.Choices;

                if (settingHighlightable)
                {
                    // A choice is kept only if it has a Highlightable setting whose value is
                    // exactly the string true.
                    choices = choices.Where(x => x.ChoiceSettings.Any(y => y.Name == "Highlightable" && y.Value == "true"));
                }

                foreach (IChoice choice in choices)
                {
                    ResponseMentionDTO mention = responses.FirstOrDefault(m => m.Value == choice.Value);

                    string translatableChoiceText = Html.StripHtmlTags(choice.GetText(language), false, false);
                    bool isChecked = false;
                    // Per-choice open-end boxes are skipped when the caller supplies its own
                    // open-end input.
                    bool hasOpenEnd = !ignoreChoiceOpenEnd && choice.OpenEnd != OpenEndType.None;
                    string openEndValue = string.Empty;

                    if (mention != null)
                    {
                        isChecked = true;
                        openEndValue = mention.OpenEnd;
                    }

                    sb.AppendFormat("<div class=\"choice\"><label><input class=\"h-choice{6}\" type=\"{0}\" value=\"{1}\" name=\"{2}\" {3} />{4} <span class=\"choice-value\">({1})</span></label>",
                        inputType, choice.Value, variable.Name, isChecked ? "checked" : string.Empty, translatableChoiceText, openEndAnswerCode, hasOpenEnd ? " h-hasOpenEnd" : string.Empty);

                    if (hasOpenEnd)
                    {
                        // The text area is disabled while its choice is unchecked, and
                        // data-choicevalue ties it to the choice it belongs to.
                        sb.AppendFormat("<div class=\"openend\"><textarea class=\"v-openEnd\" data-choicevalue=\"{0}\" {1}>{2}</textarea></div>", choice.Value, !isChecked ? "disabled=\"disabled\"" : string.Empty, HttpUtility.HtmlEncode(openEndValue));
                    }

                    sb.Append("</div>");
                }
            }

            return invalidResponses;
        }

        /// <summary>
        /// Writes the first mention's value as the image source, attribute-encoded; with no mention
        /// or a blank value, nothing is written.
        /// </summary>
        private static void RenderBase64Image(StringBuilder sb, IEnumerable<ResponseMentionDTO> responses)
        {
            ResponseMentionDTO mention = responses.FirstOrDefault();

            if (mention != null && !string.IsNullOrWhiteSpace(mention.Value))
            {
                sb.Append("<div class=\"v-base64Image\">");
                sb.AppendFormat("<img src=\"{0}\" class=\"image-content\" />", HttpUtility.HtmlAttributeEncode(mention.Value));
                sb.Append("</div>");
            }
        }

        private static void RenderInvalidResponses(IEnumerable<ResponseMentionDTO> invalidResponses, StringBuilder sb)
        {
            // If there are any invalid responses, render them outside of the editor
            if (invalidResponses != null && invalidResponses.Count() > 0)
            {
                sb.Append("<div class=\"invalid-responses\">");
                sb.AppendFormat("<div class=\"invalid-responses-title\">{0}</div>", Labels.InvalidResponses);
                // The values are joined with commas and HTML-encoded, so only the values are
                // listed, not their mention numbers.
                sb.AppendFormat("<div class=\"invalid-responses-content\">{0}</div>", HttpUtility.HtmlEncode(string.Join(", ", invalidResponses.Select(r => r.Value))));
                sb.Append("</div>");
            }
        }
    }
}
