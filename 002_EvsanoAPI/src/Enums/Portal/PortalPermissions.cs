/*
 * Portal permissions, not flags: PIIAccess is 0 and HasPII is pinned to 1.
 */
namespace Evsano.API.Enums.Portal
{
    public enum PortalPermissions
    {
        PIIAccess,
        HasPII = 1,
    }
}
