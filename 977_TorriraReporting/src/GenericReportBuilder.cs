/*
 * Turns an XML report request into HTML, PDF or Excel output. Execute picks a per-type report
 * class from the request's reportType string and returns a list of ReportGrid pieces. The
 * Generate* methods merge those pieces with GetMergedGrid, add header and footer rows, and pass
 * the result to a renderer from ReportRendererFactory. The advanced paths can also split a
 * CrossTab by each choice of a breakdown variable, build one table per row variable, and add index
 * and paging menus whose links post back "variable@page@indexPage" arguments. Grid lists are
 * cached in the HTTP session, and the request object itself is changed in place: its data
 * language, page indexes and filters. Chart grids from CrossTab and CapiTracking runs collect in
 * dataGraphics, which is later handed to the Excel renderer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Syncfusion.XlsIO;

using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.ReportRenderer;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;
using Project = Torrira.Reporting.GenericReportRequest.xml.Project;

namespace Torrira.Reporting
{
    /// <summary>
    /// Marks the builder for runtime serialization. That only works if every field's type,
    /// including Report and ReportGraphGrid, is also serializable. Builders are often nested:
    /// GenerateReportGridCollection, GenerateExcelForAllPages and GenerateExcelByTables each create
    /// a child builder over a copy of the request or over the same request.
    /// </summary>
    [Serializable]
    public class GenericReportBuilder
    {
        /// <summary>
        /// Holds the caller's request object, not a copy. The constructor writes
        /// Layout.dataLanguage into it, and the advanced HTML and Excel paths write OpenEnds page
        /// fields into it, so the caller sees those changes afterward.
        /// </summary>
        private Report xmlReportConfig;
        /// <summary>
        /// Holds the breakdown filter text, such as "REGION=2". It is passed to CrossTab reports
        /// and to child builders. GenerateHTMLByBreakDown overwrites it once per choice, so after
        /// that loop it holds the last choice's filter.
        /// </summary>
        private string breakdownValue = string.Empty;
        /// <summary>
        /// Passed unchanged to every report and helper class this builder creates.
        /// </summary>
        private int timeZoneId;
        private string language;
        /// <summary>
        /// Chart grids keyed by name, collected from sub-report runs. A key that is already present
        /// is never replaced, so the first grid stored under a key wins.
        /// </summary>
        private Dictionary<string, ReportGraphGrid> dataGraphics = new Dictionary<string, ReportGraphGrid>();

        #region Constructor

        /// <summary>
        /// Checks that the request names at least one project. For every type except InboundCalls,
        /// it also checks that each project's questionnaire can be loaded, then fills in a default
        /// data language when none is set.
        /// </summary>
        public GenericReportBuilder(Report _config, string _language, int _timeZoneId)
        {
            xmlReportConfig = _config;
            timeZoneId = _timeZoneId;
            language = _language;

            // With zero projects, construction fails at once with the translated NoProjectSelected
            // text.
            if (xmlReportConfig.Projects.Count == 0)
            {
                throw new Exception(Manager.Translate("NoProjectSelected"));
            }
            else
            {
                // The lookup below is skipped for InboundCalls. For every other type, only the
                // success or failure of the questionnaire lookup matters here.
                foreach (Project proj in xmlReportConfig.Projects)
                {
                    try
                    {
                        Questionnaire quest;
                        if (_config.reportType != Data.Reporting.Report.ReportTypes.InboundCalls.ToString())
                            quest = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(proj.id));
                    }
                    catch
                    {
                        // The original exception is dropped, so callers see only the translated
                        // EmptyModuleError text, with no inner exception or detail.
                        throw new Exception(Manager.Translate("EmptyModuleError"));
                    }
                }
            }

            // Runs only when Layout.dataLanguage is null or empty and the type is not
            // InboundCalls. Its result feeds every later ChoicesLabels.Select("language='...'")
            // filter in the breakdown paths.
            if (_config.reportType != Data.Reporting.Report.ReportTypes.InboundCalls.ToString() && string.IsNullOrEmpty(xmlReportConfig.Layout.dataLanguage))
            {
                // Reads the first project's language table and keeps the rows whose LangId equals
                // 1. Only the first project is consulted, even when several are selected.
                DataRow[] r = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(xmlReportConfig.Projects[0].id)).GetLanguages(xmlReportConfig.Projects[0].id).Select("LangId='1'");

                // Takes LangCode from the first matching row. For example, a matching row with
                // LangCode "02" sets dataLanguage to "02". When no row matches, the fixed code
                // "01" is used.
                if (r.Length > 0)
                {
                    xmlReportConfig.Layout.dataLanguage = (Convert.ToString(r[0]["LangCode"]));
                }
                else
                {
                    xmlReportConfig.Layout.dataLanguage = "01";
                }
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Must be set before Execute for a CrossTab report to receive the filter. Child builders
        /// get it copied in from this instance before they run.
        /// </summary>
        public string BreakdownValue
        {
            set { breakdownValue = value; }
            get { return breakdownValue; }
        }

        /// <summary>
        /// Maps the request's output setting to a renderer type. Any value other than HTML, Excel
        /// or PDF falls back to HTML, and this property never yields PRINTABLE_VERSION.
        /// </summary>
        public ReportRendererFactory.RenderType ReportOutType
        {
            get
            {
                switch (xmlReportConfig.output)
                {
                    case outputType.HTML:
                        return ReportRendererFactory.RenderType.HTML;

                    case outputType.Excel:
                        return ReportRendererFactory.RenderType.EXCEL;

                    case outputType.PDF:
                        return ReportRendererFactory.RenderType.PDF;

                    default:
                        return ReportRendererFactory.RenderType.HTML;
                }
            }
        }

        /// <summary>
        /// The setter replaces the dictionary reference rather than copying entries.
        /// GenerateExcelByTables uses this so a child builder renders with the parent's collected
        /// graphs.
        /// </summary>
        public Dictionary<string, ReportGraphGrid> DataGraphics
        {
            get { return dataGraphics; }
            set { dataGraphics = value; }
        }

        #endregion Properties

        #region Public

        /// <summary>
        /// Estimates how many columns a CrossTab result would have, using the first project's
        /// choice and tendency codes. Example with horizontal banners: group A has objects with 3
        /// and 4 choices, giving width 12, plus 1 for a vertical total, so 13. Group B has one
        /// object with 5 choices, giving 6. The total is 13 + 6, plus 1, which is 20. With vertical
        /// banners, each group gets one extra column instead (14 and 7) and the maximum, 14, is
        /// returned.
        /// </summary>
        public int GetCrossTabMatrixSize()
        {
            // Built for project index 0 with no title or description, only to query code lists.
            GenericReport rpt = new GenericReport(xmlReportConfig, language, 0, false, timeZoneId);

            // Defaults to 1 so that multiplying by it is harmless when no tendency table comes
            // back.
            int tendencyCodeCount = 1;
            DataSet ds = rpt.GetTendencyCodes();
            if (ds.Tables.Count > 0)
                tendencyCodeCount = ds.Tables[0].Rows.Count;

            // With tendency on and no banner groups, the width is just the number of tendency
            // codes.
            if (xmlReportConfig.CrossTable.TableBanners.TableBannerCollection.Count == 0 && xmlReportConfig.CrossTable.useTendency)
                return tendencyCodeCount;

            int maxWidth = 0;
            foreach (ObjectGroup tableGroup in xmlReportConfig.CrossTable.TableBanners.TableBannerCollection)
            {
                // Starts at 1 as the neutral value for the product, so a group with no objects
                // counts as one column.
                int width = 1;
                foreach (ReportObject reportObject in tableGroup.ReportObjects.ReportObjectCollection)
                {
                    ds = rpt.GetChoiceCodes(reportObject.value);
                    // A returned table with zero rows makes the product 0 for this group. A call
                    // that returns no table leaves the width unchanged.
                    if (ds.Tables.Count > 0)
                        width *= ds.Tables[0].Rows.Count;
                }

                if (xmlReportConfig.CrossTable.useTendency)
                    width *= tendencyCodeCount;

                if (xmlReportConfig.Layout.hasVerticalTotal)
                    width += 1;

                if (xmlReportConfig.Layout.tableBannerOrientation == orientation.Vertical)
                    width += 1;

                if (xmlReportConfig.Layout.tableBannerOrientation == orientation.Horizontal)
                    maxWidth += width;
                else
                    maxWidth = Math.Max(maxWidth, width);
            }

            if (xmlReportConfig.Layout.tableBannerOrientation == orientation.Horizontal)
                maxWidth++;

            return maxWidth;
        }

        #endregion Public

        #region Private
        /// <summary>
        /// Guards both advanced CrossTab paths. A size of exactly 1000 passes, while 1001 or more
        /// throws the translated message before any report runs.
        /// </summary>
        private void ValidateMatrixSize()
        {
            if (GetCrossTabMatrixSize() > 1000)
                throw new Exception(Manager.Translate("CannotGenerateMoreThan1000Columns"));
        }

        /// <summary>
        /// Runs the first project with title and description included.
        /// </summary>
        private List<ReportGrid> Execute()
        {
            return Execute(0);
        }

        /// <summary>
        /// Runs the given project with title and description included.
        /// </summary>
        private List<ReportGrid> Execute(int _projectIndex)
        {
            return Execute(_projectIndex, true);
        }

        /// <summary>
        /// Dispatches on the request's reportType string, compared against the enum member names. A
        /// type that matches no branch returns null. Quotas and OpenEnd return straight from their
        /// branch; every other branch falls through to the final return.
        /// </summary>
        private List<ReportGrid> Execute(int _projectIndex, bool _includeTitleAndDesc)
        {
            List<ReportGrid> reportMatrix = null;

            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CallResult.ToString())
            {
                // Each report class gets the same project index, language, title flag and time
                // zone. The project index is also passed again to Execute where that method takes
                // one.
                CallResult.CallResultReport objReport = new CallResult.CallResultReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                reportMatrix = objReport.Execute(_projectIndex);
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                CrossTab.CrossTabReport objReport = new CrossTab.CrossTabReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                // Only the CrossTab report receives the breakdown filter.
                objReport.BreakdownValue = breakdownValue;
                reportMatrix = objReport.Execute(_projectIndex);

                // Graphs from repeated runs, such as one per project, pile up in dataGraphics;
                // later grids under an existing key are ignored.
                Dictionary<string, ReportGraphGrid> graphs = objReport.GetDataGraphicGrids();

                if (graphs != null && graphs.Count > 0)
                {
                    foreach (string key in graphs.Keys)
                    {
                        // The ContainsKey check keeps Dictionary.Add from throwing on a key
                        // collected earlier.
                        if (!dataGraphics.ContainsKey(key))
                            dataGraphics.Add(key, graphs[key]);
                    }
                }
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.MonitoringDetail.ToString())
            {
                Monitoring.MonitoringReport objReport = new Monitoring.MonitoringReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                reportMatrix = objReport.Execute(_projectIndex);
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.PauseTime.ToString())
            {
                PauseTime.PauseTimeReport objReport = new PauseTime.PauseTimeReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                // PauseTime's Execute takes no index, so the project index reaches it only through
                // its constructor.
                reportMatrix = objReport.Execute();
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.Quotas.ToString())
            {
                Quotas.QuotasReport objReport = new Quotas.QuotasReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                return objReport.Execute(_projectIndex);
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                OpenEnd.OpenEndReport objReport = new OpenEnd.OpenEndReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                return objReport.Execute(_projectIndex);
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CapiTracking.ToString())
            {
                CapiTracking.CapiTrackingReport objReport = new CapiTracking.CapiTrackingReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                reportMatrix = objReport.Execute(_projectIndex);

                // CapiTracking merges its graphs the same way as CrossTab.
                Dictionary<string, ReportGraphGrid> graphs = objReport.GetDataGraphicGrids();

                if (graphs != null && graphs.Count > 0)
                {
                    foreach (string key in graphs.Keys)
                    {
                        if (!dataGraphics.ContainsKey(key))
                            dataGraphics.Add(key, graphs[key]);
                    }
                }
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.InboundCalls.ToString())
            {
                InboundCalls.IndoundCallsReport objReport = new InboundCalls.IndoundCallsReport(xmlReportConfig, this.language, _projectIndex, _includeTitleAndDesc, timeZoneId);
                // InboundCalls, like PauseTime, gets the project index only through its
                // constructor.
                reportMatrix = objReport.Execute();
            }

            return reportMatrix;
        }

        /// <summary>
        /// Renders every project into one HTML string with GenerateHTML, then has the PDF renderer
        /// convert that markup. Returns null when the factory gives back something other than a
        /// PdfRenderer.
        /// </summary>
        public byte[] GeneratePDF()
        {
            string pdfHtmlSource = GenerateHTML();

            PdfRenderer pdfRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.PDF) as PdfRenderer;

            if (pdfRenderer != null)
                return pdfRenderer.BuildReport(pdfHtmlSource);

            return null;
        }

        /// <summary>
        /// Builds the advanced grid with no selected variable and menus off, so neither the index
        /// nor the paging menu appears. The PDF renderer then renders the grid directly, and its
        /// object result is cast to bytes.
        /// </summary>
        public byte[] GenerateAdvancedPDF()
        {
            string selectedVariable = string.Empty;

            ReportGrid finalReportMatrix = GenerateAdvancedHTMLGrid(selectedVariable, false);

            if (finalReportMatrix != null)
            {
                PdfRenderer pdfRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.PDF) as PdfRenderer;

                if (pdfRenderer != null)
                {
                    return (byte[])pdfRenderer.GetReport(finalReportMatrix);
                }
            }

            return null;
        }

        /// <summary>
        /// Same flow as GeneratePDF, but uses the PRINTABLE_VERSION renderer on the combined HTML.
        /// </summary>
        public byte[] GeneratePrintablePDF()
        {
            string pdfHtmlSource = GenerateHTML();

            PrintablePdfRenderer pdfRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.PRINTABLE_VERSION) as PrintablePdfRenderer;

            if (pdfRenderer != null)
                return pdfRenderer.BuildReport(pdfHtmlSource);

            return null;
        }

        /// <summary>
        /// Same flow as GenerateAdvancedPDF, but renders the menu-free advanced grid with the
        /// printable renderer.
        /// </summary>
        public byte[] GenerateAdvancedPrintablePDF()
        {
            string selectedVariable = string.Empty;

            ReportGrid finalReportMatrix = GenerateAdvancedHTMLGrid(selectedVariable, false);

            if (finalReportMatrix != null)
            {
                PrintablePdfRenderer pdfRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.PRINTABLE_VERSION) as PrintablePdfRenderer;

                if (pdfRenderer != null)
                {
                    return (byte[])pdfRenderer.GetReport(finalReportMatrix);
                }
            }

            return null;
        }

        /// <summary>
        /// Used for PauseTime and InboundCalls. Only project index 0 is executed, and all grids
        /// from that one run are stacked vertically with a separator row between them, then wrapped
        /// in header and footer rows. Returns an empty string when the run produced no grids.
        /// </summary>
        private string GenerateHTMLMergedProject()
        {
            string outHTML = string.Empty;
            ReportGrid mergedMatrix = null;

            List<ReportGrid> reportMatrix = Execute(0, false);
            mergedMatrix = GetMergedGrid(reportMatrix, true, true);

            if (mergedMatrix != null)
            {
                mergedMatrix = AddReportHeaderAndFooter(mergedMatrix);

                HTMLRenderer htmlRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML) as HTMLRenderer;

                if (htmlRenderer != null)
                {
                    // Both flags are off so the output is a fragment that can sit inside a page.
                    // Any CSS is inlined below as a leading style element instead.
                    htmlRenderer.IncludeHTMLBodyTags = false;
                    htmlRenderer.IncludeCssTags = false;

                    outHTML += (string)htmlRenderer.GetReport(mergedMatrix);

                    // Adding CSS style informations to export
                    if (htmlRenderer.Css.Length > 0)
                    {
                        // The style element goes before the markup. When the renderer has no CSS,
                        // no style element is added.
                        outHTML = string.Format("<style type=\"text/css\">{0}</style>{1}", htmlRenderer.Css, outHTML);
                    }
                }
            }

            return outHTML;
        }

        /// <summary>
        /// Executes each project in turn without title or description. Each project's grids are
        /// merged, wrapped in their own header and footer, and appended below the previous
        /// project's block. Projects that yield no grid are skipped, and an empty string is
        /// returned when none do.
        /// </summary>
        private string GenerateHTML()
        {
            string outHTML = string.Empty;
            ReportGrid mergedMatrix = null;

            for (int projIndex = 0; projIndex < xmlReportConfig.Projects.ProjectCollection.Count; projIndex++)
            {
                List<ReportGrid> reportMatrix = Execute(projIndex, false);
                ReportGrid matrix = GetMergedGrid(reportMatrix, true, true);

                if (matrix != null)
                {
                    matrix = AddReportHeaderAndFooter(matrix);

                    if (mergedMatrix == null)
                        mergedMatrix = matrix;
                    else
                        mergedMatrix = mergedMatrix.MergeWith(matrix, true);
                }
            }

            if (mergedMatrix != null)
            {
                HTMLRenderer htmlRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML) as HTMLRenderer;

                if (htmlRenderer != null)
                {
                    htmlRenderer.IncludeHTMLBodyTags = false;
                    htmlRenderer.IncludeCssTags = false;
                    outHTML += (string)htmlRenderer.GetReport(mergedMatrix);

                    // Adding CSS style informations to export
                    if (htmlRenderer.Css.Length > 0)
                    {
                        outHTML = string.Format("<style type=\"text/css\">{0}</style>{1}", htmlRenderer.Css, outHTML);
                    }
                }
            }

            return outHTML;
        }

        /// <summary>
        /// Entry point for the on-screen report. CrossTab and OpenEnd use the advanced grid with
        /// menus; PauseTime and InboundCalls use the single-run merge; every other type renders per
        /// project.
        /// </summary>
        public string GenerateAdvancedHTML()
        {
            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString() || xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                // Resets OpenEnds paging to the first page and clears the selected index value, so
                // an unparameterized call starts fresh whatever earlier postbacks stored. This
                // also writes into the request for CrossTab reports.
                this.xmlReportConfig.OpenEnds.pageIndex = 1;
                this.xmlReportConfig.OpenEnds.indexPageIndex = 1;
                this.xmlReportConfig.OpenEnds.indexValue = "";
                return GenerateAdvancedHTML(string.Empty, true);

            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.PauseTime.ToString() || xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.InboundCalls.ToString())
            {
                return GenerateHTMLMergedProject();
            }
            else
            {
                return GenerateHTML();
            }
        }

        /// <summary>
        /// Renders the advanced grid to HTML and prepends a style element. The style element always
        /// goes in when a renderer is present, even if it is empty. _selectedVariable is either a
        /// row variable name or an OpenEnd "variable@page@indexPage" postback argument.
        /// </summary>
        public string GenerateAdvancedHTML(string _selectedVariable, bool _includeMenu)
        {
            string outHTML = string.Empty;

            ReportGrid finalReportMatrix = GenerateAdvancedHTMLGrid(_selectedVariable, _includeMenu);

            if (finalReportMatrix != null)
            {
                HTMLRenderer htmlRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML) as HTMLRenderer;

                if (htmlRenderer != null)
                {
                    outHTML = (string)htmlRenderer.GetReport(finalReportMatrix);

                    string logo = string.Empty;

                    // A non-empty logo URL becomes a rule on the header class. For example,
                    // "logo.png" yields ".header{ background:url(logo.png) top right no-repeat; }
                    // ", and the renderer CSS is appended after it.
                    if (xmlReportConfig.Layout.logoImageUrl.Length > 0)
                    {
                        logo = string.Format("background:url({0}) top right no-repeat;", xmlReportConfig.Layout.logoImageUrl);
                        logo = ".header{ " + logo + " } ";
                    }

                    // Adding CSS style informations to export
                    if (htmlRenderer.Css.Length > 0)
                    {
                        logo += htmlRenderer.Css;
                    }

                    outHTML = string.Format("<style type=\"text/css\">{0}</style>{1}", logo, outHTML);
                }
            }
            return outHTML;
        }

        /// <summary>
        /// Chooses how the advanced grid is built from the report type and layout flags, builds it,
        /// then adds header and footer rows. Returns null when no part produced a grid.
        /// </summary>
        private ReportGrid GenerateAdvancedHTMLGrid(string _selectedVariable, bool _includeMenu)
        {
            bool canUseMultiTables = false;
            bool canUsePageBreakdown = false;
            bool canUseIndex = false;
            bool canCacheData = false;
            ReportGrid finalReportMatrix = null;

            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                // Only CrossTab results go through the session cache. OpenEnd results are instead
                // written under "OPENEND_REPORT" in GenerateHTMLByIndexes.
                canCacheData = true;

                canUsePageBreakdown = xmlReportConfig.CrossTable.usePageBreakdown; ;
                canUseMultiTables = xmlReportConfig.Layout.hasTablePerCrossing;

                // The index menu is dropped when there is only one row variable, since there is
                // nothing to choose between.
                _includeMenu = xmlReportConfig.CrossTable.TableRowCollection.Count > 1 ? _includeMenu : false;

                if (xmlReportConfig.CrossTable.TableRowCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoRowVariableSelection"));
                }

                // Checked after the row check, so a request with no rows reports that error first
                // even if it is also too wide.
                ValidateMatrixSize();

                // In HTML, banner groups flagged invalid are only logged as warnings. The Excel
                // path throws for the same condition.
                foreach (ObjectGroup grp in xmlReportConfig.CrossTable.TableBanners)
                {
                    if (!grp.valid)
                    {
                        Data.Reporting.ReportLog.Logger.Warn(string.Format(Manager.Translate("ExcelBannerMaxColumnsExeeded"), grp.name, xmlReportConfig.name));
                    }
                }
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                // For OpenEnd, the menu request turns on the index, and that flag is passed on as
                // the paging flag of GenerateHTMLByIndexes.
                canUseIndex = _includeMenu;

                if (_selectedVariable.IndexOf("@") != -1)
                {
                    // Splits the postback argument. For example, "Q5@3@2" gives variable Q5,
                    // pageIndex 3 and indexPageIndex 2, and "@1@4" from the index pager gives an
                    // empty variable with pages 1 and 4. int.Parse throws a FormatException for
                    // non-numeric page parts.
                    string[] valueTemp = _selectedVariable.Split('@');

                    if (valueTemp.Length == 3)
                    {
                        _selectedVariable = valueTemp[0];
                        xmlReportConfig.OpenEnds.indexValue = _selectedVariable;
                        xmlReportConfig.OpenEnds.pageIndex = int.Parse(valueTemp[1]);
                        xmlReportConfig.OpenEnds.indexPageIndex = int.Parse(valueTemp[2]);
                    }
                    else
                    {
                        // With an '@' but not exactly three parts, paging is reset and the index
                        // value cleared. The selected variable, however, keeps the raw argument
                        // text.
                        this.xmlReportConfig.OpenEnds.pageIndex = 1;
                        this.xmlReportConfig.OpenEnds.indexPageIndex = 1;
                        this.xmlReportConfig.OpenEnds.indexValue = "";
                    }
                }
            }

            // Table-per-crossing or index navigation takes priority; breakdown is then handled
            // inside GenerateHTMLByIndexes. Otherwise a breakdown-only layout or a plain table
            // layout is used.
            if (canUseMultiTables || canUseIndex)
            {
                finalReportMatrix = GenerateHTMLByIndexes(xmlReportConfig, _selectedVariable, canUseMultiTables, canUseIndex, canUsePageBreakdown, canCacheData, _includeMenu);
            }
            else if (canUsePageBreakdown)
            {
                finalReportMatrix = GenerateHTMLByBreakDown(xmlReportConfig, _selectedVariable, canUseMultiTables, canUseIndex, canCacheData);
            }
            else
            {
                finalReportMatrix = GenerateGridsByTables(xmlReportConfig, _selectedVariable, string.Empty, canUseMultiTables, canUseIndex, canCacheData);
            }

            if (finalReportMatrix != null)
            {
                finalReportMatrix = AddReportHeaderAndFooter(finalReportMatrix);
            }

            return finalReportMatrix;
        }

        /// <summary>
        /// Builds the body by breakdown or by tables, then, for OpenEnd, stores a copy under the
        /// "OPENEND_REPORT" session key. When paging is on it frames the body with a paging menu
        /// above and below, and when the menu is on it puts an index menu to the left.
        /// </summary>
        private ReportGrid GenerateHTMLByIndexes(Report _report, string _selectedVariable, bool _useMultiTable, bool _hasPaging, bool _hasBreakdown, bool _useCaching, bool _includeMenu)
        {
            ReportGrid reportMatrix = null;

            if (_hasBreakdown)
                reportMatrix = GenerateHTMLByBreakDown(_report, _selectedVariable, _useMultiTable, _hasPaging, _useCaching);
            else
                reportMatrix = GenerateGridsByTables(_report, _selectedVariable, string.Empty, _useMultiTable, _hasPaging, _useCaching);

            if (reportMatrix != null)
            {
                if (_report.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
                {
                    // A one-item list holding a copy of the grid is stored, so the menus merged on
                    // below do not end up in the cached grid.
                    SetReportGridCollectionCache("OPENEND_REPORT", new List<ReportGrid> { reportMatrix.Copy() });
                }

                if (_hasPaging)
                {
                    // The menu width is taken from the body grid so the pager row spans it.
                    ReportGrid pagingMenu = GenerateHTMLPagingMenu(_report, _selectedVariable, reportMatrix.MatrixWidth);

                    if (pagingMenu != null)
                    {
                        // The top pager is a copy and the bottom one is the original, so the two
                        // positions are separate grid objects.
                        reportMatrix = pagingMenu.Copy().MergeVertical(reportMatrix);
                        reportMatrix = reportMatrix.MergeVertical(pagingMenu);
                    }
                }

                if (_includeMenu)
                {
                    // Its height is read after the pager rows are added, so the index column spans
                    // the body plus both pagers.
                    ReportGrid indexMenu = GenerateHTMLIndexMenu(_report, _selectedVariable, reportMatrix.MatrixHeight);

                    if (indexMenu != null)
                    {
                        reportMatrix = indexMenu.MergeHorizontal(reportMatrix);
                    }
                }
            }

            return reportMatrix;
        }

        /// <summary>
        /// Applies to CrossTab only; other types return null. It generates one section per choice
        /// of the breakdown variable in the data language and stacks the sections vertically. Each
        /// section has its label row on top.
        /// </summary>
        private ReportGrid GenerateHTMLByBreakDown(Report _report, string _selectedVariable, bool _useMultiTable, bool _hasPaging, bool _useCaching)
        {
            ReportGrid reportMatrix = null;

            if (_report.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                // Breakdown choices always come from the first project's questionnaire.
                Questionnaire questionnaire = Data.Reporting.Manager.Questionnaires.GetObject(Data.Reporting.Manager.GetQuestionnaireId(_report.Projects[0].id));
                Question breakdownVariable = new Question(questionnaire.Id, _report.CrossTable.breakdownVariable, questionnaire);

                if (breakdownVariable.ChoicesLabels != null && breakdownVariable.ChoicesLabels.Rows.Count > 0)
                {
                    bool first = true;
                    // Choices are filtered by the data language set in the constructor. When no
                    // row matches, nothing is generated and null is returned.
                    foreach (DataRow row in breakdownVariable.ChoicesLabels.Select(string.Format("language='{0}'", xmlReportConfig.Layout.dataLanguage)))
                    {
                        // Each choice works on a copy, so the filter added here never reaches
                        // _report itself.
                        Report reportTmp = GenericReportRequestHelper.CopyReport(_report);
                        string filter = string.Format("{0}={1}", _report.CrossTable.breakdownVariable, Convert.ToString(row["Code"]));
                        // Updates the shared field, and the value is used by child builders
                        // created while generating this section.
                        breakdownValue = filter;

                        // An existing case filter is kept and ANDed with the choice. For example,
                        // "AGE>30" with REGION code 2 becomes "( AGE>30 ) AND REGION=2".
                        if (string.IsNullOrEmpty(reportTmp.CaseFilter.equationFilter))
                            reportTmp.CaseFilter.equationFilter = filter;
                        else
                            reportTmp.CaseFilter.equationFilter = string.Format("( {0} ) AND {1}", _report.CaseFilter.equationFilter, filter);

                        // The label falls back to the bare filter. With a label "North" it reads
                        // "North ( REGION=2 )".
                        string label = filter;
                        if (!string.IsNullOrEmpty(Convert.ToString(row["Label"])))
                            label = string.Format("{0} ( {1} )", row["Label"], filter);

                        ReportGrid tmpReportMatrix = GenerateGridsByTables(reportTmp, _selectedVariable, filter, _useMultiTable, _hasPaging, _useCaching);

                        if (tmpReportMatrix != null)
                        {
                            if (first)
                            {
                                // Matrix is indexed column first, so [0,0] is the first cell of
                                // the new top row. The first section gets only the label row,
                                // spanning the full width.
                                tmpReportMatrix.InsertTopRows(1);
                                tmpReportMatrix.Matrix[0, 0] = new ReportGrid.GridElement();
                                tmpReportMatrix.Matrix[0, 0].Text = label;
                                tmpReportMatrix.Matrix[0, 0].Width = tmpReportMatrix.MatrixWidth;
                                tmpReportMatrix.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.BannerCell);
                                tmpReportMatrix.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.BreakDown);
                            }
                            else
                            {
                                // Later sections get two rows: a blank spacer, then the label row
                                // at [0,1].
                                tmpReportMatrix.InsertTopRows(2);
                                tmpReportMatrix.Matrix[0, 0] = new ReportGrid.GridElement();
                                tmpReportMatrix.Matrix[0, 0].Text = string.Empty;
                                tmpReportMatrix.Matrix[0, 0].Width = tmpReportMatrix.MatrixWidth;
                                tmpReportMatrix.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.VariableRowLabel);
                                tmpReportMatrix.Matrix[0, 1] = new ReportGrid.GridElement();
                                tmpReportMatrix.Matrix[0, 1].Text = label;
                                tmpReportMatrix.Matrix[0, 1].Width = tmpReportMatrix.MatrixWidth;
                                tmpReportMatrix.Matrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.BannerCell);
                                tmpReportMatrix.Matrix[0, 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.BreakDown);
                            }

                            if (reportMatrix == null)
                            {
                                reportMatrix = tmpReportMatrix;
                            }
                            else
                            {
                                reportMatrix = reportMatrix.MergeVertical(tmpReportMatrix);
                            }
                        }
                        // Set even when this choice produced no grid, so any later section still
                        // gets the spacer row.
                        first = false;
                    }
                }

            }
            return reportMatrix;
        }

        /// <summary>
        /// Builds the navigation menu as an HTML table in a grid one column wide, whose single cell
        /// spans _menuHeight rows. Returns null when no entries were produced. For CrossTab,
        /// entries post back row names; for OpenEnd, they post back "value@page@indexPage"
        /// arguments.
        /// </summary>
        private ReportGrid GenerateHTMLIndexMenu(Report _report, string _variable, int _menuHeight)
        {
            string indexMenuHtml = string.Empty;
            string indexMenuPagingHtml = string.Empty;
            ReportGrid indexMenu = null;

            if (_report.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                foreach (TableRow row in this.xmlReportConfig.CrossTable.TableRowCollection)
                {
                    // The label is the HTML-encoded row name followed by " x " and each banner
                    // object. For example, row Q1 with banner objects AGE and SEX reads "Q1 x AGE
                    // x SEX", with non-breaking spaces.
                    string variableName = System.Web.HttpUtility.HtmlEncode(row.name);
                    foreach (ObjectGroup tableGroup in this.xmlReportConfig.CrossTable.TableBanners.TableBannerCollection)
                    {
                        foreach (ReportObject reportObject in tableGroup.ReportObjects.ReportObjectCollection)
                        {
                            string rule = string.Format("&nbsp;x&nbsp;{0}", System.Web.HttpUtility.HtmlEncode(reportObject.value));

                            // A banner object already present in the label, such as the same
                            // object in two groups, is appended only once.
                            if (variableName.IndexOf(rule) == -1)
                            {
                                variableName += rule;
                            }
                        }
                    }

                    string css = "menu_selected";
                    // The entry matching the selected variable gets menu_selected; all others get
                    // menu.
                    if (string.IsNullOrEmpty(_variable) || row.name != _variable)
                    {
                        css = "menu";
                    }

                    indexMenuHtml += string.Format("<tr><td class=\"{2}\" onclick=\"javascript:__doPostBack('SubReport','{1}');\">{0}</td></tr>", variableName, ToPostBackArgument(row.name), css);
                }
                if (string.IsNullOrEmpty(indexMenuHtml) == false)
                {
                    string css = "menu_selected";
                    if (!string.IsNullOrEmpty(_variable))
                    {
                        css = "menu";
                    }

                    // Adds an "All" entry at the top with an empty postback argument. It is
                    // highlighted only when no variable is selected.
                    indexMenuHtml = string.Format("<table WIDTH=\"100%\" CELLPADDING=\"5\" ><tr><td class=\"{2}\" onclick=\"javascript:__doPostBack('SubReport','');\">{1}</td></tr>{0}</table>",
                    indexMenuHtml, Manager.Translate("All"), css);
                }
            }
            else if (_report.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                if (_report.Layout.groupByType == groupBy.Respondent)
                {
                    // In respondent mode the index lists one page of respondents, using
                    // indexPageIndex and the raw layout page size.
                    OpenEnd.OpenEndHelper openEndHelper = new OpenEnd.OpenEndHelper(xmlReportConfig, language, 0, false, timeZoneId);

                    string[] list = openEndHelper.GetRespondentPage(xmlReportConfig.OpenEnds.indexPageIndex, xmlReportConfig.Layout.pageSize).ToArray();

                    foreach (string item in list)
                    {
                        string css = "menu_selected";
                        if (string.IsNullOrEmpty(_variable) || item != _variable)
                        {
                            css = "menu";
                        }

                        // Each respondent link restarts the answer pager at page 1 but keeps the
                        // current index page.
                        string value = string.Format("{0}@{1}@{2}", item, 1, xmlReportConfig.OpenEnds.indexPageIndex);

                        indexMenuHtml = indexMenuHtml + "<tr><td class=\"" + css + "\" onclick=\"javascript:__doPostBack('SubReport','" + ToPostBackArgument(value) + "');\">" + System.Web.HttpUtility.HtmlEncode(item) + "</td></tr>";
                    }

                    // The index pager shows at most 10 page numbers.
                    int pageCount = 10;

                    int total = openEndHelper.GetRespondentCount();
                    int pageSize = xmlReportConfig.Layout.pageSize > 0 ? xmlReportConfig.Layout.pageSize : 50;
                    // Ceiling division. For example, 101 respondents with page size 50 gives 3
                    // pages, and a page size of zero or less falls back to 50.
                    int pageTotal = total % pageSize == 0 ? total / pageSize : total / pageSize + 1;
                    int currentPage = xmlReportConfig.OpenEnds.indexPageIndex > 0 ? xmlReportConfig.OpenEnds.indexPageIndex : 1;

                    if (pageTotal > 1)
                    {
                        // The window starts 5 pages before the current one, but not before page 1.
                        // For example, current page 8 of 30 shows pages 3 to 12.
                        int miniUpperBound = Math.Max(1, currentPage - (pageCount / 2));
                        int miniDownBound = miniUpperBound + pageCount;
                        for (int pageNumber = miniUpperBound; pageNumber < miniDownBound && pageNumber <= pageTotal; pageNumber++)
                        {
                            string css = "paging_selected";
                            if (pageNumber != currentPage)
                            {
                                css = "paging";
                            }

                            // These arguments have an empty variable part and are built only from
                            // digits and '@'.
                            string pagingValue = string.Format("@{0}@{1}", 1, pageNumber);

                            indexMenuPagingHtml = indexMenuPagingHtml + "<td class=\"" + css + "\" onclick=\"javascript:__doPostBack('SubReport','" + pagingValue + "');\">" + pageNumber + "</td>";
                        }

                        if (!string.IsNullOrEmpty(indexMenuPagingHtml))
                        {
                            // A leading "..." links to the window's first page when current minus
                            // 5 is at least 1. For page 8, that is page 3.
                            if ((currentPage - (pageCount / 2)) >= 1)
                            {
                                int miniUpperLimit = Math.Max(1, currentPage - (pageCount / 2));
                                string pagingValue = string.Format("@{0}@{1}", 1, miniUpperLimit);

                                indexMenuPagingHtml = string.Format("<td class=\"paging\" onclick=\"javascript:__doPostBack('SubReport','{0}');\">...</td>{1}", pagingValue, indexMenuPagingHtml);
                            }

                            // A trailing "..." appears only when current plus 5 is strictly below
                            // the total. For page 8 of 30, it links to page 13.
                            if ((currentPage + (pageCount / 2)) < pageTotal)
                            {
                                int miniBottomLimit = Math.Min(pageTotal, currentPage + (pageCount / 2));
                                string pagingValue = string.Format("@{0}@{1}", 1, miniBottomLimit);
                                indexMenuPagingHtml = indexMenuPagingHtml + "<td class=\"paging\" onclick=\"javascript:__doPostBack('SubReport','" + pagingValue + "');\">...</td>";
                            }

                            indexMenuPagingHtml = string.Format("<table><tr>{0}</tr></table>", indexMenuPagingHtml);
                        }
                    }
                }
                else if (_report.OpenEnds.OpenQuestionCollection.Count > 0)
                {
                    // With open questions listed in the request, the menu shows exactly those
                    // codes.
                    foreach (OpenQuestion openQuestion in _report.OpenEnds.OpenQuestionCollection)
                    {
                        string code = openQuestion.code;
                        string css = "menu_selected";
                        if (string.IsNullOrEmpty(_variable) == true || code != _variable)
                        {
                            css = "menu";
                        }

                        string value = string.Format("{0}@{1}@{2}", code, 1, xmlReportConfig.OpenEnds.indexPageIndex);

                        indexMenuHtml = indexMenuHtml + "<tr><td class=\"" + css + "\" onclick=\"javascript:__doPostBack('SubReport','" + ToPostBackArgument(value) + "');\">" + System.Web.HttpUtility.HtmlEncode(code) + "</td></tr>";
                    }
                }
                else
                {
                    // Otherwise every open-end question of the first project's questionnaire is
                    // listed, by its Alias column.
                    Questionnaire questionnaire = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(xmlReportConfig.Projects[0].id));

                    if (questionnaire.OpenEndQuestions != null)
                    {
                        foreach (DataRow row in questionnaire.OpenEndQuestions.Rows)
                        {
                            string code = Convert.ToString(row["Alias"]);
                            string css = "menu_selected";
                            if (string.IsNullOrEmpty(_variable) == true || code != _variable)
                            {
                                css = "menu";
                            }

                            string value = string.Format("{0}@{1}@{2}", code, 1, xmlReportConfig.OpenEnds.indexPageIndex);

                            indexMenuHtml = indexMenuHtml + "<tr><td class=\"" + css + "\" onclick=\"javascript:__doPostBack('SubReport','" + ToPostBackArgument(value) + "');\">" + System.Web.HttpUtility.HtmlEncode(code) + "</td></tr>";
                        }
                    }
                }

                if (string.IsNullOrEmpty(indexMenuHtml) == false)
                {
                    string css = "menu_selected";
                    if (!string.IsNullOrEmpty(_variable))
                    {
                        css = "menu";
                    }

                    // The "All" entry keeps both current page numbers but clears the variable.
                    string value = string.Format("@{0}@{1}", xmlReportConfig.OpenEnds.pageIndex, xmlReportConfig.OpenEnds.indexPageIndex);

                    if (string.IsNullOrEmpty(indexMenuPagingHtml))
                    {
                        indexMenuHtml = string.Format("<table WIDTH=\"100%\" CELLPADDING=\"5\" ><tr><td class=\"{2}\" onclick=\"javascript:__doPostBack('SubReport','{3}');\">{1}</td></tr>{0}</table>",
                        indexMenuHtml, Manager.Translate("All"), css, value);
                    }
                    else
                    {
                        // When an index pager exists, it is placed both above the "All" entry and
                        // after the last entry.
                        indexMenuHtml = string.Format("<table WIDTH=\"100%\" CELLPADDING=\"5\" ><tr><td>{3}</td></tr><tr><td class=\"{2}\" onclick=\"javascript:__doPostBack('SubReport','{4}');\">{1}</td></tr>{0}<tr><td>{3}</td></tr></table>",
                        indexMenuHtml, Manager.Translate("All"), css, indexMenuPagingHtml, value);
                    }
                }
            }

            if (string.IsNullOrEmpty(indexMenuHtml) == false)
            {
                indexMenu = new ReportGrid();
                indexMenu.MatrixWidth = 1;
                // The grid and its single cell both take the full height, so the menu lines up
                // beside the body when merged horizontally.
                indexMenu.MatrixHeight = _menuHeight;
                indexMenu.Matrix[0, 0] = new ReportGrid.GridElement();
                indexMenu.Matrix[0, 0].Text = indexMenuHtml;

                indexMenu.Matrix[0, 0].Height = _menuHeight;
                indexMenu.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.IndexMenu);
            }

            return indexMenu;
        }

        /// <summary>
        /// Builds the answer pager for OpenEnd as a single-row grid whose one cell spans
        /// _menuWidth. Every other type, and any result of one page or less, returns null.
        /// </summary>
        private ReportGrid GenerateHTMLPagingMenu(Report _report, string _variable, int _menuWidth)
        {
            string pagingMenuHtml = string.Empty;
            ReportGrid pagingMenu = null;

            if (_report.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                OpenEnd.OpenEndHelper openEndHelper = new OpenEnd.OpenEndHelper(xmlReportConfig, language, 0, false, timeZoneId);
                // The answer pager shows at most 20 page numbers. It counts all records, not
                // respondents.
                int pageCount = 20;
                int total = openEndHelper.RecordCount();
                int pageSize = xmlReportConfig.Layout.pageSize > 0 ? xmlReportConfig.Layout.pageSize : 50;
                int pageTotal = total % pageSize == 0 ? total / pageSize : total / pageSize + 1;
                int currentPage = xmlReportConfig.OpenEnds.pageIndex > 0 ? xmlReportConfig.OpenEnds.pageIndex : 1;
                // The window starts 10 pages before the current one, but not before page 1. For
                // example, current page 15 of 40 shows pages 5 to 24.
                int miniUpperBound = Math.Max(1, currentPage - (pageCount / 2));
                int miniDownBound = miniUpperBound + pageCount;
                if (pageTotal > 1)
                {
                    for (int pageNumber = miniUpperBound; pageNumber < miniDownBound && pageNumber <= pageTotal; pageNumber++)
                    {
                        string css = "paging_selected";
                        if (pageNumber != currentPage)
                        {
                            css = "paging";
                        }

                        // Each link keeps the selected variable and the current index page, and
                        // changes only the answer page.
                        string pagingValue = string.Format("{0}@{1}@{2}", _variable, pageNumber, xmlReportConfig.OpenEnds.indexPageIndex);

                        pagingMenuHtml = pagingMenuHtml + "<td class=\"" + css + "\" onclick=\"javascript:__doPostBack('SubReport','" + ToPostBackArgument(pagingValue) + "');\">" + pageNumber + "</td>";
                    }

                    if (string.IsNullOrEmpty(pagingMenuHtml) == false)
                    {
                        // A leading "..." links to the window's first page when current minus 10
                        // is at least 1.
                        if ((currentPage - (pageCount / 2)) >= 1)
                        {
                            int miniUpperLimit = Math.Max(1, currentPage - (pageCount / 2));

                            string pagingValue = string.Format("{0}@{1}@{2}", _variable, miniUpperLimit, xmlReportConfig.OpenEnds.indexPageIndex);

                            pagingMenuHtml = string.Format("<td class=\"paging\" onclick=\"javascript:__doPostBack('SubReport','{0}');\">...</td>{1}", ToPostBackArgument(pagingValue), pagingMenuHtml);
                        }
                        // Unlike the index pager, this check uses "at most the total". For page 15
                        // of 40, it adds "..." linking to page 25.
                        if ((currentPage + (pageCount / 2)) <= pageTotal)
                        {
                            int miniBottomLimit = Math.Min(pageTotal, currentPage + (pageCount / 2));

                            string pagingValue = string.Format("{0}@{1}@{2}", _variable, miniBottomLimit, xmlReportConfig.OpenEnds.indexPageIndex);

                            pagingMenuHtml = pagingMenuHtml + "<td class=\"paging\" onclick=\"javascript:__doPostBack('SubReport','" + ToPostBackArgument(pagingValue) + "');\">...</td>";
                        }

                        pagingMenuHtml = string.Format("<table><tr>{0}</tr></table>", pagingMenuHtml);
                    }
                }
            }

            if (string.IsNullOrEmpty(pagingMenuHtml) == false)
            {
                pagingMenu = new ReportGrid();
                pagingMenu.MatrixWidth = _menuWidth;
                pagingMenu.MatrixHeight = 1;
                pagingMenu.Matrix[0, 0] = new ReportGrid.GridElement();
                pagingMenu.Matrix[0, 0].Text = pagingMenuHtml;
                // The cell spans the whole width so the pager reads as one bar above or below the
                // body.
                pagingMenu.Matrix[0, 0].Width = _menuWidth;
                pagingMenu.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.PagingMenu);
            }

            return pagingMenu;
        }

        /// <summary>
        /// Escapes the value for a single-quoted JavaScript string first, then for the HTML onclick
        /// attribute. This matches the order the browser undoes them: attribute decoding, then
        /// script parsing.
        /// </summary>
        private static string ToPostBackArgument(string _value)
        {
            return System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(_value));
        }

        /// <summary>
        /// Puts header lines from GenericReport above the grid and a footer block below it, using
        /// the grid's ProjectIndex. The grid's IncludeTitleAndDesc is then cleared. A footer block
        /// is added even when there are no footer lines.
        /// </summary>
        private ReportGrid AddReportHeaderAndFooter(ReportGrid _grid)
        {
            List<string> headers = new List<string>();
            List<string> footers = new List<string>();

            GenericReport report = new GenericReport(xmlReportConfig, language, 0, true, timeZoneId);

            // Fills both lists from the request for this grid's project.
            report.AddInformationToList(headers, footers, _grid.ProjectIndex);

            if (headers.Count > 0)
            {
                ReportGrid reportHeader = new ReportGrid();
                // One row per header line plus a trailing blank spacer row. For example, 3 headers
                // give 4 rows.
                reportHeader.MatrixHeight = headers.Count + 1;
                reportHeader.MatrixWidth = _grid.MatrixWidth;

                for (int index = 0; index < headers.Count; index++)
                {
                    reportHeader.Matrix[0, index] = new ReportGrid.GridElement();
                    reportHeader.Matrix[0, index].Text = headers[index];

                    reportHeader.Matrix[0, index].Width = reportHeader.MatrixWidth;
                    reportHeader.Matrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);

                    // With several lines, the first is tagged HeaderTop, the last HeaderBottom and
                    // the rest HeaderMiddle. A single line is tagged BreakDown instead.
                    if (headers.Count > 1)
                    {
                        if (index == 0)
                            reportHeader.Matrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderTop);
                        else if (index < headers.Count - 1)
                            reportHeader.Matrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderMiddle);
                        else
                            reportHeader.Matrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderBottom);

                    }
                    else
                        reportHeader.Matrix[0, index].ElementTypes.Add(ReportGrid.GridElement.ElementType.BreakDown);
                }

                // The spacer row at the bottom separates the headers from the body.
                reportHeader.Matrix[0, reportHeader.MatrixHeight - 1] = new ReportGrid.GridElement();
                reportHeader.Matrix[0, reportHeader.MatrixHeight - 1].Text = string.Empty;

                reportHeader.Matrix[0, reportHeader.MatrixHeight - 1].Width = reportHeader.MatrixWidth;
                reportHeader.Matrix[0, reportHeader.MatrixHeight - 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.VariableRowLabel);

                _grid = reportHeader.MergeWith(_grid, true);
            }

            ReportGrid reportFooter = new ReportGrid();
            // The footer width is read after the header merge, so it matches the combined grid.
            // With footers there are count + 2 rows: a blank row, the footer lines, and a closing
            // row.
            reportFooter.MatrixHeight = footers.Count + 2;
            reportFooter.MatrixWidth = _grid.MatrixWidth;

            if (footers.Count > 0)
            {
                reportFooter.Matrix[0, 0] = new ReportGrid.GridElement();
                reportFooter.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.VariableRowLabel);
                reportFooter.Matrix[0, 0].Text = string.Empty;
                reportFooter.Matrix[0, 0].Width = reportFooter.MatrixWidth;

                for (int index = 0; index < footers.Count; index++)
                {
                    reportFooter.Matrix[0, index + 1] = new ReportGrid.GridElement();
                    reportFooter.Matrix[0, index + 1].Text = footers[index];
                    reportFooter.Matrix[0, index + 1].Width = reportFooter.MatrixWidth;
                    reportFooter.Matrix[0, index + 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.Footer);

                    if (footers.Count > 1)
                    {
                        // Footer lines reuse the same position tags as headers.
                        if (index == 0)
                            reportFooter.Matrix[0, index + 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderTop);
                        else if (index < footers.Count - 1)
                            reportFooter.Matrix[0, index + 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderMiddle);
                        else
                            reportFooter.Matrix[0, index + 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.HeaderBottom);
                    }
                    else
                        reportFooter.Matrix[0, index + 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.BreakDown);
                }

                reportFooter.Matrix[0, reportFooter.MatrixHeight - 1] = new ReportGrid.GridElement();
                // The last row carries the BorderLeft tag to close the block.
                reportFooter.Matrix[0, reportFooter.MatrixHeight - 1].ElementTypes.Add(ReportGrid.GridElement.ElementType.BorderLeft);
                reportFooter.Matrix[0, reportFooter.MatrixHeight - 1].Text = string.Empty;
                reportFooter.Matrix[0, reportFooter.MatrixHeight - 1].Width = reportFooter.MatrixWidth;
            }
            else
            {
                // Without footers the block keeps its two rows; only the first is filled, with a
                // single space and the BorderLeft tag.
                reportFooter.Matrix[0, 0] = new ReportGrid.GridElement();
                reportFooter.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.BorderLeft);
                reportFooter.Matrix[0, 0].Text = " ";
                reportFooter.Matrix[0, 0].Width = reportFooter.MatrixWidth;
            }

            _grid = _grid.MergeWith(reportFooter, true);
            _grid.IncludeTitleAndDesc = false;
            return _grid;
        }

        /// <summary>
        /// With table-per-crossing, one table is built per row variable. Otherwise a single run's
        /// grids are merged according to the banner orientation.
        /// </summary>
        private ReportGrid GenerateGridsByTables(Report _report, string _selectedVariable, string _breakdown, bool _useMultiTable, bool _hasPaging, bool _useCaching)
        {
            ReportGrid htmlReport = null;

            if (_useMultiTable)
            {
                htmlReport = GenerateGridsByVariables(_report, _selectedVariable, _breakdown, _useMultiTable, _hasPaging, _useCaching);
            }
            else
            {
                List<ReportGrid> reportMatrix = GetReportGridCollection(_report, _selectedVariable, _breakdown, _useCaching);
                htmlReport = GenerateReportLayoutDisplay(_report, reportMatrix, _useMultiTable);
            }

            return htmlReport;
        }

        /// <summary>
        /// Fetches and merges grids separately for each variable, then stacks the results
        /// vertically with separator rows. For a non-CrossTab request with no selected variable,
        /// the variable list is empty and null is returned.
        /// </summary>
        private ReportGrid GenerateGridsByVariables(Report _report, string _selectedVariable, string _breakdown, bool _useMultiTable, bool _hasPaging, bool _useCaching)
        {
            List<ReportGrid> mergedReportMatrix = new List<ReportGrid>();

            foreach (string variable in GetReportVariables(_selectedVariable))
            {
                List<ReportGrid> reportMatrix = GetReportGridCollection(_report, variable, _breakdown, _useCaching);
                bool isVertical = _report.Layout.tableBannerOrientation == orientation.Vertical;
                ReportGrid tmpMatrix = GetMergedGrid(reportMatrix, isVertical, _useMultiTable);

                if (tmpMatrix != null)
                {
                    mergedReportMatrix.Add(tmpMatrix);
                }
            }

            return GetMergedGrid(mergedReportMatrix, true, true);
        }

        /// <summary>
        /// Merges only when the factory's HTML renderer is an HTMLRenderer; otherwise null is
        /// returned.
        /// </summary>
        private ReportGrid GenerateReportLayoutDisplay(Report _report, List<ReportGrid> _gridCollection, bool _useMultiTable)
        {
            ReportGrid resultGrid = null;
            if (ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.HTML) is HTMLRenderer)
            {
                bool isVertical = _report.Layout.tableBannerOrientation == orientation.Vertical;
                resultGrid = GetMergedGrid(_gridCollection, isVertical, _useMultiTable);
            }

            return resultGrid;
        }

        /// <summary>
        /// A selected variable is returned on its own. With none, CrossTab returns every row name
        /// in order and other types return an empty list.
        /// </summary>
        private List<string> GetReportVariables(string _selectedVariable)
        {
            List<string> variables = new List<string>();

            if (string.IsNullOrEmpty(_selectedVariable))
            {
                if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
                {
                    foreach (TableRow row in xmlReportConfig.CrossTable.TableRowCollection)
                    {
                        variables.Add(row.name);
                    }
                }
            }
            else
            {
                variables.Add(_selectedVariable);
            }

            return variables;
        }

        /// <summary>
        /// Starts from a copy of the first grid and merges each later grid onto it, horizontally or
        /// vertically. Returns null for a null or empty list.
        /// </summary>
        private ReportGrid GetMergedGrid(List<ReportGrid> _gridCollection, bool _vertical, bool _useMultiTable)
        {
            if (_gridCollection != null && _gridCollection.Count > 0)
            {
                ReportGrid mergedGrid = _gridCollection[0].Copy();

                if (_gridCollection.Count > 1)
                {
                    for (int gridIndex = 1; gridIndex < _gridCollection.Count; gridIndex++)
                    {
                        // Horizontal merges put a one-column empty separator between neighbours,
                        // sized to the first grid's height. For example, three grids give grid,
                        // separator, grid, separator, grid.
                        if (!_vertical)
                        {
                            ReportGrid separator = new ReportGrid();
                            separator.MatrixHeight = _gridCollection[0].MatrixHeight;
                            separator.MatrixWidth = 1;
                            separator.Matrix[0, 0] = new ReportGrid.GridElement();
                            separator.Matrix[0, 0].Text = string.Empty;
                            separator.Matrix[0, 0].Height = _gridCollection[0].MatrixHeight;
                            separator.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.GridSeparatorCell);
                            mergedGrid.MergeWith(separator, _vertical);
                        }
                        //Add separation for table per crossing if exists
                        else if ((_vertical && _useMultiTable))
                        {
                            ReportGrid separator = new ReportGrid();
                            separator.MatrixHeight = 1;
                            separator.MatrixWidth = GetReportGridCollectionMaxWidth(_gridCollection);
                            separator.Matrix[0, 0] = new ReportGrid.GridElement();
                            separator.Matrix[0, 0].Text = string.Empty;
                            separator.Matrix[0, 0].Width = _gridCollection[0].MatrixWidth;
                            separator.Matrix[0, 0].ElementTypes.Add(ReportGrid.GridElement.ElementType.VariableRowLabel);
                            mergedGrid.MergeWith(separator, _vertical);
                        }

                        mergedGrid.MergeWith(_gridCollection[gridIndex], _vertical);
                    }
                }

                // A list carrying a "longLabel" attribute gets that text as a left-aligned first
                // row spanning the merged width.
                if (_gridCollection is ReportGridCustomCollection && ((ReportGridCustomCollection)_gridCollection).Attributes.ContainsKey("longLabel"))
                {
                    mergedGrid.InsertTopRows(1);
                    ReportGrid.GridElement element = new ReportGrid.GridElement();
                    element.Text = ((ReportGridCustomCollection)_gridCollection).Attributes["longLabel"];
                    element.ElementTypes.Add(ReportGrid.GridElement.ElementType.BannerCellLined);
                    element.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    element.Width = mergedGrid.MatrixWidth;
                    mergedGrid.Matrix[0, 0] = element;
                }

                return mergedGrid;
            }
            return null;
        }


        /// <summary>
        /// Returns the widest MatrixWidth in the list, or 0 for an empty list.
        /// </summary>
        private int GetReportGridCollectionMaxWidth(List<ReportGrid> _gridCollection)
        {
            int windo = 0;
            foreach (ReportGrid reportGrid in _gridCollection)
            {
                if (windo < reportGrid.MatrixWidth)
                {
                    windo = reportGrid.MatrixWidth;
                }
            }

            return windo;
        }

        /// <summary>
        /// Returns cached grids when caching is on and the session holds the key; otherwise
        /// generates them and stores them when caching is on. OpenEnd always uses "OPENEND_REPORT".
        /// Other types use the variable, or all row names joined by '&amp;', then '&amp;' and the
        /// breakdown. For example, rows Q1 and Q2 with breakdown "REGION=2" give
        /// "Q1&amp;Q2&amp;REGION=2".
        /// </summary>
        private List<ReportGrid> GetReportGridCollection(Report _report, string _variable, string _breakdown, bool _useCaching)
        {
            List<ReportGrid> reportGridCollection = null;
            string cacheKey = string.Empty;

            if (_useCaching)
            {
                if (_report.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
                {
                    cacheKey = "OPENEND_REPORT";
                }
                else
                {
                    if (string.IsNullOrEmpty(_variable))
                    {
                        cacheKey = GetNoVariableKey(_report);
                    }
                    else
                    {
                        cacheKey = _variable;
                    }

                    if (!string.IsNullOrEmpty(_breakdown))
                    {
                        cacheKey += string.Format("&{0}", _breakdown);
                    }
                }

                // An empty key makes the lookup return null, so non-CrossTab runs without a
                // variable are generated fresh each time. Nothing but the variable, rows and
                // breakdown goes into the key.
                reportGridCollection = GetReportGridCollectionCache(cacheKey);
            }

            if (reportGridCollection == null)
            {
                // The result is stored only after a miss, and SetReportGridCollectionCache ignores
                // empty results.
                reportGridCollection = GenerateReportGridCollection(_report, _variable);
                if (_useCaching)
                {
                    SetReportGridCollectionCache(cacheKey, reportGridCollection);
                }
            }

            return reportGridCollection;
        }

        /// <summary>
        /// Runs the report through a child builder on project 0 without title or description, and
        /// copies the child's graphs into this instance. The type check reads this builder's
        /// request, not _report.
        /// </summary>
        private List<ReportGrid> GenerateReportGridCollection(Report _report, string _variable)
        {
            List<ReportGrid> tmpReportMatrix = null;

            GenericReportBuilder builder = null;
            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                // For CrossTab with a variable and several rows, the copy is narrowed to that one
                // row, so only its grids are produced.
                if (!string.IsNullOrEmpty(_variable) && _report.CrossTable.TableRowCollection.Count > 1)
                {
                    Report reportTmp = GenericReportRequestHelper.CopyReport(_report);
                    TableRow row = new TableRow();
                    row.name = _variable;
                    row.valid = true;
                    reportTmp.CrossTable.TableRowCollection.Clear();
                    reportTmp.CrossTable.TableRowCollection.Add(row);
                    // The child constructor checks projects again and may set the copy's data
                    // language.
                    builder = new GenericReportBuilder(reportTmp, this.language, timeZoneId);
                }
                else
                {
                    builder = new GenericReportBuilder(_report, this.language, timeZoneId);
                }

                // The child gets the current breakdown before it runs, so CrossTab sections carry
                // their filter.
                builder.BreakdownValue = breakdownValue;
                tmpReportMatrix = builder.Execute(0, false);

                if (builder.DataGraphics != null && builder.DataGraphics.Count > 0)
                {
                    foreach (string key in builder.DataGraphics.Keys)
                    {
                        if (!dataGraphics.ContainsKey(key))
                            dataGraphics.Add(key, builder.DataGraphics[key]);
                    }
                }
            }
            else
            {
                builder = new GenericReportBuilder(_report, this.language, timeZoneId);
                tmpReportMatrix = builder.Execute(0, false);

                if (builder.DataGraphics != null && builder.DataGraphics.Count > 0)
                {
                    foreach (string key in builder.DataGraphics.Keys)
                    {
                        if (!dataGraphics.ContainsKey(key))
                            dataGraphics.Add(key, builder.DataGraphics[key]);
                    }
                }
            }

            return tmpReportMatrix;
        }


        /// <summary>
        /// Joins all CrossTab row names with '&amp;'. For example, rows A, B and C give
        /// "A&amp;B&amp;C". Other types give an empty string.
        /// </summary>
        private string GetNoVariableKey(Report _report)
        {
            string varKey = string.Empty;

            if (_report.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                foreach (TableRow variable in _report.CrossTable.TableRowCollection)
                {
                    if (!string.IsNullOrEmpty(varKey))
                        varKey += "&";
                    varKey += variable.name;
                }
            }

            return varKey;
        }

        /// <summary>
        /// Reads the per-session dictionary under "ReportGridCollectionCache". The stored list
        /// itself is returned, not a copy. Returns null without an HTTP context or session, or for
        /// an empty key.
        /// </summary>
        private List<ReportGrid> GetReportGridCollectionCache(string _key)
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session != null
                && !string.IsNullOrEmpty(_key))
            {
                Dictionary<string, List<ReportGrid>> reportMatrixContainer = (Dictionary<string, List<ReportGrid>>)System.Web.HttpContext.Current.Session["ReportGridCollectionCache"];
                if (reportMatrixContainer != null && reportMatrixContainer.ContainsKey(_key))
                {
                    return reportMatrixContainer[_key];
                }
            }
            return null;
        }
        /// <summary>
        /// Safe if called without HttpContext
        /// </summary>
        private void SetReportGridCollectionCache(string _key, List<ReportGrid> _gridCollection)
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session != null
                && !string.IsNullOrEmpty(_key) && _gridCollection != null && _gridCollection.Count > 0)
            {
                // An existing entry under the key is removed first, so Add does not throw on a
                // repeat key.
                Dictionary<string, List<ReportGrid>> reportMatrixContainer = (Dictionary<string, List<ReportGrid>>)System.Web.HttpContext.Current.Session["ReportGridCollectionCache"];
                if (reportMatrixContainer == null)
                    reportMatrixContainer = new Dictionary<string, List<ReportGrid>>();
                else if (reportMatrixContainer.ContainsKey(_key))
                    reportMatrixContainer.Remove(_key);

                reportMatrixContainer.Add(_key, _gridCollection);

                if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session != null)
                {
                    // Writing the dictionary back is needed when it was just created, because only
                    // then is it not already in the session.
                    System.Web.HttpContext.Current.Session["ReportGridCollectionCache"] = reportMatrixContainer;
                }
            }
        }

        /// <summary>
        /// Builds the basic workbook and saves it to a byte array, or returns null when no sheet
        /// was produced. Any failure is rethrown with the translated prefix and only the original
        /// message, so its stack trace and type are lost.
        /// </summary>
        public byte[] GenerateExcel()
        {
            try
            {
                IWorkbook completeWorkbook = null;
                List<string> sheetNamesAdded = new List<string>();

                GenerateExcel(ref completeWorkbook, ref sheetNamesAdded);

                if (completeWorkbook != null)
                {
                    MemoryStream ms = new MemoryStream();
                    completeWorkbook.SaveAs(ms);
                    byte[] result = ms.ToArray();
                    ms.Close();
                    ms.Dispose();
                    ms = null;
                    return result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }


        /// <summary>
        /// PauseTime and InboundCalls get one merged sheet, OpenEnd gets every respondent page, and
        /// other types get one sheet per project. The OpenEnd path replaces the workbook and does
        /// not record sheet names.
        /// </summary>
        public void GenerateExcel(ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded)
        {
            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.PauseTime.ToString() || xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.InboundCalls.ToString())
            {
                GenerateExcelMergedProject(ref _completeWorkbook, ref _sheetNamesAdded);
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                GenerateExcelForAllPages(xmlReportConfig, ref _completeWorkbook);
            }
            else
            {
                GenerateExcelLoopProject(ref _completeWorkbook, ref _sheetNamesAdded);
            }
        }

        /// <summary>
        /// Throws when the first project's id is 0. Each project runs with title and description,
        /// and only a result of exactly one grid becomes a sheet named "report_project"; other
        /// results are skipped. Called through GenerateExcel(), a failure message carries the
        /// translated prefix twice.
        /// </summary>
        private void GenerateExcelLoopProject(ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded)
        {
            try
            {
                if (xmlReportConfig.Projects.ProjectCollection.Count == 0 || xmlReportConfig.Projects.ProjectCollection[0].id == 0)
                {
                    throw new Exception(Manager.Translate("NoProjectSelected"));
                }

                for (int projIndex = 0; projIndex < xmlReportConfig.Projects.ProjectCollection.Count; projIndex++)
                {
                    List<ReportGrid> reportMatrices = Execute(projIndex);

                    if (reportMatrices != null && reportMatrices.Count == 1)
                    {
                        ReportGrid reportMatrix = reportMatrices[0];
                        string sheetName = xmlReportConfig.name + "_" + xmlReportConfig.Projects.ProjectCollection[projIndex].name;

                        GenerateExcel(ref _completeWorkbook, ref _sheetNamesAdded, reportMatrix, sheetName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }

        /// <summary>
        /// Runs only project index 0 and stacks its grids vertically with separator rows. No header
        /// or footer is added here, unlike the HTML counterpart.
        /// </summary>
        private void GenerateExcelMergedProject(ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded)
        {
            try
            {
                ReportGrid mergedMatrix = null;

                if (xmlReportConfig.Projects.ProjectCollection.Count == 0 || xmlReportConfig.Projects.ProjectCollection[0].id == 0)
                {
                    throw new Exception(Manager.Translate("NoProjectSelected"));
                }

                List<ReportGrid> reportMatrix = Execute(0, false);
                mergedMatrix = GetMergedGrid(reportMatrix, true, true);

                if (mergedMatrix != null)
                {
                    string sheetName = xmlReportConfig.name + "_" + xmlReportConfig.Projects.ProjectCollection[0].name;
                    GenerateExcel(ref _completeWorkbook, ref _sheetNamesAdded, mergedMatrix, sheetName);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Manager.Translate("CannotDisplayReportMessage") + ex.Message);
            }
        }


        /// <summary>
        /// Renders one grid as a workbook and either keeps it as the result or copies its first
        /// sheet into the existing result. The dataGraphics check picks the overload that also
        /// places charts.
        /// </summary>
        private void GenerateExcel(ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded, ReportGrid _reportMatrix, string _sheetName)
        {
            try
            {
                ExcelRenderer excelRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL) as ExcelRenderer;
                IWorkbook workbook = null;
                if (dataGraphics != null)
                {
                    workbook = excelRenderer.GetWorkbook(_reportMatrix, dataGraphics);
                }
                else
                {
                    workbook = excelRenderer.GetWorkbook(_reportMatrix);
                }

                // Sheet names have ( ) - . , ' \ " replaced by '_', and : ; ? ! removed. For
                // example, "Sales (Q1): v2.0" becomes "Sales _Q1_ v2_0".
                workbook.Worksheets[0].Name = _sheetName.Replace("(", "_").Replace(")", "_").Replace("-", "_").Replace(".", "_").Replace(",", "_").Replace(":", "").Replace(";", "").Replace("'", "_").Replace("\\", "_").Replace("\"", "_").Replace("?", "").Replace("!", "");

                if (_completeWorkbook == null)
                {
                    _completeWorkbook = workbook;
                    _sheetNamesAdded.Add(workbook.Worksheets[0].Name);
                }
                else
                {
                    string tmpSheetName = workbook.Worksheets[0].Name;
                    // A name already used gets "_1", "_2" and so on appended, up to "_99". After
                    // that, the last candidate is used even if it is still taken.
                    for (int counter = 1; _sheetNamesAdded.Contains(tmpSheetName) && counter < 100; counter++)
                    {
                        tmpSheetName = workbook.Worksheets[0].Name + "_" + counter;
                    }
                    workbook.Worksheets[0].Name = tmpSheetName;

                    _sheetNamesAdded.Add(tmpSheetName);
                    _completeWorkbook.Worksheets.AddCopy(workbook.Worksheets[0], ExcelWorksheetCopyFlags.CopyAll);
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the message alone, dropping the original exception type and stack.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Checks the project and, for CrossTab, the rows, the column limit and the banner
        /// validity, then writes sheets. OpenEnd goes straight to the all-pages export. Others
        /// produce either one sheet per breakdown choice or one sheet named after the first
        /// project.
        /// </summary>
        public void GenerateAdvancedExcel(ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded)
        {
            bool canUsePageBreakdown = false;
            bool canUseMultiTables = false;
            bool canUsePaging = false;


            if (xmlReportConfig.Projects.ProjectCollection.Count == 0 || xmlReportConfig.Projects.ProjectCollection[0].id == 0)
            {
                throw new Exception(Manager.Translate("NoProjectSelected"));
            }

            if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                canUsePageBreakdown = xmlReportConfig.CrossTable.usePageBreakdown;
                canUseMultiTables = xmlReportConfig.Layout.hasTablePerCrossing;

                if (xmlReportConfig.CrossTable.TableRowCollection.Count == 0)
                {
                    throw new Exception(Manager.Translate("NoRowVariableSelection"));
                }

                ValidateMatrixSize();

                foreach (ObjectGroup grp in xmlReportConfig.CrossTable.TableBanners)
                {
                    if (!grp.valid)
                    {
                        // Unlike the HTML path, an invalid banner group stops the whole export.
                        throw new Exception(string.Format(Manager.Translate("ExcelBannerMaxColumnsExeeded"), grp.name, xmlReportConfig.name));
                    }
                }
            }
            else if (xmlReportConfig.reportType == Data.Reporting.Report.ReportTypes.OpenEnd.ToString())
            {
                canUsePaging = true;
                GenerateExcelForAllPages(xmlReportConfig, ref _completeWorkbook);
                return;
            }

            if (canUsePageBreakdown)
            {
                GenerateExcelWithBreakdownVariable(xmlReportConfig, ref _completeWorkbook, ref _sheetNamesAdded, canUseMultiTables, canUsePaging);
            }
            else
            {
                // canUsePaging is passed as the caching flag and is false on every path that gets
                // here, so Excel exports do not read or write the session cache.
                GenerateExcelByTables(xmlReportConfig, ref _completeWorkbook, ref _sheetNamesAdded, xmlReportConfig.Projects[0].name, canUseMultiTables, canUsePaging);
            }
        }

        /// <summary>
        /// Exports OpenEnd answers in pages of 1000 respondents, all written through one renderer
        /// into its workbook. For example, 2500 respondents give 3 pages, and 0 respondents still
        /// give 1 page. The request's pageIndex and pageSize are changed during the loop and
        /// restored afterwards.
        /// </summary>
        private void GenerateExcelForAllPages(Report _report, ref IWorkbook _completeWorkbook)
        {
            OpenEnd.OpenEndHelper openEndHelper = new OpenEnd.OpenEndHelper(xmlReportConfig, language, 0, false, timeZoneId);
            int total = openEndHelper.GetRespondentCount();
            int pageSize = 1000;
            int pageTotal = total % pageSize == 0 ? total / pageSize : total / pageSize + 1;
            if (pageTotal < 1)
                pageTotal = 1;
            GenericReportBuilder builder = new GenericReportBuilder(_report, this.language, timeZoneId);
            IWorkbook completeWorkbook = null;
            List<string> headerList = new List<string>();
            List<string> footerList = new List<string>();
            int pageTot = 0;
            int sheetSum = 1;
            bool haveToWriteHeader = true;
            ExcelRenderer excelRenderer = null;

            // Saves the paging values set by the on-screen pager so they can be put back after the
            // export.
            int savePageIndex = _report.OpenEnds.pageIndex;
            int pageSavedSize = _report.Layout.pageSize;

            for (int i = 1; i <= pageTotal; i++)
            {
                ReportGrid reportData = null;

                builder.BreakdownValue = breakdownValue;
                _report.OpenEnds.pageIndex = i;
                _report.Layout.pageSize = pageSize;

                OpenEnd.OpenEndReport objReport = new OpenEnd.OpenEndReport(_report, this.language, 0, true, timeZoneId);
                // The column header is written only on the first page of each sheet; a new sheet
                // turns it back on below.
                objReport.HaveToWriteHeader = haveToWriteHeader;
                haveToWriteHeader = false;
                objReport.IsExcelMode = true;
                // Header and footer text is collected once, from the first page's report.
                if (i == 1)
                    objReport.AddInformationToList(headerList, footerList, 0);
                List<ReportGrid> reportMatrix = objReport.Execute();

                if (reportMatrix.Count > 0)
                    reportData = reportMatrix[0];

                if (excelRenderer == null)
                    excelRenderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL) as ExcelRenderer;

                // Header lines go on the first page only, and footer lines on the last page only.
                if (i == 1)
                    reportData.HeaderText = headerList;

                if (i == pageTotal)
                    reportData.FooterText = footerList;

                // The same renderer is reused for every page, so each call adds rows to its
                // workbook. The value from the last call becomes the result.
                completeWorkbook = excelRenderer.PopulateWorkBook(reportData);


                pageTot += pageSize;


                // The counter grows by 1000 per page, so it first passes 60000 after 61 pages. The
                // next page then goes to a new sheet named "Sheet2", then "Sheet3", and so on.
                if (pageTot > 60000)
                {
                    haveToWriteHeader = true;
                    pageTot = 0;
                    sheetSum++;
                    excelRenderer.AddNewSheet("Sheet" + sheetSum.ToString());
                }
            }

            _completeWorkbook = completeWorkbook;
            excelRenderer = null;
            _report.OpenEnds.pageIndex = savePageIndex;
            _report.Layout.pageSize = pageSavedSize;
        }

        /// <summary>
        /// Builds the advanced workbook and returns it as bytes. The stream is closed in the
        /// finally block whether saving succeeds or throws.
        /// </summary>
        public byte[] GenerateAdvancedExcel()
        {
            IWorkbook completeWorkbook = null;
            List<string> tabNames = new List<string>();
            GenerateAdvancedExcel(ref completeWorkbook, ref tabNames);
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();
                completeWorkbook.SaveAs(ms);
                return ms.ToArray();
            }
            finally
            {
                ms.Close();
                ms.Dispose();
                ms = null;
            }
        }

        /// <summary>
        /// Excel counterpart of GenerateHTMLByBreakDown: one sheet per breakdown choice in the data
        /// language, each filtered by that choice ANDed with any existing filter. Unlike the HTML
        /// path, it does not update the shared breakdownValue field.
        /// </summary>
        private void GenerateExcelWithBreakdownVariable(Report _report, ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded, bool _useMultiTable, bool _useCaching)
        {
            if (_report.reportType == Data.Reporting.Report.ReportTypes.CrossTab.ToString())
            {
                Questionnaire questionnaire = Data.Reporting.Manager.Questionnaires.GetObject(Data.Reporting.Manager.GetQuestionnaireId(_report.Projects[0].id));
                Question breakdownVariable = new Question(questionnaire.Id, _report.CrossTable.breakdownVariable, questionnaire);

                if (breakdownVariable.ChoicesLabels != null && breakdownVariable.ChoicesLabels.Rows.Count > 0)
                {
                    foreach (DataRow row in breakdownVariable.ChoicesLabels.Select(string.Format("language='{0}'", xmlReportConfig.Layout.dataLanguage)))
                    {
                        Report reportTmp = GenericReportRequestHelper.CopyReport(_report);
                        string filter = string.Format("{0}={1}", _report.CrossTable.breakdownVariable, Convert.ToString(row["Code"]));

                        if (string.IsNullOrEmpty(reportTmp.CaseFilter.equationFilter))
                            reportTmp.CaseFilter.equationFilter = filter;
                        else
                            reportTmp.CaseFilter.equationFilter = string.Format("( {0} ) AND {1}", _report.CaseFilter.equationFilter, filter);

                        string label = filter;
                        if (!string.IsNullOrEmpty(Convert.ToString(row["Label"])))
                        {
                            // The label uses "Label (VAR=code)" and replaces / \ ? * with '_'. For
                            // example, "North/East" with REGION=2 gives "North_East (REGION=2)",
                            // which the later sheet-name cleanup turns into "North_East
                            // _REGION=2_".
                            label = string.Format("{0} ({1})", row["Label"], filter);
                            label = label.Replace("/", "_").Replace("\\", "_").Replace("?", "_").Replace("*", "_");
                        }
                        GenerateExcelByTables(reportTmp, ref _completeWorkbook, ref _sheetNamesAdded, label, _useMultiTable, _useCaching);
                    }
                }

            }
        }

        /// <summary>
        /// Builds one sheet: header lines from GenericReport, an optional page-breakdown line, the
        /// merged grids, and footer lines. A child builder then writes the sheet into the shared
        /// workbook. CrossTable.usePageBreakdown is read whatever the report type.
        /// </summary>
        private void GenerateExcelByTables(Report _report, ref IWorkbook _completeWorkbook, ref List<string> _sheetNamesAdded, string _sheetName, bool _useMultiTable, bool _useCaching)
        {

            ReportGrid htmlReport = null;
            GenericReportBuilder builder = new GenericReportBuilder(_report, language, timeZoneId);
            builder.BreakdownValue = breakdownValue;

            List<string> headerList = new List<string>();
            List<string> footerlist = new List<string>();

            GenericReport report = new GenericReport(_report, language, 0, true, timeZoneId);
            report.AddInformationToList(headerList, footerlist, 0);

            if (_report.CrossTable.usePageBreakdown)
            {
                // On breakdown sheets, an extra header line names the section, such as
                // "PageBreakDown: North_East (REGION=2)".
                headerList.Add(Manager.Translate("PageBreakDown") + ": " + _sheetName);
            }

            if (!_useMultiTable)
            {
                // Without table-per-crossing, one run's grids are merged by orientation, with no
                // table separators.
                List<ReportGrid> reportMatrix = GetReportGridCollection(_report, string.Empty, string.Empty, _useCaching);

                bool isVertical = _report.Layout.tableBannerOrientation == orientation.Vertical;
                ReportGrid tmpMatrix = GetMergedGrid(reportMatrix, isVertical, _useMultiTable);

                if (tmpMatrix != null)
                {
                    htmlReport = tmpMatrix;
                }
            }
            else
            {
                // With table-per-crossing, the sheet name is passed as the breakdown text, which
                // becomes part of each cache key, and paging is off.
                ReportGrid tmpMatrix = GenerateGridsByTables(_report, string.Empty, _sheetName, _useMultiTable, false, _useCaching);

                if (tmpMatrix != null)
                {
                    htmlReport = tmpMatrix;
                }
            }

            if (headerList.Count > 0)
            {
                // Inserts one row per header line plus a blank row below them. The header cells
                // are left-aligned and span the full width.
                htmlReport.InsertTopRows(headerList.Count + 1);

                for (int headerIndex = 0; headerIndex < headerList.Count; headerIndex++)
                {
                    ReportGrid.GridElement element = new ReportGrid.GridElement();
                    element.ContentType = ReportGrid.GridElement.DataType.Text;
                    element.Text = headerList[headerIndex];

                    element.Width = htmlReport.MatrixWidth;
                    element.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    element.ElementTypes.Add(ReportGrid.GridElement.ElementType.Header);

                    htmlReport.Matrix[0, headerIndex] = element;
                }
            }

            if (footerlist.Count > 0)
            {
                ReportGrid reportFooter = new ReportGrid();
                // The footer grid's first row is left blank as a spacer, so line N goes in row N +
                // 1.
                reportFooter.MatrixHeight = footerlist.Count + 1;
                reportFooter.MatrixWidth = htmlReport.MatrixWidth;

                for (int footerIndex = 0; footerIndex < footerlist.Count; footerIndex++)
                {
                    ReportGrid.GridElement element = new ReportGrid.GridElement();
                    element.ContentType = ReportGrid.GridElement.DataType.Text;
                    element.Text = footerlist[footerIndex];
                    element.Width = htmlReport.MatrixWidth;
                    element.Alignment = ReportGrid.GridElement.TextAlignment.Left;
                    element.ElementTypes.Add(ReportGrid.GridElement.ElementType.Footer);

                    reportFooter.Matrix[0, footerIndex + 1] = element;
                }

                htmlReport.MergeWith(reportFooter);
            }

            // The child builder receives this instance's dictionary itself, so the sheet includes
            // every chart collected while its grids were generated.
            builder.DataGraphics = this.dataGraphics;
            builder.GenerateExcel(ref _completeWorkbook, ref _sheetNamesAdded, htmlReport, _sheetName);
        }
        #endregion
    }
}
