/*
 * Short-backed SAML signing behaviours: NotSet 0, IfIdpWants 1, Always 2, Never 3.
 */
namespace Evsano.API.Enums.Settings
{
    public enum SamlSigningBehavior : short
    {
        NotSet = 0,
        IfIdpWants = 1,
        Always = 2,
        Never = 3
    }
}
