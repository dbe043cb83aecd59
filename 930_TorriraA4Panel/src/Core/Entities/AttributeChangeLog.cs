using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a marker in time when a panel attribute was added/deleted/updated.
    /// </summary>
    public class AttributeChangeLog
    {

        #region Attributes specific to this entity

        /// <summary>
        /// The change tracking version at the time the change log was created.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Add, update, delete event?
        /// </summary>
        [Required]
        public byte EventType { get; set; }

        /// <summary>
        /// The name of the panel to which the modif log belongs to.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string PanelName { get; set; }

        /// <summary>
        /// The name of the attribute that was added, modified or deleted.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string AttributeName { get; set; }
        
        /// <summary>
        /// Attribute type.
        /// </summary>
        [Required]
        public byte Type { get; set; }

        /// <summary>
        /// Allow merging during panel imports.
        /// </summary>
        [Required]
        public bool ImportMergeAllowed { get; set; }

        /// <summary>
        /// Attribute can be anonymized.
        /// </summary>
        [Required]
        public bool IsAnonymizable { get; set; }

        /// <summary>
        /// Attribute is required.
        /// </summary>
        [Required]
        public bool IsRequired { get; set; }

        /// <summary>
        /// Attribute will be updated by its mapped respondent/project field in Torrira Online.
        /// </summary>
        [Required]
        public bool EnableAutoUpdate { get; set; }

        /// <summary>
        /// Identifier of the user who made the change, kept alongside the copied attribute settings
        /// so the log reads without joining the definition.
        /// </summary>
        [Required]
        public int ModificationBy { get; set; }

        /// <summary>
        /// Moment of the change; the copied attribute values describe the definition as it stood
        /// then.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModificationDate { get; set; }

        #endregion

        #region Ids

        /// <summary>
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// The identifier of the attribute that was added, modified or deleted.
        /// </summary>
        [Required]
        public int AttributeId { get; set; }


        #endregion

    }
}
