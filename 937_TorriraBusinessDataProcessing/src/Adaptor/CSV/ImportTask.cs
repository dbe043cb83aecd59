/*
 * Imports respondents from a delimited text file, or previews them, through a Reader handed to the
 * DTSRespondentImporter. Each entry point first runs the base step, then uses the first extracted
 * .csv file as the source when there is one, and initializes before building the Reader. Execute
 * reports success or failure on the observer; ExecutePreview returns the importer's DataSet.
 */
using System;
using System.Data;

namespace Torrira.Business.DataProcessing.Adaptor.CSV
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        private const string CSVFORMATEXTENSION = ".csv";

        public ImportTask()
        {
        }

        public override string SupportedFormat
        {
            get { return "CSV"; }
        }

        public override void Execute(
            int _clientId,
            int _projectId,
            DTSRespondentImporter _respondentImporter,
            DTSBaseImportTaskConfiguration _config,
            DTSTaskObserver _observer)
        {
            base.Execute(_clientId, _projectId, _respondentImporter, _config, _observer);

            // When an extracted .csv exists it replaces the configured source file name; otherwise
            // the configured name is used unchanged.
            var extractedFile = GetFirstExtractedFileWithExtension(CSVFORMATEXTENSION);
            if (extractedFile != null)
            {
                _config.SourceFileName = extractedFile;
            }

            // Initialization happens after the source file name is settled and before the Reader
            // opens that file.
            Initialize(_clientId, _projectId, _config, _observer);

            Reader reader = null;
            try
            {
                reader = new Reader(_config.SourceFileName, _config);
                _respondentImporter.Execute(ClientId, ProjectId, reader, _config.ImportationDataMap, _config, _observer,true, null);
                observer.Success = true;
            }
            catch (Exception ex)
            {
                // The reader is closed only on failure; the observer records the error and the
                // original exception is rethrown.
                if (reader != null)
                    reader.Close();

                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                throw;
            }
            finally
            {
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }

        public override DataSet ExecutePreview(
            int _clientId,
            int _projectId,
            DTSRespondentImporter _respondentImporter,
            DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_clientId, _projectId, _respondentImporter, _config);

            var extractedFile = GetFirstExtractedFileWithExtension(CSVFORMATEXTENSION);
            if (extractedFile != null)
            {
                _config.SourceFileName = extractedFile;
            }
            // Preview has no observer, so null is passed and no success state is recorded.
            Initialize(_clientId, _projectId, _config, null);

            Reader reader = null;
            try
            {
                reader = new Reader(_config.SourceFileName, _config);
                return _respondentImporter.ExecutePreview(ClientId, ProjectId, reader, _config);
            }
            catch (Exception)
            {
                if (reader != null)
                    reader.Close();

                throw;
            }
        }
    }
}
