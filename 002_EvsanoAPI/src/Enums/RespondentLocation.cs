/*
 * Respondent locations in a byte; All is 255, outside the 0 to 6 sequence.
 */
namespace Evsano.API.Enums
{
    public enum RespondentLocation : byte
    {
        Server = 0,
        Device = 1,
        All = 255,
        Backlog = 2,
        Main = 3,
        Offline = 4,
        Online = 5,
        Remote = 6,
    }
}
