/*
 * Imports respondents from a text file. It first resolves the source file, trying an extracted
 * .txt file, then the given path, then the same file name under the configured file server path.
 * It then passes a Reader over that file to the respondent importer, and records the outcome on
 * the observer. ExecutePreview follows the same route but returns the importer's preview DataSet
 * instead.
 */
using System;
using System.Data;
using System.IO;
using Torrira.Business.Questionnaire;

namespace Torrira.DTS.Adaptor.TXT
{
	/// <summary>
	/// Import task implementation for the TXT adaptor.
	/// </summary>
	class ImportTask : DTSBaseImportTask
	{
		private const string TXTFORMATEXTENSION = ".txt";

		/// <summary>
		/// Saved by Execute and returned by ImportTaskConfiguration; it remains null until Execute
		/// has run.
		/// </summary>
		private DTSBaseImportTaskConfiguration importTaskConfiguration;
		private DTSRespondentImporter respondentImporter;
		private DTSTaskObserver observer;
		private string sourceFileName;

        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter,
            DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);
            string extractedFile = GetFirstExtractedFileWithExtension(TXTFORMATEXTENSION);
            // An extracted .txt file, when there is one, takes the place of the given name.
            if (!string.IsNullOrWhiteSpace(extractedFile))
            {
                _sourceFileName = extractedFile;
            }
            if (!File.Exists(_sourceFileName))
            {
                // Only the file name is kept, and it is looked up under the configured file server
                // path.
                _sourceFileName = Path.Combine(_config.FileServerPath, Path.GetFileName(_sourceFileName)); //from server
            }
            if (!File.Exists(_sourceFileName))
            {
                // Thrown before the try, so a missing file leaves Execute as an exception and is
                // not recorded on the observer.
                throw new FileNotFoundException(_sourceFileName + " cannot be found!!!");
            }
            importTaskConfiguration = _config;
            observer = _observer;
            respondentImporter = _respondentImporter;
            sourceFileName = _sourceFileName;

            try
            {
                // The importer does all the reading through the Reader; any failure it raises is
                // recorded on the observer.
                _respondentImporter.Execute(_config.ProjectId, new Reader(_sourceFileName, _config), _config.
                    ImportationDataMap, _config, _observer);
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

		/// <summary>
		/// Previews the execution of the task (reads one record only).
		/// </summary>
		public override DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
		{
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);
			string extractedFile = GetFirstExtractedFileWithExtension(TXTFORMATEXTENSION);
			if (extractedFile != null)
				_sourceFileName = extractedFile;

			// Preview has no observer, so null is passed.
			Initialize(_config, null);
			try
			{
				return _respondentImporter.ExecutePreview(new Reader(_sourceFileName, _config), _config);
			}
			catch (Exception ex)
			{
				// Preview failures are rethrown wrapped, not recorded on an observer.
				throw new DTSTaskException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Indicates the format that the task supports.
		/// </summary>
		public override string SupportedFormat
		{
			get	{ return "TXT"; }
		}

		public DTSBaseImportTaskConfiguration ImportTaskConfiguration
		{
			get { return this.importTaskConfiguration; }
		}

	}
}
