namespace CommandCenter.API.Enums
{
    /// <summary>
    /// Specifies the priority modification type
    /// </summary>
    public enum AssignmentSelectionPriorityTypeEnum
    {
        /// <summary>
        /// Set to absolute value
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// Add Value
        /// </summary>
        Add = 1,

        /// <summary>
        /// Substract Value
        /// </summary>
        Substract = 2
    }
}
