/*
 * Lookup table input access: NotAllowed 0, Private 1, Public 2.
 */
namespace Evsano.API.Enums.Settings
{
    public enum LookupTableInputAccessEnum
    {
        NotAllowed = 0,
        Private = 1,
        Public = 2
    }
}
