/*
 * Renders each variable of a question as a block of choices and turns posted form values back into
 * answers. RenderContent walks the provider's variables, calls RenderChoiceList for each, then
 * renders the reset button once. RenderChoiceList uses a grid table when NumberOfColumns is
 * positive; otherwise it writes the choices one after another with the DisplayOrder value as their
 * CSS class. In both layouts each choice goes to the subclass's RenderChoice. GetAnswerFromForm
 * splits a comma-joined posted value into separate mentions and attaches open-end text.
 * GetSimulatedAnswer draws a random answer and can fall back to default invisible mentions.
 */
namespace MelviVio.Web.Controls.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SurveySimulator;

    using Evsano.Utilities;

    /// <summary>
    /// Base class for the controls that render choice lists
    /// </summary>
    public abstract class BaseChoiceControl : BaseSimpleControl
    {
        #region renders

        /// <summary>
        /// Init the content control (div) of question label element
        /// </summary>
        /// <param name="htmlWriter">Html writer</param>
        protected override void RenderQuestionLabelControl(HtmlTextWriter htmlWriter)
        {
            // Only begins the label div; no matching end tag is written in this method.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            // Render Choices
            foreach (IVariable variabile in this.Provider.GetVariables(false, false))
            {
                this.RenderChoiceList(htmlWriter, variabile);
            }

            // Written once, after the choice lists of all variables.
            this.RenderResetButton(htmlWriter);
        }

        protected virtual void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.ChoiceList != null)
            {
                // Materialised so Count and the repeated enumerations below work on one fixed
                // list.
                var choices = this.Provider.GetChoices(variable.ChoiceList.Id).ToList();
                // A variable with no choices writes nothing, not even the container div.
                if (choices.Count > 0)
                {
                    // Added before RenderBeginTag so the attributes land on the choiceList div
                    // that follows.
                    this.RenderMinMaxAnswersAttributes(htmlWriter);

                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);          // Begin <div> container

                    var currentAnswer = this.GetAnswerForRender(variable);

                    string displayOrder = this.Provider.GetSetting<string>("DisplayOrder");
                    // A missing DisplayOrder setting gives an empty class instead of a null.
                    string cssClass = (displayOrder ?? string.Empty).ToLowerInvariant();

                    int? columns = this.Provider.GetSetting<int?>("NumberOfColumns");

                    if (columns != null && columns > 0)
                    {
                        // Columns are capped at the number of choices. For example, 3 choices with
                        // 5 columns set gives 3 columns.
                        columns = Math.Min(choices.Count, columns.Value);
                        // Rows are the choice count divided by columns, rounded up. For example, 7
                        // choices in 3 columns gives 3 rows and 9 cells, leaving 2 cells null.
                        var table = new IChoice[(int)Math.Ceiling((float)choices.Count / columns.Value), columns.Value];
                        // Vertical order fills column by column. With 7 choices in 3 columns,
                        // column 0 holds choices 1 to 3, column 1 holds 4 to 6, and column 2 holds
                        // 7 followed by two nulls.
                        if (string.Compare(displayOrder, "vertical", StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            var choicesEnumarator = choices.GetEnumerator();
                            for (int column = 0; column < table.GetLength(1); column++)
                            {
                                for (int row = 0; row < table.GetLength(0); row++)
                                {
                                    table[row, column] = choicesEnumarator.MoveNext() ? choicesEnumarator.Current : null;
                                }
                            }
                        }
                        else
                        {
                            // Any other order fills row by row. With 7 choices in 3 columns, row 0
                            // holds 1 to 3, row 1 holds 4 to 6, and row 2 holds 7 followed by two
                            // nulls.
                            var choicesEnumarator = choices.GetEnumerator();
                            for (int row = 0; row < table.GetLength(0); row++)
                            {
                                for (int column = 0; column < table.GetLength(1); column++)
                                {
                                    table[row, column] = choicesEnumarator.MoveNext() ? choicesEnumarator.Current : null;
                                }
                            }
                        }

                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Table);
                        htmlWriter.AddAttribute("role", "presentation");
                        // Integer division: 3 columns give 33% each.
                        var columnWidth = 100 / columns.Value;
                        for (int row = 0; row < table.GetLength(0); row++)
                        {
                            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Tr);

                            for (int column = 0; column < table.GetLength(1); column++)
                            {
                                // Added again for every cell, because pending style attributes
                                // apply only to the next tag begun.
                                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, $"{columnWidth}%");
                                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                                if (table[row, column] != null)
                                {
                                    // Table cells pass an empty class, so the DisplayOrder class
                                    // is applied only in the layout without columns.
                                    this.RenderChoice(htmlWriter, variable, table[row, column], currentAnswer, string.Empty);
                                }
                                else
                                {
                                    // Empty trailing cells still get content so every row keeps
                                    // the full column count.
                                    htmlWriter.Write(' ');
                                }

                                htmlWriter.RenderEndTag();
                            }

                            htmlWriter.RenderEndTag();
                        }

                        htmlWriter.RenderEndTag();
                    }
                    else
                    {
                        foreach (var choice in choices)
                        {
                            this.RenderChoice(htmlWriter, variable, choice, currentAnswer, cssClass);
                        }
                    }

                    // The clear div sits inside the choiceList container, before it closes.
                    this.RenderClearDiv(htmlWriter);
                    htmlWriter.RenderEndTag();  // Close <div class=\"choiceList\">
                }
            }
        }

        #endregion renders

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // The base reads a single form value. For multi-select controls it can hold several
            // values joined by commas.
            var answer = base.GetAnswerFromForm(variable);

            if (!answer.IsEmpty)
            {
                // The first mention's value is split on commas. For example, "2,,5" becomes
                // mentions "2" and "5", because empty segments are dropped.
                var mentionValue = answer.GetFirstMention().Value ?? string.Empty;
                // Cleared before re-adding so the combined mention is not kept alongside the split
                // ones.
                answer.ClearMentions();

                foreach (var mention in mentionValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string openEndValue = null;
                    if (variable.ChoiceList != null)
                    {
                        // A value that matches no choice is still added as a mention, with no
                        // open-end text.
                        var choice = variable.ChoiceList.GetByValue(mention);
                        if (choice != null && choice.OpenEnd != OpenEndType.None)
                        {
                            // Open-end text is read from a separate form field whose name comes
                            // from GetChoiceOpenEndId.
                            var choiceOpenEndName = this.GetChoiceOpenEndId(variable, choice);
                            openEndValue = this.GetFormValue(choiceOpenEndName);
                        }
                    }

                    answer.AddMention(mention, openEndValue);
                }
            }

            return answer;
        }

        /// <summary>
        /// Gets Answer randomly based on choices abreviation/probability procentage
        /// </summary>
        /// <param name="variable">variable used to generate answer from</param>
        /// <param name="choiceProbabilities">List of Choice Manipulations</param>
        /// <returns>Answer, or the default invisible mentions if no choice was selected</returns>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            var randomChoiceSelector = new RandomChoiceSelector(this.Provider, variable, choiceProbabilities);
            Answer answer = randomChoiceSelector.GetRandomAnswerByProbabilities();

            // The selector may return null. Passing by ref lets GetDefaultInvisibleMentions supply
            // an answer in that case.
            if (answer == null || answer.IsEmpty)
            {
                // Only Answer-type variables get the fallback. Other variables return the null or
                // empty result unchanged.
                if (variable.VariableTypeEnum == VariableType.Answer)
                {
                    this.GetDefaultInvisibleMentions(variable, ref answer);
                }
            }

            return answer;
        }
    }
}
