namespace Evsano.Model.Panel
{
    /// <summary>
    /// 1 : n change history trail entry for the values of a <see cref="Panelist"/>'s attribute over time. Only used when <see cref="Panel.EnableModificationTracking"/> is enabled.
    /// </summary>
    public class PanelistAttributeModifLog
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
        /// The corresponding attribute identifier
        /// </summary>
        public int AttributeId { get; set; }

        /// <summary>
        /// The attribute's old value
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// The attribute's new value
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
        /// Attribute of the panelist this entry refers to
        /// </dependent>
        public virtual AttributeDefinition AttributeDefinition { get; set; }

        /// <dependent>
        /// Panelist this entry refers to
        /// </dependent>
        public virtual Panelist Panelist { get; set; }
    }
}
