/*
 * Required Selection properties; their numbers 0 to 2 match SelectionProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SelectionRequiredProperties
    {
        JSONDefinition,
        AffectedRow,
        SelectionCount
    }
}
