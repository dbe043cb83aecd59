/*
 * Renders a choice grid for mobile as one collapsible block per variable row. For each non-header
 * row, it builds a MobileRenderingColumnTypeDataProvider from the row and the first
 * ChoiceVariableColumn, and lets the control returned by GetRenderingControl render that row's
 * inputs and errors. After all rows, the open-end fields attached to column choices are rendered
 * once each.
 */
namespace MelviVio.Web.Controls.Mobile;

using MelviVio.Web.Controls.Grids;
using System.Collections.Generic;
using Logic;
using System.Linq;

using System.Web.UI;
using Evsano.API.Enums;

internal class ChoiceGrid : BaseGridControl
{
    public override void RenderContent(HtmlTextWriter htmlWriter)
    {
        var variableColumn = Columns.OfType<ChoiceVariableColumn>().FirstOrDefault();
        // Header rows from the grid are excluded, so only answerable rows get a block.
        foreach (Row r in Rows.OfType<VariableRow>().Except(Grid.GetHeaderRows()))
        {
            MobileRenderingColumnTypeDataProvider columnTypeDataProvider = new MobileRenderingColumnTypeDataProvider(Provider, r, variableColumn);
            var control = GetRenderingControl(columnTypeDataProvider);

            htmlWriter.AddAttribute("data-row-position", r.Position.ToString());
            // The class returned by the hide-if logic renderer is appended to the row class, so
            // client logic can hide the whole block.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "accordionRow " + ClientLogicRenderer.RenderHideIfLogic(htmlWriter, Provider, r.HideIf));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderQuestionRowHeader(htmlWriter, r);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "accordionRowContent");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderMobileHeaders(htmlWriter, r, variableColumn, true);
            control.RenderContent(htmlWriter);

            RenderQuestionRowFooter(htmlWriter, r);

            if (r.OpenEnd != null)
            {
                RenderChoiceColumnOpenEnd(htmlWriter, r.OpenEnd, r.Label, null, null, null, true);
            }
            // The content div is closed before the errors are written, so errors appear inside the
            // row block but below its content.
            htmlWriter.RenderEndTag();
            control.RenderErrors(htmlWriter);
            htmlWriter.RenderEndTag();
        }

        foreach (ColumnChoice c in variableColumn.Choices)
        {
            // Only column choices whose open end exists and has a type other than None get a label
            // and an input.
            if (c.OpenEnd != null && c.OpenEnd.TypeEnum != GridOpenEndType.None)
            {
                RenderLabel(htmlWriter, c.Text, GetOpenEndControlName(c.OpenEnd), "choiceText");

                RenderChoiceColumnOpenEnd(htmlWriter, c.OpenEnd, c.OpenEndColumnLabel, null, null, null, true);
            }
        }
    }

    public override IEnumerable<string> GetJavascriptPrerequisites()
    {
        // The script list merges the base list with those of the radio button, drop-down and check
        // box controls a row may use. Distinct drops files they share.
        var ret = new List<string>(base.GetJavascriptPrerequisites());
        ret.AddRange(new RadioButton().GetJavascriptPrerequisites());
        ret.AddRange(new DropDown().GetJavascriptPrerequisites());
        ret.AddRange(new CheckBox().GetJavascriptPrerequisites());
        return ret.Distinct();
    }
}
