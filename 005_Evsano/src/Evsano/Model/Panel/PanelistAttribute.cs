using System;
using System.ComponentModel.DataAnnotations;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Represents a panelist attribute value. Current value is stored in this entity, historical and future values are stored
    /// in the panelist version entity.
    /// </summary>
    public class PanelistAttribute
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Value received in last import.
        /// </summary>
        public string ImportValue { get; set; }

        /// <summary>
        /// Date when the attribute was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created the attribute.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// Date when the attribute was last modified (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// User who last modified the attribute.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual AttributeDefinition AttributeDefinition { get; set; }
        /// <summary>
        /// Owning panelist; the pair PanelistId and AttributeDefinitionId identifies this value.
        /// </summary>
        public virtual Panelist Panelist { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Panelist identifier.
        /// </summary>
        [Required]
        public int PanelistId { get; set; }

        /// <summary>
        /// Attribute definition identifier.
        /// </summary>
        [Required]
        public int AttributeDefinitionId { get; set; }

        #endregion

    }
}
