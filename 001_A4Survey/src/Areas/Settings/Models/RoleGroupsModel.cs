using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Model used to perform update on roles to create/delete rights
    /// </summary>
    public class RoleGroupsModel
    {
        /// <summary>
        /// RoleId
        /// </summary>
        public int RoleId { get; set; }
        /// <summary>
        /// RoleName
        /// </summary>
        public string RoleName { get; set; }
        /// <summary>
        /// IsSystemRole
        /// </summary>
        public bool IsSystemRole { get; set; }
        /// <summary>
        /// GroupIds
        /// </summary>
        public string GroupIds { get; set; }
    }
}
