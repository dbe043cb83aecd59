/*
 * Serves a lookup page and the grid data behind it. Index checks the request, loads the data set
 * through LtModel, stores the question, language and code and label fields in session state,
 * rebuilds the current selection and returns a view model that carries the cache name for the data
 * set. PopulateLookup answers the grid's data requests. It reads the data set from the cache under
 * the name passed as tablecashname and turns the grid's search rules, or the special "selection"
 * search, into a DataView row filter. It then sorts the rows, cuts out one page and sends it back
 * as JSON. Its selection filter reads the session selection that Index rebuilds.
 */
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using LongTablesEx.Helpers;
using LongTablesEx.Models;
using Newtonsoft.Json;

using Torrira.Common.Logging;

namespace LongTablesEx.Controllers
{
    public class HomeController : Controller
    {

        /// <summary>
        /// Creates the view model. Process and execute the query. Feed the results in the view model.
        /// </summary>
        public ActionResult Index()
        {
            VxLogger.Instance.LogDebug("Index() called");

            try
            {
                // if the "Request" parameter exists then "{CommandText=" parameter is incorrect 
                if (string.IsNullOrEmpty(LtModel.GetValueRequest("{CommandText=")) && LtModel.GetParameterValue("Request").Length > 0)
                {
                    // The error text is looked up by the request's language, and
                    // LongTablesResources falls back to English when that language cannot be
                    // loaded.
                    throw new Exception(LongTablesResources.GetLabelFromResources(LtModel.GetParameterValue("language"), "BadCommandText"));
                }

                // The expiry check runs only when the request carries both a Request parameter and
                // a TimeStamp value, so requests without a timestamp are never expired.
                if (!string.IsNullOrEmpty(LtModel.GetValueRequest("{TimeStamp=")) && LtModel.GetParameterValue("Request").Length > 0 )
                {
                    var now = DateTime.UtcNow;
                    // Convert.ToDateTime parses with the current culture; an unparsable stamp
                    // throws here and reaches the catch at the end of the method.
                    var reqTime = Convert.ToDateTime(LtModel.GetValueRequest("{TimeStamp="));
                    var diffTime = now - reqTime.ToUniversalTime();
                    // Example: with the setting absent the limit is 60 minutes. A stamp 61 minutes
                    // old gives TotalMinutes 61 > 60 and throws RequestExpired, while exactly 60
                    // minutes still passes because the test is strictly greater.
                    var time = Convert.ToInt32(ConfigurationManager.AppSettings["encryptedRequestExpirationDelay"] ?? "60");
                    if (diffTime.TotalMinutes > time)
                        if (LtModel.GetParameterValue("Request").Length > 0)
                            throw new Exception(LongTablesResources.GetLabelFromResources(LtModel.GetParameterValue("language"), "RequestExpired"));
                }

                // Get Sort Expression

                string sortExpression = LtModel.GetParameterValue("OrderBy");
                // Only the exact value "1" replaces OrderBy with the label field. LabelField is
                // read from session state, which CreateSession further down has not yet written
                // for this request.
                if (LtModel.GetParameterValue("hideCodes") == "1")
                {
                    sortExpression = LongTablesSession.LabelField;
                }

                VxLogger.Instance.LogDebug("");
                VxLogger.Instance.LogDebug("Step 1");
                VxLogger.Instance.LogDebug("------------------------------");
                // Only whether a connection string was supplied is logged; its text is masked.
                VxLogger.Instance.LogDebug("ConnectionString : " + (string.IsNullOrEmpty(LtModel.GetValueRequest("{ConnectionString=")) ? "" : "********"));
                VxLogger.Instance.LogDebug("");
                VxLogger.Instance.LogDebug("Step 2");
                VxLogger.Instance.LogDebug("------------------------------");
                VxLogger.Instance.LogDebug("TableName        : " + LtModel.GetParameterValue("TableName"));
                VxLogger.Instance.LogDebug("CommandText      : " + LtModel.GetValueRequest("{CommandText="));
                VxLogger.Instance.LogDebug("Filter           : " + LtModel.GetParameterValue("filter"));
                // Get the content
                var ds = LtModel.GetDataSet(LtModel.GetParameterValue("ClearCache") == "1",
                                            LtModel.GetParameterValue("TableName"),
                                            sortExpression,
                                            LtModel.GetValueRequest("{ConnectionString="),
                                            LtModel.GetValueRequest("{CommandText="),
                                            LtModel.GetParameterValue("filter"));
                // Detailed debug info
                VxLogger.Instance.LogDebug("");
                VxLogger.Instance.LogDebug("Step 3");
                VxLogger.Instance.LogDebug("------------------------------");
                foreach (DataTable dataTable in ds.Tables)
                {
                    VxLogger.Instance.LogDebug("Table Name: " + dataTable.TableName + "  Row Count: " + dataTable.Rows.Count.ToString());
                }
                // Get other parameters values
                LongTablesSession.CreateSession(
                        LtModel.GetParameterValue("question"),
                        LtModel.GetParameterValue("language"),
                        (!string.IsNullOrEmpty(LtModel.GetValueRequest("{ConnectionString=")) ? ((ds.Tables[0].Columns.Count > 0) ? ds.Tables[0].Columns[0].ColumnName : "") :  LtModel.GetParameterValue("codefield")),
                        LtModel.GetParameterValue("labelfield"));
                // Clear list of selected items
                LongTablesSession.CurrentSelection.Clear();

                // Process list of "selections" if any
                if (LtModel.GetParameterValue("selections").Length > 0)
                {
                    // The selection list is comma separated and each entry is trimmed and
                    // upper-cased, so "a, b" becomes "A" and "B". StringCollection keeps
                    // duplicates, and an empty entry such as the one between ",," is added as an
                    // empty string.
                    foreach (string selectionItem in LtModel.GetParameterValue("selections").Split(','))
                    {
                        LongTablesSession.CurrentSelection.Add(selectionItem.Trim().ToUpper());
                    }
                }

                // Prepared View model : send it to the HTML
                var viewModel = new ViewModel
                {
                    MaxAnswer = Convert.ToInt32(this.Request.QueryString["maxAnswer"] ?? "1"),
                    CodeField = LongTablesSession.CustomCodeField.ToUpper(),
                    DefaultCodeSearchField = LongTablesSession.DefaultCodeSearchField,
                    SelectionCount = LongTablesSession.CurrentSelection.Count.ToString(CultureInfo.InvariantCulture),
                    SessionCashName = LtModel.GetSessionCashName()
                };

                VxLogger.Instance.LogDebug("");
                VxLogger.Instance.LogDebug("Step 4");
                VxLogger.Instance.LogDebug("------------------------------");
                VxLogger.Instance.LogDebug("Create and return new ViewModel");

                return View(viewModel);
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so the caller still sees the failure.
                VxLogger.Instance.LogError(ex);
                throw ex;
            }
        }

        // Used to fetch data for jqgrid requests
        public ActionResult PopulateLookup(string sidx, string sord, int page, int rows, string _search, string searchField, string searchString, string tablecashname, string searchOper, string filters)
        {
            // Both search branches below append into this one builder, and its text becomes the
            // DataView row filter; an empty builder keeps every row.
            StringBuilder filter = new StringBuilder();
            try
            {
                VxLogger.Instance.LogDebug(string.Format("Inside populate lookup searchField = {0},searchString = {1},tablecashname = {2},filters = {3}", searchField, searchString, tablecashname, filters));
                VxLogger.Instance.LogDebug(string.Format("SessionCashName = {0}", tablecashname));
                VxLogger.Instance.LogDebug(string.Format("DataSet = {0}", (LtModel.GetFromCache(tablecashname) == null) ? "NULL" : "Not NULL"));
                // If nothing is cached under tablecashname, this dereference throws, and the catch
                // logs the error and rethrows it.
                VxLogger.Instance.LogDebug(string.Format("Tables = {0}", LtModel.GetFromCache(tablecashname).Tables.Count));
                VxLogger.Instance.LogDebug(string.Format("Table Columns = {0}", LtModel.GetFromCache(tablecashname).Tables[0].Columns.Count));
                foreach (DataColumn col in LtModel.GetFromCache(tablecashname).Tables[0].Columns)
                {
                    VxLogger.Instance.LogDebug(string.Format("Table Column name = {0}", col.ColumnName));
                }
                VxLogger.Instance.LogDebug(string.Format("Table Column[0] Name = {0}", LtModel.GetFromCache(tablecashname).Tables[0].Columns[0].ColumnName));
                VxLogger.Instance.LogDebug(string.Format("sord = {0}", string.IsNullOrEmpty(sord) ? "Empty" : sord));

                // Example: with sidx empty, sord null and a first column named "CODE ", the result
                // is "CODE asc"; with sidx "LABEL" and sord "desc", it is "LABEL desc".
                var strSortExpression = string.Format("{0} {1}", !string.IsNullOrEmpty(sidx)?sidx:LtModel.GetFromCache(tablecashname).Tables[0].Columns[0].ColumnName.Trim(), sord ?? "asc");
                VxLogger.Instance.LogDebug(string.Format("Inside populate lookup SortOrder:{0}", strSortExpression));
                VxLogger.Instance.LogDebug(string.Format("Inside populate lookup _search:{0}", _search));

                // Use filters
                VxLogger.Instance.LogDebug(string.Format("Trace 1"));
                // Convert.ToBoolean accepts "true" or "false" in any case and maps null to false;
                // any other text throws FormatException.
                if (Convert.ToBoolean(_search) && !string.IsNullOrEmpty(filters))
                {
                    VxLogger.Instance.LogDebug(string.Format("Trace 1-1"));
                    var myser = JsonConvert.DeserializeObject<Filters>(filters);

                    VxLogger.Instance.LogDebug(string.Format("Trace 1-2"));
                    var count = 1;
                    // Any group operator other than "and", in any case, joins the rules with OR.
                    string separator = myser.groupOp.ToLower() == "and" ? " AND " : " OR ";
                    foreach (var item in myser.rules)
                    {
                        VxLogger.Instance.LogDebug(string.Format("Trace 1-2-{0}", count++));
                        // The rule's field name is trimmed and looked up among the cached table's
                        // columns, so the column's type can decide how the condition is written.
                        // DataColumnCollection returns null for an unknown name, and reading
                        // DataType on it then throws.
                        string condition = FiltersHelper.GetCondition(item, LtModel.GetFromCache(tablecashname).Tables[0].Columns[item.field.Trim()].DataType);
                        // A rule whose data is only "%" yields an empty condition and is skipped,
                        // so it adds no separator.
                        if (condition.Length > 0)
                        {
                            filter.Append(condition);
                            filter.Append(separator);
                        }
                    }
                    // The last separator is stripped: "A AND B AND " becomes "A AND B".
                    if (filter.Length > 0)
                        filter.Remove(filter.Length - separator.Length, separator.Length);
                    VxLogger.Instance.LogDebug(string.Format("rule builder = {0}", filter.ToString()));
               
                }
                
                VxLogger.Instance.LogDebug(string.Format("Trace 2"));
                if (!string.IsNullOrEmpty(searchString))
                {
                    // The search text "selection", in any case, limits the rows to the codes
                    // chosen in the current session.
                    if (searchString.ToLower() == "selection")
                    {
                        string selectionList = "";
                        foreach (string s in LongTablesSession.CurrentSelection)
                        {
                            // Each code is quoted and any quote inside it is doubled, so O'Neil
                            // becomes 'O''Neil',.
                            selectionList += string.Format("'{0}',", s.Replace("'", "''"));
                        }
                        // With nothing selected, the always-false "1 = 0" filter makes the grid
                        // show no rows.
                        if (selectionList.Length == 0)
                            filter.Append("1 = 0");
                        else
                        {
                            selectionList = selectionList.Remove(selectionList.Length - 1, 1);
                            // The trailing comma is dropped and the first column is matched, for
                            // example CODE IN ('A','B').
                            filter.Append(string.Format("{0} IN ({1})", LtModel.GetFromCache(tablecashname).Tables[0].Columns[0], selectionList));
                        }
                    }
                }

                VxLogger.Instance.LogDebug(string.Format("Trace 3"));
                // The view applies the row filter and the sort together over current rows only; a
                // bad column name in either one throws here.
                var
                tempView = new DataView(LtModel.GetFromCache(tablecashname).Tables[0], filter.ToString(), strSortExpression, DataViewRowState.CurrentRows)
                ;
                // ToTable copies the filtered and sorted rows, so paging below works on that
                // order.
                var tempTable = tempView.ToTable();
                VxLogger.Instance.LogDebug(string.Format("Trace 3.1"));
                VxLogger.Instance.LogDebug("Rows count" + tempTable.Rows.Count.ToString());
                VxLogger.Instance.LogDebug(string.Format("Trace 3.1"));
                
                // Example: page 3 with 10 rows skips 20 rows and takes rows 21 to 30. The total
                // passed on is the full filtered count, so 25 records give 3 pages. An empty table
                // is passed as it is because CopyToDataTable throws on an empty sequence.
                var data = LongTablesSession.JsonForJqgrid(
                    (tempTable.Rows.Count > 0) ? tempTable.AsEnumerable().Skip((page - 1) * rows).Take(rows).CopyToDataTable() : tempTable,
                    rows,
                    tempTable.Rows.Count,
                    page);
                VxLogger.Instance.LogDebug(string.Format("Trace 3.3"));
                VxLogger.Instance.LogDebug(data);
                VxLogger.Instance.LogDebug(string.Format("Trace 4"));
          
                // The JSON is built by hand and returned as raw content instead of going through a
                // JsonResult.
                return Content(data, "application/json");
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

    }
}
