/*
 * Adds one Aspose.Cells worksheet to a workbook that reports a survey question's sentiment trend:
 * a title, survey and question details, a table of monthly positive, neutral and negative
 * percentages, and a chart picture below the table. The public method runs the private writers in
 * a fixed order and passes a single currentRow through them by ref. Each writer first moves that
 * cursor past the previous block, so the order of calls decides the layout. currentRow is a
 * 1-based Excel row number used in "A"+row addresses, while Merge, SetRowHeight and Rows[] take
 * 0-based indexes, which is why those calls pass currentRow - 1.
 */
using System;
using System.Linq;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.Data;
using Aspose.Cells;
using System.Drawing;
using System.IO;
using Evsano.API.DTO.Dashboard;
using System.Web;

namespace System.Web.Mvc.Html
{
    public class SentimentAnalysisExportHelper
    {
        /// <summary>
        /// Pixels of image height per worksheet row: the picture's height divided by this,
        /// truncated, is how many rows the cursor skips past it.
        /// </summary>
        private const int ImageHeightRowsRatio = 17;
        private const double DefaultSheetRowHeight = 15;
        private const double DefaultSheetColWidth = 20;
        /// <summary>
        /// Column count for merges that hold free text (survey name, question description), which
        /// can be wider than the shorter merged headers.
        /// </summary>
        private const int ReportDefaultColSpan = 10;
        /// <summary>
        /// Upper limit in points for the description row height; 409 is the largest row height
        /// Excel accepts.
        /// </summary>
        private const int ReportDefaultRowHeight = 409;

        public void AddSentimentTrendWorkSheet(Workbook workbook, int surveyId, string surveyName, int variableId, string questionName, string questionDesc, MemoryStream imgStream, FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo)
        {
            // Starts at 1, but the report header writes to A1 directly and only moves the cursor,
            // so the first survey line lands on row 4.
            var currentRow = 1;
            var currentSheet = workbook.Worksheets.Add(global::Resources.Labels.SentimentTrend);
            currentSheet.Cells.StandardHeight = DefaultSheetRowHeight;
            currentSheet.Cells.StandardWidth = DefaultSheetColWidth;

            AddReportHeader(workbook, currentSheet, ref currentRow);
            // Each call to GetHeaderStyle creates a new Style, so the font colour set inside the
            // survey block is not carried into the question block.
            AddSurveyInfoToReport(surveyId, surveyName, currentSheet, GetHeaderStyle(workbook), ref currentRow);
            AddQuestionInfo(questionName, questionDesc, currentSheet, GetHeaderStyle(workbook), ref currentRow);
            AddSentimentTrendWidgetInfo(surveyId, variableId, workbook, currentSheet, imgStream, filterAnalytics, timeZoneInfo, ref currentRow);

            currentSheet.AutoFitColumns();
        }

        /// <summary>
        /// Always writes to A1 (row index 0) whatever currentRow holds, merges it across eight
        /// columns, and then moves the cursor two rows down.
        /// </summary>
        private void AddReportHeader(Workbook wb, Worksheet sheet, ref int currentRow)
        {
            var font = wb.CreateStyle();
            font.Font.IsBold = true;
            font.Font.Size = 20;
            sheet.Cells.Merge(0, 0, 1, 8);
            sheet.Cells["A1"].PutValue(global::Resources.Labels.TextAnalysisDashboardResults);
            sheet.Cells["A1"].SetStyle(font, false);
            sheet.Cells.SetRowHeight(0, 30);

            currentRow += 2;
        }

        private void AddSurveyInfoToReport(int surveyId, string surveyName, Worksheet sheet, Style headerStyle, ref int currentRow)
        {
            // Coming from 3 after the header, the survey id goes on row 4 merged over five
            // columns, and the survey name on row 5 merged over ten.
            currentRow++;

            var alphabetToMerge = "A" + currentRow;
            headerStyle.Font.Color = ColorTranslator.FromHtml("#059786");
            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);
            sheet.Cells[alphabetToMerge].PutValue(string.Format("{0}: {1}", global::Resources.Labels.SurveyId, surveyId));
            sheet.Cells[alphabetToMerge].SetStyle(headerStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);

            alphabetToMerge = "A" + ++currentRow;
            sheet.Cells.Merge(currentRow - 1, 0, 1, ReportDefaultColSpan);
            sheet.Cells[alphabetToMerge].PutValue($"{(global::Resources.Labels.SurveyNameGrid)}: {surveyName}");
            sheet.Cells[alphabetToMerge].SetStyle(headerStyle, true);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
        }

        private void AddQuestionInfo(string questionName, string questionDesc, Worksheet sheet, Style headerStyle, ref int currentRow)
        {
            // Leaves one blank row after the survey name; in the usual flow the question name
            // lands on row 7.
            currentRow += 2;
            string alphabetToMerge;

            alphabetToMerge = "A" + currentRow;
            headerStyle.Font.Color = ColorTranslator.FromHtml("#083C9A");
            sheet.Cells.Merge(currentRow - 1, 0, 1, 8);
            sheet.Cells[alphabetToMerge].PutValue(questionName);
            sheet.Cells[alphabetToMerge].SetStyle(headerStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);

            // The description row is added, and the cursor advanced, only when there is text to
            // show.
            if (!String.IsNullOrEmpty(questionDesc))
            {
                alphabetToMerge = "A" + ++currentRow;
                headerStyle.Font.Color = ColorTranslator.FromHtml("#3971D8");
                headerStyle.IsTextWrapped = true;
                sheet.Cells.Merge(currentRow - 1, 0, 1, ReportDefaultColSpan);
                sheet.Cells[alphabetToMerge].PutValue(questionDesc);
                sheet.Cells[alphabetToMerge].SetStyle(headerStyle, true);
                // Row height is 20 points per line: a description with 3 newlines is 4 lines and
                // gets 80, while 25 lines would give 500 and is capped at 409.
                var newLinesCount = questionDesc.Count(s => s == '\n') + 1;
                sheet.Cells.SetRowHeight(currentRow - 1, Math.Min(newLinesCount * 20, ReportDefaultRowHeight));
            }
        }

        private void AddSentimentTrendWidgetInfo(int surveyId, int variableId, Workbook wb, Aspose.Cells.Worksheet sheet, MemoryStream imgStream, FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo, ref int currentRow)
        {
            // Asks the data layer for the trend items in line-chart form, applying the caller's
            // filters and time zone.
            var sentimentTrend = DataContext.Current.AdvancedAnalytics.GetSentimentTrendData(surveyId, variableId, filterAnalytics, timeZoneInfo, (int)Evsano.API.Charting.ChartType.Line);

            // Moves two rows, writes the section title, then moves two more, so the column
            // headings sit four rows below the last info line.
            ExportSectionHeader(sheet,global::Resources.Labels.SentimentTrend, ref currentRow, GetSectionStyle(wb));

            sheet.Cells["A" + currentRow].PutValue(global::Resources.Labels.Year);
            sheet.Cells["B" + currentRow].PutValue(global::Resources.Labels.Month);
            sheet.Cells["C" + currentRow].PutValue(global::Resources.Labels.Positive + " (%)");
            sheet.Cells["D" + currentRow].PutValue(global::Resources.Labels.Neutral + " (%)");
            sheet.Cells["E" + currentRow].PutValue(global::Resources.Labels.Negative + " (%)");
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);
            currentRow += 1;

            // Data rows are placed by offset from the first data row; with an empty list nothing
            // is written and the cursor stays on that row.
            var initRow = currentRow;
            for (var i = 0; i < sentimentTrend.SentimentTrendItemList.Count; i++)
            {
                currentRow = initRow + i;
                var d = sentimentTrend.SentimentTrendItemList[i];
                var dateItem = Convert.ToDateTime(d.Date);
                sheet.Cells[$"A{currentRow}"].PutValue(dateItem.Year);
                sheet.Cells[$"B{currentRow}"].PutValue(dateItem.Month);
                // Percentages arrive as strings and are parsed with the invariant culture, so
                // "12.5" becomes a numeric cell whatever the server culture; a null or empty
                // string puts an empty string in the cell.
                sheet.Cells[$"C{currentRow}"].PutValue(!String.IsNullOrEmpty(d.PositivePercentage) ? (object)double.Parse(d.PositivePercentage, System.Globalization.CultureInfo.InvariantCulture) : String.Empty);
                sheet.Cells[$"D{currentRow}"].PutValue(!String.IsNullOrEmpty(d.NeutralPercentage) ? (object)double.Parse(d.NeutralPercentage, System.Globalization.CultureInfo.InvariantCulture) : String.Empty);
                sheet.Cells[$"E{currentRow}"].PutValue(!String.IsNullOrEmpty(d.NegativePercentage) ? (object)double.Parse(d.NegativePercentage, System.Globalization.CultureInfo.InvariantCulture) : String.Empty);
            }
            // The picture is anchored two rows below the last data row at column index 1 (column
            // B); unlike the Merge calls, currentRow is passed here without subtracting 1.
            currentRow += 2;
            sheet.Pictures.Add(currentRow, 1, imgStream);
            IncreaseRowsAsPerImageHeight(imgStream, ref currentRow);
        }

        private Style GetHeaderStyle(Workbook wb)
        {
            var headerStyle = wb.CreateStyle();
            headerStyle.Font.IsBold = true;
            headerStyle.Font.Size = 16;
            return headerStyle;
        }

        private Style GetSectionStyle(Workbook wb)
        {
            var sectionStyle = wb.CreateStyle();
            sectionStyle.Font.IsBold = true;
            sectionStyle.Font.Size = 12;
            return sectionStyle;
        }

        private void ExportSectionHeader(Worksheet sheet, string label, ref int currentRow, Style sectionStyle)
        {
            currentRow += 2;
            var alphabetToMerge = "A" + currentRow;
            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);
            sheet.Cells[alphabetToMerge].PutValue(label);
            sheet.Cells[alphabetToMerge].SetStyle(sectionStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);

            currentRow += 2;
        }

        /// <summary>
        /// The StyleFlag limits ApplyStyle to the bold setting, so other formatting already on the
        /// row is kept.
        /// </summary>
        private void ApplyBoldToSpecificRowOfExcelReport(Row row)
        {
            var rowStyle = row.GetStyle();
            rowStyle.Font.IsBold = true;
            var rowFlag = new StyleFlag { FontBold = true };
            row.ApplyStyle(rowStyle, rowFlag);
        }

        private void IncreaseRowsAsPerImageHeight(MemoryStream imgStream, ref int currentRow)
        {
            // Example: a 340-pixel-high image moves the cursor 20 rows, a 30-pixel one moves it 1,
            // and anything under 17 pixels moves it 0.
            var img = Image.FromStream(imgStream);
            int imgHeightAdjustment = img.Height / ImageHeightRowsRatio;
            currentRow += imgHeightAdjustment;
        }
    }
}
