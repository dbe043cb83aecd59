/*
 * Builds an Excel report of NPS results with Aspose.Cells. One worksheet gets a title, survey and
 * question headings, then score, distribution and trend sections; each section is a small table
 * followed by a chart image taken from stored report images. Further public calls can add
 * sentiment sections and a separate topics worksheet. Every writer takes the running row as a ref
 * int and leaves it past what it wrote, so the next writer continues below it, and the calls must
 * run in sequence on the same counter. Data comes from DataContext.Current, and only the stacked
 * sentiment chart is drawn at export time, through the injected chart provider.
 */
using Evsano.API.Charting;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.NpsAnalytics;
using Evsano.API.Enums.AdvancedAnalytics;
using Evsano.BLL.Reporting;
using Evsano.Data;
using Evsano.Data.Helpers;
using Aspose.Cells;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.Mvc.Html;
using Resources;
namespace System.Web.Mvc.Html
{
    /// <summary>
    /// Holds only the chart provider. All other state travels through the ref currentRow argument,
    /// which the writers use as a 1-based Excel row number for "A{n}" addresses and reduce by one
    /// for index-based calls such as Merge, SetRowHeight and Rows.
    /// </summary>
    public class NpsAnalyticsExportHelper
    {
        /// <summary>
        /// Used only by ExportGraph, to render the sentiment bar chart into a stream.
        /// </summary>
        private IChartProvider chartProvider;
        public NpsAnalyticsExportHelper(IChartProvider chartProviderInput)
        {
            chartProvider = chartProviderInput;
        }
		/// To get Nps Promoters, Passives & Detractor Count
        public int GetNpsCategoryCount(List<NpsScoreItem> npsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory npsCategory)
        {
            // Matches the item whose Category string equals the enum name. A missing category
            // yields 0, and if several items share a name, the first one wins.
            var item = npsScoreItemsList.FirstOrDefault(i => i.Category.Equals(npsCategory.ToString()));

            if(item == null)
            {
                return 0;
            }
            else
            {
                return item.Value;
            }
        }

        /// <summary>
        /// Gives the share of TotalResponses held by one category, as a percentage rounded to one
        /// decimal: 37 of 120 responses gives 30.8333, which rounds to 30.8. A missing category
        /// gives 0.
        /// </summary>
        public double GetNpsCategoryPecentage(NpsScoreData npsScoreData, Evsano.API.Enums.NpsAnalytics.NpsCategory npsCategory)
        {
            var item = npsScoreData.NpsScoreItemsList.FirstOrDefault(i => i.Category.Equals(npsCategory.ToString()));
            if (item == null)
            {
                return 0;
            }
            else
            {
                // Multiplying by 100.0 forces double division, so integer counts are not truncated
                // before rounding.
                return Math.Round((item.Value * 100.0 / npsScoreData.TotalResponses), 1);
            }

        }
        ///* Generate the content of Nps Analytic Export */
        public void GenerateContentForWorkSheet(NpsReportDTO npsReportInputInfo, Workbook wb, Worksheet sheet, TimeZoneInfo timeZoneInfo, ref int currentRow)
        {

            // All three chart images are loaded in one call up front and wrapped in streams for
            // the section writers below; the request id selects which stored set of images belongs
            // to this export.
            var npsReportImages = DataContext.Current.NpsAnalytics.GetImagesForNpsReportGeneration(npsReportInputInfo.SurveyId, npsReportInputInfo.ReportGenerationRequestId);
            var npsScoreImgStream = new MemoryStream(npsReportImages.NpsScoreImage);
            var npsDistributionImgStream = new MemoryStream(npsReportImages.NpsDistributionImage);
            var npsTrendImgStream = new MemoryStream(npsReportImages.NpsTrendImage);

            sheet.Cells.StandardHeight = 15;
            sheet.Cells.StandardWidth = 20;

            // The order of these calls fixes the layout, because each one advances currentRow for
            // the next. Starting from 0, the title takes row 1, survey id and name take rows 3 and
            // 4, and the question name takes row 6, with its description on row 7 when present.
            AddReportHeader(wb, sheet, ref currentRow);
            AddSurveyInfoToReport(npsReportInputInfo.SurveyId, npsReportInputInfo.SurveyName, wb, sheet, GetHeaderStyle(wb), ref currentRow);
            AddQuestionInfo(npsReportInputInfo.NpsQnVariableName, npsReportInputInfo.NpsQnDesc, sheet, GetHeaderStyle(wb), ref currentRow);
            AddNpsScoreWidgetInfo(npsReportInputInfo.SurveyId, npsReportInputInfo.NpsQnVariableName, wb, sheet, npsScoreImgStream, ref currentRow);
            AddNpsDistributionWidgetInfo(npsReportInputInfo.SurveyId, npsReportInputInfo.NpsQnVariableName, wb, sheet, npsDistributionImgStream, ref currentRow);
            AddNpsTrendWidgetInfo(npsReportInputInfo.SurveyId, npsReportInputInfo.NpsQnVariableName, wb, sheet, npsTrendImgStream, timeZoneInfo, ref currentRow);
        }


        /// <summary>
        /// Writes the title into A1, merged across five columns, whatever currentRow is, so it
        /// expects to be the first writer on the sheet. It then only moves the counter on by two.
        /// </summary>
        private void AddReportHeader(Workbook wb, Worksheet sheet, ref int currentRow)
        {
            var style = wb.CreateStyle();
            style.Font.IsBold = true;
            style.Font.Size = 20;
            sheet.Cells.Merge(0, 0, 1, 5);
            sheet.Cells["A1"].PutValue(Labels.NpsDashboardResults);
            sheet.Cells["A1"].SetStyle(style);
            sheet.Cells.SetRowHeight(0, 30);
            currentRow = currentRow + 2;
        }

        /// <summary>
        /// Each line is merged across several columns so long text is not cut at column A's width.
        /// Both lines use the passed style after its font colour is set here.
        /// </summary>
        private void AddSurveyInfoToReport(int surveyId, string surveyName, Workbook wb, Worksheet sheet, Style headerStyle, ref int currentRow)
        {
            // The counter is advanced before writing. A counter of 2 puts the survey id at A3
            // (merged A3:C3) and, after the pre-increment below, the name at A4 (merged A4:J4).
            currentRow = currentRow + 1; 
            var range = "A" + currentRow.ToString();
            headerStyle.Font.Color = ColorTranslator.FromHtml("#059786");
            sheet.Cells.Merge(currentRow-1, 0, 1, 3);            
            sheet.Cells[range].PutValue(string.Format("{0}: {1}", Labels.SurveyId,surveyId));
            sheet.Cells[range].SetStyle(headerStyle);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
            range = "A" + (++currentRow).ToString();
            sheet.Cells.Merge(currentRow-1, 0, 1, 10);
            sheet.Cells[range].PutValue(Labels.SurveyNameGrid + ": " + surveyName);
            sheet.Cells[range].SetStyle(headerStyle,true);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
        }

        /// <summary>
        /// Writes a question name two rows below the counter, merged across eight columns. Only
        /// when a description is given, it writes the description on the next row with wrapping,
        /// merged across ten columns. Leaves currentRow on the last row written. Also reused for
        /// feedback questions in the sentiment section.
        /// </summary>
        private void AddQuestionInfo(string questionName, string questionDesc, Worksheet sheet, Style headerStyle, ref int currentRow)
        {
            currentRow = currentRow + 2; 
            var range = "A" + currentRow.ToString();

            headerStyle.Font.Color = ColorTranslator.FromHtml("#083C9A");
            sheet.Cells.Merge(currentRow-1, 0, 1, 8);
            sheet.Cells[range].PutValue(questionName);
            sheet.Cells[range].SetStyle(headerStyle);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
            if (!string.IsNullOrEmpty(questionDesc))
            {
                range = "A" + (++currentRow).ToString();
                headerStyle.Font.Color = ColorTranslator.FromHtml("#3971D8");
                headerStyle.IsTextWrapped = true;
                sheet.Cells.Merge(currentRow -1, 0, 1, 10);
                sheet.Cells[range].PutValue(questionDesc);
                sheet.Cells[range].SetStyle(headerStyle,true);

                // Row height grows with the number of lines: 20 per line, where lines are the
                // newline count plus one, capped at 409. Three newlines give 4 lines and a height
                // of 80; twenty-five lines would give 500, cut to 409.
                var count = questionDesc.Count(s => s == '\n') + 1;
                var maxHeight = Math.Min((20 * count), 409);
                sheet.Cells.SetRowHeight(currentRow - 1, maxHeight);            
            }
        }

        /// <summary>
        /// Writes a header row of eight labels and one data row with total responses, score, and
        /// the count and percentage of each category. It then places the score image two rows below
        /// and skips rows to clear it.
        /// </summary>
        private void AddNpsScoreWidgetInfo(int surveyId, string variableName, Workbook wb, Worksheet sheet, MemoryStream imgStream, ref int currentRow)
        {
            var npsScoreWidgetData =  DataContext.Current.NpsAnalytics.GetNpsStatistics(surveyId, variableName, null, null, 0);
            // Turns the raw statistics into totals and per-category items that the two category
            // helpers above look up.
            var npsScoreData = Evsano.Data.Helpers.NpsAnalyticsHelper.GetNpsScoreData(npsScoreWidgetData);

            ExportSectionHeader(sheet, Labels.NpsScore, ref currentRow, GetSectionStyle(wb));
            sheet.Cells["A" + currentRow.ToString()].PutValue(Labels.Responses);
            sheet.Cells["B" + currentRow.ToString()].PutValue(Labels.NpsScore);
            sheet.Cells["C" + currentRow.ToString()].PutValue(Labels.Promoters);
            sheet.Cells["D" + currentRow.ToString()].PutValue(Labels.PromotersPecentage);
            sheet.Cells["E" + currentRow.ToString()].PutValue(Labels.Passives);
            sheet.Cells["F" + currentRow.ToString()].PutValue(Labels.PassivesPecentage);
            sheet.Cells["G" + currentRow.ToString()].PutValue(Labels.Detractors);
            sheet.Cells["H" + currentRow.ToString()].PutValue(Labels.DetractorsPercentage);
            // Rows is 0-based, hence currentRow - 1 for the header row just written.
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);
            currentRow = currentRow + 1;

            sheet.Cells[string.Format("A{0}", currentRow)].PutValue(npsScoreData.TotalResponses);
            sheet.Cells[string.Format("B{0}", currentRow)].PutValue(npsScoreData.NpsScore);
            sheet.Cells[string.Format("C{0}", currentRow)].PutValue(GetNpsCategoryCount(npsScoreData.NpsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory.Promoters));
            sheet.Cells[string.Format("D{0}", currentRow)].PutValue(GetNpsCategoryPecentage(npsScoreData, Evsano.API.Enums.NpsAnalytics.NpsCategory.Promoters));
            sheet.Cells[string.Format("E{0}", currentRow)].PutValue(GetNpsCategoryCount(npsScoreData.NpsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory.Passives));
            sheet.Cells[string.Format("F{0}", currentRow)].PutValue(GetNpsCategoryPecentage(npsScoreData, Evsano.API.Enums.NpsAnalytics.NpsCategory.Passives));
            sheet.Cells[string.Format("G{0}", currentRow)].PutValue(GetNpsCategoryCount(npsScoreData.NpsScoreItemsList, Evsano.API.Enums.NpsAnalytics.NpsCategory.Detractors));
            sheet.Cells[string.Format("H{0}", currentRow)].PutValue(GetNpsCategoryPecentage(npsScoreData, Evsano.API.Enums.NpsAnalytics.NpsCategory.Detractors));

            currentRow = currentRow + 2;
            // Pictures.Add takes a 0-based row, so passing currentRow anchors the image one row
            // below the Excel row numbered currentRow, in column B.
            sheet.Pictures.Add(currentRow, 1, imgStream);
            IncreaseRowsAsPerImageHeight(imgStream, ref currentRow);
        }

        /// <summary>
        /// Writes an answer table with one row for every rating from 0 to 10, then a total row,
        /// then the distribution image below it.
        /// </summary>
        private void AddNpsDistributionWidgetInfo(int surveyId, string variableName, Workbook wb, Worksheet sheet, MemoryStream imgStream, ref int currentRow)
        {
            var npsDistributionWidgetData = DataContext.Current.NpsAnalytics.GetDistributionChartInfo(surveyId, variableName, null, null, 0);

            ExportSectionHeader(sheet, Labels.NpsDistribution, ref currentRow, GetSectionStyle(wb));
            sheet.Cells["A" + currentRow.ToString()].PutValue(Labels.Answer);
            sheet.Cells["B" + currentRow.ToString()].PutValue(Labels.Frequency);
            sheet.Cells["C" + currentRow.ToString()].PutValue(Labels.CasesPercent);
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);
            // The total is the sum of all returned counts, so each percentage below is that
            // rating's share of every answer: a count of 5 out of 40 gives 12.5.
            var totalCount = npsDistributionWidgetData.Sum(i => i.Count);
            for(var rating=0; rating <=10; rating++)
            {
                // Single requires exactly one entry per rating. It throws if any rating from 0 to
                // 10 is absent from the data or appears twice.
                var item = npsDistributionWidgetData.Single(op => op.Label.Equals(rating));

                currentRow = currentRow + 1;
                sheet.Cells[string.Format("A{0}", currentRow)].PutValue(string.Format("{0} ({1})", rating, rating));
                sheet.Cells[string.Format("B{0}", currentRow)].PutValue(item.Count);
                sheet.Cells[string.Format("C{0}", currentRow)].PutValue(Math.Round((item.Count * 100.0 / totalCount),2));
            }
            // After the loop the counter sits on the rating 10 row, so the total lands directly
            // beneath it.
            currentRow = currentRow + 1;
            sheet.Cells[string.Format("A{0}", currentRow)].PutValue(Labels.Total);
            sheet.Cells[string.Format("B{0}", currentRow)].PutValue(totalCount);

            currentRow = currentRow + 2;
            sheet.Pictures.Add(currentRow, 1, imgStream);
            IncreaseRowsAsPerImageHeight(imgStream, ref currentRow);
        }

        /// <summary>
        /// Writes one row per trend item with year, month, response count and score, then places
        /// the trend image below.
        /// </summary>
        private void AddNpsTrendWidgetInfo(int surveyId, string variableName, Workbook wb, Worksheet sheet, MemoryStream imgStream, TimeZoneInfo timeZoneInfo, ref int currentRow)
        {
            var npsTrendRawdata = DataContext.Current.NpsAnalytics.GetNpsTrendRawData(surveyId, variableName, timeZoneInfo, 1, null, 0);
            ExportSectionHeader(sheet, Labels.NpsTrend, ref currentRow, GetSectionStyle(wb));
            sheet.Cells["A" + currentRow.ToString()].PutValue(Labels.Year);
            sheet.Cells["B" + currentRow.ToString()].PutValue(Labels.Month);
            sheet.Cells["C" + currentRow.ToString()].PutValue(Labels.Responses);
            sheet.Cells["D" + currentRow.ToString()].PutValue(Labels.NpsScore);
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);

            currentRow = currentRow + 1;
            // Rows are placed at startRow plus the item index rather than by incrementing. After
            // the loop, currentRow is on the last item's row; with no items it stays on the first
            // row below the headers.
            var startRow = currentRow;
            for (var index = 0; index < npsTrendRawdata.NpsTrendItemList.Count; index++)
            {
                currentRow = startRow + index;
                var item = npsTrendRawdata.NpsTrendItemList[index];
                // Only the year and month of each date are written; day and time are dropped.
                var date = Convert.ToDateTime(item.Date);                
                sheet.Cells[string.Format("A{0}", currentRow)].PutValue(date.Year);
                sheet.Cells[string.Format("B{0}", currentRow)].PutValue(date.Month);                
                sheet.Cells[string.Format("C{0}", currentRow)].PutValue(item.ResponsesCount);
                sheet.Cells[string.Format("D{0}", currentRow)].PutValue(item.NpsScore);
            }

            currentRow = currentRow + 2;
            sheet.Pictures.Add(currentRow, 1, imgStream);
            IncreaseRowsAsPerImageHeight(imgStream, ref currentRow);
        }

        /// <summary>
        /// Moves the counter past an inserted picture by one row per 17 units of image height,
        /// using integer division: a height of 340 adds 20 rows, and anything under 17 adds none.
        /// </summary>
        private void IncreaseRowsAsPerImageHeight(MemoryStream imgStream,ref int currentRow)
        {
           currentRow  = currentRow + (Image.FromStream(imgStream).Height / 17);
        }

        /// <summary>
        /// Starts a bold, size-12 sentiment section, then writes a block for each feedback question
        /// with three rows between blocks. With an empty sequence only the section header is
        /// written.
        /// </summary>
        public void AddContentForSentimentAnalysis(int surveyId, IEnumerable<NpsFeedbackQuestion> npsFeedbackQuestions,Workbook wb, Worksheet sheet, ref int currentRow)
        {
            var headerStyle = wb.CreateStyle();
            headerStyle.Font.IsBold = true;
            headerStyle.Font.Size = 12;
            ExportSectionHeader(sheet, Labels.SentimentAnalysis, ref currentRow, headerStyle);
         
            foreach (var npsFeedbackQn in npsFeedbackQuestions)
            {
                AddSentimentAnalysisContentForEachFeedbackQn(surveyId, npsFeedbackQn, wb, sheet, ref currentRow);
                currentRow = currentRow + 3;
            }

        }

        /// <summary>
        /// Adds a separate worksheet listing topic counts for every feedback question. It has a
        /// fixed header in row 1 and one row per topic beneath it, continued across questions by a
        /// shared counter.
        /// </summary>
        public void AddSentimentTopicsWorksheet(Workbook workbook, NpsReportDTO npsReportInputInfo, IEnumerable<NpsFeedbackQuestion> npsFeedbackQuestions)
        {
            var sheet = workbook.Worksheets.Add(Labels.TextAnalysisExcelExport_TopicSheetName);

            sheet.Cells[$"A1"].PutValue(Labels.TextAnalysisExcelExport_SurveyName);
            sheet.Cells[$"B1"].PutValue(Labels.TextAnalysisExcelExport_SurveyID);
            sheet.Cells[$"C1"].PutValue(Labels.TextAnalysisExcelExport_QuestionName);
            sheet.Cells[$"D1"].PutValue(Labels.TextAnalysisExcelExport_Topic);
            sheet.Cells[$"E1"].PutValue(Labels.TextAnalysisExcelExport_Frequency);
            sheet.Cells[$"F1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfPositive);
            sheet.Cells[$"G1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfNeutral);
            sheet.Cells[$"H1"].PutValue(Labels.TextAnalysisExcelExport_NumberOfNegative);

            // Starts at the header row; WriteTopicsForFeedbackQuestion increments before writing,
            // so the first topic goes on row 2.
            var currentRow = 1;

            foreach (var npsFeedbackQn in npsFeedbackQuestions)
            {
                WriteTopicsForFeedbackQuestion(npsReportInputInfo, npsFeedbackQn, sheet, ref currentRow);
            }

            // Bolding and autofit run after all data is written, so column widths take in every
            // row.
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[0]);
            sheet.AutoFitColumns();
        }

        /// <summary>
        /// Fetches the topic names for one question and loads their counts ordered by total
        /// mentions, descending. It then filters them by the requested sentiment and writes one row
        /// per topic below currentRow.
        /// </summary>
        private void WriteTopicsForFeedbackQuestion(NpsReportDTO npsReportInputInfo, NpsFeedbackQuestion feedbackQuestion, Worksheet sheet, ref int currentRow)
        {
            var topics = AdvancedAnalyticsHelper.GetDashboardFiltersSentimentTopicData(npsReportInputInfo.SurveyId, feedbackQuestion.VariableId, DataContext.Current, null, null, 0)
                .Select(x => x.TopicName).ToList();

            var topicDTOs = DataContext.Current.AdvancedAnalytics.GetDashboardTopicTableData(npsReportInputInfo.SurveyId, feedbackQuestion.VariableId, topics)
                .OrderByDescending(t => t.Positive + t.Neutral + t.Negative);

            List<TopicDTO> selectedTopicDtos = new List<TopicDTO>();

            // The filter is compared with the enum member names. For one sentiment, topics are
            // re-sorted by that count, with ties keeping the total-count order because
            // OrderByDescending is stable. Topics with none of that sentiment are dropped, and the
            // other two counts are set to 0, so Frequency equals that sentiment's count. A topic
            // with 5 positive, 2 neutral and 1 negative shows 5, 5, 0, 0 under Positive. Any other
            // value, null included, keeps every topic with all counts.
            switch (npsReportInputInfo.TopicsFilter)
            {
                case nameof(SentimentType.Positive):
                    var postiveTopicDtos = topicDTOs.OrderByDescending(t => t.Positive).ToList();
                    for (int i = 0; i < postiveTopicDtos.Count(); i++)
                    {
                        if (postiveTopicDtos[i].Positive > 0)
                        {
                            var tt = new TopicDTO();
                            tt.TopicName = postiveTopicDtos[i].TopicName;
                            tt.Positive = postiveTopicDtos[i].Positive;
                            tt.Negative = 0;
                            tt.Neutral = 0;
                            selectedTopicDtos.Add(tt);
                        }                        
                    }
                    break;
                case nameof(SentimentType.Negative):
                    var NegativeTopicDtos = topicDTOs.OrderByDescending(t => t.Negative).ToList();
                    for (int i = 0; i < NegativeTopicDtos.Count(); i++)
                    {
                        if (NegativeTopicDtos[i].Negative > 0)
                        {
                            var tt = new TopicDTO();
                            tt.TopicName = NegativeTopicDtos[i].TopicName;
                            tt.Positive = 0;
                            tt.Negative = NegativeTopicDtos[i].Negative;
                            tt.Neutral = 0;
                            selectedTopicDtos.Add(tt);
                        }
                    }
                    break;
                case nameof(SentimentType.Neutral):
                    var NeutralTopicDtos = topicDTOs.OrderByDescending(t => t.Neutral).ToList();
                    for (int i = 0; i < NeutralTopicDtos.Count(); i++)
                    {
                        if (NeutralTopicDtos[i].Neutral > 0)
                        {
                            var tt = new TopicDTO();
                            tt.TopicName = NeutralTopicDtos[i].TopicName;
                            tt.Positive = 0;
                            tt.Negative = 0;
                            tt.Neutral = NeutralTopicDtos[i].Neutral;
                            selectedTopicDtos.Add(tt);
                        }
                    }
                    break;
                default:
                    selectedTopicDtos = topicDTOs.ToList();
                    break;
            }


            // Each row repeats survey name, id and question name. Frequency is the sum of the
            // three counts as they stand after filtering.
            for (int i = 0; i < selectedTopicDtos.Count(); i++)
            {
                currentRow = currentRow + 1;
                var topic = selectedTopicDtos[i];
                var totalFrequency = topic.Positive + topic.Negative + topic.Neutral; 
                sheet.Cells[$"A{currentRow}"].PutValue(npsReportInputInfo.SurveyName);                
                sheet.Cells[$"B{currentRow}"].PutValue(npsReportInputInfo.SurveyId);
                sheet.Cells[$"C{currentRow}"].PutValue(feedbackQuestion.Name);
                sheet.Cells[$"D{currentRow}"].PutValue(topic.TopicName);
                sheet.Cells[$"E{currentRow}"].PutValue(totalFrequency);
                sheet.Cells[$"F{currentRow}"].PutValue(topic.Positive);
                sheet.Cells[$"G{currentRow}"].PutValue(topic.Neutral);
                sheet.Cells[$"H{currentRow}"].PutValue(topic.Negative);
            }
        }

        /// <summary>
        /// Writes one feedback question's block: its name and description, a bold Responses
        /// heading, a table of total, positive, neutral and negative answer counts, and a stacked
        /// bar chart of the three counts.
        /// </summary>
        private void AddSentimentAnalysisContentForEachFeedbackQn(int surveyId, NpsFeedbackQuestion npsFeedbackQn, Workbook wb, Worksheet sheet, ref int currentRow)
        {
            // The answers are materialised as an array so they can be counted several times below.
            var openEndedDataTable = DataContext.Current.AdvancedAnalytics.GetOpenEndedAnswers(surveyId, npsFeedbackQn.VariableId, new DataTableParamsDTO { Echo = 1 }, string.Empty, null, null, 0).TData.ToArray();
            // Backing off two rows cancels the two rows AddQuestionInfo adds, so the question name
            // lands on the row the counter pointed at: from 10 the counter drops to 8, and the
            // name is written at A10.
            currentRow = currentRow - 2;
            AddQuestionInfo(npsFeedbackQn.Name, npsFeedbackQn.Description, sheet, GetHeaderStyle(wb), ref currentRow);
            currentRow = currentRow + 2;
            var iHeaderStyle = wb.CreateStyle();
            iHeaderStyle.Font.Size = 11;
            var range = "A" + currentRow.ToString();
            sheet.Cells.Merge(currentRow - 1, 0, 1, 4);
            sheet.Cells[range].PutValue(Labels.Responses);
            sheet.Cells[range].SetStyle(iHeaderStyle);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);
            currentRow = currentRow + 2;

            sheet.Cells[string.Format("A{0}", currentRow)].PutValue(Labels.Total);
            sheet.Cells[string.Format("B{0}", currentRow)].PutValue(Labels.Positives);
            sheet.Cells[string.Format("C{0}", currentRow)].PutValue(Labels.Neutrals);
            sheet.Cells[string.Format("D{0}", currentRow)].PutValue(Labels.Negatives);

            ApplyBoldToSpecificRowOfExcelReport(sheet.Cells.Rows[currentRow - 1]);


            // Sentiment is matched by comparing its string with the enum names. Answers matching
            // none of the three count only toward the total, so the three can sum to less than it.
            var positive = openEndedDataTable.Count(i => i.SentimentAnalytics.Equals(SentimentType.Positive.ToString()));
            var negative = openEndedDataTable.Count(i => i.SentimentAnalytics.Equals(SentimentType.Negative.ToString()));
            var neutral = openEndedDataTable.Count(i => i.SentimentAnalytics.Equals(SentimentType.Neutral.ToString()));

            currentRow = currentRow + 1;
            sheet.Cells[string.Format("A{0}", currentRow)].PutValue(openEndedDataTable.Length);
            sheet.Cells[string.Format("B{0}", currentRow)].PutValue(positive);
            sheet.Cells[string.Format("C{0}", currentRow)].PutValue(neutral);
            sheet.Cells[string.Format("D{0}", currentRow)].PutValue(negative);

            currentRow = currentRow + 2;
            // The chart input has one row per sentiment, in the order positive, neutral, negative,
            // each with a value, a colour and a label. The Label column name is passed on as the
            // label argument.
            DataTable table = new DataTable();
            table.Columns.Add("Value");
            table.Columns.Add("Color");
            table.Columns.Add("Label");
            {
                DataRow row;
                row = table.NewRow();
                row["Value"] = positive;
                row["Color"] = "#43B17B";
                row["Label"] = Labels.Positive;
                table.Rows.Add(row);


                row = table.NewRow();
                row["Value"] = neutral;
                row["Color"] = "#33B6F0";
                row["Label"] = Labels.Neutral;
                table.Rows.Add(row);


                row = table.NewRow();
                row["Value"] = negative;
                row["Color"] = "#E94444";
                row["Label"] = Labels.Negative;
                table.Rows.Add(row);
            }
            ExportGraph(sheet, table, ChartType.HorizontalStackedBarChart, "Label", ref currentRow);
        }
    
        /// <summary>
        /// The StyleFlag limits ApplyStyle to the bold setting, so other formatting already on the
        /// row is kept.
        /// </summary>
        private void ApplyBoldToSpecificRowOfExcelReport(Row row)
        {
            var style = row.GetStyle();
            style.Font.IsBold = true;
            var styleflags = new StyleFlag();
            styleflags.FontBold = true;
            row.ApplyStyle(style, styleflags);
        }

        /// <summary>
        /// A new style is created on each call, so callers that change its colour do not affect
        /// other callers.
        /// </summary>
        private Style GetHeaderStyle(Workbook wb)
        {
            var style = wb.CreateStyle();
            style.Font.IsBold = true;
            style.Font.Size = 16;
            return style;
        }

        private Style GetSectionStyle(Workbook wb)
        {
            var style = wb.CreateStyle();
            style.Font.IsBold = true;
            style.Font.Size = 12;
            return style;
        }

        /// <summary>
        /// Moves the counter down two rows and writes the label there, merged across five columns
        /// at height 20, then moves two more rows. From row 10, the label goes on row 12 and the
        /// next content starts at row 14.
        /// </summary>
        private void ExportSectionHeader(Worksheet sheet, string label, ref int currentRow, Style sectionStyle)
        {
            currentRow = currentRow + 2;
            var range = "A" + currentRow.ToString();
            sheet.Cells.Merge(currentRow -1, 0, 1, 5);
            sheet.Cells[range].PutValue(label);
            sheet.Cells[range].SetStyle(sectionStyle);
            sheet.Cells.SetRowHeight(currentRow - 1, 20);
            currentRow = currentRow + 2;
        }
        /// <summary>
        /// Maps the chart type to a height value for the provider: 17 by default, 18 for the
        /// horizontal stacked bar. It renders the chart into a temporary stream with the fixed 250
        /// and 900 arguments and anchors it in column A at the current 0-based row. ChartType.None
        /// draws nothing and leaves the counter unchanged; otherwise the counter advances by 13
        /// whatever the height.
        /// </summary>
        private void ExportGraph(Worksheet sheet, DataTable data, ChartType chartType, string label, ref int currentRow)
        {
            using (var memoryStream = new MemoryStream())
            {
                int height = 17;
                switch (chartType)
                {
                    case ChartType.Bar:
                        height = 1;
                        break;
                    case ChartType.VerticalBarChart:
                        height = 7;
                        break;
                    case ChartType.Column:
                        height = 10;
                        break;
                    case ChartType.HorizontalStackedBarChart:
                        height = 18;
                        break;
                }
                if (chartType != ChartType.None)
                {
                    chartProvider.OutputChartToMemoryStream(data, label, height, 250, 900, memoryStream);
                    sheet.Pictures.Add(currentRow, 0, memoryStream);
                    currentRow = currentRow + 13;
                }
            }
        }
    }
}
