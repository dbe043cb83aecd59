/*
 * Builds the inline script that creates the jqGrid on the lookup page. It reads request parameters
 * through LtModel and fetches the cached data set, then writes one column per column of that set's
 * first table, after a fixed selector column. The grid posts to the given url for its rows. When
 * the data set has no tables or the first table has no columns, a plain message is returned
 * instead of the script.
 */
using LongTablesEx.Models;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace LongTablesEx.Helpers
{
    public static class LongTablesHelper
    {
        /// <summary>
        /// Render jqgrid instance for the cached data set
        /// </summary>
        /// <returns>Script of jqgrid instance for the current request</returns>
        public static MvcHtmlString RenderJqGrid(this HtmlHelper _htmlHelper, string url, HttpContextBase context)
        {
            var pageSize = Convert.ToInt32(LtModel.GetParameterValue("PageSize"));
            // Any value other than "0", including an empty one, hides the code column here.
            var hideCodes = LtModel.GetParameterValue("hideCodes") != "0";
            var maxAnswer = Convert.ToInt32(LtModel.GetParameterValue("maxAnswer"));
            var urlToUse = url;
            var columnsWidth = LtModel.GetParameterValue("ColumnsWidth");
            var visible = true;
            StringBuilder script = new StringBuilder();
            string tableName = "";
            string commandText = "";
            // TableName is split by ParseTableName into a table name and command text only when
            // the request supplies neither a connection string nor command text.
            if (string.IsNullOrEmpty(LtModel.GetValueRequest("{ConnectionString=")) && string.IsNullOrEmpty(LtModel.GetValueRequest("{CommandText=")))
            {
                LtModel.ParseTableName(LtModel.GetParameterValue("TableName"), ref tableName, ref commandText);
            }
            // The cache lookup uses the connection string with quotes, spaces and parentheses
            // removed, so "Data Source=(local)" becomes "DataSource=local". OrderBy and filter are
            // passed only when the request has no command text. A null result becomes an empty
            // DataSet, which the table check below catches.
            var dt = LtModel.GetFromCache(((string.IsNullOrEmpty(LtModel.GetValueRequest("{ConnectionString=")) && string.IsNullOrEmpty(LtModel.GetValueRequest("{CommandText="))) ? LtModel.GetConnectionString(tableName) : LtModel.GetValueRequest("{ConnectionString=")).Replace("\"", "").Replace(" ", "").Replace(")", "").Replace("(", ""), string.IsNullOrEmpty(commandText) ? LtModel.GetValueRequest("{CommandText=") : commandText, (string.IsNullOrEmpty(LtModel.GetValueRequest("{CommandText=")) ? LtModel.GetParameterValue("OrderBy") : ""), (string.IsNullOrEmpty(LtModel.GetValueRequest("{CommandText=")) ? LtModel.GetParameterValue("filter") : ""), LtModel.GetValueRequest("{CommandText=")) ?? new DataSet();

            if (dt.Tables.Count == 0)
                return new MvcHtmlString("No Tables found in DataSet, please check the SQL query...");
            var currentTable = dt.Tables[0];
            if (dt.Tables[0].Columns.Count == 0)
                return new MvcHtmlString("No Columns found in DataTable, please check the SQL query...");

            // Widths line up with data columns by position: "120,,80" gives 120 to the first
            // column, none to the second and 80 to the third, and columns past the list get no
            // width.
            var widths = columnsWidth.Split(',');

            bool firstField = true;
            StringBuilder columns = new StringBuilder();
            script.Append("<script type=\"text/javascript\">");
            script.Append("$('#longTablesGrid').jqGrid({");

            script.Append("colNames: [");
            // The blank header pairs with the Select column that is put first in colModel, keeping
            // both arrays the same length and order.
            script.Append("' ',");

            columns.Append("colModel: [");
            if (maxAnswer > 1)
            {
                columns.Append("{");
                columns.Append(string.Format("name:'{0}',frozen:{1},search:{2},align:'{3}',editable: true, formatter: $.selectorFormatter,width:30", "Select", "true", "false", "center"));
                columns.Append("},");
            }
            else
            {
                columns.Append("{");
                columns.Append(string.Format("name:'{0}',frozen:{1},search:{2},align:'{3}',editable: true, formatter: $.selectorFormatter,width:30", "Select", "true", "false", "center"));
                columns.Append("},");
            }
            int index = 0;
            foreach (DataColumn col in currentTable.Columns)
            {
                script.Append(string.Format("'{0}',", col.ColumnName.Trim()));

                columns.Append("{");
                // Only the first data column is frozen, because firstField is cleared after the
                // first pass.
                columns.Append(string.Format("name:'{0}',frozen:{1},search:{2},align:'{3}'", col.ColumnName.Trim(), (firstField & visible).ToString().ToLower(), "true", "left"));

                var width = string.Empty;
                width = (index < widths.Length) ? (string.IsNullOrEmpty(widths[index]) ? "" : widths[index]) : "";


                index++;

                if (!string.IsNullOrEmpty(width))
                    columns.Append(string.Format(",width: {0}", width));

                if (hideCodes)
                {
                    // The hidden column is the one whose trimmed name equals
                    // LtModel.DefaultCodeField, ignoring case.
                    if (col.ColumnName.Trim().ToLower() == LtModel.DefaultCodeField.Trim().ToLower())
                    {
                        columns.Append(",hidden: true");
                    }
                }
                columns.Append("},");

                if (firstField & visible) firstField = false;
            }
            // Because at least one column exists, each array ends with a comma, and that comma is
            // removed before the array is closed.
            script.Remove(script.Length - 1, 1);
            script.Append("],");

            columns.Remove(columns.Length - 1, 1);
            columns.Append("],");

            script.Append(columns);

            script.Append(string.Format("url: '{0}',", urlToUse));


            script.Append("datatype: 'json',");
            script.Append("gridComplete: firegridComplete,");
            script.Append("beforeRequest: firebeforeRequest,");

            script.Append("mtype: 'POST',");
            script.Append("pager: '#longTablesGridPager',");
            // Only the npage name is set, so jqGrid still posts page, rows, sidx, sord and
            // _search, which match PopulateLookup's parameters.
            script.Append("prmNames: { npage: 'npage' },");
            script.Append(string.Format("rowNum: {0},", pageSize));
            script.Append("rownumbers: true,");
            script.Append("rownumWidth: 30,");



            script.Append("viewrecords: true,");
            script.Append("shrinkToFit: false,");
            script.Append("width: '100%',");
            script.Append("height: '100%'");

            // With stringResult set, the filter toolbar posts its rules as the filters JSON. The
            // fire* handlers named here must already be defined in the page's script.
            script.Append("}).jqGrid('navGrid', '#longTablesGridPager',{ refresh: false, add: false, edit: false, del: false, search: false, view: false},{ },{ },{ },{ },{ })"
                          + ".jqGrid('filterToolbar',{ stringResult: true,searchOnEnter: true, enableClear: true,beforeSearch: firebeforeSearch })"
                          + ".jqGrid('bindKeys', { onEnter: fireEnter,onSpace: fireSpace,onLeftKey: fireLeft,onRightKey: FireRight,scrolingRows: true});");

            script.Append("</script>");

            // MvcHtmlString keeps Razor from HTML-encoding the script.
            return new MvcHtmlString(script.ToString());
        }
    }
}
