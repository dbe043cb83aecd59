using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panelist group.
    /// </summary>
    public class Group
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Group identifier.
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
        /// Description.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        /// <summary>
        /// Date when the group was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created the group.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// User who last modified the group.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Date when the group was last modified (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }
        
        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual ICollection<PanelistImport> PanelistImports { get; set; }
        /// <summary>
        /// Owning panel, matched through PanelId.
        /// </summary>
        public virtual Panel Panel { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Panel identifier; a group belongs to exactly one panel.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// Panelists.
        /// </summary>
        public virtual ICollection<Panelist> Panelists { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="Group"/>.
        /// </summary>
        public Group()
        {
            // Collections start empty so members and imports can be added before saving.
            this.PanelistImports = new List<PanelistImport>();
            this.Panelists = new List<Panelist>();
        }
    }
}
