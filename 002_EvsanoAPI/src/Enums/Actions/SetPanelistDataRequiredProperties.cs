/*
 * Required SetPanelistData properties, numbered as in SetPanelistDataProperties: PanelId 0,
 * JSONDefinition 1.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SetPanelistDataRequiredProperties
    {
        PanelId,
        JSONDefinition
    }
}
