/*
 * Byte-backed send times; NotScheduled takes 4 implicitly, right after Specific.
 */
namespace Evsano.API.Enums
{
    public enum InvitationSchedule : byte
    {
        RightNow  = 0,
        Tomorrow  = 1,
        NextWeek  = 2,
        Specific  = 3,
        NotScheduled
    }
}
