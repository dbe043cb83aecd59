/*
 * Builds the inbound-call report as a list of ReportGrid tables. Execute first calls
 * InitializeProntoReport, which works out the date range, project ids, DNIS names, wait threshold
 * and time-of-day schedule. It then asks ReportTelephonyMng for a package, runs that package's
 * processing steps and keeps the slot and date counts in fields. The grid builders read from that
 * package: a per-project summary grid, optional per-time-slot and per-date grids, and optional
 * time and date grids for each agent that passes the interviewer filter. Every builder fills a
 * column-by-row matrix of GridElement cells, adds a Total row computed from running sums, and
 * formats durations through TimeToString.
 */
namespace Torrira.Reporting.InboundCalls
{
    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using Torrira.Data.Reporting;
    using Torrira.Reporting.ReportRenderer;

    #endregion

    /// <summary>
    /// Generates Inbound Calls report
    /// </summary>
    [Serializable()]
    public class IndoundCallsReport : GenericReport
    {
        /// <summary>
        /// Set by InitializeProntoReport and read by every grid builder, so it stays null until
        /// Execute has run that method. Execute calls it before any Create method for this reason.
        /// </summary>
        private ProntoReportPackage prontoReporting;
        /// <summary>
        /// Comma-separated list of quoted interviewer ids, such as "'12','7'". GetInterviewerFilter
        /// rebuilds it, and CreateInterviewerCallStatGrids matches an agent by searching it for the
        /// quoted id.
        /// </summary>
        private string interviewerFilter = string.Empty;
        /// <summary>
        /// Filled by GetDateFilter in yyyy-MM-dd form. InitializeProntoReport appends T00:00:00 to
        /// it and parses the result with the sortable "s" pattern, so the text must keep that
        /// shape.
        /// </summary>
        private string fromDateFilter = string.Empty;
        private string toDateFilter = string.Empty;
        /// <summary>
        /// Time-window strings are written by GetTimeFilter. A blank value becomes empty, and an
        /// end of "00:00" also becomes empty.
        /// </summary>
        private string fromTimeFilter = string.Empty;
        private string toTimeFilter = string.Empty;
        /// <summary>
        /// Fixed en-CA culture used both to format today's date in GetDateFilter and to parse the
        /// filter strings. Date handling therefore stays the same whether the report language is
        /// English or French.
        /// </summary>
        private CultureInfo enCulture = new CultureInfo("en-CA");
        /// <summary>
        /// Wait thresholds passed to the package through addWaitList. InitializeProntoReport adds
        /// AcceptableWaitTime to this list before registering it.
        /// </summary>
        private List<uint> waitList = new List<uint>();
        private int timeSlotCount = 0;          // Nomber of time slot
        /// <summary>
        /// Copied from getCountOfTimeSlotNotEmpty after processing. CreateCallStatByTimeGrid uses
        /// it as its number of data rows, so it must equal the number of slots with at least one
        /// call that the grid's loop keeps.
        /// </summary>
        private int timeSlotNotEmptyCount = 0;  // Number of time slot containing talked call
        /// <summary>
        /// Copied from getInboundDateCount after processing. It sizes the data rows of
        /// CreateCallStatByDateGrid, whose loop keeps only dates with at least one call.
        /// </summary>
        private int dateCount = 0;              // Number of date containing talked call
        /// <summary>
        /// Copied from getAgentsCount once processAgents has run.
        /// </summary>
        private int agentsCount = 0;            // Total number of different agents

        /// <summary>
        /// Constructor of the inbound calls report.
        /// </summary>
        /// <param name="_config">report request configuration</param>
        /// <param name="_language">report language</param>
        /// <param name="_projectIndex">index of current project being processed</param>
        /// <param name="_includeTitleAndDesc">specifies whether the report grid titles and descriptions should be included in the results</param>
        /// <param name="_timeZoneId">time zone of the report</param>
        public IndoundCallsReport(Torrira.Reporting.GenericReportRequest.xml.Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId) : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // ToLower makes the match case-insensitive, so "fr" and "FR" both assign a fr-CA
            // CultureInfo to c. Any other language leaves c unchanged here.
            if (_language.ToLower() == "fr")
            {
                // Only the French case is handled in this constructor. Every other language keeps
                // whatever the base constructor set up.
                this.c = new CultureInfo("fr-CA");
            }
        }

        /// <summary>
        /// Runs a report.
        /// </summary>
        public List<ReportGrid> Execute()
        {
            // The order in which grids are added is the order they are returned: the summary grid,
            // then the time and date grids, then the per-agent grids.
            List<ReportGrid> reportGridsList = new List<ReportGrid>();

            // Must run before any Create method, because it builds prontoReporting and fills the
            // count fields that size the grids. If a history index is missing, it throws and no
            // grids are produced.
            this.InitializeProntoReport();

            // Create and add to the list a grid to display general statistic summary grid
            ReportGrid gridGeneralStat = new ReportGrid();
            // The summary grid is always built. With no projects it holds only title and
            // column-name rows.
            gridGeneralStat = this.CreateGeneralStatGrid();
            if (gridGeneralStat != null)
                reportGridsList.Add(gridGeneralStat);

            // Create and add to the list grids to display call statistics by date and time

            if (config.Layout.DisplayCallStatisticsDateTime == true)
            {
                // The time and date grids share one layout flag, so both appear or neither does,
                // with the time grid first.
                ReportGrid gridCallStatByTime = new ReportGrid();
                gridCallStatByTime = this.CreateCallStatByTimeGrid();
                if (gridCallStatByTime != null)
                    reportGridsList.Add(gridCallStatByTime);

                // The date grid follows the time grid and has no section title row of its own. The
                // time grid's title row covers both.
                ReportGrid gridCallStatByDate = new ReportGrid();
                gridCallStatByDate = this.CreateCallStatByDateGrid();
                if (gridCallStatByDate != null)
                    reportGridsList.Add(gridCallStatByDate);
            }

            // Create and add to the list grids to display call statistics by Agent and time a agent per time.
            if (config.Layout.DisplayCallStatisticsInterviewer == true)
            {
                // Returns a flat list with one time grid and one date grid for each agent that
                // passes the filter. The time grid is included only when the agent has schedule
                // entries.
                foreach (ReportGrid gridCallStatByAgent in this.CreateInterviewerCallStatGrids())
                    if (gridCallStatByAgent != null)
                        reportGridsList.Add(gridCallStatByAgent);
            }
            // The list can never be empty, because the summary grid is always added.
            return reportGridsList;
        }

        /// <summary>
        /// Initialize pronto report and report package.
        /// </summary>
        private void InitializeProntoReport()
        {
            // Create reporting manager for telephony
            ReportTelephonyMng reportingMng = new ReportTelephonyMng(Torrira.Data.Reporting.Manager.ReturnDecryptedConnectionString(((Torrira.Service.IConfiguration)Torrira.Service.ReportingConfigServices.ConfigService).GetString("TorriraSystemDB")));

            // Check index on history table
            if (reportingMng.hasIndexCreatedForReportExecution() == false)
            {
                // Stops before any query when the manager reports that the history tables lack the
                // index it checks for. The exception message is a translated text key.
                throw new Exception(Torrira.Data.Reporting.Manager.Translate("NoIndexOnHistoryTables"));

            }

            // Retreive filter parameter
            GetDateFilter();
            // Appending T00:00:00 to a yyyy-MM-dd string gives the sortable "s" form that
            // ParseExact requires. A date in any other shape, or an empty string, throws
            // FormatException here.
            string fromDateQuery = fromDateFilter + "T00:00:00";
            DateTime fromDate = new DateTime();
            // ParseExact with the invariant "s" pattern and enCulture parses the same text
            // whatever the report language.
            fromDate = DateTime.ParseExact(fromDateQuery, "s", enCulture);
            string toDateQuery = toDateFilter + "T00:00:00";
            DateTime toDate = new DateTime();
            // The end date is parsed the same way as the start date.
            toDate = DateTime.ParseExact(toDateQuery, "s", enCulture);
            // The end is moved to the following midnight so that the whole last day is covered.
            // When start and end are the same day, the range spans exactly 24 hours.
            toDate = toDate.AddDays(1.0);

            // Time to wait to be considered to be acceptable
            waitList.Add((uint)this.config.Layout.AcceptableWaitTime);

            // Get DNIS list
            System.Collections.Generic.List<int> projectList = new System.Collections.Generic.List<int>();
            // projectFilter becomes a comma-separated id string such as "3,8,15" for the package.
            // projectList holds the same ids as integers for the DNIS lookup.
            string projectFilter = string.Empty;
            foreach (Torrira.Reporting.GenericReportRequest.xml.Project project in config.Projects.ProjectCollection)
            {
                projectList.Add(project.id);
                // A comma is added only before the second and later ids, so a single project gives
                // "3" with no separator.
                if (projectFilter.Length > 0)
                    projectFilter += ",";
                projectFilter += project.id;
            }
            // DNIS names are collected as strings and passed to the package together with the
            // project ids.
            System.Collections.Generic.List<string> dnisList = new System.Collections.Generic.List<string>();
            // With IncludeAll, every DNIS name returned for the selected projects is taken in the
            // order returned, with no duplicate check.
            if (config.DnisFilter.IncludeAll == true)
            {
                DataSet dnisDataSet = Torrira.Data.Reporting.Manager.Dnis.GetDnis(projectList, false);
                // A null dataset, a dataset with no table, or a table with no rows leaves dnisList
                // empty.
                if (dnisDataSet != null && dnisDataSet.Tables.Count > 0 && dnisDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dnisDataSet.Tables[0].Rows)
                    {
                        dnisList.Add(dr["name"].ToString());
                    }
                }
            }
            else
            {
                // Names from the request are added once each; a repeated name is ignored.
                foreach (Torrira.Reporting.GenericReportRequest.xml.Dnis dnis in config.DnisFilter.DnisCollection)
                {
                    if (!dnisList.Contains(dnis.name.ToString()))
                        dnisList.Add(dnis.name.ToString());
                }
                // When the explicit filter gives no names, the code falls back to all DNIS names
                // of the selected projects, removing duplicates. An empty selection therefore
                // behaves like IncludeAll.
                if (dnisList.Count == 0)
                {
                    DataSet dnisDataSet = Torrira.Data.Reporting.Manager.Dnis.GetDnis(projectList, false);
                    if (dnisDataSet != null && dnisDataSet.Tables.Count > 0 && dnisDataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dnisDataSet.Tables[0].Rows)
                        {
                            if (!dnisList.Contains(dr["name"].ToString()))
                                dnisList.Add(dr["name"].ToString());
                        }
                    }
                }
            }

            // Create Pronto report
            prontoReporting = reportingMng.CreateInboundDNISReportPackage(projectFilter, dnisList, fromDate, toDate, (int)this.timeZoneId);

            // retreive schedule time
            int hStart = 0;
            // The start of the window defaults to 00:00. A configured start time is parsed, and
            // only its hour and minute are used.
            int mStart = 0;
            // DateTime.Parse uses the current culture and throws on text it cannot read.
            if (string.IsNullOrEmpty(config.TimeFilter.startTime) == false)
            {
                var startDate = DateTime.Parse(config.TimeFilter.startTime);
                hStart = startDate.Hour;
                mStart = startDate.Minute;
            }
            // The end of the window defaults to 23:59, the last minute of the day.
            int hEnd = 23;
            int mEnd = 59;
            // An end of "00:00" is treated like no end. The window then runs to 23:59 instead of
            // ending at its own start.
            if (string.IsNullOrEmpty(config.TimeFilter.endTime) == false && config.TimeFilter.endTime != "00:00")
            {
                var endDate = DateTime.Parse(config.TimeFilter.endTime);
                hEnd = endDate.Hour;
                mEnd = endDate.Minute;
            }
            // Create schedule for report
            Schedule sched = Schedule.CreateSchedule(new DayTime(hStart, mStart, hEnd, mEnd), 30);

            // Perform calculation

            prontoReporting.addWaitList(waitList);
            // The wait list and schedule are registered before processCall, processSchedule and
            // processAgents run, in that order. All four counts below are read only after these
            // steps.
            prontoReporting.addSchedule(sched);
            // The three process calls run in a fixed order: calls, then schedule, then agents.
            prontoReporting.processCall();
            prontoReporting.processSchedule();
            prontoReporting.processAgents();
            // The schedule object built above answers the two slot counts. The package answers the
            // date and agent counts.
            timeSlotCount = sched.getCountOfTimeSlot();
            timeSlotNotEmptyCount = sched.getCountOfTimeSlotNotEmpty();
            // dateCount later sizes the by-date grid.
            dateCount = prontoReporting.getInboundDateCount();
            agentsCount = prontoReporting.getAgentsCount();
        }

        /// <summary>
        /// Creates grid with general statistics
        /// </summary>
        private ReportGrid CreateGeneralStatGrid()
        {
            // Setup default value of the matrix size
            int MATRIXWIDTH = 19;                   // Number of column in the grid       
            // Height is 5 plus the project count. That covers the title, description, group header
            // and column-name rows (0 to 3), one row per project, and a Total row. With 3
            // projects, rows 4 to 6 hold data, row 7 is Total, and the height is 8.
            int MATRIXHEIGHT = 0;                   // Number of rows in the grid. This number is modified latter according to the number of projects selected
            // Counts the four fixed rows above the data plus the Total row below it.
            int NB_ROWS_FOR_HEADERS = 5;            // Number of rows for titles, headers with column name and total

            // Reset the number of row that will be use in the grid
            IEnumerator<KeyValuePair<int, CProjectInboundScheduledReport>> projectSchedEnumerator = prontoReporting.getProjectInboundScheduledEnumerator();
            // The project count from the package must equal the number of entries the enumerator
            // yields, or the rows would not fit the height.
            int indexInPronto = prontoReporting.getNumberOfInboundProjects();
            MATRIXHEIGHT = NB_ROWS_FOR_HEADERS + indexInPronto;

            // ProjectIndex 0 and a 19-column width match the header labels written at row 3.
            ReportGrid summaryReportGrid = new ReportGrid();
            summaryReportGrid.ProjectIndex = 0;
            summaryReportGrid.MatrixWidth = MATRIXWIDTH;
            summaryReportGrid.MatrixHeight = MATRIXHEIGHT;
            ReportGrid.GridElement[,] summaryMatrix = summaryReportGrid.Matrix;

            // Column 0 gets a cell in every row, because the title rows use only column 0,
            // stretched across the full width. Other columns start at the column-name row, so
            // their cells in rows 0 to 2 are never created or accessed.
            for (int i = 0; i < summaryReportGrid.MatrixWidth; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < summaryReportGrid.MatrixHeight; j++)
                    {
                        summaryMatrix[i, j] = new ReportGrid.GridElement();
                        summaryMatrix[i, j].Width = 1;
                        summaryMatrix[i, j].Height = 1;
                        summaryMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                else
                {
                    // Columns 1 to 18 start at row 3, the first row in which they hold text.
                    for (int j = 3; j < summaryReportGrid.MatrixHeight; j++)
                    {
                        summaryMatrix[i, j] = new ReportGrid.GridElement();
                        summaryMatrix[i, j].Width = 1;
                        summaryMatrix[i, j].Height = 1;
                        summaryMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            // The title row carries ReportGridTitle and NewRow, and spans all 19 columns through
            // Width.
            summaryMatrix[0, 0].Text = Torrira.Data.Reporting.Manager.Translate("GeneralStatisticSectionHeader", ReportLanguage);
            summaryMatrix[0, 0].ElementTypes.Add((ReportGrid.GridElement.ElementType.ReportGridTitle));
            summaryMatrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            summaryMatrix[0, 0].Width = MATRIXWIDTH;

            // "&nbsp;" is an HTML non-breaking space. It gives a visible blank row typed
            // ReportGridDescription.
            summaryMatrix[0, 1].Text = "&nbsp;";
            summaryMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            summaryMatrix[0, 1].Width = MATRIXWIDTH;

            // The group header row spans the full width, just above the column names.
            summaryMatrix[0, 2].Text = Torrira.Data.Reporting.Manager.Translate("GeneralStatisticGridHeaderByProject", ReportLanguage);
            summaryMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridHeader);
            summaryMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            summaryMatrix[0, 2].Width = MATRIXWIDTH;

            // Line names
            summaryMatrix[0, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ProjectName", ReportLanguage);
            // Column labels run from 1 to 18. The per-project and Total values below must follow
            // this same column order.
            summaryMatrix[1, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_InboubdCall", ReportLanguage);
            summaryMatrix[2, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsDroppedDuringGreeting", ReportLanguage);
            summaryMatrix[3, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_RoutableCalls", ReportLanguage);
            summaryMatrix[4, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_RoutedCalls", ReportLanguage);
            summaryMatrix[5, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsDroppedAfterGreeting", ReportLanguage);
            summaryMatrix[6, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalCallsDropped", ReportLanguage);
            summaryMatrix[7, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_EfficiencyPercent", ReportLanguage);
            summaryMatrix[8, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_DropRate", ReportLanguage);
            summaryMatrix[9, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsWithoutWait", ReportLanguage);
            summaryMatrix[10, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsWithWait", ReportLanguage);
            // The acceptable wait threshold is placed between two translated fragments. A
            // threshold of 20 gives the first fragment, then "20", then the second fragment.
            summaryMatrix[11, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsWithWaitLessThenP1", ReportLanguage) + config.Layout.AcceptableWaitTime.ToString() + Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsWithWaitLessThenP2", ReportLanguage);
            summaryMatrix[12, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_PercentCallsWithWaitLessThenP1", ReportLanguage) + config.Layout.AcceptableWaitTime.ToString() + Torrira.Data.Reporting.Manager.Translate("InboubdCalls_PercentCallsWithWaitLessThenP2", ReportLanguage);
            summaryMatrix[13, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_WaitTimeAvg", ReportLanguage);
            summaryMatrix[14, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TalkTimeAvg", ReportLanguage);
            summaryMatrix[15, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalTalkTime", ReportLanguage);
            summaryMatrix[16, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaxWaitTime", ReportLanguage);
            summaryMatrix[17, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaxTalkedTime", ReportLanguage);
            summaryMatrix[18, 3].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_CallsWhileClosing", ReportLanguage);

            // The first header cell gets FirstColumnHeader; the cells after it get ColumnHeader or
            // FetchUpHeader.
            summaryMatrix[0, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.FirstColumnHeader);
            summaryMatrix[0, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            // Columns 3, 4 and 7 (routable, routed and efficiency) use FetchUpHeader; columns 1 to
            // 17 otherwise use ColumnHeader. Column 18 is handled after the loop with
            // LastColumnHeader.
            for (int i = 1; i < 18; i++)
            {
                if (i == 3 || i == 4 || i == 7)
                {
                    // The same three columns use FetchUpCell in the data and Total rows below.
                    summaryMatrix[i, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpHeader);
                    summaryMatrix[i, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }
                else
                {
                    summaryMatrix[i, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
                    summaryMatrix[i, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }
            }
            summaryMatrix[18, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.LastColumnHeader);
            summaryMatrix[18, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);



            // With no projects, only the header rows are filled and no Total row is written.
            if (indexInPronto > 0)
            {
                // Initialize variable
                int projectCallTaken = 0;
                // Per-project values are overwritten on each pass. Their "Total" counterparts add
                // up across projects and feed the Total row.
                int projectCallAbandoned = 0;
                int projectCallTakenTotal = 0;
                int projectCallAbandonedTotal = 0;
                int projectCallRouted = 0;
                int projectCallRoutedTotal = 0;
                int projectCallDropAfterConnection = 0;
                int projectCallDropAfterConnectionTotal = 0;
                int projectCallDropTotal = 0;
                int projectCallDropTotalTotal = 0;
                int projectCallTakenTotalMinusAbandoned = 0;
                int projectCallTakenTotalMinusAbandonedTotal = 0;
                double projectPercentEfficiency = 0;
                double projectPercentEfficiencyTotal = (double)0;
                double projectPercentAbandonment = 0;
                double projectPercentAbandonmentTotal = (double)0;
                int projectCallWaitedForAgent = 0;
                int projectCallWaitedForAgentTotal = 0;
                int projectCallWaitedTTAcceptable = 0;
                int projectCallWaitedTTAcceptableTotal = 0;
                int projectCallWaitedTTNotAcceptable = 0;
                int projectCallWaitedTTNotAcceptableTotal = 0;
                int projectAverageWaitTime = 0;
                // The average-time totals hold sums of routed count × average, not averages. They
                // are divided by total routed calls at the end to give a weighted mean.
                int projectAverageWaitTimeTotal = 0;
                int projectAverageTalkTime = 0;
                int projectAverageTalkTimeTotal = 0;
                int projectTotalTalkTime = 0;
                int projectTotalTalkTimeTotal = 0;
                double percentAcceptableWaiting = (double)0;
                double percentAcceptableWaitingTotal = (double)0;
                int projectMaxWaitTime = 0;
                int projectMaxWaitTimeTotal = 0;
                int projectMaxTalkTime = 0;
                int projectMaxTalkTimeTotal = 0;
                int projectNbOutOfSchedule = 0;
                int projectTotalNbOutOfSchedule = 0;
                // index starts at the column-name row and is increased before use, so the first
                // project lands in row 4.
                int index = 3;
                while (projectSchedEnumerator.MoveNext())
                {
                    // Each project takes the next row, so the row order follows the enumerator's
                    // order.
                    index++;
                    KeyValuePair<int, CProjectInboundScheduledReport> entry = (KeyValuePair<int, CProjectInboundScheduledReport>)projectSchedEnumerator.Current;
                    CProjectInboundScheduledReport reportProject = entry.Value;
                    // process() is called on each project report before any of its getters are
                    // read.
                    reportProject.process();

                    // Get data
                    projectCallTaken = (int)(reportProject.getNumberOfCall());
                    // Each count is cast from the getter's result to int before it is summed.
                    projectCallTakenTotal += projectCallTaken;
                    projectCallRouted = (int)(reportProject.getNumberOfCallToAgent());
                    projectCallRoutedTotal += projectCallRouted;
                    projectCallAbandoned = (int)(reportProject.getNumberDropCall());
                    projectCallAbandonedTotal += projectCallAbandoned;
                    projectCallDropAfterConnection = (int)(reportProject.getNumberOfDropInIVR());
                    projectCallDropAfterConnectionTotal += projectCallDropAfterConnection;
                    // Total drops = IVR drops + dropped calls; for example, 4 + 6 = 10 in column
                    // 6.
                    projectCallDropTotal = projectCallDropAfterConnection + projectCallAbandoned;
                    projectCallDropTotalTotal += projectCallDropTotal;
                    // Routable calls = routed + dropped; for example, 80 + 20 = 100 in column 3.
                    // The efficiency percentage uses the same denominator.
                    projectCallTakenTotalMinusAbandoned = projectCallRouted + projectCallAbandoned;
                    projectCallTakenTotalMinusAbandonedTotal += projectCallTakenTotalMinusAbandoned;
                    // Calls that waited for an agent fill column 10.
                    projectCallWaitedForAgent = (int)(reportProject.getNumberOfCallWaitingForAgent());
                    projectCallWaitedForAgentTotal += projectCallWaitedForAgent;
                    // projectCallWaitedTTAcceptable holds the no-wait count shown in column 9.
                    projectCallWaitedTTAcceptable = (int)(reportProject.getNumberOfCallNotWaitingForAgent());
                    projectCallWaitedTTAcceptableTotal += projectCallWaitedTTAcceptable;
                    // projectCallWaitedTTNotAcceptable holds the count of calls waiting less than
                    // AcceptableWaitTime, shown in column 11 and used in the percentage in column
                    // 12.
                    projectCallWaitedTTNotAcceptable = (int)(reportProject.getNumberOfCallWaitingLessThan((uint)config.Layout.AcceptableWaitTime));
                    projectCallWaitedTTNotAcceptableTotal += projectCallWaitedTTNotAcceptable;
                    projectAverageWaitTime = (int)(reportProject.getAverageWaitingTime());
                    // Weighted by routed calls: a project with 10 routed calls averaging 60 adds
                    // 600. The Total row's average is then a per-call mean rather than a mean of
                    // project averages.
                    projectAverageWaitTimeTotal += projectCallRouted * projectAverageWaitTime;
                    projectAverageTalkTime = (int)(reportProject.getAverageTalkTime());
                    projectAverageTalkTimeTotal += projectCallRouted * projectAverageTalkTime;
                    projectTotalTalkTime = (int)(reportProject.getTotalTalkTime());
                    projectTotalTalkTimeTotal += projectTotalTalkTime;
                    projectMaxWaitTime = (int)(reportProject.getMaxWaitingTime());
                    // The Total row's maxima are the largest single-project maxima seen so far.
                    if (projectMaxWaitTimeTotal < projectMaxWaitTime)
                    {
                        projectMaxWaitTimeTotal = projectMaxWaitTime;
                    }
                    projectMaxTalkTime = (int)(reportProject.getMaxTalkTime());
                    if (projectMaxTalkTimeTotal < projectMaxTalkTime)
                    {
                        projectMaxTalkTimeTotal = projectMaxTalkTime;
                    }
                    // Adds the counts from getHigherOutSchedule and getLowerOutSchedule. The sum
                    // fills the last column and adds to the Total.
                    projectNbOutOfSchedule = reportProject.getHigherOutSchedule() + reportProject.getLowerOutSchedule();
                    projectTotalNbOutOfSchedule += projectNbOutOfSchedule;

                    // calculation
                    if (projectCallRouted != 0 && (projectCallAbandoned + projectCallRouted) != 0)
                    {
                        // Efficiency = routed / (dropped + routed) × 100, so 80 routed and 20
                        // dropped give 80.00. With 0 routed, the else branch sets 0 and no
                        // division happens.
                        projectPercentEfficiency = ((double)projectCallRouted / (double)(projectCallAbandoned + projectCallRouted)) * 100;
                    }
                    else
                    {
                        projectPercentEfficiency = 0;
                    }
                    // Total efficiency is recomputed from the running sums on every pass. Only the
                    // value after the last project reaches the Total row.
                    if (projectCallRoutedTotal != 0 && projectCallTakenTotalMinusAbandonedTotal != 0)
                    {
                        projectPercentEfficiencyTotal = ((double)projectCallRoutedTotal / (double)(projectCallTakenTotalMinusAbandonedTotal)) * 100;
                    }
                    else
                    {
                        projectPercentEfficiencyTotal = 0;
                    }
                    // The drop rate is the complement of efficiency, so 80.00 gives 20.00. When
                    // efficiency is 0 because nothing was routed, the rate shows 100.00.
                    projectPercentAbandonment = (double)100 - projectPercentEfficiency;
                    projectPercentAbandonmentTotal = (double)100 - projectPercentEfficiencyTotal;
                    // (under-threshold + no-wait) / routed × 100. With 50 routed, 10 no-wait and
                    // 30 under the threshold, the result is 80.00. A result of 0 is used when both
                    // counts are zero or nothing was routed.
                    if ((projectCallWaitedTTNotAcceptable != 0 || projectCallWaitedTTAcceptable != 0) && projectCallRouted != 0)
                    {
                        percentAcceptableWaiting = ((double)projectCallWaitedTTNotAcceptable + (double)projectCallWaitedTTAcceptable) / (double)projectCallRouted * 100;
                    }
                    else
                    {
                        percentAcceptableWaiting = 0;
                    }
                    // Same formula over the running totals. As with efficiency, only the final
                    // pass reaches the Total row.
                    if ((projectCallWaitedTTNotAcceptableTotal != 0 || projectCallWaitedTTAcceptableTotal != 0) && projectCallRoutedTotal != 0)
                    {
                        percentAcceptableWaitingTotal = ((double)projectCallWaitedTTNotAcceptableTotal + (double)projectCallWaitedTTAcceptableTotal) / (double)projectCallRoutedTotal * 100;
                    }
                    else
                    {
                        percentAcceptableWaitingTotal = 0;
                    }

                    // Values filling
                    summaryMatrix[0, index].Text = reportProject.getProjectName();
                    // Values are written in the header's column order. Counts use ToString,
                    // percentages use N2, and durations go through TimeToString.
                    summaryMatrix[1, index].Text = projectCallTaken.ToString();
                    summaryMatrix[2, index].Text = projectCallDropAfterConnection.ToString();
                    summaryMatrix[3, index].Text = projectCallTakenTotalMinusAbandoned.ToString();
                    summaryMatrix[4, index].Text = projectCallRouted.ToString();
                    summaryMatrix[5, index].Text = projectCallAbandoned.ToString();
                    summaryMatrix[6, index].Text = projectCallDropTotal.ToString();
                    // N2 gives two decimals using the current thread culture's separators.
                    summaryMatrix[7, index].Text = projectPercentEfficiency.ToString("N2");
                    summaryMatrix[8, index].Text = projectPercentAbandonment.ToString("N2");
                    summaryMatrix[9, index].Text = projectCallWaitedTTAcceptable.ToString();
                    summaryMatrix[10, index].Text = projectCallWaitedForAgent.ToString();
                    summaryMatrix[11, index].Text = projectCallWaitedTTNotAcceptable.ToString();
                    summaryMatrix[12, index].Text = percentAcceptableWaiting.ToString("N2");
                    // The time getters are cast to int and treated as seconds by TimeToString.
                    summaryMatrix[13, index].Text = TimeToString(projectAverageWaitTime);
                    summaryMatrix[14, index].Text = TimeToString(projectAverageTalkTime);
                    summaryMatrix[15, index].Text = TimeToString(projectTotalTalkTime);
                    summaryMatrix[16, index].Text = TimeToString(projectMaxWaitTime);
                    summaryMatrix[17, index].Text = TimeToString(projectMaxTalkTime);
                    summaryMatrix[18, index].Text = projectNbOutOfSchedule.ToString();

                    // The project name cell ends with NewColumn, so the renderer moves on to
                    // column 1.
                    summaryMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                    summaryMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;

                    // Even row indices use the lowlight style. With the first project on row 4,
                    // the rows alternate lowlight, normal, lowlight, and so on.
                    if (index % 2 == 0)
                        summaryMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeaderLowlight);
                    else
                        summaryMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeader);
                    // The data columns repeat the header rule: columns 3, 4 and 7 always use
                    // FetchUpCell whatever the stripe, and the others follow the row's stripe.
                    for (int i = 1; i < 19; i++)
                    {
                        if (i == 3 || i == 4 || i == 7)
                            summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpCell);
                        else if (index % 2 == 0)
                            summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.CellLowlight);
                        else
                            summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Cell);

                        // Percentages in columns 7, 8 and 12 are Decimal. Column 1 and the
                        // duration columns 13 to 17 are Text, and the rest are Integer.
                        if (i == 7 || i == 8 || i == 12)
                            summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                        else if (i == 1 || i == 13 || i == 14 || i == 15 || i == 16 || i == 17)
                            summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                        else
                            summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;

                        summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                    }

                }

                // The Total row follows the last project row, at 4 + project count, which is the
                // last row of the matrix.
                index++;
                // The Total label cell ends with NewRow rather than NewColumn, as the first cell
                // of each header row does.
                summaryMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);
                summaryMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                summaryMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;
                for (int i = 1; i < 19; i++)
                {
                    if (i == 3 || i == 4 || i == 7)
                        summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpCell);
                    else
                        summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);

                    if (i == 7 || i == 8 || i == 12)
                        summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    else if (i == 1 || i == 13 || i == 14 || i == 15 || i == 16 || i == 17)
                        summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                    else
                        summaryMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;
                    summaryMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }


                // The Total values mirror the per-project columns but are taken from the running
                // sums and maxima.
                summaryMatrix[0, index].Text = Torrira.Data.Reporting.Manager.Translate("Total", ReportLanguage);
                summaryMatrix[1, index].Text = projectCallTakenTotal.ToString();
                summaryMatrix[2, index].Text = projectCallDropAfterConnectionTotal.ToString();
                summaryMatrix[3, index].Text = projectCallTakenTotalMinusAbandonedTotal.ToString();
                // Total cells in columns 3, 4 and 7 get FetchUpHeader on top of the FetchUpCell
                // added in the loop above.
                summaryMatrix[3, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpHeader);
                summaryMatrix[4, index].Text = projectCallRoutedTotal.ToString();
                summaryMatrix[4, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpHeader);
                summaryMatrix[5, index].Text = projectCallAbandonedTotal.ToString();
                summaryMatrix[6, index].Text = projectCallDropTotalTotal.ToString();
                summaryMatrix[7, index].Text = projectPercentEfficiencyTotal.ToString("N2");
                summaryMatrix[7, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.FetchUpHeader);
                summaryMatrix[8, index].Text = projectPercentAbandonmentTotal.ToString("N2");
                summaryMatrix[9, index].Text = projectCallWaitedTTAcceptableTotal.ToString();
                summaryMatrix[10, index].Text = projectCallWaitedForAgentTotal.ToString();
                summaryMatrix[11, index].Text = projectCallWaitedTTNotAcceptableTotal.ToString();
                summaryMatrix[12, index].Text = percentAcceptableWaitingTotal.ToString("N2");
                // Weighted mean wait = sum(routed × average) / total routed. Projects with 10
                // routed at 60 and 30 routed at 100 give (600 + 3000) / 40 = 90.
                double averageTimeValue = 0;
                // Left at 0 when either the weighted sum or the routed total is 0, which avoids
                // dividing by zero.
                if (projectAverageWaitTimeTotal != 0 && projectCallRoutedTotal != 0)
                    averageTimeValue = (double)projectAverageWaitTimeTotal / (double)projectCallRoutedTotal;
                // Adding 0.5 before the int cast rounds half up for these non-negative values;
                // 89.5 becomes 90.
                summaryMatrix[13, index].Text = TimeToString((int)(averageTimeValue + 0.5));
                averageTimeValue = 0;
                if (projectAverageTalkTimeTotal != 0 && projectCallRoutedTotal != 0)
                    averageTimeValue = (double)projectAverageTalkTimeTotal / (double)projectCallRoutedTotal;
                summaryMatrix[14, index].Text = TimeToString((int)(averageTimeValue + 0.5));
                // Total talk time is a plain sum of the project totals.
                summaryMatrix[15, index].Text = TimeToString(projectTotalTalkTimeTotal);
                // The maxima in the Total row are the largest values over all projects, not sums.
                summaryMatrix[16, index].Text = TimeToString(projectMaxWaitTimeTotal);
                summaryMatrix[17, index].Text = TimeToString(projectMaxTalkTimeTotal);
                // Out-of-schedule counts are summed across projects.
                summaryMatrix[18, index].Text = projectTotalNbOutOfSchedule.ToString();
            }

            // Prevent the report title and description from displaying in the report results
            if (summaryReportGrid != null) summaryReportGrid.IncludeTitleAndDesc = false;

            // Returned with IncludeTitleAndDesc set to false, since the grid carries its own title
            // rows.
            return summaryReportGrid;
        }

        /// <summary>
        /// Creates grid with call statistics by time.
        /// </summary>
        private ReportGrid CreateCallStatByTimeGrid()
        {
            // Setup default value of the matrix size
            int MATRIXWIDTH = 10;                   // Number of column in the grid       
            // Height is 6 plus the non-empty slot count. That covers the spacer, section title,
            // spacer, grid header and column names (rows 0 to 4), the data rows, and Total. With 8
            // slots, rows 5 to 12 are data and row 13 is Total.
            int MATRIXHEIGHT = 4;                   // Number of rows in the grid. This number is modified latter according to the number of projects selected
            int NB_ROWS_FOR_HEADERS = 6;            // Number of rows for titles and headers with column name

            // Reset the number of row that will be use in the grid
            IEnumerator<KeyValuePair<ScheduleEntry, ScheduleReport>> projSchedEnumerator = prontoReporting.getInboundScheduledEnumerator();
            // This count must equal the number of slots with at least one call, because the loop
            // below writes only those slots.
            int indexInPronto = timeSlotNotEmptyCount;
            MATRIXHEIGHT = NB_ROWS_FOR_HEADERS + indexInPronto;

            // Built the same way as the summary grid, with 10 columns.
            ReportGrid statByTimeReportGrid = new ReportGrid();
            statByTimeReportGrid.ProjectIndex = 0;
            statByTimeReportGrid.MatrixWidth = MATRIXWIDTH;
            statByTimeReportGrid.MatrixHeight = MATRIXHEIGHT;
            ReportGrid.GridElement[,] statByTimeMatrix = statByTimeReportGrid.Matrix;

            // Column 0 has cells in every row; other columns start at row 4, the column-name row.
            for (int i = 0; i < statByTimeReportGrid.MatrixWidth; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < statByTimeReportGrid.MatrixHeight; j++)
                    {
                        statByTimeMatrix[i, j] = new ReportGrid.GridElement();
                        statByTimeMatrix[i, j].Width = 1;
                        statByTimeMatrix[i, j].Height = 1;
                        statByTimeMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                else
                {
                    // Columns 1 to 9 start at the column-name row; the rows above use only column
                    // 0.
                    for (int j = 4; j < statByTimeReportGrid.MatrixHeight; j++)
                    {
                        statByTimeMatrix[i, j] = new ReportGrid.GridElement();
                        statByTimeMatrix[i, j].Width = 1;
                        statByTimeMatrix[i, j].Height = 1;
                        statByTimeMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            // Rows 0 to 3 are a spacer, the section title shared by the time and date grids, a
            // spacer, and this grid's header. Each uses only column 0, spanning all 10 columns.
            statByTimeMatrix[0, 0].Text = "&nbsp;";
            statByTimeMatrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            statByTimeMatrix[0, 0].Width = MATRIXWIDTH;

            // This section title appears once, here, for both the time and date grids.
            statByTimeMatrix[0, 1].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByDateTimeSectionHeader", ReportLanguage);
            statByTimeMatrix[0, 1].ElementTypes.Add((ReportGrid.GridElement.ElementType.ReportGridTitle));
            statByTimeMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            statByTimeMatrix[0, 1].Width = MATRIXWIDTH;

            statByTimeMatrix[0, 2].Text = "&nbsp;";
            statByTimeMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            statByTimeMatrix[0, 2].Width = MATRIXWIDTH;

            // The grid header sits directly above the column names.
            statByTimeMatrix[0, 3].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByTimeGridHeader", ReportLanguage);
            statByTimeMatrix[0, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridHeader);
            statByTimeMatrix[0, 3].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            statByTimeMatrix[0, 3].Width = MATRIXWIDTH;

            // Column labels 0 to 9; the per-slot and Total values below follow the same order.
            statByTimeMatrix[0, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_Time", ReportLanguage);
            statByTimeMatrix[1, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalCalls", ReportLanguage);
            statByTimeMatrix[2, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectedCalls", ReportLanguage);
            statByTimeMatrix[3, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_LostCalls", ReportLanguage);
            statByTimeMatrix[4, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgTalkTime", ReportLanguage);
            statByTimeMatrix[5, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MimimumTalkTime", ReportLanguage);
            statByTimeMatrix[6, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaximumTalkTime", ReportLanguage);
            statByTimeMatrix[7, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgWaitTime", ReportLanguage);
            statByTimeMatrix[8, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgPostCall", ReportLanguage);
            statByTimeMatrix[9, 4].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectionRate", ReportLanguage);

            statByTimeMatrix[0, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.FirstColumnHeader);
            statByTimeMatrix[0, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            // Columns 1 to 9 all use ColumnHeader. Unlike the summary grid, this grid has no
            // LastColumnHeader.
            for (int i = 1; i < 9; i++)
            {
                statByTimeMatrix[i, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
                statByTimeMatrix[i, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
            }
            // Column 9, the connection rate, ends the header row.
            statByTimeMatrix[9, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
            statByTimeMatrix[9, 4].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            // With no non-empty slots, no data or Total row is written.
            if (indexInPronto > 0)
            {
                int totalCallTaken = 0;
                int totalCallRoutedTotal = 0;
                int totalCallAbandonedTotal = 0;
                int totalCallTakenTime = 0;
                // The minimum starts at 0 and 0 counts as "not yet set", so the first kept slot's
                // minimum is taken. Minimums of 40, 25 and 60 give 25.
                int totalCallMinTakenTime = 0;
                int totalCallMaxTakenTime = 0;
                int totalCallWaitedTime = 0;
                int totalCallWrapUpTime = 0;
                double totalPercentEfficiency = 0;
                // index starts at 4 and increases only for kept slots, so data rows stay
                // contiguous when empty slots are skipped.
                int index = 4;

                int callTaken = 0;
                int callRoutedTotal = 0;
                int callAbandonedTotal = 0;
                int averageTime = 0;
                int minTime = 0;
                int maxTime = 0;
                int callWaitedTime = 0;
                int wrapUpTime = 0;
                double percentEfficiency = 0;
                int wrapUpTimeConvertedInSeconds = 0;

                while (projSchedEnumerator.MoveNext())
                {
                    ScheduleEntry entry = (ScheduleEntry)projSchedEnumerator.Current.Key;
                    // Slots with no calls are skipped entirely: they get no row and add nothing to
                    // any total.
                    if (projSchedEnumerator.Current.Value.getNumberOfCall() > 0)
                    {
                        index++;
                        // Each count is read again from Current.Value; the enumerator is not
                        // advanced within one pass.
                        callTaken = (int)(projSchedEnumerator.Current.Value.getNumberOfCall());
                        totalCallTaken += callTaken;
                        callRoutedTotal = (int)(projSchedEnumerator.Current.Value.getNumberOfCallToAgent());
                        totalCallRoutedTotal += callRoutedTotal;
                        callAbandonedTotal = (int)(projSchedEnumerator.Current.Value.getNumberDropCall());
                        totalCallAbandonedTotal += callAbandonedTotal;
                        averageTime = (int)(projSchedEnumerator.Current.Value.getAverageTalkTime());
                        // Talk time is weighted by routed calls: 10 routed at 60 adds 600 toward
                        // the weighted mean in the Total row.
                        totalCallTakenTime += callRoutedTotal * averageTime;
                        minTime = (int)(projSchedEnumerator.Current.Value.getMinTalkTime());
                        // A later slot replaces the minimum when its value is smaller, or when the
                        // stored value is still 0.
                        if (totalCallMinTakenTime == 0 || totalCallMinTakenTime > minTime)
                        {
                            totalCallMinTakenTime = minTime;
                        }
                        maxTime = (int)(projSchedEnumerator.Current.Value.getMaxTalkTime());
                        if (totalCallMaxTakenTime < maxTime)
                        {
                            totalCallMaxTakenTime = maxTime;
                        }
                        // The wait sum is weighted by routed calls in the same way, and skipped
                        // when either factor is 0.
                        callWaitedTime = (int)(projSchedEnumerator.Current.Value.getAverageWaitTime());
                        if (callRoutedTotal != 0 && callWaitedTime != 0)
                            totalCallWaitedTime += callRoutedTotal * callWaitedTime;
                        // The average wrap-up from the slot report is in thousandths of the
                        // seconds TimeToString takes.
                        wrapUpTime = (int)(projSchedEnumerator.Current.Value.getAverageWrapUpTime());
                        if (callRoutedTotal != 0 && wrapUpTime != 0)
                            totalCallWrapUpTime += callRoutedTotal * wrapUpTime;
                        wrapUpTimeConvertedInSeconds = 0;
                        // Divides by 1000 and adds 0.5 to round to whole seconds: 12345 gives 12,
                        // and 12500 gives 13.
                        if (wrapUpTime != 0)
                            wrapUpTimeConvertedInSeconds = (int)((double)wrapUpTime / 1000.0 + 0.5);
                        if (callRoutedTotal != 0 && callTaken != 0)
                        {
                            // The connection rate here is routed calls over all calls in the slot,
                            // so 40 of 50 gives 80.00. The summary grid instead divides by routed
                            // + dropped.
                            percentEfficiency = ((double)callRoutedTotal / (double)(callTaken)) * 100;
                        }
                        else
                        {
                            percentEfficiency = 0;
                        }
                        // Recomputed from the running totals on each pass; the last value fills
                        // the Total row.
                        if (totalCallRoutedTotal != 0 && totalCallTaken != 0)
                        {
                            totalPercentEfficiency = ((double)totalCallRoutedTotal / (double)totalCallTaken) * 100;
                        }
                        else
                        {
                            totalPercentEfficiency = 0;
                        }

                        // Values filling
                        statByTimeMatrix[0, index].Text = string.Format("{0:00}:{1:00}", entry.hours, entry.min);
                        // The slot label above uses {0:00}:{1:00}, so hour 9 and minute 30 show as
                        // 09:30. The value columns follow the header order from row 4.
                        statByTimeMatrix[1, index].Text = callTaken.ToString();
                        statByTimeMatrix[2, index].Text = callRoutedTotal.ToString();
                        statByTimeMatrix[3, index].Text = callAbandonedTotal.ToString();
                        statByTimeMatrix[4, index].Text = TimeToString(averageTime);
                        statByTimeMatrix[5, index].Text = TimeToString(minTime);
                        statByTimeMatrix[6, index].Text = TimeToString(maxTime);
                        statByTimeMatrix[7, index].Text = TimeToString(callWaitedTime);
                        // Wrap-up is shown as rounded seconds, not as the raw value.
                        statByTimeMatrix[8, index].Text = TimeToString(wrapUpTimeConvertedInSeconds);
                        statByTimeMatrix[9, index].Text = percentEfficiency.ToString("N2");
                        statByTimeMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        statByTimeMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;

                        // The first data row is 5, which is odd, so striping starts with the
                        // normal style here.
                        if (index % 2 == 0)
                            statByTimeMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeaderLowlight);
                        else
                            statByTimeMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeader);

                        for (int i = 1; i < 10; i++)
                        {
                            if (index % 2 == 0)
                                statByTimeMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.CellLowlight);
                            else
                                statByTimeMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Cell);

                            // Column 9 is Decimal. Columns 1 and 4 to 8 are Text, and columns 2
                            // and 3 are Integer.
                            if (i == 9)
                                statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                            else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                                statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                            else
                                statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;

                            statByTimeMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        }
                    }
                }

                // The Total row follows the last kept slot, at 5 + non-empty slot count.
                index++;
                statByTimeMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);
                statByTimeMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                statByTimeMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;
                for (int i = 1; i < 10; i++)
                {
                    // Every Total cell uses TotalCell, as this grid has no FetchUp columns.
                    statByTimeMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);

                    if (i == 9)
                        statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                        statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                    else
                        statByTimeMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;
                    statByTimeMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }

                double result = 0;
                statByTimeMatrix[0, index].Text = Torrira.Data.Reporting.Manager.Translate("Total", ReportLanguage);
                statByTimeMatrix[1, index].Text = totalCallTaken.ToString();
                statByTimeMatrix[2, index].Text = totalCallRoutedTotal.ToString();
                statByTimeMatrix[3, index].Text = totalCallAbandonedTotal.ToString();
                // Weighted mean talk time over all kept slots: two slots with 10 routed at 60 and
                // 30 routed at 100 give 3600 / 40 = 90.
                result = 0;
                if (totalCallTakenTime != 0 && totalCallRoutedTotal != 0)
                    result = (double)totalCallTakenTime / (double)totalCallRoutedTotal;
                statByTimeMatrix[4, index].Text = TimeToString((int)(result + 0.5));
                statByTimeMatrix[5, index].Text = TimeToString(totalCallMinTakenTime);
                statByTimeMatrix[6, index].Text = TimeToString(totalCallMaxTakenTime);
                result = 0;
                if (totalCallWaitedTime != 0 && totalCallRoutedTotal != 0)
                    result = (double)totalCallWaitedTime / (double)totalCallRoutedTotal;
                statByTimeMatrix[7, index].Text = TimeToString((int)(result + 0.5));
                result = 0;
                // The total wrap-up mean divides the weighted thousandths by total routed calls,
                // then by 1000. Ten routed at 12000 and ten at 14000 give 13000 / 1000 = 13.
                if (totalCallWrapUpTime != 0 && totalCallRoutedTotal != 0)
                    result = ((double)totalCallWrapUpTime / (double)totalCallRoutedTotal) / 1000.0;
                statByTimeMatrix[8, index].Text = TimeToString((int)(result + 0.5));
                // The final running efficiency is routed over all calls across every kept slot.
                statByTimeMatrix[9, index].Text = totalPercentEfficiency.ToString("N2");
            }

            // Prevent the report title and description from displaying in the report results
            if (statByTimeReportGrid != null) statByTimeReportGrid.IncludeTitleAndDesc = false;

            return statByTimeReportGrid;
        }

        /// <summary>
        /// Creates grid with call statistics by date.
        /// </summary>
        private ReportGrid CreateCallStatByDateGrid()
        {
            // Setup default value of the matrix size
            int MATRIXWIDTH = 10;                   // Number of column in the grid       
            // Height is 4 plus dateCount: spacer, grid header and column names (rows 0 to 2), the
            // data rows, then Total. With 5 dates, rows 3 to 7 are data and row 8 is Total.
            int MATRIXHEIGHT = 4;                   // Number of rows in the grid. This number is modified latter according to the number of projects selected
            int NB_ROWS_FOR_HEADERS = 4;            // Number of rows for titles and headers with column name

            // Reset the number of row that will be use in the grid
            IEnumerator<KeyValuePair<DateTime, DateReport>> projSchedEnumerator = prontoReporting.getInboundDateScheduleEnumerator();
            // dateCount must equal the number of dates with at least one call, because the loop
            // below writes only those dates.
            int indexInPronto = dateCount;
            MATRIXHEIGHT = NB_ROWS_FOR_HEADERS + indexInPronto;

            ReportGrid statByDateReportGrid = new ReportGrid();
            statByDateReportGrid.ProjectIndex = 0;
            statByDateReportGrid.MatrixWidth = MATRIXWIDTH;
            statByDateReportGrid.MatrixHeight = MATRIXHEIGHT;
            ReportGrid.GridElement[,] statByDateMatrix = statByDateReportGrid.Matrix;

            for (int i = 0; i < statByDateReportGrid.MatrixWidth; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < statByDateReportGrid.MatrixHeight; j++)
                    {
                        statByDateMatrix[i, j] = new ReportGrid.GridElement();
                        statByDateMatrix[i, j].Width = 1;
                        statByDateMatrix[i, j].Height = 1;
                        statByDateMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                else
                {
                    // Columns 1 to 9 start at row 2, the column-name row.
                    for (int j = 2; j < statByDateReportGrid.MatrixHeight; j++)
                    {
                        statByDateMatrix[i, j] = new ReportGrid.GridElement();
                        statByDateMatrix[i, j].Width = 1;
                        statByDateMatrix[i, j].Height = 1;
                        statByDateMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }
            // Row 0 is a spacer; this grid has no section title row.
            statByDateMatrix[0, 0].Text = "&nbsp;";
            statByDateMatrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            statByDateMatrix[0, 0].Width = MATRIXWIDTH;

            // The grid header is on row 1 and spans all 10 columns.
            statByDateMatrix[0, 1].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByDateGridHeader", ReportLanguage);
            statByDateMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridHeader);
            statByDateMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            statByDateMatrix[0, 1].Width = MATRIXWIDTH;

            // Same column layout as the time grid, with a date label in column 0.
            statByDateMatrix[0, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_Date", ReportLanguage);
            statByDateMatrix[1, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalCalls", ReportLanguage);
            statByDateMatrix[2, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectedCalls", ReportLanguage);
            statByDateMatrix[3, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_LostCalls", ReportLanguage);
            statByDateMatrix[4, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgTalkTime", ReportLanguage);
            statByDateMatrix[5, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MimimumTalkTime", ReportLanguage);
            statByDateMatrix[6, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaximumTalkTime", ReportLanguage);
            statByDateMatrix[7, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgWaitTime", ReportLanguage);
            statByDateMatrix[8, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgPostCall", ReportLanguage);
            statByDateMatrix[9, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectionRate", ReportLanguage);

            statByDateMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.FirstColumnHeader);
            statByDateMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            for (int i = 1; i < 9; i++)
            {
                statByDateMatrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
                statByDateMatrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
            }
            statByDateMatrix[9, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
            statByDateMatrix[9, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);


            // With no dates, only the headers are written.
            if (indexInPronto > 0)
            {
                int totalCallTaken = 0;
                int totalCallRoutedTotal = 0;
                int totalCallAbandonedTotal = 0;
                int totalCallTakenTime = 0;
                int totalCallMinTakenTime = 0;
                int totalCallMaxTakenTime = 0;
                int totalCallWaitedTime = 0;
                int totalCallWrapUpTime = 0;
                double totalPercentEfficiency = 0;
                // index starts at 2 and is increased before use, so the first date is on row 3.
                int index = 2;

                int callTaken = 0;
                int callRoutedTotal = 0;
                int callAbandonedTotal = 0;
                int averageTime = 0;
                int minTime = 0;
                int maxTime = 0;
                int callWaitedTime = 0;
                int wrapUpTime = 0;
                double percentEfficiency = 0;
                int wrapUpTimeConvertedInSeconds = 0;

                while (projSchedEnumerator.MoveNext())
                {
                    // Dates with no calls get no row and add nothing to any total.
                    if (projSchedEnumerator.Current.Value.getNumberOfCall() > 0)
                    {
                        index++;
                        callTaken = (int)(projSchedEnumerator.Current.Value.getNumberOfCall());
                        totalCallTaken += callTaken;
                        callRoutedTotal = (int)(projSchedEnumerator.Current.Value.getNumberOfCallToAgent());
                        totalCallRoutedTotal += callRoutedTotal;
                        callAbandonedTotal = (int)(projSchedEnumerator.Current.Value.getNumberDropCall());
                        totalCallAbandonedTotal += callAbandonedTotal;
                        averageTime = (int)(projSchedEnumerator.Current.Value.getAverageTalkTime());
                        // Talk time is weighted by routed calls, as in the time grid.
                        totalCallTakenTime += callRoutedTotal * averageTime;
                        minTime = (int)(projSchedEnumerator.Current.Value.getMinTalkTime());
                        // 0 counts as "no minimum yet", so the first date's minimum is taken and
                        // smaller ones replace it.
                        if (totalCallMinTakenTime == 0 || totalCallMinTakenTime > minTime)
                        {
                            totalCallMinTakenTime = minTime;
                        }
                        maxTime = (int)(projSchedEnumerator.Current.Value.getMaxTalkTime());
                        if (totalCallMaxTakenTime < maxTime)
                        {
                            totalCallMaxTakenTime = maxTime;
                        }
                        callWaitedTime = (int)(projSchedEnumerator.Current.Value.getAverageWaitTime());
                        if (callRoutedTotal != 0 && callWaitedTime != 0)
                            totalCallWaitedTime += callRoutedTotal * callWaitedTime;
                        wrapUpTime = (int)(projSchedEnumerator.Current.Value.getAverageWrapUpTime());
                        if (callRoutedTotal != 0 && wrapUpTime != 0)
                            totalCallWrapUpTime += callRoutedTotal * wrapUpTime;
                        // Wrap-up is converted from thousandths to rounded whole seconds, for
                        // example 12500 to 13.
                        wrapUpTimeConvertedInSeconds = 0;
                        if (wrapUpTime != 0)
                            wrapUpTimeConvertedInSeconds = (int)((double)wrapUpTime / 1000.0 + 0.5);
                        if (callRoutedTotal != 0 && callTaken != 0)
                        {
                            // Connection rate = routed / all calls on that date × 100, or 0 when
                            // either is zero.
                            percentEfficiency = ((double)callRoutedTotal / (double)(callTaken)) * 100;
                        }
                        else
                        {
                            percentEfficiency = 0;
                        }
                        if (totalCallRoutedTotal != 0 && totalCallTaken != 0)
                        {
                            totalPercentEfficiency = ((double)totalCallRoutedTotal / (double)totalCallTaken) * 100;
                        }
                        else
                        {
                            totalPercentEfficiency = 0;
                        }

                        // Values filling
                        DateTime d = (DateTime)projSchedEnumerator.Current.Key;
                        // In .NET custom formats, "/" becomes the current culture's date
                        // separator, so the day, month, year order is fixed but the separator can
                        // vary.
                        statByDateMatrix[0, index].Text = d.ToString("dd/MM/yyyy");
                        statByDateMatrix[1, index].Text = callTaken.ToString();
                        statByDateMatrix[2, index].Text = callRoutedTotal.ToString();
                        statByDateMatrix[3, index].Text = callAbandonedTotal.ToString();
                        statByDateMatrix[4, index].Text = TimeToString(averageTime);
                        statByDateMatrix[5, index].Text = TimeToString(minTime);
                        statByDateMatrix[6, index].Text = TimeToString(maxTime);
                        statByDateMatrix[7, index].Text = TimeToString(callWaitedTime);
                        statByDateMatrix[8, index].Text = TimeToString(wrapUpTimeConvertedInSeconds);
                        statByDateMatrix[9, index].Text = percentEfficiency.ToString("N2");
                        statByDateMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        statByDateMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;

                        // The first data row is 3, which is odd, so the first date uses the normal
                        // style.
                        if (index % 2 == 0)
                            statByDateMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeaderLowlight);
                        else
                            statByDateMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeader);

                        for (int i = 1; i < 10; i++)
                        {
                            if (index % 2 == 0)
                                statByDateMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.CellLowlight);
                            else
                                statByDateMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Cell);

                            if (i == 9)
                                statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                            else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                                statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                            else
                                statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;

                            statByDateMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        }
                    }
                }

                // The Total row follows the last kept date, at 3 + dateCount.
                index++;
                statByDateMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);
                statByDateMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                statByDateMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;
                for (int i = 1; i < 10; i++)
                {
                    statByDateMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);

                    if (i == 9)
                        statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                        statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                    else
                        statByDateMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;
                    statByDateMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }

                // The Total row repeats the time grid's formulas over the date totals.
                statByDateMatrix[0, index].Text = Torrira.Data.Reporting.Manager.Translate("Total", ReportLanguage);
                statByDateMatrix[1, index].Text = totalCallTaken.ToString();
                statByDateMatrix[2, index].Text = totalCallRoutedTotal.ToString();
                statByDateMatrix[3, index].Text = totalCallAbandonedTotal.ToString();

                // Weighted mean talk time, rounded half up with +0.5.
                double result = 0;
                if (totalCallTakenTime != 0 && totalCallRoutedTotal != 0)
                    result = (double)totalCallTakenTime / (double)totalCallRoutedTotal;
                statByDateMatrix[4, index].Text = TimeToString((int)(result + 0.5));
                statByDateMatrix[5, index].Text = TimeToString(totalCallMinTakenTime);
                statByDateMatrix[6, index].Text = TimeToString(totalCallMaxTakenTime);
                result = 0;
                if (totalCallWaitedTime != 0 && totalCallRoutedTotal != 0)
                    result = (double)totalCallWaitedTime / (double)totalCallRoutedTotal;
                statByDateMatrix[7, index].Text = TimeToString((int)(result + 0.5));
                result = 0;
                // The wrap-up total is converted from thousandths to seconds after weighting.
                if (totalCallWrapUpTime != 0 && totalCallRoutedTotal != 0)
                    result = ((double)totalCallWrapUpTime / (double)totalCallRoutedTotal) / 1000.0;
                statByDateMatrix[8, index].Text = TimeToString((int)(result + 0.5));
                // Routed calls over all calls across every kept date.
                statByDateMatrix[9, index].Text = totalPercentEfficiency.ToString("N2");
            }

            // Prevent the report title and description from displaying in the report results
            if (statByDateReportGrid != null) statByDateReportGrid.IncludeTitleAndDesc = false;

            return statByDateReportGrid;
        }

        /// <summary>
        /// Creates grid with call interrviewer and time statistics
        /// </summary>
        private List<ReportGrid> CreateInterviewerCallStatGrids()
        {
            // Grid array
            List<ReportGrid> statistGridsList = new List<ReportGrid>();

            // Grid with call by interviewer by time
            ReportGrid interviewerStatByTimeReportGrid = new ReportGrid();

            // Grid for interviewer by date
            ReportGrid interviewerStatByDateReportGrid = new ReportGrid();

            // Retreive filter parameters
            GetInterviewerFilter();

            // Get all Agent Time-Date-Schedule
            IEnumerator<KeyValuePair<InterviewerPronto, SortedDictionary<DateTime, AgentReport>>> agentEnumerator = prontoReporting.getInboundScheduleAgentPerDateEnumerator();
            // Two views come from the package: per-agent date reports drive the loop, and
            // per-agent schedule reports are looked up by the same InterviewerPronto key.
            // GetInterviewerFilter has already rebuilt interviewerFilter above.
            SortedDictionary<InterviewerPronto, SortedDictionary<ScheduleEntry, ScheduleAgentReport>> agentsScheduleMap = prontoReporting.getAgentsSchedule();

            // Used to display header only in the first report
            bool displayHeader = true;

            // Browse interviewer
            while (agentEnumerator.MoveNext())
            {
                // Agents whose date map is null are skipped entirely, including their time grid.
                if (agentEnumerator.Current.Value != null)
                {
                    int interviewerNumber = agentEnumerator.Current.Key.agentId;
                    // The match uses quotes around the id. With a filter of "'12','7'", agent 7
                    // matches "'7'", while agent 1 finds no "'1'" inside "'12'". includeAll skips
                    // the filter.
                    if (config.InterviewersFilter.includeAll == true || interviewerFilter.Contains("'" + interviewerNumber + "'") == true)
                    {
                        // Get for the schedule
                        if (agentsScheduleMap.ContainsKey(agentEnumerator.Current.Key) == true)
                        {
                            // The time grid is built only when the agent has schedule entries. Its
                            // row count is the size of the full schedule map.
                            SortedDictionary<ScheduleEntry, ScheduleAgentReport> agentSchedulemap = agentsScheduleMap[agentEnumerator.Current.Key];
                            IEnumerator<KeyValuePair<ScheduleEntry, ScheduleAgentReport>> agentScheduleEnumerator = agentSchedulemap.GetEnumerator();

                            // The agent name is passed on to become part of the grid header text.
                            interviewerStatByTimeReportGrid = this.CreateInterviewerCallStatByTimeGrid(agentScheduleEnumerator, agentSchedulemap.Count, displayHeader, agentEnumerator.Current.Key.agentName);
                            // Only the first time grid gets the two section title rows. Later time
                            // grids start with their own spacer and header.
                            if (displayHeader == true) displayHeader = false;
                            if (interviewerStatByTimeReportGrid != null)
                                statistGridsList.Add(interviewerStatByTimeReportGrid);
                        }

                        // Get for the schedule
                        IEnumerator<KeyValuePair<DateTime, AgentReport>> agentDateschedEnumerator = agentEnumerator.Current.Value.GetEnumerator();
                        // Each agent that passes the filter gets a date grid right after its time
                        // grid, sized by the date map's Count.
                        interviewerStatByDateReportGrid = this.CreateInterviewerCallStatByDateGrid(agentDateschedEnumerator, agentEnumerator.Current.Value.Count, agentEnumerator.Current.Key.agentName);
                        if (interviewerStatByDateReportGrid != null)
                            statistGridsList.Add(interviewerStatByDateReportGrid);
                    }
                }
            }

            // The list holds the grids in agent order, as produced by the enumerator.
            return statistGridsList;
        }

        /// <summary>
        /// Creates grid with call interviewer and time statistics
        /// </summary>
        private ReportGrid CreateInterviewerCallStatByTimeGrid(IEnumerator<KeyValuePair<ScheduleEntry, ScheduleAgentReport>> _iter, int _timeslotCount, bool _displayHeader, string _agentName)
        {
            // Setup default value of the matrix size
            int MATRIXWIDTH = 10;                   // Number of column in the grid       
            // Starts at 0 and is recomputed below from the header choice and slot count.
            int MATRIXHEIGHT = 0;                   // Number of rows in the grid. This number is modified latter according to the number of projects selected
            int NB_ROWS_FOR_HEADERS = 0;            // Number of rows for titles and headers with column name

            // With the header on, rows 0 and 1 are a spacer and the section title, which moves
            // every later row down by 2.
            if (_displayHeader == true)
                NB_ROWS_FOR_HEADERS = 2;            // Number of rows for titles and headers with column name

            // Reset the number of row that will be use in the grid
            int indexInPronto = _timeslotCount;
            // Height = 4 + headers + slots: spacer, grid header, column names, data rows, Total.
            // With the header and 5 slots, that is 4 + 2 + 5 = 11, with data on rows 5 to 9 and
            // Total on row 10.
            MATRIXHEIGHT = 4 + NB_ROWS_FOR_HEADERS + indexInPronto;
            ReportGrid interviewerCallReportGrid = new ReportGrid();
            interviewerCallReportGrid.ProjectIndex = 0;
            interviewerCallReportGrid.MatrixWidth = MATRIXWIDTH;
            interviewerCallReportGrid.MatrixHeight = MATRIXHEIGHT;
            ReportGrid.GridElement[,] interviewerCallMatrix = interviewerCallReportGrid.Matrix;

            for (int i = 0; i < interviewerCallReportGrid.MatrixWidth; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < interviewerCallReportGrid.MatrixHeight; j++)
                    {
                        interviewerCallMatrix[i, j] = new ReportGrid.GridElement();
                        interviewerCallMatrix[i, j].Width = 1;
                        interviewerCallMatrix[i, j].Height = 1;
                        interviewerCallMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                else
                {
                    // Columns past 0 start at the column-name row, 2 + NB_ROWS_FOR_HEADERS.
                    for (int j = 2 + NB_ROWS_FOR_HEADERS; j < interviewerCallReportGrid.MatrixHeight; j++)
                    {
                        interviewerCallMatrix[i, j] = new ReportGrid.GridElement();
                        interviewerCallMatrix[i, j].Width = 1;
                        interviewerCallMatrix[i, j].Height = 1;
                        interviewerCallMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            // Only the first agent's time grid writes the section title rows.
            if (_displayHeader == true)
            {
                interviewerCallMatrix[0, 0].Text = "&nbsp;";
                interviewerCallMatrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
                interviewerCallMatrix[0, 0].Width = MATRIXWIDTH;

                interviewerCallMatrix[0, 1].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByInterviewerSectionHeader", ReportLanguage);
                interviewerCallMatrix[0, 1].ElementTypes.Add((ReportGrid.GridElement.ElementType.ReportGridTitle));
                interviewerCallMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                interviewerCallMatrix[0, 1].Width = MATRIXWIDTH;
            }


            // Every row index from here on is offset by NB_ROWS_FOR_HEADERS, so one layout serves
            // both cases.
            interviewerCallMatrix[0, 0 + NB_ROWS_FOR_HEADERS].Text = "&nbsp;";
            interviewerCallMatrix[0, 0 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            interviewerCallMatrix[0, 0 + NB_ROWS_FOR_HEADERS].Width = MATRIXWIDTH;

            // The header joins the translated time-grid header, a translated joining text and the
            // agent name.
            interviewerCallMatrix[0, 1 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByTimeGridHeader", ReportLanguage) + Torrira.Data.Reporting.Manager.Translate("InboundCall_ForInterviewer", ReportLanguage) + _agentName;
            interviewerCallMatrix[0, 1 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridHeader);
            interviewerCallMatrix[0, 1 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            interviewerCallMatrix[0, 1 + NB_ROWS_FOR_HEADERS].Width = MATRIXWIDTH;

            interviewerCallMatrix[0, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_Time", ReportLanguage);
            interviewerCallMatrix[1, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalCalls", ReportLanguage);
            interviewerCallMatrix[2, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectedCalls", ReportLanguage);
            interviewerCallMatrix[3, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_LostCalls", ReportLanguage);
            interviewerCallMatrix[4, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgTalkTime", ReportLanguage);
            interviewerCallMatrix[5, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MimimumTalkTime", ReportLanguage);
            interviewerCallMatrix[6, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaximumTalkTime", ReportLanguage);
            interviewerCallMatrix[7, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgWaitTime", ReportLanguage);
            interviewerCallMatrix[8, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgPostCall", ReportLanguage);
            interviewerCallMatrix[9, 2 + NB_ROWS_FOR_HEADERS].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectionRate", ReportLanguage);

            interviewerCallMatrix[0, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.FirstColumnHeader);
            interviewerCallMatrix[0, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            for (int i = 1; i < 9; i++)
            {
                interviewerCallMatrix[i, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
                interviewerCallMatrix[i, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
            }
            interviewerCallMatrix[9, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
            interviewerCallMatrix[9, 2 + NB_ROWS_FOR_HEADERS].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            // _timeslotCount counts every schedule entry, including the ones the loop skips for
            // having no calls. Rows left after the Total row then stay blank.
            if (_timeslotCount > 0)
            {
                int interviewerTotalCallTaken = 0;
                int interviewerTotalCallRoutedTotal = 0;
                int interviewerTotalCallDroppedTotal = 0;
                int interviewerTotalCallTakenTime = 0;
                int interviewerTotalCallMinTakenTime = 0;
                int interviewerTotalCallMaxTakenTime = 0;
                int interviewerTotalCallWaitedTime = 0;
                int interviewerTotalCallWrapUpTime = 0;
                double interviewerTotalPercentEfficiency = 0;
                // The first kept slot is written on row 3 + NB_ROWS_FOR_HEADERS.
                int index = 2 + NB_ROWS_FOR_HEADERS;

                int callTaken = 0;
                int callRoutedTotal = 0;
                int callDroppedTotal = 0;
                int averageTime = 0;
                int minTime = 0;
                int maxTime = 0;
                int callWaitedTime = 0;
                int wrapUpTime = 0;
                double percentEfficiency = 0;
                int wrapUpTimeConvertedInSeconds = 0;

                while (_iter.MoveNext())
                {
                    // Slots with no calls are skipped for this agent.
                    if (_iter.Current.Value.getNumberOfCall() > 0)
                    {
                        index++;
                        callTaken = (int)(_iter.Current.Value.getNumberOfCall());
                        interviewerTotalCallTaken += callTaken;
                        callRoutedTotal = (int)(_iter.Current.Value.getNumberOfCallToAgent());
                        interviewerTotalCallRoutedTotal += callRoutedTotal;
                        callDroppedTotal = (int)(_iter.Current.Value.getNumberDropCall());
                        interviewerTotalCallDroppedTotal += callDroppedTotal;
                        averageTime = (int)(_iter.Current.Value.getAverageTalkTime());
                        interviewerTotalCallTakenTime += callRoutedTotal * averageTime;
                        minTime = (int)(_iter.Current.Value.getMinTalkTime());
                        if (interviewerTotalCallMinTakenTime == 0 || interviewerTotalCallMinTakenTime > minTime)
                        {
                            interviewerTotalCallMinTakenTime = minTime;
                        }
                        maxTime = (int)(_iter.Current.Value.getMaxTalkTime());
                        if (interviewerTotalCallMaxTakenTime < maxTime)
                        {
                            interviewerTotalCallMaxTakenTime = maxTime;
                        }
                        callWaitedTime = (int)(_iter.Current.Value.getAverageWaitTime());
                        // Unlike the shared time grid, the wait and wrap-up products are added
                        // without a zero check; a zero factor leaves the sum unchanged.
                        interviewerTotalCallWaitedTime += callRoutedTotal * callWaitedTime;

                        wrapUpTime = (int)(_iter.Current.Value.getAverageWrapUpTime());
                        // The weighted wrap-up sum is still in thousandths, and is converted only
                        // when the Total row is written.
                        interviewerTotalCallWrapUpTime += callRoutedTotal * wrapUpTime;

                        wrapUpTimeConvertedInSeconds = 0;
                        if (wrapUpTime != 0)
                            wrapUpTimeConvertedInSeconds = (int)((double)wrapUpTime / 1000.0 + 0.5);

                        if (callRoutedTotal != 0 && callTaken != 0)
                            percentEfficiency = ((double)callRoutedTotal / (double)(callTaken)) * 100;
                        else
                            percentEfficiency = 0;

                        if (interviewerTotalCallRoutedTotal != 0 && interviewerTotalCallTaken != 0)
                            interviewerTotalPercentEfficiency = ((double)interviewerTotalCallRoutedTotal / (double)interviewerTotalCallTaken) * 100;
                        else
                            interviewerTotalPercentEfficiency = 0;

                        // Values filling
                        ScheduleEntry entry = (ScheduleEntry)_iter.Current.Key;
                        // The slot hour and minute are cast to int before {0:00} formatting.
                        int hours = (int)entry.hours;
                        int mins = (int)entry.min;
                        interviewerCallMatrix[0, index].Text = string.Format("{0:00}:{1:00}", hours, mins);
                        interviewerCallMatrix[1, index].Text = callTaken.ToString();
                        interviewerCallMatrix[2, index].Text = callRoutedTotal.ToString();
                        interviewerCallMatrix[3, index].Text = callDroppedTotal.ToString();
                        interviewerCallMatrix[4, index].Text = TimeToString(averageTime);
                        interviewerCallMatrix[5, index].Text = TimeToString(minTime);
                        interviewerCallMatrix[6, index].Text = TimeToString(maxTime);
                        interviewerCallMatrix[7, index].Text = TimeToString(callWaitedTime);
                        interviewerCallMatrix[8, index].Text = TimeToString(wrapUpTimeConvertedInSeconds);
                        interviewerCallMatrix[9, index].Text = percentEfficiency.ToString("N2");
                        interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        interviewerCallMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;

                        // The first data row is 5 with the header and 3 without. Both are odd, so
                        // striping starts with the normal style either way.
                        if (index % 2 == 0)
                            interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeaderLowlight);
                        else
                            interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeader);

                        for (int i = 1; i < 10; i++)
                        {
                            if (index % 2 == 0)
                                interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.CellLowlight);
                            else
                                interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Cell);

                            if (i == 9)
                                interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                            else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                                interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                            else
                                interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;

                            interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                        }
                    }
                }

                // The Total row follows the last kept slot.
                index++;
                interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);
                interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                interviewerCallMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;
                for (int i = 1; i < 10; i++)
                {
                    interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);

                    if (i == 9)
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                    else
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;
                    interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }

                double result = 0;
                interviewerCallMatrix[0, index].Text = Torrira.Data.Reporting.Manager.Translate("Total", ReportLanguage);
                interviewerCallMatrix[1, index].Text = interviewerTotalCallTaken.ToString();
                interviewerCallMatrix[2, index].Text = interviewerTotalCallRoutedTotal.ToString();
                interviewerCallMatrix[3, index].Text = interviewerTotalCallDroppedTotal.ToString();

                // Weighted mean over the agent's kept slots, left at 0 when nothing was routed.
                if (interviewerTotalCallTakenTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = (double)interviewerTotalCallTakenTime / (double)interviewerTotalCallRoutedTotal;
                interviewerCallMatrix[4, index].Text = TimeToString((int)(result + 0.5));
                interviewerCallMatrix[5, index].Text = TimeToString(interviewerTotalCallMinTakenTime);
                interviewerCallMatrix[6, index].Text = TimeToString(interviewerTotalCallMaxTakenTime);

                result = 0;
                if (interviewerTotalCallWaitedTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = (double)interviewerTotalCallWaitedTime / (double)interviewerTotalCallRoutedTotal;
                interviewerCallMatrix[7, index].Text = TimeToString((int)(result + 0.5));

                result = 0;
                // Weighted thousandths divided by routed calls and then by 1000, then rounded half
                // up to seconds.
                if (interviewerTotalCallWrapUpTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = ((double)interviewerTotalCallWrapUpTime / (double)interviewerTotalCallRoutedTotal) / 1000.0;
                interviewerCallMatrix[8, index].Text = TimeToString((int)(result + 0.5));
                interviewerCallMatrix[9, index].Text = interviewerTotalPercentEfficiency.ToString("N2");
            }

            // Prevent the report title and description from displaying in the report results
            if (interviewerCallReportGrid != null) interviewerCallReportGrid.IncludeTitleAndDesc = false;

            return interviewerCallReportGrid;
        }

        /// <summary>
        /// Creates grid with call interviewer and date statistics
        /// </summary>
        private ReportGrid CreateInterviewerCallStatByDateGrid(IEnumerator<KeyValuePair<DateTime, AgentReport>> _iter, int _dateCount, string _agentName)
        {
            // Setup default value of the matrix size
            int MATRIXWIDTH = 10;                   // Number of column in the grid       
            // Recomputed below from the date count.
            int MATRIXHEIGHT = 0;                   // Number of rows in the grid. This number is modified latter according to the number of projects selected
            int NB_ROWS_FOR_HEADERS = 4;            // Number of rows for titles, headers with column name and total

            // Reset the number of row that will be use in the grid
            int indexInPronto = _dateCount;
            // Height = 4 + dates: spacer, grid header, column names, one row per date entry,
            // Total. For example, 3 dates give 7 rows, with data on rows 3 to 5 and Total on row
            // 6.
            MATRIXHEIGHT = NB_ROWS_FOR_HEADERS + indexInPronto;
            ReportGrid interviewerCallReportGrid = new ReportGrid();
            interviewerCallReportGrid.ProjectIndex = 0;
            interviewerCallReportGrid.MatrixWidth = MATRIXWIDTH;
            interviewerCallReportGrid.MatrixHeight = MATRIXHEIGHT;
            ReportGrid.GridElement[,] interviewerCallMatrix = interviewerCallReportGrid.Matrix;

            for (int i = 0; i < interviewerCallReportGrid.MatrixWidth; i++)
            {
                if (i == 0)
                {
                    for (int j = 0; j < interviewerCallReportGrid.MatrixHeight; j++)
                    {
                        interviewerCallMatrix[i, j] = new ReportGrid.GridElement();
                        interviewerCallMatrix[i, j].Width = 1;
                        interviewerCallMatrix[i, j].Height = 1;
                        interviewerCallMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
                else
                {
                    // Columns 1 to 9 start at the column-name row 2.
                    for (int j = 2; j < interviewerCallReportGrid.MatrixHeight; j++)
                    {
                        interviewerCallMatrix[i, j] = new ReportGrid.GridElement();
                        interviewerCallMatrix[i, j].Width = 1;
                        interviewerCallMatrix[i, j].Height = 1;
                        interviewerCallMatrix[i, j].ContentType = ReportGrid.GridElement.DataType.Text;
                    }
                }
            }

            interviewerCallMatrix[0, 0].Text = "&nbsp;";
            interviewerCallMatrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.ReportGridDescription);
            interviewerCallMatrix[0, 0].Width = MATRIXWIDTH;

            // The header joins the translated date-grid header, the joining text and the agent
            // name.
            interviewerCallMatrix[0, 1].Text = Torrira.Data.Reporting.Manager.Translate("CallStatByDateGridHeader", ReportLanguage) + Torrira.Data.Reporting.Manager.Translate("InboundCall_ForInterviewer", ReportLanguage) + _agentName;
            interviewerCallMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridHeader);
            interviewerCallMatrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
            interviewerCallMatrix[0, 1].Width = MATRIXWIDTH;

            interviewerCallMatrix[0, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_Date", ReportLanguage);
            interviewerCallMatrix[1, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_TotalCalls", ReportLanguage);
            interviewerCallMatrix[2, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectedCalls", ReportLanguage);
            interviewerCallMatrix[3, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_LostCalls", ReportLanguage);
            interviewerCallMatrix[4, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgTalkTime", ReportLanguage);
            interviewerCallMatrix[5, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MimimumTalkTime", ReportLanguage);
            interviewerCallMatrix[6, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_MaximumTalkTime", ReportLanguage);
            interviewerCallMatrix[7, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgWaitTime", ReportLanguage);
            interviewerCallMatrix[8, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_AvgPostCall", ReportLanguage);
            interviewerCallMatrix[9, 2].Text = Torrira.Data.Reporting.Manager.Translate("InboubdCalls_ConnectionRate", ReportLanguage);

            interviewerCallMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.FirstColumnHeader);
            interviewerCallMatrix[0, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            for (int i = 1; i < 9; i++)
            {
                interviewerCallMatrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
                interviewerCallMatrix[i, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
            }
            interviewerCallMatrix[9, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.ColumnHeader);
            interviewerCallMatrix[9, 2].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);

            // An empty date map gives headers only.
            if (_dateCount > 0)
            {
                int interviewerTotalCallTaken = 0;
                int interviewerTotalCallRoutedTotal = 0;
                int interviewerTotalCallDroppedTotal = 0;
                int interviewerTotalCallTakenTime = 0;
                int interviewerTotalCallMinTakenTime = 0;
                int interviewerTotalCallMaxTakenTime = 0;
                int interviewerTotalCallWaitedTime = 0;
                int interviewerTotalCallWrapUpTime = 0;
                double interviewerTotalPercentEfficiency = 0;
                // The first date is written on row 3.
                int index = 2;

                int callTaken = 0;
                int callRoutedTotal = 0;
                int callDroppedTotal = 0;
                int averageTime = 0;
                int minTime = 0;
                int maxTime = 0;
                int callWaitedTime = 0;
                int wrapUpTime = 0;
                double percentEfficiency = 0;
                int wrapUpTimeConvertedInSeconds = 0;

                while (_iter.MoveNext())
                {
                    // Every entry in the agent's date map gets a row, even with zero calls, which
                    // keeps the row count equal to _dateCount.
                    index++;
                    callTaken = (int)(_iter.Current.Value.getNumberOfCall());
                    interviewerTotalCallTaken += callTaken;
                    callRoutedTotal = (int)(_iter.Current.Value.getNumberOfCallToAgent());
                    interviewerTotalCallRoutedTotal += callRoutedTotal;
                    callDroppedTotal = (int)(_iter.Current.Value.getNumberDropCall());
                    interviewerTotalCallDroppedTotal += callDroppedTotal;
                    averageTime = (int)(_iter.Current.Value.getAverageTalkTime());
                    interviewerTotalCallTakenTime += callRoutedTotal * averageTime;
                    minTime = (int)(_iter.Current.Value.getMinTalkTime());
                    // A minimum of 0 counts as "not set", so a later date with a smaller non-zero
                    // minimum replaces it.
                    if (interviewerTotalCallMinTakenTime == 0 || interviewerTotalCallMinTakenTime > minTime)
                    {
                        interviewerTotalCallMinTakenTime = minTime;
                    }
                    maxTime = (int)(_iter.Current.Value.getMaxTalkTime());
                    if (interviewerTotalCallMaxTakenTime < maxTime)
                    {
                        interviewerTotalCallMaxTakenTime = maxTime;
                    }
                    callWaitedTime = (int)(_iter.Current.Value.getAverageWaitTime());
                    interviewerTotalCallWaitedTime += callRoutedTotal * callWaitedTime;

                    wrapUpTime = (int)(_iter.Current.Value.getAverageWrapUpTime());
                    // The wrap-up product is added in thousandths and converted only for display.
                    interviewerTotalCallWrapUpTime += callRoutedTotal * wrapUpTime;

                    wrapUpTimeConvertedInSeconds = 0;
                    if (wrapUpTime != 0)
                        wrapUpTimeConvertedInSeconds = (int)((double)wrapUpTime / 1000.0 + 0.5);

                    // Connection rate = routed / all calls × 100; 0 when either count is zero.
                    if (callRoutedTotal != 0 && callTaken != 0)
                        percentEfficiency = ((double)callRoutedTotal / (double)(callTaken)) * 100;
                    else
                        percentEfficiency = 0;

                    if (interviewerTotalCallRoutedTotal != 0 && interviewerTotalCallTaken != 0)
                        interviewerTotalPercentEfficiency = ((double)interviewerTotalCallRoutedTotal / (double)interviewerTotalCallTaken) * 100;
                    else
                        interviewerTotalPercentEfficiency = 0;

                    // Values filling
                    DateTime d = (DateTime)_iter.Current.Key;
                    // The date label uses the culture's date separator in place of "/".
                    interviewerCallMatrix[0, index].Text = d.ToString("dd/MM/yyyy");
                    interviewerCallMatrix[1, index].Text = callTaken.ToString();
                    interviewerCallMatrix[2, index].Text = callRoutedTotal.ToString();
                    interviewerCallMatrix[3, index].Text = callDroppedTotal.ToString();
                    interviewerCallMatrix[4, index].Text = TimeToString(averageTime);
                    interviewerCallMatrix[5, index].Text = TimeToString(minTime);
                    interviewerCallMatrix[6, index].Text = TimeToString(maxTime);
                    interviewerCallMatrix[7, index].Text = TimeToString(callWaitedTime);
                    interviewerCallMatrix[8, index].Text = TimeToString(wrapUpTimeConvertedInSeconds);
                    interviewerCallMatrix[9, index].Text = percentEfficiency.ToString("N2");
                    interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                    interviewerCallMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;

                    // The first data row is 3, which is odd, so the rows start with the normal
                    // style.
                    if (index % 2 == 0)
                        interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeaderLowlight);
                    else
                        interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.RowHeader);

                    for (int i = 1; i < 10; i++)
                    {
                        if (index % 2 == 0)
                            interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.CellLowlight);
                        else
                            interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Cell);

                        if (i == 9)
                            interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                        else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                            interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                        else
                            interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;

                        interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                    }
                }

                // The Total row follows the last date, at 3 + _dateCount.
                index++;
                interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);
                interviewerCallMatrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewRow);
                interviewerCallMatrix[0, index].ContentType = ReportGrid.GridElement.DataType.Text;
                for (int i = 1; i < 10; i++)
                {
                    interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.TotalCell);

                    if (i == 9)
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Decimal;
                    else if (i == 1 || i == 4 || i == 5 || i == 6 || i == 7 || i == 8)
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Text;
                    else
                        interviewerCallMatrix[i, index].ContentType = ReportGrid.GridElement.DataType.Integer;
                    interviewerCallMatrix[i, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.NewColumn);
                }

                double result = 0;
                interviewerCallMatrix[0, index].Text = Torrira.Data.Reporting.Manager.Translate("Total", ReportLanguage);
                interviewerCallMatrix[1, index].Text = interviewerTotalCallTaken.ToString();
                interviewerCallMatrix[2, index].Text = interviewerTotalCallRoutedTotal.ToString();
                interviewerCallMatrix[3, index].Text = interviewerTotalCallDroppedTotal.ToString();

                // Weighted mean talk time for the agent across all dates.
                if (interviewerTotalCallTakenTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = (double)interviewerTotalCallTakenTime / (double)interviewerTotalCallRoutedTotal;
                interviewerCallMatrix[4, index].Text = TimeToString((int)(result + 0.5));
                interviewerCallMatrix[5, index].Text = TimeToString(interviewerTotalCallMinTakenTime);
                interviewerCallMatrix[6, index].Text = TimeToString(interviewerTotalCallMaxTakenTime);

                result = 0;
                if (interviewerTotalCallWaitedTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = (double)interviewerTotalCallWaitedTime / (double)interviewerTotalCallRoutedTotal;
                interviewerCallMatrix[7, index].Text = TimeToString((int)(result + 0.5));

                result = 0;
                // The wrap-up total is converted from thousandths to seconds after weighting.
                if (interviewerTotalCallWrapUpTime != 0 && interviewerTotalCallRoutedTotal != 0)
                    result = ((double)interviewerTotalCallWrapUpTime / (double)interviewerTotalCallRoutedTotal) / 1000.0;
                interviewerCallMatrix[8, index].Text = TimeToString((int)(result + 0.5));
                interviewerCallMatrix[9, index].Text = interviewerTotalPercentEfficiency.ToString("N2");
            }
            // Prevent the report title and description from displaying in the report results
            if (interviewerCallReportGrid != null) interviewerCallReportGrid.IncludeTitleAndDesc = false;

            return interviewerCallReportGrid;
        }

        /// <summary>
        /// Get interviewer filter from the report config file.
        /// </summary>
        private void GetInterviewerFilter()
        {
            // Cleared on each call so that a later run does not append to an old list.
            interviewerFilter = string.Empty;

            // get id
            Hashtable access = new Hashtable();
            // Only valid interviewers are used. The Hashtable drops repeated ids so each one
            // appears once.
            foreach (Torrira.Reporting.GenericReportRequest.xml.Interviewer interviewer in this.config.InterviewersFilter)
            {
                if (!access.ContainsKey(interviewer.id) && interviewer.valid == true)
                {
                    // A comma goes only between entries, so a single id gives "'12'".
                    if (interviewerFilter.Length != 0)
                        interviewerFilter += ",";
                    // Three negative ids map to fixed quoted tokens instead of a number. Any other
                    // id is written as its value in quotes, so 12 becomes "'12'".
                    if (interviewer.id == -1)
                    {
                        interviewerFilter += "'PD*'";
                    }
                    else if (interviewer.id == -2)
                    {
                        interviewerFilter += "'***'";
                    }
                    else if (interviewer.id == -3)
                    {
                        interviewerFilter += "''";
                    }
                    else
                    {
                        interviewerFilter += "'" + interviewer.id + "'";
                    }
                    // Records the id so that a repeat later in the collection is skipped.
                    access.Add(interviewer.id, interviewer.id);
                }
            }

            // Alphanumeric
            access.Clear();
            // Alphanumeric ids are deduplicated with the cleared Hashtable, separately from the
            // numeric ids. They are appended to the same string and quoted the same way.
            foreach (Torrira.Reporting.GenericReportRequest.xml.InterviewerAlphanumeric interviewer in this.config.InterviewersAlphanumericFilter)
            {
                if (!access.ContainsKey(interviewer.id) && interviewer.valid == true)
                {
                    if (interviewerFilter.Length != 0)
                        interviewerFilter += ",";
                    interviewerFilter += "'" + interviewer.id + "'";
                    // Marks this alphanumeric id as already added.
                    access.Add(interviewer.id, interviewer.id);
                }
            }
        }

        /// <summary>
        /// Get the date filter from the report config file.
        /// </summary>
        private void GetDateFilter()
        {
            // An unmatched option leaves both strings unchanged (empty on a first run), and the
            // ParseExact calls in InitializeProntoReport then throw FormatException.
            switch (this.config.DateFilter.filterOption)
            {
                case "Dates":
                    // A missing start date falls back to a fixed early date, leaving the range
                    // open at the start.
                    fromDateFilter = config.DateFilter.startDate;
                    if (string.IsNullOrEmpty(fromDateFilter))
                    {
                        fromDateFilter = "1980-01-01";
                    }
                    // "/" is changed to "-" so the value fits the yyyy-MM-dd part of the "s"
                    // pattern.
                    fromDateFilter = fromDateFilter.Replace("/", "-");
                    toDateFilter = config.DateFilter.endDate;
                    if (string.IsNullOrEmpty(toDateFilter))
                    {
                        // A missing end date means today, formatted with enCulture.
                        toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                    }
                    toDateFilter = toDateFilter.Replace("/", "-");
                    break;

                case "Current Day":
                    // Both ends are today; the extra day added later makes this one full day.
                    fromDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                    fromDateFilter = fromDateFilter.Replace("/", "-");
                    toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                    toDateFilter = toDateFilter.Replace("/", "-");
                    break;

                case "Current Week":
                    // The last seven days counting today: from today minus 6 through today.
                    fromDateFilter = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd", enCulture);
                    fromDateFilter = fromDateFilter.Replace("/", "-");
                    toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                    toDateFilter = toDateFilter.Replace("/", "-");
                    break;

                case "Current Month":
                    // Keeps today's year and month and sets the day to 01, so the range runs from
                    // the first of the month through today.
                    fromDateFilter = DateTime.Today.ToString("yyyy-MM-", enCulture) + "01";
                    fromDateFilter = fromDateFilter.Replace("/", "-");
                    toDateFilter = DateTime.Today.ToString("yyyy-MM-dd", enCulture);
                    toDateFilter = toDateFilter.Replace("/", "-");
                    break;
            }
        }

        /// <summary>
        /// Get the time filter from the report xml.
        /// </summary>
        private void GetTimeFilter()
        {
            // Null or whitespace-only text becomes an empty string.
            fromTimeFilter = config.TimeFilter.startTime;
            if (fromTimeFilter == null || fromTimeFilter.Trim().Length == 0)
            {
                fromTimeFilter = string.Empty;
            }
            // An end time of "00:00" is treated as no end, as in the schedule logic in
            // InitializeProntoReport.
            toTimeFilter = config.TimeFilter.endTime;
            if (toTimeFilter == null || toTimeFilter.Trim().Length == 0 || toTimeFilter == "00:00")
            {
                toTimeFilter = string.Empty;
            }
        }

        /// <summary>
        /// Convert seconds to a time string, hours going beyond a day.
        /// </summary>
        /// <param name="_nbSeconds">number of seconds</param>
        /// <returns>the formatted time</returns>
        private string TimeToString(int _nbSeconds)
        {
            // TimeSpan(0, 0, s) accepts seconds past 59 and carries them into minutes and hours,
            // so 3725 becomes 01:02:05.
            TimeSpan result = new TimeSpan(0, 0, _nbSeconds);

            // The default TimeSpan text is [d.]hh:mm:ss, with a day part only from 24 hours up.
            string resultString = result.ToString();

            // From a day upward, the text before the first ':' (d.hh) is replaced by the total
            // hours. 90000 seconds is 1.01:00:00, so "1.01" becomes "25", giving 25:00:00.
            if (result.Days > 0)
            {
                string sDay = resultString.Substring(0, resultString.IndexOf(':'));
                // The cast truncates TotalHours to whole hours; the minutes and seconds stay in
                // the rest of the string.
                int iResultTotalHour = (int)(result.TotalHours);
                resultString = resultString.Replace(sDay, iResultTotalHour.ToString());
            }

            return resultString;
        }
    }
}
