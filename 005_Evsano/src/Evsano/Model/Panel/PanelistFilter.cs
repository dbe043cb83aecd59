using System.ComponentModel.DataAnnotations;

namespace Evsano.Model.Panel
{
    /// <summary>
    /// Represents a panelist filter that distinguishes a subset of panelists from the available ones in a panel.
    /// </summary>
    public class PanelistFilter
    {

        #region Attributes specific to this entity

        /// <summary>
        /// Panelist filter identifier.
        /// </summary>
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Filter configuration
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Configuration { get; set; }

        /// <summary>
        /// Navigation properties.
        /// </summary>
        public virtual Panel Panel { get; set; }


        #endregion

        #region Ids

        /// <summary>
        /// Panel identifier.
        /// </summary>
        [Required]
        public int PanelId { get; set; }

        #endregion

    }
}
