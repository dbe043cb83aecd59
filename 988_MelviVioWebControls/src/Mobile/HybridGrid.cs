/*
 * Renders a grid question as a mobile accordion. Each non-header variable row becomes a block
 * holding one cell per column, and each cell delegates its input to a control picked for that row
 * and column. A row's own open end follows its cells. After all rows, the open-end inputs of
 * choice columns are written once, outside the accordion. The script list merges the base grid's
 * files with those of the answer controls a cell may use, without duplicates.
 */
using Evsano.API;
using Evsano.API.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;

namespace MelviVio.Web.Controls.Mobile
{
    internal class HybridGrid : BaseGridControl
    {
        public override void RenderContent(HtmlTextWriter writer)
        {
            // Fetched once and reused for every cell's variable lookup, so the provider is not
            // queried per cell.
            IEnumerable<IVariable> variables = Provider.GetVariables();

            //variable rows
            foreach (var row in Rows.OfType<VariableRow>().Except(Grid.GetHeaderRows()))
            {
                // HtmlTextWriter holds added attributes until the next RenderBeginTag, so this
                // position attribute lands on the next element opened, not on an element already
                // open.
                writer.AddAttribute("data-row-position", row.Position.ToString());

                // The "hideif" marker is added only when the row has hide-if logic.
                // RenderHideIfLogic also receives the writer, so it can queue attributes alongside
                // the class it returns.
                string variableCssClass = BaseControl.ConcatCssClasses((row.HideIf == null ? string.Empty : " hideif"),
                                                                        ClientLogicRenderer.RenderHideIfLogic(writer, Provider, row.HideIf), "accordionRow");

                RenderVariableHideIf(writer, (VariableRow)row, variableCssClass);

                //repeater start
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                RenderQuestionRowHeader(writer, (VariableRow)row);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "accordionRowContent");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                //cells in the row
                foreach (var column in Columns)
                {
                    // Binds the provider, the row and the column into one source, so
                    // GetRenderingControl can choose the input control for this particular cell.
                    var dataProvider = new MobileRenderingColumnTypeDataProvider(Provider, (VariableRow)row, column);
                    BaseControl control = GetRenderingControl(dataProvider);

                    writer.AddAttribute("data-column-position", column.Position.ToString());
                    // The cell's class comes only from the column's hide-if logic, so each cell
                    // can be hidden on its own.
                    writer.AddAttribute(HtmlTextWriterAttribute.Class,
                                        ClientLogicRenderer.RenderHideIfLogic(writer, Provider, column.HideIf));

                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    // The per-cell column label and the mobile headers appear only when question
                    // labels are rendered. Otherwise the cell holds just the input and its errors.
                    if (Provider.IsQuestionLabelRendered)
                    {
                        var cellVariable = GridSettings.GetCellVariable((VariableRow)row, column, variables);

                        RenderLabel(writer, column.Label, GetValidControlName(cellVariable), new[] { "gridColumnHeader" });

                        //for mobile, always hide headers
                        RenderMobileHeaders(writer, (VariableRow)row, column, false);
                    }

                    // The input gets its own wrapper div, so the errors rendered after it stay
                    // outside the wrapper but inside the cell div.
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "accordionRowContent");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    control.RenderContent(writer);
                    writer.RenderEndTag();

                    control.RenderErrors(writer);

                    // Closes the cell div opened before the label.
                    writer.RenderEndTag();

                }

                //if row has openend, render it outside the cells so that validator is at the end
                if (row.OpenEnd != null)
                {
                    // The row label is passed so the open-end input can be tied to the row it
                    // belongs to.
                    RenderChoiceColumnOpenEnd(writer, row.OpenEnd, row.Label);
                }

                //repeater end
                RenderQuestionRowFooter(writer, (VariableRow)row);
                // These two closes match the accordionRowContent div and the repeater div opened
                // at the start of the row, in reverse order.
                writer.RenderEndTag();
                writer.RenderEndTag();
            }

            //if any column has openend columns, render them outside the grid
            foreach (var column in Columns.OfType<ChoiceVariableColumn>())
            {

                foreach (var choice in column.Choices)
                {
                    // An open end whose type is None is skipped, and so is a missing one.
                    if (choice.OpenEnd != null && choice.OpenEnd.TypeEnum != Evsano.API.Enums.GridOpenEndType.None)
                    {
                        RenderLabel(writer, choice.Text, GetOpenEndControlName(choice.OpenEnd), new[] { "choiceText" });
                        RenderChoiceColumnOpenEnd(writer, choice.OpenEnd, choice.OpenEndColumnLabel);
                    }
                }
            }
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Copied into a list so the other controls' scripts can be appended.
            List<string> jsFiles = new List<string>(base.GetJavascriptPrerequisites());

            jsFiles.AddRange(new TextAnswer().GetJavascriptPrerequisites());
            jsFiles.AddRange(new NumericAnswer().GetJavascriptPrerequisites());
            jsFiles.AddRange(new RadioButton().GetJavascriptPrerequisites());
            jsFiles.AddRange(new DropDown().GetJavascriptPrerequisites());
            jsFiles.AddRange(new CheckBox().GetJavascriptPrerequisites());
            jsFiles.AddRange(new ImageSelector().GetJavascriptPrerequisites());
            jsFiles.AddRange(new Slider().GetJavascriptPrerequisites());
            jsFiles.AddRange(new StarRating().GetJavascriptPrerequisites());

            // Several controls can name the same script, and Distinct keeps each path once.
            return jsFiles.Distinct();
        }
    }
}
