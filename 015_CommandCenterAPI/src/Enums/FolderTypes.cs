namespace CommandCenter.API.Enums
{
    public enum FolderTypes
    {
        /// <summary>
        /// Same as project folder.
        /// </summary>
        Folder = 1,
        /// <summary>
        /// Values are sparse and stored; do not renumber.
        /// </summary>
        Group = 8,
        PhoneTemplate = 17
    }
}
