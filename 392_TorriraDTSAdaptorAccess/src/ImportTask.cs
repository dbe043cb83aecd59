/*
 * Imports respondents from one table of an Access database into a project, and builds preview data
 * sets from the same table. Both entry points set ImportAllFields to false, run the base class
 * step and initialise the base with the configuration. They then hand an Access Reader to the
 * supplied DTSRespondentImporter. Execute reports its outcome through the inherited observer,
 * while ExecutePreview returns the importer's DataSet and wraps any failure in a DTSTaskException.
 */
using System;
using System.IO;
using Torrira.Business;
using Torrira.DTS.Adaptor;
using System.Data;

namespace Torrira.DTS.Adaptor.Access
{
    /// <summary>
    /// Summary description for ImportTask.
    /// </summary>
    public class ImportTask : DTSBaseImportTask, IDTSImportTask, IDTSTask
    {
        #region Constructors

        public ImportTask()
        {
        }

        #endregion Constructors

        #region Constants

        /// <summary>
        /// Configuration parameter key for the table name; Reader declares the same key, so both
        /// strings must stay equal.
        /// </summary>
        private const string TABLETOIMPORT_PARAM = "TableToImport";

        #endregion Constants

        #region Public Properties

        public override string SupportedFormat
        {
            get
            {
                return "Access";
            }
        }

        #endregion Public Properties

        #region Public Method

        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            _config.ImportAllFields = false;
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);

            if (!File.Exists(_sourceFileName))
                _sourceFileName = Path.Combine(_config.FileServerPath, Path.GetFileName(_sourceFileName));
            if (!File.Exists(_sourceFileName))
                throw new FileNotFoundException(_sourceFileName + " cannot be found!!!");

            DTSRespondentReader respondentReader = null;
            base.Initialize((DTSTaskConfiguration)_config, _observer);
            try
            {
                string tableName = ((DTSTaskConfiguration)_config).GetParameter(TABLETOIMPORT_PARAM);

                // A missing or blank table name ends the task: it returns without setting the
                // observer's success, end time or progress, and no reader is created.
                if (tableName == null || tableName.Trim() == string.Empty)
                {
                    return;
                }

                respondentReader = new Reader(_sourceFileName, _config);

                _respondentImporter.Execute(((DTSTaskConfiguration)_config).ProjectId, respondentReader, _config.ImportationDataMap, _config, _observer, true);

                observer.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure while opening, reading or importing is recorded on the observer and
                // not rethrown, so callers must check Success and Error.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }

            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;

            // The reader is closed only after the observer is finalised; if the Reader constructor
            // threw, respondentReader is still null and nothing is closed.
            if (respondentReader != null)
                respondentReader.Close();
        }

        public override DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            _config.ImportAllFields = false;
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);
            // we need to trim .zip extension to load mdb file
            if (_sourceFileName.ToLower().EndsWith(".zip"))
            {
                // The archive name is mapped to the database file of the same base name, e.g.
                // survey.zip becomes survey.mdb.
                int lastDotindex = _sourceFileName.LastIndexOf(".zip");
                _sourceFileName = _sourceFileName.Substring(0, lastDotindex) + ".mdb";
            }
            Reader reader = null;
            base.Initialize((DTSTaskConfiguration)_config, (DTSTaskObserver)null);
            try
            {
                // When ImportAllFields is true at this point, the map is cleared and rebuilt with
                // four fixed respondent fields plus one identity mapping per question alias of the
                // project.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();
                    var questions = Torrira.Data.QuestionnaireManager.GetQuestionList(config.ProjectId);
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "ResRespondent"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$I", "ResIntervCall"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "ResLanguage"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$N", "ResPhone"));
                    foreach (Torrira.Data.DBQuestion q in questions)
                        _config.ImportationDataMap.Add(new DTSImportationDataMap(q.Alias, q.Alias));
                }
                reader = new Reader(_sourceFileName, _config);

                DataSet preview = _respondentImporter.ExecutePreview(reader, _config);

                // The reader is closed here on success and in the catch block on failure, because
                // there is no finally block.
                reader.Close();

                return preview;
            }
            catch (Exception ex)
            {
                if (reader != null)
                    reader.Close();
                throw new DTSTaskException(ex.Message, ex);
            }
        }

        #endregion Public Method
    }
}
