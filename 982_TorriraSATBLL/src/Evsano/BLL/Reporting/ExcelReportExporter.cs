/*
 * Builds Aspose.Cells workbooks, each with one worksheet, for six reports: survey status, quick
 * results, offline activity, panel import outcome, panel validation and respondent summary. Each
 * public method fetches a DataSet (or pages of respondents) from the data layer, creates its
 * styles, writes a title in A1 and then lays out sections from top to bottom by calling the
 * private Export helpers in order. The helpers share a 1-based Excel row cursor passed by ref.
 * Each helper writes at the cursor and moves it past what it wrote, so the order of calls fixes
 * the layout. Grids are imported without field names, so row 0 of every DataTable must already
 * hold the column headings. Charts are either drawn as images by the injected chart provider or
 * built as native Excel charts over the cell ranges just written.
 */
using Evsano.API.Analyze;
using Evsano.API.Analyze.DTO;
using Evsano.Data;
using Evsano.Data.Analyze;
using Evsano.Data.Reports;
using Lorvelin.Model.ClientReportingDatabase;
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Evsano.API.Charting;
using Evsano.API.Responses;
using Evsano.API.DTO;
using Newtonsoft.Json;
using Evsano.API.Panel;
using Panel = Evsano.Data.Panel;
using ChartType = Evsano.Data.Reports.ChartType;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Evsano.BLL.Reporting
{
    /// <summary>
    /// The only state is the chart provider set in the constructor; every public method creates and
    /// returns its own new Workbook, so calls do not share sheets or styles.
    /// </summary>
    public class ExcelReportExporter
    {
        /// <summary>
        /// Renders chart images into a stream; only ExportGraphImage calls it, so reports that use
        /// native charts or no charts never reach it.
        /// </summary>
        private IChartProvider chartProvider;

        public ExcelReportExporter(IChartProvider chartProvider)
        {
            this.chartProvider = chartProvider;
        }

        /// <summary>
        /// Survey status report with six sections read from the DataSet tables Summary, DropOut,
        /// Emails, Sms, DailyTracking and Devices, in that order down the sheet. Only the summary
        /// and drop-out sections add pie chart images below their grids.
        /// </summary>
        public Workbook ExportSurveyResults(int userId, int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, FilterDTO filter)
        {
            // 1-based row cursor. Traced: the first blank-row increment makes it 2, the section
            // header lands in A4, and the first grid starts at row 6.
            int currentRow = 1;

            ReportDataService service = new ReportDataService();
            DataSet dsReport = service.ExportSurveyStatus(clientId, surveyId, language, timeZoneInfo, filter);

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "SurveyStatus";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            Style titleStyle = workbook.CreateStyle();
            titleStyle.Font.IsBold = true;
            titleStyle.Font.Size = 20;

            // The title is merged across A1:C1, and row index 0 (Excel row 1) is raised to 30 to
            // fit the 20pt font.
            sheet.Cells.Merge(0, 0, 1, 3);
            sheet.Cells["A1"].PutValue(Resources.Labels.SurveyStatus);
            sheet.Cells["A1"].SetStyle(titleStyle, false);
            sheet.Cells.SetRowHeight(0, 30);

            Style sectionStyle = workbook.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 16;

            Style gridHeaderStyle = workbook.CreateStyle();
            gridHeaderStyle.Font.IsBold = true;
            gridHeaderStyle.BackgroundColor = Color.Gray;
            gridHeaderStyle.Pattern = BackgroundType.None;

            // Each section adds one blank row here, on top of the two rows ExportSectionHeader
            // skips before and after its label.
            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.Summary, ref currentRow, language, sectionStyle);
            ExportSummarySection(sheet, dsReport.Tables["Summary"], ChartType.Pie, ref currentRow, language, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.DropOutsAnalysis, ref currentRow, language, sectionStyle);
            ExportDropOutSection(sheet, dsReport.Tables["DropOut"], ChartType.Pie, ref currentRow, language, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.EmailDistributionStatus, ref currentRow, language, sectionStyle);
            ExportStatisticsSection(sheet, dsReport.Tables["Emails"], ref currentRow, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.SmsDistributionStatus, ref currentRow, language, sectionStyle);
            ExportStatisticsSection(sheet, dsReport.Tables["Sms"], ref currentRow, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.DailyTracking, ref currentRow, language, sectionStyle);
            ExportDailyTrackingSection(sheet, dsReport.Tables["DailyTracking"], ref currentRow, language, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.Devices, ref currentRow, language, sectionStyle);
            ExportDeviceSection(sheet, dsReport.Tables["Devices"], ref currentRow, language, gridHeaderStyle);

            return workbook;
        }

        /// <summary>
        /// Quick results report: for each displayed question it writes a header, an NPS grid when
        /// relevant, a statistics grid, a details grid with a total row and a native chart. When a
        /// question has several counted variables, it then adds one details block per variable.
        /// </summary>
        public Workbook ExportQuickResults(int userId, int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, bool hasPIIAccess)
        {
            int currentRow = 1;

            // The user's default results configuration is fetched or created. Its JSON Settings
            // become ResultsOptions, which decide the data language, the hidden statistics and the
            // chart type for each variable.
            var config = DataContext.Current.Analyze.Configurations.GetOrCreateReportConfiguration(userId, surveyId, ReportConfigurationType.DefaultResults);
            ResultsOptions options = JsonConvert.DeserializeObject<ResultsOptions>(config.Settings);
            // ToArray runs the query once, so the PII filter and the loop below enumerate a fixed
            // list.
            IEnumerable<ReportQuestion> questions = DataContext.Current.Analyze.GetAllDisplayedReportQuestions(surveyId, config.Id).ToArray();

            if (!hasPIIAccess)
            {
                // Without PII access, any question whose name is among the survey's personal
                // variables is removed before the data is requested, so its tables are never built
                // or written.
                List<string> piiVariables = DataContext.Current.Questionnaire[surveyId].GetPersonalVariables();

                questions = questions.Where(x => !piiVariables.Contains(x.Name));
            }

            ReportDataService service = new ReportDataService();
            // Data and question text use options.Language, while the language argument is passed
            // only to the header helpers.
            DataSet ds = service.ExportQuickResults(clientId, surveyId, options.Language, config, options, timeZoneInfo, questions);

            string statsSectionLabel = Resources.Labels.ResultsAndStatistics;
            string detailsHeaderLabel = Resources.Labels.DetailedAnswers;
            string noDataLabel = Resources.InlineTexts.NoDataToDisplay;
            string totalLabel = Resources.Labels.Total.ToUpper();

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "QuickStatus";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 20;
            sheet.AutoFitColumns();

            Style titleStyle = workbook.CreateStyle();
            titleStyle.Font.IsBold = true;
            titleStyle.Font.Size = 20;

            sheet.Cells.Merge(0, 0, 1, 3);
            sheet.Cells["A1"].PutValue(Resources.Labels.QuickResults);
            sheet.Cells["A1"].SetStyle(titleStyle, false);
            sheet.Cells.SetRowHeight(0, 30);

            Style sectionStyle = workbook.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 12;

            Style questionStyle = workbook.CreateStyle();
            questionStyle.Font.IsBold = true;
            questionStyle.Font.Size = 16;

            Style gridHeaderStyle = workbook.CreateStyle();
            gridHeaderStyle.Font.IsBold = true;
            gridHeaderStyle.BackgroundColor = Color.Gray;

            //insert custom chart colors
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent1, ChartConstants.Colors[0]);
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent2, ChartConstants.Colors[1]);
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent3, ChartConstants.Colors[2]);
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent4, ChartConstants.Colors[3]);
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent5, ChartConstants.Colors[4]);
            workbook.SetThemeColor(Aspose.Cells.ThemeColorType.Accent6, ChartConstants.Colors[5]);

            DataTable statsData = null;
            DataTable detailsData = null;
            DataTable npsData = null;

            foreach (ReportQuestion question in questions)
            {
                // Variables of type OtherData are left out of both the count that gates the blocks
                // and the per-variable loop.
                var variables = question.Variables.Where(x => x.Type != (short)VariableType.OtherData);

                int variableCount = variables != null ? variables.Count() : 0;

                // A question whose variables are all OtherData produces nothing, not even its
                // header.
                if (variableCount > 0)
                {
                    // Summary stats
                    ExportQuestionHeader(sheet, question.Name, question.GetText(options.Language), ref currentRow, language, questionStyle);

                    // The NPS table key combines the question name and its first counted variable;
                    // for question "Q5" with variable "V1" the key is "Q5_V1_NPS".
                    if (question.Type == (short)QuestionType.NetPromoterScore)
                    {
                        npsData = ds.Tables[$"{question.Name}_{variables.FirstOrDefault().Name}_NPS"];
                        ExportSectionHeader(sheet, Resources.Labels.NetPromoterScore, ref currentRow, string.Empty, sectionStyle);
                        ExportSectionGrid(sheet, npsData, ref currentRow, gridHeaderStyle);
                    }

                    // When the stats table is missing, ds.Tables returns null, and
                    // ExportQuestionStats then writes nothing.
                    statsData = ds.Tables[$"{question.Name}_STATS"];

                    ExportQuestionStats(sheet, statsData, options, variableCount, statsSectionLabel, noDataLabel, ref currentRow, sectionStyle, gridHeaderStyle);

                    // Details data
                    detailsData = ds.Tables[$"{question.Name}_DETAILS"];

                    if (detailsData != null)
                    {
                        // Columns are removed from the DataSet's own table before the grid is
                        // written. ResponsesPercentage goes when the first variable's MaxMention
                        // is below 2, and CumulativePercentage goes for multiple choice, single
                        // choice, uploader and ranking questions.
                        if (detailsData.Columns.Contains("ResponsesPercentage") && question.Variables.First().MaxMention < 2)
                        {
                            detailsData.Columns.Remove("ResponsesPercentage");
                        }

                        if (detailsData.Columns.Contains("CumulativePercentage") &&
                            (question.Type == (short)QuestionType.MultipleChoice || question.Type == (short)QuestionType.SingleChoice || question.Type == (short)QuestionType.Uploader || question.Type == (short)QuestionType.Ranking))
                        {
                            detailsData.Columns.Remove("CumulativePercentage");
                        }
                    }

                    // Grid question types with more than one variable are charted as one
                    // horizontal bar chart with a series per answer column, and get no total row.
                    // This count uses question.Variables, so OtherData variables are included.
                    bool isMultipleDiscreteData = (question.Type == (short)QuestionType.MultipleChoiceGrid ||
                                                   question.Type == (short)QuestionType.MultipleChoiceGridComment ||
                                                   question.Type == (short)QuestionType.NumberGrid ||
                                                   question.Type == (short)QuestionType.NumberGridComment) && (question.Variables.Count() > 1);

                    // Set only when the question has exactly one variable, so that options can
                    // pick that variable's chart type. Otherwise 0 is passed.
                    int variableId = 0;

                    if ((question.Variables.Count() == 1))
                    {
                        variableId = question.Variables.First().Id;
                    }

                    ExportQuestionSection(sheet, detailsData, isMultipleDiscreteData, null, detailsHeaderLabel, totalLabel, ref currentRow, sectionStyle, gridHeaderStyle, options, variableId);
                }

                // Multi-variable questions also get one details block per counted variable, each
                // titled with the variable's name.
                if (variableCount > 1)
                {
                    // Ordered by column position, then row position. A variable with no column
                    // sorts as position 1, and one with no row as position 2.
                    foreach (ReportVariable variable in variables.OrderBy(x => x.Column != null ? x.Column.Position : 1).ThenBy(x => x.Row != null ? x.Row.Position : 2))
                    {
                        // Unlike the question-level table, this one is used without a null check,
                        // so the DataSet must contain a "{question}_{variable}_DETAILS" table for
                        // every counted variable.
                        detailsData = ds.Tables[$"{question.Name}_{variable.Name}_DETAILS"];

                        if (detailsData.Columns.Contains("ResponsesPercentage") && variable.MaxMention < 2)
                        {
                            detailsData.Columns.Remove("ResponsesPercentage");
                        }
                        
                        if (detailsData.Columns.Contains("CumulativePercentage") &&
                            (question.Type == (short)QuestionType.MultipleChoice || question.Type == (short)QuestionType.SingleChoice || question.Type == (short)QuestionType.Uploader || question.Type == (short)QuestionType.Ranking))
                        {
                            detailsData.Columns.Remove("CumulativePercentage");
                        }

                        // Per-variable tables are never treated as grid data. The variable's own
                        // id selects its chart type.
                        ExportQuestionSection(sheet, detailsData, false, variable.Name, detailsHeaderLabel, totalLabel, ref currentRow, sectionStyle, gridHeaderStyle, options, variable.Id);
                    }
                }
            }

            return workbook;
        }

        /// <summary>
        /// Offline activity report: a summary grid with no chart and no numeric conversion,
        /// followed by the offline daily tracking and user tracking grids.
        /// </summary>
        public Workbook ExportOfflineActivity(int userId, int clientId, int surveyId, string language, TimeZoneInfo timeZoneInfo, FilterDTO filter)
        {
            int currentRow = 1;

            ReportDataService service = new ReportDataService();
            DataSet dsReport = service.ExportOfflineActivity(clientId, surveyId, language, timeZoneInfo, new ReportFilter(filter));

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "OfflineActivity";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            Style titleStyle = workbook.CreateStyle();
            titleStyle.Font.IsBold = true;
            titleStyle.Font.Size = 20;

            sheet.Cells.Merge(0, 0, 1, 3);
            sheet.Cells["A1"].PutValue(Resources.Labels.SurveyStatus);
            sheet.Cells["A1"].SetStyle(titleStyle, false);
            sheet.Cells.SetRowHeight(0, 30);

            Style sectionStyle = workbook.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 16;

            Style gridHeaderStyle = workbook.CreateStyle();
            gridHeaderStyle.Font.IsBold = true;
            gridHeaderStyle.BackgroundColor = Color.Gray;
            gridHeaderStyle.Pattern = BackgroundType.None;

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.Summary, ref currentRow, language, sectionStyle);
            ExportSummarySection(sheet, dsReport.Tables["Summary"], ChartType.None, ref currentRow, language, gridHeaderStyle, false);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.DailyTracking, ref currentRow, language, sectionStyle);
            ExportCAPIDailyTrackingSection(sheet, dsReport.Tables["OfflineDailyTracking"], ref currentRow, gridHeaderStyle);

            currentRow++; // Keep empty row
            ExportSectionHeader(sheet, Resources.Titles.UserTracking, ref currentRow, language, sectionStyle);
            ExportCAPIUserTrackingSection(sheet, dsReport.Tables["OfflineUserTracking"], ref currentRow, gridHeaderStyle);

            return workbook;
        }

        /// <summary>
        /// Panel import outcome report: a summary grid and a statistics grid, or only the title
        /// when no import details are found for the id.
        /// </summary>
        public Workbook ExportPanelImportationOutcomeReport(int clientId, int importationId, string language, TimeZoneInfo timeZone)
        {
            int currentRow = 1;

            PanelistImportDTO importInformation = DataContext.Current.Panel.GetPanelistImportDetails(importationId);

            ReportDataService dataService = new ReportDataService();
            DataSet data = dataService.ExportPanelImportationReport(importInformation, language, timeZone);

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "ImportationReport";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            Style titleStyle = workbook.CreateStyle();
            titleStyle.Font.IsBold = true;
            titleStyle.Font.Size = 20;

            sheet.Cells["A1"].PutValue(Resources.Titles.ImportationReport);
            sheet.Cells["A1"].SetStyle(titleStyle, false);
            sheet.Cells.SetRowHeight(0, 35);
            // Column A is widened to 70 so the summary labels fit. Unlike the other reports, the
            // title is not merged here.
            sheet.Cells.SetColumnWidth(0, 70);

            Style sectionStyle = workbook.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 16;

            if (importInformation != null)
            {
                currentRow++; // Keep empty row
                ExportSectionHeader(sheet, Resources.Titles.Summary, ref currentRow, language, sectionStyle);
                // The summary is written without header styling and with values left as text. The
                // statistics grid below converts numeric strings.
                ExportSectionGrid(sheet, data.Tables["ImportationSummary"], ref currentRow, null, false);

                currentRow++; // Keep empty row
                ExportSectionHeader(sheet, Resources.Titles.Statistics, ref currentRow, language, sectionStyle);
                ExportSectionGrid(sheet, data.Tables["ImportationStatistics"], ref currentRow, null, true);
            }

            return workbook;
        }

        /// <summary>
        /// Panel validation report: a summary grid, then a titled grid for each of the four outcome
        /// tables that contains data rows.
        /// </summary>
        public Workbook ExportPanelValidationReport(int clientId, int importationId, PanelValidationDTO validationDTO, string language, bool canReadPII, TimeZoneInfo timeZone)
        {
            int currentRow = 1;

            ReportDataService dataService = new ReportDataService();
            DataSet data = dataService.ExportPanelValidationReport(DataContext.Current.Panel, importationId, validationDTO, language, canReadPII, timeZone);

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "ValidationReport";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            Style titleStyle = workbook.CreateStyle();
            titleStyle.Font.IsBold = true;
            titleStyle.Font.Size = 20;

            sheet.Cells.Merge(0, 0, 1, 3);
            sheet.Cells["A1"].PutValue(Resources.Labels.ValidateImport);
            sheet.Cells["A1"].SetStyle(titleStyle, false);
            sheet.Cells.SetRowHeight(0, 35);
            sheet.Cells.SetColumnWidth(0, 30);

            Style sectionStyle = workbook.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 16;

            Style gridHeaderStyle = workbook.CreateStyle();
            gridHeaderStyle.Font.IsBold = true;
            gridHeaderStyle.BackgroundColor = Color.Gray;
            gridHeaderStyle.Pattern = Aspose.Cells.BackgroundType.None;

            int rowCount = 0;

            // When the service returns no DataSet, the sheet holds only the title.
            if (data != null)
            {
                currentRow++; // Keep empty row
                ExportSectionHeader(sheet, Resources.Titles.Summary, ref currentRow, language, sectionStyle);
                // The default arguments apply here: no header styling, and numeric conversion on.
                ExportSectionGrid(sheet, data.Tables["ImportationSummary"], ref currentRow);

                // Row 0 is the heading row, so more than one row means there is data, and the
                // title shows the count without it. For example, 4 rows give "(3)". rowCount is
                // reassigned inside each condition.
                if ((rowCount = data.Tables["ImportationNoErrors"].Rows.Count) > 1)
                {
                    currentRow++; // Keep empty row
                    ExportSectionHeader(sheet, FormatHeaderTitle("ImportedWithoutError", language, rowCount - 1), ref currentRow, language, sectionStyle);
                    ExportSectionGrid(sheet, data.Tables["ImportationNoErrors"], ref currentRow, gridHeaderStyle);
                }

                if ((rowCount = data.Tables["ImportationWithErrors"].Rows.Count) > 1)
                {
                    currentRow++; // Keep empty row
                    ExportSectionHeader(sheet, FormatHeaderTitle("ImportedWithErrors", language, rowCount - 1), ref currentRow, language, sectionStyle);
                    ExportSectionGrid(sheet, data.Tables["ImportationWithErrors"], ref currentRow, gridHeaderStyle);
                }

                if ((rowCount = data.Tables["ImportationFileDuplicate"].Rows.Count) > 1)
                {
                    currentRow++; // Keep empty row
                    ExportSectionHeader(sheet, FormatHeaderTitle("FileDuplicates", language, rowCount - 1), ref currentRow, language, sectionStyle);
                    ExportSectionGrid(sheet, data.Tables["ImportationFileDuplicate"], ref currentRow, gridHeaderStyle);
                }

                if ((rowCount = data.Tables["ImportationPanelDuplicate"].Rows.Count) > 1)
                {
                    currentRow++; // Keep empty row
                    ExportSectionHeader(sheet, FormatHeaderTitle("PanelDuplicates", language, rowCount - 1), ref currentRow, language, sectionStyle);
                    ExportSectionGrid(sheet, data.Tables["ImportationPanelDuplicate"], ref currentRow, gridHeaderStyle);
                }
            }

            return workbook;
        }

        /// <summary>
        /// Fetches the text for the key from the Titles resources through ResourceManager, using
        /// the current UI culture, and appends the count in brackets. For example, "FileDuplicates"
        /// with 3 gives "&lt;text&gt; (3)". An unknown key returns null, which formats as an empty
        /// string.
        /// </summary>
        private string FormatHeaderTitle(string translatableHeader, string language, int count)
        {
            return string.Format("{0} ({1})", Resources.Titles.ResourceManager.GetString(translatableHeader), count);
        }

        #region Export Methods

        /// <summary>
        /// Moves the cursor down 2, writes the label in column A merged across A:E with row height
        /// 20, then moves down 2 more. For example, cursor 2 puts the label in A4 and leaves the
        /// cursor at 6. currentRow - 1 converts the 1-based cursor to the 0-based index that Merge
        /// and SetRowHeight expect.
        /// </summary>
        private void ExportSectionHeader(Worksheet sheet, string label, ref int currentRow, string language, Style sectionStyle)
        {
            currentRow += 2; // Skip a row after title

            string cell = string.Format("A{0}", currentRow);

            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);
            sheet.Cells[cell].PutValue(label);
            sheet.Cells[cell].SetStyle(sectionStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);

            currentRow += 2; // Keep empty row
        }

        /// <summary>
        /// Imports the whole table at the cursor with no field-name row, so the table's row 0
        /// supplies the headings. When a style is given, that row is styled as a header. The cursor
        /// then advances by the table's full row count.
        /// </summary>
        private void ExportSectionGrid(Worksheet sheet, DataTable data, ref int currentRow, Style gridHeaderStyle = null, bool convertStringToNumber = true)
        {
            // Set culture invariant to export values in right numbers format
            var previousCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                // Converting numeric strings depends on the thread culture. Switching to invariant
                // keeps text like "1.5" numeric even on a thread whose culture uses comma
                // decimals. The finally block restores the culture even if both imports throw.
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

                var opt = new ImportTableOptions
                {
                    IsFieldNameShown = false,
                    InsertRows = false,
                    ConvertNumericData = convertStringToNumber,
                };

                try
                {
                    // ImportData takes a 0-based row index, so currentRow - 1 puts the first table
                    // row on Excel row currentRow.
                    sheet.Cells.ImportData(data, currentRow - 1, 0, opt);
                }
                catch (FormatException)
                {
                    // Retry by setting ConvertNumericData = false
                    opt.ConvertNumericData = false;
                    // The second attempt turns conversion off for the whole table, so one
                    // unparsable value leaves every cell in that table as text.
                    sheet.Cells.ImportData(data, currentRow - 1, 0, opt);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previousCulture;
            }

            if (gridHeaderStyle != null)
            {
                // The style goes on the first imported row, which is the heading row taken from
                // DataTable row 0.
                sheet.Cells.Rows[currentRow - 1].ApplyStyle(gridHeaderStyle, new StyleFlag() { All = true });
            }

            // The count includes the heading row. For example, cursor 6 with a 4-row table fills
            // rows 6 to 9 and leaves the cursor at 10.
            currentRow += data.Rows.Count;
        }

        /// <summary>
        /// Renders the table through the chart provider into a memory stream and places the image
        /// at column A. currentRow is passed as a 0-based index, so the image starts one row below
        /// the cursor. For None, nothing is drawn and the cursor does not move.
        /// </summary>
        private void ExportGraphImage(Worksheet sheet, DataTable data, API.Charting.ChartType chartType, string label, ref int currentRow)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Record limit passed to the provider: 17 by default, 1 for semi-donut, 7 for
                // horizontal bar and 10 for bar. The size arguments 250 and 900 are fixed for
                // every chart.
                int recordCount = 17;

                switch (chartType)
                {
                    case API.Charting.ChartType.SemiDonut:
                        recordCount = 1; // to limit the legend to specific count
                        break;

                    case API.Charting.ChartType.HorizontalBar:
                        recordCount = 7; // to limit the legend to specific count
                        break;
                    case API.Charting.ChartType.Bar:
                        recordCount = 10;
                        break;
                }

                if (chartType != API.Charting.ChartType.None)
                {
                    chartProvider.OutputChartToMemoryStream(data, label, recordCount, 250, 900, ms);

                    // Pictures.Add reads the stream here, before the using block disposes it.
                    sheet.Pictures.Add(currentRow, 0, ms);

                    // A fixed 13 rows are reserved below the image whatever its rendered height.
                    currentRow += 13;
                }
            }
        }

        /// <summary>
        /// Builds a native chart over ranges already written on the sheet. It maps the provider
        /// type to an Aspose type (Bar to Column, HorizontalBar to Bar, SemiDonut to Line, Donut to
        /// Doughnut, anything else to Pie). The chart is anchored from 0-based row currentRow to
        /// currentRow + 13, across column indexes 0 to 6.
        /// </summary>
        private void ExportChart(Worksheet sheet, API.Charting.ChartType chartType, string categoryData, IEnumerable<ExcelSeries> excelSeriesCollection, ref int currentRow)
        {
            Aspose.Cells.Charts.ChartType asposeChartType;

            switch (chartType)
            {
                case API.Charting.ChartType.Bar:
                    asposeChartType = Aspose.Cells.Charts.ChartType.Column;
                    break;

                case API.Charting.ChartType.HorizontalBar:
                    asposeChartType = Aspose.Cells.Charts.ChartType.Bar;
                    break;

                case API.Charting.ChartType.SemiDonut:
                    asposeChartType = Aspose.Cells.Charts.ChartType.Line;
                    break;
                case API.Charting.ChartType.Donut:
                    asposeChartType = Aspose.Cells.Charts.ChartType.Doughnut;
                    break;
                case API.Charting.ChartType.Pie:
                default:
                    asposeChartType = Aspose.Cells.Charts.ChartType.Pie;
                    break;
            }

            int chartIndex = sheet.Charts.Add(asposeChartType, currentRow, 0, currentRow + 13, 6);
            Chart chart = sheet.Charts[chartIndex];

            int seriesIndex = 0;

            // Each ExcelSeries becomes one series over its range formula. An empty collection
            // leaves a chart with no series.
            foreach (ExcelSeries excelSeries in excelSeriesCollection)
            {
                int addSeriesIndex = chart.NSeries.Add(excelSeries.Area, excelSeries.IsVertical);
                Series series = chart.NSeries[addSeriesIndex];
                // Counts the series added, so the legend rule below can tell single-series charts
                // from multi-series ones.
                seriesIndex++;

                if (excelSeries.Name != null)
                {
                    series.Name = excelSeries.Name;
                }

                // Varied colours give each point its own colour; the quick results report sets the
                // workbook's theme accents from ChartConstants.Colors before any chart is built.
                series.IsColorVaried = true;
                series.Border.FormattingType = ChartLineFormattingType.None;

                // Pie and donut charts get white percentage labels centred in the slices, with the
                // first slice at 90 degrees and a 50% hole for donuts. All other types get black
                // value labels placed outside the end of each bar or point.
                if (chartType == API.Charting.ChartType.Pie || chartType == API.Charting.ChartType.Donut)
                {
                    series.DataLabels.Font.Color = Color.White;
                    series.DataLabels.Position = LabelPositionType.Center;
                    series.DataLabels.ShowPercentage = true;
                    series.FirstSliceAngle = 90;

                    if (chartType == API.Charting.ChartType.Donut)
                    {
                        series.DoughnutHoleSize = 50;
                    }
                }
                else
                {
                    series.DataLabels.Font.Color = Color.Black;
                    series.DataLabels.Position = LabelPositionType.OutsideEnd;
                    series.DataLabels.ShowValue = true;
                }
            }

            chart.NSeries.CategoryData = categoryData;

            // A legend is shown when there are several series, or for pie and donut charts, where
            // slices have no axis to carry category names. Single-series bar or line charts leave
            // it out.
            if ((seriesIndex > 1) || chartType == API.Charting.ChartType.Pie || chartType == API.Charting.ChartType.Donut)
            {
                chart.ShowLegend = true;
                chart.Legend.Position = LegendPositionType.NotDocked;
            }
            else
            {
                chart.ShowLegend = false;
            }

            // The chart and plot areas are transparent and borderless, and both axes are drawn in
            // black without tick marks.
            chart.ChartArea.Area.FillFormat.Type = FillType.None;
            chart.ChartArea.Border.FormattingType = ChartLineFormattingType.None;
            chart.PlotArea.Area.FillFormat.Type = FillType.None;
            chart.PlotArea.Border.FormattingType = ChartLineFormattingType.None;

            chart.CategoryAxis.AxisLine.Color = Color.Black;
            chart.CategoryAxis.MajorTickMark = TickMarkType.None;

            chart.ValueAxis.AxisLine.Color = Color.Black;
            chart.ValueAxis.MajorGridLines.Color = Color.Black;
            chart.ValueAxis.MajorTickMark = TickMarkType.None;

            // The cursor moves by the same 13 rows the chart anchor spans, so the next block
            // starts below it.
            currentRow += 13; // Add row count of the chart
        }

        /// <summary>
        /// Writes the question name in A:E three rows below the cursor, then the question text on
        /// the next row merged across A:J. The style object passed in is modified: its font colour
        /// is reset on every call, but text wrapping stays on once it has been set.
        /// </summary>
        private void ExportQuestionHeader(Worksheet sheet, string name, string text, ref int currentRow, string language, Style questionHeaderStyle)
        {
            currentRow += 3; // Skip a row after question name

            string cell = string.Format("A{0}", currentRow);

            questionHeaderStyle.Font.Color = ColorTranslator.FromHtml("#083C9A");

            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);
            sheet.Cells[cell].PutValue(name);
            sheet.Cells[cell].SetStyle(questionHeaderStyle, true);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);

            if (text != null)
            {
                // The pre-increment puts the text on the row right after the name. The cursor
                // stays on the text row, so the next section header's +2 leaves one blank row.
                cell = string.Format("A{0}", ++currentRow);

                questionHeaderStyle.Font.Color = ColorTranslator.FromHtml("#3971D8");
                questionHeaderStyle.IsTextWrapped = true;

                sheet.Cells.Merge(currentRow - 1, 0, 1, 10);
                sheet.Cells[cell].PutValue(text);
                sheet.Cells[cell].SetStyle(questionHeaderStyle, true);

                // Height is 20 per line of text, with lines counted as newlines + 1, capped at
                // 409, Excel's maximum row height. For example, two newlines give 3 lines and a
                // height of 60.
                int rowsOfText = text.Count(s => s == '\n') + 1;
                sheet.Cells.SetRowHeight(currentRow - 1, Math.Min(20 * rowsOfText, 409));
            }
        }

        /// <summary>
        /// Drops the Variable column for single-variable questions and each statistic column hidden
        /// in the options, then writes a heading and the grid. A null or empty table writes
        /// nothing. When a hide option is set, its column must exist, because
        /// DataColumnCollection.Remove throws for unknown names.
        /// </summary>
        private void ExportQuestionStats(Worksheet sheet, DataTable data, ResultsOptions options, int variableCount, string statsHeaderLabel, string noDataLabel, ref int currentRow, Style sectionStyle, Style gridHeaderStyle)
        {
            if (data != null && data.Rows.Count > 0)
            {
                if (variableCount == 1)
                {
                    data.Columns.Remove("Variable");
                }

                if (options.HideMean)
                {
                    data.Columns.Remove("Mean");
                }

                if (options.HideVariance)
                {
                    data.Columns.Remove("Variance");
                }

                if (options.HideStandardDeviation)
                {
                    data.Columns.Remove("StdDev");
                }

                if (options.HideMinValue)
                {
                    data.Columns.Remove("MinValue");
                }

                if (options.HideMaxValue)
                {
                    data.Columns.Remove("MaxValue");
                }

                ExportSectionHeader(sheet, statsHeaderLabel, ref currentRow, string.Empty, sectionStyle);

                ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);

                // The count includes the heading row, so 1 means there are no data rows. The
                // message goes in the row below the grid, merged across A:F and centred, without
                // advancing the cursor.
                if (data.Rows.Count == 1)
                {
                    string cell = $"A{currentRow}";
                    sheet.Cells.Merge(currentRow - 1, 0, 1, 6);
                    sheet.Cells[cell].PutValue(noDataLabel);

                    // Reads the cell's existing style and changes only the alignment, so other
                    // formatting is kept.
                    Style style = sheet.Cells[cell].GetStyle();
                    style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[cell].SetStyle(style);
                }
            }
        }

        /// <summary>
        /// Writes a details grid, a total row for non-grid data, and a native chart over the cells
        /// just written. dataStartRow is the 1-based heading row and dataEndRow the last data row.
        /// For example, a start of 10 with 5 rows gives an end of 14 and a cursor of 15.
        /// </summary>
        private void ExportQuestionSection(Worksheet sheet, DataTable data, bool isMultipleDiscreteData, string variableName, string detailsHeaderLabel, string totalLabel, ref int currentRow, Style sectionStyle, Style gridHeaderStyle, ResultsOptions options, int variableId)
        {
            int dataStartRow = 0;
            int dataEndRow = 0;

            if (data != null && data.Rows.Count > 0)
            {
                // Question-level blocks pass a null variableName, so they fall back to the generic
                // details label.
                ExportSectionHeader(sheet, variableName ?? detailsHeaderLabel, ref currentRow, string.Empty, sectionStyle);

                dataStartRow = currentRow;

                ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);

                dataEndRow = currentRow - 1;

                if (!isMultipleDiscreteData)
                {
                    string columnName = "Frequency";
                    string cellNameProperty = "A";
                    string cellNameValue = "B";

                    if (data.Columns.Contains("Responses"))
                    {
                        columnName = "Responses";
                        cellNameProperty = "C";
                        cellNameValue = "D";
                    }

                    if (data.Columns.Contains(columnName))
                    {
                        // The sum skips the heading row and parses each stored string with
                        // Convert.ToInt32, so every value in the column must be integer text. The
                        // label and sum go on the cursor row, in A/B or in C/D when a Responses
                        // column is present.
                        var frequency = data.AsEnumerable().Skip(1).Sum(x => Convert.ToInt32(x.Field<string>(columnName)));

                        sheet.Cells[cellNameProperty + currentRow].PutValue(totalLabel);
                        sheet.Cells[cellNameValue + currentRow].PutValue(frequency.ToString());

                        currentRow++;
                    }
                }

                if (options.ChartType != API.Charting.ChartType.None)
                {
                    if (isMultipleDiscreteData)
                    {
                        // Grid categories start two rows below the heading: start 10 and end 14
                        // give A12:A14. Series are built only when the table has more than two
                        // rows.
                        string categoryData = $"{sheet.Name}!$A${dataStartRow + 2}:$A${dataEndRow}";

                        IEnumerable<ExcelSeries> series = data.Rows.Count > 2 ? ExportMultipleDiscreteChartSeries() : Enumerable.Empty<ExcelSeries>();

                        ExportChart(sheet, API.Charting.ChartType.HorizontalBar, categoryData, series, ref currentRow);
                    }
                    else if (data.Columns.Contains("Frequency") && data.Columns.Contains("Answer"))
                    {
                        // Looks up the chart type chosen for this variable. Question-level blocks
                        // of multi-variable questions pass id 0.
                        API.Charting.ChartType chartType = options.GetVariableChartType(variableId);

                        if (chartType != API.Charting.ChartType.None)
                        {
                            // A single series takes categories from column A and values from
                            // column B, from the row after the heading to the last data row. Start
                            // 10 and end 14 give A11:A14 and B11:B14, so the total row at 15 is
                            // outside the ranges. A header-only table still gets a chart, with no
                            // series.
                            string categoryData = $"{sheet.Name}!$A${dataStartRow + 1}:$A${dataEndRow}";

                            IEnumerable<ExcelSeries> series = data.Rows.Count <= 1 ? Enumerable.Empty<ExcelSeries>() :
                                new ExcelSeries[] { new ExcelSeries($"{sheet.Name}!$B${dataStartRow + 1}:$B${dataEndRow}") };

                            ExportChart(sheet, chartType, categoryData, series, ref currentRow);
                        }
                    }
                }
            }

            // Multiple Discrete Charts
            IEnumerable<ExcelSeries> ExportMultipleDiscreteChartSeries()
            {
                // This local iterator is lazy, so it runs only when ExportChart enumerates it,
                // after dataStartRow and dataEndRow have been set. It takes every other column
                // from index 1 (B, D, F, ...): 5 columns give B and D. Each series is named by a
                // formula pointing to that column's heading cell.
                for (int i = 1; i < data.Columns.Count; i += 2)
                {
                    string cell = CellsHelper.ColumnIndexToName(i);

                    yield return new ExcelSeries($"{sheet.Name}!${cell}${dataStartRow + 2}:${cell}${dataEndRow}")
                    {
                        Name = $"={sheet.Name}!${cell}${dataStartRow}"
                    };
                }
            }
        }

        /// <summary>
        /// Writes the summary grid. Unless chartType is None, it also draws a pie image built from
        /// five status columns, taking the labels from row 0 and the values from row 1. The table
        /// must therefore have at least two rows and the columns Completed, DropOut, Interrupted,
        /// ScreenedOut and QuotaMet.
        /// </summary>
        private void ExportSummarySection(Worksheet sheet, DataTable summary, ChartType chartType, ref int currentRow, string language, Style gridHeaderStyle, bool convertStringToNumber = true)
        {
            ExportSectionGrid(sheet, summary, ref currentRow, gridHeaderStyle, convertStringToNumber);

            if (chartType != ChartType.None)
            {
                // Both columns are added without a type, so they hold strings. Each status becomes
                // one slice: its value from row 1 and its label from row 0.
                DataTable graphData = new DataTable();
                graphData.Columns.Add("Value");
                graphData.Columns.Add("Label");

                graphData.Rows.Add(summary.Rows[1]["Completed"], summary.Rows[0]["Completed"]);
                graphData.Rows.Add(summary.Rows[1]["DropOut"], summary.Rows[0]["DropOut"]);
                graphData.Rows.Add(summary.Rows[1]["Interrupted"], summary.Rows[0]["Interrupted"]);
                graphData.Rows.Add(summary.Rows[1]["ScreenedOut"], summary.Rows[0]["ScreenedOut"]);
                graphData.Rows.Add(summary.Rows[1]["QuotaMet"], summary.Rows[0]["QuotaMet"]);

                ExportGraphImage(sheet, graphData, API.Charting.ChartType.Pie, "Label", ref currentRow);
            }
        }

        private void ExportDropOutSection(Worksheet sheet, DataTable data, ChartType chartType, ref int currentRow, string language, Style gridHeaderStyle)
        {
            ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);

            // The total row is written only when there is at least one data row after the heading.
            // It sums the Frequency values and writes them in A/B at the cursor.
            if (data.AsEnumerable().Skip(1).FirstOrDefault() != null)
            {
                string cell = string.Concat("A", currentRow);
                sheet.Cells[cell].PutValue(Resources.Labels.Total.ToUpper());

                cell = string.Concat("B", currentRow);
                int frequency = data.AsEnumerable().Skip(1).Sum(x => Convert.ToInt32(x.Field<string>("Frequency")));
                sheet.Cells[cell].PutValue(frequency.ToString());

                currentRow++;
            }

            if (chartType != ChartType.None)
            {
                DataTable graphData = new DataTable();
                graphData.Columns.Add("Value");
                graphData.Columns.Add("Label");

                // Each data row becomes a slice labelled by Name and sized by Frequency. The rows
                // are then sorted on Value descending before rendering.
                foreach (DataRow row in data.AsEnumerable().Skip(1))
                {
                    graphData.Rows.Add(row["Frequency"], row["Name"]);
                }

                graphData = new DataView(graphData) { Sort = "Value desc" }.ToTable();

                ExportGraphImage(sheet, graphData, API.Charting.ChartType.Pie, "Label", ref currentRow);
            }
        }

        /// <summary>
        /// A plain grid with a styled heading, without any total row or chart.
        /// </summary>
        private void ExportStatisticsSection(Worksheet sheet, DataTable data, ref int currentRow, Style gridHeaderStyle)
        {
            ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);
        }

        /// <summary>
        /// Row index 1, the first data row, carries the overall totals in TotalCompleted and
        /// TotalSurveySessions. They are read first, then their columns are removed so they do not
        /// appear in the grid, and a TOTAL row is written in A, B, D and E. A header-only table
        /// writes nothing at all, not even its grid.
        /// </summary>
        private void ExportDailyTrackingSection(Worksheet sheet, DataTable data, ref int currentRow, string language, Style gridHeaderStyle)
        {
            DataRow totalValuesRow = data.AsEnumerable().Skip(1).FirstOrDefault();

            if (totalValuesRow != null)
            {
                // float.Parse uses the thread's current culture here, because the switch to
                // invariant culture happens only inside ExportSectionGrid.
                var overallCompletedStarted = float.Parse(totalValuesRow["TotalCompleted"] as string);
                var overallStarted = float.Parse(totalValuesRow["TotalSurveySessions"] as string);

                data.Columns.Remove("TotalCompleted");
                data.Columns.Remove("TotalSurveySessions");

                ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);

                string cell = string.Concat("A", currentRow);
                sheet.Cells[cell].PutValue(Resources.Labels.Total.ToUpper());

                cell = string.Concat("B", currentRow);
                sheet.Cells[cell].PutValue(overallCompletedStarted.ToString());

                cell = string.Concat("D", currentRow);
                sheet.Cells[cell].PutValue(overallStarted.ToString());

                cell = string.Concat("E", currentRow);
                // The rate from ComputeRate is multiplied by 100 and rounded to two decimals. For
                // example, 0.7512 becomes 75.12.
                var completionRate = Math.Round(DisplayComputationUtilities.ComputeRate(overallCompletedStarted, overallStarted) * 100, 2);
                sheet.Cells[cell].PutValue(completionRate.ToString());

                currentRow++;
            }
        }

        /// <summary>
        /// A plain grid with a styled heading, without any total row or chart.
        /// </summary>
        private void ExportDeviceSection(Worksheet sheet, DataTable data, ref int currentRow, string language, Style gridHeaderStyle)
        {
            ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle);
        }

        #endregion Export Methods

        /// <summary>
        /// Converts a 1-based column number to Excel letters in base 26 with no zero digit. For
        /// example, 28 gives 'B' then 'A', so "AB"; 26 gives "Z"; 0 or a negative number gives an
        /// empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;
            int modulo;

            while (dividend > 0)
            {
                // Subtracting 1 first maps 1 to 26 onto 0 to 25, so 65 + modulo ranges over 'A' to
                // 'Z'. The next line removes this digit before dividing.
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (int)((dividend - modulo) / 26);
            }

            return columnName;
        }

        /// <summary>
        /// Respondent summary: the title is in A1 merged across A:E, and the creation time is in
        /// A2, converted from UTC to the given zone. Headings go on row 4 and respondents start on
        /// row 5. If paramsDTO is given, that object is the one ExportRespondents changes;
        /// otherwise a new one is used.
        /// </summary>
        public Workbook ExportRespondentsSummary(int surveyId, TimeZoneInfo timeZoneInfo, DataTableParamsDTO paramsDTO, RespondentFilterDTO filter, string[] columns, string[] variables)
        {
            string surveyName = DataContext.Current.Survey.GetSurveyName(surveyId);
            DataTableParamsDTO parameters = paramsDTO ?? new DataTableParamsDTO();

            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            sheet.Name = "Respondents";
            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 15;
            sheet.AutoFitColumns();

            Style style = workbook.CreateStyle(); 
            style.Font.IsBold = true;
            style.Font.Size = 12;

            Style headerStyle = workbook.CreateStyle();
            headerStyle.Font.IsBold = true;

            sheet.Cells.Merge(0, 0, 1, 5);
            sheet.Cells["A1"].PutValue(string.Format(Resources.InlineTexts.RespondentSummaryFor, surveyName));
            sheet.Cells["A1"].SetStyle(style, false);

            sheet.Cells.Merge(1, 0, 1, 5);
            sheet.Cells["A2"].PutValue(string.Format(Resources.InlineTexts.CreatedOn, TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo)));
            sheet.Cells["A2"].SetStyle(style, false);

            ExportSummaryHeader(sheet, headerStyle, columns, variables);

            ExportRespondents(sheet, surveyId, timeZoneInfo, parameters, filter, columns, variables);

            return workbook;
        }

        /// <summary>
        /// Writes the headings on row 4. Each column starting with "Variable" takes the next label
        /// from variables in order, so variables needs at least that many entries. Pin, Disposition
        /// and IsAnonymized have fixed labels; any other name is looked up in the Labels resources.
        /// </summary>
        private void ExportSummaryHeader(Worksheet sheet, Style style, string[] columns, string[] variables)
        {
            int index = 0;

            for (int i = 0; i < columns.Count(); i++)
            {
                string labelResource = string.Empty;

                if (columns[i].StartsWith("Variable"))
                {
                    labelResource = variables[index];
                    index++;
                }
                else
                {
                    switch (columns[i])
                    {
                        case "Pin":
                            labelResource = Resources.Labels.PIN;
                            break;
                        case "Disposition":
                            labelResource = Resources.Labels.Result;
                            break;
                        case "IsAnonymized":
                            labelResource = Resources.Labels.Anonymized;
                            break;
                        default:
                            labelResource = Resources.Labels.ResourceManager.GetString(columns[i]);
                            break;
                    }
                }

                string cellName = GetExcelColumnName(i + 1) + "4";

                sheet.Cells[cellName].PutValue(labelResource);

                sheet.Cells[cellName].SetStyle(style, false);
            }
        }

        /// <summary>
        /// Pages through the survey's respondents 10000 at a time, writing one row per respondent
        /// from row 5 on. Before the first request it sets the paging fields and the time zone on
        /// parameters.
        /// </summary>
        private void ExportRespondents(Worksheet sheet, int surveyId, TimeZoneInfo timeZone, DataTableParamsDTO parameters, RespondentFilterDTO filter, string[] columns, string[] variables)
        {
            int acceptablePageLength = 10000;
            parameters.PageStart = 1;
            parameters.PageLength = acceptablePageLength;
            parameters.UserTimeZone = timeZone;

            int recordCount = 0;
            int currentRow = 5;

            // Get the properties of RespondentDTO in advance
            PropertyInfo[] propertyInfos = columns.Select(c => typeof(RespondentDTO).GetProperty(c)).ToArray();

            do
            {
                // The variable names are passed as one comma-separated string, and the same filter
                // is applied on every page.
                IEnumerable<RespondentDTO> respondentDTOs = DataContext.Current.Respondent[surveyId].ExtractRespondentsSummary(parameters, filter, string.Join(",", variables));

                foreach (RespondentDTO dto in respondentDTOs)
                {
                    for (int i = 0; i < columns.Count(); i++)
                    {
                        object value = propertyInfos[i].GetValue(dto);
                        string stringValue = string.Empty;

                        // A non-null DateTime? is treated as UTC and converted to the user's zone.
                        // A null one falls through to Convert.ToString, which gives an empty
                        // string. A bool becomes the Yes or No label, and anything else becomes
                        // its string form.
                        if (propertyInfos[i].PropertyType == typeof(DateTime?) && value != null)
                        {
                            stringValue = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(value), timeZone).ToString();
                        }
                        else if (propertyInfos[i].PropertyType == typeof(bool))
                        {
                            stringValue = Convert.ToBoolean(value) ? Resources.Labels.Yes : Resources.Labels.No;
                        }
                        else
                        {
                            stringValue = Convert.ToString(value);
                        }

                        // The cell address comes from the 1-based column number; i = 0 gives
                        // column A.
                        string cellName = $"{GetExcelColumnName(i + 1)}{currentRow}";

                        sheet.Cells[cellName].PutValue(stringValue);
                    }

                    currentRow++;
                }

                // Paging continues while a full page of 10000 comes back. PageStart grows by
                // PageLength + 1 on each pass, so the requests start at 1, then 10002, then 20003.
                recordCount = respondentDTOs.Count();
                parameters.PageStart += acceptablePageLength + 1;
            } while (recordCount >= acceptablePageLength);
        }

        /// <summary>
        /// Offline tracking grids are imported with conversion off, so their values stay as text.
        /// </summary>
        private void ExportCAPIDailyTrackingSection(Worksheet sheet, DataTable data, ref int currentRow, Style gridHeaderStyle)
        {
            ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle, false);
        }

        private void ExportCAPIUserTrackingSection(Worksheet sheet, DataTable data, ref int currentRow, Style gridHeaderStyle)
        {
            ExportSectionGrid(sheet, data, ref currentRow, gridHeaderStyle, false);
        }
    }
}
