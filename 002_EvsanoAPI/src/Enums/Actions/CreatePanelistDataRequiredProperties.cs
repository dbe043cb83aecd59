/*
 * Required CreatePanelistData properties: PanelId is 2 here but 3 in CreatePanelistProperties, so
 * an integer cast between them changes the name.
 */
namespace Evsano.API.Enums.Actions
{
    public enum CreatePanelistDataRequiredProperties
    {
        EnforceEmailConfirmation,
        PreventDuplicates,
        PanelId,
        JSONDefinition
    }
}
