/*
 * Byte-backed user-deletion outcomes; Success is 0 while Successful is a separate value, 3.
 */
namespace Evsano.API.Enums.Client
{
    public enum DeleteUsersStatus : byte
    {
        Success,
        Error,
        NotFound,
        Successful = 3,
    }
}
