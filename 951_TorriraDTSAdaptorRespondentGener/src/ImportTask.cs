using System;
using System.Data;
using Torrira.DTS.Adaptor;

namespace Torrira.DTS.Adaptor.RespondentGenerator
{
	/// <summary>
	/// Summary description for ImportTask.
	/// </summary>
	public class ImportTask : DTSBaseTask,IDTSImportTask
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ImportTask class.
		/// </summary>
		public ImportTask()
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the supported format.
		/// </summary>
		/// <value>The supported format.</value>
		public override string SupportedFormat
		{
			get{ return "CaseGenerator";}
		}
		#endregion

		#region IDTSImportTask Members
		/// <summary>
		/// Executes the specified string _source file name.
		/// </summary>
		/// <param name="_sourceFileName">Name of the _source file.</param>
		/// <param name="_respondentImporter">The _respondent importer.</param>
		/// <param name="_config">The _config.</param>
		/// <param name="_observer">The _observer.</param>
		public void Execute(string _sourceFileName, Torrira.DTS.Adaptor.DTSRespondentImporter _respondentImporter, Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration _config, Torrira.DTS.Adaptor.DTSTaskObserver _observer)
		{
			this.Initialize(_config,_observer);

			try
			{

                // The reader yields NumberOfRecordsToImport empty respondents; the importer does
                // the actual work and receives the observer for progress.
                _respondentImporter.Execute(_config.ProjectId, new Reader(_config.NumberOfRecordsToImport), _config.ImportationDataMap, _config, base.observer);
				// Success is set only after the importer returns without throwing.
				this.observer.Success = true;
			} 
			catch (Exception e)
			{
				this.observer.Success = false;
				// The exception is recorded on the observer rather than rethrown, so the host
				// learns of failure only through it.
				this.observer.Error = new DTSTaskException(e.Message,e);
				
			}
			// Completion time and full progress are set whether the import succeeded or failed.
			this.observer.TerminatedOn = DateTime.Now;
			this.observer.ProgressPercentage = 100;
		}


		/// <summary>
		/// Executes the preview.
		/// </summary>
		/// <param name="_sourceFileName">Name of the _source file.</param>
		/// <param name="_respondentImporter">The _respondent importer.</param>
		/// <param name="_config">The _config.</param>
		/// <returns>DataSet</returns>
		public DataSet ExecutePreview(string _sourceFileName, Torrira.DTS.Adaptor.DTSRespondentImporter _respondentImporter, Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration _config)
		{
			// No observer exists for a preview, so any failure reaches the caller as an exception
			// instead.
			this.Initialize(_config,null);

			try
			{
			 return _respondentImporter.ExecutePreview(new Reader(_config.NumberOfRecordsToImport), _config);
		 	} 
			catch (Exception e)
			{
				// Wraps any failure so callers only need to catch DTSTaskException, keeping the
				// inner exception.
				throw new DTSTaskException(e.Message,e);
			}
		}
		#endregion

		#region IDTSImportTask Members

		/// <summary>
		/// Gets the import task configuration.
		/// </summary>
		/// <value>The import task configuration.</value>
		public Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration ImportTaskConfiguration
		{
			get { return (Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration)config; }
		}

		#endregion
	}
}
