/*
 * Time slot comparisons in a byte that reuse OperatorType's numbers 1 to 6, declared out of
 * numeric order.
 */
namespace Evsano.API.Enums
{
    public enum TimeSlotFilterOperatorType : byte
    {
        Equals = 1,
        MoreThan = 4,
        LessThan = 3,
        MoreThanOrEqual = 6,
        LessThanOrEqual = 5,
        DifferentThan = 2
    }
}
