/*
 * Eight case categories numbered zero to seven, with All as the last value.
 */
namespace CommandCenter.API.Enums
{
    public enum CaseEnumeration
    {
        CallBack = 0,
        Missing = 1,
        MissingPronto = 2,
        Used = 3,
        Unused = 4,
        Completed = 5,
        NotCompleted = 6,
        All = 7
    }
}
