/*
 * Short-backed SAML signing algorithms; RsaSha1 and RS256 sit apart at 100 and 101.
 */
namespace Evsano.API.Enums.Settings
{
    public enum SamlSigningAlgorithm : short
    {
        NotSet = 0,
        RsaSha256 = 1,
        RsaSha384 = 2,
        RsaSha512 = 3,
        RsaSha1 = 100,
        RS256 = 101,
    }
}
