namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Group and IDs of the selected users
    /// </summary>
    public class GroupUsersModel
    {
        /// <summary>
        /// GroupId
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// GroupName
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// UserIds
        /// </summary>
        public string UserIds { get; set; }
    }
}
