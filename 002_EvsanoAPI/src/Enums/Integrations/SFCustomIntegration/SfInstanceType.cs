/*
 * Instance kinds from 1: Prod is 1 and Sandbox 2, so 0 names no member.
 */
namespace Evsano.API.Enums.Integrations.SFCustomIntegration
{
    public enum SfInstanceType
    {
        Prod = 1,
        Sandbox
    }
}
