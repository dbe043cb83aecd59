/*
 * Int-backed folder kinds with sparse values 1, 8 and 17.
 */
namespace Evsano.API.Enums
{
    public enum FolderTypes : int
    {
        Folder = 1,
        Group = 8,
        PhoneTemplate = 17
    }
}
