/*
 * Builds the Excel sheets of a text highlight report with Aspose.Cells. An "Overall" sheet
 * cross-tabulates highlight counts and percentages by question part and category, and each
 * category gets its own sheet that lists every highlighted response. Both builders track a 1-based
 * row number and address cells as a column letter plus that number, converting to 0-based indexes
 * only for Merge, SetRowHeight and Rows[]. On the overall sheet the part labels run down column A,
 * each category takes the next pair of columns, and a totals pair follows after a blank column.
 * Every pair restarts at the same heading row, so its count rows line up with the part rows.
 */
using System.Collections.Generic;
using Evsano.API.DTO.TextHighlighter;
using System.Linq;
using Aspose.Cells;
using System;
using System.Drawing;

namespace System.Web.Mvc.Html
{
    public class TextHighlighterExportHelper
    {
        private const double DefaultSheetRowHeight = 15;
        private const double DefaultSheetColWidth = 20;
        /// <summary>
        /// Code of 'A'; column letters are made by adding an offset to it and casting to char.
        /// </summary>
        private const int AsciiNumOfA = 65;

        public void CreateSheetsForCategories(List<TextHighlightReportDataItem> reportDataItems, List<TextHighlightCategoryResponseInfo> categoryResponseInfoItems, Workbook wb)
        {
            // Groups by name and id together, orders by id and keeps the first group for each
            // name, so if one name appears under two ids only the items of the lower id reach that
            // name's sheet.
            var categories = reportDataItems.GroupBy(d => new { d.Category, d.CategoryId }).OrderBy(cg => cg.Key.CategoryId).DistinctBy(c => c.Key.Category);

            foreach (var category in categories)
            {
                var categoryName = category.Key.Category;
                var categoryDataItems = category.ToList();

                // Excel limits sheet names to 31 characters, so longer category names are cut; two
                // names sharing their first 31 characters map to one sheet name, and the existence
                // check then skips the later one.
                var worksheetName = categoryName.Length > 31 ? categoryName.Substring(0, 31) : categoryName;
                var existingSheet = wb.Worksheets.Any(ws => ws.Name == worksheetName);
                if (!existingSheet)
                {
                    var currentSheet = wb.Worksheets.Add(worksheetName);
                    // The percentage on each category sheet is taken against all report items, not
                    // just this category; First throws InvalidOperationException if no response
                    // info entry has exactly the same category name.
                    CreateContentForCategorySheet(categoryName, reportDataItems.Count, categoryResponseInfoItems.First(c => c.Category.Equals(categoryName)).CategoryResponsesCount, categoryDataItems, wb, currentSheet);
                    currentSheet.AutoFitColumns();
                }
            }
        }
        public void CreateContentForOverallSheet(TextHighlightReportDataWrapper reportData, Workbook wb, string userDateTime, string questionText, string text)
        {
            var currentSheet = wb.Worksheets.Add(global::Resources.Labels.Overall);
            currentSheet.Cells.StandardHeight = DefaultSheetRowHeight;
            currentSheet.Cells.StandardWidth = DefaultSheetColWidth;

            int currentRow = 2;
            int textCountColumnRow = 0;
            // startIndex plus iterationStepCount gives each column pair: the first category uses
            // offsets 1 and 2 (B and C), and each later one moves two columns right.
            int startIndex = AsciiNumOfA;
            int iterationStepCount = 1;

            // Starting at row 2, the title block fills rows 2, 3, 5 and 7 and returns 7, so the
            // heading row below becomes 9.
            currentRow = AddTitleSectionInfoToOverallSheet(reportData, wb, userDateTime, questionText, text, currentSheet, currentRow);
            currentRow = currentRow + 2;
            // Kept as the shared heading row: every category pair and the totals pair return to
            // it, so their values line up with the part labels below it.
            textCountColumnRow = currentRow;
            currentSheet.Cells[$"A{currentRow}"].PutValue(global::Resources.Labels.Highlight);
            var questionDescParts = reportData.QuestionDescriptionParts;
            // Each question description part takes one row under the heading; with n parts they
            // fill rows 10 to 9+n in the usual layout.
            foreach (var questionDescPart in questionDescParts)
            {
                currentRow++;
                currentSheet.Cells[$"A{currentRow}"].PutValue(questionDescPart.Text);
            }

            // One blank row after the parts puts the Total label on row 11+n, the same row the
            // category and total loops reach after writing their n rows and skipping one.
            currentRow += 2;
            currentSheet.Cells[$"A{currentRow}"].PutValue(global::Resources.Labels.Total);
            currentSheet.Cells[$"A{currentRow}"].SetStyle(GetStyleForBold(wb), false);

            // Unlike the category sheets, groups that share a name but not an id each get their
            // own column pair here, ordered by id.
            var highlightsByCategoryGroups = reportData.DataItemsList.GroupBy(d => new { d.Category, d.CategoryId }).OrderBy(cg => cg.Key.CategoryId);

            foreach (var group in highlightsByCategoryGroups)
            {
                currentRow = textCountColumnRow;
                var itemsInCategory = group.ToList();
                var alphabetCountCategory = GetAlphabetBasedOnAsciiNum(startIndex + iterationStepCount);
                var alphabetPercentageCategory = GetAlphabetBasedOnAsciiNum(startIndex + iterationStepCount + 1);
                currentSheet.Cells[$"{alphabetCountCategory}{currentRow}"].PutValue($"{(global::Resources.Labels.TextHighlightExportCountFor)} - {group.Key.Category}");
                currentSheet.Cells[$"{alphabetPercentageCategory}{currentRow}"].PutValue($"{(global::Resources.Labels.TextHighlightExportPecentageFor)} - {group.Key.Category}");

                currentRow++;
                int totalCountInCategory = 0;
                decimal totalPercentInCategory = 0;

                // Highlights are matched to question parts by HighlightIndex against each part's
                // Value; items whose index matches no part still count in the denominator but
                // appear in no row.
                var highlightIndexGroups = itemsInCategory.GroupBy(i => i.HighlightIndex);
                foreach (var item in questionDescParts)
                {
                    int countPerHighlight = 0;
                    decimal percentPerHighlight = 0;

                    var highlightGroup = highlightIndexGroups.FirstOrDefault(hg => hg.Key.Equals(item.Value));
                    if (highlightGroup != null)
                    {
                        var highlightGroupItems = highlightGroup.ToList();
                        countPerHighlight = highlightGroupItems.Count;
                        // Share of the category's items, rounded to 2 places: 3 of 8 items gives
                        // 37.5.
                        percentPerHighlight = Math.Round((decimal)highlightGroupItems.Count * 100 / itemsInCategory.Count, 2);
                    }

                    // A part with no matching highlights still gets a row, written as 0 and 0.
                    currentSheet.Cells[$"{alphabetCountCategory}{currentRow}"].PutValue(countPerHighlight);
                    currentSheet.Cells[$"{alphabetPercentageCategory}{currentRow}"].PutValue(percentPerHighlight);

                    totalCountInCategory += countPerHighlight;
                    totalPercentInCategory += percentPerHighlight;
                    currentRow++;
                }

                currentRow++;
                currentSheet.Cells[$"{alphabetCountCategory}{currentRow}"].PutValue(totalCountInCategory);
                // The total percentage is the sum of rounded shares converted to int, which rounds
                // to nearest with ties to even: three shares of 33.33 sum to 99.99 and show 100.
                currentSheet.Cells[$"{alphabetPercentageCategory}{currentRow}"].PutValue(Convert.ToInt32(totalPercentInCategory));

                iterationStepCount = iterationStepCount + 2;
            }

            currentRow = textCountColumnRow;
            // The extra step leaves one empty column between the last category pair and the totals
            // pair: with two categories in B–C and D–E, F stays blank and the totals go to G and
            // H. The letters stay within A–Z only while there are at most 11 categories.
            iterationStepCount++;
            
            var totalRowAlphabetCount = GetAlphabetBasedOnAsciiNum(startIndex + iterationStepCount);
            var totalRowAlphabetPercentage = GetAlphabetBasedOnAsciiNum(startIndex + iterationStepCount + 1);
            currentSheet.Cells[$"{totalRowAlphabetCount}{currentRow}"].PutValue(global::Resources.Labels.Total);
            currentSheet.Cells[$"{totalRowAlphabetPercentage}{currentRow}"].PutValue(global::Resources.Labels.Percentage);

            currentRow++;
            int totalCount = 0;
            decimal totalPercent = 0;

            // The totals repeat the per-category calculation over all items, so each percentage is
            // against the whole item count; with no items there are no groups, every row is 0 and
            // no division takes place.
            var highlightIndexGroupsForTotal = reportData.DataItemsList.GroupBy(i => i.HighlightIndex);
            foreach (var item in questionDescParts)
            {
                int countPerHighlight = 0;
                decimal percentPerHighlight = 0;

                var highlightGroup = highlightIndexGroupsForTotal.FirstOrDefault(hg => hg.Key.Equals(item.Value));
                if (highlightGroup != null)
                {
                    var highlightGroupItems = highlightGroup.ToList();
                    countPerHighlight = highlightGroupItems.Count;
                    percentPerHighlight = Math.Round((decimal)highlightGroupItems.Count * 100 / reportData.DataItemsList.Count, 2);
                }

                currentSheet.Cells[$"{totalRowAlphabetCount}{currentRow}"].PutValue(countPerHighlight);
                currentSheet.Cells[$"{totalRowAlphabetPercentage}{currentRow}"].PutValue(percentPerHighlight);

                totalCount += countPerHighlight;
                totalPercent += percentPerHighlight;
                currentRow++;
            }

            currentRow++;
            currentSheet.Cells[$"{totalRowAlphabetCount}{currentRow}"].PutValue(totalCount);
            currentSheet.Cells[$"{totalRowAlphabetPercentage}{currentRow}"].PutValue(Convert.ToInt32(totalPercent));

            // Only the shared heading row is bolded here; the Total label cell in column A was
            // bolded separately.
            var overallHeaderRow = currentSheet.Cells.Rows[textCountColumnRow - 1];
            ApplyBoldToSpecificRowOfExcelReport(overallHeaderRow);

            currentSheet.AutoFitColumns();
        }

        /// <summary>
        /// The title cells use a style with a light gray fill, wrapping and top alignment; row
        /// heights of 30 and 80 points give the wrapped question text and the main text room to
        /// show.
        /// </summary>
        private int AddTitleSectionInfoToOverallSheet(TextHighlightReportDataWrapper reportData, Workbook wb, string userDateTime, string questionText, string text, Worksheet sheet, int currentRow)
        {
            var titleSectionStyle = GetStyleForTitleSection(wb);
            var alphabetFirstRow = "A" + currentRow;

            sheet.Cells[alphabetFirstRow].PutValue($"{(global::Resources.Labels.TextHighlightExportReportExecutedOn)}: {userDateTime}");
            sheet.Cells[alphabetFirstRow].SetStyle(titleSectionStyle, false);
            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);

            currentRow++;
            alphabetFirstRow = "A" + currentRow;
            sheet.Cells[alphabetFirstRow].PutValue($"{(global::Resources.Labels.Text)}: {questionText}");
            sheet.Cells[alphabetFirstRow].SetStyle(titleSectionStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 30);
            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);

            currentRow = currentRow + 2;
            // The main text row is styled after bold is switched on.
            titleSectionStyle.Font.IsBold = true;
            alphabetFirstRow = "A" + currentRow;

            sheet.Cells[alphabetFirstRow].PutValue(text);
            sheet.Cells[alphabetFirstRow].SetStyle(titleSectionStyle, false);
            sheet.Cells.SetRowHeight(currentRow - 1, 80);
            sheet.Cells.Merge(currentRow - 1, 0, 1, 5);

            // The total responses count goes in column B beside its label, and this row number is
            // returned as the caller's new cursor.
            currentRow = currentRow + 2;
            sheet.Cells[$"A{currentRow}"].PutValue(global::Resources.Labels.TotalResponses);
            sheet.Cells[$"A{currentRow}"].SetStyle(GetStyleForBold(wb), false);
            sheet.Cells[$"B{currentRow}"].PutValue(reportData.TotalResponsesCount);
            return currentRow;
        }
        /// <summary>
        /// Layout: three summary rows (2 to 4), two blank rows, a heading row at 7, and detail rows
        /// from 8 onward, grouped by highlight text.
        /// </summary>
        private void CreateContentForCategorySheet(string categoryName, int totalItemsCount, int categoryResponsesCount, List<TextHighlightReportDataItem> categoryDataItems, Workbook wb, Aspose.Cells.Worksheet sheet)
        {
            int currentRow = 2;
            sheet.Cells.StandardHeight = DefaultSheetRowHeight;
            sheet.Cells.StandardWidth = DefaultSheetColWidth;

            sheet.Cells[$"A{currentRow}"].PutValue($"{(global::Resources.Labels.TextHighlightExportReportNoOfResponsesFor)} - {categoryName}");
            sheet.Cells[$"A{currentRow}"].SetStyle(GetStyleForBold(wb), false);
            sheet.Cells[$"B{currentRow}"].PutValue(categoryResponsesCount);
            currentRow++;

            sheet.Cells[$"A{currentRow}"].PutValue($"{(global::Resources.Labels.TextHighlightExportNoOfHighlightsFor)} - {categoryName}");
            sheet.Cells[$"A{currentRow}"].SetStyle(GetStyleForBold(wb), false);
            sheet.Cells[$"B{currentRow}"].PutValue(categoryDataItems.Count);
            currentRow++;

            sheet.Cells[$"A{currentRow}"].PutValue($"{(global::Resources.Labels.TextHighlightExportPercentageHighlightsFor)} - {categoryName}");
            sheet.Cells[$"A{currentRow}"].SetStyle(GetStyleForBold(wb), false);
            // Integer division truncates: 7 highlights out of 30 report items shows 23, not 23.33.
            // The divisor is the report-wide count passed in, which is at least 1 because this
            // category has items.
            sheet.Cells[$"B{currentRow}"].PutValue(categoryDataItems.Count * 100 / totalItemsCount);

            currentRow = currentRow + 3;
            sheet.Cells["A" + currentRow].PutValue(global::Resources.Labels.RespondentId);
            sheet.Cells["B" + currentRow].PutValue(global::Resources.Labels.Highlight);
            sheet.Cells["C" + currentRow].PutValue(global::Resources.Labels.Comments);
            sheet.Cells["D" + currentRow].PutValue($"{(global::Resources.Labels.TextHighlightExportNoOfHighlightsFor)} - {categoryName}");
            sheet.Cells["E" + currentRow].PutValue($"{(global::Resources.Labels.TextHighlightExportPercentageHighlightsWithin)} - {categoryName}");
            var headerRow = sheet.Cells.Rows[currentRow - 1];
            ApplyBoldToSpecificRowOfExcelReport(headerRow);

            currentRow++;
            int initRow = currentRow;
            // Groups keep the order in which their first item appears; inside each group,
            // respondents are sorted by id.
            var highlightGroups = categoryDataItems.GroupBy(cd => cd.HighlightText);

            foreach (var highlightGroup in highlightGroups)
            {
                var highlightItems = highlightGroup.OrderBy(i => i.RespondentId).ToList();
                initRow = currentRow;
                var counterFlag = false;
                // Each group's rows are consecutive from initRow; after the last one the cursor
                // moves one row on, so the next group starts on the following row with no gap.
                for (var i = 0; i < highlightItems.Count; i++)
                {
                    currentRow = initRow + i;
                    var highlight = highlightItems[i];
                    sheet.Cells[$"A{currentRow}"].PutValue(highlight.RespondentId);
                    sheet.Cells[$"B{currentRow}"].PutValue(highlight.HighlightText);
                    sheet.Cells[$"C{currentRow}"].PutValue(highlight.Comment);

                    // Runs only at the group's first row: columns D and E are merged down over all
                    // of the group's rows and hold the group count and its share of the category,
                    // e.g. 2 of 8 items gives 25.
                    if (!counterFlag)
                    {
                        var mergingAlphabet = "D" + currentRow;
                        sheet.Cells.Merge(currentRow - 1, 3, highlightItems.Count, 1);
                        sheet.Cells[mergingAlphabet].PutValue(highlightItems.Count);

                        mergingAlphabet = "E" + currentRow;
                        sheet.Cells.Merge(currentRow - 1, 4, highlightItems.Count, 1);
                        sheet.Cells[mergingAlphabet].PutValue(Math.Round((decimal)highlightItems.Count * 100 / categoryDataItems.Count, 2));
                        counterFlag = true;
                    }
                }
                currentRow++;
            }
        }

        private void ApplyBoldToSpecificRowOfExcelReport(Row row)
        {
            var rowStyle = row.GetStyle();
            rowStyle.Font.IsBold = true;
            var rowFlag = new StyleFlag { FontBold = true };
            row.ApplyStyle(rowStyle, rowFlag);
        }

        /// <summary>
        /// Codes 65 to 90 give the letters A to Z; 66 gives "B".
        /// </summary>
        private string GetAlphabetBasedOnAsciiNum(int inputNum)
        {
            // Convert the decimal value to a character
            char charValue = (char)inputNum;

            // Convert the character to a string
            string stringValue = charValue.ToString();
            return stringValue;
        }

        private Style GetStyleForBold(Workbook wb)
        {
            var boldStyle = wb.CreateStyle();
            boldStyle.Font.IsBold = true;
            return boldStyle;
        }

        private Style GetStyleForTitleSection(Workbook wb)
        {
            var titleSectionStyle = wb.CreateStyle();
            // With a solid pattern, the foreground colour is the cell fill.
            titleSectionStyle.Pattern = BackgroundType.Solid;
            titleSectionStyle.ForegroundColor = Color.LightGray;
            titleSectionStyle.IsTextWrapped = true;
            titleSectionStyle.VerticalAlignment = TextAlignmentType.Top;
            return titleSectionStyle;
        }
    }
}
