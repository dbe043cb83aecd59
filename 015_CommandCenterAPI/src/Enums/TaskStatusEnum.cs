namespace CommandCenter.API.Enums
{
    /// <summary>
    /// This list defines the available command center task status.
    /// When you add/remove an item here add/delete on the database the corresponding TaskState option.
    /// </summary>
    public enum TaskStatusEnum
    {
        /// <summary>
        /// This option value should be matched with the Stop TaskState at the database level.
        /// </summary>
        Stopped = 0,

        /// <summary>
        /// This option value should be matched with the Start TaskState at the database level.
        /// </summary>
        Pending = 1,

        /// <summary>
        /// This option value should be matched with the Running TaskState at the database level.
        /// </summary>
        Running = 2,

        /// <summary>
        /// This option value should be matched with the Completed TaskState at the database level.
        /// </summary>
        Completed = 3,

        /// <summary>
        /// This option value should be matched with the Failed TaskState at the database level.
        /// </summary>
        Failed = 4
    }
}
