/*
 * Int-backed file direction: Exported is zero and Imported is one.
 */
namespace Evsano.API.Enums
{
    public enum FileTypes : int
    {
        Imported = 1,
        Exported = 0,
    }
}
