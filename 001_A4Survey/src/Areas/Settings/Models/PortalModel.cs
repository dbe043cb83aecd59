using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Resources;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Portal model
    /// </summary>
    public class PortalModel
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public PortalModel()
        {
            // Style is created here so that the view and the model binder never see it as null.
            this.Style = new PortalStyleModel();
        }

        /// <summary>
        /// Portal Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Portal Name
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Portal Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Is Enabled
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Use default theme
        /// </summary>
        public bool UseDefaultTheme { get; set; }

        /// <summary>
        /// Style Model
        /// </summary>
        public PortalStyleModel Style { get; set; }
    }
}
