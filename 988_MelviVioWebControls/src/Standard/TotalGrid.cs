/*
 * Extends the grid control with a totals footer. After the base grid comes a summary row with one
 * empty columnSummary span per column, placed between the column's left and right labels when it
 * has any. A second row follows with per-column lower and upper bound error messages.
 * RenderContent adds a div with the reset button after the base grid. Script paths from the base
 * grid, NumericAnswer and TotalGrid.js are combined with duplicates removed.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls.ControlParameters;
using static Evsano.API.SurveyControls.WebControlSettings;
using Evsano.API.SurveySimulator;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MelviVio.Web.Controls.Grids;

namespace MelviVio.Web.Controls.Standard
{
    class TotalGrid : BaseGridControl
    {
        /// <summary>
        /// A NumericAnswer instance is created only to ask for its scripts; Distinct drops paths
        /// that appear in both the base list and NumericAnswer's list.
        /// </summary>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            var scripts = new List<string>(base.GetJavascriptPrerequisites());
            scripts.AddRange(new NumericAnswer().GetJavascriptPrerequisites());
            scripts.Add($"{ScriptsBaseDirectory}TotalGrid.js");

            return scripts.Distinct();
        }

        protected override void RenderTableFooter(HtmlTextWriter writer)
        {
            string alternateClass = this.RowIndex + 1 == 0 ? "gridAlternateRow" : "gridRow";
            // The question name prefixes the footer header ids, e.g. question Q5 gives
            // Q5_LeftFooterHeader and Q5_RightFooterHeader.
            var questionName = this.Provider.GetQuestionName();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem summary " + alternateClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            // The footer's row header spans two columns when the grid has right open ends, and its
            // text is the translatable TotalRowLabel setting.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("gridItem", "gridRowHeader"));
            if (this.Grid.HasRightOpenEnds)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, $"{questionName}_LeftFooterHeader");
            writer.RenderBeginTag(HtmlTextWriterTag.Th);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(this.Provider.GetTranslatableSetting<string>(ControlSettingsKey.TotalRowLabel));
            writer.RenderEndTag();			

            writer.RenderEndTag(); // totaldata header

            // One footer cell per column in Columns order, then, only when the grid has a right
            // label, a single empty header cell after all the columns.
            foreach (var column in this.Columns)
            {
                RenderTableFooterColumn(writer, column);
            }
            if (this.Grid.HasRightLabel)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.AddAttribute(HtmlTextWriterAttribute.Scope, "row");                
                writer.AddAttribute(HtmlTextWriterAttribute.Id, $"{questionName}_RightFooterHeader");
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.RenderEndTag();
            }

            writer.RenderEndTag(); // total tr

            // RenderErrorSummaryRow opens its tr but does not close it; the RenderEndTag right
            // after this call ends that row, so the two must stay together.
            RenderErrorSummaryRow(writer);

            writer.RenderEndTag(); // error summary tr
        }

        /// <summary>
        /// Each footer cell spans ComputeNumberOfCellNeededForColumn cells and carries the column
        /// position plus the headers that GetCellHeadersAttribute gives for the column with no row.
        /// With a non-empty left or right label, the summary span sits in a nested one-row table
        /// between leftControls and rightControls cells; otherwise the cell holds only the span.
        /// Both labels are written unencoded.
        /// </summary>
        private void RenderTableFooterColumn(HtmlTextWriter writer, Column column)
        {
            var leftLabel = column.GetColumnTranslatableSettingValue<string>(ControlSettingsKey.LeftLabel);
            var rightLabel = column.GetColumnTranslatableSettingValue<string>(ControlSettingsKey.RightLabel);

            writer.AddAttribute(HtmlTextWriterAttribute.Colspan, this.ComputeNumberOfCellNeededForColumn(column).ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
            writer.AddAttribute("data-column-position", column.Position.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Headers, this.GetCellHeadersAttribute(row: null, column: column));
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            //td header data
            if (leftLabel?.Length > 0 || rightLabel?.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "control");
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "leftControls");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "leftLabel");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(leftLabel);
                writer.RenderEndTag();
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "contents");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                //head-content
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "columnSummary");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rightControls");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rightLabel");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(rightLabel);
                writer.RenderEndTag();
                writer.RenderEndTag();

                writer.RenderEndTag(); // tr
                writer.RenderEndTag(); // table
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "columnSummary");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.RenderEndTag();
            }

            writer.RenderEndTag(); // total td
        }

        /// <summary>
        /// Opens the error tr and leaves it open for the caller to close. With three columns the
        /// row gets one empty leading td plus three column tds; with no columns, it has no cells.
        /// questionErrorMessages is read but not used in building the row.
        /// </summary>
        private void RenderErrorSummaryRow(HtmlTextWriter writer)
        {
            var questionErrorMessages = this.Provider.GetQuestionErrorMessages();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem gridRow summaryError");
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            //need to add one additional cell to to occupy the first the row header cell
            if (this.Columns.Count() > 1)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.RenderEndTag();
            }

            foreach (var column in this.Columns)
            {
                //if there is only one column, that column will occupy two cells
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, this.Columns.Count() == 1 ? "2" : this.ComputeNumberOfCellNeededForColumn(column).ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                writer.AddAttribute("data-column-position", column.Position.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Headers, this.GetCellHeadersAttribute(row: null, column: column));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);

                // MinValue is only checked for being blank, so any non-blank text adds the
                // lower-bound block. The column's own message is used when present, otherwise the
                // provider's default for LowerBoundNotFulfilled. The bound goes into
                // data-lowerBound and, under the key "min", into the AnswerError whose Message is
                // written.
                var minValue = column.SettingProvider.GetSetting<string>(ControlSettingsKey.MinValue);
                if (!string.IsNullOrWhiteSpace(minValue))
                {
                    var message = column.SettingProvider.GetTranslatableSetting<string>(ControlSettingsKey.LowerBoundNotFulfilledMessage);
                    if (string.IsNullOrWhiteSpace(message))
                    {
                        message = this.Provider.GetDefaultErrorMessage(MessageCodeType.LowerBoundNotFulfilled);
                    }

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessageContainer lowerBoundError");
                    writer.AddAttribute("data-lowerBound", minValue.ToString());
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
                    writer.AddAttribute("role", "alert");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.Write(new AnswerError(MessageCodeType.LowerBoundNotFulfilled, message, new Dictionary<string, object> { { "min", minValue } }).Message);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                // Same pattern for MaxValue with the upper-bound message, data-upperBound and the
                // key "max"; a column with both bounds gets both blocks, lower first.
                var maxValue = column.SettingProvider.GetSetting<string>(ControlSettingsKey.MaxValue);
                if (!string.IsNullOrWhiteSpace(maxValue))
                {
                    var message = column.SettingProvider.GetTranslatableSetting<string>(ControlSettingsKey.UpperBoundNotFulfilledMessage);
                    if (string.IsNullOrWhiteSpace(message))
                    {
                        message = this.Provider.GetDefaultErrorMessage(MessageCodeType.UpperBoundNotFulfilled);
                    }

                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessageContainer upperBoundError");
                    writer.AddAttribute("data-upperBound", maxValue.ToString());
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
                    writer.AddAttribute("role", "alert");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.Write(new AnswerError(MessageCodeType.UpperBoundNotFulfilled, message, new Dictionary<string, object> { { "max", maxValue } }).Message);

                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                writer.RenderEndTag(); // td

                // When the grid has a right label, an empty td follows each column's error cell,
                // not just the last one.
                if (this.Grid.HasRightLabel)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "gridItem");
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    writer.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// The base grid is rendered first, and the reset button then goes in its own plain div
        /// after it.
        /// </summary>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            base.RenderContent(htmlWriter);

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            this.RenderResetButton(htmlWriter);

            htmlWriter.RenderEndTag();
        }
    }
}
