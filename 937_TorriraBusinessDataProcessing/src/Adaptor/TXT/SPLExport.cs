/*
 * Writes a fixed-width layout listing for an exported respondent data file. It prints a short
 * header, a column-title row, one row per system variable, one row per question, and optional
 * open-end rows. Each row carries a running number, a padded name, a record, a start column, an
 * answer count and a width. A row gets " ***" when its field runs into the next variable's start
 * column. The constructor reads the options from the configuration. CreateFile then sets the
 * default unanswered code and derives the name width before any row is written, because every row
 * depends on both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    /// <summary>
    /// SPL export class 
    /// </summary>
    public class SPLExport : DefinitionFileExport
    {
        /// <summary>
        /// Width written for every separate open-end record when open ends are listed after the
        /// respondent records rather than inside them.
        /// </summary>
        private const int MAX_OPENEND_LENGTH = 9999;
        /// <summary>
        /// When true, each dichotomizable question is listed with one column per answer instead of
        /// its code width.
        /// </summary>
        private bool dichotomizeMultiple;
        /// <summary>
        /// Enables open-end rows; where they go is decided by openEndsInRespondentRecord.
        /// </summary>
        private bool openEnds;
        /// <summary>
        /// Can only be true when openEnds is true, so the inline open-end rows and the trailing
        /// open-end records never both appear.
        /// </summary>
        private bool openEndsInRespondentRecord;
        /// <summary>
        /// Code written for a question that was viewed but left unanswered; when it is longer than
        /// a question's code width, that question's fields are widened to fit it.
        /// </summary>
        private string defaultViewedUnansweredQuestionCode;

        public SPLExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, System.Text.Encoding encoder) : base(questionnaireContext, variablesCache, config, encoder)
        {
            this.dichotomizeMultiple = config.GetBoolParameter("DichotomizedMultiple");
            this.openEnds = config.GetBoolParameter("IncludeOpenEnds");
            // The && makes the inline option depend on IncludeOpenEnds being set as well.
            openEndsInRespondentRecord = openEnds && config.GetBoolParameter("OpenEndsInRespondentRecord");
        }

        /// <summary>
        /// Creates definition file.
        /// </summary>
        /// <param name="_output">The output stream.</param>
        /// <param name="_clientId">The client id.</param>
        /// <param name="_projectId">The project id.</param>
        /// <param name="_destinationFile">The destination file.</param>
        /// <param name="_repondantCount">The _repondant count.</param>
        public void CreateFile(Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _clientId, int _projectId, string _destinationFile, int _repondantCount)
        {
            // Runs first so the project data used below, such as questionnaireName, belongs to
            // this client and project.
            InitializeProject(_clientId, _projectId);
            // The ?? string.Empty fallback lets the later Length and IsNullOrEmpty checks run
            // without null tests when the survey defines no such code.
            defaultViewedUnansweredQuestionCode = ContextProvider.GetQuestionnaireContext(_clientId, _projectId, config.UserId).QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;
            // Define format
            string _lineFormat = "{0,8} {1} {2,-5} / {3,-6} {4,-2} * {5,-4}";

            // i is the NO column, counting across system variables, questions and their open-end
            // rows. _oldRecord starts at 1, so a blank line appears before the first variable only
            // if its record is not 1.
            var i = 1;
            var _oldRecord = 1;
            String _text;

            // Both filters keep the caller's order, and the overlap check relies on that order to
            // compare each variable with the one after it.
            var sysVars = exportVariables.Where(v => v.IsSystemVariable).ToArray();
            var questions = exportVariables.Where(v => !v.IsSystemVariable).ToArray();


            var sysVarLength = 0;
            var questionsLength = 0;
            if (sysVars != null && sysVars.Length > 0) sysVarLength = sysVars.Select(v => v.VariableName.Length).Max();
            // Reserves 12 extra characters for questions that will also get inline open-end rows,
            // whose names carry a suffix; without them the name column could be too narrow for
            // those rows.
            if (questions != null && questions.Length > 0) questionsLength = questions.Select(v => ((v.VariableInfo.Variable.HasOpenEnd && openEndsInRespondentRecord) ? 12 /* _Openend */ : 0) + v.DTSVariable.Name.Length).Max();

            // Name column width is the longest name, with a floor of 10 so "QUESTION" fits, plus
            // 2. Example: longest name 7 and code "99" give max(10, 7, 2) + 2 = 12.
            var maxNameWidth = Math.Max(10 /* min width of QUESTION */, Math.Max(sysVarLength, Math.Max(questionsLength, defaultViewedUnansweredQuestionCode.Length))) + 2;



            // Header block: questionnaire name with the current time, destination name with "TXT",
            // and respondent count after "NB:".
            WriteIndent(_output, string.Concat(questionnaireName, "   ", DateTime.Now.ToString()));
            WriteIndent(_output, string.Concat(_destinationFile, "     TXT"));
            WriteIndent(_output, string.Concat("NB:   ", _repondantCount.ToString()));
            WriteIndent(_output, "");
            //********************************************************************************
            //* Print SPL Header
            //********************************************************************************
            WriteIndent(_output, String.Format(_lineFormat, "NO", "QUESTION".PadRight(maxNameWidth), "ENR", "COL", "NB", "LG"));
            WriteIndent(_output, "");
            //********************************************************************************
            //* Print System Variables
            //********************************************************************************
            for (var x = 0; x < sysVars.Length; x++)
            {
                var exportVariable = sysVars[x];
                // A blank line separates variables that sit on different records.
                if (_oldRecord != exportVariable.DTSVariable.PositionRecord)
                    WriteIndent(_output, "");
                // Record and column are zero-padded to 5 digits and the length to 4; NB is fixed
                // at 1 because a system variable holds one value.
                _text = String.Format(_lineFormat,
                    i,
                    exportVariable.VariableName.PadRight(maxNameWidth),
                    AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                    AddZeroToNumber(exportVariable.ColumnPosition, 5),
                    "1",
                    AddZeroToNumber(exportVariable.DTSVariable.FieldLength, 4));
                // Flags a field whose end passes the next system variable's start column.
                if (this.CheckForOverlap(sysVars, x, exportVariable.DTSVariable.FieldLength))
                    _text += " ***";
                WriteIndent(_output, _text);
                i++;
                _oldRecord = exportVariable.DTSVariable.PositionRecord;
            }
            WriteIndent(_output, "");

            //********************************************************************************
            //* Print Variables data
            //********************************************************************************
            var variableOffset = 0;
            for (var x = 0; x < questions.Length; x++)
            {
                var exportVariable = questions[x];
                var question = exportVariable.VariableInfo.Variable.Question;
                // Dichotomized only when the option is on and the question supports it.
                bool dichotomized = dichotomizeMultiple && exportVariable.VariableInfo.IsDichotomizable;
                int variableLength = exportVariable.VariableInfo.CodeWidth;
                // A dichotomized question adds one to its NB count.
                int dichoOpenEndCount = dichotomized ? 1 : 0;

                if (_oldRecord != exportVariable.DTSVariable.PositionRecord)
                    WriteIndent(_output, "");
                // Widening applies only when an unanswered code exists. Example: code width 1 and
                // code "99" give a width of 2.
                if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                {
                    variableLength = Math.Max(exportVariable.VariableInfo.CodeWidth, defaultViewedUnansweredQuestionCode.Length);
                }
                // A dichotomized answer always takes one column, whatever the code width.
                var spaceTakenByExportedValue = dichotomized ? 1 : variableLength;
                _text = String.Format(_lineFormat,
                    i,
                    exportVariable.VariableName.PadRight(maxNameWidth),
                    AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                    AddZeroToNumber(exportVariable.ColumnPosition + variableOffset, 5),
                    exportVariable.VariableInfo.AnswersCount + dichoOpenEndCount,
                    AddZeroToNumber(spaceTakenByExportedValue, 4));
                // Overlap is measured against the next question's listed ColumnPosition, using the
                // width that was just written.
                if (this.CheckForOverlap(questions, x, spaceTakenByExportedValue))
                    _text += " ***";
                WriteIndent(_output, _text);
                if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                {
                    // Extra columns this question adds. Example: 3 answers, width 2 against a code
                    // width of 1, gives 3 × (2 − 1) = 3. A dichotomized question adds 1.
                    int alignOffset = dichotomized ? 1 : exportVariable.VariableInfo.AnswersCount * (variableLength - exportVariable.VariableInfo.CodeWidth);
                    variableOffset += alignOffset;
                }
                if (openEndsInRespondentRecord && exportVariable.VariableInfo.Variable.HasOpenEnd)
                {
                    // Inline open ends start right after the question's answers. Example: column
                    // 50, 3 answers, width 2 gives 50 + 3 × 2 = 56.
                    int openEndColumnPosition = exportVariable.ColumnPosition + exportVariable.VariableInfo.AnswersCount * spaceTakenByExportedValue;
                    if (exportVariable.VariableInfo.Variable.ChoiceList != null)
                    {
                        // One row per choice that has an open end, in Position order. Each row is
                        // placed straight after the previous one.
                        foreach (var choice in exportVariable.VariableInfo.Variable.ChoiceList.Choices.Where(c => c.OpenEnd != Evsano.API.Enums.OpenEndType.None).OrderBy(c => c.Position))
                        {
                            // A choice with no maximum open-end length is given 255 columns.
                            var openEndLength = choice.OpenEndMaxLength ?? 255;
                            string openEndName = string.Format("{0}_{1}_OpenEnd", exportVariable.VariableName, choice.Value).PadRight(maxNameWidth);
                            // i is advanced before the row is printed, so the open-end row takes
                            // the number after the question's own row; the increment at the end of
                            // the loop then moves past it.
                            i++;
                            _text = String.Format(_lineFormat,
                                i,
                                openEndName,
                                AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                                AddZeroToNumber(openEndColumnPosition, 5),
                                1,
                                AddZeroToNumber(openEndLength, 4));
                            if (this.CheckForOverlap(questions, x, openEndLength))
                                _text += " ***";
                            WriteIndent(_output, _text);
                            openEndColumnPosition += openEndLength;
                        }
                    }

                    // At most one of these three branches runs. Each adds a single open-end row
                    // for the whole question at the column reached after the choice rows:
                    // open-end-answer questions, grid-type questions, or auto-complete questions
                    // set to keep invalid input as an open end.
                    if (question.Type.Name == "OpenEndAnswer")
                    {
                        // only one openend answer dont want to add item index!!
                        var openEndLength = GetVariableOpenEndsLength(exportVariable.VariableInfo.Variable);
                        string openEndAnswerCode = GetVariableOpenEndAnswerCode(exportVariable.VariableInfo.Variable);
                        string openEndName = string.Format("{0}_{1}_OpenEnd", exportVariable.VariableName, openEndAnswerCode).PadRight(maxNameWidth);
                        i++;
                        _text = String.Format(_lineFormat,
                            i,
                            openEndName,
                            AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                            AddZeroToNumber(openEndColumnPosition, 5),
                            1,
                            AddZeroToNumber(openEndLength, 4));
                        if (this.CheckForOverlap(questions, x, openEndLength))
                            _text += " ***";
                        WriteIndent(_output, _text);
                    }
                    else if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                    {
                        // only one openend answer dont want to add item index!!**
                        var openEndLength = GetVariableOpenEndsLength(exportVariable.VariableInfo.Variable);
                        string openEndAnswerCode = GetVariableOpenEndAnswerCode(exportVariable.VariableInfo.Variable);

                        var openEndName = string.Format("{0}_{1}_OpenEnd", exportVariable.VariableName, openEndAnswerCode).PadRight(maxNameWidth);
                        i++;
                        _text = String.Format(_lineFormat,
                            i,
                            openEndName,
                            AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                            AddZeroToNumber(openEndColumnPosition, 5),
                            1,
                            AddZeroToNumber(openEndLength, 4));
                        if (this.CheckForOverlap(questions, x, openEndLength))
                            _text += " ***";
                        WriteIndent(_output, _text);
                    }
                    else if (question.Type.Name == "AutoComplete" && question.GetSetting<bool>("InvalidAsOpenEnd"))
                    {
                        // only one openend answer dont want to add item index!!**
                        var openEndLength = GetVariableOpenEndsLength(exportVariable.VariableInfo.Variable);
                        string openEndAnswerCode = GetVariableOpenEndAnswerCode(exportVariable.VariableInfo.Variable);

                        var openEndName = string.Format("{0}_{1}_OpenEnd", exportVariable.VariableName, openEndAnswerCode).PadRight(maxNameWidth);
                        i++;
                        _text = String.Format(_lineFormat,
                            i,
                            openEndName,
                            AddZeroToNumber(exportVariable.DTSVariable.PositionRecord, 5),
                            AddZeroToNumber(openEndColumnPosition, 5),
                            1,
                            AddZeroToNumber(openEndLength, 4));
                        if (this.CheckForOverlap(questions, x, openEndLength))
                            _text += " ***";
                        WriteIndent(_output, _text);
                    }

                }

                // Moves the line number past this question, and the record is remembered so the
                // next variable can detect a record change.
                i++;
                _oldRecord = exportVariable.DTSVariable.PositionRecord;
            }

            // Trailing open-end records are numbered from the record after the last question's
            // record.
            int recordNumber = _oldRecord + 1;

            // Runs only when open ends are wanted but not inline.
            if (openEnds && !openEndsInRespondentRecord)
            {
                WriteIndent(_output, "");

                // export openends to spl creates additional record
                for (var y = 0; y < questions.Length; y++)
                {
                    var exportVariable = questions[y];
                    if (exportVariable.VariableInfo.Variable.HasOpenEnd)
                    {
                        // Each open-end question gets one row named "O_" plus its name, starting
                        // at column 1 of its own record. NB is its MaxMention and LG is 9999.
                        _text = string.Format(_lineFormat,
                            i,
                            ("O_" + exportVariable.VariableName).PadRight(maxNameWidth),
                            AddZeroToNumber(recordNumber, 5),
                            AddZeroToNumber(1, 5),
                            exportVariable.VariableInfo.MaxMention,
                            AddZeroToNumber(MAX_OPENEND_LENGTH, 4));

                        WriteIndent(_output, _text);
                        i++;
                        // Each mention takes its own record. Example: record 3 with MaxMention 2
                        // puts the next open-end question at record 5.
                        recordNumber += exportVariable.VariableInfo.MaxMention;
                    }

                }
            }
        }
        /// <summary>
        /// Adds the zero to number.
        /// </summary>
        /// <param name="_number">The _number.</param>
        /// <param name="_numberLength">Length of the _number.</param>
        /// <returns></returns>
        private string AddZeroToNumber(int _number, int _numberLength)
        {
            // Left-pads with zeros without truncating. Example: 7 with length 5 gives "00007"; a
            // number longer than the length is left as is.
            return _number.ToString().PadLeft(_numberLength, '0');
        }

        private bool CheckForOverlap(ExportVariableInfo[] variables, int index, int codeWidth)
        {
            // True only when a next element exists and this field's end passes that element's
            // start column. Example: column 10 with width 5 ends at 15, which passes a next column
            // of 14. The last element is never flagged.
            return index + 1 <= variables.Length - 1 && variables[index].ColumnPosition + codeWidth > variables[index + 1].ColumnPosition;
        }
    }
}
