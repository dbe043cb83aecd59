/*
 * Names SetPanelistData properties: PanelId is 0 and JSONDefinition is 1.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetPanelistDataProperties
    {
        PanelId,
        JSONDefinition
    }
}
