/*
 * Byte-backed breakdown intervals, with Empty as zero and Week as 3.
 */
namespace Evsano.API.Enums
{
    public enum BreakdownTimeIntervalTypes : byte
    {
        Empty     = 0,
        Month     = 1,
        Fortnight = 2,
        Week      = 3
    }
}
