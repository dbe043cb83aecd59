/*
 * Permission states: None is 0, Allow 1 and Deny 2.
 */
namespace Evsano.API.Enums.Security
{
    public enum PermissionLevel
    {
        None,
        Allow,
        Deny
    }
}
