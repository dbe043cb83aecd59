/*
 * Byte-backed interview outcomes from 0 to 5; All is 0, so it is the default.
 */
namespace Evsano.API.Analyze.Enums
{
    public enum InterviewStatus : byte
    {
        All,




        Completed,

        DropOut,

        ScreenedOut,

        Interrupted,

        OutOfQuota
    }
}
