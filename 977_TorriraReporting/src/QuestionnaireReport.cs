/*
 * Turns a questionnaire print request into a report of questions, choices and response statistics
 * as HTML, Word-styled HTML, Excel or RTF. Each public Build method first runs a preparation pass:
 * PrepareData for HTML, or PrepareExcelData or PrepareRTFData for grids. That pass loads
 * DataTables from the questionnaire as the selected options demand, then builds one HtmlQuestion
 * or ExcelQuestion per kept question or matrix entry. A rendering step then reads that list,
 * either concatenating question HTML or laying ExcelQuestion rows into a ReportGrid for a
 * renderer, so preparation must run first. SQL errors in preparation are logged and rethrown;
 * other failures are logged and yield null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Syncfusion.XlsIO;
using Torrira.Data.Reporting;
using Torrira.Globalization;
using Torrira.Parser;
using Torrira.Reporting.GenericReportRequest.xml;
using Torrira.Reporting.HTML;
using Torrira.Reporting.ReportRenderer;
using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using Statistic = Torrira.Reporting.GenericReportRequest.xml.Statistic;

namespace Torrira.Reporting
{
    /// <summary>
    /// Marked Serializable; fields without NonSerialized are included when an instance is
    /// serialized, while the three per-question DataRow array fields are skipped.
    /// </summary>
    [Serializable]
    public class QuestionnaireReport : GenericReport
    {
        /// <summary>
        /// The request that every preparation and rendering method reads its options from; the
        /// constructor rejects null, so it is set for the whole life of the instance.
        /// </summary>
        private Report request;

        /// <summary>
        /// Names of the question display options from the request, rebuilt by each preparation
        /// pass. The same list object is handed to every question built in that pass, so a later
        /// change to it is seen by all of them.
        /// </summary>
        private List<string> selectedQuestionOptions;
        /// <summary>
        /// Choice option names, filled like the question options; a non-empty list is one of the
        /// conditions that loads the choices table.
        /// </summary>
        private List<string> selectedChoiceOptions;
        /// <summary>
        /// Statistic names from the request; the preparation passes test it for Frequencies,
        /// Percentages, Mean, StdDeviation and TotalQuestionResponses to decide which tables to
        /// load.
        /// </summary>
        private List<string> selectedStatistics;
        /// <summary>
        /// Filled by PrepareData and PrepareDataMatrixQuestions and read in order by ToHtml and
        /// ToHtmlWord. It is never cleared in this class, so a second PrepareData call on the same
        /// instance appends a second set of questions.
        /// </summary>
        private List<HtmlQuestion> questions = new List<HtmlQuestion>();
        /// <summary>
        /// Filled by PrepareExcelData, PrepareRTFData and their matrix helpers, and read by
        /// BuildReportGrid and BuildReportGridRTF; like the HTML list it only grows.
        /// </summary>
        private List<ExcelQuestion> excelQuestions = new List<ExcelQuestion>();

        /// <summary>
        /// One row per question, carrying the label, length, maxAnswers, skipTo and four matrix
        /// length columns that the preparation loops read.
        /// </summary>
        private DataTable _questionsDT;
        /// <summary>
        /// Choice rows for all loaded questions, sliced per question with an alias filter; stays
        /// null when no choice option, Mean or StdDeviation is selected, and the per-question
        /// Choices are then left null.
        /// </summary>
        private DataTable _choicesDT;
        /// <summary>
        /// Per-choice frequencies, loaded only when some statistic is selected; the matrix helpers
        /// also filter it by MatrixRow, and AddQuestionGraph reads its Frequency column.
        /// </summary>
        private DataTable _choicesFreqDT;
        /// <summary>
        /// Response rows, loaded only for Frequencies or Percentages with all elements shown, or
        /// for Mean or StdDeviation.
        /// </summary>
        private DataTable _responsesDT;
        /// <summary>
        /// Response frequencies, loaded under the same condition as the responses table.
        /// </summary>
        private DataTable _responsesFreqDT;
        /// <summary>
        /// Per-question totals read through their RowTotal column, and filtered by MatrixRow in the
        /// matrix helpers; loaded for Percentages, TotalQuestionResponses or matrix lines.
        /// </summary>
        private DataTable _totalResponseDT;
        /// <summary>
        /// Call result rows that take the place of the choices of the question labelled INT when
        /// replaceINT is set.
        /// </summary>
        private DataTable _callResultsDT;
        /// <summary>
        /// Totals for the call results; only the Total column of its first row is read, as the
        /// response count of the INT question.
        /// </summary>
        private DataTable _callResultsTotalDT;
        /// <summary>
        /// Choice rows of the question currently being processed; shared between the preparation
        /// loops and the matrix helpers, which read this field instead of taking the rows as a
        /// parameter.
        /// </summary>
        [NonSerialized] private DataRow[] _questionChoices;
        /// <summary>
        /// Response rows of the current question, shared with the matrix helpers in the same way.
        /// </summary>
        [NonSerialized] private DataRow[] _questionResponses;
        /// <summary>
        /// Scratch result of the latest total-response lookup, overwritten for each question or
        /// matrix entry.
        /// </summary>
        [NonSerialized] private DataRow[] _totalResponseCount;

        /// <summary>
        /// Width in grid columns of the whole report, taken from ExcelQuestion; used as the grid
        /// width and as the width of the full-row separator elements.
        /// </summary>
        private static int defaultReportLenght = ExcelQuestion.arrayListDefaultLenght;
        /// <summary>
        /// The null check runs only after the base constructor has already received the request.
        /// </summary>
        public QuestionnaireReport(Report _qprintRequest, string _language, int _projectIndex,
            bool _includeTitleAndDesc, int _timeZoneId)
            : base(_qprintRequest, _language, _projectIndex, _includeTitleAndDesc, _timeZoneId)
        {
            if (_qprintRequest == null) throw new ArgumentNullException();
            request = _qprintRequest;
        }

        #region Statistics

        /// <summary>
        /// Frequency charts keyed by question alias and matrix number, filled by AddQuestionGraph.
        /// Dictionary.Add throws when the same alias and matrix number arrive twice, which aborts
        /// PrepareData.
        /// </summary>
        private Dictionary<KeyValuePair<string, long>, ReportGraphGrid> graphDataGrids =
            new Dictionary<KeyValuePair<string, long>, ReportGraphGrid>();

        /// <summary>
        /// Returns the live dictionary itself, so callers see and can change the same instance the
        /// report uses; it is empty until PrepareData has run.
        /// </summary>
        public Dictionary<KeyValuePair<string, long>, ReportGraphGrid> DataGraphics
        {
            get { return graphDataGrids; }
        }

        #endregion

        /// <summary>
        /// Runs PrepareData and then ToHtml, and returns the HTML fragment without a page wrapper
        /// or stylesheet. A SqlException from preparation is logged and rethrown; any other
        /// exception in either step is logged and the method returns null, so null means failure.
        /// </summary>
        public string BuildQuestionnaire()
        {
            try
            {
                PrepareData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            string qprint = null;

            try
            {
                qprint = ToHtml();
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint HTML generation error: " + ex.Message);
                return null;
            }

            return qprint;
        }

        /// <summary>
        /// Runs PrepareExcelData and renders the collected ExcelQuestion list through the Excel
        /// renderer; the result is whatever that renderer's GetReport returns. Error handling
        /// matches BuildQuestionnaire, and GetExcelReport also returns null on its own failures.
        /// </summary>
        public object BuildExcelQuestionnaire()
        {
            try
            {
                PrepareExcelData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            object QprintExcel = null;

            try
            {
                QprintExcel = GetExcelReport();
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint EXCEL generation error: " + ex.Message);
                return null;
            }

            return QprintExcel;
        }

        /// <summary>
        /// Same flow as BuildExcelQuestionnaire, but it prepares with PrepareRTFData and renders
        /// through the RTF renderer with the RTF grid layout.
        /// </summary>
        public object BuildExcelRTFFormatQuestionnaire()
        {
            try
            {
                PrepareRTFData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            object QprintExcel = null;

            try
            {
                QprintExcel = GetExcelRtfFormatReport();
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint EXCEL generation error: " + ex.Message);
                return null;
            }

            return QprintExcel;
        }

        /// <summary>
        /// A null sheet name keeps the worksheet name the renderer chose.
        /// </summary>
        public IWorkbook GetQuestionnaireExcelWorkbook()
        {
            return GetQuestionnaireExcelWorkbook(null);
        }
        /// <summary>
        /// Prepares the Excel data and returns the workbook object itself rather than rendered
        /// output. The sheet takes the given name only when the workbook has exactly one worksheet;
        /// null or empty keeps the default. Errors are handled as in the other Build methods.
        /// </summary>
        public IWorkbook GetQuestionnaireExcelWorkbook(string _sheetName)
        {
            try
            {
                PrepareExcelData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            IWorkbook workbook = null;

            try
            {
                workbook = GetExcelWorkBook(_sheetName);
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint EXCEL generation error: " + ex.Message);
                return null;
            }

            return workbook;
        }

        /// <summary>
        /// Loads the tables for an Excel report and builds one ExcelQuestion per kept question, or
        /// one per matrix entry when matrix lines are requested. Which tables load depends on the
        /// selected options and statistics; a table that is not needed stays null, and every later
        /// use checks for that. The pass also sets the inherited questionnaire and filterDefinition
        /// fields that the rendering step reads.
        /// </summary>
        private void PrepareExcelData()
        {
            // Only the first project of the request is used; with none, project id 0 is passed to
            // every query.
            int projectId = 0;

            if (request.Projects.ProjectCollection.Count > 0)
            {
                projectId = request.Projects.ProjectCollection[0].id;
            }

            int questionnaireId = request.QPrintRequest.questionnaireID;
            // GetRespondentFilter returns SQL text selecting the respondents to count; with no
            // usable filter definition it selects every respondent.
            string respondentFilter = GetRespondentFilter();

            // Replaces the inherited questionnaire field; the header code later reads its name, so
            // rendering depends on this assignment.
            questionnaire = Manager.Questionnaires.GetObject(questionnaireId);

            // The data language is passed to the question, choice and call result queries.
            string tranlationLanguage = request.Layout.dataLanguage;

            // Enum values are compared by their names, for example against Elements.All and
            // Elements.CodesOnly.
            string elementsStatisticsGroup = request.QPrintRequest.Statistics.elements.ToString();
            string respondentGroupStatistic = request.QPrintRequest.Statistics.respondents.ToString();
            bool respondentBase = request.QPrintRequest.AdditionalOptions.respondentBase;

            // New lists on every pass, so options from an earlier pass on this instance do not
            // linger.
            selectedQuestionOptions = new List<string>();
            selectedChoiceOptions = new List<string>();
            selectedStatistics = new List<string>();

            // storing selected options
            foreach (GenericReportRequest.xml.Option questionOption in request.QPrintRequest.Options.QuestionOptions.OptionCollection)
            {
                selectedQuestionOptions.Add(questionOption.name);
            }

            foreach (GenericReportRequest.xml.Option choiceOption in request.QPrintRequest.Options.ChoiceOptions.OptionCollection)
            {
                selectedChoiceOptions.Add(choiceOption.name);
            }

            foreach (GenericReportRequest.xml.Statistic statistic in request.QPrintRequest.Statistics.StatisticCollection)
            {
                selectedStatistics.Add(statistic.name);
            }

            // retrieving data
            string questionFilter = null; // to filter questions and choices
            // Raw aliases kept for the later membership test, while questionFilter holds them
            // quoted for SQL.
            List<string> questionList = new List<string>();
            if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
            {
                questionFilter = string.Empty;
                foreach (QPQuestion question in request.QPrintRequest.QPQuestions.QPQuestionCollection)
                {
                    string questionAlias = question.alias;
                    // Each alias is wrapped in single quotes with embedded quotes doubled, and a
                    // null alias becomes ''. For aliases Q1 and A'B the string grows to
                    // 'Q1','A''B', with a trailing comma.
                    questionFilter += "'" + (questionAlias ?? string.Empty).Replace("'", "''") + "',";
                    questionList.Add(questionAlias);
                }
                if (questionFilter.Length > 0)
                {
                    // Drops the trailing comma, giving 'Q1','A''B'.
                    questionFilter = questionFilter.Remove(questionFilter.LastIndexOf(','), 1);
                }
                else
                {
                    // With no listed questions the filter becomes null, the same value the Logical
                    // and default selections pass to the queries.
                    questionFilter = null;
                }
            }
            // The PII variable list when the user lacks the PII read permission, otherwise an
            // empty string.
            string excludedQuestions = GetExcludedQuestions(projectId);

            // With textPos all questions are loaded, so the running text position below counts
            // every question; the question list still narrows the output later through the List
            // check in the loop.
            if (selectedQuestionOptions.Contains("textPos")) // textPos contains all the questions
            {
                _questionsDT = questionnaire.GetQuestions(null, excludedQuestions, tranlationLanguage);
            }
            else
            {
                _questionsDT = questionnaire.GetQuestions(questionFilter, excludedQuestions, tranlationLanguage);
            }

            // Choices are needed to display choice options and also to compute Mean or
            // StdDeviation.
            if ((selectedChoiceOptions.Count > 0) || selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation"))
            {
                _choicesDT = questionnaire.GetChoices(projectId, tranlationLanguage, questionFilter);
            }

            // Any selected statistic needs the per-choice frequencies.
            if (selectedStatistics.Count > 0)
            {
                _choicesFreqDT = questionnaire.GetChoicesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            // Responses are loaded for Frequencies or Percentages only when all elements are
            // shown, and always for Mean or StdDeviation; with codes only, Frequencies alone do
            // not load them.
            if (
                (
                    (selectedStatistics.Contains("Frequencies") || selectedStatistics.Contains("Percentages")) &&
                    (elementsStatisticsGroup == GenericReportRequest.xml.Elements.All.ToString())
                ) ||
                selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation")
                    )
            {
                _responsesDT = questionnaire.GetResponses(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                _responsesFreqDT = questionnaire.GetResponsesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            // Matrix lines need totals even without a count statistic, because the matrix helpers
            // use them to decide whether an entry is shown.
            if (selectedStatistics.Contains("Percentages") ||
                selectedStatistics.Contains("TotalQuestionResponses") ||
                request.QPrintRequest.AdditionalOptions.matrixLines)
            {
                // Matrix lines take precedence: GetQuestionFrequency then receives the
                // respondentBase flag, whereas without matrix lines the flag selects the separate
                // respondent-based query.
                if (request.QPrintRequest.AdditionalOptions.matrixLines)
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, respondentBase);
                }
                else if (respondentBase)
                {
                    _totalResponseDT = questionnaire.GetQuestionRespondentBasedFrequency(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                }
                else
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, false);
                }
            }

            // Call results are loaded only when the INT question is to be replaced.
            if (request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                _callResultsDT = questionnaire.GetCallResults(projectId, respondentGroupStatistic, tranlationLanguage, respondentFilter);
                _callResultsTotalDT = questionnaire.GetCallResultsTotal(projectId, respondentGroupStatistic, respondentFilter);
            }
            // With no question rows nothing is built, and both question lists stay as they were.
            if (_questionsDT.Rows.Count > 0)
            {
                // The per-question arrays are cleared once before the loop; inside it they are
                // overwritten only when their source table exists.
                _questionChoices = null;
                _questionResponses = null;
                _totalResponseCount = null;

                // Text positions start at 1 and grow by length times maxAnswers for every row,
                // kept or not. For rows with length 2 and maxAnswers 3, then length 1 and
                // maxAnswers 1, the positions are 1 and 7, and the next would be 8.
                int currentTextPosition = 1;

                foreach (DataRow r in _questionsDT.Rows)
                {
                    var alias = r["label"].ToString();
                    // A DataTable.Select expression matching this question's rows in the other
                    // tables; the alias is inserted as it is.
                    var filterExpression = @"alias = '" + alias + "'";

                    if (_choicesDT != null)
                    {
                        // For INT with replaceINT, the call result rows act as choices, but only
                        // when the choices table was loaded at all; otherwise Choices stays null.
                        if (r["label"].ToString() == "INT" &&
                            request.QPrintRequest.AdditionalOptions.replaceINT && _callResultsDT != null)
                        {
                            _questionChoices = ToDataRowArray(_callResultsDT);
                        }
                        else
                        {
                            _questionChoices = _choicesDT.Select(filterExpression);
                        }
                    }
                    // Responses are sliced per question the same way; without the table the slice
                    // stays null.
                    if (_responsesDT != null)
                    {
                        _questionResponses = _responsesDT.Select(filterExpression);
                    }

                    ExcelQuestion excelQuestion = null;

                    // A question is split into matrix entries only when matrix lines are on and at
                    // least one of its four matrix lengths is positive.
                    if ((request.QPrintRequest.AdditionalOptions.matrixLines) &&
                        (Convert.ToInt32(r["matrixLength"]) > 0 || Convert.ToInt32(r["MatrixLengthL2"]) > 0 || Convert.ToInt32(r["MatrixLengthL3"]) > 0 || Convert.ToInt32(r["MatrixLengthL4"]) > 0))
                    {
                        // The first length is always included, the next three only when positive.
                        // For matrixLength 3, MatrixLengthL2 0, MatrixLengthL3 2 and
                        // MatrixLengthL4 0, the array is [3, 2].
                        List<Int32> lenghtArray = new List<int>();
                        lenghtArray.Add(Convert.ToInt32(r["matrixLength"]));
                        if (Convert.ToInt32(r["MatrixLengthL2"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL2"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL3"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL3"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL4"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL4"]));
                        }

                        // Each MatrixList entry's Value is passed as the matrix number, and the
                        // helper returns the text position advanced by length times maxAnswers.
                        // Three entries of a question with length 2 and maxAnswers 1 therefore
                        // move the position by 6.
                        MatrixList matrixList = new MatrixList(lenghtArray.ToArray());
                        for (int i = 0; i < matrixList.Count; i++)
                        {
                            currentTextPosition = PrepareExcelDataMatrixQuestions(r, excelQuestion, filterExpression, matrixList[i].Value, questionList, currentTextPosition, respondentBase);
                            // The helper creates its own question object, so the local stays null
                            // for the next entry.
                            excelQuestion = null;
                        }
                        // Skips the non-matrix path and its position increment, since the helper
                        // has already advanced the position.
                        continue;
                    }
                    else
                    {
                        // Logical keeps questions that have a skipTo on the question or on any of
                        // its choices; List keeps questions whose alias is in the request; any
                        // other selection keeps every loaded question.
                        if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                        {
                            if (HasSkipTo(r, _questionChoices))
                            {
                                excelQuestion = new ExcelQuestion(r);
                            }
                        }
                        else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                        {
                            if (questionList.Contains(r["label"].ToString()))
                            {
                                excelQuestion = new ExcelQuestion(r);
                            }
                        }
                        else
                        {
                            excelQuestion = new ExcelQuestion(r);
                        }

                        if (excelQuestion != null)
                        {
                            // Added before its properties are set; the list holds the same object,
                            // so the assignments below still show up in it.
                            excelQuestions.Add(excelQuestion);

                            // May be null when no choices table was loaded.
                            excelQuestion.Choices = _questionChoices;

                            if (_choicesFreqDT != null)
                            {
                                excelQuestion.ChoicesFrequencies = _choicesFreqDT.Select(filterExpression);
                            }

                            excelQuestion.Responses = _questionResponses;

                            if (_responsesFreqDT != null)
                            {
                                excelQuestion.ResponsesFrequencies = _responsesFreqDT.Select(filterExpression);
                            }

                            // For INT with replaceINT, the count is the call results total;
                            // otherwise it comes from the totals table and stays 0 when no row
                            // matches.
                            int responseCount = 0;
                            if (r["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
                            {
                                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                                {
                                    responseCount = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                                }
                            }
                            else if (_totalResponseDT != null)
                            {
                                _totalResponseCount = _totalResponseDT.Select(filterExpression);
                                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                                {
                                    // Respondent-based totals take the first matching row, while
                                    // response-based totals add up all matching rows; for RowTotal
                                    // values 40 and 35, the count is 40 or 75 respectively.
                                    if (respondentBase)
                                    {
                                        responseCount = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                                    }
                                    else
                                    {
                                        foreach (var totalResponseCount in _totalResponseCount)
                                        {
                                            responseCount += Convert.ToInt32(totalResponseCount["RowTotal"]);
                                        }
                                    }
                                }
                            }

                            // The same three lists go to every question of this pass.
                            excelQuestion.QuestionDisplayOptions = selectedQuestionOptions;
                            excelQuestion.ChoiceDisplayOptions = selectedChoiceOptions;
                            excelQuestion.StatisticDisplayOptions = selectedStatistics;
                            excelQuestion.HtmlOption = request.Layout.htmlOption;
                            excelQuestion.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                            excelQuestion.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                            // CodesOnly is true only when the elements setting is exactly
                            // CodesOnly.
                            if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                            {
                                excelQuestion.CodesOnly = true;
                            }
                            else
                            {
                                excelQuestion.CodesOnly = false;
                            }
                            excelQuestion.TextPosition = currentTextPosition;
                            excelQuestion.ResponseCount = responseCount;
                            excelQuestion.RespondentBase = respondentBase;
                        }
                    }

                    // Runs for every row that reaches here, including rows the selection dropped.
                    // A DBNull length or maxAnswers makes Convert.ToInt32 throw, which the Build
                    // methods log and turn into null.
                    int length = Convert.ToInt32(r["length"]);
                    int maxAnswers = Convert.ToInt32(r["maxAnswers"]);

                    currentTextPosition += (length * maxAnswers);
                }
            }
        }

        /// <summary>
        /// The same pass as PrepareExcelData, building ExcelQuestion objects into the same list; it
        /// differs only in sending matrix entries through PrepareRTFDataMatrixQuestions. A change
        /// to the selection, table loading or counting rules has to be made in all three
        /// preparation passes to keep the outputs consistent.
        /// </summary>
        private void PrepareRTFData()
        {
            int projectId = 0;

            if (request.Projects.ProjectCollection.Count > 0)
            {
                projectId = request.Projects.ProjectCollection[0].id;
            }

            int questionnaireId = request.QPrintRequest.questionnaireID;
            // The respondent filter is built first; building it also resets the inherited
            // filterDefinition field.
            string respondentFilter = GetRespondentFilter();

            questionnaire = Manager.Questionnaires.GetObject(questionnaireId);

            string tranlationLanguage = request.Layout.dataLanguage;

            string elementsStatisticsGroup = request.QPrintRequest.Statistics.elements.ToString();
            string respondentGroupStatistic = request.QPrintRequest.Statistics.respondents.ToString();
            bool respondentBase = request.QPrintRequest.AdditionalOptions.respondentBase;

            selectedQuestionOptions = new List<string>();
            selectedChoiceOptions = new List<string>();
            selectedStatistics = new List<string>();

            // storing selected options
            foreach (GenericReportRequest.xml.Option questionOption in request.QPrintRequest.Options.QuestionOptions.OptionCollection)
            {
                selectedQuestionOptions.Add(questionOption.name);
            }

            foreach (GenericReportRequest.xml.Option choiceOption in request.QPrintRequest.Options.ChoiceOptions.OptionCollection)
            {
                selectedChoiceOptions.Add(choiceOption.name);
            }

            foreach (GenericReportRequest.xml.Statistic statistic in request.QPrintRequest.Statistics.StatisticCollection)
            {
                selectedStatistics.Add(statistic.name);
            }

            // retrieving data
            string questionFilter = null; // to filter questions and choices
            List<string> questionList = new List<string>();
            if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
            {
                questionFilter = string.Empty;
                foreach (QPQuestion question in request.QPrintRequest.QPQuestions.QPQuestionCollection)
                {
                    string questionAlias = question.alias;
                    questionFilter += "'" + (questionAlias ?? string.Empty).Replace("'", "''") + "',";
                    questionList.Add(questionAlias);
                }
                if (questionFilter.Length > 0)
                {
                    questionFilter = questionFilter.Remove(questionFilter.LastIndexOf(','), 1);
                }
                else
                {
                    questionFilter = null;
                }
            }
            // Questions in the excluded PII list are passed to the question query for this output
            // as well.
            string excludedQuestions = GetExcludedQuestions(projectId);

            if (selectedQuestionOptions.Contains("textPos")) // textPos contains all the questions
            {
                _questionsDT = questionnaire.GetQuestions(null, excludedQuestions, tranlationLanguage);
            }
            else
            {
                _questionsDT = questionnaire.GetQuestions(questionFilter, excludedQuestions, tranlationLanguage);
            }

            if ((selectedChoiceOptions.Count > 0) || selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation"))
            {
                _choicesDT = questionnaire.GetChoices(projectId, tranlationLanguage, questionFilter);
            }

            if (selectedStatistics.Count > 0)
            {
                _choicesFreqDT = questionnaire.GetChoicesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            if (
                (
                    (selectedStatistics.Contains("Frequencies") || selectedStatistics.Contains("Percentages")) &&
                    (elementsStatisticsGroup == GenericReportRequest.xml.Elements.All.ToString())
                ) ||
                selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation")
                    )
            {
                _responsesDT = questionnaire.GetResponses(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                _responsesFreqDT = questionnaire.GetResponsesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            if (selectedStatistics.Contains("Percentages") ||
                selectedStatistics.Contains("TotalQuestionResponses") ||
                request.QPrintRequest.AdditionalOptions.matrixLines)
            {
                if (request.QPrintRequest.AdditionalOptions.matrixLines)
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, respondentBase);
                }
                else if (respondentBase)
                {
                    _totalResponseDT = questionnaire.GetQuestionRespondentBasedFrequency(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                }
                else
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, false);
                }
            }

            if (request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                _callResultsDT = questionnaire.GetCallResults(projectId, respondentGroupStatistic, tranlationLanguage, respondentFilter);
                _callResultsTotalDT = questionnaire.GetCallResultsTotal(projectId, respondentGroupStatistic, respondentFilter);
            }
            if (_questionsDT.Rows.Count > 0)
            {
                _questionChoices = null;
                _questionResponses = null;
                _totalResponseCount = null;

                int currentTextPosition = 1;

                // Each row yields at most one ExcelQuestion on this path, or up to one per matrix
                // entry through the RTF matrix helper.
                foreach (DataRow r in _questionsDT.Rows)
                {
                    var alias = r["label"].ToString();
                    var filterExpression = @"alias = '" + alias + "'";

                    if (_choicesDT != null)
                    {
                        if (r["label"].ToString() == "INT" &&
                            request.QPrintRequest.AdditionalOptions.replaceINT && _callResultsDT != null)
                        {
                            _questionChoices = ToDataRowArray(_callResultsDT);
                        }
                        else
                        {
                            _questionChoices = _choicesDT.Select(filterExpression);
                        }
                    }
                    if (_responsesDT != null)
                    {
                        _questionResponses = _responsesDT.Select(filterExpression);
                    }

                    ExcelQuestion excelQuestion = null;

                    if ((request.QPrintRequest.AdditionalOptions.matrixLines) &&
                        (Convert.ToInt32(r["matrixLength"]) > 0 || Convert.ToInt32(r["MatrixLengthL2"]) > 0 || Convert.ToInt32(r["MatrixLengthL3"]) > 0 || Convert.ToInt32(r["MatrixLengthL4"]) > 0))
                    {
                        // Matrix lengths are collected exactly as in PrepareExcelData, so both
                        // grid outputs split matrix questions the same way.
                        List<Int32> lenghtArray = new List<int>();
                        lenghtArray.Add(Convert.ToInt32(r["matrixLength"]));
                        if (Convert.ToInt32(r["MatrixLengthL2"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL2"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL3"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL3"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL4"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL4"]));
                        }

                        MatrixList matrixList = new MatrixList(lenghtArray.ToArray());
                        for (int i = 0; i < matrixList.Count; i++)
                        {
                            // The RTF helper applies the same count and matrix-number-1 rule as
                            // the Excel helper.
                            currentTextPosition = PrepareRTFDataMatrixQuestions(r, excelQuestion, filterExpression, matrixList[i].Value, questionList, currentTextPosition, respondentBase);
                            excelQuestion = null;
                        }
                        continue;
                    }
                    else
                    {
                        if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                        {
                            if (HasSkipTo(r, _questionChoices))
                            {
                                excelQuestion = new ExcelQuestion(r);
                            }
                        }
                        else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                        {
                            if (questionList.Contains(r["label"].ToString()))
                            {
                                excelQuestion = new ExcelQuestion(r);
                            }
                        }
                        else
                        {
                            excelQuestion = new ExcelQuestion(r);
                        }

                        if (excelQuestion != null)
                        {
                            excelQuestions.Add(excelQuestion);

                            excelQuestion.Choices = _questionChoices;

                            if (_choicesFreqDT != null)
                            {
                                excelQuestion.ChoicesFrequencies = _choicesFreqDT.Select(filterExpression);
                            }

                            excelQuestion.Responses = _questionResponses;

                            if (_responsesFreqDT != null)
                            {
                                excelQuestion.ResponsesFrequencies = _responsesFreqDT.Select(filterExpression);
                            }

                            int responseCount = 0;
                            // An empty call results totals table leaves the INT count at 0.
                            if (r["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
                            {
                                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                                {
                                    responseCount = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                                }
                            }
                            else if (_totalResponseDT != null)
                            {
                                _totalResponseCount = _totalResponseDT.Select(filterExpression);
                                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                                {
                                    if (respondentBase)
                                    {
                                        responseCount = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                                    }
                                    else
                                    {
                                        foreach (var totalResponseCount in _totalResponseCount)
                                        {
                                            responseCount += Convert.ToInt32(totalResponseCount["RowTotal"]);
                                        }
                                    }
                                }
                            }

                            excelQuestion.QuestionDisplayOptions = selectedQuestionOptions;
                            excelQuestion.ChoiceDisplayOptions = selectedChoiceOptions;
                            excelQuestion.StatisticDisplayOptions = selectedStatistics;
                            excelQuestion.HtmlOption = request.Layout.htmlOption;
                            excelQuestion.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                            excelQuestion.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                            if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                            {
                                excelQuestion.CodesOnly = true;
                            }
                            else
                            {
                                excelQuestion.CodesOnly = false;
                            }
                            excelQuestion.TextPosition = currentTextPosition;
                            excelQuestion.ResponseCount = responseCount;
                            excelQuestion.RespondentBase = respondentBase;
                        }
                    }

                    // The running position advances here for single questions and inside the
                    // helper for matrix entries, never in both places for the same row.
                    int length = Convert.ToInt32(r["length"]);
                    int maxAnswers = Convert.ToInt32(r["maxAnswers"]);

                    currentTextPosition += (length * maxAnswers);
                }
            }
        }
        /// <summary>
        /// The HTML preparation pass used by the HTML, Word and RTF-string builders. It mirrors
        /// PrepareExcelData but builds HtmlQuestion objects, sends matrix entries through
        /// PrepareDataMatrixQuestions, and registers a frequency graph for each kept question.
        /// Being public, it can also be called directly before ToHtml or ToHtmlWord.
        /// </summary>
        public void PrepareData()
        {
            int projectId = 0;

            if (request.Projects.ProjectCollection.Count > 0)
            {
                projectId = request.Projects.ProjectCollection[0].id;
            }

            int questionnaireId = request.QPrintRequest.questionnaireID;
            string respondentFilter = GetRespondentFilter();

            questionnaire = Manager.Questionnaires.GetObject(questionnaireId);

            string tranlationLanguage = request.Layout.dataLanguage;

            string elementsStatisticsGroup = request.QPrintRequest.Statistics.elements.ToString();
            string respondentGroupStatistic = request.QPrintRequest.Statistics.respondents.ToString();
            bool respondentBase = request.QPrintRequest.AdditionalOptions.respondentBase;

            selectedQuestionOptions = new List<string>();
            selectedChoiceOptions = new List<string>();
            selectedStatistics = new List<string>();

            // storing selected options
            foreach (GenericReportRequest.xml.Option questionOption in request.QPrintRequest.Options.QuestionOptions.OptionCollection)
            {
                selectedQuestionOptions.Add(questionOption.name);
            }

            foreach (GenericReportRequest.xml.Option choiceOption in request.QPrintRequest.Options.ChoiceOptions.OptionCollection)
            {
                selectedChoiceOptions.Add(choiceOption.name);
            }

            foreach (GenericReportRequest.xml.Statistic statistic in request.QPrintRequest.Statistics.StatisticCollection)
            {
                selectedStatistics.Add(statistic.name);
            }

            // retrieving data
            string questionFilter = null; // to filter questions and choices
            List<string> questionList = new List<string>();
            if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
            {
                questionFilter = string.Empty;
                foreach (QPQuestion question in request.QPrintRequest.QPQuestions.QPQuestionCollection)
                {
                    string questionAlias = question.alias;
                    questionFilter += "'" + (questionAlias ?? string.Empty).Replace("'", "''") + "',";
                    questionList.Add(questionAlias);
                }
                if (questionFilter.Length > 0)
                {
                    questionFilter = questionFilter.Remove(questionFilter.LastIndexOf(','), 1);
                }
                else
                {
                    questionFilter = null;
                }
            }
            string excludedQuestions = GetExcludedQuestions(projectId);

            // As in the other passes, textPos loads the whole question table so that positions
            // count every question.
            if (selectedQuestionOptions.Contains("textPos")) // textPos contains all the questions
            {
                _questionsDT = questionnaire.GetQuestions(null, excludedQuestions, tranlationLanguage);
            }
            else
            {
                _questionsDT = questionnaire.GetQuestions(questionFilter, excludedQuestions, tranlationLanguage);
            }

            if ((selectedChoiceOptions.Count > 0) || selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation"))
            {
                _choicesDT = questionnaire.GetChoices(projectId, tranlationLanguage, questionFilter);
            }

            if (selectedStatistics.Count > 0)
            {
                _choicesFreqDT = questionnaire.GetChoicesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            if (
                (
                    (selectedStatistics.Contains("Frequencies") || selectedStatistics.Contains("Percentages")) &&
                    (elementsStatisticsGroup == GenericReportRequest.xml.Elements.All.ToString())
                ) ||
                selectedStatistics.Contains("Mean") || selectedStatistics.Contains("StdDeviation")
                    )
            {
                _responsesDT = questionnaire.GetResponses(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                _responsesFreqDT = questionnaire.GetResponsesFrequencies(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
            }

            if (selectedStatistics.Contains("Percentages") ||
                selectedStatistics.Contains("TotalQuestionResponses") ||
                request.QPrintRequest.AdditionalOptions.matrixLines)
            {
                if (request.QPrintRequest.AdditionalOptions.matrixLines)
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, respondentBase);
                }
                else if (respondentBase)
                {
                    _totalResponseDT = questionnaire.GetQuestionRespondentBasedFrequency(projectId, respondentGroupStatistic, questionFilter, respondentFilter);
                }
                else
                {
                    _totalResponseDT = questionnaire.GetQuestionFrequency(projectId, respondentGroupStatistic, questionFilter,
                                                                         respondentFilter, false);
                }
            }

            if (request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                _callResultsDT = questionnaire.GetCallResults(projectId, respondentGroupStatistic, tranlationLanguage, respondentFilter);
                _callResultsTotalDT = questionnaire.GetCallResultsTotal(projectId, respondentGroupStatistic, respondentFilter);
            }
            if (_questionsDT.Rows.Count > 0)
            {
                _questionChoices = null;
                _questionResponses = null;
                _totalResponseCount = null;

                int currentTextPosition = 1;

                // Questions are added in table order, which is the order ToHtml writes them.
                foreach (DataRow r in _questionsDT.Rows)
                {
                    var alias = r["label"].ToString();
                    var filterExpression = @"alias = '" + alias + "'";

                    if (_choicesDT != null)
                    {
                        if (r["label"].ToString() == "INT" &&
                            request.QPrintRequest.AdditionalOptions.replaceINT && _callResultsDT != null)
                        {
                            _questionChoices = ToDataRowArray(_callResultsDT);
                        }
                        else
                        {
                            _questionChoices = _choicesDT.Select(filterExpression);
                        }
                    }
                    if (_responsesDT != null)
                    {
                        _questionResponses = _responsesDT.Select(filterExpression);
                    }

                    HtmlQuestion htmlQuestion = null;

                    if ((request.QPrintRequest.AdditionalOptions.matrixLines) &&
                        (Convert.ToInt32(r["matrixLength"]) > 0 || Convert.ToInt32(r["MatrixLengthL2"]) > 0 || Convert.ToInt32(r["MatrixLengthL3"]) > 0 || Convert.ToInt32(r["MatrixLengthL4"]) > 0))
                    {
                        List<Int32> lenghtArray = new List<int>();
                        lenghtArray.Add(Convert.ToInt32(r["matrixLength"]));
                        if (Convert.ToInt32(r["MatrixLengthL2"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL2"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL3"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL3"]));
                        }
                        if (Convert.ToInt32(r["MatrixLengthL4"]) > 0)
                        {
                            lenghtArray.Add(Convert.ToInt32(r["MatrixLengthL4"]));
                        }
                        MatrixList matrixList = new MatrixList(lenghtArray.ToArray());
                        for (int i = 0; i < matrixList.Count; i++)
                        {
                            // The HTML helper also adds a graph for each matrix entry it keeps,
                            // keyed by that entry's matrix number.
                            currentTextPosition = PrepareDataMatrixQuestions(r, htmlQuestion, filterExpression, matrixList[i].Value, questionList, currentTextPosition, respondentBase);
                            htmlQuestion = null;
                        }
                        continue;
                    }
                    else
                    {
                        if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                        {
                            if (HasSkipTo(r, _questionChoices))
                            {
                                htmlQuestion = new HtmlQuestion(r);
                            }
                        }
                        else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                        {
                            if (questionList.Contains(r["label"].ToString()))
                            {
                                htmlQuestion = new HtmlQuestion(r);
                            }
                        }
                        else
                        {
                            htmlQuestion = new HtmlQuestion(r);
                        }

                        if (htmlQuestion != null)
                        {
                            questions.Add(htmlQuestion);

                            htmlQuestion.Choices = _questionChoices;

                            if (_choicesFreqDT != null)
                            {
                                htmlQuestion.ChoicesFrequencies = _choicesFreqDT.Select(filterExpression);
                            }

                            htmlQuestion.Responses = _questionResponses;

                            if (_responsesFreqDT != null)
                            {
                                htmlQuestion.ResponsesFrequencies = _responsesFreqDT.Select(filterExpression);
                            }

                            int responseCount = 0;
                            if (r["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
                            {
                                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                                {
                                    responseCount = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                                }
                            }
                            else if (_totalResponseDT != null)
                            {
                                _totalResponseCount = _totalResponseDT.Select(filterExpression);
                                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                                {
                                    if (respondentBase)
                                    {
                                        responseCount = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                                    }
                                    else
                                    {
                                        foreach (var totalResponseCount in _totalResponseCount)
                                        {
                                            responseCount += Convert.ToInt32(totalResponseCount["RowTotal"]);
                                        }
                                    }
                                }
                            }

                            htmlQuestion.QuestionDisplayOptions = selectedQuestionOptions;
                            htmlQuestion.ChoiceDisplayOptions = selectedChoiceOptions;
                            htmlQuestion.StatisticDisplayOptions = selectedStatistics;
                            htmlQuestion.HtmlOption = request.Layout.htmlOption;
                            htmlQuestion.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                            htmlQuestion.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                            if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                            {
                                htmlQuestion.CodesOnly = true;
                            }
                            else
                            {
                                htmlQuestion.CodesOnly = false;
                            }
                            htmlQuestion.TextPosition = currentTextPosition;
                            htmlQuestion.ResponseCount = responseCount;
                            htmlQuestion.RespondentBase = respondentBase;
                            // The graph is added only after all properties are set, because
                            // AddQuestionGraph reads Choices and MatrixNo from the question.
                            AddQuestionGraph(htmlQuestion, r);
                        }
                    }

                    int length = Convert.ToInt32(r["length"]);
                    int maxAnswers = Convert.ToInt32(r["maxAnswers"]);

                    // Rows dropped by the selection still advance the position here.
                    currentTextPosition += (length * maxAnswers);
                }
            }
        }

        /// <summary>
        /// Builds the ExcelQuestion for one matrix entry and returns the next text position. The
        /// entry is kept only if its total response count is positive or its matrix number is 1,
        /// and then only if the question passes the same selection rules as the main loop. Whether
        /// kept or not, the returned position is the given one plus length times maxAnswers.
        /// </summary>
        private int PrepareExcelDataMatrixQuestions(DataRow _questionData, ExcelQuestion _question, string _filter, long _rpsMatrix, List<string> _questionList, int _currentTextPosition, bool _respondentBase)
        {
            int totalResponse = 0;

            // The number is compared as text below, so only a value that prints as 1 counts as
            // matrix number 1.
            string currentMatrix = Convert.ToString(_rpsMatrix);

            // For the filter alias = 'Q5' and matrix number 2, this gives alias = 'Q5' AND
            // MatrixRow = 2, selecting rows for that entry alone.
            string totalResponseFilter = _filter + " AND MatrixRow = " + currentMatrix;

            // INT with replaceINT uses the same call results total for every matrix entry.
            if (_questionData["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                {
                    totalResponse = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                }
            }
            else if (_totalResponseDT != null)
            {
                // Only the first matching row is read, without the summing that the
                // single-question path does for response-based totals.
                _totalResponseCount = _totalResponseDT.Select(totalResponseFilter);
                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                {
                    totalResponse = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                }
            }

            // Matrix number 1 is kept even with no responses; other entries with a zero count
            // produce no question.
            if ((totalResponse > 0) || (currentMatrix == Convert.ToString(1)))
            {
                if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                {
                    if (HasSkipTo(_questionData, _questionChoices))
                    {
                        _question = new ExcelQuestion(_questionData);
                    }
                }
                else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                {
                    if (_questionList.Contains(_questionData["label"].ToString()))
                    {
                        _question = new ExcelQuestion(_questionData);
                    }
                }
                else
                {
                    _question = new ExcelQuestion(_questionData);
                }
            }

            if (_question != null)
            {
                // Choices and responses are the whole question's rows; only the frequency slices
                // are narrowed to this matrix entry.
                _question.Choices = _questionChoices;

                if (_choicesFreqDT != null)
                {
                    _question.ChoicesFrequencies = _choicesFreqDT.Select(totalResponseFilter);
                }

                _question.Responses = _questionResponses;

                if (_responsesFreqDT != null)
                {
                    _question.ResponsesFrequencies = _responsesFreqDT.Select(totalResponseFilter);
                }

                _question.QuestionDisplayOptions = selectedQuestionOptions;
                _question.ChoiceDisplayOptions = selectedChoiceOptions;
                _question.StatisticDisplayOptions = selectedStatistics;
                _question.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                _question.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                // Every kept entry is marked as a matrix line here, whatever its count; the HTML
                // helper derives this flag from the count instead.
                _question.IsMatrixLine = true;
                _question.MatrixNo = _rpsMatrix;
                // Level is the number of matrix dimensions with a positive length.
                _question.Level = GetLevelCount(_questionData);

                if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                {
                    _question.CodesOnly = true;
                }
                else
                {
                    _question.CodesOnly = false;
                }

                _question.TextPosition = _currentTextPosition;
                _question.ResponseCount = totalResponse;
                _question.RespondentBase = _respondentBase;
                // Added only after all properties are set, and only when the entry was kept.
                excelQuestions.Add(_question);
            }

            // The position advances even when no question was kept, so later positions stay
            // aligned with the questionnaire layout.
            int length = Convert.ToInt32(_questionData["length"]);
            int maxAnswers = Convert.ToInt32(_questionData["maxAnswers"]);

            return (_currentTextPosition + (length * maxAnswers));
        }

        /// <summary>
        /// The RTF counterpart of PrepareExcelDataMatrixQuestions, with identical rules, feeding
        /// the same excelQuestions list.
        /// </summary>
        private int PrepareRTFDataMatrixQuestions(DataRow _questionData, ExcelQuestion _question, string _filter, long _rpsMatrix, List<string> _questionList, int _currentTextPosition, bool _respondentBase)
        {
            int totalResponse = 0;

            string currentMatrix = Convert.ToString(_rpsMatrix);

            string totalResponseFilter = _filter + " AND MatrixRow = " + currentMatrix;

            if (_questionData["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                {
                    totalResponse = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                }
            }
            else if (_totalResponseDT != null)
            {
                _totalResponseCount = _totalResponseDT.Select(totalResponseFilter);
                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                {
                    totalResponse = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                }
            }

            // An entry numbered 1 passes the count check even with zero responses; the selection
            // rules still apply after it.
            if ((totalResponse > 0) || (currentMatrix == Convert.ToString(1)))
            {
                if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                {
                    if (HasSkipTo(_questionData, _questionChoices))
                    {
                        _question = new ExcelQuestion(_questionData);
                    }
                }
                else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                {
                    if (_questionList.Contains(_questionData["label"].ToString()))
                    {
                        _question = new ExcelQuestion(_questionData);
                    }
                }
                else
                {
                    _question = new ExcelQuestion(_questionData);
                }
            }

            if (_question != null)
            {
                _question.Choices = _questionChoices;

                if (_choicesFreqDT != null)
                {
                    _question.ChoicesFrequencies = _choicesFreqDT.Select(totalResponseFilter);
                }

                _question.Responses = _questionResponses;

                if (_responsesFreqDT != null)
                {
                    _question.ResponsesFrequencies = _responsesFreqDT.Select(totalResponseFilter);
                }

                _question.QuestionDisplayOptions = selectedQuestionOptions;
                _question.ChoiceDisplayOptions = selectedChoiceOptions;
                _question.StatisticDisplayOptions = selectedStatistics;
                _question.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                _question.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                // As in the Excel helper, every kept entry is flagged as a matrix line.
                _question.IsMatrixLine = true;
                _question.MatrixNo = _rpsMatrix;
                _question.Level = GetLevelCount(_questionData);

                if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                {
                    _question.CodesOnly = true;
                }
                else
                {
                    _question.CodesOnly = false;
                }

                _question.TextPosition = _currentTextPosition;
                _question.ResponseCount = totalResponse;
                _question.RespondentBase = _respondentBase;
                // Entries go into the shared list in the order PrepareRTFData visits them.
                excelQuestions.Add(_question);
            }

            int length = Convert.ToInt32(_questionData["length"]);
            int maxAnswers = Convert.ToInt32(_questionData["maxAnswers"]);

            // The returned position feeds the next entry's call in PrepareRTFData.
            return (_currentTextPosition + (length * maxAnswers));
        }

        /// <summary>
        /// HTML version of the matrix entry builder: it adds the kept entry to the HTML question
        /// list, registers its graph, and returns the next text position like the spreadsheet
        /// helpers.
        /// </summary>
        private int PrepareDataMatrixQuestions(DataRow _questionData, HtmlQuestion _question, string _filter, long _rpsMatrix, List<string> _questionList, int _currentTextPosition, bool _respondentBase)
        {
            int totalResponse = 0;

            string totalResponseFilter = string.Format(" {0} AND MatrixRow = {1}", _filter, _rpsMatrix);

            if (_questionData["label"].ToString() == "INT" && request.QPrintRequest.AdditionalOptions.replaceINT)
            {
                if (_callResultsTotalDT != null && _callResultsTotalDT.Rows.Count > 0)
                {
                    totalResponse = Convert.ToInt32(_callResultsTotalDT.Rows[0]["Total"]);
                }
            }
            else if (_totalResponseDT != null)
            {
                // As in the spreadsheet helpers, only the first matching totals row gives the
                // entry's count.
                _totalResponseCount = _totalResponseDT.Select(totalResponseFilter);
                if (_totalResponseCount != null && _totalResponseCount.Length > 0)
                {
                    totalResponse = Convert.ToInt32(_totalResponseCount[0]["RowTotal"]);
                }
            }

            // Besides a positive count, four fixed matrix numbers pass here, whereas the
            // spreadsheet helpers accept only 1.
            if ((totalResponse > 0) || (_rpsMatrix == 1 || _rpsMatrix == 10001 || _rpsMatrix == 100010001 || _rpsMatrix == 1000100010001))
            {
                if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.Logical)
                {
                    if (HasSkipTo(_questionData, _questionChoices))
                    {
                        _question = new HtmlQuestion(_questionData);
                    }
                }
                else if (request.QPrintRequest.QPQuestions.selection == QuestionsSelection.List)
                {
                    if (_questionList.Contains(_questionData["label"].ToString()))
                    {
                        _question = new HtmlQuestion(_questionData);
                    }
                }
                else
                {
                    _question = new HtmlQuestion(_questionData);
                }
            }

            if (_question != null)
            {
                _question.Choices = _questionChoices;

                if (_choicesFreqDT != null)
                {
                    _question.ChoicesFrequencies = _choicesFreqDT.Select(totalResponseFilter);
                }

                _question.Responses = _questionResponses;

                if (_responsesFreqDT != null)
                {
                    _question.ResponsesFrequencies = _responsesFreqDT.Select(totalResponseFilter);
                }

                _question.QuestionDisplayOptions = selectedQuestionOptions;
                _question.ChoiceDisplayOptions = selectedChoiceOptions;
                _question.StatisticDisplayOptions = selectedStatistics;
                _question.HtmlOption = request.Layout.htmlOption;
                _question.ReplaceINT = request.QPrintRequest.AdditionalOptions.replaceINT;
                _question.ShowMatrixLines = request.QPrintRequest.AdditionalOptions.matrixLines;
                // Unlike the spreadsheet helpers, an entry kept only for its matrix number and
                // having no responses is not flagged as a matrix line.
                _question.IsMatrixLine = totalResponse != 0;
                _question.MatrixNo = _rpsMatrix;
                _question.Level = GetLevelCount(_questionData);

                if (request.QPrintRequest.Statistics.elements.ToString() == GenericReportRequest.xml.Elements.CodesOnly.ToString())
                {
                    _question.CodesOnly = true;
                }
                else
                {
                    _question.CodesOnly = false;
                }

                _question.TextPosition = _currentTextPosition;
                _question.ResponseCount = totalResponse;
                _question.RespondentBase = _respondentBase;
                questions.Add(_question);
                // The graph key uses this entry's matrix number, so entries of one question get
                // separate graphs.
                AddQuestionGraph(_question, _questionData);
            }

            int length = Convert.ToInt32(_questionData["length"]);
            int maxAnswers = Convert.ToInt32(_questionData["maxAnswers"]);

            return (_currentTextPosition + (length * maxAnswers));
        }

        /// <summary>
        /// Counts the first level plus each further level with a positive length. The levels are
        /// checked independently, so MatrixLengthL2 4, MatrixLengthL3 0 and MatrixLengthL4 2 give
        /// 3.
        /// </summary>
        private static int GetLevelCount(DataRow _dr)
        {
            int levelCount = 1;
            if (Convert.ToInt32(_dr["MatrixLengthL2"]) > 0)
            {
                levelCount++;
            }
            if (Convert.ToInt32(_dr["MatrixLengthL3"]) > 0)
            {
                levelCount++;
            }
            if (Convert.ToInt32(_dr["MatrixLengthL4"]) > 0)
            {
                levelCount++;
            }
            return levelCount;
        }

        /// <summary>
        /// Creates a one-row frequency chart for a question that has at least one choice, when
        /// Frequencies is among the requested statistics, and stores it under the question alias
        /// and matrix number. Questions without choices get no graph.
        /// </summary>
        private void AddQuestionGraph(HtmlQuestion _question, DataRow _questionData)
        {
            if (_questionData != null && _question != null && _question.Choices != null && _question.Choices.Length > 0)
            {
                string questionAlias = string.Empty;
                string questionLabel = string.Empty;
                long matrixNo = _question.MatrixNo;

                // The alias serves both as the graph name and as the fallback legend.
                questionAlias = Convert.ToString(_questionData["Label"]);
                questionLabel = questionAlias;

                // Legend preference is the short label, then the long label, then the alias; null,
                // DBNull and empty all count as missing.
                if (_questionData["shortlabel"] != null &&
                    _questionData["shortlabel"] != DBNull.Value &&
                    !String.IsNullOrEmpty(_questionData["shortlabel"].ToString()))
                {
                    questionLabel = Convert.ToString(_questionData["shortlabel"]);
                }
                else if (_questionData["longlabel"] != null &&
                         _questionData["longlabel"] != DBNull.Value &&
                         !String.IsNullOrEmpty(_questionData["longlabel"].ToString()))
                {
                    questionLabel = Convert.ToString(_questionData["longlabel"]);
                }

                ReportGraphGrid tmpReportGraphic = null;
                // Only the first Frequencies statistic builds a graph; the break ends the loop
                // there.
                foreach (Statistic qPrintRequestStatistic in request.QPrintRequest.Statistics.StatisticCollection)
                {
                    if (qPrintRequestStatistic.name == "Frequencies")
                    {
                        // One row and as many columns as there are choices, although only choices
                        // with a code get a column name.
                        tmpReportGraphic = new ReportGraphGrid(1, _question.Choices.Length);
                        tmpReportGraphic.Name = questionAlias;
                        tmpReportGraphic.RowLegend.Add(questionLabel);

                        int j = 0;
                        foreach (DataRow _dRow in _question.Choices)
                        {
                            // Choices without a code are skipped, and a choice label falls back to
                            // its code when empty.
                            if (_dRow["Code"] != null && _dRow["Code"] != DBNull.Value && !String.IsNullOrEmpty(((string)_dRow["Code"])))
                            {
                                string choiceLabel = !String.IsNullOrEmpty((string)(_dRow["Label"])) ? (string)(_dRow["Label"]) : (string)(_dRow["Code"]);

                                tmpReportGraphic.ColumnName.Add(choiceLabel);
                                if (_choicesFreqDT != null && _choicesFreqDT.Rows.Count > 0)
                                {
                                    // The frequency lookup uses alias and code only, not the
                                    // matrix row, so every entry of a matrix question charts the
                                    // whole question's frequencies.
                                    string currChoiceFiler = String.Format(@" Alias='{0}' AND Code='{1}'",
                                                                            questionAlias,
                                                                            (string)_dRow["Code"]);

                                    DataRow[] _choicesResult = _choicesFreqDT.Select(currChoiceFiler);
                                    if (_choicesResult != null && _choicesResult.Length > 0)
                                    {
                                        // The column index advances only when a frequency row is
                                        // found and written.
                                        tmpReportGraphic.Matrix[0, j++] = Convert.ToDouble(_choicesResult[0]["Frequency"]);
                                    }
                                }
                            }
                        }

                        KeyValuePair<string, long> qKey = new KeyValuePair<string, long>(questionAlias, matrixNo);
                        // A repeated key throws here and aborts the rest of the preparation pass.
                        graphDataGrids.Add(qKey, tmpReportGraphic);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the project's PII variables, as SQL-formatted text, when the user lacks the
        /// CAN_READ_PII permission and such variables exist; otherwise it returns an empty string.
        /// </summary>
        private string GetExcludedQuestions(int projectId)
        {
            String piiVariablesString = Torrira.Business.Project.Installation.GetPiiVariablesSqlFormated(projectId);
            if (!Manager.HasPermissionOnFeature("CAN_READ_PII") && !string.IsNullOrEmpty(piiVariablesString))
            {
                return piiVariablesString;
            }
            return string.Empty;
        }
        /// <summary>
        /// Builds the respondent selection SQL from the inherited case filter. When a filter
        /// definition exists and its equation parses to a result, the filter generator turns it
        /// into a respondent id query that uses the user's time zone; otherwise every respondent is
        /// selected. The filterDefinition field is overwritten as a side effect.
        /// </summary>
        private string GetRespondentFilter()
        {
            this.filterDefinition = null;
            ParsingResult parsingResult = null;

            this.filterDefinition = this.BuildCaseFilter();
            if (this.filterDefinition != null)
            {
                // The time zone is set on the definition before parsing and again before the query
                // is generated.
                EquationParser parser = GetNewParser();
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                parsingResult = parser.ParseEquation(this.filterDefinition.Equation);
            }

            string filter = string.Empty;
            if ((this.filterDefinition != null) && (parsingResult != null))
            {
                ((RespondentFilterParameters)this.filterDefinition).UserTimeZone = this.timeZoneId;
                filter = this.GetFilterGenerator().buildRespondentIdsQuery(string.Empty, parsingResult, (RespondentFilterParameters)this.filterDefinition, false);
            }
            else
            {
                // The fallback selects all respondents, so a missing or unparsed filter counts
                // everyone.
                filter = @"select * from respondent";
            }

            return filter;
        }

        #region Functions For Web

        /// <summary>
        /// Concatenates the header, an optional chart link and each prepared question's HTML in
        /// list order. It reads the questionnaire set by PrepareData, so it must run after that
        /// pass.
        /// </summary>
        public string ToHtml()
        {
            StringBuilder html = new StringBuilder();

            html.Append(CreateReportHeader());
            html.Append(CreateGraphLink());

            foreach (HtmlQuestion _qsn in questions)
            {
                html.Append(_qsn.ToHtml());
            }

            return html.ToString();
        }

        /// <summary>
        /// The link appears only when at least one graph was registered; its alt text is
        /// translated.
        /// </summary>
        private string CreateGraphLink()
        {
            if (graphDataGrids != null && DataGraphics.Count > 0)
            {
                return String.Format(@"<img src=""../icons/Bar-Chart.png"" alt=""{0}"" Class=""Graph"" onclick=""DisplayGraph('');"" /><br/>", Manager.Translate("GenerateChart"));
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the header table with an optional title and description, the project and
        /// questionnaire names, and the execution time. Text from the request and the questionnaire
        /// name are HTML-encoded. The project name is read from the first project directly, so a
        /// request with no projects throws here even though preparation fell back to id 0.
        /// </summary>
        private string CreateReportHeader()
        {
            StringBuilder headerText = new StringBuilder();

            headerText.AppendLine(@"<table class=""reportHeader"">");

            if (!string.IsNullOrEmpty(request.Layout.title))
            {
                headerText.AppendLine("    <tr>");
                headerText.AppendLine(@"        <td align=""left"" style=""width:50%;"">" + Manager.SessionInformationProvider.Translate("Title") + ": " + System.Net.WebUtility.HtmlEncode(request.Layout.title) + @"</td>");
                headerText.AppendLine("    </tr>");
            }
            if (!string.IsNullOrEmpty(request.Layout.description))
            {
                headerText.AppendLine("    <tr>");
                headerText.AppendLine(@"        <td align=""left"" style=""width:50%;"">" + Manager.SessionInformationProvider.Translate("Description") + ": " + System.Net.WebUtility.HtmlEncode(request.Layout.description) + @"</td>");
                headerText.AppendLine("    </tr>");
            }

            headerText.AppendLine("    <tr>");
            headerText.AppendLine(@"        <td align=""left"" style=""width:50%;"">" + Manager.SessionInformationProvider.Translate("Project") + ": " + System.Net.WebUtility.HtmlEncode(request.Projects.ProjectCollection[0].name) + @"</td>");
            headerText.AppendLine("    </tr>");
            headerText.AppendLine(@"    <tr>");
            headerText.AppendLine(@"        <td align=""left"" style=""width:50%;"">" + "Questionnaire: " + System.Net.WebUtility.HtmlEncode(questionnaire.QuestionnaireName) + @"</td>");
            headerText.AppendLine(@"    </tr>");
            headerText.AppendLine(@"    <tr>");

            // addding time
            TimeZoneInfo timeZone = new TimeZoneMap().TimeZoneInfoById(timeZoneId);
            // The current UTC time is converted into the report's time zone and formatted with the
            // current culture.
            DateTime now = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
            string sDateName = now.ToString(CultureInfo.CurrentCulture);
            headerText.AppendLine(@"        <td align=""left"">" + Manager.SessionInformationProvider.Translate("ReportExecutedOn") + ": " + sDateName + "</td>");

            headerText.AppendLine("    </tr>");

            headerText.AppendLine("</table>");
            headerText.AppendLine("<br/>");

            return headerText.ToString();
        }

        #endregion

        #region Functions For Excel

        /// <summary>
        /// Renders the ExcelQuestion list through the Excel renderer: it loads the stylesheet,
        /// builds the grid, adds header lines and returns the renderer's output. Any failure, such
        /// as a missing stylesheet, is logged and yields null.
        /// </summary>
        private object GetExcelReport()
        {
            try
            {
                IReportRenderer renderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL);

                string css = "";
                // The stylesheet is read from the css folder under the application base directory,
                // and its lines are joined with no separator.
                var staticDataFile = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "css\\QPrintStyleSheet.css");
                while (!staticDataFile.EndOfStream)
                {
                    css += staticDataFile.ReadLine();
                }
                staticDataFile.Close();
                renderer.SetCSS(css);

                // The grid is built first, and the header lines are then added to it.
                ReportGrid excelReportGrid = BuildReportGrid();

                if (!string.IsNullOrEmpty(request.Layout.title))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Title"), request.Layout.title));

                if (!string.IsNullOrEmpty(request.Layout.description))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Description"), request.Layout.description));

                // Header lines are plain text with translated labels; unlike the HTML header, they
                // are not HTML-encoded.
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Project"), request.Projects.ProjectCollection[0].name));
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Questionnaire"), questionnaire.QuestionnaireName));

                // addding time
                TimeZoneInfo timeZone = new TimeZoneMap().TimeZoneInfoById(timeZoneId);
                DateTime now = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
                string sDateName = now.ToString(CultureInfo.CurrentCulture);
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("ReportExecutedOn"), sDateName));

                return renderer.GetReport(excelReportGrid);
            }
            catch (Exception Ex)
            {
                ReportLog.Logger.Error("Error occur during the creation of the Qprint Excel Report : " + Ex.Message);
            }
            return null;
        }

        /// <summary>
        /// RTF counterpart of GetExcelReport: it uses the RTF renderer, the Excel-specific
        /// stylesheet and the RTF grid layout, with the same header lines.
        /// </summary>
        private object GetExcelRtfFormatReport()
        {
            try
            {
                IReportRenderer renderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.RTF);

                string css = "";
                var staticDataFile = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "css\\QPrintExcelStyleSheet.css");
                while (!staticDataFile.EndOfStream)
                {
                    css += staticDataFile.ReadLine();
                }
                staticDataFile.Close();
                renderer.SetCSS(css);

                ReportGrid excelReportGrid = BuildReportGridRTF();

                if (!string.IsNullOrEmpty(request.Layout.title))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Title"), request.Layout.title));

                if (!string.IsNullOrEmpty(request.Layout.description))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Description"), request.Layout.description));

                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Project"), request.Projects.ProjectCollection[0].name));
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Questionnaire"), questionnaire.QuestionnaireName));

                // addding time
                TimeZoneInfo timeZone = new TimeZoneMap().TimeZoneInfoById(timeZoneId);
                DateTime now = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
                string sDateName = now.ToString(CultureInfo.CurrentCulture);
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("ReportExecutedOn"), sDateName));

                return renderer.GetReport(excelReportGrid);
            }
            catch (Exception Ex)
            {
                ReportLog.Logger.Error("Error occur during the creation of the Qprint Excel Report : " + Ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Parameterless form that keeps the default sheet name.
        /// </summary>
        private IWorkbook GetExcelWorkBook()
        {
            return GetExcelWorkBook(null);
        }
        /// <summary>
        /// Like GetExcelReport, but it returns the renderer's workbook, casting the EXCEL renderer
        /// to ExcelRenderer to reach GetWorkbook; a failed cast is logged and returns null like any
        /// other error.
        /// </summary>
        private IWorkbook GetExcelWorkBook(string _sheetName)
        {
            try
            {
                IReportRenderer renderer = ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL);

                string css = "";
                var staticDataFile = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "css\\QPrintStyleSheet.css");
                while (!staticDataFile.EndOfStream)
                {
                    css += staticDataFile.ReadLine();
                }
                staticDataFile.Close();
                renderer.SetCSS(css);

                ReportGrid excelReportGrid = BuildReportGrid();

                if (!string.IsNullOrEmpty(request.Layout.title))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Title"), request.Layout.title));

                if (!string.IsNullOrEmpty(request.Layout.description))
                    excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Description"), request.Layout.description));

                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Project"), request.Projects.ProjectCollection[0].name));
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("Questionnaire"), questionnaire.QuestionnaireName));

                // addding time
                TimeZoneInfo timeZone = new TimeZoneMap().TimeZoneInfoById(timeZoneId);
                DateTime now = System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
                string sDateName = now.ToString(CultureInfo.CurrentCulture);
                excelReportGrid.HeaderText.Add(String.Format("{0} : {1}", Manager.Translate("ReportExecutedOn"), sDateName));

                IWorkbook workbook = ((ExcelRenderer)renderer).GetWorkbook(excelReportGrid);
                // Renames only a single-sheet workbook; with several sheets the given name is
                // ignored.
                if (!string.IsNullOrEmpty(_sheetName) && workbook != null && workbook.Worksheets != null && workbook.Worksheets.Count == 1)
                {
                    workbook.Worksheets[0].Name = _sheetName;
                }
                return workbook;
            }
            catch (Exception Ex)
            {
                ReportLog.Logger.Error("Error occur during the creation of the Qprint Excel Report : " + Ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Lays out the report grid. Each question contributes its rows from GetQuestion, followed
        /// by one separator row holding a single line element as wide as the report. Every row is a
        /// list of grid elements placed left to right.
        /// </summary>
        private ReportGrid BuildReportGrid()
        {
            ArrayList _matrixArray = new ArrayList();

            ArrayList _rowArray = new ArrayList();
            ReportGrid.GridElement _newLineElement = new ReportGrid.GridElement();
            _newLineElement.Width = defaultReportLenght;
            _newLineElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Line);
            _newLineElement.ContentType = ReportGrid.GridElement.DataType.Text;
            // The same separator row object is appended after every question.
            _rowArray.Add(_newLineElement);

            foreach (ExcelQuestion _excelQuestion in excelQuestions)
            {
                _matrixArray.AddRange(_excelQuestion.GetQuestion());
                _matrixArray.Add(_rowArray);
            }

            ReportGrid _reportGrid = new ReportGrid();

            // The height is the total row count and the width is the fixed report width.
            _reportGrid.MatrixHeight = _matrixArray.Count;
            _reportGrid.MatrixWidth = defaultReportLenght;

            int i = 0;
            foreach (ArrayList _tmpArr in _matrixArray)
            {
                int j = 0;
                foreach (ReportGrid.GridElement _gridEl in _tmpArr)
                {
                    // Matrix is indexed column first, then row. Each element starts where the
                    // previous one ended, so widths 2 and 3 place elements at columns 0 and 2,
                    // leaving the spanned columns unset.
                    _reportGrid.Matrix[j, i] = _gridEl;
                    j += _gridEl.Width;
                }
                i++;
            }

            return _reportGrid;
        }

        /// <summary>
        /// RTF layout: after each question's GetQuestionRTF rows come an RTF new-line row and then
        /// the separator line row, both full width.
        /// </summary>
        private ReportGrid BuildReportGridRTF()
        {
            ArrayList _matrixArray = new ArrayList();

            ArrayList _rowArray = new ArrayList();
            ReportGrid.GridElement _newLineElement = new ReportGrid.GridElement();
            _newLineElement.Width = defaultReportLenght;
            _newLineElement.ElementTypes.Add(ReportGrid.GridElement.ElementType.Line);
            _newLineElement.ContentType = ReportGrid.GridElement.DataType.Text;
            _rowArray.Add(_newLineElement);

            ArrayList _newLineArray = new ArrayList();
            ReportGrid.GridElement _newLineElement1 = new ReportGrid.GridElement();
            _newLineElement1.Width = defaultReportLenght;
            _newLineElement1.ElementTypes.Add(ReportGrid.GridElement.ElementType.newLineRTFFormat);
            _newLineElement1.ContentType = ReportGrid.GridElement.DataType.Text;
            _newLineArray.Add(_newLineElement1);

            foreach (ExcelQuestion _excelQuestion in excelQuestions)
            {
                // Each question appends its rows, then the shared new-line row object, then the
                // shared separator row object.
                _matrixArray.AddRange(_excelQuestion.GetQuestionRTF());
                _matrixArray.Add(_newLineArray);
                _matrixArray.Add(_rowArray);

            }

            ReportGrid _reportGrid = new ReportGrid();

            _reportGrid.MatrixHeight = _matrixArray.Count;
            _reportGrid.MatrixWidth = defaultReportLenght;

            int i = 0;
            foreach (ArrayList _tmpArr in _matrixArray)
            {
                int j = 0;
                foreach (ReportGrid.GridElement _gridEl in _tmpArr)
                {
                    // Same column-by-width placement as BuildReportGrid.
                    _reportGrid.Matrix[j, i] = _gridEl;
                    j += _gridEl.Width;
                }
                i++;
            }

            return _reportGrid;
        }
        #endregion

        /// <summary>
        /// Checks only the question's own skipTo.
        /// </summary>
        private bool HasSkipTo(DataRow _questionData)
        {
            return HasSkipTo(_questionData, null);
        }
        /// <summary>
        /// True when the question's skipTo is non-empty, otherwise when any choice row has a
        /// non-empty skipTo. DBNull converts to an empty string here, so a null skipTo counts as no
        /// skip.
        /// </summary>
        private bool HasSkipTo(DataRow _questionData, DataRow[] _questionChoices)
        {
            bool hasSkip = false;

            if (_questionData["skipTo"].ToString() != string.Empty)
            {
                hasSkip = true;
            }
            else if (_questionChoices != null)
            {
                for (int i = 0; i < _questionChoices.Length && !hasSkip; i++)
                {
                    if (_questionChoices[i]["skipTo"].ToString() != string.Empty)
                    {
                        hasSkip = true;
                        break;
                    }
                }
            }
            return hasSkip;
        }

        /// <summary>
        /// Copies the table's row references into an array. It returns null rather than an empty
        /// array for a null or empty table, so an INT question with no call results gets null
        /// choices.
        /// </summary>
        private DataRow[] ToDataRowArray(DataTable _table)
        {
            DataRow[] rows = null;

            if (_table != null && _table.Rows.Count > 0)
            {
                rows = new DataRow[_table.Rows.Count];
                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    rows[i] = _table.Rows[i];
                }
            }

            return rows;
        }

        /// <summary>
        /// Word output as bytes: it prepares the HTML data, renders the questions with their Word
        /// markup, wraps them in a page with the Word stylesheet, and encodes the result to UTF-8.
        /// Errors follow the other Build methods: SQL errors are rethrown and others return null.
        /// </summary>
        public object BuildHTMLWordQuestionnaire()
        {
            try
            {
                PrepareData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            byte[] returnvalue = null;
            try
            {
                string html = ToHtmlWord();
                html = ToAddCssToHtmlWord(html);
                returnvalue = HtmlToByteArray(html);
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint HTML generation error: " + ex.Message);
                return null;
            }

            return returnvalue;
        }

        /// <summary>
        /// Same as BuildHTMLWordQuestionnaire, but returns the wrapped page as a string.
        /// </summary>
        public string BuildQuestionnaireFormatRtf()
        {
            try
            {
                PrepareData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            try
            {
                string html = ToHtmlWord();
                html = ToAddCssToHtmlWord(html);
                return html;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint HTML generation error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A full HTML page as UTF-8 bytes, built from ToHtml, which includes the chart link, and
        /// the standard stylesheet.
        /// </summary>
        public object BuildHTMLQuestionnaire()
        {
            try
            {
                PrepareData();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + sqlEx.Message);
                throw sqlEx;
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint data preparation error: " + ex.Message);
                return null;
            }

            byte[] returnvalue = null;
            try
            {
                string html = ToHtml();
                html = ToAddCssToHtml(html);
                returnvalue = HtmlToByteArray(html);
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error("QPrint HTML generation error: " + ex.Message);
                return null;
            }

            return returnvalue;
        }

        /// <summary>
        /// Encoding.UTF8.GetBytes emits no byte order mark; the wrapped pages declare UTF-8 in
        /// their meta tag.
        /// </summary>
        public static byte[] HtmlToByteArray(string _str)
        {
            return System.Text.Encoding.UTF8.GetBytes(_str);
        }
        /// <summary>
        /// Wraps a fragment in a full page, inlining the standard stylesheet in a style element and
        /// placing a line break before and after the content.
        /// </summary>
        private string ToAddCssToHtml(string _html)
        {

            string css = "";
            var staticDataFile = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "css\\QPrintStyleSheet.css");
            while (!staticDataFile.EndOfStream)
            {
                css += staticDataFile.ReadLine();
            }
            staticDataFile.Close();

            StringBuilder html = new StringBuilder();
            html.Append("<html><head><title></title>");
            html.Append("<meta content=\"text/html; charset=UTF-8\" http-equiv=\"Content-Type\"/>");
            html.AppendFormat("<style type=\"text/css\">{0}</style>", css);
            html.Append("</head><body>");
            html.AppendFormat("<br>{0}<br>", _html);
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// The same wrapper, using the Word stylesheet.
        /// </summary>
        private string ToAddCssToHtmlWord(string _html)
        {

            string css = "";
            var staticDataFile = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "css\\QPrintWordStyleSheet.css");
            while (!staticDataFile.EndOfStream)
            {
                css += staticDataFile.ReadLine();
            }
            staticDataFile.Close();

            StringBuilder html = new StringBuilder();
            html.Append("<html><head><title></title>");
            html.Append("<meta content=\"text/html; charset=UTF-8\" http-equiv=\"Content-Type\"/>");
            html.AppendFormat("<style type=\"text/css\">{0}</style>", css);
            html.Append("</head><body>");
            html.AppendFormat("<br>{0}<br>", _html);
            html.Append("</body></html>");
            return html.ToString();
        }

        #region Word

        /// <summary>
        /// Word variant of ToHtml: the header and each question's ToHtmlWord, without the chart
        /// link.
        /// </summary>
        public string ToHtmlWord()
        {
            StringBuilder html = new StringBuilder();
            html.Append(CreateReportHeader());
            foreach (HtmlQuestion _qsn in questions)
            {
                html.Append(_qsn.ToHtmlWord());
            }
            return html.ToString();
        }

        #endregion
    }
}
