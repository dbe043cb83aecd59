/*
 * Writes a fixed-width layout listing for the exported text file. It starts with a header holding
 * questionnaire name, current time, destination and respondent count. One line follows per
 * system-information variable, then one per question alias, each giving sequence number, name,
 * record, column, answer count and width. A field that runs into the next variable's start column
 * is flagged ' ***'. Open-end fields are listed right after their question or, for OnSeparateLine,
 * as extra records after the last question record. A Hashtable with indexer, Add, Get and Clear is
 * also kept on the instance, apart from CreateFile.
 */
using System;
using System.IO;
using System.Text;
using Torrira.Data;
using System.Collections;

namespace Torrira.DTS.Adaptor.TXT
{
    public class SPLExport : DefinitionFileExport
    {
        #region Constants
        /// <summary>
        /// Width shown for open-end records listed on separate lines.
        /// </summary>
        private const int MAX_OPENEND_LENGTH = 9999;
        private const char WHITE_CHAR = ' ';
        #endregion

        private Encoding outputEncoder;

        /// <summary>
        /// Never assigned in this class, so WriteIndent adds no indent.
        /// </summary>
        private int _alinea;
        private bool stripHtml;

        #region HashTable
        /// <summary>
        /// Keys map to either strings or TXTResponse objects. The indexer returns null for a
        /// missing key.
        /// </summary>
        private Hashtable respondentItem = new Hashtable();
        public object this[string _index]
        {
            get
            {
                return this.respondentItem[_index];
            }

        }

        public bool ContainsKey(string _key)
        {
            return respondentItem.ContainsKey(_key);
        }
        /// <summary>
        /// Hashtable.Add throws ArgumentException on a duplicate key, in both overloads.
        /// </summary>
        public void Add(string _key, string _value)
        {
            respondentItem.Add(_key, _value);
        }
        public void Add(string _key, TXTResponse _value)
        {
            respondentItem.Add(_key, _value);
        }
        /// <summary>
        /// Casts to string, so it throws InvalidCastException when the key holds a TXTResponse and
        /// returns null when the key is missing.
        /// </summary>
        public string Get(string key)
        {
            return (string)respondentItem[key];
        }
        public void Clear()
        {
            respondentItem.Clear();
        }
        #endregion

        public SPLExport(Encoding _encoder)
        {
            outputEncoder = _encoder;

        }

        public void CreateFile(Stream _output, string _destinationFile, int _repondantCount, DTSBaseExportTaskConfiguration _config)
        {
            DTSExportVariables vars = _config.ExportVariables;
            int projectId = _config.ProjectId;
            bool includeOpenEnds = _config.GetBoolParameter("IncludeOpenEnds", false);
            this.stripHtml = _config.GetBoolParameter("StripHtml", false);
            // Enum.Parse throws when the parameter text is neither a name nor a value of
            // OpenEndDisposition.
            ExportTask.OpenEndDisposition openEndDisposition = (ExportTask.OpenEndDisposition)Enum.Parse(typeof(ExportTask.OpenEndDisposition), _config.GetParameter("OpenEndDisposition"));
            // Width printed for in-record open-end fields; the second argument is the default.
            int openEndLength = _config.GetIntParameter("OpenEndLenght", 0);

            int maxRecordNumber = 0;
            int noVar;

            string recordNumber;
            string position;
            string variableName;
            string questionName;
            string test;
            DTSExportVariables exportVariables = new DTSExportVariables();

            string oldName = "";

            DBQuestionnaire aQ = QuestionnaireManager.GetQuestionnaireForProject(projectId);

            WriteIndent(_output, QuestionnaireManager.GetQuestionnaireForProject(projectId).Name + "   " + DateTime.Now.ToString());
            WriteIndent(_output, _destinationFile + "     TXT");
            WriteIndent(_output, "NB:   " + _repondantCount.ToString());
            WriteIndent(_output, "");
            WriteIndent(_output, "      NO QUEST     ENR  /  COL   NB * LG");
            WriteIndent(_output, "");

            noVar = 0;
            recordNumber = "";
            string oldRecord;
            for (int noVariable = 0; noVariable < vars.Count; noVariable++)
            {
                DTSExportVariable v = vars[noVariable];
                // System variables are listed first. All others are kept, in order, for the
                // question pass below.
                if (v is DTSExportSystemInformationVariable)
                {
                    if (v is DTSExportVariableProjectName)
                    {
                        // The project-name field is given length 10 on the variable object itself,
                        // before its line and its overlap check use it.
                        v.FieldLength = 10;
                    }
                    variableName = v.ShortName;
                    noVar++;
                    recordNumber = this.AddZeroToNumber(v.PositionRecord, 5);
                    position = AddZeroToNumber(v.PositionColumn, 5);
                    // Overlap is checked against the next entry of the full list, which may be a
                    // question variable.
                    if (CheckForOverlap(vars, noVariable, v.FieldLength))
                    {
                        WriteIndent(_output, string.Format("{0,8}", noVar.ToString()) + " " + variableName + string.Format("{0,9}", recordNumber.ToString()) + " / " + string.Format("{0,6}", position) + string.Format("{0,3}", "1") + " * " + string.Format("{0,4}", AddZeroToNumber(v.FieldLength, 4)) + " ***");
                    }
                    else
                    {
                        WriteIndent(_output, string.Format("{0,8}", noVar.ToString()) + " " + variableName + string.Format("{0,9}", recordNumber.ToString()) + " / " + string.Format("{0,6}", position) + string.Format("{0,3}", "1") + " * " + string.Format("{0,4}", AddZeroToNumber(v.FieldLength, 4)));
                    }
                }
                else
                {
                    exportVariables.AddVariable(v);
                }
            }

            WriteIndent(_output, "");

            // Starts from the last system variable's record, or from "" when there is none, in
            // which case the first question always gets a blank line before it.
            oldRecord = recordNumber;

            StringBuilder open = new StringBuilder();
            for (int noVariable = 0; noVariable < exportVariables.Count; noVariable++)
            {
                recordNumber = AddZeroToNumber(exportVariables[noVariable].PositionRecord, 5);
                position = AddZeroToNumber(exportVariables[noVariable].PositionColumn, 5);

                if (oldRecord != recordNumber)
                {
                    WriteIndent(_output, "");
                }

                // Ends as the record of the last question variable in list order. Separate-line
                // open ends are numbered from the record after it.
                maxRecordNumber = exportVariables[noVariable].PositionRecord;
                oldRecord = recordNumber;

                DBQuestion dbQuestion = aQ.GetQuestionByAlias(exportVariables[noVariable].Name);

                questionName = dbQuestion.Alias;
                if (questionName != "")
                {
                    // Consecutive variables with the same alias give one line; oldName holds the
                    // alias last listed.
                    if (oldName != questionName)
                    {
                        noVar++;
                        // The record field width is 14 minus the alias length, so for aliases up
                        // to nine characters the name and record together span 14 characters.
                        // Example: 'Q12' gives width 11 for '00002'.
                        test = string.Format("{0,8}", noVar) + " " + questionName + string.Format("{0," + Convert.ToString(13 - questionName.Length + 1) + "}", recordNumber) + " / " + string.Format("{0,6}", position) + string.Format("{0,3}", dbQuestion.MaxAnswers) + " * " + string.Format("{0,4}", AddZeroToNumber(dbQuestion.CodeWidth, 4));
                        if (CheckForOverlap(exportVariables, noVariable, dbQuestion.CodeWidth))
                        {
                            WriteIndent(_output, test + " ***");
                        }
                        else
                        {
                            WriteIndent(_output, test);
                        }

                        // In-record open ends get an O_ line at the start column from the base
                        // class, with openEndLength as the width.
                        if (includeOpenEnds && dbQuestion.HasOpenEnds && openEndDisposition == ExportTask.OpenEndDisposition.InTheRecord)
                        {
                            noVar++;
                            int openEndStartPostion = GetOpendStartPosition(exportVariables[noVariable], dbQuestion);
                            test = string.Format("{0,8}", noVar.ToString()) + " O_" + questionName + string.Format("{0," + Convert.ToString(13 - questionName.Length + 1) + "}", recordNumber) + " / " + string.Format("{0,6}", openEndStartPostion) + string.Format("{0,3}", dbQuestion.MaxAnswers) + " * " + string.Format("{0,4}", AddZeroToNumber(openEndLength, 4));
                            WriteIndent(_output, test);
                        }
                        oldName = questionName;
                    }
                }
            }
            WriteIndent(_output, "");

            // Each open-ended question gets one line per matrix row (one when MatrixLength is 0),
            // all at column 00001 with width 9999. Records count from maxRecordNumber + 1 and
            // advance by MaxAnswers per line. Example: last record 3, MaxAnswers 2 and
            // MatrixLength 2 give records 00004 and 00006, and the next question starts at 00008.
            if (includeOpenEnds && openEndDisposition == ExportTask.OpenEndDisposition.OnSeparateLine)
            {
                int currentLabelNumber = maxRecordNumber + 1;
                foreach (DTSExportVariable v in exportVariables)
                {

                    DBQuestion dbQuestion = aQ.GetQuestionByAlias(v.Name);

                    if (dbQuestion != null && dbQuestion.HasOpenEnds)
                    {
                        int matrixLength = dbQuestion.MatrixLength == 0 ? 1 : dbQuestion.MatrixLength;
                        for (int noMatrix = 1; noMatrix <= matrixLength; noMatrix++)
                        {
                            noVar++;
                            open.Append(string.Format("{0,8}", noVar));
                            open.Append(" O_" + dbQuestion.Alias);

                            open.Append(" ");

                            open.Append(string.Format("{0," + Convert.ToString(11 - dbQuestion.Alias.Length + 1) + "}", AddZeroToNumber(currentLabelNumber, 5)));
                            open.Append(" / ");
                            open.Append(string.Format("{0,8}", AddZeroToNumber(1, 5)));
                            open.Append(string.Format("{0,3}", dbQuestion.MaxAnswers));
                            open.Append(" * ");
                            open.Append(string.Format("{0,4}", AddZeroToNumber(MAX_OPENEND_LENGTH, 4)));
                            // Each entry ends in CRLF and WriteIndent adds another, so the block
                            // is followed by a blank line.
                            open.Append("\r\n");
                            currentLabelNumber += dbQuestion.MaxAnswers;
                        }
                    }
                }
            }

            if (open.Length > 0)
            {
                WriteIndent(_output, open.ToString());
            }

        }

        /// <summary>
        /// Writes the text and then CRLF, both encoded with the constructor's Encoding, so each
        /// call is one line.
        /// </summary>
        public void WriteIndent(Stream _output, string _outputString)
        {
            for (int i = 1; i <= _alinea; i++)
            {
                _outputString = " " + _outputString;
            }
            byte[] dataToWrite = this.strTb(_outputString);
            _output.Write(dataToWrite, 0, dataToWrite.Length);
            _outputString = "\r\n";
            dataToWrite = this.strTb(_outputString);
            _output.Write(dataToWrite, 0, dataToWrite.Length);
        }

        public byte[] strTb(string _str)
        {
            return outputEncoder.GetBytes(_str);
        }

        /// <summary>
        /// Left-pads with zeros up to _numberLength and leaves longer numbers unchanged. Example:
        /// (42, 5) gives '00042' and (123456, 5) gives '123456'.
        /// </summary>
        public string AddZeroToNumber(int _number, int _numberLength)
        {
            string strString = _number.ToString();
            while (strString.ToString().Length < _numberLength)
            {
                strString = "0" + strString;
            }
            return strString;
        }

        /// <summary>
        /// Flags an overlap when the field at _index, taken with _varLenght, reaches past the start
        /// column of the next variable in list order; the last variable always gives false.
        /// Example: start 10 with length 3 and the next at 12 gives 13 &gt; 12, so true. Records
        /// are not compared.
        /// </summary>
        public bool CheckForOverlap(DTSExportVariables _variables, int _index, int _varLenght)
        {

            if ((_index + 1) <= _variables.Count - 1)
            {
                DTSExportVariable v1 = _variables[_index];
                DTSExportVariable v2 = _variables[_index + 1];
                if ((v1.PositionColumn + _varLenght) > v2.PositionColumn)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

    }
}
