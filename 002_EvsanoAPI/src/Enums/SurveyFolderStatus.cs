/*
 * Survey folder states in a byte, numbered 1 to 5, and 0 names none.
 */
namespace Evsano.API.Enums
{
    public enum SurveyFolderStatus : byte
    {
        Active = 1,
        RecycleBin = 2,
        Deleted = 3,
        DeletePermanently = 4,
        Regular = 5,
    }
}
