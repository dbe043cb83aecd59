/*
 * Short-backed SAML HTTP binding choices; NotSet is 0 and the bindings take 1 to 3.
 */
namespace Evsano.API.Enums.Settings
{
    public enum SamlHttpBinding : short
    {
        NotSet = 0,
        HttpRedirect = 1,
        HttpPost = 2,
        Redirect = 3,
    }
}
