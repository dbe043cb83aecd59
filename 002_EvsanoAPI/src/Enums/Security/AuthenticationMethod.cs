/*
 * Authentication choices: None is 0, Basic 1 and ApiKey 2.
 */
namespace Evsano.API.Enums.Security
{
    public enum AuthenticationMethod
    {
        None,
        Basic,
        ApiKey
    }
}
