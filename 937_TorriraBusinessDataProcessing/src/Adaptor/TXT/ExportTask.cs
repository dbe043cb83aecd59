/*
 * Exports a DTS XML results file as fixed-width text to the caller's stream, then writes
 * definition files next to the source file: SPL every time, plus TripleS, TripleS XML, SPSS, SAS,
 * COSI and Quantum files when their options are set. Execute copies the configuration into fields,
 * creates the encoder and starts DTSXMLReader, which raises OnReadRespondent for each respondent
 * it reads. That handler loads the questions and variables shown to the respondent into shared
 * sets, then ExportRespondent builds the record lines from GetFieldValue and writes them through
 * WriteLine. respondantCount grows while reading and is passed to the definition writers, so they
 * can only run after the reader has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API.Entities;
using Evsano.Data;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
  /// <summary>
  ///   Export results/Definition file to text
  /// </summary>
  public class ExportTask : DTSBaseTask, IDTSExportTask
	{
		#region private attributes

	private string endOfLineDelimitor;
	private string outputEncoding;
	private bool callHistoric;
	private bool openEnds;
	private bool openEndsInRespondentRecord;
	private bool tripleS;
	private bool tripleSXML;
	private bool spss;
	private bool sas;
	private bool cosi;
	private bool quantumAxix;

	private bool reducedQuestionnaireNumber;
	private bool dichotomizeMultiple;
	private bool dichotomizeEmptyIfNoAnswer;
	private bool dichotomizeIgnoreChoiceHeader;
	private bool allNumericCodes;
	private string defaultViewedUnansweredQuestionCode;

	/// <summary>
	/// Kept as a field so OnReadRespondent can read its Progress while the read is running.
	/// </summary>
	private DTSXMLReader dtsXmlReader;
	private Stream outputStream;
	private Encoding encoder;
	private IEnumerable<ExportVariableInfo> variablesToExport;
	/// <summary>
	/// Replaced on each respondent event with the question ids shown to that respondent;
	/// GetFieldValue checks it to decide where the viewed-but-unanswered code goes.
	/// </summary>
	private IEnumerable<int> seenQuestionIds;
	/// <summary>
	/// Replaced on each respondent event with the variable names shown to that respondent; a
	/// variable counts as viewed only when its question id and its name are both present.
	/// </summary>
	private HashSet<string> seenVariableNames;
	/// <summary>
	/// Counts respondents, not lines: it rises once per respondent even when call history writes
	/// several line sets.
	/// </summary>
	private int respondantCount;


	#endregion

	/// <summary>
	///   Perform the export task
	/// </summary>
	/// <param name="_clientId">ID of the client</param>
	/// <param name="_projectId">ID of the questionnaire</param>
	/// <param name="_sourceFileName">File to export</param>
	/// <param name="_output">Output stream</param>
	/// <param name="_config">Task configuration</param>
	/// <param name="_observer">Task observer/progress monitor</param>
	public void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
	{
		outputStream = _output;
		// Runs before any parameter is read, because every parameter below comes from config.
		Initialize(_clientId, _projectId, _config, _observer);

		outputEncoding = config.GetStringParameter("Encoding", Encoding.Default.WebName);
		endOfLineDelimitor = config.GetStringParameter("EOLDelimitor", "\r\n");
		callHistoric = config.GetBoolParameter("IncludeCallHistory", false);
		openEnds = config.GetBoolParameter("IncludeOpenEnds", false);
		// This is true only when open ends are enabled at all, so ExportRespondent writes open
		// ends either inside the record or as separate lines after it, never both.
		openEndsInRespondentRecord = openEnds && config.GetBoolParameter("OpenEndsInRespondentRecord", false);
		tripleS = config.GetBoolParameter("TripleS", false);
		tripleSXML = config.GetBoolParameter("TripleSXML", false);
		spss = config.GetBoolParameter("SPSS", false);
		sas = config.GetBoolParameter("SAS", false);
		cosi = config.GetBoolParameter("COSI", false);
		quantumAxix = config.GetBoolParameter("QuantumAxix", false);

		reducedQuestionnaireNumber = config.GetBoolParameter("ReducedQuestionnaireNumber", false);
		dichotomizeMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
		dichotomizeEmptyIfNoAnswer = config.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
		dichotomizeIgnoreChoiceHeader = config.GetBoolParameter("DichotomizedIgnoreChoiceHeader", false);
		allNumericCodes = config.GetBoolParameter("AllNumericCodes", false);
		// A null code becomes an empty string, which turns off every viewed-but-unanswered branch
		// in GetFieldValue (they test IsNullOrEmpty) and adds nothing in the Math.Max width
		// calculation.
		defaultViewedUnansweredQuestionCode = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(_clientId, _projectId, config.UserId, false).QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;

		try
		{
			// Runs inside the try, so an unknown encoding name is reported through the catch
			// below. The encoder must exist before the BOM and before any WriteLine call.
			CreateEncoder();

			//UTF-8 Encoding requires BOM in the Header
			if (outputEncoding == Encoding.UTF8.WebName)
			{
				WriteBOM_UTF8(outputStream);
			}

			// This list is fixed for the whole export, and its order decides field order and
			// record layout in every line.
			variablesToExport = variablesCache.GetExportVariables(ExportTaskConfiguration.ExportVariables);

			dtsXmlReader = new DTSXMLReader(_sourceFileName, config.UserTimeZone);
			// The handler is attached before Read, so each respondent is written as soon as it is
			// parsed.
			dtsXmlReader.OnRespondentRead += OnReadRespondent;
			dtsXmlReader.Read(observer);

			// The reader reports failure through Status and LastException, not by throwing. The
			// throw below lands in the catch, which wraps that error a second time and rethrows
			// it.
			if (dtsXmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
			{
				observer.Success = true;
			}
			else
			{
				observer.Success = false;
				observer.Error = new DTSTaskException(dtsXmlReader.LastException.Message + " \r\n  " + dtsXmlReader.LastException.StackTrace, dtsXmlReader.LastException);
				throw observer.Error;
			}

			//Write Definition files
			WriteDefinitionFile(_sourceFileName);
		}
		catch (Exception ex)
		{
			observer.Success = false;
			observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
			throw;
		}
		finally
		{
			// The caller's stream is closed even when the export fails, so it cannot be used after
			// Execute returns.
			outputStream.Flush();
			outputStream.Close();
			Finalize();
			observer.TerminatedOn = DateTime.Now;
			observer.ProgressPercentage = 100;
		}
	}

	public void ExecuteForIncludingAttachedFiles(string zipFilePath)
	{
		ExtractRespondentAttachedFiles(zipFilePath);
	}

	/// <summary>
	/// Write the Definition file and additional files
	/// </summary>
	/// <param name="_sourceFileName"></param>
	private void WriteDefinitionFile(string _sourceFileName)
	{
		#region SOST/SPL file

		// Each file name is built by replacing ".xml" in the source path, for example
		// "results.xml" becomes "results.spl".
		var def = new SPLExport(questionnaireContext, variablesCache, config, encoder);
		var sostFileName = _sourceFileName.Replace(".xml", ".spl");
		var defOutput = new FileStream(sostFileName, FileMode.Create);
		def.CreateFile(defOutput, variablesToExport, ClientId, ProjectId, sostFileName, respondantCount);
		defOutput.Close();

		#endregion

		#region Additionnal files

		if (tripleS)
		{
			var exportFormat = new TripleSExport(questionnaireContext, variablesCache, config, encoder);
			// sostFileName is reused here, so the SPSS and SAS writers below get the .SSS path
			// when TripleS is on and the .spl path when it is off.
			sostFileName = _sourceFileName.Replace(".xml", ".SSS");
			defOutput = new FileStream(sostFileName, FileMode.Create);
			exportFormat.WriteHeader(defOutput);
			exportFormat.CreateFile(defOutput, variablesToExport, ClientId, ProjectId);
			defOutput.Close();
		}

		if (tripleSXML)
		{
			var exportFormat = new TripleSExport(questionnaireContext, variablesCache, config, encoder);
			// This uses its own variable, so sostFileName keeps its value for the writers that
			// follow.
			var tripleSXmlFilename = _sourceFileName.Replace(".xml", ".SSS.xml");
			defOutput = new FileStream(tripleSXmlFilename, FileMode.Create);
			exportFormat.WriteHeaderXML(defOutput, ClientId, ProjectId);
			exportFormat.CreateFileXML(defOutput, variablesToExport, ClientId, ProjectId);
			defOutput.Close();
		}

		if (spss)
		{
			var exportFormat = new SPSSExport(questionnaireContext, variablesCache, config, encoder);
			var spsFilename = _sourceFileName.Replace(".xml", ".sps");
			defOutput = new FileStream(spsFilename, FileMode.Create);
			exportFormat.CreateFile(defOutput, variablesToExport, ClientId, ProjectId, sostFileName, respondantCount);
			defOutput.Close();
		}

		if (sas)
		{
			var exportFormat = new SASExport(questionnaireContext, variablesCache, config, encoder);
			var filename = _sourceFileName.Replace(".xml", ".sas");
			defOutput = new FileStream(filename, FileMode.Create);
			exportFormat.CreateFile(defOutput, variablesToExport, ClientId, ProjectId, sostFileName, respondantCount);
			defOutput.Close();
		}

		if (cosi)
		{
			var exportFormat = new COSIExport(questionnaireContext, variablesCache, config, encoder);
			sostFileName = _sourceFileName.Replace(".xml", ".sct");
			defOutput = new FileStream(sostFileName, FileMode.Create);
			exportFormat.CreateFile(defOutput, variablesToExport, ClientId, ProjectId, sostFileName, respondantCount);
			defOutput.Close();
		}

		// Quantum output is two files, .qax and .run, and the writer receives the .run file name.
		if (quantumAxix)
		{
			var exportFormat = new QuantumAxixExport(questionnaireContext, variablesCache, config, encoder);

			sostFileName = _sourceFileName.Replace(".xml", ".qax");
			defOutput = new FileStream(sostFileName, FileMode.Create);

			var runFileName = _sourceFileName.Replace(".xml", ".run");
			var runFile = new FileStream(runFileName, FileMode.Create);

			exportFormat.CreateFile(defOutput, runFile, variablesToExport, ClientId, ProjectId, runFileName, respondantCount);
			defOutput.Close();
			runFile.Close();
		}

		#endregion
	}

	/// <summary>
	/// The reader calls this once per respondent. The displayed-question and displayed-variable
	/// sets must be loaded, keyed by the caseId attribute, before ExportRespondent runs, because
	/// GetFieldValue reads them.
	/// </summary>
	private void OnReadRespondent(DTSXMLRespondent _respondent)
	{
		seenQuestionIds = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedQuestions(_respondent.Attributes["caseId"].Value).ToHashSet();
		seenVariableNames = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedVariables(_respondent.Attributes["caseId"].Value).ToHashSet();
		observer.ProgressPercentage = dtsXmlReader.Progress;
		Respondents?.Add(_respondent);
		ExportRespondent(_respondent);
	}

	/// <summary>
	/// Removes CR and LF so a value cannot split a record across lines. Removing them shortens the
	/// text: "a\nb" at width 4 is padded to "a\nb " and comes out as "ab ", three characters.
	/// </summary>
	private static string CleanUpString(string _value)
	{
		return _value.Replace("\r", string.Empty).Replace("\n", string.Empty);
	}

	/// <summary>
	/// Generate the text contained in a field
	/// </summary>
	private string GetFieldValue(ExportVariableInfo variable, DTSXMLRespondent _respondent, int _callIndex, bool useCalls)
	{
		var value = new StringBuilder();

		if (variable.IsSystemVariable)
		{
			//System Variable
			if (_respondent.Attributes.ContainsKey(variable.DTSVariable.Name))
			{
				string formattedValue = string.Empty;
				if (useCalls)
				{
					// With call history on, the value is taken for the given call index, which is
					// the 1-based call counter from ExportRespondent.
					formattedValue = _respondent.GetValueForCall(variable.DTSVariable, _callIndex, null);
					if (variable.DTSVariable is DTSExportVariableLastCallDate && formattedValue.Length >= 10)
					{
						// A last-call date keeps only its first ten characters with dashes
						// removed, so a "yyyy-MM-dd..." value becomes "yyyyMMdd".
						formattedValue = formattedValue.Substring(0, 10).Replace("-", "");
					}
				}
				else
				{
					formattedValue = _respondent.GetValue(variable.DTSVariable);
				}

				//If numeric, pad left, otherwise pad right to column width
				if (variable.DTSVariable is DTSExportVariableRecordNo && reducedQuestionnaireNumber)
				{
					// With reduced questionnaire numbers, the record number is zero-filled to
					// width 5 whatever its configured length.
					return FormatFieldNumeric(formattedValue, 5);
				}

				if (variable.DTSVariable.VariableDataType == Evsano.API.Enums.VariableDataType.Number)
				{
					return FormatFieldNumeric(formattedValue, variable.DTSVariable.FieldLength);
				}

				return FormatField(formattedValue, variable.DTSVariable.FieldLength);
			}

			// If the attribute is missing, the field is filled with spaces to its width.
			return FormatField("", variable.DTSVariable.FieldLength);
		}
		//Variable
		else
		{
			if (variable.VariableInfo != null)
			{
				// The dichotomize option applies only to variables marked dichotomizable; all
				// other variables keep one field per mention.
				var mustDichotomize = dichotomizeMultiple && variable.VariableInfo.IsDichotomizable;
				if (_respondent.QuestionResponses.ContainsKey(variable.DTSVariable.Name))
				{
					DTSXMLQuestionResponse qResponse = _respondent.QuestionResponses[variable.DTSVariable.Name];
					if (qResponse.Matrixs.ContainsKey(variable.Matrix))
					{
						DTSXMLMatrix matrix = qResponse.Matrixs[variable.Matrix];

						if (mustDichotomize && variable.VariableInfo.Variable.ChoiceList != null && variable.VariableInfo.Variable.ChoiceList.Choices.Count() > 0)
						{
							if (allNumericCodes && variable.VariableInfo.AllNumericChoiceCodes)
							{
								// Writes one column for each integer code from min to max. A
								// column gets "1" when any mention parses to that code, "0" when
								// the code is in the list, and a blank for gaps. With codes 1, 2,
								// 4 and the mention "4", the columns are 0, 0, blank, 1. Mentions
								// that are not integers match no column.
								for (var choiceCode = variable.VariableInfo.MinNumericCode; choiceCode <= variable.VariableInfo.MaxNumericCode; choiceCode++)
								{
									string choiceValue;
									if (matrix.Mentions.Select(m => TryGetNumericValue(m.Value.RpsContent)).Any(m => m.HasValue && m.Value == choiceCode))
									{
										choiceValue = "1";
									}
									else
									{
										choiceValue = variable.VariableInfo.NumericChoiceCodes.Contains(choiceCode) ? "0" : " ";
									}
									value.Append(FormatField(choiceValue, variable.VariableInfo.CodeWidth));
								}
							}
							else
							{
								// Writes one column per choice in list order. A match compares the
								// trimmed text without regard to case.
								foreach (IChoice choice in variable.VariableInfo.Variable.ChoiceList.Choices)
								{
									string choiceValue;
									// A choice with an empty value under the ignore-header option
									// gets width 0, so when nothing matches it, its empty string
									// adds nothing to the line.
									var emptyHeader = dichotomizeIgnoreChoiceHeader && string.IsNullOrEmpty(choice.Value);
									if (matrix.Mentions.Count == 0)
									{
										// When there are no mentions at all, each column is a
										// blank or "0", depending on the empty-if-no-answer
										// option.
										choiceValue = dichotomizeEmptyIfNoAnswer ? " " : "0";
									}
									else if (matrix.Mentions.Select(m => m.Value.RpsContent.Trim().ToLower()).Any(m => m == choice.Value.Trim().ToLower()))
									{
										choiceValue = "1";
									}
									else
									{
										choiceValue = mustDichotomize && emptyHeader ? string.Empty : "0";
									}
									value.Append(FormatField(choiceValue, emptyHeader ? 0 : variable.VariableInfo.CodeWidth));
								}
							}

							// With a viewed code configured, one more column follows the choices.
							// It is "1" when nothing was answered but the question and variable
							// were both shown, and "0" when something was answered.
							if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
							{
								string choiceValue;
								if (matrix.Mentions.Count == 0)
								{
									if (seenQuestionIds.Contains(variable.VariableInfo.Variable.QuestionId) && seenVariableNames.Contains(variable.VariableName))
									{
										choiceValue = "1";
									}
									else
									{
										choiceValue = dichotomizeEmptyIfNoAnswer ? " " : "0";
									}
								}
								else
								{
									choiceValue = "0";
								}
								value.Append(FormatField(choiceValue, variable.VariableInfo.CodeWidth));
							}
						}
						else
						{
							// Each mention slot is widened so the viewed code fits. For example, a
							// code width of 2 and the code "999" give width 3 for every slot.
							int lenght = Math.Max(variable.VariableInfo.CodeWidth, defaultViewedUnansweredQuestionCode.Length);
							for (int mentionIndex = 1; mentionIndex <= variable.VariableInfo.MaxMention; mentionIndex++)
							{
								if (matrix.Mentions.ContainsKey(mentionIndex))
								{
									DTSXMLMention mention = matrix.Mentions[mentionIndex];
									if (variable.VariableInfo.IsNumeric)
									{
										if (mention.RpsContent.Trim().Length > 0)
										{
											// The decimal count comes from the variable's
											// NumberOfDecimals setting; FormatFieldNumeric formats
											// the value only when this is above zero.
											int? decimals = questionnaireContext.Variables.GetVariableSetting<int?>(variable.VariableInfo.Variable, "NumberOfDecimals", questionnaireLanguage);
											value.Append(FormatFieldNumeric(mention.RpsContent, lenght, decimals));
										}
										else
										{
											// Whitespace-only numeric content is padded as text,
											// not zero-filled.
											value.Append(FormatField(mention.RpsContent, lenght));
										}
									}
									else
									{
										// Binary content is never written; a placeholder text
										// takes its place in the field.
										var formattedValue = variable.DTSVariable.VariableDataType == Evsano.API.Enums.VariableDataType.Binary ? "(Binary Data)" : mention.RpsContent;
										value.Append(FormatField(formattedValue, lenght));
									}
								}
								else
								{
									// An empty mention slot is blank, or holds the viewed code
									// when the variable was shown to this respondent.
									string choiceValue = " ";
									if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode) && seenQuestionIds.Contains(variable.VariableInfo.Variable.QuestionId) && seenVariableNames.Contains(variable.VariableName))
									{
										choiceValue = defaultViewedUnansweredQuestionCode;
									}
									value.Append(FormatField(choiceValue, lenght));
								}
							}
						}
					}
					else
					{
						// If the matrix is missing, the whole column width is filled with one
						// character: "0" when dichotomizing without the empty option, otherwise a
						// space.
						value.Append(mustDichotomize && !dichotomizeEmptyIfNoAnswer ? '0' : ' ', variable.VariableInfo.ColumnWidth);
					}
				}
				else
				{
					// If the variable has no response but was shown (and is not dichotomized),
					// every mention slot gets the viewed code.
					if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode) && seenQuestionIds.Contains(variable.VariableInfo.Variable.QuestionId) && seenVariableNames.Contains(variable.VariableName) && !mustDichotomize)
					{
						for (int mentionIndex = 1; mentionIndex <= variable.VariableInfo.MaxMention; mentionIndex++)
						{
							value.Append(FormatField(defaultViewedUnansweredQuestionCode, Math.Max(variable.VariableInfo.CodeWidth, defaultViewedUnansweredQuestionCode.Length)));
						}
					}
					else
					{
						value.Append(mustDichotomize && !dichotomizeEmptyIfNoAnswer ? '0' : ' ', variable.VariableInfo.ColumnWidth);
					}

					// A dichotomized variable that was shown gets an extra "1" after the filled
					// width.
					if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode) && seenQuestionIds.Contains(variable.VariableInfo.Variable.QuestionId) && seenVariableNames.Contains(variable.VariableName) && mustDichotomize)
					{
						value.Append("1");
					}
				}
			}
		}

		return value.ToString();
	}

	/// <summary>
	/// Returns the key of the first mention whose content equals the choice value exactly, with
	/// case counted, unlike the dichotomy match. It returns 0 when none matches, and callers read 0
	/// as not chosen.
	/// </summary>
	private static int GetMentionIndexOfChoice(string variableName, DTSXMLRespondent respondent, int matrixIndex, string choiceValue)
	{
		int mentionIndex = 0;
		if (respondent.QuestionResponses.ContainsKey(variableName))
		{
			DTSXMLQuestionResponse qResponse = respondent.QuestionResponses[variableName];

			if (qResponse.Matrixs.ContainsKey(matrixIndex))
			{
				var mainMatrix = qResponse.Matrixs[matrixIndex];
				var mention = mainMatrix.Mentions.FirstOrDefault(m => m.Value.RpsContent.Equals(choiceValue));

				if (!mention.Equals(default(KeyValuePair<int, DTSXMLMention>)))
				{
					mentionIndex = mention.Key;
				}
			}
		}
		return mentionIndex;
	}

	/// <summary>
	/// Returns the open-end text of one mention with CR and LF removed. The result is empty when
	/// the variable has a response but that mention is missing or has no open end, and a single
	/// space when the variable has no response at all.
	/// </summary>
	private static string GetOpenEndValue(DTSExportVariable _varToExport, DTSXMLRespondent _respondent, int _matrixIndex, int _mentionIndex)
	{
		var value = new StringBuilder();
		if (_respondent.QuestionResponses.ContainsKey(_varToExport.Name))
		{
			DTSXMLQuestionResponse qResponse = _respondent.QuestionResponses[_varToExport.Name];
			var matrix = "";
			if (qResponse.Matrixs.ContainsKey(_matrixIndex) && qResponse.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
			{
				matrix = qResponse.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd;
			}

			if (matrix != null)
			{
				value.Append(CleanUpString(matrix));
			}

			return value.ToString();
		}

		value.Append(' ');

		return value.ToString();
	}

	/// <summary>
	/// Writes one set of record lines per call when call history is on and the respondent has
	/// calls, otherwise one set. Variables with PositionRecord 0 form a prefix repeated on every
	/// line, where the "#$R" marker is replaced by the record number padded to 3.
	/// </summary>
	private void ExportRespondent(DTSXMLRespondent _respondent)
	{
		respondantCount++;
		bool useCalls = true;
		int numberOfCalls = _respondent.CallCount;
		if (numberOfCalls == 0 || !callHistoric)
		{
			numberOfCalls = 1;
			useCalls = false;
		}

		for (int call = 1; call <= numberOfCalls; call++)
		{
			var dataLinePrefix = new StringBuilder();
			var dataLine = new StringBuilder();
			int currentRecordNumber = 1;

			//Write fields for non-multiple questions
			//Loop all variables for export
			var lastExportedVariable = variablesToExport.Last();
			foreach (ExportVariableInfo variable in variablesToExport)
			{
				//Generate Text for current field
				string fieldText;
				// In the prefix, the line-number variable becomes the "#$R" marker that is filled
				// in per record. Anywhere else, the fixed text "  1" is written.
				if (variable.DTSVariable is DTSExportVariableRecordLineNumber)
				{
					//Line number are written later, so we don't need to write it twice
					if (variable.DTSVariable.PositionRecord == 0)
					{
						fieldText = "#$R";
					}
					else
					{
						fieldText = "  1";
					}
				}
				else
				{
					fieldText = GetFieldValue(variable, _respondent, call, useCalls);
				}

				if (variable.DTSVariable.PositionRecord == 0)
				{
					//Prefix
					dataLinePrefix.Append(fieldText);
				}
				else
				{
					//Last variable (force line break)
					if (variable.Equals(lastExportedVariable))
					{
						// Pads with spaces so the field starts at its 1-based ColumnPosition,
						// counting the prefix. With a 3-character prefix, 4 data characters and
						// column 10, the start is 7 and 2 spaces are added.
						int startPosition = dataLine.Length + dataLinePrefix.Length;
						if (startPosition < variable.ColumnPosition - 1)
						{
							dataLine.Append(' ', variable.ColumnPosition - startPosition - 1);
						}

						// If the last variable moves to a later record, the current record is
						// written first.
						if (variable.DTSVariable.PositionRecord > currentRecordNumber)
						{
							var ldp = new StringBuilder(dataLinePrefix.ToString());
							ldp.Replace("#$R", FormatField(currentRecordNumber.ToString(), 3));
							WriteLine(ldp, dataLine);
							dataLine.Length = 0;
						}

						//Write Data
						currentRecordNumber = variable.DTSVariable.PositionRecord;
						dataLine.Append(fieldText);

						//Open ends in respondant record
						if (openEndsInRespondentRecord)
						{
							WriteOpenEndInRespondentRecord(dataLine, _respondent, variable);
						}

						var ldp2 = new StringBuilder(dataLinePrefix.ToString());
						ldp2.Replace("#$R", FormatField(currentRecordNumber.ToString(), 3));
						WriteLine(ldp2, dataLine);
					}
					else
					{
						//Different Record
						if (variable.DTSVariable.PositionRecord > currentRecordNumber)
						{
							var dataLinePrefix2 = new StringBuilder(dataLinePrefix.ToString());
							dataLinePrefix2.Replace("#$R", FormatField(currentRecordNumber.ToString(), 3));
							WriteLine(dataLinePrefix2, dataLine);
							currentRecordNumber = variable.DTSVariable.PositionRecord;
							dataLine.Length = 0;
							// After the reset, the start position is just the prefix length, so
							// padding runs up to the column counted from the line start.
							int startPosition = dataLine.Length + dataLinePrefix.Length;
							if (startPosition < variable.ColumnPosition - 1)
							{
								dataLine.Append(' ', variable.ColumnPosition - startPosition - 1);
							}

							dataLine.Append(fieldText);

							//Open ends in Respondent Record
							if (openEndsInRespondentRecord)
							{
								WriteOpenEndInRespondentRecord(dataLine, _respondent, variable);
							}
						}
						//Same Record
						else
						{
							// If earlier text, such as appended open ends, already passes this
							// column, no padding is added and the field follows directly, shifting
							// the rest of the line.
							int startPosition = dataLine.Length + dataLinePrefix.Length;
							if (startPosition < variable.ColumnPosition - 1)
							{
								dataLine.Append(' ', variable.ColumnPosition - startPosition - 1);
							}

							dataLine.Append(fieldText);

							//Open ends in Respondent Record
							if (openEndsInRespondentRecord)
							{
								WriteOpenEndInRespondentRecord(dataLine, _respondent, variable);
							}
						}
					}
				}
			}

			//Write openEnds
			if (openEnds && !openEndsInRespondentRecord)
			{
				//for each variable check for all open ends
				foreach (ExportVariableInfo variable in variablesToExport)
				{
					if (!variable.IsSystemVariable && variable.VariableInfo != null && variable.VariableInfo.Variable != null && variable.VariableInfo.Variable.HasOpenEnd)
					{
						for (var mentionIndex = 1; mentionIndex <= variable.VariableInfo.MaxMention; mentionIndex++)
						{
							string openEnd = GetOpenEndValue(variable.DTSVariable, _respondent, variable.Matrix, mentionIndex).Replace("\r", string.Empty).Replace("\n", string.Empty);
							WriteLine(new StringBuilder(), new StringBuilder(openEnd));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Appends open-end texts right after the variable's field. First come the chosen choices that
	/// allow an open end, in position order; then mention 1 for OpenEndAnswer, or for AutoComplete
	/// with InvalidAsOpenEnd; then mention 1 for grid types. Empty or whitespace texts add nothing,
	/// so line length can differ between respondents.
	/// </summary>
	private void WriteOpenEndInRespondentRecord(StringBuilder _dataLine, DTSXMLRespondent _respondent, ExportVariableInfo exportVariable)
	{
		if (!exportVariable.IsSystemVariable && exportVariable.VariableInfo != null && exportVariable.VariableInfo.Variable != null && exportVariable.VariableInfo.Variable.HasOpenEnd)
		{
			var question = exportVariable.VariableInfo.Variable.Question;

			if (exportVariable.VariableInfo.Variable.ChoiceList != null)
			{
				foreach (var choice in exportVariable.VariableInfo.Variable.ChoiceList.Choices.OrderBy(c => c.Position))
				{
					if (choice.OpenEnd != Evsano.API.Enums.OpenEndType.None)
					{
						int mentionIndex = GetMentionIndexOfChoice(exportVariable.DTSVariable.Name, _respondent, exportVariable.Matrix, choice.Value);
						if (mentionIndex > 0)
						{
							var e = GetOpenEndValue(exportVariable.DTSVariable, _respondent, exportVariable.Matrix, mentionIndex);
							if (!string.IsNullOrWhiteSpace(e))
							{
								// Each choice's open end is cut or padded to its own maximum
								// length, or 255 when none is set.
								_dataLine.Append(FormatField(e, choice.OpenEndMaxLength ?? 255));
							}
						}
					}
				}
			}

			if (question.Type.Name == "OpenEndAnswer" || (question.Type.Name == "AutoComplete" && question.GetSetting<bool>("InvalidAsOpenEnd")))
			{
				var e = GetOpenEndValue(exportVariable.DTSVariable, _respondent, exportVariable.Matrix, 1);
				if (!string.IsNullOrWhiteSpace(e))
				{
					int maxAnswerLength = 255;

					if (question.Type.Name == "OpenEndAnswer")
					{
						// Only OpenEndAnswer takes its width from MaxAnswerLength; AutoComplete
						// keeps 255.
						maxAnswerLength = question.GetSetting<int?>("MaxAnswerLength") ?? 255;

					}
					_dataLine.Append(FormatField(e, maxAnswerLength));
				}
			}

			if (question.Type.Name == "ChoiceGrid" || question.Type.Name == "HybridGrid" || question.Type.Name == "ImageChoiceGrid")
			{
				var e = GetOpenEndValue(exportVariable.DTSVariable, _respondent, exportVariable.Matrix, 1);
				if (!string.IsNullOrWhiteSpace(e))
				{
					int maxAnswerLength = questionnaireContext.Variables.GetVariableOpenEndsLength(exportVariable.VariableInfo.Variable, questionnaireLanguage, 255);
					_dataLine.Append(FormatField(e, maxAnswerLength));
				}
			}
		}
	}

	#region File utils

	/// <summary>
	/// Joins the prefix and data, encodes them with the output encoding and ends the line with an
	/// encoded CRLF. Flushing after each line puts every record on the stream as soon as it is
	/// written.
	/// </summary>
	private void WriteLine(StringBuilder _dataLinePrefix, StringBuilder _dataLine)
	{
		var completeLine = new StringBuilder();
		completeLine.Append(_dataLinePrefix);
		completeLine.Append(_dataLine);

		var generatedBytes = encoder.GetBytes(completeLine.ToString());
		outputStream.Write(generatedBytes, 0, generatedBytes.Length);
		//Write end of line
		var endOfLineBytes = encoder.GetBytes("\r\n");
		outputStream.Write(endOfLineBytes, 0, endOfLineBytes.Length);
		outputStream.Flush();
	}

	#region Encoding
	private void CreateEncoder()
	{
		encoder = Encoding.GetEncoding(outputEncoding);
	}

	#endregion

	#endregion

	#region DTSBaseTask Members

	/// <summary>
	/// Identifies this task as the TXT export format.
	/// </summary>
	public override string SupportedFormat => "TXT";

	/// <summary>
	/// Exposes the base configuration as the export configuration type; Execute reads the export
	/// variable list through it.
	/// </summary>
	public DTSBaseExportTaskConfiguration ExportTaskConfiguration => (DTSBaseExportTaskConfiguration)config;

	#endregion

	/// <summary>
	/// Uses int.TryParse, so surrounding whitespace and leading zeros are accepted: " 04 " gives 4,
	/// and "4.0" gives null.
	/// </summary>
	private static int? TryGetNumericValue(string value)
	{
		if (!int.TryParse(value, out var numericValue))
		{
			return null;
		}
		return numericValue;
	}

	public static bool IsNumeric(string _inputData)
	{
		return int.TryParse(_inputData, out _);
	}

	/// <summary>
	/// Cuts to the width and then pads right; "ABCDE" at width 3 becomes "ABC", and "AB" at width 4
	/// becomes "AB  ". Width 0 leaves the value unchanged.
	/// </summary>
	private static string FormatField(string _value, int _fieldLength)
	{
		if (_fieldLength > 0 && _value.Length > _fieldLength)
		{
			_value = _value.Substring(0, _fieldLength);
		}

		//Blank at the end
		_value = _value.PadRight(_fieldLength);

		return CleanUpString(_value);
	}

	/// <summary>
	/// Cuts to the width, then, if the value parses as a double and decimals is above zero, formats
	/// it with that many decimals. It then pads left with zeros for values of zero or more, and
	/// with spaces for negatives: "7" at width 3 becomes "007", and "-5" at width 4 becomes "  -5".
	/// Text that does not parse counts as 0 and is zero-filled.
	/// </summary>
	private static string FormatFieldNumeric(string _value, int _fieldLength, int? decimals = null)
	{
		if (_fieldLength > 0 && _value.Length > _fieldLength)
		{
			_value = _value.Substring(0, _fieldLength);
		}

		var isNumeric = double.TryParse(_value, out double value);

		//format decimals if any
		if (decimals is > 0 && isNumeric)
		{
			_value = value.ToString("F" + decimals.ToString());
		}

		//zero if value is >= 0, otherwise it will be a space
		_value = _value.PadLeft(_fieldLength, value >= 0 ? '0' : ' ');

		return _value;
	}
	}
}
