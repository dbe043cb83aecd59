/*
 * Turns off selection for grid rows whose question alias is among the questions excluded for the
 * projects of the current generic report request.
 */
using Telerik.Web.UI;
using System.Linq;
using System.Web.UI.WebControls;
using Torrira.Reporting.GenericReportRequest.xml;
using System.Collections.Generic;
using TableRow = System.Web.UI.WebControls.TableRow;


namespace Torrira.Reporting.Web.Common
{
    public static class QuestionGridHelper
    {
        public static void toggleRowSelectability(RadGrid grid)
        {
            var projectIds = SessionInformation.CurrentGenericReportRequest.Report.Projects.ProjectCollection.Cast<Project>().Select(project => project.id);
            // The column's order index is used directly as the cell index, so the cell position in
            // each row must match it.
            var questionAliasOrderIndex = grid.Columns.FindByUniqueName("QuestionAlias").OrderIndex;

            // Each row's alias is checked with Contains against this sequence. Matching rows are
            // set to unselectable, and this method never re-enables a row.
            IEnumerable<string> excludedQuestions= ReportRequesteHelper.GetExcludedQuestions(projectIds);

            // Loop through each row in the grid
            foreach (GridItem row in grid.Items)
            {
                // Check if the row meets the condition to disable selection
                if (excludedQuestions.Contains(((TableRow)row).Cells[questionAliasOrderIndex].Text))
                {
                    // Disable selection for the row
                    row.SelectableMode = GridItemSelectableMode.None;
                }
            }
        }
    }
}
