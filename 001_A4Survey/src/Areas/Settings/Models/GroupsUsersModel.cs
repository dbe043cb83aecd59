namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Array of group Ids and user Id
    /// </summary>
    public class GroupsUsersModel
    {
        /// <summary>
        /// GroupIds
        /// </summary>
        public string GroupIds { get; set; }

        /// <summary>
        /// UserIds
        /// </summary>
        public string UserIds { get; set; }
    }
}
