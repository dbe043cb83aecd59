/*
 * Runs a text-file import or preview. After the base setup, the first extracted .txt file is
 * preferred over the configured source file. A Reader is built on that file and passed to the
 * respondent importer. Execute records success, failure and completion on the observer, while
 * ExecutePreview returns the importer's preview DataSet. Both close the reader if an exception
 * occurs and then rethrow it.
 */
#region

using System;
using System.Data;

#endregion

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    /// <summary>
    /// Import task for text data format (.txt).
    /// </summary>
    internal class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        #region Variables

        private const string TXTFORMATEXTENSION = ".txt";
        private DTSBaseImportTaskConfiguration importTaskConfiguration;
        private DTSRespondentImporter respondentImporter;
        private string sourceFileName = null;

        #endregion Variables

        #region IDTSImportTask Members

        /// <inheritdoc />
        public override void Execute(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            base.Execute(_clientId, _projectId, _respondentImporter, _config, _observer);
            // When an extracted .txt file exists, it overwrites SourceFileName on the caller's
            // config object, so the caller sees the new path after the call.
            if (GetFirstExtractedFileWithExtension(TXTFORMATEXTENSION) is string extractedFilePath)
            {
                _config.SourceFileName = extractedFilePath;
            }
            // Initialize runs only after SourceFileName is settled, and the reader below opens
            // whatever path the config holds at that point.
            Initialize(_clientId, _projectId, _config, _observer);
            importTaskConfiguration = _config;
            observer = _observer;
            respondentImporter = _respondentImporter;
            sourceFileName = _config.SourceFileName;

            Reader reader = null;

            try
            {
                reader = new Reader(_config.SourceFileName, _config);
                _respondentImporter.Execute(this.ClientId, this.ProjectId, reader, _config.ImportationDataMap, _config, _observer, true, null);
                observer.Success = true;
            }
            catch (Exception e)
            {
                // The reader is closed here only on failure. On success, Reader.Read closes its
                // own stream once it reaches the end of the file.
                if (reader != null)
                {
                    reader.Close();
                }
                observer.Success = false;
                observer.Error = new DTSTaskException(e.Message, e);
                // The bare throw rethrows the original exception after the observer has recorded
                // it.
                throw;
            }
            finally
            {
                // This finally block runs on both success and failure, so TerminatedOn and 100%
                // progress are set even while an exception propagates.
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }

        /// <inheritdoc />
        public override DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_clientId, _projectId, _respondentImporter, _config);
            if (GetFirstExtractedFileWithExtension(TXTFORMATEXTENSION) is string extractedFilePath)
            {
                _config.SourceFileName = extractedFilePath;
            }
            // No observer is passed for a preview, so nothing reports progress or errors.
            Initialize(_clientId, _projectId, _config,null);
            Reader reader = null;

            try
            {
                reader = new Reader(_config.SourceFileName, _config);
                return _respondentImporter.ExecutePreview(this.ClientId, this.ProjectId, reader, _config);
            }
            catch (Exception)
            {
                if (reader != null)
                {
                    reader.Close();
                }
                // The exception propagates unchanged to the caller once the reader is closed.
                throw;
            }
        }

        /// <inheritdoc />
        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get { return importTaskConfiguration; }
        }

        #endregion IDTSImportTask Members

        /// <inheritdoc />
        public override string SupportedFormat => "TXT";
    }
}
