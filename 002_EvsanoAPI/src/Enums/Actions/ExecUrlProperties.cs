/*
 * Names the ExecUrl action's properties, numbered 0 to 15 in declaration order.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExecUrlProperties
    {
        AuthenticationMethod,
        Username,
        Password,
        ApiKeyName,
        ApiKeyValue,
        ApiKeyLocation,
        TargetUrl,
        Verb,
        CustomHeaders,
        Command,
        RequestMode,
        RequestTimeout,
        RequestStatusCodeVariableId,
        RequestResponseVariableId,
        RequestDurationVariableId,
        EditMode,
        /// <summary>
        /// AddressUrl is pinned to 16, the next number after EditMode's 15, so no two names share a
        /// value.
        /// </summary>
        AddressUrl = 16
    }
}
