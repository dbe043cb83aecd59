/*
 * Byte-backed rules for closed strata, numbered 0 to 2.
 */
namespace Evsano.API.Enums
{
    public enum ClosedStrataRule : byte
    {
        AllowInterviews = 0,
        AllowInterviewsWithWarning = 1,
        BlockAllowInterviews = 2
    }
}
