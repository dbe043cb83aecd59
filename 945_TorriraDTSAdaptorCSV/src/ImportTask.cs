/*
 * Imports respondents from a CSV source by settling on the file to read and handing a Reader over
 * it to the supplied respondent importer. Execute and ExecutePreview both call the base method
 * first, then use the first extracted file ending in ".csv" in place of the given name when one
 * exists. Import errors are recorded on the observer, while preview errors are rethrown wrapped in
 * DTSTaskException.
 */
using System;
using System.Data;
using System.IO;
using Torrira.Data;
using Microsoft.VisualBasic.FileIO;

namespace Torrira.DTS.Adaptor.CSV
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        private const string CSVFORMATEXTENSION = ".csv"; // File extension of CSV Format 

        #region IDTSTask members

        public override string SupportedFormat
        {
            get
            {
                return "CSV";
            }
        }
        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);

            string _csvFileName;
            // A null result means no extracted CSV file was found, so the given name is kept.
            _csvFileName = GetFirstExtractedFileWithExtension(CSVFORMATEXTENSION);
            if (_csvFileName != null)
            {
                _sourceFileName = _csvFileName; //Use extracted .CSV file
            }

            if (!File.Exists(_sourceFileName))
            {
                // Only the file name is kept and placed under the configured server path, e.g. a
                // missing C:\in\a.csv becomes FileServerPath\a.csv.
                _sourceFileName = Path.Combine(_config.FileServerPath, Path.GetFileName(_sourceFileName));
            }

            if (!File.Exists(_sourceFileName))
            {
                throw new FileNotFoundException(_sourceFileName + " cannot be found!!!");
            }

            // The file checks above run before Initialize and outside the try block, so a missing
            // file escapes as an exception instead of being reported through observer.Success.
            Initialize(_config, _observer);

            try
            {
                _respondentImporter.Execute(_config.ProjectId, new Reader(_sourceFileName, _config), _config.ImportationDataMap, _config, _observer);
                observer.Success = true;
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }

            // Termination time and 100% progress are set whether the import succeeded or failed.
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        public override DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);

            string _csvFileName;
            _csvFileName = GetFirstExtractedFileWithExtension(CSVFORMATEXTENSION);
            if (_csvFileName != null)
            {
                _sourceFileName = _csvFileName; //Use extracted .CSV file
            }

            // Preview gets no observer and does not check for the file or fall back to the server
            // path.
            Initialize(_config, null);
            try
            {
                return _respondentImporter.ExecutePreview(new Reader(_sourceFileName, _config), _config);
            }
            catch (Exception ex)
            {
                throw new DTSTaskException(ex.Message, ex);
            }
        }

        #endregion
    }
}
