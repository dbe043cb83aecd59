/*
 * Writes one survey question's open-end answers as a sectioned CSV. Execute reads the delimiter,
 * encoding, quoting and header options from the configuration, builds the encoder, optionally
 * writes a UTF-8 byte order mark and the header, then runs openEndSqlQuery against the project
 * database. Consecutive rows with the same ResRespondent are gathered into one DTSXMLRespondent.
 * ExportRespondent writes each group when the next respondent's row arrives, and the last group
 * after the loop. WriteHeader and ExportRespondent depend on the encoder, delimiters,
 * labelLanguage and outputStream that Execute sets first, and every field passes through
 * FormatDataForCsv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework;
using Torrira.Common.DataAccessLayer;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;

namespace Torrira.Business.DataProcessing.Adaptor.OpenEnd
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Section markers are written on lines of their own; the OpenEnd Reader skips input until
        /// it finds the data marker.
        /// </summary>
        private const string QuestionSection = "[QUESTION_SECTION]";

        private const string ChoicesSection = "[CHOICES_SECTION]";

        private const string DataSection = "[DATA_SECTION]";

        /// <summary>
        /// The delimiter strings are encoded once per WriteHeader or ExportRespondent call and
        /// written between fields and after rows.
        /// </summary>
        private string endOfLineDelimitor;

        private string fieldDelimitor;

        private string outputEncoding;

        /// <summary>
        /// When true, every field is quoted; when false, only fields that contain a comma, quote,
        /// CR, LF or a delimiter character are quoted.
        /// </summary>
        private bool alwaysEncloseFields;

        private bool includeHeader;

        private string labelLanguage;

        /// <summary>
        /// Alias of the single exported question; it selects the VariableInfo for the header and
        /// the rows, and it is the alias under which query rows are stored.
        /// </summary>
        private string exportedQuestion;

        /// <summary>
        /// The SQL must return the ResRespondent, RpsMatrix, rpsmention, rpscontent and rpsopened
        /// columns, with all rows for one respondent next to each other.
        /// </summary>
        private string openEndSqlQuery;

        /// <summary>
        /// Built by CreateEncoder from outputEncoding; it is null until Execute calls that method,
        /// so the writing methods cannot run before then.
        /// </summary>
        private System.Text.Encoding encoder;

        /// <summary>
        /// The string overload of GetCodeValue compares this with its respondent id to decide
        /// whether to rebuild the responses query.
        /// </summary>
        private string previousRespondent = "";

        private Stream outputStream;

        /// <summary>
        /// Deferred Responses query, reused by that overload while the respondent id matches
        /// previousRespondent.
        /// </summary>
        private IEnumerable<Response> responses;

        public ExportTask()
        {
        }

        #region ISupportExport Implementation

        public void Execute(int _clientId, int _projectId, string _sourceFileName, System.IO.Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            this.outputStream = _output;
            Initialize(_clientId, _projectId, _config, _observer);

            // Each parameter falls back to the given default when it is not configured; for
            // example, no FieldDelimitor gives comma-separated fields.
            fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");
            outputEncoding = config.GetStringParameter("Encoding", System.Text.Encoding.Default.WebName);
            endOfLineDelimitor = config.GetStringParameter("EOLDelimitor", "\r\n");
            // An empty configured EOL would run every row together, so it is replaced with CRLF.
            if (endOfLineDelimitor == null || endOfLineDelimitor.Length == 0)
            {
                endOfLineDelimitor = "\r\n";
            }
            alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", true);
            includeHeader = config.GetBoolParameter("IncludeHeader", true);
            labelLanguage = config.GetStringParameter("LabelLanguage", "");
            exportedQuestion = config.GetStringParameter("ExportedQuestion", "");
            openEndSqlQuery = config.GetStringParameter("OpenEndSqlQuery", "");

            Torrira.Common.DataAccessLayer.VxDataReader reader = null;

            try
            {
                // Encoding.GetEncoding throws for an unknown encoding name, and the catch below
                // then marks the task failed.
                CreateEncoder();

                // The mark is written, before any header bytes, only when the configured name
                // equals the UTF-8 web name.
                if (outputEncoding == System.Text.Encoding.UTF8.WebName)
                {
                    WriteBOM_UTF8(outputStream);
                }

                // A blank or whitespace LabelLanguage falls back to the base task's
                // questionnaireLanguage for question and choice labels.
                if ((labelLanguage.Trim().Length == 0))
                {
                    this.labelLanguage = this.questionnaireLanguage;
                }

                if (includeHeader)
                {
                    WriteHeader();
                }

                VxDbClient database = new VxDbClient(VxDbType.Sql, DataContext.Config.GetProjectDatabaseConnectionString(ClientId, ProjectId));

                // Progress is set to 20 before the query; the finally block is the next place that
                // changes it, to 100.
                this.observer.ProgressPercentage = 20;

                reader = database.ExecuteReader(this.openEndSqlQuery);

                // Abort is checked once, after the query has run and before any row is read; the
                // finally block still runs.
                if (this.observer.Aborted == true)
                {
                    reader.Close();
                    return;
                }

                DTSXMLRespondent respondent = null;

                // Rows are grouped by comparing each ResRespondent with the current group's id.
                // Example: rows for A, A, B start a group for A that holds both A rows; the B row
                // then writes A and starts a group for B, and B is written after the loop.
                while (reader.Read())
                {
                    string resRespondent = reader.GetString(reader.GetOrdinal("ResRespondent"));
                    int rpsMatrix = reader.GetInt32(reader.GetOrdinal("RpsMatrix"));
                    int rpsMention = reader.GetInt32(reader.GetOrdinal("rpsmention"));
                    string rpsContent = reader.GetString(reader.GetOrdinal("rpscontent"));
                    string rpsOpened = reader.GetString(reader.GetOrdinal("rpsopened"));


                    // The first row starts the first group. The respondent id is stored as a
                    // RES_RESPONDENT response at matrix 0, mention 0, so GetCodeValue can read it
                    // back for the comparison below.
                    if (respondent == null)
                    {
                        respondent = new DTSXMLRespondent();
                        respondent.AddResponse("RES_RESPONDENT", 0, 0, resRespondent, "");
                    }

                    if (GetCodeValue(respondent, "RES_RESPONDENT", 0, 0) == resRespondent)
                    {
                        respondent.AddResponse(this.exportedQuestion, rpsMatrix, rpsMention, rpsContent, rpsOpened);
                    }
                    else
                    {
                        // Each group closed inside the loop is also added to Respondents, when
                        // that collection is set, before it is written.
                        if (Respondents != null)
                            Respondents.Add(respondent);

                        ExportRespondent(respondent);
                        respondent = new DTSXMLRespondent();
                        respondent.AddResponse("RES_RESPONDENT", 0, 0, resRespondent, "");
                        respondent.AddResponse(this.exportedQuestion, rpsMatrix, rpsMention, rpsContent, rpsOpened);
                    }
                }

                // A change of respondent never closes the last group, so it is written here;
                // respondent stays null when the query returns no rows, and then only the header
                // is written.
                if (respondent != null)
                {
                    ExportRespondent(respondent);
                }

                observer.Success = true;
            }
            catch (System.Exception ex)
            {
                observer.Success = false;
				// The error message carries the stack trace after the exception text, separated by
				// a line break.
				observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
                throw;
            }
            finally
            {
                // The reader is closed on success, failure and abort alike, before Finalize runs
                // and the observer gets its end time and 100% progress.
                if (reader != null)
                {
                    reader.Close();
                }
                this.Finalize();

                this.observer.TerminatedOn = System.DateTime.Now;
                this.observer.ProgressPercentage = 100;
            }
        }
        #endregion

        /// <summary>
        /// Separate entry point that only extracts respondent attachments from the given zip path;
        /// Execute does not call it.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        /// <summary>
        /// Writes the question, choices and data sections for exportedQuestion, or nothing if its
        /// VariableInfo has no Variable. With MaxMention 2 the output is: the question marker,
        /// Name, Long Label and Short Label lines, a blank line, the choices marker, a Code/Label
        /// line, one line per choice, two line breaks, the data marker, and a data header ending in
        /// Mention 1 and Mention 2.
        /// </summary>
        private void WriteHeader()
        {
            System.Text.Encoding encoder = this.encoder;
            byte[] fieldDelimited = encoder.GetBytes(this.fieldDelimitor);
            byte[] endOfLine = encoder.GetBytes(this.endOfLineDelimitor);

            VariableInfo vari = this.variablesCache.GetVariableInfo(this.exportedQuestion);

            IVariable Variable = vari.Variable;

            if (Variable != null)
            {

                #region Export the question section

                byte[] outputData = encoder.GetBytes(FormatDataForCsv(QuestionSection));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Name"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv(Variable.Name));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Long Label"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv(GetQuestionText(Variable.Question, labelLanguage)));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Short Label"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv(GetQuestionShortText(Variable.Question, labelLanguage)));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);
                // The second line break leaves a blank line between the question section and the
                // choices section.
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                #endregion

                #region Export the choices section

                outputData = encoder.GetBytes(FormatDataForCsv(ChoicesSection));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Code"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Label"));
                outputStream.Write(outputData, 0, outputData.Length);
                // The choices header ends with a delimiter before its line break, unlike the
                // choice lines below.
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                // Without a choice list, only this section's header line is written.
                if (Variable.ChoiceList != null)
                {
                    foreach (var choice in Variable.ChoiceList.Choices)
                    {
                        outputData = encoder.GetBytes(FormatDataForCsv(choice.Value));
                        outputStream.Write(outputData, 0, outputData.Length);
                        outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                        outputData = encoder.GetBytes(FormatDataForCsv(GetChoiceText(choice, this.labelLanguage)));
                        outputStream.Write(outputData, 0, outputData.Length);
                        outputStream.Write(endOfLine, 0, endOfLine.Length);
                    }
                }

                outputStream.Write(endOfLine, 0, endOfLine.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                #endregion

                #region Export data section

                outputData = encoder.GetBytes(FormatDataForCsv(DataSection));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(endOfLine, 0, endOfLine.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Question"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Resp_Id"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Open-end text"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Roster row"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Mention index"));
                outputStream.Write(outputData, 0, outputData.Length);
                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                outputData = encoder.GetBytes(FormatDataForCsv("Open-end code"));
                outputStream.Write(outputData, 0, outputData.Length);

                // Each mention name is written after a delimiter, so the header has six fixed
                // columns plus MaxMention columns and no trailing delimiter; ExportRespondent
                // writes its rows in the same column order.
                for (int i = 1; i <= vari.MaxMention ; i++)
                {
                    outputData = encoder.GetBytes(FormatDataForCsv("Mention " + i.ToString()));
                    outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);
                    outputStream.Write(outputData, 0, outputData.Length);
                }

                outputStream.Write(endOfLine, 0, endOfLine.Length);

                #endregion
            }
        }

        /// <summary>
        /// Writes one CSV line for each matrix and mention of exportedQuestion that the respondent
        /// has, in matrix order and then mention order. Example: a looping block with MaxLoopSize 3
        /// and MaxMention 2, with responses only at matrix 2, mentions 1 and 2, gives two lines,
        /// both with roster row 2 and with mention indexes 1 and 2.
        /// </summary>
        private void ExportRespondent(DTSXMLRespondent _respondent)
        {
            System.Text.Encoding encoder = this.encoder;
            byte[] fieldDelimited = encoder.GetBytes(this.fieldDelimitor);
            byte[] endOfLine = encoder.GetBytes(this.endOfLineDelimitor);

            VariableInfo vari = this.variablesCache.GetVariableInfo(this.exportedQuestion);

            IVariable Variable = vari.Variable;

            if (Variable != null)
            {
                int currentMatrix;
                //loop for matrix or looping questions
                int numberOfMatrixInRegards = ((IBlockItem)Variable.Question).Block.EnableLooping ? ((IBlockItem)Variable.Question).Block.MaxLoopSize : 1;

                // Matrix indexes run from 1 to the block's MaxLoopSize when looping is enabled,
                // and are only 1 otherwise; Variable.Question must be an IBlockItem, or the cast
                // above throws.
                for (currentMatrix = 1; currentMatrix <= numberOfMatrixInRegards; currentMatrix++)
                {
                    if (_respondent.QuestionResponses.ContainsKey(this.exportedQuestion))
                    {
                        if (_respondent.QuestionResponses[this.exportedQuestion].Matrixs.ContainsKey(currentMatrix))
                        {
                            byte[] outputData = null;
                          
                            #region Export the data section

                            // The respondent id is read back from the RES_RESPONDENT entry that
                            // Execute stored at matrix 0, mention 0.
                            string resRespondent = GetCodeValue(_respondent, "RES_RESPONDENT", 0, 0);

                            //loop for mentions
                            for (int currentMention = 1; currentMention <= vari.MaxMention; currentMention++)
                            {
                                if (_respondent.QuestionResponses.ContainsKey(this.exportedQuestion))
                                {
                                    if (_respondent.QuestionResponses[this.exportedQuestion].Matrixs.ContainsKey(currentMatrix))
                                    {
                                        if (_respondent.QuestionResponses[this.exportedQuestion].Matrixs[currentMatrix].Mentions.ContainsKey(currentMention))
                                        {
                                            string code = "";
                                            string content = "";
                                            DTSXMLQuestionResponse response = _respondent.QuestionResponses[this.exportedQuestion];

                                            // code is the mention's RpsContent, blanked when it is
                                            // whitespace only; content is its RpsOpenEnd with line
                                            // breaks turned into spaces, so the row stays on one
                                            // line.
                                            code = GetCodeValue(Variable, response, currentMatrix, currentMention);
                                            content = GetOpenEndValue(response, currentMatrix, currentMention);

                                            #region write the general information
                                            // Six fixed fields in header order: question,
                                            // respondent id, open-end text, roster row, mention
                                            // index and code. The code field has no delimiter
                                            // after it because each mention field below writes its
                                            // own.
                                            outputData = encoder.GetBytes(FormatDataForCsv(this.exportedQuestion));
                                            outputStream.Write(outputData, 0, outputData.Length);
                                            outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                            outputData = encoder.GetBytes(FormatDataForCsv(resRespondent));
                                            outputStream.Write(outputData, 0, outputData.Length);
                                            outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                            outputData = encoder.GetBytes(FormatDataForCsv(content));
                                            outputStream.Write(outputData, 0, outputData.Length);
                                            outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                            outputData = encoder.GetBytes(FormatDataForCsv(currentMatrix.ToString()));
                                            outputStream.Write(outputData, 0, outputData.Length);
                                            outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                            outputData = encoder.GetBytes(FormatDataForCsv(currentMention.ToString()));
                                            outputStream.Write(outputData, 0, outputData.Length);
                                            outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                            outputData = encoder.GetBytes(FormatDataForCsv(code));
                                            outputStream.Write(outputData, 0, outputData.Length);

                                            #endregion
                                            
                                            // The MaxMention trailing fields come from the survey
                                            // Responses data through the string overload of
                                            // GetCodeValue, for the current matrix and mentions 1
                                            // to MaxMention, so every line for the same matrix
                                            // carries the same set.
                                            for (int i = 1; i <= vari.MaxMention ; i ++)
                                            {
                                                string mentionCode = GetCodeValue(resRespondent, Variable, currentMatrix, i);
                                                outputStream.Write(fieldDelimited, 0, fieldDelimited.Length);

                                                outputData = encoder.GetBytes(FormatDataForCsv(mentionCode));
                                                outputStream.Write(outputData, 0, outputData.Length);
                                            }

                                            outputStream.Write(endOfLine, 0, endOfLine.Length);
                                            // Each line is flushed as soon as it is complete.
                                            outputStream.Flush();
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns the RpsContent stored at the given alias, matrix and mention, or an empty string
        /// when any level is missing; Execute and ExportRespondent use it to read the
        /// RES_RESPONDENT id.
        /// </summary>
        private string GetCodeValue(DTSXMLRespondent _respondent, string _questionAlias, int _matrixIdx, int _mentionIndex)
        {
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias))
            {
                if (_respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIdx))
                {
                    if (_respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIdx].Mentions.ContainsKey(_mentionIndex))
                    {
                        string rpsContent = _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIdx].Mentions[_mentionIndex].RpsContent;
                        return rpsContent;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds the Responses query, filtered by variable name and matrix, whenever
        /// _resRespondent differs from previousRespondent, and otherwise reuses the stored one. It
        /// returns the Content of the first response with the requested mention, or an empty string
        /// when there are no responses, none match, or Content is null.
        /// </summary>
        private string GetCodeValue(string _resRespondent, IVariable variable, int _matrixIndex, int _mentionIndex)
        {
            if (previousRespondent != _resRespondent)
            {
                responses = DataContext.Config.GetSurveyDataEntities(ClientId, ProjectId).Responses.Where(r => r.VariableName == variable.Name && r.Matrix == _matrixIndex);
            }

            // responses is a deferred query, so Count() here and FirstOrDefault below each
            // enumerate it.
            if (responses == null || responses.Count() == 0)
            {
                return string.Empty;
            }

            Response response = responses.FirstOrDefault(r => r.Mention == _mentionIndex);

            if (response == null)
            {
                return string.Empty;
            }

            return response.Content == null ? string.Empty : response.Content;
        }

        /// <summary>
        /// Returns the mention's RpsContent unchanged, or an empty string when the matrix or
        /// mention is absent or the content is whitespace only.
        /// </summary>
        private string GetCodeValue(IVariable variable, DTSXMLQuestionResponse _response, int _matrixIndex, int _mentionIndex)
        {
            if (_response.Matrixs.ContainsKey(_matrixIndex))
            {
                if (_response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
                {
                    var resp = _response.Matrixs[_matrixIndex].Mentions[_mentionIndex];
                    string rpsContent = resp.RpsContent;

                    if (rpsContent.Trim().Length == 0)
                    {
                    return "";
                    }
                        return rpsContent;

                }
            }
            return "";

        }

        /// <summary>
        /// Returns the mention's RpsOpenEnd with line breaks replaced by spaces, or an empty string
        /// when it is absent or null. The configured EOL is replaced first, then any lone CR and
        /// LF; for example, a\r\nb gives a b with the default EOL, but gives a and b separated by
        /// two spaces when the EOL is \n.
        /// </summary>
        private string GetOpenEndValue(DTSXMLQuestionResponse _response, int _matrixIndex, int _mentionIndex)
        {
            if (_response.Matrixs.ContainsKey(_matrixIndex))
            {
                if (_response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
                {
                    var resp = _response.Matrixs[_matrixIndex].Mentions[_mentionIndex];
                    string rpsOpenEnd = (resp.RpsOpenEnd == null ? string.Empty : resp.RpsOpenEnd).Replace(endOfLineDelimitor, " ").Replace("\r", " ").Replace("\n", " ");
                    return rpsOpenEnd;
                }

            }
            return "";
        }

        private void CreateEncoder()
        {
                this.encoder = System.Text.Encoding.GetEncoding(this.outputEncoding);
        }

        /// <summary>
        /// Uses the same format name as the OpenEnd ImportTask, whose Reader looks for the data
        /// section this task writes.
        /// </summary>
        public override string SupportedFormat
        {
            get
            {
                return "OPEN.CSV"; 
            }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                // Direct cast, which throws InvalidCastException if config is not a
                // DTSBaseExportTaskConfiguration.
                return (DTSBaseExportTaskConfiguration)this.config;
            }
        }

        /// <summary>
        /// A value that contains a comma, double quote, CR, LF or any delimiter character is
        /// enclosed with its inner quotes doubled, even when alwaysEncloseFields is false;
        /// otherwise it is enclosed only when that flag is set. Example with delimiter ; and the
        /// flag off: say "hi" becomes "say ""hi""", abc stays abc, and null becomes an empty field.
        /// </summary>
        private string FormatDataForCsv(string _fieldValue)
        {
            if (_fieldValue == null)
            {
                if (alwaysEncloseFields)
                {
                    return "\"\"";
                }
                
                return "";
            }
            else
            {
                string criteria = ",\"" + "\n\r" + fieldDelimitor;
                
                if (_fieldValue.IndexOfAny(criteria.ToCharArray()) != -1)
                {
                    return "\"" + _fieldValue.Replace("\"", "\"\"") + "\"";
                }
               
                if (alwaysEncloseFields)
                {
                    return "\"" + _fieldValue + "\"";
                }
                
                return _fieldValue;
            }
        }
    }
}
