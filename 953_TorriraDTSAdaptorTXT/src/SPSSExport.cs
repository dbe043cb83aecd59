/*
 * Writes an SPSS syntax file that describes a fixed-column text export: a DATA LIST block of
 * column ranges, then VARIABLE LABELS, then VALUE LABELS, each closed by a period. CreateFile runs
 * the steps in order and looks up each export variable's question in the project questionnaire.
 * Questions whose code width times answer count is zero are left out of every section.
 * SysVarToSPSSAlias must run before QuestionToSPSSCodes, because it reports whether S_RES was
 * written, and that decides whether an S_RES value-label block is emitted. Every line goes through
 * WriteIndent, which encodes it with the constructor's encoding and ends it with CRLF.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.TXT
{
    /// <summary>
    /// Derives from DefinitionFileExport and uses its StripHTMLFromText when stripHtml is set.
    /// </summary>
    public class SPSSExport : DefinitionFileExport
    {
        #region const declare
        const char WHITE_CHAR = ' ';
        const string SLASH = "/";
        const char DASH = '-';
        const char DOLLARS = '$';
        const char GUILLEMET = '\"';
        const char APOSTROPHE = '\'';
        const string COMMAND_TERMINATOR_SPSS = ".";
        /// <summary>
        /// Prefix of the SPSS comment line that carries the export timestamp.
        /// </summary>
        const string COMMENT_SPSS = "*   ";
        const string CR = "13";
        const string LF = "10";
        /// <summary>
        /// Column to which FormatTab pads variable names before their positions or labels.
        /// </summary>
        const Int32 TAB_SPSS = 20;
        /// <summary>
        /// Set from CreateFile's argument and read by CleanLabel, so it must be assigned before any
        /// label is cleaned.
        /// </summary>
        bool stripHtml = false;
        #endregion

        private const string EndOfLine = "\r\n";
        private Encoding outputEncoder;
        /// <summary>
        /// Counts value codes written across all questions; QuestionToSPSSCodes uses it to put a
        /// slash before every variable block after the first. CreateFile resets it to zero.
        /// </summary>
        private int _writedCodes;
        private int _lastQuestions;
        private int _lastQuestionWithChoice;
        /// <summary>
        /// Number of spaces WriteIndent puts before each line.
        /// </summary>
        private int _alinea;
        /// <summary>
        /// Respondent values keyed by string; the Add overloads store either plain strings or
        /// TXTResponse objects.
        /// </summary>
        private Hashtable respondentItem = new Hashtable();

        public SPSSExport(Encoding _encoder)
        {
            this.outputEncoder = _encoder;
        }

        // Indexer declaration. 
        public object this[string _index]
        {
            // Hashtable returns null for a missing key rather than throwing.
            get { return this.respondentItem[_index]; }
        }

        public bool ContainsKey(string _key)
        {
            return respondentItem.ContainsKey(_key);
        }

        public void Add(string _key, string _value)
        {
            // Hashtable.Add throws ArgumentException if the key is already present.
            respondentItem.Add(_key, _value);
        }

        public void Add(string _key, TXTResponse _value)
        {
            respondentItem.Add(_key, _value);
        }

        public string Get(string key)
        {
            // The cast throws InvalidCastException when the key holds a TXTResponse; a missing key
            // yields null.
            return (string)respondentItem[key];
        }

        public void Clear()
        {
            respondentItem.Clear();
        }

        /// <summary>
        /// Writes the whole syntax file to _output in one pass. The DATA LIST points to the
        /// destination path with every ".sps" replaced by ".txt", so out.sps becomes out.txt.
        /// </summary>
        public void CreateFile(Stream _output, DTSExportVariables _variables, int _projectId, string _destinationFile, int _repondantCount, bool _openEnds, string _selectedLanguage, bool _stripHtml)
        {
            stripHtml = _stripHtml;

            int RecordNb = 0;
            _lastQuestions = 0;
            _lastQuestionWithChoice = 0;
            _writedCodes = 0;
            bool SysVarExist;
            bool ExisteS_Res = false;
            bool FirstVariableIteration;
            DBQuestion question;
            DBQuestionnaire lofDBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);

            // Records the PositionRank of the last question with a nonzero data width, and of the
            // last such question with choices. A lookup that fails, such as a null question, is
            // swallowed by the catch and skipped.
            for (int i = 0; i < _variables.Count; i++)
            {
                if (!((_variables[i]) is DTSExportSystemInformationVariable))
                {
                    question = lofDBQuestionnaire.GetQuestionByAlias(_variables[i].Name);
                    try
                    {
                        if (question.CodeWidth * question.MaxAnswers != 0)
                        {
                            _lastQuestions = _variables[i].PositionRank;

                            if (question.ChoiceCount > 0)
                            {
                                _lastQuestionWithChoice = _variables[i].PositionRank;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            this.WriteIndent(_output, "*    - Torrira Command Center - .");
            // Timestamp comment line, formatted with the current culture.
            this.WriteIndent(_output, COMMENT_SPSS + System.DateTime.Now.ToString() + ".");
            this.WriteIndent(_output, "DATA LIST FILE=\"" + _destinationFile.Replace(".sps", ".txt") + "\"");

            FirstVariableIteration = true;
            // FirstVariableIteration is shared by ref so that only the first DATA LIST entry,
            // whether system variable or question, starts with a slash. ExisteS_Res comes back
            // true if S_RES was written.
            SysVarExist = SysVarToSPSSAlias(ref RecordNb, ref ExisteS_Res, _output, _variables, ref FirstVariableIteration);
            this.QuestionToSPSSAlias(RecordNb, SysVarExist, _output, _variables, _projectId, ref FirstVariableIteration);
            // A line holding only a period closes each section, since the period is the SPSS
            // command terminator.
            this.WriteIndent(_output, ".");
            this.WriteIndent(_output, "VARIABLE LABELS");
            this.QuestionToSPSSLabels(_output, _variables, _projectId, _selectedLanguage);
            this.WriteIndent(_output, ".");
            this.WriteIndent(_output, "VALUE LABELS");
            this.QuestionToSPSSCodes(ExisteS_Res, _output, _variables, _projectId, _selectedLanguage);
            this.WriteIndent(_output, ".");
        }

        /// <summary>
        /// Writes one DATA LIST entry per system-information variable: the name padded to TAB_SPSS,
        /// then its inclusive column range, so PositionColumn 5 and FieldLength 3 give "5 - 7 ". It
        /// adds " (A)" for text aliases. _recordNumber ends as the PositionRank of the last system
        /// variable, or 1 when there is none or the rank is not positive. Returns whether any
        /// system variable was written.
        /// </summary>
        public bool SysVarToSPSSAlias(ref int _recordNumber, ref bool _existSRES, Stream _output, DTSExportVariables _variables, ref bool _firstVariableIteration)
        {
            _recordNumber = -1;
            int end;
            string line;
            string sUndo;
            string Alias;
            bool Present = false;
            _existSRES = false;
            for (var i = 0; i < _variables.Count; i++)
            {
                var variable = _variables[i];
                if (variable is DTSExportSystemInformationVariable)
                {
                    {
                        end = variable.PositionColumn + variable.FieldLength - 1;
                        line = "";
                        if (_firstVariableIteration)
                        {
                            line = SLASH;
                            _firstVariableIteration = false;
                        }
                        if (_recordNumber != variable.PositionRank)
                        {
                            _recordNumber = variable.PositionRank;
                        }
                        sUndo = string.Format("{0} - {1} ", variable.PositionColumn, end);
                        line = this.FormatTab(line + variable.Name, TAB_SPSS) + sUndo;
                        Alias = variable.Name;
                        if (this.IsSysVarAlpha(Alias))
                        {
                            line += " (A)";
                            if (Alias == "S_RES")
                                _existSRES = true;
                        }
                        this.WriteIndent(_output, line);
                        Present = true;
                    }
                }
            }
            if (_recordNumber <= 0)
                _recordNumber = 1;

            return Present;
        }

        /// <summary>
        /// Pads the text with spaces to a length of _tabulation + 1, then appends one more space,
        /// so "Q1" with 20 becomes 22 characters. Text longer than the tabulation only gets a
        /// single trailing space.
        /// </summary>
        public string FormatTab(string _textString, int _tabulation)
        {
            string result = _textString;
            for (int i = _textString.Length; i <= _tabulation; i++)
            {
                result += " ";
            }
            return result + " ";
        }

        /// <summary>
        /// Writes the DATA LIST entries for questions: the name or range from Label, padded, then
        /// the column span from Position, plus " (A)" when IsAlpha finds text codes. An exception
        /// for one variable, such as a failed lookup, skips only that variable.
        /// </summary>
        public void QuestionToSPSSAlias(int _recordNumber, bool SysVarExist, Stream _output, DTSExportVariables _variables, int _projectId, ref bool _firstVariableIteration)
        {
            string line;
            DBQuestion question;
            DBQuestionnaire lofDBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);

            for (int c = 0; c < _variables.Count; c++)
            {
                if (!(_variables[c] is DTSExportSystemInformationVariable))
                {
                    try
                    {
                        question = lofDBQuestionnaire.GetQuestionByAlias(_variables[c].Name);
                        if (question.CodeWidth * question.MaxAnswers == 0)
                            continue;

                        line = "";
                        if (_firstVariableIteration)
                        {
                            line = SLASH;
                            _firstVariableIteration = false;
                        }
                        line = this.FormatTab(line + this.Label(question), TAB_SPSS)
                             + this.Position(question, _variables[c]);

                        if (this.IsAlpha(question))
                        {
                            line += " (A)";
                        }
                        this.WriteIndent(_output, line);

                        _recordNumber = _variables[c].PositionRecord;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Writes one VARIABLE LABELS line per question that has a nonzero data width. The line is
        /// the Label name padded to TAB_SPSS, then the long label followed directly by the short
        /// label, cleaned and in double quotes.
        /// </summary>
        public void QuestionToSPSSLabels(Stream _output, DTSExportVariables _variables, int _projectId, string _selectedLanguage)
        {

            string line;
            DBQuestion question;
            DBQuestionnaire lofDBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            for (int c = 0; c < _variables.Count; c++)
            {
                question = lofDBQuestionnaire.GetQuestionByAlias(_variables[c].Name);
                if (!(_variables[c] is DTSExportSystemInformationVariable) && question.CodeWidth * question.MaxAnswers != 0)
                {
                    line = FormatTab(this.Label(question), TAB_SPSS);
                    line = line + "\"" + CleanLabel(question.GetLongLabel(_selectedLanguage) + question.GetShortLabel(_selectedLanguage)) + "\"";
                    this.WriteIndent(_output, line);
                }
            }
        }

        /// <summary>
        /// Makes a label fit inside a double-quoted SPSS string on one line. Line breaks and
        /// pilcrows become spaces, double quotes become apostrophes, and runs of spaces collapse to
        /// one, so a\r\n "b" becomes a 'b'. HTML is stripped afterwards only when stripHtml is set.
        /// </summary>
        public string CleanLabel(string _textString)
        {
            char lecar;
            int Longueur;
            bool Double;

            //On supprime tous les CR LF du label
            _textString = _textString.Replace(EndOfLine, " ").Replace("\r", " ").Replace("\n", " ");

            string newText = "";
            Double = false;
            Longueur = _textString.Length;

            for (int i = 0; i < Longueur; i++)
            {
                lecar = _textString[i];
                if (lecar.ToString() != CR && lecar.ToString() != LF)
                {
                    if (lecar == GUILLEMET)
                        lecar = APOSTROPHE;

                    if (lecar == '\u00b6')
                        lecar = WHITE_CHAR;

                    // Double records that the previous kept character was a space, so each further
                    // space in a run is dropped; any other character resets it.
                    if (lecar == WHITE_CHAR)
                    {
                        if (Double == true)
                            continue;
                        else
                            Double = true;
                    }
                    else
                        Double = false;

                    newText = newText + lecar;
                }
            }
            newText = newText.Replace(EndOfLine, " ");
            newText = newText.Replace("\r", " ");
            newText = newText.Replace("\n", " ");

            if (stripHtml)
                newText = StripHTMLFromText(newText);

            return (newText);
        }

        /// <summary>
        /// Returns the alias alone for single-answer questions and an SPSS range for multi-answer
        /// ones, so alias Q5 with MaxAnswers 3 gives "Q5M1 TO Q5M3".
        /// </summary>
        public string Label(DBQuestion _question)
        {
            string Alias = _question.Alias;
            if (_question.MaxAnswers > 1)
                Alias = _question.Alias + "M1 TO " + _question.Alias + "M" + _question.MaxAnswers.ToString();
            return Alias;
        }

        /// <summary>
        /// Writes the VALUE LABELS body: an optional S_RES block built from the choices of the
        /// question aliased INT, then one block per question with choices. Each block is a header
        /// line followed by code/label lines. Non-integer codes are quoted, padded to CodeWidth +
        /// 4, and followed by the cleaned choice label in double quotes.
        /// </summary>
        public void QuestionToSPSSCodes(bool _existS_Res, Stream _output, DTSExportVariables _variables, int _projectId, string _selectedLanguage)
        {
            int nbCode;
            string Label;
            string Code;
            bool FirstLabelIteration = false;
            DBQuestionnaire lofDBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            DBQuestion question;


            // S_RES takes its value labels from question INT. FirstLabelIteration is set only if
            // that block was actually written, so that the first question block then gets a
            // separating slash.
            if (_existS_Res)
            {
                FirstLabelIteration = false;
                question = lofDBQuestionnaire.GetQuestionByAlias("INT");
                if (question != null && question.ChoiceCount > 0)
                {
                    this.WriteIndent(_output, "S_RES");
                    for (int c = 0; c < question.ChoiceCount; c++)
                    {
                        Code = question.GetChoiceCode(c);

                        if (!IsNumeric(Code))
                            Code = "\"" + Code + "\"";
                        Code = FormatTab(Code, question.CodeWidth + 4);
                        Code = Code + "\"" + CleanLabel(question.GetChoiceLabel(c, _selectedLanguage)) + "\"";
                        this.WriteIndent(_output, Code);
                    }
                    FirstLabelIteration = true;
                }
            }

            for (int c = 0; c < _variables.Count; c++)
            {
                question = lofDBQuestionnaire.GetQuestionByAlias(_variables[c].Name);
                if (!(_variables[c] is DTSExportSystemInformationVariable) && question.CodeWidth * question.MaxAnswers != 0 && question.ChoiceCount != 0)
                {
                    nbCode = 0;
                    Label = this.Label(question);
                    for (int i = 0; i < question.ChoiceCount; i++)
                    {
                        Code = question.GetChoiceCode(i).Trim();
                        // A code is written unless it contains a dollar sign after its first
                        // character.
                        if (Code.IndexOf(DOLLARS) <= 0)
                        {
                            nbCode++;
                            _writedCodes++;
                            // The header is written just before the question's first written code,
                            // so a question whose codes are all filtered out gets no header. It
                            // gets a slash unless it is the very first block: the first code
                            // overall makes _writedCodes 1, and with no S_RES block the header
                            // stays bare.
                            if (nbCode == 1)
                            {
                                if (_writedCodes > 1 || FirstLabelIteration)
                                {
                                    Label = SLASH + Label;
                                }
                                this.WriteIndent(_output, Label);
                            }
                            if (!IsNumeric(Code))
                                Code = GUILLEMET + Code + GUILLEMET;

                            Code = FormatTab(Code, question.CodeWidth + 4);
                            Code = Code + "\"" + CleanLabel(question.GetChoiceLabel(i, _selectedLanguage)) + "\"";
                            this.WriteIndent(_output, Code);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a question's field is read as text. Without choices, it is text when the
        /// mask has no '$' after its first character. With choices, it is text when any choice code
        /// lacking such a '$' is not an integer, so codes 1, 2, X make it text.
        /// </summary>
        public bool IsAlpha(DBQuestion _question)
        {
            string Code;
            bool result = false;

            if (0 == _question.ChoiceCount)
            {
                if ((_question.Mask.IndexOf(DOLLARS) <= 0) && (_question.Mask.IndexOf("$E") <= 0))
                    result = true;
            }
            else
            {
                for (int c = 0; c < _question.ChoiceCount; c++)
                {
                    Code = _question.GetChoiceCode(c);
                    if (Code.IndexOf(DOLLARS) <= 0 && false == IsNumeric(Code))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the DATA LIST span covering all answers: the start column alone when the span is
        /// one column, otherwise start-end. Column 10 with CodeWidth 2 and MaxAnswers 3 gives
        /// "10-15".
        /// </summary>
        public string Position(DBQuestion _question, DTSExportVariable _variable)
        {
            string Line = (_variable.PositionColumn).ToString();
            if (_question.CodeWidth * _question.MaxAnswers > 1)
                Line = Line + DASH + (_variable.PositionColumn + (_question.CodeWidth * _question.MaxAnswers) - 1).ToString();
            return Line;
        }

        /// <summary>
        /// Case-insensitive, trimmed match against the system aliases whose values are written as
        /// text.
        /// </summary>
        public bool IsSysVarAlpha(string Alias)
        {
            string MemoAlias = Alias.ToUpper().Trim();
            return MemoAlias == "NOMP" || MemoAlias == "QUEST" || MemoAlias == "S_INI" || MemoAlias == "S_TEL" ||
                     MemoAlias == "S_LAN" || MemoAlias == "S_RES";
        }

        /// <summary>
        /// Writes one line as _alinea leading spaces, the text, then CRLF, each part encoded with
        /// outputEncoder, so the byte layout depends on that encoding.
        /// </summary>
        public void WriteIndent(Stream _output, string _outputString)
        {
            byte[] chb;

            for (int i = 1; i <= _alinea; i++)
                _outputString = WHITE_CHAR + _outputString;

            chb = strTb(_outputString);
            _output.Write(chb, 0, chb.Length);

            _outputString = EndOfLine;
            chb = strTb(_outputString);
            _output.Write(chb, 0, chb.Length);
        }

        public byte[] strTb(string _str)
        {
            return this.outputEncoder.GetBytes(_str);
        }

        /// <summary>
        /// True only when int.Parse accepts the string. Null, empty strings, decimals and values
        /// beyond Int32 range, such as "99999999999", return false; surrounding whitespace is
        /// accepted.
        /// </summary>
        public static bool IsNumeric(string _inputData)
        {
            try
            {
                int.Parse(_inputData);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
