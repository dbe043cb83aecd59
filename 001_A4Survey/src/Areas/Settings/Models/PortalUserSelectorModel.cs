using System.ComponentModel.DataAnnotations;
using System.Web;
namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Portal user selector model
    /// </summary>
    public class PortalUserSelectorModel
    {
        /// <summary>
        /// GroupId
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// PortalId
        /// </summary>
        public int PortalId { get; set; }
        /// <summary>
        /// UserIds
        /// </summary>
        public string UserIds { get; set; }
    }
}
