/*
 * Group is zero, so an unset value reads as Group.
 */
namespace CommandCenter.API.Enums
{
    public enum UserOrGroupType
    {
        Group = 0,
        User = 1
    }
}
