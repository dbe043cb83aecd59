namespace Torrira.CrossPlatformObjects
{
    /// <summary>The item types of the directory's tblObjects rows (VXD_ITEM_* of the directory server).</summary>
    public enum ObjectTypes
    {
        Project = 2,
        User = 4
    }
}
