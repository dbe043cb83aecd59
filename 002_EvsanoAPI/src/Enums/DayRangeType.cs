/*
 * Unit of a range: Days (0) or Hours (1).
 */
namespace Evsano.API.Enums
{
    public enum DayRangeType
    {
        Days,
        Hours,
    }
}
