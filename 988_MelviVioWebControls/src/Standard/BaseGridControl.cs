/*
 * Renders a grid-style survey question as one HTML string. Render wraps the header, the table
 * built by RenderContent, the errors and the footer in a fieldset. The table is built either row
 * by row or, under InverseRendering, column by column, with a column's choices becoming table
 * rows. Each answer cell goes to a control chosen by column type in GetRenderingControl, and the
 * cell helpers return HTML strings that the row renderers join. The counters rowIndex and
 * variableRowIndex are reset in RenderTableContent; they drive alternating row classes and decide
 * which variable row gets column open-end cells. Some methods leave a tag open for another to
 * close (RenderHeader and RenderFooter, RenderTableHeader and RenderContent), so the order of
 * calls matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using MelviVio.Web.Controls.Logic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.Utilities;
using Evsano.API.Enums;
using System.Text.RegularExpressions;
using MelviVio.Web.Controls.Grids;
using Evsano.API.SurveySimulator;
using System.Collections.Generic;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using MelviVio.Web.Controls.Grids;
using ColumnType = MelviVio.Web.Controls.Grids.ColumnType;
using ColumnChoice = MelviVio.Web.Controls.Grids.ColumnChoice;

namespace MelviVio.Web.Controls.Standard
{
    /// <summary>
    /// Grid renderer of the standard style; it also builds simulated answers for data export from
    /// the same grid layout.
    /// </summary>
    internal class BaseGridControl : BaseGrid
    {
        /// <summary>
        /// Counts variable rows rendered in the current table pass. RenderTableContent resets it to
        /// 0, so the first variable row sees 1, the value the column open-end code checks for.
        /// </summary>
        protected int variableRowIndex = 0;
        /// <summary>
        /// Counts rendered table rows for striping. An even value gives gridAlternateRow and an odd
        /// value gives gridRow, so the first row (1) is gridRow and the second is gridAlternateRow.
        /// </summary>
        protected int rowIndex = 0;
        public int RowIndex { get { return rowIndex; } }
        public int VariableRowIndex { get { return variableRowIndex; } }

        #region Render

        /// <summary>
        /// The order of steps matters. RenderHeader leaves the questionContainer div open and
        /// RenderFooter closes it, so errors land inside that container but after questionContent.
        /// The client logic is written ahead of the outer div.
        /// </summary>
        public override string Render()
        {
            StringWriter stringWriter = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(stringWriter);

            RenderClientLogic(writer);

            // HtmlTextWriter queues AddAttribute calls and applies them to the next
            // RenderBeginTag, so this attribute lands on the outer div and not on anything
            // RenderClientLogic wrote.
            writer.AddAttribute("data-enhance", "false");

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.RenderBeginTag(HtmlTextWriterTag.Fieldset);

            RenderHeader(writer);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "questionContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderContent(writer);
            // The clearing div is the last child of questionContent, placed after the table and
            // logic divs.
            RenderClearDiv(writer);

            writer.RenderEndTag(); // content

            RenderErrors(writer);

            RenderFooter(writer);

            writer.RenderEndTag(); // fieldset
            writer.RenderEndTag(); // div

            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes the question name inside a legend, which becomes the first child of the fieldset
        /// opened in Render.
        /// </summary>
        protected virtual void RenderQuestionName(HtmlTextWriter htmlWriter)
        {
            string questionName = Provider.GetQuestionName();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionNameContainer");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Legend);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionName");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            htmlWriter.Write(questionName);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Opens the questionContainer div and leaves it open for RenderFooter to close. The
        /// question type name goes through Uncapitalize before it is used as a CSS class next to
        /// "questionContainer" and "standard".
        /// </summary>
        protected override void RenderHeader(HtmlTextWriter htmlWriter)
        {
            string questionType = Provider.GetQuestionType().Name;

            if (!String.IsNullOrEmpty(questionType))
                questionType = Uncapitalize(questionType);

            if (Provider.IsQuestionNameRendered)
                RenderQuestionName(htmlWriter);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetQuestionHeaderDivId());

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("questionContainer", questionType, "standard"));
            htmlWriter.AddAttribute("data-questiontype", this.GetQuestionTypeAttribute());

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); //QuestionContainer

            string text = Provider.GetText();

            // The text block is skipped when the label is switched off or the text is null, empty
            // or whitespace. The same text is written again as the table caption in
            // RenderTableHeader.
            if (Provider.IsQuestionLabelRendered && !String.IsNullOrWhiteSpace(text))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "questionTextContainer");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); //questionLabelContainer

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("questionText", "allQuestion"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div); //questionText

                htmlWriter.Write(text);
                htmlWriter.RenderEndTag(); //questionText

                htmlWriter.RenderEndTag(); //questionLabelContainer
            }

            // Extension point: the base implementation writes nothing.
            RenderQuestionShortLabel(htmlWriter);
        }

        protected virtual void RenderQuestionShortLabel(HtmlTextWriter htmlWriter)
        {
        }

        protected virtual void RenderQuestionShortLabelControl(HtmlTextWriter htmlWriter)
        {
        }

        #region Left, right controls

        /// <summary>
        /// Writes the translated LeftLabel setting in a leftLabel div. It writes nothing when that
        /// setting is null, empty or whitespace, which lets RenderSimpleAnswerContent see an empty
        /// buffer and keep its plain layout.
        /// </summary>
        public virtual void RenderLeftControls(HtmlTextWriter htmlWriter)
        {
            string leftLabel = this.Provider.GetTranslatableSetting<string>("LeftLabel");
            if (!string.IsNullOrWhiteSpace(leftLabel))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(leftLabel);
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Same as RenderLeftControls, but for the RightLabel setting and the rightLabel class.
        /// </summary>
        public virtual void RenderRightControls(HtmlTextWriter htmlWriter)
        {
            string rightLabel = this.Provider.GetTranslatableSetting<string>("RightLabel");
            if (!string.IsNullOrWhiteSpace(rightLabel))
            {

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "rightLabel");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(rightLabel);
                htmlWriter.RenderEndTag();
            }
        }

        #endregion

        /// <summary>
        /// Only closes the questionContainer div that RenderHeader left open. Calling it without
        /// RenderHeader first would close whatever tag is open at that point instead.
        /// </summary>
        protected override void RenderFooter(HtmlTextWriter htmlWriter)
        {
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Wraps one choice in a radioButton div, adding any extra class. It delegates to the
        /// six-argument RenderChoice overload with an empty string and "radio", then adds a
        /// clearing div.
        /// </summary>
        public virtual void RenderChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Evsano.API.Answer currentAnswer, string cssClass = "")
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("radioButton", cssClass));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            RenderChoice(htmlWriter, variable, choice, currentAnswer, String.Empty, "radio");
            RenderClearDiv(htmlWriter);
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Appends BaseGrid.js under ScriptsBaseDirectory to the inherited script list. Distinct
        /// removes it when the base list already holds the same path.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            return new List<string>(base.GetJavascriptPrerequisites())
             {
                 String.Format("{0}BaseGrid.js", ScriptsBaseDirectory)
             }.Distinct();
        }

        #endregion

        #region Base Renderers

        /// <summary>
        /// Maps the current column's type to a new simple control. A null column, or a type not
        /// listed such as Unknown, gives null. Only a non-null control is initialized with the
        /// provider and given this control's HttpContextProvider.
        /// </summary>
        protected override BaseControl GetRenderingControl(RenderingColumnTypeDataProvider provider)
        {
            BaseSimpleControl result = null;
			if (provider.CurrentColumn != null)
            {

                switch (provider.CurrentColumn.ColumnType)
                {
                    case MelviVio.Web.Controls.Grids.ColumnType.Text:
						result = new TextAnswer();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.NumericAnswer:
						result = new NumericAnswer();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.RadioButton:
                        result = new RadioButton();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.CheckBox:
                        result = new CheckBox();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.ImageSelector:
                        result = new ImageSelector();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.DropDownList:
                        result = new DropDown();
                        break;
                    case MelviVio.Web.Controls.Grids.ColumnType.Slider:
						result = new Slider();
						break;
                    case MelviVio.Web.Controls.Grids.ColumnType.StarRating:
						result = new StarRating();
						break;
                }
            }
			if (result != null)
			{
				result.Initialize(provider);
				result.HttpContextProvider = this.HttpContextProvider;
			}
			return result;
		}

        /// <summary>
        /// Gathers per-cell CSS from each pair of variable row and variable column whose control
        /// supports question CSS.
        /// </summary>
        public override string RenderQuestionCss()
        {
            // The capacity of rows times columns is only a size hint; cells that are not variable
            // rows or variable columns add nothing.
            var renderedBlocks = new List<string>(Rows.Count() * Columns.Count());
            foreach (var row in Rows.OfType<VariableRow>())
            {
                foreach (var column in Columns.OfType<VariableColumn>())
                {
                    var provider = new RenderingColumnTypeDataProvider(this.Provider, row, column);
                    var renderingControl = GetRenderingControl(provider);
                    if (renderingControl.SupportQuestionCss)
                    {
                        renderedBlocks.Add(renderingControl.RenderQuestionCss());
                    }
                }
            }
            // Null and empty blocks are removed and duplicates collapse, so three cells returning
            // the same block produce it once, with blocks joined by newlines.
            return String.Join("\n", renderedBlocks.Except(new[] { null, string.Empty }).Distinct());
        }

        #endregion

        #region Grid structure properties & functions

        /// <summary>
        /// Returns ColumnType.Unknown when the variable belongs to no grid column.
        /// </summary>
        protected ColumnType GetVariableType(IVariable variable)
        {
            var column = Grid.FindColumnOfVariable(variable);
            if (column != null)
            {
                return column.ColumnType;
            }
            return ColumnType.Unknown;
        }

        /// <summary>
        /// Builds the open-end input name. When value matches a choice value in the variable's
        /// choice list, that choice's id is inserted: "{name}_{id}_openEnd". With no choice list, a
        /// null value or no match, the name is "{name}_openEnd". The {name} part comes from
        /// GetValidControlName.
        /// </summary>
        protected override string GetOpenEndControlName(IVariable variable, string value = null)
        {
            var choiceId = new int?();
            if (variable.ChoiceList != null)
            {
                var choice = variable.ChoiceList.Choices.FirstOrDefault(_c => _c.Value == value);
                if (choice != null)
                {
                    choiceId = choice.Id;
                }
            }
            if (choiceId != null)
            {
                return String.Format("{0}_{1}_openEnd", GetValidControlName(variable), choiceId);
            }
            else
            {
                return String.Format("{0}_openEnd", GetValidControlName(variable));
            }
        }

        /// <summary>
        /// Finds the variable named by the row's open end, ignoring case. SingleOrDefault throws if
        /// more than one variable matches, and the base receives null when none does.
        /// </summary>
        protected string GetOpenEndDisplayAsRowName(Row row)
        {
            var variable = Provider.GetVariables(false, false).SingleOrDefault(v => v.Name.Equals(row.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
            return base.GetOpenEndDisplayAsRowName(variable);
        }

        /// <summary>
        /// Same lookup, but the base receives the open-end control name from GetOpenEndControlName
        /// instead of the variable.
        /// </summary>
        protected string GetOpenEndDisplayAsColumnName(Row row)
        {
            var variable = Provider.GetVariables(false, false).SingleOrDefault(v => v.Name.Equals(row.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));
            return base.GetOpenEndDisplayAsColumnName(GetOpenEndControlName(variable));
        }

        /// <summary>
        /// Returns the column's choices only for radio-button, checkbox and image-selector columns
        /// whose first choice is non-null. Every other case, including a null column, returns null
        /// rather than an empty sequence.
        /// </summary>
        protected IEnumerable<ColumnChoice> GetHeaderChoiceValues(ChoiceVariableColumn column)
        {
            if (column != null)
            {
                if (column.ColumnType == ColumnType.RadioButton || column.ColumnType == ColumnType.CheckBox
                || column.ColumnType == ColumnType.ImageSelector)
                {
                    if (column.Choices != null && column.Choices.FirstOrDefault() != null)
                    {
                        return column.Choices;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the number of table cells a column takes: one per choice for multiple-cell column
        /// types, never less than 1. A column with 5 choices needs 5, a null choice list gives
        /// Max(1, 0) = 1, and any other column type gives 1. The cast assumes multiple-cell columns
        /// are ChoiceVariableColumn.
        /// </summary>
        protected int ComputeNumberOfCellNeededForColumn(Column column)
        {
            if (column != null && column.IsMultipleCellColumnType)
            {
                int result = 1;
                var choices = ((ChoiceVariableColumn)column).Choices;
                return Math.Max(result, (choices ?? Enumerable.Empty<ColumnChoice>()).Count());
            }
            return 1;
        }

        /// <summary>
        /// Adds one extra cell for each choice whose open end is of ColumnType, because that open
        /// end takes its own column. With 4 choices, one of them with a ColumnType open end, the
        /// result is 4 + 1 = 5.
        /// </summary>
        protected int ComputeNumberOfCellNeededForColumnWithOpenEndColumns(Column column)
        {
            if (column != null && column.IsMultipleCellColumnType)
            {
                IEnumerable<ColumnChoice> choices = ((ChoiceVariableColumn)column).Choices;
                choices = choices ?? Enumerable.Empty<ColumnChoice>();
                return Math.Max(1, choices.Count() + choices.Count(x => x.OpenEnd != null && x.OpenEnd.TypeEnum == GridOpenEndType.ColumnType));
            }
            return 1;
        }

        /// <summary>
        /// Counts only choices without a ColumnType open end; this count is used as the colspan of
        /// an error cell. With 4 choices and one ColumnType open end the result is 3. If every
        /// choice had one, the result is raised to 1.
        /// </summary>
        protected int ComputeNumberOfCellNeededForColumnWithoutOverlapingOpenEndColumns(Column column)
        {
            if (column != null && column.IsMultipleCellColumnType)
            {
                int result = 1;
                var choices = ((ChoiceVariableColumn)column).Choices;
                return Math.Max(result, (choices ?? Enumerable.Empty<ColumnChoice>()).Count(x => x.OpenEnd == null || x.OpenEnd.TypeEnum != GridOpenEndType.ColumnType));
            }
            return 1;
        }

        /// <summary>
        /// Writes a gridLogic container of empty divs whose classes and data attributes carry
        /// client-side hide and display logic. There is one div per column with HideIf, and one div
        /// per choice of each multiple-cell column that has a choice list, each keyed by column and
        /// choice position.
        /// </summary>
        protected void RenderGridLogic(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridLogic");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (var col in Columns)
            {
                if (col.HideIf != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnLogic", ClientLogicRenderer.RenderHideIfLogic(writer, Provider, col.HideIf)));
                    writer.AddAttribute("data-column-position", col.Position.ToString());

                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.RenderEndTag();
                }
                if (col.IsMultipleCellColumnType)
                {
                    if (col.ChoiceListId.HasValue)
                    {
                        var choices = this.Provider.GetChoices(col.ChoiceListId.Value);
                        string softPromptChoiceCode = null;
                        // Under SoftPrompt or PseudoHard, the choice whose code equals
                        // SoftPromptChoiceCode gets no logic classes, but its div with positions
                        // is still written.
                        if (this.Provider.AnswerRequired == AnswerRequired.SoftPrompt || this.Provider.AnswerRequired == AnswerRequired.PseudoHard)
                        {
                            softPromptChoiceCode = this.Provider.GetSetting<string>("SoftPromptChoiceCode");
                        }

                        foreach (var choice in choices)
                        {
                            if (String.IsNullOrEmpty(softPromptChoiceCode) || choice.Value != softPromptChoiceCode)
                            {
                                if (choice.SkipLogic != null)
                                {
                                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnLogic", ClientLogicRenderer.RenderHideIfLogic(writer, Provider, choice.SkipLogic)));
                                }

                                if (choice.DisplayLogic != null)
                                {
                                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnLogic", ClientLogicRenderer.RenderDisplayIfLogic(writer, Provider, choice.DisplayLogic)));
                                }
                            }
                            writer.AddAttribute("data-choice-position", choice.Position.ToString());
                            writer.AddAttribute("data-column-position", col.Position.ToString());

                            writer.RenderBeginTag(HtmlTextWriterTag.Div);
                            writer.RenderEndTag();
                        }
                    }
                }
            }
            writer.RenderEndTag();
        }

        #region Table

        /// <summary>
        /// Writes one colgroup per grid column, with one col per cell. The width comes from the
        /// column or, in grids that are not single-column, from DefaultColumnsWidth.
        /// </summary>
        protected virtual void RenderColumnTableHeader(HtmlTextWriter writer, Column column)
        {
            int width = 0;
            string widthType = null;
            string columnWidth = column.Width;
            if (string.IsNullOrEmpty(columnWidth) && Grid.IsSingleColumnGridType == false)
            {
                columnWidth = Grid.SettingProvider.GetSetting<string>("DefaultColumnsWidth");
            }
            // The width must be digits followed by "%" or a word suffix. "30%" gives width 30 and
            // type "%", and "120px" gives 120 and "px". Anything else, such as "auto", leaves
            // width at 0, so no split width is set.
            var regexWidth = new Regex(@"^(\d+)(\%|\w*)\s*$");
            if (!string.IsNullOrEmpty(columnWidth) && regexWidth.IsMatch(columnWidth))
            {
                width = Convert.ToInt32(regexWidth.Match(columnWidth).Result("$1"));
                widthType = regexWidth.Match(columnWidth).Result("$2");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, column.ColumnType.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);

            var addedCellCount = ComputeNumberOfCellNeededForColumn(column);
            // Splits the column width evenly across its cells, rounding down. "30%" over 4 cells
            // gives 7.5, floored to 7, so each col gets "7%".
            width = (int)Math.Floor((float)width / addedCellCount);
            for (int i = 0; i < addedCellCount; i++)
            {
                string colWidth = null;
                string openEndColWidth = null;
                // In multi-cell choice columns, a choice's own Width wins over the split width. A
                // choice with a ColumnType open end adds a second col with the open end's width
                // right after its own.
                if (addedCellCount > 1 && column is ChoiceVariableColumn && ((ChoiceVariableColumn)column).Choices != null)
                {
                    var choice = ((ChoiceVariableColumn)column).Choices.ElementAtOrDefault(i);
                    if (choice != null)
                    {
                        colWidth = choice.Width;
                    }
                    if(choice.OpenEnd != null && choice.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                    {
                        openEndColWidth = choice.OpenEnd.Width;
                    }
                }
                // In single-column grids the default width applies to each cell rather than to the
                // whole column.
                if (string.IsNullOrEmpty(colWidth) && Grid.IsSingleColumnGridType)
                {
                    colWidth = Grid.SettingProvider.GetSetting<string>("DefaultColumnsWidth");
                }
                if (string.IsNullOrEmpty(colWidth) && width != 0)
                {
                    colWidth = width + widthType;
                }

                if (!String.IsNullOrEmpty(colWidth))
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, colWidth);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Col);
                writer.RenderEndTag();

                if(!string.IsNullOrEmpty(openEndColWidth))
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, openEndColWidth);
                    writer.RenderBeginTag(HtmlTextWriterTag.Col);
                    writer.RenderEndTag();

                }
            }

            writer.RenderEndTag();
        }

        /// <summary>
        /// Used under InverseRendering, where grid rows become table columns: there is one colgroup
        /// per row, and title and text rows get the columnLabel class. A row with a ColumnType open
        /// end gets a second col sized by the open end.
        /// </summary>
        protected virtual void RenderRowTableHeader(HtmlTextWriter writer, Row row)
        {
            if (row is TitleRow || row is TextRow)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "columnLabel");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);

            // The row at position 0 takes FirstColumnWidth and every other row takes
            // DefaultColumnsWidth. When the setting is empty, no width style is written.
            string leftLabelColWidth = row.Position == 0 ? Grid.SettingProvider.GetSetting<string>("FirstColumnWidth") : Grid.SettingProvider.GetSetting<string>("DefaultColumnsWidth");
            if (!String.IsNullOrEmpty(leftLabelColWidth))
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, leftLabelColWidth);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Col);
            writer.RenderEndTag();

            if(row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, row.OpenEnd.Width);
                writer.RenderBeginTag(HtmlTextWriterTag.Col);
                writer.RenderEndTag();

            }

            writer.RenderEndTag();
        }

        /// <summary>
        /// Opens the table and leaves it open; RenderContent closes it after the tfoot. The axis
        /// highlighting and axis selection settings add classes, and data-gridRepeatHeaders appears
        /// only when RepeatHeaders is positive.
        /// </summary>
        protected virtual void RenderTableHeader(HtmlTextWriter writer)
        {
            string cssClass = "grid";

            if (Provider.GetSetting<bool>("EnableAxisHighlighting"))
            {
                cssClass = ConcatCssClasses(cssClass, "enableAxisHighlighting");
            }
            if (Provider.GetSetting<bool>("EnableAxisSelection"))
            {
                cssClass = ConcatCssClasses(cssClass, "enableAxisSelection");
            }

            RenderMinMaxAnswersAttributes(writer);

            RenderClassAttribute(writer, cssClass);

            if (Grid.RepeatHeaders > 0)
            {
                writer.AddAttribute("data-gridRepeatHeaders", Grid.RepeatHeaders.ToString());
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.AddAttribute("role","grid");

            writer.RenderBeginTag(HtmlTextWriterTag.Caption);
            writer.Write(Provider.GetText());
            writer.RenderEndTag(); // caption

            // Inverse layout gives one colgroup per row. Normal layout gives a leftLabel colgroup
            // (with a second col when the grid has right open ends), one colgroup per column, and
            // a rightLabel colgroup only when the grid has right open ends.
            if (InverseRendering)
            {
                foreach (Row row in Rows)
                {
                    RenderRowTableHeader(writer, row);
                }
            }
            else
            {
                //left label
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
                writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);

                string labelColWidth = Grid.SettingProvider.GetSetting<string>("FirstColumnWidth");
                if (!String.IsNullOrEmpty(labelColWidth))
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, labelColWidth);
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Col);
                writer.RenderEndTag();
                if (Grid.HasRightOpenEnds)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Col);
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();

                //Columns labels
                foreach (var column in Columns)
                {
                    RenderColumnTableHeader(writer, column);
                }

                //right label
                if (Grid.HasRightOpenEnds)
                {

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "rightLabel");
                    writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);

                    writer.RenderBeginTag(HtmlTextWriterTag.Col);
                    writer.RenderEndTag();

                    writer.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// In normal layout the grid's header rows go through RenderRow, which also advances
        /// rowIndex. In inverse layout a single tr is written in which every grid row becomes a th
        /// column header.
        /// </summary>
        protected virtual void RenderHeaderRows(HtmlTextWriter writer)
        {
            if (InverseRendering)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridRow");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddAttribute("role", "presentation");

                foreach (var row in Rows)
                {
                    if (row is TitleRow && ((TitleRow)row).MergeCells && ((TitleRow)row).MergeLeftLabel)
                    {
                        var titleRow = (TitleRow)row;
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem"));
                        // Rowspan is 1 for each merged label side plus the cells of every column.
                        // With both sides merged and columns needing 1 and 3 cells, it is 2 + 1 +
                        // 3 = 6.
                        writer.AddAttribute(HtmlTextWriterAttribute.Rowspan, Columns.Aggregate(((titleRow.MergeLeftLabel ? 1 : 0) + (titleRow.MergeRightLabel ? 1 : 0)), (accml, column) => accml + ComputeNumberOfCellNeededForColumn(column)).ToString());
                        writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                        writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_LeftRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                        RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                        writer.RenderBeginTag(HtmlTextWriterTag.Th);
                        writer.Write(titleRow.Labels.ElementAtOrDefault(0) ?? string.Empty);
                    }
                    else if (row is TextRow && ((TextRow)row).MergeCells && ((TextRow)row).MergeLeftLabel)
                    {
                        var textRow = (TextRow)row;
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem"));
                        writer.AddAttribute(HtmlTextWriterAttribute.Rowspan, Columns.Aggregate(((textRow.MergeLeftLabel ? 1 : 0) + (textRow.MergeRightLabel ? 1 : 0)), (accml, column) => accml + ComputeNumberOfCellNeededForColumn(column)).ToString());
                        writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                        writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_LeftRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                        RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                        writer.RenderBeginTag(HtmlTextWriterTag.Th);
                        // Text-row labels are nested: first the label set, then its first string.
                        // Missing levels fall back to an empty array and then an empty string.
                        var currentLabel = (textRow.Labels.ElementAtOrDefault(0) ?? new string[0]).ElementAtOrDefault(0) ?? string.Empty;
                        writer.Write(currentLabel);
                    }
                    else
                    {
                        writer.AddAttribute("data-row-position", row.Position.ToString());
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem", ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf)));
                        writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                        writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_LeftRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                        RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                        writer.RenderBeginTag(HtmlTextWriterTag.Th);
                        writer.Write(row.LeftLabel);
                        // For a ColumnType open end the header th is closed early and
                        // RenderOpenEndTypeRowTitle opens a second th, which it leaves open in
                        // inverse mode. The end tag after this block closes whichever th is
                        // current.
                        if (row.OpenEnd != null && row.OpenEnd.TypeEnum != GridOpenEndType.None)
                        {
                            if (row.OpenEnd.TypeEnum != GridOpenEndType.ColumnType)
                            {
                                RenderRowOpenEnd(writer, row as VariableRow);
                            }
                            else
                            {
                                writer.RenderEndTag();
                                RenderOpenEndTypeRowTitle(writer, row);
                            }
                        }
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag(); // row
            }
            else
            {
                foreach (var row in Grid.GetHeaderRows())
                {
                    RenderRow(writer, row);
                }
            }
        }

        /// <summary>
        /// String form of RenderEmptyCell, so that row builders can collect and join cells.
        /// </summary>
        protected string RenderEmptyCell(Row row, Column column)
        {
            HtmlTextWriter newerWriter = new HtmlTextWriter(new StringWriter());
            RenderEmptyCell(newerWriter, row, column);
            return newerWriter.InnerWriter.ToString();
        }

        /// <summary>
        /// Writes an empty td with gridItem, the row and column colour, and the headers attribute
        /// used for accessibility.
        /// </summary>
        protected virtual void RenderEmptyCell(HtmlTextWriter writer, Row row, Column column, string otherClasses = "")
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(otherClasses, "gridItem"));
            AddColorAttribute(writer, row, column);
            RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, column, null));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders a row's own open-end input, and writes nothing when the row, its open end or its
        /// variable is missing. When no answer exists, an empty Answer is built so GetFirstMention
        /// can still be called, and its text (or null) becomes the current value.
        /// </summary>
        protected virtual void RenderRowOpenEnd(HtmlTextWriter writer, VariableRow row)
        {
            if (row != null && row.OpenEnd != null)
            {
                var variable = Provider.GetVariables(false, false).SingleOrDefault(v => v.Name.Equals(row.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase));

                var columnAnswers = new List<Answer>();
                foreach (var currentColumn in Columns)
                {
                    var variable1 = GridSettings.GetCellVariable(row, currentColumn, Provider.GetVariables(false, false));
                    columnAnswers.Add(GetAnswerForRender(variable1));
                }
                // True when at least one column's answer in this row has a mention. It is passed
                // to RenderOpenEnd together with the row's open-end settings.
                bool anyMentions = columnAnswers.Where(answer => answer != null && answer.Mentions.Count > 0).Any();
                if (variable != null)
                {
                    string controlName = GetOpenEndControlName(variable);

                    var mention = (GetAnswerForRender(variable) ?? new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false)).GetFirstMention();
                    string otherValue = mention == null ? null : mention.OpenEnd;
                    RenderOpenEnd(
                        writer,
                        controlName,
                        row.Label,
                        row.OpenEnd.TypeEnum,
                        row.OpenEnd.MaxLength,
                        row.OpenEnd.Width,
                        row.OpenEnd.Height,
                        false,
                        otherValue,
                        anyMentions
                        );

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    if (Provider.AnswerRequired != AnswerRequired.SoftPrompt || Provider.AnswerRequired != AnswerRequired.PseudoHard)
                    {
                        if (Provider.VariableHasErrors(variable))
                        {
                            base.RenderErrors(writer, variable);
                        }
                    }

                    writer.RenderEndTag();

                    // With a DisplayIf rule, a client skip-logic definition is registered for the
                    // control. For ColumnType open ends, the name of the separate open-end row is
                    // included as well. The last argument is the negation of
                    // DisplayIfDisableInstead.
                    if (row.OpenEnd.DisplayIf != null)
                    {
                        string[] openEndDisplayAsControlName;
                        if (row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                        {
                            openEndDisplayAsControlName = new string[] { controlName, GetOpenEndDisplayAsRowName(row) };
                        }
                        else
                        {
                            openEndDisplayAsControlName = new string[] { controlName };
                        }
                        AddClientSkipLogicDefinition(new ClientSkipLogicDefinition(controlName, openEndDisplayAsControlName, row.OpenEnd.DisplayIf, !row.OpenEnd.DisplayIfDisableInstead));
                    }
                }
            }
        }

        /// <summary>
        /// Finds the choices that disable the target cell. For every choice of every choice column
        /// whose DisableColumns contains the target column's position, it pairs the row's variable
        /// name at that choice's column position with the choice code. Non-variable rows and a null
        /// column give an empty sequence.
        /// </summary>
        protected IEnumerable<KeyValuePair<string, string>> GetDisableConditionsForTarget(Row targetRow, Column targetColumn)
        {
            if ((targetRow is VariableRow) && targetColumn != null)
            {
                return
                     (from column in Columns.OfType<ChoiceVariableColumn>()
                      from choice in column.Choices ?? Enumerable.Empty<ColumnChoice>()
                      select new { col = column, choice })
                      .Where(a => a.choice.DisableColumns != null && a.choice.DisableColumns.Contains(targetColumn.Position))
                      .Select(a => new KeyValuePair<string, string>(
                          ((VariableRow)targetRow).VariableNames[a.col.Position],
                          a.choice.Code
                        ));
            }
            return Enumerable.Empty<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// When conditions exist, it queues disableIfVariables and disableIfValues as JSON arrays
        /// for the next tag and returns true. Otherwise it writes nothing and returns false.
        /// </summary>
        protected bool AddDisableIfAttributes(HtmlTextWriter writer, RenderingColumnTypeDataProvider provider)
        {
            var disableConditions = this.GetDisableConditionsForTarget(provider.CurrentRow, provider.CurrentColumn);
            // Both sequences are deferred LINQ queries, so each enumeration reruns the condition
            // query. Names are upper-cased here and later get "_" plus the current matrix text, so
            // "q1" becomes "Q1_" followed by that text.
            var disabledVariableNames = disableConditions.Select(kv => kv.Key.ToUpper());
            var disabledValues = disableConditions.Select(kv => kv.Value);

            if (disabledVariableNames != null && disabledVariableNames.FirstOrDefault() != null &&
                disabledValues != null && disabledValues.FirstOrDefault() != null)
            {
                writer.AddAttribute(
                    "disableIfVariables",
                    Serialization.SerializeJson(disabledVariableNames.Select(
                        name => name + "_" + provider.CurrentMatrix.ToString()
                    ))
                );
                writer.AddAttribute("disableIfValues", Serialization.SerializeJson(disabledValues));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Renders one td for text, numeric, slider and star-rating cells. It returns a one-element
        /// array so callers can treat every cell kind the same way.
        /// </summary>
        protected virtual string[] RenderSimpleAnswerContent(RenderingColumnTypeDataProvider provider)
        {
            var children = GetRenderingControl(provider) as BaseSimpleControl;

            string otherClasses = "gridItem";

            HtmlTextWriter newerWriter = new HtmlTextWriter(new StringWriter());

            // AddDisableIfAttributes queues its attributes before the td begins, so they land on
            // the td together with the disableIf class.
            if (AddDisableIfAttributes(newerWriter, provider))
                otherClasses = ConcatCssClasses(otherClasses, "disableIf");

            newerWriter.AddAttribute(HtmlTextWriterAttribute.Class, otherClasses);

            newerWriter.AddAttribute("data-column-position", provider.CurrentColumn.Position.ToString());

            // In inverse layout, a variable row with a Row-type open end makes this cell span two
            // columns.
            if (InverseRendering && provider.CurrentRow is VariableRow && ((VariableRow)provider.CurrentRow).OpenEnd != null && ((VariableRow)provider.CurrentRow).OpenEnd.TypeEnum == GridOpenEndType.Row)
            {
                newerWriter.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            }

            AddColorAttribute(newerWriter, provider.CurrentRow, provider.CurrentColumn);
            newerWriter.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(provider.CurrentRow, provider.CurrentColumn, null));
            newerWriter.RenderBeginTag(HtmlTextWriterTag.Td);

            StringBuilder leftRender = new StringBuilder();
            StringBuilder contentRender = new StringBuilder();
            StringBuilder rightRender = new StringBuilder();
            // Text and numeric cells render the full control plus its left and right controls.
            // Other types render only the control's content.
            if (provider.CurrentColumn != null && (provider.CurrentColumn.ColumnType == ColumnType.Text || provider.CurrentColumn.ColumnType == ColumnType.NumericAnswer))
            {
                children.RenderControl(new HtmlTextWriter(new StringWriter(contentRender)));
                children.RenderLeftControls(new HtmlTextWriter(new StringWriter(leftRender)));
                children.RenderRightControls(new HtmlTextWriter(new StringWriter(rightRender)));
            }
            else
            {
                children.RenderContent(new HtmlTextWriter(new StringWriter(contentRender)));
            }

            // When either side produced markup, the cell holds left, content and right in that
            // order; otherwise only the content.
            if (leftRender.Length > 0 || rightRender.Length > 0)
            {
                newerWriter.Write(leftRender.ToString());
                newerWriter.Write(contentRender.ToString());
                newerWriter.Write(rightRender.ToString());
            }
            else
            {
                newerWriter.Write(contentRender.ToString());
            }

            newerWriter.RenderEndTag();

            return new string[] { newerWriter.InnerWriter.ToString() };
        }

        /// <summary>
        /// Renders a drop-down cell directly: one DropDown control writes the list header, every
        /// choice and the list footer inside a single td. The provider's first variable supplies
        /// the choice list, and a variable without ChoiceListId uses 0.
        /// </summary>
        protected virtual string[] RenderDropDownAnswerContent(RenderingColumnTypeDataProvider provider)
        {
            HtmlTextWriter newerWriter = new HtmlTextWriter(new StringWriter());

            DropDown dropDown = new DropDown();
            dropDown.Initialize(provider);
            dropDown.HttpContextProvider = this.HttpContextProvider;
            var variable = provider.GetVariables(false, false).First();
            var choices = provider.GetChoices(variable.ChoiceListId.GetValueOrDefault());
            var answer = GetAnswerForRender(variable);

            string otherClasses = "gridItem";

            if (AddDisableIfAttributes(newerWriter, provider))
                otherClasses = ConcatCssClasses(otherClasses, "disableIf");

            newerWriter.AddAttribute(HtmlTextWriterAttribute.Class, otherClasses);
            newerWriter.AddAttribute("data-column-position", provider.CurrentColumn.Position.ToString());

            AddColorAttribute(newerWriter, provider.CurrentRow, provider.CurrentColumn);
            newerWriter.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(provider.CurrentRow, provider.CurrentColumn, null));

            newerWriter.RenderBeginTag(HtmlTextWriterTag.Td);
            dropDown.RenderChoiceListHeader(newerWriter, variable);

            foreach (var choice in choices)
            {
                dropDown.RenderChoice(newerWriter, variable, choice, answer, null);
            }

            dropDown.RenderChoiceListFooter(newerWriter, variable);
            newerWriter.RenderEndTag();
            return new string[] { newerWriter.InnerWriter.ToString() };
        }

        /// <summary>
        /// Produces one td per choice for radio-button, checkbox and image-selector columns, so a
        /// column with 4 choices yields 4 strings. It throws when the column's control is not a
        /// choice control.
        /// </summary>
        protected virtual string[] RenderMultipleCellChoiceAnswerContent(RenderingColumnTypeDataProvider provider)
        {
            var children = GetRenderingControl(provider) as BaseChoiceControl;
            if (children == null)
                throw new InvalidOperationException("Not a choice answer content");

            var variable = provider.GetVariables(false, false).First();
            var choices = provider.GetChoices(variable.ChoiceListId.GetValueOrDefault());
            var answer = GetAnswerForRender(variable);

            // An empty choice list still gives one cell, an empty td, so the row keeps its shape.
            if (choices.FirstOrDefault() == null)
            {
                return new string[] { RenderEmptyCell(provider.CurrentRow, provider.CurrentColumn) };
            }


            ICollection<string> result = new LinkedList<string>();
            foreach (var choice in choices)
            {
                using (HtmlTextWriter newWriter = new HtmlTextWriter(new StringWriter()))
                {

                    string otherClasses = "gridItem";

                    if (AddDisableIfAttributes(newWriter, provider))
                        otherClasses = ConcatCssClasses(otherClasses, "disableIf");

                    // Choices with Visible set to false are still rendered but carry the disabled
                    // class.
                    if (!choice.Visible)
                    {
                        otherClasses = ConcatCssClasses(otherClasses, "disabled");
                    }
                    newWriter.AddAttribute(HtmlTextWriterAttribute.Class, otherClasses);

                    newWriter.AddAttribute("data-column-position", provider.CurrentColumn.Position.ToString());
                    newWriter.AddAttribute("data-choice-position", choice.Position.ToString());

                    AddColorAttribute(newWriter, provider.CurrentRow, provider.CurrentColumn, choice);
                    newWriter.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(provider.CurrentRow, provider.CurrentColumn, choice));
                    newWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                    children.RenderChoice(newWriter, variable, choice, answer, null);
                    newWriter.RenderEndTag();
                    // In normal layout the column open-end cell comes only in the first variable
                    // row, right after its choice cell. Its rowspan covers the rest of the table:
                    // rows count minus the row position plus the error count. With 6 rows, row
                    // position 1 and 0 errors, it spans 5.
                    if (!InverseRendering && VariableRowIndex == 1)
                    {
                        var column = provider.CurrentColumn is ChoiceVariableColumn ? ((ChoiceVariableColumn)(provider.CurrentColumn)).Choices.FirstOrDefault(x => x.Code == choice.Value) : null;
                        if (column != null && column.OpenEnd != null && column.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                        {
                            newWriter.AddAttribute(HtmlTextWriterAttribute.Rowspan, (Grid.Rows.Count() - provider.CurrentRow.Position + Provider.ErrorCount()).ToString());
                            newWriter.AddAttribute(HtmlTextWriterAttribute.Class, "gridColumnOpenEnd");
                            newWriter.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(provider.CurrentRow, provider.CurrentColumn, choice));
                            newWriter.RenderBeginTag(HtmlTextWriterTag.Td);
                            RenderChoiceColumnOpenEnd(newWriter, column.OpenEnd, provider.GetChoiceTitle(choice), provider.CurrentColumn, null, null, true);
                            newWriter.RenderEndTag();
                        }
                    }
                    result.Add(newWriter.InnerWriter.ToString());
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Dispatches one cell by column type and returns at least one HTML string. A null row or
        /// column, and types without a renderer such as Unknown, give one empty cell.
        /// </summary>
        protected virtual string[] RenderCellContent(Column column, Row row)
        {
            if (column != null && row != null)
            {
                var provider = new RenderingColumnTypeDataProvider(this.Provider, row, column);
                switch (column.ColumnType)
                {
                    case ColumnType.DropDownList:
                        return RenderDropDownAnswerContent(provider);

                    case ColumnType.CheckBox:
                    case ColumnType.RadioButton:
                    case ColumnType.ImageSelector:
                        return RenderMultipleCellChoiceAnswerContent(provider);

                    case ColumnType.Text:
                    case ColumnType.Slider:
                    case ColumnType.NumericAnswer:
                    case ColumnType.StarRating:
                        return RenderSimpleAnswerContent(provider);
                }
            }
            return new string[] { RenderEmptyCell(row, column) };
        }

        /// <summary>
        /// String form of RenderErrors for a single variable, used when error rows are assembled
        /// from strings.
        /// </summary>
        protected string RenderErrors(IVariable variable)
        {
            HtmlTextWriter newerWriter = new HtmlTextWriter(new StringWriter());
            RenderErrors(newerWriter, variable);
            return newerWriter.InnerWriter.ToString();
        }

        /// <summary>
        /// Question-level errors are written only under PseudoHard, using the question's
        /// CustomErrorMessage. They cover variables whose row requires an answer and whose column
        /// is absent or requires one; other modes show errors per cell in error rows.
        /// </summary>
        public override void RenderErrors(HtmlTextWriter writer)
        {
            if (Provider.AnswerRequired == Evsano.API.Enums.AnswerRequired.PseudoHard)
            {
                string errorMessage = this.Provider.GetTranslatableSetting<string>("CustomErrorMessage");
                RenderErrors(writer, Provider.GetVariables(false, false).Where(variable => {
                    var row = Grid.FindRowOfVariable(variable);
                    var column = Grid.FindColumnOfVariable(variable);
                    return row.AnswerRequired && (column == null || column.AnswerRequired);
                }),
                null, errorMessage);


            }
        }

        /// <summary>
        /// Writes the error cell or cells for one variable when the question has errors or is in
        /// SoftPrompt mode. In normal layout the first td spans the choice cells without ColumnType
        /// open ends, and one more td follows for each such open end. Four cells with one open-end
        /// column give a td with colspan 3, then one plain td. Inverse layout writes a single td.
        /// </summary>
        protected override  void RenderErrors(HtmlTextWriter writer, IVariable variable, string customErrorMessage = "")
        {
            if (Provider.HasErrors() || Provider.AnswerRequired == Evsano.API.Enums.AnswerRequired.SoftPrompt)
            {
                var row = Grid.FindRowOfVariable(variable);
                var column = Grid.FindColumnOfVariable(variable);
                int addedCellCount = ComputeNumberOfCellNeededForColumn(column);
                int colSpan = ComputeNumberOfCellNeededForColumnWithoutOverlapingOpenEndColumns(column);
                int missingCells = addedCellCount - colSpan;

                if (colSpan > 1 && !InverseRendering)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, colSpan.ToString());
                }
                // The colspan queued above applies only to the first td. The do-while renders at
                // least one td, and the post-decrement adds one more pass per missing cell.
                do
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                    if (column != null)
                    {
                        writer.AddAttribute("data-column-position", column.Position.ToString());
                    }
                    AddColorAttribute(writer, row, column);
                    writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, column, null));
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);

                    var errorMessages = Provider.GetVariableErrorMessages(variable);
                    // A column-level CustomErrorMessage overrides the question-level one, and
                    // either of them replaces the customErrorMessage argument.
                    if (column != null && column.TranslatableSettings.ContainsKey("CustomErrorMessage"))
                        customErrorMessage = Convert.ToString(column.TranslatableSettings["CustomErrorMessage"]);
                    else customErrorMessage = this.Provider.GetTranslatableSetting<string>("CustomErrorMessage");

                    RenderErrors(writer, GetSoftPromptVariables(row, column, variable), errorMessages, customErrorMessage);
                    writer.RenderEndTag();
                } while (missingCells-- > 0 && !InverseRendering);
            }
        }
        
        /// <summary>
        /// Picks the variables that should show a soft-prompt error. It returns the given variable
        /// when its row requires an answer and its column is not a VariableColumn or requires an
        /// answer; otherwise it returns an empty array.
        /// </summary>
        private IEnumerable<IVariable> GetSoftPromptVariables(Row row, Column column, IVariable variable)
        {
            if (row is VariableRow && (row as VariableRow).AnswerRequired)
            {
                if (!(column is VariableColumn) || (column as VariableColumn).AnswerRequired)
                {
                    return new IVariable[] { variable };
                }
            }
            return new IVariable[0];
        }

        /// <summary>
        /// Increments rowIndex for every row and then dispatches by row kind. A row of any other
        /// kind still advances the counter but renders nothing.
        /// </summary>
        protected virtual void RenderRow(HtmlTextWriter writer, Row row, string customCss = "")
        {
            rowIndex++;
            if (row is VariableRow)
            {
                RenderVariableRow(writer, (VariableRow)row, customCss);
            }
            else if (row is TitleRow)
            {
                RenderContentRow(writer, (TitleRow)row, customCss);
            }
            else if (row is TextRow)
            {
                RenderTextRow(writer, (TextRow)row, customCss);
            }
        }

        /// <summary>
        /// Writes a row's left header th. It spans two cells when the grid has right open ends, for
        /// every non-variable row and for variable rows whose open end is missing or is of a type
        /// other than None and Row.
        /// </summary>
        protected virtual void RenderLeftLabel(HtmlTextWriter writer, Row row, bool header)
        {
            if(!(row is VariableRow) && Grid.HasRightOpenEnds || (row is VariableRow && Grid.HasRightOpenEnds 
                && (row.OpenEnd == null || (row.OpenEnd != null && row.OpenEnd.TypeEnum != GridOpenEndType.None && row.OpenEnd.TypeEnum != GridOpenEndType.Row))))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            }
            AddColorAttribute(writer, row);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(header ? "gridColumnHeader" : "gridRowHeader", "gridItem"));
            writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_LeftRowHeader_{1}", Provider.GetQuestionName(), row.Position));

            writer.RenderBeginTag(HtmlTextWriterTag.Th);

            var leftLabelRendered = !String.IsNullOrEmpty(row.LeftLabel);
            if (leftLabelRendered)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                // A non-empty LeftLabel setting replaces the row's own label. Rows with an empty
                // LeftLabel get no label div at all.
                var label = Provider.GetTranslatableSetting<string>("LeftLabel");
                writer.Write(String.IsNullOrEmpty(label) ? row.LeftLabel : label);
            }

            // Tags close in reverse order: the leftLabel div only if it was written, then the th.
            // A Row-type open end goes into its own following cell, an Inline one goes inside the
            // header, and other types add nothing.
            if (row is VariableRow && row.OpenEnd != null && row.OpenEnd.TypeEnum != GridOpenEndType.None)
            {

                if (row.OpenEnd.TypeEnum == GridOpenEndType.Row)
                {
                    if (leftLabelRendered)
                    {
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                    writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                    writer.RenderBeginTag(header ? HtmlTextWriterTag.Th : HtmlTextWriterTag.Td);
                    RenderRowOpenEnd(writer, row as VariableRow);
                    writer.RenderEndTag();
                }
                else if (row.OpenEnd.TypeEnum == GridOpenEndType.Inline)
                {
                    RenderRowOpenEnd(writer, row as VariableRow);
                    if (leftLabelRendered)
                    {
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                else
                {
                    if (leftLabelRendered)
                    {
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }


            }
            else
            {
                if (leftLabelRendered)
                {
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
        
        /// <summary>
        /// Writes the header cell for a row's ColumnType open end. In inverse mode it opens a th
        /// and leaves it for RenderHeaderRows to close. In normal mode it writes and closes a th
        /// with a gridRowHeader div, spanning two cells when the grid has right open ends.
        /// </summary>
        protected virtual void RenderOpenEndTypeRowTitle(HtmlTextWriter writer, Row row)
        {
            if (InverseRendering)
            {
                if (row.OpenEnd.DisplayIf != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, GetOpenEndDisplayAsColumnName(row));
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridItem", "gridRowHeader"));
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_OpenEndRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.Write(row.OpenEndRowLabel);
            }
            else
            {

                if (!InverseRendering && Grid.HasRightOpenEnds)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
                }
                AddColorAttribute(writer, row);
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_OpenEndRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridRowHeader");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(row.OpenEndRowLabel);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Inverse-mode cell holding a row's ColumnType open end, spanning numRows rows. For any
        /// other open-end type it returns an empty string.
        /// </summary>
        protected virtual string RenderOpenEndTypeRowInversed(Row row, int numRows)
        {
            string returnValue = string.Empty;
            if(row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
            {                
                HtmlTextWriter writer = new HtmlTextWriter(new StringWriter());
                writer.AddAttribute(HtmlTextWriterAttribute.Rowspan, numRows.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Id, GetOpenEndDisplayAsRowName(row));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridColumnOpenEnd");
                writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                RenderChoiceColumnOpenEnd(writer, row.OpenEnd, row.Label, null, null, null, false);

                writer.RenderEndTag();
                returnValue = writer.InnerWriter.ToString();
            }
            return returnValue;
        }

        /// <summary>
        /// Writes the header cell for a choice's ColumnType open end, labelled by the translatable
        /// OpenEndColumnLabel choice setting. Nothing is written for a null choice or for other
        /// open-end types, and callers test for empty output to know whether a slot was used.
        /// </summary>
        protected virtual void RenderOpenEndTypeColumnTitle(HtmlTextWriter writer, TextRow row, Column column, IChoice choice)
        {
            if(choice != null)
            {
                OpenEndSettings openEndSettings = choice.GetSetting<OpenEndSettings>("OpenEnd");
                if(openEndSettings != null && openEndSettings.TypeEnum == GridOpenEndType.ColumnType)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridColumnHeader");
                    AddColorAttribute(writer, row, column, choice);
                    writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                    // Positions are joined without separators, so row 2, column 1 and choice 3
                    // give the suffix "213".
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_OpenEndColumnHeader_{1}{2}{3}", Provider.GetQuestionName(), row.Position, column.Position, choice.Position));
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.Write(((IChoiceProvider)Provider).GetTranslatableChoiceSetting(choice, "OpenEndColumnLabel") ?? string.Empty);
                    writer.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// Inverse-mode open-end cell for the choice at choiceIndex, written only while
        /// VariableRowIndex is 1; it spans as many columns as the grid has variable rows. Otherwise
        /// it returns an empty string. ElementAt throws when choiceIndex is out of range.
        /// </summary>
        protected virtual string RenderOpenEndTypeColumnInversed(Column column, int choiceIndex)
        {
            string returnValue = string.Empty;
            if (VariableRowIndex == 1)
            {
                var choice = column is ChoiceVariableColumn ? ((ChoiceVariableColumn)column).Choices.ElementAt(choiceIndex) : null;
                if (choice != null && choice.OpenEnd != null && choice.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                {
                    HtmlTextWriter writer = new HtmlTextWriter(new StringWriter());
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Grid.Rows.OfType<VariableRow>().Count().ToString());
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    RenderChoiceColumnOpenEnd(writer, choice.OpenEnd, choice.OpenEndColumnLabel, column, null, choice, true);
                    writer.RenderEndTag();
                    returnValue = writer.InnerWriter.ToString();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Right-label th, written only when the grid has right labels. Its scope is col for header
        /// rows and row otherwise.
        /// </summary>
        protected virtual void RenderRightLabel(HtmlTextWriter writer, Row row, bool header)
        {
            if (Grid.HasRightLabel)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(header ? "gridColumnHeader" : "gridRowHeader", "gridItem"));
                AddColorAttribute(writer, row);
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, (header ? "col" : "row"));
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_RightRowHeader_{1}", Provider.GetQuestionName(), row.Position));

                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.Write(row.RightLabel);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Renders a title row. Merged rows put the first label into one th that spans every column
        /// cell, including extra cells for ColumnType open ends, plus each merged label side; an
        /// unmerged side keeps its own label cell. Unmerged rows write one th per column that spans
        /// its cells and shows the label at that column's position.
        /// </summary>
        protected virtual void RenderContentRow(HtmlTextWriter writer, TitleRow row, string customCss = "")
        {
            bool isColumn = rowIndex % 2 == 0;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(isColumn ? "gridAlternateRow" : "gridRow", customCss, ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf)));
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            if (row.MergeCells)
            {
                // With both sides merged and columns of 1 and 4 cells, where one of the 4 choices
                // has a column open end, the span is 2 + 1 + 5 = 8.
                var colSpan = ((row.MergeLeftLabel ? 1 : 0) + (row.MergeRightLabel ? 1 : 0));
                foreach (var column in Columns)
                {
                    colSpan += ComputeNumberOfCellNeededForColumnWithOpenEndColumns(column);
                }

                if (!row.MergeLeftLabel)
                {
                    RenderLeftLabel(writer, row, true);
                }

                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem"));
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, colSpan.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_ColumnHeader_{1}", Provider.GetQuestionName(), row.Position));
                writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));

                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.Write(row.Labels.ElementAtOrDefault(0) ?? string.Empty);
                writer.RenderEndTag();

                if (!row.MergeRightLabel)
                {
                    RenderRightLabel(writer, row, true);
                }
            }
            else
            {
                RenderLeftLabel(writer, row, true);

                foreach (var column in Columns)
                {
                    var addedCellCount = ComputeNumberOfCellNeededForColumn(column);
                    if (addedCellCount > 1)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Colspan, addedCellCount.ToString());
                    }

                    // A MaxAllowedAnswers column setting is passed to the client as
                    // data-maxanswers on the header cell.
                    var maxAnswers = column.GetColumnTypeSettingValue<int?>("MaxAllowedAnswers");
                    if (maxAnswers != null)
                       writer.AddAttribute("data-maxanswers", maxAnswers.Value.ToString());

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem"));
                    AddColorAttribute(writer, row, column);

                    writer.AddAttribute("data-column-position", column.Position.ToString());
                    writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_ColumnHeader_{1}_{2}", Provider.GetQuestionName(), row.Position, column.Position));
                    writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, column, null));

                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.Write(row.Labels.ElementAtOrDefault(column.Position) ?? string.Empty);
                    writer.RenderEndTag();
                }
                RenderRightLabel(writer, row, true);
            }
            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders a text row. Merged rows work like merged title rows, but count cells without the
        /// open-end extras. Unmerged rows write a text cell for each cell of each column, followed
        /// by the open-end column title for the choice at that index, if it has one.
        /// </summary>
        protected virtual void RenderTextRow(HtmlTextWriter writer, TextRow row, string customCss = "")
        {
            var isColumn = rowIndex % 2 == 0;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses(isColumn ? "gridAlternateRow" : "gridRow",
                row.UseChoiceTexts ? "gridRowUseChoiceTexts" : string.Empty, ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf),
                customCss));
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (row.MergeCells)
            {
                var colSpan = ((row.MergeLeftLabel ? 1 : 0) + (row.MergeRightLabel ? 1 : 0));
                foreach (var column in Columns)
                {
                    colSpan += ComputeNumberOfCellNeededForColumn(column);
                }

                if (!row.MergeLeftLabel)
                {
                    RenderLeftLabel(writer, row, true);
                }

                var currentLabel = row.Labels.ElementAtOrDefault(0) ?? new string[0];

                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnHeader", "gridItem"));
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, colSpan.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "col");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_ColumnHeader_{1}", Provider.GetQuestionName(), row.Position));
                writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.Write(currentLabel.ElementAtOrDefault(0) ?? string.Empty);
                writer.RenderEndTag();

                if (!row.MergeRightLabel)
                {
                    RenderRightLabel(writer, row, true);
                }
            }
            else
            {
                RenderLeftLabel(writer, row, true);
                foreach (var column in Columns)
                {
                    var addedCellCount = ComputeNumberOfCellNeededForColumn(column);
                    for (int i = 0; i < addedCellCount; i++)
                    {
                        IChoice choice = null;
                        if (column.IsMultipleCellColumnType)
                        {
                            if (column.ChoiceListId.HasValue)
                            {
                                choice = this.Provider.GetChoices(column.ChoiceListId.Value).ElementAtOrDefault(i);
                            }
                        }

                        RenderTextCell(writer, row, column, choice);
                        RenderOpenEndTypeColumnTitle(writer, row, column, choice);
                    }
                }
                RenderRightLabel(writer, row, true);
            }
            writer.RenderEndTag();
        }

        /// <summary>
        /// Renders a variable row: an error row first, then the answer row with the left label,
        /// every cell from RenderCellContent and a right-label cell. A ColumnType open end adds a
        /// following row that holds the open-end input.
        /// </summary>
        protected virtual void RenderVariableRow(HtmlTextWriter writer, VariableRow row, string customCss = "")
        {
            variableRowIndex++;

            bool isColumn = rowIndex % 2 == 0;

            RenderErrorRow(writer, row, isColumn, customCss);
            var content = ConcatCssClasses(isColumn ? "gridAlternateRow" : "gridRow", customCss, ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf));

            // Each non-null per-variable hide-if rule at index i adds its logic class and a
            // "variableif{i}" class to the row.
            if (row.CachedVariableHideIfs != null)
            {
                for (int i = 0; i != row.CachedVariableHideIfs.Length; ++i)
                {
                    if (row.CachedVariableHideIfs[i] != null)
                        content = ConcatCssClasses(content, ClientLogicRenderer.RenderVariableIfLogic(writer, Provider, row.CachedVariableHideIfs[i], i), "variableif" + i);
                }
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, content);

            writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_GridRow{1}", Provider.GetQuestionName(), row.Position));
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            RenderLeftLabel(writer, row, false);

            foreach (var column in Columns)
            {
                writer.Write(String.Join(String.Empty, RenderCellContent(column, row)));
            }
            if(Grid.HasRightLabel)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                AddColorAttribute(writer, row);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_RightRowHeader_{1}", Provider.GetQuestionName(), row.Position));
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
                // For NetPromoter questions the right-label cell is hidden from assistive
                // technology.
                if (Provider.GetQuestionTypeName().Equals("NetPromoter"))
                    writer.AddAttribute("aria-hidden", "true");
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridRowHeader", "rightLabel"));
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                var label = Provider.GetTranslatableSetting<string>("RightLabel");
                writer.Write(String.IsNullOrEmpty(label) ? row.RightLabel : label);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            if(row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
            {
                content = ConcatCssClasses(isColumn ? "gridAlternateRow" : "gridRow", customCss, ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf));

                // The extra open-end row advances rowIndex but reuses the stripe class computed
                // for the answer row.
                rowIndex++;
                writer.AddAttribute(HtmlTextWriterAttribute.Id, GetOpenEndDisplayAsRowName(row));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, content);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                RenderOpenEndTypeRowTitle(writer, row);

                // The open-end cell spans all answer cells: columns of 1 and 5 cells give colspan
                // 6.
                var numberOfChoices = Columns.Sum(c => ComputeNumberOfCellNeededForColumn(c));

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, numberOfChoices.ToString());
                RenderAttributeWithValue(writer, HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                RenderRowOpenEnd(writer, row);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Writes the error row above a variable row when any of its variables has errors, and
        /// always under SoftPrompt, where a row without errors gets gridErrorRowHidden. The cells
        /// mirror the answer row: empty label cells, RenderErrors for each column, then an empty
        /// right-label cell.
        /// </summary>
        private void RenderErrorRow(HtmlTextWriter writer, VariableRow row, bool alternateRow, string customCss)
        {
            var anyError = Provider.GetVariables(false, false).Any(v => Provider.VariableHasErrors(v) && row.VariableNames.Any(name => v.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)));
            if (anyError || Provider.AnswerRequired == Evsano.API.Enums.AnswerRequired.SoftPrompt)
            {
                string content = ConcatCssClasses("gridErrorRow", alternateRow ? "gridAlternateRow" : "gridRow", customCss, anyError ? String.Empty : "gridErrorRowHidden", ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, content);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                // Under PseudoHard the row stays empty because errors are shown at question level.
                // First throws if a column position names a variable that does not exist.
                if (Provider.AnswerRequired != Evsano.API.Enums.AnswerRequired.PseudoHard)
                {
                    writer.Write(RenderEmptyCell(row, null));
                    if (!InverseRendering && Grid.HasRightOpenEnds)
                    {
                        writer.Write(RenderEmptyCell(row, null));
                    }
                    foreach (var column in Columns)
                    {
                        writer.Write(RenderErrors(Provider.GetVariables(false, false).First(v => v.Name.Equals(row.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase))));
                    }

                    if (Grid.HasRightLabel)
                    {
                        writer.Write(RenderEmptyCell(row, null));
                    }
                }
                writer.RenderEndTag();
            }
        }


        /// <summary>
        /// Inverse layout for one grid column. It renders a block of header rows, then builds one
        /// HtmlGridRow per cell of the column (choices plus ColumnType open-end slots) and fills
        /// each from every grid row. The result is that choices become table rows and grid rows
        /// become table columns.
        /// </summary>
        protected virtual void RenderInversedRow(HtmlTextWriter writer, Column column)
        {
            RenderHeaderRows(writer);

            // Holds the slot indexes taken by open-end column titles from a text row. Later
            // variable rows put their open-end cell into those slots.
            var openEndMissingCells = new List<int>();

            var addedCellCount = ComputeNumberOfCellNeededForColumnWithOpenEndColumns(column);

            // This counter is not reset between columns, so it equals 1 only while the first
            // variable row of the first column is processed. That is the only pass in which
            // RenderOpenEndTypeColumnInversed produces cells.
            variableRowIndex++;
            // The lambda parameter shadows the rowIndex field by name only; Index is the slot
            // number from 0 to addedCellCount - 1.
            var result = Enumerable.Range(0, addedCellCount).Select(rowIndex => new HtmlGridRow()
            {
                Index = rowIndex
            }).ToArray();

            foreach (var row in Rows)
            {
                if (row is VariableRow)
                {
                    var cols = RenderCellContent(column, (VariableRow)row);
                    var j = 0;
                    for (int i = 0; i != cols.Count(); ++i)
                    {
                        // j counts slots. When the slot right after a cell belongs to an open-end
                        // title, the open-end cell for choice i goes into it and j moves past it.
                        result[j++].Rows.Add(cols.ElementAt(i));
                        if (openEndMissingCells.Contains(j))
                        {
                            result[j++].Rows.Add(RenderOpenEndTypeColumnInversed(column, i));
                        }
                    }
                    variableRowIndex++;

                    // A row's ColumnType open end is added to the first slot and spans all the
                    // slots of its cells.
                    if(row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                    {
                        result[0].Rows.Add(RenderOpenEndTypeRowInversed(row, cols.Count()));
                    }
                }
                else if (row is TitleRow)
                {
                    var titleRow = (TitleRow)row;
                    // A title row adds one slot per merged side to the rowspan of its header cell,
                    // which goes into the first slot. When it is merged on the left,
                    // RenderHeaderRows already covered it and nothing is added here.
                    var titleRowAddedCellCount = addedCellCount + (titleRow.MergeCells && titleRow.MergeLeftLabel ? 1 : 0) + (titleRow.MergeCells && titleRow.MergeRightLabel ? 1 : 0);

                    var label = titleRow.Labels.ElementAtOrDefault(column.Position);

                    if (!titleRow.MergeCells || !titleRow.MergeLeftLabel)
                    {
                        HtmlTextWriter tmpWriter = new HtmlTextWriter(new StringWriter());
                        tmpWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridRowHeader", "gridItem"));
                        tmpWriter.AddAttribute(HtmlTextWriterAttribute.Rowspan, titleRowAddedCellCount.ToString());

                        AddColorAttribute(tmpWriter, row, column);
                        tmpWriter.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_ColumnHeader_{1}_{2}", Provider.GetQuestionName(), row.Position, column.Position));
                        tmpWriter.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
                        tmpWriter.RenderBeginTag(HtmlTextWriterTag.Th);
                        tmpWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                        tmpWriter.Write(label);
                        tmpWriter.RenderEndTag();
                        tmpWriter.RenderEndTag();

                        result[0].Rows.Add(tmpWriter.InnerWriter.ToString());
                    }
                }
                else if (row is TextRow)
                {
                    var textRow = (TextRow)row;
                    var currentLabel = textRow.Labels.ElementAtOrDefault(column.Position) ?? new string[0];

                    // A merged text row puts one header into the first slot. An unmerged one fills
                    // each slot with a text cell and attaches the choice to that slot, so its
                    // logic classes can be applied to the row later.
                    if (textRow.MergeCells)
                    {
                        if (!textRow.MergeLeftLabel)
                        {
                            HtmlTextWriter tmpWriter = new HtmlTextWriter(new StringWriter());
                            tmpWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridRowHeader", "gridItem"));
                            tmpWriter.AddAttribute(HtmlTextWriterAttribute.Rowspan, addedCellCount.ToString());

                            AddColorAttribute(tmpWriter, row);
                            tmpWriter.AddAttribute(HtmlTextWriterAttribute.Id, String.Format("{0}_ColumnHeader_{1}", Provider.GetQuestionName(), row.Position));
                            tmpWriter.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
                            tmpWriter.RenderBeginTag(HtmlTextWriterTag.Th);
                            tmpWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                            tmpWriter.Write(currentLabel.ElementAtOrDefault(0));
                            tmpWriter.RenderEndTag();
                            tmpWriter.RenderEndTag();

                            result[0].Rows.Add(tmpWriter.InnerWriter.ToString());

                        }
                    }
                    else
                    {
                        var choiceIndex = 0;
                        for (int i = 0; i < addedCellCount; i++)
                        {
                            HtmlTextWriter tmpWriter = new HtmlTextWriter(new StringWriter());
                            IChoice choice = null;
                            if (column.IsMultipleCellColumnType)
                            {
                                if (column.ChoiceListId.HasValue)
                                {
                                    choice = this.Provider.GetChoices(column.ChoiceListId.Value).ElementAtOrDefault(choiceIndex++);
                                    result[i].ChoiceRef = choice;
                                }
                            }
                            RenderTextCell(tmpWriter, textRow, column, choice);
                            result[i].Rows.Add(tmpWriter.InnerWriter.ToString());

                            tmpWriter = new HtmlTextWriter(new StringWriter());
                            RenderOpenEndTypeColumnTitle(tmpWriter, textRow, column, choice);
                            if(!String.IsNullOrEmpty(tmpWriter.InnerWriter.ToString()))
                            {
                                // When a choice has a ColumnType open end, the title goes into the
                                // next slot, i moves past it, and that slot index is recorded in
                                // openEndMissingCells.
                                result[++i].Rows.Add(tmpWriter.InnerWriter.ToString());
                                openEndMissingCells.Add(i);
                            }
                        }                        

                    }
                }
            }
            var isColumn = true;

            // As in RenderGridLogic, the soft-prompt choice gets no skip or display logic classes.
            var softPromptChoiceCode = string.Empty;
            if (Provider.AnswerRequired == AnswerRequired.SoftPrompt || Provider.AnswerRequired == AnswerRequired.PseudoHard)
            {
                softPromptChoiceCode = Provider.GetSetting<string>("SoftPromptChoiceCode");
            }

            // isColumn starts as true for every column, so each column's first slot is
            // gridAlternateRow. After that, rowIndex advances per written slot and drives the
            // stripes.
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i].ChoiceRef != null)
                {
                    string content = isColumn ? "gridAlternateRow" : "gridRow";
                    if (String.IsNullOrEmpty(softPromptChoiceCode) || result[i].ChoiceRef.Value != softPromptChoiceCode)
                    {
                        content = ConcatCssClasses(content, ClientLogicRenderer.RenderHideIfLogic(writer, Provider, result[i].ChoiceRef.SkipLogic),
                            ClientLogicRenderer.RenderDisplayIfLogic(writer, Provider, result[i].ChoiceRef.DisplayLogic));
                    }
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, content);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, isColumn ? "gridAlternateRow" : "gridRow");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (var r in result[i].Rows)
                {
                    writer.Write(r);
                }
                writer.RenderEndTag();
                rowIndex++;
                isColumn = rowIndex % 2 == 0;
            }

            // The column's error row has one cell per grid row: RenderErrors for each variable
            // row, plus the open-end variable's errors when that row has a ColumnType open end,
            // and an empty th for other rows.
            bool anyError = Provider.HasErrors();
            if (anyError || Provider.AnswerRequired == Evsano.API.Enums.AnswerRequired.SoftPrompt)
            {
                string content = ConcatCssClasses("gridErrorRow", isColumn ? "gridAlternateRow" : "gridRow", anyError ? String.Empty : "gridErrorRowHidden");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, content);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                if (Provider.AnswerRequired != Evsano.API.Enums.AnswerRequired.PseudoHard)
                {
                    foreach (var row in Rows)
                    {
                        if (row is VariableRow)
                        {
                            writer.Write(RenderErrors(Provider.GetVariables(false, false).First(v => v.Name.Equals(((VariableRow)row).VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase))));
                            if(row.OpenEnd != null && row.OpenEnd.TypeEnum == GridOpenEndType.ColumnType)
                            {
                                writer.Write(RenderErrors(Provider.GetVariables(false, false).First(v => v.Name.Equals(row.OpenEnd.VariableName, StringComparison.InvariantCultureIgnoreCase))));
                            }
                        }
                        else
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridItem", "gridRowHeader"));
                            writer.RenderBeginTag(HtmlTextWriterTag.Th);
                            writer.RenderEndTag();
                        }
                    }
                }
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Resets both counters before every table pass, so each Render starts its stripes and
        /// first-variable-row checks from zero. It then walks columns in inverse layout and rows
        /// otherwise.
        /// </summary>
        protected virtual void RenderTableContent(HtmlTextWriter writer)
        {
            variableRowIndex = 0;
            rowIndex = 0;
            if (InverseRendering)
            {
                foreach (var column in Columns)
                {
                    RenderInversedRow(writer, column);
                }
            }
            else
            {
                foreach (var row in Rows)
                {
                    RenderRow(writer, row);
                }
            }
        }

        /// <summary>
        /// Only inverse layout has a footer, made of the grid rows' right labels. Merged title and
        /// text rows whose right label is merged are skipped, and cells span two columns when the
        /// grid has right open ends.
        /// </summary>
        protected virtual void RenderTableFooter(HtmlTextWriter writer)
        {
            if (InverseRendering)
            {
                if (Grid.HasRightLabel)
                {
                    foreach (var row in Rows)
                    {
                        if ((row is TitleRow && ((TitleRow)row).MergeCells && ((TitleRow)row).MergeRightLabel) || (row is TextRow && ((TextRow)row).MergeCells && ((TextRow)row).MergeRightLabel))
                        {
                            continue;
                        }
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridColumnFooter", "gridItem"));
                        writer.AddAttribute("data-row-position", row.Position.ToString());
                        if (Grid.HasRightOpenEnds)
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
                        }
                        AddColorAttribute(writer, row);
                        writer.AddAttribute(HtmlTextWriterAttribute.Headers, GetCellHeadersAttribute(row, null, null));
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.Write(row.RightLabel);
                        writer.RenderEndTag();
                    }
                }
            }
        }


        #region RenderContent

        /// <summary>
        /// Writes the hidden logic divs, then the table opened by RenderTableHeader with its
        /// caption and colgroups, an empty thead, the body, the footer, and last the end tag that
        /// closes the table.
        /// </summary>
        public override void RenderContent(HtmlTextWriter writer)
        {
            RenderGridLogic(writer);

            RenderTableHeader(writer);

            writer.RenderBeginTag(HtmlTextWriterTag.Thead);
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Tbody);
            writer.AddAttribute("role", "presentation");

            RenderTableContent(writer);


            writer.RenderEndTag(); // tbody

            writer.RenderBeginTag(HtmlTextWriterTag.Tfoot);
            RenderTableFooter(writer);
            writer.RenderEndTag(); // tfoot

            writer.RenderEndTag(); // table

        }

        #endregion

        #endregion
        #endregion
        #region Data Export
        /// <summary>
        /// Builds a simulated answer for export. A variable that is a row open end or a choice open
        /// end gets one mention with the open end's AnswerCode and a fixed comment. Other variables
        /// go to the cell control for their row and column. A variable in no column returns the
        /// empty answer built at the start.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            OpenEndSettings openEndSetting = null;
            var answer = new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
            var column = Grid.FindColumnOfVariable(variable);            
            if (column != null)
            {
                // The row open-end check runs first; the choice check runs only when the row check
                // finds nothing.
                if ((openEndSetting = GetRowOpenEndedVariable(variable)) != null || (openEndSetting = GetChoiceOpenEndedVariable(variable)) != null)
                {
                    answer.AddMention(openEndSetting.AnswerCode.ToString(), "Comment generated by Simulation Engine");
                }
                else
                {

                    var rowColumnProvider = new RenderingColumnTypeDataProvider(this.Provider, Grid.FindRowOfVariable(variable), column);
                    answer = this.GetRenderingControl(rowColumnProvider).GetSimulatedAnswer(variable, choiceProbabilities);
                    if (answer == null || answer.IsEmpty)
                    {
                        if (variable.VariableTypeEnum == VariableType.Select)
                        {
                            //variable type Select will always have an invisible mention, so that if none of the choices are selected
                            //you can still tell which variable was not answered (it did have a hidden choice, and won't have any selected)
                            GetDefaultInvisibleMentions(variable, ref answer);
                        }
                    }
                    return answer;
                }
            }
            return answer;
        }

        #endregion
    }
}
