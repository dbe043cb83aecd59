/*
 * Byte-backed placements of grid open ends from 0 to 7, with None as zero.
 */
namespace Evsano.API.Enums
{
    public enum GridOpenEndType : byte
    {
        None = 0,
        Below = 1,
        Right = 2,
        Row = 3,
        ColumnType = 4,
        Inline = 5,
        OpenEndOnlyRow = 6,
        SingleLine = 7
    }
}
