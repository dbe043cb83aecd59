/*
 * Writes survey respondents read from an XML export file into an SPSS .sav file through
 * SpssController. Execute loads option flags into fields, picks the SPSS IO version, counts
 * repeated export variables, opens the .sav beside the source and has WriteHeader declare every
 * column. DTSXMLReader then calls OnReadRespondent for each respondent, and ExportRespondent fills
 * the columns and commits one case per call, or one per respondent. Values reach columns only by
 * name through GetVarHandle, so the header pass and the data pass must build identical names from
 * the same suffix rules; a name built in just one pass finds no handle and its value is skipped
 * without error.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using System.Data;
using System.Linq;

using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework.Security;

using System.Globalization;
using Resources;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS;
using Torrira.DTS.SPSS;
using ContextProvider = Torrira.SAT.BLL.ContextProvider;
using Torrira.Business.DataProcessing.Respondent;

namespace Torrira.Business.DataProcessing.Adaptor.SAV
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        #region Attributes
        #region protected attributes
        /// <summary>
        /// Language used by SetTaskCulture and for the question and choice texts that become column
        /// and value labels in WriteHeader.
        /// </summary>
        private string selectedLanguage;
        /// <summary>
        /// When set, a dichotomizable multiple-mention variable gets one 0/1 column per choice
        /// instead of one column per mention, in both WriteHeader and ExportMultipleMention.
        /// </summary>
        private bool dichotomizedMultiple;
        /// <summary>
        /// When set, InitDichotomizedFields returns at once, so choice columns are not preset to 0;
        /// dapresyDataFormat forces this on in Execute.
        /// </summary>
        private bool dichotomizedEmptyIfNoAnswer;
        /// <summary>
        /// When set, dichotomized choice columns are not built or filled for choices whose Value is
        /// empty; dapresyDataFormat forces this on as well.
        /// </summary>
        private bool dichotomizedIgnoreChoiceHeader;
        /// <summary>
        /// With call history on, ExportRespondent writes one case per call of the respondent,
        /// reading system values per call; otherwise one case per respondent.
        /// </summary>
        private bool callHistoric;
        private bool openEnds;
        /// <summary>
        /// When set, WriteNumericalValue writes MISSING_VALUE_BLANK for blank input and
        /// MISSING_VALUE for text that does not parse, and WriteHeader declares both codes as SPSS
        /// missing values on numeric columns.
        /// </summary>
        private bool replaceEmtptyFieldsWithMinus9998And9999Value;
        private bool reduceFileSizeByLimitingEncodingSupport;
        /// <summary>
        /// Changes naming and extra columns: choice and mention suffixes become "#", dichotomized
        /// names use choice values instead of positions, and RespondentId, ResponseDate and WEIGHT
        /// columns may be added.
        /// </summary>
        private bool dapresyDataFormat;
        /// <summary>
        /// Becomes true only inside WriteHeader, after it has declared a dummy WEIGHT column;
        /// ExportRespondent then writes 1 into that column for every case.
        /// </summary>
        private bool exportDummyWeight;
        private string outputEncoding;
        /// <summary>
        /// Empty means the feature is off; otherwise this code replaces an empty answer for a
        /// variable the respondent was shown, and drives the "_VN" columns.
        /// </summary>
        private string defaultViewedUnansweredQuestionCode;
        /// <summary>
        /// Export variable descriptions from the variables cache; passed to GetUniqueColumnName by
        /// the header and data passes alike so both resolve position column names with the same
        /// arguments.
        /// </summary>
        private IEnumerable<ExportVariableInfo> variablesToExport;
        private ExportRandomizationData exportRandomizationData;
        /// <summary>
        /// Question ids and variable names displayed to the current respondent, reloaded at the
        /// start of each ExportRespondent call and read by the mention writers.
        /// </summary>
        private HashSet<int> seenQuestionIds;
        private HashSet<string> seenVariableNames;

        /// <summary>
        /// Open-end column names keep "C" even in dapresyDataFormat, so a dichotomized choice
        /// column may be "Q1#3" while its open-end column is "Q1C3O".
        /// </summary>
        private string GetChoiceSuffix(bool forOpenEnd = false)
        {
            if (dapresyDataFormat && !forOpenEnd)
            {
                return "#";
            }
            return "C";
        }

        /// <summary>
        /// Same rule as GetChoiceSuffix for mention columns: "#" in dapresyDataFormat except for
        /// open ends, which keep "M".
        /// </summary>
        private string GetMentionSuffix(bool forOpenEnd = false)
        {
            if (dapresyDataFormat && !forOpenEnd)
            {
                return "#";
            }
            return "M";
        }

        /// <summary>
        /// Loop-iteration suffix; "R" followed by the 1-based matrix index, e.g. "Q5R2" for the
        /// second iteration.
        /// </summary>
        private const string SUFFIXE_MATRICE = "R";
        /// <summary>
        /// Appended last to every open-end column name, e.g. "Q5M1O".
        /// </summary>
        const string SUFFIXE_OPENENDS = "O";
        /// <summary>
        /// Suffix of the dichotomized column that holds 1 when an unanswered variable was displayed
        /// to the respondent and 0 otherwise.
        /// </summary>
        const string SUFFIXE_VN = "VN";

        /// <summary>
        /// In dapresyDataFormat these columns are added only when the questionnaire has no variable
        /// of the same name, checked identically in WriteHeader and WriteSystemVariablesValues.
        /// </summary>
        private const string DAPRESY_VAR_RESPONDENTID = "RespondentId";
        private const string DAPRESY_VAR_RESPONSEDATE = "ResponseDate";

        /// <summary>
        /// Maps each formatted variable name to how many times it appears in the export list; a
        /// count above 1 makes every listing of that name carry an "_OcC" n suffix. Rebuilt in
        /// Execute before the header is written.
        /// </summary>
        private Dictionary<string, int> _extractedVarEntriesCount = new Dictionary<string, int>();

        /// <summary>
        /// Written for a numeric answer that does not parse, when
        /// replaceEmtptyFieldsWithMinus9998And9999Value is set.
        /// </summary>
        private const double MISSING_VALUE = -9999;
        /// <summary>
        /// Written for a blank numeric answer under the same flag.
        /// </summary>
        private const double MISSING_VALUE_BLANK = -9998;
        private const double MISSING_DICHOTOMIZED_VALUE_BLANK = 0;
        /// <summary>
        /// Label length limit used when truncating question and caption labels in WriteHeader.
        /// </summary>
        private const int SAV_LABEL_MAXLENGTH = 256;
        /// <summary>
        /// FormatVariableName cuts names to this many characters after removing spaces.
        /// </summary>
        private const int SAV_VARNANE_MAXLENGTH = 60;
        private bool stripHtml;

        private const string REPLACEEMPTYFIELDS_PARAM = "ReplaceEmptyWithMinus9999And9998";


        /// <summary>
        /// Occurrence suffix: the nth listing of a repeated variable is named e.g. "Q1_OcC2".
        /// </summary>
        private const string PREFIXE_FIELDOCCURENCE = "_OcC";
        private const string UNDERSCORE = "_";
        /// <summary>
        /// Format handed to GetValueForCall for call values and used again to parse the last call
        /// date for ResponseDate.
        /// </summary>
        private const string _lastCallDateformat = "yyyyMMdd";

        /// <summary>
        /// Overwritten in Execute from configuration, with a default that depends on process
        /// bitness.
        /// </summary>
        private string spssVersion = "19";
        #endregion

        #region private attributes
        /// <summary>
        /// Created in Execute for the chosen SPSS IO version; every header and data write goes
        /// through it.
        /// </summary>
        private SpssController spssCtrl = null;
        #endregion
        #endregion

        #region Constructors
        public ExportTask()
            : base()
        {
        }
        #endregion

        #region interface Implementation IDTSExportTask

        /// <summary>
        /// Runs the whole export: configure, create and describe the .sav, stream respondents into
        /// it, then close it. Failures are recorded on observer and rethrown to the caller.
        /// </summary>
        public void Execute(
            int clientId,
            int projectId,
            string sourceFileName,
            Stream output,
            DTSBaseExportTaskConfiguration config,
            DTSTaskObserver observer)
        {
            // Base-class setup runs before any of the configuration is read here.
            Initialize(clientId, projectId, config, observer);

            dapresyDataFormat = config.GetBoolParameter("DapresyDataFormat", false);
            // Reset so a dummy weight is written only if this run's WriteHeader declares one.
            exportDummyWeight = false;

            // Only the "A4S" exportation version may choose an encoding; all others use UTF-8. The
            // encoding is passed to the controller only for the "19x64" library.
            if (config.ExportationVersion != "A4S")
            {
                outputEncoding = Encoding.UTF8.WebName;
            }
            else
            {
                outputEncoding = config.GetStringParameter("Encoding", Encoding.UTF8.WebName);
            }

            selectedLanguage = config.GetParameter("SelectedLanguage");
            callHistoric = config.GetBoolParameter("IncludeCallHistory", false);
            openEnds = config.GetBoolParameter("IncludeOpenEnds", false);
            dichotomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false);
            stripHtml = config.GetBoolParameter("StripHtml", false);

            // dapresyDataFormat switches both dichotomization options on regardless of their own
            // parameters.
            dichotomizedEmptyIfNoAnswer = dapresyDataFormat || config.GetBoolParameter("DichotomizedEmptyIfNoAnswer", false);
            dichotomizedIgnoreChoiceHeader = dapresyDataFormat || config.GetBoolParameter("DichotomizedIgnoreChoiceHeader", false);

            reduceFileSizeByLimitingEncodingSupport = config.GetBoolParameter("ReduceFileSizeByLimitingEncodingSupport", false);
            exportRandomizationData = new ExportRandomizationData(config, clientId, projectId, config.UserId);

            variablesToExport = this.variablesCache.GetExportVariables(config.ExportVariables);
            // A missing default code becomes the empty string, which every later IsNullOrEmpty
            // check treats as the feature being off.
            defaultViewedUnansweredQuestionCode = ContextProvider.GetQuestionnaireContext(clientId, projectId, config.UserId, false)
                .QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;


            SetTaskCulture(selectedLanguage);

            // The default library matches process bitness: "19" for 32-bit, "19x64" for 64-bit. A
            // configured value outside the switch cases below throws, which the catch turns into a
            // task error.
            if (IntPtr.Size == 4) // 32 bit architecture
            {
                spssVersion = config.GetStringParameter("SpssVersion", "19");
            }
            else if (IntPtr.Size == 8) // 64 bit architecture
            {
                spssVersion = config.GetStringParameter("SpssVersion", "19x64");
            }

            replaceEmtptyFieldsWithMinus9998And9999Value = config.GetBoolParameter(REPLACEEMPTYFIELDS_PARAM, false);

            try
            {
                switch (spssVersion)
                {
                    case "10":
                        spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV10, reduceFileSizeByLimitingEncodingSupport);
                        break;

                    case "16":
                        spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV16, reduceFileSizeByLimitingEncodingSupport);
                        break;

                    case "19":
                        spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV19, reduceFileSizeByLimitingEncodingSupport);
                        break;

                    case "19x64":
                        spssCtrl = new SpssController(SpssController.SPSS_VERSION.SpssV19x64, reduceFileSizeByLimitingEncodingSupport, outputEncoding);
                        break;

                    default:
                        throw new Exception("Unreconized SPSSIO Version! The version " + spssVersion + " is not supported!");
                }

                // The supplied stream is closed unused; the file is written to a path derived from
                // sourceFileName in CreateSpssFile.
                if (output != null)
                {
                    output.Close();
                }
                // Must run before CreateSpssFile, because WriteHeader reads these counts to decide
                // which names get an occurrence suffix.
                _extractedVarEntriesCount = GetVariablesEntriesCount(this.ExportTaskConfiguration.ExportVariables);
                CreateSpssFile(sourceFileName, clientId, projectId);

                DTSXMLReader xmlReader = new DTSXMLReader(sourceFileName, config.UserTimeZone);

                // Each respondent the reader produces is passed to OnReadRespondent, which writes
                // and commits its case records.
                xmlReader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                xmlReader.Read(observer);

                // The reader reports failure through Status instead of throwing. The exception
                // thrown below is caught by the catch block, which replaces observer.Error with a
                // new wrapper around it and rethrows.
                if (xmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
                {
                    observer.Success = true;
                }
                else
                {
                    observer.Success = false;
                    observer.Error = new DTSTaskException(xmlReader.LastException.Message + " \r\n  " + xmlReader.LastException.StackTrace, xmlReader.LastException);
                    throw observer.Error;
                }
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message + " \r\n  " + ex.StackTrace, ex);
                throw;
            }
            finally
            {
                // Base-class cleanup and progress completion happen whether or not the export
                // failed.
                Finalize();

                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }

            // Reached only when no exception left the try block.
            spssCtrl.CloseWrite();
        }

        /// <summary>
        /// Attached files come from the given zip and are handled entirely by the base-class
        /// method.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        /// <summary>
        /// Counts how often each formatted name occurs in the export list. System variables count
        /// by their export name, others by the resolved questionnaire variable name; entries that
        /// resolve to no variable are not counted. Example: listing Q1, Q2, Q1 gives {Q1: 2, Q2:
        /// 1}, so only Q1 gets "_OcC" suffixes.
        /// </summary>
        Dictionary<string, int> GetVariablesEntriesCount(DTSExportVariables _variablesToExport)
        {
            Dictionary<string, int> _variablesCount = new Dictionary<string, int>();

            if (_variablesToExport.Count > 0)
            {
                foreach (DTSExportVariable exportAttribute in _variablesToExport)
                {
                    string variableName = string.Empty;

                    if (exportAttribute is DTSExportSystemInformationVariable) //is system info variable
                    {
                        variableName = FormatVariableName(exportAttribute.Name);

                        if (_variablesCount.ContainsKey(variableName))
                        {
                            _variablesCount[variableName] += 1;
                        }
                        else
                        {
                            _variablesCount.Add(variableName, 1);
                        }
                    }
                    else
                    {
                        IVariable variable = GetVariable(exportAttribute.Name).Variable;

                        if (variable != null)
                        {
                            variableName = FormatVariableName(variable.Name);

                            if (_variablesCount.ContainsKey(variableName))
                            {
                                _variablesCount[variableName] += 1;
                            }
                            else
                            {
                                _variablesCount.Add(variableName, 1);
                            }
                        }
                    }
                }
            }
            return _variablesCount;
        }

        #endregion

        #region Méthodes Privées
        /// <summary>
        /// Removes trailing line breaks, turns inner ones into spaces, then either strips HTML or
        /// trims. Example: "Hello\r\nWorld\n" loses the final "\n", then both inner characters
        /// become spaces, giving "Hello  World". The StripHTMLFromText result is returned without
        /// the final Trim.
        /// </summary>
        private string CleanText(string _text)
        {
            _text = _text.TrimEnd('\n').TrimEnd('\r').Replace("\n", " ").Replace("\r", " ");
            if (stripHtml)
                return StripHTMLFromText(_text);
            else
                return _text.Trim();
        }

        /// <summary>
        /// Keeps the respondent in the Respondents collection when one exists, then writes it to
        /// the file.
        /// </summary>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            if (Respondents != null)
                Respondents.Add(_respondent);

            ExportRespondent(_respondent);
        }

        /// <summary>
        /// Writes one or more case records for a respondent. The displayed-question and
        /// displayed-variable sets are loaded first because the mention writers consult them for
        /// default-code replacement and "_VN" columns.
        /// </summary>
        private void ExportRespondent(DTSXMLRespondent _respondent)
        {
            seenQuestionIds = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedQuestions(_respondent.Attributes["caseId"].Value).ToHashSet();
            seenVariableNames = DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedVariables(_respondent.Attributes["caseId"].Value).ToHashSet();

            bool useCalls = true;
            int callCount = _respondent.CallCount;

            // With no calls, or with call history off, a single pass is made and system values
            // come from GetValue instead of GetValueForCall. Example: 3 calls with history on give
            // three case records that repeat the question answers and differ in the call values.
            if (callCount == 0 || !callHistoric)
            {
                callCount = 1;
                useCalls = false;
            }

            for (int callIndex = 1; callIndex <= callCount; callIndex++)
            {
                // Fresh per case so each block and question position is written once per loop
                // iteration within that case, even when several of its variables are exported.
                HashSet<BlockMatrixKey> exportedBlocks = new HashSet<BlockMatrixKey>();
                HashSet<QuestionMatrixKey> exportedQuestions = new HashSet<QuestionMatrixKey>();
                // System columns are written here; the returned list holds the remaining export
                // variables in their original order.
                ArrayList variables = WriteSystemVariablesValues(callIndex, _respondent, ExportTaskConfiguration.ExportVariables, useCalls);
                // Counts listings within this case the same way WriteHeader counts them, so the
                // nth listing of a repeated variable gets the same "_OcC" n suffix as its header
                // column.
                Dictionary<string, int> _variablesOccurence = new Dictionary<string, int>();

                double vh;
                // The WEIGHT column exists only when WriteHeader added it, in which case its
                // handle lookup succeeds and every case gets 1.
                if (dapresyDataFormat && exportDummyWeight && spssCtrl.GetVarHandle("WEIGHT", out vh) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue("1", vh);
                }

                foreach (DTSExportVariable exportAttribute in variables)
                {
                    VariableInfo variableInfo = (VariableInfo)GetVariable(exportAttribute.Name);
                    IVariable variable = variableInfo.Variable;

                    if (variable != null)
                    {
                        string variableName = FormatVariableName(variable.Name);

                        int _variableOccurence = 1;

                        string suffixForMultipleOccurence = string.Empty;

                        int _totalOccurence = _extractedVarEntriesCount.ContainsKey(variableName) ? _extractedVarEntriesCount[variableName] : 0; //Total occurences of this variable

                        if (_variablesOccurence.ContainsKey(variableName)) //exists
                        {
                            _variableOccurence = _variablesOccurence[variableName] + 1;
                            _variablesOccurence[variableName] = _variableOccurence;
                        }
                        else
                        {
                            _variablesOccurence.Add(variableName, _variableOccurence);
                        }

                        // Example: Q1 listed twice gives "_OcC1" on the first listing and "_OcC2"
                        // on the second; a variable listed once gets no suffix.
                        if (_totalOccurence > 1)
                        {
                            suffixForMultipleOccurence = PREFIXE_FIELDOCCURENCE + _variablesOccurence[variableName].ToString();
                        }

                        // Presets dichotomized columns before the per-iteration writers set chosen
                        // choices to 1.
                        InitDichotomizedFields(variableInfo, suffixForMultipleOccurence);

                        // A looping block yields one set of columns per iteration up to
                        // MaxLoopSize; other blocks yield one.
                        var _maxMatrix = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;

                        for (int matrixIndex = 1; matrixIndex <= _maxMatrix; matrixIndex++)
                        {
                            // MaxMention above 1 selects the per-mention or dichotomized layout;
                            // otherwise a single column per iteration.
                            if (variableInfo.MaxMention > 1)
                            {
                                ExportMultipleMention(variableInfo, matrixIndex, _respondent, suffixForMultipleOccurence);
                            }
                            else
                            {
                                ExportSingleMention(variableInfo, matrixIndex, _respondent, suffixForMultipleOccurence);
                            }
                            // Position columns are written after the answers; the two hash sets
                            // stop duplicate block and question positions within this case.
                            ExportElementsPositions(variable, matrixIndex, _respondent, exportedBlocks, exportedQuestions);
                        }
                    }
                }

                // Commit
                spssCtrl.CommitCaseRecord();
            }
        }

        /// <summary>
        /// Removes all spaces and cuts the result to SAV_VARNANE_MAXLENGTH characters. Example:
        /// "Brand Awareness" becomes "BrandAwareness". Names that agree in their first 60
        /// space-free characters map to the same string and are counted together as occurrences.
        /// </summary>
        private static string FormatVariableName(string _variableName)
        {
            string variableName = _variableName.Replace(" ", "");
            if (variableName.Length > (SAV_VARNANE_MAXLENGTH))
            {
                variableName = variableName.Substring(0, SAV_VARNANE_MAXLENGTH);
            }

            return variableName;
        }

        /// <summary>
        /// Cuts a value to the variable's CodeWidth when that width is positive. Example: CodeWidth
        /// 2 turns "123" into "12"; width 0 leaves values unchanged. Only the multiple-mention
        /// writer applies it.
        /// </summary>
        private string FormatField(string value, VariableInfo variableInfo)
        {
            if (variableInfo.CodeWidth > 0 && value.Length > variableInfo.CodeWidth) 
            {
                return value.Substring(0, variableInfo.CodeWidth);
            }
            return value;
        }

        /// <summary>
        /// Returns the open-end text of one mention, or the empty string if the question, matrix or
        /// mention is absent or the text is null. Line breaks become spaces, replacing "\r\n" first
        /// so such a pair becomes one space, not two.
        /// </summary>
        private static string GetOpenEnd(string _questionAlias, int _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent)
        {
            var openEnd = string.Empty;
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias) &&
                _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex) &&
                _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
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
        /// Sets every dichotomized choice column of the variable to 0 so unchosen choices read 0
        /// rather than blank; ExportMultipleMentionDichotomized later writes 1 for chosen ones.
        /// Runs only when dichotomizing and dichotomizedEmptyIfNoAnswer is off.
        /// </summary>
        private void InitDichotomizedFields(VariableInfo variableInfo, string _suffixeToAdd)
        {
            if (!dichotomizedMultiple || !variableInfo.IsDichotomizable || dichotomizedEmptyIfNoAnswer) { return; }

            int _nbMax = 0;

            if (variableInfo.Variable.ChoiceList != null)
            {
                _nbMax = variableInfo.Variable.ChoiceList.Choices.Count();
            }

            IChoice[] choices;
            if (dapresyDataFormat && variableInfo.Variable.ChoiceList != null)
            {
                choices = variableInfo.Variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray();
            }
            else
            {
                choices = null;
            }

            for (int choiceIndex = 0; choiceIndex <= _nbMax; choiceIndex++)
            {
                double vh;

                var variableName = FormatVariableName(variableInfo.Variable.Name);

                // A repeated variable's columns are named like "Q1_OcC2_C3", matching the
                // underscore WriteHeader inserts after the occurrence suffix.
                if (_suffixeToAdd != string.Empty)
                {
                    variableName = variableName + _suffixeToAdd + "_";
                }

                string choiceValue;

                if (dapresyDataFormat && choices != null)
                {
                    choiceValue = choices[choiceIndex].Value;
                }
                else
                {
                    // Outside dapresyDataFormat, choice columns are numbered by 1-based position,
                    // e.g. "Q1C1", "Q1C2".
                    choiceValue = (choiceIndex + 1).ToString();
                }

                string varName = variableName + GetChoiceSuffix() + choiceValue;

                // Names without a declared column fail the handle lookup and are skipped.
                if (spssCtrl.GetVarHandle(varName, out vh) == ReturnCode.SUCCESS)
                {
                    spssCtrl.SetValueNumeric(vh, 0);
                }
            }

            // The "_VN" column is preset to 0 as well, so it reads 0 unless the later branch for
            // an absent response sets it.
            if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
            {
                double vh;
                string varName = FormatVariableName(variableInfo.Variable.Name) + UNDERSCORE + SUFFIXE_VN;

                if (spssCtrl.GetVarHandle(varName, out vh) == ReturnCode.SUCCESS)
                {
                    spssCtrl.SetValueNumeric(vh, 0);
                }
            }
        }
        
        /// <summary>
        /// Fills the per-choice 0/1 columns for one loop iteration. Every choice column is first
        /// set to 0, or to an empty value when no mention holds content, then each mention's choice
        /// is set to 1, so the order of the two loops matters. Example: choices 1, 2, 3 with
        /// mentions "3" and "1" give C1 = 1, C2 = 0, C3 = 1.
        /// </summary>
        private void ExportMultipleMentionDichotomized(VariableInfo variableInfo, int matrixIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            IVariable variable = variableInfo.Variable;
            double _variableHandle;

            string variableName;
            // Here the "R" n suffix depends only on EnableLooping, matching the matrix prefix
            // WriteHeader uses for these columns.
            string sufx = variable.Question.Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex : "";

            // The else branch below handles both a variable without choices and a respondent with
            // no response for this iteration.
            if (variable.ChoiceList != null && ResponseExists(variable.Name, matrixIndex, respondent))
            {
                List<IChoice> choices = variable.ChoiceList.Choices.OrderBy(c => c.Position).ToList();

                for (int i = 1; i <= choices.Count; i++)
                {
                    // With dichotomizedIgnoreChoiceHeader, choices whose Value is empty are header
                    // rows with no column and are skipped.
                    if (!dichotomizedIgnoreChoiceHeader || !string.IsNullOrEmpty(choices[i - 1].Value))
                    {
                        string choiceValue;
                        
                        if (dapresyDataFormat && variable.ChoiceList != null)
                        {
                            choiceValue = choices[i - 1].Value;
                        }
                        else
                        {
                            choiceValue = i.ToString();
                        }

                        if (suffixForMultipleOccurence != string.Empty)
                        {
                            variableName = variable.Name + suffixForMultipleOccurence + UNDERSCORE + sufx + GetChoiceSuffix() + choiceValue;
                        }
                        else
                        {
                            variableName = variable.Name + sufx + GetChoiceSuffix() + choiceValue;
                        }
                        if (spssCtrl.GetVarHandle(variableName, out _variableHandle) == ReturnCode.SUCCESS)
                        {
                            if (respondent.QuestionResponses.ContainsKey(variable.Name))
                            {
                                // Matrixs[matrixIndex] exists here because ResponseExists checked
                                // it above. A single mention with non-empty content turns all
                                // columns to numeric 0 before the ones are written.
                                if (respondent.QuestionResponses[variable.Name].Matrixs[matrixIndex].Mentions.Values.FirstOrDefault(x => x.RpsContent != "") != null)
                                {
                                    spssCtrl.SetValueNumeric(_variableHandle, 0);
                                }
                                else
                                {
                                    spssCtrl.SetValueChar(_variableHandle, "");
                                }
                            }
                            else
                            {
                                spssCtrl.SetValueChar(_variableHandle, "");
                            }                            
                        }
                    }
                }

                for (int mentionIndex = 1; mentionIndex <= variableInfo.MaxMention; mentionIndex++)
                {
                    string mentionStringValue = GetResponseValue(variable.Name, matrixIndex, mentionIndex, respondent);
                    string choiceValue = string.Empty;
                    // FindIndex returns -1 for an answer matching no choice, so index 0 means no
                    // choice column is set; the open-end text is still written, under an empty
                    // choice code.
                    int index = choices.FindIndex(c => c.Value == mentionStringValue) + 1;

                    if (index > 0)
                    {
                        if (dapresyDataFormat)
                        {
                            choiceValue = choices[index - 1].Value;
                        }
                        else
                        {
                            choiceValue = index.ToString();
                        }

                        if (suffixForMultipleOccurence != string.Empty)
                        {
                            variableName = FormatVariableName(variable.Name) + suffixForMultipleOccurence + UNDERSCORE + sufx + GetChoiceSuffix() + choiceValue;
                        }
                        else
                        {
                            variableName = FormatVariableName(variable.Name) + sufx + GetChoiceSuffix() + choiceValue;
                        }
                        if (spssCtrl.GetVarHandle(variableName, out _variableHandle) == ReturnCode.SUCCESS)
                        {
                            spssCtrl.SetValueNumeric(_variableHandle, 1);
                        }
                    }
                    WriteDichotomizedOpenEnd(variable, matrixIndex, mentionIndex, choiceValue, respondent, suffixForMultipleOccurence);
                }
            }
            else
            {
                // For an absent response the "_VN" column gets 1 only when both the question and
                // the variable were displayed to this respondent, else 0.
                if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                {
                    bool questionDisplayed = seenQuestionIds.Contains(variableInfo.Variable.QuestionId);
                    bool variableDisplayed = seenVariableNames.Contains(variable.Name);

                    int value = (questionDisplayed && variableDisplayed) ? 1 : 0;
                    string varName = FormatVariableName(variable.Name) + UNDERSCORE + SUFFIXE_VN;

                    if (spssCtrl.GetVarHandle(varName, out _variableHandle) == ReturnCode.SUCCESS)
                    {
                        spssCtrl.SetValueNumeric(_variableHandle, value);
                    }
                }
            }
        }

        /// <summary>
        /// Open-end column of a single-mention variable, read from mention 1. Example: variable Q5,
        /// iteration 2 of a looping block, listed once, gives "Q5R2O".
        /// </summary>
        private void WriteOpenEnd(IVariable variable, int matrixIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            string variableName = FormatVariableName(variable.Name) + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "") +
                                  (variable.Question.Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex : "") + SUFFIXE_OPENENDS;

            WriteOpenEnd(variable, variableName, GetOpenEnd(variable.Name, matrixIndex, 1, respondent));
        }

        /// <summary>
        /// Open-end column of one mention; the mention suffix is always "M" here, e.g. "Q5M1O" or
        /// "Q5_OcC2_R2M1O".
        /// </summary>
        private void WriteOpenEnd(IVariable variable, int matrixIndex, int mentionIndex, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            WriteOpenEnd(variable,
                FormatVariableName(variable.Name) + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "") + (variable.Question.Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex : "") + GetMentionSuffix(true) + mentionIndex + SUFFIXE_OPENENDS,
                GetOpenEnd(variable.Name, matrixIndex, mentionIndex, respondent));
        }

        /// <summary>
        /// Open-end column of a dichotomized choice; responseCode is the choice value in
        /// dapresyDataFormat and the 1-based position otherwise, giving names like "Q5C3O".
        /// </summary>
        private void WriteDichotomizedOpenEnd(IVariable variable, int matrixIndex, int mentionIndex, string responseCode, DTSXMLRespondent respondent, string suffixForMultipleOccurence)
        {
            WriteOpenEnd(variable,
                FormatVariableName(variable.Name) + suffixForMultipleOccurence + (suffixForMultipleOccurence != string.Empty ? "_" : "") + (variable.Question.Block.EnableLooping ? SUFFIXE_MATRICE + matrixIndex : "") + GetChoiceSuffix(true) + responseCode + SUFFIXE_OPENENDS,
                GetOpenEnd(variable.Name, matrixIndex, mentionIndex, respondent));
        }

        /// <summary>
        /// Writes only when open ends are exported, the variable allows them and there is text.
        /// Text already held in the column is kept and the new text appended after a space, e.g.
        /// "red" then "blue" gives "red blue".
        /// </summary>
        private void WriteOpenEnd(IVariable variable, string variableName, string openEnd)
        {
            if (openEnds && variable.HasOpenEnd && !string.IsNullOrEmpty(openEnd))
            {
                double _variableHandle;
                var returnCode = spssCtrl.GetVarHandle(variableName, out _variableHandle);
                string existingValue = string.Empty;
                spssCtrl.GetValueChar(_variableHandle, out existingValue);
                if (!string.IsNullOrEmpty(existingValue))
                {
                    openEnd = existingValue + " " + openEnd;
                }
                if (returnCode == ReturnCode.SUCCESS)
                {
                    spssCtrl.SetValueChar(_variableHandle, openEnd);
                }
            }
        }

        /// <summary>
        /// Writes the single column for one loop iteration, adding "R" n only when the block loops
        /// with more than one iteration, and then its open end.
        /// </summary>
        private void ExportSingleMention(VariableInfo variableInfo, int _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence)
        {
            double _variableHandle;
            IVariable variable = variableInfo.Variable;

            string _variableName = FormatVariableName(variable.Name) + _suffixForMultipleOccurence;

            if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
            {
                if (_suffixForMultipleOccurence != string.Empty)
                {
                    _variableName = _variableName + UNDERSCORE + SUFFIXE_MATRICE + _matrixIndex;
                }
                else
                {
                    _variableName = _variableName + SUFFIXE_MATRICE + _matrixIndex;
                }
            }
            
            string mentionValue = GetResponseValue(variable.Name, _matrixIndex, _respondent);

            bool defaultUnansweredCodeReplacing = false;
            bool tryParseIsSuccessful = false;

            // Substitution happens only for an empty answer to a question and variable the
            // respondent was shown; the code is then tested for being a number.
            if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode) 
                && string.IsNullOrEmpty(mentionValue) 
                && seenQuestionIds.Contains(variableInfo.Variable.QuestionId) 
                && seenVariableNames.Contains(variable.Name))
            {
                defaultUnansweredCodeReplacing = true;
                mentionValue = defaultViewedUnansweredQuestionCode;

                double val;
                tryParseIsSuccessful = double.TryParse(mentionValue.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out val);
            }
            // Numeric variables take the numeric path for ordinary answers and for a substituted
            // code that parses; a substituted code that does not parse is written as text instead.
            // Example: code "99" on a numeric variable writes 99.
            if (variableInfo.IsNumeric && defaultUnansweredCodeReplacing && tryParseIsSuccessful || variableInfo.IsNumeric && !defaultUnansweredCodeReplacing && !tryParseIsSuccessful)
            {
                if (spssCtrl.GetVarHandle(_variableName, out _variableHandle) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue(mentionValue, _variableHandle);
                }
            }
            else
            {
                if (spssCtrl.GetVarHandle(_variableName, out _variableHandle) == ReturnCode.SUCCESS)
                {
                    // Binary variables get a fixed placeholder text instead of their content.
                    spssCtrl.SetValueChar(_variableHandle, variableInfo.Variable.DataTypeEnum == VariableDataType.Binary ? ("(Binary Data)") : mentionValue);
                }
            }

            WriteOpenEnd(variable, _matrixIndex, _respondent, _suffixForMultipleOccurence);
        }

        /// <summary>
        /// Writes one column per mention up to MaxMention, or hands dichotomizable variables to the
        /// dichotomized writer when that option is on.
        /// </summary>
        private void ExportMultipleMention(VariableInfo variableInfo, int _matrixIndex, DTSXMLRespondent _respondent, string _suffixForMultipleOccurence)
        {
            double _variableHandle;
            IVariable variable = variableInfo.Variable;

            if (dichotomizedMultiple && variableInfo.IsDichotomizable)
            {
                ExportMultipleMentionDichotomized(variableInfo, _matrixIndex, _respondent, _suffixForMultipleOccurence);
                return;
            }

            for (int _mentionIndex = 1; _mentionIndex <= variableInfo.MaxMention; _mentionIndex++)
            {
                string variableName = FormatVariableName(variable.Name);

                // Example names: "Q1M1" plain, "Q1R2M1" in iteration 2 of a multi-iteration loop,
                // "Q1_OcC2_R2M1" or "Q1_OcC2_M1" for a second listing.
                if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
                {
                    if (_suffixForMultipleOccurence != string.Empty)
                    {
                        variableName = (variableName + _suffixForMultipleOccurence) + UNDERSCORE + SUFFIXE_MATRICE + _matrixIndex;
                    }
                    else
                    {
                        variableName = variableName + SUFFIXE_MATRICE + _matrixIndex;
                    }

                    variableName = variableName + GetMentionSuffix() + _mentionIndex;
                }
                else
                {
                    if (_suffixForMultipleOccurence != string.Empty)
                    {
                        variableName = variableName + _suffixForMultipleOccurence + UNDERSCORE + GetMentionSuffix() + _mentionIndex;
                    }
                    else
                    {
                        variableName = variableName + GetMentionSuffix() + _mentionIndex;
                    }
                }

                string mentionValue = FormatField(GetResponseValue(variable.Name, _matrixIndex, _mentionIndex, _respondent), variableInfo);

                // Unlike the single-mention path, the substituted code is not checked for being
                // numeric; WriteNumericalValue handles a non-number according to the missing-value
                // flag.
                if (!string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode) 
                    && string.IsNullOrEmpty(mentionValue) 
                    && seenQuestionIds.Contains(variableInfo.Variable.QuestionId) 
                    && seenVariableNames.Contains(variable.Name))
                {
                    mentionValue = defaultViewedUnansweredQuestionCode;
                }

                if (spssCtrl.GetVarHandle(variableName, out _variableHandle) == ReturnCode.SUCCESS)
                {
                    if (variableInfo.IsNumeric)
                    {
                        WriteNumericalValue(mentionValue, _variableHandle);
                    }
                    else
                    {
                        spssCtrl.SetValueChar(_variableHandle, mentionValue);
                    }
                }
                WriteOpenEnd(variable, _matrixIndex, _mentionIndex, _respondent, _suffixForMultipleOccurence);
            }
        }

        /// <summary>
        /// Writes randomization position columns for the variable's block, question, the variable
        /// itself and its choices in one loop iteration. Names are built as in WriteHeader so the
        /// handle lookups find the declared columns; each position is read only after the matching
        /// PreLoad call for this respondent.
        /// </summary>
        private void ExportElementsPositions(IVariable variable, int matrixIndex, DTSXMLRespondent respondent, HashSet<BlockMatrixKey> blocks, HashSet<QuestionMatrixKey> questions)
        {
            double variableHandle;

            // HashSet.Add returns false for a key already present, so a block's position is
            // written at most once per iteration within a case; the key is recorded even when the
            // block turns out to have no randomization.
            if (exportRandomizationData.IsRespondentBlockRandomizationPositionExported
                && blocks.Add(new BlockMatrixKey() { BlockId = variable.Question.Block.Id, Matrix = matrixIndex })
                && exportRandomizationData.HasBlockRandomization(variable.Question.Block))
            {
                exportRandomizationData.PreLoadRespondentBlockRandomization(respondent);

                string variableName = GetUniqueColumnName($"{GetColumnName(variable.Question.Block, matrixIndex)}_P", variablesToExport);

                if (spssCtrl.GetVarHandle(variableName, out variableHandle) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue(exportRandomizationData.GetRespondentBlockRandomizationPosition(variable.Question.Block, respondent, matrixIndex).ToString(), variableHandle);
                }
            }

            // Same single-write rule for question positions, keyed by question id and iteration;
            // the column is named from the block, e.g. "B1_P_Q3".
            if (exportRandomizationData.IsRespondentQuestionRandomizationPositionExported
                && questions.Add(new QuestionMatrixKey() { QuestionId = variable.Question.Id, Matrix = matrixIndex })
                && exportRandomizationData.HasQuestionRandomization(variable.Question))
            {
                exportRandomizationData.PreLoadRespondentQuestionRandomization(respondent);

                string variableName = GetUniqueColumnName($"{GetColumnName(variable.Question.Block, matrixIndex)}_P_{FormatVariableName(variable.Question.Name)}", variablesToExport);

                if (spssCtrl.GetVarHandle(variableName, out variableHandle) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue(exportRandomizationData.GetRespondentQuestionRandomizationPosition(variable.Question, respondent, matrixIndex).ToString(), variableHandle);
                }
            }

            // Variable-level positions have no duplicate check and are written every time this
            // variable is exported.
            if (exportRandomizationData.IsRespondentVariableRandomizationPositionExported
                && exportRandomizationData.HasVariableRandomization(variable)
                )
            {
                exportRandomizationData.PreLoadRespondentVariableRandomization(respondent);

                string variableName = GetUniqueColumnName($"{GetColumnName(variable.Question, matrixIndex)}_P_{FormatVariableName(variable.Name)}", variablesToExport);

                if (spssCtrl.GetVarHandle(variableName, out variableHandle) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue(exportRandomizationData.GetRespondentVariableRandomizationPosition(variable, respondent, matrixIndex).ToString(), variableHandle);
                }
            }

            // Base name for variable and choice position columns, e.g. "Q3_P" or "Q3R2_P"; choice
            // columns add "_" and the choice value.
            string baseVariableName = GetUniqueColumnName($"{GetColumnName(variable, matrixIndex)}_P", variablesToExport);

            //Variables positions export
            if (exportRandomizationData.IsVariablesPositionsExported && exportRandomizationData.IsVariableRandomized(variable))
            {
                exportRandomizationData.PreLoadRespondentVariablesData(respondent);

                if (spssCtrl.GetVarHandle(baseVariableName, out variableHandle) == ReturnCode.SUCCESS)
                {
                    WriteNumericalValue(exportRandomizationData.GetRespondentVariablePosition(variable, respondent, matrixIndex).ToString(), variableHandle);
                }
            }

            //Choices positions export
            if (exportRandomizationData.IsChoicesPositionsExported
                && exportRandomizationData.IsChoiceRandomized(variable)
                && (variable.ChoiceList != null))
            {
                exportRandomizationData.PreLoadRespondentChoicesData(respondent);

                foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                {
                    if (spssCtrl.GetVarHandle(GetUniqueColumnName($"{baseVariableName}_{choice.Value}", variablesToExport), out variableHandle) == ReturnCode.SUCCESS)
                    {
                        WriteNumericalValue(exportRandomizationData.GetRespondentChoicePosition(variable, choice, respondent, matrixIndex).ToString(), variableHandle);
                    }
                }
            }
        }

        /// <summary>
        /// Column stem for a block, question or variable: formatted name, optional occurrence
        /// suffix, then "R" n when the block loops with more than one iteration. Example: block
        /// "B1" with MaxLoopSize 3 at matrix 2 gives "B1R2". Callers here always use the default
        /// empty suffix.
        /// </summary>
        private string GetColumnName(IBlock block, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableName = FormatVariableName(block.Name) + suffixForMultipleOccurence;

            if (block.EnableLooping && block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableName += UNDERSCORE + SUFFIXE_MATRICE + matrix;
                }
                else
                {
                    variableName += SUFFIXE_MATRICE + matrix;
                }
            }

            return variableName;
        }

        private string GetColumnName(IQuestion question, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableName = FormatVariableName(question.Name) + suffixForMultipleOccurence;

            if (question.Block.EnableLooping && question.Block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableName += UNDERSCORE + SUFFIXE_MATRICE + matrix;
                }
                else
                {
                    variableName += SUFFIXE_MATRICE + matrix;
                }
            }

            return variableName;
        }

        private string GetColumnName(IVariable variable, int matrix, string suffixForMultipleOccurence = "")
        {
            string variableName = FormatVariableName(variable.Name) + suffixForMultipleOccurence;

            if (variable.Question.Block.EnableLooping && variable.Question.Block.MaxLoopSize > 1)
            {
                if (suffixForMultipleOccurence != string.Empty)
                {
                    variableName += UNDERSCORE + SUFFIXE_MATRICE + matrix;
                }
                else
                {
                    variableName += SUFFIXE_MATRICE + matrix;
                }
            }

            return variableName;
        }

        /// <summary>
        /// Writes a text answer into a numeric column. Blank text gets MISSING_VALUE_BLANK or
        /// nothing; text that parses with the invariant culture is written as the number, e.g. "
        /// 1,234.5 " becomes 1234.5; anything else gets MISSING_VALUE or nothing, depending on
        /// replaceEmtptyFieldsWithMinus9998And9999Value.
        /// </summary>
        void WriteNumericalValue(string _rpsContent, double _varHandle)
        {
            //Si on remplace les String vides par les codes -9999 et -9998, avant essayaient de passer en numeric le string vide.
            //Il ne faut pas faire de SetValueNumeric si c'est vide.
            if (_rpsContent != null && _rpsContent.Trim().Length == 0)
            {
                if (replaceEmtptyFieldsWithMinus9998And9999Value)
                {
                    this.spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE_BLANK);
                }
                return;
            }

            double e;
            if (double.TryParse(_rpsContent.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out e))
            {
                this.spssCtrl.SetValueNumeric(_varHandle, e);

            }
            else
            {
                if (replaceEmtptyFieldsWithMinus9998And9999Value)
                {
                    this.spssCtrl.SetValueNumeric(_varHandle, MISSING_VALUE);
                }
            }
        }

        /// <summary>
        /// Writes every system-information variable of the current case and returns the other
        /// export variables for question processing. Occurrence suffixes follow the same counting
        /// as WriteHeader, keyed here by the raw export name, e.g. a second listing becomes
        /// "Name_OcC2".
        /// </summary>
        private ArrayList WriteSystemVariablesValues(int _callIndex, DTSXMLRespondent _respondent, DTSExportVariables _targetVariables, bool _useCalls)
        {
            //add Variables not having responses
            ArrayList _variables = new ArrayList();
            Dictionary<string, int> _variablesOccurence = new Dictionary<string, int>();

            for (int i = 0; i < _targetVariables.Count; i++)
            {
                DTSExportVariable exportAttribute = _targetVariables[i];

                if (exportAttribute is DTSExportSystemInformationVariable) //is system info variable
                {
                    string _variableName = exportAttribute.Name;
                    string _variableOutputName = exportAttribute.Name;

                    string _variableNameToAdd = string.Empty;

                    int _variableOccurence = 1;

                    int _totalOccurence = _extractedVarEntriesCount.ContainsKey(_variableName) ? _extractedVarEntriesCount[_variableName] : 0;

                    if (_variablesOccurence.ContainsKey(_variableOutputName)) //variable existe deja
                    {
                        _variableOccurence = _variablesOccurence[_variableOutputName] + 1;
                        _variablesOccurence[_variableOutputName] = _variableOccurence;
                    }
                    else
                    {
                        _variablesOccurence.Add(_variableOutputName, _variableOccurence);
                    }

                    if (_totalOccurence > 1)
                    {
                        _variableNameToAdd = _variableOutputName + PREFIXE_FIELDOCCURENCE + _variablesOccurence[_variableOutputName].ToString();
                    }
                    else
                    {
                        _variableNameToAdd = _variableOutputName;
                    }

                    string valueToExport = string.Empty;

                    // Call values use the yyyyMMdd date format so that the date can be parsed back
                    // below for ResponseDate.
                    if (_useCalls)
                    {
                        valueToExport = _respondent.GetValueForCall(exportAttribute, _callIndex, _lastCallDateformat);
                    }
                    else
                    {
                        valueToExport = _respondent.GetValue(exportAttribute);
                    }
                    double _variableHandle;
                    ReturnCode returnCode = this.spssCtrl.GetVarHandle(_variableNameToAdd, out _variableHandle);
                    if (returnCode == ReturnCode.SUCCESS)
                    {

                        // The extra RespondentId and ResponseDate columns are filled only while
                        // the main column's handle was found, under the same
                        // no-questionnaire-variable condition WriteHeader uses to declare them.
                        if (dapresyDataFormat)
                        {
                            double ___variableHandle;

                            if (exportAttribute is DTSExportVariableRecordNo && GetVariable(DAPRESY_VAR_RESPONDENTID) == null)
                            {
                                returnCode = this.spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONDENTID, out ___variableHandle);
                             
                                double result;
                                // A record number that does not parse writes 0, since TryParse
                                // leaves its output at 0 on failure.
                                double.TryParse(valueToExport.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out result);
                                this.spssCtrl.SetValueNumeric(___variableHandle, result);
                            }
                            else if (exportAttribute is DTSExportVariableLastCallDate && GetVariable(DAPRESY_VAR_RESPONSEDATE) == null)
                            {
                                returnCode = this.spssCtrl.GetVarHandle(DAPRESY_VAR_RESPONSEDATE, out ___variableHandle);
                                DateTime dateForExport;
                                double secondsSince01011582 = 0;
                                // An unparsable or empty last call date falls back to today's
                                // date, shifted from UTC by UtcOffset hours, and converted by the
                                // controller into its numeric date value.
                                if (DateTime.TryParseExact(valueToExport, _lastCallDateformat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateForExport))
                                {
                                    this.spssCtrl.ConvertDate(dateForExport.Day, dateForExport.Month, dateForExport.Year, out secondsSince01011582);
                                }
                                else //use today date
                                {
                                    DateTime dateToExport = DateTime.UtcNow.AddHours(this.UtcOffset); //utcOffset
                                    this.spssCtrl.ConvertDate(dateToExport.Day, dateToExport.Month, dateToExport.Year, out secondsSince01011582);
                                }

                                this.spssCtrl.SetValueNumeric(___variableHandle, secondsSince01011582);
                            }
                        }

                        if (dapresyDataFormat && exportAttribute is DTSExportVariableCallCount)
                        {
                            double result;
                            // This parse uses the current culture rather than the invariant one; a
                            // failure writes 0.
                            double.TryParse(valueToExport.Trim(), out result);
                            this.spssCtrl.SetValueNumeric(_variableHandle, result);
                        }
                        else if (exportAttribute is DTSExportVariableLastCallResult)
                        {
                            // The numeric result code matches the 0 to 6 value labels WriteHeader
                            // attaches to this column; a non-numeric value writes 0.
                            double finalResult;
                            double.TryParse(valueToExport.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out finalResult);
                            this.spssCtrl.SetValueNumeric(_variableHandle, finalResult);
                        }
                        else
                        {
                            this.spssCtrl.SetValueChar(_variableHandle, valueToExport);
                        }
                    }
                }
                else
                {
                    _variables.Add(exportAttribute);
                }
            }
            return _variables;
        }

        /// <summary>
        /// Single-mention answers are stored as mention 1.
        /// </summary>
        private static string GetResponseValue(string _questionAlias, int _matrixIndex, DTSXMLRespondent _respondent)
        {
            return GetResponseValue(_questionAlias, _matrixIndex, 1, _respondent);
        }

        /// <summary>
        /// True when the respondent has any response for the question in that loop iteration,
        /// whatever its mentions hold.
        /// </summary>
        private static bool ResponseExists(string _questionAlias, int _matrixIndex, DTSXMLRespondent _respondent)
        {
            return (_respondent.QuestionResponses.ContainsKey(_questionAlias) && _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex));
        }

        /// <summary>
        /// Returns the raw content of one mention, or the empty string when the question, iteration
        /// or mention is absent.
        /// </summary>
        private static string GetResponseValue(string _questionAlias, int _matrixIndex, int _mentionIndex, DTSXMLRespondent _respondent)
        {
            var mentionValue = string.Empty;
            if (_respondent.QuestionResponses.ContainsKey(_questionAlias) &&
                _respondent.QuestionResponses[_questionAlias].Matrixs.ContainsKey(_matrixIndex) &&
                _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                mentionValue = _respondent.QuestionResponses[_questionAlias].Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsContent;
            }
            return mentionValue;
        }

        /// <summary>
        /// The .sav path is the source path with ".xml" replaced by ".sav" and doubled backslashes
        /// collapsed, e.g. @"D:\\out\\r.xml" becomes @"D:\out\r.sav". Failure to open throws, and
        /// Execute reports it.
        /// </summary>
        private void CreateSpssFile(string _sourceFileName, int _clientId, int _projectId)
        {
            string path = _sourceFileName.Replace(".xml", ".sav");
            path = path.Replace(@"\\", @"\");
            ReturnCode _res = spssCtrl.OpenWrite(path);

            if (_res == ReturnCode.SUCCESS)
            {
                WriteHeader(ExportTaskConfiguration.ExportVariables, _clientId, _projectId, dichotomizedMultiple, openEnds);
            }
            else
            {
                throw new Exception("Error creating Spss file ReturnCode=" + _res.ToString() + " file: " + path);
            }
        }

        /// <summary>
        /// Declares every column and its labels in the export list's order, then commits the
        /// dictionary. Occurrence counting, suffixes and name assembly here must mirror
        /// ExportRespondent and its writers exactly, since the data pass finds columns only by
        /// name.
        /// </summary>
        private void WriteHeader(DTSExportVariables _variables, int _clientId, int _projectId, bool _dichotomizedMultiple, bool _includeOpenEnds)
        {
            string header = "COMMAND CENTER ";
            bool variableModified = false;
            List<DTSExportVariable> variables = new List<DTSExportVariable>();

            header += "PROJECT : " + _projectId;

            // The same project text is used as both the file's text info and its id string,
            // committed before any variable is declared.
            this.spssCtrl.SetTextInfo(header);
            this.spssCtrl.SetIdString(header);
            this.spssCtrl.CommitHeader();

            // Shared across the whole header, so each block and question position column is
            // declared only once per loop iteration for the file.
            HashSet<BlockMatrixKey> exportedBlocks = new HashSet<BlockMatrixKey>();
            HashSet<QuestionMatrixKey> exportedQuestions = new HashSet<QuestionMatrixKey>();
            Dictionary<string, int> allTotalVariableOccurence = new Dictionary<string, int>();
            Dictionary<string, int> allExportedVariableOccurence = new Dictionary<string, int>();
            int variableExportedRecordCount = 0;
            for (int i = 0; i < _variables.Count; i++)
            {
                if (i % 10 == 0)//avoids to lock the thread
                    System.Threading.Thread.Sleep(1);

                DTSExportVariable exportAttribute = _variables[i];
                string _variableName = string.Empty;
                variableModified = false;

                if (exportAttribute is DTSExportSystemInformationVariable) //is system info variable
                {
                    _variableName = FormatVariableName(exportAttribute.Name);

                    // Occurrence counts are looked up under the formatted name, while the column
                    // name below keeps the raw export name with the suffix appended.
                    var _totalOccurence = this._extractedVarEntriesCount.ContainsKey(_variableName) ? this._extractedVarEntriesCount[_variableName] : 0;

                    int _variableOccurence = 1;
                    if (allExportedVariableOccurence.ContainsKey(_variableName)) //variable existe deja
                    {
                        _variableOccurence = allExportedVariableOccurence[_variableName] + 1;
                        allExportedVariableOccurence[_variableName] = _variableOccurence;
                    }
                    else
                    {
                        allExportedVariableOccurence.Add(_variableName, _variableOccurence);
                    }
                    string fieldOccurenceSuffix = string.Empty;
                    if (_totalOccurence > 1)
                    {
                        variableModified = true;
                        fieldOccurenceSuffix = PREFIXE_FIELDOCCURENCE + allExportedVariableOccurence[_variableName].ToString();
                    }

                    string staticVariablename = variableModified ? exportAttribute.Name + fieldOccurenceSuffix : exportAttribute.Name;

                    // The label gets the same occurrence suffix as the name so repeated system
                    // columns stay distinguishable.
                    string staticVariableLabel = GetSystemVariableDisplayName(exportAttribute);
                    if (variableModified)
                    {
                        staticVariableLabel += fieldOccurenceSuffix;
                    }
                    int variableLength = exportAttribute.FieldLength;
                    if (dapresyDataFormat)
                    {
                        // In dapresyDataFormat a record number also adds a RespondentId column and
                        // a last call date adds a ResponseDate date column, unless a questionnaire
                        // variable already has that name.
                        if (exportAttribute is DTSExportVariableRecordNo && GetVariable(DAPRESY_VAR_RESPONDENTID) == null )
                        {
                            this.spssCtrl.SetVarName(DAPRESY_VAR_RESPONDENTID, 0, true);
                            this.spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONDENTID, staticVariableLabel);
                        }
                        else if (exportAttribute is DTSExportVariableLastCallDate && GetVariable(DAPRESY_VAR_RESPONSEDATE) == null)
                        {
                            this.spssCtrl.SetVarName(DAPRESY_VAR_RESPONSEDATE, 0, true);
                            this.spssCtrl.SetVarLabel(DAPRESY_VAR_RESPONSEDATE, staticVariableLabel);
                            this.spssCtrl.SetVariableAsDate(DAPRESY_VAR_RESPONSEDATE);
                        }
                    }

                    if (dapresyDataFormat && exportAttribute is DTSExportVariableLanguage)
                    {
                        // Language codes get readable value labels: a "Name_" resource for the
                        // lowercase code first, then the culture's English name, then the code
                        // itself. Example: "fr" looks up "Name_fr".
                        var languages = DataContext.Get(ClientId).Survey.GetAvailableLanguages(ProjectId);

                        this.spssCtrl.SetVarName(staticVariablename, exportAttribute.FieldLength, true);
                        this.spssCtrl.SetVarLabel(staticVariablename, staticVariableLabel);
                        foreach (var lang in languages)
                        {
                            var langString = Languages.ResourceManager.GetString("Name_" + lang.ToLower());

                            if (langString == null)
                            {
                                var cInfo = new CultureInfo(lang);
                                if (cInfo != null)
                                {
                                    langString = cInfo.EnglishName;
                                }
                            }

                            this.spssCtrl.SetVarCValueLabel(staticVariablename, lang, langString ?? lang);
                        }
                    }
                    else if (exportAttribute is DTSExportVariableLastCallResult)
                    {
                        // Result codes 0 to 6 are labelled with the disposition texts;
                        // WriteSystemVariablesValues writes the code as a number to match.
                        this.spssCtrl.SetVarName(staticVariablename, 0, true);
                        this.spssCtrl.SetVarLabel(staticVariablename, staticVariableLabel);

                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 0.0, Types.DispositionCodeEmpty);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 1.0, Types.DispositionCodeCompleted);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 2.0, Types.DispositionCodeDropped);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 3.0, Types.DispositionCodeScreenedOut);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 4.0, Types.DispositionCodeInterrupted);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 5.0, Types.DispositionCodeOutOfQuota);
                        this.spssCtrl.SetVarNValueLabel(staticVariablename, 6.0, Types.DispositionCodeReset);
                    }
                    else if (dapresyDataFormat && exportAttribute is DTSExportVariableCallCount)
                    {
                        this.spssCtrl.SetVarName(staticVariablename, 0, true);
                        this.spssCtrl.SetVarLabel(staticVariablename, staticVariableLabel);
                    }
                    else
                    {
                        // Other system columns use the export field length and hold the text
                        // written by WriteSystemVariablesValues.
                        this.spssCtrl.SetVarName(staticVariablename, variableLength, true);
                        this.spssCtrl.SetVarLabel(staticVariablename, staticVariableLabel);
                    }
                }
                else
                {
                    variables.Add(exportAttribute);
                    variableModified = false;

                    VariableInfo variableInfo = (VariableInfo)GetVariable(exportAttribute.Name);
                    IVariable variable = variableInfo.Variable;

                    // Choices are ordered by Position so that dichotomized column j refers to the
                    // jth choice in display order, as in the data pass.
                    IChoice[] choices = variable.ChoiceList != null?variable.ChoiceList.Choices.OrderBy(c => c.Position).ToArray() : new IChoice[] { };
                    IChoice[] openEndChoices = choices.Where(c => c.OpenEnd != OpenEndType.None).ToArray();

                    if (variable != null)
                    {
                        if (variableExportedRecordCount % 10 == 0)//avoids to lock the thread
                            System.Threading.Thread.Sleep(1);

                        string tempVariableMatrixPrefix = string.Concat(SUFFIXE_MATRICE, variableExportedRecordCount);
                        _variableName = FormatVariableName(variable.Name);
                        int _variableOccurence = 1;

                        string _variableNameToAdd = string.Empty;

                        int _totalOccurence = _extractedVarEntriesCount.ContainsKey(_variableName) ? _extractedVarEntriesCount[_variableName] : 0; //Total occurences of this variable

                        if (allTotalVariableOccurence.ContainsKey(_variableName)) //exists
                        {
                            _variableOccurence = allTotalVariableOccurence[_variableName] + 1;
                            allTotalVariableOccurence[_variableName] = _variableOccurence;
                        }
                        else
                        {
                            allTotalVariableOccurence.Add(_variableName, _variableOccurence);
                        }

                        // Example: the second listing of Q2 gets "_OcC2", later joined with "_"
                        // before any loop or mention suffix, as in "Q2_OcC2_R1M1".
                        if (_totalOccurence > 1)
                        {
                            variableModified = true;
                            _variableNameToAdd = PREFIXE_FIELDOCCURENCE + allTotalVariableOccurence[_variableName].ToString();
                        }
                        // Dichotomized variables get one column per choice, others one per
                        // mention; a single column results when MaxMention is 1.
                        var exportDichotomized = _dichotomizedMultiple && variableInfo.IsDichotomizable;
                        int _nb_valeurs = variableInfo.MaxMention;

                        if (exportDichotomized)
                        {
                            _nb_valeurs = (variable.ChoiceList != null) ? choices.Count() : 0;
                        }
                        else
                        {
                            _nb_valeurs = variableInfo.MaxMention;
                        }


                        // Ici on demande le nombre d'iteration pour la matrice de la question
                        int _maxMatrix = variable.Question.Block.EnableLooping ? variable.Question.Block.MaxLoopSize : 1;

                        var questionText = CleanText(GetQuestionText(variable.Question, selectedLanguage) ?? string.Empty);
                        var additionalVariableLabel = CleanText(DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, selectedLanguage));
                        string myqTxt;
                        // With an additional label, the text is at most 128 question characters, "
                        // - " and 125 label characters, i.e. 256 in total; without one, text over
                        // 256 characters is cut to 255.
                        if (!string.IsNullOrWhiteSpace(additionalVariableLabel))
                        {
                            myqTxt = (questionText.Length > 128 ? questionText.Substring(0, 128) : questionText) + " - " + (additionalVariableLabel.Length > 125 ? additionalVariableLabel.Substring(0, 125) : additionalVariableLabel);
                        }
                        else if (questionText.Length > SAV_LABEL_MAXLENGTH)
                        {
                            myqTxt = questionText.Substring(0, 255);
                        }
                        else
                        {
                            myqTxt = questionText;
                        }

                        var sav_maxlenght = SAV_LABEL_MAXLENGTH; 
                        if(exportDichotomized)
                        {
                            sav_maxlenght = 200;
                        }

                        // Dichotomized labels are held to 200 characters to leave room for the
                        // choice text appended later. Example: a 255-character question text
                        // becomes 199 characters.
                        if (myqTxt.Length > sav_maxlenght)
                        {
                            myqTxt = myqTxt.Substring(0, sav_maxlenght - 1);
                        }
                        // A length of 0 means no open-end columns are declared for this variable.
                        var _maxOpenEndLength = _includeOpenEnds ? variableInfo.OpenEndMaxLength : 0;

                        for (int matrixIndex = 1; matrixIndex <= _maxMatrix; matrixIndex++)
                        {
                            //Make variable name

                            //Loop

                            if (variable.Question.Block.EnableLooping)
                            {
                                tempVariableMatrixPrefix = SUFFIXE_MATRICE + matrixIndex;
                            }
                            else
                            {
                                tempVariableMatrixPrefix = "";
                            }
                            string _tempVariableName;

                            // Same Add-then-check pattern as ExportElementsPositions, so the
                            // column names declared here are the ones the data pass looks up.
                            if (exportRandomizationData.IsRespondentBlockRandomizationPositionExported
                                && exportedBlocks.Add(new BlockMatrixKey() { BlockId = variable.Question.Block.Id, Matrix = matrixIndex })
                                && exportRandomizationData.HasBlockRandomization(variable.Question.Block))
                            {
                                var variableName = GetUniqueColumnName($"{GetColumnName(variable.Question.Block, matrixIndex)}_P", variablesToExport);
                                this.spssCtrl.SetVarName(variableName, 0, true);
                                this.spssCtrl.SetVarLabel(variableName, string.Format(InlineTexts.RandomizationPositionForBlock, variable.Question.Block.Name));
                            }

                            if (exportRandomizationData.IsRespondentQuestionRandomizationPositionExported
                                && exportedQuestions.Add(new QuestionMatrixKey() { QuestionId = variable.Question.Id, Matrix = matrixIndex })
                                && exportRandomizationData.HasQuestionRandomization(variable.Question))
                            {
                                var variableName = GetUniqueColumnName($"{GetColumnName(variable.Question.Block, matrixIndex)}_P_{FormatVariableName(variable.Question.Name)}", variablesToExport);
                                this.spssCtrl.SetVarName(variableName, 0, true);
                                this.spssCtrl.SetVarLabel(variableName, string.Format(InlineTexts.RandomizationPositionForQuestion, variable.Question.Name));
                            }

                            if (exportRandomizationData.IsRespondentVariableRandomizationPositionExported
                                && exportRandomizationData.HasVariableRandomization(variable))
                            {
                                var variableName = GetUniqueColumnName($"{GetColumnName(variable.Question, matrixIndex)}_P_{FormatVariableName(variable.Name)}", variablesToExport);
                                this.spssCtrl.SetVarName(variableName, 0, true);
                                this.spssCtrl.SetVarLabel(variableName, string.Format(InlineTexts.RandomizationPositionForVariable, variable.Name));
                            }

                            // Iteration for mentions or dichotomized
                            for (int _j = 1; _j <= _nb_valeurs; _j++)
                            {
                                string sufix, sufixOpenEnd; //sufix for variable name

                                if (exportDichotomized)
                                {

                                    // Choices with an empty Value get no column when
                                    // dichotomizedIgnoreChoiceHeader is set; the data pass skips
                                    // them by the same rule.
                                    if (dichotomizedIgnoreChoiceHeader && variable.ChoiceList != null)
                                    {
                                        var choiceToEvaluate = variable.ChoiceList.Choices.ElementAtOrDefault(_j - 1);
                                        if (choiceToEvaluate != null && string.IsNullOrEmpty(choiceToEvaluate.Value))
                                        {
                                            continue;
                                        }
                                    }

                                    // Dichotomized columns use "#" and the choice value in
                                    // dapresyDataFormat, e.g. "Q1#97", but the open-end column
                                    // keeps "C", e.g. "Q1C97O"; otherwise both use the 1-based
                                    // position, "Q1C3" and "Q1C3O".
                                    if (dapresyDataFormat && variable.ChoiceList != null)
                                    {
                                        var choice = choices[_j - 1];
                                        sufix = GetChoiceSuffix() + choice.Value;
                                        sufixOpenEnd = GetChoiceSuffix(true) + choice.Value;
                                    }
                                    else
                                    {
                                        sufix = GetChoiceSuffix() + _j;
                                        sufixOpenEnd = GetChoiceSuffix(true) + _j; ;
                                    }
                                }
                                else if (_nb_valeurs > 1)
                                {
                                    sufix = GetMentionSuffix() + _j;
                                    sufixOpenEnd = GetMentionSuffix(true) + _j;
                                }
                                else
                                {
                                    sufix = String.Empty;
                                    sufixOpenEnd = sufix;
                                }
                                string formatedVarName = string.Empty;
                                string formatedOpenEndVarName = string.Empty;
                                // With no loop prefix and no suffix the column is just the name,
                                // plus "_OcC" n for repeats. Example: MaxMention 2 in a
                                // two-iteration loop gives Q3R1M1, Q3R1M2, Q3R2M1, Q3R2M2.
                                if (string.IsNullOrEmpty(tempVariableMatrixPrefix + sufix))
                                {
                                    if (variableModified)
                                    {
                                        formatedVarName = FormatVariableName(variable.Name) + _variableNameToAdd;
                                        formatedOpenEndVarName = FormatVariableName(variable.Name) + _variableNameToAdd;
                                    }
                                    else
                                    {
                                        formatedVarName = FormatVariableName(variable.Name);
                                        formatedOpenEndVarName = FormatVariableName(variable.Name);
                                    }
                                }
                                else
                                {
                                    if (variableModified)
                                    {
                                        formatedVarName = FormatVariableName(variable.Name) + _variableNameToAdd + UNDERSCORE + tempVariableMatrixPrefix + sufix;
                                        formatedOpenEndVarName = FormatVariableName(variable.Name) + _variableNameToAdd + UNDERSCORE + tempVariableMatrixPrefix + sufixOpenEnd;
                                    }
                                    else
                                    {
                                        formatedVarName = FormatVariableName(variable.Name) + tempVariableMatrixPrefix + sufix;
                                        formatedOpenEndVarName = FormatVariableName(variable.Name) + tempVariableMatrixPrefix + sufixOpenEnd;
                                    }
                                }
                                _tempVariableName = formatedVarName;

                                // Colonne de variable
                                if (variableInfo.IsNumeric | exportDichotomized)
                                {
                                    this.spssCtrl.SetVarName(_tempVariableName, 0, true);
                                    double missval1 = 0, missval2 = 0;
                                    MissingValueFormatCode missCode = MissingValueFormatCode.SPSS_NO_MISSVAL;
                                    if (this.replaceEmtptyFieldsWithMinus9998And9999Value)
                                    {
                                        missval1 = MISSING_VALUE;
                                        missval2 = MISSING_VALUE_BLANK;

                                        missCode = MissingValueFormatCode.SPSS_TWO_MISSVAL;
                                    }
                                    this.spssCtrl.SetVarNMissingValues(_tempVariableName, missCode, missval1, missval2, 0);
                                }
                                else
                                {
                                    this.spssCtrl.SetVarName(_tempVariableName, variableInfo.CodeWidth, variable.VariableTypeEnum != VariableType.Discrete);
                                }

                                string captionVal = myqTxt;

                                // A dichotomized column's label adds "value = choice text" and is
                                // cut to 255 characters when it exceeds SAV_LABEL_MAXLENGTH; in
                                // dapresyDataFormat its value 1 is labelled with the choice text.
                                if (exportDichotomized && variable.ChoiceList != null)
                                {
                                    var choice = choices[_j - 1];
                                    string valueLabel = choice.Value + " = " + CleanText(GetChoiceText(choice, selectedLanguage) ?? string.Empty);
                                    captionVal = myqTxt + " " + valueLabel;
                                    if (captionVal.Length > SAV_LABEL_MAXLENGTH)
                                    {
                                        captionVal = captionVal.Substring(0, 255);
                                    }
                                    if (this.dapresyDataFormat)
                                    {
                                        this.spssCtrl.SetVarNValueLabel(_tempVariableName, 1, CleanText(GetChoiceText(choice, selectedLanguage) ?? choice.Value));
                                    }
                                }

                                if (this.dapresyDataFormat)
                                {
                                    // An empty label would leave the column unlabelled, so
                                    // dapresyDataFormat falls back to the column name.
                                    if (string.IsNullOrEmpty(captionVal))
                                    {
                                        captionVal = _tempVariableName;
                                    }
                                }

                                this.spssCtrl.SetVarLabel(_tempVariableName, captionVal);

                                // Dichotomized columns get Yes/No labels for 1/0 outside
                                // dapresyDataFormat; other columns get one value label per choice,
                                // numeric when the variable is numeric and the value parses with
                                // the invariant culture, text otherwise.
                                if (exportDichotomized)
                                {
                                    if (!dapresyDataFormat)
                                    {
                                        this.spssCtrl.SetVarNValueLabel(_tempVariableName, 1, "Yes");
                                        this.spssCtrl.SetVarNValueLabel(_tempVariableName, 0, "No");
                                    }
                                }
                                else
                                {
                                    foreach (IChoice _choice in choices)
                                    {
                                        string _value = _choice.Value;
                                        string _caption = CleanText(GetChoiceText(_choice, selectedLanguage) ?? string.Empty);
                                        if (dapresyDataFormat && string.IsNullOrEmpty(_caption))
                                        {
                                            _caption = string.IsNullOrEmpty(_value) ? "value" : _value;
                                        }


                                        if (variableInfo.IsNumeric)
                                        {
                                            double _valDouble;
                                            if (double.TryParse(_value, NumberStyles.Any, CultureInfo.InvariantCulture, out _valDouble))
                                            {
                                                this.spssCtrl.SetVarNValueLabel(_tempVariableName, _valDouble, _caption);
                                            }
                                            else
                                            {
                                                this.spssCtrl.SetVarCValueLabel(_tempVariableName, _value, _caption);
                                            }
                                        }
                                        else
                                        {
                                            this.spssCtrl.SetVarCValueLabel(_tempVariableName, _value, _caption);
                                        }
                                    }
                                }
                                // The variable's open-end answer code, when there is one, gets the
                                // label "AnswerCode" on this column too.
                                var openEndChoiceValue = questionnaireContext.Variables.GetVariableOpenEndAnswerCode(variable, questionnaireLanguage);
                                if (openEndChoiceValue != null)
                                {
                                    if (variableInfo.IsNumeric)
                                    {
                                        double _valDouble;
                                        if (double.TryParse(openEndChoiceValue, NumberStyles.Any, CultureInfo.InvariantCulture, out _valDouble))
                                        {
                                            this.spssCtrl.SetVarNValueLabel(_tempVariableName, _valDouble, "AnswerCode");
                                        }
                                        else
                                        {
                                            this.spssCtrl.SetVarCValueLabel(_tempVariableName, openEndChoiceValue, "AnswerCode");
                                        }
                                    }
                                    else
                                    {
                                        this.spssCtrl.SetVarCValueLabel(_tempVariableName, openEndChoiceValue, "AnswerCode");
                                    }
                                }
                                if (_maxOpenEndLength > 0)
                                {
                                    // For dichotomized variables only choices that accept open
                                    // ends get an open-end column; per-mention and single columns
                                    // always get one when open ends are exported.
                                    if (!exportDichotomized || HasOpenEndData(variable, choices, openEndChoices, matrixIndex, _j))
                                    {
                                        this.spssCtrl.SetOeVarName(formatedOpenEndVarName + SUFFIXE_OPENENDS, _maxOpenEndLength);
                                        this.spssCtrl.SetVarLabel(formatedOpenEndVarName + SUFFIXE_OPENENDS, captionVal);
                                    }
                                }
                            } // Fin iteration mentions ou dichotomisées

                            // The "_VN" column is declared only for dichotomized variables while a
                            // default unanswered code is configured; its name carries no
                            // occurrence or loop suffix, as in the data pass.
                            if (exportDichotomized && !string.IsNullOrEmpty(defaultViewedUnansweredQuestionCode))
                            {
                                string varNameDefaultUnansweredCode = FormatVariableName(variable.Name) + UNDERSCORE + SUFFIXE_VN;
                                
                                if (variableInfo.IsNumeric | exportDichotomized)
                                {
                                    this.spssCtrl.SetVarName(varNameDefaultUnansweredCode, 0, true);
                                    double missValC1 = (this.replaceEmtptyFieldsWithMinus9998And9999Value) ? MISSING_VALUE : 0;
                                    double missValC2 = (this.replaceEmtptyFieldsWithMinus9998And9999Value) ? MISSING_VALUE_BLANK : 0;
                                    MissingValueFormatCode missCode = (this.replaceEmtptyFieldsWithMinus9998And9999Value) ? MissingValueFormatCode.SPSS_TWO_MISSVAL : MissingValueFormatCode.SPSS_NO_MISSVAL;
                                    this.spssCtrl.SetVarNMissingValues(varNameDefaultUnansweredCode, missCode, missValC1, missValC2, 0);
                                }
                                else
                                {
                                    this.spssCtrl.SetVarName(varNameDefaultUnansweredCode, variableInfo.CodeWidth, variable.VariableTypeEnum != VariableType.Discrete);
                                }
                                if (!dapresyDataFormat)
                                {
                                    this.spssCtrl.SetVarNValueLabel(varNameDefaultUnansweredCode, 1, "Yes");
                                    this.spssCtrl.SetVarNValueLabel(varNameDefaultUnansweredCode, 0, "No");
                                }

                                var openEndChoiceValue = questionnaireContext.Variables.GetVariableOpenEndAnswerCode(variable, questionnaireLanguage);
                                if (openEndChoiceValue != null)
                                {
                                    if (variableInfo.IsNumeric)
                                    {
                                        double valDouble;
                                        if (double.TryParse(openEndChoiceValue, NumberStyles.Any, CultureInfo.InvariantCulture, out valDouble))
                                        {
                                            this.spssCtrl.SetVarNValueLabel(varNameDefaultUnansweredCode, valDouble, "AnswerCode");
                                        }
                                        else
                                        {
                                            this.spssCtrl.SetVarCValueLabel(varNameDefaultUnansweredCode, openEndChoiceValue, "AnswerCode");
                                        }
                                    }
                                    else
                                    {
                                        this.spssCtrl.SetVarCValueLabel(varNameDefaultUnansweredCode, openEndChoiceValue, "AnswerCode");
                                    }
                                }
                            }

                            // Variables positions
                            string baseVariableName = GetUniqueColumnName($"{GetColumnName(variable, matrixIndex)}_P", variablesToExport);

                            // Position columns for the variable and its choices, named from the
                            // same base as in ExportElementsPositions.
                            if (exportRandomizationData.IsVariablesPositionsExported && exportRandomizationData.IsVariableRandomized(variable))
                            {
                                this.spssCtrl.SetVarName(baseVariableName, 0, true);
                                this.spssCtrl.SetVarLabel(baseVariableName, string.Format(InlineTexts.RelativePositionForVariable, variable.Name));
                            }

                            if (exportRandomizationData.IsChoicesPositionsExported
                                && exportRandomizationData.IsChoiceRandomized(variable)
                                && (variable.ChoiceList != null))
                            {
                                foreach (var choice in variable.ChoiceList.Choices.OrderBy(c => c.Position))
                                {
                                    var variableName = GetUniqueColumnName($"{baseVariableName}_{choice.Value}", variablesToExport);
                                    this.spssCtrl.SetVarName(variableName, 0, true);
                                    this.spssCtrl.SetVarLabel(variableName, string.Format(InlineTexts.RelativePositionForVariableChoice, variable.Name, choice.Value));
                                }
                            }
                        } // Fin iteration matrice de la question
                        // Counts exported question variables, used only for the periodic sleep
                        // above.
                        variableExportedRecordCount++;
                    }
                }
            }

            // A dummy WEIGHT column is added only when the questionnaire has no WEIGHT variable;
            // the flag tells ExportRespondent to write 1 into it for every case.
            if (dapresyDataFormat && GetVariable("WEIGHT") == null)
            {
                this.spssCtrl.SetVarName("WEIGHT", 0, true);
                this.spssCtrl.SetVarLabel("WEIGHT", "Dummy Weight Variable");
                this.exportDummyWeight = true;
            }

            // Second commit, after all columns are declared and before any case is written.
            this.spssCtrl.CommitHeader();
        }

        /// <summary>
        /// Decides whether a dichotomized column needs an open-end column. With
        /// dichotomizedMultiple set it checks whether the choice at 1-based position mention
        /// accepts open ends, comparing values case-insensitively; example: choices 1, 2, 97 with
        /// 97 open, mention 3 returns true. Otherwise it searches stored responses for open-end
        /// text on an open-end choice.
        /// </summary>
        private bool HasOpenEndData(IVariable variable, IChoice[] choices, IChoice[] openEndChoices, int matrix, int mention)
        {
            // A variable without open-end choices never needs one, and the data store is not
            // queried.
            if (openEndChoices.Count() == 0)
            {
                return false;
            }

            var context = DataContext.Config.GetSurveyDataEntities(ClientId, ProjectId);

            if (!dichotomizedMultiple)
            {
                foreach (var choice in openEndChoices)
                {
                    if (context.Responses.Any(r => 
                    r.VariableName == variable.Name && 
                    r.Matrix == matrix && 
                    r.Mention == mention && 
                    r.Content == choice.Value && 
                    !string.IsNullOrEmpty(r.Opened)))
                    {
                        return true;
                    }
                }
            }
            else
            {
                var _code = choices[mention - 1].Value;
                return openEndChoices.Any(c => c.Value.Equals(_code, StringComparison.InvariantCultureIgnoreCase));
            }

            return false;
        }
        #endregion

        #region override
        /// <summary>
        /// Gets the supported format.
        /// </summary>
        /// <value>The supported format.</value>
        public override string SupportedFormat
        {
            // Format key this task handles.
            get { return "SAV"; }
        }
        #endregion

        /// <summary>
        /// Gives the base configuration as the export configuration type; the cast fails if the
        /// task was initialized with another configuration type.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration =>
            (DTSBaseExportTaskConfiguration)this.config;
    }
}
