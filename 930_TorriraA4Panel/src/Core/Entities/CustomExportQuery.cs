using System.ComponentModel.DataAnnotations;

namespace Torrira.A4Panel.Core.Entities
{
    /// <summary>
    /// Represents a custom export query that was created/defined to export panel data and gets it executed at runtime.
    /// </summary>
    public class CustomExportQuery
    {
        #region Attributes specific to this entity

        /// <summary>
        /// Custom export query identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Custom export query name.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Query string.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Query { get; set; }

        /// <summary>
        /// True if export query is visible to users, false otherwise.
        /// </summary>
        [Required]
        public bool Visible { get; set; }

        /// <summary>
        /// True if export query is panel specific
        /// </summary>
        public bool? IsPanelSpecific { get; set; }

        #endregion

        /// <summary>
        /// Nullable, so queries that apply to all panels have no owning panel.
        /// </summary>
        public int? PanelId { get; set; }
        /// <summary>
        /// Only populated when PanelId is set.
        /// </summary>
        public virtual Panel Panel { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="CustomExportQuery"/>.
        /// </summary>
        public CustomExportQuery()
        {
            // Defaults to a query shared across panels; set it true together with PanelId.
            this.IsPanelSpecific = false;
        }
    }
}
