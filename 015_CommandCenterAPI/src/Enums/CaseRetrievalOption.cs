/*
 * Values start at one, so a default zero matches no member.
 */
namespace CommandCenter.API.Enums
{
    public enum CaseRetrievalOption
    {
        Blocked = 1,
        Unrestricted = 2,
        Restricted = 3
    }
}
