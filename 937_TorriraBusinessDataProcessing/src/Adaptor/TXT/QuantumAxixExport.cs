/*
 * Writes two text files from the export variables: a run script (_outputRun) with the structure,
 * column edits and tab statements, and a definitions file (_output) with one labelled block per
 * question. CreateFile makes four passes over the non-system variables. Pass 0 only finds the
 * highest record number, pass 1 writes int/real declarations, pass 2 writes column edits, and pass
 * 3 writes tab lines and question blocks. _metric is recomputed for each variable and read by the
 * Qax_ helpers in the same iteration. When a respondent spans more than one record, columns are
 * written as record*100+column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Resources;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    #region Compile Data
    public class QuantumAxixExport : DefinitionFileExport
    {
        #region Variables

        private const string DOL_R = "$R";
        private const string DOL_E = "$E";
        /// <summary>
        /// Set for the variable currently being written when its validation mask contains $R or $E
        /// at an index above 0. Qax_QueToInt, Qax_QueToEd and Qax_QueToTab read it.
        /// </summary>
        private bool _metric;
        /// <summary>
        /// Holds the highest PositionRecord found in pass 0 and is never below 1. Values above 1
        /// switch column numbers to record*100+column encoding.
        /// </summary>
        private int _nCards;
     

        #endregion Variables

        #region Constructors

        public QuantumAxixExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, Encoding _encoder)
            : base(questionnaireContext, variablesCache, config, _encoder)
        {
        }

        #endregion Constructors

        #region Methods
        public void CreateFile(Stream _output, Stream _outputRun, IEnumerable<ExportVariableInfo> exportVariables, int _clientId, int _projectId, string _destinationFile, int _repondantCount)
        {
            InitializeProject(_clientId, _projectId);

            // Reset to 1 before pass 0, so a project where every variable sits on record 1 keeps
            // the single-record layout.
            _nCards = 1;

            Qax_Titles(_output, questionnaireName);
            Qax_Titles(_outputRun, questionnaireName);

            int _fld;
            const int _firstPosition = 1;
            // In each pass, the switch writes that pass's header before the variable loop runs.
            // Pass 0 has no header.
            for (var loopStep = 0; loopStep <= 3; loopStep++)
            {
                switch (loopStep)
                {
                case 1: // ouverture structure run + codes
                    var _nInit = _nCards;
                    // read is 0 for a single record and otherwise the record count. For example,
                    // with _nCards 3 the line is "struct; read=3; ser=c(1,5)".
                    if (_nCards == 1)
                        _nInit = 0;
                    WriteIndent(_outputRun, "struct; read=" + _nInit + "; ser=c(" + _firstPosition + "," + (_firstPosition + 4) + ")");
                    WriteIndent(_outputRun, "");
                    break;
                case 2:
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
                }

                // Variables in looping blocks, and those with zero code width or zero max mention,
                // are skipped in every pass, so they never affect _nCards.
                foreach (var expVarInfo in exportVariables.Where(v => !v.IsSystemVariable))
                {
                    var variableInfo = expVarInfo.VariableInfo;
                    var variable = variableInfo.Variable;
                    var var = expVarInfo.DTSVariable;

                    if (variable.Question.Block.EnableLooping)
                        continue;
                    if (variableInfo.CodeWidth == 0)
                        continue;
                    if (variableInfo.MaxMention == 0)
                        continue;

                    string validationMask = variable.Question.GetSetting<string>("ValidationMask") ?? string.Empty;

                    // Because the test is IndexOf > 0, a token at the very start of the mask does
                    // not count. "9$R" makes the variable metric, but "$R" alone does not.
                    _metric = validationMask.IndexOf(DOL_R) > 0 || validationMask.IndexOf(DOL_E) > 0;
                    switch (loopStep)
                    {
                        case 0:
                            _fld = var.PositionRecord;
                            if (_fld > _nCards)
                                _nCards = _fld;
                            continue;
                        case 1:
                            // Only metric variables produce a line in passes 1 and 2, so
                            // non-metric variables appear only in the tab lines and the
                            // definitions file.
                            Qax_QueToInt(_outputRun, variable);
                            continue;
                        case 2:
                            Qax_QueToEd(_outputRun, variableInfo, var);
                            continue;
                        case 3:
                            Qax_QueToTab(_outputRun, variable);
                            Qax_QueToQax(_output, variableInfo, var);
                            break;
                    }
                }
            }
            // After all passes, the run file ends by including _destinationFile.
            WriteIndent(_outputRun, "");
            WriteIndent(_outputRun, "*include " + _destinationFile);
        }

        /// <summary>
        /// Header Qax file.
        /// </summary>
        /// <param name="_output"></param>
        /// <param name="_projectName"></param>
        private void Qax_Titles(Stream _output, string _projectName)
        {
            WriteIndent(_output, "/* Torrira Command Center");
            WriteIndent(_output, "/* Version 2.0");
            WriteIndent(_output, "/* Project: " + _projectName);
            // The timestamp uses the current culture's default DateTime format.
            WriteIndent(_output, "/* " + DateTime.Now.ToString());
            WriteIndent(_output, "/* ");
        }

        /// <summary>
        /// Qax_QueToInt write in run file.
        /// </summary>
        /// <param name="_output"></param>
        /// <param name="variable"></param>
        private void Qax_QueToInt(Stream _output, IVariable variable)
        {
            string _m = "";

            if (_metric)
            {
                string validationMask = variable.Question.GetSetting<string>("ValidationMask") ?? string.Empty;

                // When both tokens are present, "real " wins because it is checked second.
                if (validationMask.IndexOf(DOL_E) > 0)
                    _m = "int ";
                if (validationMask.IndexOf(DOL_R) > 0)
                    _m = "real ";
                // For example, this produces "real Q5 1".
                _m += variable.Name + " 1";
                WriteIndent(_output, _m);
            }
        }

        private void Qax_QueToEd(Stream _output, VariableInfo variableInfo, DTSExportVariable _var)
        {
            if (_metric)
            {
                int _fld = _var.PositionRecord; int _fpos = _var.PositionColumn;
                // With _nCards 3, record 2, column 15 and code width 3, _fpos becomes 215 and the
                // line is " Q5=c(215,217)".
                if (_nCards > 1)
                    _fpos += _fld * 100;
                WriteIndent(_output, " " + variableInfo.Variable.Name + "=c(" + _fpos + "," + (_fpos + variableInfo.CodeWidth - 1) + ")");
            }
        }

        private void Qax_QueToTab(Stream _output, IVariable variable)
        {
            string _tabLine = "tab " + variable.Name + " TOT";
            if (_metric)
            {
                // For metric variables, the tab line gains "; inc=name", for example "tab Q5 TOT;
                // inc=Q5".
                _tabLine += "; inc=" + variable.Name;
            }
            WriteIndent(_output, _tabLine);
        }

        private string CleanText(string _text)
        {
            string text = _text;
            // Text is returned unchanged, null included, when stripHtml is off. Only non-null text
            // is stripped.
            if (stripHtml && _text != null)
            {
                text = StripHTMLFromText(_text);
            }
            return text;
        }

        private void Qax_QueToQax(Stream _output, VariableInfo variableInfo, DTSExportVariable _var)
        {
            IVariable variable = variableInfo.Variable;
            IChoiceList _choiceList = variable.ChoiceList;

            int _fld = _var.PositionRecord;
            int _fpos = _var.PositionColumn;

            int _index = 0;

            WriteIndent(_output, "");
            string _text = "/* Question " + _var.PositionRank;
            WriteIndent(_output, _text);
            _text = "l " + variable.Name;
            WriteIndent(_output, _text);
            // The question text and the additional label are joined with "-" only when both are
            // non-blank.
            _text = Qax_EpureLibelle(CleanText(GetQuestionText(variable.Question)));
            string additionalLabel = CleanText(Evsano.Data.DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, language));
            if (!string.IsNullOrWhiteSpace(additionalLabel))
            {
                if (!string.IsNullOrWhiteSpace(_text))
                    _text += "-";
                _text += additionalLabel;
            }
            // Blank labels produce no "n23" line, so a question can have zero, one or two label
            // lines.
            if (_text != "")
                WriteIndent(_output, "n23 " + _text);
            _text = Qax_EpureLibelle(CleanText(GetQuestionShortText(variable.Question)));
            if (_text != "")
                WriteIndent(_output, "n23 " + _text);
            WriteIndent(_output, "n10 base");

            if (_choiceList != null)
            {
                // Choices with a blank Value are dropped and the rest are ordered by Position. i
                // indexes this filtered array.
                IChoice[] choices = _choiceList.Choices.OrderBy(c => c.Position).Where(c => !string.IsNullOrWhiteSpace(c.Value)).ToArray();

                for (int i = 0; i < choices.Length; i++)
                {
                    // A choice is skipped when its cleaned text contains '$' after the first
                    // character. Text with no '$', or with '$' only at index 0, is written.
                    if ((CleanText(GetChoiceText(choices[i])) ?? string.Empty).IndexOf('$') <= 0)
                    {
                        _index++;
                        // For multi-mention variables, a single "fld" line with choice number 0
                        // precedes the first written choice.
                        if (_index == 1 && variableInfo.MaxMention > 1)
                        {
                            _text = Qax_Choix(variableInfo, 0, _fld, _fpos);
                            WriteIndent(_output, _text);
                        }
                        // Qax_Choix resolves this number with ElementAt on the Position-ordered
                        // list of all choices, not on the filtered array.
                        _text = Qax_Choix(variableInfo, (i + 1), _fld, _fpos);
                        WriteIndent(_output, _text);
                    }
                }
            }
        }

        /// <summary>
        /// Epure les libellés pour Quantum.
        /// </summary>
        /// <param name="_textString"></param>
        /// <returns></returns>

        private string Qax_EpureLibelle(string _textString)
        {
            // Control characters and ';' become spaces, and each run of spaces collapses to one.
            // "A;;\tB" becomes "A B", and null becomes "".
            bool _flagBlanks = false; // previous character blank ?
            char _car;
            string _text = "";
            if (_textString != null)
            {
                for (int index = 0; index < _textString.Length; index++)
                {
                    _car = _textString[index];
                    if (_car < ' ') _car = ' ';
                    if (_car == ';') _car = ' ';
                    if (_car == ' ')
                    {
                        if (_flagBlanks)
                        {
                            continue;
                        }
                        _flagBlanks = true;
                    }
                    else
                    {
                        _flagBlanks = false;
                    }
                    _text += _car.ToString();
                }
            }
            return _text;
        }

        /// <summary>
        /// Traite les choix.
        /// </summary>
        /// <param name="variableInfo"></param>
        /// <param name="_choiceNumber"></param>
        /// <param name="_recordPosition"></param>
        /// <param name="_columnPosition"></param>
        /// <returns></returns>
        private string Qax_Choix(VariableInfo variableInfo, int _choiceNumber, int _recordPosition, int _columnPosition)
        {
            IVariable variable = variableInfo.Variable;
            string _libelle, _text;
            int _largCode = variableInfo.CodeWidth;
            bool _isMention = variableInfo.MaxMention > 1;
            bool _isMultiWidth = _largCode > 1;

            // When there are several records, record 2 at column 15 becomes column 215, matching
            // Qax_QueToEd.
            if (_nCards > 1)
            {
                _columnPosition = (100 * _recordPosition) + _columnPosition;
            }
            // Choice number 0 builds the field list. With MaxMention 3, code width 2 and column 10
            // it gives "fld (c10, c12, c14):2".
            if (_choiceNumber == 00)
            {
                _text = "fld (";
                int _pp = _columnPosition;
                for (int i = 0; i <= (variableInfo.MaxMention - 1); i++)
                {
                    _text = _text + "c" + _pp;
                    _pp += _largCode;
                    if ((i) < variableInfo.MaxMention - 1)
                        _text += ", ";
                    else
                        _text += "):";
                }
                _text += _largCode;
            }
            else
            {
                // ElementAt throws when _choiceNumber exceeds the number of choices.
                IChoice choice = variable.ChoiceList.Choices.OrderBy(c => c.Position).ElementAt(_choiceNumber - 1);
                _libelle = choice.Value;
                // A multi-mention choice is written as "+label=value". A single-mention choice is
                // written as "n01 label; c=c10'3'", or as "n01 label; c=c(10,11)=12" when the code
                // is wider than one column.
                if (_isMention)
                    _text = "+";
                else
                    _text = "n01 ";

                _text += Qax_EpureLibelle(CleanText(GetChoiceText(choice)));

                if (_isMention)
                {
                    _text = _text + "=" + _libelle;
                }
                else
                {
                    _text += "; ";
                    _text += "c=";
                    if (_isMultiWidth)
                    {
                        _text = _text + "c(" + _columnPosition + "," + (_columnPosition + _largCode - 1) + ")=" + _libelle;
                    }
                    else
                    {
                        _text = _text + "c" + _columnPosition + "'" + _libelle + "'";
                    }
                }
            }
            return _text;
        }

        #endregion Methods
    }

    #endregion Compile Data
}
