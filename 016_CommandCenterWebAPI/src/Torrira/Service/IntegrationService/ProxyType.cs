namespace Torrira.Service.IntegrationService.Proxies
{
    /// <summary>The side an integration task talks to, stored with the task (IntegrationTaskDTO).</summary>
    public enum ProxyType
    {
        CommunicationCenter = 1
    }
}
