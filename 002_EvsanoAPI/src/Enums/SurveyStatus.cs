/*
 * Survey states in a byte, numbered 1 to 11, then Started at 14; 0, 12 and 13 name no member.
 */
namespace Evsano.API.Enums
{
    public enum SurveyStatus : byte
    {
        Stopped = 1,
        Paused = 2,
        Active = 3,
        NotOnline = 4,
        Completed = 5,
        RecycleBin = 6,
        Deleted = 7,
        Archived = 8,
        Closed = 9,
        InLab = 10,
        Live = 11,
        Started = 14,
    }
}
