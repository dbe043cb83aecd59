/*
 * Builds cross-tabulation report grids from survey responses. Execute first adjusts the last-call
 * date filter for tendency reports. It then creates one CrossTabGridEngine per banner, or a single
 * engine when there are no banners, and gives each engine a tree of question levels through
 * InitTree. GetReportQuery produces the SQL, and ReadRespondents streams its rows, grouped by
 * respondent, into every engine. PopulateReportGrid then turns each engine's tree into a
 * ReportGrid matrix of legends, totals and percentages, and fills the chart grids in
 * graphDataGrids along the way. The config, graphDataGrids and one shared row-usage hashtable are
 * the state the steps share, and InitGraphDataGrids must run before the grids are written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using Torrira.Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Data.ReportGenerator.FilterLib;
using Torrira.Data;
using Torrira.Data.Reporting;
using Torrira.Parser;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using HTMLOption = Torrira.Reporting.GenericReportRequest.xml.HTMLOption;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;

namespace Torrira.Reporting.CrossTab
{
    /// <summary>
    ///   Generates a Cross Tab Report.
    /// </summary>
    [Serializable]
    public class CrossTabReport : GenericReport
    {
        /// <summary>
        /// Indicates which mode was used by the respondent for the current call attempt.
        /// </summary>
        private enum CollectMode
        {
            /// <summary>
            ///   Administration mode.
            /// </summary>
            Admin = 0,

            /// <summary>
            ///   CATI mode.
            /// </summary>
            CATI = 1,

            /// <summary>
            ///   Internet mode.
            /// </summary>
            CAWI = 2,
            /// <summary>
            /// SpecialLabels casts a parsed collect mode code to this enum and uses the member name
            /// as a resource key. For example, 3 gives the key CAPI and 9999 gives TestData, so
            /// these numbers must match the stored collect mode values.
            /// </summary>
            CAPI = 3,

            /// <summary>
            ///   Test Data Mode
            /// </summary>
            TestData = 9999
        }

        /// <summary>
        /// Selects how FormatValue renders a number: as plain text, or as a percentage with up to
        /// two decimals and a trailing percent sign.
        /// </summary>
        private enum ValueFormat
        {
            Numeric,
            Percentage
        }

        /// <summary>
        /// Shows at most two decimals and drops trailing zeros: 33.3333 becomes 33.33 and 50 stays
        /// 50. FormatValue appends the percent sign itself.
        /// </summary>
        private const string PERCENT_FORMAT = "{0:0.##}";

        /// <summary>
        /// Chart data keyed by "row question name:banner index:breakdown value". InitGraphDataGrids
        /// creates one entry per key, and RecurseWriteData later fills in column names and counts,
        /// so both must build the key the same way.
        /// </summary>
        private Dictionary<string, ReportGraphGrid> graphDataGrids = new Dictionary<string, ReportGraphGrid>();

        // Holder of the string which is used to identify the group by clause
        private string breakdownValue = string.Empty;

        // GroupeBy string Property
        public string BreakdownValue
        {
            // Execute copies this value onto every grid engine, and it is the last part of every
            // graphDataGrids key, so it must be set before Execute runs.
            get { return breakdownValue; }
            set { breakdownValue = value; }
        }

        /// <summary>
        /// Base constructor.
        /// </summary>
        /// <param name="_projectIndex">Index of the project</param>
        /// <param name="_includeTitleAndDesc">Include title and decsription </param>
        /// <exception cref="Exception"></exception>
        public CrossTabReport(Report _config, string _language, int _projectIndex, bool _includeTitleAndDesc, int _timeZoneId) : base(_config, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            // An empty project filter collection stands for all projects, and only in that case
            // must the interviewer and result code filters select something.
            var allProject = config.ProjectFilters.ProjectFilterCollection.Count == 0;
            if (allProject)
            {
                // Fails unless all interviewers are included or at least one is listed in the
                // numeric or alphanumeric collection. The message is translated through Manager.
                if (!config.InterviewersFilter.includeAll && config.InterviewersFilter.InterviewerCollection.Count == 0 && config.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoInterviewerSelected"));
                }

                // The same rule applies to result codes: either all are included or at least one
                // is listed.
                if (!config.ResultCodeFilter.includeAll && config.ResultCodeFilter.ResultCodeCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoResultCodeSelected"));
                }
            }
        }

        /// <summary>
        /// Pre-creates one chart grid per row question, and per banner when banners exist. Each
        /// grid has one row per choice code and empty column names. RecurseWriteData looks these
        /// grids up by key and fills them, so this must run first.
        /// </summary>
        private void InitGraphDataGrids()
        {
            // With no banners and no tendency, each row question gets a one-column chart grid
            // under banner index 0. That index matches the single engine, whose TableIndex is 0.
            if (config.CrossTable.TableBanners.Count == 0 && !config.CrossTable.useTendency)
            {
                var i = 0;
                var tableColumnCount = 1;

                foreach (TableRow tr in config.CrossTable.TableRowCollection)
                {
                    // The index part stays 0 in this branch. Row question names must be distinct,
                    // because Dictionary.Add throws on a repeated key.
                    var key = tr.name + ":" + i.ToString() + ":" + breakdownValue;
                    // GetChoiceCodes returns the choices in Tables[0] with a string Code column.
                    // Its row count sets the chart's row count, and its order sets the order of
                    // the legend.
                    var result = GetChoiceCodes(tr.name);
                    var rowCount = result.Tables[0].Rows.Count;
                    var reportGraphGrid = new ReportGraphGrid(tableColumnCount, rowCount);
                    foreach (DataRow dr in result.Tables[0].Rows)
                    {
                        // The legend shows the translated choice label only when
                        // variableChoiceDisplay is exactly "Label". Any other value shows the raw
                        // code.
                        if (config.Layout.variableChoiceDisplay == "Label")
                            reportGraphGrid.RowLegend.Add(GetCodeLabel(tr.name, (string)dr["Code"]));
                        else
                            reportGraphGrid.RowLegend.Add((string)dr["Code"]);
                    }
                    // Column names start empty, and RecurseWriteData overwrites each one with the
                    // banner header text for that column index.
                    for (var j = 0; j < tableColumnCount; j++)
                        reportGraphGrid.ColumnName.Add("");

                    graphDataGrids.Add(key, reportGraphGrid);
                }
            }
            else if (config.CrossTable.TableBanners.Count == 0 && config.CrossTable.useTendency)
            {
                // For tendency without banners there is one column per tendency period, taken from
                // the number of TENDENCY choice codes. For example, 4 periods give 4 columns in
                // every chart grid.
                var i = 0;

                var lastRow = GetChoiceCodes("TENDENCY");
                var tableColumnCount = lastRow.Tables[0].Rows.Count;

                foreach (TableRow tableRow in config.CrossTable.TableRowCollection)
                {
                    var key = tableRow.name + ":" + i.ToString() + ":" + breakdownValue;
                    var result = GetChoiceCodes(tableRow.name);
                    var rowCount = result.Tables[0].Rows.Count;
                    var reportGraphGrid = new ReportGraphGrid(tableColumnCount, rowCount);
                    foreach (DataRow dataRow in result.Tables[0].Rows)
                    {
                        if (config.Layout.variableChoiceDisplay == "Label")
                            reportGraphGrid.RowLegend.Add(GetCodeLabel(tableRow.name, (string)dataRow["Code"]));
                        else
                            reportGraphGrid.RowLegend.Add((string)dataRow["Code"]);
                    }

                    for (var j = 0; j < tableColumnCount; j++)
                        reportGraphGrid.ColumnName.Add("");

                    graphDataGrids.Add(key, reportGraphGrid);
                }
            }
            else
            {
                // With banners, each pair of banner and row question gets its own grid. The key
                // uses the banner index, which equals the TableIndex of the engine Execute builds
                // for that banner.
                for (var bannerIndex = 0; bannerIndex < config.CrossTable.TableBanners.Count; bannerIndex++)
                {
                    foreach (TableRow tr in config.CrossTable.TableRowCollection)
                    {
                        var key = tr.name + ":" + bannerIndex.ToString() + ":" + breakdownValue;
                        // The column count is the number of tendency periods times the choice
                        // counts of every object in this banner; see GetTableColumnCount.
                        var tableColumnCount = GetTableColumnCount(config.CrossTable.TableBanners[bannerIndex]);

                        var result = GetChoiceCodes(tr.name);
                        var rowCount = result.Tables[0].Rows.Count;
                        var reportGraphGrid = new ReportGraphGrid(tableColumnCount, rowCount);
                        foreach (DataRow dr in result.Tables[0].Rows)
                        {
                            if (config.Layout.variableChoiceDisplay == "Label")
                                reportGraphGrid.RowLegend.Add(GetCodeLabel(tr.name, (string)dr["Code"]));
                            else
                                reportGraphGrid.RowLegend.Add((string)dr["Code"]);
                        }
                        for (var j = 0; j < tableColumnCount; j++)
                            reportGraphGrid.ColumnName.Add("");

                        graphDataGrids.Add(key, reportGraphGrid);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the field itself, not a copy, so callers see the grids that Execute fills.
        /// </summary>
        public Dictionary<string, ReportGraphGrid> GetDataGraphicGrids()
        {
            return graphDataGrids;
        }


        /// <returns>Lsit of report grids</returns>
        /// <exception cref="Exception"></exception>
        public List<ReportGrid> Execute()
        {
            // Delegates with a project index of 0.
            return Execute(0);
        }


        /// <returns>List of reportgrid</returns>
        /// <exception cref="Exception"></exception>
        public List<ReportGrid> Execute(int _projectIndex)

        {
            try
            {
                CrossTabGridEngine.CalculationType calcType;

                //PreTraitement for Tendency (to have date range (Start last call and End last call)****
                if (config.CrossTable.useTendency && config.CaseFilter.LastCallFilter.dateFilterType == dateFilterType.All)
                {
                    //Date range
                    var lastCallDateRange = GetLastCallDateRange();

                    //Date start
                    var _dateStart = new SplitDateFilter();
                    // When tendency is on and the last-call filter covers all dates, the filter is
                    // narrowed to the first and last call dates actually found, which gives the
                    // tendency periods fixed bounds. Both bounds are written as sortable "s" date
                    // strings with an empty time.
                    _dateStart.isStartDate = true;
                    _dateStart.SplitDateTime.date = lastCallDateRange.Key.ToString("s");
                    _dateStart.SplitDateTime.time = string.Empty;
                    config.CaseFilter.LastCallFilter.DateFilterCollection.Add(_dateStart); //Add date start in collection

                    //Date end
                    var _dateEnd = new SplitDateFilter();
                    _dateEnd.isStartDate = false;
                    _dateEnd.SplitDateTime.date = lastCallDateRange.Value.ToString("s");
                    _dateEnd.SplitDateTime.time = string.Empty;
                    config.CaseFilter.LastCallFilter.DateFilterCollection.Add(_dateEnd); //Add date end in collection

                    // Switching the type makes the two added date filters take effect. Config is
                    // changed in place, so a later Execute on the same config sees Dates and skips
                    // this block.
                    config.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.Dates; //Type of date filter select with sdate and edate
                }
                //End Pretraitement for tendency (to have date range (Start last call adn End last call)****

                // This is used with the SQLDataAcessLayer to form the where clause for the query.
                if (config.CrossTable.dataCalculationBase == dataCalculationOption.Respondent)
                {
                    // The engine receives this as its calculation type. The same config setting
                    // also picks between the "Total Mentions" and "Total Cases" captions in
                    // FormatGrid and RecurseWriteData.
                    calcType = CrossTabGridEngine.CalculationType.RespondentBase;
                }
                else
                {
                    calcType = CrossTabGridEngine.CalculationType.ResponseBase;
                }

                // Init DataGraphGrid
                InitGraphDataGrids();

                // Create CrossTabGridEngine for the entire Grid 'and/or' the Banner(s) inside the Grid.
                var ctGridEngines = new List<CrossTabGridEngine>();
                // tableIndex ties each engine to its banner. GetTableColumnCount and
                // GridRowHeaderRowCount read config.CrossTable.TableBanners[TableIndex] for that
                // engine.
                var tableIndex = 0;

                // If we have Banners, or layers in the Grid
                if (config.CrossTable.TableBanners.Count > 0)
                {
                    foreach (ObjectGroup tblBanner in config.CrossTable.TableBanners)
                    {

                        // Every engine gets the same config, calculation type and breakdown value;
                        // only the table index and the tree differ between them.
                        var ctGrid = new CrossTabGridEngine(config, reportLanguage, projectIndex, includeTitleAndDesc, tableIndex, calcType, timeZoneId)
                        {
                            BreakdownValue = breakdownValue
                        };
                        // InitTree nests this banner's levels: an optional TENDENCY level, one
                        // level per banner object, then the row questions.
                        InitTree(ctGrid, tblBanner);
                        ctGridEngines.Add(ctGrid);
                        tableIndex++;
                    }
                }
                else // Normal Grid, no Banners
                {
                    var ctGrid = new CrossTabGridEngine(config, reportLanguage, projectIndex, includeTitleAndDesc, tableIndex, calcType, timeZoneId)
                    {
                        BreakdownValue = breakdownValue
                    };
                    // A null banner gives a tree made of only the optional tendency level and the
                    // row questions.
                    InitTree(ctGrid, null);
                    ctGridEngines.Add(ctGrid);
                }

                // Create the query
                var ubQuery = GetReportQuery();
                // Parse the respondents
                ReadRespondents(ubQuery, ctGridEngines);
                // One hashtable is shared by all grids and records which matrix row indices hold
                // content. RemoveEmptyLines reads it, so rows marked while writing earlier grids
                // also count as filled for later ones.
                var haveValuePerRow = new Hashtable();

                // Create the xml file
                var reportGrids = PopulateReportGrid(ctGridEngines, haveValuePerRow);
                for (var i = 0; i < reportGrids.Count; i++)
                {
                    var reportGrid = reportGrids[i];
                    // Each grid receives the report's common information and the
                    // title-and-description flag before the list is returned.
                    AddInformationToGrid(reportGrid);
                    if (reportGrid != null) reportGrid.IncludeTitleAndDesc = includeTitleAndDesc;
                }
                return reportGrids;
            }
            catch (Exception exception)
            {
                // The exception is written to the console and then thrown again to the caller.
                Console.WriteLine(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Set the height of all grid (Banner) with the same value
        /// </summary>
        private void SetSameHeight(List<ReportGrid> _reportGrids)
        {
            // Finds the tallest matrix among all grids so the shorter ones can be padded to that
            // height.
            var maxMatrixHeight = 0;
            foreach (var rg in _reportGrids)
            {
                if (maxMatrixHeight < rg.MatrixHeight)
                {
                    maxMatrixHeight = rg.MatrixHeight;
                }
            }

            foreach (var rg in _reportGrids)
            {
                if (rg.MatrixHeight < maxMatrixHeight)
                {
                    // steep is how many rows this grid is short. For example, heights of 12 and 9
                    // give 3 rows inserted at the top of the shorter grid.
                    var steep = maxMatrixHeight - rg.MatrixHeight;
                    rg.InsertTopRows(maxMatrixHeight - rg.MatrixHeight);

                    // For every column, the cell found at row steep is moved up to row 0 and made
                    // steep rows taller. This puts the header at the top, covering the added rows;
                    // an empty cell just copies null.
                    for (var i = 0; i < rg.MatrixWidth; i++)
                    {
                        rg.Matrix[i, 0] = rg.Matrix[i, steep];
                        if (rg.Matrix[i, 0] != null)
                        {
                            rg.Matrix[i, 0].Height = rg.Matrix[i, 0].Height + steep;
                            rg.Matrix[i, steep] = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds a compacted copy of the grid that keeps only the rows marked in the hashtable.
        /// Left-column label boxes are shrunk by one row for each dropped row they covered.
        /// </summary>
        private ReportGrid RemoveEmptyLines(CrossTabGridEngine _ctGridEng, ReportGrid _reportGrid, Hashtable _haveValuePerRow)
        {
            var headerLines = GridRowHeaderRowCount(_ctGridEng);

            // The target height is the number of marked rows plus this engine's header rows, and
            // the width is unchanged.
            var retVal = new ReportGrid
            {
                MatrixHeight = _haveValuePerRow.Count + headerLines,
                MatrixWidth = _reportGrid.MatrixWidth
            };
            var currentIndex = 0;
            // i walks the source rows, while currentIndex is the next target row and advances only
            // after a kept row.
            for (var i = 0; i < _reportGrid.MatrixHeight; i++)
            {
                for (var j = 0; j < _reportGrid.MatrixWidth; j++)
                {
                    // For a kept row every column is copied, but a cell already placed at the
                    // target position is not overwritten.
                    if (_haveValuePerRow.ContainsKey(i))
                    {
                        if (retVal.Matrix[j, currentIndex] == null)
                        {
                            retVal.Matrix[j, currentIndex] = _reportGrid.Matrix[j, i];
                        }
                    }
                    else if (j == 0)
                    {
                        //Add span to the column below this element and/or no legend element
                        if (_reportGrid.Matrix[0, i] != null)
                        {
                            // When a dropped row starts a question label, the label moves to the
                            // current target row and loses one row of height for the missing line.
                            retVal.Matrix[0, currentIndex] = _reportGrid.Matrix[0, i];
                            retVal.Matrix[0, currentIndex].Height--;
                        }
                        else
                        {
                            // Otherwise the dropped row lies inside a label span. The search
                            // starts at the current target row (clamped to the last row) and goes
                            // up to the first data row; the nearest label found shrinks by one row
                            // if it spans more than one. The search stops at that first label
                            // either way.
                            for (var k = currentIndex < retVal.MatrixHeight ? currentIndex : retVal.MatrixHeight - 1; k >= headerLines; k--)
                            {
                                if (retVal.Matrix[0, k] != null)
                                {
                                    if (retVal.Matrix[0, k].Height > 1)
                                    {
                                        retVal.Matrix[0, k].Height--;
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                if (_haveValuePerRow.ContainsKey(i))

                    currentIndex++;
            }
            return retVal;
        }


        /// <summary>
        /// Counts data columns for a banner as tendency periods times the product of each banner
        /// object's choice count. For example, 3 periods with objects of 2 and 4 choices give 3 × 8
        /// = 24. A banner without objects keeps the product at 1.
        /// </summary>
        private int GetTableColumnCount(ObjectGroup _tblBanner)
        {
            var tableColumnCount = 1;
            if (config.CrossTable.useTendency)
            {
                var tendencyTrx = GetChoiceCodes("TENDENCY");
                tableColumnCount = tendencyTrx.Tables[0].Rows.Count;
            }
            var targetBannerColumnCount = 1;
            foreach (ReportObject br in _tblBanner.ReportObjects)
            {
                var result = GetChoiceCodes(br.value);
                targetBannerColumnCount *= result.Tables[0].Rows.Count;
            }
            return tableColumnCount * targetBannerColumnCount;
        }

        /// <summary>
        ///     Gets the data column qty of the grid
        /// </summary>
        private int GetTableColumnCount(CrossTabGridEngine _ctGrid)
        {
            // With neither banners nor tendency this stays 0, leaving only legend and total
            // columns. With banners, the engine's TableIndex picks which banner to measure.
            var tableColumnCount = 0;
            if (config.CrossTable.TableBanners.Count > 0)
            {
                ObjectGroup tblBanner = config.CrossTable.TableBanners[_ctGrid.TableIndex];
                tableColumnCount = GetTableColumnCount(tblBanner);
            }
            else if (config.CrossTable.useTendency)
            {
                tableColumnCount = GetChoiceCodes("TENDENCY").Tables[0].Rows.Count;
            }
            return tableColumnCount;
        }

        /// <summary>
        ///     Gets the Grid's column qty
        /// </summary>
        private int GridColumnCount(CrossTabGridEngine _ctGrid, bool _haveRowLegend)
        {
            var haveVTotal = config.Layout.hasVerticalTotal;
            var haveHTotal = config.Layout.hasHorizontalTotal;
            var havePercentage = config.Layout.hasHorizontalPercentage;

            // Adds the 2 legend columns (question name in column 0, choice label in column 1) and
            // one vertical total column. For example, 6 data columns with a legend and a vertical
            // total give 9.
            var totalColumnCount = GetTableColumnCount(_ctGrid);
            if (_haveRowLegend)
            {
                totalColumnCount += 2;
            }
            if (haveVTotal)
            {
                totalColumnCount++;
            }
            return totalColumnCount;
        }

        private int GridRowHeaderRowCount(CrossTabGridEngine _ctGridEng)
        {
            // Header rows are one per object in this engine's banner plus one for tendency, with a
            // minimum of 1. A banner of 2 objects with tendency gives 3; no banner and no tendency
            // gives 0, raised to 1.
            var rowCount = 0;
            if (config.CrossTable.TableBanners.Count > 0)
            {
                rowCount += config.CrossTable.TableBanners[_ctGridEng.TableIndex].ReportObjects.Count;
            }
            rowCount += config.CrossTable.useTendency != false ? 1 : 0;
            return Math.Max(1, rowCount);
        }

        /// <summary>
        /// Get first row index with data in it
        /// </summary>
        private int GridRowDataRowCount()
        {
            var haveVTotal = config.Layout.hasVerticalTotal;
            var haveHTotal = config.Layout.hasHorizontalTotal;
            var havePercentage = config.Layout.hasHorizontalPercentage;
            // Counts data rows as every choice of every row question times the rows each value
            // needs, plus one horizontal total row and one horizontal percentage row per question
            // when enabled. For example, questions of 3 and 4 choices with both percentages and
            // the horizontal total give 7 × 3 + 2 + 2 = 25.
            var totalRowCount = 0;
            var rowCounter = 0;

            foreach (TableRow tr in config.CrossTable.TableRowCollection)
            {
                var result = GetChoiceCodes(tr.name);
                totalRowCount += result.Tables[0].Rows.Count;
                rowCounter++;
            }
            totalRowCount *= GetRowQtyByValue();
            if (haveHTotal)
            {
                totalRowCount += rowCounter;
            }
            if (havePercentage)
            {
                totalRowCount += rowCounter;
            }
            return totalRowCount;
        }

        private int GridRowCount(CrossTabGridEngine _ctGrid)
        {
            // The full matrix height is the data rows plus this engine's header rows.
            var totalRowCount = GridRowDataRowCount();
            return totalRowCount + GridRowHeaderRowCount(_ctGrid);
        }

        /// <summary>
        ///    Populates the report grid.
        /// </summary>
        private ReportGridCustomCollection PopulateReportGrid(List<CrossTabGridEngine> _ctEngines, Hashtable _haveValuePerRow)
        {
            // Converts each engine into a ReportGrid in order, then evens out the heights and adds
            // title rows, so the returned collection follows the engine and banner order.
            var reportGrids = new ReportGridCustomCollection();
            var haveRowLegend = true;
            var firstResult = true;
            //Loop for every grid
            foreach (var ctGrid in _ctEngines)
            {
                // With horizontal banner orientation only the first grid gets the two legend
                // columns. With vertical orientation every grid gets them.
                haveRowLegend = firstResult && config.Layout.tableBannerOrientation == orientation.Horizontal;
                if (config.Layout.tableBannerOrientation == orientation.Vertical)
                {
                    haveRowLegend = true;
                }

                var reportGrid = new ReportGrid
                {
                    MatrixWidth = GridColumnCount(ctGrid, haveRowLegend),
                    MatrixHeight = GridRowCount(ctGrid)
                };
                var headerRowCount = GridRowHeaderRowCount(ctGrid);
                // Data rows start right after the header rows, and the whole tree is written
                // recursively from the root.
                RecurseWriteData(ctGrid, ctGrid.TreeRoot, reportGrid, _haveValuePerRow, haveRowLegend, headerRowCount);

                // FormatGrid adds the vertical total header and, if needed, an empty top-left
                // corner box.
                FormatGrid(reportGrid, ctGrid, haveRowLegend);

                // Empty rows are removed only for vertical banner orientation with hasEmptyLines
                // turned off.
                if (config.Layout.hasEmptyLines == false && config.Layout.tableBannerOrientation == orientation.Vertical)
                {
                    reportGrid = RemoveEmptyLines(ctGrid, reportGrid, _haveValuePerRow);
                }
                reportGrids.Add(reportGrid);
                firstResult = false;
            }
            //Set grid to the same height
            SetSameHeight(reportGrids);

            // The title row is added after the heights are equalized, so every grid gains exactly
            // one row on top.
            if (config.CrossTable.TableBanners.Count > 0 || config.CrossTable.useTendency)
            {
                // haveRowLegend here still holds the value for the last grid; AddTitleRow
                // recomputes it for each grid.
                AddTitleRow(haveRowLegend, reportGrids, _ctEngines);
            }

            return reportGrids;
        }

        /// <summary>
        /// Add row with title for banner grid
        /// </summary>
        private void AddTitleRow(bool _haveRowLegend, ReportGridCustomCollection _reportGrids, List<CrossTabGridEngine> _ctEngines)
        {
            // Inserts a title row on each grid. The first legend grid also gets a corner box
            // holding the short label, and the collection may receive a long label attribute.
            var firstReportGrid = true;

            DataTable translations = null;
            // Labels are looked up only with one table per crossing and a label option other than
            // None, and only for the first row question.
            if (config.Layout.hasTablePerCrossing && config.Layout.crossTabLabelOption != variableLabelOption.None)
            {
                //Get the question alias for the current file
                var tableRowName = string.Format("'{0}'", config.CrossTable.TableRowCollection[0].name);
                // The question alias is wrapped in single quotes before the lookup in the report
                // language.
                translations = questionnaire.GetQuestions(tableRowName, string.Empty, languageCode);
                if (translations != null)
                {
                    if (config.Layout.crossTabLabelOption == variableLabelOption.LongLabel
                        || config.Layout.crossTabLabelOption == variableLabelOption.Both)
                    {
                        var strLongLabel = string.Empty;

                        // The first row whose label equals the alias supplies the long label, with
                        // DBNull treated as empty. An empty label adds no attribute.
                        var longLabelRows = translations.Select(string.Format("label = '{0}'", config.CrossTable.TableRowCollection[0].name));
                        if (longLabelRows != null && longLabelRows.Length != 0)
                        {
                            strLongLabel = TraiterTextePourCodeHTML(longLabelRows[0]["longLabel"] != DBNull.Value ? (string)longLabelRows[0]["longLabel"] : "");
                        }

                        if (!string.IsNullOrEmpty(strLongLabel))
                        {
                            _reportGrids.Attributes.Add("longLabel", strLongLabel);
                        }
                    }
                }
            }
            var ctGridEngIndex = 0;
            foreach (var reportGrid in _reportGrids)
            {
                // Recomputes the legend flag per grid with the same rule PopulateReportGrid used,
                // so the padding matches the columns each grid actually has.
                _haveRowLegend = firstReportGrid && config.Layout.tableBannerOrientation == orientation.Horizontal;
                if (config.Layout.tableBannerOrientation == orientation.Vertical)
                {
                    _haveRowLegend = true;
                }

                //Define size of padding
                var paddings = 0;
                if (_haveRowLegend)
                {
                    // Legend grids reserve their first two columns for the label box, so the title
                    // starts after them.
                    paddings = 2;
                }

                //Insert a row on top of the grid
                reportGrid.InsertTopRows(1);

                //Title grid element
                var gridElement = new ReportGrid.GridElement
                {
                    Text = _ctEngines[ctGridEngIndex].TableTitle
                };

                // The word TENDENCY in an engine's title is replaced by its translated label.
                gridElement.Text = gridElement.Text.Replace("TENDENCY", ReportResources.GetLabelFromResources(reportLanguage, "TENDENCY", "Tendency"));
                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabTitle);
                gridElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                // The title spans every remaining column of row 0.
                gridElement.Width = reportGrid.MatrixWidth - paddings;
                reportGrid.Matrix[paddings, 0] = gridElement;

                //box that contain long and short label (Only for the first banner)
                if (_haveRowLegend && paddings > 0)
                {
                    // The corner box is tagged both as a row header and as the bottom of the row
                    // headers, and it holds the short label text.
                    gridElement = new ReportGrid.GridElement();
                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabLabelBanner);
                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabMatrixRowHeader);
                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabBottomMatrixRowHeader);
                    gridElement.Width = paddings;
                    var strShortLabel = string.Empty;

                    if (translations != null)
                    {
                        //Get the short label alias in the current language defined in the config
                        if (config.Layout.crossTabLabelOption == variableLabelOption.ShortLabel || config.Layout.crossTabLabelOption == variableLabelOption.Both)
                        {
                            var shortLabelRows = translations.Select(string.Format("label = '{0}'", config.CrossTable.TableRowCollection[0].name));
                            if (shortLabelRows != null && shortLabelRows.Length != 0)
                            {
                                strShortLabel = TraiterTextePourCodeHTML(shortLabelRows[0]["shortLabel"] != DBNull.Value ? (string)shortLabelRows[0]["shortLabel"] : "");
                            }
                        }
                    }

                    gridElement.Text = strShortLabel;
                    var maxRowCount = 0;

                    //Get maximum banner
                    foreach (ObjectGroup tblBanner in config.CrossTable.TableBanners)
                    {
                        // The box height covers the title row plus the tallest banner header, plus
                        // one for tendency. Banners of 2 and 3 objects with tendency give 3 + 1 +
                        // 1 = 5 rows.
                        maxRowCount = Math.Max(tblBanner.ReportObjects.Count, maxRowCount);
                    }
                    if (config.CrossTable.useTendency)
                    {
                        maxRowCount++;
                    }

                    gridElement.Height = ++maxRowCount;

                    reportGrid.Matrix[0, 0] = gridElement;

                    // Label-banner cells in column 0 under the new box (rows 1 up to its height
                    // minus one) are cleared, such as a corner box left by FormatGrid, so they
                    // don't overlap it.
                    for (var j = 1; j < maxRowCount; j++)
                    {
                        if (reportGrid.Matrix[0, j] != null && reportGrid.Matrix[0, j].ElementTypes.Contains(ReportGrid.GridElement.ElementType.CrossTabLabelBanner))
                        {
                            reportGrid.Matrix[0, j] = null;
                        }
                    }
                }

                firstReportGrid = false;
                ctGridEngIndex++;
            }
        }
        
        /// <summary>
        ///    Clean text by replacing characters, depending on the desired output.
        /// </summary>
        /// <param name="label">the question label, which might contain HTML tags.</param>
        /// <returns>A clean string, without the characters which affect the display in HTML format (the brackets, "[" and "]").</returns>
        private string TraiterTextePourCodeHTML(string label)
        {
            // The label must not be null, since its length is read first; callers turn DBNull into
            // an empty string.
            var len = label.Length;
            const string brackOpen = "{";
            const string brackClose = "}";
            const string parenOpen = "<";
            const string parenClose = ">";

            string retVal = label;

            // No need to parse, we didn't receive any valid labels to process.
            if (len == 0)
            {
                return retVal;
            }

            // First case: the output language is not HTML, this indicates the use of the ConvertString method.
            if (config.Layout.htmlOption == HTMLOption.ConvertToText && HttpContext.Current != null)
            {
                // Encoding needs a live HTTP request. Without one, ConvertToText falls through to
                // the tag stripping below.
                return HttpContext.Current.Server.HtmlEncode(retVal);
            }

            // From this point, we know we are using the HTML option.
            // Replace the brackets by parenthesis, to allow HTML display within the Excel reports. (and Text format).
            retVal = retVal.Replace(brackOpen, parenOpen);
            retVal = retVal.Replace(brackClose, parenClose);

            // Second case: the output language is HTML, the parenthesis however must be kept. Return the result.
            if (config.Layout.htmlOption == HTMLOption.ConvertHTML)
            {
                return retVal;
            }

            // Last option: strip out the code for the text format. (remove parenthesis).
            var start = retVal.IndexOf(parenOpen);
            // Example: "{b}Age{/b}" becomes "<b>Age</b>", and each <...> pair is then removed,
            // leaving "Age". A '<' with no later '>' ends the loop and stays in the text.
            var end = start >= 0 ? retVal.IndexOf(parenClose, start) : -1;

            // Remove all HTML tags from the label.
            while (start >= 0 && end > start)
            {
                retVal = retVal.Remove(start, end - start + 1);
                start = retVal.IndexOf(parenOpen);
                end = start >= 0 ? retVal.IndexOf(parenClose, start) : -1;
            }

            return retVal;
        }

        private int GetRowQtyByValue()
        {
            // Each value takes one row, plus one for the horizontal percentage and one for the
            // vertical percentage, so the result ranges from 1 to 3.
            var rowQty = 1;
            if (config.Layout.hasHorizontalPercentage)
            {
                rowQty++;
            }
            if (config.Layout.hasVerticalPercentage)
            {
                rowQty++;
            }
            return rowQty;
        }

        private void FormatGrid(ReportGrid _reportGrid, CrossTabGridEngine _ctGrid, bool _haveRowLegend)
        {
            if (config.Layout.hasVerticalTotal)
            {
                // The total header goes in the first column after the legend (column 0 or 2) and
                // spans all header rows. Its caption depends on the calculation base.
                var paddings = 0;
                if (_haveRowLegend)
                {
                    paddings = 2;
                }

                var headerRowCount = GridRowHeaderRowCount(_ctGrid);

                //Add total box
                var gridElem = new ReportGrid.GridElement();

                if (config.CrossTable.dataCalculationBase == dataCalculationOption.Response)
                {
                    gridElem.Text = ReportResources.GetLabelFromResources(reportLanguage, "TotalMentions", "Total Mentions");
                }
                else
                {
                    gridElem.Text = ReportResources.GetLabelFromResources(reportLanguage, "TotalRespondents", "Total Cases");
                }

                _reportGrid.Matrix[paddings, 0] = gridElem;
                _reportGrid.Matrix[paddings, 0].Height = headerRowCount;
                _reportGrid.Matrix[paddings, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabMatrixColumnHeader);
                _reportGrid.Matrix[paddings, 0].Alignment = ReportGrid.GridElement.TextAlignment.Left;
                _reportGrid.Matrix[paddings, 0].ContentType = ReportGrid.GridElement.DataType.Text;
            }

            // When the top-left cell is still empty, a blank corner box is sized to reach the
            // first filled cell of row 0 and of column 0. For example, first content at column 2
            // and at row 2 gives a 2 × 2 box.
            if (_reportGrid.Matrix[0, 0] == null)
            {
                //calc header height and width
                var w = 0;
                for (; w < _reportGrid.MatrixWidth; w++)
                {
                    if (_reportGrid.Matrix[w, 0] != null)
                    {
                        break;
                    }
                }
                var h = 0;
                for (; h < _reportGrid.MatrixHeight; h++)
                {
                    if (_reportGrid.Matrix[0, h] != null)
                    {
                        break;
                    }
                }
                // Nothing is added when row 0 or column 0 already starts with content.
                if (h > 0 && w > 0)
                {
                    _reportGrid.Matrix[0, 0] = new ReportGrid.GridElement();
                    _reportGrid.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabLabelBanner);
                    _reportGrid.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabMatrixRowHeader);
                    _reportGrid.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabBottomMatrixRowHeader);
                    _reportGrid.Matrix[0, 0].Width = w;
                    _reportGrid.Matrix[0, 0].Height = h;
                    _reportGrid.Matrix[0, 0].Text = "";
                }
            }
        }
        /// <summary>
        ///    This method recurses through the Code tree, and fills the _reportGrid with data and information
        /// </summary>
        private void RecurseWriteData(CrossTabGridEngine _ctGrid, Code _leafQuestions, ReportGrid _reportGrid, Hashtable _haveValuePerRow, bool _haveRowLegend, int _currentRowIndex)
        {
            // Walks one tree level. Each child of the node is a question, and each child of a
            // question is a code. Codes with children are banner or tendency headers, written at
            // their own row and then recursed into. Childless codes are the row question's
            // choices, which write a value row plus optional percentage rows, and the chart cell.
            var haveVTotal = config.Layout.hasVerticalTotal;
            var haveHTotal = config.Layout.hasHorizontalTotal;

            // paddings becomes the first data column: 2 legend columns plus 1 vertical total
            // column. k below is the vertical total column itself (2 with a legend, else 0).
            var paddings = 0;

            if (_haveRowLegend)
            {
                paddings = 2;
            }

            if (haveVTotal)
            {
                paddings++;
            }

            var rowCounter = _currentRowIndex;
            foreach (Question question in _leafQuestions.Values)
            {
                var firstCode = true;
                var rowStart = rowCounter;
                foreach (Code code in question.Values)
                {
                    var type = 1;
                    ReportGrid.GridElement gridElement;
                    // A childless code is a row question choice under the banner column given by
                    // code.ColumnIndex.
                    if (code.Count == 0)
                    {
                        //Populate the datagraphGrids
                        var key = code.Parent.Alias + ":" + _ctGrid.TableIndex.ToString() + ":" + breakdownValue;
                        var text = code.Parent.CodeChaine;
                        // The header path text of the parent may begin with "ROOT x ", and those 7
                        // characters are dropped.
                        if (text.StartsWith("ROOT x "))
                            text = text.Substring(7);
                        // The chart column name is the parent's header text, with line breaks
                        // turned into spaces.
                        graphDataGrids[key].ColumnName[code.ColumnIndex] = text.Replace("<br/>", " ");

                        var k = 0;
                        if (_haveRowLegend)
                        {
                            k = 2;
                        }

                        //Total Column Header
                        if (firstCode)
                        {
                            // Before a question's first choice come the optional summary rows: the
                            // horizontal total (this column's hits for the question) and the
                            // horizontal percentage (that total as a share of the sample size).
                            if (haveHTotal)
                            {
                                if (_haveRowLegend)
                                {
                                    gridElement = new ReportGrid.GridElement();
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabLabelRight);
                                    gridElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                                    if (config.CrossTable.dataCalculationBase == dataCalculationOption.Response)
                                    {
                                        gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "TotalMentions", "Total Mentions");
                                    }
                                    else
                                    {
                                        gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "TotalRespondents", "Total Cases");
                                    }
                                    _reportGrid.Matrix[1, rowCounter] = gridElement;
                                }

                                if (haveVTotal)
                                {
                                    gridElement = new ReportGrid.GridElement();
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                    // The vertical total column shows the root's hits for the
                                    // whole question.
                                    gridElement.Text = FormatValue(_ctGrid.TreeRoot.TotalHit(question.Alias), ValueFormat.Numeric);
                                    _reportGrid.Matrix[k, rowCounter] = gridElement;
                                }

                                gridElement = new ReportGrid.GridElement();
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                gridElement.Text = FormatValue(code.Parent.TotalHit(question.Alias), ValueFormat.Numeric);
                                // A cell whose column would fall outside the matrix width is
                                // skipped rather than written.
                                if (_reportGrid.Matrix.GetLength(0) > code.ColumnIndex + paddings)
                                {
                                    _reportGrid.Matrix[code.ColumnIndex + paddings, rowCounter] = gridElement;
                                }

                                // Summary rows always count as filled for RemoveEmptyLines.
                                _haveValuePerRow[rowCounter] = true;
                                rowCounter++;
                            }

                            //Percentage Column Header
                            if (config.Layout.hasHorizontalPercentage)
                            {
                                if (_haveRowLegend)
                                {
                                    gridElement = new ReportGrid.GridElement();
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);

                                    if (config.CrossTable.dataCalculationBase == dataCalculationOption.Response)
                                    {
                                        gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "PercentMentions", "% Mentions");
                                    }
                                    else
                                    {
                                        gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "PercentRespondents", "% Cases");
                                    }
                                    _reportGrid.Matrix[1, rowCounter] = gridElement;
                                }

                                // Percent of the sample: 30 hits in a sample of 120 give 25, shown
                                // as "25%". FormatValue turns a NaN result into 0.
                                var perc = _ctGrid.TreeRoot.TotalHit(question.Alias) * 100 / _ctGrid.SampleSize;
                                if (haveVTotal)
                                {
                                    gridElement = new ReportGrid.GridElement();
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                    gridElement.Text = FormatValue(perc, ValueFormat.Percentage);
                                    gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                                    _reportGrid.Matrix[k, rowCounter] = gridElement;
                                }

                                var perc2 = code.Parent.TotalHit(question.Alias) * 100 / _ctGrid.SampleSize;
                                gridElement = new ReportGrid.GridElement();
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                                gridElement.Text = FormatValue(perc2, ValueFormat.Percentage);
                                if (_reportGrid.Matrix.GetLength(0) > code.ColumnIndex + paddings)

                                {
                                    _reportGrid.Matrix[code.ColumnIndex + paddings, rowCounter] = gridElement;
                                }

                                _haveValuePerRow[rowCounter] = true;
                                rowCounter++;
                            }
                        }

                        firstCode = false;
                        // The row total across all banner columns is read from the root's
                        // TotalPerRow under "question alias:code value", and stays 0 when the key
                        // is absent.
                        var globalKey = question.Alias + ":" + code.CodeValue;
                        var ctGridBannerTotalHit = 0.0;
                        if (code.GetRoot.TotalPerRow.ContainsKey(globalKey))
                        {
                            ctGridBannerTotalHit = code.GetRoot.TotalPerRow[globalKey];
                        }

                        //The Legend box
                        if (_haveRowLegend && _reportGrid.Matrix[1, rowCounter] == null)
                        {
                            // The choice label goes in column 1 only if that cell is still free,
                            // so a summary caption already placed there is kept.
                            gridElement = new ReportGrid.GridElement();
                            gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabLabelRight);
                            gridElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                            gridElement.Text = config.Layout.variableChoiceDisplay == "Label" ?
                                TraiterTextePourCodeHTML(code.CodeLabel) : code.CodeValue;
                            _reportGrid.Matrix[1, rowCounter] = gridElement;
                        }

                        if (haveVTotal)
                        {
                            // The vertical total column shows the row total across banner columns.
                            // An existing cell is reused and only its text is replaced.
                            if (_reportGrid.Matrix[k, rowCounter] == null)
                            {
                                gridElement = new ReportGrid.GridElement();
                                gridElement.Text = FormatValue(ctGridBannerTotalHit, ValueFormat.Numeric);

                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                _reportGrid.Matrix[k, rowCounter] = gridElement;
                            }
                            else
                            {
                                _reportGrid.Matrix[k, rowCounter].Text = FormatValue(ctGridBannerTotalHit, ValueFormat.Numeric);
                            }

                            if (!firstCode && config.Layout.hasHorizontalPercentage
                                && rowCounter + 1 < _reportGrid.MatrixHeight)
                            {
                                // When horizontal percentages are on and a next row exists, the
                                // total column's cell below shows "100%" unless the total text is
                                // "0", in which case it shows "0%".
                                if (_reportGrid.Matrix[k, rowCounter + 1] == null)
                                {
                                    gridElement = new ReportGrid.GridElement();
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                    gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                                    _reportGrid.Matrix[k, rowCounter + 1] = gridElement;
                                }

                                if (_reportGrid.Matrix[k, rowCounter].Text.Trim() != "0")
                                {
                                    _reportGrid.Matrix[k, rowCounter + 1].Text = "100%";
                                }
                                else
                                {
                                    _reportGrid.Matrix[k, rowCounter + 1].Text = "0%";
                                }
                            }
                        }

                        //Total
                        gridElement = new ReportGrid.GridElement();

                        // The value row shows this choice's hits in this banner column.
                        gridElement.Text = FormatValue(code.TotalHit(question.Alias), ValueFormat.Numeric);
                        gridElement.ElementTypes.Add(GetElementType(type));
                        if (_reportGrid.Matrix.GetLength(0) > code.ColumnIndex + paddings)
                        {
                            _reportGrid.Matrix[code.ColumnIndex + paddings, rowCounter] = gridElement;
                        }

                        // A choice with hits marks its value row and percentage rows as filled, so
                        // RemoveEmptyLines keeps them. A choice with zero hits leaves them
                        // unmarked.
                        if (code.TotalHit(question.Alias) > 0)
                        {
                            for (var i = rowCounter; i < rowCounter + GetRowQtyByValue(); i++)
                            {
                                _haveValuePerRow[i] = true;
                            }
                        }

                        rowCounter++;
                        type++;

                        
                        if (config.Layout.hasHorizontalPercentage)
                        {
                            if (_haveRowLegend && _reportGrid.Matrix[1, rowCounter] == null)
                            {
                                gridElement = new ReportGrid.GridElement();
                                gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "HorizontalPercentage", "% Horizontal");
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.InterestElement);
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabHorizontalPct);
                                _reportGrid.Matrix[1, rowCounter] = gridElement;
                            }

                            // Horizontal percentage is this column's hits over the row total: 12
                            // of 48 gives 25%. A zero row total leaves 0.
                            double perc3 = 0;
                            if (ctGridBannerTotalHit > 0)
                                perc3 = code.TotalHit(question.Alias) * 100 / ctGridBannerTotalHit;

                            gridElement = new ReportGrid.GridElement();
                            gridElement.Text = FormatValue(perc3, ValueFormat.Percentage);

                            gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                            gridElement.ElementTypes.Add(GetElementType(type));
                            if (_reportGrid.Matrix.GetLength(0) > code.ColumnIndex + paddings)
                            {
                                _reportGrid.Matrix[code.ColumnIndex + paddings, rowCounter] = gridElement;
                            }

                            // With no horizontal total above, an empty styled cell fills the total
                            // column on this row.
                            if (haveVTotal && _reportGrid.Matrix[k, rowCounter] == null)
                            {
                                gridElement = new ReportGrid.GridElement();
                                gridElement.Text = "";
                                gridElement.ElementTypes.Add(GetElementType(type));
                                _reportGrid.Matrix[k, rowCounter] = gridElement;
                            }

                            rowCounter++;
                            type++;
                        }
                        if (config.Layout.hasVerticalPercentage)
                        {
                            if (_haveRowLegend && _reportGrid.Matrix[1, rowCounter] == null)
                            {
                                gridElement = new ReportGrid.GridElement();
                                gridElement.Text = ReportResources.GetLabelFromResources(reportLanguage, "VerticalPercentage", "% Vertical");
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.InterestElement);
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabHorizontalPct);
                                _reportGrid.Matrix[1, rowCounter] = gridElement;
                            }

                            // Vertical percentage is the choice's hits over its column's hits for
                            // the question: 12 of 40 gives 30%.
                            double perc4 = 0;
                            if (code.Parent.TotalHit(question.Alias) > 0)
                                perc4 = code.TotalHit(question.Alias) * 100 / code.Parent.TotalHit(question.Alias);

                            //cell in the grid
                            gridElement = new ReportGrid.GridElement();
                            gridElement.Text = FormatValue(perc4, ValueFormat.Percentage);
                            gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                            gridElement.ElementTypes.Add(GetElementType(type));
                            if (_reportGrid.Matrix.GetLength(0) > code.ColumnIndex + paddings)
                            {
                                _reportGrid.Matrix[code.ColumnIndex + paddings, rowCounter] = gridElement;
                            }

                            //cell in res column
                            if (haveVTotal)
                            {
                                // In the total column, the row total is shown over all hits for
                                // the question: 48 of 200 gives 24%.
                                double perc5 = 0;
                                if (_ctGrid.TreeRoot.TotalHit(question.Alias) > 0)
                                    perc5 = ctGridBannerTotalHit * 100 / _ctGrid.TreeRoot.TotalHit(question.Alias);

                                if (_reportGrid.Matrix[k, rowCounter] == null)
                                {
                                    gridElement = new ReportGrid.GridElement();

                                    gridElement.Text = FormatValue(perc5, ValueFormat.Percentage);

                                    gridElement.ContentType = ReportGrid.GridElement.DataType.Percent;
                                    gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Data);
                                    _reportGrid.Matrix[k, rowCounter] = gridElement;
                                }
                                else
                                {
                                    _reportGrid.Matrix[k, rowCounter].Text = FormatValue(perc5, ValueFormat.Percentage);
                                    _reportGrid.Matrix[k, rowCounter].ContentType = ReportGrid.GridElement.DataType.Percent;
                                }
                            }
                            rowCounter++;
                            type++;
                        }
                        
                        //Questions header
                        if (_haveRowLegend)
                        {
                            //insert question name box
                            if (_reportGrid.Matrix[0, rowStart] == null)
                            {
                                // The question alias box in column 0 is created at the question's
                                // first row.
                                gridElement = new ReportGrid.GridElement();
                                _reportGrid.Matrix[0, rowStart] = gridElement;
                                gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabLabelLeft);
                                gridElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                                gridElement.Text = question.Alias;
                            }
                            // Its height is reset after every choice, so it spans all rows written
                            // so far for the question.
                            _reportGrid.Matrix[0, rowStart].Height = rowCounter - rowStart;
                        }
                        
                        // The chart cell takes the raw hit count at the column index and the
                        // choice's code index.
                        graphDataGrids[key].Matrix[code.ColumnIndex, code.CodeIndex] = code.TotalHit(question.Alias);
                    }
                    else
                    {
                        // A code with children is a header cell, showing its label or value
                        // depending on variableChoiceDisplay.
                        gridElement = new ReportGrid.GridElement();

                        gridElement.Text = config.Layout.variableChoiceDisplay == "Label" ? code.CodeLabel : code.CodeValue;

                        gridElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.CrossTabMatrixColumnHeader);
                        gridElement.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                        gridElement.ContentType = ReportGrid.GridElement.DataType.Text;
                        gridElement.Width = code.ColumnSpan;
                        // The header is placed at its own row and column and spans ColumnSpan
                        // columns.
                        _reportGrid.Matrix[code.ColumnIndex + paddings, code.RowIndex] = gridElement;

                        // Header rows count as filled for RemoveEmptyLines.
                        _haveValuePerRow[code.RowIndex] = true;
                        // rowCounter is not advanced for headers, so every sibling subtree writes
                        // from the same starting row, and siblings differ only by column index.
                        RecurseWriteData(_ctGrid, code, _reportGrid, _haveValuePerRow, _haveRowLegend, rowCounter);
                    }
                    type++;
                    
                }
            }
        }


        /// <summary>
        ///    Check if the _value needs to be formatted, based upon the parameters set within the config.
        /// </summary>
        /// <param name = "_value"> The value to be formatted.</param>
        /// <param name = "_valueformat"> Identify what format the _value is currently in.</param>
        /// <returns>The newly formatted _value, as a string. </returns>
        private string FormatValue(double _value, ValueFormat _valueformat)
        {
            // NaN becomes 0 first, so an undefined ratio shows as zero, or as blank when zeros are
            // replaced.
            _value = double.IsNaN(_value) ? 0 : _value;
            if (config.Layout.replaceZeroValuesByBlanks && _value == 0)
            {
                return "";
            }

            // Numeric values use the default ToString formatting of the current culture.
            var retVal = _value.ToString();

            if (_valueformat == ValueFormat.Numeric)
            {
                // value is of numeric format, return value.
                return retVal;
            }

            if (_valueformat == ValueFormat.Percentage)
            {
                var fPercentage = _value;
                // Example: 33.3333 becomes "33.33%" using the current culture's decimal separator.
                retVal = string.Format(CultureInfo.CurrentCulture, PERCENT_FORMAT, fPercentage) + "%";
            }

            return retVal;
        }

        private ReportGrid.GridElement.ElementType GetElementType(int _rowCounter)
        {
            // A single row per value is a single row. Otherwise type 0 is the first row, a type
            // equal to the row count is the last, and any other is a filler. With three rows per
            // value, types 1, 2 and 3 map to filler, filler and last.
            var elemCount = GetRowQtyByValue();

            if (elemCount == 1)
            {
                return ReportGrid.GridElement.ElementType.DataSingleRow;
            }
            if (_rowCounter == 0)
            {
                return ReportGrid.GridElement.ElementType.DataFirstRow;
            }
            if (_rowCounter == elemCount)
            {
                return ReportGrid.GridElement.ElementType.DataLastRow;
            }
            return ReportGrid.GridElement.ElementType.DataFillerRow;
        }

        /// <summary>
        ///    Haleper method to simulate adding two values together in a key-value pair hashtable.
        /// </summary>
        /// <param name = "_key">The key identifier</param>
        /// <param name = "_value">Amount.</param>
        /// <param name = "_totalPerRow">The hashtable where we're inserting the key value pairs</param>
        private static void IncrementRowTotal(string _key, double _value, Dictionary<string, double> _totalPerRow)
        {
            // Creates the entry at 0 on first use, then adds to it; adding 2 and then 3 to a new
            // key yields 5.
            if (!_totalPerRow.ContainsKey(_key))
            {
                _totalPerRow.Add(_key, 0);
            }
            _totalPerRow[_key] += _value;
        }

        internal string GetCodeLabel(string _questionAlias, string _code)
        {
            string codelabel;
            // Question needed to call GetChoiceLabel
            if (_questionAlias == "TENDENCY" || _questionAlias == "$M" || _questionAlias == "$R" || _questionAlias == "$I")
            {
                // Case of these type, GetChoiceLabel not used
                codelabel = SpecialLabels(_questionAlias, _code);
            }
            else
            {
                var question = GetQuestion(_questionAlias);
                codelabel = question.GetChoiceLabel(_code, reportLanguage);
            }

            return codelabel;
        }

        /// <summary>
        /// Starts from the raw code and replaces it only when a label is found, so an unmatched
        /// code is returned unchanged.
        /// </summary>
        private string SpecialLabels(string _questionAlias, string _code)
        {

            var codelabel = _code;

            // Case where question is a result code
            if (_questionAlias == "$R")
            {
                var result = GetResultCodeCodes();

                // For $R, the result code row with a matching Code gives the label in its second
                // column; with no match the code is kept.
                var rows = result.Tables[0].Select("Code = '" + _code + "'");
                if (rows.Length != 0)
                {
                    codelabel = (string) rows[0][1];
                }
            }

            // Case where question is a collect mode
            if (_questionAlias == "$M")
            {
                int _intCode; // Get string result and transform he to enum format
                // A non-numeric code parses to 0 and becomes Admin. A number with no matching
                // CollectMode member formats as the number itself, which is then both the resource
                // key and the fallback.
                int.TryParse(_code, out _intCode);
                var enumLabel = string.Format("{0}", ((CollectMode) _intCode));
                codelabel = ReportResources.GetLabelFromResources(reportLanguage, enumLabel, enumLabel);
            }

            // Case where question is an Interviewer
            if (_questionAlias == "$I")
            {
                var result = GetInterviewersIDs();
                var rows = result.Tables[0].Select("Code = '" + _code + "'");
                if (rows.Length != 0) // Interviewer selected
                {
                    codelabel = (string) rows[0][1];

                    // An interviewer label starting with UnknownInterviewer, in any case, is
                    // replaced by the translated text followed by the code.
                    if (codelabel.StartsWith("UnknownInterviewer", StringComparison.InvariantCultureIgnoreCase))
                    {
                        codelabel = ReportResources
                            .GetLabelFromResources(reportLanguage, "UnknownInterviewer", codelabel) + _code;
                    }
                }
                return codelabel;
            }

            if (_questionAlias == "TENDENCY")
            {
                codelabel = GetTendencyLabel(_code);
            }

            return codelabel;
        }

        /// <summary>
        ///    Decrypts the codes passed as parameters, and returns a legible label for the tendency type.
        /// </summary>
        /// <param name = "_code"> The code passed to the method, a number, which is actually fake. </param>
        /// <returns> A date range in which choices will be taken into account for the tendency calculation. </returns>
        private string GetTendencyLabel(string _code)
        {
            // Converts code as an int 'ID' which impact the display name only
            int _intCode;
            // The code is a period number, not a date. A non-numeric code parses to 0 and gets the
            // first period.
            int.TryParse(_code, out _intCode);
            // Special case with duration = 1, display only for one calculation in timeunit
            if (config.CrossTable.Tendency.duration == 1)
            {
                // Case days, need to only add x days from start date
                if (config.CrossTable.Tendency.unit == tendencyUnit.Days)
                {
                    // For one-day periods the label is the start date plus code days in yyyy-MM-dd
                    // form; for example, code 2 gives the date two days after the start.
                    var dtMonthFrom = FilterDateTimeTools.GetRange(config).StartDate;
                    // We want to return a legible string, so adding the days and assigning them into a monthly range.
                    var dtMonthTo = dtMonthFrom.AddDays(_intCode);
                    return dtMonthTo.ToString("yyyy-MM-dd", NumberFormatInfo.InvariantInfo);
                }
                else
                {
                    var dtMonthFrom = FilterDateTimeTools.GetRange(config).StartDate;
                    // For one-month periods (any unit other than Days) the label is the start date
                    // plus code months in the invariant year-and-month pattern.
                    return dtMonthFrom.AddMonths(_intCode).ToString("Y", NumberFormatInfo.InvariantInfo);
                }
            }
            // We actually need a range of date (better with duration > 1)
            var duration = config.CrossTable.Tendency.duration; // Time unit duration
            // Counts whole units in the last-call range, then adds one because both ends are
            // included. A range with 9 days between its ends gives 10 units.
            var noOfCoTms = 0; // Count the number of "time unit"
            var range = FilterDateTimeTools.GetRange(config); // Get the lastcall date range
            if (config.CrossTable.Tendency.unit == tendencyUnit.Days)
            {
                noOfCoTms = (range.EndDate - range.StartDate).Days;
            }
            if (config.CrossTable.Tendency.unit == tendencyUnit.Months)
            {
                var timeSpan = new DateDifference(range.EndDate, range.StartDate);
                noOfCoTms = timeSpan.Years * 12 + timeSpan.Months;
            }
            noOfCoTms++; // Round the number to the effective number of Time Unit (add 1)
            var timeUnitCounter = 0; // Loop's counter
            // Each step covers one period of duration units, and timeUnitCounter numbers the
            // periods. With 10 units and a duration of 3, i takes 0, 3, 6 and 9, giving codes 0 to
            // 3; code 2 covers days 6 to 8 after the start.
            for (var i = 0; i < noOfCoTms; i += duration)
            {
                if (_intCode == timeUnitCounter) // Specified code, return the label
                {
                    // We want to return legible string with start date and end date Dtbeginning->
                    var tendencyStartDate = range.StartDate;
                    var tendencyEndDate = tendencyStartDate; // end date = day only
                    if (config.CrossTable.Tendency.unit == tendencyUnit.Days)
                    {
                        tendencyStartDate = tendencyStartDate.AddDays(i);
                        tendencyEndDate = tendencyStartDate.AddDays(duration - 1);
                    }
                    if (config.CrossTable.Tendency.unit == tendencyUnit.Months)
                    {
                        // A month period ends the day before the start date plus duration months,
                        // so a 2-month period from the first of a month ends on the last day of
                        // the following month.
                        tendencyStartDate = tendencyStartDate.AddMonths(i);
                        //Move one month first for the end date
                        var tendencyEndDatePlusOneMonth = tendencyStartDate.AddMonths(duration);
                        // And on davance la date avec la soustraction d'un jour.
                        tendencyEndDate = tendencyEndDatePlusOneMonth.AddDays(-1);
                    }
                    // The label shows "From" and "To" lines in dd/MM/yyyy form, joined by an HTML
                    // line break that RecurseWriteData turns into a space for chart column names.
                    return string.Format("{0}: {1}<br/>{2}: {3}", 
                        ReportResources.GetLabelFromResources(reportLanguage, "FROM", "From"),
                        tendencyStartDate.ToString("dd/MM/yyyy", NumberFormatInfo.InvariantInfo),
                        ReportResources.GetLabelFromResources(reportLanguage, "TO", "To"),
                        tendencyEndDate.ToString("dd/MM/yyyy", NumberFormatInfo.InvariantInfo));
                }
                timeUnitCounter++;
            }
            // Codes past the last period fall through to this text.
            return ("Unknow code (" + _intCode.ToString() + ")"); // This should not happen.
        }

        /// <summary>
        ///    checks to see if the collect mode was used in the Cross table
        /// </summary>
        private bool UseCollectMode()
        {
            return UseSpecialVariable("$M");
        }

        /// <summary>
        ///    checks to see if the interviewer was used in the Cross table
        /// </summary>
        private bool UseInterviewer()
        {
            return UseSpecialVariable("$I");
        }

        /// <summary>
        ///    checks to see if the Result Code was used in the Cross table
        /// </summary>
        private bool UseCodeResult()
        {
            return UseSpecialVariable("$R");
        }

        /// <summary>
        ///    Checks to see if a special variable (beginning with $) was used in the Cross table
        /// </summary>
        private bool UseSpecialVariable(string _varName)
        {
            // Banner objects are searched first and then the row questions, and the first match
            // returns true.
            foreach (ObjectGroup tblBanner in config.CrossTable.TableBanners)
            {
                foreach (ReportObject br in tblBanner.ReportObjects)
                {
                    if (br.value == _varName)
                    {
                        return true;
                    }
                }
            }
            foreach (TableRow tr in config.CrossTable.TableRowCollection)
            {
                if (tr.name == _varName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A column missing from the result set gives -1 instead of an exception.
        /// </summary>
        private int TryGetOrdinal(VxDataReader _reader, string _fieldName)
        {
            try
            {
                return _reader.GetOrdinal(_fieldName);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        ///    Executes the actual query to have the list of respondents, while populating the _ctEngine at the same time.
        ///    the _respondentQuery is used to fetch data from the DB, between connection and 'wave-off', and connection and report is show. etc.	
        /// </summary>
        /// <param name = "_respondentQuery">The actual query, and data in it.</param>
        private void ReadRespondents(string _respondentQuery, List<CrossTabGridEngine> _ctEngines)
        {
            // Creat Connection object which is used to communicate to the DB
            VxDbClient Connection = DbConnection.CreateProjectDbClient(projectId);
            // Execute the query
            var reader = Connection.ExecuteReader(_respondentQuery);
            // Loop through all respondents which are in the sample
            Respondent respondent = null;
            // respId holds the respondent whose responses are being collected. Rows arrive ordered
            // by respondent, so a change of id means the previous respondent is complete.
            string respId = null;
            // Get the Ids of the fields in the query
            var RpsRespondent = TryGetOrdinal(reader, "RpsRespondent");
            // A missing optional column turns the matching special variable off below, even when
            // the cross table uses it.
            var collectMode = TryGetOrdinal(reader, "collectMode");
            var resIntervCall = TryGetOrdinal(reader, "ResIntervCall");
            var resCodeResult = TryGetOrdinal(reader, "ResCodeResult");

            // Check if Result code, collectmode and interviewers must add to the grid
            var useCodeResult = UseCodeResult() && resCodeResult > -1;
            //Use And Check if a collect mode or interviewer must be add to the grid
            bool useCollectMode = UseCollectMode() && collectMode > -1, useInterviewer = UseInterviewer() && resIntervCall > -1;

            // Columns follow GetReportQuery: 0 is the respondent, 1 the question, 2 the answer, 3
            // the last call date, then the result code, collect mode and interviewer.
            while (reader.Read())
            {

                var currRespId = reader.GetString(RpsRespondent);
                // On the very first row, respId is set to this row's own id, so the change check
                // below does not fire for it.
                if (respId == null)
                {
                    respondent = new Respondent(currRespId);
                    // Add tendency, collect mode and interviewer value to the grid if used
                    if (config.CrossTable.useTendency)
                    {
                        // Column 3 is the last call date converted to the user's time zone. A null
                        // date is stored as DateTime.MinValue, so every respondent still gets a
                        // TENDENCY answer.
                        if (!reader.IsDBNull(3))
                        {
                            respondent.AddResponse("TENDENCY", reader.GetDateTime(3).ToString("s"));
                        }
                        else
                        {
                            respondent.AddResponse("TENDENCY", DateTime.MinValue.ToString("s"));
                        }
                    }
                    //Add collect mode to the question list
                    if (useCollectMode)
                    {
                        // Add collect mode to the question list
                        var collectModeValue = reader.GetInt32(collectMode);
                        respondent.AddResponse("$M", collectModeValue.ToString());
                    }
                    // Add the result code to the question list
                    if (useCodeResult)
                    {
                        respondent.AddResponse("$R", reader.GetString(resCodeResult));
                    }
                    // Add the interviewer to the question list
                    if (useInterviewer)
                    {
                        respondent.AddResponse("$I", reader.GetString(resIntervCall));
                    }
                    // Get respondent ID for next loop
                    respId = reader.GetString(0);
                }
                // If a.Row <> 0, check if new respondent
                if (currRespId != respId)
                {
                    // Increment grid for this respondent
                    foreach (var ctGridEng in _ctEngines)
                    {
                        // The finished respondent is pushed into every engine before the next one
                        // starts. A respondent's special answers are always taken from its first
                        // row.
                        ctGridEng.IncrementRespondent(respondent);
                    }
                    // Create new respondent
                    respondent = new Respondent(currRespId);
                    // Add tendency  collect mode, result code and interviewer to the questions list
                    if (config.CrossTable.useTendency)
                    {
                        if (!reader.IsDBNull(3))
                        {
                            respondent.AddResponse("TENDENCY", reader.GetDateTime(3).ToString("s"));
                        }
                        else
                        {
                            respondent.AddResponse("TENDENCY", DateTime.MinValue.ToString("s"));
                        }
                    }
                    if (useCollectMode)
                    {
                        // Add collect mode to the question list
                        var collectModeValue = reader.GetInt32(collectMode);
                        respondent.AddResponse("$M", collectModeValue.ToString());
                    }
                    if (useCodeResult)
                    {
                        respondent.AddResponse("$R", reader.GetString(resCodeResult).ToString());
                    }
                    if (useInterviewer)
                    {
                        respondent.AddResponse("$I", reader.GetString(resIntervCall));
                    }
                    respId = currRespId;
                }
                // Every row, including a respondent's first, adds its question and answer.
                respondent.AddResponse(reader.GetString(1), reader.GetString(2));
            }
            // Increment if more than 1 respondent
            if (respondent != null)
            {
                //Increment grid for this respondent
                foreach (CrossTabGridEngine ctGridEng in _ctEngines)
                {
                    // The last respondent is pushed after the loop; with no rows at all nothing is
                    // sent.
                    ctGridEng.IncrementRespondent(respondent);
                }
            }
            // Close reader
            reader.Close();
            // The reader is closed before the connection.
            reader.Dispose();
            Connection.CloseConnection();
            Connection.Dispose();
        }
        /// <summary>
        ///    This method inits the tree within the _ctGrid. The tree is as as follows: a root paragraph, an array of tblBanner,
        ///    with its own array of questions asked, and finally, the array which represent the leafs in the tree, the question
        ///    tldRows.
        /// </summary>
        private void InitTree(CrossTabGridEngine _ctGrid, ObjectGroup _tblBanner)
        {
            // Each inner list is one tree level. For example, tendency with a banner of Gender and
            // Region and row questions Q1 and Q2 gives [[TENDENCY], [Gender], [Region], [Q1, Q2]].
            var questionsTree = new List<List<string>>();

            // Initiate variable
            var questionsIndex = -1;

            // Case to add tendency to the list
            if (config.CrossTable.useTendency)
            {
                // Add tendency to the list
                questionsIndex++;
                questionsTree.Add(new List<string>())
                    ;
                // Here array contain only one question
                questionsTree[questionsIndex].Add("TENDENCY");
            }

            // If layers selected add them to the tree
            if (_tblBanner != null)
            {
                //Add all question in the banner
                foreach (ReportObject br in _tblBanner.ReportObjects)
                {
                    // There is one array on each member of the table banner
                    questionsIndex++;
                    var questions = new List<string> {br.value};
                    questionsTree.Add(questions);
                }
            }
            // That array contains all parts (row) of the table
            questionsIndex++;
            questionsTree.Add(new List<string>());
            foreach (TableRow tr in config.CrossTable.TableRowCollection)
            {
                // Add rows in the last array
                questionsTree[questionsIndex].Add(tr.name);
            }
            // The engine builds its code tree from these levels, and RecurseWriteData later walks
            // that tree.
            _ctGrid.CreateTree(questionsTree);
        }

        /// <summary>
        ///    This method already uses the  BuildCaseFilter() and builds a query with the set filters which are already in this
        ///    the report object.
        /// </summary>
        private string GetReportQuery()
        {
            // The project filter XML, when present, becomes the filter definition.
            var resFilter = GetProjectFilter();
            string query;
            ParsingResult parsing = null;
            
            if (resFilter != null && resFilter.Trim().Length > 0)
            {
                filterDefinition = new FilterDefinition();
                filterDefinition.SetFilterDefinitionFromXML(resFilter);

                // In page breakdown mode the case equation filter is ANDed onto the project
                // equation, or used alone when that equation is empty.
                if (config.CrossTable.usePageBreakdown && config.CaseFilter.equationFilter.Trim().Length > 0)
                {
                    if (filterDefinition.Equation.Trim().Length == 0)
                        filterDefinition.Equation = config.CaseFilter.equationFilter.Trim();
                    else
                        filterDefinition.Equation = string.Format("( {0} ) AND {1}", filterDefinition.Equation, config.CaseFilter.equationFilter.Trim());
                }
            }

            if (filterDefinition == null)
            {
                // When no definition came from the project filter, the case filter built from
                // config is used.
                filterDefinition = BuildCaseFilter();
            }
            if (filterDefinition != null)
            {
                var parser = GetNewParser();
                filterDefinition.UserTimeZone = timeZoneId;
                // The equation is parsed with the user's time zone set on the definition, and the
                // parse result feeds the respondent query builder.
                parsing = parser.ParseEquation(filterDefinition.Equation);
            }

            if (filterDefinition != null && parsing != null)
            {
                filterDefinition.UserTimeZone = timeZoneId;
                query = GetFilterGenerator().buildRespondentsQuery(string.Empty, parsing, filterDefinition, false, projectId);
            }
            else
            {
                // Without a parsed filter, every respondent row is selected with the same five
                // columns.
                query = "SELECT ResRespondent, ResLastCallDate, ResCodeResult, collectMode, ResIntervCall FROM Respondent";
            }

            var whereClause = this.BuildWhereClause();
            // The selected respondents are stored in a temporary #TargetResp table and
            // inner-joined with their responses, limited to the cross table's questions. The last
            // call date is converted from UTC to the user's time zone, and rows are ordered by
            // respondent as ReadRespondents requires. Respondents with no matching response rows
            // don't appear.
            query =
                "SELECT ResRespondent, ResLastCallDate, ResCodeResult, collectMode, ResIntervCall INTO #TargetResp "
                    + " FROM ( " + query + " ) resp "
                    + " SELECT "
                    + " RpsRespondent, rpsQuestion, rpsContent, "
                    + " dbo.VX_fn_FromUTC(ResLastCallDate," + timeZoneId + ") ResLastCallDate, ResCodeResult, tr.collectMode, tr.ResIntervCall "
                    + "  FROM Response inner join #TargetResp tr "
                    + " on  Response.RpsRespondent = tr.resRespondent "
                    + (!string.IsNullOrEmpty(whereClause) ? " WHERE  " + whereClause + " " : "")
                    + " ORDER BY rpsRespondent  "
                
                ;

            return query;
        }

        /// <summary>
        ///    This method simply builds the where clause for the grid (the x - rows and y - columns, and completed questions in the
        ///    card (in a cint study))
        /// </summary>
        private string BuildWhereClause()
        {
            // ORs together one equality test on the response question per banner object and per
            // row question, so only responses to those questions are read.
            var firstIteration = true;
            var whereClause = "";
            foreach (ObjectGroup o in config.CrossTable.TableBanners)
            {
                foreach (ReportObject l in o.ReportObjects)
                {
                    if (!firstIteration)
                    {
                        whereClause += " OR ";
                    }
                    // Single quotes are doubled, so a value of Q'1 is written as 'Q''1'; a null
                    // value becomes an empty string.
                    whereClause += "Response.RpsQuestion = '" + (l.value ?? string.Empty).Replace("'", "''") + "' ";
                    firstIteration = false;
                }
            }
            foreach (TableRow layer in config.CrossTable.TableRowCollection)
            {
                if (layer.name != "$M" && layer.name != "$R" && layer.name != "$I")
                {
                    if (!firstIteration)
                    {
                        whereClause += " OR ";
                    }
                    whereClause += "Response.RpsQuestion = '" + (layer.name ?? string.Empty).Replace("'", "''") + "' ";
                    firstIteration = false;
                }
            }
            // An empty result adds no WHERE, so every response of the target respondents is read.
            return whereClause;
        }
    }
}
