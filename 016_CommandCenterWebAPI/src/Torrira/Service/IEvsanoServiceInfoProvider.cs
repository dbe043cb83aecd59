namespace Torrira.Service.IntegrationService.Proxies
{
    /// <summary>Gives the integration service proxies the name of the user they call for (WebEvsanoServiceInfoProvider).</summary>
    public interface IEvsanoServiceInfoProvider
    {
        string GetUserName();
    }
}
