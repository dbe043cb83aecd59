/*
 * Renders a mobile total grid as one fieldset per column rather than a table. Within each column,
 * every title row contributes that column's header, and every variable row renders its cell
 * through a control chosen for the column type while the cell variable's error messages are
 * collected. Each fieldset then ends with a total summary, a reset button, lower and upper bound
 * error containers and the collected errors. For that reason the standard error rendering is
 * overridden to do nothing. The script list adds the numeric-answer scripts and TotalGrid.js.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Mobile
{
    class TotalGrid : BaseGridControl
    {
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {

            var variables = Provider.GetVariables(false, false);

            var invalidValueCustomMessage = Provider.GetTranslatableSetting<string>("CustomErrorMessage");

            //Render columns
            foreach (var column in Columns)
            {
                var errorMessages = new List<string>();

                htmlWriter.AddAttribute("data-column-position", column.Position.ToString());
                // A column with HideIf logic gets the hideif class plus whatever class
                // RenderHideIfLogic returns; without it, only the column class is used.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, $"{ConcatCssClasses(column.HideIf != null ? "column hideif" : "column", ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, column.HideIf))}");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);

                //Render rows
                foreach (var row in Rows)
                {
                    if (row is TitleRow titleRow)
                    {
                        var columnHeaders = titleRow.Labels;
                        // The header is picked by column position; if the title row has fewer
                        // labels, an empty header is written. Example: three labels and position 3
                        // give an empty string.
                        RenderText(htmlWriter, columnHeaders.Length > column.Position ? columnHeaders[column.Position] : string.Empty, "gridColumnHeader");
                    }
                    else if (row is VariableRow variableRow)
                    {
                        // The cell's variable is looked up from the row and column so that its
                        // error messages can be gathered below.
                        var variable = GridSettings.GetCellVariable(variableRow, column, variables);
                        var columnTypeDataProvider = new MobileRenderingColumnTypeDataProvider(Provider, variableRow, column);

                        var control = GetRenderingControl(columnTypeDataProvider);

                        htmlWriter.AddAttribute("data-row-position", row.Position.ToString());
                        // The row's hide-if classes are built here and passed, together with the
                        // column position, to RenderVariableHideIf just before the row div begins.
                        var css = ConcatCssClasses(row.HideIf != null ? " hideif" : string.Empty, ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, row.HideIf));

                        RenderVariableHideIf(htmlWriter, row, css, column.Position);
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                        RenderQuestionRowHeader(htmlWriter, row);

                        control.RenderContent(htmlWriter);

                        RenderQuestionRowFooter(htmlWriter, row);

                        if (row.OpenEnd != null)
                            RenderChoiceColumnOpenEnd(htmlWriter, row.OpenEnd, row.Label, null, null, null, true);

                        // Messages build up across all rows of this column and are de-duplicated
                        // before rendering.
                        errorMessages.AddRange(Provider.GetVariableErrorMessages(variable));

                        htmlWriter.RenderEndTag(); //div for question row
                    }
                }

                // Order within the fieldset: total summary, reset button, bound errors, then the
                // collected row errors.
                RenderColumnTotal(htmlWriter, column);

                RenderResetButton(htmlWriter);
                RenderErrorSummary(htmlWriter, column);
                RenderErrors(htmlWriter, variables, errorMessages.Distinct(), invalidValueCustomMessage);

                htmlWriter.RenderEndTag(); //column fieldset        
            }
        }

        private void RenderErrorSummary(HtmlTextWriter htmlWriter, Column column)
        {
            // Each bound gets a container only when its column setting is non-blank. The raw
            // setting string goes into data-lowerBound or data-upperBound. The message comes from
            // the column's custom text, or else the default message for that code, with the bound
            // passed as the min or max parameter. Example: MinValue 10 yields a container with
            // data-lowerBound="10" and the lower-bound message built with min = 10.
            var minValue = column.SettingProvider.GetSetting<string>("MinValue");

            if (!string.IsNullOrWhiteSpace(minValue))
            {
                var lowerBoundCustomMessage = column.SettingProvider.GetTranslatableSetting<string>("LowerBoundNotFulfilledMessage");
                if (string.IsNullOrWhiteSpace(lowerBoundCustomMessage))
                {
                    lowerBoundCustomMessage = Provider.GetDefaultErrorMessage(MessageCodeType.GridColumnLowerBoundInvalid);
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("errorMessageContainer", "lowerBoundError"));
                htmlWriter.AddAttribute("data-lowerBound", minValue.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.AddAttribute("role", "alert");
                htmlWriter.Write(new AnswerError(MessageCodeType.GridColumnLowerBoundInvalid, lowerBoundCustomMessage, new Dictionary<string, object> { { "min", minValue } }).Message);
                htmlWriter.RenderEndTag(); //div for error message

                htmlWriter.RenderEndTag(); //div for error container 
            }

            var maxValue = column.SettingProvider.GetSetting<string>("MaxValue");

            if (!string.IsNullOrWhiteSpace(maxValue))
            {
                var upperBoundCustomMessage = column.SettingProvider.GetTranslatableSetting<string>("UpperBoundNotFulfilledMessage");
                if (string.IsNullOrWhiteSpace(upperBoundCustomMessage))
                {
                    upperBoundCustomMessage = Provider.GetDefaultErrorMessage(MessageCodeType.GridColumnUpperBoundInvalid);
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, ConcatCssClasses("errorMessageContainer", "upperBoundError"));
                htmlWriter.AddAttribute("data-upperBound", maxValue.ToString());
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "errorMessage");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.AddAttribute("role", "alert");
                htmlWriter.Write(new AnswerError(MessageCodeType.GridColumnUpperBoundInvalid, upperBoundCustomMessage, new Dictionary<string, object> { { "max", maxValue } }).Message);
                htmlWriter.RenderEndTag(); //div for error message

                htmlWriter.RenderEndTag(); //div for error container 
            }
        }

        /// <summary>
        /// Overridden with an empty body so the general error output gives way to the per-column
        /// errors.
        /// </summary>
        public override void RenderErrors(HtmlTextWriter htmlWriter)
        {
            //Rendering is done within RenderContent
        }

        private void RenderColumnTotal(HtmlTextWriter htmlWriter, Column column)
        {
            // The summaryValue span is written empty; no total is filled in on the server.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "summary");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderText(htmlWriter, HtmlTextWriterTag.Span, Provider.GetTranslatableSetting<string>("TotalRowLabel"), "summaryTitle");

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "summaryValue");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
            htmlWriter.RenderEndTag(); //summaryValue span

            htmlWriter.RenderEndTag(); //div.summary
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Combines the base scripts, those of a NumericAnswer instance and TotalGrid.js,
            // removing duplicates.
            var scripts = new List<string>(base.GetJavascriptPrerequisites());

            var numericAnswer = new NumericAnswer();
            scripts.AddRange(numericAnswer.GetJavascriptPrerequisites());
            scripts.Add(string.Format("{0}TotalGrid.js", ScriptsBaseDirectory));

            return scripts.Distinct();
        }
    }
}
