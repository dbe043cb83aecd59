/*
 * Builds a three-by-four monitoring summary grid for one project. Execute first has GetReportQuery
 * load the "MonitoringReport" SQL resource and fill its placeholders with a respondent filter and
 * an optional question range. It then runs that SQL on the project database and copies the counts
 * and percentages from the first returned row into the grid. SetStyle then formats the already
 * populated cells, and the base class's AddInformationToGrid adds report information before the
 * grid is returned as a single-item list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;

using Torrira.Common.DataAccessLayer;
using Torrira.Reporting;
using Torrira.Reporting.ReportRenderer;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest;
using Torrira.Parser;
using Torrira.Data.ReportGenerator.FilterLib;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;

namespace Torrira.Reporting.Monitoring
{
    /// <summary>
    /// Represents the report object which executes the monitoring query and returns the report response.
    /// </summary>
    [Serializable]
    public class MonitoringReport : GenericReport
    {
        /// <summary>
        /// Resource key used by GetReportQuery to fetch the SQL template that holds the
        /// #RESPONDENTFILTER#, #STARTQ# and #ENDQ# placeholders.
        /// </summary>
        private const string MONITORINGREPORT_SQL = "MonitoringReport";
        private const string
            COMPLETECOUNT_FIELD = "completedcount",
            MONITOREDCOUNT_FIELD = "monitoredcount",
            COMPLETELYMONITOREDCOUNT_FIELD = "completlymonitoredcount";

        private const string
            MONITOREDINPERCENT_FIELD = "monitoredpercent",
            COMPLETENPERCENT_FIELD = "completepercent";

        /// <summary>
        /// Completed interviews are the base of the frequency column, so their percentage is
        /// written as this fixed text rather than read from the query.
        /// </summary>
        private const string
            FREQUENCY_COMPLETEDINTERVIEWS = "100.00";

        private const string
        STARTENDERRORMSG = "End Question must be greater than Start Question.";

        /// <summary>
        /// Defaults to US English; the constructor swaps it for Canadian French when the report
        /// language is French.
        /// </summary>
        private CultureInfo reportCulture = new CultureInfo("en-US");


        /// <summary>
        /// Initializes a new instance of the MonitoringReport class.
        /// </summary>
        /// <param name="_config">Configuration that stores the monitoring settings.</param>
        public MonitoringReport(Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // The comparison ignores case, so "FR" and "Fr" also select fr-CA; any other language
            // keeps en-US.
            if (_language.ToLower() == "fr")
            {
                reportCulture = new CultureInfo("fr-CA");
            }    
        }


        /// <summary>
        /// Executes the report query and returns the report results.
        /// </summary>
        /// <returns>List of report grids.</returns>
        public List<ReportGrid> Execute()
        {
            // Uses project index 0, which is the value stored on the returned grid.
            return Execute(0);
        }


        /// <summary>
        /// Executes the report query and returns the report results.
        /// </summary>
        /// <param name="_projectIndex">The index of the project.</param>
        /// <returns>List of report grids.</returns>
        public List<ReportGrid> Execute(int _projectIndex)
        {
            string reportSql = null;
            try
            {
                // GetReportQuery can throw, for instance when the start question is after the end
                // question; the exception reaches the caller unchanged and no database connection
                // is opened.
                reportSql = GetReportQuery();
            }
            catch (Exception)
            {           
                throw;
            }

            // The connection is closed right after the query, so the rest of the method works only
            // on the in-memory DataSet.
            VxDbClient client = DbConnection.CreateProjectDbClient(projectId);
            DataSet resultDs = client.ExecuteQuery(reportSql);
            client.CloseConnection();

            // Three columns (labels, counts, percentages) by four rows (a heading row plus three
            // measures); Matrix is indexed [column, row].
            int matrixWidth = 3, matrixHeight = 4;
            ReportGrid reportGrid = new ReportGrid();
            reportGrid.ProjectIndex = _projectIndex;
            reportGrid.MatrixWidth = matrixWidth;
            reportGrid.MatrixHeight = matrixHeight;


            ReportGrid.GridElement[,] rececol = reportGrid.Matrix;

            // Setup up the empty grid
            for (int colIndex = 0; colIndex < reportGrid.MatrixWidth; colIndex++)
            {
                // Every cell gets a fresh element of size one with text content, so the later
                // writes and SetStyle can reach any cell without null checks.
                for (int rowIndex = 0; rowIndex < reportGrid.MatrixHeight; rowIndex++)
                {
                    rececol[colIndex, rowIndex] = new ReportGrid.GridElement();
                    rececol[colIndex, rowIndex].Width = 1;
                    rececol[colIndex, rowIndex].Height = 1;
                    rececol[colIndex, rowIndex].ContentType = ReportGrid.GridElement.DataType.Text;
                }
            }

            rececol[0, 0].Text = string.Empty;
            // Display the information reterieved from the database
            rececol[0, 1].Text = ReportResources.GetLabelFromResources(reportLanguage, "CompletedInterviews", "Completed Interviews");
            rececol[0, 2].Text = ReportResources.GetLabelFromResources(reportLanguage, "Monitored", "Monitored");
            rececol[0, 3].Text = ReportResources.GetLabelFromResources(reportLanguage, "CompletelyMonitored", "Completely Monitored");
            rececol[1, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "RespondentCount", "Respondent Count");
            rececol[2, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "FrequenciesPerCent", "Frequencies (%)");

            // When the query gives no DataSet, no table or no row, only the labels are filled and
            // the six value cells keep the state they were created with.
            if (resultDs != null)
            {
                if (resultDs.Tables.Count > 0)
                {
                    DataTable tbl = resultDs.Tables[0];
                    if (tbl.Rows.Count > 0)
                    {
                        // Only the first row is read; any further rows are ignored.
                        DataRow dr = tbl.Rows[0];

                        string CompleteCount = dr["completedcount"].ToString();
                        string MonitoredCount = dr["monitoredcount"].ToString();
                        string CompletelyMonitoredCount = dr["completlymonitoredcount"].ToString();
                        string MonitoredPercent = dr["monitoredpercent"].ToString();
                        string CompletePercent = dr["completepercent"].ToString();

                        rececol[1, 1].Text = CompleteCount;
                        rececol[1, 2].Text = MonitoredCount;
                        rececol[1, 3].Text = CompletelyMonitoredCount;
                        // Rows 2 and 3 of the percentage column take the query's text as returned,
                        // with no culture formatting applied here.
                        rececol[2, 1].Text = FREQUENCY_COMPLETEDINTERVIEWS;
                        rececol[2, 2].Text = MonitoredPercent;
                        rececol[2, 3].Text = CompletePercent;
                    }
                }
            }

            // Must run after the cells exist and are filled; it only changes styles and returns
            // the same grid.
            reportGrid = SetStyle(reportGrid);

            // Called only once the matrix is complete, so the added information sits alongside the
            // final cell contents.
            AddInformationToGrid(reportGrid);

            if (reportGrid != null)
            {
                reportGrid.IncludeTitleAndDesc = includeTitleAndDesc;
            }

            return new List<ReportGrid> { reportGrid };
        }


        /// <summary>
        /// Assigns specific display styles to cells inside the MonitoringReport.
        /// </summary>
        /// <param name="_reportGrid">ReportGrid containing the cells to which we want to apply new styling.</param>
        /// <returns>The updated ReportGrid object.</returns>
        private ReportGrid SetStyle(ReportGrid _reportGrid)
        {
            // Row 0, the heading row, gets a border and left alignment across all three columns,
            // including the empty corner cell.
            for (int rececol = 0; rececol < _reportGrid.MatrixWidth; rececol++)
            {
                _reportGrid.Matrix[rececol, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.BorderOnMe);
                _reportGrid.Matrix[rececol, 0].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[rececol, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;
            }

            // Column 0 from row 1 down holds the measure labels, shown in bold.
            for (int rece = 1; rece < _reportGrid.MatrixHeight; rece++)
            {
                _reportGrid.Matrix[0, rece].ElementTypes.Add(ReportGrid.GridElement.ElementType.Bold);
                _reportGrid.Matrix[0, rece].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[0, rece].Alignment = ReportGrid.GridElement.TextAlignment.Left;
            }

            // Column 1 is tagged as integer (counts) and column 2 as decimal (percentages), both
            // centered; the cell text itself is left unchanged.
            for (int rece = 1; rece < _reportGrid.MatrixHeight; rece++)
            {
                _reportGrid.Matrix[1, rece].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                _reportGrid.Matrix[1, rece].ContentType = ReportGrid.GridElement.DataType.Integer;
                _reportGrid.Matrix[1, rece].Alignment = ReportGrid.GridElement.TextAlignment.Center;

                _reportGrid.Matrix[2, rece].ElementTypes.Add(ReportGrid.GridElement.ElementType.Wrap);
                _reportGrid.Matrix[2, rece].ContentType = ReportGrid.GridElement.DataType.Decimal;
                _reportGrid.Matrix[2, rece].Alignment = ReportGrid.GridElement.TextAlignment.Center;
            }
            return _reportGrid;
        }

        /// <summary>
        /// Builds the monitoring report SQL.
        /// </summary>
        /// <returns>SQL as a string.</returns>
        private string GetReportQuery()
        {
            // Cleared first so a definition left over from an earlier call is not reused and the
            // case-filter fallback can apply.
            filterDefinition = null;
            //Get the report sql.
            string reportSql = ReportResources.GetResource("Torrira.Reporting.ReportsSql", MONITORINGREPORT_SQL);

            //Get Filter from Project Properties
            string filter = GetProjectFilter();
            ParsingResult pr = null;

            // A non-blank project filter (XML) takes precedence; only when none is set does
            // BuildCaseFilter supply the definition.
            if (filter != null && filter.Trim().Length > 0)
            {
                this.filterDefinition = new FilterDefinition();
                this.filterDefinition.SetFilterDefinitionFromXML(filter);
            }

            //otherwise, from CaseFilter.
            if (this.filterDefinition == null)
            {
                this.filterDefinition = BuildCaseFilter();
            }

            if (this.filterDefinition != null)
            {
                // The user's time zone is stored on the definition before its equation is parsed.
                EquationParser parser = GetNewParser();
                filterDefinition.UserTimeZone = timeZoneId;
                pr = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string respFilter;

            //Generate filter
            if (this.filterDefinition != null && pr != null)
            {
                filterDefinition.UserTimeZone = timeZoneId;
                respFilter = GetFilterGenerator().buildRespondentsQuery("", pr, this.filterDefinition, false);
            }
            else
            {
                // Without a parsed filter every respondent is included.
                respFilter = "select * from respondent";
            }

            // Every occurrence of the placeholder is replaced by the respondent subquery, whether
            // it came from the filter or the fallback.
            reportSql = reportSql.Replace("#RESPONDENTFILTER#", respFilter);

            int startQ = config.MonitoringRptSettings.monitoringStartQuestion;
            int endQ = config.MonitoringRptSettings.monitoringEndQuestion;

            // -1 means a bound is unset, so the order check runs only when both are set; e.g.
            // start 10 and end 5 throws with the localized message, while start 10 and end -1
            // passes.
            if (startQ != -1 && endQ != -1 && startQ > endQ)
            {
                throw new Exception(ReportResources.GetLabelFromResources(reportLanguage, "StartEndErrorMsg", STARTENDERRORMSG));
            }

            // Bounds of 0 or below drop the condition; e.g. startQ 3 turns #STARTQ# into " and
            // hisstartquestion >=3".
            if (startQ > 0)
            {
                reportSql = reportSql.Replace("#STARTQ#", string.Format(" and hisstartquestion >={0}", startQ));
            }
            else
            {
                reportSql = reportSql.Replace("#STARTQ#", "");
            }

            // The end bound works the same way: endQ 8 becomes " and hisendquestion <=8".
            if (endQ > 0)
            {
                reportSql = reportSql.Replace("#ENDQ#", string.Format(" and hisendquestion <={0}", endQ));
            }
            else
            {
                reportSql = reportSql.Replace("#ENDQ#", "");
            }

            return reportSql;
        }
    }
}
