using System;
using System.IO;
using System.Text;

using Torrira.DTS.Adaptor;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.Data;
using Torrira.Business.Questionnaire;

namespace Torrira.DTS.Adaptor.CSVeX
{
	/// <summary>
	/// Exports the respondents of a respondent XML file to a delimited text stream.
	/// </summary>
	public class ExportTask : DTSBaseTask, IDTSExportTask
	{
		#region Attributes

		private string endOfLineDelimitor = string.Empty;
		private string fieldDelimitor = string.Empty;
		private string outputEncoding = string.Empty;
		private bool alwaysEncloseFields = false;
		private bool includeHeader = false;
		private bool includeOpenEnds = false;
		private bool useCodeLabels = false;
		private string labelLanguage = string.Empty;
		private bool isExportAllFields = false;

		private DTSExportVariables desiredExportVariables = null;

		private DBQuestionnaire dBQuestionnaire = null;

		private System.Text.Encoding encoder = null;

		private System.IO.Stream outputStream = null;

		private const string SUFFIXE_MATRICE = "R";
		private const string SUFFIXE_MENTION = "M";
		private const string PREFIXE_OPENENDS = "O_";
		private const string EXTRACTALLFIELDS_PARAM = "ExtractAllFields";

		#endregion

		#region Constructors

		public ExportTask()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Exports the respondents of the source file to the output stream.
		/// </summary>
		/// <param name="_sourceFileName">The respondent XML file to read.</param>
		/// <param name="_output">The stream that will be used as output.</param>
		/// <param name="_config"><see cref="DTSBaseExportTaskConfiguration"/> that describes what you want to export.</param>
		/// <param name="_observer"><see cref="DTSTaskObserver"/> that will observe the export process.</param>
		public void Execute(string _sourceFileName
												, System.IO.Stream _output
												, DTSBaseExportTaskConfiguration _config
												, DTSTaskObserver _observer)
		{
			this.outputStream = _output;

			Initialize(_config, _observer);

			fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");

			// Encoding
			outputEncoding = config.GetStringParameter("Encoding", System.Text.Encoding.Default.WebName);

			// End of line
			endOfLineDelimitor = config.GetStringParameter("EOLDelimitor", "\r\n");

			// Si le delimitor des lignes est vide
			if (endOfLineDelimitor == null || endOfLineDelimitor.Length == 0)
			{
				// An empty end-of-line setting falls back to CRLF so rows are never run together.
				endOfLineDelimitor = "\r\n";
			}
           
			// AlwaysEncloseFields
			alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", false);
			
			// IncludeHeader
			includeHeader = config.GetBoolParameter("IncludeHeader", true);
			includeOpenEnds = config.GetBoolParameter("IncludeOpenEnds", false);

			// UseCodeLabels
			useCodeLabels = config.GetBoolParameter("UseCodeLabels", false);
			labelLanguage = config.GetStringParameter("LabelLanguage", "");

			// With ExtractAllFields set, the configured variable list is ignored and every
			// variable is exported.
			isExportAllFields = _config.GetBoolParameter(EXTRACTALLFIELDS_PARAM, false);
			if (isExportAllFields)
			{
				desiredExportVariables = GetAllVariables();
			}
			else
			{
				desiredExportVariables = ExportTaskConfiguration.ExportVariables;
			}

			try
			{
				// The encoder must exist before any write, since every field and delimiter is
				// converted to bytes through it.
				CreateEncoder();

				// The UTF-8 byte order mark is written only when the configured name matches the
				// UTF-8 web name exactly, and must precede the header so it lands at the start of
				// the stream.
				if (outputEncoding == System.Text.Encoding.UTF8.WebName)
				{
					WriteBOM_UTF8(this.outputStream);
				}

				// Get Quesionnaire object
				dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);

				if (this.includeHeader)
				{
					WriteHeader();
				}

				// On prépare le reader...
				DTSXMLReader reader = new DTSXMLReader(_sourceFileName);
				// ... et on lui indique comment on va manipuler les répondants qu'il va nous "lire"
				reader.OnRespondentRead += OnReadRespondent;
				// On demande au reader de lire les répondants (ça va prendre du temps...)
				reader.Read(observer);
				if (reader.Status == DTSXMLReader.DTSXMLReaderStatus.Finished)
				{
					// Tout est bon, on informe qu'il n'y a pas eu d'erreur
					observer.Success = true;
				}
				else
				{
					// Ouille! Il y a eu une erreur, on prévient l'observer
					observer.Success = false;
					// Reader failures are reported through the observer rather than thrown, so
					// Execute returns normally either way.
					observer.Error = new DTSTaskException(reader.LastException.Message, reader.LastException);
				}

				outputStream.Close();
			}
			catch (Exception ex)
			{
				observer.Success = false;
				observer.Error = new DTSTaskException(ex.Message, ex);
			}
			finally
			{
				// The variable list is cleared whether the export succeeded or failed, so the task
				// holds no state between runs.
				desiredExportVariables.Clear();
				desiredExportVariables = null;

				dBQuestionnaire = null;

				encoder = null;

				outputStream = null;
			}

			// Completion time and 100% progress are set even after a failure.
			observer.TerminatedOn = DateTime.Now;
			observer.ProgressPercentage = 100;
		}

		private void OnReadRespondent(DTSXMLRespondent _respondent)
		{
			ExportRespondent(_respondent);
		}

		/// <summary>
		/// Write the header
		/// </summary>
		private void WriteHeader()
		{
			byte[] FIELD_DELIMITER = strTb(fieldDelimitor);
			byte[] LINE_DELIMITER = strTb(endOfLineDelimitor);

			// entre chaque "builder" on DOIT afficher un délimiteur
			// Example: Q1, Q2, Q3, ...

			// var the indicate if we're at the first iteration for the current row
			bool firstIteration = true;

			// On itère sur tous les champs visés pour l'export
			for (int i = 0; i < desiredExportVariables.Count; i++)
			{
				// On va chercher la variable, pour avoir le nom, nommer le header et traiter les cas spéciaux (matrice...)
				DTSExportVariable var = desiredExportVariables[i];

				if (var is DTSExportSystemInformationVariable)
				{
					if (!firstIteration)
					{
						outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);
					}
					firstIteration = false;

					string exportItem = FormatDataForCsv(var.Name);
					byte[] exportItemBytes = strTb(exportItem);
					outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);
				}
				else
				{
					// The first-column flag is threaded through the question writers so a
					// delimiter is written before every column except the very first of the row.
					firstIteration = WriteQuestionTypeHeader(firstIteration, var);
				}
			}

			// On va a la ligne
			outputStream.Write(LINE_DELIMITER, 0, LINE_DELIMITER.Length);
		}

		private bool WriteQuestionTypeHeader(bool _firstIteration, DTSExportVariable _var)
		{
			DBQuestion q = dBQuestionnaire.GetQuestionByAlias(_var.Name);
			if (q == null)
			{
				throw new Exception("Question '" + _var.Name + "' was not found in the questionnaire.");
			}

			// Pour chaque part matricielle de la question
			foreach (MatrixIndex matrixIndex in new MatrixList(q))
			{
				// On va écrire l'entête pour chacune des mentions
				for (int mentionIndex = 1; mentionIndex <= q.MaxAnswers; mentionIndex++)
				{
					// The column name is the alias, the matrix suffix, then "M" and the mention
					// number, so each question yields one column per matrix part times MaxAnswers;
					// this must match the loop order in WriteQuestionData or data and headers
					// shift.
					string columnName = q.Alias + matrixIndex.ToString(SUFFIXE_MATRICE, true) + SUFFIXE_MENTION + mentionIndex.ToString();
					_firstIteration = WriteHeaderColumnName(_firstIteration, q, columnName);
				}
			}

			return _firstIteration;
		}

		private bool WriteHeaderColumnName(bool _firstIteration, DBQuestion _dbQuestion, string _columnName)
		{
			byte[] FIELD_DELIMITER = strTb(fieldDelimitor);

			if (!_firstIteration)
			{
				outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);
			}
			_firstIteration = false;

			byte[] exportItemBytes;

			string exportItem = FormatDataForCsv(_columnName);
			exportItemBytes = strTb(exportItem);
			outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);

			// Inscrire le header pour les pres Open Ends
			if (includeOpenEnds && _dbQuestion.HasOpenEnds)
			{
				// The open-end column immediately follows its code column, with the same order
				// used when writing data in WriteMatrixQuestionData.
				string openEndColumnName = PREFIXE_OPENENDS + _columnName;

				outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);

				exportItem = FormatDataForCsv(openEndColumnName);
				exportItemBytes = strTb(exportItem);
				outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);
			}

			return _firstIteration;
		}

		public void ExportRespondent(DTSXMLRespondent _respondent)
		{
			// On ninvestigue pas les répondants qui ne contiennent aucune infos
			if (_respondent.Attributes.Count == 0 && _respondent.QuestionResponses.Count == 0)
			{
				return;
			}

			byte[] FIELD_DELIMITER = strTb(fieldDelimitor);
			byte[] LINE_DELIMITER = strTb(endOfLineDelimitor);

			bool mustLoopCallRecords = true;
			int countIteration = _respondent.CallCount;
			// A respondent with no call records still yields exactly one row, filled from its
			// attributes instead of per-call values.
			if (countIteration == 0)
			{
				countIteration = 1;
				mustLoopCallRecords = false;
			}

			// On exporte chaque call record (0 est le header)
			for (int i = 1; i <= countIteration; i++)
			{
				bool firstIteration = true;

				// On itère sur tous les champs visés pour l'export
				for (int j = 0; j < desiredExportVariables.Count; j++)
				{
					DTSExportVariable var = desiredExportVariables[j];

					if (var is DTSExportSystemInformationVariable)
					{
						if (!firstIteration)
						{
							outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);
						}
						firstIteration = false;

						string exportItem;

						if (mustLoopCallRecords)
						{
							exportItem = _respondent.GetValueForCall(var, i);

							if (var is DTSExportVariableLastCallDate && exportItem.Length >= 10)
							{
								// Keeps the first ten characters of the last call date and drops
								// dashes, so "2020-01-31T10:00" becomes "20200131".
								exportItem = exportItem.Substring(0, 10).Replace("-", "");
							}

							// On formatte la valeur de la cell pour qu'elle ait la bonne longueur
							// (normalement, le transface s'en occupe, mais on ne sait pas de quelle provenance vienne le xml...)
							exportItem = FormatField(exportItem, var.FieldLength);
						}
						else
						{
							if (_respondent.Attributes.ContainsKey(var.Name))
							{
								exportItem = FormatField(_respondent.Attributes[var.Name].Value, var.FieldLength);
							}
							else
							{
								exportItem = FormatField("", var.FieldLength);
							}
						}

						// Trimming removes the padding added by FormatField, so the fixed length
						// only limits how long a value can be, not how wide it is in the output.
						exportItem = exportItem.Trim();
						byte[] exportItemBytes = strTb(FormatDataForCsv(exportItem));
						outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);
					}
					else
					{
						// traitement d'une question
						firstIteration = WriteQuestionData(_respondent, firstIteration, var);
					}
				}

				// Next Line
				outputStream.Write(LINE_DELIMITER, 0, LINE_DELIMITER.Length);
			}
		}

		private bool WriteQuestionData(DTSXMLRespondent _respondent, bool _firstIteration, DTSExportVariable _var)
		{
			DBQuestion q = dBQuestionnaire.GetQuestionByAlias(_var.Name);
			if (q == null)
			{
				throw new Exception("Question '" + _var.Name + "' was not found in the questionnaire.");
			}

			// Pour chaque part matricielle de la question
			foreach (MatrixIndex matrixIndex in new MatrixList(q))
			{
				// On va écrire les données pour chacune des mentions
				for (int mentionIndex = 1; mentionIndex <= q.MaxAnswers; mentionIndex++)
				{
					_firstIteration = WriteMatrixQuestionData(_respondent, _firstIteration, q, matrixIndex, mentionIndex);
				}
			}

			return _firstIteration;
		}

		private bool WriteMatrixQuestionData(DTSXMLRespondent _respondent, bool _firstIteration, DBQuestion _dbQuestion, MatrixIndex _matrixIndex, int _mentionIndex)
		{
			byte[] FIELD_DELIMITER = strTb(fieldDelimitor);

			if (!_firstIteration)
			{
				outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);
			}
			_firstIteration = false;

			string codeValue = string.Empty;
			string openEndValue = string.Empty;
			// When the respondent did not answer the question, empty values are still written so
			// the column count matches the header.
			if (_respondent.QuestionResponses.ContainsKey(_dbQuestion.Alias) == true)
			{
				DTSXMLQuestionResponse response = _respondent.QuestionResponses[_dbQuestion.Alias];
				codeValue = GetCodeValue(_dbQuestion, response, _matrixIndex, _mentionIndex);
				openEndValue = GetOpenEndValue(response, _matrixIndex, _mentionIndex);
			}

			byte[] exportItemBytes = strTb(FormatDataForCsv(codeValue));
			outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);

			if (includeOpenEnds && _dbQuestion.HasOpenEnds)
			{
				// Remplacer les retours de chariots par des espaces
				openEndValue = openEndValue.Replace("\r\n", " ");
				openEndValue = openEndValue.Replace("\r", " ");
				openEndValue = openEndValue.Replace("\n", " ");

				outputStream.Write(FIELD_DELIMITER, 0, FIELD_DELIMITER.Length);
				exportItemBytes = strTb(FormatDataForCsv(openEndValue));
				outputStream.Write(exportItemBytes, 0, exportItemBytes.Length);
			}

			return _firstIteration;
		}

		public string GetCodeValue(DBQuestion _question, DTSXMLQuestionResponse _response, MatrixIndex _matrixIndex, int _mentionIndex)
		{
			if (_response.Matrixs.ContainsKey(_matrixIndex.Value) &&
					_response.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
			{
				string content = _response.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsContent;
				// Whitespace-only answers export as empty and are never looked up as choice
				// labels.
				if (content.Trim().Length == 0)
				{
					return string.Empty;
				}

				if (useCodeLabels)
				{
					string val = _question.GetChoiceLabel(content, labelLanguage);
					// Falls back to the raw code when no label exists in the requested language.
					if (val == null || val.Trim().Length == 0)
					{
						return content;
					}
					return val;
				}
				else
				{
					return content;
				}
			}

			return string.Empty;
		}

		public string GetOpenEndValue(DTSXMLQuestionResponse _response, MatrixIndex _matrixIndex, int _mentionIndex)
		{
			if (_response.Matrixs.ContainsKey(_matrixIndex.Value) &&
					_response.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
			{
				return _response.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsOpenEnd;
			}

			return string.Empty;
		}

		#endregion Public Methods

		#region Private Methods

		private void CreateEncoder()
		{
			encoder = Encoding.GetEncoding(outputEncoding);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the export data format  
		/// </summary>
		public override string SupportedFormat
		{
			get
			{
				return "CSVeX";
			}
		}

		/// <summary>
		/// The task configuration as an export configuration.
		/// </summary>
		public DTSBaseExportTaskConfiguration ExportTaskConfiguration
		{
			get { return (DTSBaseExportTaskConfiguration)this.config; }
		}

		#endregion Properties

		#region Private methods

		private byte[] strTb(string _str)
		{
			return encoder.GetBytes(_str);
		}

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

			// The configured delimiter joins comma, quote, CR and LF as quote triggers, so a tab
			// or semicolon delimiter still gets quoted when it appears inside a value; a comma
			// also triggers quoting even when it is not the delimiter.
			string specialChars = ",\"\n\r" + fieldDelimitor;
			if (_fieldValue.IndexOfAny(specialChars.ToCharArray()) != -1)
			{
				// Embedded quotes are doubled inside the enclosing quotes, so a"b becomes "a""b".
				return "\"" + _fieldValue.Replace("\"", "\"\"") + "\"";
			}

			if (alwaysEncloseFields)
			{
				return "\"" + _fieldValue + "\"";
			}

			return _fieldValue;
		}

		private string FormatField(string _value, int _fieldLength)
		{
			// A length of zero or less disables truncation, and PadLeft with zero leaves the value
			// unchanged.
			if (_fieldLength > 0 && _value.Length > _fieldLength)
			{
				_value = _value.Substring(0, _fieldLength);
			}

			// Right-aligns to the field length before the caller trims, so the padding only
			// survives when FormatDataForCsv is given the untrimmed value; a value of "7" with
			// length 3 becomes "  7" here.
			_value = _value.PadLeft(_fieldLength);

			return _value;
		}

		#endregion
	}
}
