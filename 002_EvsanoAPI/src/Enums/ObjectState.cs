/*
 * Byte-backed object states from 0 to 3; New is zero, so it is the default value.
 */
namespace Evsano.API.Enums
{
    public enum ObjectState : byte
    {
        New = 0,
        Existing = 1,
        Deleted = 2,
        Updated = 3,
    }
}
