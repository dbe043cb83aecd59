/*
 * Reads respondents row by row from one table of an Access database over OLE DB, using the XML
 * adaptor Reader as its base. The constructor opens the connection, quotes the table name and runs
 * a SELECT * over that table. It keeps the data reader open for the object's lifetime. Each Read
 * advances that data reader and turns the row into a DTSRespondent by matching the configuration's
 * importation map against the row's column names without regard to case. Close closes the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using Torrira.DTS.Adaptor.XML;
using Torrira.DTS.Adaptor;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.Access
{
    /// <summary>
    /// Summary description for Reader.
    /// </summary>
    public class Reader : Torrira.DTS.Adaptor.XML.Reader
    {
        #region Constructors

        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
            : base(_sourceFileName, _config)
        {
            // The project's questionnaire is loaded once here and used for every row to find each
            // mapped question's level count.
            questionnaire = QuestionnaireManager.GetQuestionnaireForProject(((DTSTaskConfiguration)_config).ProjectId);
            Connection = new OleDbConnection(string.Format(CONNECTION_STRING, SourceName));
            Connection.Open();
            _tableName = ((DTSTaskConfiguration)config).GetParameter(TABLETOIMPORT_PARAM);
            string unquotedName = _tableName;
            // The table name is unbracketed and then requoted with any inner ] doubled, e.g.
            // [Results] stays [Results] and Sales]2 becomes [Sales]]2]; the parameter must be set,
            // since a null value fails on StartsWith.
            if (unquotedName.StartsWith("[") && unquotedName.EndsWith("]") && unquotedName.Length >= 2)
                unquotedName = unquotedName.Substring(1, unquotedName.Length - 2);
            _tableName = String.Format("[{0}]", unquotedName.Replace("]", "]]"));
            OleDbCommand cmd = new OleDbCommand(SELECTFROM + _tableName, Connection);
            _reader = cmd.ExecuteReader();
        }
        private readonly DBQuestionnaire questionnaire;

        #endregion Constructors

        #region Constants

        private const string TABLETOIMPORT_PARAM = "TableToImport";
        /// <summary>
        /// Jet 4.0 OLE DB provider; the base class SourceName is filled in as the data source.
        /// </summary>
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0; User Id=; Password=; Data Source={0};";
        #endregion Constants

        #region Members

        private OleDbConnection _ourConnection;
        private string _tableName;
        private OleDbDataReader _reader;
        private DTSImportationDataMapCollection _importingFields;
        
        #endregion Members

        #region Public Methods

        /// <summary>
        /// Read the current row from the reader
        /// </summary>
        /// <returns>TRUE if another row present</returns>
        public override bool Read()
        {
            bool result = _reader.Read();
            // The base class row is replaced, so current becomes null once the table is exhausted.
            DTSRespondent current = result ? ImportData() : null;
            this.current = current;    //overwrite row set by reading base class
            return result;
        }
        const string SELECTFROM = "Select * FROM ";
        public override void Close()
        {
            Connection.Close();
        }
        #endregion

        #region Private Methods
        private DTSRespondent ImportData()
        {
            // The map is read from the configuration on every row, so any change to it between
            // reads applies to later rows.
            _importingFields = config.ImportationDataMap;

            return ImportRespondentFromReader(_reader);
        }

        private DTSRespondent ImportRespondentFromReader(OleDbDataReader _dataReader)
        {
            // imports respondent info from column - row
            DTSRespondent respondent = null;
            Dictionary<string, string> rowValues = new Dictionary<string, string>();

            // HasRows describes the whole result, so null is returned here only when the table has
            // no rows at all.
            if (_dataReader.HasRows)
            {
                // create respondent
                respondent = new DTSRespondent();
            }
            else
                return null;
            // load row contents in dictionary
            for (int i = 0; i < _dataReader.FieldCount; i++)
            {
                string fieldName = _dataReader.GetName(i);
                string value = _dataReader.GetValue(i).ToString();

                // Keys are uppercased so that lookups ignore case; two columns whose names differ
                // only in case make Add throw an ArgumentException. DBNull values become empty
                // strings through ToString.
                rowValues.Add(fieldName.ToUpper(), value);
            }
            // load respondent based on import matrix
            foreach (DTSImportationDataMap importField in _importingFields)
            {
                // skip map entries without a source field
                if (importField.SourceFieldName != null)
                {
                    string key = importField.SourceFieldName;
                    DBQuestion question = null;
                    // get the question from questionnaire based on question alias
                    if (importField.IsQuestion)
                    {
                        question = questionnaire.GetQuestionByAlias(importField.InterviewerFieldName);
                    }
                    long matrix_index = 1; // default is index 1

                    // get the index from the question level count
                    if (question != null)
                    {
                        // Question fields get a matrix index computed from the question's level
                        // count; all other fields keep index 1.
                        matrix_index = GenerateMatrixIndex(1, question.LevelCount);
                    }

                    if (rowValues.ContainsKey(key.ToUpper()) == true)
                    {
                        respondent.SetValue(importField.InterviewerFieldName, matrix_index, 1, rowValues[key.ToUpper()], "");
                    }
                    else
                        respondent.SetValue(importField.InterviewerFieldName, matrix_index, 1, "", "");
                }
            }

            return respondent;
        }
        #endregion

        #region Public Properties

        private OleDbConnection Connection
        {
            get { return _ourConnection; }
            set { _ourConnection = value; }
        }

        #endregion //-- Public Properties

    }
}
