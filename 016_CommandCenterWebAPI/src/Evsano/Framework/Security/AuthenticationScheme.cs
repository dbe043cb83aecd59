/*
 * Authentication schemes; Unknown comes first, so it is the default value.
 */
namespace Evsano.Framework.Security
{
    public enum AuthenticationScheme
    {
        Unknown,
        Anonymous,
        Client,
        System
    }
}
