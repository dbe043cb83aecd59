/*
 * Security roles; Anonymous comes first, so it is the default value.
 */
namespace Evsano.Framework.Security
{
    public enum SecurityRole
    {
        Anonymous,
        Client,
        Panelist,
        Admin,
        System
    }
}
