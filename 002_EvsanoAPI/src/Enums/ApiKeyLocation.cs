/*
 * Where an API key goes: query parameters (0) or a header (1).
 */
namespace Evsano.API.Enums
{
    public enum ApiKeyLocation
    {
        QueryParams,
        Header
    }
}
