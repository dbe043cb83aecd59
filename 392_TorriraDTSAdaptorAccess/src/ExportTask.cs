/*
 * Exports respondent data from a DTS XML file into a new Microsoft Access (Jet) database. Execute
 * sorts the export variables into master variables (system information and questions with matrix
 * number 0) and roster questions grouped by matrix number. CreateDatabaseStructure then recreates
 * the .mdb file and runs one CREATE TABLE per table, recording each table's column names and
 * widths in _masterTableFields and _rosterTableFields. The XML reader raises OnReadRespondent for
 * each respondent; ExportRespondent fills _masterFieldsAndValues and _rosterFieldsAndValues using
 * the same column-naming rules, and InsertData turns them into parameterised INSERT statements.
 * Because those INSERTs list values by position and name no columns, the stored field lists must
 * keep the exact column order, and the names built at read time must match the names built at
 * creation.
 */
using System;
using System.IO;
using System.Text;
using System.Data.OleDb;

namespace Torrira.DTS.Adaptor.Access
{
    using System.Collections.Generic;
    using Torrira.Business.Questionnaire;
    using Torrira.Data;
    using Torrira.DTS.Adaptor.DtsRespondentXmlReader;

    public partial class ExportTask : DTSBaseTask, IDTSExportTask, IDTSTask
    {
        #region fields

        /// <summary>
        /// Jet 4.0 OLE DB connection string with an empty user and password; {0} is replaced by the
        /// output file path. The same string is used to create the file through ADOX, for the
        /// short-lived connection behind each CREATE TABLE, and for the main insert connection.
        /// </summary>
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0; User Id=; Password=; Data Source={0};";

        /// <summary>
        /// Variables that become Master table columns, in configuration order: every
        /// system-information variable plus every question whose MatrixNo is 0. A variable that
        /// appears twice in the configuration appears twice here.
        /// </summary>
        private List<DTSExportVariable> _masterVariables = new List<DTSExportVariable>();
        /// <summary>
        /// Roster questions keyed by their MatrixNo, one list per roster table. The lists hold
        /// DBQuestion instances typed as object, and CreateRostersTable only handles entries that
        /// are DBQuestion.
        /// </summary>
        private Dictionary<int, List<object>> _rosterQuestions = new Dictionary<int, List<object>>();
        /// <summary>
        /// Export options read from the configuration at the start of Execute. They are read again
        /// for every table and every respondent, so they must not change while an export is
        /// running.
        /// </summary>
        private bool includeOpenEnds;
        private bool extractCallHistoric;
        private bool includeLabels;
        private string labelLanguage;
        private bool stripHtml;
        private bool isExportAllFields;

        /// <summary>
        /// Questionnaire of the configured project. It is loaded in Execute and used to resolve
        /// each variable name to its question (matrix number, alias, answer count, code width,
        /// open-end flag). Execute sets it back to null at the end.
        /// </summary>
        private DBQuestionnaire dBQuestionnaire = null;

        /// <summary>
        /// Master table columns as (name, width) pairs, kept in the exact order the columns were
        /// declared. CreateInsertCommand emits one value per entry in this order, so any column
        /// added to the table must be added here at the same position.
        /// </summary>
        private List<KeyValuePair<string, int>> _masterTableFields = new List<KeyValuePair<string, int>>();
        /// <summary>
        /// Per-roster counterpart of _masterTableFields, keyed by matrix number. The first three
        /// entries of each list are always resRespondent, matrixRow and callIndex, in that order,
        /// followed by the data columns.
        /// </summary>
        private Dictionary<int, List<KeyValuePair<string, int>>> _rosterTableFields = new Dictionary<int, List<KeyValuePair<string, int>>>();

        //Used to count the number of occurences of each variable in the master table.
        //This is used to make fields names unique when a same variable is present more than once.
        private Dictionary<string, int> _fieldsCountInMasterTable = new Dictionary<string, int>();

        //This dictionnary will hold the number of entries of each variable in each roster tables
        //Used to make fields names unique when a same variable is present more than once.
        private Dictionary<int, Dictionary<string, int>> _entriesCountInRosterTable = new Dictionary<int, Dictionary<string, int>>();

        /// <summary>
        /// Main connection used for every insert. Execute creates it before the structure exists,
        /// opens it only after all tables are created, and closes it once the whole file has been
        /// read.
        /// </summary>
        private System.Data.OleDb.OleDbConnection _ourConnection;
        /// <summary>
        /// Inserted between a variable name and its occurrence number when a variable is configured
        /// more than once in the same table; for example, two entries for Q1 give Q1_OcC_1 and
        /// Q1_OcC_2.
        /// </summary>
        private const string PREFIXE_FIELDOCCURENCE = "_OcC_";
        /// <summary>
        /// Used both as the most columns a table gets (table creation stops adding columns when the
        /// count reaches it) and as the text width of code columns when labels are exported instead
        /// of codes.
        /// </summary>
        private const int MAX_FIELD_SIZE = 255;
        /// <summary>
        /// Declared size of open-end columns. These are created as MEMO, and values inserted into
        /// them are cut to this many characters.
        /// </summary>
        private const int MAX_OPENEND_FIELD_SIZE = 32767;
        private string dbFilePath;

        /// <summary>
        /// Values for the Master row of the current call, keyed by column name. It is rebuilt for
        /// every call, so each call inserts its own Master row.
        /// </summary>
        private Dictionary<string, string> _masterFieldsAndValues;
        /// <summary>
        /// Roster values for the current respondent, nested as roster number, then matrix row, then
        /// column name, then value. Each nested row becomes one INSERT in the matching Roster
        /// table.
        /// </summary>
        private Dictionary<int, Dictionary<long, Dictionary<string, string>>> _rosterFieldsAndValues;

        /// <summary>
        /// Names of the configuration parameters read in Execute.
        /// </summary>
        private const string OUTPUTDB_PARAM = "OutputDBFile";
        private const string INCLUDEOPENEND_PARAM = "IncludeOpenEnds";
        private const string INCLUDECALLHISTORIC_PARAM = "IncludeCallHistory";
        private const string INCLUDELABEL_PARAM = "IncludeLabelAccess";
        private const string LABELLANGUAGE_PARAM = "LabelLanguage";

        /// <summary>
        /// Fixed table name for non-roster data; roster tables are named with the prefix plus the
        /// matrix number, for example Roster_3.
        /// </summary>
        private const string MASTERTABLE_NAME = "Master";
        private const string ROSTERTABLE_PREFIX = "Roster_";

        /// <summary>
        /// Fixed leading columns of every roster table; they link a roster row to the respondent,
        /// the matrix row number and the call number.
        /// </summary>
        private const string ROWNUMBER_FIELD = "matrixRow";
        private const string CALLINDEX_FIELD = "callIndex";
        /// <summary>
        /// Marker for a missing answer. In the Master insert a value equal to it is written as SQL
        /// NULL rather than as text.
        /// </summary>
        private const string NORESPONSE_STRING = "#";
        /// <summary>
        /// Result strings returned by CreateMasterTable and CreateRostersTable;
        /// CreateDatabaseStructure compares against SUCCESS_OPERATION to decide whether to throw.
        /// </summary>
        private const string SUCCESS_OPERATION = "Operation succeeded.";
        private const string FAILED_OPERATION = "Operation failed.";

        /// <summary>
        /// Separators in generated column names: the mention suffix gives Q5_M_2 for the second
        /// answer of Q5, and the open-end part gives Q5_O_2 for its open text.
        /// </summary>
        private const string SUFFIXE_MENTION = "_M_";
        private const string PREFIXE_OPENENDS = "_O_";
        /// <summary>
        /// Name of the respondent-id attribute; it is also the first column of every roster table
        /// and is filled from the respondent's attributes.
        /// </summary>
        private const string RESRESPONDENT = "resRespondent";
        private const string EXTRACTALLFIELDS_PARAM = "ExtractAllFields";

        #endregion

        /// <summary>
        /// Parameterless constructor; all state is set up by Execute, which is the entry point for
        /// a run.
        /// </summary>
        public ExportTask() { }

        #region properties

        /// <summary>
        /// Format key this task reports through the base class.
        /// </summary>
        public override string SupportedFormat => "Access";

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // Direct cast, so it throws InvalidCastException if the configuration held by the base
            // class is not an export configuration.
            get { return (DTSBaseExportTaskConfiguration)config; }
        }

        /// <summary>
        /// Thin wrapper over _ourConnection; Execute sets it to null when the run ends.
        /// </summary>
        private System.Data.OleDb.OleDbConnection Connection
        {
            get { return _ourConnection; }
            set { _ourConnection = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Runs a full export. It reads the options, splits the variables into master and roster
        /// groups, builds the database, then lets the XML reader push each respondent through
        /// OnReadRespondent. Any exception raised here is caught and reported through the observer
        /// as a DTSTaskException rather than thrown to the caller.
        /// </summary>
        public void Execute(string _sourceFileName, System.IO.Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {

            // Must run first: the option reads below go through the config field, which this call
            // receives from _config.
            Initialize(_config, _observer);

            // Each option defaults to false or to an empty language when the parameter is absent.
            includeOpenEnds = config.GetBoolParameter(INCLUDEOPENEND_PARAM, false);
            extractCallHistoric = config.GetBoolParameter(INCLUDECALLHISTORIC_PARAM, false);
            includeLabels = config.GetBoolParameter(INCLUDELABEL_PARAM, false);
            labelLanguage = config.GetStringParameter(LABELLANGUAGE_PARAM, "");
            stripHtml = config.GetBoolParameter("StripHtml", false);
            isExportAllFields = _config.GetBoolParameter(EXTRACTALLFIELDS_PARAM, false);

            // Path of the .mdb file to produce; CreateDatabaseStructure deletes any existing file
            // at this path.
            dbFilePath = config.GetParameter(OUTPUTDB_PARAM);
            // The connection is only constructed here; it cannot be opened until
            // CreateDatabaseStructure has created the file.
            Connection = new System.Data.OleDb.OleDbConnection(string.Format(CONNECTION_STRING, dbFilePath));

            try
            {

                // Needed before sorting, because each non-system variable is classified by looking
                // up its question.
                dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);

                // Get the list of variable to extract
                DTSExportVariables variables;

                // With ExtractAllFields set, the configured variable list is ignored.
                // ExportRespondent makes the same choice again for each respondent, so both places
                // must stay in step.
                if (isExportAllFields)
                {                    
                    variables = GetAllVariables();
                }
                else                
                    variables = ExportTaskConfiguration.ExportVariables;
                  
                

                // With an empty list nothing is created or read; the connection is closed without
                // having been opened and observer.Success is not assigned on this path.
                if (variables.Count > 0)
                {

                    for (int cpt = 0; cpt < variables.Count; cpt++)
                    {

                        // Checked once per variable so that an abort during sorting returns at
                        // once, before the database file is touched and without the cleanup and
                        // completion steps at the end of the method.
                        if ((_observer != null) && (_observer.Aborted))
                        {
                            return;
                        }

                        DTSExportVariable v = variables[cpt];


                        // System-information variables have no question behind them and always go
                        // to the Master table.
                        if (v is DTSExportSystemInformationVariable)
                        {
                            _masterVariables.Add(v);

                        }
                        else
                        {

                            // A variable whose name matches no question is dropped here, so it
                            // gets no column and is not exported.
                            DBQuestion q = dBQuestionnaire.GetQuestionByAlias(v.Name);

                            if (q != null)
                            {

                                // Matrix number 0 means a non-roster question, so it becomes one
                                // or more Master columns.
                                if (q.MatrixNo == 0)
                                {
                                    _masterVariables.Add(v);
                                }
                                else
                                {

                                    // Creates the roster group on first use. The group keeps
                                    // question objects rather than export variables, so later
                                    // stages read alias, width and answer count straight from the
                                    // question.
                                    if (!_rosterQuestions.ContainsKey(q.MatrixNo))
                                    {
                                        _rosterQuestions.Add(q.MatrixNo, new List<object>());
                                    }

                                    _rosterQuestions[q.MatrixNo].Add(q);

                                }

                            }

                        }

                    }

                    // Returns false only when neither master variables nor roster questions were
                    // found. In that case the database file has already been recreated with no
                    // tables.
                    if (!CreateDatabaseStructure())
                    {
                        throw new Exception("Unable to create access database structure ");
                    }


                    // Opened only after all CREATE TABLE statements have run on their own
                    // connections, and it stays open for every insert made while reading.
                    Connection.Open();

                    // Each respondent is exported synchronously from the OnRespondentRead event,
                    // so a database error in one respondent surfaces through the reader rather
                    // than through this method.
                    Torrira.DTS.Adaptor.DtsRespondentXmlReader.DTSXMLReader xmlReader = new Torrira.DTS.Adaptor.DtsRespondentXmlReader.DTSXMLReader(_sourceFileName);
                    xmlReader.OnRespondentRead += new RespondentReadDelegate(OnReadRespondent);
                    xmlReader.Read(observer);
                    // Success depends only on the reader reaching Finished; any other status is
                    // reported using the reader's last exception.
                    if (xmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Finished)
                    {
                        observer.Success = true;
                    }
                    else
                    {
                        observer.Success = false;
                        observer.Error = new DTSTaskException(xmlReader.LastException.Message, xmlReader.LastException);
                    }

                }

                // Also reached on the empty-variable path, where the connection was never opened.
                Connection.Close();

            }
            catch (Exception ex)
            {
                // Close runs before the error is recorded so that no connection stays open on the
                // output file.
                Connection.Close();
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }

            // Dropping the connection, releasing the OLE DB object pool and forcing a collection
            // let pooled and COM-held connections go, so the finished .mdb file is not kept open
            // after the run.
            Connection = null;
            System.Data.OleDb.OleDbConnection.ReleaseObjectPool();
            dBQuestionnaire = null;
            GC.Collect();

            // Completion time and 100 percent are set on every path that gets this far, including
            // failures.
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        /// <summary>
        /// Recreates the output file and all tables. It returns false when there is nothing to
        /// export and throws when either table builder reports failure. It must run before
        /// Connection.Open because the file does not exist until the catalog creates it.
        /// </summary>
        private bool CreateDatabaseStructure()
        {

            bool returnValue = true;
            string masterTableResult = null;
            string rosterTableResult = null;

            // Any previous file at the output path is deleted, so each run starts from an empty
            // database.
            if (System.IO.File.Exists(dbFilePath))
            {
                System.IO.File.Delete(dbFilePath);
            }

            //Create the database and tables.
            ADOX.Catalog dbCatalog = new ADOX.Catalog();
            // ADOX creates the empty Jet file; the tables are not appended through this catalog
            // but created with SQL in CreateTableAccess.
            dbCatalog.Create(string.Format(CONNECTION_STRING, dbFilePath));

            // Both field lists are reset here, because the builders below append to them and the
            // insert code trusts them to match the new tables exactly.
            _masterTableFields = new List<KeyValuePair<string, int>>();
            _rosterTableFields = new Dictionary<int, List<KeyValuePair<string, int>>>();

            // Master first, then rosters; each builder traps its own exceptions and returns a
            // result string instead of throwing.
            masterTableResult = CreateMasterTable(dbCatalog);
            rosterTableResult = CreateRostersTable(dbCatalog);

            if (masterTableResult == SUCCESS_OPERATION && rosterTableResult == SUCCESS_OPERATION)
            {
                // Polls every 100 ms until the catalog reports at least one table, waiting for the
                // tables created on other connections to become visible before going on.
                while (dbCatalog.Tables.Count == 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            else
            {
                // Either result may be "Operation failed."; the message carries both so the
                // failing side can be seen.
                throw new Exception("Unable to create database structure Master Result=" +
                    masterTableResult.ToString() + " Roster Result=" +
                    rosterTableResult.ToString());
            }

            // Checked only after the file and the tables have been built.
            if (_masterVariables.Count == 0 && _rosterQuestions.Count == 0)
            {
                returnValue = false;
            }

            // The catalog's ADODB connection and the catalog object are closed and released
            // explicitly so that the COM objects let go of the new file before the main OLE DB
            // connection opens it.
            ADODB.Connection tmp = (ADODB.Connection)dbCatalog.ActiveConnection;
            tmp.Close();

            System.Runtime.InteropServices.Marshal.ReleaseComObject(tmp);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(dbCatalog);
            dbCatalog = null;
            return returnValue;
        }


        /// <summary>
        /// Builds the name of one answer column of a multi-answer question, for example Q5 and 2
        /// give Q5_M_2. It is used by CreateRostersTable and must produce the same text as
        /// GetMentionMultiResponsesFieldName, which the export side uses.
        /// </summary>
        private string GetMentionFieldName(string _varName, int _mentionIndex)
        {
            return (_varName + SUFFIXE_MENTION + _mentionIndex.ToString());
        }

        /// <summary>
        /// Same format as GetMentionFieldName. CreateMasterTable and ExportRespondent use this one,
        /// and the two must stay identical or roster values will not match their columns.
        /// </summary>
        private string GetMentionMultiResponsesFieldName(string _varName, int _mentionIndex)
        {
            return (_varName + SUFFIXE_MENTION + _mentionIndex.ToString());
        }

        /// <summary>
        /// Name of the open-text column paired with an answer column; for example, prefix Q5_OcC_2
        /// and mention 1 give Q5_OcC_2_O_1.
        /// </summary>
        private string GetOpenEndFieldName(string _varName, int _mentionIndex)
        {
            return (_varName + PREFIXE_OPENENDS + _mentionIndex.ToString());
        }

        /// <summary>
        /// Counts how many times each name occurs in the given list: system variables by their
        /// Name, questions by the alias of the question found for the variable's Name. For [Q1, Q2,
        /// Q1] the result is {Q1: 2, Q2: 1}. A count above 1 is what turns on the _OcC_ numbering.
        /// </summary>
        private Dictionary<string, int> GetMasterTableEntriesCount(List<DTSExportVariable> _variables)
        {
            Dictionary<string, int> _outPut = new Dictionary<string, int>();
            //First we, re calculate the expansion of each variable in the master table.
            if (_variables.Count > 0)
            {

                // Every variable passed in has already been resolved against the questionnaire in
                // Execute, so the question lookup below is expected to succeed.
                foreach (DTSExportVariable v in _variables)
                {

                    string name = string.Empty;

                    if (v is DTSExportSystemInformationVariable)
                    {

                        name = v.Name;

                        if (_outPut.ContainsKey(name))
                        {
                            _outPut[name] += 1;
                        }
                        else
                        {
                            _outPut.Add(name, 1);
                        }
                    }
                    else
                    {
                        var question = dBQuestionnaire.GetQuestionByAlias(v.Name);
                        string varName = question.Alias;

                        if (_outPut.ContainsKey(varName))
                        {
                            _outPut[varName] += 1;
                        }
                        else
                        {
                            _outPut.Add(varName, 1);
                        }
                    }
                }
            }

            return _outPut;
        }

        /// <summary>
        /// Declares the Master columns on an ADOX table object, records each column in
        /// _masterTableFields in the same order, and then has CreateTableAccess run the actual
        /// CREATE TABLE. With no master variables no table is created and success is still
        /// returned.
        /// </summary>
        private string CreateMasterTable(ADOX.Catalog _dbCatalog)
        {
            try
            {
                if (_masterVariables.Count > 0)
                {

                    // index counts the columns declared so far; once it reaches MAX_FIELD_SIZE no
                    // more columns are added, for system variables and questions alike.
                    int index = 0;
                    int width = 1;

                    ADOX.Table newTable = new ADOX.TableClass();
                    newTable.Name = MASTERTABLE_NAME;

                    List<string> fieldNames = new List<string>();

                    // Running occurrence number per name, advanced each time the name is met in
                    // list order. ExportRespondent repeats the same walk with its own counter to
                    // rebuild identical names.
                    Dictionary<string, int> fieldOccurenceCounter = new Dictionary<string, int>();

                    //First we, re calculate the expansion of each variable in the master table.
                    _fieldsCountInMasterTable = GetMasterTableEntriesCount(_masterVariables);

                    foreach (DTSExportVariable v in _masterVariables)
                    {

                        string fieldName = string.Empty;
                        if (v is DTSExportSystemInformationVariable)
                        {
                            // Once the cap is reached, a system variable is skipped completely,
                            // including its occurrence count.
                            if (index != MAX_FIELD_SIZE)
                            {
                                fieldName = v.Name;


                                int counter = 1;
                                // Example: SysDate configured twice gives nbOccurences 2, so the
                                // columns are SysDate_OcC_1 and SysDate_OcC_2; configured once it
                                // stays SysDate.
                                int nbOccurences = _fieldsCountInMasterTable.ContainsKey(fieldName) ? _fieldsCountInMasterTable[fieldName] : 0;

                                if (fieldOccurenceCounter.ContainsKey(fieldName))
                                {
                                    counter = fieldOccurenceCounter[fieldName] + 1;
                                    fieldOccurenceCounter[fieldName] = counter;
                                }
                                else
                                {
                                    fieldOccurenceCounter.Add(fieldName, counter);
                                }

                                string tmpFieldName = string.Empty;
                                if (nbOccurences > 1)
                                {
                                    tmpFieldName = fieldName + PREFIXE_FIELDOCCURENCE + fieldOccurenceCounter[fieldName];
                                }
                                else
                                {
                                    tmpFieldName = fieldName;
                                }


                                _masterTableFields.Add(new KeyValuePair<string, int>(tmpFieldName, v.FieldLength));
                                // System-information columns take their width from the variable's
                                // FieldLength, the same width ExportRespondent cuts the values to.
                                newTable.Columns.Append(tmpFieldName, ADOX.DataTypeEnum.adVarWChar, v.FieldLength);

                                fieldNames.Add(tmpFieldName);
                                index++;
                            }
                        }
                        else
                        {
                            
                            DBQuestion q = dBQuestionnaire.GetQuestionByAlias(v.Name);

                            // The occurrence counter advances before the cap check, so numbering
                            // stays in step with ExportRespondent even after columns have stopped
                            // being added.
                            int counter = 1;
                            string varName = q.Alias;

                            if (fieldOccurenceCounter.ContainsKey(varName))
                            {
                                counter = fieldOccurenceCounter[varName] + 1;
                                fieldOccurenceCounter[varName] = counter;
                            }
                            else
                            {
                                fieldOccurenceCounter.Add(varName, counter);
                            }

                            string prefixName = string.Empty;
                            int tempNbOccurence = _fieldsCountInMasterTable.ContainsKey(varName) ? _fieldsCountInMasterTable[varName] : 0;
                            if (tempNbOccurence > 1)
                            {
                                prefixName = varName + PREFIXE_FIELDOCCURENCE + fieldOccurenceCounter[varName];
                            }
                            else
                            {
                                prefixName = varName;
                            }


                            if (q != null)
                            {
                                // One column per possible answer. A question with MaxAnswers 3 and
                                // prefix Q7 gives Q7_M_1, Q7_M_2 and Q7_M_3; with MaxAnswers 1 the
                                // column is just Q7.
                                for (int i = 1; i <= q.MaxAnswers; i++)
                                {

                                    if (index != MAX_FIELD_SIZE)
                                    {

                                        if (q.MaxAnswers > 1)
                                        {
                                            fieldName = GetMentionMultiResponsesFieldName(prefixName, i);
                                        }
                                        else
                                        {
                                            fieldName = prefixName;
                                        }

                                        // Format the text according to the amount of columns in the database
                                        // Multi-lingual
                                        if(this.includeLabels)
                                            width = MAX_FIELD_SIZE;
                                        else
                                            width = q.CodeWidth;

                                        // Label text can be longer than a code, so with labels on
                                        // every code column is 255 wide; otherwise it is exactly
                                        // the question's code width.
                                        _masterTableFields.Add(new KeyValuePair<string, int>(fieldName, width));
                                        newTable.Columns.Append(fieldName, ADOX.DataTypeEnum.adVarWChar, width);

                                        index++;

                                        // The open-end column sits right after its answer column
                                        // and counts toward the cap, so it is dropped when the
                                        // answer column used the last free slot.
                                        if (includeOpenEnds && q.HasOpenEnds && index != MAX_FIELD_SIZE)
                                        {
                                            string openEndFieldName = GetOpenEndFieldName(prefixName, i);
                                            _masterTableFields.Add(new KeyValuePair<string, int>(openEndFieldName, MAX_OPENEND_FIELD_SIZE));
                                            newTable.Columns.Append(openEndFieldName, ADOX.DataTypeEnum.adLongVarWChar, MAX_OPENEND_FIELD_SIZE);

                                            index++;
                                        }

                                    }

                                }
                            }

                        }

                    }

                    // The ADOX table object is only used as a list of column definitions; it is
                    // never appended to the catalog.
                    CreateTableAccess(newTable);

                }

                return SUCCESS_OPERATION;

            }
            catch (Exception)
            {
                // Any failure, including a failed CREATE TABLE, is reduced to this string, and
                // CreateDatabaseStructure turns it into an exception.
                return FAILED_OPERATION;

            }

        }

        /// <summary>
        /// Converts the ADOX column list into Jet DDL: long text columns become MEMO, all others
        /// TEXT(n) using the defined size. A Master table with Q1 of width 3 and its open end gives
        /// CREATE TABLE Master ( [Q1] TEXT(3), [Q1_O_1] MEMO  ). Column names are bracketed so that
        /// generated names are accepted as identifiers.
        /// </summary>
        private void CreateTableAccess(ADOX.Table _newTable)
        {


            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("CREATE TABLE {0} (", _newTable.Name);

            int index = 0;

            foreach (ADOX.Column col in _newTable.Columns)
            {
                // The first column is written without a leading comma; later columns are written
                // with one.
                if (index > 0)
                {
                    if (col.Type == ADOX.DataTypeEnum.adLongVarWChar)
                    {
                        sb.AppendFormat(", [{0}] MEMO ", col.Name);
                    }
                    else
                    {
                        sb.AppendFormat(", [{0}] TEXT({1})", col.Name, col.DefinedSize.ToString());
                    }
                }
                else
                {
                    if (col.Type == ADOX.DataTypeEnum.adLongVarWChar)
                    {
                        sb.AppendFormat(" [{0}] MEMO ", col.Name);
                    }
                    else
                    {
                        sb.AppendFormat(" [{0}] TEXT({1})", col.Name, col.DefinedSize.ToString());
                    }
                }
                index++;
            }

            sb.Append(" ) ");

            // Having to open and close the connection because of differences in the COM/Interop library
            System.Data.OleDb.OleDbConnection testConn = new System.Data.OleDb.OleDbConnection();
            // Each table gets its own connection, opened and closed around the single statement,
            // so the file is free again before the next table or the main connection.
            testConn.ConnectionString = string.Format(CONNECTION_STRING, dbFilePath);

            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sb.ToString(), testConn);
            testConn.Open();
            cmd.ExecuteNonQuery();
            testConn.Close();
        }

        /// <summary>
        /// Builds one table per roster group, named Roster_ plus the matrix number. The three fixed
        /// columns come first, then answer and open-end columns in question order with the same
        /// naming rules as the Master table; only the data columns count toward the cap. Any
        /// exception, including a duplicate generated column name, makes it return the failure
        /// string.
        /// </summary>
        private string CreateRostersTable(ADOX.Catalog _dbCatalog)
        {

            try
            {

                int width = 1;
                if (_rosterQuestions != null && _rosterQuestions.Count > 0)
                {

                    // Totals per roster and alias; a total above 1 gives that alias the _OcC_
                    // numbering within its roster.
                    _entriesCountInRosterTable = GetRosterTableEntriesCount(_rosterQuestions);

                    foreach (int rosterNumber in _rosterQuestions.Keys)
                    {

                        int index = 0;

                        ADOX.Table newTable = new ADOX.TableClass();
                        newTable.Name = ROSTERTABLE_PREFIX + rosterNumber.ToString();


                        // Columns are first collected by name with their type and width, then
                        // appended below. Dictionary.Add throws on a repeated name, which fails
                        // the whole structure.
                        Dictionary<string, KeyValuePair<ADOX.DataTypeEnum, int>> fieldsTypeAndWidth =
                            new Dictionary<string, KeyValuePair<ADOX.DataTypeEnum, int>>();

                        // Occurrence numbering restarts for each roster table.
                        Dictionary<string, int> dictFieldOccurenceCounter = new Dictionary<string, int>();

                        foreach (object item in _rosterQuestions[rosterNumber])
                        {
                            if (item is DBQuestion)
                            {

                                DBQuestion question = (DBQuestion)item;
                                
                                // Format the text according to the amount of columns in the database
                                // Multi-lingual
                                if (this.includeLabels)
                                    width = MAX_FIELD_SIZE;
                                else
                                    width = question.CodeWidth;

                                int counter = 1;
                                string varName = question.Alias;

                                if (dictFieldOccurenceCounter.ContainsKey(varName))
                                {
                                    counter = dictFieldOccurenceCounter[varName] + 1;
                                    dictFieldOccurenceCounter[varName] = counter;
                                }
                                else
                                {
                                    dictFieldOccurenceCounter.Add(varName, counter);
                                }

                                string prefixName = string.Empty;
                                int nbOccurences = 0;

                                if (_entriesCountInRosterTable.ContainsKey(rosterNumber) && _entriesCountInRosterTable[rosterNumber].ContainsKey(varName))
                                {
                                    nbOccurences = _entriesCountInRosterTable[rosterNumber][varName];
                                }

                                if (nbOccurences > 1)
                                {
                                    prefixName = varName + PREFIXE_FIELDOCCURENCE + dictFieldOccurenceCounter[varName];
                                }
                                else
                                {
                                    prefixName = varName;
                                }

                                for (int j = 1; j <= question.MaxAnswers; j++)
                                {
                                    string _fieldName = "";
                                    if (question.MaxAnswers > 1)
                                    {
                                        _fieldName = GetMentionFieldName(prefixName, j);
                                    }
                                    else
                                    {
                                        _fieldName = prefixName;
                                    }

                                    // Roster answer columns use GetMentionFieldName, while
                                    // ExportRespondent builds the matching keys with
                                    // GetMentionMultiResponsesFieldName; both give the same text.
                                    fieldsTypeAndWidth.Add(_fieldName, new KeyValuePair<ADOX.DataTypeEnum, int>(ADOX.DataTypeEnum.adVarWChar, width));


                                    // Unlike the Master table, the open-end column is collected
                                    // here without a cap check; the cap is applied when the
                                    // columns are appended.
                                    if (includeOpenEnds && question.HasOpenEnds)
                                    {
                                        string openEndFieldName = GetOpenEndFieldName(prefixName, j);
                                        fieldsTypeAndWidth.Add(openEndFieldName, new KeyValuePair<ADOX.DataTypeEnum, int>(ADOX.DataTypeEnum.adLongVarWChar, MAX_OPENEND_FIELD_SIZE));
                                    }

                                }

                            }

                        }

                        // Fixed widths: 10 for the respondent id, 16 for the matrix row number and
                        // 10 for the call index. CreateInsertCommand truncates nothing in these
                        // three, so their values must fit.
                        newTable.Columns.Append(RESRESPONDENT, ADOX.DataTypeEnum.adVarWChar, 10);
                        newTable.Columns.Append(ROWNUMBER_FIELD, ADOX.DataTypeEnum.adVarWChar, 16);
                        newTable.Columns.Append(CALLINDEX_FIELD, ADOX.DataTypeEnum.adVarWChar, 10);

                        _rosterTableFields.Add(rosterNumber, new List<KeyValuePair<string, int>>());
                        _rosterTableFields[rosterNumber].Add(new KeyValuePair<string, int>(RESRESPONDENT, 10));
                        _rosterTableFields[rosterNumber].Add(new KeyValuePair<string, int>(ROWNUMBER_FIELD, 16));
                        _rosterTableFields[rosterNumber].Add(new KeyValuePair<string, int>(CALLINDEX_FIELD, 10));

                        // Columns and field-list entries are appended from the same pass over the
                        // dictionary, so the column order and the recorded order stay aligned.
                        foreach (string tmpFieldname in fieldsTypeAndWidth.Keys)
                        {
                            if (index == MAX_FIELD_SIZE)
                            {
                                break;
                            }

                            // A question column named like the respondent-id column is skipped,
                            // because that column already exists as the first fixed column.
                            if (tmpFieldname.Equals(RESRESPONDENT)) { continue; }

                            newTable.Columns.Append(tmpFieldname, fieldsTypeAndWidth[tmpFieldname].Key, fieldsTypeAndWidth[tmpFieldname].Value);
                            _rosterTableFields[rosterNumber].Add(new KeyValuePair<string, int>(tmpFieldname, fieldsTypeAndWidth[tmpFieldname].Value));

                            index++;
                        }


                        CreateTableAccess(newTable);

                    }

                }

                return SUCCESS_OPERATION;

            }
            catch (Exception)
            {
                return FAILED_OPERATION;
            }

        }

        /// <summary>
        /// Event handler attached in Execute; it is called once for each respondent the reader
        /// produces.
        /// </summary>
        private void OnReadRespondent(DTSXMLRespondent _respondent)
        {
            ExportRespondent(_respondent);
        }

        /// <summary>
        /// Exports one respondent: for each call, or once when call history is off or absent, it
        /// collects Master values by column name and roster values by row, then calls InsertData.
        /// Column names are rebuilt with the same occurrence counting as table creation, walking
        /// the variables in the same order, so the keys match the columns.
        /// </summary>
        private void ExportRespondent(DTSXMLRespondent _respondent)
        {
            // A respondent with neither attributes nor responses adds no rows at all.
            if (_respondent.Attributes.Count <= 0 && _respondent.QuestionResponses.Count <= 0) { return; }

            DTSExportVariables variables;


            // Must make the same choice as Execute; otherwise the walk order, and therefore the
            // _OcC_ numbering, would differ from the one used to create the tables.
            if (isExportAllFields)
            {
                variables = GetAllVariables();
            }
            else
                variables = ExportTaskConfiguration.ExportVariables;

            bool useCallHistoric = true;
            int callCount = _respondent.CallCount;
            string currentValue = null;
            string openEndValue = null;

            // With no calls recorded, or call history disabled, there is one pass and system
            // values come from the respondent's attributes. Otherwise a respondent with 3 calls
            // gives 3 passes, 3 Master rows, and roster rows tagged with callIndex 1 to 3.
            if (callCount == 0 || !extractCallHistoric)
            {
                callCount = 1;
                useCallHistoric = false;
            }

            _masterFieldsAndValues = new Dictionary<string, string>();
            // Roster values are created once per respondent, not once per call; because
            // AddRosterResponseElement keeps the first value stored for a field, later calls add
            // to the same rows and the same rows are inserted again on each call.
            _rosterFieldsAndValues = new Dictionary<int, Dictionary<long, Dictionary<string, string>>>();


            try
            {

                for (int callIndex = 1; callIndex <= callCount; callIndex++)
                {
                    // Master values are reset per call so that each call's row is built from
                    // scratch.
                    _masterFieldsAndValues = new Dictionary<string, string>();

                    // Separate counters for Master and roster names, both restarted each call so
                    // that the numbering matches table creation every time.
                    Dictionary<string, int> fieldOccurenceCounter = new Dictionary<string, int>();
                    Dictionary<string, int> rosterFieldOccurenceCounter = new Dictionary<string, int>();

                    // Retrieve the values
                    for (int cpt = 0; cpt < variables.Count; cpt++)
                    {
                        DTSExportVariable v = variables[cpt];

                        if (v is DTSExportSystemInformationVariable)
                        {

                            if (useCallHistoric)
                            {
                                // With call history on, system values are read per call.
                                currentValue = _respondent.GetValueForCall(v, callIndex);
                            }
                            else
                            {
                                // A missing attribute becomes "#", which the Master insert writes
                                // as NULL.
                                currentValue = _respondent.Attributes.ContainsKey(v.Name) ? _respondent.Attributes[v.Name].Value : NORESPONSE_STRING;
                            }

                            // Cut to the variable's FieldLength, the width its Master column was
                            // created with.
                            if (currentValue.Length > v.FieldLength)
                            {
                                currentValue = currentValue.Substring(0, v.FieldLength);
                            }

                            string varName = v.Name;
                            int counter = 1;
                            if (fieldOccurenceCounter.ContainsKey(varName))
                            {
                                counter = fieldOccurenceCounter[varName] + 1;
                                fieldOccurenceCounter[varName] = counter;
                            }
                            else
                            {
                                fieldOccurenceCounter.Add(varName, counter);
                            }

                            string fieldName = string.Empty;
                            if ((_fieldsCountInMasterTable.ContainsKey(varName) ? _fieldsCountInMasterTable[varName] : 0) > 1)
                            {
                                fieldName = varName + PREFIXE_FIELDOCCURENCE + fieldOccurenceCounter[varName];
                            }
                            else
                            {
                                fieldName = varName;
                            }

                            _masterFieldsAndValues.Add(fieldName, currentValue);
                        }
                        else
                        {

                            // Only variables already known to resolve reach this point in
                            // practice, since the same list was filtered when the tables were
                            // built.
                            DBQuestion q = dBQuestionnaire.GetQuestionByAlias(v.Name);
                            int matrixNum = q.MatrixNo;

                            // Master variable
                            if (matrixNum == 0)
                            {

                                // Field occurences
                                string varName = q.Alias;
                                int counter = 1;
                                if (fieldOccurenceCounter.ContainsKey(varName))
                                {
                                    counter = fieldOccurenceCounter[varName] + 1;
                                    fieldOccurenceCounter[varName] = counter;
                                }
                                else
                                {
                                    fieldOccurenceCounter.Add(varName, counter);
                                }

                                string fieldName = string.Empty;
                                if ((_fieldsCountInMasterTable.ContainsKey(varName) ? _fieldsCountInMasterTable[varName] : 0) > 1)
                                {
                                    fieldName = varName + PREFIXE_FIELDOCCURENCE + fieldOccurenceCounter[varName];
                                }
                                else
                                {
                                    fieldName = varName;
                                }




                                // Walks the same mention numbers as CreateMasterTable, building
                                // Q_M_i names for multi-answer questions and the bare prefix
                                // otherwise.
                                for (int i = 1; i <= q.MaxAnswers; i++)
                                {
                                    string _fieldName = "";
                                    if (q.MaxAnswers > 1)
                                    {
                                        _fieldName = GetMentionMultiResponsesFieldName(fieldName, i);
                                    }
                                    else
                                    {
                                        _fieldName = fieldName;
                                    }

                                    // Returns null when there is no answer, or the code (or its
                                    // label) otherwise.
                                    currentValue = GetCodeValue((DBQuestion)q, (DTSXMLRespondent)_respondent, 1, i);

                                    // A null answer is stored as "#" and an empty one is left out.
                                    // Both end up as NULL in the insert, because a missing key is
                                    // also replaced by "#".
                                    if (currentValue != null)
                                    {
                                        if (currentValue != String.Empty)
                                            _masterFieldsAndValues.Add(_fieldName, currentValue);
                                    }
                                    else
                                    {
                                        _masterFieldsAndValues.Add(_fieldName, "#");
                                    }



                                    openEndValue = "";
                                    // Open text is taken from the response stored under the
                                    // variable's name and only written next to a real answer; line
                                    // breaks become spaces so each value stays on one line.
                                    if (includeOpenEnds && q.HasOpenEnds && _respondent.QuestionResponses.ContainsKey(v.Name))
                                    {
                                        DTSXMLQuestionResponse qResponse = (DTSXMLQuestionResponse)_respondent.QuestionResponses[v.Name];
                                        string openEndField = GetOpenEndFieldName(fieldName, i);
                                        openEndValue = GetOpenEndValue(qResponse, 1, i);
                                        
                                        openEndValue = openEndValue.Replace("\r\n", " ");
                                        openEndValue = openEndValue.Replace("\r", " ");
                                        openEndValue = openEndValue.Replace("\n", " ");

                                        if (currentValue != null && currentValue != string.Empty && currentValue != NORESPONSE_STRING)
                                            _masterFieldsAndValues.Add(openEndField, openEndValue);

                                    }

                                }

                            }
                            else
                            {

                                // Roster questions use the alias-keyed roster counter; each alias
                                // belongs to one roster, so a single counter shared by all rosters
                                // still matches the per-roster numbering used at creation.
                                string varName = q.Alias;
                                int counter = 1;
                                if (rosterFieldOccurenceCounter.ContainsKey(varName))
                                {
                                    counter = rosterFieldOccurenceCounter[varName] + 1;
                                    rosterFieldOccurenceCounter[varName] = counter;
                                }
                                else
                                {
                                    rosterFieldOccurenceCounter.Add(varName, counter);
                                }

                                string prefixName = string.Empty;
                                int nbOccurences = 0;

                                if (_entriesCountInRosterTable.ContainsKey(matrixNum) && _entriesCountInRosterTable[matrixNum].ContainsKey(varName))
                                {
                                    nbOccurences = _entriesCountInRosterTable[matrixNum][varName];
                                }

                                if (nbOccurences > 1)
                                {
                                    prefixName = varName + PREFIXE_FIELDOCCURENCE + rosterFieldOccurenceCounter[varName];
                                }
                                else
                                {
                                    prefixName = varName;
                                }

                                for (int i = 1; i <= q.MaxAnswers; i++)
                                {
                                    string _fieldName = "";

                                    if (q.MaxAnswers > 1)
                                    {
                                        _fieldName = GetMentionMultiResponsesFieldName(prefixName, i);
                                    }
                                    else
                                    {
                                        _fieldName = prefixName;
                                    }

                                    //For each roster entry
                                    MatrixList rosterEntries = new MatrixList((DBQuestion)q);

                                    foreach (MatrixIndex entry in rosterEntries)
                                    {

                                        currentValue = GetCodeValue((DBQuestion)q, (DTSXMLRespondent)_respondent, entry.Value, i);

                                        // Rows with no answer for this field add nothing here; in
                                        // the roster insert a missing field becomes an empty
                                        // string, not NULL.
                                        if (currentValue != null)
                                        {
                                            AddRosterResponseElement(matrixNum, entry.Value, _fieldName, currentValue);
                                        }



                                        openEndValue = "";
                                        if (includeOpenEnds && q.HasOpenEnds && _respondent.QuestionResponses.ContainsKey(v.Name))
                                        {

                                            DTSXMLQuestionResponse qResponse = (DTSXMLQuestionResponse)_respondent.QuestionResponses[v.Name];
                                            string openEndField = GetOpenEndFieldName(prefixName, i);
                                            openEndValue = GetOpenEndValue(qResponse, entry.Value, i);

                                            openEndValue = openEndValue.Replace("\r\n", " ");
                                            openEndValue = openEndValue.Replace("\r", " ");
                                            openEndValue = openEndValue.Replace("\n", " ");

                                            // Open text is stored only when the same row and
                                            // mention has an answer, mirroring the Master rule
                                            // apart from the "#" check.
                                            if (currentValue != null)
                                            {
                                                AddRosterResponseElement(matrixNum, entry.Value, openEndField, openEndValue);
                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }

                    // Inserts this call's Master row and every roster row collected so far before
                    // the next call starts.
                    InsertData(_respondent, callIndex);
                }

            }
            catch (Exception)
            {
                // Rethrows unchanged so that a failure stops the export of this respondent.
                throw;
            }

        }

        /// <summary>
        /// Stores one roster value, creating the roster and row levels on first use. If the field
        /// already holds a value for that row, the new one is ignored, so the first value stored
        /// wins.
        /// </summary>
        private void AddRosterResponseElement(int _rosterNumber, long _matrixRowLine, string _fieldName, string _value)
        {
            try
            {

                if (_rosterFieldsAndValues.ContainsKey(_rosterNumber))
                {
                    if (_rosterFieldsAndValues[_rosterNumber].ContainsKey(_matrixRowLine))
                    {
                        if (!_rosterFieldsAndValues[_rosterNumber][_matrixRowLine].ContainsKey(_fieldName))
                        {
                            _rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                        }
                    }
                    else
                    {
                        _rosterFieldsAndValues[_rosterNumber].Add(_matrixRowLine, new Dictionary<string, string>());
                        _rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                    }
                }
                else
                {
                    _rosterFieldsAndValues.Add(_rosterNumber, new Dictionary<long, Dictionary<string, string>>());
                    _rosterFieldsAndValues[_rosterNumber].Add(_matrixRowLine, new Dictionary<string, string>());
                    _rosterFieldsAndValues[_rosterNumber][_matrixRowLine].Add(_fieldName, _value);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the current state: one Master row if the Master table has columns, then one row
        /// per matrix row for each roster with collected values. Every statement runs in its own
        /// transaction on the shared open connection; a failure rolls back that statement and
        /// rethrows, while rows already committed stay in the file.
        /// </summary>
        private void InsertData(DTSXMLRespondent _respondent, int _callIndexValue)
        {

            if (_masterTableFields.Count > 0)
            {

                //Create the command to insert all the master records:
                OleDbCommand insertMasterCommand = CreateInsertCommand(MASTERTABLE_NAME, _masterTableFields, _masterFieldsAndValues);

                // The builder returns null only when there are no fields or no value dictionary.
                if (insertMasterCommand != null)
                {

                    //Execute the command inside a transaction
                    System.Data.OleDb.OleDbTransaction t = Connection.BeginTransaction();

                    try
                    {
                        insertMasterCommand.Connection = Connection;
                        insertMasterCommand.Transaction = t;
                        insertMasterCommand.ExecuteNonQuery();
                        t.Commit();
                    }
                    catch (Exception)
                    {
                        t.Rollback();
                        throw;
                    }

                }
            }

            // Rosters with no values for this respondent are skipped, so no empty roster rows are
            // written.
            if (_rosterTableFields.Count > 0)
            {
                foreach (int rosterNumber in _rosterTableFields.Keys)
                {
                    string rosterTableName = ROSTERTABLE_PREFIX + rosterNumber.ToString();

                    if (_rosterFieldsAndValues.ContainsKey(rosterNumber))
                    {
                        List<System.Data.OleDb.OleDbCommand> insertRosterCommands = CreateInsertCommand(_respondent, rosterTableName, _rosterTableFields[rosterNumber], _rosterFieldsAndValues[rosterNumber], _callIndexValue);
                        if (insertRosterCommands != null && insertRosterCommands.Count > 0)
                        {

                            foreach (System.Data.OleDb.OleDbCommand cmd in insertRosterCommands)
                            {

                                System.Data.OleDb.OleDbTransaction t = Connection.BeginTransaction();
                                try
                                {
                                    cmd.Connection = Connection;
                                    cmd.Transaction = t;
                                    cmd.ExecuteNonQuery();
                                    t.Commit();
                                }
                                catch (Exception)
                                {
                                    t.Rollback();
                                    throw;
                                }
                            }
                        }
                    }

                }

            }

        }

        /// <summary>
        /// Builds an INSERT for the Master table that gives one value per recorded field, in column
        /// order and without a column list. Missing values become "#" and then NULL; other values
        /// are cut to the column width and passed as positional ? parameters. For fields (Id,10),
        /// (Q1,3), (Q1_O_1,32767) with values Id "A1" and Q1 "12345", the SQL is INSERT INTO Master
        /// VALUES  (?, ?,  null ), with parameters "A1" and "123".
        /// </summary>
        private System.Data.OleDb.OleDbCommand CreateInsertCommand(string _tableName, List<KeyValuePair<string, int>> _fieldsName, Dictionary<string, string> _fieldsAndValues)
        {

            //Create the command to insert all records:
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
            StringBuilder fieldNames = new StringBuilder();
            StringBuilder fieldValues = new StringBuilder();


            string commandText = null;


            if (_fieldsName != null && _fieldsName.Count > 0 && _fieldsAndValues != null)
            {
                fieldNames.Append(" (");
                fieldValues.Append(" (");


                for (int i = 0; i < _fieldsName.Count; i++)
                {

                    String key = _fieldsName[i].Key;
                    fieldNames.Append("[" + key + "]");

                    string value;
                    // TryGetValue leaves value null for an absent key, which the next line turns
                    // into the no-response marker.
                    _fieldsAndValues.TryGetValue(key, out value);

                    if (value == null)
                        value = "#";
                    int width = _fieldsName[i].Value;
                    // Truncation happens before the "#" test; "#" is one character, so the marker
                    // survives any width of at least 1.
                    value = value.Length > width ? value.Substring(0, width) : value;

                    if (value == NORESPONSE_STRING)
                    {
                        fieldValues.Append(" null ");
                    }
                    else
                    {
                        fieldValues.Append("?");
                        // OLE DB binds ? placeholders by position, so the parameter names only
                        // need to be distinct; the order in which parameters are added is what
                        // matters.
                        cmd.Parameters.AddWithValue("@p" + i.ToString(), value);
                    }

                    if (i < (_fieldsName.Count - 1))
                    {
                        fieldNames.Append(", ");
                        fieldValues.Append(", ");
                    }
                }


                fieldNames.Append(")");
                fieldValues.Append(")");


                //Finally create the complete command text:
                commandText = string.Format("INSERT INTO {0} VALUES {1}", _tableName, fieldValues.ToString());

            }


            if (commandText != null)
            {
                cmd.CommandText = commandText;
                return cmd;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Builds one INSERT per matrix row of a roster table. The first three values are the
        /// respondent id, the row number and the call index; the data columns follow in recorded
        /// order, with a missing value sent as an empty string and others cut to the column width.
        /// A row with two data columns gives INSERT INTO Roster_3 VALUES  (?, ?, ?, ?, ?).
        /// </summary>
        private List<System.Data.OleDb.OleDbCommand> CreateInsertCommand(DTSXMLRespondent _respondent, string _tableName, List<KeyValuePair<string, int>> _fieldsName, Dictionary<long, Dictionary<string, string>> _rosterFieldsAndValues, int _callIndex)
        {

            try
            {

                List<System.Data.OleDb.OleDbCommand> commands = new List<OleDbCommand>();
                System.Data.OleDb.OleDbCommand cmd = null;

                if (_fieldsName != null && _fieldsName.Count > 0 && _rosterFieldsAndValues != null && _rosterFieldsAndValues.Count > 0)
                {

                    //One command for each roster line.
                    foreach (long rosterLine in _rosterFieldsAndValues.Keys)
                    {
                        string commandText = "";
                        cmd = new System.Data.OleDb.OleDbCommand();
                        StringBuilder fieldNames = new StringBuilder();
                        StringBuilder fieldValues = new StringBuilder();

                        fieldNames.Append(" (");
                        fieldValues.Append(" (");

                        fieldNames.Append("[resRespondent], [matrixRow], [callIndex], ");

                        fieldValues.Append("?, ");
                        // The respondent id comes from its resRespondent attribute, with null
                        // replaced by an empty string.
                        cmd.Parameters.AddWithValue("@" + RESRESPONDENT, _respondent.Attributes[RESRESPONDENT].Value ?? string.Empty);
                        fieldValues.Append("?, ");
                        cmd.Parameters.AddWithValue("@" + ROWNUMBER_FIELD, rosterLine.ToString());
                        fieldValues.Append("?, ");
                        cmd.Parameters.AddWithValue("@" + CALLINDEX_FIELD, _callIndex.ToString());

                        for (int i = 0; i < _fieldsName.Count; i++)
                        {
                            // The three fixed columns were filled above and sit at the start of
                            // the field list, so they are skipped here; the last entry is
                            // therefore a data column and the separator test below leaves no
                            // trailing comma.
                            if (_fieldsName[i].Key == ROWNUMBER_FIELD) { continue; }
                            if (_fieldsName[i].Key == CALLINDEX_FIELD) { continue; }
                            //Check if the current field is the rownumber, callindex or resrespondent
                            if (_fieldsName[i].Key == RESRESPONDENT) { continue; }

                            string key = _fieldsName[i].Key;
                            fieldNames.Append("[" + key + "]");

                            string value;
                            _rosterFieldsAndValues[rosterLine].TryGetValue(key, out value);

                            // Unlike the Master insert, roster cells without an answer are written
                            // as empty text rather than NULL.
                            if (value == null)
                                value = string.Empty;

                            int width = _fieldsName[i].Value;
                            value = value.Length > width ? value.Substring(0, width) : value;

                            fieldValues.Append("?");
                            cmd.Parameters.AddWithValue("@p" + i.ToString(), value);

                            if (i < (_fieldsName.Count - 1))
                            {
                                fieldNames.Append(", ");
                                fieldValues.Append(", ");
                            }

                        }


                        fieldNames.Append(")");
                        fieldValues.Append(")");

                        commandText = string.Format("INSERT INTO {0} VALUES {1}", _tableName, fieldValues.ToString());
                        cmd.CommandText = commandText;

                        commands.Add(cmd);

                    }

                }

                return commands;

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Trims the value and cuts it to at most _fieldLength characters; a length of 0 or less
        /// means no limit. For example "  12345 " with length 3 gives "123".
        /// </summary>
        private string FormatField(string _value, int _fieldLength)
        {
            //Field length is the max length
            _value = _value.Trim();

            if (_fieldLength > 0 && _value.Length > _fieldLength)
            {
                _value = _value.Substring(0, _fieldLength);
            }

            return _value;
        }

        /// <summary>
        /// Finds the answer for one matrix row and mention of a question and returns it trimmed and
        /// cut to the question's code width. It returns null when the question, row or mention is
        /// missing from the response. With labels on, a non-blank label in the chosen language,
        /// optionally stripped of HTML, replaces the code.
        /// </summary>
        private string GetCodeValue(DBQuestion _dbQuestion, DTSXMLRespondent _respondent, long _matrixIndex, int _mentionIndex)
        {
            string retValue = null;
            DTSXMLQuestionResponse currentQuestionResponse = null;

            // Responses are looked up by the question's alias.
            if (_respondent.QuestionResponses.ContainsKey(_dbQuestion.Alias))
            {
                currentQuestionResponse = (DTSXMLQuestionResponse)_respondent.QuestionResponses[_dbQuestion.Alias];
            }
            else
            {
                return null;
            }

            if (currentQuestionResponse != null)
            {

                if (currentQuestionResponse.Matrixs.ContainsKey(_matrixIndex) && currentQuestionResponse.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
                {

                    DTSXMLMention currentMention = (DTSXMLMention)currentQuestionResponse.Matrixs[_matrixIndex].Mentions[_mentionIndex];
                    retValue = FormatField(currentMention.RpsContent, _dbQuestion.CodeWidth);

                }

            }

            // Get the label text in the selected language
            if (this.includeLabels)
            {
                // The lookup runs even when no code was found; the code is replaced only when the
                // label text is non-blank.
                string labelText = _dbQuestion.GetChoiceLabel(retValue, labelLanguage);
                if (stripHtml)
                    labelText = StripHTMLFromText(labelText);
                if (labelText != null && labelText.Trim().Length > 0)
                    retValue = labelText;
            }

            return retValue;
        }

        /// <summary>
        /// Returns the open text stored for one matrix row and mention, or an empty string when
        /// that row or mention is absent.
        /// </summary>
        public string GetOpenEndValue(DTSXMLQuestionResponse _response, long _matrixIndex, int _mentionIndex)
        {
            if (_response.Matrixs.ContainsKey(_matrixIndex) && _response.Matrixs[_matrixIndex].Mentions.ContainsKey(_mentionIndex))
            {
                return _response.Matrixs[_matrixIndex].Mentions[_mentionIndex].RpsOpenEnd;
            }
            return "";
        }

        #endregion
    }
}
