/*
 * Writes survey respondents into an SPSS .sav file through SpssController for the export format
 * named by SupportedFormat. Execute reads the settings and picks an SpssController version. It
 * then either declares a fresh dictionary (CreateSpssFile, then WriteHeader) or writes stored
 * dataset metadata to the output path and opens it for append. Unless the extraction type is
 * AppendVariables, it streams respondents from a DTSXMLReader into OnReadRespondent, and
 * ExportRespondent commits one case per call. WriteHeader and the per-respondent writers build
 * column names by the same pattern: formatted name, an "_OcC" occurrence number, "R" loop index,
 * mention or choice suffix, and "O" for open ends. Writers find columns by name and skip any name
 * the dictionary lacks, and _extractedVarEntriesCount drives the occurrence numbering in both
 * passes.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Data.SurveyDataModel;
using Resources;
using System.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Evsano.Data;
using Evsano.Model.SurveyData;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.DataProcessing.Respondent;
using Torrira.DTS.SPSS;
using Torrira.Diagnostic;
using Torrira.Util;

namespace Torrira.Business.DataProcessing.Adaptor.MarketSight
{
    /// <summary>
    /// Per-run settings live in instance fields filled by Execute. WriteHeader also changes
    /// exportDummyWeight, and ExportRespondent reads it, so one instance serves one Execute at a
    /// time.
    /// </summary>
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Language code passed to SetTaskCulture and used to pick question, variable and choice
        /// texts for labels.
        /// </summary>
        private string selectedLanguage;
        /// <summary>
        /// When true, a multiple-mention variable that is dichotomizable gets one 0/1 column per
        /// choice instead of one column per mention.
        /// </summary>
        private bool dichotomizedMultiple;
        /// <summary>
        /// When true, InitDichotomizedFields returns at once, so choice columns are not pre-set to
        /// 0 before each variable is written.
        /// </summary>
        private bool dichotomizedEmptyIfNoAnswer;
        /// <summary>
        /// Enables one case per recorded call in ExportRespondent instead of a single case per
        /// respondent.
        /// </summary>
        private bool callHistoric;
        /// <summary>
        /// Gates both the declaration of open-end columns in WriteHeader and the writing of
        /// open-end text in WriteOpenEnd.
        /// </summary>
        private bool openEnds;
        /// <summary>
        /// When true, blank numeric answers are written as MISSING_VALUE_BLANK and unparseable ones
        /// as MISSING_VALUE, and WriteHeader declares both values as missing on every numeric
        /// column.
        /// </summary>
        private bool replaceEmtptyFieldsWithMinus9998And9999Value;
        private bool reduceFileSizeByLimitingEncodingSupport;
        /// <summary>
        /// Changes choice and mention suffixes to "#", forces dichotomizedEmptyIfNoAnswer, and adds
        /// the RespondentId, ResponseDate and WEIGHT columns where the survey has no variable of
        /// that name.
        /// </summary>
        private bool dapresyDataFormat;
        /// <summary>
        /// Reset to false by Execute and set to true only when WriteHeader declares the WEIGHT
        /// column. On the append path WriteHeader does not run, so it stays false and no weight is
        /// written.
        /// </summary>
        private bool exportDummyWeight;

        /// <summary>
        /// Web name of the output encoding; Execute uses UTF-8 unless the exportation version is
        /// "A4S". Only the 19x64 controller receives it.
        /// </summary>
        private string outputEncoding;
        /// <summary>
        /// Used by WriteHeader to measure labels in bytes of the output encoding, so label budgets
        /// count bytes rather than characters.
        /// </summary>
        private Encoding encoding;
        /// <summary>
        /// Passed to GetUniqueColumnName so that generated position column names are checked
        /// against the exported variables in both header and data passes.
        /// </summary>
        private IEnumerable<ExportVariableInfo> variablesToExport;
        /// <summary>
        /// Its flags decide which randomization position columns WriteHeader declares and
        /// ExportElementsPositions fills.
        /// </summary>
        private ExportRandomizationData exportRandomizationData;

        /// <summary>
        /// Returns "#" only in dapresyDataFormat and never for an open-end column. Otherwise it
        /// returns "C", so choice value 3 gives "Q1C3" or "Q1#3", while its open end is always
        /// "Q1C3O".
        /// </summary>
        private string GetChoiceSuffix(bool forOpenEnd = false)
        {
            return this.dapresyDataFormat && !forOpenEnd ? "#" : "C";
        }
        /// <summary>
        /// Same rule as GetChoiceSuffix with "M": mention 2 gives "Q1M2" or "Q1#2" for data, and
        /// always "Q1M2O" for open ends.
        /// </summary>
        private string GetMentionSuffix(bool forOpenEnd = false)
        {
            return this.dapresyDataFormat && !forOpenEnd ? "#" : "M";
        }

        /// <summary>
        /// Appended with the loop iteration number to name columns of looping blocks, e.g. matrix 2
        /// of Q4 gives "Q4R2".
        /// </summary>
        private const string SUFFIXE_MATRICE = "R";
        private const string SUFFIXE_OPENENDS = "O";
        private const string DAPRESY_VAR_RESPONDENTID = "RespondentId";
        private const string DAPRESY_VAR_RESPONSEDATE = "ResponseDate";
        /// <summary>
        /// Written by WriteNumericalValue for text that does not parse as a number, and declared as
        /// a missing value, but only when the replace-empty flag is on.
        /// </summary>
        private const double MISSING_VALUE = -9999;
        /// <summary>
        /// Written for blank or whitespace-only numeric answers when the replace-empty flag is on.
        /// </summary>
        private const double MISSING_VALUE_BLANK = -9998;
        private const double MISSING_DICHOTOMIZED_VALUE_BLANK = 0;

        /// <summary>
        /// Byte budget that WriteHeader starts from when building each column label.
        /// </summary>
        private const int SAV_LABEL_MAXLENGTH = 256;
        private const int SAV_VARNANE_MAXLENGTH = 60;
        private const string LABEL_SEPARATOR = " - ";

        /// <summary>
        /// Maps each formatted variable name to how many times it appears in the export list. A
        /// count above 1 makes every copy carry an "_OcC" suffix with its 1-based position. Execute
        /// fills it before the header or any respondent is written.
        /// </summary>
        private Dictionary<string, int> _extractedVarEntriesCount = new Dictionary<string, int>();

        private bool stripHtml;
        private string spssVersion = "19";
        /// <summary>
        /// Configuration key read into replaceEmtptyFieldsWithMinus9998And9999Value.
        /// </summary>
        const string REPLACEEMPTYFIELDS_PARAM = "ReplaceEmptyWithMinus9999And9998";

        /// <summary>
        /// Followed by the occurrence number, e.g. the second copy of Q1 becomes "Q1_OcC2".
        /// </summary>
        const string PREFIXE_FIELDOCCURENCE = "_OcC";
        const string UNDERSCORE = "_";
        /// <summary>
        /// Format for the call-specific values of system variables, and the exact format
        /// ResponseDate parsing expects.
        /// </summary>
        private const string _lastCallDateformat = "yyyyMMdd";

        /// <summary>
        /// Created in Execute from the chosen SPSS version; every header declaration, handle lookup
        /// and value write goes through it.
        /// </summary>
        private SpssController spssCtrl;

        #region Constructor / Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ExportTask()
        {
        }
        #endregion

        #region interface IDTSTask
        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="projectId"></param>
        /// <param name="sourceFileName"></param>
        /// <param name="output"></param>
        /// <param name="config"></param>
        /// <param name="observer"></param>
        public void Execute(int clientId, int projectId, string sourceFileName, System.IO.Stream output, DTSBaseExportTaskConfiguration config, DTSTaskObserver observer)
        {
            // Base initialization runs before any parameter is read.
            Initialize(clientId, projectId, config, observer);
            this.dapresyDataFormat = config.GetBoolParameter("DapresyDataFormat", false);
            this.exportDummyWeight = false;

            // Only the "A4S" exportation version may choose an encoding; every other version gets
            // the UTF-8 web name.
            if (config.ExportationVersion != "A4S")
            {
                this.outputEncoding = Encoding.UTF8.WebName;
            }
            else
            {
                //Get Output Encoding
                this.outputEncoding = config.GetStringParameter("Encoding", Encoding.UTF8.WebName);
            }
            // Encoding.GetEncoding throws for an unknown name. That happens before the try block,
            // so the catch and finally below do not run for it.
            encoding = Encoding.GetEncoding(outputEncoding);

            selectedLanguage = config.GetParameter("SelectedLanguage");
            callHistoric = config.GetBoolParameter("IncludeCallHistory", false);
            openEnds = config.GetBoolParameter("IncludeOpenEnds", true);
            dichotomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
            this.stripHtml = config.GetBoolParameter("StripHtml", true);
            // dapresyDataFormat forces this on whatever the parameter says, which disables the 0
            // pre-fill in InitDichotomizedFields.
            this.dichotomizedEmptyIfNoAnswer = this.dapresyDataFormat || config.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
            this.reduceFileSizeByLimitingEncodingSupport = config.GetBoolParameter("ReduceFileSizeByLimitingEncodingSupport", false);
            // Randomization settings are taken from the same configuration and user, and its flags
            // are read in both WriteHeader and ExportElementsPositions.
            this.exportRandomizationData = new ExportRandomizationData(config, clientId, projectId, config.UserId);

            // The resolved export variables feed GetUniqueColumnName calls, not the column loop,
            // which walks ExportTaskConfiguration.ExportVariables.
            variablesToExport = variablesCache.GetExportVariables(config.ExportVariables);

            SetTaskCulture(selectedLanguage);

            // The default SPSS version follows process bitness: a 4-byte pointer gives "19" and an
            // 8-byte pointer gives "19x64". Configuration can override both, and any value outside
            // the switch below makes Execute throw.
            if (IntPtr.Size == 4)
            {
                spssVersion = config.GetStringParameter("SpssVersion", "19");
            }
            else if (IntPtr.Size == 8)
            {
                spssVersion = config.GetStringParameter("SpssVersion", "19x64");
            }

            replaceEmtptyFieldsWithMinus9998And9999Value = config.GetBoolParameter(REPLACEEMPTYFIELDS_PARAM, false);

            try
            {
                // Only the 19x64 controller is given the output encoding; the other versions get
                // the file-size option alone.
                switch (spssVersion)
                {
                    case "10": spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV10, reduceFileSizeByLimitingEncodingSupport); break;
                    case "16": spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV16, reduceFileSizeByLimitingEncodingSupport); break;
                    case "19": spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV19, reduceFileSizeByLimitingEncodingSupport); break;
                    case "19x64": spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV19x64, reduceFileSizeByLimitingEncodingSupport, outputEncoding); break;
                    default: throw new System.Exception("Unreconized SPSSIO Version! The version " + spssVersion + " is not supported!");
                }

                // The stream is closed unused; the file is written by path through spssCtrl
                // instead.
                if (output != null)
                {
                    output.Close();
                }

                // Defaults to ReplaceAll, so without the parameter a full new dictionary is always
                // built.
                int type = config.GetIntParameter("MarketSightExtractionType", (int)MarketSightExtractionType.ReplaceAll);
                // Info is null when no dataset is stored for the project, which leaves metadata
                // null and forces the ReplaceAll path below.
                MarketSightDatasetInfoDTO info = DataContext.Get(ClientId).MarketSight.GetDatasetInfo(ProjectId, false);
                byte[] metadata = null;

                if (info != null)
                {
                    metadata = DataContext.Get(ClientId).MarketSight.GetDatasetMetaData(info.Id);
                }

                // Must run before CreateSpssFile and before the reader. Both WriteHeader and
                // ExportRespondent read these counts to decide on occurrence suffixes, and they
                // must agree or data writes miss their columns.
                _extractedVarEntriesCount = GetVariablesEntriesCount(ExportTaskConfiguration.ExportVariables);

                // ReplaceAll, or no stored metadata, builds the file from scratch. Any other type
                // writes the stored metadata bytes to the output file and opens it for append, so
                // the existing dictionary is kept and WriteHeader is skipped.
                if (type == (int)MarketSightExtractionType.ReplaceAll || metadata == null)
                {
                    Logger.Info("Marketsight creation of metadata started!");
                    CreateSpssFile(config.GetParameter("OutputFileName"), clientId, projectId);
                    Logger.Info("Marketsight creation of metadata done!");
                }
                else
                {
                    Logger.Info("Marketsight append of metadata started!");
                    System.IO.File.WriteAllBytes(config.OutputFileName, metadata);
                    AppendSpssFile(config.OutputFileName);
                    Logger.Info("Marketsight append of metadata done!");
                }

                // AppendVariables stops after the dictionary step and reports success; every other
                // type also streams respondent cases.
                if (type != (int)MarketSightExtractionType.AppendVariables)
                {
                    Logger.Info("Marketsight append of respondent to the metadata started!");
                    DTSXMLReader reader = new DTSXMLReader(sourceFileName, config.UserTimeZone);

                    // Every respondent the reader raises goes to OnReadRespondent, which may skip
                    // duplicates before writing a case.
                    reader.OnRespondentRead += OnReadRespondent;
                    reader.Read(observer);

                    // Failure is signalled by the reader status rather than by an exception. The
                    // reader's last exception is wrapped into observer.Error and thrown, and the
                    // catch below rewraps it and rethrows.
                    if (reader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
                    {
                        observer.Success = true;
                    }
                    else
                    {
                        observer.Success = false;
                        observer.Error = new DTSTaskException(reader.LastException.Message + " \r\n  " + reader.LastException.StackTrace, reader.LastException);
                        throw observer.Error;
                    }
                    Logger.Info("Marketsight append of respondent to the metadata done!");
                }
                else
                {
                    observer.Success = true;
                }
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace, while observer.Error holds a
                // wrapper whose message includes that trace as text.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the observer always ends at 100 percent
                // with a termination time.
                Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
            Logger.Info("Marketsight creation of respondent data file done!");
            // Reached only when no exception escaped, since every failure above is rethrown.
            spssCtrl.CloseWrite();
        }

        /// <summary>
        /// Independent of Execute: it only extracts attached files from the given zip through the
        /// base class.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            this.ExtractRespondentAttachedFiles(zipFilePath);
        }

        #endregion

        /// <summary>
        /// Counts how often each formatted name appears in the export list. System variables are
        /// keyed by their own formatted name. Survey variables are resolved through GetVariable and
        /// keyed by the survey variable's formatted name, and ones that do not resolve are not
        /// counted. For the list Q1, Q2, Q1 the result is {Q1: 2, Q2: 1}, which later gives Q1_OcC1
        /// and Q1_OcC2.
        /// </summary>
        private Dictionary<string, int> GetVariablesEntriesCount(DTSExportVariables _variablesToExport)
        {
            var entriesCount = new Dictionary<string, int>();

            if (_variablesToExport.Count > 0)
            {
                foreach (DTSExportVariable exportVariable in _variablesToExport)
                {
                    string variableName = string.Empty;

                    if (exportVariable is DTSExportSystemInformationVariable)
                    {
                        variableName = FormatVariableName(exportVariable.Name);
                        if (entriesCount.ContainsKey(variableName))
                        {
                            entriesCount[variableName] += 1;
                        }
                        else
                        {
                            entriesCount.Add(variableName, 1);
                        }
                    }
                    else
                    {
                        // The key comes from the resolved variable, so two export entries that
                        // resolve to the same survey variable are counted together.
                        IVariable variable = GetVariable(exportVariable.Name).Variable;

                        if (variable != null)
                        {
                            string keyVariableName = FormatVariableName(variable.Name);

                            if (entriesCount.ContainsKey(keyVariableName))
                            {
                                entriesCount[keyVariableName] += 1;
                            }
                            else
                            {
                                entriesCount.Add(keyVariableName, 1);
                            }
                        }
                    }
                }
            }

            return entriesCount;
        }

        /// <summary>
        /// Trailing newlines are trimmed, and remaining CR and LF become spaces. HTML is then
        /// stripped when stripHtml is on; otherwise the text is trimmed. For "a\n\r", TrimEnd('\n')
        /// changes nothing, TrimEnd('\r') gives "a\n", and the replace gives "a ", trimmed to "a".
        /// </summary>
        private string CleanText(string _text)
        {
            _text = _text.TrimEnd('\n').TrimEnd('\r').Replace("\n", " ").Replace("\r", " ");
            if (this.stripHtml)
            {
                return StripHTMLFromText(_text);
            }
            else
            {
                return _text.Trim();
            }
        }

        #region DTSXMLReader Callbacks

        /// <summary>
        /// OnReadRespondent
        /// </summary>
        /// <param name="_respondent"></param>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            // With no Respondents collection every respondent is exported. Otherwise a respondent
            // whose Add returns false, i.e. already added, is skipped, so a repeated respondent
            // writes no second case.
            if (this.Respondents == null || this.Respondents.Add(_respondent))
            {
                ExportRespondent(_respondent);
            }
        }

        /// <summary>
        /// ExportRespondent
        /// </summary>
        /// <param name="_respondent"></param>
        private void ExportRespondent(DTSXMLRespondent _respondent)
        {
            // Writes one SPSS case per call when call history is on and the respondent has calls;
            // otherwise it writes exactly one case. With CallCount 3 and history on, three cases
            // are committed, each with call-specific system values and the same survey answers.
            bool useCalls = true;
            int callCount = _respondent.CallCount;
            bool occurenceChange = false;

            //if call count == 0 then there's not call or we only want call last call.            
            if (callCount == 0 || !callHistoric)
            {
                callCount = 1;
                useCalls = false;
            }

            for (int callIndex = 1; callIndex <= callCount; callIndex++)
            {
                // Block and question sets are fresh for each case, so each block or question
                // position is written once per matrix per case even when many of its variables are
                // exported.
                HashSet<BlockMatrixKey> blocks = new HashSet<BlockMatrixKey>();
                HashSet<QuestionMatrixKey> questions = new HashSet<QuestionMatrixKey>();
                // System variables are written for this call first, and only the survey variables
                // come back for the loop below.
                ArrayList variablesToBeExported = WriteSystemVariablesValues(callIndex, _respondent, ExportTaskConfiguration.ExportVariables, useCalls);
                Dictionary<string, int> entriesCount = new Dictionary<string, int>();
                
                // Marketsight always want the weight to be present.
                double varHandle;
                // The handle is looked up only when WriteHeader declared the dummy WEIGHT column
                // in this run; every case then gets weight 1.
                if (this.dapresyDataFormat && this.exportDummyWeight && this.spssCtrl.GetVarHandle("WEIGHT", out varHandle) == ReturnCode.SPSS_OK)
                {
                    WriteNumericalValue("1", varHandle);
                }

                foreach (DTSExportVariable exportVariable in variablesToBeExported)
                {
                    VariableInfo variableInfo = GetVariable(exportVariable.Name);
                    IVariable variable = variableInfo.Variable;
                    occurenceChange = false;

                    if (variable != null)
                    {
                        string variableName = FormatVariableName(variable.Name);
                        int entriesCounter = 1;
                        string suffixForMultipleOccurence = string.Empty;

                        // The suffix decision uses the global count, but the number comes from
                        // this case's counter. Because both walk the list in the same order, the
                        // numbers match WriteHeader: the first Q1 is "_OcC1" and the second
                        // "_OcC2".
                        int variableEntriesCount = _extractedVarEntriesCount.ContainsKey(variableName)
                                ? _extractedVarEntriesCount[variableName]
                                : 0;

                        if (entriesCount.ContainsKey(variableName))
                        {
                            entriesCounter = entriesCount[variableName] + 1;
                            entriesCount[variableName] = entriesCounter;
                        }
                        else
                        {
                            entriesCount.Add(variableName, entriesCounter);
                        }

                        if (variableEntriesCount > 1)
                        {
                            occurenceChange = true;
                            suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + entriesCount[variableName];
                        }

                        // Pre-sets choice columns to 0 where that applies, before the real answers
                        // overwrite the chosen ones.
                        InitDichotomizedFields(variableInfo, suffixForMultipleOccurence);

                        // Non-looping questions are written once with matrix 1; looping blocks are
                        // written once per iteration up to MaxLoopSize.
                        int maxMatrixIndex = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;

                        for (int matrixIndex = 1; matrixIndex <= maxMatrixIndex; matrixIndex++)
                        {
                            String variableColumnName = FormatVariableName(variable.Name);

                            if (occurenceChange)
                            {
                                variableColumnName += suffixForMultipleOccurence;
                            }

                            if (maxMatrixIndex > 1) //only use suffix if the question is looping.
                            {
                                if (occurenceChange)
                                {
                                    variableColumnName += UNDERSCORE + SUFFIXE_MATRICE + matrixIndex;
                                }
                                else
                                    variableColumnName += SUFFIXE_MATRICE + matrixIndex;
                            }

                            // More than one allowed mention sends the variable to the
                            // multiple-mention writer, which may dichotomize it; otherwise it gets
                            // a single column.
                            if (variableInfo.MaxMention > 1)
                            {
                                ExportMultipleMention(variableInfo, matrixIndex, _respondent, suffixForMultipleOccurence);
                            }
                            else
                            {
                                ExportSingleMention(variableInfo, matrixIndex, _respondent, suffixForMultipleOccurence);
                            }

                            // Randomization position columns are written alongside the answers,
                            // for the same matrix.
                            ExportElementsPositions(variable, matrixIndex, _respondent, blocks, questions);

                        }
                    }
                }
                // Committed once per call index, after every column of the case has been set.
                spssCtrl.CommitCaseRecord();
            }
        }
        #endregion

        #region Export data

        /// <summary>
        /// Removes spaces. Header and data passes both call it, which keeps column names identical
        /// between the dictionary and the case writes.
        /// </summary>
        private static string FormatVariableName(string _variableName)
        {
            string newVarName = _variableName.Replace(" ", "");
            if (newVarName.Length > SAV_VARNANE_MAXLENGTH)
            {
                newVarName = newVarName.Substring(SAV_VARNANE_MAXLENGTH);
            }
            return newVarName;
        }
        /// <summary>
        /// Truncates to CodeWidth characters when CodeWidth is positive; zero or less leaves the
        /// value untouched. With CodeWidth 3, "12345" becomes "123".
        /// </summary>
        private string FormatField(string value, VariableInfo variableInfo)
        {
            if (variableInfo.CodeWidth > 0 && value.Length > variableInfo.CodeWidth)
                return value.Substring(0, variableInfo.CodeWidth);
            return value;
        }

        /// <summary>
        /// Returns an empty string when the question, matrix or mention is absent or the open-end
        /// text is null. CRLF is replaced before lone CR and LF, so each line break becomes one
        /// space: "a\r\nb" gives "a b".
        /// </summary>
        private static string GetOpenEnd(string _questionAlias, int _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent)
        {
            string openEnd = string.Empty;
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias) && _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex) && _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                openEnd = _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd ?? string.Empty;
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
        /// Pre-sets choice columns to 0 so that unchosen choices read 0 instead of missing. It acts
        /// only when dichotomizing is on, the variable is dichotomizable and
        /// dichotomizedEmptyIfNoAnswer is off. Names are the formatted name, the occurrence suffix
        /// plus "_" when present, the choice suffix and the 1-based choice index or, in dapresy
        /// mode, the choice value.
        /// </summary>
        private void InitDichotomizedFields(VariableInfo variableInfo, string _suffixeToAdd)
        {
            if (!dichotomizedMultiple || !variableInfo.IsDichotomizable || this.dichotomizedEmptyIfNoAnswer)
            {
                return;
            }

            double varHandle;
            int choicesCount = 0;
            if (variableInfo.Variable.ChoiceList != null)
                choicesCount = variableInfo.Variable.ChoiceList.Choices.Count();
            IChoice[] choiceList = null;

            if (this.dapresyDataFormat && variableInfo.Variable.ChoiceList != null)
            {
                choiceList = variableInfo.Variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();
            }

            for (int i = 0; i <= choicesCount; i++)
            {
                string variableName = FormatVariableName(variableInfo.Variable.Name);
                if (_suffixeToAdd != string.Empty)
                    variableName += _suffixeToAdd + UNDERSCORE;

                string choiceValue;
                if (this.dapresyDataFormat && choiceList != null)
                {
                    choiceValue = choiceList[i].Value;
                }
                else
                {
                    choiceValue = (i + 1).ToString();
                }

                variableName += GetChoiceSuffix() + choiceValue;

                // A failed lookup means the column was not declared, and the value is skipped
                // without error.
                if (spssCtrl.GetVarHandle(variableName, out varHandle) == ReturnCode.SPSS_OK)
                    spssCtrl.SetValueNumeric(varHandle, 0);
            }
        }

        /// <summary>
        /// Writes 0/1 choice columns for one matrix. If a response exists, every choice column is
        /// first set to 0, then each mention whose content equals a choice value sets that choice's
        /// column to 1. Choices with values "10", "20", "30" and mentions "30", "10" give Q1C1=1,
        /// Q1C2=0, Q1C3=1, or Q1#10=1, Q1#20=0, Q1#30=1 in dapresy mode. Without a response for the
        /// matrix the columns are left as they are.
        /// </summary>
        private void ExportMultipleMentionDichotomized(VariableInfo variableInfo, int matrixIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            IVariable variable = variableInfo.Variable;
            double varHandle;
            string columnName;
            // Unlike ExportSingleMention, the loop suffix is added whenever the block loops, even
            // when MaxLoopSize is 1.
            string suffixForLoopingBlock = ((IBlockItem)variable.Question).Block.EnableLooping
                ? SUFFIXE_MATRICE + matrixIndex.ToString()
                : "";

            if (variable.ChoiceList != null && ResponseExists(variable.Name, matrixIndex, respondent))
            {
                List<IChoice> _choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToList();
                for (int choiceIndex = 1; choiceIndex <= _choices.Count(); choiceIndex++)
                {
                    string choiceValue;
                    if (this.dapresyDataFormat && variable.ChoiceList != null)
                    {
                        choiceValue = _choices[choiceIndex - 1].Value;
                    }
                    else
                    {
                        choiceValue = choiceIndex.ToString();
                    }

                    if (suffixForMultipleOccurence != string.Empty)
                        columnName = variable.Name + suffixForMultipleOccurence + UNDERSCORE + suffixForLoopingBlock + GetChoiceSuffix() + choiceValue;
                    else
                        columnName = variable.Name + suffixForLoopingBlock + GetChoiceSuffix() + choiceValue;

                    if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                        spssCtrl.SetValueNumeric(varHandle, 0);
                }
                for (int mentionIndex = 1; mentionIndex <= variableInfo.MaxMention; mentionIndex++)
                {
                    var mentionValue = GetResponseValue(variable.Name, matrixIndex, mentionIndex, respondent);
                    string choiceValue = string.Empty;
                    // FindIndex returns -1 when no choice matches, giving 0. An unknown code
                    // therefore sets no column but still reaches the open-end write with an empty
                    // code.
                    int choiceIndex = (_choices.FindIndex(c => c.Value == mentionValue) + 1);
                    if (choiceIndex > 0)
                    {
                        if (this.dapresyDataFormat)
                        {
                            choiceValue = _choices[choiceIndex - 1].Value;
                        }
                        else
                        {
                            choiceValue = choiceIndex.ToString();
                        }

                        if (suffixForMultipleOccurence != string.Empty)
                            columnName = FormatVariableName(variable.Name) + suffixForMultipleOccurence + UNDERSCORE + suffixForLoopingBlock + GetChoiceSuffix() + choiceValue;
                        else
                            columnName = FormatVariableName(variable.Name) + suffixForLoopingBlock + GetChoiceSuffix() + choiceValue;

                        if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                            spssCtrl.SetValueNumeric(varHandle, 1);
                    }
                    // Open-end text of each mention is written to the open-end column of the
                    // choice it selected.
                    WriteDichotomizedOpenEnd(variable, matrixIndex, mentionIndex, choiceValue, respondent, suffixForMultipleOccurence);
                }
            }
            // Runs whether or not a response exists. It writes mention 1's open end into the
            // single open-end column that WriteHeader declares for dichotomized variables.
            WriteOpenEnd(variable, matrixIndex, respondent, suffixForMultipleOccurence);
        }

        /// <summary>
        /// Open-end column for a whole matrix: formatted name, occurrence suffix plus "_" if any,
        /// "R" and the matrix when the block loops, then "O". Q5 in a looping block at matrix 2
        /// gives "Q5R2O". The text comes from mention 1.
        /// </summary>
        private void WriteOpenEnd(IVariable variable, int matrixIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            string openColumnName = FormatVariableName(variable.Name)
                + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "")
                + (((IBlockItem)variable.Question).Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex.ToString() : "")
                + SUFFIXE_OPENENDS;

            WriteOpenEnd(variable, openColumnName, GetOpenEnd(variable.Name, matrixIndex, 1, respondent));
        }


        /// <summary>
        /// Per-mention open end: the same prefix plus "M" and the mention, then "O". Mention 3 of
        /// Q5 at matrix 2 gives "Q5R2M3O", also in dapresy mode, because open ends never take "#".
        /// </summary>
        private void WriteOpenEnd(IVariable variable, int matrixIndex, int mentionIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            WriteOpenEnd(variable, FormatVariableName(variable.Name)
                + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "")
                + (((IBlockItem)variable.Question).Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex.ToString() : "")
                + GetMentionSuffix(true) + mentionIndex.ToString()
                + SUFFIXE_OPENENDS,
                GetOpenEnd(variable.Name, matrixIndex, mentionIndex, respondent));
        }

        /// <summary>
        /// Per-choice open end for dichotomized variables: the code from the caller (choice index
        /// or value) follows "C", so choice 2 of Q5 gives "Q5C2O".
        /// </summary>
        private void WriteDichotomizedOpenEnd(IVariable variable, int matrixIndex, int mentionIndex, string responseCode, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            WriteOpenEnd(variable, FormatVariableName(variable.Name)
                + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "")
                + (variable.Question.Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex.ToString() : "")
                + GetChoiceSuffix(true) + responseCode
                + SUFFIXE_OPENENDS,
                GetOpenEnd(variable.Name, matrixIndex, mentionIndex, respondent));
        }

        /// <summary>
        /// Writes only when open ends are exported, the variable has open ends and the text is
        /// non-empty. Text already held by the column in the current case is kept and the new text
        /// follows after a space, so repeated writes to one column accumulate.
        /// </summary>
        private void WriteOpenEnd(IVariable variable, string variableName, string openEnd)
        {
            if (openEnds && variable.HasOpenEnd && !String.IsNullOrEmpty(openEnd))
            {
                double varHandle;
                ReturnCode returnCode = spssCtrl.GetVarHandle(variableName, out varHandle);
                string rpsOc = string.Empty;
                spssCtrl.GetValueChar(varHandle, out rpsOc);
                if (!String.IsNullOrEmpty(rpsOc))
                    openEnd = rpsOc + " " + openEnd;
                if (returnCode == ReturnCode.SPSS_OK)
                    spssCtrl.SetValueCharMarketSight(varHandle, openEnd);
            }
        }

        /// <summary>
        /// Writes the one value column of a variable. The "R" suffix is added only when the block
        /// loops with MaxLoopSize above 1, with "_" after an occurrence suffix, so Q3 in a
        /// 4-iteration loop, matrix 2, first occurrence gives "Q3_OcC1_R2". Numeric variables go
        /// through WriteNumericalValue, and text variables are written as is except Binary ones,
        /// which get a fixed placeholder. The matrix open end follows.
        /// </summary>
        private void ExportSingleMention(VariableInfo variableInfo, int _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence)
        {
            IVariable variable = variableInfo.Variable;
            double varHandle;
            string variableColumnNameMarketSight = FormatVariableName(variable.Name) + _suffixForMultipleOccurence;

            if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
            {
                if (_suffixForMultipleOccurence != string.Empty)
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + UNDERSCORE + SUFFIXE_MATRICE + _matrixIndex.ToString();
                }
                else
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + SUFFIXE_MATRICE + _matrixIndex.ToString();
                }
            }
            var resp = GetResponseValue(variable.Name, _matrixIndex, _respondent);
            if (variableInfo.IsNumeric)
            {
                if (spssCtrl.GetVarHandle(variableColumnNameMarketSight, out varHandle) == ReturnCode.SPSS_OK)
                {
                    WriteNumericalValue(resp, varHandle);
                }
            }
            else if (spssCtrl.GetVarHandle(variableColumnNameMarketSight, out varHandle) == ReturnCode.SPSS_OK)
            {
                spssCtrl.SetValueCharMarketSight(varHandle, variableInfo.Variable.DataTypeEnum == VariableDataType.Binary ? "(Binary Data)" : resp);
            }

            WriteOpenEnd(variable, _matrixIndex, _respondent, _suffixForMultipleOccurence);
        }

        /// <summary>
        /// Without dichotomizing, writes one column per possible mention, 1 to MaxMention. The name
        /// is the formatted name, then the occurrence suffix plus "_", then "R" and the matrix when
        /// looping with size above 1, then the mention suffix and index. Q7, second occurrence,
        /// mention 3, not looping gives "Q7_OcC2_M3", or "Q7_OcC2_#3" in dapresy mode. Absent
        /// mentions are empty strings and follow the blank-value rules.
        /// </summary>
        private void ExportMultipleMention(VariableInfo variableInfo, int _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence)
        {
            IVariable variable = variableInfo.Variable;
            if (dichotomizedMultiple && variableInfo.IsDichotomizable)
            {
                ExportMultipleMentionDichotomized(variableInfo, _matrixIndex, _respondent, _suffixForMultipleOccurence);
                return;
            }

            string variableColumnNameMarketsight;

            for (int mentionIndex = 1; mentionIndex <= variableInfo.MaxMention; mentionIndex++)
            {
                double varHandle;
                variableColumnNameMarketsight = FormatVariableName(variable.Name);

                if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
                {
                    if (_suffixForMultipleOccurence != string.Empty)
                    {
                        variableColumnNameMarketsight = variableColumnNameMarketsight + _suffixForMultipleOccurence + UNDERSCORE + SUFFIXE_MATRICE + _matrixIndex.ToString();
                    }
                    else
                    {
                        variableColumnNameMarketsight = variableColumnNameMarketsight + SUFFIXE_MATRICE + _matrixIndex.ToString();
                    }
                    variableColumnNameMarketsight = variableColumnNameMarketsight + GetMentionSuffix() + mentionIndex.ToString();
                }
                else if (_suffixForMultipleOccurence != string.Empty)
                {
                    variableColumnNameMarketsight = variableColumnNameMarketsight + _suffixForMultipleOccurence + UNDERSCORE + GetMentionSuffix() + mentionIndex.ToString();
                }
                else
                {
                    variableColumnNameMarketsight = variableColumnNameMarketsight + GetMentionSuffix() + mentionIndex.ToString();
                }

                string value = FormatField(GetResponseValue(variable.Name, _matrixIndex, mentionIndex, _respondent), variableInfo);
                if (spssCtrl.GetVarHandle(variableColumnNameMarketsight, out varHandle) == ReturnCode.SPSS_OK)
                {
                    if (variableInfo.IsNumeric)
                    {
                        WriteNumericalValue(value, varHandle);
                    }
                    else
                        spssCtrl.SetValueCharMarketSight(varHandle, value);
                }
                WriteOpenEnd(variable, _matrixIndex, mentionIndex, _respondent, _suffixForMultipleOccurence);
            }
        }
        /// <summary>
        /// Fills randomization position columns with the names WriteHeader declared: block
        /// "{block}[Rm]_P", question "{block}[Rm]_P_{question}", variable randomization
        /// "{question}[Rm]_P_{variable}", variable position "{variable}[Rm]_P", and choice
        /// positions "{variable}[Rm]_P_{value}". Each name goes through GetUniqueColumnName. Each
        /// kind preloads the respondent's data before its position is read.
        /// </summary>
        private void ExportElementsPositions(IVariable variable, int matrixIndex, DTSXMLRespondent respondent, HashSet<BlockMatrixKey> blocks, HashSet<QuestionMatrixKey> questions)
        {
            double varHandle;
            string columnName;

            if (this.exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
            {
                // Add runs first, so HasBlockRandomization is checked only the first time a block
                // and matrix pair is seen in this case, and later variables of the same block skip
                // it.
                if (blocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = matrixIndex }) && this.exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                {
                    exportRandomizationData.PreLoadRespondentBlockRandomization(respondent);
                    columnName = String.Format("{0}_P", GetColumnName(variable.Question.Block, matrixIndex));
                    columnName = GetUniqueColumnName(columnName, variablesToExport);

                    if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                        WriteNumericalValue(this.exportRandomizationData.GetRespondentBlockRandomizationPosition(variable.Question.Block, respondent, matrixIndex).ToString(), varHandle);
                }
            }

            if (this.exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
            {
                // Same once-per-case rule as blocks, keyed by question and matrix.
                if (questions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = matrixIndex }) && this.exportRandomizationData.HasQuestionRandomization(variable.Question))
                {
                    exportRandomizationData.PreLoadRespondentQuestionRandomization(respondent);
                    columnName = String.Format("{0}_P_{1}", GetColumnName(variable.Question.Block, matrixIndex), FormatVariableName(variable.Question.Name));
                    columnName = GetUniqueColumnName(columnName, variablesToExport);
                    if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                        WriteNumericalValue(this.exportRandomizationData.GetRespondentQuestionRandomizationPosition(variable.Question, respondent, matrixIndex).ToString(), varHandle);
                }
            }

            // Variable-level randomization has no set: it is written for every variable that has
            // it, once per matrix.
            if (this.exportRandomizationData.IsRespondentVariableRandomizationPositionExported && this.exportRandomizationData.HasVariableRandomization(variable))
            {
                exportRandomizationData.PreLoadRespondentVariableRandomization(respondent);
                columnName = String.Format("{0}_P_{1}", GetColumnName(variable.Question, matrixIndex), FormatVariableName(variable.Name));
                columnName = GetUniqueColumnName(columnName, variablesToExport);
                if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                    WriteNumericalValue(this.exportRandomizationData.GetRespondentVariableRandomizationPosition(variable, respondent, matrixIndex).ToString(), varHandle);
            }

            // Built before the flag checks because the choice position names below reuse it as
            // their prefix.
            columnName = String.Format("{0}_P", GetColumnName(variable, matrixIndex));
            columnName = GetUniqueColumnName(columnName, variablesToExport);

            if (this.exportRandomizationData.IsVariablesPositionsExported && this.exportRandomizationData.IsVariableRandomized(variable))
            {
                exportRandomizationData.PreLoadRespondentVariablesData(respondent);
                if (spssCtrl.GetVarHandle(columnName, out varHandle) == ReturnCode.SPSS_OK)
                    WriteNumericalValue(this.exportRandomizationData.GetRespondentVariablePosition(variable, respondent, matrixIndex).ToString(), varHandle);
            }

            if (this.exportRandomizationData.IsChoicesPositionsExported && this.exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
            {
                exportRandomizationData.PreLoadRespondentChoicesData(respondent);
                // Choices are visited in Position order, and each gets its own column named after
                // its value.
                foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                {
                    string choiceColumnName = String.Format("{0}_{1}", columnName, choice.Value);
                    choiceColumnName = GetUniqueColumnName(choiceColumnName, variablesToExport);
                    if (spssCtrl.GetVarHandle(choiceColumnName, out varHandle) == ReturnCode.SPSS_OK)
                        WriteNumericalValue(this.exportRandomizationData.GetRespondentChoicePosition(variable, choice, respondent, matrixIndex).ToString(), varHandle);
                }
            }
        }
        /// <summary>
        /// Block column base: formatted name plus any occurrence suffix, with "R" and the matrix
        /// only when looping with MaxLoopSize above 1, and "_" between suffixes. Block "B1", loop
        /// size 3, matrix 2 gives "B1R2". Every call in this class omits the occurrence suffix.
        /// </summary>
        private string GetColumnName(IBlock block, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableColumnNameMarketSight = FormatVariableName(block.Name) + suffixForMultipleOccurence;
            if (block.EnableLooping && block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + UNDERSCORE + SUFFIXE_MATRICE + matrix.ToString();
                }
                else
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + SUFFIXE_MATRICE + matrix.ToString();
                }
            }
            return variableColumnNameMarketSight;
        }
        /// <summary>
        /// Same rule for a question name, using the question's block for the looping test.
        /// </summary>
        private string GetColumnName(IQuestion question, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableColumnNameMarketSight = FormatVariableName(question.Name) + suffixForMultipleOccurence;
            if (question.Block.EnableLooping && question.Block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + UNDERSCORE + SUFFIXE_MATRICE + matrix.ToString();
                }
                else
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + SUFFIXE_MATRICE + matrix.ToString();
                }
            }
            return variableColumnNameMarketSight;
        }

        /// <summary>
        /// Same rule for a variable name, using the block of the variable's question; e.g. "Q9" in
        /// a non-looping block stays "Q9" for any matrix.
        /// </summary>
        private string GetColumnName(IVariable variable, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableColumnNameMarketSight = FormatVariableName(variable.Name) + suffixForMultipleOccurence;
            if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + UNDERSCORE + SUFFIXE_MATRICE + matrix.ToString();
                }
                else
                {
                    variableColumnNameMarketSight = variableColumnNameMarketSight + SUFFIXE_MATRICE + matrix.ToString();
                }
            }
            return variableColumnNameMarketSight;
        }

        /// <summary>
        /// Blank or whitespace-only text writes MISSING_VALUE_BLANK when the replace flag is on and
        /// writes nothing otherwise. Other text is parsed with NumberStyles.Any in the invariant
        /// culture, so "1,234.5" becomes 1234.5. Unparseable text like "abc" writes MISSING_VALUE
        /// only with the flag on.
        /// </summary>
        private void WriteNumericalValue(string _rpsContent, double _varHandle)
        {
            if (_rpsContent != null && _rpsContent.Trim().Length == 0)
            {
                if (replaceEmtptyFieldsWithMinus9998And9999Value)
                {
                    spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE_BLANK);
                }
                return;
            }

            double myValue;

            if (double.TryParse(_rpsContent.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out myValue))
            {
                spssCtrl.SetValueNumeric(_varHandle, myValue);
            }

            else
            {
                if (replaceEmtptyFieldsWithMinus9998And9999Value)
                {
                    spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE);
                }
            }
        }

        /// <summary>
        /// Splits the export list: system information variables are written into the current case
        /// right away, and all others are returned in list order for ExportRespondent. Column names
        /// here use the raw export name plus "_OcC" and the occurrence number when the name appears
        /// more than once, matching WriteHeader's system branch.
        /// </summary>
        private ArrayList WriteSystemVariablesValues(int _callIndex, DTSXMLRespondent _respondent, DTSExportVariables _targetVariables, bool _useCalls)
        {
            ArrayList variables = new ArrayList();           
            Dictionary<string, int> entriesCount = new Dictionary<string, int>();

            for (int i = 0; i < _targetVariables.Count; i++)
            {
                DTSExportVariable variable = _targetVariables[i];

                if (variable is DTSExportSystemInformationVariable)
                {
                    string variableName = variable.Name;
                    string sysVarSuffixForMultipleOccurence = variable.Name;

                    string tmpVariableName = string.Empty;
                    int entriesCounter = 1;
                    int variableEntriesCount = _extractedVarEntriesCount.ContainsKey(variableName)
                                                    ? _extractedVarEntriesCount[variableName]
                                                    : 0;
                    if (entriesCount.ContainsKey(sysVarSuffixForMultipleOccurence))
                    {
                        entriesCounter = entriesCount[sysVarSuffixForMultipleOccurence] + 1;
                        entriesCount[sysVarSuffixForMultipleOccurence] = entriesCounter;
                    }
                    else
                    {
                        entriesCount.Add(sysVarSuffixForMultipleOccurence, entriesCounter);
                    }

                    if (variableEntriesCount > 1)
                    {
                        tmpVariableName = sysVarSuffixForMultipleOccurence + PREFIXE_FIELDOCCURENCE + entriesCount[sysVarSuffixForMultipleOccurence];
                    }
                    else
                    {
                        tmpVariableName = sysVarSuffixForMultipleOccurence;
                    }

                    string value = string.Empty;

                    // With call history the value is the one for this call, and dates use the
                    // yyyyMMdd format; otherwise the respondent-level value is used.
                    if (_useCalls)
                    {
                        value = _respondent.GetValueForCall(variable, _callIndex, _lastCallDateformat);
                    }
                    else
                    {
                        value = _respondent.GetValue(variable);
                    }

                    // need a system variable handle
                    double systemVarHandle;
                    ReturnCode returnCode = spssCtrl.GetVarHandle(tmpVariableName, out systemVarHandle);
                    if (returnCode == ReturnCode.SPSS_OK)
                    {
                        // The dapresy extras run only when the system variable's own column
                        // resolved. The record number also feeds RespondentId, or 0 if it does not
                        // parse, and the last call date feeds ResponseDate as an SPSS date. Both
                        // happen only when the survey has no variable of that name.
                        if (this.dapresyDataFormat)
                        {
                            double fixedVarHandle;
                            if (variable is DTSExportVariableRecordNo && this.GetVariable(DAPRESY_VAR_RESPONDENTID) == null)
                            {
                                returnCode = spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONDENTID, out fixedVarHandle);
                                double tmpValue;
                                double.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out tmpValue);
                                spssCtrl.SetValueNumeric(fixedVarHandle, tmpValue);
                            }
                            else if ((variable is DTSExportVariableLastCallDate) && this.GetVariable(DAPRESY_VAR_RESPONSEDATE) == null)
                            {
                                returnCode = spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONSEDATE, out fixedVarHandle);
                                DateTime tmpDate;
                                double spssDate = 0;
                                // A value not in exactly yyyyMMdd form falls back to today's date,
                                // shifted from UTC by UtcOffset hours.
                                if (DateTime.TryParseExact(value, _lastCallDateformat, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate))
                                {
                                    spssCtrl.ConvertDate(tmpDate.Day, tmpDate.Month, tmpDate.Year, out spssDate);
                                }
                                else
                                {
                                    // For default value take UTC now because LastCallDate value was supposed to be empty
                                    DateTime utcNow = DateTime.UtcNow.AddHours(UtcOffset);
                                    spssCtrl.ConvertDate(utcNow.Day, utcNow.Month, utcNow.Year, out spssDate);
                                }

                                spssCtrl.SetValueNumeric(fixedVarHandle, spssDate);
                            }
                        }

                        // Call count in dapresy mode and last call result are stored as numbers. A
                        // failed TryParse leaves 0, so empty values become 0. Call count parses
                        // with the current culture, last call result with the invariant culture,
                        // and every other system variable is written as text.
                        if (this.dapresyDataFormat && variable is DTSExportVariableCallCount)
                        {
                            // Call count is saved as 0 if it is empty
                            double tmpValue;
                            double.TryParse(value.Trim(), out tmpValue);
                            spssCtrl.SetValueNumeric(systemVarHandle, tmpValue);
                        }
                        else if (variable is DTSExportVariableLastCallResult)
                        {
                            double tmpValue;
                            double.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out tmpValue);
                            spssCtrl.SetValueNumeric(systemVarHandle, tmpValue);
                        }
                        else
                        {
                            spssCtrl.SetValueCharMarketSight(systemVarHandle, value);
                        }
                    }
                    //do not need add to the variable list since it's not an A4S variable

                }
                else
                {
                    variables.Add(variable);
                }
            }
            return variables;
        }

        /// <summary>
        /// Shorthand for mention 1, used by single-mention variables.
        /// </summary>
        private static string GetResponseValue(string _questionAlias, int _matrixIndex, DTSXMLRespondent _respondent)
        {
            return GetResponseValue(_questionAlias, _matrixIndex, 1, _respondent);
        }

        /// <summary>
        /// True when the respondent answered the question in this matrix, whatever the mentions
        /// hold.
        /// </summary>
        private static bool ResponseExists(string _questionAlias, int _matrixIndex, DTSXMLRespondent _respondent)
        {
            return _respondent.QuestionResponses.ContainsKey(_questionAlias) && _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex);
        }

        /// <summary>
        /// Walks question, matrix, then mention and returns an empty string when any level is
        /// absent; otherwise it returns the stored content as it is.
        /// </summary>
        private static string GetResponseValue(string _questionAlias, int _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent)
        {
            string value = string.Empty;
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias) && _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex) && _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                value = _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsContent;
            }
            return value;
        }
        #endregion

        #region SPSS IO Interface utils functions

        /// <summary>
        /// A return code other than SPSS_OK aborts with an exception naming the code and path; on
        /// success the full dictionary is declared.
        /// </summary>
        private void CreateSpssFile(string _destFileName, int _clientId, int _projectId)
        {
            ReturnCode ret = spssCtrl.OpenWrite(_destFileName);
            if (ret == ReturnCode.SPSS_OK)
            {
                WriteHeader(ExportTaskConfiguration.ExportVariables, _clientId, _projectId, dichotomizedMultiple, openEnds);
            }
            else
            {
                throw new Exception("Error creating Spss file ReturnCode=" + ret + " file: " + _destFileName);
            }
        }


        /// <summary>
        /// SPSS_DICT_COMMIT is accepted as well as SPSS_OK, because the reopened file already
        /// carries a committed dictionary; any other code throws.
        /// </summary>
        private void AppendSpssFile(string _destFileName)
        {
            ReturnCode ret = spssCtrl.OpenAppend(_destFileName);
            switch (ret)
            {
                case ReturnCode.SPSS_OK:
                case ReturnCode.SPSS_DICT_COMMIT:
                    return;
            }
            throw new Exception("Error creating Spss file ReturnCode=" + ret + " file: " + _destFileName);
        }


        /// <summary>
        /// Declares the file info, then every column, in export-list order and with the same naming
        /// and occurrence numbering as the data writers, then the dummy weight. Data writes later
        /// find columns by these names, so a change to naming here must be mirrored in the writers.
        /// </summary>
        private void WriteHeader(DTSExportVariables _variables, int _clientId, int _projectId, bool _dichotomizedMultiple, bool _includeOpenEnds)
        {
            // For project 42 the text becomes "COMMAND CENTER PROJECT : 42".
            string titleAndId = "COMMAND CENTER "; // max 65 characters

            bool occurenceChange = false;
            ReturnCode ret;
            //Gestion du cas multi-occurence
            List<DTSExportVariable> _variablesList = new List<DTSExportVariable>();

            titleAndId += "PROJECT : " + _projectId;

            ret = spssCtrl.SetTextInfo(titleAndId);
            ret = spssCtrl.SetIdString(titleAndId);
            ret = spssCtrl.CommitHeader();

            HashSet<BlockMatrixKey> blocks = new HashSet<BlockMatrixKey>();
            HashSet<QuestionMatrixKey> questions = new HashSet<QuestionMatrixKey>();

            Dictionary<string, int> systemVarEntriesCount = new Dictionary<string, int>();
            Dictionary<string, int> entriesCount = new Dictionary<string, int>();
            int variableCount = 0;

            for (int iVar = 0; iVar < _variables.Count; iVar++)
            {
                if (iVar % 10 == 0)
                {
                    Thread.Sleep(1); //We need to start stopping the current thread when a certain iteration is reached to give windows the opportunity to process away the thread memory.
                }

                DTSExportVariable exportVariable = _variables[iVar];
                string variableName = string.Empty;
                occurenceChange = false;

                // System variable columns are named from the raw export name plus "_OcC" and the
                // occurrence number when it repeats. The label is the display name with the same
                // suffix.
                if (exportVariable is DTSExportSystemInformationVariable)
                {
                    variableName = FormatVariableName(exportVariable.Name);
                    int variableEntriesCount = _extractedVarEntriesCount.ContainsKey(variableName)
                                                    ? _extractedVarEntriesCount[variableName]
                                                    : 0;
                    int entriesCounter = 1;

                    if (systemVarEntriesCount.ContainsKey(variableName))
                    {
                        entriesCounter = systemVarEntriesCount[variableName] + 1;
                        systemVarEntriesCount[variableName] = entriesCounter;
                    }
                    else
                    {
                        systemVarEntriesCount.Add(variableName, entriesCounter);
                    }

                    string tmpVariableName = string.Empty;
                    if (variableEntriesCount > 1)
                    {
                        occurenceChange = true;
                        tmpVariableName = PREFIXE_FIELDOCCURENCE + systemVarEntriesCount[variableName];
                    }

                    string variableNameMarketsight = occurenceChange ? exportVariable.Name + tmpVariableName : exportVariable.Name;

                    string labelMarketSight = GetSystemVariableDisplayName(exportVariable);
                    if (occurenceChange)
                        labelMarketSight += tmpVariableName;

                    // In dapresy mode the extra RespondentId and ResponseDate columns are declared
                    // just before the system variable that feeds them. They are declared only when
                    // the survey has no variable of that name, and ResponseDate is marked as a
                    // date.
                    if (dapresyDataFormat)
                    {
                        // Before we add the respondent's id if there are system fields.
                        // We ignore the respondent id if it is already present in the survey
                        if (exportVariable is DTSExportVariableRecordNo && this.GetVariable(DAPRESY_VAR_RESPONDENTID) == null)
                        {
                            spssCtrl.SetVarName(DAPRESY_VAR_RESPONDENTID, 0, true);
                            spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONDENTID, labelMarketSight);
                        }
                        // Before we add the response's date if there are system fields.
                        // We ignore the response date if it is already present in the survey
                        else if ((exportVariable is DTSExportVariableLastCallDate) && this.GetVariable(DAPRESY_VAR_RESPONSEDATE) == null)
                        {
                            spssCtrl.SetVarName(DAPRESY_VAR_RESPONSEDATE, 0, true);
                            spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONSEDATE, labelMarketSight);
                            spssCtrl.SetVariableAsDate(DAPRESY_VAR_RESPONSEDATE);
                        }
                    }

                    // Last call result is numeric, with value labels 0 to 6 for the disposition
                    // codes taken from resources.
                    if (exportVariable is DTSExportVariableLastCallResult)
                    {
                        spssCtrl.SetVarName(variableNameMarketsight, 0, true);
                        spssCtrl.SetVarLabel(variableNameMarketsight, labelMarketSight);

                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 0, global::Resources.Types.DispositionCodeEmpty);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 1, global::Resources.Types.DispositionCodeCompleted);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 2, global::Resources.Types.DispositionCodeDropped);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 3, global::Resources.Types.DispositionCodeScreenedOut);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 4, global::Resources.Types.DispositionCodeInterrupted);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 5, global::Resources.Types.DispositionCodeOutOfQuota);
                        spssCtrl.SetVarNValueLabel(variableNameMarketsight, 6, global::Resources.Types.DispositionCodeReset);
                    }
                    else if (exportVariable is DTSExportVariableLanguage)
                    {
                        var languages = DataContext.Get(this.ClientId).Survey.GetAvailableLanguages(this.ProjectId);

                        spssCtrl.SetVarName(variableNameMarketsight, exportVariable.FieldLength, true);
                        spssCtrl.SetVarLabel(variableNameMarketsight, labelMarketSight);

                        foreach (var language in languages)
                        {
                            // Find language long name in the resources, else in the culture
                            string longName = Resources.Languages.ResourceManager.GetString("Name_" + language.ToLower());

                            // Without a resource name, the English name of the culture is used,
                            // and the bare code only if neither yields a name.
                            if (longName == null)
                            {
                                var languageReference = new CultureInfo(language);

                                if (languageReference != null)
                                {
                                    longName = languageReference.EnglishName;
                                }
                            }

                            spssCtrl.SetVarCValueLabel(variableNameMarketsight, language, longName ?? language);
                        }
                    }
                    else if (dapresyDataFormat && exportVariable is DTSExportVariableCallCount)
                    {
                        spssCtrl.SetVarName(variableNameMarketsight, 0, true);
                        spssCtrl.SetVarLabel(variableNameMarketsight, labelMarketSight);
                    }
                    else
                    {
                        spssCtrl.SetVarName(variableNameMarketsight, exportVariable.FieldLength, true);
                        spssCtrl.SetVarLabel(variableNameMarketsight, labelMarketSight);
                    }
                }
                else
                {
                    _variablesList.Add(exportVariable);

                    // write question information
                    occurenceChange = false;
                    VariableInfo writeableVariable = GetVariable(exportVariable.Name);
                    IVariable variable = writeableVariable.Variable;
                    // Choices are ordered by Position, so index n-1 in the mention loop is the
                    // choice with the n-th smallest position.
                    IChoice[] choiceList = variable.ChoiceList != null ? variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray() : new IChoice[0];
                    IChoice[] openChoiceList = choiceList.Where(c => c.OpenEnd != OpenEndType.None).ToArray();

                    if (variable != null)
                    {
                        if (variableCount % 10 == 0)
                        {
                            Thread.Sleep(1); //give windows the opportunity to process away the thread memory.
                        }

                        string matrixSuffix = SUFFIXE_MATRICE + variableCount;
                        variableName = FormatVariableName(variable.Name);
                        int entriesCounter = 1;
                        string suffixForMultipleOccurence = string.Empty;

                        int variableEntriesCount = _extractedVarEntriesCount.ContainsKey(variableName)
                                                        ? _extractedVarEntriesCount[variableName]
                                                        : 0;

                        // Occurrence numbering matches ExportRespondent: the n-th copy of a
                        // repeated name gets "_OcC" and n.
                        if (entriesCount.ContainsKey(variableName))
                        {
                            entriesCounter = entriesCount[variableName] + 1;
                            entriesCount[variableName] = entriesCounter;
                        }
                        else
                        {
                            entriesCount.Add(variableName, entriesCounter);
                        }
                        if (variableEntriesCount > 1)
                        {
                            occurenceChange = true;
                            suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + entriesCount[variableName];
                        }

                        // Dichotomized variables get one column per choice rather than per
                        // mention: 5 choices with MaxMention 3 give Q1C1 to Q1C5 instead of Q1M1
                        // to Q1M3.
                        bool isDichotomized = _dichotomizedMultiple && writeableVariable.IsDichotomizable;
                        int optionCount = writeableVariable.MaxMention;

                        if (isDichotomized)
                        {
                            optionCount = variable.ChoiceList != null ? choiceList.Count() : 0;
                        }
                        else
                        {
                            optionCount = writeableVariable.MaxMention;
                        }

                        int maxMatrixSize = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;

                        // Question text and the variable's extra label are cleaned first; a
                        // missing text becomes an empty string.
                        string questionText = CleanText(GetQuestionText(variable.Question, selectedLanguage) ?? string.Empty);
                        string variableLabel = CleanText(GetVariableAdditionalLabel(variable, selectedLanguage) ?? string.Empty);
                        string columnLabel;
                        int isoldlabelMaxLength = SAV_LABEL_MAXLENGTH;
                        int questionByteCount = encoding.GetByteCount(questionText);

                        // Dichotomized labels later get the choice text appended, and the budget
                        // is reduced by 56 bytes, from 256 to 200.
                        if (isDichotomized)
                        {
                            isoldlabelMaxLength -= 56;
                        }

                        // With a variable label, the separator's length is taken from the budget
                        // and the two texts share it. From 253 bytes, a 200-byte question and a
                        // 100-byte label exceed it, so the label keeps 100 and the question is cut
                        // to 153. A label of the whole budget or more gives both parts half (126)
                        // when the shorter exceeds that, else both get the budget minus the
                        // shorter.
                        if (!string.IsNullOrWhiteSpace(variableLabel))
                        {
                            isoldlabelMaxLength -= LABEL_SEPARATOR.Length;
                            int variableLabelByteCount = encoding.GetByteCount(variableLabel);

                            if (questionByteCount + variableLabelByteCount > isoldlabelMaxLength)
                            {
                                int questionLabelMaxLength;
                                int variableLabelMaxLength;

                                if (variableLabelByteCount >= isoldlabelMaxLength)
                                {
                                    int halfMaxLength = isoldlabelMaxLength / 2;
                                    int shortestByteCount = Math.Min(questionByteCount, variableLabelByteCount);
                                    int tmpMax = shortestByteCount > halfMaxLength
                                        ? halfMaxLength
                                        : isoldlabelMaxLength - shortestByteCount;

                                    variableLabelMaxLength = tmpMax;
                                    questionLabelMaxLength = tmpMax;
                                }
                                else
                                {
                                    variableLabelMaxLength = variableLabelByteCount;
                                    questionLabelMaxLength = isoldlabelMaxLength - variableLabelMaxLength;
                                }

                                columnLabel = (questionByteCount > questionLabelMaxLength
                                                  ? StringHelper.Substring(questionText, encoding, questionLabelMaxLength)
                                                  : questionText)
                                    + LABEL_SEPARATOR
                                    + (variableLabel.Length > variableLabelMaxLength
                                          ? StringHelper.Substring(variableLabel, encoding, variableLabelMaxLength)
                                          : variableLabel);
                            }
                            else
                            {
                                columnLabel = questionText + LABEL_SEPARATOR + variableLabel;
                            }
                        }
                        else
                        {
                            // Without a variable label the question text alone is cut to the
                            // budget.
                            columnLabel = questionByteCount > isoldlabelMaxLength
                                ? StringHelper.Substring(questionText, encoding, isoldlabelMaxLength)
                                : questionText;
                        }

                        // Zero when open ends are excluded, which stops every per-mention open-end
                        // declaration below.
                        int openEndMaxLength = _includeOpenEnds ? writeableVariable.OpenEndMaxLength : 0;

                        // Here "R" and the iteration are added whenever the block loops, unlike
                        // GetColumnName, which also needs MaxLoopSize above 1.
                        for (int matrixIndex = 1; matrixIndex <= maxMatrixSize; matrixIndex++)
                        {
                            if (variable.Question.Block.EnableLooping)
                            {
                                matrixSuffix = SUFFIXE_MATRICE + matrixIndex;
                            }
                            else
                            {
                                matrixSuffix = "";
                            }

                            string fieldName;

                            // Position columns are declared in the same order and with the same
                            // names that ExportElementsPositions writes. The block and question
                            // sets here span the whole header, so each pair is declared once.
                            if (exportRandomizationData.IsRespondentBlockRandomizationPositionExported)
                            {
                                if (blocks.Add(new BlockMatrixKey { BlockId = variable.Question.Block.Id, Matrix = matrixIndex }) && this.exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                                {
                                    fieldName = String.Format("{0}_P", GetColumnName(variable.Question.Block, matrixIndex));
                                    fieldName = GetUniqueColumnName(fieldName, variablesToExport);
                                    spssCtrl.SetVarName(fieldName, 0, true);
                                    spssCtrl.SetVarLabel(fieldName, String.Format(InlineTexts.RandomizationPositionForBlock, variable.Question.Block.Name));
                                }
                            }

                            if (exportRandomizationData.IsRespondentQuestionRandomizationPositionExported)
                            {
                                if (questions.Add(new QuestionMatrixKey { QuestionId = variable.Question.Id, Matrix = matrixIndex }) && this.exportRandomizationData.HasQuestionRandomization(variable.Question))
                                {
                                    fieldName = String.Format("{0}_P_{1}", GetColumnName(variable.Question.Block, matrixIndex), FormatVariableName(variable.Question.Name));
                                    fieldName = GetUniqueColumnName(fieldName, variablesToExport);
                                    spssCtrl.SetVarName(fieldName, 0, true);
                                    spssCtrl.SetVarLabel(fieldName, String.Format(InlineTexts.RandomizationPositionForQuestion, variable.Question.Name));
                                }
                            }

                            if (exportRandomizationData.IsRespondentVariableRandomizationPositionExported && this.exportRandomizationData.HasVariableRandomization(variable))
                            {
                                fieldName = String.Format("{0}_P_{1}", GetColumnName(variable.Question, matrixIndex), FormatVariableName(variable.Name));
                                fieldName = GetUniqueColumnName(fieldName, variablesToExport);
                                spssCtrl.SetVarName(fieldName, 0, true);
                                spssCtrl.SetVarLabel(fieldName, String.Format(InlineTexts.RandomizationPositionForVariable, variable.Name));
                            }
                            
                            // Dichotomized variables with open ends get one extra matrix-level
                            // open-end column labelled like the variable; mention 1's text is
                            // written into it.
                            if (isDichotomized && _includeOpenEnds && variable.HasOpenEnd)
                            {
                                string variableColumnNameMarketsight = variable.Name + matrixSuffix + SUFFIXE_OPENENDS;

                                spssCtrl.SetOeVarName(variableColumnNameMarketsight, openEndMaxLength);
                                spssCtrl.SetVarLabel(variableColumnNameMarketsight, columnLabel);
                            }

                            for (int mentionIndex = 1; mentionIndex <= optionCount; mentionIndex++)
                            {
                                string mentionSuffix = "";
                                string openSuffix = "";

                                // For dichotomized columns the suffix is the choice value in
                                // dapresy mode, else the 1-based position; multi-mention columns
                                // get "M" or "#" and the mention number; a single mention gets
                                // none.
                                if (isDichotomized)
                                {
                                    if (this.dapresyDataFormat && variable.ChoiceList != null)
                                    {
                                        IChoice tmpChoice = choiceList[mentionIndex - 1];
                                        mentionSuffix = GetChoiceSuffix() + tmpChoice.Value;
                                        openSuffix = GetChoiceSuffix(true) + tmpChoice.Value;
                                    }
                                    else
                                    {
                                        mentionSuffix = GetChoiceSuffix() + mentionIndex;
                                        openSuffix = GetChoiceSuffix(true) + mentionIndex;
                                    }
                                }
                                else if (optionCount > 1)
                                {
                                    mentionSuffix = GetMentionSuffix() + mentionIndex;
                                    openSuffix = GetMentionSuffix(true) + mentionIndex;
                                }

                                string variableColumnNameMarketsight = string.Empty;
                                string variableColumnNameMarketsightForOpenEnd = string.Empty;
                                // With no loop or mention suffix, the name is the formatted name
                                // plus any occurrence suffix with no underscore. Otherwise the
                                // occurrence suffix is followed by "_": Q2, first occurrence, R2
                                // and M1 give "Q2_OcC1_R2M1", with open end "Q2_OcC1_R2M1O".
                                if (string.IsNullOrEmpty(matrixSuffix + mentionSuffix))
                                {
                                    if (occurenceChange)
                                    {
                                        variableColumnNameMarketsight = FormatVariableName(variable.Name)
                                            + suffixForMultipleOccurence;
                                        variableColumnNameMarketsightForOpenEnd = FormatVariableName(variable.Name)
                                            + suffixForMultipleOccurence;
                                    }
                                    else
                                    {
                                        variableColumnNameMarketsight = FormatVariableName(variable.Name);
                                        variableColumnNameMarketsightForOpenEnd = FormatVariableName(variable.Name);
                                    }
                                }
                                else if (occurenceChange)
                                {
                                    variableColumnNameMarketsight = FormatVariableName(variable.Name)
                                        + suffixForMultipleOccurence + UNDERSCORE
                                        + matrixSuffix + mentionSuffix;
                                    variableColumnNameMarketsightForOpenEnd = FormatVariableName(variable.Name)
                                       + suffixForMultipleOccurence + UNDERSCORE
                                       + matrixSuffix + openSuffix;
                                }
                                else
                                {
                                    variableColumnNameMarketsight = FormatVariableName(variable.Name)
                                        + matrixSuffix + mentionSuffix;
                                    variableColumnNameMarketsightForOpenEnd = FormatVariableName(variable.Name)
                                        + matrixSuffix + openSuffix;
                                }

                                // Numeric and dichotomized columns are declared with width 0. Both
                                // missing values are declared when the replace flag is on, and
                                // none otherwise.
                                if (writeableVariable.IsNumeric || isDichotomized)
                                {
                                    ret = spssCtrl.SetVarName(variableColumnNameMarketsight, 0, true);

                                    double missing1 = 0;
                                    double missing2 = 0;
                                    MissingValueFormatCode missingValueFormat = MissingValueFormatCode.SPSS_NO_MISSVAL;

                                    if (replaceEmtptyFieldsWithMinus9998And9999Value)
                                    {
                                        missing1 = MISSING_VALUE;
                                        missing2 = MISSING_VALUE_BLANK;
                                        missingValueFormat = MissingValueFormatCode.SPSS_TWO_MISSVAL;
                                    }

                                    spssCtrl.SetVarNMissingValues(variableColumnNameMarketsight, missingValueFormat, missing1, missing2, 0);
                                }
                                else
                                {
                                    // Other columns take CodeWidth as their width, with the third
                                    // argument set from the variable type.
                                    ret = spssCtrl.SetVarName(variableColumnNameMarketsight, writeableVariable.CodeWidth, variable.VariableTypeEnum != 0);
                                }

                                string label = columnLabel;
                                // Dichotomized labels append the choice, e.g. "Which fruits? 2 =
                                // Apple". In dapresy mode value 1 is labelled with the choice
                                // text, otherwise the column gets Yes for 1 and No for 0 below.
                                if (isDichotomized && variable.ChoiceList != null)
                                {
                                    IChoice choice = choiceList[mentionIndex - 1];

                                    string choiceText = CleanText((GetChoiceText(choice, selectedLanguage) ?? string.Empty));
                                    string nb = choice.Value + " = " + choiceText;
                                    label = columnLabel + " " + nb;
                                    if (label.Length > SAV_LABEL_MAXLENGTH)
                                    {
                                        label = label.Substring(0, 255);
                                    }

                                    if (this.dapresyDataFormat)
                                    {
                                        spssCtrl.SetVarNValueLabel(variableColumnNameMarketsight, 1, CleanText((GetChoiceText(choice, selectedLanguage) ?? choice.Value)));
                                    }
                                }

                                // dapresy mode never leaves a label empty; the column name is used
                                // instead.
                                if (this.dapresyDataFormat && string.IsNullOrEmpty(label))
                                {
                                    label = variableColumnNameMarketsight;
                                }

                                ret = spssCtrl.SetVarLabel(variableColumnNameMarketsight, label);

                                if (isDichotomized)
                                {
                                    if (!dapresyDataFormat)
                                    {
                                        ret = spssCtrl.SetVarNValueLabel(variableColumnNameMarketsight, 1, "Yes");
                                        ret = spssCtrl.SetVarNValueLabel(variableColumnNameMarketsight, 0, "No");
                                    }
                                }
                                else
                                {
                                    // Non-dichotomized columns label every choice value. Numeric
                                    // columns use a numeric label when the value parses in the
                                    // invariant culture and a character label otherwise.
                                    foreach (var choice in choiceList)
                                    {
                                        string value = choice.Value;

                                        string valueLabel = CleanText((GetChoiceText(choice, selectedLanguage) ?? string.Empty));

                                        if (this.dapresyDataFormat && string.IsNullOrEmpty(valueLabel))
                                        {
                                            valueLabel = string.IsNullOrEmpty(value) ? "value" : value;
                                        }

                                        if (writeableVariable.IsNumeric)
                                        {
                                            double varval;

                                            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out varval))
                                            {
                                                ret = spssCtrl.SetVarNValueLabel(variableColumnNameMarketsight, varval, valueLabel);
                                            }
                                            else
                                            {
                                                // If cannot parse as number, an attempt is made to save as Char
                                                ret = spssCtrl.SetVarCValueLabel(variableColumnNameMarketsight, value, valueLabel);
                                            }
                                        }
                                        else
                                        {
                                            ret = spssCtrl.SetVarCValueLabel(variableColumnNameMarketsight, value, valueLabel);
                                        }
                                    }
                                }

                                // When the variable has an open-end answer code, that code is
                                // labelled "AnswerCode", as a number if the column is numeric and
                                // the code parses.
                                String oecodePE = questionnaireContext.Variables.GetVariableOpenEndAnswerCode(variable, questionnaireLanguage);
                                if (oecodePE != null)
                                {
                                    if (writeableVariable.IsNumeric)
                                    {
                                        double varval;
                                        if (double.TryParse(oecodePE, NumberStyles.Any, CultureInfo.InvariantCulture, out varval))
                                        { 
                                            ret = spssCtrl.SetVarNValueLabel(variableColumnNameMarketsight, varval, "AnswerCode"); 
                                        }
                                            else
                                        {
                                            spssCtrl.SetVarCValueLabel(variableColumnNameMarketsight, oecodePE, "AnswerCode");
                                        }
                                    }
                                    else
                                    {
                                        spssCtrl.SetVarCValueLabel(variableColumnNameMarketsight, oecodePE, "AnswerCode");
                                    }
                                }

                                // An open-end column is declared for each mention column when open
                                // ends are included. For dichotomized variables it is declared
                                // only where HasOpenEndData finds the choice open-ended.
                                if (openEndMaxLength > 0
                                    && (!isDichotomized || HasOpenEndData(variable, choiceList, openChoiceList, matrixIndex, mentionIndex)))
                                {
                                    string variableNameMarketsight = variableColumnNameMarketsightForOpenEnd + SUFFIXE_OPENENDS;
                                    ret = spssCtrl.SetOeVarName(variableNameMarketsight, openEndMaxLength);
                                    ret = spssCtrl.SetVarLabel(variableNameMarketsight, label);
                                }
                            }

                            // Variable and choice position columns are declared once per matrix
                            // after all mention columns.
                            string columnName = GetColumnName(variable, matrixIndex);
                            columnName = String.Format("{0}_P", columnName);
                            columnName = GetUniqueColumnName(columnName, variablesToExport);
                            if (exportRandomizationData.IsVariablesPositionsExported && this.exportRandomizationData.IsVariableRandomized(variable))
                            {
                                spssCtrl.SetVarName(columnName, 0, true);
                                spssCtrl.SetVarLabel(columnName, String.Format(InlineTexts.RelativePositionForVariable, variable.Name));
                            }
                            if (exportRandomizationData.IsChoicesPositionsExported && this.exportRandomizationData.IsChoiceRandomized(variable) && variable.ChoiceList != null)
                            {
                                foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                                {
                                    var un = String.Format("{0}_{1}", columnName, choice.Value);
                                    un = GetUniqueColumnName(un, variablesToExport);
                                    spssCtrl.SetVarName(un, 0, true);
                                    spssCtrl.SetVarLabel(un, String.Format(InlineTexts.RelativePositionForVariableChoice, variable.Name, choice.Value));
                                }
                            }
                        }

                        // Counts only variables that resolved, and drives the periodic Sleep
                        // above.
                        variableCount++;
                    }
                }                
            }

            // Marketsight always want the weight to be present.
            if (this.dapresyDataFormat && this.GetVariable("WEIGHT") == null)
            {
                ret = spssCtrl.SetVarName("WEIGHT", 0, true);
                ret = spssCtrl.SetVarLabel("WEIGHT", "Dummy Weight Variable");
                exportDummyWeight = true;
            }

            // write end of record
            ret = spssCtrl.CommitHeader();
        }

        /// <summary>
        /// False when the variable has no open-ended choices. Without dichotomizing it searches
        /// stored responses for this variable, matrix and mention whose content is an open-ended
        /// choice value and whose open text is non-empty. When dichotomizing, mention is a 1-based
        /// choice position, and the result is whether that choice's value matches an open-ended
        /// choice ignoring case.
        /// </summary>
        private bool HasOpenEndData(IVariable variable, IChoice[] choices, IChoice[] openEndChoices, int matrix, int mention)
        {
            if (openEndChoices.Count() == 0)
            {
                return false;
            }

            IUnitOfWork entities;
            // The survey data entities are fetched before branching, even when the dichotomized
            // branch does not use them.
            entities = DataContext.Config.GetSurveyDataEntities(this.ClientId, this.ProjectId);

            if (!dichotomizedMultiple)
            {
                foreach (IChoice choice in openEndChoices)
                {
                    if (entities.Responses.Any(r => r.VariableName == variable.Name
                                               && r.Matrix == matrix
                                               && r.Mention == mention
                                               && r.Content == choice.Value
                                               && !string.IsNullOrEmpty(r.Opened)))
                    {
                        return true;
                    }
                }
            }
            else
            {
                string _code = choices[mention - 1].Value;

                return openEndChoices.Any(c => c.Value.Equals(_code, StringComparison.InvariantCultureIgnoreCase));
            }
            return false;
        }
        #endregion

        #region IDTSExportTask interface
        /// <summary>
        /// Format key under which this task is selected.
        /// </summary>
        public override string SupportedFormat
        {
            /// <summary>
            /// SupportedFormat
            /// </summary>
            get { return "MarketSight"; }
        }

        /// <summary>
        /// Configuration specialization
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // Casts the base configuration, so a configuration of another type throws
            // InvalidCastException on first use.
            get
            {
                return (DTSBaseExportTaskConfiguration)config;
            }
        }
        #endregion
    }
}
