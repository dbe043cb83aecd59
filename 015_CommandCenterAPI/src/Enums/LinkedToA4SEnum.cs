/*
 * A4S link filter whose values start at one; zero names no member.
 */
namespace CommandCenter.API.Enums
{
    public enum LinkedToA4SEnum
    {
        All = 1,
        Linked = 2,
        NotLinked = 3
    }
}
