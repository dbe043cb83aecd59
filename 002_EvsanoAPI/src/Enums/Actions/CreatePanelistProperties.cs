/*
 * Names the CreatePanelist action's properties: the first five take 0 to 4 implicitly, and the
 * last three continue at 5, 6 and 7 explicitly.
 */
namespace Evsano.API.Enums.Actions
{
    public enum CreatePanelistProperties
    {
        EnforceEmailConfirmation,
        PreventDuplicates,
        ActionResultVariableId,
        PanelId,
        JSONDefinition,
        AllowDuplicates = 5,
        MarkAsPreCreated = 6,
        PrimaryDataFieldAsQuestion = 7
    }
}
