using System.Web;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Portal user group model
    /// </summary>
    public class PortalUserGroupModel
    {
        /// <summary>
        /// Group Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Group Name
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Ids of portals user groups can access
        /// </summary>
        public string PortalIds { get; set; }
    }
}
