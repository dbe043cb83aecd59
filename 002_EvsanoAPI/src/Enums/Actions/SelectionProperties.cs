/*
 * Byte-backed names for Selection action properties, numbered 0 to 4.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SelectionProperties : byte
    {
        JSONDefinition,
        AffectedRow,
        SelectionCount,
        SelectionLabel = 3,
        MatrixMapping = 4
    }
}
