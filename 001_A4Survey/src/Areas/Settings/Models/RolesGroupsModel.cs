using System;
using System.Web;

namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Array of selected role Ids and group Id
    /// </summary>
    public class RolesGroupsModel
    {
        /// <summary>
        /// RoleIds
        /// </summary>
        public string RoleIds { get; set; }

        /// <summary>
        /// GroupIds
        /// </summary>
        public string GroupIds { get; set; }
    }
}
