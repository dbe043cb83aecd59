/*
 * Produces a one-sheet pause-time report of call history rows whose pause reaches a configured
 * minimum, across all requested projects. GetReportQuery first fills the interviewer, date and
 * time filter fields and returns a SQL template with project placeholders. Execute repeats that
 * template per project, joins the copies with UNION ALL, and prepends UTC date-bound declarations
 * driven by the same date fields. It then runs the query against the system database. The rows go
 * into an 8-column grid whose first row holds translated headers, and durations are formatted as
 * hours, minutes and seconds.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Syncfusion.XlsIO;
using Torrira.Data.Reporting;
using Torrira.Common.DataAccessLayer;
using Torrira.Reporting.ReportRenderer;
using Torrira.Data;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Reporting.GenericReportRequest.xml;
using System.Web;

namespace Torrira.Reporting.PauseTime
{
    /// <summary>
    /// Builds the pause-time report grid from the history and respondent tables of each project in
    /// the request.
    /// </summary>
    [Serializable()]
    public class PauseTimeReport : GenericReport
    {
        /// <summary>
        /// Comma-separated list of quoted interviewer ids for an SQL IN list, rebuilt by
        /// GetInterviewerFilter. Empty means no interviewer condition.
        /// </summary>
        string interviewerFilter = string.Empty;

        string fromDateFilter = string.Empty;
        string toDateFilter = string.Empty;
        /// <summary>
        /// HH:mm strings taken from the request's time filter and compared as text against the
        /// local call time.
        /// </summary>
        string fromTimeFilter = string.Empty;
        string toTimeFilter = string.Empty;
        /// <summary>
        /// Fixed culture for parsing and formatting the date filter strings, whatever the report
        /// language.
        /// </summary>
        System.Globalization.CultureInfo enCulture = new System.Globalization.CultureInfo("en-CA");
        public PauseTimeReport(Torrira.Reporting.GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // For language "fr" in any letter case, c is set to the fr-CA culture; other languages
            // leave c as the base constructor left it.
            if (_language.ToLower() == "fr")
            {
                c = new System.Globalization.CultureInfo("fr-CA");
            }
        }

        /// <summary>
        /// Returns a single grid with one header row and one row per matching call, styled and
        /// carrying the report information and title flag.
        /// </summary>
        public List<ReportGrid> Execute()
        {
            string reportQuery = null;

            try
            {
                // Building the query also fills the date fields that the declarations below read,
                // so this step must come first.
                reportQuery = GetReportQuery();
            }
            catch (Exception)
            {
                throw;
            }

            // Run reportBuilder query
            string query = null;
            string sourceQuery = null;
            int counter = 0;

            // The template is copied once per requested project, with that project's full database
            // name and id substituted.
            foreach (Torrira.Reporting.GenericReportRequest.xml.Project p in this.config.Projects.ProjectCollection)
            {
                string projectDbName = DbConnection.GetProjectFullDbName(p.id);
                counter++;
                if (counter > 1) query += "Union All ";
                sourceQuery = reportQuery.Replace("#ProjectDbName#", projectDbName);
                sourceQuery = sourceQuery.Replace("#ProjectId#", p.id.ToString());
                query += sourceQuery;
            }

            // Orders the combined rows by interviewer name and then by call date, the first and
            // fifth select columns.
            query += " order by 1,5 ";


            // Date formatting:
            DateTime fromDateSql = new DateTime();
            DateTime toDateSql = new DateTime();
            // The declarations are prepended so that @FromDate and @ToDate are converted to UTC by
            // VX_fn_ToUTC for the report time zone before every unioned select uses them.
            string utcConversion = "";

            if (!string.IsNullOrEmpty(fromDateFilter))
            {
                // The "s" pattern needs the date part as yyyy-MM-dd, which is why GetDateFilter
                // turns slashes into dashes.
                fromDateSql = DateTime.ParseExact(fromDateFilter + "T00:00:00", "s", enCulture); // "s" = "2008-01-25T00:00:00".
                utcConversion += "Declare @FromDate datetime; ";
                utcConversion += String.Format("SET @FromDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}); ", fromDateSql.ToString("s"), this.timeZoneId);
            }

            if (!string.IsNullOrEmpty(toDateFilter))
            {
                // One day is added so that "< @ToDate" includes the whole end day: the end date
                // parses to its midnight, and the bound moves to the next midnight.
                toDateSql = DateTime.ParseExact(toDateFilter + "T00:00:00", "s", enCulture).AddDays(1); // "s" = "2008-01-25T00:00:00".
                utcConversion += "Declare @ToDate datetime; ";
                utcConversion += String.Format("SET @ToDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}); ", toDateSql.ToString("s"), this.timeZoneId);
            }

            // The query runs on the system database client; project tables are reached through the
            // full database names put into the template.
            VxDbClient vxDbClient = DbConnection.CreateTorriraSystemDbClient() as VxDbClient;
            DataSet ds = vxDbClient.ExecuteQuery(utcConversion + query) as DataSet;
            vxDbClient.CloseConnection();

            // Row and Col Size
            int colSize = 8;
            // One header row plus one row per result. The grid is indexed [column, row].
            int rowSize = ds.Tables[0].Rows.Count + 1;

            ReportGrid newReportGrid = new ReportGrid();
            newReportGrid.ProjectIndex = 0;
            newReportGrid.MatrixWidth = colSize;
            newReportGrid.MatrixHeight = rowSize;
            ReportGrid.GridElement[,] newMatrix = newReportGrid.Matrix;
            // Every cell starts as a 1x1 text cell before headers and values are written.
            for (int col = 0; col < newReportGrid.MatrixWidth; col++)
            {
                for (int row = 0; row < newReportGrid.MatrixHeight; row++)
                {
                    newMatrix[col, row] = new ReportGrid.GridElement();
                    newMatrix[col, row].Width = 1;
                    newMatrix[col, row].Height = 1;
                    newMatrix[col, row].ContentType = ReportGrid.GridElement.DataType.Text;
                }
            }
            // Header
            newMatrix[0, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_Interviewer", "PauseTime_Interviewer");
            newMatrix[1, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_Project", "PauseTime_Project");
            newMatrix[2, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_CaseId", "PauseTime_CaseId");
            newMatrix[3, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_PhoneNumber", "PauseTime_PhoneNumber");
            newMatrix[4, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_DateTime", "PauseTime_DateTime");
            newMatrix[5, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_Duration", "PauseTime_Duration");
            newMatrix[6, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_Result", "PauseTime_Result");
            newMatrix[7, 0].Text = ReportResources.GetLabelFromResources(reportLanguage, "PauseTime_Pause", "PauseTime_Pause");

            // Content
            counter = 0;
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    counter++;
                    newMatrix[0, counter].Text = dr["InterviewerName"].ToString();
                    newMatrix[1, counter].Text = dr["ProjectName"].ToString();
                    newMatrix[2, counter].Text = dr["CaseId"].ToString();
                    newMatrix[3, counter].Text = dr["PhoneNumber"].ToString();
                    newMatrix[4, counter].Text = dr["CallDate"].ToString();
                    // Duration and pause are integer seconds, shown through TimeToString. The cast
                    // needs these columns to come back as int.
                    newMatrix[5, counter].Text = TimeToString((int)dr["Duration"]);
                    newMatrix[6, counter].Text = dr["ResultCode"].ToString();
                    newMatrix[7, counter].Text = TimeToString((int)dr["PauseTime"]);
                }
            }

            // SetStyle returns the grid it was given; AddInformationToGrid then works on that grid
            // before the title flag is set.
            newReportGrid = this.SetStyle(newReportGrid);
            this.AddInformationToGrid(newReportGrid);
            if (newReportGrid != null)
            {
                newReportGrid.IncludeTitleAndDesc = this.includeTitleAndDesc;
            }
            return new List<Torrira.Reporting.ReportRenderer.ReportGrid>(
                    new Torrira.Reporting.ReportRenderer.ReportGrid[] { newReportGrid });
        }


        /// <summary>
        /// Marks row 0 of every column as a centered header, then marks every data cell as a
        /// centered group header. Only column 4, the call date, is typed as Date.
        /// </summary>
        private ReportGrid SetStyle(ReportGrid _reportGrid)
        {
            for (int row = 0; row < _reportGrid.MatrixWidth; row++)
            {
                _reportGrid.Matrix[row, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);
                _reportGrid.Matrix[row, 0].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[row, 0].Alignment = ReportGrid.GridElement.TextAlignment.Center;
            }

            for (int col = 1; col < _reportGrid.MatrixHeight; col++)
            {
                _reportGrid.Matrix[0, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[0, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[0, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[1, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[1, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[1, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[2, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[2, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[2, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[3, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[3, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[3, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[4, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[4, col].ContentType = ReportGrid.GridElement.DataType.Date;
                _reportGrid.Matrix[4, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[5, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[5, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[5, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[6, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[6, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[6, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
                _reportGrid.Matrix[7, col].ElementTypes.Add(ReportGrid.GridElement.ElementType.GroupHeader);
                _reportGrid.Matrix[7, col].ContentType = ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[7, col].Alignment = ReportGrid.GridElement.TextAlignment.Center;
            }
            return _reportGrid;
        }


        /// <summary>
        /// Returns the per-project SQL template with #ProjectDbName# and #ProjectId# placeholders.
        /// Execute substitutes them and supplies the date variables.
        /// </summary>
        private string GetReportQuery()
        {
            // These calls refresh the filter fields that both the conditions below and Execute
            // depend on.
            this.GetInterviewerFilter();
            this.GetDateFilter();
            this.GetTimeFilter();

            string query = "";

            // Interviewers missing from tblobjects show as their raw id in parentheses followed by
            // the translated unknown-agent label. Non-numeric ids are matched against -1 so the
            // left join finds nothing. CallDate is converted from UTC to the report time zone and
            // written in style 121, cut to 16 characters for the date, hours and minutes.
            query += "Select isnull(IntName.[name],'(' + His.HisInterviewer + ') " + Torrira.Data.Reporting.Manager.Translate("UnknownAgent") + "')  as InterviewerName, " +
                "\t\tProjName.[name] as ProjectName, " +
                "\t\tRes.ResRespondent as CaseId, " +
                "\t\tRes.ResPhone as PhoneNumber, " +
                "\t\tconvert(nvarchar(16), dbo.VX_fn_FromUTC(His.HisCallDate," + timeZoneId.ToString() + "),121) as CallDate, " +
                "\t\tHis.HisCallDuration as Duration, " +
                "\t\tHis.HisResult as ResultCode, " +
                "\t\tHis.HisPause as PauseTime " +
                "\t\tfrom #ProjectDbName#.dbo.historic His " +
                "\t\tjoin #ProjectDbName#.dbo.respondent Res" +
                "\t\ton  Res.ResRespondent = His.HisRespondent " +
                "\t\tleft join tblobjects IntName    on  IntName.k_id = case when isnumeric(His.HisInterviewer) <> 0 then His.HisInterviewer else -1 end " +
                "\t\tjoin tblobjects Proj" +
                "\t\ton  Proj.k_id = #ProjectId# " +
                "\t\tjoin tblobjects ProjName" +
                "\ton  ProjName.k_id = Proj.parentid ";
            // Only calls whose pause is at least the layout's minimum seconds are kept.
            query +=
"     Where His.HisPause >= " + this.config.Layout.minimumSecondsPause.ToString() + " ";

            if (interviewerFilter != "")
            {
                query += " and His.HisInterviewer in (" + interviewerFilter + ") ";
            }

            if (!string.IsNullOrEmpty(fromDateFilter))
            {
                query += " and His.HisCallDate >= @FromDate ";
            }

            if (!string.IsNullOrEmpty(toDateFilter))
            {
                query += " and His.HisCallDate < @ToDate ";
            }

            // Time bounds compare characters 12 to 16 of the local time in style 121, the HH:mm
            // part, as text, which sorts like the time itself. An empty or 00:00 end time means no
            // upper bound. A start time later than the end time matches no call.
            if (fromTimeFilter != "")
            {
                if (toTimeFilter != "" && toTimeFilter != "00:00")
                {
                    query += " and substring(convert(nvarchar(25),dbo.VX_fn_FromUTC(His.HisCallDate," + timeZoneId.ToString() + "),121),12,5) >= '" + EscapeSqlString(fromTimeFilter) + "' and substring(convert(nvarchar(25),dbo.VX_fn_FromUTC(His.HisCallDate," + timeZoneId.ToString() + "),121),12,5) < '" + EscapeSqlString(toTimeFilter) + "' ";
                }
                else
                {
                    query += " and substring(convert(nvarchar(25),dbo.VX_fn_FromUTC(His.HisCallDate," + timeZoneId.ToString() + "),121),12,5) >= '" + EscapeSqlString(fromTimeFilter) + "' ";
                }
            }
            else if (toTimeFilter != "" && toTimeFilter != "00:00")
            {
                query += " and substring(convert(nvarchar(25),dbo.VX_fn_FromUTC(His.HisCallDate," + timeZoneId.ToString() + "),121),12,5) < '" + EscapeSqlString(toTimeFilter) + "' ";
            }
            return query;
        }

        /// <summary>
        /// Rebuilds interviewerFilter from the numeric and alphanumeric interviewer lists, skipping
        /// invalid entries and repeated ids within each list.
        /// </summary>
        private void GetInterviewerFilter()
        {
            this.interviewerFilter = string.Empty;            

            Hashtable dupsInterviewers = new Hashtable();
            foreach (Torrira.Reporting.GenericReportRequest.xml.Interviewer interviewer in this.config.InterviewersFilter)
            {
                if (!dupsInterviewers.ContainsKey(interviewer.id) && interviewer.valid == true)
                {
                    if (this.interviewerFilter.Length != 0)
                    {
                        this.interviewerFilter += ",";
                    }
                    // Ids -1, -2 and -3 are written as fixed quoted literals instead of their
                    // numbers; -3 becomes an empty string literal.
                    if (interviewer.id == -1)
                    {
                        this.interviewerFilter += "'PD*'";
                    }
                    else if (interviewer.id == -2)
                    {
                        this.interviewerFilter += "'***'";
                    }
                    else if (interviewer.id == -3)
                    {
                        this.interviewerFilter += "''";
                    }
                    else
                    {
                        this.interviewerFilter += "'" + interviewer.id + "'";
                    }

                    dupsInterviewers.Add(interviewer.id, interviewer.id);
                }
            }
            // Clearing the table makes the duplicate check apply per list, so an id present in
            // both lists appears twice, which an IN list accepts.
            dupsInterviewers.Clear();
            foreach (Torrira.Reporting.GenericReportRequest.xml.InterviewerAlphanumeric interviewer in this.config.InterviewersAlphanumericFilter)
            {
                if (!dupsInterviewers.ContainsKey(interviewer.id) && interviewer.valid == true)
                {
                    if (this.interviewerFilter.Length != 0)
                    {
                        this.interviewerFilter += ",";
                    }
                    this.interviewerFilter += "'" + EscapeSqlString(interviewer.id) + "'";
                    dupsInterviewers.Add(interviewer.id, interviewer.id);
                }
            }
        }

        /// <summary>
        /// Sets the from and to dates by option. An option not listed leaves both fields as they
        /// were, which starts as empty, meaning no bound.
        /// </summary>
        private void GetDateFilter()
        {
            //Apply DateFilter
            switch (config.DateFilter.filterOption)
            {
                case "Dates":
                    {
                        fromDateFilter = config.DateFilter.startDate;
                        if (fromDateFilter == null || fromDateFilter.Trim().Length == 0) fromDateFilter = string.Empty;
                        fromDateFilter = fromDateFilter.Replace("/", "-");
                        toDateFilter = config.DateFilter.endDate;

                        if (toDateFilter == null || toDateFilter.Trim().Length == 0) toDateFilter = string.Empty;
                        toDateFilter = toDateFilter.Replace("/", "-");
                        break;
                    }
                case "Current Day":
                    {
                        fromDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                        toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                        break;
                    }
                case "Current Week":
                    {
                        // Current Week is the last seven days including today, not a calendar
                        // week. DateTime.Today is the server's local date.
                        fromDateFilter = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd", enCulture);
                        toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                        break;
                    }
                case "Current Month":
                    {
                        // Runs from the first of the current month through today.
                        fromDateFilter = DateTime.Today.ToString("yyyy-MM-", enCulture) + "01";
                        toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                        break;
                    }
                case "All":
                    {
                        fromDateFilter = string.Empty;
                        toDateFilter = string.Empty;
                        break;
                    }
            }
        }

        /// <summary>
        /// A missing or blank start time becomes empty. A missing, blank or 00:00 end time also
        /// becomes empty, meaning no upper bound.
        /// </summary>
        private void GetTimeFilter()
        {
            //Apply TimeFilter
                fromTimeFilter = config.TimeFilter.startTime;
                if (fromTimeFilter == null || fromTimeFilter.Trim().Length == 0) fromTimeFilter = string.Empty;
                toTimeFilter = config.TimeFilter.endTime;

                if (toTimeFilter == null || toTimeFilter.Trim().Length == 0 || toTimeFilter == "00:00") toTimeFilter = string.Empty;
        }

        /// <summary>
        /// Formats seconds as hh:mm:ss, folding whole days into the hour count. Example: 3725 gives
        /// "01:02:05".
        /// </summary>
        private string TimeToString(int _nbSeconds)
        {
            TimeSpan ts = new TimeSpan(0, 0, _nbSeconds);
            string str = ts.ToString();

            // With days, TimeSpan prints "d.hh:mm:ss", and the part before the first colon is
            // replaced by total hours. Example: 90000 seconds prints "1.01:00:00", and "1.01"
            // becomes "25", giving "25:00:00".
            if (ts.Days > 0)
            {
                string hours = str.Substring(0, str.IndexOf(':'));
                int totalHours = (int)ts.TotalHours;

                str = str.Replace(hours, totalHours.ToString());
            }

            return str;
        }

        /// <summary>
        /// Converts the value to text and doubles single quotes for use inside a quoted SQL
        /// literal. Null becomes an empty string.
        /// </summary>
        private static string EscapeSqlString(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString().Replace("'", "''");
        }
    }
}
