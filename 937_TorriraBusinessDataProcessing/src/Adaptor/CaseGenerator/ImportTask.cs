/*
 * Imports a configured number of empty respondents. Execute and ExecutePreview both run Initialize
 * to set ClientId, ProjectId and the observer, then hand the respondent importer a CaseGenerator
 * Reader sized by NumberOfRecordsToImport. Execute records success, or a wrapped DTSTaskException,
 * on the observer and rethrows the failure. In every case it then stamps the end time and 100%
 * progress.
 */
using System;
using System.Data;

namespace Torrira.Business.DataProcessing.Adaptor.CaseGenerator
{
    public class ImportTask : DTSBaseTask, IDTSImportTask
    {
        public ImportTask()
        {
        }

        #region ISupportDTS Implementation

        public override string SupportedFormat
        {
            get { return "CaseGenerator"; }
        }

        public void Execute(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            Initialize(_clientId, _projectId, _config, _observer);

            try
            {
                // Generated records have no header row, so skipping the first one would drop a
                // respondent; this is forced off whatever the caller configured.
                _config.SkipFirstRecord = false;
                
                // Uses the observer field that Initialize set, not the _observer parameter.
                _respondentImporter.Execute(ClientId, ProjectId, new Reader(_config.NumberOfRecordsToImport), _config.ImportationDataMap, _config, observer, true, null);

                observer.Success = true;
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                // A bare throw keeps the original stack trace once the observer has been marked
                // failed.
                throw;
            }
            finally
            {
                observer.TerminatedOn = System.DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }

        public DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            Initialize(_clientId, _projectId, _config, null);

            try
            {
                return _respondentImporter.ExecutePreview(ClientId, ProjectId, new Reader(_config.NumberOfRecordsToImport), _config);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
