/*
 * Writes an SPSS syntax file that describes the fixed-width text export. DATA LIST gives the
 * column range of each system variable and then each question, with "(A)" for string fields.
 * VARIABLE LABELS carries question texts. VALUE LABELS carries choice codes and texts, preceded by
 * the interviewer codes under S_RES when that system variable is present. Each block ends with the
 * "." terminator. The system-variable pass must run before the question pass: the shared by-ref
 * flag lets only the very first entry start with "/". That pass also reports whether S_RES exists.
 * _writedCodes, reset per call, decides when a value-label block needs a leading "/".
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;

using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model;

using Torrira.SAT.BLL;
using Evsano.Resources;
using Torrira.Business.DataProcessing;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    /// <summary>
    /// SPSS Export
    /// </summary>
    public class SPSSExport : DefinitionFileExport
    {
        /// <summary>
        /// Column that names are padded to by FormatTab before the position or label is added.
        /// </summary>
        private int TAB_SPSS = 35;
        private const string SLASH = "/";
        private const char DASH = '-';
        private const char DOLLARS = '$';
        private const char GUILLEMET = '"';
        private const string COMMAND_TERMINATOR_SPSS = ".";
        private const string COMMENT_SPSS = "*   ";

        /// <summary>
        /// Counts the value-label codes written so far in the current file; a question's block gets
        /// a leading "/" once any code has been written before it.
        /// </summary>
        private int _writedCodes;
        private int _lastQuestions;
        private int _lastQuestionWithChoice;
        /// <summary>
        /// Initializes a new instance of the <see cref="SPSSExport"/> class.
        /// </summary>
        public SPSSExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, System.Text.Encoding _encoder) : base(questionnaireContext, variablesCache, config, _encoder) { }

        /// <summary>
        /// Creates the file.
        /// </summary>
        /// <param name="_output">The _output.</param>
        /// <param name="_clientId">The _client id.</param>
        /// <param name="_projectId">The _project id.</param>
        /// <param name="_destinationFile">The _destination file.</param>
        /// <param name="_repondantCount">The _repondant count.</param>
        public void CreateFile(Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _clientId, int _projectId, string _destinationFile, int _repondantCount)
        {
            int _recordNumber = 0;
            // These fields live on the instance, so they are reset at the start of every file.
            _lastQuestions = _lastQuestionWithChoice = _writedCodes = 0;
            bool SysVarExist = false;
            bool _existS_Res = false;
            bool VarStart;

            InitializeProject(_clientId, _projectId);
            // Records the PositionRank of the last question that has a column width, and of the
            // last one that has choices. A variable whose data throws is skipped by the empty
            // catch.
            foreach (ExportVariableInfo exportVariable in exportVariables.Where(v => !v.IsSystemVariable))
            {
                try
                {
                    if (exportVariable.VariableInfo.ColumnWidth != 0)
                    {
                        _lastQuestions = exportVariable.DTSVariable.PositionRank;
                        if (exportVariable.VariableInfo.Variable.ChoiceList != null && exportVariable.VariableInfo.Variable.ChoiceList.Choices.Count() > 0)
                            _lastQuestionWithChoice = exportVariable.DTSVariable.PositionRank;
                    }
                }
                catch { /* catch false variables */ }
            }

            WriteIndent(_output, "*    - Torrira Command Center - .");
            WriteIndent(_output, COMMENT_SPSS + DateTime.Now.ToString() + ".");
            // The data file is named after the destination with ".spl" replaced by ".txt"; a name
            // without ".spl" is used unchanged.
            WriteIndent(_output, "DATA LIST FILE=\"" + _destinationFile.Replace(".spl", ".txt") + "\"");
            VarStart = true;
            // VarStart is shared by reference, so whichever pass writes the first entry prefixes
            // it with "/" and clears the flag for the other pass.
            SysVarExist = SysVarToSPSSAlias(ref _recordNumber, ref _existS_Res, _output, exportVariables, ref VarStart);
            QuestionToSPSSAlias(_recordNumber, SysVarExist, _output, exportVariables, _clientId, _projectId, ref VarStart);

            WriteIndent(_output, COMMAND_TERMINATOR_SPSS);
            WriteIndent(_output, "VARIABLE LABELS");
            QuestionToSPSSLabels(_output, exportVariables, _projectId);
            WriteIndent(_output, COMMAND_TERMINATOR_SPSS);
            WriteIndent(_output, "VALUE LABELS");
            // _existS_Res, found during the system-variable pass, decides whether S_RES value
            // labels come first.
            QuestionToSPSSCodes(_existS_Res, _output, exportVariables, _projectId);
            WriteIndent(_output, COMMAND_TERMINATOR_SPSS);
        }

        /// <summary>
        /// Syses the var to SPSS alias.
        /// </summary>
        /// <param name="_recordNumber">The record number.</param>
        /// <param name="_existSRES">if set to <c>true</c> [exist SRES].</param>
        /// <param name="_output">The output stream.</param>
        /// <param name="_firstVariableIteration">if set to <c>true</c> [first variable iteration].</param>
        private bool SysVarToSPSSAlias(ref int _recordNumber, ref bool _existSRES, Stream _output, IEnumerable<ExportVariableInfo> exportVariables, ref bool _firstVariableIteration)
        {
            // Starts at -1 and follows each system variable's PositionRank. If nothing positive is
            // seen, it ends up as 1.
            _recordNumber = -1;
            int _to;
            string _text;
            string _textAlign;
            string _alias;
            bool isSaved = false;
            // Reset here so S_RES is reported only if found in this call.
            _existSRES = false;

            #region FOREACH
            foreach (ExportVariableInfo exportVariable in exportVariables.Where(v => v.IsSystemVariable))
            {
                // Inclusive end column. Example: start 1 with length 8 gives "1 - 8".
                _to = exportVariable.DTSVariable.PositionColumn + exportVariable.DTSVariable.FieldLength - 1;
                _text = "";
                if (_firstVariableIteration)
                {
                    _text = SLASH;
                    _firstVariableIteration = false;
                }
                if (_recordNumber != exportVariable.DTSVariable.PositionRank)
                    _recordNumber = exportVariable.DTSVariable.PositionRank;
                _textAlign = string.Format("{0} - {1} ", exportVariable.DTSVariable.PositionColumn, _to);
                // Spaces are removed from the name, and the name is padded before the column range
                // is appended.
                _text = FormatTab(_text + exportVariable.VariableName.Replace(" ", ""), TAB_SPSS) + _textAlign;
                _alias = exportVariable.DTSVariable.Name;
                // "(A)" marks the field as a string in DATA LIST. The string system variables are
                // the fixed names checked in IsSysVarAlpha.
                if (IsSysVarAlpha(_alias))
                {
                    _text += " (A)";
                    // S_RES is remembered so its value labels are written later.
                    if (_alias == "S_RES")
                        _existSRES = true;
                }
                WriteIndent(_output, _text);
                isSaved = true;
            }
            #endregion
            if (_recordNumber <= 0)
                _recordNumber = 1;

            // True when at least one system variable was written.
            return isSaved;
        }
        /// <summary>
        /// Formats the tab.
        /// </summary>
        /// <param name="_textString">The _text string.</param>
        /// <param name="_tabulation">The _tabulation.</param>
        /// <returns></returns>
        private string FormatTab(string _textString, int _tabulation)
        {
            string _tmpString = _textString;
            // Pads with spaces until the length reaches the tab plus one, then adds one more
            // space. Example: "Q1" with tab 35 becomes 37 characters. Text already longer gets
            // only the final space.
            for (int i = _textString.Length; i <= _tabulation; i++)
            {
                _tmpString += " ";
            }
            return _tmpString + " ";
        }
        /// <summary>
        /// Questions to SPSS alias.
        /// </summary>
        /// <param name="_recordNumber">The record number.</param>
        /// <param name="SysVarExist">if set to <c>true</c> [sys var exist].</param>
        /// <param name="_output">The output stream.</param>
        /// <param name="_firstVariableIteration">if set to <c>true</c> [first variable iteration].</param>
        private void QuestionToSPSSAlias(int _recordNumber, bool SysVarExist, Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _clientId, int _projectId, ref bool _firstVariableIteration)
        {
            string _text;
            InitializeProject(_clientId, _projectId);
            foreach(var exportVariable in exportVariables.Where(v => !v.IsSystemVariable))
            {
                try
                {
                    VariableInfo variableInfo = exportVariable.VariableInfo;
                    // Questions with no column width get no DATA LIST entry.
                    if (exportVariable.VariableInfo.ColumnWidth != 0)
                    {
                        _text = "";
                        if (_firstVariableIteration)
                        {
                            _text = SLASH;
                            _firstVariableIteration = false;
                        }
                        // Label gives one name or a mention range such as "Q5M1 TO Q5M3", and
                        // Position gives the start column or a start-end range.
                        _text = FormatTab(_text + Label(exportVariable), TAB_SPSS) + Position(exportVariable);
                        if (IsAlpha(variableInfo.Variable))
                            _text += " (A)";
                        WriteIndent(_output, _text);
                        _recordNumber = exportVariable.DTSVariable.PositionRecord;
                    }
                }
                catch { /* no question */ }
            }
        }
        /// <summary>
        /// Questions to SPSS codes.
        /// </summary>
        /// <param name="_existS_Res">if set to <c>true</c> [exist s_ res].</param>
        /// <param name="_output">The output stream.</param>
        private void QuestionToSPSSCodes(bool _existS_Res, Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _projectId)
        {
            IChoice _choice;
            int _questionCode;
            string _text;
            string _tmpString;
            bool _throughSresVariable = false;
            // The value labels under S_RES are taken from the choices of the "INT" variable.
            if (_existS_Res)
            {
                _throughSresVariable = false;
                IVariable _variable = this.variablesCache.GetVariableInfo("INT").Variable;
                if (_variable != null && _variable.ChoiceList != null && _variable.ChoiceList.Choices.Count() > 0)
                {
                    if (_variable.ChoiceList != null && _variable.ChoiceList.Choices.Count() > 0)
                    {
                        WriteIndent(_output, "S_RES");
                        foreach (IChoice choice in _variable.ChoiceList.Choices)
                        {
                            _text = choice.Value;
                            // Non-numeric codes are quoted, as SPSS expects for string values.
                            if (!IsNumeric(_text))
                                _text = GUILLEMET + _text + GUILLEMET;
                            // Codes are padded to a width of 10 before the quoted label.
                            _text = FormatTab(_text, 10);
                            _text = _text + GUILLEMET + CleanLabel(GetChoiceText(choice)) + GUILLEMET;
                            WriteIndent(_output, _text);
                        }
                        // Once S_RES labels have been written, the first question block must also
                        // start with "/".
                        _throughSresVariable = true;
                    }
                }
            }
            foreach (ExportVariableInfo exportVariable in exportVariables.Where(v => !v.IsSystemVariable))
            {
                VariableInfo variableInfo = exportVariable.VariableInfo;
                IVariable _variable = variableInfo.Variable;
                // Skips questions with no code width, no mentions, or no choices.
                if (variableInfo.CodeWidth * variableInfo.MaxMention != 0 && _variable.ChoiceList != null && _variable.ChoiceList.Choices.Count() != 0)
                {
                    _questionCode = 0;
                    _tmpString = Label(exportVariable);
                    foreach (IChoice choice in _variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray())
                    {
                        _text = choice.Value.Trim();
                        // Keeps codes with no "$" or with "$" as the first character; codes with
                        // "$" further in, such as "A$1", are left out.
                        if (_text.IndexOf(DOLLARS) <= 0)
                        {
                            _questionCode += 1;
                            _writedCodes += 1;
                            // The variable name is written once, before the first code that is
                            // kept. A question whose codes are all left out gets no block.
                            if (_questionCode == 1)
                            {
                                // The "/" separates this block from an earlier one. The
                                // non-short-circuit | only combines the two conditions.
                                if ((_writedCodes > 1) | _throughSresVariable)
                                    _tmpString = SLASH + _tmpString;
                                WriteIndent(_output, _tmpString);
                            }
                            if (!IsNumeric(_text))
                                _text = GUILLEMET + _text + GUILLEMET;
                            _text = FormatTab(_text, 10);
                            _text = _text + GUILLEMET + CleanLabel(GetChoiceText(choice)) + GUILLEMET;
                            WriteIndent(_output, _text);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Questions to SPSS labels.
        /// </summary>
        /// <param name="_output">The output stream.</param>
        private void QuestionToSPSSLabels(Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _projectId)
        {
            string _text;
            foreach (ExportVariableInfo exportVariable in exportVariables.Where(v => !v.IsSystemVariable))
            {
                VariableInfo variableInfo = exportVariable.VariableInfo;
                IVariable variable = variableInfo.Variable;
                if (exportVariable.VariableInfo.CodeWidth * exportVariable.VariableInfo.MaxMention != 0)
                {
                    _text = FormatTab(Label(exportVariable), TAB_SPSS);
                    // Extra label text from the analysis data is appended after " - ", or not at
                    // all when it is blank.
                    var extra = FormatInfoLabelOfQuestion(DataContext.Current.Analyze.GetVariableAdditionalLabel(variable,language));
                    _text = _text + GUILLEMET + CleanLabel(GetQuestionText(variable.Question)  + extra) + GUILLEMET;
                    WriteIndent(_output, _text);
                }
            }
        }

        private string FormatInfoLabelOfQuestion(string text)
        {
            if(!string.IsNullOrWhiteSpace(text))
            {
                return " - " + text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Cleans the label.
        /// </summary>
        /// <param name="_textString">The _text string.</param>
        /// <returns></returns>
        private string CleanLabel(string _textString)
        {
            if (_textString == null)
                return string.Empty;
            // Double quotes become single quotes so they cannot close the quoted label. Pilcrows
            // and line feeds become spaces and carriage returns are dropped. HTML is stripped when
            // stripHtml is set.
            string _tmpString = _textString.Replace(GUILLEMET, '\'').Replace('¶', ' ').Replace('\n', ' ').Replace("\r", "");
            if (stripHtml) // Strip HTML option from Variable Descriptions
                _tmpString = StripHTMLFromText(_tmpString);

            return _tmpString;
        }
        /// <summary>
        /// Labels the specified exportVariableInfo.
        /// </summary>
        /// <param name="exportVariableInfo">The exportVariableInfo.</param>
        /// <returns></returns>
        private string Label(ExportVariableInfo exportVariableInfo)
        {
            string _tmpString = exportVariableInfo.VariableName;
            // Questions with several mentions use a name range. Example: Q5 with MaxMention 3
            // gives "Q5M1 TO Q5M3".
            if (exportVariableInfo.VariableInfo.MaxMention > 1)
                _tmpString = exportVariableInfo.VariableName + "M1 TO " + exportVariableInfo.VariableName + "M" + exportVariableInfo.VariableInfo.MaxMention.ToString();
            return _tmpString;
        }
        /// <summary>
        /// Determines whether the specified variable is alpha.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns></returns>
        private bool IsAlpha(IVariable variable)
        {
            string _textFromChoice;
            bool _isAlpha = false;
            // Without choices, the question is a string unless its ValidationMask has "$" after
            // the first character; an empty mask gives a string. With choices, it is a string when
            // any non-blank code that passes the same "$" test is not numeric.
            if (variable.ChoiceList == null || variable.ChoiceList.Choices.Count() == 0)
            {
                string _mask = variable.Question.GetSetting<string>("ValidationMask") ?? string.Empty;
                if (_mask.IndexOf(DOLLARS) <= 0 && _mask.IndexOf("$E") <= 0)
                    _isAlpha = true;
            }
            else
            {
                foreach (IChoice choice in variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)))
                {
                    _textFromChoice = choice.Value;
                    if (_textFromChoice.IndexOf(DOLLARS) <= 0)
                    {
                        if (!IsNumeric(_textFromChoice))
                        {
                            _isAlpha = true;
                        }
                    }
                }
            }
            return _isAlpha;
        }
        /// <summary>
        /// Positions the specified exportVariableInfo.
        /// </summary>
        /// <param name="exportVariableInfo">The exportVariableInfo.</param>
        /// <returns></returns>
        private string Position(ExportVariableInfo exportVariableInfo)
        {
            string _text = exportVariableInfo.ColumnPosition.ToString();
            // A single column is written when code width times mentions is at most 1. Otherwise a
            // start-end range is written. Example: column 20 with ColumnWidth 6 gives "20-25".
            if (exportVariableInfo.VariableInfo.CodeWidth * exportVariableInfo.VariableInfo.MaxMention > 1)
                _text = _text + DASH + (exportVariableInfo.ColumnPosition + exportVariableInfo.VariableInfo.ColumnWidth - 1).ToString();
            return _text;
        }
        /// <summary>
        /// Determines whether [is sys var alpha] [the specified alias].
        /// </summary>
        /// <param name="Alias">The alias.</param>
        /// <returns></returns>
        private bool IsSysVarAlpha(string Alias)
        {
            // Case-insensitive match against six fixed system names, after trimming.
            string _alias = Alias.ToUpper().Trim();
            bool _return = (_alias == "NOMP") || (_alias == "QUEST") || (_alias == "S_INI") || (_alias == "S_TEL") || (_alias == "S_LAN") || (_alias == "S_RES");
            return _return;
        }
    }
}
