/*
 * Validity periods in a byte: None is 0, then Year, Quarter and Month take 1 to 3.
 */
namespace Evsano.API.Enums
{
    public enum ValidityPeriodTypes : byte
    {
        None = 0,
        Year = 1,
        Quarter = 2,
        Month = 3
    }
}
