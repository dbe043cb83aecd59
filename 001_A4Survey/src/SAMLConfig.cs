/*
 * Sets the claim type that anti-forgery tokens use to identify users from the SAMLAttribute
 * setting, defaulting to the standard name-identifier claim. It then routes Saml2 logging through
 * Saml2LoggerAdapter; any exception from that step is logged and not rethrown, so startup goes on.
 */
using Evsano.Data.Saml2;
using Evsano.Framework.Configuration;
using System.Web.Helpers;
using Sustainsys.Saml2.Configuration;
using Torrira.Diagnostic;

namespace A4Survey
{
    public static class SAMLConfig
    {
        public static void Initialize()
        {
            // Fix SAML authentication
            AntiForgeryConfig.UniqueClaimTypeIdentifier = ConfigManager.ApplicationConfig.GetString("SAMLAttribute", "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");
            try
            {
                Options.FromConfiguration.SPOptions.Logger = new Saml2LoggerAdapter();
            }
            catch (System.Exception exc)
            {
                Logger.Error(exc);
            }
        }
    }
}
