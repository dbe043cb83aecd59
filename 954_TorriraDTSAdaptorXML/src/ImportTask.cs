/*
 * Imports respondents from an XML file by handing a Reader over that file to the respondent
 * importer. A full run reports its outcome through the task observer; a preview returns a DataSet.
 * Both paths run the base step first, then use the first extracted .xml file in place of the given
 * path when there is one, then call Initialize before building the Reader.
 */
using System;
using System.Data;
using System.IO;
using Torrira.DTS.Adaptor;
using Torrira.DTS.Configuration;

namespace Torrira.DTS.Adaptor.XML
{
    public class ImportTask : DTSBaseImportTask
    {
        private const string XMLFORMATEXTENSION = ".xml";
        public ImportTask() { }
        public override string SupportedFormat => "XML";

        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);
            var _extractedFilePath = GetFirstExtractedFileWithExtension(XMLFORMATEXTENSION);
            if (_extractedFilePath != null)
            {
                _sourceFileName = _extractedFilePath;
            }
            Initialize(_config, _observer);            
            // A path that does not exist locally is retried as the same file name under the
            // configured file server folder.
            if (!File.Exists(_sourceFileName))
            {
                _sourceFileName = Path.Combine(_config.FileServerPath, Path.GetFileName(_sourceFileName));
            }
            // This is thrown outside the try below, so a missing file reaches the caller and the
            // observer's end time and progress are never set.
            if (!File.Exists(_sourceFileName))
            {
                throw new FileNotFoundException(_sourceFileName + " cannot be found!!!");
            }
            // Import failures are recorded on the observer instead of being thrown; in both cases
            // the run is then marked finished at 100 percent.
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
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        public override DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);
            var _extractedFilePath = GetFirstExtractedFileWithExtension(XMLFORMATEXTENSION);
            if (_extractedFilePath != null)
            {
                _sourceFileName = _extractedFilePath;
            }
            // Preview passes no observer and has no file server fallback, so the path must already
            // resolve; any failure is rethrown wrapped in a DTSTaskException.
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
    }
}
