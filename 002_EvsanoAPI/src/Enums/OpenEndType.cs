/*
 * Byte-backed open-end placements from 0 to 4, with None as zero.
 */
namespace Evsano.API.Enums
{
    public enum OpenEndType : byte
    {
        None = 0,
        Below = 1,
        Right = 2,
        Custom = 3,
        YesWithoutSelectableList = 4
    }
}
