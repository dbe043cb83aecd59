/*
 * Exports one open-ended question of a project to a sectioned CSV stream. Execute reads the
 * configuration and writes an optional header describing the question, its choices and the data
 * columns. It then runs a configured SQL query and groups the result rows into per-respondent
 * DTSXMLRespondent objects, and ExportRespondent writes one CSV row for each answered mention. All
 * writing goes through strTb and FormatDataForCsv, which depend on the encoder and delimiter
 * fields set at the start of Execute. A second project database client, created on first use,
 * looks up each respondent's stored responses to fill the trailing mention columns. Errors are
 * reported to the observer instead of being thrown.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Collections;

using Torrira.Business.Questionnaire;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.Common.DataAccessLayer;
using Torrira.DTS.Configuration;
using Torrira.Data;


namespace Torrira.DTS.Adaptor.OpenEnd
{
	/// <summary>
	/// Summary description for ExportTask.
	/// </summary>
	public class ExportTask : DTSBaseTask, IDTSExportTask
	{
		#region Constants

		/// <summary>
		/// Section markers written in the header. Reader in this namespace scans for the same data
		/// marker before reading rows, so the texts must match.
		/// </summary>
		private const string QuestionSection = "[QUESTION_SECTION]";
		private const string ChoicesSection = "[CHOICES_SECTION]";
		private const string DataSection = "[DATA_SECTION]";

		#endregion
		
		#region Fields
		
		/// <summary>
		/// Settings read from the task configuration at the start of Execute; every write in this
		/// class depends on them.
		/// </summary>
		private string endOfLineDelimitor;
		private string fieldDelimitor;
		private string outputEncoding;
		private bool alwaysEncloseFields;
		private bool includeHeader;
        private bool includeOpenEnds;
		private bool useCodeLabels;
		private string labelLanguage;
		/// <summary>
		/// Alias of the single exported question. It labels every data row and is the key under
		/// which open-end rows are stored on each respondent.
		/// </summary>
		private string exportedQuestion;
		/// <summary>
		/// Query run against the project database. Each row must supply ResRespondent, RpsMatrix,
		/// rpsmention, rpscontent and rpsopened columns, which are read by those names.
		/// </summary>
		private string openEndSqlQuery;

		private DBQuestionnaire dBQuestionnaire;
		/// <summary>
		/// Set by CreateEncoder and nulled at the end of Execute, so strTb only works during an
		/// Execute call.
		/// </summary>
		private Encoding encoder;
		private Stream outputStream;
		
		/// <summary>
		/// Filled once, on the first ExportRespondent call, with the codes of choices whose AttO
		/// flag is set; only the keys are stored and the values are null.
		/// </summary>
		private Hashtable openEndCodeCache;
        
        /// <summary>
        /// Created on first use in the query-based GetCodeValue overload and kept for the task's
        /// lifetime.
        /// </summary>
        private VxDbClient precodeDBClient;
        private DataSet preCodeDS;
        private string previousRespondent="";
        /// <summary>
        /// Format arguments are respondent id, question alias and matrix value. The first two are
        /// escaped by EscapeSql before formatting, and only rows with rpsType 0 are returned.
        /// </summary>
        private const string precodeQuery = "SELECT rpsMention, rpsContent FROM Response WHERE rpsRespondent='{0}' AND rpsQuestion='{1}' AND rpsMatrix={2} and rpsType=0;";

		#endregion
		
		public ExportTask()
		{
		
		}
		
		/// <summary>
		/// Runs the whole export in order: settings, encoder, optional UTF-8 byte order mark,
		/// questionnaire load, header, then the open-end query. Any exception is caught, the reader
		/// is closed and the failure is stored on the observer. In every case the fields are
		/// cleared and progress is set to 100.
		/// </summary>
		public void Execute(string _sourceFileName , Stream _output , DTSBaseExportTaskConfiguration _config , DTSTaskObserver _observer)
		{
		
			outputStream = _output;
			base.Initialize(_config , _observer);

			// Defaults are a comma delimiter, the platform default encoding name and CRLF line
			// ends; fields are always quoted and the header is included.
			fieldDelimitor = config.GetStringParameter("FieldDelimitor" , ","); 
			outputEncoding = config.GetStringParameter("Encoding" , Encoding.Default.WebName); 
			endOfLineDelimitor = config.GetStringParameter("EOLDelimitor" , "\r\n"); 
			
			// An empty configured end-of-line value would run rows together, so it falls back to
			// CRLF.
			if (endOfLineDelimitor == null || endOfLineDelimitor.Length == 0)
			{
				endOfLineDelimitor = "\r\n";
			}

			alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields" , true);
			includeHeader   = config.GetBoolParameter("IncludeHeader" , true); 
			labelLanguage   = config.GetStringParameter("LabelLanguage" , "");
            exportedQuestion = config.GetStringParameter("ExportedQuestion", "");
            openEndSqlQuery = config.GetStringParameter("OpenEndSqlQuery", "");
            
			VxDataReader openEndsReader = null;

            try
            {

				CreateEncoder();

				// The byte order mark is written only when the configured name equals UTF-8's web
				// name, e.g. "utf-8"; other encodings get no mark.
				if (outputEncoding == Encoding.UTF8.WebName)
				{
					this.WriteBOM_UTF8(outputStream);
				}

				dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);
				
				// A blank label language falls back to the questionnaire's primary language, which
				// is then used for header labels and code labels.
				if (labelLanguage.Trim().Length == 0)
				{
					labelLanguage = dBQuestionnaire.PrimaryLanguage;
				}

				if (includeHeader == true)
				{
					this.WriteHeader();
				}

				VxDbClient dbClient = Configuration.DataAccess.GetProjectDbClient(this.ExportTaskConfiguration.ProjectId);
                observer.ProgressPercentage = 20;
                openEndsReader = dbClient.ExecuteReader(this.openEndSqlQuery);

                // Abort is checked only once, after the query runs and before any row is read.
                if (this.observer.Aborted == true)
                {
                    openEndsReader.Close();
                    return;
                }

				// Rows are grouped by consecutive ResRespondent values. The respondent id is
				// stored as a pseudo-response "RES_RESPONDENT" at matrix 0, mention 0, and
				// compared with each row's id. When the id changes, the collected respondent is
				// exported and a new one is started. Rows for one respondent must therefore be
				// adjacent in the query result, or that respondent is exported in several pieces.
				DTSXMLRespondent respondent = null;
                while (openEndsReader.Read())
                {
					string currResId = openEndsReader.GetString(openEndsReader.GetOrdinal("ResRespondent"));
					long RpsMatrix = openEndsReader.GetInt64(openEndsReader.GetOrdinal("RpsMatrix"));
					int rpsmention = openEndsReader.GetInt32(openEndsReader.GetOrdinal("rpsmention"));
					string rpscontent = openEndsReader.GetString(openEndsReader.GetOrdinal("rpscontent"));
					string rpsopened = openEndsReader.GetString(openEndsReader.GetOrdinal("rpsopened"));

                    if (respondent == null)
                    {             
                        respondent = new DTSXMLRespondent();
                        respondent.AddResponse("RES_RESPONDENT", 0, 0, currResId, "");
                    }

                    if (GetCodeValue(respondent, "RES_RESPONDENT", 0, 0) == currResId)
                    {               
						respondent.AddResponse(exportedQuestion, RpsMatrix, rpsmention, rpscontent, rpsopened);
                    }
                    else
                    {
                        ExportRespondent(respondent);
                        respondent = new DTSXMLRespondent();
						respondent.AddResponse("RES_RESPONDENT", 0, 0, currResId, "");
						respondent.AddResponse(exportedQuestion, RpsMatrix, rpsmention, rpscontent, rpsopened);
                    }
                }

                // The last group has no following row to trigger its export, so it is written
                // here. With an empty result, nothing is written after the header.
                if (respondent != null)
                {
                    ExportRespondent(respondent);
                }
        
                openEndsReader.Close();
                observer.Success = true;

            }
			catch(Exception ex)
			{
                if (openEndsReader != null)
                {
                    openEndsReader.Close();
                }
				observer.Success = false;
				observer.Error = new DTSTaskException(ex.Message,ex);
			}

			// Clearing these ends this task's use of the stream and encoder; the stream itself is
			// not closed here and stays with the caller.
			dBQuestionnaire = null;
			encoder = null;
			outputStream = null;
			observer.TerminatedOn = DateTime.Now;
			observer.ProgressPercentage = 100;
		}
		

		private void OnReadRespondent(DTSXMLRespondent _respondent)
		{

		}
		

		/// <summary>
		/// Writes three sections: the question alias and labels, a Code/Label list of the
		/// question's choices, and the data column header row. The data header has six fixed
		/// columns followed by "Mention 1" to "Mention N" for N = MaxAnswers, so MaxAnswers 3 gives
		/// nine columns. Throws if the exported alias is not in the questionnaire, which Execute
		/// turns into a failed observer.
		/// </summary>
		private void WriteHeader()
		{
			byte[] csvField = strTb(this.fieldDelimitor);
			byte[] eolDelimitor = strTb(this.endOfLineDelimitor);
            DBQuestion question = dBQuestionnaire.GetQuestionByAlias(exportedQuestion);
            if (question == null)
            {
                throw new Exception("Question '" + exportedQuestion + "' was not found in the questionnaire.");
            }
			
			byte[] buffer = strTb(FormatDataForCsv(QuestionSection)); 

			outputStream.Write(buffer,0,buffer.Length);
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);

			buffer = strTb(FormatDataForCsv("Alias")); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(csvField,0,csvField.Length);
			buffer = strTb(FormatDataForCsv(question.Alias)); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			
			buffer = strTb(FormatDataForCsv("Long Label")); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(csvField,0,csvField.Length);
			buffer = strTb(FormatDataForCsv(question.GetLongLabel(this.labelLanguage))); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			
			buffer = strTb(FormatDataForCsv("Short Label")); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(csvField,0,csvField.Length);
			buffer = strTb(FormatDataForCsv(question.GetShortLabel(this.labelLanguage))); 
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			// Two line ends leave a blank line between sections.
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);

			buffer = strTb(FormatDataForCsv(ChoicesSection));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);

			buffer = strTb(FormatDataForCsv("Code"));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(csvField,0,csvField.Length);

			buffer = strTb(FormatDataForCsv("Label"));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(csvField,0,csvField.Length);

            outputStream.Write(eolDelimitor, 0, eolDelimitor.Length);

            foreach (DataRow row in question.GetChoices(this.labelLanguage, true).Rows)
			{
                question.GetChoices(this.labelLanguage, true);

				buffer = strTb(FormatDataForCsv((string)row["Code"])); 
				outputStream.Write(buffer,0,buffer.Length);
			
				outputStream.Write(csvField,0,csvField.Length);
			
				buffer = strTb(FormatDataForCsv((string)row["Label"])); 
				outputStream.Write(buffer,0,buffer.Length);
			
				outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			}



			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);

			buffer = strTb(FormatDataForCsv(DataSection));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);

			// The first six column names match the six fields Reader.FillRespondent reads back, in
			// the same order.
			buffer = strTb(FormatDataForCsv("Question"));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(csvField, 0, csvField.Length);

            buffer = strTb(FormatDataForCsv("Resp_Id"));
            outputStream.Write(buffer, 0, buffer.Length);

            outputStream.Write(csvField, 0, csvField.Length);
            
            buffer = strTb(FormatDataForCsv("Open-end text"));
            outputStream.Write(buffer, 0, buffer.Length);

            outputStream.Write(csvField,0,csvField.Length);
			
			buffer = strTb(FormatDataForCsv("Roster row"));       
			outputStream.Write(buffer,0,buffer.Length);
			
			outputStream.Write(csvField,0,csvField.Length);
			
			buffer = strTb(FormatDataForCsv("Mention index"));       
			outputStream.Write(buffer,0,buffer.Length);

			outputStream.Write(csvField,0,csvField.Length);
			
			buffer = strTb(FormatDataForCsv("Open-end code"));       
			outputStream.Write(buffer,0,buffer.Length);

			for (int mi = 1 ; mi <= question.MaxAnswers ; mi++)
			{
				outputStream.Write(csvField,0,csvField.Length);
			
				buffer = strTb(FormatDataForCsv("Mention " + mi.ToString())); 
				outputStream.Write(buffer,0,buffer.Length);
			}

			outputStream.Write(eolDelimitor,0,eolDelimitor.Length);
			
		}

		/// <summary>
		/// Writes one CSV row for each mention 1..MaxAnswers that is present, for each matrix index
		/// of the exported question. Each row holds the question alias, respondent id, open-end
		/// text, matrix index text, mention number and the mention's code. It then has one column
		/// per possible mention, filled from the Response table through the query-based
		/// GetCodeValue. A respondent with no responses for the question writes nothing.
		/// </summary>
		public void ExportRespondent(DTSXMLRespondent _respondent)
		{
			byte[] csvField = strTb(this.fieldDelimitor);
			byte[] eolDelimitor = strTb(this.endOfLineDelimitor);

            // The question is looked up on every call, so a missing alias fails on the first
            // respondent.
            DBQuestion question = dBQuestionnaire.GetQuestionByAlias(exportedQuestion);
            if (question == null)
            {
                throw new Exception("Question '" + exportedQuestion + "' was not found in the questionnaire.");
            }
			
			if (openEndCodeCache == null)
			{
				openEndCodeCache = new Hashtable();
				
				foreach (DataRow row in question.GetChoices(dBQuestionnaire.PrimaryLanguage).Rows)
				{
					if (VxDataSetAccessor.GetFieldBoolValue(row , "AttO" , false) == true)
					{
						openEndCodeCache.Add(row["Code"] , null);
					}
				}
			}

            MatrixList matrixIndexes = new MatrixList(question);

            foreach (MatrixIndex matrixIndex in matrixIndexes)
            {
				// Skips matrix indexes the respondent has no data for before the per-mention loop.
				if (_respondent.QuestionResponses.ContainsKey(exportedQuestion) && _respondent.QuestionResponses[exportedQuestion].Matrixs.ContainsKey(matrixIndex.Value))
                {
					// The respondent id comes back from the RES_RESPONDENT pseudo-response added
					// in Execute.
					string resRespondent = this.GetCodeValue(_respondent,"RES_RESPONDENT",0,0); 
					for (int mi = 1 ; mi <= question.MaxAnswers ; mi++)
					{
						if (_respondent.QuestionResponses.ContainsKey(exportedQuestion) && _respondent.QuestionResponses[exportedQuestion].Matrixs.ContainsKey(matrixIndex.Value) && _respondent.QuestionResponses[exportedQuestion].Matrixs[matrixIndex.Value].Mentions.ContainsKey(mi))
						{
                            string codeVal = "";
                            string openEnd = "";

                            DTSXMLQuestionResponse response = _respondent.QuestionResponses[exportedQuestion];

                            codeVal = this.GetCodeValue(question, response, matrixIndex, mi);
                            openEnd = this.GetOpenEndValue(response, matrixIndex, mi);

                            byte[] buffer = null;

                            buffer = strTb(this.FormatDataForCsv(exportedQuestion));
                            outputStream.Write(buffer, 0, buffer.Length);
                            outputStream.Write(csvField, 0, csvField.Length);

							buffer = strTb(this.FormatDataForCsv(resRespondent));
							outputStream.Write(buffer,0,buffer.Length);
							outputStream.Write(csvField,0,csvField.Length);
							
							buffer = strTb(this.FormatDataForCsv(openEnd));
							outputStream.Write(buffer,0,buffer.Length);
							outputStream.Write(csvField,0,csvField.Length);
							
							buffer = strTb(this.FormatDataForCsv(matrixIndex.ToString()));
							outputStream.Write(buffer,0,buffer.Length);
							outputStream.Write(csvField,0,csvField.Length);
							
							//exports mention number
							buffer = strTb(this.FormatDataForCsv(mi.ToString()));
							outputStream.Write(buffer,0,buffer.Length);
							outputStream.Write(csvField,0,csvField.Length);
							
							//exports label from a given language
							buffer = strTb(this.FormatDataForCsv(codeVal));
							outputStream.Write(buffer,0,buffer.Length);
										
							// These trailing columns repeat on every row of the same matrix index.
							// With MaxAnswers 2 and mentions 1 and 2 answered, two rows are
							// written, each ending with the same two stored codes.
							for (int n = 1 ; n <= question.MaxAnswers; n++)
							{
								
								string codeValue = this.GetCodeValue(resRespondent , question , matrixIndex , n);
								
								outputStream.Write(csvField,0,csvField.Length);
								buffer = strTb(this.FormatDataForCsv(codeValue));
								outputStream.Write(buffer,0,buffer.Length);
							}
							
							outputStream.Write(eolDelimitor , 0 , eolDelimitor.Length);
							// Flushing per row pushes each written line to the stream right away.
							outputStream.Flush();
						}
					}
				}
			}
		}



        /// <summary>
        /// Returns the content stored under alias, matrix and mention, or an empty string when any
        /// level is missing. Execute uses it to read back the respondent id.
        /// </summary>
        public string GetCodeValue(DTSXMLRespondent _respondent, string _questionAlias, int _matrixIdx, int _mentionIndex)
        {
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias) && _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIdx) && _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIdx].Mentions.ContainsKey(_mentionIndex))
            {
                return _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIdx].Mentions[_mentionIndex].RpsContent;
            }
            return string.Empty;
        }


        /// <summary>
        /// Looks up the stored code for one mention in the project Response table. The query runs
        /// when the respondent id differs from previousRespondent, and the returned rows are
        /// filtered in memory on RpsMention. No matching row, or a database null, gives an empty
        /// string. For example, mention 2 selects the row with RpsMention = 2 and returns its
        /// rpsContent.
        /// </summary>
        private string GetCodeValue(string _resRespondent, DBQuestion _question, MatrixIndex _matrixIndex, int _mentionIndex)
        {
            if (this.precodeDBClient == null)
            {
                this.precodeDBClient = Configuration.DataAccess.GetProjectDbClient(this.ExportTaskConfiguration.ProjectId);
            }


            if (previousRespondent != _resRespondent)
            {
                string query = string.Format(precodeQuery, EscapeSql(_resRespondent), EscapeSql(((DBQuestionnaireVariable)_question).Alias), _matrixIndex.Value);
                this.preCodeDS = this.precodeDBClient.ExecuteQuery(query);
            }

            if (this.preCodeDS == null)
                return "";



            DataRow[] rows = this.preCodeDS.Tables[0].Select("RpsMention = " + _mentionIndex.ToString());

            if (rows.Length == 0)
                return "";

            object strCode = rows[0]["rpsContent"];

            if (strCode == null || strCode == DBNull.Value)
            {
                return "";
            }
            else
            {
                return (string)strCode;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null.
        /// </summary>
        private static string EscapeSql(string _value)
        {
            if (_value == null)
                return null;

            return _value.Replace("'", "''");
        }

		private void CreateEncoder()
		{
            // Throws for an unknown encoding name; Execute catches this as a task failure.
            encoder = Encoding.GetEncoding(outputEncoding);
		}
		
		#region helper functions

		/// <summary>
		/// Format key shared with ImportTask, so both tasks handle the same file type.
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
				// The cast assumes Execute was given an export configuration, which Initialize
				// stores in config.
				return (DTSBaseExportTaskConfiguration)config;
			}
		}
		
		private byte[] strTb(string _str)  //String to byte array
		{
			return encoder.GetBytes(_str);
		}

		/// <summary>
		/// Quotes a value that holds a comma, quote, CR, LF or the configured delimiter, doubling
		/// inner quotes, so a"b becomes "a""b". Otherwise the value is quoted only when
		/// alwaysEncloseFields is set. A comma forces quoting even when the delimiter is another
		/// character. Null becomes two quote marks or an empty string, depending on
		/// alwaysEncloseFields.
		/// </summary>
		private string FormatDataForCsv(string _fieldValue)
		{
			if (_fieldValue == null)
			{
				if (this.alwaysEncloseFields == true)
					return "\"\"";
				else
					return "";
			}

            string keys = ",\"\n\r" + fieldDelimitor;

			if (_fieldValue.IndexOfAny(keys.ToCharArray()) != -1)
			{
				return '"' + _fieldValue.Replace("\"" , "\"\"") + '"';
			}
			
			if (this.alwaysEncloseFields == true)
			{
				return '"' + _fieldValue + '"';
			}
			else
			{
				return _fieldValue;
			}
		}

		/// <summary>
		/// Left-pads to a fixed width, truncating longer values first: ("abc", 5) gives "  abc" and
		/// ("abcdef", 3) gives "abc". A width of 0 leaves the value unchanged.
		/// </summary>
		private string FormatField(string _value , int _fieldLength)
		{
			if (_fieldLength > 0 && _value.Length > _fieldLength)
			{
				_value = _value.Substring(0 , _fieldLength);
			}
			
			_value = _value.PadLeft(_fieldLength);
			
			return _value;
		}
		
		/// <summary>
		/// Returns the mention's code, or its choice label in labelLanguage when useCodeLabels is
		/// set and a non-blank label exists. A missing or blank code gives an empty string.
		/// </summary>
		public string GetCodeValue(DBQuestion _question, DTSXMLQuestionResponse _response, MatrixIndex _matrixIndex, int _mentionIndex)
		{
			if (_response.Matrixs.ContainsKey(_matrixIndex.Value) && _response.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
			{
				string strCode = _response.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsContent;
				
				if (strCode.Trim().Length == 0)
				{
					return "";
				}
				
				if (this.useCodeLabels)
				{
					string label = _question.GetChoiceLabel(strCode , this.labelLanguage);
					
					if (label == null || label.Trim().Length == 0)
					{
						return strCode;
					}
					else
					{
						return label;
					}
				}
				else
				{
					return strCode;
				}
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Returns the open-end text stored with the mention, or an empty string when the matrix or
		/// mention is absent.
		/// </summary>
		public string GetOpenEndValue(DTSXMLQuestionResponse _response , MatrixIndex _matrixIndex, int _mentionIndex)
		{
			if (_response.Matrixs.ContainsKey(_matrixIndex.Value) && _response.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
			{
				return 	_response.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsOpenEnd;
			}
			else
			{
				return "";
			}
		}
		#endregion

    }
}
