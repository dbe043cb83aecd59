/*
 * Builds a tracking report for one project as a list of renderer grids, plus a dictionary of chart
 * series. Execute first resolves the project container. CreateSummaryGrid then gathers the
 * interviewer count and the dashboard totals, and settles the reporting window: dashboard dates,
 * then Historic call dates, then the configured filter. Only after that does it run the templated
 * SQL into rDataSet. The daily tracking, result code and top or bottom interviewer grids all read
 * fixed table indexes of that same DataSet, so they depend on the summary being built first in the
 * same Execute call. Each of those sections that has rows also stores a chart series in
 * graphDataGrids under its TrackingGraphType name, and GetDataGraphicGrids hands that dictionary
 * out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Torrira.Data.Reporting;

namespace Torrira.Reporting.CapiTracking
{
    /// <summary>
    /// Instances keep per-run state between the private steps: the date window, the totals, the
    /// loaded DataSet and the graph dictionary. The methods below read and write those fields
    /// instead of passing values to each other.
    /// </summary>
    [Serializable]
    public class CapiTrackingReport : GenericReport
    {

        #region Constants
        /// <summary>
        /// Key of the SQL template that LoadDataset fetches from the reports SQL resource set. The
        /// text it returns holds #...# placeholders that LoadDataset fills in before running it.
        /// </summary>
        private const string CAPITRACKINGREPORT_SQL = "CapiTrackingReport";
        #endregion

        #region Enums
        /// <summary>
        /// Names of the four chart-backed sections. Each member's ToString() plays three roles:
        /// translation key for the section title, text of the section's ImageGraph cell, and key in
        /// graphDataGrids.
        /// </summary>
        public enum TrackingGraphType
        {
            DailyTracking,
            Top5InterviewRC,
            Top5Interviewers,
            Bottom5Interviewers
        }

        /// <summary>
        /// Chooses how FormatValue renders a number: plain ToString, or the PERCENT_FORMAT pattern
        /// followed by a percent sign.
        /// </summary>
        private enum ValueFormat
        {
            Numeric,
            Percentage
        }
        #endregion

        #region private fields
        /// <summary>
        /// MinValue is the sentinel for no known start. In that case LoadDataset omits the lower
        /// bound and the summary shows the translated Unknown. The value may be overwritten in turn
        /// by the dashboard row, the Historic minimum and the configured filter.
        /// </summary>
        private DateTime startDate = DateTime.MinValue;
        /// <summary>
        /// MaxValue is the sentinel for no known end. The Historic query and the configured filters
        /// store midnight of the day after the last included day, and LoadDataset compares with
        /// &lt; endDate. That is why the summary prints endDate minus one day.
        /// </summary>
        private DateTime endDate = DateTime.MaxValue;
        /// <summary>
        /// Set by Execute from projectId before any grid is built. LoadDataset substitutes it for
        /// #ProjectContainerId# and uses it to look up the questionnaire id.
        /// </summary>
        private int projectContainerId;
        /// <summary>
        /// These three are copied from the Cases, Objective and Remaining columns of the first
        /// dashboard row. The SQL turns nulls into 0, and the summary shows the values unchanged.
        /// </summary>
        private int totalSample;
        private int completeObjective;
        private int remainingObjective;
        /// <summary>
        /// Read from table 4 of rDataSet. It feeds both the completion rate and the average per
        /// interviewer in the summary.
        /// </summary>
        private int completedInterviews;
        /// <summary>
        /// Row count of the first table returned for the project's interviewers. It is the divisor
        /// of the per-interviewer average, which is guarded against 0.
        /// </summary>
        private int totalNbInterviewers;
        /// <summary>
        /// Read from table 1 of rDataSet. It is the divisor of the completion rate, which falls
        /// back to 0 when this count is 0.
        /// </summary>
        private int receivedInterviews;
        /// <summary>
        /// Result of the templated query, read by fixed table index: 0 sync sessions, 1 received
        /// count, 2 cases on client, 3 undispatched appointments, 4 average time and completed
        /// count, 5 earlier completed count, 6 daily rows, 7 result codes, 8 others, 9 result-code
        /// total, 10 and 11 interviewer lists. Reordering the query's result sets would shift what
        /// each section reads.
        /// </summary>
        private DataSet rDataSet;
        /// <summary>
        /// Chart data keyed by TrackingGraphType name. Dictionary.Add throws on an existing key, so
        /// each section can store its chart once per instance. A section that produced the
        /// NoRecords placeholder stores nothing, so its key stays absent.
        /// </summary>
        private readonly Dictionary<String, Torrira.Reporting.ReportRenderer.ReportGraphGrid> graphDataGrids = new Dictionary<string, Torrira.Reporting.ReportRenderer.ReportGraphGrid>();
        /// <summary>
        /// Row span of each chart cell, which is placed at y = 1. With the title at y = 0, the
        /// chart covers y = 1..15, y = 16 is a spacer and table headers sit at y = 17. That is why
        /// the first data row is GRAPH_HEIGHT + 3.
        /// </summary>
        private const int GRAPH_HEIGHT = 15;
        /// <summary>
        /// Up to two decimals with no trailing zeros, before the percent sign is appended: 75 stays
        /// 75, 12.5 stays 12.5, and 66.6666 becomes 66.67.
        /// </summary>
        private const string PERCENT_FORMAT = "{0:0.##}";
        #endregion

        #region Constructors
        /// <summary>
        /// Every argument goes to the base report unchanged; the language also decides the culture
        /// below.
        /// </summary>
        public CapiTrackingReport(Torrira.Reporting.GenericReportRequest.xml.Report _config, string _language,
            int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId)
            : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // For "fr" in any casing, c is set to an fr-CA culture. For any other language this
            // constructor leaves c as it was after the base constructor.
            if (_language.ToLower() == "fr")
            {
                c = new CultureInfo("fr-CA");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Overload that tags every produced grid with project index 0.
        /// </summary>
        public System.Collections.Generic.List<Torrira.Reporting.ReportRenderer.ReportGrid> Execute()
        {
            return Execute(0);
        }

        /// <summary>
        /// Returns the grids in a fixed order: the summary first, then the enabled sections in
        /// layout order. The summary has to come first because building it is the step that loads
        /// the dates, the totals and the rDataSet the other sections read.
        /// </summary>
        public System.Collections.Generic.List<Torrira.Reporting.ReportRenderer.ReportGrid> Execute(int _projectIndex)
        {
            try
            {
                // Must run before CreateSummaryGrid, since LoadDataset writes projectContainerId
                // into the SQL and derives the questionnaire id from it.
                projectContainerId = Manager.GetProjectContainerId(projectId);

                List<Torrira.Reporting.ReportRenderer.ReportGrid> resultGrids = new List<Torrira.Reporting.ReportRenderer.ReportGrid>();

                Torrira.Reporting.ReportRenderer.ReportGrid grid = new Torrira.Reporting.ReportRenderer.ReportGrid();

                // Built regardless of layout flags, unlike the four sections below.
                grid = CreateSummaryGrid(_projectIndex);
                if (grid != null)
                {
                    resultGrids.Add(grid);
                }

                // Each optional section is gated by its own Layout flag. An enabled section with
                // no rows still adds a three-row NoRecords grid rather than being dropped.
                if (config.Layout.DisplayDailyTracking)
                {
                    grid = CreateDailyTrackingGrid(_projectIndex);
                    if (grid != null)
                    {
                        resultGrids.Add(grid);
                    }
                }

                if (config.Layout.DisplayTop5ResultCode)
                {
                    grid = CreateInterviewResultCodeGrid(_projectIndex);
                    if (grid != null)
                    {
                        resultGrids.Add(grid);
                    }
                }

                if (config.Layout.DisplayTop5Interviewer)
                {
                    grid = CreateTop5InterviewersGrid(_projectIndex);
                    if (grid != null)
                    {
                        resultGrids.Add(grid);
                    }
                }

                if (config.Layout.DisplayBot5Interviewer)
                {
                    grid = CreateBottom5InterviewersGrid(_projectIndex);
                    if (grid != null)
                    {
                        resultGrids.Add(grid);
                    }
                }

                // The list holds between one and five grids, in the order they were added.
                return resultGrids;
            }
            catch (Exception ex)
            {
                // The exception is written to the console and thrown again, so the caller still
                // sees the failure and gets no partial list.
                Console.WriteLine(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the dictionary field itself, filled during Execute. It is empty before Execute
        /// has run, and afterwards holds only the sections that were enabled and had rows.
        /// </summary>
        public Dictionary<string, Torrira.Reporting.ReportRenderer.ReportGraphGrid> GetDataGraphicGrids()
        {
            return graphDataGrids;
        }
        #endregion
        
        #region private Methods

        /// <summary>
        /// Turns the SQL template into a concrete query and runs it against the project database.
        /// It relies on projectContainerId, startDate, endDate and timeZoneId already being set, so
        /// it has to run after GetCAPIDashboardInfo.
        /// </summary>
        private void LoadDataset()
        {
            string sql = null;
            try
            {
                // Exceptions from the resource lookup are rethrown as they are.
                sql = ReportResources.GetResource("Torrira.Reporting.ReportsSql", CAPITRACKINGREPORT_SQL);                
            }
            catch (Exception exc)
            {
                throw exc;
            }

            // String.Replace substitutes every occurrence of a placeholder and leaves the text
            // unchanged when the placeholder is absent, so templates without some placeholders
            // still work.
            sql = sql.Replace("#ProjectContainerId#", this.projectContainerId.ToString());

            // The questionnaire id is looked up from the container id, so this replacement depends
            // on Execute having set projectContainerId.
            sql = sql.Replace("#QuestionnaireID#", Manager.GetQuestionnaireId(projectContainerId).ToString());

            // The three column placeholders become dbo.VX_fn_FromUTC calls with the report's
            // timeZoneId. This is the same expression the range filters below compare against.
            sql = sql.Replace("#DateStart#", "dbo.VX_fn_FromUTC(H.DateStart," + timeZoneId.ToString() + ")");
            sql = sql.Replace("#ResCallbackDate#", "dbo.VX_fn_FromUTC(Res.ResCallbackDate," + timeZoneId.ToString() + ")");
            sql = sql.Replace("#ResLastCallDate#", "dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ")");

            // There are four cases, depending on which bounds are known. Both known gives a
            // half-open range start <= value < end on each date column; only a start gives value
            // >= start; only an end gives value < end; neither removes the three filters. Dates
            // are written in the "s" pattern, yyyy-MM-ddTHH:mm:ss.
            if (startDate > DateTime.MinValue)
            {
                if (endDate < DateTime.MaxValue)
                {
                    // With start day D and an exclusive end at midnight of D+7, a row stamped
                    // 23:59 on D+6 passes, while one stamped midnight of D+7 does not.
                    sql = sql.Replace("#SyncFilter#", " and dbo.VX_fn_FromUTC(H.DateStart," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' and dbo.VX_fn_FromUTC(H.DateStart," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                    sql = sql.Replace("#CallBackFilter#", " and dbo.VX_fn_FromUTC(Res.ResCallbackDate," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' and dbo.VX_fn_FromUTC(Res.ResCallbackDate," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                    sql = sql.Replace("#LastCallFilter#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                    // #PreviousCompleted# only ever gets an upper bound. When a start is known,
                    // that bound is the window start.
                    sql = sql.Replace("#PreviousCompleted#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '" + startDate.ToString("s") + "' ");
                }
                else
                {
                    // Open-ended window: only the lower bound is applied to each of the three date
                    // columns.
                    sql = sql.Replace("#SyncFilter#", " and  dbo.VX_fn_FromUTC(H.DateStart," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' ");
                    sql = sql.Replace("#CallBackFilter#", " and dbo.VX_fn_FromUTC(Res.ResCallbackDate," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' ");
                    sql = sql.Replace("#LastCallFilter#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") >= '" + startDate.ToString("s") + "' ");
                    sql = sql.Replace("#PreviousCompleted#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '" + startDate.ToString("s") + "' ");
                }
            }
            else if (endDate < DateTime.MaxValue)
            {
                // No start is known, so only the exclusive upper bound is applied.
                sql = sql.Replace("#SyncFilter#", " and dbo.VX_fn_FromUTC(H.DateStart," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                sql = sql.Replace("#CallBackFilter#", " and dbo.VX_fn_FromUTC(Res.ResCallbackDate," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                sql = sql.Replace("#LastCallFilter#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '" + endDate.ToString("s") + "' ");
                // Without a start date, the previous-period filter compares with a fixed early
                // date, so only rows dated before it would count.
                sql = sql.Replace("#PreviousCompleted#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '1900-01-01T00:00:00.000' ");
            }
            else
            {
                // Empty replacements remove the filters entirely, so the query covers every date.
                sql = sql.Replace("#SyncFilter#", "");
                sql = sql.Replace("#CallBackFilter#", "");
                sql = sql.Replace("#LastCallFilter#", "");
                // Same early-date bound as the end-only case, since no start is known here either.
                sql = sql.Replace("#PreviousCompleted#", " and dbo.VX_fn_FromUTC(Res.ResLastCallDate," + timeZoneId.ToString() + ") < '1900-01-01T00:00:00.000' ");
            }

            // The report query runs on the project's own database. GetCAPIDashboardInfo, by
            // contrast, reads the system database.
            Torrira.Common.DataAccessLayer.VxDbClient vnDbClt = DbConnection.CreateProjectDbClient(projectId);
            // rDataSet is replaced, not merged, on each call.
            rDataSet = vnDbClt.ExecuteQuery(sql);
        }

        /// <summary>
        /// Loads all report data, then lays out a 6 x 10 key/value panel. The three loader calls
        /// must stay in this order, because the dashboard call settles startDate and endDate, which
        /// LoadDataset then writes into the SQL.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid CreateSummaryGrid(int _projectIndex)
        {
            GetInterviewerCount();
            GetCAPIDashboardInfo();
            LoadDataset();

            // The matrix is indexed [x, y]. x runs across the six columns (0 labels, 1 spacer, 2
            // values, 3 gap, 4 labels, 5 values) and y down the ten rows, with row 0 as the
            // heading; the loop below names x "row".
            int width = 6;
            int height = 10;
            Torrira.Reporting.ReportRenderer.ReportGrid resultGrid = new Torrira.Reporting.ReportRenderer.ReportGrid();
            resultGrid.ProjectIndex = _projectIndex;
            resultGrid.MatrixWidth = width;
            resultGrid.MatrixHeight = height;

            Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix = resultGrid.Matrix;

            //set default values
            for (int row = 0; row < resultGrid.MatrixWidth; row++)
            {
                for (int col = 0; col < resultGrid.MatrixHeight; col++)
                {
                    // x = 1 stays null on every row. Every other cell is created as one-row text,
                    // and x = 0 cells get Width 2; SetStyle skips x = 1 for the same reason.
                    if (row != 1) // empty cell Used for space
                    {
                        matrix[row, col] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[row, col].Width = (row == 0) ? 2 : 1;
                        matrix[row, col].Height = 1;
                        matrix[row, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            // Heading cell. The loops below give x = 2..5 on row 0, and x = 3 on rows 1..9, empty
            // text.
            matrix[0, 0].Text = Torrira.Data.Reporting.Manager.Translate("Summary", reportLanguage);

            for (int row = 2; row < width; row++)
            {
                matrix[row, 0].Text = string.Empty;
            }

            for (int col = 1; col < height; col++)
            {
                matrix[3, col].Text = string.Empty;
            }

            // Left-hand labels on x = 0, rows 1..9, each paired with its value at x = 2 on the
            // same row.
            matrix[0, 1].Text = Torrira.Data.Reporting.Manager.Translate("TotalSample", reportLanguage);
            matrix[0, 2].Text = Torrira.Data.Reporting.Manager.Translate("CompleteObj", reportLanguage);
            matrix[0, 3].Text = Torrira.Data.Reporting.Manager.Translate("RemainingObj", reportLanguage);
            matrix[0, 4].Text = Torrira.Data.Reporting.Manager.Translate("ReceivedInterviews", reportLanguage);
            matrix[0, 5].Text = Torrira.Data.Reporting.Manager.Translate("CompleteInterviews", reportLanguage);
            matrix[0, 6].Text = Torrira.Data.Reporting.Manager.Translate("NbRecOnClientWorkstation", reportLanguage);
            matrix[0, 7].Text = Torrira.Data.Reporting.Manager.Translate("NbAppointementsNotDispatched", reportLanguage);
            matrix[0, 8].Text = Torrira.Data.Reporting.Manager.Translate("AvgCompletionTime", reportLanguage);
            matrix[0, 9].Text = Torrira.Data.Reporting.Manager.Translate("NumberOfInterviewers", reportLanguage);

            // Right-hand labels on x = 4, with values at x = 5. Rows 4, 7 and 9 are blank on that
            // side while the left side of those rows still holds values.
            matrix[4, 1].Text = Torrira.Data.Reporting.Manager.Translate("StartDate", reportLanguage);
            matrix[4, 2].Text = Torrira.Data.Reporting.Manager.Translate("EndDate", reportLanguage);
            matrix[4, 3].Text = Torrira.Data.Reporting.Manager.Translate("TotalDays", reportLanguage);
            matrix[4, 4].Text = string.Empty;
            matrix[4, 5].Text = Torrira.Data.Reporting.Manager.Translate("CompletionRate", reportLanguage);
            matrix[4, 6].Text = Torrira.Data.Reporting.Manager.Translate("AvgCompletedByInterviewer", reportLanguage);
            matrix[4, 7].Text = string.Empty;
            matrix[4, 8].Text = Torrira.Data.Reporting.Manager.Translate("TotalSynchSessions", reportLanguage);
            matrix[4, 9].Text = string.Empty;

            matrix[5, 4].Text = string.Empty;
            matrix[5, 7].Text = string.Empty;
            matrix[5, 9].Text = string.Empty;

            
            // Values from GetCAPIDashboardInfo and GetInterviewerCount are written whether or not
            // the query returned any tables.
            matrix[2, 1].Text = totalSample.ToString();
            matrix[2, 2].Text = completeObjective.ToString();
            matrix[2, 3].Text = remainingObjective.ToString();
            matrix[2, 9].Text = totalNbInterviewers.ToString();

            // Records whether a real start is known, because the total-days line below needs one.
            bool startdateexist = true;

            if (startDate == DateTime.MinValue)
            {
                // A start left at the sentinel shows the translated Unknown instead of a date.
                matrix[5, 1].Text = Torrira.Data.Reporting.Manager.Translate("Unknown", reportLanguage);
                startdateexist = false;
            }
            else
            {
                matrix[5, 1].Text = startDate.ToShortDateString();
            }

            // With no end date, today's date is printed. A real endDate is exclusive, so the last
            // day shown is one day earlier.
            if (endDate == DateTime.MaxValue)
            {
                matrix[5, 2].Text = DateTime.Now.Date.ToShortDateString();
            }
            else
            {
                matrix[5, 2].Text = endDate.AddDays(-1).ToShortDateString();
            }

            if (startdateexist)
            {
                // Counts whole days between the two midnights, which with an exclusive end
                // includes the last day. For example, start D and end D+7 gives 7, matching the
                // displayed range D..D+6.
                int tdays = endDate.Date.Subtract(startDate.Date).Days;
                matrix[5, 3].Text = tdays.ToString();
            }
            else
            {
                // Without a start, the total-days cell is left empty.
                matrix[5, 3].Text = "";
            }
            // The query is expected to return at least five tables here. Each table is read only
            // if it has a row, so an empty table leaves its cell without text.
            if (rDataSet != null && rDataSet.Tables.Count > 0)
            {
                DataTable rDataTable = rDataSet.Tables[0];

                if (rDataTable.Rows.Count > 0)
                {
                    DataRow lrDataRow = rDataTable.Rows[0];

                    // Sync session count goes in the right-hand column, next to the
                    // TotalSynchSessions label.
                    matrix[5, 8].Text = lrDataRow["NbSyncSession"].ToString();
                }

                rDataTable = rDataSet.Tables[1];

                if (rDataTable.Rows.Count > 0)
                {
                    DataRow lrDataRow = rDataTable.Rows[0];

                    // The (int) cast needs an int column value; DBNull or another numeric type
                    // throws InvalidCastException.
                    receivedInterviews = (int)lrDataRow["NbFiche"];

                    matrix[2, 4].Text = receivedInterviews.ToString();
                }

                rDataTable = rDataSet.Tables[2];

                if (rDataTable.Rows.Count > 0)
                {
                    DataRow lrDataRow = rDataTable.Rows[0];

                    // Count of cases reported on client workstations, written as it comes from the
                    // query.
                    matrix[2, 6].Text = lrDataRow["NbCassesOnClient"].ToString();
                }

                rDataTable = rDataSet.Tables[3];

                if (rDataTable.Rows.Count > 0)
                {
                    DataRow lrDataRow = rDataTable.Rows[0];

                    // Appointments not yet dispatched, written as it comes from the query.
                    matrix[2, 7].Text = lrDataRow["NbAppointementNotDispatched"].ToString();
                }

                rDataTable = rDataSet.Tables[4];

                if (rDataTable.Rows.Count > 0)
                {
                    DataRow lrDataRow = rDataTable.Rows[0];

                    // AvgCompTime is in seconds. Once a day is reached, TimeSpan.ToString gives
                    // d.hh:mm:ss, so the part before the first colon is replaced by total hours.
                    // For example, 93784 seconds prints as 1.02:03:04 and becomes 26:03:04; under
                    // a day the text stays hh:mm:ss.
                    TimeSpan ts = new TimeSpan(0, 0, (int)lrDataRow["AvgCompTime"]);
                    String time = ts.ToString();
                    if (ts.Days > 0)
                    {
                        int idays = (int)ts.TotalHours;
                        string td = time.Substring(0, time.IndexOf(':'));
                        time = time.Replace(td, idays.ToString());
                    }
                    matrix[2, 8].Text = time;

                    // Stored in a field because the completion rate and the per-interviewer
                    // average below both use it.
                    completedInterviews = (int)lrDataRow["CompletedInterviews"];

                    matrix[2, 5].Text = completedInterviews.ToString();
                }

                // Completion rate as a percentage: 45 completed of 60 received gives 75, shown as
                // 75%. With no received interviews it stays 0, which FormatValue may turn into a
                // blank.
                double percent = 0;
                if (receivedInterviews != 0)
                {
                    percent = (1.0 * completedInterviews) / (1.0 * receivedInterviews) * 100.0;
                }
                matrix[5, 5].Text = FormatValue(percent, ValueFormat.Percentage);
                matrix[5, 5].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Percent;

                // Average completed per interviewer, in N2 format with two decimals: 45 completed
                // by 4 interviewers prints 11.25. With 0 interviewers the value stays 0.
                double avgCmpInterviewer = 0;

                if (totalNbInterviewers != 0)
                {
                    avgCmpInterviewer = (1.0 * completedInterviews) / (1.0 * totalNbInterviewers);
                }
                matrix[5, 6].Text = avgCmpInterviewer.ToString("N2");
            }

            // Styling runs after all text is set. SetStyle returns the same grid it was given.
            resultGrid = this.SetStyle(resultGrid);

            // Two header lines are added: the translated report name and an empty line. The base
            // AddInformationToGrid is then applied to the grid.
            resultGrid.HeaderText.Add(Manager.Translate("CapiTracking", reportLanguage));
            resultGrid.HeaderText.Add("");
            this.AddInformationToGrid(resultGrid);

            if (resultGrid != null)
            {
                // Only the summary carries the configured includeTitleAndDesc; every other grid in
                // this class sets it to false.
                resultGrid.IncludeTitleAndDesc = this.includeTitleAndDesc;
            }

            return resultGrid;
        }

        /// <summary>
        /// Builds the day-by-day table under a line chart. It has one row per row of table 6, a
        /// running total of completed interviews seeded from table 5, and a Total row. The last
        /// five days become the chart series stored under DailyTracking.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid CreateDailyTrackingGrid(int _projectIndex)
        {
            int width = 6;
            int height = 0;
            int pastcompletedinterviews = 0;
            int cnfichetot = 0;
            int nbappointment = 0;
            int nbsession = 0;
            int incompletedtot = 0;
            DataTable rDataTable = null;
            if (rDataSet != null && rDataSet.Tables.Count > 0)
            {
                rDataTable = rDataSet.Tables[5];
                if (rDataTable.Rows.Count > 0)
                {
                    // Seed of the running total shown in the last column, counted before the first
                    // day in the table.
                    pastcompletedinterviews = (int)rDataTable.Rows[0]["PastCompletedInterviews"];
                }

                rDataTable = rDataSet.Tables[6];
                if (rDataTable.Rows.Count > 0)
                {
                    // Row layout: title at 0, chart 1..15, spacer 16, header 17, n data rows from
                    // 18, and Total at n + 18, so n + 19 rows in all. For example, 3 days gives
                    // 22.
                    height = rDataTable.Rows.Count + GRAPH_HEIGHT + 4;
                }
            }

            // No DataSet, no tables or no daily rows leaves height at 0 and produces a three-row
            // placeholder: title, translated NoRecords and an empty line, each spanning the full
            // width. No chart is stored in that case.
            if (height == 0)
            {
                Torrira.Reporting.ReportRenderer.ReportGrid resultGrid2 = new Torrira.Reporting.ReportRenderer.ReportGrid();
                resultGrid2.ProjectIndex = _projectIndex;
                resultGrid2.MatrixWidth = width;
                resultGrid2.MatrixHeight = 3;

                Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix2 = resultGrid2.Matrix;

                //set default values
                for (int row1 = 0; row1 < resultGrid2.MatrixHeight; row1++)
                {
                    // Only x = 0 cells exist in the placeholder; each one is widened to the full
                    // width below.
                    matrix2[0, row1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                    matrix2[0, row1].Width = 1;
                    matrix2[0, row1].Height = 1;
                    matrix2[0, row1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                }


                matrix2[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.DailyTracking.ToString(), reportLanguage);
                matrix2[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
                matrix2[0, 0].Width = width;
                matrix2[0, 1].Text = Manager.Translate("NoRecords", reportLanguage);
                matrix2[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 1].Width = width;
                matrix2[0, 2].Text = "";
                matrix2[0, 2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 2].Width = width;
                if (resultGrid2 != null)
                {
                    resultGrid2.IncludeTitleAndDesc = false;
                }

                return resultGrid2;
            }

            // Data path: height is at least 20 from here on.
            Torrira.Reporting.ReportRenderer.ReportGrid resultGrid = new Torrira.Reporting.ReportRenderer.ReportGrid();

            //set default values
            resultGrid.ProjectIndex = _projectIndex;
            resultGrid.MatrixWidth = width;
            resultGrid.MatrixHeight = height;

            Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix = resultGrid.Matrix;

            for (int row = 0; row < resultGrid.MatrixWidth; row++)
            {
                for (int col = 0; col < resultGrid.MatrixHeight; col++)
                {
                    // Cells are created everywhere except two areas. x > 0 on rows 0 and 1 is
                    // skipped because the full-width title and chart cells cover it. Rows 2..15
                    // are skipped for any x because they lie under the chart's Height of 15. The
                    // other section grids use the same test.
                    if (((row == 0) || (col != 0)) && ((row == 0) || (col != 1)) && (!(col > 1 && col < 16)))
                    {
                        matrix[row, col] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[row, col].Width = 1;
                        matrix[row, col].Height = 1;
                        matrix[row, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }

                }
            }

            // The title is translated from the section key, while the chart cell below carries the
            // untranslated key.
            matrix[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.DailyTracking.ToString(), reportLanguage);
            matrix[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
            matrix[0, 0].Width = width;

            string tblName = CapiTrackingReport.TrackingGraphType.DailyTracking.ToString();

            // The chart cell's text is the section key, the same string under which its data goes
            // into graphDataGrids.
            matrix[0, 1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
            matrix[0, 1].Text = tblName;
            matrix[0, 1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
            matrix[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ImageGraph);
            matrix[0, 1].Width = width;
            matrix[0, 1].Height = GRAPH_HEIGHT;

            // height is at least 20 on this path, so maxRowsGraph stays at 5, one slot per charted
            // day.
            int maxRowsGraph = 5;
            if (maxRowsGraph > height)
            {
                maxRowsGraph = height;
            }


            // Five series, one per numeric column below, in the same order as the ColumnName
            // entries added next; the second index is the charted day.
            Torrira.Reporting.ReportRenderer.ReportGraphGrid lineChart = new Torrira.Reporting.ReportRenderer.ReportGraphGrid(5, maxRowsGraph);
            lineChart.ColumnName.Add(Manager.Translate("ReceivedInterviews", reportLanguage));
            lineChart.ColumnName.Add(Manager.Translate("Appointments", reportLanguage));
            lineChart.ColumnName.Add(Manager.Translate("SynchSessions", reportLanguage));
            lineChart.ColumnName.Add(Manager.Translate("CompleteInterviews", reportLanguage));
            lineChart.ColumnName.Add(Manager.Translate("TotalCompletedInterviews", reportLanguage));

            // Header row index, GRAPH_HEIGHT + 2. The table columns mirror the chart series, with
            // Date in front.
            int rowHeader = 17;

            //table header
            matrix[0, rowHeader].Text = Manager.Translate("Date", reportLanguage);
            matrix[1, rowHeader].Text = Manager.Translate("ReceivedInterviews", reportLanguage);
            matrix[2, rowHeader].Text = Manager.Translate("Appointments", reportLanguage);
            matrix[3, rowHeader].Text = Manager.Translate("SynchSessions", reportLanguage);
            matrix[4, rowHeader].Text = Manager.Translate("CompleteInterviews", reportLanguage);
            matrix[5, rowHeader].Text = Manager.Translate("TotalCompletedInterviews", reportLanguage);

            // Header colours: distinct styles for the first and last columns, blue for the rest.
            // The last column holds the cumulative total.
            matrix[0, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorHeader);
            matrix[1, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorBlue);
            matrix[2, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorBlue);
            matrix[3, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorBlue);
            matrix[4, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorBlue);
            matrix[5, 17].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorHeader);

            // Read again after the early-exit check, so at least one row is present here.
            rDataTable = rDataSet.Tables[6];

            int numRecords = rDataTable.Rows.Count;            
            if (numRecords > 0)
            {
                height = rDataTable.Rows.Count + GRAPH_HEIGHT + 4;
                int iRow = 0;
                int rowLegend = 0;
                foreach (DataRow row in rDataTable.Rows)
                {
                    iRow = iRow + 1;
                    // The running total is updated before the row is written, so column 5 includes
                    // the current day. For example, a seed of 100 with days of 5 and 7 shows 105,
                    // then 112.
                    pastcompletedinterviews = pastcompletedinterviews + (int)row["CompletedInterviews"];

                    // iRow starts at 1, so the first data row lands at y = 18, just under the
                    // header.
                    int row2 = iRow + GRAPH_HEIGHT + 2;
                    // These cells already exist from the default loop, since y >= 18; each null
                    // check only allocates a cell that is missing.
                    if (matrix[0, row2] == null)
                    {
                        matrix[0, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[0, row2].Width = 1;
                        matrix[0, row2].Height = 1;
                    }                    
                    matrix[0, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[1, row2] == null)
                    {
                        matrix[1, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[1, row2].Width = 1;
                        matrix[1, row2].Height = 1;
                    }                    
                    matrix[1, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[2, row2] == null)
                    {
                        matrix[2, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[2, row2].Width = 1;
                        matrix[2, row2].Height = 1;
                    }                    
                    matrix[2, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[3, row2] == null)
                    {
                        matrix[3, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[3, row2].Width = 1;
                        matrix[3, row2].Height = 1;
                    }                    
                    matrix[3, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[4, row2] == null)
                    {
                        matrix[4, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[4, row2].Width = 1;
                        matrix[4, row2].Height = 1;
                    }                    
                    matrix[4, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[5, row2] == null)
                    {
                        matrix[5, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[5, row2].Width = 1;
                        matrix[5, row2].Height = 1;
                    }
                    matrix[5, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    matrix[0, row2].Text = row["DateStart"].ToString();
                    matrix[0, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                    matrix[1, row2].Text = row["NbFiche"].ToString();
                    matrix[1, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    matrix[2, row2].Text = row["NbAppointement"].ToString();
                    matrix[2, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    matrix[3, row2].Text = row["NbSyncSession"].ToString();
                    matrix[3, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    matrix[4, row2].Text = row["CompletedInterviews"].ToString();
                    matrix[4, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    // Cumulative figure, as opposed to column 4, which holds that day alone.
                    matrix[5, row2].Text = pastcompletedinterviews.ToString();
                    matrix[5, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                    
                    // Per-column sums for the Total row. incompletedtot sums completed interviews
                    // inside the table only, while the total in column 5 also includes the seed.
                    cnfichetot = cnfichetot + (int)row["NbFiche"];
                    nbappointment = nbappointment + (int)row["NbAppointement"];
                    nbsession = nbsession + (int)row["NbSyncSession"];
                    incompletedtot = incompletedtot + (int)row["CompletedInterviews"];
                    // Even rows get the Parity styles and odd rows NoParity, alternating from the
                    // first data row.
                    if (iRow % 2 == 0)
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);
                        matrix[2, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);
                        matrix[3, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);
                        matrix[4, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);

                        matrix[5, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorParity);
                    }
                    else
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorNoParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);
                        matrix[2, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);
                        matrix[3, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);
                        matrix[4, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);

                        matrix[5, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorNoParity);
                    }
                    // numRecords - iRow < 5 holds only for the last five rows, or all rows when
                    // there are fewer. With 8 rows, iRow 4..8 qualify, and rowLegend numbers them
                    // 0..4 in table order.
                    if (numRecords - iRow < 5)
                    {
                        lineChart.RowLegend.Add(row["DateStart"].ToString());
                        lineChart.Matrix[0, rowLegend] = Convert.ToDouble(row["NbFiche"]);
                        lineChart.Matrix[1, rowLegend] = Convert.ToDouble(row["NbAppointement"]);
                        lineChart.Matrix[2, rowLegend] = Convert.ToDouble(row["NbSyncSession"]);
                        lineChart.Matrix[3, rowLegend] = Convert.ToDouble(row["CompletedInterviews"]);
                        // The chart's last series is the same running total shown in column 5.
                        lineChart.Matrix[4, rowLegend] = pastcompletedinterviews;
                        rowLegend++;
                    }
                }

                // total

                int rowTotal = iRow + GRAPH_HEIGHT + 3;

                // The Total row sits at iRow + GRAPH_HEIGHT + 3, right after the last data row; it
                // is the last index of the matrix. Its cells get merge styles and dark-gray total
                // styles.
                matrix[0, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[0, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTotal);
                matrix[1, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[1, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[2, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[2, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[3, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[3, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[4, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[4, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[5, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[5, rowTotal].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[0, rowTotal].Text = Manager.Translate("Total", reportLanguage);
                matrix[1, rowTotal].Text = cnfichetot.ToString();
                matrix[2, rowTotal].Text = nbappointment.ToString();
                matrix[3, rowTotal].Text = nbsession.ToString();
                matrix[4, rowTotal].Text = incompletedtot.ToString();
                // Final cumulative value, equal to the last data row's column 5.
                matrix[5, rowTotal].Text = pastcompletedinterviews.ToString();
            }

            graphDataGrids.Add(tblName, lineChart);

            // Daily grids never carry the configured title and description flag.
            if (resultGrid != null)
            {
                resultGrid.IncludeTitleAndDesc = false;
            }

            return resultGrid;
        }

        /// <summary>
        /// Builds a three-column table of result codes with frequency and rate against a total,
        /// followed by an Others row and a Total row. It also builds a pie-chart series of the last
        /// five codes plus Others, stored under Top5InterviewRC.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid CreateInterviewResultCodeGrid(int _projectIndex)
        {
            int width = 3;
            int height = 0;
            double per = 0.0;
            int maxRows = 6;
            DataTable rDataTable = null;

            if (rDataSet != null && rDataSet.Tables.Count > 0)
            {
                rDataTable = rDataSet.Tables[7];
                if (rDataTable.Rows.Count > 0)
                {
                    // Row layout: title 0, chart 1..15, spacer 16, header 17, n code rows from 18,
                    // Others at n + 18 and Total at n + 19, so n + 20 rows in all.
                    height = rDataTable.Rows.Count + 20;
                    // maxRows is the pie's slot count: up to five codes plus Others. Fewer than
                    // six codes gives n + 1 (3 codes use 4 slots); six or more keep 6.
                    if (maxRows > rDataTable.Rows.Count)
                    {
                        maxRows = rDataTable.Rows.Count + 1;
                    }
                }
            }

            // Same placeholder as the daily section when table 7 is missing or empty; nothing goes
            // into graphDataGrids.
            if (height == 0)
            {
                Torrira.Reporting.ReportRenderer.ReportGrid resultGrid2 = new Torrira.Reporting.ReportRenderer.ReportGrid();
                resultGrid2.ProjectIndex = _projectIndex;
                resultGrid2.MatrixWidth = width;
                resultGrid2.MatrixHeight = 3;

                Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix2 = resultGrid2.Matrix;

                //set default values
                for (int row1 = 0; row1 < resultGrid2.MatrixHeight; row1++)
                {
                    matrix2[0, row1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                    matrix2[0, row1].Width = 1;
                    matrix2[0, row1].Height = 1;
                    matrix2[0, row1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                }
                
                matrix2[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.Top5InterviewRC.ToString(), reportLanguage);
                matrix2[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
                matrix2[0, 0].Width = width;
                matrix2[0, 1].Text = Manager.Translate("NoRecords", reportLanguage);
                matrix2[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 1].Width = width;
                matrix2[0, 2].Text = "";
                matrix2[0, 2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 2].Width = width;

                if (resultGrid2 != null)
                {
                    resultGrid2.IncludeTitleAndDesc = false;
                }

                return resultGrid2;
            }

            Torrira.Reporting.ReportRenderer.ReportGrid resultGrid = new Torrira.Reporting.ReportRenderer.ReportGrid();

                //set default values
            resultGrid.ProjectIndex = _projectIndex;
            resultGrid.MatrixWidth = width;
            resultGrid.MatrixHeight = height;

            Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix = resultGrid.Matrix;

            for (int row = 0; row < resultGrid.MatrixWidth; row++)
            {
                for (int col = 0; col < resultGrid.MatrixHeight; col++)
                {
                    // Same cell-creation test as the daily grid: title and chart span rows 0..15,
                    // and row 16 stays as a spacer.
                    if (((row == 0) || (col != 0)) && ((row == 0) || (col != 1)) && (!(col > 1 && col < 16)))
                    {
                        matrix[row, col] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[row, col].Width = 1;
                        matrix[row, col].Height = 1;
                        matrix[row, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }

                }
            }

            matrix[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.Top5InterviewRC.ToString(), reportLanguage);
            matrix[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
            matrix[0, 0].Width = width;

            string tblName = CapiTrackingReport.TrackingGraphType.Top5InterviewRC.ToString();

            matrix[0, 1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
            matrix[0, 1].Text = tblName;
            matrix[0, 1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
            matrix[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ImageGraph);
            matrix[0, 1].Width = width;
            matrix[0, 1].Height = GRAPH_HEIGHT;

            // One column: Matrix[slot, 0] holds each slice's rate, with RowLegend carrying the
            // rate text and ColumnName the label.
            Torrira.Reporting.ReportRenderer.ReportGraphGrid pieChart = new Torrira.Reporting.ReportRenderer.ReportGraphGrid(maxRows, 1);

            // Header at GRAPH_HEIGHT + 2, as in the other sections.
            int rowHeader = 17;

            //table header
            matrix[0, rowHeader].Text = Manager.Translate("ResultCode", reportLanguage);
            matrix[1, rowHeader].Text = Manager.Translate("Frequency", reportLanguage);
            matrix[2, rowHeader].Text = Manager.Translate("Rate", reportLanguage);

            matrix[0, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorHeader);
            matrix[1, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorBlue);
            matrix[2, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorHeader);

            //data table
            rDataTable = rDataSet.Tables[9];
            // Denominator of every rate and the value on the Total row. Table 9 must hold at least
            // one row, since Rows[0] is read without a check.
            int DFiche = (int)rDataTable.Rows[0]["Frequency"];

            // Table 7 lists the individual result codes, each with its own frequency.
            rDataTable = rDataSet.Tables[7];

            int numRecords = rDataTable.Rows.Count;            
            if (numRecords > 0)
            {
                height = rDataTable.Rows.Count + GRAPH_HEIGHT;
                int iRow = 0;
                int rowLegend = 0;
                foreach (DataRow row in rDataTable.Rows)
                {
                    iRow = iRow + 1;
                    // First code row at y = 18, as in the daily grid.
                    int row2 = iRow + GRAPH_HEIGHT + 2;
                    if (matrix[0, row2] == null)
                    {
                        matrix[0, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[0, row2].Width = 1;
                        matrix[0, row2].Height = 1;
                    }
                    
                    matrix[0, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[1, row2] == null)
                    {
                        matrix[1, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[1, row2].Width = 1;
                        matrix[1, row2].Height = 1;
                    }
                    
                    matrix[1, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    if (matrix[2, row2] == null)
                    {
                        matrix[2, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[2, row2].Width = 1;
                        matrix[2, row2].Height = 1;
                    }
                    
                    matrix[2, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Percent;

                    matrix[0, row2].Text = row["RCLabel"].ToString();
                    matrix[1, row2].Text = row["Frequency"].ToString();

                    // Rate in percent of DFiche, computed in double: 30 of 120 gives 25 and prints
                    // as 25 with N0. A DFiche of 0 yields infinity or NaN rather than an
                    // exception.
                    per = Convert.ToDouble(row["Frequency"]) / Convert.ToDouble(DFiche) * 100;

                    matrix[2, row2].Text = per.ToString("N0");

                    if (iRow % 2 == 0)
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);
                        matrix[2, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorParity);
                    }
                    else
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorNoParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);
                        matrix[2, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorNoParity);
                    }
                    // Same last-five selection as the daily grid. Whether these are the most
                    // frequent codes depends on the order in which the query returns them.
                    if (numRecords - iRow < 5)
                    {
                        // Each slice stores its rate twice: rounded text in RowLegend and the
                        // unrounded value in Matrix.
                        pieChart.RowLegend.Add(per.ToString("N0"));
                        pieChart.ColumnName.Add(row["RCLabel"].ToString());
                        pieChart.Matrix[rowLegend, 0] = per;
                        rowLegend++;
                    }
                }

                // Other row
                int row3 = iRow + GRAPH_HEIGHT + 3;

                // Others row at n + 18. Its cells exist from the default loop, so only their
                // types, styles and text are set.
                matrix[0, row3].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                matrix[1, row3].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                matrix[2, row3].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Percent;

                // Parity continues the alternation. The Others row is row n + 1 of the body, so an
                // odd n gives it the Parity style.
                if (iRow % 2 == 1)
                {
                    matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorParity);
                    matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorParity);
                    matrix[2, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorParity);
                }
                else
                {
                    matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorNoParity);
                    matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.DataColorNoParity);
                    matrix[2, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorNoParity);
                }

                // Table 8 holds the frequency outside the listed codes; its Rows[0] is read
                // unguarded.
                rDataTable = rDataSet.Tables[8];
                DataRow lrDataRow = rDataTable.Rows[0];

                matrix[0, row3].Text = Manager.Translate("Others", reportLanguage);
                matrix[1, row3].Text = lrDataRow["Frequency"].ToString();
                // Same rate formula as the code rows, against the same DFiche.
                per = Convert.ToDouble(lrDataRow["Frequency"]) / Convert.ToDouble(DFiche) * 100;
                matrix[2, row3].Text = per.ToString("N0");
                pieChart.RowLegend.Add(per.ToString("N0"));
                pieChart.ColumnName.Add(Manager.Translate("Others", reportLanguage));
                // The Others slice takes slot rowLegend, the one after the last charted code,
                // which maxRows leaves room for.
                pieChart.Matrix[rowLegend, 0] = per;

                // total
                int row4 = iRow + GRAPH_HEIGHT + 4;

                matrix[0, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[0, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTotal);
                matrix[1, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[1, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[1, row4].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                matrix[2, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[2, row4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[0, row4].Text = Manager.Translate("Total", reportLanguage);
                // The Total row shows DFiche itself, not a sum of the rows above, and leaves the
                // rate blank.
                matrix[1, row4].Text = DFiche.ToString();
                matrix[2, row4].Text = "";
            }

            graphDataGrids.Add(tblName, pieChart);

            if (resultGrid != null)
            {
                resultGrid.IncludeTitleAndDesc = false;
            }

            return resultGrid;
        }

        /// <summary>
        /// Lists every row of table 10 with its completed count and a Total, and charts the last
        /// five rows under Top5Interviewers. Which interviewers those are depends on how the query
        /// orders the table.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid CreateTop5InterviewersGrid(int _projectIndex)
        {
            int width = 2;
            int height = 0;
            int maxRows = 5;
            DataTable rDataTable = null;

            if (rDataSet != null && rDataSet.Tables.Count > 0)
            {
                rDataTable = rDataSet.Tables[10];
                if (rDataTable.Rows.Count > 0)
                {
                    // n + 19 rows, the same layout as the daily grid: header at 17, rows from 18,
                    // Total at n + 18.
                    height = rDataTable.Rows.Count + 19;
                    // maxRows = min(5, n) chart slots, which equals the number of rows the
                    // last-five test below accepts.
                    if (maxRows > rDataTable.Rows.Count)
                    {
                        maxRows = rDataTable.Rows.Count;
                    }
                }
            }

            // Placeholder when table 10 is missing or empty; no chart is stored.
            if (height == 0)
            {
                Torrira.Reporting.ReportRenderer.ReportGrid resultGrid2 = new Torrira.Reporting.ReportRenderer.ReportGrid();
                resultGrid2.ProjectIndex = _projectIndex;
                resultGrid2.MatrixWidth = width;
                resultGrid2.MatrixHeight = 3;

                Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix2 = resultGrid2.Matrix;

                //set default values
                for (int row1 = 0; row1 < resultGrid2.MatrixHeight; row1++)
                {
                    matrix2[0, row1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                    matrix2[0, row1].Width = 1;
                    matrix2[0, row1].Height = 1;
                    matrix2[0, row1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                }

                matrix2[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.Top5Interviewers.ToString(), reportLanguage);
                matrix2[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
                matrix2[0, 0].Width = width;
                matrix2[0, 1].Text = Manager.Translate("NoRecords", reportLanguage);
                matrix2[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 1].Width = width;
                matrix2[0, 2].Text = "";
                matrix2[0, 2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 2].Width = width;

                if (resultGrid2 != null)
                {
                    resultGrid2.IncludeTitleAndDesc = false;
                }
                return resultGrid2;
            }

            Torrira.Reporting.ReportRenderer.ReportGrid resultGrid = new Torrira.Reporting.ReportRenderer.ReportGrid();
            
                //set default values
            resultGrid.ProjectIndex = _projectIndex;
            resultGrid.MatrixWidth = width;
            resultGrid.MatrixHeight = height;

            Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix = resultGrid.Matrix;

            for (int row = 0; row < resultGrid.MatrixWidth; row++)
            {
                for (int col = 0; col < resultGrid.MatrixHeight; col++)
                {
                    if (((row == 0) || (col != 0)) && ((row == 0) || (col != 1)) && (!(col > 1 && col < 16)))
                    {
                        matrix[row, col] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[row, col].Width = 1;
                        matrix[row, col].Height = 1;
                        matrix[row, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }

                }
            }

            matrix[0, 0].Text = Torrira.Data.Reporting.Manager.Translate(CapiTrackingReport.TrackingGraphType.Top5Interviewers.ToString(), reportLanguage);
            matrix[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
            matrix[0, 0].Width = width;

            string tblName = CapiTrackingReport.TrackingGraphType.Top5Interviewers.ToString();

            // As in the other sections, the chart cell text matches the graphDataGrids key.
            matrix[0, 1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
            matrix[0, 1].Text = tblName;
            matrix[0, 1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
            matrix[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ImageGraph);
            matrix[0, 1].Width = width;
            matrix[0, 1].Height = GRAPH_HEIGHT;

            // One column: Matrix[slot, 0] holds completed interviews per interviewer, with the
            // name used as both legend and column label.
            Torrira.Reporting.ReportRenderer.ReportGraphGrid lineChart = new Torrira.Reporting.ReportRenderer.ReportGraphGrid(maxRows, 1);

            int rowHeader = 17;

            //table header
            matrix[0, rowHeader].Text = Manager.Translate("Interviewer", reportLanguage);
            matrix[1, rowHeader].Text = Manager.Translate("Completed", reportLanguage);

            matrix[0, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorHeader);
            matrix[1, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorHeader);

            int tinter = 0;

            rDataTable = rDataSet.Tables[10];

            int numRecords = rDataTable.Rows.Count;            
            if (numRecords > 0)
            {
                height = rDataTable.Rows.Count + 19;
                int iRow = 0;
                int rowLegend = 0;
                foreach (DataRow row in rDataTable.Rows)
                {
                    iRow = iRow + 1;
                    // Rows start at y = 18, under the header at 17.
                    int row2 = iRow + GRAPH_HEIGHT + 2;
                    if (matrix[0, row2] == null)
                    {
                        matrix[0, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[0, row2].Width = 1;
                        matrix[0, row2].Height = 1;
                        matrix[0, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }
                    if (matrix[1, row2] == null)
                    {
                        matrix[1, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[1, row2].Width = 1;
                        matrix[1, row2].Height = 1;
                    }

                    matrix[0, row2].Text = row["Name"].ToString();
                    matrix[1, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                    matrix[1, row2].Text = row["NumberOfCompleted"].ToString();
                    // Running sum for the Total row. It covers all listed rows, not only the
                    // charted ones.
                    tinter = tinter + (int)row["NumberOfCompleted"];
                    if (iRow % 2 == 0)
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorParity);
                    }
                    else
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorNoParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorNoParity);
                    }

                    // Only the last five rows in table order go into the chart, one slot each.
                    if (numRecords - iRow < 5)
                    {
                        lineChart.RowLegend.Add(row["Name"].ToString());
                        lineChart.ColumnName.Add(row["Name"].ToString());
                        lineChart.Matrix[rowLegend, 0] = Convert.ToDouble(row["NumberOfCompleted"]);
                        rowLegend++;
                    }
                }

                // total
                int row3 = iRow + GRAPH_HEIGHT + 3;
                // Total row at n + 18, the last row of the matrix.
                matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTotal);
                matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[0, row3].Text = Manager.Translate("Total", reportLanguage);
                matrix[1, row3].Text = tinter.ToString();
                matrix[1, row3].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
            }

            // Stored only on the data path; the placeholder path returned earlier.
            graphDataGrids.Add(tblName, lineChart);

            if (resultGrid != null)
            {
                resultGrid.IncludeTitleAndDesc = false;
            }

            return resultGrid;
        }

        /// <summary>
        /// Same layout and chart as CreateTop5InterviewersGrid, but reads table 11 and stores under
        /// Bottom5Interviewers. The height is written as n + GRAPH_HEIGHT + 4, which equals the
        /// same n + 19.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid CreateBottom5InterviewersGrid(int _projectIndex)
        {
            int width = 2;
            int height = 0;
            int maxRows = 5;
            DataTable rDataTable = null;

            if (rDataSet != null && rDataSet.Tables.Count > 0)
            {
                rDataTable = rDataSet.Tables[11];
                if (rDataTable.Rows.Count > 0)
                {
                    height = rDataTable.Rows.Count + GRAPH_HEIGHT + 4;
                    // maxRows = min(5, n), matching the number of rows charted below.
                    if (maxRows > rDataTable.Rows.Count)
                    {
                        maxRows = rDataTable.Rows.Count;
                    }
                }
            }

            // Placeholder when table 11 is missing or empty; no chart is stored.
            if (height == 0)
            {
                Torrira.Reporting.ReportRenderer.ReportGrid resultGrid2 = new Torrira.Reporting.ReportRenderer.ReportGrid();
                resultGrid2.ProjectIndex = _projectIndex;
                resultGrid2.MatrixWidth = width;
                resultGrid2.MatrixHeight = 3;

                Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix2 = resultGrid2.Matrix;

                //set default values
                for (int row1 = 0; row1 < resultGrid2.MatrixHeight; row1++)
                {
                    matrix2[0, row1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                    matrix2[0, row1].Width = 1;
                    matrix2[0, row1].Height = 1;
                    matrix2[0, row1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                }


                matrix2[0, 0].Text = Manager.Translate(CapiTrackingReport.TrackingGraphType.Bottom5Interviewers.ToString(), reportLanguage);
                matrix2[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
                matrix2[0, 0].Width = width;
                matrix2[0, 1].Text = Manager.Translate("NoRecords", reportLanguage);
                matrix2[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 1].Width = width;
                matrix2[0, 2].Text = "";
                matrix2[0, 2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                matrix2[0, 2].Width = width;

                if (resultGrid2 != null)
                {
                    resultGrid2.IncludeTitleAndDesc = false;
                }
                return resultGrid2;
            }

            Torrira.Reporting.ReportRenderer.ReportGrid resultGrid = new Torrira.Reporting.ReportRenderer.ReportGrid();
                //set default values
            resultGrid.ProjectIndex = _projectIndex;
            resultGrid.MatrixWidth = width;
            resultGrid.MatrixHeight = height;

            Torrira.Reporting.ReportRenderer.ReportGrid.GridElement[,] matrix = resultGrid.Matrix;

            for (int row = 0; row < resultGrid.MatrixWidth; row++)
            {
                for (int col = 0; col < resultGrid.MatrixHeight; col++)
                {
                    if (((row == 0) || (col != 0)) && ((row == 0) || (col != 1)) && (!(col > 1 && col < 16)))
                    {
                        matrix[row, col] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[row, col].Width = 1;
                        matrix[row, col].Height = 1;
                        matrix[row, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    }

                }
            }

            matrix[0, 0].Text = Torrira.Data.Reporting.Manager.Translate(CapiTrackingReport.TrackingGraphType.Bottom5Interviewers.ToString(), reportLanguage);
            matrix[0, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
            matrix[0, 0].Width = width;

            string tblName = CapiTrackingReport.TrackingGraphType.Bottom5Interviewers.ToString();

            matrix[0, 1] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
            matrix[0, 1].Text = tblName;
            matrix[0, 1].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
            matrix[0, 1].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ImageGraph);
            matrix[0, 1].Width = width;
            matrix[0, 1].Height = GRAPH_HEIGHT;

            Torrira.Reporting.ReportRenderer.ReportGraphGrid lineChart = new Torrira.Reporting.ReportRenderer.ReportGraphGrid(maxRows, 1);

            int rowHeader = 17;

            //table header
            matrix[0, rowHeader].Text = Manager.Translate("Interviewer", reportLanguage);
            matrix[1, rowHeader].Text = Manager.Translate("Completed", reportLanguage);

            matrix[0, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorHeader);
            matrix[1, rowHeader].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorHeader);

            int tinter = 0;

            rDataTable = rDataSet.Tables[11];

            int numRecords = rDataTable.Rows.Count;
            if (numRecords > 0)
            {
                height = rDataTable.Rows.Count + GRAPH_HEIGHT + 4;
                int iRow = 0;
                int rowLegend = 0;
                foreach (DataRow row in rDataTable.Rows)
                {
                    iRow = iRow + 1;
                    int row2 = iRow + GRAPH_HEIGHT + 2;
                    if (matrix[0, row2] == null)
                    {
                        matrix[0, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[0, row2].Width = 1;
                        matrix[0, row2].Height = 1;
                    }
                    
                    matrix[0, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;

                    if (matrix[1, row2] == null)
                    {
                        matrix[1, row2] = new Torrira.Reporting.ReportRenderer.ReportGrid.GridElement();
                        matrix[1, row2].Width = 1;
                        matrix[1, row2].Height = 1;
                    }
                    matrix[1, row2].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;

                    matrix[0, row2].Text = row["Name"].ToString();
                    matrix[1, row2].Text = row["NumberOfCompleted"].ToString();
                    // Sum over every listed row, shown on the Total row.
                    tinter = tinter + (int)row["NumberOfCompleted"];
                    if (iRow % 2 == 0)
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorParity);
                    }
                    else
                    {
                        matrix[0, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.FirstColumnColorNoParity);
                        matrix[1, row2].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorNoParity);
                    }
                    // Last five rows in table order become chart slots 0..4.
                    if (numRecords - iRow < 5)
                    {
                        lineChart.RowLegend.Add(row["Name"].ToString());
                        lineChart.ColumnName.Add(row["Name"].ToString());
                        lineChart.Matrix[rowLegend, 0] = Convert.ToDouble(row["NumberOfCompleted"]);
                        rowLegend++;
                    }
                }

                // Total
                int row3 = iRow + GRAPH_HEIGHT + 3;
                // Total row at n + 18, the last row of the matrix.
                matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[0, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTotal);
                matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.CellMergeMiddle);
                matrix[1, row3].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnTotalColorDarkGray);
                matrix[0, row3].Text = Manager.Translate("Total", reportLanguage);
                matrix[1, row3].Text = tinter.ToString();
                matrix[1, row3].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
            }

            // Adding an existing key throws, so this section can be stored once per instance.
            graphDataGrids.Add(tblName, lineChart);

            if (resultGrid != null)
            {
                resultGrid.IncludeTitleAndDesc = false;
            }

            return resultGrid;
        }

        /// <summary>
        /// Applies fixed styles to the summary panel only. It assumes the six-column layout from
        /// CreateSummaryGrid, with cells present everywhere except x = 1; a null cell would throw
        /// NullReferenceException. Styles are added alongside any already present, and the grid is
        /// returned as passed in.
        /// </summary>
        private Torrira.Reporting.ReportRenderer.ReportGrid SetStyle(Torrira.Reporting.ReportRenderer.ReportGrid _reportGrid)
        {
            //Set Style On Range First Column 
            for (int row = 0; row < _reportGrid.MatrixWidth; row++)
            {
                // Row 0 cells, except the null spacer, become left-aligned titles.
                if (row != 1)
                {
                    _reportGrid.Matrix[row, 0].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.Title);
                    _reportGrid.Matrix[row, 0].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                    _reportGrid.Matrix[row, 0].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Left;
                }
            }

            //Set Style On Range First Row 
            for (int col = 1; col < _reportGrid.MatrixHeight; col++)
            {
                // Both label columns (x = 0 and x = 4) on rows 1..9 become left-aligned subtitles.
                _reportGrid.Matrix[0, col].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                _reportGrid.Matrix[0, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[0, col].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Left;

                _reportGrid.Matrix[4, col].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.SubTitle);
                _reportGrid.Matrix[4, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[4, col].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Left;
            }

            //Set Borders Style On Col 2
            for (int col = 1; col < _reportGrid.MatrixHeight; col++)
            {
                // Both value columns are right-aligned with no top border. The cell at x = 2, y =
                // 8 holds the average time as hh:mm:ss, so it is typed as text while the rest of
                // the column is numeric.
                _reportGrid.Matrix[2, col].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.NoBorderTop);
                if (col != 8)
                {
                    _reportGrid.Matrix[2, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                }
                else
                {
                    _reportGrid.Matrix[2, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                }
                _reportGrid.Matrix[2, col].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Right;

                _reportGrid.Matrix[5, col].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.NoBorderTop);
                _reportGrid.Matrix[5, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Decimal;
                _reportGrid.Matrix[5, col].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Right;
            }

            //Set Borders Style On Col 3
            for (int col = 1; col < _reportGrid.MatrixHeight; col++)
            {
                // The gap column x = 3 loses its left border and stays as empty text.
                _reportGrid.Matrix[3, col].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.NoBorderLeft);
                _reportGrid.Matrix[3, col].ContentType = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.DataType.Text;
                _reportGrid.Matrix[3, col].Alignment = Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.TextAlignment.Left;
            }

            //Set Highlight Set Highlight On Range First Column Row 5
            _reportGrid.Matrix[0, 5].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorHighlight);
            _reportGrid.Matrix[2, 5].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorHighlight);
            _reportGrid.Matrix[4, 5].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorHighlight);
            _reportGrid.Matrix[5, 5].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorHighlight);

            //Set Title On Range First Column Row 4
            _reportGrid.Matrix[0, 4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            // Rows 4, 6 and 8 get title colours on label and value cells alike. The left-hand
            // labels on those rows are ReceivedInterviews, NbRecOnClientWorkstation and
            // AvgCompletionTime.
            _reportGrid.Matrix[2, 4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);
            _reportGrid.Matrix[4, 4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            _reportGrid.Matrix[5, 4].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);

            //Set Title On Range First Column Row 6
            _reportGrid.Matrix[0, 6].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            _reportGrid.Matrix[2, 6].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);
            _reportGrid.Matrix[4, 6].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            _reportGrid.Matrix[5, 6].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);

            //Set Title On Range First Column Row 8
            _reportGrid.Matrix[0, 8].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            _reportGrid.Matrix[2, 8].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);
            _reportGrid.Matrix[4, 8].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnHeaderColorTitle);
            _reportGrid.Matrix[5, 8].ElementTypes.Add(Torrira.Reporting.ReportRenderer.ReportGrid.GridElement.ElementType.ColumnDataColorTitle);

            // Same instance that came in, now styled.
            return _reportGrid;
        }

        /// <summary>
        /// Resets the count first, so a DataSet with no tables leaves 0; otherwise every row of the
        /// first table counts as one interviewer.
        /// </summary>
        private void GetInterviewerCount()
        {
            totalNbInterviewers = 0;
            DataSet _ds = Torrira.Data.Reporting.Manager.Interviewers.GetInterviewers(this.projectId);
            if (_ds.Tables.Count > 0)
                totalNbInterviewers = _ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// Reads sample size, objectives and dates from the dashboard statistics in the system
        /// database, then narrows the date window. Later steps override earlier ones: dashboard
        /// dates, then the Historic range, then the configured filter. The filter therefore wins
        /// whenever it applies.
        /// </summary>
        private void GetCAPIDashboardInfo()
        {
            // Joins objects that share a ParentId with the project object, keeps pages of kind
            // 1005, and takes their dashboard statistics. isnull turns missing counts into 0, so
            // the int casts below see numbers.
            string sql = "" +
                @"SELECT DISTINCT
                        stat.ProjectId,
                        stat.ProjectName,
                        isnull(stat.Cases,0)      as Cases,
                        isnull(stat.Objective,0)  as Objective,
                        isnull(stat.Remaining,0)  as Remaining,
                        stat.StartDate,
                        stat.EndDate
                FROM [tblObjects] AS dbmod
                        INNER JOIN [tblObjects] AS omod
                                ON omod.[ParentId]=dbmod.[ParentId]
                        INNER JOIN [tblPages] AS modpg
                                ON modpg.[k_Id]=omod.[k_Id]
                        INNER JOIN [DashboardByProject] AS stat
                                ON stat.[projectid]=modpg.[k_Id]
                WHERE modpg.[kInd]=1005
                AND dbmod.[k_Id]=" + this.projectId.ToString();
            Torrira.Common.DataAccessLayer.VxDbClient vnDbClt = Torrira.Data.Reporting.DbConnection.CreateTorriraSystemDbClient();
            DataSet _ds = vnDbClt.ExecuteQuery(sql);
            // The connection is closed as soon as the DataSet is filled.
            vnDbClt.CloseConnection();
            if (_ds != null && _ds.Tables.Count > 0)
            {
                DataTable rDataTable = _ds.Tables[0];                
                if (rDataTable.Rows.Count > 0)
                {
                    // Only the first row is used, even if DISTINCT leaves several.
                    DataRow lrDataRow = rDataTable.Rows[0];
                    this.totalSample = (int)lrDataRow["Cases"];
                    this.completeObjective = (int)lrDataRow["Objective"];
                    this.remainingObjective = (int)lrDataRow["Remaining"];
                    // DBNull.ToString() is empty, so a null date keeps the current value.
                    if (lrDataRow["StartDate"].ToString() != "")
                        this.startDate = (DateTime)lrDataRow["StartDate"];
                    if (lrDataRow["EndDate"].ToString() != "")
                        this.endDate = (DateTime)lrDataRow["EndDate"];
                }
            }

            // Both calls must come after the dashboard read, since each may overwrite the dates it
            // set.
            ApllyHistoricDates();
            ApllyDateFilter();
        }

        /// <summary>
        /// Applies the configured last-call date filter, keeping startDate inclusive and endDate
        /// exclusive at midnight. A filter type matching none of the four cases leaves the dates
        /// unchanged.
        /// </summary>
        private void ApllyDateFilter()
        {
            switch (config.CaseFilter.LastCallFilter.dateFilterType.ToString())
            {
                case "Dates":
                    // Each entry sets one bound, and a later entry for the same bound replaces an
                    // earlier one. DateTime.Parse throws FormatException on text it cannot read.
                    foreach (Torrira.Reporting.GenericReportRequest.xml.SplitDateFilter _splitDateFilter in config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        if (_splitDateFilter.isStartDate)
                        {
                            DateTime tempFilterStartDate = DateTime.Parse(_splitDateFilter.SplitDateTime.date);
                            if (tempFilterStartDate > DateTime.MinValue) this.startDate = tempFilterStartDate;
                        }
                        else
                        {
                            // The end date is parsed at midnight and moved one day on, so the
                            // chosen last day passes the < endDate filters.
                            DateTime tempFilterEndDate = DateTime.Parse(_splitDateFilter.SplitDateTime.date + "T00:00:00");
                            if (tempFilterEndDate < DateTime.MaxValue) this.endDate = tempFilterEndDate.AddDays(1);
                        }
                    }
                    break;
                case "CurrentDay":
                    // Today only, from today's midnight up to tomorrow's, using the server's local
                    // date.
                    startDate = DateTime.Today;
                    endDate = DateTime.Today.AddDays(1);
                    break;
                case "CurrentWeek":
                    // Seven days ending today: from today minus 6 up to tomorrow.
                    startDate = DateTime.Today.AddDays(-6);
                    endDate = DateTime.Today.AddDays(1);
                    break;
                case "CurrentMonth":
                    // From the first of the current month up to tomorrow.
                    DateTime firstDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, 0);
                    startDate = firstDay;
                    endDate = DateTime.Today.AddDays(1);
                    break;
            }
        }

        /// <summary>
        /// Sets the window to the first and last call days found in Historic, using the same
        /// time-zone expression as the report query.
        /// </summary>
        private void ApllyHistoricDates()
        {
            String sql = String.Empty;
            // Style 126 cut to nvarchar(10) keeps only yyyy-mm-dd, so the time of day is dropped.
            sql += "Select\tconvert(nvarchar(10),Min(dbo.VX_fn_FromUTC(H.HisCallDate," + this.timeZoneId.ToString() + ")),126) as FromDate, ";
            sql += "convert(nvarchar(10),Max(dbo.VX_fn_FromUTC(H.HisCallDate," + this.timeZoneId.ToString() + ")),126) as ToDate ";
            sql += " From Historic H With(Nolock) ";

            // An aggregate without GROUP BY returns one row even for an empty table, so Rows[0]
            // exists. MIN and MAX are then NULL, and both dates stay unchanged.
            DataTable dt = Torrira.Data.Reporting.DbConnection.CreateProjectDbClient(this.projectId).ExecuteQuery(sql).Tables[0];
            if (!String.IsNullOrEmpty(dt.Rows[0]["FromDate"].ToString()))
                this.startDate = DateTime.Parse(dt.Rows[0]["FromDate"].ToString() + "T00:00:00");
            if (!String.IsNullOrEmpty(dt.Rows[0]["ToDate"].ToString()))
                this.endDate = DateTime.Parse(dt.Rows[0]["ToDate"].ToString() + "T00:00:00").AddDays(1);
        }

        /// <summary>
        /// NaN is treated as 0, and a zero can be blanked by replaceZeroValuesByBlanks. Percentages
        /// use PERCENT_FORMAT in the current culture, plus a percent sign: 75 gives 75%, and
        /// 66.6666 gives 66.67%.
        /// </summary>
        private String FormatValue(double _value, ValueFormat _valueformat)
        {
            _value = double.IsNaN(_value) ? 0.0 : _value;

            if (this.config.Layout.replaceZeroValuesByBlanks && _value == 0)
            {
                return "";
            }

            switch (_valueformat)
            {
                case ValueFormat.Numeric:
                    // Plain ToString in the current culture, with no fixed number of decimals.
                    return _value.ToString();
                case ValueFormat.Percentage:
                    return String.Format(PERCENT_FORMAT, _value) + "%";
            }

            // Reached only for a ValueFormat value outside the two named members.
            return _value.ToString();
        }
        #endregion
    }
}
