using System;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents an attribute definition item (aka panel custom field item).
    /// </summary>
    public class AttributeDefinitionItem
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Attribute definition item identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Attribute definition identifier.
        /// </summary>
        [Required]
        public int AttributeDefinitionId { get; set; }

        /// <summary>
        /// Value.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Value { get; set; }

        /// <summary>
        /// Position relative to other values.
        /// </summary>
        [Required]
        public int Position { get; set; }

        /// <summary>
        /// Label.
        /// </summary>
        [MaxLength(255)]
        [StringLength(255)]
        public string Label { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual AttributeDefinition AttributeDefinition { get; set; }


        #endregion

    }
}
