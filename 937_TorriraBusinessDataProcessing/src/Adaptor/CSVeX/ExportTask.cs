/*
 * Writes survey respondent data as delimited text. Execute reads the formatting options from the
 * task configuration and writes an optional header line through WriteHeader. It then lets
 * DTSXMLReader parse the source file; the reader calls OnReadRespondent, which writes each
 * respondent's lines through ExportRespondent. For every export variable in list order, the header
 * and row code emit the same columns: a system value, or randomization positions, then either one
 * column per mention or one 0/1 column per choice, optional open-end and viewed-unanswered
 * columns, then variable and choice positions. Every value passes through FormatDataForCsv, which
 * flattens newlines, strips leading formula characters and quotes fields that contain separators.
 * The option fields and the writer are shared state that the other methods expect Execute to have
 * set first.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Model;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.DataProcessing.Extensions;
using Torrira.Business.DataProcessing.Respondent;
using Torrira.SAT.BLL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Torrira.Business.DataProcessing.Adaptor.CSVeX
{
    /// <summary>
    /// Each Execute call overwrites all option fields below, and the header and row writers read
    /// them. Any column added to WriteHeader must be added at the same position in
    /// ExportRespondent, or data lines drift away from their headers.
    /// </summary>
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Line terminator for the header and every data line. Execute falls back to
        /// Environment.NewLine when the configured value is null or empty, so lines are never run
        /// together.
        /// </summary>
        private string endOfLineDelimitor;
        private string fieldDelimitor;
        private string outputEncoding;
        private bool alwaysEncloseFields;
        private bool includeHeader;
        private bool includeQuestionText;
        private bool includeOpenEnds;
        private bool useCodeLabels;
        private string labelLanguage;
        private bool stripHtml;
        private bool dichotomizedMultiple;
        private bool dichotomizedEmptyIfNoAnswer;
        private bool dichotomizedIgnoreChoiceHeader;
        private string defaultViewedUnansweredQuestionCode;
        /// <summary>
        /// CreateEncoder builds this from outputEncoding, and it is wrapped around the caller's
        /// stream. Both fields stay null until Execute reaches them.
        /// </summary>
        private Encoding encoder = null;
        private StreamWriter outputStream = null;
        /// <summary>
        /// Ordered column source for both the header and the rows. Each entry is either a system
        /// variable or a question variable with its matrix index.
        /// </summary>
        private IEnumerable<ExportVariableInfo> variablesToExport;
        /// <summary>
        /// Tells which blocks, questions, variables and choices are randomized and supplies each
        /// respondent's positions for them.
        /// </summary>
        private ExportRandomizationData exportRandomizationData;
        /// <summary>
        /// Column-name pieces: M numbers mention columns, C numbers dichotomized choice columns and
        /// O_ prefixes open-end columns. For example, Q1 with MaxLoopSize 1 and MaxMention 3 gives
        /// Q1_M1, Q1_M2 and Q1_M3, with O_Q1_M1 after Q1_M1 when open ends are included.
        /// </summary>
        private const string SUFFIXE_MENTION = "M";
        private const string SUFFIXE_CHOIX = "C";
        private const string PREFIXE_OPENENDS = "O_";
        /// <summary>
        /// Leading characters that spreadsheets may read as the start of a formula. A leading '-'
        /// is handled separately in StartsWithFormulaChar so that negative numbers survive.
        /// </summary>
        private char[] csvInjectionChars = new char[] { '=', '+', '@', '\t', '\r' };

        public void Execute(int clientId, int projectId, string sourceFileName, Stream output, DTSBaseExportTaskConfiguration config, DTSTaskObserver observer)
        {
            try
            {
                // Base setup runs first because the parameter reads below go through this.config.
                Initialize(clientId, projectId, config, observer);

                fieldDelimitor = this.config.GetStringParameter("FieldDelimitor", ",");
                // Defaults to the web name of the platform default encoding. CreateEncoder later
                // passes this name to Encoding.GetEncoding, which throws for an unknown name; that
                // exception lands in the catch below.
                outputEncoding = this.config.GetStringParameter("Encoding", Encoding.Default.WebName);
                endOfLineDelimitor = this.config.GetStringParameter("EOLDelimitor", Environment.NewLine);
                if ((endOfLineDelimitor == null) || (endOfLineDelimitor.Length == 0))
                {
                    endOfLineDelimitor = Environment.NewLine;
                }
                alwaysEncloseFields = this.config.GetBoolParameter("AlwaysEncloseFields", false);
                includeHeader = this.config.GetBoolParameter("IncludeHeader", true);
                includeQuestionText = this.config.GetBoolParameter("IncludeQuestionText", false);
                includeOpenEnds = this.config.GetBoolParameter("IncludeOpenEnds", false);
                useCodeLabels = this.config.GetBoolParameter("UseCodeLabels", false);
                labelLanguage = this.config.GetStringParameter("LabelLanguage", "");
                stripHtml = this.config.GetBoolParameter("StripHtml", false);
                dichotomizedMultiple = this.config.GetBoolParameter("DichotomizedMultiple", false);
                dichotomizedEmptyIfNoAnswer = this.config.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
                dichotomizedIgnoreChoiceHeader = this.config.GetBoolParameter("DichotomizedIgnoreChoiceHeader", false);

                var questionnaireContext = ContextProvider.GetQuestionnaireContext(clientId, projectId, this.config.UserId);
                // An empty code turns off every viewed-but-unanswered feature: the _VN columns in
                // dichotomized mode and the replacement of empty mention codes.
                defaultViewedUnansweredQuestionCode = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;

                // Built once per run and queried for every column of the header and of each data
                // line.
                exportRandomizationData = new ExportRandomizationData(this.config, clientId, projectId, this.config.UserId);

                // Culture and encoder are set up before the writer exists and before anything is
                // written.
                SetTaskCulture(labelLanguage);
                CreateEncoder();

                // The header and all data lines go through this writer, which wraps the caller's
                // stream with the chosen encoding.
                outputStream = new StreamWriter(output, encoder);
                variablesToExport = variablesCache.GetExportVariables(ExportTaskConfiguration.ExportVariables);

                // The header must be complete before Read starts, because data lines are written
                // from the reader's callback.
                if (includeHeader)
                    WriteHeader();

                DTSXMLReader xmlReader = new DTSXMLReader(sourceFileName, this.config.UserTimeZone);
                // The handler must be attached before Read, since data lines are only written from
                // OnReadRespondent.
                xmlReader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                xmlReader.Read(observer);

                // Any status other than Done counts as failure. The reader's last exception is
                // wrapped and thrown, and the catch below wraps it once more into observer.Error
                // before rethrowing.
                if (xmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
                {
                    observer.Success = true;
                }
                else
                {
                    observer.Success = false;
                    observer.Error = new DTSTaskException(xmlReader.LastException.Message + " \r\n  " + xmlReader.LastException.StackTrace, xmlReader.LastException);
                    throw observer.Error;
                }
            }
            catch (Exception e)
            {
                // Every failure, including the one thrown above, leaves observer.Success false and
                // is rethrown with its original stack.
                observer.Success = false;
                observer.Error = new DTSTaskException(e.Message + " \r\n  " + e.StackTrace, e);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the observer always ends at 100 percent
                // with a termination time even when the export failed.
                Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }
        /// <summary>
        /// Only forwards the archive path to ExtractRespondentAttachedFiles. None of the CSV state
        /// set by Execute is used.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }
        #region Export methods

        /// <summary>
        /// Event handler of complete read of a respondent
        /// </summary>
        /// <param name="_respondent">Respondent item read</param>
        void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            // When Respondents is null, the null-conditional skips collecting the respondent, but
            // its lines are still exported.
            Respondents?.Add(_respondent);
            ExportRespondent(_respondent);
        }

        #region Stream generation

        /// <summary>
        /// Writes the single header line in exactly the column order that ExportRespondent produces
        /// for each line. The first flag decides whether a delimiter goes before the next column
        /// name.
        /// </summary>
        void WriteHeader()
        {
            // These sets make each block and question position column appear once per block or
            // question and matrix, even when several export variables share them. ExportRespondent
            // keeps identical sets for each line.
            var exportedBlocks = new HashSet<BlockMatrixKey>();
            var exportedQuestions = new HashSet<QuestionMatrixKey>();
            bool first = true;
            foreach (var columnInfo in variablesToExport)
            {
                // A system variable gets a single column named after the variable.
                if (columnInfo.IsSystemVariable)
                {
                    if (!first)
                    {
                        outputStream.Write(fieldDelimitor);
                    }
                    first = false;
                    outputStream.Write(FormatDataForCsv(columnInfo.VariableName));
                    continue;
                }

                // An entry that is not a system variable and has no variable info produces no
                // column here; the row code skips it the same way.
                var vInfo = columnInfo.VariableInfo;

                if (vInfo != null)
                {
                    var variable = vInfo.Variable;


                    // The three respondent position columns come before the variable's own
                    // columns, in block, question, variable order.
                    if (exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
                    {
                        if (exportedBlocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = columnInfo.Matrix }))
                        {
                            if (exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                            {
                                // The requested names are <block export name>_P for blocks, <block
                                // export name>_P_<question name> for questions and <question
                                // export name>_P_<variable name> for variables. Each goes through
                                // GetUniqueColumnName with the full variable list.
                                var blockExportName = variable.Question.Block.GetExportBlockName(columnInfo.Matrix);
                                var columnName = GetUniqueColumnName($"{blockExportName}_P", variablesToExport);
                                outputStream.Write(fieldDelimitor + FormatDataForCsv(columnName));
                            }
                        }
                    }
                    if (exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
                    {
                        if (exportedQuestions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = columnInfo.Matrix }))
                        {
                            if (exportRandomizationData.HasQuestionRandomization(variable.Question))
                            {
                                var blockExportName = variable.Question.Block.GetExportBlockName(columnInfo.Matrix);
                                var columnName = GetUniqueColumnName($"{blockExportName}_P_{variable.Question.Name}", variablesToExport);
                                outputStream.Write(fieldDelimitor + FormatDataForCsv(columnName));
                            }
                        }
                    }
                    if (exportRandomizationData.IsRespondentVariableRandomizationPositionExported)
                    {
                        if (exportRandomizationData.HasVariableRandomization(variable))
                        {
                            var questionExportName = variable.Question.GetExportQuestionName(columnInfo.Matrix);
                            var columnName = GetUniqueColumnName($"{questionExportName}_P_{variable.Name}", variablesToExport);
                            outputStream.Write(fieldDelimitor + FormatDataForCsv(columnName));
                        }
                    }

                    // Dichotomized layout: one column per choice instead of one per mention. It
                    // applies only when the option is on, the variable is dichotomizable and it
                    // has a choice list.
                    if (dichotomizedMultiple && vInfo.IsDichotomizable && variable.ChoiceList != null)
                    {
                        // Choices are sorted by Position so the header lines up with the rows,
                        // which sort the same way.
                        var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();
                        var openendBuffer = string.Empty;
                        for (int choiceIdx = 0; choiceIdx < choices.Count(); ++choiceIdx)
                        {
                            // Choices with an empty value can be left out. Numbering still uses
                            // choiceIdx, so skipping the first choice makes the names start at C2.
                            if (dichotomizedIgnoreChoiceHeader && string.IsNullOrEmpty(choices[choiceIdx].Value))
                            {
                                continue;
                            }
                            string fieldName = columnInfo.VariableName;
                            // With MaxLoopSize 1 and MaxMention above 1, an underscore separates
                            // the name from the suffix: Q1 with three choices yields Q1_C1, Q1_C2
                            // and Q1_C3. When MaxMention is 1, no suffix is added.
                            if ((vInfo.MaxLoopSize == 1) && (vInfo.MaxMention > 1))
                            {
                                fieldName += "_";
                            }
                            if (vInfo.MaxMention > 1)
                            {
                                fieldName = fieldName + SUFFIXE_CHOIX + (choiceIdx + 1).ToString();
                            }
                            if (!first)
                            {
                                outputStream.Write(fieldDelimitor);
                            }
                            first = false;

                            // With question text on, the header reads name/question text, followed
                            // by /variable label when a label exists; for example, Q1_C1/Which
                            // brands?/Brands.
                            string headerText = includeQuestionText ? fieldName + "/" + columnInfo.DTSVariable.QuestionText : fieldName;
                            if (includeQuestionText && !string.IsNullOrEmpty(columnInfo.DTSVariable.VariableLabel))
                            {
                                headerText = headerText + "/" + columnInfo.DTSVariable.VariableLabel;
                            }
                            outputStream.Write(FormatDataForCsv(headerText));
                            // Open-end headers are collected and written after all choice columns,
                            // matching the row code, which also buffers open ends until the end of
                            // the group.
                            if (includeOpenEnds && choices[choiceIdx].OpenEnd != OpenEndType.None)
                            {
                                openendBuffer = openendBuffer + fieldDelimitor + FormatDataForCsv(PREFIXE_OPENENDS + fieldName);
                            }
                        }

                        outputStream.Write(openendBuffer);

                        // The _VN column (viewed, not answered) exists only when the survey
                        // defines a default viewed-unanswered code.
                        if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                        {
                            string viewedFieldName = columnInfo.VariableName + "_VN";
                            outputStream.Write(fieldDelimitor + viewedFieldName);
                        }
                    }
                    else
                    {
                        // Ecriture de l'entete des variables de type question avec mention
                        for (int mentionIndex = 1; mentionIndex <= vInfo.MaxMention; mentionIndex++)
                        {
                            // Mention layout has MaxMention columns numbered from 1. When open
                            // ends are included and the variable has an open end, an O_ column
                            // follows each mention column.
                            string fieldName = columnInfo.VariableName;
                            if (vInfo.MaxLoopSize == 1 && vInfo.MaxMention > 1)
                            {
                                fieldName += "_";
                            }
                            if (vInfo.MaxMention > 1)
                            {
                                fieldName = fieldName + SUFFIXE_MENTION + mentionIndex.ToString();
                            }
                            if (!first)
                            {
                                outputStream.Write(fieldDelimitor);
                            }
                            first = false;

                            string headerText = includeQuestionText ? fieldName + "/" + columnInfo.DTSVariable.QuestionText : fieldName;
                            if (includeQuestionText && !string.IsNullOrEmpty(columnInfo.DTSVariable.VariableLabel))
                            {
                                headerText = headerText + "/" + columnInfo.DTSVariable.VariableLabel;
                            }
                            string header = FormatDataForCsv(headerText);
                            outputStream.Write(header);

                            // Entete des variables ouvertes
                            if (includeOpenEnds && (variable.HasOpenEnd))
                            {
                                string headerOpenend = PREFIXE_OPENENDS + fieldName;
                                outputStream.Write(fieldDelimitor);
                                header = FormatDataForCsv(headerOpenend);
                                outputStream.Write(header);
                            }
                        }
                    }

                    // The name is computed even when no variable position column is written,
                    // because it is also the base for choice position columns, such as Q1_P_3 for
                    // a choice whose value is 3.
                    var positionColumnName = GetUniqueColumnName($"{columnInfo.VariableName}_P", variablesToExport);

                    if (exportRandomizationData.IsVariablesPositionsExported)
                    {
                        if (exportRandomizationData.IsVariableRandomized(variable))
                        {
                            outputStream.Write(fieldDelimitor + FormatDataForCsv(positionColumnName));
                        }
                    }

                    // One column per choice in Position order, written only when the variable's
                    // choices are randomized and it has a choice list.
                    if (exportRandomizationData.IsChoicesPositionsExported)
                    {
                        if (exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
                        {
                            var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray(); ;

                            foreach (var choice in choices)
                            {
                                var columnName = GetUniqueColumnName($"{positionColumnName}_{choice.Value}", variablesToExport);
                                outputStream.Write(fieldDelimitor + FormatDataForCsv(columnName));
                            }
                        }
                    }
                }
            }
            // The terminator and flush close the header before the reader produces any data line.
            outputStream.Write(endOfLineDelimitor);
            outputStream.Flush();
        }

        /// <summary>
        /// Writes one line per call of the respondent, with columns in the same order as
        /// WriteHeader. The first and firstMatrix flags decide whether a delimiter precedes each
        /// value.
        /// </summary>
        public void ExportRespondent(DTSXMLRespondent _respondent)
        {
            bool first = true;
            // A respondent with neither attributes nor question responses produces no line at all.
            if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0)
            {
                return;
            }
            bool callCountDefined = true;
            int callsCount = _respondent.CallCount;
            // CallCount 0 still yields one line, but system values then come from GetValue instead
            // of per-call values. For example, CallCount 3 gives three lines whose question
            // columns are identical and whose system columns differ per call.
            if (callsCount == 0)
            {
                callsCount = 1;
                callCountDefined = false;
            }

            // The displayed question and variable sets are loaded once per respondent by its
            // caseId attribute. They are hashed because every column of every line probes them.
            var displayedQuestions = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedQuestions(_respondent.Attributes["caseId"].Value).ToHashSet();
            var displayedVariables = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedVariables(_respondent.Attributes["caseId"].Value).ToHashSet();

            // for every call
            for (int callNum = 1; callNum <= callsCount; callNum++)
            {
                // Reset for each line so that each block and question position is written once per
                // line, as in the header.
                var exportedBlocks = new HashSet<BlockMatrixKey>();
                var exportedQuestions = new HashSet<QuestionMatrixKey>();
                bool firstMatrix = true;
                // for each export variable
                foreach (ExportVariableInfo columnInfo in variablesToExport)
                {
                    var vInfo = columnInfo.VariableInfo;
                    // Records whether the respondent gave any non-empty mention for the variable.
                    // It feeds the _VN flag and is recreated for each column.
                    HashSet<string> dichotomieQuestionAnswered = new HashSet<string>();
                    // if variable is a question
                    if (vInfo != null && !columnInfo.IsSystemVariable)
                    {
                        var variable = vInfo.Variable;
                        // Rows use the same test as the header (option on and variable
                        // dichotomizable), plus a non-null choice list, so the column counts
                        // match.
                        bool outputDichotomy = dichotomizedMultiple && vInfo.IsDichotomizable;
                        // Value for a choice when the respondent has no response for this variable
                        // or matrix: an empty cell if DichotomizedEmptyIfNoAnswer is set,
                        // otherwise 0.
                        string noAnswerLabel = dichotomizedEmptyIfNoAnswer ? string.Empty : "0";

                        if (exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
                        {
                            if (exportedBlocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = columnInfo.Matrix }))
                            {
                                if (exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                                {
                                    // Each position lookup is preceded by its PreLoad call for the
                                    // respondent. The position is written raw after a delimiter,
                                    // without going through FormatDataForCsv.
                                    exportRandomizationData.PreLoadRespondentBlockRandomization(_respondent);
                                    var position = exportRandomizationData.GetRespondentBlockRandomizationPosition(variable.Question.Block, _respondent, columnInfo.Matrix);
                                    outputStream.Write(fieldDelimitor + position.ToString());
                                }
                            }
                        }

                        if (exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
                        {
                            if (exportedQuestions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = columnInfo.Matrix }))
                            {
                                if (exportRandomizationData.HasQuestionRandomization(variable.Question))
                                {
                                    exportRandomizationData.PreLoadRespondentQuestionRandomization(_respondent);
                                    var position = exportRandomizationData.GetRespondentQuestionRandomizationPosition(variable.Question, _respondent, columnInfo.Matrix);
                                    outputStream.Write(fieldDelimitor + position.ToString());
                                }
                            }
                        }

                        if (exportRandomizationData.IsRespondentVariableRandomizationPositionExported)
                        {
                            if (exportRandomizationData.HasVariableRandomization(variable))
                            {
                                exportRandomizationData.PreLoadRespondentVariableRandomization(_respondent);
                                var position = exportRandomizationData.GetRespondentVariableRandomizationPosition(variable, _respondent, columnInfo.Matrix);
                                outputStream.Write(fieldDelimitor + position.ToString());
                            }
                        }

                        if (outputDichotomy && variable.ChoiceList != null)
                        {
                            var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray(); ;
                            var openendBuffer = string.Empty;
                            for (int choiceIdx = 0; choiceIdx < choices.Count(); ++choiceIdx)
                            {
                                var choice = choices[choiceIdx];
                                if (dichotomizedIgnoreChoiceHeader && string.IsNullOrEmpty(choice.Value))
                                {
                                    continue;
                                }
                                bool outputOpenEnd = includeOpenEnds && choice.OpenEnd != OpenEndType.None;
                                if (!first)
                                {
                                    outputStream.Write(fieldDelimitor);
                                }
                                first = false;
                                string code = FormatDataForCsv(noAnswerLabel);
                                // Each open-end choice reserves one delimiter-led slot in the
                                // buffer, filled only when the choice is selected, so the number
                                // of open-end columns stays fixed.
                                if (outputOpenEnd)
                                {
                                    openendBuffer = openendBuffer + fieldDelimitor;
                                }
                                // When a response exists for the matrix, the cell becomes 0 if any
                                // mention is non-empty and empty otherwise, then 1 if a mention
                                // matches the choice value. For example, choices A, B and C with
                                // the single mention b give 0, 1, 0.
                                if (_respondent.QuestionResponses.ContainsKey(columnInfo.DTSVariable.Name))
                                {
                                    DTSXMLQuestionResponse questionResponse = _respondent.QuestionResponses[columnInfo.DTSVariable.Name];
                                    if (questionResponse != null && questionResponse.Matrixs.ContainsKey(columnInfo.Matrix))
                                    {
                                        DTSXMLMention mention = questionResponse.Matrixs[columnInfo.Matrix].Mentions.Values.FirstOrDefault(x => x.RpsContent != "");
                                        code = (mention != null) ? "0" : "";
                                        if (mention != null)
                                        {
                                            dichotomieQuestionAnswered.Add(columnInfo.DTSVariable.Name);
                                        }
                                        // Matching ignores case. The matched mention's open end
                                        // fills the buffer slot reserved above.
                                        var matchedMention = questionResponse.Matrixs[columnInfo.Matrix].Mentions.Values.FirstOrDefault(x => x.RpsContent.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase));
                                        if (matchedMention != null)
                                        {
                                            code = FormatDataForCsv("1");
                                            if (outputOpenEnd)
                                            {
                                                openendBuffer = openendBuffer + FormatDataForCsv(matchedMention.RpsOpenEnd);
                                            }
                                        }
                                    }
                                }
                                outputStream.Write(code);
                            }

                            // Buffered open ends follow all choice columns, matching the header
                            // layout.
                            outputStream.Write(openendBuffer);

                            if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                            {
                                bool isQuestionViewed = displayedQuestions.Contains(columnInfo.VariableInfo.Variable.QuestionId);
                                bool isVariableViewed = displayedVariables.Contains(variable.Name);
                                bool isAnswered = dichotomieQuestionAnswered.Contains(columnInfo.DTSVariable.Name);
                                // The flag is 1 only when both the question and the variable were
                                // displayed and no non-empty mention was found; otherwise it is 0.
                                string isViewedUnanswered = (isQuestionViewed && isVariableViewed && !isAnswered) ? "1" : "0";
                                outputStream.Write(fieldDelimitor + FormatDataForCsv(isViewedUnanswered));
                            }
                        }
                        else
                        {
                            // In the mention layout, a missing response, matrix or mention yields
                            // an empty code and an empty open end.
                            for (int mention = 1; mention <= vInfo.MaxMention; mention++)
                            {
                                string code = "";
                                string openend = "";
                                if (_respondent.QuestionResponses.ContainsKey(columnInfo.DTSVariable.Name))
                                {
                                    DTSXMLQuestionResponse questionResponse = _respondent.QuestionResponses[columnInfo.DTSVariable.Name];
                                    code = GetCodeValue(variable, questionResponse, columnInfo.Matrix, mention);
                                    openend = GetOpenEndValue(questionResponse, columnInfo.Matrix, mention);
                                }
                                if (!first)
                                {
                                    outputStream.Write(fieldDelimitor);
                                }
                                first = false;

                                // An empty code on a displayed question and variable is replaced
                                // by the survey's viewed-unanswered code, which separates
                                // viewed-but-skipped questions from ones never shown.
                                if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode)
                                    && string.IsNullOrEmpty(code)
                                    && displayedQuestions.Contains(columnInfo.VariableInfo.Variable.QuestionId)
                                    && displayedVariables.Contains(variable.Name))
                                {
                                    code = defaultViewedUnansweredQuestionCode;
                                }

                                string formattedOutput = FormatDataForCsv(code);
                                outputStream.Write(formattedOutput);

                                if (includeOpenEnds && (variable.HasOpenEnd))
                                {
                                    openend = openend ?? string.Empty; // Si openend null provoque un erreur sur utilisation Length
                                    // Replacing \r\n as a pair first turns one Windows line break
                                    // into a single space; FormatDataForCsv alone would turn it
                                    // into two.
                                    openend = openend.Replace("\r\n", " ");
                                    openend = openend.Replace("\r", " ");
                                    openend = openend.Replace("\n", " ");
                                    formattedOutput = FormatDataForCsv(openend);
                                    outputStream.Write(fieldDelimitor);
                                    outputStream.Write(formattedOutput);
                                }
                            }
                        }

                        if (exportRandomizationData.IsVariablesPositionsExported)
                        {
                            if (exportRandomizationData.IsVariableRandomized(variable))
                            {
                                // Variable positions follow the value columns, and choice
                                // positions, one per choice in Position order, come last.
                                exportRandomizationData.PreLoadRespondentVariablesData(_respondent);
                                var position = exportRandomizationData.GetRespondentVariablePosition(variable, _respondent, columnInfo.Matrix);
                                outputStream.Write(fieldDelimitor + position.ToString());
                            }
                        }

                        if (exportRandomizationData.IsChoicesPositionsExported)
                        {
                            if (exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
                            {
                                exportRandomizationData.PreLoadRespondentChoicesData(_respondent);
                                var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray(); ;

                                foreach (var choice in choices)
                                {
                                    var position = exportRandomizationData.GetRespondentChoicePosition(variable, choice, _respondent, columnInfo.Matrix);
                                    outputStream.Write(fieldDelimitor + position.ToString());
                                }
                            }
                        }
                    }
                    // if variable is a system variable
                    if (columnInfo.IsSystemVariable)
                    {
                        // write delimitor if needed
                        if (!first || !firstMatrix)
                        {
                            outputStream.Write(fieldDelimitor);
                        }
                        firstMatrix = false;
                        first = false;
                        string valueToExport;
                        if (callCountDefined)
                        {
                            valueToExport = _respondent.GetValueForCall(columnInfo.DTSVariable, callNum, null);
                            // For last-call-date values, only the first ten characters are kept,
                            // with dashes removed; for example, 'AAAA-BB-CC hh:mm' becomes
                            // 'AAAABBCC'.
                            if (((columnInfo.DTSVariable) is DTSExportVariableLastCallDate) && (valueToExport.Length >= 10))
                            {
                                valueToExport = valueToExport.Substring(0, 10).Replace("-", "");
                            }
                        }
                        else
                        {
                            valueToExport = _respondent.GetValue(columnInfo.DTSVariable);
                        }
                        // The value is clipped to the variable's field length before CSV
                        // formatting, so quotes added by FormatDataForCsv do not count against
                        // that length.
                        valueToExport = FormatField(valueToExport, columnInfo.DTSVariable.FieldLength);
                        var formattedOutput = FormatDataForCsv(valueToExport);
                        outputStream.Write(formattedOutput);
                        first = false;
                    }
                }
                // Each line is flushed when complete, and first is reset so the next call's line
                // starts without a leading delimiter.
                outputStream.Write(endOfLineDelimitor);
                outputStream.Flush();
                first = true;
            }
        }
        #endregion

        #region Variable value handling

        /// <summary>
        /// Gets value code / open-end.
        /// </summary>
        public string GetCodeValue(IVariable variable, DTSXMLQuestionResponse _response, int _matrixIndex, int _mentionIndex)
        {
            // Returns an empty string when the matrix or mention is absent or the content is
            // blank. Binary variables return a fixed placeholder instead of their content.
            if (_response.Matrixs.ContainsKey(_matrixIndex) && _response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                string value = _response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsContent;
                if (value.Trim().Length > 0)
                {
                    if (variable.DataTypeEnum == VariableDataType.Binary)
                    {
                        return "(Binary Data)";
                    }
                    // With code labels on, the label replaces the code only when the variable has
                    // choices or no open end and the label found is not blank. Otherwise the raw
                    // code is returned; for example, code 2 labelled Yes gives Yes, and code 9
                    // with no label gives 9.
                    if (useCodeLabels && (variable.ChoiceList != null))
                    {
                        // Si la variable a au moins une modalité où si elle n'est pas ouverte ...
                        if ((variable.ChoiceList.Choices.Count() != 0) || !variable.HasOpenEnd)
                        {
                            string label = null;

                            // Gestion des choix classique pour ne pas éxécuter ce bouts de code lorsque
                            // la question est "OpenEnd only"
                            IChoice choice = variable.ChoiceList.GetByValue(value);
                            label = GetChoiceText(choice, labelLanguage);

                            // Si on a pas de label pour le code, on utilise le code lui-même.
                            if (label != null && label.Trim().Length > 0)
                            {
                                return label;
                            }
                        }
                    }
                    return value;
                }
            }
            return "";
        }

        public string GetOpenEndValue(DTSXMLQuestionResponse _response, int _matrixIndex, int _mentionIndex)
        {
            // Null open ends become empty strings, so callers get an empty string for any missing
            // matrix, mention or open end.
            if ((_response.Matrixs.ContainsKey(_matrixIndex) && _response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex)))
            {
                return _response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd ?? string.Empty;
            }
            return "";
        }

        #endregion

        #endregion

        /// <summary>
        /// Encoding.GetEncoding throws for a name it does not know. Execute calls this inside its
        /// try, so that failure is reported through the observer.
        /// </summary>
        void CreateEncoder()
        {
            // create encoder
            encoder = Encoding.GetEncoding(outputEncoding);
        }

        #region Properties

        /// <summary>
        /// Format identifier reported by this task.
        /// </summary>
        public override string SupportedFormat
        {
            get { return "CSVeX"; }
        }

        /// <summary>
        /// The configuration of the task.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // A plain cast, so a config of any other type throws InvalidCastException.
            get
            {
                return (DTSBaseExportTaskConfiguration)config;
            }
        }

        #endregion

        #region Formatting

        /// <summary>
        /// Every written value passes through here. After optional HTML stripping, null becomes an
        /// empty field or "" depending on AlwaysEncloseFields. Otherwise newlines become spaces,
        /// leading formula characters are removed and the result is quoted as needed.
        /// </summary>
        string FormatDataForCsv(string fieldValue)
        {
            if (stripHtml)
            {
                fieldValue = StripHTMLFromText(fieldValue);
            }
            if (fieldValue is null)
            {
                if (alwaysEncloseFields)
                {
                    return "\"\""; // empty field
                }
                else
                {
                    return "";
                }
            }
            else
            {
                // strip out new lines from field value
                fieldValue = fieldValue.Replace("\n", " ").Replace("\r", " ");
                // remove the csv injection char because the user will add it if needed
                fieldValue = RemoveCSVInjectionChar(fieldValue);

                // Quoting is triggered by a comma, a double quote or any character of the
                // configured delimiter, even when the delimiter is not a comma. Inner quotes are
                // doubled; for example, a;"b" with delimiter ; becomes "a;""b""".
                string delimitorTest = ",\"" + fieldDelimitor;
                if (fieldValue.IndexOfAny(delimitorTest.ToCharArray()) != -1)
                {
                    return "\"" + fieldValue.Replace("\"", "\"\"") + "\"";
                }
                else
                {
                    // This wraps without doubling quotes because this branch is only reached when
                    // the value holds no quote.
                    if (alwaysEncloseFields)
                    {
                        return "\"" + fieldValue + "\"";
                    }
                    else
                    {
                        return fieldValue;
                    }
                }
            }
        }
        /// <summary>
        /// Drops leading formula characters one at a time until none leads or a single character
        /// remains. For example, '=+SUM(A1)' becomes 'SUM(A1)', '==' becomes '=' and a lone '='
        /// stays.
        /// </summary>
        private string RemoveCSVInjectionChar(string fieldValue)
        {
            string valueWithoutInjection = fieldValue;
            while (valueWithoutInjection.Length > 1 && StartsWithFormulaChar(valueWithoutInjection))
            {
                valueWithoutInjection = valueWithoutInjection.Substring(1);
            }
            return valueWithoutInjection;
        }

        private bool StartsWithFormulaChar(string value)
        {
            // The caller's loop ensures at least two characters, so value[0] exists.
            if (csvInjectionChars.Contains(value[0]))
            {
                return true;
            }
            // A leading minus is kept when the whole value parses as a number in the current or
            // the invariant culture. For example, -1.5 and -1,000 stay, while -cmd loses its dash.
            if (value[0] == '-')
            {
                const NumberStyles styles = NumberStyles.Float | NumberStyles.AllowThousands;
                return !double.TryParse(value, styles, CultureInfo.CurrentCulture, out _)
                    && !double.TryParse(value, styles, CultureInfo.InvariantCulture, out _);
            }
            return false;
        }

        /// <summary>
        /// Truncates from the right when the length is positive; for example, ABCDEFG with length 4
        /// gives ABCD. A zero or negative length leaves the value whole.
        /// </summary>
        string FormatField(string _value, int _fieldLength)
        {
            // right clipping to _fieldLength
            if ((_fieldLength > 0) && (_value.Length > _fieldLength))
            {
                _value = _value.Substring(0, _fieldLength);
            }

            return _value;
        }

        #endregion
    }
}
