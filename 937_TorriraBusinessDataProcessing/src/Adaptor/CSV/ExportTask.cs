/*
 * Turns respondent data from a source file into delimited text. Execute reads the formatting
 * options from the task configuration and opens a StreamWriter over the caller's stream. It writes
 * an optional header row, then lets a DTSXMLReader raise one event per respondent, and each event
 * becomes one or more rows. The header side (WriteHeader, WriteQuestionTypeHeader) and the row
 * side (ExportRespondent, WriteSystemVariable, WriteQuestionVariable) walk the same
 * variablesToExport list with the same flags and the same block/question de-duplication, so their
 * columns line up only while both sides are changed together. Every text cell passes through
 * FormatDataForCsv for quoting and leading-character stripping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.DataProcessing.Extensions;
using Torrira.Business.DataProcessing.Respondent;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Adaptor.CSV
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// These settings fields are filled at the start of Execute and read by every writing
        /// method, so nothing may be written before Execute has assigned them.
        /// </summary>
        private string endOfLineDelimitor;
        private string fieldDelimitor;
        private string outputEncoding;
        /// <summary>
        /// When true, FormatDataForCsv wraps every value in double quotes, including null values,
        /// which become "".
        /// </summary>
        private bool alwaysEncloseFields;
        private bool includeHeader;
        private bool includeQuestionText;
        private bool includeOpenEnds;
        private bool extractCallHistoric;
        /// <summary>
        /// When true, all open-end texts of a variable go into one O_ column instead of one column
        /// per choice or mention.
        /// </summary>
        private bool mergeMultipleOpenEnd;
        private bool useCodeLabels;
        private string labelLanguage;
        private bool stripHtml;
        private bool dichotomizedMultiple;
        /// <summary>
        /// In dichotomized columns, selects "" instead of "0" for choices of a question that has no
        /// response in that matrix.
        /// </summary>
        private bool dichotomizedEmptyIfNoAnswer;
        /// <summary>
        /// Passed to the StreamWriter so that disposing it at the end of Execute can leave the
        /// caller's stream open.
        /// </summary>
        private bool leaveOpen;
        /// <summary>
        /// Written in place of a blank single-column answer; null from the survey options becomes
        /// an empty string.
        /// </summary>
        private string defaultViewedUnansweredQuestionCode;

        /// <summary>
        /// Built by CreateEncoder from outputEncoding; Encoding.GetEncoding throws for an unknown
        /// name, which Execute's catch reports.
        /// </summary>
        private Encoding encoder;
        /// <summary>
        /// Only valid inside the using block in Execute; the header and respondent writers all
        /// write through it.
        /// </summary>
        private StreamWriter outputStream;
        /// <summary>
        /// The ordered column source for both the header and every data row; the same order drives
        /// both.
        /// </summary>
        private IEnumerable<ExportVariableInfo> variablesToExport;
        private ExportRandomizationData exportRandomizationData;

        private const string SUFFIXE_MENTION = "M";
        private const string SUFFIXE_CHOIX = "C";
        private const string PREFIXE_OPENENDS = "O_";
        private const string MERGEMULTIPLEOPENEND_PARAM = "MergeMultipleOpenEnd";
        /// <summary>
        /// Character buffer size for the StreamWriter; each row is also flushed explicitly after it
        /// is written.
        /// </summary>
        private const int BufferSize = 4096;

        public void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            try
            {
                Initialize(_clientId, _projectId, _config, _observer);

                // Each option has a default, so a configuration missing a key still yields a
                // usable export, for example comma-separated text with a header row.
                fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");
                outputEncoding = config.GetStringParameter("Encoding", Encoding.Default.WebName);
                endOfLineDelimitor = config.GetStringParameter("EOLDelimitor", Environment.NewLine);
                // An explicitly empty EOL setting would run all rows together, so it falls back to
                // the platform newline.
                if (String.IsNullOrEmpty(endOfLineDelimitor))
                    endOfLineDelimitor = Environment.NewLine;

                alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", false);
                includeHeader = config.GetBoolParameter("IncludeHeader", true);
                includeQuestionText = config.GetBoolParameter("IncludeQuestionText", false);
                includeOpenEnds = config.GetBoolParameter("IncludeOpenEnds", false);
                extractCallHistoric = config.GetBoolParameter("IncludeCallHistory", false); ///  inclusion donné historique d'appel
                mergeMultipleOpenEnd = config.GetBoolParameter(MERGEMULTIPLEOPENEND_PARAM, false);
                useCodeLabels = config.GetBoolParameter("UseCodeLabels", false);
                labelLanguage = config.GetStringParameter("LabelLanguage", "");
                stripHtml = config.GetBoolParameter("StripHtml", false);
                dichotomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
                dichotomizedEmptyIfNoAnswer = config.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
                leaveOpen = config.GetBoolParameter("LeaveOpen", false);
                // Read once per run, because WriteQuestionVariable substitutes this code for every
                // blank answer.
                defaultViewedUnansweredQuestionCode = ContextProvider.GetQuestionnaireContext(_clientId, _projectId, config.UserId).QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;
                exportRandomizationData = new ExportRandomizationData(config, _clientId, _projectId, config.UserId);

                // Applied before any value is formatted, so culture-dependent text such as labels
                // and numeric checks use the label language.
                SetTaskCulture(labelLanguage);

                CreateEncoder();
                // Rows are written from inside the reader's event, so the stream must stay open
                // until Read returns, which is why the read happens inside this using block.
                using (outputStream = new StreamWriter(_output, encoder, BufferSize, leaveOpen))
                {
                    // Resolved before the header, because WriteHeader and every ExportRespondent
                    // call iterate this same sequence.
                    this.variablesToExport = this.variablesCache.GetExportVariables(ExportTaskConfiguration.ExportVariables);

                    if (includeHeader)
                        WriteHeader();

                    var dtsReader = new DTSXMLReader(_sourceFileName, config.UserTimeZone);
                    // Subscribed before Read, since rows are produced only through this event
                    // while Read is running.
                    dtsReader.OnRespondentRead += OnReadRespondent;
                    dtsReader.Read(observer);
                    if (dtsReader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
                        observer.Success = true;
                    else
                    {
                        observer.Success = false;
                        // The reader stops with a status rather than throwing, so its recorded
                        // exception is turned into a task error and thrown here; the catch below
                        // then records it again and rethrows.
                        observer.Error = new DTSTaskException(dtsReader.LastException.Message + " \r\n  " + dtsReader.LastException.StackTrace, dtsReader.LastException);
                        throw observer.Error;
                    }
                }
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
                // Rethrows the original exception after the observer has been updated, so callers
                // see both the observer state and the failure.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the observer always ends with a termination
                // time and 100 percent progress.
                Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }

        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        /// <summary>
        /// Handler for each respondent parsed by the reader: it keeps the respondent when a
        /// Respondents collection exists, then writes its rows immediately.
        /// </summary>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            if (this.Respondents != null)
                this.Respondents.Add(_respondent);
            ExportRespondent(_respondent);
        }

        private void WriteHeader()
        {
            // These sets make block and question position columns appear only once per block or
            // question and matrix, mirroring the fresh sets ExportRespondent creates for each row.
            var blocks = new HashSet<BlockMatrixKey>();
            var questions = new HashSet<QuestionMatrixKey>();
            var firstIteration = true;
            foreach (ExportVariableInfo exportVariableInfo in this.variablesToExport)
            {
                if (exportVariableInfo.IsSystemVariable)
                {
                    // The delimiter goes before every column except the first, so no row starts or
                    // ends with a stray delimiter from this path.
                    if (!firstIteration)
                        this.outputStream.Write(fieldDelimitor);
                    firstIteration = false;
                    this.outputStream.Write(exportVariableInfo.VariableName);
                }
                else
                {
                    // The question path handles its own delimiters from the flag passed in; after
                    // it returns at least one column exists, so the flag is cleared here.
                    this.WriteQuestionTypeHeader(exportVariableInfo, blocks, questions, firstIteration);
                    firstIteration = false;
                }
            }
            this.outputStream.Write(endOfLineDelimitor);
            this.outputStream.Flush();
        }

        /// <summary>
        /// Writes the header cells for one question variable in the same order
        /// WriteQuestionVariable writes its values: randomization positions, the answer column or
        /// columns, open-end columns, then variable and choice position columns.
        /// </summary>
        private void WriteQuestionTypeHeader(ExportVariableInfo exportVariableInfo, HashSet<BlockMatrixKey> blocks, HashSet<QuestionMatrixKey> questions, bool _firstIteration)
        {
            if (exportVariableInfo != null && exportVariableInfo.VariableInfo != null)
            {
                VariableInfo variableInfo = exportVariableInfo.VariableInfo;
                IVariable variable = variableInfo.Variable;
                if (variable != null)
                {
                    if (this.exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
                    {
                        // HashSet.Add returns false for a block and matrix pair already seen, so
                        // the block position column is emitted only at its first variable; for
                        // example two variables of one block in matrix 1 give a single <block>_P
                        // column.
                        if (blocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = exportVariableInfo.Matrix }))
                        {
                            if (this.exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                            {
                                var blockName = variable.Question.Block.GetExportBlockName(exportVariableInfo.Matrix);
                                // Position columns are written with a leading delimiter rather
                                // than through the first-column flag.
                                var columnName = this.GetUniqueColumnName(string.Format("{0}_P", blockName), this.variablesToExport);
                                this.outputStream.Write(this.fieldDelimitor + this.FormatDataForCsv(columnName));
                            }
                        }
                    }

                    if (this.exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
                    {
                        if (questions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = exportVariableInfo.Matrix }))
                        {
                            if (this.exportRandomizationData.HasQuestionRandomization(variable.Question))
                            {
                                var blockName = variable.Question.Block.GetExportBlockName(exportVariableInfo.Matrix);
                                var columnName = this.GetUniqueColumnName(string.Format("{0}_P_{1}", blockName, variable.Question.Name), this.variablesToExport);
                                this.outputStream.Write(this.fieldDelimitor + this.FormatDataForCsv(columnName));
                            }
                        }
                    }

                    if (this.exportRandomizationData.IsRespondentVariableRandomizationPositionExported)
                    {
                        if (this.exportRandomizationData.HasVariableRandomization(variable))
                        {
                            var variableName = variable.Question.GetExportQuestionName(exportVariableInfo.Matrix);
                            var columnName = this.GetUniqueColumnName(string.Format("{0}_P_{1}", variableName, variable.Name), this.variablesToExport);
                            this.outputStream.Write(this.fieldDelimitor + this.FormatDataForCsv(columnName));
                        }
                    }


                    // Dichotomized mode writes one 0/1 column per choice; this condition must
                    // match the one WriteQuestionVariable uses to choose the same mode.
                    if (dichotomizedMultiple && variableInfo.IsDichotomizable)
                    {
                        // Choices are sorted by Position so column i+1 refers to the same choice
                        // in the header and in every row.
                        var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();
                        string openEndCols = string.Empty;
                        for (int i = 0; i < choices.Count(); i++)
                        {
                            string columnName = exportVariableInfo.VariableName + "_";
                            // For example, variable Q1 with three choices gives Q1_C1, Q1_C2 and
                            // Q1_C3.
                            columnName += SUFFIXE_CHOIX + (i + 1);

                            if (!_firstIteration)
                                outputStream.Write(fieldDelimitor);

                            _firstIteration = false;

                            // With question text on, a cell reads like Q1_C1/question text/label,
                            // with the label part added only when one exists.
                            string val = includeQuestionText ? columnName + "/" + exportVariableInfo.DTSVariable.QuestionText : columnName;
                            if (includeQuestionText && !String.IsNullOrEmpty(exportVariableInfo.DTSVariable.VariableLabel))
                                val += "/" + exportVariableInfo.DTSVariable.VariableLabel;

                            val = FormatDataForCsv(val);
                            outputStream.Write(val);

                            // Open-end column names are collected and written after all the choice
                            // columns, in the same position the row writer appends their values.
                            if (includeOpenEnds && choices[i].OpenEnd != OpenEndType.None && !mergeMultipleOpenEnd)
                                openEndCols += fieldDelimitor + FormatDataForCsv(PREFIXE_OPENENDS + columnName);
                        }
                        // With merging on, one O_ column is written even if IncludeOpenEnds is
                        // off; the row writer always writes a matching cell in that mode.
                        if (mergeMultipleOpenEnd)
                        {
                            var exportName = PREFIXE_OPENENDS + exportVariableInfo.VariableName;
                            outputStream.Write(fieldDelimitor);
                            outputStream.Write(FormatDataForCsv(exportName));
                        }
                        else
                            outputStream.Write(openEndCols);
                    }
                    else
                    {
                        string columnName = exportVariableInfo.VariableName;

                        // The caller clears the first-column flag after this method returns, so it
                        // is not updated here.
                        if (!_firstIteration)
                            outputStream.Write(fieldDelimitor);
                        string val = includeQuestionText ? columnName + "/" + exportVariableInfo.DTSVariable.QuestionText : columnName;
                        if (includeQuestionText && !String.IsNullOrEmpty(exportVariableInfo.DTSVariable.VariableLabel))
                            val += "/" + exportVariableInfo.DTSVariable.VariableLabel;

                        val = FormatDataForCsv(val);
                        outputStream.Write(val);

                        if (includeOpenEnds && variable.HasOpenEnd)
                            if (mergeMultipleOpenEnd)
                            {
                                var exportName = PREFIXE_OPENENDS + exportVariableInfo.VariableName;
                                outputStream.Write(fieldDelimitor);
                                val = FormatDataForCsv(exportName);
                                outputStream.Write(val);
                            }
                            else
                            {
                                // One open-end column per mention; for example, MaxMention 3 with
                                // MaxLoopSize 1 gives O_Q1, O_Q1_M2 and O_Q1_M3, while a larger
                                // loop size drops the underscore, giving O_Q1M2.
                                for (int i = 1; i <= variableInfo.MaxMention; i++)
                                {
                                    string openendName = PREFIXE_OPENENDS + exportVariableInfo.VariableName;
                                    if (variableInfo.MaxLoopSize == 1 && i > 1 && !mergeMultipleOpenEnd)
                                        openendName += "_";
                                    if (i > 1 && !mergeMultipleOpenEnd)
                                        openendName += SUFFIXE_MENTION + i;
                                    outputStream.Write(fieldDelimitor);
                                    val = FormatDataForCsv(openendName);
                                    outputStream.Write(val);
                                }
                            }

                    }
                    // Also serves as the prefix of the choice position columns below; for example,
                    // choice value 3 of Q1 would be named from Q1_P_3.
                    var variableColumnName = this.GetUniqueColumnName(string.Format("{0}_P", exportVariableInfo.VariableName), this.variablesToExport);
                    if (this.exportRandomizationData.IsVariablesPositionsExported && this.exportRandomizationData.IsVariableRandomized(variable))
                    {
                        this.outputStream.Write(this.fieldDelimitor + this.FormatDataForCsv(variableColumnName));
                    }
                    if (this.exportRandomizationData.IsChoicesPositionsExported && this.exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
                    {
                        foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                        {
                            var choiceColumnName = this.GetUniqueColumnName(string.Format("{0}_{1}", variableColumnName, choice.Value), this.variablesToExport);
                            this.outputStream.Write(this.fieldDelimitor + this.FormatDataForCsv(choiceColumnName));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the data rows for one respondent, walking variablesToExport exactly as
        /// WriteHeader does.
        /// </summary>
        public void ExportRespondent(DTSXMLRespondent _respondent)
        {
            // A respondent with neither attributes nor responses produces no row at all.
            if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0)
                return;

            bool useCalls = true;
            int count = _respondent.CallCount;
            // With call history on and, for example, CallCount 3, three rows are written; system
            // variables take each call's value, and question columns repeat the same answers on
            // every row.
            if (count == 0 || !extractCallHistoric)
            {
                count = 1;
                useCalls = false;
            }

            for (int i = 1; i <= count; i++)
            {
                // Fresh de-duplication sets for each row, so each row gets its block and question
                // position cells again.
                var blocks = new HashSet<BlockMatrixKey>();
                var questions = new HashSet<QuestionMatrixKey>();
                var firstIteration = true;
                foreach (ExportVariableInfo exportVariableInfo in variablesToExport)
                {
                    if (exportVariableInfo.IsSystemVariable)
                    {
                        // Each writer returns the updated first-column flag, which the next
                        // variable needs to decide whether to write a leading delimiter.
                        firstIteration = WriteSystemVariable(_respondent, exportVariableInfo, i, useCalls, firstIteration);
                    }
                    else
                    {
                        firstIteration = WriteQuestionVariable(_respondent, exportVariableInfo, blocks, questions, firstIteration);
                    }
                }

                this.outputStream.Write(endOfLineDelimitor);
                // Flushing per row pushes each respondent to the output as soon as it is read.
                this.outputStream.Flush();

            }
        }

        /// <summary>
        /// Writes one system variable cell and always returns false, since a column now exists in
        /// the row.
        /// </summary>
        private bool WriteSystemVariable(DTSXMLRespondent _respondent, ExportVariableInfo exportVariableInfo, int _callIndex, bool _useCalls, bool _firstIteration)
        {
            if (!_firstIteration)
                outputStream.Write(fieldDelimitor);
            _firstIteration = false;
            string val = String.Empty;
            if (_useCalls)
            {
                val = _respondent.GetValueForCall(exportVariableInfo.DTSVariable, _callIndex);
                if (exportVariableInfo.DTSVariable is DTSExportVariableLastCallDate)
                {
                    // Keeps only the first ten characters and removes hyphens, so a value
                    // beginning yyyy-MM-dd is written as yyyyMMdd; shorter values pass through
                    // unchanged.
                    if (val.Length >= 10)
                        val = val.Substring(0, 10).Replace("-", "");
                }
            }
            else
                val = _respondent.GetValue(exportVariableInfo.DTSVariable);
            val = FormatDataForCsv(val);
            outputStream.Write(val);

            return _firstIteration;
        }

        /// <summary>
        /// Writes the cells for one question variable in the order WriteQuestionTypeHeader names
        /// them; a null variable writes nothing here, in the same way the header writes nothing for
        /// it.
        /// </summary>
        private bool WriteQuestionVariable(DTSXMLRespondent _respondent, ExportVariableInfo exportVariableInfo, HashSet<BlockMatrixKey> blocks, HashSet<QuestionMatrixKey> questions, bool _firstIteration)
        {
            VariableInfo variableInfo = exportVariableInfo.VariableInfo;
            IVariable variable = variableInfo.Variable;
            if (variable != null)
            {
                // This local flag shadows the useCodeLabels field and only means dichotomized
                // output; GetCodeValue still reads the field.
                bool useCodeLabels = dichotomizedMultiple && variableInfo.IsDichotomizable;
                string unansweredValue = dichotomizedEmptyIfNoAnswer ? string.Empty : "0";

                if (this.exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
                {
                    if (blocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = exportVariableInfo.Matrix }))
                    {
                        if (this.exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                        {
                            // Respondent randomization data is preloaded before each position
                            // lookup below.
                            this.exportRandomizationData.PreLoadRespondentBlockRandomization(_respondent);
                            this.outputStream.Write(this.fieldDelimitor + this.exportRandomizationData.GetRespondentBlockRandomizationPosition(variable.Question.Block, _respondent, exportVariableInfo.Matrix));
                        }
                    }
                }

                if (this.exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
                {
                    if (questions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = exportVariableInfo.Matrix }))
                    {
                        if (this.exportRandomizationData.HasQuestionRandomization(variable.Question))
                        {
                            this.exportRandomizationData.PreLoadRespondentQuestionRandomization(_respondent);
                            this.outputStream.Write(this.fieldDelimitor + this.exportRandomizationData.GetRespondentQuestionRandomizationPosition(variable.Question, _respondent, exportVariableInfo.Matrix));
                        }
                    }
                }

                if (this.exportRandomizationData.IsRespondentVariableRandomizationPositionExported)
                {
                    if (this.exportRandomizationData.HasVariableRandomization(variable))
                    {
                        this.exportRandomizationData.PreLoadRespondentVariableRandomization(_respondent);
                        this.outputStream.Write(this.fieldDelimitor + this.exportRandomizationData.GetRespondentVariableRandomizationPosition(variable, _respondent, exportVariableInfo.Matrix));
                    }
                }


                // Per choice, the cell is the unanswered value when there is no response in this
                // matrix, 0 when there is a response that does not mention this choice, and 1 when
                // a mention's content equals the choice value, ignoring case.
                if (useCodeLabels)
                {
                    var choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();
                    var openEndCols = string.Empty;
                    for (int i = 0; i < choices.Length; i++)
                    {
                        var choice = choices[i];
                        var includeOpenEnd = includeOpenEnds && choice.OpenEnd != OpenEndType.None;

                        if (!_firstIteration)
                            outputStream.Write(fieldDelimitor);
                        _firstIteration = false;
                        var val = FormatDataForCsv(unansweredValue);
                        if (includeOpenEnd)
                        {
                            // Without merging, each open-end choice adds a delimiter and then its
                            // text only if selected, so there is one cell per O_ header column.
                            // With merging, each adds three spaces before its text; for example,
                            // two open-end choices with only the second selected as abc give six
                            // spaces followed by abc.
                            if (mergeMultipleOpenEnd)
                                openEndCols += "   ";
                            else
                                openEndCols += fieldDelimitor;
                        }

                        if (_respondent.QuestionResponses.ContainsKey(exportVariableInfo.DTSVariable.Name))
                        {
                            var response = _respondent.QuestionResponses[exportVariableInfo.DTSVariable.Name];
                            if (response != null && response.Matrixs.ContainsKey(exportVariableInfo.Matrix))
                            {
                                val = "0";
                                var mention = response.Matrixs[exportVariableInfo.Matrix].Mentions.Values.FirstOrDefault(x => x.RpsContent.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase));
                                if (mention != null)
                                {
                                    val = FormatDataForCsv("1");
                                    if (includeOpenEnd)
                                    {
                                        if (mergeMultipleOpenEnd)
                                            openEndCols += mention.RpsOpenEnd;
                                        else
                                            openEndCols += FormatDataForCsv(mention.RpsOpenEnd);
                                    }
                                }
                            }
                        }
                        outputStream.Write(val);
                    }
                    // Merged open ends become one extra cell, written even when empty, to match
                    // the single header column.
                    if (mergeMultipleOpenEnd)
                        outputStream.Write(fieldDelimitor + FormatDataForCsv(openEndCols));
                    else
                        outputStream.Write(openEndCols);
                }
                else
                {
                    // GetCodeValue joins all mentions into one string, so a multi-mention answer
                    // still fills a single column.
                    var val = GetCodeValue(variableInfo, _respondent, exportVariableInfo.Matrix);
                    if (!_firstIteration)
                        outputStream.Write(fieldDelimitor);

                    _firstIteration = false;

                    // A blank answer is replaced with the survey's default code for viewed but
                    // unanswered questions, which may itself be empty.
                    if (string.IsNullOrWhiteSpace(val))
                    {
                        val = this.defaultViewedUnansweredQuestionCode;
                    }

                    val = FormatDataForCsv(val);
                    outputStream.Write(val);
                    if (includeOpenEnds && variable.HasOpenEnd)
                    {
                        if (mergeMultipleOpenEnd)
                        {
                            var jointValue = new StringBuilder();
                            // Mentions are looked up by key from 1 to MaxMention. Line breaks are
                            // flattened and blank texts skipped, so mentions a, empty and b give a
                            // b after the final trim.
                            for (int i = 1; i <= variableInfo.MaxMention; i++)
                            {
                                var value = "";
                                if (_respondent.QuestionResponses.ContainsKey(exportVariableInfo.DTSVariable.Name))
                                    value = GetOpenEndValue(_respondent.QuestionResponses[exportVariableInfo.DTSVariable.Name], exportVariableInfo.Matrix, i);

                                value = value.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");

                                if (value.Trim().Length > 0)
                                {
                                    jointValue.AppendFormat("{0}   ", value);
                                }
                            }
                            outputStream.Write(fieldDelimitor);
                            val = FormatDataForCsv(jointValue.ToString().Trim());
                            outputStream.Write(val);
                        }
                        else
                        {
                            // One cell per mention, empty when the mention is missing, so the
                            // count always equals the MaxMention header columns.
                            for (int i = 1; i <= variableInfo.MaxMention; i++)
                            {
                                var value = "";

                                if (_respondent.QuestionResponses.ContainsKey(exportVariableInfo.DTSVariable.Name))
                                    value = GetOpenEndValue(_respondent.QuestionResponses[exportVariableInfo.DTSVariable.Name], exportVariableInfo.Matrix, i);

                                value = value.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
                                outputStream.Write(fieldDelimitor);
                                val = FormatDataForCsv(value);
                                outputStream.Write(val);
                            }
                        }
                    }
                }

                // Position columns come last, after the answer and open-end cells, matching the
                // header order.
                if (this.exportRandomizationData.IsVariablesPositionsExported && this.exportRandomizationData.IsVariableRandomized(variable))
                {
                    this.exportRandomizationData.PreLoadRespondentVariablesData(_respondent);
                    this.outputStream.Write(this.fieldDelimitor + this.exportRandomizationData.GetRespondentVariablePosition(variable, _respondent, exportVariableInfo.Matrix));
                }
                if (this.exportRandomizationData.IsChoicesPositionsExported && this.exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
                {
                    this.exportRandomizationData.PreLoadRespondentChoicesData(_respondent);
                    foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                    {
                        this.outputStream.Write(this.fieldDelimitor + this.exportRandomizationData.GetRespondentChoicePosition(variable, choice, _respondent, exportVariableInfo.Matrix));
                    }
                }
            }

            return _firstIteration;
        }
        /// <summary>
        /// Builds the single-cell answer text from every mention of the variable in the given
        /// matrix, or returns an empty string when there is no response in that matrix.
        /// </summary>
        string GetCodeValue(
            VariableInfo variableInfo,
            DTSXMLRespondent _respondent,
            int _matrixIndex)
        {
            var variable = variableInfo.Variable;
            string val = "";
            DTSXMLQuestionResponse questionResponse = null;
            if (_respondent.QuestionResponses.ContainsKey(variable.Name))
                questionResponse = _respondent.QuestionResponses[variable.Name];

            if (questionResponse != null && questionResponse.Matrixs.ContainsKey(_matrixIndex))
            {
                foreach (var mention in questionResponse.Matrixs[_matrixIndex].Mentions.Values)
                {
                    // Uses the useCodeLabels field. Labels are used only for variables with a
                    // choice list that has choices or has no open end; others fall through to the
                    // raw codes.
                    if (useCodeLabels && variable.ChoiceList != null &&
                        (variable.ChoiceList.Choices.Count() != 0 || !variable.HasOpenEnd))
                    {
                        if (!string.IsNullOrEmpty(val))
                            val += " ";
                        string txt = null;
                        var choice = variable.ChoiceList.GetByValue(mention.RpsContent);
                        // A label is quoted and a missing label falls back to the code. For
                        // example, labels Yes and No give "Yes" "No", which FormatDataForCsv then
                        // writes as """Yes"" ""No""" because the value contains quotes.
                        txt = GetChoiceText(choice, labelLanguage);
                        if (string.IsNullOrEmpty(txt))
                            val += mention.RpsContent;
                        else
                            val += String.Format("\"{0}\"", txt);
                        val = val.Trim();
                        continue;
                    }


                    // Binary content is never written; a placeholder stands in for it.
                    string toAdd = variableInfo.Variable.DataTypeEnum == VariableDataType.Binary ? "(Binary Data)" : mention.RpsContent;

                    if (!string.IsNullOrEmpty(val))
                        val += " ";
                    // Multi-mention and looping variables are cut to the code width; for example,
                    // width 2 turns 123 into 12.
                    if (variableInfo.MaxMention > 1 || variable.Question.Block.EnableLooping)
                        val += FormatField(toAdd, variableInfo.CodeWidth);
                    else
                        val += toAdd;
                    // Trimming after each append strips any leading or trailing spaces of the
                    // mentions themselves.
                    val = val.Trim();
                }
            }

            return val;
        }

        /// <summary>
        /// Returns the open-end text for a mention key, or an empty string when the matrix, the
        /// mention or the text is missing, so callers can always call Replace on the result.
        /// </summary>
        static string GetOpenEndValue(
            DTSXMLQuestionResponse _response,
            int _matrixIndex,
            int _mentionIndex)
        {
            if (_response.Matrixs.ContainsKey(_matrixIndex) && _response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
                return _response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd ?? string.Empty;
            return "";
        }

        private void CreateEncoder()
        {
            encoder = Encoding.GetEncoding(outputEncoding);
        }

        public override string SupportedFormat
        {
            get { return "CSV"; }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                // Only the cast view of the shared config; it throws InvalidCastException if
                // config holds another type.
                return (DTSBaseExportTaskConfiguration)config;
            }
        }

        /// <summary>
        /// Truncates to the given length when that length is positive; a width of zero or less
        /// returns the value unchanged.
        /// </summary>
        static string FormatField(string _value, int _fieldLength)
        {
            if (_fieldLength > 0 && _value.Length > _fieldLength)
            {
                _value = _value.Substring(0, _fieldLength);
            }

            return _value;
        }

        /// <summary>
        /// Leading characters that FormatDataForCsv strips so a cell cannot start with them; a
        /// leading minus sign is stripped only when the value is not a number.
        /// </summary>
        private char[] csvInjectionChars = new[] { '=', '+', '@', '\t', '\r' };

        /// <summary>
        /// Formats one cell. HTML is stripped first if configured, null becomes an empty cell, and
        /// line breaks become spaces so a value never splits a row. Leading injection characters
        /// are then removed before quoting.
        /// </summary>
        private string FormatDataForCsv(string fieldValue)
        {
            if (stripHtml)
                fieldValue = StripHTMLFromText(fieldValue);

            if (fieldValue == null)
            {
                if (alwaysEncloseFields)
                    return "\"\"";
                return "";
            }

            fieldValue = fieldValue.Replace("\n", " ").Replace("\r", " ");
            fieldValue = RemoveCSVInjectionChar(fieldValue);
            // Every character of the delimiter, plus comma and double quote, forces quoting; for
            // example, with delimiter ; the value a,b is still written as "a,b".
            string _value = ",\"" + fieldDelimitor;

            if (fieldValue.IndexOfAny(_value.ToCharArray()) != -1)
                return "\"" + fieldValue.Replace("\"", "\"\"") + "\"";
            if (alwaysEncloseFields)
                return "\"" + fieldValue + "\"";
            return fieldValue;
        }

        /// <summary>
        /// Removes leading characters one at a time while the value is longer than one character.
        /// For example, =+SUM becomes SUM and -abc becomes abc, while -5 is kept and a lone = is
        /// left as it is.
        /// </summary>
        private string RemoveCSVInjectionChar(string fieldValue)
        {
            var newValue = fieldValue;
            while (newValue.Length > 1 && (csvInjectionChars.Contains(newValue[0]) || (newValue[0] == '-' && !IsNumericValue(newValue))))
            {
                newValue = newValue.Substring(1);
            }
            return newValue;
        }

        /// <summary>
        /// NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding spaces;
        /// trying the current culture and then the invariant culture lets both -1,5 and -1.5 count
        /// as numbers where the culture uses a comma.
        /// </summary>
        private static bool IsNumericValue(string value)
        {
            decimal number;
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                || decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
