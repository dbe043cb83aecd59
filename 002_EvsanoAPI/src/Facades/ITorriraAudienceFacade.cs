/*
 * Declares one call returning a redirect URL as a string.
 */
namespace Evsano.API.Facades
{
    public interface ITorriraAudienceFacade
    {
        string GetRedirectUrl();
    }
}
