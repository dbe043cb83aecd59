/*
 * Imports respondent rows from a single table of an Access database file, for a full import and
 * for a preview. The table comes from the "TableToImport" parameter. Both ImportTask entry points
 * force ImportAllFields to false, call the base method, initialize, wrap the configuration in a
 * Reader and pass it to the respondent importer, closing it in a finally block. Reader opens an
 * OLE DB connection in its constructor, counts the table's rows, then keeps a data reader open
 * over all rows. The importer calls Read for each row, and Close releases the connection at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using Evsano.Data;
using Evsano.API.Entities;
using Evsano.Model;
using Evsano.Utilities;
using IDbCommand = System.Data.IDbCommand;
using IDbConnection = System.Data.IDbConnection;
using Torrira.SAT.BLL;
using Evsano.API.SAT;

namespace Torrira.Business.DataProcessing.Adaptor.Access
{
	public class ImportTask : DTSBaseImportTask, IDTSImportTask, IDTSTask
	{
        public ImportTask()
        {
        }

		#region IDTSBaseImportTask Members

		public override string SupportedFormat
		{
            get { return "Access"; }
		}
		#endregion IDTSBaseImportTask Members	
        #region IDTSImportTask Members

        private const string TABLETOIMPORT_PARAM = "TableToImport";

		public override void Execute(int _clientId, int _projectId,         
									DTSRespondentImporter _respondentImporter,
									DTSBaseImportTaskConfiguration _config,
									DTSTaskObserver _observer)
		{            
            _config.ImportAllFields = false;
            base.Execute( _clientId,  _projectId, _respondentImporter, _config, _observer);
			// If the source file is missing, the method returns before Initialize and before the
			// try block, so the observer gets no result, end time or progress.
			if (!System.IO.File.Exists(_config.SourceFileName))
				return;

            Reader _xmlReader = null;
            this.Initialize(_clientId, _projectId, _config, _observer);
            try
            {
                // A missing or blank table parameter ends the import quietly. The finally block
                // still sets the end time and 100% progress, but Success is never set and no
                // reader exists to close.
                string _table = _config.GetParameter(TABLETOIMPORT_PARAM);
                if (_table == null || _table.Trim() == string.Empty)
                {
                    return;
                }

                _xmlReader = new Reader(_config);

                _respondentImporter.Execute(this.ClientId, this.ProjectId, _xmlReader, _config.ImportationDataMap, _config, _observer, false, null);
                observer.Success = true;
            }
            catch (Exception _e)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(_e.Message, _e);
                throw;
            }
            finally
            {
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
                if(_xmlReader != null)
                    _xmlReader.Close();

            }
		}

		public override System.Data.DataSet ExecutePreview(	int _clientId, int _projectId,
															DTSRespondentImporter _respondentImporter,
															DTSBaseImportTaskConfiguration _config)
		{
            _config.ImportAllFields = false; 
            base.ExecutePreview(_clientId, _projectId, _respondentImporter, _config);
            
            System.Data.DataSet _result;

			// Only the preview rewrites an archive name to the database file next to it. For
			// example, "survey.zip" becomes "survey.mdb".
			if (_config.SourceFileName.ToLower().EndsWith(".zip"))
			{
				int _prefixPosition = _config.SourceFileName.LastIndexOf(".zip");
				string _tempString = _config.SourceFileName.Substring(0, _prefixPosition);
				_config.SourceFileName = _tempString + ".mdb";
			}

            Reader _accessReader = null;

            // The preview passes no observer, so it reports no progress or success.
            this.Initialize(_clientId, _projectId, _config, null);
            try
            {
                // When this branch runs, it replaces the whole map. The map gets "$L" mapped to
                // "ResLanguage", plus one same-name mapping for each questionnaire variable.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "ResLanguage"));
                    using (IQuestionnaireContext _ctx = ContextProvider.GetQuestionnaireContext(this.ClientId, this.ProjectId, _config.UserId, false))
                    {
                        IList<IVariable> _variables = _ctx.Variables.GetAllVariables(false, false, false).ToList();
                        if (_variables != null && _variables.Count > 0)
                        {
                            foreach (IVariable _variable in _variables)
                                _config.ImportationDataMap.Add(new DTSImportationDataMap(_variable.Name, _variable.Name));
                        }
                    }

                }
             
                _accessReader = new Reader(_config);
                _result = _respondentImporter.ExecutePreview(this.ClientId, this.ProjectId, _accessReader, _config);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (_accessReader != null)
                    _accessReader.Close();
            }

			return _result;
		}

		#endregion IDTSImportTask Members
	}

    /// <summary>
    /// Each Read call turns the current database row into a DTSRespondent, which becomes the
    /// reader's current item.
    /// </summary>
    public class Reader : Adaptor.XML.Reader
    {
        private const string TABLETOIMPORT_PARAM = "TableToImport";

        private OleDbConnection _ourConnection;
        private string _tableName;
        private OleDbDataReader _reader;
        DTSImportationDataMapCollection _importingFields;

        private const string SELECTFROM = "Select * FROM ";
        private const string SELECTCOUNTFROM = "Select COUNT(*) FROM ";

        private OleDbConnection Connection
        {
            get { return _ourConnection; }
            set { _ourConnection = value; }
        }

        public Reader(DTSBaseImportTaskConfiguration _config)
            : base(_config)
        {
            OleDbConnectionStringBuilder _connBuilder = new OleDbConnectionStringBuilder();
            _connBuilder.DataSource = this.SourceName;
            // The data source is the configured source file path. The ACE OLE DB provider must be
            // installed, or Open throws.
            _connBuilder.Provider = "Microsoft.ACE.OLEDB.12.0";
            this.Connection = new OleDbConnection(_connBuilder.ConnectionString);

            this.Connection.Open();

            _tableName = config.GetParameter(TABLETOIMPORT_PARAM);
            // Brackets are added only when the name neither starts with "[" nor ends with "]". For
            // example, "Resp" becomes "[Resp]", while "[Resp]" and "[Resp" stay as they are.
            if (!_tableName.StartsWith("[") && !_tableName.EndsWith("]"))
                _tableName = string.Format("[{0}]", _tableName);
            OleDbCommand _getCount = new OleDbCommand(Reader.SELECTCOUNTFROM + Validator.SanitizeSQLObjectName(_tableName), this.Connection);
            // If the scalar comes back null, nbRespondent keeps whatever value it had before.
            object _rIt = _getCount.ExecuteScalar();
            if (_rIt != null)
                this.nbRespondent = Convert.ToInt32(_rIt);
            
            _getCount = new OleDbCommand(Reader.SELECTFROM + Validator.SanitizeSQLObjectName(_tableName), this.Connection);
            // This data reader stays open on the connection for the Reader's whole lifetime, and
            // rows are pulled from it one at a time by Read.
            this._reader = _getCount.ExecuteReader();
        }

        public override int Count
        {
            get
            {
                // The count comes from the COUNT(*) query run in the constructor, not from the
                // number of rows read so far.
                return nbRespondent;
            }
        }

        public override bool Read()
        {

            bool result = this._reader.Read();
            // At the end of the rows, current is set to null, and false is returned.
            DTSRespondent r = result ? ImportData() : null;
            this.current = r;
            return result;
        }

        public override void Close()
        {
            // Only the connection is closed here.
            this.Connection.Close();
        }

        private DTSRespondent ImportData()
        {
            // The map is read from the configuration again for each row, so the latest
            // ImportationDataMap is always used.
            _importingFields = config.ImportationDataMap;
            return ImportRespondentFromReader(this._reader);
        }

        private DTSRespondent ImportRespondentFromReader(OleDbDataReader _dataReader)
        {
            DTSRespondent _newResp = null;

            Dictionary<string, string> _rawRespData = new Dictionary<string, string>();

            // HasRows describes the whole result set, not the current row. It is false only when
            // the table is empty.
            if (_dataReader.HasRows)
            {
                _newResp = new DTSRespondent();
            }
            else
            {
                return null;
            }
            for (int _i = 0; _i < _dataReader.FieldCount; _i++)
            {
                string _key = _dataReader.GetName(_i);
                string _val = _dataReader.GetValue(_i).ToString();                
                // Keys are uppercased so field matching ignores case. Two columns whose names
                // differ only in case would make Add throw. A DBNull value becomes an empty
                // string.
                _rawRespData.Add(_key.ToUpper(), _val);
            }

            // Maps with a null source name are skipped. For example, a map from source "age" to
            // field "Q1" matches the column "AGE" with value "34" and adds Q1="34". If there is no
            // such column, Q1="" is added.
            foreach (DTSImportationDataMap _map in _importingFields)
            {
                if (_map.SourceFieldName != null)
                {                    
                    string _sourceName = _map.SourceFieldName;
                   
                    if (_rawRespData.ContainsKey(_sourceName.ToUpper()))
                    {
                        _newResp.Add(_map.InterviewerFieldName, _rawRespData[_sourceName.ToUpper()]);
                    }
                    else
                        _newResp.Add(_map.InterviewerFieldName, "");
                }
            }

            return _newResp;
        }
    }
}
