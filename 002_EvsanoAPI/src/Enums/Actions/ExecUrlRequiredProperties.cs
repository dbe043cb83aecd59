/*
 * Required ExecUrl properties: TargetUrl is 1 here but 6 in ExecUrlProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum ExecUrlRequiredProperties
    {
        AuthenticationMethod,
        TargetUrl,
        Verb,
        RequestMode,
        RequestTimeout
    }
}
