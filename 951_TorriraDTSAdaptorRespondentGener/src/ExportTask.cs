using System.IO;
using Torrira.DTS.Adaptor;

namespace Torrira.DTS.Adaptor.RespondentGenerator
{
	/// <summary>
	/// Export Task related to the Respondent Generator.
	/// </summary>
	public class ExportTask : DTSBaseTask, IDTSExportTask 
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ExportTask class.
		/// </summary>
		public ExportTask()
		{

		}

		#endregion

		#region Function

		/// <summary>
		/// Executes the specified string _source file name.
		/// </summary>
		/// <param name="_sourceFileName">Name of the _source file.</param>
		/// <param name="_output">The _output.</param>
		/// <param name="_config">The _config.</param>
		/// <param name="_observer">The _observer.</param>
		public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
		{ 
			// Only takes on the configuration and observer; the source file name and output stream
			// are ignored and nothing is written.
			this.Initialize(_config,_observer);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the export task configuration.
		/// </summary>
		/// <value>The export task configuration.</value>
		public DTSBaseExportTaskConfiguration ExportTaskConfiguration
		{
			// The cast throws if Initialize was given a configuration that is not an export
			// configuration.
			get { return (DTSBaseExportTaskConfiguration)config; }
		}
		
		#endregion
	}
}
