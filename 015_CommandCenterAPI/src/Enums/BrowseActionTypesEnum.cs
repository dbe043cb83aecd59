namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the action performed on browsed cases
    /// </summary>
    public enum BrowseActionTypesEnum
    {
        /// <summary>
        /// Values are serialized; each Respondent*Params class returns a fixed one from ActionType.
        /// </summary>
        Activate = 0,
        Deactivate = 1,
        Assign = 2,
        Preassign = 3
    }
}
