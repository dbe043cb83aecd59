namespace Evsano.Model.Panel
{
    /// <summary>
    /// change history trail entry for the fields of a <see cref="Panelist"/> over time. Only used when <see cref="Panel.EnableModificationTracking"/> is enabled.
    /// </summary>
    public class PanelistModifLog
    {
        /// <summary>
        /// Identifier
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The panelist identifier.
        /// </summary>
        public int PanelistId { get; set; }

        /// <summary>
        /// The field name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The field value before this entry modification
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// The field value after this entry modification
        /// </summary>
        public string NewValue { get; set; }

        /// <summary>
        /// Datetime of the modification
        /// </summary>
        public System.DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// Identifier of the user (account) performing the modification
        /// </summary>
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Datetime at which the modification has been processed by the <see cref="IModifLogService"/>
        /// </summary>
        public System.DateTime? ProcessedDateTime { get; set; }

        /// <summary>
        /// Comma separated list of the ids of the surveys updated by this modification.
        /// </summary>
        public string UpdatedSurveys { get; set; }

        /// <dependent>
        /// Panelist this entry refers to
        /// </dependent>
        public virtual Panelist Panelist { get; set; }
    }
}
