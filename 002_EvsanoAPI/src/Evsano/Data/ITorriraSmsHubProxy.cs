namespace Evsano.Data
{
    /// <summary>
    /// Proxy for the SMS hub web service, over the common web API calls.
    /// </summary>
    public interface ITorriraSmsHubProxy : IWebAPIProxy
    {
    }
}
