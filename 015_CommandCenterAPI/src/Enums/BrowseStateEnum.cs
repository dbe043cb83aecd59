/*
 * Browse state flag where zero means Inactive and one means Active.
 */
namespace CommandCenter.API.Enums
{
    public enum BrowseStateEnum
    {
        Inactive = 0,
        Active = 1
    }
}
