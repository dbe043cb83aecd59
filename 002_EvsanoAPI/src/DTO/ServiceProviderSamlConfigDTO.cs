/*
 * Holds the SAML audience, module path and return URL.
 */
namespace Evsano.API.DTO
{
    public class ServiceProviderSamlConfigDTO
    {
        public string Audience { get; set; }

        public string ModulePath { get; set; }

        public string ReturnUrl { get; set; }
    }
}
