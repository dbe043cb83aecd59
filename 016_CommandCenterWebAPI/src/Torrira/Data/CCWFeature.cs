namespace Torrira.Data
{
    /// <summary>
    /// The Command Center features a user's rights are checked on (AuthorizeFeature,
    /// SecurityHelper.HasPermissionOnFeature): each named as the feature itself, as the controllers
    /// that name them by text do.
    /// </summary>
    public static class CCWFeature
    {
        public const string CAN_USE_USM = "CAN_USE_USM";
        public const string CAN_EDIT_WORKFLOW = "CAN_EDIT_WORKFLOW";
        public const string CAN_ASSIGN_WORKFLOW = "CAN_ASSIGN_WORKFLOW";
    }
}
