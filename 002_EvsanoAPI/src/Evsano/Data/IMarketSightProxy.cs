/*
 * Declares a web API proxy that also exposes its base URL.
 */
namespace Evsano.Data
{
    public interface IMarketSightProxy : IWebAPIProxy
    {
        string BaseUrl { get; }
    }
}
