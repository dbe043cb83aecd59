/*
 * Connection states 0 to 4: three implicit, then Authorized and Connected pinned to 3 and 4.
 */
namespace Evsano.API.Enums.Integrations.SFCustomIntegration
{
    public enum SfConnectivityStatus
    {
        NoConnection,
        AuthCodeIssued,
        AccessTokenIssued,
        Authorized = 3,
        Connected = 4,
    }
}
