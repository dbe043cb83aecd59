/*
 * Case filters; the first five take implicit values 0 to 4, and the rest are set explicitly to 5,
 * 6 and 7.
 */
namespace Evsano.API.Enums
{
    public enum CaseFilterType
    {
        All,
        Completed,
        NotCompleted,
        Used,
        Unused,
        Incomplete = 5,
        NoResult = 6,
        WithResult = 7,
    }
}
