/*
 * Byte-backed user-rename outcomes: 0 to 4 in order, then DuplicateUserName, SkippedSameName and
 * Successful pinned to 5, 6 and 7.
 */
namespace Evsano.API.Enums.Client
{
    public enum RenameUsersStatus : byte
    {
        Success,
        Error,
        AlreadyExists,
        NotFound,
        IdenticalNames,
        DuplicateUserName = 5,
        SkippedSameName = 6,
        Successful = 7,
    }
}
