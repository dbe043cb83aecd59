/*
 * Exports survey responses in SEQ format. Execute first writes a definition text file beside the
 * source XML through SEQExport. It then writes a header line of question numbers, followed by a
 * block of lines per respondent, to the output stream. Respondents arrive through the XML reader's
 * OnRespondentRead event, and ExportRespondent sends each question to a single-mention,
 * multi-mention or matrix writer. Every write goes through strTb, so CreateEncoder must run before
 * anything is written, and the definition file and header must be written before reading starts.
 * The header and the definition file skip the same variable names and use the same increment, so
 * data lines match the Q numbers.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using Torrira.Business.Questionnaire;
using Torrira.Data;
using Torrira.DTS.Adaptor;
using Torrira.Common;

namespace Torrira.DTS.Adaptor.SEQ
{
    public class ExportTask : DTSBaseTask,IDTSExportTask
    {
        public ExportTask()
        {

        }
        /// <summary>
        /// Runs the whole export. Failures inside the try, including a reader that stops with any
        /// status other than Finished, are recorded on observer.Success and observer.Error and are
        /// not rethrown. TerminatedOn and ProgressPercentage = 100 are set after the try block
        /// whether or not it failed. Initialize and the two parameter reads sit outside the try, so
        /// exceptions from them reach the caller.
        /// </summary>
        public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            //Global initialization
            outputStream = _output;
            
            //Initialize the task
            Initialize(_config, _observer);

            // The Encoding parameter must be a name that Encoding.GetEncoding accepts; when it is
            // absent, the web name of the platform default encoding is used. An unknown name makes
            // CreateEncoder throw, and the catch below records that as a failed task.
            outputEncoding = config.GetStringParameter(ENCODING, Encoding.Default.WebName);
            // StripHtml only affects labels in the definition file; response values are never
            // passed through the HTML stripper.
            stripHtml = config.GetBoolParameter(STRIPHTML, false);
            try
            {
                //Create the output encoder
                CreateEncoder();

                //Create the dbQuestionnaire object
                dbQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);

                //Create the definition file
                // the definition file must be created before WriteHeader() method calling
                WriteDefinitionFile(_sourceFileName);

                //Write the header line of the data file
                WriteHeader();

                //Write the responses data
                dtsXmlReader = new DtsRespondentXmlReader.DTSXMLReader(_sourceFileName);
                // Read reports respondents through this event, so the handler must be attached
                // before Read is called; each report writes one respondent block to the output.
                dtsXmlReader.OnRespondentRead += new Torrira.DTS.Adaptor.DtsRespondentXmlReader.RespondentReadDelegate(OnReadRespondent);
                dtsXmlReader.Read();
                // Completion is judged by Status; any other status records the reader's
                // LastException, wrapped, as the task error.
                if (dtsXmlReader.Status == Torrira.DTS.Adaptor.DtsRespondentXmlReader.DTSXMLReader.DTSXMLReaderStatus.Finished)
                    observer.Success = true;
                else
                {
                    observer.Success = false;
                    observer.Error = new DTSTaskException(dtsXmlReader.LastException.Message, dtsXmlReader.LastException);
                }
                dtsXmlReader.Close();
            }
            catch (Exception e)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(e.Message, e);
            }
            finally
            {
                //Free object references
                dbQuestionnaire = null;
                // The task keeps no questionnaire, encoder, stream or reader between Execute
                // calls. The output stream itself is not closed here, so whoever supplied it must
                // close it.
                encoder = null;
                outputStream = null;
                dtsXmlReader = null;
            }
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        /// <summary>
        /// Writes the SEQ definition to its own file next to the source, for example survey.xml
        /// gives survey.txt. Replace swaps every occurrence of the lowercase text ".xml". The
        /// encoder and dbQuestionnaire must already be set when this runs.
        /// </summary>
        private void WriteDefinitionFile(string _sourceFileName)
        {
            SEQExport seqExport = new SEQExport(encoder);

            string DestinationFile = _sourceFileName.Replace(".xml", ".txt");
            // FileMode.Create overwrites any existing file with that name.
            FileStream textWriter = new FileStream(DestinationFile, FileMode.Create);
            seqExport.CreateFile(textWriter,
                                ExportTaskConfiguration.ExportVariables,
                                config.ProjectId,
                                DestinationFile,
                                dbQuestionnaire.PrimaryLanguage,
                                dbQuestionnaire,
                                stripHtml,
                                ExportTaskConfiguration);
            textWriter.Close();
        }

        // Events raised by respondent reader
        private void OnReadRespondent(DtsRespondentXmlReader.DTSXMLRespondent _respondent)
        {
            // The null check only guards the progress read; the respondent is exported either way.
            if (dtsXmlReader != null)
                observer.ProgressPercentage = dtsXmlReader.Progress;
            ExportRespondent(_respondent);
        }

        public override string SupportedFormat
        {
            get { return "SEQ"; }
        }

        /// <summary>
        /// Typed view of the configuration stored by Initialize; Execute always receives an export
        /// configuration, so the cast matches it.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get { return (DTSBaseExportTaskConfiguration)config; }
        }


        /// <summary>
        /// Every line ends with CRLF whatever the encoding. FIELD_DELIM separates header numbers
        /// and multiple mentions within a line.
        /// </summary>
        private const string EOL_CODE = "\r\n";
        private const string FIELD_DELIM = ",";
        private const int CODE_NOT_FOUND = -9999;

        /// <summary>
        /// outputEncoding is the code page name read from configuration. The encoder built from it
        /// is shared with SEQExport, so both files use the same encoding.
        /// </summary>
        private string outputEncoding;
        private DBQuestionnaire dbQuestionnaire;
        private Encoding encoder;
        private Stream outputStream;
        private DtsRespondentXmlReader.DTSXMLReader dtsXmlReader;

        /// <summary>
        /// Writes the first data line: one number per exported column, excluding resRespondent and
        /// CallNotes. The numbering must match the Q numbers that SEQExport gives. For five
        /// columns, sequential numbering gives 1,2,3,4,5; otherwise it gives 1,11,21,31,41.
        /// </summary>
        private void WriteHeader()
        {
            int increment = ExportTaskConfiguration.UseSEQSequentialNumbering ? 1 : 10;
            byte[] eolCode = strTb(EOL_CODE);
            bool firstVariableInLine = true;
            DTSExportVariables variables = ExportTaskConfiguration.ExportVariables;
            int currentQuestionNumber = 1;
            for (int varIndex = 0; varIndex < variables.Count; varIndex++)
            {
                // Names are compared exactly, including case; these two columns get no number
                // here.
                if (variables[varIndex].Name == "resRespondent") //skip the respondent column
                    continue;
                if (variables[varIndex].Name == "CallNotes")
                    continue;
                string varSeparator;
                if (firstVariableInLine)
                    varSeparator = currentQuestionNumber.ToString();
                 else
                    varSeparator = FIELD_DELIM + currentQuestionNumber.ToString();
                firstVariableInLine = false;
                outputStream.Write(strTb(varSeparator), 0, varSeparator.Length);
                currentQuestionNumber += increment;
            }
            // The line break is written once, after the loop, so the header stays a single line
            // even when every variable is skipped.
            outputStream.Write(eolCode, 0, eolCode.Length);
        }
		
        /// <summary>
        /// Every data value goes through here, so each one lands on its own CRLF-terminated line in
        /// the output encoding.
        /// </summary>
        private void WriteLine(string _line)
        {
            byte[] strOutput = strTb(_line + EOL_CODE);
            outputStream.Write(strOutput, 0, strOutput.Length);
        }

        /// <summary>
        /// Single-character separators appended between matrix cells, chosen by the question's
        /// LevelCount. skipQuestion is written wherever a value is absent or blank.
        /// </summary>
        private readonly string loopLevel = new String('Á', 1);
        private readonly string loopLevel2 = new String('Â', 1);
        private readonly string loopLevel3 = new String('Ã', 1);
        private readonly string loopLevel4 = new String('Ä', 1);
        private readonly string skipQuestion = new String('Þ', 1);
        /// <summary>
        /// Writes one respondent block: a "+ident" line, then one line per exported variable in
        /// variable order, leaving out CallNotes and the respondent identifier. This keeps each
        /// header number paired with one line. A respondent with no attributes and no responses
        /// produces no output at all.
        /// </summary>
        public void ExportRespondent(DtsRespondentXmlReader.DTSXMLRespondent _respondent)
        {
            if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0) return;
            DTSExportVariables variables = ExportTaskConfiguration.ExportVariables;
            // Every respondent that gets this far is expected to carry a resRespondent attribute.
            string identNumber = _respondent.Attributes["resRespondent"].Value;

            //Write the Ident in the first field
            string firstCell = "+" + identNumber;
            WriteLine(firstCell);

            for (int index = 0; index < variables.Count; index++)
            {
                DTSExportVariable exportVar = variables[index];
                if (variables[index].Name == "CallNotes") continue;
                if (exportVar is DTSExportSystemInformationVariable)
                {
                    // resRespondent is already written as the ident line, so it is not repeated.
                    // Other system values pass through FormatField, which writes the skip
                    // character when a value is blank.
                    if (exportVar.Name != "resRespondent")
                    {
                        WriteLine(FormatField(_respondent.Attributes[exportVar.Name].Value));
                    }
                }
                else
                {
                    //Write a Question
                    DBQuestion dbQuestion = dbQuestionnaire.GetQuestionByAlias(exportVar.Name);
                    // An export variable whose name matches no question alias throws out of the
                    // respondent handler, and no further lines are written for that respondent.
                    if(dbQuestion == null)
                        throw(new Exception("Question '" + exportVar.Name + "' was not found in the questionnaire."));

                    DtsRespondentXmlReader.DTSXMLQuestionResponse response;
                    if (_respondent.QuestionResponses.ContainsKey(exportVar.Name))
                        response = _respondent.QuestionResponses[exportVar.Name];
                    else
                        response = null;
                    // A question missing from the respondent's responses still gets a line holding
                    // only the skip character, so line positions stay aligned with the header.
                    if (response != null)
                        WriteResponse(dbQuestion, response);
                    else
                        WriteLine(skipQuestion);
                }
            }
        }

        /// <summary>
        /// The matrix check comes first, so a matrix question that allows several answers goes to
        /// the matrix writer, not the multi-mention one.
        /// </summary>
        private void WriteResponse(DBQuestion _dbQuestion,DtsRespondentXmlReader.DTSXMLQuestionResponse _response)
        {
            if (_dbQuestion.MatrixLength > 0)
            {
                WriteMatrixResponses(_dbQuestion,_response);
            } 
            else if (_dbQuestion.MaxAnswers > 1) 
            {
                WriteMultiMentionResponses(_dbQuestion,_response);
            }
            else 
            {
                WriteSingleMentionResponse(_dbQuestion,_response);
            }
        }


        /// <summary>
        /// Writes mention 1 of matrix cell 1. For example, code 3 with the open end red car on a
        /// question with several choices gives 3"red car". With one choice or fewer, only the
        /// open-end text is written. With no content, only the skip character is written.
        /// </summary>
        private void WriteSingleMentionResponse(DBQuestion _dbQuestion,DtsRespondentXmlReader.DTSXMLQuestionResponse _response)
        {
            string response = null;
            string openEnd = null;
            if (IsResponseExist(1, 1, _response)) 
            {
                response = FormatField(_response.Matrixs[1].Mentions[1].RpsContent, _dbQuestion);
                // openEnd stays null when there is no content, which also skips the open-end
                // branch below.
                openEnd = FormatOpenEnd(_response.Matrixs[1].Mentions[1].RpsOpenEnd).Trim();
            }
            if (string.IsNullOrEmpty(response)) 
            {
                response = skipQuestion;
            }
            if (_dbQuestion.HasOpenEnds && !string.IsNullOrEmpty(openEnd)) 
            {
                if (_dbQuestion.ChoiceCount <= 1) 
                {
                    response = openEnd;
                } 
                else 
                {
                    response = response + "\"" + openEnd + "\"";
                }
            }
            WriteLine(response);
        }
        
        /// <summary>
        /// Writes every cell of a matrix question on one line. Within a cell, mentions are joined
        /// by commas, each optionally followed by its quoted open end. A cell with no mentions gets
        /// the skip character, and cells are separated by the level character. Example with
        /// MaxAnswers 3 and codes 2 and 5 at mentions 1 and 3: mention 1 gives "2,", mention 2 adds
        /// nothing, and mention 3 gives "2,5" with no comma because it is the last slot.
        /// </summary>
        private void WriteMatrixResponses(DBQuestion _dbQuestion,DtsRespondentXmlReader.DTSXMLQuestionResponse _response)
        {
            StringBuilder buffer = new StringBuilder();
            // Cells are visited in the order MatrixList yields for this question. Each
            // MatrixIndex.Value is the key into the response's Matrixs.
            foreach (MatrixIndex matrixIndex in new MatrixList(_dbQuestion))
            {
                string value = "";
                int missings = 0;
                for (int mentionIndex = 0; mentionIndex < _dbQuestion.MaxAnswers; mentionIndex++) 
                {
                    int mention = mentionIndex + 1;
                    bool exist = IsResponseExist(matrixIndex.Value, mention, _response);
                    if (exist)
                        value += FormatField(_response.Matrixs[matrixIndex.Value].Mentions[mention].RpsContent, _dbQuestion);
                    else
                        missings++;
                    if (_dbQuestion.HasOpenEnds) 
                    {
                        string openEnd = null;
                        if (IsResponseExist(matrixIndex.Value, mention, _response)) openEnd = FormatOpenEnd(_response.Matrixs[matrixIndex.Value].Mentions[mention].RpsOpenEnd);
                        if (!String.IsNullOrEmpty(openEnd)) value = value + "\"" + openEnd + "\"";
                    }
                    // A comma follows only existing mentions that are not in the last slot, so
                    // gaps leave no empty fields. A trailing comma left when later slots are empty
                    // is cut below: mentions 1 and 2 present out of 3 give "2,5," and then "2,5".
                    if (mentionIndex < _dbQuestion.MaxAnswers - 1 & exist) value = value + FIELD_DELIM;
                }
                // When every slot is missing, value is empty, so the cell holds only the skip
                // character.
                if (missings == _dbQuestion.MaxAnswers) buffer.Append(skipQuestion);
                if (value.EndsWith(FIELD_DELIM)) value = value.Substring(0, (value.Length - 1));
                buffer.Append(value);
                // A level separator is appended after a cell only while its Position is below
                // FullLength. A LevelCount outside 1 to 4 adds no separator.
                if (matrixIndex.Position < matrixIndex.FullLength) 
                {
                    switch (_dbQuestion.LevelCount) 
                    {
                        case 4: 
                            buffer.Append(loopLevel4);
                            break;
                        case 3: 
                            buffer.Append(loopLevel3);
                            break;
                        case 2: 
                            buffer.Append(loopLevel2);
                            break;
                        case 1: 
                            buffer.Append(loopLevel);
                            break;
                    }
                }
            }
            WriteLine(buffer.ToString());
        }

        /// <summary>
        /// A null open end becomes empty, which every caller treats as having no open end.
        /// </summary>
        private static string FormatOpenEnd(string _value) 
        {
            if (_value == null) 
            {
                return String.Empty;
            }
            return RemoveLinebreak(_value);
        }

        private static string RemoveLinebreak(string _value) 
        {
            // CRLF is replaced first, so a Windows line break becomes one space instead of two.
            // Double quotes become single quotes because double quotes enclose open ends in the
            // data lines.
            return _value.Replace(EOL_CODE, " ").Replace("\r", " ").Replace("\n", " ").Replace("\"", "'");
        }


        /// <summary>
        /// Uses the same mention loop as one matrix cell but reads only cell 1. Example with
        /// MaxAnswers 4 and codes 1 and 4 at mentions 1 and 2: the buffer becomes "1,4,", is
        /// trimmed, and loses the trailing comma to give "1,4". When no mention exists, the line
        /// holds only the skip character.
        /// </summary>
        private void WriteMultiMentionResponses(DBQuestion _dbQuestion,DtsRespondentXmlReader.DTSXMLQuestionResponse _response)
        {
            int missings = 0;
            StringBuilder buffer = new StringBuilder();
            for (int mentionIndex = 0; mentionIndex < _dbQuestion.MaxAnswers; mentionIndex++) 
            {
                int mention = mentionIndex + 1;
                bool exist = IsResponseExist(1, mention, _response);
                if (exist)
                    buffer.Append(FormatField(_response.Matrixs[1].Mentions[mention].RpsContent, _dbQuestion));
                else
                    missings++;
                if (_dbQuestion.HasOpenEnds) 
                {
                    string openEnd = null;
                    if (IsResponseExist(1, mention, _response)) 
                    {
                        openEnd = FormatOpenEnd(_response.Matrixs[1].Mentions[mention].RpsOpenEnd);
                    }
                    if (!string.IsNullOrEmpty(openEnd)) 
                    {
                        buffer.Append("\"" + openEnd + "\"");
                    }
                }
                if (mentionIndex < _dbQuestion.MaxAnswers - 1 & exist) 
                {
                    buffer.Append(FIELD_DELIM);
                }
            }
            if (missings == _dbQuestion.MaxAnswers) 
            {
                buffer.Append(skipQuestion);
            }
            string respMultiMention = buffer.ToString().Trim();
            if (respMultiMention.EndsWith(FIELD_DELIM)) 
            {
                respMultiMention = respMultiMention.Substring(0, respMultiMention.Length - 1);
            }
            WriteLine(respMultiMention);
        }


        #region Tools

        #region String Encoding And Formatting

        /// <summary>
        /// Must run before any write, because strTb and SEQExport both depend on encoder.
        /// </summary>
        private void CreateEncoder()
        {
            encoder = Encoding.GetEncoding(outputEncoding);
        }

        //This function transforms a raw data value into an exportation value.
        // Line breaks are replaced by spaces and double quotes by single quotes.
        // Empty values are replaced by the skip character.
        private string FormatField(string _value)
        {
            // Trim runs first, so whitespace-only values also become the skip character; a null
            // value throws a NullReferenceException here.
            _value = _value.Trim();
            if (!string.IsNullOrEmpty(_value)) {
                return RemoveLinebreak(_value);
            }
            else {
                return (skipQuestion);
            }
        }

        /// <summary>
        /// Unlike the one-argument form, this overload does not trim, so only null or empty becomes
        /// the skip character. Callers pass content that IsResponseExist has already found
        /// non-blank.
        /// </summary>
        private string FormatField(string _value, DBQuestion _dbQuestion)
        {
            if (!string.IsNullOrEmpty(_value)) {
                return RemoveLinebreak(_value);
            }
            else {
                return (skipQuestion);
            }
        }

        //Convert a string into a encoded byte array with the selected codepage
        private byte[] strTb(string _str)
        {
            // Encodes with the configured code page; characters that code page cannot represent
            // are handled by that encoding's fallback.
            return encoder.GetBytes(_str);
        }

        private int GetCodeIndex(DBQuestion _dbquestion, string _codeValue)
        {
            for (int codeIndex = 0; codeIndex < _dbquestion.ChoiceCount; codeIndex++)
            {
                if (_dbquestion.GetChoiceCode(codeIndex) == _codeValue)
                    return (codeIndex + 1);
            }
            return (CODE_NOT_FOUND);
        }



        /// <summary>
        /// A response counts as existing only when the matrix key, the mention key, a non-null
        /// mention and non-blank RpsContent are all present. As a result, an open end attached to a
        /// mention with blank content is never written.
        /// </summary>
        private bool IsResponseExist(long _matrixIndex, int _mentionIndex, DtsRespondentXmlReader.DTSXMLQuestionResponse _response)
        {
            if (_response == null)
                return false;
            if (!_response.Matrixs.ContainsKey(_matrixIndex))
                return false;
            if (!_response.Matrixs.ContainsKey(_matrixIndex))
                return false;
            if (!_response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
                return false;
            if (_response.Matrixs[_matrixIndex].Mentions[_mentionIndex] == null)
                return false;
            if (_response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsContent.Trim().Length == 0)
                return false;
            return true;
        }


        #endregion

        #endregion
        
        /// <summary>
        /// Set from the StripHtml parameter and passed to SEQExport for label text only.
        /// </summary>
        private bool stripHtml;
        private const string STRIPHTML = "StripHtml";
        private const string ENCODING = "Encoding";
    }
}
