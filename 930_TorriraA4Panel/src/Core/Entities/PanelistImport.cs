using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panelist import. When importing panelists from a csv file, each panelist is linked to a panalist import.
    /// Useful when resolving panelist import duplicates.
    /// </summary>
    public class PanelistImport
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Panelist import identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Filename if imported from csv file.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Filename { get; set; }

        /// <summary>
        /// Status.
        /// </summary>
        [Required]
        public byte Status { get; set; }

        /// <summary>
        /// File size in bytes.
        /// </summary>
        [Required]
        public int Size { get; set; }

        /// <summary>
        /// Summary of the panelist import.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Summary { get; set; }

        /// <summary>
        /// Date when the panelist import was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// User who last modified.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// UTC date and time when this import was last modified.
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual ICollection<Panelist> Panelists { get; set; }
        /// <summary>
        /// Group assigned to imported panelists; null when GroupId is null.
        /// </summary>
        public virtual Group Group { get; set; }
        /// <summary>
        /// Owning panel, matched through PanelId.
        /// </summary>
        public virtual Panel Panel { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        /// <summary>
        /// Group identifier.
        /// </summary>
        public int? GroupId { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="PanelistImport"/>.
        /// </summary>
        public PanelistImport()
        {
            // Starts empty so imported panelists can be attached before saving.
            this.Panelists = new List<Panelist>();
        }
    }
}
