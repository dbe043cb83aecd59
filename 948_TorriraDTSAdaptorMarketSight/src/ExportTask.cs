/*
 * Builds a data file in .sav format from a survey's XML respondent export and uploads it, along
 * with the exported respondent ids, to a remote data-set service through an integration proxy.
 * Execute first takes an exclusive per-project lock inside a SQL transaction. It then either
 * writes a new dictionary with WriteHeader or reopens the stored .sav bytes for append. Next it
 * streams respondents from the XML reader, and ExportRespondent writes one case per call.
 * WriteHeader and the data writers build the same variable names from the same export-variable
 * order and the occurrence counts in _extractedVarEntriesCount, so both sides must change
 * together. Once the writer is closed, the file is uploaded and the transaction is committed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Torrira.Business;
using Torrira.Business.BusinessProcess;
using Torrira.Business.Enums;
using Torrira.Business.Questionnaire;
using Torrira.Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Configuration;
using Torrira.DTS.SPSS;
using Torrira.Service;
using Torrira.Service.IntegrationService.Proxies;

namespace Torrira.DTS.Adaptor.MarketSight
{
	public class ExportTask : DTSBaseTask, IDTSExportTask, IDTSTask
	{
		#region Members

		string selectedLanguage;
		/// <summary>
		/// Only has an effect for questions that IsDichotomizable accepts; for those, WriteHeader
		/// and ExportMultipleMentionDichotomized use one 0/1 column per choice instead of one
		/// column per mention.
		/// </summary>
		bool dichotomizedMultiple = false;//will export a 'record' containing X columns (for each question = answer) 

		bool callHistoric;
		bool openEnds;
		/// <summary>
		/// When true, numeric blanks are written as -9998 and unparsable numeric text as -9999, and
		/// WriteHeader declares both values as missing values for numeric question columns.
		/// </summary>
		bool replaceEmtptyFieldsWithMinus9998And9999Value;
		bool exportDummyWeight;
		/// <summary>
		/// Execute always sets this to true. It switches record number and last call date to the
		/// fixed names below, makes the choice suffix "_", writes several system variables as
		/// numbers, and makes WriteHeader add a WEIGHT column.
		/// </summary>
		bool dapresyDataFormat;
		/// <summary>
		/// Execute always sets this to true, which makes InitDichotomizedFields return without
		/// writing anything.
		/// </summary>
		bool dichotomizedEmptyIfNoAnswer;
		const string DAPRESY_VAR_RESPONDENTID = "RespondentId";
		const string DAPRESY_VAR_RESPONSEDATE = "ResponseDate";
		Torrira.Data.DBQuestionnaire dBQuestionnaire;
		const string SUFFIXE_MATRICE = "R";
		const string SUFFIXE_MENTION = "M";
		const string SUFFIXE_CHOIX = "C";
		const string SUFFIXE_OPENENDS = "O";
		/// <summary>
		/// Written by WriteNumericalValue for text that does not parse as a number, and declared as
		/// the first discrete missing value in the header.
		/// </summary>
		const double MISSING_VALUE = (double)-9999;
		const double MISSING_VALUE_BLANK = (double)-9998;
		const double MISSING_DICHOTOMIZED_VALUE_BLANK = (double)-1;
		/// <summary>
		/// Length limit applied to variable labels in WriteHeader; dichotomized labels use a lower
		/// limit first so the choice text still fits.
		/// </summary>
		const int SAV_LABEL_MAXLENGTH = 256;
		bool stripHtml;
		bool isExportAllFields;
		DTSExportVariables desiredExportVariables;
		int spssFilehandle = -1;
		const string REPLACEEMPTYFIELDS_PARAM = "ReplaceEmptyWithMinus9999And9998";
		/// <summary>
		/// Added when an alias appears more than once in the export list, followed by the 1-based
		/// occurrence number, e.g. "Q1_OcC2" for the second Q1 entry.
		/// </summary>
		const string PREFIXE_FIELDOCCURENCE = "_OcC";
		const string UNDERSCORE = "_";
		const string _lastCallDateformat = "yyyyMMdd";
		const string EXTRACTALLFIELDS_PARAM = "ExtractAllFields";
		string spssVersion;
		SpssController spssCtrl;
		bool dichotomizedMultipleWithMissing;
		/// <summary>
		/// Set to "index" when the configuration leaves it empty; any other value makes
		/// dichotomized columns take the choice code instead of the 1-based choice position.
		/// </summary>
		string dichotomizedHeaderChoice;
		/// <summary>
		/// Holds the respondents exported in this run; OnReadRespondent uses it to skip duplicates,
		/// and its ids are sent after the upload.
		/// </summary>
		IDTSRespondentSet respondents;

		/// <summary>
		/// Because Execute fixes dapresyDataFormat to true, dichotomized columns are named like
		/// "Q5_3" rather than "Q5C3".
		/// </summary>
		private string GetChoiceSuffix()
		{
			if (dapresyDataFormat)
				return UNDERSCORE;
			return SUFFIXE_CHOIX;
		}


		#endregion

		#region IDTSExportTask Membres
		/// <summary>
		/// Number of times each alias appears in the export variable list, filled once per run by
		/// GetVariablesEntriesCount; a count above 1 triggers the _OcC suffix in both the header
		/// and the data.
		/// </summary>
		Dictionary<string, int> _extractedVarEntriesCount = new Dictionary<string, int>();
		/// <summary>
		/// Per-run cache for IsAllNumericChoiceCode keyed by question alias; Execute recreates it
		/// and the finally block clears it.
		/// </summary>
		Dictionary<string, bool> cachedIsNumericQuestion = new Dictionary<string, bool>();
		public ExportTask()
		{
		}
		public override string SupportedFormat { get { return "sav"; } }
		public DTSBaseExportTaskConfiguration ExportTaskConfiguration { get { return (DTSBaseExportTaskConfiguration)config; } }
		/// <summary>
		/// Reports its result through _observer and does not rethrow errors from the export itself.
		/// _output is closed without being written; the .sav file lives next to _sourceFileName,
		/// e.g. "x.xml" becomes "x.sav".
		/// </summary>
		public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
		{
			Initialize(_config, _observer);

			// These three settings are fixed here rather than read from the configuration;
			// exportDummyWeight is switched on later by WriteHeader only when a new dictionary is
			// written.
			dapresyDataFormat = true;
			exportDummyWeight = false;
			dichotomizedEmptyIfNoAnswer = true;
			selectedLanguage = this.config.GetParameter("SelectedLanguage");
			callHistoric = this.config.GetBoolParameter("IncludeCallHistory", false);
			openEnds = this.config.GetBoolParameter("IncludeOpenEnds", true);
			dichotomizedMultiple = this.config.GetBoolParameter("DichotomizedMultiple", false);
			stripHtml = this.config.GetBoolParameter("StripHtml", true);
			dichotomizedMultipleWithMissing = this.config.GetBoolParameter("DichotomizedMultipleWithMissing", false);
			isExportAllFields = _config.GetBoolParameter(EXTRACTALLFIELDS_PARAM, false);
			// With ExtractAllFields every available variable is exported; otherwise the configured
			// list is used, and its order decides the column order.
			desiredExportVariables = isExportAllFields ? GetAllVariables() : ExportTaskConfiguration.ExportVariables;
			dichotomizedHeaderChoice = this.config.GetParameter("DichotomizedHeaderChoice");
			if (string.IsNullOrEmpty(dichotomizedHeaderChoice))
			{
				dichotomizedHeaderChoice = "index";
			}
			// Only "10" and "16" are accepted by the switch below; any other value makes the
			// export fail with an error reported to the observer.
			spssVersion = this.config.GetStringParameter("SpssVersion", "16");
			cachedIsNumericQuestion = new Dictionary<string, bool>();
			replaceEmtptyFieldsWithMinus9998And9999Value = this.config.GetBoolParameter(REPLACEEMPTYFIELDS_PARAM, false);
			// Starts empty; when the export is not raw data it is replaced below by a set seeded
			// with the ids already in the remote data set.
			respondents = new DTSRespondentSet();
			DirectoryServer.IVxSQLServer SqlServer = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetPrimarySqlServer();

			using (SqlConnection conn = new SqlConnection(SqlServer.SqlServer.GetConnectionString(SqlServer.SystemDatabase, true)))
			{
				conn.Open();

				// The transaction scopes the application lock. It is committed only after the
				// upload, so the lock covers the whole export, including the upload.
				using (SqlTransaction transaction = conn.BeginTransaction())
				{
					try
					{
						// Throws when the lock cannot be granted, so a second export of the same
						// project fails here and reports through the catch below.
						GetAppLock(conn, transaction);

						
						// The writer must exist before CreateSpssFile or AppendSpssFile opens the
						// file.
						switch (spssVersion)
						{
							case "10":
								spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV10);
								break;
							case "16":
								spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV16);
								break;
							default:
								throw new Exception(
									"Unrecognized SPSSIO Version! The version " + spssVersion + " is not supported!");
						}

						if (_output != null)
							_output.Close();

						// The questionnaire must be loaded before GetVariablesEntriesCount, which
						// resolves each non-system variable to a question.
						dBQuestionnaire = Torrira.Data.QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);
						// Falls back to the questionnaire's primary language for labels when no
						// language is configured.
						if (string.IsNullOrWhiteSpace(selectedLanguage))
							selectedLanguage = dBQuestionnaire.PrimaryLanguage;
						_extractedVarEntriesCount = GetVariablesEntriesCount(desiredExportVariables);
						// A new dictionary is written when only the data dictionary is requested
						// or no stored file exists. Otherwise the stored .sav bytes are written to
						// disk and reopened for append, so earlier cases and the existing header
						// are kept.
						if (_config.ExportType == MarketSightExtractionType.DataDictionaryOnly || _config.DatasetMetaData == null)
						{
							//Create spss file...
							CreateSpssFile(_sourceFileName, _config.ProjectId);
						}
						else
						{
							var spssFile = _sourceFileName.Replace(".xml", ".sav");
							File.WriteAllBytes(spssFile, _config.DatasetMetaData);
							AppendSpssFile(spssFile);
						}

						if (_config.ExportType != MarketSightExtractionType.DataDictionaryOnly)
						{
							// Unless raw data is requested, the ids already held by the remote
							// data set seed the respondent set, so OnReadRespondent writes only
							// respondents whose Add returns true.
							if (!_config.ExportType.HasFlag(MarketSightExtractionType.MarketSightRawData))
							{
								respondents = new RespondentSet(respondents, GetMarketSightDataSetRespondents());
							}

							// Read raises OnRespondentRead once per respondent while it runs, so
							// every case is written before Read returns.
							DTSXMLReader xml = new DTSXMLReader(_sourceFileName.ToLower().Replace(".sav", ".xml"));
							xml.OnRespondentRead += OnReadRespondent;
							xml.Read();
							// Any status other than Finished is reported with the reader's last
							// exception; cases written before the failure stay in the file, but
							// the upload below is skipped.
							if (xml.Status == DTSXMLReader.DTSXMLReaderStatus.Finished)
							{
								_observer.Success = true;
							}
							else
							{
								_observer.Success = false;
								_observer.Error = new DTSTaskException(xml.LastException.Message, xml.LastException);
							}
							xml.OnRespondentRead -= OnReadRespondent;
							xml.Close();
						}
						else
						{
							_observer.Success = true;
						}
					}
					catch (Exception exc)
					{
						_observer.Success = false;
						_observer.Error = new DTSTaskException(exc.Message, exc);
					}
					finally
					{
						// Clears the per-run state so that a reused instance starts clean on its
						// next Execute.
						dBQuestionnaire = null;
						_extractedVarEntriesCount.Clear();
						desiredExportVariables = null;
						cachedIsNumericQuestion.Clear();
					}
					_observer.TerminatedOn = DateTime.Now;
					_observer.ProgressPercentage = 100;
					// The writer must be closed before the upload because UpdateMarkeSightDataSet
					// reads the finished file from disk.
					if (spssCtrl != null)
					{
						spssCtrl.CloseWrite();
						spssCtrl = null;
					}
					// The upload happens only on success; an exception thrown here leaves the
					// using block without a commit, and disposing the transaction rolls it back.
					if (_observer.Success)
					{
						string spssFile = _sourceFileName.Replace(".xml", ".sav");
						UpdateMarkeSightDataSet(spssFile, _config.ExportType);
					}
					// Committing ends the transaction, which releases the lock requested with the
					// "Transaction" owner.
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// The lock name contains the project id, so only exports of the same project exclude each
		/// other. A negative result code throws; any other result is logged and the export
		/// continues.
		/// </summary>
		private void GetAppLock(SqlConnection connection, SqlTransaction transaction)
		{
			var lockName = $"MarketSight_ExportTask_{config.ProjectId}";
			int result = new GetAppLock()
				.Execute(connection, transaction, lockName, "Exclusive", "Transaction", 0, "public");

			if (result < 0)
			{
				throw new Exception($"Could not retrieve lock \"{lockName}\". Result code: {result}");
			}
			VxLogger.Instance.LogMessage($"Lock \"{lockName}\" granted with result code: {result}");
		}

		/// <summary>
		/// Asks the remote service, through a proxy created for the project's parent company, which
		/// respondent ids its data set already holds, and returns them as a set.
		/// </summary>
		private HashSet<int> GetMarketSightDataSetRespondents()
		{
			var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
			var parentCompany = dsc.GetParentCompanyDesc((uint)config.ProjectId);
			var apiProxy = ProxyFactory.Create(ProxyType.MarketSight, parentCompany.Name);
			var respondents = apiProxy.GetMarketSightDataSetRespondents(config.ProjectId);
			return respondents.ToHashSet();
		}

		/// <summary>
		/// Collects the names of itemId's ancestors (not of itemId itself), stopping after reaching
		/// id 0 or rootId, whose name is included. Example: for item 50 with parent 40 whose parent
		/// is root 30, the result is "name30/name40".
		/// </summary>
		private string GetItemHierarchy(DirectoryServer.DirectoryServerClient dsc, uint rootId, uint itemId)
		{
			var list = new List<string>();
			do
			{
				itemId = dsc.GetItemParentId(itemId);
				var item = dsc.GetItem(itemId);
				list.Add(item.Name);

			} while (itemId > 0 && itemId != rootId);
			list.Reverse();
			return string.Join("/", list);
		}
		/// <summary>
		/// Builds a folder path from the root group returned by GetTopGroupWithKind, uploads the
		/// file bytes under the file's name, and then registers the ids in the respondent set
		/// against the returned data set id.
		/// </summary>
		private void UpdateMarkeSightDataSet(string filePath, MarketSightExtractionType type)
		{
			var dsc = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
			var parentCompany = dsc.GetParentCompanyDesc((uint)config.ProjectId);
			var rootId = dsc.GetTopGroupWithKind(parentCompany.ID, 11001u);
			// The path starts from the project's parent item, so by GetItemHierarchy's rule
			// neither the project nor its parent folder appears in it.
			var surveyPath = GetItemHierarchy(dsc, rootId, dsc.GetItemParentId((uint)config.ProjectId));
			var surveyName = Path.GetFileName(filePath);
			var apiProxy = ProxyFactory.Create(ProxyType.MarketSight, parentCompany.Name);
			int msDataSetID = apiProxy.UpdateMarkeSightDataSet(config.ProjectId, config.ProjectName, surveyPath, surveyName, File.ReadAllBytes(filePath), type);

			apiProxy.AddDatasetExtractionRespondents(msDataSetID, respondents.GetIds());
		}


		/// <summary>
		/// Counts how often each alias appears in the list: system variables by Name, questions by
		/// the resolved question alias. Example: [Q1, AGE, Q1] gives {Q1: 2, AGE: 1}. An empty list
		/// gives an empty dictionary, and a question missing from the questionnaire throws.
		/// </summary>
		private Dictionary<string, int> GetVariablesEntriesCount(DTSExportVariables _variablesToExport)
		{
			var entries = new Dictionary<string, int>();
			if (_variablesToExport.Count > 0)
			{
				foreach (DTSExportVariable variable in _variablesToExport)
				{
					string alias = string.Empty;
					if (variable is DTSExportSystemInformationVariable)
					{
						alias = variable.Name;
						if (entries.ContainsKey(alias))
							entries[alias]++;
						else
							entries.Add(alias, 1);
					}
					else
					{
						Torrira.Data.DBQuestion question = dBQuestionnaire.GetQuestionByAlias(variable.Name);
						if (question is null)
						{
							throw new Exception($"Question '{variable.Name}' was not found in the questionnaire.");
						}
						string questionAlias = question.Alias;
						if (entries.ContainsKey(questionAlias))
							entries[questionAlias]++;
						else
							entries.Add(questionAlias, 1);
					}
				}
			}
			return entries;
		}

		/// <summary>
		/// HTML is stripped from label text only when StripHtml is on, which is the default.
		/// </summary>
		private string CleanText(string text)
		{
			if (stripHtml)
			{
				return base.StripHTMLFromText(text);
			}
			return text;
		}

		/// <summary>
		/// With no set every respondent is exported; otherwise only respondents that Add accepts
		/// are written, and they are recorded in the set at the same time.
		/// </summary>
		private void OnReadRespondent(DTSXMLRespondent _respondent)
		{
			if (respondents is null || respondents.Add(_respondent))
				ExportRespondent(_respondent);
		}

		/// <summary>
		/// Writes one case per call. Example: CallCount 3 gives cases for call indexes 1, 2 and 3.
		/// A respondent with no calls still gets one case, and its system values are then read from
		/// its attributes instead of per call.
		/// </summary>
		private void ExportRespondent(DTSXMLRespondent _respondent)
		{
			bool useCalls = true;
			int calls = _respondent.CallCount;
			if (calls == 0)
			{
				calls = 1;
				useCalls = false;
			}
			for (int i = 1; i <= calls; i++)
			{
				// System variables are written first; the question variables are returned in list
				// order and handled below.
				var otherVariables = WriteSystemVariablesValues(i, _respondent, desiredExportVariables, useCalls);
				// Occurrence numbering restarts for every case and follows list order, matching
				// the numbering WriteHeader used for the column names.
				var entriesWriteProgress = new Dictionary<string, int>();
				// exportDummyWeight is true only after WriteHeader ran in this instance, so
				// appended files get no weight value.
				if (dapresyDataFormat && exportDummyWeight)
				{
					double varHandle;
					if (spssCtrl.GetVarHandle("WEIGHT", out varHandle) == ReturnCode.SPSS_OK)
					{
						WriteNumericalValue("1", varHandle);
					}
				}

				bool exportMultipleMention = false;
				foreach (DTSExportVariable systVariable in otherVariables)
				{
					Torrira.Data.DBQuestion question = dBQuestionnaire.GetQuestionByAlias(systVariable.Name);
					if (question is null)
					{
						//There should always be a matching question here as all non systeme variable should map to a Mr Survey question 
						throw new Exception($"Question '{systVariable.Name}' was not found in the questionnaire.");
					}
					exportMultipleMention = false;
					if (!(question is null))
					{
						string questionAlias = question.Alias;
						int entriesCount = 1;
						string suffixForMultipleOccurence = string.Empty;
						int occurenceCount = _extractedVarEntriesCount.ContainsKey(questionAlias) ? _extractedVarEntriesCount[questionAlias] : 0;
						if (entriesWriteProgress.ContainsKey(questionAlias))
						{
							entriesCount = entriesWriteProgress[questionAlias] + 1;
							entriesWriteProgress[questionAlias] = entriesCount;
						}
						else
						{
							entriesWriteProgress.Add(questionAlias, entriesCount);
						}
						// Only aliases listed more than once get the _OcC suffix, numbered by
						// their position among that alias's entries in this case.
						if (occurenceCount > 1)
						{
							exportMultipleMention = true;
							suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + entriesWriteProgress[questionAlias].ToString();
						}
						// Resets choice columns only in configurations where
						// dichotomizedEmptyIfNoAnswer is false.
						InitDichotomizedFields(question, suffixForMultipleOccurence);
						foreach (MatrixIndex matrixIndex in new MatrixList(question))
						{
							string exportedVariableQuestionAlias = question.Alias;
							if (exportMultipleMention)
							{
								exportedVariableQuestionAlias += suffixForMultipleOccurence;
							}
							if (question.MatrixLength > 1)
							{
								if (exportMultipleMention)
								{
									exportedVariableQuestionAlias += UNDERSCORE + matrixIndex.ToString(SUFFIXE_MATRICE, true);
								}
								else
								{
									exportedVariableQuestionAlias += matrixIndex.ToString(SUFFIXE_MATRICE, true);
								}
							}
							// Questions allowing more than one answer go through the mention or
							// dichotomized path; others get one column per matrix row.
							if (question.MaxAnswers > 1)
							{
								ExportMultipleMention(question, matrixIndex, _respondent, suffixForMultipleOccurence, i);
							}
							else
							{
								ExportSingleMention(question, matrixIndex, _respondent, suffixForMultipleOccurence, i);
							}
						}
					}
				}
				// Commits the case after all of its variables have been set; a value not set for
				// this case is not written by this method.
				spssCtrl.CommitCaseRecord();
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Truncates when the value is longer than a positive width, otherwise pads on the left.
		/// Example: width 3 turns "12345" into "123" and "7" into "  7"; width 0 returns the value
		/// unchanged.
		/// </summary>
		private static string FormatField(string _value, int _fieldLength)
		{
			if ((_fieldLength > 0) && (_value.Length > _fieldLength))
				return _value.Substring(0, _fieldLength);
			else
			{
				_value = _value.PadLeft(_fieldLength);
				return _value;
			}
		}

		/// <summary>
		/// Any width above 2 gives "---"; width 2 gives "--", and width 1 or 0 gives "-".
		/// </summary>
		private static string FormatDashSpecial(int _fieldLength)
		{
			if (_fieldLength > 2)
			{
				return "---";
			}
			return "-".PadRight(_fieldLength, '-');
		}

		/// <summary>
		/// Only a lone dash counts; callers trim the response before this test.
		/// </summary>
		private static bool IsDashSpecial(string _value)
		{
			return (_value == "-");
		}

		/// <summary>
		/// Single-answer questions keep their open end on mention 1.
		/// </summary>
		private static string GetOpenEnd(string _questionAlias, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, int _callIndex)
		{
			return GetOpenEnd(_questionAlias, _matrixIndex, 1, _respondent, _callIndex);
		}

		/// <summary>
		/// Returns an empty string when the question, matrix row or mention is absent, or when the
		/// open end is null. Line breaks become spaces so the text fits in one value; "\r\n" is
		/// replaced first so it yields one space, not two.
		/// </summary>
		private static string GetOpenEnd(string _questionAlias, MatrixIndex _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent, int _callIndex)
		{
			string openEnd = string.Empty;
			DTSXMLQuestionResponse question = _respondent.GetQuestionResponse(_questionAlias, _callIndex);
			if (!(question is null))
			{
				if (question.Matrixs.ContainsKey(_matrixIndex.Value))
				{
					if (question.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex))
					{
						openEnd = question.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsOpenEnd;
					}
				}
			}
			if (openEnd is null)
			{
				openEnd = "";
			}
			if (openEnd.Length > 0)
			{
				openEnd = openEnd.Replace("\r\n", " ");
				openEnd = openEnd.Replace("\r", " ");
				openEnd = openEnd.Replace("\n", " ");
			}
			return openEnd;
		}

		/// <summary>
		/// Pre-fills choice columns with -9998, but only when dichotomizing is on, the question
		/// qualifies and dichotomizedEmptyIfNoAnswer is false; Execute sets that last flag to true.
		/// </summary>
		private void InitDichotomizedFields(Torrira.Data.DBQuestion _dbQuestion, string _suffixeToAdd)
		{
			if (!(dichotomizedMultiple && IsDichotomizable(_dbQuestion)) || dichotomizedEmptyIfNoAnswer)
			{
				return;
			}
			for (int mentionIndex = 1; mentionIndex <= _dbQuestion.ChoiceCount; mentionIndex++)
			{
				double varHandle;
				string varName = _dbQuestion.Alias;

				if (_suffixeToAdd != string.Empty)
				{
					varName += _suffixeToAdd + UNDERSCORE;
				}

				varName += GetChoiceSuffix() + mentionIndex.ToString();
				if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
				{
					spssCtrl.SetValueNumeric(varHandle, MISSING_VALUE_BLANK);
				}
			}
		}

		/// <summary>
		/// Returns true only when none of the question's mentions matches a choice code through
		/// GetCodeIndex; an unanswered question or unknown codes both give true.
		/// </summary>
		private static bool IsAllMentionAreMissing(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			for (int mentionIndex = 1; mentionIndex <= _dbQuestion.MaxAnswers; mentionIndex++)
			{
				string mentionValue = FormatField(GetResponseValue(_dbQuestion.Alias, _matrixIndex, (int)mentionIndex, _respondent, _callIndex).Trim(), _dbQuestion.CodeWidth);

				if (GetCodeIndex(_dbQuestion, mentionValue) > -1)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Runs in two passes. First every choice column gets 0, or -9998 when missing values are
		/// enabled and no mention matched. Then each matched mention sets its column to 1. Names
		/// that have no column in the file are skipped because GetVarHandle does not return OK.
		/// </summary>
		private void ExportMultipleMentionDichotomized(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			var isMentionMissing = false;
			//Detecting if all the mentions are missing
			if (dichotomizedMultipleWithMissing)
			{
				isMentionMissing = IsAllMentionAreMissing(_dbQuestion, _matrixIndex, _respondent, _suffixForMultipleOccurence, _callIndex);
			}

			double value = 0;
			if (isMentionMissing)
			{
				value = MISSING_VALUE_BLANK;
			}

			double varHandle;

			string matrixString = _dbQuestion.MatrixLength > 1 ? _matrixIndex.ToString(SUFFIXE_MATRICE, true) : "";

			string varName;
			string headerHandle = "";//depending on dichotomizedHeaderChoice which can be 'index' or 'label'

			//Writing the default values (all the choices gets 0 if no matrix or no mention)
			for (int j = 0; j <= _dbQuestion.ChoiceCount; j++)
			{
				if (dichotomizedHeaderChoice == "index")
				{
					headerHandle = j.ToString();
				}
				else
				{
					headerHandle = _dbQuestion.GetChoiceCode(j);
					if (IsEmptyDichotomizeCode(headerHandle.Trim()))
					{
						continue;
					}
				}
				if (_suffixForMultipleOccurence != string.Empty)
				{
					//a_OcC1_C1
					varName = _dbQuestion.Alias + _suffixForMultipleOccurence + UNDERSCORE + matrixString + GetChoiceSuffix() + headerHandle;
				}
				else
				{
					varName = _dbQuestion.Alias + matrixString + GetChoiceSuffix() + headerHandle;
				}
				if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
				{
					spssCtrl.SetValueNumeric(varHandle, value);
				}
			}

			//Write the 1 when choices are selected
			for (int mentionIndex = 1; mentionIndex <= _dbQuestion.MaxAnswers; mentionIndex++)
			{
				string mentionValue = FormatField(GetResponseValue(_dbQuestion.Alias, _matrixIndex, (int)mentionIndex, _respondent, _callIndex).Trim(), _dbQuestion.CodeWidth);
				// GetCodeIndex returns the 1-based choice position, which is the same number used
				// for the column name in index mode.
				int _code = GetCodeIndex(_dbQuestion, mentionValue);
				if (_code > -1)
				{
					//get the header(by index or by code) for this member
					if (dichotomizedHeaderChoice == "index")
					{
						headerHandle = _code.ToString();
					}
					else
					{
						headerHandle = mentionValue;
						if (IsEmptyDichotomizeCode(headerHandle.Trim()))
						{
							continue;
						}
					}
					if (_suffixForMultipleOccurence != string.Empty)
					{
						varName = _dbQuestion.Alias + _suffixForMultipleOccurence + UNDERSCORE + matrixString + GetChoiceSuffix() + headerHandle;
					}
					else
					{
						varName = _dbQuestion.Alias + matrixString + GetChoiceSuffix() + headerHandle;
					}
					if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
					{
						spssCtrl.SetValueNumeric(varHandle, 1);
					}
				}
				// Called for every mention, but WriteDichotomizedOpenEnd ignores mentions that
				// matched no choice.
				WriteDichotomizedOpenEnd(_dbQuestion, _matrixIndex, (int)mentionIndex, _code, _respondent, _suffixForMultipleOccurence, _callIndex);
			}
		}

		/// <summary>
		/// The column name is alias, occurrence suffix and "_" when repeated, the matrix suffix
		/// when there are several rows, then "O". Example: "Q7O" for a plain question.
		/// </summary>
		private void WriteOpenEnd(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			WriteOpenEnd(_dbQuestion, _dbQuestion.Alias + _suffixForMultipleOccurence + (_suffixForMultipleOccurence != string.Empty ? UNDERSCORE : "") + ((_dbQuestion.MatrixLength > 1) ? _matrixIndex.ToString(SUFFIXE_MATRICE, true) : "") + SUFFIXE_OPENENDS, GetOpenEnd(_dbQuestion.Alias, _matrixIndex, _respondent, _callIndex));
		}

		/// <summary>
		/// Same naming as the single-answer form, with "M" and the mention number before "O".
		/// Example: "Q7M2O" for mention 2.
		/// </summary>
		private void WriteOpenEnd(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			WriteOpenEnd(_dbQuestion, _dbQuestion.Alias + _suffixForMultipleOccurence + (_suffixForMultipleOccurence != string.Empty ? UNDERSCORE : "") + ((_dbQuestion.MatrixLength > 1) ? _matrixIndex.ToString(SUFFIXE_MATRICE, true) : "") + SUFFIXE_MENTION + _mentionIndex.ToString() + SUFFIXE_OPENENDS, GetOpenEnd(_dbQuestion.Alias, _matrixIndex, _mentionIndex, _respondent, _callIndex));
		}

		/// <summary>
		/// Writes only when open ends are enabled, the question has open ends and the text is not
		/// empty. Text already in the column for this case is kept, and the new text is appended
		/// after a space.
		/// </summary>
		private void WriteOpenEnd(Torrira.Data.DBQuestion _dbQuestion, string _variableName, string _openEnd)
		{
			if (openEnds && _dbQuestion.HasOpenEnds && !string.IsNullOrEmpty(_openEnd))
			{
				double varHandle;
				ReturnCode returnCode = spssCtrl.GetVarHandle(_variableName, out varHandle);
				string _val_old = string.Empty;
				spssCtrl.GetValueChar(varHandle, out _val_old);
				if (!string.IsNullOrEmpty(_val_old))
				{
					_openEnd = _val_old + " " + _openEnd;
				}

				if (returnCode == ReturnCode.SPSS_OK)
				{
					spssCtrl.SetValueChar(varHandle, _openEnd);
				}
			}
		}

		/// <summary>
		/// Skips mentions with no matching choice (-1). Otherwise the open end goes to the choice's
		/// column name plus "O", which is the name WriteHeader gives the open-end column of a
		/// dichotomized choice.
		/// </summary>
		private void WriteDichotomizedOpenEnd(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, int _mentionIndex, int _responseCode, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			if (_responseCode < 1)
			{
				return;
			}
			string headerHandle = "";
			if (dichotomizedHeaderChoice == "index")
			{
				headerHandle = _responseCode.ToString();
			}
			else
			{
				// _responseCode is 1-based and GetChoiceCode is 0-based, hence the -1.
				headerHandle = _dbQuestion.GetChoiceCode(_responseCode - 1);
			}
			WriteOpenEnd(_dbQuestion, _dbQuestion.Alias + _suffixForMultipleOccurence + (_suffixForMultipleOccurence != string.Empty ? UNDERSCORE : "") + ((_dbQuestion.MatrixLength > 1) ? _matrixIndex.ToString(SUFFIXE_MATRICE, true) : "") + GetChoiceSuffix() + headerHandle + SUFFIXE_OPENENDS, GetOpenEnd(_dbQuestion.Alias, _matrixIndex, _mentionIndex, _respondent, _callIndex));
		}

		/// <summary>
		/// Single-answer value goes to the alias column, extended by the occurrence and matrix
		/// suffixes when these apply. A lone dash is written as dashes only in character columns,
		/// and it skips the open end.
		/// </summary>
		private void ExportSingleMention(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			bool isNumericQuestion = IsNumericQuestion(_dbQuestion);
			double varHandle;
			string varName = _dbQuestion.Alias + _suffixForMultipleOccurence;
			if (_dbQuestion.MatrixLength > 0)
			{
				if (_suffixForMultipleOccurence != string.Empty)
				{
					varName += UNDERSCORE + _matrixIndex.ToString(SUFFIXE_MATRICE, true);
				}
				else
				{
					varName += _matrixIndex.ToString(SUFFIXE_MATRICE, true);
				}
			}
			string mentionResponseString = GetResponseValue(_dbQuestion.Alias, _matrixIndex, _respondent, _callIndex).Trim();
			if (IsDashSpecial(mentionResponseString))
			{
				if (!isNumericQuestion)
				{
					if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
					{
						spssCtrl.SetValueChar(varHandle, FormatDashSpecial(_dbQuestion.CodeWidth));
					}
				}
				return;
			}
			// Numeric questions are parsed into numbers, with WriteNumericalValue applying the
			// missing-value rules; character questions keep the trimmed response text.
			if (isNumericQuestion)
			{
				if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
				{
					WriteNumericalValue(mentionResponseString, varHandle);
				}
			}
			else
			{
				if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
				{
					spssCtrl.SetValueChar(varHandle, mentionResponseString);
				}
			}
			WriteOpenEnd(_dbQuestion, _matrixIndex, _respondent, _suffixForMultipleOccurence, _callIndex);
		}

		/// <summary>
		/// Without dichotomizing, each mention gets its own column. Example: "Q3M2" for mention 2,
		/// or "Q3_OcC1_M2" for the first of repeated Q3 entries. Values are padded or truncated to
		/// the question's code width before they are written.
		/// </summary>
		private void ExportMultipleMention(Torrira.Data.DBQuestion _dbQuestion, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence, int _callIndex)
		{
			//If dichotomized multiple and question is dichotomizable
			if (dichotomizedMultiple && IsDichotomizable(_dbQuestion))
			{
				ExportMultipleMentionDichotomized(_dbQuestion, _matrixIndex, _respondent, _suffixForMultipleOccurence, _callIndex);
				return;
			}
			bool isNumericQuestion = IsNumericQuestion(_dbQuestion);
			for (int mentionIndex = 1; mentionIndex <= _dbQuestion.MaxAnswers; mentionIndex++)
			{
				double varHandle;
				string varName = _dbQuestion.Alias;
				if (_dbQuestion.MatrixLength > 0)
				{
					if (_suffixForMultipleOccurence != string.Empty)
					{
						varName += _suffixForMultipleOccurence + UNDERSCORE + _matrixIndex.ToString(SUFFIXE_MATRICE, true);
					}
					else
					{
						varName += _matrixIndex.ToString(SUFFIXE_MATRICE, true);
					}

					varName += SUFFIXE_MENTION + mentionIndex.ToString();
				}
				else if (_suffixForMultipleOccurence != string.Empty)
				{
					varName += _suffixForMultipleOccurence + UNDERSCORE + SUFFIXE_MENTION + mentionIndex.ToString();
				}
				else
				{
					varName += SUFFIXE_MENTION + mentionIndex.ToString();
				}
				string mentionResponse = GetResponseValue(_dbQuestion.Alias, _matrixIndex, (int)mentionIndex, _respondent, _callIndex).Trim();
				bool isDash = IsDashSpecial(mentionResponse);

				string mentionResponseString = FormatField(mentionResponse, _dbQuestion.CodeWidth);
				if (spssCtrl.GetVarHandle(varName, out varHandle) == ReturnCode.SPSS_OK)
				{
					if (isDash)
					{
						if (!isNumericQuestion)
						{
							spssCtrl.SetValueChar(varHandle, FormatDashSpecial(_dbQuestion.CodeWidth));
						}
						return;
					}
					else
					{
						if (isNumericQuestion)
						{
							WriteNumericalValue(mentionResponseString.Trim(), varHandle);
						}
						else
						{
							spssCtrl.SetValueChar(varHandle, mentionResponseString);
						}
					}
				}
				WriteOpenEnd(_dbQuestion, _matrixIndex, mentionIndex, _respondent, _suffixForMultipleOccurence, _callIndex);
			}
		}

		/// <summary>
		/// Empty text becomes -9998 and unparsable text becomes -9999, but only when
		/// ReplaceEmptyWithMinus9999And9998 is on; otherwise nothing is written for that value.
		/// </summary>
		private void WriteNumericalValue(string _rpsContent, double _varHandle)
		{
			if (!(_rpsContent is null) && (_rpsContent.Trim().Length == 0))
			{
				if (this.replaceEmtptyFieldsWithMinus9998And9999Value)
				{
					spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE_BLANK);//-9998
				}
			}
			else
			{
				double doubleValue;
				if (TryParseDouble(_rpsContent, out doubleValue))
				{
					spssCtrl.SetValueNumeric(_varHandle, doubleValue);
				}
				else
				{
					if (this.replaceEmtptyFieldsWithMinus9998And9999Value)
					{
						spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE);//-9999
					}
				}
			}
		}

		/// <summary>
		/// Compares trimmed, lower-cased text with each choice code and returns the 1-based
		/// position of the first match, or -1. Example: codes "01", "02", "03" with mention " 02"
		/// give 2.
		/// </summary>
		private static int GetCodeIndex(Torrira.Data.DBQuestion _dbQuestion, string _mentionValue)
		{
			string var = _mentionValue.Trim().ToLower();
			for (int i = 0; i < _dbQuestion.ChoiceCount; i++)
			{
				if (var == _dbQuestion.GetChoiceCode(i).Trim().ToLower())
				{
					return i + 1;
				}
			}
			return -1;
		}

		/// <summary>
		/// Writes every system variable of the list for this case and returns the non-system
		/// variables in their original order. Repeated system variables get the _OcC suffix,
		/// numbered in list order within this case.
		/// </summary>
		private ArrayList WriteSystemVariablesValues(int _callIndex, DTSXMLRespondent _respondent, DTSExportVariables _targetVariables, bool _useCalls)
		{
			ArrayList otherVariables = new ArrayList();
			Dictionary<string, int> systemVariablesEntries = new Dictionary<string, int>();
			for (int i = 0; i < _targetVariables.Count; i++)
			{
				DTSExportVariable variable = _targetVariables[i];
				if (variable is DTSExportSystemInformationVariable)
				{
					string alias = variable.Name;
					string varName = variable.ShortName;
					string variableSPSSName = string.Empty;
					int entriesCount = 1;
					int occurenceCount = _extractedVarEntriesCount.ContainsKey(alias) ? _extractedVarEntriesCount[alias] : 0;
					if (systemVariablesEntries.ContainsKey(varName))
					{
						entriesCount = systemVariablesEntries[varName] + 1;
						systemVariablesEntries[varName] = entriesCount;
					}
					else
					{
						systemVariablesEntries.Add(varName, entriesCount);
					}
					if (occurenceCount > 1)
					{
						variableSPSSName = varName + PREFIXE_FIELDOCCURENCE + systemVariablesEntries[varName].ToString();
					}
					else
					{
						variableSPSSName = varName;
					}
					string varValue = string.Empty;
					// With calls, the last call date is reparsed and reformatted as yyyyMMdd;
					// unparsable text gives DateTime's default and so "00010101".
					if (_useCalls)
					{
						varValue = _respondent.GetValueForCall(variable, _callIndex);
						if (variable is DTSExportVariableLastCallDate)
						{
							var tmpDat = new DateTime();
							_ = DateTime.TryParse(varValue, out tmpDat);
							varValue = tmpDat.ToString(_lastCallDateformat);

						}
					}
					else if (_respondent.Attributes.ContainsKey(variable.Name))
					{
						varValue = _respondent.Attributes[variable.Name].Value;
					}
					// These names must match the fixed names WriteHeader gives the record number
					// and date columns.
					if (dapresyDataFormat)
					{
						if (variable is DTSExportVariableRecordNo)
						{
							variableSPSSName = DAPRESY_VAR_RESPONDENTID;
						}
						if (variable is DTSExportVariableLastCallDate)
						{
							variableSPSSName = DAPRESY_VAR_RESPONSEDATE;
						}
					}
					//Retrieving the handle to the SPSS variable
					double varHandle;
					ReturnCode rc = spssCtrl.GetVarHandle(variableSPSSName, out varHandle);

					if (ReturnCode.SPSS_OK == rc)
					{
						// An empty record number or last call date is written as 0 into the
						// fixed-name column.
						if (dapresyDataFormat)
						{
							double varHandleForRespId;
							if (variable is DTSExportVariableRecordNo && (string.IsNullOrEmpty(varValue)))
							{
								rc = spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONDENTID, out varHandleForRespId);
								double doubleRespId;
								double.TryParse(varValue.Trim(), out doubleRespId);
								spssCtrl.SetValueNumeric(varHandleForRespId, doubleRespId);
							}
							else if (variable is DTSExportVariableLastCallDate && (string.IsNullOrEmpty(varValue)))
							{
								rc = spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONSEDATE, out varHandleForRespId);
								DateTime convertedDate;
								double dapresyDate = 0;
								if (DateTime.TryParseExact(varValue, _lastCallDateformat, CultureInfo.InvariantCulture,
									DateTimeStyles.None, out convertedDate))
								{
									spssCtrl.ConvertDate(convertedDate.Day, convertedDate.Month, convertedDate.Year, out dapresyDate);
								}
								spssCtrl.SetValueNumeric(varHandleForRespId, dapresyDate);
							}
						}
						// Record number and call count are stored as numbers; text that does not
						// parse becomes 0.
						if (dapresyDataFormat && (variable is DTSExportVariableRecordNo || variable is DTSExportVariableCallCount))
						{
							double doubleValue;
							double.TryParse(varValue.Trim(), out doubleValue);
							spssCtrl.SetValueNumeric(varHandle, doubleValue);
						}
						else
						{
							// Case result and last call result are written as numbers only when
							// every choice code of the "INT" question that does not start with "$"
							// is an integer, the same rule WriteHeader used to type the column;
							// numbers that do not parse are left unwritten.
							if (dapresyDataFormat && (variable is DTSExportVariableCaseResult || variable is DTSExportVariableLastCallResult))
							{
								bool exportCaseResultOrLastCallResultAsNumeric = false;
								Torrira.Data.DBQuestion caseResultAndLastCallResultQuestion =
									dBQuestionnaire.GetQuestionByAlias("INT");
								if (caseResultAndLastCallResultQuestion != null)
								{
									exportCaseResultOrLastCallResultAsNumeric =
										IsAllNumericChoiceCode(caseResultAndLastCallResultQuestion);
								}

								if (exportCaseResultOrLastCallResultAsNumeric)
								{
									double doubleValue;
									if (double.TryParse(varValue.Trim(), out doubleValue))
									{
										spssCtrl.SetValueNumeric(varHandle, doubleValue);
									}
								}
								else
								{
									spssCtrl.SetValueChar(varHandle, varValue);
								}
								continue;
							}
							// Language is stored as a number; text that does not parse is left
							// unwritten.
							if (dapresyDataFormat && variable is DTSExportVariableLanguage)
							{
								//Language Is Numeric
								double doubleValue;
								if (double.TryParse(varValue.Trim(), out doubleValue))
								{
									spssCtrl.SetValueNumeric(varHandle, doubleValue);
								}
							}
							else if (dapresyDataFormat && variable is DTSExportVariableLastCallDate)
							{
								DateTime convertedDate;
								double dapresyDate = 0;
								if (DateTime.TryParseExact(varValue, _lastCallDateformat, CultureInfo.InvariantCulture,
									DateTimeStyles.None, out convertedDate))
								{
									spssCtrl.ConvertDate(convertedDate.Day, convertedDate.Month, convertedDate.Year, out dapresyDate);
								}
								spssCtrl.SetValueNumeric(varHandle, dapresyDate);
							}
							else
							{
								spssCtrl.SetValueChar(varHandle, varValue);
							}
						}
					}
				}
				//matrix questions export
				else
				{
					otherVariables.Add(variable);
				}
			}
			return otherVariables;
		}

		/// <summary>
		/// Reads mention 1 of the given matrix row; returns an empty string when the question, row
		/// or mention is absent.
		/// </summary>
		private static string GetResponseValue(string _questionAlias, MatrixIndex _matrixIndex, DTSXMLRespondent _respondent, int _callIndex)
		{
			string responseDetailValue = string.Empty;
			DTSXMLQuestionResponse question = _respondent.GetQuestionResponse(_questionAlias, _callIndex);
			if ((!(question is null)) && (question.Matrixs.ContainsKey(_matrixIndex.Value)) && (question.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(1)))
			{
				responseDetailValue = question.Matrixs[_matrixIndex.Value].Mentions[1].RpsContent;
			}
			return responseDetailValue;
		}

		private static string GetResponseValue(string _questionAlias, MatrixIndex _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent, int _callIndex)
		{
			string responseDetailValue = string.Empty;
			DTSXMLQuestionResponse question = _respondent.GetQuestionResponse(_questionAlias, _callIndex);
			if ((!(question is null)) && question.Matrixs.ContainsKey(_matrixIndex.Value) && (question.Matrixs[_matrixIndex.Value].Mentions.ContainsKey(_mentionIndex)))
			{
				responseDetailValue = question.Matrixs[_matrixIndex.Value].Mentions[_mentionIndex].RpsContent;
			}
			return responseDetailValue;
		}

		/// <summary>
		/// The verbatim "\\" pattern is two backslashes, so doubled separators in the path collapse
		/// to one. The header is written only if the file opened; otherwise the return code is
		/// thrown.
		/// </summary>
		private void CreateSpssFile(string _sourceFileName, int _projectId)
		{
			string spssFileName = _sourceFileName.Replace(".xml", ".sav");
			spssFileName = spssFileName.Replace(@"\\", @"\");
			ReturnCode spssReturnCode = spssCtrl.OpenWrite(spssFileName);

			if (spssReturnCode == ReturnCode.SPSS_OK)
			{
				WriteHeader(desiredExportVariables, _projectId, dichotomizedMultiple, openEnds, selectedLanguage, dBQuestionnaire);
			}
			else
			{
				throw new Exception("Error creating Spss file ReturnCode=" + spssReturnCode.ToString() + " file: " + spssFileName);
			}
		}

		/// <summary>
		/// SPSS_DICT_COMMIT is accepted as well as OK, since a stored file already has its
		/// dictionary committed.
		/// </summary>
		private void AppendSpssFile(string _sourceFileName)
		{
			string spssFileName = _sourceFileName.Replace(".xml", ".sav");
			spssFileName = spssFileName.Replace(@"\\", @"\");
			ReturnCode spssReturnCode = spssCtrl.OpenAppend(spssFileName);

			switch (spssReturnCode)
			{
				case ReturnCode.SPSS_OK:
				case ReturnCode.SPSS_DICT_COMMIT:
					break;
				default:
					throw new Exception("Error creating Spss file ReturnCode=" + spssReturnCode.ToString() + " file: " + spssFileName);
			}
		}

		/// <summary>
		/// Choice codes that are empty or start with "$" get no dichotomized column, and no value
		/// is written for them.
		/// </summary>
		private static bool IsEmptyDichotomizeCode(string _code)
		{
			return ((_code.StartsWith("$")) || (string.IsNullOrEmpty(_code)));
		}

		/// <summary>
		/// Commits a header with the project text first, then defines one or more columns per
		/// export variable in list order, and commits again. The data writers expect exactly these
		/// names. The thread pauses 1 ms after every tenth variable.
		/// </summary>
		private void WriteHeader(DTSExportVariables _variables, int _projectId,
			bool _dichotomizedMultiple, bool _includeOpenEnds, string _selectedLanguage,
			Torrira.Data.DBQuestionnaire _questionnaire)
		{
			// Width of every open-end column; 255 unless SpssOpenEndFieldSize is configured.
			int _openEndFieldSize = config.GetIntParameter("SpssOpenEndFieldSize", 255);
			string projectHeaderText = "COMMAND CENTER ";
			bool exportMultipleMention;

			projectHeaderText += "PROJECT : " + _projectId.ToString();

			spssCtrl.SetTextInfo(projectHeaderText);
			spssCtrl.SetIdString(projectHeaderText);
			spssCtrl.CommitHeader();

			Dictionary<string, int> dicQuestionsWriteProgress = new Dictionary<string, int>();
			Dictionary<string, int> systemVariablesEntries = new Dictionary<string, int>();

			//To fix unmatched array index for matrix variables(not all variables designed in configuration tool are real question matrixes
			int matrixArrayIndex = 0;

			//to get the validated variables name
			Torrira.Resources.ResourceManager.ResourceManager resourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;

			for (int i = 0; i < _variables.Count; i++)
			{
				if (i % 10 == 0)
				{
					System.Threading.Thread.Sleep(1);
				}

				DTSExportVariable variable = _variables[i];
				string questionAlias = string.Empty;
				exportMultipleMention = false;

				if (variable is DTSExportSystemInformationVariable)
				{
					questionAlias = variable.Name;
					int occurenceCount = _extractedVarEntriesCount.ContainsKey(questionAlias) ? _extractedVarEntriesCount[questionAlias] : 0;
					int entriesCount = 1;
					if (systemVariablesEntries.ContainsKey(questionAlias))
					{
						entriesCount = systemVariablesEntries[questionAlias] + 1;
						systemVariablesEntries[questionAlias] = entriesCount;
					}
					else
					{
						systemVariablesEntries.Add(questionAlias, entriesCount);
					}
					string suffixForMultipleOccurence = string.Empty;

					if (occurenceCount > 1)
					{
						exportMultipleMention = true;
						suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + systemVariablesEntries[questionAlias].ToString();
					}

					if (variable is DTSExportSystemInformationVariable)
					{
						// ShortName, with its occurrence suffix, is the column name and Name is
						// its label; varLabel is the resource text in the selected language.
						string varNameSpss = exportMultipleMention ? variable.ShortName + suffixForMultipleOccurence : variable.ShortName;
						string varNameSpssLabel = exportMultipleMention ? variable.Name + suffixForMultipleOccurence : variable.Name;
						string varLabel = resourceManager.GetResource(exportMultipleMention ? variable.DisplayName + suffixForMultipleOccurence : variable.DisplayName, selectedLanguage);

						int varFieldLength = (variable as DTSExportSystemInformationVariable).FieldLength;

						// Record number and last call date get fixed names and width 0, the width
						// this method gives every numeric column; the date column is also
						// formatted as a date. continue skips the generic definition below.
						if (dapresyDataFormat)
						{
							if (variable is DTSExportVariableRecordNo ||
								variable is DTSExportVariableLastCallDate)
							{
								if (variable is DTSExportVariableRecordNo)
								{
									spssCtrl.SetVarName(DAPRESY_VAR_RESPONDENTID, 0);
									spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONDENTID, varLabel);
								}
								else if (variable is DTSExportVariableLastCallDate)
								{
									spssCtrl.SetVarName(DAPRESY_VAR_RESPONSEDATE, 0);
									spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONSEDATE, varLabel);
									spssCtrl.SetVariableAsDate(DAPRESY_VAR_RESPONSEDATE);
								}
								continue;
							}
						}
						// System variables with field length 0 are not defined unless their name
						// starts with "his"; those get a column named after Name rather than
						// ShortName.
						if (varFieldLength != 0 &&
							!variable.Name.StartsWith("his")) //"his" variables are dynamic based on Call Count)
						{
							if (dapresyDataFormat && variable is DTSExportVariableCallCount)
							{
								spssCtrl.SetVarName(varNameSpss, 0);
								spssCtrl.SetVarLabel(varNameSpss, varNameSpssLabel);

							}
							else if (dapresyDataFormat && variable is DTSExportVariableLanguage)
							{
								spssCtrl.SetVarName(varNameSpss, 0);
								spssCtrl.SetVarLabel(varNameSpss, varNameSpssLabel);

								// Language values are labelled 1 to n with the LANG question's
								// choice labels, so value 1 is the first choice.
								Torrira.Data.DBQuestion languageQuestion = dBQuestionnaire.GetQuestionByAlias("LANG");
								if (languageQuestion != null && languageQuestion.ChoiceCount > 0)
								{
									for (int sysVar = 0; sysVar <= languageQuestion.ChoiceCount - 1; sysVar++)
									{
										spssCtrl.SetVarNValueLabel(varNameSpss, sysVar + 1, CleanText(languageQuestion.GetChoiceLabel(sysVar, _selectedLanguage)));
									}
								}
							}
							else if (dapresyDataFormat && (variable is DTSExportVariableCaseResult ||
															variable is DTSExportVariableLastCallResult))
							{
								// When the INT question exists, the result columns are numeric if
								// all its codes are integers and character of its code width
								// otherwise, labelled with its choices; without INT, a plain
								// character column of the field length is used.
								Torrira.Data.DBQuestion caseResultAndLastCallResultQuestion = dBQuestionnaire.GetQuestionByAlias("INT");

								if (caseResultAndLastCallResultQuestion != null)
								{
									bool exportCaseResultOrLastCallResultAsNumeric = IsAllNumericChoiceCode(caseResultAndLastCallResultQuestion);

									if (exportCaseResultOrLastCallResultAsNumeric)
									{
										spssCtrl.SetVarName(varNameSpss, 0);
									}
									else
									{
										spssCtrl.SetVarName(varNameSpss, caseResultAndLastCallResultQuestion.CodeWidth);
									}
									spssCtrl.SetVarLabel(varNameSpss, varNameSpssLabel);

									for (int sysVar = 0; sysVar < caseResultAndLastCallResultQuestion.ChoiceCount; sysVar++)
									{
										string sysVarValue = caseResultAndLastCallResultQuestion.GetChoiceCode(sysVar);

										if (exportCaseResultOrLastCallResultAsNumeric)
										{
											double doubleValue;

											if (TryParseDouble(sysVarValue, out doubleValue))
											{
												spssCtrl.SetVarNValueLabel(varNameSpss, doubleValue, CleanText(caseResultAndLastCallResultQuestion.GetChoiceLabel(sysVar, selectedLanguage)));
											}
										}
										else
										{
											spssCtrl.SetVarCValueLabel(varNameSpss, sysVarValue, CleanText(caseResultAndLastCallResultQuestion.GetChoiceLabel(sysVar, selectedLanguage)));
										}
									}
									continue;
								}
								else
								{
									spssCtrl.SetVarName(varNameSpss, varFieldLength);
									spssCtrl.SetVarLabel(varNameSpss, varNameSpssLabel);
								}
							}
							else
							{
								spssCtrl.SetVarName(varNameSpss, varFieldLength);
								spssCtrl.SetVarLabel(varNameSpss, varNameSpssLabel);
							}
						}
						else if (variable.Name.StartsWith("his"))
						{
							spssCtrl.SetVarName(varNameSpssLabel, varFieldLength);
							spssCtrl.SetVarLabel(varNameSpssLabel, varLabel);
						}
					}
				}
				//matrix questions export
				else
				{
					exportMultipleMention = false;
					// Every non-system variable must resolve to a question, or the whole header
					// fails.
					Torrira.Data.DBQuestion question = dBQuestionnaire.GetQuestionByAlias(variable.Name);

					if (question is null)
					{
						//There should always be a matching question here as all non systeme variable should map to a Mr Survey question 
						throw new Exception($"Question '{variable.Name}' was not found in the questionnaire.");
					}

					if (matrixArrayIndex % 10 == 0)
					{
						System.Threading.Thread.Sleep(1);
					}

					string exportedDataFileVariableAlias = SUFFIXE_MATRICE + matrixArrayIndex.ToString();
					questionAlias = question.Alias;
					int entriesCount = 1;
					string suffixForMultipleOccurence = string.Empty;
					int occurenceCount = _extractedVarEntriesCount.ContainsKey(questionAlias) ? _extractedVarEntriesCount[questionAlias] : 0;
					if (dicQuestionsWriteProgress.ContainsKey(questionAlias))
					{
						entriesCount = dicQuestionsWriteProgress[questionAlias] + 1;
						dicQuestionsWriteProgress[questionAlias] = entriesCount;
					}
					else
					{
						dicQuestionsWriteProgress.Add(questionAlias, entriesCount);
					}
					if (occurenceCount > 1)
					{
						exportMultipleMention = true;
						suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + dicQuestionsWriteProgress[questionAlias].ToString();
					}

					// A dichotomized question gets one column per choice; otherwise there is one
					// column per allowed mention, repeated for each matrix row.
					bool _isDichotomized = _dichotomizedMultiple && IsDichotomizable(question);

					int fieldChoicesCount = question.MaxAnswers;
					if (_isDichotomized)
					{
						fieldChoicesCount = question.ChoiceCount;
					}
					int matrixLength = 1;
					if (question.MatrixLength > 1)
					{
						matrixLength = question.MatrixLength;
					}
					bool isNumericQuestion = IsNumericQuestion(question);
					foreach (MatrixIndex matrixIndex in new MatrixList(question))
					{
						if (matrixLength <= 1)
						{
							exportedDataFileVariableAlias = "";
						}
						else
						{
							exportedDataFileVariableAlias = matrixIndex.ToString(SUFFIXE_MATRICE, true);
						}

						// Example names: Q4 with MaxAnswers 3 gives Q4M1, Q4M2 and Q4M3; a
						// single-answer Q4 gives Q4; dichotomized in index mode with 5 choices
						// gives Q4_1 to Q4_5. A repeated alias inserts "_OcC<n>_" before the
						// matrix and choice parts.
						for (int fieldIndex = 1; fieldIndex <= fieldChoicesCount; fieldIndex++)
						{
							string variableChoiceSuffix = string.Empty;
							string headerLabel = string.Empty;
							if (_isDichotomized)
							{
								if (dichotomizedHeaderChoice == "index")
								{
									headerLabel = fieldIndex.ToString();
								}
								else
								{
									headerLabel = question.GetChoiceCode(fieldIndex - 1);
									if (IsEmptyDichotomizeCode(headerLabel.Trim()))
									{
										continue;
									}
								}

								variableChoiceSuffix = GetChoiceSuffix() + headerLabel;
							}
							else if (fieldChoicesCount > 1)
							{
								variableChoiceSuffix = SUFFIXE_MENTION + fieldIndex.ToString();
							}
							string exportedDataFileSpssVariableAlias = string.Empty;
							if (string.IsNullOrEmpty(exportedDataFileVariableAlias + variableChoiceSuffix))
							{
								if (exportMultipleMention)
								{
									exportedDataFileSpssVariableAlias = question.Alias + suffixForMultipleOccurence;
								}
								else
								{
									exportedDataFileSpssVariableAlias = question.Alias;
								}
							}
							else if (exportMultipleMention)
							{
								exportedDataFileSpssVariableAlias = question.Alias + suffixForMultipleOccurence + "_" + exportedDataFileVariableAlias + variableChoiceSuffix;
							}
							else
							{
								exportedDataFileSpssVariableAlias = question.Alias + exportedDataFileVariableAlias + variableChoiceSuffix;
							}
							// Dichotomized columns are numeric, with two discrete missing values:
							// -9999 and -9998 when missing values are enabled, 0 and 0 otherwise.
							if (_isDichotomized)
							{
								spssCtrl.SetVarName(exportedDataFileSpssVariableAlias, 0);
								double _liner_value = 0;
								double _valueIfEmpty = 0;
								if (dichotomizedMultipleWithMissing)
								{
									_liner_value = MISSING_VALUE;
									_valueIfEmpty = MISSING_VALUE_BLANK;
								}

								spssCtrl.SetVarNMissingValues(exportedDataFileSpssVariableAlias, MissingValueFormatCode.SPSS_TWO_MISSVAL, _liner_value, _valueIfEmpty, 0);
							}
							else
							{
								// Numeric questions get numeric columns, with -9999 and -9998
								// declared missing when the replace option is on; other questions
								// get character columns as wide as the code width.
								if (isNumericQuestion)
								{
									spssCtrl.SetVarName(exportedDataFileSpssVariableAlias, 0);

									double _liner_value = 0;
									double _valueIfEmpty = 0;
									if (replaceEmtptyFieldsWithMinus9998And9999Value)
									{
										_liner_value = MISSING_VALUE;
										_valueIfEmpty = MISSING_VALUE_BLANK;
									}

									spssCtrl.SetVarNMissingValues(exportedDataFileSpssVariableAlias, MissingValueFormatCode.SPSS_TWO_MISSVAL, _liner_value, _valueIfEmpty, 0);
								}
								else
								{
									spssCtrl.SetVarName(exportedDataFileSpssVariableAlias, question.CodeWidth);
								}
							}

							// The label is the long label, then " - " and the short label when
							// both exist. Example: a 200-character long label with short label
							// "Age" is cut to 155 characters and gives a 161-character label.
							string questionLongLabel = CleanText(question.GetLongLabel(_selectedLanguage).Trim());

							string questionShortLabel = CleanText(question.GetShortLabel(_selectedLanguage).Trim());
							string spssLabel;
							if ((questionShortLabel.Length > 0) && (questionLongLabel.Length > 155))
							{
								spssLabel = questionLongLabel.Substring(0, 155) + " - " + questionShortLabel;
							}
							else if (questionShortLabel.Length > 0)
							{
								if (questionLongLabel.Length > 0)
								{
									spssLabel = questionLongLabel + " - " + questionShortLabel;
								}
								else
								{
									spssLabel = questionShortLabel;

								}
							}
							else
							{
								spssLabel = questionLongLabel;
							}

							// Labels over the limit are cut to one character less than the limit,
							// e.g. 255 characters, or 199 characters for dichotomized columns.
							int spssMaxLabelLength = SAV_LABEL_MAXLENGTH;
							if (_isDichotomized)
							{
								//this is because spss label is limited to 256
								//required for dichotomized fields as the choice is added to the label that can be too long
								spssMaxLabelLength = 200;
							}
							if (spssLabel.Length > spssMaxLabelLength)
							{
								spssLabel = spssLabel.Substring(0, spssMaxLabelLength - 1);
							}

							// Appends a line "code = label" for the choice. Example: a
							// 199-character label plus "\r\n" and "3 = Blue" gives 209 characters;
							// anything over 256 is cut to 255.
							if (_isDichotomized)
							{
								string dicoLabel = question.GetChoiceCode((fieldIndex - 1)) + " = " + CleanText(question.GetChoiceLabel((fieldIndex - 1), selectedLanguage));
								spssLabel += "\r\n" + dicoLabel;
								if (spssLabel.Length > SAV_LABEL_MAXLENGTH)
								{
									spssLabel = spssLabel.Substring(0, 255);
								}
							}

							spssCtrl.SetVarLabel(exportedDataFileSpssVariableAlias, spssLabel);

							// Dichotomized values are labelled 1 Yes and 0 No, and -9998 Missing
							// when missing values are enabled.
							if (_isDichotomized)
							{
								spssCtrl.SetVarNValueLabel(exportedDataFileSpssVariableAlias, 1, "Yes");
								spssCtrl.SetVarNValueLabel(exportedDataFileSpssVariableAlias, 0, "No");
								if (dichotomizedMultipleWithMissing)
								{
									spssCtrl.SetVarNValueLabel(exportedDataFileSpssVariableAlias, MISSING_VALUE_BLANK, "Missing");
								}
							}
							else
							{
								// Each choice code becomes a value label; in numeric columns,
								// codes that parse as numbers get numeric labels and the rest get
								// character labels.
								for (int ii = 0; ii < question.ChoiceCount; ii++)
								{
									string questionChoiceCode = question.GetChoiceCode(ii);
									if (isNumericQuestion)
									{
										double doubleValue;
										if (TryParseDouble(questionChoiceCode, out doubleValue))
										{
											spssCtrl.SetVarNValueLabel(exportedDataFileSpssVariableAlias, doubleValue, CleanText(question.GetChoiceLabel(ii, _selectedLanguage)));
										}
										else
										{
											spssCtrl.SetVarCValueLabel(exportedDataFileSpssVariableAlias, questionChoiceCode, CleanText(question.GetChoiceLabel(ii, _selectedLanguage)));
										}
									}
									else
									{
										spssCtrl.SetVarCValueLabel(exportedDataFileSpssVariableAlias, questionChoiceCode, CleanText(question.GetChoiceLabel(ii, _selectedLanguage)));
									}
								}
							}

							// Adds the "<column>O" open-end column. For a dichotomized choice it
							// is added only when the database holds open-end text for that choice
							// position.
							if (_includeOpenEnds && question.HasOpenEnds)
							{
								if (!_isDichotomized || HasOpenEndData(question.Alias, matrixIndex, fieldIndex))
								{
									spssCtrl.SetOeVarName(exportedDataFileSpssVariableAlias + SUFFIXE_OPENENDS, _openEndFieldSize);
								}
							}
						}
					}
					matrixArrayIndex += 1;

				}
			}
			// Defines WEIGHT and sets exportDummyWeight, so ExportRespondent writes 1 into it for
			// every case of this file.
			if (dapresyDataFormat)
			{
				spssCtrl.SetVarName("WEIGHT", 0);
				spssCtrl.SetVarLabel("WEIGHT", "Dummy Weight Variable");
				exportDummyWeight = true;
			}
			// Commits the full dictionary; cases can be written only after this.
			spssCtrl.CommitHeader();
		}

		/// <summary>
		/// Counts Response rows for the alias and matrix row with a non-empty RpsOpened whose
		/// content equals the code at position _mention of this question in the questionnaire; any
		/// row gives true. Values are passed as parameters, not concatenated into the SQL.
		/// </summary>
		private bool HasOpenEndData(string _alias, MatrixIndex _matrix, int _mention)
		{
			return (int)Torrira.DTS.Configuration.DataAccess.GetProjectDbClient(config.ProjectId).RetrieveScalar("SELECT COUNT(*) FROM Response WHERE (RpsQuestion = @Alias) AND (RpsMatrix = @Matrix) AND (RpsOpened NOT LIKE '') AND RpsContent = (SELECT TOP (1) Code FROM QuestionCode WHERE (Questionnaire = @Questionnaire) AND (Alias = @Alias) AND (Position = @Mention))",
				new[] { new VxDbParameter(Torrira.Common.DataAccessLayer.VxDbType.VxStringType, "@Alias", _alias),
				new VxDbParameter(Torrira.Common.DataAccessLayer.VxDbType.VxStringType, "@Matrix", (object)_matrix.Value),
				new VxDbParameter(Torrira.Common.DataAccessLayer.VxDbType.VxStringType, "@Mention", (object)_mention),
				new VxDbParameter(Torrira.Common.DataAccessLayer.VxDbType.VxStringType, "@Questionnaire", (object)(int)dBQuestionnaire.ID) }) > 0;
		}

		#endregion

		#region Statics Helpers

		/// <summary>
		/// Codes starting with "$" are ignored and every other code must parse as an int. Example:
		/// "1", "2", "$9" gives true, and "1", "A" gives false; zero choices gives true. The first
		/// answer per alias is cached for the rest of the run.
		/// </summary>
		bool IsAllNumericChoiceCode(Torrira.Data.DBQuestion _questions)
		{
			if (cachedIsNumericQuestion.ContainsKey(_questions.Alias))
			{
				return cachedIsNumericQuestion[_questions.Alias];
			}
			for (int iii = 0; iii < _questions.ChoiceCount; iii++)
			{
				string choiceValue = _questions.GetChoiceCode(iii);
				if (choiceValue.IndexOf("$", StringComparison.InvariantCultureIgnoreCase) != 0)
				{
					if (!IsInteger(choiceValue))
					{
						cachedIsNumericQuestion.Add(_questions.Alias, false);
						return false;
					}
				}
			}
			cachedIsNumericQuestion.Add(_questions.Alias, true);
			return true;
		}

		static bool IsInteger(string _value)
		{
			int result;
			return (int.TryParse(_value, out result));
		}

		/// <summary>
		/// Parses with en-US rules and NumberStyles.Any, so "1,234.5" gives 1234.5 whatever the
		/// server culture.
		/// </summary>
		static bool TryParseDouble(string _svalue, out double _doublevalue)
		{
			return double.TryParse(_svalue, System.Globalization.NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out _doublevalue);
		}

		/// <summary>
		/// Only questions allowing more than one answer and having at least one choice can be split
		/// into per-choice columns.
		/// </summary>
		static bool IsDichotomizable(Torrira.Data.DBQuestion _dbQuestion)
		{
			return (_dbQuestion.MaxAnswers > 1 && _dbQuestion.ChoiceCount > 0);
		}

		/// <summary>
		/// A mask containing $E or $R makes the question numeric. A mask containing $S, or an empty
		/// mask, makes it numeric only when it has choices and all of them are integer codes by
		/// IsAllNumericChoiceCode. Everything else is exported as text.
		/// </summary>
		bool IsNumericQuestion(Torrira.Data.DBQuestion _dbQuestion)
		{
			//Numeric
			if (_dbQuestion.Mask.IndexOf("$E", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return true;
			}
			//Range
			if (_dbQuestion.Mask.IndexOf("$R", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return true;
			}
			if (_dbQuestion.Mask.IndexOf("$S", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				if (_dbQuestion.ChoiceCount > 0)
				{
					if (IsAllNumericChoiceCode(_dbQuestion))
					{
						return true;
					}
				}
			}
			//No mask but numeric choice code is considered numeric anyway
			if (string.IsNullOrEmpty(_dbQuestion.Mask.Trim()))
			{
				if (_dbQuestion.ChoiceCount > 0)
				{
					if (IsAllNumericChoiceCode(_dbQuestion))
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion
	}
}
