/*
 * Sort direction for browse results; Asc is zero, the default.
 */
namespace CommandCenter.API.Enums
{
    public enum BrowseSortEnum
    {
        Asc = 0,
        Desc = 1
    }
}
