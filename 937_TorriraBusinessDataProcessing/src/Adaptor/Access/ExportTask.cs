/*
 * Writes survey respondents from an XML file into an existing Access database through the ACE OLE
 * DB provider. Execute reads the options and sorts the export variables into one Master table
 * (system variables and questions of non-looping blocks) and one Roster_n table per loop row
 * number n. CreateDatabaseStructure then creates the tables and records each one's ordered column
 * names and sizes. The XML reader calls OnReadRespondent for each respondent; ExportRespondent
 * fills name-to-value dictionaries for every call and InsertData writes them with positional
 * parameterised INSERTs. Values reach columns only through matching names and order, so naming at
 * creation and at insert must agree.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader; 
using Torrira.SAT.BLL;
using Torrira.Diagnostic;
using Resources = Evsano.Resources.Labels;

namespace Torrira.Business.DataProcessing.Adaptor.Access
{
    /// <summary>
    /// This class is used for access database creation for particular respondent export
    /// </summary>
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// This constant is  hold the prefix of Access database connection for 2007 and later
        /// </summary>
        private const string PREFIX_CONNECTION_2007 = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source = ";

        /// <summary>
        /// This constant is to set the column length style in access
        /// </summary>
        private const int MAX_COLUMN_LENGTH = 64;

        /// <summary>
        /// This constant is the length of the key columns of the roster tables
        /// </summary>
        private const int RANDOM_CARACTER_LENGTH = 10;

        /// <summary>
        /// Options read from the task configuration at the start of Execute; table creation, value
        /// lookup and insertion all read them, so Execute sets them before CreateDatabaseStructure
        /// runs.
        /// </summary>
        private bool includeOpenEnds;
        private bool extractCallHistoric;
        private bool includeLabels;
        /// <summary>
        /// Language used both for SetTaskCulture and for choice label text in GetCodeValue; it is
        /// empty when the LabelLanguage parameter is absent.
        /// </summary>
        private string labelLanguage;
        private bool stripHtml;
        /// <summary>
        /// When true, FormatSystemVariableDisplayName removes spaces instead of wrapping system
        /// variable names in braces, which changes the Master system column names and the case id
        /// column of every roster table.
        /// </summary>
        private bool removeBracesOfSystemVariables;
        /// <summary>
        /// Code written into a Master column for a question the respondent was shown but left
        /// unanswered; an empty string turns the substitution off. When labels are off, its length
        /// also widens Master code columns.
        /// </summary>
        private string defaultViewedUnansweredQuestionCode;

        /// <summary>
        /// This property is used for connection instance
        /// </summary>
        System.Data.OleDb.OleDbConnection _ourConnection;

        /// <summary>
        /// This variable hold the access database file path
        /// </summary>
        string dbFilePath;


        /// <summary>
        /// Export variables that become Master columns: every system information variable plus
        /// question variables whose block does not loop or has a maximum loop size of 1. The order
        /// of this list fixes the Master column order.
        /// </summary>
        private List<DTSExportVariable> _masterVariables = new List<DTSExportVariable>();

        /// <summary>
        /// Keyed by loop row number starting at 1; each list holds the looped question variables
        /// whose block has at least that many rows. A variable from a block of size 3 appears under
        /// keys 1, 2 and 3, so table Roster_2 only has columns for blocks of two or more rows.
        /// </summary>
        private Dictionary<int, List<object>> _rosterQuestions = new Dictionary<int, List<object>>();

        /// <summary>
        /// Column name to value for the Master row of the call being exported; ExportRespondent
        /// rebuilds it for each call index.
        /// </summary>
        private Dictionary<string, string> _masterFieldsAndValues;

        /// <summary>
        /// Roster number, then row line, then column name to value. ExportRespondent passes the
        /// loop row as both the roster number and the row line, so each Roster_n table receives one
        /// row per call.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<string, string>>> _rosterFieldsAndValues;

        /// <summary>
        /// Master columns in the exact order of the CREATE TABLE statement, each with the maximum
        /// length used to truncate its value. The INSERT names no columns, so this order alone
        /// lines values up with columns.
        /// </summary>
        private List<KeyValuePair<string, int>> _masterTableFields = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// Same layout as the Master list but per roster index; the first three entries of each
        /// list are the case id, loop row and history index key columns.
        /// </summary>
        private Dictionary<int, List<KeyValuePair<string, int>>> _rosterTableFields = new Dictionary<int, List<KeyValuePair<string, int>>>();

        /// <summary>
        /// This variable stores the no of columns per variable in master table (for eg if full.address and full.name both fall to same alias 'Full'
        /// and then the corresponding entry will be full=2 )
        /// </summary>
        private Dictionary<string, int> _fieldsCountInMasterTable = new Dictionary<string, int>();

        /// <summary>
        /// This variable stores the number of column per variable in roster tables(said above)
        /// </summary>
        private Dictionary<int, Dictionary<string, int>> _entriesCountInRosterTable = new Dictionary<int, Dictionary<string, int>>();

        /// <summary>
        /// This constant is suffixed to a column name that occurs more than once
        /// </summary>
        private const string PREFIXE_FIELDOCCURENCE = "_OcC_";

        /// <summary>
        /// This constant specify the maximum size of the OleDbType.WChar field (below this size this type is use and above MEMO field is used)
        /// </summary>
        private const int MAX_FIELD_SIZE = 255;

        /// <summary>
        /// This constant specify the maximum size of OleDbType.LongVarWChar field for this case (Memo Field)
        /// OleDbType.LongVarWChar field is same as MEMO field supporting upto 65535 caracters
        /// but I used 32767 because of not sure if it could contain more upto 65535 caracters
        /// </summary>
        private const int MAX_OPENEND_FIELD_SIZE = 32767;

        /// <summary>
        /// Configuration parameter names read in Execute; the StripHtml and
        /// RemoveBracesOfSystemVariables names are passed there as literals instead.
        /// </summary>
        private const string OUTPUTDB_PARAM = "OutputDBFile";
        private const string INCLUDEOPENEND_PARAM = "IncludeOpenEnds";
        private const string INCLUDECALLHISTORIC_PARAM = "IncludeCallHistory";
        private const string INCLUDELABEL_PARAM = "IncludeLabelAccess";
        private const string LABELLANGUAGE_PARAM = "LabelLanguage";

        /// <summary>
        /// Fixed table and key column names; CALLINDEX_FIELD ends with a space, and the roster
        /// INSERT column text repeats that exact spelling.
        /// </summary>
        private const string MASTERTABLE_NAME = "Master";
        private const string ROSTERTABLE_PREFIX = "Roster_";
        private const string ROWNUMBER_FIELD = "Loop Row";
        private const string CALLINDEX_FIELD = "History Index ";

        /// <summary>
        /// Value stored in a Master column when a question has no code and no default unanswered
        /// code applies.
        /// </summary>
        private const string NORESPONSE_STRING = "";
        /// <summary>
        /// Result strings returned by CreateMasterTable and CreateRostersTable;
        /// CreateDatabaseStructure compares them with !=, which for C# strings compares content.
        /// </summary>
        private const string SUCCESS_OPERATION = "Operation succeeded.";
        private const string FAILED_OPERATION = "Operation failed.";
        /// <summary>
        /// Case id column name for roster tables; Execute replaces this default with the formatted,
        /// localised CaseId label before any table is built.
        /// </summary>
        private string RESRESPONDENT = "{Case ID}";


        /// <summary>
        /// SUFFIXE_MENTION joins a variable name to its mention number, as in Q1_M_2;
        /// PREFIXE_OPENENDS does the same for open-end columns, as in Q1_O_2.
        /// </summary>
        private const string SUFFIXE_MENTION = "_M_";
        private const string PREFIXE_OPENENDS = "_O_";

        public ExportTask()
        {
            
        }


        /// <summary>
        /// To get the supported format
        /// </summary>
        public override string SupportedFormat
        {
            get
            {
                return "Access";
            }
        }

        /// <summary>
        /// To get the Export task configuration
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                // The cast throws InvalidCastException if the configuration given to Initialize is
                // not a DTSBaseExportTaskConfiguration.
                return (DTSBaseExportTaskConfiguration)this.config;
            }
        }

        /// <summary>
        /// Property to sqoredt the connection instance of Access database
        /// </summary>
        System.Data.OleDb.OleDbConnection Connection
        {
            get
            {
                return _ourConnection;
            }
            set
            {
                _ourConnection = value;
            }
        }
        /// <summary>
        /// This method is used for creating the Access database for respondent
        /// </summary>
        /// <param name="_clientId">Client id for the project</param>
        /// <param name="_projectId">Project Id for access creation</param>
        /// <param name="_sourceFileName">Xml file path of the respondent</param>
        /// <param name="_output">Access database output stream</param>
        /// <param name="_config">To get and set the export task config properties</param>
        /// <param name="_observer">To set the observer property of this task</param>
        public void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // Initialize runs first because it sets config and observer, which every following
            // line reads.
            this.Initialize(_clientId, _projectId, _config, _observer);

            // Each option defaults to off or empty when its parameter is missing from the
            // configuration.
            this.includeOpenEnds = this.config.GetBoolParameter(INCLUDEOPENEND_PARAM, false);
            this.extractCallHistoric = this.config.GetBoolParameter(INCLUDECALLHISTORIC_PARAM, false);
            this.includeLabels = this.config.GetBoolParameter(INCLUDELABEL_PARAM, false);
            this.labelLanguage = this.config.GetStringParameter(LABELLANGUAGE_PARAM, String.Empty);
            this.stripHtml = this.config.GetBoolParameter("StripHtml", false);
            this.removeBracesOfSystemVariables = this.config.GetBoolParameter("RemoveBracesOfSystemVariables", false);
            // The questionnaire context supplies the project-wide default code for viewed but
            // unanswered questions; a null option becomes an empty string, which disables the
            // substitution.
            var qcobj = ContextProvider.GetQuestionnaireContext(_clientId, _projectId, this.config.UserId, false);
            defaultViewedUnansweredQuestionCode = qcobj.QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode ?? string.Empty;
            // The culture is set before the CaseId resource is read on the next line, so the
            // roster case id column name follows the label language.
            SetTaskCulture(labelLanguage);
            this.RESRESPONDENT = FormatSystemVariableDisplayName(Evsano.Resources.Labels.CaseId);
            // Output database path, appended to the ACE 12.0 provider prefix to form the
            // connection string; OleDbConnection cannot create an Access file, so the file must
            // already exist.
            this.dbFilePath = this.config.GetParameter(OUTPUTDB_PARAM);

            try
            {
                this.Connection = new OleDbConnection(PREFIX_CONNECTION_2007 + this.dbFilePath);
                this.Connection.Open();

                DTSExportVariables variables = this.ExportTaskConfiguration.ExportVariables;

                // With no export variables nothing is created or read, and the observer's Success
                // flag is left as it was.
                if (variables.Count > 0)
                {
                    for (int i = 0; i < variables.Count; ++i)
                    {
                        // Abort is checked once per variable while sorting; returning here still
                        // runs the finally block, which closes the connection.
                        if (_observer != null && _observer.Aborted)
                        {
                            return;
                        }
                        DTSExportVariable exportVariable = variables[i];

                        // System information variables always go to Master; question variables are
                        // resolved through GetVariable to find whether their block loops.
                        if (exportVariable is DTSExportSystemInformationVariable)
                        {
                            _masterVariables.Add(exportVariable);
                        }
                        else
                        {
                            IVariable var = this.GetVariable(exportVariable.Name).Variable;

                            // A variable that does not resolve is left out of both Master and
                            // rosters.
                            if (var != null)
                            {
                                // A non-looping block, or a looping block with a maximum size of
                                // 1, keeps the variable in the flat Master table.
                                if (!var.Question.Block.EnableLooping || var.Question.Block.MaxLoopSize == 1)
                                {
                                    _masterVariables.Add(exportVariable);
                                }
                                else
                                {
                                    // A looped variable is registered under every row number
                                    // 1..MaxLoopSize, giving one roster table per row number
                                    // rather than one per block.
                                    for (int j = 1; j <= var.Question.Block.MaxLoopSize; j++)
                                    {
                                        if (!_rosterQuestions.ContainsKey(j))
                                        {
                                            _rosterQuestions.Add(j, new List<object>());
                                        }
                                        _rosterQuestions[j].Add(var);
                                    }
                                }
                            }
                        }
                    }


                    // CreateDatabaseStructure returns false only when no Master or roster variable
                    // survived sorting, for example when every question variable failed to
                    // resolve; that case is raised as an error here.
                    if (this.CreateDatabaseStructure() == false)
                    {
                        throw new Exception("Unable to create access database structure ");
                    }

                    // The reader raises OnRespondentRead once per respondent, and each callback
                    // writes that respondent's rows before reading continues.
                    DTSXMLReader dtsXmlReader = new DTSXMLReader(_sourceFileName, this.config.UserTimeZone);

                    dtsXmlReader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                    dtsXmlReader.Read(this.observer);

                    // Any status other than Done is reported with the reader's LastException; the
                    // throw is caught below, where observer.Error is replaced by a wrapper around
                    // this exception.
                    if (dtsXmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Done)
                    {
                        this.observer.Success = true;
                    }
                    else
                    {
                        this.observer.Success = false;
                        this.observer.Error = new DTSTaskException(dtsXmlReader.LastException.Message + " \r\n  " + dtsXmlReader.LastException.StackTrace, dtsXmlReader.LastException);
                        throw this.observer.Error;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures from any step, including the structure and reader failures above, are
                // recorded on the observer and rethrown unchanged to the caller.
                this.observer.Success = false;
                this.observer.Error = new DTSTaskException(e.Message + " \r\n  " + e.StackTrace, e);
                throw;

            }
            finally
            {
                // Runs on success, failure and abort alike: the connection is closed and the OLE
                // DB object pool released before the observer is marked terminated at 100 percent.
                if (this.Connection != null)
                {
                    this.Connection.Close();
                    this.Connection = null;
                }
                OleDbConnection.ReleaseObjectPool();
                GC.Collect();
                this.Finalize();
                observer.TerminatedOn = DateTime.Now;
               this.observer.ProgressPercentage = 100;
            }
        }

        /// <summary>
        /// This method is using for including attached file to Access database for given respondent
        /// </summary>
        /// <param name="zipFilePath"></param>
        public void ExecuteForIncludingAttachedFiles(String zipFilePath)
        {
            this.ExtractRespondentAttachedFiles(zipFilePath);
        }

        /// <summary>
        /// create database structure
        /// </summary>
        /// <returns></returns>
        private bool CreateDatabaseStructure()
        {
            bool createTable = true;
            string masterTableCreationResult = null;
            string rosterTableCreationResult = null;

            // Both field lists are reset so the column layouts start empty; without this,
            // _rosterTableFields.Add would throw on a roster index left from an earlier call.
            this._masterTableFields = new List<KeyValuePair<string, int>>();
            this._rosterTableFields = new Dictionary<int, List<KeyValuePair<string, int>>>();

            // One command object serves both tables; each Create method sets its CommandText
            // before executing it.
            using (OleDbCommand oleDbCommand = new OleDbCommand(String.Empty, this.Connection))
            {
                // for master table
                masterTableCreationResult = this.CreateMasterTable(oleDbCommand);

                // for all the rosters
                rosterTableCreationResult = this.CreateRostersTable(oleDbCommand);

                // Each Create method reports failure by logging and returning FAILED_OPERATION, so
                // this message carries only the two result strings, not the original exception.
                if (masterTableCreationResult != SUCCESS_OPERATION || rosterTableCreationResult != SUCCESS_OPERATION)
                {
                    throw new Exception("Unable to create database structure" + " Master Result=" + masterTableCreationResult.ToString() + " Roster Result=" + rosterTableCreationResult.ToString());
                }
            }
            // based on count at the time of adding the variables
            if (this._masterVariables.Count == 0 && this._rosterQuestions.Count == 0)
            {
                // Both tables are attempted first; with no variables at all the Create methods
                // build nothing and return success, and this false makes Execute throw.
                createTable = false;
            }

            return createTable;

        }

        /// <summary>
        /// To get the Mention field Name
        /// </summary>
        /// <param name="_varName">Variable Name</param>
        /// <param name="_mentionIndex">Mention Index</param>
        /// <param name="_maxAnswers">Max answers count</param>
        /// <returns></returns>
        private string GetMentionFieldName(string _varName, int _mentionIndex, int _maxAnswers)
        {
            // With one allowed answer the column keeps the bare name; with several, Q1 and mention
            // 2 gives Q1_M_2. Both paths go through GetColumnName, so character removal and the
            // length limit apply.
            if (_maxAnswers > 1)
            {
                return GetColumnName(_varName + SUFFIXE_MENTION + _mentionIndex.ToString());
            }
            else
            {
                return GetColumnName(_varName);
            }
        }

        /// <summary>
        /// To get the openend variable fields
        /// </summary>
        /// <param name="_varName">Variable Name</param>
        /// <param name="_mentionIndex">Mention Index</param>
        /// <returns></returns>
        private string GetOpenEndFieldName(string _varName, int _mentionIndex)
        {
            // Open-end names do not pass through GetColumnName: Q1 with mention 1 gives Q1_O_1,
            // and any dots or brackets in the base name are kept.
            return _varName + PREFIXE_OPENENDS + _mentionIndex.ToString();
        }
        /// <summary>
        ///  To get the colum names with trim and dot removed
        /// </summary>
        /// <param name="_questionAlias">Colum name</param>
        /// <returns></returns>
        private string GetColumnName(string _questionAlias)
        {
            // Removes '.', '!', '[' and ']', characters Access does not allow in column names.
            string variableName = _questionAlias.Replace(".", "").Replace("!", "").Replace("[", "").Replace("]", "");
            // Names over 64 characters are cut to 54 and joined by '_' to at most 9 random
            // characters, giving at most 64. Because the tail is random, two calls with the same
            // long name return different names.
            if (variableName.Length > ExportTask.MAX_COLUMN_LENGTH)
            {
                // GetRandomFileName returns an 8.3 name; without the dot that is 11 characters,
                // trimmed here to 9.
                string randomFileName = Path.GetRandomFileName().Replace(".", "");
                if (randomFileName.Length > 9)
                {
                    randomFileName = randomFileName.Substring(0, 9);
                }
                variableName = variableName.Substring(0, 54) + "_" + randomFileName;
            }
            return variableName;
        }

        /// <summary>
        /// To store the master fields and the no of repetition times stored as value in dictionary
        /// </summary>
        /// <param name="_variables">Export variables list</param>
        /// <returns></returns>
        private Dictionary<string, int> GetMasterTableEntriesCount(List<DTSExportVariable> _variables)
        {
            // Case-insensitive, so Q1 and q1 count as one name; the creation and insert code keys
            // its occurrence counters by uppercase name to match.
            Dictionary<string, int> dict = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            if (_variables.Count > 0)
            {
                foreach (DTSExportVariable variable in _variables)
                {
                    string variableName = String.Empty;

                    // System variables are counted under their formatted display name, the same
                    // form CreateMasterTable uses for their columns.
                    if (variable is DTSExportSystemInformationVariable)
                    {
                        variableName = FormatSystemVariableDisplayName(GetSystemVariableDisplayName(variable));

                        if (dict.ContainsKey(variableName))
                        {
                            dict[variableName] += 1;
                        }
                        else
                        {
                            dict.Add(variableName, 1);
                        }
                    }
                    else
                    {
                        // Question variables are counted under the resolved variable's Name, so
                        // two export entries resolving to Q1 give Q1 = 2.
                        var varName = this.GetVariable(variable.Name).Variable.Name;
                        if (dict.ContainsKey(varName))
                        {
                            dict[varName] += 1;
                        }
                        else
                        {
                            dict.Add(varName, 1);
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// To store the roster fields and the no of repetition times stored as value in dictionary
        /// </summary>
        /// <param name="_variables">Roster variables list</param>
        /// <returns></returns>
        private Dictionary<int, Dictionary<string, int>> GetRosterTableEntriesCount(Dictionary<int, List<object>> _variables)
        {
            // Per-roster counts built the same way as the Master counts, but with case-sensitive
            // dictionaries.
            Dictionary<int, Dictionary<string, int>> dict = new Dictionary<int, Dictionary<string, int>>();
            if (_variables.Count > 0)
            {
                foreach (int rosterNumber in _variables.Keys)
                {
                    Dictionary<string, int> rosterDict = new Dictionary<string, int>();
                    foreach (object obj in _variables[rosterNumber])
                    {
                        // Looped questions are counted by Name; a record number entry is counted
                        // under the formatted CaseId label.
                        if (obj is IVariable)
                        {
                            string name = ((IVariable)obj).Name;

                            if (rosterDict.ContainsKey(name))
                            {
                                rosterDict[name] += 1;
                            }
                            else
                            {
                                rosterDict.Add(name, 1);
                            }
                        }
                        else if (obj is DTSExportVariableRecordNo)
                        {
                            string name = Evsano.Resources.Labels.CaseId;
                            name = FormatSystemVariableDisplayName(name);
                            if (rosterDict.ContainsKey(name))
                            {
                                rosterDict[name] += 1;
                            }
                            else
                            {
                                rosterDict.Add(name, 1);
                            }
                        }
                    }
                    dict.Add(rosterNumber, rosterDict);
                }
            }
            return dict;
        }

        /// <summary>
        /// Method to create the Master Table
        /// </summary>
        /// <param name="_oleDbCommand"></param>
        /// <returns></returns>
        private string CreateMasterTable(OleDbCommand _oleDbCommand)
        {
            try
            {
                // An empty Master list creates no table and still reports success.
                if (_masterVariables.Count > 0)
                {

                    // recordCount caps Master columns at MAX_FIELD_SIZE (255); once it is reached,
                    // remaining variables and mentions get no column.
                    int recordCount = 0;
                    int varLength = 1;
                    StringBuilder tableDesign = new StringBuilder();
                    tableDesign.AppendFormat("CREATE TABLE [{0}] (  ", MASTERTABLE_NAME);
                    List<string> masterFieldsName = new List<string>();

                    // Per-name counter keyed by uppercase name, giving each repeated name its
                    // 1-based occurrence number in iteration order.
                    Dictionary<string, int> fieldOccurence = new Dictionary<string, int>();
                    // to get the master table columns count
                    _fieldsCountInMasterTable = GetMasterTableEntriesCount(_masterVariables);

                    foreach (DTSExportVariable variable in _masterVariables)
                    {
                        string varName = String.Empty;


                        if (variable is DTSExportSystemInformationVariable)
                        {
                            // The cap is checked before the system variable is named, so a skipped
                            // one does not advance its occurrence counter either.
                            if (recordCount < MAX_FIELD_SIZE)
                            {
                                varName = FormatSystemVariableDisplayName(GetSystemVariableDisplayName(variable));

                                int colOccurence = 1;
                                // Total occurrences of this name across all Master variables;
                                // above 1, every occurrence, the first included, gets an _OcC_
                                // suffix.
                                int columnRepeationCount = (_fieldsCountInMasterTable.ContainsKey(varName) ? _fieldsCountInMasterTable[varName] : 0);
                                if (fieldOccurence.ContainsKey(varName.ToUpper()))
                                {
                                    colOccurence = fieldOccurence[varName.ToUpper()] + 1;
                                    fieldOccurence[varName.ToUpper()] = colOccurence;
                                }
                                else
                                {
                                    fieldOccurence.Add(varName.ToUpper(), colOccurence);
                                }

                                string alias = String.Empty;
                                if (columnRepeationCount > 1)
                                {
                                    // The suffix is added before formatting, so with braces kept
                                    // the second of two repeated system variables is named with
                                    // braces around name_OcC_2.
                                    alias = FormatSystemVariableDisplayName(GetSystemVariableDisplayName(variable) + ExportTask.PREFIXE_FIELDOCCURENCE + fieldOccurence[varName.ToUpper()].ToString());
                                }
                                else
                                {
                                    alias = varName;
                                }

                                // Cleaned only now, after the occurrence number was assigned to
                                // the uncleaned name.
                                alias = GetColumnName(alias);

                                // The recorded length is the system variable's FieldLength, later
                                // used to truncate its value at insert.
                                this._masterTableFields.Add(new KeyValuePair<string, int>(alias, variable.FieldLength));

                                // Up to 255 characters the column is TEXT(n); longer lengths
                                // become MEMO. FieldLength 40 gives TEXT(40), 300 gives MEMO.
                                if (variable.FieldLength <= MAX_FIELD_SIZE)
                                {
                                    tableDesign.AppendFormat("[{0}] TEXT({1}) NULL,", alias, variable.FieldLength);
                                }
                                else
                                {
                                    tableDesign.AppendFormat("[{0}] MEMO,", alias);
                                }

                                masterFieldsName.Add(alias);
                                // master table fields count
                                recordCount++;
                            }
                        }
                        else
                        {
                            VariableInfo _variable = this.GetVariable(variable.Name);
                            IVariable var = _variable.Variable;

                            // Question variables share the occurrence counter with system
                            // variables, keyed by uppercase Name.
                            int columnOccurence = 1;
                            string variableName = var.Name;
                            if (fieldOccurence.ContainsKey(variableName.ToUpper()))
                            {
                                columnOccurence = fieldOccurence[variableName.ToUpper()] + 1;
                                fieldOccurence[variableName.ToUpper()] = columnOccurence;
                            }
                            else
                            {
                                fieldOccurence.Add(variableName.ToUpper(), columnOccurence);
                            }

                            string alias = String.Empty;
                            // The repetition count comes from the case-insensitive dictionary, so
                            // Q1 and q1 both see their combined count.
                            int columnRepetition = (_fieldsCountInMasterTable.ContainsKey(variableName) ? _fieldsCountInMasterTable[variableName] : 0);
                            // check if the variable is found twice if yes suffix occurence.
                            if (columnRepetition > 1)
                            {
                                alias = variableName + ExportTask.PREFIXE_FIELDOCCURENCE + fieldOccurence[variableName.ToUpper()].ToString();
                            }
                            else
                            {
                                alias = variableName;
                            }
                            variableName = GetColumnName(variableName);
                            if (var != null)
                            {
                                // there are multiple mention for this variable. then we need to create different coludom for each mention
                                for (int i = 1; i <= _variable.MaxMention; i++)
                                {
                                    // Each mention is a separate column and counts toward the
                                    // 255-column cap.
                                    if (recordCount < MAX_FIELD_SIZE)
                                    {
                                        varName = GetMentionFieldName(alias, i, _variable.MaxMention);

                                        // With labels on, every code column is 255 wide to hold
                                        // label text; otherwise it is the larger of the code width
                                        // and the default unanswered code length, so code width 2
                                        // with a 3-character default code gives TEXT(3).
                                        varLength = this.includeLabels ? MAX_FIELD_SIZE : Math.Max(_variable.CodeWidth, this.defaultViewedUnansweredQuestionCode.Length);

                                        this._masterTableFields.Add(new KeyValuePair<string, int>(varName, varLength));

                                        // to check if data type is big text then
                                        if (varLength <= MAX_FIELD_SIZE)
                                        {
                                            tableDesign.AppendFormat("[{0}] TEXT({1}) NULL,", varName, varLength);
                                        }
                                        else
                                        {
                                            tableDesign.AppendFormat("[{0}] MEMO NULL,", varName);
                                        }
                                        recordCount++;

                                        // An open-end MEMO column follows its mention column only
                                        // when open ends are requested, the variable has one and
                                        // the cap was not just reached; its recorded size is
                                        // 32767.
                                        if (this.includeOpenEnds && var.HasOpenEnd && recordCount != MAX_FIELD_SIZE)
                                        {
                                            string varNameOpenEnd = GetOpenEndFieldName(alias, i);

                                            this._masterTableFields.Add(new KeyValuePair<string, int>(varNameOpenEnd, ExportTask.MAX_OPENEND_FIELD_SIZE));
                                            tableDesign.AppendFormat("[{0}] MEMO NULL,", varNameOpenEnd);
                                            recordCount++;

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Removes the comma left after the last column definition before closing the
                    // statement.
                    tableDesign.Remove(tableDesign.Length - 1, 1);
                    tableDesign.Append("  );");
                    _oleDbCommand.CommandText = tableDesign.ToString();
                    _oleDbCommand.ExecuteNonQuery();
                }

                return ExportTask.SUCCESS_OPERATION;
            }
            catch (Exception e)
            {
                // Errors are logged and turned into FAILED_OPERATION instead of being thrown;
                // CreateDatabaseStructure raises the exception.
                Logger.Error(e);
                return ExportTask.FAILED_OPERATION;
            }

        }

        /// <summary>
        /// Method to create the rosters Table
        /// </summary>
        /// <param name="_oleDbCommand"></param>
        /// <returns></returns>
        private string CreateRostersTable(OleDbCommand _oleDbCommand)
        {

            try
            {
                // Column width for the current variable: 255 when labels are exported, otherwise
                // the variable's code width.
                int colWidth = 1;
                if (_rosterQuestions != null && _rosterQuestions.Count > 0)
                {
                    _entriesCountInRosterTable = GetRosterTableEntriesCount(_rosterQuestions);


                    // One CREATE TABLE Roster_n statement per loop row number n.
                    foreach (int rosterIndex in _rosterQuestions.Keys)
                    {
                        int numOfFieldCreated = 0;

                        StringBuilder rosterTableDesign = new StringBuilder();
                        rosterTableDesign.AppendFormat("CREATE TABLE [{0}] (  ", ROSTERTABLE_PREFIX + rosterIndex.ToString());

                        // Collects column name to type and width for this roster before any SQL is
                        // written; Add throws on a repeated name, which the catch reports as
                        // FAILED_OPERATION.
                        Dictionary<string, KeyValuePair<string, int>> fieldsNameList = new Dictionary<string, KeyValuePair<string, int>>();

                        Dictionary<string, int> userDefinedColumnNameOccurence = new Dictionary<string, int>(); //this is a variable used to distinguish variable name of same alias
                        foreach (object variable in _rosterQuestions[rosterIndex])
                        {
                            if (variable is IVariable)
                            {
                                IVariable var = variable as IVariable;

                                VariableInfo _variable = this.GetVariable(var.Name);
                                colWidth = this.includeLabels ? ExportTask.MAX_FIELD_SIZE : _variable.CodeWidth;

                                int columnOccurence = 1;
                                string varName = var.Name;

                                // Unlike Master, the name is cleaned before occurrence counting
                                // and before the repetition lookup.
                                varName = GetColumnName(varName);
                                if (userDefinedColumnNameOccurence.ContainsKey(varName.ToUpper()))
                                {
                                    columnOccurence = userDefinedColumnNameOccurence[varName.ToUpper()] + 1;
                                    userDefinedColumnNameOccurence[varName.ToUpper()] = columnOccurence;
                                }
                                else
                                {
                                    userDefinedColumnNameOccurence.Add(varName.ToUpper(), columnOccurence);
                                }

                                // check if the variable is found twice if yes suffix occurence.
                                string fieldName = string.Empty;
                                int columnRepetition = 0;
                                // A name missing from this roster's counts is treated as occurring
                                // once, so it stays unsuffixed.
                                if (_entriesCountInRosterTable.ContainsKey(rosterIndex) && _entriesCountInRosterTable[rosterIndex].ContainsKey(varName))
                                {
                                    columnRepetition = _entriesCountInRosterTable[rosterIndex][varName];
                                }

                                if (columnRepetition > 1)
                                {
                                    fieldName = varName + ExportTask.PREFIXE_FIELDOCCURENCE + userDefinedColumnNameOccurence[varName.ToUpper()].ToString();
                                }
                                else
                                {
                                    fieldName = varName;
                                }

                                // there are multiple mention for this variable. then we need to create different coludom for each mention
                                for (int i = 1; i <= _variable.MaxMention; i++)
                                {
                                    String currentFieldName = GetMentionFieldName(fieldName, i, _variable.MaxMention);

                                    if (colWidth <= ExportTask.MAX_FIELD_SIZE)
                                    {
                                        fieldsNameList.Add(currentFieldName, new KeyValuePair<string, int>("TEXT", colWidth));
                                    }
                                    else
                                    {
                                        fieldsNameList.Add(currentFieldName, new KeyValuePair<string, int>("MEMO", colWidth));
                                    }

                                    // In rosters an open-end MEMO column is added for every
                                    // mention of every variable when open ends are requested,
                                    // whether or not the variable has an open end.
                                    if (this.includeOpenEnds)
                                    {
                                        string fieldOpenEndName = GetOpenEndFieldName(fieldName, i);
                                        fieldsNameList.Add(fieldOpenEndName, new KeyValuePair<string, int>("MEMO", ExportTask.MAX_OPENEND_FIELD_SIZE));
                                    }

                                }
                            }
                        }

                        // The three key columns come first, CHAR(10) each, matching the first
                        // three parameters of the roster INSERT.
                        rosterTableDesign.AppendFormat("[{0}] CHAR(10) NULL,", RESRESPONDENT);
                        rosterTableDesign.AppendFormat("[{0}] CHAR(10) NULL,", ROWNUMBER_FIELD);
                        rosterTableDesign.AppendFormat("[{0}] CHAR(10) NULL,", CALLINDEX_FIELD);

                        this._rosterTableFields.Add(rosterIndex, new List<KeyValuePair<string, int>>());

                        // Their recorded width is RANDOM_CARACTER_LENGTH, 10, the same as their
                        // declared size.
                        this._rosterTableFields[rosterIndex].Add(new KeyValuePair<string, int>(RESRESPONDENT, RANDOM_CARACTER_LENGTH));
                        this._rosterTableFields[rosterIndex].Add(new KeyValuePair<string, int>(ROWNUMBER_FIELD, RANDOM_CARACTER_LENGTH));
                        this._rosterTableFields[rosterIndex].Add(new KeyValuePair<string, int>(CALLINDEX_FIELD, RANDOM_CARACTER_LENGTH));

                        foreach (string columnName in fieldsNameList.Keys)
                        {
                            // At most 255 columns from the collected list are added after the
                            // three key columns; the rest are left out.
                            if (numOfFieldCreated == MAX_FIELD_SIZE)
                            {
                                break;
                            }

                            // A column named like the case id key is skipped so that name is not
                            // declared twice.
                            if (!columnName.Equals(RESRESPONDENT))
                            {
                                if (fieldsNameList[columnName].Key != "MEMO")
                                {
                                    // TEXT columns get a size, as in [Q1] TEXT (5) NULL; MEMO
                                    // columns get none.
                                    rosterTableDesign.AppendFormat("[{0}] {1} ({2}) NULL,", columnName, fieldsNameList[columnName].Key, fieldsNameList[columnName].Value);
                                }
                                else
                                {
                                    rosterTableDesign.AppendFormat("[{0}] {1} NULL,", columnName, fieldsNameList[columnName].Key);
                                }
                                // Recorded in the same order as written to the statement, which
                                // the positional roster INSERT relies on.
                                this._rosterTableFields[rosterIndex].Add(new KeyValuePair<string, int>(columnName, fieldsNameList[columnName].Value));
                                numOfFieldCreated++;
                            }
                        }

                        rosterTableDesign.Remove(rosterTableDesign.Length - 1, 1);
                        rosterTableDesign.Append("  );");
                        _oleDbCommand.CommandText = rosterTableDesign.ToString();
                        _oleDbCommand.ExecuteNonQuery();
                    }
                }

                return ExportTask.SUCCESS_OPERATION;
            }
            catch (Exception e)
            {
                // Same handling as the Master table: log and report FAILED_OPERATION.
                Logger.Error(e);
                return ExportTask.FAILED_OPERATION;
            }

        }


        /// <summary>
        /// This method is a delegate method that triggers once a respondent got read from respondent xml file.
        /// </summary>
        /// <param name="_respondent">Respondent entity class object</param>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            // The respondent is kept in Respondents when that list exists, then written to the
            // database at once.
            if (this.Respondents != null)
            {
                this.Respondents.Add(_respondent);
            }
            this.ExportRespondent(_respondent);
        }

        /// <summary>
        /// export for each respondent
        /// </summary>
        /// <param name="_respondent"></param>
        private void ExportRespondent(DTSXMLRespondent _respondent)
        {
            try
            {
                // A respondent with neither attributes nor responses produces no rows at all.
                if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0)
                {
                    return;
                }

                // get the call historique responses of a respondent..if one might get a respondent with more than one caseV2.0
                DTSExportVariables variables = RemoveDoubleEntries(this.ExportTaskConfiguration.ExportVariables);
                bool isCallHistory = true;
                int callCount = _respondent.CallCount;
                string value = null;
                string openEndsValue = null;
                // Without call history, or with a call count of 0, one pass uses the respondent's
                // overall values; with history on and 3 calls, passes 1 to 3 each write their own
                // Master and roster rows.
                if ((callCount == 0) || (!extractCallHistoric))
                {
                    callCount = 1;
                    isCallHistory = false;
                }

                // we need master table key value pair ..cloumnname and value(for now master table read only first call value)
                this._masterFieldsAndValues = new Dictionary<string, string>();

                // here roster variable dictionary contain the roster-wise question(cloumnname and value) dictionary
                this._rosterFieldsAndValues = new Dictionary<int, Dictionary<int, Dictionary<string, string>>>();

                int callIndex = 0;
                int loop = 0;
                // Question ids and variable names shown to this respondent, looked up by the
                // caseId attribute; together they decide whether an empty answer gets the default
                // unanswered code.
                HashSet<int> questionIds = new HashSet<int>(DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedQuestions(_respondent.Attributes["caseId"].Value));
                HashSet<string> displayedVariables = new HashSet<string>(DataContext.Current.Respondent[ProjectId].GetRespondentDisplayedVariables(_respondent.Attributes["caseId"].Value));

                for (callIndex = 1; callIndex <= callCount; callIndex++)// it loop through call count if no callhistorique then loop once. if callHistorique then loop like 1,2,3,n.. n is the last call for that respondent
                {
                    // read master variable value key-value pair
                    _masterFieldsAndValues = new Dictionary<string, string>();

                    // this variable stores the number of column per variable in master table  
                    Dictionary<string, int> userDefinedMasterColumnNameOccurence = new Dictionary<string, int>();

                    // this variable stores the number of column per variable in roster table 
                    Dictionary<string, int> userDefinedRosterColumnNameOccurence = new Dictionary<string, int>();

                    // run loop for all selected variables to export
                    for (loop = 0; loop < variables.Count; ++loop)
                    {
                        DTSExportVariable exportVariable = variables[loop];

                        // if variable system variable then get only value of it.. for export variable table and add in master table
                        if (exportVariable is DTSExportSystemInformationVariable)
                        {
                            // With call history, system values come from the given call; otherwise
                            // GetValue returns the respondent-level value.
                            if (isCallHistory)
                            {
                                value = _respondent.GetValueForCall(exportVariable, callIndex, null);
                            }
                            else
                            {
                                // get the each variable value
                                value = _respondent.GetValue(exportVariable);
                            }

                            // Values are cut to the variable's FieldLength, the same length used
                            // for its column; a 12-character value with FieldLength 10 keeps its
                            // first 10 characters.
                            if (value.Length > exportVariable.FieldLength)
                            {
                                value = value.Substring(0, exportVariable.FieldLength);
                            }

                            string useDefinedSystemVariableName = FormatSystemVariableDisplayName(GetSystemVariableDisplayName(exportVariable));

                            // Cleaned by hand with the same four characters GetColumnName removes,
                            // but without its 64-character shortening.
                            useDefinedSystemVariableName = useDefinedSystemVariableName.Replace(".", "").Replace("!", "").Replace("[", "").Replace("]", "");

                            // Occurrence numbering restarts on every call and follows variable
                            // order, the same scheme CreateMasterTable used to assign _OcC_
                            // suffixes.
                            int colOccurence = 1;

                            // to check for each column name is duplicate in case wider access table
                            if (userDefinedMasterColumnNameOccurence.ContainsKey(useDefinedSystemVariableName.ToUpper()))
                            {
                                colOccurence = userDefinedMasterColumnNameOccurence[useDefinedSystemVariableName.ToUpper()] + 1;
                                userDefinedMasterColumnNameOccurence[useDefinedSystemVariableName.ToUpper()] = colOccurence;
                            }
                            else
                            {
                                userDefinedMasterColumnNameOccurence.Add(useDefinedSystemVariableName.ToUpper(), colOccurence);
                            }

                            string alias = String.Empty;
                            // to check for each column name is repeated if yes then suffix occurence
                            int colRepitation = (this._fieldsCountInMasterTable.ContainsKey(useDefinedSystemVariableName) ? _fieldsCountInMasterTable[useDefinedSystemVariableName] : 0);
                            if (colRepitation > 1)
                            {
                                alias = FormatSystemVariableDisplayName(GetSystemVariableDisplayName(exportVariable) + ExportTask.PREFIXE_FIELDOCCURENCE + userDefinedMasterColumnNameOccurence[useDefinedSystemVariableName.ToUpper()].ToString());
                            }
                            else
                            {
                                alias = useDefinedSystemVariableName;
                            }

                            // Dictionary.Add throws if two entries produce the same key.
                            this._masterFieldsAndValues.Add(alias, value);
                        }
                        // get the question variable data
                        else
                        {
                            VariableInfo _variable = this.GetVariable(exportVariable.Name);
                            IVariable var = _variable.Variable;

                            // Same sorting as in Execute: non-looped variables go to the Master
                            // dictionary, looped ones to the roster dictionaries.
                            if (!var.Question.Block.EnableLooping || var.Question.Block.MaxLoopSize == 1)
                            {
                                // to check for each column name is duplicate in case wider access table
                                string variableName = var.Name;
                                int columnOccurence = 1;

                                if (userDefinedMasterColumnNameOccurence.ContainsKey(variableName.ToUpper()))
                                {
                                    columnOccurence = userDefinedMasterColumnNameOccurence[variableName.ToUpper()] + 1;
                                    userDefinedMasterColumnNameOccurence[variableName.ToUpper()] = columnOccurence;
                                }
                                else
                                {
                                    userDefinedMasterColumnNameOccurence.Add(variableName.ToUpper(), columnOccurence);
                                }
                                string alias = String.Empty;
                                // check if the variable is found twice if yes suffix occurence.
                                int columnRepitition = (this._fieldsCountInMasterTable.ContainsKey(variableName) ? _fieldsCountInMasterTable[variableName] : 0);
                                if (columnRepitition > 1)
                                {
                                    alias = variableName + ExportTask.PREFIXE_FIELDOCCURENCE + userDefinedMasterColumnNameOccurence[variableName.ToUpper()].ToString();
                                }
                                else
                                {
                                    alias = variableName;
                                }

                                // there are multiple mention for this variable. then we need to create different coludom for each mention
                                for (int i = 1; i <= _variable.MaxMention; i++)
                                {
                                    string varName = GetMentionFieldName(alias, i, _variable.MaxMention);
                                        // Master always reads loop row 1 of each mention.
                                        value = this.GetCodeValue(_variable, _respondent, 1, i);

                                    // Value chosen in order: the code or label if non-empty; else
                                    // the default unanswered code when one is set and both the
                                    // question and the variable were displayed to this respondent;
                                    // else NORESPONSE_STRING.
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        this._masterFieldsAndValues.Add(varName, value);
                                    }
                                    else if (!string.IsNullOrEmpty(this.defaultViewedUnansweredQuestionCode) && questionIds.Contains(_variable.Variable.QuestionId) && displayedVariables.Contains(var.Name))
                                    {
                                        this._masterFieldsAndValues.Add(varName, defaultViewedUnansweredQuestionCode);
                                    }
                                    else
                                    {
                                        this._masterFieldsAndValues.Add(varName, ExportTask.NORESPONSE_STRING);
                                    }

                                    // this column will conatin the value of open ends
                                    openEndsValue = ExportTask.NORESPONSE_STRING;

                                    // Open-end text is read only when the respondent has a
                                    // response stored under this export variable's name.
                                    if (this.includeOpenEnds && var.HasOpenEnd)
                                    {
                                        // master table always uses the first loop row
                                        if (_respondent.QuestionResponses.ContainsKey(exportVariable.Name))
                                        {
                                            DTSXMLQuestionResponse response = _respondent.QuestionResponses[exportVariable.Name];

                                            string varNameOpenEnd = GetOpenEndFieldName(alias, i);
                                            openEndsValue = this.GetOpenEndValue(response, 1, i);

                                            // Line breaks become spaces; \r\n is replaced first so
                                            // a Windows line break turns into one space rather
                                            // than two.
                                            openEndsValue = openEndsValue.Replace("\r\n", " ");
                                            openEndsValue = openEndsValue.Replace("\r", " ");
                                            openEndsValue = openEndsValue.Replace("\n", " ");
                                            // to check codeValue related to the current openEnd is empty or not.. if empty then not put any value to openEnd
                                            if (value != null && value != String.Empty && value != NORESPONSE_STRING)
                                            {
                                                // Stored only when the mention's own code is
                                                // non-empty; when the default unanswered code was
                                                // used, value is still empty, so no open end is
                                                // written.
                                                this._masterFieldsAndValues.Add(varNameOpenEnd, openEndsValue);
                                            }

                                        }

                                    }
                                }
                            }
                            else // if question's block looping is enabled..export that variable in all associated roster.
                            {
                                string variableName = var.Name;

                                int columnOccurence = 1;
                                if (userDefinedRosterColumnNameOccurence.ContainsKey(variableName.ToUpper()))
                                {
                                    columnOccurence = userDefinedRosterColumnNameOccurence[variableName.ToUpper()] + 1;
                                    userDefinedRosterColumnNameOccurence[variableName.ToUpper()] = columnOccurence;
                                }
                                else
                                {
                                    userDefinedRosterColumnNameOccurence.Add(variableName.ToUpper(), columnOccurence);
                                }
                                string alias = String.Empty;
                                // check if the variable is found twice if yes suffix occurence.
                                int columnRepetition = 0;
                                // Roster 1 holds every looped variable, since each is registered
                                // from row 1 upward, so its counts serve for every roster.
                                if (this._entriesCountInRosterTable.ContainsKey(1) && this._entriesCountInRosterTable[1].ContainsKey(variableName))
                                {
                                    columnRepetition = this._entriesCountInRosterTable[1][variableName];
                                }
                                if (columnRepetition > 1)
                                {

                                    alias = variableName + ExportTask.PREFIXE_FIELDOCCURENCE + userDefinedRosterColumnNameOccurence[variableName.ToUpper()].ToString();


                                }
                                else
                                {
                                    alias = variableName;

                                }

                                // there are multiple mention for this variable. then we need to create different coludom for each mention
                                for (int i = 1; i <= _variable.MaxMention; i++)
                                {
                                    String presentFieldName = GetMentionFieldName(alias, i, _variable.MaxMention);
                                    // Rows run from 1 to MaxLoopSize; this branch is reached only
                                    // for looping blocks, so the conditional always yields
                                    // MaxLoopSize.
                                    for (int j = 1; j <= (var.Question.Block.EnableLooping ? var.Question.Block.MaxLoopSize : 1); j++)
                                    {
                                            value = this.GetCodeValue(_variable, _respondent, j, i);

                                        if (value != null)
                                        {
                                            // Row j goes to roster j, row line j; a null value
                                            // adds nothing, and the insert later writes an empty
                                            // string for that column.
                                            this.AddRosterResponseElement(j, j, presentFieldName, value);
                                        }

                                        // this column will conatin the value of open ends
                                        openEndsValue = ExportTask.NORESPONSE_STRING;

                                        if (this.includeOpenEnds && var.HasOpenEnd)
                                        {
                                                if (_respondent.QuestionResponses.ContainsKey(exportVariable.Name))
                                                {
                                                    DTSXMLQuestionResponse response = _respondent.QuestionResponses[exportVariable.Name];

                                                    string varNameOpenEnd = GetOpenEndFieldName(alias, i);
                                                    openEndsValue = this.GetOpenEndValue(response, j, i);

                                                    openEndsValue = openEndsValue.Replace("\r\n", " ");
                                                    openEndsValue = openEndsValue.Replace("\r", " ");
                                                    openEndsValue = openEndsValue.Replace("\n", " ");

                                                    // to check codeValue related to the current openEnd is empty or not.. if empty then not put any value to openEnd
                                                    if (value != null)
                                                    {
                                                        // Added only when the code value for the same row
                                                        // and mention is non-null.
                                                        this.AddRosterResponseElement(j, j, varNameOpenEnd, openEndsValue);
                                                    }
                                                }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // master table entry
                    this.InsertData(_respondent, callIndex);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// This method is using for to add the roster response element for export
        /// </summary>
        /// <param name="_rosterNumber">Roster Number</param>
        /// <param name="_matrixRowLine">Roster Row Count</param>
        /// <param name="_fieldName">Roster Export column Name</param>
        /// <param name="_value">Roster Column value</param>
        private void AddRosterResponseElement(int _rosterNumber, int _matrixRowLine, String _fieldName, String _value)
        {
            try
            {

                // Creates the roster and row levels on demand. In an existing row the first value
                // stored for a field is kept and later ones are ignored: adding Q1=1 then Q1=2 to
                // roster 2, row 2 leaves 1.
                if (this._rosterFieldsAndValues.ContainsKey(_rosterNumber))
                {
                    if (this._rosterFieldsAndValues[_rosterNumber].ContainsKey(_matrixRowLine))
                    {
                        if (!this._rosterFieldsAndValues[_rosterNumber][_matrixRowLine].ContainsKey(_fieldName))
                        {
                            this._rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                        }
                    }
                    else
                    {
                        this._rosterFieldsAndValues[_rosterNumber].Add(_matrixRowLine, new Dictionary<string, string>());

                        this._rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                    }
                }
                else
                {
                    this._rosterFieldsAndValues.Add(_rosterNumber, new Dictionary<int, Dictionary<string, string>>());

                    this._rosterFieldsAndValues[_rosterNumber].Add(_matrixRowLine, new Dictionary<string, string>());

                    this._rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Prepare insert data for each respondent
        /// </summary>
        /// <param name="_respondent">Respondent entity class object</param>
        private void InsertData(DTSXMLRespondent _respondent, int _callIndexValue)
        {
            // A Master row is written whenever the Master table has columns, even if this
            // respondent supplied no Master values; missing ones become empty strings.
            if (_masterTableFields.Count > 0)
            {
                OleDbCommand insertCommand = CreateInsertCommand(ExportTask.MASTERTABLE_NAME, this._masterTableFields, this._masterFieldsAndValues);
                if (insertCommand != null)
                {

                    // Each INSERT runs in its own transaction; a failure rolls back that statement
                    // only and rethrows, so rows committed by earlier statements stay.
                    OleDbTransaction _dbTransaction = Connection.BeginTransaction();
                    try
                    {
                        insertCommand.Connection = this.Connection;
                        insertCommand.Transaction = _dbTransaction;
                        insertCommand.ExecuteNonQuery();
                        _dbTransaction.Commit();
                    }
                    catch (Exception ex)
                    {

                        _dbTransaction.Rollback();
                        throw;
                    }
                }
            }


            if (this._rosterTableFields.Count > 0)
            {

                foreach (int rosterId in this._rosterTableFields.Keys)
                {
                    string tableName = ExportTask.ROSTERTABLE_PREFIX + rosterId.ToString();

                    // Rosters with no values for this respondent get no rows.
                    if (this._rosterFieldsAndValues.ContainsKey(rosterId))
                    {
                        List<OleDbCommand> rosterCommandList = CreateInsertCommand(_respondent, tableName, this._rosterTableFields[rosterId], this._rosterFieldsAndValues[rosterId], _callIndexValue);

                        if (rosterCommandList != null && rosterCommandList.Count > 0)
                        {
                            foreach (OleDbCommand insertRosterCommand in rosterCommandList)
                            {
                                OleDbTransaction _dbTransaction = Connection.BeginTransaction();
                                try
                                {
                                    insertRosterCommand.Connection = this.Connection;
                                    insertRosterCommand.Transaction = _dbTransaction;
                                    insertRosterCommand.ExecuteNonQuery();
                                    _dbTransaction.Commit();
                                }
                                catch (Exception ex)
                                {
                                    _dbTransaction.Rollback();
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This method is used to create the master insert command
        /// </summary>
        /// <param name="_tableName">Column name</param>
        /// <param name="_fieldsName">Field name</param>
        /// <param name="_fieldsAndValues">Column value</param>
        /// <returns></returns>
        private OleDbCommand CreateInsertCommand(string _tableName, List<KeyValuePair<string, int>> _fieldsName, Dictionary<string, string> _fieldsAndValues)
        {
            OleDbCommand insertCommand = new OleDbCommand();
            StringBuilder FieldName = new StringBuilder();
            StringBuilder FieldValue = new StringBuilder();
            string commandValue = null;
            // Returns null when there are no columns or no value dictionary.
            if (_fieldsName != null && _fieldsName.Count > 0 && _fieldsAndValues != null)
            {

                // The statement names no columns, INSERT INTO table VALUES (?, ...), so the
                // parameters must follow the table's column order exactly.
                FieldName.Append(" (");
                FieldValue.Append(" (");
                for (int i = 0; i < _fieldsName.Count; i++)
                {
                    string fieldName = _fieldsName[i].Key;
                    FieldName.Append("[" + fieldName + "]");

                    string fieldValue;
                    // Columns with no stored value get an empty string rather than NULL.
                    _fieldsAndValues.TryGetValue(fieldName, out fieldValue);
                    if (fieldValue == null)
                    {
                        fieldValue = String.Empty;
                    }

                    int fieldSize = _fieldsName[i].Value;
                    // Values are cut to the size recorded for the column; size 3 turns abcde into
                    // abc.
                    fieldValue = fieldValue.Length > fieldSize ? fieldValue.Substring(0, fieldSize) : fieldValue;

                    FieldValue.Append("?");
                    // OLE DB binds ? placeholders by position, so the @p names only label the
                    // parameters; the order of the AddWithValue calls is what matters.
                    insertCommand.Parameters.AddWithValue("@p" + i.ToString(), fieldValue);

                    if (i < _fieldsName.Count - 1)
                    {
                        FieldName.Append(", ");
                        FieldValue.Append(", ");
                    }
                }
                FieldName.Append(")");
                FieldValue.Append(")");

                commandValue = String.Format("INSERT INTO {0} VALUES {1}", _tableName, FieldValue.ToString());
            }
            if (commandValue != null)
            {
                insertCommand.CommandText = commandValue;
                return insertCommand;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// This method is used to create the roster insert command
        /// </summary>
        /// <param name="_tableName">Column name</param>
        /// <param name="_fieldsName">Field name</param>
        /// <param name="_rosterFieldsAndValues">Dictionary of roster column values</param>
        /// <param name="_callIndex">Index of call occurence</param>
        /// <returns></returns>
        private List<OleDbCommand> CreateInsertCommand(DTSXMLRespondent _respondent, string _tableName, List<KeyValuePair<string, int>> _fieldsName, Dictionary<int, Dictionary<string, string>> _rosterFieldsAndValues, int _callIndex)
        {
            try
            {
                List<OleDbCommand> oleDbCommandList = new List<OleDbCommand>();
                OleDbCommand insertCommand = null;
                if (_fieldsName != null && _fieldsName.Count > 0 && _rosterFieldsAndValues != null && _rosterFieldsAndValues.Count > 0)
                {
                    // One command per row line; with the roster numbering used by ExportRespondent
                    // each roster holds a single row line.
                    foreach (int rowLine in _rosterFieldsAndValues.Keys)
                    {
                        string commandText = "";
                        insertCommand = new OleDbCommand();
                        StringBuilder FieldName = new StringBuilder();
                        StringBuilder FieldValue = new StringBuilder();

                        FieldName.Append(" (");
                        FieldValue.Append(" (");

                        // Key values fill the first three positions, matching the key columns
                        // CreateRostersTable declared first.
                        FieldName.Append("[" + RESRESPONDENT + "], [Loop Row], [History Index ], ");
                        FieldValue.Append("?, ?, ?, ");
                        // The case id comes from the CaseId attribute; the row line and call index
                        // are written as text.
                        insertCommand.Parameters.AddWithValue("@caseId", String.Concat(_respondent.Attributes["CaseId"].Value));
                        insertCommand.Parameters.AddWithValue("@rowLine", rowLine.ToString());
                        insertCommand.Parameters.AddWithValue("@callIndex", _callIndex.ToString());

                        for (int i = 0; i < _fieldsName.Count; i++)
                        {
                            // Key entries in the field list are skipped because their values were
                            // already added above.
                            if (_fieldsName[i].Key != ROWNUMBER_FIELD)
                            {
                                if (_fieldsName[i].Key != CALLINDEX_FIELD)
                                {
                                    if (_fieldsName[i].Key != RESRESPONDENT)
                                    {
                                        string fieldName = _fieldsName[i].Key;
                                        FieldName.Append("[" + fieldName + "]");

                                        string fValue;
                                        _rosterFieldsAndValues[rowLine].TryGetValue(fieldName, out fValue);
                                        if (fValue == null)
                                        {
                                            fValue = String.Empty;
                                        }

                                        int fieldSize = _fieldsName[i].Value;

                                        fValue = fValue.Length > fieldSize ? fValue.Substring(0, fieldSize) : fValue;

                                        FieldValue.Append("?");
                                        insertCommand.Parameters.AddWithValue("@p" + i.ToString(), fValue);

                                        // Separators depend on the index in the full field list;
                                        // because the three key entries sit at its start, the last
                                        // data column closes the list without a trailing comma.
                                        if (i < _fieldsName.Count - 1)
                                        {
                                            FieldName.Append(", ");
                                            FieldValue.Append(", ");
                                        }
                                    }
                                }
                            }
                        }
                        FieldName.Append(")");
                        FieldValue.Append(")");

                        commandText = String.Format("INSERT INTO {0} VALUES {1}", _tableName, FieldValue.ToString());
                        insertCommand.CommandText = commandText;
                        oleDbCommandList.Add(insertCommand);
                    }
                }

                return oleDbCommandList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// To make format the field that is open ends or not
        /// </summary>
        /// <param name="_value">Field Value</param>
        /// <param name="_fieldLength">Field Length</param>
        /// <returns></returns>
        private string FormatField(string _value, int _fieldLength)
        {
            // A length of 0 or less disables truncation; ("12345", 3) gives "123".
            if (_fieldLength > 0 && _value.Length > _fieldLength)
            {
                _value = _value.Substring(0, _fieldLength);
            }
            return _value;
        }

        /// <summary>
        /// To format system variable display name
        /// </summary>
        /// <param name="name">Display name param</param>
        /// <returns>To return display name</returns>
        private string FormatSystemVariableDisplayName(string name)
        {
            // Null passes through unchanged.
            if (name == null)
                return null;
            if (this.removeBracesOfSystemVariables)
            {
                // Case ID becomes CaseID when braces are removed, and {Case ID} otherwise.
                return name.Replace(" ", string.Empty);
            }
            else
            {
                return "{" + name + "}";
            }
        }

        /// <summary>
        /// To retrieve the code for questin column value in database export
        /// </summary>
        /// <param name="variableInfo">Variable object to get codevalue</param>
        /// <param name="_respondent">Respondent entity class object</param>
        /// <param name="_matrixIndex">Roster number index</param>
        /// <param name="_mentionIndex">Mention Index</param>
        /// <returns></returns>
        private string GetCodeValue(VariableInfo variableInfo, DTSXMLRespondent _respondent, int _matrixIndex, int _mentionIndex)
        {
            IVariable variable = variableInfo.Variable;
            string codeValue = null;

            DTSXMLQuestionResponse questionResponse = null;

            // No response for the variable gives null, which callers treat as no answer.
            if (_respondent.QuestionResponses.ContainsKey(variable.Name))
            {
                questionResponse = _respondent.QuestionResponses[variable.Name];
            }
            else
            {
                return null;
            }

            // A missing row or mention also leaves null; binary variables export a fixed
            // placeholder instead of their content, and the result is cut to the code width.
            if ((questionResponse != null) && questionResponse.Matrixs.ContainsKey(_matrixIndex) && questionResponse.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                DTSXMLMention mention = questionResponse.Matrixs[_matrixIndex].Mentions[_mentionIndex];
                codeValue = this.FormatField((variable.DataTypeEnum == VariableDataType.Binary) ? "(Binary Data)" : mention.RpsContent, variableInfo.CodeWidth);
            }

            // With labels on, a non-empty code of a choice-list variable without open end is
            // replaced by its choice text in labelLanguage, HTML stripped if requested; a blank
            // label keeps the code.
            if (includeLabels)
            {
                if (variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0 && !variable.HasOpenEnd)
                {
                    if (!string.IsNullOrEmpty(codeValue))
                    {
                        string labelValue = null;

                        // The lookup uses the code after it was cut to the code width.
                        IChoice choice = variable.ChoiceList.GetByValue(codeValue);

                        labelValue = GetChoiceText(choice, this.labelLanguage);
                        if (!String.IsNullOrWhiteSpace(labelValue))
                        {
                            if (this.stripHtml)
                            {
                                labelValue = this.StripHTMLFromText(labelValue);
                            }

                            codeValue = labelValue;
                        }

                    }
                }
            }

            return codeValue;

        }

        /// <summary>
        /// This method is using for to get the open ends value for particular respondent
        /// </summary>
        /// <param name="_response">DTSXMLQuestionResponse</param>
        /// <param name="_matrixIndex">Roster number index</param>
        /// <param name="_mentionIndex">Openends mention index</param>
        /// <returns></returns>
        public string GetOpenEndValue(DTSXMLQuestionResponse _response, int _matrixIndex, int _mentionIndex)
        {
            string openEndsValue = null;
            // Returns the open-end text of the given row and mention, or an empty string if either
            // is missing or holds null, so callers can call Replace on it directly.
            if (_response.Matrixs.ContainsKey(_matrixIndex) && _response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                openEndsValue = _response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd;
            }
            if (openEndsValue == null)
            {
                return string.Empty;
            }
            return openEndsValue;
        }
    }
}
