/*
 * Writes a SAS program that reads the exported text data. CreateFile makes four passes over one
 * variable list, one per SasSection value: the first only records lastQuestions, the second writes
 * proc format value statements, the third writes the data step with infile, Format statements and
 * column input, and the fourth writes labels. Each pass skips system-information variables and
 * questions whose CodeWidth times MaxAnswers is zero. Variable names are built the same way in
 * every pass (alias, then M plus answer number, then matrix suffix), so formats, inputs and labels
 * refer to the same variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    public class SASExport : DefinitionFileExport
    {
        #region Constants
        /// <summary>
        /// Markers searched for in choice codes and masks. IndexOf returns -1 when absent, so every
        /// '&lt;= 0' test below passes both for text without the marker and for text that starts
        /// with it.
        /// </summary>
        private const string DOL_R = "$R";
        private const string DOL_E = "$E";

        private const char WHITE_CHAR = ' ';
        private const char TIRET = '-';
        private const string END_COMMENT = " */";
        private const string COMMENT_SAS = "/* ";
        private const char TERMINATOR_SAS = ';';
        /// <summary>
        /// Width that FormatTab pads names to before position or label text, so the columns line up
        /// in the generated program.
        /// </summary>
        private const int TAB2_SAV = 18;

        //Constantes
        private const string SUFFIXE_MATRICE = "_R";
        private const string SUFFIXE_MENTION = "M";
        private const string LABEL_DELIMITOR = "\"";
        private const string SUFFIX_FORMAT = "_F";
        private const string ALPHA = " $ ";
        private const string DOLE = "$E";

        #endregion

        /// <summary>
        /// Encoding used for every line written by WriteIndent; it is supplied by the caller.
        /// </summary>
        private readonly Encoding outputEncoder;
        private const int ALINEA = 0;
        /// <summary>
        /// PositionRank of the last question with a nonzero CodeWidth times MaxAnswers, recorded in
        /// the first pass of CreateFile before any input line is written.
        /// </summary>
        private int lastQuestions;
        /// <summary>
        /// Set from CreateFile's argument and read by CleanUpLabel, so labels are only stripped
        /// once CreateFile has set it.
        /// </summary>
        private bool stripHtml;
        private readonly DTSTaskConfiguration config;

        #region Classes

        /// <summary>
        /// Values 1 to 4 drive the pass loop in CreateFile. Unused writes no heading and only
        /// gathers lastQuestions.
        /// </summary>
        private enum SasSection
        {
            Unused = 1,
            ProcFormat = 2,
            Data = 3,
            Label = 4
        }

        #endregion

        /// <summary>
        /// Record of the previously written question in the input statement. AddRecordPrefix
        /// compares against it to decide when to write a #n pointer, and starting at 1 means a
        /// first question on record 1 gets none.
        /// </summary>
        private int previousRecordNumber = 1;

        public SASExport(Encoding _encoder, DTSTaskConfiguration _config)
        {
            this.config = _config;
            outputEncoder = _encoder;
        }

        /// <summary>
        /// Returns the largest PositionRecord among all variables, system ones included, and never
        /// less than 1; an empty list gives 1. Example: records 1, 3 and 2 give 3.
        /// </summary>
        private static int GetMaxLinePerCase(DTSExportVariables _variables)
        {
            int numberOfLines = 1;
            foreach (DTSExportVariable v in _variables)
            {
                numberOfLines = Math.Max(numberOfLines, v.PositionRecord);
            }
            return numberOfLines;
        }

        /// <summary>
        /// Sections are written strictly in enum order. The first pass must set lastQuestions
        /// before the data pass, and proc format comes first so the _F formats exist when the data
        /// step's Format statements use them.
        /// </summary>
        public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _destinationFile
                               , int _respondantCount, bool _openEnds, string _selectedLanguage, bool _stripHtml
                               , int _openEndLenght, ExportTask.OpenEndDisposition _openEndDisposition)
        {

            // Zero, the default when the parameter is absent, is replaced by LRECL=9999 below.
            int maxRecordWidth = config.GetIntParameter("MaxRecordWidth", 0);
            int maxLinePerCase = GetMaxLinePerCase(_variables);
            this.stripHtml = _stripHtml;

            /* http://support.sas.com/onlinedoc/913/getDoc/en/hostunx.hlp/a001509913.htm
             * Syntax 
             * LRECL=record-length
             * N=number-of-records-per-case
             * MISSOVER
             */
            DBQuestionnaire aQ = QuestionnaireManager.GetQuestionnaireForProject(_projectId);


            string lrecl = " LRECL=" + maxRecordWidth.ToString() + " ";
            if (maxRecordWidth == 0)
            {
                lrecl = " LRECL=9999 ";
            }


            // N= tells SAS how many records make up one case, and it is left out for single-record
            // layouts. Example: variables on records 1 to 3 give ' N=3 '.
            string nrec = " N=" + maxLinePerCase.ToString() + " ";
            if (maxLinePerCase <= 1)
            {
                nrec = "";
            }

            // Pass 1 writes nothing itself. Passes 2 to 4 each write a heading, then one block per
            // variable, then a closing.
            for (int noSection = (int)SasSection.Unused; noSection < 5; noSection++)
            {
                switch (noSection)
                {
                    case (int)SasSection.ProcFormat:
                        {
                            WriteIndent(_output, "/*  - Torrira Command Center -  */");
                            // Stamps the program with the local time of generation inside a SAS
                            // comment.
                            WriteIndent(_output, COMMENT_SAS + DateTime.Now.ToString() + END_COMMENT);
                            WriteIndent(_output, "proc format ;");
                            break;
                        }
                    case (int)SasSection.Data:
                        {
                            WriteIndent(_output, "data " + aQ.Name + ";");
                            // The infile names the data file derived from the program's path by
                            // FormatInFileFilename, without any directory part.
                            WriteIndent(_output, "  infile  \"" + FormatInFileFilename(_destinationFile) + "\"" + lrecl + nrec + ";");
                            // The Format statements come before the input keyword, with a blank
                            // line on each side supplied by GetVariableFormat.
                            WriteIndent(_output, GetVariableFormat(_variables, aQ));
                            WriteIndent(_output, "  input");
                            break;
                        }
                    case (int)SasSection.Label:
                        {
                            WriteIndent(_output, "label");
                            break;
                        }
                }
                for (int noVariable = 0; noVariable < _variables.Count; noVariable++)
                {
                    // The question is looked up before the system-variable test but is only used
                    // for non-system variables.
                    DBQuestion aQuestion = aQ.GetQuestionByAlias(_variables[noVariable].Name);
                    if (!(_variables[noVariable] is DTSExportSystemInformationVariable))
                    {
                        // Questions with zero width or zero answers are skipped in every pass, so
                        // no format, input or label is written for them.
                        if ((aQuestion.CodeWidth * aQuestion.MaxAnswers) != 0)
                        {
                            switch (noSection)
                            {
                                case (int)SasSection.Unused:
                                    {
                                        lastQuestions = _variables[noVariable].PositionRank;
                                        break;
                                    }
                                case (int)SasSection.ProcFormat:
                                    {
                                        // For a question with choices, IsAlpha and IsNum test the
                                        // same condition with opposite results, so exactly one
                                        // value statement is written per such question.
                                        if (aQuestion.ChoiceCount > 0)
                                        {
                                            if (IsAlpha(aQuestion))
                                            {
                                                QuestionToSasFormat(true, _output, _selectedLanguage, aQuestion);
                                            }
                                            if (IsNum(aQuestion))
                                            {
                                                QuestionToSasFormat(false, _output, _selectedLanguage, aQuestion);
                                            }
                                        }
                                        break;
                                    }
                                case (int)SasSection.Data:
                                    {
                                        QuestionToSasData(_output, aQuestion, _variables[noVariable], _openEnds, _openEndLenght, _openEndDisposition);
                                        break;
                                    }
                                case (int)SasSection.Label:
                                    {
                                        QuestionToSasLabels(_output, aQuestion, _selectedLanguage);
                                        break;
                                    }
                            }
                        }
                    }
                }
                // Closes the input statement. For multi-record cases, '#N' first moves the pointer
                // to the last record of the case.
                if (noSection == (int)SasSection.Data)
                {
                    if (maxLinePerCase > 1)
                    {
                        WriteIndent(_output, "#" + maxLinePerCase.ToString() + " ");
                    }
                    WriteIndent(_output, ";");
                }
                // Each value statement already ends with its own ';' from QuestionToSasFormat.
                // Here proc format as a whole is closed.
                if (noSection == (int)SasSection.ProcFormat)
                {
                    WriteIndent(_output, "");
                    WriteIndent(_output, "run ;");
                }
                // Label lines carry no terminator of their own, so this single ';' ends the whole
                // label statement.
                if (noSection == (int)SasSection.Label)
                {
                    WriteIndent(_output, ";");
                    WriteIndent(_output, "run ;");
                }
            }
        }

        /// <summary>
        /// Builds the block of Format statements that tie each choice variable to its alias_F
        /// format, with $ before the format name for character questions. Only non-system variables
        /// whose question has choices get lines, one per matrix index and answer. Example: alias Q5
        /// with three numeric answers and no matrix gives 'Format Q5M1', 'Q5M2' and 'Q5M3', each
        /// followed by a tab and 'Q5_F.;'.
        /// </summary>
        private string GetVariableFormat(DTSExportVariables _variables, DBQuestionnaire _dbQuestionnaire)
        {
            StringBuilder format = new StringBuilder();
            format.AppendLine();
            for (int noVariable = 0; noVariable < _variables.Count; noVariable++)
            {
                DBQuestion dbquestion = _dbQuestionnaire.GetQuestionByAlias(_variables[noVariable].Name);
                DTSExportVariable v = _variables[noVariable];
                if (!(v is DTSExportSystemInformationVariable))
                {
                    if (dbquestion.ChoiceCount != 0)
                    {
                        bool isAlpha = IsAlpha(dbquestion);
                        bool isMatrix = dbquestion.MatrixLength > 0;
                        int numberOfAnswers = dbquestion.MaxAnswers;

                        MatrixList matrices = new MatrixList(dbquestion);
                        foreach (MatrixIndex matrix in matrices)
                        {
                            int positionRecordNumber = v.PositionRecord;
                            int positonColumnNumber = v.PositionColumn + (matrix.Position * dbquestion.CodeWidth);
                            // A matrix index whose shifted start column or record is not positive
                            // gets no lines. The column is the start column moved by Position
                            // times CodeWidth.
                            if (positonColumnNumber > 0 && positionRecordNumber > 0)
                            {
                                for (int j = 0; j < numberOfAnswers; j++)
                                {
                                    string name = dbquestion.Alias;
                                    string formatName = dbquestion.Alias + SUFFIX_FORMAT;
                                    
                                    if (isAlpha)
                                    {
                                        formatName = "$" + formatName;
                                    }
                                    // The M suffix appears only for multi-answer questions,
                                    // matching the names written by SasDataFormat and
                                    // QuestionToSasLabels.
                                    if (numberOfAnswers > 1)
                                    {
                                        name += SUFFIXE_MENTION + (j + 1).ToString();
                                    }
                                    if (isMatrix)
                                    {
                                        name += matrix.ToString(SUFFIXE_MATRICE, true);
                                    }
                                    // The trailing dot marks the name as a format reference in SAS
                                    // syntax.
                                    format.AppendLine("    Format " + name + '\t' + formatName + ".;");
                                }
                            }
                        }
                    }
                }
            }

            format.AppendLine();

            return format.ToString();
        }

        /// <summary>
        /// Replaces every '.sas' in the path with '.txt' and keeps what follows the last backslash.
        /// Example: 'C:\out\study.sas' gives 'study.txt'. With no backslash, LastIndexOf returns -1
        /// and the whole name is kept.
        /// </summary>
        private string FormatInFileFilename(string _fileName)
        {
            string fileName = _fileName.Replace(".sas", ".txt");
            int pos = fileName.LastIndexOf("\\", StringComparison.InvariantCultureIgnoreCase);
            return fileName.Substring(pos + 1);
        }

        /// <summary>
        /// Writes one SAS value statement that maps each eligible choice code to its cleaned label.
        /// The first line carries 'value alias_F' (with $ for character formats) and later lines
        /// are indented to TAB2_SAV. In numeric mode only codes that parse as int are listed; in
        /// character mode every code passing the $R test is listed in double quotes.
        /// </summary>
        private void QuestionToSasFormat(bool _typeAlpha, Stream _output, string _selectedLanguage, DBQuestion _question)
        {
            if (_question.ChoiceCount != 0)
            {
                // The first loop finds the index of the last choice that will be written, so the
                // second loop can attach the terminating ';' to that line. Example: codes 1, 2 and
                // X in numeric mode give index 1, so ' ;' follows the label of code 2.
                int choiceAlternativeNumber = 0;
                for (int i = 0; i < _question.ChoiceCount; i++)
                {
                    string code = _question.GetChoiceCode(i).Trim();
                    if (code.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0)
                    {
                        if (IsNumeric(code) && !_typeAlpha)
                        {
                            choiceAlternativeNumber = i;
                        }
                        if (_typeAlpha)
                        {
                            choiceAlternativeNumber = i;
                        }
                    }
                }
                int noAlternative = 0;
                string formatLine = "  value ";
                if (_typeAlpha)
                {
                    formatLine += "$";
                }
                formatLine = FormatTab(formatLine + Etiquette(_question) + SUFFIX_FORMAT, TAB2_SAV);
                for (int i = 0; i < _question.ChoiceCount; i++)
                {
                    string code = _question.GetChoiceCode(i).Trim();
                    if (code.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0)
                    {
                        if (_typeAlpha || IsNumeric(code))
                        {
                            // noAlternative counts written lines, not choices, so the first line
                            // actually written gets the heading even when earlier codes were
                            // skipped.
                            noAlternative++;

                            if (_typeAlpha)
                            {
                                code = LABEL_DELIMITOR + code + LABEL_DELIMITOR;
                            }
                            if (noAlternative == 1)
                            {
                                code = formatLine + code;
                            }
                            else
                            {
                                code = FormatTab(" ", TAB2_SAV) + code;
                            }
                            // Pads the code part before ' = '. The label is then quoted after
                            // CleanUpLabel has turned its double quotes into paired single quotes.
                            code = FormatTab(code, _question.CodeWidth + 4);
                            code += " = ";
                            code = code + LABEL_DELIMITOR + CleanUpLabel(_question.GetChoiceLabel(i, _selectedLanguage)) + LABEL_DELIMITOR;
                            if (i == choiceAlternativeNumber)
                            {
                                code += " ;";
                            }
                            WriteIndent(_output, code);
                        }
                    }
                }
            }
        }

        private void QuestionToSasData(Stream _output, DBQuestion _question, DTSExportVariable _variable, bool _openEnds, int _openEndLenght, ExportTask.OpenEndDisposition _openEndDisposition)
        {
            int maxLength = _question.CodeWidth;
            int numberOfAnswers = _question.MaxAnswers;
            // These checks repeat CreateFile's zero filter: with zero width or no answers nothing
            // is written.
            if (maxLength == 0)
            {
                return;
            }
            if (numberOfAnswers == 0)
            {
                return;
            }
            SasDataFormat(_output, numberOfAnswers, _question, _variable, _openEnds, _openEndLenght, _openEndDisposition);
        }

        /// <summary>
        /// Builds the column-input lines for one question, one per matrix index and answer. Each
        /// line has an optional #record pointer, the variable name (with ' $ ' for character data)
        /// padded to TAB2_SAV, and the column range from PositionSas. When open ends are requested
        /// in the record, a 'name_O $' line with its PositionSasOpen range follows each answer.
        /// Lines are collected first, then written in order.
        /// </summary>
        private void SasDataFormat(Stream _output, int _numberOfAnswers, DBQuestion _question
                                   , DTSExportVariable _variable, bool _openEnds, int _openEndLenght, ExportTask.OpenEndDisposition _openEndDisposition)
        {
            bool isAlpha = IsAlpha(_question);
            string name;
            List<string> variableCoteSas = new List<string>();
            bool isMatrix = _question.MatrixLength > 0;

            // Start column of the open-end text, taken from the base class. PositionSasOpen
            // offsets it per answer and matrix row.
            int openEndPositionColumn = GetOpendStartPosition(_variable, _question);

            MatrixList matrices = new MatrixList(_question);
            foreach (MatrixIndex matrix in matrices)
            {
                int positionRecordNumber = _variable.PositionRecord;
                int positonColumnNumber = _variable.PositionColumn + (matrix.Position * _question.CodeWidth);
                if (positonColumnNumber > 0 && positionRecordNumber > 0)
                {
                    for (int j = 0; j < _numberOfAnswers; j++)
                    {
                        // previousRecordNumber only changes after the whole question is written,
                        // so every line of a question that moves to a new record gets the same '#n
                        // ' prefix.
                        name = AddRecordPrefix(positionRecordNumber, previousRecordNumber);
                        string openEndName = AddRecordPrefix(positionRecordNumber, previousRecordNumber);
                        
                        string variablename = _question.Alias;

                        if (_numberOfAnswers > 1)
                        {
                            variablename += SUFFIXE_MENTION + (j + 1).ToString();
                        }
                        if (isMatrix)
                        {
                            variablename += matrix.ToString(SUFFIXE_MATRICE, true);
                        }

                        if (isAlpha)
                        {
                            variablename += ALPHA;
                        }

                        name = FormatTab(name + variablename, TAB2_SAV);
                        openEndName = FormatTab(openEndName + variablename + "_O $", TAB2_SAV);

                        name += PositionSas(_question, (j + 1), matrix.Position, _variable);
                        openEndName += PositionSasOpen(_question, (j + 1), matrix.Position, openEndPositionColumn, _openEndLenght);

                        if (_openEnds && _question.HasOpenEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord)
                        {
                            // The open-end line shares the entry, so it is written directly under
                            // its coded answer.
                            name += "\r\n" + openEndName;
                        }

                        if (_variable.PositionRank == lastQuestions && j == _numberOfAnswers && matrix.IsLast)
                        {
                            name += ";";
                        }

                        variableCoteSas.Add(name);
                    }
                }
            }

            foreach (string variable in variableCoteSas)
            {
                name = variable;

                WriteIndent(_output, name);
            }

            variableCoteSas.Clear();

            // The next question's record prefix is decided against this question's record.
            previousRecordNumber = _variable.PositionRecord;

        }

        /// <summary>
        /// Computes the SAS column range for one answer. The start is PositionColumn +
        /// MaxAnswers*CodeWidth*(row-1) + CodeWidth*(mention-1), written alone for width 1 and as
        /// 'start-end' otherwise. Example: column 10, width 2, 3 answers, row 2, mention 2 gives
        /// 9+6+2=17, so the result is '18-19'.
        /// </summary>
        private static string PositionSas(DBQuestion _question, int _noMention, int _noLigneMatrix, DTSExportVariable _variable)
        {
            int positionMatrix = _question.MaxAnswers * _question.CodeWidth * (_noLigneMatrix - 1);
            int positionAnswer = _question.CodeWidth * (_noMention - 1);
            int positionColumn = _variable.PositionColumn - 1;
            positionColumn = positionColumn + positionMatrix + positionAnswer;

            string positionSas = (positionColumn + 1).ToString(CultureInfo.InvariantCulture);
            if (_question.CodeWidth > 1)
            {
                positionSas = positionSas + TIRET + (positionColumn + _question.CodeWidth).ToString();
            }

            return positionSas;
        }

        /// <summary>
        /// Uses the same layout arithmetic as PositionSas, with _openEndLenght as the width and the
        /// open-end start column as the base. Example: start 200, length 50, row 1, mention 2 gives
        /// 199+0+50=249, so the result is '250-299'.
        /// </summary>
        private static string PositionSasOpen(DBQuestion _question, int _noMention, int _noLigneMatrix
                                              , int _openEndPositionColumn, int _openEndLenght)
        {
            int positionMatrix = _question.MaxAnswers * _openEndLenght * (_noLigneMatrix - 1);
            int positionAnswer = _openEndLenght * (_noMention - 1);
            int positionColumn = _openEndPositionColumn - 1;
            positionColumn = positionColumn + positionMatrix + positionAnswer;

            string positionSas = (positionColumn + 1).ToString(CultureInfo.InvariantCulture);

            if (_openEndLenght > 1)
            {
                positionSas = positionSas + TIRET + (positionColumn + _openEndLenght).ToString();
            }

            return positionSas;
        }

        /// <summary>
        /// Writes one label line per matrix index and answer. Variables are named as in the input
        /// statement: the alias, then M and the answer number when MaxAnswers exceeds 1, then the
        /// matrix suffix.
        /// </summary>
        private void QuestionToSasLabels(Stream _output, DBQuestion _question, string _selectedLanguage)
        {
            bool isMatrix = _question.MatrixLength > 0;
            string questionLongLabel = _question.GetLongLabel(_selectedLanguage).Trim();
            // Line breaks are flattened so each label stays on one SAS line.
            questionLongLabel = questionLongLabel.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
            string questionShortLabel = _question.GetShortLabel(_selectedLanguage).Trim();
            questionShortLabel = questionShortLabel.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
            // Long and short labels are joined with no separator. When both are empty, no label
            // line is written for the question.
            if (questionLongLabel + questionShortLabel != "")
            {
                MatrixList matrices = new MatrixList(_question);
                foreach (MatrixIndex matrix in matrices)
                {
                    string matrixSuffix;
                    if (isMatrix)
                    {
                        matrixSuffix = matrix.ToString(SUFFIXE_MATRICE, true);
                    }
                    else
                    {
                        matrixSuffix = "";
                    }

                    for (int repetition = 1; repetition <= _question.MaxAnswers; repetition++)
                    {
                        string variableName;
                        if (_question.MaxAnswers > 1)
                        {
                            variableName = FormatTab("  " + EtiquetteLabel(_question, repetition) + matrixSuffix + " = ", TAB2_SAV);
                        }
                        else
                        {
                            variableName = FormatTab("  " + Etiquette(_question) + matrixSuffix + " = ", TAB2_SAV);
                        }
                        variableName += LABEL_DELIMITOR + CleanUpLabel(questionLongLabel + questionShortLabel) + LABEL_DELIMITOR;
                        WriteIndent(_output, variableName);
                    }
                }
            }

        }

        /// <summary>
        /// Returns '#n ' only when the record is above 1 and differs from the previous question's
        /// record; otherwise two spaces keep the alignment. Example: record 2 after record 1 gives
        /// '#2 ', and a later question also on record 2 gives '  '.
        /// </summary>
        private string AddRecordPrefix(int _recordNumber, int _previousRecordNumber)
        {
            if (_recordNumber <= 1)
            {
                return "  ";
            }
            if (_recordNumber != _previousRecordNumber)
            {
                return "#" + _recordNumber + " ";

            }
            return "  ";
        }

        /// <summary>
        /// ALINEA is 0, so no spaces are prefixed. Each call writes the encoded text followed by an
        /// encoded CRLF, making every call exactly one output line.
        /// </summary>
        private void WriteIndent(Stream _output, string _outputString)
        {
            for (int i = 1; i <= ALINEA; i++)
            {
                _outputString = " " + _outputString;
            }
            byte[] dataToWrite = this.StrTb(_outputString);
            _output.Write(dataToWrite, 0, dataToWrite.Length);
            _outputString = "\r\n";
            dataToWrite = this.StrTb(_outputString);
            _output.Write(dataToWrite, 0, dataToWrite.Length);
        }

        private byte[] StrTb(string _str)
        {
            return outputEncoder.GetBytes(_str);
        }

        /// <summary>
        /// A question with choices counts as character when any code passing the $R test fails int
        /// parsing. Without choices the mask decides: a mask that passes both the $R and the $E
        /// test counts as character.
        /// </summary>
        private bool IsAlpha(DBQuestion _question)
        {
            bool isAlpha = false;
            if (_question.ChoiceCount == 0)
            {
                if (_question.Mask.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0 &&
                    _question.Mask.IndexOf(DOL_E, StringComparison.CurrentCultureIgnoreCase) <= 0)
                {
                    isAlpha = true;
                }
            }
            else
            {
                for (int i = 0; i < _question.ChoiceCount; i++)
                {
                    string code = _question.GetChoiceCode(i);
                    if (code.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0 && IsNumeric(code) == false)
                    {
                        isAlpha = true;
                    }
                }
            }

            return isAlpha;
        }

        /// <summary>
        /// The opposite test for questions with choices: it is true when every code passing the $R
        /// test parses as int. Without choices it returns true in either mask case.
        /// </summary>
        private bool IsNum(DBQuestion _question)
        {
            if (_question.ChoiceCount == 0)
            {
                if (_question.Mask.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0 &&
                    _question.Mask.IndexOf(DOL_E, StringComparison.CurrentCultureIgnoreCase) <= 0)
                {
                    return true;
                }
            }
            else
            {
                for (int i = 0; i < _question.ChoiceCount; i++)
                {
                    string code = _question.GetChoiceCode(i);
                    if (code.IndexOf(DOL_R, StringComparison.CurrentCultureIgnoreCase) <= 0 && IsNumeric(code) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses int.TryParse with the current culture. Surrounding whitespace and a sign are
        /// accepted, while decimals and values beyond Int32 range, such as '3000000000', count as
        /// non-numeric.
        /// </summary>
        private static bool IsNumeric(string _inputData)
        {
            int numericValue;
            return int.TryParse(_inputData, out numericValue);
        }

        /// <summary>
        /// Pads with spaces to length _tabulation + 2 when the text is no longer than _tabulation;
        /// longer text gets a single space. Example: 'abc' with 5 becomes 'abc' plus four spaces,
        /// length 7.
        /// </summary>
        private string FormatTab(string _textString, int _tabulation)
        {
            string formatedString = _textString;
            for (int i = _textString.Length; i <= _tabulation; i++)
            {
                formatedString += " ";
            }
            formatedString += " ";
            return formatedString;
        }

        /// <summary>
        /// Returns the alias whatever MaxAnswers is. Names with the M suffix come from
        /// EtiquetteLabel.
        /// </summary>
        private string Etiquette(DBQuestion _question)
        {
            string strLabel = _question.Alias;
            if (_question.MaxAnswers > 1)
            {
                strLabel = _question.Alias;
            }
            return strLabel;
        }

        private string EtiquetteLabel(DBQuestion _question, int _questionNumber)
        {
            return _question.Alias + SUFFIXE_MENTION + _questionNumber;
        }

        /// <summary>
        /// Double quotes become two single quotes so a label cannot end the surrounding SAS string.
        /// The pilcrow and line breaks become spaces to keep the label on one line.
        /// </summary>
        private string CleanUpLabel(string _label)
        {
            if (stripHtml)
            {
                _label = StripHTMLFromText(_label);
            }
            _label = _label.Replace("\"", "''");
            _label = _label.Replace("¶", " ");
            _label = _label.Replace("\r\n", " ");
            _label = _label.Replace("\r", " ");
            _label = _label.Replace("\n", " ");
            return _label;
        }
    }


}
