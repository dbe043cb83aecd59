/*
 * Abstract base for respondent importers. It holds the state an import run works with: project id,
 * mapping, options, observer, record counters and a record range. Each Execute overload resets
 * that state at the start of a run. ExecutePreview instead clears options and observer and builds
 * an empty result shape from the mapping. The counters are exposed read-only.
 */
using System.Data;
using System.Web;

namespace Torrira.DTS.Adaptor
{
	/// <summary>
	/// Respondent importer.
	/// </summary>
	public abstract class DTSRespondentImporter
	{
		#region Protected Member Variables

        protected int projectId;

        protected long currentRecordNo;
        protected int currentSeed;
        protected int importedRecordsCount;

        protected DTSBaseImportTaskConfiguration options;
        protected DTSImportationDataMapCollection dataMapping;
        protected DTSTaskObserver observer;

		/// <summary>
		/// Both range bounds start at -1, and the six-argument Execute puts them back to -1 on
		/// every run.
		/// </summary>
		protected long startRecordNo = -1;
		protected long endRecordNo = -1;
		/// <summary>
		/// Stays true unless the six-argument Execute passes false. The five-argument overload
		/// keeps whatever an earlier run set.
		/// </summary>
		protected bool recomputeQuotas = true;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DTSRespondentImporter"/> class.
		/// </summary>
		public DTSRespondentImporter()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the current record no.
		/// </summary>
		/// <value>The current record no.</value>
		public long CurrentRecordNo
		{
			get{	return this.currentRecordNo; }
        }

        /// <summary>
        /// Gets the imported records count.
        /// </summary>
        /// <value>The imported records count.</value>
        public long ImportedRecordsCount
        {
            // Widens the int counter to long for callers.
            get { return this.importedRecordsCount; }
        }
        #endregion

		#region Public Methods

        /// <summary>
        /// Returns a DataSet with one table, ImportationPreview, holding one column per mapping
        /// entry in mapping order and no rows.
        /// </summary>
        public virtual DataSet ExecutePreview(DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
        {
            projectId = 0;
            this.dataMapping = _options.ImportationDataMap;
            this.options = null;
            this.importedRecordsCount = 0;
            this.currentRecordNo = 0;
            this.observer = null;

            DataSet dataSet = new DataSet();
            DataTable dataTable = dataSet.Tables.Add("ImportationPreview");
            for (int i = 0; i < this.dataMapping.Count; i++)
            {
                DTSImportationDataMap dataMap = this.dataMapping[i];
                // Column names come from InterviewerFieldName, so two mappings with the same name
                // make DataColumnCollection throw DuplicateNameException.
                dataTable.Columns.Add(dataMap.InterviewerFieldName);
            }
            return dataSet;
        }

        /// <summary>
        /// Executes the specified project id.
        /// </summary>
        /// <param name="_projectId">The project id.</param>
        /// <param name="_respondentReader">The respondent reader.</param>
        /// <param name="_dataMapping">The data mapping.</param>
        /// <param name="_options">The options.</param>
        /// <param name="_observer">The observer.</param>
        public virtual void Execute(int _projectId, DTSRespondentReader _respondentReader,
            DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            // Replaces the run state and zeroes both counters. It does not touch startRecordNo,
            // endRecordNo or recomputeQuotas, so these keep their field defaults or an earlier
            // six-argument run's values.
            this.projectId = _projectId;
            this.dataMapping = _dataMapping;
            this.options = _options;
            this.importedRecordsCount = 0;
            this.currentRecordNo = 0;
            this.observer = _observer;
        }

		public virtual void Execute(int _projectId, DTSRespondentReader _respondentReader,
            DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer, bool recomputeQuotas)
		{
			this.projectId = _projectId;
			this.dataMapping = _dataMapping;
			this.options = _options;
			this.importedRecordsCount = 0;
			this.currentRecordNo = 0;
			// Unlike the five-argument overload, this one also clears the range and takes
			// recomputeQuotas from the caller.
			this.startRecordNo = -1;
			this.endRecordNo = -1;
			this.observer = _observer;
			this.recomputeQuotas = recomputeQuotas;
        }

		#endregion
	}
}
