using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a panel.
    /// </summary>
    public class Panel
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Panel identifier.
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
        /// Import auto-create and update options.
        /// </summary>
        [Required]
        public int ImportAutoResolveOptions { get; set; }

        /// <summary>
        /// Import duplicate resolution options.
        /// </summary>
        [Required]
        public int ImportDuplicateOptions { get; set; }

        /// <summary>
        /// Date when the panel was created (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// User who created the panel.
        /// </summary>
        [Required]
        public int CreatedBy { get; set; }

        /// <summary>
        /// Date when the panel was last modified (UTC).
        /// </summary>
        [Required]
        [DataType(DataType.DateTime)]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// User who last modified the panel.
        /// </summary>
        [Required]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Determines if modification tracking is enabled.
        /// </summary>
        [Required]
        public bool EnableModificationTracking { get; set; }

        /// <summary>
        /// Required fields.
        /// </summary>
        [Required]
        public int RequiredFields { get; set; }

        /// <summary>
        /// Determines if versioning is enabled.
        /// </summary>
        [Required]
        public bool EnableVersioning { get; set; }

        /// <summary>
        /// Determines if the main review page's filter is expanded when the module is loaded.
        /// </summary>
        [Required]
        public bool FilterIsExpanded { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual ICollection<CustomExportQuery> CustomExportQueries { get; set; }
        /// <summary>
        /// Templates, filters and export queries owned by this panel.
        /// </summary>
        public virtual ICollection<EmailTemplate> EmailTemplates { get; set; }
        public virtual ICollection<PanelistFilter> PanelistFilters { get; set; }
        #endregion

        #region Ids
        /// <summary>
        /// Custom field definitions for panelists of this panel.
        /// </summary>
        public virtual ICollection<AttributeDefinition> AttributeDefinitions { get; set; }

        /// <summary>
        /// Groups.
        /// </summary>
        public virtual ICollection<Group> Groups { get; set; }

        /// <summary>
        /// Import batches run against this panel.
        /// </summary>
        public virtual ICollection<PanelistImport> PanelistImports { get; set; }

        /// <summary>
        /// Panelists.
        /// </summary>
        public virtual ICollection<Panelist> Panelists { get; set; }

        /// <summary>
        /// Samples.
        /// </summary>
        public virtual ICollection<Sample> Samples { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="Panel"/>.
        /// </summary>
        public Panel()
        {
            // Defaults for a new panel: tracking off, versioning on, filter shown expanded.
            this.EnableModificationTracking = false;
            // RequiredFields is an int flag set; 7 switches on the lowest three bits together (1 +
            // 2 + 4).
            this.RequiredFields = 7;
            this.EnableVersioning = true;
            this.FilterIsExpanded = true;
            // All child collections start empty so a new panel can be populated before it is
            // saved.
            this.AttributeDefinitions = new List<AttributeDefinition>();
            this.CustomExportQueries = new List<CustomExportQuery>();
            this.EmailTemplates = new List<EmailTemplate>();
            this.Groups = new List<Group>();
            this.PanelistFilters = new List<PanelistFilter>();
            this.PanelistImports = new List<PanelistImport>();
            this.Panelists = new List<Panelist>();
            this.Samples = new List<Sample>();
        }
    }
}
