using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panelist attribute definition (aka panel custom field).
    /// </summary>
    public class AttributeDefinition
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Attribute definition identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [StringLength(255)]
        public string Name { get; set; }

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
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// Date when the attribute defintiion was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created the attribute definition.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// Date when the attribute defintiion was last modified (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// User who last modified the attribute definition.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Attribute will be updated by its mapped respondent/project field in Torrira Online.
        /// </summary>
        [Required]
        public bool EnableAutoUpdate { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual ICollection<AttributeDefinitionItem> AttributeDefinitionItems { get; set; }
        /// <summary>
        /// Stored values of this attribute for each panelist.
        /// </summary>
        public virtual ICollection<PanelistAttribute> PanelistAttributes { get; set; }
        /// <summary>
        /// Owning panel, matched through PanelId.
        /// </summary>
        public virtual Panel Panel { get; set; }


        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="AttributeDefinition"/>.
        /// </summary>
        public AttributeDefinition()
        {
            // New definitions default to auto-update on, unlike the other flags, which default to
            // false.
            this.EnableAutoUpdate = true;
            // Collections start empty so callers can add items before the entity is saved without
            // a null check.
            this.AttributeDefinitionItems = new List<AttributeDefinitionItem>();
            this.PanelistAttributes = new List<PanelistAttribute>();
        }
    }
}
