/*
 * Turns highlight data items into a two-column DataTable of variable id and name, one row per item
 * in input order.
 */
using Evsano.API.DTO.TextHighlighter;
using System.Collections.Generic;
using System.Data;

namespace Evsano.Data.Helpers
{
    public class TextHighlightHelper
    {
        public static DataTable ConstructInputDataTableForNewResponses(IEnumerable<TextHighlightDataItem> categoryData)
        {
            DataTable responseDataTable = new DataTable();
            // Columns added by name only hold strings; empty input yields the columns with no
            // rows.
            responseDataTable.Columns.Add("VariableId");
            responseDataTable.Columns.Add("VariableName");
            foreach(var item in categoryData)
            {
                responseDataTable.Rows.Add(item.VariableId, item.VariableName);
            }

            return responseDataTable;
        }
    }
}
