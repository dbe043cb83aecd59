/*
 * Only -1, 0 and 3 are named; 1 and 2 have no member.
 */
namespace CommandCenter.API.Enums
{
    public enum DialingModeEnum
    {
        All = -1,
        Default = 0,
        Preview = 3
    }
}
