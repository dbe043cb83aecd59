/*
 * Describes how one source field maps onto an interviewer field during import. It records where
 * the value sits in the source (record number, column, field name and length) and holds flags for
 * importing as code and for skipping. Whether the target counts as system information or as a
 * question is derived from the interviewer field name when it is set, and the three-argument
 * constructor can override that result. Like DTSExportVariable, it exposes its protected fields to
 * its base class through reflection.
 */
using System;
using System.Reflection;
using Torrira.Common.Collections;

namespace Torrira.DTS.Adaptor
{
	[Serializable]
    public class DTSImportationDataMap : BaseCollectionItem
	{
        protected string interviewerFieldName;
        protected int sourceRecordNo;
        protected int sourceColumn;
        protected string sourceFieldName;
        protected int sourceLength;
        protected bool importAsCode;
        protected bool interviewSkipIfPresent;
        protected bool interviewSkipIfAbsent;
        /// <summary>
        /// No public setter writes this field. Only the InterviewerFieldName setter and the
        /// three-argument constructor assign it.
        /// </summary>
        protected bool isSystemInformation;

		public DTSImportationDataMap()
		{
		}

        /// <summary>
        /// The name goes through the property, so isSystemInformation follows the leading '$' rule.
        /// Every other setting keeps its default of 0, null or false.
        /// </summary>
        public DTSImportationDataMap(string _interviewerFieldName, int _sourceColumnIndex)
        {
            this.InterviewerFieldName = _interviewerFieldName;
            this.SourceColumn = _sourceColumnIndex;
        }

        /// <summary>
        /// Same as the column constructor but identifies the source by field name, so SourceColumn
        /// stays 0.
        /// </summary>
        public DTSImportationDataMap(string _interviewerFieldName, string _sourceFieldName)
        {
            this.InterviewerFieldName = _interviewerFieldName;
            this.SourceFieldName = _sourceFieldName;
        }

        /// <summary>
        /// The explicit isSystemInfo is written after the property setter has derived its own
        /// value, so the explicit value wins. For example, ("Q1", "src", true) becomes system
        /// information even without a leading '$'. Reordering these lines would let the setter's
        /// result stand instead.
        /// </summary>
        public DTSImportationDataMap(string interviewerFieldName, string sourceFieldName, bool isSystemInfo)
        {
            this.InterviewerFieldName = interviewerFieldName;
            this.SourceFieldName = sourceFieldName;
            this.isSystemInformation = isSystemInfo;
            // Both skip flags are already false by default, so these assignments only make that
            // explicit.
            InterviewSkipIfPresent = false;
            InterviewSkipIfAbsent = false;
        }

        /// <summary>
        /// Returns the runtime type's instance non-public fields found by reflection, the same way
        /// DTSExportVariable does.
        /// </summary>
        protected override FieldInfo[] GetFields()
		{
			return this.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic );
		}

        // =================================================================

        public string InterviewerFieldName
        {
            get { return this.interviewerFieldName; }
            set
            {
                this.interviewerFieldName = value;
                // A name counts as system information only when '$' is its first character. "$N"
                // gives true, while "N$" and "Q1" give false. A null name throws
                // NullReferenceException here.
                this.isSystemInformation = this.interviewerFieldName.IndexOf( '$' )==0;
            }
        }
        // =================================================================

        public int SourceRecordNo
        {
			get{ return this.sourceRecordNo; }
            set{ this.sourceRecordNo = value; }
        }
        // =================================================================

        public int SourceColumn
        {
			get{ return this.sourceColumn; }
            set{ this.sourceColumn = value;	}
        }
        // =================================================================

        public string SourceFieldName
        {
			get{ return this.sourceFieldName; }
			set{ this.sourceFieldName = value; }
        }
        // =================================================================

        public int SourceLength
        {
			get{ return this.sourceLength; }
			set{ this.sourceLength = value; }
        }

        // =================================================================

		public bool ImportAsCode
		{
			get{ return this.importAsCode; }
			set{ this.importAsCode = value; }
        }

        // =================================================================

		public bool InterviewSkipIfPresent
		{
			get { return this.interviewSkipIfPresent; }
			set { this.interviewSkipIfPresent = value; }
		}

        // =================================================================
        public bool InterviewSkipIfAbsent
        {
            get { return this.interviewSkipIfAbsent; }
            set { this.interviewSkipIfAbsent = value; }
        }

        // =================================================================

        public bool IsSystemInformation
        {
            get { return this.isSystemInformation; }
        }

        /// <summary>
        /// Always the opposite of IsSystemInformation. A map built with the parameterless
        /// constructor therefore counts as a question.
        /// </summary>
        public bool IsQuestion
        {
            get { return !this.isSystemInformation; }
        }
    }
}
