/*
 * Writes two text outputs for a project's questionnaire. The first is an axis file with question
 * labels, bases and choice definitions. The second is a run file with the data structure, edit
 * column ranges and tab statements. CreateFile drives the work: it may first expand the variable
 * list with open-end companions, then makes four passes over the variables, where pass 0 only
 * finds the highest record number and passes 1 to 3 emit struct declarations, edit ranges, and
 * tabs plus axes. The fields _nCards and _metric carry state from that loop into the Qax_ helpers.
 * Every line goes through WriteIndent, which encodes it with the constructor's encoder and ends it
 * with CRLF.
 */
namespace Torrira.DTS.Adaptor.TXT
{
    using System;
    using System.Text;
    using System.Collections;
    using System.IO;

    using Torrira.Data;

    public class QuantumAxixExport : DefinitionFileExport
    {
        /// <summary>
        /// Holds respondent items keyed by string; a value is a string or a TXTResponse depending
        /// on which Add overload stored it.
        /// </summary>
        private Hashtable respondentItem = new Hashtable();

        /// <summary>
        /// The encoder is what strTb uses to turn every output line, and each CRLF, into bytes.
        /// </summary>
        public QuantumAxixExport(Encoding _encoder)
        {
            this.outputEncoder = _encoder;
        }

        /// <summary>
        /// A key that is absent yields null, because Hashtable's indexer returns null on a miss
        /// rather than throwing.
        /// </summary>
        public object this[string _index]
        {
            get
            {
                return this.respondentItem[_index];
            }
        }

        public bool ContainsKey(string _key)
        {
            return this.respondentItem.ContainsKey(_key);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException for a key already present, so each key can be
        /// added once until Clear is called; the same holds for the TXTResponse overload.
        /// </summary>
        public void Add(string _key, string _value)
        {
            respondentItem.Add(_key, _value);
        }

        public void Add(string _key, TXTResponse _value) {
            respondentItem.Add(_key, _value);
        }

        /// <summary>
        /// The stored value is cast to String, so this reads items stored through the string
        /// overload and returns null for a missing key; an item stored as a TXTResponse makes the
        /// cast throw.
        /// </summary>
        public String Get(string key)
        {
            return (String)respondentItem[key];
        }

        public void Clear()
        {
            respondentItem.Clear();
        }

        /// <summary>
        /// Builds a new list in which each variable whose question has open ends is followed by a
        /// companion named with the "_O" suffix; system information variables are copied unchanged.
        /// The companion's column starts just after the question's coded answers: with CodeWidth 2,
        /// MaxAnswers 3 and column 10 it gets 2 * 3 + 10 = 16. Record, rank, field length, SQL-base
        /// flag and alias are copied from the original.
        /// </summary>
        private DTSExportVariables UpdateDTSExportVariables(DTSExportVariables _variables, int _openEndLenght, int _projectId)
        {
            DBQuestionnaire tmpQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);

            DTSExportVariables variables = new DTSExportVariables();
            for (int i = 0; i < _variables.Count; i++)
            {
                // If the variable is a system information variable, don't do anything with the open ends
                if (_variables[i] is DTSExportSystemInformationVariable)
                {
                    variables.AddVariable(_variables[i]);
                    continue;
                }

                // Find the question that is referenced by the variable
                DBQuestion tmpQuestion = tmpQuestionnaire.GetQuestionByAlias(_variables[i].DisplayName);
                if (!tmpQuestion.HasOpenEnds)
                {
                    // If the question has no open ends, just add the variable
                    variables.AddVariable(_variables[i]);
                }
                else
                {
                    // The question has open ends, so add the variable and an extra for the open end
                    variables.AddVariable(_variables[i]);
                    DTSExportVariable tmpOpenEndVariable = new DTSExportVariable()
                    {
                        Name = _variables[i].Name + OPENEND_SUFFIX,
                        ShortName = _variables[i].ShortName + OPENEND_SUFFIX,
                        DisplayName = _variables[i].DisplayName + OPENEND_SUFFIX,
                        PositionRank = _variables[i].PositionRank,
                        PositionRecord = _variables[i].PositionRecord,
                        PositionColumn = (int)(tmpQuestion.CodeWidth * tmpQuestion.MaxAnswers + _variables[i].PositionColumn),
                        FieldLength = _variables[i].FieldLength,
                        IsSqlBase = _variables[i].IsSqlBase,
                        Alias = _variables[i].Alias
                    };
                    variables.AddVariable(tmpOpenEndVariable);
                }
            }

            return variables;
        }

        /// <summary>
        /// Writes the header to both streams, then loops i from 0 to 3. For each i it first writes
        /// that pass's fixed section lines to the run file, then visits every eligible variable.
        /// Pass 0 has to run first because it sets _nCards, which later passes use for the struct
        /// read count and for folding record and column into one position. The run file ends with
        /// an include of _destinationFile.
        /// </summary>
        public void CreateFile(Stream _output, Stream _outputRun, DTSExportVariables _variables, int _projectId, string _destinationFile, int _repondantCount, bool _openEnds, string _selectedLanguage, bool _stripHtml, DTSBaseExportTaskConfiguration _config)
        {
            // Enum.Parse throws if the OpenEndDisposition parameter is not the name of an enum
            // member.
            ExportTask.OpenEndDisposition tmpOpenEndDisposition = (ExportTask.OpenEndDisposition)Enum.Parse(typeof(ExportTask.OpenEndDisposition), _config.GetParameter("OpenEndDisposition"));

            int tmpOpenEndLenght = _config.GetIntParameter("OpenEndLenght", 0);
            // Only when open ends go in the record does the list gain "_O" companions. The same
            // condition later decides whether the suffix is stripped for the question lookup and
            // whether the open-end length replaces the code width.
            if (_openEnds && tmpOpenEndDisposition == ExportTask.OpenEndDisposition.InTheRecord)
            {
                _variables = UpdateDTSExportVariables(_variables, tmpOpenEndLenght, _projectId);
            }

            stripHtml = _stripHtml;
            int posRecord;
            int n1;
            int n2;

            DBQuestion tmpQuestion = null;
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_projectId);
            // Reset so a previous call's card count does not carry over; pass 0 then raises it to
            // the highest PositionRecord among eligible variables.
            _nCards = 1;

            Qax_Titles(_output, QuestionnaireManager.GetQuestionnaireForProject(_projectId).Name);
            Qax_Titles(_outputRun, QuestionnaireManager.GetQuestionnaireForProject(_projectId).Name);

            n1 = 1;
            for (int i = 0; i <= 3; i++)
            {
                switch (i)
                {
                    case 1:
                        // Struct QAX
                        n2 = _nCards;
                        // A single card gives "read=0"; otherwise the card count is written, e.g.
                        // variables on records 1 to 3 give "read=3". The serial range is always
                        // c(1,5).
                        if (_nCards == 1)
                        {
                            n2 = 0;
                        }
                        WriteIndent(_outputRun, "struct; read=" + n2.ToString() + "; ser=c(" + n1.ToString() + "," + (n1 + 4).ToString() + ")");
                        WriteIndent(_outputRun, "");
                        break;
                    case 2:
                        // Struct QAX
                        WriteIndent(_outputRun, "");
                        WriteIndent(_outputRun, "ed");
                        break;
                    case 3:
                        WriteIndent(_outputRun, "end");
                        WriteIndent(_outputRun, "");
                        WriteIndent(_outputRun, "a; pagwid=80");
                        WriteIndent(_outputRun, "");
                        WriteIndent(_output, "l TOT");
                        WriteIndent(_output, "n10 Base");
                        WriteIndent(_output, "");
                        break;
                    default:
                        break;
                }
                for (Int32 j = 0; j < _variables.Count; j++)
                {
                    if (_variables[j] is DTSExportSystemInformationVariable)
                    {
                        continue;
                    }

                    // With open ends in the record, "_O" is removed from the display name so a
                    // companion resolves to its own question and goes through the same eligibility
                    // and metric checks.
                    tmpQuestion = questionnaire.GetQuestionByAlias(_openEnds && tmpOpenEndDisposition == ExportTask.OpenEndDisposition.InTheRecord ? _variables[j].DisplayName.Replace(OPENEND_SUFFIX, "") : _variables[j].DisplayName);
                    DTSExportVariable tmpVar = _variables[j];

                    // Skips questions with MatrixLength above 1, zero code width or zero max
                    // answers in every pass, so they appear in no section of either file.
                    if (!(tmpQuestion.MatrixLength <= 1 && tmpQuestion.CodeWidth != 0 && tmpQuestion.MaxAnswers != 0))
                    {
                        continue;
                    }

                    // A question is metric when its mask contains "$R" or "$E" after the first
                    // character; IndexOf > 0 ignores a match at position 0. The flag is set before
                    // the switch so the helpers called below read the current question's value.
                    _metric = tmpQuestion.Mask.IndexOf(DOL_R) > 0 || tmpQuestion.Mask.IndexOf(DOL_E) > 0;

                    switch (i)
                    {
                        case 0:
                            posRecord = tmpVar.PositionRecord;
                            // Keeps the largest record number, so _nCards ends as the highest card
                            // used.
                            if (posRecord > _nCards)
                            {
                                _nCards = posRecord;
                            }
                            break;
                        case 1:
                            // Struct QAX
                            Qax_QueToInt(_outputRun, tmpQuestion);
                            break;
                        case 2:
                            // Struct QAX
                            Qax_QueToEd(_outputRun, tmpQuestion, tmpVar);
                            break;
                        case 3:
                            Qax_QueToTab(_outputRun, tmpQuestion);
                            Qax_QueToQax(_output, tmpQuestion, tmpVar, _selectedLanguage, _openEnds, tmpOpenEndDisposition, tmpOpenEndLenght);
                            break;
                    }
                }
            }

            WriteIndent(_outputRun, "");
            WriteIndent(_outputRun, "*include " + _destinationFile);
        }

        private const Char WHITE_CHAR = ' ';
        private const string DOL_R = "$R";
        private const string DOL_E = "$E";
        private const string OPENEND_SUFFIX = "_O";

        /// <summary>
        /// The header includes the current local time, so output differs between runs.
        /// </summary>
        public void Qax_Titles(Stream _output, string _projectName)
        {
            WriteIndent(_output, "/* Torrira Command Center");
            WriteIndent(_output, "/* Version 2.0");
            WriteIndent(_output, "/* Project: " + _projectName);
            WriteIndent(_output, "/* " + DateTime.Now.ToString());
            WriteIndent(_output, "/* ");
        }

        /// <summary>
        /// Only metric questions get a declaration. If the mask holds both markers, "real " wins
        /// because it is assigned last. For example, alias Q5 with "$R" gives "real Q5 1".
        /// </summary>
        public void Qax_QueToInt(Stream _output, DBQuestion _questionFinded)
        {
            String outString = "";

            if (_metric)
            {
                if (_questionFinded.Mask.IndexOf(DOL_E) > 0 )
                {
                    outString = "int ";
                }
                if (_questionFinded.Mask.IndexOf(DOL_R) > 0)
                {
                    outString = "real ";
                }

                outString = outString + _questionFinded.Alias + " 1";
                WriteIndent(_output, outString);
            }
        }

        /// <summary>
        /// For metric questions, writes the column range of the code. With _nCards 2, record 2,
        /// column 15 and CodeWidth 3, posCol becomes 2 * 100 + 15 = 215 and the line is "
        /// Q5=c(215,217)". With one card the column is used as is.
        /// </summary>
        public void Qax_QueToEd(Stream _output, DBQuestion _questionFinded, DTSExportVariable _var)
        {
            if (_metric)
            {
                int posRec = _var.PositionRecord;
                int posCol = _var.PositionColumn;

                if (_nCards > 1)
                {
                    posCol = posCol + posRec * 100;
                }

                WriteIndent(_output, " " + _questionFinded.Alias + "=c(" + posCol.ToString() + "," + (posCol + _questionFinded.CodeWidth - 1).ToString() + ")");
            }
        }

        /// <summary>
        /// Gives "tab Q5 TOT", and for a metric question "tab Q5 TOT; inc=Q5".
        /// </summary>
        public void Qax_QueToTab(Stream _output, DBQuestion _questionFinded) {
            String outString = "tab " + _questionFinded.Alias + " TOT";
            if (_metric) {
                outString = outString + "; inc=" + _questionFinded.Alias;
            }
            WriteIndent(_output, outString);
        }

        /// <summary>
        /// Line breaks become spaces; when stripHtml is set, the returned text is StripHTMLFromText
        /// applied to the input instead.
        /// </summary>
        private string CleanText(string _text) { 
            String result;
            result = _text.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
            if (stripHtml) {
                result = DefinitionFileExport.StripHTMLFromText(_text);
            }
            return result;
        }

        /// <summary>
        /// Writes one axis block. It opens with a comment giving the question's rank, marked " Open
        /// End" for "_O" companions. Next comes an "l" line named by the alias or by the
        /// companion's display name, then "n23" lines for non-empty long and short labels and an
        /// "n10 base" line. One line per choice follows.
        /// </summary>
        public void Qax_QueToQax(Stream _output, DBQuestion _questionFinded, DTSExportVariable _var, string _language, bool _openEnds, ExportTask.OpenEndDisposition _openEndDisposition, int _openEndLenght)
        {
            int posRec = _var.PositionRecord;
            int posCol = _var.PositionColumn;
            int shortLabelLength = 0;

            WriteIndent(_output, "");
            String stringData = "/* Question " + _var.PositionRank.ToString() + (_openEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord && _var.DisplayName.EndsWith(OPENEND_SUFFIX) ? " Open End" : "");
            WriteIndent(_output, stringData);
            stringData = "l " + (_openEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord && _var.DisplayName.EndsWith(OPENEND_SUFFIX) ? _var.DisplayName : _questionFinded.Alias);
            WriteIndent(_output, stringData);

            stringData = Qax_EpureLibelle(CleanText(_questionFinded.GetLongLabel(_language)));
            if (stringData != "")
            {
                WriteIndent(_output, "n23 " + stringData);
            }

            stringData = Qax_EpureLibelle(CleanText(_questionFinded.GetShortLabel(_language)));
            if (stringData != "")
            {
                WriteIndent(_output, "n23 " + stringData);
            }

            WriteIndent(_output, "n10 base");

            // Choices whose cleaned label has '$' after the first character are skipped.
            // shortLabelLength counts kept choices, so a multi-answer question gets its "fld" line
            // once, just before the first kept choice. Choice numbers passed to Qax_Choix are
            // 1-based because 0 requests the fld line.
            for (int i = 1; i <= _questionFinded.ChoiceCount; i++)
            {
                if (CleanText(_questionFinded.GetChoiceLabel(i - 1, _language)).IndexOf('$') > 0)
                {
                    continue;
                }

                shortLabelLength++;

                if (shortLabelLength == 1 && _questionFinded.MaxAnswers > 1)
                {
                    stringData = Qax_Choix(_questionFinded, 0, posRec, posCol, _language, _var, _openEnds, _openEndDisposition, _openEndLenght);
                    WriteIndent(_output, stringData);
                }

                stringData = Qax_Choix(_questionFinded, i, posRec, posCol, _language, _var, _openEnds, _openEndDisposition, _openEndLenght);
                WriteIndent(_output, stringData);
            }
        }

        /// <summary>
        /// Turns control characters and ';' into spaces and collapses each run of spaces into one.
        /// For example "A;\t B" becomes "A B"; a single leading or trailing space is kept.
        /// </summary>
        public string Qax_EpureLibelle(String _textString)
        {
            bool spaceFinded = false;
            Char curChar;
            String result = "";

            for (int i = 0; i < _textString.Length; i++) {
                curChar = _textString[i];
                if (curChar < WHITE_CHAR) {
                    curChar = WHITE_CHAR;
                }
                if (curChar == ';')
                {
                    curChar = WHITE_CHAR;
                }
                if (curChar == WHITE_CHAR) { 
                    if (spaceFinded) { 
                        continue;
                    }
                    spaceFinded = true;
                }
                else { 
                    spaceFinded = false;
                }
                
                result += curChar.ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns one axis line: choice 0 gives the "fld" line listing each answer's start column,
        /// and any other number gives the line for choice number - 1.
        /// </summary>
        public String Qax_Choix(DBQuestion _question, int _choiceNumber, int _recordPosition, int _columnPosition, string _language, DTSExportVariable _var, bool _openEnds, ExportTask.OpenEndDisposition _openEndDisposition, int _openEndLenght)
        {
            bool m_multi = _question.MaxAnswers > 1;
            bool m_multiC = _question.CodeWidth > 1;

            // With several cards the record is folded into the column: record 3, column 12 gives
            // 312.
            if (_nCards > 1)
            {
                _columnPosition = (100 * _recordPosition) + _columnPosition;
            }

            String code;
            int posCodeTemp;
            string qax;
            if (_choiceNumber == 0)
            {
                qax = "fld (";
                posCodeTemp = _columnPosition;
                for (int i = 0; i <= _question.MaxAnswers - 1; i++)
                {
                    qax += "c" + posCodeTemp.ToString();
                    // Each answer slot advances by the open-end length for "_O" companions, else
                    // by CodeWidth. With MaxAnswers 3, CodeWidth 2 and column 10 the line is "fld
                    // (c10, c12, c14):2".
                    posCodeTemp += _openEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord && _var.DisplayName.EndsWith(OPENEND_SUFFIX) ? _openEndLenght : _question.CodeWidth;
                    if (i < _question.MaxAnswers - 1)
                    {
                        qax += ", ";
                    }
                    else
                    {
                        qax += "):";
                    }
                }

                qax += (_openEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord && _var.DisplayName.EndsWith(OPENEND_SUFFIX) ? _openEndLenght : _question.CodeWidth).ToString();
            }
            else
            {
                // Multi-answer choices give "+label=$code$"; single-answer ones start with "n01
                // label; c=".
                code = _question.GetChoiceCode(_choiceNumber - 1);

                if (m_multi)
                {
                    qax = "+";
                }
                else
                {
                    qax = "n01 ";
                }

                qax += Qax_EpureLibelle(CleanText(_question.GetChoiceLabel(_choiceNumber - 1, _language)));

                if (m_multi)
                {
                    qax = qax + "=$" + code + "$";
                }
                else
                {
                    qax += "; ";
                    qax += "c=";

                    // A code wider than one column is written as a range, e.g. column 10 and width
                    // 2 give "c(10,11)=$code$". A one-column code gives "c10''code''".
                    if (m_multiC)
                    {
                        qax = qax + "c(" + _columnPosition.ToString() + "," + (_columnPosition + (_openEnds && _openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord && _var.DisplayName.EndsWith(OPENEND_SUFFIX) ? _openEndLenght : _question.CodeWidth) - 1).ToString() + ")=$" + code + "$";
                    }
                    else
                    {
                        qax = qax + "c" + _columnPosition.ToString() + "''" + code + "''";
                    }
                }
            }

            return qax;
        }

        /// <summary>
        /// Prefixes _alinea spaces, then writes the line and a CRLF as separate encoded buffers to
        /// the same stream.
        /// </summary>
        public void WriteIndent(Stream _output, string _outputString)
        {
            byte[] buffer;

            for (int i = 1; i <= _alinea; i++)
            {
                _outputString = " " + _outputString;
            }

            buffer = strTb(_outputString);
            _output.Write(buffer, 0, buffer.Length);

            _outputString = "\r\n";
            buffer = strTb(_outputString);
            _output.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Number of leading spaces WriteIndent adds to each line.
        /// </summary>
        private int _alinea;
        /// <summary>
        /// Metric flag of the question being processed, set in CreateFile for each variable.
        /// </summary>
        private bool _metric;
        /// <summary>
        /// Highest record number; above 1 it makes positions 100 * record + column.
        /// </summary>
        private int _nCards;

        private Encoding outputEncoder;

        private byte[] strTb(string _str)
        {
            return this.outputEncoder.GetBytes(_str);
        }

        private bool stripHtml;
    }
}
